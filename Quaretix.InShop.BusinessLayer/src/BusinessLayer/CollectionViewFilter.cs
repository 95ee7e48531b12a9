using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Podminky pohledu na kolekci (BasicCollection.ViewFilter). Samotnou kolekci nemeni;
	/// uplatni se v kolekci, kterou vrati GetView().
	/// </summary>
	public class CollectionViewFilter
	{
		private FilterRoot _FilterRoot = new FilterRoot();
		private FilterRoot _ParamFilterRoot = new FilterRoot();
		private FilterRoot _InnerFilterRoot = null;
		private OrderingSet _Ordering = new OrderingSet();

		public FilterRoot FilterRoot
		{
			get { return _FilterRoot; }
		}

		public FilterRoot ParamFilterRoot
		{
			get { return _ParamFilterRoot; }
		}

		/// <summary>
		/// Vnitrni filtr existuje az po EnsureInnerFilterRoot.
		/// </summary>
		public FilterRoot InnerFilterRoot
		{
			get { return _InnerFilterRoot; }
		}

		public void EnsureInnerFilterRoot()
		{
			if (_InnerFilterRoot == null)
				_InnerFilterRoot = new FilterRoot();
		}

		/// <summary>
		/// Razeni pohledu; prazdne razeni prevezme razeni kolekce.
		/// </summary>
		public OrderingSet Ordering
		{
			get { return _Ordering; }
		}

		public bool ForCurrentLang { get; set; }
	}
}
