using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Priplatek objednavky: skupina priplatku (typ slevy nad 100: 101 recyklacni, 102 autorsky, 103-105 uzivatelske)
	/// a jeho cena bez DPH a s DPH. Priplatky objednavky se predavaji jako XML
	/// &lt;ExtraPays&gt;&lt;ExtraPay DiscountType="101" Price="10" PriceWithVat="12.1" /&gt;...&lt;/ExtraPays&gt;.
	/// </summary>
	public class ExtraPay
	{
		public int DiscountType;
		public double Price;
		public double PriceWithVat;

		/// <summary>
		/// Priplatky jedne objednavky se soucty po skupinach.
		/// </summary>
		public class OrderExtraPaylist : List<ExtraPay>
		{
			private double Sum(int discountType, bool withVat)
			{
				double sum = 0.0;
				foreach (ExtraPay extraPay in this)
					if (extraPay.DiscountType == discountType)
						sum += withVat ? extraPay.PriceWithVat : extraPay.Price;
				return sum;
			}

			public double Sum_101 { get { return Sum(101, false); } }
			public double SumWithVat_101 { get { return Sum(101, true); } }
			public double Sum_102 { get { return Sum(102, false); } }
			public double SumWithVat_102 { get { return Sum(102, true); } }
			public double Sum_103 { get { return Sum(103, false); } }
			public double SumWithVat_103 { get { return Sum(103, true); } }
			public double Sum_104 { get { return Sum(104, false); } }
			public double SumWithVat_104 { get { return Sum(104, true); } }
			public double Sum_105 { get { return Sum(105, false); } }
			public double SumWithVat_105 { get { return Sum(105, true); } }
		}

		/// <summary>
		/// Nacte priplatky objednavky z XML; chybne XML nebo cislo vyhodi vyjimku.
		/// </summary>
		public static OrderExtraPaylist ParseExtraPay(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);

			OrderExtraPaylist list = new OrderExtraPaylist();
			foreach (XmlElement element in doc.GetElementsByTagName("ExtraPay"))
			{
				ExtraPay extraPay = new ExtraPay();
				extraPay.DiscountType = int.Parse(element.GetAttribute("DiscountType"), CultureInfo.InvariantCulture);
				extraPay.Price = ParseDouble(element.GetAttribute("Price"));
				extraPay.PriceWithVat = ParseDouble(element.GetAttribute("PriceWithVat"));
				list.Add(extraPay);
			}
			return list;
		}

		private static double ParseDouble(string value)
		{
			return string.IsNullOrEmpty(value) ? 0.0 : double.Parse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
