/*
 * Wraps a discount type record, made of a numeric IDDiscountType and a text Description, stored in
 * DiscountTypeAttributes. As in the other business objects, getters call CheckAttributes with the
 * property name first and setters store what SetAttrribute returns. CreateAttributes rebuilds the
 * holder only when it is null.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Druh slevy (tabulka DiscountType, klic = EnumDiscountType); druhy nad 100 jsou skupiny priplatku.
	/// </summary>
	public class DiscountType : BaseBusinessObject
	{
		private DiscountTypeAttributes _Attributes = new DiscountTypeAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new DiscountTypeAttributes(); }

		/// <summary>
		/// The key is an int here, while Discount.DiscountType holds the same number as a short.
		/// </summary>
		public int IDDiscountType
		{
			get { CheckAttributes("IDDiscountType"); return _Attributes.IDDiscountType; }
			set { _Attributes.IDDiscountType = SetAttrribute(ref _Attributes.IDDiscountType, value); }
		}

		public string Description
		{
			get { CheckAttributes("Description"); return _Attributes.Description; }
			set { _Attributes.Description = SetAttrribute(ref _Attributes.Description, value); }
		}

		public DiscountType(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public DiscountType(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public DiscountType(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
