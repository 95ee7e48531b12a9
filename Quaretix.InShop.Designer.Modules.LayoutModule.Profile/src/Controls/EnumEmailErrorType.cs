namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Controls
{
    /// <summary>
    /// Typicke chyby v e-mailove adrese, ktere FormEditSMTPSetting hlasi jako varovani; jmeno
    /// clenu tvori klic textu "EnumEmailErrorType.&lt;jmeno&gt;".
    /// </summary>
    public enum EnumEmailErrorType
    {
        SPACE,
        ATSIGNMISSING,
        DOUBLEDOT,
        DOTATDOMAINEND,
        DOTATNAMEEND,
        DOTATDOMAINSTART,
        DOTMISSINGINDOMAIN,
        DIACRITICS
    }
}
