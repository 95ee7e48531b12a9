/*
 * A WinForms user control that lets the user resize an image into a thumbnail, in pixels or in
 * percent of the original, and previews the result in the picture box. A host calls UpdateGuiData
 * to load translated texts, the source image and optionally saved dimensions. The spinner, unit
 * and checkbox handlers then keep width and height linked and regenerate the preview through
 * GetThumbnail, which draws with the static GenerateThumbnail. Every handler shares the
 * EventsDisabled flag so values set from code do not re-enter them, and DataChanged decides
 * whether the refresh button is enabled.
 */
#region

using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DesignerGlobalConstants;

using Quaretix.InShop.Designer.Modules;

#endregion

namespace Quaretix.InShop.Designer.GUI.Components
{
    public partial class MKThumbnailTool : UserControl
    {
        /// <summary>
        /// Loads icons from files on disk through the Win32 LoadImage call and wraps the returned
        /// handle in a System.Drawing.Icon.
        /// </summary>
        public class IconFactory
        {
            /// <summary>
            /// P/Invoke declaration; with a zero module handle and LR_LOADFROMFILE in fuLoad,
            /// lpszName is treated as a file path.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            internal static extern IntPtr LoadImage(IntPtr hinst, string lpszName,
                IMAGE_TYPE uType, Int32 cxDesired, Int32 cyDesired, LR_FLAGS fuLoad);

            /// <summary>
            /// Values match the Win32 IMAGE_* constants accepted by the uType argument of
            /// LoadImage.
            /// </summary>
            internal enum IMAGE_TYPE : uint
            {
                IMAGE_BITMAP = 0,
                IMAGE_ICON = 1,
                IMAGE_CURSOR = 2,
                IMAGE_ENHMETAFILE = 3
            }

            /// <summary>
            /// Bit flags matching the Win32 LR_* constants; they are combined with | to build the
            /// fuLoad argument.
            /// </summary>
            internal enum LR_FLAGS : uint
            {
                LR_DEFAULTCOLOR = 0x0000,
                LR_MONOCHROME = 0x0001,
                LR_COLOR = 0x0002,
                LR_COPYRETURNORG = 0x0004,
                LR_COPYDELETEORG = 0x0008,
                LR_LOADFROMFILE = 0x0010,
                LR_LOADTRANSPARENT = 0x0020,
                LR_DEFAULTSIZE = 0x0040,
                LR_VGACOLOR = 0x0080,
                LR_LOADMAP3DCOLORS = 0x1000,
                LR_CREATEDIBSECTION = 0x2000,
                LR_COPYFROMRESOURCE = 0x4000,
                LR_SHARED = 0x8000
            }

            /// <summary>
            /// Passes 0 for both desired dimensions, so the size comes from the flags alone.
            /// </summary>
            public static Icon FromFile(string sFileName)
            {
                // LR_LOADREALSIZE (128) and LR_DEFAULTSIZE (64) have the same effect, returning a 48px icon

                // Using just LR_LOADFROMFILE (16) returns a 32px icon

                IntPtr hIcon = LoadImage(IntPtr.Zero, sFileName, IMAGE_TYPE.IMAGE_ICON,
                    0, 0, LR_FLAGS.LR_LOADFROMFILE | LR_FLAGS.LR_DEFAULTSIZE);

                Icon ico = Icon.FromHandle(hIcon);

                return ico;
            }

            /// <summary>
            /// Asks LoadImage for the icon at width by height pixels, using only LR_LOADFROMFILE.
            /// </summary>
            public static Icon FromFile(string sFileName, int width, int height)
            {
                IntPtr hIcon = LoadImage(IntPtr.Zero, sFileName, IMAGE_TYPE.IMAGE_ICON,
                    width, height, LR_FLAGS.LR_LOADFROMFILE);

                Icon ico = Icon.FromHandle(hIcon);

                return ico;
            }

            /// <summary>
            /// Convenience overload that unpacks a Size into the width and height overload.
            /// </summary>
            public static Icon FromFile(string sFileName, System.Drawing.Size size)
            {
                return FromFile(sFileName, size.Width, size.Height);
            }
        }

        /// <summary>
        /// Only builds the child controls; UpdateGuiData must be called before the control is used,
        /// because the handlers read _OriginalImage and UpdateGui reads Infrastructure.
        /// </summary>
        public MKThumbnailTool()
        {
            InitializeComponent();
        }

