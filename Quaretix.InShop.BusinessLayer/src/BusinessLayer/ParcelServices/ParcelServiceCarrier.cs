/*
 * Business object for a carrier offered through a parcel service, storing its columns in
 * ParcelServiceCarrierAttributes. Getters call CheckAttributes before reading and setters go
 * through SetAttrribute by reference. ParcelService is loaded lazily from IDParcelService and
 * cached, and assigning it copies the service's ID, or int.MinValue for null, into that key.
 * ToString gives a display label built from Name and Code.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Dopravce sluzby pro podavani zasilek (tabulka ParcelServiceCarrier) s kodem dopravce u sluzby.
	/// </summary>
	public class ParcelServiceCarrier : BaseBusinessObject
	{
		private ParcelServiceCarrierAttributes _Attributes = new ParcelServiceCarrierAttributes();
		/// <summary>
		/// Cache for the loaded ParcelService, refreshed from GetPropertyValue on every read.
		/// </summary>
		private ParcelService _ParcelService = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates attributes only when the field is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ParcelServiceCarrierAttributes(); }

		public int IDCarrier
		{
			get { CheckAttributes("IDCarrier"); return _Attributes.IDCarrier; }
			set { _Attributes.IDCarrier = SetAttrribute(ref _Attributes.IDCarrier, value); }
		}

		public int IDParcelService
		{
			get { CheckAttributes("IDParcelService"); return _Attributes.IDParcelService; }
			set { _Attributes.IDParcelService = SetAttrribute(ref _Attributes.IDParcelService, value); }
		}

		public ParcelService ParcelService
		{
			get { CheckAttributes("IDParcelService"); return _ParcelService = (ParcelService)GetPropertyValue("ParcelService", _ParcelService, _Attributes.IDParcelService); }
			set { _ParcelService = (ParcelService)SetProperty(_ParcelService, value, ref _Attributes.IDParcelService, value != null ? value.IDParcelService : int.MinValue); }
		}

		public string Code
		{
			get { CheckAttributes("Code"); return _Attributes.Code; }
			set { _Attributes.Code = SetAttrribute(ref _Attributes.Code, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public override string ToString()
		{
			// Falls back to Code when Name is null or empty; a fresh carrier has both empty, so it
			// returns an empty string, and with Name empty and Code "ABC" it returns "ABC".
			return string.IsNullOrEmpty(Name) ? Code : Name;
		}

		public ParcelServiceCarrier(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ParcelServiceCarrier(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ParcelServiceCarrier(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
