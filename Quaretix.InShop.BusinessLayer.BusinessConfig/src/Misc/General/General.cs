/*
 * Defines two plain data holders: a struct that pairs a string with a bracket type, and a mutable
 * set of text-normalization options that callers fill in field by field. The options class holds a
 * ConversionAction for each of many character groups, most named like members of
 * System.Globalization.UnicodeCategory. It also holds replacement strings, a case setting and a
 * list of extra forbidden characters. Its Clone method returns a copy that can be changed without
 * touching the source.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Xml.XPath;

namespace Quaretix.InShop.Misc.General {
  /// <summary>
  /// Because this is a struct, each assignment or argument pass copies both fields, so changing Str
  /// or Brackets on one copy leaves the others as they were.
  /// </summary>
  public struct StringInBrackets {
    public string Str;
    public BracketsType Brackets;

    /// <summary>
    /// The parameters share the field names, so the this qualifier is what makes each assignment
    /// reach the field rather than the parameter itself.
    /// </summary>
    public StringInBrackets(string Str, BracketsType Brackets) {
      this.Str = Str;
      this.Brackets = Brackets;
    }
  }

  /// <summary>
  /// Every member is a public field with no validation, so callers may set any combination of
  /// values directly.
  /// </summary>
  public class NormalizationOptions {
    public CharactersCase CaseConversion;
    public string SymbolsSubstitute;
    public string SymbolsForbiddenSubstitute;
    public string DecimalPointSubstitute;
    public string SymbolsUntouched;
    public string SpacesSubstitute;
    public ConversionAction DecimalPoint;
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

    /// <summary>
    /// The list is created here so callers can add characters at once without a null check, while
    /// the string fields start as null.
    /// </summary>
    public NormalizationOptions() {
      ForbiddenOtherPunctuation = new List<char>();
    }
    /// <summary>
    /// Clone carries over every field. Strings are immutable, so sharing their references is
    /// enough, and only the list needs a separate copy. If ForbiddenOtherPunctuation was set to
    /// null, the List&lt;char&gt; copy constructor throws ArgumentNullException.
    /// </summary>
    public NormalizationOptions Clone() {
      NormalizationOptions c = new NormalizationOptions();
      c.CaseConversion = CaseConversion;
      c.ClosePunctuation = ClosePunctuation;
      c.ConnectorPunctuation = ConnectorPunctuation;
      c.Control = Control;
      c.CurrencySymbol = CurrencySymbol;
      c.DashPunctuation = DashPunctuation;
      c.DecimalDigitNumber = DecimalDigitNumber;
      c.DecimalPoint = DecimalPoint;
      c.DecimalPointSubstitute = DecimalPointSubstitute;
      c.EnclosingMark = EnclosingMark;
      c.FinalQuotePunctuation = FinalQuotePunctuation;
      c.Forbidden = Forbidden;
      // The clone receives its own copy of the list, so adding or removing a character through
      // one object leaves the other set of options unchanged.
      c.ForbiddenOtherPunctuation = new List<char>(ForbiddenOtherPunctuation);
      c.Format = Format;
      c.InitialQuotePunctuation = InitialQuotePunctuation;
      c.LetterNumber = LetterNumber;
      c.LineSeparator = LineSeparator;
      c.MathSymbol = MathSymbol;
      c.ModifierLetter = ModifierLetter;
      c.ModifierSymbol = ModifierSymbol;
      c.NonSpacingMark = NonSpacingMark;
      c.OpenPunctuation = OpenPunctuation;
      c.OtherLetter = OtherLetter;
      c.OtherNotAssigned = OtherNotAssigned;
      c.OtherNumber = OtherNumber;
      c.OtherPunctuation = OtherPunctuation;
      c.OtherSymbol = OtherSymbol;
      c.ParagraphSeparator = ParagraphSeparator;
      c.PrivateUse = PrivateUse;
      c.SpaceSeparator = SpaceSeparator;
      c.SpacesSubstitute = SpacesSubstitute;
      c.SpacingCombiningMark = SpacingCombiningMark;
      c.Surrogate = Surrogate;
      c.SymbolsForbiddenSubstitute = SymbolsForbiddenSubstitute;
      c.SymbolsSubstitute = SymbolsSubstitute;
      c.SymbolsUntouched = SymbolsUntouched;
      c.TitlecaseLetter = TitlecaseLetter;
      return c;
    }
  }
}