        #region Members

        /// <summary>
        /// Derived from the combo selection rather than from _pictureSize: index 0 means pixels,
        /// and any other index, including -1 for no selection, means percent.
        /// </summary>
        public Constants.EnumPictureSize PictureSize
        {
            get { return cbUnits.SelectedIndex == 0 ? Constants.EnumPictureSize.ePixels : Constants.EnumPictureSize.ePercent; }
        }

        /// <summary>
        /// The unit the spinner values are currently expressed in; cbUnits_SelectedIndexChanged
        /// compares it with the new selection to decide whether to convert the values, then updates
        /// it.
        /// </summary>
        private Constants.EnumPictureSize _pictureSize = Constants.EnumPictureSize.ePixels;

		/// <summary>
		/// The source image last passed to UpdateGuiData; every size calculation in the control
		/// scales against its dimensions.
		/// </summary>
		public Image OriginalImage
		{
			get { return _OriginalImage; }
		}


		private Modules.DesignerInfrastructure _Infrastructure = null;
		/// <summary>
		/// Referencia na objekt, který nese prostředí editoru jako celku (resp. operace s ním spojené).
		/// </summary>
		public Modules.DesignerInfrastructure Infrastructure {
			get {
				return _Infrastructure;
			}
			set {
				_Infrastructure = value;
            }
		}

        /// <summary>
        /// Re-entrancy guard: set while code changes spinner or combo values, so the ValueChanged
        /// and SelectedIndexChanged handlers return at once instead of recomputing the other
        /// dimension and regenerating the preview.
        /// </summary>
        private bool EventsDisabled = false;

        /// <summary>
        /// Shows the picture box's ErrorImage in the preview; Thumbnail is left unchanged.
        /// </summary>
        public void SetErrorPicture()
        {
            pbox.Image = pbox.ErrorImage;
        }

        /// <summary>
        /// The last generated result; GetThumbnail and GetOriginal also show it in the picture box,
        /// while the public GenerateThumbnail overload only stores it and may set it to null.
        /// </summary>
        public Image Thumbnail
        {
            get
            {
                return _Thumbnail;
            }
            set
            {
                _Thumbnail = value;
            }
        }
        private Image _OriginalImage;
        private Image _Thumbnail;

        /// <summary>
        /// Internal flag indicating of the Width was edited
        /// </summary>
        private bool _IsWidthLastChanged;

        #endregion

        /// <summary>
        /// Function reset thumbnail dimensions and original dimensions to original image values.
        /// </summary>
        public void ResetToOriginal()
        {
            // Disables the handlers so the assignments below do not trigger linked recalculation;
            // the finally block clears the flag even when a caller such as UpdateGuiData had
            // already set it.
            EventsDisabled = true;
            try
            {
                // Pixel mode sets limits and values to the original size, for example 800 by 600;
                // percent mode caps both at 100 and sets both to 100. Maximum is set before Value
                // because a NumericUpDown rejects a Value above its Maximum.
                if (cbUnits.SelectedIndex == 0)
                {
                    nudHeight.Maximum = _OriginalImage.Height;
                    nudWidth.Maximum = _OriginalImage.Width;
                    nudHeight.Value = _OriginalImage.Height;
                    nudWidth.Value = _OriginalImage.Width;
                }
                else
                {
                    nudHeight.Maximum = 100;
                    nudWidth.Maximum = 100;
                    nudHeight.Value = 100;
                    nudWidth.Value = 100;
                }

                // Regenerates the preview at the reset size, which in pixel mode is a full-size
                // redraw of the original.
                GetThumbnail();
            }
            finally
            {
                EventsDisabled = false;
            }
        }

        /// <summary>
        /// Instance shortcut that scales _OriginalImage.
        /// </summary>
        private Image GenerateThumbnail(int width, int height)
        {
            return GenerateThumbnail(_OriginalImage, width, height);
        }

