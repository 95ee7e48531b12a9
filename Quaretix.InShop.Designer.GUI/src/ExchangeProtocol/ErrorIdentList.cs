using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Pravidla pro rozpoznani chyb nactena pro jeden jazyk (LangCode).
    /// </summary>
    internal class ErrorIdentList : List<ErrorIdent>
    {
        public string LangCode;
    }
}
