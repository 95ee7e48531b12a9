/*
 * Toolbar label that shows the scheduler service status. Its image is chosen per status, and its
 * text comes from "lblServiceStatus." keys. For Running and Stopped the text also gets the logon
 * account of the InShopScheduler Windows service, read through WMI. It subscribes to and
 * unsubscribes from the controller's ServiceStatusUpdated like the button. The default constructor
 * sets a tooltip, while the container constructor sets a 30x30 size instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Scheduler.Properties;
using ST = Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.Controls {
    public class ServiceStatusLabel : ToolStripLabel {

        /// <summary>
        /// Returns def when there is no language manager or the "lblServiceStatus." key yields null
        /// or empty text.
        /// </summary>
        private string getText(string key, string def) {
            if (InstanceInfo.Infrastructure.LanguageManager != null) {
                string value = InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", "lblServiceStatus." + key);
                if (string.IsNullOrEmpty(value)) {
                    return def;
                } else {
                    return value;
                }
            } else {
                return def;
            }
        }

        private ST.ServiceStatusEnum _status;

        private System.ComponentModel.IContainer components = null;

        public ServiceStatusLabel()
            : base() {
            this.InitializeComponent();
            if (InstanceInfo.Infrastructure.TaskServiceController != null)
                InstanceInfo.Infrastructure.TaskServiceController.ServiceStatusUpdated += new EventHandler<ServiceStatusEventArgs>(TaskServiceController_ServiceStatusUpdated);
            this._status = ST.ServiceStatusEnum.NotInicialized;
            this.Image = Resources.Unknown;
            // The tooltip is set once from the NotInicialized text, and Status changes never
            // update it.
            this.ToolTipText = getText(this._status.ToString(), "Stav služby plánovače");
            if( InstanceInfo.Infrastructure.TaskServiceController != null) this.Status = InstanceInfo.Infrastructure.TaskServiceController.ServiceStatus;
        }

        /// <summary>
        /// Release attached resources 
        /// </summary> 
        protected override void Dispose(bool disposing) {
            if (disposing && InstanceInfo.Infrastructure.TaskServiceController != null) InstanceInfo.Infrastructure.TaskServiceController.ServiceStatusUpdated -= new EventHandler<ServiceStatusEventArgs>(TaskServiceController_ServiceStatusUpdated);
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void TaskServiceController_ServiceStatusUpdated(object sender, ServiceStatusEventArgs e) {
            this.Status = e.status;
        }

        public ServiceStatusLabel(IContainer container)
            : base() {
            container.Add(this);

            this.InitializeComponent();
            // Only this constructor sets a size, and it sets no tooltip.
            this.Size = new Size(30, 30);
            if (InstanceInfo.Infrastructure.TaskServiceController != null)
                InstanceInfo.Infrastructure.TaskServiceController.ServiceStatusUpdated += new EventHandler<ServiceStatusEventArgs>(TaskServiceController_ServiceStatusUpdated);
            this._status = ST.ServiceStatusEnum.NotInicialized;
            this.Image = Resources.Unknown;
            if (InstanceInfo.Infrastructure.TaskServiceController != null) this.Status = InstanceInfo.Infrastructure.TaskServiceController.ServiceStatus;
        }

        #region Props

        public ST.ServiceStatusEnum Status {
            get {
                return _status;
            }
            set {
                if (value != this._status) {
                    this._status = value;
                    setColor();
                    // On a change the image and plain status text are replaced; the account suffix
                    // is handled separately below.
                    this.Text = getText(this._status.ToString(), "Stav služby plánovače");
                }

                // Runs on every assignment, changed or not, so each Running or Stopped update
                // performs a WMI query and rebuilds the Text from the status text and account.
                if (value == ST.ServiceStatusEnum.Running || value == ST.ServiceStatusEnum.Stopped) {
                    // The suffix follows the status text directly, so any separator must come from
                    // the localized format strings.
                    this.Text = getText(this._status.ToString(), "Stav služby plánovače") + GetSchedulerServiceUnderName();
                }
            }
        }

        /* Purpose: Get the account under which the InShopScheduler service has been started */
        private string GetSchedulerServiceUnderName() {
            // Returned empty when the single service match has an empty StartName.
            string userName = "";
            string serviceName = "InShopScheduler";

            // WQL query for the logon account (StartName) of the fixed service name.
            string wmiPath = "SELECT StartName FROM Win32_Service WHERE Name='" + serviceName + "'";

            using (var searcher = new ManagementObjectSearcher(wmiPath)) {
                int count = searcher.Get().Count;
                // Exactly one match is expected. Zero, when the service is absent, or more are
                // reported through the "FoundNotOne" format with the count, e.g. 0.
                if (count == 1) {
                    foreach (var obj in searcher.Get()) {
                        // Formatting through "{0}" turns a null StartName into an empty string
                        // rather than throwing.
                        string serviceLogonAccount = string.Format("{0}", obj["StartName"]);
                        if (!string.IsNullOrEmpty(serviceLogonAccount)) {
                            // Drops a domain prefix, e.g. "NT AUTHORITY\LocalService" becomes
                            // "LocalService". A name without a backslash is kept whole.
                            int iPos = serviceLogonAccount.LastIndexOf('\\');
                            string user = iPos >= 0 ? serviceLogonAccount.Substring(iPos + 1) : serviceLogonAccount;
                            // The "FoundUnderUser" text is a format with {0} for the account.
                            // Without a translation the default is empty, so the suffix is empty.
                            userName = string.Format(getText("FoundUnderUser", string.Empty), user);
                        } else {
                            userName = string.Empty;
                        }
                    }
                } else {
                    userName = string.Format(getText("FoundNotOne", string.Empty), count);
                }
            }

            return userName;
        }
        #endregion

        #region private
        private void setColor() {
            // Paused shares the Off icon with Stopped. A status not listed leaves the current
            // image.
            switch (this._status) {
                case ST.ServiceStatusEnum.Running:
                    this.Image = Resources.On;
                    break;
                case ST.ServiceStatusEnum.Stopped:
                    this.Image = Resources.Off;
                    break;
                case ST.ServiceStatusEnum.Paused:
                    this.Image = Resources.Off;
                    break;
                case ST.ServiceStatusEnum.NotFoundOrAccessDenied:
                    this.Image = Resources.NotFound;
                    break;
                case ST.ServiceStatusEnum.NotInicialized:
                    this.Image = Resources.Unknown;
                    break;
            }
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
