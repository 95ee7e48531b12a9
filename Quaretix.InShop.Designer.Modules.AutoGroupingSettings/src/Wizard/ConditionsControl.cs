/*
 * Edits a nested tree of AND, OR and NOT grouping conditions in a tree view, with a panel below
 * for the selected item. Setting Conditions rebuilds the tree: each group node's Tag holds its
 * GroupingConditionTree, each condition node's Tag holds its GroupingCondition, and each group
 * ends with a grey placeholder node whose Tag is null. Reading Conditions walks the tree back into
 * a new GroupingConditions. Selecting a node loads it into the condition panel or the logical
 * operator panel under an event lock, so loading never writes back. Editor events that fire while
 * unlocked write into the selected condition and refresh its caption; buttons add or delete groups
 * and drag-and-drop moves nodes between groups.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Custom.AutoGrouping;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Helpers;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Core;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{	
	[Localisation(ControlName = "AGSettingsWizard.ConditionsControl")]
	public class ConditionsControl : UserControl
	{
		#region CONSTS
		/// <summary>
		/// Field codes in combo order: cbField item i is fields[i], which getFieldName and
		/// getFieldIndex rely on, so any reordering must be matched in the combo fill.
		/// </summary>
		static string[] fields = new string[]{ "CatalogueNumber", "Name", "EAN", "Text1", "Text2", "Text3", "Text4", "Text5", "Number1", "Number2", "Number3", "Number4", "Number5",
													"Tip", "Action", "Newbie", "Sale", "Preparing", "Sign1", "Sign2", "Sign3", "Sign4", "Sign5", "Sign6", "Sign7", "Sign8", "Sign9", "Sign10",
													"Forbidden", "SaleForbidden", "AGHidden" };
		
		 static string[] textFields = new string[]{ "cataloguenumber", "name", "ean", "text1", "text2", "text3", "text4", "text5" };
		 static string[] numberFields = new string[]{ "number1", "number2", "number3", "number4", "number5" };
		/// <summary>
		/// Lower-case because isBoolField lowercases its argument before the lookup; numberFields
		/// follows the same rule.
		/// </summary>
		static string[] boolFields = new string[]{ "tip", "action", "newbie", "sale", "preparing", "sign1", "sign2", "sign3", "sign4", "sign5", "sign6", "sign7", "sign8", "sign9", "sign10",
													"forbidden", "saleforbidden", "aghidden" };

         /// <summary>
         /// Operator codes are stored as-is in GroupingCondition.Operator and appended to the
         /// "Operator." and "ShortOperator." localisation keys.
         /// </summary>
         static string[] numberOperators = new string[]{ "=", "<>", ">", ">=", "<", "<=", "isempty", "!isempty" };
		static string[] stringOperators = new string[]{ "=", "<>", "contains", "!contains", "startswith", "!startswith", "endswith", "!endswith","isempty", "!isempty",
                                                      "len","!len", "lengt", "lenlt", "countof","!countof" , "countofgt" , "countoflt", "regexmatch"};

         public static bool isBoolField(string fieldName)
         {
             return Array.IndexOf(boolFields, fieldName.ToLower()) != -1;
         }

         public static bool isNumberField(string fieldName)
         {
             return Array.IndexOf(numberFields, fieldName.ToLower()) != -1;
         }
         public static bool isStringField(string fieldName)
         {
             // Decided by exclusion, so any name outside the number and bool lists counts as a
             // string, including the empty string that getFieldName returns for no selection.
             return !isNumberField(fieldName) && !isBoolField(fieldName);
         }


		static string[] boolOperators = new string[]{ "isset", "!isset" };
		
		static string[] stringLenOperators = new string[] { "len", "!len", "lengt", "lenlt" };
		
		static string[] stringCharCountOperators = new string[] { "countof", "!countof", "countofgt", "countoflt" };
		
		/// <summary>
		/// Operators that take no test value, so no value editor is shown and captions add no
		/// operand.
		/// </summary>
		static string[] unaryOperators = new string[] { "isempty", "!isempty", "isset", "!isset" };
		
		public static bool isUnaryOperator(string op)
		{
			
			return Array.IndexOf(unaryOperators, op.ToLower()) != -1;
		}
		
		/// <summary>
		/// Length operators compare a number, so the numeric editor is used instead of the text
		/// box.
		/// </summary>
		public static bool isLenOperator(string op)
		{
			
			return Array.IndexOf(stringLenOperators, op.ToLower()) != -1;
		}

		/// <summary>
		/// Char-count operators need both a character (cbChar) and a count (eNumValue).
		/// </summary>
		public static bool isCharCountOperator(string op)
		{

			return Array.IndexOf(stringCharCountOperators, op.ToLower()) != -1;
		}		
		#endregion
		#region CTOR
		public ConditionsControl()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// The field and logical operator lists are filled here, replacing the designer's fixed
			// items, so combo indexes line up with the fields array.
			fillComboFields();
			fillLogicalOperators();
			UpdateGUI();
		}
		#endregion
		#region GUI
		private void UpdateGUI()
		{
			if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
				InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
		}
		#endregion

		
		#region LOCKING
		/// <summary>
		/// Nesting counter rather than a flag: while it is above zero, editor change handlers skip
		/// writing into the model. Each lockEvents must pair with an unlockEvents in a finally
		/// block.
		/// </summary>
		private int _eventsLock = 0;
		
		private void lockEvents()	{
			
			_eventsLock++;
		}
		
		private void unlockEvents()
		{
			// Clamped at zero, so an extra unlock cannot drive the counter negative and leave
			// events locked at the next lock.
			if (_eventsLock > 0)
				_eventsLock--;
		}
		
		private bool eventsLocked()
		{
			
			return _eventsLock > 0;
		}
		#endregion
		#region PROPS
		[Browsable(false)]
		public Quaretix.InShop.Modules.Custom.AutoGrouping.GroupingConditions Conditions {
			// Each read builds a new tree from the current nodes, so changes made to the returned
			// object do not reach the view.
			get {
				
				return acceptConditionsTree();
			}
			set {
				showConditions(value);
			}
		}

		/// <summary>
		/// The tree is rebuilt with events locked and drawing suspended. The first selection is
		/// made only after unlocking, and AfterSelect then loads that node into the editor. When
		/// the root group has children, the first child is selected so the field combo can take
		/// focus at once.
		/// </summary>
		private void showConditions(GroupingConditions conditions)
		{
			lockEvents();
			try
			{
				treeView1.BeginUpdate();
				treeView1.Nodes.Clear();
				// Placeholder root text; showConditionTree replaces it and sets the root Tag when
				// conditions is not null.
				treeView1.Nodes.Add("Skupina podmínek AND");
				showConditionTree(treeView1.Nodes[0], conditions);
				treeView1.ExpandAll();
				treeView1.EndUpdate();
			}
			finally {
				unlockEvents();
			}
			treeView1.SelectedNode = treeView1.Nodes[0];
			if (treeView1.SelectedNode.Nodes.Count > 0)
			{
				treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0];
				if (cbField.CanFocus)
					cbField.Focus();
			}
		}

		[Browsable(false)]
		internal GroupingCondition CurrentCondition
		{
			get
			{
				return getCurrentCondition();
			}
			// Assigning a condition to a placeholder node (Tag null) turns it into a real
			// condition in normal colour and appends a fresh placeholder to the same group, so
			// every group still ends with one empty node to type into.
			set
			{
				if (treeView1.SelectedNode != null)
				{
					if (value != null && treeView1.SelectedNode.Tag == null) //Tedy, není to pro tuto hodnotu poslední Empty node, tak přidáme další
					{
						//je to nová, nenastavená podmínka
						treeView1.SelectedNode.ForeColor = treeView1.ForeColor;
						addEmptyConditionNode(treeView1.SelectedNode.Parent);
					}
					treeView1.SelectedNode.Tag = value;
				}
			}
		}

		[Browsable(false)]
		internal GroupingConditionTree CurrentConditionGroup
		{
			get
			{
				return getCurrentConditionGroup();
			}
		}

		/// <summary>
		/// Adds a grey node with a null Tag as the last child of node; other code treats a null Tag
		/// as the new-condition placeholder.
		/// </summary>
		private void addEmptyConditionNode(TreeNode node)
		{
			
			var newNode = node.Nodes.Add(getText("NewConditionNode","Nová podmínka"));
			newNode.ForeColor = Color.Silver;
			node.Expand();
		}

		#endregion
		
		#region FIELDS
		private string getFieldName(int comboIndex)
		{
			
			// -1, meaning no combo selection, and out-of-range indexes both give an empty string.
			if (comboIndex != -1 && comboIndex < fields.Length)
				return fields[comboIndex];
			else
				return string.Empty;
		}

		/// <summary>
		/// Case-insensitive; an unknown name gives -1, which clears the field combo when
		/// showCondition applies it.
		/// </summary>
		private int getFieldIndex(string fieldName)
		{
			
			for (int i = 0; i < fields.Length; i++)
				if (fields[i].ToLower() == fieldName.ToLower())
					return i;
			return -1;
		}

		/// <summary>
		/// Bool fields map to bool, number fields to double and anything else to string;
		/// fillOperators picks the operator list from this Type.
		/// </summary>
		private Type getFieldType(string fieldName)
		{
			
			if (isBoolField(fieldName))
				return typeof(bool);
			else if (isNumberField(fieldName))
				return typeof(double);
			else
				return typeof(string);
		}
		#endregion

		#region LANGUAGE
		private static string getText(string key)
		{
			
			return getText(key, string.Empty);
		}

		/// <summary>
		/// Looks up the key under the "AGSettingsWizard.ConditionsControl." prefix, the same name
		/// as the Localisation attribute. For example, getText("Field.EAN", "EAN") asks for
		/// "AGSettingsWizard.ConditionsControl.Field.EAN" and returns "EAN" when there is no
		/// language manager or the lookup gives null or an empty string.
		/// </summary>
		private static string getText(string key, string def)
		{
			if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
			{
				var result = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.ConditionsControl." + key);
				
				if (string.IsNullOrEmpty(result))
					result = def;
				return result;
			}
			else
				return def;
		}
		#region FILL_COMBOS
		/// <summary>
		/// Adds a localised caption for each field code in array order, using the code itself when
		/// no translation exists.
		/// </summary>
		private void fillComboFields()
		{
			
			cbField.Items.Clear();
			for (int i = 0; i < fields.Length; i++)
			{
				var fieldName = fields[i];
				var txt = getText("Field." + fieldName, fieldName);
				cbField.Items.Add(txt);
			}
			
		}

		/// <summary>
		/// The enum values themselves are the items, so showLogicalOperator can select by value;
		/// cbLogicalOperator_Format supplies the visible text.
		/// </summary>
		private void fillLogicalOperators()
		{
			
			cbLogicalOperator.Items.Clear();
			cbLogicalOperator.Items.Add(LogicalOperatorEnum.AND);
			cbLogicalOperator.Items.Add(LogicalOperatorEnum.OR);
		}
		
		/// <summary>
		/// Items are raw operator codes and cbOperator_Format turns them into captions. Selecting
		/// index 0 at the end fires cbOperator_SelectedIndexChanged, so a field change resets the
		/// operator to the first one valid for the new type, for example "isset" for a bool field.
		/// </summary>
		private void fillOperators(Type type)
		{
			
			cbOperator.BeginUpdate();
            cbOperator.Items.Clear();
			
			var ops = stringOperators;
			if (type == typeof(double))
				ops = numberOperators;
			if (type == typeof(bool))
				ops = boolOperators;
			
			for (int i = 0; i < ops.Length; i++)
			{
				var opName = ops[i];
				var txt = getText("Operator." + opName);
				cbOperator.Items.Add(opName);
			}
			cbOperator.SelectedIndex = 0;
			cbOperator.EndUpdate();
		}
		
		private void cbOperator_Format(object sender, ListControlConvertEventArgs e)
		{
			
			// Falls back to the raw code when no translation exists, because e.Value is left
			// unchanged.
			var txt = getText("Operator." + e.Value);
			if (!string.IsNullOrEmpty(txt))
			{
				e.Value = txt;
			}
		}
		#endregion
		#endregion
		
		/// <summary>
		/// The operator list is refilled even while events are locked, so it always matches the
		/// field type before showCondition selects the stored operator.
		/// </summary>
		private void cbField_SelectedIndexChanged(object sender, EventArgs e)
		{

            if (cbField.SelectedIndex == -1)
                return;
			var fieldName = getFieldName(cbField.SelectedIndex);
			var fieldType = getFieldType(fieldName);
			
			fillOperators(fieldType);
			
			if (!eventsLocked())
			{
				// No condition on the selected node means the placeholder was selected: a new
				// condition is created through the CurrentCondition setter, which also appends the
				// next placeholder, and it takes the current operator and text.
				if (CurrentCondition == null)
				{
					CurrentCondition = new GroupingCondition();
					if (cbOperator.SelectedItem == null)
					{
						lockEvents();
						try {
							// Fallback for an empty selection, set under a lock so the operator
							// handler does not act on a half-built condition.
							cbOperator.SelectedItem = "=";
						} finally {
							this.unlockEvents();
						}
					}
					var selectedOperator = cbOperator.SelectedItem as string;
					CurrentCondition.Operator = selectedOperator;
					CurrentCondition.TestValue = eValue.Text;
				}
				CurrentCondition.FieldValue.ValueField = fieldName;
				CurrentConditionUpdated();
			}
		}
		
		/// <summary>
		/// Editor visibility is updated even when events are locked, so loading a condition still
		/// shows the right editors. The text box serves binary string and number operators,
		/// eNumValue serves length and char-count operators, and cbChar serves char-count operators
		/// only.
		/// </summary>
		private void cbOperator_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool isLen = false;
			bool isStr = false;

            string selectedOperator = cbOperator.SelectedItem as string;
			if (selectedOperator != null)
			{
                eValue.Visible = !isUnaryOperator(selectedOperator) && !isLenOperator(selectedOperator) && !isCharCountOperator(selectedOperator);
				bool newIsLen = isLenOperator(selectedOperator) || isCharCountOperator(selectedOperator);
				
				// isLen is set only when switching into the numeric editor and isStr only when
				// switching out of it. TestValue is then taken from the editor that just became
				// visible, and a change within the same mode keeps it. For example, going from
				// "contains" to "len" stores eNumValue's value, such as "3", in place of the text.
				if (newIsLen && eNumValue.Visible != newIsLen)//change
				{
					isLen = true;
				}
				if (!newIsLen && eNumValue.Visible)
				{
					isStr = true;
				}
				eNumValue.Visible = newIsLen;
				cbChar.Visible = isCharCountOperator(selectedOperator);
			}
			
			if (!eventsLocked())
			{
				if (CurrentCondition != null)
				{
					CurrentCondition.Operator = selectedOperator;
					if (isLen)
						CurrentCondition.TestValue = ((int)eNumValue.Value).ToString();
					if (isStr)
						CurrentCondition.TestValue = eValue.Text;
					CurrentConditionUpdated();
				}
			}
		}
		
		/// <summary>
		/// Runs entirely under the event lock. The field is set first because that refills the
		/// operator list for the field's type, and only then can the stored operator be found and
		/// selected.
		/// </summary>
		private void showCondition(GroupingCondition condition)
		{
			lockEvents();
			try {
				pnlCondition.Tag = condition;
				if (condition != null)
				{
					cbField.SelectedIndex = getFieldIndex(condition.FieldValue.ValueField);
					cbOperator.SelectedItem = condition.Operator;
					eValue.Text = condition.TestValue;
					cbChar.Text = condition.CharToCount;
					// Reset first, so a length or count operator whose TestValue does not parse as
					// an int shows 0.
					eNumValue.Value = 0;
					if (isLenOperator(condition.Operator) || isCharCountOperator(condition.Operator))
					{
						int i;
						if (int.TryParse(condition.TestValue, out i))
							eNumValue.Value = i;
					}
				}
				else
				{
					// Placeholder or empty selection: clears the field and shows the string
					// operator list with an empty value.
					cbField.SelectedIndex = -1;
					if (cbOperator.Items.Count == 0)
						fillOperators(typeof(string));
					cbOperator.SelectedIndex = 0;
					eValue.Text = string.Empty;
					eNumValue.Value = 0;
					fillOperators(typeof(string));
				}
				
				pnlLogicalOperator.Visible = false;
				pnlCondition.Visible = true;
			} finally {
				unlockEvents();
			}
		}
		
		private void showLogicalOperator(GroupingConditionTree conditions)
		{
			pnlCondition.Visible = false;
			pnlLogicalOperator.Visible = true;
			// NOT is not in the combo's items, so the combo is hidden for NOT groups instead of
			// being set to a value it cannot show.
			if (conditions.LogicalOperator == LogicalOperatorEnum.NOT){
				cbLogicalOperator.Visible = false;
			}
			else
			{
				cbLogicalOperator.Visible = true;
				cbLogicalOperator.SelectedItem = conditions.LogicalOperator;
			}
		}
		
		/// <summary>
		/// A ShortOperator translation may hold {0} for the field caption. If string.Format leaves
		/// it unchanged, it has no placeholder and is appended after the field. Without any
		/// translation, Number1 with "&gt;" and "5" gives "Number1 &gt; 5". String fields quote
		/// their value, so Name with "=" and "abc" gives "Name = 'abc'". Unary operators get no
		/// value.
		/// </summary>
		private static string getConditionCaption(GroupingCondition condition)
		{
			if (isCharCountOperator(condition.Operator))
			{
				return getCharCountConditionCaption(condition);
			}
			else
			{
				var field = condition.FieldValue.ValueField;
				var fieldCaption = getText("Field." + field, field);
				var oper = condition.Operator;
				var shortOper = getText("ShortOperator." + oper, string.Empty);
				string result = string.Empty;
				if (!string.IsNullOrEmpty(shortOper))
				{
					result = string.Format(shortOper, fieldCaption);
					if (result == shortOper) //Tedy format neproběhl, což značí, že operátor nemá text pro vložení operandu.
						result = fieldCaption + " " + shortOper;
				}
				else
				{
					shortOper = getText("Operator." + oper, oper);
					result = fieldCaption + " " + shortOper;
				}
				if (!isUnaryOperator(oper))
				{
					if (isStringField(field)) //string, všude uvozovky
					{
						result = result + " '" + condition.TestValue + "'";
					}
					else
						result = result + " " + condition.TestValue;
				}
				return result;
			}
		}

		/// <summary>
		/// Format placeholders are {0} field caption, {1} count (TestValue) and {2} character. The
		/// fallback order is field, operator, character, count; for example Name, "countof", "-"
		/// and "2" give "Name countof - 2".
		/// </summary>
		private static string getCharCountConditionCaption(GroupingCondition condition)
		{
			var field = condition.FieldValue.ValueField;
			var fieldCaption = getText("Field." + field, field);
			var oper = condition.Operator;
			var shortOper = getText("ShortOperator." + oper, string.Empty);
			string result = string.Empty;
			if (!string.IsNullOrEmpty(shortOper))
			{
				result = string.Format(shortOper, fieldCaption, condition.TestValue, condition.CharToCount);
				if (result == shortOper) //Tedy format neproběhl, což značí, že operátor nemá text pro vložení operandu.
					result = fieldCaption + " " + shortOper + " " + condition.CharToCount + " " + condition.TestValue;
			}
			else
			{
				shortOper = getText("Operator." + oper, oper);
				result = fieldCaption + " " + shortOper + " " + condition.CharToCount + " " + condition.TestValue;
			}
			return result;
		}

        /// <summary>
        /// The type test makes both placeholder nodes and group nodes return null.
        /// </summary>
        private GroupingCondition getCurrentCondition()
        {
            if (treeView1.SelectedNode != null)
            {
                if (treeView1.SelectedNode.Tag != null && treeView1.SelectedNode.Tag is GroupingCondition)
                {
                    return treeView1.SelectedNode.Tag as GroupingCondition;
                }
            }
            return null;
        }

		private GroupingConditionTree getCurrentConditionGroup()
		{
			if (treeView1.SelectedNode != null)
			{
				if (treeView1.SelectedNode.Tag != null && treeView1.SelectedNode.Tag is GroupingConditionTree)
				{
					return treeView1.SelectedNode.Tag as GroupingConditionTree;
				}
			}
			return null;
		}

		/// <summary>
		/// Recomputes the selected node's caption after any edit to its condition.
		/// </summary>
		private void CurrentConditionUpdated()
		{
			
			if (CurrentCondition != null)
			{
				treeView1.SelectedNode.Text = getConditionCaption(CurrentCondition);
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			
			// Only real condition nodes are removed; with a placeholder or group selected,
			// CurrentCondition is null and nothing happens.
			if (CurrentCondition != null)
				treeView1.SelectedNode.Remove();
		}
		
		private void button2_Click(object sender, EventArgs e)
		{
		}
		#region EVENTS
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (treeView1.SelectedNode != null)
			{
				// A null Tag is a placeholder, shown as an empty condition editor; group nodes
				// show the logical operator panel instead.
				if (treeView1.SelectedNode.Tag == null || treeView1.SelectedNode.Tag is GroupingCondition)
				{
					showCondition(treeView1.SelectedNode.Tag as GroupingCondition);
				}
				else if (treeView1.SelectedNode.Tag != null && treeView1.SelectedNode.Tag is GroupingConditionTree)
				{
					showLogicalOperator(treeView1.SelectedNode.Tag as GroupingConditionTree);
				}
			}
			updateButtons(treeView1.SelectedNode.Tag as GroupingConditionItem);
		}

		private void cbLogicalOperator_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is LogicalOperatorEnum)
			{
				var op = (LogicalOperatorEnum)e.Value;
				e.Value = getText("LogicalOperator." + op.ToString(), op.ToString());
			}
		}

		/// <summary>
		/// Groups can be added only under a group node. The root group can never be deleted, so its
		/// delete button is disabled.
		/// </summary>
		private void updateButtons(GroupingConditionItem treeItem)
		{

			var enable = false;
			if (treeItem is GroupingConditionTree)
			{
				enable = true;
			}
			btnAddAND.Enabled = enable;
			btnAddOr.Enabled = enable;
            btnAddNOT.Enabled = enable;
            enable = treeView1.SelectedNode != treeView1.Nodes[0];
			btnDeleteGroup.Enabled = enable;
		}
		
		private void button4_Click(object sender, EventArgs e)
		{
            addLogicalOperatorNode(LogicalOperatorEnum.NOT); 
		}

		private void btnAddOr_Click(object sender, EventArgs e)
		{
            addLogicalOperatorNode(LogicalOperatorEnum.OR); 
		}

        /// <summary>
        /// The new group is inserted at Count - 1, just before the trailing placeholder, or at 0
        /// when the group has no children. It is then selected, so a NOT group gets an AND group
        /// created through the recursive call. The result is root children [..., NOT, placeholder],
        /// NOT children [AND] and AND children [placeholder], with the AND group selected.
        /// </summary>
        private void addLogicalOperatorNode(LogicalOperatorEnum logicalOperator)
        {
            if (treeView1.SelectedNode != null)
            {
                if (treeView1.SelectedNode.Tag is GroupingConditionTree)
                {
                    var tagParent = treeView1.SelectedNode.Tag as GroupingConditionTree;
                    var tagNew = new GroupingConditionTree();
                    tagNew.LogicalOperator = logicalOperator;
                    var newNode = new TreeNode(getText("LogicalOperatorNode." + logicalOperator.ToString(), logicalOperator.ToString()));
                    var newIndex = treeView1.SelectedNode.Nodes.Count - 1;
                    if (newIndex < 0) newIndex = 0;
                    treeView1.SelectedNode.Nodes.Insert(newIndex, newNode);
                    newNode.Tag = tagNew;
                    treeView1.SelectedNode = newNode;
                    if (logicalOperator != LogicalOperatorEnum.NOT)
                    {
                        addEmptyConditionNode(newNode);
                    }
                    else
                    {
                        addLogicalOperatorNode(LogicalOperatorEnum.AND);
                    }
                    newNode.Parent.Expand();

                }
            }
        }
		
		private void btnAddAND_Click(object sender, EventArgs e)
		{
            addLogicalOperatorNode(LogicalOperatorEnum.AND); 
		}
		
		private void btnDeleteGroup_Click(object sender, EventArgs e)
		{
			var captionKey = "captionDeleteConditionsGroup";
			var queryKey = "queryDeleteConditionsGroup";
			
			// Appending the suffix switches to the question text used when the group holds real
			// conditions or subgroups rather than only a placeholder.
			if (CurrentConditionGroup != null && !getIsEmptyCurrentGroup())
				queryKey += "WIthConditions";
			
			captionKey = getText(captionKey, captionKey);
			queryKey = getText(queryKey, queryKey);

			// Menu mode is suspended for the modal dialog and resumed afterwards. Yes deletes the
			// group with its contents, No deletes only the group and keeps its children, and
			// Cancel leaves the tree untouched.
			HTMLDialog.SuspendMenuMode();
			var res = StandardHTMLDialog.Show(captionKey, queryKey, MessageBoxButtons.YesNoCancel);
			HTMLDialog.ResumeMenuMode();
			if (res == DialogResult.Cancel)
				return;

			var removeChildren = res == DialogResult.Yes;
			
			removeConditionTree(treeView1.SelectedNode, removeChildren);		
		}
		
		/// <summary>
		/// A group counts as empty when all its children have a null Tag, which covers the single
		/// trailing placeholder.
		/// </summary>
		private bool getIsEmptyCurrentGroup()
		{
			foreach (TreeNode node in treeView1.SelectedNode.Nodes)
			{
				if (node.Tag != null)
					return false;
			}
			return true;
		}
		
		private void removeConditionTree(TreeNode node, bool withChildren)
		{
			if (withChildren)
			{
				node.Remove();	
			}
			else
			{
				// Children are copied to an array first, because Remove changes node.Nodes while
				// it is being enumerated. Each child, placeholder included, is inserted at the
				// parent's Count - 1, before the parent's last node, and keeps its order. For
				// example, parent [A, G, P] with G holding [x, y] becomes [A, G, x, y, P] and then
				// [A, x, y, P] once G is removed.
				var childNodes = new TreeNode[node.Nodes.Count];
				node.Nodes.CopyTo(childNodes, 0);
				foreach (TreeNode childNode in childNodes)
				{
					childNode.Remove();
                    var newIndex = node.Parent.Nodes.Count-1;
                    if (newIndex < 0) newIndex = 0;
					node.Parent.Nodes.Insert(newIndex, childNode);
				}
				node.Remove();
			}
		}
		#endregion
		/// <summary>
		/// Recursive: sets the group's caption and Tag, appends every child item, then adds the
		/// placeholder last. A null tree leaves the node as it was.
		/// </summary>
		private void showConditionTree(TreeNode rootNode, GroupingConditionTree conditionTree)
		{
			
			if (conditionTree != null)
			{
				rootNode.Text = getText("LogicalOperatorNode." + conditionTree.LogicalOperator.ToString(), 
				                             conditionTree.LogicalOperator.ToString());
				rootNode.Tag = conditionTree;
				foreach (var item in conditionTree.ChildItems)
				{
					appendNode(rootNode, item);
				}
				addEmptyConditionNode(rootNode);
			}
		}
		
		private void appendNode(TreeNode rootNode, GroupingConditionItem item)
		{
			
			var node = new TreeNode();
			// The node is attached before it is filled, so a subgroup's own children and
			// placeholder go under this new node.
			rootNode.Nodes.Add(node);
			if (item is GroupingConditionTree)
			{
				showConditionTree(node, item as GroupingConditionTree);
			}
			else if (item is GroupingCondition)
			{
				var cond = item as GroupingCondition;
				node.Text = getConditionCaption(cond);
				node.Tag = cond;
			}
		}
		
		private GroupingConditions acceptConditionsTree()
		{
			var result = new GroupingConditions();
			acceptConditionsTree(result, treeView1.Nodes[0]);
            return result;
		}
		
		/// <summary>
		/// Placeholders are skipped because their Tag is null. Child order follows node order, so
		/// reordering by drag-and-drop carries into the result. The group node's Tag supplies the
		/// logical operator.
		/// </summary>
		private void acceptConditionsTree(GroupingConditionTree conditions, TreeNode rootNode)
		{
			
			conditions.LogicalOperator = (rootNode.Tag as GroupingConditionTree).LogicalOperator;
			foreach (TreeNode node in rootNode.Nodes)
			{
				if (node.Tag != null)
				{
					if (node.Tag is GroupingConditionTree)
					{
						var newCond = new GroupingConditionTree();
						acceptConditionsTree(newCond, node);
						conditions.ChildItems.Add(newCond);
					}
					else if (node.Tag is GroupingCondition)
					{
						var newCond = acceptCondition(node);
						conditions.ChildItems.Add(newCond);
					}
				}
			}
		}
		
		/// <summary>
		/// Each condition is passed through CopyTo into a newly created GroupingCondition instead
		/// of returning the node's Tag object.
		/// </summary>
		private GroupingCondition acceptCondition(TreeNode childNode)
		{
			var sourceCond = childNode.Tag as GroupingCondition;
			var result = new GroupingCondition();
			sourceCond.CopyTo(result);
			return result;
		}
		#region EDITOR_EVENTS
		private void eValue_TextChanged(object sender, EventArgs e)
		{
			// The lock keeps showCondition's assignment of eValue.Text from writing back into the
			// condition being loaded.
			if (!eventsLocked())
			{
				if (CurrentCondition != null)
				{
					CurrentCondition.TestValue = eValue.Text;
					CurrentConditionUpdated();
				}
			}
		}
		#endregion
		#region DND
		private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
		{
			
			// Only nodes with a Tag can be dragged, so placeholders stay at the end of their
			// group.
			if (e.Item is TreeNode && (e.Item as TreeNode).Tag != null)
				DoDragDrop(e.Item, DragDropEffects.Move);
		}
		
		private void treeView1_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}
		
        /// <summary>
        /// Node currently highlighted as a drop target; its colour is restored on the next
        /// DragOver, on drop and on leave.
        /// </summary>
        private TreeNode lastTargetNode = null;
		private void treeView1_DragDrop(object sender, DragEventArgs e)
		{
			if (lastTargetNode != null)
			{
				lastTargetNode.BackColor = treeView1.BackColor;
				lastTargetNode = null;
			}

			if (e.Data.GetDataPresent(typeof(TreeNode)))
			{
				var dragged = e.Data.GetData(typeof(TreeNode)) as TreeNode;
				var pt = new Point(e.X, e.Y);
				// Drag coordinates are screen-based and must be converted to client coordinates
				// before hit-testing nodes.
				var p = ((TreeView)sender).PointToClient(pt);
				var targetNode = ((TreeView)sender).GetNodeAt(p);
				if (targetNode == null)
					return;
				if (targetNode.Tag != null)
				{
					var targetTarget = getDropTargetNode(dragged, targetNode, pt);
					if (targetTarget.RootNode != null)
					{
                        // The selection is saved before the move and restored afterwards, because
                        // detaching and reinserting a node can change the tree view's selected
                        // node.
                        var selNode = treeView1.SelectedNode;
						dragged.Remove();
						if (targetTarget.TargetIndex == -1) { // Na konec rootnode
							targetTarget.RootNode.Nodes.Add(dragged);
						}
						else { // mezi nodes v rootnode
							targetTarget.RootNode.Nodes.Insert(targetTarget.TargetIndex, dragged);
						}
                        if (selNode != null && (treeView1.SelectedNode != selNode))
                            treeView1.SelectedNode = selNode;
					}
				}
				targetNode.Expand();
			}
		}
		
		#region DRAG_TARGET_HELPERS
		/// <summary>
		/// Dropping on a group inserts before its trailing placeholder, or appends when the group
		/// has none. Dropping on a condition inserts at that condition's index in its parent. Any
		/// other target gets a null RootNode, which means no move. The indexes are used after the
		/// dragged node has been detached.
		/// </summary>
		private DropTargetNode getDropTargetNode(TreeNode sourceNode, TreeNode targetNode, Point point)
		{
			var result = new DropTargetNode();
			result.RootNode = targetNode;
			result.TargetIndex = -1;
			if (targetNode.Tag is GroupingConditionTree)
			{
				// Leaves the dragged node out of the index below when it came from this same
				// group, because DragDrop detaches it before inserting.
				var ownCount = targetNode.Nodes.Count - (sourceNode.Parent == targetNode ? 1 : 0);
				if (targetNode.Nodes.Count > 0 && targetNode.Nodes[targetNode.Nodes.Count - 1].Tag == null)
				{//Je tam ještě Empty Node, takže tam přidáme kondici před něj
					result.RootNode = targetNode;
					result.TargetIndex = ownCount - 1;
				}
				else
				{//Přidáme na konec
					result.RootNode = targetNode;
					result.TargetIndex = -1;
				}
			}
			else if (targetNode.Tag is GroupingCondition && (sourceNode.Tag != null))
			{
				// Computed before detaching, so when the dragged node comes earlier in the same
				// parent, the target shifts left and the dragged node lands after it: [a, b, c, P]
				// with a dropped on c gives [b, c, a, P].
				var index = targetNode.Parent.Nodes.IndexOf(targetNode);
				result.RootNode = targetNode.Parent;
				result.TargetIndex = index;
                if (targetNode.Parent == sourceNode.Parent)
                {                    
                    var dragNodeIndex = sourceNode.Parent.Nodes.IndexOf(sourceNode);
                    var targetNodeIndex = targetNode.Parent.Nodes.IndexOf(targetNode);

                    if (dragNodeIndex == targetNodeIndex + 1)
                    {
                    }
                    else if (dragNodeIndex == targetNodeIndex - 1)
                    {
                    }

                }
			}
			else if (targetNode.Tag == null)
			{
				//To je Empty node
				var index = targetNode.Parent.Nodes.IndexOf(targetNode);
				result.TargetIndex = index;
				result.RootNode = targetNode.Parent;
			}
			else
				result.RootNode = null;
			
			return result;
		}
		
		/// <summary>
		/// Drop position: RootNode is the group to insert into, or null for no valid drop, and a
		/// TargetIndex of -1 means append at the end.
		/// </summary>
		private class DropTargetNode
		{
            public DropTargetNode() { }
			public TreeNode RootNode;
			public int TargetIndex;
		}
		#endregion
		/// <summary>
		/// Uses the same target rules as the drop, so a node is highlighted only where a drop would
		/// actually move something.
		/// </summary>
		private void treeView1_DragOver(object sender, DragEventArgs e)
		{
			if (lastTargetNode != null)
				lastTargetNode.BackColor = treeView1.BackColor;
			if (e.Data.GetDataPresent(typeof(TreeNode)))
			{
				var dragged = e.Data.GetData(typeof(TreeNode)) as TreeNode;
				var pt = new Point(e.X, e.Y);
				var p = ((TreeView)sender).PointToClient(pt);
				TreeNode targetNode = ((TreeView)sender).GetNodeAt(p);
				if (targetNode != null && targetNode.Tag != null)
				{
					var targetTarget = getDropTargetNode(dragged, targetNode, pt);
					if (targetTarget.RootNode != null)
					{
						targetNode.BackColor = Color.Aquamarine;
						lastTargetNode = targetNode;
					}
				}
			}
		}
		
		private void treeView1_DragLeave(object sender, EventArgs e)
		{
			if (lastTargetNode != null)
			{
				lastTargetNode.BackColor = treeView1.BackColor;
				lastTargetNode = null;
			}
		}
		#endregion

		/// <summary>
		/// Owner-drawn items. Index -1 draws the localised prompt for "no field chosen" without
		/// painting a background. Selected items use the highlight text colour, and the text is
		/// drawn 3 pixels from the left and 1 from the top.
		/// </summary>
		private void cbField_DrawItem(object sender, DrawItemEventArgs e)
		{
			
			string text;
			Color color;
            if (e.Index == -1)
			{
				var emptyText = getText("EmptyField", "(Vyberte pole...)");
				text = emptyText;
			}
			else
			{
				text = cbField.Items[e.Index] as string;
				e.DrawBackground();
			}
			color = cbField.ForeColor;
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				color = SystemColors.HighlightText;
			using (Brush br = new SolidBrush(color))
			{	
				e.Graphics.DrawString(text, cbField.Font,
				                      br, e.Bounds.Left + 3, e.Bounds.Top + 1);
			}
		}
		#region STATIC
		public static string getConditionsDescription(GroupingConditions conditions)
		{
			return getConditionsTreeDescription(conditions);
		}

		/// <summary>
		/// Joins each group's children with the group's ShortLogicalOperator text and puts each
		/// subgroup in parentheses. For example, an AND group holding a, b and an OR group (c, d)
		/// gives "a AND b AND (c OR d)" when those texts are AND and OR. The operator text goes
		/// only between children and never before the first one.
		/// </summary>
		private static string getConditionsTreeDescription(GroupingConditionTree conditions)
		{
			var result = string.Empty;
			for (int i = 0; i < conditions.ChildItems.Count; i++)
			{
				if (!string.IsNullOrEmpty(result))
					result = result + " " + getCondText("ShortLogicalOperator." + conditions.LogicalOperator) + " ";
				var childItem = conditions.ChildItems[i];
				if (childItem is GroupingConditionTree)
					result = result + "(" + getConditionsTreeDescription(childItem as GroupingConditionTree) + ")";
				else
					result += getConditionCaption(childItem as GroupingCondition);
			}
			return result;
		}

		private static string  getCondText(string key)
		{			
			return getCondText(key, string.Empty);
		}

		/// <summary>
		/// Returns the translation for key, or def when no language manager exists or no
		/// translation is found.
		/// </summary>
		private static string getCondText(string key, string def)
		{
			var result = getText(key, string.Empty);
			if (!string.IsNullOrEmpty(result))
				return result;
			if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
			{
				result = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.ConditionsControl." + key);
				if (string.IsNullOrEmpty(result))
					result = def;
				return result;
			}
			else
				return def;
		}
		#endregion
		#region METHODS
		private void eNumValue_ValueChanged(object sender, EventArgs e)
		{
			if (!eventsLocked())
			{
				if (CurrentCondition != null)
				{
					// The decimal value is truncated to an int and stored as text; the designer
					// limits the editor to 0 through 255.
					CurrentCondition.TestValue = ((int)eNumValue.Value).ToString();
					CurrentConditionUpdated();
				}
			}
		}

		private void cbChar_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (eventsLocked())
				return;
			// Covers picking one of the listed characters; the list text is stored as shown.
			if (CurrentCondition != null && cbChar.SelectedIndex != -1)
			{
				CurrentCondition.CharToCount = cbChar.Text;
				CurrentConditionUpdated();
			}	
		}

		private void cbChar_TextUpdate(object sender, EventArgs e)
		{
			if (eventsLocked())
				return;
			// Covers typed characters; an empty text is ignored, so clearing the box keeps the
			// previous character.
			if (CurrentCondition != null && !string.IsNullOrEmpty(cbChar.Text))
			{
				CurrentCondition.CharToCount = cbChar.Text;
				CurrentConditionUpdated();
			}	
		}
		#endregion
		#region DESIGNER CODE
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Designer layout. The tree nodes and the field and logical operator items set here are
        /// replaced at runtime by the constructor's fill methods and by setting Conditions.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Nová podmínka");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("AND-musí platit vše", new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.panelBottom = new System.Windows.Forms.Panel();
            this.pnlCondition = new System.Windows.Forms.Panel();
            this.cbChar = new PKComboBox();
            this.btnDeleteCondition = new System.Windows.Forms.Button();
            this.cbOperator = new PKComboBox();
            this.cbField = new PKNullComboBox();
            this.eNumValue = new System.Windows.Forms.NumericUpDown();
            this.eValue = new System.Windows.Forms.TextBox();
            this.pnlLogicalOperator = new System.Windows.Forms.Panel();
            this.btnDeleteGroup = new System.Windows.Forms.Button();
            this.cbLogicalOperator = new PKComboBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAddNOT = new System.Windows.Forms.Button();
            this.btnAddAND = new System.Windows.Forms.Button();
            this.btnAddOr = new System.Windows.Forms.Button();
            this.panelBottom.SuspendLayout();
            this.pnlCondition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eNumValue)).BeginInit();
            this.pnlLogicalOperator.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.pnlCondition);
            this.panelBottom.Controls.Add(this.pnlLogicalOperator);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 200);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(394, 40);
            this.panelBottom.TabIndex = 3;
            // 
            // pnlCondition
            // 
            this.pnlCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCondition.Controls.Add(this.cbChar);
            this.pnlCondition.Controls.Add(this.btnDeleteCondition);
            this.pnlCondition.Controls.Add(this.cbOperator);
            this.pnlCondition.Controls.Add(this.cbField);
            this.pnlCondition.Controls.Add(this.eNumValue);
            this.pnlCondition.Controls.Add(this.eValue);
            this.pnlCondition.Location = new System.Drawing.Point(3, 6);
            this.pnlCondition.Name = "pnlCondition";
            this.pnlCondition.Size = new System.Drawing.Size(385, 31);
            this.pnlCondition.TabIndex = 1;
            this.pnlCondition.Visible = false;
            // 
            // cbChar
            // 
            this.cbChar.FormattingEnabled = true;
            this.cbChar.Items.AddRange(new object[] {
            "-",
            ".",
            ",",
            "/",
            "|",
            "(mezera)"});
            this.cbChar.Location = new System.Drawing.Point(265, 3);
            this.cbChar.Name = "cbChar";
            this.cbChar.Size = new System.Drawing.Size(37, 21);
            this.cbChar.TabIndex = 4;
            this.cbChar.Visible = false;
            this.cbChar.SelectedIndexChanged += new System.EventHandler(this.cbChar_SelectedIndexChanged);
            this.cbChar.TextUpdate += new System.EventHandler(this.cbChar_TextUpdate);
            // 
            // btnDeleteCondition
            // 
            this.btnDeleteCondition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteCondition.Location = new System.Drawing.Point(359, 4);
            this.btnDeleteCondition.Name = "btnDeleteCondition";
            this.btnDeleteCondition.Size = new System.Drawing.Size(25, 23);
            this.btnDeleteCondition.TabIndex = 2;
            this.btnDeleteCondition.Text = "×";
            this.btnDeleteCondition.UseVisualStyleBackColor = true;
            this.btnDeleteCondition.Click += new System.EventHandler(this.button1_Click);
            // 
            // cbOperator
            // 
            this.cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOperator.FormattingEnabled = true;
            this.cbOperator.Location = new System.Drawing.Point(136, 4);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Size = new System.Drawing.Size(125, 21);
            this.cbOperator.TabIndex = 0;
            this.cbOperator.SelectedIndexChanged += new System.EventHandler(this.cbOperator_SelectedIndexChanged);
            this.cbOperator.Format += new ListControlConvertEventHandler(this.cbOperator_Format);
            // 
            // cbField
            // 
            this.cbField.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbField.EmptyFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbField.EmptyForeColor = System.Drawing.SystemColors.GrayText;
            this.cbField.EmptyText = "(Vyberte pole...)";
            this.cbField.FormattingEnabled = true;
            this.cbField.Items.AddRange(new object[] {
            "Katalogové číslo",
            "Název výrobku",
            "EAN",
            "Vlastní text 1",
            "Vlastní text 2",
            "Vlastní text 3",
            "Vlastní text 4",
            "Vlastní text 5",
            "Vlastní číslo 1",
            "Vlastní číslo 2",
            "Vlastní číslo 3",
            "Vlastní číslo 4",
            "Vlastní číslo 5",
            "Příznak Tip",
            "Příznak Akce",
            "Příznak Novinka",
            "Příznak Výprodej",
            "Příznak Připravuje se",
            "Vlastní příznak 1",
            "Vlastní příznak 2",
            "Vlastní příznak 3",
            "Vlastní příznak 4",
            "Vlastní příznak 5",
            "Vlastní příznak 6",
            "Vlastní příznak 7",
            "Vlastní příznak 8",
            "Vlastní příznak 9",
            "Vlastní příznak 10",
            "Skrytá položka seskupení"});
            this.cbField.Location = new System.Drawing.Point(3, 4);
            this.cbField.Margin = new System.Windows.Forms.Padding(0);
            this.cbField.Name = "cbField";
            this.cbField.Size = new System.Drawing.Size(130, 21);
            this.cbField.TabIndex = 0;
            this.cbField.SelectedIndexChanged += new System.EventHandler(this.cbField_SelectedIndexChanged);
            // 
            // eNumValue
            // 
            this.eNumValue.Location = new System.Drawing.Point(304, 4);
            this.eNumValue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.eNumValue.Name = "eNumValue";
            this.eNumValue.Size = new System.Drawing.Size(49, 20);
            this.eNumValue.TabIndex = 3;
            this.eNumValue.ValueChanged += new System.EventHandler(this.eNumValue_ValueChanged);
            // 
            // eValue
            // 
            this.eValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.eValue.Location = new System.Drawing.Point(267, 5);
            this.eValue.Name = "eValue";
            this.eValue.Size = new System.Drawing.Size(86, 20);
            this.eValue.TabIndex = 1;
            this.eValue.TextChanged += new System.EventHandler(this.eValue_TextChanged);
            // 
            // pnlLogicalOperator
            // 
            this.pnlLogicalOperator.Controls.Add(this.btnDeleteGroup);
            this.pnlLogicalOperator.Controls.Add(this.cbLogicalOperator);
            this.pnlLogicalOperator.Location = new System.Drawing.Point(2, 9);
            this.pnlLogicalOperator.Name = "pnlLogicalOperator";
            this.pnlLogicalOperator.Size = new System.Drawing.Size(242, 28);
            this.pnlLogicalOperator.TabIndex = 0;
            this.pnlLogicalOperator.Visible = false;
            // 
            // btnDeleteGroup
            // 
            this.btnDeleteGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteGroup.Location = new System.Drawing.Point(212, 2);
            this.btnDeleteGroup.Name = "btnDeleteGroup";
            this.btnDeleteGroup.Size = new System.Drawing.Size(25, 23);
            this.btnDeleteGroup.TabIndex = 3;
            this.btnDeleteGroup.Text = "×";
            this.btnDeleteGroup.UseVisualStyleBackColor = true;
            this.btnDeleteGroup.Click += new System.EventHandler(this.btnDeleteGroup_Click);
            // 
            // cbLogicalOperator
            // 
            this.cbLogicalOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLogicalOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogicalOperator.FormattingEnabled = true;
            this.cbLogicalOperator.Items.AddRange(new object[] {
            "platí všechny současně (AND)",
            "platí alespoň jedna podmínka (OR)"});
            this.cbLogicalOperator.Location = new System.Drawing.Point(2, 2);
            this.cbLogicalOperator.Name = "cbLogicalOperator";
            this.cbLogicalOperator.Size = new System.Drawing.Size(204, 21);
            this.cbLogicalOperator.TabIndex = 0;
            this.cbLogicalOperator.Format += new ListControlConvertEventHandler(this.cbLogicalOperator_Format);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.treeView1);
            this.panelTop.Controls.Add(this.splitter1);
            this.panelTop.Controls.Add(this.panel1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(394, 200);
            this.panelTop.TabIndex = 4;
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            treeNode1.ForeColor = System.Drawing.Color.Silver;
            treeNode1.Name = "Node1";
            treeNode1.Text = "Nová podmínka";
            treeNode2.Name = "RootNode";
            treeNode2.Text = "AND-musí platit vše";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode2});
            this.treeView1.Size = new System.Drawing.Size(241, 200);
            this.treeView1.TabIndex = 3;
            this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
            this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
            this.treeView1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
            this.treeView1.DragLeave += new System.EventHandler(this.treeView1_DragLeave);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(241, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 200);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAddNOT);
            this.panel1.Controls.Add(this.btnAddAND);
            this.panel1.Controls.Add(this.btnAddOr);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(244, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 200);
            this.panel1.TabIndex = 4;
            // 
            // btnAddNOT
            // 
            this.btnAddNOT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddNOT.Location = new System.Drawing.Point(5, 69);
            this.btnAddNOT.Name = "btnAddNOT";
            this.btnAddNOT.Size = new System.Drawing.Size(138, 23);
            this.btnAddNOT.TabIndex = 3;
            this.btnAddNOT.Text = "Přidat skupinu NOT";
            this.btnAddNOT.UseVisualStyleBackColor = true;
            this.btnAddNOT.Click += new System.EventHandler(this.button4_Click);
            // 
            // btnAddAND
            // 
            this.btnAddAND.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddAND.Location = new System.Drawing.Point(5, 42);
            this.btnAddAND.Name = "btnAddAND";
            this.btnAddAND.Size = new System.Drawing.Size(138, 23);
            this.btnAddAND.TabIndex = 2;
            this.btnAddAND.Text = "Přidat skupinu AND";
            this.btnAddAND.UseVisualStyleBackColor = true;
            this.btnAddAND.Click += new System.EventHandler(this.btnAddAND_Click);
            // 
            // btnAddOr
            // 
            this.btnAddOr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddOr.Location = new System.Drawing.Point(5, 15);
            this.btnAddOr.Name = "btnAddOr";
            this.btnAddOr.Size = new System.Drawing.Size(138, 23);
            this.btnAddOr.TabIndex = 1;
            this.btnAddOr.Text = "Přidat skupinu OR";
            this.btnAddOr.UseVisualStyleBackColor = true;
            this.btnAddOr.Click += new System.EventHandler(this.btnAddOr_Click);
            // 
            // ConditionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Name = "ConditionsControl";
            this.Size = new System.Drawing.Size(394, 240);
            this.panelBottom.ResumeLayout(false);
            this.pnlCondition.ResumeLayout(false);
            this.pnlCondition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eNumValue)).EndInit();
            this.pnlLogicalOperator.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        #region LOCAL_VARS
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlLogicalOperator;
        private PKComboBox cbLogicalOperator;
        private System.Windows.Forms.Panel pnlCondition;
        private System.Windows.Forms.TextBox eValue;
        private PKComboBox cbOperator;
        private PKNullComboBox cbField;
        private System.Windows.Forms.Button btnDeleteCondition;
        private System.Windows.Forms.Button btnAddOr;
        private System.Windows.Forms.Button btnAddAND;
        private System.Windows.Forms.Button btnAddNOT;
        private System.Windows.Forms.Button btnDeleteGroup;
        private System.Windows.Forms.NumericUpDown eNumValue;
        private PKComboBox cbChar;
        private IContainer components = null;
		#endregion
    }
}
