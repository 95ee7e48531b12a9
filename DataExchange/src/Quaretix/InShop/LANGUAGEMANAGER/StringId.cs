/*
 * Names the numeric text ids used to fetch captions and messages. Each value has to match a key of
 * the language tables, such as CzeStringTable; otherwise the Czech pack returns an empty string.
 */
namespace Quaretix.InShop.LANGUAGEMANAGER
{
    /// <summary>
    /// Cisla textu jazykovych balicku (LanguageManager.GetString(int)) pro prihlaseni k datovemu skladu
    /// pred importem z ekonomickeho systemu (ESSettings).
    /// </summary>
    public enum StringId
    {
        IDOK = 10,
        IDCANCEL = 13,
        IDS_ERROR = 424,
        IDS_MISSING_CSVFILE = 1890,
        IDMSG_NO_SAVE_TO_FOLDER = 1913,
        /// <summary>
        /// Two names share 1168, so both fetch the same text, and Enum.ToString on that value may
        /// return either name.
        /// </summary>
        IERR_SETTINGFILEISREADONLY = 1168,
        IDMSG_UNABLE_FILE = 1168,
        IDS_ESFORM_SELECTSTORE = 2170,
        IDS_ESFORM_TITLE = 2171,
        IDS_ESFORM_DESC = 2172,
        IDS_ESFORM_GROUPLOGIN = 2173,
        IDS_ESFORM_RBAUTO = 2174,
        IDS_ESFORM_RBMANUAL = 2175,
        IDS_ESFORM_LOGIN = 2176,
        IDS_ESFORM_PASSWORD = 2177,
        IDS_ESFORM_SAVEINI = 2178,
        IDS_ESFORM_CHSETTING = 2179,
        IDS_ESFORM_HEADER = 2180,
        IDMSG_SETTINGS_SAVED = 2181,
        IDMSG_SETTINGS_TITLE = 2182,
        IDS_ESFORM_INVALIDPWD_MSG = 2183,
        IDS_ESFORM_EMPTYPWD_CAP = 2184,
        IDS_ESFORM_EMPTYPWD_MSG = 2185,
        IdExportCBMask_EX3 = 2186
    }
}
