/*
 * Opens a popup holding PopupControl when MainControl or Button is clicked, and keeps a click that
 * only dismissed the popup from opening it again. Both controls share the same mouse handlers.
 * MouseDown sets a lock if the popup is open or closed less than 100 ms earlier, and the Click
 * that follows is ignored while the lock is set. MouseUp then starts a 100 ms timer that clears
 * the lock. Each opening creates a new PKPopup whose Opened and Closed events update this state
 * and are passed on to the component's own events.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
    public class ClickPopup : Component
    {
        /// <summary>
        /// Events
        /// </summary>
        public event EventHandler Opened;
        public event EventHandler Closed;

        private Control _mainControl;
        private Control _button;
        private Control _popupControl;
        private PKPopup _pkPopup;

        /// <summary>
        /// _isOpened, _popupLocked and _closingTime together decide whether a click may open the
        /// popup.
        /// </summary>
        private bool _isOpened = false;
        private bool _popupLocked = false;

        /// <summary>
        /// Offset passed to PKPopup.Show, relative to the anchoring control.
        /// </summary>
        private System.Drawing.Point _popupShift = new Point(0, 0);

        private DateTime _closingTime = DateTime.MinValue;

        private System.ComponentModel.IContainer components = null;

        public ClickPopup()
        {
            InitializeComponent();
        }

        public ClickPopup(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Setting a new control moves the mouse and click handlers from the old control to the new
        /// one; setting null only detaches them.
        /// </summary>
        public Control MainControl
        {
            get { return _mainControl; }
            set
            {
                if (_mainControl != value && _mainControl != null)
                {
                    _mainControl.MouseDown -= new MouseEventHandler(_mainControl_MouseDown);
                    _mainControl.MouseUp -= new MouseEventHandler(_mainControl_MouseUp);
                    _mainControl.Click -= new EventHandler(_mainControl_Click);
                }
                _mainControl = value;
                if (_mainControl != null)
                {
                    _mainControl.MouseDown += new MouseEventHandler(_mainControl_MouseDown);
                    _mainControl.MouseUp += new MouseEventHandler(_mainControl_MouseUp);
                    _mainControl.Click += new EventHandler(_mainControl_Click);
                }
            }
        }

        /// <summary>
        /// Uses the same handlers as MainControl, so clicks on either control act on one popup;
        /// Button anchors the popup only when MainControl is null.
        /// </summary>
        public Control Button
        {
            get { return _button; }
            set
            {
                if (_button != value && _button != null)
                {
                    _button.MouseDown -= new MouseEventHandler(_mainControl_MouseDown);
                    _button.MouseUp -= new MouseEventHandler(_mainControl_MouseUp);
                    _button.Click -= new EventHandler(_mainControl_Click);
                }
                _button = value;
                if (_button != null)
                {
                    _button.MouseDown += new MouseEventHandler(_mainControl_MouseDown);
                    _button.MouseUp += new MouseEventHandler(_mainControl_MouseUp);
                    _button.Click += new EventHandler(_mainControl_Click);
                }
            }
        }

        public Point PopupShift
        {
            get { return _popupShift; }
            set
            {
                _popupShift = value;
            }
        }

        private void _mainControl_Click(object sender, EventArgs e)
        {
            // if not, the close and open again => my popup is never shown!
            if (!_popupLocked)
            {
                // A fresh popup is made on every click, so Cancelled reflects only the latest one.
                _pkPopup = new PKPopup(_popupControl);
                _pkPopup.Opened += new EventHandler(_pkPopup_Opened);
                _pkPopup.Closed += new ToolStripDropDownClosedEventHandler(_pkPopup_Closed);

                if (_mainControl != null) _pkPopup.Show(_mainControl, _popupShift);
                else _pkPopup.Show(_button, _popupShift);
            }
        }

        private void _pkPopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Kept so a MouseDown arriving just after the popup closed itself is treated as the
            // closing click. For example, if the popup closes at T and MouseDown comes at T+40 ms,
            // then 40 < 100, so the lock is set and the popup is not reopened.
            _closingTime = DateTime.Now;
            _isOpened = false;

            if (Closed != null) Closed(this, e);
        }

        private void _pkPopup_Opened(object sender, EventArgs e)
        {
            _isOpened = true;
            if (Opened != null) Opened(this, e);
        }

        public Control PopupControl
        {
            get { return _popupControl; }
            set { _popupControl = value; }
        }

        private void _mainControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (_isOpened || (DateTime.Now - _closingTime).TotalMilliseconds < 100) _popupLocked = true;
        }

        private void _mainControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (_popupLocked)
            {
                // unlock the popup
                Timer timer = new Timer();
                // Each locked click gets its own timer; the first tick disables it and clears the
                // lock, so clicks from about 100 ms after the mouse-up can open the popup again.
                timer.Interval = 100;
                timer.Tick += new EventHandler(timer_Tick);
                timer.Enabled = true;
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Enabled = false;
            _popupLocked = false;
        }

        public bool Cancelled
        {
            get
            {
                // False until a popup has been shown.
                if (_pkPopup != null) return _pkPopup.Cancelled; else return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
