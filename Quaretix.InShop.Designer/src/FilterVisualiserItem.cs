/*
 * Subclasses supply HeaderHeight, which both OnLayout and OnPaint use to place the button, image
 * and texts. Each appearance setter stores its value and calls Invalidate, so OnPaint redraws from
 * the fields. OnPaint highlights the header when the item is selected, draws the image, sizes a
 * text rectangle that leaves room for the button and hands that rectangle to PaintContent. A left
 * press arms a drag, a long enough move fires it, and a release disarms it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Spolecny zaklad prvku schematu filtru (uzel a podminka): obrazek, nazvy, oznaceni, tlacitko
    /// Odstranit v pravem hornim rohu a zahajeni tazeni mysi (BeginDrag, pak DoDragDrop s prvkem).
    /// Vlastni kresleni resi potomci v PaintContent.
    /// </summary>
    public abstract class FilterVisualiserItem : Panel
    {
        private ImageList imageList;
        /// <summary>
        /// -1 means no image; OnPaint draws one only when the index lies inside the list's image
        /// range.
        /// </summary>
        private int imageIndex = -1;
        private string operatorSymbol = string.Empty;
        private string friendlyName = string.Empty;
        private bool selected;
        private Point mouseDownPoint = Point.Empty;
        /// <summary>
        /// Set only by a left-button press and cleared on release or when a drag starts, so one
        /// press starts at most one drag.
        /// </summary>
        private bool mouseIsDown;
        private readonly Button deleteButton;

        /// <summary>
        /// Stisknuti tlacitka Odstranit
        /// </summary>
        public event EventHandler ButtonClick;
        /// <summary>
        /// Zacatek tazeni prvku mysi; tazenym objektem je prvek sam
        /// </summary>
        public event EventHandler BeginDrag;

        protected FilterVisualiserItem()
        {
            // Double-buffered user painting; ResizeRedraw repaints the whole item on resize, so
            // the header and the gap kept for the button stay correct.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            AllowDrop = true;
            deleteButton = new Button();
            deleteButton.Size = new Size(20, 20);
            deleteButton.FlatStyle = FlatStyle.Flat;
            deleteButton.FlatAppearance.BorderSize = 0;
            deleteButton.Image = Properties.Resources.Delete;
            deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Raised again with the item as sender instead of the button, so listeners get the
            // item to delete.
            deleteButton.Click += delegate(object sender, EventArgs e) { if (ButtonClick != null) ButtonClick(this, e); };
            Controls.Add(deleteButton);
        }

        /// <summary>
        /// Vyska horniho pruhu s obrazkem a texty
        /// </summary>
        protected abstract int HeaderHeight { get; }

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; Invalidate(); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; Invalidate(); }
        }

        /// <summary>
        /// Hlavni text prvku (operator, nazev filtru)
        /// </summary>
        public string OperatorSymbol
        {
            get { return operatorSymbol; }
            // Null becomes empty, so PaintContent never receives a null text.
            set { operatorSymbol = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>
        /// Popis prvku (popis operatoru, nazev pole)
        /// </summary>
        public string FriendlyName
        {
            get { return friendlyName; }
            set { friendlyName = value ?? string.Empty; Invalidate(); }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; Invalidate(); }
        }

        public bool ButtonVisible
        {
            get { return deleteButton.Visible; }
            // Control.Visible reads false while the item itself is hidden, even if the button was
            // set visible.
            set { deleteButton.Visible = value; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Right-aligned and vertically centred in the header: with Width 200 and HeaderHeight
            // 36, the 20×20 button lands at (176, 8).
            deleteButton.Location = new Point(Width - deleteButton.Width - 4, (HeaderHeight - deleteButton.Height) / 2);
            base.OnLayout(levent);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mouseIsDown = e.Button == MouseButtons.Left;
            mouseDownPoint = e.Location;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouseIsDown = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // tazeni zacne az po posunu mysi o vic nez systemovou mez
            if (mouseIsDown && (Math.Abs(e.X - mouseDownPoint.X) > SystemInformation.DragSize.Width / 2 || Math.Abs(e.Y - mouseDownPoint.Y) > SystemInformation.DragSize.Height / 2))
            {
                // Cleared before DoDragDrop, which blocks until the drop ends, so later moves
                // cannot start a second drag.
                mouseIsDown = false;
                if (BeginDrag != null)
                    BeginDrag(this, EventArgs.Empty);
                // The item itself is the drag data, which lets a drop target take it with GetData.
                DoDragDrop(this, DragDropEffects.Move);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle header = new Rectangle(0, 0, Width, HeaderHeight);
            if (selected)
                e.Graphics.FillRectangle(SystemBrushes.Highlight, header);
            int textLeft = 4;
            if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
            {
                // Example: header 36 and 16-pixel images give y = 10, and text then starts at 4 +
                // 16 + 4 = 24.
                e.Graphics.DrawImage(imageList.Images[imageIndex], 4, (HeaderHeight - imageList.ImageSize.Height) / 2);
                textLeft += imageList.ImageSize.Width + 4;
            }
            // Reserves the button width plus 8 when it shows, else a 4-pixel margin: Width 200,
            // text at 24 and a button give 148. Math.Max stops a negative width on narrow items.
            Rectangle textBounds = new Rectangle(textLeft, 0, Math.Max(0, Width - textLeft - (ButtonVisible ? deleteButton.Width + 8 : 4)), HeaderHeight);
            // The text colour pairs with the highlight fill when the item is selected.
            PaintContent(e.Graphics, textBounds, selected ? SystemColors.HighlightText : SystemColors.ControlText);
            // Base painting runs last, so Paint event handlers draw over the item's content.
            base.OnPaint(e);
        }

        /// <summary>
        /// Vykresli texty prvku do vyhrazeneho obdelniku horniho pruhu
        /// </summary>
        protected abstract void PaintContent(Graphics graphics, Rectangle bounds, Color textColor);
    }
}
