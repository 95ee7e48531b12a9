/*
 * Stored fields of a nest: IDNest is the primary key and is int.MinValue until set, and TextID is
 * empty by default.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class NestAttributes : BaseAttributes
	{
		public int IDNest = int.MinValue;
		public string TextID = string.Empty;

		public override int GetPrimaryKey() { return IDNest; }

		public override void SetPrimaryKey(int Value) { IDNest = Value; }
	}
}
