using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Vyrobek s akcni slevou (s MinDiscount aspon tak velkou, v procentech); OnlyLimitedByTime a MaxValidity
	/// omezuji podminku na casove omezene akce, nejvyse s danou zbyvajici platnosti.
	/// </summary>
	public class ActionDiscountProductCondition : ProductCondition
	{
		internal const string TYPE = "actiondiscount";

		public ActionDiscountProductCondition(double? minDiscount, bool onlyLimitedByTime, TimeSpan? maxValidity)
		{
			MinDiscount = minDiscount;
			OnlyLimitedByTime = onlyLimitedByTime;
			MaxValidity = maxValidity;
		}

		public double? MinDiscount { get; set; }

		public bool OnlyLimitedByTime { get; set; }

		public TimeSpan? MaxValidity { get; set; }

		protected override string TypeName { get { return TYPE; } }

		/// <summary>
		/// Vyrobek ma akcni slevu aspon MinDiscount; doba platnosti akce se u vyrobku nevede, casove
		/// omezeni proto vyrobky nevylucuje.
		/// </summary>
		public override bool IsValidFor(Product product)
		{
			if (product == null || double.IsNaN(product.ActionDiscountValue) || product.ActionDiscountValue <= 0)
				return false;
			return !MinDiscount.HasValue || product.ActionDiscountValue >= MinDiscount.Value;
		}

		protected override string GetValuesText()
		{
			return ToText(MinDiscount) + "|" + OnlyLimitedByTime + "|" + (MaxValidity.HasValue ? MaxValidity.Value.Ticks.ToString() : string.Empty);
		}

		protected override void WriteValues(XmlElement element)
		{
			element.SetAttribute("minDiscount", ToText(MinDiscount));
			element.SetAttribute("onlyLimited", XmlConvert.ToString(OnlyLimitedByTime));
			element.SetAttribute("maxValidity", MaxValidity.HasValue ? XmlConvert.ToString(MaxValidity.Value) : string.Empty);
		}

		protected override void ReadValues(XmlElement element)
		{
			MinDiscount = ToDouble(element.GetAttribute("minDiscount"));
			OnlyLimitedByTime = XmlConvert.ToBoolean(element.GetAttribute("onlyLimited"));
			string maxValidity = element.GetAttribute("maxValidity");
			MaxValidity = string.IsNullOrEmpty(maxValidity) ? (TimeSpan?)null : XmlConvert.ToTimeSpan(maxValidity);
		}
	}
}
