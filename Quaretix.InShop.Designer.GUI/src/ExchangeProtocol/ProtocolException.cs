using System.Xml;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Vyjimka, kterou skoncila akce vymeny (uzel EXCEPTION se stejnymi prvky jako chybna
    /// polozka: strError, strErrorDescription, strAction...). Druh chyby se urci stejnymi
    /// pravidly jako u chybnych polozek (ErrorItem).
    /// </summary>
    public class ProtocolException : ProtocolItem
    {
        public string Name;
        public string Description;
        public ErrorTypeEnum knownErrorType;
        public string knownErrorTypeStr;
        public string errorRemark;
        public RemarksTable remarksTable;

        public override bool WasError
        {
            get { return true; }
        }

        internal override void load(XmlNode node, Quaretix.InShop.Designer.Languages.LanguageManager languageManager)
        {
            base.load(node, languageManager);
            Result = ResultEnum.FAILED;

            ErrorItem item = new ErrorItem(languageManager);
            item.load(node);
            Name = string.IsNullOrEmpty(item.Caption) ? item.ErrorType : item.Caption;
            Description = item.Description;
            knownErrorType = item.knownErrorType;
            knownErrorTypeStr = item.knownErrorTypeStr;
            if (string.IsNullOrEmpty(knownErrorTypeStr) && knownErrorType != ErrorTypeEnum.UNKNOWN)
                knownErrorTypeStr = knownErrorType.ToString();
            errorRemark = item.errorRemark;
            remarksTable = item.remarksTable;
        }
    }
}
