using System;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vysledek dotazu kolekce ulozeny v cache: sloupce, radky (nebo pocet pro COUNT), skutecny typ
	/// dotazu a cas nacteni.
	/// </summary>
	[Serializable]
	internal class CollectionCacheData
	{
		public DateTime Created = DateTime.Now;
		public string[] Columns;
		public object[][] Rows;
		public int Count;
		public EnumProcedureType RealType;
	}
}
