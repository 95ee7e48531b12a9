using System.Windows.Forms;
using Quaretix.InShop.UserFilters;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Editor uzivatelskeho filtru, ktery si ciselniky vkladaji do sveho okna (FilterConstructor,
    /// SimpleFilterConstructor); filtr edituje primo.
    /// </summary>
    public interface IFilterConstructor
    {
        /// <summary>
        /// Ovladaci prvek editoru
        /// </summary>
        UserControl Control { get; }

        /// <summary>
        /// Editovany filtr
        /// </summary>
        Filter Filter { get; }
    }
}
