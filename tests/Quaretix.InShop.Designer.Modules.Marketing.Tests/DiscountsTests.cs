/*
 * Tests the volume discounts view opened through designer.Open. Tiers are added with btnAdd, typed
 * into the dgDiscounts grid through Type, and saved with btnSaveChanges. They are then read back
 * through BusinessCore.GetVolumeDiscounts, and the restriction is read from the VOLUMEDISCOUNT
 * settings section. One test swaps the thread cultures to check how a decimal price is parsed and
 * restores them in finally; another logs in with other rights and checks that adding is refused
 * both in the UI and in the click handler.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// Volume discounts (112) opened from their agenda tree item: the tiers by the price of the cart and their
	/// restrictions, saved to the shop database.
	/// </summary>
	[Collection("Marketing")]
	public class DiscountsTests
	{
		/// <summary>
		/// The same module GUID that ExchangeTests uses to open this view.
		/// </summary>
		private static readonly Guid DiscountsId = new Guid("{5B0E2D43-9A7C-4E6B-8F21-3C1D7A9E4B58}");
		private readonly MarketingDesigner designer;

		public DiscountsTests(MarketingDesigner designer)
		{
			this.designer = designer;
		}

		/// <summary>Types into a cell of the grid and leaves it, as the user does.</summary>
		private static void Type(DataGridView grid, int row, int column, string text)
		{
			// Makes the cell current and starts an edit, so the text goes through the grid's
			// editing control the way typed text would.
			grid.CurrentCell = grid.Rows[row].Cells[column];
			grid.BeginEdit(true);
			grid.EditingControl.Text = text;
			// Moving to column 0 ends the edit and lets the grid parse the value, and DoEvents
			// lets any posted handling run. With column 0 itself the current cell would not change
			// and the edit would stay open.
			grid.CurrentCell = grid.Rows[row].Cells[0];
			Application.DoEvents();
		}

		[Fact]
		public void AddedTiersAndRestrictionsAreSaved()
		{
			UserControl view = designer.Open(DiscountsId);
			try
			{
				// Two tiers are added, but only the first is typed in; the bounds of the second
				// follow from it.
				MarketingDesigner.FindItem(view, "btnAdd").PerformClick();
				MarketingDesigner.FindItem(view, "btnAdd").PerformClick();
				// the first tier typed in: "Price less than" 2000, "Discount" 7
				DataGridView grid = MarketingDesigner.Find<DataGridView>(view, "dgDiscounts");
				Type(grid, 0, 1, "2000");
				Type(grid, 0, 2, "7");
				MarketingDesigner.Find<CheckBox>(view, "chkIsDealer").Checked = true;
				ToolStripItem save = MarketingDesigner.FindItem(view, "btnSaveChanges");
				// Save is enabled only while there are unsaved changes, and it is disabled again
				// after a successful save.
				Assert.True(save.Enabled);
				save.PerformClick();
				Assert.False(save.Enabled);
			}
			finally
			{
				designer.Close(DiscountsId);
			}

			DiscountCollection tiers = designer.Infrastructure.BusinessCore.GetVolumeDiscounts();
			Assert.Equal(2, tiers.Count);
			// For a first tier of 2000 at 7: tier 0 covers 0 to 2000 with value 7, and tier 1
			// starts where tier 0 ends, at 2000, and runs to double.MaxValue.
			Assert.Equal(0, tiers[0].MinimumPrice);
			Assert.Equal(2000, tiers[0].MaximumPrice);
			Assert.Equal(7, tiers[0].Value);
			Assert.Equal(2000, tiers[1].MinimumPrice);
			Assert.Equal(double.MaxValue, tiers[1].MaximumPrice);
			GlobalSettSection section = designer.Infrastructure.BusinessCore.GetGlobalSettSection("VOLUMEDISCOUNT");
			// The checkbox is stored as RESTRICTIONS/ISDEALER in the VOLUMEDISCOUNT section; false
			// is the default returned when the value is absent.
			Assert.Equal(true, section.FindValue("RESTRICTIONS", "ISDEALER", false));

			// the view opened again shows the saved tiers
			view = designer.Open(DiscountsId);
			try
			{
				Assert.Equal(2, MarketingDesigner.Find<DataGridView>(view, "dgDiscounts").RowCount);
				Assert.True(MarketingDesigner.Find<CheckBox>(view, "chkIsDealer").Checked);
			}
			finally
			{
				designer.Close(DiscountsId);
			}
		}

		[Fact]
		public void PriceWithADecimalPartIsTakenWhenTheDisplayLanguageDiffersFromTheNumberFormat()
		{
			// Both cultures are saved so that finally can restore them for the other tests in the
			// collection.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
			// English numbers, Czech display language
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("cs-CZ");
			UserControl view = designer.Open(DiscountsId);
			try
			{
				MarketingDesigner.FindItem(view, "btnAdd").PerformClick();
				MarketingDesigner.FindItem(view, "btnAdd").PerformClick();
				DataGridView grid = MarketingDesigner.Find<DataGridView>(view, "dgDiscounts");
				Type(grid, 0, 1, "2000.5");
				// 2000.5 has to be read with the en-US number format, because under cs-CZ the dot
				// is not the decimal separator. The cell is therefore compared with the currency's
				// own formatting of 2000.5.
				Assert.Equal(designer.Infrastructure.DefaultCurrency.FormatPrice(2000.5), grid.Rows[0].Cells[1].Value);
			}
			finally
			{
				designer.Close(DiscountsId);
				Thread.CurrentThread.CurrentCulture = culture;
				Thread.CurrentThread.CurrentUICulture = uiCulture;
			}
		}

		[Fact]
		public void WithoutTheRightToChangeSettingsTheTiersAreOnlyShown()
		{
			// LoginWithRights logs in with the named right and returns an action that restores the
			// previous login, which the outer finally calls.
			Action logBack = designer.LoginWithRights("MANAGER.SETTING");
			try
			{
				UserControl view = designer.Open(DiscountsId);
				try
				{
					int before = MarketingDesigner.Find<DataGridView>(view, "dgDiscounts").RowCount;
					ToolStripItem add = MarketingDesigner.FindItem(view, "btnAdd");
					Assert.False(add.Visible);
					// the handler itself refuses too (the button is hidden)
					view.GetType().GetMethod("btnAdd_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view, new object[] { add, EventArgs.Empty });
					Assert.Equal(before, MarketingDesigner.Find<DataGridView>(view, "dgDiscounts").RowCount);
					// The gbRegParams group is disabled as well, so its controls cannot be edited.
					Assert.False(MarketingDesigner.Find<Control>(view, "gbRegParams").Enabled);
				}
				finally
				{
					designer.Close(DiscountsId);
				}
			}
			finally
			{
				logBack();
			}
		}
	}
}
