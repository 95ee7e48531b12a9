/*
 * Wraps one language's address, description and file list for a URL reference, over
 * URLReferenceLangAttrsAttributes. Scalar getters call CheckAttributes with the field name before
 * reading the field, and setters route through SetAttrribute. IDRow is the row's own key, and
 * IDURLReference points to the reference the row belongs to. The Language object is cached in
 * _Language, while its key is kept in IDLanguage.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazykove zavisle udaje odkazu (tabulka URLReferenceLangAttrs): adresa, popis a seznam souboru odkazu
	/// (jmena oddelena strednikem) v jednom jazyce.
	/// </summary>
	public class URLReferenceLangAttrs : BaseBusinessObject
	{
		private URLReferenceLangAttrsAttributes _Attributes = new URLReferenceLangAttrsAttributes();
		private Language _Language = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new URLReferenceLangAttrsAttributes(); }

		public int IDRow
		{
			get { CheckAttributes("IDRow"); return _Attributes.IDRow; }
			set { _Attributes.IDRow = SetAttrribute(ref _Attributes.IDRow, value); }
		}

		public int IDURLReference
		{
			get { CheckAttributes("IDURLReference"); return _Attributes.IDURLReference; }
			set { _Attributes.IDURLReference = SetAttrribute(ref _Attributes.IDURLReference, value); }
		}

		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
		}

		public string FileList
		{
			get { CheckAttributes("FileList"); return _Attributes.FileList; }
			set { _Attributes.FileList = SetAttrribute(ref _Attributes.FileList, value); }
		}

		public string URLAddress
		{
			get { CheckAttributes("URLAddress"); return _Attributes.URLAddress; }
			set { _Attributes.URLAddress = SetAttrribute(ref _Attributes.URLAddress, value); }
		}

		public string Description
		{
			get { CheckAttributes("Description"); return _Attributes.Description; }
			set { _Attributes.Description = SetAttrribute(ref _Attributes.Description, value); }
		}

		public Language Language
		{
			// The key is read through the IDLanguage property, so CheckAttributes runs with
			// "IDLanguage" before GetPropertyValue receives the key.
			get { return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage); }
			// A null language stores int.MinValue as the key, the same value a new row starts
			// with.
			set { _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue); }
		}

		public URLReferenceLangAttrs(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public URLReferenceLangAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public URLReferenceLangAttrs(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
