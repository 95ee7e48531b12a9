using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Uprava cen prepoctenych kurzem pro jednu menu (sekce PRICEADJUSTSETTINGS, podsekce
	/// PRICEADJUSTFORCURRENCY.kod meny): zapnuti a pasma upravy (BandPriceAdjustSetting, hodnoty s
	/// predponou BANDn.).
	/// </summary>
	public class PriceAdjustSetting
	{
		public const string SUBSECTION_PREFIX = "PRICEADJUSTFORCURRENCY.";

		public PriceAdjustSetting()
		{
			Bands = new List<BandPriceAdjustSetting>();
		}

		public bool AdjustEnabled { get; set; }

		public List<BandPriceAdjustSetting> Bands { get; set; }

		/// <summary>
		/// Zajisti aspon jedno pasmo (s vychozimi hodnotami).
		/// </summary>
		public void EnsureBand()
		{
			if (Bands.Count == 0)
				Bands.Add(new BandPriceAdjustSetting());
		}

		/// <summary>
		/// Kopie nastaveni i s pasmy.
		/// </summary>
		public PriceAdjustSetting Clone()
		{
			PriceAdjustSetting copy = new PriceAdjustSetting();
			copy.AdjustEnabled = AdjustEnabled;
			copy.Bands = Bands.ConvertAll(item => item.Clone());
			return copy;
		}

		/// <summary>
		/// Nacte nastaveni meny currencyCode z jeji podsekce sekce section.
		/// </summary>
		public void Load(GlobalSettSection section, GlobalSettSubSection subSection, string currencyCode)
		{
			string code = subSection.SubSectionCode;
			AdjustEnabled = section.FindValue(code, "ADJUSTENABLED", false);
			int count = section.FindValue(code, "BANDCOUNT", 0);
			Bands.Clear();
			for (int i = 0; i < count; i++)
			{
				BandPriceAdjustSetting band = new BandPriceAdjustSetting();
				band.Load(section, code, "BAND" + i + ".");
				Bands.Add(band);
			}
		}

		/// <summary>
		/// Zapise nastaveni meny currencyCode do sekce section (ulozi se se sekci).
		/// </summary>
		public void Save(string currencyCode, GlobalSettSection section)
		{
			string code = SUBSECTION_PREFIX + currencyCode;
			section.SetValue(code, "ADJUSTENABLED", AdjustEnabled);
			section.SetValue(code, "BANDCOUNT", Bands.Count);
			for (int i = 0; i < Bands.Count; i++)
				Bands[i].Save(section, code, "BAND" + i + ".");
		}
	}
}
