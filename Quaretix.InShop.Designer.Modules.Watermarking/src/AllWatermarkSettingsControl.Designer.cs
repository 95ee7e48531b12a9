using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules.Watermarking;

namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    partial class AllWatermarkSettingsControl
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

        private void InitializeComponent()
        {
            WatermarkSetting watermarkSetting1 = new WatermarkSetting();
            WatermarkSetting watermarkSetting2 = new WatermarkSetting();
            WatermarkSetting watermarkSetting3 = new WatermarkSetting();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.settingControl1 = new SingleSettingControl();
            this.info1 = new WarningPanel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.settingControl2 = new SingleSettingControl();
            this.info2 = new WarningPanel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.settingControl3 = new SingleSettingControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSmallWidthPixel = new System.Windows.Forms.Label();
            this.numSmallWidth = new System.Windows.Forms.NumericUpDown();
            this.chkUseSmallSetting = new System.Windows.Forms.CheckBox();
            this.info3 = new WarningPanel();
            this.mkToolTip1 = new MKToolTip();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(778, 529);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.settingControl1);
            this.tabPage1.Controls.Add(this.info1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(770, 503);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Velké obrázky";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // settingControl1
            // 
            this.settingControl1.CheckEnabledText = "Označování povoleno";
            this.settingControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingControl1.Infrastructure = null;
            this.settingControl1.IsShowing = true;
            this.settingControl1.Location = new System.Drawing.Point(3, 48);
            this.settingControl1.Name = "settingControl1";
            this.settingControl1.OriginalChangedFields = null;
            this.settingControl1.ParentSetting = null;
            this.settingControl1.PreviewFile = null;
            this.settingControl1.PreviewVisible = true;
            this.settingControl1.Size = new System.Drawing.Size(764, 452);
            this.settingControl1.TabIndex = 0;
            this.settingControl1.TextCheckVisible = false;
            watermarkSetting1.AdjustColorToBackground = true;
            watermarkSetting1.Bold = true;
            watermarkSetting1.DropShadow = false;
            watermarkSetting1.DropShadowStrength = ShadowStrength.weak;
            watermarkSetting1.DropShadowWidth = 2F;
            watermarkSetting1.EmbossWidth = 1.5F;
            watermarkSetting1.Enabled = true;
            watermarkSetting1.FontFamily = "Arial";
            watermarkSetting1.Italic = false;
            watermarkSetting1.LogoAutoSize = false;
            watermarkSetting1.LogoEffect = Effect.transparency;
            watermarkSetting1.LogoEmbossStrength = ShadowStrength.weak;
            watermarkSetting1.LogoPosition = PositionEnum.center;
            watermarkSetting1.LogoRotation = 0;
            watermarkSetting1.LogoTransparency = 0;
            watermarkSetting1.LogoWidth = -1;
            watermarkSetting1.LogoWidthRel = 20;
            watermarkSetting1.Margin = 10;
            watermarkSetting1.ShadowColor = System.Drawing.Color.Black;
            watermarkSetting1.ShadowTransparency = 50;
            watermarkSetting1.Text = "";
            watermarkSetting1.TextAutoSize = true;
            watermarkSetting1.TextColor = System.Drawing.Color.FromArgb(200, 200, 200);
            watermarkSetting1.TextEffect = Effect.transparency;
            watermarkSetting1.TextEmbossStrength = ShadowStrength.weak;
            watermarkSetting1.TextOutlineColor = System.Drawing.Color.WhiteSmoke;
            watermarkSetting1.TextOutlineEnabled = false;
            watermarkSetting1.TextOutlineStrength = OutlineStrength.normal;
            watermarkSetting1.TextOutlineTransparency = OutlineTransparency.verytransparent;
            watermarkSetting1.TextOutlineWidth = 0.5F;
            watermarkSetting1.TextPosition = PositionEnum.center;
            watermarkSetting1.TextRotation = 0;
            watermarkSetting1.TextSize = 24F;
            watermarkSetting1.TextTransparency = 50;
            watermarkSetting1.TextWidthRel = 80;
            watermarkSetting1.UseDomainNameAsText = true;
            watermarkSetting1.UseLogo = false;
            watermarkSetting1.UseText = true;
            this.settingControl1.WatermarkSetting = watermarkSetting1;
            this.settingControl1.OnValueChange += new System.EventHandler<SingleSettingControl.ValueChangeEventArgs>(this.singleSettingControl1_OnValueChange);
            // 
            // info1
            // 
            this.info1.AutoHide = true;
            this.info1.BackgroundColorEnd = System.Drawing.Color.White;
            this.info1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.info1.Dock = System.Windows.Forms.DockStyle.Top;
            this.info1.FrameColor = System.Drawing.Color.Silver;
            this.info1.Location = new System.Drawing.Point(3, 3);
            this.info1.Name = "info1";
            this.info1.Padding = new System.Windows.Forms.Padding(2);
            this.info1.SelectedIndex = -1;
            this.info1.Size = new System.Drawing.Size(764, 45);
            this.info1.SoundForInfoEnabled = false;
            this.info1.SoundForLightWarningEnabled = false;
            this.info1.SoundsEnabled = false;
            this.info1.Style = WarningPanelStyle.Normal;
            this.info1.TabIndex = 1;
            this.info1.TextColor = System.Drawing.SystemColors.InfoText;
            this.info1.TextStyle = System.Drawing.FontStyle.Regular;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.settingControl2);
            this.tabPage2.Controls.Add(this.info2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(770, 503);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Náhledy";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // settingControl2
            // 
            this.settingControl2.CheckEnabledText = "Označování povoleno";
            this.settingControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingControl2.Infrastructure = null;
            this.settingControl2.IsShowing = true;
            this.settingControl2.Location = new System.Drawing.Point(3, 48);
            this.settingControl2.Name = "settingControl2";
            this.settingControl2.OriginalChangedFields = null;
            this.settingControl2.ParentSetting = null;
            this.settingControl2.PreviewFile = null;
            this.settingControl2.PreviewVisible = true;
            this.settingControl2.Size = new System.Drawing.Size(764, 452);
            this.settingControl2.TabIndex = 1;
            this.settingControl2.TextCheckVisible = false;
            watermarkSetting2.AdjustColorToBackground = true;
            watermarkSetting2.Bold = true;
            watermarkSetting2.DropShadow = false;
            watermarkSetting2.DropShadowStrength = ShadowStrength.weak;
            watermarkSetting2.DropShadowWidth = 2F;
            watermarkSetting2.EmbossWidth = 1.5F;
            watermarkSetting2.Enabled = true;
            watermarkSetting2.FontFamily = "Arial";
            watermarkSetting2.Italic = false;
            watermarkSetting2.LogoAutoSize = false;
            watermarkSetting2.LogoEffect = Effect.transparency;
            watermarkSetting2.LogoEmbossStrength = ShadowStrength.weak;
            watermarkSetting2.LogoPosition = PositionEnum.center;
            watermarkSetting2.LogoRotation = 0;
            watermarkSetting2.LogoTransparency = 0;
            watermarkSetting2.LogoWidth = -1;
            watermarkSetting2.LogoWidthRel = 20;
            watermarkSetting2.Margin = 10;
            watermarkSetting2.ShadowColor = System.Drawing.Color.Black;
            watermarkSetting2.ShadowTransparency = 50;
            watermarkSetting2.Text = "";
            watermarkSetting2.TextAutoSize = true;
            watermarkSetting2.TextColor = System.Drawing.Color.FromArgb(200, 200, 200);
            watermarkSetting2.TextEffect = Effect.transparency;
            watermarkSetting2.TextEmbossStrength = ShadowStrength.weak;
            watermarkSetting2.TextOutlineColor = System.Drawing.Color.WhiteSmoke;
            watermarkSetting2.TextOutlineEnabled = false;
            watermarkSetting2.TextOutlineStrength = OutlineStrength.normal;
            watermarkSetting2.TextOutlineTransparency = OutlineTransparency.verytransparent;
            watermarkSetting2.TextOutlineWidth = 0.5F;
            watermarkSetting2.TextPosition = PositionEnum.center;
            watermarkSetting2.TextRotation = 0;
            watermarkSetting2.TextSize = 24F;
            watermarkSetting2.TextTransparency = 50;
            watermarkSetting2.TextWidthRel = 80;
            watermarkSetting2.UseDomainNameAsText = true;
            watermarkSetting2.UseLogo = false;
            watermarkSetting2.UseText = true;
            this.settingControl2.WatermarkSetting = watermarkSetting2;
            this.settingControl2.OnValueChange += new System.EventHandler<SingleSettingControl.ValueChangeEventArgs>(this.singleSettingControl2_OnValueChange);
            // 
            // info2
            // 
            this.info2.AutoHide = true;
            this.info2.BackgroundColorEnd = System.Drawing.Color.White;
            this.info2.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.info2.Dock = System.Windows.Forms.DockStyle.Top;
            this.info2.FrameColor = System.Drawing.Color.Silver;
            this.info2.Location = new System.Drawing.Point(3, 3);
            this.info2.Name = "info2";
            this.info2.Padding = new System.Windows.Forms.Padding(2);
            this.info2.SelectedIndex = -1;
            this.info2.Size = new System.Drawing.Size(764, 45);
            this.info2.SoundForInfoEnabled = false;
            this.info2.SoundForLightWarningEnabled = false;
            this.info2.SoundsEnabled = false;
            this.info2.Style = WarningPanelStyle.Normal;
            this.info2.TabIndex = 2;
            this.info2.TextColor = System.Drawing.SystemColors.InfoText;
            this.info2.TextStyle = System.Drawing.FontStyle.Regular;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.settingControl3);
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.info3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(770, 503);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Příliš malé obrázky";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // settingControl3
            // 
            this.settingControl3.CheckEnabledText = "Označování povoleno";
            this.settingControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingControl3.Infrastructure = null;
            this.settingControl3.IsShowing = true;
            this.settingControl3.Location = new System.Drawing.Point(3, 87);
            this.settingControl3.Name = "settingControl3";
            this.settingControl3.OriginalChangedFields = null;
            this.settingControl3.ParentSetting = null;
            this.settingControl3.PreviewFile = null;
            this.settingControl3.PreviewVisible = true;
            this.settingControl3.Size = new System.Drawing.Size(764, 413);
            this.settingControl3.TabIndex = 1;
            this.settingControl3.TextCheckVisible = false;
            watermarkSetting3.AdjustColorToBackground = true;
            watermarkSetting3.Bold = true;
            watermarkSetting3.DropShadow = false;
            watermarkSetting3.DropShadowStrength = ShadowStrength.weak;
            watermarkSetting3.DropShadowWidth = 2F;
            watermarkSetting3.EmbossWidth = 1.5F;
            watermarkSetting3.Enabled = true;
            watermarkSetting3.FontFamily = "Arial";
            watermarkSetting3.Italic = false;
            watermarkSetting3.LogoAutoSize = false;
            watermarkSetting3.LogoEffect = Effect.transparency;
            watermarkSetting3.LogoEmbossStrength = ShadowStrength.weak;
            watermarkSetting3.LogoPosition = PositionEnum.center;
            watermarkSetting3.LogoRotation = 0;
            watermarkSetting3.LogoTransparency = 0;
            watermarkSetting3.LogoWidth = -1;
            watermarkSetting3.LogoWidthRel = 20;
            watermarkSetting3.Margin = 10;
            watermarkSetting3.ShadowColor = System.Drawing.Color.Black;
            watermarkSetting3.ShadowTransparency = 50;
            watermarkSetting3.Text = "";
            watermarkSetting3.TextAutoSize = true;
            watermarkSetting3.TextColor = System.Drawing.Color.FromArgb(200, 200, 200);
            watermarkSetting3.TextEffect = Effect.transparency;
            watermarkSetting3.TextEmbossStrength = ShadowStrength.weak;
            watermarkSetting3.TextOutlineColor = System.Drawing.Color.WhiteSmoke;
            watermarkSetting3.TextOutlineEnabled = false;
            watermarkSetting3.TextOutlineStrength = OutlineStrength.normal;
            watermarkSetting3.TextOutlineTransparency = OutlineTransparency.verytransparent;
            watermarkSetting3.TextOutlineWidth = 0.5F;
            watermarkSetting3.TextPosition = PositionEnum.center;
            watermarkSetting3.TextRotation = 0;
            watermarkSetting3.TextSize = 24F;
            watermarkSetting3.TextTransparency = 50;
            watermarkSetting3.TextWidthRel = 80;
            watermarkSetting3.UseDomainNameAsText = true;
            watermarkSetting3.UseLogo = false;
            watermarkSetting3.UseText = true;
            this.settingControl3.WatermarkSetting = watermarkSetting3;
            this.settingControl3.Load += new System.EventHandler(this.singleSettingControl3_Load);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblSmallWidthPixel);
            this.panel1.Controls.Add(this.numSmallWidth);
            this.panel1.Controls.Add(this.chkUseSmallSetting);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(764, 39);
            this.panel1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point(17, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(725, 1);
            this.label2.TabIndex = 26;
            this.label2.Text = "label2";
            // 
            // lblSmallWidthPixel
            // 
            this.lblSmallWidthPixel.AutoSize = true;
            this.lblSmallWidthPixel.Location = new System.Drawing.Point(352, 19);
            this.lblSmallWidthPixel.Name = "lblSmallWidthPixel";
            this.lblSmallWidthPixel.Size = new System.Drawing.Size(34, 13);
            this.lblSmallWidthPixel.TabIndex = 25;
            this.lblSmallWidthPixel.Text = "pixelů";
            // 
            // numSmallWidth
            // 
            this.numSmallWidth.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numSmallWidth.Location = new System.Drawing.Point(296, 15);
            this.numSmallWidth.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numSmallWidth.Name = "numSmallWidth";
            this.numSmallWidth.Size = new System.Drawing.Size(50, 20);
            this.numSmallWidth.TabIndex = 24;
            this.numSmallWidth.ValueChanged += new System.EventHandler(this.numSmallWidth_ValueChanged);
            // 
            // chkUseSmallSetting
            // 
            this.chkUseSmallSetting.AutoSize = true;
            this.chkUseSmallSetting.Location = new System.Drawing.Point(16, 18);
            this.chkUseSmallSetting.Name = "chkUseSmallSetting";
            this.chkUseSmallSetting.Size = new System.Drawing.Size(263, 17);
            this.chkUseSmallSetting.TabIndex = 0;
            this.chkUseSmallSetting.Text = "Použít nastavení pro obrázky s šířkou menší než:";
            this.chkUseSmallSetting.UseVisualStyleBackColor = true;
            this.chkUseSmallSetting.CheckedChanged += new System.EventHandler(this.chkUseSmallSetting_CheckedChanged);
            // 
            // info3
            // 
            this.info3.AutoHide = true;
            this.info3.BackgroundColorEnd = System.Drawing.Color.White;
            this.info3.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.info3.Dock = System.Windows.Forms.DockStyle.Top;
            this.info3.FrameColor = System.Drawing.Color.Silver;
            this.info3.Location = new System.Drawing.Point(3, 3);
            this.info3.Name = "info3";
            this.info3.Padding = new System.Windows.Forms.Padding(2);
            this.info3.SelectedIndex = -1;
            this.info3.Size = new System.Drawing.Size(764, 45);
            this.info3.SoundForInfoEnabled = false;
            this.info3.SoundForLightWarningEnabled = false;
            this.info3.SoundsEnabled = false;
            this.info3.Style = WarningPanelStyle.Normal;
            this.info3.TabIndex = 3;
            this.info3.TextColor = System.Drawing.SystemColors.InfoText;
            this.info3.TextStyle = System.Drawing.FontStyle.Regular;
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            // 
            // AllWatermarkSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "AllWatermarkSettingsControl";
            this.Size = new System.Drawing.Size(778, 529);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallWidth)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private SingleSettingControl settingControl1;
        private SingleSettingControl settingControl2;
        private System.Windows.Forms.TabPage tabPage3;
        private SingleSettingControl settingControl3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkUseSmallSetting;
        private System.Windows.Forms.Label lblSmallWidthPixel;
        private System.Windows.Forms.NumericUpDown numSmallWidth;
        private WarningPanel info1;
        private WarningPanel info2;
        private WarningPanel info3;
        private System.Windows.Forms.Label label2;
        private MKToolTip mkToolTip1;
    }
}
