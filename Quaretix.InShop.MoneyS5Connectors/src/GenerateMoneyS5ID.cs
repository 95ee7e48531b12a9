/*
 * Three numbered options, starting at 1, for how a MoneyS5 identifier is handled.
 */
using Quaretix.InShop.DataConnectors.Extension;

namespace Quaretix.InShop.MoneyS5Connectors
{
    public enum GenerateMoneyS5ID
    {
        NoAction=1,
        ConvertToMoneyID = 2,
        GenereteNewMoneyID = 3,
    }

}
