using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Datasources;
using Quaretix.InShop.Designer.GUI.Common;
using Quaretix.InShop.Designer.Modules.Aukro.Properties;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
	public class TreeControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
        private AVThinPanel tpCategorySlimHeader;
        private ToolStrip tsCategoryToolStrip;
        private ToolStripButton tsbRefresh;
        private ToolStripSeparator toolStripSeparator2;
        private AVThickPanel tpCategoryHeader;
        private AukroCategoryTreeView treeCategories;

		public TreeControl()
		{
			InitializeComponent();
			tpCategorySlimHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4205);
			treeCategories.MouseDown += new MouseEventHandler(treeCategories_MouseDown);
			Header = InstanceInfo.Infrastructure.LanguageManager.GetString(4221);
		}

		private void treeCategories_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				TreeNode node = treeCategories.GetNodeAt(e.X, e.Y);
				if (node != null && !node.IsSelected)
					treeCategories.SelectedNode = node;
			}
			else
				base.OnMouseDown(e);
		}

		public string Header
		{
			get
			{
				return tpCategoryHeader.Text;
			}
			set
			{
				tpCategoryHeader.Text = value;
			}
		}
	
		public AuctionCategory GetSelectedCategory()
		{
			AuctionCategory result = null;
			if (this.TreeView.SelectedNode != null)
				result = this.TreeView.SelectedNode.Tag as AuctionCategory;
			else
				result = null;

			return result;
		}

		public System.Windows.Forms.TreeView TreeView
		{
			get
			{
				return treeCategories;
			}
		}

		#region Code

		private AuctionProvider _Provider = null;
		public void UpdateGuiData(AuctionProvider provider)
		{
			_Provider = provider;

			ProviderAuctionCategoryCollection list = provider.GetRootCategories();
			treeCategories.Nodes.Clear();
			ImageList imageList = new ImageList();
			treeCategories.ImageList = imageList;
			imageList.Images.Add(Properties.Resources.folder_bw);
			imageList.Images.Add(Properties.Resources.folder);

			TreeNode rootNode = treeCategories.Nodes.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(4180));

			for (int i = 0; i < list.Count; i++)
			{
				Tree tree = (list[i] as AuctionCategory).ChildCategories.GetTree(99);
				PopulateTree(tree, rootNode);
			}
			
			rootNode.Expand();
			treeCategories.SelectedNode = rootNode;
		}

		private void PopulateTree(TreeItem treeItem, TreeNode parentNode)
		{
			TreeNode node = new TreeNode();
			if (treeItem.Nodes.Length > 0)
				node.ImageIndex = 0;
			else
				node.ImageIndex = 1;
			node.Tag = treeItem.Dataobject;
			node.Text = (treeItem.Dataobject as AuctionCategory).Name;
			if (parentNode == null)
				treeCategories.Nodes.Add(node);
			else
				parentNode.Nodes.Add(node);

			for (int i = 0; i < treeItem.Nodes.Length; i++)
			{
				PopulateTree(treeItem.GetSubItem(i), node); // recursion	
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeControl));
            this.tpCategorySlimHeader = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tsCategoryToolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tpCategoryHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.treeCategories = new AukroCategoryTreeView();
            this.tsCategoryToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpCategorySlimHeader
            // 
            this.tpCategorySlimHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpCategorySlimHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpCategorySlimHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpCategorySlimHeader.DoubleBufferedEnabled = true;
            this.tpCategorySlimHeader.DrawBottomLine = true;
            this.tpCategorySlimHeader.DrawGradient = true;
            this.tpCategorySlimHeader.DrawLeftLine = false;
            this.tpCategorySlimHeader.DrawRightLine = false;
            this.tpCategorySlimHeader.DrawTopLine = true;
            this.tpCategorySlimHeader.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCategorySlimHeader.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCategorySlimHeader.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCategorySlimHeader.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.tpCategorySlimHeader.GradientAngle = 90F;
            this.tpCategorySlimHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpCategorySlimHeader.Image = null;
            this.tpCategorySlimHeader.ImageXPos = 4;
            this.tpCategorySlimHeader.ImageYPos = 3;
            this.tpCategorySlimHeader.Location = new System.Drawing.Point(0, 49);
            this.tpCategorySlimHeader.Name = "tpCategorySlimHeader";
            this.tpCategorySlimHeader.Size = new System.Drawing.Size(331, 19);
            this.tpCategorySlimHeader.TabIndex = 11;
            this.tpCategorySlimHeader.Text = "Oddeleni";
            this.tpCategorySlimHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tsCategoryToolStrip
            // 
            this.tsCategoryToolStrip.AutoSize = false;
            this.tsCategoryToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsCategoryToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRefresh,
            this.toolStripSeparator2});
            this.tsCategoryToolStrip.Location = new System.Drawing.Point(0, 24);
            this.tsCategoryToolStrip.Name = "tsCategoryToolStrip";
            this.tsCategoryToolStrip.Size = new System.Drawing.Size(331, 25);
            this.tsCategoryToolStrip.TabIndex = 10;
            this.tsCategoryToolStrip.Text = "toolStrip1";
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbRefresh.Image")));
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tpCategoryHeader
            // 
            this.tpCategoryHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpCategoryHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpCategoryHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpCategoryHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpCategoryHeader.DoubleBufferedEnabled = true;
            this.tpCategoryHeader.DrawBottomLine = false;
            this.tpCategoryHeader.DrawGradient = false;
            this.tpCategoryHeader.DrawLeftLine = true;
            this.tpCategoryHeader.DrawRightLine = true;
            this.tpCategoryHeader.DrawTopLine = true;
            this.tpCategoryHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpCategoryHeader.ForeColor = System.Drawing.Color.White;
            this.tpCategoryHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpCategoryHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpCategoryHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpCategoryHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpCategoryHeader.GradientAngle = 90F;
            this.tpCategoryHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpCategoryHeader.Image = null;
            this.tpCategoryHeader.ImageXPos = 4;
            this.tpCategoryHeader.ImageYPos = 3;
            this.tpCategoryHeader.Location = new System.Drawing.Point(0, 0);
            this.tpCategoryHeader.Name = "tpCategoryHeader";
            this.tpCategoryHeader.Size = new System.Drawing.Size(331, 24);
            this.tpCategoryHeader.TabIndex = 9;
            this.tpCategoryHeader.Text = "Header";
            this.tpCategoryHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // treeCategories
            // 
            this.treeCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeCategories.Location = new System.Drawing.Point(0, 68);
            this.treeCategories.Name = "treeCategories";
            this.treeCategories.Size = new System.Drawing.Size(331, 375);
            this.treeCategories.TabIndex = 12;
            // 
            // TreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeCategories);
            this.Controls.Add(this.tpCategorySlimHeader);
            this.Controls.Add(this.tsCategoryToolStrip);
            this.Controls.Add(this.tpCategoryHeader);
            this.Name = "TreeControl";
            this.Size = new System.Drawing.Size(331, 443);
            this.tsCategoryToolStrip.ResumeLayout(false);
            this.tsCategoryToolStrip.PerformLayout();
            this.ResumeLayout(false);
		}
	}
}
