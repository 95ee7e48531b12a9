/*
 * Merges an original stylesheet and an own (override) stylesheet, each read by a CSSParser, into
 * one editable model of at-rules and styles, and writes that model back to CSS text. Setting
 * OriginalCss or OwnCss calls Parse, which first copies the original's at-rules, styles and
 * variables, then merges own styles onto same-named ones through AppendToStyle and flags their
 * elements as overridden. Two dictionaries give fast lookup: styles by exact name, and elements by
 * a lowercase "style$$element" key. Methods that create or delete styles or elements keep these
 * dictionaries in step with the styles list. GetInnerText serializes the model, laid out according
 * to the configuration XML comment. GetDifStyles and GetDifRules extract only what the own layer
 * changes, and the OnGetIsChangedImage event lets the host decide whether a background image
 * counts as changed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;


namespace Quaretix.InShop.Utils.CSSParser {
	public class EnhCSSParser {

		/// <summary>
		/// Parser for the base stylesheet; it is set to null when OriginalCss is assigned exactly
		/// string.Empty.
		/// </summary>
		CSSParser _OriginalCSSParser = null;
		/// <summary>
		/// Parser for the override stylesheet; it is created on the first OwnCss assignment, even
		/// when the value is empty.
		/// </summary>
		CSSParser _OwnCSSParser = null;

		/// <summary>
		/// Exact-case, name-keyed shortcut into the styles list; Parse and CreateStyle put only
		/// StyleType.Style entries here.
		/// </summary>
		Dictionary<string, BaseStyle> stylesTable = new Dictionary<string, BaseStyle>();
		/// <summary>
		/// Keys come from getElementKey, so lookups ignore case; for a name that repeats inside one
		/// style, the value is whichever instance was registered last.
		/// </summary>
		Dictionary<string, BaseElement> elementsTable = new Dictionary<string, BaseElement>();

		/// <summary>
		/// Merged at-rules; Parse rebuilds this list from scratch from both parsers.
		/// </summary>
		List<BaseAtRule> atRules = new List<BaseAtRule>();
		/// <summary>
		/// Merged model in source order, holding comment entries as well as style rules, so any
		/// scan of it has to check ElementType.
		/// </summary>
		List<BaseStyle> styles = new List<BaseStyle>();

		/// <summary>
		/// Cache for getDefinedBackgroundFile; GetDifStyles resets it to null on every call so that
		/// configuration edits are picked up.
		/// </summary>
		string _definedBackgroundFile;


		bool _splitMoreSelectors = true;
		public bool SplitMoreSelectors {
			get {
				return _splitMoreSelectors;
			}
			set {
				if (_splitMoreSelectors != value) {
					_splitMoreSelectors = value;
					// Only a real change of the flag triggers the costly rebuild of both parsers
					// and the merged model.
					Reparse();
				}
			}
		}

		/// <summary>
		/// Re-feeds both parsers after SplitMoreSelectors changes, setting the flag before the
		/// text. It prefers the text last assigned to OriginalCss/OwnCss and falls back to the
		/// parser's current InnerText when that stored text is empty. It ends with Parse, so the
		/// merged model matches the new split mode.
		/// </summary>
		private void Reparse() {
			if (_OriginalCSSParser != null) {
				_OriginalCSSParser.SplitMoreSelectors = _splitMoreSelectors;
				if (!string.IsNullOrEmpty(_originalCSS)) _OriginalCSSParser.InnerText = _originalCSS; else _OriginalCSSParser.InnerText = this.OriginalCss;
			}

			if (_OwnCSSParser != null) {
				_OwnCSSParser.SplitMoreSelectors = _splitMoreSelectors;
				if (!string.IsNullOrEmpty(_ownCSS)) _OwnCSSParser.InnerText = _ownCSS; else _OwnCSSParser.InnerText = this.OwnCss;
			}

			Parse();
		}

		string _originalCSS;
		public string OriginalCss {
			get {
				// Reads from the parser, not from _originalCSS, so it returns string.Empty
				// whenever no original parser exists.
				return _OriginalCSSParser == null ? string.Empty : _OriginalCSSParser.InnerText;
			}
			set {
				_originalCSS = value;
				// Only exactly string.Empty removes the original layer; any other value, null
				// included, goes to the parser.
				if (value == string.Empty)
					_OriginalCSSParser = null;
				else {
					if (_OriginalCSSParser == null) {
						_OriginalCSSParser = new CSSParser();
					}
					_OriginalCSSParser.SplitMoreSelectors = this.SplitMoreSelectors;
					_OriginalCSSParser.InnerText = value;
					// If the parser came out with splitting off after reading the text, the field
					// is written directly, not through the setter, so no Reparse is started here.
					if (!_OriginalCSSParser.SplitMoreSelectors) _splitMoreSelectors = false;
				}
				// Parse runs in both branches, so clearing the original leaves a model built from
				// the own CSS alone.
				Parse();
			}
		}

		string _ownCSS;
		public string OwnCss {
			get {
				return _OwnCSSParser == null ? string.Empty : _OwnCSSParser.InnerText;
			}
			set {
				// Unlike OriginalCss, an empty value still keeps or creates the own parser, so
				// OwnCss always has a parser once it has been set.
				_ownCSS = value;
				if (_OwnCSSParser == null) {
					_OwnCSSParser = new CSSParser();
				}
				_OwnCSSParser.SplitMoreSelectors = this.SplitMoreSelectors;
				_OwnCSSParser.InnerText = value;
				Parse();
			}
		}


		/// <summary>
		/// Checks the exact-case dictionary first, then falls back to a case-insensitive scan of
		/// every list entry, whatever its type; "Body" is found even when only "body" is stored.
		/// </summary>
		public bool StyleExists(string name) {
			bool result = false;
			if (stylesTable.ContainsKey(name)) return true;

			foreach (BaseStyle style in styles) {
				if (style.Name.ToLower().CompareTo(name.ToLower()) == 0) {
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Vezme styl s názvem 'name' nebo proli v seznamu stylů a vrátí ten najitý (self reference), pokud není najit vrací null
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public BaseStyle GetStyle(string name) {
			BaseStyle result = null;

			// The dictionary hit is exact-case; the fallback scan below is also case-sensitive but
			// accepts only Style entries, so unlike StyleExists, "Body" does not find "body".
			if (stylesTable.ContainsKey(name)) return stylesTable[name];

			foreach (BaseStyle style in styles) {
				if (string.Compare(style.Name, name) == 0 && style.ElementType == StyleType.Style) {
					result = style;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first merged at-rule whose Name, RawData and BlockData all equal those of
		/// source, or null; ApplyAtRuleChanges uses this to avoid adding duplicates.
		/// </summary>
		public BaseAtRule GetAtRule(BaseAtRule source) {
			foreach (BaseAtRule rule in atRules) {
				if (rule.Name == source.Name && rule.RawData == source.RawData && rule.BlockData == source.BlockData) return rule;
			}

			return null;
		}

		/// <summary>
		/// Builds the elementsTable key: ("Body", "Color") becomes "body$$color", so element
		/// lookups ignore case in both parts.
		/// </summary>
		private string getElementKey(string styleName, string elementName) {
			return styleName.ToLower() + "$$" + elementName.ToLower();
		}

		/// <summary>
		/// Looks in the element table first, then scans the elements of the style that GetStyle
		/// finds, comparing names case-insensitively.
		/// </summary>
		public bool ElementExists(string styleName, string elementName) {

			bool result = false;

			string key = getElementKey(styleName, elementName);
			if (elementsTable.ContainsKey(key)) return true;


			BaseStyle st = GetStyle(styleName);
			if (st != null) {
				foreach (BaseElement el in st.Elements) {
					if (el.Name.ToLower().CompareTo(elementName.ToLower()) == 0) {
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Uses only the table, with no scan of the style, so it sees exactly what the table holds.
		/// </summary>
		public BaseElement GetElement(string styleName, string elementName) {
			string key = getElementKey(styleName, elementName);
			if (elementsTable.ContainsKey(key)) return elementsTable[key];
			return null;
		}

		/// <summary>
		/// Short form: returns the raw value, or string.Empty when the element is absent.
		/// </summary>
		public string GetElementData(string styleName, string elementName) {
			return GetElementData(styleName, elementName, string.Empty, false);
		}
		/// <summary>
		/// Vrátí vlastnost stylu jako uzivatelem nastavenou (i kdyz existuje originální)
		/// </summary>
		/// <param name="styleName">Jméno stylu</param>
		/// <param name="elementName">Jméno elementu</param>
		/// <param name="defValue">Defaultní pokud element ani originální element neexistuje</param>
		/// <returns></returns>
		public string GetElementData(string styleName, string elementName, string defValue, bool useSource) {
			// When useSource is set, a non-empty SourceValue replaces RawValue. When the element
			// is missing, defValue is returned, or string.Empty if defValue is null.
			string result = string.Empty;

			//první získat uživatelsky nastavenou
			BaseElement elem = GetElement(styleName, elementName);
			if (elem != null) {
				result = elem.RawValue;
				if (useSource && !string.IsNullOrEmpty(elem.SourceValue))
					result = elem.SourceValue;
			} else if (defValue != null)
				result = defValue;

			return result;
		}

		/// <summary>
		/// Vrací XML element z block-comentu
		/// </summary>
		public string ConfigXMLInnerText {
			// Takes the config XML from the original parser when it exists, otherwise from the own
			// parser; an empty result becomes "<CSS></CSS>", so callers always get something they
			// can parse.
			get {
				string xml = string.Empty;
				if (_OriginalCSSParser != null)
					xml = _OriginalCSSParser.ConfigXMLInnerText;
				else if (_OwnCSSParser != null)
					xml = _OwnCSSParser.ConfigXMLInnerText;

				if (xml == string.Empty) xml = "<CSS></CSS>";
				return xml;
			}
			// Writes the XML to the same parser the getter reads from. It then replaces the
			// RawData of the first comment entry in the merged model that holds both the opening
			// and the closing config tag, and stops there.
			set {
				if (_OriginalCSSParser != null)
					_OriginalCSSParser.ConfigXMLInnerText = value;
				else if (_OwnCSSParser != null)
					_OwnCSSParser.ConfigXMLInnerText = value;

				CSSParser cfgParser = _OriginalCSSParser ?? _OwnCSSParser;
				for (int i = 0; i < styles.Count; i++) {
					if (styles[i].ElementType == StyleType.Comment) {
						// The element name is taken from whichever parser is present.
						if (styles[i].RawData.Contains("<" + cfgParser.ConfigXMLElementName + ">") && styles[i].RawData.Contains("</" + cfgParser.ConfigXMLElementName + ">")) {
							styles[i].RawData = value;
							break; // na konci
						}
					}
				}
			}
		}

		/// <summary>
		/// Vrací XML element z block-comentu
		/// </summary>
		public string OptionsXMLInnerText {
			// Options come only from the own parser; a missing or empty result becomes
			// "<OPTIONS></OPTIONS>".
			get {
				string xml = string.Empty;
				if (_OwnCSSParser != null) {
					xml = _OwnCSSParser.OptionsXMLInnerText;
				}

				if (string.IsNullOrEmpty(xml)) xml = "<OPTIONS></OPTIONS>";
				return xml;
			}
			// Stores the options XML in the own parser, then in the merged model. It overwrites
			// the first comment containing <OPTIONS>…</OPTIONS>. If there is none, it inserts a
			// new comment right after the last config comment seen in the scan.
			set {
				if (_OwnCSSParser != null) {
					_OwnCSSParser.OptionsXMLInnerText = value;
				}

				//máme uložit do richy
				bool written = false;
				int cssIndex = -1;
				for (int i = 0; i < styles.Count; i++) {
					if (styles[i].ElementType == StyleType.Comment) {
						if (styles[i].RawData.Contains("<OPTIONS>") && styles[i].RawData.Contains("</OPTIONS>")) {
							styles[i].RawData = value;
							written = true;
							break; // na konci
						}
						if (styles[i].RawData.Contains("<" + this._OriginalCSSParser.ConfigXMLElementName + ">")) {
							cssIndex = i;
						}
					}
				}


				if (!written) {
					BaseStyle opt = new BaseStyle();
					opt.ElementType = StyleType.Comment;
					opt.RawData = value;

					// Example: with the config comment at index 2, the options comment goes to
					// index 3; with no config comment, cssIndex stays -1 and the options comment
					// goes to index 0.
					styles.Insert(cssIndex + 1, opt);
				}
			}
		}

		/// <summary>
		/// Parse fills this from the original parser's variables and then the own parser's, so the
		/// own layer wins for equal names. GetInnerText uses it when evaluate is true.
		/// </summary>
		Dictionary<string, CssVariable> _variables = null;
		public Dictionary<string, CssVariable> Variables {
			get {
				return _variables;
			}
			set {
				_variables = value;
			}
		}

		public CSSParser.CssParserOptions ParserOptions {
			get {
				return getCssParserOptions();
			}
		}

		/// <summary>
		/// Builds parser options from the config XML. Setting XmlResolver to null stops external
		/// resources from being resolved. Any load or construction failure is swallowed and the
		/// default options are returned.
		/// </summary>
		private CSSParser.CssParserOptions getCssParserOptions() {
			string x = ConfigXMLInnerText.Trim();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try {
				doc.LoadXml(x);
				var opt = new CSSParser.CssParserOptions(doc);
				return opt;
			} catch {
			}

			return new CSSParser.CssParserOptions();
		}

		/// <summary>
		/// Nahradí v oldStyle specifikace (value,sourceValue,comment) a pokud jich je v newStyle vic(více elementů se stejným jménem) - přidá je, nebo je smaže
		/// </summary>
		/// <param name="newStyle"></param>
		/// <param name="oldStyle"></param>
		/// <returns></returns>
		bool AppendToStyle(BaseStyle newStyle, BaseStyle oldStyle, bool markUnsavedChanges) {
			bool result = false;

			/*
				order can change (displayed value etc.) but value doesn't
			 */

			Dictionary<string, bool> processedElements = new Dictionary<string, bool>();
			// Each distinct element name is handled once. Same-named elements are paired by
			// position: if new has two "color" entries and old has three, the first two are
			// updated and the third is removed.
			foreach (BaseElement element in newStyle.Elements) {
				if (!processedElements.ContainsKey(element.Name)) {
					processedElements.Add(element.Name, true);

					List<BaseElement> oldElements = oldStyle.GetElements(element.Name);
					List<BaseElement> newElements = newStyle.GetElements(element.Name);


					BaseElement newOwner = null;

					//updatujeme existující
					for (int i = 0; i < newElements.Count; i++) {
						var src = newElements[i];
						BaseElement dest = null;
						if (i < oldElements.Count) {
							dest = oldElements[i];
							// Only a change in RawValue or SourceValue counts as a change;
							// differences in Comment or IsOverriden alone leave result false.
							if (dest.RawValue != src.RawValue || dest.SourceValue != src.SourceValue)
								result = true;

							dest.RawValue = src.RawValue;
							dest.SourceValue = src.SourceValue;
							dest.Comment = src.Comment;
							dest.IsOverriden = src.IsOverriden;
							// With markUnsavedChanges false, the saved value is synced so the
							// element does not appear modified. With true, SavedValue keeps its
							// old value.
							if (!markUnsavedChanges) dest.SavedValue = src.SavedValue;

							newOwner = dest;
						} else {

							BaseElement be = new BaseElement();
							be.Comment = src.Comment;
							be.Name = element.Name;
							be.RawValue = src.RawValue;
							be.SourceValue = src.SourceValue;
							be.IsOverriden = src.IsOverriden;
							// A newly appended element takes its saved value from the source
							// RawValue, not from the source SavedValue.
							if (!markUnsavedChanges) be.SavedValue = src.RawValue;

							oldStyle.Elements.Add(be);
							newOwner = be;
							result = true;
						}
					}

					// Walks backward so that removing surplus old elements doesn't disturb the
					// indices still to be visited.
					for (int i = oldElements.Count - 1; i >= newElements.Count; i--) {
						BaseElement _be = oldElements[i];
						oldStyle.Elements.Remove(_be);
						result = true;
					}

					// The table ends up pointing at the last updated or added element of this
					// name, keyed under newStyle.Name.
					addElementToTable(newStyle.Name, newOwner);
				}
			}

			return result;
		}


		/// <summary>
		/// Inserts the key, or overwrites it if present, so repeated registration of a name keeps
		/// the latest element.
		/// </summary>
		private void addElementToTable(string styleName, BaseElement el) {
			string key = getElementKey(styleName, el.Name);
			if (!elementsTable.ContainsKey(key)) elementsTable.Add(key, el); else elementsTable[key] = el;
		}

		/// <summary>
		/// Nastavuje hodnotu elementu a zárove v uživatelské css pridá 'style name{element-name:value@source}
		/// </summary>
		/// <param name="styleName"></param>
		/// <param name="elementName"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public BaseElement SetElementData(string styleName, string elementName, string value) {
			return SetElementData(styleName, elementName, value, false);
		}
		/// <summary>
		/// CreateElement makes sure the element, and its style if needed, exist before the value is
		/// written.
		/// </summary>
		public BaseElement SetElementData(string styleName, string elementName, string value, bool overrideImportant) {
			BaseElement el = CreateElement(styleName, elementName);
			if (el != null) {
				el.RawValue = value;

				//všeobecně je !important vlastnost pevne definována v konfiguraèním souboru
				//pokud je input s !important vyplnen, neoverridujeme !important z vlastnosti
				//pokud je input bez !important vyplnen, pøidáme přebíráme vlastnost !important na základì toho co je zadáno v naètenem souboru

				// !!!! pokud editujeme soubor, tak se pøepisuje !important (overrideImportant = true)

				if (overrideImportant) {
					if (value.Contains("!important")) {
						el.IsImportant = true;
					}
					else {
						el.IsImportant = false;
					}
				}
				else {
					// Otherwise the element's existing flag wins over the text. With the flag set,
					// "red" becomes "red !important"; with it clear, "red !important" becomes "red
					// " (the space before it is kept).
					if (!el.IsImportant && el.RawValue.Contains("!important"))
						el.RawValue = el.RawValue.Replace("!important", "");
					else if (el.IsImportant && !el.RawValue.Contains("!important"))
						el.RawValue += " !important";
				}
			}

			return el;
		}

		/// <summary>
		/// Holds the exception caught by ImportData; every call resets it to null first.
		/// </summary>
		Exception _LastError;
		public Exception LastError {
			get {
				return _LastError;
			}
		}

		/// <summary>
		/// With an original layer, it builds a temporary parser that uses the current export as its
		/// original and data as its own. If that yields a non-empty DifCss, it drops the original
		/// layer and adopts data as the own CSS; if not, it returns false and leaves the model
		/// unchanged. Without an original, data simply becomes the own CSS. Exceptions are stored
		/// in LastError and produce false.
		/// </summary>
		public bool ImportData(string data) {
			try {
				_LastError = null;

				EnhCSSParser newCss = new EnhCSSParser();
				if (_OriginalCSSParser != null) {
					newCss.OriginalCss = this.ExportCss();
					newCss.OwnCss = data;

					if (newCss.DifCss != string.Empty) {
						// Clearing the original triggers one Parse, and setting OwnCss triggers a
						// second; the second builds the final model.
						this.OriginalCss = string.Empty;
						this.OwnCss = data;
						return true;
					}
					return false;
				} else {
					OwnCss = data;
					return true;
				}
			} catch (Exception ex) {
				_LastError = ex;
				return false;
			}
		}

		/// <summary>
		/// Pokud element existuje, vrací odkaz pokud neexistuje a styl neexistuje, vytvoří jej a pøidá mu element
		/// obdobne pokud neexistuje styl, vytvorí jej a k nìmu element
		/// vždy vrací ukazatel na element
		/// </summary>
		/// <param name="styleName"></param>
		/// <param name="elementName"></param>
		/// <returns></returns>
		public BaseElement CreateElement(string styleName, string elementName) {
			// Finds the element via the table only; if it is missing, the style is created or
			// fetched. The new element is marked IsAdded, and GetInnerText skips it until it gets
			// a non-empty RawValue.
			BaseElement el = GetElement(styleName, elementName);
			if (el == null) {
				BaseStyle style = CreateStyle(styleName);
				BaseElement newEl = new BaseElement();
				newEl.IsAdded = true;
				newEl.Name = elementName;

				style.Elements.Add(newEl);
				el = newEl;
				addElementToTable(styleName, newEl);
			}
			return el;
		}

		/// <summary>
		/// Always removes the style from the list. Dictionary cleanup runs only for a Style whose
		/// exact name is a table key; it then deletes every element key that starts with the
		/// "name$$" prefix.
		/// </summary>
		public void DeleteStyle(string styleName) {
			BaseStyle st = GetStyle(styleName);
			if (st != null) {
				styles.Remove(st);
				if (st.ElementType == StyleType.Style && stylesTable.ContainsKey(styleName)) {
					stylesTable.Remove(styleName);
					// Keys are collected first and removed afterwards, because changing a
					// Dictionary while enumerating its Keys throws InvalidOperationException.
					List<string> deleteKeys = new List<string>();
					foreach (string key in elementsTable.Keys) {
						string tkey = getElementKey(st.Name, string.Empty);

						if (key.StartsWith(tkey)) {
							deleteKeys.Add(key);
						}
					}
					foreach (string delKey in deleteKeys) elementsTable.Remove(delKey);
				}
			}
		}

		/// <summary>
		/// Removes the element instance that the table holds, and only when the style itself can be
		/// found by GetStyle.
		/// </summary>
		public void DeleteElement(string styleName, string elementName) {
			BaseStyle st = GetStyle(styleName);

			if (st != null) {
				BaseElement el = GetElement(styleName, elementName);
				if (el != null) {
					st.Elements.Remove(el);
					removeElementFromTable(styleName, elementName);
				}
			}
		}


		public void AddImportUrl(string url) {
			if (isGoogleFontUrl(url)) {
				BaseAtRule r = new BaseAtRule();
				r.Name = "@import";
				r.RawData = "url(\"" + url + "\")";
				GoogleImportRule imp = new GoogleImportRule(r);

				BaseAtRule g = getGoogleFontsImportRule();
				if (g != null) {
					GoogleImportRule gimp = new GoogleImportRule(g);
					gimp.Merge(imp);
					g.RawData = gimp.RawData;
				} else {
					atRules.Add(imp);
				}
			}
		}

		private BaseAtRule getGoogleFontsImportRule() {
			if (atRules == null || atRules.Count == 0) return null;
			var rules = getImportRules();
			foreach (BaseAtRule rule in rules) {
				if (isGoogleFontUrl(rule.RawData)) return rule;
			}
			return null;
		}

		private int findGoogleFontsImportRule() {
			if (atRules == null || atRules.Count == 0) return -1;
			var rules = atRules;
			for (int i = 0; i < rules.Count; i++) {
				BaseAtRule rule = rules[i];
				if (rule.Name == "@import") {
					if (isGoogleFontUrl(rule.RawData)) return i;
				}
			}
			return -1;
		}

		private bool isGoogleFontUrl(string url) {
			// Case-insensitive substring test, so any text that contains the Google Fonts css
			// family path qualifies, including wrapping such as url("…").
			if (url != null && url.ToLower().Contains("fonts.googleapis.com/css?family=")) return true;
			return false;
		}

		private void removeElementFromTable(string styleName, string elementName) {
			string key = getElementKey(styleName, elementName);
			if (elementsTable.ContainsKey(key)) elementsTable.Remove(key);
		}

		/// <summary>
		/// Pokud styl existuje, vrací odkaz, pokud ne, vytvoøí styl a vrátí jej
		/// </summary>
		/// <param name="styleName"></param>
		/// <returns></returns>
		public BaseStyle CreateStyle(string styleName) {
			// Returns the existing style, or creates one and registers it in both the list and the
			// table. The table Add is only reached when GetStyle missed, so the exact key is
			// absent at that point.
			BaseStyle style = GetStyle(styleName);

			if (style == null) {
				style = new BaseStyle();
				style.Name = styleName;
				styles.Add(style);

				stylesTable.Add(styleName, style);
			}
			return style;
		}

		/// <summary>
		/// With an original layer, this is the diff text. Without one, it is the first own-parser
		/// comment containing "&lt;css&gt;", followed by the whole merged style list and all
		/// at-rules.
		/// </summary>
		public string DifCss {
			get {
				if (_OriginalCSSParser != null) {
					//return diff
					return GetDifText(false);
				} else {
					//vrátí vlastní ale bez comment elementu
					List<BaseStyle> list = new List<BaseStyle>();
					//navíc by mìl obsahovat comment s css specifikací
					foreach (BaseStyle st in _OwnCSSParser.Styles) {
						if (st.ElementType == StyleType.Comment && st.RawData.Contains("<css>")) {
							list.Add(st);
							break;
						}
					}
					list.AddRange(this.styles);
					return GetInnerText(this.atRules, list, false);
				}
			}
		}

		public List<BaseAtRule> getImportRules() {
			if (atRules == null || atRules.Count == 0) return atRules;
			List<BaseAtRule> retval = new List<BaseAtRule>();
			foreach (BaseAtRule r in atRules) {
				if (r.Name == "@import" || r.Name == "import") retval.Add(r);
			}
			return retval;
		}

		public void RemoveGoogleImportRules(bool leaveFirst) {
			int i = findGoogleFontsImportRule();
			if (i == -1) return;

			for (int a = atRules.Count - 1; a >= 0; a--) {
				BaseAtRule rule = atRules[a];
				if (rule.Name == "@import") {
					if (isGoogleFontUrl(rule.RawData)) {
						if (a == i && leaveFirst) continue;
						atRules.RemoveAt(a);
					}
				}
			}
		}

		/// <summary>
		/// Joins the differing at-rules and styles into CSS text, with remarks and source
		/// declarations included.
		/// </summary>
		private string GetDifText(bool evaluate) {
			List<BaseAtRule> difAtRules = GetDifRules();
			List<BaseStyle> difStyles = GetDifStyles();

			string retval = GetInnerText(difAtRules, difStyles, evaluate);
			return retval;
		}




		/// <summary>
		/// Získá text ze seznamu atRules a stylù
		/// </summary>
		/// <param name="newStyles"></param>
		/// <param name="newAtRules"></param>
		/// <returns></returns>
		public string GetInnerText(List<BaseAtRule> newAtRules, List<BaseStyle> newstyles, bool evaluate) {
			// Short form: includes remarks and source elements and leaves image paths untouched.
			return GetInnerText(newAtRules, newstyles, true, false, string.Empty, evaluate, true);
		}

		/// <summary>
		/// Získá text z this.styles a this.atrules
		/// </summary>
		/// <param name="setPicturesDir"></param>
		/// <param name="picturesDir">Pokud setPicturesDir = TRUE pak se urèuje cesta ke složce s obrázky</param>
		/// <returns></returns>
		public string GetInnerText(bool includeRemarks, bool setPicturesDir, string picturesDir, bool evaluate, bool includeSourceElements) {
			// Serializes the live model lists. The full overload moves the config comment to the
			// front of the list it receives, so this call can reorder this.styles.
			return GetInnerText(atRules, Styles, includeRemarks, setPicturesDir, picturesDir, evaluate, includeSourceElements);
		}

		/// <summary>
		/// Získá text ze seznamu atRules a stylù
		/// </summary>
		/// <param name="newStyles"></param>
		/// <param name="newAtRules"></param>
		/// <param name="picturesDir">Pokud setPicturesDir = TRUE pak se urèuje cesta ke složce s obrázky</param>
		/// <returns></returns>
		public string GetInnerText(List<BaseAtRule> newAtRules, List<BaseStyle> newstyles, bool includeRemarks, bool setPicturesDir, string picturesDir, bool evaluate, bool includeSourceElements) {
			StringBuilder _sb = new StringBuilder();
			CSSParser.CssParserOptions opt = this.ParserOptions;

			// With OneRowStyle set, the parts of a rule are separated by single spaces; otherwise
			// by CRLF, with each declaration indented by a tab.
			string arrow = " ";
			string tab = "";
			if (!opt.OneRowStyle) {
				arrow = "\r\n";
				tab = "\t";
			}

			//pokud je v nastaverních stylech - přidej je jako první (do poloèky obsahující <?xml )
			int config = -1;
			// The config tag name comes from the own parser, or from the original parser if there
			// is no own parser. The first comment that holds both the opening and the closing tag
			// is the config comment.
			for (int i = 0; i <= newstyles.Count - 1; i++)
				if (newstyles[i].ElementType == StyleType.Comment)
					if (newstyles[i].RawData.IndexOf("<" + (this._OwnCSSParser ?? this._OriginalCSSParser).ConfigXMLElementName + ">") > -1 && newstyles[i].RawData.IndexOf("</" + (this._OwnCSSParser ?? this._OriginalCSSParser).ConfigXMLElementName + ">") > -1) {
						config = i;
						break;
					}

			// The config comment is moved to index 0 of the passed list itself, so it is written
			// first.
			if (config > -1) {
				var item = newstyles[config];
				newstyles.Remove(item);
				newstyles.Insert(0, item);
				config = 0;
			}

			// Without a config comment, at-rules open the output.
			if (config == -1) {
				//pokud je jiná poloèka než "nastavení", rules - jsou první
				if (newAtRules != null) {
					WriteAtRules(newAtRules, _sb);
				}
			}

			for (int i = 0; i <= newstyles.Count - 1; i++) {
				// With the config comment first, at-rules are written just after it, at i == 1; a
				// list holding only that comment is handled after the loop.
				if (config >= 0 && i == config + 1 && newAtRules != null) {
					//pokud je první item nastavení, vypíšeme css pravidla
					WriteAtRules(newAtRules, _sb);
				}

				if (newstyles[i].ElementType == StyleType.Comment) {
					// Comment text is split on CRLF with empty lines dropped, and written only
					// when includeRemarks is set.
					if (includeRemarks) WriteComments(_sb, true, newstyles[i].RawData.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
					continue;
				}

				// Example without OneRowStyle: a style "body" with color red is written as "body",
				// CRLF, "{", CRLF, tab "color: red;" CRLF, then "}" CRLF and a line break.
				_sb.Append(newstyles[i].Name + arrow);
				_sb.Append("{" + arrow);

				for (int j = 0; j <= newstyles[i].Elements.Count - 1; j++) {

					BaseElement elem = newstyles[i].Elements[j];
					if (newstyles[i].Elements[j].Comment != string.Empty & includeRemarks) {
						WriteComments(_sb, false, newstyles[i].Elements[j].Comment.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
					}

					// An element created by CreateElement but never given a value is left out; its
					// comment has already been written above.
					if (elem.IsAdded && string.IsNullOrEmpty(elem.RawValue))
						continue;

					var elValue = elem.RawValue;
					// When evaluate is set, the value is replaced by the element's Evaluate result
					// against the merged variables.
					if (evaluate) elValue = elem.Evaluate(_variables);

					// When setPicturesDir is set, background URLs are reduced to their last path
					// segment, and picturesDir is put in front of it. Example: "/img/a/bg.jpg"
					// with picturesDir "pics" becomes "pics/bg.jpg". data: URLs and URLs without
					// "/" are left unchanged.
					if (setPicturesDir && (elem.Name == "background" || elem.Name == "background-image")) {
						BackgroundElement bEl = new BackgroundElement();
						bEl.RawValue = elValue;
						if (!string.IsNullOrEmpty(bEl.ImageUrl) && bEl.ImageUrl.Contains("/") && !bEl.ImageUrl.StartsWith("data:")) {
							string url = System.IO.Path.GetFileName(bEl.ImageUrl.Replace('/', '\\'));
							// Example: "svggradient.aspx?c=1" becomes "svggradient.svg&c=1.svg".
							if (url.StartsWith("svggradient.aspx?")) url = url.Replace(".aspx?", ".svg&") + ".svg";
							if (!string.IsNullOrEmpty(picturesDir)) url = addSlash(picturesDir) + url;

							bEl.ImageUrl = url;
							elValue = bEl.RawValue;
						}
					}

					// Property names are lowercased. A non-empty SourceValue is written as an
					// extra "-zi-source-<name>" declaration when includeSourceElements is set.
					_sb.Append(tab + elem.Name.ToLower() + ": " + elValue + ";");
					if (includeSourceElements && !string.IsNullOrEmpty(elem.SourceValue))
						_sb.Append(" -zi-source-" + elem.Name.ToLower() + ": " + elem.SourceValue + ";");
					_sb.Append(arrow);
				}

				_sb.AppendLine("}" + arrow);
			}
			// A config comment with nothing after it gets the at-rules after the loop.
			if (config == 0 && newstyles.Count == 1 && newAtRules != null)
				WriteAtRules(newAtRules, _sb);
			// Two line ends follow each closing brace: the arrow and AppendLine.
			return _sb.ToString();
		}

		/// <summary>
		/// "pics" becomes "pics/"; a value that already ends in "/", or is null or empty, is
		/// returned as is.
		/// </summary>
		private static string addSlash(string url) {
			if (!string.IsNullOrEmpty(url)) {
				if (!url.EndsWith(@"/")) return url + @"/";
			}
			return url;
		}

		private static void WriteAtRules(List<BaseAtRule> newAtRules, StringBuilder result) {
			for (int i = 0; i < newAtRules.Count; i++) {
				BaseAtRule r = newAtRules[i];
				result.Append(r.Name);
				result.Append(" ");
				result.Append(r.RawData);
				if (string.IsNullOrEmpty(r.BlockData)) result.AppendLine(";");
				else {
					result.AppendLine("{");
					result.AppendLine("\t" + r.BlockData);
					result.AppendLine("}");
				}
			}
		}

		private void WriteComments(StringBuilder sb, bool isRoot, string[] comments) {


			int maxLen = 0;
			// An empty array writes nothing.
			if (comments.Length == 0) return;

			bool isXml = (comments[0].TrimStart().StartsWith("<?xml") && comments.Length > 1 && comments[1].Trim().StartsWith("<css>")) || comments[0].Contains("<css>");

			string firtLevel;
			string lastLevel;

			if (!isRoot) {
				firtLevel = "\t/* ";
				lastLevel = "";
			} else {
				firtLevel = "/* ";
				lastLevel = "";
			}

			if (!isXml) firtLevel = "\r\n" + firtLevel;


			for (int i = 0; i <= comments.Length - 1; i++) {
				string s = comments[i].Trim();
				if (s.Length > maxLen) maxLen = s.Length;
			}

			for (int i = 0; i <= comments.Length - 1; i++) {
				if (!isXml) {
					if (i >= 1) {
						if (isRoot)
							firtLevel = "   ";
						else
							firtLevel = "\t   ";
					}
				} else {
					if (i >= 1) firtLevel = "";
				}

				if (i == comments.Length - 1) lastLevel = " */";

				if (!isXml) {
					string s = comments[i].Trim();
					sb.AppendLine(firtLevel + s + new string(' ', maxLen - s.Length) + lastLevel);
				} else {
					string s = comments[i].TrimEnd();
					sb.AppendLine(firtLevel + s + lastLevel);
				}
			}
		}

		/// <summary>
		/// Default form: no filters, and changed image URLs are included.
		/// </summary>
		public List<BaseStyle> GetDifStyles() {
			return GetDifStyles(null, null, true);
		}
		/// <summary>
		/// Vrací všechny rozdíly vlastních stylù od orig. stylù + pokud je jeden z parametrù <> null pak filtruje styly
		/// </summary>
		/// <param name="elementsOnly"></param>
		/// <param name="disabledElements"></param>
		/// <returns></returns>
		public List<BaseStyle> GetDifStyles(string[] elementsOnly, string[] disabledElements, bool includeAllUrls) {
			List<BaseStyle> result = new List<BaseStyle>();
			BaseStyle newStyle = null;

			// Clearing the cache makes isDefinedBackgroundUrl re-read the current config XML
			// during this pass.
			_definedBackgroundFile = null;

			foreach (BaseStyle _style in styles) {
				// OPTIONS comments are always carried into the result; other comments are dropped.
				if (_style.ElementType == StyleType.Comment) {
					if (_style.RawData.Contains("<OPTIONS>") && _style.RawData.Contains("</OPTIONS>")) {
						result.Add(_style);
					}
				}

				if (_style.ElementType == StyleType.Style) {
					if (this._OriginalCSSParser != null) {
						// A style that also exists in the original is reduced to the elements
						// GetDiff reports, plus URL elements that appendChangedImages accepts. A
						// style new to the own layer, or any style when no original exists, is
						// added as the model's own object, not a copy.
						BaseStyle origStyle = this._OriginalCSSParser.GetStyle(_style.Name);
						if (origStyle != null) {
							newStyle = new BaseStyle();
							newStyle.Name = _style.Name;
							newStyle.ElementType = StyleType.Style;

							List<BaseElement> urlElements = new List<BaseElement>();
							List<BaseElement> difElements = _style.GetDiff(origStyle, ref urlElements);

							if (includeAllUrls && urlElements.Count > 0) appendChangedImages(_style.Name, difElements, urlElements);

							newStyle.Elements.AddRange(difElements);
						} else newStyle = _style;
					} else {
						newStyle = _style;
					}
					// Styles left with no elements are omitted.
					if (newStyle != null && newStyle.Elements.Count > 0) {
						result.Add(newStyle);
						newStyle = null;
					}
				}
			}
			return result;
		}


		/// <summary>
		/// Decides which URL-bearing elements count as changed. Overridden elements are always
		/// kept. Background URLs starting with "/" are skipped. A URL that matches the configured
		/// default background file is kept. Any other background URL is kept when no ident exists
		/// or when the host handler reports a change. Non-background URL elements are always kept.
		/// </summary>
		private void appendChangedImages(string styleName, List<BaseElement> list, List<BaseElement> urlElements) {
			if (list == null || urlElements == null) throw new System.ArgumentNullException("elements list is empty");

			//pro každou položku s url ( a ident ), pokud to není defaultní "background.jpg" a v úpravách je na ni jiná url než je linkovaná, considere as changed

			foreach (BaseElement u in urlElements) {
				bool include = false;

				if (u.IsOverriden) include = true;
				else if (u.Name == "background" || u.Name == "background-image") {
					BackgroundElement bg = new BackgroundElement();
					bg.RawValue = u.RawValue;
					if (!string.IsNullOrEmpty(bg.ImageUrl)) {
						if (bg.ImageUrl.StartsWith("/")) {
						} else {
							if (isDefinedBackgroundUrl(bg.ImageUrl)) {
								include = true; //default situation - filename je neexistující - zapíše se celé u.RawValue
							} else {
								// The ident is looked up as "<name>-ident", then as
								// "background-image-ident".
								string id = GetElementData(styleName, u.Name + "-ident");
								if (string.IsNullOrEmpty(id)) id = GetElementData(styleName, "background-image-ident");

								if (getIsChangedImage(bg.ImageUrl, id) || string.IsNullOrEmpty(id)) {
									include = true;
								}
							}
						}
					}
				} else include = true;

				if (include) {
					list.Add(u);
				}
			}
		}

		/// <summary>
		/// Asks the OnGetIsChangedImage handler; returns false when no handler is attached or the
		/// handler leaves IsChanged unset.
		/// </summary>
		private bool getIsChangedImage(string url, string imgIdent) {
			if (this.OnGetIsChangedImage != null) {
				var args = new IsChangedImageEventArgs();
				args.Url = url;
				args.ImageIdent = imgIdent;
				this.OnGetIsChangedImage(this, args);
				return args.IsChanged;
			} else return false;
		}

		/// <summary>
		/// Reads the filename attribute of the root's background child in the config XML. If the
		/// attribute is missing, the name is "background.jpg". If there is no background node, it
		/// caches and returns string.Empty. If the XML fails to load, it returns string.Empty
		/// without caching, so the next call tries again.
		/// </summary>
		private string getDefinedBackgroundFile() {
			if (this._definedBackgroundFile != null) return _definedBackgroundFile;

			//get from Options
			string xml = this.ConfigXMLInnerText;
			if (!string.IsNullOrEmpty(xml)) {
				string filename = string.Empty;
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				try {
					doc.LoadXml(xml.TrimStart());
					XmlNode bgr = doc.DocumentElement.SelectSingleNode("background");
					if (bgr != null) {
						XmlNode fn = bgr.SelectSingleNode("@filename");
						if (fn != null) {
							filename = fn.InnerText.Trim();
						} else filename = @"background.jpg";
					}

					this._definedBackgroundFile = filename;
					return filename;
				} catch (Exception) {
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Metoda z definovaného filename background a zadané url porovná a zda jsou stejné, pokud ano vrací TRUE (ignore case)
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		private bool isDefinedBackgroundUrl(string url) {
			// Example with file "bg.jpg": "bg.jpg" and "Images/BG.JPG" match, but "BG.jpg" does
			// not, because the bare comparison is case-sensitive.
			string file = getDefinedBackgroundFile();
			if (url == file || url.ToLower() == "images/" + file.ToLower())
				return true;

			return false;
		}


		/// <summary>
		/// Vrací pouze rozdíl css souborù, které lze importovat
		/// </summary>
		/// <returns></returns>
		public List<BaseAtRule> GetDifRules() {
			// Without an original, the live atRules list itself is returned. Otherwise the result
			// holds new copies of merged rules whose Name$$RawData key is absent from the
			// original. BlockData is neither compared nor copied.
			if (_OriginalCSSParser == null) return atRules;

			List<BaseAtRule> result = new List<BaseAtRule>();

			Dictionary<string, BaseAtRule> orgAtRules = new Dictionary<string, BaseAtRule>();
			foreach (BaseAtRule r in this._OriginalCSSParser.AtRules) {
				string key = r.Name + "$$" + r.RawData;
				if (!orgAtRules.ContainsKey(key)) orgAtRules.Add(key, r);
			}

			foreach (BaseAtRule r in this.atRules) {
				string key = r.Name + "$$" + r.RawData;
				if (!orgAtRules.ContainsKey(key)) {
					//je doplòìk        
					BaseAtRule neww = new BaseAtRule();
					neww.Name = r.Name;
					neww.RawData = r.RawData;
					result.Add(neww);
				}
			}

			return result;
		}

		/// <summary>
		/// Serializes the whole merged model with remarks, without evaluating variables; like
		/// GetInnerText, it may move the config comment to the front of styles.
		/// </summary>
		public string ExportCss() {
			return GetInnerText(atRules, styles, false);
		}

		/// <summary>
		/// Proevede parsing css textu do strukturovaného formátu
		/// </summary>
		private void Parse() {
			// Rebuilds everything from the parsers. The variables dictionary is emptied in place,
			// so a dictionary passed in through Variables is cleared too.
			atRules.Clear();
			styles.Clear();

			stylesTable.Clear();
			elementsTable.Clear();

			if (_variables == null) _variables = new Dictionary<string, CssVariable>();
			_variables.Clear();

			// Original content is copied into new objects, so edits to the model do not reach the
			// original parser's objects. Saved and inherited values start equal to the parsed
			// values.
			if (_OriginalCSSParser != null) {
				appendVariables(_OriginalCSSParser.Variables);

				//Originální CSS
				foreach (BaseAtRule rule in _OriginalCSSParser.AtRules) {
					BaseAtRule r = new BaseAtRule();
					r.Name = rule.Name;
					r.RawData = rule.RawData;
					r.BlockData = rule.BlockData;
					atRules.Add(r);
				}

				foreach (BaseStyle style in _OriginalCSSParser.Styles) {
					BaseStyle st = new BaseStyle();
					st.RawData = style.RawData;
					st.ElementType = style.ElementType;
					st.Name = style.Name;
					bool addNewStyle = true;
					// A selector that repeats in the original is folded into its first occurrence.
					// For each element, the first one of the same name (case-sensitive) is
					// overwritten; any element without a match is appended.
					if (st.ElementType == StyleType.Style) {
						if (!stylesTable.ContainsKey(st.Name))
							stylesTable.Add(st.Name, st);
						else {
							//najdi stejný již pøidaný
							BaseStyle foundStyle = this.GetStyle(style.Name);
							if (foundStyle != null) {
								addNewStyle = false;
								st = foundStyle;
							}
						}
					}

					foreach (BaseElement el in style.Elements) {
						BaseElement baseEl = new BaseElement();
						baseEl.Comment = el.Comment;
						baseEl.Name = el.Name;
						baseEl.RawValue = el.RawValue;
						baseEl.SourceValue = el.SourceValue;
						baseEl.SavedValue = baseEl.RawValue;
						baseEl.InheritedValue = baseEl.RawValue;
						baseEl.InheritedSource = baseEl.SourceValue;
						baseEl.IsImportant = el.IsImportant;

						bool add = true;
						if (!addNewStyle) {
							//není nový - proveï update, nebo addnutí el.
							bool found = false;

							foreach (BaseElement st_el in st.Elements) {
								if (st_el.Name == el.Name) {
									found = true;
									st_el.RawValue = el.RawValue;
									st_el.SavedValue = el.RawValue;
									st_el.SourceValue = el.SourceValue;
									st_el.InheritedValue = el.RawValue;
									st_el.InheritedSource = el.SourceValue;
									st_el.IsImportant = el.IsImportant;
									break;
								}
							}
							add = !found;
						}

						if (add) {
							st.Elements.Add(baseEl);
							addElementToTable(st.Name, baseEl);
						}
					}

					if (addNewStyle) {
						styles.Add(st);
					}
				}
			}

			// Own styles are not copied. Their elements are changed in place in the own parser:
			// SavedValue is synced and IsOverriden is set. A style that matches a merged style by
			// name (case-insensitive) and type is merged into it. Otherwise the parser's own
			// object is added to the model and registered.
			if (_OwnCSSParser != null) {
				appendVariables(_OwnCSSParser.Variables);

				//Vlastní CSS
				foreach (BaseAtRule rule in _OwnCSSParser.AtRules) {
					BaseAtRule r = new BaseAtRule();
					r.Name = rule.Name;
					r.RawData = rule.RawData;
					r.BlockData = rule.BlockData;
					atRules.Add(r);
				}

				bool found = false;
				for (int i = 0; i < _OwnCSSParser.Styles.Count; i++) {
					BaseStyle st = _OwnCSSParser.Styles[i];
					if (st.ElementType == StyleType.Style) {
						foreach (BaseElement el in st.Elements) {
							el.SavedValue = el.RawValue;
							el.IsOverriden = true;
						}
						found = false;
						foreach (BaseStyle s in styles) {
							if (s.Name.ToLower() == _OwnCSSParser.Styles[i].Name.ToLower() && s.ElementType == _OwnCSSParser.Styles[i].ElementType) {
								// markUnsavedChanges is false, so merged values also become the
								// saved baseline.
								AppendToStyle(st, s, false);
								found = true;
								break;
							}
						}
						if (!found) {
							styles.Add(st);

							//pokud jde o styl - pøidat do hashtable
							if (st.ElementType == StyleType.Style) {
								stylesTable.Add(st.Name, st);
								foreach (BaseElement el in st.Elements) addElementToTable(st.Name, el);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies each variable in, replacing any existing entry of the same name, so the source
		/// applied later wins.
		/// </summary>
		void appendVariables(Dictionary<string, CssVariable> source) {
			foreach (string var in source.Keys) {
				if (_variables.ContainsKey(var))
					_variables[var] = source[var];
				else
					_variables.Add(var, source[var]);
			}
		}

		/// <summary>
		/// Update hodnot obrázku pokud je v gallery podkladový za držký: images/{imageid}.{ext} na images/fileName
		/// </summary>
		/// <param name="ImageId"></param>
		/// <param name="fileName"></param>
		public void UpdateBackgroundImage(string ImageId, string fileName) {
			foreach (BaseStyle style in this.styles) {
				foreach (BaseElement element in style.Elements) {
					if (element.Name == "background-image" || element.Name == "background") {
						bool bContinue = true;
						if (element.Name == "background") bContinue = element.RawValue.Contains(@"url(");
						if (bContinue) {
							BaseElement idEl = style.GetElement("background-image-ident");
							if (idEl != null) {
								string id = idEl.RawValue;
								if (ImageId == id) {
									BackgroundElement bg = new BackgroundElement();
									bg.RawValue = element.RawValue;
									bg.ImageUrl = BackgroundElement.urlToString("images/" + fileName);
									element.RawValue = bg.RawValue;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets SavedValue to the current RawValue for every element of every style.
		/// </summary>
		public void MarkAllAsSaved() {
			foreach (BaseStyle style in this.styles) {
				foreach (BaseElement element in style.Elements) {
					element.SavedValue = element.RawValue;
				}
			}
		}

		/// <summary>
		/// At-rule and style changes are both applied, even when the first step already reports a
		/// change; the result is true if either step changed something.
		/// </summary>
		public bool ApplyChanges(List<BaseAtRule> changedAtRules, List<BaseStyle> changedStyles, bool markUnsavedChanges) {

			bool result = false;
			if (changedAtRules != null) {
				result = ApplyAtRuleChanges(changedAtRules);
			}

			bool result2 = false;
			if (changedStyles != null) result2 = ApplyStyleChanges(changedStyles, markUnsavedChanges);

			return result || result2;
		}

		/// <summary>
		/// A style missing from the model is created, registered and counted as a change, then
		/// merged through AppendToStyle with the caller's markUnsavedChanges flag.
		/// </summary>
		private bool ApplyStyleChanges(List<BaseStyle> changedStyles, bool markUnsavedChanges) {
			bool result = false;
			foreach (BaseStyle style in changedStyles) {
				BaseStyle oldStyle = GetStyle(style.Name);
				if (oldStyle == null) {
					oldStyle = new BaseStyle();
					oldStyle.Name = style.Name;
					this.styles.Add(oldStyle);
					if (!stylesTable.ContainsKey(oldStyle.Name))
						stylesTable.Add(oldStyle.Name, oldStyle);
					else {
						//mùže nastat pouze pokud je styl addnut -> coz se deje pouze pokud tam nebyl a tedy se do hashtable neaddne. pokud tam je - tak nenachazím
					}
					result = true; // style added
				}

				if(AppendToStyle(style, oldStyle, markUnsavedChanges))
					result = true;
			}
			return result;
		}

		private bool ApplyAtRuleChanges(List<BaseAtRule> changedAtRules) {
			bool result = false;
			foreach (BaseAtRule rule in changedAtRules) {

				bool addNew = false;

				//Google font import url
				if (rule.Name == "@import" && isGoogleFontUrl(rule.RawData)) {
					BaseAtRule gr = getGoogleFontsImportRule();
					if (gr != null) {
						GoogleImportRule gimp = new GoogleImportRule(gr);
						GoogleImportRule rimp = new GoogleImportRule(rule);

						string url = gimp.Url;

						gimp.Merge(rimp);
						if (url != gimp.Url) {
							gr.RawData = gimp.RawData;
							result = true;
						}
					} else {
						addNew = true;
					}
				} else {
					BaseAtRule oldRule = GetAtRule(rule);
					if (oldRule == null) {
						addNew = true;
					} else {
						//result nesjou zmìnìné...';
					}
				}

				if (addNew) {
					BaseAtRule newRule = new BaseAtRule(rule);
					atRules.Add(newRule);
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the live list, not a copy.
		/// </summary>
		public List<BaseStyle> Styles {
			get {
				return styles;
			}
		}

		/// <summary>
		/// Vrací seznam MME stylù - pokud nìèerý z nich neexistuje nevkládá pro nìj objekt (proto je målo SELECT)
		/// </summary>
		/// <param name="styleNames"></param>
		/// <returns></returns>
		public List<BaseStyle> GetStyles(List<string> styleNames) {
			List<BaseStyle> result = new List<BaseStyle>();
			foreach (string style in styleNames) {
				BaseStyle s = GetStyle(style);
				if (s != null) result.Add(s);

			}

			return result;
		}

		/// <summary>
		/// Updates only the lookup table; the element is not added to any style's Elements list.
		/// </summary>
		public void SetElement(string styleName, BaseElement element) {
			addElementToTable(styleName, element);
		}


		/// <summary>
		/// Updatuje hodnoty variabilního elementu
		/// </summary>
		/// <param name="variables"></param>
		/// <returns></returns>
		public bool UpdateValuesByVariables(Dictionary<string, CssVariable> variables) {
			// For every element with a SourceValue, RawValue is recomputed from that source using
			// the given variables. Returns true if any RawValue changed. The merged _variables
			// dictionary is left unchanged.
			bool changed = false;
			foreach (BaseStyle style in styles) {
				foreach (BaseElement element in style.Elements) {
					if (!string.IsNullOrEmpty(element.SourceValue)) {
						string newVal = BaseElement.ReplaceVariables(element.SourceValue, variables);
						if (element.RawValue != newVal) {
							element.RawValue = newVal;
							changed = true;
						}
					}
				}
			}
			return changed;
		}


		/// <summary>
		/// Passed to OnGetIsChangedImage with the image URL and its ident; the handler sets
		/// IsChanged, which starts out false.
		/// </summary>
		public class IsChangedImageEventArgs : EventArgs {
			public string Url;
			public string ImageIdent;
			public bool IsChanged;

			public IsChangedImageEventArgs() {
				IsChanged = false;
			}
		}

		/// <summary>
		/// Raised by getIsChangedImage; without a subscriber, a background image with an ident
		/// counts as unchanged.
		/// </summary>
		public event EventHandler<IsChangedImageEventArgs> OnGetIsChangedImage;


		public string FileName { get; set; }
	}
}
