using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Invoices
{
    partial class InvoicesTab
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._codebook = new InvoiceCodebook();
            this.SuspendLayout();
            // 
            // _codebook
            // 
            this._codebook.ActiveFilterColor = System.Drawing.Color.Red;
            this._codebook.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this._codebook.DataCollection = null;
            this._codebook.Dock = System.Windows.Forms.DockStyle.Fill;
            this._codebook.DownloadAllText = "Stáhnout vše ze serveru";
            this._codebook.DownloadChangedText = "Stáhnout změny ze serveru";
            this._codebook.ExportFileName = "";
            this._codebook.FastFilters = null;
            this._codebook.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this._codebook.GridID = 0;
            this._codebook.HeaderSubtitle = "";
            this._codebook.HeaderText = "Faktury";
            this._codebook.HelpTopic = null;
            this._codebook.ImportFileName = "";
            this._codebook.InfoPanelPosition = default(BaseCodebook.InfoPanelPositionEnum);
            this._codebook.InfoPanelVisible = false;
            this._codebook.InfoText = "";
            this._codebook.InfoTextName = null;
            this._codebook.Infrastructure = null;
            this._codebook.Location = new System.Drawing.Point(0, 0);
            this._codebook.MasterModalDialog = null;
            this._codebook.MaxCountForAutoPaging = 10000;
            this._codebook.ModuleID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this._codebook.MultiSelect = true;
            this._codebook.Name = "_codebook";
            this._codebook.PageSize = 1000;
            this._codebook.PagingMode = BaseCodebook.EnumPagingMode.Auto;
            this._codebook.PagingSortableColumns = null;
            this._codebook.ParentObject = null;
            this._codebook.ReadOnly = false;
            this._codebook.SelectedPrimaryKey = null;
            this._codebook.ShowAsModal = false;
            this._codebook.ShowDetailClientArea = false;
            this._codebook.Size = new System.Drawing.Size(655, 357);
            this._codebook.SupportsPaging = false;
            this._codebook.SynchronizationText = "Synchronizace dat";
            this._codebook.TabIndex = 0;
            this._codebook.Tip = null;
            this._codebook.UseGridCache = false;
            // 
            // InvoicesTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._codebook);
            this.Name = "InvoicesTab";
            this.Size = new System.Drawing.Size(655, 357);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
