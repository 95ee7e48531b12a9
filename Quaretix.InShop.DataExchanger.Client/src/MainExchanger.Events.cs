using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Udalosti prubehu vymeny. Poradi: OnBeforeAction (hlavni akce, vrati jejich Guid), OnActionsCreated
	/// (strom akci), pro kazdou hlavni akci OnInitAction, pro kazdou podakci OnNextAction, OnProgressAction
	/// a OnFinishSubAction, pak OnFinishAction; nakonec onExchangeCompleted. Kazda udalost se zaroven
	/// ohlasi v OnProgressChanged (UserState = jeji argumenty). Udalosti se volaji synchronne ve vlakne,
	/// ze ktereho byla metoda vymeny spustena (vlakno formulare), jinak ve vlakne vymeny.
	/// </summary>
	public partial class MainExchanger
	{
		#region Delegaty
		public delegate void InitAction(InitActionArgs args);
		public delegate void NextAction(NextActionArgs args);
		public delegate void ProgressAction(ProgressActionArgs args);
		public delegate void ProgressPreloadingAction(ProgressPreloadingActionArgs args);
		public delegate void BeforeAction(string[] Actions, out Guid[] GuidActions);
		public delegate void FinishSubAction(FinishSubActionArgs args);
		public delegate void ExchangeCompleted(ResultData resultData);
		public delegate void SyncImportError(DataTable ErrorTable);
		#endregion

		#region Argumenty
		/// <summary>
		/// Zacatek hlavni akce: pocet kroku a tabulky objektu (List&lt;ObjectTable&gt; nebo
		/// List&lt;ImportObjectTable&gt;), kterym obsluha priradi Guid radku podakce; pak nastavi
		/// InitFinishedSignal.
		/// </summary>
		public class InitActionArgs : EventArgs
		{
			public Guid GuidAction;
			public int MaxValue;
			public object UserData;
			public ManualResetEvent InitFinishedSignal = new ManualResetEvent(false);
		}

		/// <summary>
		/// Zacatek podakce (jmeno z EnumAction) v hlavni akci ParentGuid; obsluha muze Guid nove podakce
		/// prepsat svym.
		/// </summary>
		public class NextActionArgs : EventArgs
		{
			public Guid Guid;
			public Guid ParentGuid;
			public string Action;
			public long MaxActionValue;
			public bool IsFileSize;
			public LoggingActionCategory ActionCategory = LoggingActionCategory.None;
		}

		/// <summary>
		/// Postup podakce: pozice, pripadne novy celkovy pocet a podrobnosti k zobrazeni.
		/// </summary>
		public class ProgressActionArgs : EventArgs
		{
			public Guid Guid;
			public long Position;
			public long? FullCount;
			public object Details;
		}

		/// <summary>
		/// Postup priprav podakce (nacitani dat pred vlastni praci), Description je klic textu.
		/// </summary>
		public class ProgressPreloadingActionArgs : EventArgs
		{
			public Guid Guid;
			public long Position;
			public long MaxCount;
			public string Description;
		}

		public class FinishSubActionArgs : EventArgs
		{
			public Guid Guid;
			public Guid ParentGuid;
			public EnumFinishState State;
		}

		public class ActionsCreatedEventArgs : EventArgs
		{
			public ActionInfoList Actions;

			public ActionsCreatedEventArgs(ActionInfoList Actions)
			{
				this.Actions = Actions;
			}
		}

		public class MaxActionValueSetEventArgs : EventArgs
		{
			public Guid GuidAction;
			public long MaxValue;
		}
		#endregion

		#region Udalosti
		public event InitAction OnInitAction;
		public event NextAction OnNextAction;
		public event FinishAction OnFinishAction;
		public event ProgressAction OnProgressAction;
		public event ProgressPreloadingAction OnProgressPreloadAction;
		public event BeforeAction OnBeforeAction;
		public event FinishSubAction OnFinishSubAction;
		public event ExchangeCompleted onExchangeCompleted;
		public event SyncImportError OnSyncImportError;
		public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;
		public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;
		public event EventHandler<DebugEventArgs> OnDebug;
		#endregion

		/// <summary>
		/// Kontext vlakna, ze ktereho byla vymena spustena; udalosti se do nej predavaji synchronne.
		/// </summary>
		private SynchronizationContext _CallerContext;

		private void Raise(Action raise)
		{
			SynchronizationContext context = _CallerContext;
			if (context == null || context == SynchronizationContext.Current)
				raise();
			else
			{
				Exception error = null;
				context.Send(state => { try { raise(); } catch (Exception e) { error = e; } }, null);
				if (error != null)
					Debug("Obsluha udalosti vymeny selhala: " + error.Message);
			}
		}

		private void ReportProgress(int percent, object args)
		{
			if (OnProgressChanged != null)
				OnProgressChanged(this, new ProgressChangedEventArgs(percent, args));
		}

		protected void Debug(string message)
		{
			EventHandler<DebugEventArgs> handler = OnDebug;
			if (handler != null)
				Raise(() => handler(this, new DebugEventArgs() { Message = message }));
		}

		protected void RaiseSyncImportError(DataTable errorTable)
		{
			if (OnSyncImportError != null)
				Raise(() => OnSyncImportError(errorTable));
		}
	}
}
