/*
 * Serializable field store of ProfileFilter; IDProfileFilter is the primary key, and int.MinValue
 * marks any identifier that is not set.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class ProfileFilterAttributes : BaseAttributes
    {
        public int IDProfileFilter = int.MinValue;
        public int IDProfile = int.MinValue;
        public int IDFilter = int.MinValue;

        public override int GetPrimaryKey() { return IDProfileFilter; }

        public override void SetPrimaryKey(int Value) { IDProfileFilter = Value; }
    }
}
