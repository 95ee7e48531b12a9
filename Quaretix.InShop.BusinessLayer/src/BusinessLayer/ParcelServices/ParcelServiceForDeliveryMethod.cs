/*
 * Business object linking a delivery method to a parcel service carrier, with columns in
 * ParcelServiceForDeliveryMethodAttributes. Getters call CheckAttributes with the column name and
 * setters use SetAttrribute by reference. DeliveryMethod and Carrier are typed views over
 * IDDeliveryMethod and IDCarrier: reads load through GetPropertyValue into a private cache, writes
 * copy the related object's ID or int.MinValue for null. IDParcelService is exposed here only as a
 * raw int.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Pouziti sluzby pro podavani zasilek pro zpusob dopravy (tabulka ParcelServiceForDeliveryMethod): dopravce a
	/// typ jeho sluzby.
	/// </summary>
	public class ParcelServiceForDeliveryMethod : BaseBusinessObject
	{
		/// <summary>
		/// Created by the field initializer, before the base constructor runs.
		/// </summary>
		private ParcelServiceForDeliveryMethodAttributes _Attributes = new ParcelServiceForDeliveryMethodAttributes();
		/// <summary>
		/// Cached related objects; each typed getter passes its cache into GetPropertyValue and
		/// stores the result back.
		/// </summary>
		private DeliveryMethod _DeliveryMethod = null;
		private ParcelServiceCarrier _Carrier = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates attributes only when the field is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ParcelServiceForDeliveryMethodAttributes(); }

		public int IDParcelServiceForDeliveryMethod
		{
			get { CheckAttributes("IDParcelServiceForDeliveryMethod"); return _Attributes.IDParcelServiceForDeliveryMethod; }
			set { _Attributes.IDParcelServiceForDeliveryMethod = SetAttrribute(ref _Attributes.IDParcelServiceForDeliveryMethod, value); }
		}

		public int IDParcelService
		{
			get { CheckAttributes("IDParcelService"); return _Attributes.IDParcelService; }
			set { _Attributes.IDParcelService = SetAttrribute(ref _Attributes.IDParcelService, value); }
		}

		public int IDDeliveryMethod
		{
			get { CheckAttributes("IDDeliveryMethod"); return _Attributes.IDDeliveryMethod; }
			set { _Attributes.IDDeliveryMethod = SetAttrribute(ref _Attributes.IDDeliveryMethod, value); }
		}

		public DeliveryMethod DeliveryMethod
		{
			get { CheckAttributes("IDDeliveryMethod"); return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, _Attributes.IDDeliveryMethod); }
			// Copies value.IDDeliveryMethod into the key, or int.MinValue when null is assigned.
			set { _DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, value != null ? value.IDDeliveryMethod : int.MinValue); }
		}

		public int IDCarrier
		{
			get { CheckAttributes("IDCarrier"); return _Attributes.IDCarrier; }
			set { _Attributes.IDCarrier = SetAttrribute(ref _Attributes.IDCarrier, value); }
		}

		public ParcelServiceCarrier Carrier
		{
			get { CheckAttributes("IDCarrier"); return _Carrier = (ParcelServiceCarrier)GetPropertyValue("Carrier", _Carrier, _Attributes.IDCarrier); }
			// Copies value.IDCarrier into the key, or int.MinValue when null is assigned.
			set { _Carrier = (ParcelServiceCarrier)SetProperty(_Carrier, value, ref _Attributes.IDCarrier, value != null ? value.IDCarrier : int.MinValue); }
		}

		/// <summary>
		/// Kod typu sluzby dopravce.
		/// </summary>
		public string ServiceType
		{
			// Starts as an empty string in the attributes.
			get { CheckAttributes("ServiceType"); return _Attributes.ServiceType; }
			set { _Attributes.ServiceType = SetAttrribute(ref _Attributes.ServiceType, value); }
		}

		public ParcelServiceForDeliveryMethod(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ParcelServiceForDeliveryMethod(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ParcelServiceForDeliveryMethod(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
