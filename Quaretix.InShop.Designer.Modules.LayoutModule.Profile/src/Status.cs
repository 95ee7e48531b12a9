namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    /// <summary>
    /// Stav jedne varianty aliasu domeny. ListAliases prevadi stav webove sluzby
    /// (ReferenceCAConnect.Status) podle ciselne hodnoty, proto obe vycty drzi stejne hodnoty.
    /// </summary>
    public enum Status
    {
        NULL = 0,
        OK = 1,
        WARNING = 2,
        ERROR = 3,
        UNDEFINE = 4
    }
}
