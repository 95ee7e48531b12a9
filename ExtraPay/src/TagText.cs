/*
 * Edits one UserText. The checkbox chooses between its default text and a user-entered HTML text.
 * Set Infrastructure and call UpdateGui, then set UserText and call UpdateGuiData to load the
 * values. User edits raise DataChanged, and UpdateObjectData writes the values back and saves.
 */
using Quaretix.InShop.LayoutModule;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  public partial class TagText : UserControl
  {
    /// <summary>
    /// This is a public delegate field, raised with the sender of the original checkbox or text
    /// event.
    /// </summary>
    public EventHandler DataChanged;

    private DesignerInfrastructure infrastructure;
    public DesignerInfrastructure Infrastructure
    {
      get { return infrastructure; }
      set { infrastructure = value; }
    }

    private UserText _UserText;
    public UserText UserText
    {
      get { return _UserText; }
      set { _UserText = value; }
    }

    /// <summary>
    /// This is set while UpdateGuiData fills the controls, so that loading does not raise
    /// DataChanged.
    /// </summary>
    private bool IgnoreEvents = false;

    public bool ReadOnly { get; set; }

    public TagText()
    {
      InitializeComponent();
    }

    public void UpdateGui()
    {
      this.chbDefault.Text = this.infrastructure.LanguageManager.GetString(2370);
      this.lTagText.Label.Font = new Font(this.lTagText.Label.Font, FontStyle.Bold);
      if (ReadOnly)
      {
        this.chbDefault.Enabled = false;
        this.lTagText.ReadOnly = true;
      }
    }

    public void UpdateObjectData()
    {
      if (this._UserText != null)
      {
        // A checked box means the default text is used, so UseUserText is its inverse.
        _UserText.UserLanguageText.UseUserText = !chbDefault.Checked;
        // When the default is chosen, the stored Text is left as it was, so unchecking the box
        // later shows it again.
        if (!chbDefault.Checked)
        {
          _UserText.UserLanguageText.Text = lTagText.HtmlText;
        }
        _UserText.Save(true);
      }
    }

    public void UpdateGuiData()
    {
      if (this._UserText != null)
      {
        IgnoreEvents = true;
        Visible = true;
        lTagText.LabelText = _UserText.ISObject.TextID;
        // The language text is created when missing, so the lines below can dereference it.
        if (this._UserText.UserLanguageText == null) _UserText.CreateUserLanguageText();
        chbDefault.Enabled = !ReadOnly;
        this.chbDefault.Checked = !_UserText.UserLanguageText.UseUserText;
        // This is called directly because setting Checked to its current value raises no
        // CheckedChanged, and the text box would otherwise keep stale text.
        chbDefault_CheckedChanged(chbDefault, EventArgs.Empty);
        IgnoreEvents = false;
      }
      else
      {
        Visible = false;
      }
    }

    /// <summary>
    /// This requires UserText and its UserLanguageText to be set, since both branches read them.
    /// </summary>
    private void chbDefault_CheckedChanged(object sender, EventArgs e)
    {
      if (this.chbDefault.Checked)
      {
        this.lTagText.Enabled = false;
        this.lTagText.HtmlText = _UserText.UserLanguageText.DefaultText;
      }
      else
      {
        this.lTagText.Enabled = true;
        this.lTagText.HtmlText = _UserText.UserLanguageText.Text;
      }
      
      if ((DataChanged != null) && (!IgnoreEvents))
        DataChanged(sender, e);
    }

    private void lTagText_TextChanged(object sender, EventArgs e)
    {
      if ((DataChanged != null) && (!IgnoreEvents))
        DataChanged(sender, e);
    }
  }
}
