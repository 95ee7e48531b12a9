/*
 * Raw values of a product's external category. The record key, which is the primary key, and
 * IDProduct start at int.MinValue; the service name and category path start empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ExternalCategoryForProductAttributes : BaseAttributes
	{
		public int IDExternalCategoryForProduct = int.MinValue;
		public int IDProduct = int.MinValue;
		public string ServiceName = string.Empty;
		public string CategoryPath = string.Empty;

		public override int GetPrimaryKey() { return IDExternalCategoryForProduct; }

		public override void SetPrimaryKey(int Value) { IDExternalCategoryForProduct = Value; }
	}
}
