/*
 * Shows one message at a time from a BindingList of WarningItem objects. It draws a gradient
 * background and frame chosen by the panel style, and an icon chosen by the shown item's style.
 * Every list change flows through ListChanged into itemsChanged, which clamps the selection and
 * calls updateView. updateView fills in the text, counter and buttons, switches the two timers on
 * or off, and requests layout and repaint. OnLayout places the controls from the right edge
 * leftwards and gives the text label the width that remains, while BeginUpdate and EndUpdate hold
 * back this refresh during bulk changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Media;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Panel zprav (informace, varovani, chyby) nad formularem nebo agendou. Zobrazuje vzdy jednu
	/// zpravu z Items (SelectedIndex) s ikonou podle jejiho druhu, textem v jednoduchem HTML
	/// (AVHTMLLabel, odkazy vyvolaji OnLinkClick) a pripadne tlacitkem akce (OnActionButtonClick
	/// s klicem zpravy). Vice zprav se prochazi sipkami (ArrowsLayout) s pocitadlem "1/3"
	/// (CounterVisible), s AutoChange se strida samo po Period setinach sekundy. S CanClose lze
	/// zpravu zavrit (posledni jen s CloseLastEnabled), docasne zpravy (AddTemp...) zmizi samy.
	/// S AutoHide je panel bez zprav skryty. Pridani zpravy muze zaznit (SoundsEnabled a priznaky
	/// pro druhy zprav).
	/// </summary>
	public class WarningPanel : UserControl
	{
		/// <summary>
		/// A BindingList is used so that every Add, RemoveAt or Clear, including through the public
		/// Items property, raises ListChanged and refreshes the panel.
		/// </summary>
		private readonly BindingList<WarningItem> items = new BindingList<WarningItem>();
		private readonly AVHTMLLabel textLabel = new AVHTMLLabel();
		private readonly Label counterLabel = new Label();
		private readonly Button previousButton = new Button();
		private readonly Button nextButton = new Button();
		private readonly Button closeButton = new Button();
		private readonly Button actionButton = new Button();
		/// <summary>
		/// changeTimer drives AutoChange rotation, and expireTimer checks temporary messages once a
		/// second.
		/// </summary>
		private readonly Timer changeTimer = new Timer();
		private readonly Timer expireTimer = new Timer();

		private WarningPanelStyle style = WarningPanelStyle.Standard;
		private ArrowsLayout arrowsLayout = ArrowsLayout.Horizontal;
		private IconSize iconSize = IconSize.Small;
		/// <summary>
		/// Kept within 0 to Count-1 while there are messages and at -1 when the list is empty, by
		/// the SelectedIndex setter and by itemsChanged.
		/// </summary>
		private int selectedIndex = -1;
		private bool autoHide;
		private bool autoChange;
		private bool canClose;
		private bool counterVisible = true;
		private int period = 500;
		private int topMargin = 4;
		private Color backgroundColorStart = Color.White;
		private Color backgroundColorEnd = Color.FromArgb(255, 251, 220);
		private Color frameColor = Color.FromArgb(230, 200, 120);
		private FontStyle textStyle = FontStyle.Regular;
		/// <summary>
		/// Set by SuspendTimer; it stops only the rotation timer, so temporary messages keep
		/// expiring.
		/// </summary>
		private bool timerSuspended;
		/// <summary>
		/// Nesting depth of BeginUpdate calls. While it is above zero, list changes do not refresh
		/// the view, move the selection or play sounds.
		/// </summary>
		private int updating;

		public WarningPanel()
		{
			// The panel paints its own gradient and frame, double-buffered, and ResizeRedraw
			// repaints the whole gradient whenever the size changes.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			Padding = new Padding(2);
			Size = new Size(400, 40);

			textLabel.BackColor = Color.Transparent;
			// Link clicks in the message text are forwarded with the panel as the sender.
			textLabel.LinkClicked += (sender, e) => { if (OnLinkClick != null) OnLinkClick(this, e); };
			Controls.Add(textLabel);

			counterLabel.AutoSize = true;
			counterLabel.BackColor = Color.Transparent;
			counterLabel.ForeColor = SystemColors.GrayText;
			Controls.Add(counterLabel);

			prepareButton(previousButton, "\u25c4");
			previousButton.Click += (sender, e) => ShowPrevious();
			prepareButton(nextButton, "\u25ba");
			nextButton.Click += (sender, e) => ShowNext();
			prepareButton(closeButton, "\u00d7");
			closeButton.Click += (sender, e) => CloseSelected();

			actionButton.AutoSize = true;
			actionButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			actionButton.UseVisualStyleBackColor = true;
			actionButton.Click += actionButton_Click;
			Controls.Add(actionButton);

			items.ListChanged += (sender, e) => itemsChanged();
			changeTimer.Tick += (sender, e) => ShowNext();
			expireTimer.Interval = 1000;
			expireTimer.Tick += (sender, e) => removeExpired();

			TextColor = SystemColors.InfoText;
			H1Color = Color.Black;
			H1Size = 14f;
			// Runs once with an empty list, so the arrows, counter, close and action buttons start
			// hidden.
			updateView();
		}

		/// <summary>
		/// Builds a borderless 18x18 glyph button in a 7-point font that is skipped by Tab, and
		/// adds it to the panel.
		/// </summary>
		private void prepareButton(Button button, string text)
		{
			button.Text = text;
			button.FlatStyle = FlatStyle.Flat;
			button.FlatAppearance.BorderSize = 0;
			button.BackColor = Color.Transparent;
			button.Font = new Font(Font.FontFamily, 7f);
			button.Size = new Size(18, 18);
			button.TabStop = false;
			Controls.Add(button);
		}

		#region Udalosti

		/// <summary>
		/// Stisk tlacitka akce zpravy.
		/// </summary>
		public event EventHandler<WarningButtonEventArgs> OnActionButtonClick;

		/// <summary>
		/// Kliknuti na odkaz v textu zpravy.
		/// </summary>
		public event LinkClickedEventHandler OnLinkClick;

		/// <summary>
		/// Dvojklik na ikonu zpravy.
		/// </summary>
		public event EventHandler OnIconDoubleClick;

		/// <summary>
		/// Zavreni zpravy uzivatelem (klic a zprava).
		/// </summary>
		public event EventHandler<WarningButtonEventArgs> OnItemClosed;

		#endregion

		#region Vlastnosti

		/// <summary>
		/// Zpravy panelu; zmena seznamu panel hned prekresli.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BindingList<WarningItem> Items
		{
			get { return items; }
		}

		/// <summary>
		/// Prvek, ke kteremu panel patri (formular nebo agenda).
		/// </summary>
		[Browsable(false)]
		public Control Owner { get; set; }

		public WarningPanelStyle Style
		{
			get { return style; }
			set { style = value; Invalidate(); }
		}

		public ArrowsLayout ArrowsLayout
		{
			get { return arrowsLayout; }
			set { arrowsLayout = value; PerformLayout(); }
		}

		public IconSize IconSize
		{
			get { return iconSize; }
			set { iconSize = value; PerformLayout(); Invalidate(); }
		}

		/// <summary>
		/// Index zobrazene zpravy; -1 = zadna.
		/// </summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				// Clamps the requested index. For example, with 3 messages a value of 7 selects 2,
				// a value of -5 selects 0, and with no messages the result is always -1.
				selectedIndex = items.Count == 0 ? -1 : Math.Max(0, Math.Min(value, items.Count - 1));
				updateView();
			}
		}

		/// <summary>
		/// Zobrazena zprava, jinak null.
		/// </summary>
		[Browsable(false)]
		public WarningItem SelectedItem
		{
			get { return selectedIndex >= 0 && selectedIndex < items.Count ? items[selectedIndex] : null; }
		}

		public bool AutoHide
		{
			get { return autoHide; }
			set { autoHide = value; updateView(); }
		}

		/// <summary>
		/// Zpravy se samy stridaji po Period setinach sekundy.
		/// </summary>
		public bool AutoChange
		{
			get { return autoChange; }
			set { autoChange = value; updateTimers(); }
		}

		/// <summary>
		/// Doba zobrazeni jedne zpravy pri AutoChange v setinach sekundy.
		/// </summary>
		public int Period
		{
			get { return period; }
			// The value is in hundredths of a second and is kept at least 1. updateTimers
			// multiplies it by 10, so the default 500 gives a 5000 ms interval.
			set { period = Math.Max(1, value); updateTimers(); }
		}

		public bool CanClose
		{
			get { return canClose; }
			set { canClose = value; updateView(); }
		}

		/// <summary>
		/// Zavrit lze i posledni zpravu.
		/// </summary>
		public bool CloseLastEnabled { get; set; }

		public bool CounterVisible
		{
			get { return counterVisible; }
			set { counterVisible = value; updateView(); }
		}

		/// <summary>
		/// Odsazeni ikony a ovladacich prvku od horniho okraje.
		/// </summary>
		public int TopMargin
		{
			get { return topMargin; }
			set { topMargin = value; PerformLayout(); Invalidate(); }
		}

		public Color BackgroundColorStart
		{
			get { return backgroundColorStart; }
			set { backgroundColorStart = value; Invalidate(); }
		}

		public Color BackgroundColorEnd
		{
			get { return backgroundColorEnd; }
			set { backgroundColorEnd = value; Invalidate(); }
		}

		public Color FrameColor
		{
			get { return frameColor; }
			set { frameColor = value; Invalidate(); }
		}

		public Color TextColor
		{
			get { return textLabel.ForeColor; }
			set { textLabel.ForeColor = value; }
		}

		public FontStyle TextStyle
		{
			get { return textStyle; }
			set { textStyle = value; textLabel.Font = new Font(Font, value); }
		}

		public Color H1Color
		{
			get { return textLabel.H1Color; }
			set { textLabel.H1Color = value; }
		}

		public float H1Size
		{
			get { return textLabel.H1Size; }
			set { textLabel.H1Size = value; }
		}

		public bool SoundsEnabled { get; set; }
		public bool SoundForInfoEnabled { get; set; }
		public bool SoundForLightWarningEnabled { get; set; }
		public bool SoundForAnnouncementEnabled { get; set; }
		public bool SoundForOfferEnabled { get; set; }

		/// <summary>
		/// Text zobrazene zpravy; nastaveni nahradi vsechny zpravy jednou informaci.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return SelectedItem != null ? SelectedItem.Text : string.Empty; }
			set
			{
				// Clear raises ListChanged and empties the view. A null or empty value leaves the
				// panel with no messages.
				items.Clear();
				if (!string.IsNullOrEmpty(value)) AddInfo(value);
			}
		}

		#endregion

		#region Pridavani a odebirani zprav

		public void AddInfo(string text)
		{
			AddInfo(text, null, null, null);
		}

		public void AddInfo(string text, string buttonText, string key, string category)
		{
			add(new WarningItem(WarningPanelStyle.Info, text, buttonText, key, category));
		}

		public void AddWarning(string text)
		{
			AddWarning(text, null, null, null);
		}

		public void AddWarning(string text, string buttonText, string key)
		{
			AddWarning(text, buttonText, key, null);
		}

		public void AddWarning(string text, string buttonText, string key, string category)
		{
			add(new WarningItem(WarningPanelStyle.Standard, text, buttonText, key, category));
		}

		public void AddStrongWarning(string text)
		{
			AddStrongWarning(text, null, null, null);
		}

		public void AddStrongWarning(string text, string buttonText, string key)
		{
			AddStrongWarning(text, buttonText, key, null);
		}

		public void AddStrongWarning(string text, string buttonText, string key, string category)
		{
			add(new WarningItem(WarningPanelStyle.StrongWarning, text, buttonText, key, category));
		}

		public void AddError(string text)
		{
			AddError(text, null, null, null);
		}

		public void AddError(string text, string buttonText, string key)
		{
			AddError(text, buttonText, key, null);
		}

		public void AddError(string text, string buttonText, string key, string category)
		{
			add(new WarningItem(WarningPanelStyle.Red, text, buttonText, key, category));
		}

		/// <summary>
		/// Lehke varovani, ktere po case duration zmizi.
		/// </summary>
		public void AddTempLightWarning(string text, string buttonText, string key, string category, TimeSpan duration)
		{
			addTemp(WarningPanelStyle.LightWarning, text, buttonText, key, category, duration);
		}

		/// <summary>
		/// Potvrzeni uspechu, ktere po case duration zmizi.
		/// </summary>
		public void AddTempOKInfo(string text, string buttonText, string key, string category, TimeSpan duration)
		{
			addTemp(WarningPanelStyle.OK, text, buttonText, key, category, duration);
		}

		/// <summary>
		/// Silne varovani, ktere po case duration zmizi.
		/// </summary>
		public void AddTempStrongWarning(string text, string buttonText, string key, string category, TimeSpan duration)
		{
			addTemp(WarningPanelStyle.StrongWarning, text, buttonText, key, category, duration);
		}

		/// <summary>
		/// Tip k praci s programem.
		/// </summary>
		public void AddTip(string text, string buttonText, string key, string category)
		{
			add(new WarningItem(WarningPanelStyle.Tip, text, buttonText, key, category));
		}

		/// <summary>
		/// Oznameni (rozesilka).
		/// </summary>
		public void AddMailing(string text, string buttonText, string key, string category)
		{
			add(new WarningItem(WarningPanelStyle.Announcement, text, buttonText, key, category));
		}

		/// <summary>
		/// Nabidka.
		/// </summary>
		public void AddOffer(string text, string buttonText, string key, string category)
		{
			add(new WarningItem(WarningPanelStyle.Offer, text, buttonText, key, category));
		}

		/// <summary>
		/// Oblibena zprava.
		/// </summary>
		public void AddFavorite(string text, string buttonText, string key, string category)
		{
			add(new WarningItem(WarningPanelStyle.Favorite, text, buttonText, key, category));
		}

		private void addTemp(WarningPanelStyle itemStyle, string text, string buttonText, string key, string category, TimeSpan duration)
		{
			WarningItem item = new WarningItem(itemStyle, text, buttonText, key, category);
			// Expiry is measured from now. Because removeExpired runs only once a second, a
			// message can stay up to about a second longer than duration.
			item.Expires = DateTime.Now + duration;
			add(item);
		}

		private void add(WarningItem item)
		{
			// Add already raises ListChanged and refreshes the view. The newest message is then
			// selected explicitly, the view is refreshed again, and its sound is played. Inside
			// BeginUpdate all three of these steps are skipped.
			items.Add(item);
			if (updating > 0) return;
			selectedIndex = items.Count - 1;
			updateView();
			playSound(item.Style);
		}

		/// <summary>
		/// Odebere vsechny zpravy.
		/// </summary>
		public void ClearAll()
		{
			items.Clear();
		}

		/// <summary>
		/// Odebere zpravy dane kategorie (porovnani bez ohledu na velikost pismen).
		/// </summary>
		public void ClearAll(string category)
		{
			// The loop walks backwards so that RemoveAt does not shift the items still to be
			// checked. Two null categories compare equal, so passing null removes the messages
			// with no category.
			for (int i = items.Count - 1; i >= 0; i--)
				if (string.Equals(items[i].Category, category, StringComparison.OrdinalIgnoreCase))
					items.RemoveAt(i);
		}

		/// <summary>
		/// Zobrazi prvni zpravu.
		/// </summary>
		public void ShowFirst()
		{
			SelectedIndex = 0;
		}

		public void ShowNext()
		{
			// Wraps around the list. For example, with 3 messages, index 2 goes to 0.
			if (items.Count > 0) SelectedIndex = (selectedIndex + 1) % items.Count;
		}

		public void ShowPrevious()
		{
			// Adding Count before the modulo keeps the result non-negative. For example, with 3
			// messages, index 0 goes to (0-1+3)%3 = 2.
			if (items.Count > 0) SelectedIndex = (selectedIndex - 1 + items.Count) % items.Count;
		}

		/// <summary>
		/// Zavre zobrazenou zpravu (posledni zpravu jen s CloseLastEnabled).
		/// </summary>
		public void CloseSelected()
		{
			WarningItem item = SelectedItem;
			// The last remaining message stays unless CloseLastEnabled is set, matching the close
			// button's visibility in updateView.
			if (item == null || (items.Count == 1 && !CloseLastEnabled)) return;
			// The removal refreshes the panel through itemsChanged. The following message slides
			// into the same index, or the selection moves to the new last message. The event is
			// raised afterwards with the removed item.
			items.RemoveAt(selectedIndex);
			if (OnItemClosed != null) OnItemClosed(this, new WarningButtonEventArgs(item.Key, item));
		}

		/// <summary>
		/// Zobrazi dalsi zpravu (jako AutoChange).
		/// </summary>
		public void Rotate()
		{
			ShowNext();
		}

		/// <summary>
		/// Pozastavi a obnovi stridani zprav (AutoChange), napr. kdyz je nad panelem mys.
		/// </summary>
		public void SuspendTimer()
		{
			timerSuspended = true;
			updateTimers();
		}

		public void ResumeTimer()
		{
			timerSuspended = false;
			updateTimers();
		}

		/// <summary>
		/// Hromadne zmeny zprav: panel se prekresli az po EndUpdate.
		/// </summary>
		public void BeginUpdate()
		{
			updating++;
		}

		public void EndUpdate()
		{
			// Only the call that brings the depth back to zero refreshes the view, and extra
			// EndUpdate calls are ignored. The selection is clamped but does not move to the
			// newest message, and no sounds play for the batch.
			if (updating > 0 && --updating == 0) itemsChanged();
		}

		private void removeExpired()
		{
			DateTime now = DateTime.Now;
			// The loop walks backwards for the same reason as ClearAll. Each removal refreshes the
			// view, and once no temporary messages remain, updateTimers turns this timer off.
			for (int i = items.Count - 1; i >= 0; i--)
				if (items[i].Expires <= now)
					items.RemoveAt(i);
		}

		private void itemsChanged()
		{
			if (updating > 0) return;
			// Keeps the selection inside the list after removals and picks the first message when
			// the list goes from empty to non-empty.
			if (selectedIndex >= items.Count) selectedIndex = items.Count - 1;
			if (selectedIndex < 0 && items.Count > 0) selectedIndex = 0;
			updateView();
		}

		private void playSound(WarningPanelStyle itemStyle)
		{
			// SoundsEnabled gates every sound. Red messages and styles not listed here play
			// regardless of the per-kind flags, while the info-like kinds also need their own
			// flag.
			if (!SoundsEnabled) return;
			switch (itemStyle)
			{
				case WarningPanelStyle.Info:
				case WarningPanelStyle.Help:
				case WarningPanelStyle.OK:
				case WarningPanelStyle.Tip:
				case WarningPanelStyle.Favorite:
					if (SoundForInfoEnabled) SystemSounds.Asterisk.Play();
					break;
				case WarningPanelStyle.Announcement:
					if (SoundForAnnouncementEnabled) SystemSounds.Asterisk.Play();
					break;
				case WarningPanelStyle.Offer:
					if (SoundForOfferEnabled) SystemSounds.Asterisk.Play();
					break;
				case WarningPanelStyle.LightWarning:
				case WarningPanelStyle.Light:
					if (SoundForLightWarningEnabled) SystemSounds.Exclamation.Play();
					break;
				case WarningPanelStyle.Red:
					SystemSounds.Hand.Play();
					break;
				default:
					SystemSounds.Exclamation.Play();
					break;
			}
		}

		private void actionButton_Click(object sender, EventArgs e)
		{
			WarningItem item = SelectedItem;
			if (item != null && OnActionButtonClick != null)
				OnActionButtonClick(this, new WarningButtonEventArgs(item.Key, item));
		}

		#endregion

		#region Zobrazeni

		private void updateTimers()
		{
			// Re-set on every refresh. Rotation runs only with more than one message and neither
			// suspended nor hosted in a form designer.
			changeTimer.Interval = period * 10;
			changeTimer.Enabled = autoChange && !timerSuspended && items.Count > 1 && !DesignMode;
			bool temporary = false;
			foreach (WarningItem item in items)
				temporary |= item.Expires != DateTime.MaxValue;
			expireTimer.Enabled = temporary && !DesignMode;
		}

		private void updateView()
		{
			WarningItem item = SelectedItem;
			textLabel.Text = item != null ? item.Text : string.Empty;
			actionButton.Text = item != null ? item.ButtonText ?? string.Empty : string.Empty;
			// The action button shows only for a message with button text; its click hands the
			// message's key to OnActionButtonClick.
			actionButton.Visible = item != null && !string.IsNullOrEmpty(item.ButtonText);
			bool many = items.Count > 1;
			previousButton.Visible = nextButton.Visible = many;
			counterLabel.Visible = many && counterVisible;
			// The counter is one-based. For example, the second of five messages shows "2/5".
			counterLabel.Text = many ? string.Format("{0}/{1}", selectedIndex + 1, items.Count) : string.Empty;
			// The close button appears only when a click on it could actually remove the message,
			// following the same rule as CloseSelected.
			closeButton.Visible = canClose && item != null && (many || CloseLastEnabled);
			if (autoHide) Visible = items.Count > 0;
			updateTimers();
			// The texts are set before layout, so the auto-sized counter and action button already
			// have their final widths when OnLayout places them.
			PerformLayout();
			Invalidate();
		}

		private int iconPixels
		{
			// The IconSize value is used directly as the icon's edge length in pixels.
			get { return (int)iconSize; }
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			Rectangle area = new Rectangle(Padding.Left, Padding.Top, Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical));
			int top = area.Top + topMargin;
			int right = area.Right - 2;
			// The text starts after the icon, with a 6 px gap on each side of it, at the same
			// offset that iconBounds uses for drawing and hit-testing.
			int left = area.Left + 6 + iconPixels + 6;

			// Controls are placed from the right edge leftwards, each one moving right further
			// left. For example, with a width of 400 and padding 2, right starts at 396. The close
			// button then sits at 378, the arrows at 358 and 340, and the text ends at 338.
			if (closeButton.Visible)
			{
				closeButton.Location = new Point(right - closeButton.Width, top);
				right = closeButton.Left - 2;
			}
			if (previousButton.Visible)
			{
				switch (arrowsLayout)
				{
					case ArrowsLayout.Vertical:
						nextButton.Location = new Point(right - nextButton.Width, top + previousButton.Height);
						previousButton.Location = new Point(right - previousButton.Width, top);
						right = previousButton.Left - 2;
						break;
					case ArrowsLayout.LeftDown:
						// The LeftDown arrows sit below the icon, and left is pushed past them if
						// they are wider than the icon column.
						previousButton.Location = new Point(area.Left + 2, top + iconPixels + 2);
						nextButton.Location = new Point(previousButton.Right, previousButton.Top);
						left = Math.Max(left, nextButton.Right + 4);
						break;
					default:
						// The Top layout ignores topMargin and aligns the arrows with the top of
						// the padded area.
						int arrowsTop = arrowsLayout == ArrowsLayout.Top ? area.Top : top;
						nextButton.Location = new Point(right - nextButton.Width, arrowsTop);
						previousButton.Location = new Point(nextButton.Left - previousButton.Width, arrowsTop);
						right = previousButton.Left - 2;
						break;
				}
			}
			if (counterLabel.Visible)
			{
				counterLabel.Location = new Point(right - counterLabel.Width, top + 2);
				right = counterLabel.Left - 4;
			}
			if (actionButton.Visible)
			{
				actionButton.Location = new Point(right - actionButton.Width, top);
				right = actionButton.Left - 6;
			}
			// Zero is the floor for width and height, so a panel too narrow for its buttons gives
			// the text an empty box rather than a negative size.
			textLabel.Bounds = new Rectangle(left, top, Math.Max(0, right - left), Math.Max(0, area.Bottom - top));
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Rectangle bounds = ClientRectangle;
			// A minimized or zero-sized panel has no area for the gradient brush, so nothing is
			// painted.
			if (bounds.Width <= 0 || bounds.Height <= 0) return;
			Color start, end, frame;
			panelColors(out start, out end, out frame);
			using (LinearGradientBrush brush = new LinearGradientBrush(bounds, start, end, LinearGradientMode.Vertical))
				e.Graphics.FillRectangle(brush, bounds);
			using (Pen pen = new Pen(frame))
			{
				// GrayLine draws only a bottom rule. Other styles draw a full frame one pixel
				// short of the width and height, so its right and bottom edges stay inside the
				// client area.
				if (style == WarningPanelStyle.GrayLine)
					e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
				else
					e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
		}

		private void panelColors(out Color start, out Color end, out Color frame)
		{
			start = backgroundColorStart;
			end = backgroundColorEnd;
			frame = frameColor;
			// The colours depend on the panel's Style, not on the shown message's style. Styles
			// not listed keep the three configurable colours.
			switch (style)
			{
				case WarningPanelStyle.Light:
				case WarningPanelStyle.LightWarning:
					end = start;
					break;
				case WarningPanelStyle.GrayLine:
					start = end = BackColor;
					frame = SystemColors.ControlDark;
					break;
				case WarningPanelStyle.Info:
				case WarningPanelStyle.Help:
					start = Color.White;
					end = Color.FromArgb(228, 238, 252);
					frame = Color.FromArgb(150, 180, 220);
					break;
				case WarningPanelStyle.Red:
				case WarningPanelStyle.StrongWarning:
					start = Color.FromArgb(255, 245, 245);
					end = Color.FromArgb(255, 225, 225);
					frame = Color.FromArgb(220, 120, 120);
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			WarningItem item = SelectedItem;
			if (item == null) return;
			Icon icon = iconOf(item.Style);
			// The icon follows the shown message's style and is drawn in the same rectangle that
			// the double-click handler tests.
			e.Graphics.DrawIcon(icon, iconBounds());
		}

		private Rectangle iconBounds()
		{
			return new Rectangle(Padding.Left + 6, Padding.Top + topMargin, iconPixels, iconPixels);
		}

		private static Icon iconOf(WarningPanelStyle itemStyle)
		{
			switch (itemStyle)
			{
				case WarningPanelStyle.Info:
				case WarningPanelStyle.Help:
				case WarningPanelStyle.OK:
				case WarningPanelStyle.Tip:
				case WarningPanelStyle.Announcement:
				case WarningPanelStyle.Offer:
				case WarningPanelStyle.Favorite:
					return SystemIcons.Information;
				case WarningPanelStyle.Red:
					return SystemIcons.Error;
				default:
					return SystemIcons.Warning;
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (SelectedItem != null && iconBounds().Contains(e.Location) && OnIconDoubleClick != null)
				OnIconDoubleClick(this, EventArgs.Empty);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The label font is rebuilt from the new panel font while keeping TextStyle, so bold
			// or italic text survives a font change.
			textLabel.Font = new Font(Font, textStyle);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timers are stopped and released here because they are not child controls
				// disposed by the base class.
				changeTimer.Dispose();
				expireTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
