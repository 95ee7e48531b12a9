/*
 * Builds an area's coordinate string as comma-separated x,y pairs from rectangles and pie-slice
 * outlines. addRect puts a rectangle's four corners at the front of coords. addPie walks a slice
 * edge through getPieValuePoint and appends each point via addPoint. addPoint shifts every pie
 * point by the offset from setBase, so setBase has to run before addPie. Rectangle corners are
 * never shifted.
 */
using System;
using System.Drawing;

namespace NorteMex
{
    class MapArea
    {
        private int _baseX = 0;
        private int _baseY = 0;

        public string link;
        public string title;
        public string coords = "";

        private float getPieAngleRel(double Yfaktor, double circleAngle)
        {
            double angleInRadians = circleAngle * 2 * Math.PI;
            float fl = (float)circleAngle * 360f;

            double y = System.Math.Cos(angleInRadians);
            double x = System.Math.Sin(angleInRadians);
            double k = Yfaktor;
            var k2 = k * k;
            float angle = (float)(System.Math.Asin(k * x / System.Math.Sqrt(y * y + k2 * x * x)) / Math.PI / 2);

            if (circleAngle >= -0.5 && circleAngle < -0.25)
                angle = -0.5f + (float)Math.Abs(angle);

            if (circleAngle > 0.25 && circleAngle <= 0.5)
                angle = 0.5f - angle;

            if (circleAngle > 0.5 && circleAngle <= 0.75)
                angle = 0.5f + (float)Math.Abs(angle);

            if (circleAngle > 0.75 && circleAngle <= 1)
                angle = 1 - Math.Abs(angle);

            if (circleAngle > 1)
                angle = (float)Math.Abs(angle) + 1;

            var s = angle * 360;

            return angle;
        }
        /// <summary>
        /// Maps a fraction of a full turn to a point on the ellipse inscribed in elRect, relative
        /// to its centre; the half sizes use integer division, so relValue 0.25 with height 101
        /// gives (0, 50).
        /// </summary>
        private Point getPieValuePoint(Rectangle elRect, double relValue)
        {
            var cosValue = Math.Cos(relValue * Math.PI * 2);
            var sinValue = Math.Sin(relValue * Math.PI * 2);
            return new Point(
                    (int)Math.Round((elRect.Width / 2)* cosValue),
                    (int)Math.Round((elRect.Height / 2) * sinValue)
                );
        }

        /// <summary>
        /// Corners go in left-bottom, left-top, right-top, right-bottom order, ahead of any earlier
        /// points; an empty rectangle throws instead.
        /// </summary>
        internal void addRect(Rectangle mapRect)
        {
            if (mapRect != Rectangle.Empty)
            {
                if (coords != "")
                {
                    coords = ", " + coords;
                }
                coords = mapRect.Left + "," + mapRect.Bottom + ", " + mapRect.Left + "," + mapRect.Top + ", " + mapRect.Right + "," + mapRect.Top + ", " + mapRect.Right + "," + mapRect.Bottom + coords;
            }
            else
            {
                throw (new Exception("cannot add empty rectangle to MapArea"));
            }
        }
        internal void addPie(Rectangle elRect, double Yfaktor, float firstAngle, float changeAngle)
        {

            // The first point is the slice centre, which lands on the setBase offset.
            Point p0 = new Point(0, 0);
            addPoint(p0);
            Point p1 = getPieValuePoint(elRect, firstAngle);
            addPoint(p1);
            float addAngle = firstAngle;

            // Slices wider than 0.3 of a turn get 11 arc steps instead of 5; for example,
            // changeAngle 0.5 steps by 0.5/11 and ends at firstAngle plus changeAngle.
            int delimCoefficient = 5;
            if (changeAngle > 0.3)
                delimCoefficient = 11;

            for (int ind = 0; ind < delimCoefficient; ind++)
            {
                addAngle = addAngle + (changeAngle / delimCoefficient);
                Point p = getPieValuePoint(elRect, addAngle);
                addPoint(p);
            }
        }
        private void addPoint(Point p)
        {
            if (coords != "")
            {
                coords = coords + ", ";
            }

            coords = coords + (_baseX + p.X).ToString() + "," + (_baseY + p.Y).ToString();
        }

        internal void setBase(int baseShiftX, int baseShiftY)
        {
            _baseX = baseShiftX;
            _baseY = baseShiftY;
        }
    }
}
