using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Drzitel prav a slev (tabulka RightsHolder): ucet, skupina uctu nebo role. Slevy jsou k nemu
	/// prirazeny tabulkou DiscountForRightsHolder: osobni sleva (EnumDiscountType.Personal), specialni sleva na
	/// kategorii (Special) a slevy cen kategorie (BuyingPrice, RecommendedPrice, MinBuyingPrice).
	/// </summary>
	public class RightsHolder : BaseBusinessObject
	{
		private RightsHolderAttributes _Attributes = new RightsHolderAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new RightsHolderAttributes(); }

		public int IDRightsHolder
		{
			get { CheckAttributes("IDRightsHolder"); return _Attributes.IDRightsHolder; }
			set { _Attributes.IDRightsHolder = SetAttrribute(ref _Attributes.IDRightsHolder, value); }
		}

		/// <summary>
		/// Druh drzitele: 1 ucet, 2 skupina uctu, 3 role.
		/// </summary>
		public short RightsHolderType
		{
			get { CheckAttributes("RightsHolderType"); return _Attributes.RightsHolderType; }
			set { _Attributes.RightsHolderType = SetAttrribute(ref _Attributes.RightsHolderType, value); }
		}

		private const string FIND_DISCOUNT = "SELECT D.intIDDiscount FROM Discount D INNER JOIN DiscountForRightsHolder R ON R.intIDDiscount = D.intIDDiscount WHERE R.intIDRightsHolder = @intIDRightsHolder AND D.intDiscountType = @intDiscountType AND (@intIDLevel IS NULL OR D.intIDLevel = @intIDLevel)";

		// slevy pridane nebo odebrane pred ulozenim (klic: druh slevy a kategorie)
		private Dictionary<string, Discount> _Discounts = new Dictionary<string, Discount>();
		private List<Discount> _RemovedDiscounts = new List<Discount>();

		private static string DiscountKey(EnumDiscountType Type, int IDLevel)
		{
			return ((int)Type).ToString() + "/" + IDLevel.ToString();
		}

		/// <summary>
		/// Sleva drzitele daneho druhu (pro kategorii IDLevel, int.MinValue = bez kategorie), jinak null.
		/// </summary>
		private Discount GetDiscount(EnumDiscountType Type, int IDLevel)
		{
			string key = DiscountKey(Type, IDLevel);
			Discount discount;
			if (_Discounts.TryGetValue(key, out discount))
				return discount;
			if (IsNew)
				return null;
			object id = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, FIND_DISCOUNT,
				new SqlParameter("@intIDRightsHolder", PrimaryKey),
				new SqlParameter("@intDiscountType", (short)Type),
				new SqlParameter("@intIDLevel", SqlDbType.Int) { Value = IDLevel == int.MinValue ? (object)DBNull.Value : IDLevel });
			discount = id == null || id is DBNull ? null : new Discount(_BusinessCore, Convert.ToInt32(id));
			_Discounts[key] = discount;
			return discount;
		}

		/// <summary>
		/// Nova sleva drzitele; k drziteli se priradi pri svem ulozeni.
		/// </summary>
		private Discount AddDiscount(EnumDiscountType Type, int IDLevel)
		{
			Discount discount = _BusinessCore.CreateDiscount();
			discount.DiscountType = (short)Type;
			discount.IDLevel = IDLevel;
			discount.AssignToRightsHolder(this);
			_Discounts[DiscountKey(Type, IDLevel)] = discount;
			return discount;
		}

		/// <summary>
		/// Odebere slevu drzitele; smaze se pri ulozeni drzitele (nebo objektu, ktery ho nese).
		/// </summary>
		private void RemoveDiscount(EnumDiscountType Type, int IDLevel)
		{
			Discount discount = GetDiscount(Type, IDLevel);
			if (discount != null && !discount.IsNew)
				_RemovedDiscounts.Add(discount);
			_Discounts[DiscountKey(Type, IDLevel)] = null;
		}

		/// <summary>
		/// Osobni sleva drzitele, jinak null.
		/// </summary>
		public Discount PersonalDiscount
		{
			get { return GetDiscount(EnumDiscountType.Personal, int.MinValue); }
		}

		public Discount AddPersonalDiscount()
		{
			return AddDiscount(EnumDiscountType.Personal, int.MinValue);
		}

		public void RemovePersonalDiscount()
		{
			RemoveDiscount(EnumDiscountType.Personal, int.MinValue);
		}

		/// <summary>
		/// Specialni sleva drzitele na kategorii, jinak null.
		/// </summary>
		public Discount GetSpecialDiscountForLevel(Level level)
		{
			return GetDiscount(EnumDiscountType.Special, level.IDLevel);
		}

		public Discount AddSpecialDiscountForLevel(Level level)
		{
			return AddDiscount(EnumDiscountType.Special, level.IDLevel);
		}

		public void RemoveSpecialDiscountForLevel(Level level)
		{
			RemoveDiscount(EnumDiscountType.Special, level.IDLevel);
		}

		/// <summary>
		/// Sleva ceny kategorie daneho druhu (nakupni, doporucena, minimalni nakupni cena), jinak null.
		/// </summary>
		public Discount GetDiscountForLevel(Level level, EnumDiscountType DiscountType)
		{
			return GetDiscount(DiscountType, level.IDLevel);
		}

		public Discount AddDiscountForLevel(Level level, EnumDiscountType DiscountType)
		{
			return AddDiscount(DiscountType, level.IDLevel);
		}

		/// <summary>
		/// Po zapisu drzitele smaze odebrane slevy.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs(CheckVersion);
			foreach (Discount discount in _RemovedDiscounts)
			{
				discount.SignedAsDeleted();
				discount.Save(false);
			}
			_RemovedDiscounts.Clear();
		}

		public RightsHolder(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public RightsHolder(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public RightsHolder(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
