/*
 * Keeps short-lived stock reservations for cart items in memory, writes them to the database
 * through stored procedures, and checks user-entered form entries against the shop configuration.
 * Reservations live in _ProductsTempReservationsTable, which holds one reservation list per
 * product ID. The prepare methods check free stock while holding a lock on that list, register a
 * pending reservation and queue an action on a transaction that applies it later. The direct add
 * schedules an expiry timer that calls the static removal path with its own DBEngine. Entry checks
 * load a configuration Tag, look for missing obligatory fields and may then run regular
 * expressions from "Shop.InputValidation", including a zip mask chosen by country; problems are
 * collected in one Modules.Error.
 */
namespace Quaretix.InShop.ShopManager;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Quaretix.InShop.Misc.General;

public partial class ShopManager : IDisposable, Modules.IBaseShopManager
{
    #region ProductsTempReservationsTable

    /// <summary>
    /// Removes temp product reservation and optionally removes the cart item
    /// </summary>
    internal static async Task RemoveTempProductReservationAsync(DatabaseLayer.DBEngine dbEngine, int IDProduct, int IDCartItem, bool removeFromDB)
    {
        // Static, so the expiry callback can call it without a ShopManager instance. The cache
        // part runs only when the product list holds an entry for this cart item. The database row
        // is deleted only when removeFromDB is true, and the expiry path passes false.
        if (_ProductsTempReservationsTable.TryGetValue(IDProduct, out var reservations))
        {
            if (reservations.TryRemove(IDCartItem, out var removedItem))
            {
                // The removed entry gets a zero amount and is marked Cancelled, so a timer still
                // waiting in removeExpiredReservationAsync sees Cancelled and returns early.
                removedItem.UpdateAmount(0);
                removedItem.Cancelled = true;

                // The cart item is deleted only when the reservation carries
                // RemoveFromCartOnExpire and was still in the cache; a second call for the same
                // pair finds nothing and deletes no cart item.
                if (removedItem.RemoveFromCartOnExpire)
                {
                    // Remove the cart item from database
                    await removeCartItemFromDBAsync(dbEngine, IDCartItem);
                }
            }
        }

        // This runs whether or not the cache held the entry, so a reservation known only to the
        // database can still be removed.
        if (removeFromDB)
        {
            await removeTempProductReservationFromDBAsync(dbEngine, IDProduct, IDCartItem);
        }
    }

    /// <summary>
    /// Adds a reservation at once, unlike the prepare methods, which only queue an action. GetOrAdd
    /// creates an empty list the first time a product is seen; the new list passed as its argument
    /// is built on every call and thrown away when one already exists.
    /// </summary>
    private void addTempProductReservation(int IDProduct, int IDCartItem, double amount, TimeSpan validity, bool removeFromCart)
    {
        // Negative cart item IDs are rejected; zero is accepted.
        if (IDCartItem < 0) throw new ArgumentNullException("IDCartItem");

        var reservations = _ProductsTempReservationsTable.GetOrAdd(IDProduct, new TempProductReservations.ProductReservationList(IDProduct));

        if (reservations != null)
        {
            // Here the reservation gets a reference to its owning list, while the prepare methods
            // pass null.
            var newReservation = new TempProductReservations.ProductReservation(reservations, IDProduct, IDCartItem, amount, validity, removeFromCart);

            if (reservations.Add(newReservation))
            {
                // Remove it on expiration
#pragma warning disable 4014
                System.Threading.Tasks.Task.Delay(validity).ContinueWith((task) => removeExpiredReservationAsync(newReservation, dbEngine.ConnectionString));
#pragma warning restore 4014
            }

            // Add temp product reservation
            addTempReservationToDB(newReservation);
        }
    }

    /// <summary>
    /// Add temp product reservation, but not immediately. Add it by calling transaction.Generate() later
    /// </summary>
    private void prepareAddTempProductReservation(BusinessLayer.ICartItem cartItem, BusinessLayer.Product product, double amount, TimeSpan validity, bool removeFromCart, Modules.IProductReservationTransaction transaction)
    {
        // Queues an ADD action when enough stock is free and throws ENotEnoughFreeAmount
        // otherwise; a null transaction is rejected before any state changes.
        if (transaction == null) throw new ArgumentNullException("transaction");

        // Free stock is the store amount, minus the reserved amount when the flag is set. For
        // example, AmountInStore 10, ReservedAmount 3 and the flag true give realFree 7. The flag
        // is read from cartItem.Product, not from the product parameter.
        double realFree = product.AmountInStore;
        if (cartItem.Product.SubtractReservedFromAmountInStore)
            realFree = realFree - product.ReservedAmount;

        int IDProduct = product.IDProduct;
        var reservations = _ProductsTempReservationsTable.GetOrAdd(IDProduct, new TempProductReservations.ProductReservationList(IDProduct));
        if (reservations != null)
        {
            TempProductReservations.ProductReservation newReservation = new(null, IDProduct, cartItem.IDCartItem, amount, validity, removeFromCart);
            // An AmountInStore equal to int.MinValue marks a service product, which skips the
            // stock check entirely.
            bool isServiceProduct = product.AmountInStore == -2147483648d;

            double pendingFree = 0;

            // Reading the sums and calling AddPending happen under one lock, so two prepare calls
            // on the same product cannot both claim the same free stock. For example, realFree 7,
            // AmountSum 4 and PendingAmountSum 1 give pendingFree 2: an amount of 2 is accepted
            // and 3 is refused.
            lock (reservations)
            {
                // Check if there is a enough amount in warehouse
                pendingFree = realFree - reservations.AmountSum - reservations.PendingAmountSum;
                if (isServiceProduct || pendingFree >= amount)
                    reservations.AddPending(newReservation);
            }

            // The same test is repeated outside the lock using the pendingFree captured inside it,
            // so it matches the decision already made; on refusal nothing was added.
            if (isServiceProduct || pendingFree >= amount)
            {
                TempProductReservations.ProductReservationAction action = new()
                {
                    ActionType = TempProductReservations.EnumActionType.ADD,
                    CartItem = cartItem,
                    ProductReservations = reservations,
                    Reservation = newReservation,
                    NewAmount = amount,
                    UpdateDB = true,
                    CurrentAmountInStore = realFree
                };

                // The reservation stays pending until the transaction applies this action;
                // CurrentAmountInStore records the free amount seen at check time.
                transaction.Add(action);
            }
            else
            {
                throw new ENotEnoughFreeAmount();
            }
        }

    }

