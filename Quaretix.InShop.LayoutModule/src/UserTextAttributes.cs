/*
 * Stored fields of a user text: its id, which is also the primary key, a text identifier, and a
 * category number that starts at zero.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class UserTextAttributes : ISObjectBaseAttributes
    {
        public int IDUserText = int.MinValue;
        public string UserTextIdentifier = string.Empty;
        public int Category = 0;

        public override int GetPrimaryKey() { return IDUserText; }

        public override void SetPrimaryKey(int Value) { IDUserText = Value; }
    }
}
