/*
 * Plugs a product discussion forum and a product rating forum into the shop's module host. It
 * reports its tags, actions and page templates, answers template tags with filtered collections or
 * single item properties, and handles actions that post items, vote, rate, moderate and
 * unsubscribe. Action methods store the current product and item in the page cache under
 * CACHE_DISCPRODUCT and CACHE_DISCITEM, and the tag methods read them back later in the same
 * request. Initialize must run before any other call. Admin list settings live in the front-end
 * session and are mirrored into the page cache for the tags, and every write stamps the
 * application value LastDiscussionTime, which later becomes the cache expiry of discussion
 * collections.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Configuration;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

using InShopModuleInterface;
using Quaretix.InShop.Misc.Database;
using Quaretix.InShop.Misc.Database.Filters;
using Quaretix.InShop.Misc.FileLog;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Exceptions.DB;
using Quaretix.InShop.Misc.Exceptions.Users;
using Quaretix.InShop.Misc.Exceptions.StoreProduct;

using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.General.SafeHtml;

using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Utils.JSON;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.Discussions
{
	/// <summary>
	/// One instance serves tag processing and action processing. The instance fields are set only
	/// by Initialize, while the file log is static and shared by all instances.
	/// </summary>
	public class DiscussionModule : IInShopModule, IInShopModuleTagProcessor, IInShopModuleActionProcessor
	{
		/// <summary>
		/// Page cache keys shared between the methods that fill them (AssignActionParams,
		/// ShowAdminDiscItem, AdminDiscussions, the add and vote actions) and the tag methods that
		/// read them. The first holds a DiscussionAdminSetting, the second a SelectedProduct, the
		/// third a Discussions item, and each may be absent or null.
		/// </summary>
		public const string CACHE_ADMINDISCITEMSETTING = "admindiscs";
		public const string CACHE_DISCPRODUCT = "disc_product";
		public const string CACHE_DISCITEM = "disc_item";

		/// <summary>
		/// Created lazily by WriteLog on its first call, using the page of whichever request gets
		/// there first, and then reused by every instance.
		/// </summary>
		private static FileLog _fileLog;
		/// <summary>
		/// Set by Initialize. Every other method dereferences these three fields without a null
		/// check.
		/// </summary>
		private InShopModuleInfrastructure _Infrastructure = null;
		private BusinessCore _BusinessCore = null;
		private DiscussionCore _DiscussionCore = null;

		/// <summary>
		/// Page identifiers placed into action results. The discussions, discform and
		/// productratingform values match names registered in GetSupportedPageIdentifiers.
		/// </summary>
		private static String PAGE_IDENTIFICATOR_DISC = "Disc";
		private static String PAGE_IDENTIFICATOR_DISCSHOW = "discussions";
		private static String PAGE_IDENTIFICATOR_DISCFORM = "discform";
		private static String PAGE_IDENTIFICATOR_PRODUCTRATINGFORM = "productratingform";
		/// <summary>
		/// Admin control paths put into the mainbar template slot when an admin submission fails,
		/// so the admin sees the form again inside the admin frame instead of the public template.
		/// </summary>
		private static String PAGE_ADMIN_DISCFORM = "~/admin/pages/AdminReply.ascx";
		private static String PAGE_ADMIN_PRODUCTRATINGFORM = "~/admin/pages/AdminRatingReply.ascx";

		/// <summary>
		/// Form field names that double as boolean keys in the obligatory-entries config section;
		/// GetObligedFields marks a field as required when its key is true.
		/// </summary>
		private static String[] fieldsNames = new string[] { "Name", "Email", "WWW", "Subject", "Body" };

		public string GetModuleName()
		{
			return "DiscussonModule";
		}

		public string GetModuleDescription()
		{
			return "Diskusní forum";
		}
		
		public string GetAuthor()
		{
			return "Jan Novak";
		}
  
		public string GetCompany()
		{
			return "Quaretix software a. s.";
		}
  
		public string GetCopyright()
		{
			return "Copyright ©2005 Quaretix software a. s.";
		}

		public int GetMajorVersion()
		{
			return 0;
		}

		public int GetMinorVersion()
		{
			return 1;
		}

		public string GetActivationKey()
		{
			return "1234567890";
		}

		/// <summary>
		/// Trims Identity before use, so a null Identity throws. Only the two public list tags pass
		/// the parent identity on; the admin tags always ignore it, and an unknown tag name returns
		/// null.
		/// </summary>
		public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
		{
			Identity = Identity.Trim();
			switch(tagName.ToLower())
			{
				case "getdiscussions":
					return this.DiscussionCollection(Identity, parameters);
				case "getproductratings":
					return this.GetRatingCollection(Identity, parameters);
				case "getadmindiscussions":
					return this.GetAdminDiscussions(string.Empty, parameters, "PRODUCTDISCUSSION");
				case "getadminratings":
					return this.GetAdminDiscussions(string.Empty, parameters, "PRODUCTRATING");
			}
			return null;
		}

		/// <summary>
		/// The same dispatch without a parent collection, so both public list tags fall back to the
		/// cached item or product in DiscussionCollection.
		/// </summary>
		public IInShopCollection GetCollection(string tagName,  InShopModuleParametersTable parameters)
		{
			switch(tagName.ToLower())
			{
				case "getdiscussions":
					return this.DiscussionCollection(string.Empty, parameters);
				case "getproductratings":
					return this.GetRatingCollection(string.Empty, parameters);
				case "getadmindiscussions":
					return this.GetAdminDiscussions(string.Empty, parameters, "PRODUCTDISCUSSION");
				case "getadminratings":
					return this.GetAdminDiscussions(string.Empty, parameters, "PRODUCTRATING");
			}
			return null;
		}

		/// <summary>
		/// Builds the admin list for one forum. The settings come from the page cache, where
		/// AdminDiscussions or ShowAdminDiscItem put them; when they are absent, defaults are used
		/// for this call only and are not stored anywhere.
		/// </summary>
		private AdminDiscussionsCollection GetAdminDiscussions(string ParentIdentity, InShopModuleParametersTable parameters, string forumID)
		{
			Forum forum = this._DiscussionCore.GetForum(forumID);
			AdminDiscussionsCollection coll = forum.GetDiscussions();
			DiscussionAdminSetting settings = (DiscussionAdminSetting) this._Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_ADMINDISCITEMSETTING);
			if(settings == null) settings = new DiscussionAdminSetting();			
      
			// OrderBy is a constraint name, and GetConstraint turns it into the column used for
			// sorting, so the name must be known to the business config.
			Ordering ordering = new Ordering(_Infrastructure.BusinessCore.Config.GetConstraint(settings.OrderBy));
			ordering.IsDesc = settings.OrderByDesc;
			coll.ViewFilter.Ordering.Add(ordering);

			coll.PageSize = settings.PageSize;
			// IDParentItem, default false, is passed through as RootItem.
			coll.RootItem = (bool) parameters.GetValue("IDParentItem", typeof(bool), false);

			bool? enabled = null;

			// An explicit forbidden parameter wins over the stored mode and is also written back
			// into settings.AdminEnabledMode, so a later enabledmode read through
			// GetDiscAdminSettings reports it.
			if(parameters.ContainsKey("forbidden"))
			{
				enabled = (bool) parameters.GetValue("forbidden", typeof(bool), true);
				if(enabled.HasValue)
				{
					WhereFilterValue wfinactive = ((FilterBindOperator)coll.ViewFilter.FilterRoot).AddFilterValue(this._Infrastructure.BusinessCore.Config.GetConstraint("Forbidden"));
					wfinactive.CompareOperator = EnumCompareOperator.cqoEqual;
					// True means show enabled items, so it filters on Forbidden equal to 0; false
					// filters on Forbidden equal to 1.
					if(enabled.Value) 
					{
						settings.AdminEnabledMode = EnumAdminEnabledMode.SHOWENABLED;
						wfinactive.Value = 0;
					}
					else
					{
						settings.AdminEnabledMode = EnumAdminEnabledMode.SHOWDISABLED;
						wfinactive.Value = 1;
					}
				}
			}
			else if(settings.AdminEnabledMode != EnumAdminEnabledMode.SHOWALL)
			{
				WhereFilterValue wfinactive = ((FilterBindOperator)coll.ViewFilter.FilterRoot).AddFilterValue(_Infrastructure.BusinessCore.Config.GetConstraint("Forbidden"));
				wfinactive.CompareOperator = EnumCompareOperator.cqoEqual;
				switch(settings.AdminEnabledMode)
				{
					case EnumAdminEnabledMode.SHOWDISABLED:
						wfinactive.Value = 1;
						break;
					case EnumAdminEnabledMode.SHOWENABLED:
						wfinactive.Value = 0;
						break;
				}
			}

			// Ordering and the Forbidden filter are placed on the base collection's ViewFilter
			// before GetView, and the settings' column filters are then added to the returned
			// view. If GetView returns something other than an AdminDiscussionsCollection, the as
			// cast yields null.
			coll = coll.GetView() as AdminDiscussionsCollection;
			ApplyFilters(coll, settings);
			return coll;
		}

		/// <summary>
		/// Public discussion list for PRODUCTDISCUSSION, with access rules read from the
		/// Disc_Settings config section.
		/// </summary>
		private DiscussionsCollection DiscussionCollection(string ParentIdentity, InShopModuleParametersTable parameters)
		{
			return  DiscussionCollection(ParentIdentity, parameters, "PRODUCTDISCUSSION", "Disc_Settings");
		}

		/// <summary>
		/// Rating list using the same builder with the PRODUCTRATING forum and its own config
		/// section.
		/// </summary>
		private DiscussionsCollection GetRatingCollection(string ParentIdentity, InShopModuleParametersTable parameters)
		{
			return  DiscussionCollection(ParentIdentity, parameters, "PRODUCTRATING", "ProductRating_Settings");
		}

		/// <summary>
		/// Picks the items to list, then adds filters, ordering and cache timing. Integer bounds
		/// use sentinels: MinVoice and MaxVoice mean unset at int.MinValue, and MinMark and MaxMark
		/// mean unset at 0, so a mark bound of 0 or below can never be applied. Returns null when
		/// the forum check fails or no source item or product is found.
		/// </summary>
		private DiscussionsCollection DiscussionCollection(string ParentIdentity, InShopModuleParametersTable parameters, string forumID, string config)
        {
			DiscussionsCollection discussions = null;
			Forum forum = this._DiscussionCore.GetForum(forumID);
			bool customregistrationneeded = false;
			bool onlyallowed = (bool) parameters.GetValue("onlyallowed", typeof(bool), true);
			bool descending = (bool) parameters.GetValue("descending", typeof(bool), false);
			int MinVoice = (int) parameters.GetValue("MinVoice", typeof(int), int.MinValue);
			int MaxVoice = (int) parameters.GetValue("MaxVoice", typeof(int), int.MinValue);
			int MinMark = (int) parameters.GetValue("MinMark", typeof(int), 0);
			int MaxMark = (int) parameters.GetValue("MaxMark", typeof(int), 0);
            SelectedProduct product = null;
            Discussions item = null;
            // nejdriv zkusim cache, abych zrychlil mechanizmus
            product = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCPRODUCT) as SelectedProduct;
            item = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCITEM) as Discussions;

			// Read-only check (no reply, no write). The out flag is not used here, so an access
			// failure simply yields null and the tag renders nothing.
			if(this.CheckForum(forum, false, false, config, out customregistrationneeded))
			{
				// Every write action in this class stamps LastDiscussionTime. It becomes the
				// collection's CacheExpirationTime together with a one-minute MinCacheLifeTime,
				// and DateTime.MinValue is used when nothing was written since application start.
				DateTime expirationTime = StaticFunctions.ConvertToDateTime(_Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"], DateTime.MinValue);
			
				// Source priority without a parent: the cached item (its subtree), then the cached
				// product, then the product the shop manager currently shows.
				if(ParentIdentity == string.Empty)
				{
					if(item != null)
						discussions = this._DiscussionCore.GetDiscCollection(item, forum.PrimaryKey);
					else if(product != null)
					{
						discussions = this._DiscussionCore.GetDiscCollection(product.Product.ISObject, forum.PrimaryKey);
						int cnt = discussions.Count;
						discussions.ManuallyFilled = false;
					}
					else
					{
						product = _Infrastructure.BaseShopManager.CurrentProductItem != null ? _Infrastructure.BaseShopManager.CurrentProductItem : _Infrastructure.BaseShopManager.ActualSelectedProduct;
						if(product != null)
						{
							discussions = this._DiscussionCore.GetDiscCollection(product.Product.ISObject, forum.PrimaryKey);
						}
						else
							discussions = null;
					}
				}
				else
				{
					// With a parent identity, only a SelectedProductCollection parent is used; any
					// other parent type leaves discussions null.
					IInShopCollection coll = _Infrastructure.BaseShopManager.GetCollectionByKey(ParentIdentity);
					if(coll is SelectedProductCollection)
					{
						product = _Infrastructure.BaseShopManager.CurrentProductItem != null ? _Infrastructure.BaseShopManager.CurrentProductItem : _Infrastructure.BaseShopManager.ActualSelectedProduct;
						// When the shop manager has no current product, the record at the parent
						// collection's RecNo is used instead.
						if(product == null) product = (coll as SelectedProductCollection)[coll.RecNo];
						discussions = this._DiscussionCore.GetDiscCollection(product.Product.ISObject, forum.PrimaryKey);
					}
				}

				if(discussions != null)
				{
					// onlyallowed defaults to true, so public lists hide items whose forbidden
					// flag is set unless a template passes false.
					if(onlyallowed)
					{
						WhereFilterValue wfinactive = ((FilterBindOperator)discussions.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("forbidden"));
						wfinactive.Value = 0;
						wfinactive.CompareOperator = EnumCompareOperator.cqoEqual;
					}
					// bltSuma is the running sum of votes. Example: MinVoice 2 and MaxVoice 10 add
					// bltSuma >= 2 and bltSuma <= 10.
					if(MinVoice > int.MinValue)
					{
						WhereFilterValue wfinactive = ((FilterBindOperator)discussions.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("bltSuma"));
						wfinactive.Value = MinVoice;
						wfinactive.CompareOperator = EnumCompareOperator.cqoGreaterOrEqual;
					}
					if(MaxVoice > int.MinValue)
					{
						WhereFilterValue wfinactive = ((FilterBindOperator)discussions.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("bltSuma"));
						wfinactive.Value = MaxVoice;
						wfinactive.CompareOperator = EnumCompareOperator.cqoLessOrEqual;
					}
					// Example: MinMark 3 and MaxMark 5 keep only items with Mark from 3 to 5
					// inclusive.
					if(MinMark > 0)
					{
						WhereFilterValue wfinactive = ((FilterBindOperator)discussions.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("Mark"));
						wfinactive.Value = MinMark;
						wfinactive.CompareOperator = EnumCompareOperator.cqoGreaterOrEqual;
					}
					if(MaxMark > 0)
					{
						WhereFilterValue wfinactive = ((FilterBindOperator)discussions.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("Mark"));
						wfinactive.Value = MaxMark;
						wfinactive.CompareOperator = EnumCompareOperator.cqoLessOrEqual;
					}

					// Any existing ordering is replaced. Sorting by rootid (descending when asked)
					// keeps each thread together, and the ascending path sort then lays out the
					// replies inside each thread.
					discussions.DynamicSql.Ordering.Clear();
					Ordering ord = new Ordering(_Infrastructure.BusinessCore.Config.GetConstraint("rootid"));
					ord.IsDesc = descending;
					discussions.DynamicSql.Ordering.Add(ord);
					discussions.DynamicSql.Ordering.Add(new Ordering(_Infrastructure.BusinessCore.Config.GetConstraint("path")));
					discussions.CacheExpirationTime = expirationTime;
					discussions.MinCacheLifeTime = new TimeSpan(0, 1, 0);
				}
			}
    
			return discussions;
		}

		/// <summary>
		/// Metadata the host uses to know which tags this module answers. Names are matched
		/// case-insensitively by GetCollection and ProcessTag, so a new tag needs both an entry
		/// here and a lowercase case in the matching switch. Item tags declare a required Property
		/// parameter.
		/// </summary>
		public List<InShopModuleTagInfo> GetSupportedTags()
		{
			List<InShopModuleTagInfo> ret = new List<InShopModuleTagInfo>();

			InShopModuleTagInfo tag = new InShopModuleTagInfo(
				"GetDiscussions",
				"Vrátí kolekci položek v diskusi.",
				InShopModuleTagType.ModuleTagCollection, InShopModulePrecompilableType.Uncompilable);			
			ret.Add(tag);

			tag = new InShopModuleTagInfo(
				"GetProductRatings",
				"Vrátí kolekci položek hodnocení.",
				InShopModuleTagType.ModuleTagCollection, InShopModulePrecompilableType.Uncompilable);			
			ret.Add(tag);

			tag = new InShopModuleTagInfo(
				"GetAdminDiscussions",
				"Vrátí kolekci položek v diskusi.",
				InShopModuleTagType.ModuleTagCollection, InShopModulePrecompilableType.Uncompilable);			
			ret.Add(tag);

			tag = new InShopModuleTagInfo(
				"GetDiscItem",
				"Vrátí položku diskusního příspěvku.",
				InShopModuleTagType.ModuleTagAttribute, InShopModulePrecompilableType.Uncompilable);
			tag.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Název vlastnosti", " ", true));
			ret.Add(tag);

			tag = new InShopModuleTagInfo(
				"GetRatingItem",
				"Vrátí položku hodnocení výrobku.",
				InShopModuleTagType.ModuleTagAttribute, InShopModulePrecompilableType.Uncompilable);
			tag.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Název vlastnosti", " ", true));
			ret.Add(tag);

			tag = new InShopModuleTagInfo(
				"GetBallot",
				"Vrátí položku v hlasování.",
				InShopModuleTagType.ModuleTagAttribute, InShopModulePrecompilableType.Uncompilable);
			tag.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Název vlastnosti", " ", true));
			ret.Add(tag);

			tag = new InShopModuleTagInfo(
				"GetDiscForum",
				"Vrátí parametr fora.",
				InShopModuleTagType.ModuleTagAttribute, InShopModulePrecompilableType.Uncompilable);			
			ret.Add(tag);

			tag = new InShopModuleTagInfo(
				"GetDiscAdminSettings",
				"Vrátí nastaveni zobrazeni prehledu diskusi",
				InShopModuleTagType.ModuleTagAttribute, InShopModulePrecompilableType.Uncompilable);			
			ret.Add(tag);

			tag = new InShopModuleTagInfo(
				"GoogleRecaptcha",
				"Vloží HTML kód pro zobrazení google Recaptcha (recaptcha.net).",
				InShopModuleTagType.ModuleTagAttribute, InShopModulePrecompilableType.Uncompilable);
			tag.TagParameters.Add(new InShopModuleTagInfoParam("PublicKey", "Váš klíč", "", false));
			ret.Add(tag);

			return ret;
		}

		/// <summary>
		/// Tag dispatch without a parent. The item tags receive an empty parent and so read the
		/// item from CACHE_DISCITEM; unknown tags return null.
		/// </summary>
		public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
		{
			object ret = null;

			switch(tagName.ToLower())
			{
				case "getballot":
					ret = this.GetBallotProperty(parameters);
					break;
				case "getdiscitem":
					ret = this.GetDiscItemProperty(string.Empty, parameters);
					break;
				case "getratingitem":
					ret = this.GetRatingItemProperty(string.Empty, parameters);
					break;
				case "getdiscforum":
					ret = this.GetDiscForum(parameters);
					break;
				case "getdiscadminsettings":
					ret = this.GetDiscAdminSettings(parameters);
					break;
				case "googlerecaptcha":
					ret = this.GetGoogleRecaptcha(parameters);
					break;
			}

			return ret;
		}

		/// <summary>
		/// Returns null when no admin settings are cached for this page. A property starting with
		/// filter_ returns a stored filter value: filter_Subject drops its seven-character prefix
		/// and looks up subject, which matches the lowercase keys written by SetFilters. A missing
		/// key yields null from the Hashtable.
		/// </summary>
		public object GetDiscAdminSettings(InShopModuleParametersTable parameters)
		{
			object ret = null;
			String Property = (String) parameters.GetValue("property", typeof(string), string.Empty);
			DiscussionAdminSetting adminSettings = this._Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_ADMINDISCITEMSETTING) as DiscussionAdminSetting;
			if(adminSettings != null)
			{
				switch(Property.ToLower())
				{
					case "mode":
						ret = adminSettings.AdminView.ToString();
						break;
					case "enabledmode":
						ret = adminSettings.AdminEnabledMode.ToString();
						break;
					case "pageindex":
						ret = adminSettings.PageIndex;
						break;
					case "pagesize":
						ret = adminSettings.PageSize;
						break;
					case "orderby":
						ret = adminSettings.OrderBy;
						break;
					case "orderbydesc":
						ret = adminSettings.OrderByDesc;
						break;
					default:
						if(Property.ToLower().StartsWith("filter_")) return adminSettings.Filter[Property.Substring(7).ToLower()];
						break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Tag dispatch inside a parent collection; getballot and googlerecaptcha are not handled
		/// here and return null.
		/// </summary>
		public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
		{
			object ret = null;

			switch(tagName.ToLower())
			{
				case "getdiscitem":
					ret = this.GetDiscItemProperty(parentIdentity, parameters);
					break;
				case "getratingitem":
					ret = this.GetRatingItemProperty(parentIdentity, parameters);
					break;
				case "getdiscforum":
					ret = this.GetDiscForum(parameters);
					break;
				case "getdiscadminsettings":
					ret = this.GetDiscAdminSettings(parameters);
					break;
			}
			return ret;
		}

		/// <summary>
		/// Empty unless a page-cache parameter EmailCode is set. The code fills the id query value
		/// that the discunsubscribe action reads, and the separator is written as an HTML entity
		/// for use inside markup.
		/// </summary>
		private string GetUrlDisc(InShopModuleParametersTable parameters)
		{
			string ret = string.Empty;
			string emailCode = (string) this._Infrastructure.BaseShopManager.LoadParamFromPageCache("EmailCode");
			if(!string.IsNullOrEmpty(emailCode))
			{
				ret = "/inshop/scripts/shop.aspx?action=discUnsubscribe&amp;id={0}";
				ret = string.Format(ret, emailCode);
				ret = UrlPath.GetAbsoluteUrl(ret);
			}
			return ret;
		}

		/// <summary>
		/// Empty when no product is cached; otherwise a link to the discussion list for the cached
		/// product's primary key.
		/// </summary>
		private string GetUrlForDiscProduct(InShopModuleParametersTable parameters)
		{
			string ret = string.Empty;
			SelectedProduct product = this._Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCPRODUCT) as SelectedProduct;
			if(product != null)
			{
				ret = string.Format("/inshop/scripts/shop.aspx?action=getdiscussions&productid={0}", product.Product.PrimaryKey);
				ret = UrlPath.GetAbsoluteUrl(ret);
			}
			return ret;
		}

		/// <summary>
		/// Link to the thread below the given item, passing its IDDiscItem as parentid; empty for a
		/// null item.
		/// </summary>
		private string GetUrlForDiscItem(Discussions discItem, InShopModuleParametersTable parameters)
		{
			string ret = string.Empty;
			if(discItem != null)
			{
				ret = string.Format("/inshop/scripts/shop.aspx?action=getdiscussions&parentid={0}", discItem.IDDiscItem);
				ret = UrlPath.GetAbsoluteUrl(ret);
			}
			return ret;
		}

		/// <summary>
		/// adminemail prefers DiscussionEmailReport/AdminAddress and falls back to
		/// MailBasic/SenderAddress. Other property names go straight to forum.GetValue. Without a
		/// default forum only enabled gives an answer (false), so templates can hide the forum;
		/// everything else returns null.
		/// </summary>
		public object GetDiscForum(InShopModuleParametersTable parameters)
		{
			object ret = null;
			String Property = (String) parameters.GetValue("Property", typeof(string), string.Empty);
			Forum forum = this._DiscussionCore.GetDefaultDiscussionForum();
			if(forum != null)
			{
				switch(Property.ToLower())
				{
					case "adminemail":
						string cfgVal = (string)this._Infrastructure.BaseShopManager.GetConfigValue("DiscussionEmailReport", "AdminAddress", typeof(string), string.Empty);
						if(string.IsNullOrEmpty(cfgVal))
						{
							cfgVal = (string)this._Infrastructure.BaseShopManager.GetConfigValue("MailBasic", "SenderAddress", typeof(string), string.Empty);
						}
						return cfgVal;
					default:
						return forum.GetValue(Property);
				}
			}
			else
				if(Property.ToLower() == "enabled") return false;
			return null;
		}

		/// <summary>
		/// Rating items are Discussions objects too, so the same property reader serves both tags.
		/// </summary>
		public object GetRatingItemProperty(string parentIdentity, InShopModuleParametersTable parameters)
		{
			return GetDiscItemProperty(parentIdentity, parameters);
		}

		/// <summary>
		/// The item comes from the parent collection's current row when a parent is given and
		/// found, otherwise from CACHE_DISCITEM; with neither, null is returned. The current row is
		/// cast directly to Discussions.
		/// </summary>
		public object GetDiscItemProperty(string parentIdentity, InShopModuleParametersTable parameters)
		{
			object ret = null;

			IInShopCollection collection = null;
			if(!string.IsNullOrEmpty(parentIdentity))
				collection = _Infrastructure.BaseShopManager.GetCollectionByKey(parentIdentity);
          
			Discussions Item = null;
			if(collection != null)
			{
				Item = (Discussions) collection.CurrentItem();
			}
			else
			{
				Item = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCITEM) as Discussions;
			}

			if(Item != null)
			{
				String Property = (String) parameters.GetValue("Property", typeof(string), string.Empty);
				string defFormat = "html";
				// Text fields default to html format, which runs them through
				// SafeHtml.SimpleFilter; format=text returns the raw value. pros and cons default
				// to no format, which returns their text unchanged.
				if(Property.ToLower() == "pros" || Property.ToLower() == "cons") defFormat = string.Empty;
				string format = (string)parameters.GetValue("format", typeof(string), defFormat);
				switch(Property.ToLower())
				{
					case "urlforunsubscribe":
						ret = this.GetUrlDisc(parameters);
						break;
					case "urlfordiscproduct":
						ret = this.GetUrlForDiscProduct(parameters);
						break;
					case "absoluteurl":
						ret = this.GetUrlForDiscItem(Item, parameters);
						break;
					case "cntchildren":
						ret = Item.CntChildren;
						// int.MinValue, the unset marker this class also uses for integer
						// attributes, is reported as 0 children.
						if(Item.CntChildren == int.MinValue) ret = 0;	// nektery upgradovane servery v teto hodnote ulozily 2147483647
						break;
					case "field1":
						if(format != "text") ret = SafeHtml.SimpleFilter((string)Item.Atr7);
						else ret = Item.Atr7;
						break;
					case "field2":
						if(format != "text") ret = SafeHtml.SimpleFilter((string)Item.Atr8);
						else ret = Item.Atr8;
						break;
					case "field3":
						if(format != "text") ret = SafeHtml.SimpleFilter((string)Item.Atr9);
						else ret = Item.Atr9;
						break;
					case "subject":
						if(format != "text") ret = SafeHtml.SimpleFilter(Item.Subject);
						else ret = Item.Subject;
						break;
					case "content":
						if(format != "text") ret = SafeHtml.SimpleFilter(Item.Content);
						else ret = Item.Content;
						break;
					case "nodelevel":
						// Inside a collection with a cached item, the level is relative to that
						// item. Example: cached item at level 2 and row at level 4 gives 2;
						// outside a collection the absolute NodeLevel is returned.
						if(
							collection != null && 
							(_Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCITEM) as Discussions) != null
							)
						{
							Discussions item = _Infrastructure.BaseShopManager.LoadDataFromPageCache(CACHE_DISCITEM) as Discussions;
							return Item.NodeLevel - item.NodeLevel;
						}
						return Item.NodeLevel;
					case "rating":
						ret = Item.Mark;
						break;
					// A non-empty format is applied line by line through formatLines.
					case "pros":
						string text = Item.Pros;
						if(!string.IsNullOrEmpty(format))
						{
							text = formatLines(text, format);
						}
						ret = text;
						break;

					case "cons":
						text = Item.Cons;
						if(!string.IsNullOrEmpty(format))
						{
							text = formatLines(text, format);
						}
						ret = text;
						break;

					case "idproduct":
						// Only items attached to the product view type report a product id; other
						// items return null.
						if(Item.IDISObjectType == (int)SQLViewType.vt_inshP_Product)
						{
							if(Item.Product != null) ret = Item.Product.IDProduct;
						}
						break;

					// BltSuma adds the votes (+1, 0 or -1 after VoteDiscItem's Math.Sign) and
					// BltCount counts them. Example: sum 3 over 7 votes gives 5 plus and 2 minus;
					// a zero vote adds half to each.
					case "pluscount":
						ret = ((double)Item.BltSuma + (double)Item.BltCount) / 2;
						break;

					case "minuscount":
						ret = ((double)Item.BltCount - (double)Item.BltSuma) / 2;
						break;

					default:
						// Unknown property names go to Item.GetValue, so templates can read stored
						// columns directly.
						ret = Item.GetValue(Property);
						break;
				}
			}

			return ret;
		}

		/// <summary>
		/// Applies a composite format to each line and joins the results with CRLF. Example: format
		/// &lt;li&gt;{0}&lt;/li&gt; and text good, then fast on the next line, gives two li
		/// elements on two lines. A separator is added only once result is non-empty, so with
		/// format {0} leading blank lines vanish. Format braces other than {0} make string.Format
		/// throw.
		/// </summary>
		private String formatLines(String text, string format)
		{
			string result = string.Empty;
			using(StringReader sr = new StringReader(text))
			{ 
				while(true)
				{
					// ReadLine splits on CR, LF or CRLF, so input line endings of any style are
					// normalised.
					string line = sr.ReadLine();
					if(line == null)
					{
						break;
					}
					if(!string.IsNullOrEmpty(result)) result += "\r\n";
					result += string.Format(format, line);
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the ballot of the product currently shown. The property name is matched
		/// case-sensitively, unlike the other tags.
		/// </summary>
		public object GetBallotProperty(InShopModuleParametersTable parameters)
		{
			object ret = null;

			String Property = Convert.ToString(parameters["Property"]);
          
			SelectedProduct sp = (_Infrastructure.BaseShopManager.CurrentProductItem != null) ? _Infrastructure.BaseShopManager.CurrentProductItem : _Infrastructure.BaseShopManager.ActualSelectedProduct;

			Ballot ballot= _DiscussionCore.GetBallotByISObject(sp.Product.ISObject);
            if (Property == "Average")
            {
				// Average is Suma divided by Voices. Example: Suma 14 and Voices 4 give 3.50. With
				// no votes, 0/0 is NaN and is shown as 0. The text uses two decimals in the
				// current culture's format.
				double average = Convert.ToDouble(ballot.GetValue("Suma")) / Convert.ToDouble(ballot.GetValue("Voices"));
				if(double.IsNaN(average)) average = 0;
				ret = string.Format("{0:f2}", average);
            }
            else
                ret = ballot.GetValue(Property);

            return ret;
        }

		/// <summary>
		/// Emits the script tag that loads the reCAPTCHA API and the widget div carrying the site
		/// key.
		/// </summary>
		public object GetGoogleRecaptcha(InShopModuleParametersTable parameters)
		{
			// Key lookup order: the PublicKey tag parameter, a SiteKey tag parameter, the app
			// settings PublicKey then SiteKey, the shop's web config value RecaptchaPublicKey
			// (given the value found so far as its fallback argument), and finally the Newstaking
			// config section.
			string publicKey = Convert.ToString(parameters["PublicKey"]);
			if(string.IsNullOrEmpty(publicKey)) publicKey = Convert.ToString(parameters["SiteKey"]);
			if(string.IsNullOrEmpty(publicKey))
			{
				publicKey = WebConfigurationManager.AppSettings["GoogleRecaptcha.PublicKey"];
				if(string.IsNullOrEmpty(publicKey)) publicKey = WebConfigurationManager.AppSettings["GoogleRecaptcha.SiteKey"];
				publicKey = (this._Infrastructure.BaseShopManager as ShopManager.ShopManager).GetWebConfigValue("RecaptchaPublicKey", publicKey);
				if(string.IsNullOrEmpty(publicKey)) publicKey = (string)this._Infrastructure.BaseShopManager.GetConfigValue("Newstaking", "ReCaptchaPublicKey", typeof(string), "");
			}
			string ret = "<script type=\"text/javascript\"\n" +
				"     src=\"https://www.google.com/recaptcha/api.js\"></script>\n";
			ret += "<div class=\"g-recaptcha\" data-sitekey=\"" + publicKey + "\"></div>";

			return ret;
		}

		/// <summary>
		/// Returns https: for a secure request and http: otherwise, including when no page or
		/// request is available.
		/// </summary>
		private string getHttpProtocol()
		{
			string ret = "http:";

			if(this._Infrastructure.BaseShopManager != null && 
				this._Infrastructure.BaseShopManager.Page != null &&
				this._Infrastructure.BaseShopManager.Page.Request != null)
			{
				if(this._Infrastructure.BaseShopManager.Page.Request.IsSecureConnection) ret = "https:";
			}
			return ret;
		}

		/// <summary>
		/// Server-side verification of a reCAPTCHA answer. Throws EAttributesMissing when
		/// parameters or the private key are missing. A WebException while reading the reply
		/// becomes errCode and is returned; exceptions while opening or writing the request stream
		/// are not caught here.
		/// </summary>
		public RecaptchaResult ValidateGoogleRecaptcha(RecaptchaParameters parameters)
		{
			RecaptchaResult ret = new RecaptchaResult();

			if(parameters == null) throw new EAttributesMissing("Recaptcha Parameters empty");
			if(string.IsNullOrEmpty(parameters.privateKey)) throw new EAttributesMissing("Recaptcha PrivateKey missing");

			// The verify URL can be overridden through the GoogleRecaptcha.VerifyUrl app setting.
			string url = WebConfigurationManager.AppSettings["GoogleRecaptcha.VerifyUrl"] ?? "https://www.google.com/recaptcha/api/siteverify";
			// All three values are URL-encoded into a form body, which is ASCII-safe after
			// encoding.
			String parms = string.Format("secret={0}&remoteip={1}&response={2}", HttpUtility.UrlEncode(parameters.privateKey), HttpUtility.UrlEncode(parameters.clientIP), HttpUtility.UrlEncode(parameters.response));
			byte[] encodedPost = System.Text.Encoding.ASCII.GetBytes(parms);

			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);

			// HTTP/1.0 and a 30-second timeout; a slow verification service therefore holds the
			// submitting request for up to that long.
			webRequest.ProtocolVersion = HttpVersion.Version10;
			webRequest.Timeout = 30000;
			webRequest.Method = "POST";
			webRequest.UserAgent = "reCAPTCHA/ASP.NET";
			webRequest.ContentType = "application/x-www-form-urlencoded";


			using(Stream requestStream = webRequest.GetRequestStream())
			{
				requestStream.Write(encodedPost, 0, encodedPost.Length);
			}

			string[] response;
			try
			{
				using(WebResponse responseFromServer = webRequest.GetResponse())
				{
					using(TextReader readerResponse = new StreamReader(responseFromServer.GetResponseStream(), Encoding.UTF8))
					{
						// The reply is split on real newlines and on the literal two characters
						// backslash-n, with empties dropped, then rejoined with CRLF before JSON
						// parsing.
						response = readerResponse.ReadToEnd().Split(new string[] { "\n", "\\n" }, StringSplitOptions.RemoveEmptyEntries);
					}
				}
			}
			catch(WebException ex)
			{
				ret.errCode = ex.Message;
				return ret;
			}

			if(response == null || response.Length == 0)
			{
				ret.errCode = "invalid_response";
				return ret;
			}

			string s = string.Join("\r\n", response);
			JSONObject jObj = JSONParser.Parse2(s);
			// A missing or unparsable success value counts as false.
			bool verified = StaticFunctions.ConvertToBool(jObj["success"], false);
			if(verified) 
			{
				ret.result = true;
			}
			else
			{
				// The codes are joined with commas. Example: missing-input-response and
				// invalid-input-secret give missing-input-response,invalid-input-secret.
				if(jObj["error-codes"] != null)
				{
					object[] codes = jObj["error-codes"] as object[];
					string[] arr = new string[codes.Length];
					for(int i = 0; i < codes.Length; i++) arr[i] = Convert.ToString(codes[i]);
					ret.errCode = string.Join(",", arr);
				}
				else
					ret.errCode = "no error code";
			}
			return ret;
		}

		/// <summary>
		/// Collects what ValidateGoogleRecaptcha needs from the current request and config; it
		/// needs HttpContext.Current.
		/// </summary>
		public RecaptchaParameters getRecaptchaParameters(InShopModuleParametersTable parameters)
		{
			RecaptchaParameters ret = new RecaptchaParameters();
			ret.clientIP = HttpContext.Current.Request.UserHostAddress;
			ret.challenge = (string) parameters.GetValue("recaptcha_challenge_field", typeof(string), string.Empty);
			// The answer comes from the g-recaptcha-response form field. An empty value makes both
			// callers fail the check without contacting the verify service.
			ret.response = (string) parameters.GetValue("g-recaptcha-response", typeof(string), string.Empty);
			// Secret lookup order: the app settings PrivateKey then SecretKey, the web config
			// value RecaptchaSecretKey (given the value found so far as its fallback argument),
			// and finally the NEWSTAKING config section.
			ret.privateKey = WebConfigurationManager.AppSettings["GoogleRecaptcha.PrivateKey"];
			if(string.IsNullOrEmpty(ret.privateKey)) ret.privateKey = WebConfigurationManager.AppSettings["GoogleRecaptcha.SecretKey"];
			ret.privateKey = (this._Infrastructure.BaseShopManager as ShopManager.ShopManager).GetWebConfigValue("RecaptchaSecretKey", ret.privateKey);
			if(string.IsNullOrEmpty(ret.privateKey)) ret.privateKey = (string) this._Infrastructure.BaseShopManager.GetConfigValue("NEWSTAKING", "RecaptchaSecretKey", typeof(string), string.Empty);
			return ret;
		}

		public bool RegisterTagProcessor() { return true; }

		/// <summary>
		/// Metadata listing the actions and their declared parameters (name, description, default,
		/// required flag). Dispatch happens in ProcessAction by lowercase name, so a new action
		/// needs a case there as well.
		/// </summary>
		public List<InShopModuleActionInfo> GetSupportedActions()
		{
			List<InShopModuleActionInfo> ret = new List<InShopModuleActionInfo>();
			InShopModuleActionInfo action = new InShopModuleActionInfo("AddItemToDiscussion", "Přidá příspěvek do diskuse");
			action.ActionParameters.Add(new InShopModuleActionInfoParam("ParentID", "", null, false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Author", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Email", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("IPAddress", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Subject", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Content", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("NodeLevel", "", 0, false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("CntChildren", "", 0, false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Hidden", "", true, false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Forbidden", "", false, false));
			ret.Add(action);

			action = new InShopModuleActionInfo("ShowDiscForm", "Zobrazí formular k pridani diskusi");
			ret.Add(action);

			action = new InShopModuleActionInfo("AddProductRating", "Přidá slovní hodnocení produktu");
			action.ActionParameters.Add(new InShopModuleActionInfoParam("ProductID", "ID produktu", 0, true));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("ParentID", "", null, false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Author", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Email", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Subject", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Content", "", "", false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("NodeLevel", "", 0, false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("CntChildren", "", 0, false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Hidden", "", true, false));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("Forbidden", "", false, false));
			ret.Add(action);

			action = new InShopModuleActionInfo("VoteDiscItem", "Přidá hodnocení diskusního příspěvku");
			action.ActionParameters.Add(new InShopModuleActionInfoParam("ID", "ID diskusního příspvěku", 0, true));
			action.ActionParameters.Add(new InShopModuleActionInfoParam("BltVoice", "Zadané hodnocení (+1, -1)", 0, true));
			ret.Add(action);

			action = new InShopModuleActionInfo("ShowProductRatingForm", "Zobrazí formular k pridani slovniho hodnoceni produktu");
			ret.Add(action);

			action = new InShopModuleActionInfo("ShowProductRating", "Zobrazí detail slovniho hodnoceni produktu");
			ret.Add(action);

			action = new InShopModuleActionInfo("GetDiscussions", "Zobrazí obsah diskuse");
			ret.Add(action);

			action = new InShopModuleActionInfo("GetRatings", "Zobrazí všechna hodnocení");
			ret.Add(action);

			action = new InShopModuleActionInfo("AddBallot", "Hlasování o výrobku");
			ret.Add(action);

			action = new InShopModuleActionInfo("EnableItemInDiscussion", "Nastavení povolení zobrazení diskusního příspěvku");
			ret.Add(action);

			action = new InShopModuleActionInfo("RemoveDiscRoot", "Odstranění diskusních přispěvků pod stejným původcem (rootem)");
			ret.Add(action);

			action = new InShopModuleActionInfo("AdminDiscussions", "Rozhrani pro administraci diskuzi");
			ret.Add(action);

			action = new InShopModuleActionInfo("DiscUnsubscribe", "Odhlásí uživatele z příjmu diskuzních přízpěvků určitého tématu");
			ret.Add(action);

			action = new InShopModuleActionInfo("ShowAdminDiscItem", "Zobrazi detail prispevku administratorovi");
			ret.Add(action);

			action = new InShopModuleActionInfo("AdminReplyForm", "Zobrazi detail prispevku administratorovi");
			ret.Add(action);

			action = new InShopModuleActionInfo("AdminReplyRatingForm", "Zobrazi formular odpovedi na hodnoceni pro administratora");
			ret.Add(action);

			action = new InShopModuleActionInfo("AdminReplyProductRating", "Odpoveď admina na hodnocení produktu");
			ret.Add(action);

			action = new InShopModuleActionInfo("AdminReplyDiscItem", "Odpoveď na otázku");
			ret.Add(action);

			action = new InShopModuleActionInfo("enablediscitem", "Povolit odpoved");
			ret.Add(action);

			action = new InShopModuleActionInfo("disablediscitem", "Zakázat odpoved");
			ret.Add(action);

			action = new InShopModuleActionInfo("validategooglerecaptcha", "Ověřit platnost Google Recaptcha");
			ret.Add(action);

			action = new InShopModuleActionInfo("changestateitemsindiscussion", "Hromadná změna stavu diskusních příspěvků");
			ret.Add(action);

			return ret;
		}

		/// <summary>
		/// Page and mail template identifiers registered under the DISCUSSION group. The action
		/// results and SendMail calls below refer to them by these exact names.
		/// </summary>
		public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
		{
			List<InshopModulePageIdentifierInfo> ret = new List<InshopModulePageIdentifierInfo>();

			InshopModulePageIdentifierInfo identifiInfo = new InshopModulePageIdentifierInfo(
				"discussions",
				"Šablona pro zobrazení diskusí",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"discform",
				"Šablona pro přidáni nového diskusního příspěvku",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"productratings",
				"Šablona pro zobrazení všech hodnocení",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"productratingform",
				"Šablona pro přidáni nového slovního hodnocení výrobku",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"productratingdetail",
				"Šablona pro zobrazení 1 detailu hodnocení",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"discmail",
				"Mailová šablona pro diskusi",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"productratingmail",
				"Mailová šablona pro slovní hodnocení zboží",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"DiscussionEmailReport",
				"Mailová šablona pro diskusi administrátorovi",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"ProductRatingEmailReport",
				"Mailová šablona pro zaslání slovního hodnocení administrátorovi",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"DiscussionEmailReply",
				"Mailová šablona - info o reply",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			identifiInfo = new InshopModulePageIdentifierInfo(
				"ProductRatingEmailReply",
				"Mailová šablona - info o reply",
				false,
				"DISCUSSION");
			ret.Add(identifiInfo);

			return ret;
		}

		/// <summary>
		/// Must run before anything else. It takes the business core from the infrastructure and
		/// initializes a fresh DiscussionCore with it; it always reports success.
		/// </summary>
		public bool Initialize(InShopModuleInfrastructure infrastructure)
		{
			_Infrastructure = infrastructure;
			_BusinessCore = _Infrastructure.BusinessCore;
			this._DiscussionCore = new DiscussionCore();
			this._DiscussionCore.Initialize(_BusinessCore);
			return true;
		}

		/// <summary>
		/// Unsubscribes by the email code sent with reply mails. all sets the shop-wide flag of the
		/// stored procedure. Without an id nothing is written, yet the success message and the
		/// discunsubsribe template are still returned.
		/// </summary>
		private InShopModuleActionProcessorResult UnSubscribe(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();

			String id = (String) parameters.GetValue("id", typeof(string), string.Empty);
			if(!string.IsNullOrEmpty(id))
			{
				bool all = (bool) parameters.GetValue("all", typeof(bool), false);
				SqlParameter [] prm = new SqlParameter[2];

				prm[0] = new SqlParameter("@strGUID", id);
				prm[1] = new SqlParameter("@bitAllShop", all);
          
				this._Infrastructure.BaseShopManager.BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure,
					"[sp_DISC_UnsubscribeEmail]",
					prm);
          
			}
			string systemMessage = _Infrastructure.BaseShopManager.GetTextValue("Disc_SuccessUnsubscribe");
			actionResult.SystemMessage = systemMessage;
			actionResult.Result = true;
			actionResult.PageIdentifier = "staticpage";
			actionResult.TemplatesPath = new Hashtable();
			actionResult.TemplatesPath["mainbar"] = "discunsubsribe";

			return actionResult;
		}

		/// <summary>
		/// Dispatches by lowercase action name and returns null for unknown names. enablediscitem
		/// and disablediscitem set the enabled parameter before delegating, since
		/// ChangeStateItemInDiscussion reads it. showadmindiscitem routes to ShowAdmindiscItem, not
		/// to ShowAdminDiscItem.
		/// </summary>
		public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = null;
          
			switch(actionName.ToLower())
			{
				case "additemtodiscussion":
					actionResult = AddItemToDiscussion(parameters);
					break;
				case "addproductrating":
					actionResult = AddProductRating(parameters);
					break;
                case "votediscitem":
                    actionResult = VoteDiscItem(parameters);
                    break;
				case "adminreplydiscitem":
					actionResult = AdminReplyDiscItem(parameters);
					break;
				case "adminreplyproductrating":
					actionResult = AdminReplyProductRating(parameters);
					break;
				case "showadmindiscitem":
					actionResult = ShowAdmindiscItem(parameters);
					break;
				case "getdiscussions":
					actionResult = GetDiscussions(parameters);
					break;
				case "getratings":
					actionResult = GetRatings(parameters);
					break;
				case "showdiscform":
					actionResult = ShowDiscForm(parameters);
					break;
				case "showproductratingform":
					actionResult = ShowProductRatingForm(parameters);
					break;
				case "showproductrating":
					actionResult = ShowProductRating(parameters);
					break;
				case "addballot":
					actionResult = AddBallot(parameters);
					break;
				case "enablediscitem":
					parameters["enabled"] = true;
					actionResult = ChangeStateItemInDiscussion(parameters);
					break;
				case "disablediscitem":
					parameters["enabled"] = false;
					actionResult = ChangeStateItemInDiscussion(parameters);
					break;
				case "removediscroot":
					actionResult = RemoveDiscussionRoot(parameters);
					break;
				case "admindiscussions":
					actionResult = AdminDiscussions(parameters);
					break;
				case "adminreplyform":
					actionResult = ShowReplyAdminForm(parameters);
					break;
				case "adminreplyratingform":
					actionResult = ShowReplyAdminRatingForm(parameters);
					break;
				case "discunsubscribe":
					actionResult = UnSubscribe(parameters);
					break;
				case "validategooglerecaptcha":
					actionResult = this.ProcessValidateGoogleRecaptcha(parameters);
					break;
				case "changestateitemsindiscussion":
					actionResult = ChangeStateItemsInDiscussion(parameters);
					break;
			}

			return actionResult;
		}

		/// <summary>
		/// Keeps the admin settings in the session under AdminDiscs, creating them on first use,
		/// and mirrors them into the page cache for the tags. An item id clears the product id;
		/// otherwise the product id is stored.
		/// </summary>
		public InShopModuleActionProcessorResult ShowAdminDiscItem(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();
			int tempIDDiscItem = (int) parameters.GetValue("iddiscitem", typeof(int), 0);
			int tempIDProduct = (int) parameters.GetValue("idproduct", typeof(int), 0);
			DiscussionAdminSetting adminSetting = null;

			if(_Infrastructure.FrontEndSession["AdminDiscs"] != null) adminSetting = (DiscussionAdminSetting) _Infrastructure.FrontEndSession["AdminDiscs"];
			else
			{
				adminSetting = new DiscussionAdminSetting();
				_Infrastructure.FrontEndSession["AdminDiscs"] = adminSetting;
			}
			_Infrastructure.BaseShopManager.UpdatePageCache(CACHE_ADMINDISCITEMSETTING, adminSetting);

			if(tempIDDiscItem > 0)
			{
				adminSetting.IDDiscItem = tempIDDiscItem;
				adminSetting.IDProduct = 0;
			}
			else 
			{
				adminSetting.IDDiscItem = 0;
				adminSetting.IDProduct = tempIDProduct;
			}

			// Only the item path caches data here: the item goes into CACHE_DISCITEM and its
			// product into CACHE_DISCPRODUCT. With only a product id, the id is just recorded in
			// the settings.
			if(adminSetting.IDDiscItem > 0)
			{
				Discussions discItem = this._DiscussionCore.GetDiscussions(adminSetting.IDDiscItem);
				if(discItem != null)
				{
					_Infrastructure.BaseShopManager.UpdatePageCache(CACHE_DISCITEM, discItem);
					_Infrastructure.BaseShopManager.UpdatePageCache(CACHE_DISCPRODUCT, discItem.Product);
				}
				else if(adminSetting.IDProduct > 0)
				{
					_Infrastructure.BaseShopManager.UpdatePageCache(CACHE_DISCITEM, null);
					_Infrastructure.BaseShopManager.UpdatePageCache(CACHE_DISCPRODUCT, _BusinessCore.GetSelectedProduct(adminSetting.IDProduct));
				}
			}

			return actionResult;
		}

		public bool RegisterActionProcessor() { return true; }

		/// <summary>
		/// Reads one property of the current row of a named collection, or returns null when the
		/// collection is not found. The row is cast directly to Discussions.
		/// </summary>
		public object GetDiscussionsProperty(string parentIdentity, InShopModuleParametersTable parameters)
		{
			object ret = null;
			IInShopCollection collection = this._Infrastructure.BaseShopManager.GetCollectionByKey(parentIdentity);
			if(collection != null)
				ret = ((Discussions)collection.CurrentItem()).GetValue(Convert.ToString(parameters["Property"]));
			return ret;
		}

		/// <summary>
		/// Replaces the stored column filters with values from the request. Only constraints listed
		/// as available in the AdminDiscsSimple query config are considered, keys are stored
		/// lowercase, and without that config the filters end up empty.
		/// </summary>
		private void SetFilters(InShopModuleParametersTable parameters, DiscussionAdminSetting settings)
		{
			Hashtable htConfigs = this._Infrastructure.BusinessCore.Config.SqlQueryConfigs;
			DynSqlConfig conf = (DynSqlConfig) htConfigs["AdminDiscsSimple"];
			settings.Filter.Clear();
			if(conf != null)
			{
				foreach(AvailableWhereConstraint avail in conf.AvalaibleWhereConstraints)
				{
					ConstraintDef cdef = this._Infrastructure.BusinessCore.Config.GetConstraint(avail.Constraint);
					if(parameters.IsDefined(avail.Constraint, string.Empty))
					{
						settings.Filter[avail.Constraint.ToLower()] = parameters.GetValue(avail.Constraint, typeof(string), string.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Turns stored filters into where clauses chosen by the constraint type. int and int32
		/// compare for equality; bit is true only for the checkbox value on; anything else becomes
		/// a LIKE with wildcards, so subject phone matches %phone%.
		/// </summary>
		private void ApplyFilters(AdminDiscussionsCollection discussions, DiscussionAdminSetting settings)
		{
			if(settings.Filter != null)
			{
				ConstraintDef cdef = null;
				foreach(string name in settings.Filter.Keys)
				{
					cdef = this._BusinessCore.Config.GetConstraint(name);
					WhereFilterValue wfinactive = ((FilterBindOperator)discussions.DynamicSql.FilterRoot).AddFilterValue(cdef);
					switch(cdef.ConstraintType.ToLower())
					{
						case "int":
						case "int32":
							wfinactive.CompareOperator = EnumCompareOperator.cqoEqual;
							wfinactive.Value = settings.Filter[name];
							break;
						case "bit":
							wfinactive.CompareOperator = EnumCompareOperator.cqoEqual;
							if(settings.Filter[name].ToString() == "on") wfinactive.Value = true; else wfinactive.Value = false;
							break;
						default:
							wfinactive.CompareOperator = EnumCompareOperator.cqoLike;
							wfinactive.Value = string.Format("%{0}%", settings.Filter[name]);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Only role 3 may open the admin list; other users get the login control inside the admin
		/// frame, still with Result true.
		/// </summary>
		private InShopModuleActionProcessorResult AdminDiscussions(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult;
			if(_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole != 3)
			{
				actionResult = new InShopModuleActionProcessorResult();
				actionResult.Result = true;
				actionResult.PageIdentifier = "statistics";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath.Add("layout", "~/admin/pages/mainframe.ascx");
				actionResult.TemplatesPath.Add("mainbar", "~/admin/pages/login.ascx");
			}
			else
			{
				DiscussionAdminSetting settings = null;
				if(_Infrastructure.FrontEndSession["AdminDiscs"] != null) settings = (DiscussionAdminSetting) _Infrastructure.FrontEndSession["AdminDiscs"];
				else
				{
					settings = new DiscussionAdminSetting();
					_Infrastructure.FrontEndSession["AdminDiscs"] = settings;
				}
				_Infrastructure.BaseShopManager.UpdatePageCache(CACHE_ADMINDISCITEMSETTING, settings);
				// Sorting by the current column again flips the direction, and a new column starts
				// ascending. Example: settings LastChanged descending plus orderby=lastchanged
				// gives ascending.
				if(parameters.ContainsKey("orderby"))
				{
					if(parameters["orderby"].ToString().ToLower() == settings.OrderBy.ToLower()) settings.OrderByDesc = !settings.OrderByDesc;
					else
					{
						settings.OrderBy = parameters["orderby"].ToString().ToLower();
						settings.OrderByDesc = false;
					}
				}
				string tmp = (string) parameters.GetValue("mode", typeof(string), string.Empty);
				// Enum.IsDefined with a string is case-sensitive, hence the upper-casing. A value
				// that names no member is ignored and keeps the stored mode.
				if(Enum.IsDefined(typeof(EnumAdminView), tmp.ToUpper()))
				{
					settings.AdminView = (EnumAdminView) Enum.Parse(typeof(EnumAdminView), tmp.ToUpper());
				}
				tmp = (string) parameters.GetValue("enabledmode", typeof(string), string.Empty);
				if(Enum.IsDefined(typeof(EnumAdminEnabledMode), tmp.ToUpper()))
				{
					settings.AdminEnabledMode = (EnumAdminEnabledMode) Enum.Parse(typeof(EnumAdminEnabledMode), tmp.ToUpper());
				}
				// Page size is reset to 50 on every request that omits pagesize.
				settings.PageSize = (int) parameters.GetValue("pagesize", typeof(int), 50);
				int filter = (int) parameters.GetValue("filter", typeof(int), 0);
				// filter=1 rebuilds the filters first, and resetfilter=1 then clears them, so
				// sending both leaves no filters.
				if(filter == 1) SetFilters(parameters, settings);
				int resetfilter = (int) parameters.GetValue("resetfilter", typeof(int), 0);
				if(resetfilter == 1) settings.Filter.Clear();
				actionResult = new InShopModuleActionProcessorResult();
				actionResult.Result = true;
				actionResult.PageIdentifier = "statistics";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath.Add("layout", "~/admin/pages/mainframe.ascx");
				actionResult.TemplatesPath.Add("mainbar", "~/admin/pages/AdminDiscussions.ascx");
			}
			return actionResult;
		}

		/// <summary>
		/// Admin item detail: supplies the admin detail control as the default path, and
		/// GetDiscussions then renders it in the mainbar of a static page.
		/// </summary>
		public InShopModuleActionProcessorResult ShowAdmindiscItem(InShopModuleParametersTable parameters)
		{
			if(!parameters.ContainsKey("path"))
			{
				parameters["path"] = "~/admin/pages/AdminDiscItem.ascx";
			}
			return GetDiscussions(parameters);
		}

		/// <summary>
		/// Opens the discussion page for a product or a thread. When the forum requires login, the
		/// result asks for login with a next action named after the discussions page; other access
		/// failures return Result false.
		/// </summary>
		public InShopModuleActionProcessorResult GetDiscussions(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
			Forum forum = this._DiscussionCore.GetForum("PRODUCTDISCUSSION");
			bool customregistrationneeded;

			if(!CheckForum(forum, false, false, "disc_settings", out customregistrationneeded))
			{
				if(customregistrationneeded)
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					result.Result = false;
					result.PageIdentifier = "login_request";
					InShopModuleParametersTable parms = new InShopModuleParametersTable();
					result.NextAction = new InShopNextAction(PAGE_IDENTIFICATOR_DISCSHOW, parms);
					return result;
				}
				else
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					result.Result = false;
					return result;
				}
			}

			// ParentID selects a thread and ProductID a product; AssignActionParams resolves them
			// and fills the page cache.
			int tempIDDiscItem = (int) parameters.GetValue("ParentID", typeof(int), 0);
			int tempIDProduct = (int) parameters.GetValue("ProductID", typeof(int), 0);

			bool? forbidden = null;
			if(parameters.ContainsValue("forbidden"))
			{
				forbidden = (bool) parameters.GetValue("forbidden", typeof(bool), true);
			}

			this.AssignActionParams(forum, tempIDDiscItem, tempIDProduct);

			// A path renders that control inside a static page; otherwise the discussions template
			// is used.
			var path = (string) parameters.GetValue("path", typeof(string), string.Empty);;
			if(!string.IsNullOrEmpty(path))
			{
				result.TemplatesPath = new Hashtable();
				result.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = path;
				result.PageIdentifier = "staticpage";
			}
			else
			{
				result.PageIdentifier = PAGE_IDENTIFICATOR_DISCSHOW;
			}
			result.Result = true;
			return result;
		}

		/// <summary>
		/// Same flow for the rating forum, checked against productrating_settings and ending on the
		/// productratings template.
		/// </summary>
		public InShopModuleActionProcessorResult GetRatings(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
			Forum forum = this._DiscussionCore.GetForum("PRODUCTRATING");
			bool customregistrationneeded;

			if(!CheckForum(forum, false, false, "productrating_settings", out customregistrationneeded))
			{
				if(customregistrationneeded)
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					result.Result = false;
					result.PageIdentifier = "login_request";
					InShopModuleParametersTable parms = new InShopModuleParametersTable();
					result.NextAction = new InShopNextAction(PAGE_IDENTIFICATOR_DISCSHOW, parms);
					return result;
				}
				else
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					result.Result = false;
					return result;
				}
			}

			int tempIDDiscItem = (int) parameters.GetValue("ParentID", typeof(int), 0);
			int tempIDProduct = (int) parameters.GetValue("ProductID", typeof(int), 0);

			bool? forbidden = null;
			if(parameters.ContainsValue("forbidden"))
			{
				forbidden = (bool) parameters.GetValue("forbidden", typeof(bool), true);
			}
			this.AssignActionParams(forum, tempIDDiscItem, tempIDProduct);

			var path = (string) parameters.GetValue("path", typeof(string), string.Empty);;
			if(!string.IsNullOrEmpty(path))
			{
				result.TemplatesPath = new Hashtable();
				result.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = path;
				result.PageIdentifier = "staticpage";
			}
			else
			{
				result.PageIdentifier = "productratings";
			}
			result.Result = true;
			return result;
		}

		/// <summary>
		/// Rating detail; unlike the list, the item id comes from the ID parameter, and the page
		/// ends on productratingdetail.
		/// </summary>
		public InShopModuleActionProcessorResult ShowProductRating(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult();
			Forum forum = this._DiscussionCore.GetForum("PRODUCTRATING");
			bool customregistrationneeded;

			if(!CheckForum(forum, false, false, "productrating_settings", out customregistrationneeded))
			{
				if(customregistrationneeded)
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					result.Result = false;
					result.PageIdentifier = "login_request";
					InShopModuleParametersTable parms = new InShopModuleParametersTable();
					result.NextAction = new InShopNextAction(PAGE_IDENTIFICATOR_DISCSHOW, parms);
					return result;
				}
				else
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					result.Result = false;
					return result;
				}
			}

			int tempIDDiscItem = (int) parameters.GetValue("ID", typeof(int), 0);
			int tempIDProduct = (int) parameters.GetValue("ProductID", typeof(int), 0);

			bool? forbidden = null;
			if(parameters.ContainsValue("forbidden"))
			{
				forbidden = (bool) parameters.GetValue("forbidden", typeof(bool), true);
			}
			this.AssignActionParams(forum, tempIDDiscItem, tempIDProduct);

			var path = (string) parameters.GetValue("path", typeof(string), string.Empty);;
			if(!string.IsNullOrEmpty(path))
			{
				result.TemplatesPath = new Hashtable();
				result.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = path;
				result.PageIdentifier = "staticpage";
			}
			else
			{
				result.PageIdentifier = "productratingdetail";
			}
			result.Result = true;
			return result;
		}

		/// <summary>
		/// Sets the shop manager's current product and caches product and item for the tags. An
		/// item from another forum is dropped, and its product is then taken from tempIDProduct
		/// instead. The cached item may be null, which makes DiscussionCollection fall back to the
		/// product.
		/// </summary>
		private void AssignActionParams(Forum forum, int tempIDDiscItem, int tempIDProduct)
		{
			Discussions discItem = null;
			SelectedProduct product = null;
			if(tempIDDiscItem > 0)
			{
				discItem = this._DiscussionCore.GetDiscussions(tempIDDiscItem);
				if(discItem != null)
				{
					if(discItem.IDForum != forum.IDForum) discItem = null;
					else
					{
						product = this._BusinessCore.GetSelectedProduct(discItem.Product);
						this._Infrastructure.BaseShopManager.ActualSelectedProduct = product;
						this._Infrastructure.BaseShopManager.ActualProductID = product.PrimaryKey;
						this._Infrastructure.BaseShopManager.ActualDetailedProduct = product;
					}
				}
			}
			if(discItem == null)
			{
				product = this._BusinessCore.GetSelectedProduct(tempIDProduct);
				this._Infrastructure.BaseShopManager.ActualSelectedProduct = product;
				this._Infrastructure.BaseShopManager.ActualProductID = product.PrimaryKey;
				this._Infrastructure.BaseShopManager.ActualDetailedProduct = product;
			}
			this._Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCPRODUCT, product);
			this._Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCITEM, discItem);
		}

		/// <summary>
		/// Admin reply form for discussions: supplies the admin control path and reuses
		/// ShowDiscForm's checks and caching.
		/// </summary>
		public InShopModuleActionProcessorResult ShowReplyAdminForm(InShopModuleParametersTable parameters)
		{
			if(!parameters.ContainsKey("path"))
			{
				parameters["path"] = "~/admin/pages/AdminReply.ascx";
			}
			return ShowDiscForm(parameters);
		}

		/// <summary>
		/// Admin reply form for ratings; it also goes through ShowDiscForm, so access is checked
		/// against the discussion forum and disc_settings.
		/// </summary>
		public InShopModuleActionProcessorResult ShowReplyAdminRatingForm(InShopModuleParametersTable parameters)
		{
			if(!parameters.ContainsKey("path"))
			{
				parameters["path"] = "~/admin/pages/AdminRatingReply.ascx";
			}
			return ShowDiscForm(parameters);
		}

		/// <summary>
		/// Form for a new item. A ParentID above 0 makes it a reply, which CheckForum judges by
		/// role and the forum's answer flags. On a login requirement, NextAction reopens this form
		/// with the same ids after login.
		/// </summary>
		public InShopModuleActionProcessorResult ShowDiscForm(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();

			int TempIDProduct = (int) parameters.GetValue("ProductID", typeof(int), 0);
			int TempIDDiscItem = (int) parameters.GetValue("ParentID", typeof(int), 0);

			Forum forum = this._DiscussionCore.GetForum("PRODUCTDISCUSSION");
			bool customregistrationneeded;

			if(!CheckForum(forum, TempIDDiscItem > 0, true, "disc_settings", out customregistrationneeded))
			{
				if(customregistrationneeded)
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					actionResult.Result = false;
					actionResult.PageIdentifier = "login_request";
					InShopModuleParametersTable newparms = new InShopModuleParametersTable();
					newparms.Add("ParentID", TempIDDiscItem);
					newparms.Add("ProductID", TempIDProduct);
					actionResult.NextAction = new InShopNextAction("ShowDiscForm", newparms);
					return actionResult;
				}
				else
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					actionResult.Result = false;
					actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCSHOW;
					return actionResult;
				}
			}
			this.AssignActionParams(forum, TempIDDiscItem, TempIDProduct);
			var path = (string) parameters.GetValue("path", typeof(string), string.Empty);
			if(!string.IsNullOrEmpty(path))
			{
				actionResult.PageIdentifier = "staticpage";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = path;
			}
			else
			{
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
			}
			actionResult.Result = true;
			return actionResult;
		}

		/// <summary>
		/// Rating form, checked against the rating forum with productrating_settings and ending on
		/// productratingform.
		/// </summary>
		public InShopModuleActionProcessorResult ShowProductRatingForm(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();
			int TempIDProduct = (int) parameters.GetValue("ProductID", typeof(int), 0);
			int TempIDDiscItem = (int) parameters.GetValue("ParentID", typeof(int), 0);
			Forum forum = this._DiscussionCore.GetForum("PRODUCTRATING");
			bool customregistrationneeded;

			if(!CheckForum(forum, TempIDDiscItem > 0, true, "productrating_settings", out customregistrationneeded))
			{
				if(customregistrationneeded)
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					actionResult.Result = false;
					actionResult.PageIdentifier = "login_request";
					InShopModuleParametersTable newparms = new InShopModuleParametersTable();
					newparms.Add("ParentID", TempIDDiscItem);
					newparms.Add("ProductID", TempIDProduct);
					actionResult.NextAction = new InShopNextAction("ShowProductRatingForm", newparms);
					return actionResult;
				}
				else
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					actionResult.Result = false;
					actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCSHOW;
					return actionResult;
				}
			}
			this.AssignActionParams(forum, TempIDDiscItem, TempIDProduct);
			var path = (string) parameters.GetValue("path", typeof(string), string.Empty);
			if(!string.IsNullOrEmpty(path))
			{
				actionResult.PageIdentifier = "staticpage";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = path;
			}
			else
			{
				actionResult.PageIdentifier = "productratingform";
			}
			actionResult.Result = true;
			return actionResult;
		}

		private string[] GetObligedFields(string config)
		{
			return this.GetObligedFields(config, null);
		}

		/// <summary>
		/// Example: Name and Body true in the config, field1Enabled true, and alwaysObliged
		/// containing Mark give Name, Body, field1, Mark. field1 and field2 become required through
		/// their Enabled flags.
		/// </summary>
		private string[] GetObligedFields(string config, string[] alwaysObliged)
		{
			List<String> obligedFields = new List<string>();
			foreach(string field in fieldsNames)
				if((bool)this._Infrastructure.BaseShopManager.GetConfigValue(config, field, typeof(bool), false)) obligedFields.Add(field);
			string enumList = string.Empty;
			if((bool)this._Infrastructure.BaseShopManager.GetConfigValue(config, "field1Enabled", typeof(bool), false))
			{
				obligedFields.Add("field1");
			}
			if((bool)this._Infrastructure.BaseShopManager.GetConfigValue(config, "field2Enabled", typeof(bool), false))
			{
				obligedFields.Add("field2");
			}
			if(alwaysObliged != null)
			{
				obligedFields.AddRange(alwaysObliged);
			}
			return obligedFields.ToArray();
		}

		/// <summary>
		/// Validates the address format only when the Email field is configured, the value is
		/// non-empty and ValidEmail is set. An empty address passes here; whether it is required is
		/// left to CheckObligedEntries.
		/// </summary>
		private bool CheckEmail(string config, string email)
		{
			bool ret = true;
			if((bool)this._Infrastructure.BaseShopManager.GetConfigValue(config, "Email", typeof(bool), false)) 
			{
				if(!string.IsNullOrEmpty(email) && (bool)this._Infrastructure.BaseShopManager.GetConfigValue(config, "ValidEmail", typeof(bool), false))
				{
					ret = StaticFunctions.isEmail(email);
				}
			}
			return ret;
		}

		/// <summary>
		/// Same rule for the web address, using the WWW and ValidWWW keys and
		/// StaticFunctions.IsUrl.
		/// </summary>
		private bool CheckWWW(string config, string www)
		{
			bool ret = true;
			if((bool)this._Infrastructure.BaseShopManager.GetConfigValue(config, "WWW", typeof(bool), false)) 
			{
				if(!string.IsNullOrEmpty(www) && (bool)this._Infrastructure.BaseShopManager.GetConfigValue(config, "ValidWWW", typeof(bool), false))
				{
					ret = StaticFunctions.IsUrl(www);
				}
			}
			return ret;
		}       

		/// <summary>
		/// Roles 2 and 3 count as admin and skip the profile check; other users need the forum to
		/// be defined for the active profile. The out flag is true only when login is required, so
		/// callers can tell a login prompt from a plain refusal.
		/// </summary>
		private bool CheckForum(Forum forum, bool reply, bool write, string config, out bool customeregistrationneeded)
		{
			bool ret = false;
			bool needregistration = false;
			bool admin = this._Infrastructure.BusinessCore.UserSession.UserAccount.IDRole == 3 ||
				this._Infrastructure.BusinessCore.UserSession.UserAccount.IDRole == 2;
			customeregistrationneeded = false;
			if(admin ||
				forum.ForumInProfileCollection.ForumIsDefinedForProfile(this._Infrastructure.BusinessCore.ActiveProfile.PrimaryKey))
			{
				// writeall needs nothing; writelogin requires login for anonymous writes;
				// showlogin requires login for anonymous users even to read. Unknown values behave
				// like writeall.
				switch((String)this._Infrastructure.BaseShopManager.GetConfigValue(config, "AccessType", typeof(string), "writeall"))
				{
					case "writeall":
						break;
					case "writelogin":
						needregistration = write && this._Infrastructure.BaseShopManager.IsAnonymousUser;
						break;
					case "showlogin":
						needregistration = this._Infrastructure.BaseShopManager.IsAnonymousUser;
						break;
				}

				if(needregistration == false)
				{
					// Replies: role 1 may answer when answers are allowed and not reserved for
					// admins, and admins may answer when either flag is set. Example: role 1 with
					// AnswerAllowed and AnswerOnlyAdmin both true is refused. Other roles are
					// refused replies.
					if(reply)
					{
						if(this._Infrastructure.BusinessCore.UserSession.UserAccount.IDRole == 1) ret = forum.AnswerAllowed && !forum.AnswerOnlyAdmin;
						if(admin) ret = forum.AnswerOnlyAdmin || forum.AnswerAllowed;
					}
					else ret = true;
				}
				else
				{
					customeregistrationneeded = true;
				}
			}
			return ret;
		}

		/// <summary>
		/// Needs a current page to map the log path on first use. Every message is written at debug
		/// priority.
		/// </summary>
		private void WriteLog(String text)
		{
			if(_fileLog == null)
				_fileLog = new FileLog(this._Infrastructure.BaseShopManager.Page.MapPath("~/Discussion.log"), 5000, LoggingPriority.lpDebug, FileLog.DEF_MAX_LOG_SIZE);

			LoggingPriority log = LoggingPriority.lpDebug;
			_fileLog.Write(text, log);
		}

		/// <summary>
		/// Marks the call as admin so every failure path shows the admin reply control, and
		/// defaults the success path to the admin detail control.
		/// </summary>
		public InShopModuleActionProcessorResult AdminReplyDiscItem(InShopModuleParametersTable parameters)
		{
			if(!parameters.ContainsKey("path"))
			{
				parameters["path"] = "~/admin/pages/AdminDiscItem.ascx";
			}
			parameters["admin"] = true;
			return AddItemToDiscussion(parameters);
		}

		/// <summary>
		/// Rating counterpart of AdminReplyDiscItem with the admin rating control as default path.
		/// </summary>
		public InShopModuleActionProcessorResult AdminReplyProductRating(InShopModuleParametersTable parameters)
		{
			if(!parameters.ContainsKey("path"))
			{
				parameters["path"] = "~/admin/pages/AdminProductRating.ascx";
			}
			parameters["admin"] = true;
			return AddProductRating(parameters);
		}

		/// <summary>
		/// Stand-alone reCAPTCHA check: an empty answer fails without contacting the verify
		/// service, and a failure's code is returned in Error.
		/// </summary>
		public InShopModuleActionProcessorResult ProcessValidateGoogleRecaptcha(InShopModuleParametersTable parameters)
		{
			bool valid = false;
			RecaptchaParameters recaptcha = this.getRecaptchaParameters(parameters);
			String errCode = string.Empty;
			if(string.IsNullOrEmpty(recaptcha.response))
			{
				WriteLog("  GoogleRecaptcha nebyla zadana");
				valid = false;
			}
			else
			{
				RecaptchaResult recResult = this.ValidateGoogleRecaptcha(recaptcha);
				WriteLog("  GoogleRecaptcha response="+recaptcha.response);
				WriteLog("  GoogleRecaptcha result=" + recResult.result);
				if(!recResult.result) WriteLog("    GoogleRecaptcha error="+recResult.errCode);
				errCode = recResult.errCode;
				valid = recResult.result;
			}

			InShopModuleActionProcessorResult actResult = new InShopModuleActionProcessorResult();
			actResult.Result = valid;
			actResult.Error = errCode;
			return actResult;
		}

		/// <summary>
		/// Posts a discussion item. Order: captcha, spam check, required fields, email and web
		/// checks, forum access, save, cache, mails, result routing. Each validation failure
		/// returns to the form (the admin control when admin is set), except the spam check, which
		/// throws.
		/// </summary>
		public InShopModuleActionProcessorResult AddItemToDiscussion(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();

			bool admin = (bool) parameters.GetValue("admin", typeof(bool), false);

			// The site captcha runs when Disc_Settings enables it or when a captchacode is posted
			// anyway; its key prefix is disc.
			bool iscaptchareq = (bool) this._Infrastructure.BaseShopManager.GetConfigValue("Disc_Settings", "captchaenabled") || parameters.ContainsKey("captchacode");
			String requestedCode = (String) parameters.GetValue("captchacode", typeof(string), string.Empty);
			bool isCaptchaCorrect = false;
			String validCode = string.Empty;
			if (iscaptchareq)
			{
				parameters.Add("captchaprefix", "disc");
				InShopModuleActionProcessorResult val = _Infrastructure.BaseShopManager.ProcessAction("ValidateCaptcha", parameters);
				isCaptchaCorrect = val.Result;
				if(val.ResultData["validCode"] != null) validCode = val.ResultData["validCode"].ToString();
			}
			else
			{
				isCaptchaCorrect = true;
			}

			string Subject = SafeHtml.HTMLToPlainText((String)parameters.GetValue("Subject", typeof(string), ""));
			bool CaptchaEnabled = (bool)this._Infrastructure.BaseShopManager.GetConfigValue("Disc_Settings", "captchaenabled");
			// Google reCAPTCHA runs when the legacy field pair is posted, or when captcha is
			// enabled and the Discussion.GoogleRecaptcha app setting is 1. Its verdict replaces
			// the site captcha result.
			var captchaAlternativeConfigured = parameters.ContainsKey("recaptcha_response_field") && parameters.ContainsKey("recaptcha_challenge_field");
			if(CaptchaEnabled && !captchaAlternativeConfigured) captchaAlternativeConfigured = WebConfigurationManager.AppSettings["Discussion.GoogleRecaptcha"] == "1";

			WriteLog("Adding discussion item, subject=\""+Subject+"\"");
			WriteLog("  IsCaptchaRequest="+iscaptchareq);
			WriteLog("  Setting CaptchaEnabled="+CaptchaEnabled);
			WriteLog("  IsCaptchaCorrect="+isCaptchaCorrect);
			WriteLog("  captchacode="+requestedCode);
			WriteLog("  validCaptchaCode="+validCode);
			if(captchaAlternativeConfigured)
			{
				RecaptchaParameters recaptcha = this.getRecaptchaParameters(parameters);
				if(string.IsNullOrEmpty(recaptcha.response))
				{
					WriteLog("  GoogleRecaptcha nebyla zadana");
					isCaptchaCorrect = false;
				}
				else
				{
					RecaptchaResult recResult = this.ValidateGoogleRecaptcha(recaptcha);
					WriteLog("  GoogleRecaptcha response=" + recaptcha.response);
					WriteLog("  GoogleRecaptcha result=" + recResult.result);
					if(!recResult.result) WriteLog("    GoogleRecaptcha error=" + recResult.errCode);
					isCaptchaCorrect = recResult.result;
				}
			}

			if(!isCaptchaCorrect)
			{
				Error typedErr = new Error(new EInvalidCaptcha(), string.Empty, null);
				_Infrastructure.SetLastError(typedErr);
				actionResult.Result = false;
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
				actionResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("EInvalidCaptcha");
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
				}
				WriteLog("  returning InvalidCaptcha");
				return actionResult;
			}

			// FormName tells CheckFormIsSpam which form it judges. A spam verdict throws
			// ESpamForm, which leaves this method and ProcessAction uncaught.
			parameters.Add("FormName", "Discussion");
			var checkForm = _Infrastructure.BaseShopManager.ProcessAction("CheckFormIsSpam", parameters);
			if(!checkForm.Result) 
			{
				WriteLog("  Evaluated as SPAM, reason=" + checkForm.Error);
				throw new ESpamForm(checkForm.Error);
			}

			String obligedEntriesConfig = "ObligedEntriesForDiscussion";
			string[] obligedFields = this.GetObligedFields(obligedEntriesConfig);
			// Only EMissingEntry and ENotValidEntry stop the post; any other error type returned
			// here is ignored.
			Error lastErr = this._Infrastructure.BaseShopManager.CheckObligedEntries(obligedFields, parameters);
			if(lastErr != null)
			{
				if(lastErr.LastException is EMissingEntry)
				{
					_Infrastructure.SetLastError(lastErr);
					actionResult.Result = false;
					actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
					actionResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("EMissingEntry");
					if(admin)
					{
						actionResult.TemplatesPath = new Hashtable();
						actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
					}
					WriteLog("  returning MissingEntry");
					return actionResult;
				}
				if(lastErr.LastException is ENotValidEntry)
				{
					_Infrastructure.SetLastError(lastErr);
					actionResult.Result = false;
					actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
					actionResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("ENotValidEntry");
					if(admin)
					{
						actionResult.TemplatesPath = new Hashtable();
						actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
					}

					WriteLog("  returning ENotValidEntry");
					return actionResult;
				}
			}

			string email = (String)parameters.GetValue("Email", typeof(string), string.Empty);
			if(!CheckEmail(obligedEntriesConfig, email))
			{
				actionResult.SystemMessage = string.Format(_Infrastructure.BaseShopManager.GetTextValue("Disc_InvalidEmail"), email);
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
				}
				WriteLog("  returning "+actionResult.SystemMessage);
				return actionResult;
			}

			string WWW = (String)parameters.GetValue("WWW", typeof(string), "");
			if(!CheckWWW(obligedEntriesConfig, WWW))
			{
				actionResult.SystemMessage = string.Format(_Infrastructure.BaseShopManager.GetTextValue("Disc_InvalidWWW"), WWW);
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
				}
				WriteLog("  returning "+actionResult.SystemMessage);
				return actionResult;
			}

			// Form fields Name and Body become Author and Content. Every text is reduced to plain
			// text before storage, and integer attributes default to int.MinValue.
			string Author = SafeHtml.HTMLToPlainText((String)parameters.GetValue("Name", typeof(string), ""));
			string Content = SafeHtml.HTMLToPlainText((String)parameters.GetValue("Body", typeof(string), ""));
			int GetAnswers = (int)parameters.GetValue("GetAnswers", typeof(int), 1);
			bool BitAtr1 = (bool)parameters.GetValue("BitAtr1", typeof(bool), false);
			bool BitAtr2 = (bool)parameters.GetValue("BitAtr2", typeof(bool), false);
			bool BitAtr3 = (bool)parameters.GetValue("BitAtr3", typeof(bool), false);
			int IntAtr4 = (int)parameters.GetValue("IntAtr4", typeof(int), int.MinValue);
			int IntAtr5 = (int)parameters.GetValue("IntAtr5", typeof(int), int.MinValue);
			int IntAtr6 = (int)parameters.GetValue("IntAtr6", typeof(int), int.MinValue);
			string Atr7 = SafeHtml.HTMLToPlainText((String)parameters.GetValue("field1", typeof(string), string.Empty));
			string Atr8 = SafeHtml.HTMLToPlainText((String)parameters.GetValue("field2", typeof(string), string.Empty));
			string Atr9 = SafeHtml.HTMLToPlainText((String)parameters.GetValue("field3", typeof(string), string.Empty));
			int BltVoice = (int)parameters.GetValue("BltVoice", typeof(int), 0);

			int TempIDParentItem = (int) parameters.GetValue("ParentID", typeof(int), 0);
			int TempIDProduct = (int) parameters.GetValue("ProductID", typeof(int), 0);

			Forum forum = this._DiscussionCore.GetForum("PRODUCTDISCUSSION");
			bool customregistrationneeded;

			// Access is checked after validation. A ParentID above 0 makes this a reply, and a
			// login requirement sends the user back to ShowDiscForm with the same ids.
			if(!CheckForum(forum, TempIDParentItem > 0, true, "Disc_Settings", out customregistrationneeded))
			{
				if(customregistrationneeded)
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					actionResult.Result = false;
					actionResult.PageIdentifier = "login_request";
					InShopModuleParametersTable newparms = new InShopModuleParametersTable();
					newparms.Add("ParentID", TempIDParentItem);
					newparms.Add("ProductID", TempIDProduct);
					actionResult.NextAction = new InShopNextAction("ShowDiscForm", newparms);
					return actionResult;
				}
				else
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					actionResult.Result = false;
					actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
					if(admin)
					{
						actionResult.TemplatesPath = new Hashtable();
						actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
					}
					return actionResult;
				}
			}

			WriteLog("  writing discussion item, subject="+Subject);
			Discussions discItem = new Discussions(_BusinessCore);
			discItem.Forum = forum;

			// Without ProductID the product currently shown is used, and its key is copied back
			// into TempIDProduct.
			SelectedProduct product =  null;
			if(TempIDProduct > 0) product = this._BusinessCore.GetSelectedProduct(TempIDProduct);
			else
			{
				product = (this._Infrastructure.BaseShopManager.CurrentProductItem != null) ? this._Infrastructure.BaseShopManager.CurrentProductItem : this._Infrastructure.BaseShopManager.ActualSelectedProduct;
				TempIDProduct = product.Product.PrimaryKey;
			}

			// 0 and int.MinValue both mean a top-level item. A reply sits one level below its
			// parent: a parent at level 1 gives level 2.
			if(TempIDParentItem != 0 && TempIDParentItem != int.MinValue)
			{
				discItem.ParentItem = this._DiscussionCore.GetDiscussions(TempIDParentItem);
				Discussions tmp = this._DiscussionCore.GetDiscussions(TempIDParentItem);
				discItem.NodeLevel = tmp.NodeLevel + 1;
				discItem.CntChildren = (int) parameters.GetValue("CntChildren", typeof(int), 0);
			}
			else discItem.NodeLevel = 0;
			try
			{
				// New items are neither hidden nor forbidden, so they pass the onlyallowed filter
				// of the public list right away. Added uses local server time.
				discItem.Account = this._BusinessCore.UserSession.UserAccount;
				discItem.ISObject = product.Product.ISObject;
				discItem.IDISObjectType = product.Product.ISObject.IDISObjectType;
				discItem.Author = Author;
				discItem.Email = email;
				discItem.IPAddress = StaticFunctions.GetIPClient();
				discItem.Subject  = Subject;
				discItem.Content = Content;
				discItem.Hidden = false;
				discItem.Forbidden = false;
				discItem.Added = DateTime.Now;
				discItem.Atr1 = BitAtr1;
				discItem.Atr2 = BitAtr2;
				discItem.Atr3 = BitAtr3;
				discItem.Atr4 = IntAtr4;
				discItem.Atr5 = IntAtr5;
				discItem.Atr6 = IntAtr6;
				discItem.Atr7 = Atr7;
				discItem.Atr8 = Atr8;
				discItem.Atr9 = Atr9;
				discItem.BltVoice = BltVoice;
				discItem.BltSuma = 0;
				discItem.SendReply = (Int16) GetAnswers;
				discItem.Save();
			}
			catch(Exception e) 
			{
				string g = e.ToString();
				this._Infrastructure.SetLastError(e);
				actionResult.Result = false;
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
				}
				return actionResult;
			}
			// The new item and its product go into the page cache before any mail is sent;
			// GetDiscItemProperty and GetUrlForDiscProduct read these keys.
			this._Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCITEM, discItem);
			this._Infrastructure.BaseShopManager.ActualSelectedProduct = product;
			this._Infrastructure.BaseShopManager.ActualProductID = product.PrimaryKey;
			this._Infrastructure.BaseShopManager.ActualDetailedProduct = product;
			this._Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCPRODUCT, product);

			// kontrolni email
            var sendrep = false;
            sendrep = (bool)this._Infrastructure.BaseShopManager.GetConfigValue("DiscussionEmailReport", "SendReportsToAdmin", typeof(bool), false);
			if(sendrep)
			{
				// Existing MailIdentifier and Recipients entries are removed before Add, so the
				// report uses the admin template and SendMail's own recipients.
				if(parameters.Contains("MailIdentifier")) parameters.Remove("MailIdentifier");
				parameters.Add("MailIdentifier", "DiscussionEmailReport");
				if(parameters.Contains("Recipients")) parameters.Remove("Recipients");
				InShopModuleActionProcessorResult editActionResult = this._Infrastructure.BaseShopManager.ProcessAction("SendMail", parameters);
			}

            // odpovedni emaily
			if(discItem.IDParentItem > 0)
			{
				SqlParameter[] prm = new SqlParameter[1];
				prm[0] = new SqlParameter("@intIDDiscItem", discItem.IDDiscItem);
				SqlDataReader rd = null;
				try
				{
					StringCollection sentEmails = new StringCollection();
					rd = this._Infrastructure.BaseShopManager.BusinessCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure,"[sp_get_DiscussEmails]", prm);
					while(rd.Read())
					{
						string Recipient = null;
						string EmailCode = null;
						if(!rd.IsDBNull(0)) Recipient = rd.GetString(0);
						if(!rd.IsDBNull(1)) EmailCode = rd.GetString(1);
						if(Recipient != null && Recipient != string.Empty)
							if(sentEmails.IndexOf(Recipient.ToLower()) < 0)
							{
								sentEmails.Add(Recipient.ToLower());
								parameters["MailConfig"] = "DiscussionEmailReport";
								if(parameters.Contains("MailIdentifier")) parameters.Remove("MailIdentifier");
								parameters.Add("MailIdentifier", "DiscussionEmailReply");
								parameters["RecFromParams"] = true;
								if(parameters.Contains("Recipients")) parameters.Remove("Recipients");
								parameters.Add("Recipients", Recipient);
								parameters["EmailCode"] = EmailCode;
								this._Infrastructure.BaseShopManager.ProcessAction("SendMail", parameters);
							}
					}
				}
				finally
				{
					if(rd != null) rd.Close();
				}
			}

			// A path renders a static page. Otherwise the client is redirected to the redirect
			// parameter, or by default to the product's discussion list.
			string path = (string) parameters.GetValue("path", typeof(string), string.Empty);
			if(!string.IsNullOrEmpty(path))
			{
				actionResult.PageIdentifier = "staticpage";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = path;
			}
			else
			{
				string redirectTo = (string) parameters.GetValue("redirect", typeof(string), string.Empty);
				if(!string.IsNullOrEmpty(redirectTo))
				{
					actionResult.RedirectUrl = redirectTo;
					actionResult.Redirected = true;
				}
				else
				{
					actionResult.Redirected = true;
					actionResult.RedirectUrl = string.Format("/inshop/scripts/shop.aspx?action=getdiscussions&productid={0}", product.IDProduct);
				}
			}
			actionResult.Result = true;
			// nastaveni cache
			this._Infrastructure.BaseShopManager.ActualSelectedProduct = product;
			this._Infrastructure.BaseShopManager.ActualProductID = product.PrimaryKey;
			this._Infrastructure.BaseShopManager.ActualDetailedProduct = product;
			this._Infrastructure.BaseShopManager.PageCache[CACHE_DISCPRODUCT] = product;
			// The item key is cleared after caching so a page rendered afterwards lists by
			// product; DiscussionCollection would otherwise show only the new item's subtree.
			this._Infrastructure.BaseShopManager.PageCache[CACHE_DISCITEM] = null;
			if(this._Infrastructure.BaseShopManager.Page != null) this._Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
			return actionResult;
		}

		/// <summary>
		/// Posts a product rating. It follows AddItemToDiscussion, but Mark is always required,
		/// pros and cons are stored, and AddBallot records the mark in the product's ballot first.
		/// The captcha setting comes from ProductRating_Settings.
		/// </summary>
		public InShopModuleActionProcessorResult AddProductRating(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();

			bool admin = (bool) parameters.GetValue("admin", typeof(bool), false);

			bool regularCaptcha = (bool)this._Infrastructure.BaseShopManager.GetConfigValue("ProductRating_Settings", "captchaenabled", typeof(bool), false);
			bool iscaptchareq = regularCaptcha || parameters.ContainsKey("captchacode");
			String requestedCode = (String) parameters.GetValue("captchacode", typeof(string), string.Empty);
			bool isCaptchaCorrect = false;
			String validCode = string.Empty;
			if (iscaptchareq)
			{
				parameters.Add("captchaprefix", "disc");
				InShopModuleActionProcessorResult val = _Infrastructure.BaseShopManager.ProcessAction("ValidateCaptcha", parameters);
				isCaptchaCorrect = val.Result;
				if(val.ResultData["validCode"] != null) validCode = val.ResultData["validCode"].ToString();
			}
			else
			{
				isCaptchaCorrect = true;
			}

			string Subject = SafeHtml.HTMLToPlainText((String)parameters.GetValue("Subject", typeof(string), ""));

			bool tryingGoogleRecaptcha = parameters.ContainsKey("recaptcha_response_field") && parameters.ContainsKey("recaptcha_challenge_field");
			if(regularCaptcha && !tryingGoogleRecaptcha) tryingGoogleRecaptcha = WebConfigurationManager.AppSettings["Discussion.GoogleRecaptcha"] == "1";

			WriteLog("Adding product ratíng item, subject=\""+Subject+"\"");
			WriteLog("  IsCaptchaRequest="+iscaptchareq);
			WriteLog("  Setting CaptchaEnabled="+regularCaptcha);
			WriteLog("  IsCaptchaCorrect="+isCaptchaCorrect);
			WriteLog("  captchacode="+requestedCode);
			WriteLog("  validCaptchaCode="+validCode);
			if(tryingGoogleRecaptcha)
			{
				RecaptchaParameters recaptcha = this.getRecaptchaParameters(parameters);
				if(string.IsNullOrEmpty(recaptcha.response))
				{
					WriteLog("  GoogleRecaptcha nebyla zadana");
					isCaptchaCorrect = false;
				}
				else
				{
					RecaptchaResult recResult = this.ValidateGoogleRecaptcha(recaptcha);
					WriteLog("  GoogleRecaptcha response=" + recaptcha.response);
					WriteLog("  GoogleRecaptcha result=" + recResult.result);
					if(!recResult.result) WriteLog("    GoogleRecaptcha error=" + recResult.errCode);
					isCaptchaCorrect = recResult.result;
				}
			}

			if(!isCaptchaCorrect)
			{
				Error typedErr = new Error(new EInvalidCaptcha(), string.Empty, null);
				_Infrastructure.SetLastError(typedErr);
				actionResult.Result = false;
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
				actionResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("EInvalidCaptcha");
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
				}
				WriteLog("  returning InvalidCaptcha");
				return actionResult;
			}

			parameters.Add("FormName", "ProductRating");
			var checkForm = _Infrastructure.BaseShopManager.ProcessAction("CheckFormIsSpam", parameters);
			if(!checkForm.Result) 
			{
				WriteLog("  Evaluated as SPAM, reason=" + checkForm.Error);
				throw new ESpamForm(checkForm.Error);
			}

			String obligedEntriesConfig = "ObligedEntriesForProductRating";
			// Mark is appended to the configured required fields, so the list is never empty here.
			string[] obligedFields = this.GetObligedFields(obligedEntriesConfig, new string[] {"Mark"});
			if(obligedFields != null && obligedFields.Length > 0)
			{
				Error lastErr = this._Infrastructure.BaseShopManager.CheckObligedEntries(obligedFields, parameters);
				if(lastErr != null)
				{
					if(lastErr.LastException is EMissingEntry)
					{
						_Infrastructure.SetLastError(lastErr);
						actionResult.Result = false;
						actionResult.PageIdentifier = PAGE_IDENTIFICATOR_PRODUCTRATINGFORM;
						actionResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("EMissingEntry");
						if(admin)
						{
							actionResult.TemplatesPath = new Hashtable();
							actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
						}
						WriteLog("  returning MissingEntry");
						return actionResult;
					}
					if(lastErr.LastException is ENotValidEntry)
					{
						_Infrastructure.SetLastError(lastErr);
						actionResult.Result = false;
						actionResult.PageIdentifier = PAGE_IDENTIFICATOR_PRODUCTRATINGFORM;
						actionResult.SystemMessage = _Infrastructure.BaseShopManager.GetTextValue("ENotValidEntry");
						if(admin)
						{
							actionResult.TemplatesPath = new Hashtable();
							actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
						}
						WriteLog("  returning ENotValidEntry");
						return actionResult;
					}
				}
			}

			string email = (String)parameters.GetValue("Email", typeof(string), string.Empty);
			if(!CheckEmail(obligedEntriesConfig, email))
			{
				actionResult.SystemMessage = string.Format(_Infrastructure.BaseShopManager.GetTextValue("Disc_InvalidEmail"), email);
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
				}
				WriteLog("  returning "+actionResult.SystemMessage);
				return actionResult;
			}

			string WWW = (String)parameters.GetValue("WWW", typeof(string), "");
			if(!CheckWWW(obligedEntriesConfig, WWW))
			{
				actionResult.SystemMessage = string.Format(_Infrastructure.BaseShopManager.GetTextValue("Disc_InvalidWWW"), WWW);
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
				}
				WriteLog("  returning "+actionResult.SystemMessage);
				return actionResult;
			}
			string Author = SafeHtml.HTMLToPlainText((String)parameters.GetValue("Name", typeof(string), ""));
			string Content = SafeHtml.HTMLToPlainText((String)parameters.GetValue("Body", typeof(string), ""));
			int GetAnswers = (int)parameters.GetValue("GetAnswers", typeof(int), 1);
			bool BitAtr1 = (bool)parameters.GetValue("BitAtr1", typeof(bool), false);
			bool BitAtr2 = (bool)parameters.GetValue("BitAtr2", typeof(bool), false); 
			bool BitAtr3 = (bool)parameters.GetValue("BitAtr3", typeof(bool), false);
			int IntAtr4 = (int)parameters.GetValue("IntAtr4", typeof(int), int.MinValue);
			int IntAtr5 = (int)parameters.GetValue("IntAtr5", typeof(int), int.MinValue);
			int IntAtr6 = (int)parameters.GetValue("IntAtr6", typeof(int), int.MinValue);
			string Atr7 = SafeHtml.HTMLToPlainText((String)parameters.GetValue("field1", typeof(string), string.Empty));
			string Atr8 = SafeHtml.HTMLToPlainText((String)parameters.GetValue("field2", typeof(string), string.Empty));
			string Atr9 = SafeHtml.HTMLToPlainText((String)parameters.GetValue("field3", typeof(string), string.Empty));
			string Pros = SafeHtml.HTMLToPlainText((String)parameters.GetValue("pros", typeof(string), string.Empty));
			string Cons = SafeHtml.HTMLToPlainText((String)parameters.GetValue("cons", typeof(string), string.Empty));
			int BltVoice = (int)parameters.GetValue("BltVoice", typeof(int), 0);
			int Mark = (int)parameters.GetValue("Mark", typeof(int), 0);

			int TempIDParentItem = (int) parameters.GetValue("ParentID", typeof(int), 0);
			int TempIDProduct = (int) parameters.GetValue("ProductID", typeof(int), 0);

			Forum forum = this._DiscussionCore.GetForum("PRODUCTRATING");
			bool customregistrationneeded;

			if(!CheckForum(forum, TempIDParentItem > 0, true, "ProductRating_Settings", out customregistrationneeded))
			{
				if(customregistrationneeded)
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					actionResult.Result = false;
					actionResult.PageIdentifier = "login_request";
					InShopModuleParametersTable newparms = new InShopModuleParametersTable();
					newparms.Add("ParentID", TempIDParentItem);
					newparms.Add("ProductID", TempIDProduct);
					actionResult.NextAction = new InShopNextAction("ShowProductRatingForm", newparms);
					return actionResult;
				}
				else
				{
					this._Infrastructure.SetLastError(new EAccountHasNotRight());
					actionResult.Result = false;
					actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
					if(admin)
					{
						actionResult.TemplatesPath = new Hashtable();
						actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
					}
					return actionResult;
				}
			}

			WriteLog("  Writing product rating, subject=" + Subject);
			Discussions discItem = new Discussions(_BusinessCore);
			discItem.Forum = forum;

			SelectedProduct product =  null;
			if(TempIDProduct > 0) product = this._BusinessCore.GetSelectedProduct(TempIDProduct);
			else
			{
				product = (this._Infrastructure.BaseShopManager.CurrentProductItem != null) ? this._Infrastructure.BaseShopManager.CurrentProductItem : this._Infrastructure.BaseShopManager.ActualSelectedProduct;
				TempIDProduct = product.Product.PrimaryKey;
			}

			// urceni 
			if(TempIDParentItem != 0 && TempIDParentItem != int.MinValue)
			{
				discItem.ParentItem = this._DiscussionCore.GetDiscussions(TempIDParentItem);
				Discussions tmp = this._DiscussionCore.GetDiscussions(TempIDParentItem);
				discItem.NodeLevel = tmp.NodeLevel + 1;
				discItem.CntChildren = (int) parameters.GetValue("CntChildren", typeof(int), 0);
			}
			else discItem.NodeLevel = 0;
			try
			{
				bool trans = true;
				// The ballot is saved before the rating item, and a failed ballot result is
				// returned as is. EBallotMultiple thrown by AddBallot lands in the catch below and
				// turns into a form error.
				InShopModuleActionProcessorResult actionResultRating = this.AddBallot(parameters);
				if(!actionResultRating.Result)
				{
					return actionResultRating;
				}

				discItem.Account = this._BusinessCore.UserSession.UserAccount;
				discItem.ISObject = product.Product.ISObject;
				discItem.IDISObjectType = product.Product.ISObject.IDISObjectType;
				discItem.Author = Author;
				discItem.Email = email;
				discItem.IPAddress = StaticFunctions.GetIPClient();
				discItem.Subject  = Subject;
				discItem.Content = Content;
				discItem.Hidden = false;
				discItem.Forbidden = false;
				discItem.Added = DateTime.Now;
				discItem.Atr1 = BitAtr1;
				discItem.Atr2 = BitAtr2;
				discItem.Atr3 = BitAtr3;
				discItem.Atr4 = IntAtr4;
				discItem.Atr5 = IntAtr5;
				discItem.Atr6 = IntAtr6;
				discItem.Atr7 = Atr7;
				discItem.Atr8 = Atr8;
				discItem.Atr9 = Atr9;
				discItem.BltVoice = BltVoice;
				discItem.BltSuma = 0;
				discItem.Mark = Mark;
				discItem.Pros = Pros;
				discItem.Cons = Cons;
				discItem.SendReply = (Int16) GetAnswers;
				discItem.Save();
			}
			catch(Exception e) 
			{
				string g = e.ToString();
				this._Infrastructure.SetLastError(e);
				actionResult.Result = false;
				actionResult.PageIdentifier = PAGE_IDENTIFICATOR_PRODUCTRATINGFORM;
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_PRODUCTRATINGFORM;
				}
				return actionResult;
			}
			this._Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCITEM, discItem);
			this._Infrastructure.BaseShopManager.ActualSelectedProduct = product;
			this._Infrastructure.BaseShopManager.ActualProductID = product.PrimaryKey;
			this._Infrastructure.BaseShopManager.ActualDetailedProduct = product;
			this._Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCPRODUCT, product);

			// kontrolni email
             var sendrep = false;
             sendrep = (bool)this._Infrastructure.BaseShopManager.GetConfigValue("ProductRatingEmailReport", "SendReportsToAdmin", typeof(bool), false);
			if(sendrep)
			{
				if(parameters.Contains("MailIdentifier")) parameters.Remove("MailIdentifier");
				parameters.Add("MailIdentifier", "ProductRatingEmailReport");
				if(parameters.Contains("Recipients")) parameters.Remove("Recipients");
				InShopModuleActionProcessorResult editActionResult = this._Infrastructure.BaseShopManager.ProcessAction("SendMail", parameters);
			}

            // odpovedni emaily
			if(discItem.IDParentItem > 0)
			{
				SqlParameter[] prm = new SqlParameter[1];
				prm[0] = new SqlParameter("@intIDDiscItem", discItem.IDDiscItem);
				SqlDataReader rd = null;
				try
				{
					StringCollection sentEmails = new StringCollection();
					rd = this._Infrastructure.BaseShopManager.BusinessCore.DBEngineMod.ExecuteReader(CommandType.StoredProcedure,"[sp_get_DiscussEmails]", prm);
					while(rd.Read())
					{
						string Recipient = null;
						string EmailCode = null;
						if(!rd.IsDBNull(0)) Recipient = rd.GetString(0);
						if(!rd.IsDBNull(1)) EmailCode = rd.GetString(1);
						if(Recipient != null && Recipient != string.Empty)
							if(sentEmails.IndexOf(Recipient.ToLower()) < 0)
							{
								sentEmails.Add(Recipient.ToLower());
								parameters["MailConfig"] = "ProductRatingEmailReport";
								if(parameters.Contains("MailIdentifier")) parameters.Remove("MailIdentifier");
								parameters.Add("MailIdentifier", "ProductRatingEmailReply");
								parameters["RecFromParams"] = true;
								if(parameters.Contains("Recipients")) parameters.Remove("Recipients");
								parameters.Add("Recipients", Recipient);
								parameters["EmailCode"] = EmailCode;
								this._Infrastructure.BaseShopManager.ProcessAction("SendMail", parameters);
							}
					}
				}
				finally
				{
					if(rd != null) rd.Close();
				}
			}

			string path = (string) parameters.GetValue("path", typeof(string), string.Empty);
			if(!string.IsNullOrEmpty(path))
			{
				actionResult.PageIdentifier = "staticpage";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = path;
			}
			else
			{
				string redirectTo = (string) parameters.GetValue("redirect", typeof(string), string.Empty);
				if(!string.IsNullOrEmpty(redirectTo))
				{
					actionResult.RedirectUrl = redirectTo;
					actionResult.Redirected = true;
				}
				else
				{
					actionResult.Redirected = true;
					// The default redirect goes to the rating list of the product.
					actionResult.RedirectUrl = string.Format("/inshop/scripts/shop.aspx?action=getratings&productid={0}", product.IDProduct);
				}
			}
			actionResult.Result = true;
			// nastaveni cache
			this._Infrastructure.BaseShopManager.ActualSelectedProduct = product;
			this._Infrastructure.BaseShopManager.ActualProductID = product.PrimaryKey;
			this._Infrastructure.BaseShopManager.ActualDetailedProduct = product;
			this._Infrastructure.BaseShopManager.PageCache[CACHE_DISCPRODUCT] = product;
			this._Infrastructure.BaseShopManager.PageCache[CACHE_DISCITEM] = null;
			if(this._Infrastructure.BaseShopManager.Page != null) this._Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
			return actionResult;
		}

		/// <summary>
		/// Records a +1, 0 or -1 vote on an item whose forum allows voting. A repeat vote is
		/// detected by IP, browser, browser version and OS.
		/// </summary>
		public InShopModuleActionProcessorResult VoteDiscItem(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();

			bool admin = (bool) parameters.GetValue("admin", typeof(bool), false);

			bool multipleRating = false;
			// The site captcha is called only when a captchacode is posted.
			bool iscaptchareq = false || parameters.ContainsKey("captchacode");
			String requestedCode = (String) parameters.GetValue("captchacode", typeof(string), string.Empty);
			bool isCaptchaCorrect = false;
			String validCode = string.Empty;
			if (iscaptchareq)
			{
				parameters.Add("captchaprefix", "disc");
				InShopModuleActionProcessorResult val = _Infrastructure.BaseShopManager.ProcessAction("ValidateCaptcha", parameters);
				isCaptchaCorrect = val.Result;
				if(val.ResultData["validCode"] != null) validCode = val.ResultData["validCode"].ToString();
			}
			else
			{
				isCaptchaCorrect = true;
			}

			// Math.Sign reduces any vote to -1, 0 or +1: a posted 5 counts as 1 and -3 as -1.
			int BltVoice = Math.Sign((int)parameters.GetValue("BltVoice", typeof(int), 0));
			int ID = (int)parameters.GetValue("ID", typeof(int), 0);

			Discussions discItem = new Discussions(_BusinessCore, ID);
			SelectedProduct productdetail = null;
			if(discItem.Product != null) productdetail = new SelectedProduct(_BusinessCore, discItem.Product);

			String Subject = discItem.Subject;
			 
            Forum forum = discItem.Forum;
            if (!(forum.AllowBallot))
            {
				this._Infrastructure.SetLastError(new EVotingNotAllowed());
                actionResult.Result = false;
                actionResult.PageIdentifier = PAGE_IDENTIFICATOR_DISCFORM;
				if(admin)
				{
					actionResult.TemplatesPath = new Hashtable();
					actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = PAGE_ADMIN_DISCFORM;
				}
				return actionResult;
			}

			string OS = System.Web.HttpContext.Current.Request.Browser.Platform;
			string IP = System.Web.HttpContext.Current.Request.UserHostAddress;
			string Browser = System.Web.HttpContext.Current.Request.Browser.Browser;
			string Version = System.Web.HttpContext.Current.Request.Browser.Version;
			bool withupdate = false;
			int previousVoice;
			DateTime lastVote = this._DiscussionCore.GetDiscussionVoteSessions(discItem.IDDiscItem, IP, Browser, Version, OS, out previousVoice);
			// An earlier vote from the same client fingerprint throws EBallotMultiple. With
			// multipleRating true, the earlier vote would instead be subtracted and the session
			// row updated.
			if(lastVote != DateTime.MinValue)
			{
				if(multipleRating)
				{
					discItem.BltSuma -= previousVoice;
					discItem.BltCount -= 1;
					withupdate = true;
				}
				else
				{
					throw new EBallotMultiple();
				}
			}
			WriteLog("  Writing vote for discussion item (id: "+discItem.IDDiscItem+", subject: "+Subject+")");

			discItem.BltSuma += BltVoice;
			// int.MinValue marks an unset count, so the first vote yields a count of 1.
			if(discItem.BltCount == int.MinValue) discItem.BltCount =  0;
			discItem.BltCount += 1;
			discItem.Save();

			// A new session row records this vote's value, which a later replacement of the vote
			// would subtract.
			if(!withupdate) this._DiscussionCore.CreateDiscussionVoteSessions(discItem.IDDiscItem, IP, Browser, Version, OS, DateTime.Now, BltVoice); 
			else this._DiscussionCore.UpdateDiscussionVoteSessions(discItem.IDDiscItem, IP, Browser, Version, OS, DateTime.Now, BltVoice);

			//cache
			_Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCITEM, discItem);
			if(productdetail != null)
			{
				_Infrastructure.BaseShopManager.ActualSelectedProduct = productdetail;
				_Infrastructure.BaseShopManager.ActualProductID = productdetail.PrimaryKey;
				_Infrastructure.BaseShopManager.ActualDetailedProduct = productdetail;
				this._Infrastructure.BaseShopManager.PageCache.Add(CACHE_DISCPRODUCT, productdetail);
			}

			string path = (string) parameters.GetValue("path", typeof(string), string.Empty);
			if(!string.IsNullOrEmpty(path))
			{
				actionResult.PageIdentifier = "staticpage";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = path;
			}
			else
			{
				string redirectTo = (string) parameters.GetValue("redirect", typeof(string), string.Empty);
				if(!string.IsNullOrEmpty(redirectTo))
				{
					actionResult.RedirectUrl = redirectTo;
					actionResult.Redirected = true;
				}
				else
				{
					actionResult.Redirected = true;
					// The default redirect depends on the forum: PRODUCTRATING goes to the rating
					// list, any other forum to the discussion list.
					if(forum.UniqueID == "PRODUCTRATING") actionResult.RedirectUrl = string.Format("/inshop/scripts/shop.aspx?action=getratings&productid={0}", productdetail.IDProduct);
					else actionResult.RedirectUrl = string.Format("/inshop/scripts/shop.aspx?action=getdiscussions&productid={0}", productdetail.IDProduct);
				}
			}
			actionResult.Result = true;
			// nastaveni cache
			_Infrastructure.BaseShopManager.PageCache[CACHE_DISCITEM] = null;
			if(_Infrastructure.BaseShopManager.Page != null) _Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
			return actionResult;
		}

		/// <summary>
		/// Sets the forbidden flag from ediscenabled (default true) on item iddisc. Save errors are
		/// swallowed, and the timestamp is stamped only on success.
		/// </summary>
		public InShopModuleActionProcessorResult EnableItemInDiscussion(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();

			bool enabled = (bool) parameters.GetValue("ediscenabled", typeof(bool), true);
			int ID = (int) parameters.GetValue("iddisc", typeof(int), -1);

			Discussions item = this._DiscussionCore.GetDiscussions(ID);
			item.Forbidden = !enabled;
			try
			{
				item.Save();
				if(this._Infrastructure.BaseShopManager.Page != null) this._Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
			}
			catch(Exception) {;}
			actionResult.PageIdentifier = this._Infrastructure.BaseShopManager.ActualPageIdentifier;
			actionResult.Result = true;
			return actionResult;
		}

		/// <summary>
		/// Admin or super admin only; others get the login control with a next action of
		/// ShowDiscForm. After saving, every cached DiscussionsCollection is dropped by type key,
		/// so lists show the new state at once.
		/// </summary>
		public InShopModuleActionProcessorResult ChangeStateItemInDiscussion(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();

			bool enabled = (bool) parameters.GetValue("enabled", typeof(bool), true);
			int ParentID = (int) parameters.GetValue("parentid", typeof(int), -1);
			if(_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole != (int)UserRoles.inshurAdmin && !(_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole == (int)UserRoles.inshurSuperAdmin))
			{
				actionResult.Result = false;
				actionResult.PageIdentifier = "staticpage";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = "~/admin/pages/login.ascx";
				InShopModuleParametersTable newparms = new InShopModuleParametersTable();
				newparms.Add("ParentID", ParentID);
				actionResult.NextAction = new InShopNextAction("ShowDiscForm", newparms);
				return actionResult;
			}
			Discussions item = this._DiscussionCore.GetDiscussions(ParentID);
			item.Forbidden = !enabled;
			try
			{
				item.Save();
				if(this._Infrastructure.BaseShopManager.Page != null) this._Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
			}
			catch(Exception) {;}

			// The type key is $$__discussionscollection__, built from the class name in lowercase.
			string CollectionCacheKey = string.Format("$$__{0}__", (nameof(DiscussionsCollection).ToLower()));
			_Infrastructure.CacheManager.RemoveAllByObjectType(CollectionCacheKey);

            actionResult.Redirected = true;
			// Example: parentid 42 redirects to the webadmin item page with parentid=42.
			actionResult.RedirectUrl = string.Format("shop.aspx?action=webadmin&subaction=showadmindiscitem&parentid={0}", ParentID);
            actionResult.Result = true;
			return actionResult;
		}

		/// <summary>
		/// Bulk enable or disable from the admin list. Each row posts OldEnabled_&lt;id&gt; with
		/// the state shown and a SetEnabled_&lt;id&gt; checkbox; only rows whose state changed are
		/// saved.
		/// </summary>
		public InShopModuleActionProcessorResult ChangeStateItemsInDiscussion(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();

			int ParentID = (int) parameters.GetValue("parentid", typeof(int), -1);
			if(_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole != (int)UserRoles.inshurAdmin && !(_Infrastructure.BusinessCore.UserSession.UserAccount.IDRole == (int)UserRoles.inshurSuperAdmin))
			{
				actionResult.Result = false;
				actionResult.PageIdentifier = "staticpage";
				actionResult.TemplatesPath = new Hashtable();
				actionResult.TemplatesPath[TemplatePosition.MainBar.ToString().ToLower()] = "~/admin/pages/login.ascx";
				InShopModuleParametersTable newparms = new InShopModuleParametersTable();
				newparms.Add("ParentID", ParentID);
				actionResult.NextAction = new InShopNextAction("ShowDiscForm", newparms);
				return actionResult;
			}

			// projdu vsechny nazvy parametru a najdu ty "stavove"
			foreach(String keyName in ((Hashtable)parameters).Keys)
			{
				if(keyName.StartsWith("OldEnabled_"))
				{
					// jde o parametr "stavu", takze najdu, zdali to nekdo zmenil 
					bool oldEnabled = (bool)parameters.GetValue(keyName, typeof(bool), false);
					// Strips the eleven-character OldEnabled_ prefix; keys whose rest is not a
					// number are skipped.
					string strIDDisc = keyName.Substring(11);
					int IDDisc = 0;
					if(int.TryParse(strIDDisc, out IDDisc))
					{
						// An unchecked checkbox is not posted, so a missing SetEnabled value means
						// disabled. The literal on is accepted too. Example: OldEnabled_15 true
						// with no SetEnabled_15 makes item 15 forbidden.
						bool enabled = (bool)parameters.GetValue("SetEnabled_"+strIDDisc, typeof(bool), false) || (String)parameters.GetValue("SetEnabled_"+strIDDisc, typeof(string), string.Empty) == "on";
						if(oldEnabled != enabled)
						{
							Discussions item = this._DiscussionCore.GetDiscussions(IDDisc);
							if(item != null)
							{
								item.Forbidden = !enabled;
								try
								{
									item.Save();
								}
								catch(Exception) {;}
							}
						}
					}
				}
			}

			// The timestamp and cache eviction run once after the loop, even when no row changed.
			if(this._Infrastructure.BaseShopManager.Page != null) this._Infrastructure.BaseShopManager.Page.Application["LastDiscussionTime"] = DateTime.Now;
			string CollectionCacheKey = string.Format("$$__{0}__", (nameof(DiscussionsCollection).ToLower()));
			_Infrastructure.CacheManager.RemoveAllByObjectType(CollectionCacheKey);

            actionResult.Redirected = true;
			actionResult.RedirectUrl = string.Format("shop.aspx?action=webadmin&subaction=admindiscussions", ParentID);
            actionResult.Result = true;
			return actionResult;
		}

		public InShopModuleActionProcessorResult RemoveDiscussionRoot(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();
			actionResult.PageIdentifier = this._Infrastructure.BaseShopManager.ActualPageIdentifier;
			actionResult.Result = true;
			return actionResult;
		}

		/// <summary>
		/// Adds one mark to the product's ballot. The product comes from ProductID, read again
		/// under the lowercase name, or else from the product currently shown.
		/// </summary>
		public InShopModuleActionProcessorResult AddBallot(InShopModuleParametersTable parameters)
		{
			InShopModuleActionProcessorResult actionResult = new InShopModuleActionProcessorResult();
			Product product = null;
			int tempIDProduct = 0;
			if(parameters.ContainsKey("ProductID"))
			{
				tempIDProduct = (int) parameters.GetValue("productid", typeof(int), 0);
				product = this._Infrastructure.BusinessCore.GetProduct(tempIDProduct, true);
			}
			else product = (this._Infrastructure.BaseShopManager.CurrentProductItem != null) ? this._Infrastructure.BaseShopManager.CurrentProductItem.Product : this._Infrastructure.BaseShopManager.ActualSelectedProduct.Product;

			Ballot ballot= this._DiscussionCore.GetBallotByISObject(product.ISObject);

			// A ballot with no voices is replaced by a fresh one bound to the product, with zeroed
			// counters and ballot definition 1.
			if((ballot.Voices == 0 ))
			{
				ballot = new Ballot(this._BusinessCore);
				ballot.ISObject = product.ISObject;
				ballot.IDISObjectType = product.ISObject.IDISObjectType;
				ballot.Mark1 = ballot.Mark2 = ballot.Mark3 = ballot.Mark4 = ballot.Mark5 = ballot.Mark6 = ballot.Mark7 = ballot.Mark8 = ballot.Mark9 = ballot.Mark10 = 0;
				ballot.Voices = ballot.Suma = 0;
				BallotDef def =  this._DiscussionCore.GetBallotDef(1);
				ballot.BallotDef = def;
			}

			// Marks 1 to 10 raise their own counter. Any other mark still counts in Voices and
			// Suma: a mark of 0 adds a voice but nothing to the sum.
			int Mark = (int) parameters.GetValue("Mark", typeof(int), 0);
			switch(Mark)
			{
				case 1:
					ballot.Mark1 ++;
					break;
				case 2:
					ballot.Mark2 ++;
					break;
				case 3:
					ballot.Mark3 ++;
					break;
				case 4:
					ballot.Mark4 ++;
					break;
				case 5:
					ballot.Mark5 ++;
					break;
				case 6:
					ballot.Mark6 ++;
					break;
				case 7:
					ballot.Mark7 ++;
					break;
				case 8:
					ballot.Mark8 ++;
					break;
				case 9:
					ballot.Mark9 ++;
					break;
				case 10:
					ballot.Mark10 ++;
					break;
			}

			// Example: 3 voices summing 12 plus a mark of 4 gives 4 voices summing 16, an average
			// of 4.00 in GetBallotProperty.
			ballot.Voices ++;
			ballot.Suma += Mark;

			BallotDef bdef =  this._DiscussionCore.GetBallotDef(ballot.IDBallotDefinition);
			// When the definition checks the source, a client (IP, browser, version, OS) may vote
			// again only after BallotPeriodMinutes. Example: a period of 1440 and a last vote 30
			// minutes ago throws EBallotMultiple and saves nothing.
			if(bdef.AllowCheckSource)
			{
				bool save = false;
				bool add = false;
				string OS = System.Web.HttpContext.Current.Request.Browser.Platform;
				string IP = System.Web.HttpContext.Current.Request.UserHostAddress;
				string Browser = System.Web.HttpContext.Current.Request.Browser.Browser;
				string Version = System.Web.HttpContext.Current.Request.Browser.Version;
				DateTime lastvote = this._DiscussionCore.GetBallotSessions(ballot.IDBallot, IP, Browser, Version, OS);
				if(lastvote == DateTime.MinValue) 
				{
					save = true;
					add = true;
				}
				else
				{
					if((DateTime.Now - lastvote).TotalMinutes >= bdef.BallotPeriodMinutes)
					{
						save = true;
						add = false;
					}
					else throw new EBallotMultiple();
				}
				if(save)
				{
					ballot.Save();
					if(add) this._DiscussionCore.CreateBallotSessions(ballot.IDBallot,  IP, Browser, Version, OS, DateTime.Now);
					else this._DiscussionCore.UpdateBallotSessions(ballot.IDBallot, IP, Browser, Version, OS, DateTime.Now);
				}
			}
			else ballot.Save();

			actionResult.PageIdentifier = this._Infrastructure.BaseShopManager.ActualPageIdentifier;
			actionResult.Result = true;
			// Stamps LastBallotTime, separate from the discussion timestamp.
			if(this._Infrastructure.BaseShopManager.Page != null) this._Infrastructure.BaseShopManager.Page.Application["LastBallotTime"] = DateTime.Now;
			return actionResult;
		}

		/// <summary>
		/// Per-session admin list state, stored under AdminDiscs and mirrored into the page cache.
		/// Defaults: page 1, 50 rows, LastChanged descending, no filters, SHOWTEMA view, all items.
		/// Filter keys are lowercase constraint names, and ShowAdminDiscItem leaves at most one of
		/// IDProduct and IDDiscItem non-zero.
		/// </summary>
		public class DiscussionAdminSetting
		{
			public int PageIndex = 1;
			public int PageSize = 50;
			public string OrderBy = "LastChanged";
			public bool OrderByDesc = true;
			public Hashtable Filter = new Hashtable();
			public DiscussionModule.EnumAdminView AdminView = DiscussionModule.EnumAdminView.SHOWTEMA;
			public DiscussionModule.EnumAdminEnabledMode AdminEnabledMode = DiscussionModule.EnumAdminEnabledMode.SHOWALL;
			public int IDProduct = 0;
			public int IDDiscItem = 0;
		}

		/// <summary>
		/// SHOWENABLED filters on Forbidden 0, SHOWDISABLED on Forbidden 1, and SHOWALL adds no
		/// filter. Request values are upper-cased and must match these names exactly.
		/// </summary>
		public enum EnumAdminEnabledMode
		{
			SHOWENABLED,
			SHOWDISABLED,
			SHOWALL
		}

		/// <summary>
		/// Parsed from the mode parameter by AdminDiscussions and reported by GetDiscAdminSettings
		/// as mode.
		/// </summary>
		public enum EnumAdminView
		{
			SHOWPRODUCT,
			SHOWTEMA,
			SHOWALL
		}
	}
}
