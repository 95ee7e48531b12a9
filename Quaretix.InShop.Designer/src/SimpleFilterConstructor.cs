/*
 * A WinForms control that edits one filter in place: its name, the logical operator of its root
 * level and that level's conditions, which are edited in an embedded FilterConditionGrid. The
 * constructor makes sure the filter has a root level, fills the operator combo, and hands the
 * level and the module's constraints to the grid. Grid edits and operator changes both go through
 * filterConditionGrid_OnFilterChanged. That handler first trims or restores the operator list to
 * match whether the filter is a parameter search, then regenerates the name while default-name
 * mode is on. The name box handlers switch that mode off on a real user edit and back on when the
 * box is cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.UserFilters;
using System.Data.SqlClient;
using Quaretix.InShop.Designer.GUI.Components;
using Constraint = Quaretix.InShop.UserFilters.Constraint;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Editor panel for one simple filter: its name, its root logical operator and the conditions
    /// of that root level. The Filter passed in is edited in place.
    /// </summary>
    public class SimpleFilterConstructor : UserControl, IFilterConstructor
    {
        /// <summary>
        /// Filled by UpdateGui and read by GetConstraint; it stays null until the constructor
        /// reaches UpdateGui.
        /// </summary>
        private List<Constraint> constraints = null;
        private DesignerInfrastructure infrastructure;
        private Guid moduleID;
        private FilterManager filterManager;
        private Filter filter;
        /// <summary>
        /// Always Levels[0] of the edited filter once the constructor has run; the grid and the
        /// operator combo both work on this level.
        /// </summary>
        private FilterLevel rootFilterLevel = null;
        private List<SearchOperatorClass> searchOperators = null;
        /// <summary>
        /// While true, every change to the conditions or the operator overwrites the filter name
        /// with the generated one.
        /// </summary>
        bool isDefaultName;

        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpFilterSchema;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txName;
        private System.Windows.Forms.ComboBox cbRootLevel;
        private System.Windows.Forms.Label lblRootLevel;
        private Quaretix.InShop.Designer.SettingControls.FilterConditionGrid filterConditionGrid;
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.Label lblOperator;
        private System.Windows.Forms.Label lblProperty;
        private System.ComponentModel.IContainer components = null;


        public Filter Filter
        {
            get { return this.filter; }
        }
               
        public UserControl Control
        {
            get { return this; }
        }

        public SimpleFilterConstructor(DesignerInfrastructure infrastructure, Guid moduleID, Filter filter)
        {
            InitializeComponent();
            // A new or empty filter starts in default-name mode, so its name follows the
            // conditions until the user types one.
            this.isDefaultName = filter == null || filter.Levels.Count == 0;

            if(filter != null && filter.Levels.Count > 0)
            {
                // An existing filter stays in default-name mode only if its stored name still
                // equals the generated one, so a name the user typed is kept.
                string generatedName = FilterManager.GetFilterFriendlyName(filter, infrastructure);
                this.isDefaultName = generatedName == filter.Name;
            }

            // Subscribed before the fields below are set, so the handler relies on the grid
            // raising the event only after InititalizeConditions.
            filterConditionGrid.OnFilterChanged += new System.EventHandler(filterConditionGrid_OnFilterChanged);


            this.infrastructure = infrastructure;
            this.moduleID = moduleID;
            // A missing filter is replaced by an empty one bound to this module, so the Filter
            // property is never null after construction.
            this.filter = filter ?? new Filter { ModuleID = moduleID };
            filterManager = new FilterManager(infrastructure);


            if(this.filter.Levels.Count > 0)
                rootFilterLevel = this.filter.Levels[0];
            else
            {
                // An empty filter gets a root level here, so the grid and the operator combo
                // always have a level to edit.
                rootFilterLevel = new FilterLevel();
                this.filter.Levels.Add(rootFilterLevel);
            }

            //Initialize GUI
            InitLogicalOperatorCombo(this.filter.IsParamSearch());
            txName.Text = this.filter.Name;
            // Setting the selection can raise SelectedIndexChanged, which writes the operator back
            // to the root level and runs the name update before the grid is initialised below.
            cbRootLevel.SelectedItem = rootFilterLevel.LogicalOperator;
            infrastructure.LanguageManager.LocalizeControl(this);
            // The grid receives the root level to edit and its own copy of the module's
            // constraints; UpdateGui fetches them again for the constraints field.
            filterConditionGrid.InititalizeConditions(rootFilterLevel, infrastructure, filterManager.GetConstraints(moduleID));
            UpdateGui();
        }

        private void filterConditionGrid_OnFilterChanged(object sender, EventArgs e)
        {
            // The list is synced first because it may force the root operator to And, and the
            // generated name must reflect that operator.
            updateLogicalOperatorsByParamSearch();
            UpdateDefaultName();
        }

        /// <summary>
        /// One item means the list was built for a parameter search (And only); more means the full
        /// list. It is rebuilt only when the filter's kind no longer matches the list.
        /// </summary>
        private void updateLogicalOperatorsByParamSearch()
        {
            if (Filter.IsParamSearch() && cbRootLevel.Items.Count > 1)
            {
                // Detached so that resetting to index 0 does not run the change handler, which
                // would call back into this method.
                cbRootLevel.SelectedIndexChanged -= new EventHandler(this.cbRootLevel_SelectedIndexChanged);
                InitLogicalOperatorCombo(true);
                this.cbRootLevel.SelectedIndex = 0;
                if (rootFilterLevel != null)
                    rootFilterLevel.LogicalOperator = EnumLogicalOperator.And;
                cbRootLevel.SelectedIndexChanged += new EventHandler(this.cbRootLevel_SelectedIndexChanged);
            }
            else if (!Filter.IsParamSearch() && cbRootLevel.Items.Count == 1)
            {
                cbRootLevel.SelectedIndexChanged -= new EventHandler(this.cbRootLevel_SelectedIndexChanged);
                // The root operator is not rewritten here. Index 0 is And, and the handler is
                // detached, so a previous non-And choice cannot survive a switch into a parameter
                // search anyway.
                InitLogicalOperatorCombo(false);
                this.cbRootLevel.SelectedIndex = 0;
                cbRootLevel.SelectedIndexChanged += new EventHandler(this.cbRootLevel_SelectedIndexChanged);
            }
        }

        private void UpdateDefaultName()
        {
            // Clearing the box also switches back to default-name mode.
            if (isDefaultName || string.IsNullOrEmpty(txName.Text))
            {
                isDefaultName = true;
                // For example, if the user empties the box and the generated name is non-empty,
                // the box is refilled and later edits keep regenerating the name.
                string newFilterName = FilterManager.GetFilterFriendlyName(this.Filter, infrastructure);
                // An empty generated name leaves the current name as it is.
                if (!string.IsNullOrEmpty(newFilterName))
                {
                    // The name is set before the box text, so the TextChanged handler sees equal
                    // values and keeps default-name mode.
                    this.filter.Name = newFilterName;
                    this.txName.Text = this.filter.Name;
                }       
            }
        }

        private void InitLogicalOperatorCombo(bool isParamSearch)
        {
            // Clearing also drops the caption strings added in InitializeComponent, so after the
            // constructor the combo holds only EnumLogicalOperator values.
            cbRootLevel.Items.Clear();
            // And is always added first, so index 0 is And in both lists.
            cbRootLevel.Items.Add(EnumLogicalOperator.And);
            if (!isParamSearch) {
                cbRootLevel.Items.Add(EnumLogicalOperator.Or);
                cbRootLevel.Items.Add(EnumLogicalOperator.Nand);
                cbRootLevel.Items.Add(EnumLogicalOperator.Nor);
            }
        }

        private void dgFilter_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }
       
        /// <summary>
        /// Case-insensitive lookup by constraint name; a null name or no match gives null. Uses the
        /// list loaded in UpdateGui.
        /// </summary>
        private Constraint GetConstraint(string Name)
        {
            if (Name != null)
                foreach (Constraint constraint in this.constraints)
                {
                    Name = Name.ToLower();
                    // The comparison ignores case, so "Price" matches a constraint named "PRICE".
                    if (Name == constraint.ConstraintName.ToLower()) return constraint;
                }

            return null;
        }
        
        //nastaveni formatu pro combo hlavniho logickeho operatoru
        private void cbRootLevel_Format(object sender, ListControlConvertEventArgs e)
        {
            // Only enum items get a localized caption; anything else keeps its default text.
            if (e.ListItem is EnumLogicalOperator)
                e.Value = FilterManager.GetLogicalOperatorFriendlyName((EnumLogicalOperator)e.ListItem, this.infrastructure);
        }
        
        private void txName_TextChanged(object sender, EventArgs e)
        {
            // Only a real difference counts as a user edit; echoes of a name set in code leave
            // default-name mode alone.
            if(this.filter.Name != this.txName.Text) {
                this.filter.Name = this.txName.Text;
                isDefaultName = false;
            }
        }

        private void cbRootLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast relies on the combo holding only enum items, which InitLogicalOperatorCombo
            // ensures once the constructor has run.
            if (rootFilterLevel != null)
                rootFilterLevel.LogicalOperator = ((EnumLogicalOperator)cbRootLevel.SelectedItem);
            // A changed operator can change the generated name.
            filterConditionGrid_OnFilterChanged(this, e);
        }

        private void txName_Leave(object sender, EventArgs e)
        {
            // Leaving the box empty puts a generated name back when one is available; any other
            // typed name is kept.
            UpdateDefaultName();
        }

        #region Component Designer generated code


        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the filter and
            // infrastructure are not released by this control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The combo captions added here are design-time placeholders. The constructor replaces
        /// them with enum values, which cbRootLevel_Format displays through FilterManager's
        /// friendly names.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblValue = new System.Windows.Forms.Label();
            this.lblOperator = new System.Windows.Forms.Label();
            this.lblProperty = new System.Windows.Forms.Label();
            this.cbRootLevel = new System.Windows.Forms.ComboBox();
            this.lblRootLevel = new System.Windows.Forms.Label();
            this.filterConditionGrid = new Quaretix.InShop.Designer.SettingControls.FilterConditionGrid();
            this.tpFilterSchema = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.txName = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.tpFilterSchema.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblValue);
            this.panel1.Controls.Add(this.lblOperator);
            this.panel1.Controls.Add(this.lblProperty);
            this.panel1.Controls.Add(this.cbRootLevel);
            this.panel1.Controls.Add(this.lblRootLevel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(579, 52);
            this.panel1.TabIndex = 3;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(501, 35);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(70, 13);
            this.lblValue.TabIndex = 2;
            this.lblValue.Text = "Hodnota filtru";
            // 
            // lblOperator
            // 
            this.lblOperator.AutoSize = true;
            this.lblOperator.Location = new System.Drawing.Point(351, 35);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Size = new System.Drawing.Size(95, 13);
            this.lblOperator.TabIndex = 2;
            this.lblOperator.Text = "Způsob porovnání";
            // 
            // lblProperty
            // 
            this.lblProperty.AutoSize = true;
            this.lblProperty.Location = new System.Drawing.Point(14, 35);
            this.lblProperty.Name = "lblProperty";
            this.lblProperty.Size = new System.Drawing.Size(98, 13);
            this.lblProperty.TabIndex = 2;
            this.lblProperty.Text = "Filtrovaná vlastnost";
            // 
            // cbRootLevel
            // 
            this.cbRootLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRootLevel.FormattingEnabled = true;
            this.cbRootLevel.Items.AddRange(new object[] {
            "Všechny podmínky musí být splněny (AND)",
            "Platí alespoň jedna podmínka (OR)",
            "Neplatí ani jedna podmínka (NAND)",
            "Jedna z podmínek neplatí (NOR)"});
            this.cbRootLevel.Location = new System.Drawing.Point(108, 7);
            this.cbRootLevel.Name = "cbRootLevel";
            this.cbRootLevel.Size = new System.Drawing.Size(290, 21);
            this.cbRootLevel.TabIndex = 1;
            this.cbRootLevel.SelectedIndexChanged += new System.EventHandler(this.cbRootLevel_SelectedIndexChanged);
            this.cbRootLevel.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbRootLevel_Format);
            // 
            // lblRootLevel
            // 
            this.lblRootLevel.AutoSize = true;
            this.lblRootLevel.Location = new System.Drawing.Point(3, 10);
            this.lblRootLevel.Name = "lblRootLevel";
            this.lblRootLevel.Size = new System.Drawing.Size(99, 13);
            this.lblRootLevel.TabIndex = 0;
            this.lblRootLevel.Text = "Platnost podmínek:";
            // 
            // filterConditionGrid
            // 
            this.filterConditionGrid.BackColor = System.Drawing.SystemColors.Window;
            this.filterConditionGrid.Constraints = null;
            this.filterConditionGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterConditionGrid.EvenBackColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.filterConditionGrid.FocusedColor = System.Drawing.SystemColors.Info;
            this.filterConditionGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.filterConditionGrid.ItemHeight = 24;
            this.filterConditionGrid.Location = new System.Drawing.Point(0, 81);
            this.filterConditionGrid.Name = "filterConditionGrid";
            this.filterConditionGrid.OddBackColor = System.Drawing.SystemColors.ControlLight;
            this.filterConditionGrid.RootLevel = null;
            this.filterConditionGrid.Size = new System.Drawing.Size(579, 237);
            this.filterConditionGrid.TabIndex = 4;
            // 
            // tpFilterSchema
            // 
            this.tpFilterSchema.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.tpFilterSchema.BackgroundImageEnabled = false;
            this.tpFilterSchema.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpFilterSchema.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpFilterSchema.Controls.Add(this.txName);
            this.tpFilterSchema.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpFilterSchema.DoubleBufferedEnabled = true;
            this.tpFilterSchema.DrawBottomLine = true;
            this.tpFilterSchema.DrawGradient = true;
            this.tpFilterSchema.DrawLeftLine = false;
            this.tpFilterSchema.DrawRightLine = false;
            this.tpFilterSchema.DrawTopLine = false;
            this.tpFilterSchema.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFilterSchema.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFilterSchema.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpFilterSchema.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpFilterSchema.GradientAngle = 90F;
            this.tpFilterSchema.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpFilterSchema.Image = null;
            this.tpFilterSchema.ImageXPos = 4;
            this.tpFilterSchema.ImageYPos = 3;
            this.tpFilterSchema.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpFilterSchema.Location = new System.Drawing.Point(0, 0);
            this.tpFilterSchema.Name = "tpFilterSchema";
            this.tpFilterSchema.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.tpFilterSchema.Size = new System.Drawing.Size(579, 29);
            this.tpFilterSchema.TabIndex = 2;
            this.tpFilterSchema.Text = "Definice filtru";
            this.tpFilterSchema.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpFilterSchema.ThemesEnabled = true;
            this.tpFilterSchema.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // txName
            // 
            this.txName.Location = new System.Drawing.Point(80, 5);
            this.txName.MaxLength = 100;
            this.txName.Name = "txName";
            this.txName.Size = new System.Drawing.Size(318, 20);
            this.txName.TabIndex = 0;
            this.txName.Text = "Nový filtr 1";
            this.txName.TextChanged += new System.EventHandler(this.txName_TextChanged);
            this.txName.Leave += new System.EventHandler(this.txName_Leave);
            // 
            // SimpleFilterConstructor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.filterConditionGrid);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tpFilterSchema);
            this.Name = "SimpleFilterConstructor";
            this.Size = new System.Drawing.Size(579, 318);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tpFilterSchema.ResumeLayout(false);
            this.tpFilterSchema.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion

        /// <summary>
        /// Runs once at the end of the constructor. It loads the constraint list used by
        /// GetConstraint, localizes the captions and applies the theme colors to the whole control
        /// tree.
        /// </summary>
        private void UpdateGui()
        {
            constraints = filterManager.GetConstraints(moduleID);

            infrastructure.LanguageManager.LocalizeControl(this);
            GUI.Components.ThemeColorManager.ThemeForm(this);
        }

        
        #endregion



        /// <summary>
        /// Class for translate numbers (value) to friendly strings (DisplayName)
        /// </summary>
        private class SearchOperatorClass
        {
            /// <summary>
            /// Kept per instance because DisplayName resolves the caption each time it is read, not
            /// once at construction.
            /// </summary>
            DesignerInfrastructure infrastructure;
            public SearchOperatorClass(DesignerInfrastructure infrastructure, EnumSearchOperator value)
            {
                this.infrastructure = infrastructure;
                SearchOperator = value;
            }

            /// <summary>
            /// An integer view of the operator for binding; the setter casts without a range check,
            /// so an int with no named enum member is stored as is.
            /// </summary>
            public int IntSearchOperator { 
                get { return (int)SearchOperator; } 
                set { SearchOperator = (EnumSearchOperator)value; } 
            }

            public EnumSearchOperator SearchOperator { get; set; }

            /// <summary>
            /// Computed on every read, so a language change shows up the next time the value is
            /// bound.
            /// </summary>
            public string DisplayName { 
                get { return FilterManager.GetSearchOperatorFriendlyName(SearchOperator, infrastructure); }
            }
        }
    }
}
