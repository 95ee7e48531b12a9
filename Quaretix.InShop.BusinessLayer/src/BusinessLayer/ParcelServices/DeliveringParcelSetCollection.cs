using System;

namespace Quaretix.InShop.BusinessLayer.ParcelServices
{
	/// <summary>
	/// Svozy zasilek (kolekce AllParcelSets, FailedParcelSets, OpenedParcelSets, ClosedParcelSets a
	/// ParcelSetsForCarrier).
	/// </summary>
	public class DeliveringParcelSetCollection : BasicCollection
	{
		public DeliveringParcelSetCollection(BusinessCore core, string Name) : base(core, Name) { }

		public DeliveringParcelSetCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

		public new DeliveringParcelSet this[int index]
		{
			get { return (DeliveringParcelSet)base[index]; }
		}

		private bool _ManuallyFilled = false;

		/// <summary>
		/// Kolekce se neplni dotazem, polozky do ni pridava volajici (Add).
		/// </summary>
		public bool ManuallyFilled
		{
			get { return _ManuallyFilled; }
			set
			{
				_ManuallyFilled = value;
				if (value)
					Clear();
				else
					Refresh();
			}
		}
	}
}
