/*
 * Holds the stored field values of a per-language row tied to a level and a language, keyed by
 * IDRow through GetPrimaryKey and SetPrimaryKey. Integer fields start at int.MinValue and strings
 * start empty, the same unset defaults the other attribute classes use.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class LevelLangAttrsAttributes : BaseAttributes
	{
		public int IDRow = int.MinValue;
		public int IDLevel = int.MinValue;
		public int IDLanguage = int.MinValue;
		public string Name = string.Empty;
		public string Description = string.Empty;
		public string EnhancedDescription = string.Empty;
		public string Keywords = string.Empty;
		public string Title = string.Empty;
		public string PageDescription = string.Empty;
		public string FriendlyName = string.Empty;
		public string AutoFriendlyName = string.Empty;
		public string OldUrl = string.Empty;
		public string Banner = string.Empty;
		public string IDBanner = string.Empty;

		public override int GetPrimaryKey() { return IDRow; }

		public override void SetPrimaryKey(int Value) { IDRow = Value; }
	}
}
