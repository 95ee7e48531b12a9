/*
 * Shows one image in a modeless window with zooming and a status line. The image sits in a
 * StretchImage picture box inside an auto-scrolling panel. Every zoom change goes through the Zoom
 * setter, which clamps the value and calls placeImage to resize and center the picture box.
 * Setting Image fits it to the window, and OnShown fits it again once the panel has its real size.
 * Callers set ImageName, ImageSize and Infrastructure, then call UpdateGUI to localize the window
 * and fill the status line; the form disposes the image when it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.ImageViewer
{
    /// <summary>
    /// Nemodalni prohlizec obrazku: obrazek v posuvne plose s priblizenim (tlacitka, Ctrl + kolecko
    /// mysi), prizpusobenim oknu a skutecnou velikosti; ve stavovem radku nazev, rozmery a velikost
    /// souboru. Otevira se prizpusobeny oknu (mensi obrazek ve skutecne velikosti).
    /// </summary>
    public class ImageViewerForm : Form
    {
        /// <summary>
        /// Krok priblizeni a jeho meze
        /// </summary>
        private const double ZOOM_STEP = 1.25;
        /// <summary>
        /// Zoom is clamped between these bounds: fourteen ZoomOut steps from 1 give about 0.044,
        /// which is raised to 0.05, and thirteen ZoomIn steps give about 18.2, which is lowered to
        /// 16.
        /// </summary>
        private const double MIN_ZOOM = 0.05;
        private const double MAX_ZOOM = 16;

        private Image image;
        private double zoom = 1;
        private readonly ToolStrip toolStrip;
        private readonly ToolStripButton tsZoomIn;
        private readonly ToolStripButton tsZoomOut;
        private readonly ToolStripButton tsFitToWindow;
        private readonly ToolStripButton tsActualSize;
        private readonly ToolStripLabel tsZoom;
        private readonly StatusStrip statusStrip;
        private readonly ToolStripStatusLabel lblInfo;
        private readonly Panel pnlImage;
        private readonly PictureBox pictureBox;

        public ImageViewerForm()
        {
            Name = "ImageViewerForm";
            Text = "Obrázek";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;
            // KeyPreview lets OnKeyDown see Escape and plus/minus even while a child control has
            // focus.
            KeyPreview = true;

            tsZoomIn = new ToolStripButton("Zvětšit") { Name = "tsZoomIn" };
            tsZoomOut = new ToolStripButton("Zmenšit") { Name = "tsZoomOut" };
            tsFitToWindow = new ToolStripButton("Přizpůsobit oknu") { Name = "tsFitToWindow" };
            tsActualSize = new ToolStripButton("Skutečná velikost") { Name = "tsActualSize" };
            tsZoom = new ToolStripLabel { Name = "tsZoom", Alignment = ToolStripItemAlignment.Right };
            tsZoomIn.Click += delegate { ZoomIn(); };
            tsZoomOut.Click += delegate { ZoomOut(); };
            tsFitToWindow.Click += delegate { FitToWindow(); };
            tsActualSize.Click += delegate { Zoom = 1; };
            toolStrip = new ToolStrip(tsZoomIn, tsZoomOut, new ToolStripSeparator(), tsFitToWindow, tsActualSize, tsZoom) { Name = "toolStrip", GripStyle = ToolStripGripStyle.Hidden };

            lblInfo = new ToolStripStatusLabel { Name = "lblInfo", Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            statusStrip = new StatusStrip { Name = "statusStrip" };
            statusStrip.Items.Add(lblInfo);

            // With StretchImage, the picture box size alone sets the displayed scale.
            pictureBox = new PictureBox { Name = "pictureBox", SizeMode = PictureBoxSizeMode.StretchImage, Location = Point.Empty };
            pnlImage = new Panel { Name = "pnlImage", Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.ControlDark };
            pnlImage.Controls.Add(pictureBox);
            // Resizing the panel recenters the picture without changing the zoom.
            pnlImage.Resize += delegate { placeImage(); };
            // The handler is hooked on both the panel and the picture box, so Ctrl+wheel zooms
            // whichever of them gets the event.
            pnlImage.MouseWheel += pnlImage_MouseWheel;
            pictureBox.MouseWheel += pnlImage_MouseWheel;

            // The filling panel is added first, so the strips added after it are docked first and
            // the panel takes only the space left between them.
            Controls.Add(pnlImage);
            Controls.Add(statusStrip);
            Controls.Add(toolStrip);
        }

        #region Properties

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                pictureBox.Image = value;
                // Fits immediately; before the form is shown the panel size may not be final,
                // which OnShown makes up for.
                FitToWindow();
            }
        }

        /// <summary>
        /// Nazev obrazku (titulek okna)
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        /// Velikost souboru obrazku jako text
        /// </summary>
        public string ImageSize { get; set; }

        public DesignerInfrastructure Infrastructure { get; set; }

        /// <summary>
        /// Meritko zobrazeni (1 = skutecna velikost), omezene na 5 % az 1600 %
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                // For example, 20 becomes 16 and 0.01 becomes 0.05; every change resizes and
                // recenters the picture.
                zoom = Math.Max(MIN_ZOOM, Math.Min(MAX_ZOOM, value));
                placeImage();
            }
        }

        #endregion

        /// <summary>
        /// Prelozi texty okna a vypise udaje o obrazku
        /// </summary>
        public void UpdateGUI()
        {
            // Localization runs only when an infrastructure has been set.
            if (Infrastructure != null)
                Infrastructure.LanguageManager.LocalizeControl(this);
            if (!string.IsNullOrEmpty(ImageName))
                Text = ImageName;
            string info = ImageName;
            if (image != null)
            {
                // Falls back to the built-in format when no infrastructure is set or the language
                // text is empty; ImageName "a.png", an 800x600 image and ImageSize "12 kB" give
                // "a.png - 800x600 pixelů, 12 kB".
                string format = Infrastructure != null ? Infrastructure.LanguageManager.GetString(551) : string.Empty;
                if (string.IsNullOrEmpty(format))
                    format = "{0}x{1} pixelů, {2}";
                info = (string.IsNullOrEmpty(info) ? string.Empty : info + " - ") + string.Format(format, image.Width, image.Height, ImageSize);
            }
            lblInfo.Text = info;
            ThemeColorManager.ThemeForm(this);
        }

        public void ZoomIn()
        {
            Zoom = zoom * ZOOM_STEP;
        }

        public void ZoomOut()
        {
            Zoom = zoom / ZOOM_STEP;
        }

        /// <summary>
        /// Cely obrazek do okna; mensi obrazek se nezvetsuje
        /// </summary>
        public void FitToWindow()
        {
            // With no image or a zero dimension, the division below would be by zero, so the zoom
            // is reset to 1 instead.
            if (image == null || image.Width == 0 || image.Height == 0)
            {
                Zoom = 1;
                return;
            }
            Size area = pnlImage.ClientSize;
            // For example, 1600x1200 in a 400x300 area gives min(0.25, 0.25) = 0.25, while 200x100
            // gives min(2, 3) = 2, which is capped to 1.
            Zoom = Math.Min(1, Math.Min((double)area.Width / image.Width, (double)area.Height / image.Height));
        }

        /// <summary>
        /// Nastavi velikost obrazku podle meritka; mensi nez plocha se vystredi
        /// </summary>
        private void placeImage()
        {
            // The zoom label is updated even when there is no image.
            tsZoom.Text = Math.Round(zoom * 100) + " %";
            if (image == null)
                return;
            // Each side is at least 1 px: a 10x10 image at 0.05 gives 0.5, which Math.Round turns
            // into 0, so 1 is used.
            Size size = new Size(Math.Max(1, (int)Math.Round(image.Width * zoom)), Math.Max(1, (int)Math.Round(image.Height * zoom)));
            Size area = pnlImage.ClientSize;
            // Horizontally, an area of 400 and a picture of 200 give x = 100, and a picture wider
            // than the area starts at 0; AutoScrollPosition is zero or negative, so adding it
            // keeps the picture at the current scroll offset.
            pictureBox.Bounds = new Rectangle(
                Math.Max(0, (area.Width - size.Width) / 2) + pnlImage.AutoScrollPosition.X,
                Math.Max(0, (area.Height - size.Height) / 2) + pnlImage.AutoScrollPosition.Y,
                size.Width, size.Height);
        }

        private void pnlImage_MouseWheel(object sender, MouseEventArgs e)
        {
            // Without Ctrl the handler does nothing; a positive delta zooms in, a negative one
            // zooms out, and zero is ignored.
            if ((ModifierKeys & Keys.Control) != Keys.Control)
                return;
            if (e.Delta > 0)
                ZoomIn();
            else if (e.Delta < 0)
                ZoomOut();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // plocha obrazku ma konecnou velikost az po zobrazeni okna
            FitToWindow();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Both the numeric keypad and the main keyboard plus and minus keys zoom.
            if (e.KeyCode == Keys.Escape)
                Close();
            else if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus)
                ZoomIn();
            else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus)
                ZoomOut();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // obrazek patri prohlizeci (ImageViewerHelper ho predava)
            pictureBox.Image = null;
            // The picture box is detached first, so it never holds a disposed image.
            if (image != null)
                image.Dispose();
            base.OnFormClosed(e);
        }
    }
}
