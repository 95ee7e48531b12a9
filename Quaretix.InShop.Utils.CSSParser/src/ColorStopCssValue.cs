using System;

namespace Quaretix.InShop.Utils.CSSParser {
	/// <summary>
	/// One gradient colour stop: a colour and a position.
	/// </summary>
	public class ColorStopCssValue : BaseCssValue {

		public ColorCssValue Color { get; set; }

		public NumericCssValue Position { get; set; }

		public ColorStopCssValue(System.Drawing.Color color, int position) {
			Color = new ColorCssValue(color);
			Position = new NumericCssValue(position.ToString()+"%");
		}

		public ColorStopCssValue(ColorCssValue color, int position) {
			Color = color;
			Position = new NumericCssValue(position.ToString()+"%");
		}

		/// <summary>
		/// The first token must be a colour or the stop is marked invalid; a non-numeric second
		/// token falls back to defPosition as a percent. With a single token, Position is defPosition as a percent.
		/// </summary>
		public ColorStopCssValue(string rawValue, int defPosition) : base(rawValue) {
				string[] pars = splitLine(rawValue);
				if (pars.Length > 0) {
					if (ColorCssValue.isColor(pars[0])) {
						ColorCssValue color = new ColorCssValue(pars[0].Trim());
						Color = color;
					} else
						isValid = false;
				}

				Position = new NumericCssValue(defPosition.ToString()+"%");
				if (pars.Length > 1) {
					string value = pars[1].Trim();
					if (NumericCssValue.IsNumeric(value))
						Position = new NumericCssValue(value);
					else
						Position = new NumericCssValue(defPosition.ToString()+"%");
				}				
		}

		/// <summary>
		/// Throws if either side lacks a Color or Position.
		/// </summary>
		public override bool EqualsValue(BaseElement obj) {
			if (obj is ColorStopCssValue) {
				ColorStopCssValue value = obj as ColorStopCssValue;
				if (!Color.EqualsValue(value.Color)) return false;
				if (!Position.EqualsValue(value.Position)) return false;

				return true;
			} else
				return base.EqualsValue(obj);
		}
	}
}
