/*
 * Part of the shop manager that serves Web pages with layouts, templates, configuration and a few
 * request checks. GetLayoutInfo turns a processed action into a LayoutInfo. The result is restored
 * from the cache when it can be, or built by layoutModule, and bare template file names are
 * resolved to full paths through the GetTemplatePath overloads. RenderFromTemplate and
 * RenderFromString render into a string, using the current ShopBasePage handler or a temporary
 * page swapped in as HttpContext.Current.Handler. Per-level update times live in the shared cache
 * under hash-code keys. Admin checks combine role ids, session flags, web.config values and IP
 * ranges.
 */
using System;
using System.Net.Http;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;

using System.ComponentModel;
using System.Net.Mail;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.Services;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Modules.StatLog;
using Quaretix.InShop.Modules.DataExchanger;
using Quaretix.InShop.Modules.SchedulerTasks;
using System.Web.SessionState;
using Microsoft.Win32.SafeHandles;
using Quaretix.InShop.Misc.Text;
using Quaretix.InShop.Misc.Preview;
using Quaretix.InShop.Misc.Files;
using Quaretix.Misc;

using System.Linq;
using Quaretix.InShop.Misc.Debug;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.InShop.Misc.PromiseKeep;
using System.Web.Configuration;
using System.Web.Hosting;
using Quaretix.InShop.Modules.PerformanceCountersProvider;
using Quaretix.InShop.Modules;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.StatLog.DataProvider;
using static Quaretix.InShop.Modules.StatLog.Deduplicator;
using Quaretix.InShop.Misc.BusinessObjectBase.Bl.Exchanger;

