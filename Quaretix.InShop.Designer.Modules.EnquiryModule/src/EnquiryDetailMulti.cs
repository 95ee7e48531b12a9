/*
 * Shows one enquiry (poll) in a read-only detail view and lets the user fetch or reset its vote
 * counts on the shop server. UpdateGuiData copies an enquiry into the controls and stores it in
 * _enquiry, which lives in the designer half of this partial class. The two button handlers read
 * _enquiry, so they act on whatever enquiry UpdateGuiData last stored. Both handlers get
 * credentials from GetWWW, call the EnquiryService web service, and report server error codes or
 * exceptions through StandardHTMLDialog. Fetched counts become a 3D pie chart in pBox.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Anoop.Graph;
using Quaretix.InShop.Designer.GUI.Base;
using LanguageManager;
using Quaretix.InShop.Designer.Modules.EnquiryModule.Properties;
using Quaretix.Interfaces;
using Quaretix.InShop.Designer.Modules.EnquiryModule.testinshop16;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    public partial class EnquiryDetail : UserControl
    {
        #region DECLARATIONS

        /// <summary>
        /// Used only for the captcha yes/no strings in UpdateGuiData; every other localized string
        /// is read through InstanceInfo.Infrastructure.
        /// </summary>
        private DesignerInfrastructure infrastructure;

        #endregion
     

        #region CONSTRUCTORS

        /// <summary>
        /// Konstruktor komponenty pro detail ankety
        /// </summary>
        /// <param name="infrastructure"></param>
        public EnquiryDetail(DesignerInfrastructure infrastructure)
        {
            // InitializeComponent must run before UpdateGui, because UpdateGui sets Text on
            // controls that are created there.
            InitializeComponent();

            this.infrastructure = infrastructure;

            UpdateGui();
        }

        /// <summary>
        /// Provede aktualizaci textu dle aktualni lokalizace 
        /// </summary>
        private void UpdateGui()
        {
            // Overwrites the designer's hard-coded captions with strings looked up by numeric id.
            // It is called only from the constructor, so captions are fixed once the control is
            // built.
            gpQuestion.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3020);
            gpAnswers.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3021);
            gpResults.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3023);
            gpSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3024);

            btnShowResult.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3536);
            btnClearResults.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3537);
        }

        #endregion CONSTRUCTORS
        #region Events
        /// <summary>
        /// Picks the status icon for an availability value. NotAvailable and OnlyAdmintor share the
        /// orange cube, and NotAccesible and any unlisted value fall back to the yellow one.
        /// </summary>
        public Bitmap GetImage(Quaretix.InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability state)
        {
            switch (state)
            {
                case InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.NotAccesible:
                    return Resources.cube_yellow_32;
                case InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.NotAvailable:
                    return Resources.cube_orange_32;
                case InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.OnlyAdmintor:
                    return Resources.cube_orange_32;
                case InShop.Modules.Enquiry.Enquiry.EnumEnquiryAvailability.Available:
                    return Resources.cube_red_32;
                default:
                    return Resources.cube_yellow_32;
            } 
        }

        /// <summary>
        /// Update detailu ankety
        /// </summary>
        /// <param name="enquiry"></param>
        public void UpdateGuiData(Quaretix.InShop.Modules.Enquiry.Enquiry enquiry)
        {
            // A null enquiry hides the whole client area, including the result buttons inside it.
            // _enquiry keeps its previous value.
            if (enquiry == null)
            {
                pnlClientArea.Visible = false;
            }
            else
            {
                pnlClientArea.Visible = true;

                pbImage.Image = GetImage(enquiry.Enabled);
                tbItemName.Text = enquiry.Title;
                leQuestion.Text = enquiry.Question;
                // int.MinValue marks an unset period and is shown as "5". For example, Period =
                // int.MinValue displays "5", while Period = 3 displays "3".
                lePerioda.Text = enquiry.Period==int.MinValue ? "5": enquiry.Period.ToString();
                leCaptcha.Text = enquiry.Captcha ? infrastructure.LanguageManager.GetString(1325) : infrastructure.LanguageManager.GetString(1326);
                leEnabled.Text = EnquiryCodebook.GetEnquiryState(enquiry.Enabled);

                // Clearing first removes the designer's placeholder answers and any answers from
                // the previously shown enquiry.
                lbAnswers.Items.Clear();
                // Null or empty answer slots are skipped, so gaps collapse. For example, Answer1
                // "A", Answer2 "" and Answer3 "C" give the list "A", "C".
                if (!string.IsNullOrEmpty(enquiry.Answer1))
                    lbAnswers.Items.Add(enquiry.Answer1);
                if (!string.IsNullOrEmpty(enquiry.Answer2))
                    lbAnswers.Items.Add(enquiry.Answer2);
                if (!string.IsNullOrEmpty(enquiry.Answer3))
                    lbAnswers.Items.Add(enquiry.Answer3);
                if (!string.IsNullOrEmpty(enquiry.Answer4))
                    lbAnswers.Items.Add(enquiry.Answer4);
                if (!string.IsNullOrEmpty(enquiry.Answer5))
                    lbAnswers.Items.Add(enquiry.Answer5);
                if (!string.IsNullOrEmpty(enquiry.Answer6))
                    lbAnswers.Items.Add(enquiry.Answer6);
                if (!string.IsNullOrEmpty(enquiry.Answer7))
                    lbAnswers.Items.Add(enquiry.Answer7);
                if (!string.IsNullOrEmpty(enquiry.Answer8))
                    lbAnswers.Items.Add(enquiry.Answer8);
                if (!string.IsNullOrEmpty(enquiry.Answer9))
                    lbAnswers.Items.Add(enquiry.Answer9);
                if (!string.IsNullOrEmpty(enquiry.Answer10))
                    lbAnswers.Items.Add(enquiry.Answer10);


                // The chart is kept only when Compare reports the new enquiry matches the stored
                // one; otherwise it is cleared so counts from another enquiry are not shown. The
                // first call, with _enquiry still null, always clears it.
                if (_enquiry == null || !enquiry.Compare(_enquiry))
                {
                    pBox.Image = null;
                }
                _enquiry = enquiry;
            }

        }
        /// <summary>
        /// Reads connection values from a config section named by warehouse index; index 2 gives
        /// "Shop.Connection.2". If the section is missing, all three outputs stay empty, and
        /// callers then skip the server call.
        /// </summary>
        private string GetWWW(out string username, out string password)
        {
            string www = string.Empty;
            username = string.Empty;
            password = string.Empty;
            string sectionName = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(sectionName))
            {
                www = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectionName, "WWWAddress");
                username = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectionName, "ServerUser");
                password = InstanceInfo.Infrastructure.ConfigManager.ReadValue(sectionName, "ServerPassword");

            }
            return www;
        }
        private void btnShowResult_Click(object sender, EventArgs e)
        {
            string serverUser = string.Empty;
            string serverPassword = string.Empty;

            // The finally block restores the cursor even if creating the service or reading the
            // config throws, since only the web service call has its own catch.
            Cursor = Cursors.WaitCursor;
            try
            {
                EnquiryService ws = new EnquiryService();
                string www = GetWWW(out serverUser, out serverPassword);
                // The address is used only as a presence check; the request URL itself comes from
                // ShopInfo on the next line.
                if (!string.IsNullOrEmpty(www))
                {
                    ws.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("enquiryservice.asmx");
                    try
                    {
                        // Throws if _enquiry is null. That exception is caught below and shown as
                        // a message.
                        EnquiryResult eR = ws.GetEnquiryResult(serverUser, serverPassword, _enquiry.UniqueID);

                        if (eR.Result)
                        {
                            List<string> labelss = new List<string>();
                            List<float> values = new List<float>();
                            // Each count is added only when the matching answer is non-empty, the
                            // same filter UpdateGuiData uses. This keeps labels and values the
                            // same length and paired by position.
                            if (!string.IsNullOrEmpty(_enquiry.Answer1))
                            {
                                labelss.Add(_enquiry.Answer1);
                                values.Add(eR.Count1);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer2))
                            {
                                labelss.Add(_enquiry.Answer2);
                                values.Add(eR.Count2);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer3))
                            {
                                labelss.Add(_enquiry.Answer3);
                                values.Add(eR.Count3);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer4))
                            {
                                labelss.Add(_enquiry.Answer4);
                                values.Add(eR.Count4);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer5))
                            {
                                labelss.Add(_enquiry.Answer5);
                                values.Add(eR.Count5);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer6))
                            {
                                labelss.Add(_enquiry.Answer6);
                                values.Add(eR.Count6);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer7))
                            {
                                labelss.Add(_enquiry.Answer7);
                                values.Add(eR.Count7);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer8))
                            {
                                labelss.Add(_enquiry.Answer8);
                                values.Add(eR.Count8);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer9))
                            {
                                labelss.Add(_enquiry.Answer9);
                                values.Add(eR.Count9);
                            }
                            if (!string.IsNullOrEmpty(_enquiry.Answer10))
                            {
                                labelss.Add(_enquiry.Answer10);
                                values.Add(eR.Count10);
                            }
                            // Both arrays are reversed the same way, so pairs stay aligned while
                            // the chart order is flipped. For example, labels [A, C] with values
                            // [4, 1] become [C, A] with [1, 4].
                            string[] labels = labelss.ToArray();
                            Array.Reverse(labels);
                            float[] fvalues = values.ToArray();
                            Array.Reverse(fvalues);
                            DrawGraph drawG = new DrawGraph(labels, fvalues,string.Empty, string.Empty,"Courier", 255);
                            // pBox is docked to fill panel2, so the chart takes the area below the
                            // button strip.
                            pBox.Image =  drawG.Draw3DPieGraph();
                            wbResults.Size = pBox.PreferredSize;

                        }
                        else
                        {
                            // Error codes are compared after ToUpper, so casing from the server
                            // does not matter. Two known codes map to localized texts, and any
                            // other error string is shown as received.
                            if (eR.Error.ToUpper() == "LOGINFAILED")
                                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3114), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else if (eR.Error.ToUpper() == "ITEMNOTEXISTS")
                                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3113), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            else
                                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), eR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch(Exception ee )
                    {
                                // Any failure of the request, such as network or SOAP errors, is
                                // shown to the user and not rethrown. The handler then returns
                                // normally.
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), ee.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }


        private void btnClearResults_Click(object sender, EventArgs e)
        {
            // Nothing is sent to the server unless the user confirms with Yes.
            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3115), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                string serverUser = string.Empty;
                string serverPassword = string.Empty;

                Cursor = Cursors.WaitCursor;
                try
                {
                    EnquiryService ws = new EnquiryService();
                    string www = GetWWW(out serverUser, out serverPassword);
                    if (!string.IsNullOrEmpty(www))
                    {
                        ws.Url = InstanceInfo.Infrastructure.ShopInfo.getWebServiceUrl("enquiryservice.asmx");
                        try
                        {
                            // Like the show handler, this dereferences _enquiry inside the try, so
                            // a null enquiry surfaces as an error dialog.
                            EnquirySimpleResult eR = ws.ResetCount(serverUser, serverPassword, _enquiry.UniqueID);
                            if (eR.Result)
                            {
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3116), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // After a successful reset, the show handler is reused to fetch
                                // and redraw the now-reset counts with a second request. That
                                // handler sets and restores the cursor itself before this method's
                                // finally runs.
                                btnShowResult_Click(sender, e);
                            }
                            else
                            {
                                if (eR.Error.ToUpper() == "LOGINFAILED")
                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3114), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                else if (eR.Error.ToUpper() == "ITEMNOTEXISTS")
                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3113), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                else
                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), eR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception ee)
                        {
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), ee.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                finally
                {
                    // Restores the cursor whether the reset succeeded, failed on the server, or
                    // was skipped because no connection section exists.
                    Cursor = Cursors.Default;
                }

            }
        }
        #endregion
    }
}
