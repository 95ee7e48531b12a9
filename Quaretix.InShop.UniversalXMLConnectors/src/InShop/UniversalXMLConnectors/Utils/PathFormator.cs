/*
 * Expands placeholders in a text, such as a file path, using one UniversalBinding. Metadata names
 * written as {::name::} and parameter identifiers written as {:id:} are looked up on the binding
 * and replaced by their values. Format runs FormatInternal twice, metadata first and parameters
 * second, so a metadata value that itself contains a {:id:} placeholder is expanded in the second
 * pass. An unknown name or a malformed placeholder throws ArgumentException, so callers get either
 * a fully expanded string or an exception.
 */
using System;
using System.Linq;
using System.Text;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.UniversalXMLConnectors.Utils
{
    public class PathFormator
    {
        #region Constants

        public static string SpecParameter_empty = "empty";

        public static string SpecMetadata_output_file = "output_file";

        public static string ParametrStartSeparator = "{:";
        public static string ParametrEndSeparator = ":}";

        /// <summary>
        /// The markers are public static fields that are not read-only, so assigning one changes
        /// how every later Format call parses its input.
        /// </summary>
        public static string MetadataStartSeparator = "{::";
        public static string MetadataEndSeparator = "::}";

        #endregion Constants

        #region Publics Methods

        /// <summary>
        /// Replaces metadata placeholders {::name::} first, then parameter placeholders {:id:}; the
        /// order matters because "{::" also begins with "{:".
        /// </summary>
        public static string Format(string source, UniversalBinding ub)
        {
            // For a null or empty source the result is null, not an empty string.
            string result = null;

            if (!String.IsNullOrEmpty(source))
            {
                result = FormatInternal(source, new string[] { MetadataStartSeparator }, new string[] { MetadataEndSeparator }, ub, false);

                result = FormatInternal(result, new string[] { ParametrStartSeparator }, new string[] { ParametrEndSeparator }, ub, true);
            }
            return result;
        }

        #endregion

        #region Privates methods

        /// <summary>
        /// Splits on the start marker, then splits each piece on the end marker. A piece with two
        /// end markers is malformed, and an empty name such as "{::}" just keeps the trailing text.
        /// </summary>
        private static string FormatInternal(string source, string[] separatorStart, string[] separatorEnd, UniversalBinding ub, bool bParameters)
        {
            StringBuilder lres = new StringBuilder();

            string[] names = source.Split(separatorStart, StringSplitOptions.None);

            foreach (string name in names)
            {
                // The piece before the first start marker goes through the same check, so if it
                // holds an end marker, its leading text is also treated as a name.
                string[] splName = name.Split(separatorEnd, StringSplitOptions.None);
                if (splName.Length > 2)
                {
                    throw new ArgumentException(String.Format("Input \"{0}\" has invalid format!", source));
                }
                else if (splName.Length == 1)
                {
                    lres.Append(splName[0]);
                }
                else
                {
                    if (!String.IsNullOrEmpty(splName[0]))
                    {
                        if (bParameters)
                        {                            
                            // An unknown identifier throws instead of leaving the placeholder in
                            // place.
                            Parameter param = ub.GetParameterByIdentifier(splName[0]);
                            if (param == null)
                            {
                                throw new ArgumentException(String.Format("Parameter identifier \"{0}\" not exist!", splName[0]));
                            }                           
                            lres.Append(param.Value);
                        }
                        else
                        {
                            Metadata md = ub.GetMetadataByName(splName[0]);
                            if (md == null )
                            {
                                throw new ArgumentException(String.Format("Metadata name \"{0}\" not exist!", splName[0]));
                            }
                            lres.Append(md.Value);
                        }
                    }
                    // The text after the end marker is kept. For example, in the parameter pass
                    // the piece "id:}.xml" gives the name "id", so the parameter value is appended
                    // and then ".xml".
                    lres.Append(splName[1]);
                }
            }
            return lres.ToString();
        }

        #endregion Privates methods
    }
}
