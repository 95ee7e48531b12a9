using System;
using EnumRoundType = Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Uprava ceny prepoctene kurzem (jedno pasmo nastaveni meny): odecet hodnoty, zakladni zaokrouhleni
	/// (BaseRounding s druhem BaseRoundingType) a zaokrouhleni na vetsi celky (BigRounding, nejvyse o
	/// MaxBigRoundUp nahoru a MaxBigRoundDown dolu, od ceny MinPriceForBigRounding); podminka OrderCondition
	/// rika, kdy se uprava uplatni.
	/// </summary>
	public class BandPriceAdjustSetting
	{
		public BandPriceAdjustSetting()
		{
			OrderCondition = EnumPriceAdjustOrderCondition.Always;
			BaseRounding = 1;
			BaseRoundingType = EnumRoundType.hold;
			BigRounding = 10;
		}

		public double SubtractValue { get; set; }

		public EnumPriceAdjustOrderCondition OrderCondition { get; set; }

		public bool UseBaseRounding { get; set; }

		public double BaseRounding { get; set; }

		public EnumRoundType BaseRoundingType { get; set; }

		public bool UseBigRounding { get; set; }

		public double BigRounding { get; set; }

		public double MaxBigRoundUp { get; set; }

		public double MaxBigRoundDown { get; set; }

		/// <summary>
		/// Hodnota se odecita jen od ceny zaokrouhlene na vetsi celek.
		/// </summary>
		public bool SubtractOnlyWhenBigRound { get; set; }

		public double MinPriceForBigRounding { get; set; }

		/// <summary>
		/// Kopie pasma.
		/// </summary>
		public BandPriceAdjustSetting Clone()
		{
			return (BandPriceAdjustSetting)MemberwiseClone();
		}

		/// <summary>
		/// Nacte pasmo z hodnot podsekce s predponou prefix.
		/// </summary>
		internal void Load(GlobalSettSection section, string subSectionCode, string prefix)
		{
			SubtractValue = section.FindValue(subSectionCode, prefix + "SUBTRACTVALUE", SubtractValue);
			OrderCondition = section.FindValue(subSectionCode, prefix + "ORDERCONDITION", OrderCondition);
			UseBaseRounding = section.FindValue(subSectionCode, prefix + "USEBASEROUNDING", UseBaseRounding);
			BaseRounding = section.FindValue(subSectionCode, prefix + "BASEROUNDING", BaseRounding);
			BaseRoundingType = section.FindValue(subSectionCode, prefix + "BASEROUNDINGTYPE", BaseRoundingType);
			UseBigRounding = section.FindValue(subSectionCode, prefix + "USEBIGROUNDING", UseBigRounding);
			BigRounding = section.FindValue(subSectionCode, prefix + "BIGROUNDING", BigRounding);
			MaxBigRoundUp = section.FindValue(subSectionCode, prefix + "MAXBIGROUNDUP", MaxBigRoundUp);
			MaxBigRoundDown = section.FindValue(subSectionCode, prefix + "MAXBIGROUNDDOWN", MaxBigRoundDown);
			SubtractOnlyWhenBigRound = section.FindValue(subSectionCode, prefix + "SUBTRACTONLYWHENBIGROUND", SubtractOnlyWhenBigRound);
			MinPriceForBigRounding = section.FindValue(subSectionCode, prefix + "MINPRICEFORBIGROUNDING", MinPriceForBigRounding);
		}

		/// <summary>
		/// Zapise pasmo do hodnot podsekce s predponou prefix.
		/// </summary>
		internal void Save(GlobalSettSection section, string subSectionCode, string prefix)
		{
			section.SetValue(subSectionCode, prefix + "SUBTRACTVALUE", SubtractValue);
			section.SetValue(subSectionCode, prefix + "ORDERCONDITION", (int)OrderCondition);
			section.SetValue(subSectionCode, prefix + "USEBASEROUNDING", UseBaseRounding);
			section.SetValue(subSectionCode, prefix + "BASEROUNDING", BaseRounding);
			section.SetValue(subSectionCode, prefix + "BASEROUNDINGTYPE", (int)BaseRoundingType);
			section.SetValue(subSectionCode, prefix + "USEBIGROUNDING", UseBigRounding);
			section.SetValue(subSectionCode, prefix + "BIGROUNDING", BigRounding);
			section.SetValue(subSectionCode, prefix + "MAXBIGROUNDUP", MaxBigRoundUp);
			section.SetValue(subSectionCode, prefix + "MAXBIGROUNDDOWN", MaxBigRoundDown);
			section.SetValue(subSectionCode, prefix + "SUBTRACTONLYWHENBIGROUND", SubtractOnlyWhenBigRound);
			section.SetValue(subSectionCode, prefix + "MINPRICEFORBIGROUNDING", MinPriceForBigRounding);
		}
	}
}
