using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Sluzba pro podavani zasilek (tabulka ParcelService, napr. BALIKOBOT): aktivita, atributy obchodnika
	/// (ParcelServiceAttr: prihlasovaci jmeno, API klic a vychozi hodnoty zasilek), dopravci sluzby (AllCarriers)
	/// a zpusoby dopravy, pro ktere se sluzba pouziva (AllowedForDeliveryMethods).
	/// </summary>
	public class ParcelService : BaseBusinessObject
	{
		private ParcelServiceAttributes _Attributes = new ParcelServiceAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ParcelServiceAttributes(); }

		public int IDParcelService
		{
			get { CheckAttributes("IDParcelService"); return _Attributes.IDParcelService; }
			set { _Attributes.IDParcelService = SetAttrribute(ref _Attributes.IDParcelService, value); }
		}

		public string Code
		{
			get { CheckAttributes("Code"); return _Attributes.Code; }
			set { _Attributes.Code = SetAttrribute(ref _Attributes.Code, value); }
		}

		/// <summary>
		/// Sluzba se pouziva.
		/// </summary>
		public bool Active
		{
			get { CheckAttributes("Active"); return _Attributes.Active; }
			set { _Attributes.Active = SetAttrribute(ref _Attributes.Active, value); }
		}

		private const string ATTRS_READ = "SELECT strName, strValue FROM ParcelServiceAttr WHERE intIDParcelService = @intIDParcelService";

		private Dictionary<string, string> _Attrs = null;
		private HashSet<string> _ChangedAttrs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private ParcelServiceCarrierCollection _AllCarriers = null;
		private ParcelServiceForDeliveryMethodCollection _AllowedForDeliveryMethods = null;

		/// <summary>
		/// Nacte sluzbu podle kodu; neulozena sluzba je nova (neaktivni) s timto kodem.
		/// </summary>
		public ParcelService(BusinessCore inBusinessCore, string Code)
			: base(inBusinessCore)
		{
			object id = inBusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT intIDParcelService FROM ParcelService WHERE strCode = @strCode",
				new SqlParameter("@strCode", Code));
			if (id != null && !(id is DBNull))
				Load(Convert.ToInt32(id));
			else
				this.Code = Code;
		}

		/// <summary>
		/// Znovu nacte sluzbu, jeji atributy, dopravce a zpusoby dopravy (neulozene zmeny se zahodi).
		/// </summary>
		public void Refresh()
		{
			if (!IsNew)
				Load(PrimaryKey);
			_Attrs = null;
			_ChangedAttrs.Clear();
			_AllCarriers = null;
			_AllowedForDeliveryMethods = null;
		}

		private Dictionary<string, string> Attrs
		{
			get
			{
				if (_Attrs == null)
				{
					_Attrs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					if (!IsNew)
						using (SqlDataReader reader = _BusinessCore.DBEngineMod.ExecuteReader(CommandType.Text, ATTRS_READ, new SqlParameter("@intIDParcelService", PrimaryKey)))
							while (reader.Read())
								_Attrs[reader.GetString(0)] = reader.IsDBNull(1) ? null : reader.GetString(1);
				}
				return _Attrs;
			}
		}

		/// <summary>
		/// Text atributu, jinak prazdny retezec.
		/// </summary>
		public string GetAttr(string Name)
		{
			return GetAttr(Name, string.Empty);
		}

		public string GetAttr(string Name, string DefaultValue)
		{
			string value;
			return Attrs.TryGetValue(Name, out value) && value != null ? value : DefaultValue;
		}

		public bool GetBoolAttr(string Name, bool DefaultValue)
		{
			bool value;
			return bool.TryParse(GetAttr(Name, null), out value) ? value : DefaultValue;
		}

		public decimal GetDecimalAttr(string Name, decimal DefaultValue)
		{
			decimal value;
			return decimal.TryParse(GetAttr(Name, null), NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : DefaultValue;
		}

		/// <summary>
		/// Nastavi atribut obchodnika (text v invariantni kulture, null atribut smaze); zapise se pri
		/// ulozeni sluzby.
		/// </summary>
		public void SetMerchantAttr(string Name, object Value)
		{
			Attrs[Name] = Value != null ? Convert.ToString(Value, CultureInfo.InvariantCulture) : null;
			_ChangedAttrs.Add(Name);
		}

		/// <summary>
		/// Prihlasovaci jmeno ke sluzbe (atribut username).
		/// </summary>
		public string Username
		{
			get { return GetAttr("username"); }
		}

		/// <summary>
		/// API klic sluzby (atribut api_key).
		/// </summary>
		public string ApiKey
		{
			get { return GetAttr("api_key"); }
		}

		public ParcelServiceCarrierCollection AllCarriers
		{
			get
			{
				if (_AllCarriers == null)
					_AllCarriers = new ParcelServiceCarrierCollection(_BusinessCore, "ParcelServiceCarriers", this);
				return _AllCarriers;
			}
		}

		public ParcelServiceForDeliveryMethodCollection AllowedForDeliveryMethods
		{
			get
			{
				if (_AllowedForDeliveryMethods == null)
					_AllowedForDeliveryMethods = new ParcelServiceForDeliveryMethodCollection(_BusinessCore, "ParcelServiceDeliveryMethods", this);
				return _AllowedForDeliveryMethods;
			}
		}

		/// <summary>
		/// Pouziti sluzby pro zpusob dopravy; neexistuje-li, prida nove (ulozi se se sluzbou).
		/// </summary>
		public ParcelServiceForDeliveryMethod AddDeliveryMethod(DeliveryMethod Method)
		{
			ParcelServiceForDeliveryMethod bind = AllowedForDeliveryMethods.FindByDeliveryMethod(Method);
			if (bind == null)
			{
				bind = new ParcelServiceForDeliveryMethod(_BusinessCore);
				bind.DeliveryMethod = Method;
				AllowedForDeliveryMethods.Add(bind);
			}
			return bind;
		}

		/// <summary>
		/// Vychozi dopravce pro zpusob dopravy: dopravce sluzby, jehoz kod je textovy identifikator zpusobu
		/// dopravy, jinak null.
		/// </summary>
		public ParcelServiceCarrier getDefaultCarrierForDelivery(DeliveryMethod Method)
		{
			return string.IsNullOrEmpty(Method.TextID) ? null : AllCarriers.FindByCode(Method.TextID);
		}

		/// <summary>
		/// Vychozi typ sluzby dopravce (atribut obchodnika DefaultServiceType_kod dopravce), jinak prazdny.
		/// </summary>
		public string getDefaultServiceTypeForDelivery(DeliveryMethod Method, string CarrierCode)
		{
			return GetAttr("DefaultServiceType_" + CarrierCode);
		}

		/// <summary>
		/// Po zapisu sluzby zapise zmenene atributy a pouziti pro zpusoby dopravy.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs(CheckVersion);
			if (IsSignedAsDeleted)
				return;
			foreach (string name in _ChangedAttrs)
			{
				SqlParameter[] parameters = new SqlParameter[] {
					new SqlParameter("@intIDParcelService", PrimaryKey),
					new SqlParameter("@strName", name),
					new SqlParameter("@strValue", SqlDbType.NVarChar) { Value = (object)Attrs[name] ?? DBNull.Value } };
				if (_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, "UPDATE ParcelServiceAttr SET strValue = @strValue WHERE intIDParcelService = @intIDParcelService AND strName = @strName", parameters) == 0)
					_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, "INSERT INTO ParcelServiceAttr (intIDParcelService, strName, strValue) VALUES (@intIDParcelService, @strName, @strValue)",
						new SqlParameter("@intIDParcelService", PrimaryKey), new SqlParameter("@strName", name),
						new SqlParameter("@strValue", SqlDbType.NVarChar) { Value = (object)Attrs[name] ?? DBNull.Value });
			}
			_ChangedAttrs.Clear();
			if (_AllowedForDeliveryMethods != null)
			{
				for (int i = 0; i < _AllowedForDeliveryMethods.Count; i++)
					_AllowedForDeliveryMethods[i].IDParcelService = PrimaryKey;
				_AllowedForDeliveryMethods.SaveCollection(CheckVersion);
			}
		}

		public ParcelService(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ParcelService(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ParcelService(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
