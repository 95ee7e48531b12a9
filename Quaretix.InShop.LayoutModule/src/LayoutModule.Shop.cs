using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vzhled pro obchod (ShopManager, 029): profil podle domeny, sablony stranky ze sady sablon aktivniho
    /// vzhledu (LayoutInfo), cesty k sablonam (adresar sady, verze, varianta), obrazky schematu v cache a
    /// vychozi podminky domen. Sablony lezi v ~/layout/templates/&lt;adresar sady&gt;/[&lt;verze&gt;/][&lt;varianta&gt;/],
    /// schemata v ~/layout/schemata/&lt;adresar schematu&gt;/.
    /// </summary>
    public partial class LayoutModule
    {
        public const string TEMPLATES_ROOT = "~/layout/templates";
        public const string SCHEMATA_ROOT = "~/layout/schemata";
        public const string DEFAULT_PAGE_IDENTIFIER = "default";

        private HttpRequest _Request;

        /// <summary>
        /// Modul vzhledu obchodu se sluzbami obchodu a pozadavkem navstevnika (bez pozadavku null).
        /// </summary>
        public LayoutModule(InShopModuleInfrastructure infrastructure, HttpRequest request)
            : this()
        {
            Initialize(infrastructure);
            _Request = request;
        }

        /// <summary>
        /// Modul vzhledu nad sluzbami obchodu bez pozadavku (prace na pozadi).
        /// </summary>
        public LayoutModule(LogObject logObject, IBaseShopManager shopManager)
            : this()
        {
            Initialize(new InShopModuleInfrastructure(shopManager.BusinessCore.DBEngineMod, logObject, shopManager.CacheManager, shopManager.BusinessCore, null, shopManager));
        }

        #region Profil a domena

        /// <summary>
        /// Profil pozadavku: profil vychozich podminek domeny pozadavku (profileid), jinak vychozi profil.
        /// </summary>
        public Profile GetProfile(HttpRequest request)
        {
            if (request != null)
            {
                InShopModuleParametersTable conditions = GetStartupConditionByDomain(request.Url.Host);
                if (conditions != null)
                {
                    int idProfile = (int)conditions.GetValue("profileid", typeof(int), 0);
                    if (idProfile > 0)
                        return GetProfile(idProfile);
                }
            }
            return GetDefaultProfile();
        }

        /// <summary>
        /// Vychozi podminky domeny (radek "&amp;klic=hodnota&amp;..."), domena bez podminek null.
        /// </summary>
        public InShopModuleParametersTable GetStartupConditionByDomain(string domain)
        {
            if (string.IsNullOrEmpty(domain))
                return null;
            object conditions = Core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT strConditions FROM LAY_DomainStartupCondition WHERE LOWER(strDomain) = @domain",
                new SqlParameter("@domain", domain.ToLowerInvariant()));
            if (conditions == null || conditions is DBNull)
                return null;
            return new InShopModuleParametersTable((string)conditions);
        }

        /// <summary>
        /// Uroven, na ktere obchod profilu zacina: vychozi uroven profilu, jinak koren sortimentu.
        /// </summary>
        public Level GetDefaultLevel(Profile profile)
        {
            Level level = profile != null ? profile.DefaultLevel : null;
            return level ?? Core.GetLevelRoot();
        }

        #endregion

        #region Sady sablon

        /// <summary>
        /// Sada sablon vychoziho vzhledu vychoziho profilu, jinak prvni sada; bez sad 0.
        /// </summary>
        public int DefaultTemplateSetID
        {
            get
            {
                Skin skin = GetDefaultSkin(GetDefaultProfile());
                if (skin != null && skin.IDTemplateSet > 0)
                    return skin.IDTemplateSet;
                TemplateSetCollection sets = GetTemplateSets();
                return sets.Count > 0 ? ((TemplateSet)sets[0]).IDTemplateSet : 0;
            }
        }

        /// <summary>
        /// Verze sad sablon, kterou si obchod zvolil ve vlastnim vzhledu (SVR_Garbage
        /// CustomLayout.TemplateSetVersion): "-" = bez verze, prazdna = nezvolena.
        /// </summary>
        public string GetCurrentTemplateSetVersionByCustomLayout()
        {
            return Core.readSVRGarbage("CustomLayout.TemplateSetVersion") ?? string.Empty;
        }

        /// <summary>
        /// Nejvyssi verze sady sablon: podadresar adresare sady, jehoz jmeno je cislo verze (1, 2.1...);
        /// bez verzi prazdna.
        /// </summary>
        public string GetLastTemplateSetVersion(TemplateSet templateSet)
        {
            if (templateSet == null || string.IsNullOrEmpty(templateSet.Directory))
                return string.Empty;
            string dir = MapPath(TEMPLATES_ROOT + "/" + templateSet.Directory);
            if (!System.IO.Directory.Exists(dir))
                return string.Empty;
            string best = string.Empty;
            Version bestVersion = null;
            foreach (string sub in System.IO.Directory.GetDirectories(dir))
            {
                string name = Path.GetFileName(sub);
                Version version;
                if (!Version.TryParse(name.Contains(".") ? name : name + ".0", out version))
                    continue;
                if (bestVersion == null || version > bestVersion)
                {
                    bestVersion = version;
                    best = name;
                }
            }
            return best;
        }

        /// <summary>
        /// Sablona sady pro stranku a pozici; neexistujici vyvola EdbItmNotExists.
        /// </summary>
        public object GetTemplate(int IDTemplateSet, string PageIdentifier, string UsageType)
        {
            object id = Core.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT intIDTemplate FROM LAY_Template WHERE intIDTemplateSet = @set AND UPPER(strPageIdentifier) = @page AND UPPER(strUsageType) = @usage",
                new SqlParameter("@set", IDTemplateSet), new SqlParameter("@page", (PageIdentifier ?? string.Empty).ToUpperInvariant()),
                new SqlParameter("@usage", (UsageType ?? string.Empty).ToUpperInvariant()));
            if (id == null || id is DBNull)
                throw new EdbItmNotExists(string.Format("Template {0}/{1} of template set {2} not found", PageIdentifier, UsageType, IDTemplateSet));
            return new Template(Core, Convert.ToInt32(id));
        }

        /// <summary>
        /// Virtualni cesta k sablone: soubor s cestou (~/..., /...) zustava; jinak se hleda v adresari sady,
        /// prednost ma verze (je-li zvolena a verPreferred) a v ni nebo v sade varianta. Vrati prvni
        /// existujici soubor, zadny-li neexistuje, cestu v adresari sady.
        /// </summary>
        public string GetTemplatePath(string TemplatePath, TemplatePosition TemplatePosition, string TemplateSetDirectory, string TemplateSetVariant,
            string TemplateSetVersion, bool VerPreferred, bool PrecompiledEnabled, bool DevelopMode)
        {
            if (string.IsNullOrEmpty(TemplatePath))
                return TemplatePath;
            string normalized = TemplatePath.Replace('\\', '/');
            if (normalized.StartsWith("~") || normalized.StartsWith("/"))
                return normalized;
            string setRoot = TEMPLATES_ROOT + "/" + (TemplateSetDirectory ?? string.Empty).Trim('/');
            List<string> candidates = new List<string>();
            if (VerPreferred && !string.IsNullOrEmpty(TemplateSetVersion))
            {
                if (!string.IsNullOrEmpty(TemplateSetVariant))
                    candidates.Add(setRoot + "/" + TemplateSetVersion + "/" + TemplateSetVariant + "/" + normalized);
                candidates.Add(setRoot + "/" + TemplateSetVersion + "/" + normalized);
            }
            if (!string.IsNullOrEmpty(TemplateSetVariant))
                candidates.Add(setRoot + "/" + TemplateSetVariant + "/" + normalized);
            string plain = setRoot + "/" + normalized;
            foreach (string candidate in candidates)
                if (File.Exists(MapPath(candidate)))
                    return candidate;
            return plain;
        }

        /// <summary>
        /// Fyzicka cesta k virtualni ceste aplikace (i mimo hostitele ASP.NET: od adresare aplikace).
        /// </summary>
        private static string MapPath(string virtualPath)
        {
            if (HostingEnvironment.IsHosted)
                return HostingEnvironment.MapPath(virtualPath);
            string root = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(root, virtualPath.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
        }

        #endregion

        #region Sablony stranky

        private Skin activeSkin()
        {
            Skin skin = Core.ActiveSkin as Skin;
            if (skin == null)
                skin = GetDefaultSkin(Core.ActiveProfile ?? GetDefaultProfile());
            return skin;
        }

        private static string schemaPath(Schema schema)
        {
            return schema == null ? string.Empty : SCHEMATA_ROOT + "/" + schema.Directory;
        }

        /// <summary>
        /// Klic sablon stranky pro cache: vzhled, stranka a sablony, ktere stranka urcila sama.
        /// </summary>
        public string getLayoutInfoCode(InShopModuleActionProcessorResult actionResult, int IDSkin)
        {
            StringBuilder code = new StringBuilder();
            code.Append(IDSkin).Append('|').Append(actionResult.PageIdentifier);
            if (actionResult.TemplatesPath != null)
            {
                List<string> items = new List<string>();
                foreach (DictionaryEntry item in actionResult.TemplatesPath)
                    items.Add(Convert.ToString(item.Key).ToUpperInvariant() + "=" + Convert.ToString(item.Value));
                items.Sort(StringComparer.Ordinal);
                foreach (string item in items)
                    code.Append('|').Append(item);
            }
            return code.ToString();
        }

        /// <summary>
        /// Vzhled stranky bez sablon (jen schema aktivniho vzhledu).
        /// </summary>
        public LayoutInfo GetLayoutInfoWithoutTemplates()
        {
            LayoutInfo result = new LayoutInfo();
            Skin skin = activeSkin();
            if (skin != null)
            {
                result.SchemaPath = schemaPath(skin.Schema);
                result.OriginalSchemaPath = skin.Schema != null && skin.Schema.OriginalSchema != null ? schemaPath(skin.Schema.OriginalSchema) : result.SchemaPath;
            }
            return result;
        }

        /// <summary>
        /// Sablony stranky: sablony sady aktivniho vzhledu pro stranku akce (chybejici pozice ze sablon
        /// "default"), prepsane sablonami, ktere urcila akce; cesty k souborum resi obchod (verze a varianta
        /// sady). Stranka bez sablon null.
        /// </summary>
        public LayoutInfo GetLayoutInfo(InShopModuleActionProcessorResult actionResult, HttpRequest request)
        {
            Skin skin = activeSkin();
            if (skin == null)
                return null;
            Core.ActiveSkin = skin;
            LayoutInfo result = GetLayoutInfoWithoutTemplates();
            TemplateSet templateSet = skin.TemplateSet;
            string pageIdentifier = string.IsNullOrEmpty(actionResult.PageIdentifier) ? DEFAULT_PAGE_IDENTIFIER : actionResult.PageIdentifier;
            Dictionary<string, string> templates = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (templateSet != null)
            {
                TemplateCollection setTemplates = new TemplateCollection(Core, "TemplatesForTemplateSet", templateSet);
                for (int pass = 0; pass < 2; pass++)
                    for (int i = 0; i < setTemplates.Count; i++)
                    {
                        Template template = setTemplates[i];
                        bool forPage = string.Equals(template.PageIdentifier, pageIdentifier, StringComparison.OrdinalIgnoreCase);
                        bool forAll = string.Equals(template.PageIdentifier, DEFAULT_PAGE_IDENTIFIER, StringComparison.OrdinalIgnoreCase);
                        if ((pass == 0 && forPage) || (pass == 1 && forAll && !templates.ContainsKey(template.UsageType)))
                            templates[template.UsageType] = template.Path;
                    }
            }
            if (actionResult.TemplatesPath != null)
                foreach (DictionaryEntry item in actionResult.TemplatesPath)
                    if (item.Value != null)
                        templates[Convert.ToString(item.Key)] = Convert.ToString(item.Value);
            if (templates.Count == 0)
                return null;
            string directory = templateSet != null ? templateSet.Directory : string.Empty;
            foreach (KeyValuePair<string, string> item in templates)
            {
                TemplatePosition position;
                if (!Enum.TryParse(item.Key, true, out position))
                    position = TemplatePosition.UserDefined;
                string path = infrastructure.BaseShopManager != null
                    ? infrastructure.BaseShopManager.GetTemplatePath(item.Value, position, directory)
                    : GetTemplatePath(item.Value, position, directory, templateSet != null ? templateSet.SelectedVariant : null, null, false, false, false);
                result.UpdateTemplateByUsageType(item.Key, path);
            }
            return result;
        }

        #endregion

        #region Obrazky schematu

        /// <summary>
        /// Ulozi do cache obchodu obrazky schematu (tabulka UniqueID obrazku -&gt; virtualni cesta v adresari
        /// schematu) pro jazyk; tag obrazku je cte odtud.
        /// </summary>
        public void SaveImagesToCache(Schema schema, Language language)
        {
            if (schema == null)
                return;
            InShopImagesTable images = new InShopImagesTable();
            DataSet data = Core.DBEngineMod.ExecuteDataset(CommandType.Text,
                "SELECT I.strPath, O.strUniqueID FROM [Image] I LEFT JOIN ISObject O ON O.intIDISObject = I.intIDISObject WHERE I.intIDSchema = @schema",
                new SqlParameter("@schema", schema.IDSchema));
            foreach (DataRow row in data.Tables[0].Rows)
            {
                string uid = row[1] as string;
                if (!string.IsNullOrEmpty(uid))
                    images[uid] = schemaPath(schema) + "/" + Convert.ToString(row[0]).Replace('\\', '/').TrimStart('/');
            }
            if (infrastructure.BaseShopManager != null)
                infrastructure.BaseShopManager.SaveDataToCache(("Images" + schema.IDSchema + "|" + (language != null ? language.IDLanguage : 0)).GetHashCode(), images);
        }

        #endregion
    }
}
