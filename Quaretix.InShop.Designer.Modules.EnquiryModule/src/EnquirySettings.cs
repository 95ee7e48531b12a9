/*
 * Edits the enquiry settings held as values of the "ENQUIRYCONFIG" tag in the "ENQUIRY" tag group.
 * The constructor first localizes the captions, then loads the tag values into the controls. Each
 * control handler writes its value straight back into that tag and enables the OK button. The OK
 * button's enabled state doubles as the unsaved-changes flag: closing with Cancel while it is
 * enabled asks for confirmation. Closing with OK saves the whole tag group.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Logging;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.Infrastructure;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Codebooks.DataLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.EnquiryModule.Properties;

using System.Runtime.InteropServices;
using Quaretix.InShop.Designer.Modules.LayoutModuleConfigTexts;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    public partial class EnquirySettings : Form
    {
        /// <summary>
        /// Identifies the text group shown on the "Texts" tab; it is passed to the TextGroupControl
        /// built during loading.
        /// </summary>
        private const string TextGroupID = "Enquiry_Texts";
        /// <summary>
        /// Loaded tag group; Save persists it on OK, and it stays null when the group could not be
        /// loaded.
        /// </summary>
        TagGroups tgGroups = null;
        /// <summary>
        /// Settings tag inside tgGroups; every handler writes its setting here, so edits live in
        /// this object until the group is saved.
        /// </summary>
        Tag tg = null;
        /// <summary>
        /// Set while values are loaded into the controls, so that the resulting CheckedChanged and
        /// SelectedIndexChanged events do not write back into tg or mark the form as changed.
        /// </summary>
        bool disableevents = false;
        TextGroupControl textGroupControl = null;

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr handle);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// UpdateGui must run before UpdateGuiData. UpdateGui clears and refills the position
        /// combo's items, and UpdateGuiData then selects index 0 or 1. In the reverse order the
        /// clear would drop that selection.
        /// </summary>
        public EnquirySettings()
        {
            InitializeComponent();

            UpdateGui();
            UpdateGuiData();
        }

        /// <summary>
        /// An enabled OK button marks unsaved edits; EnquirySettings_FormClosing reads it to decide
        /// whether to ask before discarding.
        /// </summary>
        private void DataChanged()
        {
            btnOK.Enabled = true;
        }

        /// <summary>
        /// Reads the stored settings into the controls. Missing or unrecognized values fall back to
        /// defaults.
        /// </summary>
        private void UpdateGuiData()
        {
            // The finally block resets this guard on every exit, including the early returns
            // below.
            disableevents = true;

            try
            {
                Quaretix.InShop.LayoutModule.LayoutModule lModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
                tgGroups = lModule.GetTagGroups("ENQUIRY");
                if (tgGroups == null)
                {
                    // Disables the whole form when the group is missing. tg then stays null, and
                    // the handlers dereference it.
                    Enabled = false;
                    return;
                }
                // The group exists but holds no settings tag; the form is disabled as above.
                tg = tgGroups.Tags.FindTag("ENQUIRYCONFIG");
                if (tg == null)
                {
                    Enabled = false;
                    return;
                }
                Enabled = true;

                // Checked only when the stored value is a boolean true; a missing or non-boolean
                // value leaves the box unchecked.
                chbEnquiryEnabled.Checked = tg.GetTagValue("showenquiry") is bool && (bool)tg.GetTagValue("showenquiry");

                // A null value casts to null and takes the default branch. A non-string value
                // would make the cast throw.
                switch ((string)tg.GetTagValue("Mode"))
                {
                    case "new": rbShowNew.Checked = true; break;
                    case "random": rbShowRandom.Checked = true; break;
                    default: rbShowNew.Checked = true; break;
                }

                // Unrecognized or missing values show absolute counts ("count").
                switch ((string)tg.GetTagValue("ShowResults"))
                {
                    case "none": rbResultsNone.Checked = true; break;
                    case "procentual": rbResultsProcentual.Checked = true; break;
                    case "count": rbResultsCount.Checked = true; break;
                    default: rbResultsCount.Checked = true; break;
                }

                // Defaults to checking both IP address and cookies ("all").
                switch ((string)tg.GetTagValue("CheckUnique"))
                {
                    case "ipaddress": rbIPAddress.Checked = true; break;
                    case "cookies": rbCheckCookies.Checked = true; break;
                    case "all": rbCheckAll.Checked = true; break;
                    default: rbCheckAll.Checked = true; break;
                }

                // Defaults to voting by radio button.
                switch ((string)tg.GetTagValue("AnswerSelectType"))
                {
                    case "link": rbVoiceLink.Checked = true; break;
                    case "radio": rbVoiceRadio.Checked = true; break;
                    default: rbVoiceRadio.Checked = true; break;
                }

                // Index 0 is the left column and index 1 the right column, matching the item order
                // added in UpdateGui. Missing values default to the right column.
                switch ((string)tg.GetTagValue("PositionEnquiry"))
                {
                    case "left": cbEnquiryPosition.SelectedIndex = 0; break;
                    case "right": cbEnquiryPosition.SelectedIndex = 1; break;
                    default:  cbEnquiryPosition.SelectedIndex = 1; break;
                }

                // This and the next two flags default to checked unless a boolean is stored. For
                // example, a stored false unchecks the box, while null or a string leaves it
                // checked.
                object objTemp = tg.GetTagValue("Caption_Enabled");
                if (objTemp != null && objTemp is bool)
                    chbLabelEnabled.Checked = (bool)objTemp;
                else
                    chbLabelEnabled.Checked = true;

                objTemp = tg.GetTagValue("SumVoice");
                if (objTemp != null && objTemp is bool)
                    chbSumVoice.Checked = (bool)objTemp;
                else
                    chbSumVoice.Checked = true;

                objTemp = tg.GetTagValue("VotedDisabled");
                if (objTemp != null && objTemp is bool)
                    chbVotedDisabled.Checked = (bool)objTemp;
                else
                    chbVotedDisabled.Checked = true;


                // A new text control replaces whatever the Texts tab held before.
                textGroupControl = new TextGroupControl(TextGroupID);
                tpTexts.Controls.Clear();
                tpTexts.Controls.Add(textGroupControl);
                textGroupControl.Dock = DockStyle.Fill;

                // Setting the controls above may have called DataChanged before this line;
                // disabling OK here starts the form in the unchanged state.
                btnOK.Enabled = false;
            }
            finally
            {
                disableevents = false;
            }
        }

        /// <summary>
        /// Replaces the designer captions with localized strings. The inline comments give each
        /// string's text.
        /// </summary>
        private void UpdateGui()
        {
            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3166) /*"Obecné nastavení anket"*/;
            this.Icon = Resources.anketa_obecne_nastaveni;

            gbShowEnquiry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3167); /*"Zobrazení ankety"*/;
            rbShowNew.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3168); /*"Zobrazovat vždy nejnovější platnou anketu"*/;
            rbShowRandom.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3169); /*"Platné ankety náhodně střídat"*/;
            gbResults.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3170); /*"Zobrazení výsledků hlasování"*/;
            rbResultsCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3172);
            rbResultsNone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3171); /*"Jen graficky"*/;
            rbResultsProcentual.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3173); /*"Graficky i číselně procentuální počet hlasů"*/;
            gbVoiceWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3178); /*"Způsob hlasování"*/;
            rbVoiceLink.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3179); /*"Kliknutím na odkaz"*/;
            rbVoiceRadio.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3180); /*"Zakškrtnutím radio tlačítka"*/;
            gbCheckUnique.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3174); /*"Kontrola unikátnosti hlasu"*/;
            rbCheckAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3177); /*"Kontrolovat IP adresu i cookies"*/;
            rbCheckCookies.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3176); /*"Kontrolovat cookies"*/;
            rbIPAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3175); /*"Kontrolovat IP adresu"*/;
            chbLabelEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3181); /*"Zobrazovat nadpis bloku ankety"*/;
            btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(74);
            btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
            chbSumVoice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3184); /*"Zobrazovat celkový počet hlasů"*/;
            chbVotedDisabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3185); /*"Zobrazovat neaktivní odkazy, pokud již návštěvník hlasoval"*/;
            chbEnquiryEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3237); /*"Povolit zobrazování anket"*/;
            lEnquiryPosition.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3238); /*"Umístění ankety"*/;
            // Cleared first so the combo holds exactly the two localized entries whose indices
            // UpdateGuiData and the position handler rely on.
            cbEnquiryPosition.Items.Clear();
            cbEnquiryPosition.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3239));/*"v levém sloupci"*/;
            cbEnquiryPosition.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3240));/*"v pravém sloupci"*/;
            tpConfiguration.Text= InstanceInfo.Infrastructure.LanguageManager.GetString(3245);/*"Konfigurace"*/;
            tpTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3246);/*"Texty"*/;
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by all three result radio buttons. Switching buttons raises this event for both
        /// the button losing its check and the one gaining it. Both calls write the value of
        /// whichever button is checked. For example, moving from Count to None writes "none" twice.
        /// </summary>
        private void rbResultsNone_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableevents)
            {
                if (rbResultsNone.Checked)
                    tg.SetTagValue("ShowResults", "none");
                else if (rbResultsCount.Checked)
                    tg.SetTagValue("ShowResults", "count");
                else if (rbResultsProcentual.Checked)
                    tg.SetTagValue("ShowResults", "procentual");

                DataChanged();
            }
        }

        private void groupBox4_Enter(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void EnquirySettings_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by both display-mode radio buttons; the value written follows whichever one is
        /// checked, as in the results handler.
        /// </summary>
        private void rbShowNew_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableevents)
            {
                if (rbShowNew.Checked)
                    tg.SetTagValue("Mode", "new");
                else if (rbShowRandom.Checked)
                    tg.SetTagValue("Mode", "random");

                DataChanged();
            }
        }

        /// <summary>
        /// Shared by the three uniqueness radio buttons. It maps All, Cookies and IP address to
        /// "all", "cookies" and "ipaddress", the same strings UpdateGuiData reads.
        /// </summary>
        private void rbCheckCookies_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableevents)
            {
                if (rbCheckAll.Checked)
                    tg.SetTagValue("CheckUnique", "all");
                else if (rbCheckCookies.Checked)
                    tg.SetTagValue("CheckUnique", "cookies");
                else if (rbIPAddress.Checked)
                    tg.SetTagValue("CheckUnique", "ipaddress");

                DataChanged();
            }
        }

        /// <summary>
        /// Shared by both voting-method radio buttons; maps them to "link" or "radio".
        /// </summary>
        private void rbVoiceLink_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableevents)
            {
                if (rbVoiceLink.Checked)
                    tg.SetTagValue("AnswerSelectType", "link");
                else if (rbVoiceRadio.Checked)
                    tg.SetTagValue("AnswerSelectType", "radio");

                DataChanged();
            }
        }

        /// <summary>
        /// Stores the boolean itself, which UpdateGuiData reads back through its "is bool" check.
        /// </summary>
        private void chbLabelEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableevents)
            {
                tg.SetTagValue("Caption_Enabled", chbLabelEnabled.Checked);
                DataChanged();
            }
        }


        /// <summary>
        /// Only a Cancel close with pending edits asks. Answering No cancels the close and keeps
        /// the form open with its edits; Yes closes without saving.
        /// </summary>
        private void EnquirySettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.Cancel && btnOK.Enabled)
            {
                e.Cancel = (StandardHTMLDialog.Show(Text, 
                    InstanceInfo.Infrastructure.LanguageManager.GetString(3183)/*"Zrušit provedené změny?"*/, 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No);
            }
        }

        /// <summary>
        /// Persists the edits already written into tg by saving the group through
        /// BaseBusinessObject.Save(true). It does nothing when loading failed.
        /// </summary>
        private void Save()
        {
            if (tgGroups != null)
                ((BaseBusinessObject)tgGroups).Save(true);
        }


        /// <summary>
        /// Saves only after the close has gone through with DialogResult OK. Any other close leaves
        /// the stored settings unchanged.
        /// </summary>
        private void EnquirySettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                Save();
            }
        }

        /// <summary>
        /// Stores the boolean directly, as the caption flag does.
        /// </summary>
        private void chbSumVoice_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableevents)
            {
                tg.SetTagValue("SumVoice", chbSumVoice.Checked);
                DataChanged();
            }
        }

        /// <summary>
        /// Stores the boolean directly, as the caption flag does.
        /// </summary>
        private void chbVotedDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableevents)
            {
                tg.SetTagValue("VotedDisabled", chbVotedDisabled.Checked);
                DataChanged();
            }
        }

        /// <summary>
        /// The tab control's enabled state is set before the guard. It therefore also follows the
        /// value loaded by UpdateGuiData whenever loading changes this box.
        /// </summary>
        private void chbEnquiryEnabled_CheckedChanged(object sender, EventArgs e)
        {
            tcSettings.Enabled = chbEnquiryEnabled.Checked;
            if (!disableevents)
            {
                tg.SetTagValue("showenquiry", chbEnquiryEnabled.Checked);
                DataChanged();
            }
        }

        /// <summary>
        /// Index 0 writes "left" and index 1 writes "right". Any other index writes nothing but
        /// still marks the form as changed.
        /// </summary>
        private void cbEnquiryPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!disableevents)
            {
                if (!disableevents)
                {
                    switch (cbEnquiryPosition.SelectedIndex)
                    {
                        case 0: tg.SetTagValue("PositionEnquiry", "left"); break;
                        case 1: tg.SetTagValue("PositionEnquiry", "right"); break;
                    }
                    DataChanged();
                }
            }
        }
    }
}
