/*
 * Stored fields of a template set keyed by IDTemplateSet; Name, Directory, SelectedVariant and
 * SelectedVersion all start as empty strings.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TemplateSetAttributes : ISObjectBaseAttributes
    {
        public int IDTemplateSet = int.MinValue;
        public string Name = string.Empty;
        public string Directory = string.Empty;
        public string SelectedVariant = string.Empty;
        public string SelectedVersion = string.Empty;

        public override int GetPrimaryKey() { return IDTemplateSet; }

        public override void SetPrimaryKey(int Value) { IDTemplateSet = Value; }
    }
}
