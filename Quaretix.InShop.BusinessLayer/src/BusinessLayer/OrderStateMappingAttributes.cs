/*
 * Stored fields of an order state entry. The primary key is IDOrderStateMapping, State starts at 0
 * and Name starts empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class OrderStateMappingAttributes : BaseAttributes
	{
		public int IDOrderStateMapping = int.MinValue;
		public short State = 0;
		public short InnerState = -1;
		public string Name = string.Empty;

		public override int GetPrimaryKey() { return IDOrderStateMapping; }

		public override void SetPrimaryKey(int Value) { IDOrderStateMapping = Value; }
	}
}
