/*
 * Business object for the VAT percentage that a VATRate takes in one country. Both Country and
 * VATRate are navigation properties resolved lazily from their id fields and cached in private
 * fields. Setting either one also rewrites the matching id, with int.MinValue for null. Value is
 * the stored percentage as a double, starting at 0.0.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Sazba DPH zeme (tabulka CountryVATRate): hodnota sazby VATRate v dane zemi v procentech.
	/// </summary>
	public class CountryVATRate : BaseBusinessObject
	{
		private CountryVATRateAttributes _Attributes = new CountryVATRateAttributes();
		private Country _Country = null;
		private VATRate _VATRate = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new CountryVATRateAttributes(); }

		public int IDCountryVATRate
		{
			get { CheckAttributes("IDCountryVATRate"); return _Attributes.IDCountryVATRate; }
			set { _Attributes.IDCountryVATRate = SetAttrribute(ref _Attributes.IDCountryVATRate, value); }
		}

		public int IDCountry
		{
			get { CheckAttributes("IDCountry"); return _Attributes.IDCountry; }
			set { _Attributes.IDCountry = SetAttrribute(ref _Attributes.IDCountry, value); }
		}

		/// <summary>
		/// Setting Country also changes IDCountry. The cached object and the plain key are written
		/// together by SetProperty.
		/// </summary>
		public Country Country
		{
			get { CheckAttributes("IDCountry"); return _Country = (Country)GetPropertyValue("Country", _Country, _Attributes.IDCountry); }
			set { _Country = (Country)SetProperty(_Country, value, ref _Attributes.IDCountry, value != null ? value.IDCountry : int.MinValue); }
		}

		public int IDVATRate
		{
			get { CheckAttributes("IDVATRate"); return _Attributes.IDVATRate; }
			set { _Attributes.IDVATRate = SetAttrribute(ref _Attributes.IDVATRate, value); }
		}

		/// <summary>
		/// Resolved from IDVATRate; the setter takes the key from the assigned rate's IDVATRate.
		/// </summary>
		public VATRate VATRate
		{
			get { CheckAttributes("IDVATRate"); return _VATRate = (VATRate)GetPropertyValue("VATRate", _VATRate, _Attributes.IDVATRate); }
			set { _VATRate = (VATRate)SetProperty(_VATRate, value, ref _Attributes.IDVATRate, value != null ? value.IDVATRate : int.MinValue); }
		}

		/// <summary>
		/// Percentage as a double. A new row holds 0.0, not an unset marker, so an unset rate
		/// cannot be told apart from a zero rate.
		/// </summary>
		public double Value
		{
			get { CheckAttributes("Value"); return _Attributes.Value; }
			set { _Attributes.Value = SetAttrribute(ref _Attributes.Value, value); }
		}

		public CountryVATRate(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public CountryVATRate(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public CountryVATRate(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
