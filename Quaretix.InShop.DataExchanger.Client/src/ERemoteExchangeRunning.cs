namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Vymenu nelze spustit: se stejnym obchodem prave vymenuje jiny pocitac.
	/// </summary>
	public class ERemoteExchangeRunning : UserMessageException
	{
		public ERemoteExchangeRunning(string Message) : base(Message) { }
	}
}
