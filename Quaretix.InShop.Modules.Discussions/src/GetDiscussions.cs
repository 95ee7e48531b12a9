/*
 * Declares the page-tag providers for discussion and rating listings, their item templates, a few
 * other tags, and the Forum business object with its links to profiles. Each listing provider
 * names its item tag and action through the CollectionItem and CollectionAction overrides, and
 * subclasses change only the item tag or add filter values. Forum keeps its stored values in a
 * ForumAtributes instance and reaches profiles through a ForumInProfileCollection that is created
 * on first use. AddProfile adds a link only when the profile has none yet, Enabled checks the
 * active profile against those links, and SaveAttrs writes the links after the forum's own
 * attributes.
 */
using System;
using System.ComponentModel.Design;
using DynSql;
using InshopDiscussion.Sources.Module.Custom;
using InshopDiscussion.Sources.Module.Wap;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.GlobalConstants;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.ModulConfig;
using Quaretix.InShop.Modules.Discussions;
using Quaretix.InShop.MyShop.DataAccess;
using Quaretix.InShop.ShopManager.Backoffice.Module.Discussion;
using Quaretix.InShop.SharedUtils.Files;
using Quaretix.InShop.SharedUtils.Html;

namespace Quaretix.InShop.Modules.Discussions
{
    [System.Web.UI.ToolboxData("<{0}:GetDiscussions runat=server></{0}:GetDiscussions>")]
    public class GetDiscussions : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// Default is Int16.MaxValue - 1 = 32767 - 1 = 32766, stored as an int, and it holds until
        /// PageSize is assigned.
        /// </summary>
        private int _PageSize = Int16.MaxValue-1;

        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        private bool _OnlyAllowed = true;
        /// <summary>
        /// Tag name of the item template that renders each entry of this listing.
        /// </summary>
        public override string CollectionItem { get { return "GetDiscItem"; } }
        /// <summary>
        /// Action name reported for this listing, shared with GetAdminDiscussions.
        /// </summary>
        public override string CollectionAction { get { return "DoChangeLevel"; } }

        public bool OnlyAllowed
        {
            get { return _OnlyAllowed; }
            set { _OnlyAllowed = value; }
        }

        /// <summary>
        /// Kept as a raw string, so nothing here parses or checks it.
        /// </summary>
        public string Descending { get; set; }

    }
    [System.Web.UI.ToolboxData("<{0}:GetProductRatings runat=server></{0}:GetProductRatings>")]
    public class GetProductRatings : GetDiscussions
    {
        /// <summary>
        /// Only the item tag changes, so ratings use the discussion listing's action
        /// "DoChangeLevel", page size and OnlyAllowed default.
        /// </summary>
        public override string CollectionItem { get { return "GetRatingItem"; } }
        /// <summary>
        /// Rating bounds are kept as strings with no parsing or range check in this class.
        /// </summary>
        public string MinRating { get; set; }
        public string MaxRating { get; set; }
    }


    [System.Web.UI.ToolboxData("<{0}:GetAdminDiscussions runat=server></{0}:GetAdminDiscussions>")]
    public class GetAdminDiscussions : GetDiscussions
    {
        /// <summary>
        /// Returns the same tag and action values as GetDiscussions.
        /// </summary>
        public override string CollectionItem { get { return "GetDiscItem"; } }
        public override string CollectionAction { get { return "DoChangeLevel"; } }
    }

    [System.Web.UI.ToolboxData("<{0}:GetDiscItem runat=server />")]
    public class GetDiscItem : InshopBaseCollectionItemProvider
    {
        /// <summary>
        /// Reads and writes pass straight through to the base property.
        /// </summary>
        public override string ParentCollectionType
        {
            get { return base.ParentCollectionType; }
            set { base.ParentCollectionType = value; }
        }

        /// <summary>
        /// Output format defaults to "html" until the Format property is set.
        /// </summary>
        private string _Format = "html";
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }
    }

    [System.Web.UI.ToolboxData("<{0}:GetRatingItem runat=server />")]
    public class GetRatingItem : InshopBaseCollectionItemProvider
    {
        public override string ParentCollectionType
        {
            get { return base.ParentCollectionType; }
            set { base.ParentCollectionType = value; }
        }

        /// <summary>
        /// Output format defaults to "html", the same default as GetDiscItem.
        /// </summary>
        private string _Format = "html";
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }
    }


    [System.Web.UI.ToolboxData("<{0}:GetDiscAdminSettings runat=server />")]
    public class GetDiscAdminSettings : InShopBaseTagProvider
    {

    }

    [System.Web.UI.ToolboxData("<{0}:GetDiscForum runat=server />")]
    public class GetDiscForum : InShopBaseTagProvider
    {


    }

    [System.Web.UI.ToolboxData("<{0}:GetBallot runat=server />")]
    public class GetBallot : InShopBaseTagProvider
    {
    }

    public class GoogleRecaptcha : InShopBaseTagProvider
    {
        /// <summary>
        /// Stored exactly as assigned, with no check on its value.
        /// </summary>
        private string _PublicKey;
        public string PublicKey
        {
            set { _PublicKey = value; }
            get { return _PublicKey; }
        }
    }

    public class DiscussionDB
    {
        private string connectionString;

        public DiscussionDB()
        {

        }

        public Discussions[] GetAllDiscussions()
        {

            return null;
        }
    }

}

