/*
 * Drives the Designer's URL-reference controls and the home page slider inside shown forms, over
 * the shop database from ShopDatabaseFixture. Each test then reloads through a fresh BusinessCore
 * to check what was stored. Helpers build an infrastructure on the database's first language,
 * create profiles, read private control fields by reflection, answer a modal dialog from a timer,
 * and make temporary folders. Stored file contents are read back through SQLFileSystem at the
 * business-object-dependent level, under an identity derived from the reference and the file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Tests;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.UrlReferences.Tests
{
	/// <summary>
	/// The URL-reference controls over the shop database on the SQL Server stand-in, on a saved shop profile, with a
	/// Designer infrastructure in the profile's language.
	/// </summary>
	[Collection("ShopDatabase")]
	public class UrlReferenceTests
	{
		/// <summary>
		/// The fixture shared by the "ShopDatabase" collection; it creates the cores the tests use.
		/// </summary>
		private readonly ShopDatabaseFixture _Db;

		public UrlReferenceTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>
		/// The active language is the database's first one, or null when there is none; NewProfile
		/// creates one first, so the tests always have a language.
		/// </summary>
		private static DesignerInfrastructure Infrastructure(BusinessCore core)
		{
			DesignerPaths paths = new DesignerPaths();
			// The log and temp folders are the same directory.
			paths.Log = paths.Temp = Path.Combine(Path.GetTempPath(), "DesignerUrlReferencesTest");
			Directory.CreateDirectory(paths.Log);
			SQLConfig sqlConfig = new SQLConfig(core.DBEngineMod);
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(core.DBEngineMod, core.LogModule, core.Cache, null, core,
				new LanguageManager(), paths, null, null, sqlConfig, null, null);
			LanguageCollection languages = core.GetLanguages();
			infrastructure.ActiveLanguage = languages.Count > 0 ? languages[0] : null;
			return infrastructure;
		}

		private Profile NewProfile(BusinessCore core)
		{
			// The language is created only when none exists, so the shared database keeps one
			// language however many tests run.
			if (core.GetLanguages().Count == 0)
			{
				Language language = new Language(core);
				language.Name = "Čeština";
				language.Code = "CS";
				language.IsDefault = true;
				language.Save();
			}
			Profile profile = new Profile(core);
			// A random suffix keeps profile names apart in the shared database.
			profile.Name = "Obchod " + Guid.NewGuid().ToString("N").Substring(0, 6);
			profile.Save();
			return profile;
		}

		/// <summary>
		/// Reads a private instance field by its exact name. If a field is renamed, GetField
		/// returns null and this call throws.
		/// </summary>
		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		/// <summary>
		/// Runs act on the dialog of type T once the modal loop shows it.
		/// </summary>
		private static void WhenShown<T>(Action<T> act) where T : Form
		{
			// Polls every 50 ms, because the dialog opens inside a modal call that does not return
			// until the dialog closes.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dialog == null)
					return;
				// Stopped and disposed before act, so a tick during act's own message processing
				// cannot run it twice.
				timer.Stop();
				timer.Dispose();
				act(dialog);
			};
			timer.Start();
		}

		private static string TempDir()
		{
			// Unique folder per call, so file names from different tests never collide.
			string dir = Path.Combine(Path.GetTempPath(), "UrlReferencesTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// The slider of the home page (the profile's home page settings open it) on a shop made by the setup's
		/// installer: it finds its tag "Slider" with the texts of its slides among the start data and saves the slider
		/// switched on.
		/// </summary>
		[Fact]
		public void TheSliderOpensAndSavesOnAShopMadeByTheInstaller()
		{
			// A separate database built by the installer, so the slider loads the installer's
			// start data instead of the fixture's data.
			string connection = InstalledShop.Create("SliderInstalledShop_");
			BusinessCore core = _Db.CreateCore(connection);
			Quaretix.InShop.LayoutModule.LayoutModule layout = new Quaretix.InShop.LayoutModule.LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core);
			// The slider works on the active profile, which must be the default one made by the
			// installer.
			core.ActiveProfile = layout.GetProfiles().Cast<Profile>().Single(p => p.IsDefault);
			using (Form form = new Form())
			{
				Slider slider = new Slider { Dock = DockStyle.Fill };
				form.Controls.Add(slider);
				form.Show();
				slider.LoadSettings(Infrastructure(core), layout);
				CheckBox enabled = Field<CheckBox>(slider, "chbSliderEnabled");
				enabled.Checked = true;
				// WriteValue pushes the checkbox state into its bound source at once, before
				// SaveSlider stores it.
				enabled.DataBindings["Checked"].WriteValue();
				slider.SaveSlider();
			}

			// A new core over the same connection rereads the profile, so the flag comes from the
			// database.
			BusinessCore reloaded = _Db.CreateCore(connection);
			layout = new Quaretix.InShop.LayoutModule.LayoutModule(reloaded.DBEngineMod, reloaded.LogModule, reloaded.Cache, reloaded);
			reloaded.ActiveProfile = layout.GetProfiles().Cast<Profile>().Single(p => p.IsDefault);
			Assert.Equal(true, layout.GetTagGroups("MainPageUI").Tags.FindTag("Slider").GetTagValue("Enabled"));
		}

		[Fact]
		public void ReferenceAddedThroughTheDialogIsSavedWithItsFile()
		{
			BusinessCore core = _Db.CreateCore();
			Profile profile = NewProfile(core);
			DesignerInfrastructure infrastructure = Infrastructure(core);
			string file = Path.Combine(TempDir(), "manual.pdf");
			// The content is compared byte for byte after the reload.
			File.WriteAllBytes(file, Encoding.ASCII.GetBytes("%PDF-1.4 manual"));

			using (Form form = new Form())
			{
				OtherUrlReferences control = new OtherUrlReferences(infrastructure, profile);
				control.Dock = DockStyle.Fill;
				form.Controls.Add(control);
				form.Show();
				// DataChanged is counted only after UpdateData, so the single expected change is
				// the added reference.
				control.UpdateData();
				int changes = 0;
				control.DataChanged += (sender, e) => changes++;

				// Registered before the click, because PerformClick does not return until the
				// dialog closes.
				WhenShown<UrlReferenceSelect>(dialog =>
				{
					Field<AVLabeledEdit>(dialog, "txLocalFile").Text = file;
					Field<Button>(dialog, "btnOk").PerformClick();
				});
				Field<ToolStripButton>(control, "tsAdd").PerformClick();

				Assert.Equal(1, changes);
				// The profile's ISObject is saved first, and its IDISObject is then passed to
				// control.Save.
				profile.ISObject.Save();
				control.Save(profile.PrimaryKey, profile.ISObject.IDISObject);
			}

			BusinessCore reloaded = _Db.CreateCore();
			Profile stored = new Profile(reloaded, profile.PrimaryKey);
			Assert.Equal(1, stored.OtherUrlReferences.Count);
			URLReference reference = stored.OtherUrlReferences[0];
			// The description is the file name without its extension, and the address is the bare
			// file name, not the full path.
			Assert.Equal("manual", reference.Description);
			Assert.Equal("manual.pdf", reference.URLAddress);
			Assert.Equal((short)URLReferenceTypes.LocalSolution, reference.ReferenceType);

			SQLFileSystem files = new SQLFileSystem(reloaded.DBEngineMod);
			// The control keyed the stored file by the invariant hash of the reference Guid joined
			// to the file name; this identity must match it to find the file.
			int identity = (reference.Guid + "manual.pdf").GetHashCodeInvariant();
			files.LoadFilesFromLevel(SQLLevels.BusinessObjectDependent, identity);
			SQLFile stored_file = files.GetFileBySubLevel(identity);
			Assert.NotNull(stored_file);
			using (MemoryStream data = new MemoryStream())
			{
				stored_file.WriteDataToStream(data);
				Assert.Equal("%PDF-1.4 manual", Encoding.ASCII.GetString(data.ToArray()));
			}
		}

		[Fact]
		public void DialogAcceptsAReferenceOnlyWithADescriptionAndAnAddress()
		{
			BusinessCore core = _Db.CreateCore();
			NewProfile(core);
			using (UrlReferenceSelect dialog = new UrlReferenceSelect())
			{
				dialog.Infrastructure = Infrastructure(core);
				dialog.UpdateGui();
				Button ok = Field<Button>(dialog, "btnOk");
				// With the remote choice, OK needs both a name and a non-blank address; an address
				// of only spaces keeps it disabled.
				Field<RadioButton>(dialog, "rbRemote").Checked = true;
				Field<AVLabeledEdit>(dialog, "txName").Text = "Výrobce";
				Field<AVLabeledEdit>(dialog, "txRemoteUrl").Text = "   ";
				Assert.False(ok.Enabled);
				Field<AVLabeledEdit>(dialog, "txRemoteUrl").Text = "http://www.example.com/";
				Assert.True(ok.Enabled);
				Field<AVLabeledEdit>(dialog, "txName").Text = string.Empty;
				Assert.False(ok.Enabled);
				// The remote choice was made above, so the reference is not local.
				Assert.False(dialog.IsLocal);
			}
		}

		[Fact]
		public void HomePageLoadedFromAnHtmlFileIsStoredWithItsFiles()
		{
			BusinessCore core = _Db.CreateCore();
			Profile profile = NewProfile(core);
			DesignerInfrastructure infrastructure = Infrastructure(core);
			string dir = TempDir();
			Directory.CreateDirectory(Path.Combine(dir, "css"));
			Directory.CreateDirectory(Path.Combine(dir, "img"));
			File.WriteAllText(Path.Combine(dir, "css", "site.css"), "h1 { color: navy; }");
			// Only the presence of this file is checked, not what it contains.
			File.WriteAllBytes(Path.Combine(dir, "img", "logo.png"), new byte[] { 137, 80, 78, 71 });
			string page = Path.Combine(dir, "home.html");
			// The page links a stylesheet and an image by relative path, and also holds an inline
			// style block, a title and an external link.
			File.WriteAllText(page, "<html><head><title>Vítejte</title><link rel=\"stylesheet\" href=\"css/site.css\" type=\"text/css\">"
				+ "<style>p { margin: 0 }</style></head><body><h1>Vítejte</h1><img src=\"img/logo.png\" alt=\"logo\">"
				+ "<a href=\"http://www.example.com/\">web</a></body></html>", Encoding.UTF8);

			using (Form form = new Form())
			{
				// Created without an object, so the language and the profile are set afterwards,
				// before the page is loaded.
				UrlReferenceControl control = new UrlReferenceControl(infrastructure, null);
				form.Controls.Add(control);
				form.Show();
				control.ActiveLanguage = infrastructure.ActiveLanguage;
				control.ISObjectBase = profile;
				Field<RadioButton>(control, "rbCustomPage").Checked = true;
				// The page and the files it references are read here and stored by SaveData.
				control.LoadPage(page);
				control.SaveData();
			}

			BusinessCore reloaded = _Db.CreateCore();
			Profile stored = new Profile(reloaded, profile.PrimaryKey);
			using (Form form = new Form())
			{
				UrlReferenceControl control = new UrlReferenceControl(Infrastructure(reloaded), stored);
				form.Controls.Add(control);
				form.Show();
				Assert.True(Field<RadioButton>(control, "rbCustomPage").Checked);
				ListView files = Field<ListView>(control, "lvFiles");
				string[] names = files.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
				// Four files: the page first, site.css, logo.png, and one more .css file whose
				// name is not fixed.
				Assert.Equal(4, names.Length);
				Assert.Equal("home.html", names[0]);
				Assert.Contains("site.css", names);
				Assert.Contains("logo.png", names);
				Assert.Single(names, n => n.EndsWith(".css") && n != "site.css");
				// No file in the list shows "?" in its second column.
				Assert.DoesNotContain(files.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "?");
			}

			URLReference reference = stored.ISObject.UrlReferences.FindFirstUrlReference(URLReference.EnumUrlReferenceType.Daily);
			SQLFileSystem sqlFiles = new SQLFileSystem(reloaded.DBEngineMod);
			// Uses the control's own identity function, so the lookup matches how the page was
			// stored.
			int identity = UrlReferenceControl.CreateItemIndentityForLangInDep(reference, "home.html");
			sqlFiles.LoadFilesFromLevel(SQLLevels.BusinessObjectDependent, identity);
			string source;
			using (MemoryStream data = new MemoryStream())
			{
				sqlFiles.GetFileBySubLevel(identity).WriteDataToStream(data);
				// A leading byte order mark is trimmed before the text is compared.
				source = Encoding.UTF8.GetString(data.ToArray()).TrimStart('\uFEFF');
			}
			// Relative links are expected to be rewritten under this per-object folder.
			string dest = "Files/" + stored.ISObject.IDISObject;
			// The stored page starts with the shop's head tag and loses its title, while its body
			// and external link are kept.
			Assert.StartsWith("<shop:Head runat=server>", source);
			Assert.Contains("<link href=\"" + dest + "/site.css\" rel=\"stylesheet\" type=\"text/css\"/>", source);
			Assert.Contains("<img src=\"" + dest + "/logo.png\" alt=\"logo\">", source);
			Assert.Contains("<h1>Vítejte</h1>", source);
			Assert.Contains("<a href=\"http://www.example.com/\">web</a>", source);
			Assert.DoesNotContain("<title>", source);
		}
	}
}
