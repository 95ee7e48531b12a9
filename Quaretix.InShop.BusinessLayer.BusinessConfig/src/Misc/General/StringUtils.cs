using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;
using System.IO;
using System.Globalization;
using System.Linq;

namespace Quaretix.InShop.Misc.General
{
    /// <summary>
    /// Trida implementujici obecne necloenove funkce pro ovladani retezcu.
    /// </summary>
    public static class StringUtils
    {

        /// <summary>
		/// Provede konverzi z objektu na retezec s detekci hodnoty NULL. Pokud je hodnota 'Str' NULL,
        /// pak je vracen objekt 'Default'. V opacnem pripade se pretypuje 'Str' na 'string' a vrati se.
		/// </summary>
        /// <param name="Str">Textovy retezec.</param>
        /// <param name="Default">Defaultni textovy retezec.</param>
		/// <returns>Vraci textovou hodnotu vstupniho argumentu nebo defaultni retezec pokud je vstupni NULL</returns>
		public static string IsNull(object Str, string Default)
        {
			// Only null is replaced by the default; any other value is cast, so a non-string
			// object throws InvalidCastException instead of being converted.
			if(Str == null)
				return Default;

            return (string) Str;
        }

        
        /// <summary>
		/// Provede konverzi z objektu na retezec s detekci hodnoty NULL. Pokud je hodnota 'Str' NULL,
        /// pak je vracen retezec 'StrOriginal', ktery se specifikuje jako dalsi parametr. Pokud i ten je NULL, pak je
        /// vracen retezec Default. V opacnem pripade se pretypuje 'Str' na 'string' a vrati.
        /// Rozdil mezi Default-Empty a OriginalHodnota-Default spociva v tom,
        /// ze v prvnim pripade se jedna o urcite nehezky SQL string-popis
        /// u ktereho nema smysl pokracovat (duvod pro Exception),
        /// v druhem pripade pak u vypisu treba by se jmenem souboru je spravne pouzit i Default="".
        /// </summary>
        /// <param name="Str">Textovy retezec.</param>
        /// <param name="StrOriginal">Originalni textovy retezec.</param>
        /// <param name="Default">Defaultni textovy retezec.</param>
        /// <returns>Vraci originalni hodnotu 'Str' a pokud je NULL, pak hodnotu 'Default'.</returns>
        public static string IsNull(object Str,object StrOriginal, string Default)
        {
            // Fallback chain is Str, then StrOriginal, then Default; an empty string in Str is
            // returned as is and does not fall through.
            if (Str == null)
                return IsNull(StrOriginal, Default);

            return (string) Str;
        }

        /// <summary>
		/// Funkce je stejna jako funkce IsNull pouze s tim rozdilem, 
		/// pokud Str je prazdny retezec, vraci vychozi text.
		/// </summary>
		/// <param name="Str">Textovy retezec.</param>
        /// <param name="Default">Defaultni hodnota textoveho retezce</param>
        /// <returns>Vraci originalni retezec nebo defaultni v pripade ze je prazdny</returns>
        public static string IsNullOrEmpty(string Str, string Default)
        {
			if(string.IsNullOrEmpty(Str))
				return Default;

            return Str;
        }

        /// <summary>
		/// Funkce je stejna jako funkce IsNull pouze s tim rozdilem, 
		/// pokud Str je prazdny retezec, vraci vychozi text a pokud je i vychozi prazdny tak vraci vychozi text OriginalHodnotu.
		/// </summary>
		/// <param name="Str">Textovy retezec.</param>
        /// <param name="StrOriginal">Originalni textovy retezec.</param>
        /// <param name="Default">Defaultni hodnota textoveho retezce</param>
        /// <returns>Vraci originalni retezec nebo originalni defaultni v pripade ze je prazdny</returns>
        public static string IsNullOrEmpty(string Str, string StrOriginal, string Default)
        {
			// Empty and null are treated alike at both levels, so "" for Str and StrOriginal
			// yields Default.
			if(string.IsNullOrEmpty(Str))
				return IsNullOrEmpty(StrOriginal, Default);

            return Str;
        }

        
        /// <summary>
        /// Pokud objekt je NULL, vraci NULL.
        /// Jinak se vola funkce ToString daneho objektu.
        /// </summary>
        /// <param name="Obj">Objekt.</param>
        /// <returns>Vraci textovy retezec daneho objektu, pokud je NULL, vraci NULL.</returns>
        public static string SafeToString(object Obj)
        {
            if (Obj == null)
                return null;

            return Obj.ToString();
        }

        /// <summary>
        /// Provede kopirovani daneho retezce. Index pocatecnho retezce startujici s hodnotou 0.
        /// </summary>
        /// <param name="Str">Textovy retezec.</param>
        /// <param name="StartPos">Pocatecni pozice pocatecniho znaku pro kopirovani.</param>
        /// <param name="EndPos">Posledni pozice posledniho znaku pro kopirovani.</param>
        /// <returns>Vraci zkopirovany textovy retezec.</returns>
        public static string CopySubstring(string Str, int StartPos, int EndPos)
        {
            // Returns "" for null, empty or reversed bounds; EndPos is inclusive. A negative start
            // is clamped to 0 and an end past the string to its last char, so "abcdef" with 2..10
            // gives "cdef". A StartPos at or past the length still throws.
            if (string.IsNullOrEmpty(Str) || StartPos > EndPos)
                return "";

            int Start = Math.Max(StartPos, 0);
            return Str.Substring(Start, Math.Min(EndPos, Str.Length - 1) - Start + 1);
        }

        public static StringBuilder RemoveDiacritics(string s)
        {
            // FormD splits accented letters into base letter plus combining marks, so dropping the
            // NonSpacingMark chars leaves the bare letter, for example "č" becomes "c".
            s = s.Normalize(NormalizationForm.FormD);

            StringBuilder result = new StringBuilder();
            
            for (int i = 0; i < s.Length; i++)
                if (CharUnicodeInfo.GetUnicodeCategory(s[i]) != UnicodeCategory.NonSpacingMark) result.Append(s[i]);

            return result;
        }

        public static string RemoveDiacriticsStr(string s)
        {
            return RemoveDiacritics(s).ToString();
        }

