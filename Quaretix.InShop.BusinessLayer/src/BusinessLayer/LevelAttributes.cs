/*
 * Record of a level. It holds a parent link, a Type defaulting to Level.TYPE_LEVEL, Ordering,
 * hidden and sale-forbidden flags, image names paired with their string ids, PropertyKinds text
 * and five ExternalCategoryFor strings.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class LevelAttributes : ISObjectBaseAttributes
	{
		public int IDLevel = int.MinValue;
		public int IDParentLevel = int.MinValue;
		public short Type = Level.TYPE_LEVEL;
		/// <summary>
		/// Ordering starts at int.MinValue, like the keys, not at 0.
		/// </summary>
		public int Ordering = int.MinValue;
		public bool Hidden = false;
		public bool SaleForbidden = false;
		public string Thumbnail = string.Empty;
		public string IDThumbnail = string.Empty;
		public string Picture = string.Empty;
		public string IDPicture = string.Empty;
		public string PropertyKinds = string.Empty;
		public string ExternalCategoryForGoogleCZ = string.Empty;
		public string ExternalCategoryForGoogleSK = string.Empty;
		public string ExternalCategoryForHeurekaCZ = string.Empty;
		public string ExternalCategoryForHeurekaSK = string.Empty;
		public string ExternalCategoryForZboziCZ = string.Empty;

		public override int GetPrimaryKey() { return IDLevel; }

		public override void SetPrimaryKey(int Value) { IDLevel = Value; }
	}
}
