/*
 * Raw values behind SubjectOptionalField: its own key, which doubles as the primary key, the
 * owning subject's key, and the name and value strings, which start empty rather than null.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class SubjectOptionalFieldAttributes : BaseAttributes
	{
		public int IDSubjectOptionalField = int.MinValue;
		public int IDSubject = int.MinValue;
		public string Name = string.Empty;
		public string Value = string.Empty;

		public override int GetPrimaryKey() { return IDSubjectOptionalField; }

		public override void SetPrimaryKey(int Value) { IDSubjectOptionalField = Value; }
	}
}
