/*
 * Stored fields of an ordered line. IDOrderedProduct is the primary key; the order and product
 * keys are int.MinValue until set and IsComponent is false by default. Texts start empty, and
 * quantity, unit prices and VAT rate start at 0.0.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class OrderedProductAttributes : BaseAttributes
	{
		public int IDOrderedProduct = int.MinValue;
		public int IDOrder = int.MinValue;
		public int IDProduct = int.MinValue;
		public bool IsComponent = false;
		public string ProductNameForCust = string.Empty;
		public string ProductNameForMerch = string.Empty;
		public string CatalogueNumber = string.Empty;
		public double Pieces = 0.0;
		public string MeasurementUnit = string.Empty;
		public double PiecePrice = 0.0;
		public double PiecePriceWithVAT = 0.0;
		public double VATRateValue = 0.0;

		public override int GetPrimaryKey() { return IDOrderedProduct; }

		public override void SetPrimaryKey(int Value) { IDOrderedProduct = Value; }
	}
}
