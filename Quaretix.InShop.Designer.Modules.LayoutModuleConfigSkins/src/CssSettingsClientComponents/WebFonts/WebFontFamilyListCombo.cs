/*
 * Owner-drawn drop-down list for picking a web font family. Each row shows the family title in the
 * control font and its short description in that family's own font. The _items list is mirrored
 * into the base ComboBox items by fillCombo. When EmptyEnabled is true, fillCombo first adds an
 * empty placeholder row, which shifts every font one index down, and SelectedIndex and
 * SelectedItem undo that shift. Assigning Items or EmptyEnabled rebuilds the rows, and assigning
 * an unknown SelectedItem appends it to both lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;


namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    public class WebFontFamilyListCombo : ComboBox
    {
        /// <summary>
        /// Source list; base.Items holds the same entries in the same order, preceded by an empty
        /// string when EmptyEnabled is true.
        /// </summary>
        private List<WebFontFamilyList> _items;
        /// <summary>
        /// Defaults to true, so index 0 is reserved for the placeholder once Items is assigned.
        /// </summary>
        private bool emptyEnabled = true;
        private IContainer components = null;

        /// <summary>
        /// DropDownList prevents free typing, and OwnerDrawFixed sends all row painting through
        /// OnDrawItem.
        /// </summary>
        public WebFontFamilyListCombo()
            : base()
        {
            InitializeComponent();
            FontNotSelectedText = " nevybráno ";
            this.DoubleBuffered = true;
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownHeight = 300;
        }

        public List<WebFontFamilyList> Items
        {
            get
            {
                return _items;
            }
            set
            {
                // The reference is stored, not copied, so later changes to the caller's list
                // appear only after the next rebuild.
                _items = value;
                fillCombo();
            }
        }

        /// <summary>
        /// Hides the base property, so only callers typed as WebFontFamilyListCombo get the shifted
        /// index. With the placeholder on, base row 2 gives 1, the placeholder gives -1 and no
        /// selection gives -2.
        /// </summary>
        public new int SelectedIndex
        {
            get
            {
                if (EmptyEnabled) return base.SelectedIndex - 1;
                else return base.SelectedIndex;
            }
        }

        public String FontNotSelectedText { get; set; }
        public Boolean EmptyEnabled
        {
            get
            {
                return emptyEnabled;
            }
            set
            {
                // The rebuild clears all rows, so the current selection is lost.
                emptyEnabled = value;
                fillCombo();
            }
        }

        public new WebFontFamilyList SelectedItem
        {
            get
            {
                //vrat kateous value z indexu
                int index = base.SelectedIndex;
                // Any non-negative index passes this test. The placeholder holds a string, so the
                // as cast turns it into null, and -1 also yields null.
                if (index >= 0 || (index == 0 && !EmptyEnabled))
                {
                    if ((index < base.Items.Count) && (index > -1))
                        return base.Items[index] as WebFontFamilyList;
                    else return null;
                }
                else return null;
            }
            set
            {
                // Null selects row 0: the placeholder when enabled, otherwise the first font.
                if (value == null)
                {
                    if (base.Items.Count > 0) base.SelectedIndex = 0;
                    else base.SelectedIndex = -1;
                    return;
                }
                else
                {
                    // The search starts past the placeholder and compares ToString texts without
                    // regard to case, so a family with a matching name is reused instead of being
                    // added.
                    int startingIndex = 0;
                    if (EmptyEnabled) startingIndex = 1;
                    for (int i = startingIndex; i <= base.Items.Count - 1; i++)
                    {
                        if (String.Compare(base.Items[i].ToString(), value.ToString(), true) == 0)
                        {
                            base.SelectedIndex = i;
                            return;
                        }
                    }
                    //add this new one
                    if (_items == null) { _items = new List<WebFontFamilyList>(); fillCombo(); }
                    // If _items was null, fillCombo has just added the placeholder, so this item
                    // still lands after it. Adding to both lists keeps their indices aligned
                    // before the last row is selected.
                    _items.Add(value);
                    base.Items.Add(value);
                    base.SelectedIndex = base.Items.Count - 1;
                }
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (DesignMode) e.DrawBackground();
            // Width of the title column. For 300 px bounds the title spans x 16 to 140 after its
            // 16 px indent, and the description spans x 140 to 300.
            Int32 drawWidth = 140;
            String textZero = FontNotSelectedText;

            e.DrawBackground();
            ComboBox cb = this;
            String title = String.Empty;
            String value = String.Empty;
            // Index 0 holds a font only when there is no placeholder; otherwise title and value
            // stay empty.
            if (e.Index > 0 || (e.Index == 0 && !emptyEnabled))
            {
                var item = cb.Items[e.Index] as WebFontFamilyList;
                if (item != null)
                {
                    title = item.Title;
                    value = item.ShortDescription;
                }
            }

            // The closed box shows one line. Because cb is typed as ComboBox, cb.SelectedIndex is
            // the unshifted base index, where 0 means the placeholder.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {//vse bezi na combobox editu
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    e.Graphics.DrawString((cb.SelectedIndex == 0 && emptyEnabled) ? textZero : title,
                        cb.Font,
                        ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText,
                        e.Bounds,
                        stringFormat);
                }
                e.DrawFocusRectangle();
                return;
            }
            Rectangle rectLeft = new Rectangle(e.Bounds.X, e.Bounds.Y, drawWidth, e.Bounds.Height);
            Rectangle rectRight = new Rectangle(e.Bounds.X + drawWidth, e.Bounds.Y, e.Bounds.Width - drawWidth, e.Bounds.Height);
            Rectangle rectText = new Rectangle(e.Bounds.X + 16, e.Bounds.Y, drawWidth - 16, e.Bounds.Height);

          
            // The placeholder row in the open list is drawn in bold over a pale red gradient.
            if (e.Index == 0 && emptyEnabled)
            {
                using (Font extraFont = new Font(cb.Font, FontStyle.Bold))
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                    {
                        using (LinearGradientBrush shapebrush = new LinearGradientBrush(rectLeft,
                            Color.FromArgb(255, 220, 220),
                            SystemColors.ControlLightLight, 0.0f))
                        {
                            e.Graphics.FillRectangle(shapebrush, rectLeft);
                        }
                    }

                    e.Graphics.DrawString(textZero,
                        extraFont,
                        ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText,
                        rectText,
                        stringFormat);
                }
            }
            else
            {
                // The font is built from the family title, so the description previews that
                // typeface while the title keeps the control font.
                using (Font extraFont = new Font(title, this.Font.Size))
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                    {
                        using (LinearGradientBrush shapebrush = new LinearGradientBrush(rectLeft,
                            ControlPaint.LightLight(SystemColors.ControlLight),
                            SystemColors.ControlLightLight, 0.0f))
                        {
                            e.Graphics.FillRectangle(shapebrush, rectLeft);
                        }
                    }

                    e.Graphics.DrawString(title,
                        cb.Font,
                        ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText,
                        rectText,
                        stringFormat);

                    // Rows without a short description leave the right column blank.
                    if (!String.IsNullOrEmpty(value))
                        e.Graphics.DrawString(value,
                           extraFont,
                           ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemBrushes.HighlightText : SystemBrushes.ControlText,
                           rectRight,
                           stringFormat
                        );
                }
            }

           
            e.DrawFocusRectangle();
        }
        

        private void fillCombo()
        {
            if (DesignMode) return;
            // EndUpdate sits in finally, so repainting resumes even after the early return below.
            BeginUpdate();
            try
            {
                base.Items.Clear();
                // Clearing comes first, so a null list leaves no rows at all, not even the
                // placeholder.
                if (_items == null) return;
                if (EmptyEnabled)
                {
                    // The empty-string placeholder takes index 0, which shifts every font down by
                    // one.
                    base.Items.Add(String.Empty);
                }

                for (Int32 i = 0; i < _items.Count; i++)
                {
                    base.Items.Add(_items[i]);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
