using System.Collections;
using System.Text;

namespace Quaretix.InShop.CSSParser
{
    /// <summary>
    /// Jedna cast HTML (tag, text nebo komentar) precetena HTMLParserem.
    /// </summary>
    public class HTMLChunk
    {
        /// <summary>druh casti</summary>
        public HTMLChunkType oType;

        /// <summary>jmeno tagu malymi pismeny (u textu a komentare prazdne)</summary>
        public string sTag = string.Empty;

        /// <summary>
        /// text casti; u tagu a komentare puvodni HTML, jen je-li zapnuto HTMLParser.bKeepRawHTML
        /// </summary>
        public string oHTML = string.Empty;

        /// <summary>
        /// parametry tagu (jmeno malymi pismeny -> hodnota) v rezimu hashovani (HTMLParser.SetChunkHashMode(true)),
        /// jinak null
        /// </summary>
        public Hashtable oParams;

        /// <summary>jmena parametru tagu v poradi, v jakem jsou v tagu (malymi pismeny)</summary>
        public string[] sParams = new string[0];

        /// <summary>hodnoty parametru tagu (k sParams); parametr bez hodnoty ma null</summary>
        public string[] sValues = new string[0];

        /// <summary>pocet parametru tagu</summary>
        public int iParams;

        /// <summary>tag je uzavren primo v sobe (&lt;br /&gt;)</summary>
        public bool bEndClosure;

        /// <summary>
        /// Hodnota parametru tagu (jmeno bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public string GetParam(string name)
        {
            for (int i = 0; i < iParams; i++)
                if (string.Compare(sParams[i], name, true) == 0)
                    return sValues[i];
            return null;
        }

        /// <summary>
        /// Nastavi hodnotu parametru tagu (existujici prepise, jinak ho prida na konec).
        /// </summary>
        public void SetParam(string name, string value)
        {
            string key = name.ToLower();
            if (oParams != null)
                oParams[key] = value;
            for (int i = 0; i < iParams; i++)
            {
                if (sParams[i] == key)
                {
                    sValues[i] = value;
                    return;
                }
            }
            string[] names = new string[iParams + 1];
            string[] values = new string[iParams + 1];
            sParams.CopyTo(names, 0);
            sValues.CopyTo(values, 0);
            names[iParams] = key;
            values[iParams] = value;
            sParams = names;
            sValues = values;
            iParams++;
        }

        /// <summary>
        /// HTML tagu sestavene z jeho jmena a parametru (hodnoty v uvozovkach); u textu a komentare oHTML.
        /// </summary>
        public string GenerateHTML()
        {
            if (oType == HTMLChunkType.close)
                return "</" + sTag + ">";
            if (oType != HTMLChunkType.open)
                return oHTML;

            StringBuilder sb = new StringBuilder();
            sb.Append('<').Append(sTag);
            for (int i = 0; i < iParams; i++)
            {
                sb.Append(' ').Append(sParams[i]);
                if (sValues[i] != null)
                    sb.Append("=\"").Append(sValues[i].Replace("\"", "&quot;")).Append('"');
            }
            if (bEndClosure)
                sb.Append(" /");
            sb.Append('>');
            return sb.ToString();
        }
    }
}
