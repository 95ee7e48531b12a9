/*
 * Holds a fixed table that maps each ColorElement to two colors and a gradient angle, filled once
 * by the static constructor, and applies those colors to control trees. GetColorElementData reads
 * the table and falls back to the Unknown entry for any element not registered. ThemeForm walks a
 * control and all its descendants recursively, recoloring gradient panels that opt in through
 * ThemesEnabled and the cell backgrounds of data grids. GetActiveTheme always reports the Standard
 * theme.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Barevne schema Designeru: barvy prvku vzhledu a jejich pouziti na formular nebo prvek
	/// (gradientni panely s ThemesEnabled, mrizky).
	/// </summary>
	public static class ThemeColorManager
	{
		/// <summary>
		/// Written only by the static constructor, which runs before the first use of any member;
		/// afterwards it is only read.
		/// </summary>
		private static readonly Dictionary<ColorElement, ColorElementData> colors = new Dictionary<ColorElement, ColorElementData>();

		static ThemeColorManager()
		{
			// Two shared base tints that are reused by several entries below.
			Color light = Color.FromArgb(246, 247, 250);
			Color blue = Color.FromArgb(214, 225, 240);
			set(ColorElement.Unknown, SystemColors.Control, SystemColors.Control, 90f);
			set(ColorElement.Form, Color.White, SystemColors.Control, 90f);
			set(ColorElement.FormBack, Color.White, SystemColors.Control, 90f);
			set(ColorElement.Background, light, light, 0f);
			set(ColorElement.Background1, Color.White, light, 90f);
			set(ColorElement.SecondaryBackGround, light, blue, 90f);
			set(ColorElement.BackBrush, Color.FromArgb(255, 251, 220), Color.FromArgb(255, 251, 220), 0f);
			set(ColorElement.PanelBackground, light, light, 0f);
			set(ColorElement.PanelBorder, Color.FromArgb(160, 170, 185), Color.FromArgb(160, 170, 185), 0f);
			set(ColorElement.NormalGradientPanel, Color.White, blue, 90f);
			set(ColorElement.GradientElement, Color.White, blue, 90f);
			set(ColorElement.Grid, Color.White, Color.White, 0f);
			set(ColorElement.GridCells, Color.White, Color.White, 0f);
			set(ColorElement.GridAltCells, Color.FromArgb(240, 243, 248), Color.FromArgb(240, 243, 248), 0f);
			set(ColorElement.LocalGrid, Color.FromArgb(250, 250, 235), Color.FromArgb(250, 250, 235), 0f);
			set(ColorElement.IGroupBackColor, Color.FromArgb(235, 240, 248), Color.FromArgb(235, 240, 248), 0f);
			set(ColorElement.IGroupAlternateRowBackColor, Color.FromArgb(245, 247, 252), Color.FromArgb(245, 247, 252), 0f);
			set(ColorElement.TreeView_SelectedItemBackground, Color.FromArgb(196, 216, 240), Color.FromArgb(196, 216, 240), 0f);
			set(ColorElement.TreeViewSelectedControlText, Color.FromArgb(0, 51, 153), Color.FromArgb(0, 51, 153), 0f);
			set(ColorElement.ToolbarItemSelectedShadow, Color.FromArgb(150, 170, 200), Color.FromArgb(150, 170, 200), 0f);
			set(ColorElement.ListBoxHotTrackBackColor, Color.FromArgb(229, 238, 250), Color.FromArgb(229, 238, 250), 0f);
			set(ColorElement.HighlightBackground, Color.FromArgb(255, 240, 200), Color.FromArgb(255, 240, 200), 0f);
			set(ColorElement.CheckedListHighlight, Color.FromArgb(220, 240, 220), Color.FromArgb(220, 240, 220), 0f);
			set(ColorElement.ProductListGridUnAvailableBackground, Color.FromArgb(255, 225, 225), Color.FromArgb(255, 225, 225), 0f);
			set(ColorElement.ProductListGridWaitingForDelivery, Color.FromArgb(255, 245, 210), Color.FromArgb(255, 245, 210), 0f);
			set(ColorElement.ProductListGridFinishedBackground, Color.FromArgb(225, 245, 225), Color.FromArgb(225, 245, 225), 0f);
			set(ColorElement.New, Color.FromArgb(210, 230, 255), Color.FromArgb(210, 230, 255), 0f);
			set(ColorElement.Processing, Color.FromArgb(255, 240, 200), Color.FromArgb(255, 240, 200), 0f);
			set(ColorElement.PendingOrders, Color.FromArgb(255, 225, 190), Color.FromArgb(255, 225, 190), 0f);
			set(ColorElement.PartiallyExecuted, Color.FromArgb(235, 225, 255), Color.FromArgb(235, 225, 255), 0f);
			set(ColorElement.Shipped, Color.FromArgb(215, 240, 240), Color.FromArgb(215, 240, 240), 0f);
			set(ColorElement.Completed, Color.FromArgb(220, 245, 220), Color.FromArgb(220, 245, 220), 0f);
			set(ColorElement.OrderCanceled, Color.FromArgb(230, 230, 230), Color.FromArgb(230, 230, 230), 0f);
			set(ColorElement.PhoneCall, Color.FromArgb(255, 220, 235), Color.FromArgb(255, 220, 235), 0f);
		}

		/// <summary>
		/// Entries whose two colors are equal give a flat color whatever the angle; the entries
		/// with a 90 angle and two colors describe a gradient.
		/// </summary>
		private static void set(ColorElement element, Color first, Color second, float angle)
		{
			// Assignment through the indexer means a second set for the same element overwrites
			// the first, so the last call wins.
			colors[element] = new ColorElementData(first, second, angle);
		}

		/// <summary>
		/// Barvy prvku; neznamy prvek dostane barvy prvku Unknown.
		/// </summary>
		public static ColorElementData GetColorElementData(ColorElement element)
		{
			ColorElementData data;
			// Example: an element with no entry gets the Unknown data, that is
			// SystemColors.Control for both colors and angle 90.
			if (!colors.TryGetValue(element, out data)) data = colors[ColorElement.Unknown];
			// A new ColorElementData is built from the stored values, so the caller does not
			// receive the object held in the table.
			return new ColorElementData(data.FirstColor, data.SecondColor, data.GradientAngle);
		}

		/// <summary>
		/// Schema, podle ktereho se prvky barvi; knihovna ma jedno, standardni.
		/// </summary>
		public static Enums.ComponentThemes GetActiveTheme()
		{
			// Always Standard; no other theme can be returned.
			return Enums.ComponentThemes.Standard;
		}

		/// <summary>
		/// Obarvi prvek a vsechny jeho podprvky podle schematu.
		/// </summary>
		public static void ThemeForm(Control control)
		{
			if (control == null) return;

			AVGradientPanel panel = control as AVGradientPanel;
			// Panels with ThemesEnabled off keep their own gradient colors.
			if (panel != null && panel.ThemesEnabled)
			{
				ColorElementData data = GetColorElementData(ColorElement.NormalGradientPanel);
				panel.ColorGradientStart = data.FirstColor;
				panel.ColorGradientEnd = data.SecondColor;
				panel.GradientAngle = data.GradientAngle;
			}

			DataGridView grid = control as DataGridView;
			if (grid != null)
			{
				// Grids use only the first color of the GridCells and GridAltCells entries, as
				// flat backgrounds for normal and alternating rows.
				grid.DefaultCellStyle.BackColor = GetColorElementData(ColorElement.GridCells).FirstColor;
				grid.AlternatingRowsDefaultCellStyle.BackColor = GetColorElementData(ColorElement.GridAltCells).FirstColor;
			}

			// Recursion reaches every nested control, so calling this on a form themes the whole
			// form.
			foreach (Control child in control.Controls)
				ThemeForm(child);
		}
	}
}
