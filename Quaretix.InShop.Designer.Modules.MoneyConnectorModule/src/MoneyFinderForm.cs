using System.IO;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// Vyhledani programu Money S3 (MonS3.exe, vychozi instalace Program Files\Solitea\Money S3).
    /// </summary>
    public class MoneyFinderForm : ProgramFinderForm
    {
        public MoneyFinderForm()
            : base("MonS3.exe", Path.Combine("Solitea", "Money S3"))
        {
        }

        public string MoneyAppPath
        {
            get { return AppPath; }
            set { AppPath = value; }
        }
    }
}
