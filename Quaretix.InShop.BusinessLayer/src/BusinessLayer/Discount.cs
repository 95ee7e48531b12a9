/*
 * Wraps a discount or surcharge record held in DiscountAttributes and adds a deferred assignment
 * to a rights holder. AssignToRightsHolder only remembers the holder in _NewRightsHolder. The
 * DiscountForRightsHolder link is written inside the SaveAttrs override, after the discount itself
 * has been saved. The same override removes all link rows of a saved discount that is marked
 * deleted, and it does so before the base save runs. Plain properties are read through
 * CheckAttributes and written through SetAttrribute.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Sleva nebo priplatek (tabulka Discount). DiscountType je EnumDiscountType (priplatky maji typ nad
	/// 100); Value je procento, u absolutni slevy (IsAbsolute) castka bez DPH a ValueWithVat castka s DPH.
	/// Objemova sleva plati pro cenu kosiku od MinimumPrice do MaximumPrice; sleva na kategorii ma IDLevel.
	/// </summary>
	public partial class Discount : ISObjectBase
	{
		private DiscountAttributes _Attributes = new DiscountAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new DiscountAttributes(); }

		public int IDDiscount
		{
			get { CheckAttributes("IDDiscount"); return _Attributes.IDDiscount; }
			set { _Attributes.IDDiscount = SetAttrribute(ref _Attributes.IDDiscount, value); }
		}

		public short DiscountType
		{
			get { CheckAttributes("DiscountType"); return _Attributes.DiscountType; }
			set { _Attributes.DiscountType = SetAttrribute(ref _Attributes.DiscountType, value); }
		}

		public double Value
		{
			get { CheckAttributes("Value"); return _Attributes.Value; }
			set { _Attributes.Value = SetAttrribute(ref _Attributes.Value, value); }
		}

		public double ValueWithVat
		{
			get { CheckAttributes("ValueWithVat"); return _Attributes.ValueWithVat; }
			set { _Attributes.ValueWithVat = SetAttrribute(ref _Attributes.ValueWithVat, value); }
		}

		public bool IsAbsolute
		{
			get { CheckAttributes("IsAbsolute"); return _Attributes.IsAbsolute; }
			set { _Attributes.IsAbsolute = SetAttrribute(ref _Attributes.IsAbsolute, value); }
		}

		public bool CustomerDiscount
		{
			get { CheckAttributes("CustomerDiscount"); return _Attributes.CustomerDiscount; }
			set { _Attributes.CustomerDiscount = SetAttrribute(ref _Attributes.CustomerDiscount, value); }
		}

		public double MinimumPrice
		{
			get { CheckAttributes("MinimumPrice"); return _Attributes.MinimumPrice; }
			set { _Attributes.MinimumPrice = SetAttrribute(ref _Attributes.MinimumPrice, value); }
		}

		public double MaximumPrice
		{
			get { CheckAttributes("MaximumPrice"); return _Attributes.MaximumPrice; }
			set { _Attributes.MaximumPrice = SetAttrribute(ref _Attributes.MaximumPrice, value); }
		}

		public int IDLevel
		{
			get { CheckAttributes("IDLevel"); return _Attributes.IDLevel; }
			set { _Attributes.IDLevel = SetAttrribute(ref _Attributes.IDLevel, value); }
		}

		public DateTime ValidSince
		{
			get { CheckAttributes("ValidSince"); return _Attributes.ValidSince; }
			set { _Attributes.ValidSince = SetAttrribute(ref _Attributes.ValidSince, value); }
		}

		public DateTime ValidThru
		{
			get { CheckAttributes("ValidThru"); return _Attributes.ValidThru; }
			set { _Attributes.ValidThru = SetAttrribute(ref _Attributes.ValidThru, value); }
		}

		/// <summary>
		/// Holder waiting to be linked on the next save; null means no link is pending.
		/// </summary>
		private RightsHolder _NewRightsHolder = null;

		/// <summary>
		/// Slevu priradi drziteli prav pri jejim ulozeni (DiscountForRightsHolder).
		/// </summary>
		internal void AssignToRightsHolder(RightsHolder Holder)
		{
			// Only stores the reference and writes nothing now. A second call before saving
			// replaces the first holder, and passing null cancels the pending link.
			_NewRightsHolder = Holder;
		}

		/// <summary>
		/// Smazana sleva smaze i sva prirazeni drzitelum; nove prirazena se drziteli priradi po zapisu
		/// (novy drzitel se ulozi pred ni).
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			// Skipped for a new discount, so the DELETE only runs with the key of a discount that
			// has already been saved. It runs before base.SaveAttrs, so the link rows are removed
			// before the discount's own row is handled.
			if (IsSignedAsDeleted && !IsNew)
				_BusinessCore.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.Text, "DELETE FROM DiscountForRightsHolder WHERE intIDDiscount = @intIDDiscount",
					new System.Data.SqlClient.SqlParameter("@intIDDiscount", PrimaryKey));
			base.SaveAttrs(CheckVersion);
			// Runs after the base save, so the link reads the discount's key only once the
			// discount has been written. A deleted discount never gets a link, and in that case
			// its pending holder stays set.
			if (_NewRightsHolder != null && !IsSignedAsDeleted)
			{
				// A new holder is saved first for the same reason. The RightsHolder setter copies
				// IDRightsHolder at the moment of assignment, so an unsaved holder would hand the
				// link a key that was never written.
				if (_NewRightsHolder.IsNew)
					_NewRightsHolder.Save(CheckVersion);
				DiscountForRightsHolder link = new DiscountForRightsHolder(_BusinessCore);
				link.Discount = this;
				link.RightsHolder = _NewRightsHolder;
				link.Save(CheckVersion);
				// Clearing the pending holder stops a later save from inserting a second,
				// duplicate link.
				_NewRightsHolder = null;
			}
		}

		public Discount(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public Discount(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public Discount(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
