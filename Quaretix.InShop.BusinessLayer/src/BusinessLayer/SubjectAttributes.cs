/*
 * Raw field values of a subject: its own key, used as the primary key, plus contact, delivery and
 * invoice address keys and a firm key, all starting at int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class SubjectAttributes : BaseAttributes
	{
		public int IDSubject = int.MinValue;
		public int IDContactAddress = int.MinValue;
		public int IDDeliveryAddress = int.MinValue;
		public int IDInvoiceAddress = int.MinValue;
		public int IDFirm = int.MinValue;

		public override int GetPrimaryKey() { return IDSubject; }

		public override void SetPrimaryKey(int Value) { IDSubject = Value; }
	}
}
