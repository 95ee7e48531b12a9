using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Pravidla pro vyrobky urovne (Rules, vlastnik RulesOwner): ktery priznak vyrobku (ProductFlag) se vyrobkum
	/// urovne nastavi, na jakou hodnotu a zda pravidlo plati. Zmeny se zapisuji do pravidel (ulozi se s urovni) a
	/// hlasi udalosti DataChanged; ReadOnly zmeny nedovoli.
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
			loading = true;
			try
			{
				dgRules.Rows.Clear();
				if (rules == null)
					return;
				for (int i = 0; i < rules.Count; i++)
				{
					ProductSaveRule rule = rules[i];
					string flag = Array.IndexOf(Enum.GetNames(typeof(ProductFlag)), rule.Flag) >= 0 ? rule.Flag : null;
					dgRules.Rows.Add(flag, rule.FlagValue, rule.Active);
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
			btnAddRule.Enabled = !readOnly && rules != null && RulesOwner != null && infrastructure != null;
			btnDeleteRule.Enabled = !readOnly && rules != null && dgRules.SelectedRows.Count > 0;
		}

		private void dgRules_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (loading || readOnly || rules == null || e.RowIndex < 0 || e.RowIndex >= rules.Count)
				return;
			ProductSaveRule rule = rules[e.RowIndex];
			object value = dgRules.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (e.ColumnIndex == colFlag.Index)
				rule.Flag = value as string ?? string.Empty;
			else if (e.ColumnIndex == colFlagValue.Index)
				rule.FlagValue = value is bool && (bool)value;
			else if (e.ColumnIndex == colActive.Index)
				rule.Active = value is bool && (bool)value;
			raiseDataChanged();
		}

		/// <summary>
		/// Nove aktivni pravidlo urovne nastavujici priznak "novinka".
		/// </summary>
		private void btnAddRule_Click(object sender, EventArgs e)
		{
			if (readOnly || rules == null || RulesOwner == null || infrastructure == null)
				return;
			ProductSaveRule rule = new ProductSaveRule(infrastructure.BusinessCore);
			if (!RulesOwner.IsNew)
				rule.IDLevel = RulesOwner.IDLevel;
			rule.Flag = ProductFlag.New.ToString();
			rule.FlagValue = true;
			rule.Active = true;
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
			rules.Remove(dgRules.SelectedRows[0].Index);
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
