/*
 * Stored fields of a skin usage condition keyed by IDSkinUsageCondition; the five ID fields start
 * at int.MinValue, the value SkinUsageCondition writes when a related object is set to null, and
 * IsDefault starts false.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class SkinUsageConditionAttributes : BaseAttributes
    {
        public int IDSkinUsageCondition = int.MinValue;
        public int IDSkin = int.MinValue;
        public int IDProfile = int.MinValue;
        public int IDLanguage = int.MinValue;
        public int IDLevel = int.MinValue;
        public int IDManufacturer = int.MinValue;
        public bool IsDefault = false;

        public override int GetPrimaryKey() { return IDSkinUsageCondition; }

        public override void SetPrimaryKey(int Value) { IDSkinUsageCondition = Value; }
    }
}
