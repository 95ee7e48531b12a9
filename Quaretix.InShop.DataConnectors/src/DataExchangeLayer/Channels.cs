/*
 * Groups an Import and an Export Channel and lets a configuration path reach them: getItemByType
 * returns the channel that matches a ChannelsItemType parameter.
 */
using Quaretix.InShop.DataConnectors.Configurations;

using System;
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class Channels:IConfigurationItemType
    {
        Channel _import;
        Channel _export;
        public Channels ()
        {
            this.Import = new Channel ();
            this.Export = new Channel ();
        }
        public Channel Import
        {
            get { return _import; }
            set { _import = value; }
        }
        public Channel Export
        {
            get { return _export; }
            set { _export = value; }
        }
        #region  ItemType implemenation
        public object getItemByType (IConfigurationItemTypeParam param)
        {
            // The value is round-tripped through its name with Enum.Parse before the switch; a
            // null EnumItemType, a non-ChannelsItemType value, or any value other than Import or
            // Export yields null.
            if (param.EnumItemType != null && param.EnumItemType is ChannelsItemType) {
                switch ((ChannelsItemType)Enum.Parse (typeof (ChannelsItemType), param.EnumItemType.ToString ())) {
                    case ChannelsItemType.Import:
                        return Import;
                    case ChannelsItemType.Export:
                        return Export;
                    default:
                        return null;
                }

            }
            return null;
        }
        #endregion
    }
}
