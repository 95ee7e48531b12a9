namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    partial class FormTempReservationSetting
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbCustomerType = new System.Windows.Forms.ComboBox();
            this.lblCustomerType = new System.Windows.Forms.Label();
            this.chkAllProducts = new System.Windows.Forms.CheckBox();
            this.chkProductsWithSign = new System.Windows.Forms.CheckBox();
            this.cbSignName = new System.Windows.Forms.ComboBox();
            this.chkProductsInStore = new System.Windows.Forms.CheckBox();
            this.chkProductsWithActionDiscount = new System.Windows.Forms.CheckBox();
            this.chkDiscountValidityLimited = new System.Windows.Forms.CheckBox();
            this.chkDiscountMaxValidity = new System.Windows.Forms.CheckBox();
            this.cbDiscountIntervalType = new System.Windows.Forms.ComboBox();
            this.chkMinDiscount = new System.Windows.Forms.CheckBox();
            this.chkProductsWithManufacturers = new System.Windows.Forms.CheckBox();
            this.lblManufacturers = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlActionDiscount = new System.Windows.Forms.Panel();
            this.numDiscountMaxValidity = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numMinDiscount = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.chklbManufacturers = new System.Windows.Forms.CheckedListBox();
            this.btnSelectManufacturers = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.numAmountLimit = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.chkWithAmount = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbValidityInterval = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.Storno = new System.Windows.Forms.Button();
            this.underlineLabel2 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.numReservationValidity = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.lblAccountGroups = new System.Windows.Forms.Label();
            this.btnSelectAccountGroups = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.chklbAccountGroups = new System.Windows.Forms.CheckedListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkRemoveOnExpire = new System.Windows.Forms.CheckBox();
            this.underlineLabel3 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.panel1.SuspendLayout();
            this.pnlActionDiscount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDiscountMaxValidity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinDiscount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAmountLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReservationValidity)).BeginInit();
            this.SuspendLayout();
            // 
            // cbCustomerType
            // 
            this.cbCustomerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCustomerType.FormattingEnabled = true;
            this.cbCustomerType.Items.AddRange(new object[] {
            "Všechny zákazníky",
            "Koncové zákazníky",
            "Firmy",
            "Dealery"});
            this.cbCustomerType.Location = new System.Drawing.Point(122, 46);
            this.cbCustomerType.Name = "cbCustomerType";
            this.cbCustomerType.Size = new System.Drawing.Size(192, 21);
            this.cbCustomerType.TabIndex = 0;
            // 
            // lblCustomerType
            // 
            this.lblCustomerType.AutoSize = true;
            this.lblCustomerType.Location = new System.Drawing.Point(22, 49);
            this.lblCustomerType.Name = "lblCustomerType";
            this.lblCustomerType.Size = new System.Drawing.Size(80, 13);
            this.lblCustomerType.TabIndex = 1;
            this.lblCustomerType.Text = "Vztahuje se na:";
            // 
            // chkAllProducts
            // 
            this.chkAllProducts.AutoSize = true;
            this.chkAllProducts.Location = new System.Drawing.Point(8, 11);
            this.chkAllProducts.Name = "chkAllProducts";
            this.chkAllProducts.Size = new System.Drawing.Size(97, 17);
            this.chkAllProducts.TabIndex = 2;
            this.chkAllProducts.Text = "Všechno zboží";
            this.chkAllProducts.UseVisualStyleBackColor = true;
            this.chkAllProducts.CheckedChanged += new System.EventHandler(this.chkAllProducts_CheckedChanged);
            // 
            // chkProductsWithSign
            // 
            this.chkProductsWithSign.AutoSize = true;
            this.chkProductsWithSign.Location = new System.Drawing.Point(8, 43);
            this.chkProductsWithSign.Name = "chkProductsWithSign";
            this.chkProductsWithSign.Size = new System.Drawing.Size(134, 17);
            this.chkProductsWithSign.TabIndex = 2;
            this.chkProductsWithSign.Text = "jen zboží s příznakem:";
            this.chkProductsWithSign.UseVisualStyleBackColor = true;
            this.chkProductsWithSign.CheckedChanged += new System.EventHandler(this.chkProductsWithSign_CheckedChanged);
            // 
            // cbSignName
            // 
            this.cbSignName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSignName.Enabled = false;
            this.cbSignName.FormattingEnabled = true;
            this.cbSignName.Items.AddRange(new object[] {
            "Vlastní příznak 1",
            "Vlastní příznak 2",
            "Vlastní příznak 3",
            "Vlastní příznak 4",
            "Vlastní příznak 5",
            "Vlastní příznak 6",
            "Vlastní příznak 7",
            "Vlastní příznak 8",
            "Vlastní příznak 9",
            "Vlastní příznak 10"});
            this.cbSignName.Location = new System.Drawing.Point(152, 39);
            this.cbSignName.Name = "cbSignName";
            this.cbSignName.Size = new System.Drawing.Size(162, 21);
            this.cbSignName.TabIndex = 3;
            // 
            // chkProductsInStore
            // 
            this.chkProductsInStore.AutoSize = true;
            this.chkProductsInStore.Location = new System.Drawing.Point(8, 76);
            this.chkProductsInStore.Name = "chkProductsInStore";
            this.chkProductsInStore.Size = new System.Drawing.Size(82, 17);
            this.chkProductsInStore.TabIndex = 2;
            this.chkProductsInStore.Text = "jen skladem";
            this.chkProductsInStore.UseVisualStyleBackColor = true;
            this.chkProductsInStore.CheckedChanged += new System.EventHandler(this.chkProductsWithAmount_CheckedChanged);
            // 
            // chkProductsWithActionDiscount
            // 
            this.chkProductsWithActionDiscount.AutoSize = true;
            this.chkProductsWithActionDiscount.Location = new System.Drawing.Point(8, 108);
            this.chkProductsWithActionDiscount.Name = "chkProductsWithActionDiscount";
            this.chkProductsWithActionDiscount.Size = new System.Drawing.Size(113, 17);
            this.chkProductsWithActionDiscount.TabIndex = 2;
            this.chkProductsWithActionDiscount.Text = "jen s akční slevou";
            this.chkProductsWithActionDiscount.UseVisualStyleBackColor = true;
            this.chkProductsWithActionDiscount.CheckedChanged += new System.EventHandler(this.chkProductsWithActionDiscount_CheckedChanged);
            // 
            // chkDiscountValidityLimited
            // 
            this.chkDiscountValidityLimited.AutoSize = true;
            this.chkDiscountValidityLimited.Location = new System.Drawing.Point(6, 7);
            this.chkDiscountValidityLimited.Name = "chkDiscountValidityLimited";
            this.chkDiscountValidityLimited.Size = new System.Drawing.Size(127, 17);
            this.chkDiscountValidityLimited.TabIndex = 2;
            this.chkDiscountValidityLimited.Text = "s omezenou platností";
            this.chkDiscountValidityLimited.UseVisualStyleBackColor = true;
            this.chkDiscountValidityLimited.CheckedChanged += new System.EventHandler(this.chkDiscountValidityLimited_CheckedChanged);
            // 
            // chkDiscountMaxValidity
            // 
            this.chkDiscountMaxValidity.AutoSize = true;
            this.chkDiscountMaxValidity.Enabled = false;
            this.chkDiscountMaxValidity.Location = new System.Drawing.Point(150, 8);
            this.chkDiscountMaxValidity.Name = "chkDiscountMaxValidity";
            this.chkDiscountMaxValidity.Size = new System.Drawing.Size(72, 17);
            this.chkDiscountMaxValidity.TabIndex = 2;
            this.chkDiscountMaxValidity.Text = "méně než";
            this.chkDiscountMaxValidity.UseVisualStyleBackColor = true;
            this.chkDiscountMaxValidity.CheckedChanged += new System.EventHandler(this.chkDiscountMaxValidity_CheckedChanged);
            // 
            // cbDiscountIntervalType
            // 
            this.cbDiscountIntervalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDiscountIntervalType.Enabled = false;
            this.cbDiscountIntervalType.FormattingEnabled = true;
            this.cbDiscountIntervalType.Items.AddRange(new object[] {
            "hodin",
            "dnů"});
            this.cbDiscountIntervalType.Location = new System.Drawing.Point(279, 5);
            this.cbDiscountIntervalType.Name = "cbDiscountIntervalType";
            this.cbDiscountIntervalType.Size = new System.Drawing.Size(78, 21);
            this.cbDiscountIntervalType.TabIndex = 0;
            // 
            // chkMinDiscount
            // 
            this.chkMinDiscount.AutoSize = true;
            this.chkMinDiscount.Location = new System.Drawing.Point(6, 30);
            this.chkMinDiscount.Name = "chkMinDiscount";
            this.chkMinDiscount.Size = new System.Drawing.Size(124, 17);
            this.chkMinDiscount.TabIndex = 2;
            this.chkMinDiscount.Text = "s hodnotou slevy od:";
            this.chkMinDiscount.UseVisualStyleBackColor = true;
            this.chkMinDiscount.CheckedChanged += new System.EventHandler(this.chkMinDiscount_CheckedChanged);
            // 
            // chkProductsWithManufacturers
            // 
            this.chkProductsWithManufacturers.AutoSize = true;
            this.chkProductsWithManufacturers.Location = new System.Drawing.Point(8, 186);
            this.chkProductsWithManufacturers.Name = "chkProductsWithManufacturers";
            this.chkProductsWithManufacturers.Size = new System.Drawing.Size(96, 17);
            this.chkProductsWithManufacturers.TabIndex = 2;
            this.chkProductsWithManufacturers.Text = "jen od výrobců";
            this.chkProductsWithManufacturers.UseVisualStyleBackColor = true;
            this.chkProductsWithManufacturers.CheckedChanged += new System.EventHandler(this.chkProductsWithManufacturers_CheckedChanged);
            // 
            // lblManufacturers
            // 
            this.lblManufacturers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblManufacturers.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblManufacturers.Enabled = false;
            this.lblManufacturers.Location = new System.Drawing.Point(25, 206);
            this.lblManufacturers.Name = "lblManufacturers";
            this.lblManufacturers.Size = new System.Drawing.Size(370, 32);
            this.lblManufacturers.TabIndex = 5;
            this.lblManufacturers.Text = "–";
            this.lblManufacturers.Click += new System.EventHandler(this.btnSelectManufacturers_Click);
            this.lblManufacturers.DoubleClick += new System.EventHandler(this.lblManufacturers_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.pnlActionDiscount);
            this.panel1.Controls.Add(this.chklbManufacturers);
            this.panel1.Controls.Add(this.btnSelectManufacturers);
            this.panel1.Controls.Add(this.lblManufacturers);
            this.panel1.Controls.Add(this.numAmountLimit);
            this.panel1.Controls.Add(this.cbSignName);
            this.panel1.Controls.Add(this.chkProductsWithManufacturers);
            this.panel1.Controls.Add(this.chkProductsWithActionDiscount);
            this.panel1.Controls.Add(this.chkWithAmount);
            this.panel1.Controls.Add(this.chkProductsInStore);
            this.panel1.Controls.Add(this.chkProductsWithSign);
            this.panel1.Controls.Add(this.chkAllProducts);
            this.panel1.Location = new System.Drawing.Point(43, 132);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(428, 253);
            this.panel1.TabIndex = 6;
            // 
            // pnlActionDiscount
            // 
            this.pnlActionDiscount.Controls.Add(this.numDiscountMaxValidity);
            this.pnlActionDiscount.Controls.Add(this.numMinDiscount);
            this.pnlActionDiscount.Controls.Add(this.label1);
            this.pnlActionDiscount.Controls.Add(this.chkDiscountMaxValidity);
            this.pnlActionDiscount.Controls.Add(this.chkMinDiscount);
            this.pnlActionDiscount.Controls.Add(this.chkDiscountValidityLimited);
            this.pnlActionDiscount.Controls.Add(this.cbDiscountIntervalType);
            this.pnlActionDiscount.Enabled = false;
            this.pnlActionDiscount.Location = new System.Drawing.Point(28, 124);
            this.pnlActionDiscount.Name = "pnlActionDiscount";
            this.pnlActionDiscount.Size = new System.Drawing.Size(369, 55);
            this.pnlActionDiscount.TabIndex = 8;
            // 
            // numDiscountMaxValidity
            // 
            this.numDiscountMaxValidity.Enabled = false;
            this.numDiscountMaxValidity.Location = new System.Drawing.Point(228, 5);
            this.numDiscountMaxValidity.Name = "numDiscountMaxValidity";
            this.numDiscountMaxValidity.SelectAllOnFocus = false;
            this.numDiscountMaxValidity.Size = new System.Drawing.Size(45, 20);
            this.numDiscountMaxValidity.TabIndex = 4;
            // 
            // numMinDiscount
            // 
            this.numMinDiscount.Enabled = false;
            this.numMinDiscount.Location = new System.Drawing.Point(150, 27);
            this.numMinDiscount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinDiscount.Name = "numMinDiscount";
            this.numMinDiscount.SelectAllOnFocus = false;
            this.numMinDiscount.Size = new System.Drawing.Size(56, 20);
            this.numMinDiscount.TabIndex = 4;
            this.numMinDiscount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(212, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "%";
            // 
            // chklbManufacturers
            // 
            this.chklbManufacturers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chklbManufacturers.ColumnWidth = 150;
            this.chklbManufacturers.FormattingEnabled = true;
            this.chklbManufacturers.Location = new System.Drawing.Point(24, 232);
            this.chklbManufacturers.MultiColumn = true;
            this.chklbManufacturers.Name = "chklbManufacturers";
            this.chklbManufacturers.Size = new System.Drawing.Size(403, 124);
            this.chklbManufacturers.TabIndex = 7;
            this.chklbManufacturers.Visible = false;
            this.chklbManufacturers.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklbManufacturers_ItemCheck);
            this.chklbManufacturers.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chklbManufacturers_Format);
            // 
            // btnSelectManufacturers
            // 
            this.btnSelectManufacturers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectManufacturers.Enabled = false;
            this.btnSelectManufacturers.Image = Properties.Resources.arrow_down_8x8;
            this.btnSelectManufacturers.Location = new System.Drawing.Point(397, 206);
            this.btnSelectManufacturers.Name = "btnSelectManufacturers";
            this.btnSelectManufacturers.Size = new System.Drawing.Size(24, 23);
            this.btnSelectManufacturers.TabIndex = 6;
            this.btnSelectManufacturers.UseVisualStyleBackColor = true;
            this.btnSelectManufacturers.Click += new System.EventHandler(this.btnSelectManufacturers_Click);
            // 
            // numAmountLimit
            // 
            this.numAmountLimit.Enabled = false;
            this.numAmountLimit.Location = new System.Drawing.Point(277, 73);
            this.numAmountLimit.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numAmountLimit.Name = "numAmountLimit";
            this.numAmountLimit.SelectAllOnFocus = false;
            this.numAmountLimit.Size = new System.Drawing.Size(70, 20);
            this.numAmountLimit.TabIndex = 4;
            // 
            // chkWithAmount
            // 
            this.chkWithAmount.AutoSize = true;
            this.chkWithAmount.Location = new System.Drawing.Point(177, 76);
            this.chkWithAmount.Name = "chkWithAmount";
            this.chkWithAmount.Size = new System.Drawing.Size(94, 17);
            this.chkWithAmount.TabIndex = 2;
            this.chkWithAmount.Text = "stav nižší než:";
            this.chkWithAmount.UseVisualStyleBackColor = true;
            this.chkWithAmount.CheckedChanged += new System.EventHandler(this.chkProductsWithAmount_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 426);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Platnost rezervace omezit:";
            // 
            // cbValidityInterval
            // 
            this.cbValidityInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbValidityInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValidityInterval.FormattingEnabled = true;
            this.cbValidityInterval.Items.AddRange(new object[] {
            "minut",
            "hodin",
            "dnů"});
            this.cbValidityInterval.Location = new System.Drawing.Point(232, 424);
            this.cbValidityInterval.Name = "cbValidityInterval";
            this.cbValidityInterval.Size = new System.Drawing.Size(93, 21);
            this.cbValidityInterval.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(269, 481);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // Storno
            // 
            this.Storno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Storno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Storno.Location = new System.Drawing.Point(365, 481);
            this.Storno.Name = "Storno";
            this.Storno.Size = new System.Drawing.Size(75, 23);
            this.Storno.TabIndex = 8;
            this.Storno.Text = "Storno";
            this.Storno.UseVisualStyleBackColor = true;
            // 
            // underlineLabel2
            // 
            this.underlineLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel2.GradientEndColor = System.Drawing.Color.White;
            this.underlineLabel2.GradientHeight = 1;
            this.underlineLabel2.GradientLength = 80;
            this.underlineLabel2.GradientStartColor = System.Drawing.Color.Blue;
            this.underlineLabel2.LineStartLeft = 0;
            this.underlineLabel2.LineStartTop = 14;
            this.underlineLabel2.Location = new System.Drawing.Point(26, 20);
            this.underlineLabel2.Name = "underlineLabel2";
            this.underlineLabel2.Size = new System.Drawing.Size(200, 15);
            this.underlineLabel2.TabIndex = 7;
            this.underlineLabel2.Text = "Pro zákazníky";
            // 
            // underlineLabel1
            // 
            this.underlineLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel1.GradientEndColor = System.Drawing.Color.White;
            this.underlineLabel1.GradientHeight = 1;
            this.underlineLabel1.GradientLength = 80;
            this.underlineLabel1.GradientStartColor = System.Drawing.Color.Blue;
            this.underlineLabel1.LineStartLeft = 0;
            this.underlineLabel1.LineStartTop = 14;
            this.underlineLabel1.Location = new System.Drawing.Point(28, 114);
            this.underlineLabel1.Name = "underlineLabel1";
            this.underlineLabel1.Size = new System.Drawing.Size(200, 15);
            this.underlineLabel1.TabIndex = 7;
            this.underlineLabel1.Text = "Na produkty";
            // 
            // numReservationValidity
            // 
            this.numReservationValidity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numReservationValidity.Location = new System.Drawing.Point(170, 424);
            this.numReservationValidity.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numReservationValidity.Name = "numReservationValidity";
            this.numReservationValidity.SelectAllOnFocus = false;
            this.numReservationValidity.Size = new System.Drawing.Size(56, 20);
            this.numReservationValidity.TabIndex = 4;
            // 
            // lblAccountGroups
            // 
            this.lblAccountGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAccountGroups.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblAccountGroups.Location = new System.Drawing.Point(122, 79);
            this.lblAccountGroups.Name = "lblAccountGroups";
            this.lblAccountGroups.Size = new System.Drawing.Size(322, 22);
            this.lblAccountGroups.TabIndex = 5;
            this.lblAccountGroups.Text = "–";
            this.lblAccountGroups.Click += new System.EventHandler(this.btnSelectAccountGroups_Click);
            this.lblAccountGroups.DoubleClick += new System.EventHandler(this.lblAccountGroups_DoubleClick);
            // 
            // btnSelectAccountGroups
            // 
            this.btnSelectAccountGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectAccountGroups.Image = Properties.Resources.arrow_down_8x8;
            this.btnSelectAccountGroups.Location = new System.Drawing.Point(446, 79);
            this.btnSelectAccountGroups.Name = "btnSelectAccountGroups";
            this.btnSelectAccountGroups.Size = new System.Drawing.Size(24, 23);
            this.btnSelectAccountGroups.TabIndex = 6;
            this.btnSelectAccountGroups.UseVisualStyleBackColor = true;
            this.btnSelectAccountGroups.Click += new System.EventHandler(this.btnSelectAccountGroups_Click);
            // 
            // chklbAccountGroups
            // 
            this.chklbAccountGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chklbAccountGroups.ColumnWidth = 150;
            this.chklbAccountGroups.FormattingEnabled = true;
            this.chklbAccountGroups.Location = new System.Drawing.Point(122, 105);
            this.chklbAccountGroups.MultiColumn = true;
            this.chklbAccountGroups.Name = "chklbAccountGroups";
            this.chklbAccountGroups.Size = new System.Drawing.Size(354, 139);
            this.chklbAccountGroups.TabIndex = 7;
            this.chklbAccountGroups.Visible = false;
            this.chklbAccountGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklbAccountGroups_ItemCheck);
            this.chklbAccountGroups.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chklbAccountGroups_Format);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "ve skupinách:";
            // 
            // chkRemoveOnExpire
            // 
            this.chkRemoveOnExpire.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkRemoveOnExpire.AutoSize = true;
            this.chkRemoveOnExpire.Location = new System.Drawing.Point(25, 450);
            this.chkRemoveOnExpire.Name = "chkRemoveOnExpire";
            this.chkRemoveOnExpire.Size = new System.Drawing.Size(194, 17);
            this.chkRemoveOnExpire.TabIndex = 9;
            this.chkRemoveOnExpire.Text = "Při expiraci ihned odstranit z košíku";
            this.chkRemoveOnExpire.UseVisualStyleBackColor = true;
            // 
            // underlineLabel3
            // 
            this.underlineLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.underlineLabel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel3.GradientEndColor = System.Drawing.Color.White;
            this.underlineLabel3.GradientHeight = 1;
            this.underlineLabel3.GradientLength = 80;
            this.underlineLabel3.GradientStartColor = System.Drawing.Color.Blue;
            this.underlineLabel3.LineStartLeft = 0;
            this.underlineLabel3.LineStartTop = 14;
            this.underlineLabel3.Location = new System.Drawing.Point(22, 403);
            this.underlineLabel3.Name = "underlineLabel3";
            this.underlineLabel3.Size = new System.Drawing.Size(200, 15);
            this.underlineLabel3.TabIndex = 7;
            this.underlineLabel3.Text = "Nastavit";
            // 
            // FormTempReservationSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 516);
            this.Controls.Add(this.chkRemoveOnExpire);
            this.Controls.Add(this.Storno);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnSelectAccountGroups);
            this.Controls.Add(this.underlineLabel2);
            this.Controls.Add(this.lblAccountGroups);
            this.Controls.Add(this.underlineLabel3);
            this.Controls.Add(this.underlineLabel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.numReservationValidity);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblCustomerType);
            this.Controls.Add(this.cbCustomerType);
            this.Controls.Add(this.cbValidityInterval);
            this.Controls.Add(this.chklbAccountGroups);
            this.Name = "FormTempReservationSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nastavení krátkodobých rezervací produktů";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlActionDiscount.ResumeLayout(false);
            this.pnlActionDiscount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDiscountMaxValidity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinDiscount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAmountLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numReservationValidity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbCustomerType;
        private System.Windows.Forms.Label lblCustomerType;
        private System.Windows.Forms.CheckBox chkAllProducts;
        private System.Windows.Forms.CheckBox chkProductsWithSign;
        private System.Windows.Forms.ComboBox cbSignName;
        private System.Windows.Forms.CheckBox chkProductsInStore;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numAmountLimit;
        private System.Windows.Forms.CheckBox chkProductsWithActionDiscount;
        private System.Windows.Forms.CheckBox chkDiscountValidityLimited;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numMinDiscount;
        private System.Windows.Forms.CheckBox chkDiscountMaxValidity;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numDiscountMaxValidity;
        private System.Windows.Forms.ComboBox cbDiscountIntervalType;
        private System.Windows.Forms.CheckBox chkMinDiscount;
        private System.Windows.Forms.CheckBox chkProductsWithManufacturers;
        private System.Windows.Forms.Label lblManufacturers;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbValidityInterval;
        private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numReservationValidity;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel underlineLabel1;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel underlineLabel2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button Storno;
        private Quaretix.InShop.Designer.GUI.Components.PKHoverButton btnSelectManufacturers;
        private System.Windows.Forms.CheckedListBox chklbManufacturers;
        private System.Windows.Forms.Panel pnlActionDiscount;
        private System.Windows.Forms.Label lblAccountGroups;
        private Quaretix.InShop.Designer.GUI.Components.PKHoverButton btnSelectAccountGroups;
        private System.Windows.Forms.CheckedListBox chklbAccountGroups;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkWithAmount;
        private System.Windows.Forms.CheckBox chkRemoveOnExpire;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel underlineLabel3;
    }
}