    /// <summary>
    /// If the cart item already has a reservation, this queues an UPDATE for the difference;
    /// otherwise it queues an ADD whose validity comes from the reservation settings. Both branches
    /// throw ENotEnoughFreeAmount when stock is short.
    /// </summary>
    private void prepareUpdateTempProductReservation(BusinessLayer.ICartItem cartItem, BusinessLayer.Product product, double amount, Modules.IProductReservationTransaction transaction)
    {
        if (transaction == null) throw new ArgumentNullException("transaction");

        int IDProduct = product.IDProduct;
        var reservations = _ProductsTempReservationsTable.GetOrAdd(IDProduct, new TempProductReservations.ProductReservationList(IDProduct));

        if (reservations != null)
        {
            // Check existence of this product in warehouse
            double pendingFree = 0;
            // Unlike prepareAddTempProductReservation, this path reads
            // SubtractReservedFromAmountInStore from the product parameter itself.
            double realFree = product.AmountInStore;
            if (product.SubtractReservedFromAmountInStore)
            {
                realFree = realFree - product.ReservedAmount;
            }

            TempProductReservations.ProductReservationAction action;

            TempProductReservations.ProductReservation existingReservation = null, pendingReservation = null;

            bool isServiceProduct = product.AmountInStore == -2147483648d;

            // A stored null entry is treated like a missing one and leads to the ADD branch.
            if (reservations.TryGetValue(cartItem.IDCartItem, out existingReservation) && existingReservation != null)
            {
                lock (reservations)
                {
                    pendingFree = realFree - reservations.AmountSum - reservations.PendingAmountSum;

                    // Only the change in amount needs free stock. Going from 2 to 5 gives
                    // pendingAmount 3, which requires pendingFree of at least 3. A decrease gives
                    // a negative delta, which passes whenever pendingFree is at least that value.
                    // The delta is held by a pending reservation with a 3-second validity and
                    // removeFromCart false.
                    double pendingAmount = amount - existingReservation.Amount;
                    if (isServiceProduct || pendingFree >= pendingAmount)
                    {
                        // Add pending reservation with short validity
                        pendingReservation = new TempProductReservations.ProductReservation(null, IDProduct, cartItem.IDCartItem, pendingAmount, new TimeSpan(0, 0, 3), false);
                        reservations.AddPending(pendingReservation);
                    }
                    else
                        throw new ENotEnoughFreeAmount();
                }

                // The action points at the existing reservation and carries the pending delta
                // separately, so the transaction can set NewAmount and handle the pending part.
                action = new TempProductReservations.ProductReservationAction()
                {
                    ActionType = TempProductReservations.EnumActionType.UPDATE,
                    CartItem = cartItem,
                    ProductReservations = reservations,
                    Reservation = existingReservation,
                    NewAmount = amount,
                    UpdateDB = true,
                    PendingReservation = pendingReservation
                };
            }
            else
            {
                // Create new one
                var account = BusinessCore.UserSession.UserAccount;
                // Reservation settings are looked up for the current user account and the product.
                // Without a setting, DefTempProductReservationValidity is used and removeFromCart
                // stays false.
                var selProduct = new BusinessLayer.SelectedProduct(BusinessCore, product);
                var config = BusinessCore.TempProductReservationsSettings.GetSetting(account, selProduct);
                bool removeFromCart = false;
                var validity = DefTempProductReservationValidity;
                if (config != null)
                {
                    validity = config.GetReservationValidity();
                    removeFromCart = config.RemoveFromCartOnExpire;
                }

                // From here on this mirrors prepareAddTempProductReservation: a locked check and
                // AddPending, then an ADD action.
                TempProductReservations.ProductReservation newReservation = new(null, IDProduct, cartItem.IDCartItem, amount, validity, removeFromCart);

                lock (reservations)
                {
                    pendingFree = realFree - reservations.AmountSum - reservations.PendingAmountSum;

                    if (isServiceProduct || pendingFree >= amount)
                    {
                        reservations.AddPending(newReservation);
                    }
                    else
                        throw new ENotEnoughFreeAmount();
                }

                action = new TempProductReservations.ProductReservationAction()
                {
                    ActionType = TempProductReservations.EnumActionType.ADD,
                    CartItem = cartItem,
                    ProductReservations = reservations,
                    Reservation = newReservation,
                    NewAmount = amount,
                    UpdateDB = true
                };
            }

            // Each branch leaves exactly one action in this variable; the refusals throw before
            // reaching this point.
            transaction.Add(action);
        }
    }

