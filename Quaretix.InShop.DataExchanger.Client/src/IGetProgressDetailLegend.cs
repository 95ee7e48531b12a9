namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Podrobnosti postupu (ProgressActionArgs.Details), ktere vysvetluji svuj zapis legendou.
	/// </summary>
	public interface IGetProgressDetailLegend
	{
		string Legend { get; }
	}
}
