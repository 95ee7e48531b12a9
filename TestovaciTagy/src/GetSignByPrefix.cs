/*
 * A tag provider holding four string settings, Value, Prefix, Sign and Separator, as simple
 * get/set properties over private fields. No code here reads or validates them, so any unset value
 * stays null.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	public class GetSignByPrefix : InShopBaseTagProvider
	{
		private string _Value;
		private string _Prefix;
		private string _Sign;
		private string _Separator;

		public string Value
		{
			get
			{
				return _Value;
			}  
			set
			{
				_Value = value;
			}
		}

		public string Prefix
		{
			get
			{
				return _Prefix;
			}
			set
			{
				_Prefix = value;
			}
		}

		public string Sign
		{
			get
			{
				return _Sign;
			}
			set
			{
				_Sign = value;
			}
		}

		public string Separator
		{
			get
			{
				return _Separator;
			}
			set
			{
				_Separator = value;
			}
		}
	}
}
