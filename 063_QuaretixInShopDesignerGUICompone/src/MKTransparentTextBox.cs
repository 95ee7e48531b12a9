using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Textove pole na pruhlednem pozadi (napr. vyhledavani na panelu nastenky): TextBox bez
	/// ramecku uvnitr prvku, ktery kresli jen zaobleny ramecek a propousti pozadi rodice. Udalosti
	/// a vlastnosti textu (Text, ForeColor, SelectAll, Enter, Leave, KeyPress, TextChanged) patri
	/// vnitrnimu poli.
	/// </summary>
	[DefaultEvent("TextChanged")]
	public class MKTransparentTextBox : UserControl
	{
		private readonly TextBox textBox = new TextBox();

		public MKTransparentTextBox()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = Color.Transparent;
			Padding = new Padding(6, 4, 6, 4);
			textBox.BorderStyle = BorderStyle.None;
			textBox.Dock = DockStyle.Fill;
			textBox.TextChanged += (sender, e) => OnTextChanged(e);
			textBox.KeyPress += (sender, e) => OnKeyPress(e);
			textBox.KeyDown += (sender, e) => OnKeyDown(e);
			textBox.Enter += (sender, e) => OnEnter(e);
			textBox.Leave += (sender, e) => OnLeave(e);
			Controls.Add(textBox);
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		public override Color ForeColor
		{
			get { return textBox.ForeColor; }
			set { textBox.ForeColor = value; }
		}

		[Browsable(false)]
		public TextBox TextBox
		{
			get { return textBox; }
		}

		public void SelectAll()
		{
			textBox.SelectAll();
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			textBox.BackColor = BackColor.A == 255 ? BackColor : SystemColors.Window;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle inner = new Rectangle(Padding.Left - 3, Padding.Top - 2, Width - Padding.Horizontal + 5, Height - Padding.Vertical + 3);
			using (SolidBrush brush = new SolidBrush(textBox.BackColor))
			using (Pen pen = new Pen(SystemColors.ControlDark))
				GraphicUtils.DrawRoundRectangle(e.Graphics, pen, brush, inner.X, inner.Y, inner.Width, inner.Height, 4);
		}
	}
}
