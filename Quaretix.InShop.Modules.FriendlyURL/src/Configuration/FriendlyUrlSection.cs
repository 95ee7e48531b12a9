/*
 * Exposes the "FriendlyUrl" web.config section as typed, read-only settings. A static constructor
 * loads the section once, and each public getter reads its raw attribute through the base indexer
 * on every call and converts it. Integer flags of 0 or 1 become bools, semicolon lists become
 * arrays, and names are parsed into the PreferLevels and LoggingPriority enums. Callers reach the
 * values through the static Section property, which the static constructor always sets to a
 * non-null instance.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web.Configuration;
using System.Web.Hosting;

namespace Quaretix.InShop.Modules.FriendlyURL.Configuration
{
    internal class FriendlyUrlSection : ConfigurationSection
    {
        #region Static

        /// <summary>
        /// The single shared instance. It is assigned only in the static constructor, so the
        /// section is read once per AppDomain and every later access reuses it.
        /// </summary>
        private static FriendlyUrlSection _Section;

        static FriendlyUrlSection()
        {
            // The as-cast gives null both when the section is absent and when it is registered
            // under another type. In either case the fallback instance below answers each getter
            // with the attribute's declared DefaultValue.
            _Section = WebConfigurationManager.GetSection("FriendlyUrl") as FriendlyUrlSection;
            if (_Section == null)
                _Section = new FriendlyUrlSection();
        }

        #endregion

        #region DisableFriendlyUrl

        private const String AttrName_DisableFriendlyUrl = "DisableFriendlyUrl";

        /// <summary>
        /// The validator limits the stored integer to 0 or 1, and any other value is rejected when
        /// the section is loaded. This is why the bool wrapper below only has to test for 1.
        /// </summary>
        [ConfigurationProperty(AttrName_DisableFriendlyUrl, DefaultValue = 0)]
        [IntegerValidator(MinValue = 0, MaxValue = 1)]
        private int _DisableFriendlyUrlInt { get { return (int)base[AttrName_DisableFriendlyUrl]; } }

        /// <summary>
        /// Every on/off flag in this section follows the same pattern: a private validated int
        /// wrapped by a public bool that compares it with 1.
        /// </summary>
        public bool DisableFriendlyUrl { get { return _DisableFriendlyUrlInt == 1; } }

        #endregion

        #region DisableDomainRedirection

        private const String AttrName_DisableDomainRedirection = "DisableDomainRedirection";

        [ConfigurationProperty(AttrName_DisableDomainRedirection, DefaultValue = 0)]
        [IntegerValidator(MinValue = 0, MaxValue = 1)]
        private int DisableDomainRedirectionInt { get { return (int)base[AttrName_DisableDomainRedirection]; } }

        public bool DisableDomainRedirection { get { return DisableDomainRedirectionInt == 1; } }

        #endregion

        #region DisableProtocolRedirection

        private const String AttrName_DisableProtocolRedirection = "DisableProtocolRedirection";

        [ConfigurationProperty(AttrName_DisableProtocolRedirection, DefaultValue = 0)]
        [IntegerValidator(MinValue = 0, MaxValue = 1)]
        private int DisableProtocolRedirectionInt { get { return (int)base[AttrName_DisableProtocolRedirection]; } }

        public bool DisableProtocolRedirection { get { return DisableProtocolRedirectionInt == 1; } }

        #endregion

        #region DisableProtocolRedirectionForDomains

        private const String AttrName_DisableProtocolRedirectionForDomains = "DisableProtocolRedirectionForDomains";

        [ConfigurationProperty(AttrName_DisableProtocolRedirectionForDomains, DefaultValue = null)]
        [RegexStringValidator(@"(\w;*)*$")]
        private string DisableProtocolRedirectionForDomainsStr { get { return (string)base[AttrName_DisableProtocolRedirectionForDomains]; } }
    
        /// <summary>
        /// IDs of levels separated by ';'.
        /// </summary>
        public string[] DisableProtocolRedirectionForDomains
        {
            get 
            {
                // Null is returned both for a missing attribute, whose default is null, and for an
                // empty string. Callers must therefore test for null rather than for an empty
                // array.
                if (String.IsNullOrEmpty(DisableProtocolRedirectionForDomainsStr))
                {
                    return null;
                }
                else
                {
                    // Split keeps empty entries, so "a;;b;" gives ["a", "", "b", ""]. The numeric
                    // lists below, by contrast, drop parts they cannot parse.
                    return DisableProtocolRedirectionForDomainsStr.Split(';');
                }
            }
        }

        #endregion
        
        #region LeaveEqualUnescaped

        private const String AttrName_LeaveEqualUnescaped = "LeaveEqualUnescaped";

        [ConfigurationProperty(AttrName_LeaveEqualUnescaped, DefaultValue = 0)]
        [IntegerValidator(MinValue = 0, MaxValue = 1)]
        private int LeaveEqualUnescapedInt { get { return (int)base[AttrName_LeaveEqualUnescaped]; } }

        public bool LeaveEqualUnescaped { get { return LeaveEqualUnescapedInt == 1; } }

        #endregion
       
        #region LoggingPriority

        private const String AttrName_LoggingPriority = "LoggingPriority";

        [ConfigurationProperty(AttrName_LoggingPriority, DefaultValue = "NORMAL")]
        [RegexStringValidator(@"[ALL|DETAILED_DEBUG|DEBUG|LOW|NORMAL|HIGH|ERROR|NONE]")]
        private string LoggingPriorityStr { get { return (string)base[AttrName_LoggingPriority]; } }

        /// <summary>
        /// Enum.Parse is case-sensitive here and throws ArgumentException when the stored text is
        /// not a LoggingPriority member name. The default "NORMAL" maps to the value 100.
        /// </summary>
        public LoggingPriority LoggingPriority { get { return (LoggingPriority)Enum.Parse(typeof(LoggingPriority), LoggingPriorityStr); } }

        #endregion

        #region ProductsFlatOptionUseDepartmentAndSubdivision

        private const String AttrName_ProductsFlatOptionUseDepartmentAndSubdivision = "ProductsFlatOptionUseDepartmentAndSubdivision";

        [ConfigurationProperty(AttrName_ProductsFlatOptionUseDepartmentAndSubdivision, DefaultValue = 0)]
        [IntegerValidator(MinValue = 0, MaxValue = 1)]
        private int _ProductsFlatOptionUseDepartmentAndSubdivision { get { return (int)base[AttrName_ProductsFlatOptionUseDepartmentAndSubdivision]; } }

        public bool ProductsFlatOptionUseDepartmentAndSubdivision { get { return _ProductsFlatOptionUseDepartmentAndSubdivision == 1; } }

        #endregion

        #region PreferLevelsIdForProductInURL

        private const String AttrName_PreferLevelsIdForProductInURL = "PreferLevelsIdForProductInURL";

        [ConfigurationProperty(AttrName_PreferLevelsIdForProductInURL, DefaultValue = "DoNotUse")]
        [RegexStringValidator(@"[DoNotUse|PreferLevels|NonpreferLevels]")]
        private string PreferLevelsIdForProductInURLStr { get { return (string)base[AttrName_PreferLevelsIdForProductInURL]; } }

        /// <summary>
        /// The string is parsed on every read. "DoNotUse", "PreferLevels" and "NonpreferLevels" map
        /// to the PreferLevels members of the same name, and any other text makes Enum.Parse throw.
        /// </summary>
        public PreferLevels PreferLevelsIdForProductInURL { get { return (PreferLevels)Enum.Parse(typeof(PreferLevels), PreferLevelsIdForProductInURLStr); } }

        #endregion

        #region PreferLevelsIdForProductInCanonicalURL

        private const String AttrName_PreferLevelsIdForProductInCanonicalURL = "PreferLevelsIdForProductInCanonicalURL";

        [ConfigurationProperty(AttrName_PreferLevelsIdForProductInCanonicalURL, DefaultValue = "DoNotUse")]
        [RegexStringValidator(@"[DoNotUse|PreferLevels|NonpreferLevels]")]
        private string PreferLevelsIdForProductInCanonicalURLStr { get { return (string)base[AttrName_PreferLevelsIdForProductInCanonicalURL]; } }

        /// <summary>
        /// Takes the same three options as the setting above but is held in its own attribute, so
        /// the two can be set independently.
        /// </summary>
        public PreferLevels PreferLevelsIdForProductInCanonicalURL { get { return (PreferLevels)Enum.Parse(typeof(PreferLevels), PreferLevelsIdForProductInCanonicalURLStr); } }

        #endregion

        #region NonpreferredLevelIdForProductInURL

        private const String AttrName_NonpreferredLevelIdForProductInURL = "NonpreferredLevelIdForProductInURL";

        /// <summary>
        /// The default is the empty string, so when the attribute is not set the getter below
        /// returns null.
        /// </summary>
        [ConfigurationProperty(AttrName_NonpreferredLevelIdForProductInURL, DefaultValue = "")]
        [RegexStringValidator(@"(\d;*)*$")]
        private string _NonpreferredLevelIdForProductInURL { get { return (string)base[AttrName_NonpreferredLevelIdForProductInURL]; } }

        /// <summary>
        /// IDs of levels separated by ';'.
        /// </summary>
        public Int32[] NonpreferredLevelIdForProductInURL
        {
            get 
            {
                if (String.IsNullOrEmpty(_NonpreferredLevelIdForProductInURL))
                    return null;
                else
                {
                    // Worked example: "3;;12;" splits into "3", "", "12" and "". TryParse rejects
                    // the empty parts, which gives [3, 12].
                    String[] idsStr = _NonpreferredLevelIdForProductInURL.Split(';');
                    List<Int32> ids = new List<Int32>();
                    Int32 i;

                    foreach (String id in idsStr)
                    {
                        if (Int32.TryParse(id, out i))
                        {
                            ids.Add(i);
                        }
                    }

                    // A list with no parsable number, such as ";;", is reported as null, the same
                    // as an unset attribute. Callers therefore never receive an empty array.
                    if (ids.Count != 0)
                    {
                        return ids.ToArray();
                    }
                    else
                        return null;
                }
            }
        }

        #endregion

        #region PreferredLevelIdForProductInURL

        private const String AttrName_PreferredLevelIdForProductInURL = "PreferredLevelIdForProductInURL";

        [ConfigurationProperty(AttrName_PreferredLevelIdForProductInURL, DefaultValue = "")]
        [RegexStringValidator(@"(\d;*)*$")]
        private string _PreferredLevelIdForProductInURL { get { return (string)base[AttrName_PreferredLevelIdForProductInURL]; } }

        /// <summary>
        /// IDs of levels separated by ';'.
        /// </summary>
        public Int32[] PreferredLevelIdForProductInURL
        {
            get
            {
                // Parsed exactly like NonpreferredLevelIdForProductInURL: an empty or unset value
                // gives null, empty segments are dropped, and a new array is built on every read.
                if (String.IsNullOrEmpty(_PreferredLevelIdForProductInURL))
                    return null;
                else
                {
                    String[] idsStr = _PreferredLevelIdForProductInURL.Split(';');
                    List<Int32> ids = new List<Int32>();
                    Int32 i;

                    foreach (String id in idsStr)
                    {
                        if (Int32.TryParse(id, out i))
                        {
                            ids.Add(i);
                        }
                    }

                    if (ids.Count != 0)
                    {
                        return ids.ToArray();
                    }
                    else
                        return null;
                }
            }
        }

        #endregion

        
        #region UseContinuityURL

        private const String AttrName_UseContinuityURL = "UseContinuityURL";

        /// <summary>
        /// Unlike the other flags, this one defaults to 1, so it is on unless the attribute is set
        /// to 0.
        /// </summary>
        [ConfigurationProperty(AttrName_UseContinuityURL, DefaultValue = 1)]
        [IntegerValidator(MinValue = 0, MaxValue = 1)]
        private int UseContinuityURLInt { get { return (int)base[AttrName_UseContinuityURL]; } }

        public bool UseContinuityURL { get { return UseContinuityURLInt == 1; } }

        #endregion


        /// <summary>
        /// The static constructor runs before the first access, so reading this property also
        /// triggers loading of the section.
        /// </summary>
        public static FriendlyUrlSection Section { get { return _Section; } }
    }
}
