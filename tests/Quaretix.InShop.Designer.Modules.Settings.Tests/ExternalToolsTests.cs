/*
 * Opens the external tools pages from three tree items and checks that none raises a modal window.
 * It then turns on the short description on the OpenSearch page and saves through the fixture. The
 * result is read back from the EXTERNALTOOLS layout tag group, through a new LayoutModule built
 * over a fresh cache manager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Misc.Cache;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The external tools (060) in the Designer: their pages opened from the marketing tree items, the OpenSearch page
	/// saved into the layout tags of the shop.
	/// </summary>
	[Collection("Settings")]
	public class ExternalToolsTests
	{
		private const int OpenSearchItem = 1105131;
		private readonly SettingsDesigner designer;

		public ExternalToolsTests(SettingsDesigner designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void OpenSearchResultsWithTheShortDescriptionAreSavedIntoItsTag()
		{
			List<string> modals;
			foreach (int item in new[] { 1105130, 1105132, 1105133 })
			{
				Assert.NotNull(designer.ShowPage<UserControl>(SettingsDesigner.ExternalToolsId, item, out modals));
				// The message names the failing item and joins the texts of the modal windows it
				// raised.
				Assert.True(modals.Count == 0, item + ": " + string.Join(" | ", modals));
			}
			UserControl page = designer.ShowPage<UserControl>(SettingsDesigner.ExternalToolsId, OpenSearchItem, out modals);
			Assert.Empty(modals);
			CheckBox description = DesignerWindow.Find<CheckBox>(page, "chbOpenSearchDescrEnabled");
			// The box has to start unchecked, so that checking it is a real change for the save to
			// store.
			Assert.False(description.Checked);
			description.Checked = true;

			modals = designer.Save(SettingsDesigner.ExternalToolsId);

			Assert.Empty(modals);
			Quaretix.InShop.LayoutModule.Tag openSearch = new Quaretix.InShop.LayoutModule.LayoutModule(designer.Infrastructure.DbEngine,
				designer.Infrastructure.LogObject, new CacheManager("CacheEmpty", "CacheEmpty"), designer.Infrastructure.BusinessCore)
				.GetTagGroups("EXTERNALTOOLS").Tags.FindTag("OpenSearch");
			// The tag value is compared with a boxed true, so the value has to come back as a bool
			// and not as text.
			Assert.Equal(true, openSearch.GetTagValue("OpenSearch_ShortDescription"));
			designer.Close(SettingsDesigner.ExternalToolsId);
		}
	}
}
