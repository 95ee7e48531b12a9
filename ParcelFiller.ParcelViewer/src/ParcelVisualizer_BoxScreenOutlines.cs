/*
 * Gives ParcelVisualizer a screen-space outline for a placed box. It is used to decide whether two
 * boxes overlap on screen for depth ordering, and to hit-test the mouse in getTopMostPacketAt. The
 * constructor takes the seven visible corners from getVisibleCorners, projects each one through
 * SpaceToView and remembers which space corner every screen point came from, so an overlap can be
 * reported as a 3D point. The containment tests first reject points outside the bounding
 * rectangle, then check two slanted edges found by grouping the points at the extreme X and Y
 * values. An outline reflects the view type, zoom and centre in force when it is built, so it must
 * be built again after any of them change.
 */
using System.Collections.Generic;
using System.Drawing;
using ParcelFiller.ParcelInterfaces;
namespace ParcelFiller.ParcelViewer
{
    public partial class ParcelVisualizer
    {
        /// <summary>
        /// The screen projection of a box's visible corners. Points that project onto the same
        /// pixel are stored once, and each one maps back to its space corner.
        /// </summary>
        private class BoxScreenOutlines : List<PointF>
        {
            /// <summary>
            /// The box whose corners were projected; it is exposed through Box so that IsOverlapped
            /// can name it as the other box.
            /// </summary>
            private IPlacedBox _box;
            /// <summary>
            /// Maps each screen point back to its space corner. Keys compare by exact float X and
            /// Y, so only corners that project to the identical point collide.
            /// </summary>
            private Dictionary<PointF, SpacePoint> _tableToSpace = new Dictionary<PointF, SpacePoint>();
            /// <summary>
            /// Corners are added in getVisibleCorners order, and a corner whose projection is
            /// already present is dropped, keeping the first. In the FRONT view depth is ignored,
            /// so front and rear corners coincide and the seven corners shrink to four. Building an
            /// outline can also normalise the viewer's _rotation, because getVisibleCorners calls
            /// getQuadrantOfViewPoint. Every quadrant case lists seven corners, so the outline is
            /// never empty and this[0] is always valid.
            /// </summary>
            public BoxScreenOutlines(IPlacedBox box, ParcelVisualizer viewer)
            {
                this._box = box;
                List<SpacePoint> points = viewer.getVisibleCorners(box);
                
                foreach (var pt in points)
                {
                    PointF ptView = viewer.SpaceToView(pt);
                    if (!_tableToSpace.ContainsKey(ptView))
                    {
                        _tableToSpace.Add(ptView, pt);
                        this.Add(ptView);
                    }

                }
            }
            /// <summary>
            /// Compares point by point in stored order. It is true for two boxes with the same
            /// projected corners, because their corners are always listed in the same order.
            /// </summary>
            public bool IsEqual(BoxScreenOutlines another)
            {
                if (this.Count != another.Count)
                    return false;

                for (int i = 0; i < Count; i++)
                {
                    if (!this[i].Equals(another[i]))
                        return false;
                }
                return true;
            }
            public IPlacedBox Box {get => _box;}

            /// <summary>
            /// This box's corners are tried against the other outline before the reverse check, and
            /// the first hit wins. Swapping the arguments can therefore give a different inPoint
            /// and other.
            /// </summary>
            public bool IsOverlapped(BoxScreenOutlines another, out SpacePoint inPoint, out IPlacedBox other)
            {
                // When no corner lies inside the other outline, inPoint defaults to this box's
                // first corner, with other left null.
                inPoint = _tableToSpace[this[0]];
     
                other = null;
                // Identical outlines count as overlapping, with other left null.
                if (this.IsEqual(another))
                    return true;
              
                foreach (var item in this)
                {
                    // Only strictly interior corners count, so boxes that merely touch are not
                    // treated as overlapping.
                    if (another.ContainsPointInside(item))
                    {
                        // Here inPoint is a corner of this box and other is the other box.
                        // compareBy3DViewDistance uses which box other is to choose the sign of
                        // its result.
                        inPoint = _tableToSpace[item];
                        other = another.Box;
                        return true;
                    }
                }
                foreach (var item in another)
                {
                    if (this.ContainsPointInside(item))
                    {
                        // inPoint is then a corner of the other box, and other is this box.
                        inPoint = another._tableToSpace[item];
                        other = this.Box;
                        return true;
                    }
                }


                return false;
            }

