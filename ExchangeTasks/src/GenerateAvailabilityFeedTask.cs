/*
 * Asks the shop's web service to regenerate the availability feed and reports the outcome to the
 * scheduler. Init stores the infrastructure. Run builds the exchange.asmx URL from the shop info,
 * calls ForceGenerateAvailabilityFeed and maps the boolean result to SUCCESS or FAILED. When the
 * result is a failure, the service's error type becomes Message and its error text is wrapped in
 * LastException.
 */
using System;
using Quaretix.InShop.Modules.Scheduler;
using ManagerSchedulerTasks;
using System.ComponentModel;
using Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks.inshopExchangeService;
using Quaretix.InShop.Modules;
using Quaretix.Security.Authorization.BusinessLayer;
using Quaretix.Security.Authorization.Codebooks;
using Languages;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class GenerateAvailabilityFeedTask : Quaretix.InShop.Modules.Scheduler.ITask
    {
        private Exception _lastError;
        private string _lastMessage;
        private string _lastPhase;
        private TaskInfrastructure _infrastructure;

        public string Message
        {
            get { return _lastMessage; }
        }
        public string LastPhase
        {
            set { _lastPhase = value; }
            get { return _lastPhase; }
        }

        public Exception LastException
        {
            get { return _lastError; }
        }
        public String ResultContext
        {
            get; set;
        }



        public bool Init(TaskInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return true;
        }

        public TaskRunResultEnum Run(string taskName, TaskBase task)
        {
            return Run(taskName, task, 0, null);
        }
        /// <summary>
        /// RunID and scheduledTask are ignored. If Init has not been called, the null
        /// infrastructure throws inside the try, and the run ends as FAILED.
        /// </summary>
        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
        {
            TaskRunResultEnum ret = TaskRunResultEnum.FAILED;

            try
            {
                string ConfigSection = "Shop.Connection." + _infrastructure.Warehouse.WarehouseIndex.ToString();
                string InShopHost = _infrastructure.ConfigManager.SectionExists(ConfigSection) ? _infrastructure.ConfigManager.ReadValue(ConfigSection, "WWWAddress") : string.Empty;

                ExchangeLogin exLogin = new ExchangeLogin();
                // The URL is set before the call so the request goes to the exchange.asmx of the
                // shop described by the infrastructure.
                exLogin.Url = _infrastructure.ShopInfo.getWebServiceUrl("exchange.asmx");
                inshopExchangeService.RequestResult result = exLogin.ForceGenerateAvailabilityFeed();
                ret = result.Result ? TaskRunResultEnum.SUCCESS : TaskRunResultEnum.FAILED;
                // Nothing is written on success, so Message and LastException keep any values from
                // an earlier failed run.
                if (ret == TaskRunResultEnum.FAILED)
                {
                    _lastMessage = result.ErrorType;
                    _lastError = new Exception(result.Error);
                }
            }
            catch (Exception e)
            {
                // Any exception, including a web service or network failure, is turned into
                // FAILED instead of reaching the scheduler. Message is not set on this path.
                ret = TaskRunResultEnum.FAILED;
                _lastError = e;
            }
            return ret;
        }

        public event EventHandler<ProgressChangedEventArgs> OnProgress;

        public void Stop()
        {
        }
        private void task_OnProgress(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgress != null)
                OnProgress(this, e);
        }
    }
}
