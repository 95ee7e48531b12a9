using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.UrlReferences
{
    /// <summary>
    /// Dialog - webovy odkaz - odkaz aktivni nebo popisny
    /// </summary>
    public partial class UrlReferenceForm : Form
    {
        public UrlReferenceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Referenced by InitializeComponent for checkBox1.CheckedChanged, so removing or renaming
        /// it breaks the build.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
