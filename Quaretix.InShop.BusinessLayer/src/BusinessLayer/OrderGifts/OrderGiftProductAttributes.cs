/*
 * Stored fields of a gift product row: its own key IDOrderGiftProduct, the range key and the
 * product key, all int.MinValue until set.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.OrderGifts
{
	[Serializable]
	public class OrderGiftProductAttributes : BaseAttributes
	{
		public int IDOrderGiftProduct = int.MinValue;
		public int IDOrderGiftRange = int.MinValue;
		public int IDProduct = int.MinValue;

		public override int GetPrimaryKey() { return IDOrderGiftProduct; }

		public override void SetPrimaryKey(int Value) { IDOrderGiftProduct = Value; }
	}
}
