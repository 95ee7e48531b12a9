/*
 * Record for a subsection, linked to its parent section through IDGlobalSettSection and named by
 * SubSectionCode.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class GlobalSettSubSectionAttributes : BaseAttributes
	{
		public int IDGlobalSettSubSection = int.MinValue;
		public int IDGlobalSettSection = int.MinValue;
		public string SubSectionCode = string.Empty;

		public override int GetPrimaryKey() { return IDGlobalSettSubSection; }

		/// <summary>
		/// Both key accessors use IDGlobalSettSubSection, not the parent section key.
		/// </summary>
		public override void SetPrimaryKey(int Value) { IDGlobalSettSubSection = Value; }
	}
}
