/*
 * Edits one CSS linear-gradient background layer: start and end colors with transparency and
 * positions, intermediate stop controls, an orientation or custom angle, a repeat mode and a
 * fallback color. The Value setter and SetDefaultValue parse CSS into the editors. Value,
 * FallBackValues, GetElementValue and getAllCss rebuild standard, vendor-prefixed, SVG and IE
 * filter text through acceptGradient and the color formatters. Editor changes pass through
 * colorValueChanged, which repaints previewPanel and, only while the _eventsLock counter is zero,
 * warns, saves through the parent window and refreshes its preview. previewPanel_Paint draws a
 * local GDI+ preview with the nested Line geometry class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Utils.CSSParser;
using System.Globalization;
using Quaretix.InShop.Designer.Core;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LayoutModule;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents {
    public partial class BackgroundGradientControl : UserControl, ICssBackgroundLayerControl, ICssGroupSettingsClientComponent, ICssSettingsClientComponent, ICssSettingsParentWindow {

        /// <summary>
        /// Wires each ColorCombo to the delete button, pick button, transparency box and code box
        /// in its own panel. It then routes the selection and custom-color events of both combos to
        /// shared handlers, so the start and end colors behave the same way.
        /// </summary>
        public BackgroundGradientControl() {
            InitializeComponent();
            cbColors1.DeleteColorButton = btnRemoveCustom1;
            cbColors1.NewColorButton = btnSelectColor1;
            cbColors1.numTransparency = numTransparency1;
            cbColors1.ColorCodeBox = tbColorCode1;
            cbColors2.DeleteColorButton = btnRemoveCustom2;
            cbColors2.NewColorButton = btnSelectColor2;
            cbColors2.numTransparency = numTransparency2;
            cbColors2.ColorCodeBox = tbColorCode2;
            cbColors1.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors2.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors1.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
            cbColors2.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
        }

        /// <summary>
        /// Re-raises a combo's custom-color list change as this control's own CustomColorsChanged
        /// event, with this control as sender.
        /// </summary>
        private void cbColors_OnCustomColorsChanged(object sender, EventArgs e) {
            RaiseCustomColorsChanged();
        }

        /// <summary>
        /// A new selection in either end-color combo goes through the common change path: repaint,
        /// then warn, save and preview unless events are locked.
        /// </summary>
        private void cbColors_OnColorSelected(object sender, EventArgs e) {
            colorValueChanged();
        }

        /// <summary>
        /// _eventsLock is a nesting counter, so lockEvents/unlockEvents pairs may nest.
        /// colorValueChanged and ShowPreview stay silent while it is above zero. Every lock in this
        /// class is released in a finally block, so an exception cannot leave events muted.
        /// </summary>
        private int _eventsLock = 0;
        private string unknownColorName = "unknown color";
        private bool isTransparentInList = false;
        private int transparency1 = 0;
        private int transparency2 = 0;
        private bool autoEnabled = false;
        private int _UnknownColorIndex1 = -1;
        private int _UnknownColorIndex2 = -1;
        private string transparentName;
        private BackgroundElement backgroundElement = new BackgroundElement();
        /// <summary>
        /// Intermediate stops in the order they are written to CSS and to the preview blend. Each
        /// control's position is bounded by its neighbours through
        /// colorStopControl_PositionChanged.
        /// </summary>
        private List<ColorStopControl> colorStopControls = new List<ColorStopControl>();
        /// <summary>
        /// Set through BaseColorValue. While it is null, BaseColorValue reads as an empty string
        /// and BeforeControlShow starts from Color.Empty.
        /// </summary>
        private ColorCssValue _baseColor = null;
        private List<DerivedNamedColor> _predefinedColors;

        private bool eventsLocked() {
            return _eventsLock > 0;
        }
        private void lockEvents() {
            _eventsLock++;
        }
        /// <summary>
        /// The counter never drops below zero, so an unmatched unlock cannot make a later single
        /// lock ineffective.
        /// </summary>
        private void unlockEvents() {
            if (_eventsLock > 0)
                _eventsLock--;
        }

        #region ICssClientComponent
        #region Implementace ICssClientComponent
        public UserControl Control {
            get { return this; }
        }

        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// The setter also hands the infrastructure to both color combos. Stop controls read the
        /// field when createColorStopControl builds them.
        /// </summary>
        public DesignerInfrastructure Infrastructure {
            get {
                return infrastructure;
            }
            set {
                infrastructure = value;
                cbColors1.setInfrastructure(value);
                cbColors2.setInfrastructure(value);
            }
        }

        private ICssSettingsParentWindow parentWindow;
        public ICssSettingsParentWindow ParentWindow {
            get {
                return parentWindow;
            }
            set {
                parentWindow = value;
            }
        }

        private string styleName;
        public string StyleName {
            get {
                return styleName;
            }
            set {
                styleName = value;
            }
        }

        private string defaultValue;
        public string DefaultValue {
            get {
                return defaultValue;
            }
            set {
                defaultValue = value;
            }
        }

        private string elementName;
        public string ElementName {
            get {
                return elementName;
            }
            set {
                elementName = value;
            }
        }

        public CssXmlElement CssXmlElement {
            get;
            set;
        }

        /// <summary>
        /// Asks the parent window to read this control's current values. Nothing happens when no
        /// parent is attached.
        /// </summary>
        public void SaveData() {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// The gradient layer has no image, repeat, position or attachment through these members.
        /// The getters return fixed values and the setters discard their input.
        /// </summary>
        public string ImageUrl {
            get {
                return string.Empty;
            }
            set {
            }
        }

        public string Image {
            get;
            set;
        }

        public BackgroundElement.RepeatEnum BackgroundRepeat {
            get {
                return BackgroundElement.RepeatEnum.NoRepeat;
            }
            set {
            }
        }

        public string BackgroundPosition {
            get {
                return string.Empty;
            }
            set {
            }
        }

        public BackgroundElement.AttachmentEnum BackgroundAttachment {
            get {
                return BackgroundElement.AttachmentEnum.Scroll;
            }
            set {
            }
        }

        /// <summary>
        /// The getter gives the standard linear-gradient() text from non-preview colors. For the
        /// body style a non-empty result gets ' fixed' appended, the same rule getFallBackValues
        /// applies to each vendor variant. An empty result means both end colors are 'transparent'.
        /// </summary>
        public string Value {
            get {
                string result = acceptGradient(BrowserCompatibilityEnum.All, false);
                if (!string.IsNullOrEmpty(result)) {
                    if (styleName == @"body") {
                        result += " fixed";
                    }
                }
                return result;
            }
            set {
                // Loading runs with events locked, so the combo and numeric-box change handlers
                // fired by setValue neither save nor preview half-loaded state. One preview
                // follows once the lock is released.
                lockEvents();

                try {
                    setValue(value);
                } finally {
                    unlockEvents();
                }

                ShowPreview();
            }
        }

        /// <summary>
        /// value must be non-null because it is trimmed first. BackgroundCssLayerValue splits the
        /// layer text into its repeat keyword and the rest, and the rest is parsed as the gradient
        /// function.
        /// </summary>
        private void setValue(string value) {
            string cssValue = value.Trim();
            BackgroundCssLayerValue style = new BackgroundCssLayerValue();
            style.RawValue = cssValue;

            showRepeatValue(style.Repeat);
            showGradient(style.OtherValue);
        }

        /// <summary>
        /// Rebuilds the editors from gradient text. Old stop controls are removed from the panel
        /// and disposed, and the list is cleared before new ones are made.
        /// </summary>
        private void showGradient(string value) {
            this.SuspendLayout();
            try {
                //reset
                foreach (ColorStopControl colorStopCtrl in colorStopControls) {
                    pnlGradientBase.Controls.Remove(colorStopCtrl);
                    colorStopCtrl.Dispose();
                }
                colorStopControls.Clear();
                // Widens both position boxes to each other's outer limits. This undoes the
                // narrowing left by the previous stops, so the parsed start and end positions can
                // be assigned without falling outside the range; NumericUpDown rejects
                // out-of-range values.
                numColorPosition1.Maximum = numColorPosition2.Maximum;
                numColorPosition2.Minimum = numColorPosition1.Minimum;

                GradientCssValue gradient = new GradientCssValue(value);
                cbColors1.CssValue = gradient.StartColor.RawValue;
                numColorPosition1.Value = (decimal)gradient.StartPosition.NumValue;
                cbColors2.CssValue = gradient.EndColor.RawValue;
                numColorPosition2.Value = (decimal)gradient.EndPosition.NumValue;

                showOrientation(gradient.Orientation);

                ColorStopControl prevColorStopCtrl = null;

                // Only interior entries become stop controls: index 0 and the last index are
                // skipped, and the ends are shown from StartColor and EndColor above. Each new
                // stop caps its predecessor's MaxPosition, and the first one caps
                // numColorPosition1.Maximum. Example: stops at 30 and 60 give a start maximum of
                // 30 and a first-stop maximum of 60.
                for (int i = 1; i < gradient.ColorStops.Count - 1; i++) {
                    ColorStopCssValue colorStopValue = gradient.ColorStops[i];
                    ColorStopControl colorStopCtrl = createColorStopControl();
                    colorStopCtrl.ColorValue = colorStopValue.Color;
                    colorStopCtrl.Position = (int)colorStopValue.Position.NumValue;

                    if (prevColorStopCtrl != null) {
                        prevColorStopCtrl.MaxPosition = colorStopCtrl.Position;
                    } else {
                        numColorPosition1.Maximum = colorStopCtrl.Position;
                    }

                    prevColorStopCtrl = colorStopCtrl;
                    colorStopControls.Add(colorStopCtrl);
                }

                // Stacks the new stop controls and moves the end panel and the lower combos below
                // them.
                placeColorStopControls();
            } finally {
                // ResumeLayout(true) performs the layout deferred by SuspendLayout once every
                // control has been placed.
                this.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Builds the color-stop list inside the gradient function. The IE filter has only two
        /// colors, written as StartColorStr/EndColorStr in IE hex, and intermediate stops are not
        /// included. Every other target gets start, each stop in list order, then end, joined by ',
        /// '.
        /// </summary>
        private string acceptColorStops(BrowserCompatibilityEnum compatibility, bool forPreview) {
            if (compatibility == BrowserCompatibilityEnum.IE5To7) {
                string color1 = acceptColor1ValueForIE8(true, forPreview);
                string color2 = acceptColor2ValueForIE8(true, forPreview);

                BackgroundElement.GradientOrientation orientation = getOrientation();
                // Some orientations need the two filter colors exchanged; GradientOrientation
                // decides which ones.
                if (orientation.getNeedSwapForFilter()) {
                    string swap = color1;
                    color1 = color2;
                    color2 = swap;
                }

                return "StartColorStr='" + color1 + "', EndColorStr='" + color2 + "'";
            } else {
                // A position is written only when it differs from its default: 0 for the start and
                // for stops, 100 for the end. Example: start A at 0, a stop B at 50 and end C at
                // 100 give 'A, B 50%, C'.
                string color1 = acceptColor1Value(true, forPreview);
                string color2 = acceptColor2Value(true, forPreview);

                string color1Value = acceptColorStop(color1, numColorPosition1.Value, 0, compatibility);

                string allStopsValue = color1Value;
                for (int i = 0; i < colorStopControls.Count; i++) {
                    ColorStopControl colorStopCtrl = (ColorStopControl)colorStopControls[i];
                    string colorStopColor = colorToString(colorStopCtrl.ColorValue, compatibility);
                    // A derived stop color is otherwise written as its raw text (see
                    // colorToString). For preview, its resolved ColorForPreview color is formatted
                    // instead.
                    if (forPreview && colorStopCtrl.ColorValue.IsDerivedValue) {
                        colorStopColor = colorToString(colorStopCtrl.ColorForPreview.Color, compatibility);
                    }
                    string stopValue = acceptColorStop(colorStopColor, colorStopCtrl.Position, 0, compatibility);
                    allStopsValue = appendColorStopValue(allStopsValue, stopValue);
                }

                string color2Value = acceptColorStop(color2, numColorPosition2.Value, 100, compatibility);
                allStopsValue = appendColorStopValue(allStopsValue, color2Value);

                return allStopsValue;
            }
        }

        /// <summary>
        /// Formats one stop. A position equal to defaultPosition is left out; any other is appended
        /// as 'N%', after the color for most targets and before it, comma-separated, for WebKit.
        /// WebKit wraps every stop in color-stop(). Example: ('#f00', 50, 0, WebKit) gives
        /// 'color-stop(50%, #f00)', and ('#f00', 0, 0, WebKit) gives 'color-stop(#f00)'.
        /// </summary>
        private string acceptColorStop(string color, decimal position, decimal defaultPosition, BrowserCompatibilityEnum compatibility) {
            string result = color;
            if (position != defaultPosition) {
                string positionValue = acceptColorPosition(position);

                if (compatibility != BrowserCompatibilityEnum.WebKit)
                    result = appendValue(result, positionValue);
                else
                    result = appendColorStopValue(positionValue, result);
            }

            if (compatibility == BrowserCompatibilityEnum.WebKit)
                result = "color-stop(" + result + ")";

            return result;
        }


        /// <summary>
        /// Assembles the whole gradient value for one target, or an empty string when both end
        /// colors are 'transparent'. The argument list is 'linear' for WebKit, then the orientation
        /// (except for the IE filter), then the stops, with the orientation last for the IE filter.
        /// Empty parts are skipped by appendColorStopValue. Example shape:
        /// '-moz-linear-gradient(&lt;orientation&gt;, &lt;stops&gt;)'.
        /// </summary>
        private string acceptGradient(BrowserCompatibilityEnum compatibility, bool forPreview) {
            string color1 = acceptColor1Value(true, forPreview);
            string color2 = acceptColor2Value(true, forPreview);
            if (color1 == @"transparent" && color2 == @"transparent")
                return string.Empty;

            string orientation = acceptOrientation(compatibility);

            string allStops = string.Empty;

            string compatibleType = string.Empty;

            if (compatibility == BrowserCompatibilityEnum.WebKit)
                compatibleType = @"linear";

            if (compatibility != BrowserCompatibilityEnum.IE5To7)
                allStops = appendColorStopValue(compatibleType, orientation);

            string colorStops = acceptColorStops(compatibility, forPreview);

            allStops = appendColorStopValue(allStops, colorStops);

            if (compatibility == BrowserCompatibilityEnum.IE5To7)
                allStops = appendColorStopValue(allStops, orientation);

            if (!string.IsNullOrEmpty(allStops)) {
                string funcName = getFunctionName(compatibility);
                return funcName + "(" + allStops + ")";
            } else {
                // Reached only when every part came back empty. The result is then just the repeat
                // keyword chosen in cbRepeat, or an empty string.
                BackgroundElement.RepeatEnum repeat = acceptRepeatValue();
                string repeatValue = BackgroundElement.repeatToString(repeat);
                if (!string.IsNullOrEmpty(repeatValue))
                    allStops = appendValue(allStops, repeatValue);
                return allStops;
            }
        }

        /// <summary>
        /// Maps each target to its function prefix. All, SVG and any other value get the unprefixed
        /// linear-gradient.
        /// </summary>
        private string getFunctionName(BrowserCompatibilityEnum compatibility) {
            switch (compatibility) {
                case BrowserCompatibilityEnum.WebKit:
                    return @"-webkit-gradient";
                case BrowserCompatibilityEnum.SafariNew:
                    return @"-webkit-linear-gradient";
                case BrowserCompatibilityEnum.Opera:
                    return @"-o-linear-gradient";
                case BrowserCompatibilityEnum.MozillaFirefox:
                    return @"-moz-linear-gradient";
                case BrowserCompatibilityEnum.WindowsMetro: //IE10
                    return @"-ms-linear-gradient";
                case BrowserCompatibilityEnum.IE5To7:
                    return @"progid:DXImageTransform.Microsoft.gradient";
                default:
                    return @"linear-gradient";
            }
        }

        /// <summary>
        /// Adds ', ' only when both sides are non-empty, so ('', 'x') gives 'x' and ('x', '') gives
        /// 'x'. Null sides count as empty.
        /// </summary>
        private static string appendColorStopValue(string originalValue, string colorStopValue) {
            string result = originalValue;
            if (!string.IsNullOrEmpty(originalValue) && !string.IsNullOrEmpty(colorStopValue))
                result += ", ";

            result += colorStopValue;

            return result;
        }

        /// <summary>
        /// The orientation text for one target comes from GradientOrientation.ToCssString, built
        /// from cbOrientation and numAngle by getOrientation.
        /// </summary>
        private string acceptOrientation(BrowserCompatibilityEnum browser) {
            BackgroundElement.GradientOrientation o = getOrientation();
            return o.ToCssString(browser);
        }

        /// <summary>
        /// Invariant culture keeps the decimal point a dot whatever the UI language: 12.5 gives
        /// '12.5%'.
        /// </summary>
        private string acceptColorPosition(decimal position) {
            return string.Format(CultureInfo.InvariantCulture, "{0}%", position);
        }

        /// <summary>
        /// Indexes match cbRepeat's items: repeat, repeat-x, repeat-y, no-repeat, inherit. An enum
        /// value not listed leaves index 0, i.e. repeat. Setting SelectedIndex fires
        /// cbRepeat_SelectedIndexChanged, which is why loaders hold the event lock.
        /// </summary>
        private void showRepeatValue(BackgroundElement.RepeatEnum repeat) {
            int index = 0;
            switch (repeat) {
                case BackgroundElement.RepeatEnum.Repeat:
                    index = 0;
                    break;
                case BackgroundElement.RepeatEnum.RepeatX:
                    index = 1;
                    break;
                case BackgroundElement.RepeatEnum.RepeatY:
                    index = 2;
                    break;
                case BackgroundElement.RepeatEnum.NoRepeat:
                    index = 3;
                    break;
                case BackgroundElement.RepeatEnum.Inherit:
                    index = 4;
                    break;
            }
            cbRepeat.SelectedIndex = index;
        }

        /// <summary>
        /// Inverse of showRepeatValue. No selection (-1) or an unknown index reads as Repeat.
        /// </summary>
        private BackgroundElement.RepeatEnum acceptRepeatValue() {
            switch (cbRepeat.SelectedIndex) {
                case 0:
                    return BackgroundElement.RepeatEnum.Repeat;
                case 1:
                    return BackgroundElement.RepeatEnum.RepeatX;
                case 2:
                    return BackgroundElement.RepeatEnum.RepeatY;
                case 3:
                    return BackgroundElement.RepeatEnum.NoRepeat;
                case 4:
                    return BackgroundElement.RepeatEnum.Inherit;
                default:
                    return BackgroundElement.RepeatEnum.Repeat;
            }
        }

        private string acceptPosition() {
            return string.Empty;
        }


        /// <summary>
        /// Invariant formatting, so 0.5 gives '0.5' rather than a culture-specific '0,5'.
        /// </summary>
        private string numToString(double value) {
            CultureInfo cp = CultureInfo.InvariantCulture;
            return string.Format(cp, "{0}", value);
        }

        /// <summary>
        /// Returns -1 when value is absent, as Array.IndexOf does.
        /// </summary>
        private static int getIndexInArray(string value, string[] array) {
            int index = Array.IndexOf(array, value);
            return index;
        }

        private double GetValueWithUnit(string val, ref string unit) {
            string strVal = string.Empty;
            string strUnit = string.Empty;
            for (int i = 0; i <= val.Length - 1; i++)
                if ("0123456789-." .IndexOf(val[i]) > -1)
                    strUnit += val[i].ToString();
                else
                    strVal += val[i].ToString();
            unit = strVal;
            double result;
            if (double.TryParse(strUnit, out result))
                return result;
            return 0;
        }

        #endregion
        #region Lokalizace
        /// <summary>
        /// Aktualizuje vzhled a texty v aktuálním jazyce na komponentě
        /// </summary>
        public void UpdateGUI() {
            // Requires Infrastructure to be set. The lock keeps any change handlers fired during
            // localization and combo re-initialization from saving or previewing.
            this.lockEvents();
            try {
                infrastructure.LanguageManager.LocalizeControl(this);
                transparentName = infrastructure.LanguageManager.GetString("Normal", "BackgroundGradientControl.TransparentColorName");
                unknownColorName = infrastructure.LanguageManager.GetString(1502);
                cbColors1.setInfrastructure(infrastructure);
                cbColors2.setInfrastructure(infrastructure);
            } finally {
                this.unlockEvents();
            }
        }

        private string getEmptyImagePath() {
            return Path.Combine(infrastructure.DesignerPaths.Temp, "backpos_box.png");
        }
        #endregion

        /// <summary>
        /// Chooses the fallback-color combo entry before the control is shown. The base color
        /// starts as _baseColor, or Color.Empty when there is none. If the parser's style for
        /// StyleName holds more than one ElementName element, the first element's raw value
        /// replaces it.
        /// </summary>
        public void BeforeControlShow() {
            ColorCssValue baseColorVal;
            if (_baseColor != null)
                baseColorVal = new ColorCssValue(_baseColor.RawValue);
            else
                baseColorVal = new ColorCssValue(Color.Empty);
            if (parentWindow != null && parentWindow.Parser != null && parentWindow.Parser != null) {
                BaseStyle bodyStyle = parentWindow.Parser.GetStyle(StyleName);
                if (bodyStyle != null) {
                    List<BaseElement> buelmnt = bodyStyle.GetElements(elementName);
                    if (buelmnt.Count > 1) {
                        string val = buelmnt[0].RawValue;
                        ColorCssValue cval = new ColorCssValue(val);
                        baseColorVal = cval;
                    }
                }
            }
            int index = 0;
            lockEvents();
            try {
                ColorCssValue val = new ColorCssValue(cbColors1.CssValue);
                ColorCssValue val2 = new ColorCssValue(cbColors2.CssValue);
                // Index 0 ('starting') is chosen when the base equals the start color or, neither
                // being derived, equals the start color with alpha forced to 255. Example: opaque
                // red against red at 50% transparency matches. Index 1 uses the same test on the
                // end color, index 2 matches _baseColor, and anything else keeps 0.
                if (baseColorVal.Equals(val) || (!baseColorVal.IsDerivedValue && !val.IsDerivedValue && baseColorVal.Color == Color.FromArgb(
                    255,
                    val.Color))) {
                    index = 0;
                } else if (baseColorVal.Equals(val2) || (!baseColorVal.IsDerivedValue && !val2.IsDerivedValue && baseColorVal.Color == Color.FromArgb(
                    255,
                    val2.Color))) {
                    index = 1;
                } else if (baseColorVal.Equals(_baseColor)) {
                    index = 2;
                }
                // Events are locked, so this assignment does not reach colorValueChanged's save.
                cbFallBackColor.SelectedIndex = index;
            } finally {
                this.unlockEvents();
            }
        }

        /// <summary>
        /// Loads defaultValue with events locked. For a background-image element it resets repeat
        /// to 'repeat'; position and attachment have no editor here, so those calls change nothing.
        /// It then records a default for each OtherElements entry, taken from earlier
        /// SetElementDefaultValue calls or empty. One save and one preview follow after unlocking.
        /// </summary>
        public void SetDefaultValue() {
            this.lockEvents();
            try {
                setValue(defaultValue);

                if (ElementName == @"background-image") {
                    setElementValue("background-repeat", "repeat");
                    setElementValue("background-position", "left top");
                    setElementValue("background-attachment", "scroll");

                    if (otherDefaultValues != null) {
                        foreach (string elName in OtherElements) {
                            string defVal = string.Empty;

                            if (otherDefaultValues.ContainsKey(elName)) {
                                defVal = otherDefaultValues[elName];
                            }

                            SetElementDefaultValue(elName, defVal);
                        }
                    }
                }

            } finally {
                this.unlockEvents();
            }

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Splitting a single name yields a one-element array, ['filter']. getAllCss and
        /// SetDefaultValue iterate it, and GetElementValue answers for 'filter'.
        /// </summary>
        public string[] OtherElements {
            get {
                return @"filter".Split(new char[] { ';' });
            }
        }

        /// <summary>
        /// Public entry that applies one related property while events are locked.
        /// </summary>
        public void SetElementValue(string element, string value) {
            lockEvents();
            try {
                setElementValue(element, value);
            } finally {
                unlockEvents();
            }
        }

        /// <summary>
        /// Names are compared case-insensitively through ToLower. Only background-repeat changes
        /// the UI; background-position, background-attachment and any other name are accepted and
        /// have no effect.
        /// </summary>
        private void setElementValue(string element, string value) {
            switch (element.ToLower()) {
                case "background-repeat":
                    showRepeatValue(BackgroundElement.repeatFromString(value));
                    break;
                case "background-position":
                    break;
                case "background-attachment":
                    break;
            }
        }

        private Dictionary<string, string> otherDefaultValues;

        /// <summary>
        /// Stores or overwrites one element's default. The dictionary is created on first use, so
        /// otherDefaultValues stays null until then.
        /// </summary>
        public void SetElementDefaultValue(string element, string value) {
            if (otherDefaultValues == null)
                otherDefaultValues = new Dictionary<string, string>();

            if (otherDefaultValues.ContainsKey(element))
                otherDefaultValues[element] = value;
            else
                otherDefaultValues.Add(element, value);
        }

        /// <summary>
        /// Only 'filter' yields text: the IE gradient filter built from non-preview colors, since
        /// the false flag reaches acceptGradient's forPreview parameter. Repeat, position,
        /// attachment and unknown names give an empty string, so getAllCss writes no declaration
        /// for them.
        /// </summary>
        public string GetElementValue(string element) {
            bool withTransparency = false;
            switch (element.ToLower()) {
                case "filter":
                    string colorStops = acceptGradient(BrowserCompatibilityEnum.IE5To7, withTransparency);
                    return colorStops;
                case "background-repeat":
                    BackgroundElement.RepeatEnum repeat = acceptRepeatValue();
                    return string.Empty;
                case "background-position":
                    string position = acceptPosition();
                    return string.Empty;
                case "background-attachment":
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region Preview

        /// <summary>
        /// Skipped while events are locked. getSVGImageUrl(true) runs first, which outside design
        /// mode rewrites the SVG file in the temp folder. The parent is then asked to refresh with
        /// an empty string.
        /// </summary>
        private void ShowPreview() {
            if (eventsLocked()) return;

            string svgUrl = getSVGImageUrl(true);

            if (parentWindow != null)
                parentWindow.ShowPreview(string.Empty);
        }
        #endregion

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e) {
        }

        private string getText(string key) {
            return getText(key, key);
        }

        /// <summary>
        /// Looks the key up as 'BackgroundGradientControl.' + key in the 'Normal' group. defValue
        /// is used only when infrastructure or its LanguageManager is null.
        /// </summary>
        private string getText(string key, string defValue) {
            if (infrastructure != null && infrastructure.LanguageManager != null)
                return infrastructure.LanguageManager.GetString(@"Normal", @"BackgroundGradientControl." + key);
            return defValue;
        }

        /// <summary>
        /// Index 0 and 1 return the start or end color. Index 2 ('solid') and no selection fall
        /// through to BaseColorValue. Without transparency, a base color with any transparency is
        /// made opaque: alpha 128 gives transparency 50, so the color is rebuilt at alpha 255 and
        /// written as hex, e.g. '#f00' for red.
        /// </summary>
        private string getFallBackColorValue(bool withTransparency, bool forPreview) {
            switch (cbFallBackColor.SelectedIndex) {
                case 0:
                    return acceptColor1Value(withTransparency, forPreview);
                case 1:
                    return acceptColor2Value(withTransparency, forPreview);
                default:
                    break;
            }

            if (!withTransparency) {
                ColorCssValue baseColorVal = new ColorCssValue(BaseColorValue);
                if (getTransparency(baseColorVal.Color) > 0) {
                    Color c = Color.FromArgb(255, baseColorVal.Color);
                    return colorToString(c);
                }
            }

            return BaseColorValue;
        }

        private string getSVGImageUrl(bool forPreview) {
            string orientation = acceptOrientation(BrowserCompatibilityEnum.All);

            if (!forPreview) {
                string result = "/inshop/scripts/svggradient.aspx?orientation=" + orientation;

                string start = acceptColor1Value(true, forPreview);

                string color1 = start;


                string startpos = string.Empty;
                string endpos = string.Empty;

                if (numColorPosition1.Value != 0) {
                    startpos = acceptColorPosition(numColorPosition1.Value);
                    color1 = appendValue(color1, startpos);
                }

                result += "&start=" + start;

                if (!string.IsNullOrEmpty(startpos))
                    result += "&startpos=" + startpos;

                string end = acceptColor2Value(true, forPreview);

                string color2 = end;
                if (numColorPosition2.Value != 100) {
                    endpos = acceptColorPosition(numColorPosition2.Value);
                    color2 = appendValue(color2, endpos);
                }

                result += "&end=" + end;

                if (!string.IsNullOrEmpty(endpos))
                    result += "&endpos=" + endpos;

                return result;
            } else {
                // Stops use the resolved preview colors in SVG format. stops stays null when there
                // are none, and the comma-joined svgColorStops becomes part of the file name.
                SvgGradient g = new SvgGradient();

                g.Orientation = orientation;
                g.StartingColor = acceptColor1ValueForSVG(true, forPreview);

                string[] stops = null;
                string svgColorStops = string.Empty;

                if (colorStopControls.Count > 0)
                    stops = new string[colorStopControls.Count];
                for (int i = 0; i < colorStopControls.Count; i++) {
                    string stopColor = colorToSVGString(colorStopControls[i].ColorForPreview.Color);
                    string value = acceptColorStop(stopColor, colorStopControls[i].Position, 0, BrowserCompatibilityEnum.SVG);
                    stops[i] = value;
                    svgColorStops = appendValue(svgColorStops, value, @",");
                }

                g.ColorStops = stops;

                g.EndingColor = acceptColor2ValueForSVG(true, forPreview);
                g.StartingOffset = acceptColorPosition(numColorPosition1.Value);
                g.EndingOffset = acceptColorPosition(numColorPosition2.Value);

                string svgText = g.GetSVGValue();

                string uri = getPreviewFileName(@"svggradient.svg");
                uri = uri + "&orientation=" + orientation;
                uri = uri + "&start=" + g.StartingColor;
                uri = uri + "&end=" + g.EndingColor;
                if (!string.IsNullOrEmpty(svgColorStops))
                    uri = uri + "&colstops=" + svgColorStops;

                string startPoint = string.Empty;
                string endPoint = string.Empty;

                if (numColorPosition1.Value != 0) {
                    startPoint = acceptColorPosition(numColorPosition1.Value);
                }

                if (numColorPosition2.Value != 100) {
                    endPoint = acceptColorPosition(numColorPosition2.Value);
                }

                if (!string.IsNullOrEmpty(startPoint))
                    uri = uri + "&startpos=" + startPoint;

                if (!string.IsNullOrEmpty(endPoint))
                    uri = uri + "&endpos=" + endPoint;

                uri += ".svg";

                string result = @"file:///" + uri.Replace(@"\", @"/");

                // The file is written only at run time (not in the forms designer) and with
                // infrastructure available. The URL is returned either way.
                if (!DesignMode && Infrastructure != null)
                    SaveTextFile(uri, svgText);
                return result;
            }
        }

        /// <summary>
        /// Keeps only the file-name part of a slash path, then places it in the designer temp
        /// folder. Without infrastructure the bare name is returned.
        /// </summary>
        private string getPreviewFileName(string fileName) {
            if (fileName != null && fileName.Contains(@"/"))
                fileName = Path.GetFileName(fileName.Replace('/', '\\'));
            if (Infrastructure != null) {
                string result = Path.Combine(Infrastructure.DesignerPaths.Temp, fileName);
                return result;
            }
            return fileName;
        }

        /// <summary>
        /// Overwrites any existing file (append is false). The using block closes the writer even
        /// if Write throws.
        /// </summary>
        private static void SaveTextFile(string fileName, string text) {
            using (StreamWriter writer = new StreamWriter(fileName, false)) {
                writer.Write(text);
            }
        }

        /// <summary>
        /// Produces the layered fallback list in this order: the fallback color without
        /// transparency, the same color with transparency only when its text differs, url('...') of
        /// the SVG image, then the Mozilla, Opera, old WebKit, newer WebKit and '-ms-' gradients.
        /// Each non-empty gradient gets ' fixed' for the body style. Empty gradients are still
        /// added, and appendCssValue drops them later.
        /// </summary>
        internal string[] getFallBackValues(bool forPreview) {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();

            string color = getFallBackColorValue(false, forPreview); //pro případnou průhlednost v pozadí
            result.Add(color);

            string colorWithTransparency = getFallBackColorValue(true, forPreview); //pro případnou alpha průhlednost
            if (color != colorWithTransparency)
                result.Add(colorWithTransparency);

            color = "url('" + getSVGImageUrl(forPreview) + "')";
            result.Add(color);

            color = acceptGradient(BrowserCompatibilityEnum.MozillaFirefox, forPreview);
            if (!string.IsNullOrEmpty(color) && styleName == @"body") {
                color += " fixed";
            }

            result.Add(color);

            color = acceptGradient(BrowserCompatibilityEnum.Opera, forPreview);
            if (!string.IsNullOrEmpty(color) && styleName == @"body") {
                color += " fixed";
            }
            result.Add(color);

            color = acceptGradient(BrowserCompatibilityEnum.WebKit, forPreview);
            if (!string.IsNullOrEmpty(color) && styleName == @"body") {
                color += " fixed";
            }
            result.Add(color);

            color = acceptGradient(BrowserCompatibilityEnum.SafariNew, forPreview);
            if (!string.IsNullOrEmpty(color) && styleName == @"body") {
                color += " fixed";
            }
            result.Add(color);

            color = acceptGradient(BrowserCompatibilityEnum.WindowsMetro, forPreview);
            if (!string.IsNullOrEmpty(color) && styleName == @"body") {
                color += " fixed";
            }
            result.Add(color);

            return result.ToArray();
        }




        /// <summary>
        /// Space-separated form of the join below: ('#f00', '50%') gives '#f00 50%', and ('',
        /// '50%') gives '50%'.
        /// </summary>
        private static string appendValue(string originalValue, string value) {
            return appendValue(originalValue, value, @" ");
        }

        /// <summary>
        /// The separator is inserted only when both parts are non-empty, so leading or doubled
        /// separators never appear.
        /// </summary>
        private static string appendValue(string originalValue, string value, string separator) {
            string result = originalValue;
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(value))
                result += separator;
            result += value;
            return result;
        }

        /// <summary>
        /// Appends 'name: value' with '; ' between declarations. An empty value adds nothing, so
        /// missing vendor variants or filters leave no stray declaration.
        /// </summary>
        private static string appendCssValue(string originalValue, string elementName, string value) {
            string result = originalValue;
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(value))
                result += @"; ";
            if (!string.IsNullOrEmpty(value))
                result += elementName + ": " + value;
            return result;
        }

        /// <summary>
        /// Produces the full declaration text: every fallback value, then Value, all under
        /// ElementName, then each of OtherElements with its own value. Example shape:
        /// 'background-image: #f00; background-image: url(...); ...; filter: progid:...'.
        /// </summary>
        public string getAllCss(bool forPreview) {
            string result = string.Empty;

            foreach (string fallback in this.FallBackValues) {
                result = appendCssValue(result, ElementName, fallback);
            }

            result = appendCssValue(result, ElementName, Value);

            foreach (string element in OtherElements) {
                result = appendCssValue(result, element, GetElementValue(element));
            }

            return result;
        }

        /// <summary>
        /// Escape pressed while a child has focus hands selection back to the parent window, unless
        /// the focused child is a ComboBox with its list open, which keeps Escape to close the
        /// list. The key is marked handled, and WM_CHAR, WM_SYSCHAR and WM_IME_CHAR messages
        /// already queued for this window are removed, so no character from that press is processed
        /// later. parentWindow must be set on this path.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m) {
            KeyEventArgs e = new KeyEventArgs(((Keys)(int)m.WParam) | ModifierKeys);
            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN) {
                if (ActiveControl != null) {
                    bool ok1 = true;
                    if (ActiveControl is ComboBox) {
                        ComboBox activeCombo = ActiveControl as ComboBox;
                        if (activeCombo.DroppedDown)
                            ok1 = false;
                    }

                    if (ok1) {
                        e.SuppressKeyPress = true;
                        e.Handled = true;

                        if (e.SuppressKeyPress) {
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }

                        if (e.Handled) {
                            parentWindow.SelectParent();
                            return e.Handled;
                        }
                    }
                }
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Win32 message and key codes used by the key-preview filter and PeekMessage.
        /// </summary>
        const int WM_KEYDOWN = 0x100;
        const int VK_ESCAPE = 0x1B;
        const int WM_KEYUP = 0x101;
        const int WM_CHAR = 0x102;
        const int WM_SYSCHAR = 0x106;
        const int WM_SYSKEYDOWN = 0x104;
        const int WM_SYSKEYUP = 0x105;
        const int WM_IME_CHAR = 0x286;
        /// <summary>
        /// Mirrors the Win32 MSG layout field for field, with the point split into pt_x and pt_y,
        /// so PeekMessage can fill it.
        /// </summary>
        private struct MSG {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        /// <summary>
        /// Drains the queue. PeekMessage with remove flag 1 (PM_REMOVE) takes one matching message
        /// per call, and the loop ends when none in [msgMin, msgMax] is left for this control's
        /// handle. A disposed control is skipped, since its Handle can no longer be used.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax) {
            if (!IsDisposed) {
                MSG msg = new MSG();
                IntPtr hwnd = Handle;
                while (PeekMessage(ref msg, new HandleRef(this, hwnd), msgMin, msgMax, 1)) {
                }
            }
        }

        /// <summary>
        /// user32 PeekMessage; msg is passed in and out by reference so each removed message is
        /// copied into it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PeekMessage(
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
            ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// Key codes for the sixteen hexadecimal digits, 0 to 9 then A to F.
        /// </summary>
        private static Keys[] hexaKeys = new Keys[]{ Keys.D0,
Keys.D1,
Keys.D2,
Keys.D3,
Keys.D4,
Keys.D5,
Keys.D6,
Keys.D7,
Keys.D8,
Keys.D9,
Keys.A,
Keys.B,
Keys.C,
Keys.D,
Keys.E,
Keys.F};

        #region NOT TO IMPLEMENT
        /// <summary>
        /// The getter returns _baseColor's raw text or an empty string. The setter goes through
        /// setBaseColorValue.
        /// </summary>
        public string BaseColorValue {
            get {
                return getBaseColorValue();
            }
            set {
                setBaseColorValue(value);
            }
        }

        /// <summary>
        /// Stores the base color and copies it into the start color only when cbColors1 already has
        /// items and the gradient is still unset: Value is empty, or the start and end colors are
        /// equal with no stops. An edited gradient keeps its start color, and the event lock
        /// prevents a save.
        /// </summary>
        private void setBaseColorValue(string value) {
            lockEvents();
            try {
                _baseColor = new ColorCssValue(value);
                ColorCssValue val = new ColorCssValue(cbColors1.CssValue);
                ColorCssValue val2 = new ColorCssValue(cbColors2.CssValue);
                if (cbColors1.Items.Count > 0 && (string.IsNullOrEmpty(Value) || (val.Equals(val2) && colorStopControls.Count == 0))) {
                    SetColor1(value);
                }

            } finally {
                unlockEvents();
            }
        }

        private void SetColor1(string value) {
            cbColors1.CssValue = value;
        }

        /// <summary>
        /// Invalid text becomes Color.Transparent rather than Color.Empty.
        /// </summary>
        private System.Drawing.Color ParseColor(string value) {
            ColorCssValue val = new ColorCssValue(value);
            if (val.IsInvalid)
                return System.Drawing.Color.Transparent;
            else
                return val.Color;
        }

        private string getBaseColorValue() {
            if (_baseColor == null)
                return string.Empty;
            return _baseColor.RawValue;
        }

        private void RaiseCustomColorsChanged() {
            if (CustomColorsChanged != null)
                CustomColorsChanged(this, EventArgs.Empty);
        }


        /// <summary>
        /// True only when the color appears in dialogColors and is not yet in CustomColors, or
        /// CustomColors is null. c is rebuilt as B*256*256 + G*256 + R (WM_KEYDOWN is 0x100), the
        /// 0x00BBGGRR layout used by ColorDialog.CustomColors. Pure red gives 255 and pure blue
        /// 16711680. Alpha plays no part in the match.
        /// </summary>
        private bool isNewCustomColor(Color value, int[] dialogColors) {
            int c = value.ToArgb();
            c = value.B * WM_KEYDOWN * WM_KEYDOWN + value.G * WM_KEYDOWN + value.R;

            int index = Array.IndexOf(dialogColors, c);
            if (index == -1)
                return false;

            if (CustomColors == null)
                return true;

            int indexCustom = CustomColors.IndexOf(value);
            if (indexCustom == -1) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts alpha to a 0–100 transparency percentage: 255 gives 0, 0 gives 100, and 128
        /// gives 100 - round(50.2) = 50.
        /// </summary>
        private static int getTransparency(Color color) {
            if (color.A == 255)
                return 0;
            else {
                int transparency = 100 - (int)Math.Round(100.0D * color.A / 255.0D);
                return transparency;
            }
        }

        /// <summary>
        /// Converts a transparency percentage to CSS opacity: 25 gives 0.75, 100 gives 0.
        /// </summary>
        private static double getOpacity(int transparency) {
            return (100.0D - transparency) / 100.0D;
        }


        private static double getOpacity(Color c) {
            if (c.A == 255) {
                return 1;
            } else {
                return (255.0D - c.A) / 255.0D;
            }
        }


        /// <summary>
        /// Common reaction to any editor change. The preview panel is invalidated even while events
        /// are locked, so the local drawing always follows the editors. The fallback check, the
        /// save and the external preview run only when unlocked, in that order, so a warning is
        /// raised before the values are saved.
        /// </summary>
        private void colorValueChanged() {
            previewPanel.Invalidate();

            if (eventsLocked())
                return;
            CheckFallBackColor();
            SaveData();

            ShowPreview();
        }
        #endregion

        #region Public properties
        private bool transparentEnabled = false;
        /// <summary>
        /// The setter passes the flag to both combos. Stop controls copy it when they are created.
        /// </summary>
        public bool TransparentEnabled {
            get {
                return transparentEnabled;
            }
            set {
                transparentEnabled = value;
                setTransparentEnabled(value);
            }
        }

        /// <summary>
        /// The fallback list for output, built without preview colors; see getFallBackValues.
        /// </summary>
        public string[] FallBackValues {
            get {
                return getFallBackValues(false);
            }
        }


        private NamedColorList _customColors;
        /// <summary>
        /// Shared custom-color list, handed to both combos when set and to each stop control when
        /// it is created.
        /// </summary>
        public NamedColorList CustomColors {
            get {
                return _customColors;
            }
            set {
                _customColors = value;
                cbColors1.CustomColors = value;
                cbColors2.CustomColors = value;
            }
        }

        public event EventHandler CustomColorsChanged;
        #endregion

        #region Private methods
        /// <summary>
        /// Inverse of getTransparency. 0 gives 255, 100 gives 0, and 50 gives round(127.5) = 128,
        /// since Math.Round rounds halves to even.
        /// </summary>
        private static int getAlpha(int transparency) {
            return (int)Math.Round(255.0D * (100 - transparency) / 100.0D);
        }


        /// <summary>
        /// Derives the transparency from the color's alpha: alpha 128 gives transparency 50 and
        /// opacity 0.50.
        /// </summary>
        private string ColorToRGBAString(Color c) {
            int transparency = getTransparency(c);
            return ColorToRGBAString(c, transparency);
        }

        /// <summary>
        /// Opacity is formatted to two decimals in the current culture, and any comma is replaced
        /// so the CSS always uses a dot. Example: red with transparency 25 gives
        /// 'rgba(255,0,0,0.75)'.
        /// </summary>
        private string ColorToRGBAString(Color c, int transparency) {
            double opacity = getOpacity(transparency);
            string percent = string.Format(@"{0:f2}", opacity);
            percent = percent.Replace(@",", @".");
            string result = string.Format(@"rgba({0},{1},{2},{3})", c.R, c.G, c.B, percent);
            return result;
        }

        /// <summary>
        /// Linear search by exact R, G, B and A. Each item is cast to Color, so every combo item
        /// must be a Color. Returns -1 when nothing matches.
        /// </summary>
        private int GetColorIndex(Color c, ComboBox cbColors) {
            for (int i = 0; i <= cbColors.Items.Count - 1; i++) {
                Color d = (Color)cbColors.Items[i];
                if (d.R == c.R && d.G == c.G && d.B == c.B && d.A == c.A) return i;
            }
            return -1;
        }

        /// <summary>
        /// Lower-case hex for opaque output; alpha is not included.
        /// </summary>
        private string ColorToHexString(Color c) {
            //get hex representation of the color, e.g. 35443F
            string sRes = string.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();

            //if all duplicated chars, apply shortcut notation, e.g. with #44BB00 --> return #4B0 instead of #44BB00
            if ((sRes[0] == sRes[1]) && (sRes[2] == sRes[3]) && (sRes[4] == sRes[5]))
                return "#" + sRes[0] + sRes[2] + sRes[4];
            else
                return "#"+sRes;
        }

        /// <summary>
        /// IE filter format: opaque colors as #rrggbb, others as #aarrggbb with alpha first, e.g.
        /// red at alpha 128 gives '#80ff0000'. Unlike ColorToHexString, there is no three-digit
        /// shortening.
        /// </summary>
        private string ColorToHexStringForIE8(Color c) {
            //get hex representation of the color, e.g. 35443F
            if (c.A != 255) {
                string sRes = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.A, c.R, c.G, c.B).ToLower();
                return "#" + sRes;
            } else {
                string sRes = string.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
                return "#" + sRes;
            }
        }

        /// <summary>
        /// SVG format: translucent colors become rgba() text and opaque ones #rrggbb.
        /// </summary>
        private string ColorToHexStringForSVG(Color c) {
            if (c.A != 255) {
                string sRes = ColorToRGBAString(c);
                return sRes;
            } else {
                //get hex representation of the color, e.g. 35443F
                string sRes = string.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
                return "#" + sRes;
            }
        }

        private void setTransparentEnabled(bool value) {
            cbColors1.TransparentEnabled = value;
            cbColors2.TransparentEnabled = value;
        }

        /// <summary>
        /// Returns the combo's color with the given transparency applied as alpha. A transparent
        /// selection is returned as is when transparency is enabled. An empty color makes this
        /// method write 'black' into the combo while autoEnabled is false; with autoEnabled it
        /// stays Color.Empty. Transparency 30 gives alpha round(178.5) = 178.
        /// </summary>
        private Color getColorValue(IColorSelector cbColors, int transparency) {
            bool withAlpha = false;

            if (transparentEnabled && cbColors.ColorValue == Color.Transparent)
                return Color.Transparent;
            else {
                if (cbColors.ColorValue == Color.Empty) {
                    if (!autoEnabled) {
                        cbColors.CssValue = "black";
                    } else
                        return Color.Empty;
                }

                if (transparency == 0)
                    return cbColors.ColorValue;
                else {
                    int alpha = getAlpha(transparency);
                    return Color.FromArgb(alpha, cbColors.ColorValue);
                }
            }
        }

        /// <summary>
        /// These wrappers pair the start editors (cbColors1, numTransparency1) or the end editors
        /// (cbColors2, numTransparency2) with one output format: CSS, IE hex or SVG.
        /// </summary>
        private string acceptColor1Value(bool withTransparency, bool forPreview) {
            return acceptColorValue(cbColors1, numTransparency1, withTransparency, forPreview);
        }

        private string acceptColor2Value(bool withTransparency, bool forPreview) {
            return acceptColorValue(cbColors2, numTransparency2, withTransparency, forPreview);
        }

        private string acceptColor1ValueForIE8(bool withTransparency, bool forPreview) {
            return acceptColorValueForIE8(cbColors1, numTransparency1, withTransparency, forPreview);
        }

        private string acceptColor2ValueForIE8(bool withTransparency, bool forPreview) {
            return acceptColorValueForIE8(cbColors2, numTransparency2, withTransparency, forPreview);
        }

        private string acceptColor1ValueForSVG(bool withTransparency, bool forPreview) {
            return acceptColorValueForSVG(cbColors1, numTransparency1, withTransparency, forPreview);
        }

        private string acceptColor2ValueForSVG(bool withTransparency, bool forPreview) {
            return acceptColorValueForSVG(cbColors2, numTransparency2, withTransparency, forPreview);
        }

        /// <summary>
        /// CSS text comes from the combo itself through GetCssValue, which receives both flags.
        /// </summary>
        private string acceptColorValue(IColorSelector cbColors, NumericUpDown numTransparency, bool withTransparency, bool forPreview) {
            return cbColors.GetCssValue(withTransparency, forPreview);
        }

        /// <summary>
        /// A derived color outside preview is returned as the combo's CSS text. Otherwise the
        /// transparency box value (0 without transparency) becomes alpha on the plain or preview
        /// color, written in IE #aarrggbb or #rrggbb form.
        /// </summary>
        private string acceptColorValueForIE8(IColorSelector cbColors, NumericUpDown numTransparency, bool withTransparency, bool forPreview) {
            if (cbColors.SelectedIsDerived && !forPreview) {
                return cbColors.GetCssValue(withTransparency, forPreview);
            }
            int transparency = (int)numTransparency.Value;
            if (!withTransparency)
                transparency = 0;
            Color result = cbColors.ColorValue;
            if (forPreview)
                result = cbColors.ColorForPreview;
            result = addTransparency(result, transparency);

            return colorToIE8String(result);
        }

        /// <summary>
        /// Transparency 0 returns the color untouched, keeping any alpha it already had. Any other
        /// value replaces alpha with getAlpha(transparency).
        /// </summary>
        private Color addTransparency(Color color, int transparency) {
            if (transparency == 0)
                return color;

            int alpha = getAlpha(transparency);
            return Color.FromArgb(alpha, color);
        }

        /// <summary>
        /// Same as the IE variant, without the derived-value shortcut, and with SVG formatting.
        /// </summary>
        private string acceptColorValueForSVG(IColorSelector cbColors, NumericUpDown numTransparency, bool withTransparency, bool forPreview) {
            int transparency = (int)numTransparency.Value;
            if (!withTransparency)
                transparency = 0;
            Color result = cbColors.ColorValue;
            if (forPreview)
                result = cbColors.ColorForPreview;
            result = addTransparency(result, transparency);

            return colorToSVGString(result);
        }


        /// <summary>
        /// Empty gives '', the named Color.Transparent gives 'transparent', translucent colors give
        /// rgba(), and opaque ones give short or long hex. Color's == also compares whether a color
        /// is a known named color, so an ARGB color with alpha 0 does not equal Color.Transparent
        /// and becomes 'rgba(r,g,b,0.00)'.
        /// </summary>
        private string colorToString(Color color) {
            if (color == Color.Empty)
                return string.Empty;
            else if (color == Color.Transparent)
                return "transparent";
            else if (color.A != 255)
                return ColorToRGBAString(color);
            else
                return ColorToHexString(color);
        }

        /// <summary>
        /// Derived values are written as their raw text, so the reference stays in the CSS. Literal
        /// values are formatted for the target.
        /// </summary>
        private string colorToString(ColorCssValue color, BrowserCompatibilityEnum compatibility) {
            if (color.IsDerivedValue) {
                return color.RawValue;
            } else
                return colorToString(color.Color, compatibility);
        }

        /// <summary>
        /// Only the IE filter target gets IE hex; all other targets use the CSS form.
        /// </summary>
        private string colorToString(Color color, BrowserCompatibilityEnum compatibility) {
            if (compatibility == BrowserCompatibilityEnum.IE5To7) {
                return colorToIE8String(color);
            }

            return colorToString(color);
        }

        /// <summary>
        /// Transparent maps to '#00000000', which is fully transparent black in #aarrggbb.
        /// </summary>
        private string colorToIE8String(Color color) {
            if (color == Color.Empty)
                return string.Empty;
            else if (color == Color.Transparent)
                return "#00000000";
            else
                return ColorToHexStringForIE8(color);
        }

        /// <summary>
        /// Same mapping for SVG, where translucent colors end up as rgba().
        /// </summary>
        private string colorToSVGString(Color color) {
            if (color == Color.Empty)
                return string.Empty;
            else if (color == Color.Transparent)
                return "#00000000";
            else
                return ColorToHexStringForSVG(color);
        }


        /// <summary>
        /// Start color for the local preview. With no selection it first selects Transparent (when
        /// allowed) or the first item, which changes the UI during painting. When transparency is
        /// enabled, alpha is rounded to whole percents through getTransparency and getAlpha: alpha
        /// 100 gives transparency 61, then alpha round(99.45) = 99.
        /// </summary>
        private Color getColor1() {
            if (cbColors1.SelectedItem == null) {
                if (TransparentEnabled) {
                    if (cbColors1.Items.Count > 0)
                        cbColors1.SelectedItem = Color.Transparent;
                } else {
                    if (cbColors1.Items.Count > 0)
                        cbColors1.SelectedIndex = 0;
                }
            }
            Color color1 = cbColors1.ColorForPreview;
            if (TransparentEnabled) {
                if (color1 == Color.Transparent)
                    return color1;
                int transparency = getTransparency(color1);
                int alpha = getAlpha(transparency);
                Color color2 = Color.FromArgb(alpha, color1);
                return color2;
            } else
                return color1;
        }

        /// <summary>
        /// Same as getColor1, for the end color combo.
        /// </summary>
        private Color getColor2() {
            if (cbColors2.SelectedItem == null) {
                if (TransparentEnabled) {
                    if (cbColors2.Items.Count > 0)
                        cbColors2.SelectedItem = Color.Transparent;
                } else {
                    if (cbColors2.Items.Count > 0)
                        cbColors2.SelectedIndex = 0;
                }
            }
            Color color1 = cbColors2.ColorForPreview;
            if (TransparentEnabled) {
                if (color1 == Color.Transparent)
                    return color1;
                int transparency = getTransparency(color1);
                int alpha = getAlpha(transparency);
                Color color2 = Color.FromArgb(alpha, color1);
                return color2;
            } else
                return color1;
        }

        /// <summary>
        /// The angle box is updated only for a custom angle; named orientations leave its last
        /// value.
        /// </summary>
        private void showOrientation(BackgroundElement.GradientOrientation orientation) {
            cbOrientation.SelectedIndex = getComboOrientationIndex(orientation);
            if (orientation.AngleType == BackgroundElement.GradientOrientationEnum.CustomAngle) {
                numAngle.Value = (decimal)orientation.AngleValue;
            }
        }

        /// <summary>
        /// Indexes match cbOrientation's items. 0 'to down' is North, 1 'to up' South, 2 'to right'
        /// East, 3 'to left' West, 4 'to down left' SouthWest, 5 'to down right' SouthEast, 6 'to
        /// up left' NorthWest, 7 'to up right' NorthEast, and 8 custom angle. Unlisted types also
        /// map to 8.
        /// </summary>
        private int getComboOrientationIndex(BackgroundElement.GradientOrientation orientation) {
            switch (orientation.AngleType) {
                case BackgroundElement.GradientOrientationEnum.North:
                    return 0;
                case BackgroundElement.GradientOrientationEnum.South:
                    return 1;
                case BackgroundElement.GradientOrientationEnum.East:
                    return 2;
                case BackgroundElement.GradientOrientationEnum.West:
                    return 3;
                case BackgroundElement.GradientOrientationEnum.SouthWest:
                    return 4;
                case BackgroundElement.GradientOrientationEnum.SouthEast:
                    return 5;
                case BackgroundElement.GradientOrientationEnum.NorthWest:
                    return 6;
                case BackgroundElement.GradientOrientationEnum.NorthEast:
                    return 7;
                case BackgroundElement.GradientOrientationEnum.CustomAngle:
                    return 8;
            }

            return 8;
        }

        /// <summary>
        /// Inverse mapping. No selection (-1) or any other index falls to North, and only index 8
        /// reads numAngle.
        /// </summary>
        private BackgroundElement.GradientOrientation getOrientation() {
            BackgroundElement.GradientOrientation orientation = new BackgroundElement.GradientOrientation();
            switch (cbOrientation.SelectedIndex) {
                case 0:
                default:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.North;
                    break;
                case 1:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.South;
                    break;
                case 2:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.East;
                    break;
                case 3:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.West;
                    break;
                case 4:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.SouthWest;
                    break;
                case 5:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.SouthEast;
                    break;
                case 6:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.NorthWest;
                    break;
                case 7:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.NorthEast;
                    break;
                case 8:
                    orientation.AngleType = BackgroundElement.GradientOrientationEnum.CustomAngle;
                    orientation.AngleValue = (double)numAngle.Value;
                    break;
            }
            return orientation;
        }

        /// <summary>
        /// Draws the local preview in a box inset 15 px from the sides and 20 px from top and
        /// bottom. An end position below the start is treated as equal to it. The guide points mark
        /// where the start and end positions fall on the gradient line, and the arrow is drawn
        /// between them. Any exception ends the paint without a message.
        /// </summary>
        private void previewPanel_Paint(object sender, PaintEventArgs e) {
            if (this.DesignMode)
                return;

            try {
                Color color1 = getColor1();
                Color color2 = getColor2();

                e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;


                double position1 = (double)numColorPosition1.Value;
                double position2 = (double)numColorPosition2.Value;

                if (position2 < position1)
                    position2 = position1;

                BackgroundElement.GradientOrientation orientation = getOrientation();

                Rectangle r = new Rectangle(15, 20, previewPanel.ClientSize.Width - 30, previewPanel.ClientSize.Height - 40);

                Point startPoint = getStartingPoint(orientation, r);
                Point endPoint = getEndingPoint(orientation, r);

                // A custom angle whose corner projection fails yields Point.Empty, i.e. (0,0).
                // That point cannot lie inside the inset box, so nothing is drawn in that case.
                if (startPoint == Point.Empty || endPoint == Point.Empty) {
                    return;
                }

                Point guidePoint = startPoint;
                Point guidePoint2 = endPoint;

                if (position1 != 0 || position2 != 0) {
                    Line line = new Line(startPoint, endPoint);

                    double len = Line.getDistance(startPoint, endPoint);

                    // Example: line length 200 and start position 20 give len1 = 40. Of the two
                    // points 40 px from the start, the one nearer the end is taken, or, for a
                    // negative position, the one nearer the end's mirror image, which places the
                    // guide before the start.
                    if (position1 != 0) {
                        double len1 = Math.Abs(len * position1 / 100);

                        PointF[] pt1 = line.getPointsOnLine(startPoint, len1);
                        PointF pt2 = endPoint;
                        if (position1 < 0)
                            pt2 = Line.getOppositePoint(startPoint, endPoint);
                        PointF nearest = Line.getNearestPoint(pt2, pt1);
                        guidePoint = new Point((int)Math.Round(nearest.X),
                            (int)Math.Round(nearest.Y));
                    }

                    // End position 80 gives len2 = 200 * 20 / 100 = 40 back from the end toward
                    // the start. A position of 100 gives 0, so the guide stays on the end point.
                    if (position2 != 0) {
                        double len2 = Math.Abs(len * (100 - position2) / 100);

                        PointF[] pt3 = line.getPointsOnLine(endPoint, len2);
                        PointF pt4 = startPoint;
                        if (position2 < 0)
                            pt4 = Line.getOppositePoint(endPoint, startPoint);
                        PointF nearest2 = Line.getNearestPoint(pt4, pt3);
                        guidePoint2 = new Point((int)Math.Round(nearest2.X),
                            (int)Math.Round(nearest2.Y));
                    }
                }


                int transparency1 = getTransparency(color1);
                int transparency2 = getTransparency(color2);


                // The checkerboard goes down first only when some color is translucent, so that
                // transparency shows through the gradient.
                if (transparency1 > 0 || transparency2 > 0 || getHasTransparency(colorStopControls)) {
                    fillTransparentBackground(e.Graphics, r);
                }

                if (startPoint != endPoint && !startPoint.IsEmpty) {
                    // With no stops and default positions the guide points equal the line ends, so
                    // a plain two-color brush is enough. Otherwise a ColorBlend carries the
                    // positions and stops over the full start-to-end line.
                    if (colorStopControls.Count == 0 && position1 == 0 && position2 == 100)
                        drawGradient(e.Graphics, color1, color2, orientation, r, startPoint, endPoint, (PointF)guidePoint, (PointF)guidePoint2, true, true);
                    else {
                        System.Drawing.Drawing2D.ColorBlend colors = getInterpolationColors(color1, color2, position1, position2);
                        drawGradient(e.Graphics, color1, color2, orientation, r, startPoint, endPoint, (PointF)startPoint, (PointF)endPoint, false, true, colors);
                    }
                }

                e.Graphics.DrawRectangle(Pens.Gray, r);
                drawArrow(e.Graphics, color1, color2, guidePoint, guidePoint2, r);

            } catch (Exception) {

            }

        }

        private System.Drawing.Drawing2D.ColorBlend getInterpolationColors(Color color1, Color color2, double position1, double position2) {
            int count = colorStopControls.Count + 2;
            if (position1 > 0d)
                count++;
            if (position2 < 100d)
                count++;
            System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend(count);
            blend.Colors[0] = color1;
            blend.Positions[0] = 0;
            int colorIndex = 1;
            if (position1 > 0d) {
                blend.Colors[1] = color1;
                blend.Positions[1] = (float)position1 / 100;
                colorIndex += 1;
            }
            if (position2 < 100d) {
                blend.Colors[count - 2] = color2;
                blend.Positions[count - 2] = (float)position2 / 100;
            }
            blend.Colors[count - 1] = color2;
            if (position2 > 100d)
                blend.Positions[count - 1] = (float)position2 / 100;
            else
                blend.Positions[count - 1] = 1;
            for (int i = 0; i < colorStopControls.Count; i++) {
                ColorStopControl colorStopCtrl = (ColorStopControl)colorStopControls[i];
                blend.Colors[i + colorIndex] = colorStopCtrl.ColorForPreview.Color;
                blend.Positions[i + colorIndex] = colorStopCtrl.Position / 100f;
            }
            return blend;
        }

        /// <summary>
        /// Any stop with alpha below 255, or the named Transparent color, counts as transparent.
        /// </summary>
        private bool getHasTransparency(List<ColorStopControl> colorStopControls) {
            foreach (ColorStopControl item in colorStopControls) {
                if (item.ColorValue.Color.A < 255 || item.ColorValue.Color == Color.Transparent)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Point at position percent along pt1→pt2: 0 gives pt1, 100 gives pt2, and (0,0)-(100,0)
        /// at 30 gives (30,0). Equal points return pt2 before a Line is built, since Line throws on
        /// them.
        /// </summary>
        private PointF getStopPoint(PointF pt1, PointF pt2, float position) {
            if (pt1 == pt2)
                return pt2;
            if (position == 0)
                return pt1;
            if (position == 100)
                return pt2;
            float len = Line.getDistance(pt1, pt2);
            float len1 = (float)len * position / 100f;
            Line line = new Line(pt1, pt2);
            PointF[] pt11 = line.getPointsOnLine(new PointF(pt1.X, pt1.Y), len1);
            PointF nearest = Line.getNearestPoint(new PointF(pt2.X, pt2.Y), pt11);
            return nearest;
        }

        private void drawGradient(Graphics graphics, Color color1, Color color2, BackgroundElement.GradientOrientation orientation, Rectangle rect, Point pt1, Point pt2, PointF ptA, PointF ptB, bool drawStart, bool drawEnd) {
            drawGradient(graphics, color1, color2, orientation, rect, pt1, pt2, ptA, ptB, drawStart, drawEnd, null);
        }

        /// <summary>
        /// Fills rect with the gradient from ptA to ptB. A LinearGradientBrush tiles its colors
        /// beyond its two points, so when ptA or ptB differ from the line ends pt1/pt2, the areas
        /// before ptA and after ptB are taken from getStartingRegion/getEndingRegion and filled
        /// solid. Such an area is cut out of the gradient when its color is translucent or it is
        /// not drawn, so a translucent solid fill does not stack on gradient paint. The caller's
        /// clip is restored at the end.
        /// </summary>
        private void drawGradient(Graphics graphics, Color color1, Color color2, BackgroundElement.GradientOrientation orientation, Rectangle rect, Point pt1, Point pt2, PointF ptA, PointF ptB, bool drawStart, bool drawEnd, System.Drawing.Drawing2D.ColorBlend interpolationColors) {
            Region origRegion = graphics.Clip;

            using (Region reg = new Region(rect)) {
                PointF[] startPoints = null;
                PointF[] endPoints = null;

                startPoints = null;
                // Regions need a real segment, since equal ptA and ptB would make Line throw.
                if (pt1 != ptA && ptA != ptB) {
                    float increment = 0;
                    startPoints = getStartingRegion(ptA, ptB, orientation, rect, increment);
                    if (startPoints != null && (getTransparency(color1) > 0 || !drawStart)) {
                        using (GraphicsPath path = new GraphicsPath()) {
                            path.AddLines(startPoints);
                            path.CloseFigure();
                            reg.Exclude(path);
                        }
                    }
                }
                if (pt2 != ptB && ptA != ptB) {
                    float increment = 0;
                    endPoints = getEndingRegion(ptA, ptB, orientation, rect, increment);
                    if (endPoints != null && (getTransparency(color2) > 0 || !drawEnd)) {
                        using (GraphicsPath path = new GraphicsPath()) {
                            path.AddLines(endPoints);
                            path.CloseFigure();
                            reg.Exclude(path);
                        }
                    }
                }

                using (Region reg2 = new Region(rect)) {
                    graphics.Clip = reg2;
                    if (ptA != ptB) {
                        using (LinearGradientBrush gradient1 = new LinearGradientBrush(ptA, ptB, color1, color2)) {
                            if (interpolationColors != null)
                                gradient1.InterpolationColors = interpolationColors;
                            graphics.FillRegion(gradient1, reg);
                        }
                    }

                    if (startPoints != null & drawStart) {
                        using (SolidBrush brush = new SolidBrush(color1)) {
                            graphics.FillPolygon(brush, startPoints);
                        }
                    }
                }
                if (endPoints != null & drawEnd) {
                    using (SolidBrush brush = new SolidBrush(color2)) {
                        graphics.FillPolygon(brush, endPoints);
                    }
                }

                graphics.Clip = origRegion;
            }

        }

        /// <summary>
        /// Chooses contrast for the direction arrow. Dark opaque colors (brightness below 0.3,
        /// transparency below 50) give a white line, and light or very transparent ones give black.
        /// When both kinds occur, or a light one meets a guide outside the slightly enlarged box, a
        /// 3 px white halo is drawn under the line, the start circle and the head. Example: two
        /// dark opaque colors give no halo and a white pen.
        /// </summary>
        private void drawArrow(Graphics graphics, Color color1, Color color2, PointF pt1, PointF pt2, Rectangle rect) {
            float brightness1 = color1.GetBrightness();
            float brightness2 = color2.GetBrightness();
            int transparency1 = getTransparency(color1);
            int transparency2 = getTransparency(color2);

            bool paintExteriorArrow = (brightness1 > 0.3) || (brightness2 > 0.3) || transparency1 > 50 || transparency2 > 50;
            bool paintInteriorArrow = (brightness1 < 0.3) && transparency1 < 50 || (brightness2 < 0.3) && transparency2 < 50;

            RectangleF arrowRect = new RectangleF(rect.Location, rect.Size);
            arrowRect.Inflate(1, 1);
            bool painExternalArrow = !arrowRect.Contains(pt1) || !arrowRect.Contains(pt2);
            RectangleF arrowEllipse = new RectangleF(pt1.X - 3, pt1.Y - 3, 6, 6);
            PointF[] arrowPts = getArrowPoints(pt1, pt2);
            bool withStroke = paintExteriorArrow && paintInteriorArrow || paintExteriorArrow && painExternalArrow;
            Pen arrowPen = Pens.Black;
            if (!paintExteriorArrow && paintInteriorArrow && !withStroke)
                arrowPen = Pens.White;
            if (withStroke) {
                using (Pen pen2 = new Pen(Color.White, 3)) {
                    graphics.DrawLine(pen2, pt1, pt2);
                    graphics.DrawEllipse(pen2, arrowEllipse);
                }
            }
            if (withStroke) {
                using (Pen pen = new Pen(Color.White, 3)) {
                    graphics.DrawPolygon(pen, arrowPts);
                }
            }
            graphics.DrawLine(arrowPen, pt1, pt2);
            graphics.FillEllipse(Brushes.White, arrowEllipse);
            graphics.DrawEllipse(Pens.Black, arrowEllipse);
            graphics.FillPolygon(Brushes.Red, arrowPts);
            graphics.DrawPolygon(arrowPen, arrowPts);
        }

        /// <summary>
        /// Triangle with its tip at pt2 and a base 6 px back toward pt1, spread 3 px each way along
        /// the normal. pt1 and pt2 must differ, since Line throws on equal points.
        /// </summary>
        private PointF[] getArrowPoints(PointF pt1, PointF pt2) {
            PointF[] points = new PointF[3];
            points[0] = new PointF(pt2.X, pt2.Y);
            Line linethruPts = new Line(pt1, pt2);
            PointF[] intpts = linethruPts.getPointsOnLine(pt2, 6);
            PointF ptOtherEnd = Line.getNearestPoint(pt1, intpts);
            Line normal = linethruPts.getNormalLine(ptOtherEnd);
            PointF[] intpts2 = normal.getPointsOnLine(ptOtherEnd, 3);
            points[1] = intpts2[0];
            points[2] = intpts2[1];
            return points;
        }

        /// <summary>
        /// 10 px checkerboard clipped to rect. Each row alternates light and dark squares, and the
        /// brushes swap per row so the columns alternate as well.
        /// </summary>
        private void fillTransparentBackground(Graphics graphics, Rectangle rect) {
            int size = 10;

            Brush topLeftBrush = SystemBrushes.ControlLight;
            Brush bottomRightBrush = SystemBrushes.ControlDark;
            Region origRegion = graphics.Clip;
            using (Region reg = new Region(rect)) {
                graphics.Clip = reg;
                for (int i = rect.Top; i < rect.Bottom; i += size) {
                    for (int j = rect.Left; j < rect.Right; j += 2 * size) {
                        Rectangle squareTopLeft = new Rectangle(j, i, size, size);
                        graphics.FillRectangle(topLeftBrush, squareTopLeft);
                        Rectangle squareBottomRight = new Rectangle(j + size, i, size, size);
                        graphics.FillRectangle(bottomRightBrush, squareBottomRight);
                    }
                    Brush b = topLeftBrush;
                    topLeftBrush = bottomRightBrush;
                    bottomRightBrush = b;
                }
            }
            graphics.Clip = origRegion;
        }

        /// <summary>
        /// Named orientations use fixed edge or corner points, e.g. North starts at the top middle
        /// and SouthEast at the top-left corner. A custom angle is reduced by getBaseAngle. Quarter
        /// turns map to edge midpoints (0 bottom, 90 left, 180 top, 270 right). Any other angle
        /// projects the far corner from getReferralCorner onto the line through the center at that
        /// angle, so the whole box lies between the start and end perpendiculars.
        /// </summary>
        private Point getStartingPoint(BackgroundElement.GradientOrientation orientation, Rectangle rect) {
            switch (orientation.AngleType) {
                case BackgroundElement.GradientOrientationEnum.North:
                    return new Point(rect.X + rect.Width / 2, rect.Top);
                case BackgroundElement.GradientOrientationEnum.SouthEast:
                    return new Point(rect.X, rect.Top);
                case BackgroundElement.GradientOrientationEnum.South:
                    return new Point(rect.X + rect.Width / 2, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.NorthEast:
                    return new Point(rect.X, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.West:
                    return new Point(rect.Right, rect.Top + rect.Height / 2);
                case BackgroundElement.GradientOrientationEnum.East:
                    return new Point(rect.X, rect.Top + rect.Height / 2);
                case BackgroundElement.GradientOrientationEnum.SouthWest:
                    return new Point(rect.Right, rect.Top);
                case BackgroundElement.GradientOrientationEnum.NorthWest:
                    return new Point(rect.Right, rect.Bottom);
            }

            double angle = getBaseAngle(orientation.AngleValue);
            var center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            // The angle here lies in (-360, 360), so both signs of each quarter turn are tested;
            // 360 has already become 0.
            if (angle % 90 == 0) {
                if (angle == 0) // down
                    return new Point(rect.X + rect.Width / 2, rect.Bottom);
                else if (angle == 90 || angle == -270) // west
                    return new Point(rect.Left, rect.Top + rect.Height / 2);
                else if (angle == 180 || angle == -180) // up
                    return new Point(rect.X + rect.Width / 2, rect.Top);
                else if (angle == 270 || angle == -90) // east
                    return new Point(rect.Right, rect.Top + rect.Height / 2);

                return new Point(rect.X + rect.Width / 2, rect.Top);                 // up
            } else {
                AngleSetting angleSetting = new AngleSetting();
                Point opposite = getReferralCorner(rect, angle, true, angleSetting);
                PointF nearest = getNearestPointOnLine(center, angle, opposite, angleSetting);
                if (nearest != PointF.Empty)
                    return new Point((int)Math.Round(nearest.X), (int)Math.Round(nearest.Y));
                else
                    return Point.Empty;
            }
        }

        /// <summary>
        /// Mirror of getStartingPoint. Quarter turns are resolved at angle + 180, so 0 ends at the
        /// top middle. Other angles project the near corner (oppositeSide false) onto the same line
        /// through the center.
        /// </summary>
        private Point getEndingPoint(BackgroundElement.GradientOrientation orientation, Rectangle rect) {
            switch (orientation.AngleType) {
                case BackgroundElement.GradientOrientationEnum.North:
                    return new Point(rect.X + rect.Width / 2, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.SouthEast:
                    return new Point(rect.Right, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.South:
                    return new Point(rect.X + rect.Width / 2, rect.Top);
                case BackgroundElement.GradientOrientationEnum.NorthEast:
                    return new Point(rect.Right, rect.Top);
                case BackgroundElement.GradientOrientationEnum.West:
                    return new Point(rect.Left, rect.Top + rect.Height / 2);
                case BackgroundElement.GradientOrientationEnum.East:
                    return new Point(rect.Right, rect.Top + rect.Height / 2);
                case BackgroundElement.GradientOrientationEnum.SouthWest:
                    return new Point(rect.Left, rect.Bottom);
                case BackgroundElement.GradientOrientationEnum.NorthWest:
                    return new Point(rect.Left, rect.Top);
            }

            double angle = getBaseAngle(orientation.AngleValue + 180);
            if (angle % 90 == 0) {
                if (angle == 0) // down
                    return new Point(rect.X + rect.Width / 2, rect.Bottom);
                else if (angle == 90 || angle == -270) // west
                    return new Point(rect.Left, rect.Top + rect.Height / 2);
                else if (angle == 180 || angle == -180) // up
                    return new Point(rect.X + rect.Width / 2, rect.Top);
                else if (angle == 270 || angle == -90) // east
                    return new Point(rect.Right, rect.Top + rect.Height / 2);

                return new Point(rect.X + rect.Width / 2, rect.Top);                 // up
            } else {
                double len = Math.Sqrt(rect.Width * rect.Width + rect.Height * rect.Height) / 2;
                Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

                angle = getBaseAngle(orientation.AngleValue);
                AngleSetting angleSetting = new AngleSetting();
                Point opposite = getReferralCorner(rect, angle, false, angleSetting);
                PointF nearest = getNearestPointOnLine(center, angle, opposite, angleSetting);
                if (nearest != PointF.Empty)
                    return new Point((int)Math.Round(nearest.X), (int)Math.Round(nearest.Y));
                else
                    return Point.Empty;
            }
        }

        /// <summary>
        /// Polygon for the part of rect before the start guide pt1, filled solid with the start
        /// color. Straight orientations give a band from the starting edge to pt1's x or y.
        /// Diagonal ones give a triangle of the starting corner and the two points where the normal
        /// through pt1 meets that corner's edges; a normal parallel to an edge falls back to a
        /// straight band. increment shifts the cut and drawGradient passes 0. CustomAngle and
        /// unknown values land in the South case.
        /// </summary>
        private PointF[] getStartingRegion(PointF pt1, PointF pt2, BackgroundElement.GradientOrientationEnum angleType, Rectangle rect, float increment) {
            switch (angleType) {
                case BackgroundElement.GradientOrientationEnum.North: {
                        PointF topLeft = new PointF(rect.X, rect.Y);
                        PointF topRight = new PointF(rect.Right, rect.Y);
                        PointF bottomRight = new PointF(rect.Right, pt1.Y + increment);
                        PointF bottomLeft = new PointF(rect.X, pt1.Y + increment);
                        return new PointF[] { topLeft, topRight, bottomRight, bottomLeft };
                    }
                case BackgroundElement.GradientOrientationEnum.SouthEast: {
                        PointF topLeft = new PointF(rect.Left, rect.Top);
                        BackgroundGradientControl.Line topLine1 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Left, rect.Bottom));
                        Line normalPt1 = new BackgroundGradientControl.Line(pt1, pt2).getNormalLine(pt1);
                        if (topLine1.isParallel(normalPt1))
                            return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.East, rect, increment);
                        PointF bottomLeft1 = topLine1.getIntersection(normalPt1);
                        bottomLeft1.Y += increment * 2;
                        BackgroundGradientControl.Line topLine2 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Right, rect.Top));
                        if (topLine2.isParallel(normalPt1))
                            return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.North, rect, increment);
                        PointF topRight2 = topLine2.getIntersection(normalPt1);
                        topRight2.X += increment * 2;
                        return new PointF[] { topLeft, bottomLeft1, topRight2 };
                    }
                default:
                case BackgroundElement.GradientOrientationEnum.South: {
                        PointF topLeft = new PointF(rect.X, rect.Bottom);
                        PointF topRight = new PointF(rect.Right, rect.Bottom);
                        PointF bottomRight = new PointF(rect.Right, pt1.Y - increment);
                        PointF bottomLeft = new PointF(rect.X, pt1.Y - increment);
                        return new PointF[] { topLeft, topRight, bottomRight, bottomLeft };
                    }
                case BackgroundElement.GradientOrientationEnum.NorthEast: {
                        PointF topLeft = new PointF(rect.Left, rect.Bottom);
                        BackgroundGradientControl.Line topLine1 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Left, rect.Top));
                        Line normalPt1 = new BackgroundGradientControl.Line(pt1, pt2).getNormalLine(pt1);
                        if (topLine1.isParallel(normalPt1))
                            return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.East, rect, increment);
                        PointF bottomLeft1 = topLine1.getIntersection(normalPt1);
                        bottomLeft1.Y -= increment * 2;
                        BackgroundGradientControl.Line topLine2 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Right, rect.Bottom));
                        if (topLine2.isParallel(normalPt1))
                            return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.South, rect, increment);
                        PointF topRight2 = topLine2.getIntersection(normalPt1);
                        topRight2.X += increment * 2;
                        return new PointF[] { topLeft, bottomLeft1, topRight2 };
                    }
                case BackgroundElement.GradientOrientationEnum.West: {
                        PointF topLeft = new PointF(rect.Right, rect.Bottom);
                        PointF topRight = new PointF(rect.Right, rect.Y);
                        PointF bottomRight = new PointF(pt1.X - increment, rect.Y);
                        PointF bottomLeft = new PointF(pt1.X - increment, rect.Bottom);
                        return new PointF[] { topLeft, topRight, bottomRight, bottomLeft };
                    }
                case BackgroundElement.GradientOrientationEnum.East: {
                        PointF topLeft = new PointF(rect.Left, rect.Bottom);
                        PointF topRight = new PointF(rect.Left, rect.Y);
                        PointF bottomRight = new PointF(pt1.X + increment, rect.Y);
                        PointF bottomLeft = new PointF(pt1.X + increment, rect.Bottom);
                        return new PointF[] { topLeft, topRight, bottomRight, bottomLeft };
                    }
                case BackgroundElement.GradientOrientationEnum.SouthWest: {
                        PointF topLeft = new PointF(rect.Right, rect.Top);
                        BackgroundGradientControl.Line topLine1 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Right, rect.Bottom));
                        Line normalPt1 = new BackgroundGradientControl.Line(pt1, pt2).getNormalLine(pt1);
                        if (topLine1.isParallel(normalPt1))
                            return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.West, rect, increment);
                        PointF bottomLeft = topLine1.getIntersection(normalPt1);
                        bottomLeft.Y += increment * 2;
                        BackgroundGradientControl.Line topLine2 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Left, rect.Top));
                        if (topLine2.isParallel(normalPt1))
                            return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.North, rect, increment);
                        PointF topRight = topLine2.getIntersection(normalPt1);
                        topRight.X -= increment * 2;
                        return new PointF[] { topLeft, bottomLeft, topRight };
                    }
                case BackgroundElement.GradientOrientationEnum.NorthWest: {
                        PointF topLeft = new PointF(rect.Right, rect.Bottom);
                        BackgroundGradientControl.Line topLine1 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Right, rect.Top));
                        Line normalPt1 = new BackgroundGradientControl.Line(pt1, pt2).getNormalLine(pt1);
                        if (topLine1.isParallel(normalPt1))
                            return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.West, rect, increment);
                        PointF bottomLeft = topLine1.getIntersection(normalPt1);
                        bottomLeft.Y -= increment * 2;
                        BackgroundGradientControl.Line topLine2 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Left, rect.Bottom));
                        if (topLine2.isParallel(normalPt1))
                            return getStartingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.South, rect, increment);
                        PointF topRight = topLine2.getIntersection(normalPt1);
                        topRight.X -= increment * 2;
                        return new PointF[] { topLeft, bottomLeft, topRight };
                    }
            }
        }

        /// <summary>
        /// Same construction for the area beyond the end guide pt2, built from the ending edge or
        /// corner. For example South, which starts at the bottom, yields the band from the top edge
        /// down to pt2.Y. Diagonal offsets use increment * 1.4, and unknown values land in the
        /// North case.
        /// </summary>
        private PointF[] getEndingRegion(PointF pt1, PointF pt2, BackgroundElement.GradientOrientationEnum angleType, Rectangle rect, float increment) {
            switch (angleType) {
                case BackgroundElement.GradientOrientationEnum.South: {
                        PointF topLeft = new PointF(rect.X, rect.Y);
                        PointF topRight = new PointF(rect.Right, rect.Y);
                        PointF bottomRight = new PointF(rect.Right, pt2.Y + increment);
                        PointF bottomLeft = new PointF(rect.X, pt2.Y + increment);
                        return new PointF[] { topLeft, topRight, bottomRight, bottomLeft };
                    }
                case BackgroundElement.GradientOrientationEnum.NorthWest: {
                        PointF topLeft = new PointF(rect.Left, rect.Top);
                        BackgroundGradientControl.Line topLine1 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Left, rect.Bottom));
                        Line normalPt2 = new BackgroundGradientControl.Line(pt1, pt2).getNormalLine(pt2);
                        if (topLine1.isParallel(normalPt2))
                            return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.West, rect, increment);
                        PointF bottomLeft1 = topLine1.getIntersection(normalPt2);
                        bottomLeft1.Y += increment * 1.4f;
                        BackgroundGradientControl.Line topLine2 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Right, rect.Top));
                        if (topLine2.isParallel(normalPt2))
                            return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.South, rect, increment);
                        PointF topRight2 = topLine2.getIntersection(normalPt2);
                        topRight2.X += increment * 1.4f;
                        return new PointF[] { topLeft, bottomLeft1, topRight2 };
                    }
                default:
                case BackgroundElement.GradientOrientationEnum.North: {
                        PointF topLeft = new PointF(rect.X, rect.Bottom);
                        PointF topRight = new PointF(rect.Right, rect.Bottom);
                        PointF bottomRight = new PointF(rect.Right, pt2.Y - increment);
                        PointF bottomLeft = new PointF(rect.X, pt2.Y - increment);
                        return new PointF[] { topLeft, topRight, bottomRight, bottomLeft };
                    }
                case BackgroundElement.GradientOrientationEnum.SouthWest: {
                        PointF topLeft = new PointF(rect.Left, rect.Bottom);
                        BackgroundGradientControl.Line topLine1 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Left, rect.Top));
                        Line normalPt2 = new BackgroundGradientControl.Line(pt1, pt2).getNormalLine(pt2);
                        if (topLine1.isParallel(normalPt2))
                            return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.West, rect, increment);
                        PointF bottomLeft1 = topLine1.getIntersection(normalPt2);
                        bottomLeft1.Y -= increment * 1.4f;
                        BackgroundGradientControl.Line topLine2 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Right, rect.Bottom));
                        if (topLine2.isParallel(normalPt2))
                            return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.North, rect, increment);
                        PointF topRight2 = topLine2.getIntersection(normalPt2);
                        topRight2.X += increment * 1.4f;
                        return new PointF[] { topLeft, bottomLeft1, topRight2 };
                    }
                case BackgroundElement.GradientOrientationEnum.East: {
                        PointF topLeft = new PointF(rect.Right, rect.Bottom);
                        PointF topRight = new PointF(rect.Right, rect.Y);
                        PointF bottomRight = new PointF(pt2.X - increment, rect.Y);
                        PointF bottomLeft = new PointF(pt2.X - increment, rect.Bottom);
                        return new PointF[] { topLeft, topRight, bottomRight, bottomLeft };
                    }
                case BackgroundElement.GradientOrientationEnum.West: {
                        PointF topLeft = new PointF(rect.Left, rect.Bottom);
                        PointF topRight = new PointF(rect.Left, rect.Y);
                        PointF bottomRight = new PointF(pt2.X + increment, rect.Y);
                        PointF bottomLeft = new PointF(pt2.X + increment, rect.Bottom);
                        return new PointF[] { topLeft, topRight, bottomRight, bottomLeft };
                    }
                case BackgroundElement.GradientOrientationEnum.NorthEast: {
                        PointF topLeft = new PointF(rect.Right, rect.Top);
                        BackgroundGradientControl.Line topLine1 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Right, rect.Bottom));
                        BackgroundGradientControl.Line normalPt2 = new BackgroundGradientControl.Line(pt1, pt2).getNormalLine(pt2);
                        if (topLine1.isParallel(normalPt2))
                            return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.East, rect, increment);
                        PointF bottomLeft = topLine1.getIntersection(normalPt2);
                        bottomLeft.Y += increment * 1.4f;
                        BackgroundGradientControl.Line topLine2 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Left, rect.Top));
                        if (topLine2.isParallel(normalPt2))
                            return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.South, rect, increment);
                        PointF topRight = topLine2.getIntersection(normalPt2);
                        topRight.X -= increment * 1.4f;
                        return new PointF[] { topLeft, bottomLeft, topRight };
                    }
                case BackgroundElement.GradientOrientationEnum.SouthEast: {
                        PointF topLeft = new PointF(rect.Right, rect.Bottom);
                        BackgroundGradientControl. Line topLine1 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Right, rect.Top));
                        BackgroundGradientControl. Line normalPt2 = new BackgroundGradientControl.Line(pt1, pt2).getNormalLine(pt2);
                        if (topLine1.isParallel(normalPt2))
                            return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.East, rect, increment);
                        PointF bottomLeft = topLine1.getIntersection(normalPt2);
                        bottomLeft.Y -= increment * 1.4f;
                        BackgroundGradientControl.Line topLine2 = new BackgroundGradientControl.Line(topLeft, new PointF(rect.Left, rect.Bottom));
                        if (topLine2.isParallel(normalPt2))
                            return getEndingRegion(pt1, pt2, BackgroundElement.GradientOrientationEnum.North, rect, increment);
                        PointF topRight = topLine2.getIntersection(normalPt2);
                        topRight.X -= increment * 1.4f;
                        return new PointF[] { topLeft, bottomLeft, topRight };
                    }
            }
        }

        /// <summary>
        /// Named orientations go straight to the enum overload. For a custom angle, quarter turns
        /// reuse the straight bands via getDirectionByAngle. Other angles reuse the diagonal
        /// triangle whose start corner is the far corner from getReferralCorner: top-left maps to
        /// SouthEast, top-right to SouthWest, bottom-left to NorthEast, and bottom-right to
        /// NorthWest.
        /// </summary>
        private PointF[] getStartingRegion(PointF pt1, PointF pt2, BackgroundElement.GradientOrientation orientation, Rectangle rect, float increment) {
            Line topLine1, topLine2;
            Line topRight1;
            BackgroundGradientControl.Line normalPt1 = new BackgroundGradientControl.Line(pt1, pt2);
            Line normalStart = normalPt1.getNormalLine(pt1);
            if (orientation.AngleType != BackgroundElement.GradientOrientationEnum.CustomAngle)
                return getStartingRegion(pt1, pt2, orientation.AngleType, rect, increment);

            double angle = getBaseAngle(orientation.AngleValue);
            var center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            if (angle % 90 == 0) {
                var dir = getDirectionByAngle(angle);
                return getStartingRegion(pt1, pt2, dir, rect, increment);
            } else {
                AngleSetting angleSetting = new AngleSetting();
                Point opposite = getReferralCorner(rect, angle, true, angleSetting);
                Point topLeft = new Point(rect.Left, rect.Top), topRight = new Point(rect.Right, rect.Top), bottomLeft = new Point(rect.Left, rect.Bottom), bottomRight = new Point(rect.Right, rect.Bottom);
                BackgroundElement.GradientOrientationEnum dir = BackgroundElement.GradientOrientationEnum.SouthEast;
                if (opposite.Equals(topLeft)) {
                    dir = BackgroundElement.GradientOrientationEnum.SouthEast;
                } else if (opposite.Equals(topRight))
                    dir = BackgroundElement.GradientOrientationEnum.SouthWest;
                else if (opposite.Equals(bottomLeft))
                    dir = BackgroundElement.GradientOrientationEnum.NorthEast;
                else
                    dir = BackgroundElement.GradientOrientationEnum.NorthWest;
                return getStartingRegion(pt1, pt2, dir, rect, increment);

            }
        }

        /// <summary>
        /// The same far-corner mapping selects the diagonal orientation, and that orientation's
        /// ending triangle then lies at the opposite corner.
        /// </summary>
        private PointF[] getEndingRegion(PointF pt1, PointF pt2, BackgroundElement.GradientOrientation orientation, Rectangle rect, float increment) {
            Line topLine1, topLine2;
            Line topRight1;
            BackgroundGradientControl.Line normalPt1 = new BackgroundGradientControl.Line(pt1, pt2);
            Line normalStart = normalPt1.getNormalLine(pt1);
            if (orientation.AngleType != BackgroundElement.GradientOrientationEnum.CustomAngle)
                return getEndingRegion(pt1, pt2, orientation.AngleType, rect, increment);

            double angle = getBaseAngle(orientation.AngleValue);
            var center = new PointF(rect.X + rect.Width / 2.0F, rect.Y + rect.Height / 2.0F);
            if (angle % 90 == 0) {
                var dir = getDirectionByAngle(angle);
                return getEndingRegion(pt1, pt2, dir, rect, increment);
            } else {
                AngleSetting angleSetting = new AngleSetting();
                Point opposite = getReferralCorner(rect, angle, true, angleSetting);
                Point topLeft = new Point(rect.Left, rect.Top), topRight = new Point(rect.Right, rect.Top), bottomLeft = new Point(rect.Left, rect.Bottom), bottomRight = new Point(rect.Right, rect.Bottom);
                BackgroundElement.GradientOrientationEnum dir = BackgroundElement.GradientOrientationEnum.SouthEast;
                if (opposite.Equals(topLeft)) {
                    dir = BackgroundElement.GradientOrientationEnum.SouthEast;
                } else if (opposite.Equals(topRight))
                    dir = BackgroundElement.GradientOrientationEnum.SouthWest;
                else if (opposite.Equals(bottomLeft))
                    dir = BackgroundElement.GradientOrientationEnum.NorthEast;
                else
                    dir = BackgroundElement.GradientOrientationEnum.NorthWest;
                return getEndingRegion(pt1, pt2, dir, rect, increment);
            }
        }

        /// <summary>
        /// Maps quarter-turn custom angles to the named orientation with the same start edge. 0
        /// gives South (start at bottom), 90/-270 East (start at left), 180/-180 North (top) and
        /// 270/-90 West (right). Any other angle also gives South.
        /// </summary>
        private static BackgroundElement.GradientOrientationEnum getDirectionByAngle(double angle) {
            double angle1 = getBaseAngle(angle);
            BackgroundElement.GradientOrientationEnum dir = BackgroundElement.GradientOrientationEnum.South;
            if (angle1 == 0) { // up
                dir = BackgroundElement.GradientOrientationEnum.South;
            } else if (angle1 == 90 || angle1 == -270) // east
            {
                dir = BackgroundElement.GradientOrientationEnum.East;
            } else if (angle1 == 180 || angle1 == -180) // down
            {
                dir = BackgroundElement.GradientOrientationEnum.North;
            } else if (angle1 == 270 || angle1 == -90) // west
            {
                dir = BackgroundElement.GradientOrientationEnum.West;
            } else {
                dir = BackgroundElement.GradientOrientationEnum.South;
            }
            return dir;
        }

        /// <summary>
        /// Foot of the perpendicular from point onto the line through linePoint at lineAngle. The
        /// angle is negated for counter-clockwise settings and, with 0 at the top, shifted by -90
        /// degrees into screen coordinates where y grows downward. 45 becomes a -45 degree line of
        /// slope -1, rising to the right. Returns PointF.Empty when the lines are treated as
        /// parallel.
        /// </summary>
        private PointF getNearestPointOnLine(Point linePoint, double lineAngle, Point point, AngleSetting angleSetting) {
            double angle = lineAngle;
            if (angleSetting != null && !angleSetting.ClockWise) angle = -lineAngle;
            if ((angleSetting == null) || angleSetting.FromTop) {
                angle = -90 + angle;
            }
            Line linethruPts = new BackgroundGradientControl.Line(linePoint, angle);
            Line normal = linethruPts.getNormalLine(point);
            PointF intersection = linethruPts.getIntersection(normal);
            return intersection;
        }

        /// <summary>
        /// Picks the corner used to place the ends of the gradient line. After the same angle
        /// conversion as getNearestPointOnLine, the quadrant selects a corner, and oppositeSide
        /// takes its diagonal opposite. Example: 45 becomes -45, quadrant 4, giving bottom-left as
        /// the opposite-side (start) corner and top-right as the other. 135 becomes 45, quadrant 1,
        /// giving top-left and bottom-right.
        /// </summary>
        private static Point getReferralCorner(Rectangle rect, double angle, bool oppositeSide, AngleSetting angleSetting) {
            double angle1 = angle;
            if (angleSetting != null && !angleSetting.ClockWise) angle1 = -angle;
            if ((angleSetting == null) || angleSetting.FromTop) {
                angle1 = -90 + angle1;
            }
            int quadrant = getQuadrant(angle1);
            if (quadrant == 1) {
                if (!oppositeSide)
                    return new Point(rect.Right, rect.Bottom);
                else
                    return new Point(rect.Left, rect.Top);
            } else if (quadrant == 2) {
                {
                    if (!oppositeSide)
                        return new Point(rect.Left, rect.Bottom);
                    else
                        return new Point(rect.Right, rect.Top);
                }

            } else if (quadrant == 3) {
                {
                    if (!oppositeSide)
                        return new Point(rect.Left, rect.Top);
                    else
                        return new Point(rect.Right, rect.Bottom);
                }
            } else {
                {
                    if (!oppositeSide)
                        return new Point(rect.Right, rect.Top);
                    else
                        return new Point(rect.Left, rect.Bottom);
                }
            }
        }

        /// <summary>
        /// Quadrant of an angle in degrees: [0,90] is 1, (90,180] is 2, (180,270] is 3 and
        /// (270,360) is 4. Negative angles count the other way round: -45 gives 4, -135 gives 3,
        /// -225 gives 2, and below -270 gives 1.
        /// </summary>
        private static int getQuadrant(double angle) {
            double angle1 = getBaseAngle(angle);
            if (angle1 >= 0 && angle1 <= 90)
                return 1;
            else if (angle1 > 90 && angle1 <= 180)
                return 2;
            else if (angle1 > 180 && angle1 <= 270)
                return 3;
            else if (angle1 > 270 && angle1 < 360)
                return 4;
            else if (angle1 < 0 && angle1 >= -90)
                return 4;
            else if (angle1 < -90 && angle1 >= -180)
                return 3;
            else if (angle1 < -180 && angle1 >= -270)
                return 2;
            else
                return 1;
        }

        /// <summary>
        /// Only angles of at least 360 in size are reduced, and the sign is kept: 450 gives 90,
        /// -450 gives -90 and 360 gives 0, while -90 or 300 stay as they are.
        /// </summary>
        private static double getBaseAngle(double angle) {
            double baseAngle = angle;
            if (baseAngle >= 360 || baseAngle <= -360) baseAngle = baseAngle % 360;
            return baseAngle;
        }

        /// <summary>
        /// A straight line kept both in general form a*x + b*y + c = 0 and, when not vertical, as y
        /// = k*x + q. A vertical line has k = +infinity, a = 1, b = 0 and c = -x. Example: points
        /// (0,0) and (10,20) give k = 2, q = 0, a = -2, b = 1, c = 0.
        /// </summary>
        private class Line {
            private double a;
            private double b;
            private double c;
            private double d;
            private double k;
            private double q;

            /// <summary>
            /// Two equal points do not define a line and throw ArgumentException.
            /// </summary>
            public Line(Point point1, Point point2) {
                if (point1 == point2)
                    throw new ArgumentException("Line not specified, points are equal");
                if (point2.X - point1.X == 0) {
                    k = double.PositiveInfinity;
                    a = 1;
                    b = 0;
                    c = -point1.X;
                } else {
                    k = (double)(point2.Y - point1.Y) / (double)(point2.X - point1.X);
                    q = point2.Y - k * point2.X;
                    a = -k;
                    b = 1;
                    c = -q;
                }
                fillDefaultPoints();
            }

            /// <summary>
            /// PointF variant of the same construction.
            /// </summary>
            public Line(PointF point1, PointF point2) {
                if (point1 == point2)
                    throw new ArgumentException("Line not specified, points are equal");
                if (point2.X - point1.X == 0) {
                    k = double.PositiveInfinity;
                    a = 1;
                    b = 0;
                    c = -point1.X;
                } else {
                    k = (double)(point2.Y - point1.Y) / (double)(point2.X - point1.X);
                    q = point2.Y - k * point2.X;
                    a = -k;
                    b = 1;
                    c = -q;
                }
                fillDefaultPoints();
            }

            /// <summary>
            /// Line through point at an angle in degrees, converted to radians for Math.Tan.
            /// Multiples of 180 are horizontal (k stays 0, q = y) and other multiples of 90 are
            /// vertical, so the infinite tangent is never computed.
            /// </summary>
            public Line(Point point, double angle) {
                if (angle % 90 == 0) {
                    if (angle % 180 == 0) // horizontal line
                    {
                        a = 0;
                        b = 1;
                        c = -point.Y;
                        q = point.Y;
                    } else // vertical line
                    {
                        k = double.PositiveInfinity;
                        a = 1;
                        b = 0;
                        c = -point.X;
                    }
                } else {
                    k = (double)(Math.Tan(angle * 2 * Math.PI / 360));
                    q = point.Y - k * point.X;
                    a = -k;
                    b = 1;
                    c = -q;
                }
                fillDefaultPoints();
            }

            /// <summary>
            /// Line through point with normal vector (a, b), giving c = -a*x - b*y. b = 0 means a
            /// vertical line.
            /// </summary>
            public Line(Point point, double a, double b) {
                this.a = a;
                this.b = b;
                c = -a * point.X - b * point.Y;
                if (b != 0) {
                    k = -a / b;
                    q = -c / b;
                } else
                    k = double.PositiveInfinity;
                fillDefaultPoints();
            }

            /// <summary>
            /// PointF variant of the normal-vector construction.
            /// </summary>
            public Line(PointF point, double a, double b) {
                this.a = a;
                this.b = b;
                c = -a * point.X - b * point.Y;
                if (b != 0) {
                    k = -a / b;
                    q = -c / b;
                } else
                    k = double.PositiveInfinity;
                fillDefaultPoints();
            }

            public double getY(double x) {
                if (!IsVertical)
                    return k * x + q;
                else
                    return double.PositiveInfinity;
            }

            /// <summary>
            /// Eleven sample points at x, or y for a vertical line, from -100 to 100.
            /// </summary>
            private void fillDefaultPoints() {
                SamplePoints = new PointF[11];
                if (!IsVertical) {
                    float[] variableDist = { -100, -50, -20, -10, 0, 10, 20, 30, 40, 50, 100 };
                    for (int i = 0; i < variableDist.Length; i++)
                        SamplePoints[i] = new PointF(variableDist[i], (float)getY(variableDist[i]));
                } else {
                    float[] variableDist = { -100, -50, -20, -10, 0, 10, 20, 30, 40, 50, 100 };
                    for (int i = 0; i < variableDist.Length; i++)
                        SamplePoints[i] = new PointF((float)(-C / A), variableDist[i]);
                }
            }

            public double A {
                get {
                    return getA();
                }
            }
            public double B {
                get {
                    return getB();
                }
            }
            public double C {
                get {
                    return getC();
                }
            }
            public double K {
                get {
                    return getK();
                }
            }
            public double Q {
                get {
                    return getQ();
                }
            }
            public PointF[] SamplePoints {
                get;
                private set;
            }
            public PointF P10 {
                get;
                private set;
            }
            public PointF P20 {
                get;
                private set;
            }
            public PointF P50 {
                get;
                private set;
            }
            public PointF P100 {
                get;
                private set;
            }

            private double getA() {
                return a;
            }

            private double getB() {
                return b;
            }

            private double getC() {
                return c;
            }

            private double getK() {
                return k;
            }

            private double getQ() {
                return q;
            }

            /// <summary>
            /// A point is on the line when a*x + b*y + c is within 0.0001 of zero, which absorbs
            /// float rounding.
            /// </summary>
            public bool IsOnLine(PointF point) {
                double res = a * point.X + b * point.Y + c;
                return res == 0 || Math.Abs(res) < 0.0001;
            }



            /// <summary>
            /// The two points at the given distance from fromPoint along the line, one in each
            /// direction. fromPoint must lie on the line, or ArgumentException is thrown. Example:
            /// k = 2 and distance sqrt(5) give an x offset of 1 and a y offset of 2; a vertical
            /// line moves only y. Callers pick one of the pair with getNearestPoint.
            /// </summary>
            public PointF[] getPointsOnLine(PointF fromPoint, double distance) {
                if (!IsOnLine(fromPoint))
                    throw new ArgumentException("point is not on the line");

                PointF pointPositive;
                PointF pointNegative;
                if (!double.IsInfinity(k)) {
                    float x = (float)(distance / Math.Sqrt(1 + k * k));
                    float y = (float)(k * x);
                    pointPositive = new PointF(fromPoint.X + x, fromPoint.Y + y);
                    pointNegative = new PointF(fromPoint.X - x, fromPoint.Y - y);
                } else {
                    pointPositive = new PointF(fromPoint.X, fromPoint.Y + (float)distance);
                    pointNegative = new PointF(fromPoint.X, fromPoint.Y - (float)distance);
                }

                return new PointF[] { pointPositive, pointNegative };
            }

            /// <summary>
            /// Null or empty input returns PointF.Empty. On equal distances the earlier point is
            /// kept.
            /// </summary>
            public static PointF getNearestPoint(PointF toPoint, PointF[] fromPoints) {
                if (fromPoints == null || fromPoints.Length == 0) return PointF.Empty;
                PointF nearest = fromPoints[0];
                float dist = float.MaxValue;
                foreach (PointF pt in fromPoints) {
                    float dist0 = getDistance(toPoint, pt);
                    if (dist0 < dist) {
                        dist = dist0;
                        nearest = pt;
                    }
                }
                return nearest;
            }

            public static float getDistance(PointF p1, PointF p2) {
                return (float)Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
            }

            public static float getDistance(Point p1, Point p2) {
                return (float)Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
            }

            /// <summary>
            /// Gets normal line to the current line which crosses the input point
            /// </summary>
            /// <param name="inPoint">Input point to calculate normal line</param>
            /// <returns>Normal of Line2d.</returns>
            public BackgroundGradientControl.Line getNormalLine(PointF inPoint) {
                // The new line's normal vector (-b, a) is this line's direction, which makes the
                // result perpendicular to this line.
                return new Line(inPoint, -b, a);
            }

            private const double EPSILON = 0.00001;

            internal static bool isZero(double number) {
                return Math.Abs(number) < EPSILON;
            }

            /// <summary>
            /// Checks whether this line is proportional with other(or maybe is the same)
            /// </summary>
            /// <param name="line">Other line.</param>
            /// <returns>True, if lines are proportional</returns>
            internal bool isParallel(BackgroundGradientControl.Line line) {
                // Tests whether the (a, b) coefficients are proportional: either the pairs are
                // equal, or a ratio taken from a (else b, else c) maps line's a and b onto this
                // line's. Example: (-2, 1) and (4, -2) give ratio -0.5 and return true. c is not
                // compared, so coinciding lines also count.
                if (isZero(a - line.a) &&
                    isZero(b - line.b)) {
                    return true;
                } else {
                    double coeff;
                    if (!isZero(a) && !isZero(line.a)) coeff = a / line.a;
                    else if (!isZero(b) && !isZero(line.b)) coeff = b / line.b;
                    else if (!isZero(c) && !isZero(line.c)) {
                        coeff = c / line.c;
                    } else {
                        if (isZero(a) && isZero(b) && isZero(c)) {
                            return isZero(line.a) && isZero(line.b) && isZero(line.c);
                        }
                        return false;
                    }

                    double testA = coeff * line.A;
                    if (!isZero(a - testA))
                        return false;

                    double testB = coeff * line.B;
                    if (!isZero(b - testB))
                        return false;
                }

                return true;
            }

            /// <summary>
            /// Two sloped lines meet at x = (q2 - q1) / (k1 - k2), with y from this line. Callers
            /// treat PointF.Empty as no intersection.
            /// </summary>
            public PointF getIntersection(Line line) {
                if (isParallel(line)) return PointF.Empty;
                if (!IsVertical && !line.IsVertical) {
                    if (k - line.k != 0) {
                        double x = (line.q - q) / (k - line.k);
                        double y = k * x + q;
                        return new PointF((float)x, (float)y);
                    }
                    return PointF.Empty;
                } else {
                    // With one vertical line, that line fixes x (-C/A), and y comes from the other
                    // line's slope form.
                    if (IsVertical) {
                        double xv = -C / A;
                        double yv = (line.k * xv + line.q);
                        return new PointF((float)xv, (float)yv);
                    } else {
                        double xv2 = -line.C / line.A;
                        double yv2 = (k * xv2 + q);
                        return new PointF((float)xv2, (float)yv2);
                    }
                }
            }

            private bool IsVertical {
                get {
                    return double.IsInfinity(k);
                }
            }

            /// <summary>
            /// Reflects point through center: center (10,10) and point (15,12) give (5,8).
            /// </summary>
            public static PointF getOppositePoint(PointF center, PointF point) {
                float xi = point.X - center.X, yi = point.Y - center.Y;
                return new PointF(center.X - xi, center.Y - yi);
            }
        }

        /// <summary>
        /// Angle convention for getReferralCorner and getNearestPointOnLine. Every instance created
        /// here keeps the defaults: 0 at the top, counted clockwise.
        /// </summary>
        private class AngleSetting {
            public bool FromTop = true; // angle 0 starts on top if true, on bottom if false
            public bool ClockWise = true;
        }

        /// <summary>
        /// Index 8 is the custom angle. numAngle is shown and the combo narrowed to end 2 px before
        /// it; otherwise the combo spans the preview panel width. Focus moves to numAngle only for
        /// user changes, not while a load holds the event lock.
        /// </summary>
        private void cbOrientation_SelectedIndexChanged(object sender, EventArgs e) {
            numAngle.Visible = cbOrientation.SelectedIndex == 8;
            if (cbOrientation.SelectedIndex == 8) {
                cbOrientation.Width = numAngle.Left - cbOrientation.Left - 2;
            } else {
                cbOrientation.Width = previewPanel.Width;

            }
            colorValueChanged();
            if (!eventsLocked() && numAngle.Visible && numAngle.CanFocus)
                numAngle.Focus();
        }

        private void numAngle_ValueChanged(object sender, EventArgs e) {
            colorValueChanged();
        }

        /// <summary>
        /// The designer attaches this handler to both numColorPosition1 and numColorPosition2. The
        /// sender is passed on, and colorStopControl_PositionChanged uses it to decide which
        /// neighbour bounds to update.
        /// </summary>
        private void numColorPosition1_ValueChanged(object sender, EventArgs e) {
            colorValueChanged();
            colorStopControl_PositionChanged(sender, EventArgs.Empty);
        }
        #endregion

        private void cbFallBackColor_SelectedIndexChanged(object sender, EventArgs e) {
            colorValueChanged();
        }

        /// <summary>
        /// Raises a warning (no exception) when the preview fallback color comes out as
        /// 'transparent' while at least one end color is not transparent.
        /// </summary>
        public void CheckFallBackColor() {
            string fallBackColor = getFallBackColorValue(true, true);
            ColorCssValue value1 = new ColorCssValue(cbColors1.CssValueForPreview);
            ColorCssValue value2 = new ColorCssValue(cbColors2.CssValueForPreview);
            if (fallBackColor == "transparent" && (value1.Color != Color.Transparent || value2.Color != Color.Transparent))
                RaiseWarning(WarningPanelStyle.Normal, getText("Warning.FallbackColorIsTransparent"));
        }

        /// <summary>
        /// Raised only when something has subscribed to OnWarning.
        /// </summary>
        private void RaiseWarning(WarningPanelStyle warningStyle, string message) {
            if (OnWarning != null) {
                OnWarning(this, new WarningEventArgs(warningStyle, message));
            }
        }

        public event EventHandler<WarningEventArgs> OnWarning;

        private void btnAddColorStop_Click(object sender, EventArgs e) {
            addColorStopControl(null);
        }

        /// <summary>
        /// Inserts a stop halfway between its neighbours in both position and color. A null after
        /// means between the start and the first stop, or the end when there are no stops;
        /// otherwise it goes between after and the stop following it. Example: start 0, end 100 and
        /// no stops give 50; a stop after one at 25, with the next at 50, gets round(37.5) = 38.
        /// </summary>
        private void addColorStopControl(ColorStopControl after) {
            int minPosition = (int)numColorPosition1.Value;
            int index = 0;
            Color color1 = getColor1();
            if (after != null) {
                minPosition = after.Position;
                color1 = after.ColorValue.Color;
            }
            Color color2 = getColor2();
            int maxPosition = (int)numColorPosition2.Value;
            // next control
            ColorStopControl next = null;
            if (after == null) {
                next = getFirstColorStopControl();
            } else {
                next = getNextColorStopControl(after);
                index = colorStopControls.IndexOf(after) + 1;
            }

            if (next != null) {
                maxPosition = next.Position;
                color2 = next.ColorValue.Color;
            }


            // color should be half way between the bounding colors
            Color halfColor = getMiddleColor(color1, color2);
            int middlePosition = getMiddlePosition(minPosition, maxPosition);

            // The helper appends to the list. Moving the control to index keeps colorStopControls
            // in position order, which the CSS output and the preview blend read in sequence.
            ColorStopControl added = addColorStopControl(halfColor, middlePosition, minPosition, maxPosition);
            colorStopControls.Remove(added);
            colorStopControls.Insert(index, added);

            // Narrows the neighbours' bounds to the new position before the layout and the change
            // notification.
            colorStopControl_PositionChanged(added, EventArgs.Empty);

            placeColorStopControls();
            added.Focus();
            this.colorValueChanged();
        }

        private ColorStopControl addColorStopControl(Color color, int position, int minPos, int maxPos) {
            ColorStopControl colorStopCtrl = createColorStopControl();
            colorStopCtrl.ColorValue = new ColorCssValue(color);
            colorStopCtrl.Position = position;
            colorStopControls.Add(colorStopCtrl);
            return colorStopCtrl;
        }

        /// <summary>
        /// Creates a stop editor inside pnlGradientBase, aligned with panelColor1, that shares this
        /// control's infrastructure, transparency setting and color lists. This control becomes its
        /// parent window, so its saves and previews come back through SaveCssValue/ShowPreview
        /// here. The control is not added to colorStopControls; callers do that.
        /// </summary>
        private ColorStopControl createColorStopControl() {
            ColorStopControl colorStopCtrl = new ColorStopControl();
            colorStopCtrl.Parent = this.pnlGradientBase;
            colorStopCtrl.Left = panelColor1.Left;

            colorStopCtrl.ParentWindow = this;
            colorStopCtrl.Infrastructure = this.infrastructure;
            colorStopCtrl.TransparentEnabled = TransparentEnabled;
            colorStopCtrl.CustomColors = this.CustomColors;
            colorStopCtrl.PredefinedColors = this.PredefinedColors;

            colorStopCtrl.CustomColorsChanged += new EventHandler(colorStopControl_CustomColorsChanged);
            colorStopCtrl.OnClose += new EventHandler(colorStopControl_OnClose);
            colorStopCtrl.AddColorStop += new EventHandler(colorStopControl_AddColorStop);
            colorStopCtrl.ValueChanged += new EventHandler(colorStopControl_ValueChanged);
            colorStopCtrl.PositionChanged += new EventHandler(colorStopControl_PositionChanged);
            colorStopCtrl.CaptionsVisible = false;

            colorStopCtrl.BeforeControlShow();
            return colorStopCtrl;

        }

        /// <summary>
        /// Keeps positions ordered by chaining bounds: the previous item's maximum and the next
        /// item's minimum become the moved position. At the ends of the chain the start and end
        /// boxes act as neighbours, but a box never bounds itself. Example: with stops at 30 and
        /// 60, moving the first to 40 sets numColorPosition1.Maximum = 40 and the second stop's
        /// MinPosition = 40. Unknown senders are ignored.
        /// </summary>
        private void colorStopControl_PositionChanged(object sender, EventArgs e) {
            int position = 0;
            ColorStopControl prev = null;
            ColorStopControl next = null;
            if (sender == numColorPosition1) {
                position = (int)numColorPosition1.Value;
                next = getFirstColorStopControl();
            } else if (sender == numColorPosition2) {
                position = (int)numColorPosition2.Value;
                prev = getLastColorStopControl();
            } else if (sender is ColorStopControl) {
                ColorStopControl colorStopControl = sender as ColorStopControl;
                position = colorStopControl.Position;
                prev = getPrevColorStopControl(colorStopControl);
                next = getNextColorStopControl(colorStopControl);
            } else
                return;

            if (prev != null) {
                prev.MaxPosition = position;
            } else
                if (!(sender == numColorPosition1))
                    numColorPosition1.Maximum = position;

            if (next != null)
                next.MinPosition = position;
            else
                if (!(sender == numColorPosition2))
                    numColorPosition2.Minimum = position;

        }

        /// <summary>
        /// After the user confirms, the stop is removed and its neighbours are re-linked to each
        /// other. prev and next are looked up before removal, because the lookup needs the control
        /// in the list. Example: with stops at 30, 50 and 70, removing 50 gives the 30 stop a
        /// maximum of 70 and the 70 stop a minimum of 30.
        /// </summary>
        private void colorStopControl_OnClose(object sender, EventArgs e) {
            string cpt = getText("captionQueryRemoveColorStop");
            string msg = getText("queryRemoveColorStop");
            if (StandardHTMLDialog.Show(cpt, msg,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation) == DialogResult.Yes) {

                ColorStopControl control = sender as ColorStopControl;
                ColorStopControl prev = getPrevColorStopControl(control);
                ColorStopControl next = getNextColorStopControl(control);
                this.pnlGradientBase.Controls.Remove(control);
                colorStopControls.Remove(control);
                int maxPosition = (int)numColorPosition2.Value;
                if (next != null)
                    maxPosition = next.Position;

                if (prev != null) {
                    prev.MaxPosition = maxPosition;
                } else
                    numColorPosition1.Maximum = maxPosition;

                int minPosition = (int)numColorPosition1.Value;
                if (prev != null) {
                    minPosition = prev.Position;
                }

                if (next != null)
                    next.MinPosition = minPosition;
                else
                    numColorPosition2.Minimum = minPosition;

                placeColorStopControls();
                colorValueChanged();
            }
        }

        /// <summary>
        /// Vertical layout: stops stack under panelColor1 with 2 px gaps, then comes panelColor2 (3
        /// px up into the last gap), then the fallback and repeat rows 4–6 px below it.
        /// </summary>
        private void placeColorStopControls() {
            int nextTop = panelColor1.Top + panelColor1.Height + 2;
            for (int i = 0; i < colorStopControls.Count; i++) {
                ColorStopControl colorStopCtrl = (ColorStopControl)colorStopControls[i];
                colorStopCtrl.Top = nextTop;
                nextTop += colorStopCtrl.Height + 2;
            }
            this.panelColor2.Top = nextTop - 3;
            nextTop += panelColor2.Height;
            this.cbFallBackColor.Top = nextTop + 4;
            this.lblFallBackColor.Top = nextTop + 6;
            this.lblRepeat.Top = nextTop + 6;
            this.cbRepeat.Top = this.cbFallBackColor.Top;
        }

        private void colorStopControl_ValueChanged(object sender, EventArgs e) {
            colorValueChanged();
        }

        private void colorStopControl_AddColorStop(object sender, EventArgs e) {
            addColorStopControl(sender as ColorStopControl);
        }

        private void colorStopControl_CustomColorsChanged(object sender, EventArgs e) {
            RaiseCustomColorsChanged();
        }

        /// <summary>
        /// Midpoint color. Alpha is the rounded average of both alphas, kept in transparency1, and
        /// hue, saturation and brightness are averaged separately in HSB. Example: hues 0 and 240
        /// give 120.
        /// </summary>
        private Color getMiddleColor(Color color1, Color color2) {
            int transparency1 = getAvg((int)color1.A, (int)color2.A);

            HSBColor hsb1 = new HSBColor(color1);
            HSBColor hsb2 = new HSBColor(color2);
            double b1 = hsb1.Brightness;
            double b2 = hsb2.Brightness;
            double hue1 = hsb1.Hue;
            double hue2 = hsb2.Hue;
            double s1 = hsb1.Saturation;
            double s2 = hsb2.Saturation;

            HSBColor middle = new HSBColor(Color.Empty);
            middle.Hue = getAvg(hue1, hue2);
            middle.Saturation = getAvg(s1, s2);
            middle.Brightness = getAvg(b1, b2);
            double brightness = middle.RGB.GetBrightness();
            double hue = middle.RGB.GetHue();
            double s = middle.RGB.GetSaturation();
            Color halfColor = Color.FromArgb(transparency1, middle.RGB);
            return halfColor;
        }

        private int getMiddlePosition(int pos1, int pos2) {
            return getAvg(pos1, pos2);
        }

        /// <summary>
        /// Halves round to even: (25, 50) gives 38 and (1, 2) gives 2.
        /// </summary>
        private int getAvg(int value1, int value2) {
            return (int)Math.Round((value1 + value2) / 2.0);
        }

        private float getAvg(float value1, float value2) {
            return (value1 + value2) / 2.0f;
        }

        private double getAvg(double value1, double value2) {
            return (value1 + value2) / 2.0;
        }

        private ColorStopControl getFirstColorStopControl() {
            if (colorStopControls.Count > 0)
                return colorStopControls[0] as ColorStopControl;
            return null;
        }

        private ColorStopControl getLastColorStopControl() {
            if (colorStopControls.Count > 0)
                return colorStopControls[colorStopControls.Count - 1] as ColorStopControl;
            return null;
        }

        /// <summary>
        /// A null after returns the first stop. The last stop, or a control not in the list, gives
        /// null.
        /// </summary>
        private ColorStopControl getNextColorStopControl(ColorStopControl after) {
            for (int i = 0; i < colorStopControls.Count; i++) {
                if (colorStopControls[i] == after) {
                    if (i < colorStopControls.Count - 1)
                        return colorStopControls[i + 1] as ColorStopControl;
                    return null;
                }
            }
            if ((after == null) && colorStopControls.Count > 0)
                return colorStopControls[0] as ColorStopControl;
            return null;
        }

        /// <summary>
        /// The loop starts at 1, so the first stop, or one not in the list, has no previous stop.
        /// </summary>
        private ColorStopControl getPrevColorStopControl(ColorStopControl before) {
            for (int i = 1; i < colorStopControls.Count; i++) {
                if (colorStopControls[i] == before) {
                    return colorStopControls[i - 1] as ColorStopControl;
                }
            }
            return null;
        }

        private void showAuxControls1() {
            lblColorCode1.Visible = true;
            tbColorCode1.Visible = true;
            btnAddColorStop.Visible = true;
        }

        /// <summary>
        /// The start-color extras appear when panelColor1 gains focus or its upper part is hovered,
        /// and disappear when it loses focus.
        /// </summary>
        private void hideAuxControls1() {
            lblColorCode1.Visible = false;
            tbColorCode1.Visible = false;
            btnAddColorStop.Visible = false;
        }

        private void showAuxControls2() {
            lblColorCode2.Visible = true;
            tbColorCode2.Visible = true;
        }

        /// <summary>
        /// Also hides btnAddColorStop, which sits in panelColor1.
        /// </summary>
        private void hideAuxControls2() {
            lblColorCode2.Visible = false;
            tbColorCode2.Visible = false;
            btnAddColorStop.Visible = false;
        }

        private void showColorCodeControl1() {
            lblColorCode1.Visible = true;
            tbColorCode1.Visible = true;
        }

        private void showColorCodeControl2() {
            lblColorCode2.Visible = true;
            tbColorCode2.Visible = true;
        }

        private void hideColorCodeControl1() {
            lblColorCode1.Visible = false;
            tbColorCode1.Visible = false;
        }

        private void hideColorCodeControl2() {
            lblColorCode2.Visible = false;
            tbColorCode2.Visible = false;
        }

        /// <summary>
        /// Stops call this as their parent window. The parent always receives this control rather
        /// than the stop, so the whole gradient is saved.
        /// </summary>
        public void SaveCssValue(ICssSettingsClientComponent sender) {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        public void ShowPreview(string htmlCode) {
            if (parentWindow != null)
                parentWindow.ShowPreview(htmlCode);
        }

        public bool ShowPreview(CssXmlElement cssXmlElement) {
            if (parentWindow != null)
                 return parentWindow.ShowPreview(cssXmlElement);
            return false;
        }

        public Skin SelectedSkin {
            get {
                if (parentWindow != null)
                    return parentWindow.SelectedSkin;
                return null;
            }
        }

        public Schema ActualSchema {
            get {
                if (parentWindow != null)
                    return parentWindow.ActualSchema;
                return null;
            }
        }

        public EnhCSSParser Parser {
            get {
                if (parentWindow != null)
                    return parentWindow.Parser;
                return null;
            }
        }

        public void SelectParent() {
            if (parentWindow != null)
                parentWindow.SelectParent();
        }

        private void panelColor1_Leave(object sender, EventArgs e) {
            hideAuxControls1();
        }

        private void panelColor1_Enter(object sender, EventArgs e) {
            showAuxControls1();
        }

        private void panelColor2_Enter(object sender, EventArgs e) {
            showAuxControls2();
        }

        private void panelColor2_Leave(object sender, EventArgs e) {
            hideAuxControls2();
        }

        private void panelColor1_MouseHover(object sender, EventArgs e) {
            // Only the part above lblLine, the start-color row, shows the extras.
            if (this.panelColor1.PointToClient(System.Windows.Forms.Cursor.Position).Y < lblLine.Top + lblLine.Height)
                showAuxControls1();
        }

        private void cbColors1_MouseHover(object sender, EventArgs e) {
            showAuxControls1();
        }

        private void panelColor1_MouseLeave(object sender, EventArgs e) {
            // MouseLeave also fires when the pointer moves onto a child control. The extras are
            // hidden only when none of the panel's editors has focus and the pointer really is
            // outside the panel.
            if ((!panelColor1.Focused && !cbColors1.Focused && !tbColorCode1.Focused && !numColorPosition1.Focused && !numTransparency1.Focused)) {
                System.Drawing.Point pt = panelColor1.PointToClient(System.Windows.Forms.Cursor.Position);
                bool isInside = panelColor1.ClientRectangle.Contains(pt);
                if (!isInside)
                    hideAuxControls1();
            }
        }

        private void cbColors2_MouseHover(object sender, EventArgs e) {
            showColorCodeControl2();
        }

        private void panelColor2_MouseLeave(object sender, EventArgs e) {
            if (!panelColor2.Focused && !cbColors2.Focused && !tbColorCode2.Focused && !numColorPosition2.Focused && !numTransparency2.Focused) {
                System.Drawing.Point pt = panelColor2.PointToClient(System.Windows.Forms.Cursor.Position);
                bool isInside = panelColor2.ClientRectangle.Contains(pt);
                if (!isInside)
                    hideColorCodeControl2();
            }
        }

        private void panelColor2_MouseHover(object sender, EventArgs e) {
            showAuxControls2();
        }

        private void lblSelectColor2_Click(object sender, EventArgs e) {

        }

        private void panelColor2_Click(object sender, EventArgs e) {
            cbColors2.Focus();
            showAuxControls2();
        }

        private void panelColor1_Click(object sender, EventArgs e) {
            // A click above the divider focuses the start color. Below it, focus goes to the first
            // stop, or to the end color when there are no stops.
            if (this.panelColor1.PointToClient(System.Windows.Forms.Cursor.Position).Y < lblLine.Top + lblLine.Height)
                cbColors1.Focus();
            else {
                var firstSC = getFirstColorStopControl();
                if (firstSC != null)
                    firstSC.Focus();
                else
                    cbColors2.Focus();
            }
        }

        private void numAngle_Move(object sender, EventArgs e) {

        }

        private void panelColor1_MouseClick(object sender, MouseEventArgs e) {

        }

        private void cbRepeat_SelectedIndexChanged(object sender, EventArgs e) {
            colorValueChanged();
        }

        private void tbColorCode1_MaskInputRejected(object sender, MaskInputRejectedEventArgs e) {
        
        }

        /// <summary>
        /// The setter passes the list to both combos; stop controls copy it when they are created.
        /// </summary>
        public List<DerivedNamedColor> PredefinedColors {
            get {
                return _predefinedColors;
            }
            set {
                _predefinedColors = value;
                cbColors1.PredefinedColors = value;
                cbColors2.PredefinedColors = value;
            }
        }
    }
}
