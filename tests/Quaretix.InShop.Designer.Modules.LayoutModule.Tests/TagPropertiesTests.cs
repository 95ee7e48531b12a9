using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The configuration parameters module (104) opened from its agenda tree item: a tag's property edited in its value
	/// dialog, the value saved for the profile and the property's text for the language; read-only without the right to
	/// change settings; the warning when the shop changed the group after the Designer last had it.
	/// </summary>
	[Collection("Layout")]
	public class TagPropertiesTests
	{
		private static readonly Guid TagPropertiesModuleId = new Guid("{44F601FF-0086-4025-BF10-96305F1D8D6F}");
		private readonly LayoutDesigner designer;
		private readonly TagGroups group;
		private readonly Tag tag;

		public TagPropertiesTests(LayoutDesigner designer)
		{
			this.designer = designer;
			string name = "Test" + Guid.NewGuid().ToString("N").Substring(0, 8);
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Quaretix.InShop.LayoutModule.LayoutModule layout = Layout();
			group = layout.CreateTagGroup();
			group.Name = name;
			group.Description = "Parametry " + name;
			tag = group.CreateTag();
			tag.Name = name + "Header";
			tag.Description = "Záhlaví";
			TagProperties title = new TagProperties(core);
			title.TagItem = tag;
			title.Name = "Title";
			title.Description = "Titulek stránky";
			title.strType = "System.String";
			title.DefaultValue = "Obchod";
			title.TextID = name + "Title";
			tag.TagProperties.Add(title);
			group.Save();
			UserText text = layout.CreateUserText();
			text.UserTextIdentifier = name + "Title";
			text.AddLanguageText(designer.Infrastructure.DefaultLanguage, "Titulek");
			text.Save();
		}

		private Quaretix.InShop.LayoutModule.LayoutModule Layout()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			return new Quaretix.InShop.LayoutModule.LayoutModule(core.DBEngineMod, core.LogModule, core.Cache, core);
		}

		/// <summary>
		/// Selects the tag in the module's tree and returns the grid of its properties.
		/// </summary>
		private DataGridView ShowTag(UserControl view, string name = null)
		{
			TreeView tree = MarketingDesigner.Find<TreeView>(view, "tvTags");
			TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).Single(n => n.Tag is Tag && ((Tag)n.Tag).Name == (name ?? tag.Name));
			tree.SelectedNode = node;
			Application.DoEvents();
			return MarketingDesigner.Find<DataGridView>(view, "dgProps");
		}

		/// <summary>
		/// Clicks the "…" cell of the property's row, as the user opens its value dialog.
		/// </summary>
		private static void ClickEdit(DataGridView grid, string property)
		{
			int row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((TagProperties)r.Tag).Name == property).Index;
			typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(3, row) });
		}

		[Fact]
		public void ValueOfAPropertyIsSavedForTheProfileAndItsTextForTheLanguage()
		{
			UserControl view = designer.Open(TagPropertiesModuleId);
			try
			{
				DataGridView grid = ShowTag(view);
				List<string> seen = DesignerWindow.WithModals(() => ClickEdit(grid, "Title"), dialog =>
				{
					DesignerWindow.Find<TextBox>(dialog, "tbValue").Text = "Nový obchod";
					DesignerWindow.Find<CheckBox>(dialog, "chkUserText").Checked = true;
					DesignerWindow.Find<TextBox>(dialog, "tbUserText").Text = "Název stránky";
					DesignerWindow.Click(dialog, "btnOK");
				});
				Assert.Single(seen);
				Assert.Contains("Titulek stránky", seen[0]);
				Assert.Equal("Nový obchod", grid.Rows[0].Cells[2].Value);
				Assert.Equal("Název stránky", grid.Rows[0].Cells[1].Value);
			}
			finally
			{
				designer.CloseDiscarding(TagPropertiesModuleId);
			}

			Assert.Equal("Nový obchod", Layout().GetTag(tag.Name).GetTagValue("Title"));
			UserLanguageText text = new UserText(designer.Infrastructure.BusinessCore, group.Name + "Title").GetUserLanguageText(designer.Infrastructure.DefaultLanguage.IDLanguage);
			Assert.True(text.UseUserText);
			Assert.Equal("Název stránky", text.Text);
			Assert.Equal("Titulek", text.DefaultText);
		}

		[Fact]
		public void ValueChosenFromTheListIsTheOneTakenWhenAnotherValueIsNotAllowed()
		{
			UserControl view = designer.Open(TagPropertiesModuleId);
			try
			{
				TagProperties align = new TagProperties(designer.Infrastructure.BusinessCore);
				align.TagItem = tag;
				align.Name = "Align";
				align.strType = "System.String";
				align.PossibleValues = new List<object> { "left", "center", "right" };
				align.AllowedValues = "left;right";
				// the value editor of a property with a list of values, as the value dialog shows it
				Type editorType = view.GetType().Assembly.GetType("Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls.TagValueEditControlStringValues");
				using (Control editor = (Control)Activator.CreateInstance(editorType))
				{
					editorType.GetProperty("TagProperty").SetValue(editor, align, null);
					DesignerWindow.Find<ComboBox>(editor, "cbValues").SelectedItem = "right";
					Assert.Equal("right", editorType.GetProperty("TagValue").GetValue(editor, null));
				}
			}
			finally
			{
				designer.CloseDiscarding(TagPropertiesModuleId);
			}
		}

		[Fact]
		public void WithoutTheRightToChangeSettingsThePropertiesAreOnlyShown()
		{
			Action logBack = designer.LoginWithRights("MANAGER.SETTING");
			try
			{
				UserControl view = designer.Open(TagPropertiesModuleId);
				try
				{
					DataGridView grid = ShowTag(view);
					Assert.True(grid.ReadOnly);
					List<string> seen = DesignerWindow.WithModals(() => ClickEdit(grid, "Title"), dialog => dialog.Close());
					Assert.Empty(seen);
				}
				finally
				{
					designer.CloseDiscarding(TagPropertiesModuleId);
				}
			}
			finally
			{
				logBack();
			}
			Assert.Equal("Obchod", Layout().GetTag(tag.Name).GetTagValue("Title"));
		}

		[Fact]
		public void AGroupChangedOnTheShopAfterTheDesignerHadItIsReported()
		{
			// the shop's dashboard service knows the group as changed now, after the Designer last exchanged it
			string changes = Path.Combine(Path.Combine(designer.ShopData, "dashboard"), "changes.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(changes));
			File.WriteAllText(changes, group.UniqueID + "\t" + DateTime.Now.ToString("s") + "\n");
			UserControl view = designer.Open(TagPropertiesModuleId);
			try
			{
				// the check runs when the user goes over to the group from another one
				ShowTag(view, "MailBasic");
				ShowTag(view);
				WarningPanel warnings = MarketingDesigner.Find<WarningPanel>(view, "warningPanel1");
				Assert.True(LayoutDesigner.WaitFor(() => warnings.Items.Any(i => i.Key == "downloadgroup-" + group.UniqueID)));
			}
			finally
			{
				File.Delete(changes);
				designer.CloseDiscarding(TagPropertiesModuleId);
			}
		}
	}
}
