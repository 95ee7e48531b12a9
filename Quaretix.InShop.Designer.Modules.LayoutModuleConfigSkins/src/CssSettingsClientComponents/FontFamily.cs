/*
 * A user control that edits a CSS font-family list through three font combo boxes: a primary font
 * and two fallbacks. Infrastructure and ParentWindow must be set before use, because UpdateGUI,
 * the handlers and ShowPreview all call through them. UpdateGUI fills the labels and font lists.
 * After that, assigning Value parses a stored list into the combos, and reading Value joins the
 * selections back into one string. Combo changes save through the parent window, and the
 * disableEvents flag keeps a value being loaded from being saved back or previewed.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents {
  [CssElementIdentifier("-font-family")]
  public class FontFamily : System.Windows.Forms.UserControl, ICssSettingsClientComponent {
    private DesignerInfrastructure infrastructure;
    private ICssSettingsParentWindow parentWindow;
    private string styleName;
    private string defaultValue;
    private string elementName;
    /// <summary>
    /// While true, both combo handlers and ShowPreview return at once. The Value setter and
    /// UpdateGUI set it to true before they change the combos.
    /// </summary>
    private bool disableEvents = false;

    public FontFamily() { InitializeComponent(); }
    public System.Windows.Forms.UserControl Control { get {return this;} }
    public DesignerInfrastructure Infrastructure { get {return infrastructure;} set {infrastructure = value;} }
    public ICssSettingsParentWindow ParentWindow { get {return parentWindow;} set {parentWindow = value;} }
    public string StyleName { get {return styleName;} set {styleName = value;} }
    public string DefaultValue { get {return defaultValue;} set {defaultValue = value;} }
    public string ElementName { get {return elementName;} set { elementName = value;} }
	public CssXmlElement CssXmlElement { get; set; }

    /// <summary>
    /// The parent receives this control and reads Value from it, so nothing is saved while
    /// ParentWindow is null.
    /// </summary>
    public void SaveData() { if(parentWindow != null) parentWindow.SaveCssValue(this); }

    public string Value {
      get {
        System.Collections.Generic.List<string> fonts = new System.Collections.Generic.List<string>();
        // Index 0 counts as no font, so only chosen fonts are joined. Arial, nothing, Verdana
        // gives "Arial, Verdana", and nothing chosen gives an empty string.
        if(cbPrimaryFont.SelectedIndex > 0) fonts.Add(cbPrimaryFont.SelectedItem.ToString());
        if(cbSecondaryFont.SelectedIndex > 0) fonts.Add(cbSecondaryFont.SelectedItem.ToString());
        if(cbThirdFont.SelectedIndex > 0) fonts.Add(cbThirdFont.SelectedItem.ToString());
        System.Text.StringBuilder f = new System.Text.StringBuilder();
        for(int i = 0; i <= fonts.Count - 1; i++) { f.Append(fonts[i]); if(i < fonts.Count - 1) { f.Append(", "); } }

        return f.ToString();
      }
      set {
        // Blocks the handlers so loading a value does not save it back.
        disableEvents = true;
        // Quotes are stripped and empty entries dropped, so 'Times New Roman', serif selects Times
        // New Roman and serif. Only the first three names are used. With fewer names, the
        // remaining combos are set back to no font.
        string[] fonts = value.Replace("\"", "").Replace("'", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        // Math.Min picks the no-font entry at index 0 when the list has items, and -1, meaning no
        // selection, when the list is empty.
        if(fonts.Length >= 1) cbPrimaryFont.SelectedItem = fonts[0].Trim(); else cbPrimaryFont.SelectedIndex = Math.Min(0, cbPrimaryFont.Items.Count - 1);
        if(fonts.Length >= 2) cbSecondaryFont.SelectedItem = fonts[1].Trim(); else cbSecondaryFont.SelectedIndex = Math.Min(0, cbSecondaryFont.Items.Count - 1);
        if(fonts.Length >= 3) cbThirdFont.SelectedItem = fonts[2].Trim(); else cbThirdFont.SelectedIndex = Math.Min(0, cbThirdFont.Items.Count - 1);
        disableEvents = false;
        ShowPreview();
      }
    }
    #region GUI
    /// <summary>
    /// Needs Infrastructure set. disableEvents is left true here and is cleared again only by the
    /// next Value assignment.
    /// </summary>
    public void UpdateGUI() {
      disableEvents = true;
      //Nazvy
      lblPrimaryFont.Text = infrastructure.LanguageManager.GetString(1486);
      lblSecondaryFont.Text = infrastructure.LanguageManager.GetString(1487);
      lblThirdFont.Text = infrastructure.LanguageManager.GetString(1488);
      // All three combos share one placeholder text.
      cbPrimaryFont.NothingString = cbSecondaryFont.NothingString = cbThirdFont.NothingString = infrastructure.LanguageManager.GetString(1489);

      //Vlozim aktualni fonty
      cbPrimaryFont.InsertFontList();
      // Each combo fills its own font list. The list must be filled before Value is assigned, or
      // the names in the setter have nothing to match.
      cbSecondaryFont.InsertFontList();
      cbThirdFont.InsertFontList();
    }
    public void BeforeControlShow() { }

    #endregion
    /// <summary>
    /// Goes through the Value setter, so the default is loaded without being saved and is then
    /// previewed once.
    /// </summary>
    public void SetDefaultValue() {
      Value = this.defaultValue;
    }

    #region Privates
    private void ShowPreview() {
      // During loading this returns early. The setter calls it again after the flag is cleared, so
      // the preview runs once.
      if(disableEvents) return;
      // The preview shows the joined list as a font-family rule.
      parentWindow.ShowPreview(HTMLPreviewCodeGenerator.GenerateCode("font-family: " + Value, infrastructure.LanguageManager.GetString(1495)));
    }
    #endregion

    /// <summary>
    /// Saves first so the parent holds the new list, then refreshes the preview with the joined
    /// Value.
    /// </summary>
    private void cbPrimaryFont_SelectedIndexChanged(object sender, EventArgs e) {
      if(disableEvents) return;
      SaveData();
      ShowPreview();
    }

    /// <summary>
    /// The third combo uses this handler too. A change to either fallback saves but leaves the
    /// preview as it is.
    /// </summary>
    private void cbSecondaryFont_SelectedIndexChanged(object sender, EventArgs e) {
      if(disableEvents) return;
      SaveData();
    }

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label lblPrimaryFont;
    private FontComboBox cbPrimaryFont;
    private FontComboBox cbSecondaryFont;
    private System.Windows.Forms.Label lblSecondaryFont;
    private FontComboBox cbThirdFont;
    private System.Windows.Forms.Label lblThirdFont;

    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Both fallback combos are wired to cbSecondaryFont_SelectedIndexChanged, and only the primary
    /// combo has its own handler.
    /// </summary>
    private void InitializeComponent() {
      this.lblPrimaryFont = new System.Windows.Forms.Label();
      this.lblSecondaryFont = new System.Windows.Forms.Label();
      this.lblThirdFont = new System.Windows.Forms.Label();
      this.cbThirdFont = new FontComboBox();
      this.cbSecondaryFont = new FontComboBox();
      this.cbPrimaryFont = new FontComboBox();
      this.SuspendLayout();
      // 
      // lblPrimaryFont
      // 
      this.lblPrimaryFont.AutoSize = true;
      this.lblPrimaryFont.Location = new System.Drawing.Point(6, 6);
      this.lblPrimaryFont.Name = "lblPrimaryFont";
      this.lblPrimaryFont.Size = new System.Drawing.Size(68, 13);
      this.lblPrimaryFont.TabIndex = 0;
      this.lblPrimaryFont.Text = "Primarni font";
      // 
      // lblSecondaryFont
      // 
      this.lblSecondaryFont.AutoSize = true;
      this.lblSecondaryFont.Location = new System.Drawing.Point(6, 62);
      this.lblSecondaryFont.Name = "lblSecondaryFont";
      this.lblSecondaryFont.Size = new System.Drawing.Size(101, 13);
      this.lblSecondaryFont.TabIndex = 2;
      this.lblSecondaryFont.Text = "Prvni zastupny font";
      // 
      // lblThirdFont
      // 
      this.lblThirdFont.AutoSize = true;
      this.lblThirdFont.Location = new System.Drawing.Point(6, 104);
      this.lblThirdFont.Name = "lblThirdFont";
      this.lblThirdFont.Size = new System.Drawing.Size(99, 13);
      this.lblThirdFont.TabIndex = 4;
      this.lblThirdFont.Text = "Treti zastupny font";
      // 
      // cbThirdFont
      // 
      this.cbThirdFont.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbThirdFont.DropDownHeight = 300;
      this.cbThirdFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbThirdFont.DropDownWidth = 357;
      this.cbThirdFont.FormattingEnabled = true;
      this.cbThirdFont.IntegralHeight = false;
      this.cbThirdFont.Location = new System.Drawing.Point(6, 118);
      this.cbThirdFont.Name = "cbThirdFont";
      this.cbThirdFont.NothingString = "(Není vybráno)";
      this.cbThirdFont.Size = new System.Drawing.Size(220, 22);
      this.cbThirdFont.TabIndex = 5;
      this.cbThirdFont.SelectedIndexChanged += new System.EventHandler(this.cbSecondaryFont_SelectedIndexChanged);
      // 
      // cbSecondaryFont
      // 
      this.cbSecondaryFont.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbSecondaryFont.DropDownHeight = 300;
      this.cbSecondaryFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbSecondaryFont.DropDownWidth = 357;
      this.cbSecondaryFont.FormattingEnabled = true;
      this.cbSecondaryFont.IntegralHeight = false;
      this.cbSecondaryFont.Location = new System.Drawing.Point(6, 76);
      this.cbSecondaryFont.Name = "cbSecondaryFont";
      this.cbSecondaryFont.NothingString = "(Není vybráno)";
      this.cbSecondaryFont.Size = new System.Drawing.Size(220, 22);
      this.cbSecondaryFont.TabIndex = 3;
      this.cbSecondaryFont.SelectedIndexChanged += new System.EventHandler(this.cbSecondaryFont_SelectedIndexChanged);
      // 
      // cbPrimaryFont
      // 
      this.cbPrimaryFont.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbPrimaryFont.DropDownHeight = 300;
      this.cbPrimaryFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbPrimaryFont.DropDownWidth = 357;
      this.cbPrimaryFont.FormattingEnabled = true;
      this.cbPrimaryFont.IntegralHeight = false;
      this.cbPrimaryFont.Location = new System.Drawing.Point(6, 20);
      this.cbPrimaryFont.Name = "cbPrimaryFont";
      this.cbPrimaryFont.NothingString = "(Není vybráno)";
      this.cbPrimaryFont.Size = new System.Drawing.Size(220, 22);
      this.cbPrimaryFont.TabIndex = 1;
      this.cbPrimaryFont.SelectedIndexChanged += new System.EventHandler(this.cbPrimaryFont_SelectedIndexChanged);
      // 
      // FontFamily
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this.cbThirdFont);
      this.Controls.Add(this.lblThirdFont);
      this.Controls.Add(this.cbSecondaryFont);
      this.Controls.Add(this.lblSecondaryFont);
      this.Controls.Add(this.cbPrimaryFont);
      this.Controls.Add(this.lblPrimaryFont);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "FontFamily";
      this.Size = new System.Drawing.Size(371, 255);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
