/*
 * Runs a step-by-step wizard dialog that hosts page controls in a center panel, with a navigator
 * of links on the left and Back/Next/Cancel buttons at the bottom. A subclass registers pages with
 * AddWizardPage (and optionally AddHiddenWizardPage), then calls StartWizard, which orders the
 * pages by following MainNextPageKey from the single page no other page points to, builds the
 * navigator and shows the first page. MoveToStep is the single place that swaps the visible page
 * and refreshes buttons, heading and step counter. Next validates (or saves) the current page
 * before moving. Closing runs a validate-and-confirm pass over the pages before saving them or
 * discarding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;


namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    [Languages.Localisation(ControlName = "DefaultWizard", TableName = "ESTextTable")]
    public partial class DefaultWizard : Form
    {
        #region Private Atributes

        private string _defaultCaption = "";
        /// <summary>
        /// Pages in wizard order as built by StartWizard; null until StartWizard runs, so
        /// ReplacePage, MoveToStep and the Back logic depend on that call having happened.
        /// </summary>
        private List<IWizardPage> sortedPages;
        private IWizardPage _currentPage = null;
        /// <summary>
        /// Pages reachable in the wizard, keyed by PageKey; also exposed through Pages.
        /// </summary>
        private Dictionary<string, IWizardPage> wizardDictionary = new Dictionary<string, IWizardPage>();
        /// <summary>
        /// Every registered non-empty page and every hidden page, keyed by its runtime type, which
        /// makes them candidates for ReplacePage; a second page of the same type makes
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<Type, IWizardPage> allPages = new Dictionary<Type, IWizardPage>();
        /// <summary>
        /// Set by MoveToStep to whether the shown page is the final one, i.e. its NextPageKey
        /// equals its own PageKey.
        /// </summary>
        protected bool IsLastPage = false;
        /// <summary>
        /// Keys of pages left by Next or by a navigator link; created by StartWizard, so those
        /// paths fail before it runs.
        /// </summary>
        private Stack<string> history;

        /// <summary>
        /// When false, MoveToStep disables Cancel on reaching the last page.
        /// </summary>
        protected bool IsCancelAtLastPageEnabled = true;
        protected bool ConfirmClose = true;
        /// <summary>
        /// Gates LinkClicked, so navigator links can be made inert without unhooking them.
        /// </summary>
        private bool _linkClickEnabled = true;
        /// <summary>
        /// Read only by the closing logic: when false, unfinished or invalid wizards are not
        /// offered the save prompt.
        /// </summary>
        private bool _saveUnfinishedEnabled = true;
       
        #endregion

        #region Public Atributes

        /// <summary>
        /// Heading shown by MoveToStep when the current page has an empty PageCaption.
        /// </summary>
        public string DefaultCaption
        {
            get { return _defaultCaption; }
            set { _defaultCaption = value; }
        }

        public IWizardPage CurrentPage
        {
            get { return _currentPage; }
            private set { _currentPage = value; }
        }

        /// <summary>
        /// The live dictionary, not a copy; changes after StartWizard do not reorder sortedPages.
        /// </summary>
        public Dictionary<string, IWizardPage> Pages
        {
            get { return wizardDictionary; }
        }

        public bool LinkClickEnabled
        {
            get { return _linkClickEnabled; }
            set { _linkClickEnabled = value; }
        }

        /// <summary>
        /// Reads and writes the left navigator panel's width directly.
        /// </summary>
        public int NavigatorWidth
        {
            get { return pnlNavigator.Width; }
            set { pnlNavigator.Width = value; }
        }

        public bool SaveUnfinishedEnabled
        {
            get { return _saveUnfinishedEnabled; }
            set { _saveUnfinishedEnabled = value; }
        }

        #endregion
        /// <summary>
        /// Navigator link list; StartWizard fills it and MoveToStep and the closing logic query it
        /// for visited and finished pages.
        /// </summary>
        NaviPanel np = new NaviPanel(); 

        #region Constructor

        /// <summary>
        /// Vytvoří novou instanci DefaultWizard.
        /// </summary>
        public DefaultWizard()
        {
            InitializeComponent();

            // Localization is skipped when the infrastructure or its language manager is absent,
            // so the form can still be constructed, e.g. in a designer.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

        }

        /// <summary>
        /// Swaps the page under pageKey for the instance registered in allPages for type. Nothing
        /// happens unless both exist and the current page is of a different type. The new page
        /// keeps the old one's position in sortedPages and the navigator; it gets parented to the
        /// page panel the next time MoveToStep shows it.
        /// </summary>
        public void ReplacePage(string pageKey, Type type)
        {
            if (Pages.ContainsKey(pageKey) && allPages.ContainsKey(type))
            {
                if (Pages[pageKey].GetType() != type)
                {
                    // Needs sortedPages, so this can only be called after StartWizard.
                    int index = sortedPages.IndexOf(Pages[pageKey]);
                    Pages[pageKey] = allPages[type];
                    sortedPages[index] = Pages[pageKey];
                    np.ReplacePage(index, sortedPages[index]);                    
                }
            }
        }
        #endregion

        #region Nahození Wizarda a stránek
        

        /// <summary>
        /// Nastaví stránku jako aktivní.
        /// </summary>
        /// <param name="pageKey">Klíč stránky.</param>
        private void MoveToStep(string pageKey)
        {

            // Moving to the current page's own key finishes the wizard: the last page's
            // NextPageKey points to itself, so Next lands here and setting DialogResult closes the
            // modal form, which runs DefaultWizard_FormClosing.
            if (CurrentPage != null && CurrentPage.PageKey == pageKey)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                if (CurrentPage != null)
                    (CurrentPage as UserControl).Visible = false;                                

                // An unknown key throws KeyNotFoundException, which the callers' catch blocks log.
                CurrentPage = wizardDictionary[pageKey];

                // Pages detached from the panel, such as hidden or replaced ones after StartWizard
                // cleared the panel's controls, are reattached here.
                if ((CurrentPage as UserControl).Parent == null) (CurrentPage as UserControl).Parent = pnlWizardPages;

                (CurrentPage as Control).Dock = DockStyle.Fill;                                
                (CurrentPage as UserControl).Visible = true;
                (CurrentPage as UserControl).BringToFront();

                this.HelpButton = !String.IsNullOrEmpty(CurrentPage.HelpKeyword);

                btnNext.Enabled = true;
                // Back is available only when some page's NextPageKey leads to this one; the first
                // page therefore gets Back disabled.
                btnBack.Enabled = getPreviewPage() != null;


                // A page whose NextPageKey is its own key is the last step; Next gets a different
                // localized label there.
                if (CurrentPage.PageKey == CurrentPage.NextPageKey) //poslední krok průvodce
                {
                    btnNext.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2263);
                    if (!IsCancelAtLastPageEnabled)
                        btnCancel.Enabled = false;
                    IsLastPage = true;
                }
                else
                {
                    btnNext.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1668);
                    IsLastPage = false;
                }

                btnBack.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1667);

                lblHeadLine.Text = (!String.IsNullOrEmpty(CurrentPage.PageCaption) ? CurrentPage.PageCaption : DefaultCaption);

                // Position comes from sortedPages and the total from wizardDictionary; the third
                // of five pages passes 3 and 5 to the localized StepOfSteps format, and a page not
                // in sortedPages would show 0.
                lblStepOfNumber.Text = String.Format(
                    InstanceInfo.Infrastructure.LanguageManager.GetString("StepOfSteps"),
                    sortedPages.IndexOf(CurrentPage) + 1, wizardDictionary.Keys.Count);
                this.np.refreshLinksState(CurrentPage);
                this.CurrentPage.Shown();
            }
        }
      
       
        /// <summary>
        /// Registers a reachable page; it must be a UserControl, its PageKey must be unique
        /// (Dictionary.Add throws on duplicates), and registration must precede StartWizard. The
        /// page receives a back reference to this wizard.
        /// </summary>
        protected void AddWizardPage(IWizardPage wizardPage)
        {
            if (!(wizardPage is UserControl)) throw new ArgumentException(String.Format("Parametr wizardPage musí být typu {0}.", typeof(UserControl).FullName));
            // Empty pages are skipped here, so they cannot serve as ReplacePage targets.
            if (!(wizardPage is IWizardPageEmpty)) allPages.Add(wizardPage.GetType(), wizardPage);
            wizardPage.Wizard = this;
            wizardDictionary.Add(wizardPage.PageKey, wizardPage);            
        }

        /// <summary>
        /// Registers a page by type only, keeping it out of the navigation order and navigator so
        /// ReplacePage can bring it in later. The panel control it is added to is cleared by
        /// StartWizard, so when registered earlier it is reattached by MoveToStep.
        /// </summary>
        protected void AddHiddenWizardPage(IWizardPage wizardPage)
        {
            if (!(wizardPage is UserControl)) throw new ArgumentException(String.Format("Parametr wizardPage musí být typu {0}.", typeof(UserControl).FullName));

            allPages.Add(wizardPage.GetType(), wizardPage);

            wizardPage.Wizard = this;
            pnlWizardPages.Controls.Add(wizardPage as UserControl);
            (wizardPage as UserControl).Hide();
        }

        public Dictionary<Type, IWizardPage> AllPages
        {
            get { return allPages; }
        }
        /// <summary>
        /// Clears only the key dictionary; type registrations in allPages remain.
        /// </summary>
        protected void ClearWizardPage()
        {
            wizardDictionary.Clear();
        }

       
        protected void StartWizard()
        {
            StartWizard(null);
        }
       
        /// <summary>
        /// Builds order, controls and navigator from wizardDictionary and shows startPageKey, or
        /// the first page when it is null or empty.
        /// </summary>
        protected void StartWizard(string startPageKey)
        {
            
            pnlWizardPages.Controls.Clear();
            history = new Stack<string>();

            //setirni seznamu stranek podle vazeb next a nextMain
            this.sortedPages = new List<IWizardPage>(wizardDictionary.Values);
            // The first page is the one no other page names as its MainNextPageKey. For A→B, B→C,
            // C→C, removing B and C leaves only A. With a single page the removal is skipped, so
            // even a self-linked page counts as first.
            if (sortedPages.Count > 1)
            {
                foreach (IWizardPage wp in wizardDictionary.Values)
                {
                    if (wizardDictionary.ContainsKey(wp.MainNextPageKey)) sortedPages.Remove(wizardDictionary[wp.MainNextPageKey]);
                }
            }

            if (sortedPages.Count == 0)
                throw new Exception("Průvodce nemá definovanou první stránku. " +
                                                "Za první stránku průvodce se považuje stránka, na " +
                                                "kterou se žádná jiná stránka neodkazuje pomocí " +
                                                "vlastnosti IWizardPage.NextPageKey.");
            if (sortedPages.Count > 1)
                throw new Exception("Průvodce má definováno vícero prvních stránek. " +
                                                "Za první stránků průvodce se považuje stránka, na " +
                                                "kterou se žádná jiná stránka neodkazuje pomocí " +
                                                "vlastnosti IWizardPage.NextPageKey.");

            // Follows MainNextPageKey from the last listed page until the list is as long as the
            // dictionary; a key missing from the dictionary throws.
            while (!(sortedPages.Count == wizardDictionary.Count))
            {
                string key = sortedPages[sortedPages.Count - 1].MainNextPageKey;
                if (!wizardDictionary.ContainsKey(key))
                    throw new Exception(String.Format("Next page {0} not found!", key));
                sortedPages.Add(wizardDictionary[key]);
            }
            foreach (IWizardPage wp in sortedPages)
            {
                
                (wp as UserControl).Dock = DockStyle.Fill;
                pnlWizardPages.Controls.Add(wp as UserControl);               
                
            }

            // Each navigator link carries a page key in its LinkData, which LinkClicked passes to
            // MoveToStep.
            this.np.linkLabelClick += new LinkLabelLinkClickedEventHandler(LinkClicked);
            this.np.LinksPrepared(sortedPages);
            this.np.Dock = DockStyle.Fill;
            this.np.BackColor = System.Drawing.Color.Transparent;
            this.pnlNavigator.Controls.Add(np);
            

            string fpk = startPageKey;

            if (String.IsNullOrEmpty(fpk))
                fpk = sortedPages[0].PageKey;
            else
            {
                // Pages before the requested start page are validated, and those that pass are
                // marked finished in the navigator; for order A, B, C starting at C, A and B are
                // checked.
                for (int i = 0; i < sortedPages.Count; i++)
                {
                    IWizardPage wp = sortedPages[i];
                    if (wp.PageKey == fpk) { break; } else { if (wp.Validate().Result) this.np.SetPageAsFinished(wp); }
                }
            }

            MoveToStep(fpk);

        }
        
        /// <summary>
        /// Jumps straight to the linked page without validating the current one, recording the page
        /// left in history.
        /// </summary>
        void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_linkClickEnabled)
            {
                history.Push(CurrentPage.PageKey);
                string key = e.Link.LinkData.ToString();
                MoveToStep(key);
            }
        }

        /// <summary>
        /// Posune wizard na další krok.
        /// </summary>
        public void MoveToNextStep()
        {
            // Any exception on the way, such as an unknown next key, is logged through
            // ProtocolSender instead of propagating to the button handler.
            try
            {
                
                ValidationResult vr;
                // Pages implementing IWizardPageExtend with CallSaveOnNextPage save when leaving;
                // all others are only validated.
                if ((CurrentPage is IWizardPageExtend) && (CurrentPage as IWizardPageExtend).CallSaveOnNextPage)
                    vr = CurrentPage.ValidAndSave();
                else
                    vr = CurrentPage.Validate();

                if (!vr.Result)
                {
                    string label = InstanceInfo.Infrastructure.LanguageManager.GetString("Mistake");
                    
                    StandardHTMLDialog.Show(label,
                                    vr.ResultMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }
                // Empty pages along the way are skipped by CheckNextPageKey before MoveToStep
                // shows the result.
                history.Push(CurrentPage.PageKey);
                MoveToStep(CheckNextPageKey(CurrentPage.NextPageKey));
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure); }
        }
        /// <summary>
        /// Follows NextPageKey past pages flagged EmptyPage. If B is empty with NextPageKey C, a
        /// request for B returns C; an empty page pointing to itself is returned as is.
        /// </summary>
        private string CheckNextPageKey(string pageKey)
        {
            if (wizardDictionary[pageKey] is IWizardPageEmpty)
            {
                IWizardPageEmpty wpe = wizardDictionary[pageKey] as IWizardPageEmpty;
                if (wpe.EmptyPage && wpe.NextPageKey!=pageKey)
                {
                    return CheckNextPageKey(wpe.NextPageKey);
                }
            }

            return pageKey;
        }

        /// <summary>
        /// Povolí přechod na další krok.
        /// </summary>
        public void EnableMoveToNextStep()
        {
            // MoveToStep re-enables Next on every page change, so disabling it lasts only until
            // another page is shown.
            btnNext.Enabled = true;
        }

        /// <summary>
        /// Zakáže přechod na další krok.
        /// </summary>
        public void DisableMoveToNextStep()
        {
            btnNext.Enabled = false;
        }

        /// <summary>
        /// Povolí tlačítko Storno.
        /// </summary>
        public void EnableCancelButton()
        {
            this.btnCancel.Enabled = true;
        }

        /// <summary>
        /// Zakáže tlačítko Storno.
        /// </summary>
        public void DisableCancelButton()
        {
            // MoveToStep disables Cancel on the last page but never re-enables it; this is the way
            // to restore it.
            this.btnCancel.Enabled = false;
        }

        /// <summary>
        /// Finds the previous page by NextPageKey rather than MainNextPageKey, returning the first
        /// match in wizard order. For A→B→C with C pointing to itself, on C both B and C match and
        /// B, listed first, is returned.
        /// </summary>
        private IWizardPage getPreviewPage()
        {
            
            foreach (IWizardPage wp in sortedPages)
                if (wp.NextPageKey == CurrentPage.PageKey)
                    return CheckPreviewPage(wp);
            return null;
        }

        /// <summary>
        /// Walks backwards past empty pages. An empty page that nothing points to is returned
        /// itself.
        /// </summary>
        private IWizardPage CheckPreviewPage(IWizardPage page)
        {

            if (page is IWizardPageEmpty)
            {
                IWizardPageEmpty wpe = page as IWizardPageEmpty;
                if (wpe.EmptyPage)
                {
                    foreach (IWizardPage foundPage in sortedPages)
                        if (foundPage.NextPageKey == page.PageKey)
                            return CheckPreviewPage(foundPage);
                }
            }
            return page;
        }

        /// <summary>
        /// Posune wizard na předešlý krok.
        /// </summary>
        public void MoveToBackStep()
        {
            try
            {

                // With no previous page getPreviewPage returns null and the dereference throws,
                // which the catch logs; MoveToStep disables Back in that state.
                MoveToStep(getPreviewPage().PageKey);
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure); }
        }

        /// <summary>
        /// Povolí krok zpět.
        /// </summary>
        public void EnableMoveToBackStep()
        {
            btnBack.Enabled = true;
        }

        /// <summary>
        /// Zakáže krok zpět.
        /// </summary>
        public void DisableMoveToBackStep()
        {
            btnBack.Enabled = false;
        }

        /// <summary>
        /// Nastaví název tlačítka Další.
        /// </summary>
        /// <param name="strBtnName">Název tlačítka.</param>
        public void SetBtnNextText(string strBtnName)
        {
            // MoveToStep overwrites this text with a localized label on each page change.
            btnNext.Text = strBtnName;
        }

        /// <summary>
        /// Nastaví název tlačítka Zpět.
        /// </summary>
        /// <param name="strBtnName">Název tlačítka.</param>
        public void SetBtnBackText(string strBtnName)
        {
            btnBack.Text = strBtnName;
        }

        /// <summary>
        /// Zobrazí nápovědu aktivní stránky.
        /// </summary>
        public void ShowWizardPageHelp()
        {
            // Opens the help file of the infrastructure's HelpProvider at the current page's
            // keyword; pages without a keyword show nothing, and MoveToStep hides the help button
            // for them.
            if (!String.IsNullOrEmpty(CurrentPage.HelpKeyword))
                Help.ShowHelp(this, InstanceInfo.Infrastructure.HelpProvider.HelpNamespace,
                    HelpNavigator.KeywordIndex, CurrentPage.HelpKeyword);
        }

        #endregion

        #region Události

        /// <summary>
        /// Nastaví další krok.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            MoveToNextStep();
        }

        /// <summary>
        /// Zobrazí nápovědu pro aktivní stránku wizardu.
        /// </summary>
        private void DefaultWizard_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            ShowWizardPageHelp();
        }

        /// <summary>
        /// Nastaví předešlý krok.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            MoveToBackStep();
        }

        /// <summary>
        /// Ochrana formu před uzavřením.
        /// </summary>
        private void DefaultWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // When the navigator reports nothing to save, the form closes with no checks,
                // saves or WizardClosing calls.
                if (!np.IsToSave())
                {
                    return;
                }

                // True means close without saving; it decides both the save loop and the final
                // DialogResult.
                bool dlgAnswer = false;
                if (!np.AreAllPagesVisited())
                {

                }

                string labelS = System.String.Empty;

              
                ValidationResult vr = new ValidationResult();
                // Walks pages in order and stops at the first one that refuses to close (the
                // user's No cancels closing) or fails validation (its caption and message go into
                // labelS).
                for (int i = 0; i < sortedPages.Count; i++)
                {
                    IWizardPage cPage = sortedPages[i];

                    if (!cPage.CanClose)
                    {
                        e.Cancel = !(StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                                InstanceInfo.Infrastructure.LanguageManager.GetString(3720),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                        break;
                    }

                    vr = cPage.Validate();
                    if (!vr.Result)
                    {
                        labelS += String.Format(
                            InstanceInfo.Infrastructure.LanguageManager.GetString(4536),
                            cPage.NavigatorCaption,
                            vr.ResultMsg);
                        break;
                    }
                }

                // Reached when some page was never visited or validation failed.
                if (!np.AreAllPagesVisited() || !vr.Result)
                {
                    if (!np.AreAllPagesVisited())
                    {
                        // An unvisited page replaces any validation message with the
                        // unfinished-wizard text.
                        labelS = InstanceInfo.Infrastructure.LanguageManager.GetString(4534) +
                            InstanceInfo.Infrastructure.LanguageManager.GetString(4535);
                        // With saving unfinished disabled, a Cancel or close-box exit asks whether
                        // to discard (No keeps the form open), while a finishing exit with
                        // DialogResult OK is simply refused.
                        if (!_saveUnfinishedEnabled)
                        {
                            if ((this.DialogResult == DialogResult.Cancel) ||
                            (this.DialogResult == DialogResult.None))
                            {
                                dlgAnswer = (StandardHTMLDialog.Show(
                                        InstanceInfo.Infrastructure.LanguageManager.GetString(1824),
                                        InstanceInfo.Infrastructure.LanguageManager.GetString(3616),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                                if (!dlgAnswer) e.Cancel = true;
                            }
                            else if (DialogResult == DialogResult.OK) e.Cancel = true;
                        }
                    }
                    else
                    {
                        // All pages were visited but one is invalid; with saving unfinished
                        // disabled, a Cancel exit discards without asking.
                        labelS += InstanceInfo.Infrastructure.LanguageManager.GetString(4535);
                        if ((!_saveUnfinishedEnabled) && (this.DialogResult == DialogResult.Cancel))
                            dlgAnswer = true;
                    }
                    // The Yes/No/Cancel prompt appears only if nothing was decided yet: Cancel
                    // keeps the form open, No discards, Yes falls through to saving.
                    if (!e.Cancel && !dlgAnswer)
                    {
                        switch (StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                                labelS, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error))
                        {
                            case DialogResult.Cancel: e.Cancel = true; return;
                            case DialogResult.No: dlgAnswer = true; break;
                        }
                    }
                }

                if (!e.Cancel)
                {
                    // Iterates wizardDictionary, so hidden pages outside it are neither saved nor
                    // notified. Pages implementing IWizardPageExtend can skip the save with
                    // NotCallSaveOnCloseWizard, but every page gets WizardClosing.
                    foreach (IWizardPage cPage in wizardDictionary.Values)
                    {
                        if (!dlgAnswer)
                        {
                            if ((!(cPage is IWizardPageExtend)) || ((cPage is IWizardPageExtend) &&
                                    (!(cPage as IWizardPageExtend).NotCallSaveOnCloseWizard)))
                            {
                                cPage.ValidAndSave();
                            }
                        }
                        cPage.WizardClosing(sender, e);
                    }
                    // Overwrites the result ShowDialog will return: OK when pages were saved,
                    // Cancel when discarded.
                    if (!dlgAnswer) this.DialogResult = DialogResult.OK;
                    else this.DialogResult = DialogResult.Cancel;
                }
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure); }
        }

        private void DefaultWizard_Paint(object sender, PaintEventArgs e)
        {
            // Fills a 50-pixel band just below the header panel with a vertical gradient from
            // light grey to the system control color.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, panel1.Height, this.Width, 50);
            e.Graphics.FillRectangle(
                            new LinearGradientBrush(rect, System.Drawing.Color.FromArgb(255, 225, 225, 225),
                            System.Drawing.SystemColors.Control, 90F), rect);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Draws a 2-pixel grey line at y equal to the header panel's height, in that panel's
            // coordinates, so it sits on its bottom edge.
            e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Brushes.Gray, 2.0f), 0, panel1.Height, this.Width, panel1.Height);
        }

        /// <summary>
        /// Cancel closes the form through its DialogResult set in the designer, so the closing
        /// checks run in DefaultWizard_FormClosing rather than here.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
