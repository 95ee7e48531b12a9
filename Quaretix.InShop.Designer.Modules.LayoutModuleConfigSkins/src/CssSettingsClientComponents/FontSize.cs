/*
 * Edits a CSS font-size as a number plus a unit picked from a drop-down list, and reports each
 * change to a parent settings window. The Value property builds and parses the "number+unit"
 * string. Edits in either control call SaveData, which hands this component to the parent window,
 * and then refresh the preview. A reentrant lock counter makes the change handlers return early
 * while the code sets control values itself, so loading a value does not trigger a save. Escape,
 * caught in key preview, calls the parent's SelectParent unless an open combo box list should
 * consume it.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Infrastructure.Utils;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("font-size")]
    public partial class FontSize : UserControl, ICssSettingsClientComponent
    {
        DesignerInfrastructure infrastructure;
        ICssSettingsParentWindow parentWindow = null;
        string styleName;
        string defaultValue;
        string elementName;

        #region ICssSettingsClientComponent Members
        /// <summary>
        /// Win32 message and virtual-key codes; ProcessKeyPreview uses the key-down code and the
        /// three character-message codes.
        /// </summary>
        const int WM_KEYDOWN = 0x100;
        const int VK_ESCAPE = 0x1B;
        const int WM_KEYUP = 0x101;
        const int WM_CHAR = 0x102;
        const int WM_SYSCHAR = 0x106;
        const int WM_SYSKEYDOWN = 0x104;
        const int WM_SYSKEYUP = 0x105;
        const int WM_IME_CHAR = 0x0286;

        private void lockEvents() { eventsLock++; }
        private void unlockEvents() { if (eventsLock > 0) eventsLock--; }
        private bool eventsLocked() { return eventsLock > 0; }
        /// <summary>
        /// This is a counter rather than a flag so that nested lock/unlock pairs stay locked until
        /// the outermost unlock. Unlock never takes it below zero.
        /// </summary>
        private int eventsLock = 0;

        public FontSize()
        {
            InitializeComponent();
        }

        public System.Windows.Forms.UserControl Control => this;

        public DesignerInfrastructure Infrastructure
        {
            get => infrastructure;
            set => infrastructure = value;
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get => parentWindow;
            set => parentWindow = value;
        }

        public string StyleName
        {
            get => styleName;
            set => styleName = value;
        }

        public string ElementName
        {
            get => elementName;
            set => elementName = value;
        }

        public string DefaultValue
        {
            get => defaultValue;
            set => defaultValue = value;
        }

        public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement
        {
            get;
            set;
        }

        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        public string Value
        {
            get
            {
                // A null edit yields an empty string. Otherwise the number is formatted with en-US
                // rules and the unit is appended, so 12.5 with "pt" gives "12.5pt".
                if (ceSize.IsNull)
                    return string.Empty;
                else
                    return ceSize.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")) + cbUnits.SelectedItem.ToString();
            }

            set
            {
                lockEvents();
                try
                {
                    // Int32.MinValue serves as the empty marker here, and ceSize_TextChanged tests
                    // for the same marker.
                    if (string.IsNullOrEmpty(value))
                        ceSize.Value = Int32.MinValue;
                    else
                    {
                        string strValue = string.Empty;
                        string strUnit = string.Empty;

                        // Characters are split by kind, not by position. Digits and dots go to the
                        // number and everything else goes to the unit. For example, "12.5 PT"
                        // becomes "12.5" and " PT", and the unit is then trimmed and lowercased to
                        // "pt".
                        for (int position = 0; position <= value.Length - 1; position++)
                            if (".0123456789".IndexOf(value[position]) > -1)
                                strValue += value[position].ToString();
                            else
                                strUnit += value[position].ToString();

                        strValue = strValue.Trim();
                        strUnit = strUnit.Trim().ToLower();

                        double valueDbl;
                        // Text that does not parse, such as "1.2.3", falls back to 0.
                        if (!double.TryParse(strValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out valueDbl))
                            valueDbl = 0;

                        ceSize.Value = valueDbl;
                        cbUnits.SelectedItem = strUnit;
                    }
                }
                finally
                {
                    unlockEvents();
                }
                // The preview runs after the unlock so the lock does not suppress it. This setter
                // refreshes the preview but does not call SaveData.
                ShowPreview();
            }
        }

        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                // Infrastructure must be assigned before this call. The unit is reset to pt under
                // the lock, so the index-change handler does not save.
                this.lblSize.Text = infrastructure.LanguageManager.GetString(1494);
                this.cbUnits.SelectedItem = "pt";
            }
            finally
            {
                unlockEvents();
            }
        }

        public void BeforeControlShow()
        {
        }

        public void SetDefaultValue()
        {
            // Routing through Value means an empty default clears the size edit.
            Value = defaultValue;
        }
        #endregion

        /// <summary>
        /// The parent window first gets a chance to render a preview from the CSS element. Only
        /// when it returns false is a generic HTML snippet built from "font-size: " plus the
        /// current Value.
        /// </summary>
        private void ShowPreview()
        {
            if (eventsLocked()) return;
            if (parentWindow == null) return;

            if (parentWindow.ShowPreview(this.CssXmlElement))
                return;

            string code = HTMLPreviewCodeGenerator.GenerateCode("font-size: " + Value, infrastructure.LanguageManager.GetString(1495));

            parentWindow.ShowPreview(code);
        }

        /// <summary>
        /// A unit change is saved immediately and then previewed.
        /// </summary>
        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Same save-then-preview order as a unit change.
        /// </summary>
        private void ceSize_OnValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            SaveData();
            ShowPreview();
        }

        private void FontSize_KeyDown(object sender, KeyEventArgs e)
        {
            // The Handled check keeps an Escape already consumed elsewhere from calling
            // SelectParent again.
            if ((e.KeyCode == Keys.Escape) && (!e.Handled))
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // For key messages WParam holds the virtual-key code, which is combined here with the
            // modifier keys currently held.
            KeyEventArgs keyEvent = new KeyEventArgs((Keys)m.WParam | ModifierKeys);
            if ((m.Msg == WM_KEYDOWN) && (keyEvent.KeyCode == Keys.Escape) && (ActiveControl != null)) // ESC key
            {
                // While a combo box list is dropped down, Escape falls through to the base handler
                // instead of leaving the control.
                bool escapableDropdown = true;
                if (ActiveControl is ComboBox)
                {
                    ComboBox cb = ActiveControl as ComboBox;
                    if (cb.DroppedDown)
                        escapableDropdown = false;
                }

                if (escapableDropdown)
                {
                    keyEvent.SuppressKeyPress = true;
                    keyEvent.Handled = true;
                    if (keyEvent.SuppressKeyPress)
                    {
                        // Character messages already queued for this window are discarded, so the
                        // focused control does not receive input from the consumed Escape press.
                        RemovePendingMessages(WM_CHAR, WM_CHAR);
                        RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                        RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                    }
                    if (keyEvent.Handled)
                    {
                        parentWindow.SelectParent();
                        // Returning true stops further processing of this keystroke.
                        return keyEvent.Handled;
                    }
                }

            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Mirrors the Win32 MSG layout, with the point split into two ints, so it can be passed by
        /// reference to PeekMessage.
        /// </summary>
        struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern bool PeekMessage(
            [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out] ref MSG msg,
            System.Runtime.InteropServices.HandleRef hwnd,
            int msgMin,
            int msgMax,
            int remove);

        /// <summary>
        /// Calls PeekMessage with the remove flag in a loop, emptying this window's queue of
        /// messages in the given range until none is left.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (IsDisposed) return;
            MSG msg = new MSG();
            IntPtr hWnd = Handle;
            while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this, hWnd), msgMin, msgMax, 1)) ;
        }

        /// <summary>
        /// Typed text is pushed into Value as soon as CurrentValue differs and is not the empty
        /// marker. The lock makes the handlers ignore change events raised by that assignment.
        /// Exceptions from partial input are swallowed, and save and preview run in every case.
        /// </summary>
        private void ceSize_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            CurrencyEdit ce = sender as CurrencyEdit;
            lockEvents();
            try
            {
                try
                {
                    if ((ce.Value != ce.CurrentValue) && (ce.CurrentValue != Int32.MinValue))
                        ce.Value = ce.CurrentValue;
                }
                catch { }
            }
            finally
            {
                unlockEvents();
            }

            SaveData();
            ShowPreview();
        }
    }
}
