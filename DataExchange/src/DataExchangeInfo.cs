/*
 * Holds process-wide run details as static fields. Program sets Runned, Commandline and Exited,
 * and turns ExitCode into the process exit code; every field starts null.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    public static class DataExchangeInfo
    {
        public static string Commandline = default;
        public static string ExchangeParameters = default;
        public static DateTime? Runned = default;
        public static DateTime? Exited = default;
        public static DateTime? Started = default;
        public static DateTime? Finished = default;

        public static System.Windows.Forms.CloseReason? CloseReason = default;
        public static ExitCodeEnum? ExitCode = default;
        public static string Error = default;

    }
}
