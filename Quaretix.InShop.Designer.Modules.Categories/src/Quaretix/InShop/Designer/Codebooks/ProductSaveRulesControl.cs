/*
 * Edits a level's product save rules in a grid whose three columns show the flag name, the value
 * to set and whether the rule is active. The Rules setter rebuilds the rows, skipping rules marked
 * for removal, and shownRules keeps each row's rule so that cell edits reach the right rule. Every
 * edit stamps ChangedOn and raises DataChanged. Adding needs an owner level and infrastructure.
 * Removing deletes a new rule outright but only marks a stored rule as removing and inactive.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Pravidla ukladani vyrobku urovne (Rules, vlastnik RulesOwner): ktery priznak vyrobku (ProductFlag, cilova
	/// vlastnost pravidla) se nastavi, na jakou hodnotu a zda pravidlo plati. Zmeny se zapisuji do pravidel (ulozi
	/// se s urovni; cas zmeny rika serveru obchodu, ze je ma pouzit znovu), odebrane pravidlo se oznaci ke zruseni.
	/// Zmeny hlasi udalost DataChanged; ReadOnly zmeny nedovoli.
	/// </summary>
	public class ProductSaveRulesControl : UserControl
	{
		private readonly ToolStrip toolStrip = new ToolStrip();
		private readonly ToolStripButton btnAddRule = new ToolStripButton();
		private readonly ToolStripButton btnDeleteRule = new ToolStripButton();
		private readonly DataGridView dgRules = new DataGridView();
		private readonly DataGridViewComboBoxColumn colFlag = new DataGridViewComboBoxColumn();
		private readonly DataGridViewCheckBoxColumn colFlagValue = new DataGridViewCheckBoxColumn();
		private readonly DataGridViewCheckBoxColumn colActive = new DataGridViewCheckBoxColumn();
		private DesignerInfrastructure infrastructure;
		private ProductSaveRuleCollection rules;
		private bool readOnly = false;
		private bool loading = false;
		/// <summary>
		/// Pravidla v radcich mrizky (bez pravidel ke zruseni).
		/// </summary>
		private readonly System.Collections.Generic.List<ProductSaveRule> shownRules = new System.Collections.Generic.List<ProductSaveRule>();

		public event EventHandler DataChanged;

		public ProductSaveRulesControl()
		{
			Font = new Font("Tahoma", 8.25f);

			btnAddRule.Name = "btnAddRule";
			btnAddRule.Text = "Přidat pravidlo";
			btnAddRule.Click += btnAddRule_Click;
			btnDeleteRule.Name = "btnDeleteRule";
			btnDeleteRule.Text = "Odebrat pravidlo";
			btnDeleteRule.Click += btnDeleteRule_Click;
			toolStrip.Dock = DockStyle.Top;
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[] { btnAddRule, btnDeleteRule });

			colFlag.Name = "colFlag";
			colFlag.HeaderText = "Příznak";
			colFlag.Width = 220;
			// Flag choices are the ProductFlag names; a rule stores the chosen name as text.
			colFlag.Items.AddRange(Enum.GetNames(typeof(ProductFlag)));
			colFlagValue.Name = "colFlagValue";
			colFlagValue.HeaderText = "Nastavit";
			colActive.Name = "colActive";
			colActive.HeaderText = "Aktivní";
			dgRules.Name = "dgRules";
			dgRules.Dock = DockStyle.Fill;
			dgRules.AllowUserToAddRows = false;
			dgRules.AllowUserToDeleteRows = false;
			dgRules.RowHeadersVisible = false;
			dgRules.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgRules.BackgroundColor = SystemColors.Window;
			dgRules.Columns.AddRange(new DataGridViewColumn[] { colFlag, colFlagValue, colActive });
			dgRules.CellValueChanged += dgRules_CellValueChanged;
			// Commits check box and combo edits at once, so CellValueChanged fires on the click
			// itself, not only when the cell is left.
			dgRules.CurrentCellDirtyStateChanged += (sender, e) => { if (dgRules.IsCurrentCellDirty) dgRules.CommitEdit(DataGridViewDataErrorContexts.Commit); };
			dgRules.SelectionChanged += (sender, e) => updateButtons();

			Controls.Add(dgRules);
			Controls.Add(toolStrip);
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set
			{
				infrastructure = value;
				if (value == null)
					return;
				// A localized text is looked up per control key, and the built-in text stays when
				// none is found.
				btnAddRule.Text = text("btnAddRule", btnAddRule.Text);
				btnDeleteRule.Text = text("btnDeleteRule", btnDeleteRule.Text);
				colFlag.HeaderText = text("colFlag", colFlag.HeaderText);
				colFlagValue.HeaderText = text("colFlagValue", colFlagValue.HeaderText);
				colActive.HeaderText = text("colActive", colActive.HeaderText);
			}
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				readOnly = value;
				// The grid itself becomes read-only too, not just the buttons.
				dgRules.ReadOnly = value;
				updateButtons();
			}
		}

		/// <summary>
		/// Uroven, jejiz pravidla se upravuji.
		/// </summary>
		public Level RulesOwner { get; set; }

		/// <summary>
		/// Upravovana pravidla; nastaveni je zobrazi.
		/// </summary>
		public ProductSaveRuleCollection Rules
		{
			get { return rules; }
			set
			{
				rules = value;
				showRules();
			}
		}

		private string text(string key, string defaultText)
		{
			string result = infrastructure.LanguageManager.GetString(this, key);
			return string.IsNullOrEmpty(result) ? defaultText : result;
		}

		private void showRules()
		{
			// loading suppresses CellValueChanged while rows are added, so rebuilding never
			// changes rules or stamps ChangedOn.
			loading = true;
			try
			{
				dgRules.Rows.Clear();
				shownRules.Clear();
				// With no rules the grid stays empty; updateButtons is skipped in this case.
				if (rules == null)
					return;
				for (int i = 0; i < rules.Count; i++)
				{
					ProductSaveRule rule = rules[i];
					// Rules marked for removal stay in the collection but are not shown.
					if (rule.Removing)
						continue;
					// A TargetProperty that is not a ProductFlag name shows as an empty cell,
					// because a combo cell cannot show a value outside its items.
					string flag = Array.IndexOf(Enum.GetNames(typeof(ProductFlag)), rule.TargetProperty) >= 0 ? rule.TargetProperty : null;
					bool value;
					// TargetValue is shown checked only when it parses as true; any other text
					// shows unchecked.
					dgRules.Rows.Add(flag, bool.TryParse(rule.TargetValue, out value) && value, rule.Active);
					shownRules.Add(rule);
				}
			}
			finally
			{
				loading = false;
			}
			updateButtons();
		}

		private void updateButtons()
		{
			// Adding needs an owner level and infrastructure, because a new rule takes its object
			// ID and business core from them.
			btnAddRule.Enabled = !readOnly && rules != null && RulesOwner != null && infrastructure != null;
			btnDeleteRule.Enabled = !readOnly && rules != null && dgRules.SelectedRows.Count > 0;
		}

		private void dgRules_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Also ignores header cells and any row without a mapped rule.
			if (loading || readOnly || e.RowIndex < 0 || e.RowIndex >= shownRules.Count)
				return;
			ProductSaveRule rule = shownRules[e.RowIndex];
			object value = dgRules.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (e.ColumnIndex == colFlag.Index)
				rule.TargetProperty = value as string ?? string.Empty;
			else if (e.ColumnIndex == colFlagValue.Index)
				rule.TargetValue = (value is bool && (bool)value).ToString();
			else if (e.ColumnIndex == colActive.Index)
				rule.Active = value is bool && (bool)value;
			// Every cell edit refreshes the change time, even if the new value equals the old one.
			rule.ChangedOn = DateTime.Now;
			raiseDataChanged();
		}

		/// <summary>
		/// Nove aktivni pravidlo urovne pro vyrobky nastavujici priznak "novinka".
		/// </summary>
		private void btnAddRule_Click(object sender, EventArgs e)
		{
			if (readOnly || rules == null || RulesOwner == null || infrastructure == null)
				return;
			ProductSaveRule rule = new ProductSaveRule(infrastructure.BusinessCore);
			// A level that is not saved yet has no object ID, so the new rule is left without one
			// here.
			if (!RulesOwner.IsNew)
				rule.IDISObject = RulesOwner.ISObject.IDISObject;
			rule.IDISObjectType = (int)ISObjectTypeEnum.ISObjectTypeProduct;
			rule.TargetProperty = ProductFlag.New.ToString();
			rule.TargetValue = true.ToString();
			rule.Active = true;
			rule.ChangedOn = DateTime.Now;
			// The new rule is appended and not marked removing, so after showRules it is always
			// the last row, which is selected below.
			rules.Add(rule);
			showRules();
			dgRules.ClearSelection();
			dgRules.Rows[dgRules.Rows.Count - 1].Selected = true;
			raiseDataChanged();
		}

		private void btnDeleteRule_Click(object sender, EventArgs e)
		{
			if (readOnly || rules == null || dgRules.SelectedRows.Count == 0)
				return;
			// Only the first selected row is removed; the grid selects whole rows.
			ProductSaveRule rule = shownRules[dgRules.SelectedRows[0].Index];
			// A rule that was never saved is simply dropped from the collection.
			if (rule.IsNew)
				rules.Remove(rule);
			else
			{
				// A saved rule stays in the collection, marked removing and inactive, so saving
				// the level can deal with it; showRules then hides it.
				rule.Removing = true;
				rule.Active = false;
				rule.ChangedOn = DateTime.Now;
			}
			showRules();
			raiseDataChanged();
		}

		private void raiseDataChanged()
		{
			if (DataChanged != null)
				DataChanged(this, EventArgs.Empty);
		}
	}
}
