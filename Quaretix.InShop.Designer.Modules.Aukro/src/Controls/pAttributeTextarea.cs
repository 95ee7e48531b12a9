using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
  /// <summary>
  /// Attribute with a longer text of several lines (form type 8): the text attribute's row (pAttributeString, written to
  /// the listing as it is typed) with a box of several lines.
  /// </summary>
  public class pAttributeTextarea : pAttributeString
  {
    public pAttributeTextarea()
    {
      TextBox txValue = (TextBox)Controls["txValue"];
      txValue.Multiline = true;
      txValue.ScrollBars = ScrollBars.Vertical;
      txValue.Height = 80;
      Height = 110;
    }
  }
}
