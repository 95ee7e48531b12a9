/*
 * Counter part of an order number. Besides the value and its format, it holds the numbering type
 * and the restart period that OrderNumberConstructor reads. Its config is five '|'-separated
 * fields: format, numbering type, period, own day and own month.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public class OrderNumberOrderNumber : IOrderNumberElement
    {
        private OrderNumberType orderNumberType;
        private int value = 1;
        public int Value { get { return value; } set { this.value = value; } }

        private string valueFormat = "d5";
        public string ValueFormat { get { return valueFormat; } set { valueFormat = value; } }

        public OrderNumberElementType ElementType
        {
            get { return OrderNumberElementType.OrderNumber; }
        }

        private OrderNumberNumericArrayType numericArrayType = OrderNumberNumericArrayType.None;
        public bool ReadConfig(string s)
        {
            // Any count other than five fields leaves every setting unchanged and still returns
            // true, and int.Parse throws on a non-numeric field. The day is assigned before the
            // month, so it is range-checked against the month held before this call.
            string[] p = s.Split('|');
            if (p.Length == 5)
            {
                valueFormat = p[0];
                orderNumberType = (OrderNumberType)int.Parse(p[1]);
                numericArrayType = (OrderNumberNumericArrayType)int.Parse(p[2]);
                OwnDateDay = int.Parse(p[3]);
                OwnDateMonth = int.Parse(p[4]);
            }
            return true;
        }

        public string SaveConfig()
        {
            // With the defaults this gives "d5|0|0|31|12": global type, no restart, 31 December.
            return valueFormat + "|" + ((int)orderNumberType).ToString() + "|" + ((int)numericArrayType).ToString() + "|" + ownDateDay.ToString() + "|" + ownDateMonth.ToString();
        }

        public string Format()
        {
            // For example, 42 with "d5" gives "00042". Longer values are not cut, so 123456 stays
            // "123456".
            return value.ToString(valueFormat);
        }

        public OrderNumberType OrderNumberType
        {
            get { return orderNumberType; }
            set { orderNumberType = value; }
        }

        #region IOrderNumberElement Members
        private object tag;
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }
        #endregion

        #region IOrderNumberElement Members
        private object settingsTab;
        public object SettingsTab
        {
            get
            {
                return settingsTab;
            }
            set
            {
                settingsTab = value;
            }
        }
        #endregion
        public OrderNumberNumericArrayType NumericArrayType
        {
            get { return numericArrayType; }
            set { numericArrayType = value; }
        }

        private int ownDateMonth = 12;
        public int OwnDateMonth 
        {
            get
            {
                return ownDateMonth;
            }
            set
            {
                // Months outside 1 to 12 fall back to 1, so 13 becomes January.
                if (value >= 1 && value <= 12)
                    ownDateMonth = value;
                else
                    ownDateMonth = 1;
            }
        }
        private int ownDateDay = 31;
        public int OwnDateDay
        {
            get
            {
                return ownDateDay;
            }
            set
            {
                // Checked against the length of ownDateMonth in the current year, so 29 with month
                // 2 is kept only in a leap year and otherwise becomes 1.
                if (value >= 1 && value <= DateTime.DaysInMonth(DateTime.Now.Year,ownDateMonth))
                    ownDateDay = value;
                else
                    ownDateDay = 1;
            }
        }
    }
}
