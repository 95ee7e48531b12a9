/*
 * A tag provider holding three string settings, Name, Config and Section, as plain properties over
 * private fields. No code here reads or checks them, so unset values stay null.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	public class GetCustomConfig : InShopBaseTagProvider
	{
		private string _Name;
		private string _Config;
		private string _Section;

        public string Name
		{
			get
			{
				return _Name;
			}  
			set
			{
				_Name = value;
			}
		}

		public string Config
		{
			get
			{
				return _Config;
			}
			set
			{
				_Config = value;
			}
		}

		public string Section
		{
			get
			{
				return _Section;
			}
			set
			{
				_Section = value;
			}
		}
	}
}
