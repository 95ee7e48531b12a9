/*
 * Stored fields of a tag keyed by IDTag; IDTagGroups starts at int.MinValue like the key, the text
 * fields start empty and Priority starts at zero.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TagAttributes : BaseAttributes
    {
        public int IDTag = int.MinValue;
        public int IDTagGroups = int.MinValue;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public int Priority = 0;

        public override int GetPrimaryKey() { return IDTag; }

        public override void SetPrimaryKey(int Value) { IDTag = Value; }
    }
}
