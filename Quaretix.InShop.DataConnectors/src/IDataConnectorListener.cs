/*
 * Three handlers a listener supplies for a connector execution: one for its start, one for its
 * completion and one for its failure.
 */
namespace Quaretix.InShop.DataConnectors
{
    public interface IDataConnectorListener
    {
        void ExecuteBeginHandler(object sender, ExecutedBeginEventArgs e);
        void ExecuteCompletedHandler(object sender, ExecutedCompletedEventArgs e);
        void ExecuteFailedHandler(object sender, ExecutedFailEventArgs e);
    }
}
