/*
 * Business object for a nest record that holds only its key IDNest and a TextID. Values live in a
 * NestAttributes instance. Each getter calls CheckAttributes with the field name first, and each
 * setter stores the value that SetAttrribute returns for a ref to the field.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Hnizdo (tabulka Nest): odkud se k datum pristupuje (Designer, obchod, vymena dat), podle TextID.
	/// </summary>
	public class Nest : BaseBusinessObject
	{
		private NestAttributes _Attributes = new NestAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new NestAttributes(); }

		public int IDNest
		{
			get { CheckAttributes("IDNest"); return _Attributes.IDNest; }
			set { _Attributes.IDNest = SetAttrribute(ref _Attributes.IDNest, value); }
		}

		public string TextID
		{
			get { CheckAttributes("TextID"); return _Attributes.TextID; }
			set { _Attributes.TextID = SetAttrribute(ref _Attributes.TextID, value); }
		}

		public Nest(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Nest(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Nest(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
