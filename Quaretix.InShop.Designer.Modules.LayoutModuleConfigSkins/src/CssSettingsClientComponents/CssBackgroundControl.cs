/*
 * Edits a CSS background or background-image value: setValue parses incoming CSS into the color
 * tab, the image tab, the gradient tab and extra layer tabs, and the Value getter rebuilds the CSS
 * text from those widgets. Programmatic updates (Value setter, UpdateGUI, SetDefaultValue,
 * SetElementValue) run inside a counter-based event lock, so widget change handlers skip SaveData
 * and ShowPreview while the lock is held. User edits call SaveData, which hands this component to
 * the parent window, and then ShowPreview, which asks the parent to render or else writes its own
 * HTML preview into the temp folder. Images are resolved through a lazily built list of image
 * identifiers and their SQL files; the chosen picture is also saved under the temp folder so the
 * preview can point at it with a file URL. The control also serves as the parent window of its
 * nested gradient and layer controls, forwarding saves, skin lookups and parent selection to its
 * own parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    [CssElementIdentifier("background, background-image")]
    public partial class CssBackgroundControl : UserControl, ICssGroupSettingsClientComponent, ICssColorSettingComponent, ICssSchemaImageSettingComponent, ICssSettingsParentWindow
    {
        /// <summary>
        /// Set through the Infrastructure property; temp paths, localisation and getText read it
        /// directly, so it must be assigned before UpdateGUI or any image or preview work.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// Receives SaveCssValue and preview calls; ShowPreview, getSelectedSkin and the Escape
        /// handling use it directly, so it must be set before the user can interact.
        /// </summary>
        private ICssSettingsParentWindow parentWindow;
        /// <summary>
        /// Created on the first LoadImages call from the global infrastructure and then reused.
        /// </summary>
        Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        SQLFileSystem sqlFileSystem;
        /// <summary>
        /// Per-element defaults stored by SetElementDefaultValue; SetDefaultValue applies them for
        /// background-image only, and only when non-empty.
        /// </summary>
        Dictionary<string, string> otherDefaultValues;

        string styleName = string.Empty;
        string defaultValue = string.Empty;
        string elementName = string.Empty;
        /// <summary>
        /// Image path as it appears in CSS, with a leading "images/" stripped; may hold a relative
        /// path into another schema when the picture comes from one.
        /// </summary>
        string imageFileName = string.Empty;
        /// <summary>
        /// Temp-folder path where the displayed picture is written, used as the file URL of the
        /// preview; points at the placeholder image when no picture is set.
        /// </summary>
        string fullImageFileName = string.Empty;
        string imageId = string.Empty;

        string transparentName = string.Empty;
        /// <summary>
        /// Order matches the items of cbRepeat, so an index into this array and the combo's
        /// SelectedIndex refer to the same keyword.
        /// </summary>
        string[] repeatValues = { "repeat", "repeat-x", "repeat-y", "no-repeat", "inherit" };
        PictureList pictureList;
        List<ImageListBoxImageHolder> allImages;
        /// <summary>
        /// Guards LoadFilesFromLevel so the image level is read once; GetSqlFileByImageID clears it
        /// to force a reload when an ID is not found.
        /// </summary>
        bool imagesLoaded = false;

        /// <summary>
        /// Controls for the extra (higher) background layers, rebuilt on each setValue together
        /// with their tab pages.
        /// </summary>
        List<ICssBackgroundLayerControl> backgroundLayers; //od první až do n-té vrstvy
        bool isTransparentInList = false;
        int transparency = 0;
        NamedColorList _customColors;
        List<DerivedNamedColor> _predefinedColors;
        Timer timerPicture;
        /// <summary>
        /// Nesting counter rather than a flag, so a locked section may call another locked section
        /// and events stay blocked until the outermost one unlocks.
        /// </summary>
        private int _eventsLock = 0;
        private int _UnknownColorIndex = -1;

        /// <summary>
        /// Hands the color-related buttons, code box and transparency spinner to cbColors so that
        /// combo drives them, then subscribes to its color and custom-color events.
        /// </summary>
        public CssBackgroundControl()
        {
            InitializeComponent();
            cbColors.DeleteColorButton = btnRemoveCustom;
            cbColors.NewColorButton = btnSelectColor;
            cbColors.ColorCodeBox = tbColorCode;
            cbColors.numTransparency = numTransparency;
            cbColors.OnColorSelected += new EventHandler(cbColors_OnColorSelected);
            cbColors.OnCustomColorsChanged += new EventHandler(cbColors_OnCustomColorsChanged);
            backgroundLayers = new List<ICssBackgroundLayerControl>();
        }

        /// <summary>
        /// Re-raises the combo's custom-color change as this control's CustomColorsChanged event.
        /// </summary>
        void cbColors_OnCustomColorsChanged(object sender, EventArgs e)
        {
            RaiseCustomColorsChanged();
        }

        /// <summary>
        /// A color picked in the combo is pushed to the gradient base color and, unless events are
        /// locked, saved and previewed.
        /// </summary>
        void cbColors_OnColorSelected(object sender, EventArgs e)
        {
            colorValueChanged();
        }

        /// <summary>
        /// True while any lockEvents call is still waiting for its matching unlockEvents.
        /// </summary>
        private bool eventsLocked()
        {
            return _eventsLock > 0;
        }

        private void lockEvents()
        {
            _eventsLock++;
        }

        /// <summary>
        /// Never drops below zero, so an extra unlock cannot leave the counter negative and block
        /// the next lock.
        /// </summary>
        private void unlockEvents()
        {
            if (_eventsLock > 0)
                _eventsLock--;
        }

        bool autoEnabled = false;
        /// <summary>
        /// Stores the flag and immediately lays out the color panel for it.
        /// </summary>
        public bool AutoEnabled
        {
            get
            {
                return autoEnabled;
            }
            set
            {
                autoEnabled = value;
                setAutoEnabled(value);
            }
        }

        /// <summary>
        /// Runs under the event lock because it may change panel state that handlers would
        /// otherwise save.
        /// </summary>
        private void setAutoEnabled(bool value)
        {
            lockEvents();
            try
            {
                chbAuto.Visible = value;
                if (!value)
                {
                    // Without the auto checkbox the color panel moves up into its place and is
                    // always editable.
                    panelColor.Top = chbAuto.Top;
                    panelColor.Enabled = true;
                }
                else
                {
                    // With the checkbox shown, the panel sits just below it and is disabled while
                    // the checkbox is checked.
                    panelColor.Top = chbAuto.Top + chbAuto.Height;
                    panelColor.Enabled = !chbAuto.Checked;
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Looks up the file from the cached image level; on a miss the cache is dropped and
        /// reloaded once, so a file added since the first load can still be found, and null is
        /// returned if it is still missing.
        /// </summary>
        private SQLFile GetSqlFileByImageID(string imageID)
        {
            LoadImagesFromDatabase();
            SQLFile result = sqlFileSystem.GetFileByID(imageID);
            if (result == null)
            {
                imagesLoaded = false;
                LoadImagesFromDatabase();
                result = sqlFileSystem.GetFileByID(imageID);
            }
            return result;
        }

        /// <summary>
        /// Shows the wait cursor during the database read and restores the default cursor even if
        /// loading throws; imagesLoaded is set only after a successful load.
        /// </summary>
        private void LoadImagesFromDatabase()
        {
            if (imagesLoaded)
                return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.Images, 0);
                imagesLoaded = true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds allImages: one holder per image identifier of the layout module, each paired with
        /// its SQL file when the identifier has a selected image.
        /// </summary>
        private void LoadImages()
        {
            if (layoutModule == null)
            {
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(
                    InstanceInfo.Infrastructure.DbEngine,
                    InstanceInfo.Infrastructure.LogObject,
                    InstanceInfo.Infrastructure.CacheManager,
                    InstanceInfo.Infrastructure.BusinessCore);
            }

            // Reused across calls; GetSqlFileByImageID and LoadImagesFromDatabase depend on this
            // instance.
            if (sqlFileSystem == null)
                sqlFileSystem = new SQLFileSystem(InstanceInfo.Infrastructure.DbEngine);

            // Assigned before GetAllImageIdentifiers so the lookup runs with the parent window's
            // selected skin active.
            InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = getSelectedSkin();

            ImageIdentifierCollection imageList = layoutModule.GetAllImageIdentifiers();
            imageList.OrderByPriority = true;
            imageList.Priority = Int32.MinValue;

            allImages = new List<ImageListBoxImageHolder>();
            for (int i = 0; i <= imageList.Count - 1; i++)
            {
                ImageListBoxImageHolder imageIdentifier = new ImageListBoxImageHolder();
                imageIdentifier.ImageIdentifier = (ImageIdentifier)imageList[i];
                try
                {
                    // Only identifiers whose selected image has a non-empty Guid get a SqlFile;
                    // the rest stay with a null SqlFile, which getFileByName skips.
                    if (imageIdentifier.ImageIdentifier.SelectedImage != null
                        && imageIdentifier.ImageIdentifier.SelectedImage.Guid != string.Empty)
                        imageIdentifier.SqlFile = GetSqlFileByImageID(imageIdentifier.ImageIdentifier.SelectedImage.Guid);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                allImages.Add(imageIdentifier);
            }
        }

        #region ICssSettingsClientComponent Members

        /// <summary>
        /// Exposes this user control for hosting by the settings window.
        /// </summary>
        public UserControl Control
        {
            get { return this; }
        }


        /// <summary>
        /// Setting the infrastructure also forwards it to the color combo, which needs it for its
        /// own lookups.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set
            {
                infrastructure = value;
                cbColors.setInfrastructure(value);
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

        /// <summary>
        /// chbAuto_CheckedChanged and BeforeControlShow read its Inherit value and root, so it must
        /// be assigned before the value is shown or the auto checkbox changes.
        /// </summary>
        public Quaretix.InShop.Designer.Modules.LayoutModule.CssXmlElement CssXmlElement { get; set; }

        /// <summary>
        /// Hands this whole component to the parent window, which reads Value and the other element
        /// values itself; without a parent nothing is saved.
        /// </summary>
        public void SaveData()
        {
            if (parentWindow != null)
                parentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// Builds CSS text from the widgets; the result depends on ElementName, and any other
        /// element name yields an empty string.
        /// </summary>
        public string Value
        {
            get
            {
                BackgroundElement backgroundElement = new BackgroundElement();
                backgroundElement.ImageUrl = acceptImageUrl();
                backgroundElement.Repeat = acceptRepeatValue();
                backgroundElement.Position = acceptPosition();
                backgroundElement.Attachment = acceptAttachment();


                // Example: with image "a.png" and no gradient, acceptImageUrl gives "images/a.png"
                // and the result is that URL in CSS url form.
                if (ElementName == "background-image")
                {
                    if (chkGradientEnabled.Checked == false)
                    {
                        return BackgroundElement.urlToString(backgroundElement.ImageUrl);
                    }
                    else
                    {
                        //Jde o gradient - v tomto pripade muze zustat puvodni obrazek z CSS
                        if (!String.IsNullOrEmpty(backgroundElement.ImageUrl))
                        {
                            // Gradient on with an image: the image URL comes first and the
                            // gradient text follows after ", ", so the image is listed before the
                            // gradient.
                            return appendValue(BackgroundElement.urlToString(backgroundElement.ImageUrl), backgroundGradientControl1.Value, ", ");
                        }
                        else
                            return backgroundGradientControl1.Value;
                    }
                }
                else if (ElementName == "background")
                {
                    // The gradient takes the lowest layer, so its image URL and raw text are
                    // cleared and the gradient text is stored as that layer's other value.
                    if (chkGradientEnabled.Checked)
                    {
                        backgroundElement.LowestLayer.ImageUrl = string.Empty;
                        backgroundElement.LowestLayer.RawValue = string.Empty;
                        backgroundElement.LowestLayer.OtherValue = backgroundGradientControl1.Value;
                        backgroundElement.ColorValue = acceptColorValue(false);

                        // A picture chosen on the image tab is kept as an additional layer
                        // carrying its own repeat, position and attachment.
                        string iu = acceptImageUrl();
                        if (!string.IsNullOrEmpty(iu))
                        {
                            BackgroundCssLayerValue val = new BackgroundCssLayerValue();
                            val.Attachment = acceptAttachment();
                            val.ImageUrl = iu;
                            val.Position = acceptPosition();
                            val.Repeat = acceptRepeatValue();
                            backgroundElement.LayerValues.Add(val);
                        }
                    }
                    else
                    {
                        // Without a gradient only the color is set here; the image, repeat,
                        // position and attachment were already set on the element above.
                        backgroundElement.ColorValue = acceptColorValue(false);
                    }

                    return backgroundElement.RawValue;
                }
                else
                    return string.Empty;
            }
            // Parses under the event lock so no handler saves halfway through; ShowPreview is
            // called after unlocking because it returns early while the lock is held.
            set
            {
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

        /// <summary>
        /// Parses a background value and distributes it over the tabs; value must not be null since
        /// it is trimmed first.
        /// </summary>
        private void setValue(string value)
        {
            string s = value.Trim();

            // Old extra-layer controls are forgotten here; their tab pages are removed further
            // down.
            backgroundLayers.Clear();

            if (s != null && s.EndsWith("*/"))
            {
                int i = s.ToLower().IndexOf("/* imageid:");
                if (i > 0)
                {
                    imageId = s.Substring(i + 11);
                    imageId = imageId.Substring(0, imageId.Length - 2).Trim();
                }
            }

            BackgroundElement backgroundElement = new BackgroundElement();
            backgroundElement.RawValue = s;

            // Strips the "images/" prefix and computes the temp path; an empty URL also clears
            // imageId.
            setImageFileName(backgroundElement.ImageUrl);

            bool usesGradient = false;
            TabPage showPage = tpColor;

            // Shows the picture by name first, falling back to imageId when no file matches the
            // name.
            showImage(imageFileName);

            // The color tab is preferred only for a plain background without a picture; otherwise
            // the image tab opens, and a gradient found below overrides both.
            if (string.IsNullOrEmpty(imageFileName) && getCanEditColor())
            {
                showPage = tpColor;
            }
            else
                showPage = tpImage;

            showRepeatValue(backgroundElement.Repeat);
            showPosition(backgroundElement.Position);
            showAttachment(backgroundElement.Attachment);

            backgroundGradientControl1.ElementName = ElementName;
            backgroundGradientControl1.StyleName = StyleName;

            // Gradient text of the lowest layer; the repeat keyword is appended because the
            // gradient control is given the layer together with its repeat.
            string s2 = backgroundElement.LowestLayer.OtherValue;

            if (!String.IsNullOrEmpty(s2))
                s2 = s2 + " " + BackgroundElement.repeatToString(backgroundElement.Repeat);

            backgroundGradientControl1.Value = s2;

            // Remembered so the gradient value can be restored if the color steps below change
            // what the control reports.
            string check = backgroundGradientControl1.Value;

            // A non-empty gradient value switches the gradient checkbox on and selects the
            // gradient tab; otherwise the gradient editor is disabled.
            if (!String.IsNullOrEmpty(backgroundGradientControl1.Value))
            {
                chkGradientEnabled.Checked = true;
                showPage = tpGradient;
                usesGradient = true;
            }
            else
            {
                chkGradientEnabled.Checked = false;
                backgroundGradientControl1.Enabled = false;
            }

            // Only the background shorthand carries a color; for background-image the color
            // widgets are left untouched.
            if (getCanEditColor())
            {
                showColorValue(backgroundElement.ColorValue);

                //pouziti jen tehdy, kdyz neni aktivne gradietn
                if (string.IsNullOrEmpty(backgroundElement.LowestLayer.OtherValue))
                {
                    // When no gradient is active the parsed color becomes the gradient's base
                    // color, so enabling the gradient later starts from it.
                    backgroundGradientControl1.BaseColorValue = backgroundElement.ColorValue;
                }
            }
            // Counts how many layers above the lowest one are already shown on the fixed tabs, so
            // the extra-layer loop skips them.
            int skipIndex = 0;

            if (usesGradient == true)
            {
                // With a gradient in layer 0, an image in layer 1 is the one shown on the image
                // tab, replacing the image values read from the whole element above.
                if (backgroundElement.LayerValues != null && backgroundElement.LayerValues.Count > 1)
                {
                    string iu = backgroundElement.LayerValues[1].ImageUrl;
                    if (!string.IsNullOrEmpty(iu))
                    {
                        setImageFileName(iu);
                        showImage();
                        showRepeatValue(backgroundElement.LayerValues[1].Repeat);
                        showPosition(backgroundElement.LayerValues[1].Position);
                        showAttachment(backgroundElement.LayerValues[1].Attachment);

                        skipIndex++;
                    }
                }
            }

            tabControl1.SelectedTab = showPage;

            // Reapplies the parsed gradient text when a later step, such as setting
            // BaseColorValue, changed the control's value.
            if (backgroundGradientControl1.Value != check)
                backgroundGradientControl1.Value = s2;

            //Nyni je treba vyhledat dalsi (vyssi) vrstvy pozadi a vytvorit z nich text a dalsi kontrolky
            for (int i = tabControl1.TabPages.Count - 1; i >= 0; i--)
            {
                TabPage page = tabControl1.TabPages[i];
                if (page != tpColor
                        && page != tpImage
                        && page != tpGradient)
                {
                    tabControl1.TabPages.RemoveAt(i);
                    page.Dispose();
                }
            }

            // Example: gradient, image and a second gradient give three layers and skipIndex 1, so
            // the loop starts at index 2 and the new tab title is formatted with 3.
            for (int i = skipIndex + 1; i < backgroundElement.LayerValues.Count; i++)
            {
                BackgroundCssLayerValue layerValue = backgroundElement.LayerValues[i];

                ICssBackgroundLayerControl control = null;
                string controlName = getText("LayerTab");

                // A layer with an image URL becomes an image layer control; one whose other value
                // mentions "gradient" becomes a gradient control; any other layer gets no tab.
                if (!string.IsNullOrEmpty(layerValue.ImageUrl))
                {
                    BackgroundImage backgroundImage = new BackgroundImage();
                    backgroundImage.Infrastructure = Infrastructure;
                    // This control acts as the nested control's parent window, so its saves and
                    // previews come back here.
                    backgroundImage.ParentWindow = this;
                    backgroundImage.UpdateGUI();
                    backgroundImage.Value = layerValue.RawValue;
                    control = backgroundImage;
                    controlName = getText("ImageLayerTab");
                }
                else if (layerValue.OtherValue.Contains("gradient"))
                {
                    BackgroundGradientControl backgroundGradient = new BackgroundGradientControl();
                    backgroundGradient.Infrastructure = Infrastructure;
                    backgroundGradient.UpdateGUI();
                    backgroundGradient.ParentWindow = this;
                    backgroundGradient.Value = layerValue.RawValue;
                    control = backgroundGradient;
                    controlName = getText("GradientLayerTab");
                }

                if (control != null)
                {
                    backgroundLayers.Add(control);
                    if (String.IsNullOrEmpty(controlName))
                        controlName = "Vrstva {0}";

                    // The title pattern receives the one-based layer number.
                    controlName = String.Format(controlName, i + 1);

                    TabPage backgroundTabPage = new TabPage(controlName);
                    Control controlForTabPage = control as Control;

                    backgroundTabPage.Controls.Add(controlForTabPage);

                    tabControl1.TabPages.Add(backgroundTabPage);

                    // Docking is set after the control is in the tab page so it fills that page.
                    controlForTabPage.Dock = DockStyle.Fill;
                }
            }
        }

        

        /// <summary>
        /// Example: "images/sub/a.png" becomes "sub/a.png", then the bare name "a.png" is taken and
        /// the temp path ends in "a.png".
        /// </summary>
        private void setImageFileName(string imageUrl)
        {
            imageFileName = imageUrl;

            if (imageFileName != null && imageFileName.StartsWith("images/"))
                imageFileName = imageFileName.Substring(7);

            if (!String.IsNullOrEmpty(imageFileName))
            {
                String onlyImageFilename = imageFileName;
                // Slashes are turned into backslashes so Path.GetFileName can cut off the
                // directory part.
                if (onlyImageFilename.Contains("/"))
                    onlyImageFilename = Path.GetFileName(onlyImageFilename.Replace('/', '\\'));

                fullImageFileName = Path.Combine(
                    infrastructure.DesignerPaths.Temp,
                    onlyImageFilename);
            }

            else
            {
                // An empty URL means no picture: the placeholder image path is used and the image
                // ID is dropped.
                fullImageFileName = getEmptyImagePath();
                imageId = string.Empty;
            }
        }

        /// <summary>
        /// Only the "background" shorthand exposes the color tab; "background-image" edits the
        /// image alone.
        /// </summary>
        private bool getCanEditColor()
        {
            return ElementName == "background";
        }

        /// <summary>
        /// With auto enabled, an empty color means the automatic (inherited) color and checks the
        /// checkbox; otherwise the CSS color is given to the combo.
        /// </summary>
        private void showColorValue(string value)
        {
            if (autoEnabled && string.IsNullOrEmpty(value))
            {
                chbAuto.Checked = true;
            }
            else
            {
                cbColors.CssValue = value;
            }
            // Called directly because checking an already checked box raises no event, and the
            // panel state and inherit label must still be brought in line.
            chbAuto_CheckedChanged(chbAuto, EventArgs.Empty);
        }

        /// <summary>
        /// Returns empty for the auto color, "transparent" when transparency is allowed and nothing
        /// or Color.Transparent is selected, else the combo's CSS value or its preview form.
        /// </summary>
        private string acceptColorValue(bool forPreview)
        {
            if (autoEnabled && chbAuto.Checked)
            {
                return string.Empty;
            }
            else
            {
                if (transparentEnabled && (cbColors.SelectedItem == null || ((cbColors.SelectedItem is Color) && ((Color)cbColors.SelectedItem == Color.Transparent))))
                    return "transparent";
                else
                {
                    if (!forPreview)
                        return cbColors.CssValue;
                    else
                        return cbColors.CssValueForPreview;
                }
            }
        }

        /// <summary>
        /// Unknown enum values fall back to the first item, repeat.
        /// </summary>
        private void showRepeatValue(BackgroundElement.RepeatEnum repeat)
        {
            int index;

            switch (repeat)
            {
                case BackgroundElement.RepeatEnum.repeat:
                    index = 0;
                    break;
                case BackgroundElement.RepeatEnum.repeat_x:
                    index = 1;
                    break;
                case BackgroundElement.RepeatEnum.repeat_y:
                    index = 2;
                    break;
                case BackgroundElement.RepeatEnum.no_repeat:
                    index = 3;
                    break;
                case BackgroundElement.RepeatEnum.inherit:
                    index = 4;
                    break;
                default:
                    index = 0;
                    break;
            }
            cbRepeat.SelectedIndex = index;
        }

        /// <summary>
        /// Index −1 or any index outside 0–4 yields repeat, mirroring showRepeatValue's fallback.
        /// </summary>
        private BackgroundElement.RepeatEnum acceptRepeatValue()
        {
            switch (cbRepeat.SelectedIndex)
            {
                case 0:
                    return BackgroundElement.RepeatEnum.repeat;
                case 1:
                    return BackgroundElement.RepeatEnum.repeat_x;
                case 2:
                    return BackgroundElement.RepeatEnum.repeat_y;
                case 3:
                    return BackgroundElement.RepeatEnum.no_repeat;
                case 4:
                    return BackgroundElement.RepeatEnum.inherit;
                default:
                    return BackgroundElement.RepeatEnum.repeat;
            }
        }

        /// <summary>
        /// Example: custom horizontal 12.5 with unit "em" and vertical "top" gives "12.5em top"; a
        /// custom value without a unit gets "px" unless it is "0", which stays unitless.
        /// </summary>
        private string acceptPosition()
        {
            String horizontalValue, verticalValue;
            horizontalValue = verticalValue = string.Empty;

            if (cbPositionX.SelectedIndex >= 0
                && cbPositionX.SelectedIndex < 3)
            {
                string[] values = "left;center;right".Split(';');
                horizontalValue = values[cbPositionX.SelectedIndex];
            }
            else
            {
                horizontalValue = numToString(ceHorizontal.Value);
                if (cbHorizontalUnits.SelectedItem != null)
                    horizontalValue += cbHorizontalUnits.SelectedItem.ToString();
                else if (horizontalValue != "0")
                    horizontalValue += "px";
            }

            if (cbPositionY.SelectedIndex >= 0
                && cbPositionY.SelectedIndex < 3)
            {
                string[] values = "top;center;bottom".Split(';');
                verticalValue = values[cbPositionY.SelectedIndex];
            }
            else
            {
                verticalValue = numToString(ceVertical.Value);
                if (cbVerticalUnits.SelectedItem != null)
                    verticalValue += cbVerticalUnits.SelectedItem.ToString();
                else if (verticalValue != "0")
                    verticalValue += "px";
            }

            return horizontalValue + " " + verticalValue;
        }

        /// <summary>
        /// Invariant culture keeps "." as the decimal separator whatever the user's locale, so 12.5
        /// is written as "12.5".
        /// </summary>
        private string numToString(double value)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            return String.Format(ci, "{0}", value);
        }


        /// <summary>
        /// Case-sensitive lookup; returns −1 when the value is absent, which showPosition treats as
        /// a custom length.
        /// </summary>
        private static int getIndexInArray(string value, string[] array)
        {
            int result = Array.IndexOf(array, value);
            return result;
        }

        /// <summary>
        /// Splits a length into number and unit by character class. Example: "-10.5px" gives −10.5
        /// and unit "px"; "50%" gives 50 and "%". Text that does not parse gives 0 with the
        /// collected unit.
        /// </summary>
        private double GetValueWithUnit(string val, ref string unit)
        {
            string s = string.Empty;
            string u = string.Empty;
            for (int i = 0; i <= val.Length - 1; i++)
                if ("0123456789-.".IndexOf(val[i]) > -1)
                    u = u + val[i].ToString();
                else
                    s = s + val[i].ToString();

            unit = s;
            double result;

            if (double.TryParse(u, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            else
                return 0;
        }


        /// <summary>
        /// Example: "left 20px" selects left, then "20px" is not a keyword, so the vertical panel
        /// shows 20 with unit "px" and the combo moves to index 3 (custom). A single token keeps
        /// vertical at center.
        /// </summary>
        private void showPosition(string position)
        {
            if (!string.IsNullOrEmpty(position))
            {
                string[] values = position.Split(' ');
                string h = values[0];
                string v = "center";
                if (values.Length > 1)
                    v = values[1];
                string[] hs = "left;center;right".Split(';');
                string[] vs = "top;center;bottom".Split(';');
                cbPositionX.SelectedIndex = getIndexInArray(h, hs);
                cbPositionY.SelectedIndex = getIndexInArray(v, vs);
                if (cbPositionX.SelectedIndex == -1)
                {
                    pnlHorizontalValue.Visible = true;
                    string dummy = string.Empty;
                    ceHorizontal.Value = GetValueWithUnit(h, ref dummy);
                    cbHorizontalUnits.SelectedItem = dummy.Trim().ToLower();
                    cbPositionX.SelectedIndex = 3;
                }
                if (cbPositionY.SelectedIndex == -1)
                {
                    pnlVerticalValue.Visible = true;
                    string dummy = string.Empty;
                    ceVertical.Value = GetValueWithUnit(v, ref dummy);
                    cbVerticalUnits.SelectedItem = dummy.Trim().ToLower();
                    cbPositionY.SelectedIndex = 3;
                }
            }
            else
            {
                // An empty position shows left and top and hides both custom panels.
                cbPositionX.SelectedIndex = 0;
                cbPositionY.SelectedIndex = 0;
                pnlHorizontalValue.Visible = false;
                pnlVerticalValue.Visible = false;
            }
        }

        /// <summary>
        /// Any selection other than the first item, including none, is read as fixed.
        /// </summary>
        private BackgroundElement.AttachmentEnum acceptAttachment()
        {
            if (cbAttachment.SelectedIndex == 0)
                return BackgroundElement.AttachmentEnum.scroll;
            else
                return BackgroundElement.AttachmentEnum.fixed_;
        }

        private void showAttachment(BackgroundElement.AttachmentEnum value)
        {
            switch (value)
            {
                case BackgroundElement.AttachmentEnum.scroll:
                    cbAttachment.SelectedIndex = 0;
                    break;
                case BackgroundElement.AttachmentEnum.fixed_:
                default:
                    cbAttachment.SelectedIndex = 1;
                    break;
            }
        }

        /// <summary>
        /// Only "scroll", in any letter case, selects scroll; every other string selects fixed.
        /// </summary>
        private void showAttachment(string value)
        {
            if (value.ToLower() == "scroll")
                cbAttachment.SelectedIndex = 0;
            else
                cbAttachment.SelectedIndex = 1;
        }

        /// <summary>
        /// A name containing "/" (for example a path into another schema) is written as it is; a
        /// bare file name is placed under "images/".
        /// </summary>
        private string acceptImageUrl()
        {
            if (!string.IsNullOrEmpty(imageFileName))
            {
                if (imageFileName.Contains("/"))
                    return imageFileName;
                else
                    return "images/" + imageFileName;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Loads the image list on first use, then matches the bare file name against each SQL
        /// file's original name plus extension; returns null for an empty name or no match.
        /// </summary>
        private SQLFile getFileByName(string imageName)
        {
            if (allImages == null || allImages.Count == 0)
                LoadImages();

            if (string.IsNullOrEmpty(imageName))
                return null;

            string s = imageName;
            if (s.Contains("/"))
            {
                s = Path.GetFileName(s.Replace('/', '\\'));
            }
            foreach (ImageListBoxImageHolder imageListItem in allImages)
            {
                if (imageListItem.SqlFile != null)
                {
                    if (imageListItem.SqlFile.OriginalFileName + imageListItem.SqlFile.OriginalExtension == s)
                    {
                        return imageListItem.SqlFile;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches imageId against the identifier names in allImages and returns the paired SQL
        /// file, which is null when the identifier has no file.
        /// </summary>
        private SQLFile getFileById(string imageId)
        {
            if (allImages == null || allImages.Count == 0)
                LoadImages();

            foreach (ImageListBoxImageHolder imageListItem in allImages)
            {
                if (imageListItem.SqlFile != null || (imageListItem.ImageIdentifier != null && imageListItem.ImageIdentifier.Name == imageId))
                {
                    if (imageListItem.ImageIdentifier.Name == imageId)
                    {
                        return imageListItem.SqlFile;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Drops the cached list so the next lookup rebuilds it, then redisplays the current
        /// picture.
        /// </summary>
        public void SchemaImageUpdated()
        {
            allImages = null;
            showImage();
        }

        /// <summary>
        /// Prefers imageId over the file name when both are set.
        /// </summary>
        private void showImage()
        {
            SQLFile file = null;
            if (!string.IsNullOrEmpty(imageId))
                file = this.getFileById(imageId);
            else if (!string.IsNullOrEmpty(imageFileName))
                file = this.getFileByName(imageFileName);

            showImage(imageFileName, file);
        }

        /// <summary>
        /// Prefers the given name and falls back to imageId only when no file matches the name.
        /// </summary>
        private void showImage(string imageUrl)
        {
            SQLFile file = null;
            if (!string.IsNullOrEmpty(imageUrl))
                file = this.getFileByName(imageUrl);

            if (file == null && !String.IsNullOrEmpty(imageId))
                file = getFileById(imageId);

            showImage(imageUrl, file);
        }

        /// <summary>
        /// Displays the file's thumbnail when one is assigned, else the full image, and writes it
        /// to the temp path used by the preview.
        /// </summary>
        private void showImage(string imageUrl, SQLFile file)
        {
            if (file != null)
            {
                System.Drawing.Image image = null;
                if (file.IsThumbnailAssigned())
                    image = file.GetThumbnailAsImage();
                else
                    image = file.GetImageAsImage();

                if (image != null)
                    pictureBox1.Image = image;
                else
                    pictureBox1.Image = null;

                if (!this.DesignMode && image != null)
                {
                    // The old temp file is deleted first so the new picture replaces it; this is
                    // skipped in the designer.
                    if (File.Exists(fullImageFileName))
                        File.Delete(fullImageFileName);

                    image.Save(fullImageFileName);
                }
            }
            else
            {
                // No file: the picture box is cleared and the preview falls back to the
                // placeholder path.
                pictureBox1.Image = null;
                fullImageFileName = getEmptyImagePath();
            }

            if (!string.IsNullOrEmpty(imageUrl))
            {
                lblImageName.Text = imageUrl;
                pnlEmptyPicture.Visible = false;
            }
            else
            {
                // No image name: the "select picture" panel is moved to the top and brought to the
                // front over the image widgets.
                lblImageName.Text = "—";
                pnlEmptyPicture.Top = 0;
                pnlEmptyPicture.Visible = true;
                pnlEmptyPicture.BringToFront();
            }

            // Enabled only when a file was found; the EnabledChanged handler swaps the button icon
            // accordingly.
            btnClearImage.Enabled = (file != null);
        }

        /// <summary>
        /// Creates the picture list once and subscribes to it; the list is hidden on each call
        /// before PopUp shows it.
        /// </summary>
        private void EnsurePictureList()
        {
            if (pictureList == null)
            {
                pictureList = new PictureList();
                pictureList.OnImageSelected += new EventHandler(pictureList_OnImageSelected);
                pictureList.ChangeButtonEnabled = true;
                pictureList.OnImageChanged += new EventHandler<SchemaImageEventArgs>(pictureList_OnImageChanged);
            }

            pictureList.Visible = false;
        }

        /// <summary>
        /// Passes picture-list image changes on to this control's own subscribers.
        /// </summary>
        void pictureList_OnImageChanged(object sender, SchemaImageEventArgs e)
        {
            if (OnSchemaImageChanged != null)
                OnSchemaImageChanged(this, e);
        }

        /// <summary>
        /// Adopts the picked picture's name, ID and temp path, then shows, saves and previews it
        /// outside the event lock.
        /// </summary>
        void pictureList_OnImageSelected(object sender, EventArgs e)
        {
            imageFileName = pictureList.SelectedName;
            fullImageFileName = Path.Combine(
                infrastructure.DesignerPaths.Temp,
                imageFileName);

            Quaretix.InShop.LayoutModule.Image img = pictureList.SelectedImage;
            if (img != null)
            {
                // A picture from another schema is stored as "../<schema
                // directory>/images/<name>"; the slash makes acceptImageUrl keep it as it is.
                if (img.IDSchema != getSelectedSkin().IDSchema)
                {
                    //Je z jineho schematu, ukladame cestu pro vybrany obrazek
                    if (img.Schema != null)
                    {
                        imageFileName = "../" + img.Schema.Directory + "/images/" + imageFileName;
                    }
                }
            }
            imageId = pictureList.SelectedImageId;

            showImage();
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Case-sensitive search of repeatValues; an unknown keyword selects repeat.
        /// </summary>
        private void setRepeatValue(string dummy)
        {
            bool found = false;
            for (int i = 0; i <= repeatValues.Length - 1; i++)
                if (string.Compare(repeatValues[i], dummy, false) == 0)
                {
                    found = true;
                    cbRepeat.SelectedIndex = i;
                    break;
                }

            if (!found)
                cbRepeat.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps the current combo index back to its CSS keyword through repeatValues.
        /// </summary>
        private string getRepeatValue()
        {
            return repeatValues[cbRepeat.SelectedIndex];
        }

        #endregion

        /// <summary>
        /// Wires and localises the nested gradient control and all texts under the event lock, and
        /// makes sure the placeholder picture exists in the temp folder.
        /// </summary>
        public void UpdateGUI()
        {
            lockEvents();
            try
            {
                backgroundGradientControl1.Infrastructure = infrastructure;
                backgroundGradientControl1.UpdateGUI();
                backgroundGradientControl1.ParentWindow = this;

                infrastructure.LanguageManager.LocalizeControl("Normal", this, "BackgroundImage");

                cbColors.setInfrastructure(infrastructure);

                transparentName = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.TransparentColorName");
                lblRepeat.Text = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.lblRepeat");
                cbColors.TransparentName = transparentName;

                // Resets the picture to the placeholder before any value is shown.
                imageFileName = string.Empty;
                fullImageFileName = getEmptyImagePath();
                // The placeholder is written from resources only once; a directory that cannot be
                // created is ignored, and a failed save is rethrown with the file path in the
                // message.
                if (!File.Exists(fullImageFileName) && !this.DesignMode)
                {
                    try
                    {
                        string fileDir = Path.GetDirectoryName(fullImageFileName);
                        if (!Directory.Exists(fileDir))
                        {
                            try
                            {
                                Directory.CreateDirectory(fileDir);
                            }
                            catch
                            {
                            }
                        }
                        if (Directory.Exists(fileDir))
                            Properties.Resources.back_box50.Save(fullImageFileName);
                    }
                    catch (Exception ex)
                    {
                        string message = string.Format("Chyba při ukládání obrázku pozadí do souboru '{0}'", fullImageFileName);
                        throw new Exception(message, ex);
                    }
                }


                string key = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.btnClearImage.ToolTip");
                toolTip1.SetToolTip(btnClearImage, key);

                string clearImage = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.pictureBox1.ToolTip");
                toolTip1.SetToolTip(pictureBox1, clearImage);

                lblPosition.Text = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage.lblPosition");
                // Items are replaced by index, so the localised texts must stay in the same order
                // as the enum mapping in showRepeatValue and acceptRepeatValue.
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
        /// Fixed placeholder file in the designer temp folder, shown when no picture is set.
        /// </summary>
        private string getEmptyImagePath()
        {
            return Path.Combine(
                            infrastructure.DesignerPaths.Temp,
                            "backpos_box.png");
        }

        /// <summary>
        /// For background-image the image panel is moved straight onto this control and the tabs
        /// are hidden; for background it goes back into the image tab and the inherit label is
        /// refreshed.
        /// </summary>
        public void BeforeControlShow()
        {
            if (!getCanEditColor())
            {
                pnlImageBase.Parent = this;
                tabControl1.Visible = false;
            }
            else
            {
                lblInheritFrom.Visible = chbAuto.Checked && autoEnabled;
                if (autoEnabled && !string.IsNullOrEmpty(CssXmlElement.Inherit))
                {

                    // Looks up the element this style inherits from and shows its name in the
                    // localised label.
                    CssXmlElement e = CssXmlElement.GetRoot().FindElement(CssXmlElement.Inherit, CssXmlElement.ElementName);
                    if (e != null)
                    {
                        string s = getText("lblInheritFrom");
                        lblInheritFrom.Text = string.Format(s, e.Name);
                    }
                    else
                        lblInheritFrom.Text = string.Empty;
                }
                else
                    lblInheritFrom.Visible = false;
                pnlImageBase.Parent = tpImage;
                tabControl1.Visible = true;
            }

            // The nested gradient control prepares itself in both cases.
            backgroundGradientControl1.BeforeControlShow();
        }

        /// <summary>
        /// Applies the default value and the extra element defaults under the lock, then saves and
        /// previews once.
        /// </summary>
        public void SetDefaultValue()
        {
            lockEvents();
            try
            {
                setValue(defaultValue);
                if (ElementName == "background-image")
                {
                    // For background-image, repeat, position and attachment first get fixed CSS
                    // defaults, which stored element defaults may then replace.
                    setElementValue("background-repeat", "repeat");
                    setElementValue("background-position", "left top");
                    setElementValue("background-attachment", "scroll");

                    if (otherDefaultValues != null)
                    {
                        foreach (string elementName in this.OtherElements)
                        {
                            string value = string.Empty;
                            if (otherDefaultValues.ContainsKey(elementName))
                            {
                                value = otherDefaultValues[elementName];
                            }
                            if (!string.IsNullOrEmpty(value)) setElementValue(elementName, value);

                        }
                    }
                }
            }
            finally
            {
                unlockEvents();
            }
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Element names saved alongside the main value; background-image also carries repeat,
        /// position and attachment.
        /// </summary>
        public string[] OtherElements
        {
            get
            {
                if (ElementName == "background-image")
                    return ("background-image-ident;background-repeat;background-position;background-attachment;filter").Split(';');
                else
                    return ("background-image-ident;filter").Split(';');
            }
        }

        /// <summary>
        /// Public entry point that applies one element value without triggering save or preview.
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

        /// <summary>
        /// Element names match in any letter case; names not listed here, including "filter", are
        /// ignored.
        /// </summary>
        private void setElementValue(string element, string value)
        {
            switch (element.ToLower())
            {
                case "background-repeat":
                    showRepeatValue(BackgroundElement.repeatFromString(value));
                    break;

                case "background-position":
                    showPosition(value);
                    break;

                case "background-attachment":
                    showAttachment(value);
                    break;

                case "background-image-ident":
                    imageId = value;
                    showImage();
                    break;
            }
        }

        /// <summary>
        /// Inserts or overwrites the default for one element name.
        /// </summary>
        public void SetElementDefaultValue(string element, string value)
        {
            if (otherDefaultValues == null)
                otherDefaultValues = new Dictionary<string, string>();

            if (otherDefaultValues.ContainsKey(element))
                otherDefaultValues[element] = value;
            else
                otherDefaultValues.Add(element, value);
        }

        /// <summary>
        /// Without a picture every element except "filter" is empty, so repeat, position and
        /// attachment are written only with an image.
        /// </summary>
        public string GetElementValue(string element)
        {
            if (string.IsNullOrEmpty(imageFileName) && element != "filter")
            {
                return string.Empty;
            }
            else
            {
                switch (element.ToLower())
                {
                    case "background-repeat":
                        BackgroundElement.RepeatEnum r = acceptRepeatValue();
                        return BackgroundElement.repeatToString(r);

                    case "background-position":
                        string pos = acceptPosition();
                        return pos;

                    case "background-attachment":
                        BackgroundElement.AttachmentEnum att = acceptAttachment();
                        return BackgroundElement.attachmentToString(att);

                    case "background-image-ident":
                        return imageId;

                    case "filter":
                        // The filter comes from the gradient control, and only while the gradient
                        // is enabled and non-empty.
                        return chkGradientEnabled.Checked && !String.IsNullOrEmpty(backgroundGradientControl1.Value) ? backgroundGradientControl1.GetElementValue("filter") : string.Empty;

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Does nothing under the event lock; otherwise lets the parent render first and builds its
        /// own HTML preview only when the parent declines.
        /// </summary>
        private void ShowPreview()
        {
            if (_eventsLock > 0)
                return;

            //Nejprve po parentovi - muze si vyresit samostatne
            if (parentWindow.ShowPreview(CssXmlElement))
            {
                //Parent renderuje
            }
            else
            {
                string source = string.Empty;
                if (chkGradientEnabled.Checked == false)
                {
                    string position = acceptPosition();
                    string repeat = BackgroundElement.repeatToString(acceptRepeatValue());
                    string attachment = BackgroundElement.attachmentToString(acceptAttachment());

                    // The temp copy of the picture is addressed as a file URL with forward
                    // slashes.
                    string sourceFile = "file:///" + fullImageFileName.Replace(@"\", "/");

                    string backgroundColor = "";
                    if (getCanEditColor())
                    {
                        backgroundColor = acceptColorValue(true);
                        // With a color but no picture the image source is dropped, so the preview
                        // shows the color alone.
                        if (string.IsNullOrEmpty(imageFileName) && !string.IsNullOrEmpty(backgroundColor))
                            sourceFile = string.Empty;
                    }

                    string defValue = FallBackValue;

                    source = HTMLPreviewCodeGenerator.GenerateCodeForBackgroundImage(sourceFile, position, repeat, attachment, backgroundColor, defValue);
                }
                else
                {
                    // With a gradient the preview is built from the full CSS text in preview form,
                    // with a localised caption.
                    source = HTMLPreviewCodeGenerator.GenerateCodeForBackgroundGradient(getAllCss(true), getText("PreviewGradientCaption", "Barevný přechod"));
                }

                // The HTML is also written to preview.htm in the temp folder (not in the designer)
                // before the source is passed to the parent.
                string previewFileName = getPreviewFileName("preview.htm");
                if (!this.DesignMode)
                    SaveTextFile(previewFileName, source);
                parentWindow.ShowPreview(source);
            }
        }

        /// <summary>
        /// Keeps only the file name and places it in the designer temp folder.
        /// </summary>
        private string getPreviewFileName(string fileName)
        {
            if (fileName.Contains("/"))
                fileName = Path.GetFileName(fileName.Replace('/', '\\'));

            string tempFileName = Path.Combine(
                        Infrastructure.DesignerPaths.Temp,
                        fileName);
            return tempFileName;
        }

        /// <summary>
        /// Overwrites any existing file.
        /// </summary>
        private static void SaveTextFile(string fileName, string text)
        {
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                sw.Write(text);
            }
        }

        private void cbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            showPictureList();
        }

        /// <summary>
        /// The skin always comes from the parent window, which must be set.
        /// </summary>
        private Skin getSelectedSkin()
        {
            return parentWindow.SelectedSkin;
        }

        /// <summary>
        /// Pops the picture list next to the picture box with the current name preselected; x is
        /// the box's horizontal middle, y is its top minus half the list's height.
        /// </summary>
        private void showPictureList()
        {
            EnsurePictureList();
            pictureList.SelectedSkin = getSelectedSkin();

            Point formLocation = new Point(pictureBox1.Left + pictureBox1.Width / 2,
                pictureBox1.Top - pictureList.Height / 2);

            pictureList.SelectedName = imageFileName;
            pictureList.PopUp(formLocation, this);
        }

        /// <summary>
        /// Like the other combo handlers, it ignores changes made while events are locked.
        /// </summary>
        private void cbRepeat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            SaveData();
            ShowPreview();
        }

        private void cbPositionX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Visibility follows the selection even under the lock, so programmatic changes still
            // show or hide the custom value panel; index 3 is the custom item.
            pnlHorizontalValue.Visible = cbPositionX.SelectedIndex == 3;

            if (eventsLocked())
                return;

            // Focus moves to the number box only for user changes.
            if (pnlHorizontalValue.Visible)
                ceHorizontal.Focus();

            SaveData();
            ShowPreview();
        }

        private void cbPositionY_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlVerticalValue.Visible = cbPositionY.SelectedIndex == 3;

            if (eventsLocked())
                return;

            if (pnlVerticalValue.Visible)
                ceVertical.Focus();

            SaveData();
            ShowPreview();
        }

        private void cbAttachment_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Clears name, ID and temp path together so showImage shows the empty state, then saves
        /// and previews.
        /// </summary>
        private void btnClearImage_Click(object sender, EventArgs e)
        {
            imageFileName = string.Empty;
            imageId = String.Empty;
            fullImageFileName = getEmptyImagePath();

            showImage();
            SaveData();
            ShowPreview();
        }



        private string getText(string key)
        {
            return getText(key, string.Empty);
        }

        /// <summary>
        /// Keys are looked up under the "BackgroundImage." prefix; a missing or empty string yields
        /// defValue.
        /// </summary>
        private string getText(string key, string defValue)
        {
            string s = infrastructure.LanguageManager.GetString("Normal", "BackgroundImage." + key);
            if (string.IsNullOrEmpty(s))
                return defValue;
            else
                return s;
        }

        public event EventHandler CustomColorsChanged;

        private void RaiseCustomColorsChanged()
        {
            if (CustomColorsChanged != null)
                CustomColorsChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Builds the integer as B·65536 + G·256 + R, the layout of ColorDialog custom colors; red
        /// 255,0,0 gives 255. True only when the color is in the dialog's list but not yet among
        /// CustomColors.
        /// </summary>
        private bool isNewCustomColor(Color value, int[] dialogColors)
        {
            int valueColor;
            valueColor = value.ToArgb();
            valueColor = (value.B * 256 * 256) + (value.G * 256) + value.R;
            int dlgIndex = Array.IndexOf<int>(dialogColors, valueColor);
            if (dlgIndex == -1) return false;

            if (CustomColors == null) return true;
            int index = CustomColors.IndexOf(value);

            if (index == -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The gradient base color is updated even under the lock; saving and preview follow only
        /// for user changes.
        /// </summary>
        private void colorValueChanged()
        {
            backgroundGradientControl1.BaseColorValue = acceptColorValue(false);
            if (eventsLocked())
                return;

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Solid fallback color for browsers without gradients; empty for the auto color and for
        /// transparent.
        /// </summary>
        private string getFallBackValue()
        {
            if (autoEnabled && chbAuto.Checked)
                return string.Empty;
            else if (cbColors.CssValueSolid == "transparent")
                return string.Empty;
            else
                return cbColors.CssValueSolid;
        }

        public string FallBackValue
        {
            get
            {
                return getFallBackValue();
            }
        }

        public string[] FallBackValues
        {
            get
            {
                return getFallBackValues(false);
            }
        }

        /// <summary>
        /// With an active gradient, each gradient fallback is kept and followed by a combined
        /// entry, so the list doubles. Example: fallback "red" with image "url(images/a.png)" adds
        /// "red url(images/a.png)"; a non-color entry adds "&lt;color&gt; &lt;image&gt;,
        /// &lt;entry&gt;".
        /// </summary>
        private string[] getFallBackValues(bool forPreview)
        {
            if (chkGradientEnabled.Checked && !string.IsNullOrEmpty(backgroundGradientControl1.Value))
            {

                string imageUrl = acceptImageUrl();
                if (String.IsNullOrEmpty(imageUrl))
                    return backgroundGradientControl1.getFallBackValues(forPreview);
                else
                {
                    // For preview the "images/" prefix is removed so the URL resolves next to the
                    // preview file.
                    if (forPreview)
                        imageUrl = imageUrl.Replace("images/", "");

                    string colorvalue = acceptColorValue(forPreview);
                    string imageurl = BackgroundElement.urlToString(imageUrl);

                    if (ElementName == "background")
                    {
                        BackgroundElement bgVal = new BackgroundElement();
                        bgVal.ImageUrl = imageUrl;
                        bgVal.Repeat = acceptRepeatValue();
                        bgVal.Position = acceptPosition();
                        bgVal.Attachment = acceptAttachment();
                        imageurl = bgVal.RawValue;
                    }

                    string[] values = backgroundGradientControl1.getFallBackValues(forPreview);

                    List<string> vals = new List<string>();

                    foreach (string val in values)
                    {
                        vals.Add(val);
                        if (!ColorCssValue.isColor(val))
                            vals.Add(colorvalue + " " + imageurl + ", " + val);
                        else
                            vals.Add(val + " " + imageurl);
                    }
                    return vals.ToArray();
                }
            }
            else
            {
                // Without a gradient the single solid fallback is returned, or null when there is
                // none.
                if (!String.IsNullOrEmpty(FallBackValue))
                    return new string[] { FallBackValue };
                else
                    return null;
            }
        }

        /// <summary>
        /// The same color list is shared with the combo and the gradient editor.
        /// </summary>
        public NamedColorList CustomColors
        {
            get
            {
                return _customColors;
            }
            set
            {
                _customColors = value;
                cbColors.CustomColors = value;
                backgroundGradientControl1.CustomColors = value;
            }
        }

        /// <summary>
        /// Predefined colors are shared the same way.
        /// </summary>
        public List<DerivedNamedColor> PredefinedColors
        {
            get
            {
                return _predefinedColors;
            }
            set
            {
                _predefinedColors = value;
                cbColors.PredefinedColors = value;
                backgroundGradientControl1.PredefinedColors = value;
            }
        }

        bool transparentEnabled = false;
        public bool TransparentEnabled
        {
            get
            {
                return transparentEnabled;
            }
            set
            {
                transparentEnabled = value;
                setTransparentEnabled(value);
            }
        }
        /// <summary>
        /// Transparency permission is passed to both color editors; acceptColorValue reads the
        /// stored flag.
        /// </summary>
        private void setTransparentEnabled(bool value)
        {
            cbColors.TransparentEnabled = value;
            backgroundGradientControl1.TransparentEnabled = value;

        }
        private void numTransparency_ValueChanged(object sender, EventArgs e)
        {

        }

        private void tbColorCode_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }

        /// <summary>
        /// Enables the color panel only when the automatic color is off, shows where the color is
        /// inherited from, and saves and previews for user changes.
        /// </summary>
        private void chbAuto_CheckedChanged(object sender, EventArgs e)
        {
            panelColor.Enabled = !chbAuto.Checked;
            // CssXmlElement must be set before this runs, since its Inherit value is read
            // directly.
            if ((chbAuto.Checked) && (!string.IsNullOrEmpty(CssXmlElement.Inherit)))
            {
                lblInheritFrom.Visible = true;
                CssXmlElement e2 = CssXmlElement.GetRoot().FindElement(CssXmlElement.Inherit, CssXmlElement.ElementName);
                if (e2 != null)
                {
                    lblInheritFrom.Text = string.Format(getText("lblInheritFrom"), e2.Name);
                }
                else
                    lblInheritFrom.Text = string.Empty;
            }
            else
                lblInheritFrom.Visible = false;
            if (eventsLocked()) return;
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Hovering stops a pending hide so the overlay buttons stay visible.
        /// </summary>
        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            if (timerPicture != null)
                timerPicture.Stop();

            btnSmallSelectPicture.Visible = true;
            btnClearImage.Visible = true;
        }

        /// <summary>
        /// The buttons overlay the picture, so leaving the picture onto one of them does not start
        /// the hide timer.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            Rectangle btnClearScreenLocation = btnClearImage.Parent.RectangleToScreen(btnClearImage.Bounds);
            Rectangle btnSelectPictureScreenLocation = btnSmallSelectPicture.Parent.RectangleToScreen(btnSmallSelectPicture.Bounds);
            Point cursorLocation = Cursor.Position;
            if (!btnClearScreenLocation.Contains(cursorLocation)
                    && !btnSelectPictureScreenLocation.Contains(cursorLocation))
                hidePictureButtons();
        }

        /// <summary>
        /// Hides after 600 ms; restarting the timer means each leave resets the delay.
        /// </summary>
        private void hidePictureButtons()
        {
            if (timerPicture == null)
            {
                timerPicture = new Timer();
                timerPicture.Interval = 600;
                timerPicture.Tick += new EventHandler(timerPicture_Tick);
            }
            timerPicture.Stop();
            timerPicture.Start();
        }

        /// <summary>
        /// One-shot: the timer is stopped before the buttons are hidden.
        /// </summary>
        void timerPicture_Tick(object sender, EventArgs args)
        {
            timerPicture.Stop();
            btnSmallSelectPicture.Visible = false;
            btnClearImage.Visible = false;

        }

        /// <summary>
        /// Same as hover: entering the picture cancels a pending hide and shows the buttons.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (timerPicture != null)
                timerPicture.Stop();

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

        /// <summary>
        /// Copies the box's current number into Value under the lock so the assignment does not
        /// re-enter this handler; int.MinValue means no usable number, and any error is swallowed.
        /// </summary>
        private void ceHorizontal_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            CurrencyEdit ce = sender as CurrencyEdit;

            lockEvents();
            try
            {
                try
                {
                    if (ce.Value != ce.CurrentValue && (ce.CurrentValue != int.MinValue))
                        ce.Value = ce.CurrentValue;
                }
                catch
                {
                }
            }
            finally
            {
                unlockEvents();
            }

            // A non-zero value without a unit gets "px" selected.
            if (ceHorizontal.Value != 0 && ceHorizontal.Value != int.MinValue && cbHorizontalUnits.SelectedItem == null)
                cbHorizontalUnits.SelectedItem = "px";

            SaveData();
            ShowPreview();
        }

        private void ceVertical_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            CurrencyEdit ce = sender as CurrencyEdit;

            lockEvents();
            try
            {
                try
                {
                    if (ce.Value != ce.CurrentValue && (ce.CurrentValue != int.MinValue))
                        ce.Value = ce.CurrentValue;
                }
                catch
                {
                }
            }
            finally
            {
                unlockEvents();
            }

            if (ceVertical.Value != 0 && ceVertical.Value != int.MinValue && cbVerticalUnits.SelectedItem == null)
                cbVerticalUnits.SelectedItem = "px";
            SaveData();
            ShowPreview();
        }

        private void cbHorizontalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            SaveData();
            ShowPreview();
        }

        private void cbVerticalUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;

            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Swaps the clear button's icon between black when enabled and gray when disabled.
        /// </summary>
        private void btnClearImage_EnabledChanged(object sender, EventArgs e)
        {
            Button b = sender as Button;
            if (b != null)
            {
                if (b.Enabled)
                    b.Image = Properties.Resources.close_black_8x8;
                else
                    b.Image = Properties.Resources.close_gray_8x8;
            }
        }

        /// <summary>
        /// Example: "" then background "red" gives "background: red"; adding background-repeat
        /// "repeat" gives "background: red; background-repeat: repeat". Empty values add nothing.
        /// </summary>
        private string appendElementValue(string originalValue, string elementName, string value)
        {
            string result = originalValue;
            if (!String.IsNullOrEmpty(result) && !String.IsNullOrEmpty(value))
                result += "; ";
            if (!String.IsNullOrEmpty(value))
                result += elementName + ": " + value;
            return result;
        }

        /// <summary>
        /// Joins two parts with the separator only when both are non-empty.
        /// </summary>
        private string appendValue(string originalValue, string value, string separator)
        {
            string result = originalValue;
            if (!String.IsNullOrEmpty(result) && !String.IsNullOrEmpty(value))
                result += separator;
            if (!String.IsNullOrEmpty(value))
                result += value;
            return result;
        }

        public string getAllCss()
        {
            return getAllCss(false);
        }

        /// <summary>
        /// Fallback declarations come first, then the main value, then each other element; in
        /// preview form "images/" is removed from the main value.
        /// </summary>
        public string getAllCss(bool forPreview)
        {
            string val = string.Empty;

            if (FallBackValues != null)
            {
                foreach (string v in getFallBackValues(forPreview))
                    val = appendElementValue(val, ElementName, v);
            }

            string s = Value;

            if (forPreview)
                s = Value.Replace("images/", "");

            val = appendElementValue(val, ElementName, s);

            foreach (string e in OtherElements)
            {
                val = appendElementValue(val, e, GetElementValue(e));
            }
            return val;
        }
        private void btnRemoveCustom_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Escape not yet handled by a child returns selection to the parent window.
        /// </summary>
        private void BackgroundImage_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Builds key data from the message's WParam plus current modifiers. An Escape key-down on
        /// any active child except the color button, or a combo that is not dropped down, is
        /// consumed and selects the parent.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            KeyEventArgs e = new KeyEventArgs((Keys)((int)(long)m.WParam | (int)System.Windows.Forms.Control.ModifierKeys));

            if (e.KeyCode == Keys.Escape && (m.Msg == WM_KEYDOWN))
            {
                if (this.ActiveControl != null)
                    if (this.ActiveControl != btnSelectColor)
                    {
                        bool suppress = true;
                        if (this.ActiveControl is ComboBox)
                        {
                            ComboBox cb = this.ActiveControl as ComboBox;
                            // An open drop-down keeps Escape so it can close itself.
                            if (cb.DroppedDown)
                                suppress = false;
                        }

                        if (suppress)
                        {
                            e.SuppressKeyPress = true;
                            e.Handled = true;

                            if (e.SuppressKeyPress)
                            {
                                // Queued character messages from the same key press are discarded
                                // so no character or beep reaches the child.
                                RemovePendingMessages(WM_CHAR, WM_CHAR);
                                RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                                RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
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
        /// Win32 PeekMessage, used here only to pull queued messages off this control's queue.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PeekMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PeekMessage([System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] ref MSG msg, System.Runtime.InteropServices.HandleRef hwnd, int msgMin, int msgMax, int remove);

        /// <summary>
        /// Sequential layout matching the Win32 MSG structure that PeekMessage fills.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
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

        /// <summary>
        /// Passing 1 as the remove flag takes each matching message out of the queue; the loop runs
        /// until none is left, and nothing happens once disposed.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (!IsDisposed)
            {
                MSG oMsg = default(MSG);

                IntPtr h = this.Handle;
                while (PeekMessage(ref oMsg, new System.Runtime.InteropServices.HandleRef(this, h), msgMin, msgMax, 1))
                {
                }
            }
        }

        /// <summary>
        /// Window message numbers; the offsets from WM_KEYDOWN follow Win32 numbering.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int VK_ESCAPE = 0x1B;
        private const int WM_KEYUP = WM_KEYDOWN + 1;
        private const int WM_CHAR = WM_KEYDOWN + 2;
        private const int WM_SYSCHAR = WM_KEYDOWN + 6;
        private const int WM_SYSKEYDOWN = WM_KEYDOWN + 4;
        private const int WM_SYSKEYUP = WM_KEYDOWN + 5;
        private const int WM_IME_CHAR = 0x286;

        private static Keys[] hexaKeys = { Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F };


        protected override bool ProcessKeyMessage(ref Message m)
        {
            return base.ProcessKeyMessage(ref m);
        }

        /// <summary>
        /// A click on empty panel space focuses a suitable child only when none is active.
        /// </summary>
        private void pnlColorBase_Click(object sender, EventArgs e)
        {
            if (this.ActiveControl == null)
            {
                activate();
            }
        }

        /// <summary>
        /// On the color tab focuses the combo, or the auto checkbox while it is checked; on any
        /// other tab focuses the select-picture button.
        /// </summary>
        private void activate()
        {
            if (tabControl1.SelectedTab == tpColor)
            {
                if (!chbAuto.Checked)
                {
                    if (cbColors.CanFocus)
                        cbColors.Focus();
                }
                else
                {
                    if (chbAuto.CanFocus)
                        chbAuto.Focus();
                }
            }
            else
            {
                if (btnSelectPicture.CanFocus)
                    btnSelectPicture.Focus();
            }
        }

        private void panelColor_Click(object sender, EventArgs e)
        {
            activate();
        }

        /// <summary>
        /// Switching tabs moves focus into the new page only when no child is active.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ActiveControl == null)
                activate();
        }

        private void btnAddImage_Click(object sender, EventArgs e)
        {
            int n = backgroundLayers.Count;
            string name = getText("ImageLayerTab", "{0}. Obrázek");
            name = String.Format(name, n);

            TabPage t = new TabPage(name);
            BackgroundImage ctrl = new BackgroundImage();

            backgroundLayers.Add(ctrl);

            tabControl1.TabPages.Add(t);
        }

        private void btnAddGradient_Click(object sender, EventArgs e)
        {

        }

        #region ICssSettingsParentWindow Members

        /// <summary>
        /// Parser of the parent window, or null without one.
        /// </summary>
        public EnhCSSParser Parser
        {
            get
            {
                if (parentWindow != null)
                    return parentWindow.Parser;
                else
                    return null;
            }
        }

        /// <summary>
        /// A nested control's save is reported as a save of this whole control, since the nested
        /// value is part of this control's Value.
        /// </summary>
        public void SaveCssValue(ICssSettingsClientComponent sender)
        {
            if (ParentWindow != null)
                ParentWindow.SaveCssValue(this);
        }

        /// <summary>
        /// The nested control's HTML is ignored; the full preview is regenerated from this
        /// control's state.
        /// </summary>
        public void ShowPreview(string htmlCode)
        {
            ShowPreview();
        }

        /// <summary>
        /// Returning false makes nested controls build their preview and send it to
        /// ShowPreview(string), which rebuilds the combined preview here.
        /// </summary>
        public bool ShowPreview(CssXmlElement cssXmlElement)
        {
            return false; //Budeme to renderovat ve vlastni rezii
        }

        /// <summary>
        /// Forwarded from the parent window, null without one.
        /// </summary>
        public Quaretix.InShop.LayoutModule.Skin SelectedSkin
        {
            get
            {
                if (ParentWindow != null)
                    return ParentWindow.SelectedSkin;
                else
                    return null;
            }
        }
        public Quaretix.InShop.LayoutModule.Schema ActualSchema
        {
            get
            {
                if (ParentWindow != null)
                    return ParentWindow.ActualSchema;
                else
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// Enables the gradient editor, shows or clears the compatibility warnings, and goes
        /// through colorValueChanged so the base color is synced and the change saved.
        /// </summary>
        private void chkGradientEnabled_CheckedChanged(object sender, EventArgs e)
        {
            backgroundGradientControl1.Enabled = chkGradientEnabled.Checked;
            if (chkGradientEnabled.Checked)
            {
                warningPanel1.AddInfo(getText("GradientCompatibilityWarning"));
                // Called after the compatibility note is added; warnings it raises come back
                // through OnWarning and are appended before the first one is shown.
                backgroundGradientControl1.CheckFallBackColor();
                warningPanel1.ShowFirst();
            }
            else
                warningPanel1.ClearAll();

            colorValueChanged();
        }

        /// <summary>
        /// Gradient warnings are collected only while the gradient is enabled.
        /// </summary>
        void backgroundGradientControl1_OnWarning(object sender, WarningEventArgs e)
        {
            if (chkGradientEnabled.Checked)
            {
                WarningItem item = new GUI.Components.WarningItem(e.Style, e.Message);
                warningPanel1.Items.Add(item);
            }
        }

        /// <summary>
        /// Passes the request on to the parent window when there is one.
        /// </summary>
        public void SelectParent()
        {
            if (ParentWindow != null)
                ParentWindow.SelectParent();
        }

        /// <summary>
        /// Raised when the picture list reports a changed schema image.
        /// </summary>
        public event EventHandler<SchemaImageEventArgs> OnSchemaImageChanged;
    }
}
