/*
 * Grades the memory use of the running process against thresholds taken from configuration, with
 * defaults that grow with the licence tier. Managed heap size decides between error and warning,
 * while a fixed 10000 MB working-set limit adds its own warning. If the status is still unset
 * afterwards, the result becomes OK with a usage note.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace Quaretix.InShop.ShopManager.AppChecks
{
    class MemoryChecker : IAppChecker
    {
        public string CheckName => "Memory";

        /// <summary>
        /// Default error threshold in MB per licence name, matched after lower-casing; null or
        /// empty counts as lite, and an unknown name gets 1000. The warning defaults below are
        /// lower for each tier, e.g. standard warns above 1500 and errs above 2500.
        /// </summary>
        int getDefMaxMemoryForError(string licence)
        {
            if (string.IsNullOrEmpty(licence)) licence = "lite";
            switch (licence.ToLower())
            {
                case "lite":
                    return 1500;
                case "standard":
                    return 2500;
                case "professional":
                    return 4000;
                case "enterprise":
                    return 6000;
                default:
                    return 1000;
            }
        }

        int getDefMaxMemoryForWarning(string licence)
        {
            if (string.IsNullOrEmpty(licence)) licence = "lite";
            switch (licence.ToLower())
            {
                case "lite":
                    return 500;
                case "standard":
                    return 1500;
                case "professional":
                    return 2500;
                case "enterprise":
                    return 5000;
                default:
                    return 1000;
            }
        }

        public AppCheckResult RunCheck(ShopManager shopMan, AppCheckOptions options)
        {
            AppCheckResult result = new AppCheckResult();
            result.CheckName = CheckName;
            try
            {
                int inMB = 1048576; // 1024 * 1024;
                // Bytes currently allocated on the managed heap, read without forcing a
                // collection; the integer division below truncates to whole megabytes, so 1.9 MB
                // becomes 1.
                long memoryMB = GC.GetTotalMemory(false);
                memoryMB = memoryMB / inMB;
                long workingSetMB = 0;
                using (System.Diagnostics.Process curProcess = System.Diagnostics.Process.GetCurrentProcess())
                {
                    // The working set covers physical memory of the whole process, native memory
                    // included, unlike the heap figure above; the using block disposes the Process
                    // object.
                    workingSetMB = curProcess.WorkingSet64 / inMB;
                }

                string licence = shopMan.GetLicence();
                // Web config values override the licence defaults; both thresholds are in MB and
                // are compared against the truncated heap size.
                int maxError = shopMan.GetWebConfigValue("AppStatus.MaxUsedMemory.Error", getDefMaxMemoryForError(licence));
                int maxWarning = shopMan.GetWebConfigValue("AppStatus.MaxUsedMemory.Warning", getDefMaxMemoryForWarning(licence));

                // Example with a standard licence and no overrides: 2000 MB is above the 1500
                // warning limit but not the 2500 error limit, so a warning is added. The error
                // message reports GB, so 2600 MB shows as 2.5 GB.
                if (memoryMB > maxError)
                {
                    result.AddError("Too high memory usage: {0:f1} GB, allocated for process: {1:f1} GB", memoryMB/1024d, workingSetMB/1024d);
                }
                else if (memoryMB > maxWarning)
                {
                    result.AddWarning("High memory usage: {0} MB, allocated for process: {1} MB", memoryMB, workingSetMB);
                }

                // This limit is fixed and not read from configuration; it is checked even when a
                // heap error or warning was already added.
                if (workingSetMB > 10000)
                {
                    result.AddWarning("High memory allocated for process: {0:f1} GB", workingSetMB/1024d);
                }


                // Only when the status is still UNKNOWN here are the usage figures added as info
                // and the result marked OK.
                if (result.Status == AppCheckStatus.UNKNOWN)
                {
                    result.AddInfo("Memory usage: {0:f0} MB, allocated for process: {1} MB", memoryMB, workingSetMB);
                    result.Status = AppCheckStatus.OK;
                }
            }
            catch (Exception e)
            {
                result.Status = AppCheckStatus.CHECK_FAILED;
                result.Messages.Add("CHECK FAILED: " + e.Message);
                shopMan.LogToDB(string.Format("CHECK {0} FAILED: ", CheckName) + e.Message, e.ToString());
            }
            return result;

  
        }

        /// <summary>
        /// Runs the check synchronously and wraps the finished result in a completed task.
        /// </summary>
        public Task<AppCheckResult> RunCheckAsync(ShopManager shopMan, AppCheckOptions options)
        {
            return Task.FromResult(RunCheck(shopMan, options));
        }
    }
}
