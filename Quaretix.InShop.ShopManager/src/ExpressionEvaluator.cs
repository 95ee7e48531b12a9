/*
 * Evaluates expressions by splitting text into string tokens, sorting tokens into operators and
 * operands, and applying operators to typed operand objects. Tokenizer does the splitting once,
 * keeps the delimiters as tokens, and TokenEnumerator walks the resulting list one fresh Token at
 * a time. OperatorProvider recognizes operator text, ranks priority by position in one static list
 * and builds the matching Operator subclass; creating a "shop" operator also flags the Parser
 * passed in. BINDOperatorProvider ranks word operators the same way. BinaryOperator.Eval picks a
 * branch by the exact runtime type of the left operand, converts the right operand to match and
 * calls that operand's method, so numbers are computed as doubles in DigitOperand and comparisons
 * yield BoolOperand values.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// Immutable wrapper around one token string; Tokenizer and TokenEnumerator build a new Token
	/// on every access instead of storing Token objects.
	/// </summary>
	public class Token
	{
		private string _tokenValue;

		public Token(string strValue)
		{
			_tokenValue = strValue;
		}

		public string Value
		{
			get { return _tokenValue; }
		}

	}

	/// <summary>
	/// Splits the expression once, in the constructor, into an ArrayList of strings; GetToken,
	/// TokensCount and enumeration only read that list afterwards.
	/// </summary>
	public class Tokenizer : IEnumerable
	{
		private string _expression;
		private ArrayList _tokensArray;

		public Tokenizer(string strExpression, Regex regex)
		{
			_expression = strExpression;
			// Leading whitespace is removed and the case folded only for the URL test; the token
			// that gets stored is the untouched original expression.
			string exp = _expression.TrimStart(null).ToLower();
			if (exp.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || exp.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || exp.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
			{
				_tokensArray = new ArrayList();
				_tokensArray.Add(_expression);
			}
			else
			{
                // With a regex the pieces come from Regex.Split, which drops the matched
                // separators unless the pattern captures them; without one the default delimiter
                // list is used and delimiters are kept as tokens.
                _tokensArray = regex != null ? this.TokenizeByRegex(_expression, regex) : this.TokenizeByStringSplit(_expression);
			}
		}

		/// <summary>
		/// Same URL test as the regex overload but on text trimmed at both ends; for a null
		/// expression the test string stays empty, so the URL branch is not taken.
		/// </summary>
		public Tokenizer(string strExpression)
		{
			_expression = strExpression;
			string exp = String.Empty;
			if (_expression != null)
				exp = _expression.Trim().ToLower();
			if (exp.StartsWith("http://") || exp.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || exp.StartsWith("www."))
			{
				_tokensArray = new ArrayList();
				_tokensArray.Add(_expression);
			}
			else
                _tokensArray = this.TokenizeByStringSplit(_expression);
		}

		/// <summary>
		/// Uses only the caller's delimiters, applied in the order given, with no URL test.
		/// </summary>
		public Tokenizer(string strExpression, string[] delimiters)
		{
			_expression = strExpression;
            _tokensArray = this.TokenizeByStringSplit(_expression, delimiters);
		}

		/// <summary>
		/// An index outside the list returns null instead of throwing; a valid index wraps the
		/// stored string in a new Token.
		/// </summary>
		public Token GetToken(int index)
		{
			if (index >= _tokensArray.Count || index < 0)
				return null;

			return new Token((string)_tokensArray[index]);
		}

		public IEnumerator GetEnumerator()
		{
			// The enumerator reads this same ArrayList instance, not a copy.
			return new TokenEnumerator(_tokensArray);
		}

		private ArrayList TokenizeByRegex(string _expression, Regex regex)
		{
			string[] strarray = regex.Split(_expression);
			return new ArrayList(strarray);	
		}

		private ArrayList TokenizeByStringSplit(string strSplit)
		{
			// Delimiters are applied in this order, one pass each; besides operator symbols the
			// list holds space, ':' and '_', so "a_b" gives "a", "_", "b".
			string[] delimiters = new string[] { " ", ":", "(", ")", ",", "+", "-", "*", "/", "%", "<>", "<=", ">=", "=", "<", ">", "!", "&&", "||", "&", "_" };
            return this.TokenizeByStringSplit(strSplit, delimiters);
		}

		/// <summary>
		/// Each delimiter is applied in turn to every piece left by the earlier passes, and the
		/// delimiter itself is put back between the split parts, so delimiters survive as tokens.
		/// Empty strings appear where a delimiter starts or ends a piece: "(a)" becomes "", "(",
		/// "a", ")", "". A piece without the delimiter is copied unchanged.
		/// </summary>
		private ArrayList TokenizeByStringSplit(string strSplit, string[] arrDelimiters)
		{
			// Tokenize
			ArrayList arrInt1 = new ArrayList();
			arrInt1.Add(strSplit);
			string[] strarray = new string[1];
			// A pass collects its output in a second list because arrInt1 is being enumerated, and
			// an ArrayList enumerator throws if its list changes during the foreach.
			ArrayList arrInt2 = new ArrayList();

			foreach (string delimiter in arrDelimiters)
			{
				strarray[0] = delimiter;
				arrInt2.Clear();
				foreach (string tToken in arrInt1)
				{
					Object[] osplitParts;
					string[] sTemp = tToken.Split(strarray, StringSplitOptions.None);
					osplitParts = sTemp;
					if (osplitParts.Length > 1)
					{
						for (int t = 0; t < osplitParts.Length; t++)
						{
							arrInt2.Add(osplitParts[t]);
							// The delimiter goes between parts only, not after the last one, so
							// "a+b+c" gives a, +, b, +, c.
							if (t < osplitParts.Length - 1)
								arrInt2.Add(delimiter.ToString());
						}
					}
					else
					{
						arrInt2.Add(tToken);
					}
				}
				// arrInt1 is refilled from arrInt2 so the next delimiter works on this pass's
				// pieces; arrInt2 is cleared at the start of every pass and reused.
				arrInt1.Clear();
				arrInt1.AddRange(arrInt2);
			}

			return arrInt1;
		}

		public int TokensCount
		{
			get { return _tokensArray.Count; }
		}
	}

	/// <summary>
	/// Forward-only enumerator over the Tokenizer's string list that wraps each element in a new
	/// Token as it advances.
	/// </summary>
	public class TokenEnumerator : IEnumerator
	{
		private Token _token;
		private int _index;
		private ArrayList _tokensArray;

		public TokenEnumerator(ArrayList tokensArray)
		{
			_tokensArray = tokensArray;
			Reset();
		}

		#region IEnumerator Members

		/// <summary>
		/// Returns the Token built by the last successful MoveNext: null before the first call, and
		/// still the last token after the end is reached or after Reset.
		/// </summary>
		public object Current
		{
			get { return _token; }
		}

		/// <summary>
		/// Returns false once _index reaches the count, so an empty list yields nothing; the index
		/// advances only after the token is built.
		/// </summary>
		public bool MoveNext()
		{
			if (_index >= _tokensArray.Count)
				return false;

			_token = new Token((string)_tokensArray[_index]);
			_index++;

			return true;
		}

		/// <summary>
		/// Only rewinds the index; the next MoveNext starts again at the first element.
		/// </summary>
		public void Reset()
		{
			_index = 0;
		}
		#endregion
	}

	/// <summary>
	/// Base for operators, holding the operator text or any other object in _operatorValue. All
	/// three Eval overloads return null here; MonadicOperator overrides the one-operand form,
	/// BinaryOperator the two-operand form and ShopOperator the form with none.
	/// </summary>
	public class Operator
	{
		protected object _operatorValue;

		public Operator(object strOperator)
		{
			_operatorValue = strOperator;
		}

		public object Value
		{
			get { return _operatorValue; }
			set { _operatorValue = value; }
		}

		public override string ToString()
		{
			return _operatorValue.ToString();
		}

		public virtual object Eval()
		{
			return null;
		}

		public virtual object Eval(object operand)
		{
			return null;
		}

		public virtual object Eval(object op1, object op2)
		{
			return null;
		}

		/// <summary>
		/// Unlike ToString, this returns null when no value is set; a string value is returned as
		/// it is and any other value through ToString.
		/// </summary>
		public string StringValue
		{
			get
			{
				if (_operatorValue != null)
				{
					if (_operatorValue is string)
						return (string)_operatorValue;
					else
						return _operatorValue.ToString();
				}
				else
					return null;
			}

		}

	}

	/// <summary>
	/// Unary operator: "_" negates a number, "#" puts a leading plus sign on it and "!" inverts a
	/// boolean.
	/// </summary>
	public class MonadicOperator : Operator
	{
		public MonadicOperator(object strOperator) : base(strOperator)
		{
		}

		public override string ToString()
		{
			return this.Value.ToString();
		}


		/// <summary>
		/// Dispatch compares the exact runtime type, so a subclass of DigitOperand or BoolOperand
		/// does not match and gets null; any operator and type pair not listed below also gives
		/// null.
		/// </summary>
		public override object Eval(object operand)
		{
            if (operand.GetType() == typeof(DigitOperand))
            {
                switch (_operatorValue.ToString())
                {
                    case "_":
                        DigitOperand d = (DigitOperand)operand;
                        // Negation goes through DoubleValue and back to text: an operand "5"
                        // becomes a DigitOperand holding "-5".
                        return new DigitOperand((-(d.DoubleValue)).ToString());
                    case "#":
                        // Prefixes "+" to the operand's text, so "3" becomes "+3"; double.TryParse
                        // accepts the sign, so DoubleValue still reads 3.
                        return new DigitOperand("+" + ((DigitOperand)operand).Value.ToString());

                }
                return null;
            }
            else if (operand.GetType() == typeof(BoolOperand))
            {
                switch (_operatorValue.ToString())
                {
                    case "!":
                        {
                            BoolOperand b = (BoolOperand)operand;
                            // Returns the shared static BoolOperand instances rather than new
                            // objects.
                            if (b.BoolValue)
                                return BoolOperand.FalseOperand;
                            else
                                return BoolOperand.TrueOperand;
                        }
                    default:
                        return null;
                }
            }
            else
            {
                return null;
            }
		}
	}

	public class BinaryOperator : Operator
	{
		public BinaryOperator(object strOperator) : base(strOperator)
		{
		}

		public override string ToString()
		{
			return this.Value.ToString();
		}

		public override object Eval(object leftSide, object rightSide)
		{
            // Missing operands become empty StringOperands, so a null left side goes to the string
            // branch, or to the digit branch when the right side is a DigitOperand, through the
            // empty-string rule below.
            if (leftSide == null) leftSide= new StringOperand(string.Empty);
            if (rightSide== null) rightSide = new StringOperand(string.Empty);

			string op = StringValue;

            // Boolean short-circuit before any type dispatch: when either side is a BoolOperand, a
            // false side under "&&" gives False and a true side under "||" gives True, whatever
            // the other side holds. The left side is tested first. If neither side decides, e.g.
            // true && true, evaluation goes on to the typed branches.
            if ((op == "&&" || op == "||") && (leftSide is BoolOperand || rightSide is BoolOperand))
            {
                if (leftSide is BoolOperand)
                {
                    BoolOperand l = leftSide as BoolOperand;

                    if (op == "&&" && !l.BoolValue)
                    {
                        return BoolOperand.FalseOperand;
                    }
                    else if (op == "||" && l.BoolValue)
                    {
                        return BoolOperand.TrueOperand;
                    }
                }

                if (rightSide is BoolOperand)
                {
                    BoolOperand r = rightSide as BoolOperand;

                    if (op == "&&" && !r.BoolValue)
                    {
                        return BoolOperand.FalseOperand;
                    }
                    else if (op == "||" && r.BoolValue)
                    {
                        return BoolOperand.TrueOperand;
                    }
                }
            }

			// A NOOPOperand on the right turns the left side into a NOOPOperand with the same
			// value, so the NOOP branch handles the pair.
			if (rightSide.GetType() == typeof(NOOPOperand))
                leftSide = new NOOPOperand(((Operand)leftSide).Value);

            // An empty string next to a number is treated as Int32.MinValue: "" < 5 becomes
            // -2147483648 < 5, which is true, and "" + 5 gives -2147483643.
            if (leftSide.GetType() == typeof(StringOperand) && ((string)((StringOperand)leftSide).Value) == string.Empty && rightSide.GetType() == typeof(DigitOperand))
            {
                leftSide = new DigitOperand(Int32.MinValue);
            }

            if (leftSide.GetType() == typeof(DigitOperand))
			{
				if (rightSide == null)
					rightSide = new DigitOperand(Int32.MinValue);

                // A non-digit right side is rebuilt as a DigitOperand from its raw Value, so text
                // such as "abc" reads as 0 through DoubleValue in every operator except Minus.
                if (rightSide.GetType() != typeof(DigitOperand))
                {
                    rightSide = new DigitOperand(((Operand)rightSide).Value);
                }
                switch (op)
                {
                    case "+":
                        return ((DigitOperand)leftSide).Plus((DigitOperand)rightSide);

                    case "-":
                        return ((DigitOperand)leftSide).Minus((DigitOperand)rightSide);

                    case "*":
                        return ((DigitOperand)leftSide).Multiply((DigitOperand)rightSide);

                    case "/":
                        return ((DigitOperand)leftSide).Divide((DigitOperand)rightSide);
                        
                    case "%":
                        return ((DigitOperand)leftSide).Modulo((DigitOperand)rightSide);

                    case "=":
                        return ((DigitOperand)leftSide).EqualTo((DigitOperand)rightSide);

                    case "<>":
                    case "!=":
                        return ((DigitOperand)leftSide).NotEqualTo((DigitOperand)rightSide);

                    case "<":
                        return ((DigitOperand)leftSide).LessThan((DigitOperand)rightSide);

                    case "<=":
                        return ((DigitOperand)leftSide).LessThanOrEqualTo((DigitOperand)rightSide);

                    case ">":
                        return ((DigitOperand)leftSide).GreaterThan((DigitOperand)rightSide);

                    case ">=":
                        return ((DigitOperand)leftSide).GreaterThanOrEqualTo((DigitOperand)rightSide);

                    // An operator with no numeric meaning, e.g. "&&" between two numbers, gives
                    // null.
                    default:
                        return null;
                }
			}
			else if (leftSide.GetType() == typeof(StringOperand))
			{
                try
                {
                    if (rightSide == null)
                        rightSide = new StringOperand(String.Empty);

                    // Any other right side is rewrapped as a StringOperand from its raw Value.
                    if (rightSide.GetType() != typeof(StringOperand))
                        rightSide = new StringOperand(((Operand)rightSide).Value);

                    // The exact, case-sensitive text "EMPTY" on the right is replaced by an empty
                    // string, so comparing with EMPTY compares with "".
                    if (String.Compare(((Operand)rightSide).Value.ToString(), "EMPTY", false) == 0)
                        ((Operand)rightSide).Empty();

                    switch (op)
                    {
                        case "+":
                            return ((StringOperand)leftSide).Plus((StringOperand)rightSide);

                        case "-":
                            return ((StringOperand)leftSide).Minus((StringOperand)rightSide);

                        case "=":
                            return ((StringOperand)leftSide).EqualTo((StringOperand)rightSide);

                        case "<>":
                        case "!=":
                            return ((StringOperand)leftSide).NotEqualTo((StringOperand)rightSide);

                        case "<":
                            return ((StringOperand)leftSide).LessThan((StringOperand)rightSide);

                        case "<=":
                            return ((StringOperand)leftSide).LessThanOrEqualTo((StringOperand)rightSide);

                        case ">":
                            return ((StringOperand)leftSide).GreaterThan((StringOperand)rightSide);

                        case ">=":
                            return ((StringOperand)leftSide).GreaterThanOrEqualTo((StringOperand)rightSide);

                        // Strings have no "*", "/", "%", "&&" or "||" here; these give null.
                        default:
                            return null;
                    }
                }
                catch
                {
                    // If an operand method throws, the result is the plain text of left side,
                    // operator and right side joined, e.g. "a", "+", "b" gives "a+b".
                    return new StringOperand(leftSide.ToString() + _operatorValue.ToString() + rightSide.ToString());
                }
			}
			else if (leftSide.GetType() == typeof(BoolOperand) )
			{
				if (rightSide == null)
					rightSide = new BoolOperand(false);

				// A non-boolean right side is rebuilt as a BoolOperand from its raw Value.
				if (rightSide.GetType() != typeof(BoolOperand))
					rightSide = new BoolOperand(((Operand)rightSide).Value);

				switch(op)
				{
					
					case "&&":
						return ((BoolOperand)leftSide).AND((BoolOperand)rightSide);

					case "||":
						return ((BoolOperand)leftSide).OR((BoolOperand)rightSide);

					case "=":
						return ((BoolOperand)leftSide).EqualTo((BoolOperand)rightSide);

					case "!=":
					case "<>":
						return ((BoolOperand)leftSide).NotEqualTo((BoolOperand)rightSide);

					default:
						// Unlike the other branches, an unsupported operator between booleans
						// gives a false BoolOperand rather than null.
						return new BoolOperand(false);
				}
			}
            else if (leftSide.GetType() == typeof(NullOperand))
            {
                
                try
                {
                    // The right operand is not rewrapped here, so when its text is "EMPTY",
                    // Empty() changes the caller's own object; Empty leaves DigitOperand and
                    // BoolOperand values untouched.
                    if (String.Compare(((Operand)rightSide).Value.ToString(), "EMPTY", false) == 0)
                        ((Operand)rightSide).Empty();

                    // The right side is passed as a plain Operand of whatever type it has; any
                    // exception in this branch yields null.
                    switch (op)
                    {
                        case "+":
                            return ((NullOperand)leftSide).Plus((Operand)rightSide);

                        case "-":
                            return ((NullOperand)leftSide).Minus((Operand)rightSide);

                        case "*":
                            return ((NullOperand)leftSide).Multiply((Operand)rightSide);

                        case "/":
                            return ((NullOperand)leftSide).Divide((Operand)rightSide);

                        case "%":
                            return ((NullOperand)leftSide).Modulo((Operand)rightSide);

                        case "=":
                            return ((NullOperand)leftSide).EqualTo((Operand)rightSide);

                        case "<>":
                        case "!=":
                            return ((NullOperand)leftSide).NotEqualTo((Operand)rightSide);

                        case "<":
                            return ((NullOperand)leftSide).LessThan((Operand)rightSide);

                        case "<=":
                            return ((NullOperand)leftSide).LessThanOrEqualTo((Operand)rightSide);

                        case ">":
                            return ((NullOperand)leftSide).GreaterThan((Operand)rightSide);

                        case ">=":
                            return ((NullOperand)leftSide).GreaterThanOrEqualTo((Operand)rightSide);

                        default:
                            return null;
                    }
                        
                }
                catch
                {
                    return null;
                }
            }
            else if (leftSide.GetType() == typeof(NOOPOperand))
            {
                // NOOPOperand is the only left type that also receives "&&" and "||"; as with
                // NullOperand the right side is passed unconverted and any exception yields null.
                try
                {
                    if (String.Compare(((Operand)rightSide).Value.ToString(), "EMPTY", false) == 0)
                        ((Operand)rightSide).Empty();

                    switch (op)
                    {
                        case "+":
                            return ((NOOPOperand)leftSide).Plus((Operand)rightSide);

                        case "-":
                            return ((NOOPOperand)leftSide).Minus((Operand)rightSide);

                        case "*":
                            return ((NOOPOperand)leftSide).Multiply((Operand)rightSide);

                        case "/":
                            return ((NOOPOperand)leftSide).Divide((Operand)rightSide);

                        case "%":
                            return ((NOOPOperand)leftSide).Modulo((Operand)rightSide);

                        case "=":
                            return ((NOOPOperand)leftSide).EqualTo((Operand)rightSide);

                        case "<>":
                        case "!=":
                            return ((NOOPOperand)leftSide).NotEqualTo((Operand)rightSide);

                        case "<":
                            return ((NOOPOperand)leftSide).LessThan((Operand)rightSide);

                        case "<=":
                            return ((NOOPOperand)leftSide).LessThanOrEqualTo((Operand)rightSide);

                        case ">":
                            return ((NOOPOperand)leftSide).GreaterThan((Operand)rightSide);

                        case ">=":
                            return ((NOOPOperand)leftSide).GreaterThanOrEqualTo((Operand)rightSide);

                        case "&&":
                            return ((NOOPOperand)leftSide).AND((Operand)rightSide);

                        case "||":
                            return ((NOOPOperand)leftSide).OR((Operand)rightSide);

                        default:
                            return null;
                    }

                }
                catch
                {
                    return null;
                }
            }
            else
				throw new Exception("Unsupported operand type.");
		}
	}

    /// <summary>
    /// Operator for the "shop" keyword; its constructor sets IsShopTag on the given parser, so the
    /// flag is raised as soon as CreateOperator sees the keyword, before any evaluation. Its Eval
    /// returns null.
    /// </summary>
    public class ShopOperator : Operator
    {
        public ShopOperator(object strOperator, Parser Parser)
            : base(strOperator)
        {
            Parser.IsShopTag = true;
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }

        public override object Eval()
        {
            return null;
        }
    }

	/// <summary>
	/// Static helpers that recognize operator tokens, build Operator objects and rank operators by
	/// their position in _allOperatorsList.
	/// </summary>
	public class OperatorProvider
	{
		/// <summary>
		/// Position sets priority, a later index being higher: "||" is 0, "&amp;&amp;" 1, "=" 5,
		/// "+" 12, "-" 13, "*" 14, "(" 20 and "shop" 22. Every entry has its own rank, so "+" and
		/// "-" are not of equal priority.
		/// </summary>
		private static string[] _allOperatorsList = new string[] { "||", "&&", "|", "^", "&", 
																   "=", "<>", "!=", "<", "<=", ">", ">=", 
																   "+", "-", "*", "/", "%", 
																   "!", "_", 
																   ",", "(", ")","shop" };
		/// <summary>
		/// Characters that make operator text, other than the special cases, become a
		/// BinaryOperator with that text in CreateOperator.
		/// </summary>
		private static char[] _signs = new char[] {'+', '-', '*', '/', '%', '(', ')', '=', '<', '>', '!', '&', '|'};

		public static bool IsOperator(string strToken)
		{
			// The match is made after trimming and is case-sensitive, so "SHOP" and "#" are not
			// operators.
			return Array.IndexOf<string>(_allOperatorsList, strToken.Trim()) != -1;
		}

        public static Operator CreateOperator(object objOperator, Parser Parser)
        {
            string op = objOperator.ToString().Trim();

            // Tests run in order: "shop" first; then the unary symbols "#", "_" and "!", since a
            // product of three CompareTo results is zero only when one of them matches; then any
            // text containing a sign character, e.g. "<=" or "&&", becomes a BinaryOperator with
            // that text. Anything else, such as "," or "^", becomes a BinaryOperator for "=".
            if (op.CompareTo("shop") == 0)
                return new ShopOperator(op, Parser);
            else if ((op.CompareTo("#") * op.CompareTo("_") * op.CompareTo("!"))==0)
			    return new MonadicOperator(op);
		    else if (op.IndexOfAny(_signs) > -1)
			    return new BinaryOperator(op);
		    else
			    return new BinaryOperator("="); //default operator
        }

        /// <summary>
        /// True when currOp sits earlier in the list than prevOp: IsLowerPriority("+", "*")
        /// compares 12 with 14 and returns true. Throws for an operator that is not in the list.
        /// </summary>
        public static bool IsLowerPriority(string currOp, string prevOp)
        {
            int currIdx, prevIdx;
            GetCurrentAndPreviousIndex(_allOperatorsList, currOp, prevOp, out currIdx, out prevIdx);

            if (currIdx < prevIdx)
            {
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// True when currOp sits later in the list than prevOp, so IsHigherPriority("*", "+") is
        /// true.
        /// </summary>
        public static bool IsHigherPriority(string currOp, string prevOp)
        {
            int currIdx, prevIdx;
            GetCurrentAndPreviousIndex(_allOperatorsList, currOp, prevOp, out currIdx, out prevIdx);

            if (currIdx > prevIdx)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Only identical strings share an index, so this is true only when both operators are the
        /// same.
        /// </summary>
        public static bool IsEqualPriority(string currOp, string prevOp)
        {
            int currIdx, prevIdx;
            GetCurrentAndPreviousIndex(_allOperatorsList, currOp, prevOp, out currIdx, out prevIdx);

            if (currIdx == prevIdx)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Scans once for both operators and stops when both are found; matching is exact and
        /// untrimmed, so " +" counts as unknown. When both are missing, the message names currOp.
        /// </summary>
        private static void GetCurrentAndPreviousIndex(string[] _allOperatorsList, string currOp, string prevOp, out int currIdx, out int prevIdx)
        {
            currIdx = -1;
            prevIdx = -1;
            for (int i = 0; i < _allOperatorsList.Length; i++)
            {
                if (_allOperatorsList[i] == currOp)
                {
                    currIdx = i;
                }

                if (_allOperatorsList[i] == prevOp)
                {
                    prevIdx = i;
                }

                if (prevIdx != -1 && currIdx != -1)
                {
                    break;
                }
            }

            if (currIdx == -1)
            {
                throw new Exception("Unknown operator - " + currOp);
            }

            if (prevIdx == -1)
            {
                throw new Exception("Unknown operator - " + prevOp);
            }
        }

        /// <summary>
        /// Case-insensitive; only "-" is ignored, and only when the current parameter is
        /// "property"; every other pair returns false.
        /// </summary>
        public static bool IsIgnoredOperator(string currParameter, string strToken)
        {
            switch (currParameter.ToLower())
            {
                case "property":
                    switch (strToken.ToLower())
                    {
                        case "-":
                            return true;
                        default:
                            return false;
                    }

                default:
                    return false;
            }
        }

        
	}

    /// <summary>
    /// Same priority scheme as OperatorProvider for word operators: rank rises with position, so
    /// AND (0) is lower than OR (1), which is lower than NOT (2).
    /// </summary>
    public class BINDOperatorProvider
    {
        private static string[] _BINDOperatorsList = new string[] { "AND", "OR", "NOT", "XOR", "XAND", "NAND", "(", ")" }; 

        public static bool IsBINDOperator(string strToken)
        {
            // Trimmed but case-sensitive: "AND" matches, "and" does not.
            return Array.IndexOf<string>(_BINDOperatorsList, strToken.Trim()) != -1;
        }

        public static bool IsLowerPriority(string currOp, string prevOp)
        {
            int currIdx, prevIdx;
            GetCurrentAndPreviousIndex(_BINDOperatorsList, currOp, prevOp, out currIdx, out prevIdx);

            if (currIdx < prevIdx)
            {
                return true;
            }
            else
                return false;
        }


        public static bool IsHigherPriority(string currOp, string prevOp)
        {
            int currIdx, prevIdx;
            GetCurrentAndPreviousIndex(_BINDOperatorsList, currOp, prevOp, out currIdx, out prevIdx);

            if (currIdx > prevIdx)
            {
                return true;
            }
            else
                return false;
        }

        public static bool IsEqualPriority(string currOp, string prevOp)
        {
            int currIdx, prevIdx;
            GetCurrentAndPreviousIndex(_BINDOperatorsList, currOp, prevOp, out currIdx, out prevIdx);

            if (currIdx == prevIdx)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same lookup as OperatorProvider's: exact, untrimmed, and throwing for an unknown
        /// operator.
        /// </summary>
        private static void GetCurrentAndPreviousIndex(string[] _BINDOperatorsList, string currOp, string prevOp, out int currIdx, out int prevIdx)
        {
            currIdx = -1;
            prevIdx = -1;
            for (int i = 0; i < _BINDOperatorsList.Length; i++)
            {
                if (_BINDOperatorsList[i] == currOp)
                {
                    currIdx = i;
                }

                if (_BINDOperatorsList[i] == prevOp)
                {
                    prevIdx = i;
                }

                if (prevIdx != -1 && currIdx != -1)
                {
                    break;
                }
            }

            if (currIdx == -1)
            {
                throw new Exception("Unknown operator - " + currOp);
            }

            if (prevIdx == -1)
            {
                throw new Exception("Unknown operator - " + prevOp);
            }
        }
    }

	/// <summary>
	/// Base operand holding a raw value; its IConvertible methods convert Value through
	/// System.Convert, except GetTypeCode and ToType, which throw.
	/// </summary>
	public class Operand : IConvertible
	{
		protected object _operandValue;


		public Operand(object strToken)
		{
			_operandValue = strToken;
		}

        public virtual object Value
        {
            get { return _operandValue; }
            // Setting through this private setter calls resetValue so a subclass can drop values
            // it derived from the old one; the constructor writes the field directly and skips
            // this.
            private set { _operandValue = value; resetValue(); }
        }

		public override string ToString()
		{
			return _operandValue.ToString();
		}

		public string StringValue
		{
			get 
			{
				if (Value is string)
					return (string)Value;
				else
					return Value.ToString();
			}
		}


        /// <summary>
        /// Hook called after Value changes; DigitOperand overrides it to clear its cached double.
        /// </summary>
        protected virtual void resetValue()
        {
        }

        #region IConvertible Members

        public TypeCode GetTypeCode()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return Convert.ToBoolean(Value);
        }

        public byte ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(Value);
        }

        public char ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(Value);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(Value);
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(Value);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return (double)Convert.ToDouble(Value);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(Value);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(Value);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(Value);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(Value);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return (float)Convert.ToSingle(Value);
        }

        public string ToString(IFormatProvider provider)
        {
            return Value.ToString();
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public UInt16 ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(Value);
        }

        public UInt32 ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(Value);
        }

        public UInt64 ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(Value);
        }
        #endregion

        /// <summary>
        /// Blanks the value of any operand except numbers and booleans; BinaryOperator calls it for
        /// the "EMPTY" keyword.
        /// </summary>
        internal void Empty()
        {
            if (!(this is DigitOperand) && !(this is BoolOperand))
                this.Value = string.Empty;
        }

        
    }

	/// <summary>
	/// Numeric operand whose value may be a double or text; each arithmetic method returns a new
	/// DigitOperand holding a double, and each comparison returns a BoolOperand.
	/// </summary>
	public class DigitOperand : Operand, IConvertible
	{
        /// <summary>
        /// Shared instances stored as int, not double, so DoubleValue parses their text instead of
        /// taking the double fast path.
        /// </summary>
        public static DigitOperand ZeroOperand = new DigitOperand(0);
        public static DigitOperand OneOperand = new DigitOperand(1);
        /// <summary>
        /// Cached parse result; null means not parsed yet, and resetValue clears it.
        /// </summary>
        private double? _doubleValue = null;

		public DigitOperand(object strToken):base(strToken)
		{
		}

		public override string ToString()
		{
			return _operandValue.ToString();
		}

		/// <summary>
		/// A stored double is returned directly; other values are parsed once and cached, and a
		/// null value gives 0 without caching.
		/// </summary>
		public double DoubleValue 
        {
            get
            {
				if (_operandValue is double)
					return (double)_operandValue;
				else
				{
                    if (_doubleValue != null)
                        return (double)_doubleValue;
                    else if (Value == null)
                        return 0;

                    double parsedValue;
					string strValue = Value.ToString();
					// Parsing uses double.TryParse with the current culture. If that fails on
					// non-empty text, every '.' becomes ',' and parsing is tried again; if both
					// fail, parsedValue is 0, so "abc" yields 0 and that 0 is cached.
					bool isParsed = double.TryParse(strValue, out parsedValue);
					
					if (!isParsed && !string.IsNullOrEmpty(strValue))
					{
						if (strValue.Contains("."))
							strValue = strValue.Replace('.', ',');
						double.TryParse(strValue, out parsedValue);
					}
                    _doubleValue = parsedValue;
					return (double)_doubleValue;
				}
			}
		}

		public Operand Plus(Operand rs)
		{
			// Every arithmetic and comparison method demands a DigitOperand right side and throws
			// otherwise; BinaryOperator.Eval converts the right side first, so its calls already
			// pass this check.
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.Plus : rs");

			DigitOperand rightSide = rs as DigitOperand;
			// The result holds a double, so a later DoubleValue read takes the fast path without
			// parsing.
			DigitOperand tempResult = new DigitOperand(this.DoubleValue + rightSide.DoubleValue);
			return tempResult;
		}

		public Operand Minus(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.Minus : rs");

			DigitOperand rightSide = rs as DigitOperand;
            // Unlike the other operators, the right value comes from OperandProvider.ConvertToType
            // on its raw Value, not from DoubleValue.
            DigitOperand tempResult = new DigitOperand(this.DoubleValue - (double)OperandProvider.ConvertToType(rs.Value, typeof(double)) );
			return tempResult;
		}

		public Operand Multiply(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.Multiply : rs");

			DigitOperand rightSide = rs as DigitOperand;
			DigitOperand tempResult = new DigitOperand(this.DoubleValue * rightSide.DoubleValue);
			return tempResult;
		}

		public Operand Divide(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.Divide : rs");

			DigitOperand rightSide = rs as DigitOperand;
			// Plain double division: x / 0 gives positive or negative infinity and 0 / 0 gives
			// NaN, with no exception.
			DigitOperand tempResult = new DigitOperand(this.DoubleValue / rightSide.DoubleValue);
			return tempResult;
		}

		public Operand Modulo(Operand rs)
		{

			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.Modulo : rs");

			DigitOperand rightSide = rs as DigitOperand;
			// The double remainder keeps the sign of the left side: 7 % 3 is 1, -7 % 3 is -1, and
			// x % 0 is NaN.
			DigitOperand tempResult = new DigitOperand(this.DoubleValue % rightSide.DoubleValue);
			return tempResult;
		}

		public object EqualTo(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.== : rs");

			DigitOperand rightSide = rs as DigitOperand;
			// Exact double equality with no tolerance, so 0.1 + 0.2 = 0.3 is false.
			BoolOperand tempResult = new BoolOperand(this.DoubleValue == rightSide.DoubleValue);
			return tempResult;
		}

		public object NotEqualTo(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.!= : rs");

			DigitOperand rightSide = rs as DigitOperand;
			// Written as the negation of ==, so NaN compared with NaN counts as not equal and
			// gives true.
			BoolOperand tempResult = new BoolOperand(!(this.DoubleValue == rightSide.DoubleValue));
			return tempResult;
		}

		public object LessThan(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.< : rs");

			DigitOperand rightSide = rs as DigitOperand;
			BoolOperand tempResult = new BoolOperand(this.DoubleValue < rightSide.DoubleValue);
			return tempResult;
		}

		public object LessThanOrEqualTo(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.<= : rs");

			DigitOperand rightSide = rs as DigitOperand;
			BoolOperand tempResult = new BoolOperand(this.DoubleValue <= rightSide.DoubleValue);
			return tempResult;
		}

		public object GreaterThan(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.> : rs");

			DigitOperand rightSide = rs as DigitOperand;
			BoolOperand tempResult = new BoolOperand(this.DoubleValue > rightSide.DoubleValue);
			return tempResult;
		}

		public object GreaterThanOrEqualTo(Operand rs)
		{
			if (!(rs is DigitOperand))
				throw new Exception("Argument invalid in DigitOperand.>= : rs");

			DigitOperand rightSide = rs as DigitOperand;
			BoolOperand tempResult = new BoolOperand(this.DoubleValue >= rightSide.DoubleValue);
			return tempResult;

		}

        protected override void resetValue()
        {
            // Forgets the cached parse so the next DoubleValue read parses the new value.
            this._doubleValue = null;
        }


        #region IConvertible Members

        TypeCode IConvertible.GetTypeCode()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            // Goes through DoubleValue, so text that does not parse converts to 0.
            return DoubleValue;
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            // Converts the raw Value, not DoubleValue: a stored double 2.5 rounds to even and
            // gives 2, and text is parsed by Convert, which throws on text that is not an integer.
            return Convert.ToInt32(this.Value);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }



        #endregion
    }
}
