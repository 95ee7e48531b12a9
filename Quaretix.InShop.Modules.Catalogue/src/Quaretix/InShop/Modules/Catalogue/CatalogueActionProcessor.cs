using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Catalogue
{
    /// <summary>
    /// Processor of the catalogue's actions: DoChangeLevel (the level shown, page "productlist")
    /// and DoViewProductDetail (the product shown, page "productdetail").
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
            viewProduct.ActionParameters.Add(new InShopModuleActionInfoParam("product", "ID of the product", string.Empty, true));
            return new List<InShopModuleActionInfo> { changeLevel, viewProduct };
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
                    int idProduct = Convert.ToInt32(parameters["product"]);
                    Product product = _infrastructure.BusinessCore.GetProduct(idProduct, false);
                    sm.ActualSelectedProduct = new SelectedProduct(_infrastructure.BusinessCore, product);
                    return new InShopModuleActionProcessorResult(true, "productdetail");
                default:
                    throw new EInShopModuleActionIsNotExists(actionName);
            }
        }
    }
}
