/*
 * Turns angles in degrees into points on a circle, and rotates a point about a centre. rotatePoint
 * measures the point's distance and direction from the centre with Line, adds the rotation angle,
 * and projects the result back through getPoint on a circle of that radius. Angles start on the
 * positive x axis and grow toward positive y.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Quaretix.InShop.Misc.Drawing
{
	public class Circle
	{
		PointF center;
		float radius;
		public Circle(PointF center, float radius)
		{
			this.center = center;
			this.radius = radius;
		}

		/// <summary>
		/// Example: centre (5,5), radius 10 and angle 90 give cos 0 and sin 1, so the result is
		/// about (5,15).
		/// </summary>
		public PointF getPoint(float angle)
		{
			double radAngle = ((double)angle / 360) * 2 * System.Math.PI;

			double x_div_radius = System.Math.Cos(radAngle);

			double x = x_div_radius * radius + center.X;

			double y_div_radius = System.Math.Sin(radAngle);

			double y = y_div_radius * radius + center.Y;

			return new PointF((float)x, (float)y);
		}

		public static PointF rotatePoint(PointF center, PointF point, float angle)
		{
			// This early return is needed because Line throws when both of its points are equal.
			if (center.Equals(point)) return point;



			float outerDistance = Quaretix.InShop.Misc.Drawing.Line.getDistance(center, point);
			Line line = new Quaretix.InShop.Misc.Drawing.Line(center, point);


			double oldAngle = line.getAngle();


			// getAngle only covers -90 to 90 (a vertical line always gives 90), so points left of
			// the centre, or straight above it, get 180 added to recover the full direction.
			if (center.X > point.X || (center.X == point.X && center.Y > point.Y)) oldAngle += 180;

			float newAngle = (float)oldAngle + angle;



			Circle circle = new Circle(center, outerDistance);

			PointF newPoint = circle.getPoint(newAngle);

			return newPoint;

		}

		/// <summary>
		/// Folds the angle into 0–360 by whole turns. An angle of exactly 360 stays 360 and returns
		/// 4, and -30 becomes 330, which also returns 4.
		/// </summary>
		public static int getQuarter(float angle)
		{
			while (angle > 360)
				angle -= 360;

			while (angle < 0)
				angle += 360;

			if (angle >= 0 && angle < 90) return 1;

			if (angle >= 90 && angle < 180) return 2;

			if (angle >= 180 && angle < 270) return 3;

			return 4;
		}

	}
}
