/*
 * A text box tag that restores its value from view state and keeps edits across postbacks, adding
 * a placeholder attribute and a page-level default for change marking. LoadProperties first reads
 * the MarkChanged default from the page's call-template parameters. It then calls GetTagParams and
 * makes Name the ID. Only after that does it restore or default the value, so the view-state key
 * uses the final ID.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
	using ShopManager = Quaretix.InShop.ShopManager.ShopManager;
	[ToolboxData("<{0}:TextBox runat=server></{0}:TextBox>")]
	public class TextBox : BasicTextBox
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

		public string Placeholder
		{
			get { return GetAttribute("placeholder"); }
			set { SetAttribute("placeholder", value); }

		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			LoadProperties();
		}

		protected override void OnLoad(EventArgs e)
		{
			if (Page.IsPostBack && LoadPostedData())
				SaveProperties();

			base.OnLoad(e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
		}

		string getTemplateParameter(string paramName)
		{
			// Parameters are read from the page cache as an AttributeCollection. Names are
			// lowercased before lookup, so "TextBox-MarkChanged" is read as "textbox-markchanged".
			object obj = SM.LoadDataFromPageCache("CallTemplateParameters");
			var attr = obj as AttributeCollection;
			if (attr != null && paramName != null)
			{
				string val = attr[paramName.ToLower()];
				return val;
			}
			return null;
		}

		protected virtual void LoadProperties()
		{
			try
			{
				// A MarkChanged already set on the tag wins; the template parameter is consulted
				// only when none was set, and an unparseable one keeps the current flag.
				if (string.IsNullOrEmpty(_sMarkChanged))
				{
					string markChanged = getTemplateParameter("TextBox-MarkChanged");
					if (!string.IsNullOrEmpty(markChanged)) {
						_markChanged = Misc.General.StaticFunctions.BoolFromString(markChanged, _markChanged);
					}
				}

				InShopModuleParametersTable parTable = SM.GetTagParams(this);
				

				if (!string.IsNullOrEmpty(Name))
				{
					ClientIDMode = ClientIDMode.Static;
					ID = Name;
				}
				

				object val;
				// A saved value wins. Otherwise DefaultText is used only if Value is still empty,
				// so a value already given to the control is kept.
				if (EnableViewState && SM.TryLoadViewState(this.ID + "_Value", typeof(string), out val))
					Value = (string)val;
				else if (string.IsNullOrEmpty(Value))
					Value = !string.IsNullOrEmpty(DefaultText) ? DefaultText : string.Empty;
			}
			catch
			{ }
		}

		private bool LoadPostedData()
		{
			// With view state off, posted text is not taken here and nothing is saved.
			if (EnableViewState)
			{
				object dataPost;
				if ((dataPost = SM.LoadParamFromPageCache(ID)) != null)
				{
					string newVal = dataPost.ToString();
					if (Value != newVal)
					{
						Value = newVal;
						return true;
					}
				}
			}
			return false;
		}

		private void SaveProperties()
		{
			SM.SaveViewState(this.ID + "_Value", Value);
		}
	}
}
