using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Tlacitko toolbaru s vlastni kontextovou nabidkou (prave tlacitko mysi) a skupinou:
	/// tlacitka stejne nenulove Group na jednom toolbaru se chovaji jako prepinace, zaskrtnuti
	/// jednoho zrusi zaskrtnuti ostatnich a klik na tlacitko je zaskrtne.
	/// </summary>
	public class PKToolStripButton : ToolStripButton
	{
		public PKToolStripButton()
		{
		}

		public PKToolStripButton(string text, Image image)
			: base(text, image)
		{
		}

		public int Group { get; set; }

		public ContextMenuStrip ContextMenuStrip { get; set; }

		protected override void OnClick(System.EventArgs e)
		{
			if (Group != 0) Checked = true;
			base.OnClick(e);
		}

		protected override void OnCheckedChanged(System.EventArgs e)
		{
			if (Checked && Group != 0 && Owner != null)
			{
				foreach (ToolStripItem item in Owner.Items)
				{
					PKToolStripButton other = item as PKToolStripButton;
					if (other != null && other != this && other.Group == Group) other.Checked = false;
				}
			}
			base.OnCheckedChanged(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && ContextMenuStrip != null && Owner != null)
				ContextMenuStrip.Show(Owner, new Point(Bounds.Left + e.X, Bounds.Top + e.Y));
		}
	}
}
