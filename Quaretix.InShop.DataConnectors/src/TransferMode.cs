/*
 * Transfer modes: Undefine as the zero default, then Insert, Update and Delete.
 */
namespace Quaretix.InShop.DataConnectors
{
    public enum TransferMode
    {
        Undefine,
        Insert,
        Update,
        Delete
        
    }
}
