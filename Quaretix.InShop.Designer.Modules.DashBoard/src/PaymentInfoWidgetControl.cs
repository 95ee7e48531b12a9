/*
 * Shows a one-line banner about the shop's service account: demo period, paid period running out,
 * or a stopped service, with an icon, a localized message and an optional link. The last fetched
 * info, its check time and its domain are saved through FormPlacementManager, so the constructor
 * can restore them and draw the banner before any network call. When the base raises
 * OnServiceReady, the handler decides from the data's age and domain whether to call the CAConnect
 * web service asynchronously. The completion handler then stores, saves and redraws the result,
 * and link clicks open a URL built from the same cached info.
 */
using System;
using System.Net;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.DashBoard;
using System.Diagnostics;
using System.Drawing;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    public class PaymentInfoWidgetControl : BasicWidgetControl
    {
        /// <summary>
        /// DateTime.MinValue means "never checked". It makes the elapsed time in the service-ready
        /// handler huge, which forces a fetch.
        /// </summary>
        private DateTime _lastCheckTime = DateTime.MinValue;
        /// <summary>
        /// Domain the cached info belongs to. If the shop's current domain differs, a fetch happens
        /// regardless of the data's age.
        /// </summary>
        private string _lastCheckedDomain = string.Empty;
        /// <summary>
        /// Last known service info, null until it is restored from the cache or fetched. Every
        /// display and URL method checks it for null first.
        /// </summary>
        private caconnectservice.CAInfo _CAInfo;
        private string _linkUrl = string.Empty;
        /// <summary>
        /// Filled by getEmail after its first lookup. While it is null or empty, the lookup runs
        /// again on each call.
        /// </summary>
        private string _AdminEmail = null;

        private System.Windows.Forms.PictureBox pbIcon;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.LinkLabel lblLink;
        private System.ComponentModel.IContainer components = null;

        public PaymentInfoWidgetControl()
        {
            InitializeComponent();
            base.BackgroundGradientEnabled = false;
            OnServiceReady += new EventHandler<ServiceReadyEventArgs>(PaymentInfoWidgetControl_OnServiceReady);

            //Načíst data z paměti
            object o = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(this, "", "LastCheckTime");
            // Convert.ToDateTime turns a null (never saved) property into DateTime.MinValue.
            _lastCheckTime = Convert.ToDateTime(o);
            // A saved check older than 30 minutes is dropped. The cached info is still shown, but
            // the first service-ready call fetches again. Example: saved 45 minutes ago, so the
            // value becomes MinValue and the elapsed time exceeds the 2-hour limit.
            if (_lastCheckTime < DateTime.Now.AddMinutes(-30))
                _lastCheckTime = DateTime.MinValue;

            // A missing value gives null, which differs from any non-null domain name and so
            // forces a fetch.
            _lastCheckedDomain = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(this, "", "LastCheckedDomain") as string;

            string line = InstanceInfo.Infrastructure.FormPlacementManager.loadProperty(this, "", "CAInfo") as string;
            try
            {
                _CAInfo = CAInfoFromString(line);
            }
            catch (FormatException)
            {
                // The saved check goes with its data, so the first service-ready call fetches it again.
                _CAInfo = null;
                _lastCheckTime = DateTime.MinValue;
            }

            // The backing field is reset directly; ShowCAInfo below then sets the NeedToShow
            // property from the restored data.
            _needToShow = false;
            base.Visible = true;

            // With cached info the banner is drawn at once, without waiting for the web service.
            if (_CAInfo != null)
                ShowCAInfo();
        }

        private void PaymentInfoWidgetControl_OnServiceReady(object sender, ServiceReadyEventArgs e)
        {
            if (InstanceInfo.Infrastructure == null)
                return;

            // The refresh limit is 2 hours by default and 12 hours while the account is in perfect
            // state.
            TimeSpan t = DateTime.Now - _lastCheckTime;
            TimeSpan tMaxDelay = new TimeSpan(2, 0, 0); //2 hodiny
            

            if (_CAInfo != null && IsPerfectState())
            {
                tMaxDelay = new TimeSpan(12, 0, 0); //12 hodin

            }

            // Example: last check 3 hours ago, state normal, paid until 5 days from now. The state
            // is perfect, so the limit is 12 hours and nothing is fetched. If the period ends in
            // 12 hours instead, the limit is 2 hours and a fetch starts.
            if (t > tMaxDelay || _lastCheckedDomain != InstanceInfo.Infrastructure.ShopInfo.DomainName)
            {
                caconnectservice.Service s = new caconnectservice.Service();
                s.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("CAConnect/Service.asmx");

                string user = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
                string pwd = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;

                s.GetCAInfoCompleted += new caconnectservice.GetCAInfoCompletedEventHandler(service_GetCAInfoCompleted);
                // Runs asynchronously; service_GetCAInfoCompleted receives the result.
                s.GetCAInfoAsync(user, pwd);
            }
            else
            {
                // No fetch is due, but the messages depend on the current time (days or hours
                // left), so after 30 minutes the cached info is redrawn.
                if (t.TotalMinutes > 30 && _CAInfo != null)
                {
                    ShowCAInfo();
                }

            }
        }

        private void service_GetCAInfoCompleted(object sender, caconnectservice.GetCAInfoCompletedEventArgs e)
        {
            debug("service_GetCAInfoCompleted");
            Loading = false;
            try
            {
                // Reading Result on a failed asynchronous proxy call throws, which sends failures
                // to the catch block. A null result changes nothing: the check time stays old, so
                // the next service-ready call tries again.
                if (e.Result != null)
                {
                    _CAInfo = e.Result;
                    CAInfoUpdated();
                }
            }
            catch (Exception ex)
            {
                debug("GetCAInfo failed");
                NeedToShow = false;
                Loading = false;

                // The thrown exception usually wraps the real failure, so the inner message is
                // preferred. The WebException status is kept when one is found.
                _lastError = ex.Message;
                if (ex.InnerException != null)
                {
                    _lastError = ex.InnerException.Message;
                    if (ex.InnerException is WebException)
                        _lastStatus = (ex.InnerException as WebException).Status;
                }
                else
                {
                    if (ex is WebException)
                    {
                        _lastStatus = (ex as WebException).Status;
                    }
                }
                debug("service_GetCAInfoCompleted: calling GetCAInfoCompleted(communication_error)");

            }
        }

        /// <summary>
        /// Writes six fields separated by ';' in a fixed order that CAInfoFromString reads back by
        /// position. The boolean and dates use the current culture's format. AccountLogin is not
        /// included, so info restored from the cache carries whatever value the CAInfo constructor
        /// leaves there.
        /// </summary>
        private string CAInfoToString(caconnectservice.CAInfo caInfo)
        {
            string line = string.Empty;

            line = string.Join(";", new object[] {
                    caInfo.ServiceName,
                    caInfo.IsDemo,
                    caInfo.State,
                    caInfo.DemoTo,
                    caInfo.DueFrom,
                    caInfo.InvoiceTill
            });

            return line;
        }

        private caconnectservice.CAInfo CAInfoFromString(string line)
        {
            caconnectservice.CAInfo caInfo = null;

            if (!string.IsNullOrEmpty(line))
            {
                string[] work = line.Split(';');
                // Fewer than six parts gives null, so nothing is shown until a fetch. A bad
                // boolean or date throws instead, and the constructor then discards the cached line
                // and the saved check time.
                if (work.Length >= 6)
                {
                    caInfo = new caconnectservice.CAInfo();
                    caInfo.ServiceName = work[0];
                    caInfo.IsDemo = Convert.ToBoolean(work[1]);

                    caconnectservice.ServiceState serviceState;
                    // An unknown state name leaves State at the enum's default value.
                    if (Enum.TryParse(work[2], out serviceState))
                        caInfo.State = serviceState;

                    caInfo.DemoTo = ConvertToDateTime(work[3]);
                    caInfo.DueFrom = ConvertToDateTime(work[4]);
                    caInfo.InvoiceTill = ConvertToDateTime(work[5]);

                }

            }

            return caInfo;

        }

        /// <summary>
        /// First tries the current culture, which matches what CAInfoToString wrote on the same
        /// machine. It then tries the exact Czech pattern dd.MM.yyyy HH:mm:ss. Anything else throws
        /// FormatException, which the constructor catches.
        /// </summary>
        private static DateTime ConvertToDateTime(string value)
        {
            DateTime dt;
            if (DateTime.TryParse(value, out dt))
                return dt;
            else
            {
                //pro nás bude nejlepší zkusit jiný formát (použiji prostý český)
                System.Globalization.CultureInfo c = new System.Globalization.CultureInfo("cs-CZ");
                if (DateTime.TryParseExact(value, "dd.MM.yyyy HH:mm:ss", c, System.Globalization.DateTimeStyles.AssumeLocal, out dt))
                    return dt;
                else
                    throw new FormatException(string.Format("Datum nemá platný formát: '{0}'", value));
            }
        }

        /// <summary>
        /// The check time is stamped before the infrastructure test. The domain and the three saved
        /// properties are then written, and the banner is redrawn last so it reflects the stored
        /// data.
        /// </summary>
        private void CAInfoUpdated()
        {
            _lastCheckTime = DateTime.Now;
            if (InstanceInfo.Infrastructure == null)
                return;

            _lastCheckedDomain = InstanceInfo.Infrastructure.ShopInfo.DomainName;
            //a uložit info do paměti

            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(this, "", "LastCheckTime", _lastCheckTime);
            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(this, "", "LastCheckedDomain", _lastCheckedDomain);
            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(this, "", "CAInfo", CAInfoToString(_CAInfo));

            ShowCAInfo();
        }

        /// <summary>
        /// Perfect means state normal with the paid period ending more than one day from now. Only
        /// this state earns the longer 12-hour refresh interval.
        /// </summary>
        private bool IsPerfectState()
        {
            if (_CAInfo != null)
            {
                if (_CAInfo.State == caconnectservice.ServiceState.normal)
                {
                    if (_CAInfo.InvoiceTill > DateTime.Now.AddDays(1))
                        return true;
                }
            }

            return false;
        }

        private void ShowCAInfo()
        {
            ShowCAInfo(new WarningSetting());
        }

        /// <summary>
        /// Chooses icon and message from the state. A null icon means nothing to report, and
        /// NeedToShow follows it; a state without a case leaves both empty and hides the widget.
        /// Each case also sets whether the link is visible and what it says.
        /// </summary>
        private void ShowCAInfo(WarningSetting warningSetting)
        {
            string message = string.Empty;
            System.Drawing.Image icon = null;

            if (_CAInfo != null)
            {

                switch (_CAInfo.State)
                {

                    case caconnectservice.ServiceState.stop_warning:
                        icon = Properties.Resources.Warning;
                        if (_CAInfo.InvoiceTill < DateTime.Now)
                        {
                            message = getText("state.StopWarning");
                            message = string.Format(message, _CAInfo.InvoiceTill);
                        }
                        else
                        {
                            message = getText("state.StopWarningSimple");

                        }
                        lblLink.Text = getText("lblLink.ContactUs");
                        lblLink.Visible = true;
                        break;

                    case caconnectservice.ServiceState.stopped:
                        icon = Properties.Resources.exclamation;
                        message = getText("state.stopped");
                        lblLink.Text = getText("lblLink.ContactUs");
                        lblLink.Visible = true;
                        break;

                    case caconnectservice.ServiceState.stoppedByUser:
                        icon = Properties.Resources.exclamation;
                        message = getText("state.stoppedByUser");
                        lblLink.Visible = false;
                        break;

                    case caconnectservice.ServiceState.preparing:
                        icon = Properties.Resources.exclamation;
                        message = getText("state.Preparing");
                        lblLink.Visible = false;
                        break;

                    case caconnectservice.ServiceState.normal:
                        if (_CAInfo.InvoiceTill > DateTime.Now)
                        {
                            TimeSpan ts = _CAInfo.InvoiceTill - DateTime.Now;
                            // With the default settings (10 and 4): 7 days left is within max(10,
                            // 4) and above 4, so the Info icon and a days message with 7 appear. 3
                            // days left gives the Warning icon. 30 hours left is 36 or fewer, so
                            // an hours message of 30 appears with the exclamation icon. 15 days
                            // left shows nothing.
                            if (ts.TotalDays <= Math.Max(warningSetting.DaysBeforeShowInvoiceInfo, warningSetting.DaysBeforeShowInvoiceWarning))
                            {

                                if (ts.TotalDays <= warningSetting.DaysBeforeShowInvoiceWarning)
                                    icon = Properties.Resources.Warning;
                                else
                                    icon = Properties.Resources.Info;

                                if (ts.TotalHours > 36)
                                    message = string.Format(getText("state.InvoiceWarning.Days"), (int)Math.Round(ts.TotalDays));
                                else
                                {
                                    message = string.Format(getText("state.InvoiceWarning.Hours"), (int)Math.Round(ts.TotalHours));
                                    icon = Properties.Resources.exclamation;
                                }
                            }
                        }
                        else
                        {
                            // Up to 30 days after the paid period ended, an elapsed warning
                            // appears; later than that the widget shows nothing.
                            TimeSpan ltime = DateTime.Now - _CAInfo.InvoiceTill;
                            if (ltime.TotalDays > 0 && ltime.TotalDays < 30)
                            {
                                icon = Properties.Resources.exclamation;
                                message = getText("state.InvoiceElapsedWarning");
                            }
                        }
                        lblLink.Visible = false;
                        break;

                    case caconnectservice.ServiceState.demo:
                        // Example: a demo ending in 10 days gives Info with 10 days, and one
                        // ending in 3 days gives Warning. At 20 hours left the icon turns to
                        // exclamation with an hours message. A running demo links to conversion,
                        // an expired one to contact.
                        if (_CAInfo.DemoTo > DateTime.Now)
                        {
                            if (_CAInfo.DemoTo < DateTime.Now.AddDays(7))
                            {
                                icon = Properties.Resources.Warning;
                                TimeSpan ts = _CAInfo.DemoTo - DateTime.Now;
                                if (ts.TotalHours > 36)
                                    message = string.Format(getText("state.DemoWarning.Days"), (int)Math.Round(ts.TotalDays));
                                else
                                {
                                    message = string.Format(getText("state.DemoWarning.Hours"), (int)Math.Round(ts.TotalHours));
                                    icon = Properties.Resources.exclamation;
                                }
                            }
                            else
                            {
                                icon = Properties.Resources.Info;
                                TimeSpan ts = _CAInfo.DemoTo - DateTime.Now;
                                message = string.Format(getText("state.DemoInfo.Days"), (int)Math.Round(ts.TotalDays));
                            }
                            lblLink.Text = getText("lblLink.DemoToFull");
                            lblLink.Visible = true;
                        }
                        else
                        {
                            icon = Properties.Resources.exclamation;
                            message = getText("state.DemoWarning.Elapsed");
                            lblLink.Text = getText("lblLink.ContactUs");
                            lblLink.Visible = true;
                        }
                        break;
                }

                // Assigned even when null or empty, which clears text left from an earlier state.
                pbIcon.Image = icon;
                lblMessage.Text = message;

                if (icon != null)
                    NeedToShow = true;
                else
                    NeedToShow = false;
            }
        }

        /// <summary>
        /// Reads the MailBasic tag's RecipientAddress and falls back to SenderAddress when that is
        /// empty. The result is cached for later calls.
        /// </summary>
        private string getEmail()
        {
            if (!string.IsNullOrEmpty(_AdminEmail))
                return _AdminEmail;
            else
            {
                LayoutModule.LayoutModule lm = new LayoutModule.LayoutModule(
                InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);

                string email = lm.GetTag("MailBasic").GetTagValue("RecipientAddress").ToString();
                if (string.IsNullOrEmpty(email))
                    email = lm.GetTag("MailBasic").GetTagValue("SenderAddress").ToString();

                _AdminEmail = email;
                return email;
            }
        }

        /// <summary>
        /// The {DOMAIN}, {CCC} and {EMAIL} placeholders are replaced in getDemoToFullUrl and
        /// getContactUrl.
        /// </summary>
        private const string DemoToFullUrl = @"https://www.vendor-portal.example/prevod-demoverze?Domain={DOMAIN}&CCC={CCC}&email={EMAIL}";
        private const string ContactUsUrl = @"https://www.vendor-portal.example/kontakty/kontakt?Domain={DOMAIN}&CCC={CCC}";

        /// <summary>
        /// Escaping keeps values containing '&amp;', '=' or spaces from breaking the query string.
        /// Null or empty becomes an empty parameter.
        /// </summary>
        private static string EscapeUrlValue(string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : Uri.EscapeDataString(value);
        }

        private string getDemoToFullUrl()
        {
            if (_CAInfo != null)
            {
                string email = getEmail();
                string s = DemoToFullUrl.Replace("{DOMAIN}", EscapeUrlValue(_CAInfo.ServiceName)).Replace("{CCC}", EscapeUrlValue(_CAInfo.AccountLogin)).Replace("{EMAIL}", EscapeUrlValue(email));
                return s;
            }
            else
                return null;
        }

        private string getContactUrl()
        {
            if (_CAInfo != null)
            {
                string s = ContactUsUrl.Replace("{DOMAIN}", EscapeUrlValue(_CAInfo.ServiceName)).Replace("{CCC}", EscapeUrlValue(_CAInfo.AccountLogin));
                return s;
            }
            else
                return null;
        }


        /// <summary>
        /// Uses the same test as ShowCAInfo's link text: a running demo opens the conversion page,
        /// and every other state opens the contact page. With no info the URL stays empty and
        /// nothing opens.
        /// </summary>
        private void lblLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = string.Empty;

            if (_CAInfo != null)
            {
                if (_CAInfo.State == caconnectservice.ServiceState.demo && _CAInfo.DemoTo > DateTime.Now)
                {
                    url = getDemoToFullUrl();
                }
                else
                    url = getContactUrl();

            }

            if (!string.IsNullOrEmpty(url))
                Process.Start(url);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs first in the constructor. It adds the icon, message and link to the base class's
        /// mainPanel, hides the base loading picture and anchors the link to the top right.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblLink = new System.Windows.Forms.LinkLabel();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.lblLink);
            this.mainPanel.Controls.Add(this.lblMessage);
            this.mainPanel.Controls.Add(this.pbIcon);
            this.mainPanel.Size = new System.Drawing.Size(965, 38);
            // 
            // pbLoading
            // 
            this.pbLoading.Location = new System.Drawing.Point(12, 4);
            this.pbLoading.Visible = false;
            // 
            // pnlError
            // 
            this.pnlError.Size = new System.Drawing.Size(961, 83);
            // 
            // pbIcon
            // 
            this.pbIcon.Image = Properties.Resources.Warning;
            this.pbIcon.Location = new System.Drawing.Point(18, 5);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(23, 26);
            this.pbIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbIcon.TabIndex = 0;
            this.pbIcon.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMessage.Location = new System.Drawing.Point(47, 10);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(33, 17);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "*****";
            // 
            // lblLink
            // 
            this.lblLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLink.BackColor = System.Drawing.Color.Transparent;
            this.lblLink.Location = new System.Drawing.Point(737, 10);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(213, 23);
            this.lblLink.TabIndex = 2;
            this.lblLink.TabStop = true;
            this.lblLink.Text = "Převést do placeného provozu";
            this.lblLink.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLink_LinkClicked);
            // 
            // PaymentInfoWidgetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.Name = "PaymentInfoWidgetControl";
            this.Size = new System.Drawing.Size(965, 38);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Day thresholds for the normal-state invoice messages. The parameterless ShowCAInfo
        /// passes a new instance, so the field defaults are the values used.
        /// </summary>
        internal class WarningSetting
        {
            public int DaysBeforeShowInvoiceInfo = 10;
            public int DaysBeforeShowInvoiceWarning = 4;
            public int DaysBeforeShowDemoWarning = 7;
        }
    }
}
