/*
 * Serializable field store of ProfileLanguage, with IDProfileLanguage as the primary key.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class ProfileLanguageAttributes : BaseAttributes
    {
        public int IDProfileLanguage = int.MinValue;
        public int IDProfile = int.MinValue;
        public int IDLanguage = int.MinValue;
        /// <summary>
        /// Stays false until a language is marked as the profile's default.
        /// </summary>
        public bool IsDefault = false;

        public override int GetPrimaryKey() { return IDProfileLanguage; }

        public override void SetPrimaryKey(int Value) { IDProfileLanguage = Value; }
    }
}
