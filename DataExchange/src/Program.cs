/*
 * Starts the application: records the start time and command line, builds the main form from the
 * arguments, and runs its message loop unless the form asks to exit immediately. The finally block
 * turns DataExchangeInfo.ExitCode into the process exit code, using NOEXITCODE (5) when none was
 * set, even if startup throws.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            DataExchangeInfo.Runned = DateTime.Now;
            DataExchangeInfo.Commandline = Environment.CommandLine;

            try
            {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain frmExchangeClientControl = new frmMain(args);

            if (!frmExchangeClientControl.ExitImmediately)
                {
                Application.Run(frmExchangeClientControl);
            }
            }
            finally
            {
                if (DataExchangeInfo.ExitCode != null)
                    Environment.ExitCode = (int) DataExchangeInfo.ExitCode;
                else
                    Environment.ExitCode = (int) ExitCodeEnum.NOEXITCODE;

                DataExchangeInfo.Exited = DateTime.Now;
            }
        }
    }
}
