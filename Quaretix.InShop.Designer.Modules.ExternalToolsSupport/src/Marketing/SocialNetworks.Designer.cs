namespace Quaretix.InShop.Designer.Modules.Marketing
{
    partial class SocialNetworks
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SocialNetworks));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbControl = new System.Windows.Forms.TabControl();
            this.tpFacebookProfile = new System.Windows.Forms.TabPage();
            this.pnProfile = new System.Windows.Forms.Panel();
            this.hlpShowFaceobbokProfile = new System.Windows.Forms.PictureBox();
            this.chbShowProfile = new System.Windows.Forms.CheckBox();
            this.pnFaceobookProfile = new System.Windows.Forms.Panel();
            this.hlpProfilePosition = new System.Windows.Forms.PictureBox();
            this.hlpFacebookLink = new System.Windows.Forms.PictureBox();
            this.wbThumbnail = new System.Windows.Forms.WebBrowser();
            this.lThumbProfile = new System.Windows.Forms.Label();
            this.gbShowProfileSkin = new System.Windows.Forms.GroupBox();
            this.hlpCustomSkin = new System.Windows.Forms.PictureBox();
            this.hlpWithFaces = new System.Windows.Forms.PictureBox();
            this.hlpStandardBox = new System.Windows.Forms.PictureBox();
            this.rbWithFaces = new System.Windows.Forms.RadioButton();
            this.rbStandardSkin = new System.Windows.Forms.RadioButton();
            this.rbCustomSkin = new System.Windows.Forms.RadioButton();
            this.txCustomSkinCode = new System.Windows.Forms.TextBox();
            this.lPosition = new System.Windows.Forms.Label();
            this.cbPosition = new Quaretix.InShop.Designer.GUI.Components.AVComboBox();
            this.eProfileUrl = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.infoPanelProfile = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tbILikeBox = new System.Windows.Forms.TabPage();
            this.pnLikeThis = new System.Windows.Forms.Panel();
            this.pnLikeSett = new System.Windows.Forms.Panel();
            this.rbStandardLike = new System.Windows.Forms.RadioButton();
            this.hlpShowStandardButtons = new System.Windows.Forms.PictureBox();
            this.hlpCustomLike = new System.Windows.Forms.PictureBox();
            this.pStandardLike = new System.Windows.Forms.Panel();
            this.chbLikeFacebook = new System.Windows.Forms.CheckBox();
            this.chbLikeTweet = new System.Windows.Forms.CheckBox();
            this.chbLikeGoogle = new System.Windows.Forms.CheckBox();
            this.rbCustomLike = new System.Windows.Forms.RadioButton();
            this.txCustomLikeCode = new System.Windows.Forms.TextBox();
            this.hlpShowLikeOnDetail = new System.Windows.Forms.PictureBox();
            this.chbShowILike = new System.Windows.Forms.CheckBox();
            this.infoPanelLike = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.txDescription = new System.Windows.Forms.RichTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.tbControl.SuspendLayout();
            this.tpFacebookProfile.SuspendLayout();
            this.pnProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowFaceobbokProfile)).BeginInit();
            this.pnFaceobookProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpProfilePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpFacebookLink)).BeginInit();
            this.gbShowProfileSkin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCustomSkin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpWithFaces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpStandardBox)).BeginInit();
            this.tbILikeBox.SuspendLayout();
            this.pnLikeThis.SuspendLayout();
            this.pnLikeSett.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowStandardButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCustomLike)).BeginInit();
            this.pStandardLike.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowLikeOnDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tbControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 47);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.panel1.Size = new System.Drawing.Size(890, 549);
            this.panel1.TabIndex = 28;
            // 
            // tbControl
            // 
            this.tbControl.Controls.Add(this.tpFacebookProfile);
            this.tbControl.Controls.Add(this.tbILikeBox);
            this.tbControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbControl.Location = new System.Drawing.Point(0, 10);
            this.tbControl.Name = "tbControl";
            this.tbControl.SelectedIndex = 0;
            this.tbControl.Size = new System.Drawing.Size(890, 539);
            this.tbControl.TabIndex = 0;
            // 
            // tpFacebookProfile
            // 
            this.tpFacebookProfile.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tpFacebookProfile.Controls.Add(this.pnProfile);
            this.tpFacebookProfile.Controls.Add(this.infoPanelProfile);
            this.tpFacebookProfile.Location = new System.Drawing.Point(4, 22);
            this.tpFacebookProfile.Name = "tpFacebookProfile";
            this.tpFacebookProfile.Padding = new System.Windows.Forms.Padding(3);
            this.tpFacebookProfile.Size = new System.Drawing.Size(882, 513);
            this.tpFacebookProfile.TabIndex = 0;
            this.tpFacebookProfile.Text = "Faceobook profil";
            this.tpFacebookProfile.SizeChanged += new System.EventHandler(this.tpFacebookProfile_SizeChanged);
            // 
            // pnProfile
            // 
            this.pnProfile.AutoScroll = true;
            this.pnProfile.AutoScrollMinSize = new System.Drawing.Size(629, 400);
            this.pnProfile.Controls.Add(this.pnFaceobookProfile);
            this.pnProfile.Controls.Add(this.hlpShowFaceobbokProfile);
            this.pnProfile.Controls.Add(this.chbShowProfile);
            this.pnProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnProfile.Location = new System.Drawing.Point(3, 3);
            this.pnProfile.Name = "pnProfile";
            this.pnProfile.Size = new System.Drawing.Size(649, 507);
            this.pnProfile.TabIndex = 2;
            this.pnProfile.SizeChanged += new System.EventHandler(this.pnProfile_SizeChanged);
            // 
            // hlpShowFaceobbokProfile
            // 
            this.hlpShowFaceobbokProfile.Image = ((System.Drawing.Image)(resources.GetObject("hlpShowFaceobbokProfile.Image")));
            this.hlpShowFaceobbokProfile.Location = new System.Drawing.Point(5, 19);
            this.hlpShowFaceobbokProfile.Margin = new System.Windows.Forms.Padding(0);
            this.hlpShowFaceobbokProfile.Name = "hlpShowFaceobbokProfile";
            this.hlpShowFaceobbokProfile.Size = new System.Drawing.Size(14, 14);
            this.hlpShowFaceobbokProfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpShowFaceobbokProfile.TabIndex = 13;
            this.hlpShowFaceobbokProfile.TabStop = false;
            this.hlpShowFaceobbokProfile.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpShowFaceobbokProfile.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpShowFaceobbokProfile.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // chbShowProfile
            // 
            this.chbShowProfile.AutoSize = true;
            this.chbShowProfile.Location = new System.Drawing.Point(21, 19);
            this.chbShowProfile.Name = "chbShowProfile";
            this.chbShowProfile.Size = new System.Drawing.Size(203, 17);
            this.chbShowProfile.TabIndex = 0;
            this.chbShowProfile.Text = "Zobrazovat odkaz na Facebook profil";
            this.chbShowProfile.UseVisualStyleBackColor = true;
            this.chbShowProfile.CheckedChanged += new System.EventHandler(this.chbShowProfile_CheckedChanged);
            // 
            // pnFaceobookProfile
            // 
            this.pnFaceobookProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnFaceobookProfile.Controls.Add(this.hlpProfilePosition);
            this.pnFaceobookProfile.Controls.Add(this.hlpFacebookLink);
            this.pnFaceobookProfile.Controls.Add(this.wbThumbnail);
            this.pnFaceobookProfile.Controls.Add(this.lThumbProfile);
            this.pnFaceobookProfile.Controls.Add(this.gbShowProfileSkin);
            this.pnFaceobookProfile.Controls.Add(this.lPosition);
            this.pnFaceobookProfile.Controls.Add(this.cbPosition);
            this.pnFaceobookProfile.Controls.Add(this.eProfileUrl);
            this.pnFaceobookProfile.Enabled = false;
            this.pnFaceobookProfile.Location = new System.Drawing.Point(3, 36);
            this.pnFaceobookProfile.Name = "pnFaceobookProfile";
            this.pnFaceobookProfile.Size = new System.Drawing.Size(648, 468);
            this.pnFaceobookProfile.TabIndex = 1;
            this.pnFaceobookProfile.SizeChanged += new System.EventHandler(this.pnFaceobookProfile_SizeChanged);
            // 
            // hlpProfilePosition
            // 
            this.hlpProfilePosition.Image = ((System.Drawing.Image)(resources.GetObject("hlpProfilePosition.Image")));
            this.hlpProfilePosition.Location = new System.Drawing.Point(278, 106);
            this.hlpProfilePosition.Margin = new System.Windows.Forms.Padding(0);
            this.hlpProfilePosition.Name = "hlpProfilePosition";
            this.hlpProfilePosition.Size = new System.Drawing.Size(14, 14);
            this.hlpProfilePosition.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpProfilePosition.TabIndex = 14;
            this.hlpProfilePosition.TabStop = false;
            this.hlpProfilePosition.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpProfilePosition.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpProfilePosition.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // hlpFacebookLink
            // 
            this.hlpFacebookLink.Image = ((System.Drawing.Image)(resources.GetObject("hlpFacebookLink.Image")));
            this.hlpFacebookLink.Location = new System.Drawing.Point(336, 44);
            this.hlpFacebookLink.Margin = new System.Windows.Forms.Padding(0);
            this.hlpFacebookLink.Name = "hlpFacebookLink";
            this.hlpFacebookLink.Size = new System.Drawing.Size(14, 14);
            this.hlpFacebookLink.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpFacebookLink.TabIndex = 13;
            this.hlpFacebookLink.TabStop = false;
            this.hlpFacebookLink.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpFacebookLink.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpFacebookLink.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // wbThumbnail
            // 
            this.wbThumbnail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wbThumbnail.IsWebBrowserContextMenuEnabled = false;
            this.wbThumbnail.Location = new System.Drawing.Point(368, 42);
            this.wbThumbnail.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbThumbnail.Name = "wbThumbnail";
            this.wbThumbnail.ScrollBarsEnabled = false;
            this.wbThumbnail.Size = new System.Drawing.Size(276, 402);
            this.wbThumbnail.TabIndex = 9;
            this.wbThumbnail.WebBrowserShortcutsEnabled = false;
            this.wbThumbnail.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // lThumbProfile
            // 
            this.lThumbProfile.AutoSize = true;
            this.lThumbProfile.Location = new System.Drawing.Point(415, 26);
            this.lThumbProfile.Name = "lThumbProfile";
            this.lThumbProfile.Size = new System.Drawing.Size(119, 13);
            this.lThumbProfile.TabIndex = 8;
            this.lThumbProfile.Text = "Náhled odkazu na profil";
            // 
            // gbShowProfileSkin
            // 
            this.gbShowProfileSkin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbShowProfileSkin.Controls.Add(this.hlpCustomSkin);
            this.gbShowProfileSkin.Controls.Add(this.hlpWithFaces);
            this.gbShowProfileSkin.Controls.Add(this.hlpStandardBox);
            this.gbShowProfileSkin.Controls.Add(this.rbWithFaces);
            this.gbShowProfileSkin.Controls.Add(this.rbStandardSkin);
            this.gbShowProfileSkin.Controls.Add(this.rbCustomSkin);
            this.gbShowProfileSkin.Controls.Add(this.txCustomSkinCode);
            this.gbShowProfileSkin.Location = new System.Drawing.Point(18, 146);
            this.gbShowProfileSkin.MinimumSize = new System.Drawing.Size(348, 50);
            this.gbShowProfileSkin.Name = "gbShowProfileSkin";
            this.gbShowProfileSkin.Size = new System.Drawing.Size(348, 298);
            this.gbShowProfileSkin.TabIndex = 7;
            this.gbShowProfileSkin.TabStop = false;
            this.gbShowProfileSkin.Text = "Způsob zobrazení";
            // 
            // hlpCustomSkin
            // 
            this.hlpCustomSkin.Image = ((System.Drawing.Image)(resources.GetObject("hlpCustomSkin.Image")));
            this.hlpCustomSkin.Location = new System.Drawing.Point(14, 79);
            this.hlpCustomSkin.Margin = new System.Windows.Forms.Padding(0);
            this.hlpCustomSkin.Name = "hlpCustomSkin";
            this.hlpCustomSkin.Size = new System.Drawing.Size(14, 14);
            this.hlpCustomSkin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpCustomSkin.TabIndex = 17;
            this.hlpCustomSkin.TabStop = false;
            this.hlpCustomSkin.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpCustomSkin.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpCustomSkin.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // hlpWithFaces
            // 
            this.hlpWithFaces.Image = ((System.Drawing.Image)(resources.GetObject("hlpWithFaces.Image")));
            this.hlpWithFaces.Location = new System.Drawing.Point(14, 56);
            this.hlpWithFaces.Margin = new System.Windows.Forms.Padding(0);
            this.hlpWithFaces.Name = "hlpWithFaces";
            this.hlpWithFaces.Size = new System.Drawing.Size(14, 14);
            this.hlpWithFaces.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpWithFaces.TabIndex = 16;
            this.hlpWithFaces.TabStop = false;
            this.hlpWithFaces.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpWithFaces.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpWithFaces.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // hlpStandardBox
            // 
            this.hlpStandardBox.Image = ((System.Drawing.Image)(resources.GetObject("hlpStandardBox.Image")));
            this.hlpStandardBox.Location = new System.Drawing.Point(14, 33);
            this.hlpStandardBox.Margin = new System.Windows.Forms.Padding(0);
            this.hlpStandardBox.Name = "hlpStandardBox";
            this.hlpStandardBox.Size = new System.Drawing.Size(14, 14);
            this.hlpStandardBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpStandardBox.TabIndex = 15;
            this.hlpStandardBox.TabStop = false;
            this.hlpStandardBox.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpStandardBox.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpStandardBox.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // rbWithFaces
            // 
            this.rbWithFaces.AutoSize = true;
            this.rbWithFaces.Location = new System.Drawing.Point(30, 54);
            this.rbWithFaces.Name = "rbWithFaces";
            this.rbWithFaces.Size = new System.Drawing.Size(307, 17);
            this.rbWithFaces.TabIndex = 1;
            this.rbWithFaces.Text = "Plugin s názvem a logem stránky včetně seznamu fanoušků";
            this.rbWithFaces.UseVisualStyleBackColor = true;
            this.rbWithFaces.CheckedChanged += new System.EventHandler(this.rbCustomSkin_CheckedChanged);
            // 
            // rbStandardSkin
            // 
            this.rbStandardSkin.AutoSize = true;
            this.rbStandardSkin.Checked = true;
            this.rbStandardSkin.Location = new System.Drawing.Point(30, 31);
            this.rbStandardSkin.Name = "rbStandardSkin";
            this.rbStandardSkin.Size = new System.Drawing.Size(196, 17);
            this.rbStandardSkin.TabIndex = 0;
            this.rbStandardSkin.TabStop = true;
            this.rbStandardSkin.Text = "Plugin jen z logem a názvem stránky";
            this.rbStandardSkin.UseVisualStyleBackColor = true;
            this.rbStandardSkin.CheckedChanged += new System.EventHandler(this.rbCustomSkin_CheckedChanged);
            // 
            // rbCustomSkin
            // 
            this.rbCustomSkin.AutoSize = true;
            this.rbCustomSkin.Location = new System.Drawing.Point(30, 77);
            this.rbCustomSkin.Name = "rbCustomSkin";
            this.rbCustomSkin.Size = new System.Drawing.Size(226, 17);
            this.rbCustomSkin.TabIndex = 1;
            this.rbCustomSkin.Text = "Vlastní kód pro odkaz na Faceobook profil";
            this.rbCustomSkin.UseVisualStyleBackColor = true;
            this.rbCustomSkin.CheckedChanged += new System.EventHandler(this.rbCustomSkin_CheckedChanged);
            // 
            // txCustomSkinCode
            // 
            this.txCustomSkinCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txCustomSkinCode.Enabled = false;
            this.txCustomSkinCode.Location = new System.Drawing.Point(12, 100);
            this.txCustomSkinCode.Multiline = true;
            this.txCustomSkinCode.Name = "txCustomSkinCode";
            this.txCustomSkinCode.Size = new System.Drawing.Size(320, 192);
            this.txCustomSkinCode.TabIndex = 2;
            this.txCustomSkinCode.TextChanged += new System.EventHandler(this.txCustomSkinCode_TextChanged);
            this.txCustomSkinCode.Leave += new System.EventHandler(this.txCustomSkinCode_Leave);
            // 
            // lPosition
            // 
            this.lPosition.AutoSize = true;
            this.lPosition.Location = new System.Drawing.Point(17, 84);
            this.lPosition.Name = "lPosition";
            this.lPosition.Size = new System.Drawing.Size(142, 13);
            this.lPosition.TabIndex = 6;
            this.lPosition.Text = "Umístění odkazu na stránce";
            this.lPosition.Click += new System.EventHandler(this.lPosition_Click);
            // 
            // cbPosition
            // 
            this.cbPosition.BackColor = System.Drawing.SystemColors.Control;
            this.cbPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosition.FormattingEnabled = true;
            this.cbPosition.Items.AddRange(new object[] {
            "v patičce stránky",
            "v levém sloupci",
            "v pravém sloupci"});
            this.cbPosition.Location = new System.Drawing.Point(18, 102);
            this.cbPosition.Name = "cbPosition";
            this.cbPosition.Size = new System.Drawing.Size(253, 21);
            this.cbPosition.TabIndex = 5;
            this.cbPosition.SelectedIndexChanged += new System.EventHandler(this.cbPosition_SelectedIndexChanged);
            this.cbPosition.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbPosition_Format);
            // 
            // eProfileUrl
            // 
            this.eProfileUrl.AcceptsReturn = true;
            this.eProfileUrl.AcceptsTab = true;
            this.eProfileUrl.EmptyText = "";
            this.eProfileUrl.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eProfileUrl.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.eProfileUrl.LabelSpacing = 4;
            this.eProfileUrl.LabelText = "Url adresa profilu";
            this.eProfileUrl.Location = new System.Drawing.Point(23, 42);
            this.eProfileUrl.Name = "eProfileUrl";
            this.eProfileUrl.Size = new System.Drawing.Size(305, 20);
            this.eProfileUrl.TabIndex = 3;
            this.eProfileUrl.TextChanged += new System.EventHandler(this.eProfileUrl_TextChanged);
            this.eProfileUrl.Leave += new System.EventHandler(this.eProfileUrl_Leave);
            // 
            // infoPanelProfile
            // 
            this.infoPanelProfile.AutoHide = false;
            this.infoPanelProfile.BackgroundImageEnabled = true;
            this.infoPanelProfile.DefaultParagraphBottomMargin = 10F;
            this.infoPanelProfile.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanelProfile.HelpTopic = null;
            this.infoPanelProfile.LanguageManager = null;
            this.infoPanelProfile.Location = new System.Drawing.Point(652, 3);
            this.infoPanelProfile.Name = "infoPanelProfile";
            this.infoPanelProfile.Owner = null;
            this.infoPanelProfile.ResourceManager = null;
            this.infoPanelProfile.ShowButtonContainer = this.pnProfile;
            this.infoPanelProfile.Size = new System.Drawing.Size(227, 507);
            this.infoPanelProfile.TabIndex = 14;
            this.infoPanelProfile.VisibleChanged += new System.EventHandler(this.infoPanelProfile_VisibleChanged);
            // 
            // tbILikeBox
            // 
            this.tbILikeBox.Controls.Add(this.pnLikeThis);
            this.tbILikeBox.Controls.Add(this.infoPanelLike);
            this.tbILikeBox.Location = new System.Drawing.Point(4, 22);
            this.tbILikeBox.Name = "tbILikeBox";
            this.tbILikeBox.Padding = new System.Windows.Forms.Padding(3);
            this.tbILikeBox.Size = new System.Drawing.Size(879, 500);
            this.tbILikeBox.TabIndex = 1;
            this.tbILikeBox.Text = "Sdílení na sociálních sítích";
            this.tbILikeBox.UseVisualStyleBackColor = true;
            // 
            // pnLikeThis
            // 
            this.pnLikeThis.AutoScroll = true;
            this.pnLikeThis.AutoScrollMinSize = new System.Drawing.Size(503, 343);
            this.pnLikeThis.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnLikeThis.Controls.Add(this.pnLikeSett);
            this.pnLikeThis.Controls.Add(this.hlpShowLikeOnDetail);
            this.pnLikeThis.Controls.Add(this.chbShowILike);
            this.pnLikeThis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnLikeThis.Location = new System.Drawing.Point(3, 3);
            this.pnLikeThis.Name = "pnLikeThis";
            this.pnLikeThis.Size = new System.Drawing.Size(646, 494);
            this.pnLikeThis.TabIndex = 9;
            // 
            // pnLikeSett
            // 
            this.pnLikeSett.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnLikeSett.Controls.Add(this.rbStandardLike);
            this.pnLikeSett.Controls.Add(this.hlpShowStandardButtons);
            this.pnLikeSett.Controls.Add(this.hlpCustomLike);
            this.pnLikeSett.Controls.Add(this.pStandardLike);
            this.pnLikeSett.Controls.Add(this.rbCustomLike);
            this.pnLikeSett.Controls.Add(this.txCustomLikeCode);
            this.pnLikeSett.Enabled = false;
            this.pnLikeSett.Location = new System.Drawing.Point(15, 42);
            this.pnLikeSett.Name = "pnLikeSett";
            this.pnLikeSett.Size = new System.Drawing.Size(597, 436);
            this.pnLikeSett.TabIndex = 17;
            // 
            // rbStandardLike
            // 
            this.rbStandardLike.AutoSize = true;
            this.rbStandardLike.Checked = true;
            this.rbStandardLike.Location = new System.Drawing.Point(35, 28);
            this.rbStandardLike.Name = "rbStandardLike";
            this.rbStandardLike.Size = new System.Drawing.Size(175, 17);
            this.rbStandardLike.TabIndex = 2;
            this.rbStandardLike.TabStop = true;
            this.rbStandardLike.Text = "Zobrazovat standardní  tlačítka";
            this.rbStandardLike.UseVisualStyleBackColor = true;
            this.rbStandardLike.CheckedChanged += new System.EventHandler(this.rbCustomLike_CheckedChanged);
            // 
            // hlpShowStandardButtons
            // 
            this.hlpShowStandardButtons.Image = ((System.Drawing.Image)(resources.GetObject("hlpShowStandardButtons.Image")));
            this.hlpShowStandardButtons.Location = new System.Drawing.Point(18, 29);
            this.hlpShowStandardButtons.Margin = new System.Windows.Forms.Padding(0);
            this.hlpShowStandardButtons.Name = "hlpShowStandardButtons";
            this.hlpShowStandardButtons.Size = new System.Drawing.Size(14, 14);
            this.hlpShowStandardButtons.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpShowStandardButtons.TabIndex = 15;
            this.hlpShowStandardButtons.TabStop = false;
            this.hlpShowStandardButtons.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpShowStandardButtons.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpShowStandardButtons.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // hlpCustomLike
            // 
            this.hlpCustomLike.Image = ((System.Drawing.Image)(resources.GetObject("hlpCustomLike.Image")));
            this.hlpCustomLike.Location = new System.Drawing.Point(18, 164);
            this.hlpCustomLike.Margin = new System.Windows.Forms.Padding(0);
            this.hlpCustomLike.Name = "hlpCustomLike";
            this.hlpCustomLike.Size = new System.Drawing.Size(14, 14);
            this.hlpCustomLike.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpCustomLike.TabIndex = 16;
            this.hlpCustomLike.TabStop = false;
            this.hlpCustomLike.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpCustomLike.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpCustomLike.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // pStandardLike
            // 
            this.pStandardLike.Controls.Add(this.chbLikeFacebook);
            this.pStandardLike.Controls.Add(this.chbLikeTweet);
            this.pStandardLike.Controls.Add(this.chbLikeGoogle);
            this.pStandardLike.Location = new System.Drawing.Point(50, 45);
            this.pStandardLike.Name = "pStandardLike";
            this.pStandardLike.Size = new System.Drawing.Size(264, 82);
            this.pStandardLike.TabIndex = 6;
            // 
            // chbLikeFacebook
            // 
            this.chbLikeFacebook.AutoSize = true;
            this.chbLikeFacebook.Checked = true;
            this.chbLikeFacebook.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbLikeFacebook.Location = new System.Drawing.Point(3, 12);
            this.chbLikeFacebook.Name = "chbLikeFacebook";
            this.chbLikeFacebook.Size = new System.Drawing.Size(175, 17);
            this.chbLikeFacebook.TabIndex = 3;
            this.chbLikeFacebook.Text = "tlačítko Líbí se mi (Faceobook)";
            this.chbLikeFacebook.UseVisualStyleBackColor = true;
            this.chbLikeFacebook.CheckedChanged += new System.EventHandler(this.chbLikeFacebook_CheckedChanged);
            // 
            // chbLikeTweet
            // 
            this.chbLikeTweet.AutoSize = true;
            this.chbLikeTweet.Checked = true;
            this.chbLikeTweet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbLikeTweet.Location = new System.Drawing.Point(3, 58);
            this.chbLikeTweet.Name = "chbLikeTweet";
            this.chbLikeTweet.Size = new System.Drawing.Size(132, 17);
            this.chbLikeTweet.TabIndex = 5;
            this.chbLikeTweet.Text = "tlačítko tweet (Twitter)";
            this.chbLikeTweet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chbLikeTweet.UseVisualStyleBackColor = true;
            this.chbLikeTweet.CheckedChanged += new System.EventHandler(this.chbLikeFacebook_CheckedChanged);
            // 
            // chbLikeGoogle
            // 
            this.chbLikeGoogle.AutoSize = true;
            this.chbLikeGoogle.Checked = true;
            this.chbLikeGoogle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbLikeGoogle.Location = new System.Drawing.Point(3, 35);
            this.chbLikeGoogle.Name = "chbLikeGoogle";
            this.chbLikeGoogle.Size = new System.Drawing.Size(126, 17);
            this.chbLikeGoogle.TabIndex = 4;
            this.chbLikeGoogle.Text = "tlačítko +1 (Google+)";
            this.chbLikeGoogle.UseVisualStyleBackColor = true;
            this.chbLikeGoogle.CheckedChanged += new System.EventHandler(this.chbLikeFacebook_CheckedChanged);
            // 
            // rbCustomLike
            // 
            this.rbCustomLike.AutoSize = true;
            this.rbCustomLike.Location = new System.Drawing.Point(35, 162);
            this.rbCustomLike.Name = "rbCustomLike";
            this.rbCustomLike.Size = new System.Drawing.Size(266, 17);
            this.rbCustomLike.TabIndex = 7;
            this.rbCustomLike.Text = "Použít kód systému AddThis.com nebo vlastní kód";
            this.rbCustomLike.UseVisualStyleBackColor = true;
            this.rbCustomLike.CheckedChanged += new System.EventHandler(this.rbCustomLike_CheckedChanged);
            // 
            // txCustomLikeCode
            // 
            this.txCustomLikeCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txCustomLikeCode.Location = new System.Drawing.Point(18, 182);
            this.txCustomLikeCode.Multiline = true;
            this.txCustomLikeCode.Name = "txCustomLikeCode";
            this.txCustomLikeCode.Size = new System.Drawing.Size(540, 239);
            this.txCustomLikeCode.TabIndex = 8;
            this.txCustomLikeCode.TextChanged += new System.EventHandler(this.txCustomLikeCode_TextChanged);
            // 
            // hlpShowLikeOnDetail
            // 
            this.hlpShowLikeOnDetail.Image = ((System.Drawing.Image)(resources.GetObject("hlpShowLikeOnDetail.Image")));
            this.hlpShowLikeOnDetail.Location = new System.Drawing.Point(17, 25);
            this.hlpShowLikeOnDetail.Margin = new System.Windows.Forms.Padding(0);
            this.hlpShowLikeOnDetail.Name = "hlpShowLikeOnDetail";
            this.hlpShowLikeOnDetail.Size = new System.Drawing.Size(14, 14);
            this.hlpShowLikeOnDetail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpShowLikeOnDetail.TabIndex = 14;
            this.hlpShowLikeOnDetail.TabStop = false;
            this.hlpShowLikeOnDetail.Click += new System.EventHandler(this.pictureBox6_Click);
            this.hlpShowLikeOnDetail.MouseHover += new System.EventHandler(this.pictureBox6_MouseHover);
            this.hlpShowLikeOnDetail.MouseLeave += new System.EventHandler(this.pictureBox6_MouseLeave);
            // 
            // chbShowILike
            // 
            this.chbShowILike.AutoSize = true;
            this.chbShowILike.Location = new System.Drawing.Point(33, 25);
            this.chbShowILike.Name = "chbShowILike";
            this.chbShowILike.Size = new System.Drawing.Size(352, 17);
            this.chbShowILike.TabIndex = 1;
            this.chbShowILike.Text = "Zobrazovat tlačíka pro sdílení v sociálních sítích na detailu výrobku";
            this.chbShowILike.UseVisualStyleBackColor = true;
            this.chbShowILike.CheckedChanged += new System.EventHandler(this.chbShowILike_CheckedChanged);
            // 
            // infoPanelLike
            // 
            this.infoPanelLike.AutoHide = false;
            this.infoPanelLike.BackgroundImageEnabled = true;
            this.infoPanelLike.DefaultParagraphBottomMargin = 10F;
            this.infoPanelLike.Dock = System.Windows.Forms.DockStyle.Right;
            this.infoPanelLike.HelpTopic = null;
            this.infoPanelLike.LanguageManager = null;
            this.infoPanelLike.Location = new System.Drawing.Point(649, 3);
            this.infoPanelLike.Name = "infoPanelLike";
            this.infoPanelLike.Owner = null;
            this.infoPanelLike.ResourceManager = null;
            this.infoPanelLike.ShowButtonContainer = this.pnLikeThis;
            this.infoPanelLike.Size = new System.Drawing.Size(227, 494);
            this.infoPanelLike.TabIndex = 13;
            this.infoPanelLike.VisibleChanged += new System.EventHandler(this.infoPanelProfile_VisibleChanged);
            // 
            // txDescription
            // 
            this.txDescription.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.txDescription.Location = new System.Drawing.Point(5, 5);
            this.txDescription.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.txDescription.Name = "txDescription";
            this.txDescription.ReadOnly = true;
            this.txDescription.Size = new System.Drawing.Size(890, 42);
            this.txDescription.TabIndex = 29;
            this.txDescription.TabStop = false;
            this.txDescription.Text = "";
            // 
            // toolTip1
            // 
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // SocialNetworks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txDescription);
            this.Name = "SocialNetworks";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(900, 601);
            this.SizeChanged += new System.EventHandler(this.SocialNetworks_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.tbControl.ResumeLayout(false);
            this.tpFacebookProfile.ResumeLayout(false);
            this.pnProfile.ResumeLayout(false);
            this.pnProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowFaceobbokProfile)).EndInit();
            this.pnFaceobookProfile.ResumeLayout(false);
            this.pnFaceobookProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpProfilePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpFacebookLink)).EndInit();
            this.gbShowProfileSkin.ResumeLayout(false);
            this.gbShowProfileSkin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCustomSkin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpWithFaces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpStandardBox)).EndInit();
            this.tbILikeBox.ResumeLayout(false);
            this.pnLikeThis.ResumeLayout(false);
            this.pnLikeThis.PerformLayout();
            this.pnLikeSett.ResumeLayout(false);
            this.pnLikeSett.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowStandardButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hlpCustomLike)).EndInit();
            this.pStandardLike.ResumeLayout(false);
            this.pStandardLike.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpShowLikeOnDetail)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabControl tbControl;
        private System.Windows.Forms.TabPage tpFacebookProfile;
        private System.Windows.Forms.TabPage tbILikeBox;
        private System.Windows.Forms.CheckBox chbShowProfile;
        private System.Windows.Forms.Panel pnFaceobookProfile;
        private GUI.Components.AVLabeledEdit eProfileUrl;
        private System.Windows.Forms.TextBox txCustomSkinCode;
        private System.Windows.Forms.RadioButton rbCustomSkin;
        private System.Windows.Forms.RadioButton rbStandardSkin;
        private System.Windows.Forms.GroupBox gbShowProfileSkin;
        private System.Windows.Forms.Label lPosition;
        private GUI.Components.AVComboBox cbPosition;
        private System.Windows.Forms.RadioButton rbWithFaces;
        private System.Windows.Forms.WebBrowser wbThumbnail;
        private System.Windows.Forms.Label lThumbProfile;
        private System.Windows.Forms.CheckBox chbShowILike;
        private System.Windows.Forms.TextBox txCustomLikeCode;
        private System.Windows.Forms.RadioButton rbCustomLike;
        private System.Windows.Forms.Panel pStandardLike;
        private System.Windows.Forms.CheckBox chbLikeFacebook;
        private System.Windows.Forms.CheckBox chbLikeTweet;
        private System.Windows.Forms.CheckBox chbLikeGoogle;
        private System.Windows.Forms.RadioButton rbStandardLike;
        private System.Windows.Forms.Panel pnLikeThis;
        private GUI.Components.InfoPanel infoPanelLike;
        private System.Windows.Forms.Panel pnProfile;
        private GUI.Components.InfoPanel infoPanelProfile;
        private System.Windows.Forms.PictureBox hlpShowFaceobbokProfile;
        private System.Windows.Forms.PictureBox hlpProfilePosition;
        private System.Windows.Forms.PictureBox hlpFacebookLink;
        private System.Windows.Forms.PictureBox hlpCustomSkin;
        private System.Windows.Forms.PictureBox hlpWithFaces;
        private System.Windows.Forms.PictureBox hlpStandardBox;
        private System.Windows.Forms.PictureBox hlpCustomLike;
        private System.Windows.Forms.PictureBox hlpShowStandardButtons;
        private System.Windows.Forms.PictureBox hlpShowLikeOnDetail;
        private System.Windows.Forms.Panel pnLikeSett;
        private System.Windows.Forms.RichTextBox txDescription;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
