/*
 * Serializable column holder with IDRow as primary key; IDs start at int.MinValue and all text
 * fields empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class ProductBaseLangAttrsAttributes : BaseAttributes
	{
		public int IDRow = int.MinValue;
		public int IDProductBase = int.MinValue;
		public int IDLanguage = int.MinValue;
		public string Name = string.Empty;
		public string Description = string.Empty;
		public string FriendlyName = string.Empty;
		public string AutoFriendlyName = string.Empty;
		public string OldUrl = string.Empty;

		public override int GetPrimaryKey() { return IDRow; }

		public override void SetPrimaryKey(int Value) { IDRow = Value; }
	}
}
