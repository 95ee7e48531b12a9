using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.OrderGifts
{
	/// <summary>
	/// Cenove pasmo darku k objednavce (tabulka OrderGiftRange): od ceny objednavky s DPH
	/// MinOrderPriceWithVat (do zacatku dalsiho pasma) si zakaznik vybere darek. Darky vybrane rucne jsou
	/// GiftProducts; pri automatickem vyberu je nabidne obchod z urovne Level v cenovem rozpeti, nejvyse
	/// MaxCount, serazene podle Ordering (IsDesc) nebo nahodne. Ulozeni pasma ulozi i jeho darky.
	/// </summary>
	public class OrderGiftRange : BaseBusinessObject
	{
		/// <summary>
		/// Zpusob vyberu darku pasma.
		/// </summary>
		public enum EnumOrderGiftSelection
		{
			Manual = 0,
			Auto = 1
		}

		private OrderGiftRangeAttributes _Attributes = new OrderGiftRangeAttributes();
		private Level _Level = null;
		private OrderGiftProductCollection _GiftProducts = null;

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new OrderGiftRangeAttributes(); }

		public int IDOrderGiftRange
		{
			get { CheckAttributes("IDOrderGiftRange"); return _Attributes.IDOrderGiftRange; }
			set { _Attributes.IDOrderGiftRange = SetAttrribute(ref _Attributes.IDOrderGiftRange, value); }
		}

		public bool Enabled
		{
			get { CheckAttributes("Enabled"); return _Attributes.Enabled; }
			set { _Attributes.Enabled = SetAttrribute(ref _Attributes.Enabled, value); }
		}

		public double MinOrderPriceWithVat
		{
			get { CheckAttributes("MinOrderPriceWithVat"); return _Attributes.MinOrderPriceWithVat; }
			set { _Attributes.MinOrderPriceWithVat = SetAttrribute(ref _Attributes.MinOrderPriceWithVat, value); }
		}

		public EnumOrderGiftSelection SelectionType
		{
			get { CheckAttributes("SelectionType"); return (EnumOrderGiftSelection)_Attributes.SelectionType; }
			set { _Attributes.SelectionType = SetAttrribute(ref _Attributes.SelectionType, (int)value); }
		}

		public int IDLevel
		{
			get { CheckAttributes("IDLevel"); return _Attributes.IDLevel; }
			set { _Attributes.IDLevel = SetAttrribute(ref _Attributes.IDLevel, value); }
		}

		/// <summary>
		/// Uroven, ze ktere se darky vybiraji automaticky; null = nevybrana.
		/// </summary>
		public Level Level
		{
			get { return _Level = (Level)GetPropertyValue("Level", _Level, IDLevel); }
			set { _Level = (Level)SetProperty(_Level, value, ref _Attributes.IDLevel, value != null ? value.IDLevel : int.MinValue); }
		}

		public bool IncludeForbidden
		{
			get { CheckAttributes("IncludeForbidden"); return _Attributes.IncludeForbidden; }
			set { _Attributes.IncludeForbidden = SetAttrribute(ref _Attributes.IncludeForbidden, value); }
		}

		public bool IncludeHidden
		{
			get { CheckAttributes("IncludeHidden"); return _Attributes.IncludeHidden; }
			set { _Attributes.IncludeHidden = SetAttrribute(ref _Attributes.IncludeHidden, value); }
		}

		public double MinProductPriceWithVat
		{
			get { CheckAttributes("MinProductPriceWithVat"); return _Attributes.MinProductPriceWithVat; }
			set { _Attributes.MinProductPriceWithVat = SetAttrribute(ref _Attributes.MinProductPriceWithVat, value); }
		}

		public double MaxProductPriceWithVat
		{
			get { CheckAttributes("MaxProductPriceWithVat"); return _Attributes.MaxProductPriceWithVat; }
			set { _Attributes.MaxProductPriceWithVat = SetAttrribute(ref _Attributes.MaxProductPriceWithVat, value); }
		}

		/// <summary>
		/// Nejvyssi pocet automaticky nabizenych darku; int.MinValue = nenastaveno.
		/// </summary>
		public int MaxCount
		{
			get { CheckAttributes("MaxCount"); return _Attributes.MaxCount; }
			set { _Attributes.MaxCount = SetAttrribute(ref _Attributes.MaxCount, value); }
		}

		public bool Random
		{
			get { CheckAttributes("Random"); return _Attributes.Random; }
			set { _Attributes.Random = SetAttrribute(ref _Attributes.Random, value); }
		}

		/// <summary>
		/// Razeni automaticky vybranych darku ("price", "name").
		/// </summary>
		public string Ordering
		{
			get { CheckAttributes("Ordering"); return _Attributes.Ordering; }
			set { _Attributes.Ordering = SetAttrribute(ref _Attributes.Ordering, value); }
		}

		public bool IsDesc
		{
			get { CheckAttributes("IsDesc"); return _Attributes.IsDesc; }
			set { _Attributes.IsDesc = SetAttrribute(ref _Attributes.IsDesc, value); }
		}

		/// <summary>
		/// Rucne vybrane darky pasma (kolekce OrderGiftProducts).
		/// </summary>
		public OrderGiftProductCollection GiftProducts
		{
			get
			{
				if (_GiftProducts == null)
				{
					_GiftProducts = new OrderGiftProductCollection(_BusinessCore, "OrderGiftProducts", this);
					_GiftProducts.ManuallyFilled = IsNew;
				}
				return _GiftProducts;
			}
		}

		/// <summary>
		/// Prida vyrobek mezi darky pasma a vrati jeho darek; vyrobek, ktery uz darkem je, se znovu
		/// neprida (vrati se jeho darek).
		/// </summary>
		public OrderGiftProduct AddGiftProduct(Product product)
		{
			for (int i = 0; i < GiftProducts.Count; i++)
				if (GiftProducts[i].IDProduct == product.IDProduct)
					return GiftProducts[i];
			OrderGiftProduct giftProduct = new OrderGiftProduct(_BusinessCore);
			giftProduct.Product = product;
			GiftProducts.Add(giftProduct);
			return giftProduct;
		}

		/// <summary>
		/// Pasmo se uklada pred svymi darky (doplni jim svuj klic); smazane pasmo smaze i darky.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (IsSignedAsDeleted)
			{
				if (!IsNew)
					GiftProducts.ClearItems();
				GiftProducts.SaveCollection(CheckVersion);
				base.SaveAttrs(CheckVersion);
				return;
			}
			base.SaveAttrs(CheckVersion);
			if (_GiftProducts != null)
			{
				for (int i = 0; i < _GiftProducts.Count; i++)
					if (_GiftProducts[i].IDOrderGiftRange != IDOrderGiftRange)
						_GiftProducts[i].IDOrderGiftRange = IDOrderGiftRange;
				_GiftProducts.SaveCollection(CheckVersion);
			}
		}

		public OrderGiftRange(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public OrderGiftRange(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public OrderGiftRange(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
