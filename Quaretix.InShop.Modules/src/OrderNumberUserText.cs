/*
 * Fixed-text part of an order number. The text is printed as it is and is also its whole saved
 * config.
 */
namespace Quaretix.InShop.Modules
{
    public class OrderNumberUserText : IOrderNumberElement
    {
        /// <summary>
        /// Null until set. Format then returns null, which StringBuilder.Append adds as nothing.
        /// </summary>
        private string text;
        public string Text { get { return text; } set { text = value; } }
        public OrderNumberElementType ElementType
        {
            get { return OrderNumberElementType.UserText; }
        }

        /// <summary>
        /// Stored without checks. A tab in the text would split the saved mask, but a colon is safe
        /// because only the first colon of an entry separates the type.
        /// </summary>
        public bool ReadConfig(string s)
        {
            text = s;
            return true;
        }

        public string SaveConfig()
        {
            return text;
        }

        public string Format()
        {
            return text;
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
