/*
 * Matches products whose property named SignName holds the boolean true, and stores that name in
 * the sign attribute of its XML element.
 */
using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Vyrobek s priznakem SignName (jmeno ProductFlag, napr. SpecialProduct, OwnFlag01): vlastnost vyrobku
	/// toho jmena je zapnuta.
	/// </summary>
	public class ProductSignCondition : ProductCondition
	{
		internal const string TYPE = "sign";

		public ProductSignCondition(string signName)
		{
			SignName = signName;
		}

		public string SignName { get; set; }

		protected override string TypeName { get { return TYPE; } }

		public override bool IsValidFor(Product product)
		{
			if (product == null || string.IsNullOrEmpty(SignName))
				return false;
			object value = product.GetValue(SignName);
			// Any value that is not a bool, null included, counts as not set.
			return value is bool && (bool)value;
		}

		protected override string GetValuesText()
		{
			return SignName;
		}

		protected override void WriteValues(XmlElement element)
		{
			element.SetAttribute("sign", SignName ?? string.Empty);
		}

		protected override void ReadValues(XmlElement element)
		{
			// A missing attribute reads back as empty, which IsValidFor then rejects.
			SignName = element.GetAttribute("sign");
		}
	}
}
