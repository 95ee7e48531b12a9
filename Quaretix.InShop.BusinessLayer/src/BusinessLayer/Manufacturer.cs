/*
 * Business object for a manufacturer with a key and a name. It is built on ISObjectBase and paired
 * with ManufacturerAttributes, whose base is ISObjectBaseAttributes. Getters call CheckAttributes
 * with the field name before reading, and setters route through SetAttrribute with a ref to the
 * backing field.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vyrobce (tabulka Manufacturer).
	/// </summary>
	public class Manufacturer : ISObjectBase
	{
		private ManufacturerAttributes _Attributes = new ManufacturerAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ManufacturerAttributes(); }

		public int IDManufacturer
		{
			get { CheckAttributes("IDManufacturer"); return _Attributes.IDManufacturer; }
			set { _Attributes.IDManufacturer = SetAttrribute(ref _Attributes.IDManufacturer, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// The three constructors pass straight to the base: one takes a primary key, one takes
		/// ObjectData with a property name, and one takes nothing else.
		/// </summary>
		public Manufacturer(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Manufacturer(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Manufacturer(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
