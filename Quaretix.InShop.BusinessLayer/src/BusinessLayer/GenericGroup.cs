/*
 * Business-object wrapper over one GenericGroupAttributes record, derived from ISObjectBase. Each
 * property checks its column through CheckAttributes, then reads the matching field, and writes
 * pass through SetAttrribute.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Obecna skupina (tabulka GenericGroup); GenericGroupType urcuje, k cemu skupina slouzi.
	/// </summary>
	public class GenericGroup : ISObjectBase
	{
		private GenericGroupAttributes _Attributes = new GenericGroupAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates a new record only when none exists, so values already held are kept.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new GenericGroupAttributes(); }

		public int IDGenericGroup
		{
			get { CheckAttributes("IDGenericGroup"); return _Attributes.IDGenericGroup; }
			set { _Attributes.IDGenericGroup = SetAttrribute(ref _Attributes.IDGenericGroup, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public EnumGenericGroupType GenericGroupType
		{
			get { CheckAttributes("GenericGroupType"); return _Attributes.GenericGroupType; }
			// GenericGroupType is stored as the enum itself, unlike the int-backed enums in the
			// rule record, so no cast is needed.
			set { _Attributes.GenericGroupType = SetAttrribute(ref _Attributes.GenericGroupType, value); }
		}

		/// <summary>
		/// All three constructors only forward to the base class.
		/// </summary>
		public GenericGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public GenericGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public GenericGroup(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
