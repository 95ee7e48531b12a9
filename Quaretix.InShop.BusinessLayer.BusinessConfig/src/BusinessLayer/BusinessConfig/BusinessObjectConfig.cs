/*
 * Holds the mapping of one business object to a SQL table: its columns, its stored procedures and
 * its data-protection setting, loaded from XML or built in code. Most column lookups are linear
 * scans; FindColumn and FindLowercaseColumn instead use a property-name index built once by the
 * XML constructor. Identity, tree parent, foreign keys, updateability and encryption are computed
 * on first request and cached. They therefore reflect the columns as they were at that moment, and
 * later changes to MappedColumns are not seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Quaretix.Utils;
using System.Linq;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class BusinessObjectConfig : ObjectBaseConfig
    {
        private string _identityNameLower;
        private string _SqlTable = string.Empty;
        private List<MappedColumn> _MappedColumns = new List<MappedColumn>();
        private List<SimpleProcedure> _Procedures = new List<SimpleProcedure>();
        /// <summary>
        /// Maps each column's lowercase property name to its index in _MappedColumns. A Hashtable
        /// returns null for a missing key, which FindLowercaseColumn treats as not found.
        /// </summary>
        private Hashtable _properties = new Hashtable();
        private MappedColumn _identityColumn = null;
        private MappedColumn _treeParentColumn;
        private EnumDataProtection _DataProtection = EnumDataProtection.NONE;
        /// <summary>
        /// Null means not computed yet; the first read of the matching property stores the result.
        /// </summary>
        private bool? _hasForeignKeys;
        private bool? _isUpdateable;
        private bool? _usesDataEncryption;


        public BusinessObjectConfig(BusinessLayerConfig Config)
        {
            _Config = Config;
        }
        internal BusinessObjectConfig(BusinessLayerConfig Config, XmlNode node)
        {
            _Config = Config;
            BusinessLayerConfig.LoadFromNode(this, node);
            // If two columns share a lowercase property, the later index overwrites the earlier,
            // so the last one wins. Example: Property ProductId at index 2 gives key productid
            // mapped to 2. Only this constructor fills the index, and it is not rebuilt when
            // MappedColumns is replaced or changed.
            for (int i = 0; i < _MappedColumns.Count; i++)
                _properties[_MappedColumns[i].LProperty] = i;
        }

        public List<MappedColumn> MappedColumns
        {
            get { return _MappedColumns; }
            set { _MappedColumns = value; }
        }

        public string SqlTable
        {
            get { return _SqlTable; }
            set { _SqlTable = value; }
        }

        public List<SimpleProcedure> Procedures
        {
            get { return _Procedures; }
            set { _Procedures = value; }
        }

        public SimpleProcedure AddNewSimpleProcedure()
        {
            SimpleProcedure proc = new SimpleProcedure();
            Procedures.Add(proc);
            return proc;
        }
        /// <summary>
        /// Compares Type ignoring case and returns the first matching procedure in list order, or
        /// null when none matches.
        /// </summary>
        public SimpleProcedure FindProcedureByType(string Type)
        {
            foreach (SimpleProcedure proc in Procedures)
            {
                if (String.Compare(proc.Type, Type, true) == 0)
                    return proc;
            }
            return null;
        }
        /// <summary>
        /// Both Type and Ident must match, each ignoring case.
        /// </summary>
        public SimpleProcedure FindProcedureByType(string Type, string ident)
        {
            foreach (SimpleProcedure proc in Procedures)
            {
                if (String.Compare(proc.Type, Type, true) == 0 && String.Compare(proc.Ident, ident, true) == 0)
                    return proc;
            }
            return null;
        }

        public string GetIdentityName()
        {
            var tmp = GetIdentity();
            if (tmp != null)
                return tmp.Name;
            return string.Empty;
        }

        public string GetGuidColumnName()
        {
            foreach(var col in _MappedColumns)
            {
                if (col.IsGuid)
                {
                    return col.Name;
                }
            }
            return string.Empty;
        }

        public string GetIdentityNameLower()
        {
            // An empty cached value counts as not cached, so an object with no identity column
            // searches again on each call.
            if (string.IsNullOrEmpty(_identityNameLower))
            {
                var tmp = GetIdentity();
                if (tmp != null)
                    _identityNameLower = tmp.LName;
                else
                    _identityNameLower = string.Empty;
            }
            return _identityNameLower;
        }

        /// <summary>
        /// Finds the first column whose AssocPropertyByForeignKey equals name ignoring case and
        /// returns its IsPrimaryKey; returns false when none matches. Each column checked before
        /// the match needs a non-null AssocPropertyByForeignKey, since ToLower is called on it.
        /// </summary>
        public bool AsspocPropertyIsPrimaryKey(string name)
        {
            for (int i = 0; i < MappedColumns.Count; i++)
            {
                if (MappedColumns[i].AssocPropertyByForeignKey.ToLower() == name.ToLower())
                {
                    return MappedColumns[i].IsPrimaryKey;
                }
            }
            return false;
        }

        public MappedColumn GetIdentity()
        {
            if (_identityColumn != null)
                return _identityColumn;
            foreach (MappedColumn col in _MappedColumns)
            {
                if (col.IsIdentity)
                {
                    _identityColumn = col;
                    return col;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a new array on each call, in column order, and an empty array when no column is
        /// a primary key.
        /// </summary>
        public MappedColumn[] GetPrimaryKeys()
        {
            ArrayList pks = new ArrayList();
            foreach (MappedColumn col in MappedColumns)
                if (col.IsPrimaryKey)
                    pks.Add(col);
            return (MappedColumn[])pks.ToArray(typeof(MappedColumn));
        }

        public MappedColumn GetTreeParent()
        {
            if (_treeParentColumn != null)
                return _treeParentColumn;
            foreach (MappedColumn col in _MappedColumns)
            {
                if (col.IsTreeParent)
                {
                    _treeParentColumn = col;
                    return col;
                }
            }
            return null;
        }

        /// <summary>
        /// String.Compare accepts null on either side, so columns without an associated property
        /// are skipped. FindMappedColumnByAssocProperty differs here, since it calls ToLower on
        /// each value.
        /// </summary>
        public MappedColumn FindColumnByAssocProperty(string Property)
        {
            foreach (MappedColumn col in _MappedColumns)
                if (String.Compare(col.AssocPropertyByForeignKey, Property, true) == 0)
                    return col;
            return null;
        }

        public MappedColumn FindColumnBySqlName(string SqlName)
        {
            foreach (MappedColumn col in _MappedColumns)
                if (String.Compare(col.Name, SqlName, true) == 0)
                    return col;
            return null;
        }

        /// <summary>
        /// Lowercases the name and looks it up in the index, so the match ignores case; Property
        /// must not be null.
        /// </summary>
        public MappedColumn FindColumn(string Property)
        {
            string LowerProperty = Property.ToLower();
            return FindLowercaseColumn(LowerProperty);
        }

        /// <summary>
        /// The argument must already be lowercase, because it is used as the key as given. Returns
        /// null when the key is absent.
        /// </summary>
        public MappedColumn FindLowercaseColumn(string LowercaseProperty)
        {
            string LowerProperty = LowercaseProperty;
            object ItemIndex = _properties[LowerProperty];
            if (ItemIndex == null)
                return null;
            return this.MappedColumns[(int)ItemIndex];
        }

        public MappedColumn FindMappedColumnByAssocProperty(string targetProperty)
        {
            foreach (MappedColumn cols in this.MappedColumns)
            {
                if (cols.AssocPropertyByForeignKey.ToLower() == targetProperty.ToLower())
                {
                    return cols;
                }
            }
            return null;
        }

        public bool HasForeignKeys
        {
            get
            {
                if (_hasForeignKeys.HasValue)
                    return _hasForeignKeys.Value;
                // Scans once, stopping at the first foreign-key column, and caches the outcome.
                _hasForeignKeys = false;
                foreach (MappedColumn col in this.MappedColumns)
                {
                    if (col.IsForeignKey)
                    {
                        _hasForeignKeys = true;
                        break;
                    }
                }
                return _hasForeignKeys.Value;
            }
        }

        public bool IsUpdateable
        {
            get
            {
                if (_isUpdateable.HasValue)
                    return _isUpdateable.Value;
                _isUpdateable = false;
                foreach (MappedColumn col in this.MappedColumns)
                {
                    if (col.UpdateEnabled)
                    {
                        _isUpdateable = true;
                        break;
                    }
                }
                return _isUpdateable.Value;
            }
        }

        public bool UsesDataEncryption
        {
            get
            {
                if (_usesDataEncryption.HasValue)
                    return _usesDataEncryption.Value;

                // Computed once by getUsesDataEncryption and cached.
                _usesDataEncryption = getUsesDataEncryption();
                return _usesDataEncryption.Value;
            }
        }

        public EnumDataProtection Protection
        {
            get
            {
                return _DataProtection;
            }
            set
            {
                _DataProtection = value;
            }
        }

        public bool IsDataProtection
        {
            get
            {
                // True when the object itself has a protection level or when any column holds
                // PERSONALDATA.
                return this.Protection != EnumDataProtection.NONE || UsesDataEncryption;
            }
        }

        private bool getUsesDataEncryption()
        {
            foreach (MappedColumn mappedColumn in this.MappedColumns)
            {
                if (mappedColumn.Protection == EnumDataProtection.PERSONALDATA)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsProductData { get; set; }
    }
}