    /// <summary>
    /// Adds temp product reservation to DB.
    /// </summary>
    private void addTempReservationToDB(TempProductReservations.ProductReservation newReservation)
    {
        // Calls the stored procedure synchronously. Errors are logged and not rethrown, so the
        // in-memory reservation remains even if the row was not written.
        try
        {
            dbEngine.ExecuteNonQuery(
                System.Data.CommandType.StoredProcedure, 
                "sp_create_TempProductReservation",
                new SqlParameter("@intIDProduct", newReservation.IDProduct),
                new SqlParameter("@intIDCartItem", newReservation.IDCartItem),
                new SqlParameter("@datValidTo", newReservation.ValidTo),
                new SqlParameter("@numAmount", newReservation.Amount),
                new SqlParameter("@bitRemoveFromCartOnExpire", newReservation.RemoveFromCartOnExpire)
            );
        }
        catch (Exception exc)
        {
            LogError(exc, (int)Logging.Category.DATABASE, "TempProductReservations", "AddTempReservationToDB");
        }
    }

    /// <summary>
    /// Timer callback. A reservation cancelled in the meantime is ignored. Otherwise a DBEngine is
    /// created from the connection string and disposed when the removal ends. removeFromDB is
    /// false, so only the cache entry is removed, along with the cart item when
    /// RemoveFromCartOnExpire is set.
    /// </summary>
    private static async Task removeExpiredReservationAsync(TempProductReservations.ProductReservation reservation, string connectionString)
    {
        if (reservation.Cancelled) return;

        using (var dbEngine = new DatabaseLayer.DBEngine(connectionString))
        {
            await RemoveTempProductReservationAsync(dbEngine, reservation.IDProduct, reservation.IDCartItem, false);
        }
    }

    /// <summary>
    /// Remove temp product reservation.
    /// </summary>
    private void removeTempProductReservation(int IDProduct, int IDCartItem, bool removeFromDB)
    {
        // delete temp reservation from cache
        TempProductReservations.ProductReservationList reservations;
        // Synchronous instance version of RemoveTempProductReservationAsync. It never deletes the
        // cart item, and it sets Cancelled before zeroing the amount.
        if (_ProductsTempReservationsTable.TryGetValue(IDProduct, out reservations))
        {
            TempProductReservations.ProductReservation oRes;
            if (reservations.TryRemove(IDCartItem, out oRes))
            {
                // To be sure we cancel this reservation (thread can wait on ValidTo and after awake the reservation can be active again)
                oRes.Cancelled = true;
                oRes.UpdateAmount(0);
            }
        }

        // Like the async version, the database row is removed whether or not the cache held the
        // entry.
        if (removeFromDB) 
            removeTempProductReservationFromDB(IDProduct, IDCartItem);
    }

    /// <summary>
    /// Queues a REMOVE action only when the cart item has a reservation that is present, not null
    /// and not cancelled; otherwise it does nothing and reports nothing. UpdateDB carries
    /// removeFromDB, so the transaction decides whether the row is deleted.
    /// </summary>
    private void prepareRemoveTempProductReservation(int IDProduct, BusinessLayer.ICartItem cartItem, bool removeFromDB, Modules.IProductReservationTransaction transaction)
    {
        // delete temp reservation from cache
        TempProductReservations.ProductReservationList reservations;
        if (_ProductsTempReservationsTable.TryGetValue(IDProduct, out reservations))
        {
            TempProductReservations.ProductReservation? oRes = null;
            if (reservations.TryGetValue(cartItem.IDCartItem, out oRes) && oRes != null && !oRes.Cancelled)
            {
                TempProductReservations.ProductReservationAction action = new()
                {
                    ActionType = TempProductReservations.EnumActionType.REMOVE,
                    CartItem = cartItem,
                    ProductReservations = reservations,
                    Reservation = oRes,
                    UpdateDB = removeFromDB
                };

                transaction.Add(action);
            }
        }
    }

    /// <summary>
    /// Same stored procedure as the async variant, run on the instance dbEngine; errors are logged
    /// and swallowed.
    /// </summary>
    private void removeTempProductReservationFromDB(int IDProduct, int IDCartItem)
    {
        try
        {
            dbEngine.ExecuteNonQuery(
                System.Data.CommandType.StoredProcedure,
                "sp_remove_TempProductReservation",
                new SqlParameter("@intIDProduct", IDProduct),
                new SqlParameter("@intIDCartItem", IDCartItem)
            );
        }
        catch (Exception exc)
        {
            LogError(exc, (int)Logging.Category.DATABASE, "TempProductReservations", "removeTempProductReservationFromDB");
        }
    }

    /// <summary>
    /// Deletes the cart item through the stored procedure with the force-delete bit set. Errors are
    /// logged asynchronously on the same DBEngine and not rethrown.
    /// </summary>
    private static async Task removeCartItemFromDBAsync(DatabaseLayer.DBEngine dbEngine, int IDCartItem)
    {
        try
        {
            await dbEngine.ExecuteNonQueryAsync(
                System.Data.CommandType.StoredProcedure,
                "sp_delete_CART_CartItem",
                new SqlParameter("@intIDCartItem", IDCartItem),
                new SqlParameter("@bitForceDelete", true)
            );
        }
        catch (Exception exc)
        {
            await LogErrorAsync(dbEngine, exc, (int)Logging.Category.DATABASE, "TempProductReservations", "removeTempProductReservationFromDB");
        }
    }

    /// <summary>
    /// The stored procedure runs through the synchronous ExecuteNonQuery; only the error logging is
    /// awaited.
    /// </summary>
    private static async Task removeTempProductReservationFromDBAsync(DatabaseLayer.DBEngine dbEngine, int IDProduct, int IDCartItem)
    {
        try
        {
            dbEngine.ExecuteNonQuery(
                System.Data.CommandType.StoredProcedure,
                "sp_remove_TempProductReservation",
                new SqlParameter("@intIDProduct", IDProduct),
                new SqlParameter("@intIDCartItem", IDCartItem)
            );
        }
        catch (Exception exc)
        {
            await LogErrorAsync(dbEngine, exc, (int)Logging.Category.DATABASE, "TempProductReservations", "removeTempProductReservationFromDB");
        }
    }
    #endregion

