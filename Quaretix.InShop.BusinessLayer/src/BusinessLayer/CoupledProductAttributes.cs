/*
 * Serializable field holder that pairs a product with a coupled product, with a Significance
 * weight and an Autocreated flag. IDRow serves as the primary key, and the key fields default to
 * int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class CoupledProductAttributes : BaseAttributes
	{
		public int IDRow = int.MinValue;
		public int IDProduct = int.MinValue;
		public int IDCoupledProduct = int.MinValue;
		public int Significance = int.MinValue;
		/// <summary>
		/// Defaults to false, so a new pairing counts as not autocreated unless this is set.
		/// </summary>
		public bool Autocreated = false;

		public override int GetPrimaryKey() { return IDRow; }

		public override void SetPrimaryKey(int Value) { IDRow = Value; }
	}
}
