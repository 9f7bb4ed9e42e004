/*
 * Hosts an AutoHideWindowPane in its own floating tool window. The user can drag that window by
 * its caption and drop it onto another floating form, onto a pane, or onto a bay's helper buttons,
 * and keyboard input is forwarded to the owning bay. The constructor saves the pane's bar and
 * alignment settings and restyles the pane to fill the form; OnControlRemoved or a successful drop
 * puts those settings back. A caption press in WndProc starts DoDragDrop with the pane.
 * OnQueryContinueDrag then moves the form during the drag and, on drop, docks or merges the pane
 * using the helper state given by SetHelper before closing through Close. The form refuses any
 * close that does not come through its own Close method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// Holds one pane in _tab from construction until Dispose. The RootBay setter registers the
    /// form in a bay's Panes collection, which lets that bay receive this form's key events.
    /// </summary>
    public sealed class AutoHideWindowForm : Form
    {
        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, uint bRevert);
        [DllImport("user32.dll")]
        static extern int GetMenuItemCount(IntPtr hMenu);
        [DllImport("user32.dll")]
        static extern bool DrawMenuBar(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern int EnableMenuItem(
            IntPtr hMenu,    // ハンドル
            uint uItem,      // メニュー項目
            uint uFlags      // 呼び出し方法
            );

        /// <summary>
        /// Win32 menu flags, the close system command, and the non-client window message and
        /// hit-test codes used with the imports above and in WndProc.
        /// </summary>
        const int MFS_ENABLED = 0x00000000;	/* メニュー項目は使用可能 */
        const int MFS_DISABLED = 0x00000003;	/* メニュー項目使用不可 */
        const int MF_GRAYED = 0x00000001;
        const int MF_BYPOSITION = 0x00000400;  //メニュー項目はdwID パラメータ値が指す位置にあります。
        const int MF_REMOVE = 0x00001000;
        const int SC_CLOSE = 0xF060;
        const int MF_BYCOMMAND = 0x00000000;
        const int WM_NCRBUTTONDOWN = 0xa4;
        const int WM_NCLBUTTONDOWN = 0xa1;
        const int WM_NCLBUTTONUP = 0xa2;
        const int WM_NCMOUSEMOVE = 0xa0;
        const int WM_MOUSEWHELL = 0x20A;
        const int WM_NCLBUTTONDBLCLK = 0xa3;
        const int HTCLIENT = 1;
        const int WM_NCHITTEST = 0x84;
        const int HTCLOSE = 20;
        const int HTHELP = 21;
        /// <summary>
        /// HTCAPTION is the only hit-test code that WndProc compares, checking it against
        /// _lastNCHitTestRet.
        /// </summary>
        const int HTCAPTION = 2;


        /// <summary>
        /// The hosted pane. InitializeItems restyles it, and Dispose either detaches it or leaves
        /// it to be disposed, depending on _doDiposePane.
        /// </summary>
        private AutoHideWindowPane _tab;
        /// <summary>
        /// The pane's UseBar and TabAlignment are captured before InitializeItems overrides them.
        /// They are written back when the pane leaves this form or is handed to another container.
        /// </summary>
        private bool _useTabBar;
        private AutoHideWindowDirection _aligne;

        private AutoHideWindowBay _rootBay;
        /// <summary>
        /// When false, Dispose removes the pane from Controls before the base disposes the child
        /// controls, so the pane survives. Drop paths clear this flag because the pane is being
        /// handed to a new container.
        /// </summary>
        private bool _doDiposePane = true;
        /// <summary>
        /// Set while a drop hands the pane away, which makes Close return early and OnClosing
        /// cancel. It is cleared again just before the final Close.
        /// </summary>
        private bool _closeCancel = false;
        /// <summary>
        /// Only Close sets this flag. OnClosing cancels any close that arrives while it is still
        /// false, such as a close requested from the window frame.
        /// </summary>
        private bool _programClose = false;
        /// <summary>
        /// Cursor position minus form location at the start of the drag. It keeps the same
        /// horizontal grab offset while the form follows the cursor.
        /// </summary>
        private Point _dragSptOffset;
        /// <summary>
        /// Screen point and tick count at the start of the drag. _dragSTick is then updated at
        /// every position change, and the move throttle measures against it.
        /// </summary>
        private Point _dragSpt;
        private int _dragSTick;
        /// <summary>
        /// Number of position updates in the current drag. Zero means the form has not moved yet;
        /// that selects the start threshold and decides whether a failed drop repositions the form.
        /// </summary>
        private int _dragUpdateCount;
        /// <summary>
        /// Result of the latest WM_NCHITTEST. Handling of WM_NCLBUTTONDOWN needs it to know whether
        /// the press landed on the caption.
        /// </summary>
        private int _lastNCHitTestRet;
        /// <summary>
        /// Last effect reported by OnGiveFeedback. None at drop time means the current drop target
        /// offered no effect.
        /// </summary>
        private DragDropEffects _ddEffects;
        /// <summary>
        /// Set to OuterMoving when a caption drag starts and back to None by ClearDragState. A new
        /// drag can start only from None.
        /// </summary>
        internal DragState _dragState;
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem floatingToolStripMenuItem;
        private ToolStripMenuItem dockableToolStripMenuItem;

        /// <summary>
        /// Copies the icon from the pane's top-level form and records the pane's bar and alignment
        /// settings before InitializeItems changes them. It builds the menu, then sizes the client
        /// area to the pane's size, so the pane keeps its size when it fills the form.
        /// </summary>
        public AutoHideWindowForm(AutoHideWindowPane control)
        {

            this.SuspendLayout();
            if (control.TopLevelControl is Form)
            {
                this.Icon = (control.TopLevelControl as Form).Icon;
            }

            _tab = control;
            _useTabBar = _tab.UseBar;
            _aligne = _tab.TabAlignment;

            InitializeComponent();
            // The KeyPreview override below always stores true. Keys therefore reach the
            // forwarding overrides before child controls see them.
            this.KeyPreview = true;

            //タブコントロールを追加
            InitializeItems(control);

            Size sz = control.Size;
                this.ClientSize = sz;


            this.ResumeLayout();
        }


        #region 初期設定用

        /// <summary>
        /// Docks the pane to fill the form in single-panel style, without its tab bar and
        /// bottom-aligned, then enables dragging out. The title comes from the selected tab's text,
        /// or from the pane name when no tab is selected.
        /// </summary>
        private void InitializeItems(AutoHideWindowPane control)
        {

            _doDiposePane = true;

            _tab.Dock = DockStyle.Fill;
            _tab.UseSinglePanelStyle = true;
            _tab.UseBar = false;
            _tab.TabAlignment = AutoHideWindowDirection.Bottom;
            this.Controls.Add(_tab);

            // The AllowDrop setter touches the menu items, which is why InitializeComponent must
            // run before this method.
            this.AllowDrop = true;

            if (control.SelectedTab != null) this.Text = control.SelectedTab.Text;
            else this.Text = control.Name;
        }


        /// <summary>
        /// Built once for the type by CreateCursorL. It is shown over the caption while dragging
        /// out is switched off.
        /// </summary>
        private static Cursor _cursorF = CreateCursorL();

        #endregion

        /// <summary>
        /// Hides KeyPreview with a setter that ignores its value and always writes true, so key
        /// forwarding to the bay cannot be switched off.
        /// </summary>
        [Browsable(false), DefaultValue(true)]
        public new bool KeyPreview
        {
            get { return base.KeyPreview; }
            set { base.KeyPreview = true; }
        }
        /// <summary>
        /// Setting this moves the registration. The form is removed from the old bay's Panes if it
        /// is listed there, then added to the new bay's Panes unless already present, so this
        /// setter never adds it twice. Null only unregisters.
        /// </summary>
        public AutoHideWindowBay RootBay
        {
            get { return _rootBay; }
            internal set
            {
                if (_rootBay != null)
                {
                    if (_rootBay.Panes.ContainsForm(this)) _rootBay.Panes.Remove(this);
                }

                _rootBay = value;

                if (value != null)
                {
                    if (!_rootBay.Panes.ContainsForm(this)) _rootBay.Panes.Add(this);
                }
            }
        }

        public AutoHideWindowPane Pane
        {
            get { return _tab; }
        }

        /// <summary>
        /// Defaults to true. Drop paths set it to false before closing, so the pane outlives this
        /// form's Dispose.
        /// </summary>
        [DefaultValue(true)]
        public bool DoDisposeAutoHideWindowPane
        {
            get { return _doDiposePane; }
            set { _doDiposePane = value; }
        }

        /// <summary>
        /// Returns without closing while a drop is handing the pane off. Otherwise it marks the
        /// close as programmatic so that OnClosing lets it through.
        /// </summary>
        public new void Close()
        {
            if (_closeCancel) return;
            _programClose = true;
            base.Close();
        }

        /// <summary>
        /// Cancels every close not started through Close, and any close during a hand-off. The base
        /// still runs afterwards, so Closing handlers receive the args with Cancel already set.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (_closeCancel || !_programClose) e.Cancel = true;
            base.OnClosing(e);

        }

        #region Host用イベント

        /// <summary>
        /// Each host event passes its subscriptions straight to the hosted pane. Handlers are
        /// therefore attached to the pane itself, not to this form.
        /// </summary>
        [Category("SDEvent"), Description("Asserted when closing the tab by user operation.")]
        public event BeforeCloseTabPageEventHandler BeforeCloseTabPage
        {
            add { _tab.BeforeCloseTabPage += value; }
            remove { _tab.BeforeCloseTabPage -= value; }
        }

        [Category("SDEvent"), Description("Asserted after BeforeCloseTabPage was processed.")]
        public event AfterCloseTabPageEventHandler AfterCloseTabPage
        {
            add { _tab.AfterCloseTabPage += value; }
            remove { _tab.AfterCloseTabPage -= value; }
        }

        [Category("SDEvent"), Description("Asserted when the active tab was changed.  Not asserted during sliding.")]
        public event EventHandler ChangedSelectedIndex
        {
            add { _tab.ChangedSelectedIndex += value; }
            remove { _tab.ChangedSelectedIndex -= value; }
        }

        [Category("SDEvent"), Description("Asserted when the number of tab pages becomes 0.")]
        public event CancelAndDisposeEventHandler BeforeClosePane
        {
            add { _tab.BeforeClosePane += value; }
            remove { _tab.BeforeClosePane -= value; }
        }

        [Category("SDEvent"), Description("Asserted just after the new pane was created by user operation.")]
        public event ChangedPaneCompositionEventHandler AfterCreatePane
        {
            add { _tab.AfterCreatePane += value; }
            remove { _tab.AfterCreatePane -= value; }
        }

        [Category("SDEvent"), Description("Asserted just after the panes were merged by user operation.")]
        public event ChangedPaneCompositionEventHandler AfterMergedPane
        {
            add { _tab.AfterMergedPane += value; }
            remove { _tab.AfterMergedPane -= value; }
        }

        [Category("SDEvent"), Description("Asserted when the pane was docked by user operation.")]
        public event ChangedPaneCompositionEventHandler AfterDockedPane
        {
            add { _tab.AfterDockedPane += value; }
            remove { _tab.AfterDockedPane -= value; }
        }



        #endregion


        /// <summary>
        /// フォームの外へもドラッグ出来るかを指定します
        /// </summary>
        [DefaultValue(true)]
        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                if (value)
                {
                    floatingToolStripMenuItem.Checked = false;
                    dockableToolStripMenuItem.Checked = true;
                }
                else
                {
                    floatingToolStripMenuItem.Checked = true;
                    dockableToolStripMenuItem.Checked = false;
                }
            }
        }


        /// <summary>
        /// Passes straight through to the base. It only declares the designer default that
        /// InitializeComponent sets.
        /// </summary>
        [DefaultValue(FormBorderStyle.SizableToolWindow)]
        public new FormBorderStyle FormBorderStyle
        {
            get { return base.FormBorderStyle; }
            set { base.FormBorderStyle = value; }
        }

        /// <summary>
        /// With autoposition, the form is centred horizontally on the cursor, with the cursor
        /// halfway down the caption height. For example, cursor (500,300), width 200 and caption
        /// height 20 give location (400,290). The icon is taken from the owner form, or from the
        /// owner control's top-level form, before the form is shown as owned.
        /// </summary>
        public void Show(IWin32Window owner, bool autoposition)
        {
            if (autoposition)
            {
                this.StartPosition = FormStartPosition.Manual;
                Point pt = Cursor.Position;
                this.Location = new Point(pt.X - this.Width / 2, pt.Y - SystemInformation.CaptionHeight / 2);
            }

            if (owner is Form)
            {
                Icon = (owner as Form).Icon;
            }
            else if ((owner is Control) && (owner as Control).TopLevelControl is Form)
            {
                Icon = ((owner as Control).TopLevelControl as Form).Icon;
            }
            base.Show(owner);
        }

        /// <summary>
        /// Places the form so that its client origin lands on screenPoint by adding the current
        /// offset between window location and client origin. For example, location (100,100),
        /// client origin (108,131) and target (400,300) give (392,269). The form is then shown
        /// owned by owner.
        /// </summary>
        public void Show(IWin32Window owner, Point screenPoint)
        {
            this.StartPosition = FormStartPosition.Manual;
            Rectangle client = this.ClientRectangle;
            Point org = this.PointToScreen(new Point(0, 0));
            Point loc = this.Location;
            this.Location = new Point(screenPoint.X - org.X + loc.X, screenPoint.Y - org.Y + loc.Y);

            if (owner is Form)
            {
                Icon = (owner as Form).Icon;
            }
            else if ((owner is Control) && ((owner as Control).TopLevelControl is Form))
            {
                Icon = ((owner as Control).TopLevelControl as Form).Icon;
            }
            base.Show(owner);
        }

        /// <summary>
        /// Same placement and icon logic as Show(owner, autoposition), but the form is shown
        /// without an owner, so owner only supplies the icon.
        /// </summary>
        public void ShowNoOwner(IWin32Window owner, bool autoposition)
        {
            if (autoposition)
            {
                this.StartPosition = FormStartPosition.Manual;
                Point pt = Cursor.Position;
                this.Location = new Point(pt.X - this.Width / 2, pt.Y - SystemInformation.CaptionHeight / 2);
            }

            if (owner is Form)
            {
                Icon = (owner as Form).Icon;
            }
            else if ((owner is Control) && (owner as Control).TopLevelControl is Form)
            {
                Icon = ((owner as Control).TopLevelControl as Form).Icon;
            }
            base.Show();
        }

        /// <summary>
        /// Same client-origin placement as Show(owner, screenPoint), but the form is shown without
        /// an owner; owner only supplies the icon.
        /// </summary>
        public void ShowNoOwner(IWin32Window owner, Point screenPoint)
        {
            this.StartPosition = FormStartPosition.Manual;
            Rectangle client = this.ClientRectangle;
            Point org = this.PointToScreen(new Point(0, 0));
            Point loc = this.Location;
            this.Location = new Point(screenPoint.X - org.X + loc.X, screenPoint.Y - org.Y + loc.Y);

            if (owner is Form)
            {
                Icon = (owner as Form).Icon;
            }
            else if ((owner is Control) && ((owner as Control).TopLevelControl is Form))
            {
                Icon = ((owner as Control).TopLevelControl as Form).Icon;
            }
            base.Show();
        }

        /// <summary>
        /// If the caption cursor is still showing when the mouse leaves, the default cursor is
        /// restored so _cursorF does not linger outside the form.
        /// </summary>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);

            // カーソルが__cursorFであれば
            if (Cursor.Current.Equals(_cursorF))
            {
                // カーソルをデフォルトに戻す
                Cursor.Current = Cursors.Default;
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Lets the base compute the hit test and caches its result. The next
                // WM_NCLBUTTONDOWN uses it to tell a caption press from a border or button press.
                case WM_NCHITTEST:
                    base.WndProc(ref m);
                    _lastNCHitTestRet = m.Result.ToInt32();
                    return;
                case WM_NCLBUTTONDOWN:  // ドラッグ開始
                    // A drag starts only when all of these hold: dragging out is allowed, no drag
                    // is running, the press hit the caption, the point lies above the client area,
                    // and the cursor is the plain default. Any other press goes to the base for
                    // the normal move, sizing and button handling.
                    if (this.AllowDrop && _dragState == DragState.None && _lastNCHitTestRet == HTCAPTION)
                    {
                        _dragSpt = Cursor.Position;
                        Point pt = this.PointToClient(_dragSpt);
                        if (pt.Y <= 0 && Cursor.Current.Equals(Cursors.Default))
                        {
                            _dragUpdateCount = 0;
                            _dragState = DragState.OuterMoving;
                            // For example, a press at (450,205) on a form located at (400,200)
                            // stores the offset (50,5).
                            _dragSptOffset = new Point(_dragSpt.X - this.Location.X, _dragSpt.Y - this.Location.Y);
                            _dragSTick = Environment.TickCount;

                            // Toggling TopMost on and off brings the form to the front without
                            // leaving it top-most.
                            this.TopMost = true;
                            this.TopMost = false;

                            // DoDragDrop blocks until the drag ends, and OnQueryContinueDrag moves
                            // the form meanwhile. Returning here keeps the message away from the
                            // base's own caption handling.
                            this.DoDragDrop(_tab, DragDropEffects.Move);
                            return;
                        }
                    }
                    base.WndProc(ref m);
                    return;
                case WM_NCMOUSEMOVE:
                    // カーソルがデフォルトであれば
                    if (!this.AllowDrop && Cursor.Current.Equals(Cursors.Default))
                    {
                        // _cursorFに変更
                        Cursor.Current = _cursorF;
                    }
                    base.WndProc(ref m);
                    return;
                case WM_NCRBUTTONDOWN:
                    // Right-clicking the frame opens the floating/dockable menu at the cursor. The
                    // message is not passed to the base.
                    this.contextMenuStrip1.Show(Cursor.Position);
                    break;
                // Double-clicking the frame toggles maximize here instead of passing the message
                // on. Restoring is direct. Maximizing swaps the border to Sizable while
                // WindowState is set, then puts the saved style back, all under suspended layout.
                case WM_NCLBUTTONDBLCLK:
                    // toggle maximize
                    if (WindowState == FormWindowState.Maximized)
                    {
                        WindowState = FormWindowState.Normal;
                        break;
                    }

                    FormBorderStyle bs = this.FormBorderStyle;
                    this.SuspendLayout();
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    this.WindowState = FormWindowState.Maximized;
                    this.FormBorderStyle = bs;
                    this.ResumeLayout();
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        /// <summary>
        /// When the pane leaves this form, its original bar and alignment settings are put back.
        /// Exceptions from those setters are swallowed so the removal still completes.
        /// </summary>
        protected override void OnControlRemoved(System.Windows.Forms.ControlEventArgs e)
        {
            if (_tab != null && e.Control == _tab)
            {
                try
                {
                    _tab.UseBar = _useTabBar;
                    _tab.TabAlignment = _aligne;
                }
                catch (Exception)
                {
                }
            }
            base.OnControlRemoved(e);
        }




        /// <summary>
        /// Runs repeatedly during the drag. It turns off the default drag cursors, shows the arrow,
        /// and records the effect the current target offers, which the drop branch reads.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            // We override the default UI cues.
            gfbevent.UseDefaultCursors = false;

            // We make the body of the dragged form change the cursor to the default
            // arrow.
            this.Cursor = Cursors.Arrow;
            _ddEffects = gfbevent.Effect;
        }

        /// <summary>
        /// Drives the drag that DoDragDrop started. Escape or a cancel clears the state, Drop
        /// decides where the pane goes, and Continue moves the form after the cursor. Paths that
        /// hand the pane off return before the base call.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            if (qcdevent.EscapePressed)
            {
                ClearDragState();
                // Setting Cancel ends DoDragDrop. Invalidate repaints because the drag leaves a
                // shadow of the tab behind.
                qcdevent.Action = DragAction.Cancel;

                this.Invalidate(); // ドラッグ中のタブの影がのこるから
            }
            else if (qcdevent.Action == DragAction.Cancel)
            {
                ClearDragState();
                this.Invalidate(); // ドラッグ中のタブの影がのこるから
            }
            else if (qcdevent.Action == DragAction.Drop)
            {
                #region Dropした時の処理
                // No target offered an effect and no helper buttons are set, so this is a plain
                // release. The code tries to merge into another floating form under the cursor.
                if (_ddEffects == DragDropEffects.None && _helper == null)
                {//  if this target is Dragging Over a Form .
                    if (!FindAllFormsAndDrop())
                    {
                        ClearDragState(); // OnGiveFeedbackが２回呼ばれるので、Clearしておく

                        // 他のFormに入っていなければ、元の位置に戻す

                        // 移動している場合、元の位置に戻す
                        if (_dragUpdateCount > 0)
                        {
                            // Leaves the form at the cursor, using the horizontal grab offset and
                            // placing the top 5 pixels below the cursor, the same placement used
                            // while dragging.
                            this.Location = new Point(Cursor.Position.X - _dragSptOffset.X, Cursor.Position.Y + 5);
                        }

                        // Cancelling keeps the drop from reaching a target, which would otherwise
                        // draw at the drop point.
                        qcdevent.Action = DragAction.Cancel; // これをしないと、ドロップ位置に描画が加わる

                        // invoke to Form.OnQueryContinueDrag
                        base.OnQueryContinueDrag(qcdevent);

                        return;
                    }
                    else
                    {
                        // The merge succeeded, and FindAllFormsAndDrop has already cleared the
                        // drag state.
                        return;
                    }
                }
                else
                {
                    // closeIt records that the pane was handed to a pane or bay, so this form must
                    // close afterwards.
                    bool closeIt = false;
                    if (_helpTargetPane != null)
                    {
                        Button btn = HitTestHelper(Cursor.Position);
                        if (btn != null)
                        {
                            // Docking through a helper button needs the DragEventArgs stored by
                            // _bdf_DragEnter. Without it the drop leaves closeIt false.
                            if (_bdgDragEventArgs != null)
                            {
                                closeIt = true;
                                // Before the hand-off, _closeCancel blocks any close during the
                                // transfer, the disposal flag keeps the pane alive through
                                // Dispose, the form is hidden, and the pane's own bar settings are
                                // restored.
                                _closeCancel = true;
                                this.DoDisposeAutoHideWindowPane = false;
                                this.Visible = false;
                                _tab.UseBar = _useTabBar;
                                _tab.TabAlignment = _aligne;
                                bool direction;
                                // A button with no Tag passes direction true with Top. A tagged
                                // button passes direction false, with its Tag cast to the side to
                                // dock on.
                                if (object.ReferenceEquals(btn.Tag, null)) direction = true;
                                else direction = false;

                                if (direction)
                                {
                                    _helpTargetPane.DoDockDropData(_tab, _bdgDragEventArgs, direction, AutoHideWindowDirection.Top);
                                }
                                else
                                {
                                    _helpTargetPane.DoDockDropData(_tab, _bdgDragEventArgs, direction, (AutoHideWindowDirection)(btn.Tag));
                                }
                            }
                        }
                        else
                        {
                            // The cursor is not on a button. If the target pane accepts drops and
                            // contains the cursor, the pane is merged into it through synthetic
                            // Move drag data; if it cannot merge, the drop is cancelled. A point
                            // outside the target leaves closeIt false.
                            if (_helpTargetPane.AllowDrop)
                            {
                                Point screenPoint = Cursor.Position;
                                Point clientPoint = _helpTargetPane.PointToClient(screenPoint);
                                if (_helpTargetPane.ClientRectangle.Contains(clientPoint))
                                {
                                    // ドロップ出来る
                                    if (_helpTargetPane.CanMergeForAutoHideWindowForm())
                                    {
                                        DataObject data = new DataObject(_tab);
                                        DragEventArgs dea = new DragEventArgs(data, 0, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.Move, DragDropEffects.Move);

                                        closeIt = true;
                                        _closeCancel = true;
                                        this.DoDisposeAutoHideWindowPane = false;
                                        this.Visible = false;
                                        _tab.UseBar = _useTabBar;
                                        _tab.TabAlignment = _aligne;
                                        _helpTargetPane.DoDockDropData(_tab, dea, true, AutoHideWindowDirection.Left);
                                    }
                                    else
                                    {
                                        qcdevent.Action = DragAction.Cancel;
                                    }
                                }
                            }
                        }
                    }
                    else if (_helpTargetBay != null && _bdgDragEventArgs != null)
                    {
                        Button btn = HitTestHelper(Cursor.Position);
                        if (btn != null)
                        {
                            if (btn.Tag is AutoHideWindowDireDumm && _tab != null)
                            {
                                closeIt = true;
                                _closeCancel = true;
                                this.DoDisposeAutoHideWindowPane = false;
                                this.Visible = false;
                                _tab.UseBar = _useTabBar;
                                _tab.TabAlignment = _aligne;

                                _helpTargetBay.DockPaneToCorner(_tab, btn);
                            }
                        }
                    }

                    // Toggling TopMost brings the target's top-level form to the front; the bay
                    // takes precedence over the pane. _closeCancel is reset before Close so that
                    // the close actually goes through.
                    if (closeIt)
                    {
                        if (_helpTargetBay != null && _helpTargetBay.TopLevelControl is Form)
                        {
                            (_helpTargetBay.TopLevelControl as Form).TopMost = true;
                            (_helpTargetBay.TopLevelControl as Form).TopMost = false;
                        }
                        else if (_helpTargetPane != null && _helpTargetPane.TopLevelControl is Form)
                        {
                            (_helpTargetPane.TopLevelControl as Form).TopMost = true;
                            (_helpTargetPane.TopLevelControl as Form).TopMost = false;
                        }
                        this.ClearDragState();
                        this._closeCancel = false;
                        this.Close();
                        return;
                    }
                    else
                    {
                        this.ClearDragState();
                    }
                }
                #endregion
            }
            else if (qcdevent.Action == DragAction.Continue)
            {
                #region Dragしているときの処理

                // Throttles moves. The first move waits until more than 300 ms have passed or the
                // squared distance exceeds 400 (20 pixels); an offset of 15,15 gives 450 and moves
                // at once. Later moves happen at most every 30 ms.
                int tick = Environment.TickCount;
                Point Pt = Cursor.Position;

                bool updatePosition = false;
                if (_dragUpdateCount == 0)
                {
                    updatePosition = ((tick - _dragSTick) > 300 ||
                        (Pt.X - _dragSpt.X) * (Pt.X - _dragSpt.X) +
                        (Pt.Y - _dragSpt.Y) * (Pt.Y - _dragSpt.Y) > 400);
                }
                else {
                    updatePosition = ((tick - _dragSTick) > 30);
                }
                if (updatePosition)
                {
                    _dragUpdateCount++;
                    _dragSTick = tick;
                    // Placing the top 5 pixels below the cursor keeps the cursor just above this
                    // form, so the form's own bounds do not contain the cursor.
                    this.Location = new Point(Pt.X - _dragSptOffset.X, Pt.Y + 5);
                }
                #endregion
            }

            // invoke to Form.OnQueryContinueDrag
            base.OnQueryContinueDrag(qcdevent);
        }


        #region かつて使われた名残 使わないメソッド

        /// <summary>
        /// Searches bay.Forms from last to first for another form whose bounds contain the cursor,
        /// and the first such form decides. The pane is merged into it if its pane accepts the
        /// point; otherwise the method returns false.
        /// </summary>
        bool FindOutForms()
        {
            AutoHideWindowBay b = this.RootBay;
            if (b != null)
            {
                Point pt = Cursor.Position;
                for (int i = b.Forms.Count - 1; i >= 0; i--)
                {
                    AutoHideWindowForm f = b.Forms[i];
                    if (this.Equals(f)) continue;

                    if (f.Bounds.Contains(pt))
                    {
                        var spt = f.Pane.PointToClient(pt);
                        if (f.Pane.CanMergeFormToForm(spt))
                        {
                            ClearDragState();
                            DataObject data = new DataObject(_tab);
                            DragEventArgs dea = new DragEventArgs(data, 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.Move);
                            f.Pane.DoDockDropData(_tab, dea, true, AutoHideWindowDirection.Left);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Walks ItemsAll from last to first, and the first entry containing the cursor decides.
        /// Another AutoHideWindowForm whose pane accepts the point receives the pane through
        /// DoDockDropData, and the method returns true. Any other form under the cursor, including
        /// one whose pane refuses, ends the search with false.
        /// </summary>
        bool FindAllFormsAndDrop()
        {
            AutoHideWindowBay b = this.RootBay;
            if (b != null)
            {
                Point pt = Cursor.Position;
                for (int i = b.Forms.ItemsAll.Count - 1; i >= 0; i--)
                {
                    Form f = b.Forms.ItemsAll[i];

                    // This form itself falls into the else branch, so a cursor inside its own
                    // bounds ends the search with false.
                    if (f is AutoHideWindowForm && !this.Equals(f))
                    {
                        if (f.Bounds.Contains(pt))
                        {
                            AutoHideWindowPane pane = (f as AutoHideWindowForm).Pane;
                            var spt = pane.PointToClient(pt);
                            if (pane.CanMergeFormToForm(spt))
                            {
                                ClearDragState();
                                DataObject data = new DataObject(_tab);
                                DragEventArgs dea = new DragEventArgs(data, 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.Move);
                                ((f as AutoHideWindowForm).Pane).DoDockDropData(_tab, dea, true, AutoHideWindowDirection.Left);
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (f.Bounds.Contains(pt)) return false;
                    }
                }
            }

            return false;
        }






        #region MergeForm用.


        // Artnkardで使うForm探し
        Control FindAllForms()
        {
            AutoHideWindowBay b = this.RootBay;
            return FindAllForms(b);
        }

        /// <summary>
        /// Uses the same last-to-first walk as FindAllFormsAndDrop. When a non-floating entry, or
        /// this form, is reached first, the bay is returned if its client area contains the cursor.
        /// Otherwise that entry's bounds can end the search with null.
        /// </summary>
        private Control FindAllForms(AutoHideWindowBay bay)
        {
            if (bay == null) return null;

            Point pt = Cursor.Position;
            for (int i = bay.Forms.ItemsAll.Count - 1; i >= 0; i--)
            {
                Form f = bay.Forms.ItemsAll[i];

                if (f is AutoHideWindowForm && !this.Equals(f))
                {
                    if (f.Bounds.Contains(pt))
                    {
                        // Formに入っている
                        AutoHideWindowPane pane = (f as AutoHideWindowForm).Pane;
                        Point spt = pane.PointToClient(pt);
                        if (pane.CanMergeFormToForm(spt))
                        {
                            return f;
                        }
                        else
                        {
                            // 他のForm内には入っているが、drop不可（appearanceが違うとか）
                            return null;
                        }
                    }
                }
                else
                {
                    if (bay.ClientRectangle.Contains(bay.PointToClient(pt))) return bay;
                    if (f.Bounds.Contains(pt)) return null; //for previewWindow
                }

            }
            return null; // not found
        }

        #endregion


        #region PaneMergeDrag用　危険
        private void ShowDummy(Rectangle bounds, AutoHideWindowDummyForm.TextType ttype)
        {
        }

        /// <summary>
        /// Hides _bdf when one is set.
        /// </summary>
        void HideDummy()
        {
            if (_bdf != null) _bdf.Hide();
        }
        /// <summary>
        /// Entering _bdf stores the DragEventArgs that helper-button docking needs, and leaving it
        /// clears them.
        /// </summary>
        private AutoHideWindowDummyForm _bdf = null;
        private DragEventArgs _bdgDragEventArgs = null;
        void _bdf_DragLeave(object sender, EventArgs e)
        {
            _bdgDragEventArgs = null;
        }

        void _bdf_DragEnter(object sender, DragEventArgs e)
        {
            _bdgDragEventArgs = e;
        }
        #endregion


        #region Merge , Bay上でのカーソル JobSelectForm等でFormのままで使う場合はMergeは呼ばない。
        /// <summary>
        /// Helper buttons and one target, pane or bay, set together by SetHelper. Each overload
        /// leaves exactly one target non-null. _lastHit is the button that is currently
        /// highlighted.
        /// </summary>
        private List<Button> _helper = null;
        private AutoHideWindowPane _helpTargetPane = null;
        private AutoHideWindowBay _helpTargetBay = null;
        private Button _lastHit = null;

        /// <summary>
        /// Returns the pane target. ClearDragState does not reset it, so the last pane stays
        /// readable after a drag.
        /// </summary>
        internal AutoHideWindowPane HelpPane
        {
            get { return _helpTargetPane; }
        }


        /// <summary>
        /// Targets a pane and clears any bay target.
        /// </summary>
        internal void SetHelper(List<Button> items, AutoHideWindowPane pane)
        {
            _helper = items;
            _helpTargetPane = pane;
            _helpTargetBay = null;
        }
        /// <summary>
        /// Targets a bay and clears any pane target.
        /// </summary>
        internal void SetHelper(List<Button> items, AutoHideWindowBay bay)
        {
            _helper = items;
            _helpTargetPane = null;
            _helpTargetBay = bay;
        }

        /// <summary>
        /// Gives the screen rectangle the pane would occupy for a button. An untagged button stands
        /// for the target pane's whole client area. A tagged button on a pane target asks that pane
        /// for the rectangle on the tagged side, converted from parent coordinates. A bay target
        /// delegates to the bay. The result is Rectangle.Empty when there is no target.
        /// </summary>
        private Rectangle GetHelperBounds(Button btn)
        {
            if (btn.Tag == null)
            {
                return _helpTargetPane.RectangleToScreen(_helpTargetPane.ClientRectangle);
            }

            if (_helpTargetPane != null)
            {
                AutoHideWindowDirection dir = (AutoHideWindowDirection)btn.Tag;
                AutoHideWindowPane aTp = _tab;
                var rect = _helpTargetPane.GetInitPaneRect(aTp,
                    dir);
                return _helpTargetPane.Parent.RectangleToScreen(rect);
            }
            else if (_helpTargetBay != null)
            {
                return _helpTargetBay.GetInitPaneRect(_tab,btn);
            }
            else
            {
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Returns the first visible helper button under screenPoint and keeps at most one button
        /// highlighted. The previous hit is reset to its default colour when a different button, or
        /// none, is hit, through the bay target or the pane's parent bay. _helper must be non-null.
        /// </summary>
        private Button HitTestHelper(Point screenPoint)
        {
            foreach (Button btn in _helper)
            {
                if(!btn.Visible)continue;

                if (btn.ClientRectangle.Contains(btn.PointToClient(screenPoint)))
                {
                    if (_lastHit != null && !btn.Equals(_lastHit))
                    {
                        if (_helpTargetBay != null)
                        {
                            _helpTargetBay.DoChangeButtonColorDef(_lastHit);
                        }
                        else if (_helpTargetPane != null && _helpTargetPane.DockParentBay != null)
                        {
                            _helpTargetPane.DockParentBay.DoChangeButtonColorDef(_lastHit);
                        }
                    }
                    if (_helpTargetBay != null)
                    {
                        _helpTargetBay.DoChangeButtonColor(btn);
                    }
                    else if (_helpTargetPane != null && _helpTargetPane.DockParentBay != null)
                    {
                        _helpTargetPane.DockParentBay.DoChangeButtonColor(btn);
                    }
                    _lastHit = btn;

                    return btn;
                }
            }


            if (_lastHit != null)
            {

                if (_helpTargetBay != null)
                {
                    _helpTargetBay.DoChangeButtonColorDef(_lastHit);
                }
                else if (_helpTargetPane != null && _helpTargetPane.DockParentBay != null)
                {
                    _helpTargetPane.DockParentBay.DoChangeButtonColorDef(_lastHit);
                }
            }
            _lastHit = null;

            return null;
        }


        /// <summary>
        /// Ends the drag-helper state. It drops the buttons and the highlight, asks the target's
        /// bay and the root bay to hide their helpers, resets the recorded effect and the drag
        /// state, and closes _bdf. The cursor is reset only in dockable mode, so floating mode
        /// keeps _cursorF.
        /// </summary>
        internal void ClearDragState()
        {
            _helper = null;
            _lastHit = null;
            if (_helpTargetPane != null)
            {
                if (_helpTargetPane.DockParentBay != null)
                {
                    _helpTargetPane.DockParentBay.DockRequestHideHelper();
                }
            }
            else if (_helpTargetBay != null)
            {
                _helpTargetBay.DockRequestHideHelper();
            }
            if (this.RootBay != null)
            {
                // artnkard による副作用
                AutoHideWindowBay ab = this.RootBay;
                ab.DockRequestHideHelper();
            }
            _ddEffects = DragDropEffects.None;
            if (base.AllowDrop)
            {
                Cursor.Current = Cursors.Default;
            }
            _dragState = DragState.None;
            if (_bdf != null) _bdf.Close();
            _bdf = null;

        }
        #endregion



        #region メニュー関連
        /// <summary>
        /// Switches mode through AllowDrop, whose setter also updates the check marks.
        /// </summary>
        private void floatingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AllowDrop = false;
        }

        private void dockableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AllowDrop = true;
        }

        /// <summary>
        /// Builds the caption cursor: a bitmap larger than the arrow, a short bold 9pt label in the
        /// control-text colour near the hotspot, and the arrow drawn over it, wrapped as a cursor
        /// through an icon handle. Each side adds half the arrow size minus the hotspot plus one; a
        /// 32x32 arrow with hotspot (0,0) gives 49x49.
        /// </summary>
        private static Cursor CreateCursorL()
        {
            Cursor normal = Cursors.Arrow;

            Point hotspot = normal.HotSpot;
            Size normSize = normal.Size;
            int width = Math.Max((normSize.Width / 2) - hotspot.X + 1 + normSize.Width, normSize.Width);
            int height = Math.Max((normSize.Height / 2) - hotspot.Y + 1 + normSize.Height, normSize.Height);

            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                using (Brush brush = new SolidBrush(Color.FromKnownColor(KnownColor.ControlText)))
                {
                    g.Clear(Color.Transparent);
                    g.DrawString("F/W",
                        new Font(SystemFonts.DefaultFont.FontFamily,9.0f,FontStyle.Bold), brush, (float)(hotspot.X - 2), (float)(hotspot.Y - 2));

                    Rectangle r2 = new Rectangle((width / 2) - hotspot.X + 1, (height / 2) - hotspot.X + 1, normSize.Width, normSize.Height);
                    normal.Draw(g, r2);
                }
            }

            using (Icon icon = Icon.FromHandle(bmp.GetHicon()))
            {
                return new Cursor(icon.Handle);
            }
        }
        #endregion

        #region キーイベント 子供調整用

        /// <summary>
        /// Each key override wraps the event with this form as the sender for the root bay. Where
        /// the args carry Handled, the bay's result is copied back before the base runs. Without a
        /// root bay, keys go straight to the base.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (_rootBay != null)
            {
                AutoHideWindowFormPreviewKeyDownEventArgs newEvent = new AutoHideWindowFormPreviewKeyDownEventArgs(this, e);
                this._rootBay.DoAutoHideWindowFormPreviewKeyDown(newEvent);
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (_rootBay != null)
            {
                AutoHideWindowFormKeyEventArgs newEvent = new AutoHideWindowFormKeyEventArgs(this, e);
                this._rootBay.DoAutoHideWindowFormKeyDown(newEvent);
                e.Handled = newEvent.Handled;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_rootBay != null)
            {
                AutoHideWindowFormKeyPressEventArgs newEvent = new AutoHideWindowFormKeyPressEventArgs(this, e);
                this._rootBay.DoAutoHideWindowFormKeyPress(newEvent);
                e.Handled = newEvent.Handled;
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (_rootBay != null)
            {
                AutoHideWindowFormKeyEventArgs newEvent = new AutoHideWindowFormKeyEventArgs(this, e);
                this._rootBay.DoAutoHideWindowFormKeyUp(newEvent);
                e.Handled = newEvent.Handled;
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Dialog keys stop at the bay when it sets Handled. Returning true keeps the base from
        /// processing them.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (_rootBay != null)
            {
                AutoHideWindowFormKeyEventArgs newEvent = new AutoHideWindowFormKeyEventArgs(this, new KeyEventArgs(keyData));
                newEvent.Handled = false;
                this._rootBay.DoProcessDialogKey(newEvent);
                if (newEvent.Handled) return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Command keys follow the same rule: a Handled result from the bay returns true without
        /// reaching the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_rootBay != null)
            {
                AutoHideWindowFormKeyEventArgs newEvent = new AutoHideWindowFormKeyEventArgs(this, new KeyEventArgs(keyData));
                newEvent.Handled = false;
                this._rootBay.DoProcessCmdKey(newEvent);
                if (newEvent.Handled) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        /// <summary>
        /// Unregisters from the root bay and clears the drag helpers. When
        /// DoDisposeAutoHideWindowPane is false, the pane is removed first so base disposal leaves
        /// it alive. That removal runs OnControlRemoved while _tab is still set, which restores the
        /// pane's bar settings.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_rootBay != null && _rootBay.Panes != null && _rootBay.Panes.ContainsForm(this)) _rootBay.Panes.Remove(this);
            _rootBay = null;
            ClearDragState();
            if (_tab != null && this.Controls.Contains(_tab) && !_doDiposePane) this.Controls.Remove(_tab);
            _tab = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region デザイナ生成コード

        /// <summary>
        /// Creates the context menu with the floating and dockable items. It must run before
        /// AllowDrop is assigned, because that setter writes to these items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.floatingToolStripMenuItem = new ToolStripMenuItem();
            this.dockableToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.floatingToolStripMenuItem,
            this.dockableToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(139, 48);
            // 
            // floatingToolStripMenuItem
            // 
            this.floatingToolStripMenuItem.Name = "フローティングToolStripMenuItem";
            this.floatingToolStripMenuItem.Size = new Size(138, 22);
            this.floatingToolStripMenuItem.Text = "フローティング";
            this.floatingToolStripMenuItem.Click += new EventHandler(this.floatingToolStripMenuItem_Click);
            // 
            // dockableToolStripMenuItem
            // 
            this.dockableToolStripMenuItem.Name = "ドッキング可能ToolStripMenuItem";
            this.dockableToolStripMenuItem.Size = new Size(138, 22);
            this.dockableToolStripMenuItem.Text = "ドッキング可能";
            this.dockableToolStripMenuItem.Click += new EventHandler(this.dockableToolStripMenuItem_Click);
            // 
            // AutoHideWindowForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 266);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "AutoHideWindowForm";
            this.Text = "AutoHideWindowForm";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
