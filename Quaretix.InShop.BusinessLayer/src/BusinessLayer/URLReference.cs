using Quaretix.InShop.BusinessLayer.FileRemoving;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Odkaz objektu (tabulka URLReference), vazany na ISObject objektu: adresa nebo soubory (FileList,
	/// jmena oddelena strednikem; LangInDependent = spolecne pro vsechny jazyky, jinak v
	/// URLReferenceLangAttrs), popis, ikona, poradi a zpusob otevreni. Chraneny odkaz (Protected) spravuje
	/// obchod, jeho soubory se nemazou.
	/// </summary>
	public class URLReference : BaseBusinessObject
	{
		private URLReferenceAttributes _Attributes = new URLReferenceAttributes();
		private ISObject _ISObject = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new URLReferenceAttributes(); }

		public int IDURLReference
		{
			get { CheckAttributes("IDURLReference"); return _Attributes.IDURLReference; }
			set { _Attributes.IDURLReference = SetAttrribute(ref _Attributes.IDURLReference, value); }
		}

		public int IDISobject
		{
			get { CheckAttributes("IDISobject"); return _Attributes.IDISobject; }
			set { _Attributes.IDISobject = SetAttrribute(ref _Attributes.IDISobject, value); }
		}

		public short ReferenceType
		{
			get { CheckAttributes("ReferenceType"); return _Attributes.ReferenceType; }
			set { _Attributes.ReferenceType = SetAttrribute(ref _Attributes.ReferenceType, value); }
		}

		public bool Protected
		{
			get { CheckAttributes("Protected"); return _Attributes.Protected; }
			set { _Attributes.Protected = SetAttrribute(ref _Attributes.Protected, value); }
		}

		public bool LangInDependent
		{
			get { CheckAttributes("LangInDependent"); return _Attributes.LangInDependent; }
			set { _Attributes.LangInDependent = SetAttrribute(ref _Attributes.LangInDependent, value); }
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

		public short WindowType
		{
			get { CheckAttributes("WindowType"); return _Attributes.WindowType; }
			set { _Attributes.WindowType = SetAttrribute(ref _Attributes.WindowType, value); }
		}

		public int Ordering
		{
			get { CheckAttributes("Ordering"); return _Attributes.Ordering; }
			set { _Attributes.Ordering = SetAttrribute(ref _Attributes.Ordering, value); }
		}

		public string Guid
		{
			get { CheckAttributes("Guid"); return _Attributes.Guid; }
			set { _Attributes.Guid = SetAttrribute(ref _Attributes.Guid, value); }
		}

		public string Icon
		{
			get { CheckAttributes("Icon"); return _Attributes.Icon; }
			set { _Attributes.Icon = SetAttrribute(ref _Attributes.Icon, value); }
		}

		public string IconGuid
		{
			get { CheckAttributes("IconGuid"); return _Attributes.IconGuid; }
			set { _Attributes.IconGuid = SetAttrribute(ref _Attributes.IconGuid, value); }
		}

		public string FileList
		{
			get { CheckAttributes("FileList"); return _Attributes.FileList; }
			set { _Attributes.FileList = SetAttrribute(ref _Attributes.FileList, value); }
		}

		public ISObject ISObject
		{
			get { return _ISObject = (ISObject)GetPropertyValue("ISObject", _ISObject, IDISobject); }
			set { _ISObject = (ISObject)SetProperty(_ISObject, value, ref _Attributes.IDISobject, value != null ? value.IDISObject : int.MinValue); }
		}

		/// <summary>
		/// Typ odkazu (ReferenceType): odkaz na adresu, soubory popisu objektu (obrazky v popisech
		/// vyrobku, kategorii a textu), denni a zpravodajske odkazy, nahrana stranka. Cisla jsou
		/// ulozena v databazi, nemenit.
		/// </summary>
		public enum EnumUrlReferenceType : short
		{
			Link = 0,
			Description = 1,
			EnhancedDescription = 2,
			Daily = 3,
			NewsMarket = 4,
			UserText = 5,
			JS_USRTXT_DESCRIPTIONIMAGE = 6,
			eshop_desc = 7,
			eshop_enh_desc = 8,
			LocalSolution = 9
		}

		/// <summary>
		/// Kde se odkaz otevre (WindowType): v aktualni zalozce, v nove zalozce nebo v novem okne.
		/// </summary>
		public enum EnumUrlWindowPosition : short
		{
			SingleTab = 0,
			TabPage = 1,
			NewWindow = 2,
			UNDER = SingleTab,
			TAB = TabPage,
			WINDOW = NewWindow
		}

		/// <summary>
		/// How a shop template writes a reference (GetUrlReference.LinkDisplayType): as the
		/// reference shown now (display_type_actual).
		/// </summary>
		public enum EnumLinkDisplayType
		{
			display_type_actual = 0
		}

		private URLReferenceLangAttrsCollection _URLReferenceLangAttrs = null;
		private ISObjectBase _Owner = null;

		/// <summary>
		/// Typy odkazu se soubory popisu objektu (ISObject.DescriptionFiles).
		/// </summary>
		internal static bool IsDescriptionFile(short type)
		{
			return type == (short)EnumUrlReferenceType.Description || type == (short)EnumUrlReferenceType.EnhancedDescription
				|| type == (short)EnumUrlReferenceType.UserText || type == (short)EnumUrlReferenceType.JS_USRTXT_DESCRIPTIONIMAGE
				|| type == (short)EnumUrlReferenceType.eshop_desc || type == (short)EnumUrlReferenceType.eshop_enh_desc;
		}

		/// <summary>
		/// Jazykove zavisle udaje odkazu; pridane AddURLReferenceLangAttrs se ulozi s odkazem.
		/// </summary>
		public URLReferenceLangAttrsCollection URLReferenceLangAttrs
		{
			get
			{
				if (_URLReferenceLangAttrs == null)
				{
					_URLReferenceLangAttrs = new URLReferenceLangAttrsCollection(_BusinessCore, "URLReferenceLangAttrs", this);
					_URLReferenceLangAttrs.ManuallyFilled = IsNew;
				}
				return _URLReferenceLangAttrs;
			}
		}

		public URLReferenceLangAttrs AddURLReferenceLangAttrs(Language language)
		{
			URLReferenceLangAttrs attrs = new URLReferenceLangAttrs(_BusinessCore);
			attrs.IDLanguage = language.IDLanguage;
			URLReferenceLangAttrs.Add(attrs);
			return attrs;
		}

		/// <summary>
		/// Kolekce odkazu, pres kterou byl odkaz ziskan nebo do ktere byl pridan, jinak null.
		/// </summary>
		public URLReferenceCollection ParentCollection { get; internal set; }

		/// <summary>
		/// Objekt, kteremu odkaz patri (vlastnik jeho ISObjectu): znamy z kolekce, pres kterou byl
		/// odkaz ziskan, jinak vyhledany mezi business objekty se sloupcem ISObjectu.
		/// </summary>
		public ISObjectBase Owner
		{
			get
			{
				if (_Owner == null && ParentCollection != null && ParentCollection.Owner != null)
					_Owner = ParentCollection.Owner.Holder;
				if (_Owner == null && IDISobject != int.MinValue)
					_Owner = _BusinessCore.FindISObjectHolder(IDISobject);
				return _Owner;
			}
			internal set { _Owner = value; }
		}

		/// <summary>
		/// Jde o tentyz odkaz: stejny klic, u neulozenych stejny Guid.
		/// </summary>
		public bool Compare(URLReference reference)
		{
			if (reference == null)
				return false;
			if (ReferenceEquals(this, reference))
				return true;
			if (!IsNew && !reference.IsNew)
				return IDURLReference == reference.IDURLReference;
			return Guid.Length > 0 && Guid == reference.Guid;
		}

		/// <summary>
		/// Novy odkaz dostane Guid (identifikator jeho souboru); jazykove udaje se ukladaji po
		/// odkazu. Smazany odkaz smaze i je a jeho soubory preda mazaci souboru.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			bool wasNew = IsNew;
			if (IsNew && Guid.Length == 0)
				Guid = System.Guid.NewGuid().ToString();
			if (IsSignedAsDeleted && !wasNew)
			{
				URLReferenceLangAttrs.ClearItems();
				URLReferenceLangAttrs.SaveCollection(CheckVersion);
				IFileRemover remover = _BusinessCore.FileRemovers != null ? _BusinessCore.FileRemovers.GetFileRemover(GetType()) : null;
				if (remover != null)
					remover.RemoveFiles(this, "URL reference deleted");
			}
			base.SaveAttrs(CheckVersion);
			if (IsSignedAsDeleted || _URLReferenceLangAttrs == null)
				return;
			for (int i = 0; i < _URLReferenceLangAttrs.Count; i++)
				if (_URLReferenceLangAttrs[i].IDURLReference != IDURLReference)
					_URLReferenceLangAttrs[i].IDURLReference = IDURLReference;
			_URLReferenceLangAttrs.SaveCollection(CheckVersion);
			if (wasNew)
				_URLReferenceLangAttrs = null;
		}

		public URLReference(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public URLReference(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public URLReference(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
