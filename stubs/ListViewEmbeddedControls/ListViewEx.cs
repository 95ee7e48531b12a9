// Stand-in for the outside "ListViewEmbeddedControls" library (a ListView that hosts controls in its
// cells), which no package registry serves. Only the member its callers use is provided:
// AddEmbeddedControl(control, column, row, dock). The controls follow their cell when the list is
// resized, scrolled or its columns change, and are removed with their row.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ListViewEmbeddedControls
{
	/// <summary>
	/// ListView (Details) s prvky vlozenymi do bunek.
	/// </summary>
	public class ListViewEx : ListView
	{
		private const int WM_PAINT = 0x000F;
		private const int WM_HSCROLL = 0x0114;
		private const int WM_VSCROLL = 0x0115;

		private class EmbeddedControl
		{
			public Control Control;
			public int Column;
			public ListViewItem Item;
			public DockStyle Dock;
		}

		private readonly List<EmbeddedControl> embedded = new List<EmbeddedControl>();

		/// <summary>
		/// Vlozi prvek do bunky (sloupec column, radek row); dock urcuje, jak bunku vyplni
		/// (Left/Right: puvodni sirka na okraji bunky, Top/Bottom: puvodni vyska, Fill: cela bunka,
		/// None: puvodni velikost na stredu).
		/// </summary>
		public void AddEmbeddedControl(Control control, int column, int row, DockStyle dock)
		{
			embedded.Add(new EmbeddedControl { Control = control, Column = column, Item = Items[row], Dock = dock });
			Controls.Add(control);
			repositionControls();
		}

		private Rectangle cellBounds(ListViewItem item, int column)
		{
			Rectangle row = item.GetBounds(ItemBoundsPortion.Entire);
			int left = row.Left;
			foreach (ColumnHeader header in Columns)
				if (header.DisplayIndex < Columns[column].DisplayIndex) left += header.Width;
			return new Rectangle(left, row.Top, Columns[column].Width, row.Height);
		}

		private void repositionControls()
		{
			for (int i = embedded.Count - 1; i >= 0; i--)
			{
				EmbeddedControl ec = embedded[i];
				if (ec.Item.ListView != this || ec.Column >= Columns.Count)
				{
					// radek byl odebran
					Controls.Remove(ec.Control);
					ec.Control.Dispose();
					embedded.RemoveAt(i);
					continue;
				}

				Rectangle cell = cellBounds(ec.Item, ec.Column);
				Rectangle r;
				switch (ec.Dock)
				{
					case DockStyle.Left: r = new Rectangle(cell.Left, cell.Top, ec.Control.Width, cell.Height); break;
					case DockStyle.Right: r = new Rectangle(cell.Right - ec.Control.Width, cell.Top, ec.Control.Width, cell.Height); break;
					case DockStyle.Top: r = new Rectangle(cell.Left, cell.Top, cell.Width, ec.Control.Height); break;
					case DockStyle.Bottom: r = new Rectangle(cell.Left, cell.Bottom - ec.Control.Height, cell.Width, ec.Control.Height); break;
					case DockStyle.None:
						r = new Rectangle(cell.Left + (cell.Width - ec.Control.Width) / 2, cell.Top + (cell.Height - ec.Control.Height) / 2,
							ec.Control.Width, ec.Control.Height);
						break;
					default: r = cell; break;
				}
				bool visible = r.Bottom > headerHeight() && r.Top < ClientSize.Height;
				if (ec.Control.Bounds != r) ec.Control.Bounds = r;
				if (ec.Control.Visible != visible) ec.Control.Visible = visible;
			}
		}

		/// <summary>
		/// Horni okraj plochy radku (pod hlavickou sloupcu).
		/// </summary>
		private int headerHeight()
		{
			ListViewItem top = Items.Count > 0 ? TopItem : null;
			return top != null ? top.GetBounds(ItemBoundsPortion.Entire).Top : 0;
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == WM_PAINT || m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL)
				repositionControls();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			repositionControls();
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			repositionControls();
		}

		protected override void OnColumnReordered(ColumnReorderedEventArgs e)
		{
			base.OnColumnReordered(e);
			BeginInvoke((MethodInvoker)repositionControls);
		}
	}
}
