using System.Drawing;
using System.Web.Services;
using System.Web;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Summary description for ProtocolControl.
    /// </summary>
    public partial class ProtocolControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // ProtocolControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ProtocolControl";
            this.Size = new System.Drawing.Size(372, 263);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
