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
using static Quaretix.InShop.Designer.Modules.Tests.DesignerWindow;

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
			return ShowTreeItem<ModuleControl>(designer, ModuleId, 1105124);
		}

		public void Dispose()
		{
			CloseForms();
		}

		/// <summary>Runs action while a timer answers the message box it opens with the given button.</summary>
		private static int Answering(DialogResult answer, Action action)
		{
			return WithModals(action, box => box.DialogResult = answer).Count;
		}

		private static TextBox Box(Control module, string name)
		{
			return module.Controls.Find(name, true).OfType<TextBox>().Single();
		}

		private string SavedText(string identifier)
		{
			return Convert.ToString(designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text,
				"SELECT L.strText FROM UserLanguageText L INNER JOIN UserText T ON T.intIDUserText = L.intIDUserText WHERE T.strUserTextIdentifier = @identifier",
				new System.Data.SqlClient.SqlParameter("@identifier", identifier)));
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