            /// <summary>
            /// Compares one coordinate exactly with the same coordinate of the face's first corner;
            /// for example, this is true when inPoint.X equals the X of the box's right face. The
            /// other five helpers below follow the same pattern.
            /// </summary>
            private bool IsOnRightSide(SpacePoint inPoint)
            {

                SpacePoint[] sidePoints = BoxUtils.GetRightSidePoints(this.Box);
                if (inPoint.X == sidePoints[0].X)
                    return true;
                return false;
            }
            private bool IsOnTopSide(SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = BoxUtils.GetTopSidePoints(this.Box);
                if (inPoint.Z == sidePoints[0].Z)
                    return true;
                return false;
            }
            private bool IsOnBottomSide(SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = BoxUtils.GetBottomSidePoints(this.Box);
                if (inPoint.Z == sidePoints[0].Z)
                    return true;
                return false;
            }
            private bool IsOnFrontSide(SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = BoxUtils.GetFrontSidePoints(this.Box);
                if (inPoint.Y == sidePoints[0].Y)
                    return true;
                return false;
            }
            private bool IsOnBackSide(SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = BoxUtils.GetBackSidePoints(this.Box);
                if (inPoint.Y == sidePoints[0].Y)
                    return true;
                return false;
            }
            private bool IsOnLeftSide(SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = BoxUtils.GetLeftSidePoints(this.Box);
                if (inPoint.X == sidePoints[0].X)
                    return true;
                return false;
            }

            /// <summary>
            /// Inclusive variant, in which points on the edges count as inside. It rejects points
            /// with a smaller Y than the line from the lower-Y leftmost point to the smaller-X
            /// largest-Y point. It also rejects points with a larger Y than the line from the
            /// larger-X smallest-Y point to the larger-Y rightmost point. Indexing [1] needs two
            /// points at the leftmost X and two at the smallest Y.
            /// </summary>
            public bool ContainsPoint(PointF point)
            {
                // Rejects points outside the bounding rectangle before the slanted-edge tests.
                if (AllXAreLower(point.X) || AllXAreGreater(point.X))
                    return false;
                if (AllYAreLower(point.Y) || AllYAreGreater(point.Y))
                    return false;

                List<PointF> leftPoints = getLeftMostPoints();
                List<PointF> topPoints = getTopMostPoints();
                List<PointF> bottomPoints = getBottomPoints();
                List<PointF> rightPoints = getRightMostPoints();

                // rectangle
                PointF refT = topPoints[0];
                PointF refB = bottomPoints[1];
                PointF refL = leftPoints[1];
                PointF refR = rightPoints[0];
                if (pointIsBellowLine(point, refL, refT))
                    return false;
                if (pointIsAboveLine(point, refB, refR))
                    return false;

                return true;
            }
            /// <summary>
            /// Strict version: points on the bounding rectangle or on the two slanted edges count
            /// as outside. It assumes the outline has the projected hexagon shape, with at least
            /// two points at the maximum Y, the minimum Y, the left and the right.
            /// </summary>
            public bool ContainsPointInside(PointF point)
            {
                // Points whose X equals the outline's smallest or largest X, or whose Y equals its
                // smallest or largest Y, are already rejected here.
                if (AllXAreLowerEqual(point.X) || AllXAreGreaterEqual(point.X))
                    return false;
                if (AllYAreLowerEqual(point.Y) || AllYAreGreaterEqual(point.Y))
                    return false;

                List<PointF> leftPoints = getLeftMostPoints();
                List<PointF> topPoints = getTopMostPoints();
                List<PointF> bottomPoints = getBottomPoints();
                List<PointF> rightPoints = getRightMostPoints();

                // In the SPACE view with the default angles of π/4, the two edges tested below are
                // the projected depth edges. LeftRearTop–LeftFrontTop runs through bottomPoints[0]
                // and leftPoints[1], and RightFrontBottom–RightRearBottom through topPoints[1] and
                // rightPoints[0]. In the FRONT view both points of each pair are the same corner,
                // so the slope is 0 / 0 = NaN. Both comparisons are then false and only the
                // rectangle test above applies.
                PointF refT = topPoints[1];
                PointF refB = bottomPoints[1];
                PointF refL = leftPoints[0];
                PointF refR = rightPoints[1];
                PointF refB0 = bottomPoints[0];
                PointF refL1 = leftPoints[1];
                PointF refT1 = topPoints[1];
                PointF refR0 = rightPoints[0];

                if (pointIsAboveOrOnLine(point, refT1, refR0))
                    return false;
                if (pointIsBellowOrOnLine(point, refB0, refL1))
                    return false;

                return true;

            }
            /// <summary>
            /// The line's Y at point.X is extrapolated from linePointA with slope dy / dx. "Above"
            /// means a larger Y, which on a GDI+ surface is lower on the screen.
            /// </summary>
            private static bool pointIsAboveLine(PointF point, PointF linePointA, PointF linePointB)
            {
                float dx = linePointB.X - linePointA.X;
                float dy = linePointB.Y - linePointA.Y;
                // A vertical edge (dx 0) gives an infinite slope, and the comparison then follows
                // IEEE rules.
                float k = dy / dx;
                float calculatedYInLinePoint = linePointA.Y + (point.X - linePointA.X) * k;

                if (point.Y > calculatedYInLinePoint)
                    return true;
                return false;
            }
            /// <summary>
            /// Same as pointIsAboveLine, but also true for points on the line.
            /// </summary>
            private static bool pointIsAboveOrOnLine(PointF point, PointF linePointA, PointF linePointB)
            {
                float dx = linePointB.X - linePointA.X;
                float dy = linePointB.Y - linePointA.Y;
                float k = dy / dx;
                float calculatedYInLinePoint = linePointA.Y + (point.X - linePointA.X) * k;

                if (point.Y >= calculatedYInLinePoint)
                    return true;
                return false;
            }

