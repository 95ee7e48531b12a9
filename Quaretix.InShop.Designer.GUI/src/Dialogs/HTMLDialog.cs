/*
 * Shows a modal message dialog on a DropShadowForm, with the message drawn by an AVHTMLLabel, a
 * row of buttons at the bottom, an optional icon and an optional check box. One Show overload
 * takes MemoryBoxButtons and returns a MemoryDialogResult read from the Tag of the clicked button.
 * The other takes MessageBoxButtons and returns the form's own DialogResult, plus the check box
 * state. Each Show stores the buttons enum in the form's Tag; the Shown handler reads it to focus
 * a default button and, for an instance built with the timeout constructor, to start a countdown
 * that closes the form. Static SuspendMenuMode and ResumeMenuMode use reflection to call a
 * nonpublic WinForms menu filter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Quaretix.InShop.Designer.GUI.Components;
using System.ComponentModel;
using System.Resources;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
	/// <summary>
	/// One instance holds the texts, sizes, icon and timer settings that each Show call reads, plus
	/// the per-call form, check box and timeout button in fields. The handlers read those fields,
	/// so calls on one instance must not overlap.
	/// </summary>
	public class HTMLDialog : IDisposable
	{
		#region simple message box methods

		#region private members
		/// <summary>
		/// Signature of OnIconDraw; the handler receives the icon chosen by the Paint handler and
		/// may replace it through the arguments.
		/// </summary>
		public delegate void IconDraw(object sender, OnIconDrawArguments e);

		/// <summary>
		/// Raised on every repaint of the dialog. Having any subscriber also makes Show reserve a
		/// 32-pixel icon slot left of the text, even when no stock icon is set.
		/// </summary>
		public event IconDraw OnIconDraw;

		/// <summary>
		/// Custom icon: set as the form's window icon, and drawn inside the dialog only when it is
		/// wider than 16 pixels and no stock MessageBoxIcon is set.
		/// </summary>
		Icon icon = null;
		/// <summary>
		/// Passed to the HTML label as its ImageList.
		/// </summary>
		ImageList imageList = null;

		/// <summary>
		/// Default captions; the character after the first '&amp;' is the mnemonic that
		/// dialogForm_KeyDown matches against pressed keys.
		/// </summary>
		string buttonTextOK = "&OK";
		string buttonTextYes = "&Ano";
		string buttonTextNo = "&Ne";
		string buttonTextCancel = "&Storno";
		string buttonTextAbort = "&Zrušit";
		string buttonTextRetry = "&Opakovat";
		string buttonTextIgnore = "&Ignorovat";
		/// <summary>
		/// The two "to all" captions are read only by the MemoryBoxButtons overload, and neither
		/// UpdateLanguageTexts overload changes them.
		/// </summary>
		string buttonTextAllYes = "An&o všem";
		string buttonTextAllNo = "Ne &všem";
		/// <summary>
		/// Caption of the optional check box; UpdateLanguageTexts replaces it only with a non-empty
		/// value.
		/// </summary>
		string checkBoxText = "&Příště se již nedotazovat";

		/// <summary>
		/// Button size used for layout before any per-button widening; the MessageBoxButtons
		/// overload replaces buttonHeight with the default Button height on every call.
		/// </summary>
		int buttonWidth = 90;
		int buttonHeight = 21;
		/// <summary>
		/// Horizontal gap between buttons; also the form's left and right padding and part of the
		/// icon indent.
		/// </summary>
		int buttonXOffset = 7;
		/// <summary>
		/// Gap between the button row and the bottom of the client area; also the form's top and
		/// bottom padding.
		/// </summary>
		int buttonYOffset = 15;
		/// <summary>
		/// Extra width added on each side of the measured caption by AdjustButtonSize.
		/// </summary>
		int buttonPadding = 6;
		/// <summary>
		/// Lower bound for the computed form height in both Show overloads.
		/// </summary>
		int dialogMinimalHeight = 120;
		/// <summary>
		/// Computed once per instance from the primary screen's working area.
		/// </summary>
		int dialogMaximalHeight = Screen.PrimaryScreen.WorkingArea.Height / 2;

		/// <summary>
		/// Countdown state; the timer exists only when the timeout constructor was used.
		/// </summary>
		Timer timer = null;
		/// <summary>
		/// Seconds left before the timeout button's result is applied.
		/// </summary>
		int timerCounter = 0;
		/// <summary>
		/// Button found in dialogForm_Shown whose DialogResult equals timeOutButtonDialogResult;
		/// its caption shows the countdown.
		/// </summary>
		Button timeOutButton = null;
		/// <summary>
		/// Form of the Show call in progress; timer_Tick closes it by setting its DialogResult.
		/// </summary>
		Form dialogForm = null;
		string timeOutButtonOriginalText;
		/// <summary>
		/// Countdown caption format: the original caption, two spaces, then the remaining seconds
		/// in brackets.
		/// </summary>
		string timeOutButtonTextMask = "{0}  [{1}]";
		DialogResult timeOutButtonDialogResult;

		/// <summary>
		/// When not None, Paint draws the matching system icon at messageBoxIconPosition, and the
		/// label is indented to leave room for it.
		/// </summary>
		MessageBoxIcon messageBoxIcon = MessageBoxIcon.None;
		Point messageBoxIconPosition = new Point(10, 15);

		/// <summary>
		/// Enable states applied only to the Yes and No buttons of the
		/// MessageBoxButtons.YesNoCancel layout.
		/// </summary>
		private bool _ButtonYesEnabled = true;
		private bool _ButtonNoEnabled = true;
		#endregion

		#region constructor
		/// <summary>
		/// No timer is created here, so no countdown runs. MemoryDialogResult starts as Cancel, and
		/// that value is returned when the dialog closes without a tagged button being used.
		/// </summary>
		public HTMLDialog()
		{
			MemoryDialogResult = MemoryDialogResult.Cancel;
			ShowCheckBox = false;
		}

		/// <summary>
		/// timeOut is a number of one-second ticks. timeOutButton is a DialogResult matched against
		/// the buttons in dialogForm_Shown, not a control. The tick handler is attached now, but
		/// the timer is enabled only after the form is shown and a matching button exists.
		/// </summary>
		public HTMLDialog(int timeOut, DialogResult timeOutButton)
		{
			timer = new Timer();
			timer.Interval = 1000;
			timerCounter = timeOut;
			timeOutButtonDialogResult = timeOutButton;
			timer.Tick += new EventHandler(timer_Tick);
			MemoryDialogResult = MemoryDialogResult.Cancel;

			ShowCheckBox = false;
		}
		#endregion

		#region Timer Methods
		/// <summary>
		/// A null sender means the call comes from dialogForm_Shown, which only writes the initial
		/// caption without counting down. Example with timeOut 3: Shown writes "[3]", the ticks
		/// show 2, 1 and 0, and the fourth tick takes the counter to -1 and sets the form's
		/// DialogResult, which closes the modal form after about four seconds. This path raises no
		/// Click, so MemoryDialogResult is not changed by it.
		/// </summary>
		void timer_Tick(object sender, EventArgs e)
		{
			if (sender != null)
				timerCounter--;

			if (timerCounter < 0)
				dialogForm.DialogResult = timeOutButton.DialogResult;
			else
				timeOutButton.Text = string.Format(timeOutButtonTextMask, timeOutButtonOriginalText, timerCounter);
		}
		#endregion

		#region icon members
		/// <summary>
		/// Top-left point where Paint draws the icon, in client coordinates.
		/// </summary>
		public Point MessageBoxIconPosition
		{
			get { return messageBoxIconPosition; }
			set { messageBoxIconPosition = value; }
		}

		public MessageBoxIcon MessageBoxIcon
		{
			get { return messageBoxIcon; }
			set { messageBoxIcon = value; }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		public Icon Icon
		{
			get { return icon; }
			set { icon = value; }
		}
		#endregion

		#region buttons group
		/// <summary>
		/// pomoci teto metody muzete zmenit texty na tlacitkach v dialogu
		/// </summary>
		public string ButtonTextOK
		{
			get { return buttonTextOK; }
			set { buttonTextOK = value; }
		}

		/// <summary>
		/// pomoci teto metody muzete zmenit texty na tlacitkach v dialogu
		/// </summary>
		public string ButtonTextYes
		{
			get { return buttonTextYes; }
			set { buttonTextYes = value; }
		}

		/// <summary>
		/// pomoci teto metody muzete zmenit texty na tlacitkach v dialogu
		/// </summary>
		public string ButtonTextNo
		{
			get { return buttonTextNo; }
			set { buttonTextNo = value; }
		}

		/// <summary>
		/// pomoci teto metody muzete zmenit texty na tlacitkach v dialogu
		/// </summary>
		public string ButtonTextCancel
		{
			get { return buttonTextCancel; }
			set { buttonTextCancel = value; }
		}

		/// <summary>
		/// pomoci teto metody muzete zmenit texty na tlacitkach v dialogu
		/// </summary>
		public string ButtonTextAbort
		{
			get { return buttonTextAbort; }
			set { buttonTextAbort = value; }
		}

		/// <summary>
		/// pomoci teto metody muzete zmenit texty na tlacitkach v dialogu
		/// </summary>
		public string ButtonTextRetry
		{
			get { return buttonTextRetry; }
			set { buttonTextRetry = value; }
		}

		/// <summary>
		/// pomoci teto metody muzete zmenit texty na tlacitkach v dialogu
		/// </summary>
		public string ButtonTextIgnore
		{
			get { return buttonTextIgnore; }
			set { buttonTextIgnore = value; }
		}

		/// <summary>
		/// pomoci teto metody muzete zmenit velikost tlacitek v dialogu
		/// </summary>
		public int ButtonWidth
		{
			get { return buttonWidth; }
			set { buttonWidth = value; }
		}

		/// <summary>
		/// pomoci teto metody muzete zmenit velikost tlacitek v dialogu
		/// </summary>
		public int ButtonHeight
		{
			get { return buttonHeight; }
			set { buttonHeight = value; }
		}

		/// <summary>
		/// vodorovne odsazeni tlacitek od sebe
		/// </summary>
		public int ButtonXOffset
		{
			get { return buttonXOffset; }
			set { buttonXOffset = value; }
		}

		/// <summary>
		/// svyslejsi odsazeni tlacitek od spodniho okraje dialogu
		/// </summary>
		public int ButtonYOffset
		{
			get { return buttonYOffset; }
			set { buttonYOffset = value; }
		}

		/// <summary>
		/// minimalni vyska dialogu nesmi podkrocit tuto hodnotu
		/// </summary>
		public int DialogMinimalHeight
		{
			get { return dialogMinimalHeight; }
			set { dialogMinimalHeight = value; }
		}
		#endregion

		public bool ButtonYesEnabled
		{
			get { return _ButtonYesEnabled; }
			set { _ButtonYesEnabled = value; }
		}

		public bool ButtonNoEnabled
		{
			get { return _ButtonNoEnabled; }
			set { _ButtonNoEnabled = value; }
		}

		/// <summary>
		/// Same as the eight-argument overload with a null check box text, which leaves the current
		/// check box caption in place.
		/// </summary>
		public void UpdateLanguageTexts(
			string buttonTextOK,
			string buttonTextYes,
			string buttonTextNo,
			string buttonTextCancel,
			string buttonTextAbort,
			string buttonTextRetry,
			string buttonTextIgnore
			)
		{
			UpdateLanguageTexts(
				buttonTextOK,
				buttonTextYes,
				buttonTextNo,
				buttonTextCancel,
				buttonTextAbort,
				buttonTextRetry,
				buttonTextIgnore,
				null
				);
		}
		/// <summary>
		/// Stores every button caption as given, including null or empty values. The check box
		/// caption changes only for a non-empty checkText.
		/// </summary>
		public void UpdateLanguageTexts(
			string buttonTextOK,
			string buttonTextYes,
			string buttonTextNo,
			string buttonTextCancel,
			string buttonTextAbort,
			string buttonTextRetry,
			string buttonTextIgnore,
			string checkText
			)
		{
			this.buttonTextOK = buttonTextOK;
			this.buttonTextYes = buttonTextYes;
			this.buttonTextNo = buttonTextNo;
			this.buttonTextCancel = buttonTextCancel;
			this.buttonTextAbort = buttonTextAbort;
			this.buttonTextRetry = buttonTextRetry;
			this.buttonTextIgnore = buttonTextIgnore;
			if (!string.IsNullOrEmpty(checkText))
				checkBoxText = checkText;
		}

		/// <summary>
		/// Widens a button to fit its caption and never narrows it. The width needed is the
		/// measured text width plus buttonPadding on both sides. Example: a caption measuring 100
		/// pixels needs 100 + 12 = 112, so a 90-pixel button grows to 112; a 70-pixel caption needs
		/// 82, so the button stays at 90.
		/// </summary>
		private void AdjustButtonSize(Button btn)
		{
			Graphics g = btn.CreateGraphics();
			SizeF sizeF = g.MeasureString(btn.Text, btn.Font);
			int width = (int)sizeF.Width + 2 * this.buttonPadding;
			if (btn.Width < width)
				btn.Width = width;
		}

		#region properties
		/// <summary>
		/// vraci kod tlacitka, ktere bylo stisknuto
		/// </summary>
		/// <returns></returns>
		public MemoryDialogResult MemoryDialogResult { get; set; }
		#region public MemoryDialogResult Show(string caption, string text, MemoryBoxButtons buttons)
		/// <summary>
		/// zobrazi zpravu
		/// </summary>
		/// <param name="caption"></param>
		/// <param name="text"></param>
		/// <returns></returns>
		public MemoryDialogResult Show(string caption, string text, MemoryBoxButtons buttons)
		{
			// The form is created before the try so the outer finally can dispose it. dialogForm
			// is pointed at it so timer_Tick can close it.
			DropShadowForm frmShadow = new DropShadowForm();
			try
			{
				dialogForm = frmShadow;
				frmShadow.TopMost = true;
				frmShadow.Text = caption;

				AVHTMLLabel label = new AVHTMLLabel();
				try
				{
					// use different font if you need to
					frmShadow.Font = new Font("Tahoma", frmShadow.Font.Size);

					// The label is docked to the top and sizes itself to its content; its
					// transparent background lets the gradient drawn in Paint show through.
					label.Text = text;
					label.Parent = frmShadow;
					label.Dock = DockStyle.Top;
					label.BackColor = Color.Transparent;
					label.ImageList = this.imageList;
					label.AutoHeight = true;

					// Indent rules: with no stock icon and no OnIconDraw subscriber, the text
					// moves right only for a custom icon wider than 16 pixels, so a 48-pixel icon
					// with offset 7 gives 7*2+48 = 62. Otherwise a fixed slot of 7*2+32 = 46 is
					// reserved for a 32-pixel icon.
					if (messageBoxIcon == MessageBoxIcon.None && OnIconDraw == null)
					{
						if (icon == null || icon.Width <= 16)
							label.LeftIndent = 0;
						else
							label.LeftIndent = buttonXOffset * 2 + icon.Width;
					}
					else
						label.LeftIndent = buttonXOffset * 2 + 32;

					if (icon != null)
						frmShadow.Icon = icon;
					// KeyPreview lets dialogForm_KeyDown see keys before the focused button does,
					// which the Escape and mnemonic handling depends on.
					frmShadow.KeyPreview = true;
					// dialogForm_Shown reads this Tag back to choose which button gets focus.
					frmShadow.Tag = buttons;
					frmShadow.ShowIcon = (icon != null);
					frmShadow.ShowInTaskbar = false;
					frmShadow.FormBorderStyle = FormBorderStyle.FixedSingle;
					frmShadow.MinimizeBox = false;
					frmShadow.MaximizeBox = false;
					frmShadow.Padding = new Padding(buttonXOffset, buttonYOffset, buttonXOffset, buttonYOffset);
					frmShadow.StartPosition = FormStartPosition.CenterScreen;
					// Width is two fifths of the primary screen's working area, for example 1920 /
					// 2.5 = 768 pixels.
					frmShadow.Width = (int)(Screen.PrimaryScreen.WorkingArea.Width / 2.5);
					label.Height = label.ContentHeight();
					// The height is the label plus one button row plus the top and bottom gaps,
					// plus twice the non-client height, with dialogMinimalHeight as the floor.
					// Example: label 60, button 21, gaps 2*15, border difference 30 gives
					// 60+21+30+60 = 171.
					frmShadow.Height = Math.Max(label.Height + buttonHeight + 2 * buttonYOffset + (2 * (frmShadow.Height - frmShadow.ClientSize.Height)), dialogMinimalHeight);

					frmShadow.Paint += new PaintEventHandler(dialogForm_Paint);
					frmShadow.Shown += new EventHandler(dialogForm_Shown);
					frmShadow.KeyDown += new KeyEventHandler(dialogForm_KeyDown);

					Graphics gr = frmShadow.CreateGraphics();

					// Every button in these layouts has DialogResult.OK, so clicking any of them
					// closes the form. The actual choice is recorded from the button's Tag by
					// Button_Click.
					switch (buttons)
					{
						// Layout runs right to left from a centred No-to-all button: No,
						// Yes-to-all, Yes and Cancel each sit one width plus buttonXOffset further
						// left. The order on screen is Cancel, Yes, Yes-to-all, No, No-to-all.
						// With a 752-pixel client area, No-to-all is at 331, No at 234 and
						// Yes-to-all at 137.
						case MemoryBoxButtons.YesNoAllCancel:

							//noall button
							var noallButton = new Button();
							noallButton.Parent = frmShadow;
							noallButton.DialogResult = DialogResult.OK;
							noallButton.Click += Button_Click;
							noallButton.Tag = MemoryDialogResult.NoToAll;
							noallButton.Text = this.buttonTextAllNo;
							noallButton.Width = buttonWidth;
							noallButton.Height = buttonHeight;
							noallButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							noallButton.Left = (frmShadow.ClientSize.Width - buttonWidth) / 2;
							noallButton.Name = "noallButton";

							//no button
							var noButton = new Button();
							noButton.Parent = frmShadow;
							noButton.DialogResult = DialogResult.OK;
							noButton.Click += Button_Click;
							noButton.Tag = MemoryDialogResult.No;
							noButton.Text = this.buttonTextNo;
							noButton.Width = buttonWidth;
							noButton.Height = buttonHeight;
							noButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							noButton.Left = noallButton.Left - noButton.Width - buttonXOffset;
							noButton.Name = "noButton";

							//yesall button
							var yesallButton = new Button();
							yesallButton.Parent = frmShadow;
							yesallButton.DialogResult = DialogResult.OK;
							yesallButton.Click += Button_Click;
							yesallButton.Tag = MemoryDialogResult.YesToAll;
							yesallButton.Text = this.buttonTextAllYes;
							yesallButton.Width = buttonWidth;
							yesallButton.Height = buttonHeight;
							yesallButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							yesallButton.Left = noButton.Left - yesallButton.Width - buttonXOffset;
							yesallButton.Name = "yesallButton";

							//yes button
							var yesButton = new Button();
							yesButton.Tag = MemoryDialogResult.Yes;
							yesButton.DialogResult = DialogResult.OK;
							yesButton.Parent = frmShadow;
							yesButton.Click += Button_Click;
							yesButton.Tag = MemoryDialogResult.Yes;
							yesButton.Text = this.buttonTextYes;
							yesButton.Width = buttonWidth;
							yesButton.Height = buttonHeight;
							yesButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							yesButton.Left = yesallButton.Left - yesallButton.Width - buttonXOffset;
							yesButton.Name = "yesButton";

							//cancel button
							var cancelButton = new Button();
							cancelButton.Parent = frmShadow;
							cancelButton.DialogResult = DialogResult.OK;
							cancelButton.Click += Button_Click;
							cancelButton.Tag = MemoryDialogResult.Cancel;
							cancelButton.Text = this.buttonTextCancel;
							cancelButton.Width = buttonWidth;
							cancelButton.Height = buttonHeight;
							cancelButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							cancelButton.Left = yesButton.Left - cancelButton.Width - buttonXOffset;
							cancelButton.Name = "cancelButton";
							break;
						// Here No-to-all starts half a button right of the centre ((W+90)/2), so
						// the four buttons sit around the middle. With a 752-pixel client area the
						// left edges are 421, 324, 227 and 130.
						case MemoryBoxButtons.YesNoAll:

							//noall button
							var noallButton1 = new Button();
							noallButton1.Parent = frmShadow;
							noallButton1.DialogResult = DialogResult.OK;
							noallButton1.Click += Button_Click;
							noallButton1.Tag = MemoryDialogResult.NoToAll;
							noallButton1.Text = this.buttonTextAllNo;
							noallButton1.Width = buttonWidth;
							noallButton1.Height = buttonHeight;
							noallButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							noallButton1.Left = (frmShadow.ClientSize.Width + buttonWidth) / 2;
							noallButton1.Name = "noallButton";

							//no button
							var noButton1 = new Button();
							noButton1.Parent = frmShadow;
							noButton1.DialogResult = DialogResult.OK;
							noButton1.Click += Button_Click;
							noButton1.Tag = MemoryDialogResult.No;
							noButton1.Text = this.buttonTextNo;
							noButton1.Width = buttonWidth;
							noButton1.Height = buttonHeight;
							noButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							noButton1.Left = noallButton1.Left - noButton1.Width - buttonXOffset;
							noButton1.Name = "noButton";

							//yesall button
							var yesallButton1 = new Button();
							yesallButton1.Parent = frmShadow;
							yesallButton1.DialogResult = DialogResult.OK;
							yesallButton1.Click += Button_Click;
							yesallButton1.Tag = MemoryDialogResult.YesToAll;
							yesallButton1.Text = this.buttonTextAllYes;
							yesallButton1.Width = buttonWidth;
							yesallButton1.Height = buttonHeight;
							yesallButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							yesallButton1.Left = noButton1.Left - yesallButton1.Width - buttonXOffset;
							yesallButton1.Name = "yesallButton";
							
							//yes button
							var yesButton1 = new Button();
							yesButton1.Tag = MemoryDialogResult.Yes;
							yesButton1.DialogResult = DialogResult.OK;
							yesButton1.Parent = frmShadow;
							yesButton1.Click += Button_Click;
							yesButton1.Tag = MemoryDialogResult.Yes;
							yesButton1.Text = this.buttonTextYes;
							yesButton1.Width = buttonWidth;
							yesButton1.Height = buttonHeight;
							yesButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							yesButton1.Left = yesallButton1.Left - yesallButton1.Width - buttonXOffset;
							yesButton1.Name = "yesButton";
							break;

						// The OK button has no Tag and no Click handler, so it leaves
						// MemoryDialogResult unchanged: Cancel from the constructor, or whatever
						// an earlier call left.
						default: //case MemoryBoxButtons.OK:
								 //initialize controls
							var okButton = new Button();
							okButton.Parent = frmShadow;
							okButton.DialogResult = DialogResult.OK;
							okButton.Text = this.buttonTextOK;
							okButton.Width = buttonWidth;
							okButton.Height = buttonHeight;
							okButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							okButton.Left = (frmShadow.ClientSize.Width - buttonWidth) / 2;
							okButton.Name = "okButton";

							break;
					}
					//show and return result
					frmShadow.ShowDialog();
					// The result comes from the Tag captured in Button_Click; the form's own
					// DialogResult is not used.
					return this.MemoryDialogResult;
				}
				finally
				{
					// The label is disposed before the form in the outer finally; the timer is
					// disposed too, so a timed instance counts down only during its first Show.
					label.Dispose();
				}
			}
			finally
			{
				if (timer != null)
					timer.Dispose();
				frmShadow.Dispose();
			}
		}

		/// <summary>
		/// Copies the clicked button's Tag into MemoryDialogResult when the Tag is a
		/// MemoryDialogResult. Buttons without such a Tag, such as every MessageBoxButtons button,
		/// change nothing. dialogForm_KeyDown calls this too when a mnemonic key is pressed.
		/// </summary>
		void Button_Click(object sender, EventArgs e)
		{
			Button btn = sender as Button;
			if ((btn.Tag != null) && (btn.Tag is MemoryDialogResult))
				this.MemoryDialogResult = (MemoryDialogResult)btn.Tag;


		}
		#endregion

		#region public DialogResult Show( string caption, string text, MessageBoxButtons buttons )
		/// <summary>
		/// zobrazi zpravu
		/// </summary>
		/// <param name="caption"></param>
		/// <param name="text"></param>
		/// <returns>Objekt DialogResult obsahující odpoveď na zobrazenou zprávu (nap?. DialogResult.OK).</returns>
		public DialogResult Show(string caption, string text, MessageBoxButtons buttons)
		{
			// The check box is not shown, so its state is discarded.
			bool checkBoxChecked;
			return Show(caption, text, buttons, false, out checkBoxChecked);
		}

		/// <summary>
		/// Returns the form's DialogResult. checkBoxChecked reports the check box state at close,
		/// and is false when showCheckBox is false.
		/// </summary>
		public DialogResult Show(string caption, string text, MessageBoxButtons msgButtons, bool showCheckBox, out bool checkBoxChecked)
		{
			// Both outputs are reset so a value left by an earlier call cannot leak into this one.
			checkBoxChecked = false;
			CheckBoxChecked = false;

			// vypocet min velikosti pouze pro jedno tlacitko
			var button = new Button();
			buttonHeight = button.Height;
			button.Dispose();

			DropShadowForm frmShadow = new DropShadowForm();
			try
			{
				dialogForm = frmShadow;
				frmShadow.TopMost = true;
				frmShadow.Text = caption;

				// Docked to the bottom, below the button row. It is kept in a field so the handler
				// and the finally block can reach it; its CheckedChanged event keeps
				// CheckBoxChecked current.
				if (showCheckBox)
				{
					checkBox = new CheckBox();
					checkBox.Text = checkBoxText;
					checkBox.Parent = frmShadow;
					checkBox.Dock = DockStyle.Bottom;
					checkBox.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
				}

				AVHTMLLabel label = new AVHTMLLabel();
				try
				{
					// use different font if you need to
					frmShadow.Font = new Font("Tahoma", frmShadow.Font.Size);

					label.Text = text;
					label.Parent = frmShadow;
					label.Dock = DockStyle.Top;
					label.AutoHeight = true;
					label.BackColor = Color.Transparent;
					label.ImageList = this.imageList;

					if (messageBoxIcon == MessageBoxIcon.None && OnIconDraw == null)
					{
						if (icon == null || icon.Width <= 16)
							label.LeftIndent = 0;
						else
							label.LeftIndent = buttonXOffset * 2 + icon.Width;
					}
					else
						label.LeftIndent = buttonXOffset * 2 + 32;

					if (icon != null)
						frmShadow.Icon = icon;
					frmShadow.KeyPreview = true;
					frmShadow.Tag = msgButtons;
					frmShadow.ShowIcon = (icon != null);
					frmShadow.ShowInTaskbar = false;
					frmShadow.FormBorderStyle = FormBorderStyle.FixedSingle;
					frmShadow.MinimizeBox = false;
					frmShadow.MaximizeBox = false;
					frmShadow.Padding = new Padding(buttonXOffset, buttonYOffset, buttonXOffset, buttonYOffset);
					frmShadow.StartPosition = FormStartPosition.CenterScreen;
					frmShadow.Width = (int)(Screen.PrimaryScreen.WorkingArea.Width / 2.5);
					int switchedOffLabelHeight = label.ContentHeight() + 2;

					// Minimum height from the label's current Height, using the same formula as
					// the MemoryBoxButtons overload.
					int minimalNeededAreaHeight = Math.Max(label.Height + buttonHeight + 2 * buttonYOffset + (2 * (frmShadow.Height - frmShadow.ClientSize.Height)), dialogMinimalHeight);
					// If the form is not shorter than needed, then Height + 16 is larger than
					// needed, so this condition holds in every case. The form is set exactly to
					// minimalNeededAreaHeight, whether that grows or shrinks it.
					if ((frmShadow.Height < minimalNeededAreaHeight) || (frmShadow.Height + 16 > minimalNeededAreaHeight))
						frmShadow.Height = minimalNeededAreaHeight;

					frmShadow.Paint += new PaintEventHandler(dialogForm_Paint);
					frmShadow.Shown += new EventHandler(dialogForm_Shown);
					frmShadow.KeyDown += new KeyEventHandler(dialogForm_KeyDown);

					Graphics gr = frmShadow.CreateGraphics();

					// The created buttons are collected so they can all be shifted later.
					// contentWidth tracks the right edge of the rightmost button.
					List<Button> buttons = new List<Button>();
					int contentWidth = 0;

					switch (msgButtons)
					{
						// Retry is centred, with Abort one button and gap to its left and Ignore
						// the same distance to its right. With a 768-pixel client area: Retry 339,
						// Abort 242, Ignore 436, so contentWidth becomes 526.
						case MessageBoxButtons.AbortRetryIgnore:

							//retry button
							var retryButton1 = new Button();
							buttons.Add(retryButton1);
							retryButton1.Parent = frmShadow;
							retryButton1.DialogResult = DialogResult.Retry;
							retryButton1.Text = this.buttonTextRetry;
							retryButton1.Width = buttonWidth;
							retryButton1.Height = buttonHeight;
							retryButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							retryButton1.Left = (frmShadow.ClientSize.Width - buttonWidth) / 2;
							retryButton1.Name = "retryButton";
							if (retryButton1.Left + retryButton1.Width > contentWidth)
								contentWidth = retryButton1.Left + retryButton1.Width;

							//abort button
							var abortButton1 = new Button();
							buttons.Add(abortButton1);
							abortButton1.Parent = frmShadow;
							abortButton1.DialogResult = DialogResult.Abort;
							abortButton1.Text = this.buttonTextAbort;
							abortButton1.Width = buttonWidth;
							abortButton1.Height = buttonHeight;
							abortButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							abortButton1.Left = retryButton1.Left - abortButton1.Width - buttonXOffset;
							abortButton1.Name = "abortButton";
							if (abortButton1.Left + abortButton1.Width > contentWidth)
								contentWidth = abortButton1.Left + abortButton1.Width;

							//ignore button
							var ignoreButton1 = new Button();
							buttons.Add(ignoreButton1);
							ignoreButton1.Parent = frmShadow;
							ignoreButton1.DialogResult = DialogResult.Ignore;
							ignoreButton1.Text = this.buttonTextIgnore;
							ignoreButton1.Width = buttonWidth;
							ignoreButton1.Height = buttonHeight;
							ignoreButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							ignoreButton1.Left = retryButton1.Left + ignoreButton1.Width + buttonXOffset;
							ignoreButton1.Name = "ignoreButton";
							if (ignoreButton1.Left + ignoreButton1.Width > contentWidth)
								contentWidth = ignoreButton1.Left + ignoreButton1.Width;

							break;
						case MessageBoxButtons.OKCancel:

							//initialize controls
							var okButton2 = new Button();
							buttons.Add(okButton2);
							okButton2.Parent = frmShadow;
							okButton2.DialogResult = DialogResult.OK;
							okButton2.Text = this.buttonTextOK;
							okButton2.Width = buttonWidth;
							okButton2.Height = buttonHeight;
							okButton2.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							// The two buttons sit on either side of the centre with a gap of
							// buttonXOffset / 2 each side; integer division makes a 7-pixel offset
							// into 3. With 768 pixels: OK at 384-3-90 = 291, Cancel at 387.
							okButton2.Left = (frmShadow.ClientSize.Width / 2) - (buttonXOffset / 2) - buttonWidth;
							okButton2.Name = "okButton";
							if (okButton2.Left + okButton2.Width > contentWidth)
								contentWidth = okButton2.Left + okButton2.Width;

							//cancel button
							var cancelButton1 = new Button();
							buttons.Add(cancelButton1);
							cancelButton1.Parent = frmShadow;
							cancelButton1.DialogResult = DialogResult.Cancel;
							cancelButton1.Text = this.buttonTextCancel;
							cancelButton1.Width = buttonWidth;
							cancelButton1.Height = buttonHeight;
							cancelButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							cancelButton1.Left = frmShadow.ClientSize.Width / 2 + buttonXOffset / 2;
							cancelButton1.Name = "cancelButton";
							if (cancelButton1.Left + cancelButton1.Width > contentWidth)
								contentWidth = cancelButton1.Left + cancelButton1.Width;

							break;
						case MessageBoxButtons.RetryCancel:

							//retry button
							var retryButton2 = new Button();
							buttons.Add(retryButton2);
							retryButton2.Parent = frmShadow;
							retryButton2.DialogResult = DialogResult.Retry;
							retryButton2.Text = this.buttonTextRetry;
							retryButton2.Width = buttonWidth;
							retryButton2.Height = buttonHeight;
							retryButton2.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							// Same two-button centring as OKCancel, with Retry on the left.
							retryButton2.Left = frmShadow.ClientSize.Width / 2 - buttonXOffset / 2 - buttonWidth;
							retryButton2.Name = "retryButton";
							if (retryButton2.Left + retryButton2.Width > contentWidth)
								contentWidth = retryButton2.Left + retryButton2.Width;

							//cancel button
							var cancelButton2 = new Button();
							buttons.Add(cancelButton2);
							cancelButton2.Parent = frmShadow;
							cancelButton2.DialogResult = DialogResult.Cancel;
							cancelButton2.Text = this.buttonTextCancel;
							cancelButton2.Width = buttonWidth;
							cancelButton2.Height = buttonHeight;
							cancelButton2.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							cancelButton2.Left = frmShadow.ClientSize.Width / 2 + buttonXOffset / 2;
							cancelButton2.Name = "cancelButton";
							if (cancelButton2.Left + cancelButton2.Width > contentWidth)
								contentWidth = cancelButton2.Left + cancelButton2.Width;

							break;
						case MessageBoxButtons.YesNo:

							//yes button
							var yesButton1 = new Button();
							buttons.Add(yesButton1);
							yesButton1.Parent = frmShadow;
							yesButton1.DialogResult = DialogResult.Yes;
							yesButton1.Text = this.buttonTextYes;
							yesButton1.Width = buttonWidth;
							yesButton1.Height = buttonHeight;
							yesButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							// Same two-button centring, with Yes left of the centre and No right
							// of it.
							yesButton1.Left = frmShadow.ClientSize.Width / 2 - buttonXOffset / 2 - buttonWidth;
							yesButton1.Name = "yesButton";
							if (yesButton1.Left + yesButton1.Width > contentWidth)
								contentWidth = yesButton1.Left + yesButton1.Width;

							//no button
							var noButton1 = new Button();
							buttons.Add(noButton1);
							noButton1.Parent = frmShadow;
							noButton1.DialogResult = DialogResult.No;
							noButton1.Text = this.buttonTextNo;
							noButton1.Width = buttonWidth;
							noButton1.Height = buttonHeight;
							noButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							noButton1.Left = frmShadow.ClientSize.Width / 2 + buttonXOffset / 2;
							noButton1.Name = "noButton";
							if (noButton1.Left + noButton1.Width > contentWidth)
								contentWidth = noButton1.Left + noButton1.Width;

							break;
						// Only this layout widens buttons to fit their captions. No is centred
						// using the nominal buttonWidth. Yes is placed left of it using Yes's own
						// width, and Cancel right of it using No's actual width. With 768 pixels
						// and no widening: Yes 242, No 339, Cancel 436.
						case MessageBoxButtons.YesNoCancel:

							//yes button
							var yesButton = new Button();
							buttons.Add(yesButton);
							yesButton.Parent = frmShadow;
							yesButton.DialogResult = DialogResult.Yes;
							yesButton.Text = this.buttonTextYes;
							yesButton.Width = buttonWidth;
							yesButton.Height = buttonHeight;
							this.AdjustButtonSize(yesButton);
							yesButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							yesButton.Left = (frmShadow.ClientSize.Width - buttonWidth) / 2 - yesButton.Width - buttonXOffset;
							yesButton.Name = "yesButton";
							yesButton.Enabled = this._ButtonYesEnabled;
							if (yesButton.Left + yesButton.Width > contentWidth)
								contentWidth = yesButton.Left + yesButton.Width;

							//no button
							var noButton = new Button();
							buttons.Add(noButton);
							noButton.Parent = frmShadow;
							noButton.DialogResult = DialogResult.No;
							noButton.Text = this.buttonTextNo;
							noButton.Width = buttonWidth;
							noButton.Height = buttonHeight;
							this.AdjustButtonSize(noButton);
							noButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							noButton.Left = (frmShadow.ClientSize.Width - buttonWidth) / 2;
							noButton.Name = "noButton";
							noButton.Enabled = this._ButtonNoEnabled;
							if (noButton.Left + noButton.Width > contentWidth)
								contentWidth = noButton.Left + noButton.Width;

							//cancel button
							var cancelButton = new Button();
							buttons.Add(cancelButton);
							cancelButton.Parent = frmShadow;
							cancelButton.DialogResult = DialogResult.Cancel;
							cancelButton.Text = this.buttonTextCancel;
							cancelButton.Width = buttonWidth;
							cancelButton.Height = buttonHeight;
							this.AdjustButtonSize(cancelButton);
							cancelButton.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							cancelButton.Left = noButton.Left + noButton.Width + buttonXOffset;
							cancelButton.Name = "cancelButton";
							if (cancelButton.Left + cancelButton.Width > contentWidth)
								contentWidth = cancelButton.Left + cancelButton.Width;

							break;

						default: //case MessageBoxButtons.OK:

							//initialize controls
							var okButton1 = new Button();
							buttons.Add(okButton1);
							okButton1.Parent = frmShadow;
							okButton1.DialogResult = DialogResult.OK;
							okButton1.Text = this.buttonTextOK;
							okButton1.Width = buttonWidth;
							okButton1.Height = buttonHeight;
							okButton1.Top = frmShadow.ClientSize.Height - buttonHeight - buttonYOffset;
							okButton1.Left = (frmShadow.ClientSize.Width - buttonWidth) / 2;
							okButton1.Name = "okButton";
							if (okButton1.Left + okButton1.Width > contentWidth)
								contentWidth = okButton1.Left + okButton1.Width;

							break;
					}

					// check content width
					contentWidth += this.buttonXOffset;
					if (frmShadow.Width < contentWidth)
						frmShadow.Width = contentWidth;

					int messageWidth = Math.Max((int)label.MaxLineWidth, contentWidth) + 2 * 20;
					if (frmShadow.Width > messageWidth)
					{
						int shiftButtons = (frmShadow.Width - messageWidth) / 2;
						this.moveButtons(buttons, -shiftButtons);
						frmShadow.Width = messageWidth;
					}

					if (showCheckBox)
					{
						// The right side of the comparison works out to ClientSize.Height -
						// buttonYOffset, the bottom of the button row. If the docked check box
						// starts above that line, the form grows by the check box's height to give
						// it its own strip.
						if ((checkBox.Top) < (frmShadow.ClientSize.Height - buttonHeight - buttonYOffset + buttonHeight))
						{
							frmShadow.Height += checkBox.Height;
						}
					}

					var showRes = frmShadow.ShowDialog();

					// The check box state is copied only after the form closes, from the value
					// kept by checkBox_CheckedChanged.
					checkBoxChecked = CheckBoxChecked;
					return showRes;
				}
				finally
				{
					label.Dispose();
					if (checkBox != null)
					{
						checkBox.Dispose();
						// The field is cleared so the next call without a check box does not reach
						// a disposed control.
						checkBox = null;
					}
				}
			}
			finally
			{
				if (timer != null)
					timer.Dispose();
				frmShadow.Dispose();
			}
		}

		/// <summary>
		/// Shifts every button horizontally by shiftX pixels; a negative value moves them left. A
		/// null list does nothing.
		/// </summary>
		private void moveButtons(List<Button> buttons, int shiftX)
		{
			if (buttons == null)
				return;

			foreach (Button button in buttons)
			{
				button.Left += shiftX;
			}
		}

		private CheckBox checkBox;

		/// <summary>
		/// Keeps CheckBoxChecked in step with the box while the dialog is open.
		/// </summary>
		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			CheckBoxChecked = (sender as System.Windows.Forms.CheckBox).Checked;
		}

		/// <summary>
		/// Escape closes the form with Cancel; in the MemoryBoxButtons overload this leaves
		/// MemoryDialogResult unchanged. Any other key is compared with the character after the
		/// first '&amp;' of each button's caption. That character is compared as both its
		/// upper-case and lower-case code, so for "&amp;OK" the key code 79 matches. The first
		/// matching button in Controls order wins.
		/// </summary>
		private void dialogForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				(sender as Form).DialogResult = DialogResult.Cancel;
			else
			{
				foreach (Control ctrl in (sender as Form).Controls)
				{
					if (ctrl is Button)
					{
						if ((ctrl as Button).Text.IndexOf("&") > -1)
						{
							int i = (ctrl as Button).Text.IndexOf("&");
							int upper = (ctrl as Button).Text[i + 1].ToString().ToUpper()[0];
							int lower = (ctrl as Button).Text[i + 1].ToString().ToLower()[0];
							if ((e.KeyValue == upper) || (e.KeyValue == lower))
							{
								// Setting DialogResult raises no Click, so Button_Click is called
								// first to record a MemoryDialogResult Tag before the form closes
								// with that button's result.
								Button_Click(ctrl, EventArgs.Empty);
								(sender as Form).DialogResult = (ctrl as Button).DialogResult;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs once the form is visible. It focuses the button named for the layout in the form's
		/// Tag: OK, Abort, No or Cancel, with okButton as the fallback. Find searches nested
		/// controls and returns an empty array when nothing matches, so the focus step is skipped
		/// then.
		/// </summary>
		private void dialogForm_Shown(object sender, EventArgs e)
		{
			Control[] results = null;

			switch ((MessageBoxButtons)(sender as Form).Tag)
			{
				default: //case MessageBoxButtons.OK:
					results = (sender as Form).Controls.Find("okButton", true);
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					results = (sender as Form).Controls.Find("abortButton", true);
					break;
				case MessageBoxButtons.OKCancel:
					results = (sender as Form).Controls.Find("cancelButton", true);
					break;
				case MessageBoxButtons.RetryCancel:
					results = (sender as Form).Controls.Find("cancelButton", true);
					break;
				case MessageBoxButtons.YesNo:
					results = (sender as Form).Controls.Find("noButton", true);
					break;
				case MessageBoxButtons.YesNoCancel:
					results = (sender as Form).Controls.Find("cancelButton", true);
					break;
			}

			if (results != null && results.Length > 0)
				((Button)results[0]).Focus();

			//try to find timeout button
			if (timer != null)
			{
				// Every button whose DialogResult equals the configured result is taken in turn,
				// so the last one in Controls order becomes the countdown button. Calling
				// timer_Tick with null writes the starting caption without counting down.
				foreach (Control ctrl in (sender as Form).Controls)
				{
					if (ctrl is Button)
					{
						if ((ctrl as Button).DialogResult == timeOutButtonDialogResult)
						{
							timeOutButtonOriginalText = (ctrl as Button).Text;
							timeOutButton = ctrl as Button;
							timer_Tick(null, null);
						}
					}
				}
				// The countdown runs only if a matching button was found.
				timer.Enabled = (timeOutButton != null);
			}
		}

		/// <summary>
		/// Paints a vertical gradient from ControlLightLight at the top to ControlLight at the
		/// bottom, then the icon. A stock MessageBoxIcon takes priority. Its aliases such as Hand,
		/// Asterisk and Exclamation share values with Error, Information and Warning, so they match
		/// those cases. Without a stock icon, a custom Icon is used only if wider than 16 pixels.
		/// </summary>
		private void dialogForm_Paint(object sender, PaintEventArgs e)
		{
			//draw background
			e.Graphics.FillRectangle(new LinearGradientBrush((sender as Form).ClientRectangle, SystemColors.ControlLightLight, SystemColors.ControlLight, 90), (sender as Form).ClientRectangle);

			Icon drawIcon = null;
			if (messageBoxIcon != MessageBoxIcon.None)
			{
				switch (messageBoxIcon)
				{
					case MessageBoxIcon.Error:
						drawIcon = Icon.FromHandle(SystemIcons.Error.Handle);
						break;
					case MessageBoxIcon.Information:
						drawIcon = Icon.FromHandle(SystemIcons.Information.Handle);
						break;
					case MessageBoxIcon.Question:
						drawIcon = Icon.FromHandle(SystemIcons.Question.Handle);
						break;
					case MessageBoxIcon.Warning:
						drawIcon = Icon.FromHandle(SystemIcons.Warning.Handle);
						break;
				}
			}
			else
			{
				if ((Icon != null) && (Icon.Width > 16))
					drawIcon = this.Icon;
			}

			// The subscriber can swap the chosen icon or set it to null to suppress drawing; the
			// value it leaves in args is the one drawn.
			if (OnIconDraw != null)
			{
				OnIconDrawArguments args = new OnIconDrawArguments(drawIcon);
				this.OnIconDraw(this, args);
				drawIcon = args.Icon;
			}

			if (drawIcon != null)
				e.Graphics.DrawIcon(drawIcon, messageBoxIconPosition.X, messageBoxIconPosition.Y);
		}
		#endregion
		#endregion

		#endregion

		#region simple error log window

		public bool ShowCheckBox { get; set; }
		/// <summary>
		/// Reset at the start of the MessageBoxButtons overload, updated by the check box handler,
		/// and copied to that overload's out parameter.
		/// </summary>
		public bool CheckBoxChecked { get; set; }

		#region Dispose
		/// <summary>
		/// Releases only the timer; each Show disposes its own form, label and check box.
		/// </summary>
		public void Dispose()
		{
			if (timer != null)
				timer.Dispose();
		}
		#endregion
		#endregion

		#region global messages enable/disable --------------------------------

		// https://social.msdn.microsoft.com/Forums/en-US/b7c845dd-70d1-40b6-901e-cd5eecf0279c/suspend-menu-mode-doesnt-work-when-menu-is-opened-by-mouse-click?forum=winforms

		private static Type _modalMenuFilter;

		/// <summary>
		/// Finds the nonpublic nested ToolStripManager type by name. Type.GetType with a name that
		/// has no assembly part searches only the calling assembly and the core library. When that
		/// finds nothing, every type in the WinForms assembly is scanned for the full name. A null
		/// result is not cached, so the lookup is repeated on each access until it succeeds.
		/// </summary>
		private static Type modalMenuFilter
		{
			get
			{

				// private MessageFilter class used within ToolStripManager
				// NOTE : declared as 'private' !
				if (_modalMenuFilter == null)
				{
					_modalMenuFilter = Type.GetType("System.Windows.Forms.ToolStripManager+ModalMenuFilter");
				}

				// 'alternate' approach ...
				// technically, could force the issue and use this sort of approach
				// to get access to all 'internal' types too ...
				if (_modalMenuFilter == null)
				{
					_modalMenuFilter = new List<Type>(typeof(ToolStripManager).Assembly.GetTypes()).Find((type) => type.FullName == "System.Windows.Forms.ToolStripManager+ModalMenuFilter");
				}

				return _modalMenuFilter;
			}
		}

		private static MethodInfo _suspendMenuMode;

		/// <summary>
		/// Resolves and caches the static SuspendMenuMode method of that filter type; it stays null
		/// while the type cannot be found.
		/// </summary>
		private static MethodInfo suspendMenuMode
		{
			get
			{

				// NOTE : declared as 'static internal' !
				if (_suspendMenuMode == null)
				{
					Type type = modalMenuFilter;

					if (type != null)
					{
						_suspendMenuMode
							= type.GetMethod
								("SuspendMenuMode", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
					}
				}

				return _suspendMenuMode;
			}
		}

		/// <summary>
		/// Invokes the nonpublic static SuspendMenuMode with no arguments, and does nothing when it
		/// cannot be resolved; ResumeMenuMode is its counterpart.
		/// </summary>
		public static void SuspendMenuMode()
		{
			var mi = suspendMenuMode;

			if (mi != null)
			{
				mi.Invoke(null, null);
			}
		}

		private static MethodInfo _resumeMenuMode;

		/// <summary>
		/// Same lazy lookup and caching as suspendMenuMode, for ResumeMenuMode.
		/// </summary>
		private static MethodInfo resumeMenuMode
		{
			get
			{
				if (_resumeMenuMode == null)
				{
					Type type = modalMenuFilter;
					if (type != null)
					{
						_resumeMenuMode = type.GetMethod("ResumeMenuMode", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
					}
				}

				return _resumeMenuMode;
			}
		}

		/// <summary>
		/// Invokes the nonpublic static ResumeMenuMode when it resolves; otherwise it returns
		/// without effect.
		/// </summary>
		public static void ResumeMenuMode()
		{
			var mi = resumeMenuMode;

			if (mi != null)
			{
				mi.Invoke(null, null);
			}
		}
		#endregion
	}
}
