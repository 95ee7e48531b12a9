/*
 * Starts or stops a named Windows service from the command line or, with any other argument count,
 * opens the scheduler monitor window.
 */
using System;
using System.ServiceProcess;

using System.Windows.Forms;

namespace Quaretix.InShop.Modules.Scheduler.Service

{
    static class Program
    {
        /// <summary>
        /// Hlavní vstupní bod aplikace.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The first argument is a command ending in "start" or "stop", matched
            // case-insensitively; the second is the service name.
            if (args.Length == 2)
            {
               ServiceController psc = new ServiceController(args[1]);

                if (psc == null) Environment.Exit(-2);
                try
                {
                    // An unknown command exits with -3, and any exception from Stop or Start exits
                    // with -4.
                    if (args[0].ToLower().EndsWith("stop"))
                        psc.Stop();
                    else if (args[0].ToLower().EndsWith("start"))
                        psc.Start();
                    else Environment.Exit(-3);
                }
                catch (Exception) { Environment.Exit(-4); }
                
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                SchedulerMonitorForm f1 = new SchedulerMonitorForm();
                // Blocks until the monitor form closes.
                Application.Run(f1);
            }
        }
    }
}
