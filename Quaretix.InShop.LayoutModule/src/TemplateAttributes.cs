/*
 * Stored fields of a template keyed by IDTemplate; IDTemplateSet links it to its set and starts at
 * int.MinValue, while PageIdentifier, UsageType and Path start empty.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TemplateAttributes : BaseAttributes
    {
        public int IDTemplate = int.MinValue;
        public int IDTemplateSet = int.MinValue;
        public string PageIdentifier = string.Empty;
        public string UsageType = string.Empty;
        public string Path = string.Empty;

        public override int GetPrimaryKey() { return IDTemplate; }

        public override void SetPrimaryKey(int Value) { IDTemplate = Value; }
    }
}
