using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Utils;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.SharedUtils.CSS;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
	partial class FontFamilySelect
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
		    this.lblSelectFamilies = new System.Windows.Forms.Label();
		    this.cbFontFamilies = new System.Windows.Forms.ComboBox();
		    this.lblPreviewText = new System.Windows.Forms.Label();
		    this.ePreviewText = new System.Windows.Forms.TextBox();
		    this.editFontFamilies = new System.Windows.Forms.TextBox();
		    this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		    this.lblResult = new System.Windows.Forms.Label();
		    this.pnlMore = new System.Windows.Forms.Panel();
		    this.btnHideMore = new System.Windows.Forms.Button();
		    this.btnEditFont = new System.Windows.Forms.Button();
		    this.btnAddFont = new System.Windows.Forms.Button();
		    this.btnShowMore = new System.Windows.Forms.Button();
		    this.lblDescription = new Quaretix.InShop.Designer.GUI.Components.AVHTMLLabel();
		    this.pnlMinHeight = new System.Windows.Forms.Panel();
		    this.pnlMore.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // lblSelectFamilies
		    // 
		    this.lblSelectFamilies.AutoSize = true;
		    this.lblSelectFamilies.Location = new System.Drawing.Point(14, 11);
		    this.lblSelectFamilies.Name = "lblSelectFamilies";
		    this.lblSelectFamilies.Size = new System.Drawing.Size(35, 13);
		    this.lblSelectFamilies.TabIndex = 6;
		    this.lblSelectFamilies.Text = "Fonty";
		    // 
		    // cbFontFamilies
		    // 
		    this.cbFontFamilies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.cbFontFamilies.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		    this.cbFontFamilies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.cbFontFamilies.FormattingEnabled = true;
		    this.cbFontFamilies.Location = new System.Drawing.Point(17, 27);
		    this.cbFontFamilies.Name = "cbFontFamilies";
		    this.cbFontFamilies.Size = new System.Drawing.Size(359, 22);
		    this.cbFontFamilies.TabIndex = 7;
		    this.cbFontFamilies.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbFontFamilies_DrawItem);
		    this.cbFontFamilies.SelectedIndexChanged += new System.EventHandler(this.cbFontFamilies_SelectedIndexChanged);
		    this.cbFontFamilies.Format +=new ListControlConvertEventHandler(this.cbFontFamilies_Format);
		    // 
		    // lblPreviewText
		    // 
		    this.lblPreviewText.AutoSize = true;
		    this.lblPreviewText.BackColor = System.Drawing.Color.Transparent;
		    this.lblPreviewText.Location = new System.Drawing.Point(-1, 7);
		    this.lblPreviewText.Name = "lblPreviewText";
		    this.lblPreviewText.Size = new System.Drawing.Size(69, 13);
		    this.lblPreviewText.TabIndex = 8;
		    this.lblPreviewText.Text = "Text ukázky:";
		    // 
		    // ePreviewText
		    // 
		    this.ePreviewText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.ePreviewText.Location = new System.Drawing.Point(0, 23);
		    this.ePreviewText.Multiline = true;
		    this.ePreviewText.Name = "ePreviewText";
		    this.ePreviewText.Size = new System.Drawing.Size(404, 54);
		    this.ePreviewText.TabIndex = 9;
		    this.ePreviewText.Text = "Příliš žluťoučký kůň úpěl ďábelské ódy.\r\nĚŠČŘŽÝÁÍÉÚŮĎŤŇ";
		    // 
		    // editFontFamilies
		    // 
		    this.editFontFamilies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.editFontFamilies.Location = new System.Drawing.Point(0, 100);
		    this.editFontFamilies.Name = "editFontFamilies";
		    this.editFontFamilies.ReadOnly = true;
		    this.editFontFamilies.Size = new System.Drawing.Size(404, 21);
		    this.editFontFamilies.TabIndex = 11;
		    // 
		    // lblResult
		    // 
		    this.lblResult.AutoSize = true;
		    this.lblResult.BackColor = System.Drawing.Color.Transparent;
		    this.lblResult.Location = new System.Drawing.Point(4, 83);
		    this.lblResult.Name = "lblResult";
		    this.lblResult.Size = new System.Drawing.Size(115, 13);
		    this.lblResult.TabIndex = 8;
		    this.lblResult.Text = "Výsledná css hodnota:";
		    // 
		    // pnlMore
		    // 
		    this.pnlMore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.pnlMore.Controls.Add(this.editFontFamilies);
		    this.pnlMore.Controls.Add(this.ePreviewText);
		    this.pnlMore.Controls.Add(this.lblPreviewText);
		    this.pnlMore.Controls.Add(this.lblResult);
		    this.pnlMore.Location = new System.Drawing.Point(17, 85);
		    this.pnlMore.Name = "pnlMore";
		    this.pnlMore.Size = new System.Drawing.Size(407, 136);
		    this.pnlMore.TabIndex = 13;
		    this.pnlMore.Visible = false;
		    // 
		    // btnHideMore
		    // 
		    this.btnHideMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.btnHideMore.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.arrow_up_8x8;
		    this.btnHideMore.Location = new System.Drawing.Point(377, 56);
		    this.btnHideMore.Name = "btnHideMore";
		    this.btnHideMore.Size = new System.Drawing.Size(53, 23);
		    this.btnHideMore.TabIndex = 15;
		    this.btnHideMore.Text = "Méně";
		    this.btnHideMore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    this.btnHideMore.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		    this.btnHideMore.UseVisualStyleBackColor = true;
		    this.btnHideMore.Visible = false;
		    this.btnHideMore.Click += new System.EventHandler(this.btnHideMore_Click);
		    // 
		    // btnEditFont
		    // 
		    this.btnEditFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.btnEditFont.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
		    this.btnEditFont.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
		    this.btnEditFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.btnEditFont.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.font_edit_24x24;
		    this.btnEditFont.Location = new System.Drawing.Point(377, 27);
		    this.btnEditFont.Name = "btnEditFont";
		    this.btnEditFont.Size = new System.Drawing.Size(23, 23);
		    this.btnEditFont.TabIndex = 12;
		    this.btnEditFont.UseVisualStyleBackColor = true;
		    this.btnEditFont.EnabledChanged += new System.EventHandler(this.btnEditFont_EnabledChanged);
		    this.btnEditFont.Click += new System.EventHandler(this.btnEditFont_Click);
		    // 
		    // btnAddFont
		    // 
		    this.btnAddFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.btnAddFont.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
		    this.btnAddFont.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
		    this.btnAddFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.btnAddFont.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.font_add_24x24;
		    this.btnAddFont.Location = new System.Drawing.Point(401, 27);
		    this.btnAddFont.Name = "btnAddFont";
		    this.btnAddFont.Size = new System.Drawing.Size(23, 23);
		    this.btnAddFont.TabIndex = 12;
		    this.btnAddFont.UseVisualStyleBackColor = true;
		    this.btnAddFont.Click += new System.EventHandler(this.btnAddFont_Click);
		    // 
		    // btnShowMore
		    // 
		    this.btnShowMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.btnShowMore.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.arrow_down_8x8;
		    this.btnShowMore.Location = new System.Drawing.Point(377, 56);
		    this.btnShowMore.Name = "btnShowMore";
		    this.btnShowMore.Size = new System.Drawing.Size(53, 23);
		    this.btnShowMore.TabIndex = 14;
		    this.btnShowMore.Text = "Více";
		    this.btnShowMore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		    this.btnShowMore.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
		    this.btnShowMore.UseVisualStyleBackColor = true;
		    this.btnShowMore.Click += new System.EventHandler(this.btnShowMore_Click);
		    // 
		    // lblDescription
		    // 
		    this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		            | System.Windows.Forms.AnchorStyles.Right)));
		    this.lblDescription.AutoEllipsis = true;
		    this.lblDescription.AutoHeight = false;
		    this.lblDescription.DefaultParagraphBottomMargin = 10F;
		    this.lblDescription.FloatAroundRegions = null;
		    this.lblDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    this.lblDescription.HorizontalLineHeight = 10F;
		    this.lblDescription.Hovering = false;
		    this.lblDescription.ImageHoverColor = System.Drawing.Color.Blue;
		    this.lblDescription.ImageHoverEnabled = true;
		    this.lblDescription.ImageHoverPercent = 50F;
		    this.lblDescription.LeftIndent = 0;
		    this.lblDescription.Location = new System.Drawing.Point(19, 53);
		    this.lblDescription.Name = "lblDescription";
		    this.lblDescription.ObjectsToFloatAround = null;
		    this.lblDescription.Owner = null;
		    this.lblDescription.ResourceManager = null;
		    this.lblDescription.Size = new System.Drawing.Size(357, 26);
		    this.lblDescription.TabIndex = 10;
		    this.lblDescription.WordBreakingEnabled = true;
		    // 
		    // pnlMinHeight
		    // 
		    this.pnlMinHeight.Location = new System.Drawing.Point(4, 2);
		    this.pnlMinHeight.Name = "pnlMinHeight";
		    this.pnlMinHeight.Size = new System.Drawing.Size(10, 98);
		    this.pnlMinHeight.TabIndex = 16;
		    // 
		    // FontFamilySelect
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.AutoScroll = true;
		    this.AutoSize = true;
		    this.Controls.Add(this.pnlMinHeight);
		    this.Controls.Add(this.btnEditFont);
		    this.Controls.Add(this.btnAddFont);
		    this.Controls.Add(this.lblDescription);
		    this.Controls.Add(this.cbFontFamilies);
		    this.Controls.Add(this.lblSelectFamilies);
		    this.Controls.Add(this.pnlMore);
		    this.Controls.Add(this.btnShowMore);
		    this.Controls.Add(this.btnHideMore);
		    this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    this.Name = "FontFamilySelect";
		    this.Size = new System.Drawing.Size(435, 224);
		    this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FontFamilySelect_KeyDown);
		    this.pnlMore.ResumeLayout(false);
		    this.pnlMore.PerformLayout();
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblSelectFamilies;
		private System.Windows.Forms.ComboBox cbFontFamilies;
		private System.Windows.Forms.Label lblPreviewText;
		private System.Windows.Forms.TextBox ePreviewText;
		private Quaretix.InShop.Designer.GUI.Components.AVHTMLLabel lblDescription;
		private System.Windows.Forms.TextBox editFontFamilies;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblResult;
	    private System.Windows.Forms.Button btnAddFont;
	    private System.Windows.Forms.Panel pnlMore;
	    private System.Windows.Forms.Button btnShowMore;
	    private System.Windows.Forms.Button btnHideMore;
	    private System.Windows.Forms.Button btnEditFont;
        private Panel pnlMinHeight;
    }
}
