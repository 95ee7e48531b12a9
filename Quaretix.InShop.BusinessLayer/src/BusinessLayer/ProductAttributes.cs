/*
 * Serializable column holder for a product on ISObjectBaseAttributes, with IDProduct as primary
 * key. Foreign keys start at int.MinValue, flags at false, strings empty and CanBuyForPoints at 0.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ProductAttributes : ISObjectBaseAttributes
	{
		public int IDProduct = int.MinValue;
		public int IDProductBase = int.MinValue;
		public int IDManufacturer = int.MinValue;
		public int IDSupplier = int.MinValue;
		public int IDVATRate = int.MinValue;
		public int IDCurrency = int.MinValue;
		/// <summary>
		/// These doubles start at NaN; since NaN equals nothing, readers must use double.IsNaN
		/// rather than comparing.
		/// </summary>
		public double AmountInStore = double.NaN;
		public double ReservedAmount = double.NaN;
		public bool SubtractReservedFromAmountInStore = false;
		public bool SaleForbidden = false;
		public bool AGHidden = false;
		public string Thumbnail = string.Empty;
		public string Picture = string.Empty;
		public int AGIDTemplateProduct = int.MinValue;
		public short CanBuyForPoints = 0;
		public double PriceInPoints = double.NaN;
		public double PointsGain = int.MinValue;
		public double ActionDiscountValue = double.NaN;
		public string AuctionTitle = string.Empty;
		public string AuctionDescription = string.Empty;
		public double AuctionPrice = double.NaN;
		public string AuctionPicture = string.Empty;

		/// <summary>
		/// Only IDProduct identifies the row; IDProductBase is an ordinary field.
		/// </summary>
		public override int GetPrimaryKey() { return IDProduct; }

		public override void SetPrimaryKey(int Value) { IDProduct = Value; }
	}
}
