/*
 * A grid-based editor for a list of derived named colors. Setting Colors fills one grid row per
 * color, tags the row with the color object and subscribes to its OnChange so the row repaints
 * when the color changes. Entering a row stores that color as the selection and loads its source
 * and derivations into the detail panel while an event lock is held. The combo and the four
 * numeric boxes write back to the selected color only when no lock is held. The swatch column and
 * the preview panel are painted from the color's Value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules
{
  public class ColorVariablesEdit : UserControl
  {
    /// <summary>
    /// Row i of the grid carries _colors[i] in its Tag; null leaves the grid empty.
    /// </summary>
    List<DerivedNamedColor> _colors = null;
    /// <summary>
    /// Set only by showColor when a row is entered; the edit handlers write into this object.
    /// </summary>
    DerivedNamedColor _selectedColor = null;

    private System.Windows.Forms.DataGridView colorGrid;
    private System.Windows.Forms.Panel pnlDetail;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblBaseColor;
    private Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ColorCombo cbColors;
    private System.Windows.Forms.Panel pnlModifications;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numHue;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numSaturate;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label lblLighten;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numLighten;
    private System.Windows.Forms.Panel pnlPreview;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numShiftTransparency;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.DataGridViewTextBoxColumn colColorName;
    private System.Windows.Forms.DataGridViewTextBoxColumn colColorValue;
    private System.Windows.Forms.DataGridViewTextBoxColumn colColorCode;
    private System.Windows.Forms.DataGridViewButtonColumn colBtn;

    /// <summary>
    /// The lock is a counter so that locks can nest: showColor takes it, then showDerivations takes
    /// it again, and the inner unlock leaves the count at 1, so edit handlers stay muted until the
    /// outer finally runs.
    /// </summary>
    private void lockEvents()
    {
      _eventsLock++;
    }

    private void unlockEvents()
    {
      // The count never drops below zero, so an unmatched unlock is ignored.
      if (_eventsLock > 0) _eventsLock--;
    }

    private bool eventsLocked()
    {
      return _eventsLock > 0;
    }

    int _eventsLock = 0;

    public ColorVariablesEdit()
    {
      InitializeComponent();
    }

    public List<DerivedNamedColor> Colors
    {
      get { return _colors; }
      set { setColors(value); }
    }

    public DerivedNamedColor SelectedColor
    {
      get { return getSelectedColor(); }
    }

    /// <summary>
    /// RowCount is set before the loop so every index written below already exists.
    /// </summary>
    private void setColors(List<DerivedNamedColor> value)
    {
      _colors = value;

      if (_colors != null)
      {
        colorGrid.RowCount = _colors.Count;

        for (int i = 0; i < _colors.Count; i++)
        {
          var cl = _colors[i];
          colorGrid.Rows[i].Tag = cl;

          cl.OnChange += new EventHandler(color_OnChange);

          colorGrid.Rows[i].Cells[0].Value = cl.CustomName;
          // Left empty because colorGrid_CellPainting draws the swatch over this cell.
          colorGrid.Rows[i].Cells[1].Value = string.Empty;
          colorGrid.Rows[i].Cells[2].Value = cl.getDerivedCssSource();
        }

        if (_colors.Count > 0)
          colorGrid.CurrentCell = colorGrid.Rows[0].Cells[0];
      }
      else colorGrid.RowCount = 0;


    }

    /// <summary>
    /// Only repaints the row; the code text in column 2 is not rewritten here.
    /// </summary>
    void color_OnChange(object sender, EventArgs e)
    {
      var idx = getRowOfColor(sender as DerivedNamedColor);

      if (idx != -1)
        colorGrid.InvalidateRow(idx);
    }

    /// <summary>
    /// Linear search that matches by reference or by equal UID; returns -1 when no row matches.
    /// </summary>
    private int getRowOfColor(DerivedNamedColor derivedNamedColor)
    {
      for (int i = 0; i < colorGrid.Rows.Count; i++)
      {
        var c = getColor(i);
        if (c == derivedNamedColor || c.UID == derivedNamedColor.UID)
          return i;
      }

      return -1;
    }

    private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      // Reacts only to clicks in a button column other than the first column.
      if (e.ColumnIndex > 0 && colorGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
      {
        editColor(getColor(e.RowIndex));
      }
    }

    private DerivedNamedColor getColor(int rowIndex)
    {
      // Header clicks report a negative row index, which yields null here.
      if (rowIndex < 0) return null;
      return colorGrid.Rows[rowIndex].Tag as DerivedNamedColor;
    }

    private void editColor(DerivedNamedColor value)
    {
      colorGrid.Invalidate();
    }

    /// <summary>
    /// Paints the colColorValue cell as a filled swatch. Inflate(-2,-2) shrinks every side by 2 px,
    /// so a 60×22 cell gets a 56×18 swatch. Setting Handled skips default painting for that cell.
    /// Rows without a tagged color fall through to normal painting.
    /// </summary>
    private void colorGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      if (colorGrid.Columns["colColorValue"].Index == e.ColumnIndex &&
          e.RowIndex >= 0)
      {
        var rect = new Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
        rect.Inflate(-2, -2);

        var cnclr = getColor(e.RowIndex);

        if (cnclr != null)
        {
          var c = cnclr.Value;

          using (var brush = new SolidBrush(c))
          {
            e.Graphics.FillRectangle(brush, rect);
            e.Graphics.DrawRectangle(SystemPens.Control, rect);
          }

          e.Handled = true;

        }
      }

    }

    private void colorGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
    }

    /// <summary>
    /// While loading (lock held) nothing is written back, but the modifications panel state and the
    /// preview still update.
    /// </summary>
    private void cbColors_OnColorSelected(object sender, EventArgs e)
    {
      if (SelectedColor == null) return;

      if (!eventsLocked())
      {
        // A derived entry becomes SourceColor; a plain Color becomes BaseColor.
        if (cbColors.SelectedIsDerived)
          SelectedColor.SourceColor = cbColors.SelectedItem as DerivedNamedColor;
        else if (cbColors.SelectedItem is Color)
          SelectedColor.BaseColor = (Color)cbColors.SelectedItem;

        // Refreshes the code column of the current row, which showColor made the selected one.
        colorGrid.CurrentRow.Cells[2].Value = SelectedColor.getDerivedCssSource();
      }

      // Derivations can be edited only while the combo has a selection.
      pnlModifications.Enabled = cbColors.SelectedItem != null;

      showPreview();
    }


    /// <summary>
    /// All four boxes are zeroed first, so a mode missing from the derivations shows 0, and null
    /// derivations leave everything at 0 (the finally still unlocks). If a mode appears twice, the
    /// later entry wins. The lock keeps numLighten_ValueChanged from writing a half-loaded set
    /// back.
    /// </summary>
    private void showDerivations(ColorDerivations derivations)
    {
      lockEvents();
      try
      {
        numLighten.Value = 0m;
        numHue.Value = 0m;
        numSaturate.Value = 0m;
        numShiftTransparency.Value = 0m;

        if (derivations == null) return;

        foreach (var d in derivations)
        {
          switch (d.Mode)
          {
            case EnumColorDerivation.lighten:
              numLighten.Value = d.Amount;
              break;
            case EnumColorDerivation.saturate:
              numSaturate.Value = d.Amount;
              break;
            case EnumColorDerivation.shifthue:
              numHue.Value = d.Amount;
              break;
            case EnumColorDerivation.shiftTransparency:
              numShiftTransparency.Value = d.Amount;
              break;
          }
        }
      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Builds a new collection in the fixed order lighten, saturate, hue, transparency and skips
    /// zero boxes, so all zeros give an empty collection, not null.
    /// </summary>
    private ColorDerivations acceptDerivations()
    {
      var result = new ColorDerivations();

      void add(EnumColorDerivation aMode, decimal aAmount)
      {
        // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4.
        result.Add(
            new ColorDerivation()
            {
              Mode = aMode,
              Amount = (int)Math.Round(aAmount)
            });
      }

      if (numLighten.Value != 0m) add(EnumColorDerivation.lighten, numLighten.Value);
      if (numSaturate.Value != 0m) add(EnumColorDerivation.saturate, numSaturate.Value);
      if (numHue.Value != 0m) add(EnumColorDerivation.shifthue, numHue.Value);
      if (numShiftTransparency.Value != 0m) add(EnumColorDerivation.shiftTransparency, numShiftTransparency.Value);

      return result;
    }

    private DerivedNamedColor getSelectedColor()
    {
      return _selectedColor;
    }

    /// <summary>
    /// Shared ValueChanged handler of all four boxes; it replaces the whole derivation collection
    /// each time.
    /// </summary>
    private void numLighten_ValueChanged(object sender, EventArgs e)
    {
      if (!eventsLocked() && SelectedColor != null)
      {
        SelectedColor.ColorDerivations = acceptDerivations();
      }

      showPreview();
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.colorGrid = new System.Windows.Forms.DataGridView();
      this.pnlDetail = new System.Windows.Forms.Panel();
      this.pnlModifications = new System.Windows.Forms.Panel();
      this.pnlPreview = new System.Windows.Forms.Panel();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.lblLighten = new System.Windows.Forms.Label();
      this.lblBaseColor = new System.Windows.Forms.Label();
      this.cbColors = new Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ColorCombo();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.numHue = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
      this.numSaturate = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
      this.numLighten = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
      this.label6 = new System.Windows.Forms.Label();
      this.numShiftTransparency = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
      this.label7 = new System.Windows.Forms.Label();
      this.colColorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colColorValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colColorCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colBtn = new System.Windows.Forms.DataGridViewButtonColumn();
      ((System.ComponentModel.ISupportInitialize)(this.colorGrid)).BeginInit();
      this.pnlDetail.SuspendLayout();
      this.pnlModifications.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHue)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numSaturate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLighten)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numShiftTransparency)).BeginInit();
      this.SuspendLayout();
      // 
      // colorGrid
      // 
      this.colorGrid.AllowUserToAddRows = false;
      this.colorGrid.AllowUserToDeleteRows = false;
      this.colorGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.colorGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colColorName,
            this.colColorValue,
            this.colColorCode,
            this.colBtn});
      this.colorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.colorGrid.Location = new System.Drawing.Point(0, 0);
      this.colorGrid.Name = "colorGrid";
      this.colorGrid.Size = new System.Drawing.Size(481, 277);
      this.colorGrid.TabIndex = 0;
      this.colorGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
      this.colorGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.colorGrid_CellEnter);
      this.colorGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.colorGrid_CellFormatting);
      this.colorGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.colorGrid_CellPainting);
      this.colorGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.colorGrid_RowEnter);
      // 
      // pnlDetail
      // 
      this.pnlDetail.Controls.Add(this.pnlModifications);
      this.pnlDetail.Controls.Add(this.lblBaseColor);
      this.pnlDetail.Controls.Add(this.cbColors);
      this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Right;
      this.pnlDetail.Location = new System.Drawing.Point(481, 0);
      this.pnlDetail.Name = "pnlDetail";
      this.pnlDetail.Size = new System.Drawing.Size(200, 277);
      this.pnlDetail.TabIndex = 1;
      // 
      // pnlModifications
      // 
      this.pnlModifications.Controls.Add(this.label7);
      this.pnlModifications.Controls.Add(this.label6);
      this.pnlModifications.Controls.Add(this.numShiftTransparency);
      this.pnlModifications.Controls.Add(this.pnlPreview);
      this.pnlModifications.Controls.Add(this.label4);
      this.pnlModifications.Controls.Add(this.label5);
      this.pnlModifications.Controls.Add(this.numHue);
      this.pnlModifications.Controls.Add(this.label2);
      this.pnlModifications.Controls.Add(this.label3);
      this.pnlModifications.Controls.Add(this.numSaturate);
      this.pnlModifications.Controls.Add(this.label1);
      this.pnlModifications.Controls.Add(this.lblLighten);
      this.pnlModifications.Controls.Add(this.numLighten);
      this.pnlModifications.Location = new System.Drawing.Point(11, 72);
      this.pnlModifications.Name = "pnlModifications";
      this.pnlModifications.Size = new System.Drawing.Size(188, 204);
      this.pnlModifications.TabIndex = 11;
      // 
      // pnlPreview
      // 
      this.pnlPreview.Location = new System.Drawing.Point(19, 139);
      this.pnlPreview.Name = "pnlPreview";
      this.pnlPreview.Size = new System.Drawing.Size(149, 50);
      this.pnlPreview.TabIndex = 20;
      this.pnlPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPreview_Paint);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(161, 79);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(11, 13);
      this.label4.TabIndex = 19;
      this.label4.Text = "°";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(14, 77);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(82, 13);
      this.label5.TabIndex = 18;
      this.label5.Text = "Změna odstínu:";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(161, 47);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(15, 13);
      this.label2.TabIndex = 16;
      this.label2.Text = "%";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(12, 45);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(56, 13);
      this.label3.TabIndex = 15;
      this.label3.Text = "Saturovat:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(161, 15);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(15, 13);
      this.label1.TabIndex = 13;
      this.label1.Text = "%";
      // 
      // lblLighten
      // 
      this.lblLighten.AutoSize = true;
      this.lblLighten.Location = new System.Drawing.Point(12, 13);
      this.lblLighten.Name = "lblLighten";
      this.lblLighten.Size = new System.Drawing.Size(88, 13);
      this.lblLighten.TabIndex = 12;
      this.lblLighten.Text = "Zesvětlit/ztmavit:";
      // 
      // lblBaseColor
      // 
      this.lblBaseColor.AutoSize = true;
      this.lblBaseColor.Location = new System.Drawing.Point(21, 28);
      this.lblBaseColor.Name = "lblBaseColor";
      this.lblBaseColor.Size = new System.Drawing.Size(38, 13);
      this.lblBaseColor.TabIndex = 1;
      this.lblBaseColor.Text = "Barva:";
      // 
      // cbColors
      // 
      this.cbColors.ColorCodeBox = null;
      this.cbColors.CssValue = "#000";
      this.cbColors.CustomColors = null;
      this.cbColors.DeleteColorButton = null;
      this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbColors.FormattingEnabled = true;
      this.cbColors.Items.AddRange(new object[] {
            System.Drawing.Color.Black,
            System.Drawing.Color.DimGray,
            System.Drawing.Color.Gray,
            System.Drawing.Color.DarkGray,
            System.Drawing.Color.Silver,
            System.Drawing.Color.LightGray,
            System.Drawing.Color.Gainsboro,
            System.Drawing.Color.WhiteSmoke,
            System.Drawing.Color.White,
            System.Drawing.Color.RosyBrown,
            System.Drawing.Color.IndianRed,
            System.Drawing.Color.Brown,
            System.Drawing.Color.Firebrick,
            System.Drawing.Color.LightCoral,
            System.Drawing.Color.Maroon,
            System.Drawing.Color.DarkRed,
            System.Drawing.Color.Red,
            System.Drawing.Color.Snow,
            System.Drawing.Color.MistyRose,
            System.Drawing.Color.Salmon,
            System.Drawing.Color.Tomato,
            System.Drawing.Color.DarkSalmon,
            System.Drawing.Color.Coral,
            System.Drawing.Color.OrangeRed,
            System.Drawing.Color.LightSalmon,
            System.Drawing.Color.Sienna,
            System.Drawing.Color.SeaShell,
            System.Drawing.Color.Chocolate,
            System.Drawing.Color.SaddleBrown,
            System.Drawing.Color.SandyBrown,
            System.Drawing.Color.PeachPuff,
            System.Drawing.Color.Peru,
            System.Drawing.Color.Linen,
            System.Drawing.Color.Bisque,
            System.Drawing.Color.DarkOrange,
            System.Drawing.Color.BurlyWood,
            System.Drawing.Color.Tan,
            System.Drawing.Color.AntiqueWhite,
            System.Drawing.Color.NavajoWhite,
            System.Drawing.Color.BlanchedAlmond,
            System.Drawing.Color.PapayaWhip,
            System.Drawing.Color.Moccasin,
            System.Drawing.Color.Orange,
            System.Drawing.Color.Wheat,
            System.Drawing.Color.OldLace,
            System.Drawing.Color.FloralWhite,
            System.Drawing.Color.DarkGoldenrod,
            System.Drawing.Color.Goldenrod,
            System.Drawing.Color.Cornsilk,
            System.Drawing.Color.Gold,
            System.Drawing.Color.Khaki,
            System.Drawing.Color.LemonChiffon,
            System.Drawing.Color.PaleGoldenrod,
            System.Drawing.Color.DarkKhaki,
            System.Drawing.Color.Beige,
            System.Drawing.Color.LightGoldenrodYellow,
            System.Drawing.Color.Olive,
            System.Drawing.Color.Yellow,
            System.Drawing.Color.LightYellow,
            System.Drawing.Color.Ivory,
            System.Drawing.Color.OliveDrab,
            System.Drawing.Color.YellowGreen,
            System.Drawing.Color.DarkOliveGreen,
            System.Drawing.Color.GreenYellow,
            System.Drawing.Color.Chartreuse,
            System.Drawing.Color.LawnGreen,
            System.Drawing.Color.DarkSeaGreen,
            System.Drawing.Color.ForestGreen,
            System.Drawing.Color.LimeGreen,
            System.Drawing.Color.LightGreen,
            System.Drawing.Color.PaleGreen,
            System.Drawing.Color.DarkGreen,
            System.Drawing.Color.Green,
            System.Drawing.Color.Lime,
            System.Drawing.Color.Honeydew,
            System.Drawing.Color.SeaGreen,
            System.Drawing.Color.MediumSeaGreen,
            System.Drawing.Color.SpringGreen,
            System.Drawing.Color.MintCream,
            System.Drawing.Color.MediumSpringGreen,
            System.Drawing.Color.MediumAquamarine,
            System.Drawing.Color.Aquamarine,
            System.Drawing.Color.Turquoise,
            System.Drawing.Color.LightSeaGreen,
            System.Drawing.Color.MediumTurquoise,
            System.Drawing.Color.DarkSlateGray,
            System.Drawing.Color.PaleTurquoise,
            System.Drawing.Color.Teal,
            System.Drawing.Color.DarkCyan,
            System.Drawing.Color.Cyan,
            System.Drawing.Color.Aqua,
            System.Drawing.Color.LightCyan,
            System.Drawing.Color.Azure,
            System.Drawing.Color.DarkTurquoise,
            System.Drawing.Color.CadetBlue,
            System.Drawing.Color.PowderBlue,
            System.Drawing.Color.LightBlue,
            System.Drawing.Color.DeepSkyBlue,
            System.Drawing.Color.SkyBlue,
            System.Drawing.Color.LightSkyBlue,
            System.Drawing.Color.SteelBlue,
            System.Drawing.Color.AliceBlue,
            System.Drawing.Color.SlateGray,
            System.Drawing.Color.LightSlateGray,
            System.Drawing.Color.DodgerBlue,
            System.Drawing.Color.LightSteelBlue,
            System.Drawing.Color.CornflowerBlue,
            System.Drawing.Color.RoyalBlue,
            System.Drawing.Color.MidnightBlue,
            System.Drawing.Color.Lavender,
            System.Drawing.Color.Navy,
            System.Drawing.Color.DarkBlue,
            System.Drawing.Color.MediumBlue,
            System.Drawing.Color.Blue,
            System.Drawing.Color.GhostWhite,
            System.Drawing.Color.DarkSlateBlue,
            System.Drawing.Color.SlateBlue,
            System.Drawing.Color.MediumSlateBlue,
            System.Drawing.Color.MediumPurple,
            System.Drawing.Color.BlueViolet,
            System.Drawing.Color.Indigo,
            System.Drawing.Color.DarkOrchid,
            System.Drawing.Color.DarkViolet,
            System.Drawing.Color.MediumOrchid,
            System.Drawing.Color.Thistle,
            System.Drawing.Color.Plum,
            System.Drawing.Color.Violet,
            System.Drawing.Color.Purple,
            System.Drawing.Color.DarkMagenta,
            System.Drawing.Color.Fuchsia,
            System.Drawing.Color.Magenta,
            System.Drawing.Color.Orchid,
            System.Drawing.Color.MediumVioletRed,
            System.Drawing.Color.DeepPink,
            System.Drawing.Color.HotPink,
            System.Drawing.Color.PaleVioletRed,
            System.Drawing.Color.LavenderBlush,
            System.Drawing.Color.Crimson,
            System.Drawing.Color.Pink,
            System.Drawing.Color.LightPink});
      this.cbColors.Location = new System.Drawing.Point(22, 45);
      this.cbColors.Name = "cbColors";
      this.cbColors.NewColorButton = null;
      this.cbColors.numTransparency = null;
      this.cbColors.PredefinedColors = null;
      this.cbColors.Size = new System.Drawing.Size(158, 21);
      this.cbColors.TabIndex = 0;
      this.cbColors.TransparentEnabled = false;
      this.cbColors.TransparentName = "(průhledná)";
      this.cbColors.UnknownColorName = "Vlastní";
      this.cbColors.OnColorSelected += new System.EventHandler(this.cbColors_OnColorSelected);
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.HeaderText = "Název barvy";
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.Width = 200;
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.HeaderText = "Barva";
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      this.dataGridViewTextBoxColumn2.Width = 60;
      // 
      // dataGridViewTextBoxColumn3
      // 
      this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn3.HeaderText = "Kód";
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      // 
      // numHue
      // 
      this.numHue.Location = new System.Drawing.Point(108, 75);
      this.numHue.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
      this.numHue.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
      this.numHue.Name = "numHue";
      this.numHue.Size = new System.Drawing.Size(51, 20);
      this.numHue.TabIndex = 17;
      this.numHue.ValueChanged += new System.EventHandler(this.numLighten_ValueChanged);
      // 
      // numSaturate
      // 
      this.numSaturate.Location = new System.Drawing.Point(106, 43);
      this.numSaturate.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
      this.numSaturate.Name = "numSaturate";
      this.numSaturate.Size = new System.Drawing.Size(51, 20);
      this.numSaturate.TabIndex = 14;
      this.numSaturate.ValueChanged += new System.EventHandler(this.numLighten_ValueChanged);
      // 
      // numLighten
      // 
      this.numLighten.Location = new System.Drawing.Point(106, 11);
      this.numLighten.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
      this.numLighten.Name = "numLighten";
      this.numLighten.Size = new System.Drawing.Size(51, 20);
      this.numLighten.TabIndex = 11;
      this.numLighten.ValueChanged += new System.EventHandler(this.numLighten_ValueChanged);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(15, 109);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(66, 13);
      this.label6.TabIndex = 22;
      this.label6.Text = "Průhlednost:";
      // 
      // numShiftTransparency
      // 
      this.numShiftTransparency.Location = new System.Drawing.Point(109, 107);
      this.numShiftTransparency.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
      this.numShiftTransparency.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
      this.numShiftTransparency.Name = "numShiftTransparency";
      this.numShiftTransparency.Size = new System.Drawing.Size(51, 20);
      this.numShiftTransparency.TabIndex = 21;
      this.numShiftTransparency.ValueChanged += new System.EventHandler(this.numLighten_ValueChanged);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(163, 109);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(15, 13);
      this.label7.TabIndex = 23;
      this.label7.Text = "%";
      // 
      // colColorName
      // 
      this.colColorName.HeaderText = "Název barvy";
      this.colColorName.Name = "colColorName";
      this.colColorName.Width = 200;
      // 
      // colColorValue
      // 
      this.colColorValue.HeaderText = "Barva";
      this.colColorValue.Name = "colColorValue";
      this.colColorValue.Width = 60;
      // 
      // colColorCode
      // 
      this.colColorCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.colColorCode.HeaderText = "Kód/odvození";
      this.colColorCode.Name = "colColorCode";
      // 
      // colBtn
      // 
      this.colBtn.HeaderText = "Změnit";
      this.colBtn.Name = "colBtn";
      this.colBtn.Text = "...";
      this.colBtn.Width = 24;
      // 
      // ColorVariablesEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.colorGrid);
      this.Controls.Add(this.pnlDetail);
      this.Name = "ColorVariablesEdit";
      this.Size = new System.Drawing.Size(681, 277);
      ((System.ComponentModel.ISupportInitialize)(this.colorGrid)).EndInit();
      this.pnlDetail.ResumeLayout(false);
      this.pnlDetail.PerformLayout();
      this.pnlModifications.ResumeLayout(false);
      this.pnlModifications.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHue)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numSaturate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLighten)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numShiftTransparency)).EndInit();
      this.ResumeLayout(false);

    }

    private void colorGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
      var cn = getColor(e.RowIndex);

      showColor(cn);

    }

    /// <summary>
    /// A null color hides the detail panel. Otherwise the combo is offered only the colors listed
    /// before this one as sources.
    /// </summary>
    private void showColor(DerivedNamedColor aColor)
    {
      _selectedColor = aColor;

      if (aColor == null)
      {
        pnlDetail.Visible = false;
      }
      else
      {
        cbColors.PredefinedColors = getPrevPredefinedColors(aColor);

        lockEvents();
        try
        {
          // A derived source is selected through its UID; any other source is selected as an item.
          if (aColor.SourceColor != null && aColor.SourceColor is DerivedNamedColor)
            cbColors.CssValue = (aColor.SourceColor as DerivedNamedColor).UID;
          else if (aColor.SourceColor != null)
            cbColors.SelectedItem = aColor.SourceColor;
          else
          {
            // With no source, the base color is chosen as an item. If the combo then reports no
            // selection, its CSS text is used instead.
            cbColors.SelectedItem = aColor.BaseColor;
            if (cbColors.SelectedItem == null)
            {
              cbColors.CssValue = new ColorCssValue( aColor.BaseColor).RawValue;
            }
          }

          showDerivations(aColor.ColorDerivations);

        }
        finally
        {
          unlockEvents();
        }

        // Runs after unlocking so the preview reflects the loaded values.
        showPreview();

        pnlDetail.Visible = true;
      }
    }

    /// <summary>
    /// Returns the colors before forColor, matched by reference or UID. For [A,B,C], C gives [A,B]
    /// and A gives an empty list. If forColor is not in the list, every color is returned.
    /// </summary>
    private List<DerivedNamedColor> getPrevPredefinedColors(DerivedNamedColor forColor)
    {
      var result = new List<DerivedNamedColor>();

      for (int i = 0; i < _colors.Count; i++)
      {
        var color = _colors[i];
        if (color == forColor || color.UID == forColor.UID) // find current
        {
          break;
        }
        else
        {  //all prev are included
          result.Add(color);
        }
      }

      return result;
    }

    /// <summary>
    /// Repaints both the current row's swatch and the preview panel.
    /// </summary>
    private void showPreview()
    {
      if (colorGrid.CurrentRow != null)
        colorGrid.InvalidateRow(colorGrid.CurrentRow.Index);

      pnlPreview.Invalidate();
    }

    /// <summary>
    /// Shows white when nothing is selected. A checkerboard is laid under any color whose alpha is
    /// below 255 so that translucency is visible.
    /// </summary>
    private void pnlPreview_Paint(object sender, PaintEventArgs e)
    {
      var clr = Color.White;

      if (SelectedColor != null)
        clr = SelectedColor.Value;

      var r = this.pnlPreview.DisplayRectangle;

      if (clr.A != 255)
      { // is transparent
        fillTransparentBackground(e.Graphics, e.ClipRectangle);
      }

      using (var brush = new SolidBrush(clr))
        e.Graphics.FillRectangle(brush, e.ClipRectangle);

      e.Graphics.DrawRectangle( SystemPens.Control, r);
    }

    /// <summary>
    /// Draws 10 px squares in light/dark pairs and swaps the brushes after each row, producing a
    /// checkerboard. The clip trims squares that overhang rect. For example, with Left 0 and width
    /// 149, the last pair starts at x=140 and its dark square at 150 is clipped.
    /// </summary>
    private void fillTransparentBackground(Graphics graphics, Rectangle rect)
    {
      var size = 10;

      var brush1 = SystemBrushes.ControlLight;
      var brush2 = SystemBrushes.ControlDark;

      var oldClip = graphics.Clip;

      using (var newClip = new Region(rect))
      {
        graphics.Clip = newClip;

        for (int y = rect.Top; y < rect.Bottom; y += size)
        {
          for (int x = rect.Left; x < rect.Right; x += 2 * size)
          {
            var rct1 = new Rectangle(x, y, size, size);
            graphics.FillRectangle(brush1, rct1);

            var rct2 = new Rectangle(x + size, y, size, size);
            graphics.FillRectangle(brush2, rct2);
          }

          // toggle
          var tmp = brush1;
          brush1 = brush2;
          brush2 = tmp;
        }

        // Restores the caller's clip so later drawing in the same paint pass is not confined to
        // rect.
        graphics.Clip = oldClip;
      } // using newClip
    }

    private void colorGrid_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
    }
  }
}
