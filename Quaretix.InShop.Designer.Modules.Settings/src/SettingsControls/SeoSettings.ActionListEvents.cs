/*
 * Handles the friendly-URL action rule list of the SEO settings control: toolbar buttons,
 * list-view mouse and keyboard events, and a language combo that adds, edits, deletes, enables,
 * filters and resets rules. Each list row's Tag holds an ActionRuleRowHolder that ties the row to
 * its rule, a language code and an IsMain flag, and the handlers act through it. The fields
 * _actionsSelectedLanguage, _actionsShowMoreLanguages and _actionsVisibleLanguages are shared
 * between the combo code and the list redraw. Every user edit sets _actionRulesChanged and calls
 * GenericValueChanged, so the host sees that the settings have changed.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Settings.Properties;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule;
using Quaretix.InShop.Modules.FriendlyURL.URLCustomURL;
using Quaretix.InShop.Modules.FriendlyURL.URLSystemData;
using Quaretix.InShop.Modules.FriendlyURL.URLUtilities;
using Quaretix.InShop.Modules.Reports;
using ZDataTransfer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    public partial class SeoSettings : UserControl, ISettingsInterface, IReportsChanges
    {
        #region Private members

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Same path as the Insert key in lvActions_KeyDown.
            addNewActionRule();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Only the first selected row is edited, and rows whose Tag is not an
            // ActionRuleRowHolder are ignored.
            if (lvActions.SelectedItems.Count > 0)
            {
                var holder = lvActions.SelectedItems[0].Tag as ActionRuleRowHolder;
                if (holder != null)
                    editActionRule(lvActions.SelectedItems[0], holder.Rule,
                        holder.LangCode, holder.IsMain
                        );

            }
        }

        private void lvActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateActionRuleButtons();
        }

        /// <summary>
        /// Keeps the edit and remove buttons in step with the selection: both are enabled and given
        /// coloured icons only while a row is selected, and get grey icons otherwise.
        /// </summary>
        private void updateActionRuleButtons()
        {
            bool en = lvActions.SelectedItems.Count > 0;
            tsEditActionRule.Enabled = en;
            tsRemoveRule.Enabled = en;
            if (en)
            {
                tsEditActionRule.Image = Resources.friendlyrule_edit;
                tsRemoveRule.Image = Resources.friendlyrule_delete;
            }
            else
            {
                tsEditActionRule.Image = Resources.friendlyrule_edit_grey;
                tsRemoveRule.Image = Resources.friendlyrule_delete_grey;
            }
        }

        private void lvActions_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Skips check changes made while events are locked, so setting check boxes
            // programmatically does not count as a user edit.
            if (isEventsLocked()) return;

            var holder = e.Item.Tag as ActionRuleRowHolder;
            if (holder != null)
            {

                // The check box maps to the Enabled flag of the rule's item for this row's
                // language only, not to the whole rule.
                var itemData = holder.Rule.FindLanguageItem(holder.LangCode);
                if (itemData != null)
                {
                    // The change is flagged only when the value really differs, so re-applying the
                    // same state does not mark the settings dirty.
                    bool changed = itemData.Enabled != e.Item.Checked;
                    itemData.Enabled = e.Item.Checked;
                    if (changed)
                    {
                        _actionRulesChanged = true;
                        this.GenericValueChanged(null, EventArgs.Empty);
                    }
                }
            }

        }

        private void lvActions_DoubleClick(object sender, EventArgs e)
        {
            if (lvActions.SelectedItems.Count == 0) return;

            var item = lvActions.SelectedItems[0];
            var holder = item.Tag as ActionRuleRowHolder;
            if (holder != null)
            {
                editActionRule(item, holder.Rule,
                    holder.LangCode, holder.IsMain
                    );
            }

        }

        /// <summary>
        /// Builds the language order for the combo: the codes from the semicolon-separated string
        /// come first, then any enabled profile languages not yet listed. For example, "EN;EN" with
        /// profile languages CS and EN gives EN, CS.
        /// </summary>
        private List<Language> getActionsVisibleLanguages(string strLanguages)
        {
            var lst = new List<Language>();

            if (string.IsNullOrEmpty(strLanguages))
            {
                // An empty or null setting falls back to a fixed list of four codes.
                strLanguages = "CS;SK;EN;DE";
            }
            string[] langs = strLanguages.Split(';');
            var dic = new Dictionary<string, bool>();

            foreach (string langCode in langs)
            {
                // A code that the business core cannot resolve, by returning null or throwing, is
                // skipped instead of stopping the list.
                try
                {
                    var lang = InstanceInfo.Infrastructure.BusinessCore.GetLanguage(langCode);
                    if (lang != null)
                    {
                        // The dictionary is keyed by Code, so duplicates in the string, or ones
                        // already in the profile, appear only once.
                        if (!dic.ContainsKey(lang.Code))
                        {
                            lst.Add(lang);
                            dic.Add(lang.Code, true);
                        }
                    }
                }
                catch (Exception)
                {
                    //ignore
                }

            }

            var availLangs = this.getEnabledLanguages();
            for (int i = 0; i < availLangs.Count; i++)
            {
                var lang = availLangs[i];
                if (!dic.ContainsKey(lang.Code))
                {
                    dic.Add(lang.Code, true);
                    lst.Add(lang);
                }
            }

            return lst;
        }

        private Profile getDefaultProfile()
        {
            return layoutModule.GetDefaultProfile();
        }


        /// <summary>
        /// Uses the active profile, or the layout module's default profile when there is none, and
        /// copies its profile languages into a new collection marked as manually filled.
        /// </summary>
        private LanguageCollection getEnabledLanguages()
        {
            var profile = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile;
            if (profile == null) profile = this.getDefaultProfile();
            
            LanguageCollection languages = new LanguageCollection(InstanceInfo.Infrastructure.BusinessCore, "EnabledLanguages");
            languages.ManuallyFilled = true;
            for (int i = 0; i < profile.ProfileLanguages.Count; i++)
            {
                ProfileLanguage pl = profile.ProfileLanguages[i];
                languages.Add(pl.Language);
            }
            return languages;
        }

        /// <summary>
        /// Adds one entry per visible language and then a trailing "ALL" entry, so the index equal
        /// to _actionsVisibleLanguages.Count is always the ALL entry that updateSelectedLanguage
        /// tests for. The active UI language is preselected, or the first entry if it is not
        /// listed.
        /// </summary>
        private void fillComboLanguages()
        {
            tsBtnLanguage.Items.Clear();

            int actLangIndex = 0;
            for (int i = 0; i < _actionsVisibleLanguages.Count; i++)
            {
                var lang = _actionsVisibleLanguages[i];

                tsBtnLanguage.Items.Add(lang.Name);
                if (lang.IDLanguage == InstanceInfo.Infrastructure.ActiveLanguage.IDLanguage) actLangIndex = i;

            }

            tsBtnLanguage.Items.Add("ALL");
            tsBtnLanguage.SelectedIndex = actLangIndex;
        }

        private void updateSelectedLanguage()
        {
            // Events stay locked during the redraw so that checks set while the list is refilled
            // do not reach lvActions_ItemChecked; the finally block unlocks them even on the early
            // return.
            lockEvents();
            try
            {
                int idx = tsBtnLanguage.SelectedIndex;
                if (tsBtnLanguage.Items.Count == 0) return;


                if (idx == -1) tsBtnLanguage.SelectedIndex = 0;
                if (idx >= 0 && idx < _actionsVisibleLanguages.Count)
                {
                    //language row
                    string code = _actionsVisibleLanguages[idx].Code;
                    // The list is rebuilt only when the language really changes or when leaving
                    // ALL mode, and the selected row index is passed on so the redraw can keep the
                    // selection.
                    if (_actionsSelectedLanguage != code || _actionsShowMoreLanguages)
                    {
                        _actionsShowMoreLanguages = false;
                        _actionsSelectedLanguage = code;
                        int selectedIndex = -1;
                        if (lvActions.SelectedItems.Count > 0)
                            selectedIndex = lvActions.SelectedItems[0].Index;

                        this.showFriendlyActions(selectedIndex);

                    }
                }
                else if (idx == tsBtnLanguage.Items.Count - 1)
                {
                    //ALL selected
                    if (!_actionsShowMoreLanguages)
                    {
                        // In ALL mode rows are laid out differently, so the selected rule is
                        // remembered before the redraw and its first row is selected again
                        // afterwards.
                        _actionsShowMoreLanguages = true;
                        var selectedRule = this.getSelectedActionRule();
                        this.showFriendlyActions(-1);
                        if (selectedRule != null)
                        {
                            //restore current selected rule
                            var li = this.findFirstActionListViewItem(selectedRule);
                            li.Selected = true;
                        }
                    }
                }
            }
            finally
            {
                this.unlockEvents();
            }

        }


        private ActionDataRule getSelectedActionRule()
        {
            if (lvActions.SelectedItems.Count == 0) return null;
            var selItem = lvActions.SelectedItems[0];

            var holder = selItem.Tag as ActionRuleRowHolder;
            if (holder != null) return holder.Rule;

            return null;
        }

        private void tsBtnLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateSelectedLanguage();
        }

        private void tsRemoveRule_Click(object sender, EventArgs e)
        {
            this.deleteSelectedRule();
        }

        /// <summary>
        /// Asks for confirmation, then drops the selected rule from every language.
        /// </summary>
        private void deleteSelectedRule()
        {

            var selectedRule = this.getSelectedActionRule();
            if (selectedRule != null)
            {
                string caption = this.getText("captionQueryRemoveRule");
                string query = "queryRemoveRule.SingleLanguage";
                // The wider warning is used when the rule has several language items, or when a
                // single language is shown that is not the rule's only language. For example, a
                // rule with only an EN item, viewed under CS, gets the MoreLanguages text.
                if (selectedRule.LanguageItems.Count > 1 ||
                    !_actionsShowMoreLanguages && _actionsSelectedLanguage != selectedRule.LanguageItems[0].LangCode
                    ) query = "queryRemoveRule.MoreLanguages";

                string text = string.Format(this.getText(query), selectedRule.Name);
                DialogResult dlgRes = StandardHTMLDialog.Show(caption, text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dlgRes == DialogResult.OK)
                {
                    //first we remove all rows for unused langs

                    this.removeActionRowsForUnusedLanguages(selectedRule, new Dictionary<string, bool>());
                    // Built-in rules are only marked Disabled, which resetActionRules undoes,
                    // while user rules are removed from the collection.
                    if (!selectedRule.BuiltIn)
                        ActionRules.Remove(selectedRule);
                    else
                        selectedRule.Disabled = true;

                    updateActionRuleButtons();
                    _actionRulesChanged = true;
                    this.GenericValueChanged(null, EventArgs.Empty);
                }

            }
        }

        private string getText(string key)
        {

            string s = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
            return s;
        }


        private void chkActionRulesEnabled_CheckedChanged(object sender, EventArgs e)
        {
            this.GenericValueChanged(null, EventArgs.Empty);
            _actionRulesChanged = true;
        }

        /// <summary>
        /// Runs before the check state changes, so forcing NewValue to Unchecked cancels the click.
        /// A row can be checked only if its language item has a non-empty Path and no other active
        /// rule matches.
        /// </summary>
        private void lvActions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            //kontrola duplicity
            bool allowCheck = false;
            var item = lvActions.Items[e.Index];
            if (item.Tag is ActionRuleRowHolder)
            {
                var holder = item.Tag as ActionRuleRowHolder;
                if (holder != null)
                {
                    var itemData = holder.Rule.FindLanguageItem(holder.LangCode);
                    if (itemData != null) allowCheck = !string.IsNullOrEmpty(itemData.Path);

                    if (allowCheck)
                    {
                        ActionDataRule rule = null;
                        // Blocks enabling when another active rule matches this one; the matching
                        // rule comes back through out so its name can be shown.
                        if (this.ActionRules.ExistsSameActiveRule(holder.Rule, out rule))
                        {
                            allowCheck = false;

                            string caption = this.getText("captionDuplicitWithActionRule");
                            string text = this.getText("errDuplicitWithActionRule");
                            string ruleName = string.Empty;
                            if (rule != null) ruleName = rule.Name;
                            text = string.Format(text, ruleName);
                            StandardHTMLDialog.Show(caption, text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        }
                    }

                }
            }
            if (allowCheck)
            {

            }
            else
                e.NewValue = CheckState.Unchecked;
        }

        private void lvActions_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter edits the selected row, like a double-click.
            if (e.KeyChar == '\r')
            {
                if (lvActions.SelectedItems.Count == 0) return;

                var item = lvActions.SelectedItems[0];
                var holder = item.Tag as ActionRuleRowHolder;
                if (holder != null)
                {
                    editActionRule(item, holder.Rule,
                        holder.LangCode, holder.IsMain
                        );
                }
            }

        }

        private void lvActions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert)
            {
                this.addNewActionRule();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                this.deleteSelectedRule();
            }
        }

        private void chkUseFriendlyFiltering_CheckedChanged(object sender, EventArgs e)
        {
            // The four filter options depend on the master check box and are enabled only while it
            // is checked.
            bool en = chkUseFriendlyFiltering.Checked;
            chkFilterFlags.Enabled = en;
            chkFilterManufacturers.Enabled = en;
            chkFilterParameters.Enabled = en;
            chkFilterPrices.Enabled = en;

            GenericValueChanged(sender, e);
        }

        private void tsBtnResetActionRules_Click(object sender, EventArgs e)
        {
            string caption = getText("captionQueryResetRules");
            string text = getText("queryResetRules");

            if (StandardHTMLDialog.Show(caption, text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                ==  DialogResult.Yes) this.resetActionRules();

        }

        /// <summary>
        /// Restores the rule set to its built-in rules: user rules are removed, disabled built-ins
        /// are re-enabled and saved, each built-in is reset by its name, and then the rules are
        /// reloaded and the list redrawn.
        /// </summary>
        private void resetActionRules()
        {
            //first we remove all user rules
            for (int i = this.ActionRules.Count - 1; i >= 0 ; i--)
            {
                var rule = this.ActionRules[i];
                if (!rule.BuiltIn)
                {
                    this.ActionRules.RemoveAt(i);
                }
                else if (rule.Disabled)
                {
                    rule.Disabled = false;
                }

            }
            // Saving here stores the list with user rules removed before each built-in rule is
            // reset.
            this.saveFriendlyActions();
            for (int i = this.ActionRules.Count - 1; i >= 0; i--)
            {
                var rule = this.ActionRules[i];
                if (rule.BuiltIn)
                {
                    if (rule.Disabled)
                    {
                        rule.Disabled = false;
                    }
                    // Each built-in rule is reset by the key "ACTIONRULE_" followed by its UID.
                    string ruleName = "ACTIONRULE_" + rule.UID;
                    this.resetActionRule(ruleName, rule);
                }
            }
            bool friendlyEnabled = false;
            // Reload after the resets so that ActionRules reflects the reset state; the enabled
            // flag that comes back is not used here.
            this.loadFriendlyActions(out friendlyEnabled);
            this.showFriendlyActions(-1);
            GenericValueChanged(this, EventArgs.Empty);
        }

        #endregion Private members
    }

}
