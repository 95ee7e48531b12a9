/*
 * Keeps a Label beside an owner control without making it the owner's child. The label is moved
 * into whatever parent the owner has. It is repositioned whenever the owner moves or resizes, and
 * whenever its own text, font, position or spacing changes. It follows changes to the owner's
 * visibility and enabled state. Disposing the owner removes the label and disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Popisek pripojeny k prvku: lezi v rodici prvku vlevo, nad nebo vpravo od nej (Position) ve
	/// vzdalenosti Spacing a posouva, skryva a zakazuje se spolu s nim.
	/// </summary>
	internal class AttachedLabel
	{
		private readonly Control owner;
		private readonly Label label = new Label();
		private LabelPosition position = LabelPosition.Left;
		private int spacing = 3;

		public AttachedLabel(Control owner)
		{
			this.owner = owner;
			label.AutoSize = true;
			owner.ParentChanged += (sender, e) =>
			{
				// Detaches the label from its old parent first, so it is never left behind when
				// the owner moves to another container.
				if (label.Parent != null) label.Parent.Controls.Remove(label);
				if (owner.Parent != null) owner.Parent.Controls.Add(label);
				UpdatePosition();
			};
			owner.LocationChanged += (sender, e) => UpdatePosition();
			owner.SizeChanged += (sender, e) => UpdatePosition();
			owner.VisibleChanged += (sender, e) => label.Visible = owner.Visible;
			owner.EnabledChanged += (sender, e) => label.Enabled = owner.Enabled;
			owner.Disposed += (sender, e) =>
			{
				if (label.Parent != null) label.Parent.Controls.Remove(label);
				label.Dispose();
			};
		}

		public Label Label
		{
			get { return label; }
		}

		public string Text
		{
			get { return label.Text; }
			set { label.Text = value; UpdatePosition(); }
		}

		public Font Font
		{
			get { return label.Font; }
			set { label.Font = value; UpdatePosition(); }
		}

		public LabelPosition Position
		{
			get { return position; }
			set { position = value; UpdatePosition(); }
		}

		public int Spacing
		{
			get { return spacing; }
			set { spacing = value; UpdatePosition(); }
		}

		public void UpdatePosition()
		{
			Size size = label.PreferredSize;
			switch (position)
			{
				case LabelPosition.Top:
					label.Location = new Point(owner.Left, owner.Top - size.Height - spacing);
					break;
				case LabelPosition.Right:
					label.Location = new Point(owner.Right + spacing, owner.Top + (owner.Height - size.Height) / 2);
					break;
				default:
					// Left is the default position. For example, an owner at (100, 50) with height
					// 20, a 40x13 label and spacing 3 places the label at (57, 53); it is centred
					// vertically using integer division.
					label.Location = new Point(owner.Left - size.Width - spacing, owner.Top + (owner.Height - size.Height) / 2);
					break;
			}
		}
	}
}
