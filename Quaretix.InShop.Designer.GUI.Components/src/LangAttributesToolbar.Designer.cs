namespace Quaretix.InShop.Designer.GUI.Components
{
	partial class LangAttributesToolbar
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LangAttributesToolbar));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tslInfo = new System.Windows.Forms.ToolStripLabel();
			this.tscLanguages = new System.Windows.Forms.ToolStripComboBox();
			this.tsbDeleteLangAttr = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbAddLangAttr = new System.Windows.Forms.ToolStripButton();
			this.tsCopyTexts = new System.Windows.Forms.ToolStripButton();
			this.tsDisableLang = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tslInfo,
			this.tscLanguages,
			this.tsbDeleteLangAttr,
			this.toolStripSeparator1,
			this.tsbAddLangAttr,
			this.tsCopyTexts,
			this.tsDisableLang});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(500, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tslInfo
			// 
			this.tslInfo.Name = "tslInfo";
			this.tslInfo.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
			this.tslInfo.Size = new System.Drawing.Size(101, 22);
			this.tslInfo.Text = "Jazyková mutace";
			// 
			// tscLanguages
			// 
			this.tscLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscLanguages.Name = "tscLanguages";
			this.tscLanguages.Size = new System.Drawing.Size(121, 25);
			this.tscLanguages.SelectedIndexChanged += new System.EventHandler(this.tscLanguages_SelectedIndexChanged);
			// 
			// tsbDeleteLangAttr
			// 
			this.tsbDeleteLangAttr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDeleteLangAttr.Image = ((System.Drawing.Image)(resources.GetObject("tsbDeleteLangAttr.Image")));
			this.tsbDeleteLangAttr.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDeleteLangAttr.Name = "tsbDeleteLangAttr";
			this.tsbDeleteLangAttr.Size = new System.Drawing.Size(23, 22);
			this.tsbDeleteLangAttr.Text = "toolStripButton1";
			this.tsbDeleteLangAttr.Click += new System.EventHandler(this.tsbDeleteLangAttr_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbAddLangAttr
			// 
			this.tsbAddLangAttr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAddLangAttr.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddLangAttr.Image")));
			this.tsbAddLangAttr.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddLangAttr.Name = "tsbAddLangAttr";
			this.tsbAddLangAttr.Size = new System.Drawing.Size(23, 22);
			this.tsbAddLangAttr.Text = "toolStripButton2";
			this.tsbAddLangAttr.Click += new System.EventHandler(this.tsbAddLangAttr_Click);
			// 
			// tsCopyTexts
			// 
			this.tsCopyTexts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsCopyTexts.Image = ((System.Drawing.Image)(resources.GetObject("tsCopyTexts.Image")));
			this.tsCopyTexts.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsCopyTexts.Name = "tsCopyTexts";
			this.tsCopyTexts.Size = new System.Drawing.Size(23, 22);
			this.tsCopyTexts.Text = "toolStripButton1";
			this.tsCopyTexts.Click += new System.EventHandler(this.tsCopyTexts_Click);
			// 
			// tsDisableLang
			// 
			this.tsDisableLang.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsDisableLang.Image = ((System.Drawing.Image)(resources.GetObject("tsDisableLang.Image")));
			this.tsDisableLang.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsDisableLang.Name = "tsDisableLang";
			this.tsDisableLang.Size = new System.Drawing.Size(23, 22);
			this.tsDisableLang.Text = "toolStripButton1";
			this.tsDisableLang.Click += new System.EventHandler(this.tsDisableLang_Click);
			// 
			// LangAttributesToolbar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStrip1);
			this.Name = "LangAttributesToolbar";
			this.Size = new System.Drawing.Size(500, 25);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripLabel tslInfo;
		private System.Windows.Forms.ToolStripComboBox tscLanguages;
		private System.Windows.Forms.ToolStripButton tsbDeleteLangAttr;
		private System.Windows.Forms.ToolStripButton tsbAddLangAttr;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tsCopyTexts;
		private System.Windows.Forms.ToolStripButton tsDisableLang;
	}
}
