using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Svazani dvou vyrobku (tabulka CoupledProduct): k vyrobku IDProduct patri vyrobek IDCoupledProduct s
	/// vyznamem Significance (EnumCoupledSignficance, kombinace priznaku). Automaticke seskupovani vyrobku
	/// zaklada svazani hlavniho vyrobku skupiny s jejimi cleny (Autocreated).
	/// </summary>
	public class CoupledProduct : BaseBusinessObject
	{
		/// <summary>
		/// Vyznam svazani vyrobku (CoupledProduct.Significance), kombinace priznaku: nakup, prodej a
		/// web; svazani automatickeho seskupovani ma vsechny tri (7 = cspUpload). Dalsi druhy svazani:
		/// hlavni vyrobek, souvisejici a nezbytne prislusenstvi. Cisla jsou ulozena v databazi, nemenit.
		/// </summary>
		[Flags]
		public enum EnumCoupledSignficance
		{
			Purchase = 1,
			Sale = 2,
			Web = 4,
			cspUpload = Purchase | Sale | Web,
			cspMain = 8,
			cspRelated = 16,
			cspNeeded = 32
		}

		private CoupledProductAttributes _Attributes = new CoupledProductAttributes();
		private Product _Product = null;
		private Product _CoupledProductItem = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new CoupledProductAttributes(); }

		public int IDRow
		{
			get { CheckAttributes("IDRow"); return _Attributes.IDRow; }
			set { _Attributes.IDRow = SetAttrribute(ref _Attributes.IDRow, value); }
		}

		public int IDProduct
		{
			get { CheckAttributes("IDProduct"); return _Attributes.IDProduct; }
			set { _Attributes.IDProduct = SetAttrribute(ref _Attributes.IDProduct, value); }
		}

		public int IDCoupledProduct
		{
			get { CheckAttributes("IDCoupledProduct"); return _Attributes.IDCoupledProduct; }
			set { _Attributes.IDCoupledProduct = SetAttrribute(ref _Attributes.IDCoupledProduct, value); }
		}

		public int Significance
		{
			get { CheckAttributes("Significance"); return _Attributes.Significance; }
			set { _Attributes.Significance = SetAttrribute(ref _Attributes.Significance, value); }
		}

		public bool Autocreated
		{
			get { CheckAttributes("Autocreated"); return _Attributes.Autocreated; }
			set { _Attributes.Autocreated = SetAttrribute(ref _Attributes.Autocreated, value); }
		}

		public Product Product
		{
			get { return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct); }
			set { _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue); }
		}

		public Product CoupledProductItem
		{
			get { return _CoupledProductItem = (Product)GetPropertyValue("CoupledProductItem", _CoupledProductItem, IDCoupledProduct); }
			set { _CoupledProductItem = (Product)SetProperty(_CoupledProductItem, value, ref _Attributes.IDCoupledProduct, value != null ? value.IDProduct : int.MinValue); }
		}

		public CoupledProduct(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public CoupledProduct(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public CoupledProduct(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
