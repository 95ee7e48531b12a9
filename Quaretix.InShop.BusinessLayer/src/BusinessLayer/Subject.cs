using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Subjekt uctu (tabulka Subject): osoba nebo firma s kontaktni adresou.
	/// </summary>
	public class Subject : BaseBusinessObject
	{
		private SubjectAttributes _Attributes = new SubjectAttributes();
		private Address _ContactAddress = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SubjectAttributes(); }

		public int IDSubject
		{
			get { CheckAttributes("IDSubject"); return _Attributes.IDSubject; }
			set { _Attributes.IDSubject = SetAttrribute(ref _Attributes.IDSubject, value); }
		}

		/// <summary>
		/// Kontaktni adresa (jmeno, prijmeni); null = zadna.
		/// </summary>
		public Address ContactAddress
		{
			get { CheckAttributes("IDContactAddress"); return _ContactAddress = (Address)GetPropertyValue("ContactAddress", _ContactAddress, _Attributes.IDContactAddress); }
			set { _ContactAddress = (Address)SetProperty(_ContactAddress, value, ref _Attributes.IDContactAddress, value != null ? value.IDAddress : int.MinValue); }
		}

		public Subject(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Subject(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Subject(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
