using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Podsekce globalniho nastaveni (tabulka GlobalSettSubSection) s hodnotami v tabulce
	/// GlobalSettValue (klic strKeyName, text strValue, pri NULL plati strDefaultValue). Hodnoty se
	/// ctou pri prvnim pristupu, SettGlobalValue je meni jen v pameti a do databaze se zapisou pri
	/// ulozeni podsekce.
	/// </summary>
	public class GlobalSettSubSection : BaseBusinessObject
	{
		private const string VALUES_READ = "SELECT strKeyName, strValue, strDefaultValue FROM GlobalSettValue WHERE intIDGlobalSettSubSection = @intIDGlobalSettSubSection";
		private const string VALUE_UPDATE = "UPDATE GlobalSettValue SET strValue = @strValue WHERE intIDGlobalSettSubSection = @intIDGlobalSettSubSection AND strKeyName = @strKeyName";
		private const string VALUE_INSERT = "INSERT INTO GlobalSettValue (intIDGlobalSettSubSection, strKeyName, strValue) VALUES (@intIDGlobalSettSubSection, @strKeyName, @strValue)";

		private GlobalSettSubSectionAttributes _Attributes = new GlobalSettSubSectionAttributes();
		private Dictionary<string, string> _Values = null;
		private HashSet<string> _ChangedKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new GlobalSettSubSectionAttributes(); }

		public string SubSectionCode
		{
			get { CheckAttributes("SubSectionCode"); return _Attributes.SubSectionCode; }
			set { _Attributes.SubSectionCode = SetAttrribute(ref _Attributes.SubSectionCode, value); }
		}

		private Dictionary<string, string> Values
		{
			get
			{
				if (_Values == null)
				{
					_Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					if (!IsNew)
						using (SqlDataReader reader = _BusinessCore.DBEngineMod.ExecuteReader(CommandType.Text, VALUES_READ, new SqlParameter("@intIDGlobalSettSubSection", PrimaryKey)))
							while (reader.Read())
								_Values[reader.GetString(0)] = !reader.IsDBNull(1) ? reader.GetString(1) : (!reader.IsDBNull(2) ? reader.GetString(2) : null);
				}
				return _Values;
			}
		}

		/// <summary>
		/// Text hodnoty klice, null kdyz klic neexistuje nebo nema hodnotu.
		/// </summary>
		public object GetSettValue(string KeyName)
		{
			return GetSettValue(KeyName, null);
		}

		public object GetSettValue(string KeyName, object DefaultValue)
		{
			string value;
			return Values.TryGetValue(KeyName, out value) && value != null ? value : DefaultValue;
		}

		/// <summary>
		/// Nastavi hodnotu klice (text v invariantni kulture); chybejici klic se zalozi jen s
		/// CreateIfNotExists.
		/// </summary>
		public void SettGlobalValue(string KeyName, object Value, bool CreateIfNotExists)
		{
			if (!Values.ContainsKey(KeyName) && !CreateIfNotExists)
				return;
			Values[KeyName] = Value != null ? Convert.ToString(Value, CultureInfo.InvariantCulture) : null;
			_ChangedKeys.Add(KeyName);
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
			foreach (string keyName in _ChangedKeys)
			{
				string value = Values[keyName];
				if (_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, VALUE_UPDATE, ValueParameters(keyName, value)) == 0)
					_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, VALUE_INSERT, ValueParameters(keyName, value));
			}
			_ChangedKeys.Clear();
		}

		private SqlParameter[] ValueParameters(string KeyName, string Value)
		{
			return new SqlParameter[] {
				new SqlParameter("@intIDGlobalSettSubSection", PrimaryKey),
				new SqlParameter("@strKeyName", KeyName),
				new SqlParameter("@strValue", SqlDbType.NVarChar) { Value = Value != null ? (object)Value : DBNull.Value } };
		}

		public GlobalSettSubSection(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public GlobalSettSubSection(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public GlobalSettSubSection(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
