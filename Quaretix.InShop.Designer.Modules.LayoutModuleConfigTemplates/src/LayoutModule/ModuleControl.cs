/*
 * Builds a designer panel where page text groups are listed in a tree and layout profiles in a
 * drop-down list, next to an area for viewing and editing a text. The constructor creates the
 * designer controls, then a LayoutModule built from InstanceInfo.Infrastructure services, then
 * sets localized captions, and only then loads data. LoadTexts and LoadProfiles read through the
 * shared layoutModule field. LoadProfiles also stores the profile collection, and choosing a
 * profile routes through the combo's SelectedIndexChanged handler to ShowTextsInSelectedProfile.
 */
using System;
using System.Text;
using System.Data;


using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule.Templates;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
  public partial class ModuleControl : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Komponenta designeru sablon rozvrzeni
    /// </summary>
    public ModuleControl()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Builds layoutModule, which LoadTexts and LoadProfiles use, so it must run before them.
      CreateComponentsEx();

      // Captions are set before any data loads, so the designer defaults such as "Struktura" are
      // already replaced when the lists fill.
      this.UpdateGUI();

      // Texts load before profiles, because selecting the first profile already fires the profile
      // handler.
      this.LoadTexts(); // Textove casti stranky
      this.LoadProfiles(); // profily stranky
    }

    #region Implementace komponenty modulu

    /// <summary>
    /// Created once in CreateComponentsEx and then only read; both loaders ask it for fresh
    /// collections on each call.
    /// </summary>
    private Quaretix.InShop.LayoutModule.LayoutModule layoutModule; //Komponenta k editaci profilu

    /// <summary>
    /// Null until LoadProfiles runs, then replaced as a whole on every reload rather than merged.
    /// </summary>
    private ProfileCollection profiles;

    #endregion Implementace komponenty modulu

    #region Component Designer generated code

    private void CreateComponentsEx()
    {
      // All four services are read from InstanceInfo.Infrastructure here, so it must be
      // initialised before any ModuleControl is constructed.
      this.layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
        InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
    }
    #endregion

    #region Operace nad motivem

    public void LoadSettings()
    {
    }

    public void SaveSettings()
    {
    }
    #endregion Operace nad motivem

    #region Operace nad GUI
    private void UpdateGUI()
    {
      // Each assignment swaps a designer caption for the language manager's string with that ID,
      // and none of them reads the loaded data.
      this.tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1127); // Struktura

      // The leading space keeps the caption off the edge, since thin panels align text Near.
      this.tpSlimProfile.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1128); // Profily - kompaktni lista:

      this.tpSlimText.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1129);             
      this.gbText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1125);

      this.btnUpdateText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1126);
      // tpText keeps the designer caption "Struktura" until this line replaces it.
      this.tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1130);

      this.tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1131);

      //Text
      this.lblDefText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1132); //Implicitni text
      this.cbUseText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1133);

      // Runs after all captions are set.
      Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);     

    }

    /// <summary>
    /// Wired in InitializeComponent, so it also runs for the programmatic selection LoadProfiles
    /// makes, not only for user picks.
    /// </summary>
    private void cbProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      this.ShowTextsInSelectedProfile();
    }

    /// <summary>
    /// The drop-down shows whatever this handler puts in e.Value, so the items must be Profile
    /// objects, which LoadProfiles adds.
    /// </summary>
    private void cbProfiles_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
    {
      // Profiles are listed by their TextID.
      e.Value = (e.ListItem as Profile).ISObject.TextID;
    }

    private void tbText_TextChanged(object sender, System.EventArgs e)
    {
      // Any edit enables saving; nothing here disables the button again.
      this.btnUpdateText.Enabled = true;
    }

    private void tbText_Leave(object sender, System.EventArgs e)
    {
      // If trimming changes the text, TextChanged fires and enables btnUpdateText.
      tbText.Text = tbText.Text.Trim();
    }
    #endregion Operace nad GUI

    #region Metody pro nacteni hlavnich stran
    private void LoadProfiles()
    {
      // The field is replaced before the items are rebuilt, so the items added below and the field
      // come from the same collection.
      this.profiles = this.layoutModule.GetProfiles();
      // EndUpdate sits in finally so redrawing resumes even if filling the list throws.
      this.cbProfiles.BeginUpdate();
      try
      {
        this.cbProfiles.Items.Clear();
        // Items are the profile objects themselves, so combo index i matches profiles[i]. Their
        // caption comes through the Format handler wired to cbProfiles.
        for (int i = 0; i <= this.profiles.Count - 1; i++)
          this.cbProfiles.Items.Add(this.profiles[i]);
        // An empty collection leaves nothing selected, because SelectedIndex 0 on an empty list
        // throws. Setting it raises SelectedIndexChanged, which runs ShowTextsInSelectedProfile.
        if (this.profiles.Count > 0)
          this.cbProfiles.SelectedIndex = 0;
      }
      finally
      {
        this.cbProfiles.EndUpdate();
      }
    }

    /// <summary>
    /// Nacte vsechny textove casti stranek
    /// </summary>
    private void LoadTexts()
    {
      this.tvTexts.BeginUpdate();
      try
      {
        // Cleared first so calling LoadTexts again does not duplicate nodes.
        this.tvTexts.Nodes.Clear();

        // A new collection is fetched on every call, and nodes appear in the order the collection
        // enumerates its groups.
        TextGroupCollection textGroups = this.layoutModule.GetTextGroups();
        foreach(TextGroup curGroup in textGroups)
          {
            System.Windows.Forms.TreeNode curNode = new System.Windows.Forms.TreeNode();

            // The group is kept in Tag so a node can be mapped back to its TextGroup.
            curNode.Tag = curGroup;
            // Index 2 in ilImages is the folder icon. SelectedImageIndex is set too, or the tree
            // default of 0 would swap the icon when a node is selected.
            curNode.ImageIndex = 2;
            curNode.SelectedImageIndex = 2;

            // Groups are captioned by TextID, the same property the profile drop-down shows.
            curNode.Text = curGroup.ISObject.TextID;

            // Only root nodes are added, which suits the designer settings that hide lines and
            // root lines.
            this.tvTexts.Nodes.Add(curNode);
            }

        }
      finally
      {
        this.tvTexts.EndUpdate();
      }
    }
    #endregion Metody pro nacteni hlavnich stran

    #region Metody ktere zajistuji naplneni zbylych prohlizecu
    private void ShowTextsInSelectedProfile()
    {
    }
    private void cbUseText_CheckedChanged(object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Wired to avGradientPanel2.SizeChanged. That panel has a minimum size of 510 by 410, so
    /// shrinking the control scrolls it instead of shrinking it.
    /// </summary>
    private void avGradientPanel2_SizeChanged(object sender, System.EventArgs e)
    {
   }

    /// <summary>
    /// Wired to gbText.SizeChanged. The group box is anchored on all four sides, so it resizes with
    /// avGradientPanel2.
    /// </summary>
    private void gbText_SizeChanged(object sender, System.EventArgs e)
    {
    }
    #endregion Metody ktere zajistuji naplneni zbylych prohlizecu

    /// <summary>
    /// Wired to this control's SizeChanged. AutoScrollMinSize keeps a vertical scroll range of at
    /// least 410 pixels.
    /// </summary>
    private void ModuleControl_SizeChanged(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components owns ilImages, so this also releases the image list.
      if (disposing && components != null)
      {
        components.Dispose();
      }

      // The base call also disposes the child controls added in InitializeComponent.
      base.Dispose(disposing);
    }

    private System.Windows.Forms.Splitter splitter1;
    /// <summary>
    /// The three images come from the resource stream, keyed in order 0 to 2. The tree defaults to
    /// index 0, and group nodes use index 2.
    /// </summary>
    private System.Windows.Forms.ImageList ilImages;
    private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpStructure;
    private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpSlimProfile;
    private Designer.GUI.Components.AVGradientPanel avGradientPanel1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TreeView tvTexts;
    private System.Windows.Forms.Panel panel2;
    /// <summary>
    /// DropDownList style stops free typing, so the selection is always one of the loaded profiles
    /// or none.
    /// </summary>
    private System.Windows.Forms.ComboBox cbProfiles;
    private Designer.GUI.Components.AVThinPanel tpSlimText;
    private Designer.GUI.Components.AVGradientPanel avGradientPanel2;
    private System.Windows.Forms.GroupBox gbText;
    /// <summary>
    /// Read-only multiline box placed under lblDefText, while tbText below it is the editable one.
    /// </summary>
    private System.Windows.Forms.TextBox tbOriginalText;
    private System.Windows.Forms.Button btnUpdateText;
    private System.Windows.Forms.TextBox tbText;
    private System.Windows.Forms.CheckBox cbUseText;
    private System.Windows.Forms.Label lblDefText;
    private Designer.GUI.Components.AVThinPanel tpSlimTextEdit;
    private Designer.GUI.Components.AVThickPanel tpText;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.ilImages = new System.Windows.Forms.ImageList(this.components);
      this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.tvTexts = new System.Windows.Forms.TreeView();
      this.tpSlimText = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.cbProfiles = new System.Windows.Forms.ComboBox();
      this.tpSlimProfile = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
      this.tpStructure = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
      this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.gbText = new System.Windows.Forms.GroupBox();
      this.tbOriginalText = new System.Windows.Forms.TextBox();
      this.btnUpdateText = new System.Windows.Forms.Button();
      this.tbText = new System.Windows.Forms.TextBox();
      this.cbUseText = new System.Windows.Forms.CheckBox();
      this.lblDefText = new System.Windows.Forms.Label();
      this.tpSlimTextEdit = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
      this.tpText = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
      this.avGradientPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.avGradientPanel2.SuspendLayout();
      this.gbText.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitter1
      // 
      this.splitter1.Location = new System.Drawing.Point(216, 0);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(3, 410);
      this.splitter1.TabIndex = 5;
      this.splitter1.TabStop = false;
      // 
      // ilImages
      // 
      this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
      this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
      this.ilImages.Images.SetKeyName(0, "kostka_bw.png");
      this.ilImages.Images.SetKeyName(1, "kostka.png");
      this.ilImages.Images.SetKeyName(2, "outlook_slozka.png");
      // 
      // avGradientPanel1
      // 
      this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.avGradientPanel1.Controls.Add(this.panel1);
      this.avGradientPanel1.Controls.Add(this.panel2);
      this.avGradientPanel1.Controls.Add(this.tpSlimProfile);
      this.avGradientPanel1.Controls.Add(this.tpStructure);
      this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Left;
      this.avGradientPanel1.DoubleBufferedEnabled = true;
      this.avGradientPanel1.DrawBottomLine = true;
      this.avGradientPanel1.DrawGradient = true;
      this.avGradientPanel1.DrawLeftLine = true;
      this.avGradientPanel1.DrawRightLine = true;
      this.avGradientPanel1.DrawTopLine = true;
      this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.GradientAngle = 90F;
      this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel1.Image = null;
      this.avGradientPanel1.ImageXPos = 4;
      this.avGradientPanel1.ImageYPos = 3;
      this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
      this.avGradientPanel1.Name = "avGradientPanel1";
      this.avGradientPanel1.Size = new System.Drawing.Size(216, 410);
      this.avGradientPanel1.TabIndex = 4;
      this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.panel1.BackColor = System.Drawing.Color.Transparent;
      this.panel1.Controls.Add(this.tvTexts);
      this.panel1.Controls.Add(this.tpSlimText);
      this.panel1.Location = new System.Drawing.Point(0, 75);
      this.panel1.Name = "panel1";
      this.panel1.Padding = new System.Windows.Forms.Padding(1);
      this.panel1.Size = new System.Drawing.Size(216, 335);
      this.panel1.TabIndex = 5;
      // 
      // tvTexts
      // 
      this.tvTexts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.tvTexts.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tvTexts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tvTexts.ImageIndex = 0;
      this.tvTexts.ImageList = this.ilImages;
      this.tvTexts.Location = new System.Drawing.Point(1, 20);
      this.tvTexts.Name = "tvTexts";
      this.tvTexts.SelectedImageIndex = 0;
      this.tvTexts.ShowLines = false;
      this.tvTexts.ShowRootLines = false;
      this.tvTexts.Size = new System.Drawing.Size(214, 314);
      this.tvTexts.TabIndex = 0;
      // 
      // tpSlimText
      // 
      this.tpSlimText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpSlimText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpSlimText.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpSlimText.DoubleBufferedEnabled = true;
      this.tpSlimText.DrawBottomLine = true;
      this.tpSlimText.DrawGradient = true;
      this.tpSlimText.DrawLeftLine = false;
      this.tpSlimText.DrawRightLine = false;
      this.tpSlimText.DrawTopLine = true;
      this.tpSlimText.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimText.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimText.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimText.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
      this.tpSlimText.GradientAngle = 90F;
      this.tpSlimText.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpSlimText.Image = null;
      this.tpSlimText.ImageXPos = 4;
      this.tpSlimText.ImageYPos = 3;
      this.tpSlimText.Location = new System.Drawing.Point(1, 1);
      this.tpSlimText.Name = "tpSlimText";
      this.tpSlimText.Size = new System.Drawing.Size(214, 19);
      this.tpSlimText.TabIndex = 10;
      this.tpSlimText.Text = "avThinPanel1";
      this.tpSlimText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // panel2
      // 
      this.panel2.BackColor = System.Drawing.Color.Transparent;
      this.panel2.Controls.Add(this.cbProfiles);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Location = new System.Drawing.Point(0, 43);
      this.panel2.Name = "panel2";
      this.panel2.Padding = new System.Windows.Forms.Padding(1);
      this.panel2.Size = new System.Drawing.Size(216, 32);
      this.panel2.TabIndex = 8;
      // 
      // cbProfiles
      // 
      this.cbProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbProfiles.FormattingEnabled = true;
      this.cbProfiles.Location = new System.Drawing.Point(7, 7);
      this.cbProfiles.Name = "cbProfiles";
      this.cbProfiles.Size = new System.Drawing.Size(203, 21);
      this.cbProfiles.TabIndex = 5;
      this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
      this.cbProfiles.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbProfiles_Format);
      // 
      // tpSlimProfile
      // 
      this.tpSlimProfile.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpSlimProfile.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpSlimProfile.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpSlimProfile.DoubleBufferedEnabled = true;
      this.tpSlimProfile.DrawBottomLine = true;
      this.tpSlimProfile.DrawGradient = true;
      this.tpSlimProfile.DrawLeftLine = true;
      this.tpSlimProfile.DrawRightLine = true;
      this.tpSlimProfile.DrawTopLine = true;
      this.tpSlimProfile.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimProfile.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimProfile.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimProfile.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
      this.tpSlimProfile.GradientAngle = 90F;
      this.tpSlimProfile.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpSlimProfile.Image = null;
      this.tpSlimProfile.ImageXPos = 4;
      this.tpSlimProfile.ImageYPos = 3;
      this.tpSlimProfile.Location = new System.Drawing.Point(0, 24);
      this.tpSlimProfile.Name = "tpSlimProfile";
      this.tpSlimProfile.Size = new System.Drawing.Size(216, 19);
      this.tpSlimProfile.TabIndex = 4;
      this.tpSlimProfile.Text = "avThinPanel1";
      this.tpSlimProfile.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // tpStructure
      // 
      this.tpStructure.BackColor = System.Drawing.SystemColors.ControlDark;
      this.tpStructure.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpStructure.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpStructure.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpStructure.DoubleBufferedEnabled = true;
      this.tpStructure.DrawBottomLine = false;
      this.tpStructure.DrawGradient = false;
      this.tpStructure.DrawLeftLine = true;
      this.tpStructure.DrawRightLine = true;
      this.tpStructure.DrawTopLine = true;
      this.tpStructure.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.tpStructure.ForeColor = System.Drawing.Color.White;
      this.tpStructure.FrameBottomColor = System.Drawing.Color.Gray;
      this.tpStructure.FrameLeftColor = System.Drawing.Color.Gray;
      this.tpStructure.FrameRightColor = System.Drawing.Color.Gray;
      this.tpStructure.FrameTopColor = System.Drawing.Color.Gray;
      this.tpStructure.GradientAngle = 90F;
      this.tpStructure.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpStructure.Image = null;
      this.tpStructure.ImageXPos = 4;
      this.tpStructure.ImageYPos = 3;
      this.tpStructure.Location = new System.Drawing.Point(0, 0);
      this.tpStructure.Name = "tpStructure";
      this.tpStructure.Size = new System.Drawing.Size(216, 24);
      this.tpStructure.TabIndex = 1;
      this.tpStructure.Text = "Struktura";
      this.tpStructure.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // avGradientPanel2
      // 
      this.avGradientPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.avGradientPanel2.AutoScroll = true;
      this.avGradientPanel2.AutoScrollMinSize = new System.Drawing.Size(0, 410);
      this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.avGradientPanel2.Controls.Add(this.gbText);
      this.avGradientPanel2.Controls.Add(this.tpSlimTextEdit);
      this.avGradientPanel2.Controls.Add(this.tpText);
      this.avGradientPanel2.DoubleBufferedEnabled = true;
      this.avGradientPanel2.DrawBottomLine = true;
      this.avGradientPanel2.DrawGradient = true;
      this.avGradientPanel2.DrawLeftLine = true;
      this.avGradientPanel2.DrawRightLine = true;
      this.avGradientPanel2.DrawTopLine = true;
      this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
      this.avGradientPanel2.GradientAngle = 90F;
      this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel2.Image = null;
      this.avGradientPanel2.ImageXPos = 4;
      this.avGradientPanel2.ImageYPos = 3;
      this.avGradientPanel2.Location = new System.Drawing.Point(221, 0);
      this.avGradientPanel2.MinimumSize = new System.Drawing.Size(510, 410);
      this.avGradientPanel2.Name = "avGradientPanel2";
      this.avGradientPanel2.Size = new System.Drawing.Size(510, 410);
      this.avGradientPanel2.TabIndex = 6;
      this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel2.SizeChanged += new System.EventHandler(this.avGradientPanel2_SizeChanged);
      // 
      // gbText
      // 
      this.gbText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gbText.BackColor = System.Drawing.Color.Transparent;
      this.gbText.Controls.Add(this.tbOriginalText);
      this.gbText.Controls.Add(this.btnUpdateText);
      this.gbText.Controls.Add(this.tbText);
      this.gbText.Controls.Add(this.cbUseText);
      this.gbText.Controls.Add(this.lblDefText);
      this.gbText.Location = new System.Drawing.Point(12, 50);
      this.gbText.Name = "gbText";
      this.gbText.Size = new System.Drawing.Size(491, 344);
      this.gbText.TabIndex = 6;
      this.gbText.TabStop = false;
      this.gbText.Text = "Hodnota textu pro zvolenou jazykovou mutaci a profil";
      this.gbText.SizeChanged += new System.EventHandler(this.gbText_SizeChanged);
      // 
      // tbOriginalText
      // 
      this.tbOriginalText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbOriginalText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbOriginalText.Location = new System.Drawing.Point(12, 42);
      this.tbOriginalText.Multiline = true;
      this.tbOriginalText.Name = "tbOriginalText";
      this.tbOriginalText.ReadOnly = true;
      this.tbOriginalText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.tbOriginalText.Size = new System.Drawing.Size(467, 69);
      this.tbOriginalText.TabIndex = 2;
      // 
      // btnUpdateText
      // 
      this.btnUpdateText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnUpdateText.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.btnUpdateText.Location = new System.Drawing.Point(12, 300);
      this.btnUpdateText.Name = "btnUpdateText";
      this.btnUpdateText.Size = new System.Drawing.Size(117, 21);
      this.btnUpdateText.TabIndex = 1;
      this.btnUpdateText.Text = "Upravit text";
      this.btnUpdateText.UseVisualStyleBackColor = false;
      // 
      // tbText
      // 
      this.tbText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.tbText.Location = new System.Drawing.Point(12, 147);
      this.tbText.Multiline = true;
      this.tbText.Name = "tbText";
      this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.tbText.Size = new System.Drawing.Size(467, 147);
      this.tbText.TabIndex = 0;
      // 
      // cbUseText
      // 
      this.cbUseText.AutoSize = true;
      this.cbUseText.Location = new System.Drawing.Point(12, 129);
      this.cbUseText.Name = "cbUseText";
      this.cbUseText.Size = new System.Drawing.Size(112, 17);
      this.cbUseText.TabIndex = 4;
      this.cbUseText.Text = "Pouzit vlastni text";
      this.cbUseText.UseVisualStyleBackColor = true;
      // 
      // lblDefText
      // 
      this.lblDefText.AutoSize = true;
      this.lblDefText.Location = new System.Drawing.Point(12, 27);
      this.lblDefText.Name = "lblDefText";
      this.lblDefText.Size = new System.Drawing.Size(71, 13);
      this.lblDefText.TabIndex = 3;
      this.lblDefText.Text = "Implicitni text";
      // 
      // tpSlimTextEdit
      // 
      this.tpSlimTextEdit.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpSlimTextEdit.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpSlimTextEdit.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpSlimTextEdit.DoubleBufferedEnabled = true;
      this.tpSlimTextEdit.DrawBottomLine = true;
      this.tpSlimTextEdit.DrawGradient = true;
      this.tpSlimTextEdit.DrawLeftLine = true;
      this.tpSlimTextEdit.DrawRightLine = true;
      this.tpSlimTextEdit.DrawTopLine = true;
      this.tpSlimTextEdit.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimTextEdit.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimTextEdit.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
      this.tpSlimTextEdit.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
      this.tpSlimTextEdit.GradientAngle = 90F;
      this.tpSlimTextEdit.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpSlimTextEdit.Image = null;
      this.tpSlimTextEdit.ImageXPos = 4;
      this.tpSlimTextEdit.ImageYPos = 3;
      this.tpSlimTextEdit.Location = new System.Drawing.Point(0, 24);
      this.tpSlimTextEdit.Name = "tpSlimTextEdit";
      this.tpSlimTextEdit.Size = new System.Drawing.Size(510, 19);
      this.tpSlimTextEdit.TabIndex = 5;
      this.tpSlimTextEdit.Text = "avThinPanel1";
      this.tpSlimTextEdit.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // tpText
      // 
      this.tpText.BackColor = System.Drawing.SystemColors.ControlDark;
      this.tpText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.tpText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.tpText.Dock = System.Windows.Forms.DockStyle.Top;
      this.tpText.DoubleBufferedEnabled = true;
      this.tpText.DrawBottomLine = false;
      this.tpText.DrawGradient = false;
      this.tpText.DrawLeftLine = true;
      this.tpText.DrawRightLine = true;
      this.tpText.DrawTopLine = true;
      this.tpText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.tpText.ForeColor = System.Drawing.Color.White;
      this.tpText.FrameBottomColor = System.Drawing.Color.Gray;
      this.tpText.FrameLeftColor = System.Drawing.Color.Gray;
      this.tpText.FrameRightColor = System.Drawing.Color.Gray;
      this.tpText.FrameTopColor = System.Drawing.Color.Gray;
      this.tpText.GradientAngle = 90F;
      this.tpText.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.tpText.Image = null;
      this.tpText.ImageXPos = 4;
      this.tpText.ImageYPos = 3;
      this.tpText.Location = new System.Drawing.Point(0, 0);
      this.tpText.Name = "tpText";
      this.tpText.Size = new System.Drawing.Size(510, 24);
      this.tpText.TabIndex = 2;
      this.tpText.Text = "Struktura";
      this.tpText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // ModuleControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoScroll = true;
      this.AutoScrollMinSize = new System.Drawing.Size(0, 410);
      this.Controls.Add(this.avGradientPanel2);
      this.Controls.Add(this.splitter1);
      this.Controls.Add(this.avGradientPanel1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "ModuleControl";
      this.Size = new System.Drawing.Size(732, 410);
      this.SizeChanged += new System.EventHandler(this.ModuleControl_SizeChanged);
      this.avGradientPanel1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.avGradientPanel2.ResumeLayout(false);
      this.gbText.ResumeLayout(false);
      this.gbText.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
