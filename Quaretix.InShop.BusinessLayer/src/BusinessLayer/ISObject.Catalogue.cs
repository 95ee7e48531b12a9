using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Rozpracovane kopie (draft: IsDraft, IDRefObject = ISObject originalu), casy zalozeni a zmeny
	/// a odkazy objektu (URLReference): vsechny, ostatni, chranene a soubory popisu. Odkazy se
	/// ukladaji s ISObjectem.
	/// </summary>
	public partial class ISObject
	{
		private URLReferenceCollection _UrlReferences = null;
		private URLReferenceCollection _OtherUrlReferences = null;
		private URLReferenceCollection _ProtectedUrlReferences = null;
		private URLReferenceCollection _DescriptionFiles = null;

		/// <summary>
		/// Objekt, kteremu ISObject patri (byl-li ziskan pres nej), jinak null.
		/// </summary>
		internal ISObjectBase Holder { get; set; }

		/// <summary>
		/// Objekt je rozpracovanou kopii (draftem) objektu s ISObjectem IDRefObject.
		/// </summary>
		public bool IsDraft
		{
			get { CheckAttributes("IsDraft"); return _Attributes.IsDraft; }
			set { _Attributes.IsDraft = SetAttrribute(ref _Attributes.IsDraft, value); }
		}

		/// <summary>
		/// Objekt zalozila automaticka operace (napr. automaticke seskupovani vyrobku), ne uzivatel.
		/// </summary>
		public bool IsAutocreated
		{
			get { CheckAttributes("IsAutocreated"); return _Attributes.IsAutocreated; }
			set { _Attributes.IsAutocreated = SetAttrribute(ref _Attributes.IsAutocreated, value); }
		}

		/// <summary>
		/// Automaticky zalozeny objekt uzivatel pozdeji upravil (automaticka operace ho nema prepsat).
		/// </summary>
		public bool HasUserModifications
		{
			get { CheckAttributes("HasUserModifications"); return _Attributes.HasUserModifications; }
			set { _Attributes.HasUserModifications = SetAttrribute(ref _Attributes.HasUserModifications, value); }
		}

		public int IDRefObject
		{
			get { CheckAttributes("IDRefObject"); return _Attributes.IDRefObject; }
			set { _Attributes.IDRefObject = SetAttrribute(ref _Attributes.IDRefObject, value); }
		}

		/// <summary>
		/// Cas prvniho ulozeni objektu.
		/// </summary>
		public DateTime CreatedOn
		{
			get { CheckAttributes("CreatedOn"); return _Attributes.CreatedOn; }
		}

		/// <summary>
		/// Cas posledniho ulozeni objektu.
		/// </summary>
		public DateTime ChangedOn
		{
			get { CheckAttributes("ChangedOn"); return _Attributes.ChangedOn; }
		}

		/// <summary>
		/// Novy zaznam dostane cas zalozeni, kazde ulozeni cas zmeny (ISObject se uklada s kazdym
		/// ulozenim sveho objektu).
		/// </summary>
		private void SetChangeTimes()
		{
			DateTime now = DateTime.Now;
			if (IsNew)
				_Attributes.CreatedOn = SetAttrribute(ref _Attributes.CreatedOn, now);
			if (!ChangeMarkDisabled)
				_Attributes.ChangedOn = SetAttrribute(ref _Attributes.ChangedOn, now);
			ChangeMarkDisabled = false;
		}

		#region URL references

		private URLReferenceCollection References(ref URLReferenceCollection field, string name)
		{
			if (field == null)
			{
				field = new URLReferenceCollection(_BusinessCore, name, this);
				field.ManuallyFilled = IsNew;
				for (int i = 0; i < field.Count; i++)
					field[i].ParentCollection = field;
			}
			return field;
		}

		/// <summary>
		/// Vsechny odkazy objektu (kolekce UrlReferences).
		/// </summary>
		public URLReferenceCollection UrlReferences
		{
			get { return References(ref _UrlReferences, "UrlReferences"); }
		}

		/// <summary>
		/// Odkazy, ktere nejsou chranene ani soubory popisu (kolekce OtherUrlReferences).
		/// </summary>
		public URLReferenceCollection OtherUrlReferences
		{
			get { return References(ref _OtherUrlReferences, "OtherUrlReferences"); }
		}

		/// <summary>
		/// Chranene odkazy (kolekce ProtectedUrlReferences).
		/// </summary>
		public URLReferenceCollection ProtectedUrlReferences
		{
			get { return References(ref _ProtectedUrlReferences, "ProtectedUrlReferences"); }
		}

		/// <summary>
		/// Soubory popisu objektu, napr. obrazky vlozene do popisu (kolekce DescriptionFiles).
		/// </summary>
		public URLReferenceCollection DescriptionFiles
		{
			get { return References(ref _DescriptionFiles, "DescriptionFiles"); }
		}

		private URLReference AddNew(URLReferenceCollection collection, bool Protected, short ReferenceType)
		{
			URLReference reference = new URLReference(_BusinessCore);
			reference.Protected = Protected;
			reference.ReferenceType = ReferenceType;
			if (!IsNew)
				reference.IDISobject = IDISObject;
			reference.ParentCollection = collection;
			reference.Owner = Holder;
			collection.Add(reference);
			return reference;
		}

		/// <summary>
		/// Novy odkaz objektu (mezi vsemi odkazy); ulozi se s objektem.
		/// </summary>
		public URLReference AddNewUrlReference()
		{
			return AddNew(UrlReferences, false, (short)URLReference.EnumUrlReferenceType.Link);
		}

		public URLReference AddNewOtherUrlReference()
		{
			return AddNew(OtherUrlReferences, false, (short)URLReference.EnumUrlReferenceType.Link);
		}

		public URLReference AddNewProtectedUrlReference()
		{
			return AddNew(ProtectedUrlReferences, true, (short)URLReference.EnumUrlReferenceType.Link);
		}

		/// <summary>
		/// Novy soubor popisu daneho typu; ulozi se s objektem.
		/// </summary>
		public URLReference AddNewDescriptionFile(URLReference.EnumUrlReferenceType type)
		{
			return AddNew(DescriptionFiles, false, (short)type);
		}

		/// <summary>
		/// Novy soubor popisu (typ Description, volajici ho nastavi); ulozi se s objektem.
		/// </summary>
		public URLReference AddNewDescriptionFile()
		{
			return AddNewDescriptionFile(URLReference.EnumUrlReferenceType.Description);
		}

		/// <summary>
		/// Ulozi zmeny nactenych kolekci odkazu (novym odkazum doplni klic ISObjectu); nove zalozeny
		/// ISObject kolekce pote nacte znovu uz se svym klicem.
		/// </summary>
		private void SaveUrlReferences(bool CheckVersion)
		{
			foreach (URLReferenceCollection collection in new URLReferenceCollection[] { _UrlReferences, _OtherUrlReferences, _ProtectedUrlReferences, _DescriptionFiles })
			{
				if (collection == null)
					continue;
				for (int i = 0; i < collection.Count; i++)
					if (collection[i].IDISobject != IDISObject)
						collection[i].IDISobject = IDISObject;
				collection.SaveCollection(CheckVersion);
			}
			if (_UrlReferences != null && _UrlReferences.ManuallyFilled)
				_UrlReferences = null;
			if (_OtherUrlReferences != null && _OtherUrlReferences.ManuallyFilled)
				_OtherUrlReferences = null;
			if (_ProtectedUrlReferences != null && _ProtectedUrlReferences.ManuallyFilled)
				_ProtectedUrlReferences = null;
			if (_DescriptionFiles != null && _DescriptionFiles.ManuallyFilled)
				_DescriptionFiles = null;
		}

		#endregion
	}
}
