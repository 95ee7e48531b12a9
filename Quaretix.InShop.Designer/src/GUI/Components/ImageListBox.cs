/*
 * Owner-drawn list box in which each row shows two files side by side: the left half comes from an
 * item's ThumbnailFile and the right half from its PictureFile, each in a rounded frame with its
 * name, description, pixel size and path beside it. The thumbnail box size comes from the
 * ThumbnailSize setting, and in STRETCH mode it is recomputed from the control's size on every
 * resize. While drawing, a stored thumbnail that is clearly smaller than its target size starts a
 * background task. That task rebuilds the thumbnail from the full data, stores it on the file, and
 * then repaints the list and raises OnThumbnailGenerated on the UI thread. Mouse hit testing
 * reuses the frame geometry used for drawing and reports the clicked half as an image type of 1 or
 * 2.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Items are expected to be ImageListBoxItem instances, because drawing and hit testing cast
    /// each entry to that type.
    /// </summary>
    public class ImageListBox : ListBox
    {
        /// <summary>
        /// Raised on a left click inside a frame whose file has a thumbnail or an ImageType of 1,
        /// with the clicked half passed as imgType.
        /// </summary>
        public event OnMouseImageClick MouseImageClick;
        /// <summary>
        /// Raised on a left click inside a frame whose file exists but has no data assigned; it
        /// passes the row index instead of the file.
        /// </summary>
        public event OnMouseImageEmptyClick MouseImageEmptyClick;
        /// <summary>
        /// Raised on the UI thread after a background thumbnail rebuild has stored its result on
        /// the file.
        /// </summary>
        public event EventHandler OnThumbnailGenerated;

        /// <summary>
        /// Current thumbnail box in pixels; drawing, hit testing and the text column offset all
        /// derive from these two values, so they change together with ItemHeight.
        /// </summary>
        private int _thumbnailWidth = 150;
        private int _thumbnailHeight = 100;
        /// <summary>
        /// Minimum text width per half that STRETCH mode reserves when it shrinks the box to fit
        /// the control width.
        /// </summary>
        private int _minTextWidth = 150;
        /// <summary>
        /// When true, DrawImage scales every image into the box, including picture-half images that
        /// would otherwise be drawn at their own size.
        /// </summary>
        private bool _FitToView = true;
        private EnumThumbnailSize _thumbnailSize = EnumThumbnailSize.BIG_150x100;

        private string strThumbnailNoItem = "Obrazek neni k dispozici.";
        private string strImageNoItem = "Obrazek neni k dispozici.";
        /// <summary>
        /// Size line format: {0} is the pixel width, {1} the pixel height and {2} the file's size
        /// string.
        /// </summary>
        private string strSizeFormat = "{0}x{1} pixelu, {2}";

        /// <summary>
        /// Upper bound applied by getNewThumbnailBounds, so rebuilt thumbnails are never requested
        /// larger than 200x200 even when STRETCH makes the box bigger.
        /// </summary>
        private int MAX_THUMB_WIDTH = 200;
        private int MAX_THUMB_HEIGHT = 200;

        public ImageListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            // The extra 35 pixels leave room for the frame's 7-pixel top offset and its 16 pixels
            // of padding, plus a margin below the frame.
            ItemHeight = _thumbnailHeight + 35;

            DoubleBuffered = true;
        }

        /// <summary>
        /// Carries the outcome of a background thumbnail build; createThumbnail acts on Result
        /// itself before returning it.
        /// </summary>
        private class ThumbResult
        {
            public bool Result;
            public int ImgWidth;
            public int ImgHeight;
            public int ImgSize;
        }
        
        public EnumThumbnailSize ThumbnailSize
        {
            get { return _thumbnailSize; }
            set
            {
                // Assigning the current value does nothing, so reassigning STRETCH does not
                // recompute sizes; OnResize does that instead.
                if (value != _thumbnailSize)
                {
                    setThumbnailSize(value);
                }
            }
        }

        /// <summary>
        /// Exposes _FitToView; the setter does not repaint, so the change shows on the next redraw.
        /// </summary>
        public bool FiltToView
        {
            get { return _FitToView; }
            set { _FitToView = value; }
        }

        /// <summary>
        /// The fixed sizes keep a 3:2 box except SMALL, which is 4:3. ItemHeight follows each one
        /// so rows grow or shrink with the box, and Invalidate repaints them at the new size.
        /// </summary>
        private void setThumbnailSize(EnumThumbnailSize value)
        {
            _thumbnailSize = value;
            switch (value)
            {
                case EnumThumbnailSize.SMALL_80x60:
                    _thumbnailWidth = 80;
                    _thumbnailHeight = 60;
                    ItemHeight = _thumbnailHeight + 35;
                    break;
                case EnumThumbnailSize.MIDDLE_120x80:
                    _thumbnailWidth = 120;
                    _thumbnailHeight = 80;
                    ItemHeight = _thumbnailHeight + 35;
                    break;
                case EnumThumbnailSize.BIG_150x100:
                    _thumbnailWidth = 150;
                    _thumbnailHeight = 100;
                    ItemHeight = _thumbnailHeight + 35;
                    break;
                case EnumThumbnailSize.STRETCH:
                    stretchSize();
                    break;
            }
            Invalidate();
        }

        /// <summary>
        /// Takes the box height from the control height clamped to 40..255, keeps a 3:2 ratio, and
        /// shrinks the width if two halves of thumbnail plus _minTextWidth would not fit. Example:
        /// Height 300 and Width 800 give h=255, a box 220 high and 330 wide; 2*(330+150)=960
        /// exceeds 800, so the width becomes 800/2-150=250 and the height round(250/1.5)=167.
        /// </summary>
        private void stretchSize()
        {
            var h = Height;
            if (h > 255)
            {
                h = 255;
            }
            if (h < 40)
            {
                h = 40;
            }

            ItemHeight = h;
            _thumbnailHeight = h - 35;
            _thumbnailWidth = (int)Math.Round(_thumbnailHeight * 1.5f);
            if (2 * (_thumbnailWidth + _minTextWidth) > Width)
            {
                // Math.Max keeps the box at least 1 pixel wide when the control is narrower than
                // 2*_minTextWidth.
                _thumbnailWidth = Math.Max(1, Width / 2 - _minTextWidth);
                // ItemHeight stays at h in this branch, so the row keeps its height while the box
                // inside it gets smaller.
                _thumbnailHeight = Math.Max(1, (int)Math.Round(_thumbnailWidth / 1.5f));
            }
        }

        /// <summary>
        /// Each half's width depends on the control width, so every resize repaints all rows; in
        /// STRETCH mode the box is recomputed first.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_thumbnailSize == EnumThumbnailSize.STRETCH) stretchSize();
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Shows the hand cursor only over a frame whose file has a thumbnail; a file with
        /// ImageType 1 but no thumbnail can still be clicked without the hand cursor.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            short imgtype = 0;

            SQLFile f = GetItemUnderMouseCursor(e, out imgtype);

            if (f != null && f.IsThumbnailAssigned())
                Cursor = Cursors.Hand;
            else
                Cursor = Cursors.Default;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            short imgtype = 0;

            // No hit testing happens unless the left button was used and at least one click event
            // has a subscriber.
            if (e.Button == MouseButtons.Left && (MouseImageClick != null || MouseImageEmptyClick != null))
            {
                SQLFile sqlFile = GetItemUnderMouseCursor(e, out imgtype);
                // A file with a thumbnail or ImageType 1 counts as an image click, and a file
                // without data counts as an empty click. A null file, or one with data but no
                // thumbnail and another ImageType, raises nothing.
                if (sqlFile != null && (sqlFile.IsThumbnailAssigned() || sqlFile.ImageType == 1 ))
                {
                    if (MouseImageClick != null)
                        MouseImageClick(this, sqlFile, imgtype);
                }
                else if ((sqlFile != null) && !sqlFile.DataAssigned)
                    if (MouseImageEmptyClick != null)
                        MouseImageEmptyClick(this, this.IndexFromPoint(e.X, e.Y), imgtype);
            }
        }

        /// <summary>
        /// Splits the row into halves and tests the point against the frame rectangle DrawImage
        /// draws in each half. A hit in the left frame returns ThumbnailFile with imgtype 1, a hit
        /// in the right frame returns PictureFile with imgtype 2, and anything else returns null
        /// and 0. The comparisons are strict, so edge pixels miss. Example: a row at X=0, 600 wide,
        /// with a 150x100 box has its left frame at X 5..171 and its right frame at 305..471.
        /// </summary>
        private SQLFile GetItemUnderMouseCursor(MouseEventArgs e, out short imgtype)
        {
            SQLFile sqlFile = null;
            imgtype = 0;
            // IndexFromPoint returns ListBox.NoMatches, a negative value, when the point is below
            // the last item, so nothing is hit.
            int itemIndex = IndexFromPoint(e.X, e.Y);

            if (itemIndex >= 0)
            {
                Rectangle bounds = GetItemRectangle(itemIndex);
                bounds.Width = bounds.Width / 2;
                Rectangle thumbRectangle = new Rectangle(bounds.X + 5, bounds.Y + 7, 16 + _thumbnailWidth, 16 + _thumbnailHeight);

                if (e.X > thumbRectangle.Left && e.Y > thumbRectangle.Top && e.X < thumbRectangle.Right && e.Y < thumbRectangle.Bottom)
                {
                    sqlFile = ((ImageListBoxItem)Items[itemIndex]).ThumbnailFile;
                    imgtype = 1;
                }
                else
                {
                    bounds.X = bounds.X + bounds.Width;
                    thumbRectangle = new Rectangle(bounds.X + 5, bounds.Y + 7, 16 + _thumbnailWidth, 16 + _thumbnailHeight);
                    if (e.X > thumbRectangle.Left && e.Y > thumbRectangle.Top && e.X < thumbRectangle.Right && e.Y < thumbRectangle.Bottom)
                    {
                        sqlFile = ((ImageListBoxItem)Items[itemIndex]).PictureFile;
                        imgtype = 2;
                    }
                }
            }

            return sqlFile;
        }

        /// <summary>
        /// Each row gets a black bottom separator, then the left half from ThumbnailFile and the
        /// right half from PictureFile. A half whose file has a stored thumbnail is drawn from it
        /// and may queue a larger one. Otherwise DrawImage receives no image and chooses between
        /// the full data, a placeholder icon and the empty-slot picture.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            // If the index is valid
            if (e.Index >= 0 && Items.Count > 0)
            {
                // Draw the gradient
                Rectangle gradientBounds = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height / 3);
                // DrawBackground paints the selection highlight, and the gradient is skipped for
                // selected rows so the highlight stays visible.
                e.DrawBackground();
                if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                {
                    using (System.Drawing.Drawing2D.LinearGradientBrush linearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(gradientBounds, SystemColors.ControlLight, SystemColors.ControlLightLight, 90.0f))
                    {
                        e.Graphics.FillRectangle(linearBrush, gradientBounds);
                    }
                }
                // Draw the bottom border of the item
                e.Graphics.DrawLine(new Pen(Color.Black), new Point(e.Bounds.X, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));

                Size fullSize;
                Size thumbSize;

                ImageListBoxItem item = (ImageListBoxItem)Items[e.Index];
                if (item.ThumbnailFile != null && item.ThumbnailFile.IsThumbnailAssigned())
                {
                    using (Image image = item.ThumbnailFile.GetThumbnailAsImage())
                    {
                        thumbSize = image.Size;
                        Rectangle thumbRectangle = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height);
                        DrawImage(e, item.ThumbnailFile, thumbRectangle, image, true);

                        // The target size for a rebuilt thumbnail is the current box, capped by
                        // the row height and by MAX_THUMB_WIDTH and MAX_THUMB_HEIGHT; it is
                        // compared with the stored thumbnail's actual size.
                        Rectangle newBounds = getNewThumbnailBounds(thumbRectangle);
                        fullSize = new Size(item.ThumbnailFile.DataWidth, item.ThumbnailFile.DataHeight);
                        createBiggerThumbnailIfNeeded(item.ThumbnailFile, fullSize, thumbSize, newBounds);
                    }
                }
                else
                    DrawImage(e, item.ThumbnailFile, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height), null, true);

                if (item.PictureFile != null && item.PictureFile.IsThumbnailAssigned())
                {
                    using (Image image = item.PictureFile.GetThumbnailAsImage())
                    {
                        thumbSize = image.Size;
                        Rectangle pictureRectangle = new Rectangle(e.Bounds.X + e.Bounds.Width / 2, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height);
                        // Passing false lets a picture-half image keep its own size unless
                        // FiltToView is on.
                        DrawImage(e, item.PictureFile, pictureRectangle, image, false);

                        fullSize = new Size(item.PictureFile.DataWidth, item.PictureFile.DataHeight);
                        Rectangle newBounds = getNewThumbnailBounds(pictureRectangle);
                        createBiggerThumbnailIfNeeded(item.PictureFile, fullSize, thumbSize, newBounds);
                    }
                }
                else
                {
                    DrawImage(e, item.PictureFile, new Rectangle(e.Bounds.X + e.Bounds.Width / 2, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height), null, false);
                }
            }
        }

        /// <summary>
        /// Only the size of the result is used later. Example: a STRETCH box of 330x220 in a
        /// 255-high row is capped to 200x200, while a 150x100 box in a 135-high row stays 150x100.
        /// </summary>
        private Rectangle getNewThumbnailBounds(Rectangle bounds)
        {
            Rectangle newBounds = new Rectangle(bounds.Location, bounds.Size);
            newBounds.Width = _thumbnailWidth;
            newBounds.Height = _thumbnailHeight;
            if (bounds.Height < newBounds.Height)
                newBounds.Height = bounds.Height;
            if (newBounds.Width > MAX_THUMB_WIDTH)
                newBounds.Width = MAX_THUMB_WIDTH;
            if (newBounds.Height > MAX_THUMB_HEIGHT)
                newBounds.Height = MAX_THUMB_HEIGHT;
            return newBounds;
        }

        /// <summary>
        /// A new thumbnail is built only when the stored one is under 90% of the target in both
        /// dimensions; for example, 100x66 against 150x100 is below the limits of 135 and 90. If
        /// the full image is itself smaller than the target in both dimensions, the stored
        /// thumbnail is cleared instead of rebuilt.
        /// </summary>
        private void createBiggerThumbnailIfNeeded(SQLFile sQLFile, Size fullSize, Size thumbSize, Rectangle rectangle)
        {
            bool createNewThumbnail = false;
            if (thumbSize.Width < 0.9f * rectangle.Width && thumbSize.Height < 0.9f * rectangle.Height)
                createNewThumbnail = true;
            if (createNewThumbnail && fullSize.Width < rectangle.Width && fullSize.Height < rectangle.Height)
            {
                createNewThumbnail = false;
                sQLFile.ClearThumbnail();
            }

            if (createNewThumbnail)
            {
                // TryEnter skips the request instead of blocking the paint when another thread
                // holds the file's ThumbnailLock; the lock is released as soon as the task has
                // been started.
                if (Monitor.TryEnter(sQLFile.ThumbnailLock))
                {
                    try
                    {
                        // Starts createThumbnail in the background and returns at once, so
                        // painting never waits for the build.
                        var task = Task<ThumbResult>.Factory.StartNew(() => createThumbnail(sQLFile));
                    }
                    finally
                    {
                        Monitor.Exit(sQLFile.ThumbnailLock);
                    }
                }
            }
        }

        /// <summary>
        /// Runs off the UI thread: it copies the file's full data into memory, has ImageProcessor
        /// write a thumbnail into a second stream, and on success stores that thumbnail on the
        /// file. Invalidate and the event go through Invoke because control members must be used on
        /// the thread that created the control. Any exception ends the attempt silently, and the
        /// method still returns ret.
        /// </summary>
        private ThumbResult createThumbnail(SQLFile sqlFile)
        {
            ThumbResult ret = new ThumbResult();

            try
            {
                using (MemoryStream thumbnailStream = new MemoryStream())
                {
                    using (MemoryStream sourceStream = new MemoryStream())
                    {
                        sqlFile.WriteDataToStream(sourceStream);
                        ret.Result = ImageProcessor.CreateThumbnailFromStream(sourceStream, thumbnailStream, out ret.ImgWidth, out ret.ImgHeight, out ret.ImgSize);
                    }
                    if (ret.Result)
                    {
                        sqlFile.AssignThumbnailFromStream(thumbnailStream);
                        Invoke(new Action(Invalidate));
                        Invoke(new Action(RaiseEventThumbnailGenerated));
                    }
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Called through Invoke, so handlers run on the UI thread and can use controls directly.
        /// </summary>
        private void RaiseEventThumbnailGenerated()
        {
            if (OnThumbnailGenerated != null)
                OnThumbnailGenerated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws one half: a rounded gradient frame sized from the box, then one of three layouts.
        /// With an image, it centres the image with a text column of name, description, size and
        /// path. With data but no image, it draws the text alone. With a null file or no data, it
        /// draws the none48 icon and the empty-slot string. When no image is passed, data that fits
        /// inside the box is decoded from the file, and larger data gets the globe48 icon.
        /// </summary>
        private void DrawImage(DrawItemEventArgs e, SQLFile file, Rectangle bounds, Image image, bool thumbnail)
        {
            // Draw the border
            Rectangle borderRectangle = new Rectangle(bounds.X + 5, bounds.Y + 7, 16 + _thumbnailWidth, 16 + _thumbnailHeight);

            if (image == null && file != null && file.DataAssigned)
            {
                if (file.DataWidth <= _thumbnailWidth && file.DataHeight <= _thumbnailHeight)
                    image = file.GetImageAsImage();
                else
                    image = ImageViewer.Properties.Resources.globe48;
            }

            using (Pen borderPen = new Pen(Color.Gray))
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush linearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(borderRectangle, SystemColors.ControlLightLight, SystemColors.ControlLight, 90.0f))
                {
                    GraphicUtils.DrawRoundRectangle(e.Graphics, borderPen, linearBrush, borderRectangle.X, borderRectangle.Y, borderRectangle.Width, borderRectangle.Height, 8);

                    if (file != null && file.DataAssigned)
                    {
                        if (image != null)
                        {
                            int width = image.Width;
                            int height = image.Height;
                            bool resize = thumbnail;

                            // FiltToView forces scaling for both halves; otherwise only the
                            // thumbnail half is scaled.
                            if (_FitToView)
                                resize = true;

                            // Draw the image
                            if (resize)
                            {
                                // delitel is the larger of the width and height overshoot ratios,
                                // so the image fits the box and keeps its aspect ratio; a smaller
                                // image keeps its size because both ratios stay 1. Example:
                                // 300x150 into a 150x100 box gives ratios 2 and 1.5, so delitel is
                                // 2 and the image is drawn at 150x75.
                                float delitel = 1;
                                float deltaWidth = 1;
                                float deltaHeight = 1;
                                if (width > _thumbnailWidth)
                                    deltaWidth = (float)width / (float)_thumbnailWidth;
                                if (height > _thumbnailHeight)
                                    deltaHeight = (float)height / (float)_thumbnailHeight;

                                delitel = Math.Max(deltaWidth, deltaHeight);

                                width = (int)Math.Round(width / delitel);
                                height = (int)Math.Round(height / delitel);
                            }
                            // Centres the image in the box: 13 and 15 are the frame's 5 and 7
                            // offsets plus 8 pixels, half of the 16 added to the frame. Example: a
                            // 150x75 image in a 150x100 box is placed 15+12=27 pixels below the
                            // row top.
                            int imageX = bounds.X + 13 + (_thumbnailWidth - width) / 2;
                            int imageY = bounds.Y + 15 + (_thumbnailHeight - height) / 2;
                            e.Graphics.DrawImage(image, imageX, imageY, width, height);

                            // Draw the text
                            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                            format.Trimming = StringTrimming.EllipsisCharacter;
                            // The text column starts 30 pixels past the half's left edge plus the
                            // box width and stops 10 pixels before the half's right edge; each
                            // later line moves down 20 pixels.
                            borderRectangle = new Rectangle(((bounds.X + _thumbnailWidth) + 30), bounds.Y + 7, bounds.Width - _thumbnailWidth - 40, 30);
                            Font boldFont = new Font(Font, FontStyle.Bold);
                            SolidBrush brush = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText);

                            e.Graphics.DrawString(file.OriginalFileName, boldFont, brush, borderRectangle, format);
                            borderRectangle = new Rectangle(borderRectangle.X, borderRectangle.Y + 20, borderRectangle.Width, borderRectangle.Height);

                            e.Graphics.DrawString(file.FileDescription, Font, brush, borderRectangle, format);
                            borderRectangle = new Rectangle(borderRectangle.X, borderRectangle.Y + 20, borderRectangle.Width, borderRectangle.Height);

                            // The size line is drawn only when both pixel dimensions are positive;
                            // otherwise the path moves up into its slot.
                            if (file.DataWidth > 0 && file.DataHeight > 0)
                            {
                                e.Graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), Font, brush, borderRectangle, format);
                                borderRectangle = new Rectangle(borderRectangle.X, borderRectangle.Y + 20, borderRectangle.Width, borderRectangle.Height);
                            }

                            e.Graphics.DrawString(file.OriginalPath, Font, brush, borderRectangle, format);
                            boldFont.Dispose();
                            brush.Dispose();
                            image.Dispose();
                        }
                        else
                        {
                            // Draw the text
                            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                            format.Trimming = StringTrimming.EllipsisCharacter;
                            borderRectangle = new Rectangle(((bounds.X + _thumbnailWidth) + 30), bounds.Y + 7, bounds.Width - _thumbnailWidth - 40, 30);
                            Font boldFont = new Font(Font, FontStyle.Bold);
                            SolidBrush brush = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText);
                            e.Graphics.DrawString(file.OriginalFileName, boldFont, brush, borderRectangle, format);
                            borderRectangle = new Rectangle(borderRectangle.X, borderRectangle.Y + 20, borderRectangle.Width, borderRectangle.Height);
                            e.Graphics.DrawString(file.FileDescription, Font, brush, borderRectangle, format);
                            borderRectangle = new Rectangle(borderRectangle.X, borderRectangle.Y + 20, borderRectangle.Width, borderRectangle.Height);
                            if (file.DataWidth > 0 && file.DataHeight > 0)
                            {
                                e.Graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), Font, brush, borderRectangle, format);
                                borderRectangle = new Rectangle(borderRectangle.X, borderRectangle.Y + 20, borderRectangle.Width, borderRectangle.Height);
                            }
                            boldFont.Dispose();
                            brush.Dispose();
                        }
                    }
                    else
                    {
                        // With no file or no data, the none48 icon is drawn at its own size,
                        // centred like a normal image.
                        image = ImageViewer.Properties.Resources.none48;
                        int imageX = bounds.X + 13 + (_thumbnailWidth - image.Width) / 2;
                        int imageY = bounds.Y + 15 + (_thumbnailHeight - image.Height) / 2;
                        e.Graphics.DrawImage(image, imageX, imageY, image.Width, image.Height);
                        // Draw the text
                        StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                        format.Trimming = StringTrimming.EllipsisCharacter;
                        borderRectangle = new Rectangle(((bounds.X + _thumbnailWidth) + 30), bounds.Y + 7, bounds.Width - _thumbnailWidth - 40, 30);
                        Font boldFont = new Font(Font, FontStyle.Bold);
                        SolidBrush brush = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText);
                        // thumbnail selects StrThumbnailNoItem for the left half and
                        // StrImageNoItem for the right half.
                        e.Graphics.DrawString(thumbnail ? strThumbnailNoItem : strImageNoItem, boldFont, brush, borderRectangle, format);
                    
                        boldFont.Dispose();
                        brush.Dispose();
                        image.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Loads a bitmap embedded under the SQLFS namespace prefix. A missing resource gives a
        /// null stream, and that or any decoding failure is caught and returns null.
        /// </summary>
        private Image GetResourceImage(string name)
        {
            Image retVal = null;
            Assembly imageAssembly = GetType().Assembly;
            string res = "Quaretix.InShop.Designer.SQLFS." + name;
            Stream stream = imageAssembly.GetManifestResourceStream(res);
            try
            {
                retVal = new Bitmap(stream);
            }
            catch
            {
                retVal = null;
            }

            return retVal;
        }
        #region vlastnosti...
        /// <summary>
        /// The empty-slot texts and the size format are settable from outside and take effect on
        /// the next repaint.
        /// </summary>
        public String StrThumbnailNoItem
        {
            get { return strThumbnailNoItem; }
            set { strThumbnailNoItem = value; }
        }

        public String StrImageNoItem
        {
            get { return strImageNoItem; }
            set { strImageNoItem = value; }
        }

        /// <summary>
        /// The format must use at most three arguments, because string.Format throws during drawing
        /// for any index above 2.
        /// </summary>
        public String StrSizeFormat
        {
            get { return strSizeFormat; }
            set { strSizeFormat = value; }
        }
        #endregion
        #region UdalostiAPodobnenesmysl...
        /// <summary>
        /// imgType is 1 for the left ThumbnailFile half and 2 for the right PictureFile half, as
        /// set by GetItemUnderMouseCursor.
        /// </summary>
        public delegate void OnMouseImageClick(object sender, SQLFile sqlFile, short imgType);

        /// <summary>
        /// index is the row under the click, taken from IndexFromPoint.
        /// </summary>
        public delegate void OnMouseImageEmptyClick(object sender, int index, short imgType);
        #endregion UdletostiAPodobnenesmysl...
    }

    /// <summary>
    /// The pair of files for one row; either may be null, in which case that half shows the
    /// empty-slot icon and text.
    /// </summary>
    public class ImageListBoxItem
    {
        SQLFile thumbnailFile;
        SQLFile pictureFile;
        public bool Selected;

        public ImageListBoxItem(SQLFile thumbnailFile, SQLFile pictureFile)
        {
            this.thumbnailFile = thumbnailFile;
            this.pictureFile = pictureFile;
        }

        public SQLFile ThumbnailFile
        {
            get { return thumbnailFile; }
            set { thumbnailFile = value; }
        }

        public SQLFile PictureFile
        {
            get { return pictureFile; }
            set { pictureFile = value; }
        }
    }
}
