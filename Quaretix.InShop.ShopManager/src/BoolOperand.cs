/*
 * Wraps a boolean value for expression operands. BoolValue reads the stored Value either as a bool
 * or by parsing its text, and caches the parsed result until resetValue clears it. AND, OR,
 * EqualTo and NotEqualTo accept only another BoolOperand and return a new BoolOperand built from
 * both BoolValue results. Of the IConvertible members, only ToBoolean and
 * ToString(IFormatProvider) return a value; the rest throw.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
    public class BoolOperand : Operand, IConvertible
    {        
        /// <summary>
        /// Shared instances that OperandProvider.CreateOperand hands out for bool tokens and for
        /// the text true or false, so many parsed expressions hold these same two objects.
        /// </summary>
        public static BoolOperand TrueOperand = new BoolOperand(true);
        public static BoolOperand FalseOperand = new BoolOperand(false);
        /// <summary>
        /// Cache for the parsed form of a non-bool Value; null means it has not been parsed yet.
        /// </summary>
        private bool? _boolValue;

        public BoolOperand(Object strToken):base(strToken)
        {
        }
     
        public override string ToString()
        {
            return Value.ToString();
        }

        #region Prop

        public bool BoolValue
        {
            get
            {
                // A stored bool is returned directly and never cached; the cache is used only for
                // values that must be parsed from text.
                if (Value is bool)
                    return (bool)Value;

                if (_boolValue.HasValue)
                    return _boolValue.Value;

                // Null or empty text counts as false. Otherwise bool.TryParse decides, ignoring
                // case and surrounding white space: "True" or " true " give true, while "yes" or
                // "1" fail to parse and leave res false.
                if (Value == null || Value.ToString() == string.Empty)                
                    _boolValue = new bool?(false);
                else
                {
                    string strVal = Value.ToString();                    
                    bool res;
                    bool.TryParse(strVal, out res);
                    _boolValue = new bool?(res);
                }
                return _boolValue.Value;
            }
        }

        /// <summary>
        /// Clears the cache so that the next BoolValue read parses Value again.
        /// </summary>
        protected override void resetValue()
        {
            _boolValue = null;
        }

        #endregion

        #region Operands
        /// <summary>
        /// Dva boolovske operandy se porovnavaji pomoci AND
        /// </summary>
        /// <param name="rs"></param>
        /// <returns>Vraci novy BoolOperand jako vysledek operace</returns>
        public Operand AND(Operand rs)
        {
            if (!(rs is BoolOperand))
                throw new Exception("Argument invalid in BoolOperand.&& : rs");

            BoolOperand brs = rs as BoolOperand;
            // The && short-circuits, so when this side is false the right operand's BoolValue is
            // not read. The result is a new object, not one of the shared TrueOperand or
            // FalseOperand.
            BoolOperand ret = new BoolOperand(this.BoolValue && brs.BoolValue);            
            return ret;
        }

        public Operand OR(Operand rs)
        {
            if (!(rs is BoolOperand))
                throw new Exception("Argument invalid in BoolOperand.|| : rs");

            BoolOperand brs = rs as BoolOperand;
            BoolOperand ret = new BoolOperand(this.BoolValue || brs.BoolValue);
            return ret;
        }

        public Operand EqualTo(Operand rs)
        {
            if (!(rs is BoolOperand))
                throw new Exception("Argument invalid in BoolOperand.== : rs");

            BoolOperand lft = this;
            BoolOperand rht = rs as BoolOperand;
            // Compares the parsed values, so a BoolOperand holding the text "TRUE" equals
            // TrueOperand.
            BoolOperand ret = new BoolOperand(lft.BoolValue == rht.BoolValue);
            return ret;
        }

        public Operand NotEqualTo(Operand rs)
        {
            if (!(rs is BoolOperand))
                throw new Exception("Argument invalid in BoolOperand.== : rs");

            BoolOperand lft = this;
            BoolOperand rht = rs as BoolOperand;
            BoolOperand ret = new BoolOperand(!(lft.BoolValue == rht.BoolValue));
            return ret;
        }

        #endregion

        #region IConvertible Members

        public TypeCode GetTypeCode()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Lets Convert.ToBoolean accept a BoolOperand, returning the same value as BoolValue.
        /// </summary>
        public bool ToBoolean(IFormatProvider provider)
        {
            return this.BoolValue;
        }

        public byte ToByte(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public char ToChar(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public double ToDouble(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public short ToInt16(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int ToInt32(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public long ToInt64(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public float ToSingle(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string ToString(IFormatProvider provider)
        {
            // Uses the raw stored value rather than BoolValue, so text such as "yes" comes back
            // unchanged and a null value gives null.
            if (this._operandValue != null)
                return this._operandValue.ToString();
            else
                return null;
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion   
    }
}
