/*
 * Raw values of a URL reference: keys start at int.MinValue, the short type codes at 0, the flags
 * at false and every string empty, with IDURLReference as the primary key. Ordering also starts at
 * int.MinValue rather than 0.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class URLReferenceAttributes : BaseAttributes
	{
		public int IDURLReference = int.MinValue;
		public int IDISobject = int.MinValue;
		public short ReferenceType = 0;
		public bool Protected = false;
		public bool LangInDependent = false;
		public string URLAddress = string.Empty;
		public string Description = string.Empty;
		public short WindowType = 0;
		public int Ordering = int.MinValue;
		public string Guid = string.Empty;
		public string Icon = string.Empty;
		public string IconGuid = string.Empty;
		public string FileList = string.Empty;

		public override int GetPrimaryKey() { return IDURLReference; }

		public override void SetPrimaryKey(int Value) { IDURLReference = Value; }
	}
}
