using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class GenerateAvailabilityFeedTaskEdit : UserControl
    {                
        private System.ComponentModel.IContainer components = null;                

        public GenerateAvailabilityFeedTaskEdit()
        {
            InitializeComponent();            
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
            
            this.AutoScaleMode = AutoScaleMode.Font;                
        }
    }
}
