/*
 * Domain-management tab that loads three lists from the shop's web service in a fixed chain:
 * aliases, then start settings, then redirections. Each request is started in the completion
 * handler of the previous one. Every handler moves itself onto the UI thread, replaces its list
 * (null becomes empty) and rebuilds the list view. Table rows are joined to settings and
 * redirections by a case-insensitive domain match. IsLoading stays true from the start of a load
 * until the last handler succeeds or any step fails; while it is true all buttons are disabled.
 * The edit dialogs restart the whole chain when they report a change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    /// <summary>
    /// Zalozka "Sprava domen": aliasy obchodu ze sluzby CAConnect se stavem ctyr variant (http/https,
    /// s www a bez), startovni nastaveni a presmerovani kazde domeny. Refresh nacte vse znovu;
    /// tlacitka otevrou editaci nastaveni (AliasesDetails) a presmerovani (AliasRedirectionForm)
    /// vybrane domeny.
    /// </summary>
    public partial class AliasesControl : UserControl
    {
        /// <summary>
        /// Relative path that ShopInfo.getWebServiceUrl turns into the full service address on
        /// every call to ServiceUrl.
        /// </summary>
        private const string sCAConnectService = "caconnect/service.asmx";

        /// <summary>
        /// All three lists start empty, so showAliases can run before any data arrives. Each is
        /// replaced wholesale by its completion handler.
        /// </summary>
        private List<ListAliases.AliasStatus> _aliases = new List<ListAliases.AliasStatus>();
        private List<SettingDomain> _settings = new List<SettingDomain>();
        private List<AliasRedirectionSetting> _redirections = new List<AliasRedirectionSetting>();

        private ListView lvAliases;
        private ColumnHeader colDomain;
        private ColumnHeader colHttp;
        private ColumnHeader colHttps;
        private ColumnHeader colHttpWWW;
        private ColumnHeader colHttpsWWW;
        private ColumnHeader colSetting;
        private ColumnHeader colRedirection;
        private FlowLayoutPanel pnlButtons;
        private Button btnRefresh;
        private Button btnSetting;
        private Button btnRedirection;
        private Label lblStatus;

        public AliasesControl()
        {
            InitializeComponent();
            // Localisation runs only when the infrastructure and its language manager exist, so
            // the control can still be constructed without them.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// Je prave rozpracovane nacitani ze sluzby?
        /// </summary>
        public bool IsLoading { get; private set; }

        /// <summary>
        /// Prekresli prvek a nacte aliasy, jejich nastaveni a presmerovani znovu ze serveru.
        /// </summary>
        public override void Refresh()
        {
            // Unlike the base Refresh, every call also starts a new load from the server.
            base.Refresh();
            LoadAliases();
        }

        private string ServiceUrl
        {
            get { return InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl(sCAConnectService); }
        }

        private void LoadAliases()
        {
            // Buttons are disabled and the status is shown before the asynchronous request starts,
            // so no action can begin mid-load.
            IsLoading = true;
            setButtons();
            showStatus(getText("loading", "Načítám domény ze serveru..."), false);

            ListAliases list = new ListAliases();
            list.MainDomain = InstanceInfo.Infrastructure.ShopInfo.Domain;
            // The handler is attached before the request starts, so an early completion is not
            // missed.
            list.OnGetAliasesCompleted += list_OnGetAliasesCompleted;
            list.GetListAsync(ServiceUrl);
            // isConnectOK is checked right after starting. If it is false, the failure is reported
            // at once and no handler is expected.
            if (!list.isConnectOK)
                loadingFailed(list.Error);
        }

        private void list_OnGetAliasesCompleted(object sender, AliasesEventArgs e)
        {
            // The completion may be raised off the UI thread. The handler re-posts itself through
            // BeginInvoke and returns, and the second call runs on the UI thread and passes this
            // check.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<AliasesEventArgs>(list_OnGetAliasesCompleted), sender, e);
                return;
            }
            ListAliases list = (ListAliases)sender;
            if (!e.Result)
            {
                loadingFailed(list.Error);
                return;
            }
            // The settings and redirection columns still show data from the previous load until
            // their own requests complete.
            _aliases = e.List ?? new List<ListAliases.AliasStatus>();
            showAliases();

            // Nastaveni domen se nacte az po aliasech, presmerovani az po nastaveni: ListSettingDomain
            // bere prihlasovaci udaje pro presmerovani z nacteni nastaveni.
            ListSettingDomain settings = new ListSettingDomain();
            // Both handlers go on the same object, because the settings handler issues the
            // redirection request on it.
            settings.OnGetSettingCompleted += settings_OnGetSettingCompleted;
            settings.OnGetRedirectionSettingCompleted += settings_OnGetRedirectionSettingCompleted;
            settings.GetAsyncSettingDomain(ServiceUrl);
            if (!settings.isConnectOK)
                loadingFailed(settings.Error);
        }

        private void settings_OnGetSettingCompleted(object sender, SettingDomainEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<SettingDomainEventArgs>(settings_OnGetSettingCompleted), sender, e);
                return;
            }
            ListSettingDomain settings = (ListSettingDomain)sender;
            if (!e.Result)
            {
                loadingFailed(settings.Error);
                return;
            }
            _settings = e.List ?? new List<SettingDomain>();
            showAliases();
            // Redirections are requested only after settings succeeded. A settings failure stops
            // the chain and leaves the old redirections in place.
            settings.GetAsyncDomainRedirection(ServiceUrl);
            if (!settings.isConnectOK)
                loadingFailed(settings.Error);
        }

        private void settings_OnGetRedirectionSettingCompleted(object sender, AliasRedirectionEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<AliasRedirectionEventArgs>(settings_OnGetRedirectionSettingCompleted), sender, e);
                return;
            }
            if (!e.Result)
            {
                loadingFailed(((ListSettingDomain)sender).Error);
                return;
            }
            _redirections = e.List ?? new List<AliasRedirectionSetting>();
            showAliases();
            // The only place a load ends successfully: buttons are re-enabled and the status is
            // cleared.
            IsLoading = false;
            setButtons();
            showStatus(string.Empty, false);
        }

        /// <summary>
        /// Ends the load on any step's failure and keeps whatever lists were already loaded. With a
        /// null error, only the translated prefix is shown.
        /// </summary>
        private void loadingFailed(Exception error)
        {
            IsLoading = false;
            setButtons();
            showStatus(getText("loadingFailed", "Domény se nepodařilo načíst: ") + (error != null ? error.Message : string.Empty), true);
        }

        private void showStatus(string text, bool isError)
        {
            lblStatus.Text = text;
            lblStatus.ForeColor = isError ? Color.Red : SystemColors.ControlText;
        }

        private void showAliases()
        {
            // Clearing the items drops the selection. The selected domain is remembered here and
            // reselected by name once its row is rebuilt.
            string selected = SelectedDomain;
            lvAliases.BeginUpdate();
            try
            {
                lvAliases.Items.Clear();
                foreach (ListAliases.AliasStatus alias in _aliases)
                {
                    ListViewItem item = new ListViewItem(alias.BareDomainName);
                    item.SubItems.Add(alias.StatusHTTPNoWWW.ToString());
                    item.SubItems.Add(alias.StatusHTTPSNoWWW.ToString());
                    item.SubItems.Add(alias.StatusHTTPWithWWW.ToString());
                    item.SubItems.Add(alias.StatusHTTPSWithWWW.ToString());
                    item.SubItems.Add(describeSetting(findSetting(alias.BareDomainName)));
                    AliasRedirectionSetting redirection = findRedirection(alias.BareDomainName);
                    item.SubItems.Add(RedirectionSettingControl.GetDomainRedirectionDescription(redirection) + "; " +
                        RedirectionSettingControl.GetProtocolRedirectionDescription(redirection));
                    // Each ";;" in the server message becomes ": ". For example, "Error;;timeout"
                    // shows as "Error: timeout".
                    item.ToolTipText = alias.Message != null ? alias.Message.Replace(";;", ": ").Trim() : string.Empty;
                    item.Tag = alias;
                    // A row turns red when none of the four variants is OK.
                    if (!alias.IsAnyOK)
                        item.ForeColor = Color.Red;
                    lvAliases.Items.Add(item);
                    if (alias.BareDomainName == selected)
                        item.Selected = true;
                }
            }
            finally
            {
                lvAliases.EndUpdate();
            }
            setButtons();
        }

        /// <summary>
        /// Joins the non-empty names with ", ". A setting with only the language "English" and
        /// currency "EUR" gives "English, EUR"; a null setting gives an empty string.
        /// </summary>
        private static string describeSetting(SettingDomain setting)
        {
            if (setting == null)
                return string.Empty;
            List<string> parts = new List<string>();
            foreach (string part in new string[] { setting.LanguageName, setting.CurrencyName, setting.CountryName, setting.CategoryName, setting.SkinName, setting.DefaultDeliveryName, setting.DefaultPaymentName })
                if (!string.IsNullOrEmpty(part))
                    parts.Add(part);
            return string.Join(", ", parts.ToArray());
        }

        private SettingDomain findSetting(string bareDomain)
        {
            // Returns the first setting whose domain matches, ignoring case, or null if none does.
            // findRedirection works the same way.
            return _settings.Find(s => string.Compare(s.Domain, bareDomain, true) == 0);
        }

        private AliasRedirectionSetting findRedirection(string bareDomain)
        {
            return _redirections.Find(r => string.Compare(r.Domain, bareDomain, true) == 0);
        }

        private ListAliases.AliasStatus SelectedAlias
        {
            // Null unless exactly one row is selected.
            get { return lvAliases.SelectedItems.Count == 1 ? (ListAliases.AliasStatus)lvAliases.SelectedItems[0].Tag : null; }
        }

        /// <summary>
        /// Hola domena vybraneho radku, jinak null.
        /// </summary>
        private string SelectedDomain
        {
            get { return SelectedAlias != null ? SelectedAlias.BareDomainName : null; }
        }

        private void setButtons()
        {
            btnRefresh.Enabled = !IsLoading;
            // Both edit buttons need a selected row and no running load.
            btnSetting.Enabled = !IsLoading && SelectedAlias != null;
            btnRedirection.Enabled = !IsLoading && SelectedAlias != null;
        }

        /// <summary>
        /// Otevre editaci startovniho nastaveni vybrane domeny; po odeslani nastaveni na server se
        /// seznam nacte znovu.
        /// </summary>
        private void EditSetting()
        {
            ListAliases.AliasStatus alias = SelectedAlias;
            if (alias == null)
                return;
            // A domain without a stored setting gets a new one that holds only its domain name.
            SettingDomain setting = findSetting(alias.BareDomainName) ?? new SettingDomain() { Domain = alias.BareDomainName };
            using (AliasesDetails details = new AliasesDetails(alias.BareDomainName, setting))
            {
                details.ShowDialog(this);
                // Reloads the whole chain only if the dialog reports a change.
                if (details.SettingChanged)
                    LoadAliases();
            }
        }

        /// <summary>
        /// Otevre presmerovani vybrane domeny; varianty, ktere server nehlasi jako funkcni, nejdou
        /// zvolit. Po odeslani na server se seznam nacte znovu.
        /// </summary>
        private void EditRedirection()
        {
            ListAliases.AliasStatus alias = SelectedAlias;
            if (alias == null)
                return;
            AliasRedirectionSetting redirection = findRedirection(alias.BareDomainName) ?? new AliasRedirectionSetting() { Domain = alias.BareDomainName };
            using (AliasRedirectionForm form = new AliasRedirectionForm())
            {
                form.WWWVariantFunctional = alias.StatusHTTPWithWWW == Status.OK || alias.StatusHTTPSWithWWW == Status.OK;
                form.CleanVariantFunctional = alias.StatusHTTPNoWWW == Status.OK || alias.StatusHTTPSNoWWW == Status.OK;
                form.HTTPSFunctional = alias.StatusHTTPSNoWWW == Status.OK || alias.StatusHTTPSWithWWW == Status.OK;
                form.RedirectionSetting = redirection;
                form.ShowDialog(this);
                if (form.SettingChanged)
                    LoadAliases();
            }
        }

        private string getText(string key, string defaultText)
        {
            string text = null;
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                text = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
            // Falls back to the default text when there is no language manager or its string is
            // missing or empty.
            return string.IsNullOrEmpty(text) ? defaultText : text;
        }

        private void lvAliases_SelectedIndexChanged(object sender, EventArgs e)
        {
            setButtons();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadAliases();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            EditSetting();
        }

        private void btnRedirection_Click(object sender, EventArgs e)
        {
            EditRedirection();
        }

        /// <summary>
        /// The list fills the control while the button panel is docked at the bottom; docking in
        /// reverse z-order lays the panel out first. Double-clicking a row opens the settings
        /// editor just like the button. Both edit buttons start disabled until setButtons sees a
        /// selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvAliases = new ListView();
            this.colDomain = new ColumnHeader();
            this.colHttp = new ColumnHeader();
            this.colHttps = new ColumnHeader();
            this.colHttpWWW = new ColumnHeader();
            this.colHttpsWWW = new ColumnHeader();
            this.colSetting = new ColumnHeader();
            this.colRedirection = new ColumnHeader();
            this.pnlButtons = new FlowLayoutPanel();
            this.btnRefresh = new Button();
            this.btnSetting = new Button();
            this.btnRedirection = new Button();
            this.lblStatus = new Label();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvAliases
            // 
            this.lvAliases.Columns.AddRange(new ColumnHeader[] {
            this.colDomain, this.colHttp, this.colHttps, this.colHttpWWW, this.colHttpsWWW, this.colSetting, this.colRedirection});
            this.lvAliases.Dock = DockStyle.Fill;
            this.lvAliases.FullRowSelect = true;
            this.lvAliases.HideSelection = false;
            this.lvAliases.MultiSelect = false;
            this.lvAliases.Name = "lvAliases";
            this.lvAliases.ShowItemToolTips = true;
            this.lvAliases.TabIndex = 0;
            this.lvAliases.View = View.Details;
            this.lvAliases.SelectedIndexChanged += new EventHandler(this.lvAliases_SelectedIndexChanged);
            this.lvAliases.DoubleClick += new EventHandler(this.btnSetting_Click);
            this.colDomain.Text = "Doména";
            this.colDomain.Width = 160;
            this.colHttp.Text = "http://";
            this.colHttp.Width = 70;
            this.colHttps.Text = "https://";
            this.colHttps.Width = 70;
            this.colHttpWWW.Text = "http://www.";
            this.colHttpWWW.Width = 80;
            this.colHttpsWWW.Text = "https://www.";
            this.colHttpsWWW.Width = 80;
            this.colSetting.Text = "Nastavení";
            this.colSetting.Width = 180;
            this.colRedirection.Text = "Přesměrování";
            this.colRedirection.Width = 220;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.Controls.Add(this.btnRefresh);
            this.pnlButtons.Controls.Add(this.btnSetting);
            this.pnlButtons.Controls.Add(this.btnRedirection);
            this.pnlButtons.Controls.Add(this.lblStatus);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Načíst znovu";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.btnSetting.AutoSize = true;
            this.btnSetting.Enabled = false;
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Text = "Nastavení domény...";
            this.btnSetting.Click += new EventHandler(this.btnSetting_Click);
            this.btnRedirection.AutoSize = true;
            this.btnRedirection.Enabled = false;
            this.btnRedirection.Name = "btnRedirection";
            this.btnRedirection.Text = "Přesměrování...";
            this.btnRedirection.Click += new EventHandler(this.btnRedirection_Click);
            this.lblStatus.AutoSize = true;
            this.lblStatus.Margin = new Padding(6, 8, 3, 0);
            this.lblStatus.Name = "lblStatus";
            // 
            // AliasesControl
            // 
            this.Controls.Add(this.lvAliases);
            this.Controls.Add(this.pnlButtons);
            this.Name = "AliasesControl";
            this.Size = new Size(740, 380);
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
