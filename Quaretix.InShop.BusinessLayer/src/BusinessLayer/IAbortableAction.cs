namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Beh dlouhe akce na pozadi, ktery lze zvenku prerusit: akce se sama pta IsAbortRequested a
	/// hlasi fazi, podfazi a postup (pro zobrazeni stavu).
	/// </summary>
	public interface IAbortableAction
	{
		bool IsAbortRequested();

		void RequestAbort();

		void StartPhase(string phase);

		void StartSubPhase(string subPhase);

		void Progress(int current, int total);
	}
}
