/*
 * Customer-number part of an order number. The constructor sets Value before each Format call, and
 * Format prints it with a standard numeric format string that is also the whole saved config.
 */
namespace Quaretix.InShop.Modules
{
    public class OrderNumberCustomerNumber : IOrderNumberElement
    {
        private int value = 1;
        public int Value { get { return value; } set { this.value = value; } }

        private string valueFormat = "d";
        public string ValueFormat { get { return valueFormat; } set { valueFormat = value; } }

        public OrderNumberElementType ElementType
        {
            get { return OrderNumberElementType.CustomerNumber; }
        }

        /// <summary>
        /// Accepts any string without checking it. An invalid format shows up only later, as a
        /// FormatException from Format, which is not caught here.
        /// </summary>
        public bool ReadConfig(string s)
        {
            valueFormat = s;
            return true;
        }

        public string SaveConfig()
        {
            return valueFormat;
        }

        /// <summary>
        /// For example, value 7 gives "7" with "d" and "0007" with "d4".
        /// </summary>
        public string Format()
        {
            return value.ToString(valueFormat);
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
    }
}
