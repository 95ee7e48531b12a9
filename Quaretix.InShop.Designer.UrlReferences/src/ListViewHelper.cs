using System.Reflection;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.UrlReferences
{
    /// <summary>
    /// Pomocne funkce pro ListView.
    /// </summary>
    internal static class ListViewHelper
    {
        /// <summary>
        /// Zapne dvojite bufferovani seznamu (chranena vlastnost DoubleBuffered), aby pri prekreslovani neblikal.
        /// </summary>
        public static void EnableDoubleBuffer(ListView listView)
        {
            PropertyInfo property = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            property.SetValue(listView, true, null);
        }
    }
}
