/*
 * A text area tag that keeps its value across postbacks through SM's view-state calls. OnInit
 * restores the saved value or falls back to DefaultText. OnLoad, on a postback, takes the posted
 * value and saves it only when it differs from the current one.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
	using System;
	using Misc;
	using ShopManager;
	using DBEngine;
	using System.Data.Common;

	[ToolboxData("<{0}:TextArea runat=server></{0}:TextArea>")]
	public class TextArea : BasicTextArea
	{
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			LoadProperties();
		}

		protected virtual void LoadProperties()
		{
			try
			{
				InShopModuleParametersTable parTable = SM.GetTagParams(this);

				// Name replaces the ID before the view-state key is built, so the key becomes, for
				// example, "note_Value".
				if (!string.IsNullOrEmpty(Name))
					ID = Name;

				object val;
				if (EnableViewState && SM.TryLoadViewState(ID + "_Value", typeof(string), out val))
					Value = (string)val;
				else
					Value = !string.IsNullOrEmpty(DefaultText) ? DefaultText : string.Empty;
			}
			catch
			{ }
		}

		private bool LoadPostedData()
		{
			object dataPost;
			if ((dataPost = SM.LoadParamFromPageCache(ID)) != null)
			{
				string newVal = dataPost.ToString();
				// The comparison means an unchanged posted text returns false and triggers no
				// save.
				if (Value != newVal)
				{
					Value = newVal;
					return true;
				}
			}
			return false;
		}

		private void SaveProperties()
		{
			SM.SaveViewState(ID + "_Value", Value);
		}

		protected override void OnLoad(EventArgs e)
		{
			if (Page.IsPostBack && LoadPostedData())
				SaveProperties();
			
			base.OnLoad(e);
		}
	}
}
