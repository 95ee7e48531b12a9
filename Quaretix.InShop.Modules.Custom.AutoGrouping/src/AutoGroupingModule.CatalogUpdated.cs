using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    public partial class AutoGroupingModule
    {
        /// <summary>
        /// True when a catalogue object (product, level, property, manufacturer) changed after fromDate,
        /// so an incremental grouping after a store upload has something to regroup.
        /// </summary>
        private bool getIsCatalogUpdated(DateTime fromDate)
        {
            DateTime lastChange = getLastISObjectModification(_infrastructure.BusinessCore, new ISObjectTypeEnum[] {
                ISObjectTypeEnum.ISObjectTypeProduct, ISObjectTypeEnum.iotLevel, ISObjectTypeEnum.iotProperty, ISObjectTypeEnum.iotManufacturer });
            return lastChange > fromDate;
        }
    }
}
