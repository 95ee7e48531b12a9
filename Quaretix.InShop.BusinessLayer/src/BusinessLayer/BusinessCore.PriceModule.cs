namespace Quaretix.InShop.BusinessLayer
{
	public partial class BusinessCore
	{
		private Quaretix.InShop.Modules.PriceModule.PriceModule _PriceModule = null;

		/// <summary>
		/// Cenovy modul obchodu (druhy slev, meny a zeme DPH); vytvori se pri prvnim pouziti.
		/// </summary>
		public Quaretix.InShop.Modules.PriceModule.PriceModule PriceModule
		{
			get
			{
				if (_PriceModule == null)
					_PriceModule = new Quaretix.InShop.Modules.PriceModule.PriceModule(this);
				return _PriceModule;
			}
		}
	}
}
