using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Adresa (tabulka Address); kontaktni adresa subjektu nese jmeno a prijmeni osoby.
	/// </summary>
	public class Address : BaseBusinessObject
	{
		private AddressAttributes _Attributes = new AddressAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new AddressAttributes(); }

		public int IDAddress
		{
			get { CheckAttributes("IDAddress"); return _Attributes.IDAddress; }
			set { _Attributes.IDAddress = SetAttrribute(ref _Attributes.IDAddress, value); }
		}

		public string FirstName
		{
			get { CheckAttributes("FirstName"); return _Attributes.FirstName; }
			set { _Attributes.FirstName = SetAttrribute(ref _Attributes.FirstName, value); }
		}

		public string Surname
		{
			get { CheckAttributes("Surname"); return _Attributes.Surname; }
			set { _Attributes.Surname = SetAttrribute(ref _Attributes.Surname, value); }
		}

		public Address(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Address(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Address(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
