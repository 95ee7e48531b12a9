/*
 * Stored fields of a tag group keyed by IDTagGroups, derived from ISObjectBaseAttributes rather
 * than BaseAttributes; LastModification starts at DateTime.MinValue, texts empty and Priority
 * zero.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TagGroupsAttributes : ISObjectBaseAttributes
    {
        public int IDTagGroups = int.MinValue;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public int Priority = 0;
        public DateTime LastModification = DateTime.MinValue;

        public override int GetPrimaryKey() { return IDTagGroups; }

        public override void SetPrimaryKey(int Value) { IDTagGroups = Value; }
    }
}
