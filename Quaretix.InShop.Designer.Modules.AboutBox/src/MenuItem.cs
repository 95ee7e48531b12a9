namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Identifikatory polozek menu, na ktere reaguje MethodInvoker.OnMenuItemClick. Polozky, ktere vytvari
    /// AboutBox.CreateMenuItems, maji jeho cisla; ostatni (kontroly verze, dalsi odkazy) vlastni volna cisla.
    /// </summary>
    internal class MenuItem
    {
        public const long ABOUTBOX = 20001;
        public const long HELPFILE = 20002;
        public const long CHECKMANAGERVERSION = 20003;
        public const long CUST_SHOP = 3519;
        public const long CUST_ADMINISTRATION = 3520;
        public const long CUST_COMPANY = 22001;
        public const long CUST_CONTACT = 22002;
        public const long CUST_FAQ = 22003;
        public const long CUST_NEWS = 22004;
        public const long CUST_FORUM = 22005;
        public const long CUST_TECH_SUPPORT = 22006;
        public const long CUST_HELP = 22007;
        public const long CUST_INSHOPCINEMA = 22008;
        public const long CUST_SUPPORT = 22009;
        public const long CUST_PERSONALIZATION = 22010;
        public const long SHOW_SEO_EBOOK = 22011;
        public const long SHOW_SALES_BOOSTERS_EBOOK = 22012;
        public const long FILL_DEMO_DATA = 30200;
        public const long ABOUTBOX_RESTRICTION = 30501;
    }
}
