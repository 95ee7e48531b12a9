/*
 * Holds the stored fields of a scheduled task record, plus a plain three-field settings holder for
 * repeating after an error. In these fields int.MinValue and empty strings mark values that are
 * not set. The primary key accessors read and write IDScheduledTask.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class RepeatOnErrorSetting
    {
        public int RepeatPeriod;
        public PeriodUnit RepeatPeriodUnit;
        public int MaxAttemptsCount;
    }

    public class ScheduledTaskAttributes : BaseAttributes
    {
        /// <summary>
        /// Keeps int.MinValue until SetPrimaryKey assigns a real key.
        /// </summary>
        public int IDScheduledTask = int.MinValue;
        public int IDTaskBase = int.MinValue;
        public int IDTaskTiming = int.MinValue;
        public string RunOnPC = String.Empty;
        public string Name = String.Empty;
        public bool SendEmail = false;
        public int LastRunID = int.MinValue;

        public override int GetPrimaryKey()
        {
            return IDScheduledTask;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDScheduledTask = Value;
        }
    }
}
