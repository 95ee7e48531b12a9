/*
 * Hosts a dialog for editing a text group and, optionally, a tag group. Each UpdateGui overload
 * goes through UpdateGuiInner, which rebuilds a TextGroupControl on the texts tab and, only when a
 * tag-group id is given, a TagGroupControl on the configuration tab. The save button also serves
 * as the unsaved-changes flag: events from the text control enable it after edits and disable it
 * after a save, and UpdateGuiInner resets it. On closing, an enabled save button brings up a
 * Yes/No/Cancel prompt that saves, discards or keeps the form open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quaretix.Str2Struct.TagProcessing;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using System.Text;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
  /// <summary>
  /// Okno propojení tagů a jejich textů
  /// </summary>
  public partial class TagCombineForm : Form
  {

    /// <summary>
    /// Stored so that child controls built later by UpdateGuiInner receive the current mode.
    /// </summary>
    bool _readOnly = false;
    private TextGroupControl txc;
    private string _Title;
    private string _Description;
    private string _TagGroup;
    private string _TextGroup;
    private string _Tag;
    /// <summary>
    /// Stays null until a call with a non-empty tag-group id builds it.
    /// </summary>
    private TagGroupControl tgc = null;

    private int myVar;
    private DesignerInfrastructure _Infrastructure;

    public TagCombineForm()
    {
      InitializeComponent();
    }

    public string Title
    {
      get { return _Title; }
      set { _Title = value; }
    }

    public string Description
    {
      get { return _Description; }
      set { _Description = value; }
    }

    public string TagGroup
    {
      get { return _TagGroup; }
      set { _TagGroup = value; }
    }

    public string TextGroup
    {
      get { return _TextGroup; }
      set { _TextGroup = value; }
    }

    public string Tag
    {
      get { return _Tag; }
      set { _Tag = value; }
    }

    public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
    {
      get { return _Infrastructure; }
      set { _Infrastructure = value; }
    }

    /// <summary>
    /// Read only mode.
    /// </summary>
    public bool ReadOnly
    {
      get { return _readOnly; }
      // Applied at once to child controls that already exist. Controls built afterwards copy the
      // stored value in UpdateGuiInner, so ReadOnly may be set before or after UpdateGui.
      set
      {
        _readOnly = value;
        if (tgc != null) tgc.ReadOnly = value;
        if (txc != null) txc.ReadOnly = value;
      }
    }
    /// <summary>
    /// Nastaví okno ke konkrétnímu tagu a textové skupině
    /// </summary>
    /// <param name="TagGroup">Id tagové skupiny</param>
    /// <param name="TextGroup">Id textové skupiny</param>
    public void UpdateGui(string TagGroup, string Caption, string TextGroup)
    {
      UpdateGuiInner(TagGroup, Caption, null, TextGroup);
    }
    /// <summary>
    /// Updates GUI
    /// </summary>
    public void UpdateGui(string Caption, TextGroup TextGroupObject)
    {
      // Passes an already loaded text group object with empty ids, so the configuration tab is
      // removed and only the texts are shown.
      UpdateGuiInner(string.Empty, Caption, TextGroupObject, string.Empty);
    }
    /// <summary>
    /// Updates inner GUI
    /// </summary>
    private void UpdateGuiInner(string TagGroup, string Caption, TextGroup TextGroupObject, string TextGroup)
    {

      // Clears the unsaved-changes state, because the content is about to be replaced.
      btnSave.Enabled = false;
      this.Text = Caption;
      tpHeader.Text = Caption;
      tpDesc.Text = string.Empty;

      // Without a tag group there is nothing to configure, so the tab is hidden. The Contains
      // checks keep repeated calls from removing or adding the page twice.
      if (string.IsNullOrEmpty(TagGroup))
      {
        if (tcMain.TabPages.Contains(tpConfig)) tcMain.TabPages.Remove(tpConfig);
      }
      else
      {
        if (!tcMain.TabPages.Contains(tpConfig)) tcMain.TabPages.Add(tpConfig);
        tgc = new TagGroupControl();
        tgc.Infrastructure = Infrastructure;
        tgc.ReadOnly = ReadOnly;
        tgc.Dock = DockStyle.Fill;
        // Clearing first keeps a repeated call from leaving an older control under the new one.
        tpConfig.Controls.Clear();
        tpConfig.Controls.Add(tgc);

        tgc.TagGroupID = TagGroup;
        tgc.LoadTags();
      }

      // A new text control is built on every call. The previous one is dropped by the Clear below,
      // and the handlers are attached only to the new one.
      txc = new TextGroupControl(TextGroup, TextGroupObject);
      txc.ReadOnly = ReadOnly;

      tpTexts.Controls.Clear();
      txc.DataChangedEvent += new TextGroupControl.DataChangedEventHandler(txc_DataChangedEvent);
      txc.SaveTextEvent += new TextGroupControl.SaveTextEventHandler(txc_SaveTextEvent);
      tpTexts.Controls.Add(txc);
      txc.Dock = DockStyle.Fill;

      // The label comes from the language manager reached through InstanceInfo, not through the
      // Infrastructure property.
      btnClose.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConst.DLG_BUTTON_CLOSE);
      if ((Caption != null) && (Caption != string.Empty)) this.Text = Caption;

      // Theme
      ThemeColorManager.ThemeForm(this);
    }

    /// <summary>
    /// Raised after the text control has saved; no unsaved changes remain, so closing will not
    /// prompt.
    /// </summary>
    private void txc_SaveTextEvent(object sender)
    {
      btnSave.Enabled = false;
    }

    /// <summary>
    /// Marks unsaved edits; FormClosing checks this enabled state.
    /// </summary>
    private void txc_DataChangedEvent(object sender)
    {
      btnSave.Enabled = true;
    }

    /// <summary>
    /// Nastaví okno ke konkrétnímu tagu a textové skupině
    /// </summary>
    /// <param name="TagGroup">Id tagové skupiny</param>
    /// <param name="Tag">id tagu</param>
    /// <param name="TextGroup">Id textové skupiny</param>
    public void UpdateGui(string TagGroup, string Tag, string Caption, string TextGroup)
    {

      UpdateGuiInner(TagGroup, Caption, null, TextGroup);
      // Used only when a tag id is given: selects that tag and hides the rest. This relies on the
      // tag-group control that UpdateGuiInner builds from a non-empty TagGroup.
      if ((Tag != null) && (Tag != string.Empty))
      {
        tgc.SelectTag(Tag);
        tgc.HideTags();
      }


    }

    /// <summary>
    /// Nastaví okno ke konkrétnímu tagu a textové skupině
    /// </summary>
    /// <param name="TagGroup">Id tagové skupiny</param>
    /// <param name="Tag">id tagu</param>
    /// <param name="TextGroup">Id textové skupiny</param>
    public void UpdateGui(string TagGroup, string Tag, string Caption, string TextGroup, string Description)
    {
      UpdateGuiInner(TagGroup, Caption, null, TextGroup);
      if ((Tag != null) && (Tag != string.Empty))
      {
        tgc.SelectTag(Tag);
        tgc.HideTags();
      }

      // Set after UpdateGuiInner, because that method clears the description text.
      tpDesc.Text = Description;
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      if (txc != null)
      {
        txc.SaveSettings();
      }
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
    }

    private void QuestionForSave(EventArgs e)
    {
      // Yes saves the texts. Cancel stops the close when the call came from FormClosing. Every
      // other answer lets the form close without saving.
      switch (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConst.TITLE_CONFIRM), InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConst.DLG_TAGPROP_TEXT_SAVE_QUESTION), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
      {
        case DialogResult.Abort:
          break;
        case DialogResult.Cancel:
          if (e is FormClosingEventArgs)
          {
            var fcea = e as FormClosingEventArgs;
            fcea.Cancel = true;
          }
          break;
        case DialogResult.Ignore:
          break;
        case DialogResult.No:
          break;
        case DialogResult.None:
          break;
        case DialogResult.OK:
          break;
        case DialogResult.Retry:
          break;
        case DialogResult.Yes:
          txc.SaveSettings();
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Runs on every close, including the OK button, which is also the form's CancelButton. The
    /// prompt appears only while the save button is enabled.
    /// </summary>
    private void TagCombineForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      if (btnSave.Enabled)
      {
        QuestionForSave(e);
      }
    }
  }
}
