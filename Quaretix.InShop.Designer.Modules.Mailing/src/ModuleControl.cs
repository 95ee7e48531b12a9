/*
 * The user control that the module creates once and docks to fill the client area; its constructor
 * only builds the child controls through InitializeComponent.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.Util;
using Quaretix.InShop.BusinessLayer.ClientBuilder;
using Quaretix.InShop.BusinessLayer.ClientBuilder.LayoutModule;
using Quaretix.InShop.BusinessLayer.ClientBuilder.ModuleData;
using DataExchanger.Exchange;

using Quaretix.InShop.Designer.Modules.Mailing.Properties;


namespace Quaretix.InShop.Designer.Modules.Mailing
{
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// instance konstruktor
        /// </summary>
        public ModuleControl()
        {
            InitializeComponent();
        }
    }

}
