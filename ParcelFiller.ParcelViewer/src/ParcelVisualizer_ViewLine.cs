/*
 * Models a straight line in space from a start point along the direction (sinRot·cosEl,
 * cosRot·cosEl, sinEl), converting between a line parameter len and X, Y, Z. ParcelVisualizer uses
 * it, through the squeezed subclass, to measure how far a point lies along the view direction.
 * ViewLine0 is the same line restarted where it crosses Y = 0. Its face methods test whether that
 * line passes through a box face and return the parameter there.
 */
using System;
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelViewer
{
    public partial class ParcelVisualizer
    {
        /// <summary>
        /// pohledová přímka v prostoru
        /// </summary>
        class ViewLine
        {
            /// <summary>
            /// Point at len = 0.
            /// </summary>
            protected SpacePoint _startPoint;

            protected float _rotation = (float)(Math.PI / 4);
            protected float _elevation = (float)(Math.PI / 4);
            /// <summary>
            /// Sines and cosines are computed once in the constructor, so the angles are fixed for
            /// the line's lifetime.
            /// </summary>
            protected float sinEl;
            protected float cosEl;
            protected float cosRot;
            protected float sinRot;

            public ViewLine(SpacePoint point, float rotation, float elevation)
            {
                _startPoint = point;
                _elevation = elevation;
                _rotation = rotation;
                sinEl = (float)Math.Sin(_elevation);
                cosEl = (float)Math.Cos(_elevation);
                cosRot = (float)Math.Cos(_rotation);
                sinRot = (float)Math.Sin(_rotation);
            }

            /// <summary>
            /// Point on the line at a given coordinate: len is solved for that coordinate, then the
            /// other two coordinates are evaluated.
            /// </summary>
            public SpacePoint GetPointForX(float x)
            {
                float len = GetLenForX(x);
                var resultPoint = new SpacePoint(x, GetY(len), GetZ(len));
                return resultPoint;
            }
            public SpacePoint GetPointForY(float y)
            {
                float len = GetLenForY(y);
                var resultPoint = new SpacePoint(GetX(len), y, GetZ(len));
                return resultPoint;
            }
            public SpacePoint GetPointForZ(float z)
            {
                float len = GetLenForZ(z);
                var resultPoint = new SpacePoint(GetX(len), GetY(len), z);
                return resultPoint;
            }

            /// <summary>
            /// Inverse of GetX; NaN when cosEl is 0. Example at π/4 angles: start X 0 and x = 5
            /// give 5 / 0.5 = 10.
            /// </summary>
            public virtual float GetLenForX(float x)
            {
                if (cosEl == 0)
                    return float.NaN;

                if (sinRot == 0)
                    return x / cosEl;

                var result = (x - _startPoint.X) / (sinRot * cosEl);
                return result;
            }
            public virtual float GetLenForY(float y)
            { 
                if (cosEl == 0)
                    return float.NaN;

                if (cosRot == 0)
                    return y / cosEl;
                var result = (y - _startPoint.Y) / (cosRot * cosEl);
                return result;
            }
            /// <summary>
            /// NaN when sinEl is 0, because the line never changes Z then.
            /// </summary>
            public virtual float GetLenForZ(float z)
            {
                if (sinEl == 0)
                    return float.NaN;
                var result = (z - _startPoint.Z) / sinEl;
                return result;
            }

            public virtual float GetX(float len)
            {
                var result = _startPoint.X + len * sinRot *cosEl;
                return result;
            }

            public virtual float GetY(float len)
            {
                var result = _startPoint.Y + len * cosRot *cosEl;
                return result;

            }

            public virtual float GetZ(float len)
            {
                var result = _startPoint.Z + len * sinEl;
                return result;

            }

            /// <summary>
            /// Example at π/4 angles: the denominator is 0.7071 + 0.5 + 0.5 = 1.7071, so start (1,
            /// 2, 3) gives −6 / 1.7071 ≈ −3.51.
            /// </summary>
            public virtual float GetViewDistance()
            {
                // krabici vzdalenost 0 má být taková, že pro to bod v levé dolní části mají mít nulovou vzdálenost
                var result =  -(_startPoint.X + _startPoint.Y + _startPoint.Z) / (sinEl + cosRot * cosEl + sinRot * cosEl);
                return result;
            }

            /// <summary>
            /// These distance helpers measure on ViewLine0, i.e. from the Y = 0 crossing.
            /// </summary>
            internal virtual float GetViewDistanceForX(float x)
            {
                var result=  ViewLine0.GetLenForX(x);
                return result;
            }

            internal virtual float GetViewDistanceForY(float y)
            {
                var result = ViewLine0.GetLenForY(y);
                return result;
            }

            internal virtual float GetViewDistanceForZ(float z)
            {
                var result = ViewLine0.GetLenForZ(z);
                return result;
            }

            /// <summary>
            /// Restarts the line where it meets Y = 0, always as a ViewLineSqeezed with the same
            /// angles.
            /// </summary>
            protected virtual ViewLine GetViewLine0()
            {
                float lenForZ = GetLenForY(0);
                float newX = GetX(lenForZ);
                float newY = 0;
                float newZ = GetZ(lenForZ);
                var result = new ViewLineSqeezed(new SpacePoint(newX, newY, newZ), _rotation, _elevation);
                return result;
            }

            /// <summary>
            /// Intersects ViewLine0 with the plane of the box's right face and returns len there if
            /// the point lies within the face's Y and Z bounds, edges included; otherwise null. The
            /// top and front face methods do the same on Z and Y.
            /// </summary>
            public float? GetViewDistanceOfRightSide(IPlacedBox box)
            {
                float referenceX = box.RightFrontTop.X;
                float xlen = ViewLine0.GetLenForX(referenceX);
                float xnewY = ViewLine0.GetY(xlen);
                float xnewZ = ViewLine0.GetZ(xlen);
                var ptsx = BoxUtils.GetRightSidePoints(box);
                float xminy = BoxUtils.getMinY(ptsx);
                float xmaxy = BoxUtils.getMaxY(ptsx);
                float xminz = BoxUtils.getMinZ(ptsx);
                float xmaxz = BoxUtils.getMaxZ(ptsx);
                bool yesyz = (xnewY >= xminy && xnewY <= xmaxy)
                    && (xnewZ >= xminz && xnewZ <= xmaxz);
                if (yesyz)
                    return xlen;
                return null;
            }
            public float? GetViewDistanceOfTopSide(IPlacedBox box)
            {
                float referenceZ = box.LeftFrontTop.Z;
                float zlen = ViewLine0.GetLenForZ(referenceZ);
                float znewX = ViewLine0.GetX(zlen);
                float znewY = ViewLine0.GetY(zlen);
                var ptsz = BoxUtils.GetTopSidePoints(box);
                float zminx = BoxUtils.getMinX(ptsz);
                float zmaxx = BoxUtils.getMaxX(ptsz);
                float zminy = BoxUtils.getMinY(ptsz);
                float zmaxy = BoxUtils.getMaxY(ptsz);
                bool xyyes = (znewX >= zminx && znewX <= zmaxx)
                    && (znewY >= zminy && znewY <= zmaxy);
                if (xyyes)
                    return zlen;
                return null;
            }
            public ViewLine ViewLine0
            {
                get
                {
                    // Created on first access and cached for the line's lifetime.
                    if (_viewLine0 == null)
                        _viewLine0 = GetViewLine0();
                    return _viewLine0;
                }
            }

            private ViewLine _viewLine0;

            public float? GetViewDistanceOfFrontSide(IPlacedBox box)
            {
                float referenceY = box.LeftFrontTop.Y;
                float ylen = ViewLine0.GetLenForY(referenceY);
                float ynewX = ViewLine0.GetX(ylen);
                float ynewZ = ViewLine0.GetZ(ylen);
                var ptsy = BoxUtils.GetFrontSidePoints(box);
                float yminx = BoxUtils.getMinX(ptsy);
                float ymaxx = BoxUtils.getMaxX(ptsy);
                float yminz = BoxUtils.getMinZ(ptsy);
                float ymaxz = BoxUtils.getMaxZ(ptsy);
                bool xzyes = (ynewX >= yminx && ynewX <= ymaxx) 
                    && (ynewZ >= yminz && ynewZ <= ymaxz);
                if (xzyes)
                    return ylen;
                return null;
            }
        }
    }
}
