/*
 * Exercises CodebookHelper.ShowCodebookForSelection, which shows a modal codebook and returns the
 * chosen business objects. That call does not return until its dialog closes, so Select starts a
 * WinForms timer before making it. The timer's ticks, raised while the dialog pumps messages, find
 * the modal form, record every row's first-column text into shown, select the rows named in pick,
 * and press OK or Cancel. The tests then compare the rows offered and the objects returned with
 * products and properties they created in the database.
 */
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
	/// The shared codebooks the modules choose products and properties with (CodebookHelper.ShowCodebookForSelection),
	/// answered as a user does: the rows are read, some selected and the dialog confirmed.
	/// </summary>
	[Collection("Marketing")]
	public class CodebooksTests
	{
		private readonly MarketingDesigner designer;

		public CodebooksTests(MarketingDesigner designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// Runs the selection while a timer reads the grid's first column, selects the rows whose text is in pick and
		/// confirms (nothing to pick cancels).
		/// </summary>
		private List<BaseBusinessObject> Select(Func<List<BaseBusinessObject>> selection, List<string> shown, params string[] pick)
		{
			// The timer belongs to the UI thread, so it ticks only while the selection's modal
			// dialog is pumping messages.
			Timer timer = new Timer { Interval = 50 };
			// The deadline limits the wait: after 30 seconds with no visible modal form, the timer
			// stops without clicking anything.
			DateTime deadline = DateTime.Now.AddSeconds(30);
			timer.Tick += (sender, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
				// Until the dialog shows, and while time remains, a tick just returns and waits
				// for the next one.
				if (form == null && DateTime.Now < deadline) return;
				// The timer is disposed before anything is clicked, so no second tick can act on
				// another form after this dialog closes.
				timer.Dispose();
				if (form == null) return;
				AVDataGrid grid = MarketingDesigner.Descendants(form).OfType<AVDataGrid>().Single();
				// Clears the grid's default selection first, so only the rows listed in pick end
				// up selected.
				grid.ClearSelection();
				for (int row = 0; row < grid.RowCount; row++)
				{
					string text = Convert.ToString(grid.Rows[row].Cells[0].Value);
					shown.Add(text);
					grid.Rows[row].Selected = pick.Contains(text);
				}
				// An empty pick presses btnCancel, which the last assertion of the first test
				// expects to yield an empty list.
				MarketingDesigner.Find<Button>(form, pick.Length > 0 ? "btnOK" : "btnCancel").PerformClick();
			};
			timer.Start();
			return selection();
		}

		[Fact]
		public void ProductsAreChosenFromTheSourceLevelOrTheWholeCatalogue()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Level department = core.GetLevelRoot().CreateSubLevel();
			department.Name = "Kuchyně";
			department.Save();
			Product inLevel = new Product(core);
			inLevel.CatalogueNumber = "SEL-1";
			inLevel.Name = "Hrnek";
			inLevel.AddNewLevel(department);
			inLevel.Save();
			Product other = new Product(core);
			other.CatalogueNumber = "SEL-2";
			other.Name = "Pero";
			other.Save();

			List<string> shown = new List<string>();
			List<BaseBusinessObject> chosen = Select(() => CodebookHelper.ShowCodebookForSelection(true, new ProductsCodebook(), designer.Infrastructure,
				designer.Infrastructure.InterModuleMethodInvoker, new CodebookParameter("SourceLevel", department)), shown, "SEL-1");
			// With SourceLevel set to the new department only SEL-1 is offered, although SEL-2
			// exists as well.
			Assert.Equal(new[] { "SEL-1" }, shown.ToArray());
			Assert.Equal(inLevel.IDProduct, Assert.IsType<Product>(Assert.Single(chosen)).IDProduct);

			shown.Clear();
			// Kept in a variable so that its SourceLevel can be checked after the dialog has
			// closed.
			ProductsCodebookForSelection all = new ProductsCodebookForSelection();
			chosen = Select(() => CodebookHelper.ShowCodebookForSelection(true, all, designer.Infrastructure,
				designer.Infrastructure.InterModuleMethodInvoker, new CodebookParameter("SourceLevel", core.GetLevelRoot())), shown, "SEL-1", "SEL-2");
			// Contains rather than equality, because the root level can also list products that
			// other tests saved in the same database.
			Assert.Contains("SEL-1", shown);
			Assert.Contains("SEL-2", shown);
			Assert.Equal(new[] { "SEL-1", "SEL-2" }, chosen.Cast<Product>().Select(p => p.CatalogueNumber).OrderBy(n => n).ToArray());
			// The codebook keeps the level passed as its SourceLevel parameter, compared by
			// IDLevel.
			Assert.Equal(core.GetLevelRoot().IDLevel, all.SourceLevel.IDLevel);

			// cancelled: nothing chosen
			Assert.Empty(Select(() => CodebookHelper.ShowCodebookForSelection(false, new ProductsCodebook(), designer.Infrastructure,
				designer.Infrastructure.InterModuleMethodInvoker), shown));
		}

		[Fact]
		public void PropertyIsChosenFromTheProperties()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Property color = new Property(core);
			color.Name = "Barva";
			color.Save();

			List<string> shown = new List<string>();
			List<BaseBusinessObject> chosen = Select(() => CodebookHelper.ShowCodebookForSelection(false, new PropertiesCodebook(), designer.Infrastructure,
				designer.Infrastructure.InterModuleMethodInvoker), shown, "Barva");
			// Contains, because other properties may also be listed.
			Assert.Contains("Barva", shown);
			Assert.Equal(color.IDProperty, Assert.IsType<Property>(Assert.Single(chosen)).IDProperty);
		}
	}
}
