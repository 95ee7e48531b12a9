using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Cteni objektu modulu obchodu (ankety, aukce) ulozenymi procedurami pres MicroCore, prevod
	/// vysledku cteni na vyjimku a ladici zapisy do logu.
	/// </summary>
	public partial class BusinessCore
	{
		/// <summary>
		/// Priorita ladicich zapisu (zapisou se jen pri MinimalMessagePriority logu aspon 8).
		/// </summary>
		private const int DEBUG_PRIORITY = 8;

		private MicroCoreModule _MicroCore = null;

		/// <summary>
		/// Jadro MicroCore nad databazi business vrstvy (cteni objektu ulozenymi procedurami).
		/// </summary>
		public MicroCoreModule MicroCore
		{
			get
			{
				if (_MicroCore == null)
					_MicroCore = new MicroCoreModule(_DBEngine);
				return _MicroCore;
			}
		}

		/// <summary>
		/// Vyjimka pro neuspesne cteni MicroCore: NOTFOUND = zaznam neexistuje, jinak chyba SQL.
		/// </summary>
		public Exception GetExceptionByResult(RESULT_STATE Result)
		{
			return GetExceptionByResult(Result, null);
		}

		public Exception GetExceptionByResult(RESULT_STATE Result, Exception InnerException)
		{
			if (Result == RESULT_STATE.NOTFOUND)
				return new EdbItmNotExists("The requested object does not exist");
			return new ESQLError("Reading of the object failed" + (InnerException != null ? ": " + InnerException.Message : string.Empty), InnerException);
		}

		/// <summary>
		/// Kolekce vsech objektu typu ISObjectu (kolekce konfigurace, jejiz polozky jsou business objektem
		/// toho typu), napr. ankety pro mrizky webove administrace; kurzor stoji na prvni polozce (mrizky
		/// ctou polozky od kurzoru, CurrentItem a Next).
		/// </summary>
		public BasicCollection GetCollectionByISObjectType(int IDISObjectType)
		{
			BusinessObjectConfig objectConfig = (BusinessObjectConfig)_Config.BusinessObjects[GetISObjectType(IDISObjectType).ConfigName];
			foreach (BusinessCollectionConfig collectionConfig in _Config.Collections.Values)
				if (collectionConfig.SubItemConfig == objectConfig)
				{
					BasicCollection collection = new BasicCollection(this, collectionConfig.Name);
					collection.First();
					return collection;
				}
			throw new ArgumentException("No collection of ISObject type " + IDISObjectType);
		}

		/// <summary>
		/// Vyrobek pro zobrazeni (SelectedProduct) k produktu; bez produktu null.
		/// </summary>
		public SelectedProduct GetSelectedProduct(Product product)
		{
			return product == null ? null : new SelectedProduct(this, product);
		}

		/// <summary>
		/// Ladici zapis do logu (jen pri zapnutem ladeni, tj. MinimalMessagePriority logu aspon 8).
		/// </summary>
		public void DebugToDB(string Description)
		{
			if (_LogObject != null && _LogObject.MinimalMessagePriority >= DEBUG_PRIORITY)
				WriteMessage(Description, DEBUG_PRIORITY, LogRequestType.Async);
		}
	}
}
