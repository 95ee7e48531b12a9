using System;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Slevy vyrobku, ktere automaticke seskupovani (047) uklada zvlast pred vyrobkem: akcni sleva,
	/// marze k nakupni cene, sleva z doporucene ceny a minimalni marze k nakupni cene (sleva typu Special,
	/// BuyingPrice, RecommendedPrice, MinBuyingPrice prirazena vyrobku v ProductInDiscount); zadna null.
	/// </summary>
	public partial class Product
	{
		private Discount _ActionDiscount, _MarginToBuyingPrice, _DiscountToRecommendedPrice, _MinimalMarginToBuyingPrice;

		public Discount ActionDiscount
		{
			get { return _ActionDiscount ?? (_ActionDiscount = GetDiscount(EnumDiscountType.Special)); }
		}

		public Discount MarginToBuyingPrice
		{
			get { return _MarginToBuyingPrice ?? (_MarginToBuyingPrice = GetDiscount(EnumDiscountType.BuyingPrice)); }
		}

		public Discount DiscountToRecommendedPrice
		{
			get { return _DiscountToRecommendedPrice ?? (_DiscountToRecommendedPrice = GetDiscount(EnumDiscountType.RecommendedPrice)); }
		}

		public Discount MinimalMarginToBuyingPrice
		{
			get { return _MinimalMarginToBuyingPrice ?? (_MinimalMarginToBuyingPrice = GetDiscount(EnumDiscountType.MinBuyingPrice)); }
		}

		private Discount GetDiscount(EnumDiscountType type)
		{
			if (IsNew)
				return null;
			object id = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT D.[intIDDiscount] FROM [ProductInDiscount] PD INNER JOIN [Discount] D ON D.[intIDDiscount] = PD.[intIDDiscount] WHERE PD.[intIDProduct] = @IDProduct AND D.[intDiscountType] = @Type ORDER BY D.[intIDDiscount]",
				new SqlParameter("@IDProduct", IDProduct), new SqlParameter("@Type", (short)type));
			return id == null || id is DBNull ? null : new Discount(_BusinessCore, Convert.ToInt32(id));
		}
	}
}
