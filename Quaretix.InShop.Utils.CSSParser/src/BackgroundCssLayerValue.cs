/*
 * Parses and rebuilds one layer of a CSS background shorthand. Assigning RawValue runs
 * splitValues, which sorts each space-separated token into color, image URL, position, repeat,
 * attachment or leftover text. Reading RawValue or calling Evaluate joins these parts back in a
 * fixed order. The color is included only when IsLowest is set, and repeat, position and
 * attachment only when an image URL exists. EqualsValue compares two layers part by part with
 * defaults filled in, and UpdateUrlByCommand rewrites the image URL in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Utils.CSSParser
{
	public class BackgroundCssLayerValue : BaseCssValue
	{
		/// <summary>
		/// Collects tokens splitValues could not classify, such as gradient functions. It is
		/// written out only when there is no image URL, and EqualsValue compares it as a gradient.
		/// </summary>
		private string otherValue = string.Empty;
		/// <summary>
		/// When false, the color is left out of RawValue and Evaluate and skipped by EqualsValue.
		/// </summary>
		private bool isLowest = true;

		public bool IsLowest {
			get {return isLowest;}
			set { isLowest = value;}
		}

		private string colorValue;
		public string ColorValue { 
			get { return colorValue; }
			set { colorValue = value; }
		}    

		private string imageUrl;
		public string ImageUrl { 
			get { return imageUrl; }
			set { imageUrl = value; }
		}    

		public string OtherValue { 
			get { return otherValue; }
			set { otherValue = value; }
		}

		private BackgroundElement.RepeatEnum repeat;
		public BackgroundElement.RepeatEnum Repeat
		{
			get
			{
				return repeat;
			}

			set
			{
				repeat = value;
			}
		}

		private string position;
		public string Position
		{
			get
			{
				return position;
			}

			set
			{
				position = value;
			}
		}

		private BackgroundElement.AttachmentEnum attachment;
		public BackgroundElement.AttachmentEnum Attachment
		{
			get
			{
				return attachment;
			}

			set
			{
				attachment = value;
			}
		}

		public static string getImageId(string rawValue) {
			const string imageIdTag = "/* imageId:"; 
			string line = rawValue;
			string result = String.Empty;

			if (line != null && line.EndsWith("*/")) {
				int valueStart = line.ToLower().IndexOf(imageIdTag.ToLower());
				if (valueStart > 0) {
					result = line.Substring(valueStart+imageIdTag.Length);
					result = result.Substring(0, result.Length-2).Trim();
				}
			}
			return result;
		}

		/// <summary>
		/// Setting parses into the fields without clearing them first, so parts from an earlier
		/// assignment stay and new unclassified tokens are added to OtherValue.
		/// </summary>
		public override string RawValue
		{
			get{ return getRawValue(); }
			set{ splitValues(value);	 }
		}

		public static string repeatToString(BackgroundElement.RepeatEnum value) {
			switch (value) {
				case BackgroundElement.RepeatEnum.repeat: return "repeat";
				case BackgroundElement.RepeatEnum.repeatX: return "repeat-x";
				case BackgroundElement.RepeatEnum.repeatY: return "repeat-y";
				case BackgroundElement.RepeatEnum.norepeat: return "no-repeat";
				case BackgroundElement.RepeatEnum.inherit: return "inherit";
				default: return "repeat";
			}
		}

		public static string attachmentToString(BackgroundElement.AttachmentEnum value) {
			switch (value) {
				case BackgroundElement.AttachmentEnum.fixed_: return "fixed";
				case BackgroundElement.AttachmentEnum.inherit: return "inherit";
				case BackgroundElement.AttachmentEnum.scroll: return "scroll";
				default: return "scroll";
			}
		}

		public static string urlToString(string url) {
			if (!String.IsNullOrEmpty(url)) {
					return "url('"+url+"')";
			} else
				return String.Empty;
		}

		/// <summary>
		/// Output order is the color (lowest layer only), url('...'), then either repeat, position
		/// and attachment when an image URL is set, or the leftover text otherwise. Leftover tokens
		/// are therefore dropped whenever an image exists.
		/// </summary>
		private String getRawValue() {
			string result = String.Empty;

			if (isLowest)
				result = appendValue(result, colorValue);
			result = appendValue(result, urlToString(imageUrl));
			if (!String.IsNullOrEmpty(imageUrl)) {
				result = appendValue(result, repeatToString(repeat));
				result = appendValue(result, position);
				result = appendValue(result, attachmentToString(attachment));
			} else
				result = appendValue(result, otherValue);

			return result;
		}

		/// <summary>
		/// Builds the same text as getRawValue, except that the color is resolved through
		/// ColorCssValue.Evaluate with the given variables, so the two methods must change
		/// together.
		/// </summary>
		public override string Evaluate(Dictionary<string, CssVariable> variables) {
			var colorValue = new ColorCssValue(this.colorValue);
			var color = colorValue.Evaluate(variables);
			string result = String.Empty;

			if (isLowest)
				result = appendValue(result, color);
			result = appendValue(result, urlToString(imageUrl));
			if (!String.IsNullOrEmpty(imageUrl)) {
				result = appendValue(result, repeatToString(repeat));
				result = appendValue(result, position);
				result = appendValue(result, attachmentToString(attachment));
			} else
				result = appendValue(result, otherValue);

			return result;
		}

		/// <summary>
		/// Each token is tested in a fixed order and the first match wins, so "inherit" is always
		/// taken as a repeat, never as an attachment. An x token waits for the next y token: "left
		/// top" stores "left top". A repeat or attachment in between discards the pending x, and if
		/// no y follows, Position is not set.
		/// </summary>
		private void splitValues(string line) {
			string[] pars = splitLine(line);
			
			bool lastPosX = false;
			string tmpPosX = String.Empty;

			for (int i=0; i<pars.Length; i++) {
				string par = pars[i];

				if (ColorCssValue.isColor(par)) {
					ColorValue = par;		
				} else
				if (isUrl(par)) {
					ImageUrl = getUrl(par);
				} else
				if (!lastPosX && isXPosition(par)) {
					lastPosX = true;
					tmpPosX = par;
				} else
				if (lastPosX && isYPosition(par)) {
					Position = tmpPosX+" "+par;
					lastPosX = false;
					tmpPosX = String.Empty;
				} else
				if (isRepeat(par)) {
					repeat = repeatFromString(par);
					lastPosX = false;
				} else
				if (isAttachment(par)) {
					attachment = attachmentFromString(par);
					lastPosX = false;
				} else {
					otherValue = appendValue(otherValue, par);
				}
			}
		}

		public override bool EqualsValue(BaseElement obj)
		{
			return EqualsValue(obj, true);
		}

		/// <summary>
		/// A missing position counts as "left top", so an empty position equals an explicit "left
		/// top".
		/// </summary>
		private static string ensureDefPosition(string value) {
			if (String.IsNullOrEmpty(value)) return "left top"; else return value;
		}

		private string ensureColor(string colorValue) {
			if (String.IsNullOrEmpty(colorValue)) return "transparent"; else return colorValue;
		}

		/// <summary>
		/// Returns true at once when both rebuilt texts match; otherwise compares part by part.
		/// Only this instance's isLowest decides whether colors are compared, with an empty color
		/// treated as "transparent". Any exception thrown while comparing, for example by the color
		/// or gradient parsers, yields false.
		/// </summary>
		public override bool EqualsValue(BaseElement obj, bool urlCaseSensitive)
		{
			BackgroundCssLayerValue color = obj as BackgroundCssLayerValue;
			if (color == null)
				return false;
			else if (RawValue == color.RawValue)
				return true;
			else
			{
				try
				{
					if (isLowest) 
					{
						ColorCssValue myColor = new ColorCssValue(ensureColor(colorValue));
						ColorCssValue imgColor = new ColorCssValue(ensureColor(color.ColorValue));
						if (!myColor.EqualsValue(imgColor))
						{
							return false;
						}
					}

					if (attachment != color.Attachment || ensureDefPosition(position) != ensureDefPosition(color.Position) || repeat != color.Repeat) return false;

					// Leftover text is compared as gradients whenever either side has some.
					if (!String.IsNullOrEmpty(OtherValue) || !String.IsNullOrEmpty(color.OtherValue)) {
						GradientCssValue gradient = new GradientCssValue(otherValue);
						GradientCssValue gradient2 = new GradientCssValue(color.OtherValue);
						if (!gradient.EqualsValue(gradient2)) return false;
					}

					// Null and empty URLs count as the same.
					if (String.IsNullOrEmpty(imageUrl) && String.IsNullOrEmpty(color.ImageUrl))
						return true;
					
					// With case-insensitive matching "A.png" equals "a.png"; otherwise only an
					// exact match is equal.
					if (!urlCaseSensitive && imageUrl != null && color.ImageUrl != null && imageUrl.ToLower() == color.ImageUrl.ToLower())
						return true;

					return (imageUrl == color.ImageUrl);
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		private bool isUrl(string value) {
			return (value.ToLower().StartsWith("url(") && value.EndsWith(")"));
		}

		/// <summary>
		/// Strips "url(" and the closing parenthesis, trims, then removes one pair of matching
		/// quotes: "url( 'a.png' )" becomes "a.png". An opening quote without a matching last
		/// character stays in the result.
		/// </summary>
		private string getUrl(string value) {
			string tmp = value.Substring(4);
			tmp = tmp.Substring(0, tmp.Length-1).Trim();
			if (String.IsNullOrEmpty(tmp)) return tmp;
			char f = tmp[0];
			if (f == '"' || f == '\'') {
				char t = f;
				if (tmp.EndsWith(t.ToString())) {
					tmp = tmp.Substring(1, tmp.Length-2);
				}
			} 
			return tmp;
		}

		/// <summary>
		/// Accepts keywords, whole-number percentages and whole-number pixel lengths. "center" also
		/// passes isYPosition, and bare integers such as "0" pass as pixels.
		/// </summary>
		private bool isXPosition(string value) {
			string val = value.ToLower();
			if (val == "left" ||  val == "center" || val == "right")
				return true;
			else
				if (isPercentValue(val)) {
					return true;
				}
				else 
				if (isPixelValue(val)) {
					return true;
				}
				else 
				return false;
		}

		private bool isYPosition(string value) {
			string val = value.ToLower();
			if (val == "top" ||  val == "center" || val == "bottom")
				return true;
			else
				if (isPercentValue(val)) {
					return true;
				}
				else 
				if (isPixelValue(val)) {
					return true;
				}
				else 
				return false;
		}

		/// <summary>
		/// Only integers qualify: "50%" passes, "12.5%" does not.
		/// </summary>
		private bool isPercentValue(string value) {
			if (value.EndsWith("%")) {
				string valueNum = value.Substring(0, value.Length-1);
				int i = 0;
				if (int.TryParse(valueNum, out i))
					return true;
			}

			return false;
		}

		/// <summary>
		/// The px suffix is optional and is matched in lower case, as callers pass lowercased text.
		/// </summary>
		private bool isPixelValue(string value) {
			string valueNum = value;
			if (value.EndsWith("px")) {
				valueNum = valueNum.Substring(0, valueNum.Length-2);
			}

			valueNum = valueNum.Trim();
			int i = 0;
			if (int.TryParse(valueNum, out i))
				return true;
			else
				return false;
		}
		
		private bool isAttachment(string value) {
			string val = value.ToLower();
			if (val == "scroll" || val == "fixed" || val == "inherit")
				return true;
			else
				return false;
		}

		public static BackgroundElement.AttachmentEnum attachmentFromString(string value) {
			string val = value.ToLower();
			if (val == "scroll")
				return BackgroundElement.AttachmentEnum.scroll;
			else if (val == "fixed")
				return BackgroundElement.AttachmentEnum.fixed_;
			else if (val == "inherit")
				return BackgroundElement.AttachmentEnum.inherit;
			else
				return BackgroundElement.AttachmentEnum.scroll;
		}

		private bool isRepeat(string value) {
			string val = value.ToLower();
			if (val == "repeat" || val == "repeat-x" || val == "repeat-y" || val == "no-repeat" || val == "inherit")
				return true;
			else
				return false;
		}

		/// <summary>
		/// Unknown text maps to repeat, matching repeatToString's default.
		/// </summary>
		public static BackgroundElement.RepeatEnum repeatFromString(string value) {
			string val = value.ToLower();
			if (val == "repeat")
				return BackgroundElement.RepeatEnum.repeat;
			else if (val == "repeat-x")
				return BackgroundElement.RepeatEnum.repeatX;
			else if (val == "repeat-y")
				return BackgroundElement.RepeatEnum.repeatY;
			else if (val == "no-repeat")
				return BackgroundElement.RepeatEnum.norepeat;
			else if (val == "inherit")
				return BackgroundElement.RepeatEnum.inherit;
			else
				return BackgroundElement.RepeatEnum.repeat;
		}
	
		/// <summary>
		/// Returns true for a recognised command even when the URL stays unchanged, and false for
		/// any other command name. The array form of replaceUrl applies at most one search/replace
		/// pair. addPrefixToUrl skips empty URLs, URLs already carrying the prefix, and data:,
		/// http: or https: URLs.
		/// </summary>
		internal bool UpdateUrlByCommand(CssUpdateCommand command) {
			switch (command.CommandName.ToLower()) {
				//replaceUrl
				case "replaceurl":
					if (command.isParamArray("search")) {
						string[] searches = command.GetArrayParam("search");
						string[] replaceWiths = command.GetArrayParam("replacewith");

						imageUrl = Replace(imageUrl, searches, replaceWiths);					
					} else {
						string search = command.GetSParam("search");
						string replaceWith = command.GetSParam("replaceWith");

						imageUrl = imageUrl.Replace(search, replaceWith);						
					}
					return true;
				case "addprefixtourl":
					string prefix = command.GetSParam("prefix");
					if (!String.IsNullOrEmpty(imageUrl) && !imageUrl.StartsWith(prefix) && !imageUrl.StartsWith("data:") && !imageUrl.StartsWith("http:") && !imageUrl.StartsWith("https:"))
						ImageUrl = prefix+imageUrl;
					return true;				
			 }

			return false;
		}

		/// <summary>
		/// Walks the pairs up to the shorter array, replaces every occurrence of the first search
		/// string found in the text, then stops. With searches {"a","b"} and text "b.png", only the
		/// b pair applies.
		/// </summary>
		private static string Replace(string text, string[] searches, string[] replaceWiths) {
			for (int i=0; i<Math.Min(searches.Length, replaceWiths.Length); i++) {
				string search = searches[i];
				string replaceWith = replaceWiths[i];
				if (text.Contains(search))
					return text.Replace(search, replaceWith);
			}
			return text;
		}

  }
}
