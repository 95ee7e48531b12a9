namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    partial class ScheduledTaskDetailRuns
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle rowsCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgrRuns = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgrRuns)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.dgrRuns);
            this.panel1.Location = new System.Drawing.Point(3, 33);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(845, 445);
            this.panel1.TabIndex = 2;
            // 
            // dgrRuns
            // 
            this.dgrRuns.AllowUserToAddRows = false;
            this.dgrRuns.AllowUserToDeleteRows = false;
            this.dgrRuns.AllowUserToResizeRows = false;
            this.dgrRuns.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgrRuns.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgrRuns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgrRuns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgrRuns.Location = new System.Drawing.Point(0, 0);
            this.dgrRuns.MultiSelect = false;
            this.dgrRuns.Name = "dgrRuns";
            this.dgrRuns.ReadOnly = true;
            this.dgrRuns.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsCellStyle.BackColor = System.Drawing.SystemColors.Window;
            this.dgrRuns.RowsDefaultCellStyle = rowsCellStyle;
            this.dgrRuns.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgrRuns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgrRuns.Size = new System.Drawing.Size(845, 445);
            this.dgrRuns.TabIndex = 2;
            this.dgrRuns.VirtualMode = true;
            this.dgrRuns.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrRuns_CellClick);
            this.dgrRuns.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrRuns_CellContentClick);
            this.dgrRuns.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgrRuns_CellDoubleClick);
            this.dgrRuns.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgrRuns_CellFormatting);
            this.dgrRuns.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgrRuns_CellMouseClick);
            this.dgrRuns.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgrRuns_CellPainting);
            this.dgrRuns.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgrRuns_CellValueNeeded);
            this.dgrRuns.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dgrRuns_RowPrePaint);
            this.dgrRuns.SelectionChanged += new System.EventHandler(this.dgrRuns_SelectionChanged);
            // 
            // ScheduledTaskDetailRuns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ScheduledTaskDetailRuns";
            this.Size = new System.Drawing.Size(851, 481);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgrRuns)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgrRuns;
    }
}
