using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Codebooks {

	#region PaintCellBitmapEventArgs

	/// <summary>
	/// Kresleni bunky mrizky AVDataGrid (udalost OnPaintCellBitmap): obsluha muze zmenit styl
	/// bunky (GridViewCellPaintingEventArgs.CellStyle) a urcit obrazek z ImageList (ImageIndex),
	/// ktery se nakresli na pozici ImageXPos, ImageYPos od leveho horniho rohu bunky. Neprazdne
	/// ContentBounds urcuji, kam se nakresli text bunky (napr. vpravo od obrazku).
	/// </summary>
	public class PaintCellBitmapEventArgs : EventArgs {

		public PaintCellBitmapEventArgs(DataGridViewCellPaintingEventArgs gridViewCellPaintingEventArgs) {
			GridViewCellPaintingEventArgs = gridViewCellPaintingEventArgs;
			ImageIndex = -1;
			ImageXPos = 2;
			ImageYPos = -1;
			ContentBounds = Rectangle.Empty;
		}

		public DataGridViewCellPaintingEventArgs GridViewCellPaintingEventArgs { get; private set; }

		public ImageList ImageList { get; set; }

		/// <summary>
		/// Index obrazku v ImageList; -1 = bez obrazku.
		/// </summary>
		public int ImageIndex { get; set; }

		public int ImageXPos { get; set; }

		/// <summary>
		/// Svisla poloha obrazku v bunce; -1 = na stred.
		/// </summary>
		public int ImageYPos { get; set; }

		public Rectangle ContentBounds { get; set; }
	}

	#endregion
}
