/*
 * Provides a drag-and-drop editor that builds a tree of filter levels and conditions and keeps
 * that tree in sync with an on-screen schema of nested node controls. Fields from the field list
 * and logical operators from the operator list are dragged onto the schema. The drop handlers
 * change the Filter's level and condition collections and then rebuild the whole schema from the
 * model through CreateFilterSchema. Selection lives only in the Selected flags of the schema
 * controls, and GetSelectedControl finds it again by walking the control tree.
 * ShowSelectedSettings shows one of three lazily created settings editors, and each editor event
 * re-reads the selected control and writes its change back to the model object held in that
 * control's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.UserFilters;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SettingControls;
using Quaretix.InShop.Designer.GUI.Components;
using Constraint = Quaretix.InShop.UserFilters.Constraint;

namespace Quaretix.InShop.Designer
{
  /// <summary>
  /// Ovladaci prvek umoznujici vytvoreni a editaci uzivatelskeho filtru
  /// </summary>
    public partial class FilterConstructor : UserControl, IFilterConstructor
    {
        /// <summary>
        /// Standardizovana infrastruktura designeru
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// Typ modulu, pro ktery se vytvari filtr
        /// </summary>
        private Guid moduleID;
        /// <summary>
        /// Manager pro praci s filtry
        /// </summary>
        private FilterManager filterManager;
        /// <summary>
        /// Filtr, ktery se ma editovat
        /// </summary>
        private Filter filter;
        /// <summary>
        /// Objekt, ktery je prave vlekan v drag'n'drop operaci
        /// </summary>
        private object draggedObject;
        /// <summary>
        /// Ovladaci prvek umoznujici zmenu nastaveni filtru
        /// </summary>
        private FilterSettingsControl filterSettingsControl;
        /// <summary>
        /// Ovladaci prvek umoznujici zmenu nastaveni uzlu filtru
        /// </summary>
        private FilterLevelSettingsControl filterLevelSettingsControl;
        /// <summary>
        /// Ovladaci prvek umoznujici zmenu nastaveni podminky
        /// </summary>
        private ConditionSettingsControl conditionSettingsControl;

        /// <summary>
        /// Ovladaci prvek konstruktoru filtru
        /// </summary>
        public UserControl Control
        {
            // Lets callers of the IFilterConstructor interface host this control by handing back
            // the instance itself.
            get { return this; }
        }

        /// <summary>
        /// Editovany filtr
        /// </summary>
        public Filter Filter
        {
            // Returns the same Filter instance passed to the constructor, so every edit made in
            // the schema is visible to the caller through this reference.
            get { return filter; }
        }

        /// <summary>
        /// Barvy pozadi uzlu ve schematu filtru.
        /// </summary>
        Color[] filterSchemaColors = new Color[] {
			Color.FromArgb(255, 230, 230),
			Color.FromArgb(255, 242, 230),
			Color.FromArgb(255, 255, 230),
			Color.FromArgb(230, 255, 230),
			Color.FromArgb(230, 255, 255),
			Color.FromArgb(230, 240, 255),
			Color.FromArgb(255, 230, 255)};
		/// <summary>
		/// Posledni pouzita barva
		/// </summary>
		int lastAccessedColor = -1;
		/// <summary>
		/// Identifikace pro uzly a podminky filtru
		/// </summary>
		int lastAccessedID = 0;
		/// <summary>
		/// Identifikace zda je prave tahan uzel operatoru
		/// </summary>
		bool operatorsListBoxDragging = false;
		/// <summary>
		/// Identifikace zda je prave tahan nazev pole
		/// </summary>
        bool fieldsListBoxDragging = false;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="infrastructure">Standardizovana infrastruktura designeru</param>
        /// <param name="moduleID">Typ modulu, pro ktery se vytvari filtr</param>
        /// <param name="filter">Filtr, ktery se ma editovat</param>
        public FilterConstructor(DesignerInfrastructure infrastructure, Guid moduleID, Filter filter)
        {
            // Must run first, because every later step uses the list boxes, the schema panel and
            // the image list that it creates.
            InitializeComponent();

            this.infrastructure = infrastructure;
            this.moduleID = moduleID;
            this.filter = filter;

            // The manager is needed before ShowConstraints, which asks it for the fields available
            // to this module.
            this.filterManager = new FilterManager(infrastructure);
            UpdateGUI();

            // CreateFilterSchema(null) builds the tree with nothing selected, and the filter_Click
            // call then selects its root node, which is Controls[0] of the schema panel. The
            // schema must exist before that call, and the click shows the filter-name settings at
            // start-up.
            ShowConstraints();
            CreateFilterSchema(null);
            filter_Click(pnlFilterSchema.Controls[0], EventArgs.Empty);
		}

        /// <summary>
        /// Zobrazi seznam poli dostupnych pro filtr
        /// </summary>
		private void ShowConstraints()
		{
            // The returned constraints become the list box items themselves, so the drag code and
            // lbFields_DrawItem can cast each item straight back to Constraint.
            List<Constraint> constraints = this.filterManager.GetConstraints(moduleID);

            // BeginUpdate/EndUpdate prevent a repaint per item, and the finally block ends the
            // update even if AddRange throws, so the list does not stay frozen.
            this.lbFields.BeginUpdate();
            try
            {
                this.lbFields.Items.Clear();
                this.lbFields.Items.AddRange(constraints.ToArray());
            }
            finally
            {
                this.lbFields.EndUpdate();
            }
        }

        /// <summary>
        /// Lokalizuje ovladaci prvek a aplikuje themy
        /// </summary>
        private void UpdateGUI()
		{
			// Titles set in the designer are overwritten here with localized strings; the leading
			// space keeps the text off the left edge of the header panel.
			this.infrastructure.LanguageManager.LocalizeControl(this);

			this.tpFilterSchema.Text = " " + this.infrastructure.LanguageManager.GetString(1733);
			this.tpOperator.Text = " " + this.infrastructure.LanguageManager.GetString(1735);
			this.tpFields.Text = " " + this.infrastructure.LanguageManager.GetString(1734);
			this.tpConstraint.Text = " " + this.infrastructure.LanguageManager.GetString(1736);

			// The items are the boxed enum values in the order And, Nand, Or, Nor.
			// lbOperators_DrawItem and lbOperators_MouseDown cast them back to
			// EnumLogicalOperator, so only enum values may be added here.
			this.lbOperators.BeginUpdate();
			try
			{
				this.lbOperators.Items.Clear();
				this.lbOperators.Items.Add(EnumLogicalOperator.And);
				this.lbOperators.Items.Add(EnumLogicalOperator.Nand);
				this.lbOperators.Items.Add(EnumLogicalOperator.Or);
				this.lbOperators.Items.Add(EnumLogicalOperator.Nor);
			}
			finally
			{
				this.lbOperators.EndUpdate();
			}

            //Theme everything
            GUI.Components.ThemeColorManager.ThemeForm(this);
		}
        /// <summary>
        /// Vraci lokalizovany a formatovany retezec prislusnajici zadane hodnote operatora
        /// </summary>
        public string GetSearchOperatorFriendlyName(EnumSearchOperator actualOperator)
		{
			// Maps a search operator to its localized caption for condition nodes. Most captions
			// come by numeric string ID, and three come by keyed lookup. Any value without its own
			// case falls back to the Equal caption, so the method always returns a caption.
			switch (actualOperator)
			{
				case EnumSearchOperator.Equal:
					return this.infrastructure.LanguageManager.GetString(1751);
				case EnumSearchOperator.NotEqual:
					return this.infrastructure.LanguageManager.GetString(1754);
				case EnumSearchOperator.GreatOrEqual:
					return this.infrastructure.LanguageManager.GetString(1753);
				case EnumSearchOperator.LessOrEqual:
					return this.infrastructure.LanguageManager.GetString(1752);
				case EnumSearchOperator.Great:
					return this.infrastructure.LanguageManager.GetString(1755);
				case EnumSearchOperator.Contains:
					return this.infrastructure.LanguageManager.GetString(1756);
				case EnumSearchOperator.StartsWith:
					return this.infrastructure.LanguageManager.GetString("Normal", "FilterConstructor.SearchOperator.StartsWith");
				case EnumSearchOperator.EndsWith:
					return this.infrastructure.LanguageManager.GetString(1757);
                case EnumSearchOperator.Older:
                    return this.infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.Older");
                case EnumSearchOperator.Younger:
                    return this.infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.Younger");
                default:
					return this.infrastructure.LanguageManager.GetString(1751);
			}
		}

        /// <summary>
        /// Vraci lokalizovany a formatovany retezec prislusnajici zadane hodnote operatora;
        /// Description pole
        /// </summary>
        public string GetLogicalOperatorFriendlyName(EnumLogicalOperator actualOperator)
		{
			// Returns the short caption shown as a level node's operator symbol and as the bold
			// first line in the operator list. Values without a case get the And caption.
			switch (actualOperator)
			{
				case EnumLogicalOperator.And:
					return this.infrastructure.LanguageManager.GetString(1737);
				case EnumLogicalOperator.Nand:
					return this.infrastructure.LanguageManager.GetString(1739);
				case EnumLogicalOperator.Or:
					return this.infrastructure.LanguageManager.GetString(1741);
				case EnumLogicalOperator.Nor:
					return this.infrastructure.LanguageManager.GetString(1743);
				default:
					return this.infrastructure.LanguageManager.GetString(1737);
			}
		}
        /// <summary>
        /// Vraci lokalizovany a formatovany retezec prislusnajici zadane hodnote operatora;
        /// Hint pole
        /// </summary>
        public string GetLogicalOperatorDescription(EnumLogicalOperator actualOperator)
		{
			// Returns the longer hint text used as a level node's FriendlyName and as the second
			// line in the operator list. Values without a case get the And hint.
			switch (actualOperator)
			{
				case EnumLogicalOperator.And:
					return this.infrastructure.LanguageManager.GetString(1738);
				case EnumLogicalOperator.Nand:
					return this.infrastructure.LanguageManager.GetString(1740);
				case EnumLogicalOperator.Or:
					return this.infrastructure.LanguageManager.GetString(1742);
				case EnumLogicalOperator.Nor:
					return this.infrastructure.LanguageManager.GetString(1744);
				default:
					return this.infrastructure.LanguageManager.GetString(1738);
			}
		}
        /// <summary>
        /// Vraci obrazek prislusici zadane hodnote operatoru
        /// </summary>
        public Image GetLogicalOperatorImage(EnumLogicalOperator actualOperator)
        {
            // Picks the 32x32 icon that lbOperators_DrawItem draws. Values without a case fall
            // back to the And image.
            switch (actualOperator)
            {
                case EnumLogicalOperator.And:
                    return Properties.Resources.btn_and;
                case EnumLogicalOperator.Nand:
                    return Properties.Resources.btn_nand;
                case EnumLogicalOperator.Or:
                    return Properties.Resources.btn_or;
                case EnumLogicalOperator.Nor:
                    return Properties.Resources.btn_nor;
                default:
                    return Properties.Resources.btn_and;
            }
        }

        /// <summary>
        /// Vykresleni jednotlivych polozek listBoxu obsahujiciho seznam logickych operatoru
        /// </summary>
        private void lbOperators_DrawItem(object sender, DrawItemEventArgs e)
		{
			// The background is drawn before the index check, so a draw request with no item
			// (index -1, e.g. an empty list getting focus) still clears its area.
			e.DrawBackground();

			if (e.Index == -1)
				return;

			EnumLogicalOperator actualOperator = (EnumLogicalOperator)this.lbOperators.Items[e.Index];
			string operatorName = this.GetLogicalOperatorFriendlyName(actualOperator);
			string operatorDescription = this.GetLogicalOperatorDescription(actualOperator);
			// Each item is 40 pixels high (set in the designer), so a 32-pixel icon at offset 4
			// leaves 4 pixels above and below it.
			e.Graphics.DrawImage(this.GetLogicalOperatorImage(actualOperator), e.Bounds.X + 4, e.Bounds.Y + 4, 32, 32);

			// Text starts 40 pixels right of the item edge, to the right of the icon, and its
			// width is the item width minus 48. For a 188-pixel-wide list the text is 140 pixels
			// wide. The first line is 16 pixels high from y+4, and the second runs from y+20 to
			// the item bottom.
			Rectangle firstStringBounds = new Rectangle(e.Bounds.X + 40, e.Bounds.Y + 4, e.Bounds.Width - 48, 16);
			Rectangle secondStringBounds = new Rectangle(e.Bounds.X + 40, e.Bounds.Y + 20, e.Bounds.Width - 48, e.Bounds.Height - 20);
			Brush drawBrush;
			// Selected items use the highlight text colour so the text stays readable on the
			// highlight background that DrawBackground painted.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				drawBrush = SystemBrushes.HighlightText;
			else
				drawBrush = SystemBrushes.ControlText;

			using (Font boldFont = new Font(this.Font, FontStyle.Bold))
			{
				using (StringFormat stringFormat = new StringFormat())
				{
					stringFormat.Alignment = StringAlignment.Near;
					// The bold name is aligned to the bottom of its 16-pixel band, and the
					// alignment is then switched to the top for the description. With NoWrap and
					// EllipsisCharacter, long texts are cut with an ellipsis instead of wrapping
					// into the next line.
					stringFormat.LineAlignment = StringAlignment.Far;
					stringFormat.FormatFlags = StringFormatFlags.NoWrap;
					stringFormat.Trimming = StringTrimming.EllipsisCharacter;

					e.Graphics.DrawString(operatorName, boldFont, drawBrush, firstStringBounds, stringFormat);
					stringFormat.LineAlignment = StringAlignment.Near;
					e.Graphics.DrawString(operatorDescription, this.Font, drawBrush, secondStringBounds, stringFormat);
				}
			}
			e.DrawFocusRectangle();
		}
        /// <summary>
        /// Vykresleni jednotlivych polozek listBoxu obsahujiciho seznam constraintu filtru
        /// </summary>
		private void lbFields_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Uses the same 40-pixel layout as lbOperators_DrawItem: icon on the left, bold field
			// description above, localized data type name below.
			e.DrawBackground();

			if (e.Index == -1)
				return;

			Constraint constraint = (Constraint)this.lbFields.Items[e.Index];
			// Starts from the type's own name, so a data type that matches none of the branches
			// below is shown under its .NET type name.
			string dataTypeName = constraint.DataType.ToString();
			if (constraint.DataType == typeof(System.String))
			{
				// String fields are shown with one of two labels: one for free text (no
				// PossibleValues) and one for fields that choose from a fixed list of values.
				if (constraint.PossibleValues.Count == 0)
					dataTypeName = this.infrastructure.LanguageManager.GetString(1745);
				else
					dataTypeName = this.infrastructure.LanguageManager.GetString(1765);
			}
			else if (constraint.DataType == typeof(System.Int16) || constraint.DataType == typeof(System.Int32) || constraint.DataType == typeof(System.Int64))
				dataTypeName = this.infrastructure.LanguageManager.GetString(1746);
			else if (constraint.DataType == typeof(System.Single) || constraint.DataType == typeof(System.Double))
				dataTypeName = this.infrastructure.LanguageManager.GetString(1747);
			else if (constraint.DataType == typeof(System.Boolean))
				dataTypeName = this.infrastructure.LanguageManager.GetString(1748);
			else if (constraint.DataType == typeof(System.DateTime))
				dataTypeName = this.infrastructure.LanguageManager.GetString(1749);

			// Every field shows the same icon, whatever its data type.
			e.Graphics.DrawImage(Properties.Resources.btn_constraint, e.Bounds.X + 4, e.Bounds.Y + 4, 32, 32);

			Rectangle firstStringBounds = new Rectangle(e.Bounds.X + 40, e.Bounds.Y + 4, e.Bounds.Width - 48, 16);
			Rectangle secondStringBounds = new Rectangle(e.Bounds.X + 40, e.Bounds.Y + 20, e.Bounds.Width - 48, e.Bounds.Height - 20);
			Brush drawBrush;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				drawBrush = SystemBrushes.HighlightText;
			else
				drawBrush = SystemBrushes.ControlText;

			using (Font boldFont = new Font(this.Font, FontStyle.Bold))
			{
				using (StringFormat stringFormat = new StringFormat())
				{
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Far;
					stringFormat.FormatFlags = StringFormatFlags.NoWrap;
					stringFormat.Trimming = StringTrimming.EllipsisCharacter;

					e.Graphics.DrawString(constraint.ConstraintDescription, boldFont, drawBrush, firstStringBounds, stringFormat);
					stringFormat.LineAlignment = StringAlignment.Near;
					e.Graphics.DrawString(dataTypeName, this.Font, drawBrush, secondStringBounds, stringFormat);
				}
			}
			e.DrawFocusRectangle();
		}

        /// <summary>
        /// Vrati dalsi barvu ze seznamu barev schematu
        /// </summary>
        private Color GetNextSchemaColor()
		{
			// Cycles through the seven entries of filterSchemaColors. The counter starts at -1, so
			// the first call returns index 0, the seventh returns index 6, and the eighth wraps
			// back to index 0.
			lastAccessedColor++;
			if (lastAccessedColor > filterSchemaColors.Length - 1)
				lastAccessedColor = 0;

            return this.filterSchemaColors[lastAccessedColor];
		}
        /// <summary>
        /// Vytvori vizualni schema filtru
        /// </summary>
        private void CreateFilterSchema(object selectObject)
		{
            // Resetting the colour counter means a rebuild always gives the root the first colour
            // and gives levels their colours in the order they are created, so a node's colour
            // depends on its place in the tree and not on how many rebuilds have happened.
            lastAccessedColor = -1;
			// The root node represents the Filter itself: it shows the filter name, uses image 0
			// and has no delete button. It gets its own filter_* handlers, which accept only
			// operators and fields from the lists.
			FilterVisualiserSelectConditionNode firstLevelNode = new FilterVisualiserSelectConditionNode();
			((FilterVisualiserSelectConditionNode)firstLevelNode).OperatorSymbol = filter.Name;
			((FilterVisualiserSelectConditionNode)firstLevelNode).Tag = filter;
			((FilterVisualiserSelectConditionNode)firstLevelNode).ButtonVisible = false;
			((FilterVisualiserSelectConditionNode)firstLevelNode).ImageList = ilImages;
			((FilterVisualiserSelectConditionNode)firstLevelNode).ImageIndex = 0;
            ((FilterVisualiserSelectConditionNode)firstLevelNode).BackgroundColor = GetNextSchemaColor();
			((FilterVisualiserSelectConditionNode)firstLevelNode).Click += new EventHandler(this.filter_Click);
			((FilterVisualiserSelectConditionNode)firstLevelNode).DragDrop += new DragEventHandler(this.filter_DragDrop);
			((FilterVisualiserSelectConditionNode)firstLevelNode).DragOver += new DragEventHandler(this.filter_DragOver);
			((FilterVisualiserSelectConditionNode)firstLevelNode).BeginDrag += new EventHandler(this.filter_BeginDrag);

            // Builds the level and condition controls under the root before the root is put into
            // the panel. Nodes marked as selected during this step are found again by the
            // ShowSelectedSettings call below.
            this.CreateLevelsAndConditions(this.filter.Levels, firstLevelNode, selectObject);

            ((FilterVisualiserSelectConditionNode)firstLevelNode).Dock = DockStyle.Fill;
            ((Control)this.pnlFilterSchema).Controls.Clear();
            ((Control)this.pnlFilterSchema).Controls.Add(firstLevelNode);

            // Runs after the new tree has replaced the old one in pnlFilterSchema, so the settings
            // panel reflects the selection in the freshly built controls. With a null selectObject
            // nothing is marked, and the settings container is hidden.
            this.ShowSelectedSettings();
        }
        /// <summary>
        /// Rekurzivne vytvori uzly a podminky schematu filtru
        /// </summary>
        private void CreateLevelsAndConditions(BindingList<FilterLevel> levels, FilterVisualiserSelectConditionNode parentNode, object selectObject)
		{
            // Creates one node control per level in list order. Each node's Tag holds its
            // FilterLevel, and the drop, delete and settings handlers rely on that Tag and on the
            // Parent chain of the controls mirroring the model tree.
            for (int i = 0; i <= levels.Count - 1; i++)
			{
				FilterLevel actualLevel = levels[i];

				FilterVisualiserSelectConditionNode controlNode = new FilterVisualiserSelectConditionNode();
				controlNode.FriendlyName = this.GetLogicalOperatorDescription(actualLevel.LogicalOperator);
				controlNode.OperatorSymbol = this.GetLogicalOperatorFriendlyName(actualLevel.LogicalOperator);
				((FilterVisualiserSelectConditionNode)controlNode).Tag = actualLevel;
				((FilterVisualiserSelectConditionNode)controlNode).ButtonVisible = true;
				((FilterVisualiserSelectConditionNode)controlNode).ImageList = ilImages;
				((FilterVisualiserSelectConditionNode)controlNode).ImageIndex = 1;
                ((FilterVisualiserSelectConditionNode)controlNode).BackgroundColor = GetNextSchemaColor();
                ((FilterVisualiserSelectConditionNode)controlNode).ButtonClick += new EventHandler(this.rootNode_ButtonClick);
                ((FilterVisualiserSelectConditionNode)controlNode).Click += new EventHandler(this.rootNode_Click);
                ((FilterVisualiserSelectConditionNode)controlNode).DragDrop += new DragEventHandler(this.rootNode_DragDrop);
                ((FilterVisualiserSelectConditionNode)controlNode).DragOver += new DragEventHandler(this.rootNode_DragOver);
                ((FilterVisualiserSelectConditionNode)controlNode).BeginDrag += new EventHandler(this.rootNode_BeginDrag);

                ((Control)parentNode).Controls.Add(controlNode);
                // Matching is by reference, so only the level object that a drop handler just
                // created or moved (passed as selectObject) is marked as selected.
                if (actualLevel == selectObject)
                {
                    controlNode.Selected = true;
                    this.OnSelectObjectInSchema(controlNode);
                }

                // The last level fills the remaining space and the earlier ones dock to the top.
                // Because each node is then brought to the front, it is docked after its earlier
                // siblings, so the levels appear top to bottom in list order and the Fill one
                // takes what is left.
                if (i == levels.Count - 1)
                    ((FilterVisualiserSelectConditionNode)controlNode).Dock = DockStyle.Fill;
                else
                    ((FilterVisualiserSelectConditionNode)controlNode).Dock = DockStyle.Top;

                ((Control)controlNode).BringToFront();

				if (actualLevel.SelectConditions.Count > 0)
				{
					// Conditions are added in reverse order and docked to the top without changing
					// z-order. WinForms docks the last-added control first, so condition 0 ends up
					// uppermost and the conditions read in list order.
					for (int j = actualLevel.SelectConditions.Count - 1; j >= 0; j--)
					{
						SelectCondition condition = actualLevel.SelectConditions[j];
						FilterVisualiserSelectCondition conditionControl = new FilterVisualiserSelectCondition();
						((FilterVisualiserSelectCondition)conditionControl).Tag = condition;
						((FilterVisualiserSelectCondition)conditionControl).ImageList = ilImages;
						((FilterVisualiserSelectCondition)conditionControl).ImageIndex = 2;
						((FilterVisualiserSelectCondition)conditionControl).FriendlyName = condition.Constraint.ConstraintDescription;
                        // For a string or int value on a field with a fixed list of values, the
                        // caption is taken from PossibleValuesDescription at the index where the
                        // value sits in PossibleValues. The two lists are therefore treated as
                        // parallel.
                        if (condition.Value != null && (condition.Value.GetType() == typeof(System.String) || condition.Value.GetType() == typeof(System.Int32)) && condition.Constraint.PossibleValues.Count > 0)
                            ((FilterVisualiserSelectCondition)conditionControl).OperatorValue = condition.Constraint.PossibleValuesDescription[condition.Constraint.PossibleValues.IndexOf(condition.Value)];
                        else if (condition.Value != null && condition.Value.GetType() == typeof(System.Boolean))
                            ((FilterVisualiserSelectCondition)conditionControl).OperatorValue = (((bool)condition.Value) == true) ? this.infrastructure.LanguageManager.GetString(1762) : this.infrastructure.LanguageManager.GetString(1763);
                        else
                            ((FilterVisualiserSelectCondition)conditionControl).OperatorValue = (condition.Value == null) ? String.Empty : condition.Value.ToString();
                        ((FilterVisualiserSelectCondition)conditionControl).OperatorSymbol = this.GetSearchOperatorFriendlyName(condition.SearchOperator);

                        ((Control)controlNode).Controls.Add(conditionControl);
						((Control)conditionControl).Dock = DockStyle.Top;
						((FilterVisualiserSelectCondition)conditionControl).ButtonClick += new EventHandler(this.conditionControl_ButtonClick);
						((FilterVisualiserSelectCondition)conditionControl).Click += new EventHandler(this.conditionControl_Click);
						((FilterVisualiserSelectCondition)conditionControl).DragDrop += new DragEventHandler(this.conditionControl_DragDrop);
						((FilterVisualiserSelectCondition)conditionControl).BeginDrag += new EventHandler(this.conditionControl_BeginDrag);
						((FilterVisualiserSelectCondition)conditionControl).DragOver += new DragEventHandler(this.conditionControl_DragOver);

						// Same reference check as for levels: the new condition from a drop is
						// selected after the rebuild.
						if (condition == selectObject)
						{
							((FilterVisualiserSelectCondition)conditionControl).Selected = true;
							this.OnSelectObjectInSchema(conditionControl);
						}
					}
				}

				// Recursion passes the level's node as the parent, so nested levels become child
				// controls of their parent level's node. Their Parent.Tag is then a FilterLevel,
				// while top-level nodes have the Filter as Parent.Tag.
				if (actualLevel.ChildLevels.Count > 0)
					this.CreateLevelsAndConditions(actualLevel.ChildLevels, controlNode, selectObject);
			}
		}

        /// <summary>
        /// Zahajeni tazeni prvku schematu
        /// </summary>
        private void conditionControl_BeginDrag(object sender, EventArgs e)
		{
			// The three BeginDrag handlers store the schema control itself, not its model object.
			// The DragOver and DragDrop handlers read the dragged item from draggedObject, not
			// from the drag event data, and tell the cases apart by its runtime type.
			draggedObject = sender;
		}
		private void rootNode_BeginDrag(object sender, EventArgs e)
		{
			draggedObject = sender;
		}
        private void filter_BeginDrag(object sender, EventArgs e)
		{
			draggedObject = sender;
        }

        /// <summary>
        /// Urcuje, zda lze tazeny objekt pustit nad prvkem schematu
        /// </summary>
        private void conditionControl_DragOver(object sender, DragEventArgs e)
		{
			// A schema element is never dropped onto itself, and nothing may be dropped onto the
			// root node through this handler.
			if (sender == draggedObject || (this.pnlFilterSchema.Controls.Count > 0 && (sender == this.pnlFilterSchema.Controls[0])))
				e.Effect = DragDropEffects.None;
			// The filter root, top-level nodes and levels containing this condition cannot be
			// dropped here.
			else if (draggedObject is FilterVisualiserSelectConditionNode && (((Control)draggedObject).Tag is Filter || ((Control)draggedObject).Parent.Tag is Filter || ((Control)draggedObject).Contains((Control)sender)))
				e.Effect = DragDropEffects.None;
			else
            	e.Effect = DragDropEffects.Move;
		}
		private void rootNode_DragOver(object sender, DragEventArgs e)
		{
			// Operators and fields from the lists may always be dropped on a level node. For a
			// dragged level node the target must not be the dragged node itself, the root, or any
			// node nested inside it. For a dragged condition control, Effect is left as the event
			// supplied it.
			if ((draggedObject is EnumLogicalOperator) || (draggedObject is Constraint))
				e.Effect = DragDropEffects.Move;
			else if (draggedObject is FilterVisualiserSelectConditionNode)
			{
				bool found = false;
				// Dropping a level onto itself or onto the root is refused directly; the parent
				// walk below covers every other invalid target.
				if (sender == draggedObject || (this.pnlFilterSchema.Controls.Count > 0 && this.pnlFilterSchema.Controls[0] == sender))
					found = true;
				else
				{
					// Walks up from the target's parent to the top of the control tree. Finding
					// the dragged node on the way means the target lies inside the dragged
					// subtree, and moving a level under one of its own descendants would form a
					// cycle.
					Control parentControl = ((Control)sender).Parent;
					found = false;
					while (parentControl != null)
					{
						if (parentControl == draggedObject)
						{
							found = true;
							break;
						}

						parentControl = parentControl.Parent;
					}
				}

				if (found)
					e.Effect = DragDropEffects.None;
				else
					e.Effect = DragDropEffects.Move;
			}
		}
        /// <summary>
        /// Nad korenem filtru lze pustit jen operator nebo pole
        /// </summary>
        private void filter_DragOver(object sender, DragEventArgs e)
		{
			// Schema elements cannot be moved onto the root; only new levels and new conditions
			// from the two lists are accepted there.
			if ((draggedObject is EnumLogicalOperator) || (draggedObject is Constraint))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}

        /// <summary>
        /// Pusteni operatoru nebo pole nad korenem filtru
        /// </summary>
        private void filter_DragDrop(object sender, DragEventArgs e)
		{
			//Reseting the flags in the end of function
			operatorsListBoxDragging = false;
			// Both list-drag flags are cleared so that the next MouseDown on either list can start
			// a new drag.
			fieldsListBoxDragging = false;
			object selectObject = null;

			// A dropped operator becomes the first top-level level when the filter is empty;
			// otherwise it is added as a child of the first top-level level.
			if (draggedObject is EnumLogicalOperator)
			{
				FilterLevel newLevel = new FilterLevel();
				newLevel.ID = GetNextID();
				newLevel.LogicalOperator = (EnumLogicalOperator)draggedObject;
				selectObject = newLevel;
				if (filter.Levels.Count == 0)
					filter.Levels.Add(newLevel);
				else
					filter.Levels[0].ChildLevels.Add(newLevel);
			}
			else if (draggedObject is Constraint)
			{
				FilterLevel parentLevel;
				// A dropped field needs a level to live in. On an empty filter an And level is
				// created to hold it, otherwise the first top-level level is used.
				if (filter.Levels.Count == 0)
				{
					parentLevel = new FilterLevel();
					parentLevel.ID = GetNextID();
					parentLevel.LogicalOperator = EnumLogicalOperator.And;
					filter.Levels.Add(parentLevel);
				}
				else
					parentLevel = filter.Levels[0];

				SelectCondition newCondition = new SelectCondition();
				newCondition.ID = GetNextID();
				newCondition.SearchOperator = EnumSearchOperator.Equal;
				newCondition.Constraint = (Constraint)draggedObject;

				// Text fields default to the Contains operator and every other type to Equal, so a
				// string field dropped here starts as "contains" with its default value.
				if (newCondition.Constraint.DataType == typeof(System.String))
					newCondition.SearchOperator = EnumSearchOperator.Contains;
				// The start value comes from FilterManager for the field, so the condition has a
				// value before the user edits it.
				newCondition.Value = FilterManager.GetConditionDefaultValue(newCondition.Constraint);
				parentLevel.SelectConditions.Add(newCondition);
				selectObject = newCondition;
			}

			// The schema is rebuilt from the model so the new element appears, and selectObject
			// makes the rebuild select it and show its settings. The root drop never moves
			// existing elements, so selectObject is set in both branches.
			this.CreateFilterSchema(selectObject);
		}

        /// <summary>
        /// Pusteni tazeneho objektu nad podminkou
        /// </summary>
        private void conditionControl_DragDrop(object sender, DragEventArgs e)
		{
			//Reseting the flags in the end of function
			operatorsListBoxDragging = false;
			// Dropping on a condition acts on the level that holds the condition: its node is the
			// condition control's Parent, and that node's Tag is the FilterLevel.
			fieldsListBoxDragging = false;
			object selectObject = null;

			if (draggedObject is EnumLogicalOperator)
			{
				FilterLevel newLevel = new FilterLevel();
				newLevel.ID = GetNextID();
				newLevel.LogicalOperator = (EnumLogicalOperator)draggedObject;
				selectObject = newLevel;
				// A new operator becomes a child level of the level that contains the target
				// condition, not a sibling of the condition.
				FilterLevel parentLevel = (FilterLevel)((Control)sender).Parent.Tag;
				parentLevel.ChildLevels.Add(newLevel);
			}
			else if (draggedObject is Constraint)
			{
				SelectCondition newCondition = new SelectCondition();
				newCondition.ID = GetNextID();
				newCondition.SearchOperator = EnumSearchOperator.Equal;
				newCondition.Constraint = (Constraint)draggedObject;
				selectObject = newCondition;

				// As on the root, a text field starts with Contains; other types keep Equal.
				if (newCondition.Constraint.DataType == typeof(System.String))
				{
					newCondition.SearchOperator = EnumSearchOperator.Contains;
				}

				FilterLevel parentLevel = (FilterLevel)((Control)sender).Parent.Tag;
				parentLevel.SelectConditions.Add(newCondition);
			}
			else if (draggedObject is FilterVisualiserSelectConditionNode)
			{
				// Moving a level removes it from the collection of the level that holds the
				// dragged node and appends it to the target condition's level. Both collections
				// hold the same FilterLevel object, so its conditions and children move with it.
				FilterLevel revealedLevel = (FilterLevel)((Control)sender).Parent.Tag;
				FilterLevel parentLevel = (FilterLevel)((Control)draggedObject).Parent.Tag;
				parentLevel.ChildLevels.Remove((FilterLevel)((Control)draggedObject).Tag);
				revealedLevel.ChildLevels.Add((FilterLevel)((Control)draggedObject).Tag);
			}
			else if (draggedObject is FilterVisualiserSelectCondition)
			{
				FilterLevel revealedLevel = (FilterLevel)((Control)sender).Parent.Tag;
				FilterLevel parentLevel = (FilterLevel)((Control)draggedObject).Parent.Tag;
				parentLevel.SelectConditions.Remove((SelectCondition)((Control)draggedObject).Tag);
				revealedLevel.SelectConditions.Add((SelectCondition)((Control)draggedObject).Tag);
			}

			// For moves selectObject stays null, so the rebuilt schema has nothing selected and
			// the settings container is hidden.
			this.CreateFilterSchema(selectObject);
		}
        /// <summary>
        /// Pusteni tazeneho objektu nad uzlem filtru
        /// </summary>
        private void rootNode_DragDrop(object sender, DragEventArgs e)
		{
			//Reseting the flags in the end of function
			operatorsListBoxDragging = false;
			fieldsListBoxDragging = false;
			object selectObject = null;

			// Here the sender is a level node, so its own Tag is the level that receives new or
			// moved elements.
			if (draggedObject is EnumLogicalOperator)
			{
				FilterLevel newLevel = new FilterLevel();
				newLevel.ID = GetNextID();
				newLevel.LogicalOperator = (EnumLogicalOperator)draggedObject;
				((FilterLevel)((Control)sender).Tag).ChildLevels.Add(newLevel);
				selectObject = newLevel;
			}
			else if (draggedObject is Constraint)
			{
				SelectCondition newCondition = new SelectCondition();
				newCondition.ID = GetNextID();
				newCondition.SearchOperator = EnumSearchOperator.Equal;
				newCondition.Constraint = (Constraint)draggedObject;

				if (newCondition.Constraint.DataType == typeof(System.String))
				{
					newCondition.SearchOperator = EnumSearchOperator.Contains;
				}
				((FilterLevel)((Control)sender).Tag).SelectConditions.Add(newCondition);
                // The default value is set after the condition has been added to the level; the
                // condition is still the same object, so the order does not change the result.
                newCondition.Value = FilterManager.GetConditionDefaultValue(newCondition.Constraint);
				selectObject = newCondition;
			}
			else if (draggedObject is FilterVisualiserSelectConditionNode)
			{
				// Moves follow the same remove-then-append pattern as in
				// conditionControl_DragDrop, with the target level taken from the node's own Tag.
				FilterLevel revealedLevel = (FilterLevel)((Control)sender).Tag;
				FilterLevel parentLevel = (FilterLevel)((Control)draggedObject).Parent.Tag;
				parentLevel.ChildLevels.Remove((FilterLevel)((Control)draggedObject).Tag);
				revealedLevel.ChildLevels.Add((FilterLevel)((Control)draggedObject).Tag);
			}
			else if (draggedObject is FilterVisualiserSelectCondition)
			{
				FilterLevel revealedLevel = (FilterLevel)((Control)sender).Tag;
				FilterLevel parentLevel = (FilterLevel)((Control)draggedObject).Parent.Tag;
				parentLevel.SelectConditions.Remove((SelectCondition)((Control)draggedObject).Tag);
				revealedLevel.SelectConditions.Add((SelectCondition)((Control)draggedObject).Tag);
			}

			this.CreateFilterSchema(selectObject);
		}

        /// <summary>
        /// Event obsluhujici stisknuti tlacitka Odstranit uzel
        /// </summary>
		private void rootNode_ButtonClick(object sender, EventArgs e)
		{
			// The wait cursor is reset in the finally block, so an exception during removal or
			// rebuild does not leave it on.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				FilterLevel removedNode = (FilterLevel)((Control)((FilterVisualiserSelectConditionNode)sender)).Tag;
				BindingList<FilterLevel> levels;
				// A top-level node's Parent is the root, whose Tag is the Filter, so the level is
				// removed from filter.Levels. A nested node's Parent is another level node, and
				// the level is removed from that level's ChildLevels.
				if (((Control)((FilterVisualiserSelectConditionNode)sender).Parent).Tag is Filter)
					levels = filter.Levels;
				else
					levels = ((FilterLevel)((Control)((FilterVisualiserSelectConditionNode)sender).Parent).Tag).ChildLevels;
                // The level is matched by ID rather than by reference, and only the last entry
                // with that ID is removed. New levels get IDs from GetNextID, which returns a
                // different value on each call.
                for (int i = levels.Count - 1; i >= 0; i--)
                    if (levels[i].ID == removedNode.ID)
						{
							levels.RemoveAt(i);
							break;
						}
				// Rebuilding with null clears the selection, so the settings panel hides after a
				// deletion.
				this.CreateFilterSchema(null);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
        /// <summary>
        /// Event obsluhujici stisknuti tlacitka Odstranit podminku
        /// </summary>
        private void conditionControl_ButtonClick(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The condition's level is the Tag of the node that contains the condition
				// control. The condition is removed by ID, taking the last entry with that ID, as
				// rootNode_ButtonClick does for levels.
				FilterLevel levelWithCondition = (FilterLevel)((Control)((FilterVisualiserSelectCondition)sender)).Parent.Tag;
				int conditionID = ((SelectCondition)((Control)((FilterVisualiserSelectCondition)sender)).Tag).ID;
				for (int i = levelWithCondition.SelectConditions.Count - 1; i >= 0; i--)
					if (levelWithCondition.SelectConditions[i].ID == conditionID)
					{
						levelWithCondition.SelectConditions.RemoveAt(i);
						break;
					}
				this.CreateFilterSchema(null);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

        /// <summary>
        /// Event je vyvolany pri oznaceni prvku ve schematu
        /// </summary>
        public void OnSelectObjectInSchema(object selectedObject)
		{
			// Ignores its argument: the settings view is chosen from whichever schema control
			// currently has Selected set.
			this.ShowSelectedSettings();
		}
        /// <summary>
        /// Reakce na kliknuti na koren filtru
        /// </summary>
        private void filter_Click(object sender, EventArgs e)
		{
			// The three click handlers act the same: they clear every Selected flag in the tree,
			// mark the clicked control and refresh the settings panel, so at most one schema
			// control is selected after a click.
			this.ClearSelectionInSchema();
			if (sender is FilterVisualiserSelectCondition)
			{
				((FilterVisualiserSelectCondition)sender).Selected = true;
				this.OnSelectObjectInSchema(sender);
			}
			else if (sender is FilterVisualiserSelectConditionNode)
			{
				((FilterVisualiserSelectConditionNode)sender).Selected = true;
				this.OnSelectObjectInSchema(sender);
			}
		}
        /// <summary>
        /// Reakce na kliknuti na uzel filtru
        /// </summary>
        private void rootNode_Click(object sender, EventArgs e)
		{
			// Handles clicks on level nodes, which are FilterVisualiserSelectConditionNode
			// instances; the condition branch applies only if the event is raised by a condition
			// control.
			this.ClearSelectionInSchema();
			if (sender is FilterVisualiserSelectCondition)
			{
				((FilterVisualiserSelectCondition)sender).Selected = true;
				this.OnSelectObjectInSchema(sender);
			}
			else if (sender is FilterVisualiserSelectConditionNode)
			{
				((FilterVisualiserSelectConditionNode)sender).Selected = true;
				this.OnSelectObjectInSchema(sender);
			}
		}
        /// <summary>
        /// Reakce na kliknuti na Condition control
        /// </summary>
        private void conditionControl_Click(object sender, EventArgs e)
		{
			// Handles clicks on condition controls with the same clear-then-select steps as the
			// other two click handlers.
			this.ClearSelectionInSchema();
			if (sender is FilterVisualiserSelectCondition)
			{
				((FilterVisualiserSelectCondition)sender).Selected = true;
				this.OnSelectObjectInSchema(sender);
			}
			else if (sender is FilterVisualiserSelectConditionNode)
			{
				((FilterVisualiserSelectConditionNode)sender).Selected = true;
				this.OnSelectObjectInSchema(sender);
			}
		}

        /// <summary>
        /// Zrusi oznaceni vsech prvku schematu
        /// </summary>
		private void ClearSelectionInSchema()
		{
			this.ClearCollection(this.pnlFilterSchema.Controls);
		}


        /// <summary>
        /// Rekurzivne zrusi oznaceni prvku v kolekci
        /// </summary>
        private void ClearCollection(Control.ControlCollection collection)
		{
			// Visits the whole subtree depth first, because level and condition controls are
			// nested inside the nodes of their parent levels and not stored flat in the panel.
			for (int i = 0; i <= collection.Count - 1; i++)
            {
                if (collection[i] is FilterVisualiserSelectCondition)
					((FilterVisualiserSelectCondition)collection[i]).Selected = false;
				else if (collection[i] is FilterVisualiserSelectConditionNode)
					((FilterVisualiserSelectConditionNode)collection[i]).Selected = false;

				// Recursion continues into any control that has children, including plain child
				// controls inside a node, since nested schema controls can sit at any depth.
				if (collection[i].Controls.Count > 0)
					this.ClearCollection(collection[i].Controls);
			}
		}

		private void lbOperators_MouseDown(object sender, MouseEventArgs e)
		{
            // A press with no selected item in the list starts no drag.
            if (this.lbOperators.SelectedItem == null) return;

            // The flag stops a second DoDragDrop from starting while one is already running from
            // this list; the drop handlers and MouseUp clear it again.
            if (!operatorsListBoxDragging)
			{
				operatorsListBoxDragging = true;

				draggedObject = this.lbOperators.SelectedItem;
				// The dragged enum value is stored in draggedObject before DoDragDrop, because the
				// schema's DragOver and DragDrop handlers read that field and not the drag data.
				this.lbOperators.DoDragDrop(draggedObject, DragDropEffects.Move);
			}
		}

		/// <summary>
		/// Releasing the mouse ends a possible drag from this list, so the next press can start
		/// one.
		/// </summary>
		private void lbOperators_MouseUp(object sender, MouseEventArgs e)
		{
			operatorsListBoxDragging = false;
		}

		private int GetNextID()
		{
			// Counts down from zero, so successive calls return -1, -2, -3 and so on. IDs given to
			// levels and conditions in one editor session are therefore all below zero and
			// distinct from each other; the delete buttons match elements by these IDs.
			lastAccessedID = lastAccessedID - 1;
			return lastAccessedID;
		}

		private void lbFields_MouseDown(object sender, MouseEventArgs e)
		{
            // Mirrors lbOperators_MouseDown, but the dragged object is the Constraint item of the
            // field list.
            if (this.lbFields.SelectedItem == null) return;

            if (!fieldsListBoxDragging)
			{
				fieldsListBoxDragging = true;

				draggedObject = this.lbFields.SelectedItem;
				this.lbFields.DoDragDrop(draggedObject, DragDropEffects.Move);
			}
		}

		private void lbFields_MouseUp(object sender, MouseEventArgs e)
		{
			// Clears the field-list drag flag so that the next press can start a new drag.
			fieldsListBoxDragging = false;
		}

        /// <summary>
        /// Zobrazi nastaveni odpovidajici oznacenemu prvku schematu
        /// </summary>
        private void ShowSelectedSettings()
		{
			// Chooses the editor from the selected control's type and Tag: the root node (Tag is
			// Filter) gets the filter settings, a level node (Tag is FilterLevel) gets the
			// operator settings, and a condition control gets the condition settings.
			Control activeObject = null;
			//Zisteni aktivniho prvku
			activeObject = this.GetSelectedControl();
			// With nothing selected, the whole settings container is hidden instead of showing a
			// stale editor.
			if (activeObject == null || (!(activeObject is FilterVisualiserSelectCondition) && !(activeObject is FilterVisualiserSelectConditionNode)))
			{
                this.pnlSettingsContainer.Visible = false;
			}
			else
			{
				//Zobrazeni vhodneho nastavovaciho prvku
				if (activeObject is FilterVisualiserSelectConditionNode)
				{
					if (activeObject.Tag is Filter)
					{
						// Each editor is created once on first use, docked into the container and
						// has its events wired only then. Later selections reuse the same
						// instance, so the handlers are attached just once.
						if (filterSettingsControl == null)
						{
							filterSettingsControl = new FilterSettingsControl(this.infrastructure);
							filterSettingsControl.Dock = DockStyle.Fill;
							filterSettingsControl.OnFilterNameChanged += new EventHandler(filterSettingsControl_OnFilterNameChanged);
							filterSettingsControl.OnClearFilter += new EventHandler(filterSettingsControl_OnClearFilter);
							this.pnlSettingsContainer.Controls.Add(filterSettingsControl);
						}
						// The editor is refreshed from the model each time, so after a rebuild it
						// shows the current filter name.
						filterSettingsControl.FilterName = ((Filter)activeObject.Tag).Name;

						// Only one editor may be visible at a time, because all three fill the
						// same container.
						if (filterLevelSettingsControl != null)
							filterLevelSettingsControl.Visible = false;
						if (conditionSettingsControl != null)
							conditionSettingsControl.Visible = false;

						filterSettingsControl.Visible = true;
					}
					else if (activeObject.Tag is FilterLevel)
					{
						if (filterLevelSettingsControl == null)
						{
							filterLevelSettingsControl = new FilterLevelSettingsControl(this.infrastructure);
							filterLevelSettingsControl.Dock = DockStyle.Fill;
							filterLevelSettingsControl.OnOperatorChanged += new EventHandler(filterLevelSettingsControl_OnOperatorChanged);
							filterLevelSettingsControl.OnDeleteOperator += new EventHandler(filterLevelSettingsControl_OnDeleteOperator);
							this.pnlSettingsContainer.Controls.Add(filterLevelSettingsControl);
						}
						filterLevelSettingsControl.SelectedOperator = ((FilterLevel)activeObject.Tag).LogicalOperator;

						if (filterSettingsControl != null)
							filterSettingsControl.Visible = false;
						if (conditionSettingsControl != null)
							conditionSettingsControl.Visible = false;

						filterLevelSettingsControl.Visible = true;
					}
				}
				else
				{
                    // Created and wired the same way as the other two editors.
                    if (conditionSettingsControl == null)
                    {
                        conditionSettingsControl = new ConditionSettingsControl(this.infrastructure);
                        conditionSettingsControl.Dock = DockStyle.Fill;
                        conditionSettingsControl.OnDataChanged += new EventHandler(conditionSettingsControl_OnDataChanged);
                        conditionSettingsControl.OnConditionDelete += new EventHandler(conditionSettingsControl_OnConditionDelete);
                        this.pnlSettingsContainer.Controls.Add(conditionSettingsControl);

                    }
                    // The editor receives the SelectCondition from the control's Tag; its
                    // OnDataChanged event then comes back to
                    // conditionSettingsControl_OnDataChanged, which updates the schema captions.
                    conditionSettingsControl.SelectCondition = (SelectCondition)activeObject.Tag;

                    if (filterSettingsControl != null)
                        filterSettingsControl.Visible = false;
                    if (filterLevelSettingsControl != null)
                        filterLevelSettingsControl.Visible = false;

                    conditionSettingsControl.Visible = true;
				}

				//Zobrazeni nastaveni
				this.pnlSettingsContainer.Visible = true;
			}
		}

        /// <summary>
        /// Event obsluhujici odstraneni podminky
        /// </summary>
        private void conditionSettingsControl_OnConditionDelete(object sender, EventArgs e)
		{
            // Each editor handler looks up the selected schema control again and acts only if its
            // type and Tag match the editor, so an event from an editor that no longer fits the
            // selection does nothing.
            Control activeObject = this.GetSelectedControl();
            if (activeObject == null || (!(activeObject is FilterVisualiserSelectCondition) && !(activeObject is FilterVisualiserSelectConditionNode)))
                return;

            
            // The condition is removed by reference from the level that holds it, and the schema
            // is rebuilt with no selection.
            if (activeObject is FilterVisualiserSelectCondition && activeObject.Tag is SelectCondition)
				{
					FilterLevel levelWithCondition = (FilterLevel)activeObject.Parent.Tag;
                    levelWithCondition.SelectConditions.Remove((SelectCondition)activeObject.Tag);
                    this.CreateFilterSchema(null);
				}
		}

        /// <summary>
        /// Event obsluhuje zmenu hodnot v panelu s nastavenim inf o podmince
        /// </summary>
        private void conditionSettingsControl_OnDataChanged(object sender, EventArgs e)
		{
            // Updates the selected condition control's captions in place, without rebuilding the
            // tree, so the selection and the open editor stay as they are while the user edits.
            Control activeObject = this.GetSelectedControl();
            if (activeObject == null || (!(activeObject is FilterVisualiserSelectCondition) && !(activeObject is FilterVisualiserSelectConditionNode)))
                return;

            // The field caption is refreshed too, so the node also follows a change of the
            // condition's field.
            if (activeObject is FilterVisualiserSelectCondition && activeObject.Tag is SelectCondition)
			{
				((FilterVisualiserSelectCondition)activeObject).FriendlyName = this.conditionSettingsControl.SelectCondition.Constraint.ConstraintDescription;

                SelectCondition concreteControl=((SelectCondition)activeObject.Tag);
				// When the edited value is null the value caption is left unchanged. Otherwise a
				// string value on a field with a fixed list is shown by its description at the
				// matching index, a boolean by one of two localized strings, and anything else by
				// ToString.
				if (this.conditionSettingsControl.SelectCondition.Value != null)
					if (concreteControl.Value != null && concreteControl.Value.GetType() == typeof(System.String) && concreteControl.Constraint.PossibleValues.Count > 0)
						((FilterVisualiserSelectCondition)activeObject).OperatorValue = concreteControl.Constraint.PossibleValuesDescription[concreteControl.Constraint.PossibleValues.IndexOf(concreteControl.Value)];
					else if (this.conditionSettingsControl.SelectCondition.Value.GetType() == typeof(System.Boolean))
						((FilterVisualiserSelectCondition)activeObject).OperatorValue = (((bool)this.conditionSettingsControl.SelectCondition.Value) == true) ? this.infrastructure.LanguageManager.GetString(1762) : this.infrastructure.LanguageManager.GetString(1763);
					else
               			((FilterVisualiserSelectCondition)activeObject).OperatorValue = this.conditionSettingsControl.SelectCondition.Value.ToString();

				((FilterVisualiserSelectCondition)activeObject).OperatorSymbol = this.GetSearchOperatorFriendlyName(this.conditionSettingsControl.SelectCondition.SearchOperator);
			}
		}

        /// <summary>
        /// Event obsluhuje stisknuti tlacitka odstraneni operatoru
        /// </summary>
		private void filterLevelSettingsControl_OnDeleteOperator(object sender, EventArgs e)
		{
            // Deletes the level behind the selected level node and rebuilds the schema with no
            // selection.
            Control activeObject = this.GetSelectedControl();
            if (activeObject == null || (!(activeObject is FilterVisualiserSelectCondition) && !(activeObject is FilterVisualiserSelectConditionNode)))
                return;

            if (activeObject is FilterVisualiserSelectConditionNode && activeObject.Tag is FilterLevel)
				{
                // A nested level is removed from its parent level's ChildLevels. For a top-level
                // node the parent Tag is the Filter, and the else branch clears all of the
                // filter's levels, not only the selected one.
                if (((FilterVisualiserSelectConditionNode)activeObject).Parent.Tag is FilterLevel)
					{
						FilterLevel removedNode = (FilterLevel)activeObject.Tag;
						FilterLevel levelWithNode = (FilterLevel)((FilterVisualiserSelectConditionNode)activeObject).Parent.Tag;
						levelWithNode.ChildLevels.Remove(removedNode);
					}
					else
					{
						((Filter)activeObject.Parent.Tag).Levels.Clear();
					}

					this.CreateFilterSchema(null);
				}
		}

        /// <summary>
        /// Event obsluhuje smazani celeho filtru
        /// </summary>
        private void filterSettingsControl_OnClearFilter(object sender, EventArgs e)
		{
            // Clearing the filter removes every top-level level, and with them all nested levels
            // and conditions, but keeps the filter name; the schema is then rebuilt with only the
            // root left.
            Control activeObject = this.GetSelectedControl();
            if (activeObject == null || (!(activeObject is FilterVisualiserSelectCondition) && !(activeObject is FilterVisualiserSelectConditionNode)))
                return;

            // Acts only while the root node is the selected control.
            if (activeObject is FilterVisualiserSelectConditionNode && activeObject.Tag is Filter)
				{
					((Filter)activeObject.Tag).Levels.Clear();
					this.CreateFilterSchema(null);
				}
		}

        /// <summary>
        /// Event obsluhuje zmenu operatoru
        /// </summary>
		private void filterLevelSettingsControl_OnOperatorChanged(object sender, EventArgs e)
		{
            // Writes the new operator to the selected level and updates that node's hint and
            // symbol in place. No rebuild is done, so the node's colour and selection are kept.
            Control activeObject = this.GetSelectedControl();
            if (activeObject == null || (!(activeObject is FilterVisualiserSelectCondition) && !(activeObject is FilterVisualiserSelectConditionNode)))
                return;

            // Ignores the event unless the selected control is a level node with a FilterLevel in
            // its Tag.
            if (activeObject is FilterVisualiserSelectConditionNode && activeObject.Tag is FilterLevel)
			{
				((FilterLevel)activeObject.Tag).LogicalOperator = this.filterLevelSettingsControl.SelectedOperator;
                ((FilterVisualiserSelectConditionNode)activeObject).FriendlyName = this.GetLogicalOperatorDescription(this.filterLevelSettingsControl.SelectedOperator);
				((FilterVisualiserSelectConditionNode)activeObject).OperatorSymbol = this.GetLogicalOperatorFriendlyName(this.filterLevelSettingsControl.SelectedOperator);
			}
		}

        /// <summary>
        /// Event obsluhuje zmenu jmena filtru
        /// </summary>
		private void filterSettingsControl_OnFilterNameChanged(object sender, EventArgs e)
		{
            // Copies the name typed in the editor to the Filter and to the root node's caption. If
            // nothing is selected, the settings container is hidden instead.
            Control activeObject = this.GetSelectedControl();
            if (activeObject == null || (!(activeObject is FilterVisualiserSelectCondition) && !(activeObject is FilterVisualiserSelectConditionNode)))
            {
                this.pnlSettingsContainer.Visible = false;
            }
            else if (activeObject is FilterVisualiserSelectConditionNode && activeObject.Tag is Filter)
			{
				((Filter)activeObject.Tag).Name = this.filterSettingsControl.FilterName;
				((FilterVisualiserSelectConditionNode)activeObject).OperatorSymbol = this.filterSettingsControl.FilterName;
			}
		}

        /// <summary>
        /// Vraci oznaceny prvek schematu
        /// </summary>
        private Control GetSelectedControl()
		{
			// Searches from the schema panel down, so only controls in the current schema tree are
			// found.
			return this.GetSelectedControlInCollection(this.pnlFilterSchema.Controls);
		}

        /// <summary>
        /// Rekurzivne vyhleda oznaceny prvek v kolekci
        /// </summary>
        private Control GetSelectedControlInCollection(Control.ControlCollection collection)
		{
            // Depth-first, pre-order search that returns the first control with Selected set. A
            // node is checked before its children, and the search stops at the first match.
            Control result;
            // Controls that are neither condition controls nor level nodes are not matched, but
            // the search still goes into their children.
            foreach (Control control in collection)
			{
				if (control is FilterVisualiserSelectCondition)
					if (((FilterVisualiserSelectCondition)control).Selected)
						return control;

				if (control is FilterVisualiserSelectConditionNode)
					if (((FilterVisualiserSelectConditionNode)control).Selected)
						return control;

				if (control.Controls.Count > 0)
				{
					result = GetSelectedControlInCollection(control.Controls);
					if (result != null)
						return result;
				}
			}

			return null;
		}

        /// <summary>
        /// Vykresleni gradientu pozadi panelu nastaveni
        /// </summary>
        private void pnlSettings_Paint(object sender, PaintEventArgs e)
		{
			// Paints the same vertical light-to-lighter gradient as the header panels over the
			// whole settings area; the brush is disposed as soon as the fill is done.
			using (LinearGradientBrush brush = new LinearGradientBrush(
					this.pnlSettings.ClientRectangle, 
				    SystemColors.ControlLightLight, 
					SystemColors.ControlLight, 
					90.0f))
				e.Graphics.FillRectangle(brush, this.pnlSettings.ClientRectangle);
		}

        /// <summary>
        /// Prekresleni panelu nastaveni po zmene velikosti
        /// </summary>
        private void pnlSettings_Resize(object sender, EventArgs e)
		{
			// The gradient is stretched over the whole client rectangle, so after a resize the
			// full area is invalidated and repainted to fit the new size.
			this.pnlSettings.Invalidate();
		}
	}
}
