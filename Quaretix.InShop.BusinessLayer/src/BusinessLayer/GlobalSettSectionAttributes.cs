/*
 * Record for one global settings section, identified by SectionCode. Changes are tracked through
 * ChangedOn, ChangedAndNotSend and an integer Version that starts at int.MinValue.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class GlobalSettSectionAttributes : ISObjectBaseAttributes
	{
		public int IDGlobalSettSection = int.MinValue;
		public string SectionCode = string.Empty;
		public DateTime ChangedOn = DBEngine.DATETIME_NULL_VALUE;
		public bool ChangedAndNotSend = false;
		public int Version = int.MinValue;

		public override int GetPrimaryKey() { return IDGlobalSettSection; }

		public override void SetPrimaryKey(int Value) { IDGlobalSettSection = Value; }
	}
}
