/*
 * Business object for one pickup set, storing its columns in a DeliveringParcelSetAttributes
 * instance returned by the Attributes override. Getters call CheckAttributes with the column name
 * first, and setters route through SetAttrribute by reference. Carrier is loaded lazily from
 * IDCarrier through GetPropertyValue and cached in _Carrier, and assigning it writes the carrier's
 * ID back into IDCarrier. Status is kept as a short in the attributes but exposed as
 * EnumDeliveringParcelSetState.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Svoz zasilek jednoho dopravce (tabulka DeliveringParcelSet): stav objednani svozu (Status, zaporny = chyba
	/// volani sluzby), chyby, cas vytvoreni a posledniho pozadavku a uzavreni.
	/// </summary>
	public class DeliveringParcelSet : BaseBusinessObject
	{
		private DeliveringParcelSetAttributes _Attributes = new DeliveringParcelSetAttributes();
		/// <summary>
		/// Cache for the loaded carrier; replaced by whatever GetPropertyValue returns on each
		/// read.
		/// </summary>
		private ParcelServiceCarrier _Carrier = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Builds the attribute object only when the field is null, leaving existing values intact.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new DeliveringParcelSetAttributes(); }

		public int IDDeliveringParcelSet
		{
			get { CheckAttributes("IDDeliveringParcelSet"); return _Attributes.IDDeliveringParcelSet; }
			set { _Attributes.IDDeliveringParcelSet = SetAttrribute(ref _Attributes.IDDeliveringParcelSet, value); }
		}

		public int IDCarrier
		{
			get { CheckAttributes("IDCarrier"); return _Attributes.IDCarrier; }
			set { _Attributes.IDCarrier = SetAttrribute(ref _Attributes.IDCarrier, value); }
		}

		public ParcelServiceCarrier Carrier
		{
			get { CheckAttributes("IDCarrier"); return _Carrier = (ParcelServiceCarrier)GetPropertyValue("Carrier", _Carrier, _Attributes.IDCarrier); }
			// Null becomes int.MinValue in IDCarrier, matching the unset default.
			set { _Carrier = (ParcelServiceCarrier)SetProperty(_Carrier, value, ref _Attributes.IDCarrier, value != null ? value.IDCarrier : int.MinValue); }
		}

		public EnumDeliveringParcelSetState Status
		{
			// The short is cast straight to the enum; C# does not check the cast, so a stored
			// number with no matching member comes back as an undefined enum value.
			get { CheckAttributes("Status"); return (EnumDeliveringParcelSetState)_Attributes.Status; }
			// The enum is narrowed to short before SetAttrribute sees it, so the stored field type
			// stays short.
			set { _Attributes.Status = SetAttrribute(ref _Attributes.Status, (short)value); }
		}

		/// <summary>
		/// Starts as an empty string, not null, in the attributes.
		/// </summary>
		public string Errors
		{
			get { CheckAttributes("Errors"); return _Attributes.Errors; }
			set { _Attributes.Errors = SetAttrribute(ref _Attributes.Errors, value); }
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

		public bool IsClosed
		{
			get { CheckAttributes("IsClosed"); return _Attributes.IsClosed; }
			set { _Attributes.IsClosed = SetAttrribute(ref _Attributes.IsClosed, value); }
		}

		public DeliveringParcelSet(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public DeliveringParcelSet(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public DeliveringParcelSet(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
