/*
 * Stored fields of one user text in one profile and language. The ids start at int.MinValue to
 * mark them as unset and the texts start empty. IDUserLanguageText is the primary key that the
 * base class reads and sets.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class UserLanguageTextAttributes : BaseAttributes
    {
        public int IDUserLanguageText = int.MinValue;
        public int IDUserText = int.MinValue;
        public int IDProfile = int.MinValue;
        public int IDLanguage = int.MinValue;
        public string Text = string.Empty;
        public string DefaultText = string.Empty;
        public bool UseUserText = false;

        public override int GetPrimaryKey() { return IDUserLanguageText; }

        public override void SetPrimaryKey(int Value) { IDUserLanguageText = Value; }
    }
}