using Quaretix.BL.Api;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	///
	/// Main class which function as universal interface form main InShop libraries for Web pages
	/// Procede all Actions
	///
	/// </summary>
	public partial class ShopManager
		: System.IDisposable,
		Modules.IBaseShopManager
	{
		/// <summary>
		/// Creates an empty UpdateTimeForLevelsDict in the local cache, and in
		/// BusinessCore.AnotherCache when that exists, wherever none is stored yet, so later
		/// readers of CatalogUpdateTimeForLevels and AnotherCatalogUpdateTimeForLevels find a
		/// dictionary instead of null. An existing entry is left untouched.
		/// </summary>
		private void EnsureCatalogUpdateTimeForLevels()
		{
			// The key is the hash code of a fixed string. CatalogUpdateTimeForLevels and
			// AnotherCatalogUpdateTimeForLevels hash the same string, so within the process all
			// three address one entry.
			int _baseKey = "CatalogUpdateTimeForLevelsDict".GetHashCode();
			object _value = LoadDataFromCache(typeof(UpdateTimeForLevelsDict), _baseKey);
			UpdateTimeForLevelsDict _times = null;
			if (_value == null)
			{
				_times = new UpdateTimeForLevelsDict();
				this.SaveDataToCache(_baseKey, _times);
			}
			// The second cache is checked on its own, so an entry missing there is created even
			// when the local one already existed.
			if (this.BusinessCore.AnotherCache != null)
			{
				_value = this.LoadDataFromAnotherCache(typeof(UpdateTimeForLevelsDict), _baseKey);
				if (_value == null)
				{
					_times = new UpdateTimeForLevelsDict();
					this.SaveDataToAnotherCache(_baseKey, _times);
				}
			}
		}
		/// <summary>
		/// Reads the store-state dictionary from the cache on every access. It returns null when
		/// nothing is cached, and nothing in this file creates that entry.
		/// </summary>
		private UpdateTimeForLevelsDict StoreStateUpdateTimeForLevels
		{
			get
			{
				int _baseKey = "StoreStateUpdateTimeForLevelsDict".GetHashCode();
				object _value = LoadDataFromCache(typeof(UpdateTimeForLevelsDict), _baseKey);
				UpdateTimeForLevelsDict _times = null;
				if (_value != null)
				{
					_times = (UpdateTimeForLevelsDict)_value;
				}
				return _times;
			}
		}

		/// <summary>
		/// returns latest time of change on any store in tree for node idlevel
		/// </summary>
		/// <param name="idLevel"></param>
		/// <returns></returns>
		public DateTime? GetStoreStateUpdateTimeForLevel(int idLevel)
		{
			// The property is read twice here, so two cache lookups happen per call. A null
			// dictionary means no time is known for any level.
			if (StoreStateUpdateTimeForLevels != null)
				return StoreStateUpdateTimeForLevels.GetTime(idLevel);
			else
				return null;
		}

		/// <summary>
		/// return idlevel of node in inlevels whitch has oldest update time od all nodes in inlevels
		/// returns 0 if store is not initialized(yet) or there is any id node wit no update time
		/// </summary>
		/// <param name="inlevels">nodes to check</param>
		/// <returns></returns>
		public int GetLevelWithMinStoreStateUpdateTime(InlevelsCollection inlevels)
		{
			// Starts at DateTime.MaxValue so that the first level with a known time always
			// replaces it.
			DateTime oldestUpdateTime = DateTime.MaxValue;
			int oldestIDLevel = 0;

			// With no store-state dictionary cached, 0 stands for "not initialized".
			if (StoreStateUpdateTimeForLevels == null)
				return 0;

			// Example: levels 5 at 10:00 and 7 at 09:00 give 7. On equal times the first one seen
			// is kept, because the comparison is strict. An empty collection returns 0.
			for (int i = 0; i < inlevels.Count; i++)
			{
				int idLevel = inlevels[i].IDLevel;
				var actualUpdateTime = GetStoreStateUpdateTimeForLevel(idLevel);
				// A single level without a time makes the whole answer 0, even if other levels
				// have times.
				if (actualUpdateTime == null)
					return 0;
				if (actualUpdateTime.Value < oldestUpdateTime)
				{
					oldestUpdateTime = actualUpdateTime.Value;
					oldestIDLevel = idLevel;
				}
			}
			return oldestIDLevel;
		}

		/// <summary>
		/// Local-cache view of the catalog update times that EnsureCatalogUpdateTimeForLevels
		/// creates. It is null until that has run or after the entry has gone from the cache.
		/// </summary>
		private UpdateTimeForLevelsDict CatalogUpdateTimeForLevels
		{
			get
			{
				int _baseKey = "CatalogUpdateTimeForLevelsDict".GetHashCode();
				object _value = LoadDataFromCache(typeof(UpdateTimeForLevelsDict), _baseKey);
				UpdateTimeForLevelsDict _times = null;
				if (_value != null)
				{
					_times = (UpdateTimeForLevelsDict)_value;
				}
				return _times;
			}
		}
		/// <summary>
		/// Same key as CatalogUpdateTimeForLevels, but read from the second cache. It returns null
		/// when that cache holds nothing under the key.
		/// </summary>
		private UpdateTimeForLevelsDict AnotherCatalogUpdateTimeForLevels
		{
			get
			{
				UpdateTimeForLevelsDict _times = null;
				int _baseKey = "CatalogUpdateTimeForLevelsDict".GetHashCode();
				object _anotherValue = this.LoadDataFromAnotherCache(typeof(UpdateTimeForLevelsDict), _baseKey);
				if (_anotherValue != null)
				{
					_times = (UpdateTimeForLevelsDict)_anotherValue;
				}
				return _times;
			}
		}

		/// <summary>
		/// return date of last data change in ProductsInLevels and levels table for idlevel node
		/// </summary>
		/// <param name="idLevel">idlevel node in questuion </param>
		/// <returns></returns>
		public DateTime? GetCatalogUpdateTimeForLevel(int idLevel)
		{
			// Null both when no dictionary is cached and when GetTime has no time for the level.
			if (CatalogUpdateTimeForLevels != null)
				return CatalogUpdateTimeForLevels.GetTime(idLevel);
			else
				return null;
		}


		/// <summary>
		/// Returns information if https is required for current doman
		/// </summary>
		/// <returns></returns>
		public bool IsHttpsRequired
		{
			get
			{
				// The answer is memoized in _IsHttpsRequired for the life of this instance. When
				// no FriendlyURLManager is available the field stays null, so the lookup is
				// retried on the next access and false is returned meanwhile.
				if (!this._IsHttpsRequired.HasValue)
				{
					string domain = getCurrentDomain();
					this._IsHttpsRequired = getIsHttpsRequired(domain);
				}
				if (this._IsHttpsRequired.HasValue)
					return this._IsHttpsRequired.Value;
				else
					return false;
			}
		}



		/// <summary>
		/// Returns information if https is required for given doman
		/// </summary>
		/// <returns></returns>
#pragma warning disable CS0618 // I know this is deprecated
		private bool? getIsHttpsRequired(string domain)
		{
			// Returns null rather than false when no manager is current, so the caller can tell
			// "unknown" from "not required".
			var friendlyUrlManager = FriendlyURLManagerAccessor.Current; 
			if (friendlyUrlManager != null)
			{
				return friendlyUrlManager.IsRequiredHTTPS(domain);
			}
			return null;
		}
#pragma warning restore CS0618
		/// <summary>
		/// Returns information if running InShop is in ShowTemplatesEnabled mode
		/// </summary>
		public bool ShowTemplatesEnabled
		{
			get
			{
				// Once set, the cached value wins over any later query string on this same
				// instance.
				if (_ShowTemplatesEnabled != null)
					return _ShowTemplatesEnabled.Value;

				try
				{
					//if parameter shotestates is defined, they must be written to session, othervise everytime you temporary leave for http:// url is showtemplates=0 assumed
					var pg = Page;
					// The query-string value takes precedence and is stored in the session, so
					// later requests without the parameter keep the same mode.
					if (pg != null && pg.Request != null && pg.Request.QueryString["showtemplates"] != null)
					{
						var parameterError = pg.Request.QueryString["showtemplates"];
						bool result = Convert.ToBoolean(ConvertToSystemType(parameterError, typeof(bool)));
						SaveDataToSession("ParameterShowTemplates", result);
						_ShowTemplatesEnabled = result;
						return result;
					}

					// Only a boxed bool in the session is accepted. Any other stored type falls
					// through to false.
					object val = LoadDataFromSession("ParameterShowTemplates");
					if (val != null && val is bool)
					{
						bool result = (bool)val;
						_ShowTemplatesEnabled = result;
						return result;
					}
				}
				catch (Exception)
				{ };
				// Reached when neither source gives a value or when parsing or session access
				// throws. False is cached too, so the lookup isn't repeated on this instance.
				_ShowTemplatesEnabled = false;
				return false;

			}
		}

		/// <summary>
		/// Replaces the dictionary instead of clearing it. Callers still holding the old instance
		/// keep reading their own copy, and later lookups map and stat files again.
		/// </summary>
		public void ClearTemplatePathCache()
		{
			_templatePhysPaths = new ConcurrentDictionary<string, PhysFileHolder>();
		}
		/// <summary>
		/// Returns mapped physical template path stored in the cache,
		/// cache item is owerwritten after this time, or if webupdate moduleaction is called
		/// </summary>
		/// <param name="templatePath"></param>
		/// <returns></returns>
		public string GetPhysTemplatePath(string templatePath, out bool exists, out DateTime lastModified)
		{
			// On a cache hit, exists and lastModified come from the cached holder. A file created
			// or changed after caching is reported as first seen until ClearTemplatePathCache
			// runs.
			lastModified = DateTime.MinValue;
			PhysFileHolder p;
			// Keyed by the virtual template path exactly as given, so two spellings of one file
			// get two entries.
			if (_templatePhysPaths.TryGetValue(templatePath, out p))
			{
				// found in cache ok
				exists = p.Exists;
				lastModified = p.LastModified;
				return p.PhysPath;
			}
			else
			{
				// map the physical path
				string physTempl = this.GetMapPathString(templatePath);
				// lastModified stays DateTime.MinValue for a missing file. File.GetLastWriteTime
				// gives local time.
				exists = File.Exists(physTempl);
				lastModified = DateTime.MinValue;
				if (exists)
					lastModified = File.GetLastWriteTime(physTempl);

				p = new PhysFileHolder { PhysPath = physTempl, Exists = exists, LastModified = lastModified };
				// If another thread added the key first, TryAdd leaves that entry in place, and
				// this call still returns its own freshly mapped path.
				_templatePhysPaths.TryAdd(templatePath, p);

				return p.PhysPath;
			}

		}

		/// <summary>
		/// Maps a virtual path through the page's server first, then through the Server property
		/// (which itself falls back to HttpContext.Current.Server), and without either through
		/// HostingEnvironment.MapPath.
		/// </summary>
		public string GetMapPathString(string MapPath)
		{
			if (this.Page != null && Page.Server != null)
				return Page.Server.MapPath(MapPath);
			else if (Server != null)
				return Server.MapPath(MapPath);
			else
				return System.Web.Hosting.HostingEnvironment.MapPath(MapPath);
		}

		/// <summary>
		/// Returns true, if cache part of webpage cached with cache tas by name partName should be disabled (reloaded every time)
		/// </summary>
		/// <param name="partName"></param>
		/// <returns></returns>
		public bool IsCachePartDisabled(string partName)
		{
			// The HttpRequest indexer searches query string, form, cookies and server variables,
			// so nocache can come from any of them.
			if (HttpContext.Current != null && HttpContext.Current.Request != null)
			{
				string disabledParts = HttpContext.Current.Request["nocache"];
				if (!string.IsNullOrEmpty(disabledParts))
				{
					// A single name is compared whole and ignoring case. For example
					// nocache=Footer disables the part "footer".
					if (disabledParts.IndexOf(',') == -1)
						return string.Compare(partName, disabledParts, true) == 0;
					// Entries are not trimmed. With nocache=header, footer the second entry is "
					// footer", which does not match "footer".
					string[] parts = disabledParts.Split(new char[] { ',' });

					foreach (string part in parts)
					{
						if (string.Compare(partName, part, true) == 0)
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// returns first idrobot matching current client useragent or 0 if client is not a robot
		/// </summary>
		/// <returns></returns>
		private static int getRobotIndex()
		{
			return Logger.getRobotIndex();
		}
		
		/// <summary>
		/// Returns true, if client is robot
		/// </summary>
		/// <returns></returns>
		public static bool IsRobot()
		{
            // Logger.getRobotIndex gives 0 for a non-robot, so any positive index marks a robot.
            int idrobot = getRobotIndex();

            return idrobot > 0;
        }

        /// <summary>
        /// Registers the domain of the current request. Logging opt-out and robot filtering happen
        /// in the overload.
        /// </summary>
        public void RegisterUsedDomain()
		{
			string domain = getCurrentDomain();
			RegisterUsedDomain(domain);
		}

        /// <summary>
        /// Returns null outside a request, which callers must accept as "not given".
        /// </summary>
        private string getRequestParam(string name)
        {
            if (HttpContext.Current != null && HttpContext.Current.Request != null)
            {
                string nocheck = HttpContext.Current.Request[name];
                return nocheck;
            }
            else
                return null;
        }

		/// <summary>
		/// Records a domain into the list loaded from robots\_domains.xml under the application
		/// path. Requests with nolog, and robot clients, are skipped.
		/// </summary>
		public void RegisterUsedDomain(string domain)
		{
            //default true when not nolog parameter given
            bool shouldlog = !Misc.General.StaticFunctions.BoolFromString( getRequestParam("nolog"));
            // A missing nolog parameter passes null to BoolFromString, and the comment above
            // expects logging in that case.
            if (!shouldlog)
                return;

            if (IsRobot())
                return;

            try
			{
				// The domain list is loaded lazily on first use into the shared _usedDomains
				// field.
				if (_usedDomains == null)
				{
					// Waits at most 20 ms for the lock. If it isn't obtained, _usedDomains can
					// still be null below, and this call registers nothing.
					if (Monitor.TryEnter(_usedDomainsLock, 20))
					{
						try
						{
							string physPath = Path.Combine(getPhysicalApplicationPath(), @"robots\_domains.xml");
							UsedDomains ud = new UsedDomains();
							ud.Load(physPath);
							_usedDomains = ud;
						}
						finally
						{
							Monitor.Exit(_usedDomainsLock);
						}
					}
				}
				// Registration happens only once a list is loaded. A failed or skipped load just
				// drops this domain.
				if (_usedDomains != null)
					_usedDomains.Register(domain);

			}
			catch (Exception e)
			{
				// Load or register failures go to the database log and never reach the caller.
				LogToDB(e);
			}
		}

		/// <summary>
		/// Returns result of the last executed Action
		/// </summary>
		public Modules.InShopModuleActionProcessorResult ActionResult
		{
			get
			{
				return actionResult;
			}
			set
			{
				actionResult = value;
			}
		}

		/// <summary>
		/// Returns Error occured while the last Action execution
		/// </summary>
		public Modules.Error ActionError
		{
			get
			{
				return actionError;
			}
			set
			{
				actionError = value;
			}
		}

		/// <summary>
		/// An explicitly assigned server utility wins. Otherwise the current context's server is
		/// used, and outside a request this is null.
		/// </summary>
		public HttpServerUtility Server
		{
			get
			{
				if (_Server != null)
					return _Server;
				else if (HttpContext.Current != null)
					return HttpContext.Current.Server;
				else
					return null;
			}
			set
			{
				_Server = value;
			}
		}

		/// <summary>
		/// Runs the request's action via GetActionResult, then builds the LayoutInfo for it.
		/// Redirects give a bare LayoutInfo carrying only redirect data. Other results get
		/// templates from the cache or layoutModule, and special handling applies to welcome,
		/// static and statistics pages.
		/// </summary>
		public Modules.LayoutInfo GetLayoutInfo(HttpRequest request)
		{
			Modules.LayoutInfo result = null;
			// The action result is stored in the actionResult field, so ActionResult reflects this
			// request afterwards.
			actionResult = GetActionResult(request);
			// On a redirect no layout or template work is done; see the else branch below.
			if (!actionResult.Redirected)
			{
				//process identifier welcome if presented
				if ((actionResult.HasPageIdentifier("welcome") &&
					!isAjaxRequest() && !isImageRequest()))
				{
					// The welcome page resets navigation: the level goes back to the domain
					// default, the product list level is cleared with int.MinValue, session keys
					// starting with ParamID_ are removed and the search filters are emptied. Ajax
					// and image requests are excluded so they don't reset the visitor's state.
					if (!(ActualLevelID == DefaultLevelIDForDomain))
						SetActualLevelID(DefaultLevelIDForDomain);
					ProductListLevelID = int.MinValue;
					// Session keys prefixed ParamID_ hold per-parameter selections. Removing them
					// all forgets every selection at once.
					RemoveAllDataFromSessionWithKeyPrefix("ParamID_");
					if (SearchFilters != null)
						SearchFilters.Clear();

					try
					{
						LogActionInfo info = new Modules.StatLog.LogActionInfo();
						statLogger.LogAction("home", info);
					}
					catch
					{
					}

				}

				//friendly parameters url was not understood
				if (actionResult.ResultData.ContainsKey("IsFriendlyFilter"))
				{
					// Without a FriendlyUrl result the raw request URL is reported in the header.
					// With one, the header gets the possibly shortened friendly URL instead.
					if (!actionResult.ResultData.ContainsKey("FriendlyUrl"))
						Page.Response.AddHeader("x-friendlyfilter-url", HttpContext.Current.Request.RawUrl);
					else
					{
						//resulting friendly url is not as full
						//e.g. request url contains additional params, than that it is not modified, but parts of it can be removed			
						string newfriendlyUrl = actionResult.ResultData["FriendlyUrl"].ToString();
						Page.Response.AddHeader("x-friendlyfilter-url", newfriendlyUrl);
					}
				}

				// Statistics pages, and static pages without included layout, get a LayoutInfo
				// without templates and take their templates straight from the action result.
				if (actionResult.HasPageIdentifier("statistics") ||
					(actionResult.HasPageIdentifier("staticpage") && !actionResult.LayoutIncluded))
				{
					result = layoutModule.GetLayoutInfoWithoutTemplates();
					AssignActionResultToLayoutInfo(result, actionResult);
				}
				else
				{
					// A static page whose action gives no mainbar template under any of the three
					// key spellings falls back to the static page remembered in the session as
					// ActualStaticPage.
					if (actionResult.PageIdentifier == "staticpage" && (actionResult.TemplatesPath == null ||
					actionResult.TemplatesPath["mainbar"] == null && actionResult.TemplatesPath["MAINBAR"] == null && actionResult.TemplatesPath[GlobalConstants.TemplatePosition.MAINBAR] == null))
					{
						string sp = (string)FrontEndSession["ActualStaticPage"];
						if (!string.IsNullOrEmpty(sp))
						{
							if (actionResult.TemplatesPath == null)
								actionResult.TemplatesPath = new Hashtable();
							actionResult.TemplatesPath["mainbar"] = sp;
						}
					}
					// The cache key is the hash of layoutModule's layout code for this action and
					// skin. It is looked up per session and active language.
					int id = layoutModule.getLayoutInfoCode(actionResult, ActualSkinID).GetHashCode();
					// A new session never reuses a cached layout, so its first page is always
					// built fresh.
					if (!FrontEndSession.IsNewSession)
						result = (Modules.LayoutInfo)LoadDataFromCache(typeof(Modules.LayoutInfo), id, BusinessCore.UserSession.IDSession, BusinessCore.ActiveLanguage.IDLanguage);

					// layoutModule returning null means no layout exists for the page identifier,
					// and the request fails with ELayoutForPageIdentifierNotFound.
					if (result == null)
					{	//if not restored from cache
						result = layoutModule.GetLayoutInfo(actionResult, request);
						if (result == null)
							throw new Misc.Exceptions.ELayoutForPageIdentifierNotFound();
					}
					else
					{
						//if result restored from cache, businesscore.ActiveSkin which is needed for template routines has to be set
						BusinessCore.ActiveSkin = layoutModule.GetSkin(ActualSkinID);
					}

					// For static pages the action's own templates overwrite those of the layout,
					// after the cache lookup, so cached layouts still receive the current page's
					// templates.
					if (actionResult.HasPageIdentifier("staticpage"))
					{
						AssignActionResultToLayoutInfo(result, actionResult);
					}
				}

				// These flags are copied on every request, so a cached LayoutInfo doesn't keep
				// values from an earlier one.
				result.ReturnNotChanged = actionResult.ReturnNotChanged;

				// Stored in the page cache under "LayoutInfo" before ReturnJSON and ActionResult
				// are assigned.
				SaveDataToPageCache("LayoutInfo", result);
				result.ReturnJSON = actionResult.ReturnJSON;
				result.ActionResult = new BriefActionResult(actionResult);
			}
			else
			{
				// The redirect result carries only redirect data. Its status comes from
				// ResultData["redirectionhttpstatus"] when that key is set.
				result = new Modules.LayoutInfo();
				result.ReturnJSON = actionResult.ReturnJSON;
				result.Redirected = true;
				if (actionResult.ResultData["redirectionhttpstatus"] != null)
					result.RedirectStatus = actionResult.ResultData["redirectionhttpstatus"].ToString();
				result.RedirectUrl = actionResult.RedirectUrl;
				result.RedirectReason = actionResult.RedirectReason;
				result.ActionResult = new BriefActionResult(actionResult);
			}
			// Set in both branches, so even redirect results report whether layout is included.
			result.LayoutIncluded = actionResult.LayoutIncluded;
			
			return result;
		}

		/// <summary>
		/// Example: skin 3 and page "product" give "3productTrue". The empty string adds nothing
		/// and true.ToString() appends "True". Develop mode adds "#devmode", so develop and normal
		/// layouts get separate codes.
		/// </summary>
		public string getLayoutInfoCode(string PageIdentifier, int IDSkin)
		{
			string code = IDSkin.ToString() + PageIdentifier + string.Empty + true.ToString();
			if (IsDevelopMode)
				code += "#devmode";

			return code;
		}

		/// <summary>
		/// Looks up a layout for a page identifier without running an action. The cache key is the
		/// hash of skin id and identifier, for example "3" + "basket". On a miss a minimal action
		/// result for the identifier is built and passed to layoutModule.
		/// </summary>
		public Modules.LayoutInfo GetLayoutInfo(string pageIdent, HttpRequest request)
		{
			Modules.LayoutInfo result = null;

			int idEx;
			
			//ActualSkinID is determined before, without question
			idEx = (ActualSkinID.ToString() + pageIdent).GetHashCode();

			// Cached per session and active language, like the action-based overload, but without
			// skipping new sessions.
			result = (Modules.LayoutInfo)LoadDataFromCache(typeof(Modules.LayoutInfo), idEx, BusinessCore.UserSession.IDSession, BusinessCore.ActiveLanguage.IDLanguage);
			if (result == null)
			{	//if not restored from cache
				result = layoutModule.GetLayoutInfo(new Modules.InShopModuleActionProcessorResult(true, pageIdent), request);
				if (result == null)
					throw new Misc.Exceptions.ELayoutForPageIdentifierNotFound();
			}

			// LastMainTemplate gets the mainbar path of this layout, or an empty string when it
			// has none.
			if (result != null)
				LastMainTemplate = GetMainBar(result);
			else
			{
				BusinessCore.ActiveSkin = layoutModule.GetSkin(ActualSkinID);
			}
			return result;
		}
		/// <summary>
		/// Reads the lower-case "mainbar" key only, and returns an empty string rather than null
		/// when the layout lacks it.
		/// </summary>
		private string GetMainBar(Modules.LayoutInfo layoutInfo)
		{
			if (layoutInfo.ContainsTemplate("mainbar"))
				return (string)layoutInfo.TemplatesPath["mainbar"];
			else
				return string.Empty;
		}
		/// <summary>
		/// Copies the action's templates into the LayoutInfo. Values that are bare file names are
		/// resolved to full paths for their position in the active template set, and the unresolved
		/// mainbar name is kept under MAINBAR_ORIG.
		/// </summary>
		private void AssignActionResultToLayoutInfo(Modules.LayoutInfo result, Modules.InShopModuleActionProcessorResult actionResult)
		{

			// With no templates on the action, the LayoutInfo is left as it is.
			if (actionResult.TemplatesPath != null)
			{
				string key, val;
				foreach (DictionaryEntry currTemplate in actionResult.TemplatesPath)
				{
					// The key must name a GlobalConstants.TemplatePosition, ignoring case, for
					// resolution below. An unknown key makes Enum.Parse throw ArgumentException.
					key = currTemplate.Key.ToString();
					if (currTemplate.Value != null)
						val = currTemplate.Value.ToString();
					else
						val = string.Empty;
					// origVal keeps the value as given, for example "product.ascx", before it is
					// turned into a full path.
					string origVal = val;

					//process only templates without path
					if (val.Equals(Path.GetFileName(val), StringComparison.OrdinalIgnoreCase))
					{
						// mainbar_orig keeps value without path

						if (key.ToUpper() != "MAINBAR_ORIG")
						{

							// Example: mainbar = "product.ascx" has no directory part, so it
							// resolves through GetTemplatePath. "~/t/product.ascx" differs from
							// its file name and is stored unchanged.
							GlobalConstants.TemplatePosition tmpPos =
								(GlobalConstants.TemplatePosition)
									Enum.Parse(typeof(GlobalConstants.TemplatePosition), key, true);
							val = GetTemplatePath(val, tmpPos, ActualTemplateSetDirectory, ActualTemplateSetVariant);
						}
					}
					
					// Each key is updated in turn, so only the positions named by the action
					// change.
					result.UpdateTemplateByUsageType(key, val);

					// The first mainbar seen records its unresolved name under MAINBAR_ORIG,
					// unless the LayoutInfo already has one.
					if (key.ToLower() == "mainbar" && result.TemplatesPath["MAINBAR_ORIG"] == null)
						result.UpdateTemplateByUsageType("MAINBAR_ORIG", origVal);
				}

				// An explicit MAINBAR_ORIG on the action is applied last and overrides the value
				// recorded in the loop.
				if (actionResult.TemplatesPath["MAINBAR_ORIG"] != null)
					result.TemplatesPath["MAINBAR_ORIG"] = actionResult.TemplatesPath["MAINBAR_ORIG"];
			}

		}

		/// <summary>
		/// Returns template of the active template set for page identifier and usage type
		/// </summary>
		/// <param name="PageIdentifierName"></param>
		/// <param name="TemplateUsageTypeName"></param>
		/// <returns></returns>
		public object GetTemplate(string PageIdentifierName, string TemplateUsageTypeName)
		{
			// A template set id of 0 or less means none has been chosen yet, so the active skin is
			// set up first to get one.
			if (ActualTemplateSetID <= 0)
				SetActiveSkinToBusinessCore(false);

			// Only a missing EMAIL template falls back to the default template set. Any other
			// missing item is rethrown, because a throw inside one catch clause is not caught by
			// the sibling catch (Exception) below.
			try
			{
				return layoutModule.GetTemplate(ActualTemplateSetID, PageIdentifierName, TemplateUsageTypeName);
			}
			catch (Misc.Exceptions.EdbItmNotExists)
			{
				if (TemplateUsageTypeName.ToUpper() == "EMAIL" && layoutModule.DefaultTemplateSetID > 0)
					return layoutModule.GetTemplate(layoutModule.DefaultTemplateSetID, PageIdentifierName, TemplateUsageTypeName);
				throw;
			}
			catch (Exception)
			{
				// Every other failure gives null, so callers must handle null as "no template".
				return null;
			}

		}

		/// <summary>
		/// Uses the current template set variant and then the current version, through the
		/// five-argument overload.
		/// </summary>
		public string GetTemplatePath(string TemplatePath, GlobalConstants.TemplatePosition TemplatePosition,
			string TemplateSetDirectory)
		{
			return GetTemplatePath(TemplatePath, TemplatePosition, TemplateSetDirectory, ActualTemplateSetVariant);
		}
		/// <summary>
		/// Uses the current template set version.
		/// </summary>
		public string GetTemplatePath(string TemplatePath, GlobalConstants.TemplatePosition TemplatePosition,
			string TemplateSetDirectory, string TemplateSetVariant)
		{
			return GetTemplatePath(TemplatePath, TemplatePosition, TemplateSetDirectory, TemplateSetVariant, ActualTemplateSetVersion);
		}
		public string GetTemplatePath(string TemplatePath, GlobalConstants.TemplatePosition TemplatePosition, string TemplateSetDirectory, string TemplateSetVariant, string TemplateSetVersion)
		{
			// By default versioned templates are preferred. Precompiled ones are allowed except in
			// designer mode and template set tests.
			bool verPreferred = true;
			bool precompiledEnabled = !IsDesignerMode && !IsTemplateSetTest;
			try
			{
				if (HttpContext.Current != null && HttpContext.Current.Request != null)
				{
					try
					{
						if (HttpContext.Current.Request.QueryString != null)
						{
						}
						// standardtemplates=1 turns off both version preference and precompiled
						// templates. precompiledtemplates=0 turns off precompiled templates only,
						// and is read only while they are still allowed.
						string standardTemplates = HttpContext.Current.Request.QueryString["standardtemplates"];
						if (!string.IsNullOrEmpty(standardTemplates) && standardTemplates == "1")
						{
							verPreferred = false;
							precompiledEnabled = false;
						}
						if (precompiledEnabled)
						{
							string precompiledTemplates = HttpContext.Current.Request.QueryString["precompiledtemplates"];
							if (!string.IsNullOrEmpty(precompiledTemplates) && precompiledTemplates == "0")
							{
								precompiledEnabled = false;
							}
						}
					}
					catch (Exception) { }
				}
				// Query-string errors were swallowed above, so only failures in layoutModule reach
				// the catch below.
				return layoutModule.GetTemplatePath(TemplatePath, TemplatePosition, TemplateSetDirectory, TemplateSetVariant, TemplateSetVersion, verPreferred, precompiledEnabled, IsDevelopMode);
			}
			catch (Exception e)
			{
				// The wrapper adds the requested path to the message and keeps the original
				// exception as InnerException.
				throw new Exception(e.Message + ", Path: " + TemplatePath, e);
			}
		}
		/// <summary>
		/// Render template by simple path
		/// </summary>
		/// <param name="TemplatePath"></param>
		/// <returns></returns>
		public string RenderFromTemplate(string TemplatePath)
		{
			// Uses no text-mode override, so IsTextTemplate stays false.
			return RenderFromTemplate(TemplatePath, null);
		}
		/// <summary>
		/// Renders an .ascx template into a string. The current ShopBasePage is used when it is the
		/// handler; otherwise a temporary page is swapped in. A forced template from the page cache
		/// is then appended before the end of the body. Errors are logged and give an empty string,
		/// or the part already rendered.
		/// </summary>
		public string RenderFromTemplate(string TemplatePath, bool? asTxt)
		{
			TimeLogStart("RenderFromTemplate " + TemplatePath);
			string incl;
			//inner call cleans CurrentTemplate at the end, we need to keep it
			string currTmpl = this.CurrentTemplate;
			// Read before rendering, so a template that sets forceincludetemplate while rendering
			// takes effect only on a later call.
			string forcedTemplate = LoadDataFromPageCache("forceincludetemplate") as string;

			// CurrentTemplate points at this template while it renders. The finally block restores
			// the outer value, but only when that value was not empty.
			CurrentTemplate = TemplatePath;

			try
			{
				string ret = string.Empty;
				StringBuilder sb = new StringBuilder();
				StringWriter sw = new StringWriter(sb);
				HtmlTextWriter hWriter = new HtmlTextWriter(sw);

				try
				{
					ShopBasePage p = null;

					// A handler that is a Page but not a ShopBasePage leaves p null and takes the
					// temporary-page path below.
					if (HttpContext.Current != null && HttpContext.Current.Handler != null && HttpContext.Current.Handler is Page)
					{
						p = HttpContext.Current.Handler as ShopBasePage;
						if (p != null)
						{
							// Makes this manager reachable from HttpContext.Items under
							// "ShopManager" without replacing one already registered.
							if (!HttpContext.Current.Items.Contains("ShopManager"))
								HttpContext.Current.Items.Add("ShopManager", this);

							p.IsTextTemplate = false;
							if (asTxt.HasValue)
								p.IsTextTemplate = asTxt.Value;
							// asTxt overrides text mode when given; otherwise the page renders as
							// a normal, non-text template.
							ITemplate tmpl = p.LoadTemplate(TemplatePath);

							// Create a Container and instantiate template
							Modules.Container c = new Modules.Container(p);

							// Add the container to page tree
							tmpl.InstantiateIn(c);
							InitializeUserControls(c, p);
							p.Controls.Add(c);

							// Render the container contents
							c.RenderControl(hWriter);
							p.Controls.Remove(c);
						}
					}
					// The temporary page gets this manager and a root virtual path.
					// HttpContext.Current.Handler is pointed at it for the time of rendering and
					// restored in finally.
					if (p == null)
					{
						// The temporary page is never added to a request pipeline; it only hosts
						// the container while rendering.
						p = new ShopBasePage();
						p.ShopManager = this;
						p.IsTextTemplate = false;
						if (asTxt.HasValue)
							p.IsTextTemplate = asTxt.Value;
						if (string.IsNullOrEmpty(p.AppRelativeVirtualPath))
							p.AppRelativeVirtualPath = "~/shop.aspx"; // a page of the root: Mono finds no directory of "~/" itself

						//fake handler to prevent Page.ParseControl call failure
						IHttpHandler oldHndlr = null;
#pragma warning disable CS0618 // I know this is deprecated
						if (HttpContext.Current != null)
							oldHndlr = HttpContext.Current.Handler;
						else
						{

						}
						if (HttpContext.Current != null)
						{
							HttpContext.Current.Handler = p;
							if (!HttpContext.Current.Items.Contains("ShopManager"))
								HttpContext.Current.Items.Add("ShopManager", this);
						}

						// Here the container joins the page before instantiation, unlike the
						// branch above, and is removed again after rendering, so the page's
						// control tree is left as it was.
						try
						{
							ITemplate tmpl = p.LoadTemplate(TemplatePath);

							// Create a Container and instantiate template
							Modules.Container c = new Modules.Container(p);
							p.Controls.Add(c);
							tmpl.InstantiateIn(c);
							InitializeUserControls(c, p);

							// Render the container contents
							c.RenderControl(hWriter);
							p.Controls.Remove(c);
						}
						finally
						{
							// The original handler comes back even when loading or rendering
							// throws.
							if (HttpContext.Current != null)
								HttpContext.Current.Handler = oldHndlr;
						}
#pragma warning restore CS0618

					}
					// From here ret holds the rendered markup, so a failure while adding the
					// forced template still returns it.
					ret = sb.ToString();
					// force template
					if (!string.IsNullOrEmpty(forcedTemplate) && !IsForcedTemplateIncluded)
					{
						// Removed before the recursive call, so the inner render doesn't include
						// the same template again.
						RemovePageCache("forceincludetemplate");
						incl = RenderFromTemplate(forcedTemplate);
						if (!string.IsNullOrEmpty(incl))
							ret = InsertAtBodyEnd(ret, incl);
					}
				}
				catch (Exception e)
				{
					// Failures are recorded as the last error and logged, and never thrown to the
					// caller.
					SetLastError(e);
					LogError(e, 1, "ShopManager", "RenderFromTemplate");
				}
				finally
				{
					sw.Dispose();
					hWriter.Dispose();
				}

				// Empty when rendering failed before any markup was taken from the buffer.
				return ret;
			}
			finally
			{
				if (!string.IsNullOrEmpty(currTmpl))
					CurrentTemplate = currTmpl;
				TimeLogStop("RenderFromTemplate " + TemplatePath);
			}
		}

		/// <summary>
		/// Builds the controls of the templates (user controls) instantiated in container outside a
		/// page's cycle: Mono's LoadTemplate leaves that to the page's Init (.NET does it on
		/// instantiating; a second call does nothing).
		/// </summary>
		public static void InitializeUserControls(Control container, Page page)
		{
			// Only direct children of the container are visited; nested user controls are not.
			foreach (Control control in container.Controls)
			{
				UserControl userControl = control as UserControl;
				if (userControl != null)
					userControl.InitializeAsUserControl(page);
			}
		}

		/// <summary>
		/// Example: "&lt;html&gt;&lt;body&gt;x&lt;/body&gt;&lt;/html&gt;" gets incl just before
		/// "&lt;/body&gt;". Without &lt;/body&gt; it goes before "&lt;/html&gt;", and without
		/// either it is appended. An empty source returns incl alone.
		/// </summary>
		private string InsertAtBodyEnd(string source, string incl)
		{
			if (string.IsNullOrEmpty(source))
				return incl;

			// The search ignores case. A tag at index 0 doesn't count, because pos must be above
			// 0.
			int pos = source.ToLower().IndexOf("</body>");
			if (pos > 0)
			{
				string ret = source.Insert(pos, incl);
				return ret;
			}
			else
			{
				pos = source.ToLower().IndexOf("</html>");
				if (pos > 0)
					return source.Insert(pos, incl);
				else
					return source + incl;
			}
		}

		/// <summary>
		/// Read-only view of _forcedTemplateIncluded. While it is true, RenderFromTemplate skips
		/// the forced template.
		/// </summary>
		private bool IsForcedTemplateIncluded
		{
			get
			{
				return _forcedTemplateIncluded;
			}
		}




		/// <summary>
		///Render template from string, used only for e-mails and texts
		/// </summary>
		/// <param name="InputString"></param>
		/// <returns></returns>
		public string RenderFromString(string InputString)
		{
			// Parses the string as page markup and renders it in text mode. It returns an empty
			// string on any failure, including when there is no HttpContext.
			TimeLogStart("RenderFromString");
			string ret = string.Empty;
			StringBuilder sb = new StringBuilder();
			StringWriter sw = new StringWriter(sb);
			HtmlTextWriter hWriter = new HtmlTextWriter(sw);

			try
			{
				// While IsPostProcessing is set, the current page isn't reused, even when it is a
				// ShopBasePage, and a temporary page is used.
				if (HttpContext.Current.Handler is ShopBasePage && !IsPostProcessing)
				{
					ShopBasePage p = HttpContext.Current.Handler as ShopBasePage;
					p.IsTextTemplate = true;
					Control c = p.ParseControl(InputString);
					p.Controls.Add(c);
					c.RenderControl(hWriter);
					p.Controls.Remove(c);
				}
				else
				{
					// Like RenderFromTemplate, the temporary page needs a root virtual path and
					// must be the current handler while ParseControl runs.
					ShopBasePage p = new ShopBasePage();
					p.IsTextTemplate = true;
					p.ShopManager = this;
					if (string.IsNullOrEmpty(p.AppRelativeVirtualPath))
						p.AppRelativeVirtualPath = "~/shop.aspx"; // a page of the root: Mono finds no directory of "~/" itself
					//fake handler to prevent Page.ParseControl call failure
#pragma warning disable CS0618 // I know this is deprecated
					IHttpHandler oldHndlr = HttpContext.Current.Handler;
					// Restored in finally, so a parse error leaves the original handler in place.
					HttpContext.Current.Handler = p;
					try
					{
						Control c = p.ParseControl(InputString);
						p.Controls.Add(c);
						c.RenderControl(hWriter);
						p.Controls.Remove(c);
					}
					finally
					{
						HttpContext.Current.Handler = oldHndlr;
					}
#pragma warning restore CS0618
				}
				// Errors are swallowed without logging, and the caller then gets an empty string.
				ret = sb.ToString();
			}
			catch
			{ }
			finally
			{
				sw.Dispose();
				hWriter.Dispose();
				TimeLogStop("RenderFromString");
			}

			return ret;
		}

		/// <summary>
		/// A null or empty name gives null without asking layoutModule.
		/// </summary>
		public object GetConfig(string config)
		{
			object result = null;

			if (config != null && config != string.Empty)
				result = layoutModule.GetTag(config);

			return result;
		}

		/// <summary>
		/// Any exception from layoutModule, such as an unknown config, gives null.
		/// </summary>
		public object GetConfigValue(string config, string property)
		{
			try
			{
				return layoutModule.GetConfigValue(config,property);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Unboxes to bool. The value comes from the typed overload, which falls back to
		/// DefaultValue or converts.
		/// </summary>
		public bool GetConfigValue(string config, string property, bool DefaultValue)
		{
			return (bool)GetConfigValue(config, property, typeof(bool), DefaultValue);
		}

        public string GetConfigValue(string config, string property, string DefaultValue)
        {
            return GetConfigValue(config, property, typeof(string), DefaultValue) as string;
        }

        /// <summary>
        /// Unboxes to int, with the same fallback and conversion as the bool overload.
        /// </summary>
        public int GetConfigValue(string config, string property, int DefaultValue)
        {
            return (int)GetConfigValue(config, property, typeof(int), DefaultValue);
        }

        /// <summary>
        /// Reads a config property as type. A missing value gives DefaultValue, and a value of
        /// another runtime type goes through ConvertValue with DefaultValue as fallback. Example: a
        /// stored "12" string requested as int is converted.
        /// </summary>
        public object GetConfigValue(string config, string property, Type type, object DefaultValue)
		{
			// After disposal layoutModule is gone, and the thrown exception carries the creation
			// reason, disposing URL and stack to show where it went.
			if (layoutModule == null && _isDisposed)
				throw new ObjectDisposedException("ShopManager.LayoutModule", "CreationReason: " + _creationReason
					+ "\nDisposingURL: " + _disposingUrl + "\nDisposingStack: " + _disposingStackTrace);

			object val =  layoutModule.GetConfigValue(config, property, DefaultValue);
			if (val == null)
				val = DefaultValue;
			else if (val.GetType() != type)
				val = ConvertValue(val, type, DefaultValue);

			return val;
		}

		/// <summary>
		/// The value is read once per instance and kept in _NewItemDefinition.
		/// </summary>
		public int NewItemDefinition
		{
			get
			{
				if (_NewItemDefinition == null)
				{
					object val =  GetConfigValue("Basic", "NewItemDefinition");
					// 7 when Basic/NewItemDefinition isn't set. The cast needs the stored value to
					// be a boxed int.
					int num = val != null ? (int)val : 7;
					_NewItemDefinition = num;
				}

				return _NewItemDefinition.Value;
			}
		}

		/// <summary>
		/// config must be a Tag. Any other type throws InvalidCastException in the cast, which is
		/// caught like layoutModule's errors and gives null.
		/// </summary>
		public object GetConfigValue(object config, string property)
		{
			try
			{
				return layoutModule.GetConfigValue((Tag)config,property);
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// return first found value of property in configs
		/// if value is null, or no config are defined, returns null. The caller needs to provide default itself
		/// </summary>
		/// <param name="configs"></param>
		/// <param name="property"></param>
		/// <returns></returns>
		public object GetConfigValue(List<object> configs, string property)
		{
			try
			{
				return layoutModule.GetConfigValue(configs, property);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// return first found value of property in configs, skips configs which contains value given by IgnoreValue
		/// if value is null, or no config are defined, returns null. The caller needs to provide default itself
		/// </summary>
		/// <param name="configs"></param>
		/// <param name="property"></param>
		/// <param name="IgnoreValue">value which idicate that configvalue is not set</param>
		/// <returns></returns>
		public object GetConfigValue(List<object> configs, string property, string IgnoreValue)
		{
			try
			{
				return layoutModule.GetConfigValue(configs, property, IgnoreValue);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the first entry of getAllDomains, or null when the list is empty.
		/// </summary>
		public string GetLastUsedDomain()
		{
			List<string> doms = getAllDomains();
			if (doms.Count > 0)
				return doms[0];
			else
				return null;
		}

		/// <summary>
		/// An empty string instead of a lookup when layoutModule is null, such as after disposal.
		/// </summary>
		public string GetTextValue(string textID)
		{
			if (layoutModule != null)
				return layoutModule.GetTextValue(textID);
			else
				return string.Empty;
		}

		/// <summary>
		/// Unlike the text and config getters there is no null guard, so a missing layoutModule
		/// throws.
		/// </summary>
		public object GetProfile(int IDProfile)
		{
			return layoutModule.GetProfile(IDProfile);
		}

		/// <summary>
		/// Example: schema directory "blue" and suffix "css/a.css" give
		/// "~/layout/schemata/blue/css/a.css". When that file is missing, the original schema's
		/// directory is tried, and an empty string means neither exists.
		/// </summary>
		public string GetSchemaExistsFilePath(string filePathSuffix)
		{
			Schema schema = (businessCore.ActiveSkin as Skin).Schema;
			Schema origSchema = schema.OriginalSchema;
			//relatives paths in form of ~/path/f.ext
			string schemaPath = UrlPath.Combine("~/layout/schemata", schema.Directory, filePathSuffix);
			// Casting to object forces a reference null check, bypassing any == operator Schema
			// may define.
			string origSchemaPath = ((object)origSchema != null) ? UrlPath.Combine("~/layout/schemata", schema.OriginalSchema.Directory, filePathSuffix) : string.Empty;

			if (File.Exists(Page.Server.MapPath(schemaPath)))
				return schemaPath;
			else if (origSchemaPath != string.Empty && File.Exists(Page.Server.MapPath(origSchemaPath)))
				return origSchemaPath;
			else
				return string.Empty;
		}

		/// <summary>
		/// While true, RenderFromString renders on a temporary page instead of the current handler.
		/// </summary>
		public bool IsPostProcessing
		{
			set;
			get;
		}

		/// <summary>
		/// Only the role ids 2 and 3 count as admin.
		/// </summary>
		public bool IsAdminLogged()
		{
			return (BusinessCore.UserSession.UserAccount.IDRole == 2) || (BusinessCore.UserSession.UserAccount.IDRole == 3);
		}

		/// <summary>
		/// Reads the flag that DoAdminLogin stores, false when the session holds none.
		/// </summary>
		public bool IsStatsAdmin()
		{
			bool isAdmin = Convert.ToBoolean(LoadDataFromSession("stat-adminaccess", false));
			return isAdmin;
		}

		/// <summary>
		/// ip=0 in the query string forces false whatever the client address.
		/// </summary>
		public static bool IsAdminIP()
		{
			if (HttpContext.Current.Request.QueryString["ip"] != "0")
				return IsIPAddressAllowed(HttpContext.Current.Request.UserHostAddress);
			else
				return false;
		}

		/// <summary>
		/// Checks the static AdminAllowedIPRanges first, then the semicolon-separated list in
		/// web.config key InshopAdmin.IPRanges. The first matching range wins.
		/// </summary>
		private static bool IsIPAddressAllowed(string IP)
		{
			foreach (string Range in AdminAllowedIPRanges)
			{
				IPv4Range range = new IPv4Range(Range);
				if (range.IsInRange(IP))
					return true;
			}

			string ips = getWebConfigValue("InshopAdmin.IPRanges", string.Empty);
			if (!string.IsNullOrEmpty(ips))
			{
				// Entries are not trimmed, so each one goes to IPv4Range exactly as written
				// between semicolons.
				string[] ranges = ips.Split(';');
				foreach (string rng in ranges)
				{
					IPv4Range range = new IPv4Range(rng);
					if (range.IsInRange(IP))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Logs in from the posted UserName and Password. A regular admin login through
		/// DoLoginAsAdmin is tried first, then the statistics account from web.config.
		/// </summary>
		public bool DoAdminLogin()
		{
			bool result = false;

			InShopModuleParametersTable actionParameter = new InShopModuleParametersTable();

			string UserName = HttpContext.Current.Request.Form["UserName"];
			string Password = HttpContext.Current.Request.Form["Password"];
			// Without a user name nothing is tried and the session flag keeps its earlier value.
			if (!string.IsNullOrEmpty(UserName))
			{
				actionParameter.Add("username", UserName);
				actionParameter.Add("password", Password);

				InShopModuleActionProcessorResult actionResult = ProcessAction("DoLoginAsAdmin", actionParameter);
				if (actionResult.Result)
				{
					// A successful admin login returns true without setting stat-adminaccess. A
					// login that succeeds without an admin role falls through to the statistics
					// check.
					if (IsAdminLogged())
						return true;
				}

				// the statistics' own account comes from the web.config settings; without them there is none
				result = (UserName == getWebConfigValue("InshopAdmin.StatsUserName", string.Empty) && Password == getWebConfigValue("InshopAdmin.StatsPassword", string.Empty));
				// Written on both success and failure, so a failed attempt clears earlier
				// statistics access.
				SaveDataToSession("stat-adminaccess", result);
				return result;
			}
			else
				return false;
		}

		/// <summary>
		/// Appends value as a line to Logs\logfile.log under the application path. Any failure,
		/// including a null value, is silently ignored.
		/// </summary>
		public void LogToFile(object value)
		{
			try
			{
				// The FileLog is created on first use and reused by later calls on this instance.
				if (_fileLog == null)
				{
					string fullLogPath = Path.Combine(getPhysicalApplicationPath(), @"Logs\logfile.log");
					// modify logging priority as needed
					_fileLog = new Misc.FileLog.FileLog(fullLogPath, 5000, Misc.FileLog.LoggingPriority.Normal, Misc.FileLog.FileLog.DEF_MAX_LOG_SIZE);
				}

				string logValue = value.ToString() + "\n";
				// Writes are serialized on LogFileLock, so concurrent callers don't interleave
				// lines.
				lock (LogFileLock)
				{
					_fileLog.Write(logValue);
				}
			}
			catch (Exception e)
			{

			}
		}

		/// <summary>
		/// force write to file, no async, no stats, error logging safety
		/// </summary>
		/// <param name="value"></param>
		public static void LogErrorToFileNow(object value)
		{
			// Writes straight to Logs\Errors.log, opening a new FileLog each time and disposing it
			// at once. Any failure is ignored, so logging can't raise a second error.
			try
			{
				string fullLogPath = Path.Combine(getPhysicalApplicationPath(), @"Logs\Errors.log");
				using (var log = new Misc.FileLog.FileLog(fullLogPath, 5000, Misc.FileLog.LoggingPriority.Normal, Misc.FileLog.FileLog.DEF_MAX_LOG_SIZE))
				{
					string logValue = value.ToString() + "\n";
					log.Write(logValue);
				}
			}
			catch (Exception e)
			{

			}
		}
	}
}
