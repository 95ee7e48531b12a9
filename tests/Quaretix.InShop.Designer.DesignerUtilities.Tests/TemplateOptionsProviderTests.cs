/*
 * Checks how TemplateOptionsProvider, loaded from an XML options file, decides which images,
 * schemas, tag groups, tags and tag properties to show for the template sets in use. The first
 * test writes the Options XML to a temp file and builds a tag group, a tag and a property through
 * a LayoutModule over a fixture BusinessCore. It then checks visibility for a built-in "Classic"
 * set and a built-in "modern" set. The second test shows that without an options file Load returns
 * false and everything stays visible.
 */
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Tests;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.DesignerUtilities.Tests
{
	[Collection("ShopDatabase")]
	public class TemplateOptionsProviderTests
	{
		/// <summary>
		/// Each entry lists the template sets it applies to, separated by a comma or a semicolon.
		/// POSSIBLEVALUES narrows a property's values for one template only. Entries that are not
		/// listed at all are shown everywhere.
		/// </summary>
		private const string Options =
			"<TEMPLATE-OPTIONS>" +
			"<IMAGES><IMAGE name=\"slider1\" templates=\"Modern\" /></IMAGES>" +
			"<SCHEMAS><SCHEMA name=\"Blue\" templates=\"Classic, Modern\" /></SCHEMAS>" +
			"<TAGPROPERTIES><GROUP name=\"Catalogue\">" +
			"<TAG name=\"LevelStartPage\" templates=\"Modern\">" +
			"<PROPERTY name=\"Columns\" templates=\"Classic;Modern\">" +
			"<POSSIBLEVALUES template=\"Modern\">2;3;4</POSSIBLEVALUES>" +
			"</PROPERTY></TAG></GROUP></TAGPROPERTIES>" +
			"</TEMPLATE-OPTIONS>";

		private readonly ShopDatabaseFixture _Db;

		public TemplateOptionsProviderTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>
		/// BuiltIn is set through ISObject; the slider check treats sets that are not built in
		/// differently.
		/// </summary>
		private static TemplateSet NewTemplateSet(BusinessCore core, string name, bool builtIn)
		{
			TemplateSet templateSet = new TemplateSet(core);
			templateSet.Name = name;
			templateSet.ISObject.BuiltIn = builtIn;
			return templateSet;
		}

		[Fact]
		public void OptionsOfTheTemplateSetsInUseDecideWhatIsShown()
		{
			BusinessCore core = _Db.CreateCore();
			LayoutModule.LayoutModule layout = new LayoutModule.LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core);
			TagGroups group = layout.CreateTagGroup();
			group.Name = "Catalogue";
			Tag tag = group.CreateTag();
			tag.Name = "LevelStartPage";
			TagProperties columns = new TagProperties(core);
			columns.Name = "Columns";

			string file = Path.Combine(Path.GetTempPath(), "TemplateOptions_" + System.Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(file, Options);
			try
			{
				TemplateOptionsProvider provider = new TemplateOptionsProvider();
				Assert.True(provider.Load(file));
				List<TemplateSet> classic = new List<TemplateSet> { NewTemplateSet(core, "Classic", true) };
				// The set name "modern" is lower case while the XML says "Modern", so template
				// names must match without regard to case.
				List<TemplateSet> modern = new List<TemplateSet> { NewTemplateSet(core, "modern", true) };

				// slider1 is listed for Modern only, so it is hidden for Classic; "logo" has no
				// entry and is shown.
				Assert.False(provider.getIsImageVisible("slider1", classic));
				Assert.True(provider.getIsImageVisible("slider1", modern));
				Assert.True(provider.getIsImageVisible("logo", classic));
				// Blue lists "Classic, Modern", and "modern" still matches despite the space after
				// the comma; "Other" does not.
				Assert.True(provider.getIsSchemaVisible("Blue", "modern"));
				Assert.False(provider.getIsSchemaVisible("Blue", "Other"));
				// LevelStartPage is listed for Modern only, so it is hidden under Classic; its
				// group Catalogue has no templates attribute and stays visible.
				Assert.False(provider.getIsTagVisible(tag, classic));
				Assert.True(provider.getIsTagGroupVisible(group, classic));

				string possibleValues;
				// Columns is visible for both sets, but possible values exist only for Modern; for
				// Classic the out value is null.
				Assert.True(provider.getIsTagPropertyVisible(tag, columns, modern, out possibleValues));
				Assert.Equal("2;3;4", possibleValues);
				Assert.True(provider.getIsTagPropertyVisible(tag, columns, classic, out possibleValues));
				Assert.Null(possibleValues);

				// the slider shows with its image in a used set, or whenever a set of the user's own is in use
				Assert.False(provider.getIsSliderVisible(classic));
				Assert.True(provider.getIsSliderVisible(modern));
				Assert.True(provider.getIsSliderVisible(new List<TemplateSet> { NewTemplateSet(core, "Mine", false) }));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void WithoutAnOptionsFileEverythingIsShown()
		{
			BusinessCore core = _Db.CreateCore();
			TemplateOptionsProvider provider = new TemplateOptionsProvider();
			// Load returns false for a missing file, and the provider then hides nothing.
			Assert.False(provider.Load(Path.Combine(Path.GetTempPath(), "NoSuchTemplateOptions.xml")));
			List<TemplateSet> classic = new List<TemplateSet> { NewTemplateSet(core, "Classic", true) };
			Assert.True(provider.getIsImageVisible("slider1", classic));
			Assert.True(provider.getIsSchemaVisible("Blue", "Classic"));
		}
	}
}
