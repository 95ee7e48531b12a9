/*
 * Builds order numbers from an ordered list of parts stored in settings under
 * GENERAL/DOCUMENTNUMBERMASK. The constructor parses that mask into element objects, or falls back
 * to a single global order-number part. Callers can edit the list through Elements and persist it
 * with WriteElements. GetOrderNumber puts the counter and the customer number into the matching
 * parts and joins their text in list order. GetOrderNumberType and GetNumericArrayResetDate read
 * the settings of the order-number part.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules
{
    public class OrderNumberConstructor : IOrderNumberConstructor
    {
        /// <summary>
        /// Parts in output order, filled by ReadElements from the constructor and shared by every
        /// method below.
        /// </summary>
        private List<IOrderNumberElement> elements;
        private ISettingSection orderSettings = null;
        public OrderNumberConstructor(ISettingSection OrderSettings)
        {
            orderSettings = OrderSettings;
            ReadElements();
        }

        /// <summary>
        /// The mask is a tab-separated list of "type:config" entries. The number before the colon
        /// picks the element class, and the rest goes to that element's ReadConfig.
        /// </summary>
        private void ReadElements()
        {
            object o = orderSettings.FindValue("GENERAL", "DOCUMENTNUMBERMASK");
            if (elements == null)
                elements = new List<IOrderNumberElement>();
            if (o != null)
            {
                string[] sarray = o.ToString().Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in sarray)
                {
                    // Only the first colon splits type from config, so a date part written as
                    // "2:HH:mm" keeps "HH:mm" intact. Entries without a colon are skipped.
                    int i = s.IndexOf(':');
                    if (i == -1)
                        continue;
                    // int.Parse throws a FormatException on a non-numeric prefix. A number that
                    // matches no case below leaves e null, and the entry is ignored.
                    OrderNumberElementType t = (OrderNumberElementType)int.Parse(s.Substring(0, i));
                    IOrderNumberElement e = null;
                    switch (t)
                    {
                        case OrderNumberElementType.UserText:
                            e = new OrderNumberUserText();
                            break;
                        case OrderNumberElementType.DateTime:
                            e = new OrderNumberDateTime();
                            break;
                        case OrderNumberElementType.CustomerNumber:
                            e = new OrderNumberCustomerNumber();
                            break;
                        case OrderNumberElementType.OrderNumber:
                            e = new OrderNumberOrderNumber();
                            break;
                    }
                    if (e != null)
                    {
                        if (!e.ReadConfig(s.Substring(i + 1)))
                            throw new Exception("Could't read config for element!");
                        elements.Add(e);
                    }
                }
            }

            // A missing mask, or one with no usable entry, gets one order-number part with its
            // defaults (format "d5", global numbering), so the list is never empty after
            // construction.
            if (elements.Count == 0)
            {
                OrderNumberOrderNumber on = new OrderNumberOrderNumber();
                on.OrderNumberType = OrderNumberType.GlobalOrderNumber;
                elements.Add(on);
            }
        }

        #region IOrderNumberConstructor Members

        /// <summary>
        /// Returns the live list, so adding, removing or reordering parts changes what
        /// GetOrderNumber produces and what WriteElements saves.
        /// </summary>
        public List<IOrderNumberElement> Elements
        {
            get { return elements; }
        }

        /// <summary>
        /// Writes the mask in the form ReadElements parses: a text part "OBJ" and a default order
        /// part give "1:OBJ", a tab, then "4:d5|0|0|31|12". It then calls PrepareForUpdate and
        /// Save, in that order. Configs must not contain tabs, which would split an entry on the
        /// next read.
        /// </summary>
        public void WriteElements()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= elements.Count - 1; i++)
            {
                sb.Append((int)elements[i].ElementType);
                sb.Append(':');
                sb.Append(elements[i].SaveConfig());
                if (i != elements.Count - 1)
                    sb.Append("\t");
            }
            orderSettings.SetNewValue("GENERAL", "DOCUMENTNUMBERMASK", sb.ToString());
            orderSettings.PrepareForUpdate();
            orderSettings.Save();
        }

        /// <summary>
        /// The first order-number part decides; without one, the global type is reported.
        /// </summary>
        public OrderNumberType GetOrderNumberType()
        {
            foreach (IOrderNumberElement element in elements)
                if (element.ElementType == OrderNumberElementType.OrderNumber)
                    return ((OrderNumberOrderNumber)element).OrderNumberType;
            return OrderNumberType.GlobalOrderNumber;    
        }

        /// <summary>
        /// Sets the numbers on the order and customer parts before formatting, and those parts keep
        /// the values after the call. With parts "OBJ", date "yyyyMMdd" and order "d5", orderNumber
        /// 42 gives "OBJ", then today's date, then "00042".
        /// </summary>
        public string GetOrderNumber(int orderNumber, int customerNumber)
        {
            StringBuilder sb = new StringBuilder();
            foreach (IOrderNumberElement element in elements)
            {
                switch (element.ElementType)
                {
                    case OrderNumberElementType.OrderNumber:
                        ((OrderNumberOrderNumber)element).Value = orderNumber;
                        break;
                    case OrderNumberElementType.CustomerNumber:
                        ((OrderNumberCustomerNumber)element).Value = customerNumber;
                        break;
                }
                sb.Append(element.Format());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Global and per-customer numbering, the None period, and having no order-number part all
        /// give SqlDateTime.MinValue, which is 1 January 1753.
        /// </summary>
        public DateTime GetNumericArrayResetDate()
        {
            foreach (IOrderNumberElement element in elements)
                if (element.ElementType == OrderNumberElementType.OrderNumber)
                {
                    if (((OrderNumberOrderNumber)element).OrderNumberType == OrderNumberType.GlobalOrderNumber)
                        return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                    if (((OrderNumberOrderNumber)element).OrderNumberType == OrderNumberType.CustomerOrderNumber)
                        return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                    switch (((OrderNumberOrderNumber)element).NumericArrayType)
                    {
                        case OrderNumberNumericArrayType.None: return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                        // Daily restarts at today's midnight, weekly on this week's Monday, monthly
                        // at the first of the month, yearly on 1 January.
                        case OrderNumberNumericArrayType.Daily: return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        // DayOfWeek counts Sunday as 0, so (d + 6) % 7 is the number of days since
                        // Monday: Wednesday gives (3 + 6) % 7 = 2, and Sunday gives 6.
                        case OrderNumberNumericArrayType.Weekly: return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).AddDays(-(((int)DateTime.Now.DayOfWeek + 6) % 7));
                        case OrderNumberNumericArrayType.Monthly: return new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
                        case OrderNumberNumericArrayType.Yearly: return new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);
                        // If the chosen day this year has not yet passed, last year's date is
                        // used; e.g. 1 April when today is 10 March gives 1 April of last year.
                        case OrderNumberNumericArrayType.OwnDate: DateTime dt = new DateTime(DateTime.Now.Year, ((OrderNumberOrderNumber)element).OwnDateMonth, Math.Min(((OrderNumberOrderNumber)element).OwnDateDay, DateTime.DaysInMonth(DateTime.Now.Year, ((OrderNumberOrderNumber)element).OwnDateMonth)), 0, 0, 0);
                            // The day is clamped to the month's length: 31 with month 2 in a
                            // non-leap year becomes 28. Because the test is a strict >, the
                            // current year's date counts only after the clock has passed that
                            // midnight.
                            if (DateTime.Now > dt)
                                return dt;
                            else
                                return new DateTime(DateTime.Now.Year - 1, ((OrderNumberOrderNumber)element).OwnDateMonth, Math.Min(((OrderNumberOrderNumber)element).OwnDateDay, DateTime.DaysInMonth(DateTime.Now.Year - 1, ((OrderNumberOrderNumber)element).OwnDateMonth)), 0, 0, 0);
                    }
                }
            return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
        }
        #endregion
    }                        
}
