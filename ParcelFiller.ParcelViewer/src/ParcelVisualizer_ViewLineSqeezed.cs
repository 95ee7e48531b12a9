/*
 * A view line variant that measures Y differently: GetY divides len by cosRot·sinEl and GetLenForY
 * multiplies by it. Its view distance depends only on the start point's Y, and its length solvers
 * drop the base class zero checks.
 */
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelViewer
{
    public partial class ParcelVisualizer
    {
        
        class ViewLineSqeezed : ViewLine
        {
            public ViewLineSqeezed(SpacePoint point, float rotation, float elevation)
                : base(point, rotation, elevation)
            {

            }
            public override float GetViewDistance()
            {
                // krabici vzdalenost 0 má být taková, že pro to bod v levé dolní části mají mít nulovou vzdálenost
                var result = _startPoint.Y * cosRot * sinEl;
                return result;
            }
            public override float GetY(float len)
            {
                // Example at π/4: start Y 10 and len −5 give 10 + (−5 / 0.5) = 0.
                var result = _startPoint.Y + len / (cosRot *sinEl);
                return result;
            }
            public override float GetX(float len)
            {
                var result = _startPoint.X + len * sinRot *cosEl;
                return result;
            }
            public override float GetZ(float len)
            {
                var result = _startPoint.Z + len * sinEl;
                return result;

            }
            protected override ViewLine GetViewLine0()
            {
                // From start (10, 20, 5) at π/4: len is (0 − 20) × 0.5 = −10, giving the new start
                // (5, 0, ≈ −2.07).
                float lenForZ = GetLenForY(0);
                float newX = GetX(lenForZ);
                float newY = 0;
                float newZ = GetZ(lenForZ);

                var result = new ViewLineSqeezed(new SpacePoint(newX, newY, newZ), _rotation, _elevation);
                return result;
            }

            internal override float GetViewDistanceForY(float y)
            {
                // Scales y directly by cosRot·sinEl, without reference to the start point.
                float lenY = y* (cosRot * sinEl);
                return lenY;
            }
            public override float GetLenForZ(float z1)
            {
                // Without the base class check, sinEl = 0 divides by zero and yields infinity or
                // NaN.
                var result = (z1 - _startPoint.Z) / sinEl;
                return result;
            }
            public override float GetLenForX(float x1)
            {
                // Likewise, sinRot·cosEl = 0 yields infinity or NaN.
                var result = (x1 - _startPoint.X) / (sinRot * cosEl);
                return result;
            }
            public override float GetLenForY(float y)
            {
                // Multiplies where the base class divides, as the inverse of GetY;
                // GetViewLine0 depends on this exact pairing.
                var result = (y - _startPoint.Y) * (cosRot * sinEl);
                return result;
            }
        }
    }
}
