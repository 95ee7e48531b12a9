/*
 * Stored fields of a per-profile tag property value keyed by IDTagPropertiesValues; strValue holds
 * the value as text and starts empty, while the IDs start at int.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TagPropertiesValuesAttributes : BaseAttributes
    {
        public int IDTagPropertiesValues = int.MinValue;
        public int IDTagProperties = int.MinValue;
        public int IDProfile = int.MinValue;
        public string strValue = string.Empty;

        public override int GetPrimaryKey() { return IDTagPropertiesValues; }

        public override void SetPrimaryKey(int Value) { IDTagPropertiesValues = Value; }
    }
}
