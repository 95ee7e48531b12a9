/*
 * Describes the catalogue tile for the dashboard: it places the tile in the right-hand column with
 * a caption bar and a globe icon, and creates its control lazily. Data loading and title clicks go
 * to that control. Visibility changes reach the control only once it exists.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    public class CatalogueWidgetInfo : IDashBoardWidget
    {
        #region IDashBoardWidget Members

        private CatalogueWidgetControl _control;
        public Control WidgetInstance
        {
            get 
            {
                // A disposed control cannot be shown again, so a fresh one is created the next
                // time the instance is read.
                if (_control == null || _control.IsDisposed)
                {
                    _control = new CatalogueWidgetControl();
                }
                return _control;
            }
        }

        public Image MainIcon
        {
            get { return Properties.Resources.catalog_on_globe_48x48; }
        }

        public WidgetPosition Position => WidgetPosition.Right;

        public void Refresh()
        {
        }

        public string Name => "CatalogueWidget";

        /// <summary>
        /// Reading WidgetInstance here creates the control if needed, so LoadData never runs
        /// against a null or disposed control.
        /// </summary>
        public void LoadData()
        {
            ((WidgetInstance as CatalogueWidgetControl)).LoadData();
        }

        public bool CaptionBarEnabled => true;

        public void TitleClicked()
        {
            (WidgetInstance as CatalogueWidgetControl).TitleClicked();
        }

        public void DashboardVisibilityChanged(bool value)
        {
            // The backing field is checked instead of the property, so a hidden dashboard does not
            // create a control just to notify it.
            if (_control != null && !_control.IsDisposed)
                (this.WidgetInstance as BasicWidgetControl).DashboardVisibilityChanged(value);
        }

        #endregion
    }

}
