/*
 * A WinForms control edits a CSS transform value made of an optional translate part and an
 * optional scale part. The Value getter builds the CSS text from the check boxes, numeric fields
 * and unit lists, and the setter parses a string with TransformCssElement and fills those controls
 * back in. Each change handler calls SaveData, which hands the component to the parent window, and
 * then ShowPreview, which builds prefixed and plain transform declarations for the parent to
 * render. A shared counter lock turns those handlers into no-ops while the controls are filled
 * from code. Escape pressed inside the control moves the selection to the parent window.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using Quaretix.InShop.Logging;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Components.LayoutTools.Designer.DesignerHtmlComponents;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.CssEditor.Components;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("transform")]
    public class CssTransformSettingComponent : UserControl, ICssSettingsClientComponent, ICssGroupSettingsClientComponent
    {
        /// <summary>
        /// Read by UpdateGUI and BeforeControlShow for its LanguageManager, so it must be assigned
        /// before either is called.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// SaveData allows this to be null, but ShowPreview and both Escape paths call it directly,
        /// so it must be set before any change or key event reaches the control.
        /// </summary>
        private ICssSettingsParentWindow parentWindow;

        /// <summary>
        /// Read only in ShowPreview, where it decides whether the preview is generated in hover
        /// mode.
        /// </summary>
        private string styleName;
        /// <summary>
        /// Holds a CSS transform string that SetDefaultValue loads through the Value setter.
        /// </summary>
        private string defaultValue;
        /// <summary>
        /// Written as the last, unprefixed property name in getAllCss and appended to the caption
        /// lookup key in BeforeControlShow.
        /// </summary>
        private string elementName;
        #region Keyboard Events

        /// <summary>
        /// Win32 message codes compared with Message.Msg in ProcessKeyPreview and passed as
        /// PeekMessage filter ranges.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int VK_ESCAPE = 0x1B;
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;
        private const int WM_SYSCHAR = 0x0106;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_IME_CHAR = 0x0286;

        /// <summary>
        /// The msgMin to msgMax range is inclusive, so passing the same code twice targets exactly
        /// one message type. MSG is passed by ref because the call writes the removed message into
        /// it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PeekMessage([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref
        MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax,
        int remove);

        /// <summary>
        /// PeekMessage with remove flag 1 discards every matching message queued for this window.
        /// It returns early when disposed because reading Handle on a disposed control throws.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (IsDisposed)
                return;
            MSG msg = new MSG();
            // Reading Handle creates the window handle if it does not exist yet.
            IntPtr hWnd = Handle;
            // The loop body is empty because each successful call already removes one message, and
            // the loop ends when PeekMessage reports that none is left. HandleRef keeps this
            // control reachable for the length of the call.
            while (PeekMessage(ref msg, new System.Runtime.InteropServices.HandleRef(this,
                hWnd), msgMin, msgMax, 1))
            {
            }
        }

        #endregion
        /// <summary>
        /// This is a counter rather than a flag so nested lock and unlock pairs keep events blocked
        /// until the outermost unlock. It never drops below zero.
        /// </summary>
        private int eventsLock = 0;
        /// <summary>
        /// Every caller pairs this with unlockEvents in a finally block, so an exception while
        /// loading cannot leave the handlers blocked.
        /// </summary>
        private void lockEvents()
        {
            eventsLock++;
        }
        private void unlockEvents()
        {
            if (eventsLock > 0)
                eventsLock--;
        }
        /// <summary>
        /// Tested at the start of every change handler and of ShowPreview.
        /// </summary>
        private bool eventsLocked()
        {
            return eventsLock > 0;
        }

        /// <summary>
        /// Only the child controls and their event wiring are created here. Infrastructure,
        /// ParentWindow and the names are assigned afterwards through the properties.
        /// </summary>
        public CssTransformSettingComponent()
        {
            InitializeComponent();
        }
        #region ICssSettingsClientComponent Members

        /// <summary>
        /// Returns the component itself as the control that the host places on screen.
        /// </summary>
        public System.Windows.Forms.UserControl Control
        {
            get { return this; }
        }
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }
        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }
        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        /// <summary>
        /// Offered to the parent window first in ShowPreview. It has no other use in this class.
        /// </summary>
        public LayoutModule.CssXmlElement CssXmlElement { get; set; }
        /// <summary>
        /// The change handlers call this before ShowPreview, so the parent has the new value before
        /// the preview is built.
        /// </summary>
        public void SaveData()
        {
            // Controlled by ICssSettingsParentWindow control
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Returns an empty string when the field is null. A null field is not the same as zero,
        /// which gives "0".
        /// </summary>
        private string acceptValue(CurrencyEdit ce, ComboBox cbUnits)
        {
            double d = ce.Value;
            if (!ce.IsNull)
            {
                string unit = string.Empty;
                // A zero offset is written without a unit, for example 0 gives "0" and 12 with px
                // gives "12px". The en-US culture keeps a period as the decimal separator.
                if (cbUnits != null && cbUnits.SelectedItem != null && ce.Value != 0)
                    unit = cbUnits.SelectedItem.ToString();
                return ce.Value.ToString(CultureInfo.GetCultureInfo("en-US")) + unit;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// No unit is appended here. The "%" labels beside the scale fields show the unit the user
        /// types in.
        /// </summary>
        private string acceptScaleValue(CurrencyEdit ce)
        {
            double d = ce.Value;
            if (ce.IsNull)
                return string.Empty;
            // The field holds a percentage and CSS expects a factor, so 150 gives "1.50" and 5
            // gives "0.05". Values are rounded to two decimals.
            double sv = ce.Value / 100.0;
            // For example, a typed 33.333 gives 0.33333, which is written as "0.33".
            return string.Format(CultureInfo.InvariantCulture, "{0:f2}", sv);
        }

        /// <summary>
        /// The space goes in only when both parts are present. "translate(10px)" and "scale(1.50)"
        /// give "translate(10px) scale(1.50)", and if one part is empty the other is returned
        /// alone.
        /// </summary>
        private string appendValue(string originalValue, string value)
        {
            string res = originalValue;
            if (!string.IsNullOrEmpty(res) && !string.IsNullOrEmpty(value))
                res += " ";
            res += value;
            return res;
        }
        /// <summary>
        /// An unchecked box returns an empty string, so the Value getter leaves translate out
        /// entirely. For example, X 10 with px and Y 0 gives "translate(10px,0)", and an empty Y
        /// gives "translate(10px)".
        /// </summary>
        private string acceptTranslate()
        {
            if (!chbTranslate.Checked)
                return String.Empty;
            string v1 = acceptValue(ceTranslateX, cbTranslateXUnits);
            string v2 = acceptValue(ceTranslateY, cbTranslateYUnits);
            if (String.IsNullOrEmpty(v2))
                return "translate(" + v1 + ")";
            else
                return "translate(" + v1 + "," + v2 + ")";
        }
        /// <summary>
        /// For example, X 150 and Y 150 both give "1.50", which yields "scale(1.50)". X 150 and Y
        /// 50 yield "scale(1.50,0.50)".
        /// </summary>
        private string acceptScale()
        {
            if (!chbScale.Checked)
                return String.Empty;
            string v1 = acceptScaleValue(ceScaleXValue);
            string v2 = acceptScaleValue(ceScaleYValue);
            // scale with one argument applies to both axes, so equal X and Y collapse to the short
            // form.
            if (v1 == v2 ||
                (String.IsNullOrEmpty(v2)))
                return "scale(" + v1 + ")";
            else
                return "scale(" + v1 + "," + v2 + ")";
        }
        /// <summary>
        /// Translate always comes before scale. With both boxes unchecked the result is an empty
        /// string, and ShowPreview then emits no declarations.
        /// </summary>
        public string Value
        {
            get
            {
                string str1 = acceptTranslate();
                string str2 = acceptScale();
                string str = appendValue(str1, str2);
                return str;
            }
            set
            {
                // The lock stops the event handlers fired while loading the controls from saving
                // or previewing half-loaded values.
                lockEvents();
                try
                {
                    // When the parsed element is empty, both boxes are unchecked and the numeric
                    // fields and unit lists keep whatever they held before.
                    TransformCssElement cssElement = new TransformCssElement(value);
                    if (!cssElement.IsEmpty)
                    {
                        // When translate is absent, its fields keep their old contents, but the
                        // panel is disabled and acceptTranslate ignores them.
                        chbTranslate.Checked = !cssElement.TranslateValue.IsEmpty;
                        if (!cssElement.TranslateValue.IsEmpty)
                        {
                            // XValue and YValue are strings with a number and a unit, such as
                            // "10px", which showTranslateValue splits apart.
                            showTranslateValue(cssElement.TranslateValue.XValue, ceTranslateX, cbTranslateXUnits);
                            showTranslateValue(cssElement.TranslateValue.YValue, ceTranslateY, cbTranslateYUnits);
                        }
                        // Setting Checked to the value it already has raises no CheckedChanged.
                        // The handler is called directly so the panel's Enabled state always
                        // matches. It runs even while events are locked because the panel update
                        // comes before the lock check.
                        chbTranslate_CheckedChanged(chbTranslate, EventArgs.Empty);

                        chbScale.Checked = !cssElement.ScaleValue.IsEmpty;
                        if (!cssElement.ScaleValue.IsEmpty)
                        {
                            showScaleValue(cssElement.ScaleValue.XValue, ceScaleXValue);
                            showScaleValue(cssElement.ScaleValue.YValue, ceScaleYValue);
                        }
                        // The shared handler is passed chbScale so that it updates pnlScale.
                        chbTranslate_CheckedChanged(chbScale, EventArgs.Empty);
                    }
                    else
                    {
                        chbScale.Checked = false;
                        chbTranslate.Checked = false;
                    }
                }
                finally
                {
                    unlockEvents();
                }
                // This must stay after unlockEvents, because ShowPreview returns at once while
                // locked. Its placement gives one preview per load.
                ShowPreview();
            }
        }
        /// <summary>
        /// The lock held by the Value setter makes the change events raised by these assignments
        /// return early.
        /// </summary>
        private void showTranslateValue(string value, CurrencyEdit ceTranslateValue, ComboBox cbTranslateUnits)
        {
            string strValue = string.Empty;
            string strUnits = string.Empty;
            // Sign, digit and period characters form the number and the rest form the unit. For
            // example "-12.5PX" gives "-12.5" and "px". The unit is lowercased to match the combo
            // items.
            for(int i = 0; i <= value.Length-1; i++)
            {
                if ("+-.0123456789".IndexOf(value[i])>-1)
                    strValue = strValue + value[i];
                else
                    strUnits = strUnits + value[i];
            }
            strValue = strValue.Trim();
            strUnits = strUnits.Trim().ToLower();
            double dblValue;

            if (String.IsNullOrEmpty(strValue))
            {
                // Int32.MinValue is used as the empty marker, the same value
                // ceValue_OnValueChanged tests for.
                ceTranslateValue.Value = Int32.MinValue;
            }
            else
            {
                // Text that fails to parse loads as 0 rather than empty.
                if (!Double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblValue))
                    dblValue = 0;
                ceTranslateValue.Value = dblValue;
            }
            // The lowercased unit must equal one of the list items, such as "px" or "%", to be
            // selected.
            cbTranslateUnits.SelectedItem = strUnits;

        }
        /// <summary>
        /// The split works as in showTranslateValue, but the minus sign is not in the number set
        /// and the parse allows only digits and a decimal point. For example, "1.25" shows 125 and
        /// "120%" shows 120.
        /// </summary>
        private void showScaleValue(string value, CurrencyEdit ceScaleValue)
        {
            string strValue = string.Empty;
            string strUnits = string.Empty;
            for (int i = 0; i <= value.Length - 1; i++)
                if ("+.0123456789".IndexOf(value[i]) > -1)
                    strValue = strValue + value[i];
                else
                    strUnits = strUnits + value[i];
            strValue = strValue.Trim();
            strUnits = strUnits.Trim().ToLower();
            double dblValue;

            if (String.IsNullOrEmpty(strValue))
            {
                // This uses the same empty marker as showTranslateValue.
                ceScaleValue.Value = Int32.MinValue;
            }
            else
            {
                if (!Double.TryParse(strValue, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out dblValue))
                    dblValue = 0;
                // A bare number is a factor and is turned back into a percentage, so "1.5" shows
                // 150. "150%" has a unit and shows 150 unchanged.
                if (String.IsNullOrEmpty(strUnits))
                {
                    dblValue *= 100;
                }
                ceScaleValue.Value = dblValue;
            }
        }



        /// <summary>
        /// The lock makes any change handler raised during localization return early instead of
        /// saving or previewing.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                infrastructure.LanguageManager.LocalizeControl("Normal", this, "CssTransformSettingComponent");
            }
            finally
            {
                unlockEvents();
            }
        }


        /// <summary>
        /// When the lookup returns null or empty, the label keeps the text it already has.
        /// </summary>
        public void BeforeControlShow()
        {
            string caption = infrastructure.LanguageManager.GetString("Normal", "CssWidthSettingComponent." + elementName);
            if (!string.IsNullOrEmpty(caption))
                lblTransformX.Text = caption;
        }

        public void SetDefaultValue()
        {
            // This goes through the Value setter, so loading the default also refreshes the
            // preview.
            Value = defaultValue;
        }
        #endregion
        /// <summary>
        /// For example, Value "scale(1.50)" gives "-ms-transform: scale(1.50); -moz-transform:
        /// scale(1.50); -webkit-transform: scale(1.50); transform: scale(1.50);". An empty Value
        /// passes an empty string to the generator.
        /// </summary>
        private void ShowPreview()
        {
            if (eventsLocked())
                return;
            // When the parent window previews CssXmlElement itself and returns true, no local
            // preview code is built.
            if (parentWindow.ShowPreview(CssXmlElement))
                return;
            string styleValue = Value;
            string gen = string.Empty;
            if (!String.IsNullOrEmpty(styleValue))
            {
                // The prefixed variants come first and the plain transform last, so within the
                // rule the standard property is the one that applies.
                foreach (string s in OtherElements)
                    gen += s + ": " + styleValue + "; ";
                gen += "transform: " + styleValue + ";";
            }
            // styleName must be set before a preview is made. A ":hover" selector switches the
            // preview to hover mode.
            bool hover = styleName.Contains(":hover");
            string previewcode = HTMLPreviewCodeGenerator.GenerateCodeForTransform(gen, hover);
            parentWindow.ShowPreview(previewcode);
        }
        #region Events

        /// <summary>
        /// Wired to TextChanged on all four numeric fields. SaveData and ShowPreview run even when
        /// the sender is not a CurrencyEdit.
        /// </summary>
        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            if (sender is CurrencyEdit)
            {
                CurrencyEdit txtBackgroundProperties = sender as CurrencyEdit;
                lockEvents();
                try
                {
                    // Any exception from the copy is swallowed, so the save and preview below
                    // still run.
                    try
                    {
                        // The typed value is copied into Value unless the field holds the empty
                        // marker. The lock makes any change events raised by that assignment
                        // return early instead of saving twice.
                        if ((txtBackgroundProperties.Value != txtBackgroundProperties.CurrentValue) && (txtBackgroundProperties.CurrentValue != Int32.MinValue))
                            txtBackgroundProperties.Value = txtBackgroundProperties.CurrentValue;
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    unlockEvents();
                }
            }

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Shared by both translate unit lists. Scale has no unit list.
        /// </summary>
        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            SaveData();
            ShowPreview();
        }

        #endregion

        /// <summary>
        /// A new array is returned on each call.
        /// </summary>
        public string[] OtherElements
        {
            get
            {
                // The order here sets the order of the prefixed lines in both the preview and
                // getAllCss.
                return "-ms-transform;-moz-transform;-webkit-transform".Split(';');
            }
        }

        public void SetElementValue(string element, string value)
        {

        }

        /// <summary>
        /// The element name is ignored, so every prefixed property and the plain one get the same
        /// combined text.
        /// </summary>
        public string GetElementValue(string element)
        {
            return Value;
        }

        public void SetElementDefaultValue(string element, string value)
        {
        }
        /// <summary>
        /// Empty values add nothing, not even the "; " separator.
        /// </summary>
        private string appendValue(string originalValue, string elementName, string value)
        {
            string res = originalValue;
            if (!string.IsNullOrEmpty(res) && !string.IsNullOrEmpty(value))
                res += "; ";
            if (!string.IsNullOrEmpty(value))
                res += elementName + ": " + value;
            return res;
        }

        /// <summary>
        /// The result looks like "-ms-transform: V; -moz-transform: V; -webkit-transform: V;
        /// ElementName: V". It is an empty string when Value is empty.
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            string res = string.Empty;
            foreach (string el in OtherElements)
            {
                res = appendValue(res, el, GetElementValue(el));
            }
            res = appendValue(res, ElementName, Value);
            return res;
        }


        /// <summary>
        /// Shared by both check boxes. The sender decides which panel follows its box, and any
        /// other sender changes no panel.
        /// </summary>
        private void chbTranslate_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == chbTranslate)
                pnlTranslate.Enabled = chbTranslate.Checked;
            if (sender == chbScale)
                pnlScale.Enabled = chbScale.Checked;
            if (eventsLocked())
                return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Wired to OnValueChanged of both translate fields. Any sender other than ceTranslateY is
        /// paired with the X unit list.
        /// </summary>
        private void ceTranslateX_OnValueChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            CurrencyEdit ce = sender as CurrencyEdit;
            ComboBox cb = cbTranslateXUnits;
            if (ce == ceTranslateY)
                cb = cbTranslateYUnits;
            // When a nonzero offset is typed and no unit is chosen, px is picked so the output
            // carries a unit.
            if (ce.Value != 0 && !ce.IsNull && cb.SelectedItem == null)
            {
                // Setting the unit raises the list's SelectedIndexChanged. Since no lock is held
                // here, cbUnits_SelectedIndexChanged saves and previews before the calls below
                // also run.
                cb.SelectedItem = "px";
            }

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Reached only when no child has already marked the key as handled. It moves the selection
        /// to the parent window.
        /// </summary>
        private void CssTransformSettingComponent_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (!e.Handled))
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Escape is caught in key preview so it leaves the panel before the focused child control
        /// sees it. A combo box whose list is dropped down keeps the key so the key closes the list
        /// instead.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // For a WM_KEYDOWN message, WParam carries the virtual key code, and the modifier keys
            // currently held are combined into it.
            KeyEventArgs e = new KeyEventArgs((Keys)m.WParam.ToInt32() | ModifierKeys);
            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool hide = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        if (cb.DroppedDown)
                            hide = false; // So combobox will drop up
                    }
                    if (hide)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        if (e.SuppressKeyPress)
                        {
                            // The queued character messages produced by the same Escape press are
                            // dropped, so none of them reaches the focused control after focus
                            // moves to the parent.
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }
                        if (e.Handled)
                        {
                            parentWindow.SelectParent();
                            // Returning true stops the child control from processing the Escape
                            // key down.
                            return e.Handled;
                        }
                    }
                }
            }
            // All other keys and messages take the normal preview path.
            return base.ProcessKeyPreview(ref m);
        }


        #region IDisposable Members

        /// <summary>
        /// The child controls are disposed by the base class through the Controls collection. Only
        /// the components container is handled here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Windows Forms Designer generated code

        private System.Windows.Forms.Label lblTransformX;
        /// <summary>
        /// IsNull tells an empty field from a zero value. acceptValue reads Value only when IsNull
        /// is false.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceTranslateX;
        private System.Windows.Forms.ComboBox cbTranslateXUnits;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblRepeat;
        private System.Windows.Forms.Label lblTransformY;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceTranslateY;
        private System.Windows.Forms.ComboBox cbTranslateYUnits;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel underlineLabel1;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceScaleYValue;
        private System.Windows.Forms.Label lblScaleY;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceScaleXValue;
        private System.Windows.Forms.Label lblScaleX;
        /// <summary>
        /// These boxes decide whether each part appears in Value, and chbTranslate_CheckedChanged
        /// enables the matching panel.
        /// </summary>
        private System.Windows.Forms.CheckBox chbTranslate;
        private System.Windows.Forms.CheckBox chbScale;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Disabled together with its fields when chbScale is unchecked.
        /// </summary>
        private System.Windows.Forms.Panel pnlScale;
        private System.Windows.Forms.Panel pnlTranslate;
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTransformX = new System.Windows.Forms.Label();
            this.ceTranslateX = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbTranslateXUnits = new System.Windows.Forms.ComboBox();
            this.lblRepeat = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblTransformY = new System.Windows.Forms.Label();
            this.ceTranslateY = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbTranslateYUnits = new System.Windows.Forms.ComboBox();
            this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ceScaleYValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblScaleY = new System.Windows.Forms.Label();
            this.ceScaleXValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblScaleX = new System.Windows.Forms.Label();
            this.chbTranslate = new System.Windows.Forms.CheckBox();
            this.chbScale = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlScale = new System.Windows.Forms.Panel();
            this.pnlTranslate = new System.Windows.Forms.Panel();
            this.pnlScale.SuspendLayout();
            this.pnlTranslate.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTransformX
            // 
            this.lblTransformX.AutoSize = true;
            this.lblTransformX.Location = new System.Drawing.Point(6, 3);
            this.lblTransformX.Name = "lblTransformX";
            this.lblTransformX.Size = new System.Drawing.Size(27, 13);
            this.lblTransformX.TabIndex = 0;
            this.lblTransformX.Text = "Info";
            // 
            // ceTranslateX
            // 
            this.ceTranslateX.AutoUpdateInterval = 1500;
            this.ceTranslateX.AutoUpdateValue = false;
            this.ceTranslateX.CurrencyFormat = "{0}";
            this.ceTranslateX.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceTranslateX.IgnoreDecimalSeparator = false;
            this.ceTranslateX.Location = new System.Drawing.Point(47, 0);
            this.ceTranslateX.MaxLength = 20;
            this.ceTranslateX.MinusValueEnabled = false;
            this.ceTranslateX.Name = "ceTranslateX";
            this.ceTranslateX.NullString = "(nezadáno)";
            this.ceTranslateX.NumberFormat = "#,##0.00";
            this.ceTranslateX.Size = new System.Drawing.Size(57, 21);
            this.ceTranslateX.TabIndex = 1;
            this.ceTranslateX.Text = "0";
            this.ceTranslateX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceTranslateX.TruncateNumberFormat = "#,##0.";
            this.ceTranslateX.Value = 0D;
            this.ceTranslateX.OnValueChanged += new System.EventHandler(this.ceTranslateX_OnValueChanged);
            this.ceTranslateX.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // cbTranslateXUnits
            // 
            this.cbTranslateXUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTranslateXUnits.FormattingEnabled = true;
            this.cbTranslateXUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbTranslateXUnits.Location = new System.Drawing.Point(106, 0);
            this.cbTranslateXUnits.Name = "cbTranslateXUnits";
            this.cbTranslateXUnits.Size = new System.Drawing.Size(36, 21);
            this.cbTranslateXUnits.TabIndex = 3;
            this.cbTranslateXUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // lblRepeat
            // 
            this.lblRepeat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRepeat.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblRepeat.GradientHeight = 1;
            this.lblRepeat.GradientLength = 80;
            this.lblRepeat.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblRepeat.LineStartLeft = 0;
            this.lblRepeat.LineStartTop = 18;
            this.lblRepeat.Location = new System.Drawing.Point(17, 20);
            this.lblRepeat.Name = "lblRepeat";
            this.lblRepeat.Size = new System.Drawing.Size(149, 19);
            this.lblRepeat.TabIndex = 116;
            // 
            // lblTransformY
            // 
            this.lblTransformY.AutoSize = true;
            this.lblTransformY.Location = new System.Drawing.Point(6, 25);
            this.lblTransformY.Name = "lblTransformY";
            this.lblTransformY.Size = new System.Drawing.Size(27, 13);
            this.lblTransformY.TabIndex = 0;
            this.lblTransformY.Text = "Info";
            // 
            // ceTranslateY
            // 
            this.ceTranslateY.AutoUpdateInterval = 1500;
            this.ceTranslateY.AutoUpdateValue = false;
            this.ceTranslateY.CurrencyFormat = "{0}";
            this.ceTranslateY.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceTranslateY.IgnoreDecimalSeparator = false;
            this.ceTranslateY.Location = new System.Drawing.Point(47, 22);
            this.ceTranslateY.MaxLength = 20;
            this.ceTranslateY.MinusValueEnabled = false;
            this.ceTranslateY.Name = "ceTranslateY";
            this.ceTranslateY.NullString = "(nezadáno)";
            this.ceTranslateY.NumberFormat = "#,##0.00";
            this.ceTranslateY.Size = new System.Drawing.Size(57, 21);
            this.ceTranslateY.TabIndex = 1;
            this.ceTranslateY.Text = "0";
            this.ceTranslateY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceTranslateY.TruncateNumberFormat = "#,##0.";
            this.ceTranslateY.Value = 0D;
            this.ceTranslateY.OnValueChanged += new System.EventHandler(this.ceTranslateX_OnValueChanged);
            this.ceTranslateY.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // cbTranslateYUnits
            // 
            this.cbTranslateYUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTranslateYUnits.FormattingEnabled = true;
            this.cbTranslateYUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbTranslateYUnits.Location = new System.Drawing.Point(106, 22);
            this.cbTranslateYUnits.Name = "cbTranslateYUnits";
            this.cbTranslateYUnits.Size = new System.Drawing.Size(36, 21);
            this.cbTranslateYUnits.TabIndex = 3;
            this.cbTranslateYUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // underlineLabel1
            // 
            this.underlineLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel1.GradientEndColor = System.Drawing.Color.Transparent;
            this.underlineLabel1.GradientHeight = 1;
            this.underlineLabel1.GradientLength = 80;
            this.underlineLabel1.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.underlineLabel1.LineStartLeft = 0;
            this.underlineLabel1.LineStartTop = 18;
            this.underlineLabel1.Location = new System.Drawing.Point(182, 20);
            this.underlineLabel1.Name = "underlineLabel1";
            this.underlineLabel1.Size = new System.Drawing.Size(141, 19);
            this.underlineLabel1.TabIndex = 123;
            // 
            // ceScaleYValue
            // 
            this.ceScaleYValue.AutoUpdateInterval = 1500;
            this.ceScaleYValue.AutoUpdateValue = false;
            this.ceScaleYValue.CurrencyFormat = "{0}";
            this.ceScaleYValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceScaleYValue.IgnoreDecimalSeparator = false;
            this.ceScaleYValue.Location = new System.Drawing.Point(53, 23);
            this.ceScaleYValue.MaxLength = 20;
            this.ceScaleYValue.MinusValueEnabled = false;
            this.ceScaleYValue.Name = "ceScaleYValue";
            this.ceScaleYValue.NullString = "(nezadáno)";
            this.ceScaleYValue.NumberFormat = "#,##0.00";
            this.ceScaleYValue.Size = new System.Drawing.Size(57, 21);
            this.ceScaleYValue.TabIndex = 120;
            this.ceScaleYValue.Text = "0";
            this.ceScaleYValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceScaleYValue.TruncateNumberFormat = "#,##0.";
            this.ceScaleYValue.Value = 0D;
            this.ceScaleYValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // lblScaleY
            // 
            this.lblScaleY.AutoSize = true;
            this.lblScaleY.Location = new System.Drawing.Point(10, 26);
            this.lblScaleY.Name = "lblScaleY";
            this.lblScaleY.Size = new System.Drawing.Size(27, 13);
            this.lblScaleY.TabIndex = 117;
            this.lblScaleY.Text = "Info";
            // 
            // ceScaleXValue
            // 
            this.ceScaleXValue.AutoUpdateInterval = 1500;
            this.ceScaleXValue.AutoUpdateValue = false;
            this.ceScaleXValue.CurrencyFormat = "{0}";
            this.ceScaleXValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceScaleXValue.IgnoreDecimalSeparator = false;
            this.ceScaleXValue.Location = new System.Drawing.Point(53, 1);
            this.ceScaleXValue.MaxLength = 20;
            this.ceScaleXValue.MinusValueEnabled = false;
            this.ceScaleXValue.Name = "ceScaleXValue";
            this.ceScaleXValue.NullString = "(nezadáno)";
            this.ceScaleXValue.NumberFormat = "#,##0.00";
            this.ceScaleXValue.Size = new System.Drawing.Size(57, 21);
            this.ceScaleXValue.TabIndex = 119;
            this.ceScaleXValue.Text = "0";
            this.ceScaleXValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceScaleXValue.TruncateNumberFormat = "#,##0.";
            this.ceScaleXValue.Value = 0D;
            this.ceScaleXValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // lblScaleX
            // 
            this.lblScaleX.AutoSize = true;
            this.lblScaleX.Location = new System.Drawing.Point(10, 4);
            this.lblScaleX.Name = "lblScaleX";
            this.lblScaleX.Size = new System.Drawing.Size(27, 13);
            this.lblScaleX.TabIndex = 118;
            this.lblScaleX.Text = "Info";
            // 
            // chbTranslate
            // 
            this.chbTranslate.AutoSize = true;
            this.chbTranslate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chbTranslate.Location = new System.Drawing.Point(20, 19);
            this.chbTranslate.Name = "chbTranslate";
            this.chbTranslate.Size = new System.Drawing.Size(60, 17);
            this.chbTranslate.TabIndex = 124;
            this.chbTranslate.Text = "Posun";
            this.chbTranslate.UseVisualStyleBackColor = true;
            this.chbTranslate.CheckedChanged += new System.EventHandler(this.chbTranslate_CheckedChanged);
            // 
            // chbScale
            // 
            this.chbScale.AutoSize = true;
            this.chbScale.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chbScale.Location = new System.Drawing.Point(185, 19);
            this.chbScale.Name = "chbScale";
            this.chbScale.Size = new System.Drawing.Size(75, 17);
            this.chbScale.TabIndex = 124;
            this.chbScale.Text = "Zvětšení";
            this.chbScale.UseVisualStyleBackColor = true;
            this.chbScale.CheckedChanged += new System.EventHandler(this.chbTranslate_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(112, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 125;
            this.label1.Text = "%";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(112, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 13);
            this.label2.TabIndex = 125;
            this.label2.Text = "%";
            // 
            // pnlScale
            // 
            this.pnlScale.Controls.Add(this.lblScaleX);
            this.pnlScale.Controls.Add(this.ceScaleXValue);
            this.pnlScale.Controls.Add(this.label2);
            this.pnlScale.Controls.Add(this.lblScaleY);
            this.pnlScale.Controls.Add(this.label1);
            this.pnlScale.Controls.Add(this.ceScaleYValue);
            this.pnlScale.Location = new System.Drawing.Point(172, 43);
            this.pnlScale.Name = "pnlScale";
            this.pnlScale.Size = new System.Drawing.Size(136, 57);
            this.pnlScale.TabIndex = 126;
            // 
            // pnlTranslate
            // 
            this.pnlTranslate.Controls.Add(this.ceTranslateX);
            this.pnlTranslate.Controls.Add(this.lblTransformX);
            this.pnlTranslate.Controls.Add(this.lblTransformY);
            this.pnlTranslate.Controls.Add(this.ceTranslateY);
            this.pnlTranslate.Controls.Add(this.cbTranslateXUnits);
            this.pnlTranslate.Controls.Add(this.cbTranslateYUnits);
            this.pnlTranslate.Location = new System.Drawing.Point(9, 43);
            this.pnlTranslate.Name = "pnlTranslate";
            this.pnlTranslate.Size = new System.Drawing.Size(157, 60);
            this.pnlTranslate.TabIndex = 126;
            // 
            // CssTransformSettingComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlTranslate);
            this.Controls.Add(this.pnlScale);
            this.Controls.Add(this.chbScale);
            this.Controls.Add(this.chbTranslate);
            this.Controls.Add(this.underlineLabel1);
            this.Controls.Add(this.lblRepeat);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "CssTransformSettingComponent";
            this.Size = new System.Drawing.Size(331, 110);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CssTransformSettingComponent_KeyDown);
            this.pnlScale.ResumeLayout(false);
            this.pnlScale.PerformLayout();
            this.pnlTranslate.ResumeLayout(false);
            this.pnlTranslate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// The field order and sizes follow the Win32 MSG layout that PeekMessage fills in and must
        /// not change.
        /// </summary>
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            /// <summary>
            /// pt_x and pt_y stand in for the Win32 POINT member, which holds the same two ints in
            /// the same order.
            /// </summary>
            public int pt_x;
            public int pt_y;
        }
        #endregion
    }
}
