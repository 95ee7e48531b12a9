/*
 * Draws one filter condition as a single line: the field name and operator symbol in the control
 * font, followed directly by the value in bold.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Podminka ve schematu filtru: jeden radek s obrazkem, nazvem pole, operatorem a hodnotou.
    /// </summary>
    public class FilterVisualiserSelectCondition : FilterVisualiserItem
    {
        private string operatorValue = string.Empty;

        public FilterVisualiserSelectCondition()
        {
            // The control has only one row, so its height is exactly the 24 px header.
            Height = HeaderHeight;
        }

        protected override int HeaderHeight
        {
            get { return 24; }
        }

        /// <summary>
        /// Zobrazena hodnota podminky
        /// </summary>
        public string OperatorValue
        {
            get { return operatorValue; }
            // Null is stored as an empty string, and the row repaints.
            set { operatorValue = value ?? string.Empty; Invalidate(); }
        }

        protected override void PaintContent(Graphics graphics, Rectangle bounds, Color textColor)
        {
            // The bold font is created for each paint and disposed at the end of the block.
            using (Font boldFont = new Font(Font, FontStyle.Bold))
            {
                string text = FriendlyName + " " + OperatorSymbol + " ";
                // NoPadding is used for both measuring and drawing, so the value starts exactly
                // where the prefix ends.
                Size textSize = TextRenderer.MeasureText(graphics, text, Font, bounds.Size, TextFormatFlags.NoPadding);
                TextRenderer.DrawText(graphics, text, Font, bounds, textColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis);
                // If the prefix is wider than the bounds, the value width clamps to 0; for
                // example, bounds 200 px wide and a 150 px prefix leave 50 px for the value.
                Rectangle valueBounds = new Rectangle(bounds.X + textSize.Width, bounds.Y, System.Math.Max(0, bounds.Width - textSize.Width), bounds.Height);
                TextRenderer.DrawText(graphics, OperatorValue, boldFont, valueBounds, textColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
