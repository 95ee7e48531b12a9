using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zaznam ISObject sdileny vsemi ISObjectBase objekty (tabulka ISObject).
	/// </summary>
	public partial class ISObject : BaseBusinessObject
	{
		private ISObjectAttributes _Attributes = new ISObjectAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ISObjectAttributes(); }

		public int IDISObject
		{
			get { CheckAttributes("IDISObject"); return _Attributes.IDISObject; }
			set { _Attributes.IDISObject = SetAttrribute(ref _Attributes.IDISObject, value); }
		}

		public int IDISObjectType
		{
			get { CheckAttributes("IDISObjectType"); return _Attributes.IDISObjectType; }
			set { _Attributes.IDISObjectType = SetAttrribute(ref _Attributes.IDISObjectType, value); }
		}

		public string TextID
		{
			get { CheckAttributes("TextID"); return _Attributes.TextID; }
			set { _Attributes.TextID = SetAttrribute(ref _Attributes.TextID, value); }
		}

		public string ExternalID
		{
			get { CheckAttributes("ExternalID"); return _Attributes.ExternalID; }
			set { _Attributes.ExternalID = SetAttrribute(ref _Attributes.ExternalID, value); }
		}

		public string UniqueID
		{
			get { CheckAttributes("UniqueID"); return _Attributes.UniqueID; }
			set { _Attributes.UniqueID = SetAttrribute(ref _Attributes.UniqueID, value); }
		}

		/// <summary>
		/// Vestaveny objekt obchodu (napr. ucet hosta); smaze se jen s ForceDelete.
		/// </summary>
		public bool BuiltIn
		{
			get { CheckAttributes("BuiltIn"); return _Attributes.BuiltIn; }
			set { _Attributes.BuiltIn = SetAttrribute(ref _Attributes.BuiltIn, value); }
		}

		/// <summary>
		/// Cas posledniho odeslani objektu na server obchodu (vymena dat); DateTime.MinValue = jeste nebyl odeslan.
		/// </summary>
		public DateTime ServerUpdating
		{
			get { CheckAttributes("ServerUpdating"); return _Attributes.ServerUpdating; }
			set { _Attributes.ServerUpdating = SetAttrribute(ref _Attributes.ServerUpdating, value); }
		}

		/// <summary>
		/// Oznaci objekt za vestaveny (BuiltIn), napr. skupinu nastaveni, kterou si modul sam zalozil.
		/// </summary>
		public void AssignAsBultIn()
		{
			BuiltIn = true;
		}

		public ISObject(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public ISObject(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public ISObject(BusinessCore inBusinessCore) : base(inBusinessCore) { }

		/// <summary>
		/// Novy zaznam bez UniqueID dostane pri prvnim ulozeni nove GUID.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (IsNew && string.IsNullOrEmpty(UniqueID))
				UniqueID = Guid.NewGuid().ToString();
			if (IsNew && _Attributes.IDNest == int.MinValue && _BusinessCore.UserSession != null && _BusinessCore.UserSession.UserNest != null)
				IDNest = _BusinessCore.UserSession.UserNest.IDNest;
			SetChangeTimes();
			base.SaveAttrs(CheckVersion);
			SaveUrlReferences(CheckVersion);
		}
	}
}
