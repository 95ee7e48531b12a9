/*
 * Shows enquiries in a grid codebook. PrepareData wraps a fresh EnquiryCollection in a
 * SortedCollection, and CellValueNeeded and PaintCellBitmap draw each row by its availability
 * state. A selection change loads the chosen enquiry into an EnquiryDetail panel, which is created
 * on first use. PrepareGUI adds toolbar buttons that switch ShowActive between current and all
 * enquiries, and each switch reloads the data and refreshes the grid. Editing opens a
 * MasterEditForm hosting a new EnquiryCodebookEdit, or brings forward a form already open for the
 * same primary key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.EnquiryModule.Properties;
using Quaretix.InShop.Modules.Enquiry;
using Quaretix.InShop.Framework.Common.Utils;
using Quaretix.InShop.Framework.Main;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    public class EnquiryCodebook : BaseCodebook
    {
        /// <summary>
        /// Stays null until the first selection change, when ShowEnquiryDetail creates it and docks
        /// it in the detail area; later selections reuse the same instance.
        /// </summary>
        public EnquiryDetail enquiryDetail;

        #region Codebook
        /// <summary>
        /// Created through Activator for each edit form and then cast to UserControl, so it needs a
        /// parameterless constructor and must derive from UserControl.
        /// </summary>
        System.Type CLIENT_USER_CONTROL_TYPE = typeof(EnquiryCodebookEdit);

        public EnquiryCodebook()
        {
        }

        private System.ComponentModel.IContainer components = null;
        private Quaretix.InShop.Modules.Enquiry.EnquiryModule _Module;
        public Quaretix.InShop.Modules.Enquiry.EnquiryModule Module
        {
            get { return _Module; }
            set { _Module = value; }
        }

        private bool _ShowActive;
        /// <summary>
        /// Setting the flag also updates the toolbar buttons at once. SetCollectionParameters
        /// passes it to the collection as ValidEnquiry.
        /// </summary>
        public bool ShowActive
        {
            get { return _ShowActive; }
            set
            {
                _ShowActive = value;
                SetShowActive();
            }
        }

        /// <summary>
        /// The selected button gets ControlLightLight and is checked, and the other gets back
        /// oldColor. Only btnEnqActual is tested for null, because PrepareGUI creates both buttons
        /// together. If ShowActive is set before PrepareGUI, only the flag is stored, and
        /// PrepareGUI applies it when it calls this method.
        /// </summary>
        private void SetShowActive()
        {
            if (_ShowActive)
            {
                if (btnEnqActual != null)
                {
                    btnEnqActual.BackColor = SystemColors.ControlLightLight;
                    btnEnqAll.BackColor = oldColor;

                    btnEnqAll.Checked = false;
                    btnEnqActual.Checked = true;
                }
            }
            else
            {
                if (btnEnqActual != null)
                {
                    btnEnqAll.BackColor = SystemColors.ControlLightLight;
                    btnEnqActual.BackColor = oldColor;

                    btnEnqAll.Checked = true;
                    btnEnqActual.Checked = false;
                }
            }
        }

        public override void GridSelectionChanged()
        {
            // The finally block puts the cursor back even if loading the detail throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ShowEnquiryDetail();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            base.PaintCellBitmap(sender, e);

            // Any state other than Enabled (FutureEnabled, Disabled, ActualMedia) paints the whole
            // row pale red with bold maroon text.
            if ((DataCollection[e.GridViewCellPaintingEventArgs.RowIndex] as Enquiry).Enabled != Enquiry.EnumEnquiryAvailability.Enabled)
            {
                e.GridViewCellPaintingEventArgs.CellStyle.BackColor = Color.FromArgb(255, 230, 230);
                e.GridViewCellPaintingEventArgs.CellStyle.Font = new Font(e.GridViewCellPaintingEventArgs.CellStyle.Font, FontStyle.Bold);
                e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.Maroon;
            }

            // DisplayIndex is used rather than ColumnIndex, so the state icon follows whichever
            // column the user has moved to the first position.
            if (DataGrid.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].DisplayIndex == 0)
            {
                // The image indices follow the order in which PrepareGUI adds the images: Enabled
                // gets 0 (cube), FutureEnabled gets 1 (orange), and every other state gets 2
                // (red).
                switch ((DataCollection[e.GridViewCellPaintingEventArgs.RowIndex] as Enquiry).Enabled)
                {
                    case Enquiry.EnumEnquiryAvailability.Enabled:
                        e.ImageIndex = 0;
                        break;
                    case Enquiry.EnumEnquiryAvailability.FutureEnabled:
                        e.ImageIndex = 1;
                        break;
                    default:
                        e.ImageIndex = 2;
                        break;
                }
            }
        }

        private void ShowEnquiryDetail()
        {
            if (enquiryDetail == null)
            {
                enquiryDetail = new EnquiryDetail(InstanceInfo.Infrastructure);
                DetailClientArea.Controls.Add(enquiryDetail);
                enquiryDetail.Dock = DockStyle.Fill;
            }

            // Only the first selected row is shown. With no selection, null is passed so the panel
            // clears.
            if (DataGrid.SelectedRows.Count > 0)
            {
                enquiryDetail.UpdateGuiData(GetItemFromCollection(DataGrid.SelectedRows[0].Index) as Enquiry);
            }
            else
            {
                enquiryDetail.UpdateGuiData(null);
            }
        }

        /// <summary>
        /// For EDIT, if a form for the same primary key is already open, it is restored and
        /// activated and null is returned, so a null result means no new form was made.
        /// </summary>
        public override Quaretix.InShop.Designer.Codebooks.MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            MasterEditForm result;
            if (editorMode == EditorModes.EDIT)
            {
                MasterEditForm meForm = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
                if (meForm != null)
                {
                    if (meForm.WindowState == FormWindowState.Minimized) meForm.WindowState = FormWindowState.Normal;
                    meForm.Activate();
                    return null;
                }
            }
            result = new Quaretix.InShop.Designer.Codebooks.MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, 
                editorMode);

            result.Codebook = this;
            result.DataCollection = DataCollection;

            // For NEW the index argument is ignored and Index stays at the form's default.
            if (editorMode != EditorModes.NEW)
                result.Index = index;

            result.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
            return result;
        }

        public override void SetCollectionParameters(SortedCollection collection)
        {
            ((collection.BasicCollection) as EnquiryCollection).ValidEnquiry = ShowActive;
        }

        public override void PrepareData()
        {
            // The grid rows are cleared and DataCollection is replaced with a new collection, so
            // every call reloads the enquiries instead of reusing the old list.
            DataGrid.Rows.Clear();

            EnquiryCollection collection = new EnquiryCollection(InstanceInfo.Infrastructure.BusinessCore, "enquires");

            DataCollection = new SortedCollection(collection);
        }

        public override void PrepareGUI()
        {
            HeaderText = this.Infrastructure.LanguageManager.GetString(3220);
            this.ReadOnly = !this.Infrastructure.IsAccessGranted("MANAGER.MARKETING.CHANGE");

            // These images are added before base.PrepareGUI, and their order fixes the indices 0,
            // 1 and 2 that PaintCellBitmap uses.
            ImageList.Images.Add(Resources.cube);
            ImageList.Images.Add(Resources.shadow_cube_orange);
            ImageList.Images.Add(Resources.shadow_cube_red);

            base.PrepareGUI();

            // The separator key marks that the buttons already exist, so calling PrepareGUI again
            // does not add a second set.
            if (this.ToolStrip.Items.IndexOfKey("sepEnquiry") == -1)
            {
                ToolStripSeparator sep = new ToolStripSeparator();
                sep.Name = "sepEnquiry";
                ToolStrip.Items.Add(sep);

                btnEnqActual = new ToolStripButton();
                btnEnqActual.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnEnqActual.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3229);
                btnEnqActual.Image = Resources.anketa_aktualni;
                btnEnqActual.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryCodebook.btnEnqActual.ToolTip");
                ToolStrip.Items.Add(btnEnqActual);
                btnEnqActual.Click += new EventHandler(btnEnqActual_Click);
                btnEnqActual.CheckOnClick = true;

                btnEnqAll = new ToolStripButton();
                btnEnqAll.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnEnqAll.Image = Resources.anketa_vsechny;
                btnEnqAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3228);
                btnEnqAll.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryCodebook.btnEnqAll.ToolTip");
                ToolStrip.Items.Add(btnEnqAll);
                btnEnqAll.Click += new EventHandler(btnEnqAll_Click);
                btnEnqAll.CheckOnClick = true;

                // Takes the default button colour before any highlighting, so SetShowActive can
                // later restore the button that is not selected.
                oldColor = btnEnqAll.BackColor;

                // Applies a ShowActive value that was set before the buttons existed.
                SetShowActive();

                // Nastaveni
                ToolStripButton btnEnquirySetting = new ToolStripButton();
                btnEnquirySetting.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnEnquirySetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3182);
                btnEnquirySetting.Image = Resources.anketa_obecna_nastaveni;
                btnEnquirySetting.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryCodebook.btnSetting.ToolTip");
                ToolStrip.Items.Add(btnEnquirySetting);

                btnEnquirySetting.Click += new EventHandler(sett_Click);
            }
        }

        /// <summary>
        /// Opens the enquiry settings dialog modally, owned by this codebook.
        /// </summary>
        void sett_Click(object Sender, EventArgs e)
        {
            EnquirySettings frm = new EnquirySettings();
            frm.ShowDialog(this);
        }

        void btnEnqActual_Click(object Sender, EventArgs e)
        {
            // CheckOnClick has already toggled the button before Click fires, so clicking an
            // already checked button unchecks it. This line and the ShowActive setter check it
            // again.
            btnEnqActual.Checked = true;
            ShowActive = true;
            PrepareData();
            this.DataGrid.Refresh();
        }

        /// <summary>
        /// The ShowActive setter sets btnEnqAll back to checked, which undoes a CheckOnClick toggle
        /// off.
        /// </summary>
        void btnEnqAll_Click(object Sender, EventArgs e)
        {
            ShowActive = false;
            PrepareData();
            this.DataGrid.Refresh();
        }

        public override string ModalWindowCaption
        {
            get
            {
                // Returns an empty caption while Infrastructure is not yet set.
                if (Infrastructure != null)
                    return this.Infrastructure.LanguageManager.GetString(3220);
                else
                    return string.Empty;
            }
        }

        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            GridColumn col = this.DataGrid.GridDefinition.Columns[e.ColumnIndex];

            // The column name is lowercased, so "Enabled" matches in any casing. It shows the
            // localized state text instead of the raw enum value.
            switch (col.Name.ToLower())
            {
                case "enabled":
                    e.Value = GetEnquiryState((DataCollection[e.RowIndex] as Enquiry).Enabled);                    
                    break;
                default:
                    base.CellValueNeeded(sender, e);
                    break;
            }

            // Column 0 text is padded with seven spaces so it starts after the state icon when
            // that column is shown first.
            if (e.ColumnIndex == 0)
                e.Value = "       " + e.Value;
        }
        #endregion

        /// <summary>
        /// Sync is turned off for this codebook, but its settings ask for a full upload and change
        /// upload, and for a full download without downloading changes.
        /// </summary>
        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();

            this.syncStructure.SyncType = "WEBCONFIG";
            this.syncStructure.SyncEnabled = false;
            this.syncStructure.DownloadAll = true;
            this.syncStructure.DownloadChanges = false;
            this.syncStructure.UploadChanges = true;
            this.syncStructure.UploadAll = true;
        }

        /// <summary>
        /// Maps each of the four availability states to a localized string, and any other value
        /// gives an empty string. It is static and reads InstanceInfo.Infrastructure, so that must
        /// be set before it is called.
        /// </summary>
        public static string GetEnquiryState(Enquiry.EnumEnquiryAvailability enquiryEnabled)
        {
            string result = string.Empty;

            switch (enquiryEnabled)
            {
                case Enquiry.EnumEnquiryAvailability.Disabled:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3219);
                    break;
                case Enquiry.EnumEnquiryAvailability.ActualMedia:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3218);
                    break;
                case Enquiry.EnumEnquiryAvailability.Enabled:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3216);
                    break;
                case Enquiry.EnumEnquiryAvailability.FutureEnabled:
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString(3217);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only creates the container held in components.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Null until PrepareGUI creates it, which is why SetShowActive checks it.
        /// </summary>
        ToolStripButton btnEnqActual;
        ToolStripButton btnEnqAll;
        /// <summary>
        /// The button background colour saved in PrepareGUI.
        /// </summary>
        Color oldColor;
    }
}
