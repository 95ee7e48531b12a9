/*
 * Date part of an order number. It prints the current local time with a custom format, by default
 * "yyyyMMdd", and that format is also its whole saved config.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public class OrderNumberDateTime : IOrderNumberElement
    {
        
        private string dateFormat = "yyyyMMdd";
        public string DateFormat { get { return dateFormat; } set { dateFormat = value; } }
        public OrderNumberElementType ElementType
        {
            get { return OrderNumberElementType.DateTime; }
        }

        public bool ReadConfig(string s)
        {
            dateFormat = s;
            return true;
        }

        public string SaveConfig()
        {
            return dateFormat;
        }

        /// <summary>
        /// The time is read at each call, so numbers built just before and just after midnight
        /// differ. Separators such as '/' and ':' follow the current culture. An invalid format
        /// returns a fixed placeholder string instead of throwing.
        /// </summary>
        public string Format()
        {
            try
            {
                DateTime n = DateTime.Now;
                return n.ToString(dateFormat);
            }
            catch (FormatException)
            {
                return "Chyba!";
            }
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
