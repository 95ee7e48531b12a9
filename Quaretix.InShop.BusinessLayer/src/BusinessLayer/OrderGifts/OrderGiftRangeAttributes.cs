/*
 * Stored fields of a gift price range, keyed by IDOrderGiftRange: an enabled flag, a minimum order
 * price with VAT, selection settings, product price bounds, a count limit and ordering options.
 * Enabled starts true, prices start at 0.0 and MaxCount starts at int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.OrderGifts
{
	[Serializable]
	public class OrderGiftRangeAttributes : BaseAttributes
	{
		public int IDOrderGiftRange = int.MinValue;
		public bool Enabled = true;
		public double MinOrderPriceWithVat = 0.0;
		public int SelectionType = 0;
		public int IDLevel = int.MinValue;
		public bool IncludeForbidden = false;
		public bool IncludeHidden = false;
		public double MinProductPriceWithVat = 0.0;
		public double MaxProductPriceWithVat = 0.0;
		public int MaxCount = int.MinValue;
		public bool Random = false;
		public string Ordering = string.Empty;
		public bool IsDesc = false;

		public override int GetPrimaryKey() { return IDOrderGiftRange; }

		public override void SetPrimaryKey(int Value) { IDOrderGiftRange = Value; }
	}
}
