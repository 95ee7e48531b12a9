/*
 * Edits a home-page image slider of up to ten slides, kept by the layout module as one tag with
 * slider flags plus per-slot user texts and images, with picture data in a SQL file system.
 * LoadSettings fetches the tag, the thirty texts and ten image records, and CreateSliderData turns
 * them into a SliderStruct of in-memory Slide objects. BindSlider rebuilds the owner-drawn
 * thumbnail list from that struct, and BindSlide binds the editors and warning panel to the chosen
 * slide. Adding, deleting, dragging and the move buttons rearrange sliderStruct.Slides in place
 * through ReorderSlide, then rebind. SaveSlider copies the struct back into the same layout
 * objects and stores them in one database transaction, so it needs a prior successful
 * LoadSettings. Link reachability is tested asynchronously with HEAD requests whose results come
 * back through client_DownloadStringCompleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Dialogs;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Codebooks.Dialogs;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DBEngine;
using Quaretix.InShop.Designer.Interfaces;
using System.Data;
using Quaretix.InShop.Designer.GUI.Components.Tooltips;
using Quaretix.InShop.Designer.BusinessConfig;

using System.ComponentModel;
using System.Threading;
using System.Net;
using System.Text.RegularExpressions;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.SQLFS;
using Image = System.Drawing.Image;

namespace Quaretix.InShop.Designer.UrlReferences
{
    public partial class Slider : UserControl
    {
        /// <summary>
        /// Edge length in pixels of the square list thumbnails; the same value also serves as the
        /// minimum image width in isImageTooSmall and as the hover-hide delay in milliseconds in
        /// lvSlides_MouseLeave.
        /// </summary>
        const int THUMB_SIZE = 100;
        /// <summary>
        /// Schema of the active skin, or of the default skin when there is no active skin; like
        /// _DefSchema it is used only to build the lblSchema caption.
        /// </summary>
        private Quaretix.InShop.LayoutModule.Schema _Schema;
        private Quaretix.InShop.LayoutModule.Schema _DefSchema;
        /// <summary>
        /// Key passed to GetTagGroups to find the tag group that holds the "Slider" tag.
        /// </summary>
        const string MainPageUI = "FBBA2CED-FABC-4640-B2DE-0B37D9A4741D";



        /// <summary>
        /// Nesting counter rather than a flag, because BindSlider locks and then calls BindSlide,
        /// which locks again; the text-changed handlers ignore events while it is above zero so
        /// data-binding pushes are not taken as user edits.
        /// </summary>
        private int _eventsLock = 0;
        /// <summary>
        /// Item pressed in lvSlides_MouseDown, cleared on MouseUp and MouseLeave; while set, an
        /// emptied selection is restored to it and ItemDrag uses it as the drag source.
        /// </summary>
        private ListViewItem _clickedAtItem = null;

        private DesignerInfrastructure _Infrastructure = null;
        private LayoutModule.LayoutModule _LayModule = null;
        private TagGroups tagGroups = null;
        private Quaretix.InShop.LayoutModule.Tag sliderTag = null;
        /// <summary>
        /// The four arrays are parallel: index i belongs to slider slot i+1, named
        /// "Slider{i+1}_label", "_description", "_link" and "Slider{i+1}". They stay null until
        /// LoadSettings finds the slider tag, and an images entry may stay null when the slot has
        /// no image record.
        /// </summary>
        private UserText[] labels = new UserText[10];
        private UserText[] decriptions = new UserText[10];
        private UserText[] links = new UserText[10];
        private LayoutModule.Image[] images = new LayoutModule.Image[10];
        private SliderStruct sliderStruct = null;


        /// <summary>
        /// Created in LoadSettings with the SKIN level loaded; CreateNewImage adds files to it and
        /// SaveSlider writes them with ApplyChanges.
        /// </summary>
        private SQLFileSystem sqlFileSystem = null;
        /// <summary>
        /// Slide currently bound to the editors; null when nothing is selected.
        /// </summary>
        private Slide CurrentSlide = null;

        /// <summary>
        /// Created lazily and reused for every asynchronous link check, with one
        /// DownloadStringCompleted subscription.
        /// </summary>
        private MyClient _myWebClient;
        /// <summary>
        /// Mouse position in lvSlides client coordinates at MouseDown, compared in ItemDrag to
        /// require more than 2 px of movement before a drag starts.
        /// </summary>
        private Point mouseDownPosition;

        /// <summary>
        /// Snapshot of a slide together with the link being checked, passed as the async UserState
        /// so the completion handler can drop results for a link that was edited in the meantime.
        /// </summary>
        class SlideCheckUrl
        {
            public Slide Slide;
            public string Url;
            public SlideCheckUrl(Slide slide, string url)
            {
                Slide = slide;
                Url = url;
            }
        }

        /// <summary>
        /// WebClient whose requests time out after 500 ms and, with HeadOnly set, turn GET into
        /// HEAD so only response headers are fetched.
        /// </summary>
        class MyClient : WebClient
        {
            public bool HeadOnly { get; set; }

            protected override WebRequest GetWebRequest(Uri address)
            {
                WebRequest request = base.GetWebRequest(address);
                request.Timeout = 500;
                // DownloadString issues a GET; rewriting it to HEAD keeps the check from
                // downloading the page body.
                if (HeadOnly && request.Method == "GET")
                {
                    request.Method = "HEAD";
                }
                return request;
            }
        }

        /// <summary>
        /// In-memory model of one slot. Image is the full picture, Thumb the list picture, ImageGui
        /// the ID of the stored SQL file, with Guid.Empty meaning the picture has not been stored
        /// yet.
        /// </summary>
        public class Slide
        {
            /// <summary>
            /// Holds the Link value that was last checked, so any later change of Link makes
            /// LinkChecked false without further bookkeeping.
            /// </summary>
            private string _linkChecked;
            private bool _linkFailed = false;

            public string Path { get; set; }
            public Image Image { get; set; }
            public Image Thumb { get; set; }
            public long ImageSize { get; set; }
            public string Title { get; set; }
            public string Link { get; set; }
            public string Description { get; set; }
            public Guid ImageGui { get; set; }

            public bool LinkChecked
            {
                get
                {
                    return _linkChecked == Link && !string.IsNullOrEmpty(_linkChecked);
                }
                set
                {
                    if (value)
                        _linkChecked = Link;
                    else
                        _linkChecked = string.Empty;
                }
            }

            /// <summary>
            /// A stored failure counts only while LinkChecked holds, so an old failure is masked as
            /// soon as the link text changes.
            /// </summary>
            public bool LinkCheckFailed
            {
                get
                {
                    return LinkChecked && _linkFailed;
                }
                set
                {
                    _linkFailed = value;
                }
            }

            /// <summary>
            /// Used by deleteSlide before the slide object is moved to the last slot; Thumb and
            /// ImageSize are not touched here.
            /// </summary>
            public void Clear()
            {
                Image = null;
                Path = null;
                Title = null;
                Link = null;
                Description = null;
                ImageGui = Guid.Empty;
                _linkFailed = false;
                _linkChecked = string.Empty;
            }
        }

        /// <summary>
        /// Slides always has 10 elements; only the first SlideCount are listed, and entries stay
        /// null until CreateSliderData fills every slot. The constructor makes Automatic and
        /// ShowNavigationtools true and leaves Enabled false, which is what remains when the tag
        /// lacks a value.
        /// </summary>
        public class SliderStruct
        {
            public SliderStruct()
            {
                Slides = new Slide[10];
                Automatic = true;
                ShowNavigationtools = true;
            }

            public bool Enabled { get; set; }
            public bool Automatic { get; set; }
            public bool ShowNavigationtools { get; set; }
            public int SlideCount { get; set; }
            public Slide[] Slides { get; private set; }
        }



        public Slider()
        {
            // Must run first: every control used below is created in InitializeComponent.
            InitializeComponent();

            // Colour of the insertion line drawn by lvSlides_DragOver while a slide is dragged.
            lvSlides.InsertionMark.Color = SystemColors.ControlDark;
            ListViewHelper.EnableDoubleBuffer(lvSlides);
            
            pImageInfo.BackColor = System.Drawing.Color.WhiteSmoke;
        }

        

        private void lockEvents()
        {
            // Every call must be paired with unlockEvents, which BindSlider and BindSlide do in
            // finally blocks.
            _eventsLock++;
        }

        private void unlockEvents()
        {
            // Never drops below zero, so an extra unlock does not leave events locked later.
            if (_eventsLock > 0)
                _eventsLock--;
        }

        private bool eventsLocked()
        {
            return _eventsLock > 0;
        }

      
        /// <summary>
        /// chbShowNavigation reaches sliderStruct.ShowNavigationtools through the data binding made
        /// in BindSlider, not through this handler.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Assumes LoadSettings found the slider tag, so sliderTag, sliderStruct and the text
        /// arrays are set. All ten slots are written, not just SlideCount, because deleted slides
        /// are cleared and moved to the end and must overwrite what was stored there.
        /// </summary>
        public void SaveSlider()
        {
            sliderTag.SetTagValue("Enabled", sliderStruct.Enabled);
            sliderTag.SetTagValue("AutomaticSlide", sliderStruct.Automatic);

            sliderTag.SetTagValue("SLIDECOUNT", sliderStruct.SlideCount);
            sliderTag.SetTagValue("ShowNavigateTools", sliderStruct.ShowNavigationtools);

            for (int i = 0; i < 10; i++)
            {
                Slide slide = sliderStruct.Slides[i];
                decriptions[i].TextValue = slide.Description;
                labels[i].TextValue = slide.Title;
                links[i].TextValue = slide.Link;
                // An image record is created only for a slot that now has a picture; an empty slot
                // without an existing record gets none.
                if (images[i] == null && slide.Image != null)
                {
                    images[i] = _LayModule.CreateImage();
                }
                if (images[i] != null)
                {

                    // Condition name matches the "Slider{i+1}" name LoadSettings uses with
                    // GetImageFromDB, e.g. slot index 0 gives "Slider1".
                    _LayModule.AddActiveUsageCondition(images[i], string.Format("Slider{0}", i + 1));
                    images[i].Path = Path.GetFileName(slide.Path);

                    // Guid.Empty marks a picture chosen from disk and not yet stored;
                    // CreateNewImage stores it and its ID and size are kept on the slide, so a
                    // second save does not create another file. A cleared slot keeps the empty
                    // Guid, which the save loop below skips.
                    if (slide.ImageGui == Guid.Empty)
                    {
                        if (slide.Image != null)
                        {
                            SQLFile sqlfile = CreateNewImage(slide);
                            slide.ImageGui = sqlfile.ID;
                            slide.ImageSize = sqlfile.Size;
                        }

                    }
                    images[i].Guid = slide.ImageGui.ToString();


                }

            }

            // The files created by CreateNewImage are written only by ApplyChanges inside this
            // transaction. On any exception everything written in this block is rolled back and
            // the exception is passed on to the caller.
            _LayModule.Core.DBEngineMod.BeginTransaction();
            try
            {
                // Inside the transaction begun above, so pending files, tags, texts and images
                // commit or roll back together.
                sqlFileSystem.ApplyChanges();
                tagGroups.Save();
                for (int i = 0; i < 10; i++)
                {
                    links[i].Save();
                    labels[i].Save();
                    decriptions[i].Save();
                    // Only image records that point to a stored file are saved; records still
                    // holding the empty Guid string are skipped.
                    if (images[i] != null && images[i].Guid != Guid.Empty.ToString())
                        images[i].Save();
                }

                sliderTag.Save();
                _LayModule.Core.DBEngineMod.CommitTransaction();
            }
            catch
            {
                _LayModule.Core.DBEngineMod.RollbackTransaction();
                // Plain throw keeps the original exception and stack trace for the caller after
                // the rollback.
                throw;
            }
            
        }

        private void UpdateGUI()
        {
            // Localization runs only once the infrastructure is known; LoadSettings calls this
            // right after assigning it.
            if (_Infrastructure != null)
                _Infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// Creates a SKIN-level file for a picture picked from disk. The file's data is read again
        /// from slide.Path, so that file must still exist when saving; the in-memory image is
        /// re-encoded into a stream only to produce the thumbnail, which is attached only when
        /// CreateThumbnailFromStream returns true. Nothing is written until ApplyChanges in
        /// SaveSlider.
        /// </summary>
        private SQLFile CreateNewImage(Slide slide)
        {
            SQLFile file = sqlFileSystem.CreateFile(SQLLevels.SKIN, 0);
            file.OriginalFileName = slide.Path;
            file.OriginalExtension = Path.GetExtension(slide.Path);
            file.DataAssigned = true;
            file.DataWidth = slide.Image.Width;
            file.DataHeight = slide.Image.Height;
            int w, h, orgsize;
            using (MemoryStream ms = new MemoryStream())
            {
                sqlFileSystem.SetFileDescription(file, file.OriginalExtension);
                file.DataAssigned = true;
                
                // Format chosen from the original extension by getImageFormat, so the thumbnail
                // source is encoded like the original where possible.
                slide.Image.Save(ms, getImageFormat(file.OriginalExtension));
                
                file.AssignDataFromFile(slide.Path);
                using (MemoryStream thumbnailResult = new MemoryStream())
                {

                    if (ImageProcessor.CreateThumbnailFromStream(ms, thumbnailResult, out w, out h, out orgsize))
                    {
                        file.AssignThumbnailFromStream(thumbnailResult);
                    }
                }
            }

            return file;
        }

        private ImageFormat getImageFormat(string ext)
        {
            // Case-insensitive and the leading dot is optional: ".JPG" becomes "jpg" and maps to
            // Jpeg; any other extension, including an empty one, falls back to Bmp.
            switch(ext.TrimStart('.').ToLower())
            {
                case "png":
                    return ImageFormat.Png;
                case "jpg":
                case "jpeg":
                    return ImageFormat.Jpeg;
                case "gif":
                    return ImageFormat.Gif;
                default:
                    return ImageFormat.Bmp;
            }
        }

        private SliderStruct CreateSliderData()
        {

            // Stays null when LoadSettings found no slider tag, and LoadSettings then binds
            // nothing.
            SliderStruct sStruct = null;
            if (sliderTag != null)
            {
                sStruct = new SliderStruct();
                // Each tag value is used only when it has the expected type; anything else leaves
                // the SliderStruct default in place.
                object tagValue = sliderTag.GetTagValue("AutomaticSlide");
                if (tagValue != null && tagValue is bool)
                    sStruct.Automatic = (bool)tagValue;
                tagValue = sliderTag.GetTagValue("Enabled");
                if (tagValue != null && tagValue is bool)
                    sStruct.Enabled = (bool)tagValue;

                tagValue = sliderTag.GetTagValue("SLIDECOUNT");
                // SLIDECOUNT may be stored as int or as text: "3" gives 3, while unparseable text
                // or a missing value leaves the count at 0.
                if (tagValue != null && tagValue is int)
                    sStruct.SlideCount = (int)tagValue;
                else if (tagValue != null && tagValue is string)
                {
                    int slideCount;
                    if (int.TryParse((string)tagValue, out slideCount))
                        sStruct.SlideCount = slideCount;
                }

                tagValue = sliderTag.GetTagValue("ShowNavigateTools");
                if (tagValue != null && tagValue is bool)
                    sStruct.ShowNavigationtools = (bool)tagValue;

                // Every one of the ten slots gets a Slide object regardless of SlideCount, so
                // later code can read any slot without null checks.
                for (int i = 0; i < 10; i++)
                {
                    Slide slide = new Slide();
                    slide.Description = decriptions[i] == null ? string.Empty : decriptions[i].TextValue;
                    slide.Link = links[i] == null ? string.Empty : links[i].TextValue;
                    slide.Title = labels[i] == null ? string.Empty : labels[i].TextValue;
                    if (images[i] != null)
                    {
                        // The image record stores the file ID as text; the file must be among
                        // those loaded from the SKIN level in LoadSettings to be found.
                        SQLFile sqlFile = sqlFileSystem.GetFileByID(images[i].Guid);
                        if (sqlFile != null)
                        {
                            slide.Image = sqlFile.GetImageAsImage();
                            if (slide.Image != null)
                            {
                                slide.ImageSize = sqlFile.Size;
                                // The thumbnail's Tag here holds the original file name, but
                                // BindSlider later overwrites it with the slot index.
                                slide.Thumb = CreateThumbNailForListBox(slide.Image);
                                if (slide.Thumb != null)
                                    slide.Thumb.Tag = sqlFile.OriginalFileName;
                            }
                            // ImageGui is set even when the picture could not be decoded, so
                            // SaveSlider treats the slot as already stored and does not create a
                            // new file.
                            slide.ImageGui = sqlFile.ID;
                            // Path fallback order: the file's OriginalPath, then its
                            // OriginalFileName, then the Path kept on the image record.
                            slide.Path = sqlFile.OriginalPath;
                            if (string.IsNullOrEmpty(slide.Path))
                                slide.Path = sqlFile.OriginalFileName;
                        }
                        if (string.IsNullOrEmpty(slide.Path))
                            slide.Path = images[i].Path;
                    }

                    sStruct.Slides[i] = slide;
                }
            }

            return sStruct;
        }

        public void LoadSettings(DesignerInfrastructure infrastructure, LayoutModule.LayoutModule layoutModule)
        {
            // Must be called before SaveSlider, which relies on everything loaded here.
            _Infrastructure = infrastructure;
            UpdateGUI();
            _LayModule = layoutModule;
            _Schema = null;
            Skin defSkin = _LayModule.GetDefaultSkin(_LayModule.Core.ActiveProfile as Profile);
            if (defSkin != null)
                _DefSchema = defSkin.Schema;
            // The active skin's schema wins and the default skin's is the fallback; the label then
            // reads like "Current (Default)", with the default name added whenever a default skin
            // exists, even when both are the same.
            Skin skin = _LayModule.Core.ActiveSkin as Skin;
            if (skin != null)
                _Schema = skin.Schema;
            else
            {
                if (defSkin != null)
                    _Schema = defSkin.Schema;
            }
            if (_Schema != null)
            {
                lblSchema.Text = _Schema.Name;
            }
            else
                lblSchema.Text = string.Empty;
            if (_DefSchema != null)
                lblSchema.Text += " (" + _DefSchema.Name + ")";
            tagGroups = layoutModule.GetTagGroups(MainPageUI);
            if (tagGroups != null)
            {
                // Everything below runs only when both the tag group and its "Slider" tag exist;
                // otherwise the arrays stay null and the list stays unbound.
                sliderTag = (LayoutModule.Tag)tagGroups.Tags.FindTag("Slider");
                if (sliderTag != null)
                {
                    for (int i = 0; i < labels.Length; i++)
                    {
                        // Slot i uses 1-based names, so i = 0 reads "Slider1_label" and i = 9
                        // reads "Slider10_label".
                        labels[i] = layoutModule.GetUserText(string.Format("Slider{0}_label", i + 1));

                    }

                    for (int i = 0; i < decriptions.Length; i++)
                    {
                        decriptions[i] = layoutModule.GetUserText(string.Format("Slider{0}_description", i + 1));

                    }
                    for (int i = 0; i < links.Length; i++)
                    {
                        links[i] = layoutModule.GetUserText(string.Format("Slider{0}_link", i + 1));

                    }

                    // A fresh file system per call, with the SKIN level loaded so CreateSliderData
                    // can resolve the stored image IDs.
                    sqlFileSystem = new SQLFileSystem(infrastructure.DbEngine);
                    sqlFileSystem.LoadFilesFromLevel(SQLLevels.SKIN, 0);

                    for (int i = 0; i < images.Length; i++)
                    {
                        // May return null for a slot with no image record; SaveSlider creates one
                        // later if that slot gets a picture.
                        images[i] = layoutModule.GetImageFromDB(string.Format("Slider{0}", i + 1), LayoutModule.LayoutModule.EnumImageInheritance.AllUsageDescendants | LayoutModule.LayoutModule.EnumImageInheritance.Specials);

                    }

                    // Index 0 selects the first slot; with SlideCount 0 that slot has no list item
                    // and BindSlider shows the empty panel.
                    sliderStruct = CreateSliderData();

                    if (sliderStruct != null)
                        BindSlider(sliderStruct, 0);
                }
            }
        }

        private void BindSlider(SliderStruct slider, int selectedindex)
        {
            // Bounds are checked against the array length of 10, not against SlideCount, so an
            // index past the listed slides still binds that slot's Slide object.
            if (selectedindex > -1 && selectedindex < slider.Slides.Length)
            {
                Slide slide = slider.Slides[selectedindex];
                BindSlider(slider, slide);
            }
        }

        /// <summary>
        /// Scales the longer side to 100 px keeping the aspect ratio, keeps pictures already within
        /// 100 × 100 at their size, and centres the result on a white 100 × 100 bitmap. Example:
        /// 400 × 200 gives 100 × 50, drawn at (0, 25); 60 × 80 stays as is and is drawn at (20,
        /// 10). The caller owns the returned bitmap, and the intermediate thumbnail is disposed in
        /// finally.
        /// </summary>
        private Image CreateThumbNailForListBox(Image img)
        {

            Image thumb = null;
            int w = THUMB_SIZE;
            int h = THUMB_SIZE;
            if (img.Height <= THUMB_SIZE && img.Width <= THUMB_SIZE)
            {
                w = img.Width;
                h = img.Height;
            }
            else if (img.Width > img.Height)
                h = (int)(((float)img.Height / (float)img.Width) * 100.0);
            else
                w = (int)(((float)img.Width / (float)img.Height) * 100.0);
            thumb = img.GetThumbnailImage(w, h, null, IntPtr.Zero);
            try
            {
                // Half the free space on each axis centres the scaled picture; the differences are
                // never negative because both sides are at most THUMB_SIZE.
                float dif = THUMB_SIZE - thumb.Height;
                if (dif > 0) dif /= 2;
                float dif2 = THUMB_SIZE - thumb.Width;
                if (dif2 > 0) dif2 /= 2;
                Bitmap image = new Bitmap(THUMB_SIZE, THUMB_SIZE);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    using (SolidBrush siolidBrush = new SolidBrush(Color.White))
                    {                        
                        graphics.FillRectangle(siolidBrush, new Rectangle(0, 0, image.Width, image.Height));
                    }
                    graphics.DrawImage(thumb, dif2, dif, (float)thumb.Width, (float)thumb.Height);
                }
                return image;

            }
            finally
            {
                thumb.Dispose();
            }
        }

        private void BindSlider(SliderStruct slider, Slide selectedSlide)
        {
            // Rebuilds the whole list from sliderStruct. Events are locked so that text-changed
            // handlers fired by rebinding are ignored; selecting an item raises
            // SelectedIndexChanged, which reaches BindSlide through showSlide and nests the lock.
            lockEvents();

            try
            {

                // A property accepts only one binding, so old bindings are cleared before the
                // checkboxes are bound to the possibly new struct.
                chbSliderEnabled.DataBindings.Clear();
                chbAutomaticSlide.DataBindings.Clear();
                chbShowNavigation.DataBindings.Clear();

                chbSliderEnabled.DataBindings.Add("Checked", slider, "Enabled");
                chbAutomaticSlide.DataBindings.Add("Checked", slider, "Automatic");
                chbShowNavigation.DataBindings.Add("Checked", slider, "ShowNavigationtools");

                this.lvSlides.Items.Clear();


                this.imgList.Images.Clear();

                this.lvSlides.LargeImageList = this.imgList;

                // Image size is set before any image is added; the "noimage" entry is the fallback
                // key for slides without a thumbnail.
                imgList.ImageSize = new Size(THUMB_SIZE, THUMB_SIZE);
                imgList.Images.Add("noimage", Properties.Resources.noimage);

                imgList.ImageSize = new Size(THUMB_SIZE, THUMB_SIZE);
                // Provisional width of 150 px per slide, replaced below by the real item width
                // once items exist. The list does not scroll itself; pPictureView scrolls around
                // the widened list.
                lvSlides.Width = 150 * slider.SlideCount;
                int imgCount = slider.SlideCount;
                if (imgCount < 10) imgCount++;
                System.Drawing.Image firstImage = null;
                ListViewItem selItem = null;
                for (int i = 0; i < slider.SlideCount; i++)
                {
                    Slide slide = slider.Slides[i];
                    ListViewItem item = new ListViewItem();
                    item.Text = string.Empty;
                    lvSlides.Items.Add(item);


                    item.Text = slide.Title;
                    item.Tag = slide;
                    if (slide == selectedSlide)
                        selItem = item;
                    if (slide.Thumb != null)
                    {
                        string key = "slide" + i.ToString();
                        // Tag now holds the slot index, replacing the file name set in
                        // CreateSliderData.
                        slide.Thumb.Tag = i;
                        // Keys follow the slot index, e.g. "slide2" for the third slide, and are
                        // unique because imgList was cleared above.
                        imgList.Images.Add(key, slide.Thumb);
                        item.ImageKey = key;


                    }
                    else
                    {
                        item.ImageKey = "noimage";
                    }

                    firstImage = slide.Image;

                    // Warnings are computed without messages; with checkUrl set, a slide whose
                    // link is not yet checked may start an async HEAD check here. StateImageIndex
                    // 0 draws the single icon of stateImageList in lvSlides_DrawItem.
                    bool hasWarning = getHasWarnings(slide, true,false);
                    if (hasWarning)
                        item.StateImageIndex = 0;
                    else
                        item.StateImageIndex = -1;

                }

                if (lvSlides.Items.Count > 0)
                    lvSlides.Width = lvSlides.Items.Count * (lvSlides.Items[0].Bounds.Width + 2);
                // When selectedSlide is not listed, the first item is selected instead.
                if (selItem == null && lvSlides.Items.Count > 0)
                    selItem = lvSlides.Items[0];
                if (selItem != null)
                {
                    selItem.Selected = true;
                }

                // Called with selectedSlide itself, so the editors end on that slide (or are
                // cleared for null) whatever the selection handler bound.
                BindSlide(selectedSlide);

                // An empty list swaps the tabs for panelEmpty with its own add button.
                if (lvSlides.Items.Count == 0)
                {
                    panelEmpty.Visible = true;
                    tabControl1.Visible = false;
                }
                else
                {
                    panelEmpty.Visible = false;
                    tabControl1.Visible = true;
                }
            }
            finally
            {
                unlockEvents();
            }
        }

        private bool isValidUrl(string url)
        {
            Uri result;
            // Only absolute URIs pass: relative text or text without a scheme returns false.
            return Uri.TryCreate(url, UriKind.Absolute, out result);
        }

        /// <summary>
        /// Synchronous variant: returns true only for an HTTP protocol error or a failed name
        /// lookup; success, timeouts and any other exception count as the link existing.
        /// </summary>
        private bool checkUrlNotExists(string url)
        {
            try
            {
                using (MyClient req = new MyClient())
                {
                    req.HeadOnly = true;
                    // The body of a HEAD response is empty; only the absence of an exception
                    // matters here.
                    string b = req.DownloadString(url);
                }
                return false;
            }
            catch (System.Net.WebException webEx)
            {
                if (webEx.Status == System.Net.WebExceptionStatus.ProtocolError
                            || webEx.Status == System.Net.WebExceptionStatus.NameResolutionFailure)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts an asynchronous HEAD request for the slide's current link. An empty or malformed
        /// link makes new Uri throw, and a request made while the shared client is still busy
        /// throws NotSupportedException; both land in the catch blocks, so the slide stays
        /// unchecked and the next getHasWarnings with checkUrl tries again.
        /// </summary>
        private void invokeCheckUrlNotExists(Slide slide)
        {
            try
            {
                if (_myWebClient == null)
                {
                    _myWebClient = new MyClient();
                    _myWebClient.DownloadStringCompleted += client_DownloadStringCompleted;
                    
                }

                MyClient req = _myWebClient;

                req.HeadOnly = true;
                // The snapshot of slide and link rides along as UserState for
                // client_DownloadStringCompleted.
                req.DownloadStringAsync(new Uri(slide.Link), new SlideCheckUrl(slide,slide.Link));
            }
            catch (System.Net.WebException webEx)
            {
                if (webEx.Status == System.Net.WebExceptionStatus.ProtocolError
                            || webEx.Status == System.Net.WebExceptionStatus.NameResolutionFailure)
                {
                    return;
                }
            }
            catch (Exception e)
            {
            }
        }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs  e)
        {
            // WebClient raises this event on the thread that started the request, here the UI
            // thread, so controls can be touched directly.
            SlideCheckUrl checkUrl = e.UserState as SlideCheckUrl;
            if (checkUrl == null)
                return;
            // The link changed while the request was running; the result describes an old link and
            // is dropped.
            if (checkUrl.Url!=checkUrl.Slide.Link)
            {

            }
            else if (e.Error != null)
            {
                // Only a failed name lookup or an HTTP 404 marks the link unavailable; timeouts
                // and other status codes leave the slide unchecked, so a later check retries.
                bool unavail = false;
                if (e.Error is System.Net.WebException)
                {
                    System.Net.WebException webEx = e.Error as System.Net.WebException;
                    if (webEx.Status == System.Net.WebExceptionStatus.NameResolutionFailure)
                        unavail = true;
                    else if (webEx.Status == System.Net.WebExceptionStatus.ProtocolError)
                    {
                        if (webEx.Response != null)
                        {
                            if (webEx.Response is System.Net.HttpWebResponse)
                            {
                                if ((webEx.Response as System.Net.HttpWebResponse).StatusCode == System.Net.HttpStatusCode.NotFound)
                                    unavail = true;
                            }
                        }
                    }
                }
                if (unavail)
                {
                    // LinkChecked is set first so it records the current Link; LinkCheckFailed
                    // only counts while LinkChecked holds.
                    checkUrl.Slide.LinkChecked = true;
                    checkUrl.Slide.LinkCheckFailed = true;
                    markSlideAsLinkUnaccessible(checkUrl.Slide);
                }

            }
            else
            {
                checkUrl.Slide.LinkChecked = true;
                checkUrl.Slide.LinkCheckFailed = false;
                if (CurrentSlide == checkUrl.Slide)
                {
                    // Recomputed without messages and without a new network check; true means
                    // other warnings remain, so the panel is kept and the link-OK note is added,
                    // while false replaces everything with the slide-OK note.
                    bool ok = getHasWarnings(checkUrl.Slide,false ,false);
                    if (!ok)
                    {
                        warningPanel1.ClearAll();
                        warningPanel1.AddInfo(getText("SlideIsOK", string.Empty));
                    }
                    else
                        warningPanel1.AddInfo(getText("SlideLinkIsOK", string.Empty));
                }
                
            }
        }

        private void markSlideAsLinkUnaccessible(Slide slide)
        {
            // Puts the warning icon on the list item, if the slide is listed, and adds a weak
            // warning only when the slide is the one shown in the editors.
            int index = getSlideIndex(slide);
            if (index != -1)
            {
                lvSlides.Items[index].StateImageIndex=0;
            }
            if (slide == CurrentSlide)
            {
                addWarning("UnaccessibleLink", false);
            }
        }

        /// <summary>
        /// Metoda vraci, zda existuji v datech slidu nejake nesrovnalosti (varovani)
        /// </summary>
        private bool getHasWarnings(Slide slide,bool checkUrl,bool showMessages)
        {
            // Order of checks: no thumbnail gives a strong EmptyPicture warning and returns at
            // once; otherwise too-big and empty-link warnings are added, and the invalid-URL check
            // runs only if nothing was found yet. Example: a 1300 × 700 picture with an empty link
            // adds ImageIsTooBig and EmptyLink, skips InvalidLink and returns true.
            bool result = false;
            if (slide.Thumb != null)
            {
                

                if (!result && isImageTooBig(slide.Image))
                {
                    result = true;
                    if (showMessages)
                        addWarning("ImageIsTooBig", true);
                }

                if (string.IsNullOrEmpty(slide.Link))
                {
                    if (showMessages)
                        addWarning("EmptyLink", true);
                    result = true;
                }

                if (!result && !isValidUrl(slide.Link))
                {
                    result = true;
                    if (showMessages)
                        addWarning("InvalidLink", true);
                }

                // An unchecked link only starts the async request and adds nothing now; its
                // outcome arrives later through client_DownloadStringCompleted or
                // markSlideAsLinkUnaccessible.
                if (checkUrl)
                {
                    if (!slide.LinkChecked)
                        invokeCheckUrlNotExists(slide);
                    else
                    {
                        if (slide.LinkCheckFailed)
                        {
                            result = true;
                            if (showMessages)
                                addWarning("UnaccessibleLink", false);
                        }
                    }
                }
            }
            else
            {
                if (showMessages)
                    addWarning("EmptyPicture", true);
                return true;
            }


            // The too-small and size-mismatch checks run only when nothing else was found, so each
            // slide reports at most one of them.
            if (!result && isImageTooSmall(slide.Image))
            {
                result = true;
                if (showMessages)
                    addWarning("ImageIsTooSmall", false);
            }
            if (result)
                return result;

            // The first slot with a picture may be this slide itself, in which case both
            // differences are 0 and no mismatch is reported.
            Slide other = getFirstSlideWithImage();

            if (other != null && isImageOtherSized(other.Image, slide.Image))
            {                
                if(showMessages)
                    addWarning("ImageHasOtherSizeThenFirst", false);
                return true;
            }
            else
                return false;
        }

        private bool isImageTooBig(Image image)
        {
            // Limits are 1200 px wide or 800 px high: 1201 × 600 is too big, 1200 × 800 is not. A
            // null image is never too big.
            if (image != null && (image.Width > 1200 || image.Height > 800))
                return true;
            else
                return false;
        }

        private bool isImageTooSmall(Image image)
        {
            // Width below THUMB_SIZE (100 px) or height below 10 px counts as too small; a null
            // image does not.
            if (image != null && (image.Width < THUMB_SIZE || image.Height < 10))
                return true;
            else
                return false;
        }

        private bool isImageOtherSized(Image firstImage, Image image)
        {
            if (firstImage != null && image != null)
            {
                // Differences are relative to the first picture: first 1000 px wide and this one
                // 1250 px gives 0.25, above 0.2, so mismatched; 800 px gives exactly 0.2 and
                // passes.
                if (getRelativeDifference(image.Width, firstImage.Width) > 0.2)
                        return true;
                if (getRelativeDifference(image.Height, firstImage.Height) > 0.2)
                        return true;
            }
            return false;
        }

          
        /// <summary>
        /// metoda vraci rozdil dvou hodnot v relativnim vyjadreni
        /// </summary>
        private static double getRelativeDifference(double value1,double value2)
        {
            // Divides by value2, the reference dimension; double division by zero yields Infinity
            // (or NaN when both are zero) instead of throwing.
            return Math.Abs(value1 - value2) / value2;
        }

        private void pBox_DoubleClick(object sender, EventArgs e)
        {
        }

       

        private void pBox_Click(object sender, EventArgs e)
        {
            // Binds the Slide stored in the clicked PictureBox's Tag; any other Tag value is
            // ignored.
            PictureBox pb = sender as PictureBox;
            Slide slide = pb.Tag as Slide;
            if (slide != null)
            {
                BindSlide(pb.Tag as Slide);
            }
        }

        private void AddNewSlide()
        {
            // The new slide goes into slot SlideCount and the count is incremented, so this relies
            // on SlideCount staying below 10, which ShowSlideButtons enforces by disabling
            // btnAddSlide at ten items. Example: with 3 slides, slot 3 is replaced, the count
            // becomes 4 and index 3 is selected.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "obrázky|*.png;*.jpg;*.jpeg;*.gif";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string path = dlg.FileName;


                // Image.FromFile keeps the file open for as long as the image lives; ImageGui
                // stays Guid.Empty, so SaveSlider stores the picture on the next save.
                Image img = Image.FromFile(path);
                Slide newSlide = new Slide();
                newSlide.Image = img;
                newSlide.Thumb = CreateThumbNailForListBox(img);
                newSlide.Path = path;
                sliderStruct.Slides[sliderStruct.SlideCount] = newSlide;
                sliderStruct.SlideCount++;
                BindSlider(sliderStruct, sliderStruct.SlideCount - 1);
            }
        }

        private Slide getFirstSlideWithImage()
        {
            // Scans all ten slots, not only the first SlideCount; it relies on every slot holding
            // a Slide object, which CreateSliderData ensures.
            if (sliderStruct == null || sliderStruct.Slides == null)
                return null;
            for(int i=0;i<sliderStruct.Slides.Length;i++)
            {
                Slide slide = sliderStruct.Slides[i];
                if (slide.Image != null)
                    return slide;
            }
            return null;
        }

        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        static extern bool PathCompactPathEx([Out] StringBuilder pszOut, string szPath, int cchMax, int dwFlags);

        /// <summary>
        /// Asks the shell to compact the path to at most length characters and returns what it
        /// wrote into the StringBuilder.
        /// </summary>
        private static string PathShortener(string path, int length)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            PathCompactPathEx(sb, path, length, 0);
            return sb.ToString();
        }

        private static string PathShortener(string path)
        {
            // Keeps the root, the first two folders and the last two segments and replaces the
            // middle with "...". Example: C:\a\b\c\d\e\f.png becomes C:\a\b\...\e\f.png, while
            // C:\a\b\f.png has too few segments to match and is returned unchanged.
            if (Regex.IsMatch(path, @"^(\w+:|\\)(\\[^\\]+\\[^\\]+\\).*(\\[^\\]+\\[^\\]+)$"))
            {
                return Regex.Replace(
                  path,
                  @"^(\w+:|\\)(\\[^\\]+\\[^\\]+\\).*(\\[^\\]+\\[^\\]+)$",
                  @"$1$2...$3");
            }
            else
            {
                return path;
            }
        }
        private void BindSlide(Slide slide)
        {
            // Events are locked so TextChanged raised while rebinding the text boxes does not
            // reach the title and link handlers.
            lockEvents();
            try
            {
                CurrentSlide = slide;
                Slide firstSlide = getFirstSlideWithImage();
                // The panel is rebuilt from scratch for each bound slide.
                clearWarnings();
                if (CurrentSlide != null)
                {

                    pSlide.Enabled = true;
                    // The slot index is shown 1-based: index 2 with 5 slides reads "Slide 3/5"; a
                    // slide not in the array gives index -1 and reads "Slide 0/5".
                    int index = Array.IndexOf(sliderStruct.Slides, CurrentSlide);
                    avTitlePanel.Text = string.Format(getText("SlideTitle", "Slide {0}/{1}"), index + 1, sliderStruct.SlideCount); 
                    txSlideDescription.DataBindings.Clear();
                    txSlideLink.DataBindings.Clear();
                    txSlideTitle.DataBindings.Clear();

                    txSlideDescription.DataBindings.Add("Text", slide, "Description");
                    txSlideTitle.DataBindings.Add("Text", slide, "Title");
                    txSlideLink.DataBindings.Add("Text", slide, "Link");
                    
                    if (slide.Image == null)
                    {
                        lblImageSize.Text = "—";
                        lblImagePath.Text = "—";
                        pbSlide.Image = Properties.Resources.empty;
                    }
                    else
                    {
                        pbSlide.Image = slide.Image;
                        // Bytes to kilobytes, e.g. 153600 bytes gives 150.0.
                        float sizeInKilobyte = slide.ImageSize / 1024f;
                        lblImageSize.Text = slide.Image.Width.ToString() + " × " + slide.Image.Height.ToString() + " px, " + sizeInKilobyte.ToString("# ##0.0") + " kB";
                        lblImagePath.Text = PathShortener(slide.Path);
                    }

                    
                    // Return value is not needed here; with showMessages set the warnings go
                    // straight into warningPanel1, and with checkUrl set an unchecked link starts
                    // an async check.
                    getHasWarnings(slide,true,true);
                    // The OK note appears only when the link was confirmed reachable and no
                    // warning was added.
                    if (slide.LinkChecked && !slide.LinkCheckFailed && warningPanel1.Items.Count == 0)
                        warningPanel1.AddInfo(getText("SlideIsOK", ""));

                    warningPanel1.ShowFirst();

                }
                else
                {
                    pSlide.Enabled = false;
                    avTitlePanel.Text = string.Empty;
                    txSlideDescription.DataBindings.Clear();
                    txSlideLink.DataBindings.Clear();
                    txSlideTitle.DataBindings.Clear();
                    pbSlide.Image = null;
                }

                // With items present and a slide bound, the panel shows only when it holds
                // something; with items but no slide its visibility is left unchanged.
                if (lvSlides.Items.Count > 0 && slide !=null)
                    warningPanel1.Visible = warningPanel1.Items.Count > 0;
                else if (lvSlides.Items.Count == 0)
                    warningPanel1.Visible = false;
                ShowSlideButtons(slide);
            }
            finally
            {
                unlockEvents();
            }
        }

        private void clearWarnings()
        {
            warningPanel1.ClearAll();
        }

        /// <summary>
        /// prida varovani
        /// </summary>
        private void addWarning(string key, bool strong)
        {
            // Looks up "Warning." + key and falls back to the bare key, e.g. "EmptyLink", when no
            // translation exists.
            string msg = getText("Warning." + key, key);
            if (strong)
                warningPanel1.AddStrongWarning(msg);
            else
                warningPanel1.AddWarning(msg);
        }

        private int getSlideIndex(Slide slide)
        {
            // Compares the item's Tag by reference; returns -1 for null or for a slide that has no
            // list item.
            foreach (ListViewItem item in lvSlides.Items)
            {
                if (item.Tag == slide)
                    return item.Index;
            }
            return -1;
        }

        private void ShowSlideButtons(Slide slide)
        {
            int index = getSlideIndex(slide);
            btnDelete.Enabled = slide != null;
            // Ten items fill every slot of Slides, so adding is disabled at that count.
            btnAddSlide.Enabled = !(lvSlides.Items.Count == 10);
            if (slide != null)
            {
                // Previous and next are enabled by the slide's list position: with 4 items, index
                // 0 enables only next and index 3 only previous.
                btnShowPrev.Enabled = index > 0;
                btnShowNext.Enabled = index < lvSlides.Items.Count - 1;
            }
            else
            {
                btnShowPrev.Enabled = false;
                btnShowNext.Enabled = false;
            }
        }

        private void tbPictureView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
        private void pbSlide_Click(object sender, EventArgs e)
        {           
           // Clicking the preview chooses a new picture for the slide shown in the editors; null
           // is ignored by selectPictureForSlide.
           selectPictureForSlide(CurrentSlide);
        }


        private void selectPictureForSlide(Slide slide)
        {
            if (slide != null)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "obrázky|*.png;*.jpg;*.jpeg;*.gif";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string path = dlg.FileName;

                    System.IO.FileInfo fInfo = new System.IO.FileInfo(path);
                    
                    // Thumb is set to the full picture, which imgList scales to 100 × 100 when
                    // BindSlider adds it. ImageGui is reset so SaveSlider stores the new file, and
                    // ImageSize comes from the file length.
                    Image img = Image.FromFile(path);
                    slide.ImageSize = fInfo.Length;
                    slide.Image = img;
                    slide.Thumb = img;
                    slide.Path = path;
                    slide.ImageGui = Guid.Empty;
                    BindSlider(sliderStruct, slide);
                }
            }
        }

        const int LVM_FIRST = 0x1000;
        const int LVM_SCROLL = LVM_FIRST + 20;
        [DllImport("user32", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr Handle, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Method to scroll horizontally in a listview
        /// </summary>
        /// <param name="pixelsToScroll">positive values scroll right, negative values scroll left</param>
        /// <param name="ctrl">control to be scrolled</param>
        private void ScrollHorizontal(int pixelsToScroll, Control ctrl)
        {
            // Sends the list view scroll message with the pixel offset as the horizontal amount.
            SendMessage(ctrl.Handle, LVM_SCROLL, (IntPtr)pixelsToScroll, IntPtr.Zero);
        }

        /// <summary>
        /// Ensures all of the specified subitem of a specified item 
        /// are completely visible
        /// </summary>
        /// <param name="item">the item to ensure visible</param>
        /// <param name="subItemIndex">index of subitem to ensure visible</param>
        public void EnsureVisible(ListViewItem item, int subItemIndex)
        {
            // Items here have a single subitem, so only index 0 passes; a null item or a larger
            // index throws ArgumentException.
            if(item == null || subItemIndex > item.SubItems.Count - 1)
            {
                throw new ArgumentException();
            }

            Rectangle bounds = item.Bounds;
            // Item bounds are relative to lvSlides; adding its Left converts them into
            // pPictureView coordinates, which ScrollToRectangle compares against the panel's
            // scroll position.
            bounds.X = bounds.X + lvSlides.Left;

            
            ScrollToRectangle(bounds);
        }

        /// <summary>
        /// Scrolls a minimal amount to make a rectangle visible
        /// </summary>
        /// <param name="bounds">the rectangle to scroll into view</param>
        private void ScrollToRectangle(Rectangle bounds)
        {
            // The visible part of the panel runs from ClientRectangle.Left + scroll to
            // ClientRectangle.Right + scroll; an item starting left of it scrolls left by the
            // overlap, and one ending right of it scrolls right. Example: client width 500, scroll
            // 0 and an item spanning 520 to 630 scrolls the panel to 130.
            int itemRight = bounds.X + bounds.Width;

            Panel controler = lvSlides.Parent as Panel;
            Rectangle clientRectangle = controler.ClientRectangle;
            
            int horizontalScroll = controler.HorizontalScroll.Value;

            bool scrollLeft = bounds.X >= controler.ClientRectangle.Left + horizontalScroll;

            bool scrollRight = bounds.Right <= controler.ClientRectangle.Right + horizontalScroll;

            if (!scrollLeft)
            {
                int dif = (controler.ClientRectangle.Left + horizontalScroll) - bounds.X;
                
                // AutoScrollPosition is set with positive values even though its getter returns
                // them negated.
                controler.AutoScrollPosition = new System.Drawing.Point(horizontalScroll - dif, 0);
            }
            else if (!scrollRight)
            {
                int dif = bounds.Right - (controler.ClientRectangle.Right + horizontalScroll);
                controler.AutoScrollPosition = new System.Drawing.Point(horizontalScroll + dif, 0);
            }
        }

        private void lvSlides_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With a selection, the first selected item is shown; MultiSelect is off, so there is
            // at most one.
            if (lvSlides.SelectedItems.Count > 0)
            {
                showSlide(lvSlides.SelectedItems[0].Index);
            }
            else
            {
                if (_clickedAtItem != null)
                {
                    // A click on the list can empty the selection; re-adding the pressed item
                    // raises this handler again with a selection and shows that slide.
                    lvSlides.SelectedIndices.Add(_clickedAtItem.Index);
                }
                else
                {
                    // No selection and no pressed item unbinds the editors and disables both move
                    // buttons.
                    BindSlide(null);

                    btnMoveLeft.Enabled = false;
                    btnMoveRight.Enabled = false;
                }
            }
        }

        private void showSlide(int index)
        {
            // Out-of-range indices are ignored; otherwise the slide is bound, scrolled into view
            // and the move buttons follow its position.
            if (index >= 0 && index < lvSlides.Items.Count)
            {
                Slide oSlide = lvSlides.Items[index].Tag as Slide;
                BindSlide(oSlide);
                EnsureVisible(lvSlides.Items[index],0);
                btnMoveLeft.Enabled = index > 0;
                btnMoveRight.Enabled = index < lvSlides.Items.Count - 1;
            }
        }

        /// <summary>
        /// Mirrors the Win32 SCROLLINFO layout field for field; cbSize must hold the structure's
        /// size before the struct is passed to GetScrollInfo.
        /// </summary>
        private struct ScrollInfoStruct
        {
            public int cbSize;
            public int fMask;
            public int nMin;
            public int nMax;
            public int nPage;
            public int nPos;
            public int nTrackPos;

        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetScrollInfo(IntPtr hWnd, int n, ref ScrollInfoStruct lpScrollInfo);

        const int SB_LINEUP = 0;
        const int SB_LINELEFT = 0;
        const int SB_LINEDOWN = 1;
        const int SB_LINERIGHT = 1;
        const int SB_PAGEUP = 2;
        const int SB_PAGELEFT = 2;
        const int SB_PAGEDOWN = 3;
        const int SB_PAGERIGHT = 3;
        const int SB_THUMBPOSITION = 4;
        const int SB_THUMBTRACK = 5;
        const int SB_PAGETOP = 6;
        const int SB_LEFT = 6;
        const int SB_PAGEBOTTOM = 7;
        const int SB_RIGHT = 7;
        const int SB_ENDSCROLL = 8;
        const int SIF_TRACKPOS = 16;
        const int SIF_RANGE = 1;
        const int SIF_POS = 4;
        const int SIF_PAGE = 2;
        /// <summary>
        /// Combines range, page, position and track position: 1 | 2 | 4 | 16 = 23.
        /// </summary>
        const int SIF_ALL = SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS;
        

        private string getText(string key, string defValue)
        {
            if (_Infrastructure != null)
            {
                // Keys are prefixed with the control's Name, e.g. "Slider.SlideTitle"; without
                // infrastructure or with an empty translation the given default is returned.
                string result = _Infrastructure.LanguageManager.GetString(this.Name + "." + key);
                if (string.IsNullOrEmpty(result))
                    return defValue;
                else
                    return result;
            }
            else
                return defValue;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Only a slide that is actually listed can be deleted from here.
            int index = getSlideIndex(CurrentSlide);
            if (index >= 0)
            {
                Slide oSlide = CurrentSlide;
                deleteSlide(oSlide);
            }
        }

        private void deleteSlide(Slide slide)
        {
            // Asks for confirmation first; the parent form's caption is used as the dialog title.
            if (MessageBox.Show(getText("queryDeleteSelectedSlide", "Opravdu chcete smazat vybraný slide?"),
                ParentForm.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The position is taken before the slide is cleared and moved to the last slot by
                // ReorderSlide, so the remaining slides shift one place left and the cleared
                // object is saved as an empty slot.
                int pos = getSlideIndex(slide);
                slide.Clear();
                ReorderSlide(slide, 9);
                sliderStruct.SlideCount--;
                // Keeps the selection at the same position or on the new last slide: deleting
                // index 3 of 4 slides leaves 3 and selects index 2; deleting the only slide gives
                // -1, BindSlider(null) and the empty panel.
                if (pos >= sliderStruct.SlideCount)
                    pos = sliderStruct.SlideCount - 1;
                BindSlider(sliderStruct, pos < 0 ? null : sliderStruct.Slides[pos]);
            }
        }

        /// <summary>
        /// metoda přemístí selektovaný slide na určené místo (parametr position)
        /// </summary>
        private void ReorderSlide(Slide selectedSlide, int position)
        {
            // Removes the slide and inserts it at position in the shortened list, so the array
            // keeps ten entries. Example: moving A from [A, B, C, D] to 2 gives [B, C, A, D].
            List<Slide> temp = new List<Slide>();
            temp.AddRange(sliderStruct.Slides);
            temp.Remove(selectedSlide);
            temp.Insert(position, selectedSlide);
            for (int i = 0; i < sliderStruct.Slides.Length; i++)
            {
                sliderStruct.Slides[i] = temp[i];
            }
        }

        private void btnAddSlide_Click(object sender, EventArgs e)
        {
            AddNewSlide();
        }

        private void lvSlides_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts only drags whose data is this list's own selected-item collection, the type
            // ItemDrag passes to DoDragDrop.
            if (e.Data.GetDataPresent("System.Windows.Forms.ListView+SelectedListViewItemCollection", false) == true)
                e.Effect = DragDropEffects.Move;
        }

        private void lvSlides_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListView+SelectedListViewItemCollection", false))
            {
                Point cp = ((ListView)sender).PointToClient(new Point(e.X, e.Y));

                // GetItemAt can miss points inside an owner-drawn item, so the item bounds are
                // scanned as a fallback.
                ListViewItem dragToItem = lvSlides.GetItemAt(cp.X, cp.Y);
                if (dragToItem == null)
                    dragToItem = getItemAtPoint(cp);
                if (dragToItem != null)
                {
                    ListView.SelectedListViewItemCollection items = (ListView.SelectedListViewItemCollection)e.Data.GetData("System.Windows.Forms.ListView+SelectedListViewItemCollection");

                    if (items.Count > 0)
                    {
                        
                        Slide oSlide = items[0].Tag as Slide;                      
                        // The dragged slide takes the target item's index: dropping index 0 onto
                        // index 2 turns [A, B, C] into [B, C, A].
                        ReorderSlide(oSlide, dragToItem.Index);
                        BindSlider(sliderStruct, oSlide);
                    }
                    else
                    {
                        // An empty dragged collection falls back to moving the slide shown in the
                        // editors.
                        Slide oSlide = CurrentSlide;
                        ReorderSlide(oSlide, dragToItem.Index);
                        BindSlider(sliderStruct, oSlide);
                    }
                }
            }
        }

        private void lvSlides_ItemDrag(object sender, ItemDragEventArgs e)
        {
            Point cpos = Cursor.Position;
            Point clientCursorPos=lvSlides.PointToClient(cpos);
            int hscroll = (lvSlides.Parent as Panel).HorizontalScroll.Value;
            // A drag is not started if the panel scrolled since MouseDown, because
            // mouseDownPosition would then be stale.
            if (hscroll != mouseDownScrollPosition)
                return;
            // Movement of more than 2 px on either axis is required before a drag begins.
            if (Math.Abs(clientCursorPos.X - mouseDownPosition.X) > 2 || Math.Abs(clientCursorPos.Y - mouseDownPosition.Y) > 2)
            {
                // With nothing selected, the pressed item or else the current slide is selected so
                // DoDragDrop carries a non-empty collection.
                if (lvSlides.SelectedItems.Count == 0 )
                {
                    int index=0;
                    if (_clickedAtItem != null)
                        index = _clickedAtItem.Index;
                    else
                        index = getSlideIndex(CurrentSlide);
                    if (index != -1)
                        lvSlides.SelectedIndices.Add(index);
                }
                lvSlides.DoDragDrop(lvSlides.SelectedItems, DragDropEffects.Move);
                
            }
        }

        private void chbSliderEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when the data binding sets Checked during BindSlider; the editing areas
            // and warnings follow the checkbox.
            pSliderSettings.Enabled = chbSliderEnabled.Checked;
            pSlide.Enabled =  chbSliderEnabled.Checked;
            warningPanel1.Enabled = chbSliderEnabled.Checked;
        }

        private void lvSlides_DragOver(object sender, DragEventArgs e)
        {
            // Hover buttons would cover the insertion mark and do not follow the drag.
            hideHoveringButtons();

            e.Effect = DragDropEffects.Move;
            Point cp = lvSlides.PointToClient(new Point(e.X, e.Y));
            // NearestIndex returns -1 when no item is near, and assigning -1 below hides the mark.
            int index = lvSlides.InsertionMark.NearestIndex(cp);
            if (index > -1)
            {
                Rectangle itemBounds = lvSlides.GetItemRect(index);
                // Past the item's horizontal midpoint the mark is drawn after the item, otherwise
                // before it.
                if (cp.X > itemBounds.Left + (itemBounds.Width / 2))
                {
                    lvSlides.InsertionMark.AppearsAfterItem = true;
                }
                else
                {
                    lvSlides.InsertionMark.AppearsAfterItem = false;
                }
            }
            lvSlides.InsertionMark.Index = index;
        }

        private void btnMoveLeft_Click(object sender, EventArgs e)
        {
            if (CurrentSlide != null)
            {
                int index = getSlideIndex(CurrentSlide);
                if (index > 0)
                {
                    Slide oSlide = CurrentSlide;
                    // Removal then insertion at index - 1 swaps with the left neighbour: moving C
                    // from [A, B, C] gives [A, C, B].
                    ReorderSlide(oSlide, index - 1);
                    BindSlider(sliderStruct, oSlide);
                }
            }
        }

        private void btnMoveRight_Click(object sender, EventArgs e)
        {
            if (CurrentSlide != null)
            {
                int index = getSlideIndex(CurrentSlide);
                if (index < lvSlides.Items.Count - 1)
                {
                    Slide oSlide = CurrentSlide;
                    // After removal, inserting at index + 1 lands one place to the right: moving A
                    // from [A, B, C] gives [B, A, C].
                    ReorderSlide(oSlide, index + 1);
                    BindSlider(sliderStruct, oSlide);
                }
            }
        }

       

        private void avTitlePanel_MouseEnter(object sender, EventArgs e)
        {
            // MouseEnter and MouseHover both show the buttons; avTitlePanel_MouseLeave hides them.
            showPrevNextButtons();            
        }

        private void showPrevNextButtons()
        {
            btnShowNext.Visible = true;
            btnShowPrev.Visible = true;
        }

        private void hidePrevNextButtons()
        {
            btnShowNext.Visible = false;
            btnShowPrev.Visible = false;
        }

        private void btnShowPrev_Click(object sender, EventArgs e)
        {
            int index = getSlideIndex(CurrentSlide);
            if (index > 0)
            {
                int newIndex=index-1;
                
                // Clearing first raises SelectedIndexChanged with no selection before Add selects
                // the neighbour, which then shows it through showSlide.
                lvSlides.SelectedIndices.Clear();                
                lvSlides.SelectedIndices.Add(newIndex);
            }

        }

        private void btnShowNext_Click(object sender, EventArgs e)
        {
            int index = getSlideIndex(CurrentSlide);
            if (index>=0  && index <  lvSlides.Items.Count -1)
            {
                int newIndex = index+1;

                lvSlides.SelectedIndices.Clear();
                lvSlides.SelectedIndices.Add(newIndex);
            }
        }
       
        private void lvSlides_MouseHover(object sender, EventArgs e)
        {
        }

        private void showHoveringButtons(ListViewItem item)
        {

            // Repositions only when the buttons are hidden or belong to another slide, so repeated
            // hover events over the same item do nothing.
            if (!btnHoverSelectImage.Visible || btnHoverSelectImage.Tag != item.Tag)
            {
                hoverTimer.Stop();
                if (btnHoverSelectImage.Visible)
                {
                    int index = getSlideIndex(btnHoverSelectImage.Tag as Slide);
                    if (index != -1)
                    {
                        // The previous item is redrawn to drop its hover frame, which
                        // lvSlides_DrawItem draws only for the slide in btnHoverSelectImage.Tag.
                        lvSlides.Invalidate(lvSlides.Items[index].Bounds);
                        
                    }
                }
                Rectangle bounds = item.Bounds;
                Point pos = item.Position;

                Point screenPos = lvSlides.PointToScreen(pos);
                Point clientPos = pPictureView.PointToClient(screenPos);



                ScrollInfoStruct si = new ScrollInfoStruct();
                si.fMask = SIF_ALL;
                si.cbSize = Marshal.SizeOf(si);
                // AutoScrollPosition.X is negative when scrolled, hence Abs to get the offset.
                int scrollOffset = Math.Abs((lvSlides.Parent as Panel).AutoScrollPosition.X);
                // Places both buttons at the item's top-right: item at X 7 and 110 px wide with 21
                // px buttons and no scroll gives 7 + 110 - 21 - 21 - 0 - 14 = 61, and the delete
                // button follows at 82.
                btnHoverSelectImage.Left = pos.X + bounds.Width - btnHoverSelectImage.Width - btnHoverDeleteImage.Width - scrollOffset - 14;
                btnHoverSelectImage.Top = bounds.Top + 4;

                btnHoverDeleteImage.Left = btnHoverSelectImage.Right;
                btnHoverDeleteImage.Top = btnHoverSelectImage.Top;

                // The Tags tell the click handlers and lvSlides_DrawItem which slide the buttons
                // belong to.
                btnHoverSelectImage.Tag = item.Tag;
                btnHoverDeleteImage.Tag = item.Tag;

                btnHoverSelectImage.Visible = true;
                btnHoverDeleteImage.Visible = true;

                item.ListView.Invalidate(item.Bounds);
            }
        }

        private void lvSlides_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            showHoveringButtons(e.Item);
        }

        private void hideHoveringButtons()
        {
            // The Tag is kept, so the previously hovered item can be redrawn without its hover
            // frame.
            btnHoverSelectImage.Visible = false;
            btnHoverDeleteImage.Visible = false;
            int index = getSlideIndex(btnHoverSelectImage.Tag as Slide);
            if (index != -1)
            {
                lvSlides.Invalidate(lvSlides.Items[index].Bounds);
            }
        }

        private void hideHoveringButtons(int timeout)
        {
            // Restarting the timer makes the delay count from the last call; the tick hides the
            // buttons once.
            hoverTimer.Stop();
            hoverTimer.Interval = timeout;
            hoverTimer.Start();
        }

        private void lvSlides_Leave(object sender, EventArgs e)
        {
            // Focus moving to one of the hover buttons must not hide them before their Click runs.
            if (this.ActiveControl != btnHoverDeleteImage && this.ActiveControl != btnHoverSelectImage)
                hideHoveringButtons();
        }

        private void lvSlides_MouseLeave(object sender, EventArgs e)
        {
            _clickedAtItem = null;
            bool hide = false;

            
            Point cPos = Cursor.Position;
            Point clientPos = pPictureView.PointToClient(cPos);
            
            // The hover buttons lie over the list inside pPictureView, so moving onto them fires
            // MouseLeave; in that case they stay, otherwise they hide after THUMB_SIZE
            // milliseconds.
            hide = btnHoverDeleteImage.Bounds.Contains(clientPos) || btnHoverSelectImage.Bounds.Contains(clientPos);
            if (!hide)
                hideHoveringButtons(THUMB_SIZE);
        }

        private void hoverTimer_Tick(object sender, EventArgs e)
        {
            hoverTimer.Stop();
            hideHoveringButtons();
        }

        private void btnHoverDeleteImage_Click(object sender, EventArgs e)
        {
            // Deleting through the hover button needs at least two slides, so the last slide
            // cannot be removed this way.
            if (sliderStruct.SlideCount > 1)
            {
                deleteSlide(btnHoverDeleteImage.Tag as Slide);
                hideHoveringButtons();
            }
        }

        private void btnHoverSelectImage_Click(object sender, EventArgs e)
        {
            selectPictureForSlide(btnHoverSelectImage.Tag as Slide);            
            hideHoveringButtons();
        }

        private void avTitlePanel_MouseHover(object sender, EventArgs e)
        {
            showPrevNextButtons();            
        }

        private void avTitlePanel_MouseLeave(object sender, EventArgs e)
        {
            bool hide = false;
            Point cPos = Cursor.Position;
            Point ctrlPos = avTitlePanel.PointToClient(cPos);
            // Moving onto a child button raises MouseLeave on the title panel, so the buttons stay
            // while the cursor is over either of them.
            hide=btnShowNext.Bounds.Contains(ctrlPos)||btnShowPrev.Bounds.Contains(ctrlPos);                
            if (!hide )
                hidePrevNextButtons();
        }

        private void panelEmpty_Resize(object sender, EventArgs e)
        {
            // Keeps the empty-state add button horizontally centred; the integer division may
            // leave it one pixel left of centre.
            btnAddSlide2.Left = (panelEmpty.ClientSize.Width - btnAddSlide2.Width) / 2;
        }

        private void txSlideTitle_TextChanged(object sender, EventArgs e)
        {
            // Skipped while binding; otherwise the list caption follows each keystroke, while the
            // slide's Title comes from the text box's data binding.
            if (eventsLocked())
                return;
            int index = getSlideIndex(CurrentSlide);
            if (index != -1)
            {
                lvSlides.Items[index].Text = txSlideTitle.Text;
            }
        }

        private void txSlideLink_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked())
                return;
            int index = getSlideIndex(CurrentSlide);
            if (index != -1)
            {
                // Link is set directly so warnings reflect every keystroke; the change also makes
                // LinkChecked false, so getHasWarnings requests a new HEAD check.
                string url = txSlideLink.Text;
                CurrentSlide.Link = url;
                bool hasWarnings = getHasWarnings(CurrentSlide, true,true);
                if (hasWarnings)
                {
                    lvSlides.Items[index].StateImageIndex = 0;
                }
                else
                    lvSlides.Items[index].StateImageIndex = -1;
                
            }
        }

        /// <summary>
        /// Owner-draws one slide: background, the centred thumbnail, a hover frame, the caption
        /// under the image, a dotted focus frame, the 1-based number at top-left, the warning icon
        /// beneath it and an outer frame.
        /// </summary>
        private void lvSlides_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
           
            int w = e.Item.Bounds.Width;

            int h = 100;
            e.DrawBackground();

            bool selected = (e.State & ListViewItemStates.Selected) == ListViewItemStates.Selected;
            bool focused = (e.State & ListViewItemStates.Focused) == ListViewItemStates.Focused;

            bool f = lvSlides.Focused;

            bool hover = btnHoverSelectImage.Visible && btnHoverSelectImage.Tag==e.Item.Tag;
            Rectangle rec = new Rectangle(e.Bounds.Location, e.Bounds.Size);
            // The drawing rectangle spans the list's client height minus 6 px and is shrunk by one
            // pixel on each side.
            rec.Height = lvSlides.ClientSize.Height- 6;
            rec.Inflate(-1, -1);

            // The image is centred horizontally in the item: item X 0 and width 110 with 100 px
            // images starts at 5.
            Rectangle imgRec = new Rectangle(
                new Point(e.Item.Bounds.X + e.Item.Bounds.Width / 2 - e.Item.ImageList.ImageSize.Width / 2,
                rec.Y + 1), e.Item.ImageList.ImageSize);

            // Assigning ImageKey sets ImageIndex to -1, so items built by BindSlider normally take
            // the ImageKey branch.
            if (e.Item.ImageIndex != -1 && e.Item.ImageList != null && e.Item.ImageIndex < e.Item.ImageList.Images.Count)
            {
                e.Graphics.DrawImageUnscaledAndClipped(e.Item.ImageList.Images[e.Item.ImageIndex], imgRec);
            }
            else if (!string.IsNullOrEmpty(e.Item.ImageKey) && e.Item.ImageList != null)
            {
                Image img = e.Item.ImageList.Images[e.Item.ImageKey];
                if (img != null)
                    e.Graphics.DrawImageUnscaledAndClipped(img, imgRec);
                else
                { //obrazek je prazdno
                }
                int index = e.Item.ImageList.Images.IndexOfKey(e.Item.ImageKey);
            }
            else
            { //obrazek je prazdno
            }

            if (hover)
            {
                e.Graphics.DrawRectangle(SystemPens.ControlLight, imgRec);
            }

            StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap);
            SizeF textSize = e.Graphics.MeasureString(e.Item.Text, lvSlides.Font, rec.Width - 2, fmt);
            float x =0f + rec.Left + rec.Width / 2 - textSize.Width / 2;
            // The caption starts 2 px below the 100 px image row.
            float y = e.Bounds.Top + h + 2;
            RectangleF re = new RectangleF(x, y, textSize.Width + 4, textSize.Height + 2);
            Rectangle teReD = new Rectangle((int)(re.X), (int)(re.Y), (int)(re.Width), (int)(re.Height));
            teReD.Inflate(2, 0);
            if (e.Item.Selected)
            {
                // A selected caption is highlighted only while the list has focus and drawn in a
                // lighter colour otherwise.
                Color bgr = f ? SystemColors.Highlight : SystemColors.ControlLight;
                using (SolidBrush siolidBrush = new SolidBrush(bgr))
                {
                    e.Graphics.FillRectangle(siolidBrush, re);
                }
            }

            TextFormatFlags tflags = TextFormatFlags.HorizontalCenter | TextFormatFlags.WordEllipsis;
            Color col = lvSlides.ForeColor;
            if (e.Item.Selected & f)
                col = SystemColors.HighlightText;
            TextRenderer.DrawText(e.Graphics, e.Item.Text, lvSlides.Font, teReD, col, tflags);

            if ((e.State & ListViewItemStates.Focused) == ListViewItemStates.Focused)
            {
                Rectangle rec2 = new Rectangle(rec.Location, rec.Size);
                rec2.Inflate(-1,-1);
                using (Pen pen = new Pen(Color.DarkGray, 1))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    e.Graphics.DrawRectangle(pen, rec2);
                }
            }

            int popStringX = e.Bounds.X+2;
            int popStringY = e.Bounds.Y + 2;
            using (SolidBrush s2 = new SolidBrush(lvSlides.ForeColor))
            {
                // Numbers are 1-based, so the first item shows "1.".
                e.Graphics.DrawString((e.ItemIndex+1).ToString() + ".", lvSlides.Font, s2, popStringX, popStringY);


            }

            //ikona stavu
            if (e.Item.StateImageIndex!=-1)
            {
                int stateLeft = popStringX;
                SizeF oneCharHeight = e.Graphics.MeasureString("Á", lvSlides.Font);
                // The warning icon sits one text line plus 4 px below the number.
                int stateTop = popStringY + (int)Math.Round(oneCharHeight.Height) +4;
                e.Graphics.DrawImageUnscaled(e.Item.ListView.StateImageList.Images[e.Item.StateImageIndex], stateLeft, stateTop);
            }

            if (hover || e.Item.Selected)
                e.Graphics.DrawRectangle(SystemPens.Highlight, rec);
            else
                e.Graphics.DrawRectangle(SystemPens.ControlLight, rec);
        }

        private void lvSlides_MouseClick(object sender, MouseEventArgs e)
        {
            // Selects the item under the cursor when a click lands on an unselected one, using the
            // same bounds fallback as DragDrop.
            ListViewItem item = lvSlides.GetItemAt(e.Location.X, e.Location.Y);
            if(item==null)
                item = getItemAtPoint(e.Location);

            if (item != null)
            {
                if (!item.Selected)
                {
                    lvSlides.SelectedItems.Clear();
                    lvSlides.SelectedIndices.Add(item.Index);
                    item.Selected = true;
                    item.Focused = true;
                }
            }
        }

        private void lvSlides_ItemActivate(object sender, EventArgs e)
        {
        }

        private ListViewItem getItemAtPoint(Point location)
        {
            // Linear scan of item bounds, used where GetItemAt returns null.
            foreach (ListViewItem item in lvSlides.Items)
            {
                if (item.Bounds.Contains(location))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Panel scroll value at MouseDown; lvSlides_ItemDrag cancels the drag when it differs.
        /// </summary>
        int mouseDownScrollPosition = 0;
        

        private void lvSlides_MouseDown(object sender, MouseEventArgs e)
        {            
            // Position and scroll are recorded before anything else so ItemDrag can measure
            // movement from the press.
            mouseDownPosition = e.Location;
            mouseDownScrollPosition = (lvSlides.Parent as Panel).HorizontalScroll.Value;
            ListViewItem item = lvSlides.GetItemAt(e.Location.X, e.Location.Y);
            if (item == null)
                item = getItemAtPoint(e.Location);
            if (item != null)
            {
                _clickedAtItem = item;
                // An unselected item is selected at once on press, hover buttons first hidden and
                // then shown for it, so a drag or click acts on the pressed slide.
                if (!item.Selected)
                {
                    hideHoveringButtons();
                    lvSlides.SelectedItems.Clear();
                    lvSlides.SelectedIndices.Add(item.Index);
                    item.Selected = true;
                    item.Focused = true;
                    showHoveringButtons(item);
                }
            }
        }

        private void lvSlides_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the press, so an emptied selection is no longer restored to this item.
            _clickedAtItem = null;
        }

        private void pbSlide_Paint(object sender, PaintEventArgs e)
        {
            // The background is filled first because this handler draws the picture itself.
            using (SolidBrush b2 = new SolidBrush(pbSlide.BackColor))
            {
                e.Graphics.FillRectangle(b2, e.ClipRectangle);
            }
            PictureBox pb = (sender as PictureBox);
            Rectangle imageRect = pb.ClientRectangle;
            if (pbSlide.Image != null)
            {
                Image img = pbSlide.Image;
                // Pictures that fit are drawn unscaled and centred in the clip rectangle.
                if (img.Width <= imageRect.Width && img.Height <= imageRect.Height)
                {
                    Rectangle crec;
                    crec = new Rectangle();
                    crec.X = e.ClipRectangle.X + e.ClipRectangle.Width / 2 - img.Width / 2;
                    crec.Width = img.Width;
                    crec.Y = e.ClipRectangle.Y + e.ClipRectangle.Height / 2 - img.Height / 2;
                    crec.Height = img.Height;
                    e.Graphics.DrawImageUnscaled(img, crec);
                }
                else
                {
                    int h, w;
                    // Larger pictures are fitted keeping the aspect ratio: 1000 × 500 in a 510 ×
                    // 114 box gives 510 × 255, too high, so 228 × 114.
                    float aspect = (float)img.Width / (float)img.Height;
                    w = imageRect.Width;
                    h = (int)Math.Round(w / aspect);
                    if (h > imageRect.Height)
                    {
                        h = imageRect.Height;
                        w = (int)Math.Round(aspect * h);
                    }

                    Rectangle crec;
                    crec = new Rectangle();
                    crec.X = e.ClipRectangle.X + e.ClipRectangle.Width / 2 - w / 2;
                    crec.Width = w;
                    crec.Y = e.ClipRectangle.Y + e.ClipRectangle.Height / 2 - h / 2;
                    crec.Height = h;
                    e.Graphics.DrawImage(pbSlide.Image, crec);


                }
            }
        }

        private void pImageInfo_VisibleChanged(object sender, EventArgs e)
        {
            // The info button and the info panel are never visible together: closing the panel
            // shows the button and the button reopens the panel.
            btnShowInfo.Visible = !pImageInfo.Visible;
        }

        private void btnShowInfo_Click(object sender, EventArgs e)
        {
            pImageInfo.Visible = true;
        }

        private void btnCloseInfo_Click(object sender, EventArgs e)
        {
            pImageInfo.Visible = false;
        }

    }
}
