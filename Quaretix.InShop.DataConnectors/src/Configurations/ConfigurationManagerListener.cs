/*
 * Listens to data connector runs and writes the configuration it was given back to that
 * configuration's own Path after a run completes or fails; the begin handler does nothing.
 */
using System;
namespace Quaretix.InShop.DataConnectors.Configurations
{
    internal class ConfigurationManagerListener:IDataConnectorListener
    {
        Configuration actualConfiguration;
        internal ConfigurationManagerListener(Configuration configuration)
        {
            actualConfiguration = configuration;
        }
        #region IDataConnectorListener Member

        public void ExecuteBeginHandler(object sender, ExecutedBeginEventArgs e)
        { }

        public void ExecuteCompletedHandler(object sender, ExecutedCompletedEventArgs e)
        {
            // A completed event with IsExecuteCompleted false saves nothing, while the failure
            // handler saves unconditionally; both skip a null configuration or an empty Path.
            if (e.IsExecuteCompleted)
            {
                if (actualConfiguration != null && !String.IsNullOrEmpty(actualConfiguration.Path))
                    ConfigurationManager.Save(actualConfiguration, actualConfiguration.Path);
            }
        }

        public void ExecuteFailedHandler(object sender, ExecutedFailEventArgs e)
        {
            if (actualConfiguration != null && !String.IsNullOrEmpty(actualConfiguration.Path))
                ConfigurationManager.Save(actualConfiguration, actualConfiguration.Path);
        }

        #endregion
    }
}
