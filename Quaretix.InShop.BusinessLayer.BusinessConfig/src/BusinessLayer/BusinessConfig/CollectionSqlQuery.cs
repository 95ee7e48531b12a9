/*
 * Describes a collection query by its identity and the list of tables it maps. The XML constructor
 * tags the table list with the identity as its QueryName. The parameterless constructor and
 * AddNewMappedTable leave QueryName as it is.
 */
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class CollectionSqlQuery
    {
        private string _Identity;

        public string Identity
        {
            get { return _Identity; }
            set { _Identity = value; }
        }

        private MappedTableList _MappedTables = new MappedTableList();

        public MappedTableList MappedTables
        {
            get { return this._MappedTables; }
        }

        public CollectionSqlQuery(XmlNode Node)
        {
            BusinessLayerConfig.LoadFromNode(this, Node);
            MappedTables.QueryName = Identity;
        }

        public CollectionSqlQuery()
        {
        }

        public MappedTable AddNewMappedTable()
        {
            MappedTable CollqueryMapTable = new MappedTable();
            MappedTables.Add(CollqueryMapTable);
            return CollqueryMapTable;
        }
    }
}
