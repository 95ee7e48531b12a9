/*
 * Business object that links one user text to one text group. The row's values live in a
 * UserTextInTextGroupAttributes instance that the base class reaches through Attributes. Each
 * linked row is exposed both as a plain int id and as an object loaded on demand. Setting the
 * object also writes its id into the matching attribute, so the id and the object stay in step.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Zarazeni uzivatelskeho textu do skupiny textu (tabulka UserTextInTextGroup).
    /// </summary>
    public class UserTextInTextGroup : BaseBusinessObject
    {
        private UserTextInTextGroupAttributes _Attributes = new UserTextInTextGroupAttributes();
        private UserText _UserText = null;
        private TextGroup _TextGroup = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        /// <summary>
        /// Recreates the attribute holder only when it is missing, so values that are already
        /// loaded are kept.
        /// </summary>
        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new UserTextInTextGroupAttributes(); }

        public int IDUserTextInTextGroup
        {
            get { CheckAttributes("IDUserTextInTextGroup"); return _Attributes.IDUserTextInTextGroup; }
            set { _Attributes.IDUserTextInTextGroup = SetAttrribute(ref _Attributes.IDUserTextInTextGroup, value); }
        }

        public int IDUserText
        {
            get { CheckAttributes("IDUserText"); return _Attributes.IDUserText; }
            set { _Attributes.IDUserText = SetAttrribute(ref _Attributes.IDUserText, value); }
        }

        public UserText UserText
        {
            // The cached object is passed in and the result is stored back, so later reads reuse
            // it. The lookup uses the current IDUserText.
            get { return _UserText = (UserText)GetPropertyValue("UserText", _UserText, IDUserText); }
            // A null value clears the link by writing int.MinValue, the same marker a new record
            // starts with.
            set { _UserText = (UserText)SetProperty(_UserText, value, ref _Attributes.IDUserText, value != null ? value.IDUserText : int.MinValue); }
        }

        public int IDTextGroup
        {
            get { CheckAttributes("IDTextGroup"); return _Attributes.IDTextGroup; }
            set { _Attributes.IDTextGroup = SetAttrribute(ref _Attributes.IDTextGroup, value); }
        }

        public TextGroup TextGroup
        {
            get { return _TextGroup = (TextGroup)GetPropertyValue("TextGroup", _TextGroup, IDTextGroup); }
            // Same pattern as UserText: the group's IDTextGroup is copied into the attributes, or
            // int.MinValue for null.
            set { _TextGroup = (TextGroup)SetProperty(_TextGroup, value, ref _Attributes.IDTextGroup, value != null ? value.IDTextGroup : int.MinValue); }
        }

        public UserTextInTextGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public UserTextInTextGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public UserTextInTextGroup(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }
}
