/*
 * Describes how one SQL column maps to an object property. It carries flags for keys, identity,
 * insert and update, protection and optional or required selection, and keeps lowercase copies of
 * the column and property names for lookups that ignore case. MappedTableList holds nested mapped
 * tables and caches lookups by lowercase property name. MappedTable pairs a property with a column
 * prefix and likewise caches lowercase forms. The setters refresh the lowercase forms and the
 * getters fill them lazily.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class MappedColumn
    {
        private string _Name;
        /// <summary>
        /// Kept in step by the Name setter, and null while the name is null.
        /// </summary>
        private string _lName = null;
        private bool _IsNText;
        /// <summary>
        /// Empty by default, so LProperty is an empty string until Property is set.
        /// </summary>
        private string _Property = string.Empty;
        private string _lProperty = null;
        private bool _IsPrimaryKey = false;
        /// <summary>
        /// Columns take part in inserts unless switched off, while UpdateEnabled starts false, so a
        /// column is updated only when enabled.
        /// </summary>
        private bool _InsertEnabled = true;
        private string _AssociateTable;
        private bool _UpdateEnabled;
        private EnumDataProtection _Protection = EnumDataProtection.NONE;
        private bool _IsForeignKey = false;
        private bool _IsIdentity;
        private bool _IsTreeParent = false;
        private bool _IsGuid = false;
        private string _AssocPropertyByForeignKey;
        /// <summary>
        /// Optional columns are left out of every select list GenerateFields builds; Required set
        /// to false leaves a column out only of short selects.
        /// </summary>
        private bool _IsOptional = false;
        private bool _Required = true;
        private bool _nullable;

        public MappedColumn()
        {
        }
        public MappedColumn(System.Xml.XmlNode node)
        {
            BusinessLayerConfig.LoadFromNode(this, node);
        }

        public bool IsNText
        {
            get
            {
                return _IsNText;
            }
            set
            {
                _IsNText = value;
            }
        }

        public bool InsertEnabled
        {
            get
            {
                return _InsertEnabled;
            }
            set
            {
                _InsertEnabled = value;
            }
        }

        public bool IsTreeParent
        {
            get
            {
                return _IsTreeParent;
            }
            set
            {
                _IsTreeParent = value;
            }
        }

        public string LName
        {
            get
            {
                // _lName is null only while _Name is also null, so reading LName before a name is
                // set throws.
                if (_lName == null)
                    _lName = _Name.ToLower();
                return _lName;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                if(_Name != null)
                    _lName = _Name.ToLower();
                else
                    _lName = null;
            }
        }

        public string Property
        {
            get
            {
                return _Property;
            }
            set
            {
                _Property = value;
                // Cleared and recomputed together, so LProperty never returns the lowercase form
                // of an earlier value.
                _lProperty = null;
                if(_Property != null)
                    _lProperty = _Property.ToLower();
            }
        }

        public bool IsPrimaryKey
        {
            get
            {
                return _IsPrimaryKey;
            }
            set
            {
                _IsPrimaryKey = value;
            }
        }

        public string AssociateTable
        {
            get
            {
                return _AssociateTable;
            }
            set
            {
                _AssociateTable = value;
            }
        }

        public bool UpdateEnabled
        {
            get
            {
                return _UpdateEnabled;
            }
            set
            {
                _UpdateEnabled = value;
            }
        }

        public EnumDataProtection Protection
        {
            get
            {
                return _Protection;
            }
            set
            {
                _Protection = value;
            }
        }

        public bool IsForeignKey
        {
            get
            {
                return _IsForeignKey;
            }
            set
            {
                _IsForeignKey = value;
            }
        }

        public bool IsIdentity
        {
            get
            {
                return _IsIdentity;
            }
            set
            {
                _IsIdentity = value;
            }
        }

        public bool IsGuid
        {
            get
            {
                return this._IsGuid;
            }
            set
            {
                this._IsGuid = value;
            }
        }

        public string AssocPropertyByForeignKey
        {
            get
            {
                return _AssocPropertyByForeignKey;
            }
            set
            {
                _AssocPropertyByForeignKey = value;
            }
        }

        public string AssocPropertyType { get; set; }

        public bool MutualReference { get; set; }

        public string AssocPropertyISObjectType { get; set; }

        public bool IsOptional
        {
            get { return _IsOptional; }
            set { _IsOptional = value; }
        }

        public bool Required
        {
            get
            {
                return _Required;
            }
            set
            {
                _Required = value;
            }
        }

        /// <summary>
        /// Used as the key in BusinessObjectConfig's property index.
        /// </summary>
        public string LProperty
        {
            get
            {
                if (_lProperty == null)
                    _lProperty = _Property.ToLower();
                return _lProperty;
            }
        }

        public bool IsNullableKey
        {
            get
            {
                return _nullable;
            }
            set
            {
                _nullable = value;
            }
        }
    }

    /// <summary>
    /// A list of mapped tables with a lowercase-property lookup cache. Reads and writes of the cache
    /// are locked.
    /// </summary>
    public class MappedTableList : List<MappedTable>
    {
        /// <summary>
        /// Maps a lowercase property to its table. Entries are added only on successful lookups,
        /// and removing a table from the list does not remove its cache entry.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, MappedTable> _cache
            = new Dictionary<string, MappedTable>();

        public MappedTable ThisTable;
        public string QueryName;

        public void AddToCache(string lProperty,MappedTable table)
        {
            lock(_cache)
            {
                // Another thread may have added the same key between the check in get and
                // this call; Add would throw on a duplicate.
                if(!_cache.ContainsKey(lProperty)) // necessary!
                    _cache.Add(lProperty,table);
            }
        }

        /// <summary>
        /// Hides List.Clear rather than overriding it, so a call made through a
        /// List&lt;MappedTable&gt; reference clears only the list and leaves cached lookups in
        /// place.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            lock(_cache)
            {
                _cache.Clear();
            }
        }

        /// <summary>
        /// Checks the cache under the lock, then scans the list without it, comparing LProperty
        /// ignoring case; the cache key is the string as passed. A hit is cached and returned. A
        /// miss is not cached, so a missing property is scanned for again on each call. Example:
        /// get("address") finds a table with Property Address and caches it under address.
        /// </summary>
        public MappedTable get(string lProperty)
        {
            MappedTable cached;
            lock(_cache)
            {
                if(_cache.TryGetValue(lProperty, out cached))
                    return cached;
            }
            //profiler: luckily not so many table nesting so ok to run linear search
            for(int i = 0; i < Count; i++)
                if(string.Compare(this[i].LProperty,lProperty,true) == 0)
                {
                    MappedTable rv = this[i];
                    AddToCache(lProperty,rv);
                    return rv;
                }
            return null;
        }
    }

    public class MappedTable
    {
        private string _Prefix;
        private string _Property;
        private string _lProperty;
        private string _lPrefix = null;

        public MappedTable()
        {
        }
        public MappedTable(System.Xml.XmlNode Node)
        {
            BusinessLayerConfig.LoadFromNode(this, Node);
        }

        public string Prefix
        {
            get
            {
                return _Prefix;
            }
            set
            {
                _Prefix = value;
                _lPrefix = null;
            }
        }

        public string Property
        {
            get
            {
                return _Property;
            }
            set
            {
                _Property = value;
                _lProperty = null;
            }
        }

        public string LProperty
        {
            get
            {
                // Stays null while Property is null; the setter clears it, so a changed Property
                // is lowercased anew.
                if (_lProperty == null && Property != null)
                    _lProperty = Property.ToLower();
                return _lProperty;
            }
        }

        public string LPrefix
        {
            get
            {
                // Requires a non-null Prefix, since ToLower is called on it.
                if (_lPrefix == null)
                    _lPrefix = _Prefix.ToLower();
                return _lPrefix;
            }
        }
    }
}
