using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL
{
	/// <summary>
	/// Funkcionalita modulu.
	/// </summary>
	public partial class FriendlyURLManager : IFriendlyURLManager, IDisposable
	{
		/// <summary>This object is used as globally shared object for thread synchronization for access to static fields of FriendlyURLManager class. Do not use this object for other syncronizing reasons.</summary>
		public static readonly object FriendlyURLGlobalSyncObject = new object();
		
		private bool Disposed = false;
		private int? _AllStoreID;
		private int _UltimateRootParentID;
		private string _VirtualAppPath;
		private string _VirtualServerPath;
		private volatile string _ConnectionString;
		private volatile bool _ConnectionStringAcquired = false;
		private ItemsTree _FriendlyNamesCatalogue = new ItemsTree(false);
		private LevelsParentsInfoCollection _LevelsParentsInfo = null;
		private LevelsCache _LevelsFriendlyPathCache = new LevelsCache();
		private LevelsCache _ProductFriendlyPathCache = new LevelsCache();
		private Dictionary<string, int> _CatalogueNumbersCatalogue = new Dictionary<string, int>();
		private Dictionary<int, int> _ProductIDCatalogue = new Dictionary<int, int>();
		private LanguageList _LanguagesCatalogue = new LanguageList();
		private FriendlyURLSettings _FriendlyNamesGenerationSettings = null;
		private RenamedItems _RenamedLevels = new RenamedItems();
		private RenamedItems _RenamedProducts = new RenamedItems();
		private static bool _RegularCheckIsActivated = false;
		private InShopModuleInfrastructure _TranslationByIDInfrastracture = null;
		public int InstanceID;
		public readonly object SyncObjectForInitialization = new object();
		public readonly FileLog DebugLog = FriendlyURLLog.Log;
		private WeakLoggingPriorityChangedDelegator _WeakLoggingPriorityChangedDelegator = null;
		

		internal ItemsTree FriendlyNamesCatalogue
		{
			get { return _FriendlyNamesCatalogue; }
		}
		

		internal LevelsCache LevelsFriendlyPathCache
		{
			get { return _LevelsFriendlyPathCache; }
		}


		internal LevelsCache ProductFriendlyPathCache
		{
			get { return _ProductFriendlyPathCache; }
		}

		
		internal Dictionary<string, int> CatalogueNumbersCatalogue
		{
			get { return _CatalogueNumbersCatalogue; }
		}

		
		internal LanguageList LanguagesCatalogue
		{
			get { return _LanguagesCatalogue; }
		}


		internal RenamedItems RenamedLevels
		{
			get { return _RenamedLevels; }
		}


		internal RenamedItems RenamedProducts
		{
			get { return _RenamedProducts; }
		}
		

		/// <summary>Vraci parentID nejvyssi kategorie v prislusne store Cilem te metody je provest cteni z DB jen jednou a v pripade dalsiho pouziti se vycita pouze hodnota.</summary>
		internal int UltimateRootParentID
		{
			get
			{
				return _UltimateRootParentID;
			}
		}


		/// <summary>
		/// Virtuální cesta aplikační domény.
		/// </summary>
		public string VirtualAppPath
		{
			get { return _VirtualAppPath; }
		}


		/// <summary>
		/// Virtuální kořenová cesta serveru.
		/// </summary>
		/// <remarks>Pokud InShop server běží v podadresáři, např. http://www.example.com/eshop, platí
		/// <code>MyFriendlyURLManager.VirtualAppPath == "/eshop/"</code> a
		/// <code>MyFriendlyURLManager.VirtualServerPath == "/"</code> .
		/// <para>Pokud ale InShop server běží v kořenovém adresáři, např. http://www.example.com, platí
		/// <code>MyFriendlyURLManager.VirtualAppPath == "/inshop/"</code> a
		/// <code>MyFriendlyURLManager.VirtualServerPath == "/"</code> .
		/// </para></remarks>
		public string VirtualServerPath
		{
			get { return _VirtualServerPath; }
		}


		internal int? AllStoreID
		{
			get { return _AllStoreID; }
		}


		/// <summary>
		/// Je zapnuta funkce FriendlyURL?
		/// </summary>
		public bool IsEnabled
		{
			get{return this.Settings.FriendlyURLEnabled;}
		}


		/// <summary>Vraci true, je-li aktuální konfigurace takové povahy, že se v adrese výrobku, který patří do nějaké výrobkové kategorie, implicitně bude uvádět i jméno samotné kategorie. (Pokud to nebude v kolizi s případným pěkným jménem, ten má vždy prioritu.)
		/// False je vráceno v případě, že v URL adrese kategorie nebude obsažena.</summary>
		public bool IsCategoryInProductUrl
		{
			get
			{
				// True only for FullStructure and LastLevelOnly; every other structure leaves the
				// category out of product URLs.
				return (this.Settings.LevelsStructure == LevelsStructureType.FullStructure || this.Settings.LevelsStructure == LevelsStructureType.LastLevelOnly);
			}
		}


		/// <summary>
		/// Řetězec spojení s databází.
		/// </summary>
		/// <remarks>Využívá se jen při implementaci služeb, které nemají jako IHttpModul k dispozici Request objekt. TPS je i jediný důvod, proč Accessor existuje.</remarks>
		public string ConnectionString
		{
			get
			{
				// pokud connectionString je acquired, pak jej vrať, jinak se provede snaha o získání connectionString z DB. Pokud se i tak nepodaří, vyhoď Exception.
				if (_ConnectionStringAcquired)
					return _ConnectionString;
				else
				{
					AcquireConnectionString();
					if (_ConnectionStringAcquired)
						return _ConnectionString;
					else
						throw new Exception("ConnectionString not available.");
				}
			}
		}

		
		#region private/internál

		static FriendlyURLManager()
		{
			// Registers the provider on first use of the type, before any instance exists, so the
			// accessor can serve code that has no Request object.
			FriendlyURLManagerAccessor.FriendlyURLManagerProvider = new FriendlyURLManagerProvider();
		}


		private void AcquireConnectionString()
		{
			// The flag is volatile, but check and set are not locked. Concurrent first calls may
			// both read and log, which is harmless since both write the same value.
			if (!_ConnectionStringAcquired)
			{
				_ConnectionString = ConnectionStringAccessor.ConnectionString;

				if (!string.IsNullOrEmpty(_ConnectionString))
				{
					// The flag is set only for a non-empty string, so an empty connection string
					// counts as not acquired and is retried on the next read.
					_ConnectionStringAcquired = true;

					// pri vypisu je tajne heslo odtrienovano, pokud existuje
					string Temp = _ConnectionString;
					int PwdIndex = Temp.IndexOf("pwd=", StringComparison.OrdinalIgnoreCase);
					if (PwdIndex < 0)
						PwdIndex = Temp.IndexOf("password=", StringComparison.OrdinalIgnoreCase);
					// Everything from the first "pwd=" or "password=" onward is cut before
					// logging, so the password and any later keys never reach the log. Matching
					// ignores case.
					if (PwdIndex >= 0)
						Temp = Temp.Remove(PwdIndex);

					DebugLog.Write("ConnectionString=" + Temp, LoggingPriority.NORMAL);
				}
				else
					DebugLog.Write("ERROR! Nepodarilo se nacist ConnectionString.", LoggingPriority.ERROR);
			}
		}

		#endregion private


		public bool IsLoaded
		{
			get { return _IsLoaded; }
		}


		public bool IsInitialized
		{
			get { return _IsInitialized; }
		}


		public DateTime LastLoadedTime
		{
			get { return _LastLoadedTime; }
		}



		
		public readonly FriendlyURLSettings Settings = new FriendlyURLSettings();
		public readonly string CaptchaPath = VirtualPathBuilder.CombineVirtualPaths(HttpRuntime.AppDomainAppVirtualPath, "/scripts/captcha.ashx");
		public readonly string Captcha2Path = VirtualPathBuilder.CombineVirtualPaths(HttpRuntime.AppDomainAppVirtualPath, "/scripts/captcha2.ashx");

		
		private bool _IsLoaded = false;
		private DateTime _LastLoadedTime = DateTime.MinValue;
		private bool _IsInitialized = false;
		private readonly ActionScheduler InitializationScheduler = new ActionScheduler(true);
		private static int? _MaxMinutesToReload = null;
		private static FriendlyURLManager _Current;
		private int _usingCounter_TranslationByIDInfrastracture = 0;
		private object _lock_TranslationByIDInfrastracture = new object();
		private LoggingPriority _DebugLogCurrentLoggingPriority = LoggingPriority.NORMAL;
		private FriendlyURLActions _friendlyURLActions = null;
		private Quaretix.InShop.Modules.FriendlyURL.ContinuityURL.ContinuityURLItemsTree _continuityURL = null;

		
		/// <summary>Default construktor.</summary>
		public FriendlyURLManager()
		{
			// The random ID only tags this instance in log lines and is not guaranteed to be
			// unique.
			InstanceID = RandomGenerator.Random.Next();
			GlobalStats._Stats.FriendlyURLManagerStart.ReserTimer();
			GlobalStats._Stats.FriendlyURLManagerActiveInstances.Inc();
			GlobalStats._Stats.FriendlyURLManagerCreatedInstances.Inc();

			DebugLog.Write("", LoggingPriority.NORMAL);
			DebugLog.Write("", LoggingPriority.NORMAL);
			DebugLog.Write("Vytvořen objekt FriendlyURLManager, ID=" + InstanceID.ToString(), LoggingPriority.NORMAL);

			// nacitani ConnectionStringu z nastaveni InShopu provadime jako prvni krok, protoze v pripade selhani, cely nacitaciprocess je zbytecny
			AcquireConnectionString();

			// Nová inicializace
			LoadSettings();
			
			// Pokud se nepodařila inicializace, aktivujeme naplánovanou reinicializaci
			if (!Settings.IsLoaded)
				InitializationScheduler.RescheduleAction(120000);	// startuj za dve minuty

			// zmena priority lze odchytavat i v pozdejsi fazi, neboli po konstruktoru, z OnLoad() - kdyby byl problém
			try
			{
				// A weak delegator is used so that the shared static log does not keep this
				// manager alive through its event. Failures to subscribe are swallowed, leaving
				// the priority fixed at the value set below.
				_WeakLoggingPriorityChangedDelegator  = new WeakLoggingPriorityChangedDelegator(new FileLog.LoggingPriorityChangeDelegate(this.DebugLogLoggingPriorityChanged));
				DebugLog.LoggingPriorityChanged += _WeakLoggingPriorityChangedDelegator;
				DebugLog.Write("FriendlyURLManager " + InstanceID + " si zaregistroval udalost zmeny priority logovani.", LoggingPriority.NORMAL);
			}
			catch
			{}
			
			// vzhledem k tomu, ze po načtení nastavení máme k dispozici reálnou prioritu, priradíme ji k DebugLogu.
			DebugLog.MinPriority = Settings.MinLoggingPriority;
			_DebugLogCurrentLoggingPriority = DebugLog.MinPriority;
			DebugLog.Write("Nastavená priorita logování: " + Settings.MinLoggingPriority, LoggingPriority.LOW);

			// inicializace katalogu
			_FriendlyNamesCatalogue = new ItemsTree(false);
			_LevelsFriendlyPathCache = new LevelsCache();
			_ProductFriendlyPathCache = new LevelsCache();
			_CatalogueNumbersCatalogue = new Dictionary<string, int>();
			_ProductIDCatalogue = new Dictionary<int, int>();
			_LanguagesCatalogue = new LanguageList();
			_RenamedLevels = new RenamedItems();
			_RenamedProducts = new RenamedItems();
			
			// inicializace cest
			_VirtualAppPath = VirtualPathBuilder.EnsureVirtualPathBeginsSlash(HttpRuntime.AppDomainAppVirtualPath);
			DebugLog.Write("Virtuální cesta aplikacni domeny: " + _VirtualAppPath, LoggingPriority.NORMAL);

			VirtualPathBuilder VirtualPathCreator = new VirtualPathBuilder(_VirtualAppPath);
			// Everything from the "inshop" segment onward is cut off to get the server path. For
			// example, "/inshop/" becomes "/". With no such segment, the server path equals the
			// app path.
			int InshopPathIndex = VirtualPathCreator.FindPathPart("inshop",true);
			if (InshopPathIndex >= 0)
				VirtualPathCreator.RemoveRange(InshopPathIndex);
			_VirtualServerPath = VirtualPathCreator.ToString();
			DebugLog.Write("Virtuální cesta serveru: " + _VirtualServerPath, LoggingPriority.NORMAL);

			_friendlyURLActions = new FriendlyURLActions(DebugLog);

			Quaretix.InShop.Modules.FriendlyURL.ContinuityURL.ContinuityURLSettings ConstructorSettings = new Quaretix.InShop.Modules.FriendlyURL.ContinuityURL.ContinuityURLSettings();
			ConstructorSettings.DebugLog = DebugLog;
			// Reading ConnectionString throws if it could not be acquired, so constructing the
			// manager fails with no database connection.
			ConstructorSettings.DBConnectionString = this.ConnectionString;
			ConstructorSettings.Enabled = this.Settings.UseContinuityURL;
			_continuityURL = new ContinuityURL.ContinuityURLItemsTree(ConstructorSettings);
		}


		/// <summary>Event handler, který se volá v případě, že se změní priorita logování.</summary>
		/// <param name="NewLoggingPriority">Uvádí novou prioritu.</param>
		private void DebugLogLoggingPriorityChanged(LoggingPriority NewLoggingPriority)
		{
			// Keeps the cached priority used by every "N >= priority" check in sync with DebugLog,
			// without querying the log on each call.
			_DebugLogCurrentLoggingPriority = NewLoggingPriority;
		}


		/// <summary>Vrací true, jestliže by byl prispevek na synchroni log dostatečně významný na to, aby mu byla daná pozornost.</summary>
		/// <param name="Priority">Relativní priorita logovací zprávy, kterou program chce poslat do logu.</param>
		public bool DebugLogLoggingPriorityTest(LoggingPriority Priority)
		{
			// Reads the cached priority kept in sync by the change event, so callers can skip
			// building log strings that would be dropped.
			return (int)Priority >= (int)_DebugLogCurrentLoggingPriority;
		}


		/// <summary>
		/// Generuje pěkné názvy pro výrobky.
		/// </summary>
		/// <param name="Product">Reference na objekt výrobku.</param>
		public void GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.Product Product)
		{
			// pokud je product nul, pak nelze pomoct.
			// v opačném případě se zavolá převolání stejné metody. jen tím rozdílem, že se vrací false>KO a true>>OK.
			if (Product == null)
			{
				// These numeric thresholds are compared against the current minimum priority. A
				// message is written only when its literal priority is at least that minimum, the
				// same test DebugLogLoggingPriorityTest performs.
				if (100 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("WARNING! Nelze vygenerovat pěkný název, protože Product==null");
				GlobalStats._Stats.AutoFriendlyNames_ProductObjects.KO.Inc();
			}
			else
			{
				int SuccessCounter;
				int FailCounter;
				if (GenerateAutoFriendlyNames(Product, Settings, out SuccessCounter, out FailCounter))
					GlobalStats._Stats.AutoFriendlyNames_ProductObjects.OK.Inc();
				else
				{
					// tohle by snad nemelo nastat...
					GlobalStats._Stats.AutoFriendlyNames_ProductObjects.KO.Inc();
					DebugLog.Write("WARNING! Generování pěkněho názvu pro výrobek ID=" + Product.IDProduct.ToString() + " selhalo.", LoggingPriority.HIGH);
				}
				GlobalStats._Stats.AutoFriendlyNames_ProductNames.OK.Add(SuccessCounter);
				GlobalStats._Stats.AutoFriendlyNames_ProductNames.KO.Add(FailCounter);
			}
		}

		
		private bool GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.ProductBaseLangAttrs Attrs, FriendlyURLSettings GeneratingSettings)
		{
			string AutoFriendlyName_Before = Attrs.AutoFriendlyName;
			// The old name is kept first so AutoFriendlyNameChanged is raised only on a real
			// change; the flag is never reset to false here. An empty result still overwrites the
			// previous name.
			Attrs.AutoFriendlyName = SupposeAutoFriendlyName(Attrs.Name, GeneratingSettings);

			if (string.IsNullOrEmpty(Attrs.AutoFriendlyName))
			{
				if (50 >= (int)_DebugLogCurrentLoggingPriority)
				{
					if (string.IsNullOrEmpty(Attrs.Name))
						DebugLog.Write("WARNING: Nepodařilo se vygenerovat pěkný název v jazyce " + Attrs.Language.Name + " - prázdný název výrobku.");
					else
						DebugLog.Write("WARNING: Nepodařilo se vygenerovat pěkný název v jazyce " + Attrs.Language.Name + " z názvu " + Attrs.Name);
				}

				return false;
			}
			else
			{
				if (Attrs.AutoFriendlyName != AutoFriendlyName_Before)
					Attrs.AutoFriendlyNameChanged = true;
				if (20 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Vygenerován pěkný název " + Attrs.AutoFriendlyName + " pro výrobek ID=PB{" + Attrs.IDProductBase.ToString() + "} v jazyce " + Attrs.Language.Name + " z názvu " + Attrs.Name);

				return true;
			}
		}


		/// <summary>
		/// Takto uvedený jazykový atribut výrobku, pokusí se vygenerovat pěkný název podle nastavení pravidel.
		/// </summary>
		/// <remarks>Metoda se velmi těžko testuje, protože závisí na faktickém nastavení systému, po jaké době generuje unikátní čísla a podobně.</remarks>
		/// <param name="Attrs">Jazyková mutace výrobku.</param>
		public void GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.ProductBaseLangAttrs Attrs)
		{
			bool Result = GenerateAutoFriendlyNames(Attrs, Settings);
			
			if (Result)
				GlobalStats._Stats.AutoFriendlyNames_ProductNames.OK.Inc();
			else
				GlobalStats._Stats.AutoFriendlyNames_ProductNames.KO.Inc();
		}


		private bool GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.Product Product, FriendlyURLSettings GeneratingSettings, out int SuccessCounter, out int FailCounter)
		{
			bool Result = true;
			SuccessCounter = 0;
			FailCounter = 0;

			if (20 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Generování pěkných jmen pro výrobek ID=" + Product.IDProduct);
			Quaretix.InShop.BusinessLayer.ProductBaseLangAttrsCollection langAttrs = Product.GetProductLangAttrs(false);
			foreach (Quaretix.InShop.BusinessLayer.ProductBaseLangAttrs CurrentLanguage in langAttrs)
			{
				if (GenerateAutoFriendlyNames(CurrentLanguage, GeneratingSettings))
					SuccessCounter++;
				else
				{
					// Any single failed language makes the whole product count as failed, while
					// the remaining languages are still processed and counted.
					Result = false;
					FailCounter++;
				}
			}

			if (20 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Vygenerováno: " + SuccessCounter.ToString() + ", nevygenerováno: " + FailCounter.ToString());
			return Result;
		}


		private async Task<GenerateAutoFriendlyNamesResult> GenerateAutoFriendlyNamesAsync(Quaretix.InShop.BusinessLayer.Product Product, FriendlyURLSettings GeneratingSettings)
		{
			bool Result = true;
			int SuccessCounter = 0;
			int FailCounter = 0;

			if (20 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Generování pěkných jmen pro výrobek ID=" + Product.IDProduct);
			Quaretix.InShop.BusinessLayer.ProductBaseLangAttrsCollection langAttrs = await Product.GetProductLangAttrsAsync(false);
			int langAttrsCount = await langAttrs.GetCountAsync();
			for (int i = 0; i < langAttrsCount; i++)
			{
				Quaretix.InShop.BusinessLayer.ProductBaseLangAttrs CurrentLanguage = (Quaretix.InShop.BusinessLayer.ProductBaseLangAttrs)await langAttrs.GetObjectAsync(i);
				if (GenerateAutoFriendlyNames(CurrentLanguage, GeneratingSettings))
					SuccessCounter++;
				else
				{
					Result = false;
					FailCounter++;
				}
			}

			if (20 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Vygenerováno: " + SuccessCounter.ToString() + ", nevygenerováno: " + FailCounter.ToString());
			return new GenerateAutoFriendlyNamesResult(Result, SuccessCounter, FailCounter);
		}

		
		/// <summary>
		/// Takto uvedená kolekce objektů typu výrobek, pokusí se vygenerovat pěkné názvy pro jejich jazykové nositele podle nastavení pravidel.
		/// </summary>
		/// <remarks>Metodu je prakticky v jejím celku obtížné testovat.</remarks>
		/// <param name="Products">Kolekce objektů výrobek.</param>
		public void GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.ProductCollection Products)
		{
			// hromadneho prejmenovani se muze ucastnit null (kdyz se zapne po ostre databazi, jeste pred maznim), jinak standardni uvod
			if (Products != null)
			{
				if (100 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Hromadné přejmenování " + Products.Count + " výrobků.");
			}
			else
			{
				if (100 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Hromadné přejmenování výrobků.");
			}

			FriendlyURLSettings FriendlyNameGenerationSettings;
			// _FriendlyNamesGenerationSettings, when set, overrides the manager's Settings for
			// batch renaming only. Single-item overloads always use Settings.
			if (_FriendlyNamesGenerationSettings != null)
			{
				if (20 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Pro generování budu používat _FriendlyNamesGenerationSettings: " + _FriendlyNamesGenerationSettings.ToString());
				FriendlyNameGenerationSettings = _FriendlyNamesGenerationSettings;
			}
			else
			{
				if (20 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Pro generování budu používat Settings: " + Settings.ToString());
				FriendlyNameGenerationSettings = Settings;
			}

			GlobalStats._Stats.BatchProductsRenamingCalls.Inc();
			int Counter = 0;
			Quaretix.InShop.BusinessLayer.Product CurrentProduct;
			int SuccessCounter = 0;
			int FailCounter = 0;
			int LocalSuccessCounter;
			int LocalFailCounter;
			// A null collection, logged as allowed above, is treated as empty.
			for (int i = 0; Products != null && i < Products.Count; i++)
			{
				CurrentProduct = (Quaretix.InShop.BusinessLayer.Product)Products[i];

				if (GenerateAutoFriendlyNames(CurrentProduct, FriendlyNameGenerationSettings, out LocalSuccessCounter, out LocalFailCounter))
				{
					GlobalStats._Stats.BatchAutoFriendlyNames_ProductObjects.OK.Inc();
					Counter++;
				}
				else
					GlobalStats._Stats.BatchAutoFriendlyNames_ProductObjects.KO.Inc();
				SuccessCounter += LocalSuccessCounter;
				FailCounter += LocalFailCounter;
				GlobalStats._Stats.BatchAutoFriendlyNames_ProductNames.OK.Add(LocalSuccessCounter);
				GlobalStats._Stats.BatchAutoFriendlyNames_ProductNames.KO.Add(LocalFailCounter);

				// po rušení výrobků způsobován pád svojí aplikace, SaveCollection musel být umístěn pod
				// GenerateAutoFriendlyNames, aby se zajistilo zkoumání toho, zda existují výrobky, u kterých byl změněný
				// jazyk, než se spustilo v databázích rušení výrobků.
				Quaretix.InShop.BusinessLayer.ProductBaseLangAttrsCollection attrs = CurrentProduct.GetProductLangAttrs(false);
				attrs.DisableRemovingFromCache();
				attrs.SaveCollection();

				// Frees each product after saving it, so memory stays bounded over large batches.
				// Products[i] must not be reused after this call.
				Products.ClearItemFromMemory(i);
			}
			// Counter counts products whose languages all succeeded. A product with even one
			// failed language is excluded, which triggers this warning.
			if (Products != null && Counter != Products.Count)
			{
				DebugLog.Write("WARNING! Pěkné jméno nebylo vygenerováno pro všechny výrobky!", LoggingPriority.HIGH);
			}

			if (100 >= (int)_DebugLogCurrentLoggingPriority)
			{
				DebugLog.Write("Celkem bylo přegenerováno " + Counter + " výrobků.");
				DebugLog.Write("Celkem bylo úspěšně přegenerováno " + SuccessCounter + " pěkných názvů.");
			}
			if (FailCounter > 0 && 100 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Celkem nebylo přegenerováno " + FailCounter + " pěkných názvů.");
			DebugLog.Write("Konec hromadného přejmenování výrobků.", LoggingPriority.NORMAL);
		}


		public async Task GenerateAutoFriendlyNamesAsync(Quaretix.InShop.BusinessLayer.ProductCollection Products)
		{
			// hromadneho prejmenovani se muze ucastnit null (kdyz se zapne po ostre databazi, jeste pred maznim), jinak standardni uvod
			if (Products != null)
			{
				if (100 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Hromadné přejmenování " + Products.Count + " výrobků.");
			}
			else
			{
				if (100 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Hromadné přejmenování výrobků.");
			}

			FriendlyURLSettings FriendlyNameGenerationSettings;
			if (_FriendlyNamesGenerationSettings != null)
			{
				if (20 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Pro generování budu používat _FriendlyNamesGenerationSettings: " + _FriendlyNamesGenerationSettings.ToString());
				FriendlyNameGenerationSettings = _FriendlyNamesGenerationSettings;
			}
			else
			{
				if (20 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Pro generování budu používat Settings: " + Settings.ToString());
				FriendlyNameGenerationSettings = Settings;
			}

			GlobalStats._Stats.BatchProductsRenamingCalls.Inc();
			int Counter = 0;
			int SuccessCounter = 0;
			int FailCounter = 0;
			// The count is read once before the loop; a null collection counts as empty, as in the
			// synchronous version.
			int productsCount = Products != null ? await Products.GetCountAsync() : 0;
			for (int i = 0; i < productsCount; i++)
			{
				Quaretix.InShop.BusinessLayer.Product CurrentProduct = await Products.GetProductAsync(i);
				// The awaited count is discarded; the call is made only for its effect of loading
				// LanguageAttrs before generation.
				await CurrentProduct.LanguageAttrs.GetCountAsync();
				GenerateAutoFriendlyNamesResult res = await GenerateAutoFriendlyNamesAsync(CurrentProduct, FriendlyNameGenerationSettings);
				if (res.Result)
				{
					GlobalStats._Stats.BatchAutoFriendlyNames_ProductObjects.OK.Inc();
					Counter++;
				}
				else
					GlobalStats._Stats.BatchAutoFriendlyNames_ProductObjects.KO.Inc();
				SuccessCounter += res.SuccessCounter;
				FailCounter += res.FailCounter;
				GlobalStats._Stats.BatchAutoFriendlyNames_ProductNames.OK.Add(res.SuccessCounter);
				GlobalStats._Stats.BatchAutoFriendlyNames_ProductNames.KO.Add(res.FailCounter);

				// po rušení výrobků způsobován pád svojí aplikace, SaveCollection musel být umístěn pod
				// GenerateAutoFriendlyNames, aby se zajistilo zkoumání toho, zda existují výrobky, u kterých byl změněný
				// jazyk, než se spustilo v databázích rušení výrobků.
				Quaretix.InShop.BusinessLayer.ProductBaseLangAttrsCollection attrs = await CurrentProduct.GetProductLangAttrsAsync(false);
				attrs.DisableRemovingFromCache();
				await attrs.SaveCollectionAsync(false);
				Products.ClearItemFromMemory(i);
			}
			if (Products != null && Counter != Products.Count)
			{
				DebugLog.Write("WARNING! Pěkné jméno nebylo vygenerováno pro všechny výrobky!", LoggingPriority.HIGH);
			}

			if (100 >= (int)_DebugLogCurrentLoggingPriority)
			{
				DebugLog.Write("Celkem bylo přegenerováno " + Counter + " výrobků.");
				DebugLog.Write("Celkem bylo úspěšně přegenerováno " + SuccessCounter + " pěkných názvů.");
			}
			if (FailCounter > 0 && 100 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Celkem nebylo přegenerováno " + FailCounter + " pěkných názvů.");
			DebugLog.Write("Konec hromadného přejmenování výrobků.", LoggingPriority.NORMAL);
		}


		/// <summary>
		/// Provede se generování pěkného názvu pro daný objekt kategorie.
		/// </summary>
		/// <param name="Level">Kategorie, jejíž pěkný název se má generovat.</param>
		public void GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.Level Level)
		{
			int SuccessCounter;
			int FailCounter;

			if (Level == null)
			{
				DebugLog.Write("WARNING! Nelze vygenerovat pěkný název, protože Level==null", LoggingPriority.NORMAL);
				GlobalStats._Stats.AutoFriendlyNames_LevelObjects.KO.Inc();
			}
			else
			{
				if (GenerateAutoFriendlyNames(Level, Settings, out SuccessCounter, out FailCounter))
				{
					GlobalStats._Stats.AutoFriendlyNames_LevelObjects.OK.Inc();
				}
				else
				{
					// tohle by snad nemelo nastat...
					GlobalStats._Stats.AutoFriendlyNames_LevelObjects.KO.Inc();
					if (150 >= (int)_DebugLogCurrentLoggingPriority)
						DebugLog.Write("WARNING! Generování pěkněho názvu pro kategorii ID=" + Level.IDLevel.ToString() + " selhalo.");
				}
				GlobalStats._Stats.AutoFriendlyNames_LevelNames.OK.Add(SuccessCounter);
				GlobalStats._Stats.AutoFriendlyNames_LevelNames.KO.Add(FailCounter);
			}
		}


		private bool GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.LevelLangAttrs Attrs, FriendlyURLSettings GeneratingSettings)
		{
			string AutoFriendlyName_Before = Attrs.AutoFriendlyName;

			// As with products, an empty result replaces the previous name and returns false
			// without touching AutoFriendlyNameChanged.
			Attrs.AutoFriendlyName = SupposeAutoFriendlyName(Attrs.Name, GeneratingSettings);

			if (String.IsNullOrEmpty(Attrs.AutoFriendlyName))
			{
				if (50 >= (int)_DebugLogCurrentLoggingPriority)
				{
					if (String.IsNullOrEmpty(Attrs.Name))
						DebugLog.Write("WARNING: Nepodařilo se vygenerovat pěkný název v jazyce " + Attrs.Language.Name + " - prázdný název kategorie.");
					else
						DebugLog.Write("WARNING: Nepodařilo se vygenerovat pěkný název v jazyce " + Attrs.Language.Name + " z názvu " + Attrs.Name);
				}
				return false;
			}
			else
			{
				if (20 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Vygenerován pěkný název " + Attrs.AutoFriendlyName + " pro výrobek ID=PB{" + Attrs.IDLevel.ToString() + "} v jazyce " + Attrs.Language.Name + " z názvu " + Attrs.Name);
				if (AutoFriendlyName_Before != Attrs.AutoFriendlyName)
					Attrs.AutoFriendlyNameChanged = true;
				return true;
			}
		}


		/// <summary>Metoda pouze nastavi patericni vlastnsot daneho prvku v kolekcic</summary>
		/// <param name="Attrs"></param>
		public void GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.LevelLangAttrs Attrs)
		{
			bool Result = GenerateAutoFriendlyNames(Attrs, Settings);

			if (Result)
				GlobalStats._Stats.AutoFriendlyNames_LevelNames.OK.Inc();
			else
				GlobalStats._Stats.AutoFriendlyNames_LevelNames.KO.Inc();
		}


		private bool GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.Level Level, FriendlyURLSettings GeneratingSettings, out int SuccessCounter, out int FailCounter)
		{
			SuccessCounter = 0;
			FailCounter = 0;
			bool Result = true;
			if (20 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Generování pěkných jmen pro kategorii ID=" + Level.IDLevel);
			
			foreach (Quaretix.InShop.BusinessLayer.LevelLangAttrs LevelLangAttrs in Level.LevelLangAttrs)
			{
				if (GenerateAutoFriendlyNames(LevelLangAttrs, GeneratingSettings))
					SuccessCounter++;
				else
				{
					Result = false;
					FailCounter++;
				}
			}

			if (20 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Vygenerováno: " + SuccessCounter.ToString() + ", nevygenerováno: " + FailCounter.ToString());
			return Result;
		}


		/// <summary>
		/// Provede se hromadné generování pěkných názvů pro danou kolekci kategorií.
		/// </summary>
		/// <param name="Levels">Kolekce kategorií.</param>
		public void GenerateAutoFriendlyNames(Quaretix.InShop.BusinessLayer.LevelCollection Levels)
		{
			// hromadneho prejmenovani se muze ucastnit null (kdyz se zapne po ostre databazi), jinak standardni uvod
			if (Levels != null)
			{
				if (100 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Hromadné přejmenování " + Levels.Count.ToString() + " kategorií.");
			}
			else
			{
				if (100 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Hromadné přejmenování kategorií.");
			}

			FriendlyURLSettings FriendlyNameGenerationSettings;
			if (_FriendlyNamesGenerationSettings != null)
			{
				if (20 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Pro generování budu používat _FriendlyNamesGenerationSettings: " + _FriendlyNamesGenerationSettings.ToString());
				FriendlyNameGenerationSettings = _FriendlyNamesGenerationSettings;
			}
			else
			{
				if (20 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Pro generování budu používat Settings: " + Settings.ToString());
				FriendlyNameGenerationSettings = Settings;
			}

			GlobalStats._Stats.BatchLevelsRenamingCalls.Inc();
			int Counter = 0;
			int SuccessCounter = 0;
			int FailCounter = 0;
			int LocalSuccessCounter;
			int LocalFailCounter;
			// A null Levels, logged as allowed above, is treated as empty. Unlike
			// the product batch, nothing is saved or freed here; persisting the levels is left to
			// the caller.
			for (int i = 0; Levels != null && i < Levels.Count; i++)
			{
				if (GenerateAutoFriendlyNames(Levels[i], FriendlyNameGenerationSettings, out LocalSuccessCounter, out LocalFailCounter))
				{
					Counter++;
					GlobalStats._Stats.BatchAutoFriendlyNames_LevelObjects.OK.Inc();
				}
				else
					GlobalStats._Stats.BatchAutoFriendlyNames_LevelObjects.KO.Inc();
				SuccessCounter += LocalSuccessCounter;
				FailCounter += LocalFailCounter;
				GlobalStats._Stats.BatchAutoFriendlyNames_LevelNames.OK.Add(LocalSuccessCounter);
				GlobalStats._Stats.BatchAutoFriendlyNames_LevelNames.KO.Add(LocalFailCounter);
			}

			if (Levels != null && Counter != Levels.Count)
			{
				DebugLog.Write("WARNING! Pěkné jméno nebylo vygenerováno pro všecny kategorie!", LoggingPriority.HIGH);
			}

			if (100 >= (int)_DebugLogCurrentLoggingPriority)
			{
				DebugLog.Write("Celkem bylo přegenerováno " + Counter.ToString() + " kategorií.");
				DebugLog.Write("Celkem bylo úspěšně přegenerováno " + SuccessCounter.ToString() + " pěkných názvů.");
			}
			if (FailCounter > 0 && 100 >= (int)_DebugLogCurrentLoggingPriority)
				DebugLog.Write("Celkem nebylo přegenerováno " + FailCounter.ToString() + " pěkných názvů.");
			DebugLog.Write("Konec hromadného přejmenování kategorií.", LoggingPriority.NORMAL);
		}


		/// <summary>
		/// Předává identifikační číslo z kolekce jazykových atributů kategorie.
		/// </summary>
		/// <param name="Attrs">Kolekce jazykových atributů.</param>
		/// <returns>Identifikační číslo.</returns>
		private string GetIDFromLangAttrsCollection(Quaretix.InShop.BusinessLayer.LevelLangAttrsCollection Attrs)
		{
			string ret;
			try
			{
				// Uses the first language entry's ID; an empty or failing collection yields "N/A"
				// instead of throwing. This format is for log text only.
				ret = Attrs[0].IDLevel.ToString();
			}
			catch
			{
				ret = "N/A";
			}
			return ret;
		}
		

		/// <summary>
		/// Předává identifikační číslo z kolekce jazykových atributů výrobku.
		/// </summary>
		/// <param name="Attrs">Kolekce jazykových atributů.</param>
		/// <returns>Identifikační číslo.</returns>
		private string GetIDFromLangAttrsCollection(Quaretix.InShop.BusinessLayer.ProductBaseLangAttrsCollection Attrs)
		{
			string ret;
			try
			{
				// The "PB{...}" wrapper matches how product-base IDs appear elsewhere in the log.
				ret = "PB{" + Attrs[0].IDProductBase.ToString() + "}";
			}
			catch
			{
				ret = "N/A";
			}
			return ret;
		}


		/// <summary>
		/// Generuje unikátní pěkný název.
		/// </summary>
		/// <param name="FriendlyName">Původní název, který má být vyzkoušen. Jeho bezkolizní verze by měl vrátit.</param>
		/// <param name="LanguageID">Identifikátor jazyka.</param>
		/// <param name="InLevels">Zde je uveden kontext kategorie, ve kterém je možné daný pěkný název vyzkoušet.</param>
		/// <param name="ItemID">Identifikátor kategorie/výrobku, pro který je pěkné jméno generováno. Používá se v situaci, kdy z daného pěkného jména, které by bylo jinak platné, by vznikla triviální závislost na stejném prvku, jemuž je jméno přiřazeno. Pokud je prvek neurčen, pak je možné jako (int)ItemID zadat 0 nebo jinou neexistující hodnotu.</param>
		/// <param name="PreferCustomNames">Je-li true, pak v konfliktu bude upřednostněno pěkné jméno, které není automaticky generováno.</param>
		/// <param name="ItemType">Jedná se o kategorii výrobek?</param>
		/// <param name="UniquenessLookupTable">Obsahuje lookupable table s posledními známými uspěšnými pokusy pro konkrétní název a konkrétní level. Na základě této tabulky je potom uštřeno mnohropbé curve walking (odkukávání), které je potřeba udělat pro nalezení odpovídajícího UniqueID, když jsou zadaná kategorie omezujícím parametrem.</param>
		/// <param name="UniquenessCounterLimit">Počítadlo unikátnosti se postupně zvyšuje a zkouší tak unikátnost pro rostoucí ID. Aby se beyntělo donekonečna, tato hranice by se zde měla nastavit.</param>
		/// <returns>Unikátní pěkný název.</returns>
		private string GenerateUniqueFriendlyName(string FriendlyName, int LanguageID, InLevelsList InLevels, int ItemID, bool PreferCustomNames, ItemTypes ItemType, Quaretix.InShop.Modules.FriendlyURL.Collections.NumberedItemsLookupTable UniquenessLookupTable, int UniquenessCounterLimit = int.MaxValue)
		{
			// The unmodified name is returned as is whenever the catalogue accepts it; numbering
			// and the lookup table are touched only after a clash.
			if (_FriendlyNamesCatalogue.CanBeAdded(FriendlyName, InLevels, PreferCustomNames, ItemID, ItemType))
			{
				// Pokud takovýto název bude vychlý při přidávání do kolekce
				if (10 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Pěkný název " + FriendlyName + " je platný.");
				return FriendlyName;
			}
			else
			{
				// Pokud je pěkný název nevyhovující, může mu být přidáno číslo

				if (10 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Pěkný název " + FriendlyName + " není platný. Zkusíme přidat číslo.");
				// Starting at 1 means the first candidate is Name2, because
				// AppendNumberToFriendlyName leaves 1 unnumbered.
				int cislo = 1;
				string ret;

				// pokud je aktivní LookupTable, pak se testuje existence takovéhoto jména. Pokud existuje, nalezne se poslední známé číslo, 
				// které je použito k jeho nalezení a dosazení do cislo. V následujícím while cyklu se tak netestují čísla zbytečně a zbytečně
				// dlouho
				if (UniquenessLookupTable != null)
				{
					int? MinimalFounedKey = new int?();

					// Takes the largest number recorded for this name across all given levels, so
					// every level in InLevels skips to the same starting point. The stored value
					// was itself a success, and the loop increments before testing, so the search
					// resumes at stored value + 1.
					foreach (int CurrentInLevel in InLevels)
					{
						int FoundedValue;
						if (UniquenessLookupTable.TryGetValue(new ItemsTreeKey (FriendlyName, CurrentInLevel, false), out FoundedValue))
						{
							// MinimalFounedKey ends up as the maximum, not the minimum; -1 stands
							// in for "nothing found yet", so any recorded value of 0 or more wins.
							if (FoundedValue > (MinimalFounedKey??-1))
							{
								MinimalFounedKey = FoundedValue;
							}
						}
					}
					
					if (MinimalFounedKey.HasValue)
					{
						cislo = MinimalFounedKey.Value;
					}
				}

				ret = null;
				// Tries suffixes from cislo+1 up to UniquenessCounterLimit inclusive. Example: a
				// start of 1 and a limit of 5 tries Name2 through Name5, then returns null. If
				// cislo already equals or exceeds the limit, nothing is tried and null is
				// returned.
				while (cislo < UniquenessCounterLimit)
				{
					cislo++;
					ret = AppendNumberToFriendlyName(FriendlyName, cislo);
					if (_FriendlyNamesCatalogue.CanBeAdded(ret, InLevels, PreferCustomNames, ItemID, ItemType))
					{
						// Only suffixes of 4 or more are recorded, keeping the table small;
						// suffixes 2 and 3 are cheap to retest from scratch. Each level in
						// InLevels receives the same number, so later lookups for any of them skip
						// straight past it.
						if (cislo >= 4 && UniquenessLookupTable != null)
						{
							// pokud je cislo mensi nez 4, pak se do slovniku neukládá, protože test malych cisel probehne i bez
							// jakakoliv informace. Ani smysl existence slovniku neni takovy, aby se zaplavoval maximalne realnymi daty.
							foreach (int CurrentInLevel in InLevels)
							{
								UniquenessLookupTable[new ItemsTreeKey(FriendlyName, CurrentInLevel, false)] = cislo;
							}
						}

						if (10 >= (int)_DebugLogCurrentLoggingPriority)
							DebugLog.Write("Pěkný název " + FriendlyName + " byl upraven na " + ret + ".");
						return ret;
					}
				}
				if (100 >= (int)_DebugLogCurrentLoggingPriority)
					DebugLog.Write("Nepodařilo se vygenerovat pěkný název pro " + FriendlyName + " ani po přidání čísla.");
				// Callers must handle null, which means no free suffix was found below the limit.
				return null;
			}
		}
		

		/// <summary>
		/// Vypočítá pěkný název, který má mít automaticky přidané číslo na konec.
		/// </summary>
		/// <param name="Name">Dosavadní pěkný název bez čísla.</param>
		/// <param name="Number">Číslo, které má být na konec pěkného názvu přidáno.</param>
		/// <returns>Pěkný název s čís na konci.</returns>
		private string AppendNumberToFriendlyName(string Name, int Number)
		{
			// Number 1 maps to the bare name, so the unnumbered form and suffix "1" can never both
			// appear. The search loop increments before calling this, so from it the first suffix
			// tried is 2.
			if (Number == 1)//tohle je asi samozrejme, je to zde jenom pro jistotu
				return Name;
			else
				return Name + Number.ToString();
		}
	}
}
