/*
 * A drop-down picture picker for the image slots of a skin. It lists the image identifiers of one
 * priority group in an owner-drawn list box, each with a framed thumbnail, file name, description
 * and size, and lets the user replace the picture behind a slot. Setting SelectedSkin rebuilds the
 * group combo from the identifiers visible under the skin's template set, then calls LoadImages,
 * which attaches the stored file for each visible identifier through the SQL file system. The
 * current ImageSizeEnum drives both the item height given to MeasureItem and the layout in
 * DrawImage. PopUp hosts the control in a PKPopup, and WndProc answers hit-test and min/max
 * messages so it can be resized within MinimumSize and MaximumSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Categories;
using Quaretix.InShop.Collections;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.Common;
using Quaretix.InShop.Common.BLCore;
using Quaretix.InShop.Common.GUI.Components;
using Quaretix.InShop.Common.GUIUtils;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.Infrastructure.CacheManager;
using Quaretix.InShop.Designer.Infrastructure.FilterToolbarModule;
using Quaretix.InShop.Designer.Infrastructure.ProfilerCore;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Modules;
using GraphicUtils = Quaretix.InShop.Designer.GUI.Components.GraphicUtils;
using PKPopup = Quaretix.InShop.Designer.GUI.Components.PKPopup;
using ImageSelector = Quaretix.InShop.Designer.ImageSelector.ImageSelector;
using Image = Quaretix.InShop.LayoutModule.Image;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using InstanceInfo = Quaretix.InShop.Designer.Modules.LayoutModule.InstanceInfo;
using Quaretix.InShop.Designer.Modules.Properties;

namespace Quaretix.InShop.Designer.Modules {
    public partial class PictureList : UserControl {
        /// <summary>
        /// Base thumbnail frame for the big size. getThumbnailSize keeps this 80:60 ratio for every
        /// size, so medium becomes 53x40 and small 27x20.
        /// </summary>
        private const int THUMBNAIL_WIDTH = 80;
        private const int THUMBNAIL_HEIGHT = 60;

        /// <summary>
        /// Window message numbers handled by InternalProcessResizing, and the hit-test codes that
        /// OnNcHitTest writes into m.Result. These codes make Windows treat a strip as a resize
        /// edge, or pass the mouse through with HTTRANSPARENT.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int WM_GETMINMAXINFO = 0x0024;
        private const int HTTRANSPARENT = -1;
        private const int HTLEFT = 10;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOMLEFT = 16;

        /// <summary>
        /// Property names that FormPlacementManager restores in PopUp. Splitting on ';' yields four
        /// names. SaveProperties in popup_Closed is called without this list.
        /// </summary>
        private static string[] PropertiesToSave = "SelectedPriority;ImageSize;Width;Height".Split(new char[] { ';' });

        /// <summary>
        /// File store for image data and thumbnails, shared by LoadImages, editPicture and
        /// CheckAndDeleteSelectedImage. Files are read into it by LoadImagesFromDatabase.
        /// </summary>
        private SQLFileSystem sqlFileSystem;
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        /// <summary>
        /// Skin whose images are listed, set through SelectedSkin. While it is null, LoadImages
        /// returns without touching the list, and CheckAndDeleteSelectedImage and editPicture need
        /// it for its Schema.
        /// </summary>
        private Skin selectedSkin;
        /// <summary>
        /// Hidden by Hide when it is not null. A mouse down on it also hides the picker.
        /// </summary>
        private Panel defocusPanel;
        private bool _resizable;
        /// <summary>
        /// Created by each PopUp call and closed by Hide. editPicture disables its auto close while
        /// the image selector is open.
        /// </summary>
        private PKPopup popup;
        /// <summary>
        /// Template options, loaded lazily by EnsureImageVisibilityXmlLoaded and asked per
        /// identifier whether an image is visible.
        /// </summary>
        private Quaretix.InShop.Designer.DesignerUtilities.TemplateOptionsProvider templateOptionsProvider;
        /// <summary>
        /// Created on the first PaintSizeGrip call made with visual styles on, and reused after
        /// that.
        /// </summary>
        private System.Windows.Forms.VisualStyles.VisualStyleRenderer _sizeGripRenderer;

        /// <summary>
        /// Set once LoadImagesFromDatabase has loaded the layout profile level. GetSqlFileByImageID
        /// clears it to force a single reload when an id is not found.
        /// </summary>
        private bool imagesLoaded = false;
        /// <summary>
        /// Format of the size line: {0} is the width, {1} the height and {2} the file size string.
        /// UpdateGUI replaces it with localized string 551.
        /// </summary>
        private string strSizeFormat = "{0}x{1} pixelu, {2}";
        /// <summary>
        /// When true, an item click, Return or the close button hides the picker after selection.
        /// </summary>
        private bool closeOnClick = true;
        private bool selectOnLeave = false;
        /// <summary>
        /// Nesting counter raised around hiding. try/finally keeps it balanced even if closing
        /// throws.
        /// </summary>
        private int selectLock = 0;
        /// <summary>
        /// While this is non-zero, tsPictureSel_SelectedIndexChanged does not reload the list.
        /// getSelectedPriority raises it while it picks a default group, because LoadImages calls
        /// that method and a reload there would re-enter LoadImages.
        /// </summary>
        private int loadLock = 0;
        /// <summary>
        /// Current display mode. Change it only through setImageSize, so that item heights and the
        /// checked toolbar button stay in step.
        /// </summary>
        private ImageSizeEnum imageSize = ImageSizeEnum.big;
        private bool _resizableTop = false;
        private bool _resizableLeft = false;
        private bool _changeButtonEnabled = false;

        #region constructors
        /// <summary>
        /// The layout module and file system are built from InstanceInfo.Infrastructure, which must
        /// be ready before the control is created. UpdateGUI then fills the group combo, which
        /// already queries the layout module, using the "Default" template because no skin is set
        /// yet.
        /// </summary>
        public PictureList() {
            InitializeComponent();
            CreateComponentsEx();
            // Initial height only. With OwnerDrawVariable the list asks lbImages_MeasureItem for
            // each item, and that handler returns getItemHeight: 60 + 55 = 115 in big mode.
            lbImages.ItemHeight = 115;
            UpdateGUI();
        }

        #endregion

        #region events

        /// <summary>
        /// Raised by editPicture after a local file has been stored for an identifier. It carries
        /// the identifier and the file name with its extension.
        /// </summary>
        public event EventHandler<SchemaImageEventArgs> OnImageChanged;
        /// <summary>
        /// Raised when an item is clicked outside its '...' button, or when Return is pressed,
        /// before the picker hides.
        /// </summary>
        public event EventHandler OnImageSelected;

        #endregion

        /// <summary>
        /// Setting goes through setImageSize. Assigning the current value does nothing; any other
        /// value re-measures all items.
        /// </summary>
        public ImageSizeEnum ImageSize {
            get { return imageSize; }
            set { setImageSize(value); }
        }

        /// <summary>
        /// When true, each item draws a '...' button at its top right, and a click on that button
        /// opens editPicture instead of selecting the item.
        /// </summary>
        public bool ChangeButtonEnabled {
            get { return _changeButtonEnabled; }
            set { _changeButtonEnabled = value; }
        }

        /// <summary>
        /// Priority group chosen in tsPictureSel, where Int32.MinValue is the unassigned group.
        /// Reading it picks a default group when nothing is chosen.
        /// </summary>
        public int SelectedPriority {
            get { return getSelectedPriority(); }
            set { setSelectedPriority(value); }
        }

        /// <summary>
        /// File name plus extension of the selected item's stored file. Setting it selects the
        /// first item whose file name matches.
        /// </summary>
        public String SelectedName {
            get { return getSelectedName(); }
            set { setSelectedName(value); }
        }

        /// <summary>
        /// Name of the selected image identifier, or empty when the item has no stored file.
        /// Setting it selects an item by identifier name.
        /// </summary>
        public String SelectedImageId {
            get { return getSelectedId(); }
            set { setSelectedId(value); }
        }

        /// <summary>
        /// Layout image record behind the selected list item, or null when nothing is selected.
        /// </summary>
        public Image SelectedImage {
            get {
                if (lbImages.SelectedItem != null)
                    return (lbImages.SelectedItem as ImageListBoxImageHolder).ImageIdentifier.SelectedImage;
                else
                    return null;
            }
        }

        /// <summary>
        /// A mouse down whose location falls outside the rectangle 0..Width by 0..Height hides the
        /// picker instead of being handled. Inside that rectangle, normal handling runs.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            Rectangle clientArea = new Rectangle(0, 0, Width, Height);
            if (clientArea.Contains(e.Location))
                base.OnMouseDown(e);
            else
                Hide();
        }

        /// <summary>
        /// Each combo item is a boxed int priority, and this shows it as its localized group name.
        /// It is wired up in UpdateGUI.
        /// </summary>
        private void ComboBox_Format(object sender, ListControlConvertEventArgs e) {
            e.Value = getPictureGroupText((int) e.ListItem);
        }

        /// <summary>
        /// Both objects share the infrastructure's database engine; the layout module also receives
        /// the log, the cache manager and the business core.
        /// </summary>
        private void CreateComponentsEx() {
            layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject,
                                              InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
            sqlFileSystem = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);
        }

        /// <summary>
        /// Returns the chosen group, first picking a default when nothing is chosen: 6 if present,
        /// else 4, else Int32.MinValue, which rebuildPictureGroupsCombo always adds. A non-int
        /// selection also yields Int32.MinValue.
        /// </summary>
        private int getSelectedPriority() {
            if (tsPictureSel.SelectedItem == null) {
                loadLock++;
                try {
                    // Items hold boxed ints, and IndexOf compares them with Equals, so passing an
                    // int finds an item with the same value.
                    if (tsPictureSel.Items.IndexOf(6) != -1)
                        tsPictureSel.SelectedItem = 6;
                    else if (tsPictureSel.Items.IndexOf(4) != -1)
                        tsPictureSel.SelectedItem = 4;
                    else
                        tsPictureSel.SelectedItem = Int32.MinValue;
                } finally {
                    loadLock--;
                }
            }
            if ((tsPictureSel.SelectedItem != null) && (tsPictureSel.SelectedItem is Int32))
                return (Int32)tsPictureSel.SelectedItem;
            else
                return Int32.MinValue;
        }
        /// <summary>
        /// Selects the group equal to value, or clears the selection when no such group exists. A
        /// cleared selection makes the next getSelectedPriority pick the default again. A change
        /// reloads the list through SelectedIndexChanged, and exceptions from the combo are
        /// swallowed.
        /// </summary>
        private void setSelectedPriority(int value) {
            try {
                int index = tsPictureSel.Items.IndexOf(value);
                if (index != -1)
                    tsPictureSel.SelectedItem = value;
                else
                    tsPictureSel.SelectedItem = null;
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Refills the list for the selected group. It makes the skin active in the business core,
        /// fetches all identifiers ordered by priority with the collection's Priority set to the
        /// chosen group, and keeps those visible for the skin's template set. Each kept identifier
        /// with an image Guid gets its stored file attached. The first item is then selected.
        /// </summary>
        public void LoadImages() {
            if (selectedSkin == null) return;

            InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = selectedSkin;
            // Visibility is checked against the template set's name, or against "Default" when the
            // skin has no template set.
            string selectedTemplateName = "Default";
            if ((selectedSkin != null) && (selectedSkin.TemplateSet != null)) {
                selectedTemplateName = selectedSkin.TemplateSet.Name;
            }
            
            // BeginUpdate stops a repaint for each added item, and the finally block turns
            // painting back on even if a file lookup throws.
            lbImages.BeginUpdate();
            try {
                lbImages.Items.Clear();

                ImageIdentifierCollection imageCollection = layoutModule.GetAllImageIdentifiers();
                imageCollection.OrderByPriority = true;
                imageCollection.Priority = getSelectedPriority();
                // Counting up to Count - 1 inclusive covers every identifier, and does nothing for
                // an empty collection.
                for (int i = 0; i <= imageCollection.Count - 1; i++) {
                    ImageListBoxImageHolder imageHolder = new ImageListBoxImageHolder();
                    imageHolder.ImageIdentifier = imageCollection[i];

                    bool isImageVisible = getIsImageVisible(imageHolder.ImageIdentifier.Name, selectedTemplateName);

                    if (isImageVisible) {
                        try {
                            // Identifiers without an image, or whose image Guid is empty, keep
                            // SqlFile null, and DrawImage shows the "none" picture for them.
                            if ((imageHolder.ImageIdentifier.SelectedImage != null) &&
                                imageHolder.ImageIdentifier.SelectedImage.Guid != String.Empty)
                                imageHolder.SqlFile =
                                    GetSqlFileByImageID(imageHolder.ImageIdentifier.SelectedImage.Guid);
                        } catch (Exception ex) {
                            throw ex;
                        }

                        lbImages.Items.Add(imageHolder);
                    }
                }
                // Selecting index 0 gives SelectedName and SelectedImageId a value right after
                // loading. An empty group leaves nothing selected.
                if (lbImages.Items.Count > 0)
                    lbImages.SelectedIndex = 0;
            }
            finally {
                lbImages.EndUpdate();
            }
        }

        /// <summary>
        /// Builds Bin\..\config\TemplateOptions_cfg.xml. Path.Combine keeps the '..' segment as it
        /// is, so the file sits in a config folder beside Bin.
        /// </summary>
        private static string getImageVisibilityXmlFileName() {
            string binFolder = InstanceInfo.Infrastructure.DesignerPaths.Bin;
            string configFolder = Path.Combine(binFolder, @"..\config");
            string imageVisibilityXmlFileName = Path.Combine(configFolder, "TemplateOptions_cfg.xml");
            return imageVisibilityXmlFileName;
        }

        /// <summary>
        /// Creates the provider once, or again when force is true. If the file does not exist, Load
        /// is never called, and getIsImageVisible then treats every image as visible whenever the
        /// provider reports it is not loaded.
        /// </summary>
        private void EnsureImageVisibilityXmlLoaded(bool force) {
            if ((templateOptionsProvider == null) || force) {
                templateOptionsProvider = new Quaretix.InShop.Designer.DesignerUtilities.TemplateOptionsProvider();
                String imageVisibilityXmlFileName = getImageVisibilityXmlFileName();
                if (File.Exists(imageVisibilityXmlFileName)) {
                    templateOptionsProvider.Load(imageVisibilityXmlFileName);
                }
            }
        }

        /// <summary>
        /// Without loaded options every identifier counts as visible. Otherwise the provider
        /// decides from the identifier name and the template name.
        /// </summary>
        private bool getIsImageVisible(string imageIdentifier, string templateName) {
            EnsureImageVisibilityXmlLoaded(false);
            if ((templateOptionsProvider == null) || (!templateOptionsProvider.Loaded))
                return true;
            else
                return templateOptionsProvider.getIsImageVisible(imageIdentifier, templateName);
        }

        /// <summary>
        /// Paints one item. In big mode it draws a 22-pixel header with a gradient, an icon and the
        /// identifier's description, then the area below through DrawImage. In medium and small
        /// modes the header is skipped, and DrawImage draws the title beside the thumbnail. A
        /// divider line ends each item, and the '...' button is drawn last, on top.
        /// </summary>
        private void lbImages_DrawItem(object sender, DrawItemEventArgs e) {
            e.DrawBackground();
            // Index -1 is passed when there is no item to draw, and then only the background is
            // painted.
            if (e.Index < 0) return;
            ImageListBoxImageHolder imageIdentifierHolder = (ImageListBoxImageHolder) lbImages.Items[e.Index];
            // Header height. It is set to 0 outside big mode so that the image area starts at the
            // item's top.
            int topRectHeight = 22;
            const int SPACE = 5;

            if (e.Index >= 0 && lbImages.Items.Count > 0) {
                Rectangle topRect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, topRectHeight);
                if (topRect.Width > 0 && topRect.Height > 0) {

                    #region draw top rect
                    if (imageSize == ImageSizeEnum.big) {
                        // Selected items get a gradient based on the highlight colour, so the
                        // header matches the selection; other items get a light control gradient.
                        if ((e.State & DrawItemState.Selected) != DrawItemState.Selected) {
                            using (LinearGradientBrush topBrush = new LinearGradientBrush(topRect, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight,
                                                                            LinearGradientMode.Horizontal)) {
                                e.Graphics.FillRectangle(topBrush, topRect);
                            }
                        }
                        else {
                            using (LinearGradientBrush topBrush = new LinearGradientBrush(topRect, ControlPaint.Light(SystemColors.Highlight), SystemColors.Highlight,
                                                                            LinearGradientMode.Horizontal)) {
                                e.Graphics.FillRectangle(topBrush, topRect);
                            }
                        }
                    }
                    // One-pixel separator on the item's last row, drawn in every size mode.
                    e.Graphics.DrawLine(SystemPens.ControlDark, new Point(e.Bounds.X, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));
                    #endregion

                    #region draw top draw
                    if (imageSize == ImageSizeEnum.big) {
                        using(StringFormat fmt = new StringFormat()) {
                            fmt.Alignment = StringAlignment.Near;
                            fmt.LineAlignment = StringAlignment.Center;
                            fmt.Trimming = StringTrimming.EllipsisCharacter;
                            fmt.FormatFlags = StringFormatFlags.NoWrap;
                            using (Font boldFont = new Font(lbImages.Font, FontStyle.Bold)) {
                                // The text starts 23 pixels in, to the right of the 16x16 icon
                                // drawn at X + 5.
                                Rectangle topTextRect = new Rectangle(e.Bounds.X + 23, e.Bounds.Y, e.Bounds.Width - 10, topRectHeight);
                                e.Graphics.DrawImage(Resources.kostka, e.Bounds.X + SPACE, e.Bounds.Y + 3, 16, 16);
                                e.Graphics.DrawString(imageIdentifierHolder.ImageIdentifier.Description, boldFont, (e.State & DrawItemState.Selected) != DrawItemState.Selected ? SystemBrushes.ControlText : SystemBrushes.HighlightText, topTextRect, fmt);
                            }
                        }
                    } else {
                        // Resetting this to 0 makes bottomRect cover the whole item in the compact
                        // modes.
                        topRectHeight = 0;
                    }
                    #endregion
                    {
                        Rectangle bottomRect = new Rectangle(e.Bounds.X, e.Bounds.Y + topRectHeight, e.Bounds.Width, e.Bounds.Height - topRectHeight);
                        if (imageIdentifierHolder.SqlFile != null) {
                            // Uses the stored thumbnail when there is one, and otherwise decodes
                            // the full image. The image is created anew on each paint.
                            if (imageIdentifierHolder.SqlFile.IsThumbnailAssigned()) {
                                using (System.Drawing.Image img = imageIdentifierHolder.SqlFile.GetThumbnailAsImage()) {
                                    DrawImage(e.Graphics, e.State, imageIdentifierHolder.SqlFile, bottomRect, img, imageIdentifierHolder.ImageIdentifier.Description);
                                }
                            }
                            else {
                                using (System.Drawing.Image img = imageIdentifierHolder.SqlFile.GetImageAsImage()) {
                                    DrawImage(e.Graphics, e.State, imageIdentifierHolder.SqlFile, bottomRect, img, imageIdentifierHolder.ImageIdentifier.Description);
                                }
                            }
                        } else
                            DrawImage(e.Graphics, e.State, imageIdentifierHolder.SqlFile, bottomRect, null, imageIdentifierHolder.ImageIdentifier.Description);
                    
                    }
                }
                // button
                if (_changeButtonEnabled) {
                    // The button rectangle comes from the same helper the click handler uses, so
                    // the area that reacts to clicks matches what is drawn.
                    Rectangle buttonRect = getChangeButtonRect(e.Index);
                    e.Graphics.DrawRectangle(Pens.Silver, buttonRect);
                    // Inflate(-1, -1) fills the inside of the silver frame without painting over
                    // it.
                    buttonRect.Inflate(-1, -1);
                    e.Graphics.FillRectangle(SystemBrushes.ButtonFace, buttonRect);
                    e.Graphics.DrawString(" ...", Font, SystemBrushes.ControlText, buttonRect, StringFormat.GenericDefault);                
                }
            }
        }

        #region Osetreni modu vykresleni

        /// <summary>
        /// Thumbnail height for each mode: 60, 40 or 20 pixels. Any other value falls back to 60.
        /// </summary>
        private int getThumbnailHeight() {
            switch (imageSize) {
                case ImageSizeEnum.big: return THUMBNAIL_HEIGHT;
                case ImageSizeEnum.medium: return 40;
                case ImageSizeEnum.small: return 20;
            }
            return THUMBNAIL_HEIGHT;
        }

        /// <summary>
        /// The width follows the 80:60 ratio, rounded: big gives 80x60, medium 40 * 1.333 = 53.3,
        /// so 53x40, and small 26.7, so 27x20.
        /// </summary>
        private Size getThumbnailSize() {
            const double proportion = (double)THUMBNAIL_WIDTH / (double)THUMBNAIL_HEIGHT;
            int height = getThumbnailHeight();
            int width = (int)Math.Round((height * proportion));
            return new Size(width, height);
        }
        #endregion Osetreni modu vykresleni

        /// <summary>
        /// Draws a framed thumbnail at the left of bounds and text to its right. Big mode stacks
        /// the file name, the description, the size line and the original path. Medium adds a title
        /// bar, then the name, then the description and size on one line. Small puts the name,
        /// description and size on a single line under the title bar. With no file or no data, it
        /// shows the "none" picture and a localized message.
        /// </summary>
        private void DrawImage(Graphics graphics, DrawItemState state, SQLFile file, Rectangle bounds, System.Drawing.Image image, String title) {
            Size thumbnailSize = getThumbnailSize();

            const int ICON_GAP = 7;
            const int ICON_TEXT_GAP = 22;
            int TITLE_HEIGHT = 30;
            int INFO_HEIGHT = 20;
            int paddingTop = 0, paddingBottom = 0, lineGap = 2;
            int iconBorderWidth = 8;
            int iconBorderHeight = 8;
            if (imageSize != ImageSizeEnum.big)
                iconBorderWidth = iconBorderHeight = 4;
            bool compactMode = imageSize != ImageSizeEnum.big;
            if (!compactMode)
                paddingTop = 7;
            Rectangle iconRect;
            // The frame is the thumbnail plus a border on each side: big is 96x76 (80 + 16 by 60 +
            // 16), medium 61x48 and small 35x28. It is placed 5 pixels in and ICON_GAP pixels
            // down.
            iconRect = new Rectangle(bounds.X + 5, bounds.Y + ICON_GAP, 2 * iconBorderWidth + thumbnailSize.Width, 2 * iconBorderHeight + thumbnailSize.Height);

            // A file that holds data but comes with no image gets a generic placeholder, so its
            // frame is not left empty.
            if (image == null && file != null && file.DataAssigned != false)
                image = Resources.globe48;
            using(Pen gRed = new Pen(Color.Gray))
            using (Font boldFont = new Font(Font, FontStyle.Bold))
            using (Font statusFont = new Font(Font.FontFamily, Font.Size * 0.8f))
            using (Font italicFont = new Font(Font, FontStyle.Italic)) {
                // A string with a tall accented capital and a descender gives a line height that
                // covers the full glyph range. Adding 0.5 before Math.Round rounds the height up:
                // 15.3 becomes 16.
                SizeF heightVariant1 = graphics.MeasureString("Á,p", Font);
                SizeF heightVariant2 = graphics.MeasureString("Á,p", statusFont);
                TITLE_HEIGHT = (int)Math.Round(heightVariant1.Height + 0.5);
                INFO_HEIGHT = (int)Math.Round(heightVariant2.Height + 0.5);
                using (SolidBrush tbrush = new SolidBrush(((state & DrawItemState.Selected) == DrawItemState.Selected) ? SystemColors.HighlightText : SystemColors.ControlText))
                using (StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap)) {
                    fmt.Trimming = StringTrimming.EllipsisCharacter;
                    try {
                        // Small mode writes the description in the smaller status font, with
                        // INFO_HEIGHT lines and no extra gap. The other modes use the control
                        // font, TITLE_HEIGHT lines and a 2-pixel gap.
                        Font modeFont = Font;
                        int additionalTopPadding = lineGap;
                        int lineHeight = TITLE_HEIGHT;
                        if (imageSize == ImageSizeEnum.small) {
                            modeFont = statusFont;
                            additionalTopPadding = paddingBottom;
                            lineHeight = INFO_HEIGHT;
                        }
                        // The frame is filled with a vertical light gradient and outlined with the
                        // gray pen, with the border width as the last argument.
                        using (LinearGradientBrush iconBorderBrush = new LinearGradientBrush(iconRect, SystemColors.ControlLightLight, SystemColors.ControlLight, 90)) {
                            GraphicUtils.DrawRoundRectangle(graphics, gRed, iconBorderBrush, iconRect.X, iconRect.Y, iconRect.Width, iconRect.Height, iconBorderWidth);

                            #region draw upper area

                            // top text rect
                            Rectangle topRect = new Rectangle(bounds.X + thumbnailSize.Width + 30, bounds.Y + paddingTop, bounds.Width - thumbnailSize.Width - 40, TITLE_HEIGHT);

                            // In the compact modes, the title bar that DrawItem skips is drawn
                            // here instead, beside the thumbnail. It is ICON_TEXT_GAP pixels high
                            // and starts 3 pixels left of the text column.
                            if (compactMode) {
                                Rectangle topBackRect = new Rectangle(topRect.X - 3, topRect.Y, topRect.Width, ICON_TEXT_GAP);
                                if ((state & DrawItemState.Selected) != DrawItemState.Selected) {
                                    using (LinearGradientBrush topBrush = new LinearGradientBrush(topBackRect, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight,
                                                                                    LinearGradientMode.Horizontal)) {
                                        graphics.FillRectangle(topBrush, topBackRect);
                                    }
                                }
                                else {
                                    using (LinearGradientBrush topBrush = new LinearGradientBrush(topBackRect, ControlPaint.Light(SystemColors.Highlight), SystemColors.Highlight,
                                                                                    LinearGradientMode.Horizontal)) {
                                        graphics.FillRectangle(topBrush, topBackRect);
                                    }
                                }
                                using (StringFormat topFmt = new StringFormat()) {
                                    topFmt.Alignment = StringAlignment.Near;
                                    topFmt.LineAlignment = StringAlignment.Center;
                                    topFmt.Trimming = StringTrimming.EllipsisCharacter;
                                    topFmt.FormatFlags = StringFormatFlags.NoWrap;

                                    Rectangle topTextRect = new Rectangle(topRect.X, topRect.Y + 3, topRect.Width - 10, ICON_TEXT_GAP - 3);
                                    graphics.DrawString(title, boldFont, (state & DrawItemState.Selected) != DrawItemState.Selected ? SystemBrushes.ControlText : SystemBrushes.HighlightText, topTextRect, topFmt);
                                }
                                // The following text starts one TITLE_HEIGHT below the original
                                // top, plus lineGap.
                                topRect = new Rectangle(topRect.X, topRect.Bottom + lineGap, topRect.Width, TITLE_HEIGHT);
                            }
                            #endregion

                            // File details are drawn only for files that are flagged as holding
                            // data. Otherwise the else branch shows the "none" picture and
                            // message.
                            if (file != null && file.DataAssigned != false) {
                                if (image != null) {
                                    float newImageWidth = image.Width;
                                    float newImageHeight = image.Height;
                                    // Images larger than the thumbnail in either direction are
                                    // scaled to fit; smaller ones keep their size and are centred.
                                    if (newImageWidth > thumbnailSize.Width || newImageHeight > thumbnailSize.Height) {
                                        SizeF newSize = getImageSizeInFrame(image, thumbnailSize);
                                        newImageWidth = newSize.Width;
                                        newImageHeight = newSize.Height;
                                    }
                                    // Centres the image inside the border. A 48x48 image in big
                                    // mode sits (80 - 48) / 2 = 16 pixels right and (60 - 48) / 2
                                    // = 6 pixels down from the 8-pixel border.
                                    float iconLeft = bounds.X + 5 + iconBorderWidth + (thumbnailSize.Width - newImageWidth) / 2;
                                    float iconTop = bounds.Y + ICON_GAP + iconBorderHeight + (thumbnailSize.Height - newImageHeight) / 2;
                                    graphics.DrawImage(image, iconLeft, iconTop, newImageWidth, newImageHeight);

                                    graphics.DrawString(file.OriginalFileName, boldFont, tbrush, topRect, fmt);

                                    int textGap = 16;
                                    if (imageSize == ImageSizeEnum.small) {
                                        SizeF nameSize = graphics.MeasureString(file.OriginalFileName, boldFont);
                                        // Small mode continues on the same row. The name takes at
                                        // least 90 pixels plus a 16-pixel gap, and nameShift
                                        // lowers the next text by the bold name's height minus the
                                        // line height: a 16-pixel name over 13-pixel lines gives a
                                        // shift of 3.
                                        int nameWidth = Math.Max((int)nameSize.Width, 90) + textGap;
                                        int nameShift = (int)Math.Round((double)nameSize.Height) - lineHeight;
                                        // After the name, the gap shrinks to 3 pixels; that value
                                        // is used as the space between the description and the
                                        // size text.
                                        textGap = 3;
                                        topRect = new Rectangle(topRect.X + nameWidth, topRect.Y + nameShift, topRect.Width - nameWidth, lineHeight);
                                    } else {
                                        topRect = new Rectangle(topRect.X, topRect.Bottom + additionalTopPadding, topRect.Width, lineHeight);
                                    }
                                    string description = file.FileDescription;
                                    // The comma joins the description and the size into one phrase
                                    // on the single small-mode line.
                                    if (imageSize == ImageSizeEnum.small)
                                        description += ", ";
                                    graphics.DrawString(description, modeFont, tbrush, topRect, fmt);

                                    if ((file.DataWidth > 0) && (file.DataHeight > 0)) {
                                        if (imageSize != ImageSizeEnum.big) {
                                            // Measures the description without the appended comma,
                                            // so the size text starts textGap pixels after the
                                            // plain description: 16 in medium mode, 3 in small.
                                            SizeF descriptionSize = graphics.MeasureString(file.FileDescription, modeFont);
                                            int descriptionWidth = (int)descriptionSize.Width + textGap;
                                            // lineHeight - INFO_HEIGHT is 0 in small mode. In
                                            // medium it is the normal line height minus the status
                                            // line height, which lowers the smaller size text onto
                                            // the same row as the description.
                                            int infoShift = lineHeight - INFO_HEIGHT;
                                            topRect = new Rectangle(topRect.X + descriptionWidth, topRect.Y + infoShift, topRect.Width - descriptionWidth, lineHeight);
                                        } else {
                                            topRect = new Rectangle(topRect.X, topRect.Bottom + additionalTopPadding, topRect.Width, lineHeight);
                                        }
                                        graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()),
                                                            statusFont, tbrush, topRect, fmt);
                                    }
                                    // Only big mode has room for the original path, drawn as a
                                    // last line in the status font.
                                    if (imageSize == ImageSizeEnum.big) {
                                        topRect = new Rectangle(topRect.X, topRect.Bottom + paddingBottom, topRect.Width, INFO_HEIGHT);
                                        graphics.DrawString(file.OriginalPath, statusFont, tbrush, topRect, fmt);
                                    }
                                } else {
                                    // Text-only version of the layout above for a file with data
                                    // but no image: name, then description, then size. In small
                                    // mode the size goes beside the description.
                                    fmt.Trimming = StringTrimming.EllipsisCharacter;
                                    graphics.DrawString(file.OriginalFileName, boldFont, tbrush, topRect, fmt);

                                    topRect = new Rectangle(topRect.X, topRect.Bottom + additionalTopPadding, topRect.Width, lineHeight);
                                    graphics.DrawString(file.FileDescription, modeFont, tbrush, topRect, fmt);

                                    if (file.DataWidth > 0 && file.DataHeight > 0) {
                                        if (imageSize == ImageSizeEnum.small) {
                                            SizeF descriptionSize = graphics.MeasureString(file.FileDescription, Font);
                                            int descriptionWidth = (int)descriptionSize.Width + 16;
                                            topRect = new Rectangle(topRect.X + descriptionWidth, topRect.Y, topRect.Width - descriptionWidth, lineHeight);
                                        } else {
                                            topRect = new Rectangle(topRect.X, topRect.Bottom + additionalTopPadding, topRect.Width, lineHeight);
                                        }
                                        graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()),
                                                            statusFont, tbrush, topRect, fmt);

                                    }
                                }
                            } else {
                                // A missing file, or one without data, shows the "none" picture
                                // and localized string 1423 in italics instead of file details.
                                image = Resources.none48;
                                float newImageWidth = image.Width;
                                float newImageHeight = image.Height;
                                if (newImageWidth > thumbnailSize.Width || newImageHeight > thumbnailSize.Height) {
                                    SizeF newSize = getImageSizeInFrame(image, thumbnailSize);
                                    newImageWidth = newSize.Width;
                                    newImageHeight = newSize.Height;
                                }
                                float iconLeft = bounds.X + 5 + iconBorderWidth + (thumbnailSize.Width - newImageWidth) / 2;
                                float iconTop = bounds.Y + ICON_GAP + iconBorderHeight + (thumbnailSize.Height - newImageHeight) / 2;
                                graphics.DrawImage(image, iconLeft, iconTop, newImageWidth, newImageHeight);
                                fmt.Trimming = StringTrimming.EllipsisCharacter;
                                graphics.DrawString(InstanceInfo.Infrastructure.LanguageManager.GetString(1423),
                                                    italicFont, tbrush, topRect, fmt);
                            }
                        }
                    } finally {
                        image.Dispose();
                    }
                }
            }
        }
        #region image size counting functions
        /// <summary>
        /// Scales an image to fit maxSize and keeps its proportions, checking width first: 200x100
        /// into 80x60 gives ratio 2, so 80x40. Height is checked only when the width fits: 50x120
        /// becomes 25x60. A zero height keeps the ratio at 1, and a null image returns maxSize.
        /// </summary>
        private SizeF getImageSizeInFrame(System.Drawing.Image image, Size maxSize) {
            if (image == null)
                return maxSize;
            SizeF newSize = new SizeF(image.Width, image.Height);
            float imgProp = 1;
            if (image.Height != 0)
                imgProp = (float)image.Width / image.Height;
            if (image.Width > maxSize.Width) {
                newSize.Width = maxSize.Width;
                newSize.Height = newSize.Width / imgProp;
            } else {
                if (image.Height > maxSize.Height) {
                    newSize.Height = maxSize.Height;
                    newSize.Width = imgProp * newSize.Height;
                }
            }
            return newSize;
        }

        #endregion

        /// <summary>
        /// Loads the layout profile files on first use, then looks up the id. On a miss it clears
        /// imagesLoaded, reloads once and looks again. A second miss returns null.
        /// </summary>
        private SQLFile GetSqlFileByImageID(string imageID) {
            LoadImagesFromDatabase();
            SQLFile retVal = sqlFileSystem.GetFileByID(imageID);
            if (retVal is null) {
                imagesLoaded = false;
                LoadImagesFromDatabase();
                retVal = sqlFileSystem.GetFileByID(imageID);
            }

            return retVal;
        }
        /// <summary>
        /// Does nothing once the files are loaded. The wait cursor is reset in finally, and
        /// imagesLoaded stays false if loading throws, so the next call tries again.
        /// </summary>
        private void LoadImagesFromDatabase() {
            if (imagesLoaded) return;
            Cursor.Current = Cursors.WaitCursor;
            try {
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.slsLayoutProfile, 0);
                imagesLoaded = true;
            } finally {
                Cursor.Current = Cursors.Default;
            }
        }

        #region dims and positions of the custom buttons
        /// <summary>
        /// A 21x21 square, 5 pixels from the item's right edge and 22 pixels below its top. For an
        /// item spanning 0..407 with its top at 115, that is (381, 137, 21, 21).
        /// </summary>
        private Rectangle getChangeButtonRect(int index) {
            int itemHeight, buttonWidth;
            itemHeight = buttonWidth = 21;
            const int gap = 5;

            Rectangle buttonRect = lbImages.GetItemRectangle(index);
            int itemStart = 22;
            Rectangle ButtonRect = new Rectangle(buttonRect.Right - buttonWidth - gap,
                                        buttonRect.Top + itemStart, buttonWidth, itemHeight);
            return ButtonRect;
        }
        #endregion dims and positions of the custom buttons

        /// <summary>
        /// A hit on the clicked item's '...' button edits that item's picture and leaves the picker
        /// open. Any other click, including one below the last item, raises OnImageSelected and
        /// then hides the picker when closeOnClick is set.
        /// </summary>
        private void lbImages_MouseClick(object sender, MouseEventArgs e) {
            bool shouldEdit = false;
            // get item as selectedindex does not always refer to item selected by mouse click
            int itemIndex = lbImages.IndexFromPoint(e.Location);

            if (itemIndex != -1 && _changeButtonEnabled) {
                // get button rectangle
                shouldEdit = getChangeButtonRect(itemIndex).Contains(e.Location);
            }
            if (shouldEdit) {
                editPicture(itemIndex);
            } else {
                if (OnImageSelected != null)
                    OnImageSelected(this, EventArgs.Empty);
                if (closeOnClick) {
                    selectLock++;
                    try {
                        Hide();
                    }
                    finally {
                        selectLock--;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the picture currently behind a slot before a new one is assigned. A
        /// non-built-in image that no other identifier uses in this schema and active language has
        /// its stored file deleted, and its record is marked deleted and saved; an image still in
        /// use elsewhere is left alone. A built-in image, or no image at all, goes through the
        /// identifier's DeleteImage, and the holder drops its file. selectedSkin must be set.
        /// </summary>
        public void CheckAndDeleteSelectedImage(ImageListBoxImageHolder holder) {
            if (holder.ImageIdentifier.SelectedImage != null &&
                !holder.ImageIdentifier.SelectedImage.ISObject.BuiltIn) {
                if (
                    !layoutModule.IsImageUsedByOtherIdentifier(holder.ImageIdentifier.SelectedImage,
                                                               holder.ImageIdentifier, selectedSkin.Schema,
                                                               InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage)) {
                    sqlFileSystem.DeleteFile(holder.ImageIdentifier.SelectedImage.Guid);
                    holder.ImageIdentifier.SelectedImage.PrepareForUpdate();
                    holder.ImageIdentifier.SelectedImage.SignedAsDeleted(false);
                    holder.ImageIdentifier.SelectedImage.Save();
                }
            }
            else {
                holder.ImageIdentifier.DeleteImage();
                holder.SqlFile = null;
            }
        }
        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void raiseSchemaImageChanged(ImageIdentifier imageIdentifier, String fileName) {
            if (OnImageChanged != null) {
                SchemaImageEventArgs e = new SchemaImageEventArgs(imageIdentifier, fileName);
                OnImageChanged(this, e);
            }
        }

        /// <summary>
        /// Opens the image selector for one item and stores what it returns. A local file becomes a
        /// new file with thumbnail, data and size. A URL becomes a ".url" file. Any other return is
        /// parsed as the id of an existing image, which is linked without deleting the old one. The
        /// two new-file paths release the old image first. The list is repainted afterwards,
        /// including after a cancel.
        /// </summary>
        private void editPicture(int index) {
            // Keeps the auto-closing popup open while the selector is shown. EnableClose in
            // finally restores it even after an exception or the early return.
            if (popup != null) popup.DisableClose();
            try {
                ImageListBoxImageHolder imageIdentifierHolder = (ImageListBoxImageHolder) lbImages.Items[index];

                String selectedFile;
                Boolean url;
                ImageSelectorReturnType returnType;
                if (Quaretix.InShop.Designer.ImageSelector.ImageSelector.SelectImage(InstanceInfo.Infrastructure, out selectedFile, out url, out returnType, true)) {
                    if (returnType == ImageSelectorReturnType.File) {
                        // The file is created at the layout profile level, the same level that
                        // LoadImagesFromDatabase reads.
                        SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.slsLayoutProfile, 0);
                        using (MemoryStream stream = new MemoryStream()) {
                            int width, height, size;
                            // If no thumbnail can be made, the file has none, and DrawItem then
                            // decodes the full image data when painting.
                            if (Quaretix.InShop.Designer.ImageSelector.ImageProcessor
                                    .CreateThumbnailFromFile(
                                        selectedFile, stream, InstanceInfo.Infrastructure, out width, out height, out size)) {
                                sqlFile.AssignThumbnailFromStream(stream);
                            }
                            sqlFile.OriginalFileName = Path.GetFileNameWithoutExtension(selectedFile);
                            sqlFile.OriginalExtension = Path.GetExtension(selectedFile);
                            sqlFile.OriginalPath = Path.GetDirectoryName(selectedFile);
                            // The file system derives the description from the extension.
                            sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                            sqlFile.DataAssigned = true;
                            // DrawImage shows file details only when DataAssigned is true.
                            sqlFile.AssignDataFromFile(selectedFile);
                            sqlFile.DataWidth = width;
                            sqlFile.DataHeight = height;
                            sqlFile.ImageType = (int) ImageTypes.itPicture;

                            // The old image is released before CreateImage, while SelectedImage
                            // still refers to the image being replaced.
                            CheckAndDeleteSelectedImage(imageIdentifierHolder);

                            imageIdentifierHolder.ImageIdentifier.CreateImage();
                            // The image record refers to the file by its ID as a string;
                            // GetSqlFileByImageID resolves that string when the list is loaded.
                            imageIdentifierHolder.ImageIdentifier.SelectedImage.Guid = sqlFile.ID.ToString();
                            imageIdentifierHolder.ImageIdentifier.SelectedImage.Path =
                                sqlFile.OriginalFileName + sqlFile.OriginalExtension;
                            // A record that has no schema takes the selected skin's schema.
                            if (imageIdentifierHolder.ImageIdentifier.SelectedImage.Schema == null)
                                imageIdentifierHolder.ImageIdentifier.SelectedImage.Schema = selectedSkin.Schema;
                            imageIdentifierHolder.ImageIdentifier.SelectedImage.Save();
                            imageIdentifierHolder.SqlFile = sqlFile;
                            // Changes are committed after the image record is saved, and only then
                            // are listeners given the new file name.
                            sqlFileSystem.ApplyChanges();
                            raiseSchemaImageChanged(imageIdentifierHolder.ImageIdentifier,
                                                    sqlFile.OriginalFileName + sqlFile.OriginalExtension);
                        }
                    } else if (returnType == ImageSelectorReturnType.URL) {
                        using (MemoryStream stream = new MemoryStream()) {
                            int width, height, size;
                            bool urlAdded = false;
                            // When url is false, the text is stored as a ".url" file without
                            // trying to fetch a thumbnail.
                            if (url) {
                                int imageAddResult = Quaretix.InShop.Designer.ImageSelector.ImageProcessor.CreateThumbnailFromURL(
                                    selectedFile, stream, InstanceInfo.Infrastructure, out width, out height, out size);
                                // Result 0 stores the fetched thumbnail, size and dimensions.
                                // Result 1 asks a yes/no warning question and, on Yes, stores the
                                // link without a thumbnail. Result 2 shows an error and stores
                                // nothing.
                                if (imageAddResult == 0) {
                                    SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.slsLayoutProfile, 0);
                                    sqlFile.OriginalFileName = selectedFile;
                                    sqlFile.OriginalExtension = ".url";
                                    sqlFile.DataAssigned = true;
                                    sqlFile.DataWidth = width;
                                    sqlFile.DataHeight = height;
                                    sqlFile.Size = size;
                                    sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                                    sqlFile.ImageType = (int) ImageTypes.itURL;
                                    sqlFile.AssignThumbnailFromStream(stream);

                                    CheckAndDeleteSelectedImage(imageIdentifierHolder);

                                    imageIdentifierHolder.ImageIdentifier.CreateImage();
                                    imageIdentifierHolder.ImageIdentifier.SelectedImage.Guid = sqlFile.ID.ToString();
                                    imageIdentifierHolder.ImageIdentifier.SelectedImage.Path =
                                        sqlFile.OriginalFileName.ToString();
                                    if (imageIdentifierHolder.ImageIdentifier.SelectedImage.Schema == null)
                                        imageIdentifierHolder.ImageIdentifier.SelectedImage.Schema =
                                            selectedSkin.Schema;
                                    imageIdentifierHolder.ImageIdentifier.SelectedImage.Save();
                                    imageIdentifierHolder.SqlFile = sqlFile;
                                    sqlFileSystem.ApplyChanges();
                                } else if (imageAddResult == 1) {
                                    if (StandardHTMLDialog.Show(
                                        InstanceInfo.Infrastructure.LanguageManager.GetString(553),
                                        String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(552), selectedFile),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                                        urlAdded = true;
                                    }
                                } else if (imageAddResult == 2) {
                                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(553),
                                                         InstanceInfo.Infrastructure.LanguageManager.GetString(554),
                                                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            } else
                                urlAdded = true;
                            // Link-only file: unlike the result-0 path, no dimensions, size or
                            // thumbnail are set.
                            if (urlAdded) {
                                SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.slsLayoutProfile, 0);
                                sqlFile.OriginalFileName = selectedFile;
                                sqlFile.OriginalExtension = ".url";
                                sqlFile.DataAssigned = true;
                                sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                                sqlFile.ImageType = (int) ImageTypes.itURL;

                                CheckAndDeleteSelectedImage(imageIdentifierHolder);

                                imageIdentifierHolder.ImageIdentifier.CreateImage();
                                imageIdentifierHolder.ImageIdentifier.SelectedImage.Guid = sqlFile.ID.ToString();
                                imageIdentifierHolder.ImageIdentifier.SelectedImage.Path =
                                    sqlFile.OriginalFileName.ToString();
                                if (imageIdentifierHolder.ImageIdentifier.SelectedImage.Schema == null)
                                    imageIdentifierHolder.ImageIdentifier.SelectedImage.Schema =
                                        selectedSkin.Schema;
                                imageIdentifierHolder.ImageIdentifier.SelectedImage.Save();
                                imageIdentifierHolder.SqlFile = sqlFile;
                                sqlFileSystem.ApplyChanges();
                            }
                        }
                    } else {
                        if (int.Parse(selectedFile) == int.MinValue) {
                            return; // unassigned in attachment menu
                        }
                        // The selector returned an existing image id as text. UpdateImage links
                        // the identifier to that image instead of creating a new file.
                        Image gImage = layoutModule.GetImage(int.Parse(selectedFile));
                        imageIdentifierHolder.ImageIdentifier.UpdateImage(gImage);

                        if (imageIdentifierHolder.ImageIdentifier.SelectedImage.Schema == null)
                            imageIdentifierHolder.ImageIdentifier.SelectedImage.Schema = selectedSkin.Schema;

                        imageIdentifierHolder.ImageIdentifier.SelectedImage.Save();

                        // The shared image's file is looked up by its Guid, reloading the file
                        // list once if it is not found.
                        imageIdentifierHolder.SqlFile = GetSqlFileByImageID(gImage.Guid);
                        sqlFileSystem.ApplyChanges();
                    }
                }
                // Repaints so the item shows its new thumbnail. This also runs when the selector
                // is cancelled.
                lbImages.Invalidate();
            }
            finally {
                if (popup != null) popup.EnableClose();
            }
        }

        /// <summary>
        /// Returns an empty string when nothing is selected or the selected item has no stored
        /// file.
        /// </summary>
        private String getSelectedName() {
            int selected = lbImages.SelectedIndex;
            if (selected >= 0 && selected < lbImages.Items.Count) {
                var holder = (ImageListBoxImageHolder)lbImages.Items[selected];
                if (holder != null && holder.SqlFile != null)
                    return holder.SqlFile.OriginalFileName + holder.SqlFile.OriginalExtension;
            }
            return String.Empty;
        }
        /// <summary>
        /// The identifier name is returned only for items that have a stored file.
        /// </summary>
        private String getSelectedId() {
            int selected = lbImages.SelectedIndex;
            if (selected >= 0 && selected < lbImages.Items.Count) {
                var holder = (ImageListBoxImageHolder)lbImages.Items[selected];
                if (holder != null && holder.SqlFile != null)
                    return holder.ImageIdentifier.Name;
            }
            return String.Empty;
        }
        /// <summary>
        /// Compares file name plus extension. Path.GetFileName strips any directory from the
        /// request, so img\logo.png matches a file stored as logo with .png. An unmatched name
        /// leaves the selection unchanged.
        /// </summary>
        private void setSelectedName(String value) {
            string requestedName = Path.GetFileName(value);
            for (int i = 0; i < lbImages.Items.Count; i++) {
                var holder = (ImageListBoxImageHolder)lbImages.Items[i];
                if (holder != null && holder.SqlFile != null) {
                    string fileName = Path.GetFileName(holder.SqlFile.OriginalFileName) + holder.SqlFile.OriginalExtension;
                    if (requestedName == fileName) {
                        lbImages.SelectedIndex = i;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Matches the identifier name exactly. Items without a stored file are skipped, in line
        /// with getSelectedId, and an unmatched id leaves the selection unchanged.
        /// </summary>
        private void setSelectedId(String value) {
            string requestedId = value;
            for (int i = 0; i < lbImages.Items.Count; i++) {
                var holder = (ImageListBoxImageHolder)lbImages.Items[i];
                if (holder != null && holder.SqlFile != null) {
                    string fileName = holder.ImageIdentifier.Name;
                    if (requestedId == fileName) {
                        lbImages.SelectedIndex = i;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Vrati SqlFile pro polozku jmenem name
        /// </summary>
        /// <param name="name">requested name</param>
        /// <returns>file found</returns>
        public SQLFile getFileByName(String name) {
            // Uses the same name rule as setSelectedName, but compares the request as given,
            // without stripping a directory. Returns null when no item matches.
            for (int i = 0; i < lbImages.Items.Count; i++) {
                var holder = (ImageListBoxImageHolder)lbImages.Items[i];
                if (holder != null && holder.SqlFile != null) {
                    string fileName = Path.GetFileName(holder.SqlFile.OriginalFileName) + holder.SqlFile.OriginalExtension;
                    if (name == fileName) {
                        return holder.SqlFile;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Restores saved properties, lays panel8 over the client area with 8 pixels left free at
        /// the bottom, and sets size limits. It then shows a new resizable, auto-closing PKPopup at
        /// position, converted to screen coordinates relative to relativeTo.
        /// </summary>
        public void PopUp(Point position, Control relativeTo) {
            Point p = relativeTo.PointToScreen(position);
            // Loads before the layout below, so the panel sizes and MinimumSize use the restored
            // Width, Height and ImageSize.
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, String.Empty, PropertiesToSave);

            panel8.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel8.Top = 0;
            panel8.Height = ClientSize.Height - panel8.Top - 8;
            panel8.Left = 0;
            panel8.Width = ClientSize.Width;
            // Minimum size is half the current width, and a height for the toolbar plus one item
            // plus 8 pixels: in big mode 31 + 115 + 8 = 154.
            MinimumSize = new Size(this.Width / 2, toolStrip3.Height + getItemHeight() + 8);
            // OnGetMinMaxInfo hands these limits to Windows while the user drags an edge.
            MaximumSize = Screen.GetWorkingArea(this).Size;
            popup = new PKPopup(this);
            popup.Closed += popup_Closed;
            popup.Resizable = true;
            popup.AutoClose = true;
            popup.Visible = false;
            popup.Show(p);
        }


        /// <summary>
        /// Saves the placement when the popup closes, so the next PopUp starts with the same size
        /// and mode.
        /// </summary>
        private void popup_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, String.Empty, true);
        }

        // interface
        public void UpdateGUI() {
            // Rebuilds the group combo and re-reads localized strings, including the size-line
            // format. It is called from the constructor.
            rebuildPictureGroupsCombo();
            tsPictureSel.ComboBox.FormattingEnabled = true;
            tsPictureSel.ComboBox.Format += ComboBox_Format;
            tsShowPictsLabel.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1209);
            strSizeFormat = InstanceInfo.Infrastructure.LanguageManager.GetString(551);
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            // Marks the toolbar button of the current size as checked.
            showImageSize(imageSize);
        }

        /// <summary>
        /// Setting the skin rebuilds the group list for the new template set before reloading.
        /// Clearing the combo drops the old selection, so LoadImages falls back to the default
        /// group.
        /// </summary>
        public Skin SelectedSkin {
            get { return selectedSkin; }
            set {
                selectedSkin = value;
                rebuildPictureGroupsCombo();
                LoadImages();
            }
        }

        #region Table Combo methods

        /// <summary>
        /// Marks which priority values 0..29 have at least one identifier visible under the current
        /// template set. Priorities outside that range are ignored.
        /// </summary>
        private bool[] getGroupsVisibility() {
            bool[] groupPresence = new bool[30];
            int maxPriorityValue = groupPresence.GetUpperBound(0);
            EnsureImageVisibilityXmlLoaded(false);

            string selectedTemplateName = "Default";
            if ((selectedSkin != null) && (selectedSkin.TemplateSet != null))
                selectedTemplateName = selectedSkin.TemplateSet.Name;

            for (int i = 0; i <= maxPriorityValue; i++)
                groupPresence[i] = false;
            ImageIdentifierCollection imageCollection = layoutModule.GetAllImageIdentifiers();
            imageCollection.OrderByPriority = true;
            foreach (ImageIdentifier imageIdentifier in imageCollection) {
                bool isImageVisible = getIsImageVisible(imageIdentifier.Name, selectedTemplateName);
                if(isImageVisible && (imageIdentifier.Priority <= maxPriorityValue && imageIdentifier.Priority >= 0))
                    groupPresence[imageIdentifier.Priority] = true;
            }
            return groupPresence;
        }

        /// <summary>
        /// Lists only the groups that have visible identifiers, in a fixed order, and always ends
        /// with Int32.MinValue as the unassigned group. Items are boxed ints, shown as text through
        /// ComboBox_Format.
        /// </summary>
        private void rebuildPictureGroupsCombo() {
            tsPictureSel.BeginUpdate();
            tsPictureSel.Items.Clear();

            //  fill combobox
            bool[] isGroupPresent = getGroupsVisibility();
            // Each ImagePriorities value used here must lie within 0..29, the range of the array
            // returned by getGroupsVisibility.
            if (isGroupPresent[(int)ImagePriorities.ipCovers])
                tsPictureSel.Items.Add((int)ImagePriorities.ipCovers);
            if (isGroupPresent[(int)ImagePriorities.ipPictureAC])
                tsPictureSel.Items.Add((int)ImagePriorities.ipPictureAC);
            if (isGroupPresent[(int)ImagePriorities.ipPictureB])
                tsPictureSel.Items.Add((int)ImagePriorities.ipPictureB);
            if (isGroupPresent[(int)ImagePriorities.ipOtherPictures])
                tsPictureSel.Items.Add((int)ImagePriorities.ipOtherPictures);

            if (isGroupPresent[(int)ImagePriorities.ipSliderImages])
                tsPictureSel.Items.Add((int)ImagePriorities.ipSliderImages);
            if (isGroupPresent[(int)ImagePriorities.ipCustomImages])
                tsPictureSel.Items.Add((int)ImagePriorities.ipCustomImages);

            tsPictureSel.Items.Add(Int32.MinValue); // unassigned

            tsPictureSel.EndUpdate();
        }

        #endregion Table Combo methods

        #region Table drawing methods
        /// <summary>
        /// Maps a priority to its localized group label. Any other value, including Int32.MinValue,
        /// gets string 1213.
        /// </summary>
        private String getPictureGroupText(int priority) {
            switch (priority) {
                case (int)ImagePriorities.ipCovers:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1210);
                case (int)ImagePriorities.ipPictureAC:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(2241);
                case (int)ImagePriorities.ipPictureB:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1211);
                case (int)ImagePriorities.ipOtherPictures:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1212);
                case (int)ImagePriorities.ipSliderImages:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigSkins.ModuleControl.btnSliderImgs");
                case (int)ImagePriorities.ipCustomImages:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigSkins.ModuleControl.btnCustomImgs");
                default:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(1213);
            }
        }

        #endregion Table drawing methods
        private void tsPictureSel_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Reloads only when the selection is not changed from inside getSelectedPriority. Focus
        /// then moves to the list, so Return and Escape reach lbImages_KeyDown.
        /// </summary>
        private void tsPictureSel_SelectedIndexChanged(object sender, EventArgs e) {
            if (loadLock == 0) {
                LoadImages();
                lbImages.Focus();
            }
        }

        /// <summary>
        /// The close button follows closeOnClick, like an item click does.
        /// </summary>
        private void tsBtnClose_Click(object sender, EventArgs e) {
            if (closeOnClick) {
                Hide();
            }
        }
        /// <summary>
        /// Hides by closing the popup rather than the control itself; before PopUp has run, only
        /// defocusPanel is affected. Because it is declared new, a call made through a Control or
        /// UserControl reference runs the base Hide instead.
        /// </summary>
        public new void Hide() {
            if (defocusPanel != null) defocusPanel.Hide();
            selectLock++;
            try {
                if (popup != null) popup.Close();
            }
            finally {
                selectLock--;
            }
        }

        private void defocusPanel_MouseDown(object sender, MouseEventArgs e) {
            Hide();
        }

        private void lbImages_KeyPress(object sender, KeyPressEventArgs e) {

        }

        /// <summary>
        /// Return acts like a click on the selected item. Escape hides the picker without raising
        /// OnImageSelected.
        /// </summary>
        private void lbImages_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                if (OnImageSelected != null)
                    OnImageSelected(this, EventArgs.Empty);
                if (closeOnClick) {
                    Hide();
                }
            } else if (e.KeyCode == Keys.Escape) {
                Hide();
            }
        }

        private void lbImages_Leave(object sender, EventArgs e) {

        }

        private void lbImages_Enter(object sender, EventArgs e) {

        }

        /// <summary>
        /// Sets the small size, the same as btnSetSmall_Click.
        /// </summary>
        private void menuSmallSize_Click(object sender, EventArgs e) {
            setImageSize(ImageSizeEnum.small);
        }
        /// <summary>
        /// Updates the checked button, the mode and the default item height; imageSize must change
        /// before getItemHeight runs, because that method reads it. It then invokes the list box's
        /// non-public RefreshItems through reflection so that OwnerDrawVariable items are measured
        /// again. If that method is not found, only Refresh runs.
        /// </summary>
        private void setImageSize(ImageSizeEnum newSize) {
            if (imageSize != newSize) {
                showImageSize(newSize);
                imageSize = newSize;
                lbImages.ItemHeight = getItemHeight();
                
                // force the items to be refreshed
                MethodInfo rs = lbImages.GetType().GetMethod("RefreshItems", BindingFlags.Instance | BindingFlags.NonPublic);
                if (rs != null) rs.Invoke(lbImages, null);
                lbImages.Refresh();
            }
        }

        /// <summary>
        /// Sets Checked only on the button for the given size; the other buttons are not changed
        /// here.
        /// </summary>
        private void showImageSize(ImageSizeEnum size) {
            switch (size) {
                case ImageSizeEnum.big :
                    btnSetBig.Checked = true;
                    break;
                case ImageSizeEnum.medium :
                    btnSetMedium.Checked = true;
                    break;
                case ImageSizeEnum.small :
                    btnSetSmall.Checked = true;
                    break;
            }
        }
        private void menuMediumSize_Click(object sender, EventArgs e) {
            setImageSize(ImageSizeEnum.medium);
        }

        private void menuBigSize_Click(object sender, EventArgs e) {
            setImageSize(ImageSizeEnum.big);
        }

        /// <summary>
        /// Every item gets the same height for the current mode: big 60 + 55 = 115, medium 40 + 25
        /// = 65, small 20 + 25 = 45.
        /// </summary>
        private void lbImages_MeasureItem(object sender, MeasureItemEventArgs e) {
            int itemHeight = getItemHeight();
            e.ItemHeight = itemHeight;
        }

        private int getItemHeight() {
            return getThumbnailHeight() + getItemBorders();
        }

        /// <summary>
        /// Extra height beyond the thumbnail. Big mode needs room for the 22-pixel header and the
        /// stacked text lines, while the compact modes need only the frame border and the title
        /// bar.
        /// </summary>
        private int getItemBorders() {
            if (imageSize == ImageSizeEnum.big) return 55;
            return 25;
        }

        /// <summary>
        /// Returns the base creation parameters unchanged.
        /// </summary>
        protected override CreateParams CreateParams {
            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
            get {
                CreateParams cp = base.CreateParams;
                return cp;
            }
        }

        // Explicitly handles the WM_NCHITTEST Windows message to
        // indicate to Windows the portions of a control that are used
        // for resizing.
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m) {
            // Resize-related messages that InternalProcessResizing answers are not passed on to
            // the base handler.
            if (!InternalProcessResizing(ref m, false)) {
                base.WndProc(ref m);
            }
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        public bool ProcessResizing(ref Message m) {
            // For a hosting window: with contentControl true, every grip strip that is hit answers
            // HTTRANSPARENT, so the message goes on to the window beneath.
            return InternalProcessResizing(ref m, true);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        private bool InternalProcessResizing(ref Message m, bool contentControl) {
            // Only WM_NCHITTEST and WM_GETMINMAXINFO are handled. Returning false lets the caller
            // run default processing.
            switch (m.Msg) {
                case WM_NCHITTEST:
                    return OnNcHitTest(ref m, contentControl);
                case WM_GETMINMAXINFO:
                    return OnGetMinMaxInfo(ref m);
            }
            return false;
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        private bool OnGetMinMaxInfo(ref Message m) {
            // Reads the MINMAXINFO that Windows passed in LParam, writes the control's size limits
            // into it and copies it back. An empty MaximumSize leaves the maximum from Windows in
            // place. Returning true stops the base handler from overwriting the result.
            NativeMethods.MINMAXINFO mmi = (NativeMethods.MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.MINMAXINFO));

            if (!MaximumSize.IsEmpty) {
                mmi.maxTrackSize = MaximumSize;
            }
            mmi.minTrackSize = MinimumSize;
            Marshal.StructureToPtr(mmi, m.LParam, false);
            return true;
        }

        /// <summary>
        /// Tests the cursor, in client coordinates, against the grip strips of GripBounds. Corners
        /// are tested before edges, so a corner hit is not reported as a plain edge. Depending on
        /// _resizableTop, the top or the bottom strips are checked, then the left or right strip.
        /// Bottom and right hits always return HTTRANSPARENT.
        /// </summary>
        private bool OnNcHitTest(ref Message m, bool contentControl) {
            // Control.MousePosition is the cursor position now, in screen coordinates, rather than
            // the position packed into the message.
            int x = Control.MousePosition.X;
            int y = Control.MousePosition.Y;

            Point p = PointToClient(new System.Drawing.Point(x, y));
            GripBounds r = new GripBounds(contentControl ? ClientRectangle : ClientRectangle);
            IntPtr transparent = new IntPtr(HTTRANSPARENT);

            if (_resizableTop) {
                if (_resizableLeft && r.TopLeft.Contains(p)) {
                    m.Result = (contentControl ? transparent : (IntPtr)HTTOPLEFT);
                    return true;
                }
                if (!_resizableLeft && r.TopRight.Contains(p)) {
                    m.Result = (contentControl ? transparent : (IntPtr)HTTOPRIGHT);
                    return true;
                }
                if (r.Top.Contains(p)) {
                    m.Result = (contentControl ? transparent : (IntPtr)HTTOP);
                    return true;
                }
            } else {
                if (_resizableLeft && r.BottomLeft.Contains(p)) {
                    m.Result = (contentControl ? transparent : (IntPtr)HTBOTTOMLEFT);
                    return true;
                }
                if (!_resizableLeft && r.BottomRight.Contains(p)) {
                    m.Result = transparent;
                    return true;
                }
                if (r.Bottom.Contains(p)) {
                    m.Result = transparent;
                    return true;
                }
            }
            if (_resizableLeft && r.Left.Contains(p)) {
                m.Result = (contentControl ? transparent : (IntPtr)HTLEFT);
                return true;
            } else if (!_resizableLeft && r.Right.Contains(p)) {
                m.Result = transparent;
                return true;
            }

            // No strip was hit, so the base WndProc performs the normal hit test.
            return false;
        }

        /// <summary>
        /// Only gates PaintSizeGrip.
        /// </summary>
        public bool Resizable {
            get { return _resizable; }
            set { _resizable = value; }
        }
        // Paints a size grip on the bottom of
        // this control.
        public void PaintSizeGrip(PaintEventArgs e) {
            // Nothing is drawn without a graphics context or when Resizable is false.
            if (e == null || e.Graphics == null || !this._resizable)
                return;
            Size dimensions = this.ClientSize;
            // The grip is first rendered into a 16x16 bitmap, using the visual-style gripper or
            // the classic ControlPaint grip.
            using (Bitmap bmp = new Bitmap(16, 16)) {
                using (Graphics gfx = Graphics.FromImage(bmp)) {
                    if (System.Windows.Forms.Application.RenderWithVisualStyles) {
                        if (_sizeGripRenderer == null) {
                            _sizeGripRenderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(
                               System.Windows.Forms.VisualStyles.VisualStyleElement.Status.Gripper.Normal);
                        }
                        _sizeGripRenderer.DrawBackground(gfx, new Rectangle(0, 0, 16, 16));
                    } else {
                        ControlPaint.DrawSizeGrip(gfx, this.BackColor, 0, 0, 16, 16);
                    }
                }
                System.Drawing.Drawing2D.GraphicsState state =
                    e.Graphics.Save();
                e.Graphics.ResetTransform();
                // The transforms mirror the bitmap into the resizable corner. Rotating 180 degrees
                // and translating by the client size puts it top-left; flipping Y puts it
                // top-right; flipping X puts it bottom-left. With neither flag set it stays
                // bottom-right.
                if (_resizableTop) {
                    if (_resizableLeft) {
                        e.Graphics.RotateTransform(180);
                        e.Graphics.TranslateTransform(-dimensions.Width, -dimensions.Height);
                    } else {
                        e.Graphics.ScaleTransform(1, -1);
                        e.Graphics.TranslateTransform(0, -dimensions.Height);
                    }
                } else {
                    if (_resizableLeft) {
                        e.Graphics.ScaleTransform(-1, 1);
                        e.Graphics.TranslateTransform(-dimensions.Width, 0);
                    }
                }

                e.Graphics.DrawImage(
                    bmp,
                    dimensions.Width - 16,
                    dimensions.Height - 16 + 1,
                    16, 16);
                // Restores the caller's transform, so later painting with e.Graphics is
                // unaffected.
                e.Graphics.Restore(state);
            }
        }

        /// <summary>
        /// Toolbar size buttons, wired up in InitializeComponent.
        /// </summary>
        private void btnSetSmall_Click(object sender, EventArgs e) {
            setImageSize(ImageSizeEnum.small);
        }

        private void btnSetMedium_Click(object sender, EventArgs e) {
            setImageSize(ImageSizeEnum.medium);
        }

        private void btnSetBig_Click(object sender, EventArgs e) {
            setImageSize(ImageSizeEnum.big);
        }

        #region enums
        /// <summary>
        /// Display modes with thumbnail heights of 20, 40 and 60 pixels.
        /// </summary>
        public enum ImageSizeEnum {
            small,
            medium,
            big
        }
        #endregion enums
    }
}
