/*
 * Fills each Product's related collections (inlevels, prices, property refinements, files,
 * component groups and others) from prepared subqueries. A derived class builds the subqueries in
 * createSubqueries, which both constructors call, and returns them per type string from
 * getSubqueries. prepareProductSubcollections and its async twin look up each collection by the
 * product's index through getBindCollection, cast it to the expected type, assign it to the
 * product and then load the component groups' own subcollections. The whole fill is skipped for a
 * product whose InlevelsFilled is already true.
 */
using Quaretix.InShop.BusinessLayer;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// Abstract base that takes its list behaviour from ProductCollection and adds the
    /// subquery-based filling of each product's related collections.
    /// </summary>
    internal abstract class PreparedProductCollection : ProductCollection
    {
        /// <summary>
        /// Keys of the dictionary returned by getSubqueries. In the getters below, parameters and
        /// selectable props are derived from the ProductPropertyRefinements entry rather than
        /// looked up under their own keys.
        /// </summary>
        protected enum EnumProductBindCollection
        {
            Inlevels,
            LangAttrs,
            Prices,
            Parameters,
            SelectableProps,
            CoupledProducts,
            ProductFiles,
            ComponentGroups,
            ProductInDiscounts,
            ProductPropertyRefinements,
            ExternalCategories
        }

        /// <summary>
        /// Called from both constructors, so an override runs before the derived constructor's
        /// body; anything it needs must already be set by field initializers.
        /// </summary>
        protected abstract void createSubqueries();
        /// <summary>
        /// getBindCollection indexes the returned dictionary directly, so a key missing from it
        /// throws KeyNotFoundException, while a key mapped to null makes the lookup return null.
        /// </summary>
        protected abstract Dictionary<EnumProductBindCollection, SubQueryPageCollection> getSubqueries(string type);

        public PreparedProductCollection(BusinessCore core, string name) : base(core, name)
        {
            createSubqueries();
        }

        public PreparedProductCollection(BasicCollection parentCollection) : base(parentCollection)
        {
            createSubqueries();
        }

        /// <summary>
        /// Typed view of the base indexer; because of the as cast, an element that is not a Product
        /// comes back as null.
        /// </summary>
        public Product this[int index]
        {
            get
            {
                Product product = base[index] as Product;
                return product;
            }
        }

        /// <summary>
        /// Looks up one related collection by primary key and position, delegating to the
        /// subquery's FindValuesByID.
        /// </summary>
        protected BasicCollection getBindCollection(Dictionary<EnumProductBindCollection, SubQueryPageCollection> subqueries, EnumProductBindCollection bindType, int primaryKey, int index)
        {
            SubQueryPageCollection subquery = subqueries[bindType];
            if (subquery != null)
            {
                BasicCollection coll = subquery.FindValuesByID(primaryKey, index);
                return coll;
            }
            else
                return null;
        }

        /// <summary>
        /// Position-only lookup that every synchronous getter below uses, either directly or
        /// through getProductPropertyRefinements.
        /// </summary>
        protected BasicCollection getBindCollection(Dictionary<EnumProductBindCollection, SubQueryPageCollection> subqueries, EnumProductBindCollection bindType, int index)
        {
            SubQueryPageCollection subquery = subqueries[bindType];
            if (subquery != null)
            {
                BasicCollection coll = subquery.FindValuesByID(index);
                return coll;
            }
            else
                return null;
        }

        /// <summary>
        /// Async counterpart of the position-only lookup; it awaits FindValuesByIDAsync and returns
        /// null when the map holds null for bindType.
        /// </summary>
        protected async Task<BasicCollection> getBindCollectionAsync(Dictionary<EnumProductBindCollection, SubQueryPageCollection> subqueries, EnumProductBindCollection bindType, int index)
        {
            SubQueryPageCollection subquery = subqueries[bindType];
            if (subquery != null)
            {
                BasicCollection coll = await subquery.FindValuesByIDAsync(index);
                return coll;
            }
            return null;
        }

        /// <summary>
        /// InlevelsFilled guards the whole set, so when it is true none of the eleven collections
        /// is replaced. Property refinements are fetched three times: once directly and once each
        /// inside getParameters and getSelectableProps, which filter the full set.
        /// LoadSubcollections runs last on the ComponentGroups result, so that subquery must return
        /// a collection for this index.
        /// </summary>
        protected virtual void prepareProductSubcollections(int index, Product item, string type)
        {
            if (!item.InlevelsFilled)
            {
                item.Inlevels = getInlevels(index, type);
                item.CoupledProducts = getCoupledProducts(index, type);
                item.AllPrices = getPrices(index, type);
                item.ProductPropertyRefinements = getProductPropertyRefinements(index, type);
                item.ProductParameters = getParameters(index, type);
                item.SelectableProps = getSelectableProps(index, type);
                item.ProductBase.ProductBaseLangAttrs = getLangAttrs(index, type);
                item.ProductInDiscounts = getProductInDiscounts(index, type);
                item.ProductFiles = getProductFiles(index, type);
                item.ComponentGroupForProducts = getComponentGroups(index, type);
                item.ExternalCategories = getExternalCategories(index, type);
                item.ComponentGroupForProducts.LoadSubcollections();
            }
        }

        /// <summary>
        /// Runs the same steps in the same order; each await finishes before the next lookup
        /// starts, so the lookups never overlap.
        /// </summary>
        protected virtual async Task prepareProductSubcollectionsAsync(int index, Product item, string type)
        {
            if (!item.InlevelsFilled)
            {
                item.Inlevels = await getInlevelsAsync(index, type);
                item.CoupledProducts = await getCoupledProductsAsync(index, type);
                item.AllPrices = await getPricesAsync(index, type);
                item.ProductPropertyRefinements = await getProductPropertyRefinementsAsync(index, type);
                item.ProductParameters = await getParametersAsync(index, type);
                item.SelectableProps = await getSelectablePropsAsync(index, type);
                item.ProductBase.ProductBaseLangAttrs = await getLangAttrsAsync(index, type);
                item.ProductInDiscounts = await getProductInDiscountsAsync(index, type);
                item.ProductFiles = await getProductFilesAsync(index, type);
                item.ComponentGroupForProducts = await getComponentGroupsAsync(index, type);
                item.ExternalCategories = await getExternalCategoriesAsync(index, type);
                item.ComponentGroupForProducts.LoadSubcollections();
            }
        }

        /// <summary>
        /// Each getter asks getSubqueries(type) for the map again and casts with as, so a
        /// collection of a different type yields null instead of an exception.
        /// </summary>
        private InlevelsCollection getInlevels(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.Inlevels, index) as InlevelsCollection;
        }

        private async Task<InlevelsCollection> getInlevelsAsync(int index, string type)
        {
            // await binds tighter than as, so the awaited collection is cast, not the task.
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.Inlevels, index) as InlevelsCollection;
        }

        private CoupledProductCollection getCoupledProducts(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.CoupledProducts, index) as CoupledProductCollection;
        }

        private async Task<CoupledProductCollection> getCoupledProductsAsync(int index, string type)
        {
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.CoupledProducts, index) as CoupledProductCollection;
        }

        private ProductBaseLangAttrsCollection getLangAttrs(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.LangAttrs, index) as ProductBaseLangAttrsCollection;
        }

        private async Task<ProductBaseLangAttrsCollection> getLangAttrsAsync(int index, string type)
        {
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.LangAttrs, index) as ProductBaseLangAttrsCollection;
        }

        private PriceCollection getPrices(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.Prices, index) as PriceCollection;
        }

        private async Task<PriceCollection> getPricesAsync(int index, string type)
        {
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.Prices, index) as PriceCollection;
        }

        private ProductInDiscountCollection getProductInDiscounts(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.ProductInDiscounts, index) as ProductInDiscountCollection;
        }

        private async Task<ProductInDiscountCollection> getProductInDiscountsAsync(int index, string type)
        {
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.ProductInDiscounts, index) as ProductInDiscountCollection;
        }

        private URLReferenceCollection getProductFiles(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.ProductFiles, index) as URLReferenceCollection;
        }

        private async Task<URLReferenceCollection> getProductFilesAsync(int index, string type)
        {
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.ProductFiles, index) as URLReferenceCollection;
        }

        private ProductPropertyRefinementCollection getProductPropertyRefinements(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.ProductPropertyRefinements, index) as ProductPropertyRefinementCollection;
        }

        private async Task<ProductPropertyRefinementCollection> getProductPropertyRefinementsAsync(int index, string type)
        {
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.ProductPropertyRefinements, index) as ProductPropertyRefinementCollection;
        }

        /// <summary>
        /// Re-reads the full refinement collection for the index and keeps only the parameters
        /// through GetParameters; the ProductPropertyRefinements subquery must return a collection,
        /// or the call on fullColl throws.
        /// </summary>
        private ProductPropertyRefinementCollection getParameters(int index, string type)
        {
            ProductPropertyRefinementCollection fullColl = getProductPropertyRefinements(index, type);
            ProductPropertyRefinementCollection parametersColl = fullColl.GetParameters();
            return parametersColl;
        }

        private async Task<ProductPropertyRefinementCollection> getParametersAsync(int index, string type)
        {
            ProductPropertyRefinementCollection fullColl = await getProductPropertyRefinementsAsync(index, type);
            ProductPropertyRefinementCollection parametersColl = fullColl.GetParameters();
            return parametersColl;
        }

        private ProductPropertyRefinementCollection getSelectableProps(int index, string type)
        {
            ProductPropertyRefinementCollection fullColl = getProductPropertyRefinements(index, type);
            ProductPropertyRefinementCollection selectableProps = fullColl.GetSelectableProps();
            return selectableProps;
        }

        /// <summary>
        /// Unlike getParametersAsync, the filtering step here is awaited as well, through
        /// GetSelectablePropsAsync.
        /// </summary>
        private async Task<ProductPropertyRefinementCollection> getSelectablePropsAsync(int index, string type)
        {
            ProductPropertyRefinementCollection fullColl = await getProductPropertyRefinementsAsync(index, type);
            ProductPropertyRefinementCollection selectableProps = await fullColl.GetSelectablePropsAsync();
            return selectableProps;
        }

        private ComponentGroupForProductCollection getComponentGroups(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.ComponentGroups, index) as ComponentGroupForProductCollection;
        }

        private async Task<ComponentGroupForProductCollection> getComponentGroupsAsync(int index, string type)
        {
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.ComponentGroups, index) as ComponentGroupForProductCollection;
        }

        private ExternalCategoryForProductCollection getExternalCategories(int index, string type)
        {
            return getBindCollection(getSubqueries(type), EnumProductBindCollection.ExternalCategories, index) as ExternalCategoryForProductCollection;
        }

        private async Task<ExternalCategoryForProductCollection> getExternalCategoriesAsync(int index, string type)
        {
            return await getBindCollectionAsync(getSubqueries(type), EnumProductBindCollection.ExternalCategories, index) as ExternalCategoryForProductCollection;
        }
    }
}
