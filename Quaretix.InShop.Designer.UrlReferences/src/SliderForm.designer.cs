using System.Drawing;
using System.Windows.Forms;
namespace Quaretix.InShop.Designer.UrlReferences
{
	partial class SliderForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		Modules.DesignerInfrastructure _infrastructure;

		System.Windows.Forms.Panel pHolder;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private Slider slider;
		private Quaretix.InShop.Designer.GUI.Components.AVThickPanel pSliderHeader;
		private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel1;
		private Splitter splitter1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel pnlBottom;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pHolder = new System.Windows.Forms.Panel();
			this.slider = new Quaretix.InShop.Designer.UrlReferences.Slider();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
			this.pSliderHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.pHolder.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pHolder
			// 
			this.pHolder.Controls.Add( this.slider );
			this.pHolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pHolder.Location = new System.Drawing.Point( 0, 25 );
			this.pHolder.Margin = new System.Windows.Forms.Padding( 3, 3, 3, 10 );
			this.pHolder.Name = "pHolder";
			this.pHolder.Size = new System.Drawing.Size( 549, 491 );
			this.pHolder.TabIndex = 0;
			// 
			// slider
			// 
			this.slider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.slider.Location = new System.Drawing.Point( 0, 0 );
			this.slider.Name = "slider";
			this.slider.Padding = new System.Windows.Forms.Padding( 10, 0, 10, 0 );
			this.slider.Size = new System.Drawing.Size( 549, 491 );
			this.slider.TabIndex = 0;
			this.slider.Load += new System.EventHandler( this.slider_Load );
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 643, 9 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 107, 23 );
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Storno";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point( 513, 9 );
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size( 107, 23 );
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point( 546, 25 );
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size( 3, 491 );
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// infoPanel1
			// 
			this.infoPanel1.AutoHide = false;
			this.infoPanel1.BackgroundImageEnabled = true;
			this.infoPanel1.DefaultParagraphBottomMargin = 10F;
			this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.infoPanel1.HelpTopic = null;
			this.infoPanel1.LanguageManager = null;
			this.infoPanel1.Location = new System.Drawing.Point( 549, 25 );
			this.infoPanel1.Name = "infoPanel1";
			this.infoPanel1.Owner = null;
			this.infoPanel1.ResourceManager = null;
			this.infoPanel1.ShowButtonContainer = this.pSliderHeader;
			this.infoPanel1.Size = new System.Drawing.Size( 228, 491 );
			this.infoPanel1.TabIndex = 4;
			this.infoPanel1.CloseClicked += new System.EventHandler( this.infoPanel1_CloseClicked );
			// 
			// pSliderHeader
			// 
			this.pSliderHeader.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pSliderHeader.BackgroundImageEnabled = false;
			this.pSliderHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.pSliderHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.pSliderHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.pSliderHeader.DoubleBufferedEnabled = true;
			this.pSliderHeader.DrawBottomLine = true;
			this.pSliderHeader.DrawGradient = false;
			this.pSliderHeader.DrawLeftLine = true;
			this.pSliderHeader.DrawRightLine = true;
			this.pSliderHeader.DrawTopLine = true;
			this.pSliderHeader.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Bold );
			this.pSliderHeader.ForeColor = System.Drawing.Color.White;
			this.pSliderHeader.FrameBottomColor = System.Drawing.Color.Gray;
			this.pSliderHeader.FrameLeftColor = System.Drawing.Color.Gray;
			this.pSliderHeader.FrameRightColor = System.Drawing.Color.Gray;
			this.pSliderHeader.FrameTopColor = System.Drawing.Color.Gray;
			this.pSliderHeader.GradientAngle = 90F;
			this.pSliderHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.pSliderHeader.Image = null;
			this.pSliderHeader.ImageXPos = 4;
			this.pSliderHeader.ImageYPos = 3;
			this.pSliderHeader.InnerMargin = new System.Windows.Forms.Padding( 0 );
			this.pSliderHeader.Location = new System.Drawing.Point( 0, 0 );
			this.pSliderHeader.Name = "pSliderHeader";
			this.pSliderHeader.Size = new System.Drawing.Size( 777, 25 );
			this.pSliderHeader.TabIndex = 3;
			this.pSliderHeader.Text = "Nastavení slideru";
			this.pSliderHeader.TextMargin = new System.Windows.Forms.Padding( 0 );
			this.pSliderHeader.ThemesEnabled = true;
			this.pSliderHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add( this.btnOK );
			this.pnlBottom.Controls.Add( this.btnCancel );
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point( 0, 516 );
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size( 777, 38 );
			this.pnlBottom.TabIndex = 6;
			// 
			// SliderForm
			// 
			this.AcceptButton = this.btnOK;
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size( 777, 554 );
			this.Controls.Add( this.splitter1 );
			this.Controls.Add( this.pHolder );
			this.Controls.Add( this.infoPanel1 );
			this.Controls.Add( this.pSliderHeader );
			this.Controls.Add( this.pnlBottom );
			this.MinimumSize = new System.Drawing.Size( 580, 578 );
			this.Name = "SliderForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "SliderForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.SliderForm_FormClosing );
			this.pHolder.ResumeLayout( false );
			this.pnlBottom.ResumeLayout( false );
			this.ResumeLayout( false );

		}

		#endregion
	}
}
