namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Vymenu nelze spustit: na tomto pocitaci uz jedna probiha.
	/// </summary>
	public class ELocalExchangeRunning : UserMessageException
	{
		public ELocalExchangeRunning(string Message) : base(Message) { }
	}
}
