using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Skupina uzivatelskych textu obchodu (tabulka TextGroup), pripadne vnorena do jine skupiny.
    /// Texty jsou ve skupine pres UserTextInTextGroup; Add text do skupiny zaradi, Save skupiny
    /// zapise zarazeni.
    /// </summary>
    public class TextGroup : ISObjectBase
    {
        private TextGroupAttributes _Attributes = new TextGroupAttributes();
        private TextGroup _ParentGroup = null;
        private AllUserTextForGroupCollection _AllUserTexts = null;
        private UserTextForGroupCollection _SelectedUserTexts = null;
        private UserTextInTextGroupCollection _TextLinks = null;
        private TextGroupCollection _ChildGroups = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TextGroupAttributes(); }

        public int IDTextGroup
        {
            get { CheckAttributes("IDTextGroup"); return _Attributes.IDTextGroup; }
            set { _Attributes.IDTextGroup = SetAttrribute(ref _Attributes.IDTextGroup, value); }
        }

        public int IDParentTextGroup
        {
            get { CheckAttributes("IDParentTextGroup"); return _Attributes.IDParentTextGroup; }
            set { _Attributes.IDParentTextGroup = SetAttrribute(ref _Attributes.IDParentTextGroup, value); }
        }

        /// <summary>
        /// Nadrazena skupina, pro skupinu nejvyssi urovne null.
        /// </summary>
        public TextGroup ParentGroup
        {
            get { return _ParentGroup = (TextGroup)GetPropertyValue("ParentGroup", _ParentGroup, IDParentTextGroup); }
            set { _ParentGroup = (TextGroup)SetProperty(_ParentGroup, value, ref _Attributes.IDParentTextGroup, value != null ? value.IDTextGroup : int.MinValue); }
        }

        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }

        public int Priority
        {
            get { CheckAttributes("Priority"); return _Attributes.Priority; }
            set { _Attributes.Priority = SetAttrribute(ref _Attributes.Priority, value); }
        }

        public DateTime LastModification
        {
            get { CheckAttributes("LastModification"); return _Attributes.LastModification; }
            set { _Attributes.LastModification = SetAttrribute(ref _Attributes.LastModification, value); }
        }

        /// <summary>
        /// Vsechny texty skupiny (kolekce AllUserTextsForGroup).
        /// </summary>
        public AllUserTextForGroupCollection AllUserTexts
        {
            get
            {
                if (_AllUserTexts == null)
                    _AllUserTexts = new AllUserTextForGroupCollection(_BusinessCore, "AllUserTextsForGroup", this);
                return _AllUserTexts;
            }
        }

        /// <summary>
        /// Texty skupiny, ktere maji text pro aktivni profil a jazyk (kolekce SelectedUserTextsForGroup).
        /// </summary>
        public UserTextForGroupCollection SelectedUserTexts
        {
            get
            {
                if (_SelectedUserTexts == null)
                {
                    _SelectedUserTexts = new UserTextForGroupCollection(_BusinessCore, "SelectedUserTextsForGroup", this);
                    _SelectedUserTexts.setFilterCondition("UserLanguageTextProfile", LayoutValues.ActiveProfileID(_BusinessCore));
                    _SelectedUserTexts.setFilterCondition("UserLanguageTextLanguage", LayoutValues.ActiveLanguageID(_BusinessCore));
                }
                return _SelectedUserTexts;
            }
        }

        /// <summary>
        /// Podrizene skupiny (kolekce ChildTextGroups).
        /// </summary>
        public TextGroupCollection ChildGroups
        {
            get
            {
                if (_ChildGroups == null)
                    _ChildGroups = new TextGroupCollection(_BusinessCore, "ChildTextGroups", this);
                return _ChildGroups;
            }
        }

        private UserTextInTextGroupCollection TextLinks
        {
            get
            {
                if (_TextLinks == null)
                    _TextLinks = new UserTextInTextGroupCollection(_BusinessCore, "UserTextInTextGroupsForGroup", this);
                return _TextLinks;
            }
        }

        /// <summary>
        /// Text skupiny s danym identifikatorem (bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public UserText GetUserText(string UserTextIdentifier)
        {
            for (int i = 0; i < AllUserTexts.Count; i++)
                if (string.Compare(AllUserTexts[i].UserTextIdentifier, UserTextIdentifier, true) == 0)
                    return AllUserTexts[i];
            return null;
        }

        /// <summary>
        /// Zaradi text do skupiny (zapise se pri Save skupiny); text, ktery ve skupine je, se
        /// znovu nezaradi.
        /// </summary>
        public void Add(UserText Text)
        {
            for (int i = 0; i < TextLinks.Count; i++)
                if (TextLinks[i].UserText == Text || (!Text.IsNew && TextLinks[i].IDUserText == Text.IDUserText))
                    return;
            UserTextInTextGroup link = new UserTextInTextGroup(_BusinessCore);
            link.UserText = Text;
            link.TextGroup = this;
            TextLinks.Add(link);
            AllUserTexts.Add(Text);
        }

        /// <summary>
        /// Oznaci skupinu za zmenenou (LastModification), napr. po odeslani jejich textu jinam.
        /// </summary>
        public void MarkAsSend()
        {
            LastModification = DateTime.Now;
        }

        public TextGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public TextGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public TextGroup(BusinessCore inBusinessCore) : base(inBusinessCore) { }

        /// <summary>
        /// Skupina se jmenem, UniqueID nebo ExternalID Name, se kterou se pracuje z hnizda IDNest (Designer, obchod, vymena
        /// dat). Neexistuje-li, je s CreateIfNotExists novou skupinou tohoto jmena (zapise se prvnim Save), jinak
        /// EdbItmNotExists.
        /// </summary>
        public TextGroup(BusinessCore inBusinessCore, string Name, int IDNest, bool CreateIfNotExists) : base(inBusinessCore)
        {
            this.IDNest = IDNest;
            int id = LayoutModule.FindID(inBusinessCore, "TextGroup", "intIDTextGroup", "UPPER(T.strName) = @value OR " + LayoutModule.BY_UID_OR_EXTERNALID, Name);
            if (id != int.MinValue)
                Load(id);
            else if (CreateIfNotExists)
                this.Name = Name;
            else
                throw new Quaretix.InShop.Misc.Exceptions.EdbItmNotExists(string.Format("TextGroup '{0}' does not exist", Name));
        }

        /// <summary>
        /// Hnizdo, ze ktereho se se skupinou pracuje (int.MinValue = neurceno).
        /// </summary>
        public int IDNest { get; private set; } = int.MinValue;

        /// <summary>
        /// Skupina se uklada pred zarazenim textu; neulozene zarazene texty se ulozi pred nim.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            if (!IsSignedAsDeleted)
                LastModification = DateTime.Now;
            base.SaveAttrs(CheckVersion);
            if (_TextLinks != null && !IsSignedAsDeleted)
            {
                for (int i = 0; i < _TextLinks.Count; i++)
                {
                    UserTextInTextGroup link = _TextLinks[i];
                    if (link.IsNew)
                    {
                        if (link.UserText.IsNew)
                            link.UserText.Save(CheckVersion);
                        link.TextGroup = this;
                    }
                }
                _TextLinks.SaveCollection(CheckVersion);
                _TextLinks = null;
                _AllUserTexts = null;
                _SelectedUserTexts = null;
            }
        }
    }
}
