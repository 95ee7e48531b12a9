using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// NumericUpDown, ktery pri vstupu (SelectAllOnFocus) oznaci celou hodnotu, takze ji
	/// uzivatel rovnou prepise.
	/// </summary>
	public class PKNumericUpDown : NumericUpDown
	{
		public PKNumericUpDown()
		{
		}

		public PKNumericUpDown(System.ComponentModel.IContainer container)
			: this()
		{
			if (container != null) container.Add(this);
		}

		public bool SelectAllOnFocus { get; set; }

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (SelectAllOnFocus)
				Select(0, Text.Length);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp(mevent);
			// kliknuti do pole by jinak oznaceni zrusilo
			if (SelectAllOnFocus && Focused && mevent.Button == MouseButtons.Left)
				Select(0, Text.Length);
		}
	}
}
