/*
 * Toolbar button that shows the scheduler service status. When a TaskServiceController exists it
 * subscribes to ServiceStatusUpdated, then starts at NotInicialized with the misconfigured icon
 * and adopts the controller's current status. A status change switches to the Service icon, sets
 * Enabled and reloads the localized text. Dispose removes the subscription.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Scheduler.Properties;
using ST = Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.Controls {
    public class ServiceStatusButton : ToolStripButton {

        /// <summary>
        /// Looks up "btnServiceStatus." plus the key in the "ScheduledTasks" section, e.g.
        /// "btnServiceStatus.Running". It returns def when there is no language manager or the
        /// lookup is null or empty.
        /// </summary>
        private string getText(string key, string def) {
            if (InstanceInfo.Infrastructure.LanguageManager != null) {
                string value = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "btnServiceStatus." + key);
                if (string.IsNullOrEmpty(value)) {
                    return def;
                } else {
                    return value;
                }
            } else {
                return def;
            }
        }

        /// <summary>
        /// Last status applied, compared in the Status setter to skip repeated values.
        /// </summary>
        private ST.ServiceStatusEnum _status;

        private System.ComponentModel.IContainer components = null;

        public ServiceStatusButton() : base() {
            this.InitializeComponent();
            // Subscribes before the current status is read at the end of the constructor.
            if (InstanceInfo.Infrastructure.TaskServiceController != null) InstanceInfo.Infrastructure.TaskServiceController.ServiceStatusUpdated += new EventHandler<ServiceStatusEventArgs>(TaskServiceController_ServiceStatusUpdated);
            // Set directly, not through Status. If the controller also reports NotInicialized, the
            // setter below sees no change and the misconfigured icon stays.
            this._status = ST.ServiceStatusEnum.NotInicialized;
            this.Image = Resources.misconfigured_24x24.ToBitmap();
            this.Text = getText(this._status.ToString(), "Stav služby plánovače");
            // A different reported status goes through the setter, which swaps in the Service icon
            // and sets Enabled.
            if (InstanceInfo.Infrastructure.TaskServiceController != null) this.Status = InstanceInfo.Infrastructure.TaskServiceController.ServiceStatus;
        }
        
        /// <summary>
        /// Release attached resources 
        /// </summary> 
        protected override void Dispose(bool disposing) {
            // Removing with a new delegate works because delegates compare by target and method.
            if (disposing && InstanceInfo.Infrastructure.TaskServiceController != null) InstanceInfo.Infrastructure.TaskServiceController.ServiceStatusUpdated -= new EventHandler<ServiceStatusEventArgs>(TaskServiceController_ServiceStatusUpdated);
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void TaskServiceController_ServiceStatusUpdated(object sender, ServiceStatusEventArgs e) {
            // Every service update from the controller goes through the Status setter.
            this.Status = e.status;
        }

        public ServiceStatusButton(IContainer container) : base() {
            // The container constructor registers with the container first; otherwise it repeats
            // the default constructor's steps.
            container.Add(this);

            this.InitializeComponent();
            if (InstanceInfo.Infrastructure.TaskServiceController != null) InstanceInfo.Infrastructure.TaskServiceController.ServiceStatusUpdated +=new EventHandler<ServiceStatusEventArgs>(TaskServiceController_ServiceStatusUpdated);
            this._status = ST.ServiceStatusEnum.NotInicialized;
            this.Image = Resources.misconfigured_24x24.ToBitmap(); 
            this.Text = getText(this._status.ToString(), "Stav služby plánovače");
            if (InstanceInfo.Infrastructure.TaskServiceController != null) this.Status = InstanceInfo.Infrastructure.TaskServiceController.ServiceStatus;
        }

        #region Props

        public ST.ServiceStatusEnum Status {
            get {
                return _status;
            }
            set {
                // An unchanged status does nothing, so identical repeated updates keep the image,
                // Enabled and text as they are.
                if (value != this._status) {
                    this._status = value;
                    setImage();
                    this.Text = getText(this._status.ToString(), "Stav služby plánovače");
                }
            }
        }

        #endregion

        #region private

        private void setImage() {
            // Every status gets the same Service icon, and only Enabled varies. It is enabled for
            // Running, Stopped and Paused and disabled for NotFoundOrAccessDenied and
            // NotInicialized.
            this.Image = Resources.Service.ToBitmap();
            switch (this._status) {
                case ST.ServiceStatusEnum.Running:
                    this.Enabled = true;
                    break;
                case ST.ServiceStatusEnum.Stopped:
                    this.Enabled = true;
                    break;
                case ST.ServiceStatusEnum.Paused:
                    this.Enabled = true;
                    break;
                case ST.ServiceStatusEnum.NotFoundOrAccessDenied:
                    this.Enabled = false;
                    break;
                case ST.ServiceStatusEnum.NotInicialized:
                    this.Enabled = false;
                    break;
            }
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
