/*
 * Declares two interfaces exposing a ShopManager, read-only in one and settable in the other, plus
 * a three-valued ViewStateEnum.
 */
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Layout;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using System.Web;

namespace Quaretix.InShop.ShopManager
{
	public interface IIGetShopManager
	{
		ShopManager ShopManager { get; }
	}

	public interface IInShopBasePage
	{
		ShopManager ShopManager { get; set; }
	}

	public enum ViewStateEnum
	{
		SessionOnly		= 0,
		EachInstance	= 1,
		UpLevelSingle	= 2
	}

}
