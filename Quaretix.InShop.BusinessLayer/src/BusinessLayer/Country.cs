using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Zeme (tabulka Country).
	/// </summary>
	public class Country : ISObjectBase
	{
		private CountryAttributes _Attributes = new CountryAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new CountryAttributes(); }

		public int IDCountry
		{
			get { CheckAttributes("IDCountry"); return _Attributes.IDCountry; }
			set { _Attributes.IDCountry = SetAttrribute(ref _Attributes.IDCountry, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public Country(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Country(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Country(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
