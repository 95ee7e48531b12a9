/*
 * Writes a text as HTML or plain text depending on the page. After child controls are ensured, an
 * empty Text writes nothing. In a text template, HTML is reduced to decoded plain text. Otherwise
 * non-HTML text is encoded and HTML passes through. In designer mode the result is wrapped in a
 * span tagged with TextID.
 */
namespace Quaretix.InShop.Modules
{
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using DBEngine;
	using System.ComponentModel;
	using ShopManager = Quaretix.InShop.ShopManager.ShopManager;
	using System.CodeDom;
	using Quaretix.InShop.ShopManager;
	using Quaretix.InShop.Misc;

	[ToolboxData("<{0}:GetText runat=server />")]
	public class GetText : InShopBaseTagProvider, IPropertyListProvider
	{
		private string textID = string.Empty;

		[System.ComponentModel.Bindable(true)]
		[ParsingType(ParseType.CommandTag)]
		public string TextID
		{
			get
			{
				return textID;
			}
			set
			{
				textID = value;
			}
		}

		public bool HtmlDisabled { get; set; }

		public string DefaultCS { get; set; }
		public string DefaultEN { get; set; }
		public string DefaultDE { get; set; }
		public string DefaultSK { get; set; }

		[ParsingType(ParseType.CommandTag)]
		public string Param1 { get; set; }
		[ParsingType(ParseType.CommandTag)]
		public string Param2 { get; set; }
		[ParsingType(ParseType.CommandTag)]
		public string Param3 { get; set; }


		protected override void Render(HtmlTextWriter output)
		{
			EnsureChildControls();

            if (Text == null || Text == string.Empty)
				return;

			string text = Text;
            ShopBasePage page = Page as ShopBasePage;

            if ((Page as ShopBasePage).IsTextTemplate)
			{
                // handle HTML constructs that must be converted for text template before XML encode
				if (Quaretix.InShop.Misc.General.SafeHtml.IsHtml(text))
				{
					text = Quaretix.InShop.Misc.General.SafeHtml.HTMLToPlainText(text);
					// Decoding after the conversion turns entities such as &amp; back into
					// characters, because the output of a text template is not HTML.
					text = HttpUtility.HtmlDecode(text);
				}
			}
			else
			{
				// Text already recognised as HTML is written raw. Only plain text is encoded, so
				// "a < b" becomes "a &lt; b".
				if (!Quaretix.InShop.Misc.General.SafeHtml.IsHtml(text))
					text = HttpUtility.HtmlEncode(text);
			}

            // include designer attributes
            if (page != null && page.ShopManager != null && page.ShopManager.IsDesignerMode)
            {
                // HtmlDisabled suppresses only the designer span; the text itself is still
                // written.
                if (!HtmlDisabled)
                    text = "<span class='designer-usertext' data-TextID='" + textID + "'>" + text + "</span>";
            }
            
            output.Write(text);
		}
	}
}
