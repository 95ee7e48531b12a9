using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Tests;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.CustomerCommunication.Tests
{
	/// <summary>
	/// The CustomerCommunication module (089) as the Designer shows it: its tree item opens the shop's customer forms,
	/// each with the subject and body of the mail it sends; leaving an edited form asks whether to save.
	/// </summary>
	[Collection("Designer")]
	public class CustomerCommunicationTests : IDisposable
	{
		private static readonly Guid ModuleId = new Guid("{7EFB0106-BCE1-4b41-B918-4DE4D8D6FBB0}");
		private static Form main;
		private static Panel clientArea;
		private readonly DesignerFixture designer;

		public CustomerCommunicationTests(DesignerFixture designer)
		{
			this.designer = designer;
			// the shop's language and profile, whose texts the module edits
			BusinessCore core = designer.Infrastructure.BusinessCore;
			if (core.GetDefaultLanguage() == null)
			{
				Language czech = new Language(core) { Name = "Čeština", Code = "cs", IsDefault = true };
				czech.Save();
				designer.Infrastructure.DbEngine.ExecuteNonQuery(CommandType.Text, "INSERT INTO LAY_Profile (strName, bitIsDefault) VALUES ('Obchod', 1)");
			}
		}

		private ModuleControl ShownModule()
		{
			if (main == null)
			{
				main = new Form { Width = 1000, Height = 700 };
				ToolStripContainer container = new ToolStripContainer { Dock = DockStyle.Fill };
				clientArea = new Panel { Dock = DockStyle.Fill };
				container.ContentPanel.Controls.Add(clientArea);
				main.Controls.Add(container);
				main.Show();
				designer.Manager.ToolStripContainer = container;
				designer.Manager.OnClientAreaNeeded += (object sender, DesignerModuleLayoutType layout, ref ScrollableControl parent) => parent = clientArea;
			}
			TreeItemInfo item = designer.Manager.TreeItems.Items.Single(i => i.ModuleID == ModuleId && i.ItemID == 1105124);
			designer.Manager.ShowModule(ModuleId, item);
			ModuleControl module = (ModuleControl)designer.Manager.GetModuleInfo(ModuleId).ModuleInstance.ClientInstance;
			// ModuleManager puts the control into the client area on its timer, after ShowModule
			for (DateTime deadline = DateTime.Now.AddSeconds(5); module.Parent == null && DateTime.Now < deadline; )
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return module;
		}

		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
				form.Dispose();
			Application.DoEvents();
		}

		/// <summary>Runs action while a timer answers the message box it opens with the given button.</summary>
		private static int Answering(DialogResult answer, Action action)
		{
			int asked = 0;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
				if (box == null)
					return;
				asked++;
				box.DialogResult = answer;
			};
			timer.Start();
			try
			{
				action();
				Application.DoEvents();
			}
			finally
			{
				timer.Dispose();
			}
			return asked;
		}

		private static TextBox Box(Control module, string name)
		{
			return module.Controls.Find(name, true).OfType<TextBox>().Single();
		}

		private string SavedText(string identifier)
		{
			return Convert.ToString(designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text,
				"SELECT L.strText FROM UserLanguageText L INNER JOIN UserText T ON T.intIDUserText = L.intIDUserText WHERE T.strUserTextIdentifier = '" + identifier + "'"));
		}

		[Fact]
		public void MailTextsOfAFormAreSavedWhenLeavingIt()
		{
			ModuleControl module = ShownModule();
			TreeView forms = module.Controls.Find("treeView1", true).OfType<TreeView>().Single();
			// the better-price form's mail
			forms.SelectedNode = forms.Nodes[1];
			Box(module, "tbSubject").Text = "Našli jste lepší cenu";
			Box(module, "tbBody").Text = "Zákazník našel výrobek levněji.";
			Assert.True(module.DataChanged());

			// the next form: save the changes? yes
			Assert.Equal(1, Answering(DialogResult.Yes, () => forms.SelectedNode = forms.Nodes[2]));
			Assert.Equal(forms.Nodes[2], forms.SelectedNode);
			Assert.Equal("Našli jste lepší cenu", SavedText("BetterPriceFormSubject"));
			Assert.Equal("Zákazník našel výrobek levněji.", SavedText("BetterPriceFormNote"));
			Assert.False(module.DataChanged());
		}

		[Fact]
		public void CancelKeepsTheEditedFormAndItsUnsavedTexts()
		{
			ModuleControl module = ShownModule();
			TreeView forms = module.Controls.Find("treeView1", true).OfType<TreeView>().Single();
			forms.SelectedNode = forms.Nodes[1];
			forms.SelectedNode = forms.Nodes[2];
			Box(module, "tbSubject").Text = "Doporučení";

			Assert.Equal(1, Answering(DialogResult.Cancel, () => forms.SelectedNode = forms.Nodes[1]));
			Assert.Equal(forms.Nodes[2], forms.SelectedNode);
			Assert.Equal("Doporučení", Box(module, "tbSubject").Text);
			Assert.True(module.DataChanged());
			Assert.Equal(string.Empty, SavedText("RecommendProductSubject"));
		}
	}
}
