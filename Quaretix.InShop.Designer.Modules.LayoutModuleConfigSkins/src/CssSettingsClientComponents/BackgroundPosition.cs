/*
 * Edits the CSS background-position value in one of two modes: a keyword pair chosen from two
 * drop-down lists, or a number-plus-unit pair per axis. The radio buttons decide which panel is
 * shown and which mode the Value getter reads. The Value setter parses a CSS string into one of
 * those modes while disableEvents keeps the change handlers from saving. User edits run handlers
 * that save through the parent window and refresh an HTML preview drawn with an image written to
 * the temp folder. UpdateGUI must run before Value is assigned, because it fills the keyword lists
 * the setter indexes into and sets the image path the preview uses.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
	/// <summary>
	/// Zabezpečuje zadání background pozice
	/// </summary>
	[CssElementIdentifier("background-position")]
	public partial class BackgroundPosition : UserControl, ICssSettingsClientComponent
	{
		#region Constructors

		/// <summary>
		/// Konstruktor
		/// </summary>
		public BackgroundPosition()
		{
			// Builds the controls and wires their handlers; the keyword lists stay empty until
			// UpdateGUI fills them.
			InitializeComponent();
		}
		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Implementace vlastnosti <see cref="ICssSettingsClientComponent.Control"/>.
		/// </summary>
		public UserControl Control { get { return this; } }

		/// <summary>
		/// Vnitřní infrastruktura
		/// </summary>
		private DesignerInfrastructure infrastructure;
		/// <summary>
		/// Implementace vlastnosti <see cref="ICssSettingsClientComponent.Infrastructure"/>.
		/// </summary>		
		public DesignerInfrastructure Infrastructure { get { return infrastructure; } set { infrastructure = value; } }

		/// <summary>
		/// Vnitřní okno
		/// </summary>
		private ICssSettingsParentWindow parentWindow;
		/// <summary>
		/// Implementace vlastnosti <see cref="ICssSettingsClientComponent.ParentWindow"/>.
		/// </summary>
		public ICssSettingsParentWindow ParentWindow { get { return parentWindow; } set { parentWindow = value; } }

		/// <summary>
		/// Vnitřní styl
		/// </summary>
		private string styleName;
		/// <summary>
		/// Implementace vlastnosti <see cref="ICssSettingsClientComponent.StyleName"/>.
		/// </summary>
		public string StyleName { get { return styleName; } set { styleName = value; } }

		/// <summary>
		/// Vnitřní default hodnota
		/// </summary>
		private string defaultValue;
		/// <summary>
		/// Implementace vlastnosti <see cref="ICssSettingsClientComponent.DefaultValue"/>.
		/// </summary>
		public string DefaultValue { get { return defaultValue; } set { defaultValue = value; } }

		/// <summary>
		/// Vnitřní jméno elementu
		/// </summary>
		private string elementName;
		/// <summary>
		/// Implementace vlastnosti <see cref="ICssSettingsClientComponent.ElementName"/>.
		/// </summary>
		public string ElementName { get { return elementName; } set { elementName = value; } }

		/// <summary>
		/// Implementace vlastnosti <see cref="ICssSettingsClientComponent.CssXmlElement"/>.
		/// </summary>
		/// <value>Vnitřní <see cref="CssXmlElement"/></value>
		public CssXmlElement CssXmlElement { get; set; }

		/// <summary>
		/// Implementace metody <see cref="ICssSettingsClientComponent.SaveData"/>.
		/// </summary>
		public void SaveData()
		{
			// Saving is delegated to the parent window, which is given this component; nothing is
			// saved while no parent window is set.
			if (parentWindow != null)
				parentWindow.SaveCssValue(this);
		}

		/// <summary>
		/// CSS text for background-position, rebuilt on every read from whichever mode's radio
		/// button is checked.
		/// </summary>
		public string Value
		{
			get
			{
				// Numeric mode joins value and unit for each axis, e.g. 10 with px and 50 with %
				// gives "10px 50%"; both unit lists need a selected item here.
				if (rbValues.Checked)
					return ceHorizontal.Value.ToString() + cbHorizontalUnits.SelectedItem.ToString() + " " +
						   ceVertical.Value.ToString() + cbVerticalUnits.SelectedItem.ToString();
				else
				{
					string value = string.Empty;
					// Index 3 is "inherit" in both arrays, and it cannot be paired with a second
					// keyword, so picking it in either list makes the result just "inherit".
					if ((cbHorizontal.SelectedIndex == 3) || (cbVertical.SelectedIndex == 3))
						return horizontalValues[3];
					else
					{
						// The array is indexed by the list's SelectedIndex, so list order must
						// match the arrays; the blank entry means the axis is not set and is
						// skipped, e.g. left with blank gives "left".
						if (cbHorizontal.SelectedItem.ToString() != string.Empty)
							value = value + horizontalValues[cbHorizontal.SelectedIndex] + " ";
						if (cbVertical.SelectedItem.ToString() != string.Empty)
							value += verticalValues[cbVertical.SelectedIndex];
						return value.Trim();
					}
				}
			}
			set
			{
				disableEvents = true;
				// An empty value becomes "0% 0%", which has no keyword and so lands in the numeric
				// branch as 0 % and 0 %.
				string test = value.ToLower().Trim();
				if (test == string.Empty)
					test = "0% 0%";

				bool keywords = false;
				// Substring search, so a keyword anywhere in the text, from either array, switches
				// the parse to keyword mode.
				for (int a = 0; a <= horizontalValues.Length - 1; a++)
					if (test.IndexOf(horizontalValues[a]) > -1)
					{
						keywords = true;
						break;
					}

				if (!keywords)
				{
					for (int a = 0; a <= verticalValues.Length - 1; a++)
						if (test.IndexOf(verticalValues[a]) > -1)
						{
							keywords = true;
							break;
						}
				}

				if (keywords)
				{
					string[] v = test.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					// Two tokens may come in either order because the same index means the same
					// slot in both arrays, e.g. "bottom right": "bottom" is not horizontal, its
					// vertical index 2 selects right, and "right" then selects bottom.
					if (v.Length == 2)
					{
						int ind = GetHorizontalValueIndex(v[0]);
						if (ind == -1)
						{
							ind = GetVerticalValueIndex(v[0]);
						}
						if (ind == -1)
							ind = 0;
						cbHorizontal.SelectedIndex = ind;

						ind = GetVerticalValueIndex(v[1]);
						if (ind == -1)
						{
							ind = GetHorizontalValueIndex(v[1]);
						}
						if (ind == -1)
							ind = 0;
						cbVertical.SelectedIndex = ind;
					}
					else
					{
						// A single keyword fills one axis and leaves the other blank, e.g. "right"
						// sets horizontal index 2 and vertical blank, while "top" sets horizontal
						// blank and vertical 0. Setting cbHorizontal runs its handler, which edits
						// cbVertical's items even while disableEvents is set, so Items.Count is
						// read after that change.
						int ind = GetHorizontalValueIndex(v[0]);
						if (ind == -1)
						{
							cbHorizontal.SelectedIndex = cbHorizontal.Items.Count - 1;
							ind = GetVerticalValueIndex(v[0]);
							if (ind == -1)
							{
								cbVertical.SelectedIndex = cbVertical.Items.Count - 1;
							}
							else
								cbVertical.SelectedIndex = ind;
						}
						else
						{
							cbHorizontal.SelectedIndex = ind;
							cbVertical.SelectedIndex = cbVertical.Items.Count - 1;
						}


					}
					// Numeric controls are reset so that a later switch to value mode starts from
					// 0 px.
					ceHorizontal.Value = 0;
					ceVertical.Value = 0;
					cbHorizontalUnits.SelectedIndex = 0;
					cbVerticalUnits.SelectedIndex = 0;
					// Handlers are called directly because Checked and SelectedIndex raise no
					// event when unchanged; with disableEvents set they only sync panel visibility
					// and the blank entries.
					rbKeyWords.Checked = true;
					rbKeyWords_CheckedChanged(null, null);
					cbHorizontal_SelectedIndexChanged(null, null);
					cbVertical_SelectedIndexChanged(null, null);
				}
				else
				{
					// E.g. "10px 50%" gives 10 with px and 50 with %; a single token such as "25%"
					// sets only the horizontal axis, and vertical becomes 0 %.
					string[] v = test.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (v.Length == 2)
					{
						string unit = string.Empty;
						ceHorizontal.Value = GetValueWithUnit(v[0], ref unit);
						cbHorizontalUnits.SelectedItem = unit.Trim().ToLower();
						ceVertical.Value = GetValueWithUnit(v[1], ref unit);
						cbVerticalUnits.SelectedItem = unit.Trim().ToLower();
					}
					else
					{
						string unit = string.Empty;
						ceHorizontal.Value = GetValueWithUnit(v[0], ref unit);
						cbHorizontalUnits.SelectedItem = unit.Trim().ToLower();
						ceVertical.Value = 0;
						cbVerticalUnits.SelectedItem = "%";
					}


					// Keyword lists go back to their first item, so a later switch to keyword mode
					// shows a defined selection.
					cbHorizontal.SelectedIndex = 0;
					cbVertical.SelectedIndex = 0;
					rbValues.Checked = true;
					rbValues_CheckedChanged(null, null);
				}
				// The flag must be cleared first, since ShowPreview returns early while it is set;
				// the setter itself never saves.
				disableEvents = false;
				ShowPreview();
			}
		}



		/// <summary>
		/// Case-insensitive exact match that returns the first index, or -1 when absent; "center"
		/// is found at index 1 in both arrays.
		/// </summary>
		private int GetHorizontalValueIndex(string val)
		{
			int ind = -1;
			for (int a = 0; a <= horizontalValues.Length - 1; a++)
				if (string.Compare(horizontalValues[a], val, true) == 0)
				{
					ind = a;
					break;
				}

			return ind;
		}

		private int GetVerticalValueIndex(string val)
		{
			int ind = -1;
			for (int a = 0; a <= verticalValues.Length - 1; a++)
				if (string.Compare(verticalValues[a], val, true) == 0)
				{
					ind = a;
					break;
				}

			return ind;
		}

		/// <summary>
		/// Digits, '-' and '.' form the number and every other character the unit, e.g. "-10em"
		/// gives -10 and "em". Only whole numbers parse, so "1.5em" returns 0 with unit "em".
		/// </summary>
		private int GetValueWithUnit(string val, ref string unit)
		{
			string u = string.Empty;
			string v = string.Empty;
			for (int a = 0; a <= val.Length - 1; a++)
				if ("0123456789-.".IndexOf(val[a]) > -1)
					v += val[a].ToString();
				else
					u += val[a].ToString();
			unit = u;
			int value;

			if (int.TryParse(v, out value))
				return value;
			else
				return 0;
		}

		#endregion // Properties

		#region Private methods
		/// <summary>
		/// Implementace metody <see cref="ICssSettingsClientComponent.UpdateGUI"/>.
		/// </summary>
		public void UpdateGUI()
		{
			// The flag is left set here and is cleared only at the end of the Value setter, so
			// handlers neither save nor preview until a value has been assigned.
			disableEvents = true;
			lblInfo.Text = infrastructure.LanguageManager.GetString(1594);
			rbKeyWords.Text = infrastructure.LanguageManager.GetString(1595);
			rbValues.Text = infrastructure.LanguageManager.GetString(1596);
			lblHorizontal.Text = lblHorizontal2.Text = infrastructure.LanguageManager.GetString(1597);
			lblVertical.Text = lblVertical2.Text = infrastructure.LanguageManager.GetString(1598);
			// Four keyword captions in array order, then a blank entry that marks the axis as not
			// set; the shared caption 1605 sits at index 3 in both lists, in the "inherit" slot.
			cbHorizontal.Items.Clear();
			cbHorizontal.Items.Add(infrastructure.LanguageManager.GetString(1599));
			cbHorizontal.Items.Add(infrastructure.LanguageManager.GetString(1600));
			cbHorizontal.Items.Add(infrastructure.LanguageManager.GetString(1601));
			cbHorizontal.Items.Add(infrastructure.LanguageManager.GetString(1605));
			cbHorizontal.Items.Add(string.Empty);

			cbVertical.Items.Clear();
			cbVertical.Items.Add(infrastructure.LanguageManager.GetString(1602));
			cbVertical.Items.Add(infrastructure.LanguageManager.GetString(1603));
			cbVertical.Items.Add(infrastructure.LanguageManager.GetString(1604));
			cbVertical.Items.Add(infrastructure.LanguageManager.GetString(1605));
			cbVertical.Items.Add(string.Empty);

			// The preview image is written to the designer temp folder only when it is not already
			// there.
			imageFileName = System.IO.Path.Combine(infrastructure.DesignerPaths.Temp, "backpos_box.png");
			if (!System.IO.File.Exists(imageFileName))
				Properties.Resources.back_box50.Save(imageFileName);
		}

		/// <summary>
		/// Implementace metody <see cref="ICssSettingsClientComponent.BeforeControlShow"/>.
		/// </summary>
		public void BeforeControlShow()
		{

		}
		/// <summary>
		/// Implementace metody <see cref="ICssSettingsClientComponent.SetDefaultValue"/>.
		/// </summary>
		public void SetDefaultValue()
		{
			// Goes through the Value setter, so a null DefaultValue throws at its ToLower call.
			this.Value = defaultValue;
		}
		#endregion // Private methods

		#region Private data

		/// <summary>
		/// Set while the code fills controls itself, so change handlers skip saving and the
		/// preview.
		/// </summary>
		private bool disableEvents = false;
		private string imageFileName;

		#endregion // Private data

		/// <summary>
		/// Passes the image path and the current CSS text to the preview generator; needs a parent
		/// window and a prior UpdateGUI.
		/// </summary>
		private void ShowPreview()
		{
			if (disableEvents)
				return;
			parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForBackgroundPosition(imageFileName, Value));
		}

		#region Events handling

		private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (disableEvents)
				return;
			SaveData();
			ShowPreview();
		}

		/// <summary>
		/// Visibility is updated before the flag check so the panels match the mode even during
		/// programmatic loads.
		/// </summary>
		private void rbKeyWords_CheckedChanged(object sender, EventArgs e)
		{
			pnlKeywords.Visible = rbKeyWords.Checked;
			pnlValues.Visible = rbValues.Checked;
			if (disableEvents)
				return;
			SaveData();
			ShowPreview();
		}

		private void rbValues_CheckedChanged(object sender, EventArgs e)
		{
			pnlKeywords.Visible = rbKeyWords.Checked;
			pnlValues.Visible = rbValues.Checked;
			if (disableEvents)
				return;
			ShowPreview();
			SaveData();
		}

		/// <summary>
		/// Wired to both numeric editors, so either axis change saves and refreshes the preview.
		/// </summary>
		private void ceHorizontal_OnValueChanged(object sender, EventArgs e)
		{
			if (disableEvents)
				return;
			ShowPreview();
			SaveData();
		}

		/// <summary>
		/// Wired to both unit lists.
		/// </summary>
		private void cbHorizontalUnits_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (disableEvents)
				return;
			SaveData();
			ShowPreview();
		}

		/// <summary>
		/// Index order must match the keyword lists' item order; both arrays hold "inherit" at
		/// index 3.
		/// </summary>
		private string[] horizontalValues = new string[] { "left", "center", "right", "inherit" };
		private string[] verticalValues = new string[] { "top", "center", "bottom", "inherit" };

		/// <summary>
		/// The blank entry is offered in one list only while the other list has a real keyword, so
		/// both axes can never be blank at once; e.g. choosing blank horizontally removes the blank
		/// from the vertical list.
		/// </summary>
		private void cbHorizontal_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((string)cbHorizontal.SelectedItem == string.Empty)
				cbVertical.Items.Remove(string.Empty);
			else
				if (cbVertical.Items.IndexOf(string.Empty) == -1)
				cbVertical.Items.Add(string.Empty);
			if ((cbHorizontal.Items.IndexOf(string.Empty) == -1) && ((string)cbVertical.SelectedItem != string.Empty))
				cbHorizontal.Items.Add(string.Empty);
			if (disableEvents)
				return;
			SaveData();
			ShowPreview();
		}

		/// <summary>
		/// Mirror of the horizontal handler with the roles of the two lists swapped.
		/// </summary>
		private void cbVertical_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((string)cbVertical.SelectedItem == string.Empty)
				cbHorizontal.Items.Remove(string.Empty);
			else
				if (cbHorizontal.Items.IndexOf(string.Empty) == -1)
				cbHorizontal.Items.Add(string.Empty);
			if ((cbVertical.Items.IndexOf(string.Empty) == -1) && ((string)cbHorizontal.SelectedItem != string.Empty))
				cbVertical.Items.Add(string.Empty);
			if (disableEvents)
				return;
			SaveData();
			ShowPreview();
		}

		#endregion // Events handling

		/// <summary>
		/// Perform custom processing on keyboard messages.
		/// </summary>
		/// <param name="m">The keyboard message to process.</param>
		/// <returns>true if the keyboard message was processed by the control; otherwise, false.</returns>
		protected override bool ProcessKeyPreview(ref Message m)
		{
			// KeyCode drops the modifier bits, so Escape with Shift or Ctrl also matches.
			KeyEventArgs e = new KeyEventArgs(((Keys)((long)(IntPtr)m.WParam)) | ModifierKeys);
			if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
			{
				if (ActiveControl != null)
				{
					bool proceed = true;
					// An open drop-down keeps Escape so that the key closes the list instead of
					// leaving the control.
					if (ActiveControl is ComboBox)
					{
						ComboBox cb = ActiveControl as ComboBox;
						if (cb.DroppedDown)
							proceed = false;
					}

					if (proceed)
					{
						e.SuppressKeyPress = true;
						e.Handled = true;
						if (e.SuppressKeyPress)
						{
							// Queued character messages for the Escape press are removed so that
							// none reach a control after focus moves.
							RemovePendingMessages(WM_CHAR, WM_CHAR);
							RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
							RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
						}
						if (e.Handled)
						{
							// Focus returns to the parent window, and true marks the key as
							// consumed.
							parentWindow.SelectParent();
							return e.Handled;
						}
					}
				}
			}

			return base.ProcessKeyPreview(ref m);
		}

		#region Message removing

		/// <summary>
		/// Win32 message codes compared with Message.Msg and passed to PeekMessage as ranges.
		/// </summary>
		const int WM_KEYDOWN = 0x0100;
		const int VK_ESCAPE = 0x1B;
		const int WM_KEYUP = 0x0101;
		const int WM_CHAR = 0x0102;
		const int WM_SYSCHAR = 0x0106;
		const int WM_SYSKEYDOWN = 0x0104;
		const int WM_SYSKEYUP = 0x0105;
		const int WM_IME_CHAR = 0x0286;

		/// <summary>
		/// Odstrani výskyt zpráv
		/// </summary>
		/// <param name="msgMin">Minimální kód zprávy, která je odstraněna</param>
		/// <param name="msgMax">Maximální kód zprávy, která je odstraněna</param>
		private void RemovePendingMessages(int msgMin, int msgMax)
		{
			// Reading Handle on a disposed control would throw, so a disposed control removes
			// nothing.
			if (IsDisposed)
				return;

			NativeMessage msg = new NativeMessage();
			IntPtr hwnd = this.Handle;
			// The last argument 1 is PM_REMOVE, so each matching message queued for this window is
			// taken off the queue until none remain.
			while (PeekMessage(ref msg, new HandleRef(this, hwnd), msgMin, msgMax, 1))
			{
			}
		}

		/// <summary>
		/// Win32 PeekMessage from user32, called only to drain messages.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		extern static bool PeekMessage([In, Out] ref NativeMessage msg, HandleRef hwnd, int msgMin,
					int msgMax, int remove);


		/// <summary>
		/// Field order mirrors the Win32 MSG structure, with the point split into two ints; the
		/// default sequential layout is what PeekMessage writes into.
		/// </summary>
		struct NativeMessage
		{
			public IntPtr hwnd;
			public int message;
			public IntPtr wParam;
			public IntPtr lParam;
			public int time;
			public int pt_x;
			public int pt_y;
		}

		#endregion // Message removing
	}
}
