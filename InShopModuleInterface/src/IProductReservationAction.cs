/*
 * Reservation step that is applied to the database or to memory, with memory rollback and
 * cancellation.
 */
namespace Quaretix.InShop.Modules
{
	public interface IProductReservationAction
	{
		void ProcessDB(IBaseShopManager shopManager);
		void ProcessMem(IBaseShopManager shopManager);
		void RollbackMem(IBaseShopManager shopManager);

		void Cancel();
	}
}
