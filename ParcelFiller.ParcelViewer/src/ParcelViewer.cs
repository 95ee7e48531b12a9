/*
 * Windows Forms user control that shows an IParcel through a ParcelVisualizer, which does the
 * drawing and keeps the view state, while this control owns the toolbar, check boxes, percentage
 * label and picture box and copies their settings into the visualizer. Assigning Parcel sizes the
 * view from the picture box, hands the parcel to the visualizer, refreshes the label and check
 * boxes, resets the step animation and prepares the view. When the visualizer raises
 * OnImageUpdated, its bitmap is copied into the picture box. Most changes are wrapped in
 * _Visualizer.Suspend() and Resume() inside try/finally, so Resume runs even if a step throws.
 * Mouse dragging either pans the view or moves one of three valve values kept in 0..100. Play,
 * step and end buttons and a one-second timer move PlayStatus.LastIndex through ShownPackets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelViewer
{
    /// <summary>
    /// Every view property below passes straight through to _Visualizer, so the visualizer, not
    /// this control, holds the view state.
    /// </summary>
    public class ParcelViewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Created once per control and never replaced; every handler and property in the class
        /// works on this instance.
        /// </summary>
        private ParcelVisualizer _Visualizer = new ParcelVisualizer();
        /// <summary>
        /// Stays null until Parcel is assigned; UpdateContainersChecks and pictureBox1_SizeChanged
        /// test it for null before use.
        /// </summary>
        private IParcel _Parcel = null;
        private PictureBox pictureBox1;
        /// <summary>
        /// The user's choice, kept apart from the label's Visible flag, which also needs a non-null
        /// parcel; the choice therefore survives switching parcels.
        /// </summary>
        private bool _PercentageVisible = true;

        public ParcelViewer()
        {
            InitializeComponent();
            // InitializeComponent does not subscribe MouseWheel, so the wheel zoom handler is
            // wired here.
            pictureBox1.MouseWheel += new MouseEventHandler(pictureBox1_MouseWheel);
            // InitializeComponent has already wired SelectedIndexChanged, so this line also sets
            // PacketCaptionType to the enum value with index 0.
            tsComboName.SelectedIndex = 0;
            // The three visualizer events are forwarded or turned into a picture box update by the
            // handlers below.
            _Visualizer.ShownPacketsChanged += new EventHandler(visualizer_ShownPacketsChanged);
            _Visualizer.SelectionChanged += new EventHandler(visualizer_SelectionChanged);
            _Visualizer.OnImageUpdated += new EventHandler(visualizer_ImageUpdated);
            
            // The font is copied once; nothing else in this control assigns it later.
            _Visualizer.Font = this.Font;
        }

        public IParcel Parcel
        {
            get
            {
                return _Parcel;
            }

            set
            {
                // The field is set before setupView and before the visualizer gets the parcel, so
                // handlers that read Parcel during the steps below already see the new value.
                _Parcel = value;
                // Sizes the visualizer to the picture box before the parcel is handed over; with a
                // zero-sized picture box the old sizes are kept.
                setupView();
                _Visualizer.Suspend();
                try
                {
                    _Visualizer.Parcel = value;
                    // Format "#0.0" keeps one decimal, so 73.46 gives "73.5 %" and 0.04 gives "0.0
                    // %"; with a null parcel the text is left as it was and the next line hides
                    // it.
                    if (_Parcel != null) lblVolumePercentage.Text = _Parcel.FilledVolumePercentage.ToString("#0.0") + " %";
                    lblVolumePercentage.Visible = _Parcel != null && _PercentageVisible;
                    UpdateContainersChecks();

                    // Gives the new parcel a fresh PlayStatus so a step index from the previous
                    // parcel is not reused.
                    ResetAnimation();

                    // true is the only place buildList is passed as true; every other caller uses
                    // false.
                    PrepareView(true);
                }
                finally
                {
                    _Visualizer.Resume();
                }
                // Runs after Resume and after the view was prepared, so the enabled state reflects
                // the packet list as it stands at the end of the setter.
                UpdateAnimationButtons();
            }
        }

        /// <summary>
        /// Code below assigns PlayStatus.LastIndex and Playing through this getter, which the
        /// language allows only for a reference type, so those writes change the visualizer's own
        /// instance.
        /// </summary>
        public ParcelVisualizer.PlayStatus PlayStatus
        {
            get
            {
                return _Visualizer.PlayState;
            }

            set
            {
                _Visualizer.PlayState = value;
            }
        }

        public bool PercentageVisible
        {
            get
            {
                return _PercentageVisible;
            }

            set
            {
                _PercentageVisible = value;
                // Same rule as in the Parcel setter: the label shows only when a parcel exists and
                // the flag is true.
                lblVolumePercentage.Visible = _Parcel != null && _PercentageVisible;
            }
        }

        /// <summary>
        /// Returns the visualizer's list itself; LastIndex is always checked against its Count.
        /// </summary>
        public List<IPlacedPacket> ShownPackets
        {
            get
            {
                return _Visualizer.ShownPackets;
            }
        }

        /// <summary>
        /// Raised with this control as sender whenever the visualizer raises its own event of the
        /// same name.
        /// </summary>
        public event EventHandler ShownPacketsChanged;

        public event EventHandler SelectionChanged;

        void visualizer_ShownPacketsChanged(object sender, EventArgs e)
        {
            // The null check skips raising when no one has subscribed.
            if (ShownPacketsChanged != null) ShownPacketsChanged(this, e);
        }

        void visualizer_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null) SelectionChanged(this, e);
        }

        void visualizer_ImageUpdated(object sender, EventArgs e)
        {
            // The picture box only ever shows what GetBitmap returns at the moment the visualizer
            // reports an update.
            pictureBox1.Image = _Visualizer.GetBitmap();
        }

        public ParcelVisualizer.EnumViewType ViewType
        {
            get
            {
                return _Visualizer.ViewType;
            }

            set
            {
                _Visualizer.ViewType = value;
            }
        }

        public IPacket HighlightPacket
        {
            get
            {
                return _Visualizer.HighlightPacket;
            }

            set
            {
                _Visualizer.HighlightPacket = value;
            }
        }

        /// <summary>
        /// The wheel handler keeps values it sets above zero by using 0.1 as the floor; a direct
        /// assignment here is not checked.
        /// </summary>
        public float Zoom
        {
            get
            {
                return _Visualizer.Zoom;
            }
            
            set
            {
                _Visualizer.Zoom = value;
            }
        }

        public bool ShowMainRow
        {
            get
            {
                return _Visualizer.ShowMainRow;
            }
            
            set
            {
                _Visualizer.ShowMainRow = value;
            }
        }

        public bool ShowTopContainer
        {
            get
            {
                return _Visualizer.ShowTopContainer;
            }

            set
            {
                _Visualizer.ShowTopContainer = value;
            }
        }

        public bool ShowBackContainer
        {
            get
            {
                return _Visualizer.ShowBackContainer;
            }

            set
            {
                _Visualizer.ShowBackContainer = value;
            }
        }

        public bool ShowSideContainer
        {
            get
            {
                return _Visualizer.ShowSideContainer;
            }

            set
            {
                _Visualizer.ShowSideContainer = value;
            }
        }

        public bool ShowCornerContainer
        {
            get
            {
                return _Visualizer.ShowCornerContainer;
            }

            set
            {
                _Visualizer.ShowCornerContainer = value;
            }
        }

        /// <summary>
        /// Read-only here; it is set by setupView and pictureBox1_SizeChanged from the picture box
        /// size.
        /// </summary>
        public float ViewWidth
        {
            get
            {
                return _Visualizer.ViewWidth;
            }
        }

        public float ViewHeight
        {
            get
            {
                return _Visualizer.ViewHeight;
            }
        }

        public PointF ViewCenter
        {
            get
            {
                return _Visualizer.ViewCenter;
            }
        }

        /// <summary>
        /// moveXValve clamps this to 0..100 after each drag step; a value assigned here directly is
        /// passed on unchecked, as with YValve and ZValve.
        /// </summary>
        public float XValve
        {
            get
            {
                return _Visualizer.XValve;
            }

            set
            {
                _Visualizer.XValve = value;
            }
        }

        public float YValve
        {
            get
            {
                return _Visualizer.YValve;
            }

            set
            {
                _Visualizer.YValve = value;
            }
        }

        public float ZValve
        {
            get
            {
                return _Visualizer.ZValve;
            }

            set
            {
                _Visualizer.ZValve = value;
            }
        }

        public ParcelVisualizer.EnumPacketCaption PacketCaptionType
        {
            get
            {
                return _Visualizer.PacketCaptionType;
            }

            set
            {
                _Visualizer.PacketCaptionType = value;
            }
        }

        #region control events

        /// <summary>
        /// A zero width or height, as before the control is laid out, leaves the visualizer's sizes
        /// unchanged.
        /// </summary>
        private void setupView()
        {
            float width = pictureBox1.Width;
            if (width == 0) return;

            float height = pictureBox1.Height;
            if (height == 0) return;

            _Visualizer.ViewWidth = width;
            _Visualizer.ViewHeight = height;
        }

        /// <summary>
        /// Check boxes are shown only when the parcel has at least one container, enabled only when
        /// their own container exists, and captioned with a packet count; with no parcel all are
        /// disabled and their visibility is left as it was.
        /// </summary>
        private void UpdateContainersChecks()
        {
            if (this.Parcel != null)
            {
                bool haveContainers = Parcel.Containers.Count > 0;

                chkMainRow.Visible = haveContainers;
                chkTopContainer.Visible = haveContainers;
                chkSideContainer.Visible = haveContainers;
                chkBackContainer.Visible = haveContainers;
                chkTopContainer.Visible = haveContainers;
                chkCornerContainer.Visible = haveContainers;

                // The main row check box stays enabled whenever a parcel exists, even if it has no
                // containers.
                chkMainRow.Enabled =  true;
                chkTopContainer.Enabled = Parcel.TopContainer != null;
                chkSideContainer.Enabled = Parcel.SideContainer != null;
                chkBackContainer.Enabled = Parcel.BackContainer != null;
                chkCornerContainer.Enabled = Parcel.CornerContainer != null;

                // The main row count comes from Parcel.Packets, while each container count below
                // comes from that container's AllPackets.
                int mainContainerCount = Parcel.Packets.Count;
                chkMainRow.Text = String.Format("P\u0159edn\u00ed \u0159ada ({0})", mainContainerCount);
                // A missing container gets the caption without a count, so a stale count from a
                // previous parcel does not remain.
                if (Parcel.TopContainer != null) chkTopContainer.Text = String.Format("Horn\u00ed vrstva ({0})", Parcel.TopContainer.AllPackets.Count);
                else chkTopContainer.Text = "Horn\u00ed vrstva";
                if (Parcel.SideContainer != null) chkSideContainer.Text = String.Format("Bo\u010dn\u00ed \u0159ada ({0})", Parcel.SideContainer.AllPackets.Count);
                else chkSideContainer.Text = "Bo\u010dn\u00ed \u0159ada";
                if (Parcel.BackContainer != null) chkBackContainer.Text = String.Format("Zadn\u00ed \u0159ada ({0})", Parcel.BackContainer.AllPackets.Count);
                else chkBackContainer.Text = "Zadn\u00ed \u0159ada";
                 if (Parcel.CornerContainer != null) chkCornerContainer.Text = String.Format("Rohov\u00e1 skupina ({0})", Parcel.CornerContainer.AllPackets.Count);
                else chkCornerContainer.Text = "Rohov\u00e1 skupina";
            }
            else
            {
                chkMainRow.Enabled = false;
                chkTopContainer.Enabled = false;
                chkSideContainer.Enabled = false;
                chkBackContainer.Enabled = false;
                chkCornerContainer.Enabled = false;
            }
        }

        /// <summary>
        /// Shared Click handler for the six view buttons: it makes them act as one radio group,
        /// then maps the single checked button to a view type.
        /// </summary>
        private void tsBtnSideView_Click(object sender, EventArgs e)
        {
            // Only ToolStripButtons are wired to this handler, so the cast is expected to succeed.
            ToolStripButton clickedButton = sender as ToolStripButton;
            clickedButton.Checked = true;
            List<ToolStripButton> allBtns = new List<ToolStripButton>();
            allBtns.AddRange(new ToolStripButton[] { tsBtn3DView, tsBtnFrontView, tsBtnRightSideView, 
                                                     tsBtnTopView, tsBtnLeftSideView, tsBtnRearView });
            foreach (ToolStripButton tsBtn in allBtns)
            {
                if (tsBtn != clickedButton) 
                {
                    tsBtn.Checked = false;
                }    
            }

            _Visualizer.Suspend();
            try
            {
                // Top view is the fallback branch, because tsBtnTopView is the one button not
                // tested by name.
                if (tsBtnRightSideView.Checked) ViewType = ParcelVisualizer.EnumViewType.RIGHTSIDE;
                else if (tsBtnLeftSideView.Checked) ViewType = ParcelVisualizer.EnumViewType.LEFTSIDE;
                else if (tsBtn3DView.Checked) ViewType = ParcelVisualizer.EnumViewType.SPACE;
                else if (tsBtnFrontView.Checked) ViewType = ParcelVisualizer.EnumViewType.FRONT;
                else if (tsBtnRearView.Checked) ViewType = ParcelVisualizer.EnumViewType.REAR;
                else ViewType = ParcelVisualizer.EnumViewType.TOP;
            }
            finally
            {
                _Visualizer.Resume();
            }
        }

        /// <summary>
        /// Shared Click handler for all five container check boxes: it clears the highlight and
        /// pushes all five states each time, so the visualizer never keeps one stale flag.
        /// </summary>
        private void chkMainRow_Click(object sender, EventArgs e)
        {
            _Visualizer.Suspend();
            try
            {
                _Visualizer.HighlightPacket = null;
                _Visualizer.ShowMainRow = chkMainRow.Checked;
                _Visualizer.ShowBackContainer = chkBackContainer.Checked;
                _Visualizer.ShowTopContainer = chkTopContainer.Checked;
                _Visualizer.ShowSideContainer = chkSideContainer.Checked;
                _Visualizer.ShowCornerContainer = chkCornerContainer.Checked;
            }
            finally
            {
                _Visualizer.Resume();
            }
        }

        /// <summary>
        /// Last mouse position seen during a drag; MouseMove replaces it after each step, so every
        /// delta is relative to the previous event.
        /// </summary>
        private Point _moveStartPoint;
        private bool _isMouseDown = false;
        /// <summary>
        /// Decided once at MouseDown and then used by every MouseMove until the button is released.
        /// </summary>
        private bool _isValveMoving = false;
        private Axis _movingValve = Axis.AXIS_X;
        /// <summary>
        /// Hit-tests the three valves at the press point; if several match, X wins over Y and Y
        /// over Z, and a press on no valve starts panning.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            _isMouseDown = true;

            bool mouseXValvePress = _Visualizer.getIsMouseOnValveX(e.Location);
            bool mouseYValvePress = _Visualizer.getIsMouseOnValveY(e.Location);
            bool mouseZValvePress = _Visualizer.getIsMouseOnValveZ(e.Location);

            _moveStartPoint = e.Location;
            _isValveMoving = mouseXValvePress |
                             mouseYValvePress |
                             mouseZValvePress;

            if (_isValveMoving) 
            { 
                if (mouseXValvePress) _movingValve = Axis.AXIS_X;
                else if (mouseYValvePress) _movingValve = Axis.AXIS_Y;
                else _movingValve = Axis.AXIS_Z;
    
                pictureBox1.Cursor = Cursors.Hand;
            }
            else pictureBox1.Cursor = Cursors.SizeAll;
        }

        /// <summary>
        /// Turns a horizontal pixel delta into a percentage of the parcel's projected width,
        /// measured from the left-front-bottom to the right-front-bottom corner. With a 400 px
        /// width, a 20 px drag adds 5, and the result is clamped to 0..100.
        /// </summary>
        internal void moveXValve(float difX)
        {
            PointF SAF = _Visualizer.SpaceToView(this.Parcel.RightFrontBottom);
            PointF SBF = _Visualizer.SpaceToView(this.Parcel.LeftFrontBottom);
            float sizeScreenX = SAF.X - SBF.X;
            float Difference_toZooming = ((difX) / (sizeScreenX)) * 100;
            
            _Visualizer.Suspend();
            try
            {
                // The property setter forwards each intermediate value, and the clamp below
                // corrects it while the visualizer is still suspended.
                XValve += Difference_toZooming;

                if (XValve > 100) XValve = 100;
                else if (XValve < 0) XValve = 0;
            }
            finally
            {
                _Visualizer.Resume();
            }
        }

        /// <summary>
        /// Same conversion along the projected vertical distance from the left-rear-bottom to the
        /// left-front-bottom corner. With front at y 500 and rear at y 300, sizeScreen is 200, so a
        /// 20 px drag down adds 10.
        /// </summary>
        internal void moveYValve(float difY)
        {
            PointF SAF = _Visualizer.SpaceToView(this.Parcel.LeftFrontBottom);
            PointF SBF = _Visualizer.SpaceToView(this.Parcel.LeftRearBottom);
            float sizeScreen = SAF.Y - SBF.Y;
            float Difference_toZooming = ((difY) / (sizeScreen)) * 100;

            _Visualizer.Suspend();
            try
            {
                YValve += Difference_toZooming;

                if (YValve > 100) YValve = 100;
                else if (YValve < 0) YValve = 0;
            }
            finally
            {
                _Visualizer.Resume();
            }
        }

        /// <summary>
        /// Uses the vertical distance from bottom to top; screen Y grows downward, so with bottom
        /// at y 300 and top at y 100 sizeScreen is -200, and dragging 20 px up (difZ -20) adds 10.
        /// </summary>
        internal void moveZValve(float difZ)
        {
            PointF SAF = _Visualizer.SpaceToView(this.Parcel.LeftFrontBottom);
            PointF SBF = _Visualizer.SpaceToView(this.Parcel.LeftFrontTop);
            float sizeScreen = SBF.Y - SAF.Y;
            float Difference_toZooming = ((difZ) / (sizeScreen)) * 100;

            _Visualizer.Suspend();
            try
            {
                ZValve += Difference_toZooming;

                if (ZValve > 100) ZValve = 100;
                else if (ZValve < 0) ZValve = 0;
            }
            finally
            {
                _Visualizer.Resume();
            }
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // _isValveMoving is not cleared here; it is only read while the button is down, and
            // MouseDown sets it afresh.
            _isMouseDown = false;
            pictureBox1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// While the button is down, each event pans or moves the chosen valve by the delta since
        /// the last event; otherwise it only changes the cursor when hovering a valve.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDown)
            {
                _Visualizer.Suspend();
                try
                {
                    Point difPoint = new Point(e.Location.X - _moveStartPoint.X, e.Location.Y - _moveStartPoint.Y);
                    if (!_isValveMoving)
                    {
                        _Visualizer.ShiftView(difPoint);
                    }
                    else
                    {
                        switch (_movingValve)
                        {
                            case Axis.AXIS_X:                        
                                moveXValve(difPoint.X);                  
                                break;
                            case Axis.AXIS_Y:
                                moveYValve(difPoint.Y);
                                break;
                            case Axis.AXIS_Z:
                                // The Z valve follows vertical mouse movement, like Y, because
                                // moveZValve measures the parcel's height on screen.
                                moveZValve(difPoint.Y);
                                break;
                        }
                    }
                    PrepareView(false);
                }
                finally 
                { 
                    _Visualizer.Resume(); 
                }

                // Updated after the step so the next delta is incremental; without it each move
                // would reapply the whole drag from the press point.
                _moveStartPoint = e.Location;
            }
            else
            {
                bool mouseXValvePress = _Visualizer.getIsMouseOnValveX(e.Location);
                bool mouseYValvePress = _Visualizer.getIsMouseOnValveY(e.Location);
                bool mouseZValvePress = _Visualizer.getIsMouseOnValveZ(e.Location);

                if (mouseXValvePress | mouseYValvePress | mouseZValvePress)
                {
                    pictureBox1.Cursor = Cursors.Hand;
                }
                else pictureBox1.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A double click raises both this and DoubleClick, so one double click recentres, sets
        /// zoom to 1 and also resets the valves.
        /// </summary>
        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _Visualizer.Suspend();
            try
            {
                _Visualizer.ResetCenter();
                Zoom = 1;
            }
            finally
            {
                _Visualizer.Resume();
            }
        }

        private void chkMainRow_CheckedChanged(object sender, EventArgs e)
        { 
        }

        private void tsComboName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's item index is cast straight to the enum, so the item order must match
            // the enum's value order.
            PacketCaptionType = (ParcelVisualizer.EnumPacketCaption)tsComboName.SelectedIndex;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            ResetValves();
            PrepareView(false);
        }

        /// <summary>
        /// Each 120-unit wheel notch changes zoom by 0.05; a result at or below zero becomes 0.1,
        /// so zoom 0.05 with one notch down gives 0.1.
        /// </summary>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            float newZoom = _Visualizer.Zoom;
            newZoom += e.Delta * (1f / 2400);

            if (newZoom <= 0) newZoom = 0.1f;

            _Visualizer.Zoom = newZoom;
        }
        #endregion

        /// <summary>
        /// When the visualizer already has a size, MainZoom is scaled by the new-to-old size ratio.
        /// If either side shrank it uses the smaller ratio, otherwise the larger: 800x600 to
        /// 400x600 halves it, and 800x600 to 1000x700 multiplies it by 1.25.
        /// </summary>
        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            float width = pictureBox1.Width;
            // Guards the division below and skips sizes reported while the control is collapsed.
            if (width == 0) return;

            float height = pictureBox1.Height;
            if (height == 0) return;

            float visWidth = this.ViewWidth;
            float visHeight = this.ViewHeight;

            float deltaWidth = width - visWidth;
            float deltaHeight = height - visHeight;

            if ((visWidth > 0) && (visHeight > 0))
            {
                float aspectX = (width) / (visWidth);
                float aspectY = (height) / (visHeight);

                if (Math.Min(deltaWidth, deltaHeight) < 0)
                    _Visualizer.MainZoom = Math.Min(aspectX, aspectY) * _Visualizer.MainZoom;
                else
                    _Visualizer.MainZoom = Math.Max(aspectX, aspectY) * _Visualizer.MainZoom;

                // Only changed dimensions are written back, so the stored view size matches the
                // picture box for the next resize.
                if (deltaWidth != 0) _Visualizer.ViewWidth = width;
                if (deltaHeight != 0) _Visualizer.ViewHeight = height;
            }
            else
            {
                if (this.Parcel != null)
                {
                    // With no stored size yet, a default zoom and shift are set up only if a
                    // parcel exists.
                    _Visualizer.SetupDefaultZoomAndShift();
                }
            }

            _Visualizer.UpdateView();
            PrepareView(false);           
        }

        /// <summary>
        /// Clicking a packet highlights it, and clicking the highlighted one again clears it; a
        /// click where no packet is found leaves the highlight as it is.
        /// </summary>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            IPlacedPacket pckt = _Visualizer.getTopMostPacketAt(e.Location);
            if (pckt != null)
            {
                if (pckt != HighlightPacket) HighlightPacket = pckt;
                else HighlightPacket = null;
            }
        }


        #region Animation

        private void tsBtnPlay_Click(object sender, EventArgs e)
        {
            if (!PlayStatus.Playing)
            {
                // start
                StartAnimation();
            }
            else
            {
                // stop
                StopAnimation();
            }
        }

        /// <summary>
        /// buildList true is passed only by the Parcel setter; every other caller redraws with
        /// false.
        /// </summary>
        void PrepareView(bool buildList)
        {
            _Visualizer.PrepareView(buildList);
        }

        void ResetValves()
        {
            _Visualizer.ResetValves();
        }

        /// <summary>
        /// The code below treats LastIndex -1 as no step chosen yet.
        /// </summary>
        void ResetAnimation()
        {
            PlayStatus = new ParcelVisualizer.PlayStatus();
            UpdateAnimationButtons();
        }

        /// <summary>
        /// Clears the highlight and valves, then sets where playback starts: from 0 when no step is
        /// chosen or the last one is already shown, otherwise one step on. With 5 packets, index 4
        /// restarts at 0 and index 2 moves to 3.
        /// </summary>
        void StartAnimation()
        {
            _Visualizer.Suspend();
            try
            {
                HighlightPacket = null;
                ResetValves();

                if ((PlayStatus.LastIndex == -1) || !(PlayStatus.LastIndex < _Visualizer.ShownPackets.Count - 1))
                    PlayStatus.LastIndex = 0;
                else PlayStatus.LastIndex++;
                PlayStatus.Playing = true;
                // Each tick then advances one packet at the designer's 1000 ms interval.
                timer1.Start();

                PrepareView(false);

                tsBtnPlay.Checked = true;
                tsBtnPlay.Image = Properties.Resources.media_playback_pause_blue;

                // Step and end buttons stay disabled during playback; StopAnimation recomputes
                // them through UpdateAnimationButtons.
                tsBtnShowNext.Enabled = false;
                tsBtnShowPrev.Enabled = false;
                tsBtnEnd.Enabled = false;
            }
            finally
            {
                _Visualizer.Resume();
            }
        }

        /// <summary>
        /// Stops the timer and restores the play icon; the current LastIndex is kept, so Play or
        /// the step buttons continue from it.
        /// </summary>
        void StopAnimation()
        {
            PlayStatus.Playing = false;
            timer1.Stop();
            tsBtnPlay.Checked = false;
            tsBtnPlay.Image = Properties.Resources.media_playback_play_blue;
            UpdateAnimationButtons();
        }

        /// <summary>
        /// Next and End are enabled for an index from 0 to Count-2, and Prev for any index above 0.
        /// With 3 packets, index 1 enables all three and index 2 enables only Prev; an empty list
        /// disables everything, Play included.
        /// </summary>
        void UpdateAnimationButtons()
        {
            if (_Visualizer.ShownPackets.Count > 0)
            {
                tsBtnPlay.Enabled = true;
                tsBtnShowNext.Enabled = (PlayStatus.LastIndex > -1) && (PlayStatus.LastIndex < _Visualizer.ShownPackets.Count - 1);
                tsBtnShowPrev.Enabled = PlayStatus.LastIndex > 0;
                tsBtnEnd.Enabled = (PlayStatus.LastIndex > -1) && (PlayStatus.LastIndex < _Visualizer.ShownPackets.Count - 1);
            }
            else
            {
                tsBtnEnd.Enabled = false;
                tsBtnShowPrev.Enabled = false;
                tsBtnShowNext.Enabled = false;
                tsBtnPlay.Enabled = false;
            }
        }

        /// <summary>
        /// Advances one packet per tick and stops as soon as the last index is reached. With 3
        /// packets from index 0, one tick gives 1 and the next gives 2 and stops.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (PlayStatus.Playing)
            {
                if (PlayStatus.LastIndex < _Visualizer.ShownPackets.Count - 1)
                {
                    PlayStatus.LastIndex++;
                    if (PlayStatus.LastIndex == _Visualizer.ShownPackets.Count - 1) StopAnimation();
                }
                else
                {
                    StopAnimation();
                }

                PrepareView(false);
            }
        }

        private void tsBtnShowNext_Click(object sender, EventArgs e)
        {
            // From the unset state -1 the first step shows packet 0; otherwise it advances only
            // while below the last index.
            if ((PlayStatus.LastIndex == -1) && (_Visualizer.ShownPackets.Count > 0)) PlayStatus.LastIndex = 0;
            else if (PlayStatus.LastIndex < _Visualizer.ShownPackets.Count - 1) PlayStatus.LastIndex++;
            PrepareView(false);
            UpdateAnimationButtons();
        }

        private void tsBtnShowPrev_Click(object sender, EventArgs e)
        {
            // Never goes below 0.
            if (PlayStatus.LastIndex > 0) PlayStatus.LastIndex--;
            PrepareView(false);
            UpdateAnimationButtons();
        }

        /// <summary>
        /// Stops playback and jumps to the last packet; with an empty list the index becomes -1.
        /// </summary>
        private void tsBtnEnd_Click(object sender, EventArgs e)
        {
            StopAnimation();
            PlayStatus.LastIndex = _Visualizer.ShownPackets.Count - 1;
            UpdateAnimationButtons();
            PrepareView(false);
        }

        /// <summary>
        /// These three EnabledChanged handlers swap each button between its two icons so a disabled
        /// button looks disabled.
        /// </summary>
        private void tsBtnShowPrev_EnabledChanged(object sender, EventArgs e)
        {
            if (!tsBtnShowPrev.Enabled) tsBtnShowPrev.Image = Properties.Resources.media_skip_backward_9;
            else tsBtnShowPrev.Image = Properties.Resources.media_skip_backward_blue;
        }

        private void tsBtnShowNext_EnabledChanged(object sender, EventArgs e)
        {
            if (tsBtnShowNext.Enabled) tsBtnShowNext.Image = Properties.Resources.media_skip_forward_blue;
            else tsBtnShowNext.Image = Properties.Resources.media_skip_forward_9;
        }

        private void tsBtnEnd_EnabledChanged(object sender, EventArgs e)
        {
            if (tsBtnEnd.Enabled) tsBtnEnd.Image = Properties.Resources.media_playback_stop_blue;
            else tsBtnEnd.Image = Properties.Resources.media_playback_stop_9;
        }


        #endregion

        /// <summary>
        /// Zoom steps are left to the visualizer; these buttons pass no amount.
        /// </summary>
        private void tsBtnZoomIn_Click(object sender, EventArgs e)
        {
            _Visualizer.ZoomIn();
        }

        private void tsBtnZoomOut_Click(object sender, EventArgs e)
        {
            _Visualizer.ZoomOut();
        }

        private void ParcelViewer_SizeChanged(object sender, EventArgs e)
        {
        }

        #region Designer

        /// <summary>
        /// timer1 is created with this container, so disposing it also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when called from Dispose rather than
            // a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsBtn3DView = new System.Windows.Forms.ToolStripButton();
            this.tsBtnLeftSideView = new System.Windows.Forms.ToolStripButton();
            this.tsBtnFrontView = new System.Windows.Forms.ToolStripButton();
            this.tsBtnTopView = new System.Windows.Forms.ToolStripButton();
            this.tsBtnRearView = new System.Windows.Forms.ToolStripButton();
            this.tsBtnRightSideView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnPlay = new System.Windows.Forms.ToolStripButton();
            this.tsBtnShowPrev = new System.Windows.Forms.ToolStripButton();
            this.tsBtnShowNext = new System.Windows.Forms.ToolStripButton();
            this.tsBtnEnd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsBtnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsComboName = new System.Windows.Forms.ToolStripComboBox();
            this.chkSideContainer = new System.Windows.Forms.CheckBox();
            this.chkTopContainer = new System.Windows.Forms.CheckBox();
            this.chkBackContainer = new System.Windows.Forms.CheckBox();
            this.chkMainRow = new System.Windows.Forms.CheckBox();
            this.chkCornerContainer = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblVolumePercentage = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtn3DView,
            this.tsBtnLeftSideView,
            this.tsBtnFrontView,
            this.tsBtnTopView,
            this.tsBtnRearView,
            this.tsBtnRightSideView,
            this.toolStripSeparator1,
            this.tsBtnPlay,
            this.tsBtnShowPrev,
            this.tsBtnShowNext,
            this.tsBtnEnd,
            this.toolStripSeparator2,
            this.tsBtnZoomOut,
            this.tsBtnZoomIn,
            this.tsComboName});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(956, 33);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsBtn3DView
            // 
            this.tsBtn3DView.Checked = true;
            this.tsBtn3DView.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsBtn3DView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtn3DView.Name = "tsBtn3DView";
            this.tsBtn3DView.Size = new System.Drawing.Size(39, 30);
            this.tsBtn3DView.Text = "3D";
            this.tsBtn3DView.Click += new System.EventHandler(this.tsBtnSideView_Click);
            // 
            // tsBtnLeftSideView
            // 
            this.tsBtnLeftSideView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnLeftSideView.Name = "tsBtnLeftSideView";
            this.tsBtnLeftSideView.Size = new System.Drawing.Size(57, 30);
            this.tsBtnLeftSideView.Text = "Zleva";
            this.tsBtnLeftSideView.Click += new System.EventHandler(this.tsBtnSideView_Click);
            // 
            // tsBtnFrontView
            // 
            this.tsBtnFrontView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnFrontView.Name = "tsBtnFrontView";
            this.tsBtnFrontView.Size = new System.Drawing.Size(82, 30);
            this.tsBtnFrontView.Text = "Zep\u0159edu";
            this.tsBtnFrontView.Click += new System.EventHandler(this.tsBtnSideView_Click);
            // 
            // tsBtnTopView
            // 
            this.tsBtnTopView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnTopView.Name = "tsBtnTopView";
            this.tsBtnTopView.Size = new System.Drawing.Size(62, 30);
            this.tsBtnTopView.Text = "Shora";
            this.tsBtnTopView.Click += new System.EventHandler(this.tsBtnSideView_Click);
            // 
            // tsBtnRearView
            // 
            this.tsBtnRearView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnRearView.Name = "tsBtnRearView";
            this.tsBtnRearView.Size = new System.Drawing.Size(73, 30);
            this.tsBtnRearView.Text = "Zezadu";
            this.tsBtnRearView.Click += new System.EventHandler(this.tsBtnSideView_Click);
            // 
            // tsBtnRightSideView
            // 
            this.tsBtnRightSideView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnRightSideView.Name = "tsBtnRightSideView";
            this.tsBtnRightSideView.Size = new System.Drawing.Size(70, 30);
            this.tsBtnRightSideView.Text = "Zprava";
            this.tsBtnRightSideView.Click += new System.EventHandler(this.tsBtnSideView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 33);
            // 
            // tsBtnPlay
            // 
            this.tsBtnPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPlay.Image = global::ParcelFiller.ParcelViewer.Properties.Resources.media_playback_play_blue;
            this.tsBtnPlay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPlay.Name = "tsBtnPlay";
            this.tsBtnPlay.Size = new System.Drawing.Size(23, 30);
            this.tsBtnPlay.Text = "P\u0159ehr\u00e1t";
            this.tsBtnPlay.Click += new System.EventHandler(this.tsBtnPlay_Click);
            // 
            // tsBtnShowPrev
            // 
            this.tsBtnShowPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnShowPrev.Image = global::ParcelFiller.ParcelViewer.Properties.Resources.media_skip_backward_9;
            this.tsBtnShowPrev.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnShowPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnShowPrev.Name = "tsBtnShowPrev";
            this.tsBtnShowPrev.Size = new System.Drawing.Size(23, 30);
            this.tsBtnShowPrev.Text = "P\u0159edchoz\u00ed";
            this.tsBtnShowPrev.Click += new System.EventHandler(this.tsBtnShowPrev_Click);
            this.tsBtnShowPrev.EnabledChanged += new System.EventHandler(this.tsBtnShowPrev_EnabledChanged);
            // 
            // tsBtnShowNext
            // 
            this.tsBtnShowNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnShowNext.Image = global::ParcelFiller.ParcelViewer.Properties.Resources.media_skip_forward_9;
            this.tsBtnShowNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnShowNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnShowNext.Name = "tsBtnShowNext";
            this.tsBtnShowNext.Size = new System.Drawing.Size(23, 30);
            this.tsBtnShowNext.Text = "Dal\u0161\u00ed";
            this.tsBtnShowNext.Click += new System.EventHandler(this.tsBtnShowNext_Click);
            this.tsBtnShowNext.EnabledChanged += new System.EventHandler(this.tsBtnShowNext_EnabledChanged);
            // 
            // tsBtnEnd
            // 
            this.tsBtnEnd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnEnd.Image = global::ParcelFiller.ParcelViewer.Properties.Resources.media_playback_stop_9;
            this.tsBtnEnd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnEnd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnEnd.Name = "tsBtnEnd";
            this.tsBtnEnd.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tsBtnEnd.Size = new System.Drawing.Size(23, 30);
            this.tsBtnEnd.Text = "Konec";
            this.tsBtnEnd.Click += new System.EventHandler(this.tsBtnEnd_Click);
            this.tsBtnEnd.EnabledChanged += new System.EventHandler(this.tsBtnEnd_EnabledChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 33);
            // 
            // tsBtnZoomOut
            // 
            this.tsBtnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnZoomOut.Image = global::ParcelFiller.ParcelViewer.Properties.Resources.zoom_out_3;
            this.tsBtnZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnZoomOut.Name = "tsBtnZoomOut";
            this.tsBtnZoomOut.Size = new System.Drawing.Size(23, 30);
            this.tsBtnZoomOut.Text = "Zv\u011bt\u0161it";
            this.tsBtnZoomOut.Click += new System.EventHandler(this.tsBtnZoomOut_Click);
            // 
            // tsBtnZoomIn
            // 
            this.tsBtnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnZoomIn.Image = global::ParcelFiller.ParcelViewer.Properties.Resources.zoom_in_3;
            this.tsBtnZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnZoomIn.Name = "tsBtnZoomIn";
            this.tsBtnZoomIn.Size = new System.Drawing.Size(23, 30);
            this.tsBtnZoomIn.Text = "Zmen\u0161it";
            this.tsBtnZoomIn.Click += new System.EventHandler(this.tsBtnZoomIn_Click);
            // 
            // tsComboName
            // 
            this.tsComboName.AutoSize = false;
            this.tsComboName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsComboName.DropDownWidth = 150;
            this.tsComboName.Items.AddRange(new object[] {
            "Katalogové číslo",
            "Název",
            "Katalogové číslo + Název"});
            this.tsComboName.MaxLength = 50;
            this.tsComboName.Name = "tsComboName";
            this.tsComboName.Size = new System.Drawing.Size(121, 33);
            this.tsComboName.SelectedIndexChanged += new System.EventHandler(this.tsComboName_SelectedIndexChanged);
            // 
            // chkSideContainer
            // 
            this.chkSideContainer.AutoSize = true;
            this.chkSideContainer.Checked = true;
            this.chkSideContainer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSideContainer.Location = new System.Drawing.Point(322, 62);
            this.chkSideContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkSideContainer.Name = "chkSideContainer";
            this.chkSideContainer.Size = new System.Drawing.Size(111, 24);
            this.chkSideContainer.TabIndex = 11;
            this.chkSideContainer.Text = "Bo\u010dn\u00ed \u0159ada";
            this.chkSideContainer.UseVisualStyleBackColor = true;
            this.chkSideContainer.Click += new System.EventHandler(this.chkMainRow_Click);
            // 
            // chkTopContainer
            // 
            this.chkTopContainer.AutoSize = true;
            this.chkTopContainer.Checked = true;
            this.chkTopContainer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTopContainer.Location = new System.Drawing.Point(466, 62);
            this.chkTopContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkTopContainer.Name = "chkTopContainer";
            this.chkTopContainer.Size = new System.Drawing.Size(118, 24);
            this.chkTopContainer.TabIndex = 12;
            this.chkTopContainer.Text = "Horn\u00ed vrstva";
            this.chkTopContainer.UseVisualStyleBackColor = true;
            this.chkTopContainer.Click += new System.EventHandler(this.chkMainRow_Click);
            // 
            // chkBackContainer
            // 
            this.chkBackContainer.AutoSize = true;
            this.chkBackContainer.Checked = true;
            this.chkBackContainer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBackContainer.Location = new System.Drawing.Point(174, 62);
            this.chkBackContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkBackContainer.Name = "chkBackContainer";
            this.chkBackContainer.Size = new System.Drawing.Size(111, 24);
            this.chkBackContainer.TabIndex = 9;
            this.chkBackContainer.Text = "Zadn\u00ed \u0159ada";
            this.chkBackContainer.UseVisualStyleBackColor = true;
            this.chkBackContainer.Click += new System.EventHandler(this.chkMainRow_Click);
            // 
            // chkMainRow
            // 
            this.chkMainRow.AutoSize = true;
            this.chkMainRow.Checked = true;
            this.chkMainRow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMainRow.Location = new System.Drawing.Point(21, 62);
            this.chkMainRow.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkMainRow.Name = "chkMainRow";
            this.chkMainRow.Size = new System.Drawing.Size(116, 24);
            this.chkMainRow.TabIndex = 10;
            this.chkMainRow.Text = "P\u0159edn\u00ed \u0159ada";
            this.chkMainRow.UseVisualStyleBackColor = true;
            this.chkMainRow.CheckedChanged += new System.EventHandler(this.chkMainRow_CheckedChanged);
            this.chkMainRow.Click += new System.EventHandler(this.chkMainRow_Click);
            // 
            // chkCornerContainer
            // 
            this.chkCornerContainer.AutoSize = true;
            this.chkCornerContainer.Checked = true;
            this.chkCornerContainer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCornerContainer.Location = new System.Drawing.Point(618, 62);
            this.chkCornerContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkCornerContainer.Name = "chkCornerContainer";
            this.chkCornerContainer.Size = new System.Drawing.Size(137, 24);
            this.chkCornerContainer.TabIndex = 12;
            this.chkCornerContainer.Text = "Rohov\u00e1 oblast";
            this.chkCornerContainer.UseVisualStyleBackColor = true;
            this.chkCornerContainer.Click += new System.EventHandler(this.chkMainRow_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblVolumePercentage
            // 
            this.lblVolumePercentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVolumePercentage.AutoSize = true;
            this.lblVolumePercentage.BackColor = System.Drawing.Color.Transparent;
            this.lblVolumePercentage.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblVolumePercentage.ForeColor = System.Drawing.Color.Chartreuse;
            this.lblVolumePercentage.Location = new System.Drawing.Point(770, 62);
            this.lblVolumePercentage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVolumePercentage.Name = "lblVolumePercentage";
            this.lblVolumePercentage.Size = new System.Drawing.Size(159, 64);
            this.lblVolumePercentage.TabIndex = 13;
            this.lblVolumePercentage.Text = "80 %";
            this.lblVolumePercentage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 33);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(956, 615);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // ParcelViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblVolumePercentage);
            this.Controls.Add(this.chkSideContainer);
            this.Controls.Add(this.chkCornerContainer);
            this.Controls.Add(this.chkTopContainer);
            this.Controls.Add(this.chkBackContainer);
            this.Controls.Add(this.chkMainRow);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ParcelViewer";
            this.Size = new System.Drawing.Size(956, 648);
            this.SizeChanged += new System.EventHandler(this.ParcelViewer_SizeChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsBtn3DView;
        private System.Windows.Forms.ToolStripButton tsBtnFrontView;
        private System.Windows.Forms.ToolStripButton tsBtnTopView;
        private System.Windows.Forms.ToolStripButton tsBtnRightSideView;
        private System.Windows.Forms.CheckBox chkSideContainer;
        private System.Windows.Forms.CheckBox chkTopContainer;
        private System.Windows.Forms.CheckBox chkBackContainer;
        private System.Windows.Forms.CheckBox chkMainRow;
        private System.Windows.Forms.CheckBox chkCornerContainer;
        private System.Windows.Forms.ToolStripButton tsBtnRearView;
        private System.Windows.Forms.ToolStripButton tsBtnLeftSideView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsBtnPlay;
        private System.Windows.Forms.ToolStripButton tsBtnShowPrev;
        private System.Windows.Forms.ToolStripButton tsBtnShowNext;
        private System.Windows.Forms.ToolStripButton tsBtnEnd;
        /// <summary>
        /// Interval 1000 ms; its Tick drives the playback steps in timer1_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblVolumePercentage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsBtnZoomIn;
        private System.Windows.Forms.ToolStripButton tsBtnZoomOut;
        /// <summary>
        /// Holds three caption choices; its selected index becomes PacketCaptionType.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox tsComboName;

        #endregion
    }
}
