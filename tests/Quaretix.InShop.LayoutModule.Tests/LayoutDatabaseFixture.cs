using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Tests;
using Xunit;

namespace Quaretix.InShop.LayoutModule.Tests
{
	/// <summary>
	/// The shop database of the business-layer tests with a default profile in two languages (cs, en); business
	/// cores over it working in that profile.
	/// </summary>
	public class LayoutDatabaseFixture : ShopDatabaseFixture
	{
		public readonly int IDProfile, IDCzech, IDEnglish;

		public LayoutDatabaseFixture()
		{
			BusinessCore core = CreateCore();
			IDCzech = NewLanguage(core, "CS", true);
			IDEnglish = NewLanguage(core, "EN", false);
			Profile profile = new Profile(core);
			profile.Name = "Obchod";
			profile.IsDefault = true;
			profile.Save();
			IDProfile = profile.IDProfile;
		}

		private static int NewLanguage(BusinessCore core, string code, bool isDefault)
		{
			Language language = new Language(core);
			language.Name = code;
			language.Code = code;
			language.IsDefault = isDefault;
			language.Save();
			return language.IDLanguage;
		}

		/// <summary>A business core in the default profile and the given language.</summary>
		public BusinessCore CreateCore(int idLanguage)
		{
			BusinessCore core = CreateCore();
			core.ActiveProfile = new Profile(core, IDProfile);
			core.ActiveLanguage = core.GetLanguage(idLanguage);
			return core;
		}

		public LayoutModule CreateLayoutModule(BusinessCore core)
		{
			return new LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core);
		}
	}

	[CollectionDefinition("LayoutDatabase")]
	public class LayoutDatabaseCollection : ICollectionFixture<LayoutDatabaseFixture>
	{
	}
}
