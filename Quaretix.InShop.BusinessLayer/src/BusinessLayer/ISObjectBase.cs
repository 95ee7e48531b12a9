using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Business objekt se spolecnym zaznamem ISObject (klic IDISObject v atributech, 0 = zadny).
	/// Novy objekt dostane novy ISObject, ktery se ulozi pred nim.
	/// </summary>
	public abstract partial class ISObjectBase : BaseBusinessObject
	{
		/// <summary>
		/// Oznameni o ulozenem objektu (BusinessCore.AfterChangeObject): klic, co se stalo
		/// (Added, Changed, Deleted), typ objektu a klic rodice (null = bez rodice).
		/// </summary>
		public delegate void AfterSaveHandler(int key, EnumSaveState actionState, Type type, int? parentID);

		private ISObject _ISObject = null;
		private int _ISObjectType = int.MinValue;
		private LanguageDependantAttrs _LanguageDependant = null;
		private ISObjectOwnFields _OwnFields = null;

		public ISObjectBase(BusinessCore inBusinessCore) : base(inBusinessCore) { }

		public ISObjectBase(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ISObjectBase(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		/// <summary>
		/// Novy objekt daneho typu ISObjectu.
		/// </summary>
		public ISObjectBase(int ISObjectType, BusinessCore inBusinessCore) : base(inBusinessCore)
		{
			_ISObjectType = ISObjectType;
		}

		private ISObjectBaseAttributes ISAttributes
		{
			get { return (ISObjectBaseAttributes)Attributes; }
		}

		public ISObject ISObject
		{
			get
			{
				CheckAttributes("IDISObject");
				int id = ISAttributes.IDISObject > 0 ? ISAttributes.IDISObject : int.MinValue;
				_ISObject = (ISObject)GetPropertyValue("ISObject", _ISObject, id);
				if (_ISObject == null)
				{
					_ISObject = new ISObject(_BusinessCore);
					_ISObject.IDISObjectType = _ISObjectType;
				}
				_ISObject.Holder = this;
				return _ISObject;
			}
		}

		/// <summary>
		/// Klic ISObjectu objektu (0 nebo int.MinValue = zatim zadny).
		/// </summary>
		public int IDISObject
		{
			get { CheckAttributes("IDISObject"); return ISAttributes.IDISObject; }
		}

		public string UniqueID
		{
			get { return ISObject.UniqueID; }
		}

		/// <summary>
		/// Textovy identifikator objektu (ISObject.TextID).
		/// </summary>
		public string TextID
		{
			get { return ISObject.TextID; }
			set { ISObject.TextID = value; }
		}

		/// <summary>
		/// Identifikator objektu v cestach souboru (~/files/ReferID).
		/// </summary>
		public string ReferID
		{
			get { return ISObject.IDISObject.ToString(); }
		}

		/// <summary>
		/// Jazykove zavisle udaje objektu (nazvy v jazycich obchodu).
		/// </summary>
		public LanguageDependantAttrs LanguageDependant
		{
			get
			{
				if (_LanguageDependant == null)
					_LanguageDependant = new LanguageDependantAttrs(_BusinessCore);
				return _LanguageDependant;
			}
		}

		/// <summary>
		/// Vlastni pole objektu (ulozi se s nim).
		/// </summary>
		public ISObjectOwnFields OwnFields
		{
			get
			{
				CheckAttributes("IDISObject");
				if (_OwnFields == null)
					_OwnFields = new ISObjectOwnFields(_BusinessCore, ISAttributes.IDISObject);
				return _OwnFields;
			}
		}

		/// <summary>
		/// ISObject se uklada pred objektem, aby byl jeho klic znam; jazykove zavisle udaje a vlastni pole po nem.
		/// Vestaveny objekt (ISObject.BuiltIn) se bez ForceDelete nesmaze (EDeleteBuiltInObject).
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (IsSignedAsDeleted && !IsNew && !IsForceDelete && ISAttributes.IDISObject > 0 && ISObject.BuiltIn)
				throw new EDeleteBuiltInObject(GetType().Name + " " + PrimaryKey + " is built in");
			if (!IsSignedAsDeleted)
			{
				ISObject isObject = ISObject;
				isObject.Save(CheckVersion);
				ISAttributes.IDISObject = SetAttrribute(ref ISAttributes.IDISObject, isObject.IDISObject);
			}
			bool deleting = IsSignedAsDeleted && !IsNew;
			base.SaveAttrs(CheckVersion);
			if (deleting)
			{
				RemoveFilesOfDeleted();
				if (ISAttributes.IDISObject > 0)
					ISObjectOwnFields.Delete(_BusinessCore, ISAttributes.IDISObject);
			}
			if (_LanguageDependant != null && !IsSignedAsDeleted)
				_LanguageDependant.Save(ISObject.IDISObject, CheckVersion);
			if (_OwnFields != null && !IsSignedAsDeleted)
				_OwnFields.Save(ISObject.IDISObject);
		}
	}
}