    #region CheckEntriesValidity

    /// <summary>
    /// Checks presence of all IInShopModule's entries marked as obligatory in its configuration.
    /// </summary>
    /// <param name="strConfig">Name of XML-tag in "Shop" config section, in which are fields definition.</param>
    /// <param name="regType">Type of registration (neprihlaseny/private/business).</param>
    /// <param name="parameters">InShopModule IInShopModuleParameters instance holding module's entries definition</param>
    /// <returns>Error container instantiated when some of the obligatory fields is missing. In other case, 
    /// <c>null</c> is returned.</returns>
    public Modules.Error CheckEntriesValidity(string strConfig, string regType, Modules.InShopModuleParametersTable parameters)
    {
        // Overload chain: onlyExisting defaults to false and both prefix filters default to null.
        return CheckEntriesValidity(strConfig, regType, parameters, false);
    }

    public Modules.Error CheckEntriesValidity(string strConfig, string regType, Modules.InShopModuleParametersTable parameters, bool onlyExisting)
    {
        return CheckEntriesValidity(strConfig, regType, parameters, onlyExisting, null, null);
    }

    /// <summary>
    /// A null or empty strConfig yields null, so no checks run. Obligatory fields are checked
    /// first. The regular-expression checks run only when none are missing, so a failing result
    /// reports either missing entries or invalid ones, never both.
    /// </summary>
    public Modules.Error CheckEntriesValidity(string strConfig, string regType, Modules.InShopModuleParametersTable parameters,
        bool onlyExisting, string[] onlyPrefixes, string[] omitPrefixes)
    {
        Modules.Error err = null;
        if (strConfig != null && strConfig != string.Empty)
        {
            Quaretix.InShop.LayoutModule.Tag ShippingSubject = null;

            try
            {
                // A configuration item that does not exist is swallowed, so an unconfigured
                // section is treated as valid.
                ShippingSubject = (Quaretix.InShop.LayoutModule.Tag)GetConfig(strConfig);
            }
            catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
            {
            }

            if (ShippingSubject != null)
            {
                // Only an exactly empty regType selects the overload without a registration type;
                // null goes to the regType overload.
                if (regType == string.Empty)
                    err = CheckObligedEntries(ShippingSubject, parameters, onlyExisting, onlyPrefixes, omitPrefixes);
                else
                    err = CheckObligedEntries(ShippingSubject, regType, parameters, onlyExisting, onlyPrefixes, omitPrefixes);

                if (err == null)
                {
                    // check also for valid zip
                    bool validate = false;
                    Quaretix.InShop.LayoutModule.TagProperties tpChkValidity = ShippingSubject.GetTagProperty("checkvalidity", true);
                    // The session value "validatezip" is read only when the tag has no
                    // checkvalidity property or it is false. The prefix filter is passed on, but
                    // omitPrefixes is not.
                    if (tpChkValidity != null && (bool)tpChkValidity.GetTagPropertyValue()) validate = true;
                    else
                    {
                        object oValidate = LoadDataFromSession("validatezip");
                        if (oValidate != null) validate = StaticFunctions.ConvertToBool(oValidate, false);
                    }

                    if (validate)
                    {
                        err = CheckValidity(parameters, onlyExisting, onlyPrefixes);
                    }
                }
            }
        }

        return err;
    }

    /// <summary>
    /// Requires at least one obligatory e-mail field to be filled in. With oneIsEnough true, the
    /// first defined field is returned in foundField. Only that field is then checked against its
    /// expression, and only when checkvalidity is true; there is no session fallback here.
    /// </summary>
    public Modules.Error CheckEntriesEmailValidity(string strConfig, string regType, Modules.InShopModuleParametersTable parameters,
        bool onlyExisting, string[] onlyPrefixes)
    {
        Modules.Error err = null;
        if (strConfig != null && strConfig != string.Empty)
        {
            Quaretix.InShop.LayoutModule.Tag ShippingSubject = null;

            try
            {
                ShippingSubject = (Quaretix.InShop.LayoutModule.Tag)GetConfig(strConfig);
            }
            catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
            {
            }

            if (ShippingSubject != null)
            {
                string foundField;
                if (regType == string.Empty)
                    err = CheckObligedEmailEntries(ShippingSubject, parameters, onlyExisting, onlyPrefixes, true, out foundField);
                else
                    err = CheckObligedEmailEntries(ShippingSubject, regType, parameters, onlyExisting, onlyPrefixes, true, out foundField);

                if (err == null)
                {
                    // check validity of email address
                    Quaretix.InShop.LayoutModule.TagProperties tpChkValidity = ShippingSubject.GetTagProperty("checkvalidity", true);
                    if (tpChkValidity != null && (bool)tpChkValidity.GetTagPropertyValue())
                    {
                        err = CheckFieldValidity(parameters, foundField);
                    }
                }
            }
        }

        return err;
    }

    /// <summary>
    /// Performs check of entry syntax validity by specified regular expressions in configuration. 
    /// </summary>
    /// <param name="parameters">Entries of parameters to inspect.</param>
    /// <returns>Error container instantiated when some of the entries has invalid syntax. In other case, 
    /// <c>null</c> is returned.</returns>
    public Modules.Error CheckValidity(Modules.InShopModuleParametersTable parameters)
    {
        // Checks all parameters, with no onlyExisting or prefix filtering.
        return CheckValidity(parameters, false, null);
    }

