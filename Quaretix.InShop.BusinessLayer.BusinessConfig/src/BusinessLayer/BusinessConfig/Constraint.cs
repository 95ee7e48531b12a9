/*
 * Describes a query constraint: a name, a SQL type string and flags, loaded from XML or copied.
 * The type string is classified as text, numeric, date or bit. Each classification is computed on
 * first use and cached, so changing ConstraintType or Name afterwards does not change answers
 * already given. ConstraintDefEx copies an existing definition and adds slots for a field setting
 * and SQL.
 */
using System;
using Quaretix.Utils;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class ConstraintDef
    {
        BusinessLayerConfig _Config;
        private string _Name;
        /// <summary>
        /// Defaults to Int, so an unset constraint classifies as numeric.
        /// </summary>
        private string _ConstraintType = "Int";
        private string _Description;
        private bool _operatorless = false;

        private EnumConstraintType? _constraintTypeEnum;
        private bool? _isTextConstraint;
        private bool? _isLangTextConstraint;
        private bool? _isNumeric;
        private bool? _isDate;
        private bool? _isBool;

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Text types win first: any type starting with nvarchar or ntext is TEXT. Otherwise bit
        /// gives BIT; int, float and smallint give NUM; datetime gives DATE; anything else falls
        /// back to TEXT, so UNKNOWN is never returned here. Example: nvarchar(50) gives TEXT and
        /// SMALLINT gives NUM. ConstraintType must not be null on this path, since ToLower is
        /// called on it.
        /// </summary>
        public EnumConstraintType GetConstraintType()
        {
            if (!_constraintTypeEnum.HasValue)
            {
                if (IsTextConstraint())
                    _constraintTypeEnum = EnumConstraintType.TEXT;
                else
                {
                    switch (_ConstraintType.ToLower())
                    {
                        case "bit":
                            _constraintTypeEnum = EnumConstraintType.BIT;
                            break;
                        case "int":
                        case "float":
                        case "smallint":
                            _constraintTypeEnum = EnumConstraintType.NUM;
                            break;
                        case "datetime":
                            _constraintTypeEnum = EnumConstraintType.DATE;
                            break;
                        default:
                            _constraintTypeEnum = EnumConstraintType.TEXT;
                            break;
                    }
                }
            }
            return _constraintTypeEnum.Value;
        }

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        public bool Operatorless
        {
            get
            {
                return _operatorless;
            }
            set
            {
                _operatorless = value;
            }
        }

        internal ConstraintDef(BusinessLayerConfig Config)
        {
            _Config = Config;
        }

        internal ConstraintDef(BusinessLayerConfig Config, XmlNode node)
        {
            _Config = Config;
            BusinessLayerConfig.LoadFromNode(this, node);
        }

        public string ConstraintType
        {
            get { return _ConstraintType; }
            set { _ConstraintType = value; }
        }

        public bool IsTextConstraint()
        {
            // Prefix match ignoring case: nvarchar(50) and NTEXT both count, and a null type is
            // not text.
            if(!_isTextConstraint.HasValue)
                _isTextConstraint = (ConstraintType != null && (ConstraintType.ToLower().StartsWith("nvarchar") || ConstraintType.ToLower().StartsWith("ntext")));
            return _isTextConstraint.Value;
        }

        public bool IsLangTextConstraint()
        {
            if (!_isLangTextConstraint.HasValue) 
                _isLangTextConstraint = (this._Name == "ProductName" || this._Name == "ProductDescription" || this._Name == "ProductEnhancedDescription");
            return _isLangTextConstraint.Value;
        }

        public bool IsNumeric
        {
            get
            {
                if (!_isNumeric.HasValue)
                    _isNumeric = (String.Compare(ConstraintType, "int", true) == 0 || String.Compare(ConstraintType, "float", true) == 0 || String.Compare(ConstraintType, "smallint", true) == 0);
                return _isNumeric.Value;
            }
        }

        public bool IsDate
        {
            get
            {
                if (!_isDate.HasValue)
                    _isDate = Name.ToLower().Contains("date");
                return _isDate.Value;
            }
        }

        public bool IsBool
        {
            get
            {
                if (!_isBool.HasValue)
                    _isBool = String.Compare(ConstraintType, "bit", true) == 0;
                return _isBool.Value;
            }
        }

        public enum EnumConstraintType { TEXT, NUM, DATE, BIT, UNKNOWN }

        public bool IsLongText()
        {
            // Not cached. nvarchar(max) must match exactly, ignoring case, while ntext matches as
            // a prefix, so nvarchar(4000) is not long text.
            return ConstraintType.ToLower() == "nvarchar(max)" || ConstraintType.ToLower().StartsWith("ntext");
        }
    }

    public class ConstraintDefEx : ConstraintDef
    {
        public ConstraintDefEx(ConstraintDef constraint, BusinessLayerConfig Config)
            :base(Config)
        {
            // Copies only Description, ConstraintType and Name; Operatorless stays false and the
            // cached classifications start empty.
            this.Description = constraint.Description;
            this.ConstraintType = constraint.ConstraintType;
            this.Name = constraint.Name;
        }
        public object FieldSetting { get; set; }

        public string FieldSQL { get; set; }
    }
}
