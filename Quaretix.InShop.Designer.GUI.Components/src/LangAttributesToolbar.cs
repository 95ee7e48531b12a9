/*
 * Provides a language selector for editing per-language attributes. The combo box lists the
 * current record's languages in the same order as the private languages list, so a combo index
 * maps straight to a Language. Infrastructure must be set first, because the localized captions
 * and most methods read from it. RefreshLanguages then rebuilds both lists with change events
 * muted and restores the previous or active-language selection. Button clicks do no work here:
 * they are forwarded as events to the owner, and UpdateButtons recomputes enabled states from the
 * language count, ReadOnly and event subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.GUI.Components
{	
	public partial class LangAttributesToolbar : UserControl
	{
		/// <summary>
		/// Source of localized strings, the active language, enabled languages and configuration;
		/// it must be set before RefreshLanguages or SelectLanguage run.
		/// </summary>
		private DesignerInfrastructure infrastructure;
		/// <summary>
		/// Entry i is the Language shown at combo index i. When the list is empty, the combo holds
		/// only a default-language placeholder, which maps to no Language.
		/// </summary>
		private List<Language> languages;
		/// <summary>
		/// Set while RefreshLanguages rebuilds the combo, so that index changes raise no
		/// OnLanguageChanged and SelectLanguage shows no removal warning.
		/// </summary>
		private bool disableEvents = false;

        /// <summary>
        /// Each event is raised only when it has a subscriber, and UpdateButtons enables the copy
        /// and disable buttons only while theirs have one.
        /// </summary>
        public event EventHandler OnLanguageChanged;
		public event EventHandler OnAddLanguageClicked;
		public event EventHandler OnDeleteLanguageClicked;
        public event EventHandler OnCopyDefaultLangAttrs;
        public event EventHandler OnDisableLangAttrs;

		public LangAttributesToolbar()
		{
			InitializeComponent();
			languages = new List<Language>();
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set 
            {
                infrastructure = value;
                if (infrastructure != null && infrastructure.LanguageManager != null)
				{
					// Applies localized captions and seeds the combo with a single
					// default-language placeholder at index 0 until RefreshLanguages supplies real
					// languages.
					tslInfo.Text = infrastructure.LanguageManager.GetString("strCardFormLanguage");
					tsbAddLangAttr.ToolTipText = infrastructure.LanguageManager.GetString("strAddLangAttr");
					tsbDeleteLangAttr.ToolTipText = infrastructure.LanguageManager.GetString("strRemoveLangAttr");
					tscLanguages.Items.Add(infrastructure.LanguageManager.GetString("strDefaultLang"));
					tscLanguages.SelectedIndex = 0;
                    tsCopyTexts.ToolTipText = infrastructure.LanguageManager.GetString("strCopyDefaultLangAttrsToolbar");
                    tsCopyTexts.Text = tsCopyTexts.ToolTipText;
					// No languages are loaded yet and the placeholder is selected, so this
					// disables both delete and the combo.
					UpdateButtons();

                    tsDisableLang.ToolTipText = infrastructure.LanguageManager.GetString("strDisableLangAttrsToolbar");
                    tsDisableLang.Text = infrastructure.LanguageManager.GetString("strDisableLangAttrsToolbar");
				}
			}
		}

        private bool _readOnly = false;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                setupReadOnly();
            }
        }

        /// <summary>
        /// Hides, rather than disables, the four editing buttons. The label and combo stay visible
        /// so the language can still be read, and enabled states are computed separately in
        /// UpdateButtons.
        /// </summary>
        private void setupReadOnly()
        {
            bool vis = !_readOnly;
            this.tsbDeleteLangAttr.Visible = vis;
            this.tsDisableLang.Visible = vis;
            this.tsCopyTexts.Visible = vis;
            this.tsbAddLangAttr.Visible = vis;
        }

		public void UpdateButtons()
		{
            // Delete needs at least two languages, so the last one can't be removed.
            this.tsbDeleteLangAttr.Enabled = languages.Count > 1 && !this.ReadOnly;
            this.tsbAddLangAttr.Enabled = !this.ReadOnly;
            // The combo is usable only when there is a choice: more than one language, or
            // languages loaded but none selected. Example: one language selected at index 0 gives
            // false, and two languages give true.
            this.tscLanguages.Enabled = !this.ReadOnly && (tsbDeleteLangAttr.Enabled || ((languages.Count > 0) && tscLanguages.SelectedIndex == -1));
            // The toolbar does nothing itself on these clicks, so the buttons are enabled only
            // while an owner listens.
            tsDisableLang.Enabled = OnDisableLangAttrs != null && !this.ReadOnly;
            this.tsCopyTexts.Enabled = OnCopyDefaultLangAttrs != null && !this.ReadOnly;
		}

		public void RefreshLanguages(List<Language> langs)
		{
			// Mutes OnLanguageChanged and the removal warning while the items are cleared and
			// refilled.
			disableEvents = true;
			// Read before the lists are cleared, so the same language can be reselected
			// afterwards.
			int selectedId = this.GetSelectedLanguageID();
            bool activeLangEnabled = false;
			tscLanguages.BeginUpdate();
			try
			{
				this.languages.Clear();
				tscLanguages.Items.Clear();
                foreach (Language lang in langs)
                {
                    this.languages.Add(lang);
                    tscLanguages.Items.Add(lang.Name);
                    // Records whether the designer's active language is among the new ones, for
                    // the fallback selection below.
                    if (lang.IDLanguage == infrastructure.ActiveLanguage.IDLanguage)
                        activeLangEnabled = true;
                }
				
                // Keeps the combo non-empty. The placeholder has no entry in languages, so
                // GetSelectedLanguageID then returns -1.
                if (this.languages.Count == 0)
				{
					tscLanguages.Items.Add(infrastructure.LanguageManager.GetString("strDefaultLang"));
					tscLanguages.SelectedIndex = 0;
				}
			}
			finally
			{
				tscLanguages.EndUpdate();
			}

			// Restores the previous selection if there was one, else the active language if it is
			// listed. If neither applies and languages were added, the combo stays unselected,
			// which UpdateButtons treats as a reason to enable it.
			if (selectedId > -1)
				SelectLanguage(selectedId);
            else if (activeLangEnabled)     // nevybrany zapis... je vybran hlavni jazyk (default, pouzita databaze)
                SelectLanguage(infrastructure.ActiveLanguage.IDLanguage);
			this.UpdateButtons();
			disableEvents = false;
		}

		/// <summary>
		/// Checks the id against the enabled languages first. If the id isn't enabled and the call
		/// doesn't come from RefreshLanguages, the user is warned before the selection changes.
		/// </summary>
		public void SelectLanguage(int id)
		{
			bool langFound = false;
            bool enabled = false;
            foreach (Language lang in this.Infrastructure.BusinessCore.GetEnabledLangs())
            {
                if (lang.IDLanguage == id)
                {
                    enabled = true;
                    break;
                }
            }
            
            if (!enabled && !this.disableEvents)
                    StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString("strMessageLangTextWillBeRemoved"), this.infrastructure.LanguageManager.GetString("strMessageLangTextWillBeRemovedHeader"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
            
            for (int i = 0; i <= languages.Count - 1; i++)
				if (languages[i].IDLanguage == id)
				{
					// A changed index raises SelectedIndexChanged, which forwards
					// OnLanguageChanged unless disableEvents is set.
					tscLanguages.SelectedIndex = i;
					langFound = true;
					break;
				}

			// Falls back to the first item only when the id is neither listed nor enabled. An
			// enabled id that isn't listed leaves the current selection as it was.
			if (!(langFound || enabled) && tscLanguages.Items.Count > 0)
				tscLanguages.SelectedIndex = 0;
		}

		/// <summary>
		/// Returns -1 when nothing maps to a Language: no languages, a disposed combo, no items or
		/// no selection. This includes the placeholder case, since languages is then empty.
		/// </summary>
		public int GetSelectedLanguageID()
		{
			if (this.languages.Count > 0 && !this.tscLanguages.IsDisposed && tscLanguages.Items != null && tscLanguages.Items.Count > 0 && tscLanguages.SelectedIndex > -1)
				return languages[this.tscLanguages.SelectedIndex].IDLanguage;
			else
				return -1;
		}

		public int SelectedLanguageID
		{
			get { return GetSelectedLanguageID(); }
		}

		/// <summary>
		/// Same guards as GetSelectedLanguageID, returning null instead of -1.
		/// </summary>
		public Language GetSelectedLanguage()
		{
			if (this.languages.Count > 0 && !this.tscLanguages.IsDisposed && tscLanguages.Items.Count > 0 && tscLanguages.SelectedIndex > -1 )
				return languages[this.tscLanguages.SelectedIndex];
			else
				return null;
		}

		public Language SelectedLanguage
		{
			get { return this.GetSelectedLanguage(); }
		}

		public bool LanguageExists(int id)
		{
			bool langExists = false;
			for (int i = 0; i <= this.languages.Count - 1; i++)
				if (this.languages[i].IDLanguage == id)
				{
					langExists = true;
					break;
				}

			return langExists;
		}

		/// <summary>
		/// Returns the live list itself; changes made through it do not reach the combo items.
		/// </summary>
		public List<Language> Languages
		{
			get { return languages; }
		}

        private void tscLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {		
			if(OnLanguageChanged != null && !disableEvents)			
                OnLanguageChanged(this, e);		
        }

        /// <summary>
        /// Counts combo items, so with one language, or only the placeholder, the user gets an
        /// error dialog instead of the event. After the owner handles deletion, the selection
        /// returns to index 0.
        /// </summary>
        private void tsbDeleteLangAttr_Click(object sender, EventArgs e)
        {
            if (OnDeleteLanguageClicked != null)
			{
				if (tscLanguages.Items.Count > 1)
				{
					OnDeleteLanguageClicked(this, e);
					tscLanguages.SelectedIndex = 0;
				}
				else
				{
					StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString("strEnoughIsDefault"), infrastructure.LanguageManager.GetString("strEnoughIsDefaultHeader"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}			
        }

        private int GetEnabledLangCount()
        {
            // Defaults to 10 when the Restrictions section or LanguageCount key is missing. A
            // failed parse leaves 0, which like any value below 1 falls back to 10: "3" gives 3,
            // while "abc" or "-2" give 10.
            int limitLangCount = 10;
            if (infrastructure.ConfigManager.SectionExists("Restrictions"))
            {
                if (infrastructure.ConfigManager.ValueExists("Restrictions", "LanguageCount"))
                {
                    int.TryParse(infrastructure.ConfigManager.ReadValue("Restrictions", "LanguageCount"), out limitLangCount);
                    if (limitLangCount < 1)
                        limitLangCount = 10;
                }
            }

            return limitLangCount;
        }

		private void tsbAddLangAttr_Click(object sender, EventArgs e)
		{
            // Takes focus off the active control while the owner handles the click, then restores
            // it. ParentForm is used without a null check, so the toolbar must sit on a form.
            Control preventor = this.ParentForm.ActiveControl;
            this.ParentForm.ActiveControl = null;
			if (this.OnAddLanguageClicked != null)
			{
					this.OnAddLanguageClicked(this, e);
			}
            this.ParentForm.ActiveControl = preventor;
		}

		/// <summary>
		/// Collects the Language stored under each item's "Language" value, in collection order,
		/// and passes them to RefreshLanguages. Each item must be a BaseBusinessObject.
		/// </summary>
		public void RefreshLanguages(BasicCollection collection)
		{
            List<Language> languages = new List<Language>();
            Language curLang = null;
            Language[] enabledLangs = this.Infrastructure.BusinessCore.GetEnabledLangs();

            for (int i = 0; i <= collection.Count - 1; i++)
            {
                curLang = (Language)((BaseBusinessObject)collection[i]).GetValue("Language");

                languages.Add(curLang);
            }

            this.RefreshLanguages(languages);
		}

        /// <summary>
        /// Linear search returning the first item whose IDLanguage equals idLanguage, or null for a
        /// null collection or no match. Each item's IDLanguage value must unbox to int.
        /// </summary>
        public BaseBusinessObject GetLanguageAttribute(BasicCollection collection, int idLanguage)
        {
            BaseBusinessObject langAttr = null;
            if (collection != null)
            {
                for (int i = 0; i <= collection.Count - 1; i++)
                {
                    BaseBusinessObject item = (BaseBusinessObject)collection[i];
                    if ((int)item.GetValue("IDLanguage") == idLanguage)
                    {
                        langAttr = (BaseBusinessObject)collection[i];
                        break;
                    }
                }
            }

            return langAttr;
        }

        public int ComboBoxSelectedIndex
        {
            get { return this.tscLanguages.SelectedIndex; }
        }

        private void tsCopyTexts_Click(object sender, EventArgs e)
        {
            if (OnCopyDefaultLangAttrs != null)
            {
                // Unlike the other events, this one passes the clicked button as sender, not the
                // toolbar.
                OnCopyDefaultLangAttrs(sender, e);
            }
        }

        private void tsDisableLang_Click(object sender, EventArgs e)
        {
            if (OnDisableLangAttrs != null)
                OnDisableLangAttrs(this, e);
        }
	}
}
