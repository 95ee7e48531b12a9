using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Skupina uctu (tabulka AccountGroup) s druhem skupiny (Type) a drzitelem prav a slev skupiny.
	/// </summary>
	public class AccountGroup : ISObjectBase
	{
		/// <summary>
		/// Druh skupiny uctu (AccountGroup.Type).
		/// </summary>
		public enum EnumAccountGroupType : short
		{
			agCustomer = 1,
			Reminder = 2
		}

		private AccountGroupAttributes _Attributes = new AccountGroupAttributes();
		private RightsHolder _RightsHolder = null;
		private FilterForRightsHolderCollection _ProductFilters = null;
		private AccountInAccountGroupCollectionForAccountGroup _AccountInAccountGroups = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new AccountGroupAttributes(); }

		public int IDAccountGroup
		{
			get { CheckAttributes("IDAccountGroup"); return _Attributes.IDAccountGroup; }
			set { _Attributes.IDAccountGroup = SetAttrribute(ref _Attributes.IDAccountGroup, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		/// <summary>
		/// Druh skupiny (EnumAccountGroupType); 0 = bezna skupina.
		/// </summary>
		public short Type
		{
			get { CheckAttributes("Type"); return _Attributes.Type; }
			set { _Attributes.Type = SetAttrribute(ref _Attributes.Type, value); }
		}

		/// <summary>
		/// Drzitel prav a slev skupiny; skupina bez nej dostane novy, ktery se ulozi se skupinou.
		/// </summary>
		public RightsHolder RightsHolder
		{
			get
			{
				CheckAttributes("IDRightsHolder");
				_RightsHolder = (RightsHolder)GetPropertyValue("RightsHolder", _RightsHolder, _Attributes.IDRightsHolder);
				if (_RightsHolder == null)
				{
					RightsHolder holder = new RightsHolder(_BusinessCore);
					holder.RightsHolderType = 2;
					_RightsHolder = (RightsHolder)SetProperty(_RightsHolder, holder, ref _Attributes.IDRightsHolder, int.MinValue);
				}
				return _RightsHolder;
			}
		}

		/// <summary>
		/// Filtry produktu drzitele prav skupiny; null, kdyz skupina drzitele jeste nema.
		/// </summary>
		public FilterForRightsHolderCollection ProductFilters
		{
			get
			{
				CheckAttributes("IDRightsHolder");
				if (_ProductFilters == null && _Attributes.IDRightsHolder != int.MinValue)
					_ProductFilters = new FilterForRightsHolderCollection(_BusinessCore, "FiltersForRightsHolder", RightsHolder);
				return _ProductFilters;
			}
		}

		/// <summary>
		/// Clenove skupiny.
		/// </summary>
		public AccountInAccountGroupCollectionForAccountGroup AccountInAccountGroups
		{
			get
			{
				if (_AccountInAccountGroups == null)
					_AccountInAccountGroups = new AccountInAccountGroupCollectionForAccountGroup(_BusinessCore, "AccountInAccountGroupsForAccountGroup", this);
				return _AccountInAccountGroups;
			}
		}

		/// <summary>
		/// Libovolny udaj, ktery si ke skupine ulozi volajici (neuklada se).
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Novy drzitel prav se ulozi pred skupinou.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (_RightsHolder != null && !IsSignedAsDeleted)
				_RightsHolder.Save(CheckVersion);
			base.SaveAttrs(CheckVersion);
		}

		public override string ToString()
		{
			return Name;
		}

		public AccountGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public AccountGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public AccountGroup(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
