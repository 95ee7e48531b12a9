using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Uzel schematu filtru (filtr sam nebo logicky operator): barevny ramecek s hornim pruhem
    /// (obrazek, operator, popis); vnorene uzly a podminky se do nej dokuji pod pruh s odsazenim.
    /// </summary>
    public class FilterVisualiserSelectConditionNode : FilterVisualiserItem
    {
        private Color backgroundColor = SystemColors.Window;

        public FilterVisualiserSelectConditionNode()
        {
            Padding = new Padding(16, HeaderHeight, 2, 2);
        }

        protected override int HeaderHeight
        {
            get { return 36; }
        }

        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; BackColor = value; Invalidate(); }
        }

        /// <summary>
        /// Vyska potrebna pro pruh a vsechny vnorene prvky
        /// </summary>
        private int GetContentHeight()
        {
            int height = Padding.Vertical;
            foreach (Control child in Controls)
                if (child is FilterVisualiserItem)
                    height += child is FilterVisualiserSelectConditionNode ? ((FilterVisualiserSelectConditionNode)child).GetContentHeight() : child.Height;
            return height;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // uzel dokovany nahoru (ne posledni mezi sourozenci) ma vysku podle obsahu
            if (Dock == DockStyle.Top)
                Height = GetContentHeight();
            base.OnLayout(levent);
        }

        protected override void PaintContent(Graphics graphics, Rectangle bounds, Color textColor)
        {
            using (Pen pen = new Pen(ControlPaint.Dark(backgroundColor)))
                graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            using (Font boldFont = new Font(Font, FontStyle.Bold))
            {
                Rectangle symbolBounds = new Rectangle(bounds.X, bounds.Y + 2, bounds.Width, bounds.Height / 2);
                Rectangle nameBounds = new Rectangle(bounds.X, bounds.Y + bounds.Height / 2, bounds.Width, bounds.Height / 2);
                TextRenderer.DrawText(graphics, OperatorSymbol, boldFont, symbolBounds, textColor, TextFormatFlags.Left | TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(graphics, FriendlyName, Font, nameBounds, textColor, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
