/*
 * Stored fields of a per-language tag property value keyed by IDTagPropertyLangValue; strValue and
 * UrlRef start empty, IsDefault false and the ID fields int.MinValue. The value type is not among
 * them.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TagPropertyLangValueAttributes : BaseAttributes
    {
        public int IDTagPropertyLangValue = int.MinValue;
        public int IDTagProperties = int.MinValue;
        public int IDProfile = int.MinValue;
        public int IDLanguage = int.MinValue;
        public string strValue = string.Empty;
        public bool IsDefault = false;
        public string UrlRef = string.Empty;

        public override int GetPrimaryKey() { return IDTagPropertyLangValue; }

        public override void SetPrimaryKey(int Value) { IDTagPropertyLangValue = Value; }
    }
}
