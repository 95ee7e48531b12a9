/*
 * Business object for one login session of an account, keyed by IDSession. It records the account,
 * the creation time, the machine name and an optional nest. The key, the account and the creation
 * time can only be read from outside, and only UserNest can change after creation. The constructor
 * that takes an Account fills in the account link and the current machine name for a new session.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Prihlaseni uctu (tabulka Session), vznika pri BusinessCore.Login.
	/// </summary>
	public class Session : BaseBusinessObject
	{
		private SessionAttributes _Attributes = new SessionAttributes();
		private Account _UserAccount = null;
		private Nest _UserNest = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SessionAttributes(); }

		public int IDSession
		{
			get { CheckAttributes("IDSession"); return _Attributes.IDSession; }
		}

		public int IDAccount
		{
			get { CheckAttributes("IDAccount"); return _Attributes.IDAccount; }
		}

		public DateTime Created
		{
			get { CheckAttributes("Created"); return _Attributes.Created; }
		}

		public Account UserAccount
		{
			// Resolved from IDAccount through GetPropertyValue and cached in _UserAccount.
			get { return _UserAccount = (Account)GetPropertyValue("UserAccount", _UserAccount, IDAccount); }
		}

		/// <summary>
		/// Hnizdo, ze ktereho uzivatel pracuje (Designer, vymena dat); null = nenastaveno.
		/// </summary>
		public Nest UserNest
		{
			get { return _UserNest = (Nest)GetPropertyValue("UserNest", _UserNest, _Attributes.IDNest); }
			// Assigning a nest stores its IDNest, and assigning null stores int.MinValue.
			set { _UserNest = (Nest)SetProperty(_UserNest, value, ref _Attributes.IDNest, value != null ? value.IDNest : int.MinValue); }
		}

		public Session(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Session(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		/// <summary>
		/// Nova session uctu na tomto pocitaci.
		/// </summary>
		public Session(BusinessCore inBusinessCore, Account UserAccount) : base(inBusinessCore)
		{
			// A null account throws NullReferenceException when its IDAccount is read.
			_UserAccount = (Account)SetProperty(_UserAccount, UserAccount, ref _Attributes.IDAccount, UserAccount.IDAccount);
			_Attributes.MachineName = SetAttrribute(ref _Attributes.MachineName, Environment.MachineName);
		}
	}
}
