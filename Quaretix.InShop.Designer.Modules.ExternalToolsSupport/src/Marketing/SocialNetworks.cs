/*
 * Edits two tags of a layout module's "SocialNetworks" tag group: a Facebook profile link (enabled
 * flag, URL, page position, skin, custom code) and the share buttons on the product detail.
 * LoadSettings copies tag values into the controls while eventsDisabled is set, so the change
 * handlers do not count those assignments as user edits. Each later edit goes through ChangeData,
 * which raises the local and shared change flags, revalidates the fields and redraws the preview.
 * SaveSettings writes the control states back into the tags and saves the group. LayoutModule must
 * be assigned before LoadSettings, which calls into it unchecked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.ExternalToolsSupport;
using Quaretix.InShop.Designer.Modules.ExternalToolsSupport.Properties;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.Marketing
{
    public partial class SocialNetworks : UserControl, ISettingsInterface
    {
        /// <summary>
        /// Set by ChangeData and cleared only by SaveSettings after the tag group is saved; exposed
        /// through DataChanged.
        /// </summary>
        private bool dataChanged = false;
        private LayoutModule.LayoutModule layoutModule = null;
        /// <summary>
        /// Group loaded by LoadSettings; while it is null, SaveSettings writes no tag values but
        /// still returns true.
        /// </summary>
        private LayoutModule.TagGroups tagGroups = null;
        /// <summary>
        /// Null when the group has no "FacebookProfile" tag; LoadSettings then disables the profile
        /// pane and SaveSettings skips its values.
        /// </summary>
        private LayoutModule.Tag tagProfile = null;
        /// <summary>
        /// Null when the group has no "LikeButton" tag; the sharing pane is then disabled and its
        /// values are not saved.
        /// </summary>
        private LayoutModule.Tag tagLiking = null;
        /// <summary>
        /// True only inside LoadSettings' try block, so handlers fired by programmatic assignments
        /// neither mark data changed, redraw the preview nor save placement.
        /// </summary>
        private bool eventsDisabled = false;
        /// <summary>
        /// Property paths handed to FormPlacementManager.LoadProperties: the visibility of both
        /// info panels.
        /// </summary>
        private string[] _SaveProperties = "infoPanelProfile.Visible;infoPanelLike.Visible".Split(';');
        private bool _readOnly = false;

        public SocialNetworks()
        {
            InitializeComponent();
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Shared by all three skin radio buttons, so one switch fires it for both the unchecked
        /// and the checked button. The code box is enabled even during loading, so its state
        /// follows the loaded skin.
        /// </summary>
        private void rbCustomSkin_CheckedChanged(object sender, EventArgs e)
        {
            txCustomSkinCode.Enabled = rbCustomSkin.Checked;
            if (!eventsDisabled)
            {
                ChangeData();
                ShowThumb();
            }
        }

        /// <summary>
        /// Shared by both sharing radio buttons; the standard checkbox panel and the custom code
        /// box are enabled opposite to each other.
        /// </summary>
        private void rbCustomLike_CheckedChanged(object sender, EventArgs e)
        {
            txCustomLikeCode.Enabled = rbCustomLike.Checked;
            pStandardLike.Enabled = rbStandardLike.Checked;
            if (!eventsDisabled) ChangeData();
        }

        public string Description
        {
            // Empty when no language is selected, because getText returns an empty string then.
            get { return getText("Title"); }
        }

        /// <summary>
        /// Only for read data
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                // True disables both panes and makes ChangeData ignore edits; false only clears
                // the flag.
                _readOnly = value;
                if (_readOnly)
                {
                    pnProfile.Enabled = false;
                    pnLikeThis.Enabled = false;
                }
            }
        }

        public bool DataChanged { get { return dataChanged; } }

        public System.Drawing.Image Image { get { return Resources.thumb_up; } }

        public LayoutModule.LayoutModule LayoutModule
        {
            set { layoutModule = value; }
            get { return layoutModule; }
        }

        public bool SaveSettings()
        {
            // Placement is saved first, whether or not a tag group is loaded.
            SaveUserSettings();
            if (tagGroups != null)
            {
                tagGroups.PrepareForUpdate();

                if (tagProfile != null)
                {
                    tagProfile.PrepareForUpdate();
                    tagProfile.SetTagValue("enabled", chbShowProfile.Checked);
                    tagProfile.SetTagValue("link", eProfileUrl.Text);
                    tagProfile.SetTagValue("CustomSkin", txCustomSkinCode.Text);
                    // Stores the raw selected item, not the localized text produced by
                    // cbPosition_Format.
                    tagProfile.SetTagValue("position", cbPosition.SelectedItem);
                    // The three skin buttons share one group, so only the checked one writes
                    // "skin".
                    if (rbWithFaces.Checked) tagProfile.SetTagValue("skin", "withfaces");
                    if (rbCustomSkin.Checked) tagProfile.SetTagValue("skin", "custom");
                    if (rbStandardSkin.Checked) tagProfile.SetTagValue("skin", "onlylogo");
                }

                if (tagLiking != null)
                {
                    tagLiking.PrepareForUpdate();
                    tagLiking.SetTagValue("DetailEnabled", chbShowILike.Checked);
                    tagLiking.SetTagValue("ShowFacebookButton", chbLikeFacebook.Checked);
                    tagLiking.SetTagValue("ShowGoogleButton", chbLikeGoogle.Checked);
                    tagLiking.SetTagValue("ShowTweetButton", chbLikeTweet.Checked);
                    if (rbCustomLike.Checked) tagLiking.SetTagValue("ShowType", "addthis.com");
                    if (rbStandardLike.Checked) tagLiking.SetTagValue("ShowType", "Standard");
                    // The custom code is stored whatever ShowType is, so switching back to
                    // standard keeps it.
                    tagLiking.SetTagValue("AddThisCode", txCustomLikeCode.Text);
                }

                tagGroups.Save();
                // The flags are cleared only when a group was actually saved.
                dataChanged = false;
                InstanceInfo.Instance.ChangeData = false;
            }
            return true;
        }

        /// <summary>
        /// Looks up "SocialNetworks." plus the key in the "SocialNetworks" section, e.g. "Title"
        /// becomes "SocialNetworks.Title"; returns an empty string when there is no language
        /// manager or no selected language.
        /// </summary>
        private string getText(string key)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null &&
                InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage != null)
            {
                return InstanceInfo.Infrastructure.LanguageManager.
                    GetString("SocialNetworks", "SocialNetworks." + key);
            }
            else return string.Empty;
        }

        /// <summary>
        /// Resets all three fields to the normal background, then marks required fields that are
        /// empty in light salmon. Fields in a section whose show checkbox is cleared are never
        /// marked.
        /// </summary>
        private void ValidateFields()
        {
            Color ecCol = Color.LightSalmon;
            eProfileUrl.BackColor = SystemColors.Control;
            txCustomSkinCode.BackColor = SystemColors.Control;
            txCustomLikeCode.BackColor = SystemColors.Control;
            if (chbShowProfile.Checked)
            {
                if (string.IsNullOrEmpty(eProfileUrl.Text)) eProfileUrl.BackColor = ecCol;
                if (rbCustomSkin.Checked)
                    if (string.IsNullOrEmpty(txCustomSkinCode.Text)) txCustomSkinCode.BackColor = ecCol;
            }
            if (chbShowILike.Checked)
            {
                if (rbCustomLike.Checked)
                    if (string.IsNullOrEmpty(txCustomLikeCode.Text)) txCustomLikeCode.BackColor = ecCol;
            }

        }

        /// <summary>
        /// Builds the text of the info panel on the selected tab: general text, then that panel's
        /// own text, then help for a clicked icon. Tab 0 and any unexpected index use the profile
        /// panel, tab 1 the sharing panel.
        /// </summary>
        private void updateInfoText(Control ctrl)
        {
            string bks = getText("infoPanelText");
            GUI.Components.InfoPanel ip;
            switch (tbControl.SelectedIndex)
            {
                case 0: ip = this.infoPanelProfile; break;
                case 1: ip = this.infoPanelLike; break;
                default: ip = this.infoPanelProfile; break;
            }
            string text = getText(ip.Name);
            string help = string.Empty;
            // A control that is not a PictureBox, such as this control from LoadSettings, adds no
            // help section.
            if (ctrl != null && ctrl is PictureBox)
            {
                string help1 = string.Empty;
                // A short AVGradientPanel parent supplies the title from its Text; otherwise the
                // title is the localized "<name>.Title".
                if (ctrl.Parent is GUI.Components.AVGradientPanel && ctrl.Parent.Height < 20)
                {
                    help1 = ctrl.Parent.Text;
                }
                else
                {
                    help1 = getText(ctrl.Name + ".Title");
                }
                string help2 = ctrl.Name;
                if (!string.IsNullOrEmpty(help1)) help = "<b>" + help1 + "</b> – ";
                // For hlpCustomSkin the result is "<b>" + text of
                // "SocialNetworks.hlpCustomSkin.Title" + "</b> – " + text of
                // "SocialNetworks.hlpCustomSkin".
                help = help + getText(help2);
                // With no title and no body the help section is left out entirely.
                if (!string.IsNullOrEmpty(help)) help = "<hr color=\"gray\"><p>" + help + "<hr color=\"gray\"></p>";
            }
            ip.Text = bks + text + help;
        }

        /// <summary>
        /// Load user placement of editor on form
        /// </summary>
        private void LoadUserSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, string.Empty, _SaveProperties);
        }

        /// <summary>
        /// Save user placement of editor on form
        /// </summary>
        private void SaveUserSettings()
        {
            // Saves without passing _SaveProperties, unlike LoadUserSettings.
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, string.Empty);
        }

        /// <summary>
        ///  Load values as a data resources
        /// </summary>
        public bool LoadSettings()
        {
            //nastavim jazyk v ramci formu
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("SocialNetworks", this);
            // The info text is set before loading and again after it.
            updateInfoText(this);

            object value;
            bool ret = false;
            // Suppresses ChangeData, the preview and placement saving while controls take the
            // loaded values.
            eventsDisabled = true;
            try
            {
                LoadUserSettings();
                TagProperties tp = null;

                // Throws if LayoutModule was not assigned before this call.
                tagGroups = layoutModule.GetTagGroups("SocialNetworks");
                if (tagGroups != null)
                {
                    tagProfile = tagGroups.Tags.FindTag("FacebookProfile");
                    if (tagProfile != null)
                    {
                        value = tagProfile.GetTagValue("enabled");
                        if (value != null && value is Boolean)
                            chbShowProfile.Checked = (Boolean)value;
                        value = tagProfile.GetTagValue("link");
                        if (value != null && value is string)
                            eProfileUrl.Text = (string)value;
                        value = tagProfile.GetTagValue("CustomSkin");
                        if (value != null && value is string)
                            txCustomSkinCode.Text = (string)value;

                        // The position list is replaced with the tag property's possible values,
                        // so the designer's items never survive loading.
                        cbPosition.Items.Clear();
                        tp = tagProfile.GetTagProperty("position");
                        if (tp != null)
                        {
                            foreach (object label in tp.PossibleValues)
                            {
                                cbPosition.Items.Add(label);
                            }
                        }

                        if (tp != null) cbPosition.SelectedItem = tp.GetTagPropertyValue();
                        // When the stored value selects nothing, the item "down" is chosen
                        // instead.
                        if (cbPosition.SelectedItem == null) cbPosition.SelectedItem = "down";

                        // Matching is case-insensitive and any other string selects the standard
                        // skin; a missing value keeps the designer default, which is also
                        // standard.
                        value = tagProfile.GetTagValue("skin");
                        if (value != null && value is string)
                        {
                            switch (((string)value).ToLower())
                            {
                                case "withfaces":
                                    rbWithFaces.Checked = true; break;
                                case "custom":
                                    rbCustomSkin.Checked = true; break;
                                default:
                                    rbStandardSkin.Checked = true; break;
                            }
                        }
                    }
                    else pnProfile.Enabled = false;

                    tagLiking = tagGroups.Tags.FindTag("LikeButton");
                    if (tagLiking != null)
                    {
                        value = tagLiking.GetTagValue("DetailEnabled");
                        if (value != null && value is Boolean)
                            chbShowILike.Checked = (Boolean)value;
                        value = tagLiking.GetTagValue("ShowFacebookButton");
                        if (value != null && value is Boolean)
                            chbLikeFacebook.Checked = (Boolean)value;
                        value = tagLiking.GetTagValue("ShowGoogleButton");
                        if (value != null && value is Boolean)
                            chbLikeGoogle.Checked = (Boolean)value;
                        value = tagLiking.GetTagValue("ShowTweetButton");
                        if (value != null && value is Boolean)
                            chbLikeTweet.Checked = (Boolean)value;
                        // "addthis.com" in any case selects custom code; any other value selects
                        // the standard buttons.
                        value = tagLiking.GetTagValue("ShowType");
                        if (value != null)
                        {
                            switch (((string)value).ToLower())
                            {
                                case "addthis.com":
                                    rbCustomLike.Checked = true;
                                    break;
                                default:
                                    rbStandardLike.Checked = true;
                                    break;
                            }
                        }
                        value = tagLiking.GetTagValue("AddThisCode");
                        txCustomLikeCode.Text = (string)value;
                    }
                    else pnLikeThis.Enabled = false;
                    // True only when the tag group exists; without it the whole control is
                    // disabled and false is returned.
                    ret = true;
                }
                else
                {
                    this.Enabled = false;
                }
            }
            finally
            {
                // Re-enables the handlers even when loading throws.
                eventsDisabled = false;
            }
            // Validation and the preview run once here because they were suppressed during
            // loading.
            ValidateFields();
            ShowThumb();

            updateInfoText(this);
            return ret;
        }

        private void chbShowILike_CheckedChanged(object sender, EventArgs e)
        {
            // Runs even during loading so the settings panel's enabled state follows the loaded
            // checkbox.
            pnLikeSett.Enabled = chbShowILike.Checked;
            if (!eventsDisabled)
            {
                ChangeData();
            }
        }

        private void chbShowProfile_CheckedChanged(object sender, EventArgs e)
        {
            pnFaceobookProfile.Enabled = chbShowProfile.Checked;
            if (!eventsDisabled)
            {
                ChangeData();
            }
        }

        private void eProfileUrl_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
            {
                ChangeData();
            }
        }

        private void cbPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled) ChangeData();
        }

        /// <summary>
        /// Shared by the Facebook, Google and Tweet checkboxes.
        /// </summary>
        private void chbLikeFacebook_CheckedChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled) ChangeData();
        }

        private void txCustomLikeCode_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled) ChangeData();
        }

        /// <summary>
        /// Input data changed
        /// </summary>
        public void ChangeData()
        {
            // In read-only mode no flag is raised and neither validation nor the preview runs.
            if (ReadOnly) return;
            dataChanged = true;
            InstanceInfo.Instance.ChangeData = true;
            ValidateFields();
            ShowThumb();
        }

        private void txCustomSkinCode_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
            {
                ChangeData();
            }
        }

        /// <summary>
        /// Shows the preview only when the profile is enabled and the URL is not empty; otherwise
        /// the browser is hidden.
        /// </summary>
        private void ShowThumb()
        {
            bool show = chbShowProfile.Checked;
            wbThumbnail.AllowNavigation = true;
            wbThumbnail.ScrollBarsEnabled = false;
            try
            {
                bool customSkin = rbCustomSkin.Checked;
                string facebookLin = eProfileUrl.Text;
                bool withFaces = rbWithFaces.Checked;
                string sWithfaces = "<iframe src=\"http://www.facebook.com/plugins/likebox.php?href={0}&amp;width=292&amp;height=258&amp;show_faces=true&amp;colorscheme=light&amp;stream=false&amp;border_color&amp;header=false\" scrolling=\"no\" frameborder=\"0\" style=\"border:none; overflow:hidden; width:292px; height:258px;\" allowTransparency=\"true\"></iframe>";
                string sWithoutFaces = "<iframe src=\"http://www.facebook.com/plugins/likebox.php?href={0}&amp;width=292&amp;height=100&amp;show_faces=false&amp;colorscheme=light&amp;stream=false&amp;border_color&amp;header=false\" scrolling=\"no\" frameborder=\"0\" style=\"border:none; overflow:hidden; width:292px; height:100px;\" allowTransparency=\"true\"></iframe>";
                string html = string.Empty;
                if (show && !string.IsNullOrEmpty(facebookLin))
                {
                    wbThumbnail.Visible = true;
                    // Custom skin code is used as the page body unchanged and gets scroll bars,
                    // since its size is unknown.
                    if (customSkin)
                    {
                        html = txCustomSkinCode.Text;
                        wbThumbnail.ScrollBarsEnabled = true;
                    }

                    else
                    {
                        if (withFaces)
                            html = string.Format(sWithfaces, System.Web.HttpUtility.UrlEncode(facebookLin));
                        else
                            html = string.Format(sWithoutFaces, System.Web.HttpUtility.UrlEncode(facebookLin));
                    }

                    //zapsat html dokument
                    html = string.Format("<html><head></head><body>{0}</body></html>", html);
                    // Each redraw overwrites facebookprof.htm in the user's local application data
                    // folder and navigates the browser to that file, with script errors
                    // suppressed.
                    string fileName = Path.Combine(Application.LocalUserAppDataPath, "facebookprof.htm");
                    using (StreamWriter sw = File.CreateText(fileName))
                    {
                        sw.Write(html);
                    }
                    wbThumbnail.ScriptErrorsSuppressed = true;
                    wbThumbnail.Navigate(fileName);
                }
                else wbThumbnail.Visible = false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Leaving the URL or code box redraws the preview even when nothing changed.
        /// </summary>
        private void eProfileUrl_Leave(object sender, EventArgs e)
        {
            if (!eventsDisabled) ShowThumb();
        }

        private void txCustomSkinCode_Leave(object sender, EventArgs e)
        {
            if (!eventsDisabled) ShowThumb();
        }

        /// <summary>
        /// Every help icon shares this handler and its hover and leave handlers; a click shows that
        /// icon's help in the current tab's info panel.
        /// </summary>
        private void pictureBox6_Click(object sender, EventArgs e)
        {
            updateInfoText(sender as Control);
        }

        private void pictureBox6_MouseHover(object sender, EventArgs e)
        {
            // Hover swaps in the highlighted help image and leaving restores the grey one.
            if (sender is PictureBox) (sender as PictureBox).Image = Resources.bmpHelp16;
        }

        private void pictureBox6_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox) (sender as PictureBox).Image = Resources.Help_grey_16x16;
        }

        private void lPosition_Click(object sender, EventArgs e)
        {

        }

        private void cbPosition_Format(object sender, ListControlConvertEventArgs e)
        {
            // Only the displayed text is localized, by "cbPosition.<item>"; the item itself stays
            // the raw value that SaveSettings stores.
            e.Value = getText("cbPosition." + e.ListItem.ToString());
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
        }

        #region Events saving configs

        /// <summary>
        /// Shared by both info panels; a visibility change saves the placement, except during
        /// loading, where LoadUserSettings itself may toggle visibility.
        /// </summary>
        private void infoPanelProfile_VisibleChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled) SaveUserSettings();
        }

        #endregion

        /// <summary>
        /// Forces layout, then shrinks tbControl and panel1 so neither extends below its parent's
        /// height; e.g. with a client height of 596 and panel1.Top 47, panel1 is at most 549 high.
        /// </summary>
        private void SocialNetworks_SizeChanged(object sender, EventArgs e)
        {
            this.PerformLayout();
            if (tbControl.Height > (tbControl.Parent.Height - tbControl.Top))
            {
                tbControl.Height = (tbControl.Parent.Height - tbControl.Top);
            }
            if (panel1.Height > (this.ClientSize.Height - panel1.Top))
            {
                panel1.Height = (this.ClientSize.Height - panel1.Top);
            }
        }

        private void pnFaceobookProfile_SizeChanged(object sender, EventArgs e)
        {
        }

        private void pnProfile_SizeChanged(object sender, EventArgs e)
        {
        }

        private void tpFacebookProfile_SizeChanged(object sender, EventArgs e)
        {
        }
    }
}
