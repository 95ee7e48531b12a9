/*
 * Gives a missing value its operator behaviour. It vanishes in addition and subtraction and turns
 * multiplication, division and modulo into 0. In comparisons it is equal only to another
 * NullOperand and smaller than any other operand.
 */
namespace Quaretix.InShop.ShopManager
{
    public class NullOperand : Operand
    {               
        /// <summary>
        /// Shared instance that OperandProvider.CreateOperand returns for a null token.
        /// </summary>
        public static NullOperand Value = new NullOperand(null);

        #region Constructors
        public NullOperand(object strToken):base(strToken)
        {
        }
        public override string ToString()
        {
            return string.Empty;
        }
        #endregion Constructors

        #region Operations

        public Operand Plus(Operand rs)
        {
            // Returns the other operand unchanged; when both sides are null the result is a C#
            // null, not a NullOperand.
            if (!(rs is NullOperand))
                return rs;
            else
                return null;
        }

        public Operand Minus(Operand rs)
        {
            if (!(rs is NullOperand))
                return rs;
            else
                return null;
        }

        public Operand Multiply(Operand rs)
        {
            return new DigitOperand(0.0);
        }

        public Operand Divide(Operand rs)
        {
            return new DigitOperand(0.0);
        }

        public Operand Modulo(Operand rs)
        {
            return new DigitOperand(0.0);
        }

        public object EqualTo(Operand rs)
        {
            bool res = (rs is NullOperand) ? true : false;
            return new BoolOperand(res);
        }

        public object NotEqualTo(Operand rs)
        {
            bool res = (rs is NullOperand) ? false : true;
            return new BoolOperand(res);
        }

        public object LessThan(Operand rs)
        {
            bool res = (rs is NullOperand) ? false : true;
            return new BoolOperand(res);
        }

        public object LessThanOrEqualTo(Operand rs)
        {
            // Always true, because null is equal to null and less than anything else.
            bool res = true;
            return new BoolOperand(res);
        }

        public object GreaterThan(Operand rs)
        {
            return new BoolOperand(false);
        }

        public object GreaterThanOrEqualTo(Operand rs)
        {
            bool res = (rs is NullOperand) ? true : false;
            return new BoolOperand(res);
        }
        #endregion Operations
    }
}
