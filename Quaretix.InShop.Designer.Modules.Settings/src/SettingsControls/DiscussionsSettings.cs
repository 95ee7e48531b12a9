/*
 * Edits, per layout profile, the settings of that profile's default discussion forum, plus one
 * product ballot definition shared by all profiles, and exposes them to the settings host through
 * ISettingsInterface. The constructor fills captions and lists, then selects the first profile,
 * which runs ShowData. Each control handler writes its value into the cached Forum or BallotDef,
 * sets dataChanged when the value differed, and calls ShowData to redraw. Forums are loaded lazily
 * into each Profile's Tag, so SaveSettings can save only profiles that have been shown. The
 * disableEvents flag marks spans where code, not the user, sets control values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Modules.Discussions;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Image = System.Drawing.Image;
namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    [TabID(900160)]
	public partial class DiscussionsSettings : UserControl, ISettingsInterface
    {
        /// <summary>
        /// Set by the handlers only when a control value differs from the model; cleared by
        /// SaveSettings and LoadSettings and read through DataChanged.
        /// </summary>
        private Boolean dataChanged;

        private Quaretix.InShop.Modules.Discussions.DiscussionCore discussionCore;
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;

        /// <summary>
        /// Only cbAllowBallot_CheckedChanged checks this flag; the other handlers rely on comparing
        /// the control with the model instead.
        /// </summary>
        private bool disableEvents = false;

        public string SyncType { get { return string.Empty; } }
        
        private bool _readOnly;
        /// <summary>
        /// Only a true value touches the panel: it disables pnlDiscussions and with it every
        /// editing control inside it; setting false afterwards leaves the panel as it was.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                if (_readOnly)
                {
                    pnlDiscussions.Enabled = false;
                }
            }
        }                
        

        /// <summary>
        /// Cached ballot definition shared by every profile; filled on the first read of
        /// ProductsBallotDefinition.
        /// </summary>
        private BallotDef productsBallotDefinition = null;

        public DiscussionsSettings()
        {
            InitializeComponent();            
            // Both cores must exist before UpdateGui, because filling cbProfiles uses layoutModule
            // and selecting the first profile reaches discussionCore through ShowData.
            this.discussionCore = new DiscussionCore(InstanceInfo.Infrastructure.BusinessCore);
			this.layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,InstanceInfo.Infrastructure.LogObject,InstanceInfo.Infrastructure.CacheManager,InstanceInfo.Infrastructure.BusinessCore);
            UpdateGui();
        }
        

        /// <summary>
        /// Captions come from the language manager by numeric id. The level list is filled before
        /// the profiles, because selecting index 0 of cbProfiles fires
        /// cbProfiles_SelectedIndexChanged, which does not check disableEvents and runs ShowData at
        /// once; ShowData then selects the stored level among these items.
        /// </summary>
        private void UpdateGui()
        {
            disableEvents = true;
            tpDiscussions.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2031);

            lblInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2033);

            cbEnableForum.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2035);
            gbForum.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2036);

            cbAllowBallot.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2037);

            cbAnswerOnlyAdmin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2038);
            cbAnswerAllowed.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2039);

            gbBallot.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2040);

            cbAllowCheckSource.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2041);
            lblBallotLevels.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2042);
            lblVoiceExpires.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2043);
            lblBallotPeriodMinutes.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2044);

            ceVoiceExpires.CurrencyFormat = InstanceInfo.Infrastructure.LanguageManager.GetString(2045);
            ceBallotPeriodMinutes.CurrencyFormat = InstanceInfo.Infrastructure.LanguageManager.GetString(2046);

            cbBallotLevels.BeginUpdate();
            try
            {
                cbBallotLevels.Items.Clear();                
                // Levels 1 through 10 are added as boxed ints, so ShowData can select one by value
                // and cbBallotLevels_SelectedIndexChanged can cast SelectedItem back to int.
                for (int i = 1; i <= 10; i++)
                    cbBallotLevels.Items.Add(i);                
            }
            finally
            {
                cbBallotLevels.EndUpdate();
            }

            cbProfiles.BeginUpdate();
            try
            {

                
				Quaretix.InShop.LayoutModule.ProfileCollection profiles = layoutModule.GetProfiles();
				for (int i = 0; i <= profiles.Count - 1; i++)
                    cbProfiles.Items.Add(profiles[i]);                

                // With no profiles nothing gets selected, ShowData is never run, and the controls
                // keep their designer values.
                if (profiles.Count > 0)
                    cbProfiles.SelectedIndex = 0;                
            }
            finally
            {
                cbProfiles.EndUpdate();
            }

            
            // When a profile was selected, ShowData has already cleared the flag; this line clears
            // it for the case with no profiles.
            disableEvents = false;
        }

        #region ISettingsInterface Members

        public string Description {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(2030); }
        }

        public bool DataChanged
        {
            get { return this.dataChanged; }
        }

        public Image Image
        {
            get { return Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.discussions; }
        }

        /// <summary>
        /// Saves only forums held in a Profile's Tag, which SelectedForum sets when a profile is
        /// shown; a profile never selected has no Tag and is skipped. The shared ballot definition
        /// is saved once after all forums, and the method always reports success.
        /// </summary>
        public bool SaveSettings()
        {            
            for (int i = 0; i <= cbProfiles.Items.Count - 1; i++)
            {
				Profile profile = (Profile)cbProfiles.Items[i];
                if (profile.Tag != null)
					((Forum)profile.Tag).Save();
            };

			BallotDef ballotDef = ProductsBallotDefinition;
            if (ballotDef != null)
                ballotDef.Save();

            this.dataChanged = false;
            
            return true;
        }

        /// <summary>
        /// Reloads nothing: forums and the ballot definition kept in memory stay as they are; only
        /// the change flag is cleared.
        /// </summary>
        public bool LoadSettings()
        {
            this.dataChanged = false;
                        
            return true;
        }        
        #endregion

        private void cbProfiles_Format(object sender, ListControlConvertEventArgs e)
        {
			// Shows the profile's Name in the list instead of the object's ToString text.
			e.Value = ((Profile)e.ListItem).Name;
        }

        private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {            
            ShowData();
        }

        /// <summary>
        /// Pushes the selected profile's forum and the shared ballot definition into the controls.
        /// The ballot block runs last, so cbAllowCheckSource's Enabled state ends up following
        /// whether a ballot definition exists, not whether a forum does.
        /// </summary>
        private void ShowData()
        {
            if (cbProfiles.SelectedItem == null)
                return;

            disableEvents = true;
            
            Forum profile = SelectedForum;            
            if (profile != null)
            {
                cbEnableForum.Checked = true;
                
                cbAllowBallot.Checked = profile.AllowBallot;
                cbAnswerAllowed.Checked = profile.AnswerAllowed;
                cbAnswerOnlyAdmin.Checked = profile.AnswerOnlyAdmin;

                cbAllowBallot.Enabled = cbAnswerAllowed.Enabled = cbAnswerOnlyAdmin.Enabled = cbAllowCheckSource.Enabled = true;
            }
            else
            {
                cbAllowBallot.Enabled = cbAnswerAllowed.Enabled = cbAnswerOnlyAdmin.Enabled = cbAllowCheckSource.Enabled = false;
                cbEnableForum.Checked = false;
            }

            BallotDef ballotDef = ProductsBallotDefinition;
            if (ballotDef == null)
            {
                cbBallotLevels.Enabled = ceVoiceExpires.Enabled = ceBallotPeriodMinutes.Enabled = lblVoiceExpires.Enabled = lblBallotPeriodMinutes.Enabled = lblBallotLevels.Enabled = cbAllowCheckSource.Enabled = false;
            }
            else
            {
                cbAllowCheckSource.Checked = ballotDef.AllowCheckSource;
                // The list holds boxed ints, so the level is found by value equality; for example,
                // BallotLevels 3 selects the item 3.
                cbBallotLevels.SelectedItem = ballotDef.BallotLevels;
                ceVoiceExpires.Value = ballotDef.VoiceExpires;
                ceBallotPeriodMinutes.Value = ballotDef.BallotPeriodMinutes;

                cbBallotLevels.Enabled = ceVoiceExpires.Enabled = ceBallotPeriodMinutes.Enabled = lblVoiceExpires.Enabled = lblBallotPeriodMinutes.Enabled = lblBallotLevels.Enabled = cbAllowCheckSource.Enabled = true;
            }
            
            disableEvents = false;
        }

        /// <summary>
        /// Empty, so ticking cbEnableForum changes no data; its checked state is set only by
        /// ShowData.
        /// </summary>
        private void cbEnableForum_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cbAllowBallot_CheckedChanged(object sender, EventArgs e)
        {
            if (disableEvents)
                return;

            Forum profile = SelectedForum;
            if (profile != null)
            {
                // A change is marked only when the box differs from the forum; the value is then
                // written back and the form redrawn through ShowData.
                if (profile.AllowBallot != cbAllowBallot.Checked)
                    this.dataChanged = true;
                profile.AllowBallot = cbAllowBallot.Checked;
                ShowData();
            }            
        }

        /// <summary>
        /// Returns the forum cached in the selected profile's Tag, or loads the default forum and
        /// caches it there. Loading first makes the profile the business core's ActiveProfile,
        /// because GetDefaultDiscussionForum takes no profile argument, so reading this property
        /// can switch the active profile as a side effect.
        /// </summary>
        private Quaretix.InShop.Modules.Discussions.Forum SelectedForum
        {
            get
            {                
				Profile profile = (Profile)cbProfiles.SelectedItem;
                if (profile.Tag != null)
					return (Forum)profile.Tag;

                InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = profile;
                Forum forum = discussionCore.GetDefaultDiscussionForum();
                profile.Tag = forum;                
                
                return forum;
            }
        }

        /// <summary>
        /// Loaded once for the whole control, not per profile; if GetProductBallotDef returns null,
        /// the call is repeated on every read.
        /// </summary>
        public BallotDef ProductsBallotDefinition
        {
            get
            {
                if (productsBallotDefinition == null)
                    productsBallotDefinition = discussionCore.GetProductBallotDef();

                return productsBallotDefinition;
            }
        }                

        private void cbAnswerOnlyAdmin_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike cbAllowBallot_CheckedChanged, this handler ignores disableEvents; when
            // ShowData sets the box to the forum's own value, the comparison below finds no
            // difference and dataChanged stays false.
            Forum profile = SelectedForum;            
            if (profile != null)
            {
                if (profile.AnswerOnlyAdmin != cbAnswerOnlyAdmin.Checked)
                    this.dataChanged = true;
                profile.AnswerOnlyAdmin = cbAnswerOnlyAdmin.Checked;
                ShowData();
            }            
        }

        private void cbAnswerAllowed_CheckedChanged(object sender, EventArgs e)
        {
            Forum profile = SelectedForum;            
            if (profile != null)
            {
                if (profile.AnswerAllowed != cbAnswerAllowed.Checked)
                    this.dataChanged = true;
                profile.AnswerAllowed = cbAnswerAllowed.Checked;
                ShowData();
            }            
        }

        private void cbAllowCheckSource_CheckedChanged(object sender, EventArgs e)
        {
            BallotDef ballotDef = ProductsBallotDefinition;
            if (ballotDef != null)
            {
                if (ballotDef.AllowCheckSource != cbAllowCheckSource.Checked)
                    this.dataChanged = true;
                ballotDef.AllowCheckSource = cbAllowCheckSource.Checked;
                ShowData();
            }            
        }

        private void cbBallotLevels_SelectedIndexChanged(object sender, EventArgs e)
        {
            BallotDef ballotDef = ProductsBallotDefinition;
            if (ballotDef != null)
            {
                // The cast matches the boxed ints added in UpdateGui.
                if (ballotDef.BallotLevels != (int)cbBallotLevels.SelectedItem)
                    this.dataChanged = true;
                ballotDef.BallotLevels = (int)cbBallotLevels.SelectedItem;
                ShowData();
            }            
        }

        private void ceVoiceExpires_OnValueChanged(object sender, EventArgs e)
        {
            BallotDef ballotDef = ProductsBallotDefinition;
            if (ballotDef != null)
            {
                // Convert.ToInt32 rounds the edit's value to a whole number, for example 2.6
                // becomes 3, so both the comparison and the stored value use the rounded number.
                if (ballotDef.VoiceExpires != Convert.ToInt32(ceVoiceExpires.Value))
                    this.dataChanged = true;
                ballotDef.VoiceExpires = Convert.ToInt32(ceVoiceExpires.Value);
                ShowData();
            }            
        }

        private void ceBallotPeriodMinutes_OnValueChanged(object sender, EventArgs e)
        {
            BallotDef ballotDef = ProductsBallotDefinition;
            if (ballotDef != null)
            {
                // Works like ceVoiceExpires_OnValueChanged, with the same rounding, for the
                // repeat-voting period in minutes.
                if (ballotDef.BallotPeriodMinutes != Convert.ToInt32(ceBallotPeriodMinutes.Value))
                    this.dataChanged = true;
                ballotDef.BallotPeriodMinutes = Convert.ToInt32(ceBallotPeriodMinutes.Value);
                ShowData();
            }            
        }

    }
}
