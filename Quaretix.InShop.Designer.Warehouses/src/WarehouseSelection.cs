/*
 * Lets the user pick one data warehouse from a list supplied by the caller, and optionally add a
 * new one. The constructor tags each warehouse with its list index, fills the list box, and
 * restores the last selection and the show-next-time flag from the Shop.BusinessLayer.Login
 * configuration section. Every text change and selection change runs UpdateButtons, which decides
 * whether OK and Add are enabled. Adding a warehouse appends it to the caller's own list, so after
 * the dialog closes the caller reads SelectedWarehouse, ShowDialogNextTime and DataChanged and
 * finds the new entries in the list it passed in.
 */
using Quaretix.InShop.Designer.Modules;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Warehouses
{
  /// <summary>
  /// Vyber datoveho skladu pri spusteni nebo na prani: seznam skladu z konfigurace, volba, zda dialog priste zobrazit,
  /// a pridani noveho skladu (je-li povoleno, viz WarehouseHelper.AddNewEnabled); novy sklad ma IsNew a jeho databazi
  /// zalozi WarehouseHelper. Tag kazdeho skladu je jeho index v seznamu.
  /// </summary>
  public class WarehouseSelection : Form
  {
    private DesignerInfrastructure infrastructure;
    private List<FullWarehouseInfo> warehouses;
    private bool dataChanged;
    private ListBox lbWarehouses;
    private CheckBox chbShowNextTime;
    private GroupBox gbNew;
    private TextBox tbName;
    private TextBox tbServer;
    private TextBox tbDatabase;
    private TextBox tbServerLogin;
    private TextBox tbServerPassword;
    private TextBox tbUserLogin;
    private TextBox tbUserPassword;
    private Button btnAdd;
    private Button btnOK;
    private Button btnCancel;

    public WarehouseSelection(DesignerInfrastructure infrastructure, List<FullWarehouseInfo> warehouses)
    {
      this.infrastructure = infrastructure;
      this.warehouses = warehouses;
      InitializeComponent();
      // Each Tag equals the item's index, which is also its list box position because items are
      // added in the same order.
      for (int index = 0; index <= warehouses.Count - 1; ++index)
      {
        warehouses[index].Tag = index;
        lbWarehouses.Items.Add(warehouses[index]);
      }
      int selected;
      // A missing, non-numeric or out-of-range stored index falls back to 0; for example, a stored
      // 5 with three warehouses selects the first one.
      if (!int.TryParse(infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "SelectedWarehouse"), out selected) || selected < 0 || selected > warehouses.Count - 1)
        selected = 0;
      // Setting SelectedIndex to 0 on an empty list box would throw, so with no warehouses nothing
      // is selected and OK stays disabled.
      if (warehouses.Count > 0)
        lbWarehouses.SelectedIndex = selected;
      // Any stored value other than "0" leaves the box checked.
      chbShowNextTime.Checked = infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "ShowSelectWarehouseDialogNextTime") != "0";
      gbNew.Enabled = WarehouseHelper.AddNewEnabled;
      UpdateButtons();
    }

    /// <summary>
    /// Lets the caller lock the show-next-time check box while still reading its state.
    /// </summary>
    public bool ShowDialogCheckBoxEnabled
    {
      get { return chbShowNextTime.Enabled; }
      set { chbShowNextTime.Enabled = value; }
    }

    public bool ShowDialogNextTime
    {
      get { return chbShowNextTime.Checked; }
    }

    /// <summary>
    /// Null when nothing is selected.
    /// </summary>
    public FullWarehouseInfo SelectedWarehouse
    {
      get { return (FullWarehouseInfo) lbWarehouses.SelectedItem; }
    }

    /// <summary>
    /// Byl pridan sklad (seznam je treba ulozit).
    /// </summary>
    public bool DataChanged
    {
      get { return dataChanged; }
    }

    private void UpdateButtons()
    {
      // Server login and both passwords are optional; only the name, server, database and user
      // login must be non-blank.
      btnOK.Enabled = lbWarehouses.SelectedItem != null;
      btnAdd.Enabled = tbName.Text.Trim() != string.Empty && tbServer.Text.Trim() != string.Empty && tbDatabase.Text.Trim() != string.Empty && tbUserLogin.Text.Trim() != string.Empty;
    }

    private void lbWarehouses_Format(object sender, ListControlConvertEventArgs e)
    {
      FullWarehouseInfo warehouse = (FullWarehouseInfo) e.ListItem;
      e.Value = string.Format("{0} ({1}, {2})", warehouse.WarehouseName, warehouse.DBServerName, warehouse.DatabaseName);
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
      string name = tbName.Text.Trim();
      // The trimmed name is compared case-insensitively, so "Main" is refused when "MAIN" already
      // exists.
      if (warehouses.Exists(item => string.Compare(item.WarehouseName, name, true) == 0))
      {
        MessageBox.Show(string.Format("Datový sklad s názvem '{0}' již existuje. Zvolte jiný název.", name), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      FullWarehouseInfo warehouse = new FullWarehouseInfo();
      warehouse.WarehouseName = name;
      warehouse.WarehouseDescription = name;
      warehouse.DBServerName = tbServer.Text.Trim();
      warehouse.DatabaseName = tbDatabase.Text.Trim();
      warehouse.ServerLogin = tbServerLogin.Text.Trim();
      // Passwords are taken untrimmed, unlike the other fields, so leading and trailing spaces are
      // kept.
      warehouse.ServerPassword = tbServerPassword.Text;
      warehouse.UserLogin = tbUserLogin.Text.Trim();
      warehouse.UserPassword = tbUserPassword.Text;
      warehouse.ConnectionString = "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%";
      warehouse.IsNew = true;
      // Count is read before Add, so it equals the new item's index and keeps the Tag rule set in
      // the constructor.
      warehouse.Tag = warehouses.Count;
      warehouses.Add(warehouse);
      // Items.Add returns the new index; selecting it fires SelectedIndexChanged, which enables
      // OK.
      lbWarehouses.SelectedIndex = lbWarehouses.Items.Add(warehouse);
      dataChanged = true;
      // Clearing the boxes fires TextChanged, so UpdateButtons disables Add again until new values
      // are typed.
      foreach (Control control in gbNew.Controls)
        if (control is TextBox)
          control.Text = string.Empty;
    }

    private void controls_Changed(object sender, EventArgs e)
    {
      UpdateButtons();
    }

    private TextBox AddEdit(string name, string label, int top, bool password)
    {
      // The label sits 3 px lower to line up with its text box, and every box is wired to
      // UpdateButtons.
      gbNew.Controls.Add(new Label() { Text = label, Location = new Point(10, top + 3), Size = new Size(130, 15) });
      TextBox edit = new TextBox() { Name = name, Location = new Point(145, top), Size = new Size(200, 21), UseSystemPasswordChar = password };
      edit.TextChanged += new EventHandler(controls_Changed);
      gbNew.Controls.Add(edit);
      return edit;
    }

    /// <summary>
    /// Builds the whole layout in code; double-clicking an item acts as OK only while OK is
    /// enabled, and OK and Storno close the dialog through their DialogResult.
    /// </summary>
    private void InitializeComponent()
    {
      lbWarehouses = new ListBox() { Name = "lbWarehouses", Location = new Point(10, 10), Size = new Size(360, 95), FormattingEnabled = true };
      lbWarehouses.Format += new ListControlConvertEventHandler(lbWarehouses_Format);
      lbWarehouses.SelectedIndexChanged += new EventHandler(controls_Changed);
      lbWarehouses.DoubleClick += (sender, e) => { if (btnOK.Enabled) btnOK.PerformClick(); };
      chbShowNextTime = new CheckBox() { Name = "chbShowNextTime", Location = new Point(10, 110), Size = new Size(360, 20), Text = "Zobrazit výběr datového skladu při příštím spuštění" };
      gbNew = new GroupBox() { Name = "gbNew", Location = new Point(10, 135), Size = new Size(360, 215), Text = "Nový datový sklad" };
      tbName = AddEdit("tbName", "Název datového skladu", 20, false);
      tbServer = AddEdit("tbServer", "SQL server", 47, false);
      tbDatabase = AddEdit("tbDatabase", "Databáze", 74, false);
      tbServerLogin = AddEdit("tbServerLogin", "Přihlášení k serveru", 101, false);
      tbServerPassword = AddEdit("tbServerPassword", "Heslo k serveru", 128, true);
      tbUserLogin = AddEdit("tbUserLogin", "Správce obchodu", 155, false);
      tbUserPassword = AddEdit("tbUserPassword", "Heslo správce", 182, true);
      btnAdd = new Button() { Name = "btnAdd", Location = new Point(290, 355), Size = new Size(80, 25), Text = "Přidat" };
      btnAdd.Click += new EventHandler(btnAdd_Click);
      btnOK = new Button() { Name = "btnOK", Location = new Point(205, 390), Size = new Size(80, 25), Text = "OK", DialogResult = DialogResult.OK };
      btnCancel = new Button() { Name = "btnCancel", Location = new Point(290, 390), Size = new Size(80, 25), Text = "Storno", DialogResult = DialogResult.Cancel };
      Controls.AddRange(new Control[] { lbWarehouses, chbShowNextTime, gbNew, btnAdd, btnOK, btnCancel });
      AcceptButton = btnOK;
      CancelButton = btnCancel;
      ClientSize = new Size(380, 425);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = "Výběr datového skladu";
    }
  }
}
