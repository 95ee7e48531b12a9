/*
 * Builds and runs the dashboard page. LoadWidgets takes the widgets from the module manager, wraps
 * each in a DashBoardWidgetEnv and places it by its Position: Left ones in a row in mainContainer,
 * Top ones stacked in topContainer, Right ones side by side in bottomContainer, and Bottom ones
 * docked to this control's lower edge. The first call builds this layout and later calls only
 * reload widget data. Afterwards each widget's NeedToShowChanged event shows or hides its wrapper
 * and resizes the top strip. The IDashBoard members pass warnings to warningPanel1, and its button
 * clicks are routed by warning key to other modules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataBase;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Infrastructure;
using BussinesLayer;
using Quaretix.InShop.Designer.Infrastructure.Settings;
using Interfaces;
using LanguageManager;
using Quaretix.Collections;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    public partial class ModuleControl : UserControl, IDashBoard
    {
        #region Members

        /// <summary>
        /// Stays null until the first LoadWidgets call, so it also marks whether the layout has
        /// been built.
        /// </summary>
        List<DashBoardWidgetEnv> _widgetList; 
        /// <summary>
        /// Module id passed to ContentPanel's ShowTreeItem when an EET warning button is clicked.
        /// </summary>
        private Guid EetSettingsModuleID = new Guid("{304639A5-76D9-4BC3-B1F4-B8EA25332D0A}");

        #endregion


        #region Constructor & Initialize

        public ModuleControl()
        {
            // Widgets are not created here; LoadWidgets, or CheckAgendsStatus which calls it, must
            // run before any widget exists.
            InitializeComponent();
            //inicializace modulu pro komunikaci s agendami a poradci
            Quaretix.InShop.Misc.SecureCommunicationManager.SetupSecurityProtocols();
        }
        public void CheckAgendsStatus()
        {
            // Builds the layout on first use so that the list can be searched.
            if (_widgetList == null) LoadWidgets();
            foreach (DashBoardWidgetEnv widget in _widgetList)
	        {
                // Widgets are matched by name, and only the one named "ServerWidget" receives the
                // status check.
                if (widget.Widget.Name == "ServerWidget")
                {
                    (widget.Widget.WidgetInstance as ServerWidgetControl).CheckAgendsStatus();
                }
	        }
        }

        
        #endregion

        #region Methods

      

        public void LoadWidgets()
        {
            if (_widgetList != null)
            {
                // Lets pending window messages run before the widgets reload their data.
                Application.DoEvents();
                foreach (DashBoardWidgetEnv widgetEnv in _widgetList)
                {
                    IDashBoardWidget db = widgetEnv.Widget;
                    if(db != null)
                    {
                        db.LoadData();
                        if (db is IDashBoardWidgetEx)
                        {
                            IDashBoardWidgetEx ex = db as IDashBoardWidgetEx;
                            // The right icon's enabled state is copied to the wrapper only when
                            // the widget supplies a right icon.
                            if (ex.RightIcon != null) widgetEnv.RightIconEnabled = ex.RightIconEnabled;
                        }
                    }
                    
                }
            }
            else
            {
                // The order of this list sets the placement order inside each container.
                List<IDashBoardWidget> ll = InstanceInfo.Infrastructure.ModuleManager.GetWidgets();
                _widgetList = new List<DashBoardWidgetEnv>();
                int i = 0;
                int j = 0;
                // Left widgets start 25 px from the left and 10 px from the top, with 25 px
                // between neighbours.
                int ostep = 25;
                int yoff = 10;
                int o = ostep;
                int y = yoff;
                int ydown = yoff;
                const int deltaX = 25;
                const int deltaY = 15;
                int l = ostep;
                int hmin = 0;
                int hTop = 0;
                Control flColTop = null;
                Control flColBottom = null;
                // Layout of mainContainer is held off while Left wrappers are added and resized.
                this.mainContainer.SuspendLayout();
                List<DashBoardWidgetEnv> HractiValues = new List<DashBoardWidgetEnv>();
                for (int idx = 0; idx < ll.Count; idx++)
                {
                    IDashBoardWidget widget = ll[idx];
                    DashBoardWidgetEnv ctrl = new DashBoardWidgetEnv();
                    _widgetList.Add(ctrl);
                    ctrl.ToolTip = this.mkToolTip1;
                    ctrl.Visible = false;
                    ctrl.BackColor = Color.Transparent;
                    if (widget.WidgetInstance != null)
                    {
                        (widget.WidgetInstance as IDashBoardWidgetControl).DashBoard = this;
                        (widget.WidgetInstance as IDashBoardWidgetControl).NeedToShowChanged -= new EventHandler(WidgetInstance_VisibleChanged);
                        (widget.WidgetInstance as IDashBoardWidgetControl).NeedToShowChanged += new EventHandler(WidgetInstance_VisibleChanged);
                    }
                    if (widget.Position == WidgetPosition.Left)
                    {
                        if (widget.WidgetInstance != null)
                        {
                            ctrl.Width = widget.WidgetInstance.Width;
                            ctrl.Height = widget.WidgetInstance.Height + ctrl.HeaderHeight;
                            // hmin is the tallest Left wrapper so far: a shorter one is raised to
                            // it, and a taller one raises hmin. Earlier, shorter wrappers are
                            // raised by the loop after placement.
                            if (ctrl.Height < hmin) ctrl.Height = hmin;
                            if (hmin < ctrl.Height) hmin = ctrl.Height;
                            HractiValues.Add(ctrl);
                        }
                        ctrl.Margin = new Padding(5);
                        // Wrappers are placed by coordinates, not docked: with widths 300 and 200
                        // the first spans 25–325 and the second starts at 350, both at top 10.
                        ctrl.Left = o;
                        ctrl.Top = y;
                        this.mainContainer.Controls.Add(ctrl);
                        ctrl.SendToBack();
                        j++;
                        o = ctrl.Right + deltaX;
                        ydown = ctrl.Bottom + deltaY;
                    }
                    else if (widget.Position == WidgetPosition.Top)
                    {
                        if (widget.WidgetInstance != null)
                        {
                            ctrl.Height = widget.WidgetInstance.Height;
                            ctrl.Width = widget.WidgetInstance.Width;
                            // The top strip grows to the tallest Top widget seen so far.
                            if (topContainer.Height < ctrl.Height) topContainer.Height = ctrl.Height;
                        }
                        this.topContainer.Controls.Add(ctrl);
                        ctrl.Dock = DockStyle.Top;
                        if (topContainer.Height <= 10) topContainer.MinimumSize = new Size(0, 40);
                        // The first Top widget takes the strip's full client height and starts the
                        // hTop total.
                        if (topContainer.Controls.Count == 1)
                        {
                            ctrl.Height = topContainer.ClientSize.Height;
                            hTop += ctrl.Height;
                        }
                        flColTop = ctrl;
                    }
                    else if (widget.Position == WidgetPosition.Right)
                    {
                        if (widget.WidgetInstance != null)
                        {
                            ctrl.Height = widget.WidgetInstance.Height;
                            ctrl.Width = widget.WidgetInstance.Width;
                            // The bottom strip grows to the tallest Right widget, and each Right
                            // wrapper, docked to the left, is given the strip's client height.
                            if (this.bottomContainer.Height < ctrl.Height) this.bottomContainer.Height = ctrl.Height;
                        }
                        this.bottomContainer.Controls.Add(ctrl);
                        ctrl.Dock = DockStyle.Left;
                        ctrl.Height = bottomContainer.ClientSize.Height;
                        if (bottomContainer.Height <= 10) bottomContainer.MinimumSize = new Size(0, 40);
                        flColBottom = ctrl;
                    }
                    else if (widget.Position == WidgetPosition.Bottom)
                    {
                        // Bottom widgets (the messages) lie along the bottom edge of the page, beneath the bottom row.
                        if (widget.WidgetInstance != null) ctrl.Height = widget.WidgetInstance.Height;
                        this.Controls.Add(ctrl);
                        ctrl.Dock = DockStyle.Bottom;
                    }
                    // The widget is loaded only after its wrapper is sized and parented.
                    ctrl.LoadWidget(widget);
                    if (widget.Position == WidgetPosition.Top)
                    {
                        // Top widgets after the first add their height to hTop only when they need
                        // to be shown, and the strip grows to that sum.
                        if (topContainer.Controls.Count > 1)
                        {
                            if (widget.WidgetInstance != null && (widget.WidgetInstance as IDashBoardWidgetControl).NeedToShow)
                            {
                                hTop += ctrl.Height;
                                if (topContainer.Height < hTop) topContainer.Height = hTop;
                            }
                        }
                    }
                    ctrl.Visible = widget.WidgetInstance != null && (widget.WidgetInstance as IDashBoardWidgetControl).NeedToShow;
                    
                }
                
                // A single Top widget fills the whole strip.
                if(flColTop != null && topContainer.Controls.Count == 1)
                {
                    flColTop.Dock = DockStyle.Fill;
                }
                // Docking lays out the last added first: brought to the front, the Fill widget is laid out
                // last and takes the rest of the row instead of lying beneath the others.
                if (flColBottom != null)
                {
                    flColBottom.Dock = DockStyle.Fill;
                    flColBottom.BringToFront();
                }
                // Makes every Left wrapper as tall as the tallest: heights 180 then 230 leave hmin
                // at 230, so the first is raised to 230.
                foreach (DashBoardWidgetEnv item in HractiValues)
                {
                    if (item.Height < hmin) item.Height = hmin;
                }
                // Shrinks the strip to the summed heights; with no Top widgets hTop stays 0, so
                // the strip drops to its minimum size.
                if (topContainer.Height > hTop) topContainer.Height = hTop;
                this.mainContainer.ResumeLayout();
                this.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Called when a widget's need to be shown changes; the sender is the widget control.
        /// </summary>
        void WidgetInstance_VisibleChanged(object sender, EventArgs e)
        {
            var ctrl = sender as Control;
            // The wrapper is the control's parent or grandparent; when neither is a
            // DashBoardWidgetEnv the event is ignored.
            DashBoardWidgetEnv par = ctrl.Parent as DashBoardWidgetEnv;
            if (par == null) par = ctrl.Parent.Parent as DashBoardWidgetEnv;
            if (par == null) return;

            par.Visible = (ctrl as IDashBoardWidgetControl).NeedToShow;
            if (par.Widget.Position == WidgetPosition.Top)
            {
                // The top strip is resized to the sum of its visible wrappers: two visible at 40
                // and 60 give 100, and hiding the 60 one gives 40.
                int hh = 0;
                foreach (Control item in topContainer.Controls)
                {
                    if (item.Visible)
                        hh += item.Height;
                }
                topContainer.Height = hh;                
            }
        }

        #endregion

        private void ModuleControl_VisibleChanged(object sender, EventArgs e)
        {
            // Does nothing before the widgets are loaded or after the control is disposed.
            if (_widgetList != null && !this.IsDisposed)
            {
                foreach (DashBoardWidgetEnv item in _widgetList)
                {
                    IDashBoardWidget w = item.Widget;
                    // Each widget is told the dashboard's new visibility state.
                    if (w != null) w.DashboardVisibilityChanged(this.Visible);
                }
            }
        }

        #region IDashboard Members

        /// <summary>
        /// Zobrazi varovani v panelu na hornim okraji dashboardu
        /// </summary>
        /// <param name="message">Text varovaní</param>
        /// <param name="strong">Silne varovani se zobrazi cerveny prouzek, slabe zlute</param>
        /// <param name="key">Unikátní klic varovani</param>
        /// <param name="buttonText">Text na tlacitku, muze byt prazdny</param>
        public void ShowWarning(string message, bool strong, string key, string buttonText, string category)
        {
            // The panel's add methods take the button text before the key, unlike this method's
            // parameter order.
            if (strong) warningPanel1.AddStrongWarning(message, buttonText, key,category);
            else warningPanel1.AddWarning(message, buttonText, key,category);
        }

        /// <summary>
        /// Kompletne smaze vsechna varovani v panelu na horním okraji dashboardu
        /// </summary>
        public void HideWarnings()
        {
            // Removes warnings of every category.
            warningPanel1.ClearAll();
        }
        /// <summary>
        /// Smaze varování v dané kategorii v panelu na horním okraji dashboardu
        /// </summary>
        public void HideWarnings(string category)
        {
            warningPanel1.ClearAll(category);
        }

        #endregion



        /// <summary>
        /// Reakce na kliknuti na tlacitko varovani v panelu s varovanim podle klice varovani
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void warningPanel1_OnActionButtonClick(object sender, WarningButtonEventArgs e)
        {
            // Keys are compared lower-cased, so "EET" and "eet" are treated alike; keys not listed
            // are ignored.
            switch (e.Key.ToLower())
            {
                case "gotoeetsettings":
                case "eet":
                    // Asks the ContentPanel module to show the EET settings tree item, identified
                    // by the module id and a numeric item id.
                    InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("ContentPanel", "ShowTreeItem", new object[] { this.EetSettingsModuleID, 7700001});
                    break;
                case "gdpr":
                    // The GDPR key opens the GDPR settings through a link.
                    InstanceInfo.Infrastructure.InterModuleMethodInvoker.FollowLink("agend:settings-gdpr");
                    break;
            }

        }
     
    }
}
