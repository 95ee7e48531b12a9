/*
 * Raw values of a rights holder's product filter. The keys start at int.MinValue, the numeric
 * FilterType, Mode and Priority at 0, and Levels and Manufacturers as empty strings.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class FilterForRightsHolderAttributes : BaseAttributes
	{
		public int IDFilterForRightsHolder = int.MinValue;
		public int IDRightsHolder = int.MinValue;
		public int FilterType = 0;
		public int Mode = 0;
		public int Priority = 0;
		public string Levels = string.Empty;
		public string Manufacturers = string.Empty;
		public int IDSelectConditionNode = int.MinValue;

		public override int GetPrimaryKey() { return IDFilterForRightsHolder; }

		public override void SetPrimaryKey(int Value) { IDFilterForRightsHolder = Value; }
	}
}
