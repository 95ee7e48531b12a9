/*
 * A channel's main binding, with no members beyond BaseBinding.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    public class Binding : BaseBinding {

        public Binding() {
        }
    }
}
