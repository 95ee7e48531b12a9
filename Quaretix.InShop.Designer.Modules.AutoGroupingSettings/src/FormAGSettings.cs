/*
 * Edits the automatic grouping settings kept in the global settings section with code
 * "Autogrouping". LoadSetting reads that section into a working AllGroupingOptions and keeps a
 * snapshot copy. The rules grid, the aggregation combos and grid, and the option checkboxes are
 * filled from the working options. Rule edits go through GroupingRuleWizard. On save, the control
 * values are read back, and the options are written to the section only when they differ from the
 * snapshot. Two SOAP calls, the grouping run and the status check, finish on other threads and use
 * Invoke to update the status button and its tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Exchange;
using Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard;
using Quaretix.InShop.Designer.Modules.Cataloge.ExportCatalog;
using Quaretix.InShop.Designer.Modules.SettingsModule.SettingsEditor;
using Quaretix.InShop.Modules.Custom.AutoGrouping;
using QuaretixToozlServices.Desktop.Utils;
using Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Controls;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings
{
	public partial class FormAGSettings : Form
	{
		#region moduleConstructors
		/// <summary>
		/// Working options that every editor on the form reads and writes; LoadSetting creates it
		/// when still null, and the GroupingOptions property exposes it.
		/// </summary>
		private AllGroupingOptions _groupingOptions;
		/// <summary>
		/// Snapshot taken right after loading; AcceptAndSave compares the working options against
		/// it with Equals to decide whether anything needs saving.
		/// </summary>
		private AllGroupingOptions _originalGroupingOptions;
		/// <summary>
		/// Compared with the current row's Tag so the rule detail is not rebuilt when the current
		/// cell moves within the same rule's row.
		/// </summary>
		private GroupingRule _showingRule;
		private bool _readOnly = false;

		/// <summary>
		/// Settings section that the options are loaded from and saved to; it is either fetched by
		/// its code or newly created in LoadSetting.
		/// </summary>
		private GlobalSettSection _section;

		/// <summary>
		/// IDs of the combo rows in gridAggregableSigns. acceptAggregableSigns treats any ID that
		/// does not start with "NUMBER" (case-insensitive) as a sign, so no entry here may start
		/// with that prefix.
		/// </summary>
		private readonly string[] signs = new string[] { "Newbie", "Action", "Tip", "Preparing", "Sale", "SaleForbidden", "Forbidden", "Hidden", "Sign1", "Sign2", "Sign3", "Sign4", "Sign5", "Sign6", "Sign7", "Sign8", "Sign9", "Sign10" };
		/// <summary>
		/// Each ID starts with "Number", which is how acceptAggregableSigns sends these grid rows
		/// to the number list instead of the sign list.
		/// </summary>
		private readonly string[] ownNumbers = new string[] { "Number1", "Number2", "Number3", "Number4", "Number5" };
		
		#region constructors
		/// <summary>
		/// Form placement is registered only when the infrastructure exists. The designer's text
		/// items in three combos are then replaced with enum values in Enum.GetValues order, so
		/// each SelectedIndex equals the position in that array. Their Format handlers turn the
		/// values into localized text.
		/// </summary>
		public FormAGSettings()
		{
			InitializeComponent();
			if (InstanceInfo.Infrastructure != null)
				InstanceInfo.Infrastructure.FormPlacementManager.RegisterForm(this, InstanceInfo.ModuleInstance.ModuleName);

			// Clearing first ensures the combo indexes line up with getSignAggregationModes rather
			// than with the designer's text items.
			cbUpdateMainStoreState.Items.Clear();
			foreach (AllGroupingOptions.SignAggregationModeEnum mode in getSignAggregationModes())
				cbUpdateMainStoreState.Items.Add(mode);

			cbUpdateMainAvailability.Items.Clear();
			foreach (AllGroupingOptions.AggregationModeEnum mode in getAggregationModes())
				cbUpdateMainAvailability.Items.Add(mode);

			cbUpdateMainStoreAmount.Items.Clear();
			foreach (AllGroupingOptions.AggregationModeEnum mode in getAggregationModes())
				cbUpdateMainStoreAmount.Items.Add(mode);
		}
		#endregion
		#endregion
		#region properties
		/// <summary>
		/// Stays null until LoadSetting has run from the form's Load handler.
		/// </summary>
		public AllGroupingOptions GroupingOptions
		{
			get
			{
				return _groupingOptions;
			}
		}

		/// <summary>
		/// The setter only hides or disables the edit controls when set to true; setting it back to
		/// false does not show them again. The edit handlers also check this flag on their own.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return _readOnly;
			}
			set
			{
				_readOnly = value;
				if (_readOnly)
				{
					btnSaveAndClose.Visible = false;
					chkEnabled.Enabled = false;
					btnAddRule.Visible = false;
					btnEditRule.Visible = false;
					btnDeleteRule.Visible = false;
					btnCreateNewRule.Visible = false;
				}
			}
		}
		#endregion

		/// <summary>
		/// Nesting counter: each lockEvents must be matched by one unlockEvents, and eventsLocked
		/// reports true while the counter is above zero.
		/// </summary>
		private int _eventsLock = 0;

		#region methods
		private void lockEvents()
		{
			_eventsLock++;
		}

		private void unlockEvents()
		{
			// The guard keeps the counter at zero or above even after an unmatched unlock.
			if (_eventsLock > 0)
				_eventsLock--;
		}
		
		private bool eventsLocked()
		{
			return _eventsLock > 0;
		}

		/// <summary>
		/// Fills _groupingOptions in place, so the object reference stays the same across calls. An
		/// existing section is prepared for update; a missing one is created and given the code.
		/// The snapshot is taken only after Load, so it matches the stored state. The status button
		/// is enabled only when the shop has a non-empty domain.
		/// </summary>
		private void LoadSetting()
		{
			if (_groupingOptions == null)
			{
				_groupingOptions = new AllGroupingOptions();
			}

			_section = InstanceInfo.Infrastructure.BusinessCore.GetGlobalSettSection("Autogrouping");
			if (_section == null)
			{
				_section = InstanceInfo.Infrastructure.BusinessCore.CreateGlobalSettSection();
				_section.SectionCode = "Autogrouping";
			}
			else
				_section.PrepareForUpdate();
			
			_groupingOptions.Load(_section);

			_originalGroupingOptions = new AllGroupingOptions();
			_groupingOptions.CopyTo(_originalGroupingOptions);

		    if (string.IsNullOrEmpty(InstanceInfo.Infrastructure.ShopInfo.Domain))
		        btnCheckStatus.Enabled = false;
		    else
		        btnCheckStatus.Enabled = true;
		}
		
		/// <summary>
		/// Rebuilds the grid from GroupingOptions.GroupingRules. All rows are added in one call and
		/// then filled by index. Moving the current cell to the first row's name column raises
		/// CurrentCellChanged, which shows that rule's detail. With zero rules, only the panel
		/// visibility changes.
		/// </summary>
		private void ShowRulesInGrid()
		{
			UpdatePanelsVisibility();

			dgRules.Rows.Clear();
			if (GroupingOptions.GroupingRules.Count > 0)
			{
				dgRules.Rows.Add(GroupingOptions.GroupingRules.Count);
				
				for (int i = 0; i < GroupingOptions.GroupingRules.Count; i++)
				{
					var gr = GroupingOptions.GroupingRules[i];
					var row = dgRules.Rows[i];
					showRuleInRow(gr, row);
				}
				dgRules.CurrentCell = dgRules.Rows[0].Cells[1];
			}
		}

		/// <summary>
		/// Zero rules shows the placeholder panel with its create button and hides the tabs and the
		/// enable checkbox. One or more rules does the reverse.
		/// </summary>
		private void UpdatePanelsVisibility()
		{
			pnlNoRules.Visible = (_groupingOptions.GroupingRules.Count == 0);
			tabControl1.Visible = (_groupingOptions.GroupingRules.Count > 0);
			chkEnabled.Visible = (_groupingOptions.GroupingRules.Count > 0);
		}
		
		/// <summary>
		/// The row's Tag holds the rule itself, and every handler that looks up a rule reads it
		/// from there. Cell indexes 0 to 3 follow the designer's column order: enabled, name,
		/// description, condition. Example description: "Podle pole &lt;field caption&gt;, Hlavní
		/// vytvářet podle první položky".
		/// </summary>
		private static void showRuleInRow(GroupingRule rule, DataGridViewRow row)
		{
			row.Tag = rule;
			row.Cells[0].Value = rule.Active;
			row.Cells[1].Value = rule.Name;
			
			var groupingValueDesc = getGroupingValueDescription(rule.GroupingValue);
			
			string howGrouping = groupingValueDesc;
			
			var howMain = string.Empty;
			// Three cases: create a new main product (with a source description when MainSetting
			// and NewMainSetting are set), a main product picked by its grouping field value, or
			// no main products.
			if (rule.CreateMainProductEnabled)
			{
				howMain += "Hlavní vytvářet podle ";
				if (rule.MainSetting != null && rule.MainSetting.NewMainSetting != null)
				{
					howMain += getNewMainSourceDescription(rule.MainSetting.NewMainSetting);
				}
			}
			else if (rule.MainSetting.IsMainProduct)
				howMain += "Hlavní má hodnotu v " + getFieldValueDescription(rule.MainSetting.GroupingValueField);
			else 
				howMain += "Bez hlavních výrobků";
			
			var description = groupingValueDesc + ", " + howMain;
			row.Cells[2].Value = description;
			
			// Null or empty conditions show the localized "IncludeAll" text, which defaults to
			// "vše".
			if (rule.GroupingConditions != null && !rule.GroupingConditions.IsEmpty)
				row.Cells[3].Value = getConditionsDescription(rule.GroupingConditions);
			else
				row.Cells[3].Value = getText("IncludeAll", "vše");
		}
		
		/// <summary>
		/// Maps the source of a newly created main product to text. A source not listed in the
		/// switch gives an empty string. For markedbysignitem, the "Field.&lt;SigningField&gt;"
		/// caption comes from getCondText with an empty default, so an untranslated field leaves
		/// "označené " followed by nothing.
		/// </summary>
		private static string getNewMainSourceDescription(NewMainSetting newMainSetting)
        {
		    var description = string.Empty;
			switch (newMainSetting.Source)
			{
				case NewMainSetting.NewMainSourceEnum.anyitem:
					description = getText("NewMainSourceEnum.anyItem", "libovolné položky");
					break;
                case NewMainSetting.NewMainSourceEnum.firstcataloguenumber:
                    description = getText("NewMainSourceEnum.firstcataloguenumber", "první položky");
                    break;
                case NewMainSetting.NewMainSourceEnum.markedbysignitem:
                    description = string.Format(getText("NewMainSourceEnum.markedbysignitem", "označené {0}"), getCondText("Field." + newMainSetting.SigningField));
					break;
				case NewMainSetting.NewMainSourceEnum.minpriceitem:
					description = getText("NewMainSourceEnum.minpriceitem", "nejlevnější");
					break;
			}

		    return description;
        }
		
		/// <summary>
		/// Prefixes the field description, giving for example "Podle pole Kód (prvních 3 znaků)".
		/// </summary>
		private static string getGroupingValueDescription(FieldValueSetting valueSetting)
		{
			
			return "Podle pole " + getFieldValueDescription(valueSetting);
		}

		/// <summary>
		/// Builds the field caption and, for a partial value, adds the character range in
		/// parentheses. Examples: fixed start 1 with length 3 gives "(prvních 3 znaků)"; fixed
		/// start 4 with length 3 gives "(3 znaků počínaje 4.)"; fixed start 2 and fixed end 5, not
		/// by length, gives "(2.-5. znak)". Any other mix falls through to the from/to
		/// descriptions.
		/// </summary>
		private static string getFieldValueDescription(FieldValueSetting valueSetting)
		{
			
			var caption = getFieldCaption(valueSetting.ValueField);
			
			if (valueSetting.Partial)
			{
				caption += " ";
				if (valueSetting.StartingPosition.positionType == PositionTypeEnum.Fixed && valueSetting.ByLength)
				{
					string desc;
					// A fixed start of 1 or less counts as the beginning of the value, so 0 and 1
					// give the same text.
					if (valueSetting.StartingPosition.fixedPosition <= 1)
					{
						desc = string.Format("prvních {0} znaků", valueSetting.Length);
					}
					else
						desc = string.Format("{0} znaků počínaje {1}.", valueSetting.Length, valueSetting.StartingPosition.fixedPosition);
					
					caption += "(" + desc + ")";
				}
				else if (valueSetting.StartingPosition.positionType == PositionTypeEnum.Fixed && valueSetting.EndingPosition.positionType == PositionTypeEnum.Fixed)
				{
					string desc = string.Format("{0}.-{1}. znak", valueSetting.StartingPosition.fixedPosition, valueSetting.EndingPosition.fixedPosition);
					caption += "(" + desc + ")";
				}
				else
				{
					var partialFromPosition = getPartialFromPosition(valueSetting);
					
					if (valueSetting.ByLength)
					{
						caption += "(" + string.Format("{0} znaků", valueSetting.Length) + " od " + partialFromPosition + ")";
					}
					else
					{
						var partialToPosition = getPartialToPosition(valueSetting);
						
						caption += "(od " + partialFromPosition + " do " + partialToPosition + ")";
					}
				}
			}
			return caption;
		}

		/// <summary>
		/// Looks the caption up under "Field.&lt;name&gt;" and falls back to the raw field name
		/// when no translation exists.
		/// </summary>
		private static string getFieldCaption(string fieldName)
		{
			return getCondText("Field."+fieldName, fieldName);
		}

		private string boolToString(bool value)
		{
			if (value)
				return getText("TRUE", "Ano");
			else
				return getText("FALSE", "Ne");
		}

		/// <summary>
		/// Describes the end of a partial range. End types not listed in the switch leave only the
		/// shift text. A non-zero shift is appended with its absolute value: End with shift 2 gives
		/// "konce -2 zn", and shift -2 gives "konce +2 zn".
		/// </summary>
		private static string getPartialToPosition(FieldValueSetting fieldSetting)
		{
			string description = string.Empty;
			switch (fieldSetting.EndingPosition.positionType)
			{
				case PositionTypeEnum.Fixed:
					description = fieldSetting.EndingPosition.fixedPosition + ". znaku";
					break;
				case PositionTypeEnum.FirstChar:
					description = string.Format(getText("EndingPosition.FirstChar", "znaku '{0}'"), fieldSetting.EndingPosition.specificChar);
					break;
				case PositionTypeEnum.LastChar:
					description = string.Format(getText("EndingPosition.LastChar", "posledního znaku '{0}'"), fieldSetting.EndingPosition.specificChar);
					break;
				case PositionTypeEnum.End:
					description = getText("EndingPosition.End", "konce");
					break;
			}
			
			if (fieldSetting.EndingPosition.shift != 0)
			{
				if (fieldSetting.EndingPosition.shift > 0)
					description += " -";
				else
					description += " +";
				
				description += Math.Abs(fieldSetting.EndingPosition.shift).ToString() + " " + getText("char", "zn");
			}
			return description;
		}
		
		/// <summary>
		/// Same as getPartialToPosition but for the start. There is no End case here, and the shift
		/// keeps its own sign: Fixed 3 with shift 1 gives "3. znaku +1 zn".
		/// </summary>
		private static string getPartialFromPosition(FieldValueSetting fieldSetting)
		{
			string description = string.Empty;
			switch (fieldSetting.StartingPosition.positionType)
			{
				case PositionTypeEnum.Fixed:
					description = fieldSetting.StartingPosition.fixedPosition + ". znaku";
					break;
				case PositionTypeEnum.FirstChar:
					description = string.Format(getText("StartingPosition.FirstChar",  "znaku '{0}'"), fieldSetting.StartingPosition.specificChar);
					break;
				case PositionTypeEnum.LastChar:
					description = string.Format(getText("StartingPosition.LastChar", "posledního znaku '{0}'"), fieldSetting.StartingPosition.specificChar);
					break;
			}
			if (fieldSetting.StartingPosition.shift != 0)
			{
				if (fieldSetting.StartingPosition.shift > 0)
					description += " +";
				else
					description += " -";
				
				description += Math.Abs(fieldSetting.StartingPosition.shift).ToString() + " " + getText("char", "zn");
			}
			return description;
		}

		/// <summary>
		/// The Add* helpers are thin wrappers over detailGrid. In each AddRow overload, the key is
		/// both the item ID and the localization key, and the shorter overloads pass default margin
		/// 0 and non-bold.
		/// </summary>
		private void AddHeader(string key, string header)
		{
			detailGrid.AddHeader(key, header, true, 0);
		}

		private void AddText(string key, string header)
		{
			detailGrid.AddStringPropertyItemReadOnly(key, header, string.Empty, false, false, 0);
		}

		private void AddRow(string key, string defCaption, string value)
		{
			AddRow(key, defCaption, value, false);
		}

		private void AddRow(string key, string defCaption, string value, bool bold)
		{
			AddRow(key, defCaption, value, 0, bold);
		}
		
		private void AddRow(string key, string defCaption, string value, int leftMargin)
		{
			AddRow(key, defCaption, value, leftMargin, false);
		}

		private void AddRow(string key, string defCaption, string value, int leftMargin, bool bold)
		{
			detailGrid.AddStringPropertyItemReadOnly(key, getText(key, defCaption), value, false, bold, leftMargin);
		}
		
		private void AddRow(string key, string defCaption, bool value)
		{
			detailGrid.AddBooleanPropertyItem(key, getText(key, defCaption), value, false);
		}
		
		private void AddRow(string key, string defCaption, int value)
		{
			AddRow(key, defCaption, value, 0);
		}
		
		private void AddRow(string key, string defCaption, int value, int leftMargin)
		{
			detailGrid.AddIntegerPropertyItem(key, getText(key, defCaption), value, false, leftMargin);
		}
		
		/// <summary>
		/// Looks up "FormAGSettings.&lt;key&gt;" and returns def when the translation is null or
		/// empty or when there is no language manager. It expects InstanceInfo.Infrastructure to be
		/// set.
		/// </summary>
		private static string getText(string key, string def)
		{
			if (InstanceInfo.Infrastructure.LanguageManager != null)
			{
				var caption = InstanceInfo.Infrastructure.LanguageManager.GetString("FormAGSettings." + key);
				if (string.IsNullOrEmpty(caption))
					caption = def;
				return caption;
			}
			else
				return def;
		}

		#endregion
		#region events
		/// <summary>
		/// The new rule is added to the options before naming, so the default name uses the new
		/// count: adding a third rule gives "Pravidlo 3". The row is appended and selected, and its
		/// detail is shown. Panel visibility is not updated here; btnCreateNewRule_Click does that.
		/// </summary>
		private void btnAddRule_Click(object sender, EventArgs e)
		{
			if (ReadOnly)
				return;
			var dlg = new GroupingRuleWizard();
			var res = dlg.ShowDialog();
			if (res == DialogResult.OK)
			{
				var rule = dlg.Rule;
				GroupingOptions.GroupingRules.Add(rule);
				if (string.IsNullOrEmpty(rule.Name))
					rule.Name = "Pravidlo " + GroupingOptions.GroupingRules.Count.ToString();
				var newRowIdex = dgRules.Rows.Add();
				showRuleInRow(rule, dgRules.Rows[newRowIdex]);
				dgRules.CurrentCell = dgRules.Rows[newRowIdex].Cells[1];
				ShowRuleDetail(rule);
			}
		}
		
		/// <summary>
		/// Skips the detail rebuild when the current row still carries the rule already shown.
		/// </summary>
		private void dgRules_CurrentCellChanged(object sender, EventArgs e)
		{
			if (dgRules.CurrentRow != null)
			{
				if (_showingRule != dgRules.CurrentRow.Tag)
					ShowRuleDetail(dgRules.CurrentRow.Tag as GroupingRule);
			}
		}
		
		private void panel3_Paint(object sender, PaintEventArgs e)
		{
			
		}
		/// <summary>
		/// LoadSetting must run before the fill methods because they all read _groupingOptions. The
		/// event counter is released in finally, so an exception while filling cannot leave it
		/// raised.
		/// </summary>
		private void FormAGSettings_Load(object sender, EventArgs e)
		{
			if (InstanceInfo.Infrastructure != null)
				InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
			
			LoadSetting();
			
			lockEvents();
			try 
			{
				ShowRulesInGrid();
				showAggregableSigns();
				showOptions();
			} finally 
			{
				unlockEvents();
			}
		}

		/// <summary>
		/// Copies the three flags into the checkboxes; acceptOptions reads them back unless the
		/// form is read-only.
		/// </summary>
		private void showOptions()
		{
			chkEnabled.Checked = _groupingOptions.Enabled;
			chkDebugEnabled.Checked = _groupingOptions.DebugEnabled;
			chkManualMode.Checked = _groupingOptions.ManualMode;
		}
		
		private void acceptOptions()
		{
			if (ReadOnly)
				return;
			_groupingOptions.Enabled = chkEnabled.Checked;
			_groupingOptions.DebugEnabled = chkDebugEnabled.Checked;
			_groupingOptions.ManualMode = chkManualMode.Checked;
		}

		public GroupingRule CurrentRule
		{
			get
			{
				return getCurrentRule();
			}
		}
		
		/// <summary>
		/// Returns null when there is no current row or when its Tag is not a GroupingRule.
		/// </summary>
		private GroupingRule getCurrentRule()
		{
			if (dgRules.CurrentRow != null)
				return dgRules.CurrentRow.Tag as GroupingRule;
			else
				return null;
		}
		
		private void btnEditRule_Click(object sender, EventArgs e)
		{
			if (CurrentRule == null)
				return;
			
			doEditRule(CurrentRule);
		}

		/// <summary>
		/// The wizard works on a copy made with the copy constructor, so Cancel leaves the stored
		/// rule unchanged. On OK, the result is copied into the current row's rule (CurrentRule),
		/// not into editedRule, and that row and the detail are redrawn.
		/// </summary>
		private void doEditRule(GroupingRule editedRule)
		{
			if (ReadOnly)
				return;
			var ruleToEdit = new GroupingRule(editedRule);
			var dlg = new GroupingRuleWizard();
			dlg.Rule = ruleToEdit;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				dlg.Rule.CopyTo(CurrentRule);
				showRuleInRow(CurrentRule, dgRules.CurrentRow);
				ShowRuleDetail(CurrentRule);
			}
		}
		
		/// <summary>
		/// The Save button also has DialogResult.OK, so the dialog closes after this handler runs.
		/// </summary>
		void button1_Click(object sender, EventArgs e)
		{
			AcceptAndSave();
		}

		/// <summary>
		/// Controls are read back into the options first. EnsureGlobalOptions runs before the
		/// comparison, so whatever it adjusts is part of the comparison against the snapshot.
		/// </summary>
		private void AcceptAndSave()
		{
			if (ReadOnly)
				return;
			acceptAggregableSigns();
			acceptOptions();
	
			_groupingOptions.EnsureGlobalOptions();
			
			if (!_groupingOptions.Equals(_originalGroupingOptions))
				_groupingOptions.Save(_section); // only if changed
		}

		private void chkEnabled_CheckedChanged(object sender, EventArgs e)
		{
			
		}
		#endregion

		private static string getConditionsDescription(GroupingConditions conditions)
		{
			return ConditionsControl.getConditionsDescription(conditions);
		}
		
		private static string getCondText(string key)
		{
			return getCondText(key, string.Empty);
		}
		
		/// <summary>
		/// Two-level lookup: "FormAGSettings.&lt;key&gt;" first, then
		/// "AGSettingsWizard.ConditionsControl.&lt;key&gt;", then def. The one-argument overload
		/// passes an empty default, so a key with no translation at either level yields "".
		/// </summary>
		private static string getCondText(string key, string def)
		{
			
			var varText = getText(key, string.Empty);
			if (!string.IsNullOrEmpty(varText))
				return varText;
			else if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
			{
				varText = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.ConditionsControl." + key);
				if (string.IsNullOrEmpty(varText))
					varText = def;
				return varText;
			}
			else
				return def;
		}
		
		/// <summary>
		/// Builds "&lt;field caption&gt; &lt;operator caption&gt;" and appends the test value
		/// unless the operator is unary; string fields get quotes. Example: a string field with
		/// operator "contains" and value abc gives "&lt;caption&gt; &lt;op caption&gt; 'abc'".
		/// </summary>
		private static string getConditionCaption(GroupingCondition condition)
		{
			
			var fieldName = condition.FieldValue.ValueField;
			var fieldCaption = getCondText("Field."+fieldName, fieldName);
			var operatorName = condition.Operator;
			var operatorCaption = getCondText("Operator."+operatorName, operatorName);
			
			var caption = fieldCaption + " " + operatorCaption;
			if (!ConditionsControl.isUnaryOperator(operatorName))
			{
				if (ConditionsControl.isStringField(fieldName))
				{
					caption += " '" + condition.TestValue + "'";
				}
				else
					caption += " " + condition.TestValue;
			}
			return caption;
		}
		
		/// <summary>
		/// Reuses the add handler. A count of exactly one afterwards means the first rule was just
		/// created, so the panels are switched and grouping is enabled. If the wizard was
		/// cancelled, the count stays 0 and nothing changes.
		/// </summary>
		private void btnCreateNewRule_Click(object sender, EventArgs e)
		{
			btnAddRule_Click(sender, e);
			if (GroupingOptions.GroupingRules.Count == 1)
			{
				UpdatePanelsVisibility();
				chkEnabled.Checked = true;
			}
		}
		
		private void pnlNoRules_Resize(object sender, EventArgs e)
		{
			// Centers the button horizontally: a 799-pixel-wide panel and a 167-pixel button give
			// Left = 316.
			btnCreateNewRule.Left = (pnlNoRules.ClientRectangle.Width - btnCreateNewRule.Width) / 2;
		}
		
		/// <summary>
		/// Asks for confirmation, then removes the rule from the options and its row from the grid.
		/// Updating visibility afterwards brings back the placeholder panel when the last rule is
		/// deleted.
		/// </summary>
		private void btnDeleteRule_Click(object sender, EventArgs e)
		{
			if( CurrentRule == null)
				return;
			var caption = getText("captionDeleteRule", "Odstranit pravidlo");
			var msg = string.Format(getText("queryDeleteRule", "Opravdu si přejete odstranit pravidlo seskupení '{0}'?"), CurrentRule.Name);
			if ( StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				_groupingOptions.GroupingRules.Remove(CurrentRule);
				dgRules.Rows.Remove(dgRules.CurrentRow);
				UpdatePanelsVisibility();
			}
		}
		
		/// <summary>
		/// Column 0 (checkbox) updates Active and column 1 updates Name. A null name cell is
		/// ignored, so clearing the text keeps the previous name.
		/// </summary>
		private void dgRules_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (CurrentRule == null)
				return;
			if (e.ColumnIndex == 0)
			{
				if (dgRules.CurrentRow.Cells[0].Value is bool)
				{
					CurrentRule.Active = (bool)dgRules.CurrentRow.Cells[0].Value;
					ShowRuleDetail(CurrentRule);
				}
			}
			if (e.ColumnIndex == 1)
			{
				if (dgRules.CurrentRow.Cells[1].Value != null)
				{
					CurrentRule.Name = dgRules.CurrentRow.Cells[1].Value.ToString();
					ShowRuleDetail(CurrentRule);
				}
			}
		}
		
		private void dgRules_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Excludes the header row, whose RowIndex is -1.
			if (e.RowIndex >= 0 && e.RowIndex < dgRules.Rows.Count)
			{
				var rule = dgRules.Rows[e.RowIndex].Tag as GroupingRule;
				if (rule != null)
					doEditRule(rule);
			}
		}
		
		/// <summary>
		/// Applies the checkbox value on each dirty-state change of column 0, in addition to the
		/// end-edit handler.
		/// </summary>
		private void dgRules_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (dgRules.CurrentCell == null || CurrentRule == null)
				return;
			if (dgRules.CurrentCell.ColumnIndex == 0)
			{
				if (dgRules.CurrentRow.Cells[0].Value is bool)
				{
					CurrentRule.Active = (bool)dgRules.CurrentRow.Cells[0].Value;
					ShowRuleDetail(CurrentRule);
				}
			}
		}
		
		/// <summary>
		/// Case-insensitive match on SignName; returns null when the sign has no entry.
		/// </summary>
		private AllGroupingOptions.AggregableSign getAggregableSign(string signName)
		{
			foreach( var sign in _groupingOptions.MainStoreAggregateSigns)
			{
				if (sign.SignName.ToLower() == signName.ToLower())
					return sign;
			}
			return null;
		}
		
		/// <summary>
		/// Case-insensitive match on PropertyName; returns null when the number has no entry.
		/// </summary>
		private AllGroupingOptions.AggregableNumber getAggregableNumber(string numName)
		{
			foreach( var number in _groupingOptions.MainStoreAggregateNumbers)
			{
				if (number.PropertyName.ToLower() == numName.ToLower())
					return number;
			}
			return null;
		}
		
		/// <summary>
		/// Selects each combo by the position of the stored enum value. For the min/max combo,
		/// index 0 means UseMinItemsAvailability. That combo is hidden when the availability mode's
		/// underlying value is 0. The aggregation grid is then rebuilt inside
		/// BeginUpdate/EndUpdate: one combo row per sign and one AggregateNumberControl row per own
		/// number.
		/// </summary>
		private void showAggregableSigns()
		{
			cbUpdateMainStoreState.SelectedIndex = getSignAggregationModeIndex(_groupingOptions.UpdateMainStoreState);
			cbUpdateMainAvailability.SelectedIndex = getAggregationModeIndex(_groupingOptions.UpdateMainAvailability);
			if (_groupingOptions.UseMinItemsAvailability)
				cbUseMinMaxAvailability.SelectedIndex = 0;
			else
				cbUseMinMaxAvailability.SelectedIndex = 1;

			cbUseMinMaxAvailability.Visible = (int)_groupingOptions.UpdateMainAvailability != 0;

			cbUpdateMainStoreAmount.SelectedIndex = getAggregationModeIndex(_groupingOptions.UpdateMainStoreAmount);

			gridAggregableSigns.BeginUpdate();
			gridAggregableSigns.DeleteItems();
			// The same mode array serves every sign row, so a row's stored index is a position in
			// Enum.GetValues.
			object[] modes = getSignAggregationModesAsObjects();
			foreach (var signName in signs)
			{
				// A sign with no stored entry shows the none mode.
				var curMode = AllGroupingOptions.SignAggregationModeEnum.none;
				var sign = getAggregableSign(signName);
				if (sign != null)
				{
					curMode = sign.Mode;
				}
				var curModeIndex = getSignAggregationModeIndex(curMode);
				gridAggregableSigns.AddComboBoxPropertyItem(signName, getFieldCaption(signName), curModeIndex, modes, false, false);
			}
			modes = getNumberAggregationModesAsObjects();
			foreach(var numName in ownNumbers)
			{
				var number = getAggregableNumber(numName);
				if (number == null)
				{
					// An absent number gets a fresh object carrying its name, so every ownNumbers
					// row has a value object.
					number = new AllGroupingOptions.AggregableNumber();
					number.PropertyName = numName;
				}
				var control = new AggregateNumberControl();
				control.OnDataChanged += numberControl_OnDataChanged;
				gridAggregableSigns.AddCustomPropertyItem(numName, getFieldCaption(numName), control, number, false, false);
				control.Dock = DockStyle.Fill; // must be assigned after adding to the grid, otherwise it'll be overwritten by the grid.
			}
			gridAggregableSigns.EndUpdate();
		}
		
		private void numberControl_OnDataChanged(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Boxes each enum value into an object array for the grid's combo items.
		/// getNumberAggregationModesAsObjects does the same for number modes.
		/// </summary>
		private static object[] getSignAggregationModesAsObjects()
		{
			AllGroupingOptions.SignAggregationModeEnum[] modes = getSignAggregationModes();
			object[] res = new object[modes.Length];
			for( int i = 0; i < modes.Length; i++)
				res[i] = modes[i];
			return res;
		}
		
		private static object[] getNumberAggregationModesAsObjects()
		{
			AllGroupingOptions.AggregationModeEnum[] modes = getNumberAggregationModes();
			object[] res = new object[modes.Length];
			for( int i = 0; i < modes.Length; i++)
				res[i] = modes[i];
			return res;
		}
		
		/// <summary>
		/// Reverses showAggregableSigns. Each combo's SelectedIndex is mapped back through the same
		/// Enum.GetValues array, so the combos need a selection. The min/max combo gives true only
		/// for index 0. Grid rows are split by ID prefix, and only entries whose mode is not none
		/// are kept. Both lists then replace the stored ones completely, so rows set to none are
		/// dropped.
		/// </summary>
		private void acceptAggregableSigns()
		{
			_groupingOptions.UpdateMainStoreState = getSignAggregationModeByCombo(cbUpdateMainStoreState.SelectedIndex);
			_groupingOptions.UpdateMainAvailability = getAggregationModeByCombo(cbUpdateMainAvailability.SelectedIndex);
			_groupingOptions.UpdateMainStoreAmount = getAggregationModeByCombo(cbUpdateMainStoreAmount.SelectedIndex);
			
			switch (cbUseMinMaxAvailability.SelectedIndex)
			{
				case 0:
					_groupingOptions.UseMinItemsAvailability = true;
					break;
				default:
					_groupingOptions.UseMinItemsAvailability = false;
					break;
			}

			var aggregateSigns = new List<AllGroupingOptions.AggregableSign>();
			var aggregateNumbers = new List<AllGroupingOptions.AggregableNumber>();
			for (int i = 0; i < gridAggregableSigns.Items.Count; i++)
			{
				AVPropertyGrid.IPropertyItem item = gridAggregableSigns.Items[i] as AVPropertyGrid.IPropertyItem;
				var propertyName = item.ID;
				// "Number1" upper-cased starts with "NUMBER" and goes to the number list; "Newbie"
				// does not and goes to the sign list.
				bool isNumber = propertyName.ToUpper().StartsWith("NUMBER");
				if (!isNumber)
				{
					AllGroupingOptions.SignAggregationModeEnum mode = AllGroupingOptions.SignAggregationModeEnum.none;
					var itemValue = item.Value;
					// Both an int combo index and a direct enum value are accepted as the row
					// value.
					if (itemValue is int)
					{
						int modeIndex = (int)itemValue;
						mode = getSignAggregationModeByCombo(modeIndex);
					}
					if (itemValue is AllGroupingOptions.SignAggregationModeEnum)
					{
						mode = (AllGroupingOptions.SignAggregationModeEnum)itemValue;
					}
					if (mode != AllGroupingOptions.SignAggregationModeEnum.none)
					{
						var agSign = new AllGroupingOptions.AggregableSign();
						agSign.SignName = propertyName;
						agSign.Mode = mode;
						aggregateSigns.Add(agSign);
					}
				}
				else
				{
					AllGroupingOptions.AggregationModeEnum mode = AllGroupingOptions.AggregationModeEnum.none;
					var itemValue = item.Value;
					if (itemValue is AllGroupingOptions.AggregableNumber)
					{
						var number = itemValue as AllGroupingOptions.AggregableNumber;
						mode = number.Mode;
						if (mode != AllGroupingOptions.AggregationModeEnum.none)
						{
							number.PropertyName = propertyName;
							number.Mode = mode;
							aggregateNumbers.Add(number);
						}
					}
				}
			}
			
			_groupingOptions.MainStoreAggregateSigns = aggregateSigns;
			_groupingOptions.MainStoreAggregateNumbers = aggregateNumbers;
		}
		
		/// <summary>
		/// These index helpers use Array.IndexOf, which returns -1 for a value not in the array.
		/// </summary>
		private int getSignAggregationModeIndex(AllGroupingOptions.SignAggregationModeEnum mode)
		{
			var modes = getSignAggregationModes();
			var res = Array.IndexOf(modes, mode);
			return res;
		}
		
		private int getNumberAggregationModeIndex(AllGroupingOptions.AggregationModeEnum mode)
		{
			var modes = getNumberAggregationModes();
			var res = Array.IndexOf(modes, mode);
			return res;
		}
		
		private int getAggregationModeIndex(AllGroupingOptions.AggregationModeEnum mode)
		{
			var modes = getAggregationModes();
			var res = Array.IndexOf(modes, mode);
			return res;
		}

		/// <summary>
		/// These helpers take the mode at the given index; the index must lie within the mode
		/// array.
		/// </summary>
		private AllGroupingOptions.SignAggregationModeEnum getSignAggregationModeByCombo(int index)
		{
			var modes = getSignAggregationModes();
			var res = modes[index];
			return res;
		}

		/// <summary>
		/// Number modes and general modes come from the same enum, so their indexes are the same.
		/// </summary>
		private AllGroupingOptions.AggregationModeEnum getNumberAggregationModeByCombo(int index)
		{
			var modes = getNumberAggregationModes();
			var res = modes[index];
			return res;
		}
		
		private AllGroupingOptions.AggregationModeEnum getAggregationModeByCombo(int index)
		{
			var modes = getAggregationModes();
			var res = modes[index];
			return res;
		}
		
		/// <summary>
		/// Enum.GetValues returns the values sorted by their unsigned binary value, and every index
		/// mapping in this form relies on that order.
		/// </summary>
		private static AllGroupingOptions.SignAggregationModeEnum[] getSignAggregationModes()
		{
			var res = Enum.GetValues(typeof(AllGroupingOptions.SignAggregationModeEnum)) as AllGroupingOptions.SignAggregationModeEnum[];
			return res;
		}

		private static AllGroupingOptions.AggregationModeEnum[] getNumberAggregationModes()
		{
			var res = Enum.GetValues(typeof(AllGroupingOptions.AggregationModeEnum)) as AllGroupingOptions.AggregationModeEnum[];
			return res;
		}

		private static AllGroupingOptions.AggregationModeEnum[] getAggregationModes()
		{
			var res = Enum.GetValues(typeof(AllGroupingOptions.AggregationModeEnum)) as AllGroupingOptions.AggregationModeEnum[];
			return res;
		}

		/// <summary>
		/// Localizes enum items in the grid's combo rows under "SignAggregationMode." or
		/// "AggregationMode." keys, falling back to the enum name.
		/// </summary>
		private void gridAggregableSigns_ComboBoxFormat(object sender, int rowIndex, ListControlConvertEventArgs e)
		{
			if (e.Value is AllGroupingOptions.SignAggregationModeEnum && e.DesiredType == typeof(string))
			{
				e.Value = getText("SignAggregationMode." + e.Value.ToString(), e.Value.ToString());
			}
			
			if (e.Value is AllGroupingOptions.AggregationModeEnum && e.DesiredType == typeof(string))
			{
				e.Value = getText("AggregationMode." + e.Value.ToString(), e.Value.ToString());
			}
		}

		private void cbUpdateMainAvailability_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The items are enum values added in the constructor. The min/max choice is shown only
			// when the selected mode's underlying value is not 0.
			cbUseMinMaxAvailability.Visible = (int)(AllGroupingOptions.AggregationModeEnum)cbUpdateMainAvailability.SelectedItem != 0;
		}

		/// <summary>
		/// Uses "AmountAggregationMode." keys, so the same enum can read differently here than in
		/// the availability combo.
		/// </summary>
		private void cbUpdateMainStoreAmount_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is AllGroupingOptions.AggregationModeEnum && e.DesiredType == typeof(string))
			{
				e.Value = getText("AmountAggregationMode." + e.Value.ToString(), e.Value.ToString());
			}
		}
		
		private void cbUpdateMainAvailability_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is AllGroupingOptions.AggregationModeEnum && e.DesiredType == typeof(string))
			{
				e.Value = getText("AggregationMode." + e.Value.ToString(), e.Value.ToString());
			}
		}
		
		private void cbUpdateMainStoreState_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.Value is AllGroupingOptions.SignAggregationModeEnum && e.DesiredType == typeof(string))
			{
				e.Value = getText("SignAggregationMode." + e.Value.ToString(), e.Value.ToString());
			}
		}
		
		/// <summary>
		/// Saves first. The run is refused while the section is still marked changed and not sent,
		/// because the server works from the sent settings. A SOAP client for exchange.asmx is then
		/// built, with transport security when HTTPS is on and cookies allowed. SimpleLogin is
		/// awaited synchronously on the UI thread, and on success grouping is started
		/// asynchronously. Any exception while connecting shows a connection error naming the
		/// domain.
		/// </summary>
		private void btnDoGrouping_Click(object sender, EventArgs e)
		{
			if (_section != null)
			{
				AcceptAndSave();
				if (_section.ChangedAndNotSend)
				{
					var caption = getText("captionSettingNotSent", "Nastavení nebylo odesláno");
					var msg = getText("errSettingNotSent", "Nastavení seskupování ještě nebylo odesláno na server. Před spuštěním sesupování je nutné odeslat nastavení na server.");
					StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				
				var domain = InstanceInfo.Infrastructure.ShopInfo.Domain;
				var user = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
				var pwd = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
				var serviceAddress = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("exchange.asmx");
				try
				{
					var endPoint = new EndpointAddress(serviceAddress);
					var binding = new BasicHttpBinding();
					binding.AllowCookies = true;
					if (InstanceInfo.Infrastructure.ShopInfo.HTTPSIsEnabled)
					{
						binding.Security.Mode = BasicHttpSecurityMode.Transport;
					}

					var loginService = new ExchangeLoginSoapClient(binding, endPoint);
					
					// the following few lines are needed for cookies to be identical with those used for login
					using (var scope = new OperationContextScope(loginService.InnerChannel))
					{
						bool loginResult = loginService.SimpleLogin(user, pwd, "0").Result;
						if (loginResult)
						{
							var msgProperty = (System.ServiceModel.Channels.HttpResponseMessageProperty)System.ServiceModel.OperationContext.Current.IncomingMessageProperties[System.ServiceModel.Channels.HttpResponseMessageProperty.Name];
							var cookie = msgProperty.Headers["Set-Cookie"];
							
							// The wait cursor stays until exchangeClient_Finished restores it.
							Cursor = Cursors.AppStarting;
							
							// The client is passed as the async state so the callback can call
							// EndDoAutoGrouping on the same client.
							loginService.BeginDoAutoGrouping(exchangeClient_Finished, loginService);
							
						}
						else
						{
							var caption = getText("captionServiceLoginFailed", "Nelze se spojit");
							var msg = getText("msgServiceLoginFailed", "Přihlášení neproběhlo úspěšně. Zkontrolujte údaje pro připojení k serveru.");
							StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				catch (Exception)
				{
					var caption = getText("captionServiceConnectionFailed", "Nelze se spojit");
					var msg = string.Format(getText("msgServiceConnectionFailed", "Nelze se spojit se serverem na adrese {0}. Zkontrolujte údaje pro připojení k serveru."),domain);
					StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		private void setNormalCursor()
		{
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Runs off the UI thread, so the cursor reset and the dialog go through Invoke. An
		/// exception from EndDoAutoGrouping becomes an error dialog with its message. A null result
		/// with no exception keeps the "Neznámá chyba" text with an information icon. A failed
		/// result appends LastReason on a new line only when Error is non-empty. A success reports
		/// counts, for example 120 items into 15 groups.
		/// </summary>
		private void exchangeClient_Finished(System.IAsyncResult result)
		{
			Invoke(new Action(setNormalCursor));
			if (result.IsCompleted)
			{
				
				object value = null;
				var dlgType = MessageBoxIcon.Information;
				var caption = getText("captionGroupingFailed", "Seskupení selhalo");
				var msg = getText("errUnknownError", "Neznámá chyba");
				var client = result.AsyncState as ExchangeLoginSoapClient;
				try 
				{
					value = client.EndDoAutoGrouping(result);
				} 
				catch (Exception ex) 
				{
					caption = getText("captionGroupingFailed", "Seskupení selhalo");
					msg = ex.Message;
					dlgType = MessageBoxIcon.Error;
				}
				
				Invoke(new Action(() =>
				{
				if (value != null)
				{
					var agResult = value as Exchange.AutoGroupingResult;
					if (agResult != null)
					{
						showServiceStatus(agResult.Status);
						if (!agResult.Result)
						{
							dlgType = MessageBoxIcon.Error;
							caption = getText("captionGroupingFailed", "Seskupení selhalo");
							msg = agResult.Error;
							if (!string.IsNullOrEmpty(msg))
								msg += "\n" + agResult.Status.LastReason;
						}
						else
						{
							caption = getText("captionGroupingSucceeded", "Seskupení proběhlo úspěšně");
							msg = string.Format(getText("msgGroupingResult", "Bylo seskupeno {0} položek do {1} skupin."), agResult.Status.AffectedItemsCount, agResult.Status.AffectedGroupingCount);
						}
					}
				}
				
				StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.OK, dlgType);
				}));
			}
		}

		private void btnCheckStatus_Click(object sender, EventArgs e)
		{
			checkStatus();
		}

		/// <summary>
		/// The checker reports back through OnStatusFinished. A false StartCheck shows the
		/// login-failed look; EndpointNotFoundException and any other exception both show the
		/// disconnected look.
		/// </summary>
		private void checkStatus()
		{
			try
			{
				var checker = new GroupingStatusChecker();
				checker.OnStatusFinished += checker_OnStatusFinished;
				if (!checker.StartCheck())
				{
					mkToolTip1.TitleColor = Color.Orange;
					btnCheckStatus.BackgroundImage = Properties.Resources.disconnected_32x32;
					mkToolTip1.ToolTipTitle = getText("ServiceStatus.LoginFailed", "");
					var toolTip = getText("ServiceStatusDesc.LoginFailed", "");
					mkToolTip1.SetToolTip(btnCheckStatus, toolTip);
				}
			}
			catch (EndpointNotFoundException)
			{
				mkToolTip1.TitleColor = Color.Orange;
				btnCheckStatus.BackgroundImage = Properties.Resources.disconnected_32x32;
				mkToolTip1.ToolTipTitle = getText("ServiceStatus.Disconnected", "");
				var toolTip = getText("ServiceStatusDesc.Disconnected", "");
				mkToolTip1.SetToolTip(btnCheckStatus, toolTip);
				
			}
			catch (Exception)
			{
				mkToolTip1.TitleColor = Color.Orange;
				btnCheckStatus.BackgroundImage = Properties.Resources.disconnected_32x32;
				mkToolTip1.ToolTipTitle = getText("ServiceStatus.Disconnected", "");
				var toolTip = getText("ServiceStatusDesc.Disconnected", "");
				mkToolTip1.SetToolTip(btnCheckStatus, toolTip);
			}
		}

		/// <summary>
		/// Called from the checker. A returned status is shown through Invoke on the UI thread.
		/// Without one, the error text is checked for both "SoapException" and
		/// "GetAutoGroupingStatus" to choose between two message sets, and the initial title and
		/// tooltip values are overwritten in both branches.
		/// </summary>
		private void checker_OnStatusFinished(object sender, GroupingStatusEventArgs e)
		{
			var title = getText("Status.Unknown", "Stav nezjištěn");
			var toolTip = "—";
			if (e.Status != null)
			{
				Invoke(new Action<AutoGroupingStatus>(showServiceStatus), e.Status);
			}
			else
			{
				Image img = Properties.Resources.disconnected_32x32;
				if (e.Error != null && e.Error.Contains("SoapException") && e.Error.Contains("GetAutoGroupingStatus"))
				{
					// probably old server version
					title = getText("ServiceStatus.OldServerVersion", "");
					toolTip = getText("ServiceStatusDesc.OldServerVersion", "");
				}
				else
				{
					title = getText("ServiceStatus.Disconnected", "");
					toolTip = getText("ServiceStatusDesc.Disconnected", "");
				}
				Invoke(new Action<Image, string, string>(setCheckStatus), new object[] {img, title, toolTip} );
			}

		}
		
		/// <summary>
		/// Chooses the icon from ServiceStatus and builds the tooltip from the localized
		/// description plus the last run, its result, the totals and the duration. The "last
		/// affected" lines are added when the run mode is not "ALL" or the total group count
		/// differs from the affected count. When there is no LastResult, the whole tooltip becomes
		/// the "not run yet" text. Every caller already runs on the UI thread, where Invoke
		/// executes directly.
		/// </summary>
		private void showServiceStatus(AutoGroupingStatus Status)
		{
			string title;
			string toolTip;
			Image img = Properties.Resources.Service_unknown_32x32;
			// status
			switch(Status.ServiceStatus)
			{
				case EnumAGServiceStatus.NOT_SET:
				case EnumAGServiceStatus.MODULE_NOT_REGISTERED:
					img = Properties.Resources.Service_Exclamation_32x32;
					mkToolTip1.TitleColor = Color.Orange;
					break;
				
				case EnumAGServiceStatus.INACTIVE:
					img = Properties.Resources.Service_Stop_32x32;
					mkToolTip1.TitleColor = Color.Gray;
					break;
				case EnumAGServiceStatus.ACTIVE:
					if (Status.LastResult.HasValue && Status.LastResult.Value)
						img = Properties.Resources.Service_OK_32x32;
					else
						img = Properties.Resources.Service_ready_32x32;
					break;
			}
			
			toolTip = getText("ServiceStatusDesc." + Status.ServiceStatus.ToString(), string.Empty);
			// title
			title = getText("ServiceStatus." + Status.ServiceStatus.ToString(), Status.ServiceStatus.ToString());
			
			// status
			if (Status.LastResult.HasValue )
			{
				var lastResultCaption = getText("Status.Success", "ÚSPĚŠNĚ");
				if (Status.LastResult.HasValue && !Status.LastResult.Value)
				{
					lastResultCaption = getText("Status.Failed", "NEÚSPĚŠNĚ");
					if (Status.ServiceStatus == EnumAGServiceStatus.ACTIVE)
					{
						mkToolTip1.ToolTipIcon = ToolTipIcon.Error;
						mkToolTip1.TitleColor = Color.DarkRed;
					}
				}
				else
				{
					if (Status.ServiceStatus == EnumAGServiceStatus.ACTIVE)
					{
						mkToolTip1.ToolTipIcon = ToolTipIcon.Info;
						mkToolTip1.TitleColor = Color.SkyBlue;
					}
				}
				
				var lastRunD = FormatDateTime( Status.LastRun);
				if (!string.IsNullOrEmpty(toolTip))
					toolTip += "\n\n";
				toolTip += string.Format(getText("Status.LastRunAt", "Naposledy spuštěno: {0} "), lastRunD) + " " + string.Format(getText("Status.WithResult", "{0}"), lastResultCaption);
				toolTip += "\n";
				toolTip += string.Format(getText("Status.TotalItems", "Celkem seskupeno položek: {0}"), Status.TotalItemsCount);
				toolTip += "\n";
				toolTip += string.Format(getText("Status.TotalGroups", "Do skupin: {0}"), Status.TotalGroupingCount);
				if( Status.LastRunMode != "ALL" || Status.TotalGroupingCount != Status.AffectedGroupingCount)
				{
					toolTip += "\n";
					toolTip += string.Format(getText("Status.AffectedItems", "Naposledy seskupeno položek: {0}"), Status.AffectedItemsCount);
					toolTip += "\n";
					toolTip += string.Format(getText("Status.AffectedGroups", "Z {0} skupin"), Status.AffectedGroupingCount);
				}
				toolTip += "\n";
				if (Status.LastDurationTicks.HasValue)
				{
					var duration = FormatDuration( new TimeSpan(Status.LastDurationTicks.Value));
					toolTip += string.Format(getText("Status.LastDuration", "Trvání: {0}"), duration);
				}
			}
			else
				toolTip = getText("Status.NotRunYet", "Dosud nespuštěno");
			
			// Any status other than ACTIVE ends with the warning icon, overriding the icon chosen
			// above.
			if (Status.ServiceStatus != EnumAGServiceStatus.ACTIVE)
				mkToolTip1.ToolTipIcon = ToolTipIcon.Warning;
			Invoke(new Action<Image, string, string>(setCheckStatus), new object[] {img, title, toolTip} );	
		}

		
		/// <summary>
		/// Applies the title, tooltip and image together, so the button and its tooltip always
		/// change as one.
		/// </summary>
		private void setCheckStatus(Image backgroundImage, string title, string toolTip)
		{
			mkToolTip1.ToolTipTitle = title;
			mkToolTip1.OwnerDraw = true;
			mkToolTip1.SetToolTip(btnCheckStatus, toolTip);
			btnCheckStatus.BackgroundImage = backgroundImage;
		}
		
		/// <summary>
		/// One minute or more uses the general short format, for example 0:01:30. Shorter durations
		/// show seconds and hundredths, so 2.5 s gives "2.50 s". If the custom format throws, the
		/// general format is used.
		/// </summary>
		private string FormatDuration(TimeSpan duration)
		{
			if (duration.TotalMinutes >= 1)
			{
				return duration.ToString("g");
			}
			else
			{
				try
				{
					var res = duration.ToString("%s\\.ff") + " s";
					return res;
				}
				catch (Exception)
				{
					return duration.ToString("g");
				}
			}
		}
		
		/// <summary>
		/// Today shows only the time, yesterday shows "včera" plus the time, and any other day
		/// shows the date and time, all in the current culture's short formats.
		/// </summary>
		private string FormatDateTime(DateTime date)
		{
			if (date.Date == DateTime.Today)
			{
				return date.ToShortTimeString();
			}
			else if (date.Date == DateTime.Today.AddDays(-1))
			{
				return getText("Yesterday", "včera") + " " + date.ToShortTimeString();
			}
			else
				return date.ToShortDateString() + " " + date.ToShortTimeString();
		}

	}

}
