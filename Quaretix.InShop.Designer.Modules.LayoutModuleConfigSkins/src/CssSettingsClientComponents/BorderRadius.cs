/*
 * Lets the user edit a CSS border-radius value with one number, one unit from a fixed list and
 * four corner checkboxes. The Value setter parses a CSS string into these controls, and the getter
 * rebuilds the string from them. User edits in any control reach handlers that save through the
 * parent window and refresh the preview. An event-lock counter makes those handlers return early
 * while the code itself is changing the controls, so loading a value does not write it straight
 * back. getAllCss repeats the value under the vendor-prefixed property names, and Escape hands
 * focus back to the parent window.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Logging;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Komponenta pro nastavení zaoblení okrajů.
    /// </summary>
    [CssElementIdentifier("border-radius")]
    public partial class BorderRadius : UserControl, ICssSettingsClientComponent, ICssGroupSettingsClientComponent
    {
        /// <summary>
        /// Set from outside before UpdateGUI is called, because UpdateGUI uses it for localization.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// Must be set before any handler or showPreview runs, because those call it without a null
        /// check; only SaveData tolerates null.
        /// </summary>
        private ICssSettingsParentWindow parentWindow;
        private string styleName;
        private string defaultValue;
        private string elementName;
        CheckBox[] checkBoxes;

        public BorderRadius()
        {
            InitializeComponent();
            // The array order is top-left, top-right, bottom-right, bottom-left, which is the
            // order of values in a four-part border-radius. The Value setter maps part i to
            // checkBoxes[i], and the getter writes the corners in the same order.
            this.checkBoxes = new CheckBox[4];
            this.checkBoxes[0] = this.chbTopLeft;
            this.checkBoxes[1] = this.chbTopRight;
            this.checkBoxes[2] = this.chbBottomRight;
            this.checkBoxes[3] = this.chbBottomLeft;
        }

        #region ICssSettingsClientComponent Members

        /// <summary>
        /// Vraci konkretni instanci tridy (protoze interface nemuze obsahovat implemetaci vlastnosti Control
        /// </summary>
        public UserControl Control
        {
            get
            {
                return this;
            }
        }
        public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                infrastructure = value;
            }
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get
            {
                return parentWindow;
            }
            set
            {
                parentWindow = value;
            }
        }

        public string StyleName
        {
            get
            {
                return styleName;
            }
            set
            {
                styleName = value;
            }
        }

        public string ElementName
        {
            get
            {
                return elementName;
            }
            set
            {
                elementName = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }

        public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement
        {
            get;
            set;
        }

        #region Events
        /// <summary>
        /// pocitadlo volani event handleru, protoze pri provadeni operaci mohou vzniknout vlivem neslozek GUI dalsi eventy
        /// pokud je pocitadlo nenulove, zadny nesmi byt handlovan.
        /// </summary>
        private int eventsLock = 0;

        private void lockEvents()
        {
            // Calls nest: each lockEvents needs one unlockEvents, and handlers stay silent until
            // the count returns to zero.
            eventsLock++;
        }

        private void unlockEvents()
        {
            // The count never drops below zero, so an extra unlock cannot leave the lock open in
            // advance.
            if (eventsLock > 0) eventsLock--;
        }

        private Boolean eventsLocked()
        {
            return (eventsLock > 0);
        }

        #endregion

        /// <summary>
        /// Provede ulozeni dat z komponenty do zdroje dat
        /// </summary>
        public void SaveData()
        {
            // With no parent window attached the save is skipped without an error.
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        // pripoji nove zadanou hodnotu value k dosavadni hodnote originalValue jako dalsi hodnotu ve vlastnosti hodnota je oddelena mezerou
        private string appendValue(string originalValue, string value)
        {
            string result;

            result = originalValue;
            // A space is added only when both sides are non-empty. For example, "" plus "5px"
            // gives "5px", and "5px" plus "0" gives "5px 0".
            if ((!string.IsNullOrEmpty(result)) && (!string.IsNullOrEmpty(value)))
                result += " ";
            result += value;

            return result;
        }

        /// <summary>
        /// Vraci/nastavuje hodnotu cssSettingosClientComponent do ovladacich prvku v pozadovanem tvaru
        /// </summary>
        public string Value
        {
            get
            {
                string px, value;

                if (ceValue.IsNull)
                {
                    value = string.Empty;
                }
                else
                {
                    px = string.Empty;
                    // The number is formatted with en-US culture, so the decimal separator is
                    // always a dot whatever the UI culture. For example, 2.5 with unit "em" gives
                    // "2.5em".
                    if (ceValue.Value != null)
                        if (cbUnits.SelectedItem != null)
                            px = ceValue.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")) + cbUnits.SelectedItem.ToString();
                        else
                        {
                            // With a number but no unit selected, the getter logs the case and
                            // returns an empty string instead of a unitless length.
                            if (cbUnits.SelectedItem == null)
                                ProtocolSender.Instance.LogEvent("cbUnits.SelectedItem == null !!! > 26889320-b683-11df-8d81-0800200c9a66", this.Infrastructure);
                            value = string.Empty;
                            return value;
                        }
                    // If any corner is unchecked, four values are written with "0" for each
                    // unchecked corner. For example, 5px with only top-left and bottom-right
                    // checked gives "5px 0 5px 0". With all four checked the single shorthand
                    // value is returned.
                    if ((chbTopLeft.Checked == false) || (chbTopRight.Checked == false) || (chbBottomLeft.Checked == false) || (chbBottomRight.Checked == false))
                    {
                        value = string.Empty;
                        if (chbTopLeft.Checked == true) value = appendValue(value, px); else value = appendValue(value, "0");
                        if (chbTopRight.Checked == true) value = appendValue(value, px); else value = appendValue(value, "0");
                        if (chbBottomRight.Checked == true) value = appendValue(value, px); else value = appendValue(value, "0");
                        if (chbBottomLeft.Checked == true) value = appendValue(value, px); else value = appendValue(value, "0");
                    }
                    else
                        value = px;
                }

                return value;
            }
            set
            {
                lockEvents();
                try
                {
                    string[] valueParts;
                    string mergedValue;
                    string newEValue, newValue;

                    int count;

                    // The value must not be null, because Split would throw; SetDefaultValue
                    // passes defaultValue here unchanged. Only the first four space-separated
                    // parts are read.
                    valueParts = value.Split(' ');
                    mergedValue = string.Empty;
                    for (int i = 0; i < Math.Min(4,valueParts.Length); i++)
                    {
                        string actualValue = valueParts[i];
                        // Only the exact text "0" unchecks a corner, so "0px" counts as a radius.
                        // When several parts are non-zero, the last one supplies the number and
                        // unit. For example, "0 10px 0 12px" checks top-right and bottom-left and
                        // keeps "12px".
                        if (actualValue != "0")
                        {
                            mergedValue = actualValue;
                            this.checkBoxes[i].Checked = true;
                        }
                        else
                            checkBoxes[i].Checked = false;
                    }
                    // A single part is the shorthand for all corners, so all four are checked even
                    // when that part is "0".
                    if (valueParts.Length == 1)
                    {
                        for (int i = 0; i < 4;i++ )
                            checkBoxes[i].Checked = true;
                    }
                    newEValue = string.Empty;
                    newValue = string.Empty;
                    // Digits and dots go into the number and every other character goes into the
                    // unit. For example, "12.5px" becomes "12.5" and "px". A sign or exponent
                    // character would end up in the unit.
                    for (count = 0; count <= mergedValue.Length - 1; count++)
                        if (".0123456789".IndexOf(mergedValue[count]) > -1)
                            newEValue += Convert.ToString(mergedValue[count]);
                        else
                            newValue += Convert.ToString(mergedValue[count]);
                    newEValue = newEValue.Trim();
                    newValue = newValue.Trim().ToLower();
                    if (String.IsNullOrEmpty(newEValue))
                    {
                        // With no digits, the field gets the same value that the checkbox handler
                        // writes when the style is to be removed.
                        ceValue.Value = -2147483648d;
                    }
                    else
                    {
                        double valueD;
                        // Parsing uses en-US culture to match the getter. Text that does not
                        // parse, such as "1.2.3", becomes 0.
                        if (!double.TryParse(newEValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out valueD))
                            valueD = 0;
                        ceValue.Value = valueD;
                    }
                    // The unit is lower-cased first so that, for example, "PX" matches the "px"
                    // item.
                    cbUnits.SelectedItem = newValue;
                }
                finally
                {
                    unlockEvents();
                }
                // The preview runs after the lock is released, so it is refreshed once for the
                // whole value rather than once per control change.
                showPreview();
            }
        }

        public void UpdateGUI()
        {                
            lockEvents();
            try
            {
                    // The lock keeps text changes made by localization from reaching the handlers
                    // and saving the value.
                    infrastructure.LanguageManager.LocalizeControl("Normal", ((System.Windows.Forms.Control)(this)), "CssBorderRadiusSettingComponent");
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Provede se vzdy predtim, nez je control zobrazen uzivateli. Pokud potrebujes updatovat hodnotu controlu, dej to sem.
        /// </summary>
        public void BeforeControlShow()
        {
        }

        /// <summary>
        /// Nastavuje hodnotu z defaultValue
        /// </summary>
        public void SetDefaultValue()
        {
            Value = defaultValue;
        }

        private void showPreview()
        {
            if (eventsLocked())
                return;
            // The parent window is asked first to preview the element itself; only when it returns
            // false is HTML generated from the current Value.
            if (parentWindow.ShowPreview(this.CssXmlElement))
                return;
            string _value;

            _value = this.Value;

            parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCodeForBorderRadius(_value, _value));
        }

        #endregion

        #region Handlers

        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            // The handler is wired to both OnValueChanged and TextChanged of ceValue, so it also
            // runs on each keystroke.
            if (eventsLocked())
                return;
            
            if (sender is CurrencyEdit)
            {
                CurrencyEdit ce = sender as CurrencyEdit;

                this.lockEvents();
                try
                {
                    try
                    {
                        // The typed value is committed to Value under the lock, so the change does
                        // not re-enter this handler. The removal value is never copied.
                        if ((ce.Value != ce.CurrentValue) && (ce.CurrentValue != -2147483648d))
                            ce.Value = ce.CurrentValue;
                        // A positive number with no unit selected gets the first item, "px", so
                        // the getter does not return empty.
                        if ((!ce.IsNull) && (ce.Value > 0) && (cbUnits.SelectedItem == null))
                            cbUnits.SelectedIndex = 0;
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    this.unlockEvents();
                }
            }
            SaveData();
            showPreview();
        }

        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            SaveData();
            showPreview();
        }

        #endregion

        #region ICssGroupSettingsClientComponent Members

        public string[] OtherElements
        {
            get
            {
                // These prefixed names receive the same value as the main property in getAllCss.
                return "-moz-border-radius;-webkit-border-radius".Split(';');
            }
        }

        public void SetElementValue(string element, string value)
        {
        }

        public string GetElementValue(string element)
        {
            // The same Value is returned whatever element is asked for.
            return Value;
        }

        public void SetElementDefaultValue(string element, string value)
        {
        }

        public string getAllCss(bool forPreview)
        {
            string all;

            // For example, with ElementName "border-radius" and Value "5px" the result is
            // "border-radius: 5px; -moz-border-radius: 5px; -webkit-border-radius: 5px; ".
            all = this.ElementName + ": " + this.Value + "; ";
            foreach (string otherElementName in this.OtherElements)
            {
                all += otherElementName + ": " + this.Value + "; ";
            }
            return all;
        }
        #endregion

        /// <summary>
        /// Shared by all four corner checkboxes through the designer wiring.
        /// </summary>
        private void chbTopLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            if ((chbTopLeft.Checked == false)&&(chbTopRight.Checked==false)&&(chbBottomLeft.Checked==false)&&(chbBottomRight.Checked==false))
                // pro odebrani stylu je nutno odstranit z pole nastaveni hodnotu
                ceValue.Value = -2147483648d;
            SaveData();
            showPreview();
        }

        private void BorderRadius_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape is acted on only if no earlier handler has already marked it handled.
            if ((e.KeyCode == Keys.Escape) && (e.Handled == false))
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        #region ProcessKeyPreview
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // The key code comes from WParam and is combined with the current modifier keys.
            KeyEventArgs kea = new KeyEventArgs((Keys)m.WParam | ModifierKeys);
            if ((m.Msg == WM_KEYDOWN) && (kea.KeyCode == Keys.Escape))
            {
                if (this.ActiveControl != null)
                {
                    bool processEscape = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        // An open drop-down keeps Escape, so the key closes the list instead of
                        // leaving the component.
                        if (cb.DroppedDown)
                            processEscape = false;
                    }
                    if (processEscape)
                    {
                        kea.SuppressKeyPress = true;
                        kea.Handled = true;
                        if (kea.SuppressKeyPress)
                        {
                            // The character messages that Escape would produce are purged, so the
                            // focused child never receives them after focus moves to the parent.
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }
                        if (kea.Handled)
                        {
                            parentWindow.SelectParent();
                            // Returning true tells WinForms the key was processed, so it is not
                            // passed on to the child control.
                            return kea.Handled;
                        }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// goes trough the message que and removes any messages of the type 
        /// that falls with the defined rangle
        /// </summary>
        /// <param name="msgMin">lowes wm message</param>
        /// <param name="msgMax">highe wm message</param>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            // The Handle property would create a window handle, so a disposed control returns
            // before reaching it.
            if (IsDisposed) return;
            MSG msg = new MSG();
            IntPtr hWnd = Handle;
            // The last argument 1 removes each matching message, and the loop repeats until none
            // in the range remain for this window.
            while (PeekMessage(ref msg, new HandleRef(this, hWnd), msgMin, msgMax, 1))
            {
            }
        }

        /// <summary>
        /// The fields follow the Win32 MSG layout in order, which PeekMessage fills through the
        /// sequential layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        const int WM_KEYDOWN = 0x100;
        const int VK_ESCAPE = 0x1B;
        const int WM_KEYUP = 0x101;
        const int WM_CHAR = 0x102;
        const int WM_SYSCHAR = 0x106;
        const int WM_SYSKEYDOWN = 0x104;
        const int WM_SYSKEYUP = 0x105;
        const int WM_IME_CHAR = 0x286;
        #endregion
    }
}
