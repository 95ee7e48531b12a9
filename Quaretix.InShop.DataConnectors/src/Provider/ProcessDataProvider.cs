/*
 * Carries out select and update by running an external program. The command line is built from the
 * binding's parameters followed by one query string per entity. The program at binding.Address is
 * started directly, and the call blocks until it exits or binding.Timeout seconds pass; after that
 * it is killed and MethodTimeoutException is thrown. Select and Update then let
 * AnalyzeSelectResult or AnalyzeUpdateResult derive a state, report any exception through the
 * failed event, and always raise the completed event, with state Uknow after a failure.
 */
using Quaretix.InShop.Misc.XML.XPathFastReader;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.Misc.Xml;
using System.IO;
namespace Quaretix.InShop.DataConnectors.Provider 
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;


    using System.Diagnostics;
    using Quaretix.InShop.DataConnectors.Exceptions;
    using Quaretix.InShop.DataConnectors.DataExchangeLayer;
    using Quaretix.InShop.DataConnectors.Configurations;


    /// <summary>
    /// Předek pro DataProvidery pracující s aplikacemi.
    /// </summary>
    public class ProcessDataProvider : DataProvider
    {

        protected ProcessDataProvider(Configuration configuration, Relations.IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
	    {        }

        
        protected void CallApplication(string /*full filename*/ fileName, string arguments, int timeout)
        {
            debugMessage(string.Format("starting CallApplication(fileName='{0}', arguments='{1}', timeout={2}", fileName, arguments, timeout));

            // A missing program file raises InaccessibleAddressException before anything is logged
            // or started.
            if (!File.Exists(fileName))
                throw new Exceptions.InaccessibleAddressException(string.Format(ExceptionsMessages.InaccessibleAddressException,
                    fileName));

            LogManager.DataProviderMessage(MessageType.Info, string.Format("{0}{1}", fileName, arguments));

            Process processInstance = null;
            
            try
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(fileName, arguments);
                // Without the shell, fileName must be an executable path; it is not opened through
                // a file association.
                processStartInfo.UseShellExecute = false;
                debugMessage("CallApplication - calling Process.Start as administrator");
                processInstance = Process.Start(processStartInfo);

                if (processInstance != null)
                {
                    debugMessage("CallApplication - process created, waiting to finish");
                    // The timeout is in seconds and counted from here, and the state is checked
                    // once per WaitForExit(1000) pass. A timeout of 30 therefore allows about 30
                    // to 31 seconds, and a timeout of 0 leads to a kill within about a second.
                    DateTime timeoutTime = DateTime.Now.AddSeconds(timeout);
                    do
                    {
                        // After exit the code is only logged; a nonzero exit code raises no error,
                        // and the loop condition then ends the loop.
                        if (processInstance.HasExited)
                        {
                            debugMessage(string.Format("CallApplication - process finished, exit code {0}", processInstance.ExitCode));
                            LogManager.DataProviderMessage(MessageType.Info, string.Format(
                                "Process finished with exit code {0}", processInstance.ExitCode));
                        }
                        else
                        {
                            if (timeoutTime < DateTime.Now)
                            {
                                debugMessage("CallApplication - process timeouted, calling Kill");
                                try
                                {
                                    // After Kill, up to 60 seconds are allowed for the exit.
                                    // Whether the kill succeeds, lags or fails,
                                    // MethodTimeoutException is thrown afterwards.
                                    processInstance.Kill();
                                    int msToWait = 60000;
                                    if (processInstance.WaitForExit(msToWait))
                                    {
                                        debugMessage("CallApplication - process killed");
                                    }
                                    else
                                    {
                                        debugMessage("CallApplication - process not killed in defined timeout: " +
                                                     msToWait + " ms");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    debugMessage("CallApplication - process not killed: " + ex.ToString());
                                }

                                throw new MethodTimeoutException(ExceptionsMessages.MethodTimeoutException);
                            }
                        }
                    } while (!processInstance.WaitForExit(1000));
                }
                else
                    debugMessage("CallApplication - process not created");
				
                debugMessage("CallApplication end");
            } finally
            {
                // Close frees the Process handle but does not end a program that is still running.
                if (processInstance != null)
                    processInstance.Close();
            }
        }



        /// <summary>
        /// Entities without Exchange add nothing. The others append, in enumeration order, the text
        /// ParseQueryString builds from their mode, query and parameters, directly after the base
        /// parameters with no separator added.
        /// </summary>
        protected void CallApplication(Binding binding, IEnumerable<ExchangeEntity> entites)
        {
            StringBuilder fullArguments = new StringBuilder(BuildBaseAppParamsString(binding.Parameters));

            foreach (ExchangeEntity entity in entites)
            {
                if (entity.Exchange == null)
                    continue;

                fullArguments.Append(
                    ParseQueryString(entity.Mode, entity.Exchange.Query, entity.Exchange.Parameters));
            }

            CallApplication(binding.Address, fullArguments.ToString(), binding.Timeout);           
        }




        /// <summary>
        /// Buildnuti seznamu parametru
        /// </summary>
        /// <returns></returns>
        protected virtual string BuildBaseAppParamsString(IEnumerable<Quaretix.InShop.DataConnectors.Configurations.Parameter> parameters)
        {
            // Each parameter's Format is a composite format string with {0} as Name and {1} as
            // Value, and the results are joined with nothing between them. For example, Format "
            // -{0}={1}" with Name "user" and Value "abc" adds " -user=abc"; a Format with other
            // placeholders throws FormatException.
            StringBuilder strBld = new StringBuilder();

            foreach (Configurations.Parameter prm in parameters)
            {
                strBld.Append(string.Format(prm.Format, prm.Name, prm.Value));
            }

            return strBld.ToString();
        }


        public override void Select(Channel channel)
        {
            // Uknow is reported when the call or the analysis throws, because the completed event
            // is raised in every case, after the failed event.
            States state = Quaretix.InShop.DataConnectors.States.Uknow;
            try
            {
                CallApplication(channel.Binding, channel.Entites);
                state = AnalyzeSelectResult(channel);                
            }
            catch (Exception ex)
            {
                debugMessage("Error in Select: " + ex.Message);
                OnSelectFailed(new EventArgs<Exception>(ex));
            }
            OnSelectCompleted(new EventArgs<States>(state));
        }

        public override void Update(Channel channel)
        {
            // Same sequence as Select, with the update analysis and the update events.
            States state = States.Uknow;
            try
            {
                CallApplication(channel.Binding, channel.Entites);
                state = AnalyzeUpdateResult(channel);
            }
            catch (Exception ex)
            {
                debugMessage("Error in Select: " + ex.Message);
                OnUpdateFailed(new EventArgs<Exception>(ex));
            }
            OnUpdateCompleted(new EventArgs<States>(state));
        }

    }
}
