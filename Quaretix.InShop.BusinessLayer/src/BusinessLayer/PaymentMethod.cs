/*
 * Business object for a payment method, built on ISObjectBase and storing its columns in
 * PaymentMethodAttributes. Getters call CheckAttributes before reading, and setters pass the field
 * by reference to SetAttrribute and keep its return value.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zpusob platby (tabulka PaymentMethod); Enabled = nabizi se zakaznikum.
	/// </summary>
	public class PaymentMethod : ISObjectBase
	{
		/// <summary>
		/// Created before the base constructor runs, since field initializers run first.
		/// </summary>
		private PaymentMethodAttributes _Attributes = new PaymentMethodAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates attributes only when the field is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new PaymentMethodAttributes(); }

		public int IDPaymentMethod
		{
			get { CheckAttributes("IDPaymentMethod"); return _Attributes.IDPaymentMethod; }
			set { _Attributes.IDPaymentMethod = SetAttrribute(ref _Attributes.IDPaymentMethod, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// New payment methods start enabled, because the attribute defaults to true.
		/// </summary>
		public bool Enabled
		{
			get { CheckAttributes("Enabled"); return _Attributes.Enabled; }
			set { _Attributes.Enabled = SetAttrribute(ref _Attributes.Enabled, value); }
		}

		public PaymentMethod(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public PaymentMethod(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public PaymentMethod(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
