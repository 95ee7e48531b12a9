/*
 * Wizard page that lists every skin from the layout module, marks how the first profile uses each
 * skin, and hands the chosen skin to the shared LayoutWizard instance. On load it builds a
 * LayoutModule from the infrastructure, reads the profiles and fills the list. If no skin is the
 * default, the first skin is saved as the default for the active profile. Selecting an item writes
 * the skin straight to LayoutWizard.Instance.skin; Validate and ValidAndSave only check that some
 * skin is chosen and copy it if it is still unset. Both page keys lead on to SelectSchema.
 */
using System;
using System.Windows.Forms;

using BusinessLayer = Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using LanguageManager = Quaretix.InShop.LanguageManager;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    using LayoutModule = Quaretix.InShop.LayoutModule;

    public class SelectSkin : UserControl, IWizardPage
    {
        /// <summary>
        /// Holds the collection last read by ShowSkinsInSelectedProfile. List box indexes map one
        /// to one onto it, which the selection handler and the button state rely on.
        /// </summary>
        private Quaretix.InShop.LayoutModule.SkinCollection skins;
        #region Members
        private DefaultWizard _wizard;
        private Label lblSkinHelper;
        private Button btnSetAsDefaultSkin;
        private Label lblSkinList;
        private ListBox lbSkins;
        #endregion
        #region Fields
        /// <summary>
        /// Set by the list's selection handler, including when loading selects an item in code.
        /// </summary>
        private LayoutModule.Skin selectedSkin = null;
        private LayoutModule.ProfileCollection profiles = null;
        private LayoutModule.LayoutModule layoutModule = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        // -----------------------------------------------------------------------------------------
        public SelectSkin()
        {
            InitializeComponent();
        }

        //********************************************************************************************
        private void ShowSkinsInSelectedProfile()
        {
            // The index is remembered before the list is cleared, so the same position can be
            // selected again after reloading.
            int selectedIndex = lbSkins.SelectedIndex;
            skins = layoutModule.GetAllSkins();

            lbSkins.BeginUpdate();
            try
            {
                lbSkins.Items.Clear();
                bool IsDefaultSkinSet = false;

                for (int i = 0; i < skins.Count; i++)
                {
                    LayoutModule.Skin currentSkin = (LayoutModule.Skin)skins[i];
                    lbSkins.Items.Add(currentSkin.Name);
                    // The active profile is set to the first profile on every pass, so the tags
                    // always reflect that profile's skin usage conditions. Profiles must therefore
                    // be loaded and non-empty before this runs.
                    InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = (LayoutModule.Profile)profiles[0];
                    Quaretix.InShop.LayoutModule.SkinUsageConditionCollection condition = (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as LayoutModule.Profile).AllSkinUsageConditions;
                    // Once any skin in the loop turns out to be the default, IsDefaultSkinSet
                    // stays true.
                    if (SetSkinTag(currentSkin, condition))
                        IsDefaultSkinSet = true;
                }
                if (!IsDefaultSkinSet)
                {
                    // When no default is found, the first skin gets a new default usage condition
                    // that is saved; with no skins nothing happens.
                    SetFirstSkinAsDefault();
                }

                if (selectedIndex >= 0)
                {
                    // A remembered index beyond the reloaded list is dropped. For example, with a
                    // remembered index of 4 and only 3 skins after reloading, no item is selected.
                    if (lbSkins.Items.Count - 1 >= selectedIndex)
                        lbSkins.SelectedIndex = selectedIndex;
                }
                else if (lbSkins.Items.Count > 0) lbSkins.SelectedIndex = 0;
                // The set-as-default button is enabled only when a skin is selected and its Tag is
                // not 2, meaning it is not already the default.
                btnSetAsDefaultSkin.Enabled = lbSkins.SelectedIndex >= 0 && (int)((LayoutModule.Skin)skins[lbSkins.SelectedIndex]).Tag != 2;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                // EndUpdate sits in finally, so the list box resumes painting even when loading
                // fails.
                lbSkins.EndUpdate();
            }
        }

        /// <summary>
        /// Nastavi Skin.Tag na 1 informujici o zobrazovani skinu
        /// a na 2 informujici o tom, ze skin je vychozi -> bude zobrazen
        /// pokud je skin vychozi pro jeden z profilu.
        /// </summary>
        private static bool SetSkinTag(
            LayoutModule.Skin skin,
            LayoutModule.SkinUsageConditionCollection cond)
        {
            // Tag 0 means the profile has no condition for the skin. A Tag that is already set is
            // kept, and the method then returns false. Example: skin key 5 with conditions for
            // keys 3, 5 (not default) and 5 (default) gets Tag 1 at the second condition and Tag 2
            // at the third, and then the loop stops and returns true.
            bool IsDefaultSkinSet = false;
            if (skin.Tag == null)
            {
                if (cond.Count == 0)
                    skin.Tag = 0;
                else
                {
                    skin.Tag = 0;
                    for (int j = 0; j <= cond.Count - 1; j++)
                    {
                        if (((LayoutModule.SkinUsageCondition)cond[j]).IDSkin == skin.PrimaryKey)
                        {
                            skin.Tag = 1;
                            if (((LayoutModule.SkinUsageCondition)cond[j]).IsDefault)
                            {
                                IsDefaultSkinSet = true;
                                skin.Tag = 2;
                                break;
                            }
                        }
                    }
                }
            }
            return IsDefaultSkinSet;
        }

        //********************************************************************************************
        private void SetFirstSkinAsDefault()
        {
            if (skins.Count == 0)
                return;
            // The new condition ties the first skin to the active profile, which the calling loop
            // has just set to the first profile.
            LayoutModule.Skin firstSkin = (LayoutModule.Skin)skins[0];
            LayoutModule.SkinUsageCondition newUsageCondition = new LayoutModule.SkinUsageCondition(InstanceInfo.Infrastructure.BusinessCore);
            newUsageCondition.Profile = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as LayoutModule.Profile;
            newUsageCondition.Skin = firstSkin;
            newUsageCondition.IsDefault = true;
            firstSkin.AllSkinUsageConditions.Add(newUsageCondition);
            firstSkin.Save();
        }
        #region IWizardPage Members

        /// <summary>
        /// Key dane stranky.
        /// </summary>
        public string PageKey
        {
            get { return Key; }
        }

        /// <summary>
        /// PageKey nasledujici stranky. Ya normalnich okolnosti je tato vlastnost, i try stejna jako NextPageKey. Do vlastnosti
        /// NextPageKey vyvolava vlastnost ActivatedBrunch. Pokud ale uzivatel pouzije tlacitko zpet a vrati se zpatky na tuto stranku,
        /// pak se NextPageKey vrati na svuj pucvodni pocatecni stav. Pokud v ten moment chceme znat svuj nasledujici krok, vyuzijem
        /// teto vlastnosti.
        /// </summary>
        public string MainNextPageKey
        {
            // Both key properties resolve to SelectSchema.Key with no branching, so going back to
            // this page does not change its next step.
            get { return SelectSchema.Key; }
        }

        /// <summary>
        /// Key nasledujici stranky
        /// </summary>
        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        /// <summary>
        /// Text titulku stranky
        /// </summary>
        public string PageCaption
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Text v navigatoru
        /// </summary>
        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4519); }
        }

        /// <summary>
        /// Reference na DefaultWizard
        /// </summary>
        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// Zkontroluje validitu vyplnenych dat, je urcen pro chybove hlasky kdy uzivatel data vyplni, ale chybne
        /// nehlida, zda treba uzivatel zadal do odpovidajiciho textboxu Key vlastnosti nove organizace, ale pokud uz
        /// Key zadal, zkontroluje zda na vstupu zadal text a ne zahrnoty.
        /// </summary>
        /// <returns></returns>
        public ValidationResult Validate()
        {
            // A new result starts as a success; only setError turns it into a failure.
            ValidationResult Result = new ValidationResult();
            try
            {
                // mel by byt vybran svoj skin, ne nutne vsak, proto se muze dit, ze selectedSkin = null
                if (LayoutWizard.Instance.skin == null && selectedSkin == null)
                    Result.setError("Nevybrán skin");
                return Result;
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                // An exception also counts as a failed validation and carries its message.
                Result.setError(ex.Message);
                return Result;
            }
        }

        /// <summary>
        /// Zkotroluje zadane zmeny a uvolni je pro dalsi zpracovani
        /// </summary>
        /// <returns></returns>
        public ValidationResult ValidAndSave()
        {
            ValidationResult Result = Validate();
            // Saving goes ahead only after Validate passes; a failed result is returned unchanged.
            if (!Result.Result) return Result;

            // The selection handler normally writes LayoutWizard.Instance.skin already, so this
            // copy matters only when the shared value is still null. An existing value is never
            // overwritten.
            try
            {
                // nejdriv se nastavi Skin i s evnetni zmenou naskincahgned
                if (LayoutWizard.Instance.skin == null && selectedSkin != null)
                    LayoutWizard.Instance.skin = selectedSkin;
                return Result;
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                Result.setError(ex.Message);
                return Result;
            }
        }

        /// <summary>
        /// Identifikator tohoto kontrolu
        /// </summary>
        public static string Key
        {
            // This constant is the value PageKey reports.
            get { return "SelectSkin"; }
        }
        /// <summary>
        /// Help Identifier tohoto kontrolu
        /// </summary>
        public string HelpKeyword
        {
            get { return string.Empty; }
        }

        public void Shown()
        {
        }

        public bool CanClose
        {
            // The page never blocks the wizard from closing.
            get { return true; }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        // -----------------------------------------------------------------------------------------

        private void SelectSkin_Load(object sender, EventArgs e)
        {
            // Docking is set on load so the page fills its parent.
            this.Dock = DockStyle.Fill;

            // Without infrastructure nothing is loaded, and the list stays empty.
            if (InstanceInfo.Infrastructure == null)
                return;

            layoutModule = new LayoutModule.LayoutModule(
                InstanceInfo.Infrastructure.DbEngine,
                InstanceInfo.Infrastructure.LogObject,
                InstanceInfo.Infrastructure.CacheManager,
                InstanceInfo.Infrastructure.BusinessCore);

            // Profiles must be read before ShowSkinsInSelectedProfile runs, because it indexes
            // profiles[0].
            profiles = layoutModule.GetProfiles();

            lblSkinList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3633);
            lblSkinHelper.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3634);
            btnSetAsDefaultSkin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3635);
            // The container is created here rather than in InitializeComponent; Dispose disposes
            // it when it is not null.
            components = new System.ComponentModel.Container();
            ShowSkinsInSelectedProfile();
        }

        private void lbSkins_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The list index is used directly as an index into skins, relying on both being in
                // the same order. Any exception is logged, and selectedSkin keeps its previous
                // value.
                selectedSkin = (LayoutModule.Skin)skins[lbSkins.SelectedIndex];
                LayoutWizard.Instance.skin = selectedSkin;
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        // -----------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the base UserControl disposes the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSkinHelper = new System.Windows.Forms.Label();
            this.btnSetAsDefaultSkin = new System.Windows.Forms.Button();
            this.lblSkinList = new System.Windows.Forms.Label();
            this.lbSkins = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lblSkinHelper
            // 
            this.lblSkinHelper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSkinHelper.BackColor = System.Drawing.SystemColors.Info;
            this.lblSkinHelper.Location = new System.Drawing.Point(3, 134);
            this.lblSkinHelper.Name = "lblSkinHelper";
            this.lblSkinHelper.Size = new System.Drawing.Size(500, 108);
            this.lblSkinHelper.TabIndex = 10;
            this.lblSkinHelper.Text = "Popis pruvodce";
            // 
            // btnSetAsDefaultSkin
            // 
            this.btnSetAsDefaultSkin.Location = new System.Drawing.Point(3, 108);
            this.btnSetAsDefaultSkin.Name = "btnSetAsDefaultSkin";
            this.btnSetAsDefaultSkin.Size = new System.Drawing.Size(239, 23);
            this.btnSetAsDefaultSkin.TabIndex = 11;
            this.btnSetAsDefaultSkin.Text = "Nastavit jako vychozi skin";
            this.btnSetAsDefaultSkin.UseVisualStyleBackColor = true;
            // 
            // lblSkinList
            // 
            this.lblSkinList.AutoSize = true;
            this.lblSkinList.Location = new System.Drawing.Point(0, 12);
            this.lblSkinList.Name = "lblSkinList";
            this.lblSkinList.Size = new System.Drawing.Size(180, 13);
            this.lblSkinList.TabIndex = 12;
            this.lblSkinList.Text = "Seznam skinu, ktere jsou k dispozici:";
            // 
            // lbSkins
            // 
            this.lbSkins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSkins.FormattingEnabled = true;
            this.lbSkins.Location = new System.Drawing.Point(3, 33);
            this.lbSkins.Name = "lbSkins";
            this.lbSkins.Size = new System.Drawing.Size(500, 69);
            this.lbSkins.TabIndex = 13;
            this.lbSkins.SelectedIndexChanged += new System.EventHandler(this.lbSkins_SelectedIndexChanged);
            // 
            // SelectSkin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbSkins);
            this.Controls.Add(this.lblSkinList);
            this.Controls.Add(this.btnSetAsDefaultSkin);
            this.Controls.Add(this.lblSkinHelper);
            this.Name = "SelectSkin";
            this.Size = new System.Drawing.Size(506, 282);
            this.Load += new System.EventHandler(this.SelectSkin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
