using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vlastni pole objektu (tabulka ISObjectOwnField): hodnoty podle jmena pole, jazykove zavisle pod jazykem,
	/// ostatni pod jazykem 0. Nacitaji se s prvnim pristupem, ukladaji s objektem (ISObjectBase.SaveAttrs), az je
	/// znam klic jeho ISObjectu; prazdna hodnota se neuklada.
	/// </summary>
	public class ISObjectOwnFields
	{
		private BusinessCore _BusinessCore;
		private int _IDISObject;
		private Dictionary<string, string> _Values = null;
		private bool _Changed = false;

		public ISObjectOwnFields(BusinessCore inBusinessCore, int IDISObject)
		{
			_BusinessCore = inBusinessCore;
			_IDISObject = IDISObject;
		}

		private static string Key(string Field, int IDLanguage)
		{
			return IDLanguage + "|" + Field;
		}

		private Dictionary<string, string> Values
		{
			get
			{
				if (_Values == null)
				{
					_Values = new Dictionary<string, string>();
					if (_IDISObject > 0)
					{
						DataSet data = _BusinessCore.DBEngineMod.ExecuteDataset(CommandType.Text,
							"SELECT [intIDLanguage], [strField], [strValue] FROM [ISObjectOwnField] WHERE [intIDISObject] = @IDISObject",
							new SqlParameter("@IDISObject", _IDISObject));
						foreach (DataRow row in data.Tables[0].Rows)
							_Values[Key((string)row[1], System.Convert.ToInt32(row[0]))] = row[2] as string;
					}
				}
				return _Values;
			}
		}

		/// <summary>
		/// Hodnota pole v jazyce (jazykove nezavisle pole: IDLanguage 0); nezadana null.
		/// </summary>
		public string this[string Field, int IDLanguage]
		{
			get
			{
				string value;
				return Values.TryGetValue(Key(Field, IDLanguage), out value) ? value : null;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = null;
				if (this[Field, IDLanguage] == value)
					return;
				Values[Key(Field, IDLanguage)] = value;
				_Changed = true;
			}
		}

		/// <summary>
		/// Zapise zmenene hodnoty objektu s danym ISObjectem (vsechny hodnoty objektu se prepisi).
		/// </summary>
		internal void Save(int IDISObject)
		{
			if (!_Changed)
			{
				_IDISObject = IDISObject;
				return;
			}
			Dictionary<string, string> values = Values;
			Delete(_BusinessCore, IDISObject);
			foreach (KeyValuePair<string, string> item in values)
			{
				if (item.Value == null)
					continue;
				int separator = item.Key.IndexOf('|');
				_BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text,
					"INSERT INTO [ISObjectOwnField] ([intIDISObject], [intIDLanguage], [strField], [strValue]) VALUES (@IDISObject, @IDLanguage, @Field, @Value)",
					new SqlParameter("@IDISObject", IDISObject), new SqlParameter("@IDLanguage", int.Parse(item.Key.Substring(0, separator))),
					new SqlParameter("@Field", item.Key.Substring(separator + 1)), new SqlParameter("@Value", item.Value));
			}
			_IDISObject = IDISObject;
			_Changed = false;
		}

		/// <summary>
		/// Smaze vlastni pole objektu (smazany objekt).
		/// </summary>
		internal static void Delete(BusinessCore core, int IDISObject)
		{
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "DELETE FROM [ISObjectOwnField] WHERE [intIDISObject] = @IDISObject",
				new SqlParameter("@IDISObject", IDISObject));
		}
	}
}
