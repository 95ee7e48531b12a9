/*
 * Stored fields of one tag property keyed by IDTagProperties and linked to its tag by IDTag; all
 * text fields start empty, all flags false and Priority zero.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    [Serializable]
    public class TagPropertiesAttributes : BaseAttributes
    {
        public int IDTagProperties = int.MinValue;
        public int IDTag = int.MinValue;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public string strType = string.Empty;
        public string DefaultValue = string.Empty;
        public string TextID = string.Empty;
        /// <summary>
        /// Both lists are kept as single strings, which the business objects split and join through
        /// the TagProperties list helpers.
        /// </summary>
        public string PossibleValues = string.Empty;
        public string PossibleTexts = string.Empty;
        public bool LangDependant = false;
        public bool Hidden = false;
        public bool ManagerHidden = false;
        public bool IsRequired = false;
        public int Priority = 0;

        public override int GetPrimaryKey() { return IDTagProperties; }

        public override void SetPrimaryKey(int Value) { IDTagProperties = Value; }
    }
}
