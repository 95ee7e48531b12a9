namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Stav dokoncene akce datove vymeny.
	/// </summary>
	public enum EnumFinishState
	{
		OK,
		FINISHED_WITH_PROTOCOL,
		FINISH_WITH_DATA_ERRORS,
		MULTIPLE_ERROR,
		EXPIRED,
		LICENCE_BROKEN,
		/// <summary>pred dalsi vymenou je nutne stahnout data ze serveru</summary>
		NeedDownload
	}
}
