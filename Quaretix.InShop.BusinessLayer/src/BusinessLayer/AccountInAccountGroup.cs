/*
 * Business object for one row that links an account to an account group. ID getters first call
 * CheckAttributes for their field, and ID setters go through SetAttrribute. Account and
 * AccountGroup are loaded through GetPropertyValue from the stored ID and cached in a field.
 * Setting either one writes its ID into the attributes, or int.MinValue for null, so the object
 * and its ID stay in step.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Clenstvi uctu ve skupine uctu (tabulka AccountInAccountGroup).
	/// </summary>
	public class AccountInAccountGroup : BaseBusinessObject
	{
		/// <summary>
		/// Created at once; CreateAttributes builds a new set only when this one is null.
		/// </summary>
		private AccountInAccountGroupAttributes _Attributes = new AccountInAccountGroupAttributes();
		private Account _Account = null;
		private AccountGroup _AccountGroup = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new AccountInAccountGroupAttributes(); }

		public int IDAccountInAccountGroup
		{
			get { CheckAttributes("IDAccountInAccountGroup"); return _Attributes.IDAccountInAccountGroup; }
			set { _Attributes.IDAccountInAccountGroup = SetAttrribute(ref _Attributes.IDAccountInAccountGroup, value); }
		}

		public int IDAccount
		{
			get { CheckAttributes("IDAccount"); return _Attributes.IDAccount; }
			set { _Attributes.IDAccount = SetAttrribute(ref _Attributes.IDAccount, value); }
		}

		public Account Account
		{
			// The loaded account is cached in _Account and passed back to GetPropertyValue on
			// later reads.
			get { CheckAttributes("IDAccount"); return _Account = (Account)GetPropertyValue("Account", _Account, _Attributes.IDAccount); }
			// Assigning null stores int.MinValue as IDAccount, the same unset value the attributes
			// start with.
			set { _Account = (Account)SetProperty(_Account, value, ref _Attributes.IDAccount, value != null ? value.IDAccount : int.MinValue); }
		}

		public int IDAccountGroup
		{
			get { CheckAttributes("IDAccountGroup"); return _Attributes.IDAccountGroup; }
			set { _Attributes.IDAccountGroup = SetAttrribute(ref _Attributes.IDAccountGroup, value); }
		}

		public AccountGroup AccountGroup
		{
			get { CheckAttributes("IDAccountGroup"); return _AccountGroup = (AccountGroup)GetPropertyValue("AccountGroup", _AccountGroup, _Attributes.IDAccountGroup); }
			set { _AccountGroup = (AccountGroup)SetProperty(_AccountGroup, value, ref _Attributes.IDAccountGroup, value != null ? value.IDAccountGroup : int.MinValue); }
		}

		/// <summary>
		/// Three ways to build the object: by primary key, from loaded ObjectData for a named
		/// property, or as a new empty row.
		/// </summary>
		public AccountInAccountGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public AccountInAccountGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public AccountInAccountGroup(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
