namespace PreviewModule
{
    /// <summary>
    /// Numbers of the module's texts in the Designer's language pack (LanguageManager.GetString(int)).
    /// </summary>
    public enum Language
    {
        /// <summary>Please wait...</summary>
        Waiting = 570,
        /// <summary>the headline of the module (Preview)</summary>
        Pomoc = 1491,
        Warning = 2940,
        /// <summary>the local web server was not found: locate it?</summary>
        Question_Find_Cassini = 2951,
        /// <summary>installing the local web server needs administrator rights: restart as administrator?</summary>
        AdmministratorModul = 2952
    }
}
