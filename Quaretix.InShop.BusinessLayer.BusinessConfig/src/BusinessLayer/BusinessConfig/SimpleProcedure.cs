/*
 * Describes a stored procedure of a business object: its type, SQL name, an identifying string, a
 * protection level and the tables its result maps. The tables list's QueryName is set to SqlName
 * when loading from XML and again whenever a table is added. Setting SqlName later therefore does
 * not reach the list until the next AddNewMappedTable.
 */
using System;
using Quaretix.Utils;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class SimpleProcedure
    {
        private string _Type = string.Empty;
        private string _SqlName = string.Empty;
        private string _Ident = string.Empty;
        private MappedTableList _MappedTables = new MappedTableList();
        private EnumDataProtection _Protection = EnumDataProtection.NONE;

        public SimpleProcedure()
        {
        }

        public SimpleProcedure(XmlNode Node)
        {
            BusinessLayerConfig.LoadFromNode(this, Node);
            MappedTables.QueryName = SqlName;
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public string SqlName
        {
            get { return _SqlName; }
            set { _SqlName = value; }
        }
        public string Ident
        {
            get { return _Ident; }
            set { _Ident = value; }
        }

        public MappedTableList MappedTables
        {
            get { return this._MappedTables; }
        }

        public MappedTable AddNewMappedTable()
        {
            MappedTable table = new MappedTable();
            _MappedTables.Add(table);
            _MappedTables.QueryName = _SqlName;
            return table;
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

        public bool UsesDataEncryption
        {
            get
            {
                // True for any protection level other than NONE, whereas
                // BusinessObjectConfig.UsesDataEncryption checks its columns for PERSONALDATA.
                return this.Protection != EnumDataProtection.NONE;
            }
        }
    }
}
