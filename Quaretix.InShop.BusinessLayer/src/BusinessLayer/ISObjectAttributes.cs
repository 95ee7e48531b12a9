/*
 * Besides what the summary lists, the record carries draft, auto-created and user-modified flags,
 * the IDRefObject and IDNest keys, and creation, change and server-update times.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Spolecny zaznam ISObject: typ objektu, textovy a externi identifikator, UniqueID a priznak
	/// vestaveneho objektu.
	/// </summary>
	[Serializable]
	public class ISObjectAttributes : BaseAttributes
	{
		/// <summary>
		/// Every key field starts at int.MinValue and every timestamp at
		/// DBEngine.DATETIME_NULL_VALUE, so a fresh record holds neither real keys nor real dates.
		/// </summary>
		public int IDISObject = int.MinValue;
		public int IDISObjectType = int.MinValue;
		public string TextID = string.Empty;
		public string ExternalID = string.Empty;
		public string UniqueID = string.Empty;
		public bool IsDraft = false;
		public bool IsAutocreated = false;
		public bool HasUserModifications = false;
		public int IDRefObject = int.MinValue;
		public DateTime CreatedOn = DBEngine.DATETIME_NULL_VALUE;
		public DateTime ChangedOn = DBEngine.DATETIME_NULL_VALUE;
		public DateTime ServerUpdating = DBEngine.DATETIME_NULL_VALUE;
		public bool BuiltIn = false;
		public int IDNest = int.MinValue;

		public override int GetPrimaryKey() { return IDISObject; }

		public override void SetPrimaryKey(int Value) { IDISObject = Value; }
	}
}
