using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
	partial class CategoryTreeViewControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryTreeViewControl));
			this.categoriesContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDepartment = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiCategorization = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiCategory = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDeleteAllEmptySubCategories = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiUp = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiContractAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiAukroAddAuction = new System.Windows.Forms.ToolStripMenuItem();
			this.tsMenuShowUnassignedCategories = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.gpCategories = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.tpCategorySlimHeader = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
			this.tsCategoryToolStrip = new System.Windows.Forms.ToolStrip();
			this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbAdd = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsbiDepartment = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbiCategorization = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbiCategory = new System.Windows.Forms.ToolStripMenuItem();
			this.btnEdit = new System.Windows.Forms.ToolStripButton();
			this.tsbDelete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbUp = new System.Windows.Forms.ToolStripButton();
			this.tsbDown = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbView = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsbiComplete = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbiCompact = new System.Windows.Forms.ToolStripMenuItem();
			this.tpCategoryHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
			this.gpDepartments = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.cbCategorization = new System.Windows.Forms.ComboBox();
			this.lblCategorization = new System.Windows.Forms.Label();
			this.cbDepartment = new System.Windows.Forms.ComboBox();
			this.lblDepartment = new System.Windows.Forms.Label();
			this.tpDepartmentSelection = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
			this.stateImageList = new System.Windows.Forms.ImageList(this.components);
			this.categoriesContextMenu.SuspendLayout();
			this.gpCategories.SuspendLayout();
			this.tsCategoryToolStrip.SuspendLayout();
			this.gpDepartments.SuspendLayout();
			this.SuspendLayout();
			// 
			// categoriesContextMenu
			// 
			this.categoriesContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRefresh,
            this.toolStripSeparator4,
            this.tsmiAdd,
            this.tsmiEdit,
            this.tsmiDelete,
            this.tsmiDeleteAllEmptySubCategories,
            this.toolStripSeparator5,
            this.tsmiUp,
            this.tsmiDown,
            this.toolStripSeparator6,
            this.tsmiExpandAll,
            this.tsmiContractAll,
            this.toolStripSeparator7,
            this.tsmiAukroAddAuction,
            this.tsMenuShowUnassignedCategories});
			this.categoriesContextMenu.Name = "categoriesContextMenu";
			this.categoriesContextMenu.Size = new System.Drawing.Size(274, 270);
			this.categoriesContextMenu.Opened += new System.EventHandler(this.categoriesContextMenu_Opened);
			// 
			// tsmiRefresh
			// 
			this.tsmiRefresh.Name = "tsmiRefresh";
			this.tsmiRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.tsmiRefresh.Size = new System.Drawing.Size(273, 22);
			this.tsmiRefresh.Text = "Refresh";
			this.tsmiRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(270, 6);
			// 
			// tsmiAdd
			// 
			this.tsmiAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDepartment,
            this.tsmiCategorization,
            this.tsmiCategory});
			this.tsmiAdd.Name = "tsmiAdd";
			this.tsmiAdd.Size = new System.Drawing.Size(273, 22);
			this.tsmiAdd.Text = "Add";
			// 
			// tsmiDepartment
			// 
			this.tsmiDepartment.Name = "tsmiDepartment";
			this.tsmiDepartment.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.tsmiDepartment.Size = new System.Drawing.Size(202, 22);
			this.tsmiDepartment.Text = "toolStripMenuItem1";
			this.tsmiDepartment.Click += new System.EventHandler(this.tsmiDepartment_Click);
			// 
			// tsmiCategorization
			// 
			this.tsmiCategorization.Name = "tsmiCategorization";
			this.tsmiCategorization.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.tsmiCategorization.Size = new System.Drawing.Size(202, 22);
			this.tsmiCategorization.Text = "toolStripMenuItem1";
			this.tsmiCategorization.Click += new System.EventHandler(this.tsmiCategorization_Click);
			// 
			// tsmiCategory
			// 
			this.tsmiCategory.Name = "tsmiCategory";
			this.tsmiCategory.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.tsmiCategory.Size = new System.Drawing.Size(202, 22);
			this.tsmiCategory.Text = "toolStripMenuItem1";
			this.tsmiCategory.Click += new System.EventHandler(this.tsmiCategory_Click);
			// 
			// tsmiEdit
			// 
			this.tsmiEdit.Image = ((System.Drawing.Image)(resources.GetObject("tsmiEdit.Image")));
			this.tsmiEdit.Name = "tsmiEdit";
			this.tsmiEdit.Size = new System.Drawing.Size(273, 22);
			this.tsmiEdit.Text = "Edit";
			this.tsmiEdit.Click += new System.EventHandler(this.tsmiEdit_Click);
			// 
			// tsmiDelete
			// 
			this.tsmiDelete.Name = "tsmiDelete";
			this.tsmiDelete.Size = new System.Drawing.Size(273, 22);
			this.tsmiDelete.Text = "Delete";
			this.tsmiDelete.Click += new System.EventHandler(this.tsbDelete_Click);
			// 
			// tsmiDeleteAllEmptySubCategories
			// 
			this.tsmiDeleteAllEmptySubCategories.Name = "tsmiDeleteAllEmptySubCategories";
			this.tsmiDeleteAllEmptySubCategories.Size = new System.Drawing.Size(273, 22);
			this.tsmiDeleteAllEmptySubCategories.Text = "Delete all empty subcategories";
			this.tsmiDeleteAllEmptySubCategories.Click += new System.EventHandler(this.tsmiDeleteAllEmptySubCategories_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(270, 6);
			// 
			// tsmiUp
			// 
			this.tsmiUp.Name = "tsmiUp";
			this.tsmiUp.Size = new System.Drawing.Size(273, 22);
			this.tsmiUp.Text = "Up";
			this.tsmiUp.Click += new System.EventHandler(this.tsbUp_Click);
			// 
			// tsmiDown
			// 
			this.tsmiDown.Name = "tsmiDown";
			this.tsmiDown.Size = new System.Drawing.Size(273, 22);
			this.tsmiDown.Text = "Down";
			this.tsmiDown.Click += new System.EventHandler(this.tsbDown_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(270, 6);
			// 
			// tsmiExpandAll
			// 
			this.tsmiExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("tsmiExpandAll.Image")));
			this.tsmiExpandAll.Name = "tsmiExpandAll";
			this.tsmiExpandAll.Size = new System.Drawing.Size(273, 22);
			this.tsmiExpandAll.Text = "ExpandAll";
			this.tsmiExpandAll.Click += new System.EventHandler(this.tsmiExpandAll_Click);
			// 
			// tsmiContractAll
			// 
			this.tsmiContractAll.Image = ((System.Drawing.Image)(resources.GetObject("tsmiContractAll.Image")));
			this.tsmiContractAll.Name = "tsmiContractAll";
			this.tsmiContractAll.Size = new System.Drawing.Size(273, 22);
			this.tsmiContractAll.Text = "ContractAll";
			this.tsmiContractAll.Click += new System.EventHandler(this.tsmiContractAll_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(270, 6);
			// 
			// tsmiAukroAddAuction
			// 
			this.tsmiAukroAddAuction.Name = "tsmiAukroAddAuction";
			this.tsmiAukroAddAuction.Size = new System.Drawing.Size(273, 22);
			this.tsmiAukroAddAuction.Text = "Přidat všechny výrobky z kategorie {0}";
			this.tsmiAukroAddAuction.Click += new System.EventHandler(this.tsmiAukroAddAuction_Click);
			// 
			// tsMenuShowUnassignedCategories
			// 
			this.tsMenuShowUnassignedCategories.Name = "tsMenuShowUnassignedCategories";
			this.tsMenuShowUnassignedCategories.Size = new System.Drawing.Size(273, 22);
			this.tsMenuShowUnassignedCategories.Text = "Zobrazit nezařazené kategorie";
			this.tsMenuShowUnassignedCategories.Visible = false;
			this.tsMenuShowUnassignedCategories.Click += new System.EventHandler(this.tsMenuShowUnassignedCategories_Click);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// gpCategories
			// 
			this.gpCategories.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.gpCategories.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
			this.gpCategories.BackgroundImageEnabled = false;
			this.gpCategories.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.gpCategories.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.gpCategories.Controls.Add(this.tpCategorySlimHeader);
			this.gpCategories.Controls.Add(this.tsCategoryToolStrip);
			this.gpCategories.Controls.Add(this.tpCategoryHeader);
			this.gpCategories.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gpCategories.DoubleBufferedEnabled = true;
			this.gpCategories.DrawBottomLine = true;
			this.gpCategories.DrawGradient = false;
			this.gpCategories.DrawLeftLine = true;
			this.gpCategories.DrawRightLine = true;
			this.gpCategories.DrawTopLine = true;
			this.gpCategories.FrameBottomColor = System.Drawing.Color.Gray;
			this.gpCategories.FrameLeftColor = System.Drawing.Color.Gray;
			this.gpCategories.FrameRightColor = System.Drawing.Color.Gray;
			this.gpCategories.FrameTopColor = System.Drawing.Color.Gray;
			this.gpCategories.GradientAngle = 90F;
			this.gpCategories.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
			this.gpCategories.Image = null;
			this.gpCategories.ImageXPos = 4;
			this.gpCategories.ImageYPos = 3;
			this.gpCategories.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gpCategories.Location = new System.Drawing.Point(0, 0);
			this.gpCategories.Name = "gpCategories";
			this.gpCategories.Resizable = false;
			this.gpCategories.Size = new System.Drawing.Size(342, 442);
			this.gpCategories.TabIndex = 4;
			this.gpCategories.TextMargin = new System.Windows.Forms.Padding(0);
			this.gpCategories.ThemesEnabled = true;
			this.gpCategories.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// tpCategorySlimHeader
			// 
			this.tpCategorySlimHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tpCategorySlimHeader.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
			this.tpCategorySlimHeader.BackgroundImageEnabled = false;
			this.tpCategorySlimHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.tpCategorySlimHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.tpCategorySlimHeader.DoubleBufferedEnabled = true;
			this.tpCategorySlimHeader.DrawBottomLine = true;
			this.tpCategorySlimHeader.DrawGradient = true;
			this.tpCategorySlimHeader.DrawLeftLine = false;
			this.tpCategorySlimHeader.DrawRightLine = false;
			this.tpCategorySlimHeader.DrawTopLine = true;
			this.tpCategorySlimHeader.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpCategorySlimHeader.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpCategorySlimHeader.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpCategorySlimHeader.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.tpCategorySlimHeader.GradientAngle = 90F;
			this.tpCategorySlimHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.tpCategorySlimHeader.Image = null;
			this.tpCategorySlimHeader.ImageXPos = 4;
			this.tpCategorySlimHeader.ImageYPos = 3;
			this.tpCategorySlimHeader.InnerMargin = new System.Windows.Forms.Padding(0);
			this.tpCategorySlimHeader.Location = new System.Drawing.Point(1, 49);
			this.tpCategorySlimHeader.Name = "tpCategorySlimHeader";
			this.tpCategorySlimHeader.Resizable = false;
			this.tpCategorySlimHeader.Size = new System.Drawing.Size(340, 19);
			this.tpCategorySlimHeader.TabIndex = 8;
			this.tpCategorySlimHeader.Text = "Oddeleni";
			this.tpCategorySlimHeader.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpCategorySlimHeader.ThemesEnabled = true;
			this.tpCategorySlimHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// tsCategoryToolStrip
			// 
			this.tsCategoryToolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tsCategoryToolStrip.AutoSize = false;
			this.tsCategoryToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.tsCategoryToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsCategoryToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRefresh,
            this.toolStripSeparator2,
            this.tsbAdd,
            this.btnEdit,
            this.tsbDelete,
            this.toolStripSeparator1,
            this.tsbUp,
            this.tsbDown,
            this.toolStripSeparator3,
            this.tsbView});
			this.tsCategoryToolStrip.Location = new System.Drawing.Point(1, 24);
			this.tsCategoryToolStrip.Name = "tsCategoryToolStrip";
			this.tsCategoryToolStrip.Size = new System.Drawing.Size(340, 25);
			this.tsCategoryToolStrip.TabIndex = 7;
			this.tsCategoryToolStrip.Text = "toolStrip1";
			// 
			// tsbRefresh
			// 
			this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbRefresh.Image")));
			this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRefresh.Name = "tsbRefresh";
			this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
			this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbAdd
			// 
			this.tsbAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbiDepartment,
            this.tsbiCategorization,
            this.tsbiCategory});
			this.tsbAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsbAdd.Image")));
			this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAdd.Name = "tsbAdd";
			this.tsbAdd.Size = new System.Drawing.Size(67, 22);
			this.tsbAdd.Text = "Pridat";
			// 
			// tsbiDepartment
			// 
			this.tsbiDepartment.Image = ((System.Drawing.Image)(resources.GetObject("tsbiDepartment.Image")));
			this.tsbiDepartment.Name = "tsbiDepartment";
			this.tsbiDepartment.Size = new System.Drawing.Size(151, 22);
			this.tsbiDepartment.Text = "Department";
			this.tsbiDepartment.Click += new System.EventHandler(this.tsmiDepartment_Click);
			// 
			// tsbiCategorization
			// 
			this.tsbiCategorization.Image = ((System.Drawing.Image)(resources.GetObject("tsbiCategorization.Image")));
			this.tsbiCategorization.Name = "tsbiCategorization";
			this.tsbiCategorization.Size = new System.Drawing.Size(151, 22);
			this.tsbiCategorization.Text = "Categorization";
			this.tsbiCategorization.Click += new System.EventHandler(this.tsmiCategorization_Click);
			// 
			// tsbiCategory
			// 
			this.tsbiCategory.Image = ((System.Drawing.Image)(resources.GetObject("tsbiCategory.Image")));
			this.tsbiCategory.Name = "tsbiCategory";
			this.tsbiCategory.Size = new System.Drawing.Size(151, 22);
			this.tsbiCategory.Text = "Category";
			this.tsbiCategory.Click += new System.EventHandler(this.tsmiCategory_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnEdit.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder;
			this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(23, 22);
			this.btnEdit.Text = "toolStripButton1";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// tsbDelete
			// 
			this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelete.Image")));
			this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDelete.Name = "tsbDelete";
			this.tsbDelete.Size = new System.Drawing.Size(23, 22);
			this.tsbDelete.Text = "toolStripButton3";
			this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbUp
			// 
			this.tsbUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbUp.Image = ((System.Drawing.Image)(resources.GetObject("tsbUp.Image")));
			this.tsbUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbUp.Name = "tsbUp";
			this.tsbUp.Size = new System.Drawing.Size(23, 22);
			this.tsbUp.Text = "toolStripButton1";
			this.tsbUp.Click += new System.EventHandler(this.tsbUp_Click);
			// 
			// tsbDown
			// 
			this.tsbDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDown.Image = ((System.Drawing.Image)(resources.GetObject("tsbDown.Image")));
			this.tsbDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDown.Name = "tsbDown";
			this.tsbDown.Size = new System.Drawing.Size(23, 22);
			this.tsbDown.Text = "toolStripButton2";
			this.tsbDown.Click += new System.EventHandler(this.tsbDown_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbView
			// 
			this.tsbView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbiComplete,
            this.tsbiCompact});
			this.tsbView.Image = ((System.Drawing.Image)(resources.GetObject("tsbView.Image")));
			this.tsbView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbView.Name = "tsbView";
			this.tsbView.Size = new System.Drawing.Size(91, 22);
			this.tsbView.Text = "Kompletni";
			// 
			// tsbiComplete
			// 
			this.tsbiComplete.Name = "tsbiComplete";
			this.tsbiComplete.Size = new System.Drawing.Size(132, 22);
			this.tsbiComplete.Text = "Kompletni";
			this.tsbiComplete.Click += new System.EventHandler(this.tsbiComplete_Click);
			// 
			// tsbiCompact
			// 
			this.tsbiCompact.Name = "tsbiCompact";
			this.tsbiCompact.Size = new System.Drawing.Size(132, 22);
			this.tsbiCompact.Text = "Kompaktni";
			this.tsbiCompact.Click += new System.EventHandler(this.tsbiCompact_Click);
			// 
			// tpCategoryHeader
			// 
			this.tpCategoryHeader.BackColor = System.Drawing.SystemColors.ControlDark;
			this.tpCategoryHeader.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
			this.tpCategoryHeader.BackgroundImageEnabled = false;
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
			this.tpCategoryHeader.InnerMargin = new System.Windows.Forms.Padding(0);
			this.tpCategoryHeader.Location = new System.Drawing.Point(0, 0);
			this.tpCategoryHeader.Name = "tpCategoryHeader";
			this.tpCategoryHeader.Resizable = false;
			this.tpCategoryHeader.Size = new System.Drawing.Size(342, 24);
			this.tpCategoryHeader.TabIndex = 1;
			this.tpCategoryHeader.Text = "Header";
			this.tpCategoryHeader.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpCategoryHeader.ThemesEnabled = true;
			this.tpCategoryHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// gpDepartments
			// 
			this.gpDepartments.BackColor = System.Drawing.SystemColors.Window;
			this.gpDepartments.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
			this.gpDepartments.BackgroundImageEnabled = false;
			this.gpDepartments.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.gpDepartments.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.gpDepartments.Controls.Add(this.cbCategorization);
			this.gpDepartments.Controls.Add(this.lblCategorization);
			this.gpDepartments.Controls.Add(this.cbDepartment);
			this.gpDepartments.Controls.Add(this.lblDepartment);
			this.gpDepartments.Controls.Add(this.tpDepartmentSelection);
			this.gpDepartments.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gpDepartments.DoubleBufferedEnabled = true;
			this.gpDepartments.DrawBottomLine = true;
			this.gpDepartments.DrawGradient = true;
			this.gpDepartments.DrawLeftLine = true;
			this.gpDepartments.DrawRightLine = true;
			this.gpDepartments.DrawTopLine = true;
			this.gpDepartments.FrameBottomColor = System.Drawing.Color.Gray;
			this.gpDepartments.FrameLeftColor = System.Drawing.Color.Gray;
			this.gpDepartments.FrameRightColor = System.Drawing.Color.Gray;
			this.gpDepartments.FrameTopColor = System.Drawing.Color.Gray;
			this.gpDepartments.GradientAngle = 90F;
			this.gpDepartments.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
			this.gpDepartments.Image = null;
			this.gpDepartments.ImageXPos = 4;
			this.gpDepartments.ImageYPos = 3;
			this.gpDepartments.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gpDepartments.Location = new System.Drawing.Point(0, 442);
			this.gpDepartments.Name = "gpDepartments";
			this.gpDepartments.Resizable = false;
			this.gpDepartments.Size = new System.Drawing.Size(342, 124);
			this.gpDepartments.TabIndex = 3;
			this.gpDepartments.TextMargin = new System.Windows.Forms.Padding(0);
			this.gpDepartments.ThemesEnabled = true;
			this.gpDepartments.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// cbCategorization
			// 
			this.cbCategorization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbCategorization.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbCategorization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCategorization.FormattingEnabled = true;
			this.cbCategorization.Location = new System.Drawing.Point(16, 84);
			this.cbCategorization.Name = "cbCategorization";
			this.cbCategorization.Size = new System.Drawing.Size(311, 22);
			this.cbCategorization.TabIndex = 10;
			this.cbCategorization.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbDepartment_DrawItem);
			this.cbCategorization.SelectedIndexChanged += new System.EventHandler(this.cbCategorization_SelectedIndexChanged);
			// 
			// lblCategorization
			// 
			this.lblCategorization.AutoSize = true;
			this.lblCategorization.BackColor = System.Drawing.Color.Transparent;
			this.lblCategorization.Location = new System.Drawing.Point(15, 68);
			this.lblCategorization.Name = "lblCategorization";
			this.lblCategorization.Size = new System.Drawing.Size(42, 13);
			this.lblCategorization.TabIndex = 9;
			this.lblCategorization.Text = "Cleneni";
			// 
			// cbDepartment
			// 
			this.cbDepartment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbDepartment.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDepartment.FormattingEnabled = true;
			this.cbDepartment.Location = new System.Drawing.Point(16, 40);
			this.cbDepartment.Name = "cbDepartment";
			this.cbDepartment.Size = new System.Drawing.Size(311, 22);
			this.cbDepartment.TabIndex = 8;
			this.cbDepartment.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbDepartment_DrawItem);
			this.cbDepartment.SelectedIndexChanged += new System.EventHandler(this.cbDepartment_SelectedIndexChanged);
			// 
			// lblDepartment
			// 
			this.lblDepartment.AutoSize = true;
			this.lblDepartment.BackColor = System.Drawing.Color.Transparent;
			this.lblDepartment.Location = new System.Drawing.Point(15, 24);
			this.lblDepartment.Name = "lblDepartment";
			this.lblDepartment.Size = new System.Drawing.Size(49, 13);
			this.lblDepartment.TabIndex = 7;
			this.lblDepartment.Text = "Oddeleni";
			// 
			// tpDepartmentSelection
			// 
			this.tpDepartmentSelection.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
			this.tpDepartmentSelection.BackgroundImageEnabled = false;
			this.tpDepartmentSelection.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.tpDepartmentSelection.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.tpDepartmentSelection.Dock = System.Windows.Forms.DockStyle.Top;
			this.tpDepartmentSelection.DoubleBufferedEnabled = true;
			this.tpDepartmentSelection.DrawBottomLine = true;
			this.tpDepartmentSelection.DrawGradient = true;
			this.tpDepartmentSelection.DrawLeftLine = true;
			this.tpDepartmentSelection.DrawRightLine = true;
			this.tpDepartmentSelection.DrawTopLine = false;
			this.tpDepartmentSelection.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpDepartmentSelection.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpDepartmentSelection.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
			this.tpDepartmentSelection.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.tpDepartmentSelection.GradientAngle = 90F;
			this.tpDepartmentSelection.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.tpDepartmentSelection.Image = null;
			this.tpDepartmentSelection.ImageXPos = 4;
			this.tpDepartmentSelection.ImageYPos = 3;
			this.tpDepartmentSelection.InnerMargin = new System.Windows.Forms.Padding(0);
			this.tpDepartmentSelection.Location = new System.Drawing.Point(0, 0);
			this.tpDepartmentSelection.Name = "tpDepartmentSelection";
			this.tpDepartmentSelection.Resizable = false;
			this.tpDepartmentSelection.Size = new System.Drawing.Size(342, 19);
			this.tpDepartmentSelection.TabIndex = 6;
			this.tpDepartmentSelection.Text = "Vyberte oddeleni a cleneni";
			this.tpDepartmentSelection.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpDepartmentSelection.ThemesEnabled = true;
			this.tpDepartmentSelection.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// stateImageList
			// 
			this.stateImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.stateImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// CategoryTreeViewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gpCategories);
			this.Controls.Add(this.gpDepartments);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "CategoryTreeViewControl";
			this.Size = new System.Drawing.Size(342, 566);
			this.MouseEnter += new System.EventHandler(this.CategoryTreeViewControl_MouseEnter);
			this.categoriesContextMenu.ResumeLayout(false);
			this.gpCategories.ResumeLayout(false);
			this.tsCategoryToolStrip.ResumeLayout(false);
			this.tsCategoryToolStrip.PerformLayout();
			this.gpDepartments.ResumeLayout(false);
			this.gpDepartments.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

        private Quaretix.InShop.Designer.GUI.Components.AVCategoryTreeView categoryTreeView;
        const string CONFIG_VIEWMODE_KEY_NAME = "TreeViewMode";
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDepartments;
        private ComboBox cbCategorization;
        private Label lblCategorization;
        private ComboBox cbDepartment;
        private Label lblDepartment;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpDepartmentSelection;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpCategories;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpCategorySlimHeader;
        private ToolStrip tsCategoryToolStrip;
        private ToolStripButton tsbRefresh;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripDropDownButton tsbAdd;
        private ToolStripMenuItem tsbiDepartment;
        private ToolStripMenuItem tsbiCategorization;
        private ToolStripMenuItem tsbiCategory;
        private ToolStripButton tsbDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbUp;
        private ToolStripButton tsbDown;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton tsbView;
        private ToolStripMenuItem tsbiComplete;
        private ToolStripMenuItem tsbiCompact;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpCategoryHeader;
        private ImageList imageList;
        private ContextMenuStrip categoriesContextMenu;
        private ToolStripMenuItem tsmiAdd;
        private ToolStripMenuItem tsmiEdit;
        private ToolStripMenuItem tsmiDelete;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsmiUp;
        private ToolStripMenuItem tsmiDown;
        private ToolStripMenuItem tsmiExpandAll;
        private ToolStripMenuItem tsmiContractAll;
        private ToolStripMenuItem tsmiRefresh;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmiDepartment;
        private ToolStripMenuItem tsmiCategorization;
        private ToolStripMenuItem tsmiCategory;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton btnEdit;
        private ToolStripMenuItem tsmiDeleteAllEmptySubCategories;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem tsmiAukroAddAuction;
        private ToolStripMenuItem tsMenuShowUnassignedCategories;
        private ImageList stateImageList;

        public Quaretix.InShop.Designer.GUI.Components.AVCategoryTreeView CategoryTreeView
        {
            get { return categoryTreeView; }
        }

        public string HeaderText
        {
            get { return tpCategoryHeader.Text; }
            set { tpCategoryHeader.Text = value; }
        }

        public string SlimHeaderText
        {
            get { return tpCategorySlimHeader.Text; }
            set { tpCategorySlimHeader.Text = value; }
        }

        Color _selectedColor = SystemColors.Highlight;

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set { _selectedColor = value; }
        }

        bool loadingData = false;

        TreeNode lastHoverNode = null;

        bool _readOnly = false;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                if (categoryTreeView != null)
                    categoryTreeView.ReadOnly = value;
                if (_readOnly)
                    setupReadOnly();
            }
        }

        private void setupReadOnly()
        {
            if (categoryTreeView != null)
                categoryTreeView.ReadOnly = true;
            tsbAdd.Visible = false;
            tsbDelete.Visible = false;
            tsbDown.Visible = false;
            tsbUp.Visible = false;
            btnEdit.Visible = false;
            tsmiAdd.Visible = false;
            tsmiDelete.Visible = false;
            tsmiEdit.Visible = false;
        }
    }
}
