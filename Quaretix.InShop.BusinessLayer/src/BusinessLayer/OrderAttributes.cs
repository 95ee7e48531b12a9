/*
 * Stored fields of an order, declared partial so other files can add fields such as
 * IDPersonalDataHolder. IDOrder is the primary key; keys start at int.MinValue, State at 0 and
 * both point counts at 0.0.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public partial class OrderAttributes : ISObjectBaseAttributes
	{
		public int IDOrder = int.MinValue;
		public string OrderNumber = string.Empty;
		public int IDAccount = int.MinValue;
		public short State = 0;
		/// <summary>
		/// Order.SaveAttrs compares against this value to decide whether a new order needs a
		/// creation date.
		/// </summary>
		public DateTime CreatedOn = DBEngine.DATETIME_NULL_VALUE;
		public int IDDeliveryAddress = int.MinValue;
		public int IDInvoiceAddress = int.MinValue;
		public int IDDeliveryMethod = int.MinValue;
		public int IDPaymentMethod = int.MinValue;
		public int IDCurrency = int.MinValue;
		public double GainedPoints = 0.0;
		public double UsedPoints = 0.0;
		public string Note = string.Empty;
		public int Version = int.MinValue;

		public override int GetPrimaryKey() { return IDOrder; }

		public override void SetPrimaryKey(int Value) { IDOrder = Value; }
	}
}
