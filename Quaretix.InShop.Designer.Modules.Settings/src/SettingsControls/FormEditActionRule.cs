/*
 * Implements a modal dialog that edits one action rule: its name, its action, extra parameters, a
 * path for each language, and a mapping of parameter names. The constructor fills the language
 * combo and grid. When a per-language action file yields entries, it also swaps the free action
 * combo for a read-only box with a popup list. The caller's properties are read only when the
 * dialog is shown, where showValues copies them into the controls. User edits go through event
 * handlers into _selectedAction and _LanguageItems, behind a nesting lock that makes the handlers
 * ignore programmatic writes. OK runs validate, and only a passing result rebuilds ActionRule from
 * the controls.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses;
using Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule;
using Quaretix.InShop.Modules.LanguageManager;

using System.Xml;
using Quaretix.InShop.Misc.General;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
  /// <summary>
  /// ActionRule holds the caller's rule on input and, after an OK that passes validation, the rule
  /// rebuilt from the controls. OriginalRule and AllRules are used only for the duplicate check.
  /// </summary>
  public class FormEditActionRule : Form
  {
    /// <summary>
    /// Error holds EnumValidationError bits combined with |. DuplicitRule is set only together with
    /// actionrule_duplicit.
    /// </summary>
    private class ValidationResult
    {
      /// <summary>
      /// Starts true in validate, and any failing check clears it.
      /// </summary>
      public bool IsValid;
      public EnumValidationError Error;
      public ActionDataRule DuplicitRule {get;set;}
    }

    /// <summary>
    /// Values are single bits so that several errors can be combined in one value.
    /// </summary>
    private enum EnumValidationError
    {
      /// <summary>
      /// Example: an empty action with no path gives 0x01 | 0x02 = 0x03, and showWarning tests each
      /// bit on its own.
      /// </summary>
      action_empty        = 0x01,
      friendlyurl_missing = 0x02,
      actionrule_duplicit = 0x04
    }

    /// <summary>
    /// Combo mode picks the action from a fixed combo list. List-view mode shows a read-only box
    /// filled from a popup list. The mode is switched only toward listview, in the constructor.
    /// </summary>
    private enum EnumActionSelection
    {
      combo,
      listview
    }

    /// <summary>
    /// One entry per distinct action name from the action file, also stored as that list item's
    /// Tag. ForProduct decides whether the after-product-URL check boxes appear.
    /// </summary>
    private class ActionInfo
    {
      public string ActionName;
      public string Description;
      public bool ForProduct;
      public string GroupName;
    }

    public bool IsEdit { get { return _isEdit;} set { _isEdit = value; } }
    /// <summary>
    /// In edit mode, false locks the name, action and mapping controls. The new-rule branch of
    /// showValues does not read it.
    /// </summary>
    public bool IsMain { get { return _isMain; } set { _isMain = value; } }
    public ActionDataRule ActionRule { get { return _rule;} set { _rule = value; } }
    public string LangCode { get { return _langCode; } set { _langCode = value; } }
    /// <summary>
    /// RuleID and Rank pass unchanged into every rule that createRuleByValues builds.
    /// </summary>
    public int RuleID { get { return _ruleID; } set { _ruleID = value; } }
    public int Rank { get { return _rank; } set { _rank = value; } }
    /// <summary>
    /// The rules a built rule is compared against for duplicates. Null or empty skips the duplicate
    /// check.
    /// </summary>
    public ActionDataRuleList AllRules { get { return _allRules; } set { _allRules = value; } }

    private bool _isEdit = false;
    private bool _isMain = false;
    private ActionDataRuleList _allRules;
    private ActionDataRule _rule;
    /// <summary>
    /// Working list of per-language paths: a clone of the rule's list when editing, and a fresh
    /// empty list for a new rule. It stays null until showValues runs, and FindLanguageItem
    /// iterates it.
    /// </summary>
    private List<ActionsDataLanguageItem> _LanguageItems;
    /// <summary>
    /// The language whose path tbFriendlyUrl edits. If it is null or empty when the dialog is
    /// shown, showValues uses the active shop language.
    /// </summary>
    private string _langCode;
    private int _ruleID = 1;
    private int _rank = 1;
    /// <summary>
    /// True while the name field still holds the placeholder written for a new rule. This lets
    /// DoActionChanged replace the name with one built from the action.
    /// </summary>
    private bool _isDefaultRuleName = false;
    private int _eventsLock = 0;
    /// <summary>
    /// Used only to fetch the default profile when the active profile is not a Profile.
    /// </summary>
    private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;


    /// <summary>
    /// Whether the mapping panel is shown. btnShowMore toggles it.
    /// </summary>
    private bool _detailsVisible;
    /// <summary>
    /// The action that goes into a built rule: a list item's name, the combo text, or free text
    /// typed for a custom action. Empty means no action has been chosen.
    /// </summary>
    private string _selectedAction;
    /// <summary>
    /// Read by createRuleByValues, tbRuleName_TextChanged and getTBActionBackColor, so it must be
    /// updated whenever the action is shown or picked.
    /// </summary>
    private bool _selectedActionIsStandard;
    /// <summary>
    /// Recomputed from _selectedAction on every read, unlike _selectedActionIsStandard, which is
    /// set only when an action is shown or picked.
    /// </summary>
    private bool SelectedActionIsStandard
    {
      get
      {
        return getIsStandardAction(_selectedAction);
      }
    }

    private EnumActionSelection _actionSelection = EnumActionSelection.combo;
    /// <summary>
    /// Keyed by lowercase action name. It stays empty when no action file was found, and then every
    /// action counts as non-standard.
    /// </summary>
    private Dictionary<string, ActionInfo> _standardActions = new Dictionary<string, ActionInfo>();
    /// <summary>
    /// Result of the last validate call. It is null before the first call, and showWarning treats
    /// null like a valid result by clearing the panel.
    /// </summary>
    private ValidationResult _validationResult;

    /// <summary>
    /// Excluded from the duplicate check by reference, so for an edited rule it must be the same
    /// instance that AllRules holds.
    /// </summary>
    public ActionDataRule OriginalRule { get; set; }

    /// <summary>
    /// Runs before the caller has set any property, so only the language lists and the action file
    /// are loaded here. The rule values are shown later, from Shown.
    /// </summary>
    public FormEditActionRule()
    {
      InitializeComponent();

      // The combo items must exist before showValues, which selects one of them by code.
      fillLanguages();

      infoPanel1.Text = getText("InfoText");

      layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);

      // Starts with the mapping panel hidden and the form shrunk to fit without it.
      setDetailsVisible(false);

      // The list-view picker replaces the combo only when the action file produced items.
      if (loadActionsXML())
      {
        setActionSelection(EnumActionSelection.listview);
      }
    }

    /// <summary>
    /// Locks nest as a counter, and unlock never takes it below zero. While it is above zero,
    /// handlers return early, so programmatic changes to controls do not rewrite _selectedAction,
    /// _LanguageItems or the default-name flag.
    /// </summary>
    private void lockEvents()
    {
      _eventsLock++;
    }

    private void unlockEvents()
    {
      if (_eventsLock > 0) _eventsLock--;
    }

    private bool isEventsLock()
    {
      return _eventsLock > 0;
    }


    /// <summary>
    /// Looks up localized text for this form by key. The info text, the error texts and the button
    /// captions all come through here.
    /// </summary>
    private string getText(string key)
    {
      string result = InstanceInfo.Infrastructure.LanguageManager.GetString(this, key);
      return result;
    }

    /// <summary>
    /// The combo and the grid hold the same Language instances.
    /// </summary>
    private void fillLanguages()
    {
      // Locked so that clearing and refilling the combo does not run
      // cbLanguage_SelectedIndexChanged.
      lockEvents();
      try
      {
        cbLanguage.Items.Clear();
        gridLangUrls.Rows.Clear();
        LanguageCollection langCol = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
        for (int i = 0; i < langCol.Count; i++)
        {
          Language lang = langCol[i];
          cbLanguage.Items.Add(lang);
          // The Language object itself goes into the first cell, so later code can cast it back.
          // CellFormatting replaces only its displayed text with the name.
          gridLangUrls.Rows.Add(new object[] { lang, string.Empty });
        }
      }
      finally 
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Reads LanguageDirectory/Templates/&lt;selected language code&gt;/ServerActions.xml. A
    /// missing file returns false and the dialog stays in combo mode.
    /// </summary>
    private bool loadActionsXML()
    {
      string xmlDir = InstanceInfo.Infrastructure.LanguageManager.LanguageDirectory;
      // The folder is chosen by the designer's selected UI language, not by _langCode.
      xmlDir = Path.Combine(xmlDir, "Templates", InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
      string xmlPath = Path.Combine(xmlDir, "ServerActions.xml");
      // Reset before the existence check, so a missing file leaves an empty dictionary.
      _standardActions = new Dictionary<string, ActionInfo>();
      if (File.Exists(xmlPath))
      {
        XmlDocument xmlDoc = new XmlDocument();
        // Load runs before the lock and the update batch, so an exception here leaves both
        // untouched.
        xmlDoc.Load(xmlPath);

        lockEvents();

        // BeginUpdate defers repainting while items are added, and EndUpdate in finally always
        // ends the batch.
        lvActions.BeginUpdate();
        try
        {
          // Clearing first removes the layout's sample groups and sample item.
          lvActions.Items.Clear();
          lvActions.Groups.Clear();
          XmlNodeList groupNodes = xmlDoc.SelectNodes(@"/ACTIONS/GROUP");
          foreach (XmlNode groupNode in groupNodes)
          {
            string groupName = StaticFunctions.GetAttributeValue(groupNode, "name");
            string groupDescription = StaticFunctions.GetAttributeValue(groupNode, "description");

            // The group name becomes the key and the description becomes the header text shown in
            // the list.
            ListViewGroup lw = new ListViewGroup(groupName, groupDescription);
            lvActions.Groups.Add(lw);

            XmlNodeList actionNodes = groupNode.SelectNodes("ACTION");
            foreach (XmlNode actionNode in actionNodes)
            {
              string actionName = StaticFunctions.GetAttributeValue(actionNode, "name");
              bool forProduct = StaticFunctions.BoolFromString(StaticFunctions.GetAttributeValue(actionNode, "forproduct"), false);
              string actionDescription = StaticFunctions.GetNodeValue(actionNode, "DESCRIPTION");

              // An ACTION without a name is skipped and gets no list item.
              if (!string.IsNullOrEmpty(actionName))
              {
                // The action name and its description fill the two list columns.
                ListViewItem item = new ListViewItem(new string[]{ actionName, actionDescription }, lw);
                lvActions.Items.Add(item);
                
                // Keys are lowercased, so lookups ignore case. For duplicate names the first
                // ACTION wins; later ones still appear in the list but carry no ActionInfo tag.
                if (!_standardActions.ContainsKey(actionName.ToLower()))
                {
                  ActionInfo ai = new ActionInfo();
                  ai.ActionName = actionName;
                  ai.Description = actionDescription;
                  ai.ForProduct = forProduct;
                  // GroupName is filled from the group's description attribute, not from its name.
                  ai.GroupName = groupDescription;

                  item.Tag = ai;

                  _standardActions.Add(actionName.ToLower(), ai); 
                }
              }
            }
          }
          // The custom entry is added only when the file gave at least one action, so an empty
          // file still counts as "no list".
          if (lvActions.Items.Count > 0)
          {
            ListViewGroup lwCustom = new ListViewGroup(getText("CustomActionGroup"));
            lvActions.Groups.Add(lwCustom);
            ListViewItem itemCustom = new ListViewItem(getText("CustomActionName"), lwCustom);
            // selectActionFromList recognises the custom entry by this tag string.
            itemCustom.Tag = "CUSTOM";
            lvActions.Items.Add(itemCustom);
          }

          // The count includes the custom entry, but that entry exists only when real actions were
          // added, so true still means at least one action was loaded.
          return lvActions.Items.Count > 0;
        }
        finally
        {
          lvActions.EndUpdate();
          unlockEvents();
        }
      }
      return false;
    }

    /// <summary>
    /// Only listview changes any controls: it hides the combo and shows the box and its button.
    /// Passing combo only records the mode.
    /// </summary>
    private void setActionSelection(EnumActionSelection value)
    {
      _actionSelection = value;
      if (value == EnumActionSelection.listview)
      {
        cbActionParam.Visible = false;
        tbAction.Visible = true;
        btnShowActions.Visible = true;
      }
    }

    /// <summary>
    /// The grid is rebuilt from the language list and the paths are then restored from
    /// _LanguageItems, so filtering never loses entered paths.
    /// </summary>
    private void refillGridLanguages(bool onlyActive)
    {
      // Locked so that the row rebuild and the path writes are not handled as user edits in
      // CellValidated.
      lockEvents();
      try
      {
        gridLangUrls.Rows.Clear();
        LanguageCollection langCol = InstanceInfo.Infrastructure.BusinessCore.GetLanguages();
        for (int i = 0; i < langCol.Count; i++)
        {
          Language lang = langCol[i];
          if (!onlyActive || isLanguageActive(lang))
          {
            // Each row starts with an empty path. fillGridLangUrls then writes back every path
            // saved for that language.
            gridLangUrls.Rows.Add(new object[] { lang, string.Empty });
          }
        }
        fillGridLangUrls();
      }
      finally
      {
        unlockEvents();
      }
    }

    private bool isLanguageActive(Language lang)
    {
      // Falls back to the default profile when the active profile is not a Profile.
      Profile profile = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile;
      if (profile == null) profile = getDefaultProfile();
      // A language is active when its ID appears in the profile's language list.
      int langIndex = profile.ProfileLanguages.IndexOf(lang.IDLanguage);
      bool result = (langIndex != -1);
      return result;
    }

    private Profile getDefaultProfile()
    {
      return layoutModule.GetDefaultProfile();
    }

    /// <summary>
    /// Trims the text before parsing, so surrounding blanks never become part of a parameter.
    /// </summary>
    private List<ParamItem> getOtherParams()
    {
      return ActionDataRule.GetParamItems(tbOtherParams.Text.Trim());
    }

    private void acceptLanguageItem(ActionsDataLanguageItem langItem)
    {
      langItem.Path = tbFriendlyUrl.Text.Trim();
      langItem.Enabled = true;
      langItem.LangCode = _langCode;
    }

    private ActionsDataLanguageItem getNewLanguageItem()
    {
      ActionsDataLanguageItem langItem = new ActionsDataLanguageItem(string.Empty, tbFriendlyUrl.Text.Trim(), true, _langCode);
      return langItem;
    }

    /// <summary>
    /// Cell 0 holds the original parameter name and cell 1 its replacement. Convert.ToString turns
    /// a null cell into an empty string.
    /// </summary>
    private MappingParameters getMappingParameters()
    {
      MappingParameters result = new MappingParameters();
      for (int i = 0; i < gridMapping.Rows.Count; i++)
      {
        string oldValue = Convert.ToString(gridMapping.Rows[i].Cells[0].Value);
        string newValue = Convert.ToString(gridMapping.Rows[i].Cells[1].Value);
        // Rows missing either name are skipped; this includes the grid's empty new-row, whose
        // cells are null.
        if (!string.IsNullOrEmpty(oldValue) && !string.IsNullOrEmpty(newValue))
          result.Add(oldValue, newValue);
      }
      return result;
    }

    private void acceptValues()
    {
      // Reached only from OK after validate passes, so ActionRule changes only when validation
      // succeeds.
      _rule = createRuleByValues();
    }

    /// <summary>
    /// Builds a new rule from the current control state and leaves every field unchanged. validate
    /// also calls it, to compare against AllRules.
    /// </summary>
    private ActionDataRule createRuleByValues()
    {
      ActionDataRule result;
      List<ParamItem> otherParams = getOtherParams();

      // Stays notSetType unless the action is a known product action and the relevant
      // after-product box is checked.
      ActionObjectTypeEnum actionObjectType = ActionObjectTypeEnum.notSetType;
      // Pokud se zobrazuje editace pred jazyk, muzeme cist hodnotu chkAfterProdUrl2, ktera je synchronizovana s chkAfterProdUrl;
      // Pokud je zobrazen original parametr, cti chkAfterProdUrl tak, jak je zaskrtnuty pri prvnim zobrazeni
      if (_selectedActionIsStandard)
      {
        ActionInfo ai = getSelectedActionInfo();
        if (ai != null && ai.ForProduct)
        {
          bool flaf = false;
          if (pnlMoreLangs.Visible)
            flaf = chkAfterProductUrl2.Checked;
          else
            flaf = chkAfterProductUrl.Checked;
          if (flaf)
            actionObjectType = ActionObjectTypeEnum.afterProductUrl;
        }
      }

      // Neni edit
      if (_rule == null || !_isEdit)
      {
        // A new rule gets an empty UID. An edited rule keeps _rule.UID, so it is still identified
        // as the same rule.
        string action = _selectedAction;
        MappingParameters mappingParams = getMappingParameters();
        // Apart from the UID, both branches pass the same arguments: trimmed name, object type,
        // action, other parameters, paths, mapping, RuleID and Rank.
        result = new ActionDataRule(string.Empty, tbRuleName.Text.Trim(), actionObjectType, action, otherParams, null, _LanguageItems, mappingParams, RuleID, Rank, false, false);
      } else
      {
        MappingParameters mappingParams = getMappingParameters();
        result = new ActionDataRule(_rule.UID, tbRuleName.Text.Trim(), actionObjectType, _selectedAction, otherParams, null, _LanguageItems, mappingParams, RuleID, Rank, false, false);
      }

      return result;
    }

    private ActionInfo getSelectedActionInfo()
    {
      ActionInfo result = null;
      // Keys are lowercased at load, so the action is lowercased to match. _selectedAction must
      // not be null here.
      if (_standardActions.ContainsKey(_selectedAction.ToLower()))
        result = _standardActions[_selectedAction.ToLower()];
      return result;
    }

    /// <summary>
    /// Prefers the instance held by the combo so that SelectedItem can find it among the items;
    /// falls back to the business core lookup.
    /// </summary>
    private Language getLanguageByCode(string code)
    {
      foreach (Language lang in cbLanguage.Items)
      {
        if (lang != null && lang.Code == code)
          return lang;
      }
      // Reached when the code is not among the combo items. SelectedItem then gets an object the
      // combo does not hold.
      return InstanceInfo.Infrastructure.BusinessCore.GetLanguage(code);
    }

    /// <summary>
    /// Runs from Shown, so the caller's properties (IsEdit, ActionRule, LangCode, IsMain, AllRules)
    /// must be set before the dialog is shown. Edit mode dereferences _rule, so it must not be null
    /// then.
    /// </summary>
    private void showValues()
    {
      lockEvents();
      try
      {
        // Without this, the combo selection and the tbFriendlyUrl handler would have no language
        // to work with.
        if (string.IsNullOrEmpty(_langCode))
          _langCode = InstanceInfo.Infrastructure.ActiveLanguage.Code;

        // Set under the lock, so cbLanguage_SelectedIndexChanged returns early and _langCode keeps
        // the value set here.
        cbLanguage.SelectedItem = getLanguageByCode(_langCode);

        // Both product check boxes start hidden and unchecked. They are shown again only for a
        // known product action.
        chkAfterProductUrl.Visible = false;
        chkAfterProductUrl2.Visible = false;
        chkAfterProductUrl.Checked = false;
        chkAfterProductUrl2.Checked = false;

        if (_isEdit)
        {
          // EDIT

          _LanguageItems = ActionDataRule.cloneLanguageItems(_rule.LanguageItems);

          // The action comes from the rule's ActionParam value. It is written to both the combo
          // and the box, whichever one is visible.
          _selectedAction = _rule.ActionParam.ParamValue;
          cbActionParam.Text = _selectedAction;
          _selectedActionIsStandard = getIsStandardAction(_selectedAction);
          // A standard action is chosen from the list, and an empty one has nothing to type over;
          // in both cases the box is read-only.
          tbAction.ReadOnly = _selectedActionIsStandard || string.IsNullOrEmpty(_selectedAction);
          tbAction.Text = _selectedAction;
          if (_selectedActionIsStandard)
          {
            ActionInfo ai = getSelectedActionInfo();
            if (ai != null)
            {
              // The box shows "name - description". tbAction_TextChanged reads only an editable
              // box, so this text never becomes _selectedAction.
              tbAction.Text = _selectedAction + " - " + ai.Description;
              chkAfterProductUrl.Visible = ai.ForProduct;
              chkAfterProductUrl2.Visible = ai.ForProduct;
              // Checked only when the stored rule already uses afterProductUrl.
              chkAfterProductUrl.Checked = _rule.ActionObjectType == ActionObjectTypeEnum.afterProductUrl;
              chkAfterProductUrl2.Checked = _rule.ActionObjectType == ActionObjectTypeEnum.afterProductUrl;
            }
          }

          tbRuleName.Text = _rule.Name;
          tbOtherParams.Text = _rule.GetOthersParamsAsString();

          // Fills the mapping grid from the stored rule, skipping empty keys.
          showMappingParameters(_rule.MappingParameters);

          // A non-main rule in edit mode lets only the paths and the other parameters change;
          // name, action and mapping are locked.
          tbRuleName.Enabled = IsMain;
          cbActionParam.Enabled = IsMain && _actionSelection == EnumActionSelection.combo;
          tbAction.Enabled = (_actionSelection == EnumActionSelection.listview) && IsMain;
          btnShowActions.Enabled = tbAction.Enabled;
          gridMapping.Enabled = IsMain;

          // Runs after _LanguageItems is cloned, so rows for languages that have paths move to the
          // top and show those paths.
          fillGridLangUrls();
        }
        else
        {
          // NEW
          tbRuleName.Enabled = true;
          // For a new rule, only the control that belongs to the current selection mode is
          // enabled.
          cbActionParam.Enabled = _actionSelection == EnumActionSelection.combo;
          tbAction.Enabled = _actionSelection == EnumActionSelection.listview;
          btnShowActions.Enabled = tbAction.Enabled;
          tbAction.ReadOnly = false;

          _LanguageItems = new List<ActionsDataLanguageItem>();
          // -1 clears any combo selection left from earlier.
          cbActionParam.SelectedIndex = -1;
          // Set under the events lock, so the default name does not clear _isDefaultRuleName.
          tbRuleName.Text = @"Nové pravidlo";
          _isDefaultRuleName = true;
          tbOtherParams.Text = String.Empty;
          // Null leaves the mapping grid empty.
          showMappingParameters(null);
        }
      }
      finally 
      {
        unlockEvents();
      }
    }

    private bool getIsStandardAction(string action)
    {
      // Null, empty, or no list loaded always means not standard.
      if (string.IsNullOrEmpty(action)) return false;
      else
      {
        // Lookup uses lowercase, so "AddToCart" matches a key stored as "addtocart".
        if (_standardActions.Count > 0)
        {
          if (_standardActions.ContainsKey(action.ToLower()))
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Moves every row that has a language item to the top, keeping grid order. A row is removed at
    /// i and reinserted at insertRowIndex, which is never past i, so the next unvisited row stays
    /// at i + 1. Example: rows [cs, en, de] with items for en and de become [en, cs, de] and then
    /// [en, de, cs].
    /// </summary>
    private void fillGridLangUrls()
    {
      // Starts at -1 so that the first moved row lands at index 0.
      int insertRowIndex = -1;
      for (int i = 0; i < gridLangUrls.Rows.Count; i++)
      {
        Language lang = gridLangUrls.Rows[i].Cells[0].Value as Language;
        if (lang != null)
        {
          ActionsDataLanguageItem langItem = FindLanguageItem(lang.Code);
          if (langItem != null)
          {
            // The path is written before the move, so the row carries it to its new index.
            gridLangUrls.Rows[i].Cells[1].Value = langItem.Path;
            DataGridViewRow dataRow = gridLangUrls.Rows[i];
            gridLangUrls.Rows.Remove(dataRow);
            insertRowIndex++;
            gridLangUrls.Rows.Insert(insertRowIndex, dataRow);
          }
        }
      }
    }

    private void showMappingParameters(MappingParameters mappingParams)
    {
      gridMapping.Rows.Clear();
      if (mappingParams != null)
      {
        // A null mapping just leaves the grid empty. Empty keys are not shown.
        foreach (string key in mappingParams.Parameters.Keys)
        {
          if (!string.IsNullOrEmpty(key))
          {
            // Each key becomes a row of original name and replacement, in the order of the
            // parameter dictionary's keys.
            gridMapping.Rows.Add(new object[] { key, mappingParams.Parameters[key].ToString() });
          }
        }
      }
    }

    private void tbRuleName_TextChanged(object sender, EventArgs e)
    {
      if (isEventsLock()) return;
      // Typing a name marks it as no longer the default, but only while the action is not
      // standard.
      if (!_selectedActionIsStandard)
        _isDefaultRuleName = false;
    }

    private void cbActionParam_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (isEventsLock()) return;

      // The combo text is trimmed, so " login " becomes "login" before it is stored and used for
      // the name.
      _selectedAction = cbActionParam.Text.Trim();
      DoActionChanged();
    }

    private void DoActionChanged()
    {
      // The name is replaced while it is still the default or is empty. Setting it here is not
      // locked, so tbRuleName_TextChanged runs afterwards.
      if (_isDefaultRuleName || (string.IsNullOrEmpty(tbRuleName.Text)))
      {
        // An empty action leaves the name untouched. For action "login", the name becomes the
        // fixed prefix followed by "login".
        if (!string.IsNullOrEmpty(_selectedAction))
          tbRuleName.Text = @"Překlad akce " + _selectedAction;
      }
    }

    private void FormEditActionRule_Shown(object sender, EventArgs e)
    {
      // Values are shown only here, so the caller's property settings take effect only if they are
      // made before the dialog is shown.
      showValues();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      bool validationResult = validate(true);
      if (!validationResult)
      {
        // btnOK carries DialogResult.OK, so the dialog would close on this click; resetting it to
        // None keeps the dialog open while validation fails.
        this.DialogResult = DialogResult.None;
        return;
      }

      // Stores the rule built from the controls into ActionRule.
      acceptValues();
    }

    private void showWarning()
    {
      if (_validationResult != null && !_validationResult.IsValid)
      {
        // Each set bit adds its own message. Path errors are tagged "paths", the same tag
        // validatePaths passes to ClearAll, and the other two are tagged "action".
        if ((_validationResult.Error & EnumValidationError.friendlyurl_missing) != 0)
          warningPanel1.AddError(getText("errFriendlyUrlMissing"), string.Empty, "paths", "paths");
        if ((_validationResult.Error & EnumValidationError.action_empty) != 0)
          warningPanel1.AddError(getText("errActionParamIsEmpty"), string.Empty, "action", "action");
        if ((_validationResult.Error & EnumValidationError.actionrule_duplicit) != 0)
        {
          string errorMsg = getText("errActionRuleAlreadyExists");
          string duplicitRuleName = "";
          if (_validationResult.DuplicitRule != null)
            duplicitRuleName = _validationResult.DuplicitRule.Name;
          string selectedActionName = _selectedAction;

          // The message format takes {0} as the action and {1} as the duplicate's name, which is
          // empty when no rule was found.
          errorMsg = string.Format(errorMsg, selectedActionName, duplicitRuleName);
          warningPanel1.AddError(errorMsg, string.Empty, "action", "action");
        }
      }
      else
        warningPanel1.ClearAll();
    }

    /// <summary>
    /// Grey marks the read-only box of a standard action.
    /// </summary>
    private Color getTBActionBackColor()
    {
      // Used wherever the box colour is reset after a check has passed.
      if (_selectedActionIsStandard)
        return SystemColors.Control;
      else
        return SystemColors.Window;
    }

    public bool validate(bool updateWarning)
    {
      // A new result on every call, so errors from an earlier run never linger in it.
      _validationResult = new ValidationResult();
      _validationResult.IsValid = true;

      // The colour is reset first, and a failing action check below turns it salmon. Example: an
      // empty action with no path gives Error 0x03, a salmon box, and focus stays on the action
      // box.
      tbAction.BackColor = getTBActionBackColor();
      if (string.IsNullOrEmpty(_selectedAction))
      {
        _validationResult.IsValid = false;
        // Assigned rather than or-ed because this is the first check on a fresh result; the checks
        // after it must use |= to keep this bit.
        _validationResult.Error = EnumValidationError.action_empty;
        tbAction.BackColor = Color.LightSalmon;
        if (tbAction.CanFocus) tbAction.Focus();
      }

      // Called with false so that validatePaths leaves the panel alone; showWarning reports every
      // error together.
      bool pathsValidated = validatePaths(false);
      if (!pathsValidated)
      {
        _validationResult.IsValid = false;
        _validationResult.Error |= EnumValidationError.friendlyurl_missing;
        // The grid gets focus only when a missing path is the sole error, so the action box
        // focused above keeps focus when the action is also empty.
        if (_validationResult.Error == EnumValidationError.friendlyurl_missing && gridLangUrls.CanFocus)
          gridLangUrls.Focus();
      }

      // The duplicate check runs even when earlier checks failed, so several errors can be
      // reported together. The rule built here is only compared and is not stored in _rule.
      ActionDataRule validatingRule = createRuleByValues();
      ActionDataRule foundRule;
      // Only errors that have their bit set are reported. A duplicate also records the rule that
      // matched.
      bool ruleExists = checkRuleAlreadyExists(OriginalRule, validatingRule, out foundRule);
      if (ruleExists)
      {
        _validationResult.DuplicitRule = foundRule;
        _validationResult.IsValid = false;
        _validationResult.Error |= EnumValidationError.actionrule_duplicit;
      }

      if (updateWarning)
      {
        showWarning();
      }

      // With updateWarning false, only the result changes, apart from the action box colour and
      // focus set above.
      return _validationResult.IsValid;
    }

    private bool checkRuleAlreadyExists(ActionDataRule originalRule, ActionDataRule rule, out ActionDataRule foundRule)
    {
      foundRule = null;
      // A null or empty AllRules means nothing can be a duplicate.
      if (_allRules != null && _allRules.Count > 0)
      {
        for (int i = 0; i < _allRules.Count; i++)
        {
          ActionDataRule testRule = _allRules[i];
          // Disabled rules, rules disabled in every language and the rule being edited (matched by
          // reference) never count as duplicates. Without the reference test an edited rule would
          // always match itself. The first match wins.
          if (!testRule.Disabled && !testRule.AllLangDisabled &&
            object.ReferenceEquals(testRule, originalRule) == false)
          {
            // IsEqualTo decides what counts as the same rule.
            if (testRule.IsEqualTo(rule))
            {
              foundRule = testRule;
              return true;
            }
          }
        }
      }
      return false;
    }

    private bool validatePaths(bool updateWarning)
    {
      // Only rows currently in the grid count, so with "only active languages" on, paths of hidden
      // languages do not satisfy this check. At least one non-empty path is required.
      int countPaths = 0;
      bool result;

      // Kontrola, zda je zadano friendly URL
      for (int i = 0; i < gridLangUrls.Rows.Count; i++)
      {
        Language lang = gridLangUrls.Rows[i].Cells[0].Value as Language;
        if (lang != null)
        {
          // A cell value that is not a string becomes null here and counts as empty.
          string path = gridLangUrls.Rows[i].Cells[1].Value as string;
          if (!string.IsNullOrEmpty(path)) countPaths++;
        }
      }
      // Example: three rows, of which one has a non-empty path, give countPaths 1 and true.
      result = countPaths > 0;

      // When updateWarning is true, only the "paths" warning is touched, so warnings about the
      // action stay.
      if (updateWarning)
      {
        if (result) warningPanel1.ClearAll("paths");
        else warningPanel1.AddError(getText("errFriendlyUrlMissing"), string.Empty, "paths", "paths");
      }
      return result;
    }

    private void cbLanguage_Format(object sender, ListControlConvertEventArgs e)
    {
      // The items are Language objects, so without this the combo would show their default string
      // form.
      if (e.ListItem is Language)
      {
        Language lang = e.ListItem as Language;
        e.Value = lang.Name;
      }
    }

    /// <summary>
    /// With no selection the active shop language is used, so _langCode is never left unset by this
    /// handler.
    /// </summary>
    private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (isEventsLock()) return;

      Language lang = cbLanguage.SelectedItem as Language;
      // A null selection falls back to the active shop language.
      if (lang != null)
        _langCode = lang.Code;
      else
        _langCode = InstanceInfo.Infrastructure.ActiveLanguage.Code;
    }

    private void cbLanguage_SelectionChangeCommitted(object sender, EventArgs e)
    {
      
    }

    private void gridLangUrls_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // Only the displayed text changes. The cell value stays the Language object that other code
      // casts back.
      if (e.ColumnIndex == 0)
      {
        if (e.Value is Language)
        {
          Language lang = e.Value as Language;
          e.Value = lang.Name;
          e.FormattingApplied = true;
        }
      }
    }

    private void btnMoreLanguages_Click(object sender, EventArgs e)
    {
      // Preselects the row for the current language so that the popup opens on it. If that
      // language has no row, nothing is selected.
      int iRow = findRowInLangGrid(_langCode);
      if (iRow != -1)
        gridLangUrls.Rows[iRow].Selected = true;

      // The language grid panel is shown in a popup anchored to the path box.
      PKPopup ppu = new PKPopup(pnlMoreLangs);
      // The negative height offset places the popup above the address box.
      ppu.Show(tbFriendlyUrl, new Point(0, -tbFriendlyUrl.Height));
    }

    private ActionsDataLanguageItem FindLanguageItem(string langCode)
    {
      // Matches by exact, case-sensitive code and returns the first match, or null.
      foreach (ActionsDataLanguageItem langItem in _LanguageItems)
      {
        if (langItem.LangCode == langCode) return langItem;
      }
      return null;
    }

    private void tbFriendlyUrl_TextChanged(object sender, EventArgs e)
    {
      if (isEventsLock()) return;

      // Text vzdy synchronizovat s odpovidajici polozkou
      string path = tbFriendlyUrl.Text.Trim();
      // Example: clearing the box removes this language's item, and typing "katalog" with no item
      // present adds an enabled item with that path for _langCode.
      ActionsDataLanguageItem langItem = null;
      langItem = FindLanguageItem(_langCode);
      if (langItem != null)
      {
        if (string.IsNullOrEmpty(path))
        {
          _LanguageItems.Remove(langItem);
        }
        else
          langItem.Path = path;
      }
      else
      {
        if (!string.IsNullOrEmpty(path))
        {
          langItem = new ActionsDataLanguageItem(string.Empty, path, true, _langCode);
          _LanguageItems.Add(langItem);
        }
      }
      // The grid cell is written under the events lock so this programmatic write is not handled
      // as a user edit.
      updateUrlInGrid(path, _langCode);
    }

    private void updateUrlInGrid(string path, string langCode)
    {
      lockEvents();
      try
      {
        // A language hidden by the active-only filter has no row, so its cell is not written.
        int inx = findRowInLangGrid(langCode);
        if (inx != -1)
        {
          gridLangUrls.Rows[inx].Cells[1].Value = path;
        }
      }
      finally
      {
        unlockEvents();
      }
    }

    private int findRowInLangGrid(string langCode)
    {
      // Returns -1 when no row holds a language with this code.
      for (int i = 0; i < gridLangUrls.Rows.Count; i++)
      {
        Language lang = gridLangUrls.Rows[i].Cells[0].Value as Language;
        if (lang != null && lang.Code == langCode)
          return i;
      }
      return -1;
    }

    private void chkOnlyActiveLanguages_CheckedChanged(object sender, EventArgs e)
    {
      // Rebuilding keeps the saved paths, because they live in _LanguageItems and not in the grid.
      refillGridLanguages(chkOnlyActiveLanguages.Checked);
    }

    private void setDetailsVisible(bool value)
    {
      // Heights come from the designer layout: panel1.Bottom 434 + mapping 150 + bottom 57 = 641
      // when shown, and 434 + 57 = 491 when hidden.
      _detailsVisible = value;
      if (_detailsVisible)
      {
        // The form grows by the mapping panel's height.
        int newHeight = panel1.Bottom + pnlMappingParams.Height + pnlBottom.Height;
        this.ClientSize = new Size(this.ClientSize.Width, newHeight);
        btnShowMore.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.arrow_up_8x8;
        btnShowMore.Text = getText("btnShowMore.Up");

        // The panel is docked again so it fills the space that the resize added.
        pnlMappingParams.Dock = DockStyle.Bottom;
        pnlMappingParams.Visible = true;
      }
      else
      {
        int newHeight = panel1.Bottom + pnlBottom.Height;
        // The panel is hidden and undocked before the resize, so the shrink takes away the space
        // it leaves.
        pnlMappingParams.Visible = false;
        pnlMappingParams.Dock = DockStyle.None;
        this.ClientSize = new Size(this.ClientSize.Width, newHeight);
        btnShowMore.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.arrow_down_8x8;
        btnShowMore.Text = getText("btnShowMore.Down");
      }
    }

    private void btnShowMore_Click(object sender, EventArgs e)
    {
      // Each click flips between the shown and hidden states and updates the arrow image and
      // caption.
      setDetailsVisible(!_detailsVisible);
    }

    private void btnShowActions_Click(object sender, EventArgs e) 
    {
      // Each click builds a new popup around the list and subscribes a new Closed handler.
      PKPopup ppu = new PKPopup(lvActions);
      ppu.Closed += lvActionsPopup_Closed;
      
      // The popup is kept in Tag so lvActions_VisibleChanged can close it when the list is hidden
      // by Enter or a double click.
      lvActions.Tag = ppu;
      // Preselects the current standard action, or the custom entry when the action is free text.
      if (SelectedActionIsStandard)
      {
        if (!string.IsNullOrEmpty(_selectedAction))
        {
          int iItem = lvActions.Items.IndexOfKey(_selectedAction);
          if (iItem != -1) lvActions.Items[iItem].Selected = true;
        }
      } else
      {
        int iItem = lvActions.Items.IndexOfKey(getText("CustomActionName"));
        if (iItem != -1) lvActions.Items[iItem].Selected = true;
      }

      // Shown anchored to the action box.
      ppu.Show(tbAction, new Point(0, 3));
    }

    private void lvActionsPopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      PKPopup ppu = sender as PKPopup;
      // A cancelled popup leaves the current action unchanged.
      if (ppu != null && !ppu.Cancelled)
      {
        selectActionFromList();
      }
    }

    private void selectActionFromList()
    {
      // With no selected item, nothing changes.
      if (lvActions.SelectedItems.Count > 0)
      {
        object tag = lvActions.SelectedItems[0].Tag;
        // Action items carry an ActionInfo tag or none, so only the custom item's string tag
        // matches here.
        bool custom = (tag != null && tag.ToString() == "CUSTOM");
        if (custom)
        {
          // Choosing the custom entry clears the action and the product check boxes and makes the
          // box editable; the user then types the action name.
          tbAction.ReadOnly = false;
          tbAction.BackColor = SystemColors.Window;
          _selectedAction = string.Empty;
          _selectedActionIsStandard = false;
          chkAfterProductUrl.Checked = false;
          chkAfterProductUrl2.Checked = false;
          chkAfterProductUrl.Visible = false;
          chkAfterProductUrl2.Visible = false;
          tbAction.Text = string.Empty;
          if (tbAction.CanFocus) tbAction.Focus();
        }
        else
        {
          tbAction.ReadOnly = true;
          tbAction.BackColor = SystemColors.Control;
          // The item text is the plain action name. The box text may also get the description
          // appended.
          _selectedAction = lvActions.SelectedItems[0].Text;
          _selectedActionIsStandard = true;
          tbAction.Text = lvActions.SelectedItems[0].Text;

          if (lvActions.SelectedItems[0].SubItems.Count > 1)
            tbAction.Text = tbAction.Text + @" - " + lvActions.SelectedItems[0].SubItems[1].Text;

          ActionInfo ai = lvActions.SelectedItems[0].Tag as ActionInfo;
          if (ai != null)
          {
            // A product action shows both boxes. A non-product action only hides them and keeps
            // their previous checked state.
            bool enableForProduct = ai.ForProduct;
            chkAfterProductUrl.Visible = enableForProduct;
            chkAfterProductUrl2.Visible = enableForProduct;

            // A product action starts with "after product URL" checked.
            if (enableForProduct)
            {
              chkAfterProductUrl.Checked = true;
              chkAfterProductUrl2.Checked = true;
            }
          }
        }

        // An empty action adds no warning here. A chosen action clears the "action" warnings and
        // resets the box colour.
        validateAction(true);
        DoActionChanged();
      }
    }

    private void lvActions_VisibleChanged(object sender, EventArgs e)
    {
      if (!lvActions.Visible)
      {
        // Closes the popup only while it is actually showing the list.
        if (PKPopup.IsPopupedUp(lvActions))
        {
          PKPopup ppu = lvActions.Tag as PKPopup;
          if (ppu != null) ppu.Close();
        }
      }
    }

    private void lvActions_KeyDown(object sender, KeyEventArgs e)
    {
      // Enter applies the selection at once. Hiding the list then closes the popup through
      // VisibleChanged.
      if (e.KeyCode == Keys.Return)
      {
        selectActionFromList();
        lvActions.Hide();
      }
    }

    private void lvActions_DoubleClick(object sender, EventArgs e)
    {
      // A double click works the same as Enter.
      selectActionFromList();
      lvActions.Hide();
    }

    private void tbAction_TextChanged(object sender, EventArgs e)
    {
      if (isEventsLock()) return;
      // A read-only box holds "name - description" for a standard action. Only free text typed for
      // a custom action may become _selectedAction.
      if (!tbAction.ReadOnly)
      {
        _selectedAction = tbAction.Text.Trim();
        validateAction(true);
        DoActionChanged();
      }
    }

    private void tbAction_Click(object sender, EventArgs e)
    {
      // A click on a read-only box opens the action list, the same as the button does.
      if (tbAction.ReadOnly)
      {
        btnShowActions_Click(sender, e);
      }
    }

    private void gridLangUrls_CellValidated(object sender, DataGridViewCellEventArgs e)
    {
      if (isEventsLock()) return;

      // Only the path column is handled, because column 0 is read-only.
      if (e.ColumnIndex == 1)
      {
        string path = string.Empty;
        if (gridLangUrls.Rows[e.RowIndex].Cells[1].Value != null)
        {
          path = gridLangUrls.Rows[e.RowIndex].Cells[1].Value.ToString();
        }
        // The row's Language gives the code under which the path is stored, independent of
        // _langCode.
        Language lang = gridLangUrls.Rows[e.RowIndex].Cells[0].Value as Language;
        if (lang != null)
        {
          ActionsDataLanguageItem langItem = FindLanguageItem(lang.Code);
          if (langItem == null)
          {
            if (!string.IsNullOrEmpty(path))
            {
              // A path for a language that has none yet adds an enabled item for that language.
              langItem = new ActionsDataLanguageItem(string.Empty, path, true, lang.Code);
              _LanguageItems.Add(langItem);
            }
          }
          else
          {
            if (!string.IsNullOrEmpty(path))
            {
              langItem.Path = path;
            } else
            {
              // An emptied path removes the item unless it is the first item in the list, so that
              // item survives with its old path. Indexing [0] cannot fail here, because langItem
              // was just found in the list.
              if (object.ReferenceEquals(_LanguageItems[0], langItem) == false)
              {
                _LanguageItems.Remove(langItem);
              }
            }

          }
          // Refreshes only the "paths" warning after each path edit.
          validatePaths(true);
        }
      }
    }

    private void FormEditActionRule_Validating(object sender, CancelEventArgs e)
    {
      // Updates the warnings but never sets e.Cancel, so a failing check here does not stop focus
      // from moving.
      validate(true);
    }

    private void tbAction_Validating(object sender, CancelEventArgs e)
    {
    }

    private bool validateAction(bool onlyHideWarning)
    {
      // With onlyHideWarning true an empty action only returns false and adds no warning. A
      // non-empty action always clears the "action" warnings.
      if (string.IsNullOrEmpty(_selectedAction))
      {
        if (!onlyHideWarning)
        {
          warningPanel1.AddError(getText("errActionParamIsEmpty"), string.Empty, "action", "action");
          tbAction.BackColor = Color.LightSalmon;
        }

        return false;
      }
      else
      {
        // The colour follows the standard-action flag: grey for a read-only standard action,
        // window colour otherwise.
        tbAction.BackColor = getTBActionBackColor();
        warningPanel1.ClearAll("action");
        return true;
      }
    }

    private void gridLangUrls_Leave(object sender, EventArgs e)
    {
      // Rechecks the paths whenever focus leaves the grid.
      validatePaths(true);
    }

    private void pnlMoreLangTitle_Paint(object sender, PaintEventArgs e)
    {

    }

    private void tbOtherParams_TextChanged(object sender, EventArgs e)
    {

    }

    private void chkAfterProductUrl2_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLock()) return;
      // The lock stops the partner check box handler from writing back, so the two boxes mirror
      // each other without looping. chkAfterProductUrl_CheckedChanged works the same way.
      lockEvents();
      try
      {
        chkAfterProductUrl.Checked = chkAfterProductUrl2.Checked;
      } finally 
      {
        unlockEvents();
      }
    }

    private void chkAfterProductUrl_CheckedChanged(object sender, EventArgs e)
    {
      if (isEventsLock()) return;
      lockEvents();
      try
      {
        chkAfterProductUrl2.Checked = chkAfterProductUrl.Checked;
      }
      finally
      {
        unlockEvents();
      }
    }




    private void hlpNativeUrl_Click(object sender, EventArgs e)
    {
      // Shared by every help icon. A click shows that icon's text for 5000 ms.
      Control ctrl = sender as Control;
      updateInfoPanel(ctrl, 5000);
    }

    private void updateInfoPanel(Control ctrl, int timeout)
    {
      // The text key is the control name plus ".Info", for example "hlpAction.Info".
      string key = ctrl.Name + ".Info";
      // Each help icon needs a matching ".Info" text for this form.
      string text = getText(key);
      infoPanel1.Text = text;
      
      // The tick handler reads the control from Tag to test whether the pointer is still over it.
      timer1.Tag = ctrl;
      timer1.Interval = timeout;
      // Switching the timer off and on restarts the interval: 500 ms after a hover, 5000 ms after
      // a click.
      timer1.Enabled = false;
      timer1.Enabled = true;
    }

    /// <summary>
    /// Stops the timer and restores the general info text, so a later tick cannot reset it again.
    /// </summary>
    private void resetInfoPanel()
    {
      timer1.Enabled = false;
      infoPanel1.Text = getText("InfoText");
      timer1.Tag = null;
    }

    private void hlpNativeUrl_MouseHover(object sender, EventArgs e)
    {
      // Swaps the icon to its active image and shows the text for 500 ms. MouseLeave restores the
      // grey image.
      if (sender is PictureBox)
      {
        (sender as PictureBox).Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.Help_16x16;
        updateInfoPanel(sender as Control, 500);
      }
    }

    private void hlpNativeUrl_MouseLeave(object sender, EventArgs e)
    {
      if (sender is PictureBox)
        (sender as PictureBox).Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.Help_grey_16x16;
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      bool mouseOver = false;
      Control ctrl = timer1.Tag as Control;
      if (ctrl != null)
      {
        Point ptScreen = Control.MousePosition;
        Point ptClient = ctrl.PointToClient(ptScreen);
        // The info text stays while the pointer is still over the control, and the timer checks
        // again on each tick. DisplayRectangle is in client coordinates, so the mouse point is
        // converted to client coordinates first.
        if (ctrl.DisplayRectangle.Contains(ptClient))
          mouseOver = true;
      }

      // Once the pointer has left the control, the general info text comes back. Otherwise the
      // timer keeps running.
      if (!mouseOver) resetInfoPanel();
    }

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      // components holds non-control parts such as timer1. Child controls are disposed by
      // base.Dispose.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires every event handler. The list view's sample groups and sample
    /// item are replaced when the action file loads. The combo's fixed list is what combo mode
    /// offers.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Akce katalogu", System.Windows.Forms.HorizontalAlignment.Left);
      System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Akce účtu", System.Windows.Forms.HorizontalAlignment.Left);
      System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Akce košíku", System.Windows.Forms.HorizontalAlignment.Left);
      System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("Akce pokladny", System.Windows.Forms.HorizontalAlignment.Left);
      System.Windows.Forms.ListViewGroup listViewGroup5 = new System.Windows.Forms.ListViewGroup("Akce diskusí", System.Windows.Forms.HorizontalAlignment.Left);
      System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] { "Test", "popis" }, -1);
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditActionRule));
      this.tbRuleName = new System.Windows.Forms.TextBox();
      this.lblRuleName = new System.Windows.Forms.Label();
      this.lblActionParam = new System.Windows.Forms.Label();
      this.cbActionParam = new System.Windows.Forms.ComboBox();
      this.lblOtherParams = new System.Windows.Forms.Label();
      this.tbOtherParams = new System.Windows.Forms.TextBox();
      this.btnShowMore = new System.Windows.Forms.Button();
      this.pnlBottom = new System.Windows.Forms.Panel();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.tbFriendlyUrl = new System.Windows.Forms.TextBox();
      this.lblForLang = new System.Windows.Forms.Label();
      this.cbLanguage = new System.Windows.Forms.ComboBox();
      this.pnlMappingParams = new System.Windows.Forms.Panel();
      this.lvActions = new System.Windows.Forms.ListView();
      this.colActionName = new System.Windows.Forms.ColumnHeader();
      this.colDescription = new System.Windows.Forms.ColumnHeader();
      this.gridMapping = new System.Windows.Forms.DataGridView();
      this.hlpOtherParams = new System.Windows.Forms.PictureBox();
      this.hlpAction = new System.Windows.Forms.PictureBox();
      this.pnlMoreLangs = new System.Windows.Forms.Panel();
      this.gridLangUrls = new System.Windows.Forms.DataGridView();
      this.pnlMoreLangTitle = new System.Windows.Forms.Panel();
      this.chkAfterProductUrl2 = new System.Windows.Forms.CheckBox();
      this.chkOnlyActiveLanguages = new System.Windows.Forms.CheckBox();
      this.btnMoreLanguages = new System.Windows.Forms.Button();
      this.tbAction = new System.Windows.Forms.TextBox();
      this.btnShowActions = new System.Windows.Forms.Button();
      this.pnlSingleLanguage = new System.Windows.Forms.Panel();
      this.chkAfterProductUrl = new System.Windows.Forms.CheckBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colLanguage = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colFriendlyUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.gpFriendlyUrl = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.hlpFriendlyUrl = new System.Windows.Forms.PictureBox();
      this.gpNormalUrl = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.hlpNativeUrl = new System.Windows.Forms.PictureBox();
      this.lblParamMapping = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.hlpParamMapping = new System.Windows.Forms.PictureBox();
      this.colMapping1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colMapping2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
      this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
      this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
      this.pnlBottom.SuspendLayout();
      this.pnlMappingParams.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridMapping)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.hlpOtherParams)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.hlpAction)).BeginInit();
      this.pnlMoreLangs.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridLangUrls)).BeginInit();
      this.pnlMoreLangTitle.SuspendLayout();
      this.pnlSingleLanguage.SuspendLayout();
      this.panel1.SuspendLayout();
      this.gpFriendlyUrl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.hlpFriendlyUrl)).BeginInit();
      this.gpNormalUrl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.hlpNativeUrl)).BeginInit();
      this.lblParamMapping.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.hlpParamMapping)).BeginInit();
      this.SuspendLayout();
      // 
      // tbRuleName
      // 
      this.tbRuleName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.tbRuleName.Location = new System.Drawing.Point(95, 12);
      this.tbRuleName.Name = "tbRuleName";
      this.tbRuleName.Size = new System.Drawing.Size(435, 20);
      this.tbRuleName.TabIndex = 0;
      this.tbRuleName.TextChanged += new System.EventHandler(this.tbRuleName_TextChanged);
      // 
      // lblRuleName
      // 
      this.lblRuleName.AutoSize = true;
      this.lblRuleName.Location = new System.Drawing.Point(6, 15);
      this.lblRuleName.Name = "lblRuleName";
      this.lblRuleName.Size = new System.Drawing.Size(78, 13);
      this.lblRuleName.TabIndex = 1;
      this.lblRuleName.Text = "Název pravidla";
      // 
      // lblActionParam
      // 
      this.lblActionParam.AutoSize = true;
      this.lblActionParam.Location = new System.Drawing.Point(36, 76);
      this.lblActionParam.Name = "lblActionParam";
      this.lblActionParam.Size = new System.Drawing.Size(40, 13);
      this.lblActionParam.TabIndex = 2;
      this.lblActionParam.Text = "s akcí:";
      // 
      // cbActionParam
      // 
      this.cbActionParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.cbActionParam.FormattingEnabled = true;
      this.cbActionParam.Items.AddRange(new object[] {
            "addcompareitem",
            "removecompareitem",
            "removeallcompareitems",
            "addbookmarkedproduct",
            "showbookmarkedproducts",
            "removeallbookmarkedproducts",
            "dosetappliedconstraints",
            "doresestappliedconstraints",
            "doresetsearchconstraints",
            "dosetappliedordering",
            "dochangelanguage",
            "dochangecurrency",
            "newsregisteremail",
            "newsunsubscribeemail",
            "additemtodiscussion",
            "discunsubscribe",
            "showdiscform",
            "changepassword",
            "dochangepassword",
            "showpasswordrequest",
            "recalculatecomponents",
            "recalculateproperties",
            "resettodefaultcomponents",
            "sendproductqueryform",
            "sendbetterpriceform",
            "sendlink",
            "showproductform",
            "dochangeproductbyparams",
            "addproducttocart",
            "addallproductstocart",
            "recalculatecart",
            "addtocart",
            "addconfigurableassemblytocart",
            "addordertocart",
            "login",
            "loginandcontinue",
            "dologin",
            "dologout",
            "dosearch",
            "advancedsearch",
            "createaccount",
            "showshoppingcart",
            "registernewsubject",
            "doregisternewsubject",
            "editsubject",
            "showshoppingcart",
            "clearcart",
            "deletecartitem",
            "showcheckout",
            "showwizardcheckout",
            "dochangeordermethods",
            "dosubmitorder",
            "dorecalculateorder",
            "showorders",
            "showordersummary",
            "showorderdetail",
            "showlastorderdetail",
            "cancelorder",
            "showpaymentinfo",
            "repeatandchangepayment",
            "getpaymentstate",
            "repeatpayment",
            "showordersubmitted",
            "showcetelemcalculator",
            "dochangeproductlisttype",
            "showquickorder",
            "addquickordertocart",
            "enquiryvote",
            "doviewloyaltyaccount",
            "addtocartforpoints",
            "viewtemplate",
            "showerror"});
      this.cbActionParam.Location = new System.Drawing.Point(95, 73);
      this.cbActionParam.Name = "cbActionParam";
      this.cbActionParam.Size = new System.Drawing.Size(418, 21);
      this.cbActionParam.TabIndex = 3;
      this.cbActionParam.SelectedIndexChanged += new System.EventHandler(this.cbActionParam_SelectedIndexChanged);
      // 
      // lblOtherParams
      // 
      this.lblOtherParams.AutoSize = true;
      this.lblOtherParams.Location = new System.Drawing.Point(36, 108);
      this.lblOtherParams.Name = "lblOtherParams";
      this.lblOtherParams.Size = new System.Drawing.Size(163, 13);
      this.lblOtherParams.TabIndex = 4;
      this.lblOtherParams.Text = "a dalšími parametry:  (nepovinné)";
      // 
      // tbOtherParams
      // 
      this.tbOtherParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.tbOtherParams.Location = new System.Drawing.Point(39, 124);
      this.tbOtherParams.Name = "tbOtherParams";
      this.tbOtherParams.Size = new System.Drawing.Size(473, 20);
      this.tbOtherParams.TabIndex = 0;
      this.tbOtherParams.TextChanged += new System.EventHandler(this.tbOtherParams_TextChanged);
      // 
      // btnShowMore
      // 
      this.btnShowMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnShowMore.Image = global::Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.arrow_down_8x8;
      this.btnShowMore.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnShowMore.Location = new System.Drawing.Point(430, 298);
      this.btnShowMore.Name = "btnShowMore";
      this.btnShowMore.Size = new System.Drawing.Size(86, 23);
      this.btnShowMore.TabIndex = 5;
      this.btnShowMore.Text = "Více";
      this.btnShowMore.UseVisualStyleBackColor = true;
      this.btnShowMore.Click += new System.EventHandler(this.btnShowMore_Click);
      // 
      // pnlBottom
      // 
      this.pnlBottom.Controls.Add(this.btnCancel);
      this.pnlBottom.Controls.Add(this.btnOK);
      this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlBottom.Location = new System.Drawing.Point(0, 584);
      this.pnlBottom.Name = "pnlBottom";
      this.pnlBottom.Size = new System.Drawing.Size(554, 57);
      this.pnlBottom.TabIndex = 6;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(456, 19);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "Storno";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(360, 19);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 0;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // tbFriendlyUrl
      // 
      this.tbFriendlyUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.tbFriendlyUrl.Location = new System.Drawing.Point(24, 30);
      this.tbFriendlyUrl.Name = "tbFriendlyUrl";
      this.tbFriendlyUrl.Size = new System.Drawing.Size(461, 20);
      this.tbFriendlyUrl.TabIndex = 0;
      this.tbFriendlyUrl.TextChanged += new System.EventHandler(this.tbFriendlyUrl_TextChanged);
      // 
      // lblForLang
      // 
      this.lblForLang.AutoSize = true;
      this.lblForLang.Location = new System.Drawing.Point(27, 10);
      this.lblForLang.Name = "lblForLang";
      this.lblForLang.Size = new System.Drawing.Size(53, 13);
      this.lblForLang.TabIndex = 8;
      this.lblForLang.Text = "Pro jazyk:";
      // 
      // cbLanguage
      // 
      this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbLanguage.FormattingEnabled = true;
      this.cbLanguage.Location = new System.Drawing.Point(85, 6);
      this.cbLanguage.Name = "cbLanguage";
      this.cbLanguage.Size = new System.Drawing.Size(126, 21);
      this.cbLanguage.TabIndex = 9;
      this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
      this.cbLanguage.SelectionChangeCommitted += new System.EventHandler(this.cbLanguage_SelectionChangeCommitted);
      this.cbLanguage.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbLanguage_Format);
      // 
      // pnlMappingParams
      // 
      this.pnlMappingParams.Controls.Add(this.lblParamMapping);
      this.pnlMappingParams.Controls.Add(this.gridMapping);
      this.pnlMappingParams.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlMappingParams.Location = new System.Drawing.Point(0, 434);
      this.pnlMappingParams.MinimumSize = new System.Drawing.Size(0, 100);
      this.pnlMappingParams.Name = "pnlMappingParams";
      this.pnlMappingParams.Size = new System.Drawing.Size(554, 150);
      this.pnlMappingParams.TabIndex = 10;
      // 
      // lvActions
      // 
      this.lvActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lvActions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colActionName,
            this.colDescription});
      this.lvActions.FullRowSelect = true;
      listViewGroup1.Header = "Akce katalogu";
      listViewGroup1.Name = "agCatalog";
      listViewGroup2.Header = "Akce účtu";
      listViewGroup2.Name = "agAccount";
      listViewGroup3.Header = "Akce košíku";
      listViewGroup3.Name = "agShoppingCart";
      listViewGroup4.Header = "Akce pokladny";
      listViewGroup4.Name = "agCheckout";
      listViewGroup5.Header = "Akce diskusí";
      listViewGroup5.Name = "agDiscussion";
      this.lvActions.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3,
            listViewGroup4,
            listViewGroup5});
      this.lvActions.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
      this.lvActions.Location = new System.Drawing.Point(536, 26);
      this.lvActions.MultiSelect = false;
      this.lvActions.Name = "lvActions";
      this.lvActions.ShowItemToolTips = true;
      this.lvActions.Size = new System.Drawing.Size(490, 288);
      this.lvActions.TabIndex = 55;
      this.lvActions.UseCompatibleStateImageBehavior = false;
      this.lvActions.View = System.Windows.Forms.View.Details;
      this.lvActions.Visible = false;
      this.lvActions.VisibleChanged += new System.EventHandler(this.lvActions_VisibleChanged);
      this.lvActions.DoubleClick += new System.EventHandler(this.lvActions_DoubleClick);
      this.lvActions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvActions_KeyDown);
      // 
      // colActionName
      // 
      this.colActionName.Text = "Akce";
      this.colActionName.Width = 150;
      // 
      // colDescription
      // 
      this.colDescription.Text = "Popis";
      this.colDescription.Width = 281;
      // 
      // gridMapping
      // 
      this.gridMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.gridMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.gridMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMapping1,
            this.colMapping2});
      this.gridMapping.Location = new System.Drawing.Point(36, 23);
      this.gridMapping.Name = "gridMapping";
      this.gridMapping.Size = new System.Drawing.Size(480, 127);
      this.gridMapping.TabIndex = 0;
      // 
      // hlpOtherParams
      // 
      this.hlpOtherParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.hlpOtherParams.Image = ((System.Drawing.Image)(resources.GetObject("hlpOtherParams.Image")));
      this.hlpOtherParams.Location = new System.Drawing.Point(515, 124);
      this.hlpOtherParams.Margin = new System.Windows.Forms.Padding(0);
      this.hlpOtherParams.Name = "hlpOtherParams";
      this.hlpOtherParams.Size = new System.Drawing.Size(14, 14);
      this.hlpOtherParams.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.hlpOtherParams.TabIndex = 49;
      this.hlpOtherParams.TabStop = false;
      this.hlpOtherParams.Click += new System.EventHandler(this.hlpNativeUrl_Click);
      this.hlpOtherParams.MouseLeave += new System.EventHandler(this.hlpNativeUrl_MouseLeave);
      this.hlpOtherParams.MouseHover += new System.EventHandler(this.hlpNativeUrl_MouseHover);
      // 
      // hlpAction
      // 
      this.hlpAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.hlpAction.Image = ((System.Drawing.Image)(resources.GetObject("hlpAction.Image")));
      this.hlpAction.Location = new System.Drawing.Point(515, 73);
      this.hlpAction.Margin = new System.Windows.Forms.Padding(0);
      this.hlpAction.Name = "hlpAction";
      this.hlpAction.Size = new System.Drawing.Size(14, 14);
      this.hlpAction.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.hlpAction.TabIndex = 51;
      this.hlpAction.TabStop = false;
      this.hlpAction.Click += new System.EventHandler(this.hlpNativeUrl_Click);
      this.hlpAction.MouseLeave += new System.EventHandler(this.hlpNativeUrl_MouseLeave);
      this.hlpAction.MouseHover += new System.EventHandler(this.hlpNativeUrl_MouseHover);
      // 
      // pnlMoreLangs
      // 
      this.pnlMoreLangs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlMoreLangs.Controls.Add(this.gridLangUrls);
      this.pnlMoreLangs.Controls.Add(this.pnlMoreLangTitle);
      this.pnlMoreLangs.Location = new System.Drawing.Point(36, 189);
      this.pnlMoreLangs.MinimumSize = new System.Drawing.Size(70, 70);
      this.pnlMoreLangs.Name = "pnlMoreLangs";
      this.pnlMoreLangs.Size = new System.Drawing.Size(480, 108);
      this.pnlMoreLangs.TabIndex = 53;
      // 
      // gridLangUrls
      // 
      this.gridLangUrls.AllowUserToAddRows = false;
      this.gridLangUrls.AllowUserToDeleteRows = false;
      this.gridLangUrls.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.gridLangUrls.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLanguage,
            this.colFriendlyUrl});
      this.gridLangUrls.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridLangUrls.Location = new System.Drawing.Point(0, 0);
      this.gridLangUrls.Name = "gridLangUrls";
      this.gridLangUrls.Size = new System.Drawing.Size(480, 78);
      this.gridLangUrls.TabIndex = 0;
      this.gridLangUrls.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridLangUrls_CellFormatting);
      this.gridLangUrls.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridLangUrls_CellValidated);
      this.gridLangUrls.Leave += new System.EventHandler(this.gridLangUrls_Leave);
      // 
      // pnlMoreLangTitle
      // 
      this.pnlMoreLangTitle.Controls.Add(this.chkAfterProductUrl2);
      this.pnlMoreLangTitle.Controls.Add(this.chkOnlyActiveLanguages);
      this.pnlMoreLangTitle.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnlMoreLangTitle.Location = new System.Drawing.Point(0, 78);
      this.pnlMoreLangTitle.Name = "pnlMoreLangTitle";
      this.pnlMoreLangTitle.Size = new System.Drawing.Size(480, 30);
      this.pnlMoreLangTitle.TabIndex = 1;
      this.pnlMoreLangTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMoreLangTitle_Paint);
      // 
      // chkAfterProductUrl2
      // 
      this.chkAfterProductUrl2.AutoSize = true;
      this.chkAfterProductUrl2.Location = new System.Drawing.Point(334, 5);
      this.chkAfterProductUrl2.Name = "chkAfterProductUrl2";
      this.chkAfterProductUrl2.Size = new System.Drawing.Size(109, 17);
      this.chkAfterProductUrl2.TabIndex = 11;
      this.chkAfterProductUrl2.Text = "Za URL produktu";
      this.chkAfterProductUrl2.UseVisualStyleBackColor = true;
      this.chkAfterProductUrl2.CheckedChanged += new System.EventHandler(this.chkAfterProductUrl2_CheckedChanged);
      // 
      // chkOnlyActiveLanguages
      // 
      this.chkOnlyActiveLanguages.AutoSize = true;
      this.chkOnlyActiveLanguages.Location = new System.Drawing.Point(16, 5);
      this.chkOnlyActiveLanguages.Name = "chkOnlyActiveLanguages";
      this.chkOnlyActiveLanguages.Size = new System.Drawing.Size(219, 17);
      this.chkOnlyActiveLanguages.TabIndex = 0;
      this.chkOnlyActiveLanguages.Text = "Zobrazit jen jazyky povolené na prodejně";
      this.chkOnlyActiveLanguages.UseVisualStyleBackColor = true;
      this.chkOnlyActiveLanguages.CheckedChanged += new System.EventHandler(this.chkOnlyActiveLanguages_CheckedChanged);
      // 
      // btnMoreLanguages
      // 
      this.btnMoreLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnMoreLanguages.Location = new System.Drawing.Point(391, 5);
      this.btnMoreLanguages.Name = "btnMoreLanguages";
      this.btnMoreLanguages.Size = new System.Drawing.Size(92, 23);
      this.btnMoreLanguages.TabIndex = 5;
      this.btnMoreLanguages.Text = "Více jazyků";
      this.btnMoreLanguages.UseVisualStyleBackColor = true;
      this.btnMoreLanguages.Click += new System.EventHandler(this.btnMoreLanguages_Click);
      // 
      // tbAction
      // 
      this.tbAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.tbAction.BackColor = System.Drawing.SystemColors.Control;
      this.tbAction.Location = new System.Drawing.Point(95, 75);
      this.tbAction.Name = "tbAction";
      this.tbAction.Size = new System.Drawing.Size(390, 20);
      this.tbAction.TabIndex = 56;
      this.tbAction.Visible = false;
      this.tbAction.Click += new System.EventHandler(this.tbAction_Click);
      this.tbAction.TextChanged += new System.EventHandler(this.tbAction_TextChanged);
      this.tbAction.Validating += new System.ComponentModel.CancelEventHandler(this.tbAction_Validating);
      // 
      // btnShowActions
      // 
      this.btnShowActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnShowActions.Location = new System.Drawing.Point(488, 75);
      this.btnShowActions.Name = "btnShowActions";
      this.btnShowActions.Size = new System.Drawing.Size(26, 23);
      this.btnShowActions.TabIndex = 57;
      this.btnShowActions.Text = "...";
      this.btnShowActions.UseVisualStyleBackColor = true;
      this.btnShowActions.Visible = false;
      this.btnShowActions.Click += new System.EventHandler(this.btnShowActions_Click);
      // 
      // pnlSingleLanguage
      // 
      this.pnlSingleLanguage.Controls.Add(this.chkAfterProductUrl);
      this.pnlSingleLanguage.Controls.Add(this.btnMoreLanguages);
      this.pnlSingleLanguage.Controls.Add(this.cbLanguage);
      this.pnlSingleLanguage.Controls.Add(this.lblForLang);
      this.pnlSingleLanguage.Controls.Add(this.tbFriendlyUrl);
      this.pnlSingleLanguage.Location = new System.Drawing.Point(12, 183);
      this.pnlSingleLanguage.Name = "pnlSingleLanguage";
      this.pnlSingleLanguage.Size = new System.Drawing.Size(488, 77);
      this.pnlSingleLanguage.TabIndex = 58;
      this.pnlSingleLanguage.Visible = false;
      // 
      // chkAfterProductUrl
      // 
      this.chkAfterProductUrl.AutoSize = true;
      this.chkAfterProductUrl.Location = new System.Drawing.Point(28, 58);
      this.chkAfterProductUrl.Name = "chkAfterProductUrl";
      this.chkAfterProductUrl.Size = new System.Drawing.Size(109, 17);
      this.chkAfterProductUrl.TabIndex = 10;
      this.chkAfterProductUrl.Text = "Za URL produktu";
      this.chkAfterProductUrl.UseVisualStyleBackColor = true;
      this.chkAfterProductUrl.CheckedChanged += new System.EventHandler(this.chkAfterProductUrl_CheckedChanged);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.pnlMoreLangs);
      this.panel1.Controls.Add(this.btnShowActions);
      this.panel1.Controls.Add(this.tbAction);
      this.panel1.Controls.Add(this.gpFriendlyUrl);
      this.panel1.Controls.Add(this.gpNormalUrl);
      this.panel1.Controls.Add(this.btnShowMore);
      this.panel1.Controls.Add(this.hlpAction);
      this.panel1.Controls.Add(this.hlpOtherParams);
      this.panel1.Controls.Add(this.lblOtherParams);
      this.panel1.Controls.Add(this.cbActionParam);
      this.panel1.Controls.Add(this.lblActionParam);
      this.panel1.Controls.Add(this.lblRuleName);
      this.panel1.Controls.Add(this.tbOtherParams);
      this.panel1.Controls.Add(this.tbRuleName);
      this.panel1.Controls.Add(this.pnlSingleLanguage);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 108);
      this.panel1.MinimumSize = new System.Drawing.Size(0, 305);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(554, 326);
      this.panel1.TabIndex = 60;
      // 
      // timer1
      // 
      this.timer1.Interval = 5000;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn1.HeaderText = "Původní název parametru";
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn2.HeaderText = "Pěkný název parametru";
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      // 
      // dataGridViewTextBoxColumn3
      // 
      this.dataGridViewTextBoxColumn3.Frozen = true;
      this.dataGridViewTextBoxColumn3.HeaderText = "Jazyk";
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      this.dataGridViewTextBoxColumn3.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn4
      // 
      this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn4.HeaderText = "Pěkná adresa";
      this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
      // 
      // colLanguage
      // 
      this.colLanguage.Frozen = true;
      this.colLanguage.HeaderText = "Jazyk";
      this.colLanguage.Name = "colLanguage";
      this.colLanguage.ReadOnly = true;
      // 
      // colFriendlyUrl
      // 
      this.colFriendlyUrl.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colFriendlyUrl.HeaderText = "Pěkná adresa";
      this.colFriendlyUrl.Name = "colFriendlyUrl";
      // 
      // gpFriendlyUrl
      // 
      this.gpFriendlyUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.gpFriendlyUrl.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
      this.gpFriendlyUrl.BackgroundImageEnabled = false;
      this.gpFriendlyUrl.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
      this.gpFriendlyUrl.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.gpFriendlyUrl.Controls.Add(this.hlpFriendlyUrl);
      this.gpFriendlyUrl.DoubleBufferedEnabled = true;
      this.gpFriendlyUrl.DrawBottomLine = true;
      this.gpFriendlyUrl.DrawGradient = true;
      this.gpFriendlyUrl.DrawLeftLine = true;
      this.gpFriendlyUrl.DrawRightLine = false;
      this.gpFriendlyUrl.DrawTopLine = false;
      this.gpFriendlyUrl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gpFriendlyUrl.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
      this.gpFriendlyUrl.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
      this.gpFriendlyUrl.FrameRightColor = System.Drawing.Color.Gray;
      this.gpFriendlyUrl.FrameTopColor = System.Drawing.Color.Gray;
      this.gpFriendlyUrl.GradientAngle = 0F;
      this.gpFriendlyUrl.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpFriendlyUrl.Image = null;
      this.gpFriendlyUrl.ImageXPos = 1;
      this.gpFriendlyUrl.ImageYPos = 0;
      this.gpFriendlyUrl.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpFriendlyUrl.Location = new System.Drawing.Point(7, 168);
      this.gpFriendlyUrl.Margin = new System.Windows.Forms.Padding(1);
      this.gpFriendlyUrl.Name = "gpFriendlyUrl";
      this.gpFriendlyUrl.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.gpFriendlyUrl.Size = new System.Drawing.Size(522, 16);
      this.gpFriendlyUrl.TabIndex = 54;
      this.gpFriendlyUrl.Text = "Použít pěknou adresu";
      this.gpFriendlyUrl.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpFriendlyUrl.ThemesEnabled = false;
      this.gpFriendlyUrl.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // hlpFriendlyUrl
      // 
      this.hlpFriendlyUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.hlpFriendlyUrl.Image = ((System.Drawing.Image)(resources.GetObject("hlpFriendlyUrl.Image")));
      this.hlpFriendlyUrl.Location = new System.Drawing.Point(507, 1);
      this.hlpFriendlyUrl.Margin = new System.Windows.Forms.Padding(0);
      this.hlpFriendlyUrl.Name = "hlpFriendlyUrl";
      this.hlpFriendlyUrl.Size = new System.Drawing.Size(14, 14);
      this.hlpFriendlyUrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.hlpFriendlyUrl.TabIndex = 13;
      this.hlpFriendlyUrl.TabStop = false;
      this.hlpFriendlyUrl.Click += new System.EventHandler(this.hlpNativeUrl_Click);
      this.hlpFriendlyUrl.MouseLeave += new System.EventHandler(this.hlpNativeUrl_MouseLeave);
      this.hlpFriendlyUrl.MouseHover += new System.EventHandler(this.hlpNativeUrl_MouseHover);
      // 
      // gpNormalUrl
      // 
      this.gpNormalUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.gpNormalUrl.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
      this.gpNormalUrl.BackgroundImageEnabled = false;
      this.gpNormalUrl.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
      this.gpNormalUrl.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.gpNormalUrl.Controls.Add(this.hlpNativeUrl);
      this.gpNormalUrl.DoubleBufferedEnabled = true;
      this.gpNormalUrl.DrawBottomLine = true;
      this.gpNormalUrl.DrawGradient = true;
      this.gpNormalUrl.DrawLeftLine = true;
      this.gpNormalUrl.DrawRightLine = false;
      this.gpNormalUrl.DrawTopLine = false;
      this.gpNormalUrl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gpNormalUrl.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
      this.gpNormalUrl.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
      this.gpNormalUrl.FrameRightColor = System.Drawing.Color.Gray;
      this.gpNormalUrl.FrameTopColor = System.Drawing.Color.Gray;
      this.gpNormalUrl.GradientAngle = 0F;
      this.gpNormalUrl.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.gpNormalUrl.Image = null;
      this.gpNormalUrl.ImageXPos = 1;
      this.gpNormalUrl.ImageYPos = 0;
      this.gpNormalUrl.InnerMargin = new System.Windows.Forms.Padding(0);
      this.gpNormalUrl.Location = new System.Drawing.Point(7, 46);
      this.gpNormalUrl.Margin = new System.Windows.Forms.Padding(1);
      this.gpNormalUrl.Name = "gpNormalUrl";
      this.gpNormalUrl.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.gpNormalUrl.Size = new System.Drawing.Size(522, 16);
      this.gpNormalUrl.TabIndex = 54;
      this.gpNormalUrl.Text = "Místo původní adresy";
      this.gpNormalUrl.TextMargin = new System.Windows.Forms.Padding(0);
      this.gpNormalUrl.ThemesEnabled = false;
      this.gpNormalUrl.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // hlpNativeUrl
      // 
      this.hlpNativeUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.hlpNativeUrl.Image = ((System.Drawing.Image)(resources.GetObject("hlpNativeUrl.Image")));
      this.hlpNativeUrl.Location = new System.Drawing.Point(507, 1);
      this.hlpNativeUrl.Margin = new System.Windows.Forms.Padding(0);
      this.hlpNativeUrl.Name = "hlpNativeUrl";
      this.hlpNativeUrl.Size = new System.Drawing.Size(14, 14);
      this.hlpNativeUrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.hlpNativeUrl.TabIndex = 13;
      this.hlpNativeUrl.TabStop = false;
      this.hlpNativeUrl.Click += new System.EventHandler(this.hlpNativeUrl_Click);
      this.hlpNativeUrl.MouseLeave += new System.EventHandler(this.hlpNativeUrl_MouseLeave);
      this.hlpNativeUrl.MouseHover += new System.EventHandler(this.hlpNativeUrl_MouseHover);
      // 
      // lblParamMapping
      // 
      this.lblParamMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lblParamMapping.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
      this.lblParamMapping.BackgroundImageEnabled = false;
      this.lblParamMapping.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
      this.lblParamMapping.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
      this.lblParamMapping.Controls.Add(this.hlpParamMapping);
      this.lblParamMapping.DoubleBufferedEnabled = true;
      this.lblParamMapping.DrawBottomLine = true;
      this.lblParamMapping.DrawGradient = true;
      this.lblParamMapping.DrawLeftLine = true;
      this.lblParamMapping.DrawRightLine = false;
      this.lblParamMapping.DrawTopLine = false;
      this.lblParamMapping.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblParamMapping.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
      this.lblParamMapping.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
      this.lblParamMapping.FrameRightColor = System.Drawing.Color.Gray;
      this.lblParamMapping.FrameTopColor = System.Drawing.Color.Gray;
      this.lblParamMapping.GradientAngle = 0F;
      this.lblParamMapping.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.lblParamMapping.Image = null;
      this.lblParamMapping.ImageXPos = 1;
      this.lblParamMapping.ImageYPos = 0;
      this.lblParamMapping.InnerMargin = new System.Windows.Forms.Padding(0);
      this.lblParamMapping.Location = new System.Drawing.Point(7, 1);
      this.lblParamMapping.Margin = new System.Windows.Forms.Padding(1);
      this.lblParamMapping.Name = "lblParamMapping";
      this.lblParamMapping.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.lblParamMapping.Size = new System.Drawing.Size(522, 16);
      this.lblParamMapping.TabIndex = 55;
      this.lblParamMapping.Text = "Překlad parametrů";
      this.lblParamMapping.TextMargin = new System.Windows.Forms.Padding(0);
      this.lblParamMapping.ThemesEnabled = false;
      this.lblParamMapping.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // hlpParamMapping
      // 
      this.hlpParamMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.hlpParamMapping.Image = ((System.Drawing.Image)(resources.GetObject("hlpParamMapping.Image")));
      this.hlpParamMapping.Location = new System.Drawing.Point(507, 1);
      this.hlpParamMapping.Margin = new System.Windows.Forms.Padding(0);
      this.hlpParamMapping.Name = "hlpParamMapping";
      this.hlpParamMapping.Size = new System.Drawing.Size(14, 14);
      this.hlpParamMapping.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.hlpParamMapping.TabIndex = 13;
      this.hlpParamMapping.TabStop = false;
      this.hlpParamMapping.Click += new System.EventHandler(this.hlpNativeUrl_Click);
      this.hlpParamMapping.MouseLeave += new System.EventHandler(this.hlpNativeUrl_MouseLeave);
      this.hlpParamMapping.MouseHover += new System.EventHandler(this.hlpNativeUrl_MouseHover);
      // 
      // colMapping1
      // 
      this.colMapping1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colMapping1.HeaderText = "Původní název parametru";
      this.colMapping1.Name = "colMapping1";
      // 
      // colMapping2
      // 
      this.colMapping2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colMapping2.HeaderText = "Pěkný název parametru";
      this.colMapping2.Name = "colMapping2";
      // 
      // warningPanel1
      // 
      this.warningPanel1.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Horizontal;
      this.warningPanel1.AutoChange = false;
      this.warningPanel1.AutoHide = true;
      this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
      this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
      this.warningPanel1.CanClose = true;
      this.warningPanel1.CloseLastEnabled = true;
      this.warningPanel1.CounterVisible = false;
      this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
      this.warningPanel1.H1Color = System.Drawing.Color.Black;
      this.warningPanel1.H1Size = 14F;
      this.warningPanel1.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Small;
      this.warningPanel1.Location = new System.Drawing.Point(0, 73);
      this.warningPanel1.Name = "warningPanel1";
      this.warningPanel1.Owner = this;
      this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
      this.warningPanel1.Period = 300;
      this.warningPanel1.SelectedIndex = -1;
      this.warningPanel1.Size = new System.Drawing.Size(554, 35);
      this.warningPanel1.SoundForAnnouncementEnabled = false;
      this.warningPanel1.SoundForInfoEnabled = false;
      this.warningPanel1.SoundForLightWarningEnabled = false;
      this.warningPanel1.SoundForOfferEnabled = false;
      this.warningPanel1.SoundsEnabled = false;
      this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Standard;
      this.warningPanel1.TabIndex = 59;
      this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
      this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
      this.warningPanel1.TopMargin = 7;
      // 
      // infoPanel1
      // 
      this.infoPanel1.AutoHide = false;
      this.infoPanel1.BackgroundImageEnabled = false;
      this.infoPanel1.DefaultParagraphBottomMargin = 10F;
      this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.infoPanel1.HelpTopic = null;
      this.infoPanel1.LanguageManager = null;
      this.infoPanel1.Location = new System.Drawing.Point(0, 0);
      this.infoPanel1.Name = "infoPanel1";
      this.infoPanel1.Owner = null;
      this.infoPanel1.ResourceManager = null;
      this.infoPanel1.ShowButtonContainer = null;
      this.infoPanel1.Size = new System.Drawing.Size(554, 73);
      this.infoPanel1.TabIndex = 11;
      // 
      // mkToolTip1
      // 
      this.mkToolTip1.AdjustSize = false;
      this.mkToolTip1.Image = null;
      this.mkToolTip1.OwnerDraw = true;
      this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
      this.mkToolTip1.TitleFontSize = 0F;
      // 
      // FormEditActionRule
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(554, 641);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pnlMappingParams);
      this.Controls.Add(this.lvActions);
      this.Controls.Add(this.pnlBottom);
      this.Controls.Add(this.warningPanel1);
      this.Controls.Add(this.infoPanel1);
      this.Name = "FormEditActionRule";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Nové pravidlo pro překlad akce";
      this.Shown += new System.EventHandler(this.FormEditActionRule_Shown);
      this.Validating += new System.ComponentModel.CancelEventHandler(this.FormEditActionRule_Validating);
      this.pnlBottom.ResumeLayout(false);
      this.pnlMappingParams.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridMapping)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.hlpOtherParams)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.hlpAction)).EndInit();
      this.pnlMoreLangs.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridLangUrls)).EndInit();
      this.pnlMoreLangTitle.ResumeLayout(false);
      this.pnlMoreLangTitle.PerformLayout();
      this.pnlSingleLanguage.ResumeLayout(false);
      this.pnlSingleLanguage.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.gpFriendlyUrl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.hlpFriendlyUrl)).EndInit();
      this.gpNormalUrl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.hlpNativeUrl)).EndInit();
      this.lblParamMapping.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.hlpParamMapping)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.TextBox tbRuleName;
    private System.Windows.Forms.Label lblRuleName;
    private System.Windows.Forms.Label lblActionParam;
    /// <summary>
    /// Combo-mode action picker. Only a change of selected index is read from it.
    /// </summary>
    private System.Windows.Forms.ComboBox cbActionParam;
    private System.Windows.Forms.Label lblOtherParams;
    private System.Windows.Forms.TextBox tbOtherParams;
    private System.Windows.Forms.Button btnShowMore;
    private System.Windows.Forms.Panel pnlBottom;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    /// <summary>
    /// Single-language path box. Its text mirrors the _langCode item in _LanguageItems and that
    /// language's grid row.
    /// </summary>
    private System.Windows.Forms.TextBox tbFriendlyUrl;
    private System.Windows.Forms.Label lblForLang;
    /// <summary>
    /// Holds Language objects, and its Format handler shows their names.
    /// </summary>
    private System.Windows.Forms.ComboBox cbLanguage;
    private System.Windows.Forms.Panel pnlMappingParams;
    /// <summary>
    /// Rows of original name and replacement. Rows missing either value are dropped when the rule
    /// is built.
    /// </summary>
    private System.Windows.Forms.DataGridView gridMapping;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMapping1;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMapping2;
    private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel1;
    private System.Windows.Forms.PictureBox hlpOtherParams;
    private System.Windows.Forms.PictureBox hlpAction;
    private System.Windows.Forms.Panel pnlMoreLangs;
    /// <summary>
    /// Column 0 holds Language objects and column 1 path strings. Only rows shown in it count
    /// toward the path check.
    /// </summary>
    private System.Windows.Forms.DataGridView gridLangUrls;
    private System.Windows.Forms.DataGridViewTextBoxColumn colLanguage;
    private System.Windows.Forms.DataGridViewTextBoxColumn colFriendlyUrl;
    private System.Windows.Forms.Button btnMoreLanguages;
    private System.Windows.Forms.Panel pnlMoreLangTitle;
    private System.Windows.Forms.CheckBox chkOnlyActiveLanguages;
    private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpNormalUrl;
    private System.Windows.Forms.PictureBox hlpNativeUrl;
    private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpFriendlyUrl;
    private System.Windows.Forms.PictureBox hlpFriendlyUrl;
    /// <summary>
    /// Hidden in the form and shown only inside a popup from btnShowActions or a click on the box.
    /// </summary>
    private System.Windows.Forms.ListView lvActions;
    private System.Windows.Forms.ColumnHeader colActionName;
    private System.Windows.Forms.ColumnHeader colDescription;
    /// <summary>
    /// List-view-mode action box. It is read-only for a standard action and editable for a custom
    /// one.
    /// </summary>
    private System.Windows.Forms.TextBox tbAction;
    private System.Windows.Forms.Button btnShowActions;
    private System.Windows.Forms.Panel pnlSingleLanguage;
    /// <summary>
    /// Shows the validation messages, tagged "paths" or "action".
    /// </summary>
    private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    /// <summary>
    /// Mirrors chkAfterProductUrl. createRuleByValues reads this box while pnlMoreLangs is visible.
    /// </summary>
    private System.Windows.Forms.CheckBox chkAfterProductUrl2;
    private System.Windows.Forms.CheckBox chkAfterProductUrl;
    private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
    private System.Windows.Forms.Panel panel1;
    private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblParamMapping;
    private System.Windows.Forms.PictureBox hlpParamMapping;
    /// <summary>
    /// Tag holds the help icon whose text is currently shown. Interval is set per call: 500 ms
    /// after a hover, 5000 ms after a click.
    /// </summary>
    private System.Windows.Forms.Timer timer1;
  }
}
