/*
 * A wizard page that works as a slot: it keeps its own key, captions and default next key, and can
 * host another page supplied through SetDisplayPage. While a page is hosted, validation, saving,
 * Shown, the closing checks, the save flags and the next-page key are all forwarded to it. With
 * nothing hosted, the slot reports itself empty, returns a fresh ValidationResult, allows closing
 * and falls back to MainNextPageKey. NaviPanel reads EmptyPage so that an unfilled slot does not
 * count as an unvisited page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    public partial class WizardEmptyPage : UserControl, IWizardPageEmpty, IWizardPageExtend, IWizardPage
    {
        /// <summary>
        /// Copies only the key, the captions and the main next key from iwpe; iwpe itself is not
        /// hosted until it is passed to SetDisplayPage.
        /// </summary>
        public WizardEmptyPage(IWizardPageExtend iwpe)
            : this(iwpe.PageKey, iwpe.PageCaption, iwpe.NavigatorCaption, iwpe.MainNextPageKey)
        { }

        private string _pageKey = String.Empty;
        private string _pageCaption = String.Empty;
        private string _navigatorCaption = String.Empty;
        private string _mainNextPageKey = String.Empty;

        /// <summary>
        /// Handed to each page as SetDisplayPage hosts it; setting Wizard later does not reach a
        /// page that is already hosted.
        /// </summary>
        private DefaultWizard _wizard = null;

        private IWizardPageExtend _iwpeDisplayPage = null;
        private UserControl _ucDisplayPage = null;
        /// <summary>
        /// Stays true until SetDisplayPage hosts a page, and becomes true again when the slot is
        /// cleared.
        /// </summary>
        private bool _emptyPage = true;

        public WizardEmptyPage(string pageKey, string pageCaption, string navigatorCaption, string mainNextPageKey)
        {
            InitializeComponent();
            _pageKey = pageKey;
            _pageCaption = pageCaption;
            _navigatorCaption = navigatorCaption;
            _mainNextPageKey = mainNextPageKey;
        }

        /// <summary>
        /// Any control hosted earlier is removed first, so at most one hosted control sits in
        /// Controls; removing it does not dispose it. A page is hosted only when both arguments are
        /// non-null. If either is null the slot is cleared and becomes empty again.
        /// </summary>
        public void SetDisplayPage(IWizardPageExtend iwpe , UserControl uc)
        {
            if (_ucDisplayPage != null)
            {
                this.Controls.Remove(_ucDisplayPage);
            }
            if ((iwpe != null)&&(uc != null))
            {
                _iwpeDisplayPage = iwpe;
                _ucDisplayPage = uc;
                _emptyPage = false;
                // Passes the slot's current wizard to the hosted page, then fills the slot with
                // the control.
                _iwpeDisplayPage.Wizard = _wizard;
                _ucDisplayPage.Dock = DockStyle.Fill;
                Controls.Add(_ucDisplayPage);
            }
            else
            {
                _iwpeDisplayPage = null;
                _ucDisplayPage = null;
                _emptyPage = true;
            }
        }

        public string HelpKeyword
        {
            get { return String.Empty; }
        }

        public string PageKey
        {
            get { return _pageKey; }
        }

        public string PageCaption
        {
            get { return getPageCaption(); }
        }

        public string NavigatorCaption
        {
            get { return _navigatorCaption; }
        }

        public string MainNextPageKey
        {
            get { return _mainNextPageKey; }
        }

        /// <summary>
        /// The hosted page picks the route onward; NaviPanel.refreshLinksState compares this key
        /// with the following pages to mark the ones that are skipped.
        /// </summary>
        public string NextPageKey
        {
            get {
                if (_iwpeDisplayPage != null)
                {
                    return _iwpeDisplayPage.NextPageKey;
                }
                else
                    return MainNextPageKey;
            }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// With no hosted page, the result is a default-constructed ValidationResult, so the slot's
        /// validity is whatever that type gives by default.
        /// </summary>
        public ValidationResult Validate()
        {
            if (_iwpeDisplayPage != null)
            {
                return _iwpeDisplayPage.Validate();
            }
            else
            {
                ValidationResult vr = new ValidationResult();
                return vr;
            }
        }

        /// <summary>
        /// The hosted page's caption is used only when it is non-empty; otherwise the slot's own
        /// caption is shown.
        /// </summary>
        private string getPageCaption()
        {
            if (_iwpeDisplayPage != null)
            {
                if (!string.IsNullOrEmpty(_iwpeDisplayPage.PageCaption))
                    return _iwpeDisplayPage.PageCaption;
            }
            return _pageCaption;
        }

        
        /// <summary>
        /// Saving is forwarded like validation; an empty slot saves nothing and returns a fresh
        /// ValidationResult.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            if (_iwpeDisplayPage != null)
            {
                return _iwpeDisplayPage.ValidAndSave();
            }
            else
            {
                ValidationResult vr = new ValidationResult();
                return vr;
            }
        }

        public void Shown()
        {
            if (_iwpeDisplayPage != null)
            {
                _iwpeDisplayPage.Shown();
            }
        }

        /// <summary>
        /// An empty slot never blocks closing the wizard.
        /// </summary>
        public bool CanClose
        {
            get {
                if (_iwpeDisplayPage != null)
                {
                    return _iwpeDisplayPage.CanClose;
                }
                else
                    return true;
            }
        }

        public void WizardClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (_iwpeDisplayPage != null)
            {
                _iwpeDisplayPage.WizardClosing(sender, e);
            }
        }

        /// <summary>
        /// An empty slot reports false for both save flags.
        /// </summary>
        public bool CallSaveOnNextPage
        {
            get
            {
                if ((_iwpeDisplayPage != null)&&(_iwpeDisplayPage != null))
                {
                    return _iwpeDisplayPage.CallSaveOnNextPage;
                }
                else
                    return false;
            }
        }

        public bool NotCallSaveOnCloseWizard
        {
            get
            {
                if ((_iwpeDisplayPage != null) && (_iwpeDisplayPage != null))
                {
                    return _iwpeDisplayPage.NotCallSaveOnCloseWizard;
                }
                else
                    return false;
            }
        }

        public bool EmptyPage
        {
            get { return _emptyPage; }
        }

    }
}
