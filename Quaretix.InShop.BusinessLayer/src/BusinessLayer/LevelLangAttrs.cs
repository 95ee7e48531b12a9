/*
 * Wraps one LevelLangAttrsAttributes record for a level in one language. Stored texts follow the
 * usual pattern: CheckAttributes with the column name before each read and SetAttrribute on each
 * write. Language is resolved from IDLanguage. AutoFriendlyNameChanged is a plain auto-property
 * outside the record.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazykove zavisle udaje urovne sortimentu (tabulka LevelLangAttrs): nazev, popisy, klicova
	/// slova, SEO udaje (titulek, popis stranky, pekny nazev, stara adresa) a banner v jednom jazyce.
	/// </summary>
	public class LevelLangAttrs : BaseBusinessObject
	{
		private LevelLangAttrsAttributes _Attributes = new LevelLangAttrsAttributes();
		/// <summary>
		/// Cached language, replaced on every read of Language by what GetPropertyValue returns.
		/// </summary>
		private Language _Language = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates a record only when none is held, so loaded texts are kept.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new LevelLangAttrsAttributes(); }

		/// <summary>
		/// The key is IDRow, while IDLevel and IDLanguage are plain int keys to other records.
		/// </summary>
		public int IDRow
		{
			get { CheckAttributes("IDRow"); return _Attributes.IDRow; }
			set { _Attributes.IDRow = SetAttrribute(ref _Attributes.IDRow, value); }
		}

		public int IDLevel
		{
			get { CheckAttributes("IDLevel"); return _Attributes.IDLevel; }
			set { _Attributes.IDLevel = SetAttrribute(ref _Attributes.IDLevel, value); }
		}

		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(ref _Attributes.IDLanguage, value); }
		}

		/// <summary>
		/// Name, Description and the other texts are independent fields, and nothing here derives
		/// one from another.
		/// </summary>
		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public string Description
		{
			get { CheckAttributes("Description"); return _Attributes.Description; }
			set { _Attributes.Description = SetAttrribute(ref _Attributes.Description, value); }
		}

		public string EnhancedDescription
		{
			get { CheckAttributes("EnhancedDescription"); return _Attributes.EnhancedDescription; }
			set { _Attributes.EnhancedDescription = SetAttrribute(ref _Attributes.EnhancedDescription, value); }
		}

		public string Keywords
		{
			get { CheckAttributes("Keywords"); return _Attributes.Keywords; }
			set { _Attributes.Keywords = SetAttrribute(ref _Attributes.Keywords, value); }
		}

		public string Title
		{
			get { CheckAttributes("Title"); return _Attributes.Title; }
			set { _Attributes.Title = SetAttrribute(ref _Attributes.Title, value); }
		}

		public string PageDescription
		{
			get { CheckAttributes("PageDescription"); return _Attributes.PageDescription; }
			set { _Attributes.PageDescription = SetAttrribute(ref _Attributes.PageDescription, value); }
		}

		public string FriendlyName
		{
			get { CheckAttributes("FriendlyName"); return _Attributes.FriendlyName; }
			set { _Attributes.FriendlyName = SetAttrribute(ref _Attributes.FriendlyName, value); }
		}

		/// <summary>
		/// AutoFriendlyName is a separate stored field from FriendlyName, and neither property
		/// reads the other.
		/// </summary>
		public string AutoFriendlyName
		{
			get { CheckAttributes("AutoFriendlyName"); return _Attributes.AutoFriendlyName; }
			set { _Attributes.AutoFriendlyName = SetAttrribute(ref _Attributes.AutoFriendlyName, value); }
		}

		public string OldUrl
		{
			get { CheckAttributes("OldUrl"); return _Attributes.OldUrl; }
			set { _Attributes.OldUrl = SetAttrribute(ref _Attributes.OldUrl, value); }
		}

		public string Banner
		{
			get { CheckAttributes("Banner"); return _Attributes.Banner; }
			set { _Attributes.Banner = SetAttrribute(ref _Attributes.Banner, value); }
		}

		/// <summary>
		/// IDBanner is a string, not an int key, and pairs with Banner the same way LevelAttributes
		/// pairs image names with their ids.
		/// </summary>
		public string IDBanner
		{
			get { CheckAttributes("IDBanner"); return _Attributes.IDBanner; }
			set { _Attributes.IDBanner = SetAttrribute(ref _Attributes.IDBanner, value); }
		}

		public Language Language
		{
			// Reads the key through IDLanguage, so CheckAttributes runs for that column first.
			get { return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage); }
			// Null stores int.MinValue as IDLanguage. Otherwise the language's own IDLanguage is
			// stored.
			set { _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue); }
		}

		/// <summary>
		/// AutoFriendlyName byl pri generovani peknych nazvu zmenen (neuklada se).
		/// </summary>
		public bool AutoFriendlyNameChanged { get; set; }

		/// <summary>
		/// The constructors only forward to the base class. AutoFriendlyNameChanged starts false
		/// because it has no initializer.
		/// </summary>
		public LevelLangAttrs(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public LevelLangAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public LevelLangAttrs(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
