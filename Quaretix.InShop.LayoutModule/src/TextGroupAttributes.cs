/*
 * Stored fields of a text group keyed by IDTextGroup; IDParentTextGroup links a group to another
 * group and starts at int.MinValue, Priority at zero and LastModification at DateTime.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TextGroupAttributes : ISObjectBaseAttributes
    {
        public int IDTextGroup = int.MinValue;
        public int IDParentTextGroup = int.MinValue;
        public string Name = string.Empty;
        public int Priority = 0;
        public DateTime LastModification = DateTime.MinValue;

        public override int GetPrimaryKey() { return IDTextGroup; }

        public override void SetPrimaryKey(int Value) { IDTextGroup = Value; }
    }
}
