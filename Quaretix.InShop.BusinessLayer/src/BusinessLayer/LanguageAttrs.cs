/*
 * Business-object wrapper over one LanguageAttrsAttributes record. It exposes the owning object's
 * IDISObject and the IDLanguage only as plain int keys, with no resolved object properties. Each
 * getter calls CheckAttributes with its column name before reading, and every setter goes through
 * SetAttrribute.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazykove zavisle udaje objektu (tabulka ISObjectLanguageAttrs): nazev objektu v jednom jazyce,
	/// vazany na ISObject objektu.
	/// </summary>
	public class LanguageAttrs : BaseBusinessObject
	{
		private LanguageAttrsAttributes _Attributes = new LanguageAttrsAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates a record only when none is held.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new LanguageAttrsAttributes(); }

		public int IDLanguageAttrs
		{
			get { CheckAttributes("IDLanguageAttrs"); return _Attributes.IDLanguageAttrs; }
			set { _Attributes.IDLanguageAttrs = SetAttrribute(ref _Attributes.IDLanguageAttrs, value); }
		}

		public int IDISObject
		{
			get { CheckAttributes("IDISObject"); return _Attributes.IDISObject; }
			set { _Attributes.IDISObject = SetAttrribute(ref _Attributes.IDISObject, value); }
		}

		/// <summary>
		/// Kept as a plain key, and no Language object is resolved from it here.
		/// </summary>
		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// The constructors only forward to the base class.
		/// </summary>
		public LanguageAttrs(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public LanguageAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public LanguageAttrs(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
