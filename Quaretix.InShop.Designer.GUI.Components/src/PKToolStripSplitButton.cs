using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Delene tlacitko toolbaru, ktere muze byt zaskrtnute (vybrana volba je zvyraznena
	/// ramem a podbarvenim) a ma vlastni kontextovou nabidku (prave tlacitko mysi).
	/// </summary>
	public class PKToolStripSplitButton : ToolStripSplitButton
	{
		private bool isChecked;

		public bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value) return;
				isChecked = value;
				Invalidate();
			}
		}

		public ContextMenuStrip ContextMenuStrip { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (isChecked)
			{
				Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
				using (Brush brush = new SolidBrush(Color.FromArgb(80, SystemColors.Highlight)))
					e.Graphics.FillRectangle(brush, r);
				e.Graphics.DrawRectangle(SystemPens.Highlight, r);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && ContextMenuStrip != null && Owner != null)
				ContextMenuStrip.Show(Owner, new Point(Bounds.Left + e.X, Bounds.Top + e.Y));
		}
	}
}
