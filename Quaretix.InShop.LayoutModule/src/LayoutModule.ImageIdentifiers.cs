using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Identifikatory obrazku vzhledu pro Designer (obrazky schemat a jejich soubory).
    /// </summary>
    public partial class LayoutModule
    {
        /// <summary>
        /// Vsechny identifikatory obrazku; jejich obrazky (SelectedImage) plati pro aktivni vzhled.
        /// </summary>
        public ImageIdentifierCollection GetAllImageIdentifiers()
        {
            return new ImageIdentifierCollection(Core, "ImageIdentifiers");
        }

        /// <summary>
        /// Odkazuje na soubor obrazku (jeho Guid) jeste jiny obrazek nez dany, ve schematu schema nebo spolecny vsem
        /// schematum (obrazky jsou vedeny po schematech, ne po jazycich)?
        /// </summary>
        public bool IsImageUsedByOtherIdentifier(Image image, ImageIdentifier identifier, Schema schema, Language language)
        {
            if (image == null || string.IsNullOrEmpty(image.Guid))
                return false;
            object count = Core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT COUNT(*) FROM [Image] I WHERE I.strGuid = @strGuid AND I.intIDImage <> @intIDImage AND (I.intIDSchema IS NULL OR I.intIDSchema = @intIDSchema)",
                new SqlParameter("@strGuid", image.Guid), new SqlParameter("@intIDImage", image.IDImage),
                new SqlParameter("@intIDSchema", schema != null ? schema.IDSchema : int.MinValue));
            return Convert.ToInt32(count) > 0;
        }
    }
}
