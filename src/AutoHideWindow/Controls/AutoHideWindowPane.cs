/*
 * Implements a tabbed docking pane control that hosts AutoHideWindowTabPage pages and pushes its
 * appearance settings down to its close button, left and right scroll buttons, tab bar and every
 * page. Construction runs with _suspendAll set and inside a BeginUpdate/EndUpdate pair, so
 * property setters skip their repaints and layout runs once. Later batched changes use the same
 * counted pair: it turns window redraw off through WM_SETREDRAW, runs the layout engine _le on the
 * last EndUpdate, and raises the selected-index event when the selection moved. The scroll buttons
 * step through tabs on press, repeating on a timer while held or while a dragged tab page hovers
 * over them. The tool menu switches between fixed and dockable or floats the pane, and the close
 * button removes the selected page after a cancellable before-close event.
 */
using Agilent.BELDEREX.Scripting.AutoHideWindow.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    [ToolboxBitmap(typeof(TabControl))]
    [Designer(typeof(AutoHideWindowPaneDesigner))]
    public sealed partial class AutoHideWindowPane : AutoHideWindowBase, ISupportBeginUpdate, IEnumerable<AutoHideWindowTabPage>, IEnumerable
    {
        #region API
        /// <summary>
        /// Win32 SendMessage import. Here it carries WM_SETREDRAW with wParam 0 or 1 to switch
        /// window repainting off and on around batched updates.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern uint SendMessageA(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);
        #endregion API

        #region Constants
        private const string CGButton = "BTCStyle_Button";
        private const string CGTab = "BTCStyle_Tab";
        private const string CGAction = "BTCAction";
        private const int HideLineWidth = 3;
        private const string CT = "SDPText";
        private const int lineBrancWidth = 3;
        
        #endregion

        #region Members
        /// <summary>
        /// True while the constructor runs. Setters such as IsFixedPane, ForeColor2, the
        /// ButtonColor properties, TabAlignment and TabActiveColor check it and skip their update
        /// or invalidate step.
        /// </summary>
        private bool _suspendAll;
        private Pen _penBorder;
        private Color _activeColor;
        private Rectangle _rectMain;
        private SolidBrush _brushForeColor2;
        private List<Control> _subItems;
        private ContextMenuStrip _cmPageSelector;
        private EventHandler _clickdeleL;
        /// <summary>
        /// Repeats tab stepping while a scroll button is held. Its Tag chooses the direction: null
        /// steps to the next tab (right button), non-null steps to the previous tab (left button).
        /// </summary>
        private Timer _timerSliding;
        private EventHandler _deleTimerAutoShow;
        private Timer _timerAutoShow;
        /// <summary>
        /// Set by each step in EventClickButtonLeft, so that mouse-up can tell whether the timer
        /// already moved the selection or a single step still has to be made.
        /// </summary>
        private bool _doneSliding;

        /// <summary>
        /// Drag arguments kept by a scroll button's DragEnter. The matching DragLeave replays them
        /// as a drop while the cursor is still inside the button, and both drop handlers clear the
        /// field afterwards.
        /// </summary>
        private DragEventArgs _dea;
        private ContextMenuStrip _cmTool;
        private ToolStripMenuItem _menuDock;
        private ToolStripMenuItem _menuNoFloating;
        private ToolStripSeparator _menuSep1;
        private bool _isFixedPane;
        /// <summary>
        /// When true, the IsFixedPane setter forces _isFixedPane to true whatever value it is
        /// given.
        /// </summary>
        private bool _isMainPane;
        private SolidBrush _brushForeColor2InActive;
        private Padding _tabPadding;
        private Pen _buttonShadowPen;
        private int _tabTiltleMaxWidth;
        private bool _useToolTip;
        private AutoHideWindowDirection _tabAlignment;
        private bool _useSinglePanelStyle;
        private bool _useBar;//バー表示
        private AutoHideWindowPane.AutoHideWindowSplitPad _spPad;
        private AutoHideWindowHideStatus _dockHiding;
        private Size _lastBeforHideSize;
        private AutoHideWindowDirection _lastTabDirection;
        private bool _canHide;
        private int _autoShowStopTick;
        private int _autoShowStopCnt;
        private bool _useAutoShowOnMouseHover;
        private int _timerAutoShowInterval;
        private bool _nowDragingSpliter;
        private ToolTip _toolTip;


        private Rectangle _rectTabs;
        private int _tabTitleH;
        private AutoHideWindowHideStatus _lastHideStatus;
        private bool _hasHandle;
        private int _tabFirstVisibleIndex;
        private int _tabLastVisibleIndex;

        private AutoHideWindowPane.AutoHideWindowingPaneLayoutEngine _le;

        private int _menuBuff;
        private bool _firstShowing;
        private List<ToolStripItem> _cmPageSelBuffer;
        private bool _cmPageSelClosedNoClick;
        private int _doNotChange;
        private Size _lastSize;
        private AutoHideWindowPane.TabPageCollection _tps;
        private Rectangle _lastHidingBound;
        private Rectangle _rectThumb;
        /// <summary>
        /// Starts at -1, so the first EndUpdate that finds a selected page raises the
        /// changed-selected-index event.
        /// </summary>
        private int _lastSelectedIndex;
        /// <summary>
        /// While true, EndUpdate neither compares nor records the selected index, so no change
        /// event is raised for that pass.
        /// </summary>
        private bool _suspendChangedSelectedIndex;
        /// <summary>
        /// Nesting depth of BeginUpdate calls. Zero means no batched update is open. EndUpdate
        /// throws when it is called at zero.
        /// </summary>
        private int _updateCount;

        private IContainer components;
        private ButtonSymbol _buttonClose;
        private ButtonPin _buttonL;
        private ButtonPin _buttonR;
        private AutoHideWindowTabBar _tabbar;
        private AutoHideWindowNeighbors _neighbors;
        private Cursor _cursor;
        private Bitmap _csrBmp;
        private bool _needToOverRideMethods;
        private Point _cSpoint;
        private AutoHideWindowBay _dockParentBay;
        private AutoHideWindowPane _dockRoot;
        private AutoHideWindowDirection _dockRootDirection;
        private AutoHideWindowPane _dockNodeRight;
        private AutoHideWindowPane _dockNodeBottom;
        private AutoHideWindowDirection _dockPaneLastDirection;
        private Rectangle _dockRect;
        private Rectangle _dockRectForDesign;
        private AutoHideWindowDirection _dockDireWithMainPane;
        private bool _dockRectInitialized;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a pane with no root; the root is forwarded to InitalizeMainProperties,
        /// InitializeDockItems and InitializeText.
        /// </summary>
        public AutoHideWindowPane()
            : this((AutoHideWindowBase)null)
        {
        }

        public AutoHideWindowPane(AutoHideWindowBase root)
        {
            DockRect = Rectangle.Empty;
            // Set before any property is touched, so setters skip their DoUpdate and Invalidate
            // calls until the end of the constructor.
            this._suspendAll = true;
            this.SuspendLayout();

            _subItems = new List<Control>();
            _buttonClose = new ButtonSymbol();
            _buttonL = new ButtonPin();
            _buttonR = new ButtonPin();

            _tabbar = new AutoHideWindowTabBar();

            // Both the collection and the layout engine are created before the Initialize calls
            // and the update pair below, because EndUpdate reads _tps and calls _le.Layout.
            this._tps = new AutoHideWindowPane.TabPageCollection(this);
            this._le = new AutoHideWindowPane.AutoHideWindowingPaneLayoutEngine(this);

            _cmPageSelector = new ContextMenuStrip();
            _cmPageSelector.Closed += new ToolStripDropDownClosedEventHandler(this._cmPageSelector_Closed);

            this._cmPageSelBuffer = new List<ToolStripItem>();
            // Ensures the selection-changed check in EndUpdate fires for the first real selection.
            this._lastSelectedIndex = -1;
            this._hasHandle = true;

            this._doNotChange = 0;
            AutoShowStopTick = int.MinValue;

            InitializeSubComponent();
            InitializeComponent();
            InitializeDockItems(root as AutoHideWindowPane);
            InitializeMenuTool();
            // The update pair wraps the main-property and text setup. EndUpdate(false) still runs
            // the layout once but does not invalidate the control.
            BeginUpdate();
            base.InitalizeMainProperties(root);
            InitializeText(root);
            EndUpdate(false);

            _tabbar.ButtonPin.MouseClick += new MouseEventHandler(this.ButtonPin_MouseClick); 
            _tabbar.ButtonTool.Click += new EventHandler(this.ButtonTool_Click);
            _tabbar.ButtonClose.Click += new EventHandler(this.ButtonClose_Click);
            _buttonClose.Click += new EventHandler(this.ButtonClose_Click);
            // At 100 ms per tick, holding a scroll button for one second steps about ten tabs.
            _timerSliding = new Timer();
            this._timerSliding.Tick += new System.EventHandler(this._timer_TickL);
            this._timerSliding.Interval = 100;
            // The timer calls this delegate through Invoke. The sender it passes, this or null,
            // selects the direction.
            _clickdeleL = new System.EventHandler(this.EventClickButtonLeft);
            // The handlers are attached to MouseDown, not Click, so sliding starts on press and
            // MouseUp decides whether a single step is still owed.
            this._buttonL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonPinL_MouseClick);
            this._buttonR.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonPinR_MouseClick);
            this._buttonL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonPinL_MouseUp);
            this._buttonR.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonPinR_MouseUp);
            this._buttonL.MouseLeave += new System.EventHandler(this.buttonPinL_MouseLeave);
            this._buttonR.MouseLeave += new System.EventHandler(this.buttonPinR_MouseLeave);

            this._buttonL.DragEnter += new System.Windows.Forms.DragEventHandler(this.buttonPinL_DragEnter);
            this._buttonL.DragLeave += new System.EventHandler(this.buttonPinL_DragLeave);
            this._buttonR.DragEnter += new System.Windows.Forms.DragEventHandler(this.buttonPinR_DragEnter);
            this._buttonR.DragLeave += new System.EventHandler(this.buttonPinR_DragLeave);
            this._buttonL.DragDrop += new System.Windows.Forms.DragEventHandler(this.buttonPinL_DragDrop);
            this._buttonR.DragDrop += new System.Windows.Forms.DragEventHandler(this.buttonPinR_DragDrop);

            this._tabbar.DragEnter += new System.Windows.Forms.DragEventHandler(this._tabbar_DragEnter);
            this._tabbar.DragOver += new System.Windows.Forms.DragEventHandler(this._tabbar_DragOver);
            this._tabbar.DragLeave += new EventHandler(_tabbar_DragLeave);
            this._tabbar.DragDrop += new System.Windows.Forms.DragEventHandler(this._tabbar_DragDrop);
            
            
            // Assigned after all handlers are wired; the suspend flag is cleared only after layout
            // resumes, so setters run after construction perform their full updates.
            UseBar = true;
            this.ResumeLayout(false);
            _suspendAll = false;
        }

        /// <summary>
        /// Releases the pane's timer, GDI pens and brushes, page-selector menu, buffered menu items
        /// and tab page collection, then nulls each field. The null checks make a second call skip
        /// what is already released. _subItems is only cleared; the controls it lists are not
        /// disposed here.
        /// </summary>
        private void DisposeMainItems()
        {
            if (_subItems != null)
            {
                _subItems.Clear();
                
            }
            _subItems = null;
            if (_timerSliding != null)
            {
                // The timer is stopped and its Tick handler removed before disposal, so no tick
                // can reach _timer_TickL afterwards.
                if (_timerSliding.Enabled)
                    _timerSliding.Stop();
                this._timerSliding.Tick -= new System.EventHandler(this._timer_TickL);
                _timerSliding.Dispose();
                
            }
            _timerSliding = null;
            _dea = null;
            if (_penBorder != null)
                _penBorder.Dispose();
            _penBorder = null;
            if (_buttonShadowPen != null)
                _buttonShadowPen.Dispose();
            _buttonShadowPen = null;
            if (_brushForeColor2 != null)
            {
                _brushForeColor2.Dispose();
                _brushForeColor2 = null;
            }

            
            if (_brushForeColor2InActive != null)
            {
                _brushForeColor2InActive.Dispose();
                _brushForeColor2InActive = null;
            }
            if (_cmPageSelector != null)
            {
                // Items are cleared before the menu is disposed. The buffered items in
                // _cmPageSelBuffer are disposed separately in the next block.
                _cmPageSelector.Items.Clear();
                _cmPageSelector.Dispose();
            }
            _cmPageSelector = null;
            if (_cmPageSelBuffer != null)
            {
                foreach (ToolStripItem it in _cmPageSelBuffer)
                {
                    it.Dispose();
                }
                _cmPageSelBuffer.Clear();
            }
            _cmPageSelBuffer = null;

            // The tab page collection is disposed and dropped together with the layout engine that
            // works on it.
            if (_tps != null) _tps.Dispose();
            _tps = null;

            _le = null;
            
            
        }

        #region Update
        /// <summary>
        /// Only the outermost call turns redraw off. Reading Handle creates the window handle if
        /// none exists yet. SuspendLayout runs on every call and is balanced by one ResumeLayout in
        /// each EndUpdate.
        /// </summary>
        public override void BeginUpdate()
        {
            if (_updateCount++ == 0)
            {
                SendMessageA(this.Handle, (uint)Messages.WM_SETREDRAW, 0u, 0u);
            }
            this.SuspendLayout();
        }

        /// <summary>
        /// Public form: closes one update level with both layout and invalidation.
        /// </summary>
        public override void EndUpdate()
        {
            EndUpdate(true, true);
        }

        internal void EndUpdate(bool doInvalidate)
        {
            EndUpdate(doInvalidate, true);
        }

        /// <summary>
        /// Closes one update level. Inner levels only resume layout. The outermost level optionally
        /// runs the layout engine, turns redraw back on, optionally invalidates the control and its
        /// children, refreshes the selected tab's text and raises the selection event if the index
        /// differs from the last recorded one. Example: Begin, Begin, End, End lays out and
        /// repaints once, on the second End.
        /// </summary>
        internal void EndUpdate(bool doInvalidate, bool doLayout)
        {
            // An unmatched EndUpdate throws here, before the counter is decremented, so the count
            // never goes negative.
            if (_updateCount == 0)
                throw new InvalidOperationException("BeginUpdate and EndUpdate must be called the same number of times.");
            if (--_updateCount > 0)
            {
                this.ResumeLayout(false);
                return;
            }
            // doLayout false skips the layout engine but still restores redraw and raises the
            // selection event.
            if (doLayout)
                _le.Layout(this, EmptyLayout);
            this.ResumeLayout(false);
            SendMessageA(this.Handle, (uint)Messages.WM_SETREDRAW, 1u, 0u);
            if (doInvalidate)
                this.Invalidate(true);
            // Updates the displayed text from the selected page after the layout has settled.
            if (this.SelectedTab != null)
                _tps.SetText(this.SelectedTab);
            // Example: the index was 0, pages are removed and SelectedIndex becomes -1; the event
            // fires once and 0 is replaced by -1 as the recorded value.
            if (!_suspendChangedSelectedIndex && _lastSelectedIndex != _tps.SelectedIndex)
            {
                _lastSelectedIndex = _tps.SelectedIndex;
                if (e_changedSelectedIndex != null)
                    e_changedSelectedIndex(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shorthand for one full relayout and repaint. If an update is already open, this only
        /// nests and the outer EndUpdate does the work.
        /// </summary>
        internal void DoUpdate()
        {
            BeginUpdate();
            EndUpdate();
        }

        /// <summary>
        /// Current nesting depth of BeginUpdate. Hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public override int UpdateDepth
        {
            get { return _updateCount; }
        }
        #endregion

        /// <summary>
        /// Drags over the tab bar are forwarded to the pane's own handlers, so a page dropped on
        /// the bar is handled like a drop on the pane.
        /// </summary>
        private void _tabbar_DragEnter(object sender, DragEventArgs e)
        {
            this.OnDragEnter(e);
        }

        private void _tabbar_DragOver(object sender, DragEventArgs e)
        {
            this.OnDragOver(e);
        }

        private void _tabbar_DragDrop(object sender, DragEventArgs e)
        {
           
            this.OnDragDrop(e);
        }

        /// <summary>
        /// Leaving the bar only repaints it, which removes any drag feedback it may have drawn.
        /// </summary>
        private void _tabbar_DragLeave(object sender, EventArgs e)
        {
            _tabbar.Invalidate();
            
        }

        /// <summary>
        /// Ends sliding for the right button. If the timer never ticked, _doneSliding is still
        /// false and one step to the next tab is made. Otherwise the selection already moved and
        /// only a relayout is needed. Example: a press released after 50 ms, before the first 100
        /// ms tick, still moves one tab.
        /// </summary>
        private void buttonPinR_MouseUp(object sender, MouseEventArgs e)
        {
            if (this._timerSliding != null)
            {
                this._le.IsSlideMode = false;
                this._timerSliding.Stop();
                if (!this._doneSliding)
                    EventClickButtonLeft(null, EventArgs.Empty);
                else
                    DoUpdate(); 
                
            }
            
        }

        /// <summary>
        /// Same as the right-button release, but passes a non-null sender so the single step goes
        /// to the previous tab.
        /// </summary>
        private void buttonPinL_MouseUp(object sender, MouseEventArgs e)
        {
            if (this._timerSliding != null)
            {
                this._le.IsSlideMode = false; 
                this._timerSliding.Stop();
                if (!this._doneSliding)
                    EventClickButtonLeft(this, EventArgs.Empty);
                else
                    DoUpdate();

            }
        }

        /// <summary>
        /// Leaving the button while the timer runs stops sliding without the single extra step that
        /// MouseUp makes. Both checks are needed because the handler is also called directly from
        /// the drag handlers.
        /// </summary>
        private void buttonPinR_MouseLeave(object sender, EventArgs e)
        {
            if (this._timerSliding != null&&this._timerSliding.Enabled)
            {
                this._le.IsSlideMode = false; 
                this._timerSliding.Stop();
                DoUpdate(); 
            }
            
        }

        private void buttonPinL_MouseLeave(object sender, EventArgs e)
        {
            if (this._timerSliding != null && this._timerSliding.Enabled)
            {
                this._le.IsSlideMode = false;
                this._timerSliding.Stop(); 
                DoUpdate(); 
            }
            
        }

        /// <summary>
        /// Starts right-button sliding. The null Tag makes each tick step to the next tab, and
        /// _doneSliding is reset so the release can tell whether any tick happened.
        /// </summary>
        private void buttonPinR_MouseClick(object sender, MouseEventArgs e)
        {
            if (this._timerSliding != null)
            {
                this._le.IsSlideMode = true;
                this._timerSliding.Tag = null;
                this._doneSliding = false;
                this._timerSliding.Start();
            }
            

        }
        
        /// <summary>
        /// Starts left-button sliding. The non-null Tag makes each tick step to the previous tab.
        /// </summary>
        private void buttonPinL_MouseClick(object sender, MouseEventArgs e)
        {
            if (this._timerSliding != null)
            {
                this._le.IsSlideMode = true;
                this._timerSliding.Tag = true;
                this._doneSliding = false;
                this._timerSliding.Start();
            }
            
        }

        /// <summary>
        /// A single tab step. A null sender means next tab and any other sender means previous tab.
        /// _doneSliding is set to true so MouseUp does not add a further step.
        /// </summary>
        private void EventClickButtonLeft(object sender, EventArgs e)
        {
            this._doneSliding = true;
            if ( sender == null)// buttonPinR 
                this.SelectNextTab(true);
            else//buttonPinL
                this.SelectPrevTab(true);
            
        }


        /// <summary>
        /// Maps the timer Tag to a sender and calls the step through Invoke, which runs it
        /// synchronously on the control's thread.
        /// </summary>
        private void _timer_TickL(object sender, EventArgs e)
        {
            if (this._timerSliding.Tag != null)
                this.Invoke(this._clickdeleL, new object[] { this, EventArgs.Empty });
            else
                this.Invoke(this._clickdeleL, new object[]{null, EventArgs.Empty});
        }

        

        /// <summary>
        /// Handles a tab page dropped on the right button. Sliding is stopped first. The drop then
        /// goes to the selected page's button, or to the pane itself when nothing is selected. _dea
        /// is cleared in every case, including data of another type.
        /// </summary>
        private void buttonPinR_DragDrop(object sender, DragEventArgs e)
        {
            if (e != null)
            {
                if (e.Data.GetDataPresent(typeof(AutoHideWindowTabPage)))
                {
                    e.Effect = DragDropEffects.Move;
                    // The selected page is read before sliding stops and relayout runs, so the
                    // drop goes to the page that was current at that moment.
                    if( this.SelectedTab != null)//重要
                    {
                        AutoHideWindowTabPage tp = SelectedTab;
                        buttonPinR_MouseLeave(this._buttonR, EventArgs.Empty);
                        tp.Button.DoOnDragDrop(e); 
                    }
                    else
                    {
                        buttonPinR_MouseLeave(this._buttonR, EventArgs.Empty);
                        this.OnDragDrop(e);
                    }
                }

            }
            this._dea = null;
        }

        /// <summary>
        /// Mirrors the right-button drop. Sliding is stopped once on entry and again in the chosen
        /// branch, which does nothing extra because the timer is then already disabled.
        /// </summary>
        private void buttonPinL_DragDrop(object sender, DragEventArgs e)
        {
            buttonPinL_MouseLeave(this._buttonL, EventArgs.Empty); 
            if (e != null)
            {
                if (e.Data.GetDataPresent(typeof(AutoHideWindowTabPage)))
                {
                    e.Effect = DragDropEffects.Move;
                    if (this.SelectedTab != null)//重要
                    {
                        AutoHideWindowTabPage tp = SelectedTab;
                        buttonPinL_MouseLeave(this._buttonL, EventArgs.Empty);
                        tp.Button.DoOnDragDrop(e);
                    }
                    else
                    {
                        buttonPinL_MouseLeave(this._buttonL, EventArgs.Empty);
                        this.OnDragDrop(e);
                    }
                }

            }
            this._dea = null;
        }

        /// <summary>
        /// Treats leaving as a drop when the cursor is still inside the button's client area and
        /// DragEnter stored arguments. Otherwise it only stops sliding.
        /// </summary>
        private void buttonPinR_DragLeave(object sender, EventArgs e)
        {
            Point p = Cursor.Position; 
            if (this._buttonR.ClientRectangle.Contains( this._buttonR.PointToClient(p) ))
            {
                if (this._dea != null)
                {
                    this.buttonPinR_MouseLeave(this._buttonR, EventArgs.Empty);
                    this.buttonPinR_DragDrop(sender, this._dea);
                }
                else
                    this.buttonPinR_MouseLeave(this._buttonR, EventArgs.Empty);
            }
            else
                this.buttonPinR_MouseLeave(this._buttonR, EventArgs.Empty);
        }

        /// <summary>
        /// A dragged tab page hovering on the right button keeps the Move effect, stores the
        /// arguments for a later replay and starts sliding with a synthesized left-button press.
        /// </summary>
        private void buttonPinR_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(AutoHideWindowTabPage)))
            {
                e.Effect = DragDropEffects.Move;
                this._dea = e;
                this.buttonPinR_MouseClick(this._buttonR, new MouseEventArgs(MouseButtons.Left, 1, 0, 0,0));
            }
        }

        /// <summary>
        /// Left-button counterpart of the right DragLeave, except that sliding is stopped before
        /// the cursor position is checked.
        /// </summary>
        private void buttonPinL_DragLeave(object sender, EventArgs e)
        {
            buttonPinL_MouseLeave(this._buttonL, EventArgs.Empty);
            Point p = Cursor.Position;
            if (this._buttonL.ClientRectangle.Contains(this._buttonL.PointToClient(p)))
            {
                if (this._dea != null)
                {
                    buttonPinL_MouseLeave(this._buttonL, EventArgs.Empty);
                    this.buttonPinL_DragDrop(sender, this._dea);
                }
                else
                    this.buttonPinL_MouseLeave(this._buttonL, EventArgs.Empty);
            }
            else
                this.buttonPinL_MouseLeave(this._buttonL, EventArgs.Empty);
        }

        /// <summary>
        /// Left-button counterpart: hovering with a tab page starts sliding toward the previous
        /// tab.
        /// </summary>
        private void buttonPinL_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(AutoHideWindowTabPage)))
            {
                e.Effect = DragDropEffects.Move;
                this._dea = e;
                this.buttonPinL_MouseClick(this._buttonL, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        private void _dummyMenu_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the tool menu with a float item, a separator, and two check items for fixed and
        /// dockable. The check marks start from the current _isFixedPane, and the IsFixedPane
        /// setter keeps them in sync afterwards.
        /// </summary>
        private void InitializeMenuTool()
        {
            _cmTool = new ContextMenuStrip();

            
            _menuDock = new ToolStripMenuItem("&Dockable");
            _menuNoFloating = new ToolStripMenuItem("固定ペイン(&N)");
            _menuSep1 = new ToolStripSeparator();
            
            _menuNoFloating.Checked = _isFixedPane;
            _menuDock.Checked = !_isFixedPane;


            this._menuDock.Click+=new EventHandler(toolDocking_Click); 
            this._menuNoFloating.Click+=new EventHandler(toolNoFloating_Click); 

            // The float item is created inline and is not kept in a field, so it is reached only
            // through _cmTool.Items.
            _cmTool.Items.Add("フローティング(&F)", null, new EventHandler(_menuFloat_Click));
            _cmTool.Items.Add(_menuSep1);
            _cmTool.Items.Add(_menuNoFloating);
            _cmTool.Items.Add(_menuDock);

        }

        /// <summary>
        /// Disposes the tool menu and the two kept check items and nulls the fields. IsFixedPane
        /// checks _cmTool for null before touching the check marks.
        /// </summary>
        private void DisposeMenuTool()
        {
            if (this._cmTool != null) _cmTool.Dispose();
            _cmTool = null;
            if (_menuDock != null)
                _menuDock.Dispose();
            _menuDock = null;
            if (_menuNoFloating != null)
                _menuNoFloating.Dispose();
            _menuNoFloating = null;
        }

        private void toolDocking_Click(object sender, EventArgs e)
        {
            this.IsFixedPane = false;
        }

        private void toolNoFloating_Click(object sender, EventArgs e)
        {
            this.IsFixedPane = true;
        }

        private void _menuFloat_Click(object sender, EventArgs e)
        {
            this.FloatThis();
        }

        /// <summary>
        /// Passes the tool menu, the clicked tool button, the tab bar and the direction Top to
        /// ShowMenuOnControl.
        /// </summary>
        private void ButtonTool_Click(object sender, EventArgs e)
        {
            ShowMenuOnControl(this._cmTool, (Control)sender, this._tabbar, AutoHideWindowDirection.Top);
        }

        /// <summary>
        /// Closes the selected page. Listeners of the before-close event can cancel the whole close
        /// or the single page, and can ask for the page to be disposed. Index 0 is used because the
        /// arguments are built for this one page.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            AutoHideWindowTabPage tp = this.SelectedTab;
            if (tp == null)
                return;
            BeforeCloseTabPageEventArgs arg = new BeforeCloseTabPageEventArgs(tp);
            if (this.e_beforeCloseTabPage != null)
                this.e_beforeCloseTabPage(this, arg);
            if (arg.Cancel || arg.CancelPages[0])
                return;
            // The name is read before Remove and a possible Dispose, so the after-close event can
            // still report which page was closed.
            string key = tp.Name;
            this.Remove(tp);
            if (arg.DisposePages[0])
                tp.Dispose();
            if (this.e_afterCloseTabPage != null)
                this.e_afterCloseTabPage(this, new AfterCloseTabPageEventArgs(key));
        }

        private void _buttonTool_MouseClick(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// True when any buffered page-selector item is tagged with a tab page whose Parent is this
        /// pane. Items tagged with another object or with another pane's pages are ignored.
        /// </summary>
        internal bool HasPageSelMenu
        {
            get
            {
                foreach (ToolStripItem it in this._cmPageSelBuffer)
                {
                    if (it.Tag is AutoHideWindowTabPage && this.Equals((it.Tag as AutoHideWindowTabPage).Parent))
                        return true;
                }
                return false;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Switching changes layout only while visible. The main pane always stays fixed, and the
        /// menu check marks follow every change that is applied.
        /// </summary>
        [ Category("SDBehaviorOther"),Description("Get/Set fixed document style or not.\r\nNOTE: If initial value is true, it does not become dockable by user operation.")]
        public bool IsFixedPane
        {
            get
            {
                return this._isFixedPane;
            }
            set
            {
                // For the main pane any assigned value, including false, leaves the pane fixed and
                // skips layout and the menu update.
                if (this._isMainPane)
                    this._isFixedPane = true;
                else if (this._isFixedPane != value)
                { 
                    this._isFixedPane = value;
                    // A hidden pane only records the flag; its main rectangle is recalculated the
                    // next time the value changes while it is visible.
                    if( this.Visible  )
                    {
                        this.CalcMainRect();
                        if (!this._suspendAll)
                            this.DoUpdate();
                    }
                    
                    if (_cmTool != null)
                    {
                        _menuDock.Checked = !value;
                        _menuNoFloating.Checked = value;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the property to designer code only for a non-main pane that is fixed. The main
        /// pane's forced true and the default false are not serialized.
        /// </summary>
        public bool ShouldSerializeIsFixedPane()
        {
            return !_isMainPane && _isFixedPane; 
        }
        /// <summary>
        /// IsFixedPane is assigned while _isMainPane still holds its old value. Promoting a pane
        /// therefore goes through the normal change path with layout and menu update. Demoting a
        /// main pane leaves _isFixedPane true, because the old flag forces it.
        /// </summary>
        [ Browsable(false)]
        public bool IsMainPane
        {
            get { return _isMainPane; }
            internal set 
            {
                this.IsFixedPane = value;
                _isMainPane = value;
            }
        }
        /// <summary>
        /// Copies the new font to every page and recalculates the main rectangle within a layout
        /// suspension.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.SuspendLayout();
                foreach (AutoHideWindowTabPage tp in this._tps)
                { 
                    tp.Font = value;
                }
                this.CalcMainRect();
                this.ResumeLayout();

            }
        }
        /// <summary>
        /// Serializes the font only when it differs from the system default font.
        /// </summary>
        public bool ShouldSerializeFont()
        {
            return !this.Font.Equals(SystemFonts.DefaultFont);
        }

        [ DefaultValue(typeof(Color), "ControlText"), Category("SDFaceOther")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // A ForeColor2 that still equals the old ForeColor is treated as following
                // ForeColor and is moved to the new value. A different, customized ForeColor2 is
                // kept.
                if (this.b_ForeColor2.Equals(base.ForeColor))
                    this.b_ForeColor2 = value;
                
                base.ForeColor = value;
                this.SuspendLayout();
                foreach (AutoHideWindowTabPage tp in this._tps)
                {
                    tp.ForeColor = value;
                }
                // The tab bar gets the same color as the pages.
                this._tabbar.ForeColor = value;
                this.ResumeLayout();
            }
        }
        /// <summary>
        /// True when ForeColor2 has been set to something other than ForeColor.
        /// </summary>
        internal bool ForeColor2Need
        {
            get
            {
                return !this.b_ForeColor2.Equals(base.ForeColor);
            }

        }
        /// <summary>
        /// Created on first use from ForeColor2 and kept until the ForeColor2 setter disposes it.
        /// </summary>
        internal SolidBrush ForeColor2Brush
        {
            get
            {
                if (this._brushForeColor2 == null)
                {
                    this._brushForeColor2 = new SolidBrush(this.b_ForeColor2);
                }
                return this._brushForeColor2;
            }
        }
        internal SolidBrush ForeColor2BrushInActive
        {
            get
            {
                if (this._brushForeColor2InActive == null)
                {
                    // Mixes ForeColor2 with BackColor through MargeColor with weight 0.375. Both
                    // the BackColor and the ForeColor2 setters discard this cached brush so it is
                    // rebuilt from the new colors.
                    this._brushForeColor2InActive = new SolidBrush(AutoHideWindowDummyForm.MargeColor(this.b_ForeColor2, this.BackColor, 0.375));
                }
                return this._brushForeColor2InActive;
            }
        }

        /// <summary>
        /// Both cached brushes are dropped so their next use rebuilds them from the new color.
        /// </summary>
        [ Description("Get/Set a foreground color for the bar and automatic shown characters.\nAt the time, ForeColor is used only for tab title characters."), Category("SDFaceOther")]
        public override Color ForeColor2
        {
            get
            {
                return this.b_ForeColor2;
            }
            set
            {
                this.b_ForeColor2 = value;
                if (this._brushForeColor2 != null)
                {
                    this._brushForeColor2.Dispose();
                    this._brushForeColor2 = null;
                }
                if (this._brushForeColor2InActive != null)
                {
                    this._brushForeColor2InActive.Dispose();
                    this._brushForeColor2InActive = null;
                }
                // No repaint while constructing, or when ForeColor2 equals ForeColor, since the
                // brushes then are not used.
                if (!this._suspendAll && ForeColor2Need)
                {
                    // Page buttons are repainted only while the pane is in a hide state, and only
                    // the visible ones.
                    if (this.HideStatus != AutoHideWindowHideStatus.None)
                    {
                        foreach (AutoHideWindowTabPage tp in this._tps)
                        {
                            if (tp.Button.Visible)
                                tp.Button.Invalidate();
                        }
                    }
                    if (this._tabbar.Visible)
                        this._tabbar.Invalidate();
                }
            }
        }


        /// <summary>
        /// The inactive text brush depends on BackColor, so it is discarded here.
        /// </summary>
        [ Category("SDFaceOther")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                if (this._brushForeColor2InActive != null)
                {
                    this._brushForeColor2InActive.Dispose();
                    this._brushForeColor2InActive = null;
                }
                // While hiding, only the tab bar follows the new color. Otherwise the color is
                // passed on through BarColor.
                if (this._dockHiding == AutoHideWindowHideStatus.Hiding)
                    this._tabbar.BackColor = value;
                else
                    this.BarColor = value;
            }
        }



        /// <summary>
        /// Copies the padding to every page and recalculates the main rectangle within a layout
        /// suspension.
        /// </summary>
        [ DefaultValue(typeof(Padding), "5,2,5,2"), Description("Get/Set the tab padding."), Category("SDFaceTab")]
        public override Padding TabPadding
        {
            get
            {
                return this._tabPadding;
            }
            set
            {
                this._tabPadding = value;
                this.SuspendLayout();
                foreach (AutoHideWindowTabPage tp in this._tps)
                {
                    tp.TabPadding = value; 
                }
                this.CalcMainRect();
                this.ResumeLayout();
            }
        }



        protected override Size DefaultSize
        {
            get
            {
                return new Size(200, 200);
            }
        }

        /// <summary>
        /// Drop is enabled on the tab bar, both scroll buttons and each page button before the base
        /// property, so drags over any of them reach the handlers above.
        /// </summary>
        [ DefaultValue(true), Category("SDBehaviorDock")]
        public override bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }
            set
            {
                this._tabbar.AllowDrop = value;
                this._buttonR.AllowDrop = value;
                this._buttonL.AllowDrop = value;
                foreach (AutoHideWindowTabPage tp in this._tps)
                {
                    tp.Button.AllowDrop = value;
                }
                base.AllowDrop = value;
            }
        }

        /// <summary>
        /// The getter reads the close button's color. The setter copies the color to all three
        /// buttons and the tab bar. With a gradient bar and outside construction, it clears the
        /// cached gradient brushes of visible page buttons (only in a hide state) and of the
        /// visible tab bar, so they are rebuilt with the new color when repainted.
        /// </summary>
        [ DefaultValue(typeof(Color), "WhiteSmoke"), Category("SDFaceButton"), Description("Get/Set the button color (1).")]
        public override Color ButtonColor1
        {
            get
            {
                return this._buttonClose.ColorFace1;
            }
            set
            {
                this._buttonClose.ColorFace1 = value;
                this._buttonL.ColorFace1 = value;
                this._buttonR.ColorFace1 = value;
                this._tabbar.ButtonColor1 = value;
                if (!this._suspendAll && this.UseGradientBar)
                {
                    if (this.HideStatus != AutoHideWindowHideStatus.None)
                    {
                        foreach (AutoHideWindowTabPage tp in this._tps)
                        {
                            if (tp.Button.Visible)
                            {
                                tp.Button.ClearBrushHiding();
                                tp.Button.Invalidate();
                            }
                        }
                    }
                    if (this._tabbar.Visible)
                    {
                        this._tabbar.ClearGradientBrush();
                        this._tabbar.Invalidate();
                    }
                }

            }
        }
        /// <summary>
        /// Same propagation and brush reset as ButtonColor1, for the second gradient color.
        /// </summary>
        [ Category("SDFaceButton"), DefaultValue(typeof(Color), "DarkSlateBlue"), Description("Get/Set the button color (2).")]
        public override Color ButtonColor2
        {
            get
            {
                return this._buttonClose.ColorFace2;
            }
            set
            {
                this._buttonClose.ColorFace2 = value;
                this._buttonL.ColorFace2 = value;
                this._buttonR.ColorFace2 = value;
                this._tabbar.ButtonColor2 = value;

                if (!this._suspendAll && this.UseGradientBar)
                {
                    if (this.HideStatus != AutoHideWindowHideStatus.None)
                    {
                        foreach (AutoHideWindowTabPage tp in this._tps)
                        {
                            if (tp.Button.Visible)
                            {
                                tp.Button.ClearBrushHiding();
                                tp.Button.Invalidate();
                            }
                        }
                    }
                    if (this._tabbar.Visible)
                    {
                        this._tabbar.ClearGradientBrush();
                        this._tabbar.Invalidate();
                    }
                }

            }
        }
        /// <summary>
        /// Same propagation and brush reset as ButtonColor1, for the shadow color.
        /// </summary>
        [ DefaultValue(typeof(Color), "ControlDarkDark"), Description("Get/Set the button shadow color."), Category("SDFaceButton")]
        public override Color ButtonColorShadow
        {
            get
            {
                return this._buttonClose.ColorShadow;
            }
            set
            {
                this._buttonClose.ColorShadow = value;
                this._buttonL.ColorShadow = value;
                this._buttonR.ColorShadow = value;
                this._tabbar.ButtonShadow = value;

                if (!this._suspendAll && this.UseGradientBar)
                {
                    if (this.HideStatus != AutoHideWindowHideStatus.None)
                    {
                        foreach (AutoHideWindowTabPage tp in this._tps)
                        {
                            if (tp.Button.Visible)
                            {
                                tp.Button.ClearBrushHiding();
                                tp.Button.Invalidate();
                            }
                        }
                    }
                    if (this._tabbar.Visible)
                    {
                        this._tabbar.ClearGradientBrush();
                        this._tabbar.Invalidate();
                    }
                }

            }
        }

        /// <summary>
        /// Reading this property yields false regardless of what was set. The setter applies a
        /// shadow depth of 0.5 by 0.5 when true and 0 by 0 when false to the three buttons and
        /// turns tab-bar shadows on or off.
        /// </summary>
        [ Category("SDFaceButton"), Description("Get/Set the button shadowing usage."), DefaultValue(true)]
        public override bool ButtonShowShadow
        {
            get
            {
                return false;
            }
            set
            {
                SizeF sf = new SizeF(0.0f, 0.0f);
                if (value)
                {
                    sf.Width = 0.5f;
                    sf.Height = 0.5f;
                }
                this._buttonClose.ShadowDepth = sf;
                _buttonL.ShadowDepth = sf;
                _buttonR.ShadowDepth = sf;
                this._tabbar.UseShadow = value; 
            }
        }



        /// <summary>
        /// The getter reads the close button. The setter applies the mode to all three buttons and
        /// the tab bar without repainting.
        /// </summary>
        [ Category("SDFaceButton"), Description("Get/Set the button gradient mode."), DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
        public override LinearGradientMode ButtonGradientMode
        {
            get
            {
                return this._buttonClose.GradientMode;
            }
            set
            {
                this._buttonClose.GradientMode = value;
                _buttonL.GradientMode = value;
                _buttonR.GradientMode = value;
                _tabbar.GradientMode = value;
            }
        }
        /// <summary>
        /// Created on first use from the left button's shadow color, one pixel wide, and kept
        /// afterwards.
        /// </summary>
        internal Pen ButtonShadowPen
        {
            get
            {
                if (this._buttonShadowPen == null)
                {
                    this._buttonShadowPen = new Pen(this._buttonL.ColorShadow, 1f);
                }
                return this._buttonShadowPen;
            }
        }

        /// <summary>
        /// Clamps the value: below 1 becomes 0, 1 to 9 becomes 10, and anything else is kept.
        /// Examples: -3 gives 0, 5 gives 10, 120 gives 120. A relayout runs only when the clamped
        /// value differs from the stored one.
        /// </summary>
        [ Description("Get/Set the maximum width (in pixel) for the tab title."), DefaultValue(0), Category("SDFaceTab")]
        public override int TabTitleMaxWidth
        {
            get
            {
                return this._tabTiltleMaxWidth;
            }
            set
            {
                int v;
                if (value < 1)
                {
                    v = 0;
                }
                else if (value < 10)
                {
                    v = 10;
                }
                else
                {
                    v = value;
                }
                if (this._tabTiltleMaxWidth != v)
                {
                    this._tabTiltleMaxWidth = v;
                    this.DoUpdate();
                }
                else
                    this._tabTiltleMaxWidth = v;


            }
        }
        [ DefaultValue(true)]
        public override bool UseToolTip
        {
            get
            {
                return this._useToolTip;
            }
            set
            {
                this._useToolTip = value;
            }
        }
        /// <summary>
        /// While the pane is not in a hide state, the alignment is applied to every page and the
        /// main rectangle is recalculated. In a hide state the value is only recorded in
        /// _lastTabDirection, and the getter returns that recorded value.
        /// </summary>
        [ DefaultValue(typeof(AutoHideWindowDirection), "Top"), Description("Get/Set the direction of the tab title."), Category("SDFaceTab")]
        public override AutoHideWindowDirection TabAlignment
        {
            get
            {
                if (this.HideStatus == AutoHideWindowHideStatus.None)
                    return this._tabAlignment;
                else
                    return this._lastTabDirection;
            }
            set
            {
                if (this.HideStatus == AutoHideWindowHideStatus.None)
                {
                    this._tabAlignment = value;
                    this.SuspendLayout();
                    foreach (AutoHideWindowTabPage tp in this._tps)
                    {
                        tp.Alignment = value;
                    }
                    this.CalcMainRect();
                    this.ResumeLayout();
                    if (!this._suspendAll)
                        this.Invalidate();
                }
                else
                    this._lastTabDirection = value;


            }
        }



        /// <summary>
        /// The getter creates the border pen in ControlDark the first time it is read. The setter
        /// recolors or creates that pen, pushes the color to every page, uses it as the pressed
        /// color of the buttons and tab bar, and repaints both.
        /// </summary>
        [ DefaultValue(typeof(Color), "ControlDark"), Description("Get/Set the border color of tabs."), Category("SDFaceTab")]
        public override Color TabLineColor
        {
            get
            {
                if (this._penBorder == null)
                {
                    this._penBorder = new Pen(Color.FromKnownColor(KnownColor.ControlDark));
                }
                return this._penBorder.Color;
            }
            set
            {
                if (this._penBorder != null)
                {
                    this._penBorder.Color = value;
                }
                else
                {
                    this._penBorder = new Pen(value);
                }
                foreach (AutoHideWindowTabPage tp in this._tps)
                {
                    tp.LineColor = value;
                }
                this._buttonClose.FlatAppearance.MouseDownBackColor = value;
                this._buttonR.FlatAppearance.MouseDownBackColor = value;
                this._buttonL.FlatAppearance.MouseDownBackColor = value;
                this._tabbar.MouseDownButtonColor = value;
                this._tabbar.Invalidate();
                this.Invalidate();
            }
        }



        /// <summary>
        /// Null until TabLineColor is first read or set, so callers may get null before then.
        /// </summary>
        internal Pen BorderPen
        {
            get
            {
                return this._penBorder;
            }
        }

        /// <summary>
        /// Pages receive the full color. The buttons and tab bar receive the same color at alpha 64
        /// out of 255, about a quarter opacity, as their hover or active tint.
        /// </summary>
        [ Description("Get/Set the border color of activated tab."), DefaultValue(typeof(Color), "HotTrack"), Category("SDFaceTab")]
        public override Color TabActiveColor
        {
            get
            {
                return this._activeColor;
            }
            set
            {
                this._activeColor = value;
                foreach (AutoHideWindowTabPage tp in this._tps)
                {
                    tp.ActiveColor = value;
                }
                Color product = Color.FromArgb(64, value);
                _buttonClose.FlatAppearance.MouseOverBackColor = product;
                _buttonL.FlatAppearance.MouseOverBackColor = product;
                _buttonR.FlatAppearance.MouseOverBackColor = product;
                
                _tabbar.ActiveColor = product;
                
                if (!this._suspendAll && this.Visible)
                {
                    this.Invalidate();
                }
            }
        }
        #endregion


        #region Event Handlers
        private readonly object syncObj = new object();
        #endregion
    }
}
