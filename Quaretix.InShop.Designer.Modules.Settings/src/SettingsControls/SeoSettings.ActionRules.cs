/*
 * Moves the SEO settings for friendly catalog filtering and friendly URL action rules between
 * SeoSettingsSection, the form's check boxes and the lvActions list view. Loading reads
 * ACTIONRULE_<uid> subsections into the shared ActionRules list and attaches per-language data
 * from ACTIONRULELANG_<uid>_<code> subsections. Saving writes the list back, renumbers rule IDs
 * and deletes rule and language subsections that no current rule claimed. The list view shows
 * either one row per rule for the selected language or, when _actionsShowMoreLanguages is set, one
 * row per rule and language; each row is tagged with an ActionRuleRowHolder that points at the
 * live rule object. The add and edit paths change ActionRules first and then patch only the
 * affected rows rather than redrawing the whole list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BaseProperties;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Settings.SettingsControls;
using Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule;
using Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Configuration;
using URLActionDataRule = Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	public partial class SeoSettings : UserControl, ISettingsInterface, IReportsChanges
	{
		#region Friendly filtering
		/// <summary>
		/// Copies the FRIENDLYCATALOGFILTER values into the check boxes. The master switch is read
		/// with false as the second argument, while the four per-category switches are read with
		/// true, so a section that never stored them shows every category filter ticked.
		/// </summary>
		private void loadFriendlyFilters()
		{
			string sectionId = "FRIENDLYCATALOGFILTER";
			object val = SeoSettingsSection.FindValue(sectionId, "Enabled");
			chkUseFriendlyFiltering.Checked = StaticFunctions.ConvertToBool(val, false);

			val = SeoSettingsSection.FindValue(sectionId, "ManufacturerEnabled");
			chkFilterManufacturers.Checked = StaticFunctions.ConvertToBool(val, true);
			val = SeoSettingsSection.FindValue(sectionId, "FlagsEnabled");
			chkFilterFlags.Checked = StaticFunctions.ConvertToBool(val, true);
			val = SeoSettingsSection.FindValue(sectionId, "PricesEnabled");
			chkFilterPrices.Checked = StaticFunctions.ConvertToBool(val, true);
			val = SeoSettingsSection.FindValue(sectionId, "PropertiesEnabled");
			chkFilterParameters.Checked = StaticFunctions.ConvertToBool(val, true);
		}


		#endregion Friendly filtering

		#region Friendly Actions

		/// <summary>
		/// Loads ActionRules. Property will be updated.
		/// </summary>
		private void loadFriendlyActions(out bool isChange)
		{
			// Set before anything else, so the caller sees false when no rule had to be disabled.
			isChange = false;
			chkActionRulesEnabled.Checked = StaticFunctions.ConvertToBool(SeoSettingsSection.FindValue("ACTIONRULES", "Enabled"), false);
			// go through subsections, beginning with 'ACTIONRULE_xxx'
			ActionRules = new URLActionDataRule.ActionDataRuleList();
			// Language subsections start with ACTIONRULELANG_, which does not match the
			// ACTIONRULE_ prefix because the eleventh character differs. Only rule subsections are
			// picked up here, and loadActionRule pulls in their language data itself.
			for (int i = 0; i < SeoSettingsSection.GlobalSettSubSectionCollection.Count; i++)
			{
				Quaretix.InShop.BusinessLayer.GlobalSettSubSection subSection = SeoSettingsSection.GlobalSettSubSectionCollection[i];
				if (subSection.SubSectionCode.StartsWith("ACTIONRULE_"))
				{
					// Null means the subsection had no action parameter or no language with a
					// path. Such a rule is left out of ActionRules, and since saveFriendlyActions
					// marks only the subsections of rules in that list, its subsections are
					// removed on the next save.
					URLActionDataRule.ActionDataRule actionRule = loadActionRule(subSection);
					if (actionRule != null)
					{
						// The check runs before Add, so the rule is compared only with rules
						// loaded before it. Of two identical active rules the first stays active
						// and the later one has all its languages disabled, and isChange tells the
						// caller that the stored data now differs from what is held.
						if (!actionRule.Disabled && !actionRule.AllLangDisabled && ActionRules.ExistsSameActiveRule(actionRule))
						{
							actionRule.DisableAllLanguages();
							isChange = true;
						}
						ActionRules.Add(actionRule);
						// A stored RuleID of 0 becomes the rule's 1-based position; the third rule
						// loaded gets ID 3. saveFriendlyActions later makes the IDs strictly
						// increasing.
						if (actionRule.ID == 0) actionRule.ID = ActionRules.Count;
					}
				}
			}
		}

		private Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule loadActionRule(GlobalSettSubSection subSection)
		{
			// The UID is the code after the prefix, so ACTIONRULE_X7 gives X7, and it also names
			// the rule's language subsections.
			string uid = subSection.SubSectionCode.Substring("ACTIONRULE_".Length);
			int ruleID = StaticFunctions.ConvertToInt(subSection.GetSettValue("RuleID", 0), 0);
			int rank = StaticFunctions.ConvertToInt(subSection.GetSettValue("Rank", 0), 0);
			bool builtIn = StaticFunctions.ConvertToBool(subSection.GetSettValue("BuiltIn", false), false);
			bool disabled = StaticFunctions.ConvertToBool(subSection.GetSettValue("Disabled", false), false);
			// The as string casts give null for stored values that are not strings; the empty
			// checks below treat null like an empty string.
			string ruleName = subSection.GetSettValue("RuleName", string.Empty) as string;
			string actionObjectType = subSection.GetSettValue("ActionObjectType", URLActionDataRule.ActionObjectTypeEnum.Store.ToString()) as string;
			string actionParam = subSection.GetSettValue("ActionParam", string.Empty) as string;
			string othersParams = subSection.GetSettValue("OtherParams", string.Empty) as string;
			string mappingParams = subSection.GetSettValue("MappingParams", string.Empty) as string;

			URLActionDataRule.ActionObjectTypeEnum actionObjectTypeEnum = Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule.GetActionObjectType(actionObjectType);
			// Both parameter collections are parsed from the same OtherParams text.
			List<ParamItem> parameters = URLActionDataRule.ActionDataRule.GetParamItems(othersParams);
			Hashtable paramExItems = URLActionDataRule.ActionDataRule.GetParamExItems(othersParams);

			List<ActionsDataLanguageItem> langItems = loadActionDataLanguageItems(uid);
			MappingParameters mapParams = null;
			// Mapping parameters stay null when none were stored.
			if (!string.IsNullOrEmpty(mappingParams))
				mapParams = MappingParameters.FromString(mappingParams);

			// A rule is built only when it has an action parameter and at least one language with
			// a non-empty path.
			if (!string.IsNullOrEmpty(actionParam) && langItems.Count > 0)
			{
				URLActionDataRule.ActionDataRule actionRule = new Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule(uid, ruleName, actionObjectTypeEnum, actionParam, parameters, paramExItems, langItems, mapParams, ruleID, rank, builtIn, disabled);
				return actionRule;
			}
			return null;
		}

		/// <summary>
		/// Collects the rule's per-language data in the order of the languages returned by the
		/// business core, reading ACTIONRULELANG_&lt;uid&gt;_&lt;language code&gt; for each.
		/// Languages without a subsection or with an empty path are skipped. Enabled is read with
		/// true as the second argument, so a stored path with no flag counts as enabled.
		/// </summary>
		private List<Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionsDataLanguageItem> loadActionDataLanguageItems(string subsectionId)
		{
			List<URLActionDataRule.ActionsDataLanguageItem> langItems = new List<URLActionDataRule.ActionsDataLanguageItem>();
			Quaretix.InShop.BusinessLayer.LanguageCollection languages = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
			for (int j = 0; j < languages.Count; j++)
			{
				Quaretix.InShop.BusinessLayer.Language language = languages[j];
				GlobalSettSubSection langSubSection = SeoSettingsSection.FindSubSection("ACTIONRULELANG_" + subsectionId + "_" + language.Code);
				if (langSubSection != null)
				{
					string langname = langSubSection.GetSettValue("name") as string;
					string langPath = langSubSection.GetSettValue("path") as string;
					bool langEnabled = StaticFunctions.ConvertToBool(langSubSection.GetSettValue("enabled", true), true);
					if (!string.IsNullOrEmpty(langPath))
					{
						URLActionDataRule.ActionsDataLanguageItem langItem = new Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionsDataLanguageItem(langname, langPath, langEnabled, language.Code);
						langItems.Add(langItem);
					}
				}
			}
			return langItems;
		}


		/// <summary>
		/// Writes ActionRules back to the settings section in list order. IDs are forced to rise
		/// strictly: an ID not greater than the last one becomes last + 1, so IDs 5, 3, 3, 9 are
		/// saved as 5, 6, 7, 9. Every rule and language subsection written is recorded upper-cased
		/// in usedSectionsTable, and afterwards any ACTIONRULE_ or ACTIONRULELANG_ subsection
		/// missing from that table is deleted.
		/// </summary>
		private void saveFriendlyActions()
		{
			int lastRuleID = 0;

			SeoSettingsSection.SetValue("ACTIONRULES", "Enabled", chkActionRulesEnabled.Checked, true);

			Dictionary<string, bool> usedSectionsTable = new Dictionary<string, bool>();

			for (int i = 0; i < ActionRules.Count; i++)
			{
				URLActionDataRule.ActionDataRule rule = ActionRules[i];
				// The upper-cased code goes into usedSectionsTable through Dictionary.Add, which
				// throws on a repeat, so rule UIDs must be unique ignoring case.
				string subsectionCode = "ACTIONRULE_" + rule.UID;
				// update ID - to be sure
				if (rule.ID <= lastRuleID)
				{
					lastRuleID = lastRuleID + 1;
					rule.ID = lastRuleID;
				}
				else
				{
					if (rule.ID > lastRuleID) lastRuleID = rule.ID;
				}
				// save rule and mark its subsections as used
				usedSectionsTable.Add(subsectionCode.ToUpper(), true);
				saveActionRule(subsectionCode, rule, usedSectionsTable);

			}

			// remove unusued subsections
			for (int i = SeoSettingsSection.GlobalSettSubSectionCollection.Count - 1; i >= 0; i--)
			{
				// The loop runs from the end so that removing by index does not shift entries not
				// yet visited. The used-table lookup is upper-cased, but the prefix test itself is
				// case-sensitive.
				Quaretix.InShop.BusinessLayer.GlobalSettSubSection subSection = SeoSettingsSection.GlobalSettSubSectionCollection[i];
				if (subSection.SubSectionCode.StartsWith("ACTIONRULE_") || subSection.SubSectionCode.StartsWith("ACTIONRULELANG_"))
				{
					if (!usedSectionsTable.ContainsKey(subSection.SubSectionCode.ToUpper()))
					{
						SeoSettingsSection.GlobalSettSubSectionCollection.Remove(i);
					}
				}
			}
		}


		/// <summary>
		/// Stores the check boxes under FRIENDLYCATALOGFILTER with the same value names
		/// loadFriendlyFilters reads.
		/// </summary>
		private void saveFriendlyFilters()
		{
			string sectionId = "FRIENDLYCATALOGFILTER";
			SeoSettingsSection.SetValue(sectionId, "Enabled", chkUseFriendlyFiltering.Checked, true);

			SeoSettingsSection.SetValue(sectionId, "ManufacturerEnabled", chkFilterManufacturers.Checked);
			SeoSettingsSection.SetValue(sectionId, "FlagsEnabled", chkFilterFlags.Checked);
			SeoSettingsSection.SetValue(sectionId, "PricesEnabled", chkFilterPrices.Checked);
			SeoSettingsSection.SetValue(sectionId, "PropertiesEnabled", chkFilterParameters.Checked);
		}

		/// <summary>
		/// Finds or creates the subsection named subsectionCode and writes the rule's fields into
		/// it. It then writes one ACTIONRULELANG_&lt;uid&gt;_&lt;code&gt; subsection per language
		/// item and marks each as used, so saveFriendlyActions keeps it. The UID is cut back out of
		/// subsectionCode, so the code must start with ACTIONRULE_. A language code repeated within
		/// one rule makes Dictionary.Add throw.
		/// </summary>
		private void saveActionRule(string subsectionCode, URLActionDataRule.ActionDataRule rule, Dictionary<string, bool> usedSectionsTable)
		{
			GlobalSettSubSection section = SeoSettingsSection.FindSubSection(subsectionCode);
			if (section == null)
			{
				section = SeoSettingsSection.AddNewSubSection();
				section.SubSectionCode = subsectionCode;
			}
			section.SettGlobalValue("RuleID", rule.ID, true);
			section.SettGlobalValue("Disabled", rule.Disabled, true);
			section.SettGlobalValue("RuleName", rule.Name, true);
			section.SettGlobalValue("ActionObjectType", rule.ActionObjectType.ToString(), true);
			section.SettGlobalValue("ActionParam", rule.ActionParam.ParamValue, true);
			string othersParams = rule.GetOthersParamsAsString();
			section.SettGlobalValue("OtherParams", othersParams, true);
			section.SettGlobalValue("Rank", rule.Rank, true);
			section.SettGlobalValue("MappingParams", rule.GetMappingParametersAsString(), true);

			string ruleUID = subsectionCode.Substring("ACTIONRULE_".Length);
			for (int i = 0; i < rule.LanguageItems.Count; i++)
			{
				URLActionDataRule.ActionsDataLanguageItem langItem = rule.LanguageItems[i];
				string langSectionCode = "ACTIONRULELANG_" + ruleUID + "_" + langItem.LangCode;
				usedSectionsTable.Add(langSectionCode.ToUpper(), true);
				// save language data
				saveActionDataLanguageItem(langSectionCode, langItem);

			}
		}

		/// <summary>
		/// Clears the stored values of an existing rule subsection and of its language subsections
		/// through ResetGlobalValue; a missing rule subsection makes it return without doing
		/// anything. Language subsections left without values are deleted by
		/// resetActionDataLanguageItem, while the rule subsection itself stays.
		/// </summary>
		private void resetActionRule(string subsectionCode, URLActionDataRule.ActionDataRule rule)
		{
			GlobalSettSubSection section = SeoSettingsSection.FindSubSection(subsectionCode);
			if (section == null)
				return;
			section.ResetGlobalValue("RuleID");
			section.ResetGlobalValue("Disabled");
			section.ResetGlobalValue("RuleName");
			section.ResetGlobalValue("ActionObjectType");
			section.ResetGlobalValue("ActionParam");
			section.ResetGlobalValue("OtherParams");
			section.ResetGlobalValue("Rank");
			section.ResetGlobalValue("MappingParams");

			string ruleUID = subsectionCode.Substring("ACTIONRULE_".Length);
			for (int i = 0; i < rule.LanguageItems.Count; i++)
			{
				URLActionDataRule.ActionsDataLanguageItem langItem = rule.LanguageItems[i];
				string langSectionCode = "ACTIONRULELANG_" + ruleUID + "_" + langItem.LangCode;
				// reset language data
				resetActionDataLanguageItem(langSectionCode, langItem);

			}
		}

		/// <summary>
		/// Uses the same find-or-create pattern as saveActionRule and stores name, path and enabled
		/// under the names loadActionDataLanguageItems reads.
		/// </summary>
		private void saveActionDataLanguageItem(string langSubsectionCode, URLActionDataRule.ActionsDataLanguageItem langItem)
		{
			GlobalSettSubSection section = SeoSettingsSection.FindSubSection(langSubsectionCode);
			if (section == null)
			{
				section = SeoSettingsSection.AddNewSubSection();
				section.SubSectionCode = langSubsectionCode;
			}
			section.SettGlobalValue("name", langItem.Name, true);
			section.SettGlobalValue("path", langItem.Path, true);
			section.SettGlobalValue("enabled", langItem.Enabled, true);
		}

		private void resetActionDataLanguageItem(string langSubsectionCode, URLActionDataRule.ActionsDataLanguageItem langItem)
		{
			GlobalSettSubSection section = SeoSettingsSection.FindSubSection(langSubsectionCode);
			if (section == null)
				return;
			section.ResetGlobalValue("name");
			section.ResetGlobalValue("path");
			section.ResetGlobalValue("enabled");
			
			// A language subsection that has lost all its values is removed from its parent
			// section, and ClearTable is called on the parent after the removal.
			if (section.Values.Count == 0)
			{
				section.GlobalSettSection.GlobalSettSubSectionCollection.Remove(section);
				section.GlobalSettSection.ClearTable();
			}
		}

		/// <summary>
		/// Rebuilds lvActions from ActionRules. Rules with Disabled set get no row, while rules
		/// whose languages were all disabled still appear, with unchecked rows. The row at
		/// selectedIndex is reselected when it still exists, and -1 selects nothing.
		/// </summary>
		private void showFriendlyActions(int selectedIndex)
		{
			this.lvActions.Items.Clear();
			if (ActionRules == null)
				return;
			foreach (URLActionDataRule.ActionDataRule actionRule in ActionRules)
			{
				if (!actionRule.Disabled)
					showActionRule(actionRule);
			}
			if (selectedIndex != -1 && selectedIndex < lvActions.Items.Count)
				lvActions.Items[selectedIndex].Selected = true;
			updateActionRuleButtons();
		}

		private void showActionRule(Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule rule)
		{
			// Passing the current row count makes showActionRuleAt append the row.
			int count = this.lvActions.Items.Count;
			showActionRuleAt(count, rule);
		}

		private System.Windows.Forms.ListViewGroup getActionGroup(URLActionDataRule.ActionDataRule rule)
		{
			// Rules whose action parameter is viewtemplate, in any letter case, go to the second
			// group and all others to the first, so lvActions needs at least two groups.
			if (rule.ActionParam.ParamValue.ToLower() == "viewtemplate") 
				return this.lvActions.Groups[1]; 
			else
				return this.lvActions.Groups[0];
		}

		private string getActionsSelectedLangCode()
		{
			// Falls back to the active language code on first use and keeps it in
			// _actionsSelectedLanguage for later calls.
			if (string.IsNullOrEmpty(_actionsSelectedLanguage))
				_actionsSelectedLanguage = InstanceInfo.Infrastructure.ActiveLanguage.Code;
			return _actionsSelectedLanguage;
		}

		/// <summary>
		/// Adds the rows for one rule. With _actionsShowMoreLanguages set, it appends a row for
		/// each visible language, even one the rule has no item for, and then a row for each of the
		/// rule's other languages. For visible languages en and de and a rule with items de and fr,
		/// the rows are en, de, fr, and index is not used. Otherwise a single row for the selected
		/// language is inserted at index, or appended when index is -1 or past the end.
		/// </summary>
		private void showActionRuleAt(int index, Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule rule)
		{
			System.Windows.Forms.ListViewGroup group = getActionGroup(rule);
			if (_actionsShowMoreLanguages)
			{
				// Holds the rule's language codes not yet shown; Add throws if the rule lists a
				// code twice.
				Dictionary<string, bool> unusedLockTable = new Dictionary<string, bool>();
				foreach (URLActionDataRule.ActionsDataLanguageItem unusedLang in rule.LanguageItems)
				{
					unusedLockTable.Add(unusedLang.LangCode, true);
				}

				for (int j = 0; j < _actionsVisibleLanguages.Count; j++)
				{
					Quaretix.InShop.BusinessLayer.Language visLang = _actionsVisibleLanguages[j];
					string langCode = visLang.Code;
					URLActionDataRule.ActionsDataLanguageItem langItem = addListViewItemForActionLang(rule, group, langCode);
					// A null item means the rule has no data for that visible language, so nothing
					// is removed from the table.
					if (langItem != null && unusedLockTable.ContainsKey(langCode))
						unusedLockTable.Remove(langCode);
				}
				foreach(string unusedLangCode in unusedLockTable.Keys)
				{
					URLActionDataRule.ActionsDataLanguageItem langItem = addListViewItemForActionLang(rule, group, unusedLangCode);
				}
			}
			else
			{
				string ruleLangCode = getActionsSelectedLangCode();

				Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionsDataLanguageItem langItem = rule.FindLanguageItem(ruleLangCode);
				int urlColumnIndex = -1;
				string[] listItemTexts = getRuleVisibleTexts(rule, ruleLangCode, langItem, out urlColumnIndex);
				ListViewItem item = new ListViewItem(listItemTexts, group);
				item.Tag = new ActionRuleRowHolder(rule, ruleLangCode, true);
				if (urlColumnIndex != -1)
				{
					// Product rules always get a {product} prefix in the path text, so only other
					// rule types can show the greyed placeholder.
					if (string.IsNullOrEmpty(listItemTexts[urlColumnIndex]))
					{
						// Per-subitem colours take effect only with UseItemStyleForSubItems turned
						// off.
						item.UseItemStyleForSubItems = false;
						item.SubItems[urlColumnIndex].ForeColor = SystemColors.GrayText;
						item.SubItems[urlColumnIndex].Text = getText("emptyPathForLanguage");
					}
					else
						item.SubItems[urlColumnIndex].ForeColor = this.lvActions.ForeColor;
				}
				// The check box mirrors the selected language's Enabled flag and stays unchecked
				// when the rule has no item for that language.
				bool langEnabled = false;
				if (langItem != null) langEnabled = langItem.Enabled;
				item.Checked = langEnabled;
				if (index == -1 || index >= this.lvActions.Items.Count)
					this.lvActions.Items.Add(item);
				else
					this.lvActions.Items.Insert(index, item);
			}
		}

		/// <summary>
		/// Appends one row for the rule in the given language and returns the rule's item for that
		/// language, or null when it has none. Callers use the null to tell covered languages
		/// apart.
		/// </summary>
		private Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionsDataLanguageItem addListViewItemForActionLang(URLActionDataRule.ActionDataRule rule, System.Windows.Forms.ListViewGroup group, string langCode)
		{
			URLActionDataRule.ActionsDataLanguageItem langItem = rule.FindLanguageItem(langCode);
			int urlColumnIndex = -1;
			string[] listItemTexts = getRuleVisibleTexts(rule, langCode, langItem, out urlColumnIndex);
			ListViewItem item = new ListViewItem(listItemTexts, group);
			if (urlColumnIndex != -1)
			{
				if (string.IsNullOrEmpty(listItemTexts[urlColumnIndex]))
				{
					item.UseItemStyleForSubItems = false;
					item.SubItems[urlColumnIndex].Text = getText("emptyPathForLanguage");
					item.SubItems[urlColumnIndex].ForeColor = SystemColors.GrayText;
				}
				else
					item.SubItems[urlColumnIndex].ForeColor = this.lvActions.ForeColor;
			}
			item.Tag = new ActionRuleRowHolder(rule, langCode, true);
			bool langEnabled = false;
			if (langItem != null) langEnabled = langItem.Enabled;
			item.Checked = langEnabled;
			this.lvActions.Items.Add(item);
			return langItem;
		}

		/// <summary>
		/// Builds the texts of one row as name, language code, path, action parameter and other
		/// parameters, and returns the path column through pathColIndex. With listActionFirst true
		/// that index is 2, so a Product rule in en with path abc yields name, en, {product}abc,
		/// parameter, other parameters. A missing language item gives an empty path, or just
		/// {product} for Product rules. updateActionRuleInList and updateRuleRowForLang write
		/// SubItems 1 to 4 assuming this order.
		/// </summary>
		private static string[] getRuleVisibleTexts(Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule rule, string langCode, Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionsDataLanguageItem langItem, out int pathColIndex)
		{
			List<string> listItemTexts = new List<string>();
			listItemTexts.Add(rule.Name);
			bool listActionFirst = true;
			string langPath = string.Empty;
			if (langItem != null)
				langPath = langItem.Path;

			if (rule.ActionObjectType == URLActionDataRule.ActionObjectTypeEnum.Product)
				langPath = "{product}" + langPath;

			if (listActionFirst)
			{
				listItemTexts.Add(langCode);
				listItemTexts.Add(langPath);
				pathColIndex = listItemTexts.Count - 1;

				listItemTexts.Add(rule.ActionParam.ParamValue);
				listItemTexts.Add(rule.GetOthersParamsAsString());
			}
			else
			{
				listItemTexts.Add(rule.ActionParam.ParamValue);
				listItemTexts.Add(rule.GetOthersParamsAsString());
				listItemTexts.Add(langCode);
				listItemTexts.Add(langPath);
				pathColIndex = listItemTexts.Count - 1;
			}
			
			return listItemTexts.ToArray();
		}

		/// <summary>
		/// Adds new ActionRule Property will be updated.
		/// </summary>
		private void addNewActionRule()
		{

			// When the dialog returns OK, the new rule is always added. If it matches an existing
			// active rule, all its languages are disabled and a warning naming that rule is shown
			// after the list has been updated.
			FormEditActionRule edit = new FormEditActionRule();
			edit.IsEdit = false;
			edit.AllRules = ActionRules;
			DialogResult result = edit.ShowDialog();
			if (result == DialogResult.OK)
			{
				URLActionDataRule.ActionDataRule theRule = edit.ActionRule;

				bool addRule = true;
				bool invalidRule = false;
				string captionDuplicit = null;
				string msgDuplicit = null;

				URLActionDataRule.ActionDataRule exitingRule;
				// exitingRule receives the matching rule. Its name, or an empty string when none
				// is returned, fills the message's format argument.
				bool ruleExist = ActionRules.ExistsSameActiveRule(theRule, out exitingRule);

				captionDuplicit = getText("captionDuplicitWithActionRule");
				msgDuplicit = getText("msgNewActionRuleIsDuplicit");
				if (ruleExist)
				{
					string exitingRuleName = string.Empty;
					if (exitingRule != null)
						exitingRuleName = exitingRule.Name;

					msgDuplicit = string.Format(msgDuplicit, exitingRuleName);
					theRule.DisableAllLanguages();
					invalidRule = true;
				}

				if (addRule)
				{
					_actionRulesChanged = true;
					_DataChanged = true;
					ActionRules.Add(theRule);
					// The ID is the new list size, which can equal an existing rule's ID. For
					// existing IDs 1, 4, 5 the new rule gets 4, and saveFriendlyActions then saves
					// it as 6.
					theRule.ID = ActionRules.Count;

					// add to listview, at position of first and other similar rule
					int rowPos = findLastSimilarActionRow(theRule);
					if (rowPos != -1)
						rowPos = rowPos + 1;

					showActionRuleAt(rowPos, theRule);

					GenericValueChanged(null, EventArgs.Empty);
				}

				if (invalidRule)
				{
					StandardHTMLDialog.Show(captionDuplicit, msgDuplicit, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Returns the index of the last row in the first unbroken run of rows whose rule is
		/// similar to rule, or -1 when no row is. For similar rows at 2, 3 and 7, with row 4 not
		/// similar, it returns 3. Other parameters are compared in alphabetical order through a
		/// sorted copy, so the caller's rule is not reordered. Every row's Tag must be an
		/// ActionRuleRowHolder.
		/// </summary>
		private int findLastSimilarActionRow(Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule rule)
		{
			bool similarFound = false;
			URLActionDataRule.ActionDataRule compareRule = rule;
			URLActionDataRule.ActionDataRule copyOfRule;
			if (rule.OthersParamsCount > 0)
			{
				copyOfRule = new Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule(rule);
				copyOfRule.SortOthersParamsAlphabeticaly();
				compareRule = copyOfRule;
			}

			int lastRow = -1;
			for (int i = 0; i < this.lvActions.Items.Count; i++)
			{
				System.Windows.Forms.ListViewItem listItem = this.lvActions.Items[i];
				ActionRuleRowHolder holder = listItem.Tag as ActionRuleRowHolder;
				Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule rowRule = holder.Rule;
				bool selected = compareRule.IsSimilarTo(rowRule);
				if (selected)
				{
					similarFound = true;
					lastRow = i;
				}
				else if (!selected & similarFound)
				{
					return lastRow;
				}
			}
			return lastRow;
		}

		/// <summary>
		/// Rules are matched by reference, so this finds the first row of that exact rule object.
		/// </summary>
		private System.Windows.Forms.ListViewItem findFirstActionListViewItem(URLActionDataRule.ActionDataRule rule)
		{
			foreach (System.Windows.Forms.ListViewItem item in this.lvActions.Items)
			{
				ActionRuleRowHolder holder = item.Tag as ActionRuleRowHolder;
				if (holder != null && holder.Rule == rule)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Matches both the rule object and the row's language code.
		/// </summary>
		private System.Windows.Forms.ListViewItem findActionListViewItem(Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule rule, string langCode)
		{
			foreach (System.Windows.Forms.ListViewItem item in this.lvActions.Items)
			{
				ActionRuleRowHolder holder = item.Tag as ActionRuleRowHolder;
				if (holder != null && holder.Rule == rule && holder.LangCode == langCode)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// The dialog works on a copy of rule, so Cancel leaves the rule unchanged. On OK, UpdateBy
		/// copies the edited values into the same instance, which keeps every row's
		/// ActionRuleRowHolder pointing at it, and the rows are then refreshed.
		/// </summary>
		private void editActionRule(System.Windows.Forms.ListViewItem lvItem, URLActionDataRule.ActionDataRule rule, string langCode, bool isMain)
		{
			URLActionDataRule.ActionDataRule backupOfRule = new Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule(rule);
			
			FormEditActionRule edit = new FormEditActionRule();
			edit.AllRules = ActionRules;
			edit.IsEdit = true;
			edit.IsMain = isMain;
			edit.OriginalRule = rule;
			edit.ActionRule = new Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule(rule);
			edit.LangCode = langCode;
			DialogResult result = edit.ShowDialog();
			if (result == DialogResult.OK)
			{
				_actionRulesChanged = true;
				_DataChanged = true;
				rule.UpdateBy(edit.ActionRule, isMain, isMain);
				updateActionRuleInList(rule);
				GenericValueChanged(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Refreshes the rows of one rule after an edit. In single-language mode only its first row
		/// is rewritten for _actionsSelectedLanguage. In multi-language mode the row of each
		/// visible language and of each of the rule's other languages is updated or inserted, and
		/// then rows for languages in neither set are removed, such as a language taken out of the
		/// rule that is not visible.
		/// </summary>
		private void updateActionRuleInList(URLActionDataRule.ActionDataRule rule)
		{
			if (!_actionsShowMoreLanguages)
			{
				System.Windows.Forms.ListViewItem firstItem = findFirstActionListViewItem(rule);
				if (firstItem != null)
				{
					URLActionDataRule.ActionsDataLanguageItem langItem = rule.FindLanguageItem(_actionsSelectedLanguage);
					int urlColumnIndex = -1; ;
					string[] texts = getRuleVisibleTexts(rule, _actionsSelectedLanguage, langItem, out urlColumnIndex);
					firstItem.Text = rule.Name;
					firstItem.SubItems[1].Text = texts[1];
					firstItem.SubItems[2].Text = texts[2];
					firstItem.SubItems[3].Text = texts[3];
					firstItem.SubItems[4].Text = texts[4];

					// Turned off in every case, so the path cell's colour set below applies.
					firstItem.UseItemStyleForSubItems = false;
					if (urlColumnIndex != -1)
					{
						if (string.IsNullOrEmpty(texts[urlColumnIndex]))
						{
							firstItem.SubItems[urlColumnIndex].Text = getText("emptyPathForLanguage");
							firstItem.SubItems[urlColumnIndex].ForeColor = SystemColors.GrayText;
						}
						else
							firstItem.SubItems[urlColumnIndex].ForeColor = this.lvActions.ForeColor;
					}

					firstItem.Tag = new ActionRuleRowHolder(rule, _actionsSelectedLanguage, true);
				}
			}
			else
			{
				// find languages in list view and in rule
				Dictionary<string, bool> usedLockTable = new Dictionary<string, bool>();
				// usedLockTable holds the rule's languages not yet cleared by the visible pass;
				// shownLockTable collects every language that keeps a row.
				Dictionary<string, bool> shownLockTable = new Dictionary<string, bool>();
				foreach (URLActionDataRule.ActionsDataLanguageItem unusedLang in rule.LanguageItems)
				{
					usedLockTable.Add(unusedLang.LangCode, true);
				}

				for (int j = 0; j < _actionsVisibleLanguages.Count; j++)
				{
					Quaretix.InShop.BusinessLayer.Language visLang = _actionsVisibleLanguages[j];
					string langCode = visLang.Code;
					URLActionDataRule.ActionsDataLanguageItem langItem = updateRuleRowForLang(rule, langCode);
					if (langItem != null && usedLockTable.ContainsKey(langCode))
						usedLockTable.Remove(langCode);
					shownLockTable.Add(langCode, true);
				}
				// The remaining codes are rule languages that the visible-language loop did not
				// clear.
				foreach(string unusedLangCode in usedLockTable.Keys)
				{
					URLActionDataRule.ActionsDataLanguageItem langItem = updateRuleRowForLang(rule, unusedLangCode);
					shownLockTable.Add(unusedLangCode, true);
				}
				removeActionRowsForUnusedLanguages(rule, shownLockTable);
			}
		}

		/// <summary>
		/// Rewrites or creates the row of rule for one language, and returns the rule's item for
		/// that language or null. A new row goes just after the rule's first row and into its
		/// group, for example at index 5 when that row is at 4. If the rule has no row yet, the new
		/// row is appended without a group.
		/// </summary>
		private Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionsDataLanguageItem updateRuleRowForLang(Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule.ActionDataRule rule, string langCode)
		{
			URLActionDataRule.ActionsDataLanguageItem langItem = rule.FindLanguageItem(langCode);
			int urlColumnIndex;
			string[] texts = getRuleVisibleTexts(rule, langCode, langItem, out urlColumnIndex);
			System.Windows.Forms.ListViewItem item = findActionListViewItem(rule, langCode);
			if (item == null)
			{
				// find location , to insert it at the right place
				System.Windows.Forms.ListViewGroup itemGroup = null;
				System.Windows.Forms.ListViewItem firstItem = findFirstActionListViewItem(rule);
				int itemIndex = -1;
				if (firstItem != null)
				{
					itemGroup = firstItem.Group;
					itemIndex = firstItem.Index + 1;
				}
				item = new ListViewItem(texts, itemGroup);
				if (itemIndex >= 0)
					this.lvActions.Items.Insert(itemIndex, item);
				else
					this.lvActions.Items.Add(item);
			}
			item.Text = rule.Name;
			item.SubItems[1].Text = texts[1];
			item.SubItems[2].Text = texts[2];
			item.SubItems[3].Text = texts[3];
			item.SubItems[4].Text = texts[4];

			// urlColumnIndex comes from getRuleVisibleTexts, so the path cell is the one tested.
			if (string.IsNullOrEmpty(texts[urlColumnIndex]))
			{
				item.UseItemStyleForSubItems = false;
				item.SubItems[urlColumnIndex].Text = getText("emptyPathForLanguage");
				item.SubItems[urlColumnIndex].ForeColor = SystemColors.GrayText;
			}
			else
				item.SubItems[urlColumnIndex].ForeColor = this.lvActions.ForeColor;

			item.Tag = new ActionRuleRowHolder(rule, langCode, true);

			return langItem;
		}

		/// <summary>
		/// Rewrites a single given row in the column order name, action parameter, other
		/// parameters, language code, path, and points its holder at langCode. Name and parameters
		/// are written only when asMain is true. When the rule has no item for langCode, the path
		/// cell keeps its previous text.
		/// </summary>
		private void updateActionRuleInList(URLActionDataRule.ActionDataRule rule, System.Windows.Forms.ListViewItem lvItem, string langCode, bool asMain)
		{
			if (asMain)
			{
				lvItem.Text = rule.Name;
				lvItem.SubItems[1].Text = rule.ActionParam.ParamValue;
				lvItem.SubItems[2].Text = rule.GetOthersParamsAsString();
			}
			ActionRuleRowHolder holder = lvItem.Tag as ActionRuleRowHolder;
			if (holder != null && holder.LangCode != langCode)
				holder.LangCode = langCode;
			if (lvItem.SubItems.Count < 4)
				lvItem.SubItems.Add(langCode);
			lvItem.SubItems[3].Text = langCode;
			URLActionDataRule.ActionsDataLanguageItem langItem = rule.FindLanguageItem(langCode);
			if (langItem != null)
				lvItem.SubItems[4].Text = langItem.Path;
		}

		private void removeActionRowsForUnusedLanguages(URLActionDataRule.ActionDataRule rule, Dictionary<string, bool> shownLanguages)
		{
			// Walks backwards so that RemoveAt does not skip rows. Every row's Tag must be an
			// ActionRuleRowHolder.
			for (int i = this.lvActions.Items.Count - 1; i >= 0; i--)
			{
				ActionRuleRowHolder holder = this.lvActions.Items[i].Tag as ActionRuleRowHolder;
				if (holder.Rule == rule && !shownLanguages.ContainsKey(holder.LangCode))
				{
					this.lvActions.Items.RemoveAt(i);
				}
			}
		}

		private bool checkActionRuleExists(URLActionDataRule.ActionDataRule rule)
		{
			// This is the same ExistsSameActiveRule test that loading and adding use, run against
			// the whole ActionRules list.
			bool retVal = ActionRules.ExistsSameActiveRule(rule);
			return retVal;
		}
		#endregion Friendly Actions
	}
}
