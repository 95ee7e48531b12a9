/*
 * Stored fields of a template-set default value keyed by IDTagPropertiesDefValueForTemplate;
 * DefaultValue, PossibleValues and PossibleTexts are raw text that
 * TagPropertiesDefValueForTemplate converts, and all start empty.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TagPropertiesDefValueForTemplateAttributes : BaseAttributes
    {
        public int IDTagPropertiesDefValueForTemplate = int.MinValue;
        public int IDTagProperties = int.MinValue;
        public int IDTemplateSet = int.MinValue;
        public string DefaultValue = string.Empty;
        public string PossibleValues = string.Empty;
        public string PossibleTexts = string.Empty;

        public override int GetPrimaryKey() { return IDTagPropertiesDefValueForTemplate; }

        public override void SetPrimaryKey(int Value) { IDTagPropertiesDefValueForTemplate = Value; }
    }
}
