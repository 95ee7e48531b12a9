/*
 * Represents an expression part that is not evaluated. Each operation joins the text of both
 * operands around the operator symbol and returns a new NOOPOperand holding that text. EqualTo and
 * NotEqualTo are the exception when the right side is empty, where they return a real BoolOperand.
 * AND and OR also drop a literal True or False.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
    public class NOOPOperand : Operand
    {
        #region Constructors

        public NOOPOperand(Object strToken)
            : base(strToken)
        {
        }

        public override string ToString()
        {
            return Value.ToString();
        }
        #endregion Constructors

        #region Operations

        public Operand Plus(Operand rs)
        {
            // Example: operands holding "price" and "10" give the text "price + 10". The other
            // arithmetic and comparison methods follow the same pattern with their own symbol.
            return new NOOPOperand(this.Value.ToString() + " + " + rs.Value.ToString());
        }

        public Operand Minus(Operand rs)
        {
            return new NOOPOperand(this.Value.ToString() + " - " + rs.Value.ToString());
        }

        public Operand Multiply(Operand rs)
        {
            return new NOOPOperand(this.Value.ToString() + " * " + rs.Value.ToString());
        }

        public Operand Divide(Operand rs)
        {
            return new NOOPOperand(this.Value.ToString() + " / " + rs.Value.ToString());
        }

        public Operand Modulo(Operand rs)
        {
            return new NOOPOperand(this.Value.ToString() + " % " + rs.Value.ToString());
        }

        public object EqualTo(Operand rs)
        {
            // An empty right side is evaluated at once, and the result is true only when the left
            // text is empty too. Any other right side gives text with a single "=", e.g. "a = b".
            if (rs.Value.ToString() == string.Empty)
                return new BoolOperand(this.Value.ToString() == string.Empty ? true : false);
            else
                return new NOOPOperand(this.Value.ToString() + " = " + rs.Value.ToString());
        }

        public object NotEqualTo(Operand rs)
        {
            // Uses the same empty-side test as EqualTo, inverted; the text form uses "<>".
            if (rs.Value.ToString() == string.Empty)
                return new BoolOperand(this.Value.ToString() != string.Empty ? true : false);
            else
                return new NOOPOperand(this.Value.ToString() + " <> " + rs.Value.ToString());
        }

        public object LessThan(Operand rs)
        {
            return new NOOPOperand(this.Value.ToString() + " < " + rs.Value.ToString());
        }

        public object LessThanOrEqualTo(Operand rs)
        {
            return new NOOPOperand(this.Value.ToString() + " <= " + rs.Value.ToString());
        }

        public object GreaterThan(Operand rs)
        {
            return new NOOPOperand(this.Value.ToString() + " > " + rs.Value.ToString());
        }

        public object GreaterThanOrEqualTo(Operand rs)
        {
            return new NOOPOperand(this.Value.ToString() + " >= " + rs.Value.ToString());
        }

        /// <summary>
        /// "True" on either side is dropped, so True &amp;&amp; x gives x; otherwise both sides
        /// are parenthesised to keep their grouping.
        /// </summary>
        public Operand AND(Operand rs)
        {
            string val = string.Empty;

            // The comparison is case-sensitive, so only the exact text "True", as
            // BoolOperand.ToString gives for true, is dropped.
            if (StringValue == "True")
                val = rs.Value.ToString();
            else if (rs.StringValue == "True")
                val = StringValue;
            else
                val = "(" + StringValue + ")" + " && " + "(" + rs.StringValue + ")";
            return new NOOPOperand(val);
        }

        public Operand OR(Operand rs)
        {
            string val = string.Empty;
            // A literal False on either side is dropped, so False || x gives x. Otherwise the left
            // side is parenthesised and the right side is appended as it is: "a" and "b" give "(a)
            // || b".
            if (StringValue == "False")
                val = rs.Value.ToString();
            else if (rs.StringValue == "False")
                val = StringValue;
            else
                val = "(" + StringValue + ")" + " || " + rs.StringValue;
            return new NOOPOperand(val);
        }

        #endregion Operations
    }
}
