/*
 * Business object for a shop skin. It stores the current and default template set and schema
 * identifiers in SkinAttributes and resolves each to its object on demand. Its usage conditions
 * come from a child collection that is created lazily. Saving writes the skin first and then its
 * conditions, giving conditions without a key this skin. The lookup constructor loads a skin by
 * UniqueID or ExternalID, and AssignForUpdate can reload a stored skin before preparing it for
 * editing.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vzhled obchodu (tabulka Skin): sada sablon a schema, vychozi sada a schema, ktere plati,
    /// neni-li vybrana jina, a podminky, za kterych se vzhled pouzije (profil, jazyk, uroven
    /// katalogu, vyrobce).
    /// </summary>
    public class Skin : ISObjectBase
    {
        /// <summary>
        /// Field store that holds the name and every identifier; the object fields below only cache
        /// what those identifiers resolve to.
        /// </summary>
        private SkinAttributes _Attributes = new SkinAttributes();
        private TemplateSet _TemplateSet = null;
        private TemplateSet _DefaultTemplateSet = null;
        private Schema _Schema = null;
        private Schema _DefaultSchema = null;
        /// <summary>
        /// Created on the first access to AllSkinUsageConditions; while it is null, SaveAttrs
        /// leaves the conditions untouched.
        /// </summary>
        private SkinUsageConditionCollection _AllSkinUsageConditions = null;

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new SkinAttributes(); }

        public int IDSkin
        {
            get { CheckAttributes("IDSkin"); return _Attributes.IDSkin; }
            set { _Attributes.IDSkin = SetAttrribute(ref _Attributes.IDSkin, value); }
        }

        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }

        /// <summary>
        /// TextID is held on ISObject, not in SkinAttributes.
        /// </summary>
        public string TextID
        {
            get { return ISObject.TextID; }
            set { ISObject.TextID = value; }
        }

        public int IDTemplateSet
        {
            get { CheckAttributes("IDTemplateSet"); return _Attributes.IDTemplateSet; }
            set { _Attributes.IDTemplateSet = SetAttrribute(ref _Attributes.IDTemplateSet, value); }
        }

        public TemplateSet TemplateSet
        {
            // Each object property caches its resolved object and passes the current identifier to
            // GetPropertyValue. Each setter writes the object's identifier, or int.MinValue for
            // null, into the matching field.
            get { return _TemplateSet = (TemplateSet)GetPropertyValue("TemplateSet", _TemplateSet, IDTemplateSet); }
            set { _TemplateSet = (TemplateSet)SetProperty(_TemplateSet, value, ref _Attributes.IDTemplateSet, value != null ? value.IDTemplateSet : int.MinValue); }
        }

        public int IDDefaultTemplateSet
        {
            get { CheckAttributes("IDDefaultTemplateSet"); return _Attributes.IDDefaultTemplateSet; }
            set { _Attributes.IDDefaultTemplateSet = SetAttrribute(ref _Attributes.IDDefaultTemplateSet, value); }
        }

        public TemplateSet DefaultTemplateSet
        {
            get { return _DefaultTemplateSet = (TemplateSet)GetPropertyValue("DefaultTemplateSet", _DefaultTemplateSet, IDDefaultTemplateSet); }
            // DefaultTemplateSet writes into IDDefaultTemplateSet and leaves IDTemplateSet
            // unchanged; DefaultSchema does the same with IDDefaultSchema.
            set { _DefaultTemplateSet = (TemplateSet)SetProperty(_DefaultTemplateSet, value, ref _Attributes.IDDefaultTemplateSet, value != null ? value.IDTemplateSet : int.MinValue); }
        }

        public int IDSchema
        {
            get { CheckAttributes("IDSchema"); return _Attributes.IDSchema; }
            set { _Attributes.IDSchema = SetAttrribute(ref _Attributes.IDSchema, value); }
        }

        public Schema Schema
        {
            get { return _Schema = (Schema)GetPropertyValue("Schema", _Schema, IDSchema); }
            set { _Schema = (Schema)SetProperty(_Schema, value, ref _Attributes.IDSchema, value != null ? value.IDSchema : int.MinValue); }
        }

        public int IDDefaultSchema
        {
            get { CheckAttributes("IDDefaultSchema"); return _Attributes.IDDefaultSchema; }
            set { _Attributes.IDDefaultSchema = SetAttrribute(ref _Attributes.IDDefaultSchema, value); }
        }

        public Schema DefaultSchema
        {
            get { return _DefaultSchema = (Schema)GetPropertyValue("DefaultSchema", _DefaultSchema, IDDefaultSchema); }
            set { _DefaultSchema = (Schema)SetProperty(_DefaultSchema, value, ref _Attributes.IDDefaultSchema, value != null ? value.IDSchema : int.MinValue); }
        }

        /// <summary>
        /// Podminky pouziti vzhledu (kolekce SkinUsageConditionsForSkin).
        /// </summary>
        public SkinUsageConditionCollection AllSkinUsageConditions
        {
            get
            {
                // The collection is named SkinUsageConditionsForSkin and is owned by this skin.
                if (_AllSkinUsageConditions == null)
                    _AllSkinUsageConditions = new SkinUsageConditionCollection(_BusinessCore, "SkinUsageConditionsForSkin", this);
                return _AllSkinUsageConditions;
            }
        }

        /// <summary>
        /// Libovolny objekt, ktery si ke vzhledu pripojuje Designer (neuklada se).
        /// </summary>
        public object Tag { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Pripravi vzhled na zmeny (PrepareForUpdate); s Reload ho predtim znovu nacte z databaze.
        /// </summary>
        public void AssignForUpdate(bool Reload)
        {
            // A new skin is never reloaded; it is only prepared for update.
            if (Reload && !IsNew)
                Load(PrimaryKey);
            PrepareForUpdate();
        }

        /// <summary>
        /// The constructors build the skin by primary key, from ObjectData under a property name,
        /// or empty.
        /// </summary>
        public Skin(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public Skin(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        public Skin(BusinessCore inBusinessCore) : base(inBusinessCore) { }

        /// <summary>
        /// Vzhled podle UniqueID (nebo ExternalID) jeho ISObjectu. Vzhledy obchodu nejsou rozdeleny po
        /// hnizdech, IDNest (hnizdo uzivatele) proto vyber nemeni. Neznamy vzhled vyhodi EdbItmNotExists
        /// (ThrowIfNotFound), jinak zustane novym vzhledem.
        /// </summary>
        public Skin(BusinessCore inBusinessCore, string UniqueID, int IDNest, bool ThrowIfNotFound) : base(inBusinessCore)
        {
            // IDNest plays no part in the lookup, and FindID returns int.MinValue when no skin
            // matches.
            int id = LayoutModule.FindID(inBusinessCore, "Skin", "intIDSkin", LayoutModule.BY_UID_OR_EXTERNALID, UniqueID);
            if (id != int.MinValue)
                Load(id);
            else if (ThrowIfNotFound)
                throw new EdbItmNotExists("Skin " + UniqueID + " does not exist");
        }

        /// <summary>
        /// Vzhled se uklada pred svymi podminkami (doplni jim svuj klic).
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            // Captured before base.SaveAttrs, because it is read only after the save.
            bool wasNew = IsNew;
            base.SaveAttrs(CheckVersion);
            // Conditions are saved only if the collection was created and the skin is not marked
            // as deleted.
            if (_AllSkinUsageConditions != null && !IsSignedAsDeleted)
            {
                // Conditions without a skin key (int.MinValue) are given this skin, which was
                // saved just above; conditions that already carry an IDSkin keep it.
                for (int i = 0; i < _AllSkinUsageConditions.Count; i++)
                    if (_AllSkinUsageConditions[i].IDSkin == int.MinValue)
                        _AllSkinUsageConditions[i].Skin = this;
                // The conditions are saved with the same CheckVersion flag as the skin.
                _AllSkinUsageConditions.SaveCollection(CheckVersion);
                // After the first save of a new skin the collection is dropped, so the next access
                // to AllSkinUsageConditions builds a fresh one owned by the now-stored skin.
                if (wasNew)
                    _AllSkinUsageConditions = null;
            }
        }
    }
}