    /// <summary>
    /// "Shop.InputValidation" maps a field-name suffix to a regular expression. Every parameter is
    /// compared with every config key by case-insensitive EndsWith, so "DeliveryAddress.ZipCode"
    /// matches the key "ZipCode". A parameter can match several keys and be listed more than once.
    /// The zip-by-country check below runs only when that section exists.
    /// </summary>
    public Modules.Error CheckValidity(Modules.InShopModuleParametersTable parameters, bool onlyExisting, string[] onlyPrefixes)
    {
        Modules.Error err = null;
        Hashtable htClientValidity = configManager.ReadValues("Shop.InputValidation");
        if (htClientValidity != null)
        {
            foreach (DictionaryEntry parameterEntry in parameters)
            {
                foreach (DictionaryEntry configEntry in htClientValidity)
                {
                    string sPrmName = parameterEntry.Key.ToString();
                    // The prefix filter sits inside the inner loop, so a parameter whose prefix is
                    // not listed is skipped for every config key; an empty prefix must also be
                    // listed to pass.
                    if (onlyPrefixes != null)
                    {
                        string prefix = getPrefix(sPrmName);
                        if (!ArrayContains(onlyPrefixes, prefix))
                            continue;
                    }

                    // find matching paramater & configuration
                    if (parameterEntry.Key.ToString().ToLower().EndsWith(configEntry.Key.ToString().ToLower()))
                    {
                        bool bPerform = false;

                        // check if this parameter is dependant some other
                        string dependantParam = parameterEntry.Key.ToString() + "_dependant";

                        // A "<name>_dependant" entry makes validation conditional. Without '&',
                        // its value names another parameter, and validation runs only if that
                        // parameter is defined. With '&', the first part names a parameter and the
                        // rest are accepted values. For example, "RegType&business&company"
                        // validates only when RegType equals "business" or "company", ignoring
                        // case.
                        if (parameters.IsDefined(dependantParam, string.Empty))
                        {
                            string dependantParamDesc = ((Hashtable)parameters)[dependantParam].ToString();
                            int idx = dependantParamDesc.IndexOf("&");
                            if (idx < 0)
                            {
                                if (!parameters.IsDefined(dependantParamDesc, string.Empty))
                                    bPerform = false;
                                else
                                    bPerform = true;
                            }
                            else
                            {
                                string[] dependantParams = dependantParamDesc.Split('&');
                                if (parameters.IsDefined(dependantParams[0], string.Empty))
                                {
                                    // The loop stops at the first matching value; if none matches,
                                    // bPerform stays false.
                                    for (int ii = 1; ii < dependantParams.Length; ii++)
                                    {
                                        if (string.Compare(dependantParams[ii], ((Hashtable)parameters)[dependantParams[0]].ToString(), true) != 0)
                                            bPerform = false;
                                        else
                                        {
                                            bPerform = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                    bPerform = false;
                            }
                        }
                        else
                        {
                            // Without a dependency, only non-empty values are validated.
                            if ((string)parameterEntry.Value != string.Empty && parameterEntry.Value != null)
                                bPerform = true;
                        }

                        // The trimmed value is tested against the expression. Each failure adds
                        // its key to UserArray and overwrites LastException with ENotValidEntry.
                        if (bPerform && parameterEntry.Value != null &&
                            !System.Text.RegularExpressions.Regex.IsMatch(parameterEntry.Value.ToString().Trim(), configEntry.Value.ToString()))
                        {
                            if (err == null) err = new Modules.Error();
                            if (err.UserArray == null) err.UserArray = new ArrayList();

                            err.LastException = new Misc.Exceptions.ENotValidEntry();
                            err.UserArray.Add(parameterEntry.Key.ToString());
                        }
                    }
                }
            }

            // Possibly an entry exists with name = ZipCode_Country_CC where CC is two character code of a country
            BusinessLayer.Country countryDefault = BusinessCore.PriceModule.TargetCountry;
            // Zip check by country: picks one zip field and the country that applies to it, then
            // tests it against "ZipCode_Country_" plus that country's TextCode. The delivery zip
            // is preferred, then the subject delivery zip.
            BusinessLayer.Country countryCheckAddress = countryDefault;

            // Without a target country from the price module, the whole zip check is skipped.
            if (countryDefault != null)
            {
                string zipCode = (string)parameters.GetValue(
                        "DeliveryAddress.ZipCode", typeof(string), string.Empty);
                string sZipCodeName = "DeliveryAddress.ZipCode";
                countryCheckAddress = getCountry(parameters, "DeliveryAddress", countryDefault);
                if (string.IsNullOrEmpty(zipCode) && parameters.IsDefinedEx("Subject.DeliveryAddress.ZipCode", string.Empty))
                {
                    zipCode = (string)parameters.GetValue(
                        "Subject.DeliveryAddress.ZipCode", typeof(string), string.Empty);
                    sZipCodeName = "Subject.DeliveryAddress.ZipCode";
                    countryCheckAddress = getCountry(parameters, "Subject.DeliveryAddress", countryDefault);
                }

                bool isAnonymous = false;
                // An anonymous user whose ShowData/PrimaryAddressForUnregistered is
                // "invoiceaddress" prefers the invoice zip even when a delivery zip exists. The
                // delivery zip is kept only if no invoice zip is found.
                if (IsAnonymousUser)
                {
                    isAnonymous = GetConfigValue("ShowData", "PrimaryAddressForUnregistered", typeof(string), string.Empty).ToString().ToLower() == "invoiceaddress";
                }
                
                // The non-short-circuit | makes no difference here, since both sides are plain
                // values. The fallbacks are tried in order: InvoiceAddress.ZipCode if non-empty,
                // then Subject.InvoiceAddress.ZipCode if defined, otherwise
                // Subject.ContactAddress.ZipCode.
                if (string.IsNullOrEmpty(zipCode) | isAnonymous)
                {
                    string sZip = (string)parameters.GetValue(
                        "InvoiceAddress.ZipCode", typeof(string), string.Empty);
                    if (!string.IsNullOrEmpty(sZip))
                    {
                        zipCode = sZip;
                        sZipCodeName = "InvoiceAddress.ZipCode";
                        countryCheckAddress = getCountry(parameters, "InvoiceAddress", countryDefault);
                    }
                    else if (parameters.IsDefined("Subject.InvoiceAddress.ZipCode", string.Empty))
                    {
                        sZip = (string)parameters.GetValue(
                            "Subject.InvoiceAddress.ZipCode", typeof(string), string.Empty);
                        if (!string.IsNullOrEmpty(sZip))
                        {
                            zipCode = sZip;
                            sZipCodeName = "Subject.InvoiceAddress.ZipCode";
                            countryCheckAddress = getCountry(parameters, "Subject.InvoiceAddress", countryDefault);
                        }
                    }
                    else if (parameters.IsDefined("Subject.ContactAddress.ZipCode", string.Empty))
                    {
                        sZip = (string)parameters.GetValue(
                            "Subject.ContactAddress.ZipCode", typeof(string), string.Empty);
                        if (!string.IsNullOrEmpty(sZip))
                        {
                            sZipCodeName = "Subject.ContactAddress.ZipCode";
                            zipCode = sZip;
                            countryCheckAddress = getCountry(parameters, "Subject.ContactAddress", countryDefault);
                        }
                    }
                }

                // For a country with TextCode "DE", the key is "ZipCode_Country_DE". A missing
                // key, an empty mask or an empty zip means no check; a mismatch adds the chosen
                // zip field name with ENotValidZipForCountry.
                if (htClientValidity.ContainsKey("ZipCode_Country_" + countryCheckAddress.TextCode))
                {
                    string zipMask = htClientValidity["ZipCode_Country_" + countryCheckAddress.TextCode].ToString();
                    if (!string.IsNullOrEmpty(zipMask) && !string.IsNullOrEmpty(zipCode) && !System.Text.RegularExpressions.Regex.IsMatch(zipCode, zipMask))
                    {
                        if (err == null) err = new Modules.Error();
                        if (err.UserArray == null) err.UserArray = new ArrayList();

                        err.LastException = new Misc.Exceptions.ENotValidZipForCountry();
                        err.UserArray.Add(sZipCodeName);
                    }
                }
            }
        }
        return err;
    }

    /// <summary>
    /// Performs check of parameter syntax validity by specified regular expressions in configuration. 
    /// </summary>
    /// <param name="parameters">params defined in parameters</param>
    public Modules.Error CheckFieldValidity(Modules.InShopModuleParametersTable parameters, string fieldName)
    {
        // An empty field name returns null, which happens when CheckEntriesEmailValidity found no
        // field. A missing value is read as an empty string.
        Modules.Error err = null;
        if (string.IsNullOrEmpty(fieldName)) return err;

        string fieldValue = (string)parameters.GetValue(fieldName, typeof(string), string.Empty);

        return CheckFieldValidity(fieldName, fieldValue);
    }

    /// <summary>
    /// Performs check of parameter syntax validity by specified regular expressions in configuration. 
    /// </summary>
    /// <param name="fieldName">Name of the field to check.</param>
    /// <param name="fieldValue">Value of the field to check.</param>
    public Modules.Error CheckFieldValidity(string fieldName, string fieldValue)
    {
        // A config key matches when it equals the field name or follows its last dot, ignoring
        // case. "Subject.Email" matches "email", but "Subject.SecondaryEmail" does not; this is
        // stricter than the plain EndsWith in CheckValidity. An empty expression is ignored.
        Modules.Error err = null;
        Hashtable htClientValidity = configManager.ReadValues("Shop.InputValidation");
        if (htClientValidity != null)
        {
            // find matching paramater & configuration
            string fieldNameLower = fieldName.ToLower();
            foreach (DictionaryEntry configEntry in htClientValidity)
            {
                string validityExpr = configEntry.Key.ToString().ToLower();
                if (validityExpr == fieldNameLower || fieldNameLower.EndsWith ("." + validityExpr))
                {
                    string regExpr = configEntry.Value.ToString();
                    if (!string.IsNullOrEmpty(regExpr))
                    {
                        bool bPerform = System.Text.RegularExpressions.Regex.IsMatch(fieldValue, regExpr);

                        if (!bPerform)
                        {
                            if (err == null) err = new Modules.Error();
                            if (err.UserArray == null) err.UserArray = new ArrayList();

                            err.LastException = new Misc.Exceptions.ENotValidEntry();
                            err.UserArray.Add(fieldName);
                        }
                    }
                }
            }
        }
        return err;
    }

    /// <summary>
    /// "&lt;prefix&gt;.CountryValidationAddress" can point the country lookup at another address
    /// prefix, and a trailing dot is added if absent. With prefix "DeliveryAddress" and no
    /// redirect, the country is read from "DeliveryAddress.country". An empty or unknown country
    /// falls back to defCountry.
    /// </summary>
    private BusinessLayer.Country getCountry(
        Modules.InShopModuleParametersTable parameters, string addressPrefix, BusinessLayer.Country defCountry)
    {
        string countryValidationAddress = addressPrefix;
        if (parameters.IsDefined(addressPrefix + ".CountryValidationAddress", string.Empty))
            countryValidationAddress = (string)parameters.GetValue(
                addressPrefix + ".CountryValidationAddress", typeof(string), string.Empty);

        if (!countryValidationAddress.EndsWith("."))
            countryValidationAddress += ".";

        string countryName = (string)parameters.GetValue(
                countryValidationAddress + "country", typeof(string), string.Empty);
        if (!string.IsNullOrEmpty(countryName))
        {
            BusinessLayer.Country country = FindCountryByName(countryName);
            if (country != null)
                return country;
        }
        return defCountry;
    }

    /// <summary>
    /// Scans the enabled countries and returns the first whose TextCode or Name equals the input,
    /// ignoring case; it returns null when none matches. An empty input is replaced by "CZ", but
    /// getCountry never passes an empty name.
    /// </summary>
    private BusinessLayer.Country FindCountryByName(string StrName)
    {
        if (string.IsNullOrEmpty(StrName)) StrName = "CZ";
        BusinessLayer.CountryCollection oCollection = infrastructure.BusinessCore.GetEnabledCountries();

        BusinessLayer.Country oItem = null;
        for (int i = 0; i < oCollection.Count; i++)
        {
            BusinessLayer.Country oCandidate = oCollection[i];
            if ((oCandidate.TextCode != null && oCandidate.TextCode.Equals(StrName, StringComparison.InvariantCultureIgnoreCase))
                || (oCandidate.Name != null && oCandidate.Name.Equals(StrName, StringComparison.InvariantCultureIgnoreCase)))
            {
                oItem = oCandidate;
                break;
            }
        }
        return oItem;
    }

    /// <summary>
    /// Checks presence of all IInShopModule's entries marked as obligatory in its configuration.
    /// </summary>
    /// <param name="config">Tag, which contains config about fields.</param>
    /// <param name="parameters">InShopModule IInShopModuleParameters instance holding module's entries definition</param>
    /// <returns>Error container instantiated when some of the obligatory fields is missing. In other case, 
    /// <c>null</c> is returned.</returns>
    private Modules.Error CheckObligedEntries(Quaretix.InShop.LayoutModule.Tag config, Modules.InShopModuleParametersTable parameters)
    {
        // Overload chain to the filtered version, with onlyExisting false and no prefix filters.
        return CheckObligedEntries(config, parameters, false);
    }

    private Modules.Error CheckObligedEntries(Quaretix.InShop.LayoutModule.Tag config, Modules.InShopModuleParametersTable parameters, bool onlyExisting)
    {
        return CheckObligedEntries(config, parameters, onlyExisting, null, null);
    }

    /// <summary>
    /// "OmitFields" may hold a string array or a semicolon-separated string, for example
    /// "phone;fax". Each obligatory key can be skipped because it is absent (when onlyExisting),
    /// listed in omitFields, outside onlyPrefixes, or inside omitPrefixes under either getPrefix or
    /// getPrefix2. Keys with an empty prefix are never filtered by prefix. Each remaining undefined
    /// key is added with EMissingEntry.
    /// </summary>
    private Modules.Error CheckObligedEntries(Quaretix.InShop.LayoutModule.Tag config, Modules.InShopModuleParametersTable parameters,
        bool onlyExisting, string[] onlyPrefixes, string[] omitPrefixes)
    {
        Modules.Error err = null;
        string[] omitFields = null;
        if (parameters.ContainsKey("OmitFields"))
        {
            object value = ((Hashtable)parameters)["OmitFields"];
            if (value is string[])
                omitFields = (string[])value;
            else if (value is string)
            {
                string strOmitFields = (string)value;
                if (!string.IsNullOrEmpty(strOmitFields))
                {
                    omitFields = strOmitFields.Split(';');
                }
            }
        }

        List<string> fieldNames = GetObligedFieldNames(config);
        foreach (string key in fieldNames)
        {
            if (onlyExisting)
            {
                if (!parameters.ContainsKey(key))
                {
                    continue;
                }
            }
            if (omitFields != null)
            {
                if (ArrayContains(omitFields, key))
                {
                    continue;
                }
            }
            if (onlyPrefixes != null)
            {
                string prefix = getPrefix(key);
                if (!String.IsNullOrEmpty(prefix) && !this.ArrayContains(onlyPrefixes, prefix))
                {
                    continue;
                }
            }
            if (omitPrefixes != null)
            {
                string prefix = getPrefix(key);
                if (!String.IsNullOrEmpty(prefix) && this.ArrayContains(omitPrefixes, prefix))
                {
                    continue;
                }
                prefix = getPrefix2(key);
                if (!String.IsNullOrEmpty(prefix) && this.ArrayContains(omitPrefixes, prefix))
                {
                    continue;
                }

            }

            if (!parameters.IsDefinedEx(key, string.Empty))
            {
                if (err == null) err = new Modules.Error();
                if (err.UserArray == null) err.UserArray = new ArrayList();

                err.LastException = new Misc.Exceptions.EMissingEntry();
                err.UserArray.Add(key);
            }
        }
        return err;
    }

    /// <summary>
    /// Precompute obliged field names - it is a slow action
    /// </summary>
    private static List<string> GetObligedFieldNames(Quaretix.InShop.LayoutModule.Tag config)
    {
        // Non-"srv_" properties set to true become obligatory, except checkvalidity. Any "srv_"
        // property overrides them in a second pass: true adds the field, false removes it. For
        // example, email=true, phone=true, srv_phone=false and srv_fax=true give ["email", "fax"].
        // Names are lowercased, and each property value must be a bool or the cast throws.
        var fieldNames = new List<string>();

        bool hasSrv = false;
        for (int j = 0; j < config.TagProperties.Count; j++)
        {
            string key = config.TagProperties[j].Name.ToLower();
            bool value = (bool)config.TagProperties[j].GetTagPropertyValue();

            // Is server obligatory field?
            bool srv = key.StartsWith("srv_");
            if (srv)
            {
                key = key.Substring(4);
                hasSrv = true;
            }

            if (!srv && key != "checkvalidity")
            {
                if (value)
                {
                    fieldNames.Add(key);
                }
            }
        }

        if (hasSrv)
        {
            // Server validation properties has priorities
            for (int j = 0; j < config.TagProperties.Count; j++)
            {
                string key = config.TagProperties[j].Name.ToLower();
                bool value = (bool)config.TagProperties[j].GetTagPropertyValue();

                // Is server obligatory field?
                bool srv = key.StartsWith("srv_");
                if (srv) key = key.Substring(4);
                if (srv && key != "checkvalidity")
                {
                    if (value)
                    {
                        if (!fieldNames.Contains(key)) fieldNames.Add(key);
                    }
                    else
                    {
                        if (fieldNames.Contains(key)) fieldNames.Remove(key);
                    }
                }
            }
        }
        return fieldNames;
    }

    /// <summary>
    /// Checks present of at least one e-mail entry.
    /// </summary>
    /// <param name="config">Tag, which contains config about fields.</param>
    /// <param name="parameters">InShopModule IInShopModuleParameters instance holding module's entries definition</param>
    /// <returns>Error container instantiated when some of the obligatory fields is missing. In other case, 
    /// <c>null</c> is returned.</returns>
    private Modules.Error CheckObligedEmailEntries(Quaretix.InShop.LayoutModule.Tag config, Modules.InShopModuleParametersTable parameters, bool onlyExisting, string[] onlyPrefixes, bool oneIsEnough, out string foundField)
    {
        // Looks only at obligatory keys ending in ".email", in the order GetObligedFieldNames
        // returns them. With oneIsEnough, the first defined one is returned in foundField with a
        // null error, and earlier missing ones are discarded. If "subject.email" is missing but
        // "deliveryaddress.email" is set, the result is null with foundField
        // "deliveryaddress.email". Without oneIsEnough, every missing e-mail field is listed.
        Modules.Error err = null;
        foundField = null;

        List<string> fieldNames = GetObligedFieldNames(config);
        foreach (string key in fieldNames)
        {
            if (onlyExisting)
            {
                if (!parameters.ContainsKey(key))
                {
                    continue;
                }
            }
            if (onlyPrefixes != null)
            {
                string prefix = getPrefix(key);
                if (!ArrayContains(onlyPrefixes, prefix))
                {
                    continue;
                }
            }
            if (!isEmailEntry(key)) continue;

            if (!parameters.IsDefinedEx(key, string.Empty))
            {
                if (err == null) err = new Modules.Error();
                if (err.UserArray == null) err.UserArray = new ArrayList();

                err.LastException = new Misc.Exceptions.EMissingEntry();
                err.UserArray.Add(key);
            }
            else
            {
                if (oneIsEnough)
                {
                    foundField = key;
                    return null; //no error atm...
                }

            }
        }
        return err;
    }

    /// <summary>
    /// A bare "email" has no leading dot and does not count; the suffix test ignores case.
    /// </summary>
    private bool isEmailEntry(string fieldName)
    {
        if (string.IsNullOrEmpty(fieldName)) return false;

        if (fieldName.ToLower().EndsWith(".email")) return true;
        return false;
    }

    /// <summary>
    /// Checks presence of all entries specified in <c>fields</c> array.
    /// </summary>
    /// <param name="fields">List of fields entry names.</param>
    /// <param name="parameters">InShopModule IInShopModuleParameters instance holding module's entries definition</param>
    /// <returns>Error container instantiated when some of the obligatory fields is missing. In other case, 
    /// <c>null</c> is returned.</returns>
    public Modules.Error CheckObligedEntries(string[] fields, Modules.InShopModuleParametersTable parameters)
    {
        // Every listed key must be defined; there is no filtering and no pattern check.
        Modules.Error err = null;
        foreach (string key in fields)
        {
            if (!parameters.IsDefinedEx(key, string.Empty))
            {
                if (err == null) err = new Modules.Error();
                if (err.UserArray == null) err.UserArray = new ArrayList();

                err.LastException = new Misc.Exceptions.EMissingEntry();
                err.UserArray.Add(key);
            }
        }
        return err;
    }

    public Modules.Error CheckValidityEntries(string[] fields, Modules.InShopModuleParametersTable parameters)
    {
        // Performs the same presence check as CheckObligedEntries(string[], ...) and applies no
        // regular expressions.
        Modules.Error err = null;
        foreach (string key in fields)
        {
            if (!parameters.IsDefinedEx(key, string.Empty))
            {
                if (err == null) err = new Modules.Error();
                if (err.UserArray == null) err.UserArray = new ArrayList();

                err.LastException = new Misc.Exceptions.EMissingEntry();
                err.UserArray.Add(key);
            }
        }
        return err;
    }

    /// <summary>
    /// Checks presence of all IInShopModule's entries marked as obligatory in its configuration for specified registration type.
    /// </summary>
    /// <param name="config">Tag, which contains config about fields.</param>
    /// <param name="regType">Registration type, for which are the fields obligatory.</param>
    /// <param name="parameters">InShopModule IInShopModuleParameters instance holding module's entries definition.</param>
    /// <returns>Error container instantiated when some of the obligatory fields is missing. In other case, 
    /// <c>null</c> is returned.</returns>
    private Modules.Error CheckObligedEntries(Quaretix.InShop.LayoutModule.Tag config, string regType, Modules.InShopModuleParametersTable parameters, bool onlyExisting)
    {
        // Forwards with no prefix filters.
        return CheckObligedEntries(config, regType, parameters, onlyExisting, null, null);
    }
    #endregion
}
