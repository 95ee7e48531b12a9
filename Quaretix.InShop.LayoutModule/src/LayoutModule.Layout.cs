using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vzhled obchodu pro Designer a moduly: skupiny tagu a tagy, skupiny textu a texty, vzhledy
    /// s podminkami pouziti, sady sablon, schemata a obrazky, nactene z databaze obchodu.
    /// </summary>
    public partial class LayoutModule
    {
        /// <summary>
        /// Klic prvniho objektu, jehoz radek tabulky (pripadne jeho ISObject) ma v nekterem ze
        /// sloupcu danou hodnotu (bez ohledu na velikost pismen), jinak int.MinValue.
        /// </summary>
        private int FindID(string table, string keyColumn, string where, string value)
        {
            return FindID(Core, table, keyColumn, where, value);
        }

        internal static int FindID(BusinessCore Core, string table, string keyColumn, string where, string value)
        {
            object id = Core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT MIN(T." + keyColumn + ") FROM [" + table + "] T LEFT JOIN ISObject O ON O.intIDISObject = T.intIDISObject WHERE " + where,
                new SqlParameter("@value", (value ?? string.Empty).ToUpper()));
            return id == null || id is DBNull ? int.MinValue : Convert.ToInt32(id);
        }

        internal const string BY_UID_OR_EXTERNALID = "UPPER(O.strUniqueID) = @value OR UPPER(O.strExternalID) = @value";

        #region Tags

        /// <summary>
        /// Vsechny skupiny tagu.
        /// </summary>
        public TagGroupsCollection GetTagGroups()
        {
            return new TagGroupsCollection(Core, "TagGroups");
        }

        /// <summary>
        /// Skupina tagu podle UniqueID nebo ExternalID, jinak null.
        /// </summary>
        public TagGroups GetTagGroups(string Identifier)
        {
            int id = FindID("TagGroups", "intIDTagGroups", BY_UID_OR_EXTERNALID, Identifier);
            return id == int.MinValue ? null : new TagGroups(Core, id);
        }

        /// <summary>
        /// Skupina tagu podle jmena, jinak null.
        /// </summary>
        public TagGroups GetTagGroupsByName(string Name)
        {
            int id = FindID("TagGroups", "intIDTagGroups", "UPPER(T.strName) = @value", Name);
            return id == int.MinValue ? null : new TagGroups(Core, id);
        }

        /// <summary>
        /// Nova (neulozena) skupina tagu.
        /// </summary>
        public TagGroups CreateTagGroup()
        {
            return new TagGroups(Core);
        }

        /// <summary>
        /// Konfiguracni tag podle jmena (bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public Tag GetTag(string Name)
        {
            object id = Core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT MIN(intIDTag) FROM Tag WHERE UPPER(strName) = @strName", new SqlParameter("@strName", (Name ?? string.Empty).ToUpper()));
            return id == null || id is DBNull ? null : new Tag(Core, Convert.ToInt32(id));
        }

        #endregion

        #region Texts

        /// <summary>
        /// Novy (neulozeny) uzivatelsky text.
        /// </summary>
        public UserText CreateUserText()
        {
            return new UserText(Core);
        }

        /// <summary>
        /// Existuje text s identifikatorem?
        /// </summary>
        public bool IsUserTextInDB(string UserTextIdentifier)
        {
            return IsUserTextInDB(UserTextIdentifier, int.MinValue);
        }

        /// <summary>
        /// Existuje jiny text (ne IDUserText) s identifikatorem?
        /// </summary>
        public bool IsUserTextInDB(string UserTextIdentifier, int IDUserText)
        {
            object count = Core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT COUNT(*) FROM UserText WHERE UPPER(strUserTextIdentifier) = @strIdentifier AND intIDUserText <> @intIDUserText",
                new SqlParameter("@strIdentifier", (UserTextIdentifier ?? string.Empty).ToUpper()), new SqlParameter("@intIDUserText", IDUserText));
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// Skupina textu podle UniqueID, ExternalID nebo jmena, jinak null.
        /// </summary>
        public TextGroup GetTextGroup(string Identifier)
        {
            int id = FindID("TextGroup", "intIDTextGroup", BY_UID_OR_EXTERNALID + " OR UPPER(T.strName) = @value", Identifier);
            return id == int.MinValue ? null : new TextGroup(Core, id);
        }

        /// <summary>
        /// Nova (neulozena) skupina textu.
        /// </summary>
        public TextGroup CreateTextGroup()
        {
            return new TextGroup(Core);
        }

        public TextGroupCollection GetTextGroups()
        {
            return new TextGroupCollection(Core, "TextGroups");
        }

        /// <summary>
        /// Skupiny textu bez nadrazene skupiny.
        /// </summary>
        public TextGroupCollection GetTopLevelTextGroups()
        {
            return new TextGroupCollection(Core, "TopLevelTextGroups");
        }

        #endregion

        #region Skins, template sets, schemas

        public SkinCollection GetAllSkins()
        {
            return new SkinCollection(Core, "Skins");
        }

        public Skin GetSkin(int IDSkin)
        {
            return new Skin(Core, IDSkin);
        }

        /// <summary>
        /// Vzhled podle UniqueID nebo ExternalID, jinak null.
        /// </summary>
        public Skin GetSkin(string Identifier)
        {
            int id = FindID("Skin", "intIDSkin", BY_UID_OR_EXTERNALID, Identifier);
            return id == int.MinValue ? null : new Skin(Core, id);
        }

        /// <summary>
        /// Vychozi vzhled profilu (podminka pouziti s IsDefault), bez nej prvni vzhled, ktery
        /// profil pouziva; jinak null.
        /// </summary>
        public Skin GetSkin(BaseBusinessObject Profile)
        {
            return GetDefaultSkin(Profile);
        }

        public Skin GetDefaultSkin(BaseBusinessObject Profile)
        {
            return GetDefaultSkin(Core, Profile);
        }

        /// <summary>
        /// Totez nad business vrstvou.
        /// </summary>
        public static Skin GetDefaultSkin(BusinessCore Core, BaseBusinessObject Profile)
        {
            if (Profile == null)
                return null;
            object id = Core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT intIDSkin FROM SkinUsageCondition WHERE intIDProfile = @intIDProfile ORDER BY bitIsDefault DESC, intIDSkinUsageCondition",
                new SqlParameter("@intIDProfile", Profile.PrimaryKey));
            return id == null || id is DBNull ? null : new Skin(Core, Convert.ToInt32(id));
        }

        /// <summary>
        /// Nova (neulozena) podminka pouziti vzhledu.
        /// </summary>
        public SkinUsageCondition CreateSkinUsageCondition()
        {
            return new SkinUsageCondition(Core);
        }

        public TemplateSetCollection GetTemplateSets()
        {
            return new TemplateSetCollection(Core, "TemplateSets");
        }

        public SchemaCollection GetSchemata()
        {
            return new SchemaCollection(Core, "Schemata");
        }

        #endregion

        #region Profiles and images

        public Profile GetProfile(int IDProfile)
        {
            return new Profile(Core, IDProfile);
        }

        /// <summary>
        /// Vychozi profil (IsDefault), bez nej prvni profil; bez profilu null.
        /// </summary>
        public Profile GetDefaultProfile()
        {
            ProfileCollection profiles = GetProfiles();
            for (int i = 0; i < profiles.Count; i++)
                if (profiles[i].IsDefault)
                    return profiles[i];
            return profiles.Count > 0 ? profiles[0] : null;
        }

        public Image GetImage(int IDImage)
        {
            return new Image(Core, IDImage);
        }

        /// <summary>
        /// Obrazek podle ExternalID, UniqueID nebo Guid, jinak null.
        /// </summary>
        public Image GetImage(string Identifier)
        {
            int id = FindID("Image", "intIDImage", BY_UID_OR_EXTERNALID + " OR UPPER(T.strGuid) = @value", Identifier);
            return id == int.MinValue ? null : new Image(Core, id);
        }

        public BasicCollection GetAllImages()
        {
            return new BasicCollection(Core, "Images");
        }

        #endregion
    }
}
