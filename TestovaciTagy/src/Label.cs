/*
 * Renders itself by gathering every non-null public property through reflection and handing them
 * to SM.ProcessTag under the class name. Text comes from the tag's inner content, because
 * ParseChildren names it the default property.
 */
namespace Quaretix.InShop.Modules
{
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System;
	using ShopManager = Quaretix.InShop.ShopManager.ShopManager;
	using System.ComponentModel;
	using Quaretix.InShop.Misc.XmlTranslator;
	using Misc;
	using System.Reflection;

	[
		ToolboxData("<{0}:Label runat=server></{0}:Label>")
		,
		DefaultProperty("Text")
		,
		ParseChildren(true, "Text")
	]
	public class Label : Control
	{
		private ShopManager _SM;
		public ShopManager SM
		{
			get
			{
				if (_SM == null)
				{
					_SM = ShopManager.GetShopManagerForControl(this);
				}

				return _SM;
			}
		}

		private string _text;

		[Bindable(true)]
		[Category("Appearance")]
		[DefaultValue("")]
		[Localizable(true)]
		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		[ParsingType(ParseType.String)]
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			InShopModuleParametersTable parTable = null;
			object obj;
			// GetProperties also returns inherited Control properties such as ID and Page, and SM
			// itself, so reading them here resolves SM too.
			PropertyInfo[] list = GetType().GetProperties();
			foreach (PropertyInfo item in list)
			{
				obj = item.GetValue(this, null);
				if (obj != null)
				{
					// The table is created on the first non-null value, so with no values at all
					// ProcessTag receives null.
					if (parTable == null)
						parTable = new InShopModuleParametersTable();
					parTable.Add(item.Name, obj);
				}
			}

			// Convert.ToString turns a null result into an empty string, so nothing visible is
			// written.
			writer.Write(Convert.ToString(SM.ProcessTag(GetType().Name, parTable)));
		}		
	}
}
