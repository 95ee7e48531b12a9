using System.Collections.Generic;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// The connectors' relation database as the exchange hands it over: the relation tables (here kept in memory) and
	/// the shop database's engine, through which the connectors keep their last-transfer times. Linked into the
	/// connector test projects.
	/// </summary>
	public class ShopRelationDatabase : XmlRelationDatabase, IRelationDatabase
	{
		public readonly DBEngine Shop;

		public ShopRelationDatabase(DBEngine shop, params string[] tables)
		{
			Shop = shop;
			foreach (string table in tables)
				Tables.Add(new Table { Name = table, Records = new List<Record>() });
		}

		public new object GetDBEngine()
		{
			return Shop;
		}
	}
}
