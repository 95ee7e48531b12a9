/*
 * Describes the payment-info tile, which sits at the top without a caption bar or icon. It creates
 * its control on first use and again after disposal. Data loading and title clicks are sent to
 * that control. Visibility changes are forwarded only to a control that already exists.
 */
using Quaretix.InShop.Designer.GUI.Components;
using Constants;
using Warehouses;
using Codebooks;
using BusinessConfig;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    class PaymentInfoWidgetInfo : IDashBoardWidget
    {
        private PaymentInfoWidgetControl _WidgetInstance;
        public Control WidgetInstance
        {
            get
            {
                // A disposed control is replaced on the next read, so callers never receive a
                // disposed instance.
                if (_WidgetInstance == null || _WidgetInstance.IsDisposed)
                {
                    _WidgetInstance = new PaymentInfoWidgetControl();
                }
                return _WidgetInstance;
            }
        }

        public Image MainIcon
        {
            get 
            {
                // The tile has no icon, so anything that shows MainIcon must handle null.
                return null;
            }
        }

        public WidgetPosition Position => WidgetPosition.Top;

        public void Refresh()
        {
        }

        public string Name => "PaymentInfoWidget";

        public void LoadData()
        {
            ((WidgetInstance as PaymentInfoWidgetControl)).LoadData();
        }

        public bool CaptionBarEnabled => false;

        public void TitleClicked()
        {            
            (WidgetInstance as PaymentInfoWidgetControl).TitleClicked();
        }

        public void DashboardVisibilityChanged(bool value)
        {
            // Checking the field instead of the property means a visibility change never creates a
            // control that was not already built.
            if (_WidgetInstance != null && !_WidgetInstance.IsDisposed)
                (this.WidgetInstance as BasicWidgetControl).DashboardVisibilityChanged(value);
        }

    }
}
