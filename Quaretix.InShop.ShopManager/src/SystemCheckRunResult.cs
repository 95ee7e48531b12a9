/*
 * Plain data object implementing ISystemCheckRunResult, with settable properties for one check
 * run: its identity, planning flag and task-run ID, start and end dates, result code, error and
 * message.
 */
using System;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// system check run results...
    /// </summary>
    public class SystemCheckRunResult : ISystemCheckRunResult
    {
        public int IDSystemCheck { get; set; }

        public string CheckIdent { get; set; }

        public bool IsPlanned { get; set; }

        public int IDScheduledTaskrun { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int Result { get; set; }

        public string Error { get; set; }

        public string Message { get; set; }
    }
}
