using System;
using System.Linq;
using System.Web.UI;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Options of friendly url handling.
    /// </summary>
    public enum ItemIDInUrlType : int
    {
        /// <summary>
        /// No item ID in URL.
        /// </summary>
        None,
        /// <summary>
        /// Appends item ID at the end of friendly name.
        /// </summary>
        AppendToFriendlyName,
        /// <summary>
        /// Prefixes item ID at the beginning of friendly name.
        /// </summary>
        PrefixToFriendlyName = 3,
        /// <summary>
        /// Items ID in the query string as ID param.
        /// </summary>
        ItemIDInQueryString = 2,
        DoNotUse = None,
        DoNotAddToFriendlyName = None,
    }


    /// <summary>
    /// How to retrieve language information from an URL.
    /// </summary>
    public enum LanguageInUrlType : int
    {
        /// <summary>
        /// Appends language identifier at the end of url without slash
        /// and resolve language information from it.
        /// </summary>
        AppendToFriendlyName = 1,

        /// <summary>
        /// Language identifier is empty, root level or product is 
        /// added to root levels.
        /// </summary>
        LanguageAsRootLevel = 2,

        /// <summary>
        /// Language identifier is empty, leaf level or product is
        /// added to leaf of current levels hierarchy.
        /// </summary>
        LanguageAsLeafLevel = 3,

        /// <summary>
        /// Language identifier is empty, product is not changed,
        /// level remains current, default language identifier is used.
        /// </summary>
        LanguageAsProductSublevel = 4,

        /// <summary>
        /// Language identifier is empty.
        /// </summary>
        LanguageAsQueryString = 5,
    }


    /// <summary>
    /// How to retrieve levels' hierarchy from an URL.
    /// </summary>
    public enum LevelsStructureType : int
    {
        /// <summary>
        /// Levels hierarchy is not used.
        /// </summary>
        DoNotUse,

        /// <summary>
        /// Last level is child of product's default level. Products
        /// are unique under entire catalogue.
        /// </summary>
        LastLevelOnly,

        /// <summary>
        /// Products are children of lowest level, thus products
        /// can by identical in different levels hierarchy.
        /// </summary>
        FullStructure,

        /// <summary>
        /// Products are unique under entire catalogue, but
        /// lovels hierarchy is prefix to product.
        /// </summary>
        LevelsStructuredProductsFlat,
    }


    /// <summary>
    /// How to handle special characters in friendly name.
    /// </summary>
    public enum SpecialCharactersHandling : int
    {
        /// <summary>
        /// Leave special characters where they are.
        /// </summary>
        LeaveUntouched,

        /// <summary>
        /// Replace specific character by a fixed one.
        /// </summary>
        ReplaceByCharacter,

        /// <summary>
        /// Remove specail characters from friendly name.
        /// </summary>
        Remove,
    }


    /// <summary>
    /// Configurable flow control points of algorithm resolving friendly URL.
    /// </summary>
    public enum InShopActionEnum
    {
        /// <summary>
        /// Not classified.
        /// </summary>
        Unknown,
        /// <summary>
        /// Product list changed or product not found in current list.
        /// </summary>
        DoChangeLevel,
        /// <summary>
        /// Product detail.
        /// </summary>
        DoViewProductDetail,
    }


    /// <summary>
    /// Backed by a byte with explicit values. The values 1 and 3 are unassigned, and casting either
    /// of them to ItemTypes gives no error.
    /// </summary>
    public enum ItemTypes : byte
    {
        Product = 0x0,
        Level = 0x2,
        Language = 0x4,
        ApplicationDir = 0x5,
        /// <summary>
        /// Priznaky nad typem (horni dva bity, typ je v dolnich sesti).
        /// </summary>
        NotPreferredName = 0x40,
        RedirectFromAllStoreAllowed = 0x80,
    }


    /// <summary>
    /// Values are explicit, so adding members does not shift the numbers of the existing ones.
    /// </summary>
    public enum DomainRedirectionType : int
    {
        LeaveUntouched = 0,
        RemoveWWW = 1,
        AppendWWW = 2,
        RedirectToSpecifiedDomain = 3,
    }

    /// <summary>
    /// Values are explicit. LeaveUntouched is 0 and therefore the default of an uninitialized
    /// field.
    /// </summary>
    public enum ProtocolRedirectionType : int
    {
        LeaveUntouched = 0,
        ChangeHttpToHttps = 1,
        ChangeHttpsToHttp = 2,
    }

    /// <summary>
    /// Values are implicit, 0 to 2. Never is 0 and so it is the default value.
    /// </summary>
    public enum UseLanguageInUrl
    {
        Never,
        No = Never,
        NonDefaultOnly,
        Always,
    }


    /// <summary>
    /// Method prefer levels' identifier in product's URL over product's friendly name.
    /// </summary>
    public enum PreferLevels
    {
        /// <summary>
        /// Do not use this method.
        /// </summary>
        DoNotUse,

        /// <summary>
        /// Prefer higher levels identifier. Only higher levels' identifiers can be hidden by product's friendly name.
        /// Lower levels' identifiers cannot be hidden by product's friendly name.
        /// </summary>
        PreferLevels,

        /// <summary>
        /// Prefer lower levels identifier. Lower levels' identifiers cannot be hidden by product's friendly name.
        /// Only higher levels' identifiers can be hidden by product's friendly name.
        /// </summary>
        NonpreferLevels,
    }


    /// <summary>
    /// State of a level regarding the preferred levels setting.
    /// </summary>
    public enum PreferredLevelState
    {
        /// <summary>
        /// Unknown is 0, so an uninitialized field reads as not yet determined rather than
        /// Preferred or Neutral.
        /// </summary>
        Unknown,
        Preferred,
        Neutral,
    }


    /// <summary>
    /// State of a level regarding the nonpreferred levels setting.
    /// </summary>
    public enum NonpreferredLevelState
    {
        /// <summary>
        /// Unknown is 0, so an uninitialized field reads as not yet determined rather than
        /// Nonpreferred or Neutral.
        /// </summary>
        Unknown,
        Nonpreferred,
        Neutral,
    }


    /// <summary>
    /// Priority of logged messages.
    /// </summary>
    public enum LoggingPriority : int
    {
        /// <summary>
        /// Numeric values rise with severity, and the gaps leave room for levels in between. Member
        /// names must match the strings accepted by the LoggingPriority setting, which is parsed by
        /// name.
        /// </summary>
        ALL = 0,
        DETAILED_DEBUG = 10,
        DEBUG = 20,
        VERY_LOW = 30,
        TEMPORARY = 40,
        LOW = 50,
        LONG_SIMPLE = 60,
        MEDIUM = 75,
        NORMAL = 100,
        INFORMATION_HIGH = 125,
        HIGH = 150,
        ERROR = 200,
        /// <summary>
        /// Int32.MaxValue is above every other level.
        /// </summary>
        NONE = Int32.MaxValue,
    }


    /// <summary>
    /// A value type, so assigning it copies S. Changing S on a copy does not affect the original.
    /// </summary>
    public struct StringStruct
    {
        public String S;
    }


    /// <summary>
    /// Worker extras enumeration.
    /// </summary>
    internal enum UrlTargetKindEnum
    {
        /// <summary>
        /// Product.
        /// </summary>
        Product = 0,

        /// <summary>
        /// Level.
        /// </summary>
        Level = 1,

        /// <summary>
        /// Language. There is special character for this type.
        /// </summary>
        Language = 2,
    }

    /// <summary>
    /// Specify target for referencing method
    /// </summary>
    public enum ReferenceType : int
    {
        /// <summary>
        /// Values are implicit, 0 to 5. Unknown is last, so default(ReferenceType) is Level, not
        /// Unknown.
        /// </summary>
        Level,
        Product,
        Homepage,
        Action,
        Script,
        Unknown,
    }

    #region TargetTypeCodeEnum
    /// <summary>
    /// Typy kodu oznacujici, co je v datech ziskanych z kodu na frontendu.
    /// </summary>
    internal enum TargetTypeCodeEnum
    {
        /// <summary>
        /// Produkt.
        /// </summary>
        Product = 0,

        /// <summary>
        /// Leher produktu.
        /// </summary>
        Level = 1,

        /// <summary>
        /// Vybran byl jazyk.
        /// </summary>
        Language = 2,

        /// <summary>
        /// V url je napsany nazev produktu prozatim jak bylo zadano. Zadne info o levelu.
        /// Musi se dokoncit mapovani osekanim url nahore nebo nacist levely z cookie.
        /// </summary>
        FriendlyProduct = 3,

        /// <summary>
        /// V url je napsany nazov levelu prozatiem jak bol zadany.
        /// </summary>
        FriendlyLevel = 4,

        /// <summary>
        /// Je zadany jazyk.
        /// </summary>
        FriendlyLanguage = 5,
    }
    #endregion
}
