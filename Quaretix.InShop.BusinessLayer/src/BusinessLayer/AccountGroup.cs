using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Skupina uctu (tabulka AccountGroup).
	/// </summary>
	public class AccountGroup : BaseBusinessObject
	{
		private AccountGroupAttributes _Attributes = new AccountGroupAttributes();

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

		public AccountGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public AccountGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public AccountGroup(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
