/*
 * Raw values behind URLReferenceLangAttrs, keyed by IDRow, with the reference and language keys
 * stored as plain fields beside the three strings.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class URLReferenceLangAttrsAttributes : BaseAttributes
	{
		public int IDRow = int.MinValue;
		public int IDURLReference = int.MinValue;
		public int IDLanguage = int.MinValue;
		public string FileList = string.Empty;
		public string URLAddress = string.Empty;
		public string Description = string.Empty;

		public override int GetPrimaryKey() { return IDRow; }

		public override void SetPrimaryKey(int Value) { IDRow = Value; }
	}
}
