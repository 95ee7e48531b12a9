using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Objekt podle externiho ID sveho ISObjectu v hnizde; objekt, ktery se nacita sam (napr. aukce
	/// podle poskytovatele).
	/// </summary>
	public abstract partial class ISObjectBase
	{
		/// <summary>
		/// Objekt, ktery si business vrstvu a atributy nastavi a nacte sam.
		/// </summary>
		protected ISObjectBase()
		{
		}

		/// <summary>
		/// Nacte objekt, jehoz ISObject ma externi ID inExternalID v hnizde NestID (objekt bez hnizda
		/// patri do kazdeho hnizda). Neexistuje-li, vyvola s InvokeErrorOnMissing EdbItmNotExists, jinak
		/// vznikne novy objekt typu ISObjectType s timto externim ID a hnizdem.
		/// </summary>
		public ISObjectBase(int ISObjectType, BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
			: this(ISObjectType, inBusinessCore)
		{
			BusinessObjectConfig config = ObjectConfig;
			MappedColumn isObject = config.MappedColumns.Find(c => string.Equals(c.Property, "IDISObject", StringComparison.OrdinalIgnoreCase));
			object id = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT t.[" + config.GetIdentityName() + "] FROM [" + config.SqlTable + "] t JOIN ISObject o ON o.intIDISObject = t.[" + isObject.Name + "] WHERE o.strExternalID = @strExternalID AND (o.intIDNest = @intIDNest OR o.intIDNest IS NULL)",
				new SqlParameter("@strExternalID", inExternalID), new SqlParameter("@intIDNest", NestID));
			if (id != null && !(id is DBNull))
				Load(Convert.ToInt32(id));
			else if (InvokeErrorOnMissing)
				throw new EdbItmNotExists(string.Format("{0} with external ID {1} does not exist", config.Name, inExternalID));
			else
			{
				ISObject.ExternalID = inExternalID;
				ISObject.IDNest = NestID;
			}
		}
	}
}
