/*
 * Runs the catalogue's three actions for the shop. ProcessAction picks an action by its
 * case-insensitive name and reads the level, product or object ID from the request parameters. It
 * then either stores the chosen level or product in the base shop manager and names the page to
 * render, or builds a redirect result. Initialize must run first, since every action reads the
 * infrastructure it stores. Level and product lookups go through existing, so an unknown ID ends
 * in an exception rather than an empty page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.Catalogue
{
    /// <summary>
    /// Processor of the catalogue's actions: DoChangeLevel (the level shown, page "productlist"),
    /// DoViewProductDetail (the product shown, page "productdetail") and DoRedirectToFriendlyUrl
    /// (the redirection of a native URL to the friendly URL of its level, product, action rule or
    /// script rule, with the HTTP status the friendly-URL module asked for).
    /// </summary>
    public class CatalogueActionProcessor : IInShopModuleActionProcessor
    {
        /// <summary>
        /// Set by Initialize; every other method dereferences it, so none of them may run before
        /// Initialize has stored a non-null infrastructure.
        /// </summary>
        private InShopModuleInfrastructure _infrastructure;

        public bool RegisterActionProcessor() { return true; }

        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return infrastructure != null;
        }

        /// <summary>
        /// Each action declares its required parameters with an empty default; these names are the
        /// keys that ProcessAction and redirectToFriendlyUrl read.
        /// </summary>
        public List<InShopModuleActionInfo> GetSupportedActions()
        {
            InShopModuleActionInfo changeLevel = new InShopModuleActionInfo("DoChangeLevel", "Shows a level with its products");
            changeLevel.ActionParameters.Add(new InShopModuleActionInfoParam("level", "ID of the level", string.Empty, true));
            InShopModuleActionInfo viewProduct = new InShopModuleActionInfo("DoViewProductDetail", "Shows a product");
            viewProduct.ActionParameters.Add(new InShopModuleActionInfoParam("ProductID", "ID of the product", string.Empty, true));
            InShopModuleActionInfo redirect = new InShopModuleActionInfo("DoRedirectToFriendlyUrl", "Redirects to the friendly URL of an object");
            redirect.ActionParameters.Add(new InShopModuleActionInfoParam("objectid", "ID of the object", string.Empty, true));
            redirect.ActionParameters.Add(new InShopModuleActionInfoParam("objecttype", "level, product, actionrule or scriptrule", string.Empty, true));
            return new List<InShopModuleActionInfo> { changeLevel, viewProduct, redirect };
        }

        public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
        {
            return new List<InshopModulePageIdentifierInfo>
            {
                new InshopModulePageIdentifierInfo("productlist", "Products of a level", false),
                new InshopModulePageIdentifierInfo("productdetail", "Detail of a product", false)
            };
        }

        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            // Matching ignores case, so DoChangeLevel and dochangelevel reach the same branch; any
            // other name throws EInShopModuleActionIsNotExists.
            switch (actionName.ToLowerInvariant())
            {
                case "dochangelevel":
                    // Convert.ToInt32 turns a missing (null) parameter into 0 and throws
                    // FormatException for non-numeric text; the looked-up level must exist or
                    // existing throws.
                    return showLevel(existing(_infrastructure.BusinessCore.GetLevel(Convert.ToInt32(parameters["level"]), false), "level", parameters["level"]));
                case "doviewproductdetail":
                    return showProduct(existing(_infrastructure.BusinessCore.GetProduct(Convert.ToInt32(parameters["ProductID"]), false), "product", parameters["ProductID"]));
                case "doredirecttofriendlyurl":
                    return redirectToFriendlyUrl(parameters);
                default:
                    throw new EInShopModuleActionIsNotExists(actionName);
            }
        }

        private InShopModuleActionProcessorResult showLevel(Level level)
        {
            // Stores only the level's ID; the tag processor's actualLevel later reloads a level
            // from the shop manager's ActualLevelID.
            _infrastructure.BaseShopManager.SetActualLevelID(level.IDLevel);
            return new InShopModuleActionProcessorResult(true, "productlist");
        }

        private InShopModuleActionProcessorResult showProduct(Product product)
        {
            // Wraps the product in a new SelectedProduct, which the GetProduct tag falls back to
            // when no product-list item is current.
            _infrastructure.BaseShopManager.ActualSelectedProduct = new SelectedProduct(_infrastructure.BusinessCore, product);
            return new InShopModuleActionProcessorResult(true, "productdetail");
        }

        /// <summary>
        /// The level or product found; an unknown one is refused (the shop's error page).
        /// </summary>
        private static T existing<T>(T item, string type, object id) where T : class
        {
            // Throws EdbItmNotExists with the type and requested ID in its message, e.g. "product
            // 42"; a found item is returned unchanged.
            if (item == null)
                throw new EdbItmNotExists(type + " " + id);
            return item;
        }

        /// <summary>
        /// The friendly URL of the object with the request's other parameters (the native URL's
        /// action, kept as oldaction, is the action of an action rule); a level or product without
        /// a friendly URL is shown itself (its native URL would be sent here again), an unknown one
        /// is refused.
        /// </summary>
        private InShopModuleActionProcessorResult redirectToFriendlyUrl(InShopModuleParametersTable parameters)
        {
            BusinessCore core = _infrastructure.BusinessCore;
            // Uses the core's own friendly-URL manager when it has one, otherwise the shared
            // accessor's; if both are null, no friendly URL is tried.
            IFriendlyURLManager manager = core.FriendlyUrlManager ?? FriendlyURLManagerAccessor.Current;
            int id = Convert.ToInt32(parameters["objectid"]);
            string type = Convert.ToString(parameters["objecttype"]).ToLowerInvariant();
            // Keys ignore case, so two request keys differing only in case collapse into one
            // entry, with the later one winning.
            Hashtable query = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (DictionaryEntry item in parameters)
            {
                string key = Convert.ToString(item.Key);
                switch (key.ToLowerInvariant())
                {
                    // The routing keys and the requested status are consumed here and kept out of
                    // the query that is handed to the manager.
                    case "action": case "objectid": case "objecttype": case "redirectionhttpstatus":
                        break;
                    case "oldaction":
                        // The native URL's own action survives as oldaction and becomes the action
                        // key again only for action rules; for other types it is dropped.
                        if (type == "actionrule")
                            query["action"] = item.Value;
                        break;
                    default:
                        query[key] = item.Value;
                        break;
                }
            }
            // Unknown levels and products throw here, before any URL work; for the rule types both
            // stay null and only the numeric ID is used.
            Level level = type == "level" ? existing(core.GetLevel(id, false), type, id) : null;
            Product product = type == "product" ? existing(core.GetProduct(id, false), type, id) : null;
            string url = null;
            bool found = false;
            if (manager != null)
            {
                switch (type)
                {
                    case "level":
                        // Levels and products are passed as objects, action and script rules by
                        // their ID; an unrecognised type leaves found false.
                        found = manager.CreateFriendlyURLForObject(level, true, query, null, _infrastructure, true, true, out url);
                        break;
                    case "product":
                        found = manager.CreateFriendlyURLForObject(product, true, query, null, _infrastructure, true, true, out url);
                        break;
                    case "actionrule":
                        found = manager.CreateFriendlyURLForAction(id, true, query, null, _infrastructure, true, false, out url);
                        break;
                    case "scriptrule":
                        found = manager.CreateFriendlyURLForScript(id, true, query, null, _infrastructure, true, false, out url);
                        break;
                }
            }
            // A missing manager, a failed lookup or an empty URL all land here. Example: product
            // 42 without a friendly name is shown through showProduct with no redirect, since its
            // native URL would lead back to this action.
            if (!found || string.IsNullOrEmpty(url))
            {
                if (product != null)
                    return showProduct(product);
                if (level != null)
                    return showLevel(level);
                url = CatalogueTagProcessor.PageUrl("DoChangeLevel", "level", id);
            }
            // The page identifier is productdetail only for products; levels and both rule types
            // report productlist.
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult(true, type == "product" ? "productdetail" : "productlist");
            result.Redirected = true;
            result.RedirectUrl = url;
            // The status is copied only when the request carried one; otherwise ResultData gets no
            // such key.
            if (parameters.ContainsKey("redirectionhttpstatus"))
                result.ResultData["redirectionhttpstatus"] = parameters["redirectionhttpstatus"];
            return result;
        }
    }
}
