/*
 * Checks the example payment plug-in's price recalculation through IInshopPaymentPluginInterface.
 * The coupon parameter orderparam_kupon with value SLEVA sets the price to 5000 and adds the 21%
 * VAT: 5000 × 1.21 = 6050. A missing or empty coupon returns the input Price and PriceWithVat
 * unchanged and leaves IsModified false.
 */
using System.Collections;
using Quaretix.InShop.Modules.InshopPaymentPluginInterface;
using Xunit;

namespace Quaretix.InShop.Modules.InshopPaymentPluginInterface.Tests
{
	public class PaymentPluginTests
	{
		/// <summary>Asks the example plug-in through its contract, as the shop's price calculation would.</summary>
		private static PluginOutput ReCalc(object coupon)
		{
			Hashtable actionParams = new Hashtable();
			if (coupon != null) actionParams["orderparam_kupon"] = coupon;
			IInshopPaymentPluginInterface plugin = new PayPluginExample();
			return plugin.ReCalcPrices(1, new PluginInputParams
			{
				CatalogueNumber = "K-100", FullPrice = 1000, FullPriceWithVat = 1210, Price = 900, PriceWithVat = 1089,
				VatRate = 21, CurrencyCode = "CZK", InputActionParams = actionParams,
			});
		}

		[Fact]
		public void CouponSetsPriceAndAddsVat()
		{
			PluginOutput output = ReCalc("SLEVA");
			Assert.Equal(5000, output.Price);
			// Compared to 6 decimal places, so small rounding in the VAT computation still passes.
			Assert.Equal(6050, output.PriceWithVat, 6);
		}

		[Fact]
		public void WithoutCouponPricesPassThrough()
		{
			foreach (object coupon in new object[] { null, "" })
			{
				PluginOutput output = ReCalc(coupon);
				Assert.Equal(900, output.Price);
				Assert.Equal(1089, output.PriceWithVat);
				Assert.False(output.IsModified);
			}
		}
	}
}
