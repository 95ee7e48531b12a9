/*
 * Each test takes a core from the class fixture's database, with Core seeding Czech once under a
 * lock, and checks saved objects through a new core. The gift test inserts ranges and products,
 * then removes them and expects their rows to go too. The loyalty tests trace the point arithmetic
 * of GainForOrderSetting and BuyingForPointsSetting and the conditions that let a product be
 * bought for points. The VAT test shows that a price with VAT needs a default country whose rate
 * applies to the product's VAT rate.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Loyalty;
using Quaretix.InShop.BusinessLayer.OrderGifts;
using Xunit;
using EnumRoundType = Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType;

namespace Quaretix.InShop.BusinessLayer.Tests
{
	/// <summary>
	/// Marketing on its own shop database: the price ranges of order gifts with their products and the gift settings,
	/// the loyalty programme's settings with the points it computes and the products it lets customers buy for points,
	/// and the catalogue price with VAT of a product.
	/// </summary>
	public class MarketingTests : IClassFixture<ShopDatabaseFixture>
	{
		private readonly ShopDatabaseFixture _Db;

		public MarketingTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		private BusinessCore Core()
		{
			BusinessCore core = _Db.CreateCore();
			// The lock keeps two tests of this class from both finding CS missing and inserting
			// it.
			lock (_Db)
			{
				if (core.GetLanguage("CS") == null)
				{
					Language cs = new Language(core);
					cs.Name = "Čeština";
					cs.Code = "CS";
					cs.IsDefault = true;
					cs.Save();
				}
			}
			core.ActiveLanguage = core.GetLanguage("CS");
			return core;
		}

		private static Product NewProduct(BusinessCore core, string catalogueNumber, Level level)
		{
			Product product = new Product(core);
			product.CatalogueNumber = catalogueNumber;
			product.Name = "Výrobek " + catalogueNumber;
			// A null level leaves the product outside every level.
			if (level != null)
				product.AddNewLevel(level);
			product.Save();
			return product;
		}

		private static Level NewLevel(BusinessCore core, Level parent, string name)
		{
			Level level = parent.CreateSubLevel();
			level.Name = name;
			level.Save();
			return level;
		}

		[Fact]
		public void GiftRangesAreReadInPriceOrderWithTheirProductsAndDeletedWithThem()
		{
			BusinessCore core = Core();
			Level department = NewLevel(core, core.GetLevelRoot(), "Dárky");
			Product mug = NewProduct(core, "GIFT-MUG", null);
			Product pen = NewProduct(core, "GIFT-PEN", null);

			OrderGiftRangeCollection ranges = new OrderGiftRangeCollection(core, "Ranges");
			OrderGiftRange high = new OrderGiftRange(core);
			high.MinOrderPriceWithVat = 2000;
			OrderGiftProduct first = high.AddGiftProduct(mug);
			// Adding the same product a second time returns the existing entry, so the range keeps
			// a single entry for it.
			Assert.Same(first, high.AddGiftProduct(mug));
			high.AddGiftProduct(pen);
			ranges.Add(high);
			OrderGiftRange low = new OrderGiftRange(core);
			low.MinOrderPriceWithVat = 500;
			// The low range selects gifts automatically from a level, with MaxCount and no
			// products of its own, whereas the high range lists its products.
			low.SelectionType = OrderGiftRange.EnumOrderGiftSelection.Auto;
			low.Level = department;
			low.MaxCount = 5;
			// After reload the 500 range comes first and the 2000 range second.
			ranges.Insert(low, 0);
			ranges.SaveCollection();

			OrderGiftRangeCollection loaded = new OrderGiftRangeCollection(Core(), "Ranges");
			Assert.Equal(2, loaded.Count);
			Assert.Equal(500, loaded[0].MinOrderPriceWithVat);
			Assert.Equal(OrderGiftRange.EnumOrderGiftSelection.Auto, loaded[0].SelectionType);
			Assert.Equal(department.IDLevel, loaded[0].Level.IDLevel);
			Assert.Equal(5, loaded[0].MaxCount);
			Assert.Equal(0, loaded[0].GiftProducts.Count);
			Assert.Equal(new[] { "GIFT-MUG", "GIFT-PEN" }, new[] { loaded[1].GiftProducts[0].Product.CatalogueNumber, loaded[1].GiftProducts[1].Product.CatalogueNumber });

			// Removing one gift product and one whole range, then calling SaveCollection, deletes
			// both in the database.
			loaded[1].GiftProducts.Remove(loaded[1].GiftProducts[0]);
			loaded.Remove(loaded[0]);
			loaded.SaveCollection();
			OrderGiftRangeCollection after = new OrderGiftRangeCollection(Core(), "Ranges");
			Assert.Equal(1, after.Count);
			Assert.Equal("GIFT-PEN", after[0].GiftProducts[0].Product.CatalogueNumber);
			Assert.Equal(1, after[0].GiftProducts.Count);

			after.Remove(after[0]);
			after.SaveCollection();
			// Counting rows directly shows that removing the last range left no OrderGiftProduct
			// rows behind.
			Assert.Equal(0, Convert.ToInt32(core.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text, "SELECT COUNT(*) FROM OrderGiftProduct")));
		}

		[Fact]
		public void GiftSettingIsSavedInItsSectionAndLoadedBack()
		{
			BusinessCore core = Core();
			OrderGiftSetting setting = new OrderGiftSetting();
			// On a database with nothing saved, Load gives the defaults, with Enabled false.
			setting.Load(core);
			Assert.False(setting.Enabled);
			setting.Enabled = true;
			setting.DisablingSign = "Sign2;Sale";
			setting.MaxPersonalDiscount = 12.5;
			setting.ShowPrevRanges = EnumShowRangesMode.Unlimited;
			setting.ShowNextRanges = EnumShowRangesMode.OnlyNextRange;
			setting.OnlyForManufacturers = new[] { "M-1", "M-2" };
			// Save writes through this core, and Load on another core reads back the same values,
			// including the manufacturer codes in their order.
			setting.Save(core);

			OrderGiftSetting loaded = new OrderGiftSetting();
			loaded.Load(Core());
			Assert.True(loaded.Enabled);
			Assert.Equal("Sign2;Sale", loaded.DisablingSign);
			Assert.Equal(12.5, loaded.MaxPersonalDiscount);
			Assert.Equal(EnumShowRangesMode.Unlimited, loaded.ShowPrevRanges);
			Assert.Equal(EnumShowRangesMode.OnlyNextRange, loaded.ShowNextRanges);
			Assert.Equal(new[] { "M-1", "M-2" }, loaded.OnlyForManufacturers);
		}

		[Fact]
		public void LoyaltySettingIsSavedAndComputesPointsForOrdersAndPrices()
		{
			BusinessCore core = Core();
			LoyaltySetting setting = new LoyaltySetting(core);
			setting.ModuleEnabled = true;
			// gain is the object held by setting, so the changes made through it are saved by
			// SaveSetting.
			GainForOrderSetting gain = setting.GainForOrderSetting;
			gain.MainRate = 100;
			gain.MainRateMultiple = 2;
			gain.RoundType = EnumRoundType.Floor;
			gain.CustomerCoefficientUsage = CustomerCoefficientUsageEnum.GainForOrder;
			setting.BuyingForPointsSetting.Rate = 10;
			setting.BuyingForPointsSetting.RoundType = EnumRoundType.Ceiling;
			setting.BuyingForPointsSetting.MinPriceInPoints = 5;
			// One SaveSetting stores the module flag and both nested settings.
			setting.SaveSetting();

			LoyaltySetting loaded = new LoyaltySetting(Core());
			Assert.True(loaded.ModuleEnabled);
			// 250 is two whole rates of 100 (rounded down): 2 x 2 points, times the customer's coefficient 1.5
			Assert.Equal(6, loaded.GainForOrderSetting.getGainForPrice(250, 1.5));
			loaded.GainForOrderSetting.RoundType = EnumRoundType.Ceiling;
			// With Ceiling, 250 counts as three rates: 3 x 2 points x 1.5 = 9.
			Assert.Equal(9, loaded.GainForOrderSetting.getGainForPrice(250, 1.5));
			loaded.GainForOrderSetting.CustomerCoefficientUsage = CustomerCoefficientUsageEnum.None;
			// With usage None the coefficient 1.5 is ignored, and Ceiling still gives 3 x 2 = 6.
			Assert.Equal(6, loaded.GainForOrderSetting.getGainForPrice(250, 1.5));
			// 31 is 4 rates of 10 (rounded up), below the minimum of 5 points
			Assert.Equal(5, loaded.BuyingForPointsSetting.getPriceInPointsForPrice(31));
			// 101 over a rate of 10 rounds up to 11 points, above the minimum, so 11 is used as it
			// is.
			Assert.Equal(11, loaded.BuyingForPointsSetting.getPriceInPointsForPrice(101));
		}

		[Fact]
		public void ProductsForPointsFollowTheRangeTheirOwnSettingAndTheDepartment()
		{
			BusinessCore core = Core();
			Level department = NewLevel(core, core.GetLevelRoot(), "Věrnostní zboží");
			Level category = NewLevel(core, NewLevel(core, department, "Typ"), "Hrnky");
			Product inDepartment = NewProduct(core, "PTS-1", category);
			Product elsewhere = NewProduct(core, "PTS-2", null);

			BuyingForPointsSetting buying = new LoyaltySetting(core).BuyingForPointsSetting;
			buying.Enabled = true;
			buying.ItemsRange = BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems;
			// OnlyMarkedItems depends on the product's own CanBuyForPoints flag, so an unmarked
			// product is refused.
			Assert.False(buying.getCanBuyProduct(inDepartment));
			inDepartment.CanBuyForPoints = (short)CanBuyForPointsEnum.EnabledForOriginalPriceAndPoints;
			Assert.True(buying.getCanBuyProduct(inDepartment));

			buying.ItemsRange = BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment;
			// The department is given by UniqueID, and the product counts as inside it although
			// its level sits two steps below.
			buying.SelectedDepartment = department.UniqueID;
			Assert.True(buying.getCanBuyProduct(inDepartment));
			Assert.False(buying.getCanBuyProduct(elsewhere));
			// Disabled on the product refuses it even inside the selected department.
			inDepartment.CanBuyForPoints = (short)CanBuyForPointsEnum.Disabled;
			Assert.False(buying.getCanBuyProduct(inDepartment));

			buying.ItemsRange = BuyingForPointsSetting.BuyingItemsRangeEnum.AllItems;
			Assert.True(buying.getCanBuyProduct(elsewhere));
			// A sale-forbidden product is refused until SaleForbiddenEnabled allows it.
			elsewhere.SaleForbidden = true;
			Assert.False(buying.getCanBuyProduct(elsewhere));
			buying.SaleForbiddenEnabled = true;
			Assert.True(buying.getCanBuyProduct(elsewhere));
			// OnlyItemsWithPriceInPoints refuses a product with no PriceInPoints set.
			buying.OnlyItemsWithPriceInPoints = true;
			Assert.False(buying.getCanBuyProduct(elsewhere));
			// With the whole setting disabled the product is refused even once it has a price in
			// points.
			buying.Enabled = false;
			elsewhere.PriceInPoints = 40;
			Assert.False(buying.getCanBuyProduct(elsewhere));
		}

		[Fact]
		public void CataloguePriceWithVatFollowsTheRateOfTheVatCountry()
		{
			BusinessCore core = Core();
			VATRate standard = new VATRate(core);
			standard.Name = "Základní";
			standard.Save();
			Country country = new Country(core);
			country.Name = "Česko";
			country.Save();
			CountryVATRate rate = new CountryVATRate(core);
			rate.Country = country;
			rate.VATRate = standard;
			rate.Value = 21;
			rate.Save();

			Product product = new Product(core);
			product.CatalogueNumber = "VAT-1";
			product.Name = "Zdaněný výrobek";
			product.IDVATRate = standard.IDVATRate;
			product.Save();
			// A product with no price yet reports int.MinValue as its end price.
			Assert.Equal(int.MinValue, product.EndPriceValue);
			Price price = new Price(core);
			price.IDProduct = product.IDProduct;
			price.Value = 100;
			price.Save();

			Product loaded = Core().GetProduct("VAT-1");
			Assert.Equal(100, loaded.EndPriceValue);
			// Without a default country no VAT rate applies, so the price with VAT stays
			// int.MinValue.
			Assert.Equal(int.MinValue, loaded.EndPriceValueWithVat);
			BusinessCore withCountry = Core();
			// With the country's rate of 21 applied to the product's VAT rate, 100 becomes 121.
			withCountry.DefaultCountry = withCountry.GetCountry(country.UniqueID);
			Assert.Equal(121, withCountry.GetProduct("VAT-1").EndPriceValueWithVat);
		}
	}
}
