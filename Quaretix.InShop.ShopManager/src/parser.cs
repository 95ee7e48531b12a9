/*
 * Evaluates template expressions that may contain shop tags, splits templates into literal and tag
 * pieces, and turns search phrases into query fragments. Infix text goes through ParseToRPN, a
 * shunting-yard pass over regex tokens that yields a postfix list of Operand and Operator objects,
 * cached by hash in a per-page table and in the shop manager cache. EvaluateFromRPN then runs that
 * list on a stack, and when the IsShopTag field is set it collects tag parameters and has the shop
 * manager execute the tag. Text and RegText templates are cut into pieces first, and each tag
 * piece goes back through Parse, so nested calls share this instance's Context, IsShopTag and RPN
 * table. Search modes return either a reversed postfix operator list or a bind operator plus one
 * predicate string, and SplitSentences is a standalone splitter; configuration flags are read from
 * application settings on first use and then kept in static or instance fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Configuration;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// ParseToRPN and EvaluateFromRPN talk through instance fields (IsShopTag, Context) rather than
	/// return values, so they must run in that order on the same instance, and a nested Parse made
	/// while a tag is evaluated reuses and resets the same fields.
	/// </summary>
	public class Parser : Quaretix.InShop.Modules.IInshopParser
	{
        /// <summary>
        /// Set by every constructor except the parameterless one; most parsing paths call into it
        /// for caches, page caches, tag execution and the precompiling flag, so those paths need it
        /// set.
        /// </summary>
        private Quaretix.InShop.Modules.IBaseShopManager shopManager = null;
        /// <summary>
        /// Only the infrastructure constructor sets this; TryParse uses it to report errors, and
        /// ParseRegText prefers its shop manager's page cache over shopManager.
        /// </summary>
        private Quaretix.InShop.Modules.InShopModuleInfrastructure infrastructure = null;
        /// <summary>
        /// Holds the unary sign flags; it is handed to every OperandProvider.CreateOperand call, so
        /// a pending sign set while scanning tokens is visible when the next operand is created.
        /// </summary>
        internal ParserContext Context { get; set; }

        /// <summary>
        /// Forwards to Context so the minus flag set on a unary "-" in ParseToRPN lives in the
        /// object passed to operand creation; ParseToRPN clears it once it has been consumed.
        /// </summary>
        private bool TokenIsNegative
        {
            get { return Context.TokenIsNegative; }
            set { Context.TokenIsNegative = value; }
        }

        /// <summary>
        /// Same forwarding for a unary "+"; ParseToRPN only turns it into a "#" operator when the
        /// next token is "(".
        /// </summary>
        private bool TokenIsPositive
        {
            get { return Context.TokenIsPositive; }
            set { Context.TokenIsPositive = value; }
        }

        /// <summary>
        /// Static, so the first ShopManager-based constructor reads the setting once for the whole
        /// process; when only the parameterless or infrastructure constructors ran they stay null,
        /// and ParseRegText then takes the regex split while ParseText treats nesting as off.
        /// </summary>
        private static bool? fastParsingEnabled;
        private static bool? tagNestingEnabled;
        /// <summary>
        /// Reset to false at the start of every uncached ParseToRPN and in EvalStack, and stored
        /// with the built RPNExpression; EvaluateFromRPN switches to tag-collecting mode while it
        /// is true.
        /// </summary>
        public bool IsShopTag = false;
        /// <summary>
        /// Only the (ShopManager, bool) constructor sets this; when true, EvaluateFromRPN asks the
        /// shop manager whether a tag may run now and otherwise pushes the rebuilt tag text as a
        /// NOOP operand.
        /// </summary>
        private bool checkTagPrecompilability = false;
        /// <summary>
        /// Both search flags only affect ParseForContains; the dots flag is also part of the
        /// ParseSpecialPhrases cache key.
        /// </summary>
        private bool _splitNumbersByDots = false;
        private bool _numbersAlwaysWithStar = false;
        /// <summary>
        /// Nullable so the settings are read lazily, once per instance, by QuotingEnabled and
        /// VariableOperandCascading.
        /// </summary>
        private bool? _quotingEnabled;
        private bool? _variableCascading;

        /// <summary>
        /// Maps the "rpn"+expression hash to a built RPNExpression; it can be passed in so several
        /// parsers share it, otherwise getFinalExpressionFromCache loads or creates it in the page
        /// cache on first lookup.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, Quaretix.InShop.Modules.RPNExpression> _RPNTable = null;

        /// <summary>
        /// Filled on first use by getIsFloatRegEx and getIsDigitRegEx and then returned without
        /// locking.
        /// </summary>
        private static Regex _isFloatRegex = null;
        private static Regex _isDigitRegex = null;



        /// <summary>
        /// Lowercase tokens compared against each lowercased token; a match makes SplitSentences
        /// skip the next sentence break, so a period after a title does not end the sentence.
        /// </summary>
        private static readonly string[] titleParts = { "ph", "ph.d", "ph.d.", "rndr", "judr", "pharmdr", "rsdr", "ing", "arch", "mudr", "mddr", "msdr", "mvdr", "mga" , "mgr", "thdr", "paeddr", "rcdr", "dr",  "ak", "arch", "soch", "akad", "mal", "msc", "bc", "doc", "prof", "csc", "brig", "gen"};
        /// <summary>
        /// Lowercase abbreviations used the same way: when the last non-separator token is one of
        /// these, the following separator does not split the sentence.
        /// </summary>
        private static readonly string[] shortHands = { "svob", "des", "mjr", "gen", "pplk", "rtn", "por", "ppor", "plk", "tit", "zkr", "str", "atd", "apod", "etc", "aj", "stř", "chem", "mn", "ž", "m", "bud", "násl", "jm", "mj", "os", "odb", "podst", "příd", "příjm", "příč", "srov", "viz", "s", "st", "tj", "tzv", "vl", "zn", "spis", "zvl"};

        /// <summary>
        /// The operator alternation is the only capturing group, so Regex.Split keeps the operator
        /// as the middle element; the lookbehind allows it only after "/&gt;", after a quote not
        /// preceded by "=", or after a leading word, and the lookahead needs a shop tag, a quoted
        /// word or a word. Example: "abc = 5" splits into "abc ", "=", " 5".
        /// </summary>
        private const string OPERATORS_PATTERN = @"(?<=.*/>\s*|[^=]""\s*|^\w+\s*)(<>|=|<|<=|>|>=)(?=\s*<shop|\s*""\w+""|\s*\w+)";
        /// <summary>
        /// Kept apart from _regExCache: GetRegEx returns it before taking the lock and never stores
        /// it in the dictionary or the shop manager cache.
        /// </summary>
        private static Regex _operatorsRegex = null;

        /// <summary>
        /// When true, ParseForContains also splits words at dots that sit between digits.
        /// </summary>
        public bool SplitNumbersByDots
        {
            get { return _splitNumbersByDots; }
            set { _splitNumbersByDots = value;  }
        }
        /// <summary>
        /// When true, every word containing a digit gets the star-suffixed form in
        /// ParseForContains, whatever the number of words.
        /// </summary>
        public bool NumbersAlwaysWithStar
        {
            get { return _numbersAlwaysWithStar; }
            set { _numbersAlwaysWithStar = value; }
        }

        /// <summary>
        /// Matches "shop:" plus a word plus one balanced parenthesis group: "(" pushes a DEPTH
        /// capture, ")" pops one, and (?(DEPTH)(?!)) fails the match if any remain, while the
        /// atomic group stops backtracking into the text runs. The whole match is group 1, so
        /// Regex.Split returns tags interleaved with text, e.g. "a shop:X(b(c)) d" gives "a ",
        /// "shop:X(b(c))", " d"; a tag without parentheses is not matched.
        /// </summary>
        private static Regex _RegTextSplitRegex = new Regex(
@"(
                     shop:  \w+             
\(                      (?>                       [^()]+              
|                       \( (?<DEPTH>)       
|                       \) (?<-DEPTH>)    )*                    
(?(DEPTH)(?!))      
\)                   
)                     ", RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace
);

        /// <summary>
        /// ASCII digits only, for isCharDigit; unlike char.IsDigit this rejects digits of other
        /// scripts.
        /// </summary>
        private static char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        /// <summary>
        /// Guards _regExCache and the assignments of the cached regex fields.
        /// </summary>
        private static object _locker = new object();
        /// <summary>
        /// A tag parameter value containing any of these (or a brace) is treated as an expression
        /// and wrapped in single quotes when the tag text is rebuilt for later evaluation.
        /// </summary>
        private static char[] _operatorChars = new char[] { ' ', ',', '=', '|', '&', '<', '>', '!', '+', '-', '*' };
        private static char[] _bracesChars = new char[] { '{', '}' };
        /// <summary>
        /// Process-wide, keyed by the exact name passed to GetRegEx, so differently cased names get
        /// separate entries.
        /// </summary>
        private static Dictionary<string, Regex> _regExCache = new Dictionary<string, Regex>();

        /// <summary>
        /// Leaves shopManager and infrastructure null and does not read the static configuration
        /// flags.
        /// </summary>
        public Parser()
		{
            Context = new ParserContext();
        }

        /// <summary>
        /// Takes the shop manager from the infrastructure, so both fields refer to the same object
        /// and error reporting in TryParse is active.
        /// </summary>
        public Parser(Quaretix.InShop.Modules.InShopModuleInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
            this.shopManager = infrastructure.BaseShopManager;
            Context = new ParserContext();
        }

		/// <summary>
		/// Chains to the two-argument constructor with no RPN table, which has already read both
		/// flags, so the check that follows finds fastParsingEnabled set.
		/// </summary>
		public Parser(ShopManager shopManager) : this(shopManager, null)
        {
            if (!fastParsingEnabled.HasValue)
            {
                fastParsingEnabled = asBool(WebConfigurationManager.AppSettings["Parser.FastParsingEnabled"], true);
            }
        }
		/// <summary>
		/// A non-null rpnTable is used directly as the compiled-expression table and is never
		/// replaced by the page-cache copy.
		/// </summary>
		public Parser(ShopManager shopManager, System.Collections.Generic.Dictionary<int, Quaretix.InShop.Modules.RPNExpression> rpnTable)
		{
            _RPNTable = rpnTable;
            Context = new ParserContext();
            this.shopManager = shopManager;
            if (!fastParsingEnabled.HasValue)
            {
                fastParsingEnabled = asBool(WebConfigurationManager.AppSettings["Parser.FastParsingEnabled"], true);
            }
            if (!tagNestingEnabled.HasValue)
            {
                tagNestingEnabled = asBool(WebConfigurationManager.AppSettings["Parser.TagNestingEnabled"], false);
            }
        }
		/// <summary>
		/// The only constructor that turns on tag precompilability checks in EvaluateFromRPN.
		/// </summary>
		public Parser(ShopManager shopManager, bool checkPreComp)
		{
            Context = new ParserContext();
            this.shopManager = shopManager;
            this.checkTagPrecompilability = checkPreComp;
            if (!fastParsingEnabled.HasValue)
            {
                fastParsingEnabled = asBool(WebConfigurationManager.AppSettings["Parser.FastParsingEnabled"], true);
            }
            if (!tagNestingEnabled.HasValue)
            {
                tagNestingEnabled = asBool(WebConfigurationManager.AppSettings["Parser.TagNestingEnabled"], false);
            }
        }


        /// <summary>
        /// Fast path for a single comparison without shop tags: the OPERATORS split yields exactly
        /// three parts (left, operator, right) and the operator is applied directly, skipping RPN
        /// conversion, caching and Parse's quote stripping. Example: "5 &gt; 3" splits into "5 ",
        /// "&gt;", " 3". Any other part count, or a "shop:" on either side, goes through Parse. The
        /// expression must be non-null because ToString is called on it.
        /// </summary>
        public object Evaluate(object expression)
        {
            string objExpression = null;
            if (expression is string)
                objExpression = (string)expression;
            else
                objExpression = expression.ToString();

            Regex regEx = GetRegEx("OPERATORS", shopManager);
            string[] strOperands = null;
            //rozdeleni parsovaneho retezce (pokud je to zjevne jednoduchy priklad s jednim operandem a vyrazem)
            strOperands = regEx.Split(objExpression);
            if (strOperands.Length == 3)
            {
                // Checked case-insensitively; tags need EvaluateFromRPN's tag mode, which only the
                // full Parse path provides.
                bool hasShopTag = strOperands[0].ToLower().Contains("shop:") || strOperands[2].ToLower().Contains("shop:");
                //parovat se tak bude jen pokud nebudou nektere operandu shop tagy.
                if (!hasShopTag)
                {
                    Operand operand1 = OperandProvider.CreateOperand(strOperands[0].Trim(), shopManager, Context);
                    Operand operand2 = OperandProvider.CreateOperand(strOperands[2].Trim(), shopManager, Context);
                    Operator o = OperatorProvider.CreateOperator(strOperands[1], this);
                    return o.Eval(operand1, operand2);
                }
            }
            return Parse(objExpression);
        }

        /// <summary>
        /// Nothing is parsed here: the three values are wrapped as two operands and an operator and
        /// evaluated once.
        /// </summary>
        public object Evaluate(object operand1, object operand2, object objOperator)
        {
            Operand op1 = OperandProvider.CreateOperand(operand1, shopManager, Context);
            Operand op2 = OperandProvider.CreateOperand(operand2, shopManager, Context);
            Operator o = OperatorProvider.CreateOperator(objOperator, this);
            return o.Eval(op1, op2);
        }

        /// <summary>
        /// Plain infix evaluation; the result is a string, bool, int, double, an Operator or an
        /// operand value depending on what EvaluateFromRPN finds on top of its stack.
        /// </summary>
        public object Parse(object expression)
        {
            // expect expression to be formatted in infix notation.

            //prevod na string + trimnuti zacatecnich a koncovych mezer
            string objExpression = null;
            if (expression is string)
                objExpression = (string)expression;
            else
                objExpression = expression.ToString();
            // Every double quote becomes a space before tokenizing, so the quoted-string handling
            // in ParseToRPN only ever sees single-quoted strings on this path.
            objExpression = objExpression.Replace('\"', ' ').Trim();

            // Must run before EvaluateFromRPN because it sets IsShopTag, which decides how the
            // list is evaluated.
            ArrayList arrList = ParseToRPN(objExpression);
            return EvaluateFromRPN(arrList);
        }

        /// <summary>
        /// Same pipeline as Parse, but any exception, including one from a null expression, gives a
        /// null result and false instead of propagating.
        /// </summary>
        public bool TryParse(object expression, out object result)
        {
            try
            {
                result = EvaluateFromRPN(ParseToRPN(expression.ToString().Replace('\"', ' ').Trim()));
                return true;
            }
            catch (Exception ex)
            {
                result = null;
                // Errors reach the shop manager only when the parser was built from an
                // infrastructure object; the other constructors leave this null and the exception
                // is dropped.
                if (infrastructure != null && infrastructure.BaseShopManager != null)
                    infrastructure.BaseShopManager.SetLastError(ex);
                return false;
            }
        }

        /// <summary>
        /// Wraps the ParseType dispatcher with the same catch-and-report behaviour as the plain
        /// TryParse.
        /// </summary>
        public bool TryParse(object expression, Quaretix.InShop.Modules.ParseType parseType, out object result)
        {
            try
            {
                result = Parse(expression, parseType);
                return true;
            }
            catch (Exception ex)
            {
                result = null;
                if (infrastructure != null && infrastructure.BaseShopManager != null)
                    infrastructure.BaseShopManager.SetLastError(ex);
                return false;
            }
        }

        /// <summary>
        /// Text and RegText return strings built from template pieces, Expression tries the
        /// single-comparison fast path first, Html and HtmlHead return the Hashtable produced by
        /// SafeHtml, and Ctrl or any other value is plain infix parsing.
        /// </summary>
        public object Parse(object expression, ParseType parseType)
        {
            switch (parseType)
            {
                case ParseType.Text:
                    return ParseText(expression);
                case ParseType.RegText:
                    return ParseRegText(expression);
                case ParseType.Expression:
                    return Evaluate(expression);
                case ParseType.Ctrl:
                    return Parse(expression);
                case ParseType.Html:
                    return ParseHtml(expression);
                case ParseType.HtmlHead:
                    return ParseHtmlHead(expression);
                default:
                    return Parse(expression);
            }
        }

        public object Parse(object expression, SearchType searchType)
        {
            return Parse(expression, searchType, true);
        }

        /// <summary>
        /// Phrase-style modes produce a two-item list (bind operator name, predicate string);
        /// FunctionsOnly, EnableEscBackSlashRegex and unknown values produce the reversed postfix
        /// list from ParseSearchPhrase.
        /// </summary>
        public object Parse(object expression, SearchType searchType, bool CacheEnabled)
        {
            switch (searchType)
            {
                case SearchType.And:
                case SearchType.Or:
                case SearchType.ExactPhrase:
                case SearchType.Inflectional:
                case SearchType.AND_Wilcars:
                case SearchType.Near:
                case SearchType.Proximity:
                case SearchType.Accented:
                case SearchType.OrWilcards:
                case SearchType.Like:
                case SearchType.Contains:
                    // These modes all bind with NOT and honour the caller's cache flag.
                    return ParseSpecialPhrases(expression, searchType, EnumBindOperator.NOT, CacheEnabled);
                // ContainsAND and ContainsOR go through the three-argument overload, which always
                // caches regardless of CacheEnabled.
                case SearchType.ContainsAND:
                    return ParseSpecialPhrases(expression, searchType, EnumBindOperator.NOT);
                case SearchType.ContainsOR:
                    return ParseSpecialPhrases(expression, searchType, EnumBindOperator.NOT);
                // The only mode bound with AND; it is also always cached.
                case SearchType.NotOperator:
                    return ParseSpecialPhrases(expression, searchType, EnumBindOperator.AND);
                case SearchType.EnableEscBackSlashRegex:
                    // Uses the same "{0}" format as the default overload, so each term is passed
                    // through unchanged.
                    return ParseSearchPhrase(expression, "{0}", CacheEnabled);
                case SearchType.FunctionsOnly:
                default:
                    return ParseSearchPhrase(expression, CacheEnabled);
            }
        }

        /// <summary>
        /// Cuts the text at "shop:" and then at "&amp;", caches only that cut (not the results)
        /// under a key from getExpressionHashCode, and then evaluates every piece starting with
        /// "shop:" as a control expression while copying the rest verbatim.
        /// </summary>
        private object ParseText(object expression)
        {
            String hashCode = getExpressionHashCode(expression);
            ArrayList expressionList = LoadArrayListFromCache(hashCode);
            StringBuilder retString = new StringBuilder(); 
            Object val = null;
            if (expressionList == null)
            { 
                expressionList = new ArrayList();

                // Two passes over the piece list: "shop:" first, then "&". After a split the
                // separator is put back in front of every piece but the first, so "a shop:X&b"
                // becomes "a ", "shop:X&b" and then "a ", "shop:X", "&b".
                string[] strSplit = new String[] { "shop:", "&" };

                // Only the first pass can clear this: when the text has no "shop:" at all, the "&"
                // pass is skipped and the whole text stays one literal piece, e.g. "a&b" is
                // returned unchanged.
                bool bLast = true;
                expressionList.Add(expression.ToString());
                for (int i = 0; i < strSplit.Length; i++)
                {
                    object[] objSplitArr;
                    string[] strSort = new string[1];
                    ArrayList tmpList = new ArrayList();
                    strSort[0] = strSplit[i];
                    tmpList.Clear();

                    foreach (string s in expressionList)
                    {
                        // Nesting-aware splitting is on only when the static setting was read as
                        // true; a null setting means the plain string split is used.
                        bool nestingSplitting = false;
                        if (tagNestingEnabled.HasValue) nestingSplitting = tagNestingEnabled.Value;

                        string[] slashSplitArr;
                        objSplitArr = splitBy(s, strSplit[i], nestingSplitting);

                        slashSplitArr = (string[])objSplitArr;

                        // With nesting on, the plain split is computed as well so the two cuts can
                        // be compared; Debug.Assert only fires in debug builds, while the checks
                        // below also run in release builds.
                        if (nestingSplitting)
                        {
                            slashSplitArr = splitBy(s, strSplit[i], false);
                            System.Diagnostics.Debug.Assert(objSplitArr.Length == slashSplitArr.Length, "selhala kontrola parseru: " + s);
                        }

                        // Differing piece counts are accepted only when the plain split produced
                        // more pieces and at least one of them has unbalanced parentheses, i.e.
                        // the separator sat inside a bracket group; in that case the bracket-aware
                        // pieces are kept.
                        if (objSplitArr.Length != slashSplitArr.Length)
                        {
                            bool containsSlashInText = false;

                            if (slashSplitArr.Length > objSplitArr.Length)
                            { 
                                containsSlashInText = !checkBrackets(slashSplitArr);
                            }

                            if (!containsSlashInText)
                            {
                                // Reached when the bracket-aware split produced more pieces, or
                                // more plain pieces appear without any bracket imbalance to
                                // explain them.
                                throw new ArgumentException("Selhala kontrola parseru pro výraz: " + s);
                            }
                        }
                        else if (nestingSplitting)
                        { 
                            // With equal counts the plain pieces are used, and the loop below
                            // still insists each one equals its bracket-aware counterpart.
                            objSplitArr = slashSplitArr;
                        }

                        // Example for the "shop:" pass: "x shop:A y shop:B" gives "x ", "shop:A y
                        // ", "shop:B"; text after a tag stays in the tag's piece until the "&"
                        // pass.
                        if (objSplitArr.Length > 1)
                        {
                            var slash = string.Empty;
                            for (int j = 0; j < objSplitArr.Length; j++)
                            {
                                if (nestingSplitting && objSplitArr.Length == slashSplitArr.Length)
                                {
                                    System.Diagnostics.Debug.Assert(objSplitArr[j].Equals(slashSplitArr[j]), "selhala kontrola parseru");
                                    if (!objSplitArr[j].Equals(slashSplitArr[j]))
                                    {
                                        throw new ArgumentException("Selhala kontrola parseru pro výraz: " + s);
                                    }
                                }

                                tmpList.Add(slash + objSplitArr[j].ToString());
                                if (j < objSplitArr.Length - 1)
                                    slash = strSplit[i];
                            }
                        }
                        else
                        {
                            tmpList.Add(s);

                            // A piece without the separator during the "shop:" pass clears bLast;
                            // since that pass starts with a single piece this means the text
                            // contains no tag.
                            if ((strSplit[i].CompareTo("shop:") == 0))
                                bLast = false;
                        }
                    }

                    expressionList.Clear();
                    expressionList.AddRange(tmpList);

                    if (!bLast)
                    {
                        break;
                    }
                }
                // The cached list is read back on later calls with the same key and evaluated
                // again, so tag output is never cached here.
                SaveArrayListToCache(hashCode, expressionList);
             }
             val = null;
             // The "shop:" test ignores case here; a null tag result adds nothing, so the output
             // is the literal text with each tag replaced by its value.
             foreach (string strTmp in expressionList)
             {
                 if (strTmp.StartsWith("shop:", StringComparison.OrdinalIgnoreCase))
                 {
                     val = Parse(strTmp, ParseType.Ctrl);
                     if (val != null) 
                        retString.Append(val.ToString());
                     else
                        retString.Append(string.Empty);
                 }
                 else retString.Append(strTmp);
             }
             return retString.ToString();
        }

        /// <summary>
        /// Key is the first five characters followed by string.GetHashCode, e.g. "hello world"
        /// becomes "hello" plus the hash digits; text of five characters or fewer is kept whole,
        /// and null maps to "0".
        /// </summary>
        private String getExpressionHashCode(object expression)
        {
            if (expression == null) return "0";
            string cacheKey = expression.ToString();
            if (cacheKey.Length > 5)
                return cacheKey.Substring(0, 5) + cacheKey.GetHashCode().ToString();
            else
                return cacheKey + cacheKey.GetHashCode().ToString();
        }

        /// <summary>
        /// True only when every piece is balanced; an empty array counts as balanced.
        /// </summary>
        private bool checkBrackets(string[] items)
        {
            foreach (string item in items)
            { 
                if(!checkBrackets(item)) return false;
            }
            return true;
        }

        /// <summary>
        /// A ")" with no open "(" is skipped rather than counted, so "a)" is balanced while ")("
        /// ends at level 1 and is not; null or empty text counts as balanced.
        /// </summary>
        private bool checkBrackets(string line)
        {
            if (line == null || line.Length == 0) return true;
            int level = 0;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (ch == '(') { 
                    level++;
                    continue;
                }
                if (ch == ')' && level > 0) { 
                    level--;
                    continue;
                }
            }
            return (level==0);
        }

        /// <summary>
        /// Plain mode is an ordinal, case-sensitive string.Split that keeps empty entries (an empty
        /// line gives one empty piece). Bracket mode walks the tokenizer, tracks parenthesis depth,
        /// splits only at depth 0, compares separators in lowercase, drops the separator itself and
        /// does not add a trailing empty piece.
        /// </summary>
        private static string[] splitBy(string line, string separator, bool respectBracketing)
        {
            string[] splittedItems;
            if (!respectBracketing || string.IsNullOrEmpty(line))
            {
                var slashSeparator = new string[] { separator };
                splittedItems = line.Split(slashSeparator, StringSplitOptions.None);
            }
            else
            {
                var splittedLines = new List<string>();

                int level = 0;
                var tokenizer = new Tokenizer(line);
                var actLine = string.Empty;
                Token lastToken = null;

                // The tokenizer may hand "shop" and ":" over as separate tokens, so for the
                // "shop:" separator a two-token window (previous token plus current) is also
                // compared.
                var regardShopPrefix = separator == "shop:";

                foreach (Token t in tokenizer)
                {
                    var actValue = t.Value;
                    // actValue is the previous token's text glued to the current one, used only by
                    // the two "shop:" window checks below.
                    if (lastToken != null) actValue = lastToken.Value + actValue;

                    if (t.Value == "(")
                    { level++; actLine += t.Value; }
                    else if (t.Value == ")" && level > 0)
                    { level--; actLine += t.Value; }
                    else if (t.Value.ToLower() == separator && level == 0)
                    {
                        splittedLines.Add(actLine);
                        actLine = string.Empty;
                    }
                    else if ((regardShopPrefix) && actValue.ToLower() == separator && level == 0)
                    {
                        // When the separator is recognised on the ":" token, "shop" was already
                        // appended to the current piece on the previous step, so those four
                        // characters are cut off again.
                        if (actLine.EndsWith("shop"))
                        {
                            actLine = actLine.Substring(0, actLine.Length - 4);
                        }
                        splittedLines.Add(actLine);
                        actLine = string.Empty;
                    }
                    else if (regardShopPrefix && t.Value == ":" && actValue.EndsWith("shop:") && level == 0)
                    {
                        if (actLine.EndsWith("shop"))
                        {
                            actLine = actLine.Substring(0, actLine.Length - 4);
                        }
                        splittedLines.Add(actLine);
                        actLine = string.Empty;
                    }
                    else actLine += t.Value;

                    lastToken = t;
                }
                // A trailing separator therefore leaves no empty final piece, unlike the plain
                // split.
                if (!string.IsNullOrEmpty(actLine)) splittedLines.Add(actLine);
                splittedItems = splittedLines.ToArray();
            } 
            return splittedItems;
        }

        /// <summary>
        /// Splits text into sentences after ".", "?", "!" or ellipsis forms once the running text
        /// is longer than options.MinSentenceLen, with no split after an academic title part or a
        /// shorthand, before a token that does not start with whitespace when
        /// SpaceBetweenSentencesRequired is set, or after a number when SplitNumbers is false. It
        /// stops once maxCount sentences exist and more than ten characters remain, reporting that
        /// through shortened.
        /// </summary>
        public static string[] SplitSentences(string line, int maxCount, SentenceSplitOptions options, out bool shortened)
        {
            shortened = false;
            string[] ret;
            List<string> strList = new List<string>();
            string period = ".";
            // Punctuation is split out so separators arrive as their own tokens; multi-token
            // separators such as "…]" are rebuilt from the look-back windows below.
            string[] delims = new string[] { " ", ":", "(", ")", ",", "+", "-", "*", "/", "%", "<>", "<=", ">=", "=", "<", ">", "!", "&&", "||", "&", "_", ".", "?", "[", "]", "…"};
            Tokenizer tokenizer = new Tokenizer(line, delims);
            string workString = string.Empty;
            Token token = null;
            Token lastToken = null;
            Token lastLastToken = null;
            int lastSplitAt = 0;
            string lastWord = string.Empty;
            bool acadTitlePartFound = false;
            bool lastTokenIsNumber = false;
            bool lastTokenIsShorthand = false;

            for (int i = 0; i < tokenizer.TokensCount; i++)
            {
                Token currToken = tokenizer.GetToken(i);
                if (string.IsNullOrEmpty(currToken.Value))
                    continue;

                // lastXChars joins the previous token with the current one and lastXChars2 adds
                // one more token in front, so separators and titles that the delimiters cut apart
                // can still be recognised.
                var lastXChars = token == null ? currToken.Value : token.Value + currToken.Value;
                var lastXChars2 = lastXChars;
                if (lastToken != null) 
                    lastXChars2 = lastToken.Value + lastXChars2;
                var lastXChars3 = lastXChars2;
                if (lastLastToken != null)
                    lastXChars3 = lastLastToken.Value + lastXChars3;

                // The split test uses the trimmed running text, so leading whitespace left over
                // from the previous split does not count toward the minimum length.
                var tokenValue = currToken.Value;
                //vetu rozdelujeme pouze na oddelovaci vety a pokud uz ma minimalni delku
                if (((isSentenceSeparator(tokenValue) || isSentenceSeparator(lastXChars)) || isSentenceSeparator(lastXChars2)) && workString.Trim().Length > options.MinSentenceLen)
                { 
                    // The separator always stays at the end of the current sentence, whether or
                    // not a split happens.
                    workString += currToken.Value;

                    // Both flags describe the last non-separator token, e.g. "viz." keeps going
                    // because "viz" is a shorthand.
                    if (!acadTitlePartFound && !lastTokenIsShorthand)
                    {
                        //nasleduje mezera, nebo jiny znak
                        Token nextToken = tokenizer.GetToken(i + 1);
                        // An empty-valued token right after the separator is skipped so the
                        // whitespace test looks at the real following token.
                        if (nextToken != null && nextToken.Value == string.Empty)
                            nextToken = tokenizer.GetToken(i + 2);
                        // Splitting is allowed when no space is required, when the next token
                        // starts with a space, tab or line break, or when there is no next token
                        // at the end of the input.
                        bool canSplit = !(options.SpaceBetweenSentencesRequired && (nextToken == null || !startsWithWhiteSpace(nextToken.Value))) || nextToken == null;
                        if (canSplit)
                        { 
                            //nerozdelujeme cislo pokud je variabila nastavena na SplitNumbers=false
                            if (!options.SplitNumbers && lastTokenIsNumber)
                                canSplit = false;
                        }
                        if (canSplit)
                        {
                            strList.Add(workString);
                            // lastSplitAt sums sentence lengths plus one per split as an estimate
                            // of how far into the line the split is; e.g. with a 100-character
                            // line and sentences of 40 and 35 characters it reaches 77, which is
                            // below 90, so with maxCount 2 the result is marked shortened.
                            lastSplitAt += workString.Length;
                            lastSplitAt++;
                            workString = string.Empty;
                            // When fewer than about ten characters remain, the loop goes on and
                            // the tail becomes a further sentence, so the count can exceed
                            // maxCount.
                            if (strList.Count == maxCount)
                            {
                                if (lastSplitAt < line.Length-10)
                                {
                                    shortened = true;
                                    break;
                                }
                            }
                        }
                    }
                    // A title suppresses only one separator: the flag is cleared after every
                    // separator, split or not.
                    acadTitlePartFound = false;
                }
                else
                {
                    workString += currToken.Value;
                    // Once set, the title flag is not rechecked until the next separator clears
                    // it.
                    if (!acadTitlePartFound && (isAcademicTitlePart(currToken.Value) || isAcademicTitlePart(lastXChars) || isAcademicTitlePart(lastXChars2)))
                    {
                        acadTitlePartFound = true;
                    }

                    // Only non-separator tokens update these flags, so they reflect the word just
                    // before a separator.
                    lastTokenIsNumber = isNumber(currToken.Value);
                    lastTokenIsShorthand = isShorthand(currToken.Value);
                }

                lastLastToken = lastToken;
                lastToken = token;
                token = currToken;
            }
            // Text after the last separator, or text never long enough to split, becomes the final
            // sentence.
            if (!string.IsNullOrEmpty(workString)) strList.Add(workString);
            ret = strList.ToArray();
            return ret;
        }

        private static bool startsWithWhiteSpace(string p)
        {
            if (!string.IsNullOrEmpty(p))
            { 
                var ret = isWhiteSpace(p[0]);
                return ret;
            }
            return false;
        }

        /// <summary>
        /// Only space, carriage return, line feed and tab count; other Unicode spaces do not.
        /// </summary>
        private static bool isWhiteSpace(char c)
        {
            return c == ' ' || c == '\r' || c == '\n' || c == '\t';
        }

        /// <summary>
        /// Returns true for an empty string because the loop never runs.
        /// </summary>
        private static bool isWhiteSpace(string text)
        { 
            for (int i=0; i< text.Length; i++)
            { 
                char c = text[i]; 
                if (!(c == ' ' || c == '\r' || c == '\n' || c == '\t')) return false;
            }
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the separator forms, including the entity forms
        /// with and without a trailing "]".
        /// </summary>
        private static bool isSentenceSeparator(string word)
        {
            return word == "." || word == "?" || word == "!" || word == "…]" || word == "…" || word == "&#8230;" || word == "&#8230;]";
        }

        /// <summary>
        /// The word is lowercased before the lookup, so "Ing" and "ING" both match.
        /// </summary>
        private static bool isAcademicTitlePart(string word)
        {
            int index = Array.IndexOf(titleParts, word.ToLower());
            return (index != -1);
        }

        private static bool isShorthand(string word)
        {
            int index = Array.IndexOf(shortHands, word.ToLower());
            return (index != -1);
        }

        /// <summary>
        /// int.TryParse accepts surrounding whitespace and a sign but no decimal point, so "3.5"
        /// and values beyond Int32 range such as "99999999999" are not numbers here.
        /// </summary>
        private static bool isNumber(string word)
        {
            int value = 0;
            if (int.TryParse(word, out value)) return true;
            else return false;
        }

        /// <summary>
        /// bool.TryParse accepts "true" and "false" in any case with surrounding whitespace; "1"
        /// and "0" are not booleans here, unlike asBool.
        /// </summary>
        private static bool isBool(string word)
        {
            bool bValue = false;
            if (bool.TryParse(word, out bValue)) return true;
            else return false;
        }

        /// <summary>
        /// Evaluates a template where tags may sit between text; a template that is a single tag
        /// returns that tag's raw value (not converted to string), otherwise tag results and text
        /// are concatenated.
        /// </summary>
        private object ParseRegText(object expr)
        {
            StringBuilder retString = new StringBuilder(); 

            string text;
            if (expr is string) text = (string)expr;
            else text = expr.ToString();
            string[] expressionList = null;

            // Text with "||" or "&&" is one logical expression and is parsed as a single piece
            // without splitting.
            if (text.IndexOf("||")>-1 || text.IndexOf("&&") > -1)
                expressionList = new string[] { text };
            else
            {
                bool skip = false;
                // A bare "shop:Name(...)" whose name has no space and whose arguments contain no
                // further "shop:" needs no split, and this skip also keeps it out of the split
                // cache.
                if (text.StartsWith("shop:", StringComparison.OrdinalIgnoreCase))
                {
                   int bracketPos = text.IndexOf('(');
                   if (bracketPos > 0)
                   { 
                      string field = text.Substring(0, bracketPos);
                      if (field.IndexOf(' ')==-1)
                      { 
                         string values = text.Substring(bracketPos);
                         if (values.EndsWith(")") && values.IndexOf("shop:", StringComparison.OrdinalIgnoreCase) == -1)
                         { 
                            skip = true;
                            expressionList = new string[] { text };
                         }
                      }
                   }
                } 

                // Despite the name, true means the split still has to be computed and stored; it
                // turns false on the skip path or on a cache hit.
                bool fromCache = !skip;

                Dictionary<string, string[]> cache = null;
                if (!skip)
                {
                    // The split cache lives in the page cache of the infrastructure's shop manager
                    // if there is one, else in shopManager's; with neither, it stays null and the
                    // split is computed on every call.
                    if (infrastructure != null)
                        cache = infrastructure.BaseShopManager.PageCache["Parser.rxShopSplitCache"] as Dictionary<string, string[]>;
                    else if (shopManager != null)
                        cache = shopManager.PageCache["Parser.rxShopSplitCache"] as Dictionary<string, string[]>;
                    if (cache == null)
                    {
                        cache = new Dictionary<string, string[]>();
                        if (infrastructure != null)
                            infrastructure.BaseShopManager.PageCache.Add("Parser.rxShopSplitCache", cache);
                        else if (shopManager != null)
                            shopManager.PageCache.Add("Parser.rxShopSplitCache", cache);
                    }
                    // Keyed by the full template text, so identical templates on the same page
                    // reuse the split.
                    if (cache.ContainsKey(text))
                    {
                        expressionList = cache[text];
                        fromCache = false;
                    }
                }

                if (fromCache)
                {
                    Regex rx = _RegTextSplitRegex;
                    // The regex path only recognises tags followed by parentheses; the fast path
                    // also cuts bare tags that end at a space or punctuation, and returns an empty
                    // trailing piece when the text ends with a tag.
                    if (!fastParsingEnabled.HasValue || !fastParsingEnabled.Value)
                        expressionList = rx.Split(text);
                    else
                        expressionList = splitByShopTag(text, true, true);

                    // Every new split is stored, including the single-piece result for text
                    // without tags.
                    if (cache != null) cache.Add(text, expressionList);
                }
            }

            Object val = null;
            bool onlyOneExpression = false;
            // A single piece, or a tag followed by the empty trailing piece from splitByShopTag,
            // counts as one expression so its value can be returned unconverted.
            if (expressionList.Length == 1 || (expressionList.Length == 2 && string.IsNullOrEmpty(expressionList[1]) ))
            {
                onlyOneExpression = true;
            }
            foreach (string strTmp in expressionList)
            {
                // Empty pieces come from the split keeping empties and contribute nothing.
                if (strTmp == string.Empty) continue;
                //parsuju shopTag
                if (getIsShopTag(strTmp))
                {
                    // Recurses into the control-expression parser with this same instance, which
                    // resets IsShopTag for the inner expression.
                    val = Parse(strTmp, ParseType.Ctrl);
                    if (onlyOneExpression) return val;
                    if (val != null) retString.Append(val.ToString());
                }   
                else 
                {
                    // Only while the shop manager is precompiling are closed "<shop:...>" tags
                    // rewritten into call syntax and evaluated; otherwise such text is copied
                    // verbatim.
                    if (shopManager.Precompilling && getIsClosedShopTag(strTmp))
                    { 
                        string parseableSyntax = GetParseableSyntax(strTmp);
                        val = Parse(parseableSyntax, ParseType.Ctrl);
                    
                        if (onlyOneExpression) return val;
                        if (val != null) retString.Append(val.ToString());
                    }
                    else retString.Append(strTmp);
                }
            }
            return retString.ToString();
        }

        /// <summary>
        /// Turns a closed tag into call syntax: the leading "&lt;" is dropped and attributes become
        /// comma-separated arguments, with runat attributes removed. Example: "&lt;shop:Price id=5
        /// runat=server /&gt;" gives "shop:Price(id=5)". Text that does not start with "shop:"
        /// after trimming is returned unchanged.
        /// </summary>
        private string GetParseableSyntax(string source)
        {
           string tmp = source;
           StringBuilder sb = new StringBuilder();
           // The "<" is removed only when the text starts exactly with lowercase "<shop:".
           if (tmp.StartsWith("<shop:")) 
               tmp = tmp.Substring(1);
           // Three characters are removed when the text ends with "/>", i.e. the "/>" and the
           // character before it, which is usually the space in " />".
           if (tmp.EndsWith("/>"))
               tmp = tmp.Substring(0, tmp.Length - 3);

           if (tmp.EndsWith("/"))
               tmp = tmp.Substring(0, tmp.Length - 2);

           if (!tmp.StartsWith("shop:"))
               return source;

           tmp = tmp.Trim();
           // Split with no arguments cuts on any whitespace, so each attribute becomes one part
           // and the first part is the tag name.
           string[] parts = tmp.Split();

           sb.Append(parts[0] + "(");
           for (int i=1; i<parts.Length; i++)
           { 
              // The runat test is case-insensitive; a comma is added before every argument except
              // the first one after "(".
              if (!parts[i].ToLower().StartsWith("runat="))
              { 
                 if (!sb.ToString().EndsWith("("))
                     sb.Append(", ");
                 sb.Append(parts[i]);
              }
           }
           sb.Append(")");
           return sb.ToString();
        }

        /// <summary>
        /// Cheap rejects first (empty, shorter than six characters, no colon), then a text starting
        /// with "shop:" that splits into one piece is a tag; anything else is decided by the
        /// ISSHOPTAG pattern, which accepts optional leading "(" followed by lowercase "shop:".
        /// </summary>
        private bool getIsShopTag(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            if (str.Length < 6) return false;
            if (str.IndexOf(':') == -1) return false;
            if (str.StartsWith("shop:", StringComparison.OrdinalIgnoreCase))
            {
                // No empty pieces are requested, so a tag ending the text still gives a single
                // piece.
                string[] sa = splitByShopTag(str, false, true);
                if (sa.Length == 1) return true;
            }
            Regex isShopTagRegex = GetRegEx("ISSHOPTAG", shopManager);
            return isShopTagRegex.IsMatch(str);
        }

        /// <summary>
        /// True only for text starting with "&lt;shop:" (any case) whose first "&gt;" is its last
        /// character, e.g. "&lt;shop:A x='1'/&gt;"; "&lt;shop:A/&gt; tail" is not closed in this
        /// sense, and text under eight characters never is.
        /// </summary>
        private bool getIsClosedShopTag(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            if (str.Length < 8) return false; 
            if (str.IndexOf(':') == -1) return false; 
            if (str.StartsWith("<shop:", StringComparison.OrdinalIgnoreCase))
            { 
               int gtPos = str.IndexOf('>');
               if (gtPos == str.Length -1)
                   return true;
            }
            return false;
        }

        /// <summary>
        /// Equal arrays, or arr1 carrying one extra leading empty string while arr2 does not start
        /// with one, count as equal; e.g. {"", "a", "b"} matches {"a", "b"}.
        /// </summary>
        private static bool IsEqualArray(string[] arr1, string[] arr2)
        {
            int shift = 0;
            if (arr1.Length != 0 && arr1.Length == arr2.Length + 1)
            {
                if (arr1[0] == "")
                {
                    if (arr2[0] != string.Empty)
                    {
                        shift = 1;
                    }
                }
            }
            if (shift == 0 && arr1.Length != arr2.Length) return false;

            for (int i = shift; i < arr1.Length; i++)
            {
                if (arr1[i] != arr2[i - shift]) return false;
            }
            return true;
        }
    
        private bool asBool(object value)
        {
            return asBool(value, false);
        }

        /// <summary>
        /// Null gives the default, a boxed bool is returned as is, "1" and "0" are mapped directly,
        /// bool.TryParse handles "true"/"false"; anything else such as "yes" gives the default.
        /// </summary>
        private bool asBool(object value, bool defValue)
        {
            if (value == null) return defValue;
            if (value is bool) return (bool)value;
            bool bValue = false;
            string svalue = value.ToString();
            if (svalue == "1") return true; 
            if (svalue == "0") return false;
            if (bool.TryParse(svalue, out bValue)) return bValue;
            return defValue;
        }

        /// <summary>
        /// Prepares the fragment for XML loading and returns the Hashtable built by
        /// SafeHtml.ParseHtml.
        /// </summary>
        private object ParseHtml(object expression)
        {
            int hashLoad = ("html" + expression.ToString()).GetHashCode();
            System.Collections.Hashtable hData = null;
            string expHtml = PrepareHtmlForLoadXml(expression);

            hData = Quaretix.InShop.Misc.General.SafeHtml.ParseHtml(expHtml);
            return hData;
        }

        private object ParseHtmlHead(object expression)
        {
            int hashLoad = ("html" + expression.ToString()).GetHashCode();
            System.Collections.Hashtable hData = null;
            string expHtml = PrepareHtmlHeadForLoadXml(expression);

            hData = Quaretix.InShop.Misc.General.SafeHtml.ParseHtmlHead(expHtml);
            return hData;
        }

        /// <summary>
        /// Makes a fragment loadable as one XML document: quotes following a digit or asterisk are
        /// removed, ampersands are escaped and the whole text gets a single HTML root.
        /// </summary>
        private static string PrepareHtmlForLoadXml(object expression)
        {
            string expHtml = expression.ToString();
            // The lookbehind [\d*] matches a digit or a literal asterisk, so only a double quote
            // directly after one of those is deleted.
            Regex rx = new Regex(@"(?<=[\d*])""");
            expHtml = rx.Replace(expHtml, string.Empty);
            // Every ampersand is replaced, including one that already begins an entity, so none is
            // left bare.
            expHtml = expHtml.Replace("&", "&amp;");
            StringBuilder html = new StringBuilder();
            // The wrapper root lets fragments with several top-level elements load, since XML
            // allows only one root element.
            html.Append("<HTML>");
            html.Append(expHtml);
            html.Append("</HTML>");
            return html.ToString();
        }

        /// <summary>
        /// Same wrapping with an extra HEAD element; the quote-removal step of the body version is
        /// not applied here.
        /// </summary>
        private static string PrepareHtmlHeadForLoadXml(object expression)
        {
            string expHtml = expression.ToString();
            Regex rx = new Regex(@"(?<=[\d*])""");
            expHtml = expHtml.Replace("&", "&amp;");
            StringBuilder html = new StringBuilder();
            html.Append("<HTML>");
            html.Append("<HEAD>");
            html.Append(expHtml);
            html.Append("</HEAD>");
            html.Append("</HTML>");
            return html.ToString();
        }

        /// <summary>
        /// Default format "{0}" passes each term through unchanged.
        /// </summary>
        private ArrayList ParseSearchPhrase(object objSearchPhrase, bool CacheEnabled)
        {
            return ParseSearchPhrase(objSearchPhrase, "{0}", CacheEnabled);
        }

        /// <summary>
        /// Converts a tokenized search phrase to postfix with a stack: terms go to output (through
        /// exprFormat), "(" is pushed, ")" pops back to its "(", and every other operator first
        /// pops everything down to the nearest "(" so all operators rank equally and bind left to
        /// right. The output is reversed, so operators come first, and cached for the phrase when
        /// CacheEnabled.
        /// </summary>
        private ArrayList ParseSearchPhrase(object objSearchPhrase, string exprFormat, bool CacheEnabled)
        {
            // The "osp#" prefix keeps these entries apart from other ArrayList entries in the same
            // cache key space.
            String hashCode = "osp#" + getExpressionHashCode(objSearchPhrase);
            ArrayList retList = null;
            if (CacheEnabled) retList = LoadArrayListFromCache(hashCode);
            if (retList == null)
            {
                Stack stack = new Stack();
                ArrayList output = new ArrayList();
                ArrayList expression = TokenizeSearchPhrase(objSearchPhrase.ToString());

                foreach (string item in expression)
                {
                    string op = item.Trim();
                    if (op.Length == 0)
                        continue;

                    // What counts as an operator is decided by BINDOperatorProvider; for example,
                    // if it treats AND as one, the tokens A, AND, B give output A B AND, returned
                    // as AND, B, A.
                    if (!BINDOperatorProvider.IsBINDOperator(op))
                    {
                        output.Add(string.Format(exprFormat, op));
                    }
                    else
                    {
                        // Parentheses are kept only on the stack and never reach the output.
                        if (op == "(")
                        {
                            stack.Push(op);
                        }
                        else if (op == ")")
                        {
                            String sTmp;

                            // A ")" with an empty stack makes Stack.Pop throw
                            // InvalidOperationException; emptying the stack without meeting "("
                            // throws the explicit exception.
                            while ((sTmp = (string)stack.Pop()) != "(")
                            {
                                output.Add(sTmp);
                                if (stack.Count == 0)
                                    throw new Exception("Unmatched braces!");
                            }
                        }
                        else
                        {
                            // An operator is pushed directly when nothing is pending or the
                            // nearest pending item is "(".
                            if (stack.Count == 0 || (string)stack.Peek() == "(")
                            {
                                stack.Push(op);
                            }
                            else
                            {
                                // The same operator as the one on top (case-insensitive) is
                                // dropped, so "A AND AND B" keeps only one AND.
                                if (((string)stack.Peek()).Equals(op, StringComparison.OrdinalIgnoreCase))
                                {
                                    //opakovany stejny operator ignoruju
                                    continue;
                                }

                                // Pops every pending operator down to "(" before pushing, which
                                // makes all operators equal in precedence.
                                while (stack.Count != 0)
                                {
                                    string sTmp = (string)stack.Peek();
                                    if (sTmp == "(")
                                    {
                                        break;
                                    }
                                    sTmp = (string)stack.Pop();
                                    output.Add(sTmp);
                                }
                                stack.Push(op);
                            }
                        }
                    }
                }

                // Any "(" left at the end means a missing ")", and an exception is thrown.
                while (stack.Count != 0)
                {
                    String sTmp = (string)stack.Pop();
                    if (sTmp == "(")
                        throw new System.Exception("Unmatched braces");
                    output.Add(sTmp);
                }

                // ReverseArrayList returns a reversed copy, so the cached list is never modified
                // in place.
                retList = ReverseArrayList(output);
                if (CacheEnabled) SaveArrayListToCache(hashCode, retList);
            }
            return retList;
        }

        private ArrayList ParseSpecialPhrases(object objSearchPhrase, SearchType searchType, EnumBindOperator bindOperator)
        {
            return ParseSpecialPhrases(objSearchPhrase, searchType, bindOperator, true);
        }

        /// <summary>
        /// Returns a two-item list: the bind operator name, then one predicate string built for the
        /// search type. Results are cached under the phrase key plus type, bind operator and the
        /// dots flag.
        /// </summary>
        private ArrayList ParseSpecialPhrases(object objSearchPhrase, SearchType searchType, EnumBindOperator bindOperator, bool Cache)
        {
            string sWord = objSearchPhrase.ToString().Trim();
            string sBindOper = bindOperator.ToString().Trim();
            string hashCode = "0";
            ArrayList retList = null;
            if (Cache)
            {
                // The type, bind operator and dots flag are part of the key because the same
                // phrase produces different output for each of them.
                hashCode = getExpressionHashCode(sWord) + searchType.ToString() + sBindOper + _splitNumbersByDots.ToString();
                retList = LoadArrayListFromCache(hashCode);
            }
            if (retList == null)
            {
                retList = new ArrayList();
                // The bind operator is always the first item, so consumers read item 0 as the
                // operator and item 1 as the predicate.
                retList.Add(sBindOper);

                switch (searchType)
                {
                    case SearchType.FunctionsOnly:
                    case SearchType.EnableEscBackSlashRegex:
                        retList.Add(sWord);
                        break;
                    // Example: red car gives "red car" wrapped in double quotes as one phrase.
                    case SearchType.Contains:
                        retList.Add(string.Format("\"{0}\"", sWord));
                        break;
                    // Each space becomes " AND ", e.g. "red car" gives "red AND car".
                    case SearchType.And:
                        retList.Add(sWord.Replace(" ", " AND "));
                        break;
                    // Each word becomes a quoted prefix term joined by AND, e.g. "red car" gives
                    // "red*" AND "car*" with the quotes included.
                    case SearchType.AND_Wilcars:
                        retList.Add("\"" + sWord.Trim().Replace(" ", "*\" AND \"") + "*\"");
                        break;
                    // Builds the inflectional form with AND between terms; see ParseForContains
                    // for the per-word rules.
                    case SearchType.ContainsAND:
                        retList.Add(ParseForContains(sWord, "AND", _splitNumbersByDots, _numbersAlwaysWithStar));
                        break;
                    case SearchType.ContainsOR:
                        retList.Add(ParseForContains(sWord, "OR", _splitNumbersByDots, _numbersAlwaysWithStar));
                        break;
                    // Words joined with OR and a star added only after the last word, e.g. "red
                    // car" gives "red OR car*".
                    case SearchType.Or:
                        retList.Add(sWord.Replace(" ", " OR ") + "*");
                        break;
                    case SearchType.OrWilcards:
                        retList.Add("\"" + sWord.Trim().Replace(" ", "*\" OR \"") + "*\"");
                        break;
                    // Words joined with OR; the bind operator for this mode is AND.
                    case SearchType.NotOperator:
                        retList.Add(sWord.Replace(" ", " OR "));
                        break;
                    // The whole phrase becomes one quoted prefix term, e.g. "red car" gives "red
                    // car*" in quotes.
                    case SearchType.ExactPhrase:
                        retList.Add(string.Format("\"{0}*\"", sWord));
                        break;
                    // Wraps the phrase in FORMSOF(INFLECTIONAL, ...); Accented below uses
                    // THESAURUS instead.
                    case SearchType.Inflectional:
                        retList.Add(string.Format("FORMSOF (INFLECTIONAL,\"{0}\")", sWord));
                        break;
                    case SearchType.Accented:
                        retList.Add(string.Format("FORMSOF (THESAURUS,\"{0}\")", sWord));
                        break;
                    // Adjacent words are joined with "~".
                    case SearchType.Near:
                        retList.Add(sWord.Replace(" ", " ~ "));
                        break;
                    // See ParseForLike: each word is wrapped in percent signs.
                    case SearchType.Like:
                        retList.Add(ParseForLike(sWord));
                        break;
                    default:
                        retList.Add(sWord);
                        break;
                }
                if (Cache) SaveArrayListToCache(hashCode, retList);
            }
            return retList;
        }

        /// <summary>
        /// Words in this list are dropped by ParseForContains unless the phrase has only one word;
        /// single-character words are dropped anyway by the length check there.
        /// </summary>
        private bool IgnoreList(string word)
        {
            string[] ignoreList = new string[] { "do", "na", "po", "z", "za", "o", "i", "co", "a", "ni", "ma", "ta", "to", "já", "ty", "je" };
            int index = Array.IndexOf(ignoreList, word.ToLower());
            return (index > -1);
        }

        /// <summary>
        /// ASCII digits only; decides whether a word gets the quoted prefix form instead of the
        /// inflectional form in ParseForContains.
        /// </summary>
        private bool NumberInWord(string word)
        {
            string numbers = "0123456789";
            return (word.IndexOfAny(numbers.ToCharArray()) >= 0);
        }

        private bool IsNumber(char c)
        {
            string numbers = "0123456789";
            return (numbers.IndexOf(c) >= 0);
        }

        /// <summary>
        /// and, or and not in any case; ParseForContains uses such a word to join the next term
        /// instead of searching for it.
        /// </summary>
        private bool IsOperator(string word)
        {
            string[] oper = new string[] { "and", "or", "not" };
            int index = Array.IndexOf(oper, word.ToLower());
            return (index > -1);
        }

        /// <summary>
        /// Splits the phrase on spaces, punctuation and commas that are not between digits (and
        /// optionally on dots between digits), lowercases each word and joins the terms with op, or
        /// with an and/or/not word the user typed, which replaces op once. Example with op AND:
        /// "Red 42" gives (FORMSOF(INFLECTIONAL,red) or "red*") AND ("42*"), the number getting a
        /// star because there are at most three words.
        /// </summary>
        private string ParseForContains(string expression, string op, bool splitNumbersByDots, bool numbersAlwaysWithStar)
        {
            
            string retString = string.Empty;
            string strOper = string.Empty;
            // Double quotes are separators too, so user-quoted phrases are broken into single
            // words here.
            string[] sep = new string[] { " ", ";", "(", ")", "\"", "!", "&", "[", "]", "{", "}" };
            string[] split = expression.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            List<string> splitStrings = new List<string>();
            foreach (string eStr in split)
            {
                // Commas are handled separately so that a decimal comma such as "1,5" survives as
                // one word.
                List<string> splittedWords = splitWordsByComma(eStr);
                splitStrings.AddRange(splittedWords);
            }
            // Runs after the comma split, so the two rules combine, e.g. "3,5.20" is kept together
            // by the comma rule and then checked for dots.
            if (splitNumbersByDots)
            {
                List<string> splitString2 = new List<string>();
                foreach (string ss in splitStrings)
                {
                    List<string> sw2 = splitWordsByDot(ss, true);
                    splitString2.AddRange(sw2);
                }
                splitStrings = splitString2;
            }

            bool numberFound = false;
            string[] s = splitStrings.ToArray();
            // With three words or fewer, or when NumbersAlwaysWithStar is set, numeric words get a
            // trailing star; longer phrases match them exactly.
            bool useAdditionalParentheses = (numbersAlwaysWithStar || (s.Length <= 3));
            foreach (string add in s)
            {
                // A single-word phrase is always used, even when it is one character long or in
                // the ignore list.
                if ((s.Length == 1) || (add.Length > 1 && !IgnoreList(add)))
                {
                    // An operator word is stored in strOper and used by the next term that finds
                    // text already in retString.
                    if (!IsOperator(add))
                    {
                        // Any ASCII digit in the word switches it to the quoted form instead of
                        // the inflectional form.
                        numberFound = NumberInWord(add);
                        if (numberFound)
                        {
                            if (useAdditionalParentheses)
                            {
                                // The first term never gets a leading operator; each later term is
                                // prefixed with op or with the pending strOper, which is then
                                // cleared.
                                if (string.IsNullOrEmpty(retString))
                                    retString += string.Format(" (\"{1}*\") ", op, add.ToLower());
                                else if (String.IsNullOrEmpty(strOper))
                                    retString += string.Format("{0} (\"{1}*\") ", op, add.ToLower());
                                else
                                {
                                    retString += string.Format("{0} (\"{1}*\") ", strOper, add.ToLower());
                                    strOper = string.Empty;
                                }
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(retString))
                                    retString += string.Format(" (\"{1}\") ", op, add.ToLower());
                                else if (String.IsNullOrEmpty(strOper))
                                    retString += string.Format("{0} (\"{1}\") ", op, add.ToLower());
                                else
                                {
                                    retString += string.Format("{0} (\"{1}\") ", strOper, add.ToLower());
                                    strOper = string.Empty;
                                }
                            }
                        }
                        else
                        {
                            // Non-numeric words match either an inflected form or the word as a
                            // prefix.
                            if (string.IsNullOrEmpty(retString))
                                retString += string.Format(" (FORMSOF(INFLECTIONAL,{1}) or \"{1}*\") ", op, add.ToLower());
                            else if (String.IsNullOrEmpty(strOper))
                                retString += string.Format("{0} (FORMSOF(INFLECTIONAL,{1}) or \"{1}*\") ", op, add.ToLower());
                            else
                            {
                                retString += string.Format("{0} (FORMSOF(INFLECTIONAL,{1}) or \"{1}*\") ", strOper, add.ToLower());
                                strOper = string.Empty;
                            }
                        }
                    }
                    else
                        strOper = add;
                }
            }
            return retString;
        }

        /// <summary>
        /// Rozdeli zadany retezec line na cast pred carkou a zbytek za carkou
        /// </summary>
        private List<string> splitWordsByComma(string line)
        {
            // Only the first comma in the text is tested: if it has digits on both sides the whole
            // rest is returned unsplit, so "1,5,a" stays one word while "red,1,5" gives "red" and
            // "1,5".
            List<string> splittedLines = new List<string>();
            if (string.IsNullOrEmpty(line.Trim()))
                return splittedLines;

            int actIndex = 0;
            int commaIndex = line.IndexOf(',', actIndex);
            if (commaIndex != -1)
            {
                int prevCharIndex = commaIndex - 1;
                int nextCharIndex = commaIndex + 1;

                // Both neighbours must exist and be ASCII digits for the comma to count as part of
                // a number.
                if (prevCharIndex > -1 && nextCharIndex < line.Length && IsNumber(line[prevCharIndex]) && IsNumber(line[nextCharIndex]))
                {
                    //carka je soucasti cisla, retezec se nedeli
                    splittedLines.Add(line);
                    return splittedLines;
                }

                // The part before the comma is trimmed and dropped when empty, so ",a" gives only
                // "a".
                string frontPart = line.Substring(0, commaIndex);
                frontPart = frontPart.Trim();
                if (!string.IsNullOrEmpty(frontPart)) splittedLines.Add(frontPart);

                string rearPart = line.Substring(commaIndex + 1, line.Length - commaIndex - 1);
                // The rest is trimmed and handled recursively, one comma per level.
                var rearSplittedLines = splitWordsByComma(rearPart.Trim());
                if (rearSplittedLines.Count > 0) splittedLines.AddRange(rearSplittedLines);
            }
            else splittedLines.Add(line);

            return splittedLines;
        }

        /// <summary>
        /// Rozdeli zadany retezec line na casti podle tecek mezi cislicemi
        /// </summary>
        private List<string> splitWordsByDot(string line, bool onlyNumeric)
        {
            // Splits only at a dot with a digit before it and a following part that starts with a
            // digit and has at least two characters; the text around any other dot is joined
            // without it. Example: "12.345.6" gives "12" and "3456", and "a.b" gives "ab".
            List<string> splittedLines = new List<string>();
            if (string.IsNullOrEmpty(line.Trim()))
                return splittedLines;

            int actIndex = 0;
            int idx = line.IndexOf('.', actIndex);
            if (idx != -1)
            {
                // The pieces are rejoined one by one, and temp is flushed to the result only at a
                // qualifying dot.
                var parts = line.Split(new char[] { '.' });
                string temp = string.Empty;
                for (int i = 0; i < parts.Length; i++)
                {
                    temp += parts[i];
                    if (i < parts.Length-1)
                    {
                        var nextPart = parts[i + 1];
                        // The length check keeps a single digit after the dot attached, so "2.5"
                        // becomes "25" rather than two words.
                        if (nextPart != string.Empty && temp != string.Empty &&
                            IsNumber(temp[temp.Length - 1]) && IsNumber(nextPart[0]) &&
                            nextPart.Length >= 2)
                        {
                            splittedLines.Add(temp);
                            temp = string.Empty;
                        }
                    }
                }
                // What is left after the last split point becomes the final word.
                if (!string.IsNullOrEmpty(temp)) splittedLines.Add(temp);
            }
            else splittedLines.Add(line);

            return splittedLines;
        }

        /// <summary>
        /// Wraps each space- or quote-separated word in percent signs and concatenates them with no
        /// separator, e.g. "red car" gives "%red%%car%"; empty input gives an empty string.
        /// </summary>
        private string ParseForLike(string expression)
        {
            string retString = string.Empty;
            string[] sep = new string[] { " ", "\"" };
            string[] split = expression.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            foreach (string add in split)
            {
                if (!String.IsNullOrEmpty(add))
                {
                    retString += string.Format("%{0}%", add.Trim());
                }
            }
            return retString;
        }

        /// <summary>
        /// Inserts oper between neighbours unless either already equals oper (case-insensitive),
        /// e.g. a, b, OR, c with "OR" gives a, OR, b, OR, c.
        /// </summary>
        private ArrayList InsOperBtwTerms(object[] arrObj, String oper)
        {

            ArrayList arrReturn = new ArrayList();
            for (int i = 0; i < arrObj.Length; i++)
            {
                arrReturn.Add(arrObj[i]);

                if (i < arrObj.Length -1
                    && arrObj[i].ToString().ToLower().CompareTo(oper.ToLower()) != 0
                    && arrObj[i + 1].ToString().ToLower().CompareTo(oper.ToLower()) != 0)
                    arrReturn.Add(oper);
            }
            return arrReturn;
        }

        /// <summary>
        /// Joins the items' ToString values with single spaces and no trailing space.
        /// </summary>
        private string ArrayToString(ArrayList arrObj)
        { 
            StringBuilder tmpStr = new StringBuilder();  
            for (int i = 0; i < arrObj.Count; i++)
            {
                tmpStr.Append(arrObj[i].ToString());
                if (i < arrObj.Count -1 ) tmpStr.Append(" ");
            }
            return tmpStr.ToString();
        }
    

        /// <summary>
        /// Builds the reversed string one character at a time.
        /// </summary>
        private string ReverseString(string str)
        {
            string reversedString = "";
            for (int x = str.Length - 1; x >= 0; x--)
                reversedString += str[x];
            return reversedString;
        }


        /// <summary>
        /// The copy is reversed, so the input list, which may be a cached one, is left unchanged.
        /// </summary>
        private ArrayList ReverseArrayList(ArrayList arrList)
        {
            ArrayList o = new ArrayList(arrList);
            o.Reverse();
            return o;
        }

        /// <summary>
        /// Zpracuje vyhledavaci frazi a provede tokenizaci. Vysledek tokenizace ulozi do cache
        /// </summary>
        private ArrayList TokenizeSearchPhrase(String strSplit)
        {
            // The phrase is uppercased, split on single spaces, runs starting with a double quote
            // are joined back into one term, and "AND" is inserted between two neighbours when
            // neither is an EnumBindOperator name. Example: a "b c" d gives A, AND, "B C" (with a
            // leading space), AND, D; the list is cached under a "splt#" key.
            String hashCode = "splt#" + getExpressionHashCode(strSplit);
            ArrayList list = LoadArrayListFromCache(hashCode);
            if (list == null)
            {
                list = new ArrayList();

                char[] scSplit = new char[] { ' ' };
                // Uppercasing first lets Enum.IsDefined, which compares names exactly, recognise
                // operators typed in any case.
                list.Add(strSplit.ToUpper());

                object[] objSplitArr;
                object[] objSplitArr2;
                char[] scSort = new char[1];
                ArrayList tmpList = new ArrayList();

                foreach (char ch in scSplit)
                {
                    scSort[0] = ch;
                    tmpList.Clear();
                    foreach (string s in list)
                    {
                        // Splitting on single spaces keeps empty pieces for repeated spaces;
                        // ParseSearchPhrase later skips them after trimming.
                        objSplitArr = s.Split(scSort);
                        objSplitArr2 = objSplitArr;

                        if (objSplitArr2.Length > 1)
                        {
                            for (int i = 0; i < objSplitArr2.Length; i++)
                            {
                                // A quoted run extends until a piece ending with a quote or the
                                // last piece, so an unterminated quote takes the rest of the
                                // phrase.
                                if (objSplitArr2[i].ToString().Trim().StartsWith("\"")) // is Escape char = "
                                {
                                    int idx = i - 1;
                                    string space = string.Empty;
                                    while (true)
                                    {
                                        idx++;
                                        // Joining onto an initially empty string gives the
                                        // combined term a leading space, which ParseSearchPhrase
                                        // trims away.
                                        space = string.Join(" ", new string[] { space, objSplitArr2[idx].ToString() });
                                        if (objSplitArr2[idx].ToString().Trim().EndsWith("\"") || idx == objSplitArr2.Length - 1)
                                            break;
                                    }
                                    i = idx;
                                    objSplitArr2[i] = space;
                                }
                                tmpList.Add(objSplitArr2[i]);

                                // The implicit AND goes only between two plain terms, so "A OR B"
                                // stays as typed.
                                if (i < objSplitArr2.Length - 1)
                                {
                                    if (!(Enum.IsDefined(typeof(EnumBindOperator), objSplitArr2[i])) &&
                                        !(Enum.IsDefined(typeof(EnumBindOperator), objSplitArr2[i + 1])))
                                        tmpList.Add("AND");
                                }
                            }
                        }
                        else
                        {
                            tmpList.Add(s);
                        }
                    }

                    list.Clear();
                    list.AddRange(tmpList);

                }
                // A phrase without spaces is stored as its single uppercased piece.
                SaveArrayListToCache(hashCode, list);
            }
            return list;
        }

        /// <summary>
        /// A "|" directly after "=" is treated as operand text instead of an operator.
        /// </summary>
        private static bool IgnoreOperator(string token, string previosToken)
        {
            bool retv = false;
            switch (token)
            {
                case "|":
                    retv = (previosToken == "=");
                    break;
            }
            return retv;
        }

        /// <summary>
        /// Shunting-yard conversion of an infix string into a postfix list of Operand and Operator
        /// objects. Pure numbers and booleans return a one-operand list at once; other results are
        /// wrapped in an RPNExpression together with IsShopTag and cached by hash.
        /// </summary>
        private ArrayList ParseToRPN(string strExpression)
        {
            int hashCode = ("rpn" + strExpression).GetHashCode();
            RPNExpression finalExpression = null;
            double number;
            // Double.TryParse uses the current culture, so whether "1,5" counts as a number
            // depends on it.
            bool bRes = Double.TryParse(strExpression, out number);
            bool isBool = Parser.isBool(strExpression);

            // Numbers, booleans and single-character expressions are never cached, since building
            // their list costs less than a lookup.
            bool Caching = strExpression.Length > 1 && !bRes && !isBool;
            if (Caching)
                finalExpression = getFinalExpressionFromCache(hashCode);

            if (finalExpression == null)
            {
                ArrayList exprOutput = new ArrayList();

                // These early returns skip the IsShopTag reset below, so the flag keeps its
                // previous value for them.
                if (bRes)
                {
                    //je to cislo, neni treba parsovat
                    exprOutput.Add(OperandProvider.CreateOperand(number, shopManager, Context));
                    return exprOutput;
                }
                if (isBool)
                {
                    exprOutput.Add(OperandProvider.CreateOperand(asBool(strExpression), shopManager, Context));
                    return exprOutput;
                }

                // Cleared before tokenizing; operand and operator creation get this instance and
                // may set it while the list is built.
                IsShopTag = false;

                Stack stack = new Stack();
                StringBuilder debugInfo = new StringBuilder();

                string strPrevToken = "";
                bool prevTokenIsNegative = false;
                bool prevTokenIsPositive = false;
                // The TOKENIZE regex marks operator characters, brackets, quotes and backslashes
                // as separate tokens.
                Regex tokenRegex = GetRegEx("TOKENIZE", shopManager);
                Tokenizer t = new Tokenizer(strExpression, tokenRegex);
                String lastTokenValue = String.Empty;
                bool ignoreOperator = false;
                bool previousOperatorIgnored = false;
                int tokenPos = -1;
                // While inQuotes, every token including whitespace is appended raw to octoString
                // and the closing quote turns it into one string operand, so operators inside
                // quotes are not interpreted.
                bool inQuotes = false;
                char quoteType = '\0';
                string octoString = String.Empty;

                foreach (Token token in t)
                {
                    tokenPos++;
                    string strToken = token.Value.ToString();

                    //resime retezce v uvozovkach
                    if (QuotingEnabled)
                    {
                        // Only an opening single or double quote starts a string, and the quote
                        // character itself is dropped.
                        if (!inQuotes && (strToken == "'" || strToken == "\""))
                        {
                            inQuotes = true;
                            quoteType = strToken[0];
                            continue;
                        }
                        if (inQuotes)
                        {
                            // A quote directly after a backslash does not close the string: the
                            // backslash is removed and the quote kept, e.g. 'it\'s' becomes the
                            // operand it's. An empty pair '' yields an empty string operand.
                            if (strToken.Length > 0 && strToken[0] == quoteType && lastTokenValue != @"\")
                            {
                                Operand ooOperand = OperandProvider.CreateOperand(octoString, shopManager, Context);
                                exprOutput.Add(ooOperand);
                                debugInfo.Append(strToken);
                                lastTokenValue = string.Empty;
                                inQuotes = false;
                                quoteType = '\0';
                                octoString = string.Empty;
                                continue;
                            }
                            if (strToken != string.Empty)
                            {
                                // Removes the backslash that was appended on the previous step
                                // before the escaped quote is added.
                                if (strToken == quoteType.ToString() && lastTokenValue == @"\")
                                    octoString = octoString.Substring(0, octoString.Length - 1);

                                octoString += strToken;
                                lastTokenValue = strToken;
                            }
                            continue;
                        }
                    }

                    // Outside quotes, whitespace-only tokens are skipped.
                    strToken = strToken.Trim();
                    if (strToken.Length == 0)
                    {
                        continue;
                    }

                    // The assignments inside this condition run only when the earlier tests fail,
                    // so ignoreOperator keeps its last value for plain operand tokens. Once an
                    // operator is ignored, it and the following operand tokens are glued onto the
                    // previous operand until a ")" or "," clears the flag.
                    if (!OperatorProvider.IsOperator(strToken) || 
                        (ignoreOperator = OperatorProvider.IsIgnoredOperator(strPrevToken, strToken)) || 
                        (previousOperatorIgnored = IgnoreOperator(strToken, lastTokenValue)))
                    {
                        Operand o = OperandProvider.CreateOperand(strToken, shopManager, Context);
                        // A "|" kept as text after "=" is appended as its own operand instead of
                        // being joined.
                        if (!ignoreOperator || previousOperatorIgnored)
                            exprOutput.Add(o);
                        else
                            exprOutput[exprOutput.Count - 1] = 
                                OperandProvider.JoinOperands((Operand)exprOutput[exprOutput.Count - 1], o);

                        debugInfo.Append(strToken);
                        // For a variable after a unary minus the parser emits the negation itself,
                        // as a "_" right after the variable in postfix; for other operands the
                        // flag stays in Context for CreateOperand.
                        if (o is VariableOperand && TokenIsNegative)
                        {
                            exprOutput.Add(new MonadicOperator("_"));
                            TokenIsNegative = false;
                            debugInfo.Append("_");
                        }
                        lastTokenValue = strToken;
                    }
                    else
                    {
                        // Remembers the token before "=" (the parameter name) so IsIgnoredOperator
                        // can judge later operators in that parameter's value.
                        if (strToken == "=") strPrevToken = lastTokenValue;
                        switch (strToken)
                        {
                            // A pending minus is pushed as "_" below the "(", so it is output
                            // after the bracket's contents once it is popped.
                            case "(":
                                if (TokenIsNegative)
                                {
                                    stack.Push("_");
                                    TokenIsNegative = false;
                                }
                                // A pending plus is turned into a "#" operator output at the next
                                // ")".
                                if (TokenIsPositive)
                                {
                                    prevTokenIsPositive = true;
                                    TokenIsPositive = false;
                                }
                                stack.Push(strToken);
                                break;
                            // Pops operators into the output until "(" is met; the "(" is consumed
                            // and not output.
                            case ")":
                                {
                                    if (ignoreOperator) ignoreOperator = false;
                                    String o2tmp;

                                    // A ")" with an empty stack makes Stack.Pop throw
                                    // InvalidOperationException; emptying the stack without
                                    // meeting "(" throws the explicit exception.
                                    while ((o2tmp = (String)stack.Pop()) != "(")
                                    {

                                        Operator o = OperatorProvider.CreateOperator(o2tmp, this);
                                        exprOutput.Add(o);
                                        debugInfo.Append(o2tmp);
                                        if (stack.Count == 0)
                                            throw new System.Exception("CS:Nebyla nalezena odpovidajici ukoncovaci zavorka! - EN:Unmatched braces!");
                                    }
                                    if (prevTokenIsNegative)
                                    {
                                        Operator o = OperatorProvider.CreateOperator("_", this);
                                        exprOutput.Add(o);
                                        debugInfo.Append("_");
                                        prevTokenIsNegative = false;
                                    }
                                    if (prevTokenIsPositive)
                                    {
                                        Operator o = OperatorProvider.CreateOperator("#", this);
                                        exprOutput.Add(o);
                                        debugInfo.Append("#");
                                        prevTokenIsPositive = false;
                                    }
                                    break;
                                }
                            // Argument separator: pending operators back to the nearest "(" are
                            // output so each argument is complete, but the "(" stays for the
                            // closing ")".
                            case ",":
                                {
                                    if (ignoreOperator) ignoreOperator = false;
                                    while (stack.Count > 0 && ((String)stack.Peek() != "("))
                                    {
                                        string sTmp = (string)stack.Pop();
                                        Operator o = OperatorProvider.CreateOperator(sTmp, this);
                                        exprOutput.Add(o);
                                        debugInfo.Append(sTmp);
                                    }
                                    break;
                                }
                            default:
                                {
                                    // A pending minus before a shop tag is pushed as "_" so it
                                    // applies to the tag's result.
                                    if (TokenIsNegative && strToken.ToLower() == "shop")
                                    {
                                        stack.Push("_");
                                        TokenIsNegative = false;
                                    }

                                    // A sign is unary when it is the first token, or when the
                                    // previous token was an operator token other than ")" and the
                                    // next token is a digit, "(", "shop" or a "$" variable, e.g.
                                    // the "-" in "2*-3". The sign is then only recorded as a flag,
                                    // and lastTokenValue is not updated.
                                    if (strToken == "+" || strToken == "-")
                                    {
                                        //unarni znamenko - zacatek vyrazu, nebo nasleduje cislo, zavorka, shop tag ci promenna
                                        if (lastTokenValue == string.Empty || 
                                            (lastTokenValue != ")" && tokenRegex.IsMatch(lastTokenValue) && (
                                            IsNextTokenDigit(t, tokenPos, shopManager) ||
                                            (GetNextTokenValue(t, tokenPos)=="(") || 
                                            (GetNextTokenValue(t, tokenPos)=="shop") ||
                                            TokenIsVariable(GetNextTokenValue(t, tokenPos)))))
                                        {

                                            if (strToken == "+")
                                                TokenIsPositive = true;
                                            else
                                                TokenIsNegative = true;
                                            continue;
                                        }
                                    }

                                    // Pushed directly when nothing is pending, the top is "(", or
                                    // the new operator ranks higher than the top.
                                    if (stack.Count == 0 ||
                                    ((String)stack.Peek() == "(") ||
                                    OperatorProvider.IsHigherPriority(strToken, (String)stack.Peek()))
                                    {
                                        stack.Push(strToken);
                                    }
                                    else
                                    {
                                        // Pops operators of equal or higher rank, stopping at "(",
                                        // so equal ranks evaluate left to right; e.g. with "*"
                                        // ranked above "+", "2+3*4" gives 2 3 4 * + and "2-3+4"
                                        // gives 2 3 - 4 +.
                                        while (stack.Count != 0)
                                        {
                                            if (OperatorProvider.IsLowerPriority(strToken, (String)stack.Peek()) ||
                                                OperatorProvider.IsEqualPriority(strToken, (String)stack.Peek()))
                                            {
                                                string s = (string)stack.Peek();
                                                if (s == "(")
                                                {
                                                    break;
                                                }
                                                s = (string)stack.Pop();

                                                Operator o = OperatorProvider.CreateOperator(s, this);
                                                exprOutput.Add(o);
                                                debugInfo.Append(s);
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        stack.Push(strToken);
                                    }
                                    break;
                                }
                        }
                        // Records the last operator so the next "+" or "-" can tell whether it is
                        // unary.
                        lastTokenValue = strToken;
                    }
                }

                // Remaining operators are flushed in stack order; a leftover "(" means a missing
                // ")".
                while (stack.Count != 0)
                {
                    string s = (string)stack.Pop();
                    if (s == "(")
                        throw new System.Exception("Unmatched braces");

                    Operator o = OperatorProvider.CreateOperator(s, this);
                    exprOutput.Add(o);
                    debugInfo.Append(s);
                }

                // The IsShopTag value is stored with the list so a cache hit can restore it
                // without tokenizing again.
                finalExpression = new RPNExpression(exprOutput, IsShopTag);
                if (Caching)
                    saveFinalExpressionToCache(hashCode, finalExpression);
            }
            else
            {
                // A cache hit only sets the flag when the stored expression had it; it does not
                // clear it.
                if (finalExpression != null && finalExpression.IsShopTag)
                    IsShopTag = true;
            }
            return finalExpression.List;
        }

        /// <summary>
        /// Stored in the shop manager cache and, when present, in the RPN table, where an existing
        /// key is left in place.
        /// </summary>
        private void saveFinalExpressionToCache(int hash, RPNExpression FinalExpression)
        {
            shopManager.SaveDataToCache(hash, FinalExpression);
            if (_RPNTable != null)
              if (!_RPNTable.ContainsKey(hash)) _RPNTable.Add(hash, FinalExpression);
        }

        /// <summary>
        /// Looks in the RPN table first, creating it in the page cache under
        /// "ShopManager.Parser.RPNTable" when none was passed in or stored, and then falls back to
        /// the shop manager cache, copying any hit into the table.
        /// </summary>
        private RPNExpression getFinalExpressionFromCache(int hash)
        {
            RPNExpression o = null;
            if (_RPNTable == null)
            {
                _RPNTable = shopManager.LoadDataFromPageCache("ShopManager.Parser.RPNTable") as Dictionary<int, RPNExpression>;
                if (_RPNTable == null)
                {
                    _RPNTable = new Dictionary<int, RPNExpression>();
                    shopManager.SaveDataToPageCache("ShopManager.Parser.RPNTable", _RPNTable);
                }
            }
            // The table is shared by all parsers on the page that use the page-cache copy, so a
            // hit here avoids the shop manager cache.
            if (_RPNTable != null && _RPNTable.TryGetValue(hash, out o))
                return o;
            
            // The key was just found absent from the table, so the Add that follows does not hit a
            // duplicate.
            o = (RPNExpression)shopManager.LoadDataFromCache(typeof(RPNExpression), hash);
            if (o != null) _RPNTable.Add(hash, o);
            return o;
        }


        /// <summary>
        /// A token is a variable when it starts with "$"; null or empty is not.
        /// </summary>
        private bool TokenIsVariable(string token)
        {
            if (!string.IsNullOrEmpty(token) && token[0] == '$') return true;
            return false;
        }

        /// <summary>
        /// Looks exactly one token ahead without skipping whitespace, unlike GetNextTokenValue, and
        /// trims it before the isDigit test.
        /// </summary>
        private static bool IsNextTokenDigit(Tokenizer tokenizer, int index, Quaretix.InShop.Modules.IBaseShopManager shopManager)
        {
            Token tToken = tokenizer.GetToken(index + 1);
            if (tToken == null) return false;
            bool isdigit = isDigit(tToken.Value.Trim(), shopManager);
            return isdigit;
        }
        
        /// <summary>
        /// Skips one whitespace-only token and returns the next token's untrimmed value, or "" at
        /// the end of input.
        /// </summary>
        private static string GetNextTokenValue(Tokenizer tokenizer, int index)
        {
            Token tToken = tokenizer.GetToken(index + 1);
            if (tToken != null && tToken.Value.Trim() == string.Empty)
                tToken = tokenizer.GetToken(index + 2);

            if (tToken == null) return "";
            return tToken.Value;
        }

        /// <summary>
        /// Turns a stack item into an operand for tag-parameter collection: operands pass through,
        /// an operator becomes a string operand of its Value (EmptyOperand for "", NullOperand for
        /// null), and anything else becomes NullOperand.
        /// </summary>
        private static Operand ToOperand(object value)
        {
            Operand o;
            if (value is Operand)
                o = value as Operand;
            else if (value is Operator)
            {
                // Operators can appear as parameter values because tag arguments are pushed raw in
                // tag mode.
                object oValue = (value as Operator).Value;
                if (oValue != null)
                {
                    if (oValue.ToString() == string.Empty)
                        o = StringOperand.EmptyOperand;
                    else
                        o = new StringOperand(oValue.ToString());
                }
                else
                    o = NullOperand.Value;
            }
            else
                o = NullOperand.Value;
            return o;
        }

        /// <summary>
        /// Runs a postfix list on a stack. A single element is unwrapped directly; otherwise each
        /// element is either collected for tag execution (IsShopTag) or evaluated as ordinary
        /// operands and operators, and the top of the stack gives the result.
        /// </summary>
        private object EvaluateFromRPN(ArrayList arrExpr)
        {
            if (arrExpr.Count == 0)
                return string.Empty;

            // A lone StringOperand gives its string, a BoolOperand its bool, a DigitOperand an int
            // when whole or a double otherwise (4.0 gives 4, 4.5 gives 4.5), an Operator itself,
            // and any other operand "". A whole value outside Int32 range makes Convert.ToInt32
            // throw OverflowException.
            if (arrExpr.Count == 1)
            {
                object retObj = string.Empty;
                Object obj = arrExpr[0];
                if (obj != null)
                {
                    if (obj is StringOperand)
                    {
                        StringOperand s = (StringOperand)obj;
                        retObj = s.StringValue;
                    }
                    else if (obj is BoolOperand)
                    {
                        BoolOperand b = (BoolOperand)obj;
                        retObj = b.BoolValue;
                    }
                    else if (obj is DigitOperand)
                    {
                        DigitOperand d = obj as DigitOperand;
                        if (Math.Round(d.DoubleValue) == d.DoubleValue)
                            retObj = System.Convert.ToInt32(d.DoubleValue);
                        else
                            retObj = d.DoubleValue;
                    }
                    else if (obj is Operator)
                        retObj = obj;
                    else
                        retObj = string.Empty;
                }
                return retObj;
            }

            
            Operand o1 = null;
            Operand o2 = null;
            Operator o = null;
            string tag = null;
            string sVal = null;
            InShopModuleParametersTable ht = null;
            InShopModuleParametersTable ehtReplace = null;
            
            // In tag mode the stack holds raw items (operands, operators and ":"/"=" markers)
            // until a ShopOperator arrives and consumes them.
            Stack scExpr = new Stack();

            foreach (object expr in arrExpr)
            {
                if (expr == null) continue;
                // Read on every element, so a nested Parse that changes IsShopTag also affects the
                // elements still to come in this list.
                if (IsShopTag)
                {
                    // Everything pushed since the last ":" belongs to this tag: "=" items become
                    // key/value parameters, and the other tokens give the tag name and any text
                    // after the tag.
                    if (expr is ShopOperator)
                    {
                        tag = null;
                        sVal = string.Empty;
                        ht = new InShopModuleParametersTable();
                        ehtReplace = null;
                        bool hasShopTagValue = false;
                        InShopModulePrecompilableType tagType = InShopModulePrecompilableType.NoPrecompilable;
                        //prvky na zasobniku odstranime a nactene parametry vlozime do tabulky (pro standardni tag parser formatu param1:val1,param2:val2,...)
                        while (scExpr.Count != 0)
                        {
                            // The ":" marker ends the tag's items and is discarded.
                            string sTok = scExpr.Pop().ToString();
                            if (sTok.CompareTo(":") == 0)
                            {
                                break;
                            }
                            else if (sTok.CompareTo("=") == 0)
                            {
                                // The value is taken before the key; with two or fewer items left
                                // under it, the key defaults to "parameter", so a lone argument
                                // becomes the parameter named "parameter".
                                o2 = ToOperand(scExpr.Pop());
                                if (scExpr.Count > 2)
                                    o1 = ToOperand(scExpr.Pop());
                                else
                                    o1 = new Operand("parameter");
                                string key = o1.Value.ToString();
                                string sKeyVal = null;
                                object oVal = null;

                                if ((o2 != null) && (o2.Value != null))
                                {
                                    sKeyVal = o2.Value.ToString();
                                    oVal = o2.Value;
                                }

                                // When checking precompilability, a string or numeric value
                                // containing operator or brace characters and no single quote gets
                                // a single-quoted copy, so a rebuilt tag text keeps it as one
                                // argument, e.g. a+b becomes 'a+b'.
                                if (checkTagPrecompilability && (o2 is StringOperand || o2 is DigitOperand) && QuotingEnabled)
                                {
                                    if (sKeyVal.IndexOfAny(_operatorChars) != -1 || sKeyVal.IndexOfAny(_bracesChars) != -1)
                                    {
                                        if (sKeyVal.IndexOf('\'') == -1)
                                        {
                                            if (ehtReplace == null)
                                                ehtReplace = new InShopModuleParametersTable();
                                            ehtReplace.Add(key, "'" + sKeyVal.Replace("'", @"\'") + "'");
                                        }
                                    }
                                }
                                // A parameter value that itself contains "shop:" marks the tag as
                                // not runnable now, so it is rebuilt as text instead of executed.
                                if (checkTagPrecompilability && o2 != null && o2.Value != null && o2.StringValue.IndexOf("shop:", StringComparison.OrdinalIgnoreCase) != -1)
                                    hasShopTagValue = true;

                                ht.Add(key, oVal);
                            }
                            else
                            {
                                // The token popped last before ":" becomes the tag name; each
                                // earlier token is appended to sVal, the text that follows the
                                // tag's result.
                                if (tag != null) sVal += tag;
                                tag = sTok;
                            }
                        }
                        //pokud je jako tab tag zadan samotny string, pokusi se zjisit jeho vychozi parametr z properties tagu.
                        if (ht.Count == 0 && !string.IsNullOrEmpty(sVal) && !string.IsNullOrEmpty(tag))
                        {
                            // A tag called with only text and no key=value pairs gets that text
                            // under the tag's declared default parameter, or under "parameter"
                            // when none is declared.
                            string defaultTagParameter = shopManager.GetTagDefaultParameter(tag);
                            if (string.IsNullOrEmpty(defaultTagParameter))
                                defaultTagParameter = "parameter";

                            ht.Add(defaultTagParameter, sVal);
                            sVal = string.Empty;
                        }
                        // Parameter values are parsed again when the tag declares them as
                        // expressions (unless already bool, int or double), or when a longer value
                        // contains "shop:", using the declared parse type.
                        if (QuotingEnabled && !string.IsNullOrEmpty(tag))
                        {
                            //zpracovat vse co je string, cislo v uvozovkach nez ho poslu na zasobnik parseru
                            string[] keys = new string[ht.Count];
                            ht.Keys.CopyTo(keys, 0);
                            foreach (string k in keys)
                            { 
                                string sVT = null;
                                object objVal = ht[k];
                                if (objVal != null)
                                {
                                    sVT = objVal.ToString();
                                    if (!string.IsNullOrEmpty(sVT))
                                    {
                                        // Asks the shop manager first, then the infrastructure's
                                        // one, defaulting to Ctrl.
                                        ParseType parser = getTagParameterParsingType(tag, k);
                                        bool isParse = (parser == ParseType.Expression);
                                        if (isParse)
                                        {
                                            if (objVal is bool || objVal is int || objVal is double) 
                                                isParse = false;
                                        }
                                        else if (sVT.Length > 5 && sVT.IndexOf(':')!=-1 && 
                                            sVT.IndexOf("shop:", StringComparison.CurrentCultureIgnoreCase) != -1)
                                            isParse = true;
                                        if (isParse)
                                        {
                                            objVal = Parse(sVT, parser);
                                            ht[k] = objVal;
                                        }
                                    }
                                }
                           }
                        }

                        // The current control's binding container is passed to every tag as an
                        // extra parameter when one exists.
                        if (shopManager.CurrentControl != null)
                             ht.Add("BindingContainer", shopManager.CurrentControl.BindingContainer);

                        tagType = InShopModulePrecompilableType.NoPrecompilable;
                        bool createNOOP = false;
                        // The tag runs when no precompilability check is made, or when the shop
                        // manager reports it as precompilable and none of its values contains a
                        // tag.
                        if (!checkTagPrecompilability || 
                            (checkTagPrecompilability && shopManager.CheckTagPreCompilableType(tag, out tagType) && !hasShopTagValue)
                        )
                        {
                            object oTmp = ProcessTag(tag, ht);
                            createNOOP = true;
                            // A cacheable tag whose result the shop manager marks as not
                            // precompilable is kept as rebuilt tag text (with the quoted values)
                            // in a NOOP operand so it can run later.
                            if (checkTagPrecompilability && tagType == InShopModulePrecompilableType.CacheablePrecompilable)
                            {
                                if ((shopManager.TagPrecompilationResult != null) && !shopManager.TagPrecompilationResult.IsPrecompilable)
                                {
                                    createNOOP = false;
                                    if (ehtReplace != null)
                                    {
                                        //replace expression vars
                                        foreach (string k in ehtReplace.Keys)
                                            ht[k] = ehtReplace[k];
                                    }
            
                                    scExpr.Push(OperandProvider.CreateNOOPOperand(CreateShopTag(tag, ht) + sVal));
                                }
                            }
                            // When post-processing is required and the result itself contains
                            // "shop:", the result text plus sVal is kept as NOOP for a later pass
                            // instead of being evaluated now.
                            if (shopManager.TagCachingContext != null && shopManager.TagCachingContext.PostProcessingRequired)
                            {
                                //vysledek tagu obsahuje dalsi shop tag, zpracuje se az pri dodatecnem zpracovani
                                if (oTmp != null && oTmp.ToString().ToLower().Contains("shop:"))
                                {
                                    hasShopTagValue = true;
                                    createNOOP = false;
                                    scExpr.Push(OperandProvider.CreateNOOPOperand(oTmp.ToString() + sVal));
                                }
                            }
                            // Otherwise the result becomes an ordinary operand, with any trailing
                            // text from sVal appended as a string.
                            if (createNOOP)
                            { 
                                if (!string.IsNullOrEmpty(sVal))
                                {
                                    //pripadne retezce za tagem
                                    if (oTmp != null)
                                        scExpr.Push(OperandProvider.CreateOperand(oTmp.ToString() + sVal, shopManager, Context));
                                    else
                                        scExpr.Push(OperandProvider.CreateOperand(oTmp, shopManager, Context));
                                }
                                else scExpr.Push(OperandProvider.CreateOperand(oTmp, shopManager, Context));
                            }
                        }
                        else
                        {
                            // A tag that may not run now is emitted as its rebuilt text with the
                            // quoted replacements.
                            if (ehtReplace != null)
                            {
                                //replace expression vars
                                foreach (string k in ehtReplace.Keys)
                                    ht[k] = ehtReplace[k];
                            }
                            scExpr.Push(OperandProvider.CreateNOOPOperand(CreateShopTag(tag, ht) + sVal));
                        }
                    }
                    else
                        scExpr.Push(expr);
                }
                else
                {
                    // Variable operands are resolved when they are pushed, so operators always
                    // work on the resolved values.
                    if (expr is Operand)
                    { 
                        Operand operand = expr as Operand;
                        if (expr is VariableOperand)
                        {
                            object value = evaluateVariableOperand((VariableOperand)expr);
                            operand = (Operand)OperandProvider.CreateOperand(value, shopManager, Context);
                        }
                        scExpr.Push(operand);
                    }
                    else if (expr is Operator)
                    {
                        Operand result = null;
                        // A monadic operator pops one operand and pushes its result.
                        if (expr is MonadicOperator)
                        {
                            o1 = (Operand)scExpr.Pop();
                            o = (MonadicOperator)expr;
                            result = (Operand)o.Eval(o1);
                        }
                        else if (expr is BinaryOperator)
                        {
                            // The right operand is popped first and the left second, so "3 4 -"
                            // computes 3 - 4. With only one item left, that item is the result and
                            // the operator is skipped; with none, null is pushed.
                            if (scExpr.Count > 1)
                            {
                                object tmpObj;
                                o2 = (Operand)scExpr.Pop();
                                tmpObj = scExpr.Pop();

                                // A binary operator where the left operand should be means the
                                // list was malformed; the exception text holds the list as infix,
                                // the stack contents and both operands.
                                if (tmpObj is BinaryOperator)
                                {
                                    object[] arrTmp = scExpr.ToArray();
                                    StringBuilder stackOperators = new StringBuilder();

                                    foreach (object item in arrTmp)
                                    {
                                        if (item != null)
                                        {
                                            if (item is Operand)
                                            {
                                                stackOperators.Append(((Operand)item).StringValue);
                                            }
                                            else if (expr is Operator)
                                            {
                                                stackOperators.Append(((Operator)item).StringValue);
                                            }
                                            else stackOperators.Append(item.ToString());
                                        }
                                    }
                                    StringBuilder infixExpr = getExpressionAsString(arrExpr);
                                    throw new Exception(string.Format("expr:{0}, stack:{1}, op1:{2},op2:{3}", infixExpr.ToString(), stackOperators.ToString(), ((BinaryOperator)tmpObj).Value, o2.Value));
                                }
                                o1 = (Operand)tmpObj;
                                o = (BinaryOperator)expr;
                                result = (Operand)o.Eval(o1, o2);
                            }
                            else if (scExpr.Count == 1)
                                result = (Operand)scExpr.Pop();
                        }
                        scExpr.Push(result);
                    }
                }
            }
            // An empty stack makes Stack.Peek throw InvalidOperationException here; a null on top
            // gives a null result.
            if (scExpr.Peek() == null)
                return null;

            Type type = scExpr.Peek().GetType();
            if ((type == typeof(string)) || (type == typeof(bool)) ||
                (type == typeof(double)) || (type == typeof(int)) || (type == typeof(short)))
                return scExpr.Pop();
            // An operator left on top happens in tag mode, where items are pushed raw; EvalStack
            // re-runs the remaining stack in normal mode, so e.g. a tag result followed by "+ 1"
            // is added after the tag has run.
            if (type.IsSubclassOf(typeof(Operator))) 
                return EvalStack(scExpr);
            else
                return ((Operand)scExpr.Pop()).Value; 
        }

        /// <summary>
        /// Resolves a variable by name prefix: "par." (any case) reads a template parameter, "cfg."
        /// (any case) a configuration value, and "var." (exact case) a variable. A bare name with
        /// cascading on (the default) tries the template parameter, then the variable, then the
        /// configuration, and the first non-empty value wins; with cascading off only the variable
        /// is read.
        /// </summary>
        private object evaluateVariableOperand(VariableOperand variableOperand)
        {
            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            object retVal;
            string varName = variableOperand.Name;

            if (varName.ToLower().StartsWith("par."))
            {
                string parName = varName.Substring(4);
                retVal = getTemplateParameter(parName);
            }
            else if (varName.ToLower().StartsWith("cfg."))
            {
                string configName = varName.Substring(4);
                retVal = getConfigValue(configName);
            }
            else
            {
                // Unlike the two checks above, this prefix test is case-sensitive, so "VAR.x"
                // falls through to the bare-name lookup.
                if (varName.StartsWith("var."))
                {
                    varName = varName.Substring(4);
                    retVal = getVarValue(varName);
                }
                else
                {
                    // An empty string counts as missing, so cascading moves on past empty values
                    // as well as nulls.
                    bool cascading = VariableOperandCascading;
                    if (cascading)
                    {
                        retVal = getTemplateParameter(varName); 
                        if (retVal != null && retVal.ToString() != string.Empty) return retVal;
                    }
        
                    retVal = getVarValue(varName);
        
                    if (cascading && (retVal == null || retVal.ToString() == string.Empty))
                    { 
                        retVal = getConfigValue(varName);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// The three lookups call shopManager.ProcessTag directly with a fixed tag name and a
        /// single parameter, bypassing this class's ProcessTag, so there is no collection lookup,
        /// no JSONResult switch and no null-to-empty conversion.
        /// </summary>
        private object getTemplateParameter(string parName)
        {
            object val;
            InShopModuleParametersTable parTable = new InShopModuleParametersTable();
            parTable.Add("Parameter", parName);
            val = shopManager.ProcessTag("GetTemplateParameter", parTable);
            return val;
        }

        private object getVarValue(string varName)
        {
            object val;
            InShopModuleParametersTable parTable = new InShopModuleParametersTable();
            parTable.Add("Name", varName);
            val = shopManager.ProcessTag("GetVarValue", parTable);
            return val;
        }

        private object getConfigValue(string config)
        {
            object val;
            InShopModuleParametersTable parTable = new InShopModuleParametersTable();
            parTable.Add("config", config);
            val = shopManager.ProcessTag("Config", parTable);
            return val;
        }

        /// <summary>
        /// The shop manager wins over the infrastructure's one; with neither, values are parsed as
        /// control expressions.
        /// </summary>
        private ParseType getTagParameterParsingType(string tagName, string paramName)
        {
            if (shopManager != null)
                return shopManager.GetTagParameterParsingType(tagName, paramName);
            if (infrastructure != null && infrastructure.BaseShopManager != null)
                return infrastructure.BaseShopManager.GetTagParameterParsingType(tagName, paramName);
            return ParseType.Ctrl;
        }
        
        /// <summary>
        /// A float needs a "." or "," somewhere, a digit first (after an optional sign) and a full
        /// ISFLOAT match, which allows one separator: "12,5" and "5." match, "1.2.3" and ".5" do
        /// not.
        /// </summary>
        internal static bool isFloat(string token, Quaretix.InShop.Modules.IBaseShopManager shopManager)
        {
            if (string.IsNullOrEmpty(token)) return false;

            //obsahuje cislo znak carky, nebo tecky?
            int dotIndex = token.IndexOfAny(new char[]{'.', ','});
            // Integers without a separator are rejected here; isDigit is the test that accepts
            // them.
            if (dotIndex == -1)
                return false;

            char firstChar = token[0];
            if ((firstChar == '+' || firstChar == '-') && token.Length > 1)
            {
                firstChar = token[1];
            }
            
            //prvni znak je cislo?
            if (!char.IsDigit(firstChar))
                return false;
           
            // The cheap checks above run first so the regex only sees likely candidates.
            Regex isFloatRegex = getIsFloatRegEx(shopManager);

            //kontrola regularnim vyrazem
            return isFloatRegex.IsMatch(token);
        }

        /// <summary>
        /// Linear search in the ASCII digit table.
        /// </summary>
        private static bool isCharDigit(char c)
        {
            return (Array.IndexOf(digits, c) != -1);
        }

        /// <summary>
        /// An optional sign, then an ASCII digit; one or two digits are decided without the regex,
        /// longer tokens need the ISDIGIT pattern, which allows one "." or ",". Examples: "7" and
        /// "-7" match, "1a", "+" and "-" do not, "12.5" matches through the regex.
        /// </summary>
        internal static bool isDigit(string token, Quaretix.InShop.Modules.IBaseShopManager shopManager)
        {
            if (string.IsNullOrEmpty(token)) return false;

            char firstChar = token[0];
            int offset = 1;
            if (token.Length > 1 && (firstChar == '+' || firstChar == '-'))
            {
                firstChar = token[1];
                offset = 2;
            }

            //prvni znak je cislo?
            if (!isCharDigit(firstChar))
                return false;

            // offset is the index after the first digit, so a token of exactly that length is a
            // single digit with an optional sign.
            if (token.Length == offset)
                return true;

            if (token.Length == offset + 1)
            {
                return isCharDigit(token[offset]);
            }
                        
            // Three or more characters after the sign are checked against the full pattern.
            Regex isDigitRegex = getIsDigitRegEx(shopManager);

            //kontrola regularnim vyrazem
            return isDigitRegex.IsMatch(token);

        }

        /// <summary>
        /// The first call takes the regex from GetRegEx and stores it in the static field; later
        /// calls return the field without locking.
        /// </summary>
        private static Regex getIsFloatRegEx(Quaretix.InShop.Modules.IBaseShopManager shopManager)
        {
            if (_isFloatRegex != null) return _isFloatRegex;
            Regex rx = GetRegEx("ISFLOAT", shopManager);
            lock (_locker)
            { 
               _isFloatRegex = rx; 
            }
            return rx;
        }

        private static Regex getIsDigitRegEx(Quaretix.InShop.Modules.IBaseShopManager shopManager)
        {
            if (_isDigitRegex != null) return _isDigitRegex;
            Regex rx = GetRegEx("ISDIGIT", shopManager);
            lock (_locker)
            { 
               _isDigitRegex = rx; 
            }
            return rx;
        }

        /// <summary>
        /// Builds a string from the list for the exception text only, skipping nulls and items
        /// whose Value is null.
        /// </summary>
        private static StringBuilder getExpressionAsString(ArrayList arrExpr)
        {
            StringBuilder infixExpr = new StringBuilder();

            foreach (object item in arrExpr)
            {
                if (item != null)
                {
                    if (item is Operand)
                    {
                        if (((Operand)item).Value != null)
                            infixExpr.Append(((Operand)item).StringValue);
                    }
                    else if (item is Operator)
                    {
                        if (((Operator)item).Value != null)
                            infixExpr.Append(((Operator)item).StringValue);
                    }
                    else
                    {
                        if (item != null)
                            infixExpr.Append(item.ToString());
                    }
                }
            }
            return infixExpr;
        }

        /// <summary>
        /// Pops every item (so the list comes out top first), wraps plain values as operands, and
        /// reverses the result back into push order before evaluating it in normal mode with
        /// IsShopTag cleared.
        /// </summary>
        private object EvalStack(System.Collections.Stack stack)
        {
            IsShopTag = false;
            ArrayList RPNexpr = new ArrayList();
            object o = null;

            while (stack.Count != 0)
            {
                o = stack.Pop();
                if (o != null)
                {
                    Type type = o.GetType();
                    if (!type.IsSubclassOf(typeof(Operator)) && !type.IsSubclassOf(typeof(Operand)))
                    {
                        o = OperandProvider.CreateOperand(o, shopManager, Context);
                    }
                    RPNexpr.Add(o);
                }
            }
            return EvaluateFromRPN(ReverseArrayList(RPNexpr));
        }

        /// <summary>
        /// Runs a tag through the shop manager, using the collection-qualified call when the tag
        /// belongs to a collection, and turns a null result into an empty string.
        /// </summary>
        private object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object val = null;
            String tagCollectionName = (string)shopManager.GetCollectionIdentity(tagName);
            bool oldTemp = shopManager.JSONResult;
            // JSONResult is forced off for the tag call and restored in finally, so a failing tag
            // does not leave it changed.
            shopManager.JSONResult = false;
            try
            {
                if (tagCollectionName == string.Empty)
                    val = shopManager.ProcessTag(tagName, parameters);
                else
                    val = shopManager.ProcessTag(tagCollectionName, tagName, parameters);
            }
            finally
            {
                shopManager.JSONResult = oldTemp;
            }
            if (val == null) val = string.Empty;
            return val;
        }

        /// <summary>
        /// Concatenates the items' ToString values without separators.
        /// </summary>
        private string ConvertToString(ArrayList arrExpr)
        {
            string temp = ""; ;
            foreach (object obj in arrExpr)
            {
                temp += obj.ToString();
            }
            return temp;
        }

        /// <summary>
        /// True when the text before index has as many "(" as ")", e.g. index 3 in "(a)b" gives
        /// true and index 2 in "a(b" gives false.
        /// </summary>
        private bool IsNotInsidePar(int index, string exp)
        {
            string sub = exp.Substring(0, index);
            return (Count(sub, '(') == Count(sub, ')')) ? true : false;
        }

        private int Count(string str, char chr)
        {
            int iCount = 0;
            string intStr = str;
            for (int i = 0; i < intStr.Length; i++)
            {
                char ch = intStr[i];
                if (ch == chr)
                    iCount += 1;
            }
            return iCount;
        }

        /// <summary>
        /// Rebuilds tag source as "shop:Name(key=value, ...)", in the order the table enumerates;
        /// with no parameters the parentheses are omitted.
        /// </summary>
        private string CreateShopTag(string tagName, InShopModuleParametersTable parameters)
        {
            StringBuilder tag = new StringBuilder();

            tag.Append("shop:" + tagName);

            if (parameters.Count > 0)
            {
                tag.Append("(");
                foreach (System.Collections.DictionaryEntry par in parameters)
                {
                    string parName = par.Key.ToString();
                    string parVal = par.Value.ToString();
                    // Only the parameter named "expression" (any case) gets single quotes added
                    // here, when it holds operator characters and is not already quoted.
                    if (parName.ToLower() == "expression" && !parVal.StartsWith("'"))
                    {
                        if (parVal.IndexOfAny(_operatorChars) != -1) parVal = "'" + parVal + "'";
                    }
                    tag.Append(parName + "=" + parVal);
                    tag.Append(", ");
                }
                // Removes the ", " written after the last parameter.
                tag.Remove(tag.Length - 2, 2);
                tag.Append(")");
            }
            return tag.ToString();
        }

        /// <summary>
        /// The key prefix comes from the type name, so these entries do not mix with other types in
        /// the shop manager cache; entries expire after twenty minutes.
        /// </summary>
        private void SavePETDataToCache(int HashCode, object Data)
        {
            string key = typeof(InShopPETProcessTagItem).ToString().ToUpper();
            key = string.Format("$$__{0}_&_", key);
            shopManager.CacheManager.Add(key, HashCode.ToString(), Data, 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
        }

        private Quaretix.InShop.Modules.InShopPETProcessTagItem LoadPETDataFromCache(int HashCode)
        {
            string key = typeof(InShopPETProcessTagItem).ToString().ToUpper();
            key = string.Format("$$__{0}_&_", key);
            Object val = shopManager.CacheManager.Get(key, HashCode.ToString(), 0, 0, 0, 0, 0);
            if (val != null && val is InShopPETProcessTagItem)
                return (InShopPETProcessTagItem)val;
            else
                return null;
        }

        /// <summary>
        /// All ArrayList caches of this class share one key prefix and differ only in the hash
        /// string, which is why the search paths prefix theirs with "osp#" and "splt#".
        /// </summary>
        private void SaveArrayListToCache(String HashCode, object Data)
        {
            string key = typeof(ArrayList).ToString().ToUpper();
            key = string.Format("$$__{0}_&_", key);
            shopManager.CacheManager.Add(key, HashCode, Data, 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Returns null on a miss or when the stored item is not an ArrayList, so callers rebuild
        /// the list.
        /// </summary>
        private ArrayList LoadArrayListFromCache(string HashCode)
        {
            string key = typeof(ArrayList).ToString().ToUpper();
            key = string.Format("$$__{0}_&_", key);
            Object val = shopManager.CacheManager.Get(key, HashCode, 0, 0, 0, 0, 0);
            if (val != null && val is ArrayList)
                return (ArrayList)val;
            else
                return null;
        }

        /// <summary>
        /// Returns a compiled regex by name: the OPERATORS regex from its static field, others from
        /// the process dictionary, then from the shop manager cache keyed by the hash of the
        /// uppercased name, else built from the switch and stored in both caches.
        /// </summary>
        public static Regex GetRegEx(string regExName, Quaretix.InShop.Modules.IBaseShopManager shopManager)
        {
            Regex rx;
            // The OPERATORS regex is returned before any lock or cache access once built.
            if (regExName == "OPERATORS" && _operatorsRegex != null)
                return _operatorsRegex;

            // Only the dictionary access is locked; two threads may still build the same regex,
            // and the first one added is kept.
            lock (_locker)
            {
                if (_regExCache.TryGetValue(regExName, out rx))
                    return rx;
            }
            
            // The shop manager cache key uses the uppercased name, so the switch and that cache
            // ignore case while the dictionary does not.
            int hashCode = regExName.ToUpper().GetHashCode();

            if (shopManager != null)
              rx = (Regex)shopManager.LoadDataFromCache(typeof(Regex), hashCode);

            bool operators = false;
            if (rx == null)
            {
                string strRegEx;
                // Names must match these spellings exactly after uppercasing, including
                // "ISSTTRING".
                switch (regExName.ToUpper())
                {
                    case "ISDIGIT":
                        strRegEx = @"^[+-]{0,1}\d+[.,]{0,1}\d*$";
                        break;
                    case "ISSTTRING":
                        strRegEx = @"^\w*[\s*|\w*|.|,|:|;|?|!|""|'|\-|_]*$";
                        break;
                    case "ISEMAIL":
                        strRegEx = @"([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})";
                        break;
                    case "ISWEBADDRESS":
                        strRegEx = @"(?<Protocol>\w+):\/\/(?<Domain>[\w.]+\/?)\S*";
                        break;
                    case "TOKENIZE":
                        // Captures one of + - * / % ( ) : , " ' \, one or two of = < > !, or && or
                        // ||, so the tokenizer separates operators from operands.
                        strRegEx = @"([+\-*\/%():,""'\\]{1}|[=<>!]{1,2}|[&|]{2})";
                        break;
                    case "OPERATORS":
                        if (_operatorsRegex != null) return _operatorsRegex;
                        operators = true;
                        strRegEx = OPERATORS_PATTERN;
                        break;
                    case "ISSHOPTAG":
                        strRegEx = @"^\(*shop:.*";
                        break;
                    case "ISFLOAT":
                        strRegEx = @"^[+-]{0,1}\d+[.,]{1}\d*$";
                        break;
                    // An unknown name gives an empty pattern, which matches at position zero of
                    // any input.
                    default:
                        strRegEx = string.Empty;
                        break;
                }
                rx = new Regex(strRegEx, RegexOptions.Compiled);
                // The OPERATORS regex goes only to its static field and skips both caches.
                if (operators)
                {
                    _operatorsRegex = rx;
                    return rx;
                } 

                // Other regexes are kept in the shop manager cache for one day.
                if (shopManager != null) shopManager.SaveDataToCache(hashCode, rx, 0, 0, TimeSpan.FromDays(1));
            }
            lock (_locker)
            {
                if (!_regExCache.ContainsKey(regExName)) _regExCache.Add(regExName, rx);
            }

            return rx;
        }

        /// <summary>
        /// Hand-written tag splitter that returns text and tag pieces in order. A tag starts at
        /// "shop:" (any case) and ends at the ")" closing its bracket group (included), at a space
        /// at depth 0 (included) unless followed by "(" when spaceBeforeBracketEnabled, or at other
        /// punctuation, symbol or whitespace at depth 0 (excluded). Example: "a shop:X(b) c" gives
        /// "a ", "shop:X(b)", " c".
        /// </summary>
        private string[] splitByShopTag(string expression, bool includeEmpty, bool spaceBeforeBracketEnabled)
        {
            List<string> lst = new List<string>();

            int last = -1;
            int shopStart = 0;

            string lwrExpression = expression.ToLower();
            int next = getNextShopPos(lwrExpression, 0, true);
            // While precompiling, a first tag written as "<shop:" switches the whole text to the
            // closed-tag splitter.
            if (next > 0 && shopManager.Precompilling)
            {
                char precedingChar = expression[next -1];
                if (precedingChar == '<')
                {
                    return splitByClosedShopTag(expression, true);
                }
            }
            while (true)
            {
                string item = string.Empty;
                // Text between the previous tag and the next one becomes its own piece; an empty
                // one is kept only with includeEmpty, and a tag at position 0 gives no leading
                // piece.
                if (next > last + 1)
                {
                    item = expression.Substring(last + 1, next - last - 1);
                    last = next -1;
                    if (includeEmpty || !string.IsNullOrEmpty(item))
                        lst.Add(item);
                }
                if (next == -1)
                {
                    break;
                }
                if (next <= last)
                { 
                  break;
                }

                // A tag never closed before the end leaves nextIsSolved false, ending the loop;
                // the rest of the text, tag included, becomes the last piece.
                bool nextIsSolved = false;
                //nelze pouzit regularni vyrazy, protoze jsou chybne v pripadech parametru identifikovanych primo na strance shopTagem....
                for (int i = next + 5; i < expression.Length; i++)
                {
                    char ch = expression[i];
                    // Letters are skipped, and so are digits, which match none of the branches
                    // below.
                    if (char.IsLetter(ch))
                        continue;
                    // Only a ")" that brings the depth back to zero ends the tag; a ")" at depth
                    // zero is ignored.
                    if (ch == ')')
                    {
                        if (shopStart > 0)
                        {
                            shopStart--;
                            if (shopStart == 0)
                            {
                                //konec shop tagu
                                item = expression.Substring(next, i - next + 1);
                                lst.Add(item);
                                last = i;
                                next = getNextShopPos(lwrExpression, last + 1, true);
                                nextIsSolved = true;
                                break;
                            }
                        }
                    }
                    else if (ch == '(')
                    {
                        shopStart++;
                    }
                    else if (shopStart == 0 && ch == ' ' && i < expression.Length -1)
                    {
                        //konec shoptagu - kontrola, zda nenasleduje specialni skladba parametru
                       char nextChar =  expression[i + 1];
                       // With spaceBeforeBracketEnabled, "shop:X (a)" keeps going so the bracket
                       // group still belongs to the tag; a space as the last character of the text
                       // falls to the next branch instead.
                       if (!spaceBeforeBracketEnabled || nextChar != '(')
                       { 
                            item = expression.Substring(next, i - next + 1);
                            lst.Add(item);
                            last = i;
                            next = getNextShopPos(lwrExpression, last + 1, true);
                            nextIsSolved = true;
                            break;
                       }
                    }
                    else if (shopStart == 0 && (char.IsPunctuation(ch) || char.IsSeparator(ch) || char.IsSymbol(ch) || char.IsWhiteSpace(ch)))
                    {
                        // The ending character is not part of the tag, e.g. "shop:X." gives
                        // "shop:X" and ".".
                        item = expression.Substring(next, i - next);
                        lst.Add(item);
                        last = i - 1;
                        next = getNextShopPos(lwrExpression, last + 1, true);
                        nextIsSolved = true;
                        break;
                    } 
                }
                // No end found means no further tags are searched.
                if (!nextIsSolved)
                {
                    next = -1;
                }

            }
            // Trailing text after the last tag is added; when the text ends exactly at a tag,
            // includeEmpty adds an empty piece, which ParseRegText uses to detect a single tag.
            if (last < expression.Length - 1)
            {
                string item = expression.Substring(last + 1, expression.Length - last - 1);
                lst.Add(item);
            }
            else
            {
                if (includeEmpty) lst.Add(string.Empty);
            }

            
            return lst.ToArray();
        }

        /// <summary>
        /// rozdeluje vyraz do poli retezcu na zaklade ukoncovacich tagu: &lt;shop:XYZ&gt;
        /// </summary>
        private static string[] splitByClosedShopTag(string expression, bool includeEmpty)
        {
            List<string> lst = new List<string>();

            int last = -1;
            bool inSingleQuote = false;
            bool inDoubleQuote = false;
 
            string lwrExpression = expression.ToLower();
            // Tags are found by "<shop:" and end at the first ">" outside single or double quotes,
            // included in the piece. Example: "x<shop:A v='a>b'/>y" gives "x", "<shop:A
            // v='a>b'/>", "y".
            int next = getNextClosedShopPos(lwrExpression, 0);
            while (true)
            {
                string item = string.Empty;
                if (next > last + 1)
                {
                    item = expression.Substring(last + 1, next - last - 1);
                    last = next - 1;
                    if (includeEmpty || !string.IsNullOrEmpty(item))
                        lst.Add(item);
                }
                if (next == -1)
                {
                    break;
                }
                if (next <= last)
                {
                    break;
                }

                bool nextIsSolved = false;
                int tagEnd = -1;
                int searchPosition = next + 5; 
                while (true)   
                {
                   // Jumps from one quote or ">" to the next; each quote flips its quote state, so
                   // a ">" inside a quoted attribute value does not end the tag.
                   int stopSymbolPosition = expression.IndexOfAny(new char[] { '\'', '\"', '>' }, searchPosition + 1);
                   bool stopSymbolPositionFound = (stopSymbolPosition > next);
                   if (stopSymbolPositionFound)
                   {
                       switch (expression[stopSymbolPosition])
                       {
                           case '\'':
                               inSingleQuote = !inSingleQuote;
                               break;
                           case '\"':
                               inDoubleQuote = !inDoubleQuote;
                               break;
                           case '>':
                               // The first ">" reached outside both kinds of quotes closes the
                               // tag.
                               if (!inSingleQuote && !inDoubleQuote)
                               {
                                   nextIsSolved = true;
                                   tagEnd = stopSymbolPosition;
                               } 
                               else
                               {
                                   //tag contains inner > sign and must be ignored
                               }
                               break;
                       }
                       if (nextIsSolved)
                       {
                           break;
                       }
                       searchPosition = stopSymbolPosition;
                       continue;
                   }
                   //stop symbol not found - parse error
                   break;
               }
                    
               // Without a closing ">", scanning stops and the unclosed tag and everything after
               // it become one trailing text piece.
               if (tagEnd > 0)
               {
                   //konec shop tagu
                   item = expression.Substring(next, tagEnd - next + 1);
                   if (!string.IsNullOrEmpty(item)|| includeEmpty)
                    lst.Add(item);
                   last = tagEnd;
                   next = getNextClosedShopPos(lwrExpression, last);
               }
               else
               { 
                  break;
               }
            }
            if (last < expression.Length - 1)
            {
                string item = expression.Substring(last + 1, expression.Length - last - 1);
                lst.Add(item);
            }
            else
            {
                if (includeEmpty) lst.Add(string.Empty);
            }


            return lst.ToArray();
        }

        /// <summary>
        /// Finds the next "shop:" from startIndex. With inBracketsEnabled it is a plain search;
        /// otherwise a "(" before the match makes it jump past the matching ")" and search again,
        /// so "(shop:A) shop:B" gives the position of the second tag, and an unclosed bracket gives
        /// -1.
        /// </summary>
        private static int getNextShopPos(string line, int startIndex, bool inBracketsEnabled)
        {
            int next = -1;
            int pos = startIndex;
            while (true)
            {
                next = line.IndexOf("shop:", pos);
                if (next == -1) return next;
                // Every call in this class passes true, so it acts as a plain IndexOf on the
                // lowercased text.
                if (inBracketsEnabled) return next;
                // The first "(" at or after pos is taken; if it comes after the match, the match
                // is returned as found.
                int skip = line.IndexOf('(', pos);
                if (skip >= 0 && skip < next)
                {
                    int openedBrackets = 1;
                    bool endFound = false;
                    for (int i = skip + 1; i < line.Length; i++)
                    {
                        char ch = line[i];
                        if (ch == ')')
                        {
                            openedBrackets--;
                            if (openedBrackets == 0)
                            {
                                pos = i + 1;
                                endFound = true;
                                break;
                            }
                        }
                        else if (ch == '(')
                        {
                            openedBrackets++;
                        }
                    }
                    if (!endFound)
                    {
                        next = -1;
                        break;
                    }
                }
                else break;
            }
            return next;
        }

        /// <summary>
        /// vraci pozici dalsiho ukoncovaciho shop tagu &lt;shop:XYZ&gt;
        /// </summary>
        private static int getNextClosedShopPos(string line, int startIndex)
        {
            // A plain search for "<shop:"; callers pass the lowercased text so the match ignores
            // case.
            int next = -1;
            int pos = startIndex;
            next = line.IndexOf("<shop:", pos);
            if (next == -1) return next;
            return next; 
        }

        /// <summary>
        /// Read once per instance from "Parser.QuotingEnabled", defaulting to true; it controls
        /// quoted string tokens in ParseToRPN and parameter re-parsing and quoting in
        /// EvaluateFromRPN.
        /// </summary>
        public bool QuotingEnabled
        {
            get
            {
                if (_quotingEnabled.HasValue) return _quotingEnabled.Value;
                _quotingEnabled = getWebConfigAsBool("Parser.QuotingEnabled", true);
                return _quotingEnabled.Value;
            }
        }

        /// <summary>
        /// Accepts "1" or "true" and "0" or "false" (any case); anything else, or a missing
        /// setting, gives defValue.
        /// </summary>
        private static bool getWebConfigAsBool(string name, bool defValue)
        {
            object value = WebConfigurationManager.AppSettings[name];
            if (value != null)
            {
                if (value is string)
                {
                    string svalue = value.ToString();
                    if (svalue == "1" || svalue.ToLower() == "true") return true;
                    if (svalue == "0" || svalue.ToLower() == "false") return false;
                }
            }
            return defValue;
        }

        /// <summary>
        /// Read once per instance from "Parser.VariableOperandCascading", defaulting to true; it
        /// decides whether bare variable names fall back across template parameters, variables and
        /// configuration.
        /// </summary>
        public bool VariableOperandCascading
        {
            get
            {
                if (_variableCascading.HasValue) return _variableCascading.Value;
                _variableCascading = getWebConfigAsBool("Parser.VariableOperandCascading", true);
                return _variableCascading.Value;
            }
        }

    }
}
