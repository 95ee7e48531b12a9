/*
 * Text operand. The constructor turns escaped parenthesis sequences back into parentheses, and
 * every operation requires the other side to be a StringOperand, throwing otherwise. Plus
 * concatenates and Minus removes text, both returning new operands. Equality trims both sides and
 * ignores case, while the ordering comparisons use culture-sensitive CompareTo on the untrimmed
 * text.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
    public class StringOperand:Operand
    {        
        /// <summary>
        /// Shared instance returned by OperandProvider.CreateOperand for empty text.
        /// </summary>
        public static StringOperand EmptyOperand = new StringOperand(string.Empty);

        public StringOperand(Object strToken):base(strToken)
        {
            if (this._operandValue != null)
            {
                // Replace returns a string, so a non-string token is stored as its text from here
                // on.
                this._operandValue = this._operandValue.ToString().Replace("&0028", "(");
                this._operandValue = this._operandValue.ToString().Replace("&0029", ")");
            }
        }        

        public override string ToString()
        {
            return Value.ToString();
        }       

        #region Operations        
        public Operand Plus(Operand rs)
        { 
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.Plus : rs");
               
            StringOperand ret = new StringOperand(Convert.ToString(this.Value) + Convert.ToString(rs.Value));
            return ret;
        }        

        public Operand Minus(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.Minus : rs");

            // Removes only the first occurrence: "abcabc" minus "bc" gives "aabc". If the text is
            // absent the result is null; an empty right side matches at 0 and leaves the text
            // unchanged.
            int res = this.Value.ToString().IndexOf(Convert.ToString(rs.Value));
            if (res > -1)
            {
                StringOperand ret = new StringOperand(this.Value.ToString().Remove(res, rs.Value.ToString().Length));
                return ret;
            }
            else
                return null;
        }

        public object EqualTo(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.== : rs");

            var lft = Convert.ToString(this.Value).Trim();
            var rht = Convert.ToString(rs.Value).Trim();

            // Both sides are trimmed and compared ignoring case under the current culture, so "
            // Abc " equals "abc".
            BoolOperand ret = new BoolOperand(string.Equals(lft, rht, StringComparison.CurrentCultureIgnoreCase));
            return ret;
        }

        public object NotEqualTo(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.!= : rs");

            var lft = Convert.ToString(this.Value).Trim();
            var rht = Convert.ToString(rs.Value).Trim();
            BoolOperand ret = new BoolOperand(!string.Equals(lft, rht, StringComparison.CurrentCultureIgnoreCase));
            return ret;
        }

        public object LessThan(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.< : rs");

            // CompareTo is culture-sensitive and does not trim or ignore case, so ordering can
            // differ from the equality tests above.
            BoolOperand ret = new BoolOperand(this.Value.ToString().CompareTo(rs.Value.ToString()) >= 0 ? false : true);
            return ret;
        }

        public object LessThanOrEqualTo(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.<= : rs");

            BoolOperand ret = new BoolOperand(this.Value.ToString().CompareTo(rs.Value.ToString()) <= 0 ? true : false);
            return ret;
        }

        public object GreaterThan(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.> : rs");

            BoolOperand ret = new BoolOperand(this.Value.ToString().CompareTo(rs.Value.ToString()) > 0 ? true : false);
            return ret;
        }

        public object GreaterThanOrEqualTo(Operand rs)
        {
            if (!(rs is StringOperand))
                throw new Exception("Argument invalid in StringOperand.>= : rs");

            BoolOperand ret = new BoolOperand(this.Value.ToString().CompareTo(rs.Value.ToString()) < 0 ? false : true);
            return ret;
        }

        #endregion Operations

    }
}
