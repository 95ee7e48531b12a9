/*
 * Renders an IParcel and its placed packets into a Bitmap, either as an oblique pseudo-3D view
 * (SPACE) or as a flat projection chosen by ViewType. Setters call PrepareView. While suspended it
 * only records the request; otherwise it rebuilds _shownPackets when asked (visible packets in
 * absolute coordinates, sorted back to front) and repaints through PrepareView3D. Every coordinate
 * passes through SpaceToView, which reads the shared zoom and view-center fields. The
 * _shownPackets order also drives hit testing and playback. ViewWidth and ViewHeight must be
 * non-zero before anything is drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ParcelFiller.ParcelInterfaces;
using Quaretix.InShop.Misc.Drawing;

namespace ParcelFiller.ParcelViewer
{
    /// <summary>
    /// konstruuje bitmapu, která znázorňuje rozmístění krabic v zásilce ParcelbyType
    /// </summary>
    public partial class ParcelVisualizer
    {
        /// <summary>
        /// Raised whenever prepareView rebuilds _shownPackets, and again by each Show* setter after
        /// its PrepareView call, so a toggle made while not suspended raises it twice.
        /// </summary>
        public event EventHandler ShownPacketsChanged;
        /// <summary>
        /// Raised through RaiseSelectionChanged, which checks for subscribers before invoking.
        /// </summary>
        public event EventHandler SelectionChanged;
        /// <summary>
        /// Raised at the end of PrepareView3D after the new bitmap is stored in _Image, so handlers
        /// calling GetBitmap get the fresh image; not raised when a zero view size skips drawing.
        /// </summary>
        public event EventHandler OnImageUpdated;

        public ParcelVisualizer()
        { 
        }

        /// <summary>
        /// Last rendered bitmap; stays null until a render runs with non-zero ViewWidth and
        /// ViewHeight, and each render replaces it with a new Bitmap.
        /// </summary>
        private Bitmap _Image = null;
        private float _viewWidth = 0;
        private float _viewHeight = 0;
        /// <summary>
        /// Screen position that SpaceToView maps the parcel's reference corner to; recomputed only
        /// by SetViewCenter from the view size, the default shift and the user shift.
        /// </summary>
        private PointF _viewCenter;
        /// <summary>
        /// Set when PrepareView is called while suspended, and cleared only at the end of a
        /// completed PrepareView3D; Resume checks it to decide whether to render.
        /// </summary>
        private bool _prepareViewRequested = false;
        /// <summary>
        /// Set when any deferred request asked for a list rebuild; cleared only when prepareView
        /// actually rebuilds _shownPackets.
        /// </summary>
        private bool _prepareViewWithListRequested = false;
        /// <summary>
        /// Nesting depth of Suspend calls; rendering is deferred while it is above zero, so every
        /// Suspend needs a matching Resume.
        /// </summary>
        private int _suspendCounter = 0;

        private IParcel _Parcel = null;
        /// <summary>
        /// Set/Get Parcel
        /// </summary>
        public IParcel Parcel
        {
            get { return _Parcel; }
            set
            {
                // Order matters: colors are assigned before drawing looks them up, the default
                // zoom and shift fit the new parcel to the view, and only then is the list rebuilt
                // and drawn.
                _Parcel = value;
                _colorGenerator.Reset();
                // Names already in _assignedColors are kept, so a packet name seen in an earlier
                // parcel keeps its previous color.
                AssignColorsToPackets();
                setupDefaultZoomAndShift();
                PrepareView(true);
            }
        }
        
        /// <summary>
        /// Packet to emphasise; it is matched against placed packets by Id, not by reference, so a
        /// copy in absolute coordinates still matches.
        /// </summary>
        private IPacket _highlightPacket = null;

        private EnumPacketCaption _packetCaptionType = EnumPacketCaption.CATALOGUENUMBER;
        /// <summary>
        /// Size in pixels of the valve triangles, the caption offset under the parcel and the axis
        /// end margins. The same 10 is the space-unit shift of an unplaced highlighted box and the
        /// opacity threshold below which packet captions are skipped.
        /// </summary>
        private const float VALVESIZE = 10;
        /// <summary>
        /// Default pixel offsets of the view center; replaced by setupDefaultZoomAndShift whenever
        /// a fit succeeds.
        /// </summary>
        private float _defShiftX = -250;
        private float _defShiftY = 50;

        /// <summary>
        /// User pan in pixels, accumulated by ShiftView and reset by ResetCenter and
        /// setupDefaultZoomAndShift.
        /// </summary>
        private float _shiftX = -0;
        private float _shiftY = 0;
        /// <summary>
        /// Valve positions in percent of the parcel's length, width and height; 100 puts a valve at
        /// the far side, where no box is faded.
        /// </summary>
        private float _XValve = 100;
        private float _YValve = 100;
        private float _ZValve = 100;

        /// <summary>
        /// View direction angles in radians, read by getViewLine and getQuadrantOfViewPoint; the
        /// screen projections do not read them.
        /// </summary>
        private float _rotation = (float)  (Math.PI/ 4);
        private float _elevation = (float) (Math.PI/ 4);
        /// <summary>
        /// Pixels per space unit for the fitted view. SpaceToView multiplies it by the user factor
        /// _zoom, so 4 × 1.5 draws a 10-unit edge 60 pixels long.
        /// </summary>
        private float _mainZoom = 4;
        private float _zoom = 1;
        /// <summary>
        /// Visibility filters applied by IsVisiblePacket when the list is rebuilt; the highlighted
        /// packet bypasses them.
        /// </summary>
        private bool _showMainRow = true;
        private bool _showBackContainer = true;
        private bool _showTopContainer = true;
        private bool _showSideContainer = true;
        private bool _showCornerContainer = true;
        private bool _PercentageVisible = true;

        /// <summary>
        /// Fill color for a highlighted packet that is not found among the parcel's packets and is
        /// drawn beside the parcel.
        /// </summary>
        private Color _unplacedColor = Color.Goldenrod;

        private EnumViewType _viewType = EnumViewType.SPACE;
        /// <summary>
        /// Packets from the last list rebuild, in absolute coordinates and in drawing order with
        /// the back first; indexes into it are the playback positions, and hit testing walks it
        /// backwards.
        /// </summary>
        private List<IPlacedPacket> _shownPackets = new List<IPlacedPacket>();
        private ColorGenerator _colorGenerator = new ColorGenerator();
        /// <summary>
        /// Set/Get PercentageVisible
        /// </summary>
        public bool PercentageVisible
        {
            get { return _PercentageVisible; }
            set { _PercentageVisible = value; }
        }

        /// <summary>
        /// Playback state read on each render: while LastIndex is above -1, only packets up to that
        /// index are drawn.
        /// </summary>
        private PlayStatus _PlayStatus = new PlayStatus();

        private bool _showSelectedName = false;

        /// <summary>
        /// Percent of the view the fitted parcel should occupy in its limiting dimension; 80 leaves
        /// a 10 % margin on each side. Read only by setupDefaultZoomAndShift.
        /// </summary>
        private float _defaultFillOfView = 80;
        private bool _ValvesEnabled = true;
        /// <summary>
        /// Colors are keyed by packet name, so all packets sharing a name share a color.
        /// </summary>
        public Color GetColorOfPacket(string packetName)
        {
            if (this.Parcel != null)
            {
                // A lazy assignment covers callers that ask for a color before any parcel setter
                // has filled the dictionary.
                if (_assignedColors.Count == 0)
                    AssignColorsToPackets();
            }

            // A name still unknown after assignment falls back to Cornsilk.
            if (_assignedColors.ContainsKey(packetName))
                return _assignedColors[packetName];
            else
                return Color.Cornsilk;

        }
        private Dictionary<string, Color> _assignedColors = new Dictionary<string, Color>();

        //-------------------------------------------------------------------
        public Font Font { get; set; }
        /// <summary>
        /// Returns the live list, not a copy; the field is replaced on every list rebuild, so a
        /// caller holding the old reference keeps the old list.
        /// </summary>
        public List<IPlacedPacket> ShownPackets { get => _shownPackets; }
        public EnumViewType ViewType
        {
            get { return _viewType; }
            set
            {
                // Changing the view type rebuilds the list, because the sort order of
                // _shownPackets depends on the view type.
                _viewType = value;
                PrepareView(true);
            }
        }

        public IPacket HighlightPacket
        {
            get { return _highlightPacket; }
            set
            {
                // No list rebuild here. A highlighted packet hidden by the Show* filters enters
                // _shownPackets only at the next rebuild, but PrepareView3D still finds it in
                // Parcel.AllPackets to outline it.
                _highlightPacket = value;
                PrepareView(false);
            }
        }
        public float Zoom
        {
            get { return _zoom; }
            set
            {
                // Redraws without rebuilding the list; ZoomIn and ZoomOut change this value in
                // steps of 0.1.
                _zoom = value;
                PrepareView(false);
            }
        }
        public bool ShowMainRow
        {
            get { return _showMainRow; }
            set
            {
                // Each Show* setter rebuilds the list through IsVisiblePacket, then raises
                // ShownPacketsChanged itself, even when Suspend defers the rebuild.
                _showMainRow = value;
                PrepareView(true);
                RaiseShownPacketsChanged();
            }
        }
        public bool ShowTopContainer
        {
            get { return _showTopContainer; }
            set
            {
                _showTopContainer = value;
                PrepareView(true);
                RaiseShownPacketsChanged();
            }
        }
        public bool ShowBackContainer
        {
            get { return _showBackContainer; }
            set
            {
                _showBackContainer = value;
                PrepareView(true);
                RaiseShownPacketsChanged();
            }
        }
        public bool ShowSideContainer
        {
            get { return _showSideContainer; }
            set
            {
                _showSideContainer = value;
                PrepareView(true);
                RaiseShownPacketsChanged();
            }
        }
        public bool ShowCornerContainer
        {
            get { return _showCornerContainer; }
            set
            {
                _showCornerContainer = value;
                PrepareView(true);
                RaiseShownPacketsChanged();
            }
        }
        /// <summary>
        /// Setting the view size neither recenters nor redraws. Call SetupDefaultZoomAndShift or
        /// UpdateView before the next render, otherwise the old center is used.
        /// </summary>
        public float ViewWidth
        {
            get { return _viewWidth; }
            set { _viewWidth = value; }
        }
        public float ViewHeight
        {
            get { return _viewHeight; }
            set { _viewHeight = value; }
        }

        public float MainZoom
        {
            get { return _mainZoom; }
            set
            {
                // Overwritten by setupDefaultZoomAndShift each time a parcel is fitted.
                _mainZoom = value;
                PrepareView(false);
            }
        }
        public PointF ViewCenter
        {
            // Read by every SpaceToView variant; it stays stale until SetViewCenter runs after a
            // size or shift change.
            get { return _viewCenter; }
        }

        /// <summary>
        /// Set/Get ShowSelectedName
        /// </summary>
        public bool ShowSelectedName
        {
            get { return _showSelectedName; }
            set { _showSelectedName = value; }
        }


        /// <summary>
        /// pokud nemá bitmapu, tak ji sestaví 
        /// </summary>
        public Bitmap GetBitmap()
        {
            // A null image triggers a full render with a list rebuild. With a zero view size
            // PrepareView3D draws nothing, so this still returns null; while suspended the request
            // is only recorded and null is returned as well.
            if (_Image == null)
            {
                PrepareView(true);
            }
            return _Image;
        }

        internal void ResetCenter()
        {
            // Clears only the user pan; the default shift from the last fit stays, and the bitmap
            // is not redrawn here.
            _shiftX = 0;
            _shiftY = 0;
            SetViewCenter();
        }

        /// <summary>
        /// umožňuje dočasně pozastavit přerisování plátna
        /// (při inicalizaci viditele obsahu zásilky)
        /// </summary>
        public void Suspend()
        {
            // Calls nest: two Suspend calls need two Resume calls before rendering resumes.
            _suspendCounter += 1;
        }
        /// <summary>
        /// zruší pozastavení
        /// </summary>
        public void Resume()
        {
            // Extra Resume calls at zero are ignored rather than making the counter negative.
            if (_suspendCounter > 0)
                _suspendCounter -= 1;
            // A list rebuild requested while suspended is kept until the list is rebuilt, even if
            // later requests do not ask for one.
            if (_suspendCounter == 0 && _prepareViewRequested)
                prepareView(_prepareViewWithListRequested);
         }

        public void SetupDefaultZoomAndShift()
        {
            // Refits zoom and shift to the current view size and parcel without redrawing. Nothing
            // changes while the view size, the parcel, or the parcel's length or width is zero.
            setupDefaultZoomAndShift();
        }
        private bool isSuspended()
        {
            return _suspendCounter > 0;
        }
        
        private void RaiseShownPacketsChanged()
        {
            ShownPacketsChanged?.Invoke(this, EventArgs.Empty);
        }
        public void UpdateView()
        {
            // Only recomputes the center, for example after ViewWidth or ViewHeight changed; the
            // bitmap is redrawn by the next PrepareView.
            SetViewCenter();
        }
        private void SetViewCenter()
        {
            // Example: an 800×600 view with default shift (-240.7, 100.5) and no pan gives a
            // center of (400 − 240.7, 300 + 100.5) = (159.3, 400.5).
            _viewCenter = new PointF(_viewWidth / 2 + _defShiftX + _shiftX, _viewHeight / 2 + _defShiftY + _shiftY);
        }
        public float DefaultFillOfView
        {
            get { return _defaultFillOfView; }
            set
            {
                // The fill rate takes effect only at the next setupDefaultZoomAndShift; this
                // redraw alone keeps the current zoom.
                _defaultFillOfView = value;
                PrepareView(false);
            }
        }
        public bool ValvesEnabled
        {
            get { return _ValvesEnabled; }
            set
            {
                // Only hides the valve triangles; getBoxOpacityAccordingValves still fades boxes
                // by the valve positions.
                _ValvesEnabled = value;
                PrepareView(false);
            }
        }
        /// <summary>
        /// X souřadnice ventilu v procentech hodnoty x rodiče
        /// </summary>
        public float XValve
        {
            get { return _XValve; }
            set
            {
                // Valves change opacity only, so the list is not rebuilt. The percentage is not
                // clamped, and a value below 0 fades every box on that axis to 0.
                _XValve = value;
                PrepareView(false);
            }
        }
        /// <summary>
        /// Y souřadnice ventilu v procentech hodnoty y rodiče
        /// </summary>
        public float YValve
        {
            get { return _YValve; }
            set
            {
                _YValve = value;
                PrepareView(false);
            }
        }
        /// <summary>
        /// Z souřadnice ventilu v procentech hodnoty z rodiče
        /// </summary>
        public float ZValve
        {
            get { return _ZValve; }
            set
            {
                _ZValve = value;
                PrepareView(false);
            }
        }
        internal void ResetValves()
        {
            // Moves all three valves back to the far sides, where no box is faded, and redraws
            // without a list rebuild.
            _XValve = 100;
            _YValve = 100;
            _ZValve = 100;
            PrepareView(false);
        }

        public PlayStatus PlayState
        {
            // Replacing the object is allowed, since renders and hit tests read its fields each
            // time; changes to Playing or LastIndex show only at the next render.
            get { return _PlayStatus; }
            set { _PlayStatus = value; }
        }

        /// <summary>
        /// Typ zobrazení nad boxama
        /// </summary>
        public EnumPacketCaption PacketCaptionType
        {
            get { return _packetCaptionType; }
            set
            {
                _packetCaptionType = value;
                // Captions do not affect the draw order, so no rebuild is requested.
                PrepareView(false);
            }
        }

        /// <summary>
        /// Entry point for every redraw; buildList asks for a fresh, filtered and sorted
        /// _shownPackets.
        /// </summary>
        internal void PrepareView(bool buildList)
        {
            if (!isSuspended())
                prepareView(buildList);
            else
            {
                _prepareViewRequested = true;
                _prepareViewWithListRequested = _prepareViewWithListRequested || buildList;
            }
        }

        private void prepareView(bool buildList)
        {
            // A rebuild also happens when the list is null. It clears the pending rebuild flag, so
            // a later Resume does not rebuild again.
            if (buildList || _shownPackets == null)
            {
                _shownPackets = getListOfVisiblePacketsInAbsCoordinates();
                _prepareViewWithListRequested = false;
                RaiseShownPacketsChanged();
            }

            // All view types render through PrepareView3D. The view type still matters through
            // SpaceToView, the sort order and the drawing steps reserved for SPACE.
            switch (_viewType)
            {
                case EnumViewType.SPACE:
                    PrepareView3D();
                    break;
                case EnumViewType.FRONT:
                    PrepareView3D();
                    break;
                case EnumViewType.RIGHTSIDE:
                    PrepareView3D();
                    break;
                case EnumViewType.TOP:
                    PrepareView3D();
                    break;
                default:
                    PrepareView3D();
                    break;
            }
        }

        private void PrepareView3D()
        {
            // With zero width or height nothing is drawn, _Image keeps its old value and
            // _prepareViewRequested stays set.
            if (_viewWidth == 0 || _viewHeight == 0) return;

            // Fractional sizes are truncated, e.g. 640.7 becomes 640 pixels.
            Bitmap bitmap = new Bitmap((int)_viewWidth, (int)_viewHeight);
            var unit = GraphicsUnit.Display;
            PointF center = _viewCenter;

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.White, RectangleF.Inflate(bitmap.GetBounds(ref unit), 0,0));
                // Axes go first so every later layer covers them.
                DrawAxises(center, g);
                if (_Parcel != null)
                {


                    // The parcel's left wall is drawn opaque silver before the packets, as the
                    // backdrop they are painted over.
                    DrawLeftSide(g, Color.Silver, Pens.Black, _Parcel, 100);
                    float opacity = 95;
                    if (_highlightPacket != null)
                        opacity = 50;

                    IPlacedPacket selectedPacket = null;
                    // DrawPackets reports the highlighted packet or, when playback cuts the list,
                    // the last drawn packet.
                    DrawPackets(g, _shownPackets, out selectedPacket);

                    // Fallback for a highlighted packet that was hidden or cut off: it is looked
                    // up by Id among all parcel packets so its outline still appears.
                    if (selectedPacket == null
                        && _highlightPacket != null)
                        selectedPacket = _Parcel.AllPackets.Find(packet => packet.Id == _highlightPacket.Id);

                    bool showMarks = true;
                    if (selectedPacket != null)
                    {

                        // The outline and caption are drawn after all packets so they stay on top.
                        IPlacedBox box = selectedPacket.GetBoxInAbsoluteCoordinates();
                        DrawBoxOutlines(g, Color.Blue, box, getPacketCaption(selectedPacket as IPacket), true, showMarks);
                        if (_showSelectedName)
                        {
                            // This caption always uses BOTH, whatever PacketCaptionType is set to.
                            string name = getPacketCaption(selectedPacket as IPacket, EnumPacketCaption.BOTH);
                            DrawSelectedCaption(g, name);
                        }
                    }
                    else
                    {
                        // While playing, a highlighted packet that is not in the parcel is not
                        // drawn.
                        if (!_PlayStatus.Playing)
                        {
                            if (_highlightPacket != null)
                            {
                                // The highlighted packet is absent from the parcel. It is placed
                                // by PlacedBox.Place relative to the parcel's right-rear-bottom
                                // corner, moved 10 space units along X, then filled goldenrod at
                                // full opacity and outlined in blue.
                                PlacedBox hlBox = new PlacedBox(_highlightPacket);
                                hlBox.Place(Axis.X, Corner.RIGHTSIDEREARBOTTOM, this._Parcel.RightRearBottom);
                                hlBox.MoveX(VALVESIZE);
                                Color color = _unplacedColor;
                                IPlacedBox packetBox = hlBox.GetBoxInAbsoluteCoordinates();
                                string caption = getPacketCaption(_highlightPacket);

                                {
                                    DrawPacket(g, color, packetBox, caption, 100, false, hlBox.KeepUpSide, _highlightPacket.Fragile);
                                    DrawBoxOutlines(g, Color.Blue, packetBox, string.Empty, true, true);
                                }

                            }
                        }
                    }
                    // In SPACE the right wall is painted at 50 % opacity over the packets, tinting
                    // them without hiding them.
                    if (ViewType == EnumViewType.SPACE)
                        DrawRightSide(g, Color.Silver, Pens.Black, _Parcel, 50);


                    // Valve triangles come last so they sit above the walls and packets.
                    if (ViewType == EnumViewType.SPACE && _ValvesEnabled)
                    {
                        g.FillPolygon(Brushes.Orange, getValveXPoints());
                        g.FillPolygon(Brushes.Orange, getValveYPoints());
                        g.FillPolygon(Brushes.Orange, getValveZPoints());
                    }
                }
            }
            this._Image = bitmap;
            OnImageUpdated?.Invoke(this, EventArgs.Empty);
            // Cleared only after a completed render; Resume relies on this flag to know whether a
            // render is still owed.
            _prepareViewRequested = false;
        }

        private string getPacketCaption(IPacket packet)
        {
            return getPacketCaption(packet, _packetCaptionType);
        }
        /// <summary>
        /// A packed count above 1 adds a prefix: 3 packed items give "3× " followed by the
        /// catalogue number. BOTH puts the name on a second line, and an unlisted enum value falls
        /// back to the catalogue number.
        /// </summary>
        private static string getPacketCaption(IPacket packet, EnumPacketCaption captionType)
        {
            string strMultiplier = string.Empty;

            if (packet.PackedCount > 1)
                strMultiplier = packet.PackedCount.ToString() + "× ";

            switch (captionType)
            {
                case EnumPacketCaption.CATALOGUENUMBER:
                    return strMultiplier + packet.CatalogueNumber;
                case EnumPacketCaption.NAME:
                    return strMultiplier + packet.Name;
                case EnumPacketCaption.BOTH:
                    return strMultiplier + packet.CatalogueNumber + "\r\n" + packet.Name;
            }

            return strMultiplier + packet.CatalogueNumber;
        }

        /// <summary>
        /// Y valve position in space: the parcel's rear-top Y plus a percentage of Width. For
        /// example, YValve 25 on a 40-wide parcel starting at 0 gives 10. Without a parcel it is 0.
        /// </summary>
        private float GetYValve()
        {
            if (_Parcel != null)
            {
                return _Parcel.LeftRearTop.Y + _Parcel.Width * _YValve / 100;
            }
            else
                return 0;
        }
        /// <summary>
        /// X valve: left-front-top X plus the percentage of Length.
        /// </summary>
        private float GetXValve()
        {
            if (_Parcel != null)
            {
                return _Parcel.LeftFrontTop.X + _Parcel.Length * _XValve / 100;
            }
            else
                return 0;
        }
        /// <summary>
        /// Z valve: bottom Z plus the percentage of Height.
        /// </summary>
        private float GetZValve()
        {
            if (_Parcel != null)
            {
                return _Parcel.RightRearBottom.Z + _Parcel.Height * _ZValve / 100;
            }
            else
                return 0;
        }

        /// <summary>
        /// Each valve marker is a triangle with its tip at the projected valve point, half a unit
        /// before the valve position; the Y marker opens to the left. Parcel must be set.
        /// </summary>
        private PointF[] getValveYPoints()
        {
            SpacePoint valveYPoint = new SpacePoint(_Parcel.LeftRearTop);
            valveYPoint.Y = GetYValve() - 0.5f;
            var point0 = SpaceToView(valveYPoint);
            var point1 = new PointF(point0.X - VALVESIZE, point0.Y - VALVESIZE / 2);
            var point2 = new PointF(point0.X - VALVESIZE, point0.Y + VALVESIZE / 2);
            return new PointF[] { point0, point1, point2 };
        }
        /// <summary>
        /// The X marker opens downward: its base is VALVESIZE below the tip and VALVESIZE wide, on
        /// the parcel's front-bottom edge.
        /// </summary>
        private PointF[] getValveXPoints()
        {
            SpacePoint valveXPoint = new SpacePoint(_Parcel.LeftFrontBottom);
            valveXPoint.X = GetXValve() - 0.5f;
            var point0 = SpaceToView(valveXPoint);
            var point1 = new PointF(point0.X - VALVESIZE / 2, point0.Y + VALVESIZE);
            var point2 = new PointF(point0.X + VALVESIZE / 2, point0.Y + VALVESIZE);

            return new PointF[] { point0, point1, point2 };
        }

        /// <summary>
        /// The Z marker opens to the right, on the parcel's right-rear-bottom vertical edge.
        /// </summary>
        private PointF[] getValveZPoints()
        {
            SpacePoint valveZPoint = new SpacePoint(_Parcel.RightRearBottom);
            valveZPoint.Z = GetZValve() - 0.5f;
            var point0 = SpaceToView(valveZPoint);
            var point1 = new PointF(point0.X + VALVESIZE, point0.Y - VALVESIZE / 2);
            var point2 = new PointF(point0.X + VALVESIZE, point0.Y + VALVESIZE / 2);
            return new PointF[] { point0, point1, point2 };
        }
        /// <summary>
        /// Axes are drawn only in SPACE. They are a horizontal line from the center to VALVESIZE
        /// short of the right edge, a line toward the projection of (0, 1000, 0), and a vertical
        /// line up to VALVESIZE below the top.
        /// </summary>
        private  void DrawAxises(PointF center, Graphics g)
        {
            if (ViewType == EnumViewType.SPACE)
            {
                g.DrawLine(Pens.Silver, center, new PointF(_viewWidth - VALVESIZE, center.Y));
                var axisYPoint = new SpacePoint(0, 1000, 0);
                PointF ppp = SpaceToView(axisYPoint);
                g.DrawLine(Pens.Silver, center, ppp);
                g.DrawLine(Pens.Silver, center, new PointF(center.X, VALVESIZE));
            }
        }

        /// <summary>
        /// A new ColorGenerator is created per call, and only names missing from _assignedColors
        /// get a color. Existing names keep theirs, and repeated names within the parcel share the
        /// color given to their first occurrence.
        /// </summary>
        private void AssignColorsToPackets()
        {
            if (_Parcel != null)
            {
                ColorGenerator colorGen = new ColorGenerator();
                foreach (var item in _Parcel.AllPackets)
                {
                    if (!_assignedColors.ContainsKey(item.Name))
                        _assignedColors.Add(item.Name, colorGen.getNextColor());
                }
            }
        }
        /// <summary>
        /// The highlighted packet is always visible. Any other packet is hidden when its group's
        /// flag is off. The main row is a packet whose direct container is the parcel; other groups
        /// are recognised by the case-sensitive suffix of MainContainer.Name. Each Name is read
        /// only when its flag is off.
        /// </summary>
        private bool IsVisiblePacket(IPlacedPacket packet)
        {


            if (_highlightPacket != null && isHighlighted(packet) ) return true;
                        
            if (!ShowMainRow && packet.Container is IParcel) return false;
            if (!ShowTopContainer && packet.MainContainer.Name.EndsWith("Top")) return false;
            if (!ShowBackContainer && packet.MainContainer.Name.EndsWith("Back")) return false;
            if (!ShowSideContainer && packet.MainContainer.Name.EndsWith("Side")) return false;
            if (!ShowCornerContainer && packet.MainContainer.Name.EndsWith("Corner")) return false;
            
            return true;
        }

        /// <summary>
        /// Draws in list order, so later packets cover earlier ones. With LastIndex 2, only indexes
        /// 0..2 are drawn and the packet at 2 is reported as selected; without a cut, the
        /// highlighted packet is reported if it was drawn.
        /// </summary>
        private void DrawPackets(Graphics g, List<IPlacedPacket> packets, out IPlacedPacket selectedPacket)
        {
            selectedPacket = null;
            float opacity = 90;

            IPlacedPacket lastPacket = null;
            for (int i = 0; i < packets.Count; i++)
            {
                if (_PlayStatus.LastIndex > -1 && i > _PlayStatus.LastIndex)
                {
                    selectedPacket = lastPacket;
                    return;
                }
                IPlacedPacket packet = packets[i];
                Color color = GetColorOfPacket(packet.Name);
                // While playing, the highlighted packet is drawn like the others (90 % opacity,
                // valve fading, silver edges), though it is still reported as selected below.
                bool highlight = !_PlayStatus.Playing && isHighlighted(packet);
                float baseOpacity = opacity;
                if (highlight)
                {
                    baseOpacity = 100;
                    selectedPacket = packet;
                }
                if (isHighlighted(packet))
                {
                    selectedPacket = packet;
                }

                string caption = getPacketCaption(packet);

                DrawPacket(g, color, packet, caption, baseOpacity, highlight, packet.KeepUpSide, packet.Fragile);
                lastPacket = packet;
            }
        }

        /// <summary>
        /// SPACE uses the pairwise screen-overlap ordering of MySort. Side, top, front and rear
        /// views sort by a single coordinate, as the comparers below show. Any other view type
        /// leaves the order unchanged.
        /// </summary>
        private void SortByViewDistanceAccordingViewType(List<IPlacedPacket> packets)
        {

            if (ViewType == EnumViewType.SPACE)
                MySort(packets);
            else if (ViewType == EnumViewType.LEFTSIDE)
            {
                packets.Sort(compareByDistanceFromRight);
            }
            else if (ViewType == EnumViewType.RIGHTSIDE)
            {
                packets.Sort(compareByDistanceFromLeft);
            }
            else if (ViewType == EnumViewType.TOP)
            {
                packets.Sort(compareByDistanceFromBottom);
            }
            else if (ViewType == EnumViewType.FRONT)
            {
                packets.Sort(compareByDistanceFromRear);
            }
            else if (ViewType == EnumViewType.REAR)
            {
                packets.Sort(compareByDistanceFromFront);
            }
        }

        /// <summary>
        /// Draws a container's own packets, or all nested ones, directly. In SPACE it sorts that
        /// list in place by LeftRearBottom and applies the same visibility flags as
        /// IsVisiblePacket. It can also append each drawn packet to _shownPackets.
        /// </summary>
        private void DrawPacketsInContainer(Graphics g, IContainer Container, bool includeSubcontainers, bool addToShownList, out IPlacedPacket selectedPacket)
        {
            selectedPacket = null;
            if (Container == null) return;
            float opacity = 100;

            List<IPlacedPacket> packets = Container.Packets;
            if (includeSubcontainers) packets = Container.AllPackets;
            if (ViewType == EnumViewType.SPACE)
                packets.Sort(comparePacketsByDistance);


            foreach (IPlacedPacket packet in packets)
            {
                Color color = GetColorOfPacket(packet.Name);
                bool highlight = isHighlighted(packet);

                // Packets without a container are never filtered out.
                if (packet.Container != null)
                {
                    if (!highlight)
                    {
                        if (!ShowMainRow && packet.Container is IParcel)
                        {
                            continue;
                        }
                        if (!ShowTopContainer && packet.MainContainer.Name.EndsWith("Top"))
                        {
                            continue;
                        }
                        if (!ShowBackContainer && packet.MainContainer.Name.EndsWith("Back"))
                        {
                            continue;
                        }
                        if (!ShowSideContainer && packet.MainContainer.Name.EndsWith("Side"))
                        {
                            continue;
                        }
                        if (!ShowCornerContainer && packet.MainContainer.Name.EndsWith("Corner"))
                        {
                            continue;
                        }
                    }
                }
                IPlacedBox box = packet.GetBoxInAbsoluteCoordinates();

                float baseOpacity = opacity;
                if (highlight)
                {
                    baseOpacity = 100;
                    selectedPacket = packet;
                }

                if (addToShownList)
                    _shownPackets.Add(packet);
                string caption = getPacketCaption(packet);

                DrawPacket(g, color, box, caption, baseOpacity, highlight, packet.KeepUpSide, packet.Fragile);

                // Each drawn packet gets 1 % less opacity than the one before it: 100, 99, 98.01
                // and so on. Skipped packets do not lower it.
                opacity *= 0.99F;
            }
        }
        /// <summary>
        /// Orders by LeftRearBottom X, then Y, then Z, ascending.
        /// </summary>
        private int comparePacketsByDistance(IPlacedPacket p1, IPlacedPacket p2)
        {
            IPlacedBox box1 = p1.GetBoxInAbsoluteCoordinates();
            IPlacedBox box2 = p2.GetBoxInAbsoluteCoordinates();
            int result = box1.LeftRearBottom.X.CompareTo(box2.LeftRearBottom.X);
            if (result == 0)
                result = box1.LeftRearBottom.Y.CompareTo(box2.LeftRearBottom.Y);
            if (result == 0)
                result = box1.LeftRearBottom.Z.CompareTo(box2.LeftRearBottom.Z);
            return result;
        }

        /// <summary>
        /// Matches by Id; returns false whenever no highlight is set.
        /// </summary>
        private bool isHighlighted(IPlacedPacket packet)
        {
            if (_highlightPacket != null && packet.Id == _highlightPacket.Id)
                return true;
            return false;
        }
        /// <summary>
        /// Non-highlighted boxes are faded by the valves. A box faded to 0 draws no faces, its
        /// caption needs opacity above 10, and the keep-up-side mark is drawn even when the box is
        /// fully faded.
        /// </summary>
        private void DrawPacket(Graphics g, Color color, IPlacedBox box, string caption, float baseOpacity, bool highlight, bool keepUpSide, bool fragile)
        {
            if (!highlight)
                baseOpacity = getBoxOpacityAccordingValves(box, baseOpacity);
            if (baseOpacity > 0)
            {
                DrawBox(g, color, box, baseOpacity, highlight);
                if (box is IPlacedPacket)
                {
                    var pkt = box as IPlacedPacket;
                    // The dashed grid is drawn only for a packet whose multiplicator count is
                    // above 1.
                    if (pkt.Multiplicator != null && pkt.Multiplicator.Count > 1)
                    {
                        DrawMultiplicationGrid(g, box, pkt.Multiplicator, highlight);
                    }
                }
            }

            if (baseOpacity > VALVESIZE)
            {
                DrawPacketCaption(g, box, caption);
            }

            if (keepUpSide)
            {
                DrawKeepUpSideMark(g, box);
            }
        }

        /// <summary>
        /// Faces are drawn back to front (rear, bottom, left, right, top, front), so the
        /// translucent front faces overlay the others. Highlighted boxes get 2-pixel blue edges
        /// instead of 1-pixel silver ones.
        /// </summary>
        private  void DrawBox(Graphics g, Color color, IPlacedBox box, float baseOpacity, bool highlight)
        {
            Pen p = Pens.Silver;
            float penWidth = 1;

            if (highlight)
            {
                p = Pens.Blue;
                penWidth = 2;
            }
            using (Pen boxymePen = new Pen(p.Color, penWidth))
            {
                DrawRearSide(g, color, boxymePen, box, baseOpacity);
                DrawBottomSide(g, color, boxymePen, box, baseOpacity);
                DrawLeftSide(g, color, boxymePen, box, baseOpacity);
                DrawRightSide(g, color, boxymePen, box, baseOpacity);
                DrawTopSide(g, color, boxymePen, box, baseOpacity);
                DrawFrontSide(g, color, boxymePen, box, baseOpacity);
            }
        }
        /// <summary>
        /// Each axis sets an opacity from where its valve cuts the box. Past the box's far side the
        /// base opacity stays; at or before its near side it becomes 0; in between it rises from 5
        /// to 100, replacing the base value. The lowest of the three wins. Example: box X 20..60,
        /// valve at 50: 30/40 = 0.75, so 5 + 95 × 0.75 = 76.25.
        /// </summary>
        private float getBoxOpacityAccordingValves(IPlacedBox box, float baseOpacity)
        {
            float opacity0 = baseOpacity;
            float opacity1 = baseOpacity;
            float opacity2 = baseOpacity;
            float XValve = GetXValve();
            float YValve = GetYValve();
            float ZValve = GetZValve();
            float percent = 0;
            percent = GetPercentBetween(XValve, box.RightFrontTop.X, box.LeftFrontTop.X);
            if (percent < 1)
            {
                if (percent == 0)
                    opacity0 = 0;
                else
                {
                    opacity0 = 5 + 95 * (float)percent;
                }
            }
            percent = GetPercentBetween(YValve, box.RightFrontTop.Y, box.RightRearTop.Y);
            if (percent < 1)
            {
                if (percent == 0)
                    opacity1 = 0;
                else
                    opacity1 = 5 + 95 * (float)percent;
            }
            percent = GetPercentBetween(ZValve, box.RightFrontTop.Z, box.RightFrontBottom.Z);
            if (percent < 1)
            {
                if (percent == 0)
                    opacity2 = 0;
                else
                    opacity2 = 5 + 95 * (float)percent;
            }
            baseOpacity = (float)Math.Min(opacity0, Math.Min(opacity1, opacity2));
            return baseOpacity;
        }
        /// <summary>
        /// Position of x between x1 and x2 as a fraction, whatever their order: above both gives 1,
        /// below both gives 0. Equal bounds with x on them compute 0 / 0 = NaN, which fails the
        /// caller's "&lt; 1" tests and leaves that opacity unchanged.
        /// </summary>
        private float GetPercentBetween(float x, float x1, float x2)
        {
            if (x > Math.Max(x1, x2))
                return 1;
            else if (x < Math.Min(x1, x2))
                return 0;
            else
            {
                float all = Math.Max(x1, x2) - Math.Min(x1, x2);
                float greater = x - Math.Min(x1, x2);
                return greater / all;
            }
        }

        /// <summary>
        /// Font must be set before rendering, because Graphics measuring and drawing throw on a
        /// null font. Captions are centred on the projected front-face center in FRONT, REAR and
        /// SPACE, and on the left-face center in side views; TOP gets none.
        /// </summary>
        private void DrawPacketCaption(Graphics g, IPlacedBox box, string caption)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            SizeF stringSize = g.MeasureString(caption, Font);

            switch (ViewType)
            {
                case EnumViewType.FRONT:
                case EnumViewType.REAR:
                case EnumViewType.SPACE:
                    var center = new SpacePoint((box.LeftFrontBottom.X + box.RightFrontTop.X) / 2, (box.LeftFrontBottom.Y + box.RightFrontTop.Y) / 2, (box.LeftFrontBottom.Z + box.RightFrontTop.Z) / 2);
                    var point = SpaceToView(center);

                    g.DrawString(caption, Font, Brushes.Black, point, format);
                    break;
                case EnumViewType.RIGHTSIDE:
                case EnumViewType.LEFTSIDE:
                    var center1 = new SpacePoint((box.LeftRearBottom.X + box.LeftFrontTop.X) / 2, (box.LeftRearBottom.Y + box.LeftFrontTop.Y) / 2, (box.LeftRearBottom.Z + box.LeftFrontTop.Z) / 2);
                    var point1 = SpaceToView(center1);
                    g.DrawString(caption, Font, Brushes.Black, point1, format);
                    break;
                default:
                    break;
            }
        }

        private void DrawSelectedCaption(Graphics g, string caption)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            SizeF stringSize = g.MeasureString(caption, Font);
            // The caption is centred under the middle of the parcel's front-bottom edge, moved
            // VALVESIZE pixels down.
            SpacePoint center = new SpacePoint((_Parcel.LeftFrontBottom.X + _Parcel.RightFrontBottom.X) / 2, _Parcel.LeftFrontBottom.Y, _Parcel.LeftFrontBottom.Z);
            var point = SpaceToView(center);
            point.Y += VALVESIZE;
            g.DrawString(caption, Font, Brushes.Black, point, format);
        }
        /// <summary>
        /// Draws two upward arrows with a bar beneath them near the box's left-front-top corner;
        /// only FRONT, REAR and SPACE show the mark.
        /// </summary>
        private void DrawKeepUpSideMark(Graphics g, IPlacedBox box)
        {
            switch (ViewType)
            {
                case EnumViewType.FRONT:
                case EnumViewType.REAR:
                case EnumViewType.SPACE:
                    // The anchor sits 2 units inside the corner along X, Y and Z, so the mark lies
                    // on the box.
                    var position = new SpacePoint(box.LeftFrontTop.X + 2, box.LeftFrontTop.Y + 2, box.LeftFrontTop.Z - 2);
                    var trianglePoint = SpaceToView(position);
                    var high = 16;
                    var length = 8.5F;

                    var headWidth = 3F;

                    // The arrows are 16 px tall and 8.5 px apart; the bar lies 4 px below the
                    // arrow bases and reaches one head width past each arrow.
                    PointF line1B = new PointF(trianglePoint.X, (float)Math.Round(trianglePoint.Y - high));
                    PointF line2A = new PointF(trianglePoint.X + length, trianglePoint.Y);
                    PointF line2B = new PointF(line2A.X, (float)Math.Round(line2A.Y - high));

                    PointF bottomLineA = new PointF(trianglePoint.X - headWidth, (float)Math.Round(trianglePoint.Y ) +4 );
                    PointF bottomLineB = new PointF(line2A.X + headWidth, bottomLineA.Y);

                    // Black with Brightness raised by 20 in HSB gives a dark grey.
                    HSBColor hsb = new HSBColor(Color.Black);
                    hsb.Brightness += 20;

                    using (Pen p1 = new Pen(hsb.RGB, headWidth))
                    {
                        // The smoothing mode stays set on this Graphics, so everything drawn
                        // afterwards on the same bitmap is antialiased.
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                        p1.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(headWidth, headWidth);

                        g.DrawLine(p1, trianglePoint, line1B);
                        g.DrawLine(p1, line2A, line2B);
                    }
                    using (Pen p1 = new Pen(hsb.RGB, headWidth))
                    {
                        g.DrawLine(p1, bottomLineA, bottomLineB);
                    }

                    break;


                case EnumViewType.RIGHTSIDE:
                    break;

                case EnumViewType.LEFTSIDE:
                    break;
            }
        }

        /// <summary>
        /// Only the right, top and front faces are outlined. A highlight draws them twice, 2 px
        /// white and then 1 px blue on top, giving a blue edge with a light halo. Dimension labels
        /// for showMarks come from the first pass only.
        /// </summary>
        private void DrawBoxOutlines(Graphics g, Color color, IPlacedBox box, string name, bool highlight, bool showMarks)
        {
            Pen p = Pens.Silver;
            float penWidth = 1;
            if (highlight)
            {
                p = Pens.White;
                penWidth = 2;
            }

            using (Pen boxPen = new Pen(p.Color, penWidth))
            {
                DrawRightSideLines(g, boxPen, box, showMarks);
                DrawTopSideLines(g, boxPen, box);
                DrawFrontSideLines(g, boxPen, box, showMarks);
            }

            if (highlight)
            {
                p = Pens.Blue;
                penWidth = 1;
                using (Pen boxPen = new Pen(p.Color, penWidth))
                {
                    DrawRightSideLines(g, boxPen, box, false);
                    DrawTopSideLines(g, boxPen, box);
                    DrawFrontSideLines(g, boxPen, box, false);
                }
                // With a multiplicator present, the grid is redrawn in blue over the outline.
                if (box is IPlacedPacket && (box as IPlacedPacket).Multiplicator != null)
                    DrawMultiplicationGrid(g, box, (box as IPlacedPacket).Multiplicator, highlight);
             }

            if (!string.IsNullOrEmpty(name))
                DrawPacketCaption(g, box, name);
        }

        private  void DrawLeftSide(Graphics g, Color color, Pen pen, IPlacedBox box, float opacity)
        {
            // Opacity is a percentage mapped to alpha 0..255, with ties rounded to even: 50 →
            // 127.5 → 128, and 95 → 242. Values outside 0..100 make Color.FromArgb throw.
            int transparency = (int)Math.Round(((255 * opacity) / 100D));
            Color alphaColor = Color.FromArgb(transparency, color);

            using (Brush sideBrush = new SolidBrush(alphaColor))
            {
                PointF[] points = new PointF[] { SpaceToView(box.LeftRearBottom), SpaceToView(box.LeftFrontBottom), SpaceToView(box.LeftFrontTop), SpaceToView(box.LeftRearTop), };
                g.FillPolygon(sideBrush, points);
            }

            g.DrawLine(pen, SpaceToView(box.LeftRearBottom), SpaceToView(box.LeftFrontBottom));
            g.DrawLine(pen, SpaceToView(box.LeftFrontBottom), SpaceToView(box.LeftFrontTop));
            g.DrawLine(pen, SpaceToView(box.LeftFrontTop), SpaceToView(box.LeftRearTop));
            g.DrawLine(pen, SpaceToView(box.LeftRearTop), SpaceToView(box.LeftRearBottom));
        }
        private  void DrawRightSide(Graphics g, Color color, Pen pen, IPlacedBox box, float opacity)
        {
            int transparency = (int)Math.Round(((255 * opacity) / 100D));
            Color alphaColor = Color.FromArgb(transparency, color);
            using (Brush sideBrush = new SolidBrush(alphaColor))
            {
                PointF[] points = new PointF[] { SpaceToView(box.RightRearBottom), SpaceToView(box.RightFrontBottom), SpaceToView(box.RightFrontTop), SpaceToView(box.RightRearTop), };
                g.FillPolygon(sideBrush, points);
            }
            // The right face is filled first, then outlined without labels.
            DrawRightSideLines(g, pen, box, false);
        }
        /// <summary>
        /// With showMark, Width is written at the middle of the bottom right edge and Height beside
        /// the middle of the rear vertical edge.
        /// </summary>
        private void DrawRightSideLines(Graphics g, Pen pen, IPlacedBox box, bool showMark)
        {
            g.DrawLine(pen, SpaceToView(box.RightRearBottom), SpaceToView(box.RightFrontBottom));
            if (showMark)
            {
                var center = new SpacePoint((box.RightRearBottom.X + box.RightFrontBottom.X) / 2, (box.RightRearBottom.Y + box.RightFrontBottom.Y) / 2, (box.RightFrontBottom.Z));
                g.DrawString(box.Width.ToString(), Font, Brushes.Black, SpaceToView(center));
            }
            g.DrawLine(pen, SpaceToView(box.RightFrontBottom), SpaceToView(box.RightFrontTop));
            g.DrawLine(pen, SpaceToView(box.RightFrontTop), SpaceToView(box.RightRearTop));
            g.DrawLine(pen, SpaceToView(box.RightRearTop), SpaceToView(box.RightRearBottom));
            if (showMark)
            {
                var center = new SpacePoint(box.RightRearBottom.X + 1, box.RightRearBottom.Y, (box.RightRearBottom.Z + box.RightRearTop.Z) / 2);
                g.DrawString(box.Height.ToString(), Font, Brushes.Black, SpaceToView(center));
            }
        }

        private  void DrawRearSide(Graphics g, Color color, Pen pen, IPlacedBox box, float opacity)
        {
            int transparency = (int)Math.Round(((255D * opacity) / 100D));
            Color alphaColor = Color.FromArgb(transparency, color);
            // getSideBrush yields the same translucent solid fill as the other faces use.
            using (Brush sideBrush = getSideBrush(alphaColor))
            {
                PointF[] points = new PointF[] { SpaceToView(box.RightRearBottom), SpaceToView(box.RightRearTop), SpaceToView(box.LeftRearTop), SpaceToView(box.LeftRearBottom), };
                g.FillPolygon(sideBrush, points);
            }

            g.DrawLine(pen, SpaceToView(box.RightRearBottom), SpaceToView(box.RightRearTop));
            g.DrawLine(pen, SpaceToView(box.RightRearTop), SpaceToView(box.LeftRearTop));
            g.DrawLine(pen, SpaceToView(box.LeftRearTop), SpaceToView(box.LeftRearBottom));
            g.DrawLine(pen, SpaceToView(box.LeftRearBottom), SpaceToView(box.RightRearBottom));
        }

        /// <summary>
        /// Dash pattern: 10 on, 5 off, in multiples of the pen width.
        /// </summary>
        private static float[] dashPattern = { 10, 5 };

        /// <summary>
        /// The multiplicator's counts split the faces: front by X and Z, top by X and Y, right by Y
        /// and Z. A count of n draws n − 1 dashed dividers; X = 3 cuts the front at 1/3 and 2/3 of
        /// its width.
        /// </summary>
        private void DrawMultiplicationGrid(Graphics g, IPlacedBox box, IPacketMultiplicator multiplicator, bool highlight)
        {
            int xSteps, ySteps;
            xSteps = multiplicator.X; ySteps = multiplicator.Z;
            Color gridColor = Color.Silver;
            if (highlight)
                gridColor = Color.Blue;
            using (Pen pen = new Pen(gridColor, 1))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                pen.DashPattern = dashPattern;
                DrawGrid_FrontSide(g, pen, box, xSteps, ySteps);
                xSteps = multiplicator.X; ySteps = multiplicator.Y;
                DrawGrid_TopSide(g, pen, box, xSteps, ySteps);
                xSteps = multiplicator.Y; ySteps = multiplicator.Z;
                DrawGrid_RightSide(g, pen, box, xSteps, ySteps);
            }
        }

        /// <summary>
        /// The front face projects as an axis-aligned rectangle, so vertical dividers step across
        /// its width and horizontal ones step up from the bottom by dy / yCount.
        /// </summary>
        private void DrawGrid_FrontSide(Graphics g, Pen pen, IPlacedBox box, int xCount, int yCount)
        {
            var refLeftBottom = SpaceToView(box.LeftFrontBottom);
            var refRightBottom = SpaceToView(box.RightFrontBottom);
            var refLeftTop = SpaceToView(box.LeftFrontTop);
            var dx = (refRightBottom.X - refLeftBottom.X);
            var dy = (refRightBottom.Y - refLeftTop.Y);

            for (int i = 1; i < xCount; i++)
            {
                var pointBottom = new PointF(refLeftBottom.X + i * dx / xCount, refLeftBottom.Y);
                var pointTop = new PointF(pointBottom.X, refLeftTop.Y);
                g.DrawLine(pen, pointTop, pointBottom);
            }

            PointF refLeftBottom1 = SpaceToView(box.LeftFrontBottom);
            PointF refLeftTop1 = SpaceToView(box.LeftFrontTop);
            PointF refRightBottom1 = SpaceToView(box.RightFrontBottom);

            for (int i = 1; i < yCount; i++)
            {
                var pointLeft = new PointF(refLeftBottom1.X, refLeftBottom1.Y - i * dy / yCount);
                var pointRight = new PointF(refRightBottom.X, pointLeft.Y);
                g.DrawLine(pen, pointLeft, pointRight);
            }
        }
        /// <summary>
        /// The top face is a parallelogram. Dividers along X run from the front edge to the rear
        /// edge; dividers along Y shift by dx1 and dy per step, so they stay parallel to the front
        /// edge.
        /// </summary>
        private void DrawGrid_TopSide(Graphics g, Pen pen, IPlacedBox box, int xCount, int yCount)
        {
            var refLeftBottom = SpaceToView(box.LeftFrontTop);
            var refRightBottom = SpaceToView(box.RightFrontTop);
            var refLeftTop = SpaceToView(box.LeftRearTop);
            var dx = (refRightBottom.X - refLeftBottom.X);
            var dy = (refLeftBottom.Y - refLeftTop.Y);
            var dx1 = refLeftTop.X - refLeftBottom.X;

            for (int i = 1; i < xCount; i++)
            {
                var pointTop = new PointF(refLeftBottom.X + i * dx / xCount, refLeftBottom.Y);
                var pointBottom = new PointF( refLeftTop.X + i * dx / xCount , refLeftTop.Y);
                g.DrawLine(pen, pointBottom, pointTop);
            }

            PointF refLeftBottom1 = SpaceToView(box.LeftFrontBottom);
            PointF refRightBottom1 = SpaceToView(box.RightFrontBottom);
           for (int i = 1; i < yCount; i++)
            {
                var pointLeft = new PointF(refLeftBottom.X + i * dx1 / yCount, refLeftBottom.Y - i * dy / yCount);
                var pointRight = new PointF(refRightBottom.X + i * dx1 / yCount, pointLeft.Y);
                g.DrawLine(pen, pointLeft, pointRight);
            }
        }
        /// <summary>
        /// The right face is a parallelogram as well. dy1 is how far the bottom edge rises from
        /// front to rear, so dividers along Y slide with it, while dividers along Z join the front
        /// and rear vertical edges at equal heights.
        /// </summary>
        private void DrawGrid_RightSide(Graphics g, Pen pen, IPlacedBox box, int xCount, int yCount)
        {
            var refLeftBottom = SpaceToView(box.RightFrontBottom);
            var refRightBottom = SpaceToView(box.RightRearBottom);
            var refLeftTop = SpaceToView(box.RightFrontTop);
            var dx = (refRightBottom.X - refLeftBottom.X);
            var dy = (refLeftBottom.Y - refLeftTop.Y);
            var dx1 = refLeftTop.X - refLeftBottom.X;
            var dy1 = refLeftBottom.Y - refRightBottom.Y;

            for (int i = 1; i < xCount; i++)
            {
                var pointBottom = new PointF(refLeftBottom.X + i * dx / xCount, refLeftBottom.Y - i*dy1/xCount);
                var pointTop = new PointF(refLeftTop.X + i * dx / xCount, pointBottom.Y - dy);
                g.DrawLine(pen, pointTop, pointBottom);
            }

            PointF refLeftBottom1 = SpaceToView(box.LeftFrontBottom);
            PointF refRightBottom1 = SpaceToView(box.RightFrontBottom);
            for (int i = 1; i < yCount; i++)
            {
                var point0 = new PointF(refLeftBottom.X, refLeftBottom.Y - i * dy / yCount);
                var point1 = new PointF(refRightBottom.X, refRightBottom.Y - i * dy / yCount);
                g.DrawLine(pen, point0, point1);
            }
        }


        /// <summary>
        /// Returns a solid brush of mainColor, keeping its alpha; the caller disposes it.
        /// </summary>
        private Brush getSideBrush(Color mainColor)
        {

            Color color1 = mainColor;
            Color color2 = Color.FromArgb(Convert.ToInt32(color1.R * 0.5), Convert.ToInt32(color1.G * 0.5), Convert.ToInt32(color1.B * 0.5));
            Point point1 = new Point(0, 0);
            Point point2 = new Point(90, 90);
            return new SolidBrush(color1);
        }

        private  void DrawFrontSide(Graphics g, Color color, Pen pen, IPlacedBox box, float opacity)
        {
            int transparency = (int)Math.Round(((255D * opacity) / 100D));
            Color alphaColor = Color.FromArgb(transparency, color);

            using (Brush sideBrush = new SolidBrush(alphaColor))
            {
                PointF[] points = new PointF[] { SpaceToView(box.RightFrontBottom), SpaceToView(box.RightFrontTop), SpaceToView(box.LeftFrontTop), SpaceToView(box.LeftFrontBottom), };
                g.FillPolygon(sideBrush, points);
            }
            DrawFrontSideLines(g, pen, box, false);
        }

        /// <summary>
        /// With showMark, Length is written under the middle of the front-bottom edge, but only for
        /// boxes shorter than the parcel; Parcel must be set in that case.
        /// </summary>
        private  void DrawFrontSideLines(Graphics g, Pen pen, IPlacedBox box, bool showMark)
        {
            g.DrawLine(pen, SpaceToView(box.RightFrontBottom), SpaceToView(box.RightFrontTop));
            g.DrawLine(pen, SpaceToView(box.RightFrontTop), SpaceToView(box.LeftFrontTop));
            g.DrawLine(pen, SpaceToView(box.LeftFrontTop), SpaceToView(box.LeftFrontBottom));
            g.DrawLine(pen, SpaceToView(box.LeftFrontBottom), SpaceToView(box.RightFrontBottom));
            if (showMark && box.Length < Parcel.Length)
            {
                var center = new SpacePoint((box.LeftFrontBottom.X + box.RightFrontBottom.X) / 2, box.RightFrontBottom.Y, (box.RightFrontBottom.Z - 1));
                g.DrawString(box.Length.ToString(), Font, Brushes.Black, SpaceToView(center));
            }
        }

        private  void DrawBottomSide(Graphics g, Color color, Pen pen, IPlacedBox box, float opacity)
        {
            int transparency = (int)Math.Round(((255 * opacity) / 100D));
            Color alphaColor = Color.FromArgb(transparency, color);
            using (Brush sideBrush = new SolidBrush(alphaColor))
            {
                // Bottom face corners in order, filled before the edges are drawn on top.
                PointF[] points = new PointF[] { SpaceToView(box.LeftRearBottom), SpaceToView(box.LeftFrontBottom), SpaceToView(box.RightFrontBottom), SpaceToView(box.RightRearBottom), };
                g.FillPolygon(sideBrush, points);
            }

            g.DrawLine(pen, SpaceToView(box.LeftRearBottom), SpaceToView(box.LeftFrontBottom));
            g.DrawLine(pen, SpaceToView(box.LeftFrontBottom), SpaceToView(box.RightFrontBottom));
            g.DrawLine(pen, SpaceToView(box.RightFrontBottom), SpaceToView(box.RightRearBottom));
            g.DrawLine(pen, SpaceToView(box.RightRearBottom), SpaceToView(box.LeftRearBottom));
        }

        private  void DrawTopSide(Graphics g, Color color, Pen pen, IPlacedBox box, float opacity)
        {
            int transparency = (int)Math.Round(((255 * opacity) / 100D));
            Color alphaColor = Color.FromArgb(transparency, color);
            using (Brush sideBrush = new SolidBrush(alphaColor))
            {
                PointF[] points = new PointF[] { SpaceToView(box.LeftRearTop), SpaceToView(box.LeftFrontTop), SpaceToView(box.RightFrontTop), SpaceToView(box.RightRearTop), };
                g.FillPolygon(sideBrush, points);
            }

            DrawTopSideLines(g, pen, box);
        }

        private void DrawTopSideLines(Graphics g, Pen pen, IPlacedBox box)
        {
            g.DrawLine(pen, SpaceToView(box.LeftRearTop), SpaceToView(box.LeftFrontTop));
            g.DrawLine(pen, SpaceToView(box.LeftFrontTop), SpaceToView(box.RightFrontTop));
            g.DrawLine(pen, SpaceToView(box.RightFrontTop), SpaceToView(box.RightRearTop));
            g.DrawLine(pen, SpaceToView(box.RightRearTop), SpaceToView(box.LeftRearTop));
        }

        /// <summary>
        /// Every drawing and hit-test coordinate goes through here, so the current _viewType
        /// decides the projection for the whole render.
        /// </summary>
        internal PointF SpaceToView(SpacePoint point)
        {
            switch (_viewType)
            {
                case EnumViewType.FRONT:
                    return this.SpaceToViewFront(point);

                case EnumViewType.REAR:
                    return this.SpaceToViewRear(point);

                case EnumViewType.TOP:
                    return this.SpaceToViewTop(point);

                case EnumViewType.RIGHTSIDE:
                    return this.SpaceToViewRightSide(point);

                case EnumViewType.LEFTSIDE:
                    return this.SpaceToViewLeftSide(point);

                case EnumViewType.SPACE:
                    return this.SpaceToView3D(point);

                default:
                    return this.SpaceToView3D(point);
            }
        }

        #region SPACE_TO_VIEW conversion methods

        /// <summary>
        /// Oblique projection: X maps right, Z maps up, and depth Y shifts the point left and down
        /// by half its length times 0.707. Example at zoom 4 × 1, center (100, 200), point (10, 20,
        /// 5) relative to the parcel's left-rear-bottom: x = 40 + 100 − 28.28 = 111.72, y = −20 +
        /// 200 + 28.28 = 208.28.
        /// </summary>
        private PointF SpaceToView3D(SpacePoint point)
        {
            SpacePoint p0 = new SpacePoint(0, 0, 0);
            if (_Parcel != null) p0 = _Parcel.LeftRearBottom;

            float x = _mainZoom * _zoom * (point.X - p0.X) + ViewCenter.X;
            float y = _mainZoom * _zoom * (-(point.Z - p0.Z)) + ViewCenter.Y;
            x -= _mainZoom * _zoom * (point.Y - p0.Y) / 2 * 0.707f;
            y += _mainZoom * _zoom * (point.Y - p0.Y) / 2 * 0.707f;

            return new PointF(x, y);
        }

        /// <summary>
        /// The front view drops depth: X maps right and Z maps up, relative to the left-rear-bottom
        /// corner.
        /// </summary>
        private PointF SpaceToViewFront(SpacePoint point)
        {
            SpacePoint p0 = new SpacePoint(0, 0, 0);
            if (_Parcel != null) p0 = _Parcel.LeftRearBottom;

            float x = _mainZoom * _zoom * (point.X - p0.X) + ViewCenter.X;
            float y = _mainZoom * _zoom * (-(point.Z - p0.Z)) + ViewCenter.Y;

            return new PointF(x, y);
        }

        /// <summary>
        /// The rear view mirrors X around the right-rear-bottom corner, so larger X goes left.
        /// </summary>
        private PointF SpaceToViewRear(SpacePoint point)
        {
            SpacePoint p0 = new SpacePoint(0, 0, 0);
            if (_Parcel != null) p0 = _Parcel.RightRearBottom;

            float x = -_mainZoom * _zoom * (point.X - p0.X) + ViewCenter.X;
            float y = _mainZoom * _zoom * (-(point.Z - p0.Z)) + ViewCenter.Y;

            return new PointF(x, y);
        }

        /// <summary>
        /// The top view maps X right and Y downwards, relative to the left-front-bottom corner.
        /// </summary>
        private PointF SpaceToViewTop(SpacePoint point)
        {
            SpacePoint p0 = new SpacePoint(0, 0, 0);
            if (_Parcel != null) p0 = _Parcel.LeftFrontBottom;

            float x = _mainZoom * _zoom * (point.X - p0.X) + ViewCenter.X;
            float y = _mainZoom * _zoom * ((point.Y - p0.Y)) + ViewCenter.Y;
            return new PointF(x, y);
        }

        /// <summary>
        /// Side views take the screen's horizontal from Y and its vertical from Z; the right view
        /// flips the horizontal direction compared with the left view.
        /// </summary>
        private PointF SpaceToViewRightSide(SpacePoint point)
        {
            SpacePoint p0 = new SpacePoint(0, 0, 0);
            if (_Parcel != null) p0 = _Parcel.RightRearBottom;

            float x = -1 * _mainZoom * _zoom * (point.Y - p0.X) + ViewCenter.X;
            float y = _mainZoom * _zoom * (-(point.Z - p0.Y)) + ViewCenter.Y;
            return new PointF(x, y);
        }
        private PointF SpaceToViewLeftSide(SpacePoint point)
        {
            SpacePoint p0 = new SpacePoint(0, 0, 0);
            if (_Parcel != null) p0 = _Parcel.LeftRearBottom;

            float x = 1 * _mainZoom * _zoom * (point.Y - p0.X) + ViewCenter.X;
            float y = _mainZoom * _zoom * (-(point.Z - p0.Y)) + ViewCenter.Y;
            return new PointF(x, y);
        }
        /// <summary>
        /// Fits the projected extent into the view with the smaller of two ratios, then centres it.
        /// The extent is length plus the depth shear by height plus the depth shear, scaled by 100
        /// / DefaultFillOfView. Example: 800×600 view, fill 80, parcel 100×40×50: extents 142.7 and
        /// 80.2, zooms 5.61 and 7.48. MainZoom becomes 5.61, with shifts −240.7 and 100.5, so the
        /// parcel spans x 80..720 and y 120..480.
        /// </summary>
        private void setupDefaultZoomAndShift()
        {
            float width = _viewWidth;
            if (width == 0)
                return;

            float height = _viewHeight;
            if (height == 0)
                return;
            if (_Parcel == null)
                return;
            // A zero length or width leaves the previous zoom and shift in place.
            if (_Parcel.Length == 0 || _Parcel.Width == 0) return;

            float fillRate = 100 / DefaultFillOfView;

            float realWidth = fillRate * (_Parcel.Length + _Parcel.Width / 2 * 0.707f);
            float realHeight = fillRate * (_Parcel.Height + _Parcel.Width / 2 * 0.707f);
            float zoomX = width / realWidth;
            float zoomY = height / realHeight;
            if (zoomX < zoomY)
                this._mainZoom = zoomX;
            else
                this._mainZoom = zoomY;


            // The shifts put the middle of the projected extent at the middle of the view. The
            // shear term accounts for the reference corner not being the leftmost or lowest
            // projected point.
            float szirka2D = _mainZoom * (_Parcel.Length + _Parcel.Width / 2 * 0.707f);
            _defShiftX = -(szirka2D) / 2;
            _defShiftX += _mainZoom * (_Parcel.Width / 2) * 0.707f; ;

            float vyska2D = _mainZoom * (_Parcel.Height + _Parcel.Width / 2 * 0.707f);
            _defShiftY = (vyska2D) / 2 - _mainZoom * (_Parcel.Width / 2) * 0.707f;
            // User pan and zoom are reset, so a refit discards manual navigation.
            _shiftX = 0f;
            _shiftY = 0;
            _zoom = 1;
            SetViewCenter();
        }

        #endregion SPACE_TO_VIEW conversion methods

        #region Mouse Working


        /// <summary>
        /// Bounds helpers for the valve hit test; an empty array returns float.MinValue or
        /// float.MaxValue.
        /// </summary>
        private float getMaxX(PointF[] points)
        {
            float result = float.MinValue;
            foreach (PointF p in points)
            {
                if (p.X > result)
                    result = p.X;
            }
            return result;
        }
        private float getMinX(PointF[] points)
        {
            float result = float.MaxValue;
            foreach (PointF p in points)
            {
                if (p.X < result)
                    result = p.X;
            }
            return result;
        }
        private float getMaxY(PointF[] points)
        {
            float result = float.MinValue;
            foreach (PointF p in points)
            {
                if (p.Y > result)
                    result = p.Y;
            }
            return result;
        }
        private float getMinY(PointF[] points)
        {
            float result = float.MaxValue;
            foreach (PointF p in points)
            {
                if (p.Y < result)
                    result = p.Y;
            }
            return result;
        }

        internal bool getIsMouseOnValveX(Point point)
        {
            // Returns false without a parcel, because the valve points need parcel corners.
            if (Parcel == null)
                return false;
            else
            {
                PointF[] points = getValveXPoints();
                return getIsMouseOnValve(point, points);
            }
        }
        internal bool getIsMouseOnValveY(Point point)
        {
            if (Parcel == null)
                return false;
            else
            {
                PointF[] points = getValveYPoints();
                return getIsMouseOnValve(point, points);
            }
        }
        internal bool getIsMouseOnValveZ(Point point)
        {
            if (Parcel == null)
                return false;
            else
            {
                PointF[] points = getValveZPoints();
                return getIsMouseOnValve(point, points);
            }
        }

        /// <summary>
        /// The hit test uses the triangle's bounding rectangle, so points in the rectangle's
        /// corners outside the triangle also count as hits.
        /// </summary>
        internal bool getIsMouseOnValve(Point point, PointF[] valvePoints)
        {
            float minX = getMinX(valvePoints);
            float maxX = getMaxX(valvePoints);
            float minY = getMinY(valvePoints);
            float maxY = getMaxY(valvePoints);
            return (point.X >= minX && point.X <= maxX && point.Y >= minY && point.Y <= maxY);
        }

        private ViewLine getViewLine(SpacePoint point)
        {
            // Depth comparisons use the squeezed view line built from the current rotation and
            // elevation.
            return new ViewLineSqeezed(point, _rotation, _elevation);
        }

      
        /// <summary>
        /// Converts each visible packet to absolute coordinates, so drawing and sorting never need
        /// container offsets. Returns an empty list when no parcel is set.
        /// </summary>
        private List<IPlacedPacket> getListOfVisiblePacketsInAbsCoordinates()
        {
            List<IPlacedPacket> result = new List<IPlacedPacket>();
            if (this.Parcel != null)
            {
                foreach (var item in Parcel.AllPackets)
                {
                    if (IsVisiblePacket(item))
                    {
                        var packetInAbsCoord = item.ToAbsoluteCoordinates();
                        result.Add(packetInAbsCoord);
                    }
                }
            }
            SortByViewDistanceAccordingViewType(result);
            return result;
        }
        /// <summary>
        /// Compares two shown packets, found by name, using the SPACE depth order. int.MinValue
        /// means either name is not among the shown packets; with duplicate names the first match
        /// is used.
        /// </summary>
        public int ComparePackets(string name1, string name2)
        {
            IPlacedPacket PacketA = _shownPackets.Find(item => item.Name == name1);
            IPlacedPacket PacketB = _shownPackets.Find(item => item.Name == name2);

            if (PacketA != null && PacketB != null)
                return compareBy3DViewDistance(PacketA, PacketB);
            else
                return int.MinValue;
        }

        /// <summary>
        /// Pairwise depth order for the SPACE view: a positive result means p1 is drawn after p2.
        /// Packets whose screen outlines do not overlap compare as 0, so the relation is not a
        /// total order; MySort, not List.Sort, consumes it.
        /// </summary>
        private int compareBy3DViewDistance(IPlacedPacket p1, IPlacedPacket p2)
        {
            if (p1 == p2)
                return 0;

            SpacePoint inPoint;
            IPlacedBox other;
            float distance1, distance2;
            if (IsOverlapping(p1, p2, out inPoint, out other))
            {
                ViewLine line = getViewLine(inPoint);
                // No other box was reported, so the order comes from the view distance of each
                // left-front-bottom corner, which for the squeezed line depends only on Y.
                if (other == null)
                {
                    // area is in the frontalship reference point
                    distance1 = GetViewDistance(p1.LeftFrontBottom);
                    distance2 = GetViewDistance(p2.LeftFrontBottom);
                    return distance1.CompareTo(distance2);
                }
                else
                {
                    //box is not in reference point
                    SpacePoint superPoint = inPoint;
                    int multiply = 1;
                    if (other == p2)
                    {
                        multiply = -1;
                    }

                    // Clear spatial separation decides first: a p1 wholly in front of, above or to
                    // the right of p2 is drawn later.
                    if (BoxUtils.IsInFrontOf(p1, p2) || BoxUtils.IsOnTopOf(p1, p2) || BoxUtils.IsInRightOf(p1, p2))
                    {
                        return 1;
                    }
                    else if (BoxUtils.IsInFrontOf(p2, p1) || BoxUtils.IsOnTopOf(p2, p1) || BoxUtils.IsInRightOf(p2, p1))
                    {
                        return -1;
                    }

                    // Otherwise the distance of the line through the overlap point is compared
                    // with the largest face distance of the other box. The sign flips when that
                    // box is p1, so the result still speaks about p1; equal distances give 0.
                    float viewDist = line.GetViewDistance();
                    float maxViewDist = GetMaxViewDistance(other, line);
                    if (viewDist != maxViewDist)
                    {
                        var result = viewDist.CompareTo(maxViewDist);
                        if (other == p1)
                            result = -result;
                        return result;
                    }
                    else
                        return 0; // bodove prekryti
                }
            }
            else
            {
                return 0;
            }
        }

      
        private int compareByDistanceFromRight(IPlacedPacket p1, IPlacedPacket p2)
        {
            // LEFTSIDE order: descending X of the left edge.
            return -p1.LeftFrontTop.X.CompareTo(p2.LeftFrontTop.X);
        }
        private int compareByDistanceFromLeft(IPlacedPacket p1, IPlacedPacket p2)
        {
            // RIGHTSIDE order: ascending X of the right edge.
            return p1.RightFrontTop.X.CompareTo(p2.RightFrontTop.X);
        }

        private int compareByDistanceFromBottom(IPlacedPacket p1, IPlacedPacket p2)
        {
            // TOP order: ascending Z of the top face, so lower boxes are drawn first.
            return p1.LeftFrontTop.Z.CompareTo(p2.LeftFrontTop.Z);
        }
        private int compareByDistanceFromRear(IPlacedPacket p1, IPlacedPacket p2)
        {
            // FRONT order: ascending Y of the front face.
            return p1.LeftFrontTop.Y.CompareTo(p2.LeftFrontTop.Y);
        }

        private int compareByDistanceFromFront(IPlacedPacket p1, IPlacedPacket p2)
        {
            // REAR order: ascending Y of the rear face.
            return p1.LeftRearTop.Y.CompareTo(p2.LeftRearTop.Y);
        }

        private void BubbleSort(List<IPlacedPacket> packets)
        {
            // Repeated neighbour passes over the whole list; only a comparison result of exactly 1
            // swaps a pair.
            for (int i = 0; i < packets.Count - 1; i++)
            {
                for (int j = 0; j < packets.Count - 1; j++)
                {
                    IPlacedPacket p1 = packets[j];
                    IPlacedPacket p2 = packets[j + 1];

                    int comparation = compareBy3DViewDistance(p1, p2);
                    if (comparation == 1)
                        Swap(packets, j, j + 1);
                }
            }
        }

        private void MySort(List<IPlacedPacket> packets)
        {
            // Runs 2 × Count insertion passes, each rebuilding a new list from the previous pass,
            // then copies the result back into the caller's list. An empty list stays unchanged.
            // Each pass may compare every pair: 10 packets take 20 passes of up to 45 comparisons,
            // and each comparison builds two BoxScreenOutlines.
            List<IPlacedPacket> presorted = packets;

            int passes = (int)Math.Sqrt(packets.Count);
            passes = 2 * packets.Count;
            for (int i = 0; i < passes; i++)
            {
                presorted = GetPresortedList(presorted);
            }
            packets.Clear();
            packets.AddRange(presorted);
        }

        private List<IPlacedPacket> GetPresortedList(List<IPlacedPacket> packets)
        {
            // One pass inserts the packets one by one, in the previous pass's order, into an empty
            // list.
            List<IPlacedPacket> presorted = new List<IPlacedPacket>();
            for (int i = 0; i < packets.Count; i++)
            {
                IPlacedPacket packetToAdd = packets[i];
                InsertInPresortedList(presorted, packetToAdd);
            }
            return presorted;
        }

        private void InsertInPresortedList(List<IPlacedPacket> list, IPlacedPacket packet)
        {
            // The packet goes before the first entry that compares as 1 against it, meaning that
            // entry must be drawn after it; otherwise it is appended. Entries that do not overlap
            // it compare as 0 and never force an insertion.
            if (list.Count == 0)
                list.Add(packet);
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    IPlacedPacket pktInList = list[i];
                    int result = compareBy3DViewDistance(pktInList, packet);
                    if(result == 1)
                    {
                        list.Insert(i, packet);
                        return;
                    }
                }
                list.Add(packet);
            }
        }

        private void Swap(List<IPlacedPacket> list, int index1, int index2)
        {
            // Removes at index1 and inserts at index2; for neighbours j and j + 1 this swaps them.
            if (index1 == index2)
                return;
            IPlacedPacket item = list[index1];
            list.RemoveAt(index1);
            list.Insert(index2, item);
        }

        private float GetMaxViewDistance(IPlacedBox box, ViewLine viewLine)
        {
            // Returns the largest distance at which the view line hits the top, right or front
            // face of the box. When it hits none, the line's own view distance is returned.
            float? distance0, distance1, distance2;
            distance0 = viewLine.GetViewDistanceOfTopSide(box);
            distance1 = viewLine.GetViewDistanceOfRightSide(box);
            distance2 = viewLine.GetViewDistanceOfFrontSide(box);

            var list = new List<float?>();
            list.Add(distance0);
            list.Add(distance1);
            list.Add(distance2);
            float result = Max(list);
            if (result > float.MinValue)
                return result;
            else
                return viewLine.GetViewDistance();
        }

        private static float Max(List<float?> values)
        {
            // Nulls are skipped; an empty or all-null list yields float.MinValue, which the caller
            // treats as no hit.
            float result = float.MinValue;
            foreach (var value in values)
            {
                if (value.HasValue)
                    result = Math.Max(value.Value, result);
            }
            return result;
        }

        private static float Max(float v1, params float[] values)
        {
            // Returns the largest of v1 and values; v1 alone when values is null or empty.
            if (values == null || values.Length == 0)
                return v1;

            float result = v1;
            foreach (var value in values)
            {
                result = Math.Max(value, result);
            }
            return result;
        }

        private float GetViewDistance(SpacePoint point)
        {
            // Example at the default π/4 angles: a point with Y = 40 has distance 40 × 0.5 = 20.
            ViewLine line = getViewLine(point);
            float pointDistance = line.GetViewDistance();
            return pointDistance;
        }

        private bool IsOverlapping(IPlacedPacket p1, IPlacedPacket p2, out SpacePoint inPoint, out IPlacedBox otherPacket)
        {
            // Screen overlap is decided by BoxScreenOutlines built from both packets with this
            // visualizer's projection; IsOverlapped also fills inPoint and otherPacket.
            BoxScreenOutlines pointsA = new BoxScreenOutlines(p1, this);
            BoxScreenOutlines pointsB = new BoxScreenOutlines(p2, this);
            var result = pointsA.IsOverlapped(pointsB, out inPoint, out otherPacket);
            return result;
        }

        private List<PointF> getCornersInScreenCoordinates(IPlacedBox packet)
        {
            // All eight corners, projected through the current view.
            List<SpacePoint> corners = getCorners(packet);
            return getPointsInScreenCoordinates(corners);
        }

        private List<PointF> getPointsInScreenCoordinates(List<SpacePoint> corners)
        {
            List<PointF> result = new List<PointF>();
            foreach (SpacePoint corner in corners)
            {
                result.Add(SpaceToView(corner));
            }
            return result;
        }

        private List<SpacePoint> getCorners(IPlacedBox box)
        {
            List<SpacePoint> result = new List<SpacePoint>();
            result.AddRange(new SpacePoint[]
                 { box.LeftRearBottom, box.LeftRearTop, box.LeftFrontBottom, box.LeftFrontTop,
                    box.RightRearBottom, box.RightRearTop, box.RightFrontBottom, box.RightFrontTop});
            return result;
        }

        private static class BoxUtils
        {
            /// <summary>
            /// Min/max helpers return float.MaxValue or float.MinValue for empty input.
            /// </summary>
            public static float getMinX(IEnumerable<SpacePoint> points)
            {
                float result = float.MaxValue;
                foreach (var p in points)
                {
                    if (p.X < result)
                        result = p.X;
                }
                return result;
            }
            public static float getMaxX(IEnumerable<SpacePoint> points)
            {
                float result = float.MinValue;
                foreach (var p in points)
                {
                    if (p.X > result)
                        result = p.X;
                }
                return result;
            }
            public static float getMinY(IEnumerable<SpacePoint> points)
            {
                float result = float.MaxValue;
                foreach (var p in points)
                {
                    if (p.Y < result)
                        result = p.Y;
                }
                return result;
            }
            public static float getMaxY(IEnumerable<SpacePoint> points)
            {
                float result = float.MinValue;
                foreach (var p in points)
                {
                    if (p.Y > result)
                        result = p.Y;
                }
                return result;
            }
            public static float getMinZ(IEnumerable<SpacePoint> points)
            {
                float result = float.MaxValue;
                foreach (var p in points)
                {
                    if (p.Z < result)
                        result = p.Z;
                }
                return result;
            }
            public static float getMaxZ(IEnumerable<SpacePoint> points)
            {
                float result = float.MinValue;
                foreach (var p in points)
                {
                    if (p.Z > result)
                        result = p.Z;
                }
                return result;
            }
            public static SpacePoint[] GetLeftSidePoints(IPlacedBox box)
            {
                // Each face getter lists the four corners of one face.
                SpacePoint[] points = new SpacePoint[] { box.LeftRearBottom, box.LeftRearTop, box.LeftFrontTop, box.LeftFrontBottom };
                return points;
            }
            public static SpacePoint[] GetFrontSidePoints(IPlacedBox box)
            {
                SpacePoint[] points = new SpacePoint[] { box.LeftFrontBottom, box.LeftFrontTop, box.RightFrontTop, box.RightFrontBottom };
                return points;
            }
            public static SpacePoint[] GetBackSidePoints(IPlacedBox box)
            {
                SpacePoint[] points = new SpacePoint[] { box.RightRearBottom, box.RightRearTop, box.LeftRearTop, box.LeftRearBottom };
                return points;
            }
            public static SpacePoint[] GetRightSidePoints(IPlacedBox box)
            {
                SpacePoint[] points = new SpacePoint[] { box.RightFrontBottom, box.RightFrontTop, box.RightRearTop, box.RightRearBottom };
                return points;
            }
            public static SpacePoint[] GetTopSidePoints(IPlacedBox box)
            {
                SpacePoint[] points = new SpacePoint[] { box.LeftFrontTop, box.LeftRearTop, box.RightRearTop, box.RightFrontTop };
                return points;
            }
            public static SpacePoint[] GetBottomSidePoints(IPlacedBox box)
            {
                SpacePoint[] points = new SpacePoint[] { box.LeftFrontBottom, box.LeftRearBottom, box.RightRearBottom, box.RightFrontBottom };
                return points;
            }
            public static bool IsOnRightSide(IPlacedBox box, SpacePoint inPoint)
            {
                // Face membership tests compare one coordinate with the face plane by exact float
                // equality.
                SpacePoint[] sidePoints = GetRightSidePoints(box);
                if (inPoint.X == sidePoints[0].X)
                    return true;
                return false;
            }
            public static bool IsOnTopSide(IPlacedBox box, SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = GetTopSidePoints(box);
                if (inPoint.Z == sidePoints[0].Z)
                    return true;
                return false;
            }
            public static bool IsOnBottomSide(IPlacedBox box, SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = GetBottomSidePoints(box);
                if (inPoint.Z == sidePoints[0].Z)
                    return true;
                return false;
            }
            public static bool IsOnFrontSide(IPlacedBox box, SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = GetFrontSidePoints(box);
                if (inPoint.Y == sidePoints[0].Y)
                    return true;
                return false;
            }
            public static bool IsOnBackSide(IPlacedBox box, SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = GetBackSidePoints(box);
                if (inPoint.Y == sidePoints[0].Y)
                    return true;
                return false;
            }
            public static bool IsOnLeftSide(IPlacedBox box, SpacePoint inPoint)
            {
                SpacePoint[] sidePoints = GetLeftSidePoints(box);
                if (inPoint.X == sidePoints[0].X)
                    return true;
                return false;

            }

            public static bool IsInFrontOf(IPlacedBox p1, IPlacedBox p2)
            {
                // p1 counts as in front when every corner has Y ≥ p2's front Y, so touching boxes
                // qualify. The on-top and right-of tests work the same way on Z against p2's top
                // and on X against p2's right side.
                double p2FrontY = p2.LeftFrontBottom.Y;
                SpacePoint[] corners1 = GetCorners(p1);
                bool result = Array.TrueForAll(corners1, corner => corner.Y >= p2FrontY);
                return result;
            }
            public static bool IsOnTopOf(IPlacedBox p1, IPlacedBox p2)
            {
                double p2TopZ = p2.LeftFrontTop.Z;
                SpacePoint[] p1Corners = GetCorners(p1);
                bool result = Array.TrueForAll(p1Corners, corner => corner.Z >= p2TopZ);
                return result;
            }
            public static bool IsInRightOf(IPlacedBox p1, IPlacedBox p2)
            {
                double p2RightX = p2.RightFrontBottom.X;
                SpacePoint[] p1Corners = GetCorners(p1);
                bool result = Array.TrueForAll(p1Corners, corner => corner.X >= p2RightX);
                return result;
            }

            public static SpacePoint[] GetCorners(IPlacedBox box)
            {
                return new SpacePoint[]
                {
            box.LeftRearBottom, box.LeftRearTop, box.LeftFrontBottom, box.LeftFrontTop,
            box.RightRearBottom, box.RightRearTop, box.RightFrontTop, box.RightFrontBottom
               };
            }

        }

        private int getQuadrantOfViewPoint()
        {
            // Normalises the _rotation field itself, then maps it to quadrants 1..4 and adds 4 for
            // a negative elevation, so the result is 1..8. The default π/4 angles give 1.
            if (_rotation > Math.PI)
                _rotation -= (2 * (float)Math.PI);
            else if (_rotation < -Math.PI)
                _rotation += (float)Math.PI;

            int result = 0;
            if (_rotation >= 0 && _rotation <= (Math.PI / 2))
                result = 1;
            else if (_rotation > (Math.PI / 2) && _rotation <= Math.PI)
                result = 2;
            else if (_rotation < -(Math.PI / 2) && _rotation >= -Math.PI || _rotation > Math.PI && _rotation <= (3 * Math.PI / 2))
                result = 3;
            else
                result = 4;

            if (_elevation < 0)
                result += 4;

            return result;
        }

        private List<SpacePoint> getVisibleCorners(IPlacedBox box)
        {
            // Returns seven of the eight corners, leaving out one per octant; octant 1 (the
            // default angles) omits the left-rear-bottom corner.
            List<SpacePoint> result = new List<SpacePoint>();
            switch (getQuadrantOfViewPoint())
            {
                case 1:
                    result.AddRange(new SpacePoint[]
                         { box.LeftRearTop, box.LeftFrontBottom, box.LeftFrontTop,
                            box.RightRearBottom, box.RightRearTop, box.RightFrontBottom, box.RightFrontTop});
                    break;
                case 2:
                    result.AddRange(new SpacePoint[]
                         { box.LeftRearBottom, box.LeftRearTop,  box.LeftFrontTop,
                            box.RightRearBottom, box.RightRearTop, box.RightFrontBottom, box.RightFrontTop});
                    break;
                case 3:
                    result.AddRange(new SpacePoint[]
                         { box.LeftRearBottom, box.LeftRearTop, box.LeftFrontBottom, box.LeftFrontTop,
                            box.RightRearBottom, box.RightRearTop,  box.RightFrontTop});
                    break;
                case 4:
                    result.AddRange(new SpacePoint[]
                         { box.LeftRearBottom, box.LeftRearTop, box.LeftFrontBottom, box.LeftFrontTop,
                            box.RightRearTop, box.RightFrontBottom, box.RightFrontTop});
                    break;
                case 5:
                    result.AddRange(new SpacePoint[]
                         { box.LeftRearBottom,  box.LeftFrontBottom, box.LeftFrontTop,
                            box.RightRearBottom, box.RightRearTop, box.RightFrontBottom, box.RightFrontTop});
                    break;
                case 6:
                    result.AddRange(new SpacePoint[]
                         { box.LeftRearBottom, box.LeftRearTop,  box.LeftFrontBottom,
                            box.RightRearBottom, box.RightRearTop, box.RightFrontBottom, box.RightFrontTop});
                    break;
                case 7:
                    result.AddRange(new SpacePoint[]
                         { box.LeftRearBottom, box.LeftRearTop, box.LeftFrontBottom, box.LeftFrontTop,
                            box.RightRearBottom, box.RightRearTop,   box.RightFrontBottom});
                    break;
                case 8:
                    result.AddRange(new SpacePoint[]
                         { box.LeftRearBottom, box.LeftRearTop, box.LeftFrontBottom, box.LeftFrontTop,
                            box.RightRearBottom,   box.RightFrontBottom, box.RightFrontTop});
                    break;
            }
            return result;
        }
        private float SizeToView(double size)
        {
            // Scales a space length to pixels, e.g. 25 at MainZoom 4 and Zoom 1.5 gives 150.
            var result = (float)(_mainZoom * _zoom * size);

            return result;
        }

        private Tuple<RectangleF,RectangleF> getFrontAndBackSides(IPlacedBox box)
        {
             // Front and rear faces as screen rectangles placed at their projected left-top
             // corners, sized Length × Height in pixels.
             var retValFront = new RectangleF();
            var retValRear = new RectangleF();
            int xyNeeded = 1;
            int quadrant = getQuadrantOfViewPoint();

            retValFront.Location = this.SpaceToView(box.LeftFrontTop);
            retValFront.Width = SizeToView(box.Length);
            retValFront.Height = SizeToView(box.Height);
            retValRear.Location = this.SpaceToView(box.LeftRearTop);
            retValRear.Width = retValFront.Width;
            retValRear.Height = retValFront.Height;
            return new Tuple<RectangleF, RectangleF>(retValFront,retValRear);
        }
        #endregion

        //-------------------------------------------------------------------------
        internal IPlacedPacket getTopMostPacketAt(Point point)
        {
            // Only packets already drawn during playback can be hit: LastIndex caps the search
            // unless it is -1 or beyond the end of the list.
            int maxVisibleIndex = _shownPackets.Count - 1;
            if (_PlayStatus.LastIndex != -1 && _PlayStatus.LastIndex <= maxVisibleIndex)
            {
                maxVisibleIndex = _PlayStatus.LastIndex;
            }
            IPlacedPacket lastPacket = null;
            IPlacedPacket lastPartialPacket = null;
            // Walks from the last drawn (topmost) packet downwards and returns the first hit that
            // the valves leave above 50 % opacity. If none qualifies, the lowest-index hit is
            // returned: hits at 5 (20 %) and 2 (30 %) give 2. An empty list gives null.
            for (int i = maxVisibleIndex; i >= 0; i--)
            {
                IPlacedPacket packet = _shownPackets[i];
                var pktOutlines = new BoxScreenOutlines(packet, this);
                if (pktOutlines.ContainsPointInside(point))
                {
                    lastPartialPacket = packet;
                    float opacity = getBoxOpacityAccordingValves(packet, 100);
                    if (opacity > 50)
                        return packet;
                }
            }
            return lastPartialPacket;
        }
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        public void ZoomIn()
        {
            // Each step redraws through the Zoom setter; zooming out stops once Zoom is at or
            // below 0.1.
            this.Zoom += .1F;
        }
        public void ZoomOut()
        {
            if (Zoom > .1F)
                this.Zoom -= .1F;
        }
        internal void ShiftView(Point shift)
        {
            // Pans by pixels; only the center is recomputed, and the bitmap changes at the next
            // render.
            _shiftX += shift.X;
            _shiftY += shift.Y;
            SetViewCenter();
        }

        /// <summary>
        /// Caption content drawn over packets; getPacketCaption builds the text.
        /// </summary>
        public enum EnumPacketCaption
        {
            CATALOGUENUMBER = 0,
            NAME = 1,
            BOTH = 2,
        }

        /// <summary>
        /// Selects the SpaceToView variant; only SPACE draws axes, the translucent right wall and
        /// valve markers.
        /// </summary>
        public enum EnumViewType
        {
            FRONT = 0,
            REAR = 1,
            RIGHTSIDE = 2,
            LEFTSIDE = 3,
            TOP = 4,
            SPACE = 5,
        }
    }
}
