/*
 * Tests the layout module's tag groups, user texts, skins and tag processing against a database
 * shared through the LayoutDatabase collection fixture. The fixture creates business cores for a
 * language id and layout modules on those cores. Each test saves through one core and reads back
 * through new cores and modules, often in another language, so the asserts see what reached the
 * database rather than objects in memory. Tag values are kept per profile, with per-language
 * texts, and fall back to defaults. A user text is shown only when UseUserText is on.
 */
using System;
using System.Collections;
using Moq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Xunit;

namespace Quaretix.InShop.LayoutModule.Tests
{
	/// <summary>
	/// Tests in this collection share one fixture and run one after another, so each test saves
	/// under its own names.
	/// </summary>
	[Collection("LayoutDatabase")]
	public class LayoutModelTests
	{
		private readonly LayoutDatabaseFixture _Db;

		public LayoutModelTests(LayoutDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>
		/// Adds a property typed by the type's full name, with TextID equal to its name and a
		/// default only when one is given. The property is saved only when its group is saved.
		/// </summary>
		private static TagProperties AddProperty(BusinessCore core, Tag tag, string name, Type type, string defaultValue)
		{
			TagProperties property = new TagProperties(core);
			property.TagItem = tag;
			property.Name = name;
			property.strType = type.FullName;
			property.TextID = name;
			if (defaultValue != null)
				property.DefaultValue = defaultValue;
			tag.TagProperties.Add(property);
			return property;
		}

		/// <summary>A saved tag group with the tag "Mail" (properties Enabled, Count with default 5, Subject).</summary>
		private void CreateMailGroup(string externalID)
		{
			BusinessCore core = _Db.CreateCore(_Db.IDCzech);
			LayoutModule layout = _Db.CreateLayoutModule(core);
			TagGroups group = layout.CreateTagGroup();
			group.ISObject.ExternalID = externalID;
			group.Name = externalID;
			group.Description = "Odesílání pošty";
			Tag tag = group.CreateTag();
			// The tag is named after the group, e.g. MailSettingMail, so the two tests that use
			// this method get different tags.
			tag.Name = externalID + "Mail";
			AddProperty(core, tag, "Enabled", typeof(bool), null);
			AddProperty(core, tag, "Count", typeof(int), "5");
			AddProperty(core, tag, "Subject", typeof(string), null);
			group.Save();
		}

		[Fact]
		public void TagGroupKeepsTagValuesPerProfileAndLanguage()
		{
			CreateMailGroup("MailSetting");
			BusinessCore core = _Db.CreateCore(_Db.IDCzech);
			LayoutModule layout = _Db.CreateLayoutModule(core);
			TagGroups group = layout.GetTagGroups("MailSetting");
			// Lookup ignores case, since this call finds MailSettingMail.
			Tag tag = group.Tags.FindTag("mailsettingMAIL");
			Assert.Equal(3, tag.TagProperties.Count);
			// Enabled has no default and reads as false; Count reads its default 5 as an int.
			Assert.Equal(false, tag.GetTagValue("Enabled"));
			Assert.Equal(5, tag.GetTagValue("Count"));
			Assert.Null(layout.GetTagGroups("NoSuchGroup"));

			// The group is prepared for update before values change and it is saved again.
			group.PrepareForUpdate();
			tag.SetTagValue("Enabled", true);
			tag.SetTagValue("Count", 12);
			tag.SetTagValue("Subject", "Objednávka");
			tag.SetTagLangValue("Subject", _Db.IDEnglish, "Order");
			// Copies is not one of the three properties, but the extra true argument lets it be
			// stored anyway. Unknown, set without that argument, throws.
			tag.SetTagValue("Copies", 2, true);
			Assert.Throws<EPropertyNotFoundInTag>(() => tag.SetTagValue("Unknown", 1));
			group.Save();

			// Read back through an English core, so the language-independent values and both
			// language texts come from the database.
			Tag stored = _Db.CreateLayoutModule(_Db.CreateCore(_Db.IDEnglish)).GetTag("MailSettingMail");
			Assert.Equal(true, stored.GetTagValue("Enabled"));
			Assert.Equal(12, stored.GetTagValue("Count"));
			Assert.Equal(2, stored.GetTagValue("Copies"));
			Assert.Equal("Order", stored.GetTagLangValue("Subject", _Db.IDEnglish));
			Assert.Equal("Objednávka", stored.GetTagLangValue("Subject", _Db.IDCzech));

			// Resetting the English text makes English fall back to the Czech one. Removing the
			// profile's value for Count brings back the default, which shows that 12 had been
			// stored for the fixture's profile.
			stored.ResetLangValue("Subject", _Db.IDEnglish);
			stored.TagProperties.FindByName("Count").RemoveValueForProfile(_Db.IDProfile);
			stored.Save();
			Tag reset = _Db.CreateLayoutModule(_Db.CreateCore(_Db.IDEnglish)).GetTag("MailSettingMail");
			Assert.Equal("Objednávka", reset.GetTagLangValue("Subject", _Db.IDEnglish));
			Assert.Equal(5, reset.GetTagValue("Count"));
		}

		[Fact]
		public void TextGroupHoldsUserTextsReadByIdentifier()
		{
			BusinessCore core = _Db.CreateCore(_Db.IDCzech);
			LayoutModule layout = _Db.CreateLayoutModule(core);
			TextGroup group = layout.CreateTextGroup();
			group.Name = "Cart";
			group.ISObject.ExternalID = "CartTexts";
			UserText empty = layout.CreateUserText();
			empty.UserTextIdentifier = "CartEmpty";
			empty.TextID = "Prázdný košík";
			empty.CreateUserLanguageText().DefaultText = "Košík je prázdný";
			// Stored with false, this English text is not shown until UseUserText is turned on.
			empty.SetTextValue("Nic tu není", _Db.IDEnglish, false);
			UserText checkout = layout.CreateUserText();
			checkout.UserTextIdentifier = "CartCheckout";
			checkout.CreateUserLanguageText().DefaultText = "K pokladně";
			checkout.UserLanguageText.Text = "Zaplatit";
			// With UseUserText on, the text read is Zaplatit instead of the default.
			checkout.UserLanguageText.UseUserText = true;
			Assert.Equal(EnumSaveState.Added, checkout.GetTotalSaveState());
			group.Add(empty);
			group.Add(checkout);
			// Adding the same text twice still leaves two texts in the group after the save.
			group.Add(checkout);
			group.Save();

			LayoutModule reader = _Db.CreateLayoutModule(_Db.CreateCore(_Db.IDCzech));
			TextGroup stored = reader.GetTextGroup("CartTexts");
			Assert.Equal(2, stored.AllUserTexts.Count);
			// Identifiers are matched regardless of case.
			Assert.Equal("Zaplatit", stored.GetUserText("cartcheckout").GetTextValue());
			// CartEmpty never turned UseUserText on, so its default text is read.
			Assert.Equal("Košík je prázdný", reader.GetUserText("CartEmpty").GetTextValue());
			Assert.Equal("Prázdný košík", reader.GetUserText("CartEmpty").TextID);
			Assert.Equal("Cart", reader.GetUserText("CartEmpty").TextGroup.Name);
			Assert.Null(reader.GetUserText("NoSuchText"));
			Assert.True(reader.IsUserTextInDB("CARTEMPTY"));
			// IsUserTextInDB ignores case. Given the text's own ID, it looks only for other texts,
			// so it finds none.
			Assert.False(reader.IsUserTextInDB("CartEmpty", reader.GetUserText("CartEmpty").IDUserText));
			Assert.Equal("Zaplatit", reader.GetTextValue("CartCheckout"));

			UserText english = _Db.CreateLayoutModule(_Db.CreateCore(_Db.IDEnglish)).GetUserText("CartEmpty");
			// In English the text reads empty until UseUserText is set. That change marks the text
			// Changed, and after the save the stored English text appears.
			Assert.Equal(string.Empty, english.GetTextValue());
			english.UserLanguageText.UseUserText = true;
			Assert.Equal(EnumSaveState.Changed, english.GetTotalSaveState());
			english.Save();
			Assert.Equal("Nic tu není", _Db.CreateLayoutModule(_Db.CreateCore(_Db.IDEnglish)).GetUserText("CartEmpty").GetTextValue());
		}

		[Fact]
		public void SkinWithUsageConditionAndTemplateSetLoadBack()
		{
			BusinessCore core = _Db.CreateCore(_Db.IDCzech);
			LayoutModule layout = _Db.CreateLayoutModule(core);
			TemplateSet templates = new TemplateSet(core);
			templates.Name = "Základní";
			templates.Directory = "Templates/Basic";
			templates.Save();
			Schema schema = new Schema(core);
			schema.Name = "Modré";
			schema.Directory = "Schemas/Blue";
			schema.Save();
			// The schema is assigned after both are saved; the template set later lists it as its
			// first schema.
			schema.AssignToTemplateSet(templates);
			Skin skin = new Skin(core);
			skin.Name = "Hlavní vzhled";
			skin.TemplateSet = templates;
			skin.Schema = schema;
			SkinUsageCondition condition = layout.CreateSkinUsageCondition();
			// The condition ties the skin to the active profile as its default, so GetSkin on the
			// default profile finds it.
			condition.Profile = (Profile)core.ActiveProfile;
			condition.IsDefault = true;
			skin.AllSkinUsageConditions.Add(condition);
			skin.Save();

			LayoutModule reader = _Db.CreateLayoutModule(_Db.CreateCore(_Db.IDCzech));
			Profile profile = reader.GetDefaultProfile();
			Skin stored = reader.GetSkin(profile);
			Assert.Equal("Hlavní vzhled", stored.Name);
			Assert.Equal("Templates/Basic", stored.TemplateSet.Directory);
			Assert.Equal("Modré", stored.Schema.Name);
			// Only TemplateSet was set, so DefaultTemplateSet reads back null.
			Assert.Null(stored.DefaultTemplateSet);
			Assert.Equal(1, stored.AllSkinUsageConditions.Count);
			Assert.Equal(stored.IDSkin, profile.AllSkinUsageConditions[0].Skin.IDSkin);
			Assert.True(profile.AllSkinUsageConditions[0].IsDefault);
			Assert.Equal(stored.IDSkin, reader.GetSkin(stored.UniqueID).IDSkin);
			TemplateSetCollection sets = reader.GetTemplateSets();
			Assert.Equal(1, sets.Count);
			Assert.Equal("Modré", sets[0].Schemata[0].Name);
		}

		[Fact]
		public void ProcessTagAnswersLayoutTagsFromSavedValues()
		{
			CreateMailGroup("ShopSetting");
			BusinessCore core = _Db.CreateCore(_Db.IDCzech);
			Tag tag = _Db.CreateLayoutModule(core).GetTag("ShopSettingMail");
			tag.SetTagValue("Subject", "Vaše objednávka");
			tag.Save();
			UserText text = _Db.CreateLayoutModule(core).CreateUserText();
			text.UserTextIdentifier = "Greeting";
			text.CreateUserLanguageText().DefaultText = "Dobry den";
			text.Save();

			Hashtable cache = new Hashtable();
			// The shop manager is mocked: cache writes and reads go to the local table, and
			// PageCache returns an empty table.
			Mock<IBaseShopManager> shop = new Mock<IBaseShopManager>();
			shop.Setup(m => m.PageCache).Returns(new Hashtable());
			shop.Setup(m => m.SaveDataToCache(It.IsAny<int>(), It.IsAny<object>())).Callback<int, object>((key, data) => cache[key] = data);
			shop.Setup(m => m.LoadDataFromCache(It.IsAny<Type>(), It.IsAny<int>())).Returns<Type, int>((type, key) => cache[key]);
			LayoutModule module = new LayoutModule();
			// Initialize connects the module to the core's database, log and cache, and to the
			// mocked shop.
			Assert.True(module.Initialize(new InShopModuleInfrastructure(core.DBEngineMod, core.LogModule, core.Cache, core, null, shop.Object)));
			Assert.Contains(module.GetSupportedTags(), t => t.TagName == "GetText");

			// The Config tag with a Property returns that property's value. Tag and parameter
			// names match regardless of case, and without Property the tag itself is returned.
			Assert.Equal("Vaše objednávka", module.ProcessTag("Config", new InShopModuleParametersTable("&Config=ShopSettingMail&Property=Subject")));
			Assert.Equal(5, module.ProcessTag("config", new InShopModuleParametersTable("&config=ShopSettingMail&property=Count")));
			Assert.Equal("ShopSettingMail", ((Tag)module.ProcessTag("Config", new InShopModuleParametersTable("&Config=ShopSettingMail"))).Name);
			Assert.Equal("Dobry den", module.ProcessTag("GetText", new InShopModuleParametersTable("&TextID=Greeting")));
			// An unknown TextID falls back to the text parameter.
			Assert.Equal("Ahoj", module.ProcessTag("GetText", new InShopModuleParametersTable("&TextID=NoSuchText&text=Ahoj")));
			// These calls leave exactly two entries in the mocked cache.
			Assert.Equal(2, cache.Count);
		}
	}
}
