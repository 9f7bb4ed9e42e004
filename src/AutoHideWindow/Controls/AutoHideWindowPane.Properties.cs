/*
 * Holds the pane's properties and its logic for hiding a docked tab pane to an edge and
 * auto-showing it again. Hide-state changes go through SetHideStatus, which updates the tab bar,
 * recomputes the layout rectangles in CalcMainRect and re-points the pin button. SelectTab on a
 * hidden pane grows it back to its remembered size and marks it AutoShowing. It then starts a
 * WinForms timer whose tick collapses the pane once the cursor is outside and no mouse button is
 * down. The page-selector context menu is built lazily from a reusable item buffer. Layout work is
 * batched between BeginUpdate and EndUpdate, often nested inside the docking bay's own update.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms.Layout;
using System.Windows.Forms.Design;

using Agilent.BELDEREX.Scripting.AutoHideWindow.Colors;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls {
	public sealed partial class AutoHideWindowPane : AutoHideWindowBase, ISupportBeginUpdate, IEnumerable<AutoHideWindowTabPage> {
		#region property
		#region UseSinglePanelStyle
		/// <summary>
		/// Get/Set the single panel style (automatically changed to the normal panel or not).
		/// </summary>
		[DefaultValue(true)]
		[Category("SDBehaviorTab")]
		[Description("Get/Set the single panel style (automatically changed to the normal panel or not).")]
		public override bool UseSinglePanelStyle {
			get { return _useSinglePanelStyle; }
			set {
				if(_useSinglePanelStyle != value) {
					// Both branches store the value, but only a pane with exactly one page
					// recalculates and redraws. CalcMainRect applies the single-panel layout only
					// when the page count is 1, so with other counts nothing on screen changes.
					if(this._tps.Count == 1) {
						_useSinglePanelStyle = value;
					} else {
						_useSinglePanelStyle = value;
						return;
					}
					if(!_suspendAll) {
						CalcMainRect();
						DoUpdate();
					}
				}
			}
		}
		/// <summary>
		/// True only for a non-fixed pane that wants the style and sits either in a docking bay or
		/// directly on an AutoHideWindowForm. CalcMainRect also requires exactly one page before
		/// using the single-panel layout.
		/// </summary>
		[Browsable(false)]
		public bool EnabledSinglePanelStyle {
			get {
				return !_isFixedPane
					& _useSinglePanelStyle
					& (DockParentBay != null || Parent is AutoHideWindowForm);
			}
		}
		#endregion
		#region UseBar
		/// <summary>
		/// Get/Set toolbar usage.
		/// The parent control must be DockingBay.
		/// </summary>
		[Category("SDBehaviorBar")]
		[Description("Get/Set toolbar usage.  The parent control must be DockingBay.")]
		public override bool UseBar {
			get { return _useBar; }
			set {
				if(_useBar != value) {
					_useBar = value;
					// The rectangles are recomputed only while the pane is visible. The redraw is
					// skipped in addition when _suspendAll is set.
					if(this.Visible) {
						CalcMainRect();
						if(!_suspendAll) {
							DoUpdate();
						}
					}
				} else {
					_useBar = value;
				}
			}
		}
		/// <summary>
		/// Follows the designer's ShouldSerialize naming pattern. UseBar is written only for a pane
		/// that is not the main pane and whose bar is turned off.
		/// </summary>
		public bool ShouldSerializeUseBar() {
			return !this._isMainPane && !this._useBar;
		}
		/// <summary>
		/// CalcMainRect reserves _tabbar.Height at the top of the layout only when this is true, so
		/// the bar takes space only in a docking bay.
		/// </summary>
		[Browsable(false)]
		public bool EnabledBar {
			get {
				return !this._isFixedPane && _useBar
					& this.DockParentBay != null;
			}
		}
		#endregion
		#region BarColor
		[Category("SDFaceBar")]
		[Description("Get/Set the background color of the toolbar.")]
		public override Color BarColor {
			get {
				return this.b_BarColor;
			}
			set {
				// The colour is pushed into the tab bar's BackColorTemp only when it actually
				// changes.
				if(!this.b_BarColor.Equals(value)) {
					this.b_BarColor = value;
					this._tabbar.BackColorTemp = value;
				}
			}
		}
		internal AutoHideWindowTabBar Bar {
			get { return this._tabbar; }
		}
		/// <summary>
		/// True only when a tab bar exists, the gradient is off, and the bar's BackColor differs
		/// from the pane's BackColor.
		/// </summary>
		public bool SouldSerializeBarColor() {
			if(this._tabbar == null) {
				return false;
			}
			if(!this.b_useGradientBar) {
				return !this._tabbar.BackColor.Equals(this.BackColor);
			} else {
				return false;
			}
		}
		#endregion
		#region UseGradientBar
		[Category("SDFaceBar")]
		[Description("Get/Set the gradient color usage for the toolbar.\nNOTE: ButtonColor1 and ButtonColor2 are used for gradation.")]
		public override bool UseGradientBar {
			get { return b_useGradientBar; }
			set {
				// There is no equality check, so every set repaints each visible tab button and
				// the bar, because both draw with or without the gradient.
				b_useGradientBar = value;
				foreach(AutoHideWindowTabPage tp in this._tps) {
					if(tp.Button.Visible) {
						tp.Button.Invalidate();
					}
				}
				if(this._tabbar.Visible) {
					this._tabbar.Invalidate();
				}
			}
		}
		#endregion
		#region HidingStatus
		[Browsable(false)]
		public AutoHideWindowHideStatus HideStatus {
			get { return this._dockHiding; }
		}
		[Browsable(false)]
		public AutoHideWindowDirection HideDirection {
			get { return this._tabAlignment; }
		}
		[Browsable(false)]
		public Size HideLastSize {
			get { return this._lastBeforHideSize; }
			internal set { this._lastBeforHideSize = value; }
		}
		[Browsable(false)]
		public int HidingWidth {
			// Returns the cached title height plus the 3-pixel margin that CalcMainRect gives the
			// tab strip. A cached value of 0 means no strip was reserved, so the height is
			// measured from Font and TabPadding instead. Example: a title height of 18 yields 21.
			get {
				int te = this._tabTitleH;
				if(te == 0) {
					te = AutoHideWindowTabButton.GetBaseTitleHeight(this.Font, this.TabPadding, this.CreateGraphics());
				}
				return te + 3;
			}
		}
		[Browsable(false)]
		public int HidingHeight {
			get {
				int te = this._tabTitleH;
				if(te == 0) {
					te = AutoHideWindowTabButton.GetBaseTitleHeight(this.Font, this.TabPadding, this.CreateGraphics());
				}
				return te + 3;
			}
		}
		[Browsable(false)]
		public bool CanHide {
			get { return this._canHide; }
			internal set {
				// The main pane can never hide. Its flag is forced to false and the tab bar's
				// CanHide is left untouched.
				if(this._isMainPane) {
					this._canHide = false;
					return;
				}
				this._canHide = value;
				this._tabbar.CanHide = value;
			}
		}
		/// <summary>
		/// hide direction must set before hidestatus set
		/// </summary>
		internal void SetHideDirection(AutoHideWindowDirection dire) {
			// Saves the current alignment so that SetHideStatus(None) can restore it on unhide.
			// The tabs then move to the hide edge, and both the pin and its Rotation[1] entry
			// point the same way.
			this._lastTabDirection = this.TabAlignment; //for unhide
			this.TabAlignment = dire;
			switch(dire) {
				case AutoHideWindowDirection.Top:
					_tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Top;
					_tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Top;
					break;
				case AutoHideWindowDirection.Left:
					_tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Left;
					_tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Left;
					break;
				case AutoHideWindowDirection.Bottom:
					_tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Bottom;
					_tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Bottom;
					break;
				case AutoHideWindowDirection.Right:
					_tabbar.ButtonPin.Direction = ButtonPin.PinDirection.Right;
					_tabbar.ButtonPin.Rotation[1].dire = ButtonPin.PinDirection.Right;
					break;
			}
		}
		internal void SetHideStatus(AutoHideWindowHideStatus value, AutoHideWindowDirection dire) {
			// Sets the direction first, because SetHideStatus(Hiding) derives the pin direction
			// from HideDirection.
			SetHideDirection(dire);
			SetHideStatus(value);
		}
		internal void SetHideStatus(AutoHideWindowHideStatus value) {
			// An unchanged status is a no-op. Each transition runs inside BeginUpdate/EndUpdate
			// unless _suspendAll is set, so the layout is recomputed and painted once.
			if(this._dockHiding != value) {
				//change to normal
				if(value == AutoHideWindowHideStatus.None) {
					// Back to docked: restores the alignment saved by SetHideDirection,
					// recalculates the rectangles, and draws the pin outlined and pointing down.
					if(!_suspendAll) { BeginUpdate(); }
					this._dockHiding = AutoHideWindowHideStatus.None;
					if(this._lastTabDirection != TabAlignment) { TabAlignment = this._lastTabDirection; }
					this._tabbar.HideStatus = value;
					CalcMainRect();
					this._tabbar.ButtonPin.SetDirection(ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw);
					if(!_suspendAll) { EndUpdate(false); }
					return;
				}
				//change to hidden
				if(value == AutoHideWindowHideStatus.Hiding) {
					if(!_suspendAll) { BeginUpdate(); }
					// An open page-selector menu is closed before the pane collapses into its edge
					// strip.
					if(_cmPageSelector != null && _cmPageSelector.Visible) { _cmPageSelector.Visible = false; }
					this._dockHiding = value;
					this._tabbar.HideStatus = value;
					CalcMainRect();
					// While hidden, the pin is drawn filled and points toward the edge the pane is
					// hidden on.
					this._tabbar.ButtonPin.SetDirection(GetPinDire(HideDirection), ButtonPin.PinBodyType.Fill);
					if(!_suspendAll) { EndUpdate(false); }
					return;
				}
				//change to unhide
				if(value == AutoHideWindowHideStatus.AutoShowing) {
					// AutoShowing is accepted only from Hiding. A request from None is ignored.
					if(_dockHiding == AutoHideWindowHideStatus.Hiding) {
						if(!_suspendAll) { BeginUpdate(); }
						this._dockHiding = value;
						this._tabbar.HideStatus = value;
						CalcMainRect();
						this._tabbar.ButtonPin.SetDirection(ButtonPin.PinDirection.Bottom, ButtonPin.PinBodyType.Draw);
						if(!_suspendAll) { EndUpdate(false); }
					}
					return;
				}
			} else {
				return;
			}
		}
		/// <summary>
		/// Maps the hide direction to the pin direction. Any value other than Top, Left or Bottom
		/// becomes Right.
		/// </summary>
		private ButtonPin.PinDirection GetPinDire(AutoHideWindowDirection dire) {
			switch(dire) {
				case AutoHideWindowDirection.Top:
					return ButtonPin.PinDirection.Top;
				case AutoHideWindowDirection.Left:
					return ButtonPin.PinDirection.Left;
				case AutoHideWindowDirection.Bottom:
					return ButtonPin.PinDirection.Bottom;
				default:
					return ButtonPin.PinDirection.Right;
			}
		}
		internal void SetPinStatus(bool canHide) {
			this._tabbar.DoLayout(canHide);
		}
		/// <summary>
		/// Pin click: a docked pane is sent to its bay's corner. A hidden or auto-shown pane is
		/// either unhidden whole or has its selected page split off. Without a docking bay, nothing
		/// happens.
		/// </summary>
		private void ButtonPin_MouseClick(object sender, MouseEventArgs e) {
			if(DockParentBay == null) {
				return;
			}
			if(this._dockHiding == AutoHideWindowHideStatus.None) {
				DockParentBay.HidePaneToCorner(this);
			} else {
				AutoHideWindowDirection hd = this.HideDirection;
				if(((hd == AutoHideWindowDirection.Left) ||
					(hd == AutoHideWindowDirection.Right)
					)) {
					// For a left or right hide, the bay's top hidden pane gets its
					// AutoShowStopTick stamped with the current Environment.TickCount.
					if((DockParentBay.HidingPaneTop != null)) {
						AutoHideWindowPane tempPane = DockParentBay.HidingPaneTop;
						tempPane.AutoShowStopTick = Environment.TickCount;
					}
				}
				// Any of these conditions unhides the whole pane: it is still collapsed, no page
				// is selected, or it holds a single page.
				if((this._dockHiding == AutoHideWindowHideStatus.Hiding)//hiding
					| (this._tps.SelectedTab == null)//selected nai
					| (this._tps.Count == 1)
					) {
					DockParentBay.UnHidePaneFromCorner(this);
					this.AutoShowStopTick = Int32.MinValue;
				} else {
					//multi tab visible unhided
					AutoHideWindowTabPage adtp = _tps.SelectedTab;
					AutoHideWindowPane nPane = GetNewTabPane(adtp, false);
					DockParentBay.DockPaneToCorner(nPane, hd);
					AutoShowStopTick = Int32.MinValue;
				}
			}
			// Re-lays out the tab bar buttons for the pane's CanHide value once the pin action has
			// run.
			SetPinStatus(this.CanHide);
		}
		protected override void OnMouseHover(EventArgs e) {
			base.OnMouseHover(e);
			// Hovering over a collapsed pane resets AutoShowStopTick to Int32.MinValue, the same
			// value the unhide paths store.
			if(this.HideStatus == AutoHideWindowHideStatus.Hiding) {
				AutoShowStopTick = Int32.MinValue;
			}
		}
		#endregion
		#region AutoShowStopTick
		internal int AutoShowStopTick {
			get { return this._autoShowStopTick; }
			set { this._autoShowStopTick = value; }
		}
		internal int AutoShowStopCnt {
			get { return this._autoShowStopCnt; }
			set { this._autoShowStopCnt = value; }
		}
		#endregion
		#region AlwaysHoverAutoShow
		[Category("SDBehaviorAutoShow")]
		[Description("Get/Set automatic show during mounse hovering even if this tab has been hidden to the corners.")]
		[DefaultValue(false)]
		public override bool AlwaysHoverAutoShow {
			// Only stores the flag. Nothing in this part reads it.
			get { return this._useAutoShowOnMouseHover; }
			set { this._useAutoShowOnMouseHover = value; }
		}
		#endregion
		#region AutoShowInterval
		[Category("SDBehaviorAutoShow")]
		[DefaultValue(500)]
		[Description("Get/Set the delay time to close the automatic show after mouse pointer goes out.")]
		public override int AutoShowInterval {
			get { return this._timerAutoShowInterval; }
			set {
				// Values below 50 ms are clamped to 50, so 20 becomes 50 and 500 stays 500. A
				// running timer picks up the new value on its next StartAutoShowTimer.
				if(value < 50) {
					this._timerAutoShowInterval = 50;
				} else {
					this._timerAutoShowInterval = value;
				}
			}
		}
		#endregion
		#endregion
		#region AutoShow
		#region timer lifecycle
		/// <summary>
		/// Also clears the splitter-drag flag. The timer is stopped, disposed and nulled, so the
		/// next StartAutoShowTimer builds a new one.
		/// </summary>
		private void DisposeAutoShowTimer() {
			this.NowDragingSpliter = false;
			if(this._timerAutoShow != null) {
				if(this._timerAutoShow.Enabled) {
					this._timerAutoShow.Stop();
				}
				this._timerAutoShow.Interval = Int32.MaxValue;
				this._timerAutoShow.Dispose();
			}
			this._timerAutoShow = null;
		}
		private void InitializeAutoShowTimer() {
			this._timerAutoShow = new System.Windows.Forms.Timer();
			this._timerAutoShow.Tick += _timerAutoShow_Tick;
			this._timerAutoShow.Interval = this._timerAutoShowInterval;
			// The Invoke delegate is created once and kept across timer re-creations.
			if(this._deleTimerAutoShow == null) {
				this._deleTimerAutoShow = new EventHandler(EventAutoShowTimer);
			}
		}
		void _timerAutoShow_Tick(object sender, EventArgs e) {
			// Runs EventAutoShowTimer through Control.Invoke, with this pane as sender.
			this.Invoke(this._deleTimerAutoShow, new object[] { this, EventArgs.Empty });
		}
		#endregion
		#region application
		/// <summary>
		/// Collapses an auto-shown pane at once, whatever the cursor position, using the same steps
		/// as the timer path in EventAutoShowTimer. Other statuses are ignored.
		/// </summary>
		internal void HideThis() {
			if(this.HideStatus == AutoHideWindowHideStatus.AutoShowing) {
				DisposeAutoShowTimer();
				Rectangle rec;
				Rectangle recTool;
				this.DockParentBay.BeginUpdate();
					#region hide process
					// The expanded bounds are taken before Bounds shrinks back to
					// _lastHidingBound, which SelectTab saved. The bay's EndUpdate then repaints
					// the whole area the pane covered.
					rec = this.Bounds; //For UnionRect
					this.BeginUpdate();
					this.SetHideStatus(AutoHideWindowHideStatus.Hiding);
					this.Bounds = this._lastHidingBound;
					// A visible tool menu is hidden. Its screen bounds are converted to bay client
					// coordinates and merged into the repaint area.
					if(this._cmTool != null && this._cmTool.Visible) { this._cmTool.Hide(); recTool = this._cmTool.Bounds; recTool = this.DockParentBay.RectangleToClient(recTool); rec = UnionRect(rec, recTool); }
					this.EndUpdate();
					#endregion
				this.DockParentBay.EndUpdate(false, rec);
			}
		}
		/// <summary>
		/// Timer tick: while a splitter is being dragged it does nothing. While AutoShowing, it
		/// collapses the pane only when the cursor is outside the client area and no mouse button
		/// is pressed, and otherwise stays open for the next tick. For any other status it simply
		/// discards the timer.
		/// </summary>
		private void EventAutoShowTimer(object sender, EventArgs e) {
			if(this.NowDragingSpliter) {
				return;
			}
			if(this.HideStatus == AutoHideWindowHideStatus.AutoShowing) {
				if(!(this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
					& (Control.MouseButtons == MouseButtons.None)
					) {
					DisposeAutoShowTimer();
					Rectangle rec, recTool;
					this.DockParentBay.BeginUpdate(); //this pane
						#region hide process
						rec = this.Bounds; //For Union
						this.BeginUpdate();
						this.SetHideStatus(AutoHideWindowHideStatus.Hiding);
						this.Bounds = this._lastHidingBound;
						if(this._cmTool != null && this._cmTool.Visible) { this._cmTool.Hide(); recTool = this._cmTool.Bounds; recTool = this.DockParentBay.RectangleToClient(recTool); rec = UnionRect(rec, recTool); }
						this.EndUpdate();
						#endregion
					this.DockParentBay.EndUpdate(false, rec);
				}
			} else {
				DisposeAutoShowTimer();
			}
		}
		/// <summary>
		/// Smallest rectangle containing both inputs. Example: LTRB (0,0,10,10) and (5,5,25,25)
		/// give (0,0,25,25).
		/// </summary>
		private static Rectangle UnionRect(Rectangle r1, Rectangle r2) {
			int x = Math.Min(r1.Left, r2.Left);
			int y = Math.Min(r1.Top, r2.Top);
			int r = Math.Max(r1.Right, r2.Right);
			int b = Math.Max(r1.Bottom, r2.Bottom);
			return Rectangle.FromLTRB(x, y, r, b);
		}
		/// <summary>
		/// Creates the timer lazily. The current AutoShowInterval is reapplied on every start,
		/// which also undoes a doubled interval set by tmi_Click.
		/// </summary>
		private void StartAutoShowTimer() {
			if(this._timerAutoShow == null) {
				InitializeAutoShowTimer();
			}
			_timerAutoShow.Interval = _timerAutoShowInterval;
			this._timerAutoShow.Start();
		}
		private void StopAutoShowTimer() {
			DisposeAutoShowTimer();
		}
		/// <summary>
		/// Reads and writes under syncObj, so checks from the timer path and updates from mouse
		/// handlers go through one lock.
		/// </summary>
		private bool NowDragingSpliter {
			get {
				lock(this.syncObj) {
					return _nowDragingSpliter;
				}
			}
			set {
				lock(this.syncObj) {
					_nowDragingSpliter = value;
				}
			}
		}
		/// <summary>
		/// If a splitter drag ends as the mouse leaves, a running timer is stopped and restarted.
		/// The full interval then counts from now instead of collapsing the pane at once.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e) {
			DisposeCursor();
			base.OnMouseLeave(e);
			if(this.NowDragingSpliter) {
				if((this._timerAutoShow != null) && (this._timerAutoShow.Enabled)) {
					_timerAutoShow.Stop();
					_timerAutoShow.Interval = this._timerAutoShowInterval;
					_timerAutoShow.Start();
				}
				this.NowDragingSpliter = false;
			}
		}
		#endregion
		#endregion
		#region pane
		#region text
		private void InitializeText(AutoHideWindowBase root) {
			// Panes whose root is another AutoHideWindowPane share that root's ToolTip. A new one,
			// with AutomaticDelay from AutoShowIntervalDef and a 3000 ms pop delay, is created
			// only for a root of another type.
			AutoHideWindowPane tPane = root as AutoHideWindowPane;
			if(tPane == null) {
				this._toolTip = new ToolTip();
				_toolTip.AutomaticDelay = AutoHideWindowBase.AutoShowIntervalDef;
				_toolTip.AutoPopDelay = 3000;
			} else {
				this._toolTip = tPane._toolTip;
			}
		}
		/// <summary>
		/// Null gives an empty string. Text is cut at the first "(&amp;", so "Output(&amp;O)"
		/// becomes "Output", and text without it is returned unchanged.
		/// </summary>
		private static string GetTextWithoutAnb(string text) {
			if(text == null) { return ""; }
			int i = text.IndexOf("(&");
			if(i > -1) {
				return text.Substring(0, i);
			}
			return text;
		}
		internal ToolTip ToolTip {
			get { return this._toolTip; }
		}
		#endregion
		#region Rect
		[Category("”z’u")]
		public Rectangle MainRect {
			get { return this._rectMain; }
		}
		[Browsable(false)]
		public Rectangle TabTitleRect {
			get { return this._rectTabs; }
		}
		internal int TabDx {
			get { return this._tabTitleH; }
		}
		internal AutoHideWindowPane.AutoHideWindowSplitPad SplitPad {
			get { return this._spPad; }
		}
		protected override void OnHandleCreated(EventArgs e) {
			// CalcMainRect checks this flag and does nothing without a handle, because it measures
			// text through CreateGraphics.
			this._hasHandle = true;
			base.OnHandleCreated(e);
		}
		protected override void OnHandleDestroyed(EventArgs e) {
			this._hasHandle = false;
			base.OnHandleDestroyed(e);
		}
		private void CalcMainRect() {
			if(!this._hasHandle) {
				return;
			}
			// The title height stays 0 only for a docked pane using the single-panel style with
			// one page. In that case the tab strip shrinks to its 3-pixel margin.
			int tit_twh = 0;
			bool SinglePaneStyle = this.EnabledSinglePanelStyle && this._tps.Count == 1;
			if(this._dockHiding != AutoHideWindowHideStatus.None
				|| !SinglePaneStyle
				) {
				//Hiding, Multipane or Popup
				tit_twh = AutoHideWindowTabButton.GetBaseTitleHeight(this.Font, this.TabPadding, this.CreateGraphics());
			}
			// While auto-showing, a 3-pixel edge line is reserved on the side facing away from the
			// hide edge.
			int screenShowingEdgeLine = this._dockHiding == AutoHideWindowHideStatus.AutoShowing ? 3 : 0;
			this._tabTitleH = tit_twh;
			// Inside a docking bay, a 1-pixel border is kept on each side of the content, which is
			// why widths subtract isDocCount * 2.
			int isDocCount = 0;
			if(this.DockParentBay != null) {
				// A new split pad is built on every call, sized by the bay's DockSplitWidth and
				// positioned against the bay. Its Left, Top, Right, Hol and Ver values inset the
				// rectangles below. Outside a bay the pad has width 0.
				this._spPad = new AutoHideWindowPane.AutoHideWindowSplitPad(this.DockParentBay.DockSplitWidth);
				this._spPad.SetBounds(this, DockParentBay);
				isDocCount = 1;
			} else {
				this._spPad = new AutoHideWindowPane.AutoHideWindowSplitPad(0);
			}
			int bhei = EnabledBar ? _tabbar.Height : 0;
			switch(_tabAlignment) {
				case AutoHideWindowDirection.Top:
					// Example for Top, docked, multi-page, with zero pad insets: Width 200, Height
					// 300, title 18, no bar, isDocCount 1. This gives tabs (0,0,200,21) and main
					// (1,22,198,277). Hidden panes place the strip at the pane's origin with no
					// pad or bar offset.
					if(this._dockHiding != AutoHideWindowHideStatus.None) {
						this._rectTabs = new Rectangle(0, 0, this.Width, _tabTitleH + 3);
					} else {
						this._rectTabs = new Rectangle(_spPad.Left, bhei + _spPad.Top, this.Width - _spPad.Hol, _tabTitleH + 3);
					}
					// The single-panel layout drops the top border pixel, so the content starts
					// directly under the title.
					if(SinglePaneStyle) {
						_rectMain = new Rectangle(_spPad.Left + isDocCount,
							bhei + _tabTitleH + 3 + _spPad.Top,
							this.Width - _spPad.Hol - isDocCount * 2,
							this.Height - _tabTitleH - 3 - bhei - _spPad.Ver - screenShowingEdgeLine - isDocCount);
					} else {
						_rectMain = new Rectangle(_spPad.Left + isDocCount,
							bhei + _tabTitleH + 3 + _spPad.Top + isDocCount,
							this.Width - _spPad.Hol - isDocCount * 2,
							this.Height - _tabTitleH - 3 - bhei - _spPad.Ver - screenShowingEdgeLine - isDocCount * 2);
					}
					break;
				case AutoHideWindowDirection.Bottom:
					if(this._dockHiding != AutoHideWindowHideStatus.None) {
						this._rectTabs = new Rectangle(0, this.Height - _tabTitleH - 3, this.Width, _tabTitleH + 3);
					} else {
						this._rectTabs = new Rectangle(_spPad.Left, this.Height - _tabTitleH - 3, this.Width - _spPad.Hol, _tabTitleH + 3);
					}
					// A collapsed bottom pane shows only its strip, so the main rectangle has zero
					// height. While auto-showing, the edge line sits above the content.
					if(this._dockHiding != AutoHideWindowHideStatus.Hiding) {
						_rectMain = new Rectangle(_spPad.Left + isDocCount, screenShowingEdgeLine + bhei + _spPad.Top,
							this.Width - _spPad.Hol - isDocCount * 2,
							this.Height - _tabTitleH - 3 - bhei - _spPad.Ver - screenShowingEdgeLine - isDocCount);
					} else {
						_rectMain = Rectangle.FromLTRB(0, 0, this.Width, 0);
					}
					break;
				case AutoHideWindowDirection.Left:
					if(this._dockHiding != AutoHideWindowHideStatus.None) {
						this._rectTabs = new Rectangle(0, 0, _tabTitleH + 3, this.Height);
					} else {
						this._rectTabs = new Rectangle(_spPad.Left, bhei + _spPad.Top, _tabTitleH + 3, this.Height - bhei - _spPad.Ver);
					}
					// Left: the content starts to the right of the vertical strip, and the edge
					// line is taken off the right side of the width.
					_rectMain = new Rectangle(_tabTitleH + 3 + _spPad.Left + isDocCount, bhei + _spPad.Top,
							this.Width - _tabTitleH - 3 - _spPad.Hol - screenShowingEdgeLine - isDocCount * 2,
							this.Height - bhei - _spPad.Ver - isDocCount);
					break;
				case AutoHideWindowDirection.Right:
					if(this._dockHiding != AutoHideWindowHideStatus.None) {
						this._rectTabs = new Rectangle(this.Width - _tabTitleH - 3, 0, _tabTitleH + 3, this.Height);
					} else {
						this._rectTabs = new Rectangle(this.Width - _tabTitleH - 3 - _spPad.Right, bhei + _spPad.Top, _tabTitleH + 3, this.Height - bhei - _spPad.Ver);
					}
					// Right: the strip hugs the right edge inside the pad, and the edge line
					// shifts the content 3 pixels to the right.
					_rectMain = new Rectangle(_spPad.Left + screenShowingEdgeLine + isDocCount, bhei + _spPad.Top, this.Width - _tabTitleH - 3 - _spPad.Hol - screenShowingEdgeLine - isDocCount * 2,
							this.Height - bhei - _spPad.Ver - isDocCount);
					break;
			}
			// Records the status and size used. OnLayout compares _lastSize to decide whether a
			// recalculation needs its own update batch.
			this._lastHideStatus = this._dockHiding;
			this._lastSize = this.Size;
		}
		#endregion
		#region TabCache
		[Browsable(false)]
		public int TabFirstVisibleIndex {
			// FindAndSelectTabFromPoint begins its scan at this index.
			get { return this._tabFirstVisibleIndex; }
			set { this._tabFirstVisibleIndex = value; }
		}
		[Browsable(false)]
		public int TabLastVisibleIndex {
			get { return this._tabLastVisibleIndex; }
			internal set { this._tabLastVisibleIndex = value; }
		}
		[Browsable(false)]
		public AutoHideWindowTabPage SelectedTab {
			get { return this._tps.SelectedTab; }
		}
		[Browsable(false)]
		public int SelectedIndex {
			get { return this._tps.SelectedIndex; }
		}
		/// <summary>
		/// select the page; a hidden pane shows itself automatically until the mouse leaves it
		/// </summary>
		public void SelectTab(AutoHideWindowTabPage page) {
			// A docked or auto-shown pane just switches pages inside one update. Only a collapsed
			// pane goes on to expand.
			if(this._dockHiding != AutoHideWindowHideStatus.Hiding) {
				this.BeginUpdate();
				this._tps.SelectedTab = page;
				this.EndUpdate();
				return;
			}
			Rectangle rec = this.Bounds;
			Size s = this.HideLastSize;
			this.DockParentBay.BeginUpdate();
			this.BeginUpdate();
			// Saves the collapsed bounds, so HideThis and the timer can shrink back to them.
			this._lastHidingBound = rec;
			this.SetHideStatus(AutoHideWindowHideStatus.AutoShowing);
			// Grows along the hide axis to HideLastSize, anchored at the hide edge. Example for
			// Bottom: rec (0,400,300,21) with s.Height 150 becomes (0,271,300,150).
			switch(this.HideDirection) {
				case AutoHideWindowDirection.Top:
					this.Bounds = new Rectangle(rec.X, rec.Y, rec.Width, s.Height);
					break;
				case AutoHideWindowDirection.Left:
					this.Bounds = new Rectangle(rec.X, rec.Y, s.Width, rec.Height);
					break;
				case AutoHideWindowDirection.Bottom:
					this.Bounds = new Rectangle(rec.X, rec.Bottom - s.Height, rec.Width, s.Height);
					break;
				default:
					this.Bounds = new Rectangle(rec.Right - s.Width, rec.Y, s.Width, rec.Height);
					break;
			}
			this._tps.SelectedTab = page;
			// Raised above sibling panes so the expanded pane overlaps them. The bay repaints the
			// union of the old and new bounds, and the timer then watches for the mouse leaving.
			this.BringToFront();
			this.EndUpdate();
			this.DockParentBay.EndUpdate(false, UnionRect(rec, this.Bounds));
			StartAutoShowTimer();
		}
		private void SelectNextTab(bool slide) {
			SelectTabAt(this._tps.SelectedIndex + 1, slide);
		}
		private void SelectPrevTab(bool slide) {
			SelectTabAt(this._tps.SelectedIndex - 1, slide);
		}
		/// <summary>
		/// ChangedSelectedIndex is not asserted during sliding
		/// </summary>
		private void SelectTabAt(int index, bool slide) {
			// Out-of-range indexes are ignored, so next-on-last and previous-on-first do nothing.
			// The change-notification suppression lasts only for this call, and only when sliding
			// in the layout engine's slide mode.
			if(index > -1 && index < this._tps.Count) {
				this._suspendChangedSelectedIndex = slide && this._le.IsSlideMode;
				SelectTab(this._tps[index]);
				this._suspendChangedSelectedIndex = false;
			}
		}
		#endregion
		#region layout
		public override LayoutEngine LayoutEngine {
			// Layout is handled by the pane's own engine, _le, rather than the default one.
			get { return this._le; }
		}

		#endregion
		/// <summary>
		/// Finds the first visible tab button, from the first visible index onward, whose Bounds
		/// contain the point, and selects it inside an update. Returns whether a button was hit.
		/// </summary>
		internal bool FindAndSelectTabFromPoint(Point px) {
			bool hit = false;
			int j = -1;
			for(int i = this._tabFirstVisibleIndex; i < this._tps.Count; i++) {
				if(_tps[i].Button.Visible) {
					if(_tps[i].Button.Bounds.Contains(px)) {
						j = i;
						hit = true;
						break;
					}
				}
			}
			if(hit) {
				this.BeginUpdate();
				this._tps.SelectedIndex = j;
				this.EndUpdate();
			}
			return hit;
		}
		#endregion
		#region scrollhandler
		/// <summary>
		/// True only when the scroll button exists, is visible and its Bounds contain the point.
		/// HitTestForLButtonR applies the same test to the other button.
		/// </summary>
		internal bool HitTestForLButtonL(Point clp) {
			if(this._buttonL != null && this._buttonL.Visible) {
				if(this._buttonL.Bounds.Contains(clp)) {
					return true;
				}
			}
			return false;
		}
		internal bool HitTestForLButtonR(Point clp) {
			if(this._buttonR != null && this._buttonR.Visible) {
				if(this._buttonR.Bounds.Contains(clp)) {
					return true;
				}
			}
			return false;
		}
		#endregion
		#region Tab Menu
		#region active menu items
		/// <summary>
		/// Fills the menu buffer in order. The slot at _menuBuff is reused by retagging it, and a
		/// new item with a click handler is added only when the buffer is exhausted. Reused items
		/// keep their old text until OnFirstShowForPageSelectMenu refreshes it.
		/// </summary>
		internal void AddTabToMenu(AutoHideWindowTabPage tp) {
			if(this._menuBuff < this._cmPageSelBuffer.Count) {
				ToolStripItem tmiPrev = _cmPageSelBuffer[_menuBuff];
				tmiPrev.Tag = tp;
			} else {
				ToolStripMenuItem tmi = new ToolStripMenuItem(tp.Text);
				tmi.Click += new EventHandler(tmi_Click);
				tmi.Tag = tp;
				this._cmPageSelBuffer.Add(tmi);
			}
			this._menuBuff++;
		}
		/// <summary>
		/// Moves buffered items into the selector menu, refreshing text and image from their tagged
		/// page. Items whose page no longer has this pane as Parent are untagged and left out.
		/// </summary>
		private void OnFirstShowForPageSelectMenu() {
			ToolStripItem[] items = this._cmPageSelBuffer.ToArray();
			if(items.Length == 0) {
				return;
			}
			for(int i = 0; i < items.Length; i++) {
				ToolStripMenuItem tmi = items[i] as ToolStripMenuItem;
				if(tmi != null) {
					AutoHideWindowTabPage tp = tmi.Tag as AutoHideWindowTabPage;
					if(tp != null) {
						if(this.Equals(tp.Parent)) { //safe check
							tmi.Text = tp.Text;
							if(tp.Image != null) {
								tmi.Image = tp.Image;
								tmi.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
							} else {
								tmi.Image = null;
								tmi.DisplayStyle = ToolStripItemDisplayStyle.Text;
							}
							if(!tmi.Visible) { tmi.Visible = true; }
							this._cmPageSelector.Items.Add(tmi);
						} else {
							tmi.Tag = null;
						}
					}
				}
			}
		}
		internal void ClearMenu() {
			// Untags and removes the menu items, but the buffer keeps them for AddTabToMenu to
			// reuse. The reset flag makes the next ShowTabPageSelectMenu rebuild the menu.
			if(this._cmPageSelector.Items.Count > 0) {
				foreach(ToolStripItem tmi in this._cmPageSelector.Items) {
					tmi.Tag = null;
				}
				this._cmPageSelector.Items.Clear();
			}
			this._firstShowing = true;
			this._menuBuff = 0;
		}
		#endregion
		private void ReInitializePageSelector() {
			// Items are copied out and removed before the old strip is disposed, then added to a
			// fresh strip that has its Closed handler reattached.
			ToolStripItem[] items = new ToolStripItem[this._cmPageSelector.Items.Count];
			this._cmPageSelector.Items.CopyTo(items, 0);
			this._cmPageSelector.Items.Clear();
			this._cmPageSelector.Dispose();
			this._cmPageSelector = new ContextMenuStrip();
			this._cmPageSelector.Closed += new ToolStripDropDownClosedEventHandler(_cmPageSelector_Closed);
			this._cmPageSelector.Items.AddRange(items);
			this._cmPageSelClosedNoClick = false;
		}
		void _cmPageSelector_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
			// Records that the menu closed because the user clicked elsewhere in the application.
			// This flag is cleared each time the menu is prepared or rebuilt.
			if(e.CloseReason == ToolStripDropDownCloseReason.AppClicked) {
				this._cmPageSelClosedNoClick = true;
			}
		}
		private void tmi_Click(object sender, EventArgs e) {
			ToolStripMenuItem tmi = sender as ToolStripMenuItem;
			if(tmi == null) {
				return;
			}
			AutoHideWindowTabPage atp = tmi.Tag as AutoHideWindowTabPage;
			// Acts only if the tagged page still belongs to this pane. When the pointer is outside
			// the pane, the auto-show interval is doubled, for example from 500 to 1000 ms, so the
			// pane does not collapse right after the choice.
			if(atp != null && this._tps.Contains(atp)) {
				this.SelectTab(atp);
				if(this._timerAutoShow != null) {
					Point com = this.PointToClient(Cursor.Position);
					if(!this.ClientRectangle.Contains(com)) {
						this._timerAutoShow.Interval = this._timerAutoShowInterval * 2;
					}
				}
			}
		}
		private void _buttonTool_MouseMove(object sender, MouseEventArgs e) {
		}
		/// <summary>
		/// during Opening
		/// </summary>
		private void ShowTabPageSelectMenu() {
			// The first opening after ClearMenu builds the item list. Later openings only drop
			// items whose page has moved to another parent, iterating over a copied array because
			// items are removed during the loop.
			if(this._firstShowing) { //lazy initialize
				OnFirstShowForPageSelectMenu();
				this._firstShowing = false;
			} else {
				//refresh
				ToolStripItem[] items = new ToolStripItem[this._cmPageSelector.Items.Count];
				this._cmPageSelector.Items.CopyTo(items, 0);
				foreach(ToolStripItem t in items) {
					if(t.Tag is AutoHideWindowTabPage && !this.Equals((t.Tag as AutoHideWindowTabPage).Parent)) {
						t.Tag = null;
						this._cmPageSelector.Items.Remove(t);
					}
				}
			}
			this._cmPageSelClosedNoClick = false;
		}
		/// <summary>
		/// display menu on non-popup control
		/// </summary>
		internal static void ShowMenuOnControl(ContextMenuStrip menu, Control c, Control p, AutoHideWindowDirection algn) {
			// Opens the menu beside control c, on the side away from the tab edge. It flips
			// direction when the menu width would cross the screen edge, with the position taken
			// in screen coordinates through parent p. Example for Top: c at screen X 1800, menu
			// 200 wide, screen right 1920, so the menu opens BelowLeft.
			Screen scr = Screen.FromControl(c);
			if(scr == null) {
				menu.AutoClose = true;
				menu.Show(c, new Point(0, c.Height), ToolStripDropDownDirection.BelowLeft);
				return;
			}
			Rectangle rec = scr.Bounds;
			int wdt = menu.Width;
			menu.AutoClose = true;
			switch(algn) {
				case AutoHideWindowDirection.Top: {
					Point clp = p.PointToScreen(new Point(c.Left, c.Top));
					if(clp.X + wdt > rec.Right) {
						menu.Show(c, new Point(0, c.Height), ToolStripDropDownDirection.BelowLeft);
					} else {
						menu.Show(c, new Point(0, c.Height), ToolStripDropDownDirection.BelowRight);
					}
					break;
				}
				case AutoHideWindowDirection.Bottom: {
					Point clp = p.PointToScreen(new Point(c.Left, c.Top));
					if(clp.X + wdt > rec.Right) {
						menu.Show(c, new Point(0, 0), ToolStripDropDownDirection.AboveLeft);
					} else {
						menu.Show(c, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
					}
					break;
				}
				case AutoHideWindowDirection.Left: {
					Point clp = p.PointToScreen(new Point(c.Right, c.Top));
					if(clp.X + wdt > rec.Right) {
						menu.Show(c, new Point(c.Width, 0), ToolStripDropDownDirection.Left);
					} else {
						menu.Show(c, new Point(c.Width, 0), ToolStripDropDownDirection.Right);
					}
					break;
				}
				case AutoHideWindowDirection.Right: {
					Point clp = p.PointToScreen(new Point(c.Left, c.Top));
					if(clp.X - wdt < rec.Left) {
						menu.Show(c, new Point(0, 0), ToolStripDropDownDirection.Right);
					} else {
						menu.Show(c, new Point(0, 0), ToolStripDropDownDirection.Left);
					}
					break;
				}
			}
		}
		#endregion
		#region Child Control Operation
		/// <summary>
		/// TabPage, TabButton, and Add Control
		/// </summary>
		internal bool IsAddictionable(Control c) {
			// Null is rejected. Tab pages and tab buttons are always accepted, and any other
			// control only if it is registered in _subItems.
			if(c == null) {
				return false;
			}
			if(c is AutoHideWindowTabPage) { return true; }
			if(c is AutoHideWindowTabButton) { return true; }
			if(this._subItems.Contains(c)) {
				return true;
			}
			return false;
		}
		internal void SuspendHandleCollection() {
			// A counter, so suspensions can nest. While it is above zero, OnControlAdded and
			// OnControlRemoved stop redirecting tab pages. Each suspend must be matched by one
			// resume, and a resume with no suspension outstanding throws
			// InvalidOperationException.
			this._doNotChange++;
		}
		internal void ResumeHandleCollection() {
			if(this._doNotChange == 0) { throw new InvalidOperationException("SuspendHandle,ResumeHandle‚Í“¯‚¶‰ñ\u0090”‚¾‚¯ŒÄ‚Ñ\u008Fo‚·•K—v‚ª‚\u00A0‚è‚Ü‚·\u0081B"); }
			this._doNotChange--;
		}
		#endregion
		#region override
		protected override void OnControlAdded(ControlEventArgs e) {
			// When not suspended, a tab page added straight to Controls is taken back out and
			// routed through the page collection instead. Tab pages skip base.OnControlAdded in
			// this branch even if _tps already holds them.
			if(this._doNotChange == 0 && e.Control is AutoHideWindowTabPage) {
				AutoHideWindowTabPage tpp = e.Control as AutoHideWindowTabPage;
				if(!this._tps.Contains(tpp)) {
					this.Controls.Remove(tpp);
					this._tps.Add(tpp);
				}
			} else {
				base.OnControlAdded(e);
			}
		}
		protected override void OnControlRemoved(ControlEventArgs e) {
			// A page removed directly from Controls while still in the collection is put back,
			// then removed through _tps so the collection's own removal runs.
			if(this._doNotChange == 0) {
				if(e.Control is AutoHideWindowTabPage) {
					AutoHideWindowTabPage tpp = e.Control as AutoHideWindowTabPage;
					if(this._tps.Contains(tpp)) {
						this.Controls.Add(tpp);
						this._tps.Remove(tpp);
					}
				}
			}
			base.OnControlRemoved(e);
		}
		protected override void OnLayout(LayoutEventArgs e) {
			Size ns = this.Size;
			// When the pane is in a top-level control, no update is open and the size differs from
			// the last calculation, the recalculation gets its own BeginUpdate/EndUpdate so it is
			// redrawn. Otherwise the rectangles are just recomputed.
			if(this.TopLevelControl != null && this.UpdateDepth == 0 && !ns.Equals(this._lastSize)) {
				BeginUpdate(); CalcMainRect(); EndUpdate();
			} else {
				CalcMainRect();
			}
			base.OnLayout(e);
		}
		#endregion
	}
}
