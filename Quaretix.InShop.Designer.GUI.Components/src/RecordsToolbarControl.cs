/*
 * Navigates a list of records that the parent owns. The parent sets ItemsCount and Index, and each
 * setter calls UpdateButtonStates, which recomputes which buttons are enabled and rewrites the
 * number box and the count label. The four buttons only raise events, so the parent must move its
 * own record and then set Index. Typed navigation starts when EnterToolStrip catches Enter, which
 * calls UpdateIndex to parse, clamp and report the new position through OnIndexChanged. KeyDown
 * and KeyPress share nonNumberEntered to filter what can be typed into the box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.GUI.Components
{
	/// <summary>
	/// Carries the zero-based record index chosen by typing in the number box.
	/// </summary>
	public class IndexChangedEventArgs : EventArgs
	{
		private int index;

		public IndexChangedEventArgs(int index)
		{
			this.index = index;
		}

		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}
	}
	
	/// <summary>
	/// Record navigator. index is zero-based, and the number box shows index + 1.
	/// </summary>
	public class RecordsToolbarControl : UserControl
	{
		public event EventHandler OnFirstItemClick;
		public event EventHandler OnPrevItemClick;
		public event EventHandler OnNextItemClick;
		public event EventHandler OnLastItemClick;
		public event EventHandler OnCopyUID;

		public delegate void IndexChanged(object sender, IndexChangedEventArgs args);
		public event IndexChanged OnIndexChanged;

		private int itemsCount;
		private int index;
		private DesignerInfrastructure infrastructure = null;
		/// <summary>
		/// Set in KeyDown and read in the following KeyPress to swallow the character of any key
		/// other than a digit or Backspace. Keys with no character, such as the arrows, raise no
		/// KeyPress and still work.
		/// </summary>
		private bool nonNumberEntered = false;

		private EnterToolStrip tsRecords;
		private System.ComponentModel.IContainer components = null;
		private ToolStripButton tsbFirst;
		private ToolStripButton tsbPrev;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripTextBox tsbItemNo;
		private ToolStripLabel tslItemsCount;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton tsbNext;
		private ToolStripButton tsbLast;
		private ToolStripLabel txBox;
        private ContextMenuStrip ctxMenu;
        private ToolStripMenuItem menuItemCopyUID;

		public RecordsToolbarControl()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// LanguageManager must be non-null whenever a non-null infrastructure is assigned.
		/// Assigning null keeps the old tooltips. The closing UpdateButtonStates call then switches
		/// the count label to the localized "strOfIndexCount" format.
		/// </summary>
		public DesignerInfrastructure Infrastructure
		{
			get { return this.infrastructure; }
			set 
			{ 
				this.infrastructure = value; 
				if ( this.infrastructure != null )
				{
					this.tsbFirst.ToolTipText = this.infrastructure.LanguageManager.GetString("strCmdFirst");
					this.tsbPrev.ToolTipText = this.infrastructure.LanguageManager.GetString("strCmdPrev");
					this.tsbNext.ToolTipText = this.infrastructure.LanguageManager.GetString("strCmdNext");
					this.tsbLast.ToolTipText = this.infrastructure.LanguageManager.GetString("strCmdLast");
					this.tsbItemNo.ToolTipText = this.infrastructure.LanguageManager.GetString("strCmdItemNo");
					this.tslItemsCount.ToolTipText = this.infrastructure.LanguageManager.GetString("strLblItemsCount");

					UpdateButtonStates();
				}
			}
		}

		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				// Setting Index never raises OnIndexChanged; only a number typed and confirmed
				// with Enter does.
				if ( this.index != value )
					this.index = value;

				this.UpdateButtonStates();
			}
		}
		
		/// <summary>
		/// Index is not clamped here. For example, with index 5 and ItemsCount set to 3, Next and
		/// Last are disabled, First and Prev stay enabled, and the box still shows 6.
		/// </summary>
		public int ItemsCount
		{
			get
			{
				return this.itemsCount;
			}
			set
			{
				this.itemsCount = value;
				this.UpdateButtonStates();
			}
		}

		private void UpdateButtonStates()
		{
			// With zero items every button is disabled. First and Prev need index > 0, and Next
			// and Last need index < itemsCount - 1.
			this.tsbFirst.Enabled		= (this.itemsCount > 0) && (this.index > 0);
			this.tsbPrev.Enabled		= (this.itemsCount > 0) && (this.index > 0);
			this.tsbNext.Enabled		= (this.itemsCount > 0) && (this.index < this.itemsCount - 1);
			this.tsbLast.Enabled		= (this.itemsCount > 0) && (this.index < this.itemsCount - 1);
			this.tsbItemNo.Enabled		= (this.itemsCount > 0);
			
			// Index 1234 shows as 1,235 under a comma-grouping culture. Cultures that group with a
			// space are handled by UpdateIndex stripping spaces.
			this.tsbItemNo.Text			= ( this.index + 1 ).ToString("#,##0.");
            if (this.infrastructure != null)
                this.tslItemsCount.Text = string.Format(this.infrastructure.LanguageManager.GetString("strOfIndexCount"), this.itemsCount.ToString("#,##0."));
            else
                this.tslItemsCount.Text = this.itemsCount.ToString("#,##0.");
			
			if ( this.tsbItemNo.Focused )
				this.tsbItemNo.SelectAll();
		}

		/// <summary>
		/// The clicked button stays disabled until the parent sets Index or ItemsCount, which
		/// recomputes every state. Until then, a second click cannot raise the event again. The
		/// cast requires the sender to be a ToolStripButton. The event's sender is the control, not
		/// the button.
		/// </summary>
		private void tsbFirst_Click(object sender, EventArgs e)
		{	
			((ToolStripButton)sender).Enabled = false;
			
			if ( this.OnFirstItemClick != null )
				this.OnFirstItemClick( this, new EventArgs() );
		}

		/// <summary>
		/// Gives the parent access to the right-aligned label, whose text this class never changes
		/// after InitializeComponent.
		/// </summary>
		public ToolStripLabel TxBox
		{
			get { return txBox; }
		}

		private void tsbPrev_Click(object sender, EventArgs e)
		{
			((ToolStripButton)sender).Enabled = false;
			
			if ( this.OnPrevItemClick != null )
				this.OnPrevItemClick( this, new EventArgs() );
		}

		private void tsbNext_Click(object sender, EventArgs e)
		{
			((ToolStripButton)sender).Enabled = false;
			
			if ( this.OnNextItemClick != null )
				this.OnNextItemClick( this, new EventArgs() );
		}

		private void tsbLast_Click(object sender, EventArgs e)
		{
			((ToolStripButton)sender).Enabled = false;
			
			if ( this.OnLastItemClick != null )
				this.OnLastItemClick( this, new EventArgs() );
		}

		/// <summary>
		/// Top-row digits, numpad digits and Backspace clear the flag. Every other key sets it, so
		/// its character, if it has one, is dropped in KeyPress.
		/// </summary>
		private void tsbItemNo_KeyDown(object sender, KeyEventArgs e)
		{
            this.nonNumberEntered = false;
			if ( ((e.KeyCode < Keys.D0) || (e.KeyCode > Keys.D9)) &&
				 ((e.KeyCode < Keys.NumPad0) || (e.KeyCode > Keys.NumPad9)) )
                if (e.KeyCode != Keys.Back)
                {
				    this.nonNumberEntered = true;
                }
		}

		private void tsbItemNo_KeyPress(object sender, KeyPressEventArgs e)
		{
            if (this.nonNumberEntered)
				e.Handled = true;
		}

		/// <summary>
		/// Pressing Enter is the only way to commit a typed number. Leaving the box does not apply
		/// the text.
		/// </summary>
		private void tsRecords_OnEnterPress(object sender, EventArgs e)
		{
			this.UpdateIndex();
		}	
	
		public Color GetBackGround()
		{
			return this.tsRecords.BackColor;
		}

		/// <summary>
		/// Text that is not a number leaves index as it was. Otherwise the value is clamped to the
		/// range 0 to itemsCount - 1. With 10 items, "0" becomes 0 and "999" becomes 9. With no
		/// items the result is -1. OnIndexChanged fires only when the value actually changes.
		/// </summary>
		private void UpdateIndex()
		{
			int	value = 0;
			
			// Spaces are removed and thousands separators are allowed in the current culture.
			// Under a comma-grouping culture, "1,235" parses to 1235 and then becomes index 1234.
			// The box accepts at most 6 characters.
			if ( int.TryParse(this.tsbItemNo.Text.Replace(" ", ""), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value))
			{
				value--;
                if (value < 0)
                    value = 0;

                // With itemsCount 0, "5" becomes 4, then 0, and then -1, because this upper clamp
                // runs after the lower one.
                if (value > this.itemsCount - 1)
                    value = this.itemsCount - 1;

				// Without a subscriber, index is still updated, just silently.
				if (value != this.index && this.OnIndexChanged != null)
				{
					this.index = value;
					this.OnIndexChanged(this, new IndexChangedEventArgs(this.index));
				}
				else
					this.index = value;
			}

			// Always rewrites the box from index, so rejected text is replaced.
			this.UpdateButtonStates();
		}

        private void txBox_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// ctxMenu is the strip's ContextMenuStrip, so the menu opens when the user right-clicks
        /// anywhere on the toolbar. The item only raises OnCopyUID, and the subscriber does the
        /// copying.
        /// </summary>
        private void menuItemCopyUID_Click(object sender, EventArgs e)
        {
            if (this.OnCopyUID != null)
                this.OnCopyUID(this, EventArgs.Empty);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordsToolbarControl));
            this.tsRecords = new Quaretix.InShop.Designer.GUI.Components.EnterToolStrip();
            this.tsbFirst = new System.Windows.Forms.ToolStripButton();
            this.tsbPrev = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbItemNo = new System.Windows.Forms.ToolStripTextBox();
            this.tslItemsCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.tsbLast = new System.Windows.Forms.ToolStripButton();
            this.txBox = new System.Windows.Forms.ToolStripLabel();
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCopyUID = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRecords.SuspendLayout();
            this.ctxMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsRecords
            // 
            this.tsRecords.AutoSize = false;
            this.tsRecords.ContextMenuStrip = this.ctxMenu;
            this.tsRecords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsRecords.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsRecords.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFirst,
            this.tsbPrev,
            this.toolStripSeparator1,
            this.tsbItemNo,
            this.tslItemsCount,
            this.toolStripSeparator2,
            this.tsbNext,
            this.tsbLast,
            this.txBox});
            this.tsRecords.Location = new System.Drawing.Point(0, 0);
            this.tsRecords.Name = "tsRecords";
            this.tsRecords.Size = new System.Drawing.Size(849, 25);
            this.tsRecords.TabIndex = 5;
            this.tsRecords.Text = "toolStrip1";
            this.tsRecords.OnEnterPress += new System.EventHandler(this.tsRecords_OnEnterPress);
            // 
            // tsbFirst
            // 
            this.tsbFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFirst.Image = ((System.Drawing.Image)(resources.GetObject("tsbFirst.Image")));
            this.tsbFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFirst.Name = "tsbFirst";
            this.tsbFirst.Size = new System.Drawing.Size(23, 22);
            this.tsbFirst.Click += new System.EventHandler(this.tsbFirst_Click);
            // 
            // tsbPrev
            // 
            this.tsbPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrev.Image = ((System.Drawing.Image)(resources.GetObject("tsbPrev.Image")));
            this.tsbPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrev.Name = "tsbPrev";
            this.tsbPrev.Size = new System.Drawing.Size(23, 22);
            this.tsbPrev.Click += new System.EventHandler(this.tsbPrev_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbItemNo
            // 
            this.tsbItemNo.MaxLength = 6;
            this.tsbItemNo.Name = "tsbItemNo";
            this.tsbItemNo.Size = new System.Drawing.Size(40, 25);
            this.tsbItemNo.Text = "0";
            this.tsbItemNo.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tsbItemNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsbItemNo_KeyDown);
            this.tsbItemNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tsbItemNo_KeyPress);
            // 
            // tslItemsCount
            // 
            this.tslItemsCount.Name = "tslItemsCount";
            this.tslItemsCount.Size = new System.Drawing.Size(33, 22);
            this.tslItemsCount.Text = "z 200";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbNext
            // 
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNext.Image = ((System.Drawing.Image)(resources.GetObject("tsbNext.Image")));
            this.tsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Size = new System.Drawing.Size(23, 22);
            this.tsbNext.Click += new System.EventHandler(this.tsbNext_Click);
            // 
            // tsbLast
            // 
            this.tsbLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLast.Image = ((System.Drawing.Image)(resources.GetObject("tsbLast.Image")));
            this.tsbLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLast.Name = "tsbLast";
            this.tsbLast.Size = new System.Drawing.Size(23, 22);
            this.tsbLast.Click += new System.EventHandler(this.tsbLast_Click);
            // 
            // txBox
            // 
            this.txBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.txBox.Name = "txBox";
            this.txBox.Size = new System.Drawing.Size(86, 22);
            this.txBox.Text = "toolStripLabel1";
            this.txBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.txBox_MouseMove);
            // 
            // ctxMenu
            // 
            this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCopyUID});
            this.ctxMenu.Name = "ctxMenu";
            this.ctxMenu.Size = new System.Drawing.Size(221, 48);
            // 
            // menuItemCopyUID
            // 
            this.menuItemCopyUID.Name = "menuItemCopyUID";
            this.menuItemCopyUID.Size = new System.Drawing.Size(220, 22);
            this.menuItemCopyUID.Text = "Zkopírovat UID do schránky";
            this.menuItemCopyUID.Click += new System.EventHandler(this.menuItemCopyUID_Click);
            // 
            // RecordsToolbarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tsRecords);
            this.Name = "RecordsToolbarControl";
            this.Size = new System.Drawing.Size(849, 25);
            this.tsRecords.ResumeLayout(false);
            this.tsRecords.PerformLayout();
            this.ctxMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}

    /// <summary>
    /// Lets the record control hear Enter, which reaches the strip through ProcessDialogKey rather
    /// than through an ordinary key event.
    /// </summary>
    public class EnterToolStrip : ToolStrip
    {
        public event EventHandler OnEnterPress;

        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            // The match is exact, so Enter pressed together with a modifier such as Shift or Ctrl
            // produces a different keyData value and raises nothing.
            if (keyData == Keys.Enter)
            {
                if (this.OnEnterPress != null)
                    this.OnEnterPress(this, new EventArgs());
            }

            // Enter is still passed to base after OnEnterPress, so default processing continues.
            return base.ProcessDialogKey(keyData);
        }

    }
}
