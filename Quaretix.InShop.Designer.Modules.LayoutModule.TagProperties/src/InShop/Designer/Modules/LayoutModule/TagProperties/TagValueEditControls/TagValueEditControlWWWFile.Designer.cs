using System;
using System.Runtime.InteropServices;
namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
  public partial class TagValueEditControlWWWFile
  {
    [DllImport("user32.dll")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (_langToolbar != null)
      {
        _langToolbar.OnLanguageChanged -= new EventHandler(_langToolbar_OnLanguageChanged);
        _langToolbar.Dispose();
      }
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
      this.tbValue = new System.Windows.Forms.TextBox();
      this.oFD = new System.Windows.Forms.OpenFileDialog();
      this.lblLink = new System.Windows.Forms.Label();
      this.pnlCustom = new System.Windows.Forms.Panel();
      this.lblWarning = new System.Windows.Forms.Label();
      this.pbWarning = new System.Windows.Forms.PictureBox();
      this.btnClearPage = new System.Windows.Forms.Button();
      this.btnProps = new System.Windows.Forms.Button();
      this.btnCreate = new System.Windows.Forms.Button();
      this.btnOpenDlg = new System.Windows.Forms.Button();
      this.pnlViewTemplate = new System.Windows.Forms.Panel();
      this.btnSetupTexts = new System.Windows.Forms.Button();
      this.cbAction = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
      this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
      this.pnlCustom.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
      this.pnlViewTemplate.SuspendLayout();
      this.SuspendLayout();
      // 
      // tbValue
      // 
      this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tbValue.Location = new System.Drawing.Point(3, 7);
      this.tbValue.Name = "tbValue";
      this.tbValue.Size = new System.Drawing.Size(327, 21);
      this.tbValue.TabIndex = 0;
      this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
      this.tbValue.Leave += new System.EventHandler(this.tbValue_Leave);
      // 
      // oFD
      // 
      this.oFD.Filter = "Všechny soubory|*.*|WWW stránky|*.html;*.htm|PDF soubory|*.pdf";
      // 
      // lblLink
      // 
      this.lblLink.AutoSize = true;
      this.lblLink.Location = new System.Drawing.Point(8, 36);
      this.lblLink.Name = "lblLink";
      this.lblLink.Size = new System.Drawing.Size(11, 13);
      this.lblLink.TabIndex = 8;
      this.lblLink.Text = "-";
      this.lblLink.UseMnemonic = false;
      // 
      // pnlCustom
      // 
      this.pnlCustom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlCustom.Controls.Add(this.lblWarning);
      this.pnlCustom.Controls.Add(this.pbWarning);
      this.pnlCustom.Controls.Add(this.btnClearPage);
      this.pnlCustom.Controls.Add(this.btnProps);
      this.pnlCustom.Controls.Add(this.lblLink);
      this.pnlCustom.Controls.Add(this.btnCreate);
      this.pnlCustom.Controls.Add(this.btnOpenDlg);
      this.pnlCustom.Controls.Add(this.tbValue);
      this.pnlCustom.Location = new System.Drawing.Point(1, 63);
      this.pnlCustom.Name = "pnlCustom";
      this.pnlCustom.Size = new System.Drawing.Size(438, 77);
      this.pnlCustom.TabIndex = 12;
      // 
      // lblWarning
      // 
      this.lblWarning.AutoSize = true;
      this.lblWarning.Location = new System.Drawing.Point(40, 58);
      this.lblWarning.Name = "lblWarning";
      this.lblWarning.Size = new System.Drawing.Size(0, 13);
      this.lblWarning.TabIndex = 12;
      // 
      // pbWarning
      // 
      this.pbWarning.BackgroundImage = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.Warning;
      this.pbWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.pbWarning.InitialImage = null;
      this.pbWarning.Location = new System.Drawing.Point(9, 54);
      this.pbWarning.Name = "pbWarning";
      this.pbWarning.Size = new System.Drawing.Size(23, 23);
      this.pbWarning.TabIndex = 11;
      this.pbWarning.TabStop = false;
      // 
      // btnClearPage
      // 
      this.btnClearPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClearPage.BackColor = System.Drawing.Color.Transparent;
      this.btnClearPage.BackgroundImage = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.close_red_8x8;
      this.btnClearPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnClearPage.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
      this.btnClearPage.FlatAppearance.BorderSize = 0;
      this.btnClearPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
      this.btnClearPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnClearPage.Location = new System.Drawing.Point(314, 10);
      this.btnClearPage.Margin = new System.Windows.Forms.Padding(0);
      this.btnClearPage.Name = "btnClearPage";
      this.btnClearPage.Size = new System.Drawing.Size(15, 16);
      this.btnClearPage.TabIndex = 10;
      this.btnClearPage.UseVisualStyleBackColor = false;
      this.btnClearPage.Visible = false;
      this.btnClearPage.Click += new System.EventHandler(this.btnClearPage_Click);
      // 
      // btnProps
      // 
      this.btnProps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnProps.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.btnProps.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnProps.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.page_white_gear;
      this.btnProps.Location = new System.Drawing.Point(398, 4);
      this.btnProps.Margin = new System.Windows.Forms.Padding(0);
      this.btnProps.Name = "btnProps";
      this.btnProps.Size = new System.Drawing.Size(25, 25);
      this.btnProps.TabIndex = 9;
      this.btnProps.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnProps.UseVisualStyleBackColor = true;
      this.btnProps.Click += new System.EventHandler(this.btnProps_Click);
      // 
      // btnCreate
      // 
      this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCreate.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnCreate.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.page_new;
      this.btnCreate.Location = new System.Drawing.Point(363, 4);
      this.btnCreate.Margin = new System.Windows.Forms.Padding(0);
      this.btnCreate.Name = "btnCreate";
      this.btnCreate.Size = new System.Drawing.Size(25, 25);
      this.btnCreate.TabIndex = 7;
      this.btnCreate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnCreate.UseVisualStyleBackColor = true;
      this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
      // 
      // btnOpenDlg
      // 
      this.btnOpenDlg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenDlg.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.btnOpenDlg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnOpenDlg.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.page_open;
      this.btnOpenDlg.Location = new System.Drawing.Point(336, 4);
      this.btnOpenDlg.Name = "btnOpenDlg";
      this.btnOpenDlg.Size = new System.Drawing.Size(25, 25);
      this.btnOpenDlg.TabIndex = 7;
      this.btnOpenDlg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnOpenDlg.UseVisualStyleBackColor = true;
      this.btnOpenDlg.Click += new System.EventHandler(this.btnOpenDlg_Click);
      // 
      // pnlViewTemplate
      // 
      this.pnlViewTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlViewTemplate.Controls.Add(this.btnSetupTexts);
      this.pnlViewTemplate.Location = new System.Drawing.Point(7, 63);
      this.pnlViewTemplate.Name = "pnlViewTemplate";
      this.pnlViewTemplate.Size = new System.Drawing.Size(416, 61);
      this.pnlViewTemplate.TabIndex = 13;
      this.pnlViewTemplate.Visible = false;
      // 
      // btnSetupTexts
      // 
      this.btnSetupTexts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnSetupTexts.Location = new System.Drawing.Point(245, 7);
      this.btnSetupTexts.Name = "btnSetupTexts";
      this.btnSetupTexts.Size = new System.Drawing.Size(168, 23);
      this.btnSetupTexts.TabIndex = 0;
      this.btnSetupTexts.Text = "Upravit texty stránky";
      this.btnSetupTexts.UseVisualStyleBackColor = true;
      this.btnSetupTexts.Click += new System.EventHandler(this.btnSetupTexts_Click);
      // 
      // cbAction
      // 
      this.cbAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.cbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbAction.FormattingEnabled = true;
      this.cbAction.Items.AddRange(new object[] {
            "showquickorder",
            "contact",
            "tradeterms",
            "guaranty",
            "manual",
            "privacypolicy",
            "custom"});
      this.cbAction.Location = new System.Drawing.Point(2, 39);
      this.cbAction.Name = "cbAction";
      this.cbAction.Size = new System.Drawing.Size(422, 21);
      this.cbAction.TabIndex = 11;
      this.cbAction.SelectedIndexChanged += new System.EventHandler(this.cbAction_SelectedIndexChanged);
      this.cbAction.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbAction_Format);
      // 
      // mkToolTip1
      // 
      this.mkToolTip1.AdjustSize = false;
      this.mkToolTip1.Image = null;
      this.mkToolTip1.OwnerDraw = true;
      this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
      this.mkToolTip1.TitleFontSize = 0F;
      // 
      // TagValueEditControlWWWFile
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlCustom);
      this.Controls.Add(this.cbAction);
      this.Controls.Add(this.pnlViewTemplate);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "TagValueEditControlWWWFile";
      this.Size = new System.Drawing.Size(442, 143);
      this.pnlCustom.ResumeLayout(false);
      this.pnlCustom.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
      this.pnlViewTemplate.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.TextBox tbValue;
    private System.Windows.Forms.Button btnOpenDlg;
    private System.Windows.Forms.OpenFileDialog oFD;
    private System.Windows.Forms.Button btnCreate;
    private System.Windows.Forms.Label lblLink;
    private System.Windows.Forms.Button btnProps;
    private GUI.Components.MKToolTip mkToolTip1;
    private System.Windows.Forms.Button btnClearPage;
    private GUI.Components.AVComboBox cbAction;
    private System.Windows.Forms.Panel pnlCustom;
    private System.Windows.Forms.Panel pnlViewTemplate;
    private System.Windows.Forms.Button btnSetupTexts;
    private System.Windows.Forms.PictureBox pbWarning;
    private System.Windows.Forms.Label lblWarning;
  }
}
