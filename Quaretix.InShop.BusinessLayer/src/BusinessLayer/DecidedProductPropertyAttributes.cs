/*
 * Raw column values of a chosen product property. IDDecidedProductProperty serves as the primary
 * key. Both keys start at int.MinValue and the three strings start empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class DecidedProductPropertyAttributes : BaseAttributes
	{
		public int IDDecidedProductProperty = int.MinValue;
		public int IDOrderedProduct = int.MinValue;
		public string PropertyNameForCust = string.Empty;
		public string PropertyNameForMerch = string.Empty;
		public string ValueForMerch = string.Empty;

		public override int GetPrimaryKey() { return IDDecidedProductProperty; }

		public override void SetPrimaryKey(int Value) { IDDecidedProductProperty = Value; }
	}
}
