using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.ShopManager.TempProductReservations
{
	/// <summary>
	/// In-memory stock reservation for one cart line; while in a list, every change of Amount must
	/// go through that list's counter.
	/// </summary>
	class ProductReservation
	{
		/// <summary>
		/// Identifikator rezervace.
		/// </summary>
		public System.Guid Guid { get; } = System.Guid.NewGuid();

		/// <summary>
		/// Odkaz na dalsi stejnou rezervaci zaregistrovanou v poctu rezervaci jako pending.
		/// </summary>
		private ProductReservation _PendingReservation;

		/// <summary>
		/// Kolekce rezervaci stejneho produktu.
		/// </summary>
		private ProductReservationList _InList;

		/// <summary>
		/// Rezervovane mnozstvi produktu.
		/// </summary>
		private double _Amount;

		/// <summary>
		/// Odkaz na rezervaci v databazi.
		/// </summary>
		public long IDReservation;

		/// <summary>
		/// Kod produktu, ktery se rezervuje.
		/// </summary>
		public int IDProduct;

		/// <summary>
		/// Identifikator radku v kosiku.
		/// </summary>
		public int IDCartItem;

		/// <summary>
		/// Cas vytvoreni rezervace v databazi.
		/// </summary>
		public DateTime CreatedOn;

		/// <summary>
		/// Cas platnosti rezervace.
		/// </summary>
		public DateTime ValidTo;

		/// <summary>
		/// Priznak, zda se ma odebrat z kosiku po uplynuti platnosti.
		/// </summary>
		public bool RemoveFromCartOnExpire;

		/// <summary>
		/// Priznak, zda je rezervace zrusena.
		/// </summary>
		public bool Cancelled;

		/// <summary>
		/// Primo se neprirazuje.
		/// </summary>
		public double Amount
		{
			get
			{
				return _Amount;
			}
			private set
			{
				_Amount = value;
			}
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public ProductReservation(ProductReservationList inList, int idProduct, int idCartItem, double amount, TimeSpan validity, bool removeFromCart)
		{
			_InList = inList;
			IDProduct = idProduct;
			IDCartItem = idCartItem;
			_Amount = amount;
			ValidTo = DateTime.Now + validity;
			RemoveFromCartOnExpire = removeFromCart;
			// nejprve se nastavi inList, protoze to je dulezite 
			// pro GetProductReservationCountsAccumulators
			if (_InList != null)
				_InList.AddAmount(amount);
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		public ProductReservation(long idReservation, int idProduct, int idCartItem, DateTime createdOn, DateTime validTo, double amount, bool removeFromCart)
		{
			IDReservation = idReservation;
			IDProduct = idProduct;
			IDCartItem = idCartItem;
			CreatedOn = createdOn;
			ValidTo = validTo;
			// This constructor does not touch any counter; the list's Add counts it when InList is
			// still null.
			Amount = amount;
			RemoveFromCartOnExpire = removeFromCart;
		}

		/// <summary>
		/// Odkaz na kolekci, kde je rezervace zarazena.
		/// </summary>
		public ProductReservationList InList
		{
			get
			{
				return _InList;
			}
			set
			{
				_InList = value;
			}
		}

		/// <summary>
		/// Nastaveni nove hodnoty rezervace.
		/// </summary>
		public void UpdateAmount(double newValue)
		{
			// tento rozdil urcuje, do jake miry se zmenil pocitadlo rezervaci
			var difValue = newValue - _Amount;
			_Amount = newValue;
			if (_InList != null)
			{
				_InList.AddAmount(difValue);
			}
		}

		/// <summary>
		/// Odkaz na zaregistrovanou kopii rezervace pending-ajici
		/// v pocitadlu rezervaci. 
		/// </summary>
		internal void RegisterPending(ProductReservation pendingReservation)
		{
			_PendingReservation = pendingReservation;
		}

		/// <summary>
		/// Test, zda je rezervace platna.
		/// </summary>
		internal bool IsValid()
		{
			return !Cancelled && ValidTo > DateTime.Now;
		}
	}

	/// <summary>
	/// Kolekce rezervaci s pocitadlem rezervaci pending.
	/// </summary>
	class PendingReservationList : ConcurrentDictionary<System.Guid, ProductReservation>
	{
		/// <summary>
		/// Pridani rezervace do kolekce.
		/// </summary>
		public bool Add(ProductReservation reservation)
		{
			// The amount is added before TryAdd, so a duplicate Guid still raises the sum.
			AddAmount(reservation.Amount);
			return TryAdd(reservation.Guid, reservation);
		}

		/// <summary>
		/// Odstraneni rezervace.
		/// </summary>
		public void Remove(ProductReservation reservation)
		{
			ProductReservation r;
			if (TryRemove(reservation.Guid, out r))
			{
				// Subtracts the amount of the passed object, which should match the one stored.
				AddAmount(-reservation.Amount);
			}
		}

		/// <summary>
		/// Pocitadlo pending rezervaci.
		/// </summary>
		Misc.Cache.LockDouble _AmountSum = new Misc.Cache.LockDouble(0);

		/// <summary>
		/// Metoda pro modifikaci pocitadla rezervaci.
		/// Nejpouzivanejsi asi ale bude modifikace z PendingReservationList.Remove.
		/// </summary>
		public void AddAmount(double amount)
		{
			_AmountSum.Add(amount);
		}

		/// <summary>
		/// Pocitadlo rezervaci.
		/// </summary>
		public double AmountSum
		{
			get
			{
				return _AmountSum.Value;
			}
		}
	}

	/// <summary>
	/// Kolekce rezervaci stejneho produktu.
	/// </summary>
	class ProductReservationList : ConcurrentDictionary<int, ProductReservation>
	{
		/// <summary>
		/// Identifikator produktu.
		/// </summary>
		public int IDProduct { get; private set; }

		/// <summary>
		/// Kolekce rezervaci stejneho produktu, ktera vsak jeste neni platna.
		/// V momente zapisu do databaze rezervace neni jeste platna, to nastane 
		/// az RegisterProductReservation v session, to je WorkaroundForGetAmountLockFail,
		/// ktera probiha absolutne prvni v opravdovem COMMIT, rucni je dalsi.
		/// Z tohoto dosud neaktivni seznamu se vytahne relevantni rezervace na
		/// to, aby se nemusela cist z databaze.
		/// </summary>
		PendingReservationList _PendingReservations;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public ProductReservationList(int idProduct)
		{
			IDProduct = idProduct;
		}

		/// <summary>
		/// Pridani rezervace do kolekce.
		/// </summary>
		public bool Add(ProductReservation reservation)
		{
			if (reservation.InList == null)
			{
				// bypass, implicitne se nastavi pocitadlo, 
				// jinak by se obchazel konstruktor ProductReservation
				reservation.InList = this;
				AddAmount(reservation.Amount);
			}
			try
			{
				// Keyed by cart item, so a second reservation for the same line is refused, yet
				// its amount was already counted.
				return TryAdd(reservation.IDCartItem, reservation);
			}
			finally
			{
				// nejspis nechat (nemelo by se tu stat, ale pro jistotu)
				CancelPending(reservation);
			}
		}

		/// <summary>
		/// Odstraneni rezervace z kolekce.
		/// </summary>
		public void Remove(ProductReservation reservation)
		{
			// Cancelled is set on the passed object even when nothing is removed.
			reservation.Cancelled = true;
			ProductReservation r;
			if (TryRemove(reservation.IDCartItem, out r))
			{
				r.Cancelled = true;
				// tady se implicitne modif. pocitadlo, 
				// jinak by se obchazel UpdateAmount
				r.UpdateAmount(0);
			}
		}

		/// <summary>
		/// Pridani rezervace jako pending.
		/// </summary>
		public bool AddPending(ProductReservation reservation)
		{
			// Created lazily without a lock, so two first calls at once could each create a list.
			if (_PendingReservations == null)
				_PendingReservations = new PendingReservationList();
			return _PendingReservations.Add(reservation);
		}

		/// <summary>
		/// Zruseni rezervace jako pending.
		/// </summary>
		public void CancelPending(ProductReservation reservation)
		{
			if (_PendingReservations != null)
				_PendingReservations.Remove(reservation);
		}
		/// <summary>
		/// Pocitadlo rezervaci.
		/// </summary>
		Misc.Cache.LockDouble _AmountSum = new Misc.Cache.LockDouble(0d);

		/// <summary>
		/// Metoda pro modifikaci pocitadla rezervaci.
		/// Zejmena metoda UpdateAmount ho pouziva.
		/// </summary>
		public void AddAmount(double amount)
		{
			_AmountSum.Add(amount);
		}

		/// <summary>
		/// Pocitadlo rezervaci.
		/// </summary>
		public double AmountSum
		{
			get
			{
				return _AmountSum.Value;
			}
		}

		/// <summary>
		/// Pocitadlo pending rezervaci.
		/// </summary>
		public double PendingAmountSum
		{
			get
			{
				if (_PendingReservations != null)
					return _PendingReservations.AmountSum;
				return 0;
			}
		}
	}
}
