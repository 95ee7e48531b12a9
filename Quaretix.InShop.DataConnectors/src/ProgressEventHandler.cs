/*
 * Event delegate that passes progress information in ProgressEventArgs from a sender.
 */
namespace Quaretix.InShop.DataConnectors
{
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
