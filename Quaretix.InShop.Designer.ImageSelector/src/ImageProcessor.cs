/*
 * Turns an image from a stream, a file or a web address into a resized copy written to the
 * caller's stream, and lets the user pick an image source through a dialog. The public wrappers
 * show a wait form, hand a BackgroundWorkerArgument to a MyBackgroundWorker and poll it with
 * DoEvents until the worker finishes. The worker handlers call the private Ex methods, which open
 * the file or check and download the address, then call CreateThumbnailFromStream or
 * CreateThumbnailFromStream2. Results, sizes and downloaded bytes come back only through fields of
 * the argument object, which the wrapper reads after its loop ends. The URL paths send status text
 * through ProgressChanged to the wait form kept in the worker's Tag, and ImageSelector reports
 * whether the user chose a file, an address or a skin image.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.Designer.ImageSelector {
    /// <summary>
    /// Stateless helpers: every method works only on its arguments and on the services reached
    /// through DesignerInfrastructure, so calls share no state in this class.
    /// </summary>
    public static class ImageProcessor {
        /// <summary>
        /// Results of CreateThumbnailFromURL under the names the category editor (078) compares them with: 1 the
        /// address did not answer (the link may still be kept), 2 the answer is no usable picture.
        /// </summary>
        public enum ImageProcessorErrorCodes {
            /// <summary>
            /// 0 is what the URL path returns on success; the value 3, used there for any other
            /// exception, has no name in this enum.
            /// </summary>
            NoError = 0,
            BadUrlResponse = 1,
            BadUrl = 2
        }

        /// <summary>
        /// 200 by 150 pixels, the same box that the scale-1 path of CreateThumbnailFromStream fits
        /// images into.
        /// </summary>
        private const Int32 THUMBNAIL_WIDTH = 200;
        private const Int32 THUMBNAIL_HEIGHT = 150;
        private const Int64 THUMBNAIL_JPEG_QUALITY = 40;

        #region GetEncoderInfo
        /// <summary>
        /// Walks the installed GDI+ encoders and returns the first whose MimeType equals the
        /// argument exactly (an ordinal, case-sensitive string compare); returns null when none
        /// matches, so a caller must check before passing the result to Save.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType) {
            System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < encoders.Length; ++i) {
                if (encoders[i].MimeType == mimeType) return encoders[i];
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Creates thumbnail image
        /// </summary>
        /// <param name="originalImage">Original image</param>
        /// <param name="thumbnail">Thumbnail output</param>
        /// <param name="imageWidth">Image width</param>
        /// <param name="imageHeight">Image height</param>
        /// <param name="imageSize">Image size</param>
        /// <returns>true if successful</returns>
        public static bool CreateThumbnailFromStream(Stream originalImage, Stream thumbnail, out int imageWidth, out int imageHeight, out int imageSize) {
            // Scale factor 1 keeps the result inside the 200x150 box.
            return CreateThumbnailFromStream(originalImage, thumbnail, 1, out imageWidth, out imageHeight, out imageSize);
        }

        // SCALE FACTORS:
        //      1 is the maxsize of thumbnail (200x150)
        //      2 is the maxsize of thumbnail used on singleproduct form left tabpage (400x300)
        /// <summary>
        /// Creates thumbnail image
        /// </summary>
        /// <param name="originalImage">Original image</param>
        /// <param name="thumbnail">Thumbnail output</param>
        /// <param name="scaleFactor">Scale factor</param>
        /// <param name="imageWidth">Image width</param>
        /// <param name="imageHeight">Image height</param>
        /// <param name="imageSize">Image size</param>
        /// <returns>true if successful</returns>
        public static bool CreateThumbnailFromStream(Stream originalImage, Stream thumbnail, float scaleFactor, out int imageWidth, out int imageHeight, out int imageSize)
        {
            // The out values are set to zero first so that they are defined when the method
            // returns false. Image.FromStream sits outside the try, so a stream that is not a
            // readable picture throws to the caller instead of giving false.
            imageWidth = 0;
            imageHeight = 0;
            imageSize = 0;

            using (System.Drawing.Image image = System.Drawing.Image.FromStream(originalImage)) {
                try {
                    imageWidth = image.Width;
                    imageHeight = image.Height;
                    // Reports the source's byte length, not the thumbnail's, and needs a seekable
                    // stream because Length is read; a length over Int32.MaxValue would not fit
                    // the cast.
                    imageSize = (int)originalImage.Length;

                    int thumb_width, thumb_height;

                    // The box is scale times 200x150 but never larger than the source, so a small
                    // picture is not enlarged. A 100x80 source at scale 2 gets a 100x80 box, and
                    // the equal cross products send it to the else branch, giving 100x80 again.
                    var _THUMBNAIL_WIDTH = Math.Min((int)Math.Round(200*scaleFactor), imageWidth);
                    var _THUMBNAIL_HEIGHT = Math.Min((int)Math.Round(150 * scaleFactor), imageHeight);

                    // The side that limits the fit is set to the box and the other side follows
                    // the aspect ratio. An 800x600 source at scale 1 gives (150/600*800) x 150 =
                    // 200x150. A square image takes the else branch and is fitted by height.
                    if ((long)image.Width * _THUMBNAIL_HEIGHT > (long)image.Height * _THUMBNAIL_WIDTH)
                    {
                        thumb_width = _THUMBNAIL_WIDTH;
                        // The cast truncates: a 1000x333 source at scale 1 is fitted by width
                        // (150000 > 66600), giving height 200/1000*333 = 66.6, stored as 66.
                        thumb_height = (int)(_THUMBNAIL_WIDTH * 1d / image.Width * image.Height);
                    }
                    else
                    {
                        thumb_width = (int)(_THUMBNAIL_HEIGHT * 1d / image.Height * image.Width);
                        thumb_height = _THUMBNAIL_HEIGHT;
                    }


                    // A 32-bit ARGB target keeps any transparency of the source, and the result is
                    // always stored as PNG whatever format the source had.
                    using (System.Drawing.Bitmap bmp = new Bitmap(thumb_width, thumb_height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp)) {
                        graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(image, 0, 0, thumb_width, thumb_height);

                        bmp.Save(thumbnail, System.Drawing.Imaging.ImageFormat.Png);
                    }
                } catch {
                    // Any failure while resizing or encoding is reported only as false; the out
                    // values may already hold the source's size at that point.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps the picture at its own size unless it exceeds maxSize; if it does, it either asks
        /// the user or resizes straight away. Unlike CreateThumbnailFromStream, on success the out
        /// width and height are the size that was written, not the source's size. Failures are
        /// written to the log and give false, and the log queue is flushed on every exit from the
        /// try.
        /// </summary>
        public static bool CreateThumbnailFromStream2(Stream originalImage, Stream thumbnail, Size maxSize, DesignerInfrastructure infrastructure, bool askForResize, out int imageWidth, out int imageHeight, out int imageSize) {
            imageWidth = 0;
            imageHeight = 0;
            imageSize = 0;

            using (System.Drawing.Image image = System.Drawing.Image.FromStream(originalImage)) {
                try {
                    int thumb_width, thumb_height;
                    // Stays 1 when the picture already fits or when the user declines, so the
                    // output keeps the source's dimensions.
                    double scaleFactor = 1d;

                    imageWidth = image.Width;
                    imageHeight = image.Height;
                    imageSize = (int)originalImage.Length;

                    // A picture within maxSize on both axes skips all of this.
                    if (imageWidth > maxSize.Width || imageHeight > maxSize.Height) {
                        var doResize = true;

                        if (askForResize) {
                            var useQueryForAll = false;
                            var caption = infrastructure.LanguageManager.GetString("captionResizeProductThumbnail");
                            var question = string.Format(infrastructure.LanguageManager.GetString("queryResizeProductThumbnail"), maxSize.Width, maxSize.Height);
                            // The dialog's ref flag is set when the user asks to apply the answer
                            // to later pictures as well; only then is the choice stored.
                            var result = StandardHTMLDialog.Show(caption, question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager, true, ref useQueryForAll);
                            doResize = result == DialogResult.Yes;

                            if (useQueryForAll) {
                                SaveThumbResizeMode(infrastructure, doResize);
                            }
                        }

                        if (doResize) {
                            infrastructure.BusinessCore.WriteMessage("ImageProcessor start resizing, sourceImage.Width=" + imageWidth + ", sourceImage.Height=" + imageHeight + ", maxWidth="+ maxSize.Width + ", maxHeight=" + maxSize.Height, (short)LogExtraInfoProductsType.ExtraMessages, LogRequestType.GUI);
              
                            // When both sides are too large the smaller ratio wins so that both
                            // fit. Example: 1600x900 into 800x600 gives min(0.5, 0.667) = 0.5, so
                            // the picture becomes 800x450.
                            if (imageWidth > maxSize.Width && imageHeight > maxSize.Height) {
                                double scaleFactor1 = (double)maxSize.Width / (double)imageWidth;
                                double scaleFactor2 = (double)maxSize.Height / (double)imageHeight;
                                scaleFactor = Math.Min(scaleFactor1, scaleFactor2);
                            } else if (imageWidth > maxSize.Width) {
                                scaleFactor = (double)maxSize.Width / (double)imageWidth;
                            } else {
                                scaleFactor = (double)maxSize.Height / (double)imageHeight;
                            }

                            infrastructure.BusinessCore.WriteMessage("ImageProcessor will resize, ScaleFactor=" + scaleFactor.ToString(), (short)LogExtraInfoProductsType.ExtraMessages, LogRequestType.GUI);
                        } else {
                            //user does not accept change in thumbnail size
                            //continue with original image
                        }
                    }

                    // Math.Min keeps the scaled size from exceeding the source after rounding, so
                    // the output is never enlarged.
                    var _maxWidth = Math.Min((int)Math.Round(scaleFactor * imageWidth), imageWidth);
                    var _maxHeight = Math.Min((int)Math.Round(scaleFactor * imageHeight), imageHeight);

                    // From here on the out values hold the scaled size, so a caller sees the
                    // dimensions that will be written when the method succeeds.
                    imageWidth = _maxWidth;
                    imageHeight = _maxHeight;


                    // Landscape pictures are fitted by width and all others by height. Because one
                    // factor scales both axes, the computed side matches the scaled size up to
                    // truncation: 900x1600 into 600x800 gives factor 0.5, height 800 and width
                    // 800/1600*900 = 450.
                    if (image.Width > image.Height) {
                        thumb_width = _maxWidth;
                        thumb_height = (int)(_maxWidth * 1d / image.Width * image.Height);
                    } else {
                        thumb_width = (int)(_maxHeight * 1d / image.Height * image.Width);
                        thumb_height = _maxHeight;
                    }

                    infrastructure.BusinessCore.WriteMessage("ImageProcessor resizing, creating targetImage Width=" + thumb_width.ToString() + ", Height=" + thumb_height.ToString(), (short)LogExtraInfoProductsType.ExtraMessages, LogRequestType.GUI);

                    using (System.Drawing.Bitmap bmp = new Bitmap(thumb_width, thumb_height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp)) {
                        graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(image, 0, 0, thumb_width, thumb_height);

                        infrastructure.BusinessCore.WriteMessage("ImageProcessor resizing, preparing encoder for jpeg", (short)LogExtraInfoProductsType.ExtraMessages, LogRequestType.GUI);
                        var ep = new System.Drawing.Imaging.EncoderParameters(1);
                        ep.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, THUMBNAIL_JPEG_QUALITY);

                        infrastructure.BusinessCore.WriteMessage("ImageProcessor resizing, saving targetImage as jpeg to stream", (short)LogExtraInfoProductsType.ExtraMessages, LogRequestType.GUI);
                        // The result is written in the source picture's own format (RawFormat),
                        // not always as PNG like the fixed-box path.
                        bmp.Save(thumbnail, image.RawFormat);
                        infrastructure.BusinessCore.WriteMessage("ImageProcessor resizing, targetImage is saved", (short)LogExtraInfoProductsType.ExtraMessages, LogRequestType.GUI);
                    }
                } catch (Exception ex) {
                    // The exception text goes to the error log and the caller gets only false.
                    infrastructure.BusinessCore.WriteMessage("ImageProcessor ERROR: " + ex.ToString(), (short)LogExtraInfoProductsType.ExtraMessages, LogRequestType.Error);
                    return false;
                } finally {
                    // Runs on success and on failure alike, so the messages logged above are
                    // written out before the method returns.
                    infrastructure.LogObject.FlushQueue();
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the user's resize answer as 1 (resize) or 0 (keep size) under a key built from
        /// the machine name and the user name, so each user on each machine keeps a separate
        /// choice. ApplyChanges follows WriteValue so that the new value is committed at once.
        /// </summary>
        private static void SaveThumbResizeMode(DesignerInfrastructure infrastructure, bool canResize) {
            var section = "";
            var name = "";

            section = "Modules.GUI.Codebooks.ProductsCodebook";
            name = string.Format("ThumbResizeMode.{0}.{1}", System.Environment.MachineName, System.Environment.UserName);

            var value = 0;
            if(canResize) value = 1;

            infrastructure.SQLConfig.WriteValue(section, name, value);
            infrastructure.SQLConfig.ApplyChanges();
        }

        /// <summary>
        /// Creates thumbnail image from file
        /// </summary>
        /// <param name="fileName">Original image</param>
        /// <param name="thumbnail">Thumbnail output</param>
        /// <param name="infrastructure">Dll entry point (waitform)</param>
        /// <param name="imageWidth">Image width</param>
        /// <param name="imageHeight">Image height</param>
        /// <param name="imageSize">Image size</param>
        /// <returns>true if successful</returns>
        private static bool CreateThumbnailFromFileEx(string fileName, Stream thumbnail, DesignerInfrastructure infrastructure, out int imageWidth, out int imageHeight, out int imageSize) {
            // Scale factor 1 gives the 200x150 box.
            return CreateThumbnailFromFileEx(fileName, thumbnail, infrastructure, 1, out imageWidth, out imageHeight, out imageSize);
        }


        // SCALE FACTORS:
        //      1 is the maxsize of thumbnail (200x150)
        //      2 is the maxsize of thumbnail used on singleproduct form left tabpage (400x300)
        /// <summary>
        /// Creates thumbnail image from file
        /// </summary>
        /// <param name="fileName">Original image</param>
        /// <param name="thumbnail">Thumbnail output</param>
        /// <param name="infrastructure">Dll entry point (waitform)</param>
        /// <param name="scaleFactor">Scale factor</param>
        /// <param name="imageWidth">Image width</param>
        /// <param name="imageHeight">Image height</param>
        /// <param name="imageSize">Image size</param>
        /// <returns>true if successful</returns>
        private static bool CreateThumbnailFromFileEx(string fileName, Stream thumbnail, DesignerInfrastructure infrastructure, float scaleFactor, out int imageWidth, out int imageHeight, out int imageSize)
        {
            // Shows a wait form while the file is read. The file is opened read-only and is
            // closed, together with the wait form, as soon as the thumbnail is written or an
            // exception leaves the block.
            using (WaitFormHelper wait = new WaitFormHelper(infrastructure, true)) {
                wait.SetInfoLabel(infrastructure.LanguageManager.GetString(571));
                wait.Show();

                // FileMode.Open throws if the file does not exist; the exception is not caught
                // here and leaves through the worker.
                using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                    return CreateThumbnailFromStream(file, thumbnail, scaleFactor, out imageWidth, out imageHeight, out imageSize);
                }
            }
        }

        /// <summary>
        /// Same sequence as CreateThumbnailFromFileEx, but hands the file to
        /// CreateThumbnailFromStream2, so maxSize and the resize question apply instead of a scale
        /// factor.
        /// </summary>
        private static bool CreateThumbnailFromFileEx2(string fileName, Stream thumbnail, DesignerInfrastructure infrastructure, Size maxSize, bool askForResize, out int imageWidth, out int imageHeight, out int imageSize) {
            using (WaitFormHelper wait = new WaitFormHelper(infrastructure, true)) {
                wait.SetInfoLabel(infrastructure.LanguageManager.GetString(571));
                wait.Show();

                using (System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                    return CreateThumbnailFromStream2(file, thumbnail, maxSize, infrastructure, askForResize, out imageWidth, out imageHeight, out imageSize);
                }
            }
        }


        /// <summary>
        /// Creates thumbnail image from url
        /// </summary>
        /// <param name="url">Original image url</param>
        /// <param name="thumbnail">Thumbnail output</param>
        /// <param name="infrastructure">Dll entry point (waitform)</param>
        /// <param name="imageWidth">Image width</param>
        /// <param name="imageHeight">Image height</param>
        /// <param name="imageSize">Image size</param>
        /// <returns>0 - true all is success</returns>
        /// <returns>1 - false url is not valid</returns>
        /// <returns>2 - false incorrect format of image</returns>
        /// <returns>3 - false another error</returns>
        private static short CreateThumbnailFromURLEx(MyBackgroundWorker bw, string url, Stream thumbnail, DesignerInfrastructure infrastructure, out int imageWidth, out int imageHeight, out int imageSize) 
        {
            // Returns 0 on success, 1 when CheckURL rejects the address, 2 when the downloaded
            // bytes could not be resized, and 3 for any exception, including a picture format that
            // Image.FromStream cannot read.
            short result = 0;
            
            imageHeight = 0;
            imageWidth = 0;
            imageSize = 0;

            using (System.Net.WebClient wc = new System.Net.WebClient()) {
                try {
                    // Each ReportProgress sends a status text in UserState; bw_ProgressChanged
                    // shows it on the wait form.
                    bw.ReportProgress(0, infrastructure.LanguageManager.GetString(573));

                    //test url
                    if (!ImageProcessor.CheckURL(url, infrastructure)) {
                        result = 1;
                    } else {
                        bw.ReportProgress(0, infrastructure.LanguageManager.GetString(572));
                        byte[] image = wc.DownloadData(url);
                        bw.ReportProgress(0, infrastructure.LanguageManager.GetString(571));

                        // The thumbnail is made at scale 1, and imageSize here is the number of
                        // bytes downloaded.
                        if (!CreateThumbnailFromStream(new MemoryStream(image), thumbnail, out imageWidth, out imageHeight, out imageSize))
                            result = 2;
                    }
                } catch (System.Net.WebException connectionEx) {
                    // Only a timeout is shown to the user; every WebException, timeout or not,
                    // gives 3.
                    if (connectionEx.Status == System.Net.WebExceptionStatus.Timeout) {
                        //Error
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), infrastructure.LanguageManager.GetString(3504), MessageBoxButtons.OK);
                    }

                    result = 3;
                } catch (Exception) {
                    result = 3;
                }
            }

            return result;
        }

        /// <summary>
        /// Same steps and result codes as the overload above, but it uses the given scale factor
        /// and hands back the downloaded bytes. originalImage stays null when the address check
        /// fails and holds the bytes whenever the download itself succeeded, even if the thumbnail
        /// then fails with 2.
        /// </summary>
        private static short CreateThumbnailFromURLEx(MyBackgroundWorker bw, string url, Stream thumbnail, DesignerInfrastructure infrastructure, float scaleFactor, out int imageWidth, out int imageHeight, out int imageSize, out byte[] originalImage)
        {
            originalImage = null;
            short result = 0;
            
            imageHeight = 0;
            imageWidth = 0;
            imageSize = 0;

            using (System.Net.WebClient wc = new System.Net.WebClient()) {
                try {
                    bw.ReportProgress(0, infrastructure.LanguageManager.GetString(573));

                    //test url
                    if (!ImageProcessor.CheckURL(url, infrastructure)) {
                        result = 1;
                    } else {
                        bw.ReportProgress(0, infrastructure.LanguageManager.GetString(572));
                        originalImage = wc.DownloadData(url);
                        bw.ReportProgress(0, infrastructure.LanguageManager.GetString(571));

                        // A failure inside CreateThumbnailFromStream gives 2, while an exception
                        // escaping it, such as an unreadable format from Image.FromStream, is
                        // caught below as 3.
                        if (!CreateThumbnailFromStream(new MemoryStream(originalImage), thumbnail, scaleFactor, out imageWidth, out imageHeight, out imageSize))
                            result = 2;
                    }
                } catch (System.Net.WebException connectionEx) {
                    if (connectionEx.Status == System.Net.WebExceptionStatus.Timeout) {
                        //Error
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), infrastructure.LanguageManager.GetString(3504), MessageBoxButtons.OK);
                    }

                    result = 3;
                } catch (Exception) {
                    result = 3;
                }
            }

            return result;
        }

        /// <summary>
        /// Downloads the address and decodes it into an Image without resizing. Its codes differ
        /// from the thumbnail path: 1 means success, -1 means the address check failed, and 3 means
        /// any exception. The MemoryStream is left open because GDI+ needs the stream to stay
        /// readable for the image's lifetime.
        /// </summary>
        private static short GetImageFromURLEx(MyBackgroundWorker bw, string url, DesignerInfrastructure infrastructure, out Image image) {
            image = null;
            short result = 0;

            using (System.Net.WebClient wc = new System.Net.WebClient()) {
                try {
                    //test url
                    if (!CheckURL(url, infrastructure)) {
                        result = -1;
                    } else {

                        byte[] imgByte = wc.DownloadData(url);

                        image = System.Drawing.Image.FromStream(new MemoryStream(imgByte));

                        // 1 is set only after decoding succeeded, so on 1 the out image is never
                        // null.
                        result = 1;
                    }
                } catch (System.Net.WebException connectionEx) {
                    if (connectionEx.Status == System.Net.WebExceptionStatus.Timeout) {
                        //Error
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), infrastructure.LanguageManager.GetString(3504), MessageBoxButtons.OK);
                    }

                    result = 3;
                } catch (Exception) {
                    result = 3;
                }
            }

            return result;
        }

        /// <summary>
        /// Same as the overload above, but also hands out the downloaded bytes. They stay set even
        /// when decoding then fails with 3, while image stays null.
        /// </summary>
        private static short GetImageFromURLEx(MyBackgroundWorker bw, string url, DesignerInfrastructure infrastructure, out Image image, out  byte[] originalImage)
        {
            image = null;
            originalImage = null;
            short result = 0;

            using (System.Net.WebClient wc = new System.Net.WebClient()) {
                try {
                    //test url
                    if (!CheckURL(url, infrastructure)) {
                        result = -1;
                    } else {

                        originalImage = wc.DownloadData(url);

                        image = System.Drawing.Image.FromStream(new MemoryStream(originalImage));

                        result = 1;
                    }
                } catch (System.Net.WebException connectionEx) {
                    if (connectionEx.Status == System.Net.WebExceptionStatus.Timeout) {
                        //Error
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), infrastructure.LanguageManager.GetString(3504), MessageBoxButtons.OK);
                    }

                    result = 3;
                } catch (Exception) {
                    result = 3;
                }
            }

            return result;
        }
        #region CreateThumbnailFromFile
        /// <summary>
        /// Shortcut with no scale factor and no size limit, so the picture goes into the 200x150
        /// box as PNG.
        /// </summary>
        public static bool CreateThumbnailFromFile(string fileName, Stream thumbnail, DesignerInfrastructure infrastructure, out int imageWidth, out int imageHeight, out int imageSize) {
            return CreateThumbnailFromFile(fileName, thumbnail, infrastructure, null, null, false, out imageWidth, out imageHeight, out imageSize);
        }

        /// <summary>
        /// When maxSize has a value, the size-limit path of CreateThumbnailFromStream2 is used and
        /// givenScaleFactor is ignored; otherwise the picture is fitted into the box at the given
        /// scale, default 1. Returns true only when the worker sets Result to 1.
        /// </summary>
        public static bool CreateThumbnailFromFile(string fileName, Stream thumbnail, DesignerInfrastructure infrastructure, float? givenScaleFactor, Size? maxSize, bool askForResize, out int imageWidth, out int imageHeight, out int imageSize) {
            BackgroundWorkerArgument argument = new BackgroundWorkerArgument();
            // 2 is the starting value: if the worker throws before setting Result, for example
            // because the file is missing, BackgroundWorker catches the exception and this method
            // returns false.
            argument.Result = 2;

            using (WaitFormHelper wait = new WaitFormHelper(infrastructure, true)) {
                wait.SetInfoLabel(infrastructure.LanguageManager.GetString(571));
                wait.Show();

                //pouzit background worker aby se nezamrzlo a davalo se mu progresovat
                MyBackgroundWorker bw = new MyBackgroundWorker();
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork2);
                argument.Url = fileName;
                argument.Thumbnail = thumbnail;
                argument.Infrastructure = infrastructure;
                if (givenScaleFactor.HasValue) {
                    argument.ScaleFactor = givenScaleFactor.Value;
                } else {
                    argument.ScaleFactor = 1;
                }

                argument.AskForResize = askForResize;

                argument.MaxSize = maxSize;

                // The wait form rides on the worker's Tag so that worker code can reach it.
                bw.Tag = wait;

                bw.RunWorkerAsync(argument);

                // The caller blocks here until the worker finishes. DoEvents keeps the window
                // responsive and lets messages posted back to this thread by the worker run, and
                // the 50 ms sleep limits how often the loop spins.
                while (bw.IsBusy) {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }

                // The out values are read only after the loop, once the worker has finished
                // writing them into the argument.
                imageWidth = argument.ImageWidth;
                imageHeight = argument.ImageHeight;
                imageSize = argument.ImageSize;
            }
            return argument.Result == 1;
        }

        /// <summary>
        /// Same flow as CreateThumbnailFromFile with scale factor 1 and a different wait text. With
        /// maxSize set the picture keeps its own size unless it is too large; without it, the
        /// picture is fitted into the 200x150 box.
        /// </summary>
        public static bool LoadPictureFromFile(string fileName, Stream outputPictureData, DesignerInfrastructure infrastructure, Size? maxSize, bool askForResize, out int imageWidth, out int imageHeight, out int imageSize) {
            BackgroundWorkerArgument argument = new BackgroundWorkerArgument();
            argument.Result = 2;

            using (WaitFormHelper wait = new WaitFormHelper(infrastructure, true)) {
                wait.SetInfoLabel(infrastructure.LanguageManager.GetString(574));
                wait.Show();

                //pouzit background worker aby se nezamrzlo a davalo se mu progresovat
                MyBackgroundWorker bw = new MyBackgroundWorker();
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork2);
                argument.Url = fileName;
                argument.Thumbnail = outputPictureData;
                argument.Infrastructure = infrastructure;
                argument.ScaleFactor = 1;
                argument.AskForResize = askForResize;

                argument.MaxSize = maxSize;

                bw.Tag = wait;

                bw.RunWorkerAsync(argument);

                while (bw.IsBusy) {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }

                imageWidth = argument.ImageWidth;
                imageHeight = argument.ImageHeight;
                imageSize = argument.ImageSize;
            }
            return argument.Result == 1;
        }
        #endregion


        /// <summary>
        /// Get image from URL Server
        /// </summary>
        /// <param name="Url">Url to the image file</param>
        /// <param name="infrastructure">Dll entry point (waitform)</param>
        /// <returns>true if successful else return null</returns>
        public static bool GetImageFromUrl(string Url, DesignerInfrastructure infrastructure, out Image image) {
            BackgroundWorkerArgument argument = new BackgroundWorkerArgument();
            argument.Result = 2;

            using (WaitFormHelper wait = new WaitFormHelper(infrastructure, true)) {
                wait.SetInfoLabel(infrastructure.LanguageManager.GetString(572));
                wait.Show();

                //pouzit background worker aby se nezamrzlo a davalo se mu progresovat
                MyBackgroundWorker bw = new MyBackgroundWorker();
                argument.Url = Url;
                argument.Infrastructure = infrastructure;
                // bw_DoWork3 takes the image path of GetImageFromURLEx, whose codes are 1, -1 and
                // 3.
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork3);
                bw.Tag = wait;

                bw.RunWorkerAsync(argument);

                while (bw.IsBusy) {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }

                // The Image object is created on the worker thread and handed to the caller, who
                // then owns it and must dispose it.
                image = argument.Image;
            }

            if (argument.Result == 1) return true; else return false;
        }

        /// <summary>
        /// Creates thumbnail image from Url Server
        /// </summary>
        /// <param name="url">Original image URL</param>
        /// <param name="thumbnail">Thumbnail output</param>
        /// <param name="infrastructure">Dll entry point (waitform)</param>
        /// <param name="imageWidth">Image width</param>
        /// <param name="imageHeight">Image height</param>
        /// <param name="imageSize">Image size</param>
        /// <returns>0 - true all is success</returns>
        /// <returns>1 - false url is not valid</returns>
        /// <returns>2 - false incorrect format of image</returns>
        /// <returns>3 - false another error</returns>
        public static short CreateThumbnailFromURL(string url, Stream thumbnail, DesignerInfrastructure infrastructure, out int imageWidth, out int imageHeight, out int imageSize) {
            // Scale factor 1 gives the 200x150 box.
            return CreateThumbnailFromURL(url, thumbnail, infrastructure, 1, out imageWidth, out imageHeight, out imageSize);
        }


        // SCALE FACTORS:
        //      1 is the maxsize of thumbnail (200x150)
        //      2 is the maxsize of thumbnail used on singleproduct form left tabpage (400x300)
        public static short CreateThumbnailFromURL(string url, Stream thumbnail, DesignerInfrastructure infrastructure, float scaleFactor, out int imageWidth, out int imageHeight, out int imageSize)
        {
            BackgroundWorkerArgument argument = new BackgroundWorkerArgument();
            argument.Result = 2;

            using (WaitFormHelper wait = new WaitFormHelper(infrastructure, true)) {
                wait.SetInfoLabel(infrastructure.LanguageManager.GetString(572));
                wait.Show();

                //pouzit background worker aby se nezamrzlo a davalo se mu progresovat
                MyBackgroundWorker bw = new MyBackgroundWorker();
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
                argument.Url = url;
                argument.Thumbnail = thumbnail;
                argument.Infrastructure = infrastructure;

                // A scale of 0 becomes 1 here; bw_DoWork also turns any value at or below 0 into
                // 1, so negative values end up as 1 too.
                if (scaleFactor == 0)
                    argument.ScaleFactor = 1;
                else
                    argument.ScaleFactor = scaleFactor;

                #region Background worker confugration (backgroundworker that reports progress)
                // Progress must be switched on before RunWorkerAsync, or the ReportProgress calls
                // in CreateThumbnailFromURLEx throw and end up as result 3.
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += bw_ProgressChanged;
                #endregion
                bw.Tag = wait;

                //run the procedure which downloads image
                bw.RunWorkerAsync(argument);

                while (bw.IsBusy) {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }

                imageWidth = argument.ImageWidth;
                imageHeight = argument.ImageHeight;
                imageSize = argument.ImageSize;
            }
            return argument.Result;
        }

        /// <summary>
        /// Creates thumbnail image from Url Server
        /// </summary>
        /// <param name="url">Original image URL</param>
        /// <param name="thumbnail">Thumbnail output</param>
        /// <param name="infrastructure">Dll entry point (waitform)</param>
        /// <param name="imageWidth">Image width</param>
        /// <param name="imageHeight">Image height</param>
        /// <param name="imageSize">Image size</param>
        /// <returns>0 - true all is success</returns>
        /// <returns>1 - false url is not valid</returns>
        /// <returns>2 - false incorrect format of image</returns>
        /// <returns>3 - false another error</returns>
        public static short CreateThumbnailFromURL(string url, Stream thumbnail, DesignerInfrastructure infrastructure, out int imageWidth, out int imageHeight, out int imageSize, out byte[] originalImage)
        {
            BackgroundWorkerArgument argument = new BackgroundWorkerArgument();
            argument.Result = 2;

            using (WaitFormHelper wait = new WaitFormHelper(infrastructure, true)) {
                wait.SetInfoLabel(infrastructure.LanguageManager.GetString(572));
                wait.Show();

                //pouzit background worker aby se nezamrzlo a davalo se mu progresovat
                MyBackgroundWorker bw = new MyBackgroundWorker();
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
                argument.Url = url;
                argument.Thumbnail = thumbnail;
                argument.Infrastructure = infrastructure;

                #region Background worker confugration (backgroundworker that reports progress)
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += bw_ProgressChanged;
                #endregion
                bw.Tag = wait;

                //run the procedure which downloads image
                bw.RunWorkerAsync(argument);

                while (bw.IsBusy) {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }

                imageWidth = argument.ImageWidth;
                imageHeight = argument.ImageHeight;
                imageSize = argument.ImageSize;
                // Holds the downloaded bytes whenever the download succeeded, and null when the
                // address check failed or the download threw.
                originalImage = argument.OriginalImage;
            }
            return argument.Result;
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the thread that called RunWorkerAsync, here
        /// the UI thread running the DoEvents loop, so the wait form is updated from its own
        /// thread. The casts assume Tag holds a WaitFormHelper and UserState holds a string.
        /// </summary>
        private static void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            ((WaitFormHelper)((MyBackgroundWorker)sender).Tag).SetInfoLabel((string)e.UserState);
        }

        private static void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The argument object is shared with the waiting wrapper; the worker writes the
            // results into it and the wrapper reads them after the worker has finished.
            BackgroundWorkerArgument argument = (BackgroundWorkerArgument)e.Argument;

            // Keeps a zero or negative scale from producing an empty box and a zero-size bitmap.
            if (argument.ScaleFactor <= 0)
                argument.ScaleFactor = 1;

            int imageWidth = 0, imageHeight = 0, imageSize = 0;
            byte[] originalImage = null;
            // sender is always the MyBackgroundWorker that raised DoWork, so the cast gives the
            // worker that ReportProgress needs.
            argument.Result = ImageProcessor.CreateThumbnailFromURLEx(sender as MyBackgroundWorker, argument.Url, argument.Thumbnail, argument.Infrastructure, argument.ScaleFactor, out imageWidth, out imageHeight, out imageSize, out originalImage);
            
            argument.ImageSize = imageSize;
            argument.ImageWidth = imageWidth;
            argument.ImageHeight = imageHeight;
            argument.OriginalImage = originalImage;
        }

        /// <summary>
        /// Maps the bool from the file paths to Result 1 for success and 0 for failure. MaxSize
        /// decides the path: with a value, a size limit and the optional question apply; without
        /// one, the picture is fitted into the box at ScaleFactor.
        /// </summary>
        private static void bw_DoWork2(object sender, System.ComponentModel.DoWorkEventArgs e) {
            BackgroundWorkerArgument argument = (BackgroundWorkerArgument)e.Argument;

            int imageWidth = 0, imageHeight = 0, imageSize = 0;
            if (argument.MaxSize.HasValue) {
                argument.Result = ImageProcessor.CreateThumbnailFromFileEx2(argument.Url, argument.Thumbnail, argument.Infrastructure, argument.MaxSize.Value, argument.AskForResize, out imageWidth, out imageHeight, out imageSize) ? (short)1 : (short)0;
            } else {
                argument.Result = ImageProcessor.CreateThumbnailFromFileEx(argument.Url, argument.Thumbnail, argument.Infrastructure, argument.ScaleFactor, out imageWidth, out imageHeight, out imageSize) ? (short)1 : (short)0;
            }
            argument.ImageSize = imageSize;
            argument.ImageWidth = imageWidth;
            argument.ImageHeight = imageHeight;
        }

        /// <summary>
        /// Result takes the image path's codes: 1 success, -1 address check failed, 3 error.
        /// </summary>
        private static void bw_DoWork3(object sender, System.ComponentModel.DoWorkEventArgs e) {
            BackgroundWorkerArgument argument = (BackgroundWorkerArgument)e.Argument;
            System.Drawing.Image image;
            argument.Result = ImageProcessor.GetImageFromURLEx(sender as MyBackgroundWorker, argument.Url, argument.Infrastructure, out image);
            argument.Image = image;
        }

        /// <summary>
        /// Test if url is valid
        /// </summary>
        /// <param name="url">url of a web page</param>
        /// <param name="infrastructure">dll main</param>
        /// <returns>
        /// true if URL is valid else false
        /// </returns>
        public static bool CheckURL(string url, DesignerInfrastructure infrastructure)
        {
            
            // This line is outside the try: a malformed address, or a scheme whose request is not
            // an HttpWebRequest, throws to the caller instead of giving false.
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
            request.AddRange(0, 1);
            
            System.Net.HttpStatusCode status = 0;
            System.Net.HttpWebResponse response = null;

            try {
                // The response is disposed before returning, which frees the connection opened for
                // the probe.
                using (response = (System.Net.HttpWebResponse)request.GetResponse()) {
                    status = response.StatusCode;
                    return status == System.Net.HttpStatusCode.OK || status == System.Net.HttpStatusCode.PartialContent;
                }
            }
            catch (System.Net.WebException connectionEx) {
                // A timeout is shown to the user before false is returned; every other
                // WebException gives false silently.
                if (connectionEx.Status == System.Net.WebExceptionStatus.Timeout) {
                    //Error
                    StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(0), infrastructure.LanguageManager.GetString(3504), MessageBoxButtons.OK);
                }
                return false;
            }
            catch (Exception) {
                return false;
            }
       }
    }

    /// <summary>
    /// Carries the inputs of one background job from a wrapper to its DoWork handler and the
    /// results back. Each call creates its own instance, and the wrapper reads the results only
    /// after the worker has finished.
    /// </summary>
    public class BackgroundWorkerArgument {
        string url;
        Stream thumbnail;
        DesignerInfrastructure infrastructure;
        int imageWidth;
        int imageHeight;
        int imageSize;
        short result;
        byte[] originalImage;
        System.Drawing.Image _Image;

        /// <summary>
        /// Set only by the image path (bw_DoWork3); the thumbnail paths leave it null.
        /// </summary>
        public System.Drawing.Image Image {
            get {
                return _Image;
            }
            set {
                _Image = value;
            }
        }
        
        /// <summary>
        /// Holds a web address for the URL paths and a file path for the file paths.
        /// </summary>
        public string Url {
            get {
                return url;
            }
            set {
                url = value;
            }
        }

        /// <summary>
        /// The output stream the resized picture is written to; it stays owned by the caller and is
        /// not closed here.
        /// </summary>
        public Stream Thumbnail {
            get {
                return thumbnail;
            }
            set {
                thumbnail = value;
            }
        }

        
        public DesignerInfrastructure Infrastructure {
            get { 
                return infrastructure;  
            }
            set { 
                infrastructure = value; 
            }
        }


        /// <summary>
        /// Used by the box path; the URL paths replace values at or below 0 with 1.
        /// </summary>
        public float ScaleFactor { get; set; }


        /// <summary>
        /// When set, bw_DoWork2 takes the size-limit path and ScaleFactor is ignored.
        /// </summary>
        public Size? MaxSize { get; set; }
        public bool AskForResize { get; set; }
                

        public int ImageSize {
            get {
                return imageSize; 
            }
            set { 
                imageSize = value; 
            }
        }


        public int ImageWidth {
            get { 
                return imageWidth; 
            }
            set { 
                imageWidth = value;
            }
        }

        public int ImageHeight {
            get {
                return imageHeight; 
            }
            set { 
                imageHeight = value; 
            }
        }

        /// <summary>
        /// The meaning depends on the handler: 0/1/2/3 for the URL thumbnail path, 1 or 0 for the
        /// file paths, and 1/-1/3 for the image path; the wrappers start it at 2.
        /// </summary>
        public short Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        public byte[] OriginalImage
        {
            get
            {
                return originalImage;
            }
            set
            {
                originalImage = value;
            }
        }
        
    }

    /// <summary>
    /// A BackgroundWorker with a Tag slot, which the wrappers fill with their WaitFormHelper so
    /// that bw_ProgressChanged can reach the wait form from the worker.
    /// </summary>
    public class MyBackgroundWorker : System.ComponentModel.BackgroundWorker {
        object tag;

        public object Tag {
            get {
                return tag;
            }
            set { 
                tag = value; 
            }
        }    
    }

    #region ImageSelector - class used to select image - image from the skin, some file or image from URL server
    public static class ImageSelector {
        /// <summary>
        /// Shortcut that shows the remote address option, uses FilterTextID 0 and starts with no
        /// original file name.
        /// </summary>
        public static bool SelectImage(DesignerInfrastructure infrastructure, out string fileName, out bool checkURL, out ImageSelectorReturnType returnType,bool showSkinImageControl) {
            return SelectImage(infrastructure,out fileName,out checkURL,out returnType,showSkinImageControl,true,0);
        }
        public static bool SelectImage(DesignerInfrastructure infrastructure, out string fileName, out bool checkURL, out ImageSelectorReturnType returnType, bool showSkinImageControl, bool ShowRemoteUrl, int FilterTextID) {
            return SelectImage(infrastructure,string.Empty,out fileName, out checkURL, out returnType, showSkinImageControl, ShowRemoteUrl, FilterTextID);
        }

        /// <summary>
        /// Shows ImageSelectorForm modally and returns true only when it closes with OK; on any
        /// other result the outs keep their defaults of an empty name, false and FileName. The
        /// combo's index picks the kind: 0 a local file path, 1 an address together with the form's
        /// check-address flag, and any other index a skin image whose ID is returned as text in
        /// fileName.
        /// </summary>
        public static bool SelectImage(DesignerInfrastructure infrastructure, string originalFileName, out string fileName, out bool checkURL, out ImageSelectorReturnType returnType, bool showSkinImageControl, bool ShowRemoteUrl, int FilterTextID) {
            bool retVal = false;

            fileName = string.Empty;
            checkURL = false;
            returnType = ImageSelectorReturnType.FileName;

            ImageSelectorForm selectFile = new ImageSelectorForm(showSkinImageControl, ShowRemoteUrl, FilterTextID);
            selectFile.OriginalFileName = originalFileName;

            selectFile.Infrastructure = infrastructure;

            //select image and return results
            if (selectFile.ShowDialog() == DialogResult.OK) {
                //Local file on disk
                if (selectFile.ImageTypeCombo.SelectedIndex == 0) {
                    returnType = ImageSelectorReturnType.FileName;
                    fileName = selectFile.ImageFileControl.FileName;
                //URL
                } else if (selectFile.ImageTypeCombo.SelectedIndex == 1) {
                    returnType = ImageSelectorReturnType.URL;
                    fileName = selectFile.ImageURLControl.URL;
                    // checkURL is set only for addresses; it reports the form's setting and does
                    // not check anything itself.
                    checkURL = selectFile.ImageURLControl.CheckUrl;
                //Skin image
                } else {
                    returnType = ImageSelectorReturnType.SkinImage;
                    fileName = selectFile.SkinImageControl.ImageID.ToString();
                }

                retVal = true;
            }

            return retVal;
        }
    }
    #endregion
}
