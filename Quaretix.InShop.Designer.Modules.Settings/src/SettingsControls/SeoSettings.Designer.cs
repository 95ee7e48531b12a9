using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public partial class SeoSettings
    {
        #region Component Designer generated code
        /// <summary>
        /// Builds every tab; ListViewItem arrays give Name, Language, FriendlyUrl, Action,
        /// Parameters in column order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeoSettings));
            ListViewGroup listViewGroup1 = new ListViewGroup("Standardní akce", HorizontalAlignment.Left);
            ListViewGroup listViewGroup2 = new ListViewGroup("Stránky", HorizontalAlignment.Left);
            ListViewGroup listViewGroup3 = new ListViewGroup("Vlastní pravidla", HorizontalAlignment.Left);
            ListViewItem listViewItem1 = new ListViewItem(new string[] { "Košík", "CS", "/kosik", "ShowShoppingCart", "" }, -1);
            ListViewItem listViewItem2 = new ListViewItem(new string[] { "Košík (SK)", "SK", "/nakupny-kosik", "", "" }, -1);
            ListViewItem listViewItem3 = new ListViewItem(new string[] { "Košík (EN)", strLanguage, "/cart", "", "" }, -1);
            ListViewItem listViewItem4 = new ListViewItem(new string[] { "Přihlášení", "CS", "/prihlasit", "login", "" }, -1);
            ListViewItem listViewItem5 = new ListViewItem(new string[] { "Přihlášení (SK)", "SK", "/prihlasenie", "", "" }, -1);
            ListViewItem listViewItem6 = new ListViewItem(new string[] { "Přihlásit (EN)", strLanguage, "/login", "", "" }, -1);
            ListViewItem listViewItem7 = new ListViewItem(new string[] { "Registrace", "CS", "/registrace", "registernewsubject", "" }, -1);
            ListViewItem listViewItem8 = new ListViewItem(new string[] { "Registrace (SK)", "SK", "/registracia", "", "" }, -1);
            ListViewItem listViewItem9 = new ListViewItem(new string[] { "Registrace (EN)", strLanguage, "/registration", "", "" }, -1);
            this.tabSEO = new TabControl();
            this.tabAddressFormat = new TabPage();
            this.gbFriendlyFilter = new GroupBox();
            this.chkFilterParameters = new CheckBox();
            this.chkFilterPrices = new CheckBox();
            this.chkFilterFlags = new CheckBox();
            this.chkFilterManufacturers = new CheckBox();
            this.chkUseFriendlyFiltering = new CheckBox();
            this.cbActualInLevelsInURL = new CheckBox();
            this.cbPreferCustomNames = new CheckBox();
            this.cbLevelsAsDirectories = new CheckBox();
            this.cbExcludeDefaultSubdivision = new CheckBox();
            this.cbSubdivisionInURL = new CheckBox();
            this.cbExcludeDefaultDepartment = new CheckBox();
            this.cbDepartmentInURL = new CheckBox();
            this.gbLevelsStructure = new GroupBox();
            this.rbLevelsStructure3 = new RadioButton();
            this.rbLevelsStructure2 = new RadioButton();
            this.rbLevelsStructure1 = new RadioButton();
            this.rbLevelsStructure0 = new RadioButton();
            this.cmbFriendlyApplicationDir = new TextBox();
            this.lblFriendlyApplicationDir = new Label();
            this.lblHint1 = new Label();
            this.tabNameFormat = new TabPage();
            this.warningPanel = new global::Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.gbSpecialCharacters = new GroupBox();
            this.richtxtbtxtbUntouchedNormalChars = new RichTextBox();
            this.hplUntouchedNormalChars = new PictureBox();
            this.hlpForbiddenChars = new PictureBox();
            this.hlpOtherChars = new PictureBox();
            this.lblUntouchedNormalChars = new Label();
            this.gbOtherChars = new GroupBox();
            this.rbSpecialCharacters0 = new RadioButton();
            this.cmbSpecialCharactersReplacement = new ComboBox();
            this.rbSpecialCharacters2 = new RadioButton();
            this.rbSpecialCharacters1 = new RadioButton();
            this.gbForbiddenChars = new GroupBox();
            this.cmbForbiddenCharactersReplacement = new ComboBox();
            this.rbForbiddenCharacters1 = new RadioButton();
            this.rbForbiddenCharacters2 = new RadioButton();
            this.cbExtensionForProducts = new CheckBox();
            this.cbExtensionForLevels = new CheckBox();
            this.lblExtension = new Label();
            this.tbExtension = new TextBox();
            this.cmbWordSeparator = new ComboBox();
            this.lblWordSeparator = new Label();
            this.cbRemoveDiacritics = new CheckBox();
            this.cbLowercaseAll = new CheckBox();
            this.lblHint3 = new Label();
            this.hlpSpecChars = new PictureBox();
            this.tabProducts = new TabPage();
            this.cbAppendCatalogueNumberToCustomFriendlyName = new CheckBox();
            this.lblHint2 = new Label();
            this.gbProductIDFormat = new GroupBox();
            this.rbProductFormat3 = new RadioButton();
            this.lblProductIDBrackets3 = new Label();
            this.cmbProductIDTextIdentifier3 = new ComboBox();
            this.cmbProductIDBrackets3 = new ComboBox();
            this.lblProductIDTextIdentifier3 = new Label();
            this.rbProductFormat0 = new RadioButton();
            this.rbProductFormat2 = new RadioButton();
            this.rbProductFormat1 = new RadioButton();
            this.lblProductIDBrackets1 = new Label();
            this.cmbProductIDTextIdentifier1 = new ComboBox();
            this.cmbProductIDBrackets1 = new ComboBox();
            this.cmbProductIDInQueryStringParamName = new ComboBox();
            this.lblProductIDTextIdentifier1 = new Label();
            this.lblProductIDInQueryStringParamName = new Label();
            this.tabLanguages = new TabPage();
            this.lblHint4 = new Label();
            this.gbLanguageFormat = new GroupBox();
            this.lblLanguageBrackets = new Label();
            this.rbLanguageFormat5 = new RadioButton();
            this.rbLanguageFormat4 = new RadioButton();
            this.rbLanguageFormat3 = new RadioButton();
            this.cmbLanguageBrackets = new ComboBox();
            this.rbLanguageFormat2 = new RadioButton();
            this.cmbLanguageTextIdentifier = new ComboBox();
            this.cmbLanguageInQueryStringParamName = new ComboBox();
            this.lblLanguageTextIdentifier = new Label();
            this.lblLanguageInQueryStringParamName = new Label();
            this.rbLanguageFormat1 = new RadioButton();
            this.cmbLanguageInFriendlyURL = new ComboBox();
            this.lblLanguageInFriendlyURL = new Label();
            this.tabRedirections = new TabPage();
            this.gbProtocolRedirection = new GroupBox();
            this.pbLoading = new PictureBox();
            this.lblLoading = new Label();
            this.lblConnectionStatus = new Label();
            this.pbHTTPS = new PictureBox();
            this.rbProtocolRedirection1 = new RadioButton();
            this.rbProtocolRedirection0 = new RadioButton();
            this.cbRedirectToPreferredInLevel = new CheckBox();
            this.cbRedirectToLastFoundCategory = new CheckBox();
            this.cbRedirectInvalidLetterCase = new CheckBox();
            this.cbRedirectToPreferredName = new CheckBox();
            this.cbRedirectMalformedFriendlyURL = new CheckBox();
            this.cbRedirectToFriendlyUrl = new CheckBox();
            this.lblRedirectionType = new Label();
            this.cmbRedirectionToFriendlyUrlHttpStatus = new ComboBox();
            this.lblHint5 = new Label();
            this.gbDomainRedirection = new GroupBox();
            this.tbTargetDomain = new TextBox();
            this.rbDomainRedirection3 = new RadioButton();
            this.rbDomainRedirection2 = new RadioButton();
            this.rbDomainRedirection1 = new RadioButton();
            this.rbDomainRedirection0 = new RadioButton();
            this.tabActions = new TabPage();
            this.lvActions = new global::Quaretix.InShop.Designer.GUI.Components.PKListView(this.components);
            this.colRuleName = new ColumnHeader();
            this.colLanguage = new ColumnHeader();
            this.colFriendlyUrl = new ColumnHeader();
            this.colAction = new ColumnHeader();
            this.colParameters = new ColumnHeader();
            this.toolStripActions = new ToolStrip();
            this.tsAddNewActionRule = new ToolStripButton();
            this.tsEditActionRule = new ToolStripButton();
            this.tsRemoveRule = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripLabel1 = new ToolStripLabel();
            this.tsBtnLanguage = new ToolStripComboBox();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsBtnResetActionRules = new ToolStripButton();
            this.pnlActionRulesTop = new global::Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.chkActionRulesEnabled = new CheckBox();
            this.cbFriendlyURLEnabled = new CheckBox();
            this.lblExampleURLDescription = new Label();
            this.lblExampleURL = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.toolTip2 = new ToolTip(this.components);
            this.pnlFormatAdresy = new Panel();
            this.pnlNameFormat = new Panel();
            this.pnlProducts = new Panel();
            this.pnlLanguages = new Panel();
            this.pnlRedirections = new Panel();
            this.tabSEO.SuspendLayout();
            this.tabAddressFormat.SuspendLayout();
            this.gbFriendlyFilter.SuspendLayout();
            this.gbLevelsStructure.SuspendLayout();
            this.tabNameFormat.SuspendLayout();
            this.gbSpecialCharacters.SuspendLayout();
            ((ISupportInitialize)(this.hplUntouchedNormalChars)).BeginInit();
            ((ISupportInitialize)(this.hlpForbiddenChars)).BeginInit();
            ((ISupportInitialize)(this.hlpOtherChars)).BeginInit();
            this.gbOtherChars.SuspendLayout();
            this.gbForbiddenChars.SuspendLayout();
            ((ISupportInitialize)(this.hlpSpecChars)).BeginInit();
            this.tabProducts.SuspendLayout();
            this.gbProductIDFormat.SuspendLayout();
            this.tabLanguages.SuspendLayout();
            this.gbLanguageFormat.SuspendLayout();
            this.tabRedirections.SuspendLayout();
            this.gbProtocolRedirection.SuspendLayout();
            ((ISupportInitialize)(this.pbLoading)).BeginInit();
            ((ISupportInitialize)(this.pbHTTPS)).BeginInit();
            this.gbDomainRedirection.SuspendLayout();
            this.tabActions.SuspendLayout();
            this.toolStripActions.SuspendLayout();
            this.pnlActionRulesTop.SuspendLayout();
            this.pnlFormatAdresy.SuspendLayout();
            this.pnlNameFormat.SuspendLayout();
            this.pnlProducts.SuspendLayout();
            this.pnlLanguages.SuspendLayout();
            this.pnlRedirections.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSEO
            // 
            this.tabSEO.CausesValidation = false;
            this.tabSEO.Controls.Add(this.tabAddressFormat);
            this.tabSEO.Controls.Add(this.tabNameFormat);
            this.tabSEO.Controls.Add(this.tabProducts);
            this.tabSEO.Controls.Add(this.tabLanguages);
            this.tabSEO.Controls.Add(this.tabRedirections);
            this.tabSEO.Controls.Add(this.tabActions);
            this.tabSEO.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.tabSEO.HotTrack = true;
            this.tabSEO.Location = new Point(0, 26);
            this.tabSEO.Multiline = true;
            this.tabSEO.Name = "tabSEO";
            this.tabSEO.SelectedIndex = 0;
            this.tabSEO.Size = new Size(706, 501);
            this.tabSEO.SizeMode = TabSizeMode.Fixed;
            this.tabSEO.TabIndex = 4;
            this.tabSEO.SelectedIndexChanged += new EventHandler(this.FriendlyURLSettings_SelectedIndexChanged);
            this.tabSEO.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // tabAddressFormat
            // 
            this.tabAddressFormat.AutoScroll = true;
            this.tabAddressFormat.Controls.Add(this.pnlFormatAdresy);
            this.tabAddressFormat.Controls.Add(this.lblHint1);
            this.tabAddressFormat.Location = new Point(4, 22);
            this.tabAddressFormat.Name = "tabAddressFormat";
            this.tabAddressFormat.Padding = new Padding(3);
            this.tabAddressFormat.Size = new Size(698, 475);
            this.tabAddressFormat.TabIndex = 2;
            this.tabAddressFormat.Text = "Format_adresy";
            this.tabAddressFormat.UseVisualStyleBackColor = true;
            // 
            // gbFriendlyFilter
            // 
            this.gbFriendlyFilter.Controls.Add(this.chkFilterParameters);
            this.gbFriendlyFilter.Controls.Add(this.chkFilterPrices);
            this.gbFriendlyFilter.Controls.Add(this.chkFilterFlags);
            this.gbFriendlyFilter.Controls.Add(this.chkFilterManufacturers);
            this.gbFriendlyFilter.Controls.Add(this.chkUseFriendlyFiltering);
            this.gbFriendlyFilter.Location = new Point(9, 323);
            this.gbFriendlyFilter.Name = "gbFriendlyFilter";
            this.gbFriendlyFilter.Size = new Size(429, 92);
            this.gbFriendlyFilter.TabIndex = 47;
            this.gbFriendlyFilter.TabStop = false;
            this.gbFriendlyFilter.Text = "Filtrovaný ceník/katalog";
            // 
            // chkFilterParameters
            // 
            this.chkFilterParameters.AutoSize = true;
            this.chkFilterParameters.Location = new Point(270, 50);
            this.chkFilterParameters.Name = "chkFilterParameters";
            this.chkFilterParameters.Size = new Size(73, 17);
            this.chkFilterParameters.TabIndex = 50;
            this.chkFilterParameters.Text = "Parametry";
            this.chkFilterParameters.UseVisualStyleBackColor = true;
            this.chkFilterParameters.CheckedChanged += new EventHandler(this.GenericValueChanged);
            // 
            // chkFilterPrices
            // 
            this.chkFilterPrices.AutoSize = true;
            this.chkFilterPrices.Location = new Point(198, 49);
            this.chkFilterPrices.Name = "chkFilterPrices";
            this.chkFilterPrices.Size = new Size(50, 17);
            this.chkFilterPrices.TabIndex = 49;
            this.chkFilterPrices.Text = "Ceny";
            this.chkFilterPrices.UseVisualStyleBackColor = true;
            this.chkFilterPrices.CheckedChanged += new EventHandler(this.GenericValueChanged);
            // 
            // chkFilterFlags
            // 
            this.chkFilterFlags.AutoSize = true;
            this.chkFilterFlags.Location = new Point(110, 50);
            this.chkFilterFlags.Name = "chkFilterFlags";
            this.chkFilterFlags.Size = new Size(69, 17);
            this.chkFilterFlags.TabIndex = 48;
            this.chkFilterFlags.Text = "Příznaky";
            this.chkFilterFlags.UseVisualStyleBackColor = true;
            this.chkFilterFlags.CheckedChanged += new EventHandler(this.GenericValueChanged);
            // 
            // chkFilterManufacturers
            // 
            this.chkFilterManufacturers.AutoSize = true;
            this.chkFilterManufacturers.Location = new Point(33, 50);
            this.chkFilterManufacturers.Name = "chkFilterManufacturers";
            this.chkFilterManufacturers.Size = new Size(61, 17);
            this.chkFilterManufacturers.TabIndex = 47;
            this.chkFilterManufacturers.Text = "Výrobci";
            this.chkFilterManufacturers.UseVisualStyleBackColor = true;
            this.chkFilterManufacturers.CheckedChanged += new EventHandler(this.GenericValueChanged);
            // 
            // chkUseFriendlyFiltering
            // 
            this.chkUseFriendlyFiltering.AutoSize = true;
            this.chkUseFriendlyFiltering.Checked = true;
            this.chkUseFriendlyFiltering.CheckState = CheckState.Checked;
            this.chkUseFriendlyFiltering.Location = new Point(13, 24);
            this.chkUseFriendlyFiltering.Name = "chkUseFriendlyFiltering";
            this.chkUseFriendlyFiltering.Size = new Size(185, 17);
            this.chkUseFriendlyFiltering.TabIndex = 46;
            this.chkUseFriendlyFiltering.Text = "Filtry v kategorii jako podadresáře";
            this.chkUseFriendlyFiltering.UseVisualStyleBackColor = true;
            this.chkUseFriendlyFiltering.CheckedChanged += new EventHandler(this.chkUseFriendlyFiltering_CheckedChanged);
            // 
            // cbActualInLevelsInURL
            // 
            this.cbActualInLevelsInURL.AutoSize = true;
            this.cbActualInLevelsInURL.Checked = true;
            this.cbActualInLevelsInURL.CheckState = CheckState.Checked;
            this.cbActualInLevelsInURL.Location = new Point(12, 249);
            this.cbActualInLevelsInURL.Name = "cbActualInLevelsInURL";
            this.cbActualInLevelsInURL.Size = new Size(317, 17);
            this.cbActualInLevelsInURL.TabIndex = 45;
            this.cbActualInLevelsInURL.Text = "V adrese výrobku používat zařazení podle aktuální kategorie";
            this.cbActualInLevelsInURL.UseVisualStyleBackColor = true;
            this.cbActualInLevelsInURL.CheckedChanged += new EventHandler(this.cbActualInLevelsInURL_CheckedChanged);
            this.cbActualInLevelsInURL.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbPreferCustomNames
            // 
            this.cbPreferCustomNames.AutoSize = true;
            this.cbPreferCustomNames.Checked = true;
            this.cbPreferCustomNames.CheckState = CheckState.Checked;
            this.cbPreferCustomNames.Location = new Point(12, 272);
            this.cbPreferCustomNames.Name = "cbPreferCustomNames";
            this.cbPreferCustomNames.Size = new Size(323, 17);
            this.cbPreferCustomNames.TabIndex = 44;
            this.cbPreferCustomNames.Text = "Upřednostňovat vlastní názvy před automaticky generovanými";
            this.cbPreferCustomNames.UseVisualStyleBackColor = true;
            this.cbPreferCustomNames.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbPreferCustomNames.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbLevelsAsDirectories
            // 
            this.cbLevelsAsDirectories.AutoSize = true;
            this.cbLevelsAsDirectories.Checked = true;
            this.cbLevelsAsDirectories.CheckState = CheckState.Checked;
            this.cbLevelsAsDirectories.Location = new Point(12, 295);
            this.cbLevelsAsDirectories.Name = "cbLevelsAsDirectories";
            this.cbLevelsAsDirectories.Size = new Size(245, 17);
            this.cbLevelsAsDirectories.TabIndex = 41;
            this.cbLevelsAsDirectories.Text = "Adresa kategorie jako adresář (končí lomítem)";
            this.cbLevelsAsDirectories.UseVisualStyleBackColor = true;
            this.cbLevelsAsDirectories.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbLevelsAsDirectories.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbExcludeDefaultSubdivision
            // 
            this.cbExcludeDefaultSubdivision.AutoSize = true;
            this.cbExcludeDefaultSubdivision.Location = new Point(439, 96);
            this.cbExcludeDefaultSubdivision.Name = "cbExcludeDefaultSubdivision";
            this.cbExcludeDefaultSubdivision.Size = new Size(169, 17);
            this.cbExcludeDefaultSubdivision.TabIndex = 40;
            this.cbExcludeDefaultSubdivision.Text = "S výjimkou výchozího členění";
            this.cbExcludeDefaultSubdivision.UseVisualStyleBackColor = true;
            this.cbExcludeDefaultSubdivision.Visible = false;
            this.cbExcludeDefaultSubdivision.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbExcludeDefaultSubdivision.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbSubdivisionInURL
            // 
            this.cbSubdivisionInURL.AutoSize = true;
            this.cbSubdivisionInURL.Location = new Point(12, 213);
            this.cbSubdivisionInURL.Name = "cbSubdivisionInURL";
            this.cbSubdivisionInURL.Size = new Size(206, 17);
            this.cbSubdivisionInURL.TabIndex = 39;
            this.cbSubdivisionInURL.Text = "Vkládat do pěkné URL název členění";
            this.cbSubdivisionInURL.UseVisualStyleBackColor = true;
            this.cbSubdivisionInURL.CheckedChanged += new EventHandler(this.cbSubdivisionInURL_CheckedChanged);
            this.cbSubdivisionInURL.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbExcludeDefaultDepartment
            // 
            this.cbExcludeDefaultDepartment.AutoSize = true;
            this.cbExcludeDefaultDepartment.Location = new Point(439, 73);
            this.cbExcludeDefaultDepartment.Name = "cbExcludeDefaultDepartment";
            this.cbExcludeDefaultDepartment.Size = new Size(175, 17);
            this.cbExcludeDefaultDepartment.TabIndex = 38;
            this.cbExcludeDefaultDepartment.Text = "S výjimkou výchozího oddělení";
            this.cbExcludeDefaultDepartment.UseVisualStyleBackColor = true;
            this.cbExcludeDefaultDepartment.Visible = false;
            this.cbExcludeDefaultDepartment.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbExcludeDefaultDepartment.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbDepartmentInURL
            // 
            this.cbDepartmentInURL.AutoSize = true;
            this.cbDepartmentInURL.Location = new Point(12, 190);
            this.cbDepartmentInURL.Name = "cbDepartmentInURL";
            this.cbDepartmentInURL.Size = new Size(212, 17);
            this.cbDepartmentInURL.TabIndex = 37;
            this.cbDepartmentInURL.Text = "Vkládat do pěkné URL název oddělení";
            this.cbDepartmentInURL.UseVisualStyleBackColor = true;
            this.cbDepartmentInURL.CheckedChanged += new EventHandler(this.cbDepartmentInURL_CheckedChanged);
            this.cbDepartmentInURL.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // gbLevelsStructure
            // 
            this.gbLevelsStructure.Controls.Add(this.rbLevelsStructure3);
            this.gbLevelsStructure.Controls.Add(this.rbLevelsStructure2);
            this.gbLevelsStructure.Controls.Add(this.rbLevelsStructure1);
            this.gbLevelsStructure.Controls.Add(this.rbLevelsStructure0);
            this.gbLevelsStructure.Location = new Point(8, 52);
            this.gbLevelsStructure.Name = "gbLevelsStructure";
            this.gbLevelsStructure.Size = new Size(431, 115);
            this.gbLevelsStructure.TabIndex = 35;
            this.gbLevelsStructure.TabStop = false;
            this.gbLevelsStructure.Text = "Zanořování kategorií";
            // 
            // rbLevelsStructure3
            // 
            this.rbLevelsStructure3.AutoSize = true;
            this.rbLevelsStructure3.Location = new Point(6, 88);
            this.rbLevelsStructure3.Name = "rbLevelsStructure3";
            this.rbLevelsStructure3.Size = new Size(289, 17);
            this.rbLevelsStructure3.TabIndex = 3;
            this.rbLevelsStructure3.TabStop = true;
            this.rbLevelsStructure3.Text = "Kategorie zanořovat úplně, výrobky nezanořovat vůbec";
            this.rbLevelsStructure3.UseVisualStyleBackColor = true;
            this.rbLevelsStructure3.CheckedChanged += new EventHandler(this.rbLevelsStructure_CheckedChanged);
            this.rbLevelsStructure3.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbLevelsStructure2
            // 
            this.rbLevelsStructure2.AutoSize = true;
            this.rbLevelsStructure2.Location = new Point(6, 65);
            this.rbLevelsStructure2.Name = "rbLevelsStructure2";
            this.rbLevelsStructure2.Size = new Size(258, 17);
            this.rbLevelsStructure2.TabIndex = 2;
            this.rbLevelsStructure2.TabStop = true;
            this.rbLevelsStructure2.Text = "Zanořovat úplně, použít celou strukturu kategorií";
            this.rbLevelsStructure2.UseVisualStyleBackColor = true;
            this.rbLevelsStructure2.CheckedChanged += new EventHandler(this.rbLevelsStructure_CheckedChanged);
            this.rbLevelsStructure2.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbLevelsStructure1
            // 
            this.rbLevelsStructure1.AutoSize = true;
            this.rbLevelsStructure1.Location = new Point(6, 42);
            this.rbLevelsStructure1.Name = "rbLevelsStructure1";
            this.rbLevelsStructure1.Size = new Size(250, 17);
            this.rbLevelsStructure1.TabIndex = 1;
            this.rbLevelsStructure1.TabStop = true;
            this.rbLevelsStructure1.Text = "Zanořit jen do názvu kategorie poslední úrovně";
            this.rbLevelsStructure1.UseVisualStyleBackColor = true;
            this.rbLevelsStructure1.CheckedChanged += new EventHandler(this.rbLevelsStructure_CheckedChanged);
            this.rbLevelsStructure1.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbLevelsStructure0
            // 
            this.rbLevelsStructure0.AutoSize = true;
            this.rbLevelsStructure0.Location = new Point(6, 19);
            this.rbLevelsStructure0.Name = "rbLevelsStructure0";
            this.rbLevelsStructure0.Size = new Size(351, 17);
            this.rbLevelsStructure0.TabIndex = 0;
            this.rbLevelsStructure0.TabStop = true;
            this.rbLevelsStructure0.Text = "Nezanořovat vůbec, použít přímo jen název výrobku nebo kategorie";
            this.rbLevelsStructure0.UseVisualStyleBackColor = true;
            this.rbLevelsStructure0.CheckedChanged += new EventHandler(this.rbLevelsStructure_CheckedChanged);
            this.rbLevelsStructure0.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbFriendlyApplicationDir
            // 
            this.cmbFriendlyApplicationDir.AllowDrop = true;
            this.cmbFriendlyApplicationDir.AutoCompleteCustomSource.AddRange(new string[] { "", "htm", "html" });
            this.cmbFriendlyApplicationDir.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbFriendlyApplicationDir.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.cmbFriendlyApplicationDir.CausesValidation = false;
            this.cmbFriendlyApplicationDir.Location = new Point(242, 14);
            this.cmbFriendlyApplicationDir.Name = "cmbFriendlyApplicationDir";
            this.cmbFriendlyApplicationDir.Size = new Size(115, 20);
            this.cmbFriendlyApplicationDir.TabIndex = 34;
            this.cmbFriendlyApplicationDir.TextChanged += new EventHandler(this.GenericValueChanged);
            this.cmbFriendlyApplicationDir.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblFriendlyApplicationDir
            // 
            this.lblFriendlyApplicationDir.AutoSize = true;
            this.lblFriendlyApplicationDir.CausesValidation = false;
            this.lblFriendlyApplicationDir.Location = new Point(5, 17);
            this.lblFriendlyApplicationDir.Name = "lblFriendlyApplicationDir";
            this.lblFriendlyApplicationDir.Size = new Size(198, 13);
            this.lblFriendlyApplicationDir.TabIndex = 33;
            this.lblFriendlyApplicationDir.Text = "Všechny pěkné URL začínat adresářem";
            // 
            // lblHint1
            // 
            this.lblHint1.BackColor = Color.FromArgb(230, 243, 253);
            this.lblHint1.BorderStyle = BorderStyle.FixedSingle;
            this.lblHint1.Dock = DockStyle.Top;
            this.lblHint1.Location = new Point(3, 3);
            this.lblHint1.Name = "lblHint1";
            this.lblHint1.Padding = new Padding(3);
            this.lblHint1.Size = new Size(692, 44);
            this.lblHint1.TabIndex = 32;
            this.lblHint1.Text = "Zde můžete nastavit základní vlastnosti Pěkných URL.";
            // 
            // tabNameFormat
            // 
            this.tabNameFormat.AutoScroll = true;
            this.tabNameFormat.Controls.Add(this.lblHint3);
            this.tabNameFormat.Controls.Add(this.pnlNameFormat);
            this.tabNameFormat.Location = new Point(4, 22);
            this.tabNameFormat.Name = "tabNameFormat";
            this.tabNameFormat.Size = new Size(698, 475);
            this.tabNameFormat.TabIndex = 4;
            this.tabNameFormat.Text = "Formát názvů";
            this.tabNameFormat.UseVisualStyleBackColor = true;
            // 
            // warningPanel
            // 
            this.warningPanel.ArrowsLayout = default(global::Quaretix.InShop.Designer.GUI.Components.ArrowsLayout);
            this.warningPanel.AutoChange = false;
            this.warningPanel.AutoHide = true;
            this.warningPanel.BackgroundColorEnd = Color.Wheat;
            this.warningPanel.BackgroundColorStart = Color.WhiteSmoke;
            this.warningPanel.CanClose = true;
            this.warningPanel.CloseLastEnabled = true;
            this.warningPanel.CounterVisible = false;
            this.warningPanel.FrameColor = Color.Firebrick;
            this.warningPanel.H1Color = Color.Black;
            this.warningPanel.H1Size = 14F;
            this.warningPanel.IconSize = default(global::Quaretix.InShop.Designer.GUI.Components.IconSize);
            this.warningPanel.Location = new Point(492, 150);
            this.warningPanel.Margin = new Padding(5);
            this.warningPanel.Name = "warningPanel";
            this.warningPanel.Owner = this.pnlNameFormat;
            this.warningPanel.Padding = new Padding(1);
            this.warningPanel.Period = 300;
            this.warningPanel.SelectedIndex = -1;
            this.warningPanel.Size = new Size(175, 156);
            this.warningPanel.SoundForAnnouncementEnabled = false;
            this.warningPanel.SoundForInfoEnabled = false;
            this.warningPanel.SoundForLightWarningEnabled = false;
            this.warningPanel.SoundForOfferEnabled = false;
            this.warningPanel.SoundsEnabled = true;
            this.warningPanel.Style = default(global::Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle);
            this.warningPanel.TabIndex = 44;
            this.warningPanel.TextColor = Color.Firebrick;
            this.warningPanel.TextStyle = FontStyle.Regular;
            this.warningPanel.TopMargin = 7;
            this.warningPanel.Visible = false;
            // 
            // gbSpecialCharacters
            // 
            this.gbSpecialCharacters.Controls.Add(this.richtxtbtxtbUntouchedNormalChars);
            this.gbSpecialCharacters.Controls.Add(this.hplUntouchedNormalChars);
            this.gbSpecialCharacters.Controls.Add(this.hlpForbiddenChars);
            this.gbSpecialCharacters.Controls.Add(this.hlpOtherChars);
            this.gbSpecialCharacters.Controls.Add(this.lblUntouchedNormalChars);
            this.gbSpecialCharacters.Controls.Add(this.gbOtherChars);
            this.gbSpecialCharacters.Controls.Add(this.gbForbiddenChars);
            this.gbSpecialCharacters.Location = new Point(8, 150);
            this.gbSpecialCharacters.Name = "gbSpecialCharacters";
            this.gbSpecialCharacters.Size = new Size(473, 156);
            this.gbSpecialCharacters.TabIndex = 42;
            this.gbSpecialCharacters.TabStop = false;
            this.gbSpecialCharacters.Text = "Speciální znaky";
            // 
            // richtxtbtxtbUntouchedNormalChars
            // 
            this.richtxtbtxtbUntouchedNormalChars.Location = new Point(139, 124);
            this.richtxtbtxtbUntouchedNormalChars.Multiline = false;
            this.richtxtbtxtbUntouchedNormalChars.Name = "richtxtbtxtbUntouchedNormalChars";
            this.richtxtbtxtbUntouchedNormalChars.Size = new Size(302, 19);
            this.richtxtbtxtbUntouchedNormalChars.TabIndex = 44;
            this.richtxtbtxtbUntouchedNormalChars.Text = "";
            this.richtxtbtxtbUntouchedNormalChars.KeyDown += new KeyEventHandler(this.richtxtbtxtbUntouchedNormalChars_KeyDown);
            this.richtxtbtxtbUntouchedNormalChars.MouseDown += new MouseEventHandler(this.richtxtbtxtbUntouchedNormalChars_MouseDown);
            this.richtxtbtxtbUntouchedNormalChars.MouseMove += new MouseEventHandler(this.richtxtbtxtbUntouchedNormalChars_MouseMove);
            this.richtxtbtxtbUntouchedNormalChars.MouseUp += new MouseEventHandler(this.richtxtbtxtbUntouchedNormalChars_MouseUp);
            // 
            // hplUntouchedNormalChars
            // 
            this.hplUntouchedNormalChars.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hplUntouchedNormalChars.Image = ((Image)(resources.GetObject("hplUntouchedNormalChars.Image")));
            this.hplUntouchedNormalChars.Location = new Point(444, 125);
            this.hplUntouchedNormalChars.Margin = new Padding(0);
            this.hplUntouchedNormalChars.Name = "hplUntouchedNormalChars";
            this.hplUntouchedNormalChars.Size = new Size(14, 14);
            this.hplUntouchedNormalChars.SizeMode = PictureBoxSizeMode.Zoom;
            this.hplUntouchedNormalChars.TabIndex = 48;
            this.hplUntouchedNormalChars.TabStop = false;
            this.toolTip2.SetToolTip(this.hplUntouchedNormalChars, "tady bude nejaky tip");
            this.hplUntouchedNormalChars.Click += new EventHandler(this.hlpSelectToPresnt_Click);
            this.hplUntouchedNormalChars.MouseLeave += new EventHandler(this.hlp_MouseLeave);
            this.hplUntouchedNormalChars.MouseHover += new EventHandler(this.hlp_MouseHover);
            // 
            // hlpForbiddenChars
            // 
            this.hlpForbiddenChars.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hlpForbiddenChars.Image = ((Image)(resources.GetObject("hlpForbiddenChars.Image")));
            this.hlpForbiddenChars.Location = new Point(177, 19);
            this.hlpForbiddenChars.Margin = new Padding(0);
            this.hlpForbiddenChars.Name = "hlpForbiddenChars";
            this.hlpForbiddenChars.Size = new Size(14, 14);
            this.hlpForbiddenChars.SizeMode = PictureBoxSizeMode.Zoom;
            this.hlpForbiddenChars.TabIndex = 44;
            this.hlpForbiddenChars.TabStop = false;
            this.toolTip2.SetToolTip(this.hlpForbiddenChars, "tady bude nejaky tip");
            this.hlpForbiddenChars.Click += new EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpForbiddenChars.MouseLeave += new EventHandler(this.hlp_MouseLeave);
            this.hlpForbiddenChars.MouseHover += new EventHandler(this.hlp_MouseHover);
            // 
            // hlpOtherChars
            // 
            this.hlpOtherChars.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hlpOtherChars.Image = ((Image)(resources.GetObject("hlpOtherChars.Image")));
            this.hlpOtherChars.Location = new Point(450, 19);
            this.hlpOtherChars.Margin = new Padding(0);
            this.hlpOtherChars.Name = "hlpOtherChars";
            this.hlpOtherChars.Size = new Size(14, 14);
            this.hlpOtherChars.SizeMode = PictureBoxSizeMode.Zoom;
            this.hlpOtherChars.TabIndex = 44;
            this.hlpOtherChars.TabStop = false;
            this.toolTip2.SetToolTip(this.hlpOtherChars, "tady bude nejaky tip");
            this.hlpOtherChars.Click += new EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpOtherChars.MouseLeave += new EventHandler(this.hlp_MouseLeave);
            this.hlpOtherChars.MouseHover += new EventHandler(this.hlp_MouseHover);
            // 
            // lblUntouchedNormalChars
            // 
            this.lblUntouchedNormalChars.AutoSize = true;
            this.lblUntouchedNormalChars.Location = new Point(10, 126);
            this.lblUntouchedNormalChars.Name = "lblUntouchedNormalChars";
            this.lblUntouchedNormalChars.Size = new Size(123, 13);
            this.lblUntouchedNormalChars.TabIndex = 47;
            this.lblUntouchedNormalChars.Text = "Nastavení nemá vliv na:";
            // 
            // gbOtherChars
            // 
            this.gbOtherChars.Controls.Add(this.rbSpecialCharacters0);
            this.gbOtherChars.Controls.Add(this.cmbSpecialCharactersReplacement);
            this.gbOtherChars.Controls.Add(this.rbSpecialCharacters2);
            this.gbOtherChars.Controls.Add(this.rbSpecialCharacters1);
            this.gbOtherChars.Location = new Point(201, 19);
            this.gbOtherChars.Name = "gbOtherChars";
            this.gbOtherChars.Size = new Size(257, 95);
            this.gbOtherChars.TabIndex = 45;
            this.gbOtherChars.TabStop = false;
            this.gbOtherChars.Text = "Ostatní";
            // 
            // rbSpecialCharacters0
            // 
            this.rbSpecialCharacters0.AutoSize = true;
            this.rbSpecialCharacters0.Location = new Point(6, 19);
            this.rbSpecialCharacters0.Name = "rbSpecialCharacters0";
            this.rbSpecialCharacters0.Size = new Size(131, 17);
            this.rbSpecialCharacters0.TabIndex = 0;
            this.rbSpecialCharacters0.Text = "Nechávat beze změny";
            this.rbSpecialCharacters0.UseVisualStyleBackColor = true;
            this.rbSpecialCharacters0.CheckedChanged += new EventHandler(this.rbSpecialCharacters0_CheckedChanged);
            this.rbSpecialCharacters0.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbSpecialCharactersReplacement
            // 
            this.cmbSpecialCharactersReplacement.Items.AddRange(new object[] { "-", "_", "+" });
            this.cmbSpecialCharactersReplacement.Location = new Point(106, 42);
            this.cmbSpecialCharactersReplacement.Name = "cmbSpecialCharactersReplacement";
            this.cmbSpecialCharactersReplacement.Size = new Size(46, 21);
            this.cmbSpecialCharactersReplacement.TabIndex = 43;
            this.cmbSpecialCharactersReplacement.SelectedIndexChanged += new EventHandler(this.GenericValueChanged);
            this.cmbSpecialCharactersReplacement.TextUpdate += new EventHandler(this.GenericValueChanged);
            this.cmbSpecialCharactersReplacement.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbSpecialCharacters2
            // 
            this.rbSpecialCharacters2.AutoSize = true;
            this.rbSpecialCharacters2.Checked = true;
            this.rbSpecialCharacters2.Location = new Point(6, 65);
            this.rbSpecialCharacters2.Name = "rbSpecialCharacters2";
            this.rbSpecialCharacters2.Size = new Size(82, 17);
            this.rbSpecialCharacters2.TabIndex = 1;
            this.rbSpecialCharacters2.TabStop = true;
            this.rbSpecialCharacters2.Text = "Vynechávat";
            this.rbSpecialCharacters2.UseVisualStyleBackColor = true;
            this.rbSpecialCharacters2.CheckedChanged += new EventHandler(this.rbSpecialCharacters0_CheckedChanged);
            this.rbSpecialCharacters2.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbSpecialCharacters1
            // 
            this.rbSpecialCharacters1.AutoSize = true;
            this.rbSpecialCharacters1.Location = new Point(6, 42);
            this.rbSpecialCharacters1.Name = "rbSpecialCharacters1";
            this.rbSpecialCharacters1.Size = new Size(94, 17);
            this.rbSpecialCharacters1.TabIndex = 2;
            this.rbSpecialCharacters1.Text = "Nahrazovat za";
            this.rbSpecialCharacters1.UseVisualStyleBackColor = true;
            this.rbSpecialCharacters1.CheckedChanged += new EventHandler(this.rbSpecialCharacters0_CheckedChanged);
            this.rbSpecialCharacters1.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // gbForbiddenChars
            // 
            this.gbForbiddenChars.Controls.Add(this.cmbForbiddenCharactersReplacement);
            this.gbForbiddenChars.Controls.Add(this.rbForbiddenCharacters1);
            this.gbForbiddenChars.Controls.Add(this.rbForbiddenCharacters2);
            this.gbForbiddenChars.Location = new Point(13, 19);
            this.gbForbiddenChars.Name = "gbForbiddenChars";
            this.gbForbiddenChars.Size = new Size(172, 95);
            this.gbForbiddenChars.TabIndex = 44;
            this.gbForbiddenChars.TabStop = false;
            this.gbForbiddenChars.Text = "Zakázané";
            // 
            // cmbForbiddenCharactersReplacement
            // 
            this.cmbForbiddenCharactersReplacement.Items.AddRange(new object[] { "-", "_", "+" });
            this.cmbForbiddenCharactersReplacement.Location = new Point(106, 41);
            this.cmbForbiddenCharactersReplacement.Name = "cmbForbiddenCharactersReplacement";
            this.cmbForbiddenCharactersReplacement.Size = new Size(46, 21);
            this.cmbForbiddenCharactersReplacement.TabIndex = 43;
            this.cmbForbiddenCharactersReplacement.SelectedIndexChanged += new EventHandler(this.GenericValueChanged);
            this.cmbForbiddenCharactersReplacement.TextUpdate += new EventHandler(this.GenericValueChanged);
            this.cmbForbiddenCharactersReplacement.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbForbiddenCharacters1
            // 
            this.rbForbiddenCharacters1.AutoSize = true;
            this.rbForbiddenCharacters1.Location = new Point(6, 42);
            this.rbForbiddenCharacters1.Name = "rbForbiddenCharacters1";
            this.rbForbiddenCharacters1.Size = new Size(94, 17);
            this.rbForbiddenCharacters1.TabIndex = 2;
            this.rbForbiddenCharacters1.Text = "Nahrazovat za";
            this.rbForbiddenCharacters1.UseVisualStyleBackColor = true;
            this.rbForbiddenCharacters1.CheckedChanged += new EventHandler(this.rbForbiddenCharacters1_CheckedChanged);
            this.rbForbiddenCharacters1.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbForbiddenCharacters2
            // 
            this.rbForbiddenCharacters2.AutoSize = true;
            this.rbForbiddenCharacters2.Checked = true;
            this.rbForbiddenCharacters2.Location = new Point(6, 65);
            this.rbForbiddenCharacters2.Name = "rbForbiddenCharacters2";
            this.rbForbiddenCharacters2.Size = new Size(82, 17);
            this.rbForbiddenCharacters2.TabIndex = 1;
            this.rbForbiddenCharacters2.TabStop = true;
            this.rbForbiddenCharacters2.Text = "Vynechávat";
            this.rbForbiddenCharacters2.UseVisualStyleBackColor = true;
            this.rbForbiddenCharacters2.CheckedChanged += new EventHandler(this.rbForbiddenCharacters1_CheckedChanged);
            this.rbForbiddenCharacters2.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbExtensionForProducts
            // 
            this.cbExtensionForProducts.AutoSize = true;
            this.cbExtensionForProducts.Checked = true;
            this.cbExtensionForProducts.CheckState = CheckState.Checked;
            this.cbExtensionForProducts.Location = new Point(21, 347);
            this.cbExtensionForProducts.Name = "cbExtensionForProducts";
            this.cbExtensionForProducts.Size = new Size(75, 17);
            this.cbExtensionForProducts.TabIndex = 41;
            this.cbExtensionForProducts.Text = "U výrobků";
            this.cbExtensionForProducts.UseVisualStyleBackColor = true;
            this.cbExtensionForProducts.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbExtensionForProducts.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbExtensionForLevels
            // 
            this.cbExtensionForLevels.AutoSize = true;
            this.cbExtensionForLevels.Checked = true;
            this.cbExtensionForLevels.CheckState = CheckState.Checked;
            this.cbExtensionForLevels.Location = new Point(21, 370);
            this.cbExtensionForLevels.Name = "cbExtensionForLevels";
            this.cbExtensionForLevels.Size = new Size(79, 17);
            this.cbExtensionForLevels.TabIndex = 40;
            this.cbExtensionForLevels.Text = "U kategorií";
            this.cbExtensionForLevels.UseVisualStyleBackColor = true;
            this.cbExtensionForLevels.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbExtensionForLevels.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblExtension
            // 
            this.lblExtension.AutoSize = true;
            this.lblExtension.CausesValidation = false;
            this.lblExtension.Location = new Point(5, 321);
            this.lblExtension.Name = "lblExtension";
            this.lblExtension.Size = new Size(91, 13);
            this.lblExtension.TabIndex = 37;
            this.lblExtension.Text = "Používat příponu";
            // 
            // tbExtension
            // 
            this.tbExtension.AllowDrop = true;
            this.tbExtension.AutoCompleteCustomSource.AddRange(new string[] { "", "htm", "html" });
            this.tbExtension.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.tbExtension.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.tbExtension.CausesValidation = false;
            this.tbExtension.Location = new Point(102, 318);
            this.tbExtension.Name = "tbExtension";
            this.tbExtension.Size = new Size(91, 20);
            this.tbExtension.TabIndex = 38;
            this.tbExtension.TextChanged += new EventHandler(this.tbExtension_TextChanged);
            this.tbExtension.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbWordSeparator
            // 
            this.cmbWordSeparator.Items.AddRange(new object[] { "-", "_", "+" });
            this.cmbWordSeparator.Location = new Point(140, 123);
            this.cmbWordSeparator.Name = "cmbWordSeparator";
            this.cmbWordSeparator.Size = new Size(53, 21);
            this.cmbWordSeparator.TabIndex = 36;
            this.cmbWordSeparator.SelectedIndexChanged += new EventHandler(this.GenericValueChanged);
            this.cmbWordSeparator.TextUpdate += new EventHandler(this.GenericValueChanged);
            this.cmbWordSeparator.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblWordSeparator
            // 
            this.lblWordSeparator.AutoSize = true;
            this.lblWordSeparator.CausesValidation = false;
            this.lblWordSeparator.Location = new Point(5, 126);
            this.lblWordSeparator.Name = "lblWordSeparator";
            this.lblWordSeparator.Size = new Size(129, 13);
            this.lblWordSeparator.TabIndex = 35;
            this.lblWordSeparator.Text = "Znak pro oddělování slov";
            // 
            // cbRemoveDiacritics
            // 
            this.cbRemoveDiacritics.AutoSize = true;
            this.cbRemoveDiacritics.Checked = true;
            this.cbRemoveDiacritics.CheckState = CheckState.Checked;
            this.cbRemoveDiacritics.Location = new Point(10, 100);
            this.cbRemoveDiacritics.Name = "cbRemoveDiacritics";
            this.cbRemoveDiacritics.Size = new Size(129, 17);
            this.cbRemoveDiacritics.TabIndex = 34;
            this.cbRemoveDiacritics.Text = "Odstraňovat diakritiku";
            this.cbRemoveDiacritics.UseVisualStyleBackColor = true;
            this.cbRemoveDiacritics.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbRemoveDiacritics.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbLowercaseAll
            // 
            this.cbLowercaseAll.AutoSize = true;
            this.cbLowercaseAll.Checked = true;
            this.cbLowercaseAll.CheckState = CheckState.Checked;
            this.cbLowercaseAll.Location = new Point(10, 77);
            this.cbLowercaseAll.Name = "cbLowercaseAll";
            this.cbLowercaseAll.Size = new Size(154, 17);
            this.cbLowercaseAll.TabIndex = 33;
            this.cbLowercaseAll.Text = "Převádět na malá písmena";
            this.cbLowercaseAll.UseVisualStyleBackColor = true;
            this.cbLowercaseAll.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbLowercaseAll.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblHint3
            // 
            this.lblHint3.BackColor = Color.FromArgb(230, 243, 253);
            this.lblHint3.BorderStyle = BorderStyle.FixedSingle;
            this.lblHint3.Location = new Point(3, 3);
            this.lblHint3.Name = "lblHint3";
            this.lblHint3.Padding = new Padding(3);
            this.lblHint3.Size = new Size(692, 70);
            this.lblHint3.TabIndex = 32;
            // 
            // hlpSpecChars
            // 
            this.hlpSpecChars.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hlpSpecChars.Image = ((Image)(resources.GetObject("hlpSpecChars.Image")));
            this.hlpSpecChars.Location = new Point(503, 150);
            this.hlpSpecChars.Margin = new Padding(0);
            this.hlpSpecChars.Name = "hlpSpecChars";
            this.hlpSpecChars.Size = new Size(14, 14);
            this.hlpSpecChars.SizeMode = PictureBoxSizeMode.Zoom;
            this.hlpSpecChars.TabIndex = 43;
            this.hlpSpecChars.TabStop = false;
            this.toolTip2.SetToolTip(this.hlpSpecChars, "tady bude nejaky tip");
            this.hlpSpecChars.Click += new EventHandler(this.hlpSelectToPresnt_Click);
            this.hlpSpecChars.MouseLeave += new EventHandler(this.hlp_MouseLeave);
            this.hlpSpecChars.MouseHover += new EventHandler(this.hlp_MouseHover);
            // 
            // tabProducts
            // 
            this.tabProducts.AutoScroll = true;
            this.tabProducts.Controls.Add(this.lblHint2);
            this.tabProducts.Controls.Add(this.pnlProducts);
            this.tabProducts.Location = new Point(4, 22);
            this.tabProducts.Name = "tabProducts";
            this.tabProducts.Padding = new Padding(3);
            this.tabProducts.Size = new Size(698, 475);
            this.tabProducts.TabIndex = 1;
            this.tabProducts.Text = "Vyrobky";
            this.tabProducts.UseVisualStyleBackColor = true;
            // 
            // cbAppendCatalogueNumberToCustomFriendlyName
            // 
            this.cbAppendCatalogueNumberToCustomFriendlyName.AutoSize = true;
            this.cbAppendCatalogueNumberToCustomFriendlyName.Checked = true;
            this.cbAppendCatalogueNumberToCustomFriendlyName.CheckState = CheckState.Checked;
            this.cbAppendCatalogueNumberToCustomFriendlyName.Location = new Point(11, 326);
            this.cbAppendCatalogueNumberToCustomFriendlyName.Name = "cbAppendCatalogueNumberToCustomFriendlyName";
            this.cbAppendCatalogueNumberToCustomFriendlyName.Size = new Size(494, 17);
            this.cbAppendCatalogueNumberToCustomFriendlyName.TabIndex = 35;
            this.cbAppendCatalogueNumberToCustomFriendlyName.Text = "Katalogové číslo přidávat do pěkné URL i k vlastnímu názvu (nejen k automaticky generovanému)";
            this.cbAppendCatalogueNumberToCustomFriendlyName.UseVisualStyleBackColor = true;
            this.cbAppendCatalogueNumberToCustomFriendlyName.CheckedChanged += new EventHandler(this.GenericValueChanged);
            this.cbAppendCatalogueNumberToCustomFriendlyName.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblHint2
            // 
            this.lblHint2.BackColor = Color.FromArgb(230, 243, 253);
            this.lblHint2.BorderStyle = BorderStyle.FixedSingle;
            this.lblHint2.Location = new Point(3, 3);
            this.lblHint2.Name = "lblHint2";
            this.lblHint2.Padding = new Padding(3);
            this.lblHint2.Size = new Size(695, 54);
            this.lblHint2.TabIndex = 31;
            this.lblHint2.Text = resources.GetString("lblHint2.Text");
            // 
            // gbProductIDFormat
            // 
            this.gbProductIDFormat.CausesValidation = false;
            this.gbProductIDFormat.Controls.Add(this.rbProductFormat3);
            this.gbProductIDFormat.Controls.Add(this.lblProductIDBrackets3);
            this.gbProductIDFormat.Controls.Add(this.cmbProductIDTextIdentifier3);
            this.gbProductIDFormat.Controls.Add(this.cmbProductIDBrackets3);
            this.gbProductIDFormat.Controls.Add(this.lblProductIDTextIdentifier3);
            this.gbProductIDFormat.Controls.Add(this.rbProductFormat0);
            this.gbProductIDFormat.Controls.Add(this.rbProductFormat2);
            this.gbProductIDFormat.Controls.Add(this.rbProductFormat1);
            this.gbProductIDFormat.Controls.Add(this.lblProductIDBrackets1);
            this.gbProductIDFormat.Controls.Add(this.cmbProductIDTextIdentifier1);
            this.gbProductIDFormat.Controls.Add(this.cmbProductIDBrackets1);
            this.gbProductIDFormat.Controls.Add(this.cmbProductIDInQueryStringParamName);
            this.gbProductIDFormat.Controls.Add(this.lblProductIDTextIdentifier1);
            this.gbProductIDFormat.Controls.Add(this.lblProductIDInQueryStringParamName);
            this.gbProductIDFormat.Location = new Point(8, 63);
            this.gbProductIDFormat.Name = "gbProductIDFormat";
            this.gbProductIDFormat.Size = new Size(231, 248);
            this.gbProductIDFormat.TabIndex = 30;
            this.gbProductIDFormat.TabStop = false;
            this.gbProductIDFormat.Text = "Katalogové číslo výrobku";
            // 
            // rbProductFormat3
            // 
            this.rbProductFormat3.AutoSize = true;
            this.rbProductFormat3.CausesValidation = false;
            this.rbProductFormat3.Location = new Point(6, 44);
            this.rbProductFormat3.Name = "rbProductFormat3";
            this.rbProductFormat3.Size = new Size(162, 17);
            this.rbProductFormat3.TabIndex = 35;
            this.rbProductFormat3.Text = "přidávat před název výrobku";
            this.rbProductFormat3.UseVisualStyleBackColor = true;
            this.rbProductFormat3.CheckedChanged += new EventHandler(this.rbProductFormat_CheckedChanged);
            this.rbProductFormat3.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblProductIDBrackets3
            // 
            this.lblProductIDBrackets3.AutoSize = true;
            this.lblProductIDBrackets3.Location = new Point(21, 69);
            this.lblProductIDBrackets3.Name = "lblProductIDBrackets3";
            this.lblProductIDBrackets3.Size = new Size(77, 13);
            this.lblProductIDBrackets3.TabIndex = 34;
            this.lblProductIDBrackets3.Text = "použít závorky";
            // 
            // cmbProductIDTextIdentifier3
            // 
            this.cmbProductIDTextIdentifier3.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbProductIDTextIdentifier3.FormattingEnabled = true;
            this.cmbProductIDTextIdentifier3.Items.AddRange(new object[] { "id-", "id=", "product-", "product=", "vyrobek-", "vyrobek=" });
            this.cmbProductIDTextIdentifier3.Location = new Point(113, 93);
            this.cmbProductIDTextIdentifier3.Name = "cmbProductIDTextIdentifier3";
            this.cmbProductIDTextIdentifier3.Size = new Size(100, 21);
            this.cmbProductIDTextIdentifier3.TabIndex = 33;
            this.cmbProductIDTextIdentifier3.SelectedIndexChanged += new EventHandler(this.cmbProductIDTextIdentifier3_SelectedIndexChanged);
            this.cmbProductIDTextIdentifier3.TextChanged += new EventHandler(this.cmbProductIDTextIdentifier3_SelectedIndexChanged);
            this.cmbProductIDTextIdentifier3.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbProductIDBrackets3
            // 
            this.cmbProductIDBrackets3.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbProductIDBrackets3.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbProductIDBrackets3.CausesValidation = false;
            this.cmbProductIDBrackets3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProductIDBrackets3.FormattingEnabled = true;
            this.cmbProductIDBrackets3.Items.AddRange(new object[] { "kulaté    (...)", "hranaté [...]", "složené {...}", "ostré    <...>" });
            this.cmbProductIDBrackets3.Location = new Point(113, 66);
            this.cmbProductIDBrackets3.Name = "cmbProductIDBrackets3";
            this.cmbProductIDBrackets3.Size = new Size(100, 21);
            this.cmbProductIDBrackets3.TabIndex = 32;
            this.cmbProductIDBrackets3.SelectedIndexChanged += new EventHandler(this.cmbProductIDBrackets3_SelectedIndexChanged);
            this.cmbProductIDBrackets3.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblProductIDTextIdentifier3
            // 
            this.lblProductIDTextIdentifier3.AutoSize = true;
            this.lblProductIDTextIdentifier3.Location = new Point(21, 96);
            this.lblProductIDTextIdentifier3.Name = "lblProductIDTextIdentifier3";
            this.lblProductIDTextIdentifier3.Size = new Size(49, 13);
            this.lblProductIDTextIdentifier3.TabIndex = 31;
            this.lblProductIDTextIdentifier3.Text = "text před";
            // 
            // rbProductFormat0
            // 
            this.rbProductFormat0.AutoSize = true;
            this.rbProductFormat0.CausesValidation = false;
            this.rbProductFormat0.Checked = true;
            this.rbProductFormat0.Location = new Point(6, 19);
            this.rbProductFormat0.Name = "rbProductFormat0";
            this.rbProductFormat0.Size = new Size(130, 17);
            this.rbProductFormat0.TabIndex = 30;
            this.rbProductFormat0.TabStop = true;
            this.rbProductFormat0.Text = "nebude součástí URL";
            this.rbProductFormat0.UseVisualStyleBackColor = true;
            this.rbProductFormat0.CheckedChanged += new EventHandler(this.rbProductFormat_CheckedChanged);
            this.rbProductFormat0.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbProductFormat2
            // 
            this.rbProductFormat2.AutoSize = true;
            this.rbProductFormat2.CausesValidation = false;
            this.rbProductFormat2.Location = new Point(6, 196);
            this.rbProductFormat2.Name = "rbProductFormat2";
            this.rbProductFormat2.Size = new Size(160, 17);
            this.rbProductFormat2.TabIndex = 29;
            this.rbProductFormat2.Text = "předávat jako GET parametr";
            this.rbProductFormat2.UseVisualStyleBackColor = true;
            this.rbProductFormat2.CheckedChanged += new EventHandler(this.rbProductFormat_CheckedChanged);
            this.rbProductFormat2.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbProductFormat1
            // 
            this.rbProductFormat1.AutoSize = true;
            this.rbProductFormat1.CausesValidation = false;
            this.rbProductFormat1.Location = new Point(6, 120);
            this.rbProductFormat1.Name = "rbProductFormat1";
            this.rbProductFormat1.Size = new Size(151, 17);
            this.rbProductFormat1.TabIndex = 28;
            this.rbProductFormat1.Text = "přidávat za název výrobku";
            this.rbProductFormat1.UseVisualStyleBackColor = true;
            this.rbProductFormat1.CheckedChanged += new EventHandler(this.rbProductFormat_CheckedChanged);
            this.rbProductFormat1.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblProductIDBrackets1
            // 
            this.lblProductIDBrackets1.AutoSize = true;
            this.lblProductIDBrackets1.Location = new Point(21, 145);
            this.lblProductIDBrackets1.Name = "lblProductIDBrackets1";
            this.lblProductIDBrackets1.Size = new Size(77, 13);
            this.lblProductIDBrackets1.TabIndex = 27;
            this.lblProductIDBrackets1.Text = "použít závorky";
            // 
            // cmbProductIDTextIdentifier1
            // 
            this.cmbProductIDTextIdentifier1.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbProductIDTextIdentifier1.FormattingEnabled = true;
            this.cmbProductIDTextIdentifier1.Items.AddRange(new object[] { "id-", "id=", "product-", "product=", "vyrobek-", "vyrobek=" });
            this.cmbProductIDTextIdentifier1.Location = new Point(113, 169);
            this.cmbProductIDTextIdentifier1.Name = "cmbProductIDTextIdentifier1";
            this.cmbProductIDTextIdentifier1.Size = new Size(100, 21);
            this.cmbProductIDTextIdentifier1.TabIndex = 22;
            this.cmbProductIDTextIdentifier1.SelectedIndexChanged += new EventHandler(this.cmbProductIDTextIdentifier1_SelectedIndexChanged);
            this.cmbProductIDTextIdentifier1.TextChanged += new EventHandler(this.cmbProductIDTextIdentifier1_SelectedIndexChanged);
            this.cmbProductIDTextIdentifier1.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbProductIDBrackets1
            // 
            this.cmbProductIDBrackets1.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbProductIDBrackets1.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbProductIDBrackets1.CausesValidation = false;
            this.cmbProductIDBrackets1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbProductIDBrackets1.FormattingEnabled = true;
            this.cmbProductIDBrackets1.Items.AddRange(new object[] { "kulaté    (...)", "hranaté [...]", "složené {...}", "ostré    <...>" });
            this.cmbProductIDBrackets1.Location = new Point(113, 142);
            this.cmbProductIDBrackets1.Name = "cmbProductIDBrackets1";
            this.cmbProductIDBrackets1.Size = new Size(100, 21);
            this.cmbProductIDBrackets1.TabIndex = 21;
            this.cmbProductIDBrackets1.SelectedIndexChanged += new EventHandler(this.cmbProductIDBrackets1_SelectedIndexChanged);
            this.cmbProductIDBrackets1.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbProductIDInQueryStringParamName
            // 
            this.cmbProductIDInQueryStringParamName.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbProductIDInQueryStringParamName.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbProductIDInQueryStringParamName.FormattingEnabled = true;
            this.cmbProductIDInQueryStringParamName.Items.AddRange(new object[] { "id", "product", "productid", "product_id", "vyrobek" });
            this.cmbProductIDInQueryStringParamName.Location = new Point(113, 216);
            this.cmbProductIDInQueryStringParamName.Name = "cmbProductIDInQueryStringParamName";
            this.cmbProductIDInQueryStringParamName.Size = new Size(100, 21);
            this.cmbProductIDInQueryStringParamName.TabIndex = 20;
            this.cmbProductIDInQueryStringParamName.SelectedIndexChanged += new EventHandler(this.GenericValueChanged);
            this.cmbProductIDInQueryStringParamName.TextUpdate += new EventHandler(this.GenericValueChanged);
            this.cmbProductIDInQueryStringParamName.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblProductIDTextIdentifier1
            // 
            this.lblProductIDTextIdentifier1.AutoSize = true;
            this.lblProductIDTextIdentifier1.Location = new Point(21, 172);
            this.lblProductIDTextIdentifier1.Name = "lblProductIDTextIdentifier1";
            this.lblProductIDTextIdentifier1.Size = new Size(49, 13);
            this.lblProductIDTextIdentifier1.TabIndex = 19;
            this.lblProductIDTextIdentifier1.Text = "text před";
            // 
            // lblProductIDInQueryStringParamName
            // 
            this.lblProductIDInQueryStringParamName.AutoSize = true;
            this.lblProductIDInQueryStringParamName.Location = new Point(21, 219);
            this.lblProductIDInQueryStringParamName.Name = "lblProductIDInQueryStringParamName";
            this.lblProductIDInQueryStringParamName.Size = new Size(86, 13);
            this.lblProductIDInQueryStringParamName.TabIndex = 18;
            this.lblProductIDInQueryStringParamName.Text = "název parametru";
            // 
            // tabLanguages
            // 
            this.tabLanguages.AutoScroll = true;
            this.tabLanguages.Controls.Add(this.pnlLanguages);
            this.tabLanguages.Location = new Point(4, 22);
            this.tabLanguages.Name = "tabLanguages";
            this.tabLanguages.Size = new Size(698, 475);
            this.tabLanguages.TabIndex = 3;
            this.tabLanguages.Text = "Jazyky";
            this.tabLanguages.UseVisualStyleBackColor = true;
            // 
            // lblHint4
            // 
            this.lblHint4.BackColor = Color.FromArgb(230, 243, 253);
            this.lblHint4.BorderStyle = BorderStyle.FixedSingle;
            this.lblHint4.Location = new Point(3, 0);
            this.lblHint4.Name = "lblHint4";
            this.lblHint4.Padding = new Padding(3);
            this.lblHint4.Size = new Size(692, 51);
            this.lblHint4.TabIndex = 32;
            this.lblHint4.Text = resources.GetString("lblHint4.Text");
            // 
            // gbLanguageFormat
            // 
            this.gbLanguageFormat.CausesValidation = false;
            this.gbLanguageFormat.Controls.Add(this.lblLanguageBrackets);
            this.gbLanguageFormat.Controls.Add(this.rbLanguageFormat5);
            this.gbLanguageFormat.Controls.Add(this.rbLanguageFormat4);
            this.gbLanguageFormat.Controls.Add(this.rbLanguageFormat3);
            this.gbLanguageFormat.Controls.Add(this.cmbLanguageBrackets);
            this.gbLanguageFormat.Controls.Add(this.rbLanguageFormat2);
            this.gbLanguageFormat.Controls.Add(this.cmbLanguageTextIdentifier);
            this.gbLanguageFormat.Controls.Add(this.cmbLanguageInQueryStringParamName);
            this.gbLanguageFormat.Controls.Add(this.lblLanguageTextIdentifier);
            this.gbLanguageFormat.Controls.Add(this.lblLanguageInQueryStringParamName);
            this.gbLanguageFormat.Controls.Add(this.rbLanguageFormat1);
            this.gbLanguageFormat.Location = new Point(9, 84);
            this.gbLanguageFormat.Name = "gbLanguageFormat";
            this.gbLanguageFormat.Size = new Size(313, 224);
            this.gbLanguageFormat.TabIndex = 16;
            this.gbLanguageFormat.TabStop = false;
            this.gbLanguageFormat.Text = "Jazyk";
            // 
            // lblLanguageBrackets
            // 
            this.lblLanguageBrackets.AutoSize = true;
            this.lblLanguageBrackets.Location = new Point(24, 44);
            this.lblLanguageBrackets.Name = "lblLanguageBrackets";
            this.lblLanguageBrackets.Size = new Size(77, 13);
            this.lblLanguageBrackets.TabIndex = 27;
            this.lblLanguageBrackets.Text = "použít závorky";
            // 
            // rbLanguageFormat5
            // 
            this.rbLanguageFormat5.AutoSize = true;
            this.rbLanguageFormat5.CausesValidation = false;
            this.rbLanguageFormat5.Location = new Point(6, 164);
            this.rbLanguageFormat5.Name = "rbLanguageFormat5";
            this.rbLanguageFormat5.Size = new Size(160, 17);
            this.rbLanguageFormat5.TabIndex = 26;
            this.rbLanguageFormat5.Text = "předávat jako GET parametr";
            this.rbLanguageFormat5.UseVisualStyleBackColor = true;
            this.rbLanguageFormat5.CheckedChanged += new EventHandler(this.rbLanguageFormat_CheckedChanged);
            this.rbLanguageFormat5.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbLanguageFormat4
            // 
            this.rbLanguageFormat4.AutoSize = true;
            this.rbLanguageFormat4.CausesValidation = false;
            this.rbLanguageFormat4.Location = new Point(6, 141);
            this.rbLanguageFormat4.Name = "rbLanguageFormat4";
            this.rbLanguageFormat4.Size = new Size(221, 17);
            this.rbLanguageFormat4.TabIndex = 25;
            this.rbLanguageFormat4.Text = "přidávat jako podkategorii názvu výrobku";
            this.rbLanguageFormat4.UseVisualStyleBackColor = true;
            this.rbLanguageFormat4.CheckedChanged += new EventHandler(this.rbLanguageFormat_CheckedChanged);
            this.rbLanguageFormat4.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbLanguageFormat3
            // 
            this.rbLanguageFormat3.AutoSize = true;
            this.rbLanguageFormat3.CausesValidation = false;
            this.rbLanguageFormat3.Location = new Point(6, 118);
            this.rbLanguageFormat3.Name = "rbLanguageFormat3";
            this.rbLanguageFormat3.Size = new Size(174, 17);
            this.rbLanguageFormat3.TabIndex = 24;
            this.rbLanguageFormat3.Text = "přidávat jako poslední kategorii";
            this.rbLanguageFormat3.UseVisualStyleBackColor = true;
            this.rbLanguageFormat3.CheckedChanged += new EventHandler(this.rbLanguageFormat_CheckedChanged);
            this.rbLanguageFormat3.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbLanguageBrackets
            // 
            this.cmbLanguageBrackets.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbLanguageBrackets.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLanguageBrackets.FormattingEnabled = true;
            this.cmbLanguageBrackets.Items.AddRange(new object[] { "kulaté    (...)", "hranaté [...]", "složené {...}", "ostré    <...>" });
            this.cmbLanguageBrackets.Location = new Point(116, 41);
            this.cmbLanguageBrackets.Name = "cmbLanguageBrackets";
            this.cmbLanguageBrackets.Size = new Size(100, 21);
            this.cmbLanguageBrackets.TabIndex = 22;
            this.cmbLanguageBrackets.SelectedIndexChanged += new EventHandler(this.GenericValueChanged);
            this.cmbLanguageBrackets.TextUpdate += new EventHandler(this.GenericValueChanged);
            this.cmbLanguageBrackets.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // rbLanguageFormat2
            // 
            this.rbLanguageFormat2.AutoSize = true;
            this.rbLanguageFormat2.CausesValidation = false;
            this.rbLanguageFormat2.Checked = true;
            this.rbLanguageFormat2.Location = new Point(6, 95);
            this.rbLanguageFormat2.Name = "rbLanguageFormat2";
            this.rbLanguageFormat2.Size = new Size(158, 17);
            this.rbLanguageFormat2.TabIndex = 23;
            this.rbLanguageFormat2.TabStop = true;
            this.rbLanguageFormat2.Text = "přidávat jako první kategorii";
            this.rbLanguageFormat2.UseVisualStyleBackColor = true;
            this.rbLanguageFormat2.CheckedChanged += new EventHandler(this.rbLanguageFormat_CheckedChanged);
            this.rbLanguageFormat2.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbLanguageTextIdentifier
            // 
            this.cmbLanguageTextIdentifier.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbLanguageTextIdentifier.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbLanguageTextIdentifier.FormattingEnabled = true;
            this.cmbLanguageTextIdentifier.Items.AddRange(new object[] { "jazyk-", "jazyk=", "lang-", "lang=" });
            this.cmbLanguageTextIdentifier.Location = new Point(116, 68);
            this.cmbLanguageTextIdentifier.Name = "cmbLanguageTextIdentifier";
            this.cmbLanguageTextIdentifier.Size = new Size(100, 21);
            this.cmbLanguageTextIdentifier.TabIndex = 21;
            this.cmbLanguageTextIdentifier.SelectedIndexChanged += new EventHandler(this.GenericValueChanged);
            this.cmbLanguageTextIdentifier.TextUpdate += new EventHandler(this.GenericValueChanged);
            this.cmbLanguageTextIdentifier.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbLanguageInQueryStringParamName
            // 
            this.cmbLanguageInQueryStringParamName.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cmbLanguageInQueryStringParamName.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbLanguageInQueryStringParamName.FormattingEnabled = true;
            this.cmbLanguageInQueryStringParamName.Items.AddRange(new object[] { "jazyk", "lang", "language", "lng" });
            this.cmbLanguageInQueryStringParamName.Location = new Point(116, 186);
            this.cmbLanguageInQueryStringParamName.Name = "cmbLanguageInQueryStringParamName";
            this.cmbLanguageInQueryStringParamName.Size = new Size(100, 21);
            this.cmbLanguageInQueryStringParamName.TabIndex = 20;
            this.cmbLanguageInQueryStringParamName.SelectedIndexChanged += new EventHandler(this.GenericValueChanged);
            this.cmbLanguageInQueryStringParamName.TextUpdate += new EventHandler(this.GenericValueChanged);
            this.cmbLanguageInQueryStringParamName.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblLanguageTextIdentifier
            // 
            this.lblLanguageTextIdentifier.AutoSize = true;
            this.lblLanguageTextIdentifier.Location = new Point(24, 71);
            this.lblLanguageTextIdentifier.Name = "lblLanguageTextIdentifier";
            this.lblLanguageTextIdentifier.Size = new Size(49, 13);
            this.lblLanguageTextIdentifier.TabIndex = 19;
            this.lblLanguageTextIdentifier.Text = "text před";
            // 
            // lblLanguageInQueryStringParamName
            // 
            this.lblLanguageInQueryStringParamName.AutoSize = true;
            this.lblLanguageInQueryStringParamName.Location = new Point(24, 189);
            this.lblLanguageInQueryStringParamName.Name = "lblLanguageInQueryStringParamName";
            this.lblLanguageInQueryStringParamName.Size = new Size(86, 13);
            this.lblLanguageInQueryStringParamName.TabIndex = 18;
            this.lblLanguageInQueryStringParamName.Text = "název parametru";
            // 
            // rbLanguageFormat1
            // 
            this.rbLanguageFormat1.AutoSize = true;
            this.rbLanguageFormat1.CausesValidation = false;
            this.rbLanguageFormat1.Location = new Point(6, 19);
            this.rbLanguageFormat1.Name = "rbLanguageFormat1";
            this.rbLanguageFormat1.Size = new Size(177, 17);
            this.rbLanguageFormat1.TabIndex = 16;
            this.rbLanguageFormat1.Text = "přidávat přímo k názvu výrobku";
            this.rbLanguageFormat1.UseVisualStyleBackColor = true;
            this.rbLanguageFormat1.CheckedChanged += new EventHandler(this.rbLanguageFormat_CheckedChanged);
            this.rbLanguageFormat1.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cmbLanguageInFriendlyURL
            // 
            this.cmbLanguageInFriendlyURL.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLanguageInFriendlyURL.FormattingEnabled = true;
            this.cmbLanguageInFriendlyURL.Items.AddRange(new object[] { "Nikdy", "Vždy kromě výchozího jazyka", "Vždy" });
            this.cmbLanguageInFriendlyURL.Location = new Point(137, 57);
            this.cmbLanguageInFriendlyURL.Name = "cmbLanguageInFriendlyURL";
            this.cmbLanguageInFriendlyURL.Size = new Size(185, 21);
            this.cmbLanguageInFriendlyURL.TabIndex = 2;
            this.cmbLanguageInFriendlyURL.SelectedIndexChanged += new EventHandler(this.cmbLanguageInFriendlyURL_SelectedIndexChanged);
            this.cmbLanguageInFriendlyURL.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblLanguageInFriendlyURL
            // 
            this.lblLanguageInFriendlyURL.AutoSize = true;
            this.lblLanguageInFriendlyURL.Location = new Point(8, 60);
            this.lblLanguageInFriendlyURL.Name = "lblLanguageInFriendlyURL";
            this.lblLanguageInFriendlyURL.Size = new Size(123, 13);
            this.lblLanguageInFriendlyURL.TabIndex = 0;
            this.lblLanguageInFriendlyURL.Text = "Jazyk je součástí adresy";
            // 
            // tabRedirections
            // 
            this.tabRedirections.AutoScroll = true;
            this.tabRedirections.Controls.Add(this.pnlRedirections);
            this.tabRedirections.Location = new Point(4, 22);
            this.tabRedirections.Name = "tabRedirections";
            this.tabRedirections.Size = new Size(698, 475);
            this.tabRedirections.TabIndex = 5;
            this.tabRedirections.Text = "Přesměrování";
            this.tabRedirections.UseVisualStyleBackColor = true;
            this.tabRedirections.MouseDoubleClick += new MouseEventHandler(this.tabRedirections_MouseDoubleClick);
            // 
            // gbProtocolRedirection
            // 
            this.gbProtocolRedirection.Controls.Add(this.pbLoading);
            this.gbProtocolRedirection.Controls.Add(this.lblLoading);
            this.gbProtocolRedirection.Controls.Add(this.lblConnectionStatus);
            this.gbProtocolRedirection.Controls.Add(this.pbHTTPS);
            this.gbProtocolRedirection.Controls.Add(this.rbProtocolRedirection1);
            this.gbProtocolRedirection.Controls.Add(this.rbProtocolRedirection0);
            this.gbProtocolRedirection.Location = new Point(8, 398);
            this.gbProtocolRedirection.Name = "gbProtocolRedirection";
            this.gbProtocolRedirection.Size = new Size(657, 65);
            this.gbProtocolRedirection.TabIndex = 52;
            this.gbProtocolRedirection.TabStop = false;
            this.gbProtocolRedirection.Text = "Přesměrování protokolu";
            // 
            // pbLoading
            // 
            this.pbLoading.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.progress_circle_anim;
            this.pbLoading.ImageLocation = "";
            this.pbLoading.Location = new Point(346, 42);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new Size(19, 17);
            this.pbLoading.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbLoading.TabIndex = 6;
            this.pbLoading.TabStop = false;
            this.pbLoading.Visible = false;
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.BackColor = Color.Transparent;
            this.lblLoading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.lblLoading.Location = new Point(371, 44);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new Size(112, 13);
            this.lblLoading.TabIndex = 5;
            this.lblLoading.Text = "Probíhá test spojení...";
            this.lblLoading.Visible = false;
            // 
            // lblConnectionStatus
            // 
            this.lblConnectionStatus.AutoSize = true;
            this.lblConnectionStatus.BackColor = Color.Transparent;
            this.lblConnectionStatus.Location = new Point(346, 44);
            this.lblConnectionStatus.Name = "lblConnectionStatus";
            this.lblConnectionStatus.Size = new Size(112, 13);
            this.lblConnectionStatus.TabIndex = 4;
            this.lblConnectionStatus.Text = "Stav spojení neznámý";
            // 
            // pbHTTPS
            // 
            this.pbHTTPS.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.lock_unlocked_small;
            this.pbHTTPS.BackgroundImageLayout = ImageLayout.Zoom;
            this.pbHTTPS.Location = new Point(324, 42);
            this.pbHTTPS.Name = "pbHTTPS";
            this.pbHTTPS.Size = new Size(16, 17);
            this.pbHTTPS.TabIndex = 3;
            this.pbHTTPS.TabStop = false;
            // 
            // rbProtocolRedirection1
            // 
            this.rbProtocolRedirection1.AutoSize = true;
            this.rbProtocolRedirection1.Location = new Point(6, 42);
            this.rbProtocolRedirection1.Name = "rbProtocolRedirection1";
            this.rbProtocolRedirection1.Size = new Size(280, 17);
            this.rbProtocolRedirection1.TabIndex = 2;
            this.rbProtocolRedirection1.TabStop = true;
            this.rbProtocolRedirection1.Text = "Z protokolu HTTP přesměrovávat na protokol HTTPS";
            this.rbProtocolRedirection1.UseVisualStyleBackColor = true;
            this.rbProtocolRedirection1.CheckedChanged += new EventHandler(this.rbProtocolRedirection1_CheckedChanged);
            // 
            // rbProtocolRedirection0
            // 
            this.rbProtocolRedirection0.AutoSize = true;
            this.rbProtocolRedirection0.Location = new Point(6, 19);
            this.rbProtocolRedirection0.Name = "rbProtocolRedirection0";
            this.rbProtocolRedirection0.Size = new Size(172, 17);
            this.rbProtocolRedirection0.TabIndex = 1;
            this.rbProtocolRedirection0.TabStop = true;
            this.rbProtocolRedirection0.Text = "Nechávat protokol beze změny";
            this.rbProtocolRedirection0.UseVisualStyleBackColor = true;
            this.rbProtocolRedirection0.CheckedChanged += new EventHandler(this.rbProtocolRedirection0_CheckedChanged);
            // 
            // cbRedirectToPreferredInLevel
            // 
            this.cbRedirectToPreferredInLevel.AutoSize = true;
            this.cbRedirectToPreferredInLevel.Checked = true;
            this.cbRedirectToPreferredInLevel.CheckState = CheckState.Checked;
            this.cbRedirectToPreferredInLevel.Location = new Point(8, 196);
            this.cbRedirectToPreferredInLevel.Name = "cbRedirectToPreferredInLevel";
            this.cbRedirectToPreferredInLevel.Size = new Size(157, 17);
            this.cbRedirectToPreferredInLevel.TabIndex = 51;
            this.cbRedirectToPreferredInLevel.Text = "RedirectToPreferredInLevel";
            this.cbRedirectToPreferredInLevel.UseVisualStyleBackColor = true;
            this.cbRedirectToPreferredInLevel.CheckedChanged += new EventHandler(this.cbRedirectToFriendlyUrl_CheckedChanged);
            this.cbRedirectToPreferredInLevel.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbRedirectToLastFoundCategory
            // 
            this.cbRedirectToLastFoundCategory.AutoSize = true;
            this.cbRedirectToLastFoundCategory.Checked = true;
            this.cbRedirectToLastFoundCategory.CheckState = CheckState.Checked;
            this.cbRedirectToLastFoundCategory.Location = new Point(8, 173);
            this.cbRedirectToLastFoundCategory.Name = "cbRedirectToLastFoundCategory";
            this.cbRedirectToLastFoundCategory.Size = new Size(171, 17);
            this.cbRedirectToLastFoundCategory.TabIndex = 50;
            this.cbRedirectToLastFoundCategory.Text = "RedirectToLastFoundCategory";
            this.cbRedirectToLastFoundCategory.UseVisualStyleBackColor = true;
            this.cbRedirectToLastFoundCategory.CheckedChanged += new EventHandler(this.cbRedirectToFriendlyUrl_CheckedChanged);
            this.cbRedirectToLastFoundCategory.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbRedirectInvalidLetterCase
            // 
            this.cbRedirectInvalidLetterCase.AutoSize = true;
            this.cbRedirectInvalidLetterCase.Checked = true;
            this.cbRedirectInvalidLetterCase.CheckState = CheckState.Checked;
            this.cbRedirectInvalidLetterCase.Location = new Point(8, 150);
            this.cbRedirectInvalidLetterCase.Name = "cbRedirectInvalidLetterCase";
            this.cbRedirectInvalidLetterCase.Size = new Size(148, 17);
            this.cbRedirectInvalidLetterCase.TabIndex = 49;
            this.cbRedirectInvalidLetterCase.Text = "RedirectInvalidLetterCase";
            this.cbRedirectInvalidLetterCase.UseVisualStyleBackColor = true;
            this.cbRedirectInvalidLetterCase.CheckedChanged += new EventHandler(this.cbRedirectToFriendlyUrl_CheckedChanged);
            this.cbRedirectInvalidLetterCase.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbRedirectToPreferredName
            // 
            this.cbRedirectToPreferredName.AutoSize = true;
            this.cbRedirectToPreferredName.Checked = true;
            this.cbRedirectToPreferredName.CheckState = CheckState.Checked;
            this.cbRedirectToPreferredName.Location = new Point(8, 127);
            this.cbRedirectToPreferredName.Name = "cbRedirectToPreferredName";
            this.cbRedirectToPreferredName.Size = new Size(150, 17);
            this.cbRedirectToPreferredName.TabIndex = 48;
            this.cbRedirectToPreferredName.Text = "RedirectToPreferredName";
            this.cbRedirectToPreferredName.UseVisualStyleBackColor = true;
            this.cbRedirectToPreferredName.CheckedChanged += new EventHandler(this.cbRedirectToFriendlyUrl_CheckedChanged);
            this.cbRedirectToPreferredName.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbRedirectMalformedFriendlyURL
            // 
            this.cbRedirectMalformedFriendlyURL.AutoSize = true;
            this.cbRedirectMalformedFriendlyURL.Checked = true;
            this.cbRedirectMalformedFriendlyURL.CheckState = CheckState.Checked;
            this.cbRedirectMalformedFriendlyURL.Location = new Point(8, 104);
            this.cbRedirectMalformedFriendlyURL.Name = "cbRedirectMalformedFriendlyURL";
            this.cbRedirectMalformedFriendlyURL.Size = new Size(173, 17);
            this.cbRedirectMalformedFriendlyURL.TabIndex = 47;
            this.cbRedirectMalformedFriendlyURL.Text = "RedirectMalformedFriendlyURL";
            this.cbRedirectMalformedFriendlyURL.UseVisualStyleBackColor = true;
            this.cbRedirectMalformedFriendlyURL.CheckedChanged += new EventHandler(this.cbRedirectToFriendlyUrl_CheckedChanged);
            this.cbRedirectMalformedFriendlyURL.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // cbRedirectToFriendlyUrl
            // 
            this.cbRedirectToFriendlyUrl.AutoSize = true;
            this.cbRedirectToFriendlyUrl.Checked = true;
            this.cbRedirectToFriendlyUrl.CheckState = CheckState.Checked;
            this.cbRedirectToFriendlyUrl.Location = new Point(8, 81);
            this.cbRedirectToFriendlyUrl.Name = "cbRedirectToFriendlyUrl";
            this.cbRedirectToFriendlyUrl.Size = new Size(301, 17);
            this.cbRedirectToFriendlyUrl.TabIndex = 46;
            this.cbRedirectToFriendlyUrl.Text = "Přesměrovávát prohlížeč ze standardních URL na pěkné.";
            this.cbRedirectToFriendlyUrl.UseVisualStyleBackColor = true;
            this.cbRedirectToFriendlyUrl.CheckedChanged += new EventHandler(this.cbRedirectToFriendlyUrl_CheckedChanged);
            this.cbRedirectToFriendlyUrl.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblRedirectionType
            // 
            this.lblRedirectionType.AutoSize = true;
            this.lblRedirectionType.Location = new Point(5, 231);
            this.lblRedirectionType.Name = "lblRedirectionType";
            this.lblRedirectionType.Size = new Size(112, 13);
            this.lblRedirectionType.TabIndex = 45;
            this.lblRedirectionType.Text = "Způsob přesměrování";
            // 
            // cmbRedirectionToFriendlyUrlHttpStatus
            // 
            this.cmbRedirectionToFriendlyUrlHttpStatus.FormattingEnabled = true;
            this.cmbRedirectionToFriendlyUrlHttpStatus.Items.AddRange(new object[] { "301 Moved Permanently", "302 Found", "307 Temporary Redirect" });
            this.cmbRedirectionToFriendlyUrlHttpStatus.Location = new Point(123, 228);
            this.cmbRedirectionToFriendlyUrlHttpStatus.Name = "cmbRedirectionToFriendlyUrlHttpStatus";
            this.cmbRedirectionToFriendlyUrlHttpStatus.Size = new Size(180, 21);
            this.cmbRedirectionToFriendlyUrlHttpStatus.TabIndex = 44;
            this.cmbRedirectionToFriendlyUrlHttpStatus.TextChanged += new EventHandler(this.GenericValueChanged);
            this.cmbRedirectionToFriendlyUrlHttpStatus.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblHint5
            // 
            this.lblHint5.BackColor = Color.FromArgb(230, 243, 253);
            this.lblHint5.BorderStyle = BorderStyle.FixedSingle;
            this.lblHint5.Location = new Point(3, 3);
            this.lblHint5.Name = "lblHint5";
            this.lblHint5.Padding = new Padding(3);
            this.lblHint5.Size = new Size(692, 69);
            this.lblHint5.TabIndex = 33;
            // 
            // gbDomainRedirection
            // 
            this.gbDomainRedirection.Controls.Add(this.tbTargetDomain);
            this.gbDomainRedirection.Controls.Add(this.rbDomainRedirection3);
            this.gbDomainRedirection.Controls.Add(this.rbDomainRedirection2);
            this.gbDomainRedirection.Controls.Add(this.rbDomainRedirection1);
            this.gbDomainRedirection.Controls.Add(this.rbDomainRedirection0);
            this.gbDomainRedirection.Location = new Point(8, 269);
            this.gbDomainRedirection.Name = "gbDomainRedirection";
            this.gbDomainRedirection.Size = new Size(657, 120);
            this.gbDomainRedirection.TabIndex = 0;
            this.gbDomainRedirection.TabStop = false;
            this.gbDomainRedirection.Text = "Přesměrování domény";
            // 
            // tbTargetDomain
            // 
            this.tbTargetDomain.AllowDrop = true;
            this.tbTargetDomain.CausesValidation = false;
            this.tbTargetDomain.Location = new Point(190, 88);
            this.tbTargetDomain.MaxLength = 4096;
            this.tbTargetDomain.Name = "tbTargetDomain";
            this.tbTargetDomain.Size = new Size(175, 20);
            this.tbTargetDomain.TabIndex = 35;
            this.tbTargetDomain.TextChanged += new EventHandler(this.tbTargetDomain_TextChanged);
            // 
            // rbDomainRedirection3
            // 
            this.rbDomainRedirection3.AutoSize = true;
            this.rbDomainRedirection3.Location = new Point(6, 88);
            this.rbDomainRedirection3.Name = "rbDomainRedirection3";
            this.rbDomainRedirection3.Size = new Size(178, 17);
            this.rbDomainRedirection3.TabIndex = 4;
            this.rbDomainRedirection3.TabStop = true;
            this.rbDomainRedirection3.Text = "Vždy přesměrovávat na doménu";
            this.rbDomainRedirection3.UseVisualStyleBackColor = true;
            this.rbDomainRedirection3.CheckedChanged += new EventHandler(this.rbDomainRedirection_CheckedChanged);
            // 
            // rbDomainRedirection2
            // 
            this.rbDomainRedirection2.AutoSize = true;
            this.rbDomainRedirection2.Location = new Point(6, 65);
            this.rbDomainRedirection2.Name = "rbDomainRedirection2";
            this.rbDomainRedirection2.Size = new Size(302, 17);
            this.rbDomainRedirection2.TabIndex = 3;
            this.rbDomainRedirection2.TabStop = true;
            this.rbDomainRedirection2.Text = "Z domény bez WWW přesměrovávat na doménu s WWW";
            this.rbDomainRedirection2.UseVisualStyleBackColor = true;
            this.rbDomainRedirection2.CheckedChanged += new EventHandler(this.rbDomainRedirection_CheckedChanged);
            // 
            // rbDomainRedirection1
            // 
            this.rbDomainRedirection1.AutoSize = true;
            this.rbDomainRedirection1.Location = new Point(6, 42);
            this.rbDomainRedirection1.Name = "rbDomainRedirection1";
            this.rbDomainRedirection1.Size = new Size(302, 17);
            this.rbDomainRedirection1.TabIndex = 2;
            this.rbDomainRedirection1.TabStop = true;
            this.rbDomainRedirection1.Text = "Z domény s WWW přesměrovávat na doménu bez WWW";
            this.rbDomainRedirection1.UseVisualStyleBackColor = true;
            this.rbDomainRedirection1.CheckedChanged += new EventHandler(this.rbDomainRedirection_CheckedChanged);
            // 
            // rbDomainRedirection0
            // 
            this.rbDomainRedirection0.AutoSize = true;
            this.rbDomainRedirection0.Location = new Point(6, 19);
            this.rbDomainRedirection0.Name = "rbDomainRedirection0";
            this.rbDomainRedirection0.Size = new Size(172, 17);
            this.rbDomainRedirection0.TabIndex = 1;
            this.rbDomainRedirection0.TabStop = true;
            this.rbDomainRedirection0.Text = "Nechávat doménu beze změny";
            this.rbDomainRedirection0.UseVisualStyleBackColor = true;
            this.rbDomainRedirection0.CheckedChanged += new EventHandler(this.rbDomainRedirection_CheckedChanged);
            // 
            // tabActions
            // 
            this.tabActions.Controls.Add(this.lvActions);
            this.tabActions.Controls.Add(this.toolStripActions);
            this.tabActions.Controls.Add(this.pnlActionRulesTop);
            this.tabActions.Location = new Point(4, 22);
            this.tabActions.Name = "tabActions";
            this.tabActions.Padding = new Padding(3);
            this.tabActions.Size = new Size(698, 475);
            this.tabActions.TabIndex = 6;
            this.tabActions.Text = "Akce/stránky";
            this.tabActions.UseVisualStyleBackColor = true;
            // 
            // lvActions
            // 
            this.lvActions.CheckBoxes = true;
            this.lvActions.Columns.AddRange(new ColumnHeader[] {
                this.colRuleName,
                this.colLanguage,
                this.colFriendlyUrl,
                this.colAction,
                this.colParameters});
            this.lvActions.Dock = DockStyle.Fill;
            this.lvActions.DoubleClickToggleCheckBox = false;
            this.lvActions.FullRowSelect = true;
            listViewGroup1.Header = "Standardní akce";
            listViewGroup1.Name = "lvGroupMainActions";
            listViewGroup2.Header = "Stránky";
            listViewGroup2.Name = "lvGroupPages";
            listViewGroup3.Header = "Vlastní pravidla";
            listViewGroup3.Name = "lvGroupCustomRules";
            this.lvActions.Groups.AddRange(new ListViewGroup[] {
                listViewGroup1,
                listViewGroup2,
                listViewGroup3});
            this.lvActions.HideSelection = false;
            listViewItem1.Group = listViewGroup1;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.Group = listViewGroup1;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.Group = listViewGroup1;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.Group = listViewGroup1;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.Group = listViewGroup1;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.Group = listViewGroup1;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.Group = listViewGroup1;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.Group = listViewGroup1;
            listViewItem8.StateImageIndex = 0;
            listViewItem9.Group = listViewGroup1;
            listViewItem9.StateImageIndex = 0;
            this.lvActions.Items.AddRange(new ListViewItem[] {
                listViewItem1,
                listViewItem2,
                listViewItem3,
                listViewItem4,
                listViewItem5,
                listViewItem6,
                listViewItem7,
                listViewItem8,
                listViewItem9});
            this.lvActions.Location = new Point(3, 61);
            this.lvActions.Name = "lvActions";
            this.lvActions.Size = new Size(692, 411);
            this.lvActions.TabIndex = 0;
            this.lvActions.UseCompatibleStateImageBehavior = false;
            this.lvActions.View = View.Details;
            this.lvActions.ItemCheck += new ItemCheckEventHandler(this.lvActions_ItemCheck);
            this.lvActions.ItemChecked += new ItemCheckedEventHandler(this.lvActions_ItemChecked);
            this.lvActions.SelectedIndexChanged += new EventHandler(this.lvActions_SelectedIndexChanged);
            this.lvActions.DoubleClick += new EventHandler(this.lvActions_DoubleClick);
            this.lvActions.KeyDown += new KeyEventHandler(this.lvActions_KeyDown);
            this.lvActions.KeyPress += new KeyPressEventHandler(this.lvActions_KeyPress);
            // 
            // colRuleName
            // 
            this.colRuleName.Text = "Pravidlo";
            this.colRuleName.Width = 193;
            // 
            // colLanguage
            // 
            this.colLanguage.Text = "Jazyk";
            this.colLanguage.Width = 40;
            // 
            // colFriendlyUrl
            // 
            this.colFriendlyUrl.Text = "Pěkná adresa";
            this.colFriendlyUrl.Width = 187;
            // 
            // colAction
            // 
            this.colAction.Text = "Pro akci";
            this.colAction.Width = 120;
            // 
            // colParameters
            // 
            this.colParameters.Text = "Parametry";
            this.colParameters.Width = 121;
            // 
            // toolStripActions
            // 
            this.toolStripActions.Items.AddRange(new ToolStripItem[] {
                this.tsAddNewActionRule,
                this.tsEditActionRule,
                this.tsRemoveRule,
                this.toolStripSeparator1,
                this.toolStripLabel1,
                this.tsBtnLanguage,
                this.toolStripSeparator2,
                this.tsBtnResetActionRules});
            this.toolStripActions.Location = new Point(3, 36);
            this.toolStripActions.Name = "toolStrip1";
            this.toolStripActions.Size = new Size(692, 25);
            this.toolStripActions.TabIndex = 1;
            this.toolStripActions.Text = "toolStrip1";
            // 
            // tsAddNewActionRule
            // 
            this.tsAddNewActionRule.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.friendlyrule_add;
            this.tsAddNewActionRule.ImageTransparentColor = Color.Magenta;
            this.tsAddNewActionRule.Name = "tsAddNewActionRule";
            this.tsAddNewActionRule.Size = new Size(110, 22);
            this.tsAddNewActionRule.Text = "Nové pravidlo...";
            this.tsAddNewActionRule.Click += new EventHandler(this.toolStripButton1_Click);
            // 
            // tsEditActionRule
            // 
            this.tsEditActionRule.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.friendlyrule_edit;
            this.tsEditActionRule.ImageTransparentColor = Color.Magenta;
            this.tsEditActionRule.Name = "tsEditActionRule";
            this.tsEditActionRule.Size = new Size(120, 22);
            this.tsEditActionRule.Text = "Upravit pravidlo...";
            this.tsEditActionRule.Click += new EventHandler(this.toolStripButton3_Click);
            // 
            // tsRemoveRule
            // 
            this.tsRemoveRule.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.friendlyrule_delete;
            this.tsRemoveRule.ImageTransparentColor = Color.Magenta;
            this.tsRemoveRule.Name = "tsRemoveRule";
            this.tsRemoveRule.Size = new Size(85, 22);
            this.tsRemoveRule.Text = "Odstranit...";
            this.tsRemoveRule.Click += new EventHandler(this.tsRemoveRule_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(37, 22);
            this.toolStripLabel1.Text = "Jazyk:";
            // 
            // tsBtnLanguage
            // 
            this.tsBtnLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tsBtnLanguage.Name = "tsBtnLanguage";
            this.tsBtnLanguage.Size = new Size(121, 25);
            this.tsBtnLanguage.ToolTipText = "Jazyk, pro který zobrazit pěknou adresu";
            this.tsBtnLanguage.SelectedIndexChanged += new EventHandler(this.tsBtnLanguage_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // tsBtnResetActionRules
            // 
            this.tsBtnResetActionRules.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.Warning;
            this.tsBtnResetActionRules.ImageTransparentColor = Color.Magenta;
            this.tsBtnResetActionRules.Name = "tsBtnResetActionRules";
            this.tsBtnResetActionRules.Size = new Size(166, 22);
            this.tsBtnResetActionRules.Text = "Obnovit výchozí nastavení";
            this.tsBtnResetActionRules.Click += new EventHandler(this.tsBtnResetActionRules_Click);
            // 
            // pnlActionRulesTop
            // 
            this.pnlActionRulesTop.BackgroundImageAlign = default(global::Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.pnlActionRulesTop.BackgroundImageEnabled = false;
            this.pnlActionRulesTop.ColorGradientEnd = SystemColors.ControlLight;
            this.pnlActionRulesTop.ColorGradientStart = SystemColors.ControlLightLight;
            this.pnlActionRulesTop.Controls.Add(this.chkActionRulesEnabled);
            this.pnlActionRulesTop.Dock = DockStyle.Top;
            this.pnlActionRulesTop.DoubleBufferedEnabled = true;
            this.pnlActionRulesTop.DrawBottomLine = true;
            this.pnlActionRulesTop.DrawGradient = true;
            this.pnlActionRulesTop.DrawLeftLine = true;
            this.pnlActionRulesTop.DrawRightLine = true;
            this.pnlActionRulesTop.DrawTopLine = true;
            this.pnlActionRulesTop.FrameBottomColor = Color.Gray;
            this.pnlActionRulesTop.FrameLeftColor = Color.Gray;
            this.pnlActionRulesTop.FrameRightColor = Color.Gray;
            this.pnlActionRulesTop.FrameTopColor = Color.Gray;
            this.pnlActionRulesTop.GradientAngle = 90F;
            this.pnlActionRulesTop.HorizontalStringAlignment = StringAlignment.Center;
            this.pnlActionRulesTop.Image = null;
            this.pnlActionRulesTop.ImageXPos = 4;
            this.pnlActionRulesTop.ImageYPos = 3;
            this.pnlActionRulesTop.InnerMargin = new Padding(0);
            this.pnlActionRulesTop.Location = new Point(3, 3);
            this.pnlActionRulesTop.Name = "pnlActionRulesTop";
            this.pnlActionRulesTop.Resizable = false;
            this.pnlActionRulesTop.Size = new Size(692, 33);
            this.pnlActionRulesTop.TabIndex = 2;
            this.pnlActionRulesTop.TextMargin = new Padding(0);
            this.pnlActionRulesTop.ThemesEnabled = true;
            this.pnlActionRulesTop.VerticalStringAlignment = StringAlignment.Center;
            // 
            // chkActionRulesEnabled
            // 
            this.chkActionRulesEnabled.AutoSize = true;
            this.chkActionRulesEnabled.Location = new Point(15, 11);
            this.chkActionRulesEnabled.Name = "chkActionRulesEnabled";
            this.chkActionRulesEnabled.Size = new Size(129, 17);
            this.chkActionRulesEnabled.TabIndex = 0;
            this.chkActionRulesEnabled.Text = "Překlad akcí povolen";
            this.chkActionRulesEnabled.UseVisualStyleBackColor = true;
            this.chkActionRulesEnabled.CheckedChanged += new EventHandler(this.chkActionRulesEnabled_CheckedChanged);
            // 
            // cbFriendlyURLEnabled
            // 
            this.cbFriendlyURLEnabled.AutoSize = true;
            this.cbFriendlyURLEnabled.Checked = true;
            this.cbFriendlyURLEnabled.CheckState = CheckState.Checked;
            this.cbFriendlyURLEnabled.Location = new Point(3, 3);
            this.cbFriendlyURLEnabled.Name = "cbFriendlyURLEnabled";
            this.cbFriendlyURLEnabled.Size = new Size(127, 17);
            this.cbFriendlyURLEnabled.TabIndex = 36;
            this.cbFriendlyURLEnabled.Text = "Používat pěkné URL";
            this.cbFriendlyURLEnabled.UseVisualStyleBackColor = true;
            this.cbFriendlyURLEnabled.CheckedChanged += new EventHandler(this.cbFriendlyURLEnabled_CheckedChanged);
            this.cbFriendlyURLEnabled.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            // 
            // lblExampleURLDescription
            // 
            this.lblExampleURLDescription.AutoSize = true;
            this.lblExampleURLDescription.Location = new Point(3, 530);
            this.lblExampleURLDescription.Name = "lblExampleURLDescription";
            this.lblExampleURLDescription.Size = new Size(81, 13);
            this.lblExampleURLDescription.TabIndex = 38;
            this.lblExampleURLDescription.Text = "Ukázka adresy:";
            // 
            // lblExampleURL
            // 
            this.lblExampleURL.BackColor = Color.FromArgb(255, 255, 192);
            this.lblExampleURL.BorderStyle = BorderStyle.FixedSingle;
            this.lblExampleURL.CausesValidation = false;
            this.lblExampleURL.Font = new Font("Courier New", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblExampleURL.ForeColor = Color.Black;
            this.lblExampleURL.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblExampleURL.Location = new Point(3, 543);
            this.lblExampleURL.Name = "lblExampleURL";
            this.lblExampleURL.Size = new Size(696, 31);
            this.lblExampleURL.TabIndex = 39;
            this.lblExampleURL.UseCompatibleTextRendering = true;
            this.lblExampleURL.UseMnemonic = false;
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 1500;
            this.toolTip1.AutoPopDelay = 30000;
            this.toolTip1.InitialDelay = 1500;
            this.toolTip1.ReshowDelay = 300;
            this.toolTip1.UseAnimation = false;
            this.toolTip1.UseFading = false;
            // 
            // toolTip2
            // 
            this.toolTip2.AutomaticDelay = 300;
            this.toolTip2.AutoPopDelay = 5000;
            this.toolTip2.InitialDelay = 300;
            this.toolTip2.ReshowDelay = 60;
            // 
            // pnlFormatAdresy
            // 
            this.pnlFormatAdresy.AutoScroll = true;
            this.pnlFormatAdresy.Controls.Add(this.gbFriendlyFilter);
            this.pnlFormatAdresy.Controls.Add(this.cbActualInLevelsInURL);
            this.pnlFormatAdresy.Controls.Add(this.cbPreferCustomNames);
            this.pnlFormatAdresy.Controls.Add(this.cbLevelsAsDirectories);
            this.pnlFormatAdresy.Controls.Add(this.cbExcludeDefaultSubdivision);
            this.pnlFormatAdresy.Controls.Add(this.cbSubdivisionInURL);
            this.pnlFormatAdresy.Controls.Add(this.cbExcludeDefaultDepartment);
            this.pnlFormatAdresy.Controls.Add(this.cbDepartmentInURL);
            this.pnlFormatAdresy.Controls.Add(this.gbLevelsStructure);
            this.pnlFormatAdresy.Controls.Add(this.cmbFriendlyApplicationDir);
            this.pnlFormatAdresy.Controls.Add(this.lblFriendlyApplicationDir);
            this.pnlFormatAdresy.Dock = DockStyle.Fill;
            this.pnlFormatAdresy.Location = new Point(3, 47);
            this.pnlFormatAdresy.Name = "pnlFormatAdresy";
            this.pnlFormatAdresy.Size = new Size(692, 425);
            this.pnlFormatAdresy.TabIndex = 48;
            // 
            // pnlNameFormat
            // 
            this.pnlNameFormat.AutoScroll = true;
            this.pnlNameFormat.Controls.Add(this.warningPanel);
            this.pnlNameFormat.Controls.Add(this.gbSpecialCharacters);
            this.pnlNameFormat.Controls.Add(this.cbExtensionForProducts);
            this.pnlNameFormat.Controls.Add(this.cbExtensionForLevels);
            this.pnlNameFormat.Controls.Add(this.lblExtension);
            this.pnlNameFormat.Controls.Add(this.tbExtension);
            this.pnlNameFormat.Controls.Add(this.cmbWordSeparator);
            this.pnlNameFormat.Controls.Add(this.lblWordSeparator);
            this.pnlNameFormat.Controls.Add(this.cbRemoveDiacritics);
            this.pnlNameFormat.Controls.Add(this.cbLowercaseAll);
            this.pnlNameFormat.Controls.Add(this.hlpSpecChars);
            this.pnlNameFormat.Dock = DockStyle.Fill;
            this.pnlNameFormat.Location = new Point(0, 0);
            this.pnlNameFormat.Name = "pnlNameFormat";
            this.pnlNameFormat.Size = new Size(698, 475);
            this.pnlNameFormat.TabIndex = 0;
            // 
            // pnlProducts
            // 
            this.pnlProducts.AutoScroll = true;
            this.pnlProducts.Controls.Add(this.cbAppendCatalogueNumberToCustomFriendlyName);
            this.pnlProducts.Controls.Add(this.gbProductIDFormat);
            this.pnlProducts.Dock = DockStyle.Fill;
            this.pnlProducts.Location = new Point(3, 3);
            this.pnlProducts.Name = "pnlProducts";
            this.pnlProducts.Size = new Size(692, 469);
            this.pnlProducts.TabIndex = 36;
            // 
            // pnlLanguages
            // 
            this.pnlLanguages.AutoScroll = true;
            this.pnlLanguages.Controls.Add(this.lblHint4);
            this.pnlLanguages.Controls.Add(this.gbLanguageFormat);
            this.pnlLanguages.Controls.Add(this.cmbLanguageInFriendlyURL);
            this.pnlLanguages.Controls.Add(this.lblLanguageInFriendlyURL);
            this.pnlLanguages.Dock = DockStyle.Fill;
            this.pnlLanguages.Location = new Point(0, 0);
            this.pnlLanguages.Name = "pnlLanguages";
            this.pnlLanguages.Size = new Size(698, 475);
            this.pnlLanguages.TabIndex = 33;
            // 
            // pnlRedirections
            // 
            this.pnlRedirections.AutoScroll = true;
            this.pnlRedirections.Controls.Add(this.gbProtocolRedirection);
            this.pnlRedirections.Controls.Add(this.cbRedirectToPreferredInLevel);
            this.pnlRedirections.Controls.Add(this.cbRedirectToLastFoundCategory);
            this.pnlRedirections.Controls.Add(this.cbRedirectInvalidLetterCase);
            this.pnlRedirections.Controls.Add(this.cbRedirectToPreferredName);
            this.pnlRedirections.Controls.Add(this.cbRedirectMalformedFriendlyURL);
            this.pnlRedirections.Controls.Add(this.cbRedirectToFriendlyUrl);
            this.pnlRedirections.Controls.Add(this.lblRedirectionType);
            this.pnlRedirections.Controls.Add(this.cmbRedirectionToFriendlyUrlHttpStatus);
            this.pnlRedirections.Controls.Add(this.lblHint5);
            this.pnlRedirections.Controls.Add(this.gbDomainRedirection);
            this.pnlRedirections.Dock = DockStyle.Fill;
            this.pnlRedirections.Location = new Point(0, 0);
            this.pnlRedirections.Name = "pnlRedirections";
            this.pnlRedirections.Size = new Size(698, 475);
            this.pnlRedirections.TabIndex = 53;
            // 
            // SeoSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.lblExampleURL);
            this.Controls.Add(this.lblExampleURLDescription);
            this.Controls.Add(this.cbFriendlyURLEnabled);
            this.Controls.Add(this.tabSEO);
            this.Name = "SeoSettings";
            this.Size = new Size(729, 595);
            this.KeyDown += new KeyEventHandler(this.SeoSettings_KeyDown);
            this.tabSEO.ResumeLayout(false);
            this.tabAddressFormat.ResumeLayout(false);
            this.gbFriendlyFilter.ResumeLayout(false);
            this.gbFriendlyFilter.PerformLayout();
            this.gbLevelsStructure.ResumeLayout(false);
            this.gbLevelsStructure.PerformLayout();
            this.tabNameFormat.ResumeLayout(false);
            this.gbSpecialCharacters.ResumeLayout(false);
            this.gbSpecialCharacters.PerformLayout();
            ((ISupportInitialize)(this.hplUntouchedNormalChars)).EndInit();
            ((ISupportInitialize)(this.hlpForbiddenChars)).EndInit();
            ((ISupportInitialize)(this.hlpOtherChars)).EndInit();
            this.gbOtherChars.ResumeLayout(false);
            this.gbOtherChars.PerformLayout();
            this.gbForbiddenChars.ResumeLayout(false);
            this.gbForbiddenChars.PerformLayout();
            ((ISupportInitialize)(this.hlpSpecChars)).EndInit();
            this.tabProducts.ResumeLayout(false);
            this.gbProductIDFormat.ResumeLayout(false);
            this.gbProductIDFormat.PerformLayout();
            this.tabLanguages.ResumeLayout(false);
            this.gbLanguageFormat.ResumeLayout(false);
            this.gbLanguageFormat.PerformLayout();
            this.tabRedirections.ResumeLayout(false);
            this.gbProtocolRedirection.ResumeLayout(false);
            this.gbProtocolRedirection.PerformLayout();
            ((ISupportInitialize)(this.pbLoading)).EndInit();
            ((ISupportInitialize)(this.pbHTTPS)).EndInit();
            this.gbDomainRedirection.ResumeLayout(false);
            this.gbDomainRedirection.PerformLayout();
            this.tabActions.ResumeLayout(false);
            this.tabActions.PerformLayout();
            this.toolStripActions.ResumeLayout(false);
            this.toolStripActions.PerformLayout();
            this.pnlActionRulesTop.ResumeLayout(false);
            this.pnlActionRulesTop.PerformLayout();
            this.pnlFormatAdresy.ResumeLayout(false);
            this.pnlFormatAdresy.PerformLayout();
            this.pnlNameFormat.ResumeLayout(false);
            this.pnlNameFormat.PerformLayout();
            this.pnlProducts.ResumeLayout(false);
            this.pnlProducts.PerformLayout();
            this.pnlLanguages.ResumeLayout(false);
            this.pnlLanguages.PerformLayout();
            this.pnlRedirections.ResumeLayout(false);
            this.pnlRedirections.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
