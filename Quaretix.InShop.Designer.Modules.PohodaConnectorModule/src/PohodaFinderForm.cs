using System.IO;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Vyhledani programu Pohoda (Pohoda.exe, vychozi instalace Program Files\STORMWARE\Pohoda).
    /// </summary>
    public class PohodaFinderForm : ProgramFinderForm
    {
        public PohodaFinderForm()
            : base("Pohoda.exe", Path.Combine("STORMWARE", "Pohoda"))
        {
        }
    }
}
