/*
 * Holds the stored fields of a skin, keyed by IDSkin through GetPrimaryKey and SetPrimaryKey;
 * every ID field starts at int.MinValue and Name starts empty until data is assigned.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class SkinAttributes : ISObjectBaseAttributes
    {
        public int IDSkin = int.MinValue;
        public string Name = string.Empty;
        public int IDTemplateSet = int.MinValue;
        public int IDDefaultTemplateSet = int.MinValue;
        public int IDSchema = int.MinValue;
        public int IDDefaultSchema = int.MinValue;

        public override int GetPrimaryKey() { return IDSkin; }

        public override void SetPrimaryKey(int Value) { IDSkin = Value; }
    }
}
