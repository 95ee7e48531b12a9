/*
 * Two Label subclasses that change only the HTML element a label renders as. DivLabel always emits
 * a div, while CustomPanel switches between div and span through AsSpan.
 */
using System;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
	public class DivLabel : System.Web.UI.WebControls.Label	
	{
		protected override HtmlTextWriterTag TagKey
		{
			get
			{
				return HtmlTextWriterTag.Div;
			}
		}
	}

	internal class CustomPanel : System.Web.UI.WebControls.Label
	{
		public bool AsSpan
		{
			get
			{
				return TagKey == HtmlTextWriterTag.Span;
			}
			set
			{
				 if (value)
					_tagKey = HtmlTextWriterTag.Span;
				else _tagKey = HtmlTextWriterTag.Div;
			}
		}
		/// <summary>
		/// Starts as div, so AsSpan reads false until it is set to true.
		/// </summary>
		private HtmlTextWriterTag _tagKey = HtmlTextWriterTag.Div;
		protected override HtmlTextWriterTag TagKey
		{
			get
			{
				return _tagKey;
			}
		}
	}
}
