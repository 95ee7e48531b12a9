using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Vyrobek skladem; s AmountLimit jen s mnozstvim skladem mensim nez limit (napr. posledni kusy).
	/// </summary>
	public class AmountInStoreProductCondition : ProductCondition
	{
		internal const string TYPE = "amount";

		/// <summary>
		/// Zaporny limit znamena bez limitu.
		/// </summary>
		public AmountInStoreProductCondition(double amountLimit)
		{
			AmountLimit = amountLimit < 0 ? (double?)null : amountLimit;
		}

		public double? AmountLimit { get; set; }

		protected override string TypeName { get { return TYPE; } }

		public override bool IsValidFor(Product product)
		{
			if (product == null || double.IsNaN(product.AmountInStore) || product.AmountInStore <= 0)
				return false;
			return !AmountLimit.HasValue || product.AmountInStore < AmountLimit.Value;
		}

		protected override string GetValuesText()
		{
			return ToText(AmountLimit);
		}

		protected override void WriteValues(XmlElement element)
		{
			element.SetAttribute("limit", ToText(AmountLimit));
		}

		protected override void ReadValues(XmlElement element)
		{
			AmountLimit = ToDouble(element.GetAttribute("limit"));
		}
	}
}
