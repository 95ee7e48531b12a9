using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Tlacitko listy pro posun vybrane polozky seznamu (ListBox) nebo radku mrizky (DataGrid)
	/// nahoru nebo dolu (Direction). Obrazek a text podle smeru (UpImage, UpText, DownImage,
	/// DownText); tlacitko je dostupne, jen lze-li vybranou polozku danym smerem posunout. Posun
	/// provadi obsluha Click.
	/// </summary>
	public class MKMoveToolStrip : ToolStripButton
	{
		public enum EnumDirection
		{
			Up,
			Down
		}

		private EnumDirection direction = EnumDirection.Up;
		private Image upImage;
		private Image downImage;
		private string upText;
		private string downText;
		private ListBox listBox;
		private DataGridView dataGrid;

		public MKMoveToolStrip()
		{
		}

		public MKMoveToolStrip(IContainer container)
			: this()
		{
			if (container != null) container.Add(this);
		}

		public EnumDirection Direction
		{
			get { return direction; }
			set { direction = value; applyDirection(); }
		}

		public Image UpImage
		{
			get { return upImage; }
			set { upImage = value; applyDirection(); }
		}

		public Image DownImage
		{
			get { return downImage; }
			set { downImage = value; applyDirection(); }
		}

		public string UpText
		{
			get { return upText; }
			set { upText = value; applyDirection(); }
		}

		public string DownText
		{
			get { return downText; }
			set { downText = value; applyDirection(); }
		}

		public ListBox ListBox
		{
			get { return listBox; }
			set
			{
				if (listBox != null) listBox.SelectedIndexChanged -= target_Changed;
				listBox = value;
				if (listBox != null) listBox.SelectedIndexChanged += target_Changed;
				UpdateState();
			}
		}

		public DataGridView DataGrid
		{
			get { return dataGrid; }
			set
			{
				if (dataGrid != null) dataGrid.SelectionChanged -= target_Changed;
				dataGrid = value;
				if (dataGrid != null) dataGrid.SelectionChanged += target_Changed;
				UpdateState();
			}
		}

		private void applyDirection()
		{
			Image image = direction == EnumDirection.Up ? upImage : downImage;
			string text = direction == EnumDirection.Up ? upText : downText;
			if (image != null) Image = image;
			if (text != null) Text = ToolTipText = text;
		}

		private void target_Changed(object sender, EventArgs e)
		{
			UpdateState();
		}

		/// <summary>
		/// Dostupnost podle vybrane polozky: nahoru ne z prvni, dolu ne z posledni pozice.
		/// </summary>
		public void UpdateState()
		{
			int index = -1, count = 0;
			if (listBox != null)
			{
				index = listBox.SelectedIndex;
				count = listBox.Items.Count;
			}
			else if (dataGrid != null)
			{
				index = dataGrid.CurrentCell != null ? dataGrid.CurrentCell.RowIndex : -1;
				count = dataGrid.RowCount;
			}
			else
				return;
			Enabled = index >= 0 && (direction == EnumDirection.Up ? index > 0 : index < count - 1);
		}
	}
}
