/*
 * Computes nine marking points for an axis-aligned box placed at a top-left position. The overload
 * can then rotate every one of these points about a given centre through Circle.rotatePoint.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Quaretix.InShop.Misc.Drawing
{
	public static class DrawingFunctions
	{



		/// <summary>
		/// The order is fixed: top-left, top-right, bottom-right, bottom-left, then the midpoints
		/// of the top, right, bottom and left edges, then the centre. Halves use integer division,
		/// so a width of 5 puts the midpoints 2 units across.
		/// </summary>
		public static PointF[] GetMarkingPoints(Size fullSize, Size objectSize, Point leftTopPosition)
		{
			List<PointF> points = new List<PointF>();

			PointF p1 = leftTopPosition;
			PointF p2 = new Point(leftTopPosition.X + objectSize.Width, leftTopPosition.Y);
			PointF p3 = new Point(leftTopPosition.X + objectSize.Width, leftTopPosition.Y + objectSize.Height);
			PointF p4 = new Point(leftTopPosition.X, leftTopPosition.Y + objectSize.Height);
			points.Add(p1);
			points.Add(p2);
			points.Add(p3);
			points.Add(p4);

			PointF p1_2 = new PointF(p1.X + objectSize.Width / 2, p1.Y);
			points.Add(p1_2);
			PointF p2_3 = new PointF(p2.X, p2.Y + objectSize.Height / 2);
			points.Add(p2_3);
			PointF p3_4 = new PointF(p4.X + objectSize.Width / 2, p4.Y);
			points.Add(p3_4);
			PointF p4_1 = new PointF(p1.X, p1.Y + objectSize.Height / 2);
			points.Add(p4_1);
			PointF center = new PointF(p1.X + objectSize.Width / 2, p1.Y + objectSize.Height / 2);
			points.Add(center);

			return points.ToArray();


		}

		public static PointF[] GetMarkingPoints(Size fullSize, Size objectSize, Point position, Point rotationCenter, float angle)
		{
			PointF[] points = DrawingFunctions.GetMarkingPoints(fullSize, objectSize, position);
			if (points == null) return null;

			// A zero angle returns the unrotated array itself. Any other angle builds a new array
			// that keeps the same index order.
			if (angle == 0) return points;





			PointF[] rPoints = new PointF[points.Length];

			for (int i = 0; i < points.Length; i++)
			{
				rPoints[i] = Circle.rotatePoint(rotationCenter, points[i], angle);
			}




			return rPoints;
		}



	}
}
