/*
 * Wraps a supplier over SupplierAttributes and exposes its key and name; getters call
 * CheckAttributes with the field name before reading, and setters route through SetAttrribute. It
 * derives from ISObjectBase, matching SupplierAttributes deriving from ISObjectBaseAttributes. Its
 * constructors pass the core to the base with a primary key, with ObjectData and a property name,
 * or alone.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Dodavatel zbozi (tabulka Supplier).
	/// </summary>
	public class Supplier : ISObjectBase
	{
		private SupplierAttributes _Attributes = new SupplierAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SupplierAttributes(); }

		public int IDSupplier
		{
			get { CheckAttributes("IDSupplier"); return _Attributes.IDSupplier; }
			set { _Attributes.IDSupplier = SetAttrribute(ref _Attributes.IDSupplier, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public Supplier(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Supplier(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Supplier(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
