/*
 * A tree view whose context menu offers one item that edits default attributes of the auction
 * category stored in the selected node's Tag. The menu item is added in the constructor, after
 * InitializeComponent has created the strip. The Opening handler cancels the menu unless the
 * selected node carries an AuctionCategory with at least one entry in AllAttributes. Clicking the
 * item opens DefaultLevelAttrsForm modally, filled from that category.
 */
using System;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules.Aukro;
using System.Windows.Forms;
using Quaretix.InShop.Dialogs;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public class AukroCategoryTreeView : TreeView
    {

        #region Protected methods
        #region Context Menu

        private ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // AukroCategoryTreeView
            // 
            this.ContextMenuStrip = this.contextMenuStrip;
            this.LineColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);
        }
        #endregion

        public AukroCategoryTreeView()
            : base()
        {
            // This must run first, because contextMenuStrip, which the menu item is added to, is
            // created here.
            InitializeComponent();

            ToolStripMenuItem miDefaultAttributes = new ToolStripMenuItem();
            miDefaultAttributes.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4213);
            miDefaultAttributes.Click += new EventHandler(this.menu_Click);
            this.contextMenuStrip.Items.Add(miDefaultAttributes);
        }

        //obsluha Menu
        private void menu_Click(object sender, EventArgs e)
        {
            // The menu opens only when a category node is selected, so SelectedNode is expected to
            // be set here.
            var cat = this.SelectedNode.Tag as AuctionCategory;
            if (cat != null)
            {
                DefaultLevelAttrsForm dlaf = new DefaultLevelAttrsForm();
                dlaf.UpdateGuiData(cat);
                dlaf.ShowDialog();
            }
        }

        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //nestależí do žádné kategorie
            bool cancel = SelectedNode == null || !(SelectedNode.Tag is AuctionCategory);
            //AuctionCategory doestn have murged attributes
            if (!cancel)
                cancel = (this.SelectedNode.Tag as AuctionCategory).AllAttributes.Count == 0;
            // Example: a selected category with an empty AllAttributes collection makes cancel
            // true, so the menu stays closed.
            e.Cancel = cancel;
        }
        #endregion
    }
}
