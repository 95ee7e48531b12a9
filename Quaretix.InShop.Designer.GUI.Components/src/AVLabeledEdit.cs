using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Editacni pole s pripojenym popiskem (Label) umistenym vedle pole v jeho rodici: vlevo,
	/// nad nebo vpravo od pole (LabelPosition) ve vzdalenosti LabelSpacing. Popisek se posouva,
	/// skryva a zakazuje spolu s polem. Prazdne pole bez fokusu ukazuje sedy EmptyText;
	/// s ClearButtonVisible ma pole tlacitko pro smazani textu, s ClearOnBack text smaze
	/// klavesa Esc. Po smazani tlacitkem nebo klavesou nastane udalost Cleared.
	/// </summary>
	public class AVLabeledEdit : TextBox
	{
		private readonly Label label = new Label();
		private readonly Label emptyLabel = new Label();
		private readonly Label clearButton = new Label();
		private LabelPosition labelPosition = LabelPosition.Left;
		private int labelSpacing = 3;
		private bool clearButtonVisible;

		public AVLabeledEdit()
		{
			label.AutoSize = true;

			emptyLabel.AutoSize = false;
			emptyLabel.ForeColor = SystemColors.GrayText;
			emptyLabel.BackColor = Color.Transparent;
			emptyLabel.Cursor = Cursors.IBeam;
			emptyLabel.Visible = false;
			emptyLabel.Click += (sender, e) => Focus();
			Controls.Add(emptyLabel);

			clearButton.Text = "\u00d7";
			clearButton.AutoSize = false;
			clearButton.TextAlign = ContentAlignment.MiddleCenter;
			clearButton.Cursor = Cursors.Default;
			clearButton.Dock = DockStyle.Right;
			clearButton.Width = 16;
			clearButton.Visible = false;
			clearButton.Click += (sender, e) => clear();
			Controls.Add(clearButton);
		}

		/// <summary>
		/// Smazani textu tlacitkem nebo klavesou Esc (ClearOnBack).
		/// </summary>
		public event EventHandler Cleared;

		#region Popisek

		/// <summary>
		/// Popisek pole; lezi v rodici pole.
		/// </summary>
		[Browsable(false)]
		public Label Label
		{
			get { return label; }
		}

		public string LabelText
		{
			get { return label.Text; }
			set { label.Text = value; UpdateLabelPosition(); }
		}

		public Font LabelFont
		{
			get { return label.Font; }
			set { label.Font = value; UpdateLabelPosition(); }
		}

		public LabelPosition LabelPosition
		{
			get { return labelPosition; }
			set { labelPosition = value; UpdateLabelPosition(); }
		}

		/// <summary>
		/// Mezera mezi popiskem a polem v pixelech.
		/// </summary>
		public int LabelSpacing
		{
			get { return labelSpacing; }
			set { labelSpacing = value; UpdateLabelPosition(); }
		}

		/// <summary>
		/// Umisti popisek k poli podle LabelPosition a LabelSpacing.
		/// </summary>
		public void UpdateLabelPosition()
		{
			Size size = label.PreferredSize;
			switch (labelPosition)
			{
				case LabelPosition.Top:
					label.Location = new Point(Left, Top - size.Height - labelSpacing);
					break;
				case LabelPosition.Right:
					label.Location = new Point(Right + labelSpacing, Top + (Math.Min(Height, PreferredHeight) - size.Height) / 2);
					break;
				default:
					label.Location = new Point(Left - size.Width - labelSpacing, Top + (Math.Min(Height, PreferredHeight) - size.Height) / 2);
					break;
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (label.Parent != null) label.Parent.Controls.Remove(label);
			if (Parent != null) Parent.Controls.Add(label);
			UpdateLabelPosition();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			UpdateLabelPosition();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateLabelPosition();
			layoutInner();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			label.Visible = Visible;
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			label.Enabled = Enabled;
		}

		#endregion

		#region Prazdny text a mazani

		/// <summary>
		/// Text zobrazeny v prazdnem poli bez fokusu.
		/// </summary>
		public string EmptyText
		{
			get { return emptyLabel.Text; }
			set { emptyLabel.Text = value; updateInner(); }
		}

		public bool ClearButtonVisible
		{
			get { return clearButtonVisible; }
			set { clearButtonVisible = value; updateInner(); }
		}

		public bool ClearOnBack { get; set; }

		private void clear()
		{
			Text = string.Empty;
			Focus();
			if (Cleared != null) Cleared(this, EventArgs.Empty);
		}

		private void layoutInner()
		{
			emptyLabel.Bounds = new Rectangle(1, 1, Math.Max(0, ClientSize.Width - 2 - (clearButton.Visible ? clearButton.Width : 0)), Math.Min(ClientSize.Height, Font.Height + 2));
		}

		private void updateInner()
		{
			emptyLabel.Visible = TextLength == 0 && !Focused && !string.IsNullOrEmpty(emptyLabel.Text);
			clearButton.Visible = clearButtonVisible && TextLength > 0 && !ReadOnly && Enabled;
			layoutInner();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			updateInner();
			base.OnTextChanged(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			updateInner();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			updateInner();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			emptyLabel.Font = Font;
			UpdateLabelPosition();
			layoutInner();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (ClearOnBack && e.KeyCode == Keys.Escape && TextLength > 0 && !ReadOnly)
			{
				clear();
				e.Handled = e.SuppressKeyPress = true;
			}
			base.OnKeyDown(e);
		}

		#endregion

		/// <summary>
		/// Sirka rozbalovaciho pole v liste podle nejdelsi polozky (a sipky), aby byla kazda cela videt.
		/// </summary>
		public static void SetWidthOfComboBox(ToolStripComboBox comboBox)
		{
			int width = 0;
			foreach (object item in comboBox.Items)
				width = Math.Max(width, TextRenderer.MeasureText(comboBox.ComboBox.GetItemText(item), comboBox.Font).Width);
			comboBox.Width = width + SystemInformation.VerticalScrollBarWidth + 8;
			comboBox.DropDownWidth = comboBox.Width;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (label.Parent != null) label.Parent.Controls.Remove(label);
				label.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