            /// <summary>
            /// Takes the differences in the opposite order, which gives the same slope. It is true
            /// when point.Y is smaller than the line's Y at point.X.
            /// </summary>
            private static bool pointIsBellowLine(PointF point, PointF linePointA, PointF linePointB)
            {
                float dx = linePointA.X - linePointB.X;
                float dy = linePointA.Y - linePointB.Y;
                float k = dy / dx;
                float calculatedYInLinePoint = linePointA.Y + (point.X - linePointA.X) * k;

                if (point.Y < calculatedYInLinePoint)
                    return true;
                return false;
            }
            private static bool pointIsBellowOrOnLine(PointF point, PointF linePointA, PointF linePointB)
            {
                float dx = linePointA.X - linePointB.X;
                float dy = linePointA.Y - linePointB.Y;
                float k = dy / dx;
                float calculatedYInLinePoint = linePointA.Y + (point.X - linePointA.X) * k;

                if (point.Y <= calculatedYInLinePoint)
                    return true;
                return false;
            }
            /// <summary>
            /// Bounding-rectangle helpers built on List.TrueForAll; for example, AllXAreLower(x) is
            /// true when x lies to the right of every outline point.
            /// </summary>
            private bool AllXAreLower(float x)
            {
                return TrueForAll(point => point.X < x);
            }
            private bool AllXAreLowerEqual(float x)
            {
                return TrueForAll(point => point.X <= x);
            }
            private bool AllXAreGreater(float x)
            {
                return TrueForAll(point => point.X > x);
            }
            private bool AllXAreGreaterEqual(float x)
            {
                return TrueForAll(point => point.X >= x);
            }
            private bool AllYAreLower(float y)
            {
                return TrueForAll(point => point.Y < y);
            }
            private bool AllYAreLowerEqual(float y)
            {
                return TrueForAll(point => point.Y <= y);
            }
            private bool AllYAreGreater(float y)
            {
                return TrueForAll(point => point.Y > y);
            }
            private bool AllYAreGreaterEqual(float y)
            {
                return TrueForAll(point => point.Y >= y);
            }
            /// <summary>
            /// Points sharing the smallest X, matched by exact equality. Two of them are ordered by
            /// descending Y, while three or more keep their list order.
            /// </summary>
            private List<PointF> getLeftMostPoints()
            {
                float minX = getMinX();
                List<PointF> result = FindAll(item => item.X == minX);
                if (result.Count == 2)
                {
                    // Orders the left points by descending Y.
                    if (result[0].Y < result[1].Y)
                        result.Reverse();
                }
                return result;
            }
            private List<PointF> getRightMostPoints()
            {
                float maxX = getMaxX();
                List<PointF> result = FindAll(item => item.X == maxX);
                if (result.Count == 2)
                {
                    if (result[0].Y < result[1].Y)
                        result.Reverse();
                }
                return result;
            }
            /// <summary>
            /// Points sharing the largest Y, always sorted by ascending X whatever their number.
            /// </summary>
            private List<PointF> getTopMostPoints()
            {
                float maxY = getMaxY();
                // Exact float equality: extreme points are grouped only when their projected
                // coordinates match exactly.
                List<PointF> result = FindAll(item => item.Y == maxY);
                result.Sort((p1, p2) => p1.X.CompareTo(p2.X));
                return result;
            }
            /// <summary>
            /// Points sharing the smallest Y; two of them are put in ascending X order.
            /// </summary>
            private List<PointF> getBottomPoints()
            {
                float maxY = getMinY();
                List<PointF> result = FindAll(item => item.Y == maxY);
                if (result.Count == 2) { if (result[0].X > result[1].X) result.Reverse(); }
                return result;
            }

            /// <summary>
            /// Linear scans for the extremes; on an empty outline they would return their seed
            /// values, float.MaxValue or float.MinValue.
            /// </summary>
            private float getMinX()
            {
                var result = float.MaxValue;
                foreach (var item in this)
                {
                    if (item.X < result)
                    {
                        result = item.X;
                    }
                }
                return result;
            }
            private float getMinY()
            {
                var result = float.MaxValue;
                foreach (var item in this)
                {
                    if (item.Y < result)
                    {
                        result = item.Y;
                    }
                }
                return result;
            }
            private float getMaxX()
            {
                var result = float.MinValue;
                foreach (var item in this)
                {
                    if (item.X > result)
                    {
                        result = item.X;
                    }
                }
                return result;
            }
            private float getMaxY()
            {
                var result = float.MinValue;
                foreach (var item in this)
                {
                    if (item.Y > result)
                    {
                        result = item.Y;
                    }
                }
                return result;
            }

        }
    }
}
