/*
 * Holds the settings of a level-count tag as plain strings: root level, level type, maximum count,
 * restrictions with their operator, ordering type and three include flags. It derives from
 * InShopBaseTagProvider and overrides nothing, so the output is produced by the base class. The
 * include flags are strings such as "true" or "false", not booleans.
 */
using System;
using System.Web.UI;
using System.ComponentModel;

using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Tag returning list of levels of the selected parent
    /// </summary>
    public class LevelListCount : InShopBaseTagProvider
    {
        #region private atributes

        /// <summary>
        /// The first three fields have no initializer and stay null until set; the rest start with
        /// the defaults below.
        /// </summary>
        private string _IDRootLevel;
        private string _LevelType;
        private string _MaxCount;
        /// <summary>
        /// Starts as an empty string rather than null, so Restrictions returns null only if it is
        /// explicitly set to null.
        /// </summary>
        private string _Restrictions = string.Empty;
        /// <summary>
        /// The default ordering is the string "byclient".
        /// </summary>
        private string _OrderingType = "byclient";
        /// <summary>
        /// IncludeEmpty and IncludeHidden default to "false", and IncludeSelected defaults to
        /// "true".
        /// </summary>
        private string _IncludeEmpty = "false";
        private string _IncludeHidden = "false";
        private string _IncludeSelected = "true";

        #endregion

        #region Restrictions
        /// <summary>
        /// Restrictions to level rows
        /// </summary>
        [
        Bindable(true),
        CategoryAttribute("Data"),
        DisplayName("Restrictions"),

        ParsingType(ParseType.String)
        ]

        public string Restrictions
        {
            get
            {
                return _Restrictions;
            }
            // The setter stores any value, including null, without checks.
            set { _Restrictions = value; }
        }


        /// <summary>
        /// Has no backing field or default, so it is null unless markup sets it.
        /// </summary>
        public string RestrictionOperator { get; set; }

        #endregion

        #region OrderingType
        /// <summary>
        /// OrderingType has no attributes, unlike most settings here.
        /// </summary>
        public string OrderingType
        {

            get
            {
                return _OrderingType;
            }

            set
            {
                _OrderingType = value;
            }
        }

        #endregion


        #region Root Level
        /// <summary>
        /// ID of the parent in level list
        /// </summary>
        [
        Bindable(true),
        CategoryAttribute("Data"),
        DisplayName("IDRootLevel"),

        ParsingType(ParseType.String)
        ]
        public string RootLevel
        {
            // Exposed to the designer as IDRootLevel through DisplayName, matching the backing
            // field's name.
            get
            {
                return _IDRootLevel;
            }

            set
            {
                _IDRootLevel = value;
            }
        }
        #endregion

        #region Level Type
        /// <summary>
        /// Type instructions for BL
        /// </summary>
        [
        Bindable(true),
        CategoryAttribute("Data"),

        NotParseable(true)

        ]
        public string LevelType
        {
            // LevelType is the only setting here marked NotParseable instead of being given a
            // ParsingType.
            get
            {
                return _LevelType;
            }

            set
            {
                _LevelType = value;
            }
        }
        #endregion

        #region Max Count
        /// <summary>
        /// MaxCount is a string with no default, and nothing in this class converts it to a number.
        /// </summary>
        [
        Bindable(true),
        CategoryAttribute("Data"),

        ParsingType(ParseType.String)
        ]

        public string MaxCount
        {
            get
            {
                return _MaxCount;
            }

            set
            {
                _MaxCount = value;
            }
        }
        #endregion

        #region Include Empty
        [
        Bindable(true),
        CategoryAttribute("Data"),

        ParsingType(ParseType.String)
        ]
        public string IncludeEmpty
        {
        get
        {
            return _IncludeEmpty;
        }

        set
        {
            _IncludeEmpty = value;
        }
        }

        #endregion

        #region Include hidden nodes
        [
        Bindable(true),
        CategoryAttribute("Data"),

        ParsingType(ParseType.String)
        ]
        public string IncludeHidden
        {
        get
        {
            return _IncludeHidden;
        }

        set
        {
            _IncludeHidden = value;
        }
        }

        #endregion

        #region Include selected(for freepages)
        /// <summary>
        /// Whatsoever include selected node no 
        /// </summary>
        [
        Bindable(true),
        CategoryAttribute("Data"),

        ParsingType(ParseType.String)
        ]
        public string IncludeSelected
        {
        get
        {
            return _IncludeSelected;
        }

        set
        {
            _IncludeSelected = value;
        }
        }

        #endregion
    }
}
