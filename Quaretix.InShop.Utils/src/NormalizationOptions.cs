/*
 * Options bag with public fields: a case setting, substitute strings, one ConversionAction for
 * each field named after a Unicode character category plus Forbidden, and a list of forbidden
 * punctuation characters. Only the list is initialized; every other field starts at its language
 * default.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.Utils
{
    public class NormalizationOptions
    {
        public CharactersCase CaseConversion;
        public string SymbolsSubstitute;
        public string SymbolsForbiddenSubstitute;
        public string SymbolsUntouched;
        public string SpacesSubstitute;
        public ConversionAction ClosePunctuation;
        public ConversionAction ConnectorPunctuation;
        public ConversionAction Control;
        public ConversionAction CurrencySymbol;
        public ConversionAction DashPunctuation;
        public ConversionAction DecimalDigitNumber;
        public ConversionAction EnclosingMark;
        public ConversionAction FinalQuotePunctuation;
        public ConversionAction Format;
        public ConversionAction InitialQuotePunctuation;
        public ConversionAction LetterNumber;
        public ConversionAction LineSeparator;
        public ConversionAction MathSymbol;
        public ConversionAction ModifierLetter;
        public ConversionAction ModifierSymbol;
        public ConversionAction NonSpacingMark;
        public ConversionAction OpenPunctuation;
        public ConversionAction OtherLetter;
        public ConversionAction OtherNotAssigned;
        public ConversionAction OtherNumber;
        public ConversionAction OtherPunctuation;
        public ConversionAction OtherSymbol;
        public ConversionAction ParagraphSeparator;
        public ConversionAction PrivateUse;
        public ConversionAction SpaceSeparator;
        public ConversionAction SpacingCombiningMark;
        public ConversionAction Surrogate;
        public ConversionAction TitlecaseLetter;
        public ConversionAction Forbidden;
        public List<char> ForbiddenOtherPunctuation;

        public NormalizationOptions()
        {
            // Created here so callers can add characters without a null check; the string fields
            // stay null and the enum fields keep their zero value until set.
            ForbiddenOtherPunctuation = new List<char>();
        }

    }
}