        /// <summary>
        /// Applies one ConversionAction to a character. When ForbiddenChars contains C,
        /// ForbiddenAction wins and the recursion passes null for the list, so it goes at most one
        /// level deep.
        /// </summary>
        static void ProcessCharacter(char C, StringBuilder SB, ConversionAction Action, string Substitute, List<char> ForbiddenChars, ConversionAction ForbiddenAction, string ForbiddenSubstitute)
        {
            switch (Action)
            {
                case ConversionAction.KeepUnchanged:
                    if (ForbiddenChars == null)
                        SB.Append(C);
                    else
                    {
                        if (ForbiddenChars.Contains(C))
                            ProcessCharacter(C, SB, ForbiddenAction, ForbiddenSubstitute, null, ConversionAction.Remove, "");
                        else
                            SB.Append(C);
                    }

                    break;

                case ConversionAction.Remove:
                    //nedelame nic
                    break;

                case ConversionAction.Replace:
                    if (ForbiddenChars == null)
                    { 
                        // A null Substitute under Replace drops the character, which makes it act
                        // like Remove.
                        if(Substitute != null)
                            SB.Append(Substitute);
                    }
                    else
                    {
                        if (ForbiddenChars.Contains(C))
                            ProcessCharacter(C, SB, ForbiddenAction, ForbiddenSubstitute, null, ConversionAction.Remove, "");
                        else
                        {
                            if (Substitute != null)
                                SB.Append(Substitute);
                        }
                    }

                    break;

            }

        }

