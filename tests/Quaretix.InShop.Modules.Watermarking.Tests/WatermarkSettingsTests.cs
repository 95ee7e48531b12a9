/*
 * Tests how AllWatermarkingSettings persists in the WATERMARKING global settings section. Each
 * loaded result is checked twice, once loaded through a BusinessCore and once through its
 * DBEngineMod. The first test works on the shared ShopDatabase collection database and expects no
 * such section there at its start. The others each create a database of their own under a distinct
 * prefix, write subsection values by hand through GlobalSettSection and check how Load reads them.
 */
using System;
using System.Drawing;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Tests;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.Watermarking.Tests
{
	[Collection("ShopDatabase")]
	public class WatermarkSettingsTests
	{
		private readonly ShopDatabaseFixture _Db;

		public WatermarkSettingsTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>Every attribute read back equals the saved one (a named colour comes back as its ARGB value).</summary>
		private static void AssertSame(WatermarkSetting expected, WatermarkSetting actual)
		{
			// getChangedAttributes names each attribute whose values differ. Any non-colour
			// attribute fails the first assertion with both values in the message, and colours
			// must agree as ARGB.
			foreach (string name in actual.getChangedAttributes(expected))
			{
				Assert.True(expected.GetAttribute(name) is Color, name + " differs: " + expected.GetAttribute(name) + " | " + actual.GetAttribute(name));
				Assert.Equal(((Color)expected.GetAttribute(name)).ToArgb(), ((Color)actual.GetAttribute(name)).ToArgb());
			}
		}

		[Fact]
		public void SettingsOfEachSizeRoundTripThroughTheWatermarkingSection()
		{
			BusinessCore core = _Db.CreateCore();
			// Loading with no saved section leaves IsLoaded false and the defaults in place:
			// picture watermark off, small picture width 150.
			AllWatermarkingSettings none = new AllWatermarkingSettings();
			none.Load(core);
			Assert.False(none.IsLoaded);
			Assert.False(none.PictureSetting.Enabled);
			Assert.Equal(150, none.SmallPictureWidth);

			AllWatermarkingSettings settings = new AllWatermarkingSettings();
			settings.PictureSetting.Enabled = true;
			settings.PictureSetting.UseText = true;
			settings.PictureSetting.Text = "obchod.cz";
			// Half-transparent red, so the alpha channel takes part in the round trip.
			settings.PictureSetting.TextColor = Color.FromArgb(128, 255, 0, 0);
			settings.PictureSetting.TextPosition = PositionEnum.rightbottom;
			settings.PictureSetting.ShadowColor = Color.FromArgb(255, 16, 32, 48);
			settings.PictureSetting.DropShadowStrength = ShadowStrength.strong;
			settings.ThumbSetting.Enabled = false;
			settings.ThumbSetting.TextSize = 7.5f;
			settings.ThumbSetting.Text = "náhled";
			settings.SmallSetting.Enabled = true;
			settings.SmallSetting.Text = "malý";
			settings.SmallPictureWidth = 120;
			settings.UseSmallSetting = false;
			settings.Save(core, true);
			Assert.True(settings.Enabled);

			// A fresh core and the engine of the saving core read the same section, and both must
			// match what was saved.
			AllWatermarkingSettings stored = new AllWatermarkingSettings();
			stored.Load(_Db.CreateCore());
			AllWatermarkingSettings read = new AllWatermarkingSettings();
			read.Load(core.DBEngineMod);
			foreach (AllWatermarkingSettings loaded in new[] { stored, read })
			{
				Assert.True(loaded.IsLoaded);
				Assert.True(loaded.Enabled);
				Assert.Equal(120, loaded.SmallPictureWidth);
				Assert.False(loaded.UseSmallSetting);
				AssertSame(settings.PictureSetting, loaded.PictureSetting);
				AssertSame(settings.ThumbSetting, loaded.ThumbSetting);
				AssertSame(settings.SmallSetting, loaded.SmallSetting);
			}
			// Loading through the engine fills ChangedOn.
			Assert.True(read.ChangedOn > DateTime.MinValue);

			// a second save writes over the same section
			stored.PictureSetting.Text = "jiny.cz";
			// Saving a copy that was loaded updates the existing section. Afterwards the new text
			// reads back and only one WATERMARKING row exists.
			stored.Save(core, false);
			AllWatermarkingSettings again = new AllWatermarkingSettings();
			again.Load(core.DBEngineMod);
			Assert.Equal("jiny.cz", again.PictureSetting.Text);
			Assert.Equal(1, Convert.ToInt32(core.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text, "SELECT COUNT(*) FROM GlobalSettSection WHERE strSectionCode = 'WATERMARKING'")));
		}

		[Fact]
		public void ColourTextsOfTheSectionAreReadAsTheirColours()
		{
			// colours written by hand into the section: short hex, percentages, spaces after the commas
			string connection = ShopTestDatabase.Create("WatermarkColours_");
			BusinessCore core = _Db.CreateCore(connection);
			// Saving the defaults creates the section with its FULL subsection, whose colour
			// values are then overwritten with raw texts.
			new AllWatermarkingSettings().Save(core, false);
			GlobalSettSection section = core.GetGlobalSettSection("WATERMARKING");
			section.PrepareForUpdate();
			GlobalSettSubSection full = section.FindSubSection("FULL");
			full.SettGlobalValue("TextColor", "#f00");
			full.SettGlobalValue("ShadowColor", "rgb(100%,0%,0%)");
			// Expected results: #f00 and rgb(100%,0%,0%) both read as opaque red, and the rgba
			// alpha 0.5 becomes 128, half of 255 rounded.
			full.SettGlobalValue("TextOutlineColor", "rgba(255, 0, 0, 0.5)");
			section.Save();

			AllWatermarkingSettings stored = new AllWatermarkingSettings();
			stored.Load(_Db.CreateCore(connection));
			AllWatermarkingSettings read = new AllWatermarkingSettings();
			read.Load(core.DBEngineMod);
			foreach (AllWatermarkingSettings loaded in new[] { stored, read })
			{
				Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), loaded.PictureSetting.TextColor.ToArgb());
				Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), loaded.PictureSetting.ShadowColor.ToArgb());
				Assert.Equal(Color.FromArgb(128, 255, 0, 0).ToArgb(), loaded.PictureSetting.TextOutlineColor.ToArgb());
			}
		}

		[Fact]
		public void MiddlePictureValuesOfTheSectionLoadIntoTheMiddleSettingAndLeaveTheThumbnails()
		{
			string connection = ShopTestDatabase.Create("WatermarkMiddle_");
			BusinessCore core = _Db.CreateCore(connection);
			AllWatermarkingSettings settings = new AllWatermarkingSettings();
			settings.ThumbSetting.Text = "náhled";
			settings.Save(core, false);
			GlobalSettSection section = core.GetGlobalSettSection("WATERMARKING");
			section.PrepareForUpdate();
			// Only the middle-picture subsection gets a text, so the thumbnail text saved earlier
			// must stay unchanged.
			section.FindSubSection("MIDDLEPICTURE").SettGlobalValue("Text", "střední");
			section.Save();

			AllWatermarkingSettings stored = new AllWatermarkingSettings();
			stored.Load(_Db.CreateCore(connection));
			AllWatermarkingSettings read = new AllWatermarkingSettings();
			read.Load(core.DBEngineMod);
			foreach (AllWatermarkingSettings loaded in new[] { stored, read })
			{
				Assert.Equal("náhled", loaded.ThumbSetting.Text);
				Assert.Equal("střední", loaded.MiddlePictureSetting.Text);
			}
		}

		[Fact]
		public void SmallSettingOfASectionWithoutItsOwnValuesFollowsTheThumbnails()
		{
			string connection = ShopTestDatabase.Create("WatermarkSmall_");
			BusinessCore core = _Db.CreateCore(connection);
			GlobalSettSection section = core.CreateGlobalSettSection();
			section.SectionCode = "WATERMARKING";
			section.PrepareForUpdate();
			// The hand-built section has a THUMB subsection only, with no values for the small
			// picture.
			GlobalSettSubSection thumb = section.AddNewSubSection();
			thumb.SubSectionCode = "THUMB";
			thumb.SettGlobalValue("Text", "náhled", true);
			section.Save();

			AllWatermarkingSettings loaded = new AllWatermarkingSettings();
			loaded.Load(_Db.CreateCore(connection));
			// With no small-picture values of its own, SmallSetting takes the thumbnail text.
			Assert.Equal("náhled", loaded.SmallSetting.Text);
		}
	}
}
