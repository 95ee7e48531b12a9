/*
 * Exposes the report task's settings as typed properties over the TaskBase's generic fields: Num1
 * holds the period, Num2 the single task ID, Str1 the connector name and Str2 the agenda list.
 * Every setter writes straight back into the TaskBase.
 */
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class ESReportTaskSetting
    {

        public enum PeriodEnum
        {
            Day,
            Week,
            Month
        }

        private TaskBase _task;

        /// <summary>
        /// A negative Num1 reads as Week. Any other value is cast directly, so 2 reads as Month.
        /// </summary>
        private PeriodEnum getPeriod()
        {
            if (_task.Num1 < 0) return PeriodEnum.Week;
            else return (PeriodEnum)_task.Num1;
        }

        private void setPeriod(PeriodEnum value)
        {
            _task.Num1 = (int)value;
        }

        public ESReportTaskSetting(TaskBase task)
        {
            _task = task;
        }

        public PeriodEnum Period
        {
            get { return getPeriod(); }
            set { setPeriod(value); }
        }

        /// <summary>
        /// A value of zero or less makes the summary cover all tasks instead of one.
        /// </summary>
        public int IDScheduledTask
        {
            get { return _task.Num2; }
            set { _task.Num2 = value; }
        }

        public string ConnectorName
        {
            get { return _task.Str1; }
            set { _task.Str1 = value; }
        }

        public string Agends
        {
            get { return _task.Str2; }
            set { _task.Str2 = value; }
        }
    }
}
