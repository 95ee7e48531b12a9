/*
 * Loads friendly-URL action and script rules, first from an XML file in the application's
 * Bin\Config folder and, if that fails, from database settings, then wraps them in ActionsData and
 * ScriptsData lookup objects. Initialize must run before any lookup, since the lookup objects and
 * settings stay null until then. Incoming friendly paths are matched against action rules either
 * before or after product/category resolution, depending on a setting, while query-string
 * parameters and script names map the other way to rule IDs. On a match, the URLData_Ex passed in
 * is rewritten to point at the action rule, and its language is set only if still unset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Web;
using System.IO;
using System.Xml;

using Quaretix.Tools.Collections;
using Quaretix.Tools.Urls;
using Quaretix.Tools.Utils;
using Quaretix.Tools.Xml;

using Quaretix.InShop.BussinesLayer;
using Logging;
using System.Diagnostics;


namespace Quaretix.InShop.Modules.FriendlyURL
{
	public class FriendlyURLActions
	{


		/// <summary>
		/// Set to true once Initialize has built the lookup objects, even when both loaders failed;
		/// in that case IsEnabled stays false because enabled was cleared.
		/// </summary>
		private bool _isInitialized;

		private ActionsData _actionsData;
		private ScriptsData _scriptsData;

		/// <summary>
		/// Null until Initialize; every property except IsEnabled reads it without a check, so they
		/// need Initialize first.
		/// </summary>
		private FriendlyURLActionsSettings _settings;

		private FileLog _debugLog;


		public FriendlyURLActions(FileLog DebugLog)
		{
			_debugLog = DebugLog;
			_isInitialized = false;
			_actionsData = null;
			_scriptsData = null;
			_settings = null;
		}

		#region properties

		public bool IsInitialized
		{
			get { return _isInitialized; }
		}

		public bool IsEnabled
		{
			get
			{
				// The short-circuit keeps _settings from being read before Initialize assigns it.
				return _isInitialized && _settings.enabled;
			}
		}

		public bool FindActionBeforeProductsAndCategories
		{
			get { return _settings.findActionBeforeProductsAndCategories; }
		}

		public bool NativeURLToFriendlyURL
		{
			get { return _settings.nativeURLToFriendlyURL; }
		}

		public bool NativeScriptsURLToActionsURL
		{
			get { return _settings.nativeScriptsToActions; }
		}

		public bool ActionsURLToNativeScripts
		{
			get { return _settings.actionsToNativeScripts; }
		}


		#endregion



		#region initialization - compiles and loads rules, creates lookup hashtable

		public bool Initialize(LanguageList LanguagesCatalogue, DatabaseLayer.DBEngine dbEngine)
		{
			_debugLog.Write("Initialize URLActions start", LoggingPriority.NORMAL);



			Stopwatch swInitialize = Stopwatch.StartNew();
			bool initializationResult = true;

			try
			{

				List<URLActionDataRule.ActionDataRule> actionRules;
				List<URLActionScriptRule.ScriptDataRule> scriptRules;

				string actionsFileName = System.IO.Path.Combine(System.Web.HttpRuntime.AppDomainAppPath,
									"Bin\\Config",
									Constants.ACTIONS_FILE);

				// The XML file wins; the database is only a fallback, and its call replaces
				// _settings and both lists with fresh objects.
				bool success = LoadActionsFile(actionsFileName, LanguagesCatalogue, out actionRules, out scriptRules, out _settings);

				if (!success)
					success = LoadActionsFromDB(dbEngine, LanguagesCatalogue, true, out actionRules, out scriptRules, out _settings);
				
				// When both sources fail, the module is disabled, but the lists the last loader
				// produced are still logged and wrapped below, so later lookups have non-null data
				// objects.
				if (!success)
				{
					_settings.enabled = false;
					initializationResult = false;
				}


				_debugLog.Write(_settings.ToString(), LoggingPriority.NORMAL);

				_debugLog.Write("ActionDataRuleCount: " + actionRules.Count, LoggingPriority.NORMAL);
				foreach (URLActionDataRule.ActionDataRule actionRule in actionRules)
				{
					_debugLog.Write(actionRule.ToString(), LoggingPriority.DEBUG);
				}

				_debugLog.Write("ScriptDataRuleCount: " + scriptRules.Count, LoggingPriority.NORMAL);
				foreach (URLActionScriptRule.ScriptDataRule scriptRule in scriptRules)
				{
					_debugLog.Write(scriptRule.ToString(), LoggingPriority.DEBUG);
				}


				_actionsData = new ActionsData(actionRules, _debugLog);
				_scriptsData = new ScriptsData(scriptRules, _debugLog);

				// Marked initialized even when initializationResult is false; lookups are then
				// blocked through IsEnabled instead.
				_isInitialized = true;


				return initializationResult;

			}
			finally
			{
				double elapsed = swInitialize.ElapsedMilliseconds;
				_debugLog.Write("Initialize URLActions finish in " + elapsed + " ms with result=" + initializationResult.ToString(), LoggingPriority.NORMAL);
			}
		}

		#endregion


		#region find ACTION
		// Search for rule corresponding to FriendlyURL
		// find action or not, update Data on special position if action found.

		public bool FindAction(URLParser FriendlyURL, FriendlyURLSettings Settings, URLData_Ex Data, bool IsCalledBeforeTreeWalking)
		{
			// Called twice during URL resolution, once before and once after product/category tree
			// walking; the setting picks which of the two calls searches. For example, with the
			// setting true, the before-call searches and the after-call returns false, so a path
			// is searched at most once.
			if (IsEnabled)
			{
				if (IsCalledBeforeTreeWalking)
				{
					if (FindActionBeforeProductsAndCategories)
					{
						return FindAction(FriendlyURL, Settings, Data);
					}
				}
				else
				{
					if (!FindActionBeforeProductsAndCategories)
					{
						return FindAction(FriendlyURL, Settings, Data);
					}
				}
			}
			
			return false;
		}


		private bool FindAction(URLParser FriendlyURL, FriendlyURLSettings Settings, URLData_Ex Data)
		{
			if (!IsEnabled)
				return false;

			URLActionDataRule.ActionDataRule rule;

			using (IForwardBackwardEnumerator<string> fbEnum = FriendlyURL.PathItems.GetEnumerator())
			{
				fbEnum.Reset();
				

				// there must be at least one item in the path,
				if (!fbEnum.ExistsNext())
				{
					return false;
				}

				// if there is friendlyApplicationDir and some path item -> may be found in the default web page too
				if (!string.IsNullOrEmpty(Settings.FriendlyApplicationDir))
				{
					// A leading slash is stripped so "/shop" compares against the path item
					// "shop". The first item must equal it, and another item must follow, so a
					// path of just "shop" never matches a rule.
					string applicationDir = Settings.FriendlyApplicationDir.StartsWith("/") ? Settings.FriendlyApplicationDir.Substring(1) : Settings.FriendlyApplicationDir;

					// should be the browsed dir.
					if (!fbEnum.MoveNext())
						return false;
					if (fbEnum.Current != applicationDir)
						return false;

					// in this case, there must be at least one more item:
					if (!fbEnum.ExistsNext())
						return false;
				}

				int languageID = 0;
				Hashtable unusedNameValuePairs = null;

				// The enumerator is now positioned after the application dir, if any, so only the
				// remaining items are matched; parse problems go into Data.UrlErrors.
				rule = _actionsData.FindRuleInHashTree_FriendlyURLToURL_Undefined(fbEnum, Data.UrlErrors, out unusedNameValuePairs, out languageID);


				if (rule != null)
				{
					// ID is zero because the URL now targets a rule, not a catalogue entity.
					Data.RefersTo = ReferenceType.Action;
					Data.ID = 0;
					Data.UrlRule = new URLData_ActionOrScriptRule(rule, unusedNameValuePairs);

					// A language carried by the rule only fills in a missing one; zero means the
					// rule supplied none.
					if (languageID > 0)
					{
						if (!Data.LanguageID.HasValue)
						{
							Data.LanguageID = languageID;
						}
					}

					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Only promotes a URL already resolved to a product with an ID, and only when the matched
		/// rule targets products. The product ID moves into the "productid" query parameter so the
		/// action still receives it.
		/// </summary>
		public bool FindProductAction(string RemainingPath, URLData_Ex Data)
		{
			if (!IsEnabled)
				return false;


			if (string.IsNullOrEmpty(RemainingPath))
				return false; // nothing to find

			// For example, "reviews/page/2" gives three items; a trailing or doubled slash yields
			// empty items.
			string[] pathGroups = RemainingPath.Split('/');
			URLActionDataRule.ActionDataRule rule;

			using (ForwardBackwardEnumerator<string> fbEnumRemainingPath = new ForwardBackwardEnumerator<string>(pathGroups))
			{
				fbEnumRemainingPath.Reset();

				// there must be at least one item in the path,
				if (!fbEnumRemainingPath.ExistsNext())
				{
					return false;
				}

				int languageID = 0;
				Hashtable unusedNameValuePairs = null;


				rule = _actionsData.FindRuleInHashTree_FriendlyURLToURL_Product(fbEnumRemainingPath, Data.UrlErrors, out unusedNameValuePairs, out languageID);

				if (rule != null)
				{
					// bylo by mozne pokracovat dal, delam to jen pri nalezeni product rule
					if (   (rule.ActionObjectType == URLActionDataRule.ActionObjectTypeEnum.Product)
						&& (Data.RefersTo == ReferenceType.Product)
						&& (Data.ID.HasValue))
					{
						// Overwrite when present, because Add throws on a duplicate key.
						if (Data.QueryStringParams.ContainsKey("productid"))
						{
							Data.QueryStringParams["productid"] = Data.ID;
						}
						else
						{
							Data.QueryStringParams.Add("productid", Data.ID);
						}

						// promoted to Action:
						Data.RefersTo = ReferenceType.Action;
						// Cleared only after the ID was copied into the query string above.
						Data.ID = 0;
						Data.UrlRule = new URLData_ActionOrScriptRule(rule, unusedNameValuePairs);

						if (languageID > 0)
						{
							if (!Data.LanguageID.HasValue)
							{
								Data.LanguageID = languageID;
							}
						}

						return true;
					}
				}
			}
				
			return false;
		}



		/// <summary>
		/// Tries to find URL rule corresponding query string params. If exists, returns rule ID.
		/// </summary>
		public bool FindAction(IDictionary<string, string> QueryStringParams, out int ActionRuleID)
		{
			// -1 is the not-found value whenever false is returned.
			ActionRuleID = -1;

			if (!IsEnabled)
				return false;

			URLActionDataRule.ActionDataRule rule;
			// Reverse direction: native query-string parameters are matched to a rule so a
			// friendly URL can be built from it.
			rule = _actionsData.FindRuleInHashTree_URLToFriendlyURL(QueryStringParams);

			if (rule != null)
			{
				ActionRuleID = rule.ID;
				return true;
			}
		
			return false;
		}



		public bool FindAction(int ActionRuleID, out URLActionDataRule.ActionDataRule ActionRule)
		{
			ActionRule = null;

			if (!IsEnabled)
				return false;

			// IDs are assigned sequentially from 1 by the loaders below.
			ActionRule = _actionsData.FindRuleInHashTree(ActionRuleID);

			if (ActionRule != null)
				return true;

			return false;
		}


		#endregion


		#region find SCRIPT

		public bool FindScript(string ScriptName, out int ScriptID)
		{
			ScriptID = -1;

			if (!IsEnabled)
				return false;

			URLActionScriptRule.ScriptDataRule rule;
			rule = _scriptsData.FindRule(ScriptName);

			if (rule != null)
			{
				ScriptID = rule.ID;
				return true;
			}

			return false;
		}



		/// <summary>
		/// Does not consult IsEnabled; it relies on _scriptsData having been built by Initialize.
		/// </summary>
		public bool FindScript(int ScriptID, out URLActionScriptRule.ScriptDataRule ScriptRule)
		{
			ScriptRule = _scriptsData.FindRule(ScriptID);

			if (ScriptRule != null)
			{
				return true;
			}

			return false;
		}



		/// <summary>
		/// Matches a parsed native request query string against the script rules.
		/// </summary>
		public bool FindScript(QueryStringParser_Lazy qs, out URLActionScriptRule.ScriptDataRule ScriptRule)
		{
			ScriptRule = _scriptsData.FindRule(qs);

			if (ScriptRule != null)
			{
				return true;
			}

			return false;
		}

		#endregion


		#region loading

		/// <summary>
		/// Returns true only when the file exists and every Settings, ActionRule and Script node
		/// loads; a missing file or any exception gives false. The out values are assigned before
		/// the try, so callers get non-null objects in every case. A missing Settings node leaves
		/// the defaults.
		/// </summary>
		private bool LoadActionsFile(string DataFileName, LanguageList LanguagesCatalogue, out List<URLActionDataRule.ActionDataRule> ActionRules, out List<URLActionScriptRule.ScriptDataRule> ScriptRules, out FriendlyURLActionsSettings ActionSettings)
		{
			// new inicialization
			ActionRules = new List<URLActionDataRule.ActionDataRule>();
			ScriptRules = new List<URLActionScriptRule.ScriptDataRule>();
			ActionSettings = new FriendlyURLActionsSettings();

			try
			{
				_debugLog.Write("LoadActionsFile start", LoggingPriority.DETAILED_DEBUG);

				if (File.Exists(DataFileName))
				{
					XmlDocument actionsXML = new XmlDocument();

					actionsXML.Load(DataFileName);

					// Settings

					XmlNode actionsNode = actionsXML.SelectSingleNode("/FriendlyURLActions/Settings");

					// in case it does not exist, use defaults

					if (actionsNode != null)
					{
						if (!ActionSettings.LoadFromXML(actionsNode, _debugLog))
							return false;
					}


					XmlNodeList actionRuleNodes = actionsXML.SelectNodes("/FriendlyURLActions/ActionRules/ActionRule");

					if (actionRuleNodes.Count > 0)
					{
						// revised ID initialization:
						int ruleID = 1;
						URLActionDataRule.ActionDataRule ActionRule;
						// ruleID advances only when a rule is produced, so nodes that yield null
						// leave no gap. For example, if the second of three nodes returns null,
						// the other two get IDs 1 and 2.
						foreach (XmlNode actionRuleNode in actionRuleNodes)
						{
							// A false return aborts the whole file, while true with a null rule
							// just skips that node.
							if (!URLActionDataRule.ActionDataRule.LoadFromXML(actionRuleNode, _debugLog, LanguagesCatalogue, ruleID, out ActionRule))
								return false;

							if (ActionRule != null)
							{
								ActionRules.Add(ActionRule);
								
								// revised ID initialization:
								ruleID += 1;
							}
						}
					}



					XmlNodeList scriptRuleNodes = actionsXML.SelectNodes("/FriendlyURLActions/Scripts/Script");

					if (scriptRuleNodes.Count > 0)
					{
						// revised ID initialization:
						int scriptID = 1;
						URLActionScriptRule.ScriptDataRule ScriptRule;
						// Script IDs follow the same gapless numbering from 1 as action rules.
						foreach (XmlNode scriptXMLNode in scriptRuleNodes)
						{
							if (!URLActionScriptRule.ScriptDataRule.LoadFromXML(scriptXMLNode, _debugLog, scriptID, out ScriptRule))
								return false;

							if (ScriptRule != null)
							{
								ScriptRules.Add(ScriptRule);
								scriptID += 1;
							}
						}
					}	

					return true;
				}
			}
			catch (System.Exception ex)
			{
				_debugLog.Write("Error action file loading: " + ex.ToString(), LoggingPriority.ERROR);
			}
			finally
			{
				_debugLog.Write("LoadActionsFile finish", LoggingPriority.DETAILED_DEBUG);
			}


			return false;
		}


		/// <summary>
		/// Reads only action rules, so ScriptRules stays empty. Success requires at least one rule,
		/// so an empty section counts as failure.
		/// </summary>
		private bool LoadActionsFromDB(DatabaseLayer.DBEngine dbEngine, LanguageList languages, bool enabledOnly, out List<URLActionDataRule.ActionDataRule> ActionRules, out List<URLActionScriptRule.ScriptDataRule> ScriptRules, out FriendlyURLActionsSettings ActionSettings)
		{
			ActionSettings = new FriendlyURLActionsSettings();
			ActionRules = new List<URLActionDataRule.ActionDataRule>();
			ScriptRules = new List<URLActionScriptRule.ScriptDataRule>();

			try
			{
				ActionSettings.LoadFromDB(dbEngine);

				// FriendlyURL Rules:


				string strSQL =
					"Select strSubSectionCode from GlobalSettSection as S " +
					"INNER JOIN GlobalSettSubSection as SS ON SS.intIDGlobalSettSection = S.intIDGlobalSettSection " +
					"where S.strSectionCode = 'SEOSETTINGS' and SS.strSubSectionCode like 'ACTIONRULE[_]%' ";

				// Each rule is a SEOSETTINGS subsection named ACTIONRULE_ plus a key. The [_]
				// escapes the LIKE wildcard so the underscore matches literally.
				using (System.Data.SqlClient.SqlDataReader dr = dbEngine.ExecuteReader(System.Data.CommandType.Text, strSQL))
				{
					while (dr.Read())
					{
						string strSubSectionCode = dr.GetString(0);

						// For example, "ACTIONRULE_12" gives the key "12".
						string strRuleID = strSubSectionCode.Substring("ACTIONRULE_".Length);
						URLActionDataRule.ActionDataRule ActionRule;

						ActionRule = URLActionDataRule.ActionDataRule.LoadFromDB(dbEngine, strRuleID, enabledOnly, languages, _debugLog);

						if (ActionRule != null)
						{
							ActionRules.Add(ActionRule);
							// The ID is the list position after adding, not the key. For example,
							// if "ACTIONRULE_12" is the first rule read, its ID is 1.
							ActionRule.ID = ActionRules.Count;
						}
					}
				}

				_debugLog.Write("LoadActionsFromDB SUCCEEDED, Rules.Count=" + ActionRules.Count.ToString(), LoggingPriority.DETAILED_DEBUG);
				return (ActionRules.Count > 0);
			}
			catch (Exception ex)
			{
				_debugLog.Write("Error in LoadActionsFromDB: " + ex.ToString(), LoggingPriority.ERROR);
				return false;
			}
			finally
			{
			}
		}


		#endregion
	}
}
