using Quaretix.InShop.Designer.GUI.Components;
using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    partial class ModuleControl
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlClientArea = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tcDiscussion = new System.Windows.Forms.TabControl();
            this.tpdisc = new System.Windows.Forms.TabPage();
            this.tbBook = new System.Windows.Forms.TabPage();
            this.pnlSpacer = new System.Windows.Forms.Panel();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.lblHeaderSubtitle = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.tsScript = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.panel6 = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.avLabeledEdit6 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avLabeledEdit7 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avLabeledEdit8 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.checkBox13 = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.avLabeledEdit9 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.checkBox14 = new System.Windows.Forms.CheckBox();
            this.avLabeledEdit10 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.checkBox15 = new System.Windows.Forms.CheckBox();
            this.checkBox16 = new System.Windows.Forms.CheckBox();
            this.checkBox17 = new System.Windows.Forms.CheckBox();
            this.checkBox18 = new System.Windows.Forms.CheckBox();
            this.checkBox19 = new System.Windows.Forms.CheckBox();
            this.checkBox20 = new System.Windows.Forms.CheckBox();
            this.checkBox21 = new System.Windows.Forms.CheckBox();
            this.checkBox22 = new System.Windows.Forms.CheckBox();
            this.checkBox23 = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.checkBox24 = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlClientArea.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tcDiscussion.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.tsScript.SuspendLayout();
            this.panel6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(821, 543);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.pnlClientArea);
            this.panel2.Controls.Add(this.infoPanel1);
            this.panel2.Controls.Add(this.tsScript);
            this.panel2.Controls.Add(this.tpMain);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(819, 541);
            this.panel2.TabIndex = 0;
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.Controls.Add(this.panel4);
            this.pnlClientArea.Controls.Add(this.pnlSpacer);
            this.pnlClientArea.Controls.Add(this.panel3);
            this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientArea.Location = new System.Drawing.Point(0, 123);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Padding = new System.Windows.Forms.Padding(10);
            this.pnlClientArea.Size = new System.Drawing.Size(819, 418);
            this.pnlClientArea.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tcDiscussion);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(10, 62);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(799, 346);
            this.panel4.TabIndex = 7;
            // 
            // tcDiscussion
            // 
            this.tcDiscussion.Controls.Add(this.tpdisc);
            this.tcDiscussion.Controls.Add(this.tbBook);
            this.tcDiscussion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcDiscussion.Location = new System.Drawing.Point(0, 0);
            this.tcDiscussion.Name = "tcDiscussion";
            this.tcDiscussion.SelectedIndex = 0;
            this.tcDiscussion.Size = new System.Drawing.Size(799, 346);
            this.tcDiscussion.TabIndex = 0;
            // 
            // tpdisc
            // 
            this.tpdisc.Location = new System.Drawing.Point(4, 22);
            this.tpdisc.Name = "tpdisc";
            this.tpdisc.Padding = new System.Windows.Forms.Padding(3);
            this.tpdisc.Size = new System.Drawing.Size(791, 320);
            this.tpdisc.TabIndex = 0;
            this.tpdisc.Text = "Diskuse k výrobkům";
            this.tpdisc.UseVisualStyleBackColor = true;
            // 
            // tbBook
            // 
            this.tbBook.Location = new System.Drawing.Point(4, 22);
            this.tbBook.Name = "tbBook";
            this.tbBook.Padding = new System.Windows.Forms.Padding(3);
            this.tbBook.Size = new System.Drawing.Size(791, 320);
            this.tbBook.TabIndex = 1;
            this.tbBook.Text = "Návštěvní kniha";
            this.tbBook.UseVisualStyleBackColor = true;
            // 
            // pnlSpacer
            // 
            this.pnlSpacer.BackColor = System.Drawing.Color.Transparent;
            this.pnlSpacer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSpacer.Location = new System.Drawing.Point(10, 44);
            this.pnlSpacer.Name = "pnlSpacer";
            this.pnlSpacer.Size = new System.Drawing.Size(799, 18);
            this.pnlSpacer.TabIndex = 5;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = false;
            this.infoPanel1.DefaultParagraphBottomMargin = 10F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(0, 50);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = ((System.Windows.Forms.Panel)(this.tpMain));
            this.infoPanel1.Size = new System.Drawing.Size(819, 73);
            this.infoPanel1.TabIndex = 0;
            this.infoPanel1.VisibleChanged += new System.EventHandler(this.infoPanel1_VisibleChanged);
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpMain.BackgroundImageEnabled = false;
            this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpMain.Controls.Add(this.lblHeaderSubtitle);
            this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpMain.DoubleBufferedEnabled = true;
            this.tpMain.DrawBottomLine = true;
            this.tpMain.DrawGradient = false;
            this.tpMain.DrawLeftLine = false;
            this.tpMain.DrawRightLine = false;
            this.tpMain.DrawTopLine = false;
            this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpMain.ForeColor = System.Drawing.Color.White;
            this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
            this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
            this.tpMain.GradientAngle = 90F;
            this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpMain.Image = null;
            this.tpMain.ImageXPos = 4;
            this.tpMain.ImageYPos = 3;
            this.tpMain.Location = new System.Drawing.Point(0, 0);
            this.tpMain.Name = "tpMain";
            this.tpMain.Size = new System.Drawing.Size(819, 25);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "avThickPanel1";
            this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblHeaderSubtitle
            // 
            this.lblHeaderSubtitle.AutoSize = true;
            this.lblHeaderSubtitle.Font = new System.Drawing.Font("Arial", 12F);
            this.lblHeaderSubtitle.Location = new System.Drawing.Point(148, 4);
            this.lblHeaderSubtitle.Name = "lblHeaderSubtitle";
            this.lblHeaderSubtitle.Size = new System.Drawing.Size(50, 18);
            this.lblHeaderSubtitle.TabIndex = 1;
            this.lblHeaderSubtitle.Text = "label1";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pnlDescription);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(10, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(799, 34);
            this.panel3.TabIndex = 6;
            // 
            // pnlDescription
            // 
            this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
            this.pnlDescription.Controls.Add(this.lblTabDesc);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(0, 0);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Size = new System.Drawing.Size(799, 32);
            this.pnlDescription.TabIndex = 4;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(48, 0);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(751, 32);
            this.lblTabDesc.TabIndex = 3;
            this.lblTabDesc.Text = "Diskuse";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Image = ((System.Drawing.Image)(resources.GetObject("pbImage.Image")));
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(48, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImage.TabIndex = 2;
            this.pbImage.TabStop = false;
            // 
            // tsScript
            // 
            this.tsScript.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsScript.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges});
            this.tsScript.Location = new System.Drawing.Point(0, 25);
            this.tsScript.Name = "tsScript";
            this.tsScript.Size = new System.Drawing.Size(819, 25);
            this.tsScript.TabIndex = 1;
            this.tsScript.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.groupBox5);
            this.panel6.Controls.Add(this.groupBox6);
            this.panel6.Controls.Add(this.groupBox7);
            this.panel6.Controls.Add(this.groupBox8);
            this.panel6.Location = new System.Drawing.Point(6, 39);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(768, 343);
            this.panel6.TabIndex = 1;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.avLabeledEdit6);
            this.groupBox5.Controls.Add(this.avLabeledEdit7);
            this.groupBox5.Controls.Add(this.avLabeledEdit8);
            this.groupBox5.Controls.Add(this.checkBox13);
            this.groupBox5.Location = new System.Drawing.Point(12, 182);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(384, 139);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Emailová komunikace";
            // 
            // avLabeledEdit6
            // 
            this.avLabeledEdit6.AcceptsReturn = true;
            this.avLabeledEdit6.AcceptsTab = true;
            this.avLabeledEdit6.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit6.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avLabeledEdit6.LabelSpacing = 8;
            this.avLabeledEdit6.LabelText = "Emaily odesílat z adresy";
            this.avLabeledEdit6.Location = new System.Drawing.Point(124, 113);
            this.avLabeledEdit6.Name = "avLabeledEdit6";
            this.avLabeledEdit6.Size = new System.Drawing.Size(239, 20);
            this.avLabeledEdit6.TabIndex = 17;
            // 
            // avLabeledEdit7
            // 
            this.avLabeledEdit7.AcceptsReturn = true;
            this.avLabeledEdit7.AcceptsTab = true;
            this.avLabeledEdit7.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit7.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avLabeledEdit7.LabelSpacing = 8;
            this.avLabeledEdit7.LabelText = "Email administrátora";
            this.avLabeledEdit7.Location = new System.Drawing.Point(124, 87);
            this.avLabeledEdit7.Name = "avLabeledEdit7";
            this.avLabeledEdit7.Size = new System.Drawing.Size(239, 20);
            this.avLabeledEdit7.TabIndex = 15;
            // 
            // avLabeledEdit8
            // 
            this.avLabeledEdit8.AcceptsReturn = true;
            this.avLabeledEdit8.AcceptsTab = true;
            this.avLabeledEdit8.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit8.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avLabeledEdit8.LabelSpacing = 8;
            this.avLabeledEdit8.LabelText = "Na adresu";
            this.avLabeledEdit8.Location = new System.Drawing.Point(124, 42);
            this.avLabeledEdit8.Name = "avLabeledEdit8";
            this.avLabeledEdit8.Size = new System.Drawing.Size(239, 20);
            this.avLabeledEdit8.TabIndex = 13;
            // 
            // checkBox13
            // 
            this.checkBox13.AutoSize = true;
            this.checkBox13.Location = new System.Drawing.Point(6, 19);
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.Size = new System.Drawing.Size(209, 17);
            this.checkBox13.TabIndex = 12;
            this.checkBox13.Text = "Posílat upozornění na nový příspěvek";
            this.checkBox13.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.avLabeledEdit9);
            this.groupBox6.Controls.Add(this.checkBox14);
            this.groupBox6.Controls.Add(this.avLabeledEdit10);
            this.groupBox6.Controls.Add(this.checkBox15);
            this.groupBox6.Controls.Add(this.checkBox16);
            this.groupBox6.Controls.Add(this.checkBox17);
            this.groupBox6.Controls.Add(this.checkBox18);
            this.groupBox6.Controls.Add(this.checkBox19);
            this.groupBox6.Controls.Add(this.checkBox20);
            this.groupBox6.Controls.Add(this.checkBox21);
            this.groupBox6.Controls.Add(this.checkBox22);
            this.groupBox6.Controls.Add(this.checkBox23);
            this.groupBox6.Location = new System.Drawing.Point(402, 8);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(363, 313);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Kontrola vstupních údajů";
            // 
            // avLabeledEdit9
            // 
            this.avLabeledEdit9.AcceptsReturn = true;
            this.avLabeledEdit9.AcceptsTab = true;
            this.avLabeledEdit9.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit9.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avLabeledEdit9.LabelSpacing = 8;
            this.avLabeledEdit9.LabelText = "Název pole";
            this.avLabeledEdit9.Location = new System.Drawing.Point(109, 273);
            this.avLabeledEdit9.Name = "avLabeledEdit9";
            this.avLabeledEdit9.Size = new System.Drawing.Size(239, 20);
            this.avLabeledEdit9.TabIndex = 14;
            // 
            // checkBox14
            // 
            this.checkBox14.AutoSize = true;
            this.checkBox14.Location = new System.Drawing.Point(20, 250);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.Size = new System.Drawing.Size(83, 17);
            this.checkBox14.TabIndex = 13;
            this.checkBox14.Text = "Další pole 2";
            this.checkBox14.UseVisualStyleBackColor = true;
            // 
            // avLabeledEdit10
            // 
            this.avLabeledEdit10.AcceptsReturn = true;
            this.avLabeledEdit10.AcceptsTab = true;
            this.avLabeledEdit10.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit10.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avLabeledEdit10.LabelSpacing = 8;
            this.avLabeledEdit10.LabelText = "Název pole";
            this.avLabeledEdit10.Location = new System.Drawing.Point(108, 220);
            this.avLabeledEdit10.Name = "avLabeledEdit10";
            this.avLabeledEdit10.Size = new System.Drawing.Size(239, 20);
            this.avLabeledEdit10.TabIndex = 10;
            // 
            // checkBox15
            // 
            this.checkBox15.AutoSize = true;
            this.checkBox15.Location = new System.Drawing.Point(20, 204);
            this.checkBox15.Name = "checkBox15";
            this.checkBox15.Size = new System.Drawing.Size(86, 17);
            this.checkBox15.TabIndex = 9;
            this.checkBox15.Text = "Další pole 1 ";
            this.checkBox15.UseVisualStyleBackColor = true;
            // 
            // checkBox16
            // 
            this.checkBox16.AutoSize = true;
            this.checkBox16.Location = new System.Drawing.Point(46, 173);
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.Size = new System.Drawing.Size(150, 17);
            this.checkBox16.TabIndex = 8;
            this.checkBox16.Text = "Kontrolovat validitu adresy";
            this.checkBox16.UseVisualStyleBackColor = true;
            // 
            // checkBox17
            // 
            this.checkBox17.AutoSize = true;
            this.checkBox17.Location = new System.Drawing.Point(22, 150);
            this.checkBox17.Name = "checkBox17";
            this.checkBox17.Size = new System.Drawing.Size(147, 17);
            this.checkBox17.TabIndex = 7;
            this.checkBox17.Text = "Vyžadovat WWW adresu";
            this.checkBox17.UseVisualStyleBackColor = true;
            // 
            // checkBox18
            // 
            this.checkBox18.AutoSize = true;
            this.checkBox18.Location = new System.Drawing.Point(47, 131);
            this.checkBox18.Name = "checkBox18";
            this.checkBox18.Size = new System.Drawing.Size(149, 17);
            this.checkBox18.TabIndex = 6;
            this.checkBox18.Text = "Kontrolovat validitu emailu";
            this.checkBox18.UseVisualStyleBackColor = true;
            // 
            // checkBox19
            // 
            this.checkBox19.AutoSize = true;
            this.checkBox19.Location = new System.Drawing.Point(22, 112);
            this.checkBox19.Name = "checkBox19";
            this.checkBox19.Size = new System.Drawing.Size(103, 17);
            this.checkBox19.TabIndex = 5;
            this.checkBox19.Text = "Vyžadovat email";
            this.checkBox19.UseVisualStyleBackColor = true;
            // 
            // checkBox20
            // 
            this.checkBox20.AutoSize = true;
            this.checkBox20.Location = new System.Drawing.Point(22, 89);
            this.checkBox20.Name = "checkBox20";
            this.checkBox20.Size = new System.Drawing.Size(128, 17);
            this.checkBox20.TabIndex = 4;
            this.checkBox20.Tag = "v";
            this.checkBox20.Text = "Vyžadovat příspěvek";
            this.checkBox20.UseVisualStyleBackColor = true;
            // 
            // checkBox21
            // 
            this.checkBox21.AutoSize = true;
            this.checkBox21.Location = new System.Drawing.Point(22, 66);
            this.checkBox21.Name = "checkBox21";
            this.checkBox21.Size = new System.Drawing.Size(170, 17);
            this.checkBox21.TabIndex = 3;
            this.checkBox21.Text = "Vyžadovat předmět příspěvku";
            this.checkBox21.UseVisualStyleBackColor = true;
            // 
            // checkBox22
            // 
            this.checkBox22.AutoSize = true;
            this.checkBox22.Location = new System.Drawing.Point(22, 43);
            this.checkBox22.Name = "checkBox22";
            this.checkBox22.Size = new System.Drawing.Size(217, 17);
            this.checkBox22.TabIndex = 2;
            this.checkBox22.Text = "Vyžadovat vyplněné jméno přihlášeného";
            this.checkBox22.UseVisualStyleBackColor = true;
            // 
            // checkBox23
            // 
            this.checkBox23.AutoSize = true;
            this.checkBox23.Location = new System.Drawing.Point(22, 20);
            this.checkBox23.Name = "checkBox23";
            this.checkBox23.Size = new System.Drawing.Size(224, 17);
            this.checkBox23.TabIndex = 1;
            this.checkBox23.Text = "Zapnout antispamovou kontrolu (captcha)";
            this.checkBox23.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.radioButton3);
            this.groupBox7.Controls.Add(this.radioButton5);
            this.groupBox7.Controls.Add(this.radioButton8);
            this.groupBox7.Location = new System.Drawing.Point(12, 8);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(384, 90);
            this.groupBox7.TabIndex = 3;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Zobrazení a psaní  diskuzí";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(11, 42);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(212, 17);
            this.radioButton3.TabIndex = 4;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "Zobrazovat všem, psát až po přihlášení";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(11, 65);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(164, 17);
            this.radioButton5.TabIndex = 3;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "Zobrazovat jen registrovaným";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Location = new System.Drawing.Point(11, 19);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(168, 17);
            this.radioButton8.TabIndex = 0;
            this.radioButton8.TabStop = true;
            this.radioButton8.Text = "Zobrazovat všem zákazníkům";
            this.radioButton8.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.radioButton9);
            this.groupBox8.Controls.Add(this.radioButton10);
            this.groupBox8.Location = new System.Drawing.Point(12, 104);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(384, 72);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Možnost odpovídat na diskuzní přízpěvky";
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Location = new System.Drawing.Point(11, 42);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(104, 17);
            this.radioButton9.TabIndex = 1;
            this.radioButton9.TabStop = true;
            this.radioButton9.Text = "Jen administrátor";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Location = new System.Drawing.Point(11, 19);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Size = new System.Drawing.Size(87, 17);
            this.radioButton10.TabIndex = 0;
            this.radioButton10.TabStop = true;
            this.radioButton10.Text = "Bez omezení";
            this.radioButton10.UseVisualStyleBackColor = true;
            // 
            // checkBox24
            // 
            this.checkBox24.AutoSize = true;
            this.checkBox24.Location = new System.Drawing.Point(6, 16);
            this.checkBox24.Name = "checkBox24";
            this.checkBox24.Size = new System.Drawing.Size(155, 17);
            this.checkBox24.TabIndex = 0;
            this.checkBox24.Text = "Povolit diskuse k výrobkům";
            this.checkBox24.UseVisualStyleBackColor = true;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(821, 543);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlClientArea.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tcDiscussion.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.pnlDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.tsScript.ResumeLayout(false);
            this.tsScript.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DoubleBufferedPanel pnlClientArea;
        private System.Windows.Forms.Panel pnlSpacer;
        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.ToolStrip tsScript;
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private AVThickPanel tpMain;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TabControl tcDiscussion;
        private System.Windows.Forms.TabPage tpdisc;
        private System.Windows.Forms.TabPage tbBook;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.GroupBox groupBox5;
        private AVLabeledEdit avLabeledEdit6;
        private AVLabeledEdit avLabeledEdit7;
        private AVLabeledEdit avLabeledEdit8;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.GroupBox groupBox6;
        private AVLabeledEdit avLabeledEdit9;
        private System.Windows.Forms.CheckBox checkBox14;
        private AVLabeledEdit avLabeledEdit10;
        private System.Windows.Forms.CheckBox checkBox15;
        private System.Windows.Forms.CheckBox checkBox16;
        private System.Windows.Forms.CheckBox checkBox17;
        private System.Windows.Forms.CheckBox checkBox18;
        private System.Windows.Forms.CheckBox checkBox19;
        private System.Windows.Forms.CheckBox checkBox20;
        private System.Windows.Forms.CheckBox checkBox21;
        private System.Windows.Forms.CheckBox checkBox22;
        private System.Windows.Forms.CheckBox checkBox23;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.CheckBox checkBox24;
        private InfoPanel infoPanel1;
        private System.Windows.Forms.Label lblHeaderSubtitle;

    }
}
