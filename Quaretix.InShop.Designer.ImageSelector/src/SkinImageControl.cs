/*
 * Lists the skin images known to the layout module in an owner-drawn combo box, each shown with a
 * thumbnail or placeholder icon beside text details, and reports the chosen image's ID. Setting
 * Infrastructure drives everything: it builds the layout module and the SQL file system, reads the
 * localized size format, then fills the list. Each image record is paired with its stored file,
 * and images whose file cannot be found are left out. Items are painted one by one through
 * cbImages_DrawItem and DrawImage, and selection changes are passed on through DataChanged.
 */
using System;
using System.ComponentModel;
using Drawing = System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.Dialogs;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.ImageSelector
{
  public partial class SkinImageControl : UserControl
  {
    /// <summary>
    /// Stays null until the Infrastructure property is set; it supplies the database engine, log,
    /// cache, business core and language strings used below.
    /// </summary>
    private DesignerInfrastructure infrastructure;
    private LayoutModule.LayoutModule layoutModule;
    private SQLFileSystem sqlFileSystem;
    /// <summary>
    /// Size of the box the picture is centred in. A 48x48 icon in an item at X=0, Y=0 lands at
    /// offsetX = 13 + (80-48)/2 = 29 and offsetY = 15 + (60-48)/2 = 21.
    /// </summary>
    private const int THUMBNAIL_WIDTH = 80;
    private const int THUMBNAIL_HEIGHT = 60;
    /// <summary>
    /// Raised from cbImages_SelectedIndexChanged, so it can also fire while LoadImages clears the
    /// list and selects the first item.
    /// </summary>
    public event EventHandler DataChanged;


    public SkinImageControl()
    {
      InitializeComponent();
    }

    #region Properties
    public DesignerInfrastructure Infrastructure
    {
      get { return this.infrastructure; }
      // The order matters: CreateComponentsEx must run first because LoadImages reads layoutModule
      // and sqlFileSystem. UpdateGUI sets strSizeFormat before any item is drawn. Each non-null
      // assignment rebuilds both modules and reloads the list, while assigning null leaves the
      // previous ones in place.
      set
      {
        this.infrastructure = value;
        if (this.infrastructure != null)
        {
          CreateComponentsEx();
          UpdateGUI();
          LoadImages();
        }
      }
    }
    #endregion
    #region createComponentsEx()
    /// <summary>
    /// Loads the files from the REPOSITORIES level so that the GetFileByID lookups in LoadImages
    /// have files to match against.
    /// </summary>
    private void CreateComponentsEx()
    {
      this.layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(this.infrastructure.DbEngine, this.infrastructure.LogObject, this.infrastructure.CacheManager, infrastructure.BusinessCore);
      this.sqlFileSystem = new SQLFileSystem(this.infrastructure.DbEngine);
      this.sqlFileSystem.LoadFilesFromLevel(SQLLevels.REPOSITORIES, 0);
    }
    #endregion
    #region LoadImages
    /// <summary>
    /// BeginUpdate is paired with EndUpdate in the finally block so that repainting resumes even if
    /// a lookup throws. An empty image collection leaves the list empty with no selection, and
    /// ImageID then returns Int32.MinValue.
    /// </summary>
    private void LoadImages()
    {
      ImageCollection arrImages = layoutModule.GetAllImages();

      this.cbImages.BeginUpdate();
      try
      {
        this.cbImages.Items.Clear();
        for (int i = 0; i <= arrImages.Count - 1; i++)
        {
          DataHolder data = new DataHolder();
          data.SqlFile = this.sqlFileSystem.GetFileByID(arrImages[i].Guid);
          data.Image = arrImages[i];
          if (data.SqlFile != null)
            this.cbImages.Items.Add(data);
        }
        if (this.cbImages.Items.Count > 0)
          this.cbImages.SelectedIndex = 0;
      }
      finally
      {
        this.cbImages.EndUpdate();
      }
    }
    #endregion
   #region UpdateGUI
    /// <summary>
    /// Replaces the default in strSizeFormat; the string must accept width, height and file size as
    /// {0}, {1} and {2}.
    /// </summary>
    private void UpdateGUI()
    {
      strSizeFormat = infrastructure.LanguageManager.GetString(551);
    }
    #endregion

    /// <summary>
    /// Pairs the layout image record, which supplies IDImage for ImageID, with its stored file,
    /// which supplies everything that is drawn.
    /// </summary>
    private class DataHolder
    {
      public SQLFile SqlFile;
      public Image Image;
    }

    #region cbImages_DrawItem
    private void cbImages_DrawItem(object sender, DrawItemEventArgs e)
    {
      // The background is painted before the index check so that an area with no item (index -1)
      // is still cleared.
      e.DrawBackground();

      if (e.Index < 0)
        return;

      DataHolder data = (DataHolder)this.cbImages.Items[e.Index];

      if ((e.Index >= 0) && (this.cbImages.Items.Count > 0))
      {
        // A light separator line along the bottom pixel row of each item.
        e.Graphics.DrawLine(Drawing.SystemPens.ControlLight, new Drawing.Point(e.Bounds.X, e.Bounds.Bottom - 1),
          new Drawing.Point(e.Bounds.Right, e.Bounds.Bottom - 1));

        if ((data.SqlFile != null) &&
            (data.SqlFile.IsThumbnailAssigned()))
        {
          using (Drawing.Image imgThumbnail = data.SqlFile.GetThumbnailAsImage())
          {
            DrawImage(e, data.SqlFile, e.Bounds, imgThumbnail);
          }
        }
        else
          DrawImage(e, data.SqlFile, e.Bounds, null);
      }
    }
    #endregion
    #region DrawImage
    private void DrawImage(DrawItemEventArgs e, SQLFile file, Drawing.Rectangle bounds, Drawing.Image image)
    {
      // The rounded frame is 96x76, which is the 80x60 thumbnail box plus an 8-pixel margin on
      // every side: 5+8=13 and 7+8=15 match the picture offsets used below.
      Drawing.Rectangle rectangle = new Drawing.Rectangle(bounds.X + 5, bounds.Y + 7, 96, 76);
      // A file that has data but no stored thumbnail gets the globe icon in its place.
      if ((image == null) && ((file != null) && file.DataAssigned))
        image = Properties.Resources.globe48;

      using (System.Drawing.Pen pen = new Drawing.Pen(Drawing.Color.Gray))
      {
        using (Drawing.Drawing2D.LinearGradientBrush brush = new Drawing.Drawing2D.LinearGradientBrush(rectangle,
          Drawing.SystemColors.ControlLightLight, Drawing.SystemColors.ControlLight, (float)90))
        {
          GraphicUtils.DrawRoundRectangle(e.Graphics, pen, brush, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, 8);

          if ((file != null) && file.DataAssigned)
          {
            if (image != null)
            {

              int offsetX = bounds.X + 13 + (THUMBNAIL_WIDTH - image.Width) / 2;
              int offsetY = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;

              e.Graphics.DrawImage(image, offsetX, offsetY, image.Width, image.Height);
              Drawing.StringFormat format = new Drawing.StringFormat(Drawing.StringFormatFlags.NoWrap);
              format.Trimming = Drawing.StringTrimming.EllipsisCharacter;

              // The text column starts at bounds.X+110 and is bounds.Width-120 wide. Each
              // following line moves down 20 pixels, so with the 93-pixel item height the four
              // lines sit at Y offsets 7, 27, 47 and 67.
              rectangle = new Drawing.Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
              Drawing.Font newFont = new Drawing.Font(this.Font, Drawing.FontStyle.Bold);
              // The text colour follows the selection state, so text on the highlighted row stays
              // readable.
              Drawing.SolidBrush brushText = new Drawing.SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                Drawing.SystemColors.HighlightText : Drawing.SystemColors.ControlText);
              e.Graphics.DrawString(file.OriginalFileName, newFont, brushText, rectangle, format);

              rectangle = new Drawing.Rectangle(rectangle.X, rectangle.Y + 20, rectangle.Width, rectangle.Height);
              e.Graphics.DrawString(file.FileDescription, this.Font, brushText, rectangle, format);
              rectangle = new Drawing.Rectangle(rectangle.X, rectangle.Y + 20, rectangle.Width, rectangle.Height);

              // The size line appears only when both dimensions are positive; otherwise the path
              // moves up into its slot.
              if ((file.DataWidth > 0) && (file.DataHeight > 0))
              {
                e.Graphics.DrawString(String.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()),
                  this.Font, brushText, rectangle, format);
                rectangle = new Drawing.Rectangle(rectangle.X, rectangle.Y + 20, rectangle.Width, rectangle.Height);
              }
              e.Graphics.DrawString(file.OriginalPath, this.Font, brushText, rectangle, format);

              newFont.Dispose();
              brushText.Dispose();
              image.Dispose();
            }
            else
            {
              Drawing.StringFormat format = new Drawing.StringFormat(Drawing.StringFormatFlags.NoWrap);
              format.Trimming = Drawing.StringTrimming.EllipsisCharacter;

              rectangle = new Drawing.Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
              Drawing.Font newFont = new Drawing.Font(this.Font, Drawing.FontStyle.Bold);
              Drawing.SolidBrush brushText = new Drawing.SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? Drawing.SystemColors.HighlightText : Drawing.SystemColors.ControlText);
              e.Graphics.DrawString(file.OriginalFileName, newFont, brushText, rectangle, format);

              rectangle = new Drawing.Rectangle(rectangle.X, rectangle.Y + 20, rectangle.Width, rectangle.Height);
              e.Graphics.DrawString(file.FileDescription, this.Font, brushText, rectangle, format);

              rectangle = new Drawing.Rectangle(rectangle.X, rectangle.Y + 20, rectangle.Width, rectangle.Height);
              if ((file.DataWidth > 0) && (file.DataHeight > 0))
              {
                e.Graphics.DrawString(String.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), this.Font,
                  brushText, rectangle, format);
                rectangle = new Drawing.Rectangle(rectangle.X, rectangle.Y + 20, rectangle.Width, rectangle.Height);
              }

              newFont.Dispose();
              brushText.Dispose();
            }
          }
          else
          {
            // Reached when there is no file or the file holds no data: the none48 icon is drawn
            // with localized string 1423 in bold instead of file details.
            image = Properties.Resources.none48;
            int offsetX = bounds.X + 13 + (THUMBNAIL_WIDTH - image.Width) / 2;
            int offsetY = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;

            e.Graphics.DrawImage(image, offsetX, offsetY, image.Width, image.Height);
            Drawing.StringFormat format = new Drawing.StringFormat(Drawing.StringFormatFlags.NoWrap);
            format.Trimming = Drawing.StringTrimming.EllipsisCharacter;

            rectangle = new Drawing.Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
            Drawing.Font newFont = new Drawing.Font(this.Font, Drawing.FontStyle.Bold);
            Drawing.SolidBrush brushText = new Drawing.SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? Drawing.SystemColors.HighlightText : Drawing.SystemColors.ControlText);
            e.Graphics.DrawString(this.infrastructure.LanguageManager.GetString(1423), newFont, brushText, rectangle, format);

            newFont.Dispose();
            brushText.Dispose();
            image.Dispose();
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Returns Int32.MinValue when nothing is selected; otherwise returns the IDImage of the
    /// selected layout image.
    /// </summary>
    public Int32 ImageID
    {
      get
      {
        if (this.cbImages.SelectedItem == null)
          return Int32.MinValue;
        else
          return (((DataHolder)this.cbImages.SelectedItem).Image.IDImage);
      }
    }

    /// <summary>
    /// Passes the combo box, not this control, as the sender.
    /// </summary>
    private void cbImages_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (DataChanged != null)
        DataChanged(sender, new EventArgs());

    }
    /// <summary>
    /// The default used until UpdateGUI replaces it with the localized format.
    /// </summary>
    private string strSizeFormat = "{0}x{1} pixelu, {2}";
  }
}
