using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Podsekce globalniho nastaveni (tabulka GlobalSettSubSection) s hodnotami v tabulce GlobalSettValue
	/// (klic strKeyName, text strValue, pri NULL plati strDefaultValue, typ hodnoty strValueType). Hodnoty se
	/// ctou pri prvnim pristupu, SettGlobalValue je meni jen v pameti a do databaze se zapisou pri ulozeni
	/// podsekce (nebo jeji sekce).
	/// </summary>
	public class GlobalSettSubSection : BaseBusinessObject
	{
		private GlobalSettSubSectionAttributes _Attributes = new GlobalSettSubSectionAttributes();
		private GlobalSettSection _GlobalSettSection = null;
		private GlobalSettValueCollection _Values = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new GlobalSettSubSectionAttributes(); }

		public string SubSectionCode
		{
			get { CheckAttributes("SubSectionCode"); return _Attributes.SubSectionCode; }
			set { _Attributes.SubSectionCode = SetAttrribute(ref _Attributes.SubSectionCode, value); }
		}

		/// <summary>
		/// Sekce, do ktere podsekce patri.
		/// </summary>
		public GlobalSettSection GlobalSettSection
		{
			get { CheckAttributes("IDGlobalSettSection"); return _GlobalSettSection = (GlobalSettSection)GetPropertyValue("GlobalSettSection", _GlobalSettSection, _Attributes.IDGlobalSettSection); }
			set { _GlobalSettSection = (GlobalSettSection)SetProperty(_GlobalSettSection, value, ref _Attributes.IDGlobalSettSection, value != null ? value.IDGlobalSettSection : int.MinValue); }
		}

		/// <summary>
		/// Hodnoty podsekce.
		/// </summary>
		public GlobalSettValueCollection Values
		{
			get
			{
				if (_Values == null)
				{
					_Values = new GlobalSettValueCollection(_BusinessCore, "GlobalSettValues", this);
					if (IsNew)
						_Values.Clear();
				}
				return _Values;
			}
		}

		/// <summary>
		/// Hodnota klice podle jejiho typu, null kdyz klic neexistuje nebo nema hodnotu.
		/// </summary>
		public object GetSettValue(string KeyName)
		{
			return GetSettValue(KeyName, null);
		}

		/// <summary>
		/// Ulozena hodnota klice (i prazdna), chybejici klic null.
		/// </summary>
		public GlobalSettValue GetSettValueObject(string KeyName)
		{
			return Values.Find(KeyName);
		}

		public object GetSettValue(string KeyName, object DefaultValue)
		{
			GlobalSettValue value = Values.Find(KeyName);
			object result = value != null ? value.TypedValue : null;
			return result ?? DefaultValue;
		}

		/// <summary>
		/// Nastavi hodnotu klice (text v invariantni kulture, typ podle hodnoty); chybejici klic se
		/// zalozi jen s CreateIfNotExists.
		/// </summary>
		public void SettGlobalValue(string KeyName, object Value, bool CreateIfNotExists)
		{
			GlobalSettValue value = Values.Find(KeyName);
			if (value == null)
			{
				if (!CreateIfNotExists)
					return;
				value = new GlobalSettValue(_BusinessCore);
				value.KeyName = KeyName;
				Values.Add(value);
			}
			value.TypedValue = Value;
		}

		/// <summary>
		/// Nastavi hodnotu klice, chybejici klic zalozi.
		/// </summary>
		public void SettGlobalValue(string KeyName, object Value)
		{
			SettGlobalValue(KeyName, Value, true);
		}

		/// <summary>
		/// Nastavi hodnotu klice s danym typem hodnoty (jmeno typu .NET), chybejici klic zalozi.
		/// </summary>
		public void SettGlobalValue(string KeyName, object Value, string ValueType)
		{
			SettGlobalValue(KeyName, Value, true);
			Values.Find(KeyName).ValueType = ValueType;
		}

		/// <summary>
		/// Odebere klic z podsekce (smaze se pri ulozeni).
		/// </summary>
		public void ResetGlobalValue(string KeyName)
		{
			GlobalSettValue value = Values.Find(KeyName);
			if (value != null)
				Values.Remove(value);
		}

		/// <summary>
		/// Hodnotam bez nastaveni da jejich vychozi hodnotu.
		/// </summary>
		public void PrefillValues()
		{
			for (int i = 0; i < Values.Count; i++)
				if (string.IsNullOrEmpty(Values[i].Value) && !string.IsNullOrEmpty(Values[i].DefaultValue))
					Values[i].Value = Values[i].DefaultValue;
		}

		/// <summary>
		/// Po zapisu podsekce zapise zmenene hodnoty (smazana podsekce maze i sve hodnoty).
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			int key = PrimaryKey;
			bool deleted = IsSignedAsDeleted && !IsNew;
			base.SaveAttrs(CheckVersion);
			if (deleted)
			{
				_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, "DELETE FROM GlobalSettValue WHERE intIDGlobalSettSubSection = @intIDGlobalSettSubSection",
					new SqlParameter("@intIDGlobalSettSubSection", key));
				return;
			}
			if (_Values != null && !IsSignedAsDeleted)
			{
				for (int i = 0; i < _Values.Count; i++)
					_Values[i].IDGlobalSettSubSection = PrimaryKey;
				_Values.SaveCollection(CheckVersion);
			}
		}

		public GlobalSettSubSection(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public GlobalSettSubSection(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public GlobalSettSubSection(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
