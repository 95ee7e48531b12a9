using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Base of the collection tags (&lt;shop:ProductList&gt;, &lt;shop:LevelList&gt;...): the shop manager
    /// opens the collection of the tag's processor (ProcessCollectionTag) and the tag's body
    /// (TagBody) is instantiated once for every item of the current page, with that item current,
    /// so the item tags inside (GetProduct, GetLevel...) write its values. Optionally the written
    /// list is kept in the shop's cache (getTagCachingMode).
    /// </summary>
    [ParseChildren(true, "TagBody")]
    [PersistChildren(false)]
    [ControlBuilder(typeof(ControlBuilder))]
    public class InShopBaseCollectionTagProvider : InShopBaseTagProvider, INamingContainer
    {
        /// <summary>
        /// How the written list is cached: Disabled never; Manual always (unless the tag refuses
        /// the items); Automatic when the tags inside allow it (CollectionTagCachingContext).
        /// </summary>
        public enum EnumTagCachingMode
        {
            Disabled = 0,
            Manual = 1,
            Automatic = 2
        }

        /// <summary>
        /// A written list in the cache: its HTML, the IDs of its items and when it was made.
        /// </summary>
        [Serializable]
        public class CachedCollectionTag
        {
            public string Key;
            public DateTime CreationTime;
            public List<int> IDList;
            public string Html;
        }

        /// <summary>Identity (key in the shop manager's collection table) of the opened collection.</summary>
        protected string identity;
        protected IInShopCollection DataSource;
        protected string _noCacheReason;

        private int _pageSize;
        private int _pageIdx = 1;
        private int _pageCount;
        private string _cacheKey;
        private CachedCollectionTag _cached;

        [Browsable(false), PersistenceMode(PersistenceMode.InnerDefaultProperty), TemplateContainer(typeof(Container))]
        public ITemplate TagBody { get; set; }

        /// <summary>Name of the item tag (several separated by ';').</summary>
        public virtual string CollectionItem { get { return string.Empty; } }

        /// <summary>Action of a click on an item (DoChangeLevel, DoViewProductDetail...).</summary>
        public virtual string CollectionAction { get { return string.Empty; } }

        /// <summary>Action of the pager of this list.</summary>
        public virtual string PagerAction { get { return CollectionAction; } }

        /// <summary>Action of the list this one belongs to.</summary>
        public virtual string ParentCollectionAction { get { return string.Empty; } }

        /// <summary>Items on a page; 0 means all on one page.</summary>
        public virtual int PageSize { get { return _pageSize; } set { _pageSize = value; } }

        /// <summary>Page shown (from 1).</summary>
        public int PageIdx { get { return _pageIdx; } set { _pageIdx = value; } }

        public int PageCount { get { return _pageCount; } set { _pageCount = value; } }

        /// <summary>Identity of the collection the tag opened (the item tags inside ask for it).</summary>
        public string _TAGIDENT { get { return identity; } }

        /// <summary>
        /// Identity handed to the processor with the collection (of the list this one depends on);
        /// empty for an independent list.
        /// </summary>
        protected virtual string GetCollectionIdentity()
        {
            return string.Empty;
        }

        /// <summary>
        /// Opens the collection: identity, DataSource and the paging.
        /// </summary>
        protected virtual void DoProcessCollectionTag()
        {
            InshopCollectionItem collItem;
            identity = SM.ProcessCollectionTag(Type, CollectionItem, GetCollectionIdentity() ?? string.Empty, SM.GetTagParams(this), out collItem);
            if (collItem != null)
            {
                DataSource = collItem.Collection;
                PageCount = collItem.PageCount;
                PageSize = collItem.PageSize;
                PageIdx = collItem.PageIndex;
            }
        }

        /// <summary>Publishes the current item (e.g. SM.CurrentProductItem).</summary>
        protected virtual void SetCurrentItem(IInShopCollection DataSource)
        {
        }

        protected virtual void ResetCurrentItem()
        {
        }

        /// <summary>Where the items are added.</summary>
        protected virtual ControlCollection GetTopControl()
        {
            return Controls;
        }

        #region caching

        protected virtual EnumTagCachingMode getTagCachingMode()
        {
            return EnumTagCachingMode.Disabled;
        }

        protected virtual CollectionTagCachingContext createTagCachingContext()
        {
            return new CollectionTagCachingContext();
        }

        /// <summary>Which level the cached list belongs to.</summary>
        protected virtual EnumCachingByLevel getCachingForLevel(EnumTagCachingMode cachingMode)
        {
            return EnumCachingByLevel.CurrentLevel;
        }

        /// <summary>Whether the whole query (not its hash) is part of the cache key.</summary>
        protected virtual bool isFullQueryInCacheKeyRequired()
        {
            return false;
        }

        /// <summary>
        /// Key of the cached list: tag, query of the collection, page, level, language, currency
        /// and the user's account group.
        /// </summary>
        protected virtual string getMainCacheHashCode(IInShopCollection data, EnumCachingByLevel forCurrentLevel)
        {
            string query = string.Empty;
            Quaretix.InShop.BusinessLayer.BasicCollection bc = data as Quaretix.InShop.BusinessLayer.BasicCollection;
            if (bc != null && bc.UsedQuery != null)
                query = isFullQueryInCacheKeyRequired() ? bc.UsedQuery : bc.UsedQuery.GetHashCode().ToString();
            string level;
            switch (forCurrentLevel)
            {
                case EnumCachingByLevel.None:
                    level = string.Empty;
                    break;
                case EnumCachingByLevel.FirstLevelOfCurrentLevel:
                    Quaretix.InShop.BusinessLayer.Level current = SM.ActualLevelID > 0 ? SM.BusinessCore.GetLevel(SM.ActualLevelID) : null;
                    level = "F" + (current != null && current.FirstLevel != null ? current.FirstLevel.IDLevel : SM.ActualLevelID);
                    break;
                case EnumCachingByLevel.CategorizationLevels:
                    level = "C" + SM.ActualCategorizationID;
                    break;
                default:
                    level = "L" + SM.ActualLevelID;
                    break;
            }
            int idAccount = SM.BusinessCore.UserSession != null ? SM.BusinessCore.UserSession.IDAccount : 0;
            return string.Join("|", Type, query, PageIdx.ToString(), PageSize.ToString(), level,
                SM.ActualLanguageID.ToString(), SM.ActualCurrencyID.ToString(), idAccount.ToString());
        }

        /// <summary>
        /// Whether a cached list must be made again: when the collection's data changed after it
        /// was cached. updateCache: the list is valid, only its time is to be renewed.
        /// </summary>
        protected virtual bool getIsRefreshRequired(CachedCollectionTag cachedData, out bool updateCache)
        {
            updateCache = false;
            Quaretix.InShop.BusinessLayer.BasicCollection bc = DataSource as Quaretix.InShop.BusinessLayer.BasicCollection;
            if (bc != null && bc.CacheExpirationTime > cachedData.CreationTime)
            {
                _noCacheReason = "data changed";
                return true;
            }
            return false;
        }

        /// <summary>Whether a list of these items may not be cached.</summary>
        protected virtual bool isSaveToCacheDisabled(List<int> idList)
        {
            return false;
        }

        private static int getItemID(object item)
        {
            if (item == null)
                return 0;
            System.Type t = item.GetType();
            PropertyInfo pi = t.GetProperty("IDProduct") ?? t.GetProperty("ID" + t.Name) ?? t.GetProperty("ID");
            if (pi == null)
                return 0;
            try
            {
                return Convert.ToInt32(pi.GetValue(item, null));
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion

        /// <summary>
        /// Opens the collection and instantiates the body for each item of the page, making the
        /// tags inside compute their values while their item is current.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (SM == null)
                return;
            EnumTagCachingMode cachingMode = getTagCachingMode();
            DoProcessCollectionTag();
            ControlCollection top = GetTopControl();
            if (DataSource == null)
                return;

            CollectionTagCachingContext context = null;
            if (cachingMode != EnumTagCachingMode.Disabled && !SM.IsCachePartDisabled(Type))
            {
                _cacheKey = getMainCacheHashCode(DataSource, getCachingForLevel(cachingMode));
                CachedCollectionTag cached = SM.LoadDataFromCache(typeof(CachedCollectionTag), _cacheKey.GetHashCode(), 0, SM.ActualLanguageID) as CachedCollectionTag;
                if (cached != null && cached.Key == _cacheKey)
                {
                    bool updateCache;
                    if (!getIsRefreshRequired(cached, out updateCache))
                    {
                        if (updateCache)
                        {
                            cached.CreationTime = DateTime.Now;
                            SM.SaveDataToCache(_cacheKey.GetHashCode(), cached, 0, SM.ActualLanguageID);
                        }
                        top.Add(new LiteralControl(cached.Html));
                        _cacheKey = null;
                        removeNestedCollection();
                        return;
                    }
                }
                context = createTagCachingContext();
            }

            ITagCachingContext previousContext = SM.TagCachingContext;
            if (context != null)
                SM.TagCachingContext = context;
            List<int> idList = new List<int>();
            try
            {
                int first = DataSource.RecNo;
                int count = PageSize > 0 ? PageSize : DataSource.Count;
                for (int i = first; i < first + count && i < DataSource.Count; i++)
                {
                    DataSource.RecNo = i;
                    idList.Add(getItemID(DataSource.CurrentItem()));
                    SetCurrentItem(DataSource);
                    Container item = new Container(Page);
                    if (TagBody != null)
                        TagBody.InstantiateIn(item);
                    top.Add(item);
                    EnsureChildControlsRecursive(item);
                }
            }
            finally
            {
                ResetCurrentItem();
                if (context != null)
                    SM.TagCachingContext = previousContext;
            }

            if (_cacheKey != null)
            {
                if ((cachingMode == EnumTagCachingMode.Automatic && !context.IsCachingPossible) || isSaveToCacheDisabled(idList))
                    _cacheKey = null;
                else
                    _cached = new CachedCollectionTag { Key = _cacheKey, CreationTime = DateTime.Now, IDList = idList };
            }
            removeNestedCollection();
        }

        /// <summary>
        /// A list inside another list is opened again for every item of the outer one: its record
        /// leaves the shop manager's table when done, so the outer list is the actual one again.
        /// A finished independent list stays (for the pagers after it) but locked, so later lists
        /// do not take it for the list they depend on.
        /// </summary>
        private void removeNestedCollection()
        {
            if (string.IsNullOrEmpty(identity))
                return;
            if (FindControlRecursiveUp(Parent, typeof(InShopBaseCollectionTagProvider)) != null)
                SM.RemoveCollectionFromTable(identity);
            else
                SM.LockOrUnLockCollection(identity, true);
        }

        /// <summary>
        /// Writes the items (without a wrapping element); a list to be cached is kept with its HTML.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();
            if (_cached == null)
            {
                RenderContents(writer);
                return;
            }
            using (StringWriter sw = new StringWriter())
            {
                RenderContents(new HtmlTextWriter(sw));
                _cached.Html = sw.ToString();
            }
            writer.Write(_cached.Html);
            SM.SaveDataToCache(_cacheKey.GetHashCode(), _cached, 0, SM.ActualLanguageID);
        }
    }
}