        /// <summary>
        /// Decomposes to FormD, maps each char by Unicode category through Options, then recomposes
        /// to FormC. Marks kept by Options are rejoined to their letters; removed marks leave plain
        /// letters.
        /// </summary>
        public static string Normalize(string S, NormalizationOptions Options)
        {
            StringBuilder Result = new StringBuilder();

            // Null or empty input gives an empty string, never null.
            if (string.IsNullOrEmpty(S))
                return string.Empty;

            string Norm = S.Normalize(NormalizationForm.FormD);
            UnicodeCategory Category;
            char C;

            char Previous = '\0'; //znak pred aktualne zpracovavanym znakem
            char Next = '\0'; //znak za aktualne zpracovavanym znakem
            for (int i = 0; i < Norm.Length; i++)
            {
                C = Norm[i];
                Category = Char.GetUnicodeCategory(C);
                if (i > 0)
                    Previous = Norm[i-1];
                // Next is reset to '\0' on the last char, so the decimal comma check below cannot
                // see a value left over from an earlier step.
                if (i < Norm.Length - 1)
                    Next = Norm[i + 1];
                else
                    Next = '\0';

                // Characters listed in SymbolsUntouched bypass every category rule, including case
                // conversion and the forbidden list.
                if (Options.SymbolsUntouched.IndexOf(C) >= 0)
                {
                    Result.Append(C);
                    continue;
                }

                switch (Category)
                {
                    case UnicodeCategory.ClosePunctuation:
                        ProcessCharacter(C, Result, Options.ClosePunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.ConnectorPunctuation:
                        ProcessCharacter(C, Result, Options.ConnectorPunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.Control:
                        ProcessCharacter(C, Result, Options.Control, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.CurrencySymbol:
                        ProcessCharacter(C, Result, Options.CurrencySymbol, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.DashPunctuation:
                        ProcessCharacter(C, Result, Options.DashPunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.DecimalDigitNumber:
                        ProcessCharacter(C, Result, Options.DecimalDigitNumber, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.EnclosingMark:
                        ProcessCharacter(C, Result, Options.EnclosingMark, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.FinalQuotePunctuation:
                        ProcessCharacter(C, Result, Options.FinalQuotePunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.Format:
                        ProcessCharacter(C, Result, Options.Format, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.InitialQuotePunctuation:
                        ProcessCharacter(C, Result, Options.InitialQuotePunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.LetterNumber:
                        ProcessCharacter(C, Result, Options.LetterNumber, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.LineSeparator:
                        // Line, paragraph and space separators use SpacesSubstitute, while the
                        // other categories use SymbolsSubstitute.
                        ProcessCharacter(C, Result, Options.LineSeparator, Options.SpacesSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.LowercaseLetter:
                        // Lowercase letters are only changed for Uppercase conversion and are
                        // never removed or replaced.
                        if (Options.CaseConversion == CharactersCase.Uppercase)
                            Result.Append(Char.ToUpperInvariant(C));
                        else
                            Result.Append(C);
                        break;

                    case UnicodeCategory.MathSymbol:
                        // Only MathSymbol and OtherPunctuation look at the
                        // ForbiddenOtherPunctuation list; the other categories pass null and skip
                        // it.
                        ProcessCharacter(C, Result, Options.MathSymbol, Options.SymbolsSubstitute, Options.ForbiddenOtherPunctuation, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.ModifierLetter:
                        ProcessCharacter(C, Result, Options.ModifierLetter, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.ModifierSymbol:
                        ProcessCharacter(C, Result, Options.ModifierSymbol, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.NonSpacingMark:
                        ProcessCharacter(C, Result, Options.NonSpacingMark, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.OpenPunctuation:
                        ProcessCharacter(C, Result, Options.OpenPunctuation, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.OtherLetter:
                        ProcessCharacter(C, Result, Options.OtherLetter, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    // The default label shares this branch, so a category without its own case
                    // falls back to the OtherNotAssigned action.
                    case UnicodeCategory.OtherNotAssigned:
                    default:
                        ProcessCharacter(C, Result, Options.OtherNotAssigned, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.OtherNumber:
                        ProcessCharacter(C, Result, Options.OtherNumber, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.OtherPunctuation:
                        // A comma between two digits, as in "3,5", counts as a decimal point only
                        // when DecimalPoint is Replace; commas elsewhere follow OtherPunctuation.
                        if (
                                (C == ',')
                                && (Options.DecimalPoint == ConversionAction.Replace)
                                && (Char.IsDigit(Previous))
                                && (Next != '\0') && Char.IsDigit(Next)
                            )
                        {
                            ProcessCharacter(C, Result, Options.DecimalPoint, Options.DecimalPointSubstitute, Options.ForbiddenOtherPunctuation, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        }
                        else
                            ProcessCharacter(C, Result, Options.OtherPunctuation, Options.SymbolsSubstitute, Options.ForbiddenOtherPunctuation, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        
                        break;

                    case UnicodeCategory.OtherSymbol:
                        ProcessCharacter(C, Result, Options.OtherSymbol, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.ParagraphSeparator:
                        ProcessCharacter(C, Result, Options.ParagraphSeparator, Options.SpacesSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.PrivateUse:
                        ProcessCharacter(C, Result, Options.PrivateUse, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.SpaceSeparator:
                        ProcessCharacter(C, Result, Options.SpaceSeparator, Options.SpacesSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.SpacingCombiningMark:
                        ProcessCharacter(C, Result, Options.SpacingCombiningMark, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.Surrogate:
                        ProcessCharacter(C, Result, Options.Surrogate, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.TitlecaseLetter:
                        ProcessCharacter(C, Result, Options.TitlecaseLetter, Options.SymbolsSubstitute, null, Options.Forbidden, Options.SymbolsForbiddenSubstitute);
                        break;

                    case UnicodeCategory.UppercaseLetter:
                        if (Options.CaseConversion == CharactersCase.Lowercase)
                            Result.Append(Char.ToLowerInvariant(C));
                        else
                            Result.Append(C);
                        break;

                }

            }

            return Result.ToString().Normalize(NormalizationForm.FormC);

        }

        /// <summary>
        /// Spojuje jmeno souboru s priponou.
        /// </summary>
        /// <param name="FileName">Nazev souboru.</param>
        /// <param name="Extension">Pripona souboru.</param>
        /// <returns>Vraci nazev souboru s priponou.</returns>
        public static string CombineFileNameExtension(string FileName, string Extension)
        {
            // A null file name becomes "". The dot is only added when an extension is present, so
            // ("a", "") gives "a" and ("a", "txt") gives "a.txt".
            if (string.IsNullOrEmpty(Extension))
                return IsNull(FileName, "");

            return IsNull(FileName, "") + "." + Extension;
        }

        /// <summary>
        /// Zabali dany retezec do zavorky dane parametrem 'Brackets'.
        /// </summary>
        /// <param name="Str">Textovy retezec.</param>
        /// <param name="Brackets">Typ zavorky.</param>
        /// <returns>Vraci dany retezec zabaleny do prislusne zavorky.</returns>
        public static string EncloseIntoBrackets(string Str, BracketsType Brackets)
        {
            string Result = IsNull(Str, "");
            switch (Brackets)
            {
                case BracketsType.NoBrackets:
                    return Result;

                case BracketsType.Parenthesis:
                    return "(" + Result + ")";

                case BracketsType.Brackets:
                    return "[" + Result + "]";

                case BracketsType.Braces:
                    return "{" + Result + "}";

                case BracketsType.Chevrons:
                    return "<" + Result + ">";

                default:
                    return Result;

            }

        }

        /// <summary>
        /// Provede extrakci textu z retezce ohraniceneho dveme zavorkami, ktere jsou dany parametrem 'Brackets'.
        /// </summary>
        /// <param name="Str">Nazev textoveho retezce.</param>
        /// <param name="Brackets">Typ zavorky.</param>
        /// <returns>Vraci text z textoveho retezce ohraniceneho prislusnou dvojici zavorek.</returns>
        public static string GetTextFromBrackets(string Str, BracketsType Brackets)
        {
            if (Str == null)
                return null;

            if (Brackets == BracketsType.NoBrackets)
            {
                return Str;
            }

            // Both positions come from LastIndexOf, so "(a)(b)" returns "b". When the last opening
            // bracket follows the last closing one, the result is null.
            int StartPos = Str.LastIndexOf(GetStartingBracket(Brackets));
            int EndPos = Str.LastIndexOf(GetEndingBracket(Brackets));

            if (StartPos >= 0 && EndPos >= 0 && EndPos > StartPos)
            {
                // Adjacent brackets "()" pass EndPos-1 < StartPos+1 to CopySubstring, which then
                // returns "".
                return CopySubstring(Str, StartPos + 1, EndPos - 1);
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Vraci zacinajici zavorku pro dany typ zavorky.
        /// </summary>
        /// <param name="Bracket">Zavorka.</param>
        /// <returns>Vraci zacinajici zavorku pro dany typ zavorky.</returns>
        public static char GetStartingBracket(BracketsType Bracket)
        {
            switch (Bracket)
            {
                // NoBrackets maps to a space, so callers that look for these chars will search for
                // spaces.
                case BracketsType.NoBrackets:
                    //prozatim dame jen medzeru
                    return ' ';

                case BracketsType.Parenthesis:
                    return '(';

                case BracketsType.Brackets:
                    return '[';

                case BracketsType.Braces:
                    return '{';

                case BracketsType.Chevrons:
                    return '<';

                default:
                    return ' ';

            }

        }

        /// <summary>
        /// Vraci ukoncujici zavorku pro danou zavorku.
        /// </summary>
        /// <param name="Bracket">Zavorka.</param>
        /// <returns>Vraci ukoncujici zavorku pro danou zavorku.</returns>
        public static char GetEndingBracket(BracketsType Bracket)
        {
            switch (Bracket)
            {
                case BracketsType.NoBrackets:
                    //prozatim dame jen medzeru
                    return ' ';

                case BracketsType.Parenthesis:
                    return ')';

                case BracketsType.Brackets:
                    return ']';

                case BracketsType.Braces:
                    return '}';

                case BracketsType.Chevrons:
                    return '>';

                default:
                    return ' ';

            }

        }

        /// <summary>
        /// Vraci ukoncujici zavorku pro danou zavorku.
        /// </summary>
        /// <param name="StartingBracket">Zacinajici zavorka.</param>
        /// <returns>Vraci ukoncujici zavorku pro danou zavorku.</returns>
        public static char GetEndingBracket(char StartingBracket)
        {
            switch (StartingBracket)
            {

                case '(':
                    return ')';

                case '[':
                    return ']';

                case '{':
                    return '}';

                case '<':
                    return '>';

                default:
                    // Only the four opening brackets are accepted; a closing bracket or any other
                    // char throws.
                    throw new ArgumentException("Argument '" + StartingBracket + "' neni uvozovaci zavorka.");

            }

        }

        /// <summary>
        /// Vraci typ zavorky pro danou zavorku.
        /// </summary>
        /// <param name="Bracket">Zavorka.</param>
        /// <returns>Vraci typ zavorky pro danou zavorku.</returns>
        public static BracketsType GetBracketType(char Bracket)
        {

            switch (Bracket)
            {

                case '(':
                case ')':
                    return BracketsType.Parenthesis;

                case '[':
                case ']':
                    return BracketsType.Brackets;

                case '{':
                case '}':
                    return BracketsType.Braces;

                case '<':
                case '>':
                    return BracketsType.Chevrons;

            }

            // Any character other than the eight bracket chars maps to NoBrackets.
            return BracketsType.NoBrackets;

        }

        /// <summary>
        /// Vraci 'True' v pripade, ze argument 'Bracket' je zahajujici zavorka, jinak vraci 'False'.
        /// </summary>
        /// <param name="Bracket">Zavorka.</param>
        /// <returns>Vraci 'True' v pripade, je-li argument 'Bracket' zahajujici zavorka, jinak vraci 'False'.</returns>
        public static bool IsStartingBracket(char Bracket)
        {
            switch (Bracket)
            {

                case '(':
                case '<':
                case '[':
                case '{':
                    return true;

                case ')':
                case '>':
                case ']':
                case '}':
                    return false;

                default:
                    // Throws for any non-bracket char, so callers must pass one of the eight
                    // bracket chars; DivideByBrackets only passes chars found by IndexOfAny on
                    // that set.
                    throw new ArgumentException("Argument '" + Bracket + "' neni zavorka.");

            }

        }

        /// <summary>
        /// Provede rozdeleni textoveho retezce 'Str' na dva dilci podretezce 'FirstPart' a
        /// 'SecondPart', a to na zaklade dane delici hodnoty 'Divider'. Dale se urci od zacatku
        /// ci od konce se ma rozdeleni provadet, a to na zaklade argumentu 'FromBeginning'. Pokud
        /// se 'Divider' nenajde, vraci se 'False'.
        /// </summary>
        /// <param name="Str">Textovy retezec.</param>
        /// <param name="Divider">Delici textovy retezec.</param>
        /// <param name="FromBeginning">Priznak rozdelovani textoveho retezce od zacatku.</param>
        /// <param name="FirstPart">Vystupni prvni cast retezce.</param>
        /// <param name="SecondPart">Vystupni druha cast retezce.</param>
        /// <returns>Pokud se 'Divider' nenajde vraci se 'False' a pokud je navratova hodnota cista vraci se 'True'.</returns>
        public static bool Divide(string Str, string Divider, bool FromBeginning, out string FirstPart, out string SecondPart)
        {
            string StrToDivide = IsNull(Str, "");
            string Delimiter = IsNull(Divider, "");

            // Empty or null input gives two empty parts and false.
            if (StrToDivide == string.Empty)
            {
                FirstPart = string.Empty;
                SecondPart = string.Empty;
                return false;
            }

            // With no delimiter the whole string goes to FirstPart when FromBeginning is set, else
            // to SecondPart, and the result is false. A missing delimiter below gets the same
            // split.
            if (Delimiter == string.Empty)
            {
                if (FromBeginning)
                {
                    FirstPart = StrToDivide;
                    SecondPart = string.Empty;
                }
                else
                {
                    FirstPart = string.Empty;
                    SecondPart = StrToDivide;
                }

                return false;
            }

            int Position;
            if (FromBeginning)
                Position = StrToDivide.IndexOf(Delimiter);
            else
                Position = StrToDivide.LastIndexOf(Delimiter);

            if (Position >= 0)
            {
                FirstPart = StrToDivide.Substring(0, Position);
                // The delimiter is excluded from both parts; "a=b=c" with "=" gives "a"/"b=c" from
                // the beginning and "a=b"/"c" from the end.
                SecondPart = StrToDivide.Substring(Position + Delimiter.Length, StrToDivide.Length - Position - Delimiter.Length);
                return true;
            }

            if (FromBeginning)
            {
                FirstPart = StrToDivide;
                SecondPart = string.Empty;
            }
            else
            {
                FirstPart = string.Empty;
                SecondPart = StrToDivide;
            }

            return false;

        }

        /// <summary>
        /// Provede rozdeleni textoveho retezce 'Str' na dva dilci podretezce 'FirstPart' a
        /// 'SecondPart', a to na zaklade pozice a delky retezce, kde se deleni provadi.
        /// </summary>
        /// <param name="Str">Textovy retezec.</param>
        /// <param name="DividerPos">Pozice delici hodnoty.</param>
        /// <param name="DividerLength">Delka delici hodnoty.</param>
        /// <param name="FirstPart">Vystupni prvni cast retezce.</param>
        /// <param name="SecondPart">Vystupni druha cast retezce.</param>
        /// <returns>Pokud se retezec vstupuji rovny NULL, vraci se 'False' a pokud je navratova hodnota cista vraci se 'True'.</returns>
        public static bool Divide(string Str, int DividerPos, int DividerLength, out string FirstPart, out string SecondPart)
        {
            string StrToDivide = IsNull(Str, "");

            bool Result = false;

            if (StrToDivide == string.Empty)
            {
                FirstPart = string.Empty;
                SecondPart = string.Empty;
                return false;
            }

            Result = true;
            // Position and length are clamped instead of throwing. For "abcdef" with pos 2 and
            // length 1 the parts are "ab" and "def"; a pos past the end gives the whole string and
            // "".
            if (DividerPos <= 0)
                FirstPart = string.Empty;
            else
                if (DividerPos >= StrToDivide.Length)
                    FirstPart = StrToDivide;
                else
                    FirstPart = StrToDivide.Substring(0, DividerPos);

            if (DividerPos + DividerLength >= StrToDivide.Length)
                SecondPart = string.Empty;
            else
                if (DividerPos + DividerLength <= 0)
                    SecondPart = StrToDivide;
                else
                    SecondPart = StrToDivide.Substring(DividerPos + DividerLength, StrToDivide.Length - DividerPos - DividerLength);

            return Result;
        }

        /// <summary>
        /// Vraci dany znak jako textovy retezec.
        /// </summary>
        /// <param name="C">Textovy retezec v podobe znaku, ktery se ma prevest na textovy retezec.</param>
        /// <returns>Vraci dany znak jako textovy retezec.</returns>
        public static string CharToString(char C)
        {
            return C.ToString() ?? "";
        }

        /// <summary>
        /// Divides strings by brackets. If a string contains a starting bracket and an ending bracket delimiting part of it, list of strings
        /// containing non-bracketed text and a text in brackets, separately, is returned.
        /// </summary>
        /// <param name="Str">String to be divided</param>
        /// <returns>A list of strings, each containing a part of the original string and the type of brackets delimiting it, if any.</returns>
        public static List<StringInBrackets> DivideByBrackets(string Str)
        {

            List<StringInBrackets> Result = new List<StringInBrackets>();
            char[] SearchedChars = { '(', '[', '{', '<', '>', ')', ']', '}' };
            int Pos = 0;
            int IterationPos = -1;
            int ParenthPos = -1, BracketsPos= - 1, BracesPos = -1, ChevronsPos = -1;
            int MinPos = 0;
            bool IterateFurther = false;

            if (Str == null)
                return Result;

            while (!IterateFurther && IterationPos < Str.Length)
            {
                // The search starts one past the previous hit. The -1 start value makes the first
                // search begin at index 0.
                IterationPos = Str.IndexOfAny(SearchedChars, IterationPos + 1);
                if (IterationPos >= 0)
                {
                    if (IsStartingBracket(Str[IterationPos]))
                    {
                        switch (GetBracketType(Str[IterationPos]))
                        {
                            case BracketsType.Parenthesis:
                                // A repeated opening bracket of the same type overwrites the
                                // earlier position, so the innermost, latest one pairs with the
                                // next closing bracket.
                                ParenthPos = IterationPos;
                                break;
                            case BracketsType.Brackets:
                                BracketsPos = IterationPos;
                                break;
                            case BracketsType.Braces:
                                BracesPos = IterationPos;
                                break;
                            case BracketsType.Chevrons:
                                ChevronsPos = IterationPos;
                                break;
                        }
                    }
                    else
                    {
                        bool Found = false;
                        switch (GetBracketType(Str[IterationPos]))
                        {
                            case BracketsType.Parenthesis:
                                // A closing bracket with no open bracket of its type is ignored
                                // and stays inside the surrounding plain text.
                                if (ParenthPos >= 0)
                                {
                                    MinPos = ParenthPos;
                                    Found = true;
                                }
                                break;
                            case BracketsType.Brackets:
                                if (BracketsPos >= 0)
                                {
                                    MinPos = BracketsPos;
                                    Found = true;

                                }
                                break;
                            case BracketsType.Braces:
                                if (BracesPos >= 0)
                                {
                                    MinPos = BracesPos;
                                    Found = true;

                                }
                                break;
                            case BracketsType.Chevrons:
                                if (ChevronsPos >= 0)
                                {
                                    MinPos = ChevronsPos;
                                    Found = true;
                                }
                                break;
                        }
                        if (Found)
                        {
                            // Text before the opening bracket is only emitted when it is not
                            // empty, so "(a)" gives a single bracketed item.
                            if (Pos < MinPos)
                                Result.Add(new StringInBrackets(CopySubstring(Str, Pos, MinPos - 1), BracketsType.NoBrackets));
                            Result.Add(new StringInBrackets(CopySubstring(Str, MinPos + 1, IterationPos - 1), GetBracketType(Str[IterationPos])));
                            ParenthPos = -1;
                            BracketsPos = -1;
                            BracesPos = -1;
                            ChevronsPos = -1;
                            Pos = IterationPos + 1;
                        }
                    }
                }
                else
                {
                    IterateFurther = true;
                }
            }

            // Remaining text after the last match is emitted as plain, including any unmatched
            // brackets.
            if (Pos < Str.Length)
            {
                Result.Add(new StringInBrackets(CopySubstring(Str, Pos, Str.Length - 1), BracketsType.NoBrackets));
            }

            return Result;

        }

        /// <summary>
        /// Provede konverzi textoveho retezce na nullable cislo.
        /// </summary>
        /// <param name="S">Textovy retezec.</param>
        /// <returns>Vraci nullable cislo.</returns>
        public static int? ToNullableInt(string S)
        {
            if (string.IsNullOrEmpty(S))
				return null;

			int Result;
			if(int.TryParse(S, out Result))
				return Result;

			return null;
        }

        /// <summary>
		/// Provede konverzi textoveho retezce 'S' na validni hodnotu 'True' nebo 'False' a konvertuje je do boolean hodnoty.
        /// V pripade nezdaru vraci 'False', pokud probehne konverze klasicke booleanu v poradku, pak vraci 'True'.
		/// </summary>
        /// <param name="S">Textovy retezec.</param>
        /// <param name="B">Boolean hodnota.</param>
        /// <returns>Validovany boolean retezec 'B'.</returns>
        public static bool ConvertToBool(string S, out bool B)
        {
			bool Result = true;
			B = false;
			try
			{
				// Convert.ToBoolean accepts only "True" or "False", ignoring case and surrounding
				// spaces, and returns false for null. A null string therefore succeeds and sets B
				// to false.
				B = System.Convert.ToBoolean(S);
			}
			catch
			{
				Result = false;
			}
			return Result;
        }

        /// <summary>
        /// Provede konverzi textoveho retezce 'S' na validni hodnotu 'C' a konvertuje je do 'char' hodnoty.
        /// V pripade nezdaru vraci 'False', pokud probehne konverze klasicke charu v poradku, pak vraci 'True'.
        /// </summary>
        /// <param name="S">Textovy retezec.</param>
        /// <param name="C">Char hodnota.</param>
        /// <returns>Validovany char retezec 'C'.</returns>
        public static bool ConvertToChar(string S, ref char C)
        {
            bool Result = true;
            try
            {
                // Convert.ToChar needs exactly one character; null or a longer string throws and
                // leaves C unchanged.
                C = System.Convert.ToChar(S);
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Provede konverzi textoveho retezce 'S' na validni hodnotu 'I' a konvertuje je do integer hodnoty.
        /// V pripade nezdaru vraci 'False', pokud probehne konverze klasickeho inteageru v poradku, pak vraci 'True'.
        /// </summary>
        /// <param name="S">Textovy retezec.</param>
        /// <param name="I">Integer hodnota.</param>
        /// <returns>Validovany integer retezec 'I'.</returns>
        public static bool ConvertToInt(string S, out int I)
        {
            bool Result = true;
            I = 0;
            try
            {
                I = System.Convert.ToInt32(S);
            }
            catch
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Rozdeli cestu na jednotlive casti.
        /// </summary>
        /// <param name="Path">Cesta.</param>
        /// <returns>Vraci pole s jednotlivymi navazujicimi casti cesty.</returns>
        public static string[] SeparatePathParts(string Path)
        {
            // Empty segments are dropped, so "/a//b/" gives ["a","b"].
            return IsNull(Path, string.Empty).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Provede spojeni seznamu do jednoho retezce s oddelujicim znakem daneho separatoru.
        /// </summary>
        /// <param name="Separator">Spojujici znak separatoru.</param>
        /// <param name="Quotes">Textovy retezec uvozovek.</param>
        /// <param name="Objects">Seznam spojovanych vstupnich hodnot objektu.</param>
        /// <returns>Vraci spojeny seznam do jednoho retezce.</returns>
		public static string Join(string Separator, string Quotes, System.Collections.IEnumerable Objects)
		{
			StringBuilder sb = new StringBuilder();
			bool first = true;
			bool useSeparator = !string.IsNullOrEmpty(Separator);
			bool useQuotes = !string.IsNullOrEmpty(Quotes);
			// Objects must not be null, and each item must be non-null because ToString is called
			// on it.
			foreach (Object o in Objects)
			{
				// Without a separator the items are concatenated directly, and quotes are still
				// applied to each one.
				if (useSeparator)
				{
					if (first)
					{
						first = false;
					}
					else
					{
						sb.Append(Separator);
					}
				}
				if (useQuotes)
					sb.Append(Quotes);
				sb.Append(o.ToString());
				if (useQuotes)
					sb.Append(Quotes);
			}
			return sb.ToString();
		}

        /// <summary>
        /// V hlavnim retezci vlozi podretezec na pozadovane miste.
        /// </summary>
        /// <param name="Text">Hlavni retezec.</param>
        /// <param name="Substring">Podretezec ktery se vklada do hlavniho.</param>
        /// <param name="Position">Pozice na kterou se ma podretezec vlozit.</param>
        /// <returns>Vraci hlavni retezec s vlozenymi podretezci</returns>
		public static string Insert(string Text, string Substring, int Position)
        {
            StringBuilder sb = new StringBuilder(Text);
            sb.Insert(Position, Substring);

            return sb.ToString();
        }

        #region format string
        /// <summary>
        /// Vyhleda a nahradi vyskyty klicoveho paru a pokud jsou vyhledane klice ve slovniku, vrati priradenou hodnotu, pokud ne tak je ponecha nezmenene.
        /// </summary>
        /// <param name="msg">Text na nahrazeni</param>
        /// <param name="consts">Slovnik hodnot</param>
        /// <returns>Nahradni text</returns>
        public static string Format(string msg, Dictionary<string, string> consts)
        {
            // These overloads read msg.Length, so a null msg throws here.
            return Format(msg, "{", "}", consts, false, null, msg.Length);
        }

        /// <summary>
        /// Vyhleda a nahradi vyskyty klicoveho paru a pokud jsou vyhledane klice ve slovniku, vrati priradenou hodnotu, pokud ne vrati vysledek delegatu getValueFunction, 
        /// pokud ani ten nevrati hodnotu, pak je element ponechan nezmenen
        /// </summary>
        /// <param name="msg">Text na nahrazeni</param>
        /// <param name="consts">Slovnik hodnot</param>
        /// <param name="getValueFunction">Delegat, ktery ma z klicovych slov vratit retezec</param>
        /// <returns>Nahradni text</returns>
        public static string Format(string msg, Dictionary<string, string> consts, Func<string, string> getValueFunction)
        {
            return Format(msg, "{", "}", consts, false, getValueFunction, msg.Length);
        }

        /// <summary>
        /// Vyhleda a nahradi vyskyty klicoveho paru a pokud jsou vyhledane klice ve slovniku, vrati priradenou hodnotu, pokud ne tak je ponecha nezmenene.
        /// </summary>
        /// <param name="msg">Text na nahrazeni</param>
        /// <param name="openingMark">Rozdeleni hledaneho oetezce (zde se urci, jakymi zavorkami je textovy prvek obklopen)</param>
        /// <param name="closingMark">Rozdeleni hledaneho oetezce (zde se urci, jakymi zavorkami je textovy prvek obklopen)</param>
        /// <param name="consts">Slovnik hodnot</param>
        /// <param name="removeEmpty">V pripade, ze je true a klic nebyl nalezen, tak se element neponecha, ale odstrani</param>
        /// <returns>Nahradni text</returns>
        public static string Format(string msg, string openingMark, string closingMark, Dictionary<string, string> consts, bool removeEmpty)
        {
            return Format(msg, openingMark, closingMark, consts, removeEmpty, null, msg.Length);
        }

        /// <summary>
        /// Metoda vyhleda a nahradi vyskyty klicoveho paru definovaneho v msg a pokud jsou vyhledane klice ve slovniku, metoda vrati priradenou hodnotu. 
        /// Pokud ne tak je ponecha nezmenene. Pokud se k provedeni vyuzije delegat getValueFunction, je jeho navratova hodnota po kontrole slovniku consts 
        /// spravne naplnena do vystupu. Hodnota getValueFunction je rozsirujici. 
        /// </summary>
        /// <param name="msg">Text na nahrazeni</param>
        /// <param name="openingMark">Rozdeleni hledaneho retezce (zde se urci, jakymi zavorkami je textovy prvek obklopen)</param>
        /// <param name="closingMark">Rozdeleni hledaneho retezce (zde se urci, jakymi zavorkami je textovy prvek obklopen)</param>
        /// <param name="consts">Slovnik hodnot</param>
        /// <param name="removeEmpty">V pripade, ze je true a klic nebyl nalezen, tak se element neponecha, ale odstrani</param>
        /// <param name="getValueFunction">Delegat, ktery ma z klicovych slov vratit retezec</param>
        /// <param name="estimatedLength">Predpokladana delka vsech textu, do kterych se posledek zda vejde se skodou na vystupu v pripade navysene optimalizace</param>
        /// <returns>Nahradni text</returns>
        public static string Format(string msg, string openingMark, string closingMark, Dictionary<string, string> consts, bool removeEmpty, Func<string, string> getValueFunction, int estimatedLength)
        {
            string retVal = msg;

            // When no opening mark is present the input is returned unchanged, without building a
            // new string.
            if (retVal.IndexOf(openingMark) >= 0)
            {
                StringBuilder sb = new StringBuilder(Math.Max(estimatedLength, 0) + 50);

                int start = retVal.IndexOf(openingMark);
                int localStart = 0;
                int cycle = 0;
                var start2 = -1;

                // At most 100 placeholders are processed; the text after the hundredth is copied
                // verbatim.
                while ((start >= 0) && (cycle < 100))
                {
                    cycle++;

                    start2 = retVal.IndexOf(closingMark, start + openingMark.Length);

                    // An opening mark with no closing mark ends the scan, and the tail from
                    // localStart is copied as is.
                    if (start2 == -1)
                    {
                        break;
                    }

                    // The key is everything between the marks, without trimming; "{a{b}" yields
                    // the key "a{b".
                    var key = retVal.Substring(start + openingMark.Length, start2 - start - openingMark.Length);
                    string sub = retVal.Substring(localStart, start - localStart);

                    sb.Append(sub);

                    string repl = null;

                    // A key found in consts always wins, even when the delegate would give another
                    // value. A null value in the dictionary becomes "".
                    if ((consts != null) && (consts.ContainsKey(key)))
                    {
                        repl = consts[key];

                        if (repl == null)
                            repl = string.Empty;
                    }
                    else
                    {
                        if (getValueFunction != null)
                        {
                            repl = getValueFunction(key);
                        }

                        if (repl == null)
                        {
                            if (!removeEmpty)
                            {
                                // An unresolved placeholder is written back with its marks when
                                // removeEmpty is false and dropped when it is true.
                                repl = openingMark + key + closingMark;
                            }
                            else
                                repl = string.Empty;
                        }
                    }

                    sb.Append(repl);

                    localStart = start2 + closingMark.Length;
                    // The search restarts after the closing mark, so inserted values are never
                    // scanned again for placeholders.
                    start = retVal.IndexOf(openingMark, localStart);
                }

                if (localStart < retVal.Length)
                {
                    string subLast = retVal.Substring(localStart);

                    sb.Append(subLast);
                }

                retVal = sb.ToString();
            }

            return retVal;
        }
        #endregion

        /// <summary>
		/// Mereni slovniku z druheho do prvniho. V pripade kdy je parametr overwrite nastavem na True, pokud najde stejny
        /// klic prepise hodnotu v dict1, neni-li nastaven na True, tak nemeni hodnotu v dict1.
		/// </summary>
        /// <typeparam name="T">Generic parametr.</typeparam>
        /// <param name="dict1">Slovnik 1.</param>
        /// <param name="dict2">Slovnik 2.</param>
        /// <param name="overwrite">Priznak prepsani existujiciho parametru.</param>
        /// <returns>Vraci spojeny slovnik 'dict1' a 'dict2'.</returns>
        public static Dictionary<string, T> MergeDict<T>(Dictionary<string, T> dict1, Dictionary<string, T> dict2, bool overwrite)
		{
			// The result keeps dict1's key comparer, so case-insensitive dictionaries stay
			// case-insensitive. Neither input is modified.
			Dictionary<string, T> result = new Dictionary<string, T>(dict1.Comparer);

			foreach (string key in dict1.Keys)
			{
                T val = dict1[key];
				result.Add(key, val);
			}

			foreach (string key in dict2.Keys)
			{
                T val = dict2[key];
				// Keys that appear in both are only replaced when overwrite is set; otherwise
				// dict1's value stays.
				if (!result.ContainsKey(key))
					result.Add(key, val);
				else
					if (overwrite)
						result[key] = val;
			}

			return result;
		}

        /// <summary>
        /// Prevod textoveho retezce na hexadecimalni zapis ve formatu MD5
        /// </summary>
        /// <param name="text">Retezec pro prevod</param>
        /// <returns>Vraci prevedeny textovy retezec ve formatu MD5</returns>
		public static string getMD5Hash(string text)
		{
            using (MD5 md5 = MD5.Create())
            {
                // The text is hashed as UTF-8 and output as 32 uppercase hex chars; GetSHA256Hash
                // below uses UTF-16 and lowercase, so the two formats differ.
                byte[] textBytes = Encoding.UTF8.GetBytes(text);
                byte[] hash = md5.ComputeHash(textBytes);
                string hexHash = BitConverter.ToString(hash).Replace("-", "");
                return hexHash;
            }
		}

        public static string GetSHA256Hash(string value)
        {
            // Encoding.Unicode is UTF-16LE, so the same text gives a different hash than a UTF-8
            // based one.
            var data = Encoding.Unicode.GetBytes(value);

            using (var shaM = SHA256.Create())
            {
                var result = shaM.ComputeHash(data);
                var hash = string.Empty;
                StringBuilder sb = new StringBuilder(result.Length * 2);
                for (int i = 0; i < result.Length; i++)
                    sb.Append(result[i].ToString("x2"));

                hash = sb.ToString();

                return hash;
            }
        }

        // vraci standard nebo unicode encoding dle bytu na zacatku souboru (neporadil jsem si s tim, ktery soubor je XML a ktery XSL)
        public static Encoding GetEncoding(string filename)
        {
            // Only the first four bytes are checked. A shorter file leaves the remaining bytes
            // zero, so no BOM matches and ASCII is returned.
            var bom = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(bom, 0, 4);
            }

            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            // This runs after the UTF-16 checks, and only the order 00 00 FE FF is tested here.
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return Encoding.UTF32;
            return Encoding.ASCII;
        }

        public static string RemoveInvalidXmlChars(string content)
        {
            // The filter works per UTF-16 code unit, so both halves of a surrogate pair are
            // dropped, since neither is a valid XML char alone.
            return new string(
                content
                .Where(ch => XmlConvert.IsXmlChar(ch))
                .ToArray());
        }

        /// <summary>
        /// Vraci pouze cifry ze vstupni retezce
        /// </summary>
        /// <param name="text">Retezec pro redukci na cisla</param>
        /// <returns>Vraci textovy retezec s cisly ze vstupniho retezce</returns>
        public static string GetDigitsOnly(string text)
        {
            if (text == null)
                return null;
            
            string action = string.Empty;
            
            for (int i = 0; i < text.Length; i++)
            {
                char letter = text[i];

                // Char.IsDigit also accepts non-ASCII Unicode decimal digits.
                if (Char.IsDigit(letter))
                    action += letter.ToString();
            }

            return action;
        }


        /// <summary>
        /// Get an hashcode for a given string value. Hash code is generated by algorithm that is independent of .NET platform version and architecture (32 or 64 bits).
        /// </summary>
        /// <param name="value">String value for which hash code will be evaluated</param>
        /// <returns>Hash code for given string</returns>
        /// <remarks>
        /// This function cannot use "value.GetHashCode()" instead because different .NET versions
        /// compute hashcodes with arbitrary result or the application compiled to 32 bits would not give 
        /// the same hashcodes as the same version of the application compiled to 64 bits.
        /// </remarks>
        public static int GetHashCodeInvariant(this string value)
        {
            var numByteForString = value.Length * sizeof(Char);
            // strings in .NET are unicode. Chars are 16bits.
            if (numByteForString % 4 != 0)
            {
                // if string length is odd, we need to pad with \0
                // since we're working with 4 bytes at a time in the algorithm below.
                // padding the input buffer will have no effect to the hash result as the result will be the same.
                numByteForString += 4 - numByteForString % 4;
            }

            //allocate max bytes needed for hash calculation
            byte[] data = new byte[numByteForString];
            // The zeroed padding bytes after the string become part of the last 4-byte words read
            // below.
            Array.Clear(data, 0, numByteForString);
            Buffer.BlockCopy((value).ToCharArray(), 0, data, 0, value.Length * sizeof(Char));

            int hash1 = (5381 << 16) + 5381;
            int hash2 = hash1;

            int offset = 0;
            // Each step consumes up to four chars, two for hash1 and two for hash2. The loop stops
            // after hash1 when two or fewer chars are left, so the read never goes past the padded
            // buffer.
            for (int len = value.Length; len > 0; len -= 4)
            {
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ BitConverter.ToInt32(data, offset);

                if (2 >= len)
                {
                    break;
                }

                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ BitConverter.ToInt32(data, offset + 4);

                offset += 8;
            }
            // The arithmetic is unchecked, so overflow wraps instead of throwing. The result
            // depends only on the chars, not on the runtime or bitness.
            return hash1 + (hash2 * 1566083941);
        }

        /// <summary>
        /// Splits a text to two optional numbers and a text between them. It is useful, if you want to detect a measure
        /// with a non-standard way of expression, like 0,2ml - 0,5ml - full 0,5ml or just a number.
        /// </summary>
        /// <param name="value">A text to be split.</param>
        /// <returns>A tuple containing a "from" part, a seperator, a "to" part and a unit. Missing numbers are double.MinValue, missing texts are empty.</returns>
        public static Tuple<double, string, double, string> SplitNumberTextNumber (string value)
        {
            // double.MinValue marks a missing number, so callers must test for it and not for 0.
            double num1 = double.MinValue;
            double num2 = double.MinValue;
            string delimiter = string.Empty;
            string unit = string.Empty;

            if (string.IsNullOrEmpty(value))
                return new Tuple<double, string, double, string>(num1, delimiter, num2, unit);
            

            int pos = 0;
            char first = value[0];
            string numberBuilder = string.Empty;
            bool isNegative = false;
            int currentState = 0;
            char lastChar = '\0';

            // Only a leading sign is read, and it is applied to the first number. It reaches the
            // second number only when the text is a bare number, since the flag is cleared once
            // num1 is parsed.
            if (first == '+')
                pos = 1;
            else if (first == '-')
            {
                pos = 1;
                isNegative = true;
            }

            for (int i = pos; i < value.Length; i++)
            {
                char C = value[i];
                switch (currentState)
                {
                    case 0:
                    {
                        // A comma or dot counts as a decimal separator only after a digit and is
                        // changed to '.'; "0,5ml" parses as 0.5.
                        if (Char.IsDigit(C) || ((C == '.' || C == ',') && Char.IsDigit(lastChar)))
                        {
                            if (C == ',')
                                C = '.';
                            numberBuilder += C;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(numberBuilder))
                            {
                                num1 = StaticFunctions.ConvertToDouble(numberBuilder);
                                if (isNegative)
                                    num1 = -num1;

                                isNegative = false;
                                numberBuilder = string.Empty;
                            }
                            // The first non-number char starts the delimiter; the first number is
                            // parsed before it is overwritten.
                            numberBuilder += C;
                            currentState = 1;
                        }
                    break;
                    }

                    case 1:
                    {
                        if (!Char.IsDigit(C))
                        {
                            numberBuilder += C;
                        }
                        else
                        {
                            // The first digit after the delimiter ends it. For "0,2ml - 0,5ml" the
                            // delimiter is "ml - ", because the unit of the first number is part
                            // of it.
                            delimiter = numberBuilder;
                            numberBuilder = string.Empty;
                            currentState = 2;
                            numberBuilder += C;
                        }
                    break;
                    }

                    case 2:
                    {
                        if (Char.IsDigit(C) || ((C == '.' || C == ',') && Char.IsDigit(lastChar)))
                        {
                            if (C == ',')
                                C = '.';
                            numberBuilder += C;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(numberBuilder))
                            {
                                num2 = StaticFunctions.ConvertToDouble(numberBuilder);
                                numberBuilder = string.Empty;
                            }
                            // Everything after the second number is the unit, so "0,2 - 0,5ml"
                            // gives 0.2, " - ", 0.5 and "ml".
                            currentState = 3;
                            numberBuilder += C;
                        }
                    break;
                    }

                    case 3:
                    {
                        numberBuilder += C;
                    break;
                    }

                }

                lastChar = C;
            }

            // Text still pending at the end is assigned by state; a string with no digits is taken
            // whole as the delimiter.
            if (!string.IsNullOrEmpty(numberBuilder))
            {
                switch (currentState)
                {
                    case 0:
                    {
                        num1 = StaticFunctions.ConvertToDouble(numberBuilder);
                        if (isNegative)
                            num1 = -num1;
                    break;
                    }

                    case 1:
                    {
                        delimiter = numberBuilder;
                    break;
                    }

                    case 2:
                    {
                        num2 = StaticFunctions.ConvertToDouble(numberBuilder);
                        if (isNegative)
                            num2 = -num2;
                    break;
                    }

                    case 3:
                    {
                        unit = numberBuilder;
                    break;
                    }
                }
            }

            Tuple<double, string, double, string> result = new Tuple<double, string, double, string>(num1, delimiter, num2, unit);
            return result;
        }

    }
}
