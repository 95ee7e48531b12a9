using System.Collections.Generic;
using System.Drawing;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Seznam pojmenovanych barev; IndexOf(Color) hleda barvu podle hodnoty ARGB.
	/// </summary>
	public class NamedColorList : List<NamedColor>
	{
		public int IndexOf(Color color)
		{
			for (int i = 0; i < Count; i++)
				if (this[i] != null && this[i].Value.ToArgb() == color.ToArgb())
					return i;
			return -1;
		}
	}
}
