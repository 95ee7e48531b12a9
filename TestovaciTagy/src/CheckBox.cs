/*
 * A checkbox tag that restores its checked state through SM's view-state calls and writes it back
 * after a postback. OnInit loads the saved state or falls back to DefaultChecked. OnLoad overlays
 * posted data and saves when that data settled the state. Rendering adds a hidden "hfch_" field so
 * a postback can be recognised even when an unchecked box sends nothing.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
	using ShopManager = Quaretix.InShop.ShopManager.ShopManager;
	[ToolboxData("<{0}:CheckBox runat=server></{0}:CheckBox>")]
	public class CheckBox : BasicCheckBox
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

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			LoadProperties();
		}

		protected override void OnLoad(EventArgs e)
		{
			if (Page.IsPostBack && LoadPostedData())
				SaveProperties();

			if (Action != string.Empty)
			{
				// The same "Action=...;params" format as BasicTextBox, but bound to onclick.
				ActionParams = string.IsNullOrEmpty(ActionParams) ? "Action=" + Action : "Action=" + Action + ";" + ActionParams;
				this.Attributes.Add("onclick", Page.ClientScript.GetPostBackEventReference(this, ActionParams));
			}

			base.OnLoad(e);
		}

		private void LoadProperties()
		{
			// Any failure here is swallowed, leaving Checked as it was.
			try
			{
				InShopModuleParametersTable parTable = SM.GetTagParams(this);

				if (!string.IsNullOrEmpty(Name))
				{
					// With a Name, the ID becomes that name and client IDs stay static, so a
					// view-state key is built from the name, for example "agree_Checked".
					ClientIDMode = ClientIDMode.Static;
					ID = Name;
				}

				object val;
				if (EnableViewState && SM.TryLoadViewState(ID + "_Checked", typeof(bool), out val))
					Checked = (bool)val;
				else 
					Checked = (bool)SM.ConvertToSystemType(DefaultChecked, typeof(bool));
			}
			catch
			{ }
		}

		protected override void Render(HtmlTextWriter writer)
		{
            base.Render(writer);

            // The hidden field's name uses Name, not ID, and LoadPostedData reads it back under
            // that same name.
            writer.Write(String.Format("<input type=\"hidden\" name=\"hfch_{0}\" value=\"send\" />", Name));
		}

		private bool LoadPostedData()
		{
			if (EnableViewState)
			{
				object dataPost;
				if ((dataPost = SM.LoadParamFromPageCache(ID)) != null)
				{
					// Only a non-empty posted value counts as checked; that path and a cleared box
					// return true and so save view state.
					if (dataPost.ToString() != string.Empty)
					{
						Checked = true;
						return true;
					}
				}

				bool hf = false;

				string statechange = SM.Page.Request.Form["hfch_" + Name];

				// The hidden field is written with every render of this control, so finding it
				// without a posted value means the box was shown but sent nothing.
				hf = !string.IsNullOrEmpty(statechange);

				if (hf) // No data posted from checked checkbox
				{
					Checked = false;
					return true;
				}
				else
					Checked = (bool)SM.ConvertToSystemType(DefaultChecked, typeof(bool));
			}
			// Returning false skips SaveProperties, so a stored state is left alone when view
			// state is off or the post settled nothing.
			return false;
		}

		private void SaveProperties()
		{
			SM.SaveViewState(this.ID + "_Checked", Checked);
		}
	}
}
