using System.ComponentModel;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Task editor for MoneyS5 exchange, built on the shared exchange-task editor.
    /// </summary>
    public class MoneyS5TaskEdit : BaseESTaskEdit
    {                
        private System.ComponentModel.IContainer components = null;
        
        public MoneyS5TaskEdit()
        {
            InitializeComponent();           

            // Task identifier used for tasks created in this editor.
            DefTaskIdent = "MoneyS5Exchange";
            // Shows the stock-import option, which SetupSetting reads through ESTaskSetting.Store.
            EnableViewImportStore = true;
        }

        //Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
        }
    }
}
