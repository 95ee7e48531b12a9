/*
 * Business object for one parcel row, with every column kept in a DeliveringParcelAttributes
 * instance that the base class reaches through the Attributes override. Scalar getters call
 * CheckAttributes with the column name before reading, and setters pass the field by reference to
 * SetAttrribute and store what it returns. Each foreign key has two faces: the int ID property and
 * a typed property (Order, Carrier, ParcelSet) that loads the related object through
 * GetPropertyValue and keeps it in a private cache field. Setting a typed property writes the
 * related object's ID into the same key field, or int.MinValue when null is assigned.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Zasilka objednavky podavana sluzbou (tabulka DeliveringParcel): dopravce, svoz, stav (zaporny = chyba),
	/// registrace u dopravce a cas vytvoreni a posledniho pozadavku.
	/// </summary>
	public class DeliveringParcel : BaseBusinessObject
	{
		/// <summary>
		/// Field initializers run before the base constructor, so this object already exists when
		/// BaseBusinessObject's constructors execute.
		/// </summary>
		private DeliveringParcelAttributes _Attributes = new DeliveringParcelAttributes();
		/// <summary>
		/// Cache for the loaded Order; each read passes it into GetPropertyValue and replaces it
		/// with the result.
		/// </summary>
		private Order _Order = null;
		private ParcelServiceCarrier _Carrier = null;
		private DeliveringParcelSet _ParcelSet = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates a new attribute object only when the field is null, so values already held are
		/// never thrown away.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new DeliveringParcelAttributes(); }

		public int IDDeliveringParcel
		{
			get { CheckAttributes("IDDeliveringParcel"); return _Attributes.IDDeliveringParcel; }
			set { _Attributes.IDDeliveringParcel = SetAttrribute(ref _Attributes.IDDeliveringParcel, value); }
		}

		public int IDOrder
		{
			get { CheckAttributes("IDOrder"); return _Attributes.IDOrder; }
			set { _Attributes.IDOrder = SetAttrribute(ref _Attributes.IDOrder, value); }
		}

		public Order Order
		{
			// Checks the IDOrder column, reads the key field directly, and stores the returned
			// object in _Order so the next read can reuse it.
			get { CheckAttributes("IDOrder"); return _Order = (Order)GetPropertyValue("Order", _Order, _Attributes.IDOrder); }
			// Assigning null writes int.MinValue into IDOrder, the same value a fresh record
			// starts with.
			set { _Order = (Order)SetProperty(_Order, value, ref _Attributes.IDOrder, value != null ? value.IDOrder : int.MinValue); }
		}

		public int IDCarrier
		{
			get { CheckAttributes("IDCarrier"); return _Attributes.IDCarrier; }
			set { _Attributes.IDCarrier = SetAttrribute(ref _Attributes.IDCarrier, value); }
		}

		public ParcelServiceCarrier Carrier
		{
			get { CheckAttributes("IDCarrier"); return _Carrier = (ParcelServiceCarrier)GetPropertyValue("Carrier", _Carrier, _Attributes.IDCarrier); }
			// Same pattern as Order: the carrier's IDCarrier becomes this parcel's key, or
			// int.MinValue for null.
			set { _Carrier = (ParcelServiceCarrier)SetProperty(_Carrier, value, ref _Attributes.IDCarrier, value != null ? value.IDCarrier : int.MinValue); }
		}

		public int IDDeliveringParcelSet
		{
			get { CheckAttributes("IDDeliveringParcelSet"); return _Attributes.IDDeliveringParcelSet; }
			set { _Attributes.IDDeliveringParcelSet = SetAttrribute(ref _Attributes.IDDeliveringParcelSet, value); }
		}

		public DeliveringParcelSet ParcelSet
		{
			get { CheckAttributes("IDDeliveringParcelSet"); return _ParcelSet = (DeliveringParcelSet)GetPropertyValue("ParcelSet", _ParcelSet, _Attributes.IDDeliveringParcelSet); }
			// Links the parcel to a pickup set; the set's IDDeliveringParcelSet is copied into
			// this row's key.
			set { _ParcelSet = (DeliveringParcelSet)SetProperty(_ParcelSet, value, ref _Attributes.IDDeliveringParcelSet, value != null ? value.IDDeliveringParcelSet : int.MinValue); }
		}

		public short Status
		{
			get { CheckAttributes("Status"); return _Attributes.Status; }
			set { _Attributes.Status = SetAttrribute(ref _Attributes.Status, value); }
		}

		public bool Registered
		{
			get { CheckAttributes("Registered"); return _Attributes.Registered; }
			set { _Attributes.Registered = SetAttrribute(ref _Attributes.Registered, value); }
		}

		public DateTime DateCreated
		{
			get { CheckAttributes("DateCreated"); return _Attributes.DateCreated; }
			set { _Attributes.DateCreated = SetAttrribute(ref _Attributes.DateCreated, value); }
		}

		public DateTime LastRequestOn
		{
			get { CheckAttributes("LastRequestOn"); return _Attributes.LastRequestOn; }
			set { _Attributes.LastRequestOn = SetAttrribute(ref _Attributes.LastRequestOn, value); }
		}

		/// <summary>
		/// Three ways in: load by primary key, build from ObjectData for a named property, or start
		/// an empty record; each only forwards to BaseBusinessObject.
		/// </summary>
		public DeliveringParcel(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public DeliveringParcel(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public DeliveringParcel(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
