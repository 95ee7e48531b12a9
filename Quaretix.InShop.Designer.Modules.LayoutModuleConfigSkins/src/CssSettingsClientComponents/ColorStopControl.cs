/*
 * Edits one CSS gradient color stop: a color picked through a ColorCombo and a percentage position
 * in a numeric box, combined into one ColorStopCssValue string through Value. Reading Value builds
 * the string from the combo's CSS value and the rounded position; setting it parses the string,
 * using DefaultPosition when no position is given, and shows both parts. Code that sets values
 * runs inside a lock counter, so the change handlers skip raising ValueChanged, saving through the
 * parent window and refreshing the preview; user edits do all three. Position edits also raise
 * PositionChanged once, when focus leaves the position box or the panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Utils.CSSParser;
using Quaretix.InShop.Designer.Modules.Properties;
using DWO = Quaretix.InShop.Dialogs.WebObjects;
using WAG = Quaretix.InShop.Dialogs.WebObjects.Attributes.Generic;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents {

    /// <summary>
    /// One color stop row: the combo owns the color, transparency and code editing, and this
    /// control adds the position box, captions, add and close buttons, and the link to the parent
    /// settings window.
    /// </summary>
    public class ColorStopControl : UserControl, ICssColorSettingComponent, ICssSettingsClientComponent {

        private DesignerInfrastructure infrastructure = null;
        private ICssSettingsParentWindow parentWindow = null;
        private string styleName;
        private string defaultValue;
        private string elementName;



        /// <summary>
        /// Kept here and also handed to cbColors, which does the actual display and editing of
        /// these lists.
        /// </summary>
        private NamedColorList _customColors;
        private List<DerivedNamedColor> _predefinedColors;

        private Panel panelColor;
        private PKNumericUpDown numColorPosition;
        private Label lblStartinPointPosition;
        private Button btnRemoveCustom;
        private Label lblTransparencyPercent;
        private PKNumericUpDown numTransparency;
        private Label lblTransparency1;
        private MaskedTextBox tbColorCode;
        private Label lblColorCode1;
        private Button btnSelectColor;
        private ColorCombo cbColors;
        private Label lblSelectColor1;
        private Label lblPositionPercent;
        private Button btnAddNewColorStop;
        private ColorDialog colorDialog;
        private Button btnClose;
        private Label lblLine;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Keys for the sixteen hexadecimal digits, 0 to 9 and A to F.
        /// </summary>
        private static Keys[] hexaKeys = new Keys[] {
            Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7,
            Keys.D8, Keys.D9, Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F
        };

        private bool _captionsVisible = true;
        public bool CaptionsVisible {
            get {
                return _captionsVisible;
            }
            // Goes through setCaptionsVisible, which also moves every row and resizes the control.
            set {
                setCaptionsVisible(value);
            }
        }
        

        /// <summary>
        /// Raised by the add button so the owner can insert another stop next to this one.
        /// </summary>
        public event EventHandler AddColorStop;


        private int _UnknownColorIndex = -1;
        int transparency = 0;
        string transparentName = "průhledná";
        bool isTransparentInList = false;

        /// <summary>
        /// Hands the buttons, code box and transparency box to cbColors so the combo drives them
        /// itself; the position range starts as 0 to 100.
        /// </summary>
        public ColorStopControl() {
            InitializeComponent();
            MinPosition = 0;
            MaxPosition = 100;
            cbColors.DeleteColorButton = btnRemoveCustom;
            cbColors.NewColorButton = btnSelectColor;
            cbColors.ColorCodeBox = tbColorCode;
            cbColors.numTransparency = numTransparency;
            cbColors.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
        }

        private void cbColors_OnColorSelected(object sender, EventArgs e) {
            colorValueChanged();
        }

        private void cbColors_OnCustomColorsChanged(object sender, EventArgs e) {
            RaiseCustomColorsChanged();
        }

        public int DefaultPosition { get; set; }

        public ColorCssValue ColorValue {
            get {
                return getColorCssValue(false);
            }
            set {
                // Locked so the combo's OnColorSelected does not save or refresh the preview for a
                // value set from code.
                lockEvents();
                try {
                    cbColors.CssValue = value.RawValue;
                } finally {
                    unlockEvents();
                }
            }
        }

        public ColorCssValue ColorForPreview {
            get {
                return getColorCssValue(true);
            }
        }

        public int Position {
            get {
                return getPosition();
            }
            set {
                lockEvents();
                try {
                    showPosition(value);
                } finally {
                    unlockEvents();
                }
            }
        }

        public int MinPosition {
            get {
                return (int)numColorPosition.Minimum;
            }
            set {
                numColorPosition.Minimum = value;
            }
        }

        public int MaxPosition {
            get {
                return (int)numColorPosition.Maximum;
            }
            set {
                numColorPosition.Maximum = value;
            }
        }


        /// <summary>
        /// Lays out from the top down. With the designer sizes and captions shown, top = 7 + 13 =
        /// 20, the code row sits at 20 + 21 - 2 = 39, the line at 39 + 20 = 59, the add button at
        /// 59 - 14 = 45, and Height becomes 45 + 29 + 1 = 75. With captions hidden, top = 1 and
        /// Height ends at 56.
        /// </summary>
        private void setCaptionsVisible(bool value) {
            _captionsVisible = value;
            lblSelectColor1.Visible = value;
            lblStartinPointPosition.Visible = value;
            lblTransparency1.Visible = value;
            int top = 1;
            if (value) {
                top = lblStartinPointPosition.Top + lblStartinPointPosition.Height;
            }
            numColorPosition.Top = top;
            numTransparency.Top = top;
            btnSelectColor.Top = top;
            btnRemoveCustom.Top = top;
            cbColors.Top = top;
            // The close button is moved only while it is still inside the panel; once it sits on
            // the outer parent, ColorStopControl_Move positions it.
            if (btnClose.Parent == panelColor) btnClose.Top = numColorPosition.Top;

            lblTransparencyPercent.Top = top + 2;
            lblPositionPercent.Top = top + 2;
            top = top + cbColors.Height - 2;
            tbColorCode.Top = top;
            lblColorCode1.Top = top + 2;
            lblLine.Top = tbColorCode.Top + tbColorCode.Height;
            btnAddNewColorStop.Top = tbColorCode.Top + tbColorCode.Height - (btnAddNewColorStop.Height/2);
            Height = btnAddNewColorStop.Top + btnAddNewColorStop.Height + 1;
        }


        /// <summary>
        /// A counter rather than a flag, so nested lock and unlock pairs work; unlockEvents never
        /// takes it below zero.
        /// </summary>
        private int _eventsLock = 0;

        private bool eventsLocked() {
            return _eventsLock > 0;
        }
        private void lockEvents() {
            _eventsLock++;
        }
        private void unlockEvents() {
            if( _eventsLock > 0 )
                _eventsLock--;
        }

        public event EventHandler ValueChanged;

        public UserControl Control {
            get {
                return this;
            }
        }

        public DesignerInfrastructure Infrastructure {
            get {
                return infrastructure;
            }
            set {
                infrastructure = value;
                // UpdateGUI reads infrastructure.LanguageManager, so it runs only for a non-null
                // value.
                if (infrastructure != null)
                    UpdateGUI();
            }
        }

        

        public ICssSettingsParentWindow ParentWindow {
            get {
                return parentWindow;
            }
            set {
                parentWindow = value;
            }
        }

        public string StyleName {
            get {
                return styleName;
            }
            set {
                styleName = value;
            }
        }

        public string DefaultValue {
            get {
                return defaultValue;
            }
            set {
                defaultValue = value;
            }
        }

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
        /// Does nothing while no parent window is set; otherwise the parent reads this component's
        /// values and stores them.
        /// </summary>
        public void SaveData() {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        public string Value {
            get {
                // The position is rounded from the numeric box and paired with the combo's color,
                // so the string always holds both parts.
                int position = getPosition();
                ColorStopCssValue color = new ColorStopCssValue(this.ColorValue, position);
                return color.RawValue;
            }
            set {
                lockEvents();
                try {
                    setValue(value);
                } finally {
                    unlockEvents();
                }
                // Runs after unlocking so a value set from outside still refreshes the preview; if
                // an outer lock is still held, ShowPreview returns without doing anything.
                ShowPreview();
            }
        }

        private void setValue(string value) {
            string v = value.Trim();
            if (getCanEditColor()) {
                // The untrimmed string is parsed; DefaultPosition stands in when the string names
                // no position.
                ColorStopCssValue color = new ColorStopCssValue(value, DefaultPosition);
                showColorValue(color.Color);
                showPosition(color.Position);
            }
        }

        /// <summary>
        /// An empty position falls back to DefaultPosition; otherwise the number is rounded with
        /// Math.Round, so 33.6 shows as 34 and 12.5 as 12 (round half to even).
        /// </summary>
        private void showPosition(NumericCssValue numericCssValue) {
            if (numericCssValue.IsEmpty)
                numColorPosition.Value = DefaultPosition;
            else
                showPosition((int)Math.Round(numericCssValue.NumValue));
        }

        private void showPosition(int value) {
            numColorPosition.Value = value;
        }

        private bool getCanEditColor() {
            return true;
        }

        private void showColorValue(ColorCssValue value) {
            cbColors.CssValue = value.RawValue;
        }

        private string acceptColorValue(bool forPreview) {
            if (!forPreview)
                return cbColors.CssValue;
            else
                return cbColors.CssValueForPreview;
        }

        /// <summary>
        /// forPreview picks the combo's preview form of the value instead of the form that is
        /// stored.
        /// </summary>
        private ColorCssValue getColorCssValue(bool forPreview) {
            string value;
            if (!forPreview)
                value = cbColors.CssValue;
            else
                value = cbColors.CssValueForPreview;
            
            ColorCssValue color = new ColorCssValue(value);
            
            return color;
        }

        /// <summary>
        /// Selects the first list entry when nothing is selected. Transparent is returned
        /// unchanged; any other color gets the alpha from getAlpha when transparency is enabled.
        /// </summary>
        private Color getColor() {
            if (cbColors.SelectedItem == null)
                cbColors.SelectedIndex = 0;

            Color col = (Color)cbColors.SelectedItem;

            if (TransparentEnabled) {
                if (col == Color.Transparent)
                    return col;
                else {
                    int a = getAlpha(transparency);
                    Color res = Color.FromArgb(a, col);
                    return res;
                }
            } else
                return col;
        }

        /// <summary>
        /// Turns a transparency percentage into an alpha byte: 0 gives 255, 100 gives 0, and 25
        /// gives 255 * 75 / 100 = 191.25, rounded to 191.
        /// </summary>
        static int getAlpha(int transparency) {
            return (int)Math.Round((double)255 * (100 - transparency) / 100);
        }

        /// <summary>
        /// The numeric box holds a decimal, so the position is rounded to a whole percent.
        /// </summary>
        private int getPosition() {
            return (int)Math.Round(numColorPosition.Value);
        }

        /// <summary>
        /// Převede číselnou hodnotu na string.
        /// Nejsou použity pro převod lokální hodnoty, protože kód CSS,
        /// ve kterém jsou hodnoty evnetuálně uloženy nemusí respektovat
        /// nastavení aktuální lokalizace počítače.
        /// </summary>
        /// <param name="value">Hodnota, kterou je nutno převést do string</param>
        /// <returns>Textová hodnota</returns>
        private string numToString(double value) {
            // For example 0.5 always becomes "0.5", even under a culture that uses a decimal
            // comma.
            CultureInfo info = CultureInfo.InvariantCulture;
            return string.Format(info, "{0}", value);
        }

        private static int getIndexInArray(string value, string[] array) {
            int res =  Array.IndexOf(array, value);
            return res;
        }

        /// <summary>
        /// Splits the characters: digits, '-' and '.' go to the number, all others to the unit.
        /// "20px" gives 20 and "px"; "auto" leaves no digits, so TryParse fails and the result is 0
        /// with unit "auto".
        /// </summary>
        private double GetValueWithUnit(string val, ref string unit) {
            string u = string.Empty;
            string v = string.Empty;
            double d;
            for (int j = 0; j <= val.Length - 1; j++) {
                if ("0123456789-.".IndexOf((val)[j]) > -1)
                    v = v + (val)[j];
                else
                    u = u + (val)[j];
            }

            unit = u;
            if (double.TryParse(v, out d))
                return d;
            else
                return 0;
        }

        
        /// <summary>
        /// Aktualizuje GUI komponenty v aktuálním jazyku.
        /// </summary>
        public void UpdateGUI() {
            // Locked so that localizing the combo and its texts does not save or refresh the
            // preview.
            lockEvents();
            try {
                infrastructure.LanguageManager.LocalizeControl(this);
                cbColors.setInfrastructure(this.infrastructure);
                // The localized name replaces the field's starting text and is handed to the combo
                // for its transparent entry.
                transparentName = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.TransparentColorName");
                cbColors.TransparentName = transparentName;
                cbColors.UnknownColorName = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.UnknownColorName");
            } finally {
                unlockEvents();
            }
        }


        private string getEmptyImagePath() {
            return string.Empty;
        }


        public void BeforeControlShow() {
            numColorPosition.Minimum = MinPosition;
            numColorPosition.Maximum = MaxPosition;
            placeCloseButtonOnParent();
        }


        private void placeCloseButtonOnParent() {
        }

        private void Parent_ControlRemoved(object sender, ControlEventArgs e) {
        }

        /// <summary>
        /// When the close button has been placed outside the panel, it is taken off its current
        /// parent whenever this control changes parent.
        /// </summary>
        private void ColorStopControl_ParentChanged(object sender, EventArgs e) {
            if (btnClose.Parent != panelColor) {
                btnClose.Parent.Controls.Remove(btnClose);
            }
        }


        /// <summary>
        /// Only while the close button shares this control's parent: it sits 3 px above the
        /// control, right-aligned 1 px inside it; with width 351 and a 20 px button its Left is
        /// this.Left + 330.
        /// </summary>
        private void ColorStopControl_Move(object sender, EventArgs e) {
            if (btnClose.Parent == this.Parent) {
                btnClose.Top = Top - 3;
                btnClose.Left = Width - btnClose.Width - 1 + this.Left;
            }
        }

        #region "carent CSS"
        public void SetDefaultValue() {
        }

        /// <summary>
        /// This component edits no extra elements, so the element methods in this region store and
        /// return nothing.
        /// </summary>
        public string[] OtherElements {
            get {
                return new string[] { };
            }
        }

        public void SetElementValue(string element, string value) {
            // The lock matches the other setters, so handlers stay quiet during the call.
            lockEvents();
            try {
                setElementValue(element, value);
            } finally {
                unlockEvents();
            }
        }

        private void setElementValue(string element, string value) {
        }

        public void SetElementDefaultValue(string element, string value) {
        }

        public string GetElementValue(string element) {
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Zobrazí vybranou barvu v panelu náhledu na barvu.
        /// </summary>
        private void ShowPreview() {
            // Skipped while locked; otherwise needs ParentWindow to be set, since it is used
            // without a null check.
            if (eventsLocked())
                return;

            parentWindow.ShowPreview(this.CssXmlElement);
        }



        public bool AutoEnabled {
            get;
            set;
        }

        private bool transparentEnabled = false;
        

        public bool TransparentEnabled {
            get {
                return transparentEnabled;
            }
            set {
                // The field is kept here and the setting is also forwarded to the combo, which
                // shows or hides its transparent choice.
                transparentEnabled = value;
                setTransparentEnabled(value);
            }
        }

        public string FallBackValue {
            get {
                return getFallBackValue();
            }
        }

        public string[] FallBackValues {
            get {
                return getFallBackValues(false);
            }
        }

        /// <summary>
        /// Returns null, so FallBackValues is always null.
        /// </summary>
        private string[] getFallBackValues(bool forPreview) {
            return null;
        }

        
        public NamedColorList CustomColors {
            get {
                return _customColors;
            }
            set {
                _customColors = value;
                cbColors.CustomColors = value;
            }
        }

        public List<DerivedNamedColor> PredefinedColors {
            get {
                return _predefinedColors;
            }
            set {
                _predefinedColors = value;
                cbColors.PredefinedColors = value;
            }
        }

        public event EventHandler CustomColorsChanged;

        string getText(string key) {
            return getText(key, string.Empty);
        }

        /// <summary>
        /// Keys are looked up as "ColorStopControl." + key in the "Normal" section; a null or empty
        /// result gives defValue instead.
        /// </summary>
        string getText(string key, string defValue) {
            string text = infrastructure.LanguageManager.GetString("Normal", "ColorStopControl."+key);
            return string.IsNullOrEmpty(text) ? defValue : text;
        }

        private void RaiseCustomColorsChanged() {
            if (CustomColorsChanged != null)
                CustomColorsChanged(this, EventArgs.Empty);
        }

        
        
        /// <summary>
        /// Listeners are told first, then the value is saved through the parent window, then the
        /// preview is drawn; all three are skipped while locked.
        /// </summary>
        private void colorValueChanged() {
            if (eventsLocked())
                return;
            RaiseValueChanged();
            SaveData();
            ShowPreview();
        }

        private void RaiseValueChanged() {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        

        
        /// <summary>
        /// The solid form of the color serves as the fallback, except "transparent", which gives an
        /// empty string.
        /// </summary>
        private string getFallBackValue() {
            if (cbColors.CssValueSolid == "transparent")
                return string.Empty;
            else
                return cbColors.CssValueSolid;
        }

        #region Transparency settings

        private void setTransparentEnabled(bool value) {
            cbColors.TransparentEnabled = value;
        }


        #endregion Transparency settings

        /// <summary>
        /// Only user edits mark the position as changed, so PositionChanged is not raised for
        /// positions set from code.
        /// </summary>
        private void numColorPosition_ValueChanged(object sender, EventArgs e) {
            if (!eventsLocked()) {
                _positionChanged = true;
                RaiseValueChanged();
                SaveData();
            }
            ShowPreview();
        }

        public event EventHandler PositionChanged;
        private bool _positionChanged = false;

        #region Gui Events

        private void btnAddNewColorStop_Click(object sender, System.EventArgs e) {
            if (AddColorStop != null)
                AddColorStop(this, EventArgs.Empty);
        }

        public event EventHandler OnClose;

        private void btnClose_Click(object sender, EventArgs e) {
            if (OnClose != null)
                OnClose(this, EventArgs.Empty);
        }

        private void panelColor_Enter(object sender, EventArgs e) {
            showAuxControls();
        }

        private void showAuxControls() {
            lblColorCode1.Visible = true;
            tbColorCode.Visible = true;
            btnAddNewColorStop.Visible = true;
            btnClose.Visible = true;
        }

        /// <summary>
        /// The add button stays visible only when its Tag is the int 1 set by ShowAddNewButton; a
        /// null Tag or any other int hides it.
        /// </summary>
        private void hideAuxControls() {
            lblColorCode1.Visible = false;
            tbColorCode.Visible = false;
            if (btnAddNewColorStop.Tag == null)
                btnAddNewColorStop.Visible = false;
            if (btnAddNewColorStop.Tag is int && (int)btnAddNewColorStop.Tag != 1)
                btnAddNewColorStop.Visible = false;
            btnClose.Visible = false;
        }

        private void panelColor_Leave(object sender, EventArgs e) {
            hideAuxControls();
            RaisePositionChanged();
        }

        /// <summary>
        /// Fires at most once per batch of position edits, then clears the flag so a second leave
        /// raises nothing.
        /// </summary>
        private void RaisePositionChanged() {
            if (_positionChanged) {
                if (PositionChanged != null)
                    PositionChanged(this, EventArgs.Empty);
                _positionChanged = false;
            }
        }
        
        /// <summary>
        /// Moves focus to the color combo, but only when it can take focus.
        /// </summary>
        public void Focus() {
            if (cbColors.CanFocus)
                cbColors.Focus();
        }

        private void panelColor_MouseHover(object sender, EventArgs e) {
            showAuxControls();
        }

        /// <summary>
        /// MouseLeave also fires when the pointer moves onto a child control, so the controls hide
        /// only when nothing inside has focus and the cursor is really outside the panel.
        /// </summary>
        private void panelColor_MouseLeave(object sender, EventArgs e) {
            if (!this.Focused && !cbColors.Focused && !tbColorCode.Focused && !numColorPosition.Focused && !numTransparency.Focused) {
                Point p = panelColor.PointToClient(Cursor.Position);
                bool contains = panelColor.ClientRectangle.Contains(p);
                if (!contains)
                    hideAuxControls();
            }
        }

        private void panelColor_Click(object sender, EventArgs e) {
            // Only clicks above the bottom of the separator line, the row with the color and
            // position boxes, move focus to the combo.
            if (panelColor.PointToClient(Cursor.Position).Y < lblLine.Top + lblLine.Height)
                Focus();
        }

        private void numColorPosition_Leave(object sender, System.EventArgs e) {
            RaisePositionChanged();
        }

        #endregion Gui Events

        /// <summary>
        /// Tag 1 keeps the button visible through hideAuxControls.
        /// </summary>
        internal void ShowAddNewButton() {
            btnAddNewColorStop.Visible = true;
            btnAddNewColorStop.Tag = 1;
        }

        /// <summary>
        /// Tag 0 lets hideAuxControls hide the button later; it is hidden now only if none of the
        /// inner controls has focus.
        /// </summary>
        internal void HideAddNewButton() {
            btnAddNewColorStop.Tag = 0;
            if (!this.Focused && !cbColors.Focused && !tbColorCode.Focused && !numColorPosition.Focused && !numTransparency.Focused)
                btnAddNewColorStop.Visible = false;
        }

        /// <summary>
        /// Disposes the container that owns the numeric boxes, then the base control and its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the panel and its children. The combo starts at "#000" and lists the named system
        /// colors; the code box mask takes a fixed '#' followed by six alphanumeric characters.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            panelColor = new Panel();
            btnClose = new Button();
            btnAddNewColorStop = new Button();
            numColorPosition = new PKNumericUpDown(components);
            lblStartinPointPosition = new Label();
            btnRemoveCustom = new Button();
            lblTransparencyPercent = new Label();
            numTransparency = new PKNumericUpDown(components);
            lblTransparency1 = new Label();
            btnSelectColor = new Button();
            cbColors = new ColorCombo();
            lblSelectColor1 = new Label();
            lblLine = new Label();
            lblColorCode1 = new Label();
            lblPositionPercent = new Label();
            tbColorCode = new MaskedTextBox();
            colorDialog = new ColorDialog();
            panelColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numColorPosition).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numTransparency).BeginInit();
            SuspendLayout();
            // 
            // panelColor
            // 
            panelColor.Controls.Add(btnClose);
            panelColor.Controls.Add(btnAddNewColorStop);
            panelColor.Controls.Add(numColorPosition);
            panelColor.Controls.Add(lblStartinPointPosition);
            panelColor.Controls.Add(btnRemoveCustom);
            panelColor.Controls.Add(lblTransparencyPercent);
            panelColor.Controls.Add(numTransparency);
            panelColor.Controls.Add(lblTransparency1);
            panelColor.Controls.Add(btnSelectColor);
            panelColor.Controls.Add(cbColors);
            panelColor.Controls.Add(lblSelectColor1);
            panelColor.Controls.Add(lblLine);
            panelColor.Controls.Add(lblColorCode1);
            panelColor.Controls.Add(lblPositionPercent);
            panelColor.Controls.Add(tbColorCode);
            panelColor.Dock = DockStyle.Fill;
            panelColor.Location = new Point(0, 0);
            panelColor.Name = "panelColor";
            panelColor.Size = new Size(351, 80);
            panelColor.TabIndex = 17;
            panelColor.Click += new EventHandler(panelColor_Click);
            panelColor.Enter += new EventHandler(panelColor_Enter);
            panelColor.Leave += new EventHandler(panelColor_Leave);
            panelColor.MouseLeave += new EventHandler(panelColor_MouseLeave);
            panelColor.MouseHover += new EventHandler(panelColor_MouseHover);
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClose.BackgroundImage = Resources.close_black_8x8;
            btnClose.BackgroundImageLayout = ImageLayout.Center;
            btnClose.FlatAppearance.BorderColor = Color.Silver;
            btnClose.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.Location = new Point(330, 23);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(20, 20);
            btnClose.TabIndex = 18;
            btnClose.TabStop = false;
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // btnAddNewColorStop
            // 
            btnAddNewColorStop.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAddNewColorStop.BackgroundImage = Resources.btn_add_color_20x20;
            btnAddNewColorStop.BackgroundImageLayout = ImageLayout.Center;
            btnAddNewColorStop.FlatAppearance.BorderColor = Color.Silver;
            btnAddNewColorStop.FlatAppearance.MouseOverBackColor = Color.FromArgb(224, 224, 224);
            btnAddNewColorStop.FlatStyle = FlatStyle.Flat;
            btnAddNewColorStop.Location = new Point(321, 47);
            btnAddNewColorStop.Name = "btnAddNewColorStop";
            btnAddNewColorStop.Size = new Size(29, 29);
            btnAddNewColorStop.TabIndex = 6;
            btnAddNewColorStop.UseVisualStyleBackColor = true;
            btnAddNewColorStop.Click += new EventHandler(btnAddNewColorStop_Click);
            // 
            // numColorPosition
            // 
            numColorPosition.Location = new Point(264, 23);
            numColorPosition.Name = "numColorPosition";
            numColorPosition.Size = new Size(47, 20);
            numColorPosition.TabIndex = 4;
            numColorPosition.ValueChanged += new EventHandler(numColorPosition_ValueChanged);
            numColorPosition.Leave += new EventHandler(numColorPosition_Leave);
            // 
            // lblStartinPointPosition
            // 
            lblStartinPointPosition.AutoSize = true;
            lblStartinPointPosition.Location = new Point(264, 7);
            lblStartinPointPosition.Name = "lblStartinPointPosition";
            lblStartinPointPosition.Size = new Size(39, 13);
            lblStartinPointPosition.TabIndex = 14;
            lblStartinPointPosition.Text = "Pozice";
            // 
            // btnRemoveCustom
            // 
            btnRemoveCustom.Location = new Point(165, 23);
            btnRemoveCustom.Name = "btnRemoveCustom";
            btnRemoveCustom.Size = new Size(22, 21);
            btnRemoveCustom.TabIndex = 2;
            btnRemoveCustom.Text = "×";
            btnRemoveCustom.UseVisualStyleBackColor = true;
            // 
            // lblTransparencyPercent
            // 
            lblTransparencyPercent.AutoSize = true;
            lblTransparencyPercent.Location = new Point(244, 24);
            lblTransparencyPercent.Name = "lblTransparencyPercent";
            lblTransparencyPercent.Size = new Size(15, 13);
            lblTransparencyPercent.TabIndex = 11;
            lblTransparencyPercent.Text = "%";
            // 
            // numTransparency
            // 
            numTransparency.Location = new Point(195, 24);
            numTransparency.Name = "numTransparency";
            numTransparency.Size = new Size(47, 20);
            numTransparency.TabIndex = 3;
            // 
            // lblTransparency1
            // 
            lblTransparency1.AutoSize = true;
            lblTransparency1.Location = new Point(192, 7);
            lblTransparency1.Name = "lblTransparency1";
            lblTransparency1.Size = new Size(63, 13);
            lblTransparency1.TabIndex = 9;
            lblTransparency1.Text = "Průhlednost";
            // 
            // btnSelectColor
            // 
            btnSelectColor.Location = new Point(144, 23);
            btnSelectColor.Name = "btnSelectColor";
            btnSelectColor.Size = new Size(22, 21);
            btnSelectColor.TabIndex = 1;
            btnSelectColor.Text = "…";
            btnSelectColor.UseVisualStyleBackColor = true;
            // 
            // cbColors
            // 
            cbColors.ColorCodeBox = null;
            cbColors.CssValue = "#000";
            cbColors.CustomColors = null;
            cbColors.DeleteColorButton = null;
            cbColors.DrawMode = DrawMode.OwnerDrawFixed;
            cbColors.DropDownStyle = ComboBoxStyle.DropDownList;
            cbColors.FormattingEnabled = true;
            cbColors.Items.AddRange(new object[] {
                Color.Black, Color.DimGray, Color.Gray, Color.DarkGray, Color.Silver, Color.LightGray,
                Color.Gainsboro, Color.WhiteSmoke, Color.White, Color.RosyBrown, Color.IndianRed, Color.Brown,
                Color.Firebrick, Color.LightCoral, Color.Maroon, Color.DarkRed, Color.Red, Color.Snow,
                Color.MistyRose, Color.Salmon, Color.Tomato, Color.DarkSalmon, Color.Coral, Color.OrangeRed,
                Color.LightSalmon, Color.Sienna, Color.SeaShell, Color.Chocolate, Color.SaddleBrown, Color.SandyBrown,
                Color.PeachPuff, Color.Peru, Color.Linen, Color.Bisque, Color.DarkOrange, Color.BurlyWood,
                Color.Tan, Color.AntiqueWhite, Color.NavajoWhite, Color.BlanchedAlmond, Color.PapayaWhip, Color.Moccasin,
                Color.Orange, Color.Wheat, Color.OldLace, Color.FloralWhite, Color.DarkGoldenrod, Color.Goldenrod,
                Color.Cornsilk, Color.Gold, Color.Khaki, Color.LemonChiffon, Color.PaleGoldenrod, Color.DarkKhaki,
                Color.Beige, Color.LightGoldenrodYellow, Color.Olive, Color.Yellow, Color.LightYellow, Color.Ivory,
                Color.OliveDrab, Color.YellowGreen, Color.DarkOliveGreen, Color.GreenYellow, Color.Chartreuse, Color.LawnGreen,
                Color.DarkSeaGreen, Color.ForestGreen, Color.LimeGreen, Color.LightGreen, Color.PaleGreen, Color.DarkGreen,
                Color.Green, Color.Lime, Color.Honeydew, Color.SeaGreen, Color.MediumSeaGreen, Color.SpringGreen,
                Color.MintCream, Color.MediumSpringGreen, Color.MediumAquamarine, Color.Aquamarine, Color.Turquoise, Color.LightSeaGreen,
                Color.MediumTurquoise, Color.DarkSlateGray, Color.PaleTurquoise, Color.Teal, Color.DarkCyan, Color.Aqua,
                Color.Cyan, Color.LightCyan, Color.Azure, Color.DarkTurquoise, Color.CadetBlue, Color.PowderBlue,
                Color.LightBlue, Color.DeepSkyBlue, Color.SkyBlue, Color.LightSkyBlue, Color.SteelBlue, Color.AliceBlue,
                Color.SlateGray, Color.LightSlateGray, Color.DodgerBlue, Color.LightSteelBlue, Color.CornflowerBlue, Color.RoyalBlue,
                Color.MidnightBlue, Color.Lavender, Color.Navy, Color.DarkBlue, Color.MediumBlue, Color.Blue,
                Color.GhostWhite, Color.DarkSlateBlue, Color.SlateBlue, Color.MediumSlateBlue, Color.MediumPurple, Color.BlueViolet,
                Color.Indigo, Color.DarkOrchid, Color.DarkViolet, Color.MediumOrchid, Color.Thistle, Color.Plum,
                Color.Violet, Color.Purple, Color.DarkMagenta, Color.Fuchsia, Color.Magenta, Color.Orchid,
                Color.MediumVioletRed, Color.DeepPink, Color.HotPink, Color.PaleVioletRed, Color.LavenderBlush, Color.Crimson,
                Color.Pink, Color.LightPink});
            cbColors.Location = new Point(6, 23);
            cbColors.Name = "cbColors";
            cbColors.NewColorButton = null;
            cbColors.numTransparency = null;
            cbColors.PredefinedColors = null;
            cbColors.Size = new Size(137, 21);
            cbColors.TabIndex = 0;
            cbColors.TransparentEnabled = false;
            cbColors.TransparentName = "(průhledná)";
            cbColors.UnknownColorName = "Vlastní";
            cbColors.MouseHover += new EventHandler(panelColor_MouseHover);
            // 
            // lblSelectColor1
            // 
            lblSelectColor1.AutoSize = true;
            lblSelectColor1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            lblSelectColor1.Location = new Point(3, 7);
            lblSelectColor1.Name = "lblSelectColor1";
            lblSelectColor1.Size = new Size(65, 13);
            lblSelectColor1.TabIndex = 4;
            lblSelectColor1.Text = "Mezibarva";
            // 
            // lblLine
            // 
            lblLine.BackColor = SystemColors.ControlDarkDark;
            lblLine.BorderStyle = BorderStyle.Fixed3D;
            lblLine.Location = new Point(0, 64);
            lblLine.Name = "lblLine";
            lblLine.Size = new Size(350, 2);
            lblLine.TabIndex = 19;
            lblLine.Text = " ";
            // 
            // lblColorCode1
            // 
            lblColorCode1.AutoSize = true;
            lblColorCode1.Location = new Point(6, 48);
            lblColorCode1.Name = "lblColorCode1";
            lblColorCode1.Size = new Size(55, 13);
            lblColorCode1.TabIndex = 8;
            lblColorCode1.Text = "Kód barvy";
            // 
            // lblPositionPercent
            // 
            lblPositionPercent.AutoSize = true;
            lblPositionPercent.Location = new Point(312, 25);
            lblPositionPercent.Name = "lblPositionPercent";
            lblPositionPercent.Size = new Size(15, 13);
            lblPositionPercent.TabIndex = 16;
            lblPositionPercent.Text = "%";
            // 
            // tbColorCode
            // 
            tbColorCode.AsciiOnly = true;
            tbColorCode.BackColor = SystemColors.Info;
            tbColorCode.InsertKeyMode = InsertKeyMode.Insert;
            tbColorCode.Location = new Point(84, 43);
            tbColorCode.Mask = "\\#AAAAAA";
            tbColorCode.Name = "tbColorCode";
            tbColorCode.Size = new Size(82, 20);
            tbColorCode.TabIndex = 5;
            // 
            // ColorStopControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelColor);
            Name = "ColorStopControl";
            Size = new Size(351, 80);
            panelColor.ResumeLayout(false);
            panelColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numColorPosition).EndInit();
            ((System.ComponentModel.ISupportInitialize)numTransparency).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
