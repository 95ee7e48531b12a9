/*
 * Raw values of a discount-to-holder link: its own key, used as the primary key, and the two
 * referenced keys. All three start at int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class DiscountForRightsHolderAttributes : BaseAttributes
	{
		public int IDDiscountForRightsHolder = int.MinValue;
		public int IDDiscount = int.MinValue;
		public int IDRightsHolder = int.MinValue;

		public override int GetPrimaryKey() { return IDDiscountForRightsHolder; }

		public override void SetPrimaryKey(int Value) { IDDiscountForRightsHolder = Value; }
	}
}
