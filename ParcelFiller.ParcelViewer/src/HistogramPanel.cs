/*
 * Draws an IHistogram as coloured bars into a bitmap shown by the docked picture box, and lets the
 * user zoom and pan a window over the histogram's value axis. The window lives in _zoom, and
 * prepareBitmap draws whatever Clone returns for that window's Min, Max and Step. Assigning a
 * non-null Histogram goes through DataChanged, which may first fit _zoom to the data. ZoomIn,
 * ZoomOut and mouse panning change _zoom and then call ViewChanged. Each redraw replaces the
 * picture box image and disposes the previous one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelViewer {
    public partial class HistogramPanel : UserControl {
        /// <summary>
        /// Visible window on the value axis, plus the bucket width (Step) passed to Clone; the
        /// defaults are 0 to 100 in steps of 10.
        /// </summary>
        private class ZoomSetting {
            public float Min = 0;
            public float Max = 100;
            public float Step = 10;
            public ZoomSetting() { }
            public ZoomSetting(float min, float max, float step) {
                Min = min; Max = max; Step = step;
            }
        }
        private ZoomSetting _zoom = new ZoomSetting();

        private IHistogram _histogram;
        public IHistogram Histogram {
            get { return _histogram; }
            // Assigning null skips the redraw, so the last image stays on screen.
            set { _histogram = value; if(value != null) DataChanged(); }
        }
        public bool AutoZoom { get; set; }

        public HistogramPanel() {
            InitializeComponent();
            AutoZoom = true;
        }

        /// <summary>
        /// _zoom must be fitted before prepareBitmap runs, because the drawing reads it. The old
        /// image is disposed only after the new one is assigned, so the picture box never holds a
        /// disposed image.
        /// </summary>
        private void DataChanged() {
            if(AutoZoom && _histogram != null) {
                _zoom = getAutoZoom();
            }
            Image oldImage = pictureBox1.Image;
            pictureBox1.Image = prepareBitmap();
            if(oldImage != null) oldImage.Dispose();
        }

        private void ViewChanged() {
            Image oldImage = pictureBox1.Image;
            pictureBox1.Image = prepareBitmap();
            if(oldImage != null) oldImage.Dispose();
        }

        /// <summary>
        /// Pads the hit extent by one current step on each side, unless it already touches the
        /// histogram bound on that side. It then widens outward to the Min and Max of the ranges
        /// that contain the padded ends. If FindRange returns null for either end, the current zoom
        /// is kept.
        /// </summary>
        private ZoomSetting getAutoZoom() {
            float min = _histogram.MinHit;
            if(min > _histogram.Min) min -= _zoom.Step;
            float max = _histogram.MaxHit;
            if (max < _histogram.Max) max += _zoom.Step;
            IHistogramRange minRange = _histogram.FindRange(min);
            IHistogramRange maxRange = _histogram.FindRange(max);
            if (minRange != null && maxRange != null) {
                float newMin = minRange.Min;
                float newMax = maxRange.Max;
                float newStep = getNewStep(newMax - newMin);
                ZoomSetting newZoom = new ZoomSetting(newMin, newMax, newStep);
                return newZoom;
            } else return _zoom;
        }

        /// <summary>
        /// Zooms about the window's midpoint, rounded to a whole value.
        /// </summary>
        public void ZoomIn() {
            float center = (float)Math.Round((_zoom.Max + _zoom.Min) / 2.0);
            ZoomIn(center);
        }
        public void ZoomOut() {
            float center = (float)Math.Round((_zoom.Max + _zoom.Min) / 2.0);
            ZoomOut(center);
        }
        /// <summary>
        /// Narrows the window by four steps and scales the left half-width so the new window sits
        /// around center. Example: window 0–100, step 10, center 50 gives rng 100, newRng 60, f 0.6
        /// and newMin floor(50−30)=20. The new step is 5 and the window becomes 20–80. The zoom
        /// stops when the range is 1 or less, or when fewer than five new steps would remain. The
        /// result is not clamped to the histogram bounds. Exceptions are caught and ignored.
        /// </summary>
        public void ZoomIn(float center) {
            try {
                float median = (_zoom.Max + _zoom.Min) / 2;
                float left = median - _zoom.Min;
                float right = _zoom.Max - median;
                float rng = _zoom.Max - _zoom.Min;
                if(rng <= 1) return;
                float newRng = rng - 4 * _zoom.Step;
                float f = newRng / rng;
                float newMin = (float)Math.Floor(center - left * f);
                float newStep = getNewStep(newRng);
                newMin = RoundByStep(newMin, newStep, false);
                float newMax = newMin + newRng;
                newMax = RoundByStep(newMax, newStep, true);
                newRng = newMax - newMin;
                if(newRng < 5 * newStep) return;
                _zoom = new ZoomSetting(newMin, newMax, newStep);
                ViewChanged();
            }
            catch(Exception) {}
        }

        /// <summary>
        /// Picks a finer step as the range shrinks: below 80 gives 5, below 50 gives 2, below 25
        /// gives 1. At 80 or more the current step is kept, so this never coarsens the step.
        /// </summary>
        private float getNewStep(float newRange) {
            float result = _zoom.Step;
            if(newRange < 80) result = 5;
            if(newRange < 50) result = 2;
            if(newRange < 25) result = 1;
            return result;
        }

        /// <summary>
        /// Returns early when the window already spans the whole histogram, then widens it by four
        /// steps around center. Unlike getNewStep, the step comes only from the new range, with 10
        /// at 80 or more. Example: window 20–80, step 5, center 50 gives newRng 80 and newMin
        /// floor(50−40)=10, so the window becomes 10–90 with step 10. The ends are clamped to the
        /// histogram, and Max is kept at least one step above Min.
        /// </summary>
        public void ZoomOut(float center) {
            try {
                if(_zoom.Min == _histogram.Min && _zoom.Max == _histogram.Max) return;
                float median = (_zoom.Max + _zoom.Min) / 2;
                float left = median - _zoom.Min;
                float right = _zoom.Max - median;
                float rng = _zoom.Max - _zoom.Min;
                if(rng <= 0) return;
                float newRng = rng + 4 * _zoom.Step;
                float f = newRng / rng;
                float newMin = (float)Math.Floor(center - left * f);
                float newMax = newMin + newRng;
                float newStep = 10;
                if(newRng < 80) newStep = 5;
                if(newRng < 60) newStep = 2;
                if(newRng < 50) newStep = 1;
                newMin = RoundByStep(newMin, newStep, false);
                newMax = RoundByStep(newMax, newStep, true);
                if(newMin < _histogram.Min) newMin = _histogram.Min;
                if(newMin >= _histogram.Max) newMin = _histogram.Max - newStep;
                if(newMax > _histogram.Max) newMax = _histogram.Max;
                if(newMax <= newMin) newMax = newMin + newStep;
                _zoom = new ZoomSetting(newMin, newMax, newStep);
                ViewChanged();
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Snaps value to a multiple of step, upward or downward. Example: 23 with step 5 gives
        /// 4.6, so it floors to 20 and ceils to 25. A non-positive step, or a quotient within
        /// epsilon of zero, returns value unchanged.
        /// </summary>
        private float RoundByStep(float value, float step, bool roundUp) {
            if(step <= 0) return value;
            float valueByStep = value / step;
            float epsilon = 0.00000001f;
            if(valueByStep == 0 || (valueByStep > 0 && valueByStep - epsilon < 0) || (valueByStep < 0 && valueByStep + epsilon > 0))
                return value;
            else if(roundUp) return (float)Math.Ceiling(valueByStep) * step;
            return (float)Math.Floor(valueByStep) * step;
        }

        /// <summary>
        /// If Clone throws, the full histogram is drawn instead of the zoomed view.
        /// </summary>
        private IHistogram getHistogramForZoom() {
            try {
                return _histogram.Clone(_zoom.Min, _zoom.Max, _zoom.Step);
            }
            catch(Exception) {
                return _histogram;
            }
        }

        /// <summary>
        /// Returns null when no histogram is set. Otherwise it returns a new bitmap sized to the
        /// picture box, and the caller becomes responsible for disposing it.
        /// </summary>
        private Bitmap prepareBitmap() {
            if(_histogram == null) return null;
            float maxPercent = _histogram.MaxPercent;
            IHistogram histogram = getHistogramForZoom();
            Bitmap bmp = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            // Labels use a font at 80% of the control's size.
            using (Font font = new Font(Font.FontFamily, Font.SizeInPoints * 0.8f)) {
                using(Graphics g = Graphics.FromImage(bmp)) {
                    g.FillRectangle(Brushes.White, new Rectangle(new Point(0, 0), bmp.Size));
                    int i = 0;
                    List<Rectangle> recs = new List<Rectangle>();
                    // For each non-null range, draws a bar coloured by the range's Min, labels its
                    // Max under the right edge, and labels its percent above the bar when
                    // positive.
                    foreach(IHistogramRange hr in histogram.Ranges) {
                        if(hr == null) continue;
                        Rectangle rec = getRectangle(histogram, hr);
                        recs.Add(rec);
                        g.FillRectangle(getBrush(hr.Min), rec);
                        g.DrawRectangle(getPen(hr.Min), rec);
                        string strRight = hr.Max.ToString();
                        SizeF sizeLabel = g.MeasureString(strRight, font);
                        g.DrawString(strRight, font, Brushes.DarkGray, rec.Right - sizeLabel.Width + 1, rec.Bottom + 2);
                        if(hr.Percent > 0) {
                            string strTop = hr.Percent.ToString("f0");
                            sizeLabel = g.MeasureString(strTop, font);
                            g.DrawString(strTop, font, Brushes.DarkGray, rec.Left + rec.Width / 2 - sizeLabel.Width / 2, rec.Top - 2 - sizeLabel.Height);
                        }
                        i++;
                    }
                    // The total hit count goes in the top-left corner.
                    string strTotal = histogram.TotalHits.ToString();
                    g.DrawString(strTotal, font, Brushes.Gray, 5, 5);
                }
            }

            return bmp;
        }

        /// <summary>
        /// Pens and brushes are parallel lists of 17 colours. getColorIndex returns at most 15, so
        /// DarkRed at index 16 is reached only through the int overloads.
        /// </summary>
        private Pen[] _pens = {Pens.Silver, Pens.Gray, Pens.LightBlue, Pens.LightYellow, Pens.LightGreen,
            Pens.LightCoral, Pens.Orchid, Pens.MediumOrchid, Pens.LightSalmon, Pens.LightPink,
            Pens.MediumVioletRed, Pens.MediumTurquoise, Pens.MediumPurple, Pens.OrangeRed, Pens.Salmon,
            Pens.Red, Pens.DarkRed};

        private Brush[] _brushes = {Brushes.Silver, Brushes.Gray, Brushes.LightBlue, Brushes.LightYellow,
            Brushes.LightGreen, Brushes.LightCoral, Brushes.Orchid, Brushes.MediumOrchid,
            Brushes.LightSalmon, Brushes.LightPink, Brushes.MediumVioletRed, Brushes.MediumTurquoise,
            Brushes.MediumPurple, Brushes.OrangeRed, Brushes.Salmon, Brushes.Red, Brushes.DarkRed};

        /// <summary>
        /// Indices past the end wrap by subtracting the length, so 20 maps to 3.
        /// </summary>
        private Pen getPen(int index) {
            while(index > _pens.GetUpperBound(0)) index -= _pens.Length;
            return _pens[index];
        }

        private Pen getPen(float minValue) {
            int index = getColorIndex(minValue);
            return _pens[index];
        }

        private Brush getBrush(int index) {
            while (index > _brushes.GetUpperBound(0)) index -= _brushes.Length;
            return _brushes[index];
        }

        private Brush getBrush(float minValue) {
            int index = getColorIndex(minValue);
            return _brushes[index];
        }

        /// <summary>
        /// Bands are 10 wide below 80, then 80 to 85 is one band, then bands are one unit wide from
        /// 85 to 95. Example: 87.5 maps to 7, and anything at 95 or above maps to 15.
        /// </summary>
        private int getColorIndex(float minValue) {
            if(minValue < 50) return 0;
            if(minValue < 60) return 1;
            if(minValue < 70) return 2;
            if(minValue < 80) return 3;
            if(minValue < 85) return 4;
            if(minValue < 86) return 5;
            if(minValue < 87) return 6;
            if(minValue < 88) return 7;
            if(minValue < 89) return 8;
            if(minValue < 90) return 9;
            if(minValue < 91) return 10;
            if(minValue < 92) return 11;
            if(minValue < 93) return 12;
            if(minValue < 94) return 13;
            if(minValue < 95) return 14;
            return 15;
        }

        /// <summary>
        /// Maps the range onto the drawn histogram's Min..Max across the width less 10 px, offset 5
        /// px, with a 2 px gap on each side. Example: width 303, span 20–80 and range 30–40 give
        /// left 53.8 and right 102.7, so the bar is x 56, width 45. Height is Percent of (height −
        /// 40), tripled when MaxPercent is below 25 and doubled below 50. It is at least 2 px, so
        /// empty ranges still show. The bottom 20 px are left for labels.
        /// </summary>
        private Rectangle getRectangle(IHistogram histogram, IHistogramRange range) {
            float hSpace = this.ClientSize.Width - 10;
            float vSpace = this.ClientSize.Height - 40;
            float totalRange = histogram.Max - histogram.Min;
            float f = this.ClientRectangle.Left + 5;
            float left = f + (range.Min - histogram.Min) / totalRange * hSpace;
            float right = f + (range.Max - histogram.Min) / totalRange * hSpace;
            float heightFactor = 1;
            if(histogram.MaxPercent < 50) heightFactor = 2;
            if(histogram.MaxPercent < 25) heightFactor = 3;
            float bottom = this.ClientRectangle.Bottom - 20;
            float heightFactored = vSpace * range.Percent / 100 * heightFactor;
            if(heightFactored < 2) {
                heightFactored = 2;
            }
            float top = bottom - heightFactored;
            float width = right - left - 4;
            Rectangle rec = new Rectangle((int)Math.Round(left + 2), (int)Math.Round(top), (int)Math.Round(width), (int)Math.Round(heightFactored));
            return rec;
        }

        private void pictureBox1_MouseClick(object sender, MouseEventArgs e) {
            if(_histogram == null) return;
            // Maps the click's x linearly onto the zoom window: window 20–80, width 300, x 150
            // gives 50. Only Ctrl+left (zoom in) and Ctrl+right (zoom out) act.
            float value = _zoom.Min + (_zoom.Max - _zoom.Min) * e.Location.X / this.ClientSize.Width;
            bool isCtrlPressed = (Control.ModifierKeys & Keys.Control) == Keys.Control;
            if(isCtrlPressed) {
                if(e.Button == MouseButtons.Left) ZoomIn(value);
                else if (e.Button == MouseButtons.Right) ZoomOut(value);
            }
        }

        /// <summary>
        /// Drag state: set on mouse down, cleared on mouse up.
        /// </summary>
        private bool _mouseIsDown = false;
        private Point _lastMousePoint = new Point(0, 0);
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e) {
            _mouseIsDown = true;
            _lastMousePoint = e.Location;
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e) {
            _mouseIsDown = false;
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e) {
            if(_mouseIsDown) {
                if(this.ClientSize.Width == 0 || _histogram == null) return;
                // The pixel delta is converted to value units over the full histogram span,
                // halved, then truncated toward zero to whole steps. Example: span 0–100, width
                // 300, a 30 px drag and step 5 give 5.
                int dx = (int)Math.Round((float)(e.Location.X - _lastMousePoint.X) * (_histogram.Max - _histogram.Min) / this.ClientSize.Width / 2);
                dx = (int)(Math.Truncate(dx / _zoom.Step) * _zoom.Step);
                if(dx == 0) return;
                // Dragging right shifts the window toward lower values only while the shift stays
                // within the histogram's Min. Dragging left likewise only up to its Max. A blocked
                // shift still redraws.
                if(dx > 0 && dx < _zoom.Min - _histogram.Min) {
                    _zoom.Min -= dx; _zoom.Min = RoundByStep(_zoom.Min, _zoom.Step, false);
                    _zoom.Max -= dx; _zoom.Max = RoundByStep(_zoom.Max, _zoom.Step, false);
                } else if (dx < 0 && -dx < _histogram.Max - _zoom.Max) {
                    _zoom.Min -= dx; _zoom.Min = RoundByStep(_zoom.Min, _zoom.Step, false);
                    _zoom.Max -= dx; _zoom.Max = RoundByStep(_zoom.Max, _zoom.Step, false);
                }
                // Deltas are measured from the last point that moved the window, so a pan
                // accumulates step by step.
                _lastMousePoint = e.Location;
                ViewChanged();
            }
        }
    }
}
