/*
 * Builds a friendly URL segment into a caller-supplied StringBuilder by appending, in order, a
 * friendly name, an optional bracketed catalogue number before or after it, an optional bracketed
 * language tag and an optional extension. The two Join overloads differ only in whether the name
 * and catalogue number are joined here or passed in already joined. When URLEncode is set,
 * escaping applies to brackets, identifiers, catalogue numbers, language abbreviations and
 * extensions, while the friendly name, pre-joined text, word separator and dot are appended as
 * given.
 */
using System.Text;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  static class ProductFriendlyNameJoiner
  {
    /// <summary>
    /// Appends after whatever Result already holds; nothing is cleared or reset.
    /// </summary>
    public static void Join(StringBuilder Result, string FriendlyName, string CatalogueNumber, string LanguageAbbrev, string Extension,
      string WordSeparator, ItemIDInUrlType ProductIDFormat, string ProductIDTextIdentifier, BracketsType ProductIDBrackets, LanguageInUrlType LanguageFormat,
      string LanguageTextIdentifier, BracketsType LanguageBrackets, ReferenceType? RefersTo, bool ExtensionForLevels, bool ExtensionForProducts, bool URLEncode)
    {
      JoinFriendlyName(Result, FriendlyName, CatalogueNumber, WordSeparator, ProductIDFormat, ProductIDTextIdentifier, ProductIDBrackets, URLEncode);

      JoinLanguage(Result, LanguageAbbrev, WordSeparator, LanguageFormat, LanguageTextIdentifier, LanguageBrackets, URLEncode);

      JoinExtension(Result, Extension, RefersTo, ExtensionForLevels, ExtensionForProducts, URLEncode);      
    }

    public static void Join(StringBuilder Result, string FriendlyNameAndCatNumber, string LanguageAbbrev, string Extension,
      string WordSeparator, LanguageInUrlType LanguageFormat,
      string LanguageTextIdentifier, BracketsType LanguageBrackets, ReferenceType? RefersTo, bool ExtensionForLevels, bool ExtensionForProducts, bool URLEncode)
    {
      Result.Append(FriendlyNameAndCatNumber);

      JoinLanguage(Result, LanguageAbbrev, WordSeparator, LanguageFormat, LanguageTextIdentifier, LanguageBrackets, URLEncode);

      JoinExtension(Result, Extension, RefersTo, ExtensionForLevels, ExtensionForProducts, URLEncode);
    }

    /// <summary>
    /// With brackets resolving to '[' and ']', identifier "ID", number "42", separator "-" and name
    /// "chair", PrefixToFriendlyName gives "[ID42]-chair", AppendToFriendlyName gives
    /// "chair-[ID42]", and any other format appends only "chair".
    /// </summary>
    public static void JoinFriendlyName(StringBuilder Result, string FriendlyName, string CatalogueNumber, string WordSeparator, 
      ItemIDInUrlType ProductIDFormat, string ProductIDTextIdentifier, BracketsType ProductIDBrackets, bool URLEncode)
    {
      if (ProductIDFormat == ItemIDInUrlType.PrefixToFriendlyName)
      {
        AppendBracket(Result, StringUtils.GetStartingBracket(ProductIDBrackets), URLEncode);
        AppendString(Result, ProductIDTextIdentifier, URLEncode);
        AppendString(Result, CatalogueNumber, URLEncode);
        AppendBracket(Result, StringUtils.GetEndingBracket(ProductIDBrackets), URLEncode);
        Result.Append(WordSeparator);
      }

      Result.Append(FriendlyName);

      if (ProductIDFormat == ItemIDInUrlType.AppendToFriendlyName)
      {
        Result.Append(WordSeparator);
        AppendBracket(Result, StringUtils.GetStartingBracket(ProductIDBrackets), URLEncode);
        AppendString(Result, ProductIDTextIdentifier, URLEncode);
        AppendString(Result, CatalogueNumber, URLEncode);
        AppendBracket(Result, StringUtils.GetEndingBracket(ProductIDBrackets), URLEncode);
      }
    }

    private static void JoinLanguage(StringBuilder Result, string LanguageAbbrev, string WordSeparator, LanguageInUrlType LanguageFormat,
      string LanguageTextIdentifier, BracketsType LanguageBrackets, bool URLEncode)
    {
      if (LanguageFormat == LanguageInUrlType.AppendToFriendlyName)
      {
        // A null or empty abbreviation skips the whole part, so no separator or empty brackets are
        // left dangling.
        if (!string.IsNullOrEmpty(LanguageAbbrev))
        {
          Result.Append(WordSeparator);

          AppendBracket(Result, StringUtils.GetStartingBracket(LanguageBrackets), URLEncode);
          AppendString(Result, LanguageTextIdentifier, URLEncode);
          AppendString(Result, LanguageAbbrev, URLEncode);
          AppendBracket(Result, StringUtils.GetEndingBracket(LanguageBrackets), URLEncode);
        }
      }
    }

    private static void JoinExtension(StringBuilder Result, string Extension, ReferenceType? RefersTo, bool ExtensionForLevels, bool ExtensionForProducts, bool URLEncode)
    {
      // Homepages get the extension whenever it is non-empty, levels and products only when their
      // flag is set, and a null RefersTo never does; "html" becomes ".html".
      if (!string.IsNullOrEmpty(Extension))
        if ((RefersTo == ReferenceType.Level && ExtensionForLevels)
          || (RefersTo == ReferenceType.Product && ExtensionForProducts)
          || RefersTo == ReferenceType.Homepage)
        {
          Result.Append(".");
          AppendString(Result, Extension, URLEncode);
        }
    }    

    private static void AppendBracket(StringBuilder Result, char BracketChar, bool URLEncode)
    {
      // Encoding writes the char code as at least two uppercase hex digits, so '[' (0x5B) becomes
      // "%5B".
      if (URLEncode)
      {
        Result.Append('%');
        Result.Append(((int)BracketChar).ToString("X2"));
      }
      else
        Result.Append(BracketChar);
    }

    private static void AppendString(StringBuilder Result, string S, bool URLEncode)
    {
      // When encoding, S must not be null, since Uri.EscapeDataString throws on null; without
      // encoding a null S appends nothing.
      if (URLEncode)
        S = System.Uri.EscapeDataString(S);
      Result.Append(S);
    }
  }
}
