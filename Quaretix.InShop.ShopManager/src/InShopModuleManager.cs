/*
 * Loads shop plug-in modules from a configured folder, records what they offer in the database,
 * and dispatches template tags, actions and events to them at run time. RegisterModule reflects
 * over an assembly and writes its module, tag, action, page identifier and event processor rows
 * inside one transaction. GetTagInfo and GetActionInfo later read those rows back, through the
 * cache manager. Processor classes are created on first use from assemblies kept in an
 * application-wide container, initialized with a shared infrastructure object, and kept per
 * manager by processor ID. ProcessTag, ProcessAction, GetCollection and the event methods check or
 * fill parameters against the registered defaults before calling a processor, and event results
 * are merged into one total result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Web;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Xml.Serialization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.StatLog;


namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Holds the services handed to every processor it creates and three lookup levels for tag
    /// rows: _tagInfos, then the shared cache manager, then the database. Processor instances live
    /// only as long as this manager, while loaded assemblies are shared across the web application.
    /// </summary>
    public class InShopModuleManager
	{		
		private DBEngine dbEngine = null;
        private CacheManager cacheManager = null;
        private LogObject logObject = null;
        private ConfigManager configManager = null;
        private BusinessCore businessCore = null;
        private InShopModuleContainer inshopModuleContainer = null;
        private InShopTagProcessorContainer inshopTagProcessorContainer = null;
        private InShopActionProcessorContainer inshopActionProcessorContainer = null;
        private InshopSessionState frontEndSession;
        private IBaseShopManager shopManager = null;
        /// <summary>
        /// Maps a lower-cased tag name to its tag row and is filled by GetTagInfo after a cache or
        /// database hit. Entries stay for this manager's lifetime, because nothing here removes
        /// them.
        /// </summary>
        private ConcurrentDictionary<string,InShopTagInfo> _tagInfos = new ConcurrentDictionary<string, InShopTagInfo>();
        private Logger statLogger = null;

		public InShopModuleManager(DBEngine dbEngine,CacheManager cacheManager, LogObject logObject, ConfigManager configManager, BusinessCore businessCore, InshopSessionState frontEndSession, IBaseShopManager shopManager,Logger statLogger)
		{
            this.dbEngine = dbEngine;
            this.cacheManager = cacheManager;
            this.logObject = logObject;
            this.configManager = configManager; 
            this.businessCore = businessCore;
			this.frontEndSession = frontEndSession;
			this.shopManager = shopManager;
            this.statLogger = statLogger;

            // Assemblies are loaded once per web application, because the module container lives
            // in application state under a fixed key and every manager in the same application
            // reuses it. Outside a request there is no application state, so the manager gets a
            // private container and loads assemblies again.
            if (HttpContext.Current!=null)
            {
                inshopModuleContainer = (InShopModuleContainer)HttpContext.Current.Application.Get("objectInShopModuleContainer");
                if (inshopModuleContainer == null)
                {
                    inshopModuleContainer = new InShopModuleContainer();
                    HttpContext.Current.Application["objectInShopModuleContainer"] = inshopModuleContainer;
                }
            }
            else
            { 
                inshopModuleContainer = new InShopModuleContainer();
            }
            // The tag and action processor containers are per manager. Each manager therefore
            // creates and initializes its own processor instances, even when the assembly is
            // already loaded.
            inshopTagProcessorContainer = new InShopTagProcessorContainer();
            inshopActionProcessorContainer = new InShopActionProcessorContainer();
        }

		/// <summary>
		/// Returns the session of the current request and is read each time a processor is created.
		/// Off a request thread it returns null, and the processor is then initialized with a null
		/// session.
		/// </summary>
		HttpSessionState HttpFrontEndSession
		{
			get
			{
				if(HttpContext.Current!=null) 
                    return HttpContext.Current.Session;
                else
                    return null;
			}
		}


		/// <summary>
		/// Keeps a list of loaded module assemblies, with Add and both lookups locking on the
		/// container itself. Lookups scan in insertion order and return the first match.
		/// </summary>
		internal class InShopModuleContainer
		{
			public void Add(InShopModuleInfo mInfo)
			{
				lock(this)
				{
					modules.Add(mInfo);
				}
			}
			List<InShopModuleInfo> modules = new List<InShopModuleInfo>();
			public InShopModuleContainer()
			{
			}

			/// <summary>
			/// Returns the live list, not a copy, so reading through it does not take the container
			/// lock.
			/// </summary>
			public List<InShopModuleInfo> Modules
			{
				get
				{
					return this.modules;
				}
			}
			/// <summary>
			/// Searches linearly by ModuleID and skips null entries. Returns null when no loaded
			/// module has that ID.
			/// </summary>
			public InShopModuleInfo GetModuleByID(int moduleID)
			{
				lock(this)
				{
					InShopModuleInfo result =null;
					for(int i=0; i<this.modules.Count; i++)
					{
						InShopModuleInfo mi = this.modules[i];
						if(mi!=null && mi.ModuleID==moduleID)
						{
							result=mi;
							break;
						}
					}
					return result;
				}
			}

			/// <summary>
			/// Matches case-insensitively, trying two tests per entry: equal to the name or to the
			/// name plus .dll, otherwise ending with either. The loaders store full paths, so
			/// usually the suffix test matches. Example: a stored C:\site\Modules\Catalog.dll and
			/// the query catalog fail the equality test, but the path ends with catalog.dll, so
			/// that entry is returned. Entries with an empty file name are skipped, and
			/// moduleFileName must not be null once a non-empty entry is compared.
			/// </summary>
			public InShopModuleInfo GetModuleByFileName(string moduleFileName)
			{
				lock(this)
				{
					InShopModuleInfo result =null;
                    foreach (InShopModuleInfo mi in modules)
                    {
                        if (!string.IsNullOrEmpty(mi.ModuleFileName))
                        { 
                            if (mi.ModuleFileName.ToLower().CompareTo(moduleFileName.ToLower())==0 || 
                                mi.ModuleFileName.ToLower().CompareTo(moduleFileName.ToLower()+".dll")==0)
                            {
                                result = mi;
                                break;
                            }
                            else if (mi.ModuleFileName.ToLower().EndsWith(moduleFileName.ToLower()) ||
                                mi.ModuleFileName.ToLower().EndsWith(moduleFileName.ToLower() + ".dll"))
                            {
                                result = mi;
                                break;
                            }
                        }
                    }
							
					return result;
				}
			}
		}

		/// <summary>
		/// Describes one loaded module: its database ID, the full path it was loaded from and the
		/// assembly that processor types are created from.
		/// </summary>
		internal class InShopModuleInfo
		{
			private int moduleID = 0;
			private string moduleName = null;
			private string moduleFileName = null;
			private Assembly assemblyInstance = null; 


			public int ModuleID
			{
				get{return this.moduleID;}
				set{this.moduleID = value;}
			}

			public string ModuleName
			{
				get{return this.moduleName;}
				set{this.moduleName = value;}
			}

			public string ModuleFileName
			{
				get{return this.moduleFileName;}
				set{this.moduleFileName = value;}
			}

			public Assembly AssemblyInstance
			{
				get{return this.assemblyInstance;}
				set{this.assemblyInstance = value;}
			}


		}

		/// <summary>
		/// Holds the tag processor instances this manager has created and initialized, looked up by
		/// processor ID. Unlike the module container it takes no lock.
		/// </summary>
		internal class InShopTagProcessorContainer
		{
			List<InShopTagProcessorInfo> tagProcessors = new List<InShopTagProcessorInfo>();
			public InShopTagProcessorContainer()
			{

			}

			public List<InShopTagProcessorInfo> TagProcessors
			{
				get
				{
					return this.tagProcessors;
				}
			}
			/// <summary>
			/// Returns the first entry with the ID, or null. GetTagProcessorInstance adds an entry
			/// only after Initialize succeeds, so a found entry is ready to use.
			/// </summary>
			public InShopTagProcessorInfo GetTagProcessorByID(int tagProcessorID)
			{
				InShopTagProcessorInfo result=null;

				foreach(InShopTagProcessorInfo tpi in this.tagProcessors)
					if(tpi.TagProcessorID == tagProcessorID)
					{
						result = tpi;
						break;
					}
				return result;
			}
		}

		/// <summary>
		/// Pairs a registered tag processor ID with its initialized instance.
		/// </summary>
		internal class InShopTagProcessorInfo
		{
			private int tagProcessorID;
			private IInShopModuleTagProcessor tagProcessorInstance;

			public InShopTagProcessorInfo()
			{
			}

			public InShopTagProcessorInfo(int tagProcessorID, IInShopModuleTagProcessor tagProcessorInstance)
			{
				this.tagProcessorID = tagProcessorID;
				this.tagProcessorInstance = tagProcessorInstance;
			}

			public int TagProcessorID
			{
				get{ return this.tagProcessorID;}
				set{ this.tagProcessorID = value;}
			}
			public IInShopModuleTagProcessor TagProcessorInstance
			{
				get{ return this.tagProcessorInstance;}
				set{ this.tagProcessorInstance = value;}
			}
		}

		/// <summary>
		/// Holds a registered tag row as read from SMA_InShopModuleTag_GetTagInfo, plus its
		/// parameter rows. TagType is compared with InShopModuleTagType to tell process tags from
		/// collection tags, and PreCompilableType is turned into InShopModulePrecompilableType.
		/// </summary>
		internal class InShopTagInfo
		{
			private int tagID = 0;
			private int tagProcessorID = 0;
			private int moduleID = 0;
			private string moduleFileName = null;
			private string className = null;
			private string tagName = null;
			private int tagType = 0;
			private bool enabled = false;
			private int precompilableType = 0;
			private List<InShopTagParameterInfo> tagParameters = null;

			public int TagID
			{
				get{return this.tagID;}
				set{this.tagID = value;}
			}

			public int TagProcessorID
			{
				get{return this.tagProcessorID;}
				set{this.tagProcessorID = value;}
			}

			public int ModuleID
			{
				get{return this.moduleID;}
				set{this.moduleID = value;}
			}

			public string ModuleFileName
			{
				get{return this.moduleFileName;}
				set{this.moduleFileName = value;}
			}

			public string ClassName
			{
				get{return this.className;}
				set{this.className = value;}
			}

			public string TagName
			{
				get{return this.tagName;}
				set{this.tagName = value;}
			}
			
			public int TagType
			{
				get{return this.tagType;}
				set{this.tagType = value;}
			}

			public bool Enabled
			{
				get{return this.enabled;}
				set{this.enabled = value;}
			}

			public int PreCompilableType
			{
				get{return this.precompilableType;}
				set{this.precompilableType = value;}
			}
			
			public List<InShopTagParameterInfo> TagParameters
			{
				get{return this.tagParameters;}
				set{this.tagParameters = value;}
			}

			/// <summary>
			/// Looks up a parameter by name, ignoring case, and returns null when none matches.
			/// </summary>
			private InShopTagParameterInfo GetTagParameter(string name)
			{
				foreach(InShopTagParameterInfo tpi in this.tagParameters)
					if(string.Compare(tpi.ParamName,name,true)==0)
						return tpi;
				return null;
			}

			/// <summary>
			/// The order of the names decides the result, not the order of the parameters. The
			/// outer loop walks the names, so the first listed name that any parameter carries
			/// wins.
			/// </summary>
			private InShopTagParameterInfo GetFirstTagParameter(string[] names)
			{
				foreach(string name in names)
					foreach(InShopTagParameterInfo tpi in this.tagParameters)
						if(string.Compare(tpi.ParamName,name,true)==0)
							return tpi;
				return null;
			}

            /// <summary>
            /// Remembers the result of GetDefaultParameter. A null result is not kept, so a tag
            /// with none of the listed parameters is searched again on each call.
            /// </summary>
            private string _defaultParameter = null;
            /// <summary>
            /// Picks the parameter a template may give without naming it. A tag named config, in
            /// any case, always answers config without looking at its parameters. Otherwise the
            /// first name from the list below that the tag declares is used. Example: a tag
            /// declaring value and name returns name, because name comes before value in the list,
            /// and a tag declaring only id returns null.
            /// </summary>
            internal string GetDefaultParameter()
            {
                if (_defaultParameter != null)
                    return _defaultParameter;

                string result = null;
                if (this.tagName.ToLower() == "config")
                {
                    _defaultParameter = "config";
                    return _defaultParameter;
                }

                string[] parameters = new string[]
                 {
                    "property",
                    "name",
                    "key",
                    "textid",
                    "value",
                    "propertyname"
                 };
                InShopTagParameterInfo param = GetFirstTagParameter(parameters);
                if (param != null)
                    result = param.ParamName;
                _defaultParameter = result;
                return result;
            }
        }

		/// <summary>
		/// Describes a registered tag parameter. ParamType comes from the stored type name, and
		/// DefaultValue is rebuilt from the stored text. ProcessTag and GetCollection compare a
		/// caller's value with the runtime type of DefaultValue, not with ParamType.
		/// </summary>
		internal class InShopTagParameterInfo
		{
			private int paramID;
			private string paramName;
			private Type paramType;
			private object defaultValue;
			private bool required;

			public int ParamID
			{
				get{return this.paramID;}
				set{this.paramID = value;}
			}

			public string ParamName
			{
				get{return this.paramName;}
				set{this.paramName = value;}
			}

			public Type ParamType
			{
				get{return this.paramType;}
				set{this.paramType = value;}
			}

			public object DefaultValue
			{
				get{return this.defaultValue;}
				set{this.defaultValue = value;}
			}

			public bool Required
			{
				get{return this.required;}
				set{this.required = value;}
			}
		}

		/// <summary>
		/// Holds the action processor instances this manager has created, keyed by processor ID.
		/// The same instance serves both the actions and the events registered under that ID.
		/// </summary>
		internal class InShopActionProcessorContainer
		{
			List<InShopActionProcessorInfo> actionProcessors = new List<InShopActionProcessorInfo>();
			public InShopActionProcessorContainer()
			{

			}

			public List<InShopActionProcessorInfo> ActionProcessors
			{
				get
				{
					return this.actionProcessors;
				}
			}
			/// <summary>
			/// Returns the first entry with the ID, or null. InitActionProcessor adds an entry only
			/// after the instance's Initialize has returned true.
			/// </summary>
			public InShopActionProcessorInfo GetActionProcessorByID(int actionProcessorID)
			{
				InShopActionProcessorInfo result=null;

				foreach(InShopActionProcessorInfo tpi in this.actionProcessors)
					if(tpi.ActionProcessorID == actionProcessorID)
					{
						result = tpi;
						break;
					}
				return result;
			}
		}

		/// <summary>
		/// Pairs an action processor ID with its initialized instance.
		/// </summary>
		internal class InShopActionProcessorInfo
		{
			private int actionProcessorID;
			private IInShopModuleActionProcessor actionProcessorInstance;

			public InShopActionProcessorInfo()
			{
			}

			public InShopActionProcessorInfo(int actionProcessorID, IInShopModuleActionProcessor actionProcessorInstance)
			{
				this.actionProcessorID = actionProcessorID;
				this.actionProcessorInstance = actionProcessorInstance;
			}

			public int ActionProcessorID
			{
				get{ return this.actionProcessorID;}
				set{ this.actionProcessorID = value;}
			}
			public IInShopModuleActionProcessor ActionProcessorInstance
			{
				get{ return this.actionProcessorInstance;}
				set{ this.actionProcessorInstance = value;}
			}
		}

		/// <summary>
		/// Holds one row from the event processor procedures in getEventProcessorInfos: the action
		/// processor that handles an event interface, and the module file and class it lives in.
		/// </summary>
		internal class InShopEventInfo
		{
			private int actionProcessorID = 0;
			private int moduleID = 0;
			private string moduleFileName = null;
			private string className = null;

			public int ActionProcessorID
			{
				get{return this.actionProcessorID;}
				set{this.actionProcessorID = value;}
			}

			public int ModuleID
			{
				get{return this.moduleID;}
				set{this.moduleID = value;}
			}

			public string ModuleFileName
			{
				get{return this.moduleFileName;}
				set{this.moduleFileName = value;}
			}

			public string ClassName
			{
				get{return this.className;}
				set{this.className = value;}
			}
		}

		/// <summary>
		/// Holds a registered action row and its parameters, as read by GetActionInfo.
		/// ProcessAction, ProcessActionAsync and GetActionProcessor check Enabled before the
		/// processor is used.
		/// </summary>
		internal class InShopActionInfo
		{
			private int actionID = 0;
			private int actionProcessorID = 0;
			private int moduleID = 0;
			private string moduleFileName = null;
			private string className = null;
			private string actionName = null;
			private bool enabled = false;
			private List<InShopActionParameterInfo> actionParameters = null;

			public int ActionID
			{
				get{return this.actionID;}
				set{this.actionID = value;}
			}
			public int ActionProcessorID
			{
				get{return this.actionProcessorID;}
				set{this.actionProcessorID = value;}
			}

			public int ModuleID
			{
				get{return this.moduleID;}
				set{this.moduleID = value;}
			}

			public string ModuleFileName
			{
				get{return this.moduleFileName;}
				set{this.moduleFileName = value;}
			}

			public string ClassName
			{
				get{return this.className;}
				set{this.className = value;}
			}

			public string ActionName
			{
				get{return this.actionName;}
				set{this.actionName = value;}
			}

			public bool Enabled
			{
				get{return this.enabled;}
				set{this.enabled = value;}
			}

			public List<InShopActionParameterInfo> ActionParameters
			{
				get{return this.actionParameters;}
				set{this.actionParameters = value;}
			}
		}

		/// <summary>
		/// Describes a registered action parameter. The runtime type of DefaultValue is also the
		/// type that ProcessAction converts a caller's value to.
		/// </summary>
		internal class InShopActionParameterInfo
		{
			private int paramID;
			private string paramName;
			private Type paramType;
			private object defaultValue;
			private bool required;

			public int ParamID
			{
				get{return this.paramID;}
				set{this.paramID = value;}
			}

			public string ParamName
			{
				get{return this.paramName;}
				set{this.paramName = value;}
			}

			public Type ParamType
			{
				get{return this.paramType;}
				set{this.paramType = value;}
			}

			public object DefaultValue
			{
				get{return this.defaultValue;}
				set{this.defaultValue = value;}
			}

			public bool Required
			{
				get{return this.required;}
				set{this.required = value;}
			}
		}

		/// <summary>
		/// Looks the action up by its lower-cased name in the cache manager, so names that differ
		/// only in case share one entry. On a miss it reads the action row, then the parameter
		/// rows, and caches the finished object with an expiry one day ahead. An unknown action
		/// throws EInShopModuleActionIsNotExists, so nothing is cached for it and the method does
		/// not return null.
		/// </summary>
		private  InShopActionInfo GetActionInfo(string actionName)
		{
			string ownActionName = actionName.ToLower();
			InShopActionInfo result = (InShopActionInfo)cacheManager.Get(CacheObjectTypes.ActionInfo, ownActionName, 0,0,0,0,0);
			if(result == null)				
			{
				using(SqlDataReader rd = dbEngine.ExecuteReader("SMA_InShopModuleAction_GetActionInfo",ownActionName))
				{
					if(rd.Read())
					{
						result = new InShopActionInfo();
						result.ClassName = Convert.ToString(rd["strClassName"]);
						result.Enabled = Convert.ToBoolean(rd["bitEnabled"]);
						result.ModuleFileName = Convert.ToString(rd["strModuleFileName"]);
						result.ModuleID = Convert.ToInt32(rd["intModuleID"]);
						result.ActionID = Convert.ToInt32(rd["intActionID"]);
						result.ActionName = Convert.ToString(rd["strActionName"]);
						result.ActionProcessorID = Convert.ToInt32(rd["intActionProcessorID"]);
						result.ActionParameters = new List<InShopActionParameterInfo>();
					}
					else
						throw new EInShopModuleActionIsNotExists(actionName);
				}
				// the parameters are read after the action's row: the shop's connection holds one reader
				// at a time
				using(SqlDataReader rdp = dbEngine.ExecuteReader("SMA_InShopModuleActionParameter_GetActionParameters",result.ActionID))
				{
					while(rdp.Read())
					{
						InShopActionParameterInfo taip = new InShopActionParameterInfo();
						taip.ParamID = Convert.ToInt32(rdp["intParamID"]);
						taip.ParamName	= Convert.ToString(rdp["strParamName"]);
						taip.Required = Convert.ToBoolean(rdp["bitRequired"]);
						// Type.GetType rebuilds the parameter type from the full name stored at
						// registration. For example, System.Int32 is stored for an int default and
						// also for a null default.
						taip.ParamType = Type.GetType(Convert.ToString(rdp["strParamType"]));
						// Action defaults are read back from the form the registration stored.
						taip.DefaultValue = GetValueOfStringRepresentation(rdp["strDefaultValue"],taip.ParamType);
						result.ActionParameters.Add(taip);
					}
				}
				cacheManager.Add(CacheObjectTypes.ActionInfo, ownActionName, result, 0,0,0,0,0, (int)Priority.Normal, DateTime.Now.AddDays(1));
			}
			return result;
		}

		/// <summary>
		/// Reuses this manager's instance for the processor ID when there is one. Otherwise
		/// InitActionProcessor loads and initializes one, and it throws rather than returning null.
		/// </summary>
		private IInShopModuleActionProcessor GetActionProcessorInstance(InShopActionInfo actionInfo )
		{
			InShopActionProcessorInfo apInfo =  this.inshopActionProcessorContainer.GetActionProcessorByID(actionInfo.ActionProcessorID);
			if (apInfo != null) 
				return apInfo.ActionProcessorInstance;

			apInfo = InitActionProcessor(actionInfo.ActionProcessorID,actionInfo.ModuleID,actionInfo.ClassName,actionInfo.ModuleFileName);

			return apInfo.ActionProcessorInstance;
		}

		/// <summary>
		/// Uses the same lookup as the action overload, keyed by the event row's processor ID, so a
		/// processor that handles both actions and events is created only once.
		/// </summary>
		private IInShopModuleActionProcessor GetActionProcessorInstance(InShopEventInfo eventInfo)
		{
			InShopActionProcessorInfo apInfo =  this.inshopActionProcessorContainer.GetActionProcessorByID(eventInfo.ActionProcessorID);
			if (apInfo != null) 
				return apInfo.ActionProcessorInstance;

			apInfo = InitActionProcessor(eventInfo.ActionProcessorID,eventInfo.ModuleID,eventInfo.ClassName,eventInfo.ModuleFileName);
		
			return apInfo.ActionProcessorInstance;
		}
		
		/// <summary>
		/// Loads the module assembly once per application and creates the processor class. The
		/// instance is added to this manager only if Initialize returns true; otherwise
		/// EInShopModuleInitError is thrown with the module path. GetType is called with
		/// throwOnError set, so a class name missing from the assembly throws instead of giving
		/// null.
		/// </summary>
		private InShopActionProcessorInfo InitActionProcessor(int ActionProcessorID, int ModuleID, string ClassName, string ModuleFileName)
		{
            (shopManager as ShopManager).DebugToDB("InitActionProcessor starting");

			//прочитать инфу о модуле
			InShopModuleInfo minfo = this.inshopModuleContainer.GetModuleByID(ModuleID);
			if(minfo==null)
			{
				minfo = new InShopModuleInfo();
				string appPath = this.getPhysicalApplicationPath();								
				// Path.Combine joins appPath, the configured modules folder and the stored file
				// name. For example, C:\site\ with Modules and Catalog.dll gives
				// C:\site\Modules\Catalog.dll. A rooted folder setting replaces appPath entirely.
				minfo.ModuleFileName = Path.Combine(Path.Combine(appPath,this.configManager.ReadValue("Shop.Modules","ModulesFolder")),ModuleFileName);
				minfo.ModuleID = ModuleID;
				// The assembly is loaded before Add, and a failed load throws before the container
				// is touched, so the container only ever holds loaded assemblies.
				minfo.AssemblyInstance = Assembly.LoadFrom(minfo.ModuleFileName);
				this.inshopModuleContainer.Add(minfo);
			}
			//создать класс процессора действий

			InShopActionProcessorInfo apInfo = new InShopActionProcessorInfo();
			apInfo.ActionProcessorID = ActionProcessorID;
			apInfo.ActionProcessorInstance = (IInShopModuleActionProcessor)Activator.CreateInstance(minfo.AssemblyInstance.GetType(ClassName,true));
			// Each processor gets a new infrastructure object that carries this manager's services
			// and the session of the request being served when it is created.
			if(apInfo.ActionProcessorInstance.Initialize(new InShopModuleInfrastructure(this.dbEngine,this.logObject,cacheManager,this.businessCore,this.HttpFrontEndSession,this.shopManager,this.statLogger)))
			{
				inshopActionProcessorContainer.ActionProcessors.Add(apInfo);
				return apInfo;
			}
			else
				throw new EInShopModuleInitError(minfo.ModuleFileName);
		}

		/// <summary>
		/// Returns the physical root of the ASP.NET application domain, under which the modules
		/// folder is resolved.
		/// </summary>
		private string getPhysicalApplicationPath()
		{
			string appPath = HttpRuntime.AppDomainAppPath;
			return appPath;
		}

		/// <summary>
		/// Lower-cases the name, marks it as lower-cased and then uses the shared lookup below.
		/// </summary>
		private InShopTagInfo GetTagInfo(string tagName)
		{
			return GetTagInfo(tagName.ToLower(), true);
		}

        /// <summary>
        /// Tries three levels in turn: this manager's _tagInfos, the cache manager, then the
        /// database. A cache or database hit is copied into _tagInfos, so later calls for the same
        /// name skip the cache manager. An unknown tag throws EInShopModuleTagIsNotExists, carrying
        /// the current template name when the shop manager is a ShopManager and null otherwise.
        /// With isLowerCased false, the method lower-cases the name itself.
        /// </summary>
        private InShopTagInfo GetTagInfo(string tagName, bool isLowerCased)
        {
            InShopTagInfo result;
            string ownTagName = tagName;
            if (!isLowerCased)
                ownTagName = tagName.ToLower();

            if (_tagInfos.TryGetValue(ownTagName, out result))
            {
                return result;
            }
            else
            {
                result = (InShopTagInfo)cacheManager.Get(CacheObjectTypes.TagInfo, ownTagName, 0, 0, 0, 0, 0);

                if (result == null)
                {
                    using (SqlDataReader rd = dbEngine.ExecuteReader("SMA_InShopModuleTag_GetTagInfo", ownTagName))
                    {
                        if (rd.Read())
                        {
                            result = new InShopTagInfo();
                            result.ClassName = Convert.ToString(rd["strClassName"]);
                            result.Enabled = Convert.ToBoolean(rd["bitEnabled"]);
                            result.ModuleFileName = Convert.ToString(rd["strModuleFileName"]);
                            result.ModuleID = Convert.ToInt32(rd["intModuleID"]);
                            result.TagID = Convert.ToInt32(rd["intTagID"]);
                            result.TagName = Convert.ToString(rd["strTagName"]);
                            result.TagProcessorID = Convert.ToInt32(rd["intTagProcessorID"]);
                            result.TagType = Convert.ToInt32(rd["intTagType"]);
                            result.PreCompilableType = Convert.ToInt32(rd["intPrecompilableType"]);
                            result.TagParameters = new List<InShopTagParameterInfo>();
                        }
                        else
                            throw new EInShopModuleTagIsNotExists(tagName, (shopManager as ShopManager)?.CurrentTemplate);
                    }
                    // the parameters are read after the tag's row: the shop's connection holds one
                    // reader at a time
                    using (SqlDataReader rdp = dbEngine.ExecuteReader("SMA_InShopModuleTagParameter_GetTagParameters", result.TagID))
                    {
                        while (rdp.Read())
                        {
                            InShopTagParameterInfo taip = new InShopTagParameterInfo();
                            taip.ParamID = Convert.ToInt32(rdp["intParamID"]);
                            taip.ParamName = Convert.ToString(rdp["strParamName"]);
                            taip.Required = Convert.ToBoolean(rdp["bitRequired"]);
                            taip.ParamType = Type.GetType(Convert.ToString(rdp["strParamType"]));
                            taip.DefaultValue = GetValueOfStringRepresentation(rdp["strDefaultValue"], taip.ParamType);
                            result.TagParameters.Add(taip);
                        }
                    }
                    // Stores the row under the lower-cased name with an expiry one day ahead. This
                    // is the same key that SetTagState removes.
                    cacheManager.Add(CacheObjectTypes.TagInfo, ownTagName, result, 0, 0, 0, 0, 0, (int)Priority.Normal, DateTime.Now.AddDays(1));
                }
                // If another thread added the name meanwhile, TryAdd keeps the earlier entry, and
                // this call still returns its own object.
                _tagInfos.TryAdd(ownTagName, result);
                return result;
            }
        }
		/// <summary>
		/// Returns true when the cache manager already holds the lower-cased tag name or the tag
		/// info procedure returns a row, and false when it returns none. Unlike GetTagInfo it reads
		/// no parameters and does not throw for an unknown tag, though database errors still
		/// propagate.
		/// </summary>
		public bool IsProcessableTag(string tagName)
        {
            bool result = true;

            string ownTagName = tagName.ToLower();
            InShopTagInfo tInfo = (InShopTagInfo)cacheManager.Get(CacheObjectTypes.TagInfo, ownTagName, 0, 0, 0, 0, 0);

            if (tInfo == null)
            {
                using (SqlDataReader rd = dbEngine.ExecuteReader("SMA_InShopModuleTag_GetTagInfo", ownTagName))
                {
                    if (rd.Read())
                        cacheManager.Add(CacheObjectTypes.TagInfo, ownTagName, tInfo, 0, 0, 0, 0, 0, (int)Priority.Normal, DateTime.Now.AddDays(1));
                    else
                        result = false;
                }
            }
            return result;
        }

		/// <summary>
		/// Starts from Processable and returns it whenever the tag cannot be resolved, because
		/// every exception in the lookup is swallowed, including the one for an unknown tag.
		/// calltemplate short-cuts to Processable only when it is not already cached. For a found
		/// tag, Enum.ToObject turns the stored integer into the enum, and it also accepts values
		/// the enum does not define.
		/// </summary>
		public InShopModulePrecompilableType GetTagPreCompilableType(string tagName)
		{
			InShopModulePrecompilableType ff = InShopModulePrecompilableType.Processable;
			InShopTagInfo tInfo = null;

			string ownTagName = tagName.ToLower();
			try
			{
				tInfo = (InShopTagInfo)cacheManager.Get(CacheObjectTypes.TagInfo, ownTagName, 0,0,0,0,0);
				if(tInfo == null)
				{					
					if (ownTagName == "calltemplate")
					{
						return InShopModulePrecompilableType.Processable;
					}
					using(SqlDataReader rd = dbEngine.ExecuteReader("SMA_InShopModuleTag_GetTagInfo",ownTagName))
					{
						if(rd.Read())
						{
							tInfo = new InShopTagInfo();
							tInfo.ClassName = Convert.ToString(rd["strClassName"]);
							tInfo.Enabled = Convert.ToBoolean(rd["bitEnabled"]);
							tInfo.ModuleFileName = Convert.ToString(rd["strModuleFileName"]);
							tInfo.ModuleID = Convert.ToInt32(rd["intModuleID"]);
							tInfo.TagID = Convert.ToInt32(rd["intTagID"]);
							tInfo.TagName = Convert.ToString(rd["strTagName"]);
							tInfo.TagProcessorID = Convert.ToInt32(rd["intTagProcessorID"]);
							tInfo.TagType = Convert.ToInt32(rd["intTagType"]);
							tInfo.PreCompilableType = Convert.ToInt32(rd["intPrecompilableType"]);
							tInfo.TagParameters = new List<InShopTagParameterInfo>();
						}
						else
							throw new EInShopModuleTagIsNotExists(tagName, (shopManager as ShopManager)?.CurrentTemplate);
					}
					// the parameters are read after the tag's row: the shop's connection holds one reader at
					// a time
					using(SqlDataReader rdp = dbEngine.ExecuteReader("SMA_InShopModuleTagParameter_GetTagParameters", tInfo.TagID))
					{
						while(rdp.Read())
						{
							InShopTagParameterInfo taip = new InShopTagParameterInfo();
							taip.ParamID = Convert.ToInt32(rdp["intParamID"]);
							taip.ParamName	= Convert.ToString(rdp["strParamName"]);
							taip.Required = Convert.ToBoolean(rdp["bitRequired"]);
							taip.ParamType = Type.GetType(Convert.ToString(rdp["strParamType"]));
							taip.DefaultValue = GetValueOfStringRepresentation(rdp["strDefaultValue"],taip.ParamType);
							tInfo.TagParameters.Add(taip);
						}
					}
					// Caches the full tag object, parameters included, so GetTagInfo can reuse it
					// from the cache manager.
					cacheManager.Add(CacheObjectTypes.TagInfo, ownTagName, tInfo, 0,0,0,0,0, (int)Priority.Normal, DateTime.Now.AddDays(1));
				}
			}
			catch
			{
			}
                
			if(tInfo!=null)
				ff = (InShopModulePrecompilableType)Enum.ToObject(typeof(InShopModulePrecompilableType),tInfo.PreCompilableType);
			return ff;
		}

		/// <summary>
		/// Works like InitActionProcessor, but for tag processors. It reuses an instance by
		/// processor ID, or else loads the module assembly once per application, creates the class
		/// by its full name and keeps the instance only when Initialize returns true.
		/// </summary>
		private IInShopModuleTagProcessor GetTagProcessorInstance(InShopTagInfo tagInfo)
		{
			InShopTagProcessorInfo tpInfo =  this.inshopTagProcessorContainer.GetTagProcessorByID(tagInfo.TagProcessorID);
			if (tpInfo != null) 
				return tpInfo.TagProcessorInstance;

			//прочитать инфу о модуле
			InShopModuleInfo minfo = this.inshopModuleContainer.GetModuleByID(tagInfo.ModuleID);
			if(minfo==null)
			{
				minfo = new InShopModuleInfo();
				string appPath = this.getPhysicalApplicationPath();								
				minfo.ModuleFileName = Path.Combine(Path.Combine(appPath,this.configManager.ReadValue("Shop.Modules","ModulesFolder")),tagInfo.ModuleFileName);
				minfo.ModuleID = tagInfo.ModuleID;
				minfo.AssemblyInstance = Assembly.LoadFrom(minfo.ModuleFileName);
				this.inshopModuleContainer.Add(minfo);
            }

			tpInfo = new InShopTagProcessorInfo();
			tpInfo.TagProcessorID = tagInfo.TagProcessorID;
			tpInfo.TagProcessorInstance = (IInShopModuleTagProcessor)Activator.CreateInstance(minfo.AssemblyInstance.GetType(tagInfo.ClassName,true));
			if(tpInfo.TagProcessorInstance.Initialize(new InShopModuleInfrastructure(this.dbEngine,this.logObject,cacheManager,this.businessCore,this.HttpFrontEndSession,this.shopManager,this.statLogger)))
			{
				inshopTagProcessorContainer.TagProcessors.Add(tpInfo);
				return tpInfo.TagProcessorInstance;
			}
			else
				throw new EInShopModuleInitError(minfo.ModuleFileName);
		}


		/// <summary>
		/// Runs a process-type tag. It resolves the registered tag, refuses a disabled one, loads
		/// its processor and completes the parameters against the registered list before calling
		/// it. The processor is loaded before the tag type is checked, so a collection tag used
		/// here still creates its processor before EInShopModuleIncorrectTagType is thrown. The
		/// return value goes through escapeTagResult.
		/// </summary>
		public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
		{
			string moduleFileName = string.Empty;
			try
			{
                string ownTagName = tagName.ToLower();
				InShopTagInfo tInfo = GetTagInfo(ownTagName, true);

				if(!tInfo.Enabled)
					throw new EInShopModuleTagIsDisabled(tagName);

				//проверка параметров

				IInShopModuleTagProcessor processor = this.GetTagProcessorInstance(tInfo);					

				if(tInfo.TagType!=(int)InShopModuleTagType.Process)
					throw new EInShopModuleIncorrectTagType();

				// With a null table no checks run and the processor receives null. Registered
				// parameters are checked in registration order. A missing required one throws with
				// tag;param in the message, and a missing optional one or a null value gets the
				// default. A value whose runtime type differs from the default's goes through
				// ChangeParamType; for example, with an int default of 10, the string 5 becomes
				// the int 5.
				if(parameters!=null)
				{					
					foreach(InShopTagParameterInfo tpi in tInfo.TagParameters)
					{
						if(tpi.Required && !parameters.ContainsKey(tpi.ParamName))						
							throw new EInShopModuleTagMissingRequiredParameter(tagName+";"+tpi.ParamName);						

						if(!parameters.ContainsKey(tpi.ParamName))
							parameters.Add(tpi.ParamName, tpi.DefaultValue);	
						else
						{
							object currParam = parameters[tpi.ParamName];
							if(currParam == null)
								parameters[tpi.ParamName] = tpi.DefaultValue;
							else
							{
								if(currParam.GetType()!=tpi.DefaultValue.GetType())
									parameters[tpi.ParamName] = ChangeParamType(tagName,tpi.ParamName, currParam, tpi.DefaultValue);
							}
						}
					}
				}

                setTagCachingOption(tagName, tInfo);

				object ret;


				// Processors that implement IInShopModuleTagProcessor2 get the lower-cased tag
				// name, and others get the name as written in the template.
				if(processor is IInShopModuleTagProcessor2)
					ret = processor.ProcessTag(ownTagName,parameters);

				else
					ret = processor.ProcessTag(tagName,parameters);

				ret = escapeTagResult(ret);

				return ret;
			}
			finally
			{
			}
		}

		/// <summary>
		/// Reshapes the value for insertion into JSON text, but only in JSON mode; otherwise it is
		/// returned unchanged. Null becomes the text null, and booleans become true or false.
		/// Strings lose trailing white space, and backslashes are doubled before quotes are
		/// escaped, so the backslashes added for quotes are not doubled again. For example, say
		/// "hi" becomes say \"hi\". Other types, such as int, pass through unchanged.
		/// </summary>
		private object escapeTagResult(object result)
		{
			if(shopManager.JSONResult)
			{
				if(result == null)
					result = "null";
				else if(result is string)
				{
					string strResult = (string)result;
					// An inner newline is replaced by two backslashes followed by n.
					strResult = strResult.TrimEnd().Replace("\\","\\\\").Replace("\"","\\\"").Replace("\n","\\\\n");
					result = strResult;
				}
				else if(result is bool)
				{
					string strRes = result.ToString().ToLower();
					result = strRes;
				}
				else if(result is double || result is float)
				{
					// Doubles and floats keep at most four decimals, rounded and without grouping:
					// 3.14159 gives 3.1416 and 2.0 gives 2. A decimal comma from the current
					// culture is turned into a point.
					double res = Convert.ToDouble(result);
					string resStr = res.ToString("##########0.####").Replace(',','.');
					resStr = resStr.Replace(",","");
					result = resStr;
				}
			}

			return result;
		}

		/// <summary>
		/// Follows the same flow as the overload without parentIdentity and passes parentIdentity
		/// on to the processor. The parameter checks are stricter: a value whose runtime type
		/// differs from the default's throws EInShopModuleTagParameterDataTypeMismatch instead of
		/// being converted, and a value that is present but null is not replaced by the default.
		/// </summary>
		public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
		{
			string moduleFileName = string.Empty;
			try
			{
                string ownTagName = tagName.ToLower();
                InShopTagInfo tInfo = GetTagInfo(ownTagName, true);

				if(!tInfo.Enabled)
					throw new EInShopModuleTagIsDisabled(tagName);

				//проверка параметров

				IInShopModuleTagProcessor processor = this.GetTagProcessorInstance(tInfo);					

				if(tInfo.TagType!=(int)InShopModuleTagType.Process)
					throw new EInShopModuleIncorrectTagType();

				if(parameters!=null)
				{					
					foreach(InShopTagParameterInfo tpi in tInfo.TagParameters)
					{
						if(!parameters.ContainsKey(tpi.ParamName))
						{	
							if(tpi.Required)
								throw new EInShopModuleTagMissingRequiredParameter(tagName+";"+tpi.ParamName);
							parameters.Add(tpi.ParamName, tpi.DefaultValue);						
						}							
					
						else
							if(parameters[tpi.ParamName].GetType()!=tpi.DefaultValue.GetType())
							throw new EInShopModuleTagParameterDataTypeMismatch(tagName, tpi.ParamName, tpi.DefaultValue.GetType().FullName, parameters[tpi.ParamName].GetType().FullName);
					}
				}

                setTagCachingOption(tagName, tInfo);

				object ret;

				if(processor is IInShopModuleTagProcessor2)
					ret = processor.ProcessTag(parentIdentity, ownTagName, parameters);
				else
					ret = processor.ProcessTag(parentIdentity, tagName, parameters);

				ret = escapeTagResult(ret);

				return ret;
			}
			finally
			{
			}
		}

        /// <summary>
        /// When the shop manager has a tag caching context, each processed tag name gets a new
        /// default TagCachingOption before its processor is called.
        /// </summary>
        private void setTagCachingOption(string tagName, InShopTagInfo tagInfo)
        {
            if (shopManager.TagCachingContext != null) {
                shopManager.TagCachingContext.SetTagCachingOption(tagName, new TagCachingOption());
            }
        }

		/// <summary>
		/// Raises EventName on every enabled processor registered for the interface. The business
		/// core's CurrentEvent is set for the duration and restored in finally, so a nested event
		/// leaves the outer name in place when it returns. Processors that fail to load, do not
		/// implement IInshopEventProcessor or report IsEnabled false are left out without any
		/// error. A failure before dispatch, such as a database error while reading the list, is
		/// returned as a failed total result rather than thrown.
		/// </summary>
		public InShopModuleTotalEventProcessorResult ProcessEvent(string InterfaceName, object Sender, string EventName, InshopEventArgs EventArgs)
		{
            string prevEvent = businessCore.CurrentEvent;
            businessCore.CurrentEvent = EventName;

            try
			{
                List<InShopEventInfo> eventInfos = getEventProcessorInfos(InterfaceName);

                List<IInShopModuleActionProcessor> processors = new List<IInShopModuleActionProcessor>();
                for (int i = 0; i < eventInfos.Count; i++)
                {
                    try
                    {
                        IInShopModuleActionProcessor processor = GetActionProcessorInstance(eventInfos[i]);
                        if (processor is IInshopEventProcessor)
                        {
                            if ((processor as IInshopEventProcessor).IsEnabled())
                            {
                                processors.Add(processor);
                            }
                        }
                    }catch(Exception ex)
                    {
                        
                    }
                }
                // ProcessEventList catches each processor's own exceptions, so the outer catch
                // sees only errors from building the list or preparing the calls.
                return ProcessEventList(processors, Sender, EventArgs, EventName, InterfaceName);
                
            }
            catch (Exception ex)
			{
				InShopModuleTotalEventProcessorResult result = new InShopModuleTotalEventProcessorResult(InterfaceName);
				result.ActionError = new Error(ex, ex.Message, null);
				result.Result = false;
				return result;
			}
            finally
            {
                businessCore.CurrentEvent = prevEvent;
            }
		}

        /// <summary>
        /// Works as the async twin of ProcessEvent, with the same processor filtering and the same
        /// save and restore of CurrentEvent. The logger and the abortable object are handed to
        /// every processor call. The restore in finally runs only after the awaited list has
        /// finished.
        /// </summary>
        public async Task<InShopModuleTotalEventProcessorResult> ProcessEventAsync(string InterfaceName, object Sender, string EventName, InshopEventArgs EventArgs, ILogger logger, IAbortableAction abortable)
        {
            string prevEvent = businessCore.CurrentEvent;
            businessCore.CurrentEvent = EventName;

            try
            {
                List<InShopEventInfo> eventInfos = getEventProcessorInfos(InterfaceName);

                List<IInShopModuleActionProcessor> processors = new List<IInShopModuleActionProcessor>();
                for (int i = 0; i < eventInfos.Count; i++)
                {
                    try
                    {
                        IInShopModuleActionProcessor processor = GetActionProcessorInstance(eventInfos[i]);
                        if (processor is IInshopEventProcessor)
                        {
                            if ((processor as IInshopEventProcessor).IsEnabled())
                            {
                                processors.Add(processor);
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                return await ProcessEventListAsync(processors, Sender, EventArgs, EventName, InterfaceName, logger, abortable);

            }
            catch (Exception ex)
            {
                InShopModuleTotalEventProcessorResult result = new InShopModuleTotalEventProcessorResult(InterfaceName);
                result.ActionError = new Error(ex, ex.Message, null);
                result.Result = false;
                return result;
            }
            finally
            {
                businessCore.CurrentEvent = prevEvent;
            }
        }

        /// <summary>
        /// Maps an upper-cased interface name to its event rows. It is built lazily and kept for
        /// this manager's lifetime, and empty lists are cached too, so a name with no processors is
        /// not queried again.
        /// </summary>
        Dictionary<string,List<InShopEventInfo>> eventProcessorInfosTable = null;
        /// <summary>
        /// Chooses the procedure by the form of the name: a name containing a dot, such as
        /// Shop.Events.IOrderEvents, is matched as a full name, and IOrderEvents as a short name.
        /// Columns are read by position: processor ID, class name, module file name, module ID.
        /// </summary>
        private List<InShopEventInfo> getEventProcessorInfos(string InterfaceName)
        {
            if (eventProcessorInfosTable == null)
                eventProcessorInfosTable = new Dictionary<string, List<InShopEventInfo>>();

            List<InShopEventInfo> eventInfos = null;
            if (eventProcessorInfosTable.ContainsKey(InterfaceName.ToUpper()))
            {
                eventInfos = eventProcessorInfosTable[InterfaceName.ToUpper()];

                return eventInfos;
            }   

            SqlDataReader rd;

            string sp = "SMA_InshopModuleEvent_GetProcessors_By_FullName";
            if (!InterfaceName.Contains("."))
                sp = "SMA_InshopModuleEvent_GetProcessors_By_ShortName";
            rd = dbEngine.ExecuteReader( CommandType.StoredProcedure, sp,new SqlParameter("@strName",InterfaceName));

            InShopEventInfo ei = null;
            List<InShopEventInfo> reval = new List<InShopEventInfo>();
            try
            {
                while (rd.Read())
                {
                    ei = new InShopEventInfo();
                    ei.ActionProcessorID = rd.GetInt32(0);
                    ei.ClassName = rd.GetString(1);
                    ei.ModuleFileName = rd.GetString(2);
                    ei.ModuleID = rd.GetInt32(3);
                    reval.Add(ei);
                }
            }
            finally
            {
                // The reader is not in a using block, so finally closes it. The list is cached
                // only after all rows have been read.
                rd.Close();
            }
            eventProcessorInfosTable.Add(InterfaceName.ToUpper(), reval);
            return reval;
           
        }

        /// <summary>
        /// Calls Method on each processor, in priority order, through the interface named
        /// InterfaceName, and folds the single results into one total. The method is looked up by
        /// name and by the runtime types of Sender and Args, so both must be non-null. Processors
        /// whose type lacks the interface are skipped without an entry. A missing method ends up as
        /// a failed result through the general catch.
        /// </summary>
        public InShopModuleTotalEventProcessorResult ProcessEventList(List<IInShopModuleActionProcessor> procs,
			object Sender, InshopEventArgs Args, string Method, string InterfaceName)
		{
            MethodInfo mi;
			InShopModuleEventProcessorResult res;
			InShopModuleTotalEventProcessorResult result = new InShopModuleTotalEventProcessorResult(InterfaceName);
			result.Result = true;


			Type[] typeargs = new Type[] {Sender.GetType(), Args.GetType()};
			Object[] args = new Object[] {Sender, Args};
			bool Cont = true;

            procs = getSortedEventProcessorsByPriority(procs, Method, InterfaceName, typeargs);

            for (int i=0; i<procs.Count; i++)
			{
				try
				{	
					IInShopModuleActionProcessor proc = procs[i];
					Type intproc  = proc.GetType().GetInterface(InterfaceName, true);
					if(intproc == null)
						continue;

                    mi = intproc.GetMethod(Method, typeargs);
                    TimeLogStart(proc.GetType().Name);
                    try
                    {
                        // CallingModule holds the running processor's full type name for the
                        // duration of the call. finally clears it, even when the processor throws.
                        businessCore.CallingModule = proc.GetType().FullName;
                        res = (InShopModuleEventProcessorResult)mi.Invoke(procs[i], args);
                    }
                    finally
                    {
                        TimeLogStop(proc.GetType().Name);
                        businessCore.CallingModule = null;
                    }
                    
                    // Only the results of calls that returned are added to EventsResults. Failures
                    // caught below reach the total only through Result, ActionError and Continue.
                    result.EventsResults.Add(res);
					// The first redirect wins, and later processors asking for a redirect do not
					// overwrite its URL or reason.
					if(res.Redirected)
						if(!result.Redirected)
						{
							result.Redirected = true;
							result.RedirectReason = res.RedirectReason;
							result.RedirectUrl = res.RedirectUrl;
						}
				}
				catch(System.Reflection.TargetInvocationException e)
				{
					res = new InShopModuleEventProcessorResult(procs[i].GetType().ToString());
					res.Result = false;
					if(e.InnerException==null)
						res.ActionError = new Error(e,e.Message);
					else	
						res.ActionError = new Error(e.InnerException, e.InnerException.Message);						
				}
				catch(Exception e)
				{
					res = new InShopModuleEventProcessorResult(procs[i].GetType().ToString());
					res.Result = false;
					res.ActionError = new Error(e,e.Message);						
				}

				// The total's Continue follows the last processor whose result was Continue,
				// Reject or Abort; any other value leaves it unchanged.
				switch(res.Continue)
				{
					case InShopModuleEventProcessorResult.EnumContinue.Continue:
						result.Continue = res.Continue;
						break;
					case InShopModuleEventProcessorResult.EnumContinue.Reject:
						result.Continue  = res.Continue;
						Cont = false;
						break;
					case InShopModuleEventProcessorResult.EnumContinue.Abort:
						result.Continue  = res.Continue;
						Cont = false;
						break;
					default:
						break;
				}				

				// Any failed processor makes the total fail. Only the first error is kept, and
				// ActionFailed is set once any failed result flags it.
				if(!res.Result)
				{
					result.Result = false;
					if(res.ActionFailed)
						result.ActionFailed = true;
					if(result.ActionError==null)
						result.ActionError = res.ActionError;
				}

				// The first processor asking for event templates decides the page identifier and
				// the templates path.
				if(!result.UseEventTemplates && res.UseEventTemplates)
				{
					result.PageIdentifier = res.PageIdentifier;
					result.TemplatesPath = res.TemplatesPath;
					result.UseEventTemplates = true;
				}
			}
			return result;
		}

        /// <summary>
        /// Folds results as ProcessEventList does, but looks methods up with fixed parameter types:
        /// object for the sender, the runtime type of Args, ILogger and IAbortableAction. Only
        /// interfaces assignable to IInshopAsyncEventProcessor are invoked. Other interfaces, and
        /// interfaces without the method, give a failed result with the message Event is not
        /// asynchronous, which is not added to EventsResults.
        /// </summary>
        public async Task<InShopModuleTotalEventProcessorResult> ProcessEventListAsync(List<IInShopModuleActionProcessor> procs, object Sender, InshopEventArgs Args, string Method, string InterfaceName, ILogger logger, IAbortableAction abortable)
        {
            InShopModuleTotalEventProcessorResult totalresult = new InShopModuleTotalEventProcessorResult(InterfaceName);
            totalresult.Result = true;


            Type abortableType = typeof(IAbortableAction);
            Type loggerType = typeof(ILogger);
            Type senderType = typeof(object);



            Type[] typeargs = new Type[] { senderType, Args.GetType(), loggerType, abortableType };
            Object[] args = new Object[] { Sender, Args, logger, abortable };
            bool cont = true;

            procs = getSortedEventProcessorsByPriority(procs, Method, InterfaceName, typeargs);

            for (int i = 0; i < procs.Count; i++)
            {
                InShopModuleEventProcessorResult res;
                try
                {
                    IInShopModuleActionProcessor proc = procs[i];
                    Type intproc = proc.GetType().GetInterface(InterfaceName, true);
                    if (intproc == null)
                        continue;

                    if (typeof(IInshopAsyncEventProcessor).IsAssignableFrom(intproc))
                    {
                        MethodInfo mi = intproc.GetMethod(Method, typeargs);
                        if (mi != null)
                        {
                            TimeLogStart(proc.GetType().Name);
                            try
                            {
                                businessCore.CallingModule = proc.GetType().FullName;
                                // The method may return a Task of the result type, which is
                                // awaited, or the result itself. Anything else throws
                                // InvalidCastException, which the catch below turns into a failed
                                // result. The finally block runs after the await, so the timing
                                // covers the whole asynchronous call.
                                var resObj = mi.Invoke(procs[i], args);
                                if(resObj is Task<InShopModuleEventProcessorResult>)
                                {
                                    Task<InShopModuleEventProcessorResult> task = resObj as Task<InShopModuleEventProcessorResult>;
                                    res = await task;
                                }
                                else if(resObj is InShopModuleEventProcessorResult)
                                    res = (InShopModuleEventProcessorResult)resObj;
                                else
                                    throw new InvalidCastException("Event returns invalid type!");

                            }
                            finally
                            {
                                TimeLogStop(proc.GetType().Name);
                                businessCore.CallingModule = null;
                            }

                            totalresult.EventsResults.Add(res);
                            if (res.Redirected)
                                if (!totalresult.Redirected)
                                {
                                    totalresult.Redirected = true;
                                    totalresult.RedirectReason = res.RedirectReason;
                                    totalresult.RedirectUrl = res.RedirectUrl;
                                }
                        }
                        else
                        {
                            // Continue is set to the enum's default value, and the switch below
                            // treats this result as that value.
                            res = new InShopModuleEventProcessorResult(procs[i].GetType().ToString());
                            res.Result = false;
                            res.SystemMessage = "Event is not asynchronous";
                            res.Continue = default(InShopModuleEventProcessorResult.EnumContinue);
                        }
                    }
                    else
                    {
                        res = new InShopModuleEventProcessorResult(procs[i].GetType().ToString());
                        res.Result = false;
                        res.SystemMessage = "Event is not asynchronous";
                        res.Continue = default(InShopModuleEventProcessorResult.EnumContinue);
                    }

                }
                catch (TargetInvocationException e)
                {
                    res = new InShopModuleEventProcessorResult(procs[i].GetType().ToString());
                    res.Result = false;
                    if (e.InnerException == null)
                        res.ActionError = new Error(e, e.Message);
                    else
                        res.ActionError = new Error(e.InnerException, e.InnerException.Message);
                }
                catch (Exception e)
                {
                    res = new InShopModuleEventProcessorResult(procs[i].GetType().ToString());
                    res.Result = false;
                    res.ActionError = new Error(e, e.Message);
                }

                switch (res.Continue)
                {
                    case InShopModuleEventProcessorResult.EnumContinue.Continue:
                        totalresult.Continue = res.Continue;
                        break;
                    case InShopModuleEventProcessorResult.EnumContinue.Reject:
                        totalresult.Continue = res.Continue;
                        cont = false;
                        break;
                    case InShopModuleEventProcessorResult.EnumContinue.Abort:
                        totalresult.Continue = res.Continue;
                        cont = false;
                        break;
                    default:
                        break;
                }

                if (!res.Result)
                {
                    totalresult.Result = false;
                    if (res.ActionFailed)
                        totalresult.ActionFailed = true;
                    if (totalresult.ActionError == null)
                        totalresult.ActionError = res.ActionError;
                }

                if (!totalresult.UseEventTemplates && res.UseEventTemplates)
                {
                    totalresult.PageIdentifier = res.PageIdentifier;
                    totalresult.TemplatesPath = res.TemplatesPath;
                    totalresult.UseEventTemplates = true;
                }

            }
            return totalresult;
        }
     
        /// <summary>
        /// Passes the interface's full name, which contains a dot whenever the interface has a
        /// namespace, so getEventProcessorInfos queries by full name.
        /// </summary>
        public InShopModuleEventProcessorResult ProcessEvent(Type Interface,
			object Sender, string EventName, InshopEventArgs EventArgs)
		{
			return this.ProcessEvent(Interface.FullName, Sender, EventName, EventArgs);
		}

        /// <summary>
        /// Timing is recorded only when a TimeLog tree is attached; otherwise these calls do
        /// nothing.
        /// </summary>
        private void TimeLogStart(string name)
        {
            if (TimeLog != null)
                TimeLog.Start(name);
        }
        
        private void TimeLogStop(string name)
        {
            if (TimeLog != null)
                TimeLog.Stop(name);
        }

        /// <summary>
        /// Returns the list unchanged unless it holds more than one processor and at least one
        /// method carries a non-zero priority. In that case processors are ordered by descending
        /// priority, so priorities 10, 0 and 5 for A, B and C give A, C, B. List.Sort is not
        /// stable, so processors with equal priority may change places. Processors without the
        /// interface are left out of a sorted list, and the caller skips them anyway.
        /// </summary>
        private static List<IInShopModuleActionProcessor> getSortedEventProcessorsByPriority(List<IInShopModuleActionProcessor> procs, string Method, string InterfaceName, Type[] typeargs)
        {
            List<IInShopModuleActionProcessor> ordProcs = procs;
            if (procs.Count > 1)
            {
                Type intproc;
                MethodInfo mi;
                List<EventProcessorHolder> processors = new List<EventProcessorHolder>();
                bool isAnyEventPriorityAttribute = false;

                for (int i = 0; i < procs.Count; i++)
                {
                    IInShopModuleActionProcessor proc = procs[i];
                    intproc = proc.GetType().GetInterface(InterfaceName, true);
                    if (intproc == null)
                        continue;
                    mi = intproc.GetMethod(Method, typeargs);
                    int priority = 0;
                    // The attribute is read from the interface method, not from the implementing
                    // class. Priority is therefore declared per interface method, for example
                    // [EventPriority(10)] on the method signature. An interface without the method
                    // gives priority 0, and the caller answers for the processor itself.
                    object[] attributes = mi?.GetCustomAttributes(typeof(EventPriorityAttribute), false);
                    if (attributes != null && attributes.Length > 0)
                    {
                        priority = ((EventPriorityAttribute)attributes[0]).Priority;
                        if (priority != 0)
                            isAnyEventPriorityAttribute = true;
                    }
                    EventProcessorHolder holder = new EventProcessorHolder();
                    holder.processor = proc;
                    holder.Priority = priority;

                    processors.Add(holder);
                }
                if (isAnyEventPriorityAttribute)
                {

                    processors.Sort((item1, item2) => {
                        // Negating CompareTo turns the ascending comparison into descending order.
                        return -item1.Priority.CompareTo(item2.Priority);
                    });
                     
                    ordProcs = new List<IInShopModuleActionProcessor>();
                    for (int i=0; i<processors.Count; i++)
                    {
                        ordProcs.Add(processors[i].processor);
                    }
                }
            }

            return ordProcs;
        }
        /// <summary>
        /// Pairs a processor with the priority read for it, so both move together while sorting.
        /// </summary>
        internal class EventProcessorHolder
        {
            public IInShopModuleActionProcessor processor;
            public int Priority = 0;
        }


		/// <summary>
		/// Gives callers the initialized processor for a registered, enabled action without running
		/// it. An unknown action throws from GetActionInfo, and a disabled one throws
		/// EInShopModuleActionIsDisabled.
		/// </summary>
		public IInShopModuleActionProcessor GetActionProcessor(string actionName)
		{
			InShopActionInfo actionInfo = this.GetActionInfo(actionName);
			if(actionInfo == null)
				throw new EInShopModuleActionIsNotExists(actionName);
			if(!actionInfo.Enabled)
                throw new EInShopModuleActionIsDisabled(actionName);

            IInShopModuleActionProcessor processor = GetActionProcessorInstance(actionInfo);
            return processor;
		}

		/// <summary>
		/// Checks the parameters against the registered list, then calls the processor
		/// synchronously, and a null table skips all checks. A missing required parameter throws. A
		/// missing optional one is added only when its default is non-null and not an empty string,
		/// so for such defaults the processor sees no key at all.
		/// </summary>
		public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
		{
			InShopActionInfo actionInfo = this.GetActionInfo(actionName);
			if(!actionInfo.Enabled)
				throw new EInShopModuleActionIsDisabled(actionName);
			IInShopModuleActionProcessor processor = this.GetActionProcessorInstance(actionInfo);

			if(parameters!=null)
			{					
				foreach(InShopActionParameterInfo tpi in actionInfo.ActionParameters)
				{
					if(tpi.Required && !parameters.ContainsKey(tpi.ParamName))						
						throw new EInShopModuleActionMissingRequiredParameter(actionName,tpi.ParamName);
					
					if(!parameters.ContainsKey(tpi.ParamName) &&
						(tpi.DefaultValue!=null && (!(tpi.DefaultValue is string)  ||  ((tpi.DefaultValue is string)  &&  ((string)tpi.DefaultValue!= string.Empty))))
						)
						parameters.Add(tpi.ParamName, tpi.DefaultValue);	

					// A value whose runtime type differs from the default's is converted with the
					// shop manager's converter, and any conversion failure becomes
					// EInShopModuleActionParameterDataTypeMismatch. Null values and parameters
					// with null defaults are left as they are.
					if(parameters.ContainsKey(tpi.ParamName) && tpi.DefaultValue!=null 
						&& parameters[tpi.ParamName]!=null && parameters[tpi.ParamName].GetType()!=tpi.DefaultValue.GetType())
					{
						//попробуем эсли не получится сформируем ошибку
						try
						{
							parameters[tpi.ParamName] = shopManager.ConvertToSystemType(parameters[tpi.ParamName],tpi.DefaultValue.GetType());						
						}
						catch
						{
							throw new EInShopModuleActionParameterDataTypeMismatch(actionName,tpi.ParamName, tpi.DefaultValue.GetType().FullName, parameters[tpi.ParamName].GetType().FullName);
						}
					}
				}
			}
			return processor.ProcessAction(actionName,parameters);

		}


		/// <summary>
		/// Checks the parameters as ProcessAction does. Processors that implement
		/// IAsyncActionProcessor are awaited with the logger and the abortable action, and others
		/// run through the synchronous ProcessAction.
		/// </summary>
		public async Task<InShopModuleActionProcessorResult> ProcessActionAsync(string actionName, InShopModuleParametersTable parameters, ILogger logger, IAbortableAction abortableAction)
		{
			InShopActionInfo actionInfo = this.GetActionInfo(actionName);
			if (!actionInfo.Enabled)
				throw new EInShopModuleActionIsDisabled(actionName);
			IInShopModuleActionProcessor processor = this.GetActionProcessorInstance(actionInfo);

			if (parameters != null)
			{
				foreach (InShopActionParameterInfo tpi in actionInfo.ActionParameters)
				{
					if (tpi.Required && !parameters.ContainsKey(tpi.ParamName))
						throw new EInShopModuleActionMissingRequiredParameter(actionName, tpi.ParamName);

					if (!parameters.ContainsKey(tpi.ParamName) &&
						(tpi.DefaultValue != null && (!(tpi.DefaultValue is string) || ((tpi.DefaultValue is string) && ((string)tpi.DefaultValue != string.Empty))))
						)
						parameters.Add(tpi.ParamName, tpi.DefaultValue);

					if (parameters.ContainsKey(tpi.ParamName) && tpi.DefaultValue != null
						&& parameters[tpi.ParamName] != null && parameters[tpi.ParamName].GetType() != tpi.DefaultValue.GetType())
					{
						//попробуем эсли не получится сформируем ошибку
						try
						{
							parameters[tpi.ParamName] = shopManager.ConvertToSystemType(parameters[tpi.ParamName], tpi.DefaultValue.GetType());
						}
						catch
						{
							throw new EInShopModuleActionParameterDataTypeMismatch(actionName, tpi.ParamName, tpi.DefaultValue.GetType().FullName, parameters[tpi.ParamName].GetType().FullName);
						}
					}
				}
			}

            if(processor is IAsyncActionProcessor)
                return await ((IAsyncActionProcessor)processor).ProcessActionAsync(actionName, parameters,logger, abortableAction);

			return processor.ProcessAction(actionName, parameters);

		}

        /// <summary>
        /// Runs a collection-type tag. The name is lower-cased only for the lookup, and the
        /// processor receives it as written. Unlike in ProcessTag, parameters must not be null, and
        /// a value whose runtime type differs from the default's throws
        /// EInShopModuleTagParameterDataTypeMismatch instead of being converted.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            // Timing here uses the shop manager's own log, not this class's TimeLog, and finally
            // closes the entry even when a check throws.
            shopManager.TimeLogStart("GetCollection " + tagName);
            try
            {
                InShopTagInfo tInfo = GetTagInfo(tagName);

                if (!tInfo.Enabled)
                    throw new EInShopModuleTagIsDisabled(tagName);

                //проверка параметров

                IInShopModuleTagProcessor processor = this.GetTagProcessorInstance(tInfo);

                if (tInfo.TagType != (int)InShopModuleTagType.Collection)
                    throw new EInShopModuleIncorrectTagType();

                foreach (InShopTagParameterInfo tpi in tInfo.TagParameters)
                {
                    if (tpi.Required && !parameters.ContainsKey(tpi.ParamName))
                        throw new EInShopModuleTagMissingRequiredParameter(tagName + ";" + tpi.ParamName);

                    if (!parameters.ContainsKey(tpi.ParamName))
                        parameters.Add(tpi.ParamName, tpi.DefaultValue);

                    if (tpi.DefaultValue != string.Empty && parameters[tpi.ParamName].GetType() != tpi.DefaultValue.GetType())
                        throw new EInShopModuleTagParameterDataTypeMismatch(tagName, tpi.ParamName, tpi.DefaultValue.GetType().FullName, parameters[tpi.ParamName].GetType().FullName);
                }

                setTagCachingOption(tagName, tInfo);
                return processor.GetCollection(tagName, parameters);
            }
            finally
            {
                shopManager.TimeLogStop("GetCollection " + tagName);
            }
        }
        /// <summary>
        /// Does the same as the other GetCollection and passes Identity through to the processor.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            shopManager.TimeLogStart("GetCollection " + tagName);
            try
            {
                InShopTagInfo tInfo = GetTagInfo(tagName);

                if (!tInfo.Enabled)
                    throw new EInShopModuleTagIsDisabled(tagName);

                //проверка параметров

                IInShopModuleTagProcessor processor = this.GetTagProcessorInstance(tInfo);

                if (tInfo.TagType != (int)InShopModuleTagType.Collection)
                    throw new EInShopModuleIncorrectTagType();

                foreach (InShopTagParameterInfo tpi in tInfo.TagParameters)
                {
                    if (tpi.Required && !parameters.ContainsKey(tpi.ParamName))
                        throw new EInShopModuleTagMissingRequiredParameter(tagName + ";" + tpi.ParamName);

                    if (!parameters.ContainsKey(tpi.ParamName))
                        parameters.Add(tpi.ParamName, tpi.DefaultValue);

                    if (tpi.DefaultValue!=string.Empty && parameters[tpi.ParamName].GetType() != tpi.DefaultValue.GetType())
                        throw new EInShopModuleTagParameterDataTypeMismatch(tagName, tpi.ParamName, tpi.DefaultValue.GetType().FullName, parameters[tpi.ParamName].GetType().FullName);
                }

                setTagCachingOption(tagName, tInfo);
                return processor.GetCollection(tagName, Identity, parameters);
            }
            finally
            {
                shopManager.TimeLogStop("GetCollection " + tagName);
            }
        }

        /// <summary>
        /// Converts a tag parameter to the type of its default. A Unit value is a special case: it
        /// always returns its numeric value truncated to an int, whatever the default's type, so
        /// 12.7 pixels gives 12. Other values go through Convert.ChangeType with the current
        /// culture. Any failure is rethrown as EInShopModuleTagParameterDataTypeMismatch, with the
        /// conversion message appended to the found type name.
        /// </summary>
        private object ChangeParamType(string tagName, string currentParamName, object currentParam, object defaultParam)
        {
            try
            {
                Type currParamType = currentParam.GetType();
                Type defaultParamType = defaultParam.GetType();

                if (currParamType.Equals(typeof(System.Web.UI.WebControls.Unit)))
                {
                    System.Web.UI.WebControls.Unit unitParam = (System.Web.UI.WebControls.Unit)currentParam;
                    return (int)unitParam.Value;
                }

                return Convert.ChangeType(currentParam, defaultParamType);
            }
            catch(Exception ex)
            {               
                throw new EInShopModuleTagParameterDataTypeMismatch(tagName, currentParamName, defaultParam.GetType().FullName, currentParam.GetType().FullName+ex.Message);
            }
        }


		/// <summary>
		/// Registers every DLL in the modules folder again. A missing folder returns false without
		/// touching the database. When at least one DLL is present, all registrations are deleted
		/// first. Files are then registered in the order GetFiles returns them until one fails; the
		/// remaining files stay unregistered and false is returned. An empty folder leaves the
		/// existing registrations alone and returns true.
		/// </summary>
		public bool RegisterModules()
		{
            bool result = true;

			string appPath = this.getPhysicalApplicationPath();
			string modulesFolder = Path.Combine(appPath, this.configManager.ReadValue("Shop.Modules","ModulesFolder"));

			// Folder doesn't exist, return false;
			if(!Directory.Exists(modulesFolder))
				return false;

			string[] moduleFilesList = Directory.GetFiles(modulesFolder, "*.dll");

			if(moduleFilesList.Length>0)
				this.DeleteModules();

			foreach(string moduleFileName in moduleFilesList)
			{
				if(result)
					result = this.RegisterModule(moduleFileName);
				else
					break;
			}

			return result;
		}



		/// <summary>
		/// Gives the stored parameter type name: the default value's runtime type, or System.Int32
		/// when the default is null.
		/// </summary>
		private string GetTypeFullName(object value)
		{
			string res = string.Empty;
			if(value!=null)						
				res = value.GetType().FullName;
			else
				res = typeof(int).FullName; //as default
			return res;
		}

		/// <summary>
		/// Turns a default value into text for registration. Null gives the text of int.MinValue,
		/// which matches the Int32 type that GetTypeFullName stores for null. Strings and integral
		/// types use Convert.ToString, booleans give 1 or 0, float and double give en-US text such
		/// as 1.5, and DateTime gives its tick count. Any other type, for example decimal, is
		/// stored as an empty string.
		/// </summary>
		private string GetStringRepresentationOfValue(object value)
		{
			if(value==null)
				return int.MinValue.ToString();

			if(value.GetType()==typeof(string)||value.GetType()==typeof(short)||value.GetType()==typeof(int)||value.GetType()==typeof(long))
				return Convert.ToString(value);

			if(value.GetType()==typeof(bool)) //bool value
				return (bool)value==true?"1":"0";

			if(value.GetType()==typeof(float)) //float value
				return ((float)value).ToString(new CultureInfo("en-US"));

			if(value.GetType()==typeof(double)) //double value
				return ((double)value).ToString(new CultureInfo("en-US"));

			if(value.GetType()==typeof(System.DateTime))
				return ((System.DateTime)value).Ticks.ToString();

			return string.Empty;
		}

		/// <summary>
		/// Receives the raw strDefaultValue column and the type rebuilt from strParamType. A null
		/// type matches none of the checks and falls through to the shop manager's converter.
		/// </summary>
		private object GetValueOfStringRepresentation(object value, Type type)
		{
			// The forms GetStringRepresentationOfValue stores: DateTime as ticks, numbers in en-US
			// format. The rest (booleans as "1" or "0") the shop manager's converter reads.
			if(type==typeof(System.DateTime))
				return new System.DateTime(Convert.ToInt64(value));
			// Parsing with the same en-US culture used when storing means a stored 1.5 is not
			// misread on a server whose culture uses a decimal comma.
			if(type==typeof(short)||type==typeof(long)||type==typeof(float)||type==typeof(double))
				return Convert.ChangeType(value, type, new CultureInfo("en-US"));
			return shopManager.ConvertToSystemType(value, type);
		}

        /// <summary>
        /// Lists the file names of modules whose action processors are registered for event
        /// interfaces declared by the module named eventModule, matched with or without a .dll
        /// suffix. RegisterModule uses the list to register those listening modules again.
        /// </summary>
        private List<string> GetEventProcesors(string eventModule)
        {
            List<string> result = new List<string>();
            string sqlCommand = @"SELECT distinct SMA_InShopModule.strModuleFileName from
                        SMA_InShopModule
                        inner join
                        SMA_InShopModuleActionProcessor
                        on SMA_InShopModule.intModuleID = SMA_InShopModuleActionProcessor.intModuleID
                        inner join 
                        SMA_InshopModuleEventProcessor
                        on
                        SMA_InShopModuleActionProcessor.intActionProcessorID = SMA_InshopModuleEventProcessor.intIDActionProcessor
                        inner join
                        SMA_InShopModuleEventInterface
                        on 
                        SMA_InshopModuleEventProcessor.intIDEventInterface = SMA_InShopModuleEventInterface.intEventsInterfaceID
						inner join
						SMA_InShopModule as SMA_InShopModule1
						on SMA_InShopModule1.intModuleID = SMA_InShopModuleEventInterface.intModuleID
                        WHERE
                        SMA_InShopModule1.strModuleFileName = @eventModule or SMA_InShopModule1.strModuleFileName = @eventModule + '.dll'";

            using (SqlDataReader rd = dbEngine.ExecuteReader(CommandType.Text, sqlCommand, new SqlParameter("@eventModule", (object)eventModule ?? DBNull.Value)))
            {
                while (rd.Read())
                {
                    result.Add(rd.GetString(0));
                }
            }

            return result;
        }
		
		/// <summary>
		/// The public entry point treats a missing file as an error, unlike the dependent
		/// registrations below.
		/// </summary>
		public bool RegisterModule(string  moduleFileName)
        {
            return RegisterModule(moduleFileName, false);
        }
        /// <summary>
        /// Registers one assembly in the database. The interface assembly itself is skipped by file
        /// name. An assembly with no public concrete type implementing the module interface returns
        /// true without writing anything. Otherwise, inside a transaction, the module's old rows
        /// are replaced, its event interfaces, tag processors, action processors, page identifiers
        /// and event links are inserted, and modules listening to its events are registered again
        /// afterwards.
        /// </summary>
        private bool RegisterModule(string moduleFileName, bool ignoreModuleMissing)
        {
            bool result = true;
			if(Path.GetFileName(moduleFileName).ToLower().CompareTo("InShopModuleInterface.dll".ToLower())==0)
                return result;

            // Gives the folder of the file being registered; listening modules are looked for as
            // files in the same folder.
            string appPath = Path.GetDirectoryName(moduleFileName);

			// A listening module whose file no longer exists is skipped.
			if(ignoreModuleMissing && !File.Exists(moduleFileName))
				return result;

			// Assembly.LoadFrom and GetTypes run before the transaction starts, so a load failure
			// in a direct call throws to the caller instead of being recorded through
			// SetLastError.
			Assembly asm = Assembly.LoadFrom(moduleFileName);
			Type[] typelist = asm.GetTypes();

			bool moduleFound = false;
			Type moduleClass = null;

			// Only the first matching type, in GetTypes order, is used as the module class.
			foreach(Type t in typelist)
			{
				if (t.IsPublic && !(t.IsAbstract))
					if(t.GetInterface("Quaretix.InShop.Modules.IInShopModule")!=null)
					{
						moduleFound = true;
						moduleClass = t;
						break;
					}
			}

			if(moduleFound && result && moduleClass != null)
			{
				IInShopModule module = (IInShopModule)Activator.CreateInstance(moduleClass);
				bool startFrom = true;

				// A registration nested in another, or run while a caller already holds a
				// transaction, joins that transaction. startFrom records whether this call opened
				// it and so owns the commit or rollback.
				if(!dbEngine.IsTransactionActive)
					dbEngine.BeginTransaction();
				else
					startFrom = false;

				try
				{
                try
                {
                    // This runs before DeleteModule, while the module's current event interface
                    // rows still exist for the query to join on.
                    var eventGroups = GetEventProcesors(Path.GetFileName(moduleFileName));

                    DeleteModule(Path.GetFileName(moduleFileName));

					SqlParameter[] p = new SqlParameter[9];
					p[0] = new SqlParameter("@strModuleName", SqlDbType.NVarChar, 255);
					p[0].Value = module.GetModuleName();
					p[1] = new SqlParameter("@strModuleFileName", SqlDbType.NVarChar, 255);
					p[1].Value = Path.GetFileName(moduleFileName);
					p[2] = new SqlParameter("@strModuleDescription", SqlDbType.NVarChar, 2048);
					p[2].Value = module.GetModuleDescription();
					p[3] = new SqlParameter("@intModuleMajorVersion", SqlDbType.Int);
					p[3].Value = module.GetMajorVersion();
					p[4] = new SqlParameter("@intModuleMinorVersion", SqlDbType.Int);
					p[4].Value = module.GetMinorVersion();
					p[5] = new SqlParameter("@strAuthor", SqlDbType.NVarChar, 255);
					p[5].Value = module.GetAuthor();
					p[6] = new SqlParameter("@strCompany", SqlDbType.NVarChar, 255);
					p[6].Value = module.GetCompany();
					p[7] = new SqlParameter("@strCopyright", SqlDbType.NVarChar, 255);
					p[7].Value = module.GetCopyright();
					p[8] = new SqlParameter("@strActivationKey", SqlDbType.NVarChar, 255);
					p[8].Value = module.GetActivationKey();
					
					// The insert procedure returns the new module ID, which every following row
					// for this module references.
					int moduleID = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure,"SMA_InShopModule_Insert", p));

					foreach(Type t in typelist)
					{						
						// Public interfaces that derive from the event processor interface are
						// recorded as event interfaces of this module. The base interface itself
						// is not recorded, because an interface's own type is not among the
						// interfaces it inherits.
						if (t.IsPublic && t.IsInterface && t.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor")!=null)
						{							
							if (t.IsInterface && t.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor")!=null)
							{
                                var eventGroup = GetEventProcesors(t.FullName);

								int eventInterfaceID = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure,"SMA_InShopModuleEventInterface_Insert", 
									new SqlParameter("@intModuleID",moduleID),
									new SqlParameter("@strClassName", t.FullName)));
							}
						}
                        // Each concrete public class is checked for the tag and action processor
                        // roles separately, so one class can register as both.
                        if (t.IsPublic && !(t.IsAbstract))
						{													
							if(t.GetInterface("Quaretix.InShop.Modules.IInShopModuleTagProcessor")!=null)
							{
								int tagProcessorID = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleTagProcessor_Insert", 
										new SqlParameter("@intModuleID", moduleID),
										new SqlParameter("@strClassName", t.FullName)));
								// создаем экземпляр класса и вытаскиваем из него список тагов
								IInShopModuleTagProcessor instance = (IInShopModuleTagProcessor)Activator.CreateInstance(t);
								// A throwaway instance, created with the parameterless constructor
								// and never initialized, only reports the tags. A null list
								// registers the processor with no tags.
								List<InShopModuleTagInfo> tags = instance.GetSupportedTags();
								if(tags!=null)
								{
									foreach(InShopModuleTagInfo info in tags)
									{
										int tagID = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleTag_Insert", 
											new SqlParameter("@intTagProcessorID", tagProcessorID),
											new SqlParameter("@strTagName", info.TagName),
											new SqlParameter("@strTagDescription", info.TagDescription==null?string.Empty:info.TagDescription),
											new SqlParameter("@intTagType", (int)info.TagType),
											new SqlParameter("@intPrecompilableType", (int)info.PrecompilableType)
											));

										foreach(InShopModuleTagInfoParam param in info.TagParameters)
										{
											// Each parameter stores its type name and default as
											// text through GetTypeFullName and
											// GetStringRepresentationOfValue, and GetTagInfo later
											// reverses both.
											this.dbEngine.ExecuteProcedureNonQuery("SMA_InShopModuleTagParameter_Insert", 
												new SqlParameter("@intTagID", tagID),
												new SqlParameter("@strParamName", param.ParamName),
												new SqlParameter("@strParamDescription", param.ParamDescription==null?string.Empty:param.ParamDescription),
												new SqlParameter("@strParamType", GetTypeFullName(param.DefaultValue)),
												new SqlParameter("@strDefaultValue", GetStringRepresentationOfValue(param.DefaultValue)),
												new SqlParameter("@bitRequired",param.Required)
												);
										}
									}
								}
							}
							if(t.GetInterface("Quaretix.InShop.Modules.IInShopModuleActionProcessor")!=null)
							{
								int actionProcessorID = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleActionProcessor_Insert", 
									new SqlParameter("@intModuleID", moduleID),
									new SqlParameter("@strClassName", t.FullName)));
								// создаем экземпляр класса и вытаскиваем из него список действий
								IInShopModuleActionProcessor instance = (IInShopModuleActionProcessor)Activator.CreateInstance(t);
								List<InShopModuleActionInfo> actions = instance.GetSupportedActions();
								if(actions!=null)
								{
									foreach(InShopModuleActionInfo info in actions)
									{
										// Unlike a tag description, a null action description is
										// passed to the procedure unchanged.
										int actionID = Convert.ToInt32(dbEngine.ExecuteScalar(CommandType.StoredProcedure, "SMA_InShopModuleAction_Insert", 
											new SqlParameter("@intActionProcessorID", actionProcessorID),
											new SqlParameter("@strActionName", info.ActionName),
											new SqlParameter("@strActionDescription", info.ActionDescription)
											));

										foreach(InShopModuleActionInfoParam param in info.ActionParameters)
										{
											this.dbEngine.ExecuteProcedureNonQuery("SMA_InShopModuleActionParameter_Insert", 
												new SqlParameter("@intActionID", actionID),
												new SqlParameter("@strParamName", param.ParamName),
												new SqlParameter("@strParamDescription", param.ParamDescription==null?string.Empty:param.ParamDescription),
												new SqlParameter("@strParamType",GetTypeFullName(param.DefaultValue)),
												new SqlParameter("@strDefaultValue", GetStringRepresentationOfValue(param.DefaultValue)),
												new SqlParameter("@bitRequired",param.Required)
												);
										}
									}
								}


                                // создаем PageIdentifiers
                                var identifierList = instance.GetSupportedPageIdentifiers();

                                if (identifierList != null)
                                {

                                    foreach (InshopModulePageIdentifierInfo identifierInfo in identifierList)
                                    {
                                        this.dbEngine.ExecuteProcedureNonQuery("SMA_InShopModulePageIdentifier_Insert",
                                        new SqlParameter("@strPageIdentName", identifierInfo.PageIdentName),
                                        new SqlParameter("@intModuleID", moduleID),
                                        new SqlParameter("@bitDefault", identifierInfo.IsDefault),
                                        new SqlParameter("@strPageIdentDescription", identifierInfo.PageIdentDescription == null ? string.Empty : identifierInfo.PageIdentDescription),
                                        new SqlParameter("@strKeyword", identifierInfo.Keyword == null ? string.Empty : identifierInfo.Keyword)
                                    );
                                    }
                                }

                                //создаем EventProcessor'a
                                Type[] interfaces = t.GetInterfaces();

                                // Each interface of the class that itself inherits the event
                                // processor interface links this action processor to that
                                // interface name. The priority comes from a
                                // ModulePriorityAttribute on the class, or is 0 without one.
                                foreach (Type iface in interfaces)
                                {
                                    if (iface.GetInterface("Quaretix.InShop.Modules.IInshopEventProcessor") != null)
                                    {
                                        int priority = 0;
                                        object[] attributes = t.GetCustomAttributes(typeof(ModulePriorityAttribute), false);
                                        if (attributes != null && attributes.Length > 0)
                                        {
                                            priority = ((ModulePriorityAttribute)attributes[0]).Priority;
                                        }
                                        this.dbEngine.ExecuteProcedureNonQuery("SMA_InShopModuleEventProcessor_Insert",
                                            new SqlParameter("@intIDActionProcessor", actionProcessorID),
                                            new SqlParameter("@interface", iface.FullName),
                                            new SqlParameter("@intPriority", priority)
                                            );
                                    }
                                }
                            }
						}
					}
                    

                    // Dependent modules are registered with ignoreModuleMissing set, so a missing
                    // file is skipped. They join this call's open transaction, so their rows
                    // commit or roll back together with this module's.
                    foreach (var module2fileeName in eventGroups)
                        if (!RegisterModule(Path.Combine(appPath, module2fileeName), true))
                            result = false;

                }
                catch (FileNotFoundException)
                {
                    // With ignoreModuleMissing set, a missing file anywhere in this registration
                    // ends it quietly and keeps the result true. In a direct call the exception
                    // goes on to the outer catch, which rolls back.
                    if (!ignoreModuleMissing)
                    {
                        throw;
                    }
                }



                // A false from a dependent registration above rolls the whole registration back.
                if (startFrom)
                    if (result)
                        dbEngine.CommitTransaction();
                    else
                        dbEngine.RollbackTransaction();
				}
				catch(Exception e)
				{
					// Any other failure rolls back only when this call opened the transaction; the
					// exception is reported through the shop manager and false is returned. A
					// nested call leaves the rollback to its owner through that false result.
					if(startFrom)
						dbEngine.RollbackTransaction();
					result = false;
					shopManager.SetLastError(e);
				}
				module = null;
			}

			asm = null;
			return result;
		}

		/// <summary>
		/// Removes every module registration in one procedure. On failure the exception is stored
		/// as the shop manager's last error and false is returned.
		/// </summary>
		public bool DeleteModules()
		{
			try
			{
				this.dbEngine.ExecuteNonQuery(System.Data.CommandType.StoredProcedure,"SMA_InShopModule_DeleteAllModules");
				return true;
			}
			catch(Exception e)
			{
				shopManager.SetLastError(e);
				return false;
			}
		}

		/// <summary>
		/// Removes one module's registration by file name only, so a full path and a bare name have
		/// the same effect. Failures are swallowed and reported as false without recording the
		/// error.
		/// </summary>
		public bool DeleteModule(string moduleFileName)
		{
			try
			{
				this.dbEngine.ExecuteSP("SMA_InShopModule_Delete",Path.GetFileName(moduleFileName));
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Changes a tag's enabled flag and drops its lower-cased cache entry, so the next cache
		/// lookup reads the new state. Copies already held in a manager's _tagInfos are not
		/// touched.
		/// </summary>
		public bool SetTagState(string tagName, bool state)
		{
			try
			{
				this.dbEngine.ExecuteSP("SMA_InShopModuleTag_SetTagState", tagName, state);
				cacheManager.Remove(CacheObjectTypes.TagInfo, tagName.ToLower(),0,0,0,0,0 );
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Works as the action counterpart of SetTagState. GetActionInfo reads only through the
		/// cache manager, so the change is seen on the next lookup.
		/// </summary>
		public bool SetActionState(string actionName, bool state)
		{
			try
			{
				this.dbEngine.ExecuteSP("SMA_InShopModuleAction_SetActionState", actionName, state);
				cacheManager.Remove(CacheObjectTypes.ActionInfo, actionName.ToLower(),0,0,0,0,0 );
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Looks only at modules already loaded into the application-wide container, not at the
		/// database. 0 means no processor has loaded the module yet.
		/// </summary>
		public int GetModuleID(string moduleFileName)
		{
			InShopModuleInfo minfo = this.inshopModuleContainer.GetModuleByFileName(moduleFileName);
			if(minfo == null)
			{
				return 0;
			}
			else
				return minfo.ModuleID;
		}


        /// <summary>
        /// Returns the parameter a template may give without naming it, as chosen by the tag row's
        /// GetDefaultParameter. GetTagInfo lower-cases the name and throws for an unknown tag.
        /// </summary>
        public string GetTagDefaultParameter(string tagName)
        {
            InShopTagInfo tInfo = GetTagInfo(tagName);
            if (tInfo != null)
            {
                string result = tInfo.GetDefaultParameter();
                return result;
            }
            else
                return null;
        }
        /// <summary>
        /// Decides how a tag parameter's value is parsed. Checked case by case, the result is
        /// ParseExpression only when the parameter name is expression or eval in any case, or when
        /// the tag is mathoperation with value1 or value2 in any case. Every other pair, including
        /// config, property, name and templatepath, gets ParseDirect. Example: MathOperation with
        /// VALUE2 misses the exact-case switches and matches the last one.
        /// </summary>
        public ParseType GetTagParameterParsingType(string tagName, string paramName)
        {
            switch (paramName)
            {
                case "expression":
                case "eval":
                case "Expression":
                case "Eval":
                    return ParseType.ParseExpression;
                case "config":
                case "Config":
                case "property":
                case "Property":

                case "TemplatePath":
                case "templatepath":

                case "name":
                    return ParseType.ParseDirect;
                default:
                    break;
            }
            switch (tagName + "." + paramName)
            {
                case "mathoperation.value1":
                case "mathoperation.value2":
                case "MathOperation.Value1":
                case "MathOperation.Value2":
                    return ParseType.ParseExpression;
                default:
                    break;
            }
            switch (paramName.ToLower())
            {
                case "expression":
                case "eval":
                    return ParseType.ParseExpression;
                default:
                    break;
            }
            switch (tagName.ToLower())
            {
                case "getconfigvalue":
                case "config":
                case "getproduct":
                case "getlevel":
                    return ParseType.ParseDirect;
                default:
                    break;
            }
            switch (tagName.ToLower() + "." + paramName.ToLower())
            {
                case "mathoperation.value1":
                case "mathoperation.value2":
                    return ParseType.ParseExpression;
                default:
                    break;
            }
            return ParseType.ParseDirect;
        }

        /// <summary>
        /// Finds the class in the tag's module whose simple name equals the tag name, ignoring
        /// case, and which derives from the base tag provider type named by the assembly-qualified
        /// string below; it returns null when none does. If the module is not yet loaded, it is
        /// loaded and added to the shared container, as in GetTagProcessorInstance.
        /// </summary>
        private Type getTagObjectType(InShopTagInfo tagInfo)
        {

            InShopModuleInfo moduleInfo = inshopModuleContainer.GetModuleByID(tagInfo.ModuleID);
            if (moduleInfo == null)
            {
                (shopManager as ShopManager).DebugToDB("tag processor loading");

                moduleInfo = new InShopModuleInfo();
                string appPath = this.getPhysicalApplicationPath();
                moduleInfo.ModuleFileName = Path.Combine(Path.Combine(appPath, this.configManager.ReadValue("Shop.Modules", "ModulesFolder")), tagInfo.ModuleFileName);
                moduleInfo.ModuleID = tagInfo.ModuleID;
                moduleInfo.AssemblyInstance = Assembly.LoadFrom(moduleInfo.ModuleFileName);
                this.inshopModuleContainer.Add(moduleInfo);
                (shopManager as ShopManager).DebugToDB("tag processor loaded");
            }

            Type[] types = moduleInfo.AssemblyInstance.GetTypes();
            Type baseTagProviderType = Type.GetType("Quaretix.InShop.Modules.InShopBaseTagProvider, InShopBaseTagProvider.dll, ");

            foreach (Type t in types)
            {
                if (t.Name.ToLower() == tagInfo.TagName.ToLower() && t.IsSubclassOf(baseTagProviderType))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Optional timing tree; when it is null, processor calls during event dispatch are not
        /// timed.
        /// </summary>
        public TimeLogTree TimeLog { get; set; }
    }
}
