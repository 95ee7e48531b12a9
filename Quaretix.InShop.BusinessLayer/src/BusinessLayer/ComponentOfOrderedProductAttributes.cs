/*
 * Serializable field holder for ComponentOfOrderedProduct; the three ordered-product and group
 * keys default to int.MinValue and both names to empty strings.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ComponentOfOrderedProductAttributes : BaseAttributes
	{
		public int IDComponentOfOrderedProduct = int.MinValue;
		/// <summary>
		/// Key of the assembly. IDOrderedProductBase below holds a different ordered-product key.
		/// </summary>
		public int IDOrderedProduct = int.MinValue;
		public int IDOrderedProductBase = int.MinValue;
		public int IDComponentGroup = int.MinValue;
		public string ComponentGroupNameForCust = string.Empty;
		public string ComponentGroupNameForMerch = string.Empty;

		public override int GetPrimaryKey() { return IDComponentOfOrderedProduct; }

		public override void SetPrimaryKey(int Value) { IDComponentOfOrderedProduct = Value; }
	}
}
