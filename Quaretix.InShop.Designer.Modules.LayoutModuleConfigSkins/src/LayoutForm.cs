/*
 * Shows a borderless tool window whose multi-column list box offers a schema's layouts as
 * 100-pixel tiles, each an image plus a localized caption, and closes as soon as one is clicked.
 * InitForm must run before the form is shown: it stores the infrastructure and image list that the
 * owner-draw handler reads, fills the list and preselects the current layout. The caller reads
 * SelectedItem after a DialogResult of OK; Escape closes without setting OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules
{
	public class LayoutForm : Form
	{
		private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox lbLayouts;
		private ImageList images;
		private DesignerInfrastructure infrastructure = null;

		private System.ComponentModel.IContainer components = null;

		public LayoutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		public void InitForm(DesignerInfrastructure infrastructure, ImageList images, Schema selectedSchema, Nullable<Layout> selectedLayout) 
		{ 
			this.infrastructure = infrastructure;
			// Must follow the assignment above, since UpdateGui reads the language manager through
			// this field.
			UpdateGui(); 			
			
			this.images = images;
			// An explicit selectedLayout overrides the schema's own selection. With no schema and
			// no override the default Layout value is used, but then no items are added, so
			// nothing gets selected.
			Layout selectedId = selectedSchema != null ? selectedSchema.SelectedLayout : default(Layout);
			if(selectedLayout != null)
				selectedId = (Layout)selectedLayout;

			lbLayouts.BeginUpdate();
			try
			{ 
				lbLayouts.Items.Clear(); 				
				lbLayouts.DrawMode = DrawMode.OwnerDrawFixed;

				if (selectedSchema != null)
				{
					int selectedIndex= -1;
					// Items are the raw Layout values, and captions come only from the draw
					// handler. If an identifier appears twice, the last matching index wins.
					for (int i = 0; i <= selectedSchema.LayoutIdentifiers.Count - 1; i++)
					{
						if(selectedId == selectedSchema.LayoutIdentifiers[i]) 
							selectedIndex = i; 	

						lbLayouts.Items.Add(selectedSchema.LayoutIdentifiers[i]); 
					}

					// Setting SelectedIndex here does not close the form, because the closing
					// handler is wired to Click rather than to SelectedIndexChanged.
					if (selectedIndex > -1) 
						lbLayouts.SelectedIndex = selectedIndex; 
				}
			}
			finally
			{
				lbLayouts.EndUpdate();
			}
		}
		private void UpdateGui() 
		{
			Text = this.infrastructure.LanguageManager.GetString(2313); 
		}

		public object SelectedItem
		{ 
			get 
			{ 
				// Returns the selected Layout boxed as object, null when nothing is selected, or a
				// boxed -1 if the list box field was never created.
				if (this.lbLayouts != null) return lbLayouts.SelectedItem; 
				return -1; 
			} 
		}		

		/// <summary>
		/// Paints one tile in this order: background, image, translucent selection overlay,
		/// caption, focus rectangle. The order makes the overlay tint the image and keeps the text
		/// on top.
		/// </summary>
		private void lbLayouts_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				int imageIndex = 0;
				string text = string.Empty;	
				// Each layout maps to a caption string id and an image slot, so the image list
				// needs at least six images. An unlisted value keeps an empty caption and image 0.
				switch((Layout)lbLayouts.Items[e.Index])
				{ 
					case Quaretix.InShop.LayoutModule.Layout.Full:
						text = this.infrastructure.LanguageManager.GetString(1477);
						imageIndex = 0;
						break;
					case Quaretix.InShop.LayoutModule.Layout.TwoColumnsMirror:
						text = this.infrastructure.LanguageManager.GetString(1478);
						imageIndex = 1;
						break;
					case Quaretix.InShop.LayoutModule.Layout.Two70Column:
						text = this.infrastructure.LanguageManager.GetString(1479);
						imageIndex = 2;
						break;
					case Quaretix.InShop.LayoutModule.Layout.Two30Column:
						text = this.infrastructure.LanguageManager.GetString(1480);
						imageIndex = 3;
						break;
					case Quaretix.InShop.LayoutModule.Layout.Three:
						text = this.infrastructure.LanguageManager.GetString(1481);
						imageIndex = 4;
						break;
					case Quaretix.InShop.LayoutModule.Layout.Wide:
						text = this.infrastructure.LanguageManager.GetString(1482);
						imageIndex = 5;
						break;
				}

				// The image is inset 25 px from the left and 5 px from the top. For Two30Column
				// this draws image 3, the fourth in the list.
				e.Graphics.DrawImage(images.Images[imageIndex], e.Bounds.X + 25, e.Bounds.Y + 5); 				
						
				bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
				if (selected)
				{
					using (SolidBrush sb = new SolidBrush(Color.FromArgb(90, SystemColors.Highlight)))
					{
						// The overlay covers the 60 px image band and leaves 25 px on each side,
						// so a 130 px wide item gets an 80 px wide overlay.
						e.Graphics.FillRectangle(sb, new Rectangle(e.Bounds.X + 25, e.Bounds.Y + 5, e.Bounds.Width - 50, 60));
					}
				}

				// The caption band runs from 70 to 100 px down the 100 px item. Text is centred
				// and trimmed with an ellipsis when it is too wide.
				Rectangle  tb = new Rectangle(e.Bounds.X, e.Bounds.Y + 70, e.Bounds.Width, 30);
				using (StringFormat sf = new StringFormat())
				{
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Near;
					sf.Trimming = StringTrimming.EllipsisCharacter;

					if (selected)
					{
						using (Font boldFont = new Font(lbLayouts.Font, FontStyle.Bold))
						{
							e.Graphics.DrawString(text, boldFont, selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText, tb, sf);
						}
					}
					else
						e.Graphics.DrawString(text, this.lbLayouts.Font, selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText, tb, sf);
				}	
			}

			e.DrawFocusRectangle();
		}

		private void lbLayouts_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any click on the list closes the form with OK, and the caller then reads
			// SelectedItem.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void lbLayouts_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes without setting OK, so the caller should treat any other result as no
			// choice made.
			if (e.KeyCode == Keys.Escape) 
				this.Close();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbLayouts = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox();
			this.SuspendLayout();
			// 
			// lbLayouts
			// 
			this.lbLayouts.BackColor = System.Drawing.SystemColors.Window;
			this.lbLayouts.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lbLayouts.ColumnWidth = 130;
			this.lbLayouts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbLayouts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbLayouts.FormattingEnabled = true;
			this.lbLayouts.IntegralHeight = false;
			this.lbLayouts.ItemHeight = 100;
			this.lbLayouts.Location = new System.Drawing.Point(0, 0);
			this.lbLayouts.MultiColumn = true;
			this.lbLayouts.Name = "lbLayouts";
			this.lbLayouts.Size = new System.Drawing.Size(658, 141);
			this.lbLayouts.TabIndex = 1;
			this.lbLayouts.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbLayouts_DrawItem);
			this.lbLayouts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbLayouts_KeyDown);
			this.lbLayouts.Click += new System.EventHandler(this.lbLayouts_SelectedIndexChanged);
			// 
			// LayoutForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(658, 141);
			this.Controls.Add(this.lbLayouts);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LayoutForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "LayoutForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
