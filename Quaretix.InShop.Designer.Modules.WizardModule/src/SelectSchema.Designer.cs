namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class SelectSchema
    {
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
            this.tpScheme = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.cbTemplateSets = new Quaretix.InShop.Designer.GUI.Components.ImageComboBox();
            this.tpTemplatesSet = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.cbSchemata = new Quaretix.InShop.Designer.GUI.Components.ImageComboBox();
            this.lblSkinHelper = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tpScheme
            // 
            this.tpScheme.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.tpScheme.GradientEndColor = System.Drawing.Color.Transparent;
            this.tpScheme.GradientHeight = 1;
            this.tpScheme.GradientLength = 80;
            this.tpScheme.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpScheme.LineStartLeft = 0;
            this.tpScheme.LineStartTop = 14;
            this.tpScheme.Location = new System.Drawing.Point(6, 131);
            this.tpScheme.Name = "tpScheme";
            this.tpScheme.Size = new System.Drawing.Size(210, 15);
            this.tpScheme.TabIndex = 117;
            this.tpScheme.Text = "Vybrané barevné schéma";
            // 
            // cbTemplateSets
            // 
            this.cbTemplateSets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTemplateSets.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbTemplateSets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemplateSets.FormattingEnabled = true;
            this.cbTemplateSets.ItemHeight = 18;
            this.cbTemplateSets.Location = new System.Drawing.Point(3, 32);
            this.cbTemplateSets.Name = "cbTemplateSets";
            this.cbTemplateSets.Size = new System.Drawing.Size(531, 24);
            this.cbTemplateSets.TabIndex = 116;
            this.cbTemplateSets.NeedColor += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedColor(this.cbTemplateSets_NeedColor);
            this.cbTemplateSets.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbTemplateSets_Format);
            this.cbTemplateSets.SelectedIndexChanged += new System.EventHandler(this.cbTemplateSets_SelectedIndexChanged);
            this.cbTemplateSets.NeedBitmap += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedBitmap(this.cbTemplateSets_NeedBitmap);
            // 
            // tpTemplatesSet
            // 
            this.tpTemplatesSet.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.tpTemplatesSet.GradientEndColor = System.Drawing.Color.Transparent;
            this.tpTemplatesSet.GradientHeight = 1;
            this.tpTemplatesSet.GradientLength = 80;
            this.tpTemplatesSet.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpTemplatesSet.LineStartLeft = 0;
            this.tpTemplatesSet.LineStartTop = 14;
            this.tpTemplatesSet.Location = new System.Drawing.Point(6, 10);
            this.tpTemplatesSet.Name = "tpTemplatesSet";
            this.tpTemplatesSet.Size = new System.Drawing.Size(210, 19);
            this.tpTemplatesSet.TabIndex = 118;
            this.tpTemplatesSet.Text = "Vybraná sada šablon";
            // 
            // cbSchemata
            // 
            this.cbSchemata.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSchemata.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbSchemata.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSchemata.FormattingEnabled = true;
            this.cbSchemata.ItemHeight = 18;
            this.cbSchemata.Location = new System.Drawing.Point(3, 149);
            this.cbSchemata.Name = "cbSchemata";
            this.cbSchemata.Size = new System.Drawing.Size(531, 24);
            this.cbSchemata.TabIndex = 115;
            this.cbSchemata.NeedColor += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedColor(this.cbSchemata_NeedColor);
            this.cbSchemata.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbSchemata_Format);
            this.cbSchemata.SelectedIndexChanged += new System.EventHandler(this.cbSchemata_SelectedIndexChanged);
            this.cbSchemata.NeedBitmap += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedBitmap(this.cbSchemata_NeedBitmap);
            // 
            // lblSkinHelper
            // 
            this.lblSkinHelper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSkinHelper.BackColor = System.Drawing.SystemColors.Info;
            this.lblSkinHelper.Location = new System.Drawing.Point(3, 59);
            this.lblSkinHelper.Name = "lblSkinHelper";
            this.lblSkinHelper.Size = new System.Drawing.Size(531, 50);
            this.lblSkinHelper.TabIndex = 119;
            this.lblSkinHelper.Text = "Popis pruvodce";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.SystemColors.Info;
            this.label1.Location = new System.Drawing.Point(3, 176);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(531, 50);
            this.label1.TabIndex = 120;
            this.label1.Text = "Popis pruvodce";
            // 
            // SelectSchema
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblSkinHelper);
            this.Controls.Add(this.tpScheme);
            this.Controls.Add(this.cbTemplateSets);
            this.Controls.Add(this.tpTemplatesSet);
            this.Controls.Add(this.cbSchemata);
            this.Name = "SelectSchema";
            this.Size = new System.Drawing.Size(537, 268);
            this.Load += new System.EventHandler(this.SelectSchema_Load);
            this.ResumeLayout(false);
        }

        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel tpScheme;
        private Quaretix.InShop.Designer.GUI.Components.ImageComboBox cbTemplateSets;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel tpTemplatesSet;
        private Quaretix.InShop.Designer.GUI.Components.ImageComboBox cbSchemata;
        private System.Windows.Forms.Label lblSkinHelper;
        private System.Windows.Forms.Label label1;
    }
}
