/*
 * Business object for an external service identified by a text code and a display name. Besides
 * the usual constructors, it can be created from a code alone. That constructor queries
 * COMM_Service for a matching row and either loads it or leaves a new object carrying that code.
 * The properties delegate to CommServiceAttributes fields like the other business objects.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.Communication
{
	/// <summary>
	/// Sluzba, se kterou obchod komunikuje pres jeji API (tabulka COMM_Service): kod (napr. BALIKOBOT) a nazev; jeji pozadavky vede CommRequest.
	/// </summary>
	public class CommService : BaseBusinessObject
	{
		private CommServiceAttributes _Attributes = new CommServiceAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new CommServiceAttributes(); }

		public int IDCommService
		{
			get { CheckAttributes("IDCommService"); return _Attributes.IDCommService; }
			set { _Attributes.IDCommService = SetAttrribute(ref _Attributes.IDCommService, value); }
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

		/// <summary>
		/// Nacte sluzbu podle kodu; neulozena sluzba je nova s timto kodem.
		/// </summary>
		public CommService(BusinessCore inBusinessCore, string Code)
			: base(inBusinessCore)
		{
			// The code is passed as a SQL parameter, not concatenated into the query text. If
			// several rows share the code, ExecuteScalar returns only the first column of the
			// first row.
			object id = inBusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text, "SELECT intIDCommService FROM COMM_Service WHERE strCode = @strCode",
				new System.Data.SqlClient.SqlParameter("@strCode", Code));
			// ExecuteScalar yields null when no row matches and DBNull when the id column is null.
			// Both cases fall through to creating a new, unsaved service.
			if (id != null && !(id is DBNull))
				Load(Convert.ToInt32(id));
			else
				this.Code = Code;
		}

		public CommService(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public CommService(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public CommService(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
