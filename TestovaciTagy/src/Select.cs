/*
 * A plain select tag whose choice is restored at render time: a value cached on the page for its
 * Name wins, otherwise a non-empty DefaultValue, otherwise the markup's own selection stays. It
 * then takes Name as its ID, and since UniqueID returns ID, the rendered field name matches the
 * key it read.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Drawing.Design;

using Quaretix.InShop.Modules.Base;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:Select runat=server></{0}:Select>")]
	public class Select : System.Web.UI.HtmlControls.HtmlSelect
    {
        private string _defaultValue = string.Empty;
        private ShopManager.ShopManager _SM;
        private string _name;

        /* atributy dostupne z prostredi (tune) modulu
		 * pokud se k nim nepristupuje pres ShopManager
		 * tak zustavaji nevyplneny.
		 */
        public new ShopManager.ShopManager SM
        {
            // Resolved on first use, then reused.
            get
            {
                if (_SM == null)
                { _SM = ShopManager.ShopManager.GetShopManagerForControl(this); }
                return _SM;
            }
        }

		public override string UniqueID
		{
			get
			{
				return this.ID;
			}
		}

		#region Parameters
		[
		Bindable(true),
		Category("Data"),
		ParsingType(ParseType.String)
		]
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		[
		Bindable(true),
		Category("Data"),
		ParsingType(ParseType.String)
		]
		public string DefaultValue
		{
			get
			{
				return _defaultValue;
			}
			set
			{
				_defaultValue = value;
			}
		}
		#endregion

		protected override void Render(HtmlTextWriter writer)
		{
			object vv = null;
            // Every item matching case-insensitively is selected and all others cleared; example:
            // items A, b with cached B select only b.
            if ((vv = SM.LoadParamFromPageCache(Name)) != null)
            {
				for (int i = 0; i < Items.Count; i++)
				{
					if (string.Compare(Items[i].Value, vv.ToString(), true) == 0)
						Items[i].Selected = true;
					else
						Items[i].Selected = false;
				}
			}
			else if (DefaultValue != string.Empty)
			{
				// Same matching as above, against DefaultValue, used only when nothing is cached.
				for (int i = 0; i < Items.Count; i++)
				{
					if (string.Compare(Items[i].Value, DefaultValue, true) == 0)
						Items[i].Selected = true;
					else
						Items[i].Selected = false;
				}
			}
			this.ID = Name;
			base.Render(writer);
		}
	}
}
