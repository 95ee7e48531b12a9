/*
 * Serializable field holder for CommService; IDCommService is the primary key and int.MinValue
 * means unsaved.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.Communication
{
	[Serializable]
	public class CommServiceAttributes : BaseAttributes
	{
		public int IDCommService = int.MinValue;
		public string Code = string.Empty;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDCommService; }

		public override void SetPrimaryKey(int Value) { IDCommService = Value; }
	}
}
