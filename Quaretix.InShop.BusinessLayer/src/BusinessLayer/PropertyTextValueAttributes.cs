/*
 * Serializable column storage for PropertyTextValue, keyed by IDPropertyTextValue. int.MinValue
 * marks an unset ID, owning property or ordering.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class PropertyTextValueAttributes : ISObjectBaseAttributes
	{
		public int IDPropertyTextValue = int.MinValue;
		public int IDProperty = int.MinValue;
		public int Ordering = int.MinValue;

		public override int GetPrimaryKey() { return IDPropertyTextValue; }

		public override void SetPrimaryKey(int Value) { IDPropertyTextValue = Value; }
	}
}
