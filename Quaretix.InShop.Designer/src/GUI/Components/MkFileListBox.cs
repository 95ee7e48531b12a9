/*
 * ImageListBox subclass that only sets a designer name and a default 316x229 size; drawing, hit
 * testing and thumbnail handling all come from the base class.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class MkFileListBox : ImageListBox
    {
        public MkFileListBox()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MkFileListBox
            // 
            this.Name = "MkFileListBox";
            this.Size = new System.Drawing.Size(316, 229);
            this.ResumeLayout(false);
        }
    }

}
