using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The categories module (078) opened from its agenda tree item: departments, categorizations and categories
	/// of the catalogue in its tree, the list of a level's children and the level editor; the level selection it gives
	/// other modules.
	/// </summary>
	[Collection("Marketing")]
	public class CategoriesTests
	{
		private static readonly Guid CategoriesId = new Guid("{2691A3A4-0AF7-462b-9BC8-71919F7EB9AF}");
		private readonly MarketingDesigner designer;
		private readonly Language english;

		public CategoriesTests(MarketingDesigner designer)
		{
			this.designer = designer;
			BusinessCore core = designer.Infrastructure.BusinessCore;
			english = core.GetLanguages().Cast<Language>().FirstOrDefault(l => l.Code == "EN");
			if (english == null)
			{
				english = new Language(core);
				english.Name = "English";
				english.Code = "EN";
				english.Save();
			}
		}

		private static TreeView Tree(UserControl view)
		{
			return MarketingDesigner.Descendants(view).OfType<TreeView>().Single(t => t.GetType().Name == "AVCategoryTreeView");
		}

		private static BaseCodebook Codebook(UserControl view)
		{
			return MarketingDesigner.Descendants(view).OfType<BaseCodebook>().Single();
		}

		/// <summary>
		/// Types a name into the editor's name box and leaves it, as the user does before the next step.
		/// </summary>
		private static void TypeName(Form form, string name)
		{
			AVLabeledEdit edit = MarketingDesigner.Find<AVLabeledEdit>(form, "leCategoryName");
			form.Activate();
			edit.Focus();
			Application.DoEvents();
			edit.Text = name;
			MarketingDesigner.Find<Button>(form, "btnCancel").Focus();
			Application.DoEvents();
		}

		private static MasterEditForm OpenedEditor()
		{
			return Application.OpenForms.OfType<MasterEditForm>().Single(f => f.Visible);
		}

		private static TreeNode Node(TreeView tree, string text)
		{
			return MarketingDesigner.Descendants(tree).Count() >= 0 ? find(tree.Nodes, text) : null;
		}

		private static TreeNode find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text.Trim() == text)
					return node;
				TreeNode found = find(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// A department with one categorization holding the given categories, made through the business layer.
		/// </summary>
		private Level Department(string name, params string[] categories)
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.ReleaseLevelRoot();
			Level department = core.GetLevelRoot().CreateSubLevel();
			department.Name = name;
			department.Save();
			Level categorization = department.CreateSubLevel();
			categorization.Name = name + " - members";
			categorization.Save();
			foreach (string category in categories)
			{
				Level level = categorization.CreateSubLevel();
				level.Name = category;
				level.Save();
			}
			core.ReleaseLevelRoot();
			return department;
		}

		private static void FullView(UserControl view)
		{
			((ToolStripDropDownButton)MarketingDesigner.FindItem(view, "tsbView")).DropDownItems["tsbiComplete"].PerformClick();
		}

		[Fact]
		public void DepartmentNamedPerLanguageAndItsOrderedCategoriesAreSavedAndShownInTheTree()
		{
			UserControl view = designer.Open(CategoriesId);
			try
			{
				FullView(view);
				TreeView tree = Tree(view);
				BaseCodebook codebook = Codebook(view);
				tree.SelectedNode = tree.Nodes[0];

				// a department under the root, named in Czech and in English
				MarketingDesigner.FindItem(codebook, "btnAdd").PerformClick();
				MasterEditForm editor = OpenedEditor();
				TypeName(editor, "Potraviny");
				MarketingDesigner.AnswerModals(() => MarketingDesigner.FindItem(editor, "tsbAddLangAttr").PerformClick(), form =>
				{
					AVDataGrid grid = MarketingDesigner.Descendants(form).OfType<AVDataGrid>().Single();
					grid.ClearSelection();
					for (int row = 0; row < grid.RowCount; row++)
						grid.Rows[row].Selected = Convert.ToString(grid.Rows[row].Cells[0].Value) == "English";
					MarketingDesigner.Find<Button>(form, "btnOK").PerformClick();
				});
				TypeName(editor, "Groceries");
				MarketingDesigner.AnswerModals(() => MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick(), MarketingDesigner.Press("yesButton"));
				Assert.True(editor.IsDisposed);
				TreeNode department = Node(tree, "Potraviny");
				Assert.Same(tree.Nodes[0], department.Parent);

				// two categories in the department's categorization (created with it), the second moved first
				tree.SelectedNode = department.Nodes.Cast<TreeNode>().Single();
				foreach (string name in new[] { "Pečivo", "Mléko" })
				{
					MarketingDesigner.FindItem(codebook, "btnAdd").PerformClick();
					editor = OpenedEditor();
					TypeName(editor, name);
					MarketingDesigner.AnswerModals(() => MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick(), MarketingDesigner.Press("yesButton"));
				}
				TreeNode categorization = Node(tree, "Potraviny").Nodes[0];
				Assert.Equal(new[] { "Pečivo", "Mléko" }, categorization.Nodes.Cast<TreeNode>().Select(n => n.Text.Trim()));
				Assert.Equal(2, codebook.DataGrid.RowCount);
				tree.SelectedNode = Node(tree, "Mléko");
				MarketingDesigner.FindItem(view, "tsbUp").PerformClick();
				Assert.Equal(new[] { "Mléko", "Pečivo" }, Node(tree, "Potraviny").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text.Trim()));
			}
			finally
			{
				designer.Close(CategoriesId);
			}

			// saved: the department's names per language, the categories under the categorization in their order
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.ReleaseLevelRoot();
			Level saved = core.GetLevelRoot().ChildLevels.Cast<Level>().Single(l => l.Type == Level.TYPE_DEPARTMENT && l.GetLevelLangAttrs(english.IDLanguage) != null);
			Assert.Equal("Potraviny", saved.GetLevelLangAttrs(designer.Infrastructure.DefaultLanguage).Name);
			Assert.Equal("Groceries", saved.GetLevelLangAttrs(english).Name);
			Level savedCategorization = saved.ChildLevels.Cast<Level>().Single();
			Assert.Equal(Level.TYPE_CATEGORIZATION, savedCategorization.Type);
			List<Level> categories = savedCategorization.ChildLevels.Cast<Level>().OrderBy(l => l.Ordering).ToList();
			Assert.Equal(new[] { "Mléko", "Pečivo" }, categories.Select(l => l.Name));
			Assert.All(categories, l => Assert.Equal(Level.TYPE_LEVEL, l.Type));
		}

		/// <summary>
		/// The compact view (the default) of a department without a categorization yet (as of a new shop, which has
		/// none) lists the departments: one added there is saved, listed and offered in the view's departments.
		/// </summary>
		[Fact]
		public void CompactViewListsASavedDepartment()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.ReleaseLevelRoot();
			Level store = core.GetLevelRoot().CreateSubLevel();
			store.Name = "Sklad";
			store.Save();
			core.ReleaseLevelRoot();
			UserControl view = designer.Open(CategoriesId);
			try
			{
				((ToolStripDropDownButton)MarketingDesigner.FindItem(view, "tsbView")).DropDownItems["tsbiCompact"].PerformClick();
				ComboBox departments = MarketingDesigner.Find<ComboBox>(view, "cbDepartment");
				departments.SelectedIndex = departments.Items.Cast<Level>().ToList().FindIndex(l => l.IDLevel == store.IDLevel);
				TreeView tree = Tree(view);
				tree.SelectedNode = tree.Nodes[0];
				BaseCodebook codebook = Codebook(view);

				MarketingDesigner.FindItem(codebook, "btnAdd").PerformClick();
				MasterEditForm editor = OpenedEditor();
				TypeName(editor, "Elektro");
				MarketingDesigner.AnswerModals(() => MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick(), MarketingDesigner.Press("yesButton"));
				Assert.True(editor.IsDisposed);
				Assert.Contains(Enumerable.Range(0, codebook.DataGrid.RowCount), i => ((Level)codebook.DataCollection[i]).Name == "Elektro");
				// and offered among the departments
				Assert.Contains(departments.Items.Cast<Level>(), l => l.Name == "Elektro");
			}
			finally
			{
				designer.Close(CategoriesId);
			}
			core.ReleaseLevelRoot();
			Assert.Equal(Level.TYPE_DEPARTMENT, core.GetLevelRoot().ChildLevels.Cast<Level>().Single(l => l.Name == "Elektro").Type);
		}

		private static string Describe(TreeNodeCollection nodes, string indent)
		{
			string s = "";
			foreach (TreeNode n in nodes)
				s += indent + n.Text + "\n" + Describe(n.Nodes, indent + "  ");
			return s;
		}

		/// <summary>
		/// Another module asks the "Categories" module for its level selection (as the product selection's level
		/// switch does): the dialog starts at the given level, a level of a forbidden kind cannot be confirmed, the
		/// chosen category is returned.
		/// </summary>
		[Fact]
		public void LevelSelectionOfTheModuleAnswersAnotherModule()
		{
			Level department = Department("Nábytek", "Stoly", "Židle");
			Level tables = department.ChildLevels[0].ChildLevels.Cast<Level>().Single(l => l.Name == "Stoly");
			CategorySelectorHelper.Infrastructure = designer.Infrastructure;
			bool departmentRefused = false;
			Level chosen = null;
			MarketingDesigner.AnswerModals(() => chosen = CategorySelectorHelper.ShowDialog(null, tables, new List<EnumLevelType> { EnumLevelType.Department }), form =>
			{
				TreeView tree = MarketingDesigner.Find<TreeView>(form, "treeView");
				Button ok = MarketingDesigner.Find<Button>(form, "btnOK");
				Assert.Equal("Stoly", tree.SelectedNode.Text.Trim());
				tree.SelectedNode = Node(tree, "Nábytek");
				departmentRefused = !ok.Enabled;
				tree.SelectedNode = Node(tree, "Židle");
				ok.PerformClick();
			});
			Assert.True(departmentRefused);
			Assert.Equal("Židle", chosen.Name);
			Assert.Equal(Level.TYPE_LEVEL, chosen.Type);
		}

		/// <summary>
		/// A level without a name in one of its languages is not saved: the editor says so and stays open.
		/// </summary>
		[Fact]
		public void LevelWithoutNameIsNotSaved()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.ReleaseLevelRoot();
			int departments = core.GetLevelRoot().ChildLevels.Count;
			UserControl view = designer.Open(CategoriesId);
			try
			{
				FullView(view);
				TreeView tree = Tree(view);
				tree.SelectedNode = tree.Nodes[0];
				MarketingDesigner.FindItem(Codebook(view), "btnAdd").PerformClick();
				MasterEditForm editor = OpenedEditor();
				TypeName(editor, "   ");
				List<string> messages = MarketingDesigner.AnswerModals(() => MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick(), MarketingDesigner.Press("yesButton"), MarketingDesigner.Press("okButton"));
				Assert.Contains("Enter the category name", messages[1]);
				Assert.False(editor.IsDisposed);
				MarketingDesigner.AnswerModals(() => MarketingDesigner.Find<Button>(editor, "btnCancel").PerformClick(), MarketingDesigner.Press("noButton"));
			}
			finally
			{
				designer.Close(CategoriesId);
			}
			core.ReleaseLevelRoot();
			Assert.Equal(departments, core.GetLevelRoot().ChildLevels.Count);
		}

		/// <summary>
		/// The only categorization of a department is not deleted: the tree tells why and shows it still.
		/// </summary>
		[Fact]
		public void LastCategorizationOfDepartmentIsNotDeleted()
		{
			Level department = Department("Zahrada");
			UserControl view = designer.Open(CategoriesId);
			try
			{
				FullView(view);
				TreeView tree = Tree(view);
				tree.SelectedNode = Node(tree, "Zahrada - members");
				List<string> messages = MarketingDesigner.AnswerModals(() => MarketingDesigner.FindItem(view, "tsbDelete").PerformClick(), MarketingDesigner.Press("yesButton"), MarketingDesigner.Press("okButton"));
				Assert.Contains("cannot remove categorization", messages[1]);
				Assert.NotNull(Node(tree, "Zahrada - members"));
			}
			finally
			{
				designer.Close(CategoriesId);
			}
			Assert.NotNull(designer.Infrastructure.BusinessCore.GetLevel(department.ChildLevels[0].IDLevel, false));
		}

		/// <summary>
		/// With the right to see the catalogue but not to change it, the tree and the list offer no changes and the
		/// tree's own handlers refuse them.
		/// </summary>
		[Fact]
		public void WithoutTheRightToChangeTheCatalogueNothingIsCreated()
		{
			Department("Drogerie", "Mýdla");
			Action logBack = designer.LoginWithRights("MANAGER.CATALOGUE");
			try
			{
				UserControl view = designer.Open(CategoriesId);
				try
				{
					FullView(view);
					TreeView tree = Tree(view);
					TreeNode soaps = Node(tree, "Mýdla");
					tree.SelectedNode = soaps;
					Assert.False(MarketingDesigner.FindItem(view, "tsbAdd").Visible);
					Assert.False(MarketingDesigner.FindItem(view, "tsbDelete").Visible);
					Assert.False(MarketingDesigner.FindItem(Codebook(view), "btnAdd").Enabled);
					Control treeControl = MarketingDesigner.Find<Control>(view, "categoryTreeViewControl");
					treeControl.GetType().GetMethod("tsmiCategory_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
						.Invoke(treeControl, new object[] { null, EventArgs.Empty });
					Assert.Equal(0, Node(tree, "Mýdla").Nodes.Count);
				}
				finally
				{
					designer.Close(CategoriesId);
				}
			}
			finally
			{
				logBack();
			}
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.ReleaseLevelRoot();
			Level soapsSaved = core.GetLevelRoot().ChildLevels.Cast<Level>().Single(l => l.Name == "Drogerie").ChildLevels[0].ChildLevels[0];
			Assert.Equal(0, soapsSaved.ChildLevels.Count);
		}

		/// <summary>
		/// A category saved with a rule flagging its products and a custom text keeps both; while the rule is active
		/// the category is not deleted.
		/// </summary>
		[Fact]
		public void CategoryWithActiveProductRuleIsSavedWithItsCustomFieldsAndNotDeleted()
		{
			Department("Hračky");
			UserControl view = designer.Open(CategoriesId);
			try
			{
				FullView(view);
				TreeView tree = Tree(view);
				tree.SelectedNode = Node(tree, "Hračky - members");
				MarketingDesigner.FindItem(Codebook(view), "btnAdd").PerformClick();
				MasterEditForm editor = OpenedEditor();
				TypeName(editor, "Panenky");
				MarketingDesigner.FindItem(editor, "btnAddRule").PerformClick();
				MarketingDesigner.Find<AVLabeledEdit>(editor, "leOwnText1").Text = "Výprodej";
				MarketingDesigner.AnswerModals(() => MarketingDesigner.Find<Button>(editor, "btnOK").PerformClick(), MarketingDesigner.Press("yesButton"));
				Assert.True(editor.IsDisposed);

				tree.SelectedNode = Node(tree, "Panenky");
				MarketingDesigner.AnswerModals(() => MarketingDesigner.FindItem(view, "tsbDelete").PerformClick(), MarketingDesigner.Press("yesButton"), MarketingDesigner.Press("okButton"));
				Assert.NotNull(Node(tree, "Panenky"));
			}
			finally
			{
				designer.Close(CategoriesId);
			}
			BusinessCore core = designer.Infrastructure.BusinessCore;
			core.ReleaseLevelRoot();
			Level dolls = core.GetLevelRoot().ChildLevels.Cast<Level>().Single(l => l.Name == "Hračky").ChildLevels[0].ChildLevels.Cast<Level>().Single();
			ProductSaveRule rule = Assert.IsType<ProductSaveRule>(Assert.Single(dolls.ProductSaveRules.Cast<ProductSaveRule>()));
			Assert.Equal(ProductFlag.New.ToString(), rule.TargetProperty);
			Assert.Equal("True", rule.TargetValue);
			Assert.True(rule.Active);
			Assert.Equal("Výprodej", dolls.OwnFields["Text1", designer.Infrastructure.DefaultLanguage.IDLanguage]);
		}
	}
}
