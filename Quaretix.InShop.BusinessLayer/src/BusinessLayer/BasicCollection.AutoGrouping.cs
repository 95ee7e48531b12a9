namespace Quaretix.InShop.BusinessLayer
{
	public partial class BasicCollection
	{
		private bool _BasicConditionsAdded = false;

		/// <summary>
		/// Podminky, ktere odvozena kolekce pridava do filtru vzdy (napr. jen hlavni vyrobky
		/// automatickeho seskupovani); pridaji se jednou, pred prvnim dotazem.
		/// </summary>
		protected virtual void AddBasicConditions()
		{
		}

		private void EnsureBasicConditions()
		{
			if (_BasicConditionsAdded)
				return;
			_BasicConditionsAdded = true;
			AddBasicConditions();
		}
	}
}
