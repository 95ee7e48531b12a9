using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Okno datove vymeny se serverem obchodu: ExchangeClientControl pres cele okno, prihlaseny k vymene sezenim
    /// Designeru do skladu infrastruktury (konfigurace Config/config.xml Designeru). Volajici nastavi metodu a sablony
    /// vymeny, spusti ji (RunActionAsync) a po dokonceni si do finishState ulozi, jak skoncila.
    /// </summary>
    public class ExchangeForm : Form
    {
        private readonly ExchangeClientControl exchangeClientControl;

        /// <summary>
        /// Jak vymena skoncila (nastavuje volajici z vysledku vymeny).
        /// </summary>
        public EnumFinishState finishState;

        public DesignerInfrastructure Infrastructure { get; set; }

        /// <summary>
        /// Okno pro infrastrukturu modulu vymeny (InstanceInfo).
        /// </summary>
        public ExchangeForm()
            : this(InstanceInfo.Infrastructure)
        {
        }

        public ExchangeForm(DesignerInfrastructure infrastructure)
        {
            Infrastructure = infrastructure;
            Text = "Datová výměna";
            ClientSize = new System.Drawing.Size(600, 400);
            exchangeClientControl = new ExchangeClientControl();
            exchangeClientControl.Dock = DockStyle.Fill;
            Controls.Add(exchangeClientControl);
            exchangeClientControl.InitCore(Path.Combine(infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")),
                infrastructure.BusinessCore.UserSession.IDSession, infrastructure.WarehouseIndex.ToString(), "Exchange.ExchangeForm");
        }

        public ExchangeClientControl ExchangeClientControl
        {
            get { return exchangeClientControl; }
        }
    }
}
