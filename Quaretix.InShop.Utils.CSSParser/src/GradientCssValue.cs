/*
 * Parses the argument list of a CSS gradient function into an optional orientation and an ordered
 * list of color stops, and compares gradients. The constructor runs splitValues. It takes the
 * function name from before the opening parenthesis, reads a leading angle or side keyword into
 * the orientation, and turns each remaining comma-separated part into a stop. The start and end
 * accessors pad the list to at least two stops before reading or writing, so they never index an
 * empty list. Static helpers translate orientation values to side names, start-to-end point pairs
 * and an IE gradient type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Quaretix.InShop.Utils.CSSParser {
	public class GradientCssValue : BaseCssValue {

		private string functionName = null; //linear-gradient, radial-gradient or repeating-linear-gradient etc

		/// <summary>
		/// Ordered from start to end. It may hold fewer than two stops until an accessor or
		/// splitValues pads it.
		/// </summary>
		private List<ColorStopCssValue> colorStops = new List<ColorStopCssValue>();

		/// <summary>
		/// Changed only when the first argument is an angle or side keyword; otherwise it stays
		/// default-constructed.
		/// </summary>
		private BackgroundElement.GradientOrientation orientation = new BackgroundElement.GradientOrientation();

		/// <summary>
		/// Reading or writing any start or end accessor pads the stop list first, so even a getter
		/// can add stops.
		/// </summary>
		public ColorCssValue StartColor {
			get
			{
				ensureStartStopColors();
				return colorStops[0].Color;
			}
			set
			{
				ensureStartStopColors();
				colorStops[0].Color = value;
			}
		}
		public ColorCssValue EndColor
		{
			get
			{
				ensureStartStopColors();
				return colorStops[colorStops.Count-1].Color;
			}
			set
			{
				ensureStartStopColors();
				ColorStopCssValue stopCol = colorStops[colorStops.Count-1];
				stopCol.Color = value;
			}
		}

		/// <summary>
		/// Returns the list itself without padding, so callers see and change the stored stops
		/// directly.
		/// </summary>
		public List<ColorStopCssValue> ColorStops {
			get
			{
				return colorStops;
			}
		}


		public NumericCssValue StartPosition
		{
			get
			{
				ensureStartStopColors();
				return colorStops[0].Position;
			}
			set
			{
				ensureStartStopColors();
				colorStops[0].Position = value;
			}
		}

		public NumericCssValue EndPosition
		{
			get
			{
				ensureStartStopColors();
				return colorStops[colorStops.Count-1].Position;
			}
			set
			{
				ensureStartStopColors();
				colorStops[colorStops.Count-1].Position = value;
			}
		}

		public BackgroundElement.GradientOrientation Orientation {
			get { return orientation; }
		}

		public GradientCssValue(string line) {
			splitValues(line);
		}

		/// <summary>
		/// Accepts a signed decimal in degrees parsed with invariant culture, such as "-12.5deg".
		/// It also accepts one or two side names with an optional "to " prefix, such as "to right"
		/// or "left top". The "deg" and "to " checks are case-sensitive; the side names are not.
		/// </summary>
		public static bool IsAngle(string value) {			
			if (value.EndsWith("deg")) {
					string angleValue = value.Substring(0, value.Length-3);
					double val;
					if (Double.TryParse(angleValue, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out val))  
						return true;
					else 
						return false;
			} else {
				string sideCornersValue = value.Trim();
				if (sideCornersValue.StartsWith("to ")) sideCornersValue = sideCornersValue.Substring(3).Trim();
				
				if (!String.IsNullOrEmpty(sideCornersValue)) {
					return IsSideOrCornerName(sideCornersValue);
				} else 
					return false;
			}
		}

		private static string[] _sides = new string[] { "left", "top", "right", "bottom" };

		/// <summary>
		/// A single token must be a side name. With two or more tokens only the first two are
		/// checked, so "left left" also passes.
		/// </summary>
		public static bool IsSideOrCornerName(string name) {
			string[] pars = splitLine(name);
			if (pars.Length == 1) {
				return IsSideName(name);
			} else
			if (pars.Length >= 2) {
				return IsSideName(pars[0]) && IsSideName(pars[1]);
			}

			return false;
		}

		public static bool IsSideName(string name) {
			int index = Array.IndexOf(_sides, name.Trim().ToLower());
			return (index >= 0);
		}

		/// <summary>
		/// Pads with transparent stops at 0% and 100%: an empty list gets both, and a single stop
		/// gets an end stop at 100%.
		/// </summary>
		private void ensureStartStopColors() {
			if (colorStops.Count == 0) {
				colorStops.Add(new ColorStopCssValue(Color.Transparent, 0));
				colorStops.Add(new ColorStopCssValue(Color.Transparent, 100));
			} else 
			if (colorStops.Count == 1) {
				colorStops.Add(new ColorStopCssValue(Color.Transparent, 100));
			}
		}

		/// <summary>
		/// For "linear-gradient(to right, red, blue)" the name is "linear-gradient", and the inner
		/// text splits into three parts. The first part sets the orientation, and red and blue
		/// become stops. A "(" before the word gradient leaves the whole line as arguments. The
		/// first stop defaults to position 0 and every later one to 100, so a middle stop without a
		/// position lands at 100.
		/// </summary>
		private void splitValues(string line) {
			int ix = line.IndexOf("gradient");
			string modLine = line;
			if (ix >= 0) {
				int ixStart = line.IndexOf('(');
				if (ixStart > ix) {
					functionName = line.Substring(0, ixStart);
					modLine = line.Substring(ixStart+1);
					if (modLine.EndsWith(")")) modLine = modLine.Substring(0, modLine.Length-1);
				}
			}

			string[] pars = splitLine(modLine, new char[] { ',' });
			if (pars.Length>0) {
				int iValue = 0;
                if (IsAngle(pars[0].Trim())) {
                    // just for use first value, remove it
                    setOrientation(pars[0].Trim());
                    iValue = 1;
                }

				// Clearing happens only when the split yields at least one part; an empty split
				// leaves the list as it was.
				colorStops.Clear();
				int stopPosition = 0;
				for (int i=iValue; i<pars.Length; i++) {
					ColorStopCssValue colorStop = splitColorStop(pars[i].Trim(), stopPosition);
					colorStops.Add(colorStop);
					stopPosition = 100;
				}

				ensureStartStopColors();
			}
		}

		/// <summary>
		/// A first token that is not a color still yields a stop, transparent at the default
		/// position. An explicit position keeps only its number, truncated to an integer, and the
		/// stop stores it as a percentage.
		/// </summary>
		private ColorStopCssValue splitColorStop(string value, int defPosition) {
			ColorStopCssValue result;

			System.Drawing.Color color = System.Drawing.Color.Transparent;
			int position = defPosition;
			string[] pars = splitLine(value);
			if (ColorCssValue.isColor(pars[0])) {
				ColorCssValue cssColor = new ColorCssValue(pars[0].Trim());
				color = cssColor.Color;
				if (pars.Length>1) {
					NumericCssValue numValue = new NumericCssValue(pars[1].Trim());
					if (!numValue.IsEmpty) {
						position = (int)numValue.NumValue;
					}
				}
				result = new ColorStopCssValue(cssColor, position);
			}
			else 
				result = new ColorStopCssValue(color, position);


			return result;
		}

		private void setOrientation(string value) {
			if (value.EndsWith("deg")) {
					orientation.AngleType = BackgroundElement.GradientOrientationEnum.custom;
					double val = 0;
					string angleValue = value.Substring(0, value.Length-3);
					if (Double.TryParse(angleValue, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out val))  
						orientation.AngleValue = val;
					else 
						orientation.AngleValue = 0;
			} else {
				string[] pars = splitLine(value);
				if (pars.Length > 0) {
					int iside = 0;
					bool valueIsStart = true;
					if (pars[0] == "to") {
						iside = 1;
						valueIsStart = false;
					}
					
					if (pars.Length >= 1+iside) {
						string side1 = pars[iside];
						string side2 = side1;
						if (pars.Length >= 2+iside) side2 = pars[iside+1];
						orientation.AngleType = getAngleTypeBySideNames(side1, side2, valueIsStart);
					}
				}
			}
		}
		
		private static BackgroundElement.GradientOrientationEnum getAngleTypeBySideNames(string side1, string side2, bool valueIsStart) {
			BackgroundElement.GradientOrientationEnum result = BackgroundElement.GradientOrientationEnum.toUp;
			if (side1 == side2) {
				switch (side1.ToLower()) {
					case "left": result = BackgroundElement.GradientOrientationEnum.toLeft; break;
					case "bottom": 
					case "down": result = BackgroundElement.GradientOrientationEnum.toDown; break;
					case "top": result = BackgroundElement.GradientOrientationEnum.toUp; break;
					case "right": result = BackgroundElement.GradientOrientationEnum.toRight; break;
				}
			} else {
				switch ((side1+side2).ToLower()) {
					case "lefttop":
					case "topleft": result = BackgroundElement.GradientOrientationEnum.toLeftUp; break;
					case "leftdown":
					case "downleft":
					case "leftbottom":
					case "bottomleft": result = BackgroundElement.GradientOrientationEnum.toLeftDown; break;
					case "righttop":
					case "topright": result = BackgroundElement.GradientOrientationEnum.toRightUp; break;
					case "rightdown":
					case "downright":
					case "rightbottom": 
					case "bottomright": result = BackgroundElement.GradientOrientationEnum.toRightDown; break;
				}
			}

			if (valueIsStart) result = getOppositeDirection(result);

			return result;
		}

		/// <summary>
		/// Custom, and any other value, maps to custom.
		/// </summary>
		public static BackgroundElement.GradientOrientationEnum getOppositeDirection(BackgroundElement.GradientOrientationEnum value) {
			switch (value) {
				case BackgroundElement.GradientOrientationEnum.toDown: return BackgroundElement.GradientOrientationEnum.toUp;
				case BackgroundElement.GradientOrientationEnum.toLeft: return BackgroundElement.GradientOrientationEnum.toRight;
				case BackgroundElement.GradientOrientationEnum.toLeftDown: return BackgroundElement.GradientOrientationEnum.toRightUp;
				case BackgroundElement.GradientOrientationEnum.toLeftUp: return BackgroundElement.GradientOrientationEnum.toRightDown;
				case BackgroundElement.GradientOrientationEnum.toRight: return BackgroundElement.GradientOrientationEnum.toLeft;
				case BackgroundElement.GradientOrientationEnum.toRightDown: return BackgroundElement.GradientOrientationEnum.toLeftUp;
				case BackgroundElement.GradientOrientationEnum.toRightUp: return BackgroundElement.GradientOrientationEnum.toLeftDown;
				case BackgroundElement.GradientOrientationEnum.toUp: return BackgroundElement.GradientOrientationEnum.toDown;
			}

			return BackgroundElement.GradientOrientationEnum.custom;
		}

		/// <summary>
		/// byStart writes the start-side form without "to": toRight gives "left" with byStart and
		/// "to right" without. Custom yields an empty string either way.
		/// </summary>
		internal static string OrientationToString(BackgroundElement.GradientOrientationEnum angleType, bool byStart) {
			if (byStart) {
				angleType = getOppositeDirection(angleType);
			}

			string result = String.Empty;
			switch (angleType) {
				case BackgroundElement.GradientOrientationEnum.toDown: result = "bottom"; break;
				case BackgroundElement.GradientOrientationEnum.toLeft: result ="left"; break;
				case BackgroundElement.GradientOrientationEnum.toUp: result = "top"; break;
				case BackgroundElement.GradientOrientationEnum.toRight: result = "right"; break;
				case BackgroundElement.GradientOrientationEnum.toLeftDown: result = "left bottom"; break;
				case BackgroundElement.GradientOrientationEnum.toRightDown: result = "right bottom"; break;
				case BackgroundElement.GradientOrientationEnum.toLeftUp: result = "left top"; break;
				case BackgroundElement.GradientOrientationEnum.toRightUp: result = "right top"; break;
				default: return String.Empty;
			}

			if (!byStart) result = "to "+result;

			return result;
		}

		/// <summary>
		/// Gives the start point and end point as a comma-separated pair: toRightDown gives "left
		/// top, right bottom". Custom yields an empty string.
		/// </summary>
		internal static string Orientation2ToString(BackgroundElement.GradientOrientationEnum angleType) {			

			string result = String.Empty;
			switch (angleType) {
				case BackgroundElement.GradientOrientationEnum.toDown: result = "left top, left bottom"; break;
				case BackgroundElement.GradientOrientationEnum.toLeft: result ="right top, left top"; break;
				case BackgroundElement.GradientOrientationEnum.toUp: result = "left bottom, left top"; break;
				case BackgroundElement.GradientOrientationEnum.toRight: result = "left top, right top"; break;
				case BackgroundElement.GradientOrientationEnum.toLeftDown: result = "right top, left bottom"; break;
				case BackgroundElement.GradientOrientationEnum.toRightDown: result = "left top, right bottom"; break;
				case BackgroundElement.GradientOrientationEnum.toLeftUp: result = "right bottom, left top"; break;
				case BackgroundElement.GradientOrientationEnum.toRightUp: result = "left bottom, right top"; break;
				default: return String.Empty;
			}

			return result;
		}

		/// <summary>
		/// Vertical directions give "0"; all others, custom included, give "1".
		/// </summary>
		internal static string OrientationToIEGradientType(BackgroundElement.GradientOrientationEnum angleType) {
			switch (angleType) {
				case BackgroundElement.GradientOrientationEnum.toDown:
				case BackgroundElement.GradientOrientationEnum.toUp:
				    return "0";
			}

			return "1";

		}

		/// <summary>
		/// The start and end color checks pad both lists first, so a gradient with one stop is
		/// compared after gaining a transparent end stop at 100%. Stops are then compared pairwise
		/// by color and position. Any other object type falls back to the base comparison.
		/// </summary>
		public override bool EqualsValue(BaseElement obj) {
			if (obj is GradientCssValue) {
				GradientCssValue gradient = obj as GradientCssValue;
				if (!StartColor.EqualsValue(gradient.StartColor) || !EndColor.EqualsValue(gradient.EndColor)) 	return false;

				if (colorStops.Count != gradient.ColorStops.Count) return false;

				for (int i=0; i<colorStops.Count; i++) {
					if (!colorStops[i].EqualsValue(gradient.ColorStops[i])) return false;
				}

				return true;
			} else
				return base.EqualsValue(obj);
		}
	}
}
