/*
 * An owner-drawn combo box for picking a CSS color, which turns the current selection and a
 * transparency percentage into CSS text and parses CSS text back into a selection. The list is
 * filled in this order: predefined derived entries, the user's custom colors, Transparent when
 * enabled, and then every public static Color property sorted with an HSB comparer. A color that
 * matches no entry is placed in a single unknown entry at index 0. Linked buttons, a transparency
 * spinner and a hex code box are attached through properties that move their event handlers. A
 * lock counter stops OnColorSelected while the control changes its own state, so each programmatic
 * change raises at most one notification.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using System.ComponentModel;
using System.Collections.Generic;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
	/// <summary>
	/// Items hold two kinds of object: plain Color values (system colors, Transparent and the
	/// unknown entry) and NamedColor objects (custom and derived entries). Every lookup and drawing
	/// step checks for both kinds.
	/// </summary>
	internal class ColorCombo: ComboBox, IColorSelector
	{
        /// <summary>
        /// Holds -1 when there is no unknown entry. Otherwise it is 0, because SetColor and
        /// SetDerivedColor always insert that entry at index 0. fillColors resets it.
        /// </summary>
        int _UnknownColorIndex = -1;
        /// <summary>
        /// Set to true when Transparent is added, either by fillColors or by setTransparentEnabled.
        /// Only setTransparentEnabled sets it back to false, after removing the item.
        /// </summary>
        bool isTransparentInList = false;
        /// <summary>
        /// OnDrawItem shows this text instead of the item name for the Transparent row. It can be
        /// changed through TransparentName.
        /// </summary>
        string transparentName = "(průhledná)";
        /// <summary>
        /// OnDrawItem shows this text for the row at _UnknownColorIndex. It can be changed through
        /// UnknownColorName.
        /// </summary>
        string unknownColorName = "Vlastní";
        /// <summary>
        /// Created on the first click and then reused, so the dialog keeps its custom color slots
        /// between openings. isNewCustomColor relies on those slots.
        /// </summary>
        ColorDialog colorDialog = null;
        /// <summary>
        /// The transparency percentage in the range 0..100 that is applied to the selected color
        /// when output is built. 0 means opaque. The spinner and SetColor write it.
        /// </summary>
        int transparency = 0;
        /// <summary>
        /// The last value that showTransparency displayed while the spinner was enabled.
        /// restoreUserTransparency puts it back when the spinner changes from disabled to enabled.
        /// </summary>
        int _userDefinedTransparency = 0;
        int eventsLock = 0;
        bool transparentEnabled = false;
        /// <summary>
        /// The linked controls are assigned from outside. Dispose only detaches their handlers and
        /// does not dispose them.
        /// </summary>
        Button _newColorButton = null;
        NumericUpDown _numTransparency = null;
        MaskedTextBox tbColorCode = null;

        #region auxiliary
        /// <summary>
        /// Handlers and OnColorSelected are suppressed in the designer and while the control
        /// changes its own state. The counter allows nested locks.
        /// </summary>
        bool eventsLocked => DesignMode || eventsLock > 0;

        /// <summary>
        /// Every caller pairs this with unlockEvents in a finally block, so an exception cannot
        /// leave events locked.
        /// </summary>
        void lockEvents()
        {
            eventsLock++;
        }

        void unlockEvents()
        {
            // Guarded so that an extra unlock cannot make the counter negative.
            if (eventsLock > 0)
                eventsLock--;
        }
        #endregion

        /// <summary>
        /// The list is filled here, so PredefinedColors and CustomColors assigned before creation
        /// are included. Owner drawing is required for OnDrawItem to run, and DropDownList stops
        /// free text entry in the box.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            fillColors();
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// Detaches the handlers from the linked controls so they no longer call back into a
        /// disposed combo.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (btnRemoveCustom != null && !btnRemoveCustom.IsDisposed)
                btnRemoveCustom.Click -= new EventHandler(btnRemoveCustom_Click);
            if (_newColorButton != null && !_newColorButton.IsDisposed)
                _newColorButton.Click -= new EventHandler(_newColorButton_Click);
            if (_numTransparency != null && !_numTransparency.IsDisposed)
                _numTransparency.ValueChanged -= new EventHandler(numTransparency_ValueChanged);

            if (tbColorCode != null && !tbColorCode.IsDisposed)
                tbColorCode.TextChanged -= new EventHandler(tbColorCode_TextChanged);

            base.Dispose(disposing);
        }

		#region public properties and events
		[Browsable(true)]
		public string CssValue { get { return getCssValue(true, false); } set { setCssValue(value); } }

        /// <summary>
        /// solid means without transparency
        /// </summary>
        [Browsable(true)]
        public string CssValueSolid { get { return getCssValue(false, false); } }

        /// <summary>
        /// css value suitable for preview
        /// </summary>
        public string CssValueForPreview { get { return getCssValue(true, true); } }

        /// <summary>
        /// Gets CSS string.
        /// params: withTransparency = true, forPreview = false
        /// </summary>
        /// <returns>CSS string</returns>
        public string GetCssValue(bool withTransparency, bool forPreview)
        {
            return getCssValue(withTransparency, forPreview);
        }

        /// <summary>
        /// The value is equal to ColorCode, unless a derived color is selected.
        /// This value may be Color.Empty.
        /// </summary>
        [Browsable(true)]
        public Color ColorValue { get { return getColorValue(false, true); } }

        /// <summary>
        /// Evaluates derived entries to their stored value, with their own alpha and without the
        /// spinner's transparency.
        /// </summary>
        public Color ColorForPreview { get { return getColorValue(true, true); } }

		[Browsable(true)]
		public string ColorName { get { return getColorName(); } }

		[Browsable(true)]
        public bool TransparentEnabled { get {return transparentEnabled;} 
            set {
                transparentEnabled = value;
                setTransparentEnabled(value);
            }}


        [Browsable(false)]
        public void setInfrastructure(DesignerInfrastructure value)
        {
            infrastructure = value;
        }
        DesignerInfrastructure infrastructure;

        public bool SelectedIsDerived
        {
            get
            {
                return SelectedItem != null && SelectedItem is DerivedNamedColor;
            }
        }

        /// <summary>
        /// True only while the unknown entry exists and is the selected row.
        /// </summary>
        public bool SelectedIsUnknown
        {
            get
            {
                return SelectedItem != null && _UnknownColorIndex > -1 && SelectedIndex == _UnknownColorIndex;
            }
        }

        #region constructing the list
        [Browsable(false)]
        public List<DerivedNamedColor> PredefinedColors
        {
            get { return _predefinedColors; }
            set
            {
                _predefinedColors = value;
                if (Items.Count > 0)
                    fillColors();
            }
        }
        [Browsable(false)]
        public Quaretix.InShop.Designer.GUI.Components.NamedColorList CustomColors
        {
            get { return _customColors; }
            set
            {
                _customColors = value;
                if (Items.Count > 0)
                    fillColors();
            }
        }
        #endregion

        /// <summary>
        /// Raised by colorValueChanged and by OnSelectedIndexChanged, and never while eventsLocked
        /// is true.
        /// </summary>
        public event EventHandler OnColorSelected;
        /// <summary>
        /// Raised after a custom color is added through the dialog or removed with the delete
        /// button.
        /// </summary>
        public event EventHandler OnCustomColorsChanged;

        List<DerivedNamedColor> _predefinedColors;
        Quaretix.InShop.Designer.GUI.Components.NamedColorList _customColors;
        #endregion

        #region designer properties and events

        [Browsable(true)]
        public Button NewColorButton
        {
            get { return _newColorButton; }
            set
            {
                if (_newColorButton != null && !_newColorButton.IsDisposed)
                    _newColorButton.Click -= new EventHandler(_newColorButton_Click);
                _newColorButton = value;
                if (_newColorButton != null)
                    _newColorButton.Click += new EventHandler(_newColorButton_Click);
            }
        }

        Button btnRemoveCustom = null;
        [Browsable(true)]
        public Button DeleteColorButton
        {
            get { return btnRemoveCustom; }
            set
            {
                if (btnRemoveCustom != null && !btnRemoveCustom.IsDisposed)
                    btnRemoveCustom.Click -= new EventHandler(btnRemoveCustom_Click);
                btnRemoveCustom = value;
                if (btnRemoveCustom != null)
                    btnRemoveCustom.Click += new EventHandler(btnRemoveCustom_Click);
            }
        }

        [Browsable(true)]
        public string TransparentName
        { get { return transparentName; }
            set { transparentName = value; }
        }

        [Browsable(true)]
        public string UnknownColorName
        {
            get { return unknownColorName; }
            set { unknownColorName = value; }
        }

        [Browsable(true)]
        public NumericUpDown numTransparency
        {
            get { return _numTransparency; }
            set
            {
                if (_numTransparency != null && !_numTransparency.IsDisposed)
                    _numTransparency.ValueChanged -= new EventHandler(numTransparency_ValueChanged);
                _numTransparency = value;
                if (_numTransparency != null)
                    _numTransparency.ValueChanged += new EventHandler(numTransparency_ValueChanged);
            }
        }

        [Browsable(true)]
        public MaskedTextBox ColorCodeBox
        {
            get { return tbColorCode; }
            set
            {
                if (tbColorCode != null && !tbColorCode.IsDisposed)
                    tbColorCode.TextChanged -= new EventHandler(tbColorCode_TextChanged);
                tbColorCode = value;
                if (tbColorCode != null)
                    tbColorCode.TextChanged += new EventHandler(tbColorCode_TextChanged);
            }
        }
        #endregion

        #region methods
        private string getColorName()
        {
            if (SelectedItem != null)
            {
                if (SelectedItem is Quaretix.InShop.Designer.GUI.Components.NamedColor)
                {
                    Quaretix.InShop.Designer.GUI.Components.NamedColor c = (SelectedItem as Quaretix.InShop.Designer.GUI.Components.NamedColor);
                    return c.CustomName;
                }
                else if (SelectedItem is Color)
                {
                    Color c = (Color)SelectedItem;
                    if (c.IsNamedColor)
                        return c.Name;
                    else
                        return c.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// With evaluate false a derived entry gives Color.Empty. With evaluate true its stored
        /// color is resolved through getEvaluatedColor.
        /// </summary>
        private Color getColorValue(bool evaluate, bool withTransparency)
        {
            if (!SelectedIsDerived)
            {
                Color c = getSelectedColor(withTransparency);
                return c;
            }
            else
            {
                if (!evaluate)
                    return Color.Empty;
                else
                    return getEvaluatedColor(withTransparency);
            }
        }

        /// <summary>
        /// Example of a plain color with a spinner attached and transparency at 25.
        /// getSelectedColor(true) gets alpha 191, getTransparency(191) gives 25, and the result is
        /// "rgba(r,g,b,0.75)". At 0 the result is a hex string such as "#000" for black.
        /// </summary>
        private string getCssValue(bool withTransparency, bool evaluate)
        {
            // Either the Transparent item or a 100% transparency setting gives the CSS keyword,
            // but only when transparency is enabled.
            if (transparentEnabled && SelectedItem!=null && (getSelectedColor(true) == Color.Transparent || getTransparency(getSelectedColor(true)) == 100))
            {
                return "transparent";
            }
            else {

                if (SelectedItem == null)
                    return ColorToHexString(Color.Black);
                else if (SelectedItem is DerivedNamedColor && !evaluate)
                {
                    // Without evaluation, a derived color is written as its own CSS expression
                    // instead of a resolved color.
                    return (SelectedItem as DerivedNamedColor).CssValue;
                }
                else
                    if (!evaluate || !SelectedIsDerived)
                    {
                        // transp is nonzero only when getSelectedColor applied the spinner alpha,
                        // which needs a spinner and a nonzero transparency. Without a spinner, hex
                        // output is returned.
                        int transp = getTransparency(getSelectedColor(true));
                        //this is exception for backgrounds
                        if (transparency != 0 && withTransparency != false && transp != 0)
                            return ColorToRGBAString(getSelectedColor(false), transparency);
                        else
                            return ColorToHexString(getSelectedColor(false));
                    }
                    else
                    {
                        // For a derived entry, getEvaluatedColor never applies the spinner value,
                        // so transp reflects the entry's own alpha. The opacity written comes from
                        // the transparency field, which SetDerivedColor and OnSelectedIndexChanged
                        // set from that same alpha.
                        int transp = getTransparency(getEvaluatedColor(true));
                        if ((transparency != 0 || transp != 0) && withTransparency)
                            return ColorToRGBAString(getEvaluatedColor(true), transparency);
                        else
                            return ColorToHexString(getEvaluatedColor(false));
                    }
            }
        }

        private void setCssValue(string value)
        {
            lockEvents();
            try
            {
                ColorCssValue cssColor;
                // An empty value means transparent when that option is enabled.
                if (String.IsNullOrEmpty(value) && TransparentEnabled)
                    cssColor = new ColorCssValue(System.Drawing.Color.Transparent);
                else 
                    cssColor = new ColorCssValue(value);

                // showCode is true, so the hex code box also shows the parsed color.
                SetColor(cssColor, true);
                if (!cssColor.IsDerivedValue)
                {
                    // An opaque CSS color resets the spinner to 0, so an earlier transparency is
                    // not applied to it.
                    if (cssColor.Color.A == 255)
                    {
                        showTransparency(0);
                    }
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Rebuilds every item from scratch, which drops the selection and the unknown entry.
        /// Callers that need to keep the current color must take it first and select it again
        /// afterwards, as deleteCustomColor does.
        /// </summary>
        private void fillColors()
        {
            // Items.Clear removes any inserted unknown entry, so its index is reset first.
            _UnknownColorIndex = -1;
            BeginUpdate();
            try
            {
                Items.Clear();
                List<Color> list = new List<Color>();
                Type t = typeof(Color);
                // Only static public properties of type Color are taken. Transparent is skipped
                // here because it is added separately, and only when enabled.
                System.Reflection.PropertyInfo[] p = t.GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                foreach (System.Reflection.PropertyInfo item in p)
                {
                    if (item.PropertyType.Equals(typeof(Color)))
                    {
                        // The property is static, so the target argument is ignored.
                        Color color = (Color)item.GetValue(t, null);
                        if (color.Name != "Transparent")
                            list.Add(color);
                    }
                }
                // List order is predefined, then custom, then Transparent when enabled, then the
                // sorted system colors. OnDrawItem's separator math assumes custom colors sit at
                // the start.
                list.Sort(new Border.HSB_ColorComparer());

                if (PredefinedColors != null)
                {
                    foreach (Quaretix.InShop.Designer.GUI.Components.NamedColor c in PredefinedColors)
                    {
                        Items.Add(c);
                    }
                }

                if (CustomColors != null)
                {
                    foreach (Quaretix.InShop.Designer.GUI.Components.NamedColor c in CustomColors)
                    {
                        Items.Add(c);
                    }
                }

                if (TransparentEnabled)
                {
                    Items.Add(Color.Transparent);
                    isTransparentInList = true;
                }

                foreach (Color c in list)
                    Items.Add(c);
            }
            finally
            {
                EndUpdate();
            }

        }

        /// <summary>
        /// Each row is drawn as a 25 pixel swatch inset by 2 pixels, followed by its name starting
        /// 30 pixels from the left. Custom rows get extra shading and a line under the last one
        /// while the list is open.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The index is -1 when the closed box has no selection, so only the background is
            // drawn.
            if (e.Index == -1)
                return;

            // The separator is the index of the last custom color, or of the last predefined-free
            // custom row when an unknown entry sits at index 0. It is -1 when there are no custom
            // colors.
            int separator = -1;
            if (CustomColors != null)
                separator = CustomColors.Count - 1;
            if (_UnknownColorIndex != -1)
                separator++;

            // Custom rows are shaded only while the list is open and the row is not highlighted,
            // so the closed box and the selection keep their normal look.
            if (CustomColors != null && e.Index <= separator && (_UnknownColorIndex == -1 || e.Index != _UnknownColorIndex) && DroppedDown && ((e.State & DrawItemState.Selected) != DrawItemState.Selected))
            {
                e.Graphics.FillRectangle(Brushes.PeachPuff, e.Bounds);
            }

            Color c;
            string itemName = string.Empty;

            // Color items use Color.Name, which is a hex ARGB text for unnamed colors. NamedColor
            // items use their CustomName and Value.
            if (Items[e.Index] is Color)
            {
                c = ((Color)Items[e.Index]);
                itemName = c.Name;
            }
            else if (Items[e.Index] is Quaretix.InShop.Designer.GUI.Components.NamedColor)
            {
                itemName = (Items[e.Index] as Quaretix.InShop.Designer.GUI.Components.NamedColor).CustomName;
                c = (Items[e.Index] as Quaretix.InShop.Designer.GUI.Components.NamedColor).Value;
            }
            else
                c = Color.Empty;

            Color color = c;
            Rectangle r = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 25, e.Bounds.Height - 5);
            bool isTransparentMarked = false;

            // Transparent is shown as a light gray swatch with a cross, because filling with
            // Color.Transparent would leave the box empty.
            if (color == Color.Transparent)
            {
                color = Color.LightGray;
                isTransparentMarked = true;
            }

            e.Graphics.FillRectangle(new SolidBrush(color), r);
            e.Graphics.DrawRectangle(SystemPens.WindowFrame, r);

            //if color is stored in customColors, replace color name by user defined name
            if (CustomColors != null)
            {
                // A custom name replaces the item name only when the list position lines up with
                // the custom list position. A predefined or system entry whose color equals a
                // custom one therefore keeps its own name.
                int ccIndex = CustomColors.IndexOf(c);
                if (ccIndex > -1)
                {
                    // The list index and the CustomColors index match unless an unknown color
                    // entry was inserted at index 0, which shifts every custom entry down by one.
                    if (ccIndex == e.Index || (_UnknownColorIndex > -1 && ccIndex == (e.Index - 1)))
                    {
                        itemName = CustomColors[ccIndex].CustomName;
                        // Draws the dividing line under the last custom row, and only while the
                        // list is open.
                        if (e.Index == separator && DroppedDown)
                        {
                            e.Graphics.DrawLine(SystemPens.WindowFrame, e.Bounds.X, e.Bounds.Bottom - 1, e.Bounds.Right, e.Bounds.Bottom - 1);
                        }
                    }
                }
            }
            if (isTransparentMarked)
            {
                e.Graphics.DrawLine(System.Drawing.Pens.Black, r.X, r.Y, r.X + r.Width, r.Y + r.Height);
                e.Graphics.DrawLine(System.Drawing.Pens.Black, r.X, r.Y + r.Height, r.X + r.Width, r.Y);
                itemName = transparentName;
            }

            // Applied last, so the unknown row shows unknownColorName even when its color is
            // Transparent or equals a custom color.
            if (_UnknownColorIndex != -1)
                if (e.Index == _UnknownColorIndex)
                    itemName = unknownColorName;

            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags = StringFormatFlags.NoWrap;

                // The text uses the highlight text brush on the selected row and the control text
                // brush elsewhere. It is cut off with an ellipsis rather than wrapped.
                e.Graphics.DrawString(itemName, Font, ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText, new Rectangle(e.Bounds.X + 30, e.Bounds.Y, e.Bounds.Width - 30, e.Bounds.Height), sf);
            }
        }

        /// <summary>
        /// Only the Transparent item is added or removed. The current selection index is not
        /// updated here.
        /// </summary>
        private void setTransparentEnabled(bool value)
        {
            if (value)
            {
                if (!isTransparentInList)
                {
                    // Inserted at index 1 and not 0, so it does not displace an unknown color
                    // entry at index 0.
                    Items.Insert(Math.Min(1, Items.Count), Color.Transparent);
                    isTransparentInList = true;
                    Invalidate();
                }
            }
            else
            {
                if (isTransparentInList)
                {
                    int index = -1;
                    // Transparent is usually at index 0 or 1, so those are checked before a full
                    // scan.
                    if (Items[0] is Color && (Color)Items[0]== Color.Transparent)
                        index = 0;
                    else if (Items[1] is Color && (Color)Items[1]== Color.Transparent)
                        index = 1;
                    else
                        index = GetColorIndex(Color.Transparent);

                    if (index != -1)
                    {
                        Items.RemoveAt(index);
                        isTransparentInList = false;
                        Invalidate();
                    }
                }
            }
        }

        private int getTransparency(Color color)
        {
            if (color.A == 255)
                return 0;
            else
            {
                double d = (double)color.A;
                // Converts alpha 0..255 to a transparency of 0..100 percent, rounded. For example,
                // A = 128 gives round(50.2) = 50, so the result is 50, and A = 0 gives 100.
                int result = 100 - (int)(Math.Round(d * 100 / 255));
                return result;
            }
        }

        /// <summary>
        /// Converts a transparency percentage to a CSS opacity. For example, 25 gives 0.75 and 100
        /// gives 0.
        /// </summary>
        private static double getOpacity(int transparency)
        {
            return ((100 - transparency) / 100.0);
        }

        private string ColorToRGBAString(Color c, int transparency)
        {
            double opacity = getOpacity(transparency);
            // The "f2" format uses the current culture, so a decimal comma is replaced to keep the
            // CSS valid. For example, 25% transparency gives "0.75".
            string sOpacity = string.Format("{0:f2}", opacity).Replace(",", ".");
            string result = string.Format("rgba({0},{1},{2},{3})", c.R, c.G, c.B, sOpacity);

            return result;
        }

        /// <summary>
        /// Returns the first item whose ARGB equals c, scanning from index 0. Custom entries come
        /// before system colors, so a custom color wins over an equal system color, and the unknown
        /// entry at index 0 wins over both. Derived entries never match.
        /// </summary>
        private int GetColorIndex(Color c)
        {
            for (int i = 0; i <= Items.Count - 1; i++)
            {
                Color item = Color.Empty;
                if (Items[i] is Color)
                    item = (Color)Items[i];
                else if(Items[i] is Quaretix.InShop.Designer.GUI.Components.NamedColor && !(Items[i] is DerivedNamedColor))
                    item = (Items[i] as Quaretix.InShop.Designer.GUI.Components.NamedColor).Value;
                
                if (!item.Equals(Color.Empty))
                {
                    // Channels are compared instead of using Color equality, which also compares
                    // names, so a known color matches an equal ARGB value.
                    if (item.R == c.R &&
                        item.G == c.G &&
                        item.B == c.B &&
                        item.A == c.A)
                        return i;
                }
            }

            return -1;
        }

        private string ColorToHexString(Color c)
        {
            // Uses the three-digit form when every channel has matching nibbles. For example,
            // 0xFF,0x88,0x00 gives "#f80", while 0xFF,0x80,0x00 stays "#ff8000".
            string s = string.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
            if (s[0] == s[1] && s[2] == s[3] && s[4] == s[5])
                return "#" + s[0].ToString() + s[2].ToString() + s[4].ToString();
            else
                return "#" + s;
        }

        /// <summary>
        /// Used by getSelectedColor and getEvaluatedColor to turn the spinner percentage into an
        /// alpha. For example, 25 gives round(191.25) = 191.
        /// </summary>
        private static int getAlpha(int transparency)
        {
            // This is the inverse of getTransparency, taking percent back to alpha. For example,
            // 50 gives round(127.5) = 128 (round-half-to-even), so a round trip of 50 returns 50.
            return (int)(Math.Round(255 * (100 - transparency) / 100.0));
        }

        /// <summary>
        /// The spinner alpha replaces the item's alpha rather than combining with it. It is applied
        /// only when a spinner is attached and transparency is nonzero.
        /// </summary>
        private Color getSelectedColor(bool withTransparency)
        {
            Color c = Color.Empty;
            if (SelectedItem != null && SelectedItem is Color)
                c = ((Color)SelectedItem);
            else if (SelectedItem != null && SelectedItem is Quaretix.InShop.Designer.GUI.Components.NamedColor)
                c = (SelectedItem as Quaretix.InShop.Designer.GUI.Components.NamedColor).Value;
            else
                c= Color.Empty;

            if (withTransparency && numTransparency != null && transparency != 0)
            {
                int alpha = getAlpha(transparency);
                c = Color.FromArgb(alpha, c);
            }

            return c;
        }

        protected override void OnSelectedItemChanged(EventArgs e)
        {
            base.OnSelectedItemChanged(e);
            
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
        }

        public new object SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }
            set
            {
                base.SelectedItem = value;
            }
        }

        public override int SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                base.SelectedIndex = value;
            }
        }

        /// <summary>
        /// The spinner transparency is never applied to a derived entry. With withTransparency
        /// false, the alpha is forced to 255, so callers always get an opaque color.
        /// </summary>
        private Color getEvaluatedColor(bool withTransparency)
        {
            Color c = Color.Empty;
            if (SelectedItem != null)
            {
                if (SelectedItem is Quaretix.InShop.Designer.GUI.Components.NamedColor)
                {
                    Quaretix.InShop.Designer.GUI.Components.NamedColor sc = (SelectedItem as Quaretix.InShop.Designer.GUI.Components.NamedColor);
                    c = sc.Value;
                }
                else if (SelectedItem is Color)
                {
                    c = (Color)SelectedItem;
                }
            }
            if (withTransparency && transparency != 0 && !SelectedIsDerived)
            {
                int alpha = getAlpha(transparency);
                c = Color.FromArgb(alpha, c);
            }

            if (!withTransparency && c.A != 255)
                c = Color.FromArgb(255, c);
            return c;
        }

        /// <summary>
        /// Looks the string up with "Normal" and the key prefixed by "CssColorSettingComponent.".
        /// </summary>
        private string getText(string key)
        {
            if (infrastructure != null && infrastructure.LanguageManager != null)
                return infrastructure.LanguageManager.GetString("Normal", "CssColorSettingComponent." + key);
            else
                return key;
        }
        #endregion

        #region events
        /// <summary>
        /// Opens the color dialog preset to the opaque selected color. On OK, a color that is new
        /// to the dialog's custom slots and to CustomColors is named by the user, added to
        /// CustomColors and the list is refilled. The dialog color is then selected in every case,
        /// and the transparency field keeps its value.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (colorDialog == null)
                colorDialog = new ColorDialog();

            colorDialog.Color = getSelectedColor(false);
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // The custom slots are read after the dialog closes, so they include any slot the
                // user stored during this opening.
                int[] originalValues = (colorDialog.CustomColors.Clone() as int[]);

                if (isNewCustomColor(colorDialog.Color, originalValues))
                {
                    int countCustomColors = 0;
                    if (CustomColors != null)
                        countCustomColors = CustomColors.Count;

                    String captionNewColorName = getText("captionNewColorName");
                    String captionPanelNewColorName = getText("captionPanelNewColorName");
                    String labelInsertNewColorName = getText("labelInsertNewColorName");
                    if (string.IsNullOrEmpty(labelInsertNewColorName))
                        labelInsertNewColorName = "Zadejte název vlastní barvy:";

                    // The localized text's {0} placeholder receives the count plus one. For
                    // example, with three custom colors it becomes 4.
                    string defCustomColorName = string.Format(getText("defCustomColorName"), countCustomColors + 1);
                    string input = defCustomColorName;

                    // The color is added only when the query returns true, and it is stored under
                    // the entered name.
                    if (InputQuery.Show(captionNewColorName, captionPanelNewColorName, captionPanelNewColorName, labelInsertNewColorName, defCustomColorName, infrastructure, out input))
                    {
                        Quaretix.InShop.Designer.GUI.Components.NamedColor v = new Quaretix.InShop.Designer.GUI.Components.NamedColor(input, colorDialog.Color);
                        if (CustomColors == null)
                        {
                            CustomColors = new Quaretix.InShop.Designer.GUI.Components.NamedColorList();
                        }
                        CustomColors.Add(v);
                        fillColors();
                        RaiseCustomColorsChanged();
                    }
                }
                // Called outside any lock, so OnColorSelected is raised once here.
                SetColor(colorDialog.Color, true);
            }
        }

        private void RaiseCustomColorsChanged()
        {
            if (OnCustomColorsChanged != null)
                OnCustomColorsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Example: R=0x10, G=0x20, B=0x30 gives 0x30*65536 + 0x20*256 + 0x10 = 3153936, which is
        /// 0x302010. That value is then searched for among the dialog's stored slots.
        /// </summary>
        private bool isNewCustomColor(Color value, int[] dialogColors)
        {

            int code = value.ToArgb();
            //the color dialog stores custom colors as BGR values without alpha
            code = value.B * 256 * 256 + value.G * 256 + value.R;

            //is in dialog
            int index = Array.IndexOf(dialogColors, code);
            // A color counts as new only if the user also stored it among the dialog's custom
            // colors and it is not already in CustomColors.
            if (index == -1)
                return false;

            //is in customColors
            if (CustomColors == null)
                return true;
            index = CustomColors.IndexOf(value);
            if (index == -1)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Values outside 0..100 are ignored. Setting the spinner Value raises ValueChanged when
        /// the value differs, which goes through setTransparency and then colorValueChanged, so the
        /// lock decides whether OnColorSelected fires.
        /// </summary>
        private void showTransparency(int value)
        {
            if (value >= 0 && value <= 100)
            {
                transparency = value;
                if (numTransparency != null)
                {
                    numTransparency.Value = value;
                    // Only a value shown while the spinner is editable is remembered as the user's
                    // choice.
                    if (numTransparency.Enabled) 
                        _userDefinedTransparency = value;
                }
            }
        }

        private void restoreUserTransparency()
        {
            showTransparency(_userDefinedTransparency);
        }

        /// <summary>
        /// Runs under the lock so that tbColorCode_TextChanged ignores text written here. The text
        /// is compared first to avoid needless TextChanged calls.
        /// </summary>
        private void showColorCode(Color color)
        {
            lockEvents();
            try
            {
                ColorCssValue c = new ColorCssValue(color);
                if (tbColorCode != null && tbColorCode.Text != c.HexaRGB)
                {
                    tbColorCode.Text = c.HexaRGB;
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// A derived value is looked up among derived entries by its raw text, while any other
        /// value is matched by its ARGB color.
        /// </summary>
        private void SetColor(ColorCssValue cssColor, bool showCode)
        {
            if (!cssColor.IsDerivedValue)
                SetColor(cssColor.Color, showCode);
            else
            {
                //process derived color
                SetDerivedColor(cssColor, showCode); 
            }
        }

        /// <summary>
        /// Example: a color with A=128 is matched as its opaque form, and the transparency is set
        /// to 50. An opaque color leaves the transparency field and the spinner as they were.
        /// </summary>
        private void SetColor(Color color, bool showCode)
        {
            Color temp = color;

            // The alpha is moved into the transparency spinner and the item is matched as opaque,
            // because list entries are opaque.
            if (color.A != 255 && color != Color.Transparent)
            {
                temp = Color.FromArgb(255, color);
                this.transparency = getTransparency(color);
                showTransparency(this.transparency);
            }
            

            int index = GetColorIndex(temp);

            lockEvents();
            try
            {
                if (index > -1)
                    SelectedIndex = index;
                else
                {

                    // A color not in the list takes the single unknown entry at index 0, which is
                    // reused rather than added again.
                    if (_UnknownColorIndex == -1)
                    {
                        Items.Insert(0, temp);
                        _UnknownColorIndex = 0;
                    }
                    else
                        Items[_UnknownColorIndex] = temp;

                    // Assigning the same index would not redraw the changed item, so the control
                    // is invalidated instead.
                    if (SelectedIndex != 0)
                        SelectedIndex = _UnknownColorIndex;
                    else
                    {
                        Invalidate();
                    }
                }
                // A plain color can be edited as hex, unlike a derived entry, which makes the box
                // read-only.
                if (tbColorCode != null)
                    tbColorCode.ReadOnly = false;

                // The spinner is turned off while Transparent is selected, because a percentage
                // means nothing for it.
                if (transparentEnabled && numTransparency != null)
                    numTransparency.Enabled = temp != Color.Transparent;
            }
            finally
            {
                unlockEvents();
            }

            // The selection change inside the lock raised nothing, so this is the only
            // notification when the caller holds no lock. Under setCssValue's lock it is
            // suppressed too.
            colorValueChanged(); //event

            if (showCode)
                showColorCode(color);
        }

        /// <summary>
        /// Returns the first derived entry whose UID or CSS expression equals the raw text, or -1
        /// when the value is not derived or nothing matches.
        /// </summary>
        private int GetDerivedColorIndex(ColorCssValue cssColor)
        {
            if (!cssColor.IsDerivedValue)
                return -1;
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i] is DerivedNamedColor)
                {
                    DerivedNamedColor item = (Items[i] as DerivedNamedColor);
                    if (item.UID == cssColor.RawValue || item.CssValue == cssColor.RawValue)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
        private void SetDerivedColor(ColorCssValue cssColor, bool showCode)
        {
            int index = GetDerivedColorIndex(cssColor);
            lockEvents();
            try
            {
                Color c;

                if (index > -1)
                    SelectedIndex = index;
                else
                {
                    // A derived value not found in the list gets a fresh UID and is resolved
                    // against the predefined colors.
                    DerivedNamedColor otherItem = new DerivedNamedColor(Guid.NewGuid().ToString(), string.Empty, cssColor.RawValue, this._predefinedColors);
                    if (_UnknownColorIndex == -1)
                    {
                        Items.Insert(0, otherItem);
                        _UnknownColorIndex = 0;
                    }
                    else
                        Items[_UnknownColorIndex] = otherItem;

                    if (SelectedIndex != 0)
                        SelectedIndex = _UnknownColorIndex;
                    else
                    {
                        Invalidate();
                    }
                }
                if (tbColorCode != null)
                    tbColorCode.ReadOnly = true;

                // withTransparency is false here, so c carries the derived entry's own alpha and
                // not the spinner's. The spinner is disabled because derived entries ignore it.
                c = getSelectedColor(false);
                if (numTransparency != null)
                    numTransparency.Enabled = false;
                if (c.A != 255 && c != Color.Transparent)
                {
                    this.transparency = getTransparency(c);
                    showTransparency(this.transparency);
                }
                if (showCode)
                    showColorCode(c);

            }
            finally
            {
                unlockEvents();
            }
            colorValueChanged(); //event
            
        }

        /// <summary>
        /// The button does the same as the dialog flow in button1_Click.
        /// </summary>
        private void _newColorButton_Click(object sender, EventArgs e)
        {
            button1_Click(sender, e);
        }

        /// <summary>
        /// Typed text is applied without rewriting the box, because showCode is false, and without
        /// a lock, so a valid code raises OnColorSelected.
        /// </summary>
        private void tbColorCode_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked)
                return;

            // Text is parsed only once it is 7 characters long, a '#' followed by six hex digits.
            // Partial input is ignored.
            if (tbColorCode != null && tbColorCode.Text.Length == 7)
            {
                ColorCssValue c = new ColorCssValue(tbColorCode.Text);
                if (!c.IsInvalid)
                {
                    SetColor(c.Color, false);
                }
            }
        }

        /// <summary>
        /// The single place that raises OnColorSelected for value changes. It does nothing while
        /// events are locked or in the designer.
        /// </summary>
        private void colorValueChanged()
        {
            if (!eventsLocked && OnColorSelected != null)
                OnColorSelected(this, EventArgs.Empty);
        }

        /// <summary>
        /// Also runs for selection changes made from code inside a lock. In that case the user
        /// transparency is not restored and no event is raised, but the spinner state, the code box
        /// and the delete button are still updated.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            Color c = getSelectedColor(false);

            bool enableRestored=false;

            if (numTransparency != null)
            {
                // The earlier enabled state is recorded so the user's own transparency is restored
                // only when the spinner goes from disabled to enabled.
                enableRestored = numTransparency.Enabled;
                numTransparency.Enabled = !(c == Color.Transparent || SelectedIsDerived);
            }

            // && binds tighter than ||, so this runs for a translucent color that is not
            // Transparent, or for any derived entry. An opaque derived entry therefore shows 0.
            if (c.A != 255 && c != Color.Transparent || SelectedIsDerived)
            {
                showTransparency(this.getTransparency(c));
            }

            if (!eventsLocked && !SelectedIsDerived)
            {
                if (!enableRestored && numTransparency != null && numTransparency.Enabled)
                {
                    restoreUserTransparency();
                }
            }

            // The code box is refreshed on every selection change. showColorCode takes its own
            // lock.
            showColorCode(c);
           
            if (btnRemoveCustom != null)
                btnRemoveCustom.Visible = canDeleteColor(SelectedIndex);
            // Passes on the event args it received, where colorValueChanged passes
            // EventArgs.Empty.
            if (!eventsLocked && OnColorSelected != null)
                OnColorSelected(this, e);
        }

        /// <summary>
        /// Only NamedColor items that are not derived can be deleted. Color items, which include
        /// system colors, Transparent and the unknown entry, never can.
        /// </summary>
        private bool canDeleteColor(int comboIndex)
        {
            //nothing selected
            if (comboIndex < 0)
                return false;

            //custom colors
            if (Items[comboIndex] is Quaretix.InShop.Designer.GUI.Components.NamedColor && !(Items[comboIndex] is DerivedNamedColor))
                return true;
            //derived colors and system color are nonremovable
            return false;
        }

        private void btnRemoveCustom_Click(object sender, EventArgs e)
        {
            deleteCustomColor(SelectedIndex);
        }

        /// <summary>
        /// Runs both for user edits and for changes made by showTransparency.
        /// </summary>
        private void numTransparency_ValueChanged(object sender, EventArgs e)
        {
            if (numTransparency != null)
                setTransparency((int)numTransparency.Value);
        }

        private void setTransparency(int value)
        {
            transparency = value;
            colorValueChanged();
        }

        /// <summary>
        /// Ignores -1 and any item that is not a plain custom NamedColor, so the delete button does
        /// nothing on other rows.
        /// </summary>
        private void deleteCustomColor(int comboIndex)
        {
            if (comboIndex != -1)
            {
                if (Items[comboIndex] is Quaretix.InShop.Designer.GUI.Components.NamedColor && !(Items[comboIndex] is DerivedNamedColor))
                    deleteCustomColor(Items[comboIndex] as Quaretix.InShop.Designer.GUI.Components.NamedColor);
            }
        }

        /// <summary>
        /// After removal and refill, SetColor selects the backed-up color again. It lands on an
        /// equal remaining entry or goes into the unknown entry, and OnColorSelected is raised
        /// because no lock is held.
        /// </summary>
        private void deleteCustomColor(Quaretix.InShop.Designer.GUI.Components.NamedColor color)
        {
            if (CustomColors != null)
            {
                int index = CustomColors.IndexOf(color);
                if (index != -1)
                {
                    Color backup = getSelectedColor(false);
                    CustomColors.RemoveAt(index);
                    fillColors();
                    // fillColors drops the selection, so the current, now possibly unknown, color
                    // is selected again.
                    SetColor(backup, true);
                    RaiseCustomColorsChanged();
                }

            }
        }

        private void deleteCustomColor(Color value)
        {
            if (CustomColors != null)
            {
                // The color is taken before fillColors clears the list, because the selection is
                // lost there.
                Color backup = getSelectedColor(false);
                int index = CustomColors.IndexOf(value);
                if (index != -1)
                {
                    CustomColors.RemoveAt(index);
                    fillColors();
                    SetColor(backup, true);
                    RaiseCustomColorsChanged();
                }

            }
        }


        /// <summary>
        /// Gives #aarrggbb with alpha first for translucent colors, and always six hex digits
        /// otherwise, with no short form. For example, red at A=128 gives "#80ff0000".
        /// </summary>
        private string ColorToHexStringForIE8(Color c)
        {
            if (c.A != 255)
            {
                string s0 = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.A, c.R, c.G, c.B).ToLower();
                return "#" + s0;
            }
            else
            {
                string s = string.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
                return "#" + s;
            }
        }

        /// <summary>
        /// Takes the transparency from the color's own alpha and not from the spinner. For example,
        /// A=128 gives 50, so the opacity is 0.50.
        /// </summary>
        private string ColorToRGBAString(Color c)
        {
            int transparency = getTransparency(c);
            return ColorToRGBAString(c, transparency);
        }

        /// <summary>
        /// Translucent colors become rgba text and opaque ones become six-digit hex.
        /// </summary>
        private string ColorToHexStringForSVG(Color c)
        {
            if (c.A != 255)
            {
                string s0 = ColorToRGBAString(c);
                return s0;
            }
            else
            {
                string s = string.Format("{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B).ToLower();
                return "#" + s;
            }
        }

        /// <summary>
        /// Transparent is caught first because it is stored as white with alpha 0. Without this
        /// check it would become "#00ffffff" instead of all zeros. Empty gives an empty string.
        /// </summary>
        private string colorToIE8String(Color color)
        {
            if (color == Color.Empty)
                return string.Empty;
            else if (color == Color.Transparent)
                return "#00000000";
            else
                return ColorToHexStringForIE8(color);
        }

        /// <summary>
        /// Transparent gives the hex form "#00000000" here rather than "rgba(255,255,255,0.00)".
        /// </summary>
        private string colorToSVGString(Color color)
        {
            if (color == Color.Empty)
                return string.Empty;
            else if (color == Color.Transparent)
                return "#00000000";
            else return ColorToHexStringForSVG(color);
        }

        #endregion
    }
}
