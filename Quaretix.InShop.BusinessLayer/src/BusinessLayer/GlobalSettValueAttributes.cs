/*
 * Record for one setting value under a subsection, looked up by KeyName. Value, DefaultValue and
 * ValueType start as null, unlike KeyName, which starts as an empty string.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class GlobalSettValueAttributes : BaseAttributes
	{
		public int IDGlobalSettValue = int.MinValue;
		public int IDGlobalSettSubSection = int.MinValue;
		public string KeyName = string.Empty;
		public string Value = null;
		public string DefaultValue = null;
		public string ValueType = null;

		public override int GetPrimaryKey() { return IDGlobalSettValue; }

		public override void SetPrimaryKey(int Value) { IDGlobalSettValue = Value; }
	}
}
