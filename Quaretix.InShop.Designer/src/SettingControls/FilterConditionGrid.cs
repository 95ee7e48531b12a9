/*
 * Builds a WinForms editor for the flat list of select conditions in one filter level, showing
 * each condition as a row of controls in a five-column table panel, followed by one blank row
 * whose constraint combo starts a new condition. Each FilterConditionRow owns its combos,
 * parameter selector, options control, value editor envelope and delete button, writes user edits
 * straight into its SelectCondition and the parent level's SelectConditions list, and reports back
 * through events. The grid reacts to those events: a filled blank row makes it append another
 * blank row, a replaced value editor is swapped into the value column, and a deletion rebuilds
 * every row from RootLevel. Every change surfaces as OnFilterChanged. InititalizeConditions has to
 * run first, because each row reads the constraints, the infrastructure and the root level it
 * provides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.UserFilters;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.SettingControls
{
	/// <summary>
	/// Filter condition rows grid with delete button
	/// </summary>
	public class FilterConditionGrid : Control
	{
		/// <summary>
		/// Hosts the controls of every row; because rows are added in order, a row's position in
		/// Rows equals its table row index, which positional lookups rely on.
		/// </summary>
		private DBTableLayoutPanel tableLayoutPanel;
		private MKToolTip toolTip1;

		/// <summary>
		/// Column positions in the table; the constraint combo and the parameter selector share
		/// column 0, and the row keeps only one of them visible.
		/// </summary>
		private const int DELETE_COLUMN = 4;
		private const int VALUE_COLUMN = 3;
		private const int OPERATOR_COLUMN = 2;
		private const int OPTIONS_COLUMN = 1;
		private const int CONSTRAINT_COLUMN = 0;

		/// <summary>
		/// Stays null until InititalizeConditions runs; getText then returns raw keys.
		/// </summary>
		private DesignerInfrastructure infrastructure;

		/// <summary>
		/// Raised after each full rebuild and whenever a row reports a data change.
		/// </summary>
		public event EventHandler OnFilterChanged;

		#region [Painting: variables, properties]

		/// <summary>
		/// Pixel height applied to every row; setting ItemHeight reapplies it to all existing row
		/// styles.
		/// </summary>
		private int itemHeight = 24;
		public int ItemHeight
		{
			get
			{
				return itemHeight;
			}
			set
			{
				itemHeight = value;
				UpdateRowStyles();
			}
		}

		/// <summary>
		/// Full list of constraints handed to each new row, which filters it by the root level's
		/// logical operator.
		/// </summary>
		public List<Constraint> Constraints { get; set; }

		/// <summary>
		/// The color setters invalidate the control only when the value really changes, so
		/// assigning the same color again causes no repaint.
		/// </summary>
		private Color oddBackColor = SystemColors.ControlLight;
		public Color OddBackColor
		{
			get
			{
				return oddBackColor;
			}
			set
			{
				if (oddBackColor != value)
				{
					oddBackColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// A lighter shade of the odd-row color, so neighbouring rows alternate.
		/// </summary>
		private Color evenBackColor = ControlPaint.LightLight(SystemColors.ControlLight);
		public Color EvenBackColor
		{
			get
			{
				return evenBackColor;
			}
			set
			{
				if (evenBackColor != value)
				{
					evenBackColor = value;
					this.Invalidate();
				}
			}
		}

		private Color gridColor = SystemColors.ControlDarkDark;
		public Color GridColor
		{
			get
			{
				return gridColor;
			}
			set
			{
				if (gridColor != value)
				{
					gridColor = value;
					this.Invalidate();
				}
			}
		}

		private Color focusedColor = SystemColors.Info;
		public Color FocusedColor
		{
			get
			{
				return focusedColor;
			}
			set
			{
				if (focusedColor != value)
				{
					focusedColor = value;
					this.Invalidate();
				}
			}
		}

		#endregion [Painting: variables, properties]

		public FilterConditionGrid()
		{
			this.BackColor = SystemColors.Window;
			// Painting everything in WM_PAINT with double buffering reduces flicker when rows are
			// rebuilt.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			tableLayoutPanel = new DBTableLayoutPanel();
			toolTip1 = new MKToolTip();
			tableLayoutPanel.Dock = DockStyle.Fill;
			// Four fixed-width columns (250, 100, 150 and 250 pixels) for constraint, options,
			// operator and value, plus an auto-sized column that fits the 24-pixel delete button.
			tableLayoutPanel.ColumnCount = 5;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize, 24));
			// Lets the panel scroll once the rows are taller than the control.
			tableLayoutPanel.AutoScroll = true;
			tableLayoutPanel.CellPaint += new TableLayoutCellPaintEventHandler(tableLayoutPanel_CellPaint);
			Controls.Add(tableLayoutPanel);

			// Starts empty; RefreshGrid fills it.
			Rows = new List<FilterConditionRow>();
		}

		private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
		{
		}

		/// <summary>
		/// Updates rows styles (sizes)
		/// </summary>
		private void UpdateRowStyles()
		{
			// Makes RowCount and the panel height match Rows and forces every row style to the
			// absolute item height, e.g. four rows at 24 pixels give a 96-pixel panel; the finally
			// block resumes layout even if a step throws.
			SuspendLayout();
			try
			{
				tableLayoutPanel.RowCount = Rows.Count;
				this.tableLayoutPanel.Height = itemHeight * Rows.Count;
				foreach (RowStyle r in tableLayoutPanel.RowStyles)
				{
					r.SizeType = SizeType.Absolute;
					r.Height = itemHeight;
				}
			}
			finally
			{
				ResumeLayout();
			}
		}

		/// <summary>
		/// Deletes all rows
		/// </summary>
		public void DeleteItems()
		{
			// Removes the controls and zeroes the row count; the Rows list and RowStyles stay as
			// they are until the next RefreshGrid clears them.
			tableLayoutPanel.Controls.Clear();
			tableLayoutPanel.RowCount = 0;
			tableLayoutPanel.Height = 0;
		}

		/// <summary>
		/// Filter condition rows from grid
		/// </summary>
		public List<FilterConditionRow> Rows { get; private set; }

		/// <summary>
		/// Initializes filter conditions
		/// </summary>
		/// <param name="rootFilter">Root filter level</param>
		/// <param name="infrastructure">Designer infrastructure</param>
		/// <param name="constraints">List of possible constraints</param>
		public void InititalizeConditions(FilterLevel rootFilter, DesignerInfrastructure infrastructure, List<Constraint> constraints)
		{
			// The infrastructure and the constraints are stored before RefreshGrid because every
			// row built there receives them.
			this.infrastructure = infrastructure;
			Constraints = constraints;
			RootLevel = rootFilter;
			RefreshGrid();
		}

		/// <summary>
		/// Rebuilds from scratch: one row per existing condition at indices 0 to n-1, then a blank
		/// row at index n, so three conditions give four table rows; it ends by raising
		/// OnFilterChanged.
		/// </summary>
		private void RefreshGrid()
		{
			tableLayoutPanel.Controls.Clear();
			tableLayoutPanel.RowStyles.Clear();
			Rows.Clear();

			for (int i = 0; i < RootLevel.SelectConditions.Count; i++)
			{
				AddNewFilterConditionRow(RootLevel.SelectConditions[i], i, RootLevel);
			}

			// The null condition marks the trailing blank row, whose operator, value and delete
			// controls start hidden.
			AddNewFilterConditionRow(null, RootLevel.SelectConditions.Count, RootLevel);
			UpdateRowStyles();
			InvokeFilterChanged();
		}

		private void InvokeFilterChanged()
		{
			// The delegate is null while nothing is subscribed, so it is checked before being
			// called.
			if (OnFilterChanged != null)
				OnFilterChanged(this, EventArgs.Empty);
		}

		public FilterLevel RootLevel { get; set; }

		/// <summary>
		/// Looks up the key with the "FilterConditionGrid." prefix in the language manager; without
		/// a manager the bare key itself is shown as the text.
		/// </summary>
		private string getText(string key)
		{
			if (infrastructure != null && infrastructure.LanguageManager != null)
			{
				string text = infrastructure.LanguageManager.GetString("FilterConditionGrid." + key);
				return text;
			}
			else
				return key;
		}

		/// <summary>
		/// Adds new filter condition row
		/// </summary>
		/// <param name="condition">Filter condition</param>
		/// <param name="rowIndex">Row index</param>
		/// <param name="rootLevel">Root filter level</param>
		private void AddNewFilterConditionRow(SelectCondition condition, int rowIndex, FilterLevel rootLevel)
		{
			// Builds the row and subscribes to its events before placing its controls; rowIndex
			// has to equal the row's future index in Rows so that positional lookups later find
			// the right cell.
			FilterConditionRow row = new FilterConditionRow(condition, this.Constraints, infrastructure, rootLevel);
			row.OnFillEmptyRow += new EventHandler(row_OnFillEmptyRow);
			row.OnChangeValueComponent += new EventHandler(row_OnChangeValueComponent);
			row.OnDeleteCondition += new EventHandler(row_OnDeleteCondition);
			row.RefreshData += new EventHandler(row_RefreshData);

			tableLayoutPanel.Controls.Add(row.Constraints, CONSTRAINT_COLUMN, rowIndex);
			// Shares the constraint cell; the row toggles which of the two controls is visible.
			tableLayoutPanel.Controls.Add(row.ParameterSelector, CONSTRAINT_COLUMN, rowIndex);
			if (row.ConstraintOptionsControl != null)
			{
				tableLayoutPanel.Controls.Add(row.ConstraintOptionsControl, OPTIONS_COLUMN , rowIndex);
				// Docking fills the fixed-width options column.
				row.ConstraintOptionsControl.Dock = DockStyle.Fill;
				// Keeps the options button's tooltip current when the options control changes it.
				row.ConstraintOptionsControl.TooltipChanged += ConstraintOptionsControl_TooltipChanged;
			}
			string constraintTooltip = this.getText("Constraints.ToolTip");
			toolTip1.SetToolTip(row.Constraints, constraintTooltip);
			toolTip1.SetToolTip(row.ParameterSelector, getText("ParameterSelector.ToolTip"));
			row.Constraints.Dock = DockStyle.Fill;
			row.ParameterSelector.Dock = DockStyle.Fill;

			tableLayoutPanel.Controls.Add(row.SearchOperators, OPERATOR_COLUMN, rowIndex);
			toolTip1.SetToolTip(row.SearchOperators, getText("SearchOperators.ToolTip"));

			// The envelope's control goes in the value column, while the tooltip goes on the inner
			// control when the envelope exposes one.
			tableLayoutPanel.Controls.Add(row.ValueComponent.Control as Control, VALUE_COLUMN, rowIndex);
			string valueToolTip = getText("ValueComponent.ToolTip");
			if (row.ValueComponent.Control.Control != null)
				toolTip1.SetToolTip(row.ValueComponent.Control.Control, valueToolTip);

			if (row.ConstraintOptionsControl != null && row.ConstraintOptionsControl.Button != null)
				toolTip1.SetToolTip(row.ConstraintOptionsControl.Button, row.ConstraintOptionsControl.ButtonTooltip);

			tableLayoutPanel.Controls.Add(row.btnDelete, DELETE_COLUMN, rowIndex);
			toolTip1.SetToolTip(row.btnDelete, getText("btnDelete.ToolTip"));
			Rows.Add(row);
			// Each row gets an absolute-height style here; UpdateRowStyles later brings all styles
			// back to itemHeight.
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));
		}

		/// <summary>
		/// Reapplies the options button's tooltip from the options control that raised the event.
		/// </summary>
		private void ConstraintOptionsControl_TooltipChanged(object sender, EventArgs e)
		{
			toolTip1.SetToolTip((sender as ConstraintOptionsControl).Button, (sender as ConstraintOptionsControl).ButtonTooltip);
		}

		/// <summary>
		/// Any data change inside a row is reported to the grid's subscribers.
		/// </summary>
		private void row_RefreshData(object sender, EventArgs e)
		{
			InvokeFilterChanged();
		}

		/// <summary>
		/// The row has already removed its condition from its parent level, so rebuilding from
		/// RootLevel drops the row and renumbers the rest.
		/// </summary>
		private void row_OnDeleteCondition(object sender, EventArgs e)
		{
			RefreshGrid();
		}

		/// <summary>
		/// The blank row has just become a real condition, so a new blank row is appended at the
		/// end; the row itself raises RefreshData afterwards, so no OnFilterChanged is needed here.
		/// </summary>
		private void row_OnFillEmptyRow(object sender, EventArgs e)
		{
			AddNewFilterConditionRow(null, Rows.Count, RootLevel);
			UpdateRowStyles();
		}

		/// <summary>
		/// The row has replaced its value envelope, so the old control at the row's index in the
		/// value column is taken out and the new one is placed in the same cell.
		/// </summary>
		private void row_OnChangeValueComponent(object sender, EventArgs e)
		{
			FilterConditionRow row = sender as FilterConditionRow;
			if (row != null)
			{
				int index = Rows.IndexOf(row);
				Control ctrl = tableLayoutPanel.GetControlFromPosition(VALUE_COLUMN, index);
				tableLayoutPanel.Controls.Remove(ctrl);
				tableLayoutPanel.Controls.Add(row.ValueComponent.Control as Control, VALUE_COLUMN, index);
				if (row.ValueComponent.Control.Control != null)
					toolTip1.SetToolTip(row.ValueComponent.Control.Control, getText("ValueComponent.ToolTip"));
			}
			InvokeFilterChanged();
		}

		/// <summary>
		/// Finds the clicked button's table row, maps it to the Rows entry with the same index,
		/// removes that condition from RootLevel and rebuilds through InititalizeConditions.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			Button btnDelete = sender as Button;
			if (btnDelete != null)
			{
				TableLayoutPanelCellPosition pos = tableLayoutPanel.GetCellPosition(btnDelete as Control);
				FilterConditionRow row = Rows[pos.Row];
				RootLevel.SelectConditions.Remove(row.Condition);
				Rows.Remove(row);
				InititalizeConditions(RootLevel, infrastructure, Constraints);
			}
		}
	}

	/// <summary>
	/// Filter condition row
	/// </summary>
	public class FilterConditionRow
	{
		/// <summary>
		/// Created in the constructor for every row, blank ones included; for a blank row its
		/// condition is set later by updateConstraintOptionsControl.
		/// </summary>
		private ConstraintOptionsControl constraintOptionsControl = null;

		/// <summary>
		/// Filter condition
		/// </summary>
		public SelectCondition Condition { get; private set; }

		/// <summary>
		/// Delete row button
		/// </summary>
		public Button btnDelete { get; set; }

		/// <summary>
		/// Suffix text 
		/// </summary>
		public Label lblSuffix { get; set; }

		/// <summary>
		/// Holds the usable constraints; its selection drives Constraints_SelectedIndexChanged,
		/// which either creates the row's condition or changes its constraint.
		/// </summary>
		private ComboBox constraints = null;
		/// <summary>
		/// Constraints combo box
		/// </summary>
		public ComboBox Constraints
		{
			get
			{
				return constraints;
			}
		}

		/// <summary>
		/// Control for constraints options
		/// </summary>
		public ConstraintOptionsControl ConstraintOptionsControl
		{
			get
			{
				return constraintOptionsControl;
			}
		}

		/// <summary>
		/// Search operator combo box
		/// </summary>
		public ComboBox SearchOperators { get; private set; }

		/// <summary>
		/// Property panel for parameter constraint
		/// </summary>
		public ParameterControl ParameterSelector { get; private set; }

		/// <summary>
		/// Value component with conditions
		/// </summary>
		public ConditionSettingEnvelope ValueComponent { get; private set; }

		/// <summary>
		/// Occurs when user switches operator from "no value" operator to operator with value
		/// </summary>
		public event EventHandler OnChangeValueComponent;

		/// <summary>
		/// Occurs when user selects another possible value and row with empty filter should be acined
		/// </summary>
		public event EventHandler OnFillEmptyRow;

		/// <summary>
		/// Occurs when user changes any property
		/// </summary>
		public event EventHandler RefreshData;

		/// <summary>
		/// Occurs when condition is deleted
		/// </summary>
		public event EventHandler OnDeleteCondition;

		/// <summary>
		/// Compares names case-insensitively and returns the first match, or null when no
		/// constraint has that name, e.g. "Price" matches "price".
		/// </summary>
		private Constraint GetConstraintFromList(string ConstraintName, List<Constraint> constraintsList)
		{
			ConstraintName = ConstraintName.ToLower();
			foreach (Constraint constraint in constraintsList)
			{
				if (constraint.ConstraintName.ToLower() == ConstraintName)
					return constraint;
			}
			return null;
		}

		/// <summary>
		/// Parent filter level
		/// </summary>
		public FilterLevel ParentLevel { get; private set; }

		/// <summary>
		/// Removes the condition from the parent level before raising OnDeleteCondition, because
		/// the grid rebuilds its rows from that list.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			Button btn = sender as Button;
			if (btn != null)
			{
				ParentLevel.SelectConditions.Remove(Condition);

				if (OnDeleteCondition != null)
					OnDeleteCondition(this, EventArgs.Empty);
			}
			if (RefreshData != null)
				RefreshData(this, EventArgs.Empty);
		}

		private DesignerInfrastructure infrastructure = null;

		/// <summary>
		/// Builds the controls in a fixed order: parameter selector, constraint combo, options
		/// control, operator combo, value envelope, then delete button; with a null condition the
		/// row is the blank row and only the constraint combo shows.
		/// </summary>
		public FilterConditionRow(SelectCondition condition, List<Constraint> constraintsList, DesignerInfrastructure infrastructure, FilterLevel rootLevel)
		{
			this.Condition = condition;
			this.ParentLevel = rootLevel;
			this.infrastructure = infrastructure;
			this.ParameterSelector = new ParameterControl();
			this.ParameterSelector.Infrastructure = this.infrastructure;
			this.ParameterSelector.Visible = false;
			this.ParameterSelector.OnPropertyChanged += new EventHandler(ParameterSelector_OnPropertyChanged);

			constraints = new ComboBox();
			constraints.FormattingEnabled = true;
			constraints.Format += new ListControlConvertEventHandler(Constraints_Format);
			constraints.Items.AddRange(getUsableConstraints(constraintsList, rootLevel).ToArray());
			// Because this handler is attached before the preselection below, that preselection
			// already runs it; with an existing condition the names match, so it only resets the
			// selector for parameter constraints, which the block further down restores.
			constraints.SelectedIndexChanged += new EventHandler(Constraints_SelectedIndexChanged);
			if (condition != null)
				constraints.SelectedItem = GetConstraintFromList(condition.Constraint.ConstraintName, constraintsList);
			// A drop-down list lets the user pick only listed constraints, not type text.
			constraints.DropDownStyle = ComboBoxStyle.DropDownList;

			constraintOptionsControl = null;
			createConstraintOptionsControl(condition, infrastructure);

			this.SearchOperators = new ComboBox();
			this.SearchOperators.FormattingEnabled = true;
			this.SearchOperators.Format += new ListControlConvertEventHandler(SearchOperators_Format);
			List<EnumSearchOperator> serchOperators;
			// For an existing condition the offered operators come from FilterManager using the
			// configured definition, and the combo is hidden for operatorless conditions.
			if (condition != null)
			{

				var definition = infrastructure.BusinessCore.Config.GetConstraint(condition.Constraint.ConstraintName);
				serchOperators = FilterManager.GetSearchOperators(condition.Constraint, definition);
				this.SearchOperators.Visible = true;
				foreach (var soperator in serchOperators)
					this.SearchOperators.Items.Add(soperator);
				this.SearchOperators.SelectedItem = condition.SearchOperator;
				if (condition.SearchOperator == EnumSearchOperator.Operatorless)
					this.SearchOperators.Visible = false;
				// Parameter constraints show the parameter selector in place of the combo, and it
				// is given the stored property UID when there is one.
				if (condition.Constraint.IsParamSearch())
				{
					constraints.Visible = false;
					ParameterSelector.Visible = true;
					if(!String.IsNullOrEmpty(condition.PropertyUID))
						ParameterSelector.PropertyUID = condition.PropertyUID;
				}
			}
			else
			{
				serchOperators = new List<EnumSearchOperator>();
				this.SearchOperators.Visible = false;
			}
			// Attached only after the initial selection, so loading the stored operator does not
			// run the change logic.
			this.SearchOperators.SelectedIndexChanged += new EventHandler(SearchOperators_SelectedIndexChanged);
			this.SearchOperators.DropDownStyle = ComboBoxStyle.DropDownList;

			// A blank row has no constraint yet, so its envelope gets no value type and an empty
			// type spec.
			Type valueType = null; string typeSpec = string.Empty;
			if (this.Condition != null)
			{
				valueType = Condition.Constraint.getTypeForOperator(Condition.SearchOperator);
				typeSpec = condition.Constraint.TypeSpec;
			}
			ValueComponent = new ConditionSettingEnvelope(
				this.Condition == null ? null : this.Condition.Constraint,
				valueType, typeSpec, infrastructure);
			if (this.Condition != null)
				ValueComponent.Control.Value = condition.Value;
			// Edits in the value editor flow back into the condition through
			// Control_OnDataChanged.
			ValueComponent.Control.OnDataChanged += new EventHandler(Control_OnDataChanged);
			(ValueComponent.Control as Control).Visible = this.Condition != null;

			btnDelete = new Button();
			// Only real conditions can be deleted; the blank row's button appears once a
			// constraint is picked.
			btnDelete.Visible = condition != null;
			btnDelete.Image = Properties.Resources.Delete;
			btnDelete.Width = 24;
			btnDelete.Height = 24;
			btnDelete.Click += new EventHandler(btnDelete_Click);
			// Pushes the condition's constraint, operator and value into the controls once they
			// all exist.
			UpdateControls();
            if (Condition != null)
            {
                // The value suffix is the localized short text for the current operator;
                // SearchOperators_SelectedIndexChanged refreshes it with the same key.
                var searchOperatorSuffix = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperatorSuffix." + Condition.SearchOperator.ToString());
                ValueComponent.Suffix = searchOperatorSuffix;
            }
        }

		/// <summary>
		/// Hands the condition and its constraint's additional constraints to the options control;
		/// a blank row gets null for both.
		/// </summary>
		private void createConstraintOptionsControl(SelectCondition condition, DesignerInfrastructure infrastructure)
		{
			constraintOptionsControl = new ConstraintOptionsControl();
			constraintOptionsControl.Infrastructure = infrastructure;
			constraintOptionsControl.Condition = condition;
			if (condition != null)
				constraintOptionsControl.AdditionalConstraints = condition.Constraint.AdditionalConstraints;
			else
				constraintOptionsControl.AdditionalConstraints = null;
			constraintOptionsControl.OnDataChanged += new EventHandler<SelectConditionChangedEventArgs>(ConstraintOptionsControl_OnDataChanged);
		}

		/// <summary>
		/// Needs a non-null condition, since it reads the condition's constraint.
		/// </summary>
		private void updateConstraintOptionsControl(SelectCondition condition)
		{
			constraintOptionsControl.Condition = condition;
			constraintOptionsControl.AdditionalConstraints = condition.Constraint.AdditionalConstraints;
		}

		/// <summary>
		/// Finds the additional condition with the reported name, ignoring case, or creates it, and
		/// stores the reported operator and value on it; an empty name skips the update but
		/// RefreshData is still raised.
		/// </summary>
		private void ConstraintOptionsControl_OnDataChanged(object sender, SelectConditionChangedEventArgs e)
		{
			if (!String.IsNullOrEmpty(e.ConstraintName))
			{
				if (Condition.AdditionalConditions == null)
					Condition.AdditionalConditions = new List<SelectCondition>();

				var addCondition = Condition.AdditionalConditions.Find(item => String.Compare(item.Constraint.ConstraintName, e.ConstraintName, true) == 0);
				if (addCondition == null)
				{
					addCondition = new SelectCondition();
					addCondition.Constraint = new Constraint();
					addCondition.Constraint.ConstraintName = e.ConstraintName;
					var constraintDef = infrastructure.BusinessCore.Config.GetConstraint(e.ConstraintName);
					// The data type comes from the configured definition's constraint type, and
					// null is passed when no definition is found.
					addCondition.Constraint.DataType = Constraint.GetConstraintType(constraintDef?.ConstraintType);
					Condition.AdditionalConditions.Add(addCondition);
				}
				addCondition.SearchOperator = e.Operator;
				addCondition.Value = e.Value;
			}

			// The options event arguments are forwarded as they are.
			RefreshData?.Invoke(this, e);
		}

		/// <summary>
		/// Copies the list so the caller's list is never changed; under any logical operator other
		/// than And, parameter constraints are removed, walking backwards so RemoveAt does not
		/// shift unvisited items, e.g. [A, P1, B, P2] under Or becomes [A, B].
		/// </summary>
		private static List<Constraint> getUsableConstraints(List<Constraint> allConstraints, FilterLevel rootLevel)
		{
			List<Constraint> constraints = new List<Constraint>();
			constraints.AddRange(allConstraints);
			if (rootLevel.LogicalOperator != EnumLogicalOperator.And)
			{
				for (int i = constraints.Count - 1; i >= 0; i--)
				{
					if (constraints[i].IsParamSearch())
						constraints.RemoveAt(i);
				}
			}
			return constraints;
		}

		/// <summary>
		/// Clearing the selected property turns the row back into the constraint combo and clears
		/// the stored property UID.
		/// </summary>
		private void ParameterSelector_OnPropertyChanged(object sender, EventArgs e)
		{
			if (ParameterSelector.SelectedProperty == null)
			{
				ParameterSelector.Visible = false;
				constraints.Visible = true;
				Condition.PropertyUID = null;
			}
			else
				Condition.PropertyUID = ParameterSelector.PropertyUID;
			if (RefreshData != null)
				RefreshData(this, EventArgs.Empty);
		}

		/// <summary>
		/// Shows each operator by its friendly name from FilterManager instead of the enum name.
		/// </summary>
		private void SearchOperators_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.ListItem != null && e.ListItem is EnumSearchOperator)
				e.Value = FilterManager.GetSearchOperatorFriendlyName((EnumSearchOperator)e.ListItem, infrastructure);
		}

		/// <summary>
		/// Copies the editor's value into the condition only when the two differ; the blank row has
		/// no condition, so only the event is raised.
		/// </summary>
		private void Control_OnDataChanged(object sender, EventArgs e)
		{
			if (Condition != null)
			{
				if (Condition.Value != ValueComponent.Control.Value)
					Condition.Value = ValueComponent.Control.Value;
			}
			if (RefreshData != null)
				RefreshData(this, EventArgs.Empty);
		}

		/// <summary>
		/// A new operator is written to the condition, the value editor is rebuilt if the operator
		/// needs another value type, and the value is pushed back into the editor.
		/// </summary>
		private void SearchOperators_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SearchOperators.SelectedItem != null)
			{
				EnumSearchOperator op = (EnumSearchOperator)SearchOperators.SelectedItem;
				if (Condition.SearchOperator != op)
				{
					Condition.SearchOperator = op;
					UpdateValueControl();
					ValueComponent.Control.Value = Condition.Value;
				}
			}
			if (RefreshData != null)
				RefreshData(this, EventArgs.Empty);
            if (Condition != null)
            {
                var searchOperatorSuffix = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.ShortSearchOperatorSuffix." + Condition.SearchOperator.ToString());
                ValueComponent.Suffix = searchOperatorSuffix;
            }
        }

		/// <summary>
		/// Keeps the current envelope when the constraint name and the value type for the operator
		/// are unchanged; otherwise builds a new envelope, keeps the value if it is null or already
		/// of the new type, else replaces it with the type's default, and raises
		/// OnChangeValueComponent so the grid swaps the control.
		/// </summary>
		private void UpdateValueControl()
		{
			if (Condition != null)
			{
				System.Type valType = Condition.Constraint.getTypeForOperator(Condition.SearchOperator);
				System.Collections.Generic.List<object> possibleValues = Condition.Constraint.PossibleValues;
				if (ValueComponent.Constraint != null && (Condition.Constraint.ConstraintName == ValueComponent.Constraint.ConstraintName && ValueComponent.DataType == valType))
				{
					ValueComponent.Control.Value = Condition.Value; // nechci menit parametry kontrolu, uz je nastaveny
				}
				else
				{
					ValueComponent = new ConditionSettingEnvelope(Condition.Constraint,
						valType, Condition.Constraint.TypeSpec, infrastructure);
					ValueComponent.Control.OnDataChanged += new EventHandler(Control_OnDataChanged);
					// For example, if the operator's type becomes a number while the stored value
					// is a string, the else branch stores the default for that type.
					if (ValueComponent.DataType == valType && (Condition.Value == null ||
						 Condition.Value.GetType() == valType))
						ValueComponent.Control.Value = Condition.Value;
					else
					{
						Condition.Value = FilterManager.GetDefaultValueForType(Condition.Constraint, valType);
						ValueComponent.Control.Value = Condition.Value;
					}

					if (OnChangeValueComponent != null)
						OnChangeValueComponent(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Does nothing for the blank row, which has no condition yet.
		/// </summary>
		private void UpdateControls()
		{
			if (Condition != null)
			{
				Constraints.SelectedItem = Condition.Constraint;
				SearchOperators.SelectedItem = Condition.SearchOperator;
				ValueComponent.Control.Value = Condition.Value;
			}
		}

		/// <summary>
		/// Handles two cases: on the blank row a pick creates and registers a new condition, and on
		/// a filled row it changes the condition's constraint.
		/// </summary>
		private void Constraints_SelectedIndexChanged(object sender, EventArgs e)
		{
			Constraint constraint = Constraints.SelectedItem as Constraint;
			if (constraint != null)
			{
				if (constraint.IsParamSearch())
				{
					// Parameter constraints swap the combo for the property selector and clear any
					// earlier property.
					constraints.Hide();
					ParameterSelector.PropertyUID = null;
					ParameterSelector.Visible = true;
					ParameterSelector.Type = constraint.DataType;
				}
					
				if (Condition == null)
				{ // pridani noveho radku s filtrem
					// The condition is added to the parent level at once, so the filter already
					// includes it when the events below fire.
					Condition = new SelectCondition();
					Condition.SearchOperator = EnumSearchOperator.None;
					Condition.Constraint = constraint;
					// String constraints start with Equal; other types keep None unless the
					// definition is operatorless.
					if (Condition.Constraint.DataType == typeof(string)) Condition.SearchOperator = EnumSearchOperator.Equal;
					Condition.Value = FilterManager.GetConditionDefaultValue(Condition.Constraint);
					ParentLevel.SelectConditions.Add(Condition);

					// predvyplnim prvni operator v kombu
					SearchOperators.Visible = true;
					SearchOperators.Items.Clear();
					var definition = infrastructure.BusinessCore.Config.GetConstraint(constraint.ConstraintName);
					List<EnumSearchOperator> serchOperators = FilterManager.GetSearchOperators(constraint, definition);
					foreach (var soperator in serchOperators)
						SearchOperators.Items.Add(soperator);
					SearchOperators.Visible = !definition.Operatorless;
					if (definition.Operatorless)
						Condition.SearchOperator = EnumSearchOperator.Operatorless;
					(ValueComponent.Control as Control).Visible = true;
					// The envelope has no constraint yet, so this builds a new editor and makes
					// the grid place it in the value column.
					UpdateValueControl();
					SearchOperators.SelectedItem = Condition.SearchOperator;
					// Falls back to the first offered operator when the chosen one is not in the
					// list.
					if (SearchOperators.SelectedItem == null && SearchOperators.Items.Count > 0)
						SearchOperators.SelectedIndex = 0;
					ValueComponent.Control.Value = Condition.Value;
					btnDelete.Visible = true;
					// The grid reacts by appending a new blank row below this one.
					if (OnFillEmptyRow != null)
						OnFillEmptyRow(this, EventArgs.Empty);
					updateConstraintOptionsControl(Condition);
				}
				else
				{
					// Picking the same constraint again changes nothing.
					if (Condition.Constraint.ConstraintName != constraint.ConstraintName)
					{
						Constraint oldConstraint = Condition.Constraint;
						Condition.Constraint = constraint;
						bool typesDiffers = oldConstraint.DataType != constraint.DataType;
						// The value and the operator list are reset when the data type changes,
						// and always for string constraints.
						if (typesDiffers || constraint.DataType == typeof(System.String))
						{
							// predvyplnime default hodnotu
							Condition.Value = FilterManager.GetConditionDefaultValue(constraint);
							SearchOperators.Items.Clear();
							var definition = infrastructure.BusinessCore.Config.GetConstraint(constraint.ConstraintName);
							List<EnumSearchOperator> serchOperators = FilterManager.GetSearchOperators(constraint, definition);
							foreach (var soperator in serchOperators)
								SearchOperators.Items.Add(soperator);
							// The current operator is kept if the new constraint still offers it;
							// otherwise the first offered one is chosen.
							if (SearchOperators.Items.IndexOf(Condition.SearchOperator) < 0)
							{
								// neni vybrany operator, zvolme prvni
								if (SearchOperators.Items.Count > 0)
									Condition.SearchOperator = (EnumSearchOperator)SearchOperators.Items[0];
							}
							SearchOperators.Visible = !definition.Operatorless;
							if (definition.Operatorless)
								Condition.SearchOperator = EnumSearchOperator.Operatorless;
						}
						// The options control, the value editor and the combos are brought in line
						// with the new constraint, in that order.
						updateConstraintOptionsControl(Condition);
						UpdateValueControl();
						UpdateControls();
					}
				}
			}
			if (RefreshData != null)
				RefreshData(this, EventArgs.Empty);
		}

		/// <summary>
		/// Shows each constraint by its description rather than its name.
		/// </summary>
		private void Constraints_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.ListItem != null)
				e.Value = (e.ListItem as Constraint).ConstraintDescription;
		}
	}

	/// <summary>
	/// Info for OnDataChanged event of ConstraintsOptionsControl
	/// </summary>
	public class SelectConditionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// User defined constraint name
		/// </summary>
		public string ConstraintName;

		/// <summary>
		/// User defined operator
		/// </summary>
		public EnumSearchOperator Operator;

		/// <summary>
		/// User defined value
		/// </summary>
		public string Value;
	}
}
