/*
 * Edits one UserText with a checkbox that switches between a read-only default text and an
 * editable user text, and copies the controls' state back into the UserText when either the text
 * or the checkbox changes. Setting Text fills the controls under an event lock, so that refresh
 * does not write back. Setting Infrastructure localizes the control and reads the
 * MANAGER.SETTING.CHANGE right, which gates every write. When SaveImmediatelly is true, each write
 * also saves the object and raises SaveTextEvent.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
  public partial class UserTextControl : UserControl
  {
    UserText _text;

    bool _saveImmediatelly = false;

    public UserTextControl()
    {
      InitializeComponent();
    }

    DesignerInfrastructure _infrastructure;
    public DesignerInfrastructure Infrastructure
    {
      get { return _infrastructure; }
      set
      {
        _infrastructure = value; 
        UpdateGUI();
      }
    }

    /// <summary>
    /// Bude vyvolano, kdyz SaveImmediatelly a text resp. cbUseText se zmeni.
    /// </summary>
    public event EventHandler SaveTextEvent;

    /// <summary>
    /// Bude nad zmenami v textech a stavu cb pozastaveno
    /// </summary>
    int _eventsLock = 0;

    /// <summary>
    /// The lock is a counter, so nested lock and unlock pairs work; unlockEvents never takes it
    /// below zero.
    /// </summary>
    void lockEvents()
    {
      _eventsLock++;
    }
    void unlockEvents()
    {
      if (_eventsLock > 0) _eventsLock--;
    }

    bool eventsLocked()
    {
      return _eventsLock > 0;
    }

    /// <summary>
    /// Kdyz je true, text se okamzite ulozi (kdyz se zmeni)
    /// </summary>
    public bool SaveImmediatelly
    {
      get { return _saveImmediatelly; }
      set { _saveImmediatelly = value; }
    }

    /// <summary>
    /// Granted to be changed
    /// </summary>
    bool _settingChangeGranted = true;

    private void UpdateGUI()
    {
      if (this._infrastructure != null && this._infrastructure.LanguageManager != null)
      {
        this._infrastructure.LanguageManager.LocalizeControl(this);
        this.textEditToolBar1.LanguageManager = this.Infrastructure.LanguageManager;
        this.textEditToolBar1.FormPlacementManager = this.Infrastructure.FormPlacementManager;
      }
      // With a null infrastructure the flag keeps its last value, which starts as true, so writes
      // stay allowed.
      if (this._infrastructure != null) _settingChangeGranted = _infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
    }

    /// <summary>
    /// Zobrazeny user text
    /// </summary>
    [Browsable(false)]
    public UserText Text
    {
      get { return _text; }
      set
      {
        _text = value;

        // Locking stops the checkbox and text handlers fired during the refresh from calling
        // acceptUserText; the finally releases the lock even if showUserText throws.
        lockEvents();
        try
        {
          showUserText(_text);
        }
        finally
        {
          unlockEvents();
        }
      }
    }

    public bool IsEmpty { get { return getIsEmpty(); } }
    
    private void showUserText(UserText text)
    {
      tbOriginalText.ReadOnly = true;
      if (text.UserLanguageText != null)
      {
        tbOriginalText.HtmlText = text.UserLanguageText.DefaultText;
        cbUseText.Checked = text.UserLanguageText.UseUserText;
        tbText.HtmlText = text.UserLanguageText.Text;
      }
      else
      {
        // Without a user language text, the built-in caption comes from the global InstanceInfo
        // language manager, not from _infrastructure.
        tbOriginalText.HtmlText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConstants.BUILT_IN_TEXT);
        cbUseText.Checked = false;
        tbText.HtmlText = string.Empty;
      }
      // Setting Checked to its current value raises no CheckedChanged, so the handler is called
      // directly to sync visibility; the lock keeps it from writing back.
      cbUseText_CheckedChanged(this, EventArgs.Empty);

      // Runs after the handler, which always enables tbText, so an unchecked box leaves the hidden
      // editor disabled.
      this.tbText.Enabled = cbUseText.Checked;
      this.tbOriginalText.Enabled = true;
    }

    private void acceptUserText()
    {
      acceptUserText(_text);
    }
    private void acceptUserText(UserText text)
    {
      if (!_settingChangeGranted) return;
      if (text.UserLanguageText != null)
      {
        text.PrepareForUpdate();

        text.UserLanguageText.UseUserText = cbUseText.Checked;
        text.UserLanguageText.Text = tbText.HtmlText;
        // The default text is copied back only for objects that are not built in.
        if (!text.ISObject.BuiltIn) text.UserLanguageText.DefaultText = tbOriginalText.HtmlText;

        if (_saveImmediatelly)
        {
          text.Save(false);
          if (SaveTextEvent != null && !eventsLocked())
            SaveTextEvent(this, EventArgs.Empty);
        }
      }
      else
      {
        text.PrepareForUpdate();

        // The UserLanguageText is created first; the remaining writes match the branch above.
        text.CreateUserLanguageText();
        text.UserLanguageText.UseUserText = cbUseText.Checked;
        text.UserLanguageText.Text = tbText.HtmlText;
        if (!text.ISObject.BuiltIn) text.UserLanguageText.DefaultText = tbOriginalText.HtmlText;

        if (_saveImmediatelly)
        {
          text.Save(false);
          if (SaveTextEvent != null && !eventsLocked())
            SaveTextEvent(this, EventArgs.Empty);
        }
      }
    }

    private void tbText_TextChanged(object sender, EventArgs e)
    {
      if (!eventsLocked()) acceptUserText();
    }

    private void cbUseText_CheckedChanged(object sender, EventArgs e)
    {
      this.tbText.Visible = cbUseText.Checked;
      this.tbText.Enabled = true;
      this.tbOriginalText.Visible = !cbUseText.Checked;
      this.textEditToolBar1.Visible = cbUseText.Checked;
      if (!eventsLocked()) acceptUserText();
    }

    private bool getIsEmpty()
    {
      // Checks whichever text box the checkbox makes visible.
      if (cbUseText.Checked)
      {
        return String.IsNullOrEmpty(tbText.HtmlText);
      }
      else
        return String.IsNullOrEmpty(tbOriginalText.HtmlText);
    }
  }
}
