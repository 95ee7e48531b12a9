/*
 * A WinForms user control that edits a CSS background image together with its repeat, position and
 * attachment, translating between CSS text and a set of combo boxes, numeric edits and a picture
 * preview. Values come in through Value, SetElementValue and SetDefaultValue, which run under an
 * event-lock counter so the controls' change handlers don't write anything back. User edits go
 * through those handlers to SaveData, which hands the control to the parent window, and getAllCss
 * and GetElementValue read the state back out. The chosen image is kept as a skin-relative URL
 * plus an image identifier and resolved against the layout module's image identifiers, whose files
 * come from a lazily loaded SQL file system. Infrastructure and ParentWindow must be set before
 * UpdateGUI, value setting or picture selection, because those paths dereference them without null
 * checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Modules;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Utils.CSSParser;
using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public partial class BackgroundImage : UserControl, ICssBackgroundLayerControl, ICssGroupSettingsClientComponent, ICssSettingsClientComponent, ICssSchemaImageSettingComponent
    {
        /// <summary>
        /// Win32 PeekMessage import, used only by RemovePendingMessages to drain queued character
        /// messages after an Escape key-down has been consumed.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage(ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// Raised whenever the picture list reports a schema image change;
        /// pictureList_OnImageChanged forwards the list's event args unchanged with this control as
        /// sender.
        /// </summary>
        public event EventHandler<SchemaImageEventArgs> OnSchemaImageChanged;

        /// <summary>
        /// Nesting counter rather than a bool, so a locked section can call another locked section
        /// (SetDefaultValue calling setElementValue, a TextChanged handler setting Value) and
        /// events stay suppressed until the outermost unlock.
        /// </summary>
        private int _eventsLock = 0;
        private string[] repeatValues = new string[] { "repeat", "repeat-x", "repeat-y", "no-repeat", "inherit" };
        /// <summary>
        /// Cache flag for LoadImagesFromDatabase; it is cleared by GetSqlFileByImageID on a lookup
        /// miss so the next load hits the database again.
        /// </summary>
        private bool imagesLoaded = false;

        private DesignerInfrastructure infrastructure;
        private ICssSettingsParentWindow parentWindow;
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        private SQLFileSystem sqlFileSystem;
        /// <summary>
        /// Per-element defaults keyed by CSS property name such as "background-repeat"; created on
        /// first SetElementDefaultValue and read by SetDefaultValue.
        /// </summary>
        private Dictionary<string, string> otherDefaultValues;
        private BackgroundElement backgroundElement = new BackgroundElement();

        private string styleName;
        private string defaultValue;
        private string elementName;
        /// <summary>
        /// Image URL as the CSS should reference it, minus any leading "images/"; images from
        /// another schema keep a "../dir/images/name" path, which acceptImageUrl then returns
        /// untouched.
        /// </summary>
        private string imageFileName;
        /// <summary>
        /// Temp-folder path where showImage writes the current preview bitmap; points at the
        /// placeholder file whenever no image is set.
        /// </summary>
        private string fullImageFileName;
        /// <summary>
        /// Identifier name of the selected image; when non-empty, the parameterless showImage
        /// resolves the image by it instead of by file name.
        /// </summary>
        private string imageId;
        private PictureList pictureList;
        /// <summary>
        /// One holder per image identifier with its resolved SQL file; null until first needed, and
        /// reset to null by SchemaImageUpdated to force a rebuild.
        /// </summary>
        private List<ImageListBoxImageHolder> allImages;
        /// <summary>
        /// Created lazily by hidePictureButtons and used to delay hiding the small overlay buttons
        /// after the mouse leaves the picture.
        /// </summary>
        private System.Windows.Forms.Timer timerPicture;

        /// <summary>
        /// Win32 keyboard message and virtual-key identifiers consumed by ProcessKeyPreview,
        /// RemovePendingMessages and ProcessKeyMessage.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int VK_ESCAPE = 0x1B;
        private const int WM_KEYUP = 0x101;
        private const int WM_CHAR = 0x102;
        private const int WM_SYSCHAR = 0x106;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;
        private const int WM_IME_CHAR = 0x286;

        /// <summary>
        /// True while any lockEvents call is still unmatched; change handlers check this first and
        /// return before saving.
        /// </summary>
        private bool eventsLocked()
        {
            return _eventsLock > 0;
        }

        private void lockEvents()
        {
            _eventsLock++;
        }

        private void unlockEvents()
        {
            // Floors at zero, so an extra unlock cannot make the counter negative and leave later
            // locks ineffective.
            if (_eventsLock > 0) _eventsLock--;
        }

        /// <summary>
        /// Resolves a file by its GUID with a single retry: if the cached file list lacks the ID,
        /// the cache flag is cleared and the list reloaded once before the second lookup, so an
        /// image added after the first load is still found; it can still return null.
        /// </summary>
        private SQLFile GetSqlFileByImageID(string imageID)
        {
            LoadImagesFromDatabase();

            // Zkusime najit
            SQLFile result = sqlFileSystem.GetFileByID(imageID);

            // Nenasli jsme :o
            if (result == null)
            {
                // Nastavime image cache opet na false a zkusime image znovu nacist
                imagesLoaded = false;
                LoadImagesFromDatabase();

                // Zkusime najit soubor
                result = sqlFileSystem.GetFileByID(imageID);
            }

            return result;
        }

        /// <summary>
        /// Naèítá všechny obrázky z databáze, pokud je již nepokryla cache
        /// </summary>
        private void LoadImagesFromDatabase()
        {
            // Only the first successful call reaches the database; imagesLoaded is set after
            // LoadFilesFromLevel returns, so an exception leaves the flag false and the next call
            // retries.
            if (imagesLoaded) return;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.Zps, 0);
                imagesLoaded = true;
            }
            finally
            {
                // Runs even when loading throws, so the wait cursor never stays on.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds allImages from scratch on every call, creating the layout module and SQL file
        /// system on first use from Infrastructure. The active skin is set on the business core
        /// first so the identifiers returned belong to the parent window's selected skin.
        /// </summary>
        private void LoadImages()
        {
            if (layoutModule == null)
            {
                layoutModule =
                    new Quaretix.InShop.LayoutModule.LayoutModule(Infrastructure.DbEngine, Infrastructure.LogObject, Infrastructure.CacheManager, Infrastructure.BusinessCore);
            }
            if (sqlFileSystem == null) sqlFileSystem = new SQLFileSystem(Infrastructure.DbEngine);

            Infrastructure.BusinessCore.ActiveSkin = getSelectedSkin();

            ImageIdentifierCollection images = layoutModule.GetAllImageIdentifiers();
            images.OrderByPriority = true; // Zobrazit vsechny potencialni predpokladane obrazky
            images.Priority = int.MinValue; // ie. Stranka "Obrazek" atd

            allImages = new List<ImageListBoxImageHolder>();

            // Each identifier gets a holder even without a stored image, in which case SqlFile
            // stays null and the name/id lookups skip it.
            for (int x = 0; x <= images.Count - 1; x++)
            {
                ImageListBoxImageHolder imageHolder = new ImageListBoxImageHolder();
                imageHolder.ImageIdentifier = images[x];

                // Maji uloeny obrazek
                try
                {
                    // Identifiers whose selected image has an empty GUID are not looked up in the
                    // file system.
                    if (imageHolder.ImageIdentifier.SelectedImage != null && imageHolder.ImageIdentifier.SelectedImage.Guid != string.Empty)
                        imageHolder.SqlFile = GetSqlFileByImageID(imageHolder.ImageIdentifier.SelectedImage.Guid);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                allImages.Add(imageHolder);
            }
        }

        /// <summary>
        /// Only builds the designer controls; infrastructure and parent window are assigned
        /// afterwards through the properties.
        /// </summary>
        public BackgroundImage()
        {
            InitializeComponent();
        }

        #region ICssBackgroundLayerControl Members
        /// <summary>
        /// Exposes this instance as a UserControl so a host can place it without knowing the
        /// concrete type.
        /// </summary>
        public UserControl Control
        {
            get { return this; }
        }

        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return infrastructure;
            }
            set
            {
                infrastructure = value;
            }
        }

        public ICssSettingsParentWindow ParentWindow
        {
            get
            {
                return parentWindow;
            }
            set
            {
                parentWindow = value;
            }
        }

        public string StyleName
        {
            get
            {
                return styleName;
            }
            set
            {
                styleName = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }

        public string ElementName
        {
            get
            {
                return elementName;
            }
            set
            {
                elementName = value;
            }
        }

        public CssXmlElement CssXmlElement { get; set; }

        /// <summary>
        /// Persists by handing the whole control to the parent window, which then reads the values
        /// back through the control's own getters; a control without a parent window saves nothing.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null) parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Reading builds the CSS URL from the current file name; writing routes through
        /// showImageUrl, which also refreshes the preview.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return acceptImageUrl();
            }
            set
            {
                showImageUrl(value);
            }
        }

        public string Image { get; set; }


        /// <summary>
        /// Getter and setter translate between the enum and cbRepeat's fixed item order.
        /// </summary>
        public BackgroundElement.RepeatEnum BackgroundRepeat
        {
            get
            {
                return acceptRepeatValue();
            }
            set
            {
                showRepeatValue(value);
            }
        }

        /// <summary>
        /// Position text such as "left top" or "12px 50%", parsed by showPosition and composed by
        /// acceptPosition.
        /// </summary>
        public string BackgroundPosition
        {
            get
            {
                return acceptPosition();
            }
            set
            {
                showPosition(value);
            }
        }

        /// <summary>
        /// Attachment is stored only as the cbAttachment index: 0 means scroll, anything else
        /// fixed.
        /// </summary>
        public BackgroundElement.AttachmentEnum BackgroundAttachment
        {
            get
            {
                return acceptAttachment();
            }
            set
            {
                showAttachment(value);
            }
        }

        /// <summary>
        /// Zde je hodnota back. image ve formatu :
        /// url(xy) repeat-x pozice
        /// </summary>
        public string Value
        {
            // For "background-image" only the url(...) part is emitted and the other parts go out
            // separately via OtherElements; for the "background" shorthand BackgroundElement
            // combines image, repeat, position and attachment into one RawValue; any other element
            // name yields an empty string.
            get
            {
                if (ElementName == "background-image")
                {
                    BackgroundElement element = new BackgroundElement();
                    element.ImageUrl = acceptImageUrl();
                    element.Repeat = acceptRepeatValue();
                    element.Position = acceptPosition();
                    element.Attachment = acceptAttachment();

                    return BackgroundElement.urlToString(element.ImageUrl);
                }
                else if (ElementName == "background")
                {
                    BackgroundElement element = new BackgroundElement();
                    element.ImageUrl = acceptImageUrl();
                    element.Repeat = acceptRepeatValue();
                    element.Position = acceptPosition();
                    element.Attachment = acceptAttachment();

                    return element.RawValue;
                }
                else return string.Empty;
            }

            set
            {
                // The setter populates several combo boxes; the lock keeps each of their
                // SelectedIndexChanged handlers from calling SaveData mid-way with a half-applied
                // value.
                lockEvents();
                try
                {
                    setValue(value);
                }
                finally
                {
                    unlockEvents();
                }

                ShowPreview();
            }
        }

        private void setValue(string value)
        {
            // Trim throws on null, so callers must pass a string; SetDefaultValue relies on
            // defaultValue being set.
            string v = value.Trim();

            // INFO:Vyjmu identifikator obrazku, tedy posledni text: /* imageid: */
            if (v != null && v.EndsWith("*/"))
            {
                int idx = v.ToLower().IndexOf("/* imageid:");
                if (idx > 0)
                {
                    imageId = v.Substring(idx + 11);
                    imageId = imageId.Substring(0, imageId.Length - 2).Trim();
                }
            }

            // The full trimmed text, comment included, is given to BackgroundElement to split into
            // URL, repeat and position; attachment is not applied here.
            BackgroundElement element = new BackgroundElement();
            element.RawValue = v;

            showImageUrl(element.ImageUrl);
            showRepeatValue(element.Repeat);
            showPosition(element.Position);
        }

        /// <summary>
        /// Keeps the URL for CSS output but sets the temp preview path from the last path segment
        /// only, because the preview file always lives flat in the temp folder. An empty URL also
        /// clears imageId, so a cleared image cannot be found again by identifier.
        /// </summary>
        private void showImageUrl(string imageUrl)
        {
            imageFileName = imageUrl;

            // Oschnu o relativni cestu od obrazku
            if (imageFileName != null && imageFileName.StartsWith(@"images/")) imageFileName = imageFileName.Substring(7);

            if (!string.IsNullOrEmpty(imageFileName))
            {
                string filename = imageFileName;

                // Converts to backslashes so Path.GetFileName takes the last segment:
                // "../blue/images/bg.png" becomes "bg.png".
                if (filename.Contains("/")) filename = Path.GetFileName(filename.Replace('/', '\\'));

                fullImageFileName = Path.Combine(infrastructure.DesignerPaths.Temp, filename);
            }
            else
            {
                fullImageFileName = getEmptyImagePath();
                imageId = string.Empty;
            }

            showImage(imageFileName);
        }
        #endregion

        /// <summary>
        /// Indexes must match the designer's cbRepeat item order; an unlisted enum value falls back
        /// to the first item, repeat.
        /// </summary>
        private void showRepeatValue(BackgroundElement.RepeatEnum repeat)
        {
            int selIndex;
            switch (repeat)
            {
                case BackgroundElement.RepeatEnum.Repeat: selIndex = 0; break;
                case BackgroundElement.RepeatEnum.RepeatX: selIndex = 1; break;
                case BackgroundElement.RepeatEnum.RepeatY: selIndex = 2; break;
                case BackgroundElement.RepeatEnum.NoRepeat: selIndex = 3; break;
                case BackgroundElement.RepeatEnum.Inherit: selIndex = 4; break;
                default: selIndex = 0; break;
            }

            cbRepeat.SelectedIndex = selIndex;
        }

        /// <summary>
        /// Inverse of showRepeatValue; no selection (-1) reads as Repeat.
        /// </summary>
        private BackgroundElement.RepeatEnum acceptRepeatValue()
        {
            switch (cbRepeat.SelectedIndex)
            {
                case 0: return BackgroundElement.RepeatEnum.Repeat;
                case 1: return BackgroundElement.RepeatEnum.RepeatX;
                case 2: return BackgroundElement.RepeatEnum.RepeatY;
                case 3: return BackgroundElement.RepeatEnum.NoRepeat;
                case 4: return BackgroundElement.RepeatEnum.Inherit;
                default: return BackgroundElement.RepeatEnum.Repeat;
            }
        }

        /// <summary>
        /// Zjistim hodnotu zobrazovane pozice
        /// </summary>
        private string acceptPosition()
        {
            // Indexes 0 to 2 pick a keyword; index 3 ("custom") or no selection use the numeric
            // edit. A unit is appended only if one is selected, otherwise "px" unless the number
            // is exactly "0": value 12.5 with "em" gives "12.5em", 5 without a unit gives "5px", 0
            // gives "0".
            string horizontalPosition, verticalPosition;
            horizontalPosition = verticalPosition = string.Empty;
            if (cbPositionX.SelectedIndex >= 0 && cbPositionX.SelectedIndex < 3)
            {
                string[] hValues = "left;center;right".Split(';');
                horizontalPosition = hValues[cbPositionX.SelectedIndex];
            }
            else
            {
                horizontalPosition = numToString(ceHorizontal.Value);
                if (cbHorizontalUnits.SelectedItem != null) horizontalPosition += cbHorizontalUnits.SelectedItem.ToString();
                else if (horizontalPosition != "0") horizontalPosition += "px";
            }

            if (cbPositionY.SelectedIndex >= 0 && cbPositionY.SelectedIndex < 3)
            {
                string[] vValues = "top;center;bottom".Split(';');
                verticalPosition = vValues[cbPositionY.SelectedIndex];
            }
            else
            {
                verticalPosition = numToString(ceVertical.Value);
                if (cbVerticalUnits.SelectedItem != null) verticalPosition += cbVerticalUnits.SelectedItem.ToString();
                else if (verticalPosition != "0") verticalPosition += "px";
            }

            // Both halves are always emitted, joined by one space, e.g. "left 12.5em".
            return horizontalPosition + " " + verticalPosition;
        }

        /// <summary>
        /// Prevede cislo v double formatu na retezec uvozujici tecku ciselnou radovou carkou
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string numToString(double value)
        {
            // Invariant culture keeps the decimal point as "." so CSS receives "12.5" even where
            // the UI culture would format it as "12,5".
            System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
            return String.Format(c, "{0}", value);
        }

        /// <summary>
        /// Exact, case-sensitive match; returns -1 when the value is not in the array, which
        /// showPosition uses as the signal for a custom number.
        /// </summary>
        private static int getIndexInArray(string value, string[] array)
        {
            int idx = Array.IndexOf<string>(array, value);
            return idx;
        }

        /// <summary>
        /// Z textu vygeneruje ciselnou hodnotu a dalsi nevyznamne znaky priradi do jednotek
        /// </summary>
        /// <param name="val"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private double GetValueWithUnit(string val, ref string unit)
        {
            // Characters are sorted one by one, not split at a boundary: "-12.5px" gives number
            // "-12.5" and unit "px", "50%" gives 50 and "%", and an unparseable digit run such as
            // "1.2.3" yields 0.
            string u = string.Empty; string v = string.Empty;
            double res;
            for (int x = 0; x <= val.Length - 1; x++)
                if ("0123456789-.".IndexOf(val[x]) > -1) v += val[x].ToString();
                else u += val[x].ToString();

            unit = u;
            if (Double.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out res)) return res;
            else return 0d;
        }

        /// <summary>
        /// Zobrazi hodnotu pozice pozadi
        /// </summary>
        /// <param name="position"></param>
        private void showPosition(string position)
        {
            if (!string.IsNullOrEmpty(position))
            {
                // Splits on single spaces only; further tokens after the second are ignored.
                string[] positions = position.Split(' ');

                string horizontal = positions[0];
                string vertical = "center";

                // Pokud nemam specifikovanou vertikalni polohu, nastavim vychozi center (ie je as center)
                if (positions.Length > 1) vertical = positions[1];

                string[] hValues = "left;center;right".Split(';');
                string[] vValues = "top;center;bottom".Split(';');

                // An unrecognised token sets SelectedIndex to -1 here, which the blocks below
                // detect and replace with index 3 after loading the number and unit into the
                // custom editors.
                cbPositionX.SelectedIndex = getIndexInArray(horizontal, hValues);
                cbPositionY.SelectedIndex = getIndexInArray(vertical, vValues);

                // Nenasel jsem polohu jako jeden z fixnich retezcu, musim ji nejsprve priradit do CurrencyEditu (cislo) a jednotek v radky jednotek (px, cm...)
                if (cbPositionX.SelectedIndex == -1)
                {
                    pnlHorizontalValue.Visible = true;
                    string unit = string.Empty;
                    ceHorizontal.Value = GetValueWithUnit(horizontal, ref unit);
                    // Unit is matched against the unit combo's items in lower case, so "PX"
                    // selects "px".
                    cbHorizontalUnits.SelectedItem = unit.Trim().ToLower();
                    cbPositionX.SelectedIndex = 3;
                }
                if (cbPositionY.SelectedIndex == -1)
                {
                    pnlVerticalValue.Visible = true;
                    string unit = string.Empty;
                    ceVertical.Value = GetValueWithUnit(vertical, ref unit);
                    cbVerticalUnits.SelectedItem = unit.Trim().ToLower();
                    cbPositionY.SelectedIndex = 3;
                }
            }
            else
            {
                // prazdne -> nastavit defaulty
                cbPositionX.SelectedIndex = 0;
                cbPositionY.SelectedIndex = 0;

                pnlHorizontalValue.Visible = false;
                pnlVerticalValue.Visible = false;
            }
        }

        private BackgroundElement.AttachmentEnum acceptAttachment()
        {
            if (cbAttachment.SelectedIndex == 0) return BackgroundElement.AttachmentEnum.Scroll;
            else return BackgroundElement.AttachmentEnum.Fixed;
        }

        /// <summary>
        /// Any text other than "scroll" (case-insensitive) selects fixed; a null value would throw
        /// on ToLower.
        /// </summary>
        private void showAttachment(string value)
        {
            if (value.ToLower() == "scroll") cbAttachment.SelectedIndex = 0;
            else cbAttachment.SelectedIndex = 1;
        }

        private void showAttachment(BackgroundElement.AttachmentEnum value)
        {
            if (value == BackgroundElement.AttachmentEnum.Scroll) cbAttachment.SelectedIndex = 0;
            else cbAttachment.SelectedIndex = 1;
        }

        /// <summary>
        /// Inverse of the "images/" stripping in showImageUrl: "logo.png" becomes
        /// "images/logo.png", while any value already containing "/" is returned unchanged.
        /// </summary>
        private string acceptImageUrl()
        {
            if (!string.IsNullOrEmpty(imageFileName))
            {
                if (!imageFileName.Contains("/")) return "images/" + imageFileName;
                // Jinak je dodáno URL až dolù, nemusím to return pøidávat
                else return imageFileName;
            }
            else return string.Empty;
        }

        /// <summary>
        /// Loads the image list only when it is missing or empty, then matches the last URL segment
        /// against each file's original name plus extension; the first match wins and images
        /// without a stored file are skipped.
        /// </summary>
        private SQLFile getFileByName(string imageName)
        {
            if (allImages == null || allImages.Count == 0) LoadImages();

            if (string.IsNullOrEmpty(imageName)) return null;
            else
            {
                string filename = imageName;
                if (filename.Contains("/"))
                {
                    filename = Path.GetFileName(filename.Replace('/', '\\'));
                }

                foreach (ImageListBoxImageHolder imageHolder in allImages)
                {
                    if (imageHolder.SqlFile != null)
                    {
                        if (imageHolder.SqlFile.OriginalFileName + imageHolder.SqlFile.OriginalExtension == filename)
                        {
                            return imageHolder.SqlFile;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Unlike getFileByName this reloads the whole list on every call, and it matches by
        /// identifier name rather than by file GUID.
        /// </summary>
        private SQLFile getFileById(string imageId)
        {
            LoadImages();

            foreach (ImageListBoxImageHolder imageHolder in allImages)
            {
                if (imageHolder.SqlFile != null)
                {
                    if (imageHolder.ImageIdentifier.Name == imageId)
                    {
                        return imageHolder.SqlFile;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Dropping allImages forces the next lookup to rebuild the list, so a picture changed
        /// elsewhere is re-read before the preview refreshes.
        /// </summary>
        public void SchemaImageUpdated()
        {
            allImages = null;
            showImage();
        }

        /// <summary>
        /// Identifier first, file name as fallback; the string overload below tries the name first
        /// and the identifier second.
        /// </summary>
        private void showImage()
        {
            SQLFile file = null;

            if (!String.IsNullOrEmpty(imageId)) file = getFileById(imageId);
            else file = getFileByName(imageFileName);

            showImage(imageFileName, file);
        }

        private void showImage(string imageUrl)
        {
            SQLFile file = getFileByName(imageUrl);
            if (file == null && !String.IsNullOrEmpty(imageId)) file = getFileById(imageId);
            showImage(imageUrl, file);
        }

        /// <summary>
        /// A thumbnail is preferred over the full image. The bitmap is also written to
        /// fullImageFileName, replacing any earlier file. Without a file the preview path falls
        /// back to the placeholder.
        /// </summary>
        private void showImage(string imageUrl, SQLFile file)
        {
            if (file != null)
            {
                System.Drawing.Image result = null;

                if (file.IsThumbnailAssigned()) result = file.GetThumbnailAsImage();
                else result = file.GetImageAsImage();

                if (result != null) pictureBox1.Image = result;
                else pictureBox1.Image = null;

                if (File.Exists(fullImageFileName)) File.Delete(fullImageFileName);
                if (result != null) result.Save(fullImageFileName);
            }
            else
            {
                pictureBox1.Image = null;
                fullImageFileName = getEmptyImagePath();
            }

            // The label and empty-picture panel follow the URL, not the file: a URL whose file
            // cannot be found still shows its name with an empty preview.
            if (!String.IsNullOrEmpty(imageUrl))
            {
                lblImageName.Text = imageUrl;
                pnlEmptyPicture.Visible = false;
            }
            else
            {
                lblImageName.Text = "—";
                pnlEmptyPicture.Top = 0;
                pnlEmptyPicture.Visible = true;
                pnlEmptyPicture.BringToFront();
            }

            // Enabling follows whether a file was found, which fires btnClearImage_EnabledChanged
            // to swap the black and gray icons.
            btnClearImage.Enabled = file != null;
        }

        /// <summary>
        /// The list is created and its handlers attached only once, so repeated calls never
        /// subscribe twice; it is hidden again on every call until PopUp shows it.
        /// </summary>
        private void EnsurePictureList()
        {
            if (pictureList == null)
            {
                pictureList = new PictureList();
                pictureList.OnImageSelected += pictureList_OnImageSelected;
                pictureList.ChangeButtonEnabled = true;
                pictureList.OnImageChanged += pictureList_OnImageChanged;
            }

            pictureList.Visible = false;
        }

        private void pictureList_OnImageChanged(object sender, SchemaImageEventArgs e)
        {
            if (OnSchemaImageChanged != null) OnSchemaImageChanged(this, e);
        }

        /// <summary>
        /// Stores the picked name and identifier, then saves immediately. For an image from a
        /// schema other than the selected skin's, the name becomes a relative path: directory
        /// "blue" and name "bg.png" give "../blue/images/bg.png". The preview path is computed
        /// beforehand from the bare name.
        /// </summary>
        private void pictureList_OnImageSelected(object sender, EventArgs e)
        {
            imageFileName = pictureList.SelectedName;
            fullImageFileName = Path.Combine(infrastructure.DesignerPaths.Temp, imageFileName);

            Quaretix.InShop.LayoutModule.Image selImage = pictureList.SelectedImage;
            if (selImage != null)
            {
                if (selImage.IDSchema != getSelectedSkin().IDSchema)
                {
                    if (selImage.Schema != null)// mohu to jeste doplnit
                    {
                        imageFileName = "../" + selImage.Schema.Directory + "/images/" + imageFileName;
                    }
                }
            }

            imageId = pictureList.SelectedImageId;

            showImage();
            SaveData();
            ShowPreview();
        }

        #region ICssSettingsClientComponent Members
        /// <summary>
        /// Runs under the lock because replacing combo items and texts must not trigger saving.
        /// Items are overwritten by index, so the designer's item order (five repeat values, three
        /// keywords per axis) must match the resource keys used here.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                infrastructure.LanguageManager.LocalizeControl(this);

                lblRepeat.Text = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.lblRepeat");

                // Resets the current image and creates the placeholder file in the temp folder
                // from the embedded resource if it is not there yet.
                imageFileName = string.Empty;
                fullImageFileName = getEmptyImagePath();
                if (!File.Exists(fullImageFileName)) Resources.back_box50.Save(fullImageFileName);

                string clearButtonToolTip = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.btnClearImage.ToolTip");
                toolTip1.SetToolTip(btnClearImage, clearButtonToolTip);

                string pictureToolTip = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.pictureBox1.ToolTip");
                toolTip1.SetToolTip(pictureBox1, pictureToolTip);

                lblPosition.Text = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.lblPosition");

                cbRepeat.Items[0] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:repeat");
                cbRepeat.Items[1] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:repeat-x");
                cbRepeat.Items[2] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:repeat-y");
                cbRepeat.Items[3] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:no-repeat");
                cbRepeat.Items[4] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbRepeat.Items:inherit");

                cbPositionX.Items[0] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionX.Items:left");
                cbPositionX.Items[1] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionX.Items:center");
                cbPositionX.Items[2] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionX.Items:right");

                cbPositionY.Items[0] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionY.Items:top");
                cbPositionY.Items[1] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionY.Items:center");
                cbPositionY.Items[2] = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.cbPositionY.Items:bottom");
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Fixed file name in the designer temp folder, shared by every instance of this control.
        /// </summary>
        private string getEmptyImagePath()
        {
            return Path.Combine(infrastructure.DesignerPaths.Temp, "backpos_box.png");
        }

        public void BeforeControlShow()
        {
        }

        /// <summary>
        /// defaultValue must not be null. For "background-image" the loop applies each stored
        /// non-empty value to the controls and writes each name back into otherDefaultValues,
        /// adding missing ones as an empty string.
        /// </summary>
        public void SetDefaultValue()
        {
            // setValue applies the shorthand first; for "background-image" the repeat, position
            // and attachment are then reset to "repeat", "left top" and "scroll" before any stored
            // per-element default overrides them.
            lockEvents();
            try
            {
                setValue(defaultValue);

                if (ElementName == "background-image")
                {
                    setElementValue("background-repeat", "repeat");
                    setElementValue("background-position", "left top");
                    setElementValue("background-attachment", "scroll");
                    if (otherDefaultValues != null)
                    {
                        foreach (string elementName in OtherElements)
                        {
                            string defValue = string.Empty;

                            if (otherDefaultValues.ContainsKey(elementName))
                            {
                                defValue = otherDefaultValues[elementName];
                                if (!string.IsNullOrEmpty(defValue)) setElementValue(elementName, defValue);
                            }

                            SetElementDefaultValue(elementName, defValue);
                        }
                    }
                }
            }
            finally
            {
                unlockEvents();
            }

            // Saving happens after the lock is released, since SaveData does not check the lock
            // but the change handlers it would otherwise collide with do.
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// For "background-image" the image identifier and the three separate properties are
        /// emitted; for other element names only the identifier is, since the shorthand carries the
        /// rest.
        /// </summary>
        public string[] OtherElements
        {
            get
            {
                if (ElementName == "background-image") return "background-image-ident;background-repeat;background-position;background-attachment".Split(';');
                else return "background-image-ident".Split(';');
            }
        }

        /// <summary>
        /// Public entry that applies one property without the change handlers writing it back.
        /// </summary>
        public void SetElementValue(string element, string value)
        {
            lockEvents();
            try
            {
                setElementValue(element, value);
            }
            finally
            {
                unlockEvents();
            }
        }

        private void setElementValue(string element, string value)
        {
            // Property names are compared in lower case; unknown names are ignored.
            switch (element.ToLower())
            {
                case "background-repeat": showRepeatValue(BackgroundElement.repeatFromString(value)); break;
                case "background-position": showPosition(value); break;
                case "background-attachment": showAttachment(value); break;
                case "background-image-ident":
                    // Setting the identifier refreshes the preview by identifier lookup.
                    imageId = value;
                    showImage();
                    break;
            }
        }

        /// <summary>
        /// Inserts or overwrites, so a repeated element name replaces its earlier default.
        /// </summary>
        public void SetElementDefaultValue(string element, string value)
        {
            if (otherDefaultValues == null) otherDefaultValues = new Dictionary<string, string>();

            if (otherDefaultValues.ContainsKey(element)) otherDefaultValues[element] = value;
            else otherDefaultValues.Add(element, value);
        }

        public string GetElementValue(string element)
        {
            // With no image chosen every sub-property reads as empty, so getAllCss then emits no
            // repeat, position, attachment or identifier entries.
            if (string.IsNullOrEmpty(imageFileName))
            {
                return string.Empty;
            }
            else
            {
                switch (element.ToLower())
                {
                    case "background-repeat":
                        BackgroundElement.RepeatEnum repeat = acceptRepeatValue();
                        return BackgroundElement.repeatToString(repeat);
                    case "background-position":
                        string position = acceptPosition();
                        return position;
                    case "background-attachment":
                        BackgroundElement.AttachmentEnum attachment = acceptAttachment();
                        return BackgroundElement.attachmentToString(attachment);
                    case "background-image-ident":
                        return imageId;
                }
            }

            return string.Empty;
        }
        #endregion

        private void ShowPreview()
        {
            if (eventsLocked())
            {
            }
        }
        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #region Picture
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            showPictureList();
        }
        /// <summary>
        /// Ziskam vybrane skin a zobrazim si obrazek v nem
        /// </summary>
        private Skin getSelectedSkin()
        {
            // Requires parentWindow to be set; the picture list and image loading both use this
            // skin.
            return parentWindow.SelectedSkin;
        }

        /// <summary>
        /// The list receives the current skin and file name before it pops up so it shows the same
        /// skin and can mark the current image.
        /// </summary>
        private void showPictureList()
        {
            EnsurePictureList();

            // zajistim, aby list odkazoval na stejnou skin
            pictureList.SelectedSkin = getSelectedSkin();

            // zobrazim list - dole uprostred okna
            Point p = new Point(pictureBox1.Left + pictureBox1.Width / 2, pictureBox1.Top - pictureList.Height / 2);
            pictureList.SelectedName = imageFileName;
            pictureList.PopUp(p, this);
        }

        /// <summary>
        /// Repeat, attachment and unit handlers share one pattern: return while locked, otherwise
        /// save the new state.
        /// </summary>
        private void cbRepeat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            SaveData();
            ShowPreview();
        }
        private void cbPositionX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Visibility is updated before the lock check, so programmatic selections also show or
            // hide the numeric panel.
            pnlHorizontalValue.Visible = (cbPositionX.SelectedIndex == 3);

            if (eventsLocked()) return;
            // Focus moves to the number only on a user choice of "custom", letting them type
            // straight away.
            if (pnlHorizontalValue.Visible) ceHorizontal.Focus();

            SaveData();
            ShowPreview();
        }

        private void cbPositionY_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlVerticalValue.Visible = (cbPositionY.SelectedIndex == 3);

            if (eventsLocked()) return;
            if (pnlVerticalValue.Visible) ceVertical.Focus();

            SaveData();
            ShowPreview();
        }

        private void cbAttachment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            SaveData();
            ShowPreview();
        }

        private void btnClearImage_Click(object sender, EventArgs e)
        {
            // Clears name and identifier together; otherwise the parameterless showImage would
            // find the image again through imageId.
            imageFileName = string.Empty;
            imageId = String.Empty;
            fullImageFileName = getEmptyImagePath();

            showImage();

            SaveData();
            ShowPreview();
        }

        #endregion Picture

        /// <summary>
        /// Looks up a string in the "Normal" group with the key prefixed by "BackgroundImage.".
        /// </summary>
        private string getText(string key)
        {
            return infrastructure.LanguageManager.GetString("Normal", "BackgroundImage." + key);
        }

        private string[] getFallBackValues()
        {
            return null;
        }

        /// <summary>
        /// Hover and enter both cancel a pending hide, so moving back onto the picture keeps the
        /// overlay buttons visible.
        /// </summary>
        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            if (timerPicture != null) timerPicture.Stop();

            btnSmallSelectPicture.Visible = true;
            btnClearImage.Visible = true;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            // The overlay buttons sit on top of the picture, so moving onto them raises
            // MouseLeave; comparing screen rectangles with the cursor keeps them shown in that
            // case.
            Rectangle cancelBtn = btnClearImage.Parent.RectangleToScreen(btnClearImage.Bounds);
            Rectangle selectBtn = btnSmallSelectPicture.Parent.RectangleToScreen(btnSmallSelectPicture.Bounds);
            Point mousePos = Cursor.Position;

            // Ani jeden nema mys na sobe, schovame je
            if (!cancelBtn.Contains(mousePos) && !selectBtn.Contains(mousePos)) hidePictureButtons();
        }

        private void hidePictureButtons()
        {
            // Buttons zajistuji pro vyber/zruseni obrazku, jsou jen temporarni. Musime trosi male zapodezrivat
            // jinak se kduy najedem muzem treba na obrazek mist a nevim proc nemame schovat -> divny :)
            // To budeme delat jen pokud se timer pouzije k chovani, timer.stop() aby se neschovavali pri prechodu (jen se zobrazi)
            if (timerPicture == null)
            {
                // Hide happens 600 ms after leaving, long enough to reach a button.
                timerPicture = new Timer();
                timerPicture.Interval = 600;
                timerPicture.Tick += timerPicture_Tick;
            }

            // Stop then Start restarts the countdown instead of letting an earlier one expire
            // early.
            timerPicture.Stop();
            timerPicture.Start();
        }

        private void timerPicture_Tick(object sender, EventArgs args)
        {
            // One-shot: the timer stops itself so the buttons are hidden once per leave.
            timerPicture.Stop();

            btnSmallSelectPicture.Visible = false;
            btnClearImage.Visible = false;
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (timerPicture != null) timerPicture.Stop();

            btnSmallSelectPicture.Visible = true;
            btnClearImage.Visible = true;
        }

        private void btnSelectPicture_Click(object sender, EventArgs e)
        {
            showPictureList();
        }

        private void btnSmallSelectPicture_Click(object sender, EventArgs e)
        {
            showPictureList();
        }

        private void ceHorizontal_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            // Copies the edit's CurrentValue into Value unless they already match or CurrentValue
            // equals Int32.MinValue. The lock makes any TextChanged raised by that assignment
            // return at the check above, and exceptions from the conversion are swallowed.
            CurrencyEdit textBox = sender as CurrencyEdit;
            lockEvents();
            try
            {
                try
                {
                    if (textBox.Value != textBox.CurrentValue && textBox.CurrentValue != Int32.MinValue) textBox.Value = textBox.CurrentValue;
                }
                catch { }
            }
            finally
            {
                unlockEvents();
            }

            // A non-zero custom number without a chosen unit gets "px", so typing "10" yields
            // "10px" rather than a bare number.
            if (ceHorizontal.Value != 0 && ceHorizontal.Value != Int32.MinValue && cbHorizontalUnits.SelectedItem == null) cbHorizontalUnits.SelectedItem = "px";

            SaveData();
            ShowPreview();
        }

        private void ceVertical_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            // Same synchronisation as the horizontal edit, applied to the vertical axis and its
            // unit combo.
            CurrencyEdit textBox = sender as CurrencyEdit;
            lockEvents();
            try
            {
                try
                {
                    if (textBox.Value != textBox.CurrentValue && textBox.CurrentValue != Int32.MinValue) textBox.Value = textBox.CurrentValue;
                }
                catch { }
            }
            finally
            {
                unlockEvents();
            }

            if (ceVertical.Value != 0 && ceVertical.Value != Int32.MinValue && cbVerticalUnits.SelectedItem == null) cbVerticalUnits.SelectedItem = "px";

            SaveData();
            ShowPreview();
        }

        private void cbHorizontalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            SaveData();
            ShowPreview();
        }

        private void cbVerticalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Swaps between the black and gray close icons to match the enabled state set by
        /// showImage.
        /// </summary>
        private void btnClearImage_EnabledChanged(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                if (btn.Enabled) btn.Image = Resources.close_black_8x8;
                else btn.Image = Resources.close_gray_8x8;
            }
        }

        /// <summary>
        /// Joins declarations with "; " and drops empty values: ("", "background-image",
        /// "url(a.png)") gives "background-image: url(a.png)", and adding ("background-repeat",
        /// "repeat-x") gives "background-image: url(a.png); background-repeat: repeat-x".
        /// </summary>
        private static string appendValue(string originalValue, string elementName, string value)
        {
            string result = originalValue;
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(value)) result += "; ";
            if (!string.IsNullOrEmpty(value)) result += elementName + ": " + value;
            return result;
        }

        /// <summary>
        /// Builds a declaration list from the main element's Value followed by every OtherElements
        /// entry in order, skipping any that are empty.
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            string result = string.Empty;

            result = appendValue(result, ElementName, Value);

            foreach (string otherElement in OtherElements)
            {
                result = appendValue(result, otherElement, GetElementValue(otherElement));
            }

            return result;
        }

        /// <summary>
        /// Escape not already handled elsewhere returns focus to the parent through the parent
        /// window.
        /// </summary>
        private void BackgroundImage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }

        #region metody z RichTextBoxu, ktery umi osetrit Escape a pritom o sve Enter nepriducuje btn.Click() eventu

        /// <summary>
        /// Intercepts Escape before a child control sees it. When a combo box's dropdown is open
        /// Escape is left to close the dropdown; otherwise queued character messages are drained so
        /// the key produces no character, the parent is selected, and true stops further
        /// processing.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // WParam carries the virtual-key code; OR-ing the current modifier state lets
            // KeyEventArgs report KeyCode and modifiers separately.
            KeyEventArgs e = new KeyEventArgs(((Keys)(int)m.WParam | ModifierKeys));

            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                // Tahle podminka si myslim, ze resi problem s tim, ze kdyz uzivatel klikne na jineho rodice nebo na objekt jiny
                // neni pak zaruceno, ze ma k dispozici active control, pokud je null, nejspis se nemele zabyvat vsim, jsem jen v jedne
                // vetvi, ikdyz se mu vlastne muzu dostat i ze vsech vetvi tak nam nikam inaakym referencim nevede.
                if (this.ActiveControl != null)
                {
                    bool processEscape = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox combo = this.ActiveControl as ComboBox;
                        if (combo.DroppedDown) processEscape = false;
                    }

                    if (processEscape)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        if (e.SuppressKeyPress)
                        {
                            // Swallow up any Char, SysChar and IME_Char messages this
                            // control is in danger to get (because we are stomping KeyDown
                            // like that). MessageBoxes don't exist with this control, so
                            // no need to account for those.
                            RemovePendingMessages(WM_CHAR, WM_CHAR); // 0x102
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR); // 0x106
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR); // 0x286
                        }
                        if (e.Handled)
                        {
                            parentWindow.SelectParent();
                            return e.Handled;
                        }
                    }
                }
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Remove flag 1 takes each matching message off the queue, so the loop runs until none in
        /// the range are left. The disposed check comes first because reading Handle would
        /// otherwise create a handle for a dead control.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (!IsDisposed)
            {
                MSG msg = new MSG();
                IntPtr handle = Handle;
                while (PeekMessage(ref msg, new HandleRef(this, handle), msgMin, msgMax, 1))
                {
                }
            }
        }

        protected override bool ProcessKeyMessage(ref Message m)
        {
            if (m.WParam.Equals(new IntPtr(VK_ESCAPE)))
            {
            }
            return base.ProcessKeyMessage(ref m);
        }
        #endregion

        public event System.EventHandler<WarningEventArgs> OnWarning;

        /// <summary>
        /// Sequential layout mirroring the Win32 MSG structure, with the cursor point split into
        /// two ints, so PeekMessage can fill it in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }
    }
}
