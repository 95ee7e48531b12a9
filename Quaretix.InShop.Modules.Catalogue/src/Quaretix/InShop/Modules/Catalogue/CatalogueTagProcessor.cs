/*
 * Answers the catalogue's template tags: the collection tags LevelList and ProductList return item
 * collections, while the process tags GetLevel, GetProduct and LevelTree return a value. An item
 * tag finds its object as the current item of an enclosing collection, named by the identity
 * string the caller passes. Failing that, it falls back to the shop manager's current level or
 * product, which CatalogueActionProcessor sets. Property values come from propertyValue: Url
 * builds a friendly or native link, Name of a level uses ReadName, and any other property is read
 * by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules.Catalogue
{
    /// <summary>
    /// Processor of the catalogue's tags: LevelList (the sublevels of a level, of the current item
    /// of an enclosing level list, or of the catalogue's root) with its item GetLevel,
    /// ProductList (the products of a level: the one given, the current item of an enclosing level
    /// list, else the level shown) with its item
    /// GetProduct, and LevelTree (the tree of the catalogue for the category tree). An item tag
    /// writes the property Property of its item ("Url": the link of the item's page).
    /// </summary>
    public class CatalogueTagProcessor : IInShopModuleTagProcessor
    {
        private InShopModuleInfrastructure _infrastructure;

        /// <summary>
        /// Both shortcuts read _infrastructure on every call, so they fail until Initialize has
        /// stored a non-null infrastructure.
        /// </summary>
        private BusinessCore Core { get { return _infrastructure.BusinessCore; } }
        private IBaseShopManager SM { get { return _infrastructure.BaseShopManager; } }

        public bool RegisterTagProcessor() { return true; }

        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return infrastructure != null;
        }

        public List<InShopModuleTagInfo> GetSupportedTags()
        {
            InShopModuleTagInfo levelList = new InShopModuleTagInfo("LevelList", "Sublevels of a level", InShopModuleTagType.Collection);
            levelList.TagParameters.Add(new InShopModuleTagInfoParam("IncludeHidden", "Hidden levels too", "false", false));
            InShopModuleTagInfo getLevel = new InShopModuleTagInfo("GetLevel", "Property of a level", InShopModuleTagType.Process);
            getLevel.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Property written", "Name", false));
            InShopModuleTagInfo productList = new InShopModuleTagInfo("ProductList", "Products of a level", InShopModuleTagType.Collection);
            InShopModuleTagInfo getProduct = new InShopModuleTagInfo("GetProduct", "Property of a product", InShopModuleTagType.Process);
            getProduct.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Property written", "Name", false));
            InShopModuleTagInfo levelTree = new InShopModuleTagInfo("LevelTree", "Tree of the catalogue", InShopModuleTagType.Process);
            return new List<InShopModuleTagInfo> { levelList, getLevel, productList, getProduct, levelTree };
        }

        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return ProcessTag(null, tagName, parameters);
        }

        public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            switch (tagName.ToLowerInvariant())
            {
                case "getlevel":
                    // The enclosing collection's current item wins if it is a Level; otherwise the
                    // level shown in the shop manager is used, and with neither the tag writes
                    // null.
                    Level level = currentItem(parentIdentity) as Level ?? actualLevel();
                    return level == null ? null : propertyValue(level, parameters.GetValue("Property", "Name"));
                case "getproduct":
                    // The first non-null of the three candidates is taken; if it is not a
                    // SelectedProduct, the tag writes null even when a later candidate would have
                    // been one.
                    object item = currentItem(parentIdentity) as SelectedProduct ?? SM.CurrentProductItem ?? SM.ActualSelectedProduct;
                    SelectedProduct product = item as SelectedProduct;
                    return product == null ? null : propertyValue(product, parameters.GetValue("Property", "Name"));
                case "leveltree":
                    // A missing, zero or non-numeric IDRootLevel means the catalogue root; an
                    // unknown positive ID gives a null root and so a null result.
                    int idRoot = intParameter(parameters, "IDRootLevel");
                    Level root = idRoot > 0 ? Core.GetLevel(idRoot, false) : Core.GetLevelRoot();
                    int depth = intParameter(parameters, "LevelDepth");
                    // A LevelDepth of 0 or less becomes 99, e.g. 3 stays 3 while an absent value
                    // gives 99.
                    return root == null ? null : root.ChildLevels.GetTree(depth > 0 ? depth : 99);
                default:
                    throw new EInShopModuleTagIsNotExists(tagName);
            }
        }

        public IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            return GetCollection(tagName, null, parameters);
        }

        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            switch (tagName.ToLowerInvariant())
            {
                case "levellist":
                    // Nested inside another LevelList, this lists the sublevels of that list's
                    // current level; RootLevel is read only when there is no such enclosing level.
                    Level parent = currentItem(Identity) as Level;
                    if (parent == null)
                    {
                        int idRoot = intParameter(parameters, "RootLevel");
                        parent = idRoot > 0 ? Core.GetLevel(idRoot, false) : Core.GetLevelRoot();
                    }
                    if (parent == null)
                        return null;
                    // Only the text "true", in any case, includes hidden levels; a missing
                    // parameter or "1" does not.
                    bool includeHidden = string.Equals(Convert.ToString(parameters["IncludeHidden"]), "true", StringComparison.OrdinalIgnoreCase);
                    List<object> levels = new List<object>();
                    LevelCollection children = parent.ChildLevels;
                    for (int i = 0; i < children.Count; i++)
                    {
                        Level child = (Level)children[i];
                        if (includeHidden || !child.Hidden)
                            levels.Add(child);
                    }
                    return new ItemCollection(levels);
                case "productlist":
                    int idLevel = intParameter(parameters, "Level");
                    // An explicit positive Level wins; otherwise the current item of the
                    // collection registered for GetLevel is used, then the level shown. The ?:
                    // binds loosest here, so the whole ?? chain is its else branch.
                    Level level = idLevel > 0 ? Core.GetLevel(idLevel, false) : currentItem(SM.GetCollectionIdentity("GetLevel")) as Level ?? actualLevel();
                    if (level == null)
                        return null;
                    return new SelectedProductCollection(Core, "ProductsInLevel", level);
                default:
                    throw new EInShopModuleTagIsNotExists(tagName);
            }
        }

        private object currentItem(string identity)
        {
            // No identity means a top-level tag, so there is no enclosing collection to ask.
            if (string.IsNullOrEmpty(identity))
                return null;
            IInShopCollection collection = SM.GetCollectionByKey(identity);
            return collection == null ? null : collection.CurrentItem();
        }

        private Level actualLevel()
        {
            // An ID of 0 or less means no level is shown yet, and null is returned without a
            // lookup.
            int id = SM.ActualLevelID;
            return id > 0 ? Core.GetLevel(id, false) : null;
        }

        private static int intParameter(InShopModuleParametersTable parameters, string name)
        {
            // Accepts a boxed int directly and otherwise parses its text; null, missing or
            // non-numeric values give 0, e.g. "12" is 12 and "abc" is 0.
            object value = parameters == null ? null : parameters[name];
            int result;
            if (value is int)
                return (int)value;
            return value != null && int.TryParse(Convert.ToString(value), out result) ? result : 0;
        }

        /// <summary>
        /// The link of the page of an item ("~/scripts/shop.aspx?action=..." from the application's
        /// root).
        /// </summary>
        internal static string PageUrl(string action, string parameter, int id)
        {
            string app = HttpRuntime.AppDomainAppVirtualPath;
            // Outside a hosted app, or at the site root, the virtual path is empty or "/", and the
            // trim below then leaves no prefix. Example: "/shop" with DoChangeLevel, level, 5
            // gives "/shop/scripts/shop.aspx?action=DoChangeLevel&level=5".
            if (string.IsNullOrEmpty(app))
                app = "/";
            return app.TrimEnd('/') + "/scripts/shop.aspx?action=" + action + "&" + parameter + "=" + id;
        }

        /// <summary>
        /// The friendly URL of the object's page, when the shop has the friendly-URL module and the
        /// object a friendly name; else null.
        /// </summary>
        private string friendlyUrl(ISObjectBase item)
        {
            IFriendlyURLManager manager = Core.FriendlyUrlManager ?? FriendlyURLManagerAccessor.Current;
            string url;
            // A missing or disabled manager, a refused object or an empty URL all yield null,
            // letting propertyValue fall back to PageUrl.
            if (manager == null || !manager.Enabled || !manager.CreateFriendlyURLForObject(item, false, null, null, _infrastructure, true, out url) || string.IsNullOrEmpty(url))
                return null;
            return url;
        }

        private object propertyValue(object item, string property)
        {
            Level level = item as Level;
            SelectedProduct product = item as SelectedProduct;
            // Url is tried as a friendly URL first and then as the native action link: a level
            // links through DoChangeLevel by IDLevel, a product through DoViewProductDetail by
            // IDProduct.
            if (string.Equals(property, "Url", StringComparison.OrdinalIgnoreCase))
                return friendlyUrl(level != null ? (ISObjectBase)level : product.Product) ?? (level != null ? PageUrl("DoChangeLevel", "level", level.IDLevel) : PageUrl("DoViewProductDetail", "ProductID", product.IDProduct));
            if (string.Equals(property, "Name", StringComparison.OrdinalIgnoreCase) && level != null)
                return level.ReadName();
            // For a product, the wrapped Product is searched first and the SelectedProduct itself
            // second, both ignoring case; a name found on neither throws ArgumentException.
            object target = product != null ? (object)product.Product : item;
            PropertyInfo pi = target.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (pi == null && product != null)
                pi = item.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (pi == null)
                throw new ArgumentException("Unknown property " + property + " of " + target.GetType().Name);
            // The value is read from whichever object declares the property, so a property found
            // only on the wrapper is read from the wrapper.
            return pi.GetValue(pi.DeclaringType.IsInstanceOfType(target) ? target : item, null);
        }
    }
}
