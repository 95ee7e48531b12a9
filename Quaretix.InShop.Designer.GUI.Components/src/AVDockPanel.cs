/*
 * Builds a dock panel from an AVGradientPanel header that carries pin and close buttons, with
 * caller content added under it through PlaceControl. Clicks on the header and buttons are only
 * passed on as events. The pin button has AutoCheck off, so its Checked state, glyph and tooltip
 * change only when the owner sets PinButton.Checked. Focus entering or leaving raises OnActivate
 * or OnDeactivate, and setting Active recolours the header. Dragging the edge opposite the dock
 * side resizes the panel and leaves the final size in RestoreSize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Dokovaci panel Designeru: hlavicka s titulkem (Text), tlacitkem pro pripnuti (PinButton)
	/// a zavreni a plocha pro vlozeny prvek (PlaceControl). Panel sam stav pripnuti nemeni,
	/// jen hlasi kliknuti udalostmi; o zobrazeni rozhoduje jeho spravce (ModuleManager).
	/// Okraj na strane odvracene od ukotveni slouzi k tazeni velikosti.
	/// </summary>
	public class AVDockPanel : Panel
	{
		public delegate void AVDockPanelEventHandler(object sender);

		/// <summary>
		/// Width in pixels of the drag strip along the inner edge.
		/// </summary>
		private const int Splitter = 4;

		private readonly AVGradientPanel header = new AVGradientPanel();
		private readonly CheckBox pinButton = new CheckBox();
		private readonly Button closeButton = new Button();
		private readonly ToolTip toolTip = new ToolTip();
		private bool active;
		private string pinButtonCheckedToolTip = string.Empty;
		private string pinButtonUnCheckedToolTip = string.Empty;
		private bool resizing;
		private Point resizeStart;

		public AVDockPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			BorderStyle = BorderStyle.None;

			header.Dock = DockStyle.Top;
			header.Height = 22;
			header.DrawBottomLine = true;
			header.VerticalStringAlignment = StringAlignment.Center;
			// The right margin of 44 leaves room for the two 18 px buttons and their 2 px gaps (2
			// + 18 + 2 + 18 = 40), so the title does not run under them.
			header.TextMargin = new Padding(4, 0, 44, 0);
			// Events are raised with the panel, not the header, as the sender.
			header.Click += (sender, e) => { if (OnHeaderClick != null) OnHeaderClick(this); };
			header.DoubleClick += (sender, e) => { if (OnDockClick != null) OnDockClick(this, EventArgs.Empty); };

			closeButton.Text = "\u00d7";
			closeButton.FlatStyle = FlatStyle.Flat;
			closeButton.FlatAppearance.BorderSize = 0;
			closeButton.Size = new Size(18, 18);
			closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			closeButton.TabStop = false;
			closeButton.Click += (sender, e) => { if (OnCloseButtonClick != null) OnCloseButtonClick(this); };

			// stav prepina spravce panelu, proto AutoCheck = false
			pinButton.Appearance = Appearance.Button;
			pinButton.AutoCheck = false;
			pinButton.Text = "\u25cb";
			pinButton.TextAlign = ContentAlignment.MiddleCenter;
			pinButton.FlatStyle = FlatStyle.Flat;
			pinButton.FlatAppearance.BorderSize = 0;
			pinButton.Size = new Size(18, 18);
			pinButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			pinButton.TabStop = false;
			pinButton.Click += (sender, e) => { if (OnPinButtonClick != null) OnPinButtonClick(this); };
			// The glyph and tooltip follow Checked whoever sets it.
			pinButton.CheckedChanged += (sender, e) => updatePinButton();

			header.Controls.Add(closeButton);
			header.Controls.Add(pinButton);
			header.Resize += (sender, e) => layoutHeaderButtons();
			Controls.Add(header);
			// Places the buttons now; later placements follow header resizes.
			layoutHeaderButtons();
			// Applies the inactive colour scheme through the setter, including the header text
			// colour.
			Active = false;
		}

		#region Udalosti

		public event AVDockPanelEventHandler OnPinButtonClick;
		public event AVDockPanelEventHandler OnHeaderClick;
		public event AVDockPanelEventHandler OnCloseButtonClick;
		public event AVDockPanelEventHandler OnActivate;
		public event AVDockPanelEventHandler OnDeactivate;

		/// <summary>
		/// Dvojklik na hlavicku (prepnuti ukotveni).
		/// </summary>
		public event EventHandler OnDockClick;

		#endregion

		#region Vlastnosti

		public Control Header
		{
			get { return header; }
		}

		public CheckBox PinButton
		{
			get { return pinButton; }
		}

		/// <summary>
		/// Velikost (sirka, u panelu ukotveneho dole vyska) otevreneho panelu.
		/// </summary>
		public int RestoreSize { get; set; }

		/// <summary>
		/// Aktivni panel ma zvyraznenou hlavicku.
		/// </summary>
		public bool Active
		{
			get { return active; }
			set
			{
				active = value;
				header.ColorGradientStart = active ? SystemColors.GradientActiveCaption : SystemColors.ControlLightLight;
				header.ColorGradientEnd = active ? SystemColors.ActiveCaption : SystemColors.ControlLight;
				header.ForeColor = active ? SystemColors.ActiveCaptionText : SystemColors.ControlText;
			}
		}

		public override string Text
		{
			get { return header.Text; }
			// The title lives in the header, so the panel never shows its own Text.
			set { header.Text = value; }
		}

		public string PinButtonCheckedToolTip
		{
			get { return pinButtonCheckedToolTip; }
			set { pinButtonCheckedToolTip = value; updatePinButton(); }
		}

		public string PinButtonUnCheckedToolTip
		{
			get { return pinButtonUnCheckedToolTip; }
			set { pinButtonUnCheckedToolTip = value; updatePinButton(); }
		}

		public string CloseButtonToolTip
		{
			get { return toolTip.GetToolTip(closeButton); }
			set { toolTip.SetToolTip(closeButton, value); }
		}

		#endregion

		/// <summary>
		/// Vlozi prvek do plochy panelu (pod hlavicku); umisteni a ukotveni urci volajici.
		/// </summary>
		public void PlaceControl(Control control)
		{
			Controls.Add(control);
			// BringToFront puts the control first in the z-order. A Fill-docked control is then
			// laid out after the top-docked header and fills the space left below it.
			control.BringToFront();
		}

		private void layoutHeaderButtons()
		{
			// Buttons are centred vertically: a 22 px header with 18 px buttons gives top = 2.
			// Close sits 2 px from the right edge, and pin 2 px to the left of close.
			int top = (header.Height - closeButton.Height) / 2;
			closeButton.Location = new Point(header.Width - closeButton.Width - 2, top);
			pinButton.Location = new Point(closeButton.Left - pinButton.Width - 2, top);
		}

		private void updatePinButton()
		{
			pinButton.Text = pinButton.Checked ? "\u25cf" : "\u25cb";
			toolTip.SetToolTip(pinButton, pinButton.Checked ? pinButtonCheckedToolTip : pinButtonUnCheckedToolTip);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (OnActivate != null) OnActivate(this);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (OnDeactivate != null) OnDeactivate(this);
		}

		#region Zmena velikosti tazenim okraje

		/// <summary>
		/// The drag strip lies on the edge facing away from the dock side, for example the right
		/// edge of a left-docked panel. Fill or None docking has no strip.
		/// </summary>
		private bool onSplitter(Point p)
		{
			switch (Dock)
			{
				case DockStyle.Left: return p.X >= Width - Splitter;
				case DockStyle.Right: return p.X < Splitter;
				case DockStyle.Bottom: return p.Y < Splitter;
				case DockStyle.Top: return p.Y >= Height - Splitter;
				default: return false;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && onSplitter(e.Location))
			{
				resizing = true;
				// Screen coordinates are tracked because resizing a Right- or Bottom-docked panel
				// moves its own client origin.
				resizeStart = Control.MousePosition;
				// Capture keeps mouse messages coming when the cursor leaves the panel during the
				// drag.
				Capture = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!resizing)
			{
				Cursor = onSplitter(e.Location) ? (Dock == DockStyle.Left || Dock == DockStyle.Right ? Cursors.SizeWE : Cursors.SizeNS) : Cursors.Default;
				return;
			}
			Point position = Control.MousePosition;
			// Deltas are measured from the previous move, and resizeStart moves forward each time.
			int dx = position.X - resizeStart.X, dy = position.Y - resizeStart.Y;
			switch (Dock)
			{
				// Left and Top panels grow with positive movement, Right and Bottom panels with
				// negative movement. The size never drops below the header height.
				case DockStyle.Left: Width = Math.Max(header.Height, Width + dx); break;
				case DockStyle.Right: Width = Math.Max(header.Height, Width - dx); break;
				case DockStyle.Bottom: Height = Math.Max(header.Height, Height - dy); break;
				case DockStyle.Top: Height = Math.Max(header.Height, Height + dy); break;
			}
			resizeStart = position;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (resizing)
			{
				resizing = false;
				Capture = false;
				// The final size is stored so the owner can restore it later.
				RestoreSize = Dock == DockStyle.Left || Dock == DockStyle.Right ? Width : Height;
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// The tooltip is disposed here because it is a component, not a child control, so
			// disposing the panel would not reach it.
			if (disposing) toolTip.Dispose();
			base.Dispose(disposing);
		}
	}
}
