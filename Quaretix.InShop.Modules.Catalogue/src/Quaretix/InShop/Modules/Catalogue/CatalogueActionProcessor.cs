using System;
using System.Collections;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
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
        private InShopModuleInfrastructure _infrastructure;

        public bool RegisterActionProcessor() { return true; }

        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return infrastructure != null;
        }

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
            IBaseShopManager sm = _infrastructure.BaseShopManager;
            switch (actionName.ToLowerInvariant())
            {
                case "dochangelevel":
                    int idLevel = Convert.ToInt32(parameters["level"]);
                    Level level = _infrastructure.BusinessCore.GetLevel(idLevel, false);
                    sm.SetActualLevelID(level.IDLevel);
                    return new InShopModuleActionProcessorResult(true, "productlist");
                case "doviewproductdetail":
                    int idProduct = Convert.ToInt32(parameters["ProductID"]);
                    Product product = _infrastructure.BusinessCore.GetProduct(idProduct, false);
                    sm.ActualSelectedProduct = new SelectedProduct(_infrastructure.BusinessCore, product);
                    return new InShopModuleActionProcessorResult(true, "productdetail");
                case "doredirecttofriendlyurl":
                    return redirectToFriendlyUrl(parameters);
                default:
                    throw new EInShopModuleActionIsNotExists(actionName);
            }
        }

        /// <summary>
        /// The friendly URL of the object with the request's other parameters (the native URL's
        /// action, kept as oldaction, is the action of an action rule); no friendly URL: the
        /// object's native page.
        /// </summary>
        private InShopModuleActionProcessorResult redirectToFriendlyUrl(InShopModuleParametersTable parameters)
        {
            BusinessCore core = _infrastructure.BusinessCore;
            IFriendlyURLManager manager = core.FriendlyUrlManager ?? FriendlyURLManagerAccessor.Current;
            int id = Convert.ToInt32(parameters["objectid"]);
            string type = Convert.ToString(parameters["objecttype"]).ToLowerInvariant();
            Hashtable query = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (DictionaryEntry item in parameters)
            {
                string key = Convert.ToString(item.Key);
                switch (key.ToLowerInvariant())
                {
                    case "action": case "objectid": case "objecttype": case "redirectionhttpstatus":
                        break;
                    case "oldaction":
                        if (type == "actionrule")
                            query["action"] = item.Value;
                        break;
                    default:
                        query[key] = item.Value;
                        break;
                }
            }
            string url = null;
            bool found = false;
            if (manager != null)
            {
                switch (type)
                {
                    case "level":
                        found = manager.CreateFriendlyURLForObject(core.GetLevel(id, false), true, query, null, _infrastructure, true, out url);
                        break;
                    case "product":
                        found = manager.CreateFriendlyURLForObject(core.GetProduct(id, false), true, query, null, _infrastructure, true, out url);
                        break;
                    case "actionrule":
                        found = manager.CreateFriendlyURLForAction(id, true, query, null, _infrastructure, true, false, out url);
                        break;
                    case "scriptrule":
                        found = manager.CreateFriendlyURLForScript(id, true, query, null, _infrastructure, true, false, out url);
                        break;
                }
            }
            if (!found || string.IsNullOrEmpty(url))
                url = type == "product" ? CatalogueTagProcessor.PageUrl("DoViewProductDetail", "ProductID", id) : CatalogueTagProcessor.PageUrl("DoChangeLevel", "level", id);
            InShopModuleActionProcessorResult result = new InShopModuleActionProcessorResult(true, type == "product" ? "productdetail" : "productlist");
            result.Redirected = true;
            result.RedirectUrl = url;
            if (parameters.ContainsKey("redirectionhttpstatus"))
                result.ResultData["redirectionhttpstatus"] = parameters["redirectionhttpstatus"];
            return result;
        }
    }
}
