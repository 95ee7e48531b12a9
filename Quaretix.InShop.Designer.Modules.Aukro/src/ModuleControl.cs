/*
 * A Windows Forms user control that hosts the auction module's screens. Depending on the tab id it
 * is given, it builds either an auction-deals grid inside a panel or a split view with a category
 * tree, an auctions grid and a detail pane. The constructor loads the auction provider stored
 * under AUKRO_IDENTITY and pushes it into the tree and grid through the AuctionProvider setter.
 * UpdateProvidersData checks the shop domain and the login, then compares the remote category and
 * attribute versions with the stored ones. It downloads both lists only when either version
 * differs, and connector events drive a wait form during the download; failures become enum codes
 * that are shown as localized dialogs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Commands;
using Quaretix.InShop.Designer.DesignerGlobalConstants;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Invokers;
using Quaretix.InShop.Designer.Invokers.Knownledges;
using Quaretix.InShop.Designer.Modules.Aukro.Controls;
using Quaretix.InShop.Designer.ProtocolSending;
using Quaretix.InShop.Designer.Receivers.PublicKnownledge;
using Quaretix.InShop.Designer.Tools;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
	public class ModuleControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Key passed to GetAuctionProvider in UpdateGuiData to pick which provider record this
        /// control shows.
        /// </summary>
        const string AUKRO_IDENTITY = "AUKRO_CZ_PROVIDER";
        /// <summary>
        /// Result codes of the private UpdateProvidersData; the public overload turns each non-OK
        /// value into a message dialog, and INVALIDSHOPURL and SHOPNOTENABLED share the same
        /// message.
        /// </summary>
        private enum EnumInstallErr
        {
            OK = 0,
            INVALIDSHOPURL,
            SHOPNOTENABLED,
            EMPTYAUKROLOGIN,
            AUKRONOTLOGIN,
            UPGRADEERROR,
            AUKRO_SERVICE
        };
        /// <summary>
        /// The tree and the auctions codebook stay null until CreateAuctionsTab runs, so the
        /// AuctionProvider setter, RefreshCodeBooks and ActiveCategory all check them before use.
        /// </summary>
        private TreeControl tree = null;
        private AuctionsCodebook codebook = null;
        private AuctionDealCodebook auctionDealCodebook = null;
        private AukroBaseModule aukroModule = null;

        private Quaretix.InShop.Modules.Aukro.AuctionProvider provider = null;

        private bool FirstRun = false;

        /// <summary>
        /// Exists only while UpdateProvidersData is running and is reset to null afterwards; the
        /// progress handlers below do nothing while it is null.
        /// </summary>
        private WaitFormHelper _WaitForm;
        #region Controls

        private Panel panel = null;
        private SplitContainer splitter;
        private Controls.AuctionDetail fullDetail;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Any exception during setup is logged instead of thrown, so the control can end up built
        /// but with no provider loaded.
        /// </summary>
        public ModuleControl()
		{
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
                CreateComponents();
			    ThemeColorManager.ThemeForm(this);

                // Must be created before UpdateGuiData, which asks this module for the provider.
                aukroModule = new AukroBaseModule(InstanceInfo.Infrastructure.BusinessCore);

				UpdateGuiData();
			}
			catch(Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitter = new System.Windows.Forms.SplitContainer();
            this.splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter.Location = new System.Drawing.Point(0, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(846, 457);
            this.splitter.SplitterDistance = 282;
            this.splitter.TabIndex = 0;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(846, 457);
            this.splitter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Progress
        /// <summary>
        /// Handler for the connector's waitSet event: it starts a new phase by setting the label
        /// and the new maximum, then puts the bar back to 0.
        /// </summary>
        private void progressSet(string s, int max)
        {
            if (_WaitForm != null)
            {
                _WaitForm.SetInfoLabel(s);
                _WaitForm.SetProgressBarMaxValue(max);

                _WaitForm.progressBar.Value = 0;

                _WaitForm.Show();
            }

        }

        private void progressEnd()
        {
            if (_WaitForm != null)
            {
                _WaitForm.progressBar.Value = 0;
                _WaitForm.Hide();
            }
        }

        /// <summary>
        /// Handler for waitProgress: it moves the bar one step up from its current value.
        /// </summary>
        private void progressStep()
        {
            if (_WaitForm != null)
            {
                _WaitForm.SetProgressBarValue(_WaitForm.progressBar.Value + 1);
            }
        }

        /// <summary>
        /// Handler for waitSetStep: a value at or above the bar's maximum is replaced by 5, so with
        /// a maximum of 100 a request for 120 shows 5.
        /// </summary>
        private void progressSetStep(int i)
        {
            if (_WaitForm != null)
            {
                if (i >= _WaitForm.progressBar.Maximum)
                {
                    i = 5;
                }
                _WaitForm.SetProgressBarValue(i);
            }
        } 
        #endregion

        public void UpdateProvidersData()
        {
            string errMessage = string.Empty;
            // errMessage is filled only on failure paths, and only the UPGRADEERROR and
            // AUKRO_SERVICE messages format it into the text.
            switch (UpdateProvidersData(out errMessage))
            {
                case EnumInstallErr.AUKRONOTLOGIN:
                    StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(4279), MessageBoxButtons.OK);
                    break;
                case EnumInstallErr.EMPTYAUKROLOGIN:
                    StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(4276), MessageBoxButtons.OK);
                    break;
                case EnumInstallErr.INVALIDSHOPURL:
                case EnumInstallErr.SHOPNOTENABLED:
                    StandardHTMLDialog.Show(Application.ProductName, InstanceInfo.Infrastructure.LanguageManager.GetString(4277), MessageBoxButtons.OK);
                    break;
                case EnumInstallErr.UPGRADEERROR:
                    StandardHTMLDialog.Show(Application.ProductName, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4277), errMessage), MessageBoxButtons.OK);
                    break;
                case EnumInstallErr.AUKRO_SERVICE:
                    StandardHTMLDialog.Show(Application.ProductName, string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4278), errMessage), MessageBoxButtons.OK);
                    break;
                default:
                    break;              //ok    
            }
        }

        /// <summary>
        /// The checks run in order: valid shop domain, filled-in login data, then a successful
        /// login. Each failure returns before the wait form exists. An exception not caught inside
        /// reaches the outer catch, where AukroException maps to AUKRO_SERVICE and anything else to
        /// UPGRADEERROR.
        /// </summary>
        private EnumInstallErr UpdateProvidersData(out string errMessage)
        {
            try
            {
                errMessage = string.Empty;
                AukroConnector aukroConn = new AukroConnector(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Instance.AuctionProvider);

                string axis = AuctionsCodebook.GetShopDomain();
                aukroConn.url = axis;
                if (AuctionsCodebook.ValidDomain(aukroConn.url) == false) return EnumInstallErr.INVALIDSHOPURL;

                if (InstanceInfo.Instance.AuctionProvider.CheckFillLoginData() == false) return EnumInstallErr.EMPTYAUKROLOGIN;
                if (aukroConn.getLogin() == false)
                    return EnumInstallErr.AUKRONOTLOGIN;

                // Created only after every check has passed, so an early return never leaves a
                // wait form open.
                _WaitForm = new WaitFormHelper(InstanceInfo.Infrastructure, false);
                try
                {
                    _WaitForm.SetProgressBarValue(0);
                    _WaitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4283));
                    _WaitForm.Show();
                    progressStep();

                    // Both remote versions are fetched before comparing them, and the bar moves
                    // one step after each fetch.
                    string Cversion = aukroConn.getCatVer();
                    progressStep();
                    string Aversion = aukroConn.getAtrVer();

                    // Both lists are downloaded again if either version differs; for example, a
                    // matching category version with a changed attribute version still refreshes
                    // both.
                    if (InstanceInfo.Instance.AuctionProvider.CategoryVersion != Cversion ||
                        InstanceInfo.Instance.AuctionProvider.AttributeVersion != Aversion)
                    {
                        // The connector raises these events during its long downloads; without the
                        // subscriptions the wait form would not move or switch phases.
                        aukroConn.waitProgress += new AukroConnector.delegStep(progressStep);
                        aukroConn.waitSet += new AukroConnector.delegSet(progressSet);
                        aukroConn.waitSetStep += new AukroConnector.delegSetStep(progressSetStep);
                        aukroConn.waitEnd += new AukroConnector.delegEnd(progressEnd);

                        try
                        {
                            aukroConn.aktualizujKategorie();
                            //Uložit informaci o aktualizaci kategorií
                            InstanceInfo.Instance.AuctionProvider.CategoryVersion = Cversion;

                            aukroConn.aktualizujSeznamAtributu();

                            // The new versions reach storage only through the Save below. If the
                            // attribute download throws, the category version has been changed in
                            // memory but Save is never reached.
                            InstanceInfo.Instance.AuctionProvider.AttributeVersion = Aversion;

                            InstanceInfo.Instance.AuctionProvider.Save();


                            // RepairAuctionProperties runs on both branches, whether or not a
                            // download happened.
                            aukroConn.RepairAuctionProperties();
                            // the tree and the list show the categories just brought in
                            UpdateGuiData();
                        }
                        catch (Exception ex2)
                        {
                            // The inner catch reports the exception text as UPGRADEERROR; the
                            // finally block still closes the wait form.
                            errMessage = ex2.Message;
                            return EnumInstallErr.UPGRADEERROR;
                        }
                    }
                    else
                    {
                        aukroConn.RepairAuctionProperties();
                    }
                }
                finally
                {
                    // Runs on every exit from the inner try, including the return from the inner
                    // catch, so the wait form is hidden, disposed and set back to null.
                    progressEnd();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    if (_WaitForm != null)
                    {
                        _WaitForm.Dispose();
                        _WaitForm = null;
                    }
                }
                return EnumInstallErr.OK;

            }
            catch (Exception ex)
            {
                errMessage = ex.Message;
                if (ex is AukroConnector.AukroException)
                {
                    return EnumInstallErr.AUKRO_SERVICE;
                }
                return EnumInstallErr.UPGRADEERROR;
            }
        }

        /// <summary>
        /// Setting the provider also reloads the tree and refreshes the grid, but only for the
        /// views that exist yet.
        /// </summary>
        public Quaretix.InShop.Modules.Aukro.AuctionProvider AuctionProvider
        {
            get
            {
                return provider;
            }
            set
            {
                provider = value;

                if (tree != null)
                    tree.UpdateGuiData(provider);
                if (codebook != null)
                    codebook.RefreshGrid();
            }
        }

        public void ShowProviderSettings()
        {
            ProviderSettings dialog = new ProviderSettings();
            dialog.UpdateGuiData(InstanceInfo.Instance.AuctionProvider);
            dialog.ShowDialog(this);
        }

        public void UpdateGuiData()
        {
            // Assigns through the property rather than the field so that the tree and grid pick up
            // the provider.
            AuctionProvider = aukroModule.GetAuctionProvider(AUKRO_IDENTITY);
        }

        public AuctionsCodebook Codebook
        {
            get { return codebook; }
        }

        /// <summary>
        /// Removes every child control, including the splitter built by InitializeComponent, before
        /// building the requested view. Tab id 151003 selects the deals view and any other id
        /// selects the auctions view.
        /// </summary>
        public void CreateTab(int tabID)
        {
            this.Controls.Clear();

            switch (tabID)
            {
                case 151003:
                    panel = new Panel();
                    panel.Dock = DockStyle.Fill;
                    this.Controls.Add(panel);
                    CreateAuctionDealsTab();
                    break;
                default:
                    {
                        // Replaces the splitter field with a new instance, because
                        // CreateAuctionsTab adds its controls to whatever this field points to.
                        splitter = new SplitContainer();
                        splitter.Dock = DockStyle.Fill;
                        this.Controls.Add(splitter);
                        CreateAuctionsTab();
                    }
                    break;
            }
        }

        private void CreateComponents()
        {
            try
            {
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Refreshes only the grids that have been created, since just one view is built per
        /// CreateTab call.
        /// </summary>
        public void RefreshCodeBooks()
        {
            if (auctionDealCodebook != null)
                auctionDealCodebook.RefreshGrid();

            if (codebook != null)
                codebook.RefreshGrid();
        }

        private void CreateAuctionDealsTab()
        {

            auctionDealCodebook = new AuctionDealCodebook();
            this.Controls.Add(auctionDealCodebook);

            auctionDealCodebook.Dock = DockStyle.Fill;

            CodebookHelper.InstantiateCodebook(this.panel, true, auctionDealCodebook,
                                InstanceInfo.Infrastructure, InstanceInfo.Invoker);


        }

        /// <summary>
        /// The selected node's Tag is cast with as, so this returns null when there is no tree, no
        /// selection, or a tag of another type.
        /// </summary>
        public AuctionCategory ActiveCategory
        {
            get
            {
                if (tree != null && tree.TreeView.SelectedNode != null)
                    return tree.TreeView.SelectedNode.Tag as AuctionCategory;
                else
                    return null;
            }            
        }

        public AukroBaseModule AukroModule
        {
            get { return aukroModule; }
        }

        private void CreateAuctionsTab()
        {

            
            tree = new TreeControl();
            splitter.Panel1.Controls.Add(tree);
            tree.Dock = DockStyle.Fill;

            codebook = new AuctionsCodebook();
            // Gives the codebook a reference to the tree next to it.
            codebook.Tree = tree;

            CodebookHelper.InstantiateCodebook(splitter.Panel2, true, codebook,
                                InstanceInfo.Infrastructure, InstanceInfo.Invoker);

            // Each change of grid selection rebuilds the detail pane through ShowAuctionDetail.
            codebook.OnGridSelectionChanged += new EventHandler(auctionsCodebook_OnGridSelectionChanged);

            // The first fill uses the provider loaded in the constructor.
            tree.UpdateGuiData(this.AuctionProvider);
            codebook.RefreshGrid();
        }

        private void auctionsCodebook_OnGridSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                ShowAuctionDetail();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The detail control is created once and then reused. If its parent is no longer the
        /// current codebook's detail area, for example after CreateTab has built a new codebook, it
        /// is added there again. The control is hidden whenever the selected item is not an
        /// Auction.
        /// </summary>
        private void ShowAuctionDetail()
        {
            try
            {
                if (fullDetail == null)
                {
                    fullDetail = new Controls.AuctionDetail();
                    fullDetail.Infrastructure = InstanceInfo.Infrastructure;
                    fullDetail.EditProductProperty += fullDetail_EditAuctionProperty;
                    
                    this.codebook.DetailClientArea.Controls.Add(this.fullDetail);
                    fullDetail.Dock = DockStyle.Fill;
                }
                else if (fullDetail.Parent != this.codebook.DetailClientArea)
                    this.codebook.DetailClientArea.Controls.Add(this.fullDetail);

                Auction currAukro = this.codebook.GetSelectedObject() as Auction;

                if (currAukro != null)
                {
                    this.fullDetail.ShowAuctionInfo(currAukro);
                    fullDetail.Visible = true;
                }
                else
                    fullDetail.Visible = false;
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Chooses the edit mode from the clicked picture box's name: picEditPicture opens the
        /// picture properties, and the other three names open the general properties.
        /// </summary>
        public void fullDetail_EditAuctionProperty(object sender, EventArgs e)
        {
            try
            {
                if ((sender as PictureBox).Name == "picEditCommonProperties")
                {
                    codebook.EditItemProperties(Constants.EnumEditItemProperty.EditGeneralProperties);
                }
                if ((sender as PictureBox).Name == "picEditAuctionState")
                {
                    codebook.EditItemProperties(Constants.EnumEditItemProperty.EditGeneralProperties);
                }
                if ((sender as PictureBox).Name == "picEditDescription")
                {
                    codebook.EditItemProperties(Constants.EnumEditItemProperty.EditGeneralProperties);
                }
                if ((sender as PictureBox).Name == "picEditPicture")
                {
                    codebook.EditItemProperties(Constants.EnumEditItemProperty.EditPictureProperties);
                }

            }
            catch (Exception ex)
            {

                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
    }
}