namespace Quaretix.InShop.Modules.Discussions
{
    #region Attributes
    class ForumAtributes : ISObjectBaseAttributes
    {
        /// <summary>
        /// int.MinValue marks a key that is not set, matching the int.MinValue that Forum.BallotDef
        /// writes into IDBallotDefinition when given null.
        /// </summary>
        public int IDForum = int.MinValue;
        public int IDBallotDefinition = int.MinValue;
        public bool AllowBallot = false;
        public bool AnswerOnlyAdmin = false;
        public bool AnswerAllowed = false;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string TagGroups = string.Empty;

        /// <summary>
        /// IDForum serves as the primary key for the base class.
        /// </summary>
        public override int GetPrimaryKey() { return IDForum; }
        public override void SetPrimaryKey(int Value) { IDForum = Value; }

    }

    class ForumInProfileAtributes : BaseAttributes
    {
        /// <summary>
        /// IDRow is the link row's own key; IDProfile and IDForum record the two ends of the link.
        /// </summary>
        public int IDRow = int.MinValue;
        public int IDProfile = int.MinValue;
        public int IDForum = int.MinValue;

        public override int GetPrimaryKey() { return IDRow; }
        public override void SetPrimaryKey(int Value) { IDRow = Value; }

    }

    #endregion

    #region Collections

    public class ForumCollection : BasicCollection
    {

        public ForumCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public ForumCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Hides the base indexer and casts the stored object to Forum, so an item of another type
        /// throws InvalidCastException.
        /// </summary>
        public new Forum this[int index]
        {
            get
            {
                return (Forum)GetObject(index);
            }
        }

    }

    /// <summary>
    /// Fora pro profil (zejmena pro Quaretix.InShop.Modules.Discussions.GetDiscForum)
    /// </summary>
    public class ForumCollectionForProfile : ForumCollection
    {
        public ForumCollectionForProfile(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
    }


    public class ForumInProfileCollection : BasicCollection
    {

        public ForumInProfileCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public ForumInProfileCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public new ForumInProfile this[int index]
        {
            get
            {
                // Casts each stored object to ForumInProfile, so the loops below throw on an item
                // of another type.
                return (ForumInProfile)GetObject(index);
            }
        }

        /// <summary>
        /// Return true for founded profile relation 
        /// </summary>
        public bool ForumIsDefinedForProfile(int IDProfile)
        {
            // Linear scan that stops at the first match; an empty collection returns false.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IDProfile == IDProfile)
                    return true;
            }
            return false;
        }

