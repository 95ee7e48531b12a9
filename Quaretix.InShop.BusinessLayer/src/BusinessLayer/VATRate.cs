/*
 * Wraps a VAT rate over VATRateAttributes and exposes its key and name; getters call
 * CheckAttributes with the field name before reading, and setters route through SetAttrribute. It
 * derives from ISObjectBase, matching VATRateAttributes deriving from ISObjectBaseAttributes. Its
 * constructors pass the core to the base with a primary key, with ObjectData and a property name,
 * or alone.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Sazba DPH (tabulka VATRate).
	/// </summary>
	public class VATRate : ISObjectBase
	{
		private VATRateAttributes _Attributes = new VATRateAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new VATRateAttributes(); }

		public int IDVATRate
		{
			get { CheckAttributes("IDVATRate"); return _Attributes.IDVATRate; }
			set { _Attributes.IDVATRate = SetAttrribute(ref _Attributes.IDVATRate, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public VATRate(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public VATRate(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public VATRate(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