        /// <summary>
        /// Stretches OriginalImage to exactly width by height in a 32-bit ARGB bitmap using
        /// high-quality bicubic interpolation. No aspect ratio is kept here; callers compute the
        /// dimensions. A width or height of 0 makes the Bitmap constructor throw.
        /// </summary>
        public static Image GenerateThumbnail(Image OriginalImage, int width, int height)
        {
            // Create a compatible bitmap
            Image origImage = null;

            Bitmap billedBitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                // Draw the image onto the new bitmap
                using (Graphics graphic = Graphics.FromImage(billedBitmap) as Graphics)
                {
                    graphic.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;


                    // Draws the whole source into the full target rectangle, so a ratio different
                    // from the original distorts the image.
                    graphic.DrawImage(OriginalImage, 0, 0, width, height);

                    // The clone is taken while the Graphics is still open and is what the caller
                    // receives; billedBitmap itself is disposed in finally whether or not drawing
                    // succeeds.
                    origImage = billedBitmap.Clone() as Image;
                }

            }
            finally
            {
                billedBitmap.Dispose();
            }

            return origImage;
        }

        /// <summary>
        /// Builds the preview from the current spinner values, shows it, then clears DataChanged so
        /// the refresh button is disabled.
        /// </summary>
        private void GetThumbnail()
        {
            Cursor = Cursors.WaitCursor; // Change cursor to wait cursor
            try
            {
                // Pixel mode uses the spinner values directly. Percent mode scales each side of
                // the original separately: 50% height of a 600-pixel image gives (int)(0.5 * 600)
                // = 300.
                if (cbUnits.SelectedIndex == 0)
                {
                    _Thumbnail = GenerateThumbnail((int)nudWidth.Value, (int)nudHeight.Value);
                }
                else
                {
                    int heightValue = (int)(((int)nudHeight.Value * 0.01) * _OriginalImage.Height);
                    int widthValue = (int)(((int)nudWidth.Value * 0.01) * _OriginalImage.Width);

                    _Thumbnail = GenerateThumbnail(widthValue, heightValue);
                }

                pbox.Image = Thumbnail;

                DataChanged = false;
            }
            finally
            {
                Cursor = Cursors.Default; // Change back cursor
            }

        }

        /// <summary>
        /// Function to generate new thumbnail from source image by given width and height and store it into Thumbnail.
        /// </summary>
        /// <param name="origImage">Source image.</param>
        /// <param name="pixels">Dimensions are given in pixels (otherwise in percent).</param>
        /// <param name="Proporcional">Keep aspect ratio.</param>
        /// <param name="fixedWidth">Width is the leading dimension.</param>
        /// <param name="width">Width of the new image.</param>
        /// <param name="height">Height of the new image.</param>
        public void GenerateThumbnail(Image origImage, bool pixels, bool Proporcional, bool fixedWidth, int width, int height)
        {
            try
            {
                if (pixels)
                {
                    int imgWidth, imgHeight;

                    imgHeight = height;
                    imgWidth = width;


                    // Proportional mode derives one side from the other using the original's
                    // aspect ratio.
                    if (Proporcional)
                    {
                        if (fixedWidth)
                        {
                            // Width-leading: a width at or above the original's returns without
                            // touching _Thumbnail, so only downscaling happens. For an 800x600
                            // original and width 400, scale is 0.5 and height becomes 300.
                            if (width >= origImage.Width) return;
                            imgWidth = width;

                            decimal scale = (Decimal)imgWidth / (Decimal)origImage.Width;
                            if (scale > Decimal.One)
                                return;
                            else
                                imgHeight = (int)((Decimal)origImage.Height * scale);
                        }
                        else
                        {
                            // Both scales are taken from the requested box before imgWidth is
                            // reassigned. Height is first derived from the width; if that exceeds
                            // the box, height is capped and width derived from the height scale.
                            // For 800x600 into 400x100: scaleW 0.5 gives 300 > 100, so height 100
                            // and width (int)(800 * 100/600) = 133.
                            decimal scaleH = (decimal)imgHeight / (decimal)origImage.Height;
                            decimal scaleW = (decimal)imgWidth / (decimal)origImage.Width;
                            imgWidth = width;
                            imgHeight = (int)((Decimal)origImage.Height * scaleW);

                            if (imgHeight > height)
                            {
                                // Proportional height by width overflow
                                imgHeight = height;
                                imgWidth = (int)((Decimal)origImage.Width * scaleH);
                            }


                            // If either side would reach or exceed the original, _Thumbnail is set
                            // to null instead of producing an enlarged image.
                            if (imgWidth >= origImage.Width || imgHeight >= origImage.Height) // Do not display empty space
                            {
                                _Thumbnail = null;
                                return;
                            }

                        }

                    }
                    else
                    {
                        // Without proportion the requested box is used as given, with the same
                        // null result when either side reaches the original size.
                        if (imgWidth >= origImage.Width || imgHeight >= origImage.Height) // Do not display empty space
                        {
                            _Thumbnail = null;
                            return;
                        }
                    }

                    _Thumbnail = GenerateThumbnail(origImage, imgWidth, imgHeight);

                }
                else
                {
                    // Percent mode ignores the proportional and leading-side flags and scales each
                    // side by its own percentage.
                    int heightValue = (int)((height * 0.01) * origImage.Height);
                    int widthValue = (int)((width * 0.01) * origImage.Width);

                    _Thumbnail = GenerateThumbnail(origImage, widthValue, heightValue);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Shows an unscaled copy of the original as the thumbnail and clears DataChanged, as
        /// GetThumbnail does.
        /// </summary>
        private void GetOriginal()
        {
            Cursor = Cursors.WaitCursor; // Change cursor to wait cursor
            try
            {
                _Thumbnail = (Image)_OriginalImage.Clone();
                pbox.Image = Thumbnail;

                DataChanged = false;
            }
            finally
            {
                Cursor = Cursors.Default; // Change back cursor
            }
        }

        /// <summary>
        /// Width of the thumbnail in pixels
        /// </summary>
        public int ImgWidth
        {
            // Returns the spinner value truncated to int, which is a percentage rather than pixels
            // while the unit combo is on percent.
            get { return (int)nudWidth.Value; }
        }
        /// <summary>
        /// height of the thumbnail in pixels
        /// </summary>
        public int ImgHeight
        {
            // Same as ImgWidth: pixels or percent depending on cbUnits.
            get { return (int)nudHeight.Value; }
        }

        /// <summary>
        /// Indicates how proportional dimensions
        /// </summary>
        public bool Proportional
        {
            get { return chbProprotional.Checked; }
        }

        /// <summary>
        /// Exposes the 'both dimensions are maximum' checkbox; within this class it is read only
        /// here.
        /// </summary>
        public bool Fit
        {
            get { return chkFit.Checked; }
        }


        /// <summary>
        /// Update form texts
        /// </summary>
        public void UpdateGui()
        {
            // Texts come from Infrastructure.LanguageManager by numeric id, so Infrastructure must
            // be assigned first or this throws.
            button1.Text = Infrastructure.LanguageManager.GetString(2555);
            btnReset.Text = Infrastructure.LanguageManager.GetString(2556);
            lWidth.Text = Infrastructure.LanguageManager.GetString(2558);
            lHeight.Text = Infrastructure.LanguageManager.GetString(2559);
            chbProprotional.Text = Infrastructure.LanguageManager.GetString(2557);

            // Rebuilding the items clears the selection, leaving SelectedIndex at -1, which
            // UpdateGuiData detects to choose the unit again.
            cbUnits.Items.Clear();
            cbUnits.Items.Add(Infrastructure.LanguageManager.GetString(2560));
            cbUnits.Items.Add(Infrastructure.LanguageManager.GetString(2561));

            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Indicates whether the width was edited last
        /// </summary>
        public bool IsWidthLastChanged
        {
            get { return _IsWidthLastChanged; }
            set { _IsWidthLastChanged = value; }
        }

        /// <summary>
        /// Function for update data on gui objects to latest values from param Data.
        /// </summary>
        public void UpdateGuiData(Image img)
        {
            // ResetToOriginal clears the flag in its own finally, so it is already false by the
            // time this block ends.
            EventsDisabled = true;
            try
            {

                UpdateGui(); // Update gui texts

                _OriginalImage = img;

                // A fresh load defaults to pixel units, using the enum's numeric value as the
                // combo index; _pictureSize is then synced so the next unit change converts from
                // the right unit.
                if (cbUnits.SelectedIndex == -1) cbUnits.SelectedIndex = (int)Constants.EnumPictureSize.ePixels;
                _pictureSize = PictureSize;

                // Fills the spinners with the full original size, or 100%, and renders the
                // preview.
                ResetToOriginal();
            }
            finally
            {
                EventsDisabled = false;
            }

        }

        /// <summary>
        /// Function for update data on gui objects to latest values from param Data.
        /// </summary>
        public void UpdateGuiData(Image img, int width, int height, bool Proportional, bool IsWidth, Constants.EnumPictureSize pictureSize)
        {
            // Restores saved settings, namely unit, proportional flag and dimensions, then renders
            // the preview.
            EventsDisabled = true;
            try
            {
                UpdateGui();

                _OriginalImage = img;

                // The saved unit applies only when UpdateGui has left the combo without a
                // selection.
                if (cbUnits.SelectedIndex == -1) cbUnits.SelectedIndex = (int)pictureSize;
                _pictureSize = PictureSize;
                // Only pixel mode raises the limits to the original's size; in percent mode the
                // spinners keep their current Maximum, and saved values above it are skipped by
                // the checks below.
                if (pictureSize == Constants.EnumPictureSize.ePixels)
                {
                    nudHeight.Maximum = _OriginalImage.Height;
                    nudWidth.Maximum = _OriginalImage.Width;
                }

                chbProprotional.Checked = Proportional;
                
                // chkFit is visible only while proportional mode is on;
                // chbProprotional_CheckedChanged, which has no EventsDisabled guard, also fires on
                // the assignment above.
                chkFit.Visible = chbProprotional.Checked;

                if (Proportional)
                {
                    if (PictureSize == Constants.EnumPictureSize.ePixels)
                    {
                        // Width-leading restore recomputes the height from the saved width. A
                        // width above the original returns early, so no preview is generated and
                        // the spinners keep their earlier values. For an 800x600 original and
                        // width 200, scale is 0.25 and height becomes 150.
                        if (IsWidth)
                        {
                            if (width > _OriginalImage.Width) return;

                            nudWidth.Value = width;

                            if (cbUnits.SelectedIndex == 0)
                            {
                                // Decimal division keeps the fractional scale; the product is then
                                // truncated to int.
                                decimal scale = nudWidth.Value / _OriginalImage.Width;
                                if (scale > Decimal.One)
                                    return;
                                else
                                    nudHeight.Value = (int)(_OriginalImage.Height * scale);
                            }
                            else
                            {
                                nudHeight.Value = nudWidth.Value;
                                if (cbUnits.SelectedIndex == 0)
                                {
                                    decimal scale = nudHeight.Value / _OriginalImage.Height;
                                    if (scale > Decimal.One)
                                        return;
                                    else
                                        nudWidth.Value = (int)(_OriginalImage.Width * scale);
                                }
                                else
                                {
                                    nudHeight.Value = nudWidth.Value;
                                }
                            }
                        }
                        else
                        {
                            // Each saved value is applied only when it fits under the spinner's
                            // Maximum; an oversized value leaves that spinner unchanged.
                            if (nudHeight.Maximum >= height) nudHeight.Value = height;
                            if (nudWidth.Maximum >= width) nudWidth.Value = width;
                        }
                    }
                    else
                    {
                        if (nudHeight.Maximum >= height) nudHeight.Value = height;
                        if (nudWidth.Maximum >= width) nudWidth.Value = width;
                    }
                }
                else
                {
                    if (nudHeight.Maximum >= height) nudHeight.Value = height;
                    if (nudWidth.Maximum >= width) nudWidth.Value = width;
                }

                // Renders from whatever the spinners now hold.
                GetThumbnail();
            }
            finally
            {
                EventsDisabled = false;
            }

        }

        #region Events

        /// <summary>
        /// Converts the spinner values only when the unit actually changes, using _pictureSize as
        /// the previous unit; reselecting the same unit just updates _pictureSize. No preview is
        /// regenerated here.
        /// </summary>
        private void cbUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (EventsDisabled) return;
            EventsDisabled = true;
            try
            {
                if (cbUnits.SelectedIndex == 0)
                {
                    if (_pictureSize == Constants.EnumPictureSize.ePercent)
                    {
                        // The old values are kept in locals before the spinners are zeroed and
                        // their limits changed.
                        decimal tHeight = nudHeight.Value;
                        decimal tWidth = nudWidth.Value;

                        nudHeight.Value = 0;
                        nudWidth.Value = 0;

                        nudHeight.Maximum = _OriginalImage.Height;
                        nudWidth.Maximum = _OriginalImage.Width;

                        // Percent to pixels: 50% of a 600-pixel height gives (int)(600 * 50 *
                        // 0.01) = 300; a saved value above 100 falls back to the full original
                        // size.
                        if (tHeight <= 100)
                            nudHeight.Value = (int)(_OriginalImage.Height * tHeight * (decimal)0.01);
                        else
                            nudHeight.Value = _OriginalImage.Height;

                        if (tWidth <= 100)
                            nudWidth.Value = (int)(_OriginalImage.Width * tWidth * (decimal)0.01);
                        else
                            nudWidth.Value = _OriginalImage.Width;

                    }
                    _pictureSize = Constants.EnumPictureSize.ePixels;
                }
                else
                {
                    if (_pictureSize == Constants.EnumPictureSize.ePixels)
                    {
                        decimal tHeight = nudHeight.Value;
                        decimal tWidth = nudWidth.Value;
                        nudHeight.Value = 0;
                        nudWidth.Value = 0;
                        nudHeight.Maximum = 100;
                        nudWidth.Maximum = 100;
                        // Pixels to percent with integer arithmetic: 301 of 600 pixels gives 30100
                        // / 600 = 50, dropping the fraction.
                        nudHeight.Value = (int)tHeight * 100 / _OriginalImage.Height;
                        nudWidth.Value = (int)tWidth * 100 / _OriginalImage.Width;
                    }
                    _pictureSize = Constants.EnumPictureSize.ePercent;
                }
            }
            finally
            {
                EventsDisabled = false;
            }
        }


        /// <summary>
        /// Width edits set DataChanged and IsWidthLastChanged, and in proportional mode derive the
        /// height before regenerating; GetThumbnail then clears DataChanged again. In pixels 400 on
        /// an 800x600 image gives scale 0.5 and height 300; in percent the percentage is copied.
        /// </summary>
        private void nudWidth_ValueChanged(object sender, EventArgs e)
        {
            if (EventsDisabled) return;
            EventsDisabled = true;
            DataChanged = true;
            try
            {

                IsWidthLastChanged = true;

                if (chbProprotional.Checked)
                {
                    if (cbUnits.SelectedIndex == 0)
                    {
                        decimal scale = nudWidth.Value / _OriginalImage.Width;
                        nudHeight.Value = (int)(_OriginalImage.Height * scale);
                    }
                    else
                    {
                        nudHeight.Value = nudWidth.Value;
                    }
                }

                GetThumbnail();
            }
            finally
            {
                EventsDisabled = false;
            }
        }

        /// <summary>
        /// Mirror of nudWidth_ValueChanged with the roles swapped: it clears IsWidthLastChanged and
        /// derives the width from the height.
        /// </summary>
        private void nudHeight_ValueChanged(object sender, EventArgs e)
        {
            if (EventsDisabled) return;
            DataChanged = true;
            EventsDisabled = true;
            IsWidthLastChanged = false;
            try
            {
                if (chbProprotional.Checked)
                {
                    if (cbUnits.SelectedIndex == 0)
                    {
                        decimal scale = nudHeight.Value / _OriginalImage.Height;
                        nudWidth.Value = (int)(_OriginalImage.Width * scale);
                    }
                    else
                    {
                        nudWidth.Value = nudHeight.Value;
                    }
                }
                GetThumbnail();
            }
            finally
            {
                EventsDisabled = false;
            }
        }


        /// <summary>
        /// Resets both spinners to the original size in the current unit and regenerates the
        /// preview.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetToOriginal();
        }
        /// <summary>
        /// Indicates if the parameter values has been set after the thumbnail was last regenerated.
        /// </summary>
        internal bool DataChanged
        {
            get { return _DataChanged; }
            set
            {
                _DataChanged = value;
                // Keeps the refresh button enabled exactly when DataChanged is true.
                button1.Enabled = _DataChanged;
            }
        }
        private bool _DataChanged = true;


        /// <summary>
        /// Focusing the button first moves focus out of a spinner so typed text is committed before
        /// the preview is rebuilt.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            button1.Focus();
            GetThumbnail();
        }

        /// <summary>
        /// Wired to the KeyPress of both spinners, so typing enables the refresh button before the
        /// typed value is committed.
        /// </summary>
        private void nudHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            DataChanged = true;
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Has no EventsDisabled guard, so it also runs when Checked is set from code; it only
        /// toggles chkFit's visibility.
        /// </summary>
        private void chbProprotional_CheckedChanged(object sender, EventArgs e)
        {
            chkFit.Visible = chbProprotional.Checked;
        }
    }
}
