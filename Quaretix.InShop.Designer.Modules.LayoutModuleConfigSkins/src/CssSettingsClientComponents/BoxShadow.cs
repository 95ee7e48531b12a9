/*
 * Edits one CSS shadow value for box-shadow or text-shadow. The Value setter parses a CSS string
 * with BoxShadowCssElement and fills the offset, depth, inset and color editors, and acceptValue
 * rebuilds the string from those editors. User edits reach handlers that call SaveData, so the
 * parent window stores the value, and ShowPreview, so the parent renders an HTML preview. A
 * counting lock stops those handlers while the control writes to its own editors, so loading a
 * value does not save it back. Color editing is delegated to cbColors, which the constructor wires
 * to the button, code box and transparency field. Escape is caught in ProcessKeyPreview and moves
 * selection to the parent window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Utils.CSSParser;
using Quaretix.InShop.Designer.GUI.Components;
using System.Globalization;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("box-shadow, text-shadow")]
    public partial class BoxShadow : UserControl, ICssSettingsClientComponent, ICssGroupSettingsClientComponent, ICssColorSettingComponent
    {
        /// <summary>
        /// Set through Infrastructure and also handed to cbColors. getText and UpdateGUI
        /// dereference it, so it must be assigned before either is called.
        /// </summary>
        DesignerInfrastructure infrastructure;

        #region ICssSettingsClientComponent Members
        ICssSettingsParentWindow parentWindow;
        string styleName;
        string defaultValue;
        string elementName;
        string transparentName;

        public UserControl Control
        {
            get { return this; }
        }

        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                infrastructure = value;
                // The color combo needs the same infrastructure to work, so it is forwarded on
                // every assignment.
                cbColors.setInfrastructure(value);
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

        public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement { get; set; }

        public void SaveData()
        {
            // A null parent makes saving a no-op. ShowPreview has no such check and calls
            // parentWindow directly.
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        public string Value
        {
            get
            {
                // Uses the stored form of the color (CssValue), not the preview form, so the
                // result is what gets saved.
                string res = acceptValue(false);

                return res;
            }
            set
            {
                // Locking makes the writes below to the checkbox, editors and combos skip SaveData
                // and ShowPreview. The preview is shown once, after the unlock.
                lockEvents();
                try
                {
                    //zajistit zapnuti/vypnuti GUI 
                    if (string.IsNullOrEmpty(value))
                        chkShadowEnabled.Checked = false;
                    else
                        chkShadowEnabled.Checked = true;
                    // Called directly because assigning Checked to its current value does not
                    // raise CheckedChanged. The panel enablement and warning text still need
                    // updating. While locked, the handler skips the default-filling and saving
                    // part.
                    chkShadowEnabled_CheckedChanged(this, EventArgs.Empty);

                    //prevod value na zobrazeni
                    BoxShadowCssElement elem = new BoxShadowCssElement(value);
                    // With no color in the parsed value, cbColors keeps whatever color it already
                    // had.
                    if (!elem.ColorValue.IsEmpty)
                    {
                        cbColors.CssValue = elem.ColorValue.RawValue;
                    }
                    // specificke zobrazeni
                    // X
                    showNumValue(elem.XOffset, ceHValue, cbHUnits);
                    // Y
                    showNumValue(elem.YOffset, ceVValue, cbVUnits);
                    // Radius
                    showNumValue(elem.Radius, ceRadius, null);
                    // IsInset
                    chbInset.Checked = elem.IsInset;
                }
                finally
                {
                    unlockEvents();
                }
                ShowPreview();
            }
        }

        /// <summary>
        /// Adds a single space only when both parts are non-empty. For example ("2px", "3px") gives
        /// "2px 3px", while ("", "2px") and ("2px", "") both give "2px".
        /// </summary>
        string appendValue(string s, string value)
        {
            if (!string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(value))
                s += " ";
            s += value;

            return s;
        }

        /// <summary>
        /// Builds the value in the order horizontal offset, vertical offset, depth, an optional
        /// inset prefix, then color. For example, H=2 px, V=2 px, depth 5 and inset checked give
        /// "inset 2px 2px 5px" followed by the color text from cbColors. A null editor adds
        /// nothing.
        /// </summary>
        string acceptValue(bool forPreview)
        {
            string res = string.Empty;

            //pokud neni zatrzeno pouzit, pak je to cele jedno, je to prazdne
            if (!chkShadowEnabled.Checked)
                return string.Empty;

            // Poradi - http://dev.w3.org/csswg/css3-background/#suggested-order-for-x-and-y-in-shadow-values
            // inset? [ <length>{4} && <color>? ]
            string value = acceptOffset(ceHValue, cbHUnits);

            res = appendValue(res, value);

            value = acceptOffset(ceVValue, cbVUnits);

            res = appendValue(res, value);

            value = acceptOffset(ceRadius, null);

            res = appendValue(res, value);

            // Inset is prefixed only when at least one length was written, so a color-only value
            // never gets "inset" in front of it.
            if (chbInset.Checked && !string.IsNullOrEmpty(res))
                res = "inset " + res;

            string colorValue = cbColors.CssValue;
            // The preview form of the color comes from cbColors.CssValueForPreview, which can
            // differ from the saved form.
            if (forPreview)
                colorValue = cbColors.CssValueForPreview;

            res = appendValue(res, colorValue);

            return res;
        }

        /// <summary>
        /// Formats with the invariant culture so the decimal separator is always '.'. For example,
        /// 2.5 with "em" selected gives "2.5em" and 2.0 gives "2px". Without a unit combo (the
        /// depth field) or without a selection, the unit is "px". A null editor returns an empty
        /// string, which appendValue skips.
        /// </summary>
        string acceptOffset(CurrencyEdit ceValue, ComboBox cbUnits)
        {
            if (!ceValue.IsNull)
            {
                string s = string.Format(CultureInfo.InvariantCulture, "{0}", ceValue.Value);

                string units = "px";
                if (cbUnits != null && cbUnits.SelectedItem != null)
                    units = cbUnits.SelectedItem.ToString();

                return s + units;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Splits the input character by character: digits and '.' go to the number, everything
        /// else to the unit. For example "1.5EM" gives 1.5 and "em", and "12" gives 12 and "px".
        /// Text that cannot be parsed gives 0.
        /// </summary>
        void GetNumberAndUnit(string input, out double number, out string unit)
        {
            string tmp = string.Empty;
            unit = string.Empty;
            for (int i = 0; i <= input.Length - 1; i++)
            {
                if (".0123456789".IndexOf(input[i]) > -1)
                    tmp += input[i].ToString();
                else
                    unit += input[i].ToString();
            }

            tmp = tmp.Trim();
            unit = unit.Trim().ToLower();
            double d;
            if (!double.TryParse(tmp, out d))
                d = 0;
            number = d;
            if (unit == string.Empty)
                unit = "px";
        }

        /// <summary>
        /// Localized strings are looked up under the "CssBoxShadowSettingComponent." prefix.
        /// </summary>
        string getText(string key)
        {
            return infrastructure.LanguageManager.GetString("CssBoxShadowSettingComponent." + key);
        }

        public void UpdateGUI()
        {
            // Localizing the control can change text in the editors, and the lock keeps that from
            // triggering saves.
            lockEvents();
            try
            {
                transparentName = getText("TransparentColorName");
                infrastructure.LanguageManager.LocalizeControl("Normal",
                                                                          this, "CssBoxShadowSettingComponent");

                cbColors.setInfrastructure(infrastructure);
            }
            finally
            {
                unlockEvents();
            }
        }

        public void BeforeControlShow()
        {
            // The inset option is shown only for box-shadow; for text-shadow the checkbox is
            // hidden.
            chbInset.Visible = elementName == "box-shadow";
        }

        public void SetDefaultValue()
        {
            // Assigning Value already refreshes the preview, and the explicit save then stores the
            // default.
            Value = defaultValue;
            SaveData();
        }
        #endregion
        /// <summary>
        /// A counter rather than a flag, so nested lock/unlock pairs keep events blocked until the
        /// outermost unlock.
        /// </summary>
        int eventsLock = 0;

        public BoxShadow()
        {
            // The sub-controls exist only after InitializeComponent, so they are handed to
            // cbColors afterwards.
            InitializeComponent();
            cbColors.DeleteColorButton = btnRemoveCustom;
            cbColors.NewColorButton = btnColorSelect;
            cbColors.ColorCodeBox = tbColorCode;
            cbColors.numTransparency = numTransparency;
            cbColors.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors.OnCustomColorsChanged += cbColors_OnCustomColorsChanged;
            cbColors.TransparentEnabled = false;
        }

        void cbColors_OnColorSelected(object sender, EventArgs e)
        {
            colorValueChanged();
        }

        void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
        {
            RaiseCustomColorsChanged();
        }

        #region blokovani eventu pri zmenach
        void lockEvents()
        {
            eventsLock++;
        }

        void unlockEvents()
        {
            // Floors at zero, so an extra unlock cannot leave the counter negative.
            if (eventsLock > 0)
                eventsLock--;
        }

        bool eventsLocked()
        {
            return eventsLock > 0;
        }
        #endregion

        private double transparency = 0.0F;
        private bool isTransparentInList = false;

        void showNumValue(NumericCssValue cssValue, CurrencyEdit ceValue, ComboBox cbUnits)
        {
            // An empty CSS value writes int.MinValue into the editor; ceValue_OnValueChanged does
            // not copy a CurrentValue equal to int.MinValue. The unit combo is only changed for
            // non-empty values.
            if (cssValue.IsEmpty)
            {
                ceValue.Value = int.MinValue;
            }
            else
            {
                ceValue.Value = cssValue.NumValue;
                if (cbUnits != null)
                    cbUnits.SelectedItem = cssValue.Unit;
            }
        }

        private int _UnknownColorIndex = -1;

        #region PREVIEW


        void ShowPreview()
        {
            // Skipped while locked so that loading several editors produces a single preview.
            if (eventsLocked())
                return;

            // A true result means the parent rendered the preview for this CssXmlElement itself,
            // and nothing more is done here.
            if (parentWindow.ShowPreview(CssXmlElement))
                return;

            string otherElementsStr = string.Empty;
            string valueToPreview = acceptValue(true);

            foreach (string otherElement in OtherElements)
            {
                // For box-shadow this adds "-moz-box-shadow:V; -webkit-box-shadow:V; " so the
                // vendor-prefixed forms are previewed with the same value V.
                otherElementsStr += otherElement + ":" + valueToPreview;
                otherElementsStr += "; ";
            }

            // A style name containing ":hover" previews the selected (hover) state.
            bool selected = styleName.Contains(":hover");
            string code = string.Empty;
            if (elementName == "box-shadow")
                code = HTMLPreviewCodeGenerator.GenerateCodeForBoxShadow(elementName, valueToPreview, otherElementsStr, selected);
            else
                code = HTMLPreviewCodeGenerator.GenerateCodeForTextShadow(elementName, valueToPreview, otherElementsStr, selected);

            parentWindow.ShowPreview(code);
        }
        #endregion

        /// <summary>
        /// Wired to both OnValueChanged and TextChanged of all three number editors. It copies
        /// CurrentValue into Value, unless CurrentValue is int.MinValue, under the lock so that
        /// assignment does not re-enter. Exceptions from the copy are swallowed. It then saves and
        /// refreshes the preview.
        /// </summary>
        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            if (sender is CurrencyEdit)
            {
                CurrencyEdit ce = sender as CurrencyEdit;
                lockEvents();
                try
                {
                    try
                    {
                        if ((ce.Value != ce.CurrentValue) && (ce.CurrentValue != int.MinValue))
                            ce.Value = ce.CurrentValue; // MVC v pojeti CMV
                    }
                    catch { }
                }
                finally
                {
                    unlockEvents();
                }
                ComboBox cb = null;
                if (ce == ceVValue)
                    cb = cbVUnits;
                else if (ce == ceHValue)
                    cb = cbHUnits;

                // A non-zero offset with no unit selected gets "px". That selection raises
                // SelectedIndexChanged outside the lock, which saves and previews once more.
                if (cb != null)
                    if (cb.SelectedItem == null && ce.Value != 0 && !ce.IsNull)
                    {
                        cb.SelectedItem = "px";
                    }
            }

            SaveData();
            ShowPreview();
        }

        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            SaveData();
            ShowPreview();
        }

        private void pnlDesktop_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void pnlDesktop_Paint(object sender, PaintEventArgs e)
        {

        }

        #region ICssColorSettingComponent Members

        public bool TransparentEnabled
        {
            get
            {
                // Always reports false, even though the setter forwards the new value to cbColors.
                return false;
            }
            set
            {
                cbColors.TransparentEnabled = value;
            }
        }

        #endregion

        #region ICssGroupSettingClientComponent

        public string FallBackValue
        {
            get { return string.Empty; }
        }

        public string[] FallBackValues
        {
            get { return null; }
        }

        #endregion

        #region ICssExtendedGroupSettingClientComponent
        public bool AutoEnabled
        {
            get
            {
                return false;
            }
            set
            {
                
            }
        }

        private Quaretix.InShop.Designer.GUI.Components.NamedColorList _customColors;
        public NamedColorList CustomColors
        {
            get
            {
                return _customColors;
            }
            set
            {
                _customColors = value;
                cbColors.CustomColors = value;
            }
        }

        private List<DerivedNamedColor> _predefinedColors;
        public List<DerivedNamedColor> PredefinedColors
        {
            get
            {
                return _predefinedColors;
            }
            set
            {
                _predefinedColors = value;
                cbColors.PredefinedColors = value;
            }
        }

        public event EventHandler CustomColorsChanged;

        public string[] OtherElements
        {
            get
            {
                // Only box-shadow has vendor-prefixed variants; any other element name gives an
                // empty array.
                if (elementName == "box-shadow")
                    return "-moz-box-shadow;-webkit-box-shadow".Split(new char[] { ';' });
                else
                    return new string[0];
            }

        }

        public void SetElementValue(string element, string value)
        {
        }

        public string GetElementValue(string element)
        {
            // Ignores the element name, so every variant gets the same value as the main element.
            return Value;
        }

        public void SetElementDefaultValue(string element, string value)
        {
        }
        #endregion

        /// <summary>
        /// Joins declarations with "; " in the form "name: value" and skips empty values. For
        /// example ("a: 1", "b", "2") gives "a: 1; b: 2".
        /// </summary>
        string appendValue(string originalValue, string elementName, string value)
        {
            string res = originalValue;

            if (!string.IsNullOrEmpty(res) && !string.IsNullOrEmpty(value))
                res += "; ";

            if (!string.IsNullOrEmpty(value))
                res = res + elementName + ": " + value;
            return res;
        }

        /// <summary>
        /// For box-shadow with value V this gives "-moz-box-shadow: V; -webkit-box-shadow: V;
        /// box-shadow: V". The prefixed entries come from Value, which is always the saved form,
        /// while the last entry follows forPreview. With shadow disabled, every part is empty and
        /// the result is "".
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            string res = string.Empty;

            foreach (string s in OtherElements)
            {
                res = appendValue(res, s, GetElementValue(s));
            }

            string thisValue = acceptValue(forPreview);

            res = appendValue(res, ElementName, thisValue);

            return res;
        }

        void RaiseCustomColorsChanged()
        {
            // Passes changes to cbColors' custom color list on to this control's listeners.
            if (CustomColorsChanged != null)
                CustomColorsChanged(this, EventArgs.Empty);
        }

        void colorValueChanged()
        {
            if (eventsLocked())
                return;

            SaveData();
            ShowPreview();
        }

        private static System.Windows.Forms.Keys[] hexaKeys = {  Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9,
                    Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F };

        private void tbColorCode_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void tbColorCode_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
        }

        string getFallBackValue()
        {
            // "transparent" is turned into an empty fallback; any other solid color is returned as
            // it is.
            if (cbColors.CssValueSolid == "transparent")
                return string.Empty;

            return cbColors.CssValueSolid;
        }

        private void chkShadowEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking disables every editor in the panel, and acceptValue then returns an empty
            // string.
            pnlDesktop.Enabled = chkShadowEnabled.Checked;

            // Text-shadow shows a localized warning while enabled; otherwise the warning text is
            // cleared.
            if (elementName == "text-shadow" && chkShadowEnabled.Checked)
                warningPanel1.Text = getText("text-shadow.warning");
            else
                warningPanel1.Text = string.Empty;

            if (!eventsLocked())
            {
                // On a user check with no color chosen yet, the editors are filled with starter
                // values: black, 2 and 2 offsets, depth 5 and transparency 30.
                if (chkShadowEnabled.Checked && cbColors.SelectedItem == null)
                {
                    cbColors.SelectedItem = Color.Black;
                    ceHValue.Value = 2.0;
                    ceVValue.Value = 2.0;
                    ceRadius.Value = 5.0;
                    numTransparency.Value = 30;
                }

                SaveData();
                ShowPreview();
            }
        }

        private void BoxShadow_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape)) //stisknuta escape ve vnitrnim okne dialogu - asi komponenta/control, proste neco co neri nadrazeny komponent
            {
                // Acts only if no inner control already handled Escape, and then hands selection
                // to the parent window.
                if (!e.Handled)
                {
                    parentWindow.SelectParent();
                    e.Handled = true;
                }
            }
        }

        #region Zachyceni stisknuti ESC bez ohledu na to, ktery komponent je aktivni
        /// <summary>
        /// Win32 message numbers used when filtering keyboard messages below.
        /// </summary>
        const int WM_KEYDOWN = 0x0100;
        const int VK_ESCAPE = 27;
        const int WM_KEYUP = 0x0101;
        const int WM_CHAR = 0x0102;
        const int WM_SYSCHAR = 0x0106;
        const int WM_SYSKEYDOWN = 0x0104;
        const int WM_SYSKEYUP = 0x0105;
        const int WM_IME_CHAR = 0x0286;

        /// <summary>
        /// Sequential layout so the fields line up with the native MSG structure that PeekMessage
        /// fills.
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

        /// <summary>
        /// The last argument is the remove flag; RemovePendingMessages passes 1 so each peeked
        /// message is taken out of the queue.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool PeekMessage([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// Escape key-down is sent to the parent whenever a control inside has focus. The exception
        /// is a combo box with its list open, where Escape has to close the list instead. Pending
        /// character messages are removed first so the Escape character does not also reach the
        /// focused control. Returning true marks the key as handled; all other keys go to the base
        /// handler.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            KeyEventArgs a = new KeyEventArgs((Keys)m.WParam.ToInt32() | ModifierKeys);
            if (a.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    //vrhnu ESC na parenta
                    bool sendEscapeToParent = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        if (cb.DroppedDown)
                            sendEscapeToParent = false;
                    }
                    if (sendEscapeToParent)
                    {
                        //shortkey volana CTRL+ESC se odesila sama, ale stejne tak se odesila normalni ESC? - je potreba odchytit to tady
                        a.SuppressKeyPress = true;
                        a.Handled = true;
                        if (a.SuppressKeyPress)
                        {
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }

                        if (a.Handled)
                        {
                            parentWindow.SelectParent();
                            return a.Handled;
                        }

                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            // Reading Handle on a disposed control would throw, so disposal ends the call early.
            if (this.IsDisposed)
            {
                return;
            }

            MSG msg = new MSG();
            IntPtr hWnd = this.Handle;
            // Removes messages in the range one by one until none are left for this control's
            // window.
            while (PeekMessage(ref msg, new HandleRef(this, hWnd), msgMin, msgMax, 1))
            {
                ;
            }

        }
        #endregion
    }
}
