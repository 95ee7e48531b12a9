/*
 * Turns raw tokens into typed operands. CreateOperand chooses between null, bool, numeric,
 * variable and string operands, applies a pending unary sign held in ParserContext, and reuses the
 * shared instances for zero, one, true, false, empty text and null. CreateNOOPOperand wraps a
 * token without evaluating it, ConvertToType converts a value to a function argument type, and
 * JoinOperands concatenates two operands into a string.
 */
using System;


using Quaretix.InShop.Modules;


namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Holds a unary sign read before the next literal. CreateOperand applies it to that literal
    /// and clears the flag, so the sign affects only one token.
    /// </summary>
    internal class ParserContext
    {
        public bool TokenIsPositive = false;
        public bool TokenIsNegative = false;
    }

    internal class OperandProvider
    {
        public static Operand CreateOperand(object objToken,IBaseShopManager shopManager, ParserContext parserContext)
        {
            Operand ret = null;
            if (objToken != null)
            {
                // konverze literalu na Operand
                if (objToken is bool)
                {
                    if ((bool)objToken)
                        return BoolOperand.TrueOperand;
                    else
                        return BoolOperand.FalseOperand;
                }

                string strToken;

                if (objToken is double)
                {                    
                    double dValue = (double) objToken;
                    if (parserContext.TokenIsNegative)
                    {
                        dValue = -dValue;
                        parserContext.TokenIsNegative = false;
                    }

                    // A plus sign changes nothing for a number, so the flag is just cleared.
                    if (parserContext.TokenIsPositive)
                    {                        
                        parserContext.TokenIsPositive = false;
                    }

                    // Negation happens before these checks, so -0 still maps to ZeroOperand while
                    // -1 becomes a new DigitOperand.
                    if (dValue == 0)
                        return DigitOperand.ZeroOperand;

                    if (dValue == 1)
                        return DigitOperand.OneOperand;                    
                    
                    return new DigitOperand(dValue);
                }

                if (objToken is int || objToken is short)
                {
                    // int and short tokens are widened to double and then follow the same sign and
                    // zero/one handling as doubles.
                    double dValue = (double)(System.Convert.ToDouble(objToken));
                    if (parserContext.TokenIsNegative)
                    {
                        dValue = -dValue;
                        parserContext.TokenIsNegative = false;
                    }

                    if (parserContext.TokenIsPositive)
                    {                        
                        parserContext.TokenIsPositive = false;
                    }

                    if (dValue == 0)
                        return DigitOperand.ZeroOperand;

                    if (dValue == 1)                   
                        return DigitOperand.OneOperand;                    

                    return new DigitOperand(dValue);
                }

                if (!(objToken is string))
                {                    
                    strToken = objToken.ToString();
                }
                else
                    strToken = (string)objToken;
                               
                if (strToken == string.Empty)
                    return StringOperand.EmptyOperand;

                // Variables return before the sign flags are read, so a pending sign stays set for
                // the next token.
                if (strToken.StartsWith("$"))
                    return new VariableOperand(strToken);

                // For text the sign is prepended: with TokenIsNegative set, the token "5" becomes
                // "-5" before the digit test.
                if (parserContext.TokenIsNegative)
                {                    
                    strToken = "-" + strToken;
                    parserContext.TokenIsNegative = false;
                }

                if (parserContext.TokenIsPositive)
                {
                    strToken = "+" + strToken;
                    parserContext.TokenIsPositive = false;
                }

                if(Parser.isDigit(strToken, shopManager))
                {
                    // Only "0", "+0", "1" and "+1" map to the shared instances; other numeric
                    // text, including "-0", gets a new DigitOperand.
                    if (strToken == "0" || strToken == "+0")
                        ret = DigitOperand.ZeroOperand;
                    else if (strToken == "1" || strToken == "+1")
                        ret = DigitOperand.OneOperand;
                    else
                        ret = new DigitOperand(strToken);
                }
                else if (string.Compare(strToken, "true", true) == 0)
                {
                    ret = BoolOperand.TrueOperand;
                }
                else if (string.Compare(strToken, "false", true) == 0)
                {
                    ret = BoolOperand.FalseOperand;
                }
                else
                    ret = new StringOperand(strToken);
            }
            else
                ret = NullOperand.Value;

            return ret;
        }

        /// <summary>
        /// Pro cgOperand Type = cgOperator a nema nejake parametry
        /// </summary>
        /// <param name="objToken"></param>
        /// <returns></returns>
        public static Operand CreateNOOPOperand(object objToken)
        {
            return new NOOPOperand(objToken);
        }

        // convert type - used by functions
        public static object ConvertToType(object value, Type type)
        {
            // value must not be null. For Double, text that fails the first parse has every dot
            // turned into a comma and any surrounding double or single quotes removed before a
            // second try. For example, "'3.5'" becomes "3,5", which parses under a culture with a
            // comma decimal separator. If both tries fail the result is 0.
            string val = (value.ToString());
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Double:
                    {
                        double res;
                        if (!double.TryParse(val, out res))
                        {
                            if (val.IndexOf('.') > 0)
                            {
                                val = val.Replace('.', ',');
                            }                          
                            if (val.StartsWith("\"") && val.EndsWith("\""))
                                val = val.Substring(1, val.Length - 2);
                            else if (val.StartsWith("'") && val.EndsWith("'"))
                                val = val.Substring(1, val.Length - 2);

							double.TryParse(val, out res);
                        }
                        return res;
                    }
                // A failed Boolean parse gives false; any other target type gets the value's text
                // unchanged.
                case TypeCode.Boolean:
                    {
						bool res;
						bool.TryParse(val, out res);
						return res;
                    }
            }
            return val;
        }

        internal static Operand JoinOperands(Operand oprnd1, Operand oprnd2)
        {
            // The result is a StringOperand, so its constructor also turns the escaped parenthesis
            // sequences in the joined text into parentheses.
            return new StringOperand(oprnd1.Value.ToString() + oprnd2.Value.ToString());
        }
    }
}
