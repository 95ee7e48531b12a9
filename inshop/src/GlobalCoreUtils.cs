/*
 * Shows a modal dialog that lists a codebook grid's column headers as check boxes, each
 * pre-checked by the column's current visibility. On OK it writes each box's state back to the
 * grid column at the same index, and also to every same-named column in the grid's definition when
 * the grid has one. Cancel leaves both untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Sluzby jadra pro moduly (volane pres CoreMethodInvoker).
	/// </summary>
	public static class GlobalCoreUtils
	{
		/// <summary>
		/// Dialog viditelnosti sloupcu mrizky ciselniku; zvolene sloupce se zobrazi, ostatni skryji
		/// (i v definici mrizky, pokud ji mrizka ma).
		/// </summary>
		public static void EditGridLayout(AVDataGrid grid, string codebookName)
		{
			// The using disposes the dialog and the controls added to it once the method leaves,
			// including on the early return.
			using (Form dialog = new Form())
			{
				dialog.Text = codebookName;
				dialog.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.ClientSize = new Size(280, 320);
				ThemeColorManager.ThemeForm(dialog);

				CheckedListBox columns = new CheckedListBox();
				columns.CheckOnClick = true;
				columns.SetBounds(8, 8, 264, 270);
				columns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				// Items are added in column order, so item i stands for grid.Columns[i]; the loop
				// after the dialog depends on this index match.
				foreach (DataGridViewColumn column in grid.Columns)
					columns.Items.Add(column.HeaderText, column.Visible);

				Button ok = new Button();
				ok.Text = Designer.Infrastructure.LanguageManager.GetString(10);
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(116, 288, 75, 25);
				ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				Button cancel = new Button();
				cancel.Text = Designer.Infrastructure.LanguageManager.GetString(13);
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(197, 288, 75, 25);
				cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

				dialog.Controls.AddRange(new Control[] { columns, ok, cancel });
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;

				// Escape, Cancel or closing the window all give a result other than OK, so nothing
				// is changed.
				if (dialog.ShowDialog(Designer.frmMain) != DialogResult.OK)
					return;

				for (int i = 0; i < grid.Columns.Count; i++)
				{
					bool visible = columns.GetItemChecked(i);
					grid.Columns[i].Visible = visible;
					// Definition columns are matched by Name, not by position, and the whole list
					// is scanned for each grid column, so duplicate names all get the same
					// visibility.
					if (grid.GridDefinition != null)
						foreach (GridColumn definition in grid.GridDefinition.Columns)
							if (definition.Name == grid.Columns[i].Name)
								definition.Visible = visible;
				}
			}
		}
	}
}
