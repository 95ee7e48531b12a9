namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Stav dokoncene akce datove vymeny. Vymena vraci OK, MULTIPLE_ERROR (dokonceno, nektere polozky
	/// s chybou), FINISHED_WITH_PROTOCOL (chyba, podrobnosti v protokolu), ErrorInNetwork, StoppedByUser;
	/// dalsi nazvy jsou jmena techze stavu, jak je pouzivaji volajici (stejna hodnota).
	/// </summary>
	public enum EnumFinishState
	{
		OK = 0,
		/// <summary>vymena skoncila chybou, popis je v protokolu</summary>
		FINISHED_WITH_PROTOCOL = 1,
		FINISH_WITH_DATA_ERRORS = 2,
		/// <summary>dokonceno, nektere polozky skoncily chybou</summary>
		MULTIPLE_ERROR = 3,
		EXPIRED = 4,
		LICENCE_BROKEN = 5,
		/// <summary>pred dalsi vymenou je nutne stahnout data ze serveru</summary>
		NeedDownload = 6,
		/// <summary>vymenu prerusil uzivatel</summary>
		StoppedByUser = 7,
		/// <summary>stav jeste neni znam</summary>
		Unknown = 8,
		/// <summary>server obchodu neni dostupny</summary>
		ErrorInNetwork = 9,
		ErrorInDB = 10,
		Ignored = 11,
		NeedDecesion = 12,
		SuccessOnServer = 13,
		NoChanges = 14,
		Disposed = 15,
		verifyFailed = 16,
		serverMaintenanceInterrupted = 17,
		SuccessReload = 18,
		ErrorLastUpdate = 19,
		ErrorSendToServer = 20,
		ErrorInApp = 21,

		Success = OK,
		SUCCESS = OK,
		success = OK,
		Suceed = OK,
		FSTAT_OK = OK,
		All_ok = OK,
		efsDone = OK,
		SuccessClose = OK,
		SOMETHING_CHANGED = OK,

		Error = FINISHED_WITH_PROTOCOL,
		ERROR = FINISHED_WITH_PROTOCOL,
		error = FINISHED_WITH_PROTOCOL,
		Fatal = FINISHED_WITH_PROTOCOL,
		FSTAT_ErrorLocal = FINISHED_WITH_PROTOCOL,
		efsError = FINISHED_WITH_PROTOCOL,
		COMMAND_FAILURE = FINISHED_WITH_PROTOCOL,
		ErrorExchange = FINISHED_WITH_PROTOCOL,

		FinishedWithWarnings = MULTIPLE_ERROR,
		Warning = MULTIPLE_ERROR,
		FSTAT_OKWithWarning = MULTIPLE_ERROR,
		All_ok_warnings = MULTIPLE_ERROR,
		efsWarning = MULTIPLE_ERROR,
		successWithErrors = MULTIPLE_ERROR,
		TransferErrors = MULTIPLE_ERROR,
		SoftError = MULTIPLE_ERROR,

		CANCELED = StoppedByUser,
		cancelled = StoppedByUser,
		UserCancel = StoppedByUser,
		Stopped = StoppedByUser,

		efsUnknown = Unknown,
		ErrorHTTPConnection = ErrorInNetwork,

		// stavy exportu XML pro vyhledavace v obchode (029)
		SUCCEEDED = OK,
		FAILED = FINISHED_WITH_PROTOCOL,
		OUTDATED = EXPIRED,
		ABORTED = StoppedByUser
	}
}
