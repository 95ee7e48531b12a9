using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.ImageSelector
{
  /// <summary>
  /// Choice of a picture file on disk: the path, typed or picked in the open-file dialog ("..."), whose file filter
  /// is the text FilterTextID of the language (pictures by default).
  /// </summary>
  public class ImageFileControl : UserControl
  {
    private readonly TextBox txFileName;
    private readonly Button btnBrowse;

    /// <summary>
    /// The path changed (typed or picked)
    /// </summary>
    public event EventHandler DataChanged;
    /// <summary>
    /// A file was picked in the open-file dialog
    /// </summary>
    public event EventHandler FileSelected;

    public ImageFileControl()
    {
      txFileName = new TextBox { Name = "txFileName", Dock = DockStyle.Fill };
      btnBrowse = new Button { Name = "btnBrowse", Text = "...", Width = 28, Dock = DockStyle.Right };
      txFileName.TextChanged += delegate(object sender, EventArgs e) { if (DataChanged != null) DataChanged(this, e); };
      btnBrowse.Click += btnBrowse_Click;
      Controls.Add(txFileName);
      Controls.Add(btnBrowse);
      Size = new Size(300, 21);
    }

    public DesignerInfrastructure Infrastructure { get; set; }

    /// <summary>
    /// Text number of the open-file dialog's filter, 0 = pictures
    /// </summary>
    public long FilterTextID { get; set; }

    public string FileName
    {
      get { return txFileName.Text; }
      set { txFileName.Text = value; }
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        string filter = FilterTextID > 0 && Infrastructure != null ? Infrastructure.LanguageManager.GetString((int)FilterTextID) : null;
        dialog.Filter = string.IsNullOrEmpty(filter) ? "Obrázky|*.jpg;*.jpeg;*.png;*.gif;*.bmp|*.*|*.*" : filter;
        if (File.Exists(FileName))
        {
          dialog.InitialDirectory = Path.GetDirectoryName(FileName);
          dialog.FileName = Path.GetFileName(FileName);
        }
        if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
        {
          FileName = dialog.FileName;
          if (FileSelected != null)
            FileSelected(this, EventArgs.Empty);
        }
      }
    }
  }
}
