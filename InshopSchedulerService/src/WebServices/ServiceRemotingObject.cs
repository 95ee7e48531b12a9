using System;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Modules.Scheduler.Service;

namespace Quaretix.InShop.Modules.WebServices
{
    /// <summary>
    /// Objekt sluzby planovace publikovany pres .NET Remoting (InshopSchedulerService.rem): klienti
    /// (Designer, monitor) se prihlasi k udalostem uloh a formularu, stahnou stav vsech skladu a zadaji
    /// zruseni ulohy; pracovni vlakna skladu (v jinych AppDomain) pres nej udalosti vyvolavaji.
    /// </summary>
    public class ServiceRemotingObject : MarshalByRefObject, ISchedulerServiceServer
    {
        private SchedulerService _service;

        public ServiceRemotingObject(SchedulerService service)
        {
            _service = service;
        }

        public event EventHandler<TaskChangedEventArgs> TaskStatusChanged;

        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

        public event EventHandler<FormDataEventArgs> FormUpdateGUI;

        public event EventHandler FormTabsReset;

        /// <summary>
        /// Pozadavek klienta na zruseni ulohy; sluzba ho preda vlaknu skladu.
        /// </summary>
        public event EventHandler<TaskChangedEventArgs> TaskCancelRequested;

        /// <summary>
        /// Objekt zije, dokud ho sluzba neodpoji (RemotingServices.Disconnect).
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public List<FormDataEventArgs> DownloadAllPages()
        {
            return _service.DownloadAllPages();
        }

        public void RaiseStateChanged(TaskChangedEventArgs args)
        {
            raise(TaskStatusChanged, args, delegate(Delegate d) { TaskStatusChanged -= (EventHandler<TaskChangedEventArgs>)d; });
        }

        public void RaiseProgressChanged(TaskProgressChangedEventArgs args)
        {
            raise(TaskProgressChanged, args, delegate(Delegate d) { TaskProgressChanged -= (EventHandler<TaskProgressChangedEventArgs>)d; });
        }

        public void RaiseFormUpdate(FormDataEventArgs args)
        {
            raise(FormUpdateGUI, args, delegate(Delegate d) { FormUpdateGUI -= (EventHandler<FormDataEventArgs>)d; });
        }

        public void RaiseTabsReset()
        {
            raise(FormTabsReset, EventArgs.Empty, delegate(Delegate d) { FormTabsReset -= (EventHandler)d; });
        }

        public void CancelTask(int IDScheduledTask, WarehouseInfo warehouseInfo)
        {
            EventHandler<TaskChangedEventArgs> handler = TaskCancelRequested;
            if (handler != null)
            {
                TaskChangedEventArgs args = new TaskChangedEventArgs();
                args.IDScheduledTask = IDScheduledTask;
                args.Warehouse = warehouseInfo;
                handler(this, args);
            }
        }

        /// <summary>
        /// Vola kazdeho prihlaseneho zvlast: klient, ktery uz neodpovida (ukonceny Designer), se odhlasi,
        /// aby neblokoval ostatni.
        /// </summary>
        private void raise(Delegate handlers, EventArgs args, Action<Delegate> unsubscribe)
        {
            if (handlers == null)
                return;
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try
                {
                    handler.DynamicInvoke(this, args);
                }
                catch (Exception exc)
                {
                    SchedulerLog.DebugMessage("Remoting client removed: " + exc.Message);
                    unsubscribe(handler);
                }
            }
        }
    }
}
