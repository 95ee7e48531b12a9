/*
 * Builds a multi-page installer wizard and moves between its pages. The constructor keeps only the
 * pages that match the requested page types, gives each of them the shared infrastructure, the
 * wizard and the settings, and then shows the first one. Next asks the current page for the name
 * of the page that follows and records the current page in a history list. Back takes the last
 * name off that list. Pages share values through the internal parameter table. Pages also read and
 * set the return number, the close flags and the button states. Closing the wizard asks for
 * confirmation unless a page has turned that off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer
{
    public partial class Wizard : Form
    {
        #region Attributes

        /// <summary>
        /// Maps each page name to its page object, which is both a UserControl and an IWizardPage.
        /// A Hashtable keeps no order, so the first page is stored on its own in _firstPageName.
        /// </summary>
        private Hashtable _pages = new Hashtable();
        private string _firstPageName = string.Empty;
        private string _actualPageName = string.Empty;
        private Hashtable _internalParameters = new Hashtable();
        /// <summary>
        /// Works as a stack of visited page names. Next pushes onto it, Back pops from it, and the
        /// Back button is enabled only while it holds something.
        /// </summary>
        private List<string> _previousPageNames = new List<string>();
        private Settings _settings;
        private Quaretix.InShop.Designer.Languages.LanguageManager _languageManager;
        private bool _closeConfirmation = true;
        /// <summary>
        /// When true, asking for a page name that does not exist closes the wizard with OK. When
        /// false, it sends the user back to the first page.
        /// </summary>
        private bool _closeAtNonexistentPage = false;
        private ReturnNumber _returnNumber = ReturnNumber.Unknown;
        private string _returnNumberErrText = string.Empty;

        #endregion

        #region Constructors and Destructors

        public Wizard(Settings settings, PageType[] pageTypes)
        {
            InitializeComponent();
            DoubleBuffered = true;

            btnNext.Text = LanguageManager.GetString(1668);
            btnBack.Text = LanguageManager.GetString(1667);
            btnCancel.Text = LanguageManager.GetString(13);
            Text = LanguageManager.GetString(4600);

            // The order of this list sets which page counts as first. The first page that passes
            // the filter becomes both the first page and the page shown at start.
            List<UserControl> userControls = new List<UserControl>();
            userControls.Add(new WizardPageWelcome());
            userControls.Add(new WizardPageChoice());
            userControls.Add(new WizardPageAccount());
            userControls.Add(new WizardPageFileName());
            userControls.Add(new WizardPagePreInstallSummary());
            userControls.Add(new WizardPageDoAction());
            userControls.Add(new WizardPageEnd()); //bude posledni
            
            //Strankovani dle nastaveni z parametru, naplni _pages
            foreach (IWizardPage page in userControls)
            {
                // A page is kept if any requested type is All, or if any requested type appears in
                // the page's own PageTypes. For example, with pageTypes { End } only pages that
                // list End are kept, so the first of them is shown at start.
                bool pageAdd = false;
                foreach (PageType pageType in pageTypes)
                {
                    if (pageType == PageType.All)
                    {
                        pageAdd = true;
                        break;
                    }

                    foreach (PageType wpPageType in page.PageTypes)
                    {
                        if (pageType == wpPageType)
                        {
                            pageAdd = true;
                            break;
                        }
                    }
                }

                if (pageAdd)
                {
                    if (_pages.Count == 0)
                    {
                        _firstPageName = page.PageName;
                        _actualPageName = page.PageName;
                    }

                    // Hashtable.Add throws if two kept pages report the same PageName.
                    _pages.Add(page.PageName, page);
                }
            }

            //operace
            WizardPageInfrastructure wizardPageInfrastructure = new WizardPageInfrastructure(LanguageManager);

            //inicializace uzivatelskych stranek
            foreach (UserControl userControl in _pages.Values)
            {
                // Every value in _pages was added as an IWizardPage, so this cast does not produce
                // null.
                IWizardPage wizardPage = userControl as IWizardPage;
                wizardPage.Infrastructure = wizardPageInfrastructure;
                wizardPage.Wizard = this;
                wizardPage.InstallerSettings = settings;
                // UpdateGUI runs only after Infrastructure, Wizard and InstallerSettings are set,
                // because pages read them while they update.
                wizardPage.UpdateGUI();
                userControl.BackColor = Color.Transparent;
                userControl.Dock = DockStyle.Fill;
                userControl.Visible = false;
                pnlClientPanel.Controls.Add(userControl);
            }

            // If no page passed the filter, _actualPageName stays empty and no page is made
            // visible. The buttons are still set.
            ShowActualPage();
            ThemeColorManager.ThemeForm(this);
        }

        #endregion

        #region Getters and Setters

        public LanguageManager LanguageManager
        {
            get
            {
                // Created on first use. The constructor reads button texts through this property
                // before anything else, so in practice it is created there. Language files are
                // looked for in a "languages" folder next to the executable's directory.
                if (_languageManager == null)
                {
                    _languageManager = new LanguageManager();
                    _languageManager.LanguageDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"..\languages");
                    _languageManager.LoadLanguages();

                    _languageManager.SelectLanguage("cs-CZ");
                }
                return _languageManager;
            }
        }

        Hashtable InternalParameters
        {
            get { return _internalParameters; }
        }

        public bool CloseConfirmation
        {
            get { return _closeConfirmation; }
            set { _closeConfirmation = value; }
        }

        public bool CloseAtNonexistentPage
        {
            get { return _closeAtNonexistentPage; }
            set { _closeAtNonexistentPage = value; }
        }

        public ReturnNumber ReturnNumber
        {
            get { return _returnNumber; }
            set { _returnNumber = value; }
        }

        public string ReturnNumberErrText
        {
            get { return _returnNumberErrText; }
            set { _returnNumberErrText = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds the value or overwrites it, so setting the same key twice keeps the last value.
        /// </summary>
        public void AddToInternalParameters(string key, object value)
        {
            if (_internalParameters.ContainsKey(key))
                _internalParameters[key] = value;
            else
                _internalParameters.Add(key, value);
        }

        /// <summary>
        /// Hashtable returns null for a missing key, so callers get null rather than an exception.
        /// </summary>
        public object GetInternalParameter(string key)
        {
            return _internalParameters[key];
        }

        private void ShowActualPage()
        {
            try
            {
                // Back is enabled only when there is history to return to. Cancel and Next are
                // always enabled here.
                if (_previousPageNames.Count < 1)
                {
                    UpdateWizardButtons(true, false, true);
                }
                else
                {
                    UpdateWizardButtons(true, true, true);
                }

                // The buttons are set before PageShow runs, so a page can override them when it is
                // shown, as the end page does.
                if (_pages.ContainsKey(_actualPageName))
                {
                    // All pages are hidden first, so exactly one page is visible after the switch.
                    foreach (UserControl page in _pages.Values)
                    {
                        page.Visible = false;
                    }

                    UserControl userControl = _pages[_actualPageName] as UserControl;
                    userControl.Visible = true;
                    ((userControl) as IWizardPage).PageShow();
                }
            }
            catch (System.Exception)
            {
            }
        }

        public void ShowPage(string pageName)
        {
            if (_pages.ContainsKey(pageName))
            {
                _actualPageName = pageName;
            }
            else
            {
                // An unknown name ends the wizard only when CloseAtNonexistentPage is set. The
                // confirmation is turned off first so that the close goes through with OK and no
                // prompt.
                if (CloseAtNonexistentPage)
                {
                    CloseConfirmation = false;
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    // Any other unknown name falls back to the first page. History is left
                    // untouched.
                    _actualPageName = _firstPageName;
                }
            }

            ShowActualPage();
        }

        /// <summary>
        /// The argument order is Cancel, Back, Next. This differs from the order in which the
        /// buttons are assigned below.
        /// </summary>
        public void UpdateWizardButtons(bool cancelBtnState, bool prevBtnState, bool nextBtnState)
        {
            btnCancel.Enabled = cancelBtnState;
            btnNext.Enabled = nextBtnState;
            btnBack.Enabled = prevBtnState;
        }

        /// <summary>
        /// These three methods only change the Next button's label. They leave its enabled state
        /// and its click behavior as they are.
        /// </summary>
        public void BtnNextStateText_Action()
        {
            btnNext.Text = LanguageManager.GetString(4603);
        }

        public void BtnNextStateText_Next()
        {
            btnNext.Text = LanguageManager.GetString(1668);
        }

        public void BtnNextStateText_End()
        {
            btnNext.Text = LanguageManager.GetString(4629);
        }
        #endregion

        #region Events

        /// <summary>
        /// Fills the back panel with the theme's gradient on every repaint. The brush is disposed
        /// after each fill.
        /// </summary>
        private void pnlBack_Paint(object sender, PaintEventArgs e)
        {
            ColorElementData colorElementData = ThemeColorManager.GetColorElementData(ColorElement.Background1);

            using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(pnlBack.ClientRectangle, colorElementData.FirstColor,
                                                                                     colorElementData.SecondColor,
                                                                                     colorElementData.GradientAngle))
            {
                e.Graphics.FillRectangle(linearGradientBrush, pnlBack.ClientRectangle);
            }
        }

        /// <summary>
        /// Runs for every close, including the title-bar close button. Yes closes with Cancel as
        /// the result. No sets e.Cancel so the form stays open. With the confirmation turned off,
        /// the form closes with whatever DialogResult is already set.
        /// </summary>
        private void Wizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_closeConfirmation)
            {
                if (StandardHTMLDialog.Show(LanguageManager.GetString(4601),
                                            LanguageManager.GetString(4602), MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question, LanguageManager) ==
                    DialogResult.Yes)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The page picks its successor. A caller can pass NextButtonEventArgs to clear the history
        /// first or to skip recording the current page. Any other EventArgs, or null, uses the
        /// history.
        /// </summary>
        public void btnNext_Click(object sender, EventArgs e)
        {
            string nextPageName = ((IWizardPage)_pages[_actualPageName]).GetNextPageName();
            bool useHistory = true; //vetsinu pripadu ano

            if (e != null && e is NextButtonEventArgs)
            {
                NextButtonEventArgs ne = e as NextButtonEventArgs;

                if (ne.CleanHistory)
                    _previousPageNames.Clear();

                useHistory = ne.UseHistory;
            }

            // A page is recorded only when the page actually changes. For example, going from A to
            // B leaves the history as [A]. A page that names itself adds nothing, so Back does not
            // return to the same page.
            if (useHistory && nextPageName != _actualPageName)
            {
                _previousPageNames.Add(_actualPageName);
            }

            ShowPage(nextPageName);
        }

        public void btnBack_Click(object sender, EventArgs e)
        {
            // Pops the most recent page name. For example, [A, B] becomes [A] and B is shown.
            // ShowPage does not push, so going back never grows the history.
            if (_previousPageNames.Count != 0)
            {
                int indexLast = _previousPageNames.Count - 1;
                string lastPageName = _previousPageNames[indexLast];
                _previousPageNames.RemoveAt(indexLast);
                ShowPage(lastPageName);
            }
            else
            {
                //uvod
                ShowPage(_firstPageName);
            }
        }

        public void btnCancel_Click(object sender, EventArgs e)
        {
            if (_closeConfirmation)
            {
                if (StandardHTMLDialog.Show(LanguageManager.GetString(4601),
                                            LanguageManager.GetString(4602), MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question, LanguageManager) ==
                    DialogResult.Yes)
                {
                    // The confirmation flag is turned off before Close, so FormClosing does not
                    // ask the user a second time.
                    CloseConfirmation = false;
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        #endregion
    }
}
