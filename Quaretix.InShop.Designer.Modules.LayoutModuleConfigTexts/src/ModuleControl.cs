/*
 * Lets a user view and edit the stored user texts for one profile and the business core's active
 * language. The tree on the left is built from the text groups that the layoutModule field
 * returns, and the right panel edits the selected text. LoadTexts builds the tree and colours each
 * text's icon by its override state, and UpdateTexts later recolours the icons for the chosen
 * profile. ShowTextInfo fills the editor, and btnUpdateText_Click saves it, together with any
 * images embedded in the HTML. Handlers read the eventsLock counter so that control values set by
 * the code itself are not treated as user edits. The update button's Enabled state doubles as the
 * unsaved-changes flag that tvTexts_BeforeSelect uses for auto-save.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Quaretix.InShop.Languages;
using Quaretix.InShop.Utils;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DBEngine;
using Quaretix.InShop.Logging;
using Quaretix.InShop.CacheManager;
using Quaretix.InShop.ConfigManager;
using Quaretix.InShop.Codebooks;

using Quaretix.InShop.Interfaces;
using Quaretix.InShop.Interfaces.ModuleInterfaces;

using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

using Quaretix.InShop.Designer.Modules.UserTextModule;

using DynSql = Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.UrlReferences;

using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.Modules.Localization;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
  public partial class ModuleControl : UserControl
  {
    /// <summary>
    /// File ids collected when the edited HTML is parsed; ParseAndSaveImages receives this list by
    /// ref. ShowTextInfo sets it back to null each time it shows a text, and removeInsertedFiles
    /// deletes the listed files and empties the list.
    /// </summary>
    private List<Guid> _insertedFiles = null;
    /// <summary>
    /// Snapshot of the description image files of the shown text across all languages, taken before
    /// editing. Null means no snapshot yet, and ShowTextInfo clears it for every newly shown text.
    /// After a save, removeUnusedDescriptionImages compares against it.
    /// </summary>
    private List<KeyValuePair<int, string>> _prevDescriptionImages = null;
    /// <summary>
    /// Set to null whenever the snapshot above is taken, and passed by ref alongside it when unused
    /// images are removed.
    /// </summary>
    private List<KeyValuePair<int, string>> _prevEnhDescriptionImages = null;

    //class variables
    Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
    /// <summary>
    /// Filled by LoadProfiles; the profile combobox items are taken from this collection in its
    /// order.
    /// </summary>
    ProfileCollection profiles;

    /// <summary>
    /// Template sets used by the skins of any profile. LoadTexts rebuilds it on every call, and
    /// isUsedTemplate and isTextVisible build it when it is null.
    /// </summary>
    List<TemplateSet> _usedTemplates = null;
    /// <summary>
    /// Created on the first isTextVisible call and then kept. It stays non-null even when the
    /// options file is missing, because Load is then simply not called.
    /// </summary>
    TemplateOptionsProvider templateOptionsProvider = null;

    /// <summary>
    /// Set in the constructor from an access right, before UpdateGUI reads it. Every handler that
    /// writes data returns early when it is true.
    /// </summary>
    public bool ReadOnly { get; set; }

    /// <summary>
    /// Counter rather than a flag, so nested lock and unlock pairs keep events blocked until the
    /// outermost pair ends. Example: with two locks taken, one unlock leaves the count at 1 and
    /// handlers still see it as locked.
    /// </summary>
    private int eventsLock = 0;

    /// <summary>
    /// Property names passed to FormPlacementManager.LoadProperties in LoadSettings; two of them
    /// are private properties at the end of the class.
    /// </summary>
    private string[] PropertiesToSave = new string[] { "AutoSaveChanges", "AutoSaveIsTemporary", "AutoSaveAskedTime" };

    /// <summary>
    /// Profile whose texts are shown. It stays null until LoadProfiles sets it, and while it is
    /// null the text queries fall back to the business core's ActiveProfile. UpdateTexts copies it
    /// into ActiveProfile.
    /// </summary>
    Profile SelectedProfile = null;

    /// <summary>
    /// Backing field of AutoSaveChanges. Assign through the property so that the toolbar icon and
    /// tooltip follow the value.
    /// </summary>
    private ModuleControl.AutoSaveModeEnum autoSaveChanges = ModuleControl.AutoSaveModeEnum.Ask;

    /// <summary>
    /// The order of calls matters. CreateComponentsEx builds layoutModule, which LoadTexts and
    /// LoadProfiles both need. ReadOnly must be known before UpdateGUI disables the editing
    /// controls. LoadTexts runs before LoadProfiles, so the first tree is filtered by the business
    /// core's active profile.
    /// </summary>
    public ModuleControl()
    {
      InitializeComponent();

      CreateComponentsEx();
      // Read-only unless the infrastructure grants the "MANAGER.SETTING.CHANGE" right.
      ReadOnly = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE") ? false : true;
      UpdateGUI();
      LoadTexts();
      LoadProfiles();
      

      var syncStrip = new DataExchangeStrip();
      // Index 3 places the strip after the search label, the search box and the search button, and
      // before the first separator.
      toolStrip2.Items.Insert(3, syncStrip);
      DataExchangeStrip.SyncStructure syncStructure = new DataExchangeStrip.SyncStructure()
      {
        DownloadAll = true, SyncType = "WEBCONFIG", UploadAll = true, UploadChanges = true,
        DownloadChanges = false, SyncEnabled = false
      };
      // The infrastructure is assigned before LoadStrips receives the flag set built above.
      syncStrip.Infrastructure = InstanceInfo.Infrastructure;
      syncStrip.LoadStrips(syncStructure);
    }

    private void lockEvents()
    {
      // Pair every call with unlockEvents in a finally block. Otherwise one exception leaves the
      // handlers ignoring user edits for the life of the control.
      eventsLock++;
    }
    private void unlockEvents()
    {
      // Guarding at zero means an extra unlock cannot drive the count negative and hide a later
      // lock.
      if (eventsLock > 0)
        eventsLock--;
    }
    private bool isEventsLocked()
    {
      return (eventsLock > 0);
    }
    /// <summary>
    /// pripravi si jednotlive reference na objekty
    /// </summary>
    private void CreateComponentsEx()
    {
      // All loading and saving of profiles, groups and texts in this control goes through this
      // object, which is built from the infrastructure's database engine, log, cache and business
      // core.
      layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
    }

    public void LoadSettings()    
    {
      // get size & position
      InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(
        this, string.Empty, PropertiesToSave
      );

      // A remembered Always or Never choice that was marked temporary falls back to Ask once
      // needResetTemporaryAutoSave reports that a new day has begun since it was made.
      if (AutoSaveChanges != AutoSaveModeEnum.Ask && AutoSaveIsTemporary)
      {
        if (needResetTemporaryAutoSave())
          AutoSaveChanges = AutoSaveModeEnum.Ask;
      }
    }


    public void SaveSettings()
    {
      // Called from tvTexts_BeforeSelect right after the user ticks the remember box in the save
      // question.
      InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(
        this, string.Empty
      );
    }

    /// <summary>
    /// Ask shows the save question when leaving an edited text, Always saves without asking, and
    /// Never neither saves nor asks. In the Never case the edit is lost once the next text is
    /// shown.
    /// </summary>
    public enum AutoSaveModeEnum {
      Ask,
      Always,
      Never
    }

    /// <summary>
    /// Positions 0 to 3 of the view comboboxes map to these values through getSelectedPriority.
    /// getPriorityAsInt turns them into text categories, with All becoming int.MinValue.
    /// </summary>
    public enum TextPriorityEnum
    {
      Merchant,
      Navigation,
      System,
      All
    }

    /// <summary>
    /// udpdate labels, messages etc.
    /// </summary>
    private void UpdateGUI()
    {
      // The lock keeps the SelectedIndex assignments below from running
      // tsSelView_SelectedIndexChanged_1, which would call LoadTexts before the profiles are
      // loaded.
      lockEvents();
      try
      {
        // Assigned through the property so that the split button gets its Ask icon and tooltip;
        // LoadSettings may replace the value later.
        AutoSaveChanges = AutoSaveModeEnum.Ask;

        this.tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1127);
        tpSlimProfile.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1128);
        tpSlimText.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1129);
        gbText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1125);
        this.btnUpdateText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1126);

        tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1130);
        tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1131);
        lblDefText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1132);
        cbUseText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1133);

        // toolbar
        btnAddText.ToolTipText = btnAddText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1197);
        btnDeleteText.ToolTipText = btnDeleteText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1198);

        textEditToolBar1.btnEdit.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2847);
        textEditToolBar1.btnLoadFile.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2848);

        tsSearchLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2251);

        leTextID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1509);
        leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1510);
        // Both view comboboxes get the same four strings in the same order. The order must match
        // the index cases in getSelectedPriority.
        tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2236));
        tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2237));
        tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2238));
        tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2239));

        tsSelView2.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2236));
        tsSelView2.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2237));
        tsSelView2.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2238));
        tsSelView2.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2239));

        // Selecting index 0 in both keeps the two comboboxes in step from the start.
        tsSelView.SelectedIndex = 0;
        tsSelView2.SelectedIndex = 0;

        tsSelView2.ToolTipText = getText("tsSelView.ToolTipText");
        tsSelViewLabel.Text = getText("tsSelViewLabel");

        AVLabeledEdit.SetWidthOfComboBox(tsSelView);
        AVLabeledEdit.SetWidthOfComboBox(tsSelView2);

        // The add and remove toolbar buttons appear only when the configured value is exactly "1";
        // a missing value counts as "0".
        string value = "0";
        if (InstanceInfo.Infrastructure.ConfigManager.ValueExists("Restrictions", "AddTexts"))
          value = InstanceInfo.Infrastructure.ConfigManager.ReadValue("Restrictions", "AddTexts");
        tsAddText.Visible = tsRemoveText.Visible = value == "1";

        textEditToolBar1.Domain = InstanceInfo.Infrastructure.ConfigManager.GetShopDomain(InstanceInfo.Infrastructure.WarehouseIndex);
        textEditToolBar1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
        textEditToolBar1.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;

        btnExportData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2924);
        btnImportData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2925);
        btnExportData.ToolTipText = getText("btnExportData.ToolTipText");
        btnImportData.ToolTipText = getText("btnImportData.ToolTipText");

        btnImportCSVData.ToolTipText = btnImportCSVData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2927);
        btnImportXmlData.ToolTipText = btnImportXmlData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2926);

        avGradientPanel2.DoubleBufferedEnabled = false;

        ThemeColorManager.ThemeForm(this);

        tsAutoSaveMain.Text = getText("tsAutoSave.Ask");
        tsAutoSaveAlways.Text = getText("tsAutoSave.Always");
        tsAutoSaveNever.Text = getText("tsAutoSave.Never");

        // In read-only mode the custom text cannot be switched on or edited, and save, import and
        // auto-save are hidden. A strong warning is shown for one minute, from TimeSpan(0, 1, 0).
        if (ReadOnly)
        {
          cbUseText.Enabled = false;
          tbText.ReadOnly = true;
          btnUpdateText.Visible = false;
          btnImportData.Visible = false;
          tsAutoSaveMain.Visible = false;
          warningPanel1.AddTempStrongWarning(getText("warningReadOnlyAccess"), null, null, null, new TimeSpan(0, 1, 0));
        }
      }
      finally
      {
        unlockEvents();
      }
    }
    private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Skipped while events are locked, so only a user's choice reloads the icons.
      if (isEventsLocked()) return;
      // The "as" cast leaves SelectedProfile null for an item that is not a Profile, and queries
      // then fall back to ActiveProfile.
      SelectedProfile = cbProfiles.SelectedItem as Profile;

      UpdateTexts();

    }

    private void tbText_TextChanged(object sender, EventArgs e)
    {
      // Enabling the update button marks the text as changed, and tvTexts_BeforeSelect reads that
      // state. Because ShowTextInfo holds the lock while filling the box, merely showing a text
      // does not mark it.
      if (!isEventsLocked())
        btnUpdateText.Enabled = !ReadOnly;
    }

    /// <summary>
    /// Shared by tbText and tbOriginalText. When trimming removes whitespace, the Text assignment
    /// raises TextChanged and so marks the text as changed.
    /// </summary>
    private void tbText_Leave(object sender, EventArgs e)
    {
      ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
    }

    #region "load profiles, show profiles info"
    /// <summary>
    /// load all profiles
    /// </summary>
    private void LoadProfiles()
    {
      profiles = layoutModule.GetProfiles();
      // With exactly one profile, the profile header and combobox stay hidden and that profile is
      // used directly. With zero profiles the else branch runs with an empty combobox, and
      // SelectedProfile is left as it was.
      if (profiles.Count == 1)
      {
        SelectedProfile = profiles[0] as Profile;
        // hide profile - only one profile
        tpSlimProfile.Visible = false;
        panel2.Visible = false;
        return;
      }
      else
      {
        // more than 1 profile
        tpSlimProfile.Visible = true;
        panel2.Visible = true;

        // add profiles to combobox
        cbProfiles.BeginUpdate();
        try
        {
          cbProfiles.Items.Clear();
          for (int i = 0; i <= profiles.Count - 1; i++)
            cbProfiles.Items.Add(profiles[i]);
          if (profiles.Count > 0)
          {
            // Events are not locked here, so this assignment raises
            // cbProfiles_SelectedIndexChanged, which sets SelectedProfile and runs UpdateTexts.
            // The next line sets the same profile again.
            cbProfiles.SelectedIndex = 0;
            SelectedProfile = cbProfiles.SelectedItem as Profile;
          }
        }
        finally
        {
          cbProfiles.EndUpdate();
        }
      }
    }

    /// <summary>
    /// Aktualizuje nazvy textu ve stromu
    /// </summary>
    public void UpdateTexts()
    {
      // Recolours the icons of every text node for SelectedProfile without rebuilding the tree.
      // The walk stops at the first top-level node whose Tag is not a TextGroup; LoadTexts adds
      // only group nodes at the top level.
      if (tvTexts.Nodes.Count == 0) return;    // strom textu nenacten

      tvTexts.BeginUpdate();
      try
      {
        TreeNode node = tvTexts.Nodes[0];
        // ActiveProfile is set before any group's SelectedUserTexts is read below, and
        // FindInTreeNode uses ActiveProfile as well.
        InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = SelectedProfile;

        while ((node != null) && (node.Tag is TextGroup))
        {
          TextGroup textGroup = node.Tag as TextGroup;
          updateTextsInGroup(node, textGroup);

          node = node.NextNode;
        }
      }
      finally
      {
        tvTexts.EndUpdate();
      }

      // text info in right panel
      if (tvTexts.SelectedNode != null)
        ShowTextInfo();
    }

    /// <summary>
    /// Recurses into subgroup nodes. It collects text nodes that sit directly under the group and
    /// under the untagged Navigation and System subnodes that addGroupTexts creates. Each text is
    /// looked up by IDUserText in the group's SelectedUserTexts, with a linear scan per node. Icon
    /// 2 marks a found text with UseUserText set, 1 marks a found text without it, and 0 marks a
    /// text not present in the collection.
    /// </summary>
    private static void updateTextsInGroup(TreeNode node, TextGroup group)
    {
      UserTextForGroupCollection userTexts = group.SelectedUserTexts;
      bool result = false;

      // Assigned only on a match and read only when result is true, so a value left over from an
      // earlier node is never used.
      bool hasOverridenText = false;
      List<TreeNode> userTextNodes = new List<TreeNode>();

      // first, check for subgroups
      foreach (TreeNode subGroupOrTextNode in node.Nodes)
      {
        if (subGroupOrTextNode.Tag != null && subGroupOrTextNode.Tag is TextGroup)
        {
          TextGroup subGroup = subGroupOrTextNode.Tag as TextGroup;
          updateTextsInGroup(subGroupOrTextNode, subGroup);
        }
        else if (subGroupOrTextNode.Tag != null && subGroupOrTextNode.Tag is UserText)
          userTextNodes.Add(subGroupOrTextNode);
        else if (subGroupOrTextNode.Tag == null)
        {
          foreach (TreeNode textNode in subGroupOrTextNode.Nodes)
          {
            if (textNode.Tag != null && textNode.Tag is UserText)
              userTextNodes.Add(textNode);
          }
        }
      }

      // update texts
      for (int i = 0; i <= userTextNodes.Count - 1; i++)
      {
        result = false;
        TreeNode node1 = userTextNodes[i];

        for (int j = 0; j <= userTexts.Count - 1; j++)
        {
          // CompareTo returning 0 is the equality test on the text ids.
          if (((UserText)userTexts[j]).IDUserText.CompareTo(((UserText)node1.Tag).IDUserText) == 0)
          {
            hasOverridenText = ((UserText)userTexts[j]).UserLanguageText.UseUserText;
            result = true;
            break;
          }
        }
        if (result)
        {
          if (!hasOverridenText)
          {
            // text neni nastaven
            node1.ImageIndex = 1;
            node1.SelectedImageIndex = 1;
          }
          else
          {
            // je nastaven
            node1.ImageIndex = 2;
            node1.SelectedImageIndex = 2;
          }
        }
        else
        {
          // text nema treba hodnotu
          node1.ImageIndex = 0;
          node1.SelectedImageIndex = 0;
        }
      }
    }

    #region helper functions for text visibility

    /// <summary>
    /// Deduplicates in two steps: skins by IDSkin across every profile's usage conditions, then
    /// template sets by IDTemplateSet, skipping skins without a template set. Example: profiles
    /// using skins 5 and 7, both of template set 9, give one entry.
    /// </summary>
    private List<TemplateSet> getUsedTemplateSets()
    {
      List<TemplateSet> results = new List<TemplateSet>();
      Dictionary<int, bool> used = new Dictionary<int, bool>();
      Dictionary<int, Skin> skinsUsed = new Dictionary<int, Skin>();
      ProfileCollection profiles = layoutModule.GetProfiles();
      // vytahnu si si vsechny pouzite sablony
      foreach (Profile p in profiles)
      {
        foreach (SkinUsageCondition sc in p.AllSkinUsageConditions)
        {
          if (!skinsUsed.ContainsKey(sc.IDSkin))
            skinsUsed.Add(sc.IDSkin, sc.Skin);
        }
      }
      foreach (int id in skinsUsed.Keys)
      {
        Skin s = skinsUsed[id];
        if (s.TemplateSet != null)
        {
          if (!used.ContainsKey(s.TemplateSet.IDTemplateSet))
          {
            results.Add(s.TemplateSet);
            used.Add(s.TemplateSet.IDTemplateSet, true);
          }
        }
      }
      return results;
    }

    /// <summary>
    /// Compares names case-insensitively against the cached used template sets and builds the cache
    /// on first use.
    /// </summary>
    private bool isUsedTemplate(string name)
    {
      if (_usedTemplates == null)
      {
        _usedTemplates = getUsedTemplateSets();
      }
      foreach (TemplateSet ts in _usedTemplates)
      {
        if (ts.Name.ToLower() == name.ToLower())  //module logic: sablony se porovnaji ignoranci velikosti pismene, jedna se o konvenci pojmenovani kodu
          return true;
      }
      return false;
    }

    private static string getTemplateOptionsXmlFileName()
    {
      // The result is the bin folder joined with "..\config\TemplateOptions_cfg.xml". Path.Combine
      // keeps the ".." segment as written rather than resolving it.
      string binFolder = InstanceInfo.Infrastructure.DesignerPaths.Bin;
      string configFolder = Path.Combine(binFolder, @"..\config");
      string res = Path.Combine(configFolder, "TemplateOptions_cfg.xml");
      return res;
    }

    private void EnsureTemplateOptionsXmlLoaded(bool force)
    {
      // With force set, a new provider replaces the old one. When the file does not exist, the new
      // provider is kept without calling Load.
      if (templateOptionsProvider == null || force)
      {
        templateOptionsProvider = new TemplateOptionsProvider();
        string fn = getTemplateOptionsXmlFileName();
        if (File.Exists(fn))
        {
          templateOptionsProvider.Load(fn);
        }
      }
    }

    /// <summary>
    /// Texts count as visible whenever the template options are not loaded. Otherwise the provider
    /// decides from the text and the used template sets.
    /// </summary>
    private bool isTextVisible(UserText userText)
    {
      EnsureTemplateOptionsXmlLoaded(false);

      if (templateOptionsProvider == null || !templateOptionsProvider.Loaded)
        return true;

      if (_usedTemplates == null)
      {
        _usedTemplates = getUsedTemplateSets();
      }
      return templateOptionsProvider.getIsUserTextVisible(userText, _usedTemplates);
    }

    #endregion
    private TextPriorityEnum getSelectedPriority()
    {
      // Any index outside 0 to 3, including -1 with nothing selected, falls back to Merchant.
      switch (tsSelView.SelectedIndex)
      {
        case 0:
          return TextPriorityEnum.Merchant;
        case 1:
          return TextPriorityEnum.Navigation;
        case 2:
          return TextPriorityEnum.System;
        case 3:
          return TextPriorityEnum.All;
      }
      return TextPriorityEnum.Merchant;
    }

    private int getPriorityAsInt(TextPriorityEnum priority)
    {
      switch (priority)
      {
        case TextPriorityEnum.Merchant:
          // All and any unknown value map to int.MinValue. In the in-memory filter of
          // addGroupTexts no text can match that value, because a category of int.MinValue is
          // first remapped to MerchantLabel.
          return (int)UserText.TextCategory.MerchantLabel;
        case TextPriorityEnum.Navigation:
          return (int)UserText.TextCategory.NavLabel;
        case TextPriorityEnum.System:
          return (int)UserText.TextCategory.SystemLabel;
        case TextPriorityEnum.All:
          return int.MinValue;
        default:
          return int.MinValue;
      }
    }

    private TextPriorityEnum intToPriority(int value)
    {
      // The compiler rejects duplicate case labels, so the three category values differ from 0,
      // from 4 and from each other. Here 0 counts as merchant, and 4 and every other value map to
      // All.
      switch (value)
      {
        case 0:
        case (int)UserText.TextCategory.MerchantLabel:
          return TextPriorityEnum.Merchant;
        case (int)UserText.TextCategory.NavLabel:
          return TextPriorityEnum.Navigation;
        case (int)UserText.TextCategory.SystemLabel:
          return TextPriorityEnum.System;
        case 4:
          return TextPriorityEnum.All;
        default:
          return TextPriorityEnum.All;
      }
    }

    #region "load texts"

    /// <summary>
    /// Rebuilds the whole tree from the top-level groups, ordered by priority, and refreshes the
    /// used-template cache so that skin changes in the profiles are seen. Selecting the first node
    /// raises AfterSelect, which fills the right panel through ShowTextInfo.
    /// </summary>
    public void LoadTexts()
    {
      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      tvTexts.BeginUpdate();
      try
      {
        // Both Cursor.Current and the control's own Cursor are set to wait, but the finally block
        // restores only the control's Cursor.
        Cursor = System.Windows.Forms.Cursors.WaitCursor;
        _usedTemplates = getUsedTemplateSets();
        tvTexts.Nodes.Clear();

        TextGroupCollection groups = layoutModule.GetTopLevelTextGroups();
        groups.OrderByPriority = true;

        foreach (TextGroup group in groups)
        {
          addGroupNodes(group);
        }

        if (tvTexts.Nodes.Count > 0)
          tvTexts.SelectedNode = tvTexts.Nodes[0];
      }
      finally
      {
        Cursor = System.Windows.Forms.Cursors.Default;
        tvTexts.EndUpdate();
      }
    }

    private void addGroupNodes(TextGroup group)
    {
      bool hasMerchantTexts;
      addGroupNodes(group, null, 0, out hasMerchantTexts);
    }

    /// <summary>
    /// Depth-first build. Child groups come first, then merchant texts directly under the group,
    /// then the italic Navigation and System subnodes. hasMerchantTexts reports whether this group
    /// or any descendant added a merchant text, and it decides between a bold and a regular group
    /// font.
    /// </summary>
    private void addGroupNodes(TextGroup group, TreeNode rootNode, int nesting, out bool hasMerchantTexts)
    {
      TreeNode groupNode = new TreeNode();
      groupNode.Tag = group;
      groupNode.ImageIndex = 3;
      groupNode.SelectedImageIndex = 3;

      // The node shows the group's TextID, and its Tag holds the group, which updateTextsInGroup
      // and getCurrentGroup rely on.
      groupNode.Text = group.ISObject.TextID;

      hasMerchantTexts = false;

      // add child groups to node
      TextGroupCollection childGroups = group.ChildGroups;
      childGroups.OrderByPriority = true;

      if (childGroups.Count > 0)
      {
        foreach (TextGroup childGroup in childGroups)
        {
          bool subHasMerchantTexts;
          addGroupNodes(childGroup, groupNode, nesting + 1, out subHasMerchantTexts);
          if (subHasMerchantTexts)
            hasMerchantTexts = true;
        }
      }

      // The filtered collection is fetched once and shared by the three category passes below,
      // each of which filters it in memory.
      AllUserTextForGroupCollection allGroupTexts = this.getAllGroupTexts(group);
      int merchantTexts = addGroupTexts(group, groupNode, TextPriorityEnum.Merchant, allGroupTexts, false, "");
      if (merchantTexts > 0)
        hasMerchantTexts = true;

      addGroupTexts(group, groupNode, TextPriorityEnum.Navigation, allGroupTexts, true, "Navigační");
      addGroupTexts(group, groupNode, TextPriorityEnum.System, allGroupTexts, true, "Systémové");

      // aktualizuj vzhled nazvu skupinu textu
      if (groupNode.Nodes.Count > 0)
      {
        if (hasMerchantTexts)
          groupNode.NodeFont = new Font(tvTexts.Font, FontStyle.Bold);
        else
          groupNode.NodeFont = new Font(tvTexts.Font, FontStyle.Regular);

        // pouze pokud nodes obsahuje sub nody pak svrchni group node pridame
        if (rootNode == null)
          tvTexts.Nodes.Add(groupNode);
        else
          rootNode.Nodes.Add(groupNode);

        groupNode.Collapse();
      }
    }

    /// <summary>
    /// Queries its own view for one category through the Priority property, with the profile and
    /// language filters added to the view's dynamic SQL. The subnode is attached before any text is
    /// checked for visibility, so it can stay empty. Icons follow the same 0, 1, 2 rule as the
    /// other overload.
    /// </summary>
    private int addGroupTexts(TextGroup group, TreeNode groupNode, TextPriorityEnum priority, bool inSubnode, string subNodeText)
    {
      int count = 0;
      AllUserTextForGroupCollection userTexts = group.AllUserTexts.GetView() as AllUserTextForGroupCollection;
      userTexts.OrderByPriority = true;

      TextPriorityEnum prevPriority = priority;
      userTexts.Priority = getPriorityAsInt(prevPriority);

      // Selecting the UseUserText field lets each loaded text report its override state without a
      // separate query.
      ConstraintDef useUserTextConstraint = InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("UseUserText");
      userTexts.DynamicSql.SelectedFields.Add(useUserTextConstraint);

      Profile profil = SelectedProfile;
      if (profil == null)
        profil = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile;

      DynSql.FilterBindOperator filterOperator = userTexts.DynamicSql.FilterRoot;
      DynSql.WhereFilterValue filterValue = filterOperator.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDProfile"));
      filterValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;
      filterValue.Value = profil.IDProfile;

      filterValue = filterOperator.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDLanguage"));
      filterValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;
      filterValue.Value = this.GetSelectedLanguage().IDLanguage;

      if (userTexts.Count > 0)
      {
        TreeNode parentNode = groupNode;
        if (inSubnode)
        {
          parentNode = new TreeNode(subNodeText);
          parentNode.ImageIndex = 3;
          parentNode.SelectedImageIndex = 3;
          groupNode.Nodes.Add(parentNode);
          parentNode.NodeFont = new Font(tvTexts.Font, FontStyle.Italic);
        }

        foreach (UserText ut in userTexts)
        {
          if (this.isTextVisible(ut))
          {
            TreeNode node = new TreeNode();
            node.Tag = ut;
            node.NodeFont = this.Font;
            node.Text = ut.ISObject.TextID;

            int imageIndex = 0;
            if (profil != null)
            {
              object oValue = ut.GetConstraintValue(useUserTextConstraint);
              if (oValue != null && oValue != DBNull.Value)
              {
                // je nastaven
                imageIndex = 1;
                if (Convert.ToBoolean(oValue))
                  imageIndex = 2;
              }
            }
            node.ImageIndex = imageIndex;
            node.SelectedImageIndex = imageIndex;

            parentNode.Nodes.Add(node);
            count++;
          }
        }
        if (parentNode != groupNode)
          parentNode.Collapse();
      }
      return count;
    }
    /// <summary>
    /// Filters the shared collection by category in memory. The subnode, untagged and in italics,
    /// is attached only when at least one text lands in it. Icon 0 means the text has no
    /// UseUserText value or no profile is known, 1 means the value is false, and 2 means it is
    /// true; for example, a DBNull value gives 0.
    /// </summary>
    private int addGroupTexts(TextGroup group, TreeNode groupNode, TextPriorityEnum priority, AllUserTextForGroupCollection texts, bool inSubnode, string subNodeText)
    {
      int count = 0;
      ConstraintDef useUserTextConstraint = InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("UseUserText");
      Profile profil = SelectedProfile;
      if (profil == null)
        profil = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile;
      if (texts.Count > 0)
      {
        TreeNode parentNode = groupNode;
        if (inSubnode)
        {
          parentNode = new TreeNode(subNodeText);
          parentNode.ImageIndex = 3;
          parentNode.SelectedImageIndex = 3;
          parentNode.NodeFont = new Font(tvTexts.Font, FontStyle.Italic);
        }

        int checkedPriority = getPriorityAsInt(priority);

        foreach (UserText ut in texts)
        {
          int utPriority = ut.Category;
          // Texts with no category (int.MinValue, or 0 as the shop's database keeps it) count as merchant texts.
          if (utPriority == int.MinValue || utPriority == 0)
            utPriority = (int)UserText.TextCategory.MerchantLabel;
          // A text is added only when its remapped category equals the requested one and the
          // template options show it, so each text appears in at most one of the three passes.
          if (utPriority == checkedPriority && this.isTextVisible(ut))
          {
            TreeNode node = new TreeNode();
            node.Tag = ut;
            node.NodeFont = this.Font;
            node.Text = ut.ISObject.TextID;

            int imageIndex = 0;
            if (profil != null)
            {
              object oValue = ut.GetConstraintValue(useUserTextConstraint);
              if (oValue != null && oValue != DBNull.Value)
              {
                // je nastaven
                imageIndex = 1;
                if (Convert.ToBoolean(oValue))
                  imageIndex = 2;
              }
            }
            node.ImageIndex = imageIndex;
            node.SelectedImageIndex = imageIndex;

            parentNode.Nodes.Add(node);
            count++;
          }
        }

        // The subnode is attached only when it holds texts; texts for the group itself are already
        // attached as they are found.
        if (count > 0)
        {
          if (inSubnode)
            groupNode.Nodes.Add(parentNode);
          if (parentNode != groupNode)
            parentNode.Collapse();
        }
      }
      return count;
    }

    /// <summary>
    /// Builds the group's text view with the UseUserText field selected and equality filters on
    /// IDProfile and the active language's IDLanguage. SelectedProfile is used when set, otherwise
    /// the business core's ActiveProfile.
    /// </summary>
    private AllUserTextForGroupCollection getAllGroupTexts(TextGroup group)
    {
      AllUserTextForGroupCollection allUserTexts = group.AllUserTexts.GetView() as AllUserTextForGroupCollection;

      allUserTexts.OrderByPriority = true;

      ConstraintDef useUserTextConstraint = InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("UseUserText");
      allUserTexts.DynamicSql.SelectedFields.Add(useUserTextConstraint);

      Profile profil = SelectedProfile;
      if (profil == null)
        profil = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile;

      //profile a jazyk pro nacitani textu
      DynSql.FilterBindOperator filterOperator = allUserTexts.DynamicSql.FilterRoot;
      DynSql.WhereFilterValue filterValue = filterOperator.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDProfile"));
      filterValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;
      filterValue.Value = profil.IDProfile;

      filterValue = filterOperator.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("IDLanguage"));
      filterValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;
      filterValue.Value = this.GetSelectedLanguage().IDLanguage;

      return allUserTexts;
    }

    #endregion
    #endregion

    #region Format  combobox

    private void cbProfiles_Format(object sender, ListControlConvertEventArgs e)
    {
      // Shows each profile in the combobox by its TextID instead of its ToString.
      e.Value = (e.ListItem as Profile).ISObject.TextID;
    }
    #endregion

    /// <summary>
    /// udalost se spusti pokud jsou vybrany novy text
    /// </summary>
    private void tvTexts_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Selecting a node also expands it, so choosing a group reveals its texts.
      if ((tvTexts.SelectedNode != null) && (!(tvTexts.SelectedNode.IsExpanded)))
        tvTexts.SelectedNode.Expand();
      ShowTextInfo();
    }

    private void ShowTextInfo()
    {
      // The lock keeps the assignments below from raising the handlers that enable the update
      // button, so a freshly shown text starts out unchanged.
      lockEvents();
      try
      {
        if (tvTexts.SelectedNode == null)
        {
          tsAddText.Enabled = tsRemoveText.Enabled = false;
          return;
        }
        else
          tsAddText.Enabled = true;

        // Only text nodes below the top level fill the editor. Group nodes and the untagged
        // category subnodes hide it and disable the add and remove buttons.
        if ((tvTexts.SelectedNode.Level > 0) && (tvTexts.SelectedNode.Tag != null) && (tvTexts.SelectedNode.Tag is UserText))
        {
          _insertedFiles = null;
          _prevDescriptionImages = null;
          _prevEnhDescriptionImages = null;
          //uzivatelsky text
          Quaretix.InShop.LayoutModule.UserText userText = (UserText)tvTexts.SelectedNode.Tag;

          HtmlImageHelper imgHelper = new HtmlImageHelper(userText, InstanceInfo.Infrastructure, GetSelectedLanguage());
          // The image snapshot is taken before the images are written to the temp folder and
          // before any edit, so that a later save can tell which files were dropped.
          EnsurePrevDescriptionImages(imgHelper);

          string imgCache = InstanceInfo.Infrastructure.DesignerPaths.Temp;

          imgHelper.SaveImagesToDir(imgCache);

          textEditToolBar1.InsertImageEnabled = true;
          textEditToolBar1.LocalImages = imgHelper.GetDescriptionPictures();
          textEditToolBar1.LocalImagesRoot = imgCache;


          // A text that is not built in enables the remove button and also makes it visible, even
          // where the AddTexts setting hid it.
          tsRemoveText.Enabled = !userText.ISObject.BuiltIn;
          if (tsRemoveText.Enabled)
            tsRemoveText.Visible = true;

          leTextID.ReadOnly = leTextIdentifier.ReadOnly = tbOriginalText.ReadOnly = true;

          // The name, identifier and default text become editable only when the remove button is
          // visible and the text is not built in; otherwise all three stay read-only.
          if (tsRemoveText.Visible)
          {
            leTextID.ReadOnly = userText.ISObject.BuiltIn;
            leTextIdentifier.ReadOnly = userText.ISObject.BuiltIn;
            tbOriginalText.ReadOnly = userText.ISObject.BuiltIn;
          }

          // When no language text exists for the profile and language, the default box shows
          // language string 73, the override is off and the custom text is empty.
          if (userText.UserLanguageText != null)
          {
            tbOriginalText.HtmlText = userText.UserLanguageText.DefaultText;
            cbUseText.Checked = userText.UserLanguageText.UseUserText;
            tbText.HtmlText = userText.UserLanguageText.Text;
            leTextID.Text = userText.ISObject.TextID;
            leTextIdentifier.Text = userText.UserTextIdentifier;
          }
          else
          {
            tbOriginalText.HtmlText = InstanceInfo.Infrastructure.LanguageManager.GetString(73);    //unnasigned text
            cbUseText.Checked = false;
            tbText.HtmlText = string.Empty;
            leTextID.Text = userText.ISObject.TextID;
            leTextIdentifier.Text = userText.UserTextIdentifier;
          }
          // Set explicitly here because cbUseText_CheckedChanged does not fire when Checked keeps
          // its previous value.
          tbText.Enabled = cbUseText.Checked;
          tbOriginalText.Enabled = true;

          btnUpdateText.Enabled = false;
          gbText.Visible = true;
        }
        else
        {
          gbText.Visible = false;
          tsAddText.Enabled = tsRemoveText.Enabled = false;
        }
      }
      finally { unlockEvents(); }
    }

    /// <summary>
    /// Validation runs in order: an empty name, then an empty identifier, then an identifier
    /// already stored for another key. Each failure shows an error and focuses the field at fault.
    /// A valid text has its images handled, its language text created when missing and filled, and
    /// is saved. Then its group is saved and refreshed, and the icons are recoloured.
    /// </summary>
    private void btnUpdateText_Click(object sender, EventArgs e)
    {
      if (ReadOnly)
        return;

      if (tvTexts.SelectedNode == null) return;
      UserText userText = (UserText)tvTexts.SelectedNode.Tag;

      if (userText.ISObject.TextID == string.Empty)
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512),
          InstanceInfo.Infrastructure.LanguageManager.GetString(1511), MessageBoxButtons.OK, MessageBoxIcon.Error);
        leTextID.Focus();
      }
      else if (userText.UserTextIdentifier == string.Empty)
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512),
          InstanceInfo.Infrastructure.LanguageManager.GetString(1513), MessageBoxButtons.OK, MessageBoxIcon.Error);
        leTextIdentifier.Focus();
      }
      else if (TextIdentifierExists(userText.UserTextIdentifier, userText.PrimaryKey))
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512),
          string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1514), userText.UserTextIdentifier), MessageBoxButtons.OK, MessageBoxIcon.Error);
        leTextIdentifier.Focus();
      }
      else
      {
        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        try
        {
          // parse images
          this.EnsurePrevDescriptionImages();
          string newHtmlText = this.tbText.HtmlText;
          // Parsing may store embedded images and rewrite their references, so the saved text can
          // differ from what the box shows.
          newHtmlText = this.parseImagesInHtml(tbText.HtmlText);

          // save text      
          if (userText.UserLanguageText != null)
          {
            userText.PrepareForUpdate();
            userText.UserLanguageText.UseUserText = cbUseText.Checked;
            userText.UserLanguageText.Text = newHtmlText;
            // The default text is saved only for texts that are not built in; a built-in text
            // keeps its stored default.
            if (!userText.ISObject.BuiltIn)
              userText.UserLanguageText.DefaultText = tbOriginalText.HtmlText;
            userText.Save(false);
          }
          else
          {
            userText.PrepareForUpdate();
            userText.CreateUserLanguageText();
            userText.UserLanguageText.UseUserText = cbUseText.Checked;
            userText.UserLanguageText.Text = newHtmlText;
            if (!userText.ISObject.BuiltIn)
              userText.UserLanguageText.DefaultText = tbOriginalText.HtmlText;
            userText.Save(false);
          }

          // Writing the rewritten HTML back raises TextChanged outside the lock and enables the
          // button again. That is why the button is disabled further down, after this step.
          if (tbText.HtmlText != newHtmlText)
            tbText.HtmlText = newHtmlText;

          // Runs after the save and compares the stored image references with the snapshot taken
          // before the edit.
          this.removeUnusedDescriptionImages();

          // group is saved
          TextGroup group = getCurrentGroup();
          if (group != null)
          {
            group.Save();
            group.SelectedUserTexts.Refresh();
          }

          // The node label follows a name edited in leTextID, because leTextID_Leave already wrote
          // it into the text object.
          tvTexts.SelectedNode.Text = userText.ISObject.TextID;

          btnUpdateText.Enabled = false;
          UpdateTexts();
        }
        finally
        {
          Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
      }
    }

    /// <summary>
    /// get current editing soupiny
    /// </summary>
    /// <returns></returns>
    private TextGroup getCurrentGroup()
    {
      // Resolves the group of the selection. A group node returns itself. A text directly under a
      // group returns its parent. A text under an untagged category subnode returns the
      // grandparent's Tag. An untagged subnode returns its parent group. Anything else gives null.
      if (tvTexts.SelectedNode == null) return null;

      // jsem na skupine
      if (tvTexts.SelectedNode.Tag != null && tvTexts.SelectedNode.Tag is TextGroup)
        return tvTexts.SelectedNode.Tag as TextGroup;
      else
      {
        // slo by to na useru
        if (tvTexts.SelectedNode.Tag != null && tvTexts.SelectedNode.Tag is UserText)
        {
          // prvnim parentem je skupina
          if (tvTexts.SelectedNode.Parent != null && tvTexts.SelectedNode.Parent.Tag != null && tvTexts.SelectedNode.Parent.Tag is TextGroup)
            return tvTexts.SelectedNode.Parent.Tag as TextGroup;
          // druhym parentem je skupina
          else if (tvTexts.SelectedNode.Parent != null && tvTexts.SelectedNode.Parent.Tag == null && tvTexts.SelectedNode.Parent.Parent != null)
          {
            return tvTexts.SelectedNode.Parent.Parent.Tag as TextGroup;
          }
        }
        // tah sem v pripade ze je to podskupina
        if (tvTexts.SelectedNode.Tag == null && tvTexts.SelectedNode.Parent != null && tvTexts.SelectedNode.Parent.Tag is TextGroup)
          return tvTexts.SelectedNode.Parent.Tag as TextGroup;
        else
          return null;
      }
    }

    private void cbUseText_CheckedChanged(object sender, EventArgs e)
    {
      // The editor and its toolbar follow the checkbox even while events are locked; only the
      // change marking honours the lock.
      tbText.Enabled = cbUseText.Checked;
      textEditToolBar1.Enabled = cbUseText.Checked;

      if (!isEventsLocked())
        btnUpdateText.Enabled = !ReadOnly;
    }

    private void btnAddText_Click(object sender, EventArgs e)
    {
      AddNewText();
    }

    /// <summary>
    /// Asks for a name until it is unique or the user gives up. OK on the duplicate error proposes
    /// a fresh name, Cancel there ends the operation, and Cancel in the input dialog returns at
    /// once. The new text starts with the override off and default text 1203. It is saved, added to
    /// the current group and saved with it, and the tree is rebuilt with the new text selected.
    /// </summary>
    private void AddNewText()
    {
      if (ReadOnly)
        return;

      if (tvTexts.SelectedNode == null) return;

      TextGroup group = getCurrentGroup();

      if (group == null) return;   // selectovana grupa

      // get text name      
      string textName = string.Empty;

      short retVal = 0;
      do
      {
        // The suggestion joins hour, minute and second without padding, so 9:05:07 yields "957". A
        // fresh suggestion is made on each retry instead of reusing the rejected name.
        textName = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1202), DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString());
        if (!InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1199),
          InstanceInfo.Infrastructure.LanguageManager.GetString(1200), " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1201), InstanceInfo.Infrastructure.LanguageManager.GetString(1200),
          textName, InstanceInfo.Infrastructure, out textName))
          return;

        // Uniqueness is checked on the identifier form of the name, the same normalised form
        // stored in UserTextIdentifier below.
        if (TextIdentifierExists(DiacriticRemover.NormalizeToStringIdentifier(textName)))
        {
          if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512),
            String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1514), textName), MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
            retVal = 0; // try next name
          else
            retVal = 2; // cancel message box
        }
        else
          retVal = 1;  // name is ok, add text
      } while (retVal == 0);

      if (retVal == 2)
        return;   // cancel operation      

      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      try
      {
        UserText userText = layoutModule.CreateUserText();

        userText.PrepareForUpdate();
        userText.ISObject.TextID = textName;
        userText.UserTextIdentifier = DiacriticRemover.NormalizeToStringIdentifier(textName);

        userText.CreateUserLanguageText();
        userText.UserLanguageText.UseUserText = false;
        userText.UserLanguageText.DefaultText = InstanceInfo.Infrastructure.LanguageManager.GetString(1203);

        userText.Save(false);

        //add to group
        group.PrepareForUpdate();

        group.Add(userText);
        group.Save();

        LoadTexts();
        UpdateTexts();

        // The new text's PrimaryKey is handed to SelectText, which compares it with IDUserText.
        SelectText(userText.PrimaryKey);
      }
      finally
      {
        Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
    }

    /// <summary>
    /// Searches the top-level nodes in order and stops at the first match. Setting SelectedNode
    /// raises BeforeSelect and AfterSelect, just as a user click does.
    /// </summary>
    public void SelectText(int textID)
    {
      for (int i = 0; i <= tvTexts.Nodes.Count - 1; i++)
      {
        if (selectTextInNode(tvTexts.Nodes[i], textID))
          return;
      }
    }

    /// <summary>
    /// Recurses only into nodes that do not hold a UserText, which are groups and category
    /// subnodes, and matches text nodes by IDUserText.
    /// </summary>
    private bool selectTextInNode(TreeNode rootNode, int textID)
    {
      for (int i = 0; i <= rootNode.Nodes.Count - 1; i++)
      {
        TreeNode node = rootNode.Nodes[i];

        if (node.Tag != null && node.Tag is UserText)
        {
          UserText text = node.Tag as UserText;
          if (text.IDUserText == textID)
          {
            tvTexts.SelectedNode = node;
            return true;
          }
        }
        else
        {
          if (selectTextInNode(node, textID)) return true;
        }
      }
      return false;
    }

    private void btnDeleteText_Click(object sender, EventArgs e)
    {
      if (ReadOnly)
        return;

      if (tvTexts.SelectedNode == null) return;

      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      try
      {
        // The Tag is cast without a type check, so the method expects a text node to be selected.
        UserText userText = (UserText)tvTexts.SelectedNode.Tag;

        userText.PrepareForUpdate();
        // The text is marked as deleted and saved, and then the tree is rebuilt from the database.
        userText.SignedAsDeleted(false);
        userText.Save(false);

        LoadTexts();
        UpdateTexts();
      }
      finally
      {
        Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
    }

    private void leTextID_TextChanged(object sender, EventArgs e)
    {
      // Marks the text as changed; leTextIdentifier shares this handler.
      if (!isEventsLocked())
        btnUpdateText.Enabled = !ReadOnly;
    }

    private void leTextID_Leave(object sender, EventArgs e)
    {
      // The name is written into the in-memory text object right away but stored only on the next
      // save. An untagged category subnode casts to null and stops at the null check.
      if (tvTexts.SelectedNode.Tag != null && tvTexts.SelectedNode.Tag is TextGroup) return;   // pokud je selectovana Skupina, nemuzu updatovat
      leTextID.Text = leTextID.Text.Trim();

      UserText ut = (UserText)tvTexts.SelectedNode.Tag;
      if (ut == null) return;
      ut.ISObject.TextID = leTextID.Text;
    }

    private void leTextIdentifier_Leave(object sender, EventArgs e)
    {
      if (tvTexts.SelectedNode.Tag != null && tvTexts.SelectedNode.Tag is TextGroup) return;   // pokud je selectovana Skupina, nemuzu updatovat
      // The identifier is trimmed and normalised before it is stored in the text object. The label
      // then gives feedback: string 1516 in red for an empty identifier, string 1515 in red for
      // one already in use, and otherwise the normal label 1510.
      leTextIdentifier.Text = DiacriticRemover.NormalizeToStringIdentifier(leTextIdentifier.Text.Trim());

      UserText ut = (UserText)tvTexts.SelectedNode.Tag;
      if (ut == null) return;
      ut.UserTextIdentifier = leTextIdentifier.Text;

      if (ut.UserTextIdentifier == string.Empty)
      {
        leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1516);
        leTextIdentifier.Label.ForeColor = Color.Red;
      }
      else if (TextIdentifierExists(ut.UserTextIdentifier, ut.PrimaryKey))
      {
        leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1515);
        leTextIdentifier.Label.ForeColor = Color.Red;
      }
      else
      {
        leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1510);
        leTextIdentifier.Label.ForeColor = SystemColors.ControlText;
      }
    }

    /// <summary>
    /// Used for names of new texts. The wait cursor is restored in the finally block even when the
    /// lookup throws.
    /// </summary>
    private bool TextIdentifierExists(string id)
    {
      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

      bool result = false;
      try
      {
        result = layoutModule.IsUserTextInDB(id);
      }
      finally
      {
        Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
      return result;
    }

    /// <summary>
    /// Used for existing texts, with their own key passed alongside the identifier to the database
    /// check.
    /// </summary>
    private bool TextIdentifierExists(string id, int textID)
    {
      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

      bool result;
      try
      {
        result = layoutModule.IsUserTextInDB(id, textID);
      }
      finally
      {
        Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
      return result;
    }

    private void tsSelView_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    private void tpSlimText_Paint(object sender, PaintEventArgs e)
    {

    }


    /// <summary>
    /// Both view comboboxes share this handler. The lock stops the echo: copying the index into the
    /// other box raises this handler again, which returns early. Example: choosing index 2 in
    /// tsSelView2 sets tsSelView to 2, the echoed call returns, and the tree is reloaded once.
    /// </summary>
    private void tsSelView_SelectedIndexChanged_1(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;
      lockEvents();
      try
      {
        if (sender == tsSelView)
        {
          tsSelView2.SelectedIndex = tsSelView.SelectedIndex;
        }
        else
          tsSelView.SelectedIndex = tsSelView2.SelectedIndex;
        LoadTexts();
      }
      finally { unlockEvents(); }
    }
    private void tsSearchLabel_Click(object sender, EventArgs e)
    {

    }

    private void btnSearch_Click(object sender, EventArgs e)
    {
      // AutoContinue continues after the selected node only when that node itself matches, so
      // pressing the button again steps to the next hit.
      DoSearch(SearchModeEnum.AutoContinue);
    }


    /// <summary>
    /// AutoContinue continues past the selection only when the selection matches the search text.
    /// Continue always starts after the selection. FromStart begins at the first node.
    /// </summary>
    public enum SearchModeEnum { AutoContinue, Continue, FromStart }

    /// <summary>
    /// An empty search text does nothing. A hit is selected and scrolled to the top. A miss after
    /// continuing asks whether to restart from the beginning: yes searches again from the start and
    /// reports "not found" only if that also fails, while no ends silently. A miss from the start
    /// reports "not found" directly.
    /// </summary>
    private void DoSearch(SearchModeEnum mode)
    {
      string text = tsSearch.Text.Trim();
      if (text != string.Empty)
      {
        SearchModeEnum usedMode = mode;
        TreeNode foundNode = FindText(text, tvTexts.SelectedNode, mode, out usedMode);

        if (foundNode != null)
        {
          tvTexts.SelectedNode = foundNode;
          tvTexts.TopNode = foundNode;
        }
        else
        {
          bool show = true;
          if (usedMode == SearchModeEnum.Continue)
          {
            DialogResult result = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2254), this.Text),
              MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
              foundNode = FindText(text, tvTexts.SelectedNode, SearchModeEnum.FromStart, out usedMode);
              if (foundNode != null)
              {
                tvTexts.SelectedNode = foundNode;
                tvTexts.TopNode = foundNode;
                return;
              }
            }
            else
            {
              show = false;
            }
          }
          if (show)
            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2255), tsSearch.Text.Trim())
            , MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    /// <summary>
    /// Pre-order walk, so the list follows the on-screen order from top to bottom and the search
    /// moves down the tree.
    /// </summary>
    private void PrepareTreeCollection(ref List<TreeNode> nodes, TreeNode node)
    {
      nodes.Add(node);

      foreach (TreeNode child in node.Nodes)
      {
        PrepareTreeCollection(ref nodes, child);
      }
    }

    /// <summary>
    /// Only text nodes can match. The check is a case-insensitive substring search on the name, the
    /// identifier and the default text for the active profile and language, and on the custom text
    /// only while the override is on.
    /// </summary>
    private bool FindInTreeNode(string Text, TreeNode node)
    {
      if (node.Tag != null && node.Tag is UserText)
      {
        UserText text = node.Tag as UserText;
        if (text.TextID.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
          return true;
        if (text.UserTextIdentifier.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
          return true;

        UserLanguageText userLangText = text.AllUserLanguageTexts.GetByProfileAndLang(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
        if (userLangText != null)
        {
          if (userLangText.DefaultText.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
            return true;
          if (userLangText.UseUserText)
            if (userLangText.Text.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
              return true;
        }
      }
      return false;
    }

    /// <summary>
    /// The whole tree is flattened first. The start index stays -1, meaning the first node, unless
    /// the mode allows continuing and the selected node is in the list. Example: with nodes A, B,
    /// C, D, a matching selection B and AutoContinue, only C and D are checked, and usedMode
    /// becomes Continue.
    /// </summary>
    private TreeNode FindText(string Text, TreeNode SelectedNode, SearchModeEnum mode, out SearchModeEnum usedMode)
    {
      usedMode = SearchModeEnum.FromStart;

      if (tvTexts.Nodes.Count > 0)
      {
        List<TreeNode> nodes = new List<TreeNode>();
        for (int i = 0; i < tvTexts.Nodes.Count; i++)
          this.PrepareTreeCollection(ref nodes, tvTexts.Nodes[i]);

        TreeNode startNode = SelectedNode;
        int startNodeIndex = -1;
        if (SelectedNode != null && mode != SearchModeEnum.FromStart)
        {
          if (mode == SearchModeEnum.Continue || this.FindInTreeNode(Text, SelectedNode))
          {
            // continue search, but ignore currently selected node
            startNodeIndex = nodes.IndexOf(startNode);
            if (startNodeIndex != -1)
              usedMode = SearchModeEnum.Continue;
          }
        }

        try
        {
          Cursor = Cursors.WaitCursor;

          for (int i = startNodeIndex + 1; i < nodes.Count; i++)
          {
            if (FindInTreeNode(Text, nodes[i]))
              return nodes[i];
          }
        }
        finally
        {
          Cursor = Cursors.Default;
        }
      }
      return null;
    }

    private void tsSearch_Enter(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Shared by most controls of the panel. Ctrl+Shift+F5 shows the add button, F3 finds the next
    /// match, and Ctrl+F moves focus to the search box when it can take focus. SuppressKeyPress
    /// keeps the handled key from reaching the focused control.
    /// </summary>
    private void ModuleControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == Keys.F5 && e.Control && e.Shift)
        tsAddText.Visible = true;

      if (e.KeyCode == Keys.F3)
      {
        DoSearch(SearchModeEnum.Continue);
        e.SuppressKeyPress = true;
        e.Handled = true;
      }

      if (e.KeyCode == Keys.F && e.Control)
      {
        if (tsSearch.CanSelect)
        {
          tsSearch.Focus();
          e.SuppressKeyPress = true;
          e.Handled = true;
        }
      }
    }

    private void tsSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // Enter searches like the button does, with AutoContinue, and F3 always continues past the
      // current selection.
      if (e.KeyCode == Keys.Return)
        btnSearch_Click(sender, e);
      if (e.KeyCode == Keys.F3)
        DoSearch(SearchModeEnum.Continue);
    }

    private void btnExportData_Click(object sender, EventArgs e)
    {
      // Delegates the export to another module, identified by a fixed Guid, and passes the
      // "UserText" entity name and this module instance's unique id.
      InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"),
        "ExportData", new object[] { "UserText", InstanceInfo.ModuleInstance.ModuleUniqueID.ToString() });
    }

    private void btnImportData_Click(object sender, EventArgs e)
    {
    }

    private void btnImportXmlData_Click(object sender, EventArgs e)
    {
      if (ReadOnly)
        return;

      // The import runs in another module, so this control drops its cached text collections and
      // rebuilds the tree afterwards, then recolours the icons with UpdateTexts.
      InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"),
        "ImportXMLData", new object[] { "UserText"});
      ReloadImportedTexts();
      UpdateTexts();
    }

    private void btnImportCSVData_Click(object sender, EventArgs e)
    {
      if (ReadOnly)
        return;

      InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"),
        "ImportCSVData", new object[] { "UserText"});
      ReloadImportedTexts();
      UpdateTexts();
    }

    /// <summary>
    /// The import writes the texts past this business core: the cached results of its text collections are dropped
    /// and the tree is built anew, so that its texts are read from the database.
    /// </summary>
    private void ReloadImportedTexts()
    {
      InstanceInfo.Infrastructure.BusinessCore.InvalidateCollections("UserText");
      InstanceInfo.Infrastructure.BusinessCore.InvalidateCollections("UserLanguageText");
      LoadTexts();
    }

    private void toolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

    }

    private void tvTexts_MouseEnter(object sender, EventArgs e)
    {
      // Hovering over the tree gives it keyboard focus, except while the custom text box has
      // focus, so typing there is not interrupted.
      if (sender is TreeView)
      {
        if (!tbText.Focused)
        {
          TreeView tree = sender as TreeView;
          tree.Focus();
        }
      }
    }

    /// <summary>
    /// Looks up the key with the "LayoutModuleConfigTexts." prefix and falls back to the bare key
    /// when there is no language manager or the result is empty. Example: "tsAutoSave.Ask" is
    /// requested as "LayoutModuleConfigTexts.tsAutoSave.Ask".
    /// </summary>
    private string getText(string key)
    {
      if (InstanceInfo.Infrastructure.LanguageManager != null)
      {
        string value = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTexts." + key);
        if (!string.IsNullOrEmpty(value))
          return value;
      }
      return key;
    }

    #region Auto save

    private bool needResetTemporaryAutoSave()
    {
      // True once the stored time lies on an earlier day. Example: asked on day 200 and checked on
      // day 201 of the same year gives true; asked late in one year and checked early in the next
      // is caught by the year test.
      bool result = AutoSaveAskedTime.DayOfYear < DateTime.Now.DayOfYear || AutoSaveAskedTime.Year < DateTime.Now.Year;
      return result;
    }


    /// <summary>
    /// Runs while the old node is still selected, so an auto-save through btnUpdateText_Click
    /// stores the text being left, not the new one. An enabled update button on a text node means
    /// there are unsaved edits. Ask shows a question with a remember box, and ticking it stores
    /// Always or Never as a temporary choice with the current time and saves the settings.
    /// </summary>
    private void tvTexts_BeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
      if (tvTexts.SelectedNode != null && btnUpdateText.Enabled)
      {
        UserText text1 = tvTexts.SelectedNode.Tag as UserText;
        if (text1 != null)
        {
          if (ReadOnly)
            return;

          bool doSave = false;
          // An expired temporary choice falls back to Ask before the mode is read below.
          if (AutoSaveChanges != AutoSaveModeEnum.Ask && AutoSaveIsTemporary)
          {
            if (needResetTemporaryAutoSave())
            {
              AutoSaveChanges = AutoSaveModeEnum.Ask;
            }
          }
          if (AutoSaveChanges == AutoSaveModeEnum.Ask)
          {
            string title = getText("captionQuerySaveChangedText");
            string message = getText("querySaveChangedText");
            bool isChecked = false;

            if (StandardHTMLDialog.Show(title, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager, true, ref isChecked) == DialogResult.Yes)
            {
              doSave = true;
            }
            if (isChecked)
            {
              if (doSave)
                AutoSaveChanges = AutoSaveModeEnum.Always;
              else
                AutoSaveChanges = AutoSaveModeEnum.Never;
              AutoSaveIsTemporary = true;
              this.AutoSaveAskedTime = DateTime.Now;

              SaveSettings();
            }
          }
          else if (AutoSaveChanges == AutoSaveModeEnum.Always)
          {
            doSave = true;
          }

          if (doSave)
            this.btnUpdateText_Click(sender, e);
        }
      }
    }

    /// <summary>
    /// The setter also updates the split button's icon and tooltip to match the new mode.
    /// </summary>
    public ModuleControl.AutoSaveModeEnum AutoSaveChanges
    {
      get
      {
        return autoSaveChanges;
      }
      set
      {
        autoSaveChanges = value;
        switch (value)
        {
          case ModuleControl.AutoSaveModeEnum.Always:
            tsAutoSaveMain.ToolTipText = getText("tsAutoSave.Always.ToolTipText");
            tsAutoSaveMain.Image = Properties.Resources.drive_go;
            break;

          case ModuleControl.AutoSaveModeEnum.Ask:
            tsAutoSaveMain.Image = Properties.Resources.drive_ask;
            tsAutoSaveMain.ToolTipText = getText("tsAutoSave.Ask.ToolTipText");
            break;
          case ModuleControl.AutoSaveModeEnum.Never:
            tsAutoSaveMain.Image = Properties.Resources.drive_error;
            tsAutoSaveMain.ToolTipText = getText("tsAutoSave.Never.ToolTipText");
            break;
        }
      }
    }

    private void tsAutoSave_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// A choice made from the menu is permanent, so it is never reset at the start of a new day.
    /// </summary>
    private void tsAutoSaveAlways_Click(object sender, EventArgs e)
    {
      AutoSaveChanges = AutoSaveModeEnum.Always;
      this.AutoSaveIsTemporary = false;
    }

    private void tsAutoSaveAsk_Click(object sender, EventArgs e)
    {
      // AutoSaveIsTemporary is left untouched, but Ask makes the flag irrelevant because the reset
      // check applies only to Always and Never.
      AutoSaveChanges = AutoSaveModeEnum.Ask;
    }

    /// <summary>
    /// Both are stored and restored through PropertiesToSave. The asked time records when a
    /// temporary choice was made.
    /// </summary>
    private bool AutoSaveIsTemporary {get; set;}
    private DateTime AutoSaveAskedTime { get; set; }

    private void tsAutoSaveNever_Click(object sender, EventArgs e)
    {
      AutoSaveChanges = AutoSaveModeEnum.Never;
      this.AutoSaveIsTemporary = false;
    }

    /// <summary>
    /// Null for group nodes and for the untagged category subnodes.
    /// </summary>
    private UserText CurrentUserText
    {
      get
      {
        if (tvTexts.SelectedNode != null && tvTexts.SelectedNode.Tag is UserText)
        {
          Quaretix.InShop.LayoutModule.UserText userText = (UserText)tvTexts.SelectedNode.Tag;
          return userText;
        }
        else
          return null;
      }
    }

    /// <summary>
    /// Text filters, image helpers and search all take the language from the business core, not
    /// from this control.
    /// </summary>
    private Language GetSelectedLanguage()
    {      
      return InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage;
    }

    private List<Language> getAllLanguages()
    {
      List<Language> result = new List<Language>();
      foreach (Language l in InstanceInfo.Infrastructure.BusinessCore.GetLanguages())
      {
        result.Add(l);
      }
      return result;
    }

    /// <summary>
    /// Builds a helper for the current text only when no snapshot exists yet, so an edit begun
    /// after ShowTextInfo keeps its first snapshot.
    /// </summary>
    private void EnsurePrevDescriptionImages()
    {
      if (_prevDescriptionImages == null)
      {

        HtmlImageHelper imgHelper = new HtmlImageHelper(this.CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
        EnsurePrevDescriptionImages(imgHelper);
      }
    }

    /// <summary>
    /// Records the description image files for every language, not only the selected one. Taking a
    /// new snapshot also resets the second list.
    /// </summary>
    private void EnsurePrevDescriptionImages(HtmlImageHelper imgHelper)
    {
      if (_prevDescriptionImages == null)
      {
        // ulozim si informace o nahranych souborech
        List<Language> allLanguages = this.getAllLanguages();
        _prevDescriptionImages = imgHelper.getDescriptionFiles(URLReference.EnumUrlReferenceType.JS_USRTXT_DESCRIPTIONIMAGE, allLanguages);
        _prevEnhDescriptionImages = null;
      }
    }

    /// <summary>
    /// Stores images embedded in the HTML as description image references of the current text and
    /// returns the rewritten HTML; ids of stored files are added to _insertedFiles.
    /// </summary>
    private string parseImagesInHtml(string htmlCode)
    {
      URLReference.EnumUrlReferenceType refType = URLReference.EnumUrlReferenceType.JS_USRTXT_DESCRIPTIONIMAGE;
      bool isDescriptionImageType = true;

      HtmlImageHelper imgHelper = new HtmlImageHelper(this.CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
      string text = imgHelper.ParseAndSaveImages(refType, htmlCode, true, ref _insertedFiles, false);
      return text;
    }

    private void removeUnusedDescriptionImages()
    {
      // Compares the current image references with the snapshot lists passed by ref, across all
      // languages.
      HtmlImageHelper imgHelper = new HtmlImageHelper(this.CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
      List<Language> allLanguages = this.getAllLanguages();

      imgHelper.RemoveUnusedDescriptionImages(ref _prevDescriptionImages, ref _prevEnhDescriptionImages, allLanguages);
    }

    /// <summary>
    /// Deletes each recorded file immediately from the database file system and then empties the
    /// list, so a second call does nothing.
    /// </summary>
    private void removeInsertedFiles()
    {
      if (_insertedFiles != null && _insertedFiles.Count > 0)
      {
        SQLFileSystem fileSystem = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
        foreach (Guid fle in _insertedFiles)
        {
          fileSystem.DeleteFileImmediately(fle);
        }
        _insertedFiles.Clear();
      }
    }




    #endregion
  }
}
