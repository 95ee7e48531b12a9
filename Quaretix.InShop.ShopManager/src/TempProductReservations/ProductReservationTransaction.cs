/*
 * Collects reservation actions and applies them together. Commit runs the database phase of every
 * action first, then the memory phase in the same order. If a memory step fails, the memory steps
 * already done are rolled back and the exception is rethrown. Cancel closes all queued actions and
 * empties the queue.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager.TempProductReservations
{
    public class ProductReservationTransaction : IProductReservationTransaction
    {
        private List<IProductReservationAction> _Actions = new List<IProductReservationAction>();


        public bool HasActions { get { return _Actions.Count > 0; } }


        public void Commit(IBaseShopManager shopMan)
        {
            ShopManager shopMan_ = shopMan as ShopManager;
            if (shopMan_ == null) throw new NotImplementedException("Only ShopManager can be passed");

            // An exception from ProcessDB leaves the queue unchanged and runs no memory step.
            foreach (IProductReservationAction act in _Actions)
            {
                act.ProcessDB(shopMan_);
            }

            List<IProductReservationAction> processedActions = new List<IProductReservationAction>();
            try
            {
                foreach (IProductReservationAction act in _Actions)
                {
                    act.ProcessMem(shopMan_);
                    processedActions.Add(act);
                }
                // The queue is emptied only after every memory step has succeeded. After a failure
                // the actions stay queued.
                _Actions.Clear();
            }
            catch (Exception ex)
            {
                shopMan.LogError(ex, EnumErrorSource.AdminWeb, "TempProductReservations", "CommitTransaction");

                // Only actions whose ProcessMem completed are rolled back. Rollback errors are
                // logged and swallowed, so the original exception is the one rethrown.
                foreach (IProductReservationAction act in processedActions)
                {
                    try
                    {
                        act.RollbackMem(shopMan);
                    }
                    catch (Exception exRb)
                    {
                        shopMan.LogError(exRb, EnumErrorSource.Scheduler, "TempProductReservations", "RollbackAction");
                    }
                }

                throw;
            }
        }


        public void Cancel()
        {
            foreach (IProductReservationAction act in _Actions)
            {
                act.Cancel();
            }
            _Actions.Clear();
        }

        public void Add(IProductReservationAction action)
        {
            _Actions.Add(action);
        }
    }
}
