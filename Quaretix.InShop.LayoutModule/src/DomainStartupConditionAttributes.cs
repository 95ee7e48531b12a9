/*
 * Serializable field holder for DomainStartupCondition. An int.MinValue key marks an unassigned
 * row, the strings start empty rather than null, and both primary-key methods work on
 * IDDomainStartupCondition.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class DomainStartupConditionAttributes : BaseAttributes
    {
        public int IDDomainStartupCondition = int.MinValue;
        public string Domain = string.Empty;
        public string Conditions = string.Empty;

        public override int GetPrimaryKey() { return IDDomainStartupCondition; }

        public override void SetPrimaryKey(int Value) { IDDomainStartupCondition = Value; }
    }
}