        public int FindForProfile(int IDProfile)
        {
            // Returns the index of the first matching link, so with duplicate links the later ones
            // are never found; -1 means no match.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IDProfile == IDProfile)
                    return i;
            }
            return -1;
        }
    }

    #endregion

    #region BusinessItem
    /// <summary>
    /// Diskuzni fora
    /// </summary>
    public class Forum : ISObjectBase
    {

        /// <summary>
        /// Type code passed to the base only by the constructors that create a new forum or look
        /// one up by external ID.
        /// </summary>
        public const int ISOT = 6002;

        private ForumAtributes _Attributes = new ForumAtributes();

        private BallotDef _BallotDef = null;

        private ForumInProfileCollection _ForumInProfileCollection = null;

        #region Constructors, Destructors, ...

        public Forum(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public Forum(BusinessCore inBusinessCore, String inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(ISOT, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
        }

        public Forum(BusinessCore inBusinessCore)
            : base(ISOT, inBusinessCore)
        {
        }

        public Forum(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override void CreateAttributes()
        {
            // Recreates the attribute holder only when it has been cleared, keeping any values
            // already loaded.
            if (_Attributes == null)
                _Attributes = new ForumAtributes();
        }
        #endregion

        #region Common Properties

        /// <summary>
        /// Unlike the other properties, this read skips CheckAttributes and returns the field as it
        /// stands.
        /// </summary>
        public int IDForum { get { return _Attributes.IDForum; } }


        public void AddProfile(Profile profile)
        {
            // A null profile is ignored without error.
            if (profile != null)
            {
                // The duplicate check keeps one link per profile, so calling this twice for the
                // same profile adds a single row.
                if (!ForumInProfileCollection.ForumIsDefinedForProfile(profile.IDProfile))
                {
                    ForumInProfile forumIP = new ForumInProfile(_BusinessCore);
                    // Setting Profile and Forum fills the new row's IDProfile and IDForum; the row
                    // exists only in memory until SaveAttrs saves the collection.
                    forumIP.Profile = profile;
                    forumIP.Forum = this;
                    ForumInProfileCollection.Add(forumIP);
                }
            }
        }


        public int IDBallotDefinition
        {
            // Each setter stores the value returned by SetAttrribute, and each getter calls
            // CheckAttributes with the property name before reading the field.
            set { _Attributes.IDBallotDefinition = SetAttrribute(ref _Attributes.IDBallotDefinition, value); }
            get
            {
                CheckAttributes("IDBallotDefinition");
                return _Attributes.IDBallotDefinition;
            }
        }

        public bool AllowBallot
        {
            set { _Attributes.AllowBallot = SetAttrribute(ref _Attributes.AllowBallot, value); }
            get
            {
                CheckAttributes("AllowBallot");
                return _Attributes.AllowBallot;
            }
        }

        public string TagGroups
        {
            set { _Attributes.TagGroups = SetAttrribute(ref _Attributes.TagGroups, value); }
            get
            {
                CheckAttributes("TagGroups");
                return _Attributes.TagGroups;
            }
        }

        public bool AnswerOnlyAdmin
        {
            set { _Attributes.AnswerOnlyAdmin = SetAttrribute(ref _Attributes.AnswerOnlyAdmin, value); }
            get
            {
                CheckAttributes("AnswerOnlyAdmin");
                return _Attributes.AnswerOnlyAdmin;
            }
        }

        public bool Enabled
        {
            get
            {
                // No active profile means the forum counts as disabled.
                bool enabled = false;
                if (_BusinessCore.ActiveProfile != null)
                    enabled = ForumInProfileCollection.FindForProfile(_BusinessCore.ActiveProfile.PrimaryKey) > -1;
                return enabled;
            }
        }

        public bool AnswerAllowed
        {
            set { _Attributes.AnswerAllowed = SetAttrribute(ref _Attributes.AnswerAllowed, value); }
            get
            {
                CheckAttributes("AnswerAllowed");
                return _Attributes.AnswerAllowed;
            }
        }

        public BallotDef BallotDef
        {
            // Keeps IDBallotDefinition in step with the object, writing int.MinValue when the
            // ballot is set to null; only this assembly can assign it.
            internal set { _BallotDef = (BallotDef)SetProperty(_BallotDef, value, ref _Attributes.IDBallotDefinition, (value != null ? value.PrimaryKey : int.MinValue)); }
            // The result of GetPropertyValue is cached in _BallotDef, with IDBallotDefinition as
            // the key to resolve.
            get { return _BallotDef = (BallotDef)GetPropertyValue("BallotDef", _BallotDef, this.IDBallotDefinition); }
        }

        /// <summary>
        /// Definovani diskusniho fora v profilu
        /// </summary>
        [ExchangeAttrs(true, "Forum")]
        public ForumInProfileCollection ForumInProfileCollection
        {
            get
            {
                // Created on first access under the name "ForumsInProfile" with this forum as
                // owner, and reused afterwards.
                if (_ForumInProfileCollection == null)
                    _ForumInProfileCollection = new ForumInProfileCollection(_BusinessCore, "ForumsInProfile", this);
                return _ForumInProfileCollection;
            }
        }

        protected override void SaveAttrs(bool CheckVersion)
        {
            // The forum's own attributes are saved first; the link rows follow only if the
            // collection was ever created through the property above.
            base.SaveAttrs(CheckVersion);
            if (_ForumInProfileCollection != null)
                _ForumInProfileCollection.SaveCollection(CheckVersion);
        }
        
        /// <summary>
        /// Diskuzni prispevky v tomto foru
        /// </summary>
        public AdminDiscussionsCollection GetDiscussions()
        {
            // Builds a new collection on every call with this forum as owner; nothing is cached.
            return new AdminDiscussionsCollection(_BusinessCore, "admindiscussions", this);
        }

        #endregion

    }

    public class ForumInProfile : BaseBusinessObject
    {
        private ForumInProfileAtributes _Attributes = new ForumInProfileAtributes();

        public ForumInProfile(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// Konstruktor pro CacheCollect
        /// </summary>
        public ForumInProfile(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        public ForumInProfile(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {

        }

        /// <summary>
        /// Internal constructor used by Forum.AddProfile to create a new link row.
        /// </summary>
        internal ForumInProfile(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override void CreateAttributes()
        {
            if (_Attributes == null)
                _Attributes = new ForumInProfileAtributes();
        }
        #region Properties

        public int IDRow { get { return _Attributes.IDRow; } }

        public int IDProfile
        {
            get
            {
                CheckAttributes("IDProfile");
                return _Attributes.IDProfile;
            }
        }

        public int IDForum
        {
            get
            {
                CheckAttributes("IDForum");
                return _Attributes.IDForum;
            }
        }

        public LayoutModule.Profile Profile
        {
            // Assigning a profile also writes its primary key into IDProfile, or int.MinValue for
            // null.
            set { _Profile = (LayoutModule.Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, (value != null ? value.PrimaryKey : int.MinValue)); }
            get { return _Profile = (LayoutModule.Profile)GetPropertyValue("Profile", _Profile, IDProfile); }
        }

        public Forum Forum
        {
            // Assigning a forum also writes its primary key into IDForum, or int.MinValue for
            // null.
            set { _Forum = (Forum)SetProperty(_Forum, value, ref _Attributes.IDForum, (value != null ? value.PrimaryKey : int.MinValue)); }
            // Resolves the forum from IDForum through GetPropertyValue and caches it in _Forum.
            get { return _Forum = (Forum)GetPropertyValue("Forum", _Forum, IDForum); }
        }

        public ForumInProfileCollection ForumInProfileCollection
        {
            get { return _ForumInProfileCollection; }
        }

        private ForumInProfileCollection _ForumInProfileCollection = null;
        #endregion

        protected override void SaveAttrs(bool CheckVersion)
        {
            // Saves only the row's own attributes; this class has no child collection to save.
            base.SaveAttrs(CheckVersion);
        }

        #region Private variables
        /// <summary>
        /// Cached related objects, filled by the Profile and Forum setters or on first read.
        /// </summary>
        private Profile _Profile = null;
        private Forum _Forum = null;

        #endregion
    }

    #endregion

}
