namespace Quaretix.InShop.Designer.UrlReferences
{
    partial class frmAddImages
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.listView = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.pRadios = new System.Windows.Forms.Panel();
            this.rbWidth = new System.Windows.Forms.RadioButton();
            this.rbHeight = new System.Windows.Forms.RadioButton();
            this.btnAddImages = new System.Windows.Forms.Button();
            this.chbGenerateThumbnail = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.cbPosition = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.ceWidth = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.ceHeight = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pRadios.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(7, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(649, 332);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(649, 250);
            this.panel2.TabIndex = 7;
            // 
            // listView
            // 
            this.listView.AllowDrop = true;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.LargeImageList = this.imageList;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new System.Drawing.Size(649, 250);
            this.listView.TabIndex = 2;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_DragDrop);
            this.listView.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_DragEnter);
            this.listView.DragLeave += new System.EventHandler(this.listView_DragLeave);
            this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(64, 64);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.cbPosition);
            this.panel3.Controls.Add(this.pRadios);
            this.panel3.Controls.Add(this.btnAddImages);
            this.panel3.Controls.Add(this.chbGenerateThumbnail);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 250);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(649, 82);
            this.panel3.TabIndex = 6;
            // 
            // pRadios
            // 
            this.pRadios.Controls.Add(this.rbWidth);
            this.pRadios.Controls.Add(this.ceWidth);
            this.pRadios.Controls.Add(this.rbHeight);
            this.pRadios.Controls.Add(this.ceHeight);
            this.pRadios.Enabled = false;
            this.pRadios.Location = new System.Drawing.Point(3, 24);
            this.pRadios.Name = "pRadios";
            this.pRadios.Size = new System.Drawing.Size(330, 55);
            this.pRadios.TabIndex = 7;
            // 
            // rbWidth
            // 
            this.rbWidth.AutoSize = true;
            this.rbWidth.Checked = true;
            this.rbWidth.Location = new System.Drawing.Point(12, 3);
            this.rbWidth.Name = "rbWidth";
            this.rbWidth.Size = new System.Drawing.Size(187, 17);
            this.rbWidth.TabIndex = 2;
            this.rbWidth.TabStop = true;
            this.rbWidth.Text = "Nastavit pevnou šířku náhledu na";
            this.rbWidth.UseVisualStyleBackColor = true;
            this.rbWidth.CheckedChanged += new System.EventHandler(this.rbWidth_CheckedChanged);
            // 
            // rbHeight
            // 
            this.rbHeight.AutoSize = true;
            this.rbHeight.Location = new System.Drawing.Point(12, 32);
            this.rbHeight.Name = "rbHeight";
            this.rbHeight.Size = new System.Drawing.Size(190, 17);
            this.rbHeight.TabIndex = 3;
            this.rbHeight.Text = "Nastavit pevnou výšku náhledu na";
            this.rbHeight.UseVisualStyleBackColor = true;
            this.rbHeight.CheckedChanged += new System.EventHandler(this.rbHeight_CheckedChanged);
            // 
            // btnAddImages
            // 
            this.btnAddImages.Location = new System.Drawing.Point(486, 3);
            this.btnAddImages.Name = "btnAddImages";
            this.btnAddImages.Size = new System.Drawing.Size(163, 23);
            this.btnAddImages.TabIndex = 6;
            this.btnAddImages.Text = "Nalistovat další obrázky...";
            this.btnAddImages.UseVisualStyleBackColor = true;
            this.btnAddImages.Click += new System.EventHandler(this.btnAddImages_Click);
            // 
            // chbGenerateThumbnail
            // 
            this.chbGenerateThumbnail.AutoSize = true;
            this.chbGenerateThumbnail.Location = new System.Drawing.Point(3, 3);
            this.chbGenerateThumbnail.Name = "chbGenerateThumbnail";
            this.chbGenerateThumbnail.Size = new System.Drawing.Size(204, 17);
            this.chbGenerateThumbnail.TabIndex = 1;
            this.chbGenerateThumbnail.Text = "Generovat ikonu jako náhled obrázku";
            this.chbGenerateThumbnail.UseVisualStyleBackColor = true;
            this.chbGenerateThumbnail.CheckedChanged += new System.EventHandler(this.chbGenerateThumbnail_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(442, 342);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(104, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(552, 342);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Obrázky|*.png;*.jpg;*.jpeg;*.gif|Všechny soubory|*.*";
            this.openFileDialog.Multiselect = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(406, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Odkaz otevřít:";
            // 
            // cbPosition
            // 
            this.cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosition.FormattingEnabled = true;
            this.cbPosition.Location = new System.Drawing.Point(486, 52);
            this.cbPosition.Name = "cbPosition";
            this.cbPosition.Size = new System.Drawing.Size(160, 21);
            this.cbPosition.TabIndex = 8;
            this.cbPosition.SelectedIndexChanged += new System.EventHandler(this.cbPosition_SelectedIndexChanged);
            this.cbPosition.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbPosition_Format);
            // 
            // ceWidth
            // 
            this.ceWidth.CurrencyFormat = "{0} px";
            this.ceWidth.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceWidth.IgnoreDecimalSeparator = false;
            this.ceWidth.Location = new System.Drawing.Point(205, 2);
            this.ceWidth.MaxLength = 20;
            this.ceWidth.MinusValueEnabled = false;
            this.ceWidth.Name = "ceWidth";
            this.ceWidth.NullString = "(nezadáno)";
            this.ceWidth.NumberFormat = "#,##0";
            this.ceWidth.Size = new System.Drawing.Size(100, 20);
            this.ceWidth.TabIndex = 4;
            this.ceWidth.Text = "(nezadáno)       ";
            this.ceWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceWidth.TruncateNumberFormat = "#,##0.";
            this.ceWidth.Value = -2147483648D;
            // 
            // ceHeight
            // 
            this.ceHeight.CurrencyFormat = "{0} px";
            this.ceHeight.Enabled = false;
            this.ceHeight.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceHeight.IgnoreDecimalSeparator = false;
            this.ceHeight.Location = new System.Drawing.Point(205, 31);
            this.ceHeight.MaxLength = 20;
            this.ceHeight.MinusValueEnabled = false;
            this.ceHeight.Name = "ceHeight";
            this.ceHeight.NullString = "(nezadáno)";
            this.ceHeight.NumberFormat = "#,##0";
            this.ceHeight.Size = new System.Drawing.Size(100, 20);
            this.ceHeight.TabIndex = 5;
            this.ceHeight.Text = "(nezadáno)       ";
            this.ceHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceHeight.TruncateNumberFormat = "#,##0.";
            this.ceHeight.Value = -2147483648D;
            // 
            // frmAddImages
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(663, 374);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Name = "frmAddImages";
            this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 35);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Hromádné přidání obrázků";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAddImages_FormClosing);
            this.Shown += new System.EventHandler(this.frmAddImages_Shown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pRadios.ResumeLayout(false);
            this.pRadios.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chbGenerateThumbnail;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button btnAddImages;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.RadioButton rbWidth;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceHeight;
        private System.Windows.Forms.RadioButton rbHeight;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceWidth;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pRadios;
        private System.Windows.Forms.Label label1;
        private Quaretix.InShop.Designer.GUI.Components.AVComboBox cbPosition;
    }
}
