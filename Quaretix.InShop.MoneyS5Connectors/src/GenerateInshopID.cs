/*
 * Three numbered options, starting at 1, for how an InShop identifier is handled.
 */
using Quaretix.InShop.DataConnectors.Extension;

namespace Quaretix.InShop.MoneyS5Connectors
{
    public enum GenerateInshopID
    {
        NoAction=1,
        ConvertToInshopID = 2,
        GenereteNewInshopID = 3,
    }

}
