/*
 * Raw values of a personal data holder. IDPersonalDataHolder is the primary key and starts at
 * int.MinValue; HolderType starts at 0 and IsLegacy at false.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.GDPR
{
	[Serializable]
	public class PersonalDataHolderAttributes : BaseAttributes
	{
		public int IDPersonalDataHolder = int.MinValue;
		public int HolderType = 0;
		public bool IsLegacy = false;

		public override int GetPrimaryKey() { return IDPersonalDataHolder; }

		public override void SetPrimaryKey(int Value) { IDPersonalDataHolder = Value; }
	}
}
