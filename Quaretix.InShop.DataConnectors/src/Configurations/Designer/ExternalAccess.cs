/*
 * Describes lookup data read from an outside source. It has an abstract access class that returns
 * rows of ID and code, the row type with its conversion to and from JSONObject, and a list type
 * that collects validation messages.
 */
using System.Collections.Generic;
using Quaretix.InShop.Utils.JSON;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.Configurations.Designer
{
	/// <summary>
	/// Subclasses supply the rows; each method returns a list of ID and code pairs for one kind of
	/// lookup data.
	/// </summary>
	public abstract class ExternalDataSourceAccess
	{
		public abstract List<DatabaseRow> GetPrices();

		public abstract List<DatabaseRow> GetCountries();

		public abstract List<DatabaseRow> GetCurrencies();

		public abstract List<DatabaseRow> GetPaymentTypes();

		public abstract List<DatabaseRow> GetVatRates();
	}

	public class DatabaseRow
	{
		private string _id;
		private string _code;


		public DatabaseRow() { }

		public DatabaseRow(string id, string code)
		{
			ID = id;
			Code = code;
		}

		/// <summary>
		/// With only an id, the same text serves as both ID and Code.
		/// </summary>
		public DatabaseRow(string id)
		{
			ID = id;
			Code = id;
		}


		[System.Xml.Serialization.XmlAttribute]
		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}

		[System.Xml.Serialization.XmlAttribute]
		public string Code
		{
			get { return _code; }
			set { _code = value; }
		}

		/// <summary>
		/// Returns null for a row created without a code.
		/// </summary>
		public override string ToString()
		{
			return Code;
		}

		/// <summary>
		/// Převede objeckt do formy JSON objektu
		/// </summary>
		/// <returns></returns>
		public JSONObject ToJsonObject()
		{
			JSONItemsList lst = new JSONItemsList();
			lst.Add("ID", ID);
			lst.Add("Code", Code);

			return new JSONObject(lst);
		}

		/// <summary>
		/// Konvertuje pole objektů JSON na seznam databázových položek DatabaseRow.
		/// </summary>
		/// <param name="pObjs">Pole objektů formátu JSONObject</param>
		/// <returns>Seznam databázových položek DatabaseRow</returns>
		public static List<DatabaseRow> JSONObjectsToDatabaseRowList(JSONObject[] pObjs)
		{
			List<DatabaseRow> pInShopsList = new List<DatabaseRow>();

			// A null array gives an empty list rather than null.
			if (pObjs != null)
			{
				foreach (JSONObject obj in pObjs)
				{
					DatabaseRow objDatabaseRow = JSONObjectToDatabaseRow(obj);
					if (objDatabaseRow != null)
					{
						pInShopsList.Add(objDatabaseRow);
					}
				}
			}
			return pInShopsList;
		}

		/// <summary>
		/// Konvertuje objekt JSON na databázovou položku DatabaseRow.
		/// </summary>
		/// <param name="pObj">Objekt formátu JSONObject</param>
		/// <returns>Databázová položka DatabaseRow</returns>
		public static DatabaseRow JSONObjectToDatabaseRow(JSONObject pObj)
		{
			// An object without values gives a row whose ID and Code are null. Otherwise both are
			// read from the "ID" and "Code" entries, the same keys ToJsonObject writes.
			DatabaseRow objDatabaseRow = new DatabaseRow();
			if (pObj.HasValues)
			{
                objDatabaseRow = new DatabaseRow(pObj["ID"].ToString(), pObj["Code"].ToString());
			}
			return objDatabaseRow;
		}
	}

	/// <summary>
	/// Collects validation messages. The result counts as valid only while it is empty, and
	/// ToString puts each message on its own line, each ending with a line break.
	/// </summary>
	public class ValidResult : List<string>
	{
		public bool IsValid
		{
			get { return this.Count == 0; }
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (string s in this)
			{
				sb.AppendLine(s);
			}
			return sb.ToString();
		}
	}
}
