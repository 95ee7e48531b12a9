/*
 * Business object for one language row of a product base, with columns in
 * ProductBaseLangAttrsAttributes. Getters call CheckAttributes with the column name and setters go
 * through SetAttrribute by reference. Language is a typed view over IDLanguage, loaded through
 * GetPropertyValue and cached in _Language. AutoFriendlyNameChanged is an auto-property outside
 * the attribute object, so it starts false on every instance and is not part of the attribute set.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Jazykove zavisle udaje vyrobku (tabulka ProductBaseLangAttrs) v jednom jazyce: nazev, popis, pekny
	/// nazev pro adresu (rucni FriendlyName a generovany AutoFriendlyName) a stara adresa.
	/// </summary>
	public class ProductBaseLangAttrs : BaseBusinessObject
	{
		/// <summary>
		/// Created by the field initializer, before the base constructor runs.
		/// </summary>
		private ProductBaseLangAttrsAttributes _Attributes = new ProductBaseLangAttrsAttributes();
		/// <summary>
		/// Cache for the loaded Language.
		/// </summary>
		private Language _Language = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates attributes only when the field is null.
		/// </summary>
		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ProductBaseLangAttrsAttributes(); }

		/// <summary>
		/// IDRow is the primary key; IDProductBase and IDLanguage are ordinary columns.
		/// </summary>
		public int IDRow
		{
			get { CheckAttributes("IDRow"); return _Attributes.IDRow; }
			set { _Attributes.IDRow = SetAttrribute(ref _Attributes.IDRow, value); }
		}

		public int IDProductBase
		{
			get { CheckAttributes("IDProductBase"); return _Attributes.IDProductBase; }
			set { _Attributes.IDProductBase = SetAttrribute(ref _Attributes.IDProductBase, value); }
		}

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

		public string Description
		{
			get { CheckAttributes("Description"); return _Attributes.Description; }
			set { _Attributes.Description = SetAttrribute(ref _Attributes.Description, value); }
		}

		public string FriendlyName
		{
			get { CheckAttributes("FriendlyName"); return _Attributes.FriendlyName; }
			set { _Attributes.FriendlyName = SetAttrribute(ref _Attributes.FriendlyName, value); }
		}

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

		public Language Language
		{
			// Reads the key through the IDLanguage property, which makes the CheckAttributes call.
			get { return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage); }
			// Null writes int.MinValue into IDLanguage.
			set { _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue); }
		}

		/// <summary>
		/// AutoFriendlyName byl pri generovani peknych nazvu zmenen (neuklada se).
		/// </summary>
		public bool AutoFriendlyNameChanged { get; set; }

		/// <summary>
		/// Constructors forward to BaseBusinessObject: by key, from ObjectData for a named
		/// property, or empty.
		/// </summary>
		public ProductBaseLangAttrs(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ProductBaseLangAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ProductBaseLangAttrs(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
