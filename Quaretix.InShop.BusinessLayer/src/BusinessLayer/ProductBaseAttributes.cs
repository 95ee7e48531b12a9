/*
 * Serializable column holder with IDProductBase as primary key, an empty CatalogueNumber and Type
 * 0.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ProductBaseAttributes : BaseAttributes
	{
		public int IDProductBase = int.MinValue;
		public string CatalogueNumber = string.Empty;
		public short Type = 0;

		public override int GetPrimaryKey() { return IDProductBase; }

		public override void SetPrimaryKey(int Value) { IDProductBase = Value; }
	}
}
