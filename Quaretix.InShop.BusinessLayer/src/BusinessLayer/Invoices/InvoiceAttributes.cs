/*
 * Serializable record behind Invoice. Both dates start at DBEngine.DATETIME_NULL_VALUE, both
 * amounts at 0.0, every key at int.MinValue, and Paid starts false.
 */
using System;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.Invoices
{
	/// <summary>
	/// Because the class is [Serializable], its public fields form its serialized shape, so
	/// renaming or retyping one changes that shape.
	/// </summary>
	[Serializable]
	public class InvoiceAttributes : ISObjectBaseAttributes
	{
		public int IDInvoice = int.MinValue;
		public string InvoiceNumber = string.Empty;
		public int IDOrder = int.MinValue;
		public int IDAccount = int.MinValue;
		public DateTime IssuedOn = DBEngine.DATETIME_NULL_VALUE;
		public DateTime DueDate = DBEngine.DATETIME_NULL_VALUE;
		public double TotalPrice = 0.0;
		public double TotalPriceWithVat = 0.0;
		public int IDCurrency = int.MinValue;
		public bool Paid = false;

		public override int GetPrimaryKey() { return IDInvoice; }

		public override void SetPrimaryKey(int Value) { IDInvoice = Value; }
	}
}
