/*
 * Stored fields of the link between a user text and a text group. Every id starts at int.MinValue
 * as unset, and the link's own id serves as the primary key.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class UserTextInTextGroupAttributes : BaseAttributes
    {
        public int IDUserTextInTextGroup = int.MinValue;
        public int IDUserText = int.MinValue;
        public int IDTextGroup = int.MinValue;

        public override int GetPrimaryKey() { return IDUserTextInTextGroup; }

        public override void SetPrimaryKey(int Value) { IDUserTextInTextGroup = Value; }
    }
}
