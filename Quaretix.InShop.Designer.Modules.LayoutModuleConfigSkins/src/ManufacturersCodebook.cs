/*
 * Offers the shop's manufacturers by name in a read-only codebook grid. The constructor sets
 * built-in header texts, and PrepareGUI replaces them with getText lookups after the base
 * preparation. PrepareData fills the grid from the business core's manufacturers.
 */
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// The shop's manufacturers (collection Manufacturers) to pick one from, e.g. for a skin usage condition.
    /// </summary>
    public class ManufacturersCodebook : BaseCodebook
    {
        public ManufacturersCodebook()
        {
            DataGrid.VisibleColumns = new string[] { "Name" };
            DataGrid.ColumnHeaders = new string[] { "Název" };
            HeaderText = "Výrobci";
        }

        public override void PrepareGUI()
        {
            ReadOnly = true;
            base.PrepareGUI();
            HeaderText = getText("HeaderText", "Výrobci");
            DataGrid.ColumnHeaders = new string[] { getText("Grid.colName", "Název") };
        }

        public override void PrepareData()
        {
            DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetManufacturers());
        }

        public override string ModalWindowCaption
        {
            // Without an Infrastructure no text is looked up, and the window gets an empty
            // caption.
            get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr výrobce") : string.Empty; }
        }
    }
}
