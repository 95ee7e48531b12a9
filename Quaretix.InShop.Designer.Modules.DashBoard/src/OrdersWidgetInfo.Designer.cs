using System.Text;
using Quaretix.InShop.Designer.Modules.DashBoard;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    internal class OrdersWidgetInfo : IDashBoardWidgetEx, IDashBoardWidget
    {
        #region Implementace IDashBoardWidget

        private OrdersWidgetControl _WidgetInstance;
        public System.Windows.Forms.Control WidgetInstance
        {
            get
            {
                if (_WidgetInstance == null || _WidgetInstance.IsDisposed)
                    _WidgetInstance = new OrdersWidgetControl();
                return _WidgetInstance;
            }
        }


        public System.Drawing.Image MainIcon
        {
            get { return Properties.Resources.cart_on_globe_48x48; }
        }

        public WidgetPosition Position
        {
            get { return WidgetPosition.C2_01; }
        }


        public void Refresh()
        {
        }

        public string Name
        {
            get { return "OrdersWidget"; }
        }

        public void LoadData()
        {
            (WidgetInstance as OrdersWidgetControl).LoadData();
        }

        public bool CaptionBarEnabled
        {
            get
            {
                return true;
            }

        }

        public void TitleClicked()
        {
            (WidgetInstance as OrdersWidgetControl).TitleClicked();
        }


        public void DashboardVisibilityChanged(bool value)
        {
            if (_WidgetInstance != null && _WidgetInstance.IsDisposed == false)
                (WidgetInstance as BasicWidgetControl).DashboardVisibilityChanged(value);
        }

        #endregion

        #region Implementace IDashBoardWidgetEx

        public System.Drawing.Image RightIcon
        {
            get
            {
                return Properties.Resources.globe_search_24x24;
            }
        }

        public bool RightIconEnabled
        {
            get
            {
                return (WidgetInstance as OrdersWidgetControl).getTitleRightIconEnabled();
            }
        }

        public void RightIconClicked()
        {
            (WidgetInstance as OrdersWidgetControl).TitleRightIconClicked();
        }

        public string RightIconToolTip
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString("OrdersWidget.RightIcon.ToolTip"); }
        }

        public bool SettingEnabled
        {
            get { return false; }
        }

        public void SettingClicked()
        {
        }

        public void SettingChanged()
        {
        }

        #endregion
    }
}
