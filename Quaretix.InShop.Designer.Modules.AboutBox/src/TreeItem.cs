namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Identifikatory polozek stromu agend, ktere AboutBox.CreateTreeItems registruje a MethodInvoker.ContentTreeNodeSelected
    /// zobrazuje; WEB_ADMINISTRATION zadna polozka tohoto modulu nema.
    /// </summary>
    internal class TreeItem
    {
        public const int MARKETING = 100001;
        public const int SHOP = 11006;
        public const int SETTINGS = 2000;
        public const int WEB_SETTINGS = 10002;
        public const int ERP = 100501;
        public const int WEB_ADMINISTRATION = 11007;
    }
}
