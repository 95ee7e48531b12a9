using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Nastaveni prodeje elektronickeho zbozi (z konfigurace obchodu, tag ElectronicGoods): prodej
	/// zapnut, jen s platbou predem, pripadne i s nakupem na splatky.
	/// </summary>
	public class ElectronicGoodsSetting
	{
		public bool ElectronicGoodsEnabled { get; set; }

		public bool OnlyOnlinePaymentsForElectronicGoods { get; set; }

		public bool naSplatkyAllowed { get; set; }
	}
}
