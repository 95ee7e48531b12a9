/*
 * Collects reservation actions, reports whether any are held, and commits them through a shop
 * manager or cancels them.
 */
namespace Quaretix.InShop.Modules
{
	public interface IProductReservationTransaction
	{
		bool HasActions 
		{
			get;
		}

		void Commit(IBaseShopManager shopManager);
		void Cancel();
		void Add(IProductReservationAction action);
	}
}
