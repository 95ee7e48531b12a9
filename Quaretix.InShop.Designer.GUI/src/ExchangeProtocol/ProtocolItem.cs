/*
 * Base class of the protocol tree nodes. It holds the result and the time read from an element's
 * result and time attributes, and it derives the error flags from the result alone; subclasses
 * extend load and the flags.
 */
using System;
using System.Globalization;
using System.Xml;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Polozka protokolu datove vymeny (akce, podakce, vyjimka) s vysledkem.
    /// </summary>
    public class ProtocolItem
    {
        public enum ResultEnum
        {
            /// <summary>
            /// UNKNOWN is the first value, so it is the enum's default and the fallback for missing
            /// or unrecognised values.
            /// </summary>
            UNKNOWN,
            SUCCESS,
            WITHERRORS,
            FAILED,
            ABORT,
            SKIPPED
        }

        public ResultEnum Result = ResultEnum.UNKNOWN;

        /// <summary>
        /// Cas zapisu polozky; DateTime.MinValue, neni-li uveden.
        /// </summary>
        public DateTime time = DateTime.MinValue;

        public virtual bool WasError
        {
            get { return Result == ResultEnum.FAILED || Result == ResultEnum.ABORT; }
        }

        public virtual bool WithErrorItems
        {
            get { return Result == ResultEnum.WITHERRORS; }
        }

        /// <summary>
        /// Vysledek z atributu "result" (jmeno hodnoty ResultEnum, bez ohledu na velikost pismen).
        /// </summary>
        internal static ResultEnum parseResult(string value)
        {
            // For example, "failed" and "FAILED" both give FAILED, while null or an unknown name
            // falls through to UNKNOWN.
            foreach (ResultEnum result in Enum.GetValues(typeof(ResultEnum)))
                if (string.Equals(result.ToString(), value, StringComparison.OrdinalIgnoreCase))
                    return result;
            return ResultEnum.UNKNOWN;
        }

        internal static DateTime parseTime(string value)
        {
            DateTime result;
            // The text is parsed with the invariant culture. Missing or unparseable text gives
            // DateTime.MinValue, which the rest of the code treats as no time.
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            return DateTime.MinValue;
        }

        internal virtual void load(XmlNode node, Quaretix.InShop.Designer.Languages.LanguageManager languageManager)
        {
            Result = parseResult(Functions.getNodeValue(node, "@result"));
            time = parseTime(Functions.getNodeValue(node, "@time"));
        }
    }
}
