/*
 * Collects several ShopManager duties that share the instance's collection table, error lists and
 * front-end session. Collection members report on the most recently added CollectionTable entry
 * and its paging, and can push a collection's cache expiration forward from catalogue and
 * store-state update times, or attach a store-state patch instead. Error members append exceptions
 * to errorList or tagErrorList, log most of them to the database, and build readable detail text
 * from the inner-exception chain. Filter properties keep LayoutFilters and page size in
 * FrontEndSession, and several cache the first value read in a per-instance field behind a loaded
 * flag. Account filters combine disabling and allowing filters from the user's role, groups and
 * web.config into a NOT/AND/OR search-table tree that SetAdHocFilters turns into LayoutFilters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Controls;
using System.Text;
using Quaretix.InShop.Controls.ShopMenu;
using System.Web.SessionState;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Linq;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using DynamicDataContext = Quaretix.InShop.BusinessLayer.DynSql.DynamicDataContext;

namespace Quaretix.InShop.ShopManager
{
    public partial class ShopManager : IDisposable, IBaseShopManager
    {
        #region विभजेद Method

        //metoda plni ListControl z WebControl tabulkou InshopSelectTable.
        public void FillDataBoundControl(string name, ListControl boundControl, InshopSelectTable table, bool FirstItemSelectEnabled)
        {
            // Select stays true until a table row is marked as selected, and only then decides
            // whether the first item becomes the fallback selection at the end.
            bool Select = true;
            // The control binds the fixed member names "name" and "value", so each row of the
            // InshopSelectTable must expose members with those names.
            boundControl.DataSource = table;
            boundControl.DataTextField = "name";
            boundControl.DataValueField = "value";
            boundControl.DataBind();

            //vyberu vybranou volbu z tabulky CollectionType v zavislosti na prislusnem nazvu polozky
            for (int i = 0; i < table.Count; i++)
            {
                // Item i matches row i because DataBind has just created one list item per row, in
                // the same order. Every flagged row marks its item, so several rows flagged true
                // can leave several items selected where the control allows that.
                if (table[i].IsSelected)
                {
                    //nastav checked na vybrane volbe
                    boundControl.Items[i].Selected = true;
                    Select = false;
                }
            }

            // The non-short-circuit & gives the same result as && on two bools. For example, a
            // table with no IsSelected rows and FirstItemSelectEnabled true gets SelectedIndex 0,
            // while any flagged row leaves the selection as set in the loop.
            if (Select & FirstItemSelectEnabled) boundControl.SelectedIndex = 0;
        }
        #endregion
        #region Collections

        /// <summary>
        /// Exposes the collectionIDList field directly, with no copy and no null handling.
        /// </summary>
        public ArrayList CollectionIDList
        {
            get { return collectionIDList; }
            set { collectionIDList = value; }
        }

        /// <summary>
        /// Each call returns a new random GUID in its default hyphenated 36-character text form.
        /// </summary>
        public string GetUniqueKey()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Removal and lookup by key go straight to CollectionTable, which defines what happens
        /// with an unknown key.
        /// </summary>
        public void RemoveCollectionFromTable(string UK)
        {
            CollectionTable.Remove(UK);
        }

        public IInShopCollection GetCollectionByKey(string UniqueKey)
        {
            return CollectionTable.GetCollection(UniqueKey);
        }

        /// <summary>
        /// Forwards the lock flag unchanged: true asks CollectionTable to lock the keyed collection
        /// and false to unlock it.
        /// </summary>
        public void LockOrUnLockCollection(string UniqueKey, bool Lock)
        {
            CollectionTable.LockOrUnlock(UniqueKey, Lock);
        }

        public IInShopCollection GetCollectionByType(Type type)
        {
            return CollectionTable.GetCollectionByType(type);
        }

        /// <summary>
        /// withInheritedTypes is passed to CollectionTable as it is. The one-argument overload
        /// above calls CollectionTable's own one-argument method rather than this overload.
        /// </summary>
        public IInShopCollection GetCollectionByType(Type type, bool withInheritedTypes)
        {
            return CollectionTable.GetCollectionByType(type, withInheritedTypes);
        }

        /// <summary>
        /// The tagged and untagged variants both delegate to CollectionTable, which builds the
        /// identity string.
        /// </summary>
        public string GetCollectionIdentity(string tagName)
        {
            return CollectionTable.GetCollectionIdentity(tagName);
        }

        public string GetCollectionIdentity()
        {
            return CollectionTable.GetCollectionIdentity();
        }

        //actual product index in some LC (0 = not used, 1 = actualProduct, 2 = first etc.)
        public int ActualProductIndex
        {
            get { return _ActualProductIndex; }
            set { _ActualProductIndex = value; }
        }

        /// <summary>
        /// The Actual* members all read the last collection in CollectionTable. On an empty table
        /// they return a neutral value (0, null or TimeSpan.MinValue) instead of calling
        /// GetLastCollection.
        /// </summary>
        public int ActualCollectionItemsCount
        {
            get
            {
                if (CollectionTable.Count > 0) return CollectionTable.GetLastCollection().Count;
                else return 0;
            }
        }
        /// <summary>
        /// Null comes back both when there are no collections and when the last one is not a
        /// BasicCollection, so a caller cannot tell these cases apart.
        /// </summary>
        public string ActualCollectionUsedQuery
        {
            get
            {
                if (CollectionTable.Count > 0)
                {
                    BasicCollection BC = CollectionTable.GetLastCollection() as BasicCollection;
                    if (BC != null) return BC.UsedQuery; else return null;
                }
                else return null;
            }
        }
        /// <summary>
        /// TimeSpan.MinValue marks that no opening time is available, either because the table is
        /// empty or because the last collection is not a BasicCollection.
        /// </summary>
        public TimeSpan ActualCollectionTime
        {
            get
            {
                if (CollectionTable.Count > 0)
                {
                    BasicCollection BC = CollectionTable.GetLastCollection() as BasicCollection;
                    if (BC != null) return BC.OpeningTime; else return TimeSpan.MinValue;
                }
                else return TimeSpan.MinValue;
            }
        }


        // Attributes
        /// <summary>
        /// gets or sets index of currently selected item
        /// </summary>
        public int ActualCollectionItemIndex
        {
            set { CollectionTable.GetLastCollection().RecNo = value; }
            get
            {
                // RecNo is zero-based and the getter adds one, so a result of 1 means the first
                // record and 0 means there is no collection at all.
                if (CollectionTable.Count > 0) return CollectionTable.GetLastCollection().RecNo + 1;
                else return 0;
            }
        }
        public int ActualCollectionItemIndexOnPage
        {
            // Converts the one-based overall index into a position on the current page. For
            // example, index 23 on page 3 with page size 10 gives 23 - (2 * 10) = 3. With no
            // collections all three values are 0, and the result is 0.
            get { return ActualCollectionItemIndex - ((ActualCollectionPageIndex - 1) * ActualCollectionPageSize); }
        }
        /// <summary>
        /// The page count, size and index come from the last table record (GetLastRecord), not from
        /// the collection object itself.
        /// </summary>
        public int ActualCollectionPageCount
        {
            get
            {
                if (CollectionTable.Count > 0)
                    return CollectionTable.GetLastRecord().PageCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns the collection held by the last record, or null when the table is empty.
        /// </summary>
        public IInShopCollection ActualCollection { get { if (CollectionTable.Count > 0) return CollectionTable.GetLastRecord().Collection; else return null; } }

        /// <summary>
        /// Returns the negation of IsDesc for the first ordering whose constraint name matches
        /// case-insensitively. So it gives true when that constraint is currently sorted ascending,
        /// false when it is sorted descending, and false when no ordering matches or there are no
        /// collections.
        /// </summary>
        public bool IsSortDescendant(string Constraint)
        {
            bool SortDescendant = false;
            if (CollectionTable.Count > 0)
            {
                IInShopCollection col = CollectionTable.GetLastRecord().Collection;
                BasicCollection col1 = (col as BasicCollection);
                // Orderings are scanned in order and the first name match decides the result.
                // Later orderings on the same constraint are ignored.
                OrderingSet sortings = col1.DynamicSql.Ordering;
                for (int i = 0; i < sortings.Count; i++)
                    if (string.Compare(sortings[i].Constraint.Name, Constraint, true) == 0) return (!sortings[i].IsDesc);
            }
            return SortDescendant;
        }

        /// <summary>
        /// Page size and page index follow the same empty-table rule as the other record properties
        /// and return 0 when there is nothing to read.
        /// </summary>
        public int ActualCollectionPageSize
        {
            get
            {
                if (CollectionTable.Count > 0)
                    return CollectionTable.GetLastRecord().PageSize;
                else
                    return 0;
            }
        }

        public int ActualCollectionPageIndex
        {
            get
            {
                if (CollectionTable.Count > 0)
                    return CollectionTable.GetLastRecord().PageIndex;
                else
                    return 0;
            }
        }

        #region Cache Methods

        /// <summary>
        /// Moves collection.CacheExpirationTime forward and never back. It first uses the catalogue
        /// update time for the level. For store-state changes it either advances the expiration
        /// again, when a stock-based filter is applied, or leaves the expiration alone and adds a
        /// StoreStatePatchCollection carrying the invalidation window.
        /// </summary>
        public void OverrideCacheOnProductsCollection(int IDLevel, bool checkStoreStateChanges, BasicCollection collection)
        {
            DateTime? storeStateUpdateTime = default(DateTime?);
            DateTime? catalogUpdateTime = default(DateTime?);

            ShopManager sm = this;
            if (null != sm)
            {
                //klice pro katalog
                catalogUpdateTime = sm.GetCatalogUpdateTimeForLevel(IDLevel);
                // A missing catalogue time leaves the expiration untouched. Otherwise only a later
                // time wins: an expiration of 10:00 with a catalogue update at 10:05 becomes
                // 10:05, while an update at 09:50 changes nothing.
                if (catalogUpdateTime.HasValue)
                {
                    if (catalogUpdateTime.Value > collection.CacheExpirationTime)
                    {
                        collection.CacheExpirationTime = catalogUpdateTime.Value;
                    }
                }
                //klice pro sklad - pokud je aplikovan filtr na sklad, nebo pokud checkStoreStateChanges je true
                bool appliedDynInStoreFilter = getIsDynamicInStoreFilterApplied(collection);
                // The store-state time is fetched only when the caller asks for it or a stock
                // constraint is filtered. Otherwise it stays null and the whole store-state block
                // below is skipped.
                if (checkStoreStateChanges || appliedDynInStoreFilter)
                {
                    storeStateUpdateTime = sm.GetStoreStateUpdateTimeForLevel(IDLevel);
                }
                // The comparison uses the expiration as it stands after the catalogue step, so a
                // catalogue time later than the store time already keeps this branch from running.
                if (storeStateUpdateTime.HasValue && storeStateUpdateTime.Value > collection.CacheExpirationTime)
                {
                    // pokud je na skladove stavy zavisli filtr, pak staci provest cele refreshnuti
                    if (appliedDynInStoreFilter)
                    {
                        // A filter on stock values can change which products match, so the store
                        // time is treated like a catalogue change and simply becomes the new
                        // expiration.
                        collection.CacheExpirationTime = storeStateUpdateTime.Value;
                    }
                    else
                    {
                        // Without a Page there is no application state to read, so no patch is
                        // added and the expiration stays as it was.
                        if (Page != null)
                        {
                            // cas posledni zmeny v tabulce stavu skladu StoreState
                            DateTime lastStoreStateUpdateTime = Quaretix.InShop.Misc.General.StaticFunctions.ConvertToDateTime(Page.Application["StoreStateUpdateTime"], DateTime.MinValue);
                            // Takes the later of the application-wide "StoreStateUpdateTime" value
                            // and the level's own store time. A missing or unconvertible
                            // application value counts as DateTime.MinValue, and HasValue is
                            // already guaranteed by the enclosing condition.
                            if (storeStateUpdateTime.HasValue && storeStateUpdateTime.Value > lastStoreStateUpdateTime) lastStoreStateUpdateTime = storeStateUpdateTime.Value;

                            // cas posledni validace
                            bool updateRequired = (lastStoreStateUpdateTime > collection.CacheExpirationTime);

                            // lastStoreStateUpdateTime is at least the level's store time, which
                            // already exceeds the expiration here, so this check holds whenever
                            // this point is reached.
                            if (updateRequired)
                            {
                                // nastaveni asociovane kolekce
                                DateTime lastInvalidationTime = Quaretix.InShop.Misc.General.StaticFunctions.ConvertToDateTime(Page.Application["LastStoreStateUpdateTime"], lastStoreStateUpdateTime);
                                // The patch is set to load when the parent collection is fetched
                                // (loadOnParentGetCollection). Its window runs from
                                // lastStoreStateUpdateTime to the application's
                                // "LastStoreStateUpdateTime", and it falls back to
                                // lastStoreStateUpdateTime when that entry is missing or cannot be
                                // converted.
                                PatchCollection patch = new StoreStatePatchCollection(
                                    collection, typeof(StoreStatePatchCollection), string.Empty, PatchCollection.LoadingModeEnum.loadOnParentGetCollection);
                                patch.FirstInvalidationTime = lastStoreStateUpdateTime;
                                patch.LastInvalidationTime = lastInvalidationTime;
                                patch.RemovingEnabled = false;
                                collection.AddPatchCollection(patch);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether any of the five stock-related constraint names is applied, through
        /// IsAppliedAnyConstrLowercase, either in the collection's view filter or in its dynamic
        /// SQL filter.
        /// </summary>
        private bool getIsDynamicInStoreFilterApplied(BasicCollection coll)
        {
            WhereFilterValue wfv = null;
            string[] constrArray = new string[] {
                "amountinstore", "onstorecombine", "onstoreamount", "onstorecombinesubtract", "onstoreamountsubtract"
            };

            // The view filter is checked first, and the dynamic SQL filter is only consulted when
            // the view filter has no match.
            wfv = coll.ViewFilter.FilterRoot.IsAppliedAnyConstrLowercase(constrArray);
            if (wfv != null) { return true; }

            wfv = coll.DynamicSql.FilterRoot.IsAppliedAnyConstrLowercase(constrArray);
            if (wfv != null) { return true; }

            return false;
        }

        #endregion
        #endregion

        #region Errors

        //zpracovani chyb

        public ErrorList ErrorList { get { return errorList; } }
        /// <summary>
        /// TagErrorList is filled only by SetLastTagError and is kept separate from ErrorList.
        /// Nothing added to it is logged to the database here.
        /// </summary>
        public ErrorList TagErrorList { get { return tagErrorList; } }

        /// <summary>
        /// Vrací první chybu v poli chyb, nastaveném metodou <see cref="SetLastError(Exception)"/> nebo <see cref="SetLastError(Exception, string, ArrayList)"/>
        /// </summary>
        public Error GetFirstError()
        {
            // Returns null while errorList has never been created, and otherwise leaves the choice
            // of first entry to ErrorList.
            Error res = null;
            if (errorList != null) res = errorList.GetFirstError();
            return res;
        }
        /// <summary>
        /// Vrací poslední chybu v poli chyb, nastaveném metodou <see cref="SetLastError(Exception)"/> nebo <see cref="SetLastError(Exception, string, ArrayList)"/>
        /// </summary>
        public Error GetLastError()
        {
            Error res = null;
            if (errorList != null) res = errorList.GetLastError();
            return res;
        }

        /// <summary />
        public void SetLastError(Exception lastException)
        {
            // The one-argument overload always requests database logging.
            SetLastError(lastException, true);
        }

        /// <summary>
        /// Nastaví poslední chybu hlášenou v systému a vloží ji do pole chyb.
        /// </summary>
        /// <param name="lastException"></param>
        /// <param name="LogToTB"></param>
        public void SetLastError(Exception lastException, bool LogToTB)
        {
            // This overload creates the list on first use. A null argument then clears every
            // recorded error and logs nothing, while any other exception is appended and is logged
            // only when LogToTB is true. The overloads below use errorList as it is.
            if (errorList == null) errorList = new ErrorList();
            //nastav posledni chybu
            if (lastException == null) errorList.Clear();
            else
            {
                errorList.Add(lastException);
                if (LogToTB) LogToDB(lastException);
            }
        }

        /// <summary>
        /// Nastaví poslední chybu hlášenou v systému a vloží ji do pole chyb, z listu tagu 404.
        /// </summary>
        /// <param name="lastException"></param>
        public void SetLastTagError(Exception lastException)
        {
            // Appends directly, without a null check on the argument and without database logging.
            tagErrorList.Add(lastException);
        }
        /// <summary>
        /// Nastaví poslední chybu hlášenou v systému a vloží ji do pole chyb.
        /// </summary>
        /// <param name="error"></param>
        public void SetLastError(Error error)
        {
            // A null Error clears the list, and any other Error is appended and always logged.
            if (error == null) errorList.Clear();
            else
            {
                errorList.Add(error);
                LogToDB(error);
            }
        }
        /// <summary>
        /// Nastaví poslední chybu hlášenou v systému a její zpátvní zobrazení v uživatelském měřítku.
        /// </summary>
        public void SetLastError(Exception lastException, string userMessage)
        {
            // The list stores the exception together with the message, and a separate Error with
            // the same exception and message is built only to be passed to LogToDB.
            errorList.Add(lastException, userMessage);
            Error err = new Error(lastException, userMessage, null);
            LogToDB(err);
        }
        /// <summary>
        /// Nastaví poslední chybu hlášenou v systému a její zpátvní zobrazení v uživatelském měřítku.
        /// </summary>
        public void SetLastError(Exception lastException, ArrayList userArray)
        {
            // Same pattern as the message overload, except the Error is built with a null message
            // and the given user array.
            errorList.Add(lastException, userArray);
            Error err = new Error(lastException, null, userArray);
            LogToDB(err);
        }
        /// <summary>
        /// Nastaví poslední chybu hlášenou v systému a její zpátvní zobrazení v uživatelském měřítku.
        /// </summary>
        public void SetLastError(Exception lastException, string userMessage, ArrayList userArray)
        {
            // Here both the message and the array go into the list entry and into the logged
            // Error.
            errorList.Add(lastException, userMessage, userArray);
            Error err = new Error(lastException, userMessage, userArray);
            LogToDB(err);
        }

        /// <summary>
        /// Builds or extends an Error through ref without adding it to errorList or logging it. exc
        /// is used only when a new Error is created. For example, starting from null and calling
        /// with "a" and then "b" gives one Error with the first call's exception and UserArray
        /// ["a", "b"].
        /// </summary>
        public void UpdateLastError(ref Error error, Exception exc, string userArrayItem)
        {
            if (error == null)
            {
                error = new Error();
                error.LastException = exc;
            }

            if (error.UserArray == null) error.UserArray = new ArrayList();
            error.UserArray.Add(userArrayItem);
        }

        /// <summary>
        /// Removing an existing key before Add turns the call into an overwrite, because
        /// Hashtable.Add throws on a duplicate key. A null tableKey makes Hashtable throw.
        /// </summary>
        public void UpdateLastError(ref Error error, Exception exc, Object tableKey, object tableValue)
        {
            if (error == null)
            {
                error = new Error();
                error.LastException = exc;
            }

            if (error.UserTable == null) error.UserTable = new Hashtable();
            if (error.UserTable.Contains(tableKey)) error.UserTable.Remove(tableKey);
            error.UserTable.Add(tableKey, tableValue);
        }

        /// <summary>
        /// Vrací podrobný popis chyby.
        /// </summary>
        /// <param name="ex">chyba, pro kterou se požadují podrobnosti</param>
        /// <returns></returns>
        private string GetDetailException(Exception ex)
        {
            // Walks the exception chain from the outermost exception inward. For each level it
            // writes the message, the stack trace when there is one, and an "Extra details"
            // header. It then adds either the Data entries or, when Data is empty, the page's
            // template control text and the exception's full ToString. Any failure while
            // formatting is swallowed and the text built so far is returned, and a null ex gives
            // an empty string.
            string details = string.Empty;
            Exception InnerException = ex; // propagace vnitrnich chyb
            try
            {
                while (InnerException != null)
                {
                    if (InnerException.StackTrace != null)
                        details += "\nError Message:" + InnerException.Message.ToString() + "\nStack Trace:" + InnerException.StackTrace.ToString();
                    else
                        details += "\nError Message:" + InnerException.Message.ToString();
                    details += "\nExtra details:\n";
                    // When an exception carries Data entries, only those key/value pairs are
                    // written for that level, and its ToString text is left out.
                    if (InnerException.Data != null && InnerException.Data.Count > 0)
                    {
                        foreach (DictionaryEntry item in InnerException.Data)
                            details += string.Format("Variable '{0}' has value: {1}\n", item.Key, item.Value);

                    }
                    else
                    {
                        if (Page != null && Page.TemplateControl != null)
                            // info o runtime Control
                            details += Page.TemplateControl.ToString();
                        details += InnerException.ToString();
                    }
                    // Moving to the inner exception ends the loop after the innermost exception.
                    InnerException = InnerException.InnerException;
                }
            }
            catch { }
            return details;
        }


        /// <summary>
        /// Vrací podrobný popis chyby.
        /// </summary>
        /// <param name="error">chyba, pro kterou se požadují podrobnosti</param>
        /// <returns></returns>
        public string GetDetailError(Error error)
        {
            // Places the user array and the user message ahead of the exception details, each
            // followed by blank lines. error must not be null, because its LastException is read
            // first.
            string strError = GetDetailException(error.LastException);
            StringBuilder sb = null;

            if (error.UserArray != null && error.UserArray.Count > 0)
            {
                sb = new StringBuilder();
                sb.Append("Uživatelské pole:\r\n");
                // The foreach casts each UserArray item to string, so a non-string item throws
                // InvalidCastException.
                foreach (string item in error.UserArray)
                {
                    sb.Append(item + "\r\n");
                }
                sb.Append("\r\n\r\n");
            }

            if (!string.IsNullOrEmpty(error.UserMessage))
            {
                if (sb == null) sb = new StringBuilder();
                sb.Append("Uživatelská zpráva:\r\n");
                sb.Append(error.UserMessage + "\r\n");
                sb.Append("\r\n\r\n");
            }

            // When the error has neither a user array nor a user message, the exception text is
            // returned on its own.
            if (sb == null) return strError;
            else return sb.ToString() + strError;
        }

        #endregion

        #region Messages

        /// <summary>
        /// gets or sets system message
        /// </summary>
        public object SystemMessage
        {
            // Stores any object; nothing here restricts its type.
            get { return _SystemMessage; }
            set { _SystemMessage = value; }
        }

        /// <summary>
        /// gets or sets system message constants
        /// </summary>
        public Hashtable SystemMessageConsts
        {
            get { return _SystemMessageConsts; }
            set
            {
                // Before the first set, the getter returns whatever the field already holds.
                _SystemMessageConsts = value;
                // initializes system message if set to null
                if (_SystemMessageConsts == null) _SystemMessageConsts = new Hashtable();
            }
        }

        #endregion

        #region Filters

        /// <summary>
        /// gets or sets LayoutFilters
        /// uses permanent available storage
        /// </summary>
        public LayoutFilters FullTimeFilters
        {
            // Does not cache in a field: each read goes to FrontEndSession. The first read stores
            // an empty LayoutFilters under "FullTimeFilters" and returns that same instance.
            // Without a session the result is null.
            get
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["FullTimeFilters"] != null)
                        return (LayoutFilters)FrontEndSession["FullTimeFilters"];
                    else
                    {
                        FrontEndSession.Add("FullTimeFilters", new LayoutFilters());
                        return (LayoutFilters)FrontEndSession["FullTimeFilters"];
                    }
                }
                else
                    return null;
            }
            // Assigning null while no entry exists still adds a null entry, and the next get
            // treats null as missing and replaces it with an empty LayoutFilters. Without a
            // session the value is dropped.
            set
            {
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["FullTimeFilters"] != null)
                        FrontEndSession["FullTimeFilters"] = value;
                    else
                        FrontEndSession.Add("FullTimeFilters", value);
                }
            }
        }
        /// <summary>
        /// gets or sets currently applied filters
        /// can preserve state for a short time
        /// </summary>
        public LayoutFilters AppliedFilters
        {
            get
            {
                // The session is read only once per instance, and later reads return the cached
                // field even if the session entry changes. The loaded flag is also set when there
                // is no session, so null stays cached.
                if (!_AppliedFiltersLoaded)
                {
                    if (FrontEndSession != null)
                    {
                        if (FrontEndSession["AppliedFilters"] != null)
                            _AppliedFilters = (LayoutFilters)FrontEndSession["AppliedFilters"];
                        else
                        {
                            FrontEndSession.Add("AppliedFilters", new LayoutFilters());
                            _AppliedFilters = (LayoutFilters)FrontEndSession["AppliedFilters"];
                        }
                    }
                    else
                        _AppliedFilters = null;
                    _AppliedFiltersLoaded = true;
                }
                return _AppliedFilters;
            }
            set
            {
                // The setter updates the cached field and the session together, so later reads on
                // this instance see the new value without going back to the session.
                _AppliedFilters = value;
                _AppliedFiltersLoaded = true;
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["AppliedFilters"] != null)
                        FrontEndSession["AppliedFilters"] = value;
                    else
                        FrontEndSession.Add("AppliedFilters", value);
                }
            }
        }
        /// <summary>
        /// gets or sets currently applied max count of the items
        /// preserveing and getting state out of the session
        /// </summary>
        public int CountItemsOnPage
        {
            get
            {
                // Also read once per instance. int.MinValue means no page size has been stored,
                // whether the session lacks the key or there is no session at all.
                if (!_CountItemsOnPage.HasValue)
                {
                    if (FrontEndSession != null)
                    {
                        if (FrontEndSession["CountItemsOnPage"] != null)
                            _CountItemsOnPage = (int)FrontEndSession["CountItemsOnPage"];
                        else
                        {
                            _CountItemsOnPage = int.MinValue;
                        }
                    }
                    else
                        _CountItemsOnPage = int.MinValue;
                }
                return _CountItemsOnPage.Value;
            }
            set
            {
                // The new count is cached first, so it is kept for this instance even when no
                // session exists to store it in.
                _CountItemsOnPage = value;
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["CountItemsOnPage"] != null)
                        FrontEndSession["CountItemsOnPage"] = value;
                    else
                        FrontEndSession.Add("CountItemsOnPage", value);
                }
            }
        }
        /// <summary>
        /// gets or sets LayoutFilters used by search method
        /// </summary>
        public LayoutFilters SearchFilters
        {
            get
            {
                // Follows the same load-once rule as AppliedFilters, under the session key
                // "SearchFilters".
                if (!_SearchFiltersLoaded)
                {
                    if (FrontEndSession != null)
                    {
                        if (FrontEndSession["SearchFilters"] != null)
                            _SearchFilters = (LayoutFilters)FrontEndSession["SearchFilters"];
                        else
                        {
                            FrontEndSession.Add("SearchFilters", new LayoutFilters());
                            _SearchFilters = (LayoutFilters)FrontEndSession["SearchFilters"];
                        }
                    }
                    else
                        _SearchFilters = null;
                    _SearchFiltersLoaded = true;
                }
                return _SearchFilters;
            }
            set
            {
                // The setter writes the new value to both the cache and the session, mirroring the
                // AppliedFilters setter.
                _SearchFilters = value;
                _SearchFiltersLoaded = true;
                if (FrontEndSession != null)
                {
                    if (FrontEndSession["SearchFilters"] != null)
                        FrontEndSession["SearchFilters"] = value;
                    else
                        FrontEndSession.Add("SearchFilters", value);
                }
            }
        }

        /// <summary>
        /// Zjistí, zda jde o pokročilé vyhledávání. To stačí aby se bylo vyhledáváno v kterémkoliv z polí: Název, Katalogové číslo, Anotace, Rozšířený popis
        /// </summary>
        public bool IsAdvancedSearch
        {
            get
            {
                // Only filters that already hold constraints are examined. The || chain stops at
                // the first of the four product text constraints that IsAppledConstraint reports
                // as applied.
                if (SearchFilters != null && SearchFilters.HasConstraints)
                {
                    return IsAppledConstraint("ProductName", string.Empty, false)
                            || IsAppledConstraint("ProductCatalogueNumber", string.Empty, false)
                            || IsAppledConstraint("ProductDescription", string.Empty, false)
                            || IsAppledConstraint("ProductEnhancedDescription", string.Empty, false);
                }
                else return false;
            }
        }

        // restrikce zobrazivani zbozi specificky s ohledem na skupinu v ktere uzivatel je
        /// <summary>
        /// Pole filtru dosazenych sestavenim vsech filtru vztracejicich se pro dany ucet.
        /// </summary>
        public LayoutFilters AccountFilter
        {
            get
            {
                // Builds the filter once from the current user's account and caches it. When
                // account filters are disabled nothing is built and the field is returned as it
                // is.
                if (!_AccountFilterLoaded && AccountFiltersEnabled)
                {
                    _AccountFilter = getAccountFilter(BusinessCore.UserSession.UserAccount);
                    _AccountFilterLoaded = true;
                }
                return _AccountFilter;
            }
        }

        internal bool AccountFiltersEnabled
        {
            get
            {
                // Reads "Catalogue.AccountFilters.Enabled" from web.config once per instance,
                // defaulting to true when the setting is absent.
                if (!_AccountFiltersEnabled.HasValue) _AccountFiltersEnabled = getWebConfigValue("Catalogue.AccountFilters.Enabled", true);
                return _AccountFiltersEnabled.Value;
            }
        }

        /// <summary>
        /// Zjišťuje, zda je produkt dostupný pro aplikaci filtrů
        /// </summary>
        /// <param name="product">Produkt pro který se testuje.</param>
        /// <returns></returns>
        public bool IsProductEnabledForAccount(Product product)
        {
            // With no account filter list, which happens when account filters are disabled, every
            // product counts as enabled.
            if (FiltersForAccount != null)
            {
                return FiltersForAccount.IsProductEnabled(product);
            }
            else
                return true;
        }

        // list s filtrama vztazenyma k prislusnym ruznym login uctum
        // na ktery se apliku vyhodnoceni enabling a disabling filtru.
        internal FiltersForAccountList FiltersForAccount
        {
            get
            {
                // When filters are enabled this gets a non-null list, possibly empty, so it is
                // built only once. When they are disabled it stays null.
                if (_filtersForAccount == null && AccountFiltersEnabled)
                    _filtersForAccount = getFiltersForAccount(BusinessCore.UserSession.UserAccount);
                return _filtersForAccount;
            }
        }

        /// <summary>
        /// Returns null when the account has no disabling filters, so allowing filters on their own
        /// never restrict the catalogue.
        /// </summary>
        private LayoutFilters getAccountFilter(Account account)
        {
            FilterForRightsHolderList disablingFilters = createDisablingFiltersList(account);
            FilterForRightsHolderList allowingFilters = createEnablingFiltersList(account);

            if (disablingFilters.Count > 0)
            {
                FiltersForAccountList list = createFiltersForAccount(disablingFilters, allowingFilters);
                LayoutFilters lf = createLayoutFilters(list);
                return lf;
            }
            else
                return null;
        }

        /// <summary>
        /// Uses the same pairing as getAccountFilter but returns the list itself, and returns an
        /// empty list rather than null when there is nothing to disable.
        /// </summary>
        private FiltersForAccountList getFiltersForAccount(Account account)
        {
            FilterForRightsHolderList disablingFilters = createDisablingFiltersList(account);
            FilterForRightsHolderList allowingFilters = createEnablingFiltersList(account);

            if (disablingFilters.Count > 0)
            {
                FiltersForAccountList list = createFiltersForAccount(disablingFilters, allowingFilters);
                return list;
            }
            else
                return new FiltersForAccountList();
        }

        /// <summary>
        /// Creates one FilterForAccount per disabling filter, in order, and attaches the allowing
        /// filters that SelectAllowingFiltersForFilter picks for that particular disabling filter.
        /// </summary>
        private FiltersForAccountList createFiltersForAccount(FilterForRightsHolderList disablingFilters, FilterForRightsHolderList allowingFilters)
        {
            FiltersForAccountList list = new FiltersForAccountList();

            foreach (FilterForRightsHolder disablingFilter in disablingFilters)
            {
                FilterForAccount item = new FilterForAccount(disablingFilter);
                FilterForRightsHolderList filters = allowingFilters.SelectAllowingFiltersForFilter(disablingFilter);
                item.EnablingFilters.AddRange(filters);
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Role filters come first, then each group in order. Within a group, web.config filters
        /// are added before the group's own disabling filters.
        /// </summary>
        private FilterForRightsHolderList createDisablingFiltersList(Account account)
        {
            FilterForRightsHolderList disablingFilters = new FilterForRightsHolderList();

            //vezmi filtry z tohohle uzivatele
            if (account.AccountRole.ProductFilters != null)
            {
                addProductFilters(disablingFilters, account.AccountRole.ProductFilters, EnumFilterType.Disabling);
            }

            //vezmi filtry z vsech skupin tohoto uzivatele
            if (account.AccountGroupCollection.Count > 0)
            {
                //for each apply
                for (int i = 0; i < account.AccountGroupCollection.Count; i++)
                {
                    Quaretix.InShop.BusinessLayer.AccountGroup AccountGroup = account.AccountGroupCollection[i];

                    #region vezmi skupinou nastaveny filtry z konfiguraku
                    // The key is "Catalogue.AccountFilters.Group-" followed by the group's
                    // UniqueID, and its value holds pipe-separated filter strings. For example "a
                    // | b" gives two filters loaded from "a" and "b". These are added without the
                    // type or getCanAddFilter checks that addProductFilters applies.
                    string groupfilter = getWebConfigValue("Catalogue.AccountFilters.Group-" + AccountGroup.UniqueID, string.Empty);
                    if (!String.IsNullOrEmpty(groupfilter))
                    {
                        string[] filters = groupfilter.Split('|');
                        foreach (string filter in filters)
                        {
                            FilterForRightsHolder ifilter = new FilterForRightsHolder(this.BusinessCore);
                            ifilter.LoadFromString(filter.Trim());
                            disablingFilters.Add(ifilter);
                        }
                    }
                    #endregion

                    if (AccountGroup.ProductFilters != null)
                        addProductFilters(disablingFilters, AccountGroup.ProductFilters, EnumFilterType.Disabling);
                }
            }//for each apply

            return disablingFilters;
        }

        /// <summary>
        /// Allowing filters are taken only from the role and the groups; the web.config group
        /// strings feed only the disabling list.
        /// </summary>
        private FilterForRightsHolderList createEnablingFiltersList(Account account)
        {
            FilterForRightsHolderList enablingFilters = new FilterForRightsHolderList();

            if (account.AccountRole.ProductFilters != null)
            {
                addProductFilters(enablingFilters, account.AccountRole.ProductFilters, EnumFilterType.Allowing);
            }

            if (account.AccountGroupCollection.Count > 0)
            {
                for (int i = 0; i < account.AccountGroupCollection.Count; i++)
                {
                    Quaretix.InShop.BusinessLayer.AccountGroup AccountGroup = account.AccountGroupCollection[i];
                    if (AccountGroup.ProductFilters != null)
                        addProductFilters(enablingFilters, AccountGroup.ProductFilters, EnumFilterType.Allowing);
                }
            }

            return enablingFilters;
        }

        /// <summary>
        /// A null filterType accepts filters of every type. Allowing filters in Simple mode are
        /// kept only when the same source collection also has a disabling filter. Whatever passes
        /// is then offered to list.getCanAddFilter, which decides whether it is added.
        /// </summary>
        private void addProductFilters(FilterForRightsHolderList list, FilterForRightsHolderCollection filters, EnumFilterType? filterType)
        {
            for (int i = 0; i < filters.Count; i++)
            {
                FilterForRightsHolder singleFilter = filters[i];
                //testuj jestli se jedna o Disabling a nebo Allowing filtr
                if (!filterType.HasValue || filterType.Value == singleFilter.FilterType)
                {
                    // dodatečne kontroly provedeme jen na povolující filtry
                    bool can = true;
                    // HasFilterType is checked on the source collection, not on the list being
                    // filled, so disabling filters from the role do not enable Simple allowing
                    // filters from a group.
                    if (filterType.HasValue && filterType.Value == EnumFilterType.Allowing && singleFilter.Mode2 == FilterForRightsHolder.EnumFilterOverrideMode.Simple)
                    {
                        // povolující filtry v jednoduchém režimu se použijí jen tehdy, existují-li i zakazující filtry
                        can = filters.HasFilterType(EnumFilterType.Disabling);
                    }

                    // pakliže již nýní určitě nemůže, pak nemá smysl testovat
                    if (can) can = list.getCanAddFilter(singleFilter);

                    // přidej ho, to když může být přidán
                    if (can) list.Add(singleFilter);
                }//if filterType
            }//for
        }

        /// <summary>
        /// Returns null when the filters produce an empty search table. Otherwise a new
        /// LayoutFilters receives the table through SetAdHocFilters.
        /// </summary>
        private LayoutFilters createLayoutFilters(FiltersForAccountList list)
        {
            LayoutFilters filters = new LayoutFilters();
            InshopSearchTable searchTable = createSearchTableByFilters(list);

            if (searchTable != null && !searchTable.IsEmpty)
            {
                SetAdHocFilters(filters, searchTable);
                return filters;
            }

            return null;
        }

        /// <summary>
        /// Produces one table item per account filter, in list order, and skips null items.
        /// </summary>
        private InshopSearchTable createSearchTableByFilters(FiltersForAccountList filters)
        {
            InshopSearchTable searchTable = new InshopSearchTable();

            foreach (FilterForAccount filter in filters)
            {
                InshopSearchTableItem sti = createSearchTableItemByFilter(filter);
                if (sti != null) searchTable.Add(sti);
            }

            return searchTable;
        }

        private InshopSearchTableItem createSearchTableItemByFilter(FilterForAccount filterForAccount)
        {
            // With allowing filters the result is OR(disabling item, allowing items...), so a
            // product passes when it escapes the disabling condition or matches any allowing one.
            // For example, disabling level 5 with allowing manufacturer 7 gives OR(NOT(AND(level
            // 5)), AND(manufacturer 7)).
            InshopSearchTableItem sliceTable = createSearchTableItemByFilter(filterForAccount.DisablingFilter);

            if (filterForAccount.EnablingFilters.Count > 0)
            {
                InshopSearchTableOperator ORNOT = new InshopSearchTableOperator("OR");
                ORNOT.Items.Add(sliceTable);

                foreach (FilterForRightsHolder filter in filterForAccount.EnablingFilters)
                {
                    InshopSearchTableItem item = createSearchTableItemByFilter(filter);
                    ORNOT.Items.Add(item);
                }

                return ORNOT;
            }
            else
                return sliceTable;
        }

        private InshopSearchTableItem createSearchTableItemByFilter(FilterForRightsHolder filter)
        {
            // A disabling filter wraps the AND node in NOT, and an allowing filter returns the AND
            // node itself. Items added to constraintItems afterwards still end up inside the NOT,
            // because the NOT holds a reference to that same node.
            InshopSearchTableOperator disallowed = null;
            // NOT(AND(...constraintItems...
            InshopSearchTableOperator constraintItems = new InshopSearchTableOperator("AND");

            #region vlož block pro pravení filtru pro veškeré níže definované filtrovací constrainty
            if (filter.FilterType == EnumFilterType.Disabling)
            {
                disallowed = new InshopSearchTableOperator("NOT");
                disallowed.Items.Add(constraintItems);
            }
            else
                disallowed = constraintItems;
            #endregion

            // pridej NOT(InLevelID...AND,OR...)
            if (filter.Levels != null && filter.Levels.Count > 0)
            {
                // Several levels use the field "InLevelIDs" with an int array, and a single level
                // uses "InLevelID" with the bare ID. For levels 3 and 8 this gives fields
                // ["InLevelIDs"], values ["AND", {3, 8}] and the In operator.
                ArrayList fields = new ArrayList();
                if (filter.Levels.Count > 1)
                    fields.Add("InLevelIDs");
                else
                    fields.Add("InLevelID");
                ArrayList ids = new ArrayList();
                ids.Add("AND");
                if (filter.Levels.Count == 1)
                    ids.Add(filter.Levels[0].IDLevel);
                else
                {
                    int[] idLevs = new int[filter.Levels.Count];
                    for (int i = 0; i < filter.Levels.Count; i++)
                    {
                        idLevs[i] = filter.Levels[i].IDLevel;
                    }
                    ids.Add(idLevs);
                }

                InshopSearchTableItem item = new InshopSearchTableItem(fields, ids, (int)SearchOperator.In);
                constraintItems.Items.Add(item);
            }

            // pridej NOT(AND(...),ManufacurerIDs in())
            if (filter.Manufacturers != null && filter.Manufacturers.Count > 0)
            {
                // The value list starts with "OR" followed by each manufacturer ID and uses the
                // Equal operator. For manufacturers 4 and 9 the values are ["OR", 4, 9].
                ArrayList fields = new ArrayList();
                fields.Add("ManufacturerID");
                ArrayList ids = new ArrayList();
                ids.Add("OR");
                for (int i = 0; i < filter.Manufacturers.Count; i++)
                {
                    ids.Add(filter.Manufacturers[i].IDManufacturer);
                }
                InshopSearchTableItem item = new InshopSearchTableItem(fields, ids, (int)SearchOperator.Equal);
                constraintItems.Items.Add(item);
            }

            // pridej NOT(AND(InLevelID...AND,OR...), ManufacurerIDs in(), Conditions > Anything...)
            if (filter.Conditions != null && !filter.Conditions.IsEmpty)
            {
                // The condition tree is converted recursively and added as one more branch of the
                // AND, and a null result is skipped.
                InshopSearchTableItem item = createSearchTableItem(filter.Conditions);
                if (item != null) constraintItems.Items.Add(item);
            }

            return disallowed;
        }

        /// <summary>
        /// The node's operator enum name becomes the operator text. Its direct conditions are added
        /// first and then its child nodes. This never returns null, so an empty node yields an
        /// operator with no items.
        /// </summary>
        private InshopSearchTableItem createSearchTableItem(SelectConditionNode rootNode)
        {
            string nodeOp = rootNode.Operator.ToString();
            InshopSearchTableOperator item = new InshopSearchTableOperator(nodeOp);

            // projdi vsechny podminky uzlu
            if (rootNode.SelectConditions != null && rootNode.SelectConditions.Count > 0)
            {
                foreach (SelectCondition condition in rootNode.SelectConditions)
                {
                    InshopSearchTableItem searchCond = createSearchTableItem(condition);
                    if (searchCond != null) item.Items.Add(searchCond);
                }
            }

            // projdi vsechny podrizene uzly
            if (rootNode.SelectConditionNodes != null && rootNode.SelectConditionNodes.Count > 0)
            {
                foreach (SelectConditionNode childNode in rootNode.SelectConditionNodes)
                {
                    InshopSearchTableItem childNode1 = createSearchTableItem(childNode);
                    if (childNode1 != null) item.Items.Add(childNode1);
                }
            }

            return item;
        }

        private InshopSearchTableItem createSearchTableItem(SelectCondition condition)
        {
            // Each condition becomes a single-field item whose value list holds one element,
            // condition.PossibleValues, together with the condition's own search operator.
            ArrayList fields = new ArrayList();
            string constraint = getProductConstraintName(condition);

            fields.Add(constraint);
            ArrayList values = new ArrayList();
            values.Add(condition.PossibleValues);
            InshopSearchTableItem item = new InshopSearchTableItem(fields, values, condition.SearchOperator);
            return item;
        }

        /// <summary>
        /// Převede název constrainty k produktu z co vrací <see cref="BusinessCore.Catalogue.SelectProductParameter(DynamicDataContext, int)"/> na název provazovaný inshopem.
        /// </summary>
        /// <param name="condition">Condition.</param>
        /// <returns>Název constrainty.</returns>
        private static string getProductConstraintName(SelectCondition condition)
        {
            // Prefix checks ignore case by comparing in upper case. "Sign12" becomes "ParLog12",
            // while "Text3", "Number3" and "Date3" get "User" prepended, for example "UserText3".
            // Otherwise eight plain names are mapped case-insensitively to product constraints,
            // and any other name is returned unchanged.
            string constraint = condition.Constraint;

            // Název stavu produktu - konvertování z názvu stavu z databáze na název constraint parametru InShopu
            if (constraint.ToUpper().StartsWith("SIGN"))
                constraint = "ParLog" + constraint.Substring(4);
            else if (constraint.ToUpper().StartsWith("TEXT"))
                constraint = "User" + constraint;
            else if (constraint.ToUpper().StartsWith("NUMBER"))
                constraint = "User" + constraint;
            else if (constraint.ToUpper().StartsWith("DATE"))
                constraint = "User" + constraint;
            else
            {
                switch (constraint.ToLower())
                {
                    case "name":
                        return "ProductName";
                    case "description":
                        return "ProductDescription";
                    case "cataloguenumber":
                        return "ProductCatalogueNumber";
                    case "action":
                        return "ProductAction";
                    case "saleforbidden":
                        return "SaleForbidden";
                    case "keywords":
                        return "ProductKeywords";
                    case "picture":
                        return "ProductPicture";
                    case "thumbnail":
                        return "ProductThumbnail";
                }
            }

            return constraint;
        }
        #endregion

        /// <summary>
        /// Passes true for all four further flags of the six-argument ApplyAllFilters overload.
        /// </summary>
        public void ApplyAllFilters(BasicCollection collection, bool SetDefaultOrdering)
        {
            ApplyAllFilters(collection, SetDefaultOrdering, true, true, true, true);
        }
    }
}
