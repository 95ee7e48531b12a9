/*
 * Models a 2D line both as a·x + b·y + c = 0 and, unless vertical, as y = k·x + q, with an
 * infinite k marking a vertical line. Constructors take two points, a point and an angle in
 * degrees, or a point with the a and b coefficients, and each one ends by filling eleven sample
 * points. The other methods intersect lines, test parallelism, measure distances, build normals,
 * step along the line and read the slope back as an angle, which Circle.rotatePoint uses.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Quaretix.InShop.Misc.Drawing
{
	public class Line
	{
		/// <summary>
		/// These are the general-form coefficients. k and q are the slope and y-intercept, and q is
		/// left at 0 for vertical lines.
		/// </summary>
		private double a;
		private double b;
		private double c;
		private double d;


		private double k;
		private double q;


		private PointF startingPoint;

		/// <summary>
		/// Example (0,1) and (2,5): k = 2 and q = 5 − 4 = 1, so a = −2, b = 1 and c = −1. Equal x
		/// values give the vertical form x − x1 = 0.
		/// </summary>
		public Line(Point point1, Point point2)
		{
			if (point1 == point2) throw new ArgumentException("Line not specified, points are equal");


			startingPoint = point1;
			if (point2.X - point1.X == 0)
			{
				//Vertical line 

				k = double.PositiveInfinity;

				a = 1;
				b = 0;
				c = -point1.X;


			}
			else
			{
				k = (double)(point2.Y - point1.Y) / (double)(point2.X - point1.X);

				q = point2.Y - k * point2.X;



				a = -k;
				b = 1;
				c = -q;
			}


			fillDefaultPoints();
		}

		public Line(PointF point1, PointF point2)
		{
			if (point1 == point2) throw new ArgumentException("Line not specified, points are equal");


			startingPoint = point1;
			if (point2.X - point1.X == 0f)
			{

				k = double.PositiveInfinity;
				//Vertical line 

				a = 1;
				b = 0;
				c = -point1.X;


			}
			else
			{
				k = (double)(point2.Y - point1.Y) / (double)(point2.X - point1.X);

				q = point2.Y - k * point2.X;



				a = -k;
				b = 1;
				c = -q;
			}


			fillDefaultPoints();
		}

		public Line(Point point, double angle)
		{
			startingPoint = point;
			// Multiples of 180 give a horizontal line through the point, and other multiples of 90
			// give a vertical one. Any other angle uses its tangent as the slope, so 45 at (0,0)
			// gives k ≈ 1 and q = 0.
			if (angle % 90 == 0)
			{

				if (angle % 180 == 0)
				{
					a = 0;
					b = 1;
					c = -point.Y;
					q = point.Y;

				}
				else
				{
					k = double.PositiveInfinity;
					//Vertical line 

					a = 1;
					b = 0;
					c = -point.X;
				}

			}
			else
			{

				k = (double)System.Math.Tan(angle * 2 * System.Math.PI / 360);




				q = point.Y - k * point.X;



				a = -k;
				b = 1;
				c = -q;
			}



			fillDefaultPoints();
		}

		public Line(PointF point, double angle)
		{
			startingPoint = point;
			if (angle % 90 == 0)
			{

				if (angle % 180 == 0)
				{
					a = 0;
					b = 1;
					c = -point.Y;

					k = 0;
					q = point.Y;
				}
				else
				{
					// The sign of the infinity lets getAngle return −90 for −90 and 270, and 90
					// for other odd multiples such as 90 or −270.
					if (angle == -90 || angle == 270)
						k = double.NegativeInfinity;
					else
						k = double.PositiveInfinity;

					//Vertical line 

					a = 1;
					b = 0;
					c = -point.X;
				}

			}
			else
			{

				k = (double)System.Math.Tan(angle * 2 * System.Math.PI / 360);




				q = point.Y - k * point.X;



				a = -k;
				b = 1;
				c = -q;
			}



			fillDefaultPoints();
		}


		public Line(Point point, double a, double b)
		{
			startingPoint = point;
			this.a = a;
			this.b = b;
			// c is chosen so that the given point satisfies the equation. Example: point (1,2)
			// with a = 3 and b = 1 gives c = −5, k = −3 and q = 5. A b of 0 makes the line
			// vertical.
			c = -a * point.X - b * point.Y;
			if (b != 0)
			{
				k = -a / b;
				q = -c / b;
			}
			else
			{
				k = double.PositiveInfinity;
			}


			fillDefaultPoints();
		}


		public Line(PointF point, double a, double b)
		{
			startingPoint = point;
			this.a = a;
			this.b = b;
			c = -a * point.X - b * point.Y;

			if (b != 0)
			{
				k = -a / b;
				q = -c / b;
			}
			else
			{
				k = double.PositiveInfinity;
			}

			fillDefaultPoints();
		}

		public double getY(double x)
		{
			if (!IsVertical)
			{

				return k * x + q;

			}
			// Vertical lines have no single y value, so positive infinity is returned.
			return double.PositiveInfinity;

		}

		private void fillDefaultPoints()
		{
			// Eleven sample points at fixed x values, or at fixed y values when the line is
			// vertical, where x is -C/A.
			SamplePoints = new PointF[11];

			if (!IsVertical)
			{
				float[] samplesX = new float[] { -100, -50, -20, -10, 0, 10, 20, 30, 40, 50, 100 };

				for (int i = 0; i < samplesX.Length; i++)

					SamplePoints[i] = new PointF(samplesX[i], (float)getY(samplesX[i]));
			}
			else
			{
				float[] samplesY = new float[] { -100, -50, -20, -10, 0, 10, 20, 30, 40, 50, 100 };

				for (int i = 0; i < samplesY.Length; i++)

					SamplePoints[i] = new PointF(-(float)(C / A), samplesY[i]);

			}

		}

		public double A { get { return getA(); } }
		public double B { get { return getB(); } }
		public double C { get { return getC(); } }

		public double K { get { return getK(); } }
		public double Q { get { return getQ(); } }

		public PointF[] SamplePoints { get; private set; }

		public PointF P10 { get; private set; }
		public PointF P20 { get; private set; }
		public PointF P50 { get; private set; }
		public PointF P100 { get; private set; }









		private double getA()
		{
			return a;
		}
		private double getB()
		{
			return b;
		}
		private double getC()
		{
			return c;
		}
		private double getK()
		{
			return k;
		}
		private double getQ()
		{
			return q;
		}

		public bool IsOnLine(PointF point)
		{
			double res = (a * point.X + b * point.Y + c);
			// The tolerance applies to the equation's residual, which scales with a and b, rather
			// than to the distance from the line.
			return res == 0 || System.Math.Abs(res) < 0.0001;
		}

		/// <summary>
		/// Returns the two points at the given distance on either side of fromPoint, and throws if
		/// fromPoint is off the line. The x offset is distance / √(1 + k²). For example, slope 0.75
		/// and distance 5 give an x offset of 4 and a y offset of 3, so the points are fromPoint ±
		/// (4,3).
		/// </summary>
		public PointF[] getPointsOnLine(PointF fromPoint, double distance)
		{
			if (!IsOnLine(fromPoint)) throw new ArgumentException("point is not on the line");

			PointF P1, P2;

			if (!double.IsInfinity(k))
			{
				float x = (float)(distance / System.Math.Sqrt(1 + k * k));
				float deltaY = (float)(k * x);



				P1 = new PointF(fromPoint.X + x, fromPoint.Y + deltaY);
				P2 = new PointF(fromPoint.X - x, fromPoint.Y - deltaY);
			}
			else
			{

				P1 = new PointF(fromPoint.X, fromPoint.Y + (float)distance);
				P2 = new PointF(fromPoint.X, fromPoint.Y - (float)distance);
			}



			return new PointF[] { P1, P2 };
		}

		/// <summary>
		/// Null or empty input gives PointF.Empty. When distances are equal, the earliest point is
		/// kept.
		/// </summary>
		public static PointF getNearestPoint(PointF toPoint, PointF[] fromPoints)
		{
			if (fromPoints == null || fromPoints.Length == 0)
				return PointF.Empty;

			PointF resultPoint = fromPoints[0];
			float mindist = float.MaxValue;

			foreach (PointF pt in fromPoints)
			{
				float dist = getDistance(toPoint, pt);
				if (dist < mindist)
				{
					mindist = dist;
					resultPoint = pt;
				}

			}
			return resultPoint;


		}

		public static float getDistance(PointF p1, PointF p2)
		{
			return (float)System.Math.Sqrt(System.Math.Pow(p1.X - p2.X, 2) + System.Math.Pow(p1.Y - p2.Y, 2));
		}

		public static float getDistance(Point p1, Point p2)
		{
			return (float)System.Math.Sqrt(System.Math.Pow(p1.X - p2.X, 2) + System.Math.Pow(p1.Y - p2.Y, 2));
		}

		public Line getNormalLine(PointF inPoint)
		{
			// Swapping to (−b, a) turns the direction by 90 degrees. For example, y = 2x + 1, with
			// a = −2 and b = 1, gives a normal with a = −1 and b = −2, so its slope is −0.5.
			Line normalLine = new Line(inPoint, -b, a);

			return normalLine;
		}

		internal static bool isZero(double number)
		{
			return System.Math.Abs(number) < 0.00001;
		}

		internal bool isParallel(Line line)
		{
			// Lines count as parallel when their a and b pairs are proportional. c is never
			// compared, so coinciding lines also count as parallel. The ratio comes from a, or
			// else b, or else c, whichever has non-zero values on both lines. Example: (−2,1) and
			// (−4,2) give ratio 0.5, and 0.5·2 equals 1.
			if (isZero(this.a - line.a) && isZero(this.b - line.b))
			{
				return true;
			}
			else
			{
				double koeff;

				if (!isZero(this.a) && !isZero(line.a)) koeff = this.a / line.a;
				else if (!isZero(this.b) && !isZero(line.b)) koeff = this.b / line.b;
				else if (!isZero(this.c) && !isZero(line.c))
				{
					koeff = this.c / line.c;
				}
				else
				{
					if (isZero(this.a) && isZero(this.b) && isZero(this.c))
					{
						return isZero(line.a) && isZero(line.b) && isZero(line.c);
					}

					return false;
				}

				//checking if a,b,c quotients of both line are equal to others(for equivalence)
				double tmppar = koeff * line.A;
				// slope a is not same in both line
				if (!isZero(A - tmppar))
					return false;
				tmppar = koeff * line.B;
				if (!isZero(B - tmppar))
					return false;

				return true;
			}
		}

		public PointF getIntersection(Line line)
		{
			// PointF.Empty is the point (0,0).
			if (this.isParallel(line)) return PointF.Empty;  // return an empty point when there is no intersection

			if (!this.IsVertical && !line.IsVertical)
			{

				//this is not valid for vertical lines
				if (k - line.k != 0)
				{
					// Example y = 2x + 1 and y = −x + 4: x = (4 − 1)/(2 + 1) = 1 and y = 3.
					double x = (line.q - q) / (k - line.k);
					double y = k * x + q;

					return new PointF((float)x, (float)y);
				}
				else
				{
					//parallel 

					//this can not be an intersection 
					return PointF.Empty;
				}
			}
			else
			{
				//one of the lines is vertical, so x is given by that line

				double x, y;




				if (IsVertical)
				{
					// From 1·x + 0·y + c = 0, x is −c/a; y then comes from the other line's slope
					// form.
					x = -C / A;

					y = line.k * x + line.q;
				}
				else
				{
					x = -line.C / line.A;
					y = k * x + q;

				}



				return new PointF((float)x, (float)y);




			};


		}

		private bool IsVertical { get { return double.IsInfinity(k); } }

		public static PointF getOppositePoint(PointF center, PointF point)
		{
			// Reflects the point through center, so (3,1) about (1,1) gives (−1,1).
			float dltX = point.X - center.X;
			float dltY = point.Y - center.Y;

			return new PointF(center.X - dltX, center.Y - dltY);
		}

		/// <summary>
		/// Gives degrees in (−90, 90) from the slope, or ±90 when the line is vertical, so the
		/// direction the line points in is lost; Circle.rotatePoint adds 180 to recover it.
		/// Example: k = 1 gives 45.
		/// </summary>
		public double getAngle()
		{
			if (IsVertical)
			{
				if (double.IsPositiveInfinity(k))
					return 90;
				else
					return -90;

			}
			else
			if (k == 0) return 0;

			return (System.Math.Atan(k) / (2 * System.Math.PI) * 360);
		}


	}
}
