using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Cenik (tabulka PriceList).
	/// </summary>
	public class PriceList : ISObjectBase
	{
		private PriceListAttributes _Attributes = new PriceListAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new PriceListAttributes(); }

		public int IDPriceList
		{
			get { CheckAttributes("IDPriceList"); return _Attributes.IDPriceList; }
			set { _Attributes.IDPriceList = SetAttrribute(ref _Attributes.IDPriceList, value); }
		}

		public string Name
		{
			get { CheckAttributes("Name"); return _Attributes.Name; }
			set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
		}

		public PriceList(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public PriceList(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public PriceList(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
