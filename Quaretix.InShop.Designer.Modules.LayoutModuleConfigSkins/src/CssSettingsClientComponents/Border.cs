/*
 * Edits one CSS border declaration (width with unit, line style and colour) and, for the plain
 * "border" property, also which of the four sides get that width. The Value setter splits a string
 * such as "2px solid #ff0000" into the number box, unit list, style list and colour combo while an
 * event lock is held, so filling the controls does not write anything back; a preview follows.
 * User edits go through handlers that, when events are unlocked, call SaveData to hand the
 * component to the parent window and ShowPreview to render the result. getAllCss and
 * GetElementValue rebuild the CSS text from the controls. An Escape key press moves selection back
 * to the parent window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.InShopLayoutModules.SkinConfiguration.Modules;
using Quaretix.InShop.Designer.GUI.Components;
using System.Globalization;
using Quaretix.InShop.Designer.Modules.SkinConfiguration.ColorPalette.CustomColorsManagement;
using Quaretix.InShop.Designer.Modules.SharedControls.Models;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// The attribute lists the shorthand border property and its four per-side forms, and this one
    /// control serves all five. Only the plain "border" form shows the side checkboxes and writes
    /// the extra border-width element.
    /// </summary>
    [CssElementIdentifier("Border, Border-Left, Border-Bottom, Border-Top, Border-Right")]
    public class Border : UserControl, ICssGroupSettingsClientComponent, ICssSettingsClientComponent, ICssColorSettingComponent
    {
        /// <summary>
        /// Host-supplied collaborators and identity, set through the interface properties below;
        /// UpdateGUI, BeforeControlShow and ShowPreview read them without null checks.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        private ICssSettingsParentWindow parentWindow;
        private string styleName;
        private string defaultValue;
        private string elementName;
        /// <summary>
        /// Defaults for extra elements such as border-width, keyed by element name; it stays null
        /// until SetElementDefaultValue is first called.
        /// </summary>
        private Dictionary<string, string> otherDefaultValues;
        /// <summary>
        /// Keyword order must match EnumBorderStyle and the items UpdateGUI adds to cbLineStyle.
        /// acceptValue turns the selected list index straight into a keyword from this array, and
        /// the Value setter turns a keyword back into that index.
        /// </summary>
        private string[] BorderStyleValues = new string[] { "none", "hidden", "dotted", "dashed", "solid", "double", "groove", "ridge", "inset", "outset", "inherit" };

        /// <summary>
        /// Hands the colour combo its helper buttons and hex code box. It routes colour selection
        /// into the same save-and-preview path as the other inputs, forwards custom colour list
        /// changes through CustomColorsChanged, and turns transparency off in the combo.
        /// </summary>
        public Border()
        {
            InitializeComponent();
            cbColors.DeleteColorButton = btnRemoveCustom;
            cbColors.NewColorButton = btnColorSelect;
            cbColors.ColorCodeBox = tbColorCode;
            cbColors.OnColorSelected += cbColors_OnColorSelected;
            cbColors.OnCustomColorsChanged += cbColors_OnCustomColorsChanged;
            cbColors.TransparentEnabled = false;
        }

        private void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
        {
            RaiseCustomColorsChanged();
        }

        private void cbColors_OnColorSelected(object sender, EventArgs e)
        {
            colorValueChanged();
        }

        #region ICssSettingsClientComponent Members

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

        public CssXmlElement CssXmlElement { get; set; }

        /// <summary>
        /// Does nothing until ParentWindow is set; otherwise it passes the whole component, not a
        /// string, to the parent.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        private double transparency = 0;
        private bool isTransparentInList = false;

        /// <summary>
        /// Reading returns the stored form "width style colour", e.g. "2px solid #ff0000", with the
        /// colour taken from cbColors.CssValue rather than its preview form.
        /// </summary>
        public string Value
        {
            get
            {
                return acceptValue(false);
            }
            set
            {
                string val = value;
                // An empty input falls back to defaultValue, so clearing the setting shows the
                // default border instead of blank controls.
                if (val == string.Empty)
                    val = defaultValue;
                // The first space-separated token is the width. With no space, the whole text is
                // the width and style and colour become empty, so "3px" yields width 3px, style
                // none and an empty colour.
                int index = val.IndexOf(" ");
                string border1 = val;

                if (index >= 0)
                {
                    border1 = val.Substring(0, index);
                    val = val.Remove(0, index).Trim();
                }
                else
                    val = string.Empty;
                string[] Styles = BorderStyleValues;
                string border3 = val;
                // The second token is the style, and everything after it, spaces included, goes to
                // the colour combo as border4. For "2px solid #ff0000" this gives border1 "2px",
                // border3 "solid" and border4 "#ff0000".
                index = val.IndexOf(" ");
                if (index >= 0)
                {
                    border3 = val.Substring(0, index);
                    val = val.Remove(0, index).Trim();
                }
                string border4 = val;
                // Held so that the control changes below do not fire the save and preview handlers
                // part-way through with a half-applied value.
                lockEvents();
                try
                {
                    string numStr = string.Empty;
                    string unit = string.Empty;
                    // Sorts each character of the width token: digits and '.' build the number and
                    // everything else builds the unit, so "1.5em" gives "1.5" and "em".
                    for (index = 0; index <= border1.Length - 1; ++index)
                    {
                        if (".0123456789".IndexOf(border1[index]) > -1)
                            numStr += border1[index].ToString();
                        else
                            unit += border1[index].ToString();
                    }

                    numStr = numStr.Trim();
                    unit = unit.Trim().ToLower();
                    double result;
                    // Parsed with en-US culture so '.' is the decimal separator whatever the
                    // machine locale; empty or unparsable text becomes 0.
                    if (!double.TryParse(numStr, NumberStyles.Float, CultureInfo.GetCultureInfo("en-US"), out result))
                        result = 0.0;
                    ceValue.Value = result;
                    cbUnits.SelectedItem = unit;
                    int i = 0;
                    // Case-insensitive search for the style keyword. An unknown or missing keyword
                    // leaves i at 0, which selects "none".
                    for (index = 0; index <= Styles.Length - 1; ++index)
                    {
                        if (string.Compare(border3, Styles[index], true) == 0)
                        {
                            i = index;
                            break;
                        }
                    }
                    cbLineStyle.SelectedIndex = i;
                    cbColors.CssValue = border4;
                }
                finally
                {
                    unlockEvents();
                }
                // Runs after unlocking because ShowPreview returns early while events are locked.
                // When the setter is called under an outer lock, as inside another locked section,
                // no preview appears.
                ShowPreview();
            }
        }

        /// <summary>
        /// forPreview selects the colour combo's preview form of the colour instead of the stored
        /// one; ShowPreview passes true and getAllCss passes its own flag through. The style
        /// keyword is read from BorderStyleValues at cbLineStyle.SelectedIndex, so a style must be
        /// selected before this runs.
        /// </summary>
        private string acceptValue(bool forPreview)
        {
            StringBuilder val = new StringBuilder();
            val.Append(getWidthValue());
            val.Append(" ");
            val.Append(BorderStyleValues[cbLineStyle.SelectedIndex]);
            val.Append(" ");
            if (!forPreview)
                val.Append(cbColors.CssValue);
            else
                val.Append(cbColors.CssValueForPreview);

            return val.ToString();
        }

        /// <summary>
        /// Formats the width with en-US culture and appends the selected unit when there is one.
        /// For example, 2.5 with "px" gives "2.5px", and 2.5 with no unit gives "2.5".
        /// </summary>
        private string getWidthValue()
        {
            string val = ceValue.Value.ToString(CultureInfo.GetCultureInfo("en-US"));
            if (cbUnits.SelectedItem != null)
                val += cbUnits.SelectedItem.ToString();

            return val;
        }

        /// <summary>
        /// Looks up text in the "Normal" section under keys prefixed "CssBorderSettingComponent.",
        /// the same prefix UpdateGUI passes to LocalizeControl.
        /// </summary>
        private string getText(string key)
        {
            return infrastructure.LanguageManager.GetString("Normal", "CssBorderSettingComponent." + key);
        }

        /// <summary>
        /// Needs Infrastructure set first. It runs under the event lock because clearing and
        /// refilling cbLineStyle changes its selection, which would otherwise trigger a save and a
        /// preview.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                transparentName = getText("TransparentColorName");
                infrastructure.LanguageManager.LocalizeControl("Normal", this, "CssBorderSettingComponent");
                cbColors.setInfrastructure(infrastructure);

                lblInfo.Text = infrastructure.LanguageManager.GetString(1556);
                lblLineStyle.Text = infrastructure.LanguageManager.GetString(1557);
                lblColor.Text = infrastructure.LanguageManager.GetString(1558);
                lblColorCode.Text = getText("lblColorCode");
                toolTip1.SetToolTip(chbTop, getText("chbTop.ToolTip"));
                toolTip1.SetToolTip(chbRight, getText("chbRight.ToolTip"));
                toolTip1.SetToolTip(chbBottom, getText("chbBottom.ToolTip"));
                toolTip1.SetToolTip(chbLeft, getText("chbLeft.ToolTip"));
                cbLineStyle.BeginUpdate();
                try
                {
                    // Items are added in EnumBorderStyle order so each list index equals the enum
                    // value and the index of the matching keyword in BorderStyleValues;
                    // cbLineStyle_Format supplies the displayed text.
                    cbLineStyle.Items.Clear();
                    cbLineStyle.Items.Add(EnumBorderStyle.None);
                    cbLineStyle.Items.Add(EnumBorderStyle.Hidden);
                    cbLineStyle.Items.Add(EnumBorderStyle.Dotted);
                    cbLineStyle.Items.Add(EnumBorderStyle.Dashed);
                    cbLineStyle.Items.Add(EnumBorderStyle.Solid);
                    cbLineStyle.Items.Add(EnumBorderStyle.Double);
                    cbLineStyle.Items.Add(EnumBorderStyle.Groove);
                    cbLineStyle.Items.Add(EnumBorderStyle.Ridge);
                    cbLineStyle.Items.Add(EnumBorderStyle.Inset);
                    cbLineStyle.Items.Add(EnumBorderStyle.Outset);
                    cbLineStyle.Items.Add(EnumBorderStyle.Inherit);
                }
                finally
                {
                    cbLineStyle.EndUpdate();
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// The side checkboxes only apply to the shorthand "border", so they are hidden for the
        /// per-side properties; ElementName must be set before this call.
        /// </summary>
        public void BeforeControlShow()
        {
            pnlPosition.Visible = ElementName.ToLower() == "border";
        }

        /// <summary>
        /// Assigning Value applies defaultValue and shows a preview. Each extra element listed by
        /// OtherElements then gets the default recorded through SetElementDefaultValue, or an empty
        /// string when none was recorded. The loop is skipped entirely if no extra default was ever
        /// registered.
        /// </summary>
        public void SetDefaultValue()
        {
            Value = defaultValue;
            if (otherDefaultValues != null)
            {
                foreach (string s in OtherElements)
                {
                    string x = string.Empty;
                    if (otherDefaultValues.ContainsKey(s))
                        x = otherDefaultValues[s];
                    SetElementValue(s, x);
                }
            }
        }

        /// <summary>
        /// Skipped while events are locked. The parent first tries to render the preview from
        /// CssXmlElement. Only when that returns false does this build preview code from the
        /// element name, the preview value and, if the sides differ, a "border-width: ..."
        /// declaration, and pass it to the parent.
        /// </summary>
        private void ShowPreview()
        {
            if (eventsLocked) return;
            if (parentWindow.ShowPreview(this.CssXmlElement))
                return;

            string otherSettings = this.GetElementValue("border-width");
            if (!string.IsNullOrEmpty(otherSettings))
                otherSettings = "border-width: " + otherSettings;

            string s = acceptValue(true);
            string cssCode = HTMLPreviewCodeGenerator.GenerateCodeForBorder(elementName, s, otherSettings);
            parentWindow.ShowPreview(cssCode);

        }

        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Gives each EnumBorderStyle item in cbLineStyle a localized caption looked up by numeric
        /// string id; any value outside the enum gets the same caption as None.
        /// </summary>
        private void cbLineStyle_Format(object sender, ListControlConvertEventArgs e)
        {
            string str = string.Empty;
            switch ((EnumBorderStyle)e.ListItem)
            {
                case EnumBorderStyle.None:
                default:
                    str = this.infrastructure.LanguageManager.GetString(1545);
                    break;
                case EnumBorderStyle.Hidden:
                    str = this.infrastructure.LanguageManager.GetString(1546);
                    break;
                case EnumBorderStyle.Dotted:
                    str = this.infrastructure.LanguageManager.GetString(1547);
                    break;
                case EnumBorderStyle.Dashed:
                    str = this.infrastructure.LanguageManager.GetString(1548);
                    break;
                case EnumBorderStyle.Solid:
                    str = this.infrastructure.LanguageManager.GetString(1549);
                    break;
                case EnumBorderStyle.Double:
                    str = this.infrastructure.LanguageManager.GetString(1550);
                    break;
                case EnumBorderStyle.Groove:
                    str = this.infrastructure.LanguageManager.GetString(1551);
                    break;
                case EnumBorderStyle.Ridge:
                    str = this.infrastructure.LanguageManager.GetString(1552);
                    break;
                case EnumBorderStyle.Inset:
                    str = this.infrastructure.LanguageManager.GetString(1553);
                    break;
                case EnumBorderStyle.Outset:
                    str = this.infrastructure.LanguageManager.GetString(1554);
                    break;
                case EnumBorderStyle.Inherit:
                    str = this.infrastructure.LanguageManager.GetString(1555);
                    break;
            }
            e.Value = str;
        }
        #endregion

        /// <summary>
        /// Re-raises the colour combo's custom colour change to subscribers of CustomColorsChanged,
        /// when any exist.
        /// </summary>
        private void RaiseCustomColorsChanged()
        {
            if (CustomColorsChanged != null)
                CustomColorsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared pattern for user edits: ignored while controls are being filled from code,
        /// otherwise the new value is saved through the parent and previewed.
        /// </summary>
        private void colorValueChanged()
        {
            if (eventsLocked) return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Also bound to cbUnits in InitializeComponent, so a unit change takes the same
        /// save-and-preview path.
        /// </summary>
        private void cbLineStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// A counter rather than a flag, so locked sections can nest. For example,
        /// SetDefaultValue's Value setter and SetElementValue each lock and unlock without
        /// releasing an outer lock, and events stay locked while the count is above zero.
        /// </summary>
        private int eventsLock = 0;

        private bool eventsLocked
        {
            get
            {
                return (eventsLock > 0);
            }
        }

        private void lockEvents()
        {
            eventsLock++;
        }

        private void unlockEvents()
        {
            // Never drops below zero, so an unmatched unlock cannot leave a negative count that
            // would cancel out a later lock.
            if (eventsLock > 0) eventsLock--;
        }

        /// <summary>
        /// Bound to both OnValueChanged and TextChanged of ceValue. Events are locked while it
        /// adjusts the other controls so their selection changes do not save separately; SaveData
        /// and ShowPreview then run once after the lock is released.
        /// </summary>
        private void ceValue_OnValueChanged_1(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            CurrencyEdit ce = sender as CurrencyEdit;
            lockEvents();
            try
            {
                // Copies the value being typed (CurrentValue) into Value, except when CurrentValue
                // is int.MinValue.
                if (ce.Value != ce.CurrentValue)
                    if (ce.CurrentValue != int.MinValue)
                        ce.Value = ce.CurrentValue;
                // A positive width with nothing chosen gets defaults: index 0 of cbUnits is "px"
                // and index 0 of cbLineStyle is None. Typing 2 into a blank control therefore
                // produces width "2px" with style "none".
                if (ce.Value > 0)
                    if (cbUnits.SelectedIndex == -1)
                        cbUnits.SelectedIndex = 0;
                if (ce.Value > 0)
                    if (cbLineStyle.SelectedIndex == -1)
                        cbLineStyle.SelectedIndex = 0;
            }
            catch { }
            finally
            {
                unlockEvents();
            }
            SaveData();
            ShowPreview();
        }

        private void ceValue_TextChanged(object sender, EventArgs e)
        {
        }

        #region Specialni vlastnosti odvozene z BorderWidth

        /// <summary>
        /// Extra CSS properties written besides ElementName: "border-width" for the shorthand
        /// "border" in any letter case, and none for the per-side properties. getAllCss and
        /// SetDefaultValue iterate this list.
        /// </summary>
        public string[] OtherElements
        {
            get
            {
                if (this.ElementName.ToLower() == "border")
                {
                    return (new string[] { "border-width" });
                }
                else
                    return new string[0];
            }
        }

        /// <summary>
        /// Maps a border-width string onto the side checkboxes under the event lock, so nothing is
        /// saved; element names other than "border-width" are ignored. A single width for all sides
        /// checks all four; otherwise a side is checked when its size is non-zero.
        /// </summary>
        public void SetElementValue(string element, string value)
        {
            lockEvents();
            try
            {
                if (element == "border-width")
                {
                    BorderWidthValue wv = new BorderWidthValue(value);
                    if (wv.IsOneSize)
                    {
                        chbTop.Checked = true;
                        chbRight.Checked = true;
                        chbBottom.Checked = true;
                        chbLeft.Checked = true;
                    }
                    else
                    {
                        chbTop.Checked = !BorderWidthValue.IsZero(wv.TopSize);
                        chbRight.Checked = !BorderWidthValue.IsZero(wv.RightSize);
                        chbBottom.Checked = !BorderWidthValue.IsZero(wv.BottomSize);
                        chbLeft.Checked = !BorderWidthValue.IsZero(wv.LeftSize);
                    }
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Records or replaces the default for an extra element, creating the dictionary on first
        /// use; SetDefaultValue reads these entries.
        /// </summary>
        public void SetElementDefaultValue(string element, string value)
        {
            if (otherDefaultValues == null)
                otherDefaultValues = new Dictionary<string, string>();

            if (otherDefaultValues.ContainsKey(element))
                otherDefaultValues[element] = value;
            else
                otherDefaultValues.Add(element, value);
        }

        /// <summary>
        /// Derives border-width from the single width and the checkboxes in CSS order top, right,
        /// bottom, left, writing "0" for unchecked sides. With width "2px" and only top and bottom
        /// checked, the result is "2px 0 2px 0". All four checked returns empty so no border-width
        /// is written, as does any other element name or a non-"border" ElementName.
        /// </summary>
        public string GetElementValue(string element)
        {
            if (this.ElementName.ToLower() == "border" && element == "border-width")
            {
                if (chbTop.Checked && chbRight.Checked && chbBottom.Checked && chbLeft.Checked)
                {
                    //OneSize
                    return String.Empty;
                }
                else
                {
                    string val = getWidthValue();
                    string result = string.Empty;

                    if (chbTop.Checked)
                        result += val;
                    else
                        result += "0";
                    result += " ";
                    if (chbRight.Checked)
                        result += val;
                    else
                        result += "0";
                    result += " ";
                    if (chbBottom.Checked)
                        result += val;
                    else
                        result += "0";
                    result += " ";
                    if (chbLeft.Checked)
                        result += val;
                    else
                        result += "0";
                    return result;
                }
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Shared by all four side checkboxes. A change alters the border-width output, so it is
        /// saved and previewed unless events are locked.
        /// </summary>
        private void chbTop_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked) return;
            SaveData();
            ShowPreview();
        }

        #endregion

        #region IMultiSettingSettingComponent Members

        /// <summary>
        /// Appends "name: value" to a declaration list, adding "; " only when both the list and the
        /// new value are non-empty. An empty value leaves the list unchanged.
        /// </summary>
        private string appendValue(string originalValue, string elementName, string value)
        {
            string val = originalValue;
            if (!string.IsNullOrEmpty(val) && !string.IsNullOrEmpty(value))
                val += "; ";
            if (!string.IsNullOrEmpty(value))
                val += (elementName + ": " + value);
            return val;
        }

        /// <summary>
        /// Builds the full declaration text, e.g. "border: 2px solid #ff0000; border-width: 2px 0
        /// 2px 0", or only the first declaration when GetElementValue returns empty.
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            string result = string.Empty;
            string v = acceptValue(forPreview);

            result = appendValue(result, this.ElementName, v);

            foreach (string element in OtherElements)
            {
                result = appendValue(result, element, GetElementValue(element));
            }
            return result;
        }

        #endregion

        #region IColorSettingComponent Members
        /// <summary>
        /// The getter reports false whatever was assigned; the setter only forwards the flag to the
        /// colour combo.
        /// </summary>
        public bool TransparentEnabled
        {
            get
            {
                return false;
            }
            set
            {
                cbColors.TransparentEnabled = value;
            }
        }

        public string FallBackValue
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns null rather than an empty array when there is no fallback; since FallBackValue
        /// is always empty, the result is null.
        /// </summary>
        public string[] FallBackValues
        {
            get { 
                if (!string.IsNullOrEmpty(FallBackValue))
                    return new string[] { FallBackValue };
                else
                    return null;
            }
        }

        /// <summary>
        /// Automatic colour is not offered: the getter returns false and assignments are ignored.
        /// </summary>
        public bool AutoEnabled
        {
            get
            {
                return false;
            }
            set
            {
                //do nothing
            }
        }

        private NamedColorList _customColors;
        /// <summary>
        /// Setting also passes the value to cbColors, so the combo lists the same custom colours
        /// this property returns.
        /// </summary>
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
        /// <summary>
        /// Gets or sets value of Predefined colors.
        /// </summary>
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
        #endregion

        #region Pomocné potřeby pro kontrolu klávesy ESC

        /// <summary>
        /// Win32 PeekMessage, used by RemovePendingMessages to take queued messages for this
        /// control's window out of the thread's message queue.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PeekMessage([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax, int remove);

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

        #region Messages

        private const int WM_KEYDOWN = 0x0100;
        private const int VK_ESCAPE = 0x1B;
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;
        private const int WM_SYSCHAR = 0x0106;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_IME_CHAR = 0x0286;

        #endregion

        /// <summary>
        /// An Escape that no other handler marked as handled moves selection to the parent window.
        /// </summary>
        private void Border_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (!e.Handled)
                {
                    parentWindow.SelectParent();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Intercepts Escape key-down before child controls see it. If a child has focus and it is
        /// not a combo box with its list open, queued character messages are discarded so the key
        /// does not also arrive as a character. The parent then selects its parent, and returning
        /// true stops further processing. An open drop-down, or any other key, goes to the base
        /// implementation.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            KeyEventArgs e = new KeyEventArgs(((Keys)((int)m.WParam)) | ModifierKeys);

            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool proceed = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        if (cb.DroppedDown)
                            proceed = false;
                    }

                    if (proceed)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;

                        if (e.SuppressKeyPress)
                        {
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }

                        if (e.Handled)
                        {
                            parentWindow.SelectParent();
                            return e.Handled;
                        }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Drains every queued message in the given range for this control's handle; the final
        /// argument 1 removes each message found, and the loop ends when none remain. It does
        /// nothing once the control is disposed.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (!this.IsDisposed)
            {
                MSG msg = new MSG();

                IntPtr hWnd = Handle;
                while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this, hWnd), msgMin, msgMax, 1/*PM_REMOVE*/))
                {
                    // NULL block
                }
            }
        }  
        #endregion

        /// <summary>
        /// Orders colours by a weighted sum of differences: alpha weighted by 360*255*255, hue and
        /// saturation each by 255*255, and brightness by 255. The float result is truncated to int,
        /// so equal colours compare as 0.
        /// </summary>
        internal class HSB_ColorComparer: IComparer<Color>
        {
            #region IComparer<Color> Members

            public int Compare(Color c1, Color c2)
            {
                int valA = c1.A - c2.A;
                float valH = c1.GetHue() - c2.GetHue();
                float valS = c1.GetSaturation() - c2.GetSaturation();
                float valB = c1.GetBrightness() - c2.GetBrightness();
                return (int)(((valA * 360 + valH + valS) * 255 + valB) * 255);
            }
            #endregion
        }

        /// <summary>
        /// Values 0 to 10 are the cbLineStyle items and match the indexes of BorderStyleValues.
        /// </summary>
        private enum EnumBorderStyle
        {
            None = 0,
            Hidden = 1,
            Dotted = 2,
            Dashed = 3,
            Solid = 4,
            Double = 5,
            Groove = 6,
            Ridge = 7,
            Inset = 8,
            Outset = 9,
            Inherit = 10
        }

        /// <summary>
        /// Raised after the colour combo reports a change to the custom colours.
        /// </summary>
        public event EventHandler CustomColorsChanged;

        private int _UnknownColorIndex = -1;
        private string transparentName;

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ComboBox cbUnits;
        private CurrencyEdit ceValue;
        private Label lblInfo;
        private Label lblLineStyle;
        private ComboBox cbLineStyle;
        private Button btnColorSelect;
        private ColorCombo cbColors;
        private Label lblColor;
        private MaskedTextBox tbColorCode;
        private Label lblColorCode;
        private CheckBox chbTop;
        private CheckBox chbLeft;
        private CheckBox chbRight;
        private CheckBox chbBottom;
        private Panel pnlPosition;
        private Panel pnlFrame;
        private ToolTip toolTip1;
        private Button btnRemoveCustom;
        private ColorDialog colorDialog;

        /// <summary>
        /// Releases the designer components container when disposing, then defers to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both combo boxes share cbLineStyle_SelectedIndexChanged, ceValue's OnValueChanged and
        /// TextChanged share one handler, and all four side checkboxes share chbTop_CheckedChanged.
        /// cbUnits lists "px" first, which is the unit chosen when a width is typed with no unit
        /// selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbUnits = new System.Windows.Forms.ComboBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblLineStyle = new System.Windows.Forms.Label();
            this.cbLineStyle = new System.Windows.Forms.ComboBox();
            this.btnColorSelect = new System.Windows.Forms.Button();
            this.cbColors = new ColorCombo();
            this.lblColor = new System.Windows.Forms.Label();
            this.tbColorCode = new System.Windows.Forms.MaskedTextBox();
            this.lblColorCode = new System.Windows.Forms.Label();
            this.chbTop = new System.Windows.Forms.CheckBox();
            this.chbLeft = new System.Windows.Forms.CheckBox();
            this.chbRight = new System.Windows.Forms.CheckBox();
            this.chbBottom = new System.Windows.Forms.CheckBox();
            this.pnlPosition = new System.Windows.Forms.Panel();
            this.pnlFrame = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ceValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.btnRemoveCustom = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.pnlPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbUnits
            // 
            this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnits.FormattingEnabled = true;
            this.cbUnits.Items.AddRange(new object[] { "px", "pt", "ex", "em", "cm", "mm", "pc", "in", "%" });
            this.cbUnits.Location = new System.Drawing.Point(52, 20);
            this.cbUnits.Name = "cbUnits";
            this.cbUnits.Size = new System.Drawing.Size(46, 21);
            this.cbUnits.TabIndex = 6;
            this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbLineStyle_SelectedIndexChanged);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(6, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(27, 13);
            this.lblInfo.TabIndex = 4;
            this.lblInfo.Text = "Info";
            // 
            // lblLineStyle
            // 
            this.lblLineStyle.AutoSize = true;
            this.lblLineStyle.Location = new System.Drawing.Point(102, 6);
            this.lblLineStyle.Name = "lblLineStyle";
            this.lblLineStyle.Size = new System.Drawing.Size(25, 13);
            this.lblLineStyle.TabIndex = 7;
            this.lblLineStyle.Text = "Styl";
            // 
            // cbLineStyle
            // 
            this.cbLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLineStyle.FormattingEnabled = true;
            this.cbLineStyle.Location = new System.Drawing.Point(104, 20);
            this.cbLineStyle.Name = "cbLineStyle";
            this.cbLineStyle.Size = new System.Drawing.Size(218, 21);
            this.cbLineStyle.TabIndex = 8;
            this.cbLineStyle.SelectedIndexChanged += new System.EventHandler(this.cbLineStyle_SelectedIndexChanged);
            this.cbLineStyle.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbLineStyle_Format);
            // 
            // btnColorSelect
            // 
            this.btnColorSelect.Location = new System.Drawing.Point(214, 64);
            this.btnColorSelect.Name = "btnColorSelect";
            this.btnColorSelect.Size = new System.Drawing.Size(22, 21);
            this.btnColorSelect.TabIndex = 11;
            this.btnColorSelect.Text = "…";
            this.btnColorSelect.UseVisualStyleBackColor = true;
            // 
            // cbColors
            // 
            this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors.FormattingEnabled = true;
            this.cbColors.Location = new System.Drawing.Point(8, 64);
            this.cbColors.Name = "cbColors";
            this.cbColors.Size = new System.Drawing.Size(204, 22);
            this.cbColors.TabIndex = 10;
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Location = new System.Drawing.Point(6, 50);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(35, 13);
            this.lblColor.TabIndex = 9;
            this.lblColor.Text = "Barva";
            // 
            // tbColorCode
            // 
            this.tbColorCode.AsciiOnly = true;
            this.tbColorCode.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode.Location = new System.Drawing.Point(140, 87);
            this.tbColorCode.Mask = "\\#AAAAAA";
            this.tbColorCode.Name = "tbColorCode";
            this.tbColorCode.Size = new System.Drawing.Size(72, 21);
            this.tbColorCode.TabIndex = 12;
            // 
            // lblColorCode
            // 
            this.lblColorCode.AutoSize = true;
            this.lblColorCode.Location = new System.Drawing.Point(10, 91);
            this.lblColorCode.Name = "lblColorCode";
            this.lblColorCode.Size = new System.Drawing.Size(56, 13);
            this.lblColorCode.TabIndex = 13;
            this.lblColorCode.Text = "Kód barvy";
            // 
            // chbTop
            // 
            this.chbTop.AutoSize = true;
            this.chbTop.Location = new System.Drawing.Point(42, 8);
            this.chbTop.Name = "chbTop";
            this.chbTop.Size = new System.Drawing.Size(15, 14);
            this.chbTop.TabIndex = 14;
            this.chbTop.UseVisualStyleBackColor = true;
            this.chbTop.CheckedChanged += new System.EventHandler(this.chbTop_CheckedChanged);
            // 
            // chbLeft
            // 
            this.chbLeft.AutoSize = true;
            this.chbLeft.Location = new System.Drawing.Point(19, 31);
            this.chbLeft.Name = "chbLeft";
            this.chbLeft.Size = new System.Drawing.Size(15, 14);
            this.chbLeft.TabIndex = 14;
            this.chbLeft.UseVisualStyleBackColor = true;
            this.chbLeft.CheckedChanged += new System.EventHandler(this.chbTop_CheckedChanged);
            // 
            // chbRight
            // 
            this.chbRight.AutoSize = true;
            this.chbRight.Location = new System.Drawing.Point(65, 31);
            this.chbRight.Name = "chbRight";
            this.chbRight.Size = new System.Drawing.Size(15, 14);
            this.chbRight.TabIndex = 14;
            this.chbRight.UseVisualStyleBackColor = true;
            this.chbRight.CheckedChanged += new System.EventHandler(this.chbTop_CheckedChanged);
            // 
            // chbBottom
            // 
            this.chbBottom.AutoSize = true;
            this.chbBottom.Location = new System.Drawing.Point(42, 54);
            this.chbBottom.Name = "chbBottom";
            this.chbBottom.Size = new System.Drawing.Size(15, 14);
            this.chbBottom.TabIndex = 14;
            this.chbBottom.UseVisualStyleBackColor = true;
            this.chbBottom.CheckedChanged += new System.EventHandler(this.chbTop_CheckedChanged);
            // 
            // pnlPosition
            // 
            this.pnlPosition.Controls.Add(this.chbLeft);
            this.pnlPosition.Controls.Add(this.chbBottom);
            this.pnlPosition.Controls.Add(this.chbTop);
            this.pnlPosition.Controls.Add(this.chbRight);
            this.pnlPosition.Controls.Add(this.pnlFrame);
            this.pnlPosition.Location = new System.Drawing.Point(337, 11);
            this.pnlPosition.Name = "pnlPosition";
            this.pnlPosition.Size = new System.Drawing.Size(102, 82);
            this.pnlPosition.TabIndex = 15;
            // 
            // pnlFrame
            // 
            this.pnlFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlFrame.Location = new System.Drawing.Point(26, 15);
            this.pnlFrame.Name = "pnlFrame";
            this.pnlFrame.Size = new System.Drawing.Size(45, 45);
            this.pnlFrame.TabIndex = 16;
            // 
            // ceValue
            // 
            this.ceValue.AutoUpdateInterval = 1500;
            this.ceValue.AutoUpdateValue = false;
            this.ceValue.CurrencyFormat = "{0}";
            this.ceValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceValue.IgnoreDecimalSeparator = false;
            this.ceValue.Location = new System.Drawing.Point(8, 20);
            this.ceValue.MaxLength = 20;
            this.ceValue.MinusValueEnabled = false;
            this.ceValue.Name = "ceValue";
            this.ceValue.NullString = "(nezadáno)";
            this.ceValue.NumberFormat = "#,##0.00";
            this.ceValue.Size = new System.Drawing.Size(42, 21);
            this.ceValue.TabIndex = 5;
            this.ceValue.Text = "0";
            this.ceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceValue.TruncateNumberFormat = "#,##0.";
            this.ceValue.Value = 0D;
            this.ceValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged_1);
            this.ceValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged_1);
            // 
            // btnRemoveCustom
            // 
            this.btnRemoveCustom.Location = new System.Drawing.Point(238, 64);
            this.btnRemoveCustom.Name = "btnRemoveCustom";
            this.btnRemoveCustom.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom.TabIndex = 16;
            this.btnRemoveCustom.Text = "×";
            this.btnRemoveCustom.UseVisualStyleBackColor = true;
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // Border
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRemoveCustom);
            this.Controls.Add(this.pnlPosition);
            this.Controls.Add(this.tbColorCode);
            this.Controls.Add(this.lblColorCode);
            this.Controls.Add(this.btnColorSelect);
            this.Controls.Add(this.cbColors);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.cbLineStyle);
            this.Controls.Add(this.lblLineStyle);
            this.Controls.Add(this.cbUnits);
            this.Controls.Add(this.ceValue);
            this.Controls.Add(this.lblInfo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "Border";
            this.Size = new System.Drawing.Size(483, 112);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Border_KeyDown);
            this.pnlPosition.ResumeLayout(false);
            this.pnlPosition.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
