/*
 * Record behind Inlevels. Both flags start false and all three keys start at int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class InlevelsAttributes : BaseAttributes
	{
		public int IDInlevels = int.MinValue;
		public int IDProduct = int.MinValue;
		public int IDLevel = int.MinValue;
		public bool Inherited = false;
		public bool Hidden = false;

		/// <summary>
		/// The key accessors use IDInlevels, not the product key or the level key.
		/// </summary>
		public override int GetPrimaryKey() { return IDInlevels; }

		public override void SetPrimaryKey(int Value) { IDInlevels = Value; }
	}
}
