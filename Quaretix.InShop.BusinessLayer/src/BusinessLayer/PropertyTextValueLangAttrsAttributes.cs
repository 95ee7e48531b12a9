/*
 * Serializable column storage for a language text row, keyed by IDRow. int.MinValue marks unset
 * IDs, and Value starts as an empty string.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class PropertyTextValueLangAttrsAttributes : BaseAttributes
	{
		public int IDRow = int.MinValue;
		public int IDPropertyTextValue = int.MinValue;
		public int IDLanguage = int.MinValue;
		public string Value = string.Empty;

		public override int GetPrimaryKey() { return IDRow; }

		public override void SetPrimaryKey(int Value) { IDRow = Value; }
	}
}
