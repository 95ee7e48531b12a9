/*
 * Round-trip tests of the shop's business objects against one shared database. Each test builds
 * and saves objects through one BusinessCore, then reads them back through another core from the
 * fixture, so the assertions check what was stored. The tests cover orders with nested lines and
 * custom states, accounts with addresses, firms and groups, personal discounts and settings
 * sections, and the refusal of stale or built-in saves. Every test uses its own usernames because
 * all of them write into the same database.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.Tests
{
	/// <summary>
	/// Tests in the "ShopDatabase" collection share one ShopDatabaseFixture instance, and xUnit
	/// does not run them in parallel with each other.
	/// </summary>
	[Collection("ShopDatabase")]
	public class OrdersAndCustomersTests
	{
		private readonly ShopDatabaseFixture _Db;

		public OrdersAndCustomersTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>
		/// Builds an unsaved customer account with a subject and a contact name. Callers call Save
		/// themselves, and that Save throws when the username is already stored.
		/// </summary>
		private static Account NewCustomer(BusinessCore core, string username)
		{
			Account account = core.CreateAccount();
			account.Username = username;
			account.IDRole = (int)EnumRole.Customer;
			account.CreateNewSubject();
			account.Subject.ContactAddress.FirstName = "Jana";
			account.Subject.ContactAddress.Surname = "Nováková";
			return account;
		}

		/// <summary>
		/// Builds an order line. Its stored total is pieces times the unit price with VAT, so 2
		/// pieces at 100 give the 200 asserted below.
		/// </summary>
		private static OrderedProduct NewOrderedProduct(BusinessCore core, string name, double pieces, double priceWithVat)
		{
			OrderedProduct product = new OrderedProduct(core);
			product.ProductNameForCust = name;
			product.Pieces = pieces;
			product.PiecePriceWithVAT = priceWithVat;
			return product;
		}

		[Fact]
		public void OrderWithProductsAndCustomStateIsSavedAndReadBack()
		{
			BusinessCore core = _Db.CreateCore();
			Account customer = NewCustomer(core, "order-customer");
			customer.Save();

			// Load(true) followed by getNewState yields an unused shop state code. The code is
			// mapped to the inner Executing state and given a display name, then saved so that a
			// second core can resolve it.
			OrderStateMappings states = new OrderStateMappings(core);
			states.Load(true);
			short waiting = states.getNewState();
			states.Add(waiting, (short)EnumOrderState.Executing);
			states.SetStateName(waiting, "Čeká na dodavatele");
			states.Save();

			Order order = new Order(core);
			order.Account = customer;
			order.State = waiting;
			// The set line carries one component line priced 0 and one chosen property. Its total
			// therefore stays 2 × 100 = 200, and both nested lists are checked after the read.
			OrderedProduct set = NewOrderedProduct(core, "Sestava", 2, 100);
			ComponentOfOrderedProduct component = new ComponentOfOrderedProduct(core);
			component.ComponentGroupNameForCust = "Disk";
			component.OrderedProductBase = NewOrderedProduct(core, "SSD 1 TB", 1, 0);
			set.ComponentOfOrderedProducts.Add(component);
			DecidedProductProperty colour = new DecidedProductProperty(core);
			colour.PropertyNameForCust = "Barva";
			colour.ValueForMerch = "černá";
			set.DecidedProductProperties.Add(colour);
			order.OrderedProducts.Add(set);
			order.Save();

			// The cancelled order for the same customer appears in the account's order list but
			// not in the merchant summary.
			Order cancelled = new Order(core);
			cancelled.Account = customer;
			cancelled.State = (short)EnumOrderState.Canceled;
			cancelled.OrderedProducts.Add(NewOrderedProduct(core, "Kabel", 1, 50));
			cancelled.Save();

			BusinessCore other = _Db.CreateCore();
			Order loaded = other.GetOrder(order.IDOrder);
			Assert.Equal(1, loaded.OrderedProducts.Count);
			OrderedProduct loadedSet = loaded.OrderedProducts[0];
			Assert.Equal(200, loadedSet.AllPiecesPriceWithVAT);
			Assert.Equal("SSD 1 TB", loadedSet.ComponentOfOrderedProducts[0].OrderedProductBase.ProductNameForCust);
			Assert.Equal("černá", loadedSet.DecidedProductProperties[0].ValueForMerch);
			Assert.NotEqual(DateTime.MinValue, loaded.CreatedOn);

			OrderStateMappings loadedStates = new OrderStateMappings(other);
			loadedStates.Load(true);
			// The custom code maps back to Executing, while a code with no mapping, such as 999,
			// yields -1.
			Assert.Equal((short)EnumOrderState.Executing, loadedStates.GetInnerState(loaded.State));
			Assert.Equal("Čeká na dodavatele", loadedStates.GetStateName(loaded.State));
			Assert.Equal(-1, loadedStates.GetInnerState(999));

			Account loadedCustomer = other.GetAccount("order-customer");
			// Both orders are listed, but the summary counts 1 order worth 200, leaving out the
			// cancelled one worth 50. Deleting the loaded order and saving leaves only the
			// cancelled order on the account.
			Assert.Equal(2, loadedCustomer.Orders.Count);
			Account.MerchantAccountOrdersSummary summary = loadedCustomer.MerchantOrderSummary;
			Assert.Equal(1, summary.Count);
			Assert.Equal(200, summary.OrderedItemsPriceWithVat);

			loaded.SignedAsDeleted();
			loaded.Save();
			Assert.Equal(1, other.GetAccount("order-customer").Orders.Count);
		}

		[Fact]
		public void AccountWithAddressGroupAndVerifiedTaxIDIsSavedAndFoundByGroup()
		{
			BusinessCore core = _Db.CreateCore();
			Country cz = new Country(core);
			cz.Name = "Česká republika";
			cz.TextCode = "CZ";
			cz.Save();
			AccountGroup wholesale = new AccountGroup(core);
			wholesale.Name = "Velkoobchod";
			wholesale.Save();

			Account account = NewCustomer(core, "group-member");
			Address address = account.Subject.ContactAddress;
			address.Street = "Dlouhá";
			address.StreetNo = "12";
			address.StreetNo2 = "3";
			address.ZipCode = "110 00";
			address.City = "Praha";
			address.Country = cz;
			address.TaxID = "CZ12345678";
			// The address's verification state is set apart from the firm's, and the reload shows
			// that the two are stored separately.
			address.TaxIDVerificationState = EnumTaxIDVerificationState.Rejected;
			// Creating a firm on the subject is what makes GetAccountType report Firm after the
			// reload.
			Firm firm = account.Subject.CreateNewFirm();
			firm.CompanyName = "Novák s.r.o.";
			firm.TaxID = "CZ12345678";
			firm.VerifiedTaxID = "CZ12345678";
			firm.TaxPayerVerification = (short)EnumTaxPayerVerificationLevel.AUTO_FULL;
			firm.TaxIDVerificationState = EnumTaxIDVerificationState.Verified;
			account.AddAccountGroup(wholesale);
			account.Save();
			// A second customer outside the group gives the group filter below something to
			// exclude, so it must return one account, not two.
			NewCustomer(core, "not-member").Save();

			BusinessCore other = _Db.CreateCore();
			Account loaded = other.GetAccount("group-member");
			Address loadedAddress = loaded.Subject.ContactAddress;
			Assert.Equal("Dlouhá 12/3", loadedAddress.GetFormatAddress(Address.FormatAddressType.StreetWithNumber));
			Assert.Equal("CZ", loadedAddress.CountryTextCode);
			Assert.Equal(EnumTaxIDVerificationState.Rejected, loadedAddress.TaxIDVerificationState);
			Assert.Equal(EnumTaxIDVerificationState.Verified, loaded.Subject.Firm.TaxIDVerificationState);
			Assert.Equal(EnumAccountType.Firm, loaded.GetAccountType());
			Assert.Equal("Velkoobchod", loaded.AccountInAccountGroups[0].AccountGroup.Name);
			Assert.Equal(new[] { "Velkoobchod" }, loaded.AccountGroupCollection.GetNamesList());

			AccountCollection members = other.GetAccountCollection(EnumRole.Customer);
			// Setting InAccountGroup narrows the customer collection to members of that group,
			// which is looked up again by UniqueID through the second core.
			members.InAccountGroup = other.GetAccountGroup(wholesale.UniqueID);
			Assert.Equal(1, members.Count);
			Assert.Equal("group-member", members[0].Username);

			// Remove(0) drops the first group link by its index. After saving, the account reloads
			// with no groups.
			loaded.AccountInAccountGroups.Remove(0);
			loaded.Save();
			Assert.Equal(0, other.GetAccount("group-member").AccountInAccountGroups.Count);

			Account duplicate = NewCustomer(other, "group-member");
			Assert.Throws<EAccountAlreadyExists>(() => duplicate.Save());
		}

		[Fact]
		public void DiscountsOfRightsHoldersAndSettingsSectionsAreKept()
		{
			BusinessCore core = _Db.CreateCore();
			Account account = NewCustomer(core, "discount-customer");
			account.Save();
			Discount personal = account.RightsHolder.AddPersonalDiscount();
			personal.Value = 7.5;
			personal.Save();

			// Values are stored per subsection and key. The lookups below use lower-case codes, so
			// section and subsection codes match whatever their case.
			GlobalSettSection section = core.CreateGlobalSettSection();
			section.SectionCode = "VOLUMEDISCOUNT";
			section.SetValue("RESTRICTIONS", "MAXDISCOUNTINCART", 12.5);
			section.SetValue("RESTRICTIONS", "MAXITEMS", 3);
			section.Save();

			BusinessCore other = _Db.CreateCore();
			Account loaded = other.GetAccount("discount-customer");
			Assert.Equal(7.5, loaded.RightsHolder.PersonalDiscount.Value);
			GlobalSettSection loadedSection = other.GetGlobalSettSection("volumediscount");
			GlobalSettSubSection restrictions = loadedSection.FindSubSection("restrictions");
			Assert.Equal(12.5, (double)restrictions.GetSettValue("MAXDISCOUNTINCART"));
			Assert.Equal(3, (int)loadedSection.FindValue("RESTRICTIONS", "MAXITEMS"));
			Assert.True(loadedSection.ChangedAndNotSend);
			// An unknown section code yields null instead of throwing.
			Assert.Null(other.GetGlobalSettSection("NOSUCHSECTION"));

			// ResetGlobalValue removes the key from its subsection, so a third core's FindValue
			// returns null. Removing the personal discount likewise leaves PersonalDiscount null.
			restrictions.ResetGlobalValue("MAXITEMS");
			loadedSection.Save();
			loaded.RightsHolder.RemovePersonalDiscount();
			loaded.Save();

			BusinessCore third = _Db.CreateCore();
			Assert.Null(third.GetGlobalSettSection("VOLUMEDISCOUNT").FindValue("RESTRICTIONS", "MAXITEMS"));
			Assert.Null(third.GetAccount("discount-customer").RightsHolder.PersonalDiscount);
		}

		[Fact]
		public void SavingAnOlderVersionOrDeletingABuiltInObjectIsRefused()
		{
			BusinessCore core = _Db.CreateCore();
			Account account = NewCustomer(core, "versioned");
			account.Save();

			// Two cores load the same version of the account. The first saves with the version
			// check on, so the second, still holding the older version, is refused with
			// EObjectOldVersion. Save(false) skips the check, and its note overwrites the first.
			Account first = _Db.CreateCore().GetAccount("versioned");
			Account second = _Db.CreateCore().GetAccount("versioned");
			first.Note = "first";
			first.Save(true);
			second.Note = "second";
			Assert.Throws<EObjectOldVersion>(() => second.Save(true));
			second.Save(false);
			Assert.Equal("second", _Db.CreateCore().GetAccount("versioned").Note);

			// Flagging the account's object record as built-in makes a plain delete fail with
			// EDeleteBuiltInObject. SignedAsDeleted(true) lets the delete through, after which the
			// account no longer loads.
			account.ISObject.BuiltIn = true;
			account.ISObject.Save();
			Account builtIn = _Db.CreateCore().GetAccount("versioned");
			builtIn.SignedAsDeleted();
			Assert.Throws<EDeleteBuiltInObject>(() => builtIn.Save());
			builtIn.SignedAsDeleted(true);
			builtIn.Save();
			Assert.Throws<EAccountNotFound>(() => _Db.CreateCore().GetAccount("versioned"));
		}
	}
}
