/*
 * Draws a horizontal progress bar in two layers inside a 3-pixel inset. The first layer is a
 * gray-to-white "preloading" band sized by PreloadingValue / PreloadingMaximum. Over it the base
 * Value / Maximum is drawn, as visual-style chunks where possible, otherwise as a green gradient.
 * The Value followed by " %" is centred on top. Setting PreloadingValue repaints at once, while
 * setting PreloadingMaximum waits for the next repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Framework.Controls;

namespace Quaretix.InShop.Designer.Modules.Scheduler.Controls {
    public class ProgressBarEx : ProgressBar {

        #region promìnnì
        /// <summary>
        /// Divisor for the preloading band width, defaulting to 100.
        /// </summary>
        private int _PreloadingMaximum = 100;
        /// <summary>
        /// At 0 or below no preloading band is drawn.
        /// </summary>
        private int _PreloadingValue = 0;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region konstruktor
        public ProgressBarEx()
            : base() {
            // UserPaint with AllPaintingInWmPaint sends all drawing through OnPaint, so the native
            // bar does not paint over the custom layers.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();
        }

        public ProgressBarEx(IContainer container)
            : base() {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            container.Add(this);
            InitializeComponent();
        }
        #endregion

        #region props
        public int PreloadingValue {
            get {
                return _PreloadingValue;
            }
            set {
                // Invalidates only on a real change, so assigning the same value again costs no
                // repaint.
                if (value != _PreloadingValue) {
                    _PreloadingValue = value;
                    this.Invalidate();
                }
            }
        }

        public int PreloadingMaximum {
            get {
                return _PreloadingMaximum;
            }
            set {
                // No Invalidate here, so a new maximum becomes visible only when something else
                // triggers a repaint.
                _PreloadingMaximum = value;
            }
        }
        #endregion

        #region metody
        protected override void OnPaintBackground(PaintEventArgs pevent) {
            base.OnPaintBackground(pevent);
        }
        
        protected override void OnPaint(PaintEventArgs e) {
            // Rectangle is a struct, so rec is a copy and the Inflate below leaves ClientRectangle
            // unchanged.
            Rectangle rec = this.ClientRectangle;
            Graphics g = e.Graphics;

            if (System.Windows.Forms.ProgressBarRenderer.IsSupported) {
                ProgressBarRenderer.DrawHorizontalBar(g, rec);
            } else {
                using (Pen border = new Pen(this.ForeColor)) {
                    g.DrawRectangle(border, rec);
                }
            }

            // Shrinks 3 pixels on each side, e.g. a 200x20 client becomes 194x14 at (3,3). Both
            // bars and the text use this inner area.
            rec.Inflate(-3, -3);

            if (this.PreloadingValue > 0) {
                // Width is the preloading fraction of the inner width, e.g. 40 of 100 over 194
                // pixels gives 77.6, rounded to 78.
                Rectangle rectPreloading = new Rectangle(rec.X, rec.Y, (int)Math.Round(((float)PreloadingValue / PreloadingMaximum) * rec.Width), rec.Height);
                // Skips a zero-width rectangle, which the LinearGradientBrush constructor rejects.
                if (rectPreloading.Width > 0)
                using (LinearGradientBrush brush = new LinearGradientBrush(rectPreloading, Color.Gray, Color.White, 90f)) {
                    g.FillRectangle(brush, rectPreloading);
                }
            }
            
            if (this.Value > 0) {
                // Same scaling with the base Value and Maximum, e.g. 30 of 100 over 194 pixels
                // gives 58.2, rounded to 58.
                Rectangle rectValue = new Rectangle(rec.X, rec.Y, (int)Math.Round(((float)Value / Maximum) * rec.Width), rec.Height);
                bool useSoftMethod = false;
                if (System.Windows.Forms.ProgressBarRenderer.IsSupported) {
                    try {
                        // Any exception from the visual-style renderer falls back to the gradient
                        // below instead of breaking the paint.
                        System.Windows.Forms.ProgressBarRenderer.DrawHorizontalChunks(g, rectValue);
                    } catch {
                        useSoftMethod = true;
                    }
                }
                else {
                    useSoftMethod = true;
                }
                // The width check again keeps a zero-width rectangle away from the gradient brush.
                if (useSoftMethod && rectValue.Width > 0) {
                    // It's OK to use 'using' with GDI+ objects:
                    // http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=101644
                    using (LinearGradientBrush brush = new LinearGradientBrush(rectValue, Color.LightSeaGreen, Color.Green, 90f)) {
                        g.FillRectangle(brush, rectValue);
                    }
                }
            }

            // The label is the raw Value plus " %". It equals the filled percentage only when
            // Maximum is 100.
            String textProgress = this.Value.ToString() + " %";
            using (StringFormat stringFormat = new StringFormat()) {
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                using (Font fnt = new Font(FontFamily.GenericMonospace, 7)) {
                    // Centred in the inset rectangle without wrapping, over both bars.
                    g.DrawString(textProgress, fnt, Brushes.Black, rec, stringFormat);
                }
            }

        }
        #endregion

        #region vnitøní
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
