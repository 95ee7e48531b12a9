using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Obrazky vzhledu podle identifikatoru (ExternalID jejich ISObjectu, napr. "Slider1"): obrazek patri schematu
    /// aktivniho vzhledu, obrazek bez schematu plati pro vsechna schemata.
    /// </summary>
    public partial class LayoutModule
    {
        /// <summary>
        /// Kde se obrazek identifikatoru hleda, neni-li ve schematu aktivniho vzhledu.
        /// </summary>
        [Flags]
        public enum EnumImageInheritance
        {
            None = 0,
            /// <summary>ve schematech, ze kterych schema aktivniho vzhledu vzniklo (OriginalSchema)</summary>
            AllUsageDescendants = 1,
            /// <summary>mezi obrazky bez schematu (spolecne pro vsechna schemata)</summary>
            Specials = 2
        }

        /// <summary>
        /// Novy (neulozeny) obrazek vzhledu.
        /// </summary>
        public Image CreateImage()
        {
            return new Image(Core);
        }

        /// <summary>
        /// Schema aktivniho vzhledu, nema-li obchod aktivni vzhled, schema vychoziho vzhledu aktivniho profilu.
        /// </summary>
        private Schema getActiveSchema()
        {
            return GetActiveSchema(Core);
        }

        /// <summary>
        /// Schema aktivniho vzhledu business vrstvy (bez nej vychoziho vzhledu aktivniho profilu), jinak null.
        /// </summary>
        public static Schema GetActiveSchema(BusinessCore core)
        {
            Skin skin = core.ActiveSkin as Skin;
            if (skin == null)
                skin = GetDefaultSkin(core, core.ActiveProfile);
            return skin != null && skin.IDSchema != int.MinValue ? skin.Schema : null;
        }

        /// <summary>
        /// Obrazek bude obrazkem identifikatoru ve schematu aktivniho vzhledu (bez aktivniho vzhledu ve vsech
        /// schematech); ulozi se s obrazkem.
        /// </summary>
        public void AddActiveUsageCondition(Image image, string identifier)
        {
            image.ISObject.ExternalID = identifier;
            Schema schema = getActiveSchema();
            image.IDSchema = schema != null ? schema.IDSchema : int.MinValue;
        }

        /// <summary>
        /// Obrazek identifikatoru ve schematu aktivniho vzhledu, podle inheritance i ve schematech, ze kterych
        /// vzniklo, a mezi obrazky bez schematu; jinak null.
        /// </summary>
        public Image GetImageFromDB(string identifier, EnumImageInheritance inheritance)
        {
            return GetImageFromDB(Core, identifier, inheritance);
        }

        /// <summary>
        /// Totez nad business vrstvou (identifikatory obrazku, ImageIdentifier.SelectedImage).
        /// </summary>
        public static Image GetImageFromDB(BusinessCore Core, string identifier, EnumImageInheritance inheritance)
        {
            Schema schema = GetActiveSchema(Core);
            int depth = 0;
            while (schema != null && depth++ < 32)
            {
                int id = findImage(Core, identifier, schema.IDSchema);
                if (id != int.MinValue)
                    return new Image(Core, id);
                if ((inheritance & EnumImageInheritance.AllUsageDescendants) == 0 || schema.IDOriginalSchema == int.MinValue || schema.IDOriginalSchema == schema.IDSchema)
                    break;
                schema = schema.OriginalSchema;
            }
            if ((inheritance & EnumImageInheritance.Specials) != 0 || GetActiveSchema(Core) == null)
            {
                int id = findImage(Core, identifier, int.MinValue);
                if (id != int.MinValue)
                    return new Image(Core, id);
            }
            return null;
        }

        /// <summary>
        /// Klic obrazku identifikatoru v danem schematu (int.MinValue = bez schematu), jinak int.MinValue.
        /// </summary>
        private static int findImage(BusinessCore Core, string identifier, int idSchema)
        {
            object id = Core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT MIN(I.intIDImage) FROM [Image] I JOIN ISObject O ON O.intIDISObject = I.intIDISObject WHERE UPPER(O.strExternalID) = @value AND "
                    + (idSchema == int.MinValue ? "I.intIDSchema IS NULL" : "I.intIDSchema = @intIDSchema"),
                new SqlParameter("@value", (identifier ?? string.Empty).ToUpper()),
                new SqlParameter("@intIDSchema", idSchema));
            return id == null || id is DBNull ? int.MinValue : Convert.ToInt32(id);
        }
    }
}
