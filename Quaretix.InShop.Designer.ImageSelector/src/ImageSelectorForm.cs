/*
 * Builds a fixed-size dialog where the user first picks where a picture comes from in a drop-down,
 * then picks the picture in the matching control below it. The drop-down always lists the disk
 * file first. The web address and the skin picture are added only when the constructor flags allow
 * them, so the index of each choice shifts with those flags. Changing the choice swaps which
 * control is visible, and every data change in a control re-runs the OK check. Setting
 * Infrastructure passes it to the controls, localizes the labels and themes the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.ImageSelector
{
  /// <summary>
  /// Dialog of ImageSelector.SelectImage: where the picture comes from (ImageTypeCombo: a file on disk, then an
  /// address on the web when showRemoteUrl, then a skin picture when showSkinImageControl) and the picture itself.
  /// OK is enabled once the choice is complete (an existing file, an address, a skin picture).
  /// </summary>
  public class ImageSelectorForm : Form
  {
    private readonly ComboBox cbImageType;
    private readonly ImageFileControl imageFileControl;
    private readonly ImageURLControl imageURLControl;
    private readonly SkinImageControl skinImageControl;
    private readonly Panel pnlSource;
    private readonly Button btnOK;
    private readonly Button btnCancel;
    /// <summary>
    /// These two flags decide which items the drop-down holds, and so how its indexes map to
    /// choices; isUrlChoice and isSkinChoice read them again.
    /// </summary>
    private readonly bool showSkinImageControl;
    private readonly bool showRemoteUrl;
    private DesignerInfrastructure infrastructure;
    /// <summary>
    /// Never null, because the setter turns null into an empty string.
    /// </summary>
    private string originalFileName = string.Empty;

    public ImageSelectorForm(bool showSkinImageControl, bool showRemoteUrl, int filterTextID)
    {
      this.showSkinImageControl = showSkinImageControl;
      this.showRemoteUrl = showRemoteUrl;

      Name = "ImageSelectorForm";
      Text = "Výběr obrázku";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(440, 190);

      cbImageType = new ComboBox { Name = "cbImageType", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 416 };
      cbImageType.Items.Add("Soubor na disku");
      if (showRemoteUrl)
        cbImageType.Items.Add("Adresa na webu");
      if (showSkinImageControl)
        cbImageType.Items.Add("Obrázek vzhledu");
      pnlSource = new Panel { Name = "pnlSource", Location = new Point(12, 44), Size = new Size(416, 101) };
      imageFileControl = new ImageFileControl { Name = "imageFileControl", Dock = DockStyle.Top, FilterTextID = filterTextID };
      imageURLControl = new ImageURLControl { Name = "imageURLControl", Dock = DockStyle.Top };
      skinImageControl = new SkinImageControl { Name = "skinImageControl", Dock = DockStyle.Fill };
      pnlSource.Controls.Add(imageFileControl);
      pnlSource.Controls.Add(imageURLControl);
      // The skin control is only placed in the panel when it is offered, so otherwise it never
      // shows; the file and URL controls are always added and are switched by visibility alone.
      if (showSkinImageControl)
        pnlSource.Controls.Add(skinImageControl);

      btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(272, 155), Size = new Size(75, 23) };
      btnCancel = new Button { Name = "btnCancel", Text = "Storno", DialogResult = DialogResult.Cancel, Location = new Point(353, 155), Size = new Size(75, 23) };
      AcceptButton = btnOK;
      CancelButton = btnCancel;
      Controls.AddRange(new Control[] { cbImageType, pnlSource, btnOK, btnCancel });

      cbImageType.SelectedIndexChanged += delegate { updateSource(); };
      imageFileControl.DataChanged += delegate { updateOK(); };
      imageURLControl.DataChanged += delegate { updateOK(); };
      skinImageControl.DataChanged += delegate { updateOK(); };
      // The handlers are attached before this first selection, so moving from no selection to
      // index 0 raises SelectedIndexChanged and runs updateSource, which hides the other controls
      // and sets the starting OK state.
      cbImageType.SelectedIndex = 0;
    }

    public DesignerInfrastructure Infrastructure
    {
      get { return infrastructure; }
      set
      {
        infrastructure = value;
        imageFileControl.Infrastructure = value;
        // the skin pictures are loaded from the shop database only when they are offered
        if (showSkinImageControl)
          skinImageControl.Infrastructure = value;
        if (value != null)
        {
          // Ampersands are stripped from the localized button texts, which removes their
          // access-key marks.
          btnOK.Text = value.LanguageManager.GetString(10).Replace("&", string.Empty);
          btnCancel.Text = value.LanguageManager.GetString(13).Replace("&", string.Empty);
          value.LanguageManager.LocalizeControl(this);
        }
        // Theming runs even when the value is null.
        ThemeColorManager.ThemeForm(this);
      }
    }

    /// <summary>
    /// The picture chosen before: an address (http, https) opens the web choice, anything else the file choice
    /// </summary>
    public string OriginalFileName
    {
      get { return originalFileName; }
      set
      {
        originalFileName = value ?? string.Empty;
        bool isUrl = showRemoteUrl && (originalFileName.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || originalFileName.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        if (isUrl)
        {
          imageURLControl.URL = originalFileName;
          cbImageType.SelectedIndex = 1;
        }
        else
        {
          imageFileControl.FileName = originalFileName;
          cbImageType.SelectedIndex = 0;
        }
      }
    }

    public ComboBox ImageTypeCombo
    {
      get { return cbImageType; }
    }

    public ImageFileControl ImageFileControl
    {
      get { return imageFileControl; }
    }

    public ImageURLControl ImageURLControl
    {
      get { return imageURLControl; }
    }

    public SkinImageControl SkinImageControl
    {
      get { return skinImageControl; }
    }

    private bool isUrlChoice
    {
      get { return showRemoteUrl && cbImageType.SelectedIndex == 1; }
    }

    private bool isSkinChoice
    {
      // With showRemoteUrl false and skins shown, the items are file and skin, so the skin is
      // index 1; with both flags true it is index 2.
      get { return showSkinImageControl && cbImageType.SelectedIndex == (showRemoteUrl ? 2 : 1); }
    }

    private void updateSource()
    {
      // Only the control of the current choice is visible; updateOK follows because what OK
      // requires depends on the choice.
      imageFileControl.Visible = cbImageType.SelectedIndex == 0;
      imageURLControl.Visible = isUrlChoice;
      skinImageControl.Visible = isSkinChoice;
      updateOK();
    }

    private void updateOK()
    {
      // File.Exists is false for an empty name, so OK stays off until an existing file is given. A
      // web address must be an absolute, well-formed URI. A skin choice needs an ImageID other
      // than Int32.MinValue, which counts as nothing chosen.
      if (cbImageType.SelectedIndex == 0)
        btnOK.Enabled = File.Exists(imageFileControl.FileName);
      else if (isUrlChoice)
        btnOK.Enabled = Uri.IsWellFormedUriString(imageURLControl.URL, UriKind.Absolute);
      else
        btnOK.Enabled = skinImageControl.ImageID != Int32.MinValue;
    }
  }
}
