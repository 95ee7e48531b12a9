using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.TempProductReservations
{
	/// <summary>
	/// Jedno pravidlo docasne rezervace vyrobku vlozeneho do kosiku: pro koho plati (druh zakaznika,
	/// skupiny uctu; nic = vsichni), jak dlouho rezervace trva a zda vyprsela rezervace odebere polozku
	/// z kosiku.
	/// </summary>
	public class TempProductReservationsSetting
	{
		public TempProductReservationsSetting()
		{
			Enabled = true;
			IntervalType = EnumTimeInterval.MINUTE;
			IntervalsCount = 30;
			ForAccountGroupsOnly = new List<AccountGroup>();
		}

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
						if (((AccountGroup)groups[i]).IDAccountGroup == group.IDAccountGroup)
							return true;
				return false;
			}
			return true;
		}
	}
}
