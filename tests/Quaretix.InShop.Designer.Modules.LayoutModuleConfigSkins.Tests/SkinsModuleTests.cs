using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Misc.General;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Tests
{
	/// <summary>
	/// The skin module (051) opened in the Designer through its tree item "Vzhled prodejny" (ModuleManager.ShowModule),
	/// over a shop with a factory skin on a built-in colour schema whose stylesheet (with its element tree in the
	/// config comment) lies in the SQL file system.
	/// </summary>
	[Collection("Designer")]
	public class SkinsModuleTests
	{
		private static readonly Guid SkinsModuleId = new Guid("{4DA283AF-F7F1-4445-868B-40DFC243E9EF}");
		private const string OriginalCss = "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css><levels><level name=\"Header\" description=\"Header\"><elements>"
			+ "<element name=\"Background\" description=\"Header background\" stylename=\".header\" elementname=\"background-color\" defaultvalue=\"#ffffff\" mode=\"1\" />"
			+ "<element name=\"Font\" description=\"Header font\" stylename=\".header\" elementname=\"font-family\" defaultvalue=\"Arial\" mode=\"1\" />"
			+ "<element name=\"Border\" description=\"Header border\" stylename=\".header\" elementname=\"border\" defaultvalue=\"1px solid #000000\" mode=\"1\" />"
			+ "<element name=\"Shift\" description=\"Header shift\" stylename=\".header\" elementname=\"transform\" mode=\"1\" />"
			+ "</elements></level></levels></css>*/\nbody { color: #000000; }\n.header { background-color: #ffffff; font-family: Arial; border: 1.5px solid #000000; transform: translate(10px,10px); }\n";

		private readonly DesignerFixture designer;
		private static bool shopPrepared;
		private static Form host;

		public SkinsModuleTests(DesignerFixture designer)
		{
			this.designer = designer;
			// frmMain takes the Designer's bin folder from its config (Shop.Directories/Bin)
			if (designer.Infrastructure.DesignerPaths.Bin == null)
				designer.Infrastructure.DesignerPaths.Bin = DesignerFixture.Bin;
			if (!shopPrepared)
			{
				prepareShop();
				shopPrepared = true;
			}
		}

		private DBEngineAccess Db
		{
			get { return new DBEngineAccess(designer.Infrastructure); }
		}

		/// <summary>
		/// A profile, a template set, the built-in schema "base" with one layout and its stylesheet base/layout.css,
		/// and the factory skin "Factory" used by default in the profile.
		/// </summary>
		private void prepareShop()
		{
			DBEngineAccess db = Db;
			int profileObject = db.Insert("INSERT INTO ISObject (strTextID, strUniqueID) VALUES ('Default', 'DEFAULT')");
			int profile = db.Insert("INSERT INTO LAY_Profile (intIDISObject, strName, bitIsDefault) VALUES (" + profileObject + ", 'Default', 1)");
			int templateObject = db.Insert("INSERT INTO ISObject (strTextID, bitBuiltIn) VALUES ('Default', 1)");
			int templateSet = db.Insert("INSERT INTO TemplateSet (intIDISObject, strName, strDirectory) VALUES (" + templateObject + ", 'Default', 'Default')");
			int schemaObject = db.Insert("INSERT INTO ISObject (strTextID, bitBuiltIn) VALUES ('base', 1)");
			int schema = db.Insert("INSERT INTO [Schema] (intIDISObject, strName, strDirectory, strLayoutIdentifiers, strPossibleSchemata, intSelectedLayout) VALUES ("
				+ schemaObject + ", 'base', 'base', '0', 'layout.css', 0)");
			db.Insert("INSERT INTO SchemaForTemplateSet (intIDTemplateSet, intIDSchema) VALUES (" + templateSet + ", " + schema + ")");
			int greenObject = db.Insert("INSERT INTO ISObject (strTextID, bitBuiltIn) VALUES ('green', 1)");
			int green = db.Insert("INSERT INTO [Schema] (intIDISObject, strName, strDirectory, strLayoutIdentifiers, strPossibleSchemata, intSelectedLayout) VALUES ("
				+ greenObject + ", 'green', 'green', '0', 'layout.css', 0)");
			db.Insert("INSERT INTO SchemaForTemplateSet (intIDTemplateSet, intIDSchema) VALUES (" + templateSet + ", " + green + ")");
			int skinObject = db.Insert("INSERT INTO ISObject (strTextID, strUniqueID, bitBuiltIn) VALUES ('Factory', 'FACTORY', 1)");
			int skin = db.Insert("INSERT INTO Skin (intIDISObject, strName, intIDTemplateSet, intIDDefaultTemplateSet, intIDSchema, intIDDefaultSchema) VALUES ("
				+ skinObject + ", 'Factory', " + templateSet + ", " + templateSet + ", " + schema + ", " + schema + ")");
			db.Insert("INSERT INTO SkinUsageCondition (intIDSkin, intIDProfile, bitIsDefault) VALUES (" + skin + ", " + profile + ", 1)");

			SQLFileSystem files = new SQLFileSystem(designer.Infrastructure.DbEngine);
			foreach (string path in new string[] { "base/layout.css", "green/layout.css" })
			{
				SQLFile file = files.CreateFile(SQLLevels.LevelDirectory, path.GetHashCodeInvariant());
				file.OriginalFileName = "layout";
				file.OriginalExtension = ".css";
				file.AssignDataFromArray(Encoding.UTF8.GetBytes(OriginalCss));
			}
			files.ApplyChanges();
		}

		/// <summary>
		/// Text of the stylesheet file "directory/file" in the SQL file system, null when there is none.
		/// </summary>
		private string cssFile(string path)
		{
			SQLFileSystem files = new SQLFileSystem(designer.Infrastructure.DbEngine);
			files.LoadFilesFromLevel(SQLLevels.LevelDirectory, path.GetHashCodeInvariant());
			if (files.Files.Count == 0) return null;
			return Encoding.UTF8.GetString(files.Files[0].Data);
		}

		/// <summary>
		/// Clicks the module's tree item as the agenda tree does and returns the module's control, shown in a form.
		/// </summary>
		private ModuleControl openModule()
		{
			TreeItemInfo item = designer.Manager.TreeItems.Items.Single(i => i.ModuleID == SkinsModuleId);
			Assert.Equal(600100100, item.ItemID);
			if (host == null)
			{
				// the main window as frmMain lays it out: toolbars around, the modules' client area in the middle
				host = new Form { Width = 1100, Height = 800 };
				ToolStripContainer container = new ToolStripContainer { Dock = DockStyle.Fill };
				host.Controls.Add(container);
				designer.Manager.ToolStripContainer = container;
				designer.Manager.OnClientAreaNeeded += (object sender, DesignerModuleLayoutType layout, ref ScrollableControl clientArea) => clientArea = container.ContentPanel;
				host.Show();
			}
			designer.Manager.ShowModule(SkinsModuleId, item);
			// ModuleManager shows its current module again without creating it: after a test closed it, it is
			// created as ShowModule creates it
			if (designer.Manager.GetModuleInfo(SkinsModuleId).ModuleInstance == null)
				designer.Manager.CreateModuleInstance(SkinsModuleId, true);
			ModuleControl control = (ModuleControl)designer.Manager.GetModuleInfo(SkinsModuleId).ModuleInstance.ClientInstance;
			if (control.Parent == null) designer.Manager.ToolStripContainer.ContentPanel.Controls.Add(control);
			pump();
			return control;
		}

		/// <summary>
		/// Closes the module; unsaved changes are not saved (the module's question answered No).
		/// </summary>
		private void closeModule()
		{
			Timer answering = answer(DialogResult.No);
			designer.Manager.DisposeModuleInstance(SkinsModuleId);
			answering.Dispose();
		}

		/// <summary>
		/// Answers the next question dialog with the button of the given result.
		/// </summary>
		private static Timer answer(DialogResult result)
		{
			return whenShown(f => buttons(f).Any(b => b.DialogResult == result), f => buttons(f).First(b => b.DialogResult == result).PerformClick());
		}

		private static System.Collections.Generic.IEnumerable<Button> buttons(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button) yield return (Button)control;
				foreach (Button button in buttons(control)) yield return button;
			}
		}

		private static void pump()
		{
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Acts on the first visible dialog the predicate accepts, from a timer ticking in the dialog's message loop.
		/// </summary>
		private static Timer whenShown(Func<Form, bool> which, Action<Form> action)
		{
			Timer timer = new Timer { Interval = 50 };
			DateTime deadline = DateTime.Now.AddSeconds(20);
			timer.Tick += (sender, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && which(f));
				if (form == null && DateTime.Now < deadline) return;
				timer.Dispose();
				if (form != null) action(form);
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// Answers the next name queries one after another with the texts, null for Cancel.
		/// </summary>
		private static Timer answerInputQueries(params string[] texts)
		{
			Timer timer = new Timer { Interval = 50 };
			DateTime deadline = DateTime.Now.AddSeconds(20);
			int next = 0;
			Form answered = null;
			timer.Tick += (sender, e) =>
			{
				InputQueryForm query = Application.OpenForms.OfType<InputQueryForm>().FirstOrDefault(f => f.Visible && f != answered);
				if (query == null)
				{
					if (DateTime.Now > deadline) timer.Dispose();
					return;
				}
				answered = query;
				string text = texts[next++];
				if (text == null) query.ButtonCancel.PerformClick();
				else
				{
					query.LabeledEdit.Text = text;
					query.ButtonOK.PerformClick();
				}
				if (next == texts.Length) timer.Dispose();
			};
			timer.Start();
			return timer;
		}

		private static void answerInputQuery(string text)
		{
			whenShown(f => f is InputQueryForm, f =>
			{
				InputQueryForm query = (InputQueryForm)f;
				query.LabeledEdit.Text = text;
				query.ButtonOK.PerformClick();
			});
		}

		/// <summary>
		/// A control of the module's designer code (also one on a tab page the module took out).
		/// </summary>
		private static T field<T>(ModuleControl module, string name)
		{
			return (T)typeof(ModuleControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(module);
		}

		[Fact]
		public void ColourOfAnElementChangedInACopyOfTheSchemaIsSavedInTheCopysStylesheet()
		{
			ModuleControl module = openModule();
			try
			{
				ListBox skins = field<ListBox>(module, "lbSkins");
				Assert.Equal("Factory", ((Quaretix.InShop.LayoutModule.Skin)skins.SelectedItem).Name);
				ComboBox schemata = field<ComboBox>(module, "cbSchemata");
				Assert.Equal("base", ((Quaretix.InShop.LayoutModule.Schema)schemata.SelectedItem).Name);
				Assert.False(module.CanEditActualSchema());

				// the built-in schema is copied under a name asked for
				answerInputQuery("Modrá verze");
				field<Button>(module, "tsCloneSchema").PerformClick();
				pump();
				Quaretix.InShop.LayoutModule.Schema copy = (Quaretix.InShop.LayoutModule.Schema)schemata.SelectedItem;
				Assert.Equal("Modra_Verze", copy.Directory);
				Assert.Equal("base", copy.OriginalSchema.Name);
				Assert.True(module.CanEditActualSchema());

				// the element of the tree gets its colour editor, which saves the new value through the parser
				TreeView levels = field<TreeView>(module, "tvLevels");
				TreeNode background = levels.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Background");
				levels.SelectedNode = background;
				pump();
				BackgroundColor editor = (BackgroundColor)field<Panel>(module, "pnlElementSettingsClientArea").Controls.OfType<BackgroundColor>().Single(c => c.Visible);
				editor.Value = "#ff0000";
				editor.SaveData();
				Assert.Equal("#f00", module.Parser.GetElementData(".header", "background-color"));

				// the font element gets the font-family editor, whose "add font" opens the web-font wizard
				levels.SelectedNode = levels.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Font");
				pump();
				FontFamilySelect fonts = field<Panel>(module, "pnlElementSettingsClientArea").Controls.OfType<FontFamilySelect>().Single(c => c.Visible);
				NewWebfontFamilyForm wizard = null;
				whenShown(f => f is NewWebfontFamilyForm, f => { wizard = (NewWebfontFamilyForm)f; f.DialogResult = DialogResult.Cancel; });
				((Button)typeof(FontFamilySelect).GetField("btnAddFont", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fonts)).PerformClick();
				Assert.NotNull(wizard);

				ToolStripButton save = field<ToolStripButton>(module, "btnSave");
				Assert.True(save.Enabled);
				save.PerformClick();
				Assert.False(save.Enabled);

				string css = cssFile("Modra_Verze/layout.css");
				Assert.NotNull(css);
				Assert.Contains(".header", css);
				Assert.Contains("background-color: #f00", css);
				// the original stylesheet of the built-in schema stays as it was
				Assert.Equal(OriginalCss, cssFile("base/layout.css"));
			}
			finally
			{
				closeModule();
			}
		}

		[Fact]
		public void ABorderWidthWithDecimalsIsSavedAsItStoodUnderTheCzechCulture()
		{
			ModuleControl module = openModule();
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				answerInputQuery("Rámečky");
				field<Button>(module, "tsCloneSchema").PerformClick();
				pump();
				Assert.True(module.CanEditActualSchema());

				// the Designer runs with the decimal comma of its Czech users; the stylesheet holds a dot
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("cs-CZ");
				TreeView levels = field<TreeView>(module, "tvLevels");
				levels.SelectedNode = levels.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Border");
				pump();
				Border editor = field<Panel>(module, "pnlElementSettingsClientArea").Controls.OfType<Border>().Single(c => c.Visible);
				editor.SaveData();
				Assert.Equal("1.5px solid #000", module.Parser.GetElementData(".header", "border"));
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				closeModule();
			}
		}

		[Fact]
		public void AShiftByTheSameOffsetAcrossAndDownKeepsTheOffsetDown()
		{
			ModuleControl module = openModule();
			try
			{
				answerInputQuery("Posun");
				field<Button>(module, "tsCloneSchema").PerformClick();
				pump();
				Assert.True(module.CanEditActualSchema());

				TreeView levels = field<TreeView>(module, "tvLevels");
				levels.SelectedNode = levels.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Shift");
				pump();
				CssTransformSettingComponent editor = field<Panel>(module, "pnlElementSettingsClientArea").Controls.OfType<CssTransformSettingComponent>().Single(c => c.Visible);
				editor.SaveData();
				// translate(10px) alone would move it across only
				Assert.Equal("translate(10px,10px)", module.Parser.GetElementData(".header", "transform"));
			}
			finally
			{
				closeModule();
			}
		}

		[Fact]
		public void ACopyOfASkinNeedsANameNoOtherSkinHas()
		{
			ModuleControl module = openModule();
			try
			{
				ListBox skins = field<ListBox>(module, "lbSkins");
				int count = skins.Items.Count;
				// an empty name and the name of the factory skin are asked again, then the copy is cancelled
				answerInputQueries("", "Factory", null);
				field<ToolStripButton>(module, "tsCloneSkin").PerformClick();
				pump();
				Assert.Equal(count, skins.Items.Count);
				Assert.Equal(count, Convert.ToInt32(designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM Skin")));

				answerInputQueries("Factory", "Můj vzhled");
				field<ToolStripButton>(module, "tsCloneSkin").PerformClick();
				pump();
				Assert.Equal(count + 1, skins.Items.Count);
				Quaretix.InShop.LayoutModule.Skin copy = (Quaretix.InShop.LayoutModule.Skin)skins.Items[count];
				Assert.Equal("Můj vzhled", copy.TextID);
				Assert.Equal("Můj vzhled", Convert.ToString(designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text,
					"SELECT O.strTextID FROM Skin S INNER JOIN ISObject O ON O.intIDISObject = S.intIDISObject WHERE S.intIDSkin = " + copy.IDSkin)));
			}
			finally
			{
				closeModule();
			}
		}

		[Fact]
		public void WithoutTheRightToChangeSettingsTheSkinsAreShownButNotSaved()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Account viewer = core.CreateAccount();
			viewer.Username = "skinviewer";
			viewer.Password = "S3cret-pass";
			viewer.IDRole = (int)EnumRole.Customer;
			viewer.Save();
			designer.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, "INSERT INTO AccountRight (intIDAccount, strFunctionClass) VALUES (@id, 'MANAGER.SETTING')",
				new SqlParameter("@id", viewer.IDAccount));
			designer.Infrastructure.Session = core.Login("skinviewer", "S3cret-pass");
			try
			{
				ModuleControl module = openModule();
				try
				{
					Assert.True(module.ReadOnly);
					Assert.False(field<ToolStripButton>(module, "btnSave").Available);
					Assert.False(field<ToolStripButton>(module, "tsCloneSkin").Available);
					Assert.False(field<ToolStripButton>(module, "tsDeleteSkin").Available);
					Assert.False(field<Button>(module, "tsCloneSchema").Visible);
					Assert.False(field<TabPage>(module, "tpSkinUsageCondition").Enabled);

					// another schema chosen for the skin is not saved
					ListBox skins = field<ListBox>(module, "lbSkins");
					Quaretix.InShop.LayoutModule.Skin skin = (Quaretix.InShop.LayoutModule.Skin)skins.SelectedItem;
					object schemaBefore = designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT intIDSchema FROM Skin WHERE intIDSkin = " + skin.IDSkin);
					ComboBox schemata = field<ComboBox>(module, "cbSchemata");
					schemata.SelectedIndex = schemata.SelectedIndex == 0 ? 1 : 0;
					pump();
					module.SaveSettings(false);
					Assert.Equal(schemaBefore, designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT intIDSchema FROM Skin WHERE intIDSkin = " + skin.IDSkin));
				}
				finally
				{
					closeModule();
				}
			}
			finally
			{
				// the administrator of the fixture logged in again
				designer.Infrastructure.Session = core.Login("admin", "S3cret-pass");
				designer.Infrastructure.Session.UserNest = core.GetNest("Server");
			}
		}
	}

	/// <summary>
	/// Inserts a row and returns its identity.
	/// </summary>
	internal class DBEngineAccess
	{
		private readonly DesignerInfrastructure infrastructure;

		public DBEngineAccess(DesignerInfrastructure infrastructure)
		{
			this.infrastructure = infrastructure;
		}

		public int Insert(string sql)
		{
			object id = infrastructure.DbEngine.ExecuteScalar(CommandType.Text, sql + "; SELECT SCOPE_IDENTITY()");
			return id == null || id is DBNull ? 0 : Convert.ToInt32(id);
		}
	}
}
