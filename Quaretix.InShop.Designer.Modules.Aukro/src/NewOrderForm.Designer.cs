namespace Quaretix.InShop.Designer.Modules.Aukro
{
    partial class NewOrderForm
    {
        /// <summary>
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">hodnota true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře komponent

        /// <summary>
        /// Metoda pro podporu Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbInvoiceAddress = new System.Windows.Forms.GroupBox();
            this.eInvoicePhone = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eInvoiceEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eInvoicePostCode = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eInvoiceNum = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eInvoiceCity = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eInvoiceStreet = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eInvoiceLastName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eInvoiceFirstName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gbDeliveryAddress = new System.Windows.Forms.GroupBox();
            this.ePhone = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ePostCode = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eNum1 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eCity = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eStreet = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eLastName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.eFirstName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gbPrices = new System.Windows.Forms.GroupBox();
            this.lOrderPrice = new System.Windows.Forms.Label();
            this.eOrderPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lItemsPrice = new System.Windows.Forms.Label();
            this.eItemsPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lDeliveryPrice = new System.Windows.Forms.Label();
            this.eDeliveryPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lDeliveries = new System.Windows.Forms.Label();
            this.cbDeliveries = new System.Windows.Forms.ComboBox();
            this.gbDealAuctions = new System.Windows.Forms.GroupBox();
            this.dgView = new System.Windows.Forms.DataGridView();
            this.colAuction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAuctionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnitPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.gbInvoiceAddress.SuspendLayout();
            this.gbDeliveryAddress.SuspendLayout();
            this.gbPrices.SuspendLayout();
            this.gbDealAuctions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgView)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(639, 536);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(538, 536);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "Uložit";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbInvoiceAddress);
            this.panel1.Controls.Add(this.gbDeliveryAddress);
            this.panel1.Controls.Add(this.gbPrices);
            this.panel1.Controls.Add(this.gbDealAuctions);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(730, 525);
            this.panel1.TabIndex = 7;
            // 
            // gbInvoiceAddress
            // 
            this.gbInvoiceAddress.Controls.Add(this.eInvoicePhone);
            this.gbInvoiceAddress.Controls.Add(this.eInvoiceEmail);
            this.gbInvoiceAddress.Controls.Add(this.eInvoicePostCode);
            this.gbInvoiceAddress.Controls.Add(this.eInvoiceNum);
            this.gbInvoiceAddress.Controls.Add(this.eInvoiceCity);
            this.gbInvoiceAddress.Controls.Add(this.eInvoiceStreet);
            this.gbInvoiceAddress.Controls.Add(this.eInvoiceLastName);
            this.gbInvoiceAddress.Controls.Add(this.eInvoiceFirstName);
            this.gbInvoiceAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbInvoiceAddress.Location = new System.Drawing.Point(0, 385);
            this.gbInvoiceAddress.Name = "gbInvoiceAddress";
            this.gbInvoiceAddress.Size = new System.Drawing.Size(730, 126);
            this.gbInvoiceAddress.TabIndex = 8;
            this.gbInvoiceAddress.TabStop = false;
            this.gbInvoiceAddress.Text = "Fakturační adresa";
            // 
            // eInvoicePhone
            // 
            this.eInvoicePhone.AcceptsReturn = true;
            this.eInvoicePhone.AcceptsTab = true;
            this.eInvoicePhone.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eInvoicePhone.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eInvoicePhone.LabelSpacing = 3;
            this.eInvoicePhone.LabelText = "Telefon";
            this.eInvoicePhone.Location = new System.Drawing.Point(499, 66);
            this.eInvoicePhone.Name = "eInvoicePhone";
            this.eInvoicePhone.Size = new System.Drawing.Size(217, 20);
            this.eInvoicePhone.TabIndex = 10;
            // 
            // eInvoiceEmail
            // 
            this.eInvoiceEmail.AcceptsReturn = true;
            this.eInvoiceEmail.AcceptsTab = true;
            this.eInvoiceEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eInvoiceEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eInvoiceEmail.LabelSpacing = 3;
            this.eInvoiceEmail.LabelText = "Email";
            this.eInvoiceEmail.Location = new System.Drawing.Point(496, 31);
            this.eInvoiceEmail.Name = "eInvoiceEmail";
            this.eInvoiceEmail.Size = new System.Drawing.Size(220, 20);
            this.eInvoiceEmail.TabIndex = 9;
            // 
            // eInvoicePostCode
            // 
            this.eInvoicePostCode.AcceptsReturn = true;
            this.eInvoicePostCode.AcceptsTab = true;
            this.eInvoicePostCode.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eInvoicePostCode.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eInvoicePostCode.LabelSpacing = 3;
            this.eInvoicePostCode.LabelText = "PSČ";
            this.eInvoicePostCode.Location = new System.Drawing.Point(15, 101);
            this.eInvoicePostCode.Name = "eInvoicePostCode";
            this.eInvoicePostCode.Size = new System.Drawing.Size(72, 20);
            this.eInvoicePostCode.TabIndex = 7;
            // 
            // eInvoiceNum
            // 
            this.eInvoiceNum.AcceptsReturn = true;
            this.eInvoiceNum.AcceptsTab = true;
            this.eInvoiceNum.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eInvoiceNum.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eInvoiceNum.LabelSpacing = 3;
            this.eInvoiceNum.LabelText = "Číslo p.";
            this.eInvoiceNum.Location = new System.Drawing.Point(397, 66);
            this.eInvoiceNum.Name = "eInvoiceNum";
            this.eInvoiceNum.Size = new System.Drawing.Size(61, 20);
            this.eInvoiceNum.TabIndex = 6;
            // 
            // eInvoiceCity
            // 
            this.eInvoiceCity.AcceptsReturn = true;
            this.eInvoiceCity.AcceptsTab = true;
            this.eInvoiceCity.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eInvoiceCity.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eInvoiceCity.LabelSpacing = 3;
            this.eInvoiceCity.LabelText = "Město";
            this.eInvoiceCity.Location = new System.Drawing.Point(120, 101);
            this.eInvoiceCity.Name = "eInvoiceCity";
            this.eInvoiceCity.Size = new System.Drawing.Size(255, 20);
            this.eInvoiceCity.TabIndex = 8;
            // 
            // eInvoiceStreet
            // 
            this.eInvoiceStreet.AcceptsReturn = true;
            this.eInvoiceStreet.AcceptsTab = true;
            this.eInvoiceStreet.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eInvoiceStreet.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eInvoiceStreet.LabelSpacing = 3;
            this.eInvoiceStreet.LabelText = "Adresa";
            this.eInvoiceStreet.Location = new System.Drawing.Point(15, 66);
            this.eInvoiceStreet.Name = "eInvoiceStreet";
            this.eInvoiceStreet.Size = new System.Drawing.Size(360, 20);
            this.eInvoiceStreet.TabIndex = 5;
            // 
            // eInvoiceLastName
            // 
            this.eInvoiceLastName.AcceptsReturn = true;
            this.eInvoiceLastName.AcceptsTab = true;
            this.eInvoiceLastName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eInvoiceLastName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eInvoiceLastName.LabelSpacing = 3;
            this.eInvoiceLastName.LabelText = "Přijmení";
            this.eInvoiceLastName.Location = new System.Drawing.Point(208, 31);
            this.eInvoiceLastName.Name = "eInvoiceLastName";
            this.eInvoiceLastName.Size = new System.Drawing.Size(250, 20);
            this.eInvoiceLastName.TabIndex = 3;
            // 
            // eInvoiceFirstName
            // 
            this.eInvoiceFirstName.AcceptsReturn = true;
            this.eInvoiceFirstName.AcceptsTab = true;
            this.eInvoiceFirstName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eInvoiceFirstName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eInvoiceFirstName.LabelSpacing = 3;
            this.eInvoiceFirstName.LabelText = "Jméno";
            this.eInvoiceFirstName.Location = new System.Drawing.Point(15, 31);
            this.eInvoiceFirstName.Name = "eInvoiceFirstName";
            this.eInvoiceFirstName.Size = new System.Drawing.Size(178, 20);
            this.eInvoiceFirstName.TabIndex = 0;
            // 
            // gbDeliveryAddress
            // 
            this.gbDeliveryAddress.Controls.Add(this.ePhone);
            this.gbDeliveryAddress.Controls.Add(this.eEmail);
            this.gbDeliveryAddress.Controls.Add(this.ePostCode);
            this.gbDeliveryAddress.Controls.Add(this.eNum1);
            this.gbDeliveryAddress.Controls.Add(this.eCity);
            this.gbDeliveryAddress.Controls.Add(this.eStreet);
            this.gbDeliveryAddress.Controls.Add(this.eLastName);
            this.gbDeliveryAddress.Controls.Add(this.eFirstName);
            this.gbDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbDeliveryAddress.Location = new System.Drawing.Point(0, 254);
            this.gbDeliveryAddress.Name = "gbDeliveryAddress";
            this.gbDeliveryAddress.Size = new System.Drawing.Size(730, 131);
            this.gbDeliveryAddress.TabIndex = 7;
            this.gbDeliveryAddress.TabStop = false;
            this.gbDeliveryAddress.Text = "Doručovací adresa";
            // 
            // ePhone
            // 
            this.ePhone.AcceptsReturn = true;
            this.ePhone.AcceptsTab = true;
            this.ePhone.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ePhone.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.ePhone.LabelSpacing = 3;
            this.ePhone.LabelText = "Telefon";
            this.ePhone.Location = new System.Drawing.Point(499, 66);
            this.ePhone.Name = "ePhone";
            this.ePhone.Size = new System.Drawing.Size(217, 20);
            this.ePhone.TabIndex = 10;
            // 
            // eEmail
            // 
            this.eEmail.AcceptsReturn = true;
            this.eEmail.AcceptsTab = true;
            this.eEmail.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eEmail.LabelSpacing = 3;
            this.eEmail.LabelText = "Email";
            this.eEmail.Location = new System.Drawing.Point(496, 31);
            this.eEmail.Name = "eEmail";
            this.eEmail.Size = new System.Drawing.Size(220, 20);
            this.eEmail.TabIndex = 9;
            // 
            // ePostCode
            // 
            this.ePostCode.AcceptsReturn = true;
            this.ePostCode.AcceptsTab = true;
            this.ePostCode.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ePostCode.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.ePostCode.LabelSpacing = 3;
            this.ePostCode.LabelText = "PSČ";
            this.ePostCode.Location = new System.Drawing.Point(11, 101);
            this.ePostCode.Name = "ePostCode";
            this.ePostCode.Size = new System.Drawing.Size(72, 20);
            this.ePostCode.TabIndex = 7;
            // 
            // eNum1
            // 
            this.eNum1.AcceptsReturn = true;
            this.eNum1.AcceptsTab = true;
            this.eNum1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eNum1.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eNum1.LabelSpacing = 3;
            this.eNum1.LabelText = "Číslo p.";
            this.eNum1.Location = new System.Drawing.Point(397, 66);
            this.eNum1.Name = "eNum1";
            this.eNum1.Size = new System.Drawing.Size(61, 20);
            this.eNum1.TabIndex = 6;
            // 
            // eCity
            // 
            this.eCity.AcceptsReturn = true;
            this.eCity.AcceptsTab = true;
            this.eCity.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eCity.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eCity.LabelSpacing = 3;
            this.eCity.LabelText = "Město";
            this.eCity.Location = new System.Drawing.Point(120, 101);
            this.eCity.Name = "eCity";
            this.eCity.Size = new System.Drawing.Size(255, 20);
            this.eCity.TabIndex = 8;
            // 
            // eStreet
            // 
            this.eStreet.AcceptsReturn = true;
            this.eStreet.AcceptsTab = true;
            this.eStreet.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eStreet.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eStreet.LabelSpacing = 3;
            this.eStreet.LabelText = "Adresa";
            this.eStreet.Location = new System.Drawing.Point(10, 66);
            this.eStreet.Name = "eStreet";
            this.eStreet.Size = new System.Drawing.Size(360, 20);
            this.eStreet.TabIndex = 5;
            // 
            // eLastName
            // 
            this.eLastName.AcceptsReturn = true;
            this.eLastName.AcceptsTab = true;
            this.eLastName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eLastName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eLastName.LabelSpacing = 3;
            this.eLastName.LabelText = "Přijmení";
            this.eLastName.Location = new System.Drawing.Point(208, 31);
            this.eLastName.Name = "eLastName";
            this.eLastName.Size = new System.Drawing.Size(250, 20);
            this.eLastName.TabIndex = 3;
            // 
            // eFirstName
            // 
            this.eFirstName.AcceptsReturn = true;
            this.eFirstName.AcceptsTab = true;
            this.eFirstName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eFirstName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.eFirstName.LabelSpacing = 3;
            this.eFirstName.LabelText = "Jméno";
            this.eFirstName.Location = new System.Drawing.Point(10, 31);
            this.eFirstName.Name = "eFirstName";
            this.eFirstName.Size = new System.Drawing.Size(178, 20);
            this.eFirstName.TabIndex = 0;
            // 
            // gbPrices
            // 
            this.gbPrices.Controls.Add(this.lOrderPrice);
            this.gbPrices.Controls.Add(this.eOrderPrice);
            this.gbPrices.Controls.Add(this.lItemsPrice);
            this.gbPrices.Controls.Add(this.eItemsPrice);
            this.gbPrices.Controls.Add(this.lDeliveryPrice);
            this.gbPrices.Controls.Add(this.eDeliveryPrice);
            this.gbPrices.Controls.Add(this.lDeliveries);
            this.gbPrices.Controls.Add(this.cbDeliveries);
            this.gbPrices.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPrices.Location = new System.Drawing.Point(0, 144);
            this.gbPrices.Name = "gbPrices";
            this.gbPrices.Size = new System.Drawing.Size(730, 110);
            this.gbPrices.TabIndex = 6;
            this.gbPrices.TabStop = false;
            this.gbPrices.Text = "Doprava a ceny";
            // 
            // lOrderPrice
            // 
            this.lOrderPrice.AutoSize = true;
            this.lOrderPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lOrderPrice.Location = new System.Drawing.Point(412, 82);
            this.lOrderPrice.Name = "lOrderPrice";
            this.lOrderPrice.Size = new System.Drawing.Size(154, 13);
            this.lOrderPrice.TabIndex = 7;
            this.lOrderPrice.Text = "Celková cena objednávky";
            // 
            // eOrderPrice
            // 
            this.eOrderPrice.CurrencyFormat = "{0} Kč";
            this.eOrderPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eOrderPrice.IgnoreDecimalSeparator = false;
            this.eOrderPrice.Location = new System.Drawing.Point(595, 79);
            this.eOrderPrice.MaxLength = 20;
            this.eOrderPrice.MinusValueEnabled = false;
            this.eOrderPrice.Name = "eOrderPrice";
            this.eOrderPrice.NullString = "(nezadáno)";
            this.eOrderPrice.NumberFormat = "#,##0.00";
            this.eOrderPrice.ReadOnly = true;
            this.eOrderPrice.Size = new System.Drawing.Size(121, 20);
            this.eOrderPrice.TabIndex = 6;
            this.eOrderPrice.Text = "(nezadáno)        ";
            this.eOrderPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.eOrderPrice.TruncateNumberFormat = "#,##0.";
            this.eOrderPrice.Value = -2147483648;
            // 
            // lItemsPrice
            // 
            this.lItemsPrice.AutoSize = true;
            this.lItemsPrice.Location = new System.Drawing.Point(590, 20);
            this.lItemsPrice.Name = "lItemsPrice";
            this.lItemsPrice.Size = new System.Drawing.Size(75, 13);
            this.lItemsPrice.TabIndex = 5;
            this.lItemsPrice.Text = "Cena za zboží";
            // 
            // eItemsPrice
            // 
            this.eItemsPrice.CurrencyFormat = "{0} Kč";
            this.eItemsPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eItemsPrice.IgnoreDecimalSeparator = false;
            this.eItemsPrice.Location = new System.Drawing.Point(595, 37);
            this.eItemsPrice.MaxLength = 20;
            this.eItemsPrice.MinusValueEnabled = false;
            this.eItemsPrice.Name = "eItemsPrice";
            this.eItemsPrice.NullString = "(nezadáno)";
            this.eItemsPrice.NumberFormat = "#,##0.00";
            this.eItemsPrice.ReadOnly = true;
            this.eItemsPrice.Size = new System.Drawing.Size(121, 20);
            this.eItemsPrice.TabIndex = 4;
            this.eItemsPrice.Text = "(nezadáno)       ";
            this.eItemsPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.eItemsPrice.TruncateNumberFormat = "#,##0.";
            this.eItemsPrice.Value = -2147483648;
            // 
            // lDeliveryPrice
            // 
            this.lDeliveryPrice.AutoSize = true;
            this.lDeliveryPrice.Location = new System.Drawing.Point(412, 20);
            this.lDeliveryPrice.Name = "lDeliveryPrice";
            this.lDeliveryPrice.Size = new System.Drawing.Size(88, 13);
            this.lDeliveryPrice.TabIndex = 3;
            this.lDeliveryPrice.Text = "Cena za dopravu";
            // 
            // eDeliveryPrice
            // 
            this.eDeliveryPrice.CurrencyFormat = "{0} Kč";
            this.eDeliveryPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eDeliveryPrice.IgnoreDecimalSeparator = false;
            this.eDeliveryPrice.Location = new System.Drawing.Point(415, 36);
            this.eDeliveryPrice.MaxLength = 20;
            this.eDeliveryPrice.MinusValueEnabled = false;
            this.eDeliveryPrice.Name = "eDeliveryPrice";
            this.eDeliveryPrice.NullString = "(nezadáno)";
            this.eDeliveryPrice.NumberFormat = "#,##0.00";
            this.eDeliveryPrice.Size = new System.Drawing.Size(114, 20);
            this.eDeliveryPrice.TabIndex = 2;
            this.eDeliveryPrice.Text = "(nezadáno)       ";
            this.eDeliveryPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.eDeliveryPrice.TruncateNumberFormat = "#,##0.";
            this.eDeliveryPrice.Value = -2147483648;
            this.eDeliveryPrice.OnValueChanged += new System.EventHandler(this.eDeliveryPrice_OnValueChanged);
            this.eDeliveryPrice.TextChanged += new System.EventHandler(this.eDeliveryPrice_TextChanged);
            // 
            // lDeliveries
            // 
            this.lDeliveries.AutoSize = true;
            this.lDeliveries.Location = new System.Drawing.Point(8, 20);
            this.lDeliveries.Name = "lDeliveries";
            this.lDeliveries.Size = new System.Drawing.Size(83, 13);
            this.lDeliveries.TabIndex = 1;
            this.lDeliveries.Text = "Doprava/Platba";
            // 
            // cbDeliveries
            // 
            this.cbDeliveries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDeliveries.FormattingEnabled = true;
            this.cbDeliveries.Location = new System.Drawing.Point(9, 36);
            this.cbDeliveries.Name = "cbDeliveries";
            this.cbDeliveries.Size = new System.Drawing.Size(352, 21);
            this.cbDeliveries.TabIndex = 0;
            this.cbDeliveries.SelectedIndexChanged += new System.EventHandler(this.cbDeliveries_SelectedIndexChanged);
            this.cbDeliveries.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbDeliveries_Format);
            // 
            // gbDealAuctions
            // 
            this.gbDealAuctions.Controls.Add(this.dgView);
            this.gbDealAuctions.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbDealAuctions.Location = new System.Drawing.Point(0, 0);
            this.gbDealAuctions.Name = "gbDealAuctions";
            this.gbDealAuctions.Padding = new System.Windows.Forms.Padding(10);
            this.gbDealAuctions.Size = new System.Drawing.Size(730, 144);
            this.gbDealAuctions.TabIndex = 5;
            this.gbDealAuctions.TabStop = false;
            this.gbDealAuctions.Text = "Seznam příhozů";
            // 
            // dgView
            // 
            this.dgView.AllowUserToAddRows = false;
            this.dgView.AllowUserToDeleteRows = false;
            this.dgView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAuction,
            this.colAuctionName,
            this.colCount,
            this.colUnitPrice,
            this.colPrice});
            this.dgView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dgView.Location = new System.Drawing.Point(10, 23);
            this.dgView.Name = "dgView";
            this.dgView.RowHeadersVisible = false;
            this.dgView.Size = new System.Drawing.Size(710, 111);
            this.dgView.TabIndex = 0;
            this.dgView.VirtualMode = true;
            this.dgView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgView_CellBeginEdit);
            this.dgView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_CellEndEdit);
            this.dgView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgView_CellValueChanged);
            this.dgView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgView_CellValueNeeded);
            this.dgView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgView_CellValuePushed);
            this.dgView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgView_EditingControlShowing);
            // 
            // colAuction
            // 
            this.colAuction.HeaderText = "ID Aukce";
            this.colAuction.Name = "colAuction";
            this.colAuction.ReadOnly = true;
            // 
            // colAuctionName
            // 
            this.colAuctionName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAuctionName.HeaderText = "Titulek";
            this.colAuctionName.Name = "colAuctionName";
            this.colAuctionName.ReadOnly = true;
            // 
            // colCount
            // 
            this.colCount.HeaderText = "Počet kusů";
            this.colCount.Name = "colCount";
            // 
            // colUnitPrice
            // 
            this.colUnitPrice.HeaderText = "Jednotková cena s DPH";
            this.colUnitPrice.Name = "colUnitPrice";
            // 
            // colPrice
            // 
            this.colPrice.HeaderText = "Cena s DPH";
            this.colPrice.Name = "colPrice";
            // 
            // NewOrderForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(740, 565);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimumSize = new System.Drawing.Size(756, 603);
            this.Name = "NewOrderForm";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 35);
            this.Text = "NewOrderForm";
            this.panel1.ResumeLayout(false);
            this.gbInvoiceAddress.ResumeLayout(false);
            this.gbInvoiceAddress.PerformLayout();
            this.gbDeliveryAddress.ResumeLayout(false);
            this.gbDeliveryAddress.PerformLayout();
            this.gbPrices.ResumeLayout(false);
            this.gbPrices.PerformLayout();
            this.gbDealAuctions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbInvoiceAddress;
        private GUI.Components.AVLabeledEdit eInvoicePhone;
        private GUI.Components.AVLabeledEdit eInvoiceEmail;
        private GUI.Components.AVLabeledEdit eInvoicePostCode;
        private GUI.Components.AVLabeledEdit eInvoiceNum;
        private GUI.Components.AVLabeledEdit eInvoiceCity;
        private GUI.Components.AVLabeledEdit eInvoiceStreet;
        private GUI.Components.AVLabeledEdit eInvoiceLastName;
        private GUI.Components.AVLabeledEdit eInvoiceFirstName;
        private System.Windows.Forms.GroupBox gbDeliveryAddress;
        private GUI.Components.AVLabeledEdit ePhone;
        private GUI.Components.AVLabeledEdit eEmail;
        private GUI.Components.AVLabeledEdit ePostCode;
        private GUI.Components.AVLabeledEdit eNum1;
        private GUI.Components.AVLabeledEdit eCity;
        private GUI.Components.AVLabeledEdit eStreet;
        private GUI.Components.AVLabeledEdit eLastName;
        private GUI.Components.AVLabeledEdit eFirstName;
        private System.Windows.Forms.GroupBox gbPrices;
        private System.Windows.Forms.Label lOrderPrice;
        private GUI.Components.CurrencyEdit eOrderPrice;
        private System.Windows.Forms.Label lItemsPrice;
        private GUI.Components.CurrencyEdit eItemsPrice;
        private System.Windows.Forms.Label lDeliveryPrice;
        private GUI.Components.CurrencyEdit eDeliveryPrice;
        private System.Windows.Forms.Label lDeliveries;
        private System.Windows.Forms.ComboBox cbDeliveries;
        private System.Windows.Forms.GroupBox gbDealAuctions;
        private System.Windows.Forms.DataGridView dgView;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAuction;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAuctionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUnitPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrice;
    }
}
