using System.ComponentModel;
using System.Net;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Textove pole s popiskem (AVLabeledEdit) pro text ukladany jako HTML: HtmlText je text pole
	/// s nahrazenymi znaky HTML a konci radku jako &lt;br /&gt;; nastaveni HtmlText ukaze text bez
	/// znacek.
	/// </summary>
	public class MKHtmlTextBox : AVLabeledEdit
	{
		private static readonly Regex breakRegex = new Regex(@"<br\s*/?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		private static readonly Regex tagRegex = new Regex(@"<[^>]*>", RegexOptions.Compiled);

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HtmlText
		{
			get
			{
				string encoded = WebUtility.HtmlEncode(Text ?? string.Empty);
				return encoded.Replace("\r\n", "<br />").Replace("\n", "<br />");
			}
			set
			{
				string text = breakRegex.Replace(value ?? string.Empty, Multiline ? "\r\n" : " ");
				Text = WebUtility.HtmlDecode(tagRegex.Replace(text, string.Empty));
			}
		}
	}
}
