using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.ImageSelector
{
  /// <summary>
  /// Address of a picture on a web server, and whether the caller is to check that it answers.
  /// </summary>
  public class ImageURLControl : UserControl
  {
    private readonly TextBox txURL;
    private readonly CheckBox chkCheckUrl;

    /// <summary>
    /// The address changed
    /// </summary>
    public event EventHandler DataChanged;

    public ImageURLControl()
    {
      txURL = new TextBox { Name = "txURL", Dock = DockStyle.Top, Text = "http://" };
      chkCheckUrl = new CheckBox { Name = "chkCheckUrl", Dock = DockStyle.Top, Checked = true, Text = "Ověřit adresu" };
      txURL.TextChanged += delegate(object sender, EventArgs e) { if (DataChanged != null) DataChanged(this, e); };
      Controls.Add(chkCheckUrl);
      Controls.Add(txURL);
      Size = new Size(300, 44);
    }

    public string URL
    {
      get { return txURL.Text.Trim(); }
      set { txURL.Text = value; }
    }

    public bool CheckUrl
    {
      get { return chkCheckUrl.Checked; }
      set { chkCheckUrl.Checked = value; }
    }
  }
}
