using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Jedno pravidlo docasne rezervace vyrobku vlozeneho do kosiku: pro koho plati (druh zakaznika,
	/// skupiny uctu; nic = vsichni), pro jake vyrobky (podminky ForProducts; zadne = vsechny), jak dlouho
	/// rezervace trva a zda vyprsela rezervace odebere polozku z kosiku. Vestavene pravidlo (BuiltIn) je
	/// zakladni pravidlo obchodu.
	/// </summary>
	public class TempProductReservationsSetting
	{
		public TempProductReservationsSetting()
		{
			Enabled = true;
			IntervalType = EnumTimeInterval.MINUTE;
			IntervalsCount = 30;
			ForAccountGroupsOnly = new List<AccountGroup>();
			ForProducts = new List<ProductCondition>();
		}

		public bool BuiltIn { get; set; }

		/// <summary>
		/// Podminky na vyrobek; pravidlo plati pro vyrobky, ktere splnuji vsechny (prazdne = vsechny vyrobky).
		/// </summary>
		public List<ProductCondition> ForProducts { get; set; }

		public bool Enabled { get; set; }

		/// <summary>
		/// Jen pro zakazniky daneho druhu, null = pro vsechny.
		/// </summary>
		public EnumAccountType? ForCustomersOnly { get; set; }

		/// <summary>
		/// Jen pro cleny nektere ze skupin, prazdne = bez omezeni.
		/// </summary>
		public List<AccountGroup> ForAccountGroupsOnly { get; set; }

		public EnumTimeInterval IntervalType { get; set; }

		public int IntervalsCount { get; set; }

		public bool RemoveFromCartOnExpire { get; set; }

		/// <summary>
		/// Doba platnosti rezervace.
		/// </summary>
		public TimeSpan GetReservationValidity()
		{
			switch (IntervalType)
			{
				case EnumTimeInterval.HOUR:
					return TimeSpan.FromHours(IntervalsCount);
				case EnumTimeInterval.DAY:
					return TimeSpan.FromDays(IntervalsCount);
				default:
					return TimeSpan.FromMinutes(IntervalsCount);
			}
		}

		/// <summary>
		/// Prepise pravidlo target hodnotami tohoto pravidla (podminky a skupiny jako kopie).
		/// </summary>
		public void CopyTo(TempProductReservationsSetting target)
		{
			target.Enabled = Enabled;
			target.BuiltIn = BuiltIn;
			target.ForCustomersOnly = ForCustomersOnly;
			target.ForAccountGroupsOnly = ForAccountGroupsOnly != null ? new List<AccountGroup>(ForAccountGroupsOnly) : new List<AccountGroup>();
			target.ForProducts = ForProducts != null ? ForProducts.ConvertAll(item => item.Clone()) : new List<ProductCondition>();
			target.IntervalType = IntervalType;
			target.IntervalsCount = IntervalsCount;
			target.RemoveFromCartOnExpire = RemoveFromCartOnExpire;
		}

		/// <summary>
		/// Jak uzce pravidlo vymezuje zakazniky: skupiny uctu 2, druh zakaznika 1 (obe 3), nic 0.
		/// </summary>
		private int customersSpecificity()
		{
			return (ForAccountGroupsOnly != null && ForAccountGroupsOnly.Count > 0 ? 2 : 0) + (ForCustomersOnly.HasValue ? 1 : 0);
		}

		private int productsSpecificity()
		{
			return ForProducts != null ? ForProducts.Count : 0;
		}

		/// <summary>
		/// Pravidlo vymezuje zakazniky uzeji nez other (ma skupiny, kde other ma jen druh, nebo ma druh, kde
		/// other nema nic).
		/// </summary>
		public bool IsMoreSpecificForCustomersThan(TempProductReservationsSetting other)
		{
			return customersSpecificity() > other.customersSpecificity();
		}

		/// <summary>
		/// Pravidlo vymezuje vyrobky uzeji nez other (vice podminek).
		/// </summary>
		public bool IsMoreSpecificForProductsThan(TempProductReservationsSetting other)
		{
			return productsSpecificity() > other.productsSpecificity();
		}

		/// <summary>
		/// Pravidlo vymezuje tytez zakazniky a tytez vyrobky jako other.
		/// </summary>
		public bool HasSameScopeAs(TempProductReservationsSetting other)
		{
			if (ForCustomersOnly != other.ForCustomersOnly)
				return false;
			List<int> groups = (ForAccountGroupsOnly ?? new List<AccountGroup>()).ConvertAll(item => item.IDAccountGroup);
			List<int> otherGroups = (other.ForAccountGroupsOnly ?? new List<AccountGroup>()).ConvertAll(item => item.IDAccountGroup);
			groups.Sort();
			otherGroups.Sort();
			if (string.Join(",", groups) != string.Join(",", otherGroups))
				return false;
			List<ProductCondition> products = ForProducts ?? new List<ProductCondition>();
			List<ProductCondition> otherProducts = other.ForProducts ?? new List<ProductCondition>();
			if (products.Count != otherProducts.Count)
				return false;
			foreach (ProductCondition condition in products)
				if (!otherProducts.Exists(item => item.IsSameAs(condition)))
					return false;
			return true;
		}

		/// <summary>
		/// Vyrobek splnuje vsechny podminky pravidla.
		/// </summary>
		public bool AppliesToProduct(Product product)
		{
			if (ForProducts != null)
				foreach (ProductCondition condition in ForProducts)
					if (!condition.IsValidFor(product))
						return false;
			return true;
		}

		/// <summary>
		/// Pravidlo plati pro ucet (druh zakaznika a clenstvi ve skupinach).
		/// </summary>
		public bool AppliesTo(Account account)
		{
			if (ForCustomersOnly.HasValue && (account == null || account.GetAccountType() != ForCustomersOnly.Value))
				return false;
			if (ForAccountGroupsOnly != null && ForAccountGroupsOnly.Count > 0)
			{
				if (account == null)
					return false;
				AccountGroupCollection groups = account.AccountGroupCollection;
				for (int i = 0; i < groups.Count; i++)
					foreach (AccountGroup group in ForAccountGroupsOnly)
						if (groups[i].IDAccountGroup == group.IDAccountGroup)
							return true;
				return false;
			}
			return true;
		}
	}
}
