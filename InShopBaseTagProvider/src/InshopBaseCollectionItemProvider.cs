using System;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Base of the item tags of collection tags (GetProduct in ProductList, GetLevel in
    /// LevelList...): the processor is asked with the identity of the collection the tag is in,
    /// and writes the value of its current item.
    /// </summary>
    public class InshopBaseCollectionItemProvider : InShopBaseTagProvider
    {
        private string _parentCollectionType;

        /// <summary>
        /// The collection tag this item belongs to: the name of a collection tag or of its item
        /// tag (GetXXX); by default the tag's own name, so an item tag finds its list through the
        /// lists of other items it stands in. A list of which none matches: the nearest one.
        /// </summary>
        public virtual string ParentCollectionType
        {
            get { return _parentCollectionType ?? Type; }
            set { _parentCollectionType = value; }
        }

        private static bool matches(InShopBaseCollectionTagProvider collection, string collectionType)
        {
            if (string.IsNullOrEmpty(collectionType) || string.Equals(collection.Type, collectionType, StringComparison.OrdinalIgnoreCase))
                return true;
            foreach (string item in (collection.CollectionItem ?? string.Empty).Split(';'))
                if (string.Equals(item.Trim(), collectionType, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// Identity of the collection this tag is an item of; empty outside collections.
        /// </summary>
        protected string GetParentCollectionIdentity()
        {
            string collectionType = ParentCollectionType;
            InShopBaseCollectionTagProvider nearest = null;
            for (Control c = Parent; c != null; c = c.Parent)
            {
                InShopBaseCollectionTagProvider collection = c as InShopBaseCollectionTagProvider;
                if (collection == null || string.IsNullOrEmpty(collection._TAGIDENT))
                    continue;
                if (matches(collection, collectionType))
                    return collection._TAGIDENT;
                if (nearest == null)
                    nearest = collection;
            }
            return nearest == null ? string.Empty : nearest._TAGIDENT;
        }

        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            string parentIdentity = GetParentCollectionIdentity();
            if (string.IsNullOrEmpty(parentIdentity))
                return SM.ProcessTag(tagName, parameters);
            return SM.ProcessTag(parentIdentity, tagName, parameters);
        }
    }
}
