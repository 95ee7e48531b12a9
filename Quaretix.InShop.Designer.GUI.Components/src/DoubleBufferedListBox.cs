using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// ListBox kresleny pres vyrovnavaci pamet; pri vlastnim kresleni polozek (DrawMode) neblika.
	/// </summary>
	public class DoubleBufferedListBox : ListBox
	{
		public DoubleBufferedListBox()
		{
			DoubleBuffered = true;
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}
	}
}
