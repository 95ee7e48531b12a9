using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Skupina konfiguracnich tagu vzhledu (tabulka TagGroups), napr. nastaveni odesilani SMS.
    /// Skupinu najde LayoutModule.GetTagGroups podle UniqueID nebo ExternalID jejiho ISObjectu.
    /// Save ulozi skupinu i jeji tagy s vlastnostmi a hodnotami.
    /// </summary>
    public class TagGroups : ISObjectBase
    {
        private TagGroupsAttributes _Attributes = new TagGroupsAttributes();
        private TagCollection _Tags = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TagGroupsAttributes(); }

        public int IDTagGroups
        {
            get { CheckAttributes("IDTagGroups"); return _Attributes.IDTagGroups; }
            set { _Attributes.IDTagGroups = SetAttrribute(ref _Attributes.IDTagGroups, value); }
        }

        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }

        public string Description
        {
            get { CheckAttributes("Description"); return _Attributes.Description; }
            set { _Attributes.Description = SetAttrribute(ref _Attributes.Description, value); }
        }

        public int Priority
        {
            get { CheckAttributes("Priority"); return _Attributes.Priority; }
            set { _Attributes.Priority = SetAttrribute(ref _Attributes.Priority, value); }
        }

        /// <summary>
        /// Cas posledniho ulozeni skupiny (nastavuje Save).
        /// </summary>
        public DateTime LastModification
        {
            get { CheckAttributes("LastModification"); return _Attributes.LastModification; }
            set { _Attributes.LastModification = SetAttrribute(ref _Attributes.LastModification, value); }
        }

        /// <summary>
        /// Tagy skupiny (kolekce TagsForGroup).
        /// </summary>
        public TagCollection Tags
        {
            get
            {
                if (_Tags == null)
                    _Tags = new TagCollection(_BusinessCore, "TagsForGroup", this);
                return _Tags;
            }
        }

        /// <summary>
        /// Novy (neulozeny) tag teto skupiny, pridany do Tags.
        /// </summary>
        public Tag CreateTag()
        {
            Tag tag = new Tag(_BusinessCore);
            tag.TagGroups = this;
            Tags.Add(tag);
            return tag;
        }

        /// <summary>
        /// Oznaci skupinu za zmenenou (LastModification), napr. po odeslani jejich stranek jinam.
        /// </summary>
        public void MarkAsSend()
        {
            LastModification = DateTime.Now;
        }

        /// <summary>
        /// Nacte tagy skupiny znovu z databaze.
        /// </summary>
        public void Refresh()
        {
            _Tags = null;
        }

        public TagGroups(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public TagGroups(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public TagGroups(BusinessCore inBusinessCore) : base(inBusinessCore) { }

        /// <summary>
        /// Skupina se jmenem, UniqueID nebo ExternalID Name, se kterou se pracuje z hnizda IDNest (Designer, obchod, vymena
        /// dat). Neexistuje-li, je s CreateIfNotExists novou skupinou tohoto jmena (zapise se prvnim Save), jinak
        /// EdbItmNotExists.
        /// </summary>
        public TagGroups(BusinessCore inBusinessCore, string Name, int IDNest, bool CreateIfNotExists) : base(inBusinessCore)
        {
            this.IDNest = IDNest;
            int id = LayoutModule.FindID(inBusinessCore, "TagGroups", "intIDTagGroups", "UPPER(T.strName) = @value OR " + LayoutModule.BY_UID_OR_EXTERNALID, Name);
            if (id != int.MinValue)
                Load(id);
            else if (CreateIfNotExists)
                this.Name = Name;
            else
                throw new Quaretix.InShop.Misc.Exceptions.EdbItmNotExists(string.Format("TagGroups '{0}' does not exist", Name));
        }

        /// <summary>
        /// Hnizdo, ze ktereho se se skupinou pracuje (int.MinValue = neurceno).
        /// </summary>
        public int IDNest { get; private set; } = int.MinValue;

        /// <summary>
        /// Skupina se uklada pred svymi tagy (doplni jim klic skupiny); ulozene tagy zustavaji v Tags
        /// (volajici s nimi dal pracuje, napr. nastavuje hodnoty a skupinu uklada znovu).
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            if (!IsSignedAsDeleted)
                LastModification = DateTime.Now;
            base.SaveAttrs(CheckVersion);
            if (_Tags != null && !IsSignedAsDeleted)
            {
                for (int i = 0; i < _Tags.Count; i++)
                    if (_Tags[i].IDTagGroups == int.MinValue || _Tags[i].IDTagGroups == PrimaryKey)
                        _Tags[i].TagGroups = this;
                _Tags.SaveCollection(CheckVersion);
            }
        }
    }
}
