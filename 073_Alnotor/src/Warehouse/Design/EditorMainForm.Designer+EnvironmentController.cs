/*
 * Manages the editor main form's docking layout and its connection to a storage server.
 * SetVisiblePanells is the central switch: it pauses dock-manager redraw, shows or hides the main
 * panels, MDI children and toolbars, re-docks panels, and then reapplies remembered sizes through
 * SetPanelsSize. GetCurrentPanelSize measures the live layout into a PanelsSizeSetting, which
 * SavePanelSize stores and RestorePanelSize reloads into the shared panelsSizeSetting field.
 * Connecting goes from a dialog to GetConnector, then ConnectToServer, ConnectTo and
 * OpenFromConnector, then OnConnectedToServer; a failure falls back to OpenEmpty. InitializeManual
 * builds the floating debugger panels and runs between the dock manager's BeginInit and EndInit.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Printing;
using System.ServiceModel;
using System.IO;
using System.Management;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Alnotor.Warehouse;
using DevExpress.XtraBars;
using Alnotor.Infrastructure;
using DevExpress.XtraBars.Docking;

namespace Alnotor.Warehouse.Design
{
    public partial class EditorMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Entering and leaving the environment panel both call UpdateCommandsManager, so command
        /// state is refreshed on every focus change into or out of this panel.
        /// </summary>
        private void EnvironmentDockPanel_Leave(object sender, EventArgs e)
        {
            environmentControl1.UpdateCommandsManager();
        }

        private void EnvironmentDockPanel_Enter(object sender, EventArgs e)
        {
            environmentControl1.UpdateCommandsManager();
        }

        /// <summary>
        /// Acts as a toggle driven by isDiagnisticsStarted. The first click starts a measurement,
        /// and the next click ends it and shows the results.
        /// </summary>
        private void PerformanceMeasurementButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!isDiagnisticsStarted)
            {
                // The socket platform is switched on before the address prompt. If the user
                // cancels the prompt, nothing is started and the flag stays false, so the next
                // click tries to start again.
                CreatorPlatformRPC.UseSocketPlatform = true;
                if (!IPAdressEditForm.SetIpAdressAndPort())
                    return;
                // The flag is set only when BeginPerformanceMeasurement reports success, so a
                // failed start leaves the button in start mode.
                if (Debugger.Instance.BeginPerformanceMeasurement())
                    isDiagnisticsStarted = true;
            }
            else
            {
                try
                {
                    var result = Debugger.Instance.EndPerformanceMeasurement();
                    // The measurement result is shown in DiagnosticsForm against the current
                    // environment host.
                    DiagnosticsForm.LoadData(result, this.EnvironmentHost, "");
                }
                catch (Exception)
                { 
                
                }
                finally
                {
                    // The flag is cleared in finally, so ending or loading the results returns the
                    // toggle to start mode even when either step throws.
                    isDiagnisticsStarted = false;
                }
            }
        }

        private void CleanConfButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            bool res = FinderUnusedActions.GetUnusedActions(this.EnvironmentHost);
        }

        private void barButtonItem41_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start("https://help.example/support/category:574/");
        }

        /// <summary>
        /// Applies the cached panelsSizeSetting to the three side panels and to the window's state
        /// and bounds. Any exception is logged and stops the remaining steps.
        /// </summary>
        private void SetPanelsSize()
        {
            // Nothing is applied while panels are hidden. SetVisiblePanells(true) sets
            // panellsVisible before it calls this method, so the sizes take effect when the panels
            // are shown.
            if (!panellsVisible)
                return;
            try
            {
                var sezeSetting = panelsSizeSetting;
                if (sezeSetting == null)
                    return;
                // A value of zero or less means "not recorded", for example when the parent was
                // missing in GetCurrentPanelSize, and leaves that panel's size unchanged.
                // SetPanelSize resizes the topmost parent panel, so a panel sitting in a tab group
                // resizes the whole group.
                if (sezeSetting.ActionWidth > 0)
                    SetPanelSize(actionsDockPanel, new Size(sezeSetting.ActionWidth, actionsDockPanel.Height));
                if (sezeSetting.DebugPanelHeigh > 0)
                    SetPanelSize(dockPanel2, new Size(dockPanel2.Width, sezeSetting.DebugPanelHeigh));
                if (sezeSetting.PropertyGridWidth > 0)
                    SetPanelSize(dockPanel1, new Size(sezeSetting.PropertyGridWidth, dockPanel1.Height));

                // The state is stored as an enum name such as "Maximized". Text that is not a
                // FormWindowState name makes Enum.Parse throw, which the catch below logs.
                var ws = sezeSetting.WindowState;
                if (!String.IsNullOrEmpty(ws))
                    this.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), ws);

                // A saved minimized state is turned into maximized so the editor never restores
                // into a minimized window.
                if (this.WindowState == FormWindowState.Minimized)
                  this.WindowState = FormWindowState.Maximized;

                // Saved bounds only matter for a normal window. They round-trip through
                // RectangleConverter in the same culture as GetCurrentPanelSize, so with a comma
                // list separator "10, 20, 800, 600" becomes a window at (10,20) sized 800 by 600.
                if (this.WindowState == FormWindowState.Normal)
                {                
                    string bounds = sezeSetting.Bounds;
                    if (!String.IsNullOrEmpty(bounds))
                    {
                        var boundsConvert = new System.Drawing.RectangleConverter();
                        var rect = (Rectangle)boundsConvert.ConvertFromString(bounds);
                        this.DesktopBounds = rect;
                    }
                }

            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
            }
        }

        /// <summary>
        /// Maps a flag to DockVisibility: false gives Hidden and true gives Visible.
        /// </summary>
        private static DevExpress.XtraBars.Docking.DockVisibility GetVisibility(bool visible)
        {
            if (!visible)
                return DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            return DevExpress.XtraBars.Docking.DockVisibility.Visible;
        }

        /// <summary>
        /// Recursively makes the panel and each ancestor through ParentPanel visible, and stops
        /// when ParentPanel is null.
        /// </summary>
        private void SetVisibleParent(DevExpress.XtraBars.Docking.DockPanel panel)
        {
            if (panel != null)
            {
                panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                SetVisibleParent(panel.ParentPanel);
            }
        }


        /// <summary>
        /// Makes only the ancestors visible, not this panel's own Visibility. It then shows the
        /// control container and its direct child controls; grandchildren are left as they are.
        /// </summary>
        private void SetChildVisible(DevExpress.XtraBars.Docking.DockPanel panel)
        {
            SetVisibleParent(panel.ParentPanel);
            var cc = panel.ControlContainer;
            if (cc != null)
            {
                cc.Visible = true;
                foreach (Control ctrl in cc.Controls)
                {
                    ctrl.Visible = true;
                }
            }
        }

        /// <summary>
        /// Hides the panel if it is not already hidden, then hides its control container and each
        /// direct child control, showing a message box with each name as it goes.
        /// </summary>
        private void SetChildUnVisible(DevExpress.XtraBars.Docking.DockPanel panel)
        {
            if (panel.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Hidden)
            {
                panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
                MessageBox.Show(panel.Name);
            }
            var cc = panel.ControlContainer;
            if (cc != null)
            {
                cc.Visible = false;
                MessageBox.Show(cc.Name);
                foreach (Control ctrl in cc.Controls)
                {
                    MessageBox.Show(ctrl.Name);
                    ctrl.Visible = false;
                }

            }
        }

        /// <summary>
        /// Sets every MDI child form to the requested visibility, then adjusts the form's own
        /// top-level controls whose visibility differs.
        /// </summary>
        private void SetVisibleMdiChildren(bool visible)
        { 
            foreach (Control c in this.MdiChildren)
            {
                c.Visible = visible;
            }

            foreach (Control c in this.Controls)
            {
                if (c.Visible != visible)
                {
                    // Only the MDI client area and dock panels are touched; toolbars and other
                    // controls are handled by the caller.
                    if (c is MdiClient || c is DockPanel)
                    {
                        var dp = c as DockPanel;
                        // The MDI client is set both ways, but dock panels are only ever hidden
                        // here. For example, with visible=true a hidden DockPanel stays hidden,
                        // because SetVisibleMainPanels is responsible for showing panels.
                        if (!visible || dp == null)
                        {
                            c.Visible = visible;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the MDI area, its children and all top-level dock panels. OnLoad calls this before
        /// deciding what to open.
        /// </summary>
        private void CheckNotVisiblePanels()
        { 
            SetVisibleMdiChildren(false);
        }

        /// <summary>
        /// Docks the topmost panel of the chain, so a panel inside a tab or split container moves
        /// the whole container. An index of -1 means DockTo is called without a position.
        /// </summary>
        private void PanelDockTo(DockPanel panel, DockingStyle dock, int index = -1)
        {
            if (panel == null)
                return;
            if (panel.ParentPanel != null)
            {
                PanelDockTo(panel.ParentPanel, dock, index);
                return;
            }
            if (index == -1)
            {
                panel.DockTo(dock);
            }
            else
            {
                panel.DockTo(dock, index);
            }        
        }

        /// <summary>
        /// Puts dockPanel2 at the bottom at index 0, actionsDockPanel on the left and dockPanel1 on
        /// the right. SetVisiblePanells calls this each time panels are shown.
        /// </summary>
        private void SetDocingPanels()
        {
            PanelDockTo(dockPanel2, DockingStyle.Bottom, 0);
            PanelDockTo(actionsDockPanel, DockingStyle.Left);
            PanelDockTo(dockPanel1, DockingStyle.Right);
        }

        /// <summary>
        /// Like PanelDockTo, this walks up to the root panel, so the size is applied to the
        /// outermost container and not to a panel inside it.
        /// </summary>
        private void SetPanelSize(DevExpress.XtraBars.Docking.DockPanel panel, Size size)
        {
            if (panel == null)
                return;
            if (panel.ParentPanel != null)
            {
                SetPanelSize(panel.ParentPanel, size);
                return;
            }
            panel.Size = size;
        }

        /// <summary>
        /// Showing is ignored while the editor is in the empty state (isOpenEmpty), and hiding is
        /// ignored when panels are already hidden. Showing while already visible still runs the
        /// whole sequence, including re-docking and reapplying sizes.
        /// </summary>
        public void SetVisiblePanells(bool visible)
        {
            if (visible && isOpenEmpty)
                return;
            if (!visible && !panellsVisible)
                return;
            try
            {
                // Calls the dock manager's non-public SetRedraw through reflection to pause
                // drawing while many panels change; it is switched back on after the last change.
                var mi = dockManager1.GetType().GetMethod("SetRedraw", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                mi.Invoke(dockManager1, new object[] {this, false});

                // The form itself is made visible before any panel work, and dockPanel2DockAsTab
                // runs before the panels are shown.
                if (visible && !this.Visible)
                    this.Visible = true;
                if (visible)
                    dockPanel2DockAsTab();

                // Order: main panels first, then MDI children, then re-docking (only when
                // showing), then bars and the four bar dock areas.
                SetVisibleMainPanels(visible);
                SetVisibleMdiChildren(visible);
                if (visible)
                    SetDocingPanels();

                SetVisibleBars(visible);
                barDockControlLeft.Visible = visible;
                barDockControlRight.Visible = visible;
                barDockControlBottom.Visible = visible;
                barDockControlTop.Visible = visible;
                // panellsVisible must be updated before SetPanelsSize, which returns early while
                // it is false.
                panellsVisible = visible;

                if (visible)
                {
                    SetChildVisible(dockPanel1);
                    SetChildVisible(dockPanel2);
                    SetChildVisible(actionsDockPanel);
                    SetChildVisible(environmentDockPanel);
                    
                    // Toolbars are rebuilt from the environment host's current context commands
                    // each time the panels are shown.
                    CommandCollection commands = EnvironmentHost.GetContextCommands();
                    commandsManager.UpdateToolBars(commands);

                    SetPanelsSize();

                }

                mi.Invoke(dockManager1, new object[] { this, true });
                if (!visible)
                    Invalidate();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
            }
        }

        /// <summary>
        /// Measures the live layout. The action width comes from environmentDockPanel's parent when
        /// algorithms open in tabs, and from actionsDockPanel otherwise. The debug height comes
        /// from the stack panel's parent, and the property grid width from its dock panel. Window
        /// state and desktop bounds are stored as strings.
        /// </summary>
        private PanelsSizeSetting GetCurrentPanelSize()
        {
            // Starts from zeros and empty strings, so any size whose control is missing stays 0,
            // which SetPanelsSize treats as "leave unchanged".
            PanelsSizeSetting settings1 = new PanelsSizeSetting(0,0,0,"","");
            Control control1 = null;
            if (Settings.CurrentSettings.OpenAlgorithmInTab)
            {
                control1 = environmentDockPanel.Parent;
                if (control1 != null)
                {
                    settings1.ActionWidth = control1.Width;
                }                
            }
            else
            {
                control1 = actionsDockPanel;
                if (control1 != null)
                {
                    settings1.ActionWidth = control1.Width;
                }                
            }
            control1 = debugStackDockPanel.Parent;
            if (control1 != null)
            {
                settings1.DebugPanelHeigh = control1.Height;
            }

            control1 = MainPropertyGrid.Parent;
            // The property grid sits inside a dock ControlContainer, so the code steps up one more
            // level to measure the dock panel itself.
            if (control1 is DevExpress.XtraBars.Docking.ControlContainer)
            {
                control1 = control1.Parent;
            }
            if (control1 != null)
            {
                settings1.PropertyGridWidth = control1.Width;
            }
            settings1.WindowState = this.WindowState.ToString();
            var boundsConvert = new System.Drawing.RectangleConverter();
            settings1.Bounds = boundsConvert.ConvertToString(this.DesktopBounds);
            return settings1;
        }

        /// <summary>
        /// Caches the measured layout in panelsSizeSetting before saving, so later SetPanelsSize
        /// calls use the same values that were written.
        /// </summary>
        private void SavePanelSize()
        {
            panelsSizeSetting = GetCurrentPanelSize();
            panelsSizeSetting.SaveToRegistry();
        }

        /// <summary>
        /// The current measurements are passed to LoadFromRegistry. A null result keeps the present
        /// layout and leaves panelsSizeSetting untouched.
        /// </summary>
        public void RestorePanelSize()
        {
            var settings1 = PanelsSizeSetting.LoadFromRegistry(GetCurrentPanelSize());
            if (settings1 == null)
                return;
            panelsSizeSetting = settings1;
            SetPanelsSize();
        }

        /// <summary>
        /// With checkParent true, the ancestors are processed first. The recursive call uses the
        /// default of true, so the whole ParentPanel chain gets the same visibility.
        /// </summary>
        private void SetVisiblePanel(DevExpress.XtraBars.Docking.DockPanel panel, bool visible, bool checkParent = true)
        {
            if (panel == null)
                return;
            if (checkParent)
                SetVisiblePanel(panel.ParentPanel, visible);
            // Visibility and Control.Visible are assigned only when they differ from the target,
            // so repeated calls do not set them again.
            if (panel.Visibility != GetVisibility(visible))
            {
                panel.Visibility = GetVisibility(visible);
            }
            var cc = panel as Control;
            if (cc != null)
            {
                if (cc.Visible != visible)
                    cc.Visible = visible;
            }
        }

        /// <summary>
        /// Passes checkParent=false, so the four debug and operation panels change on their own and
        /// their containers keep their state.
        /// </summary>
        private void SetVisibleErrorsPanels(bool visible)
        {
            SetVisiblePanel(debugStackDockPanel, visible, false);
            SetVisiblePanel(debugSessionDockPanel, visible, false);
            SetVisiblePanel(_dpEvaluate, visible, false);
            SetVisiblePanel(operationDockPanel, visible, false);
        }

        /// <summary>
        /// True only for the four panels that SetVisibleErrorsPanels controls; the check uses
        /// reference equality.
        /// </summary>
        private bool IsErrorsPanel(DevExpress.XtraBars.Docking.DockPanel panel)
        { 
            if (panel == debugStackDockPanel || panel == debugSessionDockPanel ||
                panel == _dpEvaluate || panel == operationDockPanel)
                return true;
            return false;
        }

        /// <summary>
        /// Unlike the error panels, these go through the parent chain, so hiding a main panel also
        /// hides the container it is docked in.
        /// </summary>
        private void SetVisibleMainPanels(bool visible)
        {
            SetVisiblePanel(actionsDockPanel, visible);
            SetVisiblePanel(environmentDockPanel, visible);
            SetVisiblePanel(dockPanel1, visible);
            SetVisiblePanel(dockPanel2, visible);
        }

        /// <summary>
        /// Builds the non-designer parts of the layout: a hidden MDI child form that hosts
        /// environmentControl1, the property grid inside dockPanel1, and five floating debugger and
        /// operation panels. Each panel and container is suspended before it is configured and
        /// resumed at the end, all inside the dock manager's BeginInit/EndInit pair.
        /// </summary>
        private void InitializeManual()
        {
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();

            envControlForm = new Form();
            envControlForm.Text = MultiLang.TR.Translate("BLIKcA-1421", "Configuration");
            envControlForm.BackColor = SystemColors.Window;
            envControlForm.ControlBox = false;
            envControlForm.Visible = false;
            if (this.environmentControl1 != null)
            {
                this.environmentControl1.Parent = envControlForm;
            }
            // Setting MdiParent needs this form to be an MDI container, otherwise WinForms throws.
            envControlForm.MdiParent = this;

            // The same handler is attached to both Enter and Leave, so focus moving in either
            // direction is handled in one place.
            envControlForm.Enter += new EventHandler(Form_EnterOrLeave);           
            envControlForm.Leave += new EventHandler(Form_EnterOrLeave);

            // The property grid fills dockPanel1's container, and GetCurrentPanelSize relies on
            // this nesting when it measures the grid's panel.
            MainPropertyGrid.Dock = DockStyle.Fill;
            dockPanel1_Container.Controls.Add(MainPropertyGrid);

            debugLogDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            debugStackDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            debugSessionDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            _dpEvaluate = new DevExpress.XtraBars.Docking.DockPanel();
            operationDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            debugLogDockPanel.SuspendLayout();
            debugStackDockPanel.SuspendLayout();
            debugSessionDockPanel.SuspendLayout();
            _dpEvaluate.SuspendLayout();
            operationDockPanel.SuspendLayout();

            // Four of the new panels are registered as root panels of the dock manager.
            // debugLogDockPanel is not in this list and is set to Hidden further down.
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            debugStackDockPanel,
            debugSessionDockPanel,
            _dpEvaluate,
            operationDockPanel});


            DevExpress.XtraBars.Docking.ControlContainer controlContainerDebugLog = new DevExpress.XtraBars.Docking.ControlContainer();
            controlContainerDebugLog.SuspendLayout();


            debugLogDockPanel.Controls.Add(controlContainerDebugLog);
            
            // Each panel gets a fixed ID so it keeps the same identity in the dock manager across
            // runs.
            debugLogDockPanel.ID = new System.Guid("{B2B75126-AA50-41EE-920F-87BA5204228F}");
            debugLogDockPanel.Name = "debugLogDockPanel";
            debugLogDockPanel.Text = MultiLang.TR.Translate("BLJcHA-2299", "Debugging log");
            debugLogDockPanel.Options.ShowAutoHideButton = true;
            debugLogDockPanel.Options.ShowCloseButton = false;
            debugLogDockPanel.Options.ShowMaximizeButton = false;

            debugLogDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            debugLogDockPanel.Controls.Add(controlContainerDebugLog);
            // dockPanel2 is suspended here and resumed with ResumeLayout(), which lays it out at
            // once, unlike the other panels resumed with false.
            this.dockPanel2.SuspendLayout();

            // Each debugger view comes from Debugger.Instance and is hosted in its own
            // ControlContainer inside its panel.
            controlContainerDebugLog.Controls.Add(Debugger.Instance.LogForm);

            DevExpress.XtraBars.Docking.ControlContainer controlContainerDebugStack = new DevExpress.XtraBars.Docking.ControlContainer();
            controlContainerDebugStack.SuspendLayout();

            debugStackDockPanel.Controls.Add(controlContainerDebugStack);
            
            debugStackDockPanel.Location = new System.Drawing.Point(-200, 0);
            debugStackDockPanel.Text = MultiLang.TR.Translate("BLJcIQ-2300", "Stack of operations");
            debugStackDockPanel.Options.ShowAutoHideButton = true;
            debugStackDockPanel.Options.ShowCloseButton = false;
            debugStackDockPanel.Options.ShowMaximizeButton = false;

            debugStackDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            debugStackDockPanel.ID = new System.Guid("{907C8BCE-408E-444F-9780-7DBA2AD226A1}");
            debugStackDockPanel.Name = "debugStackDockPanel";
            debugStackDockPanel.Controls.Add(controlContainerDebugStack);
            controlContainerDebugStack.Controls.Add(Debugger.Instance.StackControl);


            DevExpress.XtraBars.Docking.ControlContainer controlContainerDebugSession = new DevExpress.XtraBars.Docking.ControlContainer();
            controlContainerDebugSession.SuspendLayout();

            debugSessionDockPanel.Controls.Add(controlContainerDebugSession);
            
            debugSessionDockPanel.Location = new System.Drawing.Point(-200, 0);
            debugSessionDockPanel.Text = MultiLang.TR.Translate("BLJHmQ-2133", "Session");
            debugSessionDockPanel.Options.ShowAutoHideButton = true;
            debugSessionDockPanel.Options.ShowCloseButton = false;
            debugSessionDockPanel.Options.ShowMaximizeButton = false;

            debugSessionDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            debugSessionDockPanel.ID = new System.Guid("{3893EBE3-DFE1-4BBE-B914-8B812CDDF586}");
            debugSessionDockPanel.Name = "debugSessionDockPanel";

            controlContainerDebugSession.Controls.Add(Debugger.Instance.SessionControl);


            DevExpress.XtraBars.Docking.ControlContainer controlContainerEvaluate = new DevExpress.XtraBars.Docking.ControlContainer();
            controlContainerEvaluate.SuspendLayout();
            
            _dpEvaluate.Location = new System.Drawing.Point(-200, 0);
            _dpEvaluate.Text = MultiLang.TR.Translate("BLIKcA-1427", "Calculate");
            _dpEvaluate.Options.ShowAutoHideButton = true;
            _dpEvaluate.Options.ShowCloseButton = false;
            _dpEvaluate.Options.ShowMaximizeButton = false;

            _dpEvaluate.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            _dpEvaluate.ID = new System.Guid("{37B7D3FC-54D0-4CDE-BF7F-7137E43A3CA6}");
            _dpEvaluate.Name = "Debug evaluate dock panel";
            _dpEvaluate.Controls.Add(controlContainerEvaluate);
            controlContainerEvaluate.Controls.Add(Debugger.Instance.EvaluateControl);



            operationDockPanel.Location = new System.Drawing.Point(-200, 0);
            operationDockPanel.Text = MultiLang.TR.Translate("BLJYDw-2236", "References to the operation");
            operationDockPanel.Options.ShowAutoHideButton = true;
            operationDockPanel.Options.ShowCloseButton = false;
            operationDockPanel.Options.ShowMaximizeButton = false;

            operationDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            operationDockPanel.ID = new System.Guid("30A5A193-86DA-4488-83B4-271D173DEB66");
            operationDockPanel.Name = "OperationReferences";


            // The operation panel's container is kept in the Operation_Container field; no control
            // is added to it in this method.
            Operation_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            operationDockPanel.Controls.Add(Operation_Container);

            // The log panel ends up hidden, while the other four floating panels keep their
            // default visibility.
            debugLogDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            debugLogDockPanel.ResumeLayout(false);
            controlContainerDebugLog.ResumeLayout(false);
            debugStackDockPanel.ResumeLayout(false);
            controlContainerDebugStack.ResumeLayout(false);
            debugSessionDockPanel.ResumeLayout(false);
            controlContainerDebugSession.ResumeLayout(false);
            _dpEvaluate.ResumeLayout(false);
            controlContainerEvaluate.ResumeLayout(false);
            
            dockPanel2.ResumeLayout();
            operationDockPanel.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
        }

        /// <summary>
        /// Returns a new StorageConnector(false). If construction throws, the error is logged and
        /// shown and null is returned; every caller checks for null before going on.
        /// </summary>
        private StorageConnector GetConnector(DataSource dataSource)
        {
            try
            {
                var cnn = new StorageConnector(false);
                return cnn;
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJcLg-2302", "Failed to create a connection to the server. Error {0}."), ex.Message),
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Downloads a configuration chosen from the app list. An unsaved-changes prompt comes
        /// first, and Cancel stops before the cache or panels change.
        /// </summary>
        private void DownloadFromServer()
        {
            if (changed)
            {
                var res = AskForSave();              
                if (res == DialogResult.Cancel)
                   return;
            }
            StringTemplatesLoader.ClearCache();
            // The template cache is cleared and panels are hidden before the app dialog, so a
            // loaded configuration starts from a clean state and shows panels again when it opens.
            SetVisiblePanells(false);

            var dlg = new Alnotor.Infrastructure.AppSelectForm();

            if (dlg.ShowDialog() == DialogResult.OK && dlg.SelectedAppInstance != null)
            {
                AppInstance app = dlg.SelectedAppInstance;
                var settings = app.GetSettings();
                var dataSource1 = new DataSource();
                dataSource1.Name = app.Name;
                // The data source is built from the selected app's settings. An empty port leaves
                // ProxyPort at its default; otherwise the text must parse as an int.
                dataSource1.Path = settings.GetDataServerAddress();
                dataSource1.Proxy = settings.ProxyServer;
                if ( ! String.IsNullOrEmpty(settings.ProxyPort))
                    dataSource1.ProxyPort = int.Parse(settings.ProxyPort);
                dataSource1.User = settings.ProxyUser;
                dataSource1.Password = settings.ProxyPassword;

                StorageConnector cnn = GetConnector(dataSource1);
                if (cnn != null)
                {
                    var theApp = cnn.SelectCurrentApp(dataSource1.Path);
                    // Both steps must succeed. A loaded storage whose name differs from the
                    // recorded CurrentDataStorage marks the editor as changed and refreshes the
                    // title.
                    if (theApp != null && OpenFromServer(cnn))
                    {
                        if (Settings.CurrentSettings.CurrentDataStorage != dataSource1.Name)
                        {
                            changed = true;
                            SetWindowText();
                        }
                    }
                }
            }
            else
            {
                // When the dialog is cancelled and nothing is loaded yet, the editor falls back to
                // the empty state.
                if (environment == null)
                {
                    OpenEmpty();
                }
            }
        }

        /// <summary>
        /// Does nothing without a connector. Otherwise it asks the server for the state of each
        /// connector known to the environment's connectivity manager, by Id, and passes it to the
        /// environment control. The first failure ends the loop and is logged and shown.
        /// </summary>
        private void UpdateConnectorStates()
        {
            if (connector == null)
                return;
            try
            {
                ServerEvents se = environmentControl1.GetServerEvents();
                foreach (Connectivity.IConnectivityBase connfile in se.ConnectivityManager.Connectors)
                {
                    var state = connector.GetConnectorState(connfile.Id);
                    environmentControl1.SetConnectorState(connfile.Id, state);
                }          
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJcLA-2301", "Failed to get the connection status. Error {0}."), ex.Message),
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True only when CurrentDataStorage is non-empty and names an existing directory. A server
        /// data source name that is not a folder path gives false.
        /// </summary>
        public bool IsConnectedToFolder
        {
            get
            {
                if (Settings.CurrentSettings.CurrentDataStorage == null ||
                    Settings.CurrentSettings.CurrentDataStorage == string.Empty)
                    return false;
                return System.IO.Directory.Exists(Settings.CurrentSettings.CurrentDataStorage);
            }
        }

        /// <summary>
        /// OnConnectedToServer runs only when opening from the connector succeeded, and the connect
        /// button is disabled afterwards.
        /// </summary>
        private bool ConnectToServer(StorageConnector connector)
        {
            if (ConnectTo(connector) == false)
                return false;
            OnConnectedToServer();
            EnabledConnectButton(false);
            return true;
        }

        /// <summary>
        /// The connector field is set before OpenFromConnector and cleared again on failure, so
        /// after a failed attempt the form has no connector and is in the empty state.
        /// </summary>
        private bool ConnectTo(StorageConnector connector)
        {
            this.connector = connector;
            if (OpenFromConnector(connector) == false)
            {
                this.connector = null;
                OpenEmpty();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Switches the UI into connected mode and shows the device info and client update items.
        /// </summary>
        private void OnConnectedToServer()
        {
            connectButton.Enabled = false;
            disconnectButton.Enabled = true;
            deviceInfoButtonItem.Visibility = BarItemVisibility.Always;
            clientUpdateButtonItem.Visibility = BarItemVisibility.Always;

            // The field is replaced with the connector from the parameterless GetConnector, and
            // ProductStorage is initialized with it before connector states are read.
            connector = GetConnector();
            ProductStorage.Initialize(connector);

            UpdateConnectorStates();
            if (environmentControl1 != null)
            {
                environmentControl1.ConnectedToServer = true;
            }

            // The title shows the app found by the connector's CurrentAppId; if none matches, the
            // title is left unchanged.
            var app = appsManager.FindById(connector.CurrentAppId);
            if (app != null)
            {
                SetWindowText(app.Name);
            }

        }

        /// <summary>
        /// Interactive connect. A dialog picks a data source; success records its name as
        /// CurrentDataStorage and failure clears it. If no connector could be created, the setting
        /// is left alone.
        /// </summary>
        private void ConnectToServer()
        {
            if (changed)
            {
                if (AskForSave() == DialogResult.Cancel)
                {
                    return;
                }
            }
            var dlg = new DataSourceForm(Settings.CurrentSettings);
            dlg.OkButtonText = MultiLang.TR.Translate("BLJGsw-2099", "Connect");
            dlg.Text = MultiLang.TR.Translate("BLIKfQ-1682", "Connecting to the server");
            if (dlg.ShowDialog() == DialogResult.OK && dlg.SelectedDataSource != null)
            {
                DataSource ds = dlg.SelectedDataSource;
                StorageConnector cnn = GetConnector(ds);
                if (cnn == null)
                    return;
                if (ConnectToServer(cnn))
                {
                    Settings.CurrentSettings.CurrentDataStorage = dlg.SelectedDataSource.Name;
                }
                else
                {
                    Settings.CurrentSettings.CurrentDataStorage = null;
                }
            }
        }

        /// <summary>
        /// Returns false and changes nothing when label editor forms or open MDI forms refuse to
        /// close. Otherwise it clears authentication, the connector and the recorded storage, and
        /// by default opens the empty state.
        /// </summary>
        private bool DisconnectFromServer(bool openEmpty = true)
        {
            if (!Alnotor.GlyphDesigner.Editor.LabelEditorApp.CloseOpenEditorLabelForms())
                return false;
            if (!CloseOpenedMdiForm())
                return false;
            _clientAuth = null;
            connectButton.Enabled = true;
            disconnectButton.Enabled = false;

            if (environmentControl1 != null)
            {
                environmentControl1.ConnectedToServer = false;
                environmentControl1.SetStorageConnector(null);
            }
            
            Settings.CurrentSettings.CurrentDataStorage = null;
            connector = null;

            Settings.CurrentSettings.CurrentDataStorage = null;

            SetWindowText("");
            if (openEmpty)
            {
                OpenEmpty();
            }
            EnabledConnectButton(true);
            return true;
        }

        /// <summary>
        /// Reopens the last storage. An existing folder path is opened directly; anything else,
        /// including a server name, goes through the data source dialog.
        /// </summary>
        private void OpenFromCurrentStorage()
        {
            if (Settings.CurrentSettings.CurrentDataStorage != null &&
                Settings.CurrentSettings.CurrentDataStorage != string.Empty &&
                System.IO.Directory.Exists(Settings.CurrentSettings.CurrentDataStorage))
            {
                OpenFromFolder(Settings.CurrentSettings.CurrentDataStorage);
            }
            else
            {
                var dlg = new DataSourceForm(Settings.CurrentSettings);
                // OnActivated is raised before the modal dialog appears.
                this.OnActivated(EventArgs.Empty);
                if (dlg.ShowDialog() == DialogResult.OK && dlg.SelectedDataSource != null)
                {
                    StorageConnector cnn = GetConnector(dlg.SelectedDataSource);
                    if (cnn != null)
                    {
                        if (ConnectToServer(cnn) == false)
                        {
                            OpenEmpty();
                        }
                        else
                        {
                            Settings.CurrentSettings.CurrentDataStorage = dlg.SelectedDataSource.Name;
                            if (cnn.CurrentAppSettings != null)
                            {
                                // The title shows the connected app's location when the connector
                                // has app settings, and is blank otherwise.
                                SetWindowText(cnn.CurrentAppSettings.GetLocationDisplayString());
                            }
                            else
                            {
                                SetWindowText("");
                            }
                        }
                    }
                }
                else
                {
                    // As in DownloadFromServer, cancelling opens the empty state only when no
                    // environment is loaded.
                    if (environment == null)
                    {
                        OpenEmpty();
                    }
                }
            }
        }


        /// <summary>
        /// Menus and the main toolbar are shown while everything else is hidden through
        /// CheckNotVisiblePanels. PerformBeforeLoad then decides what to open, and
        /// SetVisiblePanells brings panels back when a configuration opens.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            mainMenu.Visible = true;
            mainToolBar.Visible = true;
            CheckNotVisiblePanels();
            
            PerformBeforeLoad();
            this.EnvironmentHost.TreeList.Focus();
        }

        /// <summary>
        /// Picks one start-up path: reconnect an existing connector, open empty when
        /// OpenWithoutSelectionServer is set, or let the user select an app when nothing is loaded.
        /// A failed connect or selection falls back to OpenEmpty. The wait cursor covers the whole
        /// choice.
        /// </summary>
        public void PerformBeforeLoad()
        {
            this.Cursor = Cursors.WaitCursor;
            if (connector != null)
            {
                if (ConnectToServer(connector) == false)
                {
                    OpenEmpty();
                }
            }
            else if (EditorMainForm.OpenWithoutSelectionServer)
            {
                OpenEmpty();
            }
            else if (environment == null)
            {
                if (SelectAppAndConnect() == false)
                {
                    OpenEmpty();
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Static, so the flag is shared by every EditorMainForm, and it must be set before a form
        /// loads to affect PerformBeforeLoad.
        /// </summary>
        private static bool openWithoutSelectionServer;

        public static bool OpenWithoutSelectionServer
        {
            get { return openWithoutSelectionServer; }
            set { openWithoutSelectionServer = value; }
        }

        /// <summary>
        /// Prefers the assembly's file version string and falls back to the assembly version when
        /// that string is empty.
        /// </summary>
        private Version GetDesignerVersion()
        {
            var ver1 = Alnotor.Common.AssemblyFileInfo.GetFileVersion(GetType().Assembly, false);
            if (String.IsNullOrEmpty(ver1))
                return GetType().Assembly.GetName().Version;
            return new Version(ver1);
        }

        /// <summary>
        /// Checks a loaded environment against the editor version. With nothing loaded, it returns
        /// true.
        /// </summary>
        private bool UpdateDesignerVersion()
        {
            if (environment == null)
                return true;
            var designerVersion = GetDesignerVersion();
            designerVersion = new Version(designerVersion.Major, designerVersion.Minor, designerVersion.Build, 0);
            if (environment.DesignerVersion != new Version() && environment.DesignerVersion > designerVersion)
            {
                if (MessageBox.Show(
                        string.Format(MultiLang.TR.Translate("BLJcOA-2303", "The downloaded configuration was created using a later version of the editor. (Original editor version: {0}, current version: {1}). Open the downloaded configuration?"), 
                            environment.DesignerVersion, designerVersion), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    environment.DesignerVersion = designerVersion;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Whenever opening goes ahead, the environment is stamped with the current editor
                // version, so an older stored version is overwritten as well.
                environment.DesignerVersion = designerVersion;
                return true;
            }
        }

        private void CloseDesignEnvironment()
        {

        }
    }
}
