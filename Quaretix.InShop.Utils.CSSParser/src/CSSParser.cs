/*
 * Parses CSS text into an ordered list of rules and comments, a list of at-rules and a dictionary
 * of @-variables, lets callers query and edit them, and writes them back out as text. Setting
 * InnerText runs Parse, a token-driven state machine that collects token text on a stack of string
 * buffers and flushes it into rule names, declarations, at-rules, variables and comments as
 * delimiters arrive. After the token loop, Parse reads options from an embedded XML comment and
 * may split comma-separated selectors into separate rules. Reading InnerText rebuilds the text
 * through GetInnerText, which moves the XML config comment first and puts the at-rules right after
 * it. A name-keyed table mirrors the rule list for lookups and must be kept in step by whatever
 * adds, renames or removes a rule, while ProcessCssUpdatesByList applies batches of named edit
 * commands in groups and gathers a result per item.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// Each instance holds one parsed stylesheet; Parse overwrites all of it, and the query, edit
    /// and output members below all work on the same styles, _stylesTable, atRules and _variables.
    /// </summary>
    public class CSSParser
    {
		/// <summary>
		/// Options z css suboru
		/// </summary>
		public class CssParserOptions
		{
			/// <summary>
			/// Read by Parse after parsing: false turns the parser's own splitting of
			/// comma-separated rule names off, true leaves the parser's current setting as it is.
			/// </summary>
			public bool SplitMoreSelectors { get; set; }
			/// <summary>
			/// Holds the onerowstyle value from the options XML; Parse reads only
			/// SplitMoreSelectors from this object.
			/// </summary>
			public bool OneRowStyle { get; set; }

			/// <summary>
			/// Defaults for a stylesheet without readable options XML: splitting of comma-separated
			/// selectors on, single-line output off.
			/// </summary>
			public CssParserOptions()
			{
				this.SplitMoreSelectors = true;
				this.OneRowStyle = false;
			}

			/// <summary>
			/// Naparsuje syrove data na CssParserOptions
			/// </summary>
			/// <param name="doc"></param>
			public CssParserOptions(XmlDocument doc)
			{
				// This constructor does not chain to the parameterless one, so both properties
				// start as false; a null document or one without a css/parseroptions node
				// therefore yields SplitMoreSelectors false, which Parse then applies.
				if (doc != null) {
					// The XPath is fixed and relative to the document, so the XML root element
					// must be named css whatever ConfigXMLElementName holds.
					XmlNode parserOptions = doc.SelectSingleNode("css/parseroptions");
					if (parserOptions != null)
					{
						// The current property value, false at this point, is the fallback when
						// the child element is absent.
						this.SplitMoreSelectors = getBoolXmlValue(parserOptions, "splitmoreselectors", this.SplitMoreSelectors);
						this.OneRowStyle = getBoolXmlValue(parserOptions, "onerowstyle", this.OneRowStyle);
					}
				}
			}

			/// <summary>
			/// Looks up a child element by name; when it is present only the trimmed, lower-cased
			/// text true or 1 counts as true, so " TRUE " gives true while yes or 0 gives false,
			/// and defValue is returned only when the element is missing.
			/// </summary>
			private static bool getBoolXmlValue(XmlNode optionsElement, string name, bool defValue)
			{
				var result = defValue;
				var splitMoreSelectorsElement = optionsElement.SelectSingleNode(name);
				if (splitMoreSelectorsElement != null) {
					var txt = splitMoreSelectorsElement.InnerText.Trim().ToLower();
					result = (txt == "true" || txt == "1");
				}
				return result;
			}
		}

        /// <summary>
        /// Orders declarations by name, and among declarations with the same name containing color
        /// puts fully opaque values before translucent ones; any other tie stays 0.
        /// </summary>
        internal class BaseElementComparer : IComparer<BaseElement>
        {
            public int Compare(BaseElement x, BaseElement y)
            {
                // string.CompareTo uses the current culture's comparison rules, so the order can
                // differ between cultures.
                int result = x.Name.CompareTo(y.Name);
                if (result == 0)
                {
                    // Matches any name containing color, such as background-color or border-color;
                    // only in this case are both raw values parsed into ColorCssValue.
                    if ((x.Name.Contains("color")))
                    {
                        ColorCssValue csv1 = new ColorCssValue(x.RawValue);
                        ColorCssValue csv2 = new ColorCssValue(y.RawValue);

                        // Alpha 255 means opaque: a translucent x against an opaque y returns 1,
                        // the reverse returns -1, and two opaque or two translucent values fall
                        // through to 0.
                        if (csv1.Color.A < 255 && csv2.Color.A == 255)
                        {
                            return 1;
                        }
                        if (csv1.Color.A == 255 && csv2.Color.A < 255)
                            return -1;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Keeps a comment directly before the rule it belongs to: Parse gives each top-level
        /// comment the name of the next rule, and the '*' suffix makes the comment side compare
        /// lower. Example: a comment named .a against rule .a compares .a with .a*, which is
        /// negative, so the comment comes first; swapped, .a* against .a is positive.
        /// </summary>
        internal class BaseStyleComparer : IComparer<BaseStyle>
        {
            public int Compare(BaseStyle x, BaseStyle y)
            {
                if (x.ElementType == y.ElementType)
                    return x.Name.CompareTo(y.Name);
                else
                    if (x.ElementType == StyleType.Comment)
                    return x.Name.CompareTo(y.Name + "*");
                else
                    return (x.Name + "*").CompareTo(y.Name);
            }
        }

		/// <summary>
		/// States of the Parse state machine; each tells which delimiter token ends the text
		/// currently being collected on the token stack.
		/// </summary>
		private enum ParserPhase
        {
            /// <summary>
            /// Between rules: top-level comments become items, '@' starts an at-rule and '{' opens
            /// a rule whose name is the text collected so far.
            /// </summary>
            None,
            /// <summary>
            /// Inside a comment detected from separate '/' and '*' symbols; the phase to return to
            /// is kept in oldParserPhase.
            /// </summary>
            Comment,
            /// <summary>
            /// Collecting a property name, ended by ':'.
            /// </summary>
            StyleElementName,
            /// <summary>
            /// Collecting a property value, ended by ';' outside parentheses or by the rule's '}'.
            /// </summary>
            StyleElementData,
            /// <summary>
            /// Collecting an at-rule name after '@', ended by whitespace, a line end, '{' or ':'.
            /// </summary>
            StyleAtRule,
            /// <summary>
            /// Collecting an at-rule prelude, ended by ';' or by '{', which opens a block.
            /// </summary>
            StyleAtRuleData,
            /// <summary>
            /// Collecting an at-rule block body until its matching '}', counting nested braces.
            /// </summary>
            StyleAtRuleBlock,
            VariableData
        }

        /// <summary>
        /// Ordered rules and top-level comments in output order; comments are items with
        /// ElementType Comment and their text in RawData.
        /// </summary>
        private List<BaseStyle> styles;
        /// <summary>
        /// Maps a rule name, compared exactly, to the rule first registered under it; comments are
        /// not registered when created, and members that add, rename or remove rules must update it
        /// alongside styles.
        /// </summary>
        private Dictionary<string, BaseStyle> _stylesTable;
        /// <summary>
        /// Stack of token buffers whose top is stack; a comment pushes a new buffer so text
        /// collected before it is kept underneath.
        /// </summary>
        private List<List<string>> stacks;
        /// <summary>
        /// Receives every token's text; delimiters pop themselves and FlushStack turns the
        /// collected tokens into a name or value.
        /// </summary>
        private List<string> stack;

        /// <summary>
        /// At-rules in source order; GetInnerText writes them as a group before the rules, or after
        /// the config comment when there is one.
        /// </summary>
        private List<BaseAtRule> atRules;

        /// <summary>
        /// Tag name, without angle brackets, whose opening and closing tags mark the configuration
        /// comment.
        /// </summary>
        private string configXMLElementName = "css";
        /// <summary>
        /// flag ci v parser options je nastavenie pre rozdelovanie selektorov po vstupe
        /// </summary>
        private bool  _splitMoreSelectors = true;
		/// <summary>
		/// flag ci v parser options je nastavenie pre writeToDest na jeden riadok
		/// </summary>
		private bool _OneRowStyle = false;

		public bool OneRowStyle
		{
			get { return _OneRowStyle; }
			set { _OneRowStyle = value; }
		}

		public bool SplitMoreSelectors
		{
			get { return _splitMoreSelectors; }
			set { _splitMoreSelectors = value; }
		}

		private Dictionary<string, CssVariable> _variables = new Dictionary<string, CssVariable>();

        /// <summary>
        /// stack and stacks stay null until Parse calls ClearStack, so the stack helpers are usable
        /// only inside Parse.
        /// </summary>
        public CSSParser()
        {
            styles = new List<BaseStyle>();
            atRules = new List<BaseAtRule>();
            _stylesTable = new Dictionary<string, BaseStyle>();
        }

		public string ConfigXMLElementName
        {
            get { return configXMLElementName; }
            set { configXMLElementName = value; }
        }

        /// <summary>
        /// Setting parses the text and replaces all rules, at-rules and variables; getting
        /// serializes without preprocessing, so variable references are written as they were read.
        /// Getting also moves the config comment to the front of Styles.
        /// </summary>
        public string InnerText
        {
            get
            {
                return GetInnerText();
            }
            set { Parse(value); }
        }


        /// <summary>
        /// Returns the live list; adding or removing items through it does not update the name
        /// table used by GetStyle.
        /// </summary>
        public List<BaseStyle> Styles
        {
            get { return styles; }

        }

        public List<BaseAtRule> AtRules
        {
            get { return atRules; }
        }

		/// <summary>
		/// zoznam premennych deklarovanych pomocou @cssvar_[nazov]
		/// </summary>
		public Dictionary<string, CssVariable> Variables
		{
			get { return _variables; }
			set { _variables = value; }
		}


		/// <summary>
		/// vrati hodnotu XML v /* css */ bloku 
		/// </summary>
		public string ConfigXMLInnerText
        {
            get
            {
                // Finds the first comment containing both the opening and closing config tags,
                // written without attributes, and returns its whole text; returns an empty string
                // when none exists.
                for (int q = 0; q <= styles.Count - 1; q++)
                {
                    if (styles[q].ElementType == StyleType.Comment)
                    {
                        if (styles[q].RawData.IndexOf("<" + configXMLElementName + ">") > -1 &&
                            styles[q].RawData.IndexOf("</" + configXMLElementName + ">") > -1)
                            return styles[q].RawData;
                    }
                }
				return string.Empty;
            }
            set
            {
                // Replaces the text of the first such comment; when no comment has both tags,
                // nothing is stored.
                for (int q = 0; q <= styles.Count - 1; q++)
                {
                    if (styles[q].ElementType == StyleType.Comment)
                    {
                        if (styles[q].RawData.IndexOf("<" + configXMLElementName + ">") > -1 &&
                            styles[q].RawData.IndexOf("</" + configXMLElementName + ">") > -1)
                        {
                            styles[q].RawData = value;
                            return;
                        }
                    }
                }
            }
        }

        public string OptionsXMLInnerText
        {
            get
            {
                // Same search as ConfigXMLInnerText but for the fixed, case-sensitive OPTIONS
                // tags.
                for (int q = 0; q <= styles.Count - 1; q++)
                {
                    if (styles[q].ElementType == StyleType.Comment)
                    {
                        if (styles[q].RawData.IndexOf("<OPTIONS>") > -1 &&
                            styles[q].RawData.IndexOf("</OPTIONS>") > -1)
                            return styles[q].RawData;
                    }
                }
				return string.Empty;
            }
            set
            {
                bool found = false;
                for (int q = 0; q <= styles.Count - 1; q++)
                {
                    if (styles[q].ElementType == StyleType.Comment)
                    {
                        if (styles[q].RawData.IndexOf("<OPTIONS>") > -1 &&
                            styles[q].RawData.IndexOf("</OPTIONS>") > -1)
                        {
                            styles[q].RawData = value;
                            found = true;
                            break;
                        }
                    }
                }
                // With no options comment yet, a new comment item is put at index 0; it gets no
                // name and is not added to the name table.
                if (!found)
                {
                    var optionsStyle = new BaseStyle();
                    optionsStyle.ElementType = StyleType.Comment;
                    optionsStyle.RawData = value;

                    styles.Insert(0, optionsStyle);
                }
            }
        }


		/// <summary>
		/// Serializes without replacing variable references.
		/// </summary>
		private string GetInnerText()
        {
            return GetInnerText(false);
        }

        /// <summary>
        /// Builds the stylesheet text in styles order: at-rules first, or right after the config
        /// comment, then each comment and rule; with doPreprocessing true, values containing '@'
        /// are rewritten by preprocessValue.
        /// </summary>
        private string GetInnerText(bool doPreprocessing)
        {
            StringBuilder result = new StringBuilder();
            // Index of the first comment holding both config tags, or -1.
            int cfgXMLStyleIndex = -1;
            for (int q = 0; q <= styles.Count - 1; q++)
            {
                if (styles[q].ElementType == StyleType.Comment)
                {
                    if (styles[q].RawData.IndexOf("<" + configXMLElementName + ">") > -1 &&
                        styles[q].RawData.IndexOf("</" + configXMLElementName + ">") > -1)
                    {
                        cfgXMLStyleIndex = q;
                        break;
                    }
                }
            }
            // Moving the config comment to index 0 changes styles itself, not only the output, so
            // later reads find it first.
            if (cfgXMLStyleIndex > -1)
            {
                var configElement = styles[cfgXMLStyleIndex];
                styles.Remove(configElement);
                styles.Insert(0, configElement);
                cfgXMLStyleIndex = 0;
            }


            // workChar separates a rule's parts and subLevelChar indents declarations. Example:
            // OneRowStyle true with rule .a and declaration color: red gives ".a { color: red; } "
            // followed by a line break; otherwise each part is on its own line and the declaration
            // is tab-indented.
            string workChar = " ";
            string subLevelChar = "";
            if (!this._OneRowStyle)
            {
                workChar = "\r\n";
                subLevelChar = "\t";
            }


			// Ak sa nenaslo nic bez xml zapise rovno at ruly ako prve
			if (cfgXMLStyleIndex == -1)
            {
                // Without a config comment the at-rules, followed by the variable declarations,
                // open the output.
                if (atRules != null)
                {
                    WriteAtRules(atRules, result);
                }
            }
            for (int q = 0; q <= styles.Count - 1; q++)
            {
                // Ak bol vstupe xml a aj at ruly a narazili sme na koniec xml vypiseme at ruly
                if (cfgXMLStyleIndex >= 0 && q == cfgXMLStyleIndex + 1 && atRules != null)
                {
                    // With the config comment at index 0, at-rules and variables are written just
                    // before the item at index 1; when that comment is the only item, the check
                    // after the loop writes them.
                    WriteAtRules(atRules, result);
                }

                if (styles[q].ElementType == StyleType.Comment)
                {
                    // Every comment except the one at index 0 gets a blank line before it.
                    if (q > 0) result.AppendLine();
                    // Top-level comments are written unindented, line by line; splitting on CRLF
                    // drops empty lines, so blank lines inside a comment are not kept.
                    WriteComments(result, true, false, styles[q].RawData.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                }
                else
                {
                    // Rule name, then its opening brace, each followed by workChar.
                    result.Append(styles[q].Name + workChar);
                    result.Append("{" + workChar);

                    // Set after a declaration was followed by an extra line break; it decides
                    // whether a later comment needs its own break.
                    var wasNEXTStyleCommentsWritten = false;
                    for (int q1 = 0; q1 <= styles[q].Elements.Count - 1; q1++)
                    {
                        var commentsWritten = false; // musi biet ci sa vypisal nejaky komentar
                        // Element comments were attached while the declaration was parsed; they
                        // are written before the declaration they belong to.
                        if (styles[q].Elements[q1].Comment != string.Empty)
                        {
                            // In one-row mode a commented declaration other than the first starts
                            // on a new line, so the comment is not glued to the previous
                            // declaration.
                            if (q1 > 0)
                            {
                                // We need emty line before element comments - eg. after rule  {color: blue; } 
                                if (_OneRowStyle)
                                {
                                    result.AppendLine();
                                    commentsWritten = !wasNEXTStyleCommentsWritten;
                                }

                            }
                            // Element comments are tab-indented and split on CRLF like top-level
                            // comments.
                            WriteComments(result, false, true, styles[q].Elements[q1].Comment.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                            if (_OneRowStyle)
                            {
                                // Keeps the following declaration indented on the line after the
                                // comment.
                                result.Append("\t");
                            }
                        }

                        // Hodnotu s atributom je mozne upravovat preprocessorom - uprava pri kazdom writetodest
                        var elementValue = styles[q].Elements[q1].RawValue;
                        // Preprocessing changes only the written text; element.RawValue itself is
                        // not changed here.
                        if (doPreprocessing)
                        {
                            elementValue = preprocessValue(styles[q].Elements[q1]);
                        }

                        // Property names are lower-cased on output, so Color: red is written as
                        // color: red, while the value keeps its case.
                        result.Append(subLevelChar + styles[q].Elements[q1].Name.ToLower() + ": " + elementValue + ";" + workChar);
                        // Ak je to v rezime OneRowStyle - odelim element lajnou
                        if (workChar == string.Empty & commentsWritten)
                        {
                            // Empty line after element comments & ; (OneRowStyle). Empty lines only between properties!
                            result.AppendLine();
                            wasNEXTStyleCommentsWritten = true;
                        }
                        else
                            wasNEXTStyleCommentsWritten = false;

                    }

                    // Ak estyle komentar nie je prazdny tak zapisem aj ten
                    // Writing style comment
                    if (!string.IsNullOrEmpty(styles[q].Comment))
                    {
                        // The rule comment is split on any CR or LF, so empty lines are dropped
                        // whichever line-break style was read.
                        WriteComments(result, false, true, styles[q].Comment.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                        // Empty line after style comment - only for OneRowStyle+, closed comment(eg. /* comment */}) must be in the same row
                        if (!wasNEXTStyleCommentsWritten)
                            result.AppendLine();
                    }

                    // AppendLine adds a line break after workChar, so in multi-line mode each rule
                    // is followed by a blank line.
                    result.AppendLine("}" + workChar);
                }
            }
            // A config comment with nothing after it gets the at-rules after the loop.
            if (cfgXMLStyleIndex == 0 && styles.Count == 1 && atRules != null)
                WriteAtRules(atRules, result);
            return result.ToString();
        }

        /// <summary>
        /// Spracuje hodnotu kde su definovane premenne, tie nahradi ich hodnotou ak tato je alebo da na danom miesto default only css hodnotu
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private string preprocessValue(BaseElement element)
        {
            // Null or empty values are returned unchanged; only a value containing '@' is handed
            // to element.Evaluate with the current variables, and anything else is returned as
            // read.
            var result = element.RawValue;
            if (string.IsNullOrEmpty(result))
				return result;

			if (result.IndexOf('@') >= 0)
            {
                var evalResult = element.Evaluate(_variables);
                return evalResult;
            }
            return result;
        }

        /// <summary>
        /// Options come from the text of the config comment; when there is none the text is empty,
        /// LoadXml throws, and the catch returns defaults, under which splitting stays on.
        /// </summary>
        private CssParserOptions getCssParserOptions()
        {

            var css = ConfigXMLInnerText.Trim();
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver keeps LoadXml from fetching external DTDs or entities the comment
            // might reference.
            doc.XmlResolver = null;
			try
            {
                doc.LoadXml(css);
                return new CssParserOptions(doc);
			}
            catch { }

			return new CssParserOptions();
		}



		private void WriteAtRules(List<BaseAtRule> newAtRules, StringBuilder result)
        {
            for (int q = 0; q < newAtRules.Count; q++)
            {
                BaseAtRule atrule = newAtRules[q];
                result.Append(atrule.Name);
                result.Append(" ");
                result.Append(atrule.RawData);
                if (string.IsNullOrEmpty(atrule.BlockData))
                    result.AppendLine(";");
                else
                {
                    result.AppendLine("{");
                    result.AppendLine("\t" + atrule.BlockData);
                    result.AppendLine("}");
                }
            }
            // deklarace premennych, ktore pravidla pouzivaju, nasleduju za at rulami
            foreach (CssVariable variable in _variables.Values)
                result.AppendLine(variable + ";");
        }

        /// <param name="elementComment">Writing element comments or style comments only for onerowstyle </param>
        private void WriteComments(StringBuilder sb, bool isRoot, bool elementComment, string[] comments)
        {
            // Lines are padded to the longest trimmed line so the closing marker on the last line
            // sits past every line's text; an empty array writes nothing.
            int longestString = 0;
            if (comments.Length == 0)
                return;

            // moze byt to style komentare - root, node
            // alebo to moze byt element komentare v celej 1-row definicii, alebo v cely medzi `{` `}` - v pripade OneRowStyle
            string myTab;
            string start;
            string trimmedString;

            // A comment whose first line starts with <?xml and whose first line contains <css> or
            // whose second line starts with it counts as config XML; its lines keep their
            // indentation and get no padding, so the XML layout survives a round trip.
            var isCssConfig = comments[0].TrimStart().StartsWith("<?xml") &&
                              (comments.Length > 1 && comments[1].Trim().StartsWith("<css>") ||
                              comments[0].Contains("<css>"));
            // Non-root comments, meaning element and rule comments, are indented by one tab.
            if (!isRoot)
            {
                myTab = "\t";
                start = myTab + "/* ";
            }
            else
            {
                start = "/* ";
                myTab = string.Empty;
            }


            for (int q = 0; q <= comments.Length - 1; q++)
            {
                trimmedString = comments[q].Trim();
                if (trimmedString.Length > longestString)
                    longestString = trimmedString.Length;
            }

            string endLine = string.Empty;
			for (int q = 0; q <= comments.Length - 1; q++)
            {
                if (isCssConfig == false)
                {
                    if (q >= 1)
                        if (isRoot)
                            start = "   ";
                        else start = myTab + "   ";
                }
                else if (q >= 1)
                    start = string.Empty; 
                // Only the last line gets the closing marker; a one-line comment gets both markers
                // on that line.
                if (q == comments.Length - 1) endLine = " */";
                if (isCssConfig == false)
                {
                    trimmedString = comments[q].Trim();
                    sb.AppendLine(start + trimmedString + new string(' ', longestString - trimmedString.Length) + endLine);
                }
                else
                {
                    // Config XML lines are trimmed only at the end and, after the first line,
                    // written from column 0.
                    trimmedString = comments[q].TrimEnd();
                    sb.AppendLine(start + trimmedString + endLine);
                }
            }
        }

        /// <summary>
        /// Appends a new rule and registers it in the name table only if the name is free, so the
        /// table keeps pointing at the first rule with that name.
        /// </summary>
        private BaseStyle createStyle(string styleName)
        {
            var style = new BaseStyle();
            style.Name = styleName;
            styles.Add(style);
			if (!_stylesTable.ContainsKey(styleName))
				_stylesTable.Add(styleName, style);
			return style;
        }

        /// <summary>
        /// Resets all state and walks the tokens once. Each token is pushed onto the current buffer
        /// first; the shared symbol handling then reacts to quotes, comment openers, '@', '{' and
        /// '}', and the phase switch reacts to the delimiters of the current phase, popping
        /// delimiters so they do not end up in names or values. After the loop, options are read,
        /// comma-separated rule names may be split and top-level comments are named after the
        /// following rule.
        /// </summary>
        private void Parse(string innerText)
        {
            StringTokenizer st = new StringTokenizer(innerText);
            // Comment markers for the tokenizer; tokens of kind Remark are handled below, as are
            // comments detected from separate '/' and '*' symbols.
            st.Options.RemarksEnabled = true;
            st.Options.RemarkStart = "/*";
            st.Options.RemarkEnd = "*/";
            styles.Clear();
            _stylesTable.Clear();
            atRules.Clear();
            _variables.Clear();
            // Whitespace and line ends stay tokens, since they end at-rule names and keep spacing
            // inside collected values.
            st.IgnoreWhiteSpace = false;
            ClearStack();
            ParserPhase parserPhase = ParserPhase.None;
            ParserPhase oldParserPhase = ParserPhase.None;
            Token token = st.Next();
            string lastValue = string.Empty;

            BaseStyle currentStyle = null;
            BaseElement currentElement = null;
            BaseElement newCurElement = null;
            BaseAtRule currentAtRule = null;
            CssVariable currentVar = null;
            string tempComment = string.Empty;
            // Depth of braces nested inside an at-rule block; the block ends only at a '}' seen
            // while this is 0.
            int atRuleBlockCounter = 0;
            // Whether a quoted string is open in a property value, and which quote character
            // opened it.
            bool strDetected = false;
            // Parenthesis depth in a property value, so a ';' inside url(...) or similar does not
            // end the value.
            int brakcetDeep = 0;
            char strChar= '\0';
            // -zi-source- declarations whose target declaration did not come right before them,
            // resolved when the rule closes.
            List<BaseElement> tempBaseElements = null;

            while ((token != null) && (token.Kind != TokenKind.EOF))
            {
                // Every token is pushed first; handlers below that treat it as a delimiter pop it
                // again before flushing.
                AddItemToStack(token.Value);

                if (token.Kind == TokenKind.EOL)
                {
                    if (parserPhase == ParserPhase.StyleElementData)
                    {
                        // A line end inside an open string closes it: the line-end token is
                        // replaced by the opening quote character and a CRLF. Example: content:
                        // 'abc followed by a line break becomes 'abc' plus CRLF in the buffer.
                        if (strDetected == true)
                        {
                            DeleteLastItemInStack();
                            stack.Add(string.Concat(string.Empty, strChar.ToString()));
                            stack.Add("\r\n");
                            strDetected = false;
                        }
                    }
                }

                if (token.Kind == TokenKind.Remark)
                {
                    // Remarks
                    string ccc = token.Value;
                    // Comment text is kept out of the buffer so it does not join a name or value.
                    DeleteLastItemInStack();

                    // Between rules a comment becomes its own item; inside a rule or at-rule it is
                    // collected and later attached to the next finished declaration or to the
                    // rule, several comments joined with CRLF.
                    if (parserPhase == ParserPhase.None)
                    {
                        var comment = new BaseStyle();
                        comment.ElementType = StyleType.Comment;
                        comment.RawData = ccc;
                        styles.Add(comment);
                    }
                    else
                    {
                        if (tempComment != string.Empty)
                            tempComment += "\r\n" + ccc;
                        else
                            tempComment = ccc;
                    }
                }

                // STYLES
                if ((token.Kind == TokenKind.Symbol) & (parserPhase != ParserPhase.Comment))
                {
                    // Quotes are tracked only in property values; a different quote kind inside an
                    // open string does not close it.
                    if (((token.Value == "\"") || (token.Value == "'")) && (parserPhase == ParserPhase.StyleElementData))
                    {
                        // quotes inside an already open string are kept unchanged, like this: '...="'''+ i+'"...'
                        if (strDetected == false)
                        {
                            strDetected = true;
                            strChar = token.Value[0];
                        }
                        else if (token.Value[0] == strChar)
                            strDetected = false;
                    }
                    if ((token.Value == "*") && (lastValue == "/"))
                    {
                        DeleteLastItemInStack(2);
                        ClearStack();
                        oldParserPhase = parserPhase;
                        parserPhase = ParserPhase.Comment;
                    }
                    // '@' starts an at-rule or variable only between rules; inside values it stays
                    // text, which is how variable references reach preprocessValue.
                    if ((token.Value == "@"))
                        if (parserPhase == ParserPhase.None)
                        {
                            if (parserPhase == ParserPhase.None)
                                parserPhase = ParserPhase.StyleAtRule;
                        }

                    // '{' opens a rule only between rules; in any other phase this block ignores
                    // it.
                    if ((token.Value == "{"))
                        if (parserPhase == ParserPhase.None)
                        {
                            if (!string.IsNullOrEmpty(tempComment))
                                if (currentStyle != null)
                                    currentStyle.Comment = tempComment;

                            if (parserPhase != ParserPhase.None)
                                stack.RemoveAt(stack.Count - 1);

                            // Pops the '{' and takes everything collected since the last rule as
                            // the name, which can span several lines and contain commas.
                            DeleteLastItemInStack();
                            var val = FlushStack().Trim();
                            // A repeated selector reuses the existing rule, so .a{color:red}
                            // followed by .a{margin:0} gives one rule .a with both declarations.
                            var sss = GetStyle(val);
                            if (sss == null)
                            {
                                sss = createStyle(val);
								sss.ElementType = StyleType.Style;
							}
							// Deferred -zi-source- declarations belong to one rule only.
							tempBaseElements = null;
							currentStyle = sss;

							parserPhase = ParserPhase.StyleElementName;
                            newCurElement = null;
                            currentElement = null;
                            tempComment = string.Empty;
                        }

                    // '}' ends a rule unless it belongs to an at-rule block, which the switch
                    // handles with its own brace counting.
                    if (token.Value == "}")
                        if (parserPhase != ParserPhase.StyleAtRuleBlock)
                        {
                            // A last declaration without ';' is finished here just as ';' finishes
                            // it in the switch.
                            if (parserPhase == ParserPhase.StyleElementData)
                            {
                                DeleteLastItemInStack();
                                if (currentElement != null)
                                {
                                    currentElement.RawValue = FlushStack().Trim();
                                    currentElement.Comment = tempComment;
                                    // A -zi-source-X declaration is not kept: its value becomes
                                    // the SourceValue of the preceding declaration when that one
                                    // is named X, otherwise it waits in tempBaseElements. Example:
                                    // color: red; -zi-source-color: blue gives color with
                                    // SourceValue blue.
                                    if (currentElement.Name.StartsWith("-zi-source-"))
                                    {
                                        if (newCurElement != null && currentElement.Name == ("-zi-source-" + newCurElement.Name))
                                        {
                                            newCurElement.SourceValue = currentElement.RawValue;
                                        }
                                        else
                                        {
                                            if(tempBaseElements == null)
                                                tempBaseElements = new List<BaseElement>();
                                            tempBaseElements.Add(currentElement);
                                        }
                                        currentStyle.Elements.Remove(currentElement);
                                    }

                                    else
                                        newCurElement = currentElement;
                                }
                                else
                                {
                                    if (currentStyle != null)
                                        currentStyle.Comment = tempComment;
                                }
                                tempComment = string.Empty;
                                // Resolves waiting -zi-source- entries against the rule;
                                // Substring(11) strips the 11-character prefix -zi-source-, and
                                // the last declaration with the remaining name receives the value.
                                if ((tempBaseElements != null) && (currentStyle != null))
                                {
                                    foreach (var item in tempBaseElements)
                                    {
                                        string itemName = item.Name;
                                        if (itemName.StartsWith("-zi-source-"))
                                        {
                                            var stripItemName = itemName.Substring(11);
                                            List<BaseElement> ed = currentStyle.GetElements(stripItemName);
                                            if (ed != null && ed.Count > 0)
                                            {
                                                ed[ed.Count - 1].SourceValue = item.RawValue;
                                            }
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // Reached for '}' when no value is being collected, for example
                                // right after a ';'; a pending comment becomes the rule's comment.
                                if (parserPhase != ParserPhase.StyleElementName)
                                {
                                    stack.RemoveAt(stack.Count - 1);
                                }
                                if (currentStyle != null & !string.IsNullOrEmpty(tempComment))
                                    currentStyle.Comment = tempComment;
                            }
                            // Pops the '}', starts a fresh buffer and returns to the between-rules
                            // state.
                            DeleteLastItemInStack();
                            ClearStack();
                            parserPhase = ParserPhase.None;
                        }
                }


                // Runs after the shared handling of the same token, so a phase set above already
                // applies to the token that set it.
                switch (parserPhase)
                {
                    case ParserPhase.Comment:
                        // Because the shared block is skipped in this phase, braces, quotes and
                        // '@' inside a comment have no effect.
                        if (token.Kind == TokenKind.Symbol)
                        {
                            if ((token.Value == "/") && (lastValue == "*"))
                            {
                                DeleteLastItemInStack(2);
                                string comment = FlushStack();
                                parserPhase = oldParserPhase;
                                // A comment that began between rules becomes an item; otherwise it
                                // is collected like a Remark token.
                                if (parserPhase == ParserPhase.None)
                                {
                                    var comm = new BaseStyle();
                                    comm.ElementType = StyleType.Comment;
                                    comm.RawData = comment;
                                    styles.Add(comm);
                                }
                                else
                                {
                                    if (tempComment != string.Empty)
                                        tempComment += "\r\n" + comment;
                                    else
                                        tempComment = comment;
                                }
                            }
                        }
                        break;
                    case ParserPhase.StyleElementName:
                        if (token.Kind == TokenKind.Symbol)
                        {
                            // ':' ends the property name; later colons, inside the value, are left
                            // to the value phase.
                            if (token.Value == ":")
                            {
                                DeleteLastItemInStack();
                                string data = FlushStack().Trim();
                                currentElement = new BaseElement();
                                currentElement.Name = data;
                                // An empty name is not added to the rule; one more item is popped,
                                // and if the buffer is already empty the resulting exception
                                // becomes MissingElementNameException with the token position.
                                if (currentElement.Name == string.Empty)
                                {
                                    try
                                    {
                                        stack.RemoveAt(stack.Count - 1);
                                    }
                                    catch
                                    {
                                        throw new MissingElementNameException(token.Line, token.Column);
                                    }

                                }
                                else
                                    currentStyle.Elements.Add(currentElement);
                                parserPhase = ParserPhase.StyleElementData;
                                // Parenthesis depth restarts for each value.
                                brakcetDeep = 0;
                            }
                        }
						break;
                    case ParserPhase.StyleElementData:
                        if (token.Kind == TokenKind.Symbol)
                        {
                            // An unescaped '(' raises the depth; a backslash as the previous token
                            // makes it plain text.
                            if (token.Value == "(" && lastValue != "\\")
                            {
                                brakcetDeep++;
                            }
                            if (token.Value == ")" && lastValue != "\\")
                            {
                                // Depth does not drop below 0, so an extra ')' is ignored.
                                if (brakcetDeep > 0)
                                    brakcetDeep--;
                            }
                            // ; vo vnutri zatvoriek nie je koniec hodnoty
                            if (token.Value == ";" && brakcetDeep == 0)
                            {
                                // elementdata; - koniec a nova deklaracia otvarajuca sa zatvorka
                                DeleteLastItemInStack();
                                // Trims the value and attaches any collected comment; a value
                                // containing !important anywhere marks the declaration important,
                                // and the text stays in RawValue.
                                if (currentElement != null)
                                {
                                    currentElement.RawValue = (FlushStack()).Trim();
                                    currentElement.Comment = tempComment;
                                    if (currentElement.RawValue.Contains("!important"))
                                        currentElement.IsImportant = true;
                                    // Same -zi-source- handling as at a closing brace.
                                    if (currentElement.Name.StartsWith("-zi-source-"))
                                    {
                                        if (newCurElement != null && currentElement.Name == ("-zi-source-" + newCurElement.Name))
                                        {
                                            newCurElement.SourceValue = currentElement.RawValue;
                                        }
                                        else
                                        {
                                            if (tempBaseElements == null)
                                                tempBaseElements = new List<BaseElement>();
                                            tempBaseElements.Add(currentElement);
                                        }
                                        currentStyle.Elements.Remove(currentElement);
                                    }
                                    else
                                        newCurElement = currentElement;
                                }
                                // Back to name collection for the next declaration; the comment
                                // buffer is emptied after use.
                                parserPhase = ParserPhase.StyleElementName;

                                tempComment = string.Empty;
                            }
                        }
						break;
                    case ParserPhase.StyleAtRule:
                        // Vklad ( LWT obsahuje value: TheValue;
                        if (token.Kind == TokenKind.WhiteSpace || token.Kind == TokenKind.EOL || (token.Kind == TokenKind.Symbol && token.Value == "{") || (token.Kind == TokenKind.Symbol && token.Value == ":"))
                        {
                            // The delimiter is popped, so data is the at-rule name with its
                            // leading @, for example @import or @media.
                            DeleteLastItemInStack();
                            string data = FlushStack().Trim();
                            bool makeAtRule = true;
                            // '{' right after the name starts the block without a prelude.
                            if (token.Kind == TokenKind.Symbol && token.Value == "{")
                                parserPhase = ParserPhase.StyleAtRuleBlock;
                            else
                            {
                                // odchytenie css variable
                                if (token.Kind == TokenKind.Symbol && token.Value == ":")
                                {
                                    // A ':' after the name makes a variable instead of an at-rule.
                                    // Example: @main: red; stores a variable named @main with
                                    // RawValue red.
                                    currentVar = new CssVariable();
                                    currentVar.Name = data;
                                    parserPhase = ParserPhase.VariableData;
                                    // a repeated variable name keeps the later value
                                    _variables[data] = currentVar;
                                    // ak je toto css variable, nejedna sa o @AT_something, netreba vytvarat AtRule
                                    makeAtRule = false;
                                }
                                else
                                    parserPhase = ParserPhase.StyleAtRuleData;
                            }
                            // Created for names ended by whitespace, a line end or '{'; the
                            // variable case skips this.
                            if (makeAtRule)
                            {
                                var style = new BaseAtRule();
                                style.Name = data;
                                atRules.Add(style);
                                currentAtRule = style;
                            }
                        }
                        break;
                    case ParserPhase.StyleAtRuleData:
                        if (currentAtRule != null)
                        {
                            if (token.Kind == TokenKind.Symbol)
                            {
                                // ';' outside a string ends an at-rule without a block, such as
                                // @import url(a.css);
                                if (token.Value == ";" && (strDetected == false))
                                {
                                    DeleteLastItemInStack();
                                    currentAtRule.RawData = FlushStack().Trim();
                                    currentAtRule = null;
                                    parserPhase = ParserPhase.None;
                                }
                                else if (token.Value == "{" && (strDetected == false))
                                {
                                    DeleteLastItemInStack();
                                    currentAtRule.RawData = FlushStack().Trim();
                                    parserPhase = ParserPhase.StyleAtRuleBlock;
                                    atRuleBlockCounter = 0;
                                }
                            }
                        }
                        break;
                    case ParserPhase.VariableData:
                        if (currentVar != null)
                        {
                            if (token.Kind == TokenKind.Symbol)
                            {
                                // ';' ends the variable value and returns to the between-rules
                                // state.
                                if (token.Value == ";" && (strDetected == false))
                                {
                                    DeleteLastItemInStack();
                                    currentVar.RawValue = FlushStack().Trim();
                                    currentVar = null;
                                    parserPhase = ParserPhase.None;
                                }
                            }
                        }
                        break;
                    case ParserPhase.StyleAtRuleBlock:
                        if (currentAtRule != null)
                        {
                            if (token.Kind == TokenKind.Symbol)
                            {
                                // Nested braces are counted so only the matching '}' ends the
                                // block. Example: @media print { .a { x:y } } raises the counter
                                // to 1 at the inner '{', lowers it back at the inner '}', and the
                                // outer '}' stores .a { x:y } as BlockData.
                                if ((token.Value == "}"))
                                {
                                    if (atRuleBlockCounter == 0)
                                    {
                                        DeleteLastItemInStack();
                                        currentAtRule.BlockData = FlushStack().Trim();
                                        currentAtRule = null;
                                        parserPhase = ParserPhase.None;
                                    }
                                    else
                                    {
                                        atRuleBlockCounter--;
                                    }
                                }
                                else if ((token.Value == "{"))
                                {
                                    atRuleBlockCounter++;
                                }
                            }
                        }
                        break;
                }
                // Updated after all handlers so they compare against the token before the current
                // one.
                lastValue = token.Value;
                token = st.Next();
            }

            // The buffers are dropped; the next Parse rebuilds them through ClearStack.
            stack = null;
            stacks = null;

            // Options are read only now, because they live in a comment that is parsed like any
            // other.
            var parserOptions = getCssParserOptions();
            if (parserOptions != null)
            {
                if (!parserOptions.SplitMoreSelectors)
                    _splitMoreSelectors = false;        // rozdelenie selektorov sa nebude robit ak je tag v options set to false
            }

            // Walks backwards so removing a comma-named rule does not shift rules not yet visited;
            // rules appended during the loop lie past its starting index.
            if (_splitMoreSelectors)
			{
				for (int q = styles.Count - 1; q >= 0; q--)
				{
					if (styles[q].Name.IndexOf(',') > -1)
					{
						// If name has multiple notations in name `selector_name, another_selector` then
						// we need to separate each selector (comma separated) name and add a new synchronized child
						// with its own element references
						//
						var notations = styles[q].Name.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
						// Each trimmed selector gets the rule's declarations through
						// SetElementData, which creates a missing rule at the end of styles;
						// declarations already on that selector keep their values, and only name
						// and value are copied. Example: .a, .b {color:red} becomes rules .a and
						// .b, each with color: red, and the combined rule is removed.
						for (int n = 0; n <= notations.Length - 1; n++)
						{
							for (int e = 0; e <= styles[q].Elements.Count - 1; e++)
								if (!this.ElementExists(notations[n].Trim(), styles[q].Elements[e].Name))
									this.SetElementData(notations[n].Trim(), styles[q].Elements[e].Name, styles[q].Elements[e].RawValue);
						}
						// remove parent
						styles.RemoveAt(q);
					}
				}
			}

            // get first non comment style and get for comment its name
            // because of comment next to style 
            // eg. /* main panel styles */ .panel {...
            for (int q = 0; q <= styles.Count - 1; q++)
			{
				// Each top-level comment takes the name of the next rule after it, which
				// BaseStyleComparer uses to keep the comment beside that rule; a comment with no
				// later rule keeps its name.
				if (styles[q].ElementType == StyleType.Comment)
				{
					for (int q1 = q + 1; q1 <= styles.Count - 1; q1++)
					{
						if (styles[q1].ElementType == StyleType.Style)
						{
							styles[q].Name = styles[q1].Name;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Case-insensitive linear scan over all items, comments included, unlike GetStyle, which
		/// needs the exact name.
		/// </summary>
		public bool StyleExists(string name)
        {
            bool exists = false;
            foreach (var style in styles)
                if (style.Name.ToLower().CompareTo(name.ToLower()) == 0)
                {
                    exists = true;
                    break;
                }
            return exists;
        }

        /// <summary>
        /// Exact lookup in the name table; returns null for unknown names.
        /// </summary>
        public BaseStyle GetStyle(string name)
        {
			if (_stylesTable.ContainsKey(name))
				return _stylesTable[name];
			return null;
        }

        /// <summary>
        /// Style name matched exactly, element name case-insensitively; true on the first match.
        /// </summary>
        public bool ElementExists(string styleName, string elementName)
        {
            bool exists = false;
            var style = this.GetStyle(styleName);
            if (style != null)
            {
                foreach (var element in style.Elements)
                    if (element.Name.ToLower().CompareTo(elementName.ToLower()) == 0)
                    {
                        exists = true;
                        break;
                    }
            }
            return exists;
        }

        /// <summary>
        /// Returns the first declaration whose name matches exactly, with case; later duplicates
        /// are not returned, and an unknown rule gives null.
        /// </summary>
        public BaseElement GetElement(string styleName, string elementName)
        {
            BaseElement ret = null;
            BaseStyle style = this.GetStyle(styleName);
            if (style != null)
            {
                foreach (var element in style.Elements)
                    if (string.Compare(element.Name, elementName) == 0)
                    {
                        ret = element;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Same lookup as GetElement, also returning the rule found, or null, through resStyle.
        /// </summary>
        public BaseElement GetElementWithStyle(string styleName, string elementName, out BaseStyle resStyle)
        {
            BaseElement ret = null;
            BaseStyle style = this.GetStyle(styleName);
            resStyle = style;
            if (style != null)
            {
                foreach (var element in style.Elements)
                    if (string.Compare(element.Name, elementName) == 0)
                    {
                        ret = element;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Returns a list, but the loop stops at the first match, so it holds at most one element;
        /// an unknown rule gives an empty list and a null resStyle.
        /// </summary>
        public List<BaseElement> GetElementsWithStyle(string styleName, string elementName, out BaseStyle resStyle)
        {
            List<BaseElement> result = new List<BaseElement>();
            BaseStyle style = this.GetStyle(styleName);
            resStyle = style;
            if (style != null)
            {
                foreach (var element in style.Elements)
                    if (string.Compare(element.Name, elementName) == 0)
                    {
                        result.Add(element);
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Get-or-create: a new rule is appended at the end of styles and registered in the name
        /// table.
        /// </summary>
        public BaseStyle CreateStyle(string styleName)
        {
            BaseStyle result = this.GetStyle(styleName);
            if (result == null)
            {
                result = new BaseStyle();
                result.Name = styleName;
                styles.Add(result);
                _stylesTable.Add(styleName, result);
            }
            return result;
        }

        /// <summary>
        /// Creates the rule too if it is missing, and appends the new declaration after any
        /// existing ones.
        /// </summary>
        public BaseElement CreateElement(string styleName, string elementName)
        {
            BaseElement result = this.GetElement(styleName, elementName);
            if (result == null)
            {
                var parent = this.CreateStyle(styleName);
                var element = new BaseElement();
                element.Name = elementName;
                parent.Elements.Add(element);
                result = element;
            }
            return result;
        }

        /// <summary>
        /// Unknown names are ignored.
        /// </summary>
        public void DeleteStyle(string styleName)
        {
            var style = this.GetStyle(styleName);
            this.deleteStyle(style);
        }

        private void deleteStyle(BaseStyle style)
        {
            if (style != null)
            {
                this.styles.Remove(style);
                // Removes the table entry by the rule's current name; a rule made one-line by
                // onelineselector leaves its old key in the table.
                this._stylesTable.Remove(style.Name);
            }
        }

        /// <summary>
        /// Removes only the first declaration with exactly that name.
        /// </summary>
        public void DeleteElement(string styleName, string elementName)
        {
            BaseStyle style = this.GetStyle(styleName);
            if (style != null)
            {
                BaseElement element = this.GetElement(styleName, elementName);
                if (element != null)
                    style.Elements.Remove(element);
            }
        }

        /// <summary>
        /// An empty string means either no such declaration or an empty value.
        /// </summary>
        public string GetElementData(string styleName, string elementName)
        {
            string result = string.Empty;
            BaseElement element = this.GetElement(styleName, elementName);
            if (element != null)
                result = element.RawValue;
            return result;
        }


        /// <summary>
        /// Creates the rule and declaration as needed, then overwrites the value of the first
        /// matching declaration.
        /// </summary>
        public void SetElementData(string styleName, string elementName, string value)
        {
            var element = this.CreateElement(styleName, elementName);
            if (element != null)
                element.RawValue = value;
        }

        private string GetLastItemFromStack()
        {
            if (stack.Count > 0)
                return stack[stack.Count - 1];
            return string.Empty;
        }

        private void AddItemToStack(string value)
        {
            stack.Add(value);
        }

        /// <summary>
        /// Does nothing on an empty buffer, so delimiter handling cannot fail there.
        /// </summary>
        private void DeleteLastItemInStack()
        {
            if (stack.Count > 0)
                stack.RemoveAt(stack.Count - 1);
        }

        private void DeleteLastItemInStack(int itemsToDelete)
        {
            for (int q = 1; q <= itemsToDelete; q++)
                if (stack.Count > 0)
                    stack.RemoveAt(stack.Count - 1);
        }

        /// <summary>
        /// Concatenates the current buffer, removes it from stacks and resumes the buffer below, or
        /// starts a new one when none is left, so the flushed text is not seen again.
        /// </summary>
        private string FlushStack()
        {
            StringBuilder retVal = new StringBuilder();
            for (int q = 0; q <= stack.Count - 1; q++)
            {
                retVal.Append(stack[q]);
            }
            stacks.Remove(stack);
            if (stacks.Count == 0)
                ClearStack();
            else
                stack = stacks[stacks.Count - 1];
            return retVal.ToString();
        }

        /// <summary>
        /// Pushes a new empty buffer and makes it current; buffers below stay on stacks and are
        /// resumed by FlushStack.
        /// </summary>
        private void ClearStack()
        {
            if (stacks == null) stacks = new List<List<string>>();

            stack = new List<string>();
            stacks.Add(stack);
        }

        /// <summary>
        /// Commands naming both a rule and a property run at once, in list order; the rest are
        /// grouped and run afterwards, first commands without a rule name against every item, then
        /// commands without a property name against their named rule, then one-time commands. A
        /// command with neither name joins both of the first two groups.
        /// </summary>
        public BatchUpdateCommandResult ProcessCssUpdatesByList(List<CssUpdateCommand> commands)
        {

            var result = new BatchUpdateCommandResult(true);

            var styleUpdateCommands = new List<CssUpdateCommand>();
            var elementUpdateCommands = new List<CssUpdateCommand>();
            var oneTimeCommands = new List<CssUpdateCommand>();

            // parse commands
            foreach (var command in commands)
            {
                // Both names may list alternatives separated by '|'. Example: StyleName .a|.b and
                // ElementName background|color look up four pairs, and each found declaration
                // yields one result; missing pairs add nothing.
                if (!string.IsNullOrEmpty(command.StyleName) && !string.IsNullOrEmpty(command.ElementName))
                {
                    var styleNames = command.StyleName.Split(new char[] { '|' });
                    foreach (var styleName in styleNames)
                    {
                        var elementNames = command.ElementName.Split(new char[] { '|' });
                        foreach (var elementName in elementNames)
                        {
                            BaseStyle style;
                            var elements = this.GetElementsWithStyle(styleName.Trim(), elementName.Trim(), out style);
                            foreach (var element in elements)
                            {
                                // Processing Element Command per concrete Element
                                var elmcmdResult = processUpdateCommand(style, element, command);
                                result.Append(elmcmdResult, styleName, element, command);
                            }
                        }
                    }
                }
                else
                {
                    if (command.OneTime)
                    {
                        oneTimeCommands.Add(command);
                    }
                    else
                    {
                        // Not exclusive: a command with neither name is added to both lists.
                        if (string.IsNullOrEmpty(command.StyleName))
                        {
                            styleUpdateCommands.Add(command);
                        }
                        if (string.IsNullOrEmpty(command.ElementName))
                        {
                            elementUpdateCommands.Add(command);
                        }
                    }
                }
            }

            // process element update command
            if (styleUpdateCommands.Count > 0)
            {
                // Iterate all styles
                for (int q = this.Styles.Count - 1; q >= 0; q--)
                {
                    var style = this.Styles[q];
                    foreach (var command in styleUpdateCommands)
                    {
                        // With a property name the command runs on every matching declaration of
                        // each item, found with style.GetElements; without one it runs on the item
                        // itself.
                        if (!string.IsNullOrEmpty(command.ElementName))
                        {
                            // if element name is defined, process the comman merely on the style element named as command elementnam
                            var elementNames = command.ElementName.Split(new char[] { '|' });
                            foreach (var elementName in elementNames)
                            {
                                var elements = style.GetElements(elementName.Trim());
                                foreach (var element in elements)
                                {
                                    // Processing Element Command per concrete Element
                                    var elmcmdResult = processUpdateCommand(style, element, command);
                                    result.Append(elmcmdResult, style.Name, element, command);
                                }
                            }
                        }
                        else
                        {
                            if (!command.OneTime)
                            {
                                var stylemcmdResult = processUpdateCommand(style, command);
                                result.Append(stylemcmdResult, style.Name, null, command);
                            }
                        }
                    } // Each command
                }
            }

            if (elementUpdateCommands.Count > 0)
            {
                // process style update command
                foreach (var command in elementUpdateCommands)
                {
                    // Commands without a rule name were already applied to every item above, so
                    // only named rules are handled here; the lookup is exact.
                    if (!string.IsNullOrEmpty(command.StyleName))
                    {
                        var style = this.GetStyle(command.StyleName);
                        if (style != null)
                        {
                            var stylemcmdResult = processUpdateCommand(style, command);
                            result.Append(stylemcmdResult, style.Name, null, command);
                        }
                        else
                        {
                            // style not found
                            var stylemcmdResult = new UpdateCommandResult();
                            stylemcmdResult.Result = false;
                            stylemcmdResult.Remark = "style not found";
                            result.Append(stylemcmdResult, command.StyleName, null, command);
                        }
                    }
                }
            }

            if (oneTimeCommands.Count > 0)
            {
               foreach (var command in oneTimeCommands)
                {
                    // One-time commands work on the stylesheet as a whole and report an empty rule
                    // name.
                    var stylemcmdResult = processUpdateCommand(command);
                    result.Append(stylemcmdResult, String.Empty, null, command);
                }
            }
            return result;
        }

        /// <summary>
        /// Processing All Element Update command
        /// * found CssElement element
        /// * associated command
        /// </summary>
        /// <param name="element"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private UpdateCommandResult processUpdateCommand(BaseStyle style, BaseElement element, CssUpdateCommand command)
        {
            // The command name is compared lower-cased, so commands are case-insensitive; any
            // exception becomes a failed result carrying the exception text, so one bad command
            // does not stop the batch.
            UpdateCommandResult result = new UpdateCommandResult();
            try
            {
                switch (command.CommandName.ToLower())
                {
                    case "replaceurl":
                    // URL commands apply only to background and background-image: the value is
                    // round-tripped through BackgroundElement, written back only if its text
                    // changed, and AffectedItems counts that change.
                    case "addprefixtourl":
                        {
							// konkretny element
							if ((element.Name == "background") || (element.Name == "background-image"))
                            {
                                var backElement = new BackgroundElement();
                                backElement.RawValue = element.RawValue;
                                if (backElement.UpdateUrlByCommand(command))
                                {
                                    if (element.RawValue != backElement.RawValue)
                                    {
                                        element.RawValue = backElement.RawValue;
                                        result.AffectedItems++;
                                    }
                                    result.Result = true;
                                }
                                else
                                {
                                    result.Result = false;
                                    result.Remark = "unknown command";
                                }

                            }
                            else
                            {
                                result.Result = false;
                                result.Remark = "not applicable";
                            }
                        } break;
                    case "setcolor":
                        {
                            // Only a background declaration is changed; for other properties the
                            // result stays as constructed.
                            if (element.Name == "background")
                            {
                                var backElement = new BackgroundElement();
                                backElement.RawValue = element.RawValue;
                                var replace = command.GetSParam("replace");
                                bool replaceColor = true;
                                // Urcenie ci ma byt farba zmenena v pripade ak @replace nie je prazdny a zaroven nie je identicky s actualnou farbou
                                if (!string.IsNullOrEmpty(replace))
                                {
                                    // With a replace parameter, the color is swapped only when the
                                    // current background color equals it by
                                    // ColorCssValue.EqualsValue.
                                    var backEleColor = new ColorCssValue(backElement.ColorValue);
                                    if (!(backEleColor.EqualsValue(replace))) replaceColor = false;
                                }
                                backElement.ColorValue = command.GetSParam("color");
                                // AffectedItems counts only a real change of the written value.
                                if (backElement.RawValue != element.RawValue)
                                {
                                    if (replaceColor)
                                    {
                                        result.AffectedItems++;
                                        element.RawValue = backElement.RawValue;
                                    }
                                }
                                result.Result = true;
                            }
                        } break;
                    case "changeelementname":
                    case "elementrename":
                    case "rename":
                        {
                            var newName = command.GetSParam("targetname");
                            // Renames the declaration; appendelementvalues then moves the values
                            // of the named sibling declarations into it. Example: margin-top: 1px
                            // renamed to margin with appendelementvalues margin-right, whose value
                            // is 2px, gives margin: 1px 2px, and margin-right is deleted.
                            if (!string.IsNullOrEmpty(newName) && (newName != element.Name))
                            {
                                element.Name = newName;
                                result.Result = true;
                                var appendElementValues = command.GetArrayParam("appendelementvalues");
                                if (appendElementValues != null)
                                {
                                    foreach(string appendElementName in appendElementValues)
                                    {
                                        var eeee = style.GetElement(appendElementName);
                                        // Siblings that are missing or empty are skipped, and a
                                        // space is added only when the renamed declaration's value
                                        // is not empty.
                                        if ((eeee != null) && (!string.IsNullOrEmpty(eeee.RawValue)))
                                        {
                                            if (!string.IsNullOrEmpty(element.RawValue))
                                            {
                                                element.RawValue += " ";
                                            }
                                            element.RawValue += eeee.RawValue;
                                            this.DeleteElement(style.Name, eeee.Name);
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // The failure remark tells whether the target equals the current
                                // name or is empty.
                                if (newName == element.Name)
                                {
                                    result.Result = false;
                                    result.Remark = "targetName is the same as source elementName";
                                }
                                else
                                {
                                    result.Result = false;
                                    result.Remark = "targetName is empty";
                                }
                            }
                        } break;
                    case "appendelement":
                        {
                            // Passes the matched declaration as context, so the valuecontains test
                            // runs against its value.
                            result = appendElementToStyleByCommand(style, element, command);
                        } break;
                    default:
                        {
                            result.Result = false;
                            result.Remark = "unknown command";
                        } break;
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Remark = "Exception: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Adds a declaration named elementname with value elementvalue to the rule in one of three
        /// modes: with an element and an array valuecontains, the first entry found in the
        /// element's value decides which name and value, taken by index, are added; with a single
        /// valuecontains, the addition happens only if the value contains it; otherwise it is
        /// unconditional.
        /// </summary>
        private static UpdateCommandResult appendElementToStyleByCommand(BaseStyle style, BaseElement element, CssUpdateCommand command)
        {
            var result = new UpdateCommandResult();
            string name = command.GetSParam("elementname");
            string value = command.GetSParam("elementvalue");
            if (element != null && command.isParamArray("valuecontains"))
            {
                string[] valueContainsA = command.GetArrayParam("valuecontains"); // may be more - each match
                string[] elementNameA = command.GetArrayParam("elementname");
                string[] elementValueA = command.GetArrayParam("elementvalue");
                // Example: valuecontains [png, gif], elementname [a, b] and a value url(x.gif)
                // skip index 0 and add b at index 1; an index past the end of elementname or
                // elementvalue keeps the previous name or value.
                for (int i = 0; i < valueContainsA.Length; i++)
                {
                    var valueContains = valueContainsA[i];
                    if (i < elementNameA.Length)
                        name = elementNameA[i];
                    if (i < elementValueA.Length)
                        value = elementValueA[i];
                    if (element.RawValue.Contains(valueContains))
                    {
                        //found
                        var newElement = new BaseElement();
                        newElement.Name = name;
                        newElement.RawValue = value;
                        style.Elements.Add(newElement);
                        result.Result = true;
                        result.Remark = "added element  " + name + ": " + value;
                        // Stops after the first match, so at most one declaration is added.
                        break;
                    }
                }
            }
            else
            {
                var valueContains = command.GetSParam("valuecontains");
                // The style-level appendelement passes no element, so it always ends in the
                // unconditional branch.
                if (element != null && !String.IsNullOrEmpty(valueContains))
                {
                    if (element.RawValue.Contains(valueContains))
                    {
                        var newElement = new BaseElement();
                        newElement.Name = name;
                        newElement.RawValue = value;
                        style.Elements.Add(newElement);
                        result.Result = true;
                        result.Remark = "added element " + name + ": " + value;
                    }
                    else
                    {
                        result.Result = false;
                        result.Remark = "value doesnt contain " + valueContains;
                    }
                }
                else
                {
                    var newElement = new BaseElement();
                    newElement.Name = name;
                    newElement.RawValue = value;
                    style.Elements.Add(newElement);
                    result.Result = true;
                    result.Remark = "added element " + name + ": " + value;
                }
            }
            return result;
        }

        /// <summary>
        /// Processing Style Update Command
        /// </summary>
        /// <param name="style"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private UpdateCommandResult processUpdateCommand(BaseStyle style, CssUpdateCommand command)
        {
            var result = new UpdateCommandResult();
            try
            {
                // Same lower-cased dispatch and exception handling as the element overload.
                switch (command.CommandName.ToLower())
                {
                case "removeremark":
                        // Removes a comment item, filtered by the contains parameter when it is
                        // set; the item leaves styles only, and the result is success even when
                        // the item is a rule.
                        if (style.ElementType == StyleType.Comment)
                        {
                            var contains = command.GetSParam("contains");
                            var foundForRemove = true;
                            if (!string.IsNullOrEmpty(contains))
                            {
                                foundForRemove = false;
                                if (style.RawData.Contains(contains))
                                    foundForRemove = true;
                            }
                            if (foundForRemove)
                            {
                                styles.Remove(style);
                                result.AffectedItems++;
                            }
                        }
                        result.Result = true;
                        break;
                    case "renamestyle":
                    case "rename":
                        {
                            var newName = command.GetSParam("targetname");
                            if (!string.IsNullOrEmpty(newName) && (newName != style.Name))
                            {
                                // The old table entry is removed only when it points to this very
                                // rule, and the new name is registered only if free, so another
                                // rule sharing a name keeps its entry.
                                if (this._stylesTable.ContainsKey(style.Name) && this._stylesTable[style.Name] == style)
                                    this._stylesTable.Remove(style.Name);
                                style.Name = newName;
                                if (!this._stylesTable.ContainsKey(style.Name))
                                    this._stylesTable.Add(style.Name, style);
                                result.Result = true;
                            }
                            else if (newName == style.Name)
                            {
                                result.Result = false;
                                result.Remark = "targetName is the same as source styleName";
                            }
                            else
                            {
                                result.Result = false;
                                result.Remark = "targetName is empty";
                            }
                        } break;
                    case "move":
                        {
                            var before = command.GetSParam("before");
                            var after = command.GetSParam("after");
                            // GetStyleIndex finds rules only, so a comment cannot be moved and
                            // gets style not found.
                            var stylePosition = this.GetStyleIndex(style.Name);
                            if (stylePosition == -1)
                            {
                                result.Result = false;
                                result.Remark = "style not found";
                                return result;
                            }
                            if (!string.IsNullOrEmpty(before))
                            {
                                // The rule is removed before the target is looked up, so the
                                // target index is already correct for the shortened list.
                                styles.Remove(style);
                                int targetPosition = this.GetStyleIndex(before);
                                if (targetPosition == -1)       // target style doesn't exist - move to the beginning
                                    targetPosition = 0;
                                // Inserts before the first rule named by before, or at index 0
                                // when there is none.
                                styles.Insert(targetPosition, style);
                                result.Result = true;
                            }
                            else if (!string.IsNullOrEmpty(after))
                            {
                                styles.Remove(style);
                                int targetPosition = this.GetStyleIndex(after);
                                if (targetPosition == -1)       // target style doesn't exist - move to the end
                                    targetPosition = this.styles.Count - 1;
                                // Inserts after the first rule named by after, or at the end when
                                // there is none.
                                styles.Insert(targetPosition + 1, style);
                                result.Result = false;
                            }
                        } break;

                    case "onelineselector":
                        {
                            // Osetrenie proti novym riadkom a mergovanie spolu!
                            if (style.Name.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
                            {
                                // Example: a name .a, followed by CRLF and .b becomes .a, .b,
                                // while .a followed by a lone LF and .b becomes .a.b.
                                var newName = style.Name.Replace(",\r\n", ", ").Replace(",\r", ", ").Replace("\r", "").Replace("\n", "");
                                if (newName != style.Name)
                                {
                                    result.AffectedItems++;
                                    //spravit jednoriadkovy style name
                                    style.Name = newName;
                                    if (!this._stylesTable.ContainsKey(style.Name))
                                        this._stylesTable.Add(style.Name, style);
                                }
                            }
                            result.Result = true;
                        } break;

                    case "appendelement":
                        {
                            result = appendElementToStyleByCommand(style, null, command);
                        } break;
                    case "separateselectors":
                        {
                            // Replaces the rule by one rule per comma-separated selector.
                            result = this.separateSelectors(style);

                        } break;

                    default:
                        {
                            result.Result = false;
                            result.Remark = "unknown command";
                        } break;
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Remark = "Exception: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Splits the name on commas and merges the declarations into the rule for each trimmed
        /// selector, created at the end of styles if missing, then deletes the original. A name
        /// that occurs several times in the original is copied once with all its values in order
        /// through SetElementValues; the others go through SetElementValue.
        /// </summary>
        private UpdateCommandResult separateSelectors(BaseStyle style)
        {
            var selector = style.Name;
            var selectors = selector.Split(new char[] { ',' });
            foreach (var sl in selectors)
            {
                var st = this.CreateStyle(sl.Trim());
                var addedElementsSignal = new Dictionary<string, bool>();
                foreach (var el in style.Elements)
                {
                    if (!addedElementsSignal.ContainsKey(el.Name))
                    {
                        var els = style.GetElements(el.Name);
                        if (els.Count == 1)
                            st.SetElementValue(el.Name, el.RawValue, string.Empty);
                        else if (els.Count > 1)
                        {
                            var elValues = getElementsValues(els);
                            var newEl = st.SetElementValues(el.Name, elValues);
                        }
                        addedElementsSignal.Add(el.Name, true);
                    }
                }
            }
            deleteStyle(style);
            var result = new UpdateCommandResult();
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Values in declaration order.
        /// </summary>
        private static string[] getElementsValues(List<BaseElement> elements)
        {
            List<string> retVal = new List<string>();
            foreach (var el in elements)
                retVal.Add(el.RawValue);
            return retVal.ToArray();

        }

        private UpdateCommandResult addImportRule(string data)
        {
            var newAtRule = new BaseAtRule();
            newAtRule.Name = "@import";
            newAtRule.RawData = data;
            atRules.Add(newAtRule);
            var result = new UpdateCommandResult();
            result.Result = true;
            return result;
        }
        private UpdateCommandResult processUpdateCommand(CssUpdateCommand command)
        {
            var result = new UpdateCommandResult();
            try
            {
                switch (command.CommandName.ToLower())
                {
                    case "insertstyle":
                    case "appendstyle":
                        {
                            var stylename = command.GetSParam("stylename");
                            var elements = command.GetArrayParam("elements");
                            var before = command.GetSParam("before");
                            var after = command.GetSParam("after");
                            // Rejects a name already used by any item, compared
                            // case-insensitively.
                            if (this.StyleExists(stylename))
                            {
                                result.Result = false;
                                result.Remark = "style already exists";
                                return result;
                            }
                            var s = new BaseStyle();
                            s.Name = stylename;
                            if (elements != null)
                            {
                                foreach (string attElm in elements)
                                {
                                    // Each entry is name:value or name=value; an entry that does
                                    // not split into exactly two parts, such as font: a:b, is
                                    // skipped.
                                    var mp = attElm.Split(new char[] { '=', ':'});
                                    if (mp.Length == 2)
                                    {
                                        var e = new BaseElement();
                                        e.Name = mp[0].Trim();
                                        e.RawValue = mp[1].Trim();
                                        s.Elements.Add(e);
                                    }
                                }
                            }
                            // Positioning follows move: before the first rule named before, or at
                            // 0; after the first rule named after, or at the end; otherwise
                            // appended.
                            if (!string.IsNullOrEmpty(before))
                            {
                                int targetPosition = this.GetStyleIndex(before);
                                if (targetPosition == -1)       // target style doesn't exist - insert at the beginning
                                    targetPosition = 0;
                                styles.Insert(targetPosition, s);
                                result.Result = true;
                                _stylesTable.Add(s.Name, s);
                            }
                            else if (!string.IsNullOrEmpty(after))
                            {
                                int targetPosition = this.GetStyleIndex(after);
                                if (targetPosition == -1)       // target style doesn't exist - insert at the end
                                    targetPosition = this.styles.Count - 1;
                                styles.Insert(targetPosition + 1, s);
                                _stylesTable.Add(s.Name, s);
                                result.Result = true;
                            }
                            else
                            {
                                styles.Add(s);
                                _stylesTable.Add(s.Name, s);
                                result.Result = true;
                            }
                        } break;
                    case "addimportrule":
                        {
                            var data = command.GetSParam("data");
                            result = addImportRule(data);
                        } break;
                    default:
                        {
                            result.Result = false;
                            result.Remark = "unknown onetime command";
                        } break;
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Remark = "Exception: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Exact, culture-sensitive comparison that skips comments, which carry the names of the
        /// rules after them; returns the first matching index or -1.
        /// </summary>
        private int GetStyleIndex(string name)
        {
            for (int q = 0; q < this.styles.Count; q++)
            {
                var style = this.styles[q];
                if ((string.Compare(style.Name, name) == 0) && (style.ElementType == StyleType.Style))
                {
                    // we need the first found
                    // para.para.first_para.quitepara.para {...} we need first not last .para
                    return q;
                }
            }
            return -1;
        }
    }
}
