/*
 * One add, update or remove of a temporary product reservation, applied in two phases. ProcessDB
 * runs a stored procedure, but only when UpdateDB is set. ProcessMem then changes the shared
 * ProductReservationList and the Reservation object. RollbackMem undoes the memory phase using
 * OldAmount, which ProcessMem saves, so it is meaningful only after ProcessMem on the same action.
 * Cancel closes the action so that every later call returns at once. An added reservation also
 * starts a timer that deletes it from the database at ValidTo unless it has been cancelled by
 * then.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager.TempProductReservations
{
    /// <summary>
    /// Represents single Reservation Action (new, update, remove). This action can be processed against DB and Memory.
    /// It can be also used for rollback in memory.
    /// </summary>
    internal class ProductReservationAction : IProductReservationAction
    {
        /// <summary>
        /// Set only by Cancel. Once true, ProcessDB, ProcessMem, RollbackMem and Cancel all return
        /// without doing anything.
        /// </summary>
        private bool _isClosed = false;


        /// <summary>
        /// Specifies action to be processed.
        /// </summary>
        public EnumActionType ActionType { get; set; }

        /// <summary>
        /// Current amount of Product present in store. This value can be updated by Action and can be used to speed-up reservation calculation.
        /// </summary>
        public double CurrentAmountInStore { get; set; }

        /// <summary>
        /// New amount of Product to be reserved.
        /// </summary>
        public double NewAmount { get; set; }

        /// <summary>
        /// Original amount reserved for Product (only available after action was processed in memory).
        /// </summary>
        public double OldAmount { get; set; }

        /// <summary>
        /// Associated Cart Item (used as primary key for Product Reservation as each product can occur only once in the cart).
        /// </summary>
        public ICartItem CartItem { get; set; }

        /// <summary>
        /// [Internal] List of Product Reservations (provided by ShopMan object).
        /// </summary>
        internal ProductReservationList ProductReservations { get; set; }

        /// <summary>
        /// [Internal] Action related Product Reservation.
        /// </summary>
        internal ProductReservation Reservation { get; set; }

        /// <summary>
        /// [Internal] Action related Pending Product Reservation (used in Update).
        /// </summary>
        internal ProductReservation PendingReservation { get; set; }

        /// <summary>
        /// Specifies, if Action also updates DB or updates only memory structure.
        /// </summary>
        public bool UpdateDB { get; set; }

        /// <summary>
        /// Processes Action against DB.
        /// </summary>
        /// <param name="shopManager"></param>
        public void ProcessDB(IBaseShopManager shopManager)
        {
            // The argument must be the concrete ShopManager, because the private steps use its
            // DBEngine and LogError.
            if (_isClosed) return;

            ShopManager shopMan = shopManager as ShopManager;
            if (shopMan == null) throw new InvalidCastException("Only ShopManager class is valid as parameter");

            switch (ActionType)
            {
                case EnumActionType.ADD:
                    AddReservationDB(shopMan);
                    break;

                case EnumActionType.UPDATE:
                    UpdateReservationDB(shopMan);
                    break;

                case EnumActionType.REMOVE:
                    RemoveReservationDB(shopMan);
                    break;
            }
        }


        /// <summary>
        /// Processes Action against shared memory structure.
        /// </summary>
        /// <param name="shopManager"></param>
        public void ProcessMem(IBaseShopManager shopManager)
        {
            if (_isClosed) return;

            ShopManager shopMan = shopManager as ShopManager;
            if (shopMan == null) throw new InvalidCastException("Only ShopManager class is valid as parameter");

            switch (ActionType)
            {
                case EnumActionType.ADD:
                    AddReservationMem(shopMan);
                    break;

                case EnumActionType.UPDATE:
                    UpdateReservationMem(shopMan);
                    break;

                case EnumActionType.REMOVE:
                    RemoveReservationMem(shopMan);
                    break;
            }
        }


        /// <summary>
        /// Rolls back last action against memory structure.
        /// </summary>
        /// <param name="shopManager"></param>
        public void RollbackMem(IBaseShopManager shopManager)
        {
            // Restores state from OldAmount and the Cancelled flag, which are set during
            // ProcessMem, so it must follow ProcessMem of this same action.
            if (_isClosed) return;

            switch (ActionType)
            {
                case EnumActionType.ADD:
                    RollbackAddReservationMem(shopManager as ShopManager);
                    break;

                case EnumActionType.UPDATE:
                    RollbackUpdateReservationMem(shopManager as ShopManager);
                    break;

                case EnumActionType.REMOVE:
                    RollbackRemoveReservationMem(shopManager as ShopManager);
                    break;
            }
        }


        /// <summary>
        /// Cancels action - action will not be processed even if someone tries.
        /// </summary>
        public void Cancel()
        {
            if (_isClosed) return;

            // Releases this action's reservation from the pending set of the list when a list is
            // attached, then closes the action.
            ProductReservations?.CancelPending(Reservation);
            _isClosed = true;
        }


        #region INTERNAL ACTION METHODS

        private void AddReservationDB(ShopManager shopMan)
        {
            // With UpdateDB false the database step does nothing. Errors are logged and then
            // rethrown so that the caller sees the failure.
            if (UpdateDB)
            {
                try
                {
                    SqlParameter[] sqlParameters = new SqlParameter[]{
                            new SqlParameter("@intIDProduct", Reservation.IDProduct),
                            new SqlParameter("@intIDCartItem", CartItem.IDCartItem),
                            new SqlParameter("@datValidTo", Reservation.ValidTo),
                            new SqlParameter("@numAmount", Reservation.Amount),
                            new SqlParameter("@bitRemoveFromCartOnExpire", Reservation.RemoveFromCartOnExpire)
                        };
                    shopMan.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "sp_create_TempProductReservation", sqlParameters);
                }
                catch (Exception ex)
                {
                    shopMan.LogError(ex, EnumErrorSource.Other, "TempProductReservations", "AddReservationDB");
                    throw;
                }
            }
        }

        private void AddReservationMem(ShopManager shopMan)
        {
            if (Reservation != null)
            {
                // The cart item id is the key of the reservation, so it is copied from CartItem
                // before the reservation enters the list.
                Reservation.IDCartItem = CartItem.IDCartItem;

                if (ProductReservations != null)
                {
                    ProductReservations.Add(Reservation);
                }

                // Cancel reservation after period ends
                TimeSpan duration = Reservation.ValidTo - DateTime.Now;
                // Only the connection string is captured, and the delayed removal opens its own
                // DBEngine with it after this call has returned.
                string connectionString = shopMan.DBEngine.ConnectionString;
                // When ValidTo passes, the expiry removal runs. ValidTo must not lie more than 1
                // ms in the past, because Task.Delay rejects negative spans other than the
                // infinite -1 ms.
                Task.Delay(duration).ContinueWith(task => removeExpiredReservationAsync(Reservation, connectionString));
            }
        }

        private void RollbackAddReservationMem(ShopManager shopMan)
        {
            if (Reservation != null)
            {
                if (ProductReservations != null)
                {
                    ProductReservations.Remove(Reservation);
                }

                // Setting Cancelled makes the pending expiry removal started by AddReservationMem
                // return without touching the database.
                Reservation.Cancelled = true;
            }
        }


        private void UpdateReservationDB(ShopManager shopMan)
        {
            if (UpdateDB)
            {
                try
                {
                    SqlParameter[] sqlParameters = new SqlParameter[]{
                            new SqlParameter("@intIDProduct", Reservation.IDProduct),
                            new SqlParameter("@intIDCartItem", Reservation.IDCartItem),
                            new SqlParameter("@datValidTo", Reservation.ValidTo),
                            new SqlParameter("@numAmount", NewAmount),
                            new SqlParameter("@bitRemoveFromCartOnExpire", Reservation.RemoveFromCartOnExpire)
                        };
                    // An update calls the same create procedure, with NewAmount in place of the
                    // current Reservation.Amount.
                    shopMan.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "sp_create_TempProductReservation", sqlParameters);
                }
                catch (Exception ex)
                {
                    shopMan.LogError(ex, EnumErrorSource.Other, "TempProductReservations", "UpdateReservationDB");
                    throw;
                }
            }
        }

        private void UpdateReservationMem(ShopManager shopMan)
        {
            // The amount is saved before the change so that rollback can restore it. Example: 5
            // updated to 3 keeps OldAmount 5, and rollback sets 5 again.
            OldAmount = Reservation.Amount;
            Reservation.UpdateAmount(NewAmount);

            // Once the update is applied in memory, the pending reservation tied to it is released
            // from the list.
            if (PendingReservation != null)
                ProductReservations.CancelPending(PendingReservation);
        }

        private void RollbackUpdateReservationMem(ShopManager shopMan)
        {
            Reservation.UpdateAmount(OldAmount);
        }


        private void RemoveReservationDB(ShopManager shopMan)
        {
            if (UpdateDB)
            {
                try
                {
                    SqlParameter[] sqlParameters = new SqlParameter[]{
                            new SqlParameter("@intIDProduct", Reservation.IDProduct),
                            new SqlParameter("@intIDCartItem", Reservation.IDCartItem)
                        };
                    shopMan.DBEngine.ExecuteNonQuery(CommandType.StoredProcedure, "sp_remove_TempProductReservation", sqlParameters);
                }
                catch (Exception ex)
                {
                    shopMan.LogError(ex, EnumErrorSource.Other, "TempProductReservations", "RemoveReservationDB");
                    throw;
                }
            }
        }

        private void RemoveReservationMem(ShopManager shopMan)
        {
            // An already cancelled reservation is left alone, and OldAmount is then not set.
            if (!Reservation.Cancelled)
            {
                OldAmount = Reservation.Amount;
                // The amount is zeroed even when no list is attached, but Cancelled is set only
                // when the list is present.
                Reservation.UpdateAmount(0);

                if (ProductReservations != null)
                {
                    ProductReservation res;
                    ProductReservations.TryRemove(Reservation.IDCartItem, out res);
                    Reservation.Cancelled = true;
                }
            }
        }

        private void RollbackRemoveReservationMem(ShopManager shopMan)
        {
            // Restores the saved amount, re-adds the reservation and clears Cancelled, so its
            // expiry removal would act on it again.
            Reservation.UpdateAmount(OldAmount);
            if (ProductReservations != null)
            {
                ProductReservations.Add(Reservation);
                Reservation.Cancelled = false;
            }
        }


        private static async Task removeExpiredReservationAsync(ProductReservation reservation, string connectionString)
        {
            // Cancelled is checked only when the timer fires, so a removal or rolled-back add in
            // the meantime prevents the database delete.
            if (reservation.Cancelled)
                return;

            using (DBEngine dbEngine = new DBEngine(connectionString))
            {
                await ShopManager.RemoveTempProductReservationAsync(dbEngine, reservation.IDProduct, reservation.IDCartItem, false);
            }
        }

        #endregion // INTERNAL ACTION METHODS
    }
}
