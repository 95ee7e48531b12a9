/*
 * Plain mutable settings holder with defaults: lengths 6 and 10, a required-space flag set to true
 * and a number-splitting flag set to false.
 */
using System.Web;
using System.Resources;

using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.ResourceProvider;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.ShopManager
{
    public class SentenceSplitOptions
    {
        public int MinSentenceLen = 6;
        public int MinRestLen = 10;
        public bool SpaceBetweenSentencesRequired = true;
        public bool SplitNumbers = false;

    }
}
