using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.OrderGifts;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// Order gifts (042) opened from their agenda tree item: the gift setting, the price ranges and the gift products
	/// chosen in the product selection, saved to the shop database.
	/// </summary>
	[Collection("Marketing")]
	public class GiftsTests
	{
		private static readonly Guid GiftsId = new Guid("{96338D3B-B40C-4FDA-8E9A-AABD62F45036}");
		private readonly MarketingDesigner designer;

		public GiftsTests(MarketingDesigner designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// Picks the product with the given catalogue number in the next product selection and confirms it.
		/// </summary>
		private static void PickInNextSelection(string catalogueNumber)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
				if (form == null) return;
				timer.Dispose();
				AVDataGrid grid = MarketingDesigner.Descendants(form).OfType<AVDataGrid>().Single();
				grid.ClearSelection();
				for (int row = 0; row < grid.RowCount; row++)
					grid.Rows[row].Selected = Convert.ToString(grid.Rows[row].Cells[0].Value) == catalogueNumber;
				MarketingDesigner.Find<Button>(form, "btnOK").PerformClick();
			};
			timer.Start();
		}

		[Fact]
		public void GiftProductOfARangeAndTheSettingAreSaved()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Product gift = new Product(core);
			gift.CatalogueNumber = "GIFT-1";
			gift.Name = "Dárkový hrnek";
			gift.Save();

			UserControl view = designer.Open(GiftsId);
			try
			{
				// an empty list of ranges starts with one range from 1000
				DataGridView ranges = MarketingDesigner.Find<DataGridView>(view, "dgRanges");
				Assert.Equal(1, ranges.RowCount);
				MarketingDesigner.Find<CheckBox>(view, "chkModuleEnabled").Checked = true;
				MarketingDesigner.Find<CheckBox>(view, "chkDisableForDealers").Checked = true;
				PickInNextSelection("GIFT-1");
				MarketingDesigner.FindItem(view, "tsBtnAddProduct").PerformClick();
				Assert.Equal(1, MarketingDesigner.Find<DataGridView>(view, "dgProducts").RowCount);
				ToolStripItem save = MarketingDesigner.FindItem(view, "btnSaveChanges");
				Assert.True(save.Enabled);
				save.PerformClick();
				Assert.False(save.Enabled);
			}
			finally
			{
				designer.Close(GiftsId);
			}

			OrderGiftRangeCollection saved = new OrderGiftRangeCollection(core, "Ranges");
			Assert.Equal(1000, Assert.Single(saved.Cast<OrderGiftRange>()).MinOrderPriceWithVat);
			Assert.Equal("GIFT-1", Assert.Single(saved[0].GiftProducts.Cast<OrderGiftProduct>()).Product.CatalogueNumber);
			OrderGiftSetting setting = new OrderGiftSetting();
			setting.Load(core);
			Assert.True(setting.Enabled);
			Assert.True(setting.DisableForDealers);

			view = designer.Open(GiftsId);
			try
			{
				Assert.Equal(1, MarketingDesigner.Find<DataGridView>(view, "dgRanges").RowCount);
				Assert.Equal(1, MarketingDesigner.Find<DataGridView>(view, "dgProducts").RowCount);
				Assert.True(MarketingDesigner.Find<CheckBox>(view, "chkModuleEnabled").Checked);
			}
			finally
			{
				designer.Close(GiftsId);
			}
		}

		/// <summary>
		/// Closes the modal windows shown until the returned function is called (refusals or questions, so answering
		/// none of their buttons); the function tells whether one was shown.
		/// </summary>
		private static Func<bool> CloseDialogs()
		{
			bool shown = false;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
				if (dialog == null) return;
				shown = true;
				dialog.Close();
			};
			timer.Start();
			return () => { timer.Dispose(); return shown; };
		}

		/// <summary>
		/// Types a value into a cell of the grid and leaves the cell, as the user does; tells whether the grid's check
		/// refused it with a message (and then cancels the edit).
		/// </summary>
		private static bool RefusedInCell(DataGridView grid, int row, int column, string text)
		{
			Func<bool> refused = CloseDialogs();
			grid.CurrentCell = grid.Rows[row].Cells[column];
			grid.BeginEdit(true);
			grid.EditingControl.Text = text;
			grid.CurrentCell = grid.Rows[row].Cells[0];
			Application.DoEvents();
			if (!refused())
				return false;
			// the refused value stays in the cell until the edit is cancelled
			grid.CancelEdit();
			grid.EndEdit();
			return true;
		}

		[Fact]
		public void TheMinimumOfARangeLiesBetweenThoseOfItsNeighbours()
		{
			UserControl view = designer.Open(GiftsId);
			try
			{
				MarketingDesigner.Find<CheckBox>(view, "chkModuleEnabled").Checked = true;
				DataGridView ranges = MarketingDesigner.Find<DataGridView>(view, "dgRanges");
				int first = ranges.RowCount - 1;
				double lower = Convert.ToDouble(ranges.Rows[first].Cells[1].Value);
				MarketingDesigner.FindItem(view, "tsBtnAddRange").PerformClick();
				Assert.Equal(first + 2, ranges.RowCount);
				Assert.Equal(2 * lower, Convert.ToDouble(ranges.Rows[first + 1].Cells[1].Value));

				Assert.True(RefusedInCell(ranges, first + 1, 1, Convert.ToString(lower / 2)));
				Assert.True(RefusedInCell(ranges, first, 1, Convert.ToString(3 * lower)));
				Assert.False(RefusedInCell(ranges, first + 1, 1, Convert.ToString(1.5 * lower)));
				// the range below ends where the new one starts
				Assert.Equal(1.5 * lower, Convert.ToDouble(ranges.Rows[first].Cells[2].Value));
			}
			finally
			{
				// leaving the agenda asks whether to save the changes: not answered yes, nothing is saved
				Func<bool> question = CloseDialogs();
				designer.Close(GiftsId);
				question();
			}
		}

		[Fact]
		public void WithoutTheRightToChangeTheGiftsAreOnlyShown()
		{
			Action logBack = designer.LoginWithRights("MANAGER.MARKETING");
			try
			{
				UserControl view = designer.Open(GiftsId);
				try
				{
					Assert.False(MarketingDesigner.FindItem(view, "btnSaveChanges").Visible);
					Assert.False(MarketingDesigner.Find<CheckBox>(view, "chkModuleEnabled").Enabled);
					DataGridView ranges = MarketingDesigner.Find<DataGridView>(view, "dgRanges");
					int before = ranges.RowCount;
					// the handler itself refuses too
					view.GetType().GetMethod("tsBtnAddRange_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
						.Invoke(view, new object[] { null, EventArgs.Empty });
					Assert.Equal(before, ranges.RowCount);
				}
				finally
				{
					designer.Close(GiftsId);
				}
			}
			finally
			{
				logBack();
			}
		}
	}
}
