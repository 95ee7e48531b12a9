/*
 * Record behind LanguageAttrs, keyed by IDLanguageAttrs. The object and language keys start at
 * int.MinValue, and Name starts as an empty string.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class LanguageAttrsAttributes : BaseAttributes
	{
		public int IDLanguageAttrs = int.MinValue;
		public int IDISObject = int.MinValue;
		public int IDLanguage = int.MinValue;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDLanguageAttrs; }

		public override void SetPrimaryKey(int Value) { IDLanguageAttrs = Value; }
	}
}
