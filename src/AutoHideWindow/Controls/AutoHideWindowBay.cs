/*
 * Hosts dockable panes tiled over its client area and lets each one be docked beside another pane,
 * docked along a whole edge of the body, hidden to a strip on one of four edges (at most one per
 * edge), or floated in a separate form. During a drag it shows two kinds of helper buttons that
 * pick the drop target: a cross over the pane under the cursor and four edge buttons. The bay, its
 * pane collection and its nested layout engine share state: the top-left pane, the edge-to-pane
 * hiding maps, the floating forms, a cached body rectangle, and the last body rectangle that pane
 * bounds were scaled from. Structural changes run inside nested BeginUpdate/EndUpdate pairs. These
 * suspend window redraw through WM_SETREDRAW, and only the outermost EndUpdate repaints, and it
 * lays out when asked. Appearance properties and the "All" events are copied to every managed pane
 * and to the pane of every floating form.
 */
namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Windows.Forms.Layout;
	using System.Collections.Generic;

	/// <summary>
	/// Docking manager control for auto hidding pane.
	/// </summary>
	[Designer(typeof(AutoHideWindowBayDesigner))]
	[ToolboxBitmap(typeof(ToolStripContainer))]
    public sealed class AutoHideWindowBay : AutoHideWindowBase, ISupportBeginUpdate
	{
        /// <summary>
        /// Shared argument for layout passes that EndUpdate and OnLayout start directly rather than
        /// in response to a control change; it names no affected control.
        /// </summary>
        private static LayoutEventArgs EmptyLayout
			= new LayoutEventArgs(null, string.Empty);

		/// <summary>
		/// Window message that turns painting of this control off (wParam 0) and back on (wParam 1)
		/// around an update block.
		/// </summary>
		private const uint WM_SETREDRAW = 0x000B;

		/// <summary>
		/// True while the constructor runs, so that adding the main pane to Controls does not
		/// reorder the helper buttons through OnControlAdded.
		/// </summary>
		private bool _suspendBringToFront;
		/// <summary>
		/// Cross helper buttons: center (merge) plus the four sides of the pane being hovered. The
		/// Tag of each holds a plain direction, and the center's Tag is null.
		/// </summary>
		private List<Button> _btnItems;
		/// <summary>
		/// Edge helper buttons that dock a pane along a whole side of the body. The Tag of each
		/// wraps its direction in AutoHideWindowDireDumm so the handlers can tell them from cross
		/// buttons.
		/// </summary>
		private List<Button> _btnItems2;
		private AutoHideWindowPaneCollection _items;
		/// <summary>
		/// Size at construction. OnLayout scales designer rectangles by the ratio of this size to
		/// the current size when it adopts panes that were added straight to Controls.
		/// </summary>
		private Size _firstSize;
		private AutoHideWindowPane _mainPane;
		/// <summary>
		/// Pane the cross helper was last shown over. Drops on cross buttons are applied to this
		/// pane.
		/// </summary>
		private AutoHideWindowPane _paneLastInBounds;
		/// <summary>
		/// Rate passed to GetInitPaneSize when a pane is docked along an edge; it defaults to 0.33
		/// in InitializeDockItems.
		/// </summary>
		private double _dockInsertRate;
		/// <summary>
		/// Splitter width in pixels; it defaults to 5.
		/// </summary>
		private int _dockSplitWidth;
		private bool _allowRemoveFiller;
		private MergeCondition b_canMergeWithoutHelper;
		private bool _useIWin32Window;
		private Size _lastSize;
		/// <summary>
		/// Layout engine returned by the LayoutEngine override. It stores the body rectangle that
		/// the pane bounds were last scaled from.
		/// </summary>
		private AutoHideWindowBayLayoutEngine _le;
		/// <summary>
		/// Number of panes added as child controls without going through the collection. It is
		/// counted in OnControlAdded until the next layout, which adopts them and resets the count.
		/// </summary>
		private int _noItemsCount;
		/// <summary>
		/// Set by every OnLayout to stop that counting; ResetUnDockingItems clears it again.
		/// </summary>
		private bool _noItemFlag;
		/// <summary>
		/// Debug overlay and drawing tools. DoPaintDbg creates them on first use.
		/// </summary>
		private PictureBox dbgPanel;
		private Brush txtBrush;
		private Pen bdPen;
		private Pen bdPen2;
		private Pen rPen;
		private Pen bPen;
		/// <summary>
		/// Nesting depth of BeginUpdate calls. Redraw is off while this is above zero.
		/// </summary>
		private int _updateCount;
		private Color b_ButtonColor1;
		private Color b_ButtonColor2;
		private Color b_ButtonColorShadow;
		private bool b_ButtonShowShadow;
		private LinearGradientMode b_ButtonGradientMode;
		private Padding b_TabPadding;
		private int b_TabTitleMaxWidth;
		private AutoHideWindowDirection b_TabAlignment;
		private Color b_TabLineColor;
		private Color b_TabActiveColor;
		/// <summary>
		/// Highlight color for a helper button under a valid drag. The TabActiveColor setter
		/// computes it as a 0.5 blend of that color and BackColor.
		/// </summary>
		private Color _activeColorDum;
		private bool b_UseSinglePanelStyle;
		private bool b_UseToolTip;
		private bool b_UseBar;
		private bool b_UseAutoShowOnMouseHover;
		private int b_AutoShowInterval;
		private IContainer components;
		/// <summary>
		/// Nine helper buttons created in InitializeComponent. The single-letter ones form the
		/// cross; the ones ending in 2 are the edge buttons.
		/// </summary>
		private ButtonPin btnHelpB;
		private ButtonPin btnHelpL;
		private ButtonPin btnHelpR;
		private ButtonPin btnHelpC;
		private ButtonPin btnHelpT;
		private ButtonPin btnHelpB2;
		private ButtonPin btnHelpL2;
		private ButtonPin btnHelpR2;
		private ButtonPin btnHelpT2;

		/// <summary>
		/// Used only to send WM_SETREDRAW to this control's own handle.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessageA")]
		private static extern uint SendMessageA(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);

		/// <summary>
		/// Order matters. The collection and the button lists must exist before
		/// InitializeComponent, because its BackColor assignment runs the overridden setter, which
		/// walks both button lists, the panes and the forms. At that moment all of them are still
		/// empty.
		/// </summary>
		public AutoHideWindowBay()
		{
			_le = new AutoHideWindowBayLayoutEngine(this);
			_items = new AutoHideWindowPaneCollection(this);
			_btnItems = new List<Button>();
			_btnItems2 = new List<Button>();
			_suspendBringToFront = true;
			// The whole construction runs inside one update block. BeginUpdate reads Handle, which
			// creates the window handle here.
			BeginUpdate();
			this.SuspendLayout();
			InitializeComponent();
			base.InitalizeMainProperties(null);
			// Tags and drag handlers are wired only after InitializeComponent has created the
			// button instances.
			InitializeButtons();
			InitializeDockItems(null);
			// The main pane starts over the full client rectangle, and SetTopLeftItem below makes
			// it the only managed pane and the top-left pane.
			_mainPane = new AutoHideWindowPane(this);
			_mainPane.UseBar = false;
			_mainPane.TabIndex = 0;
			_mainPane.IsMainPane = true;
			_mainPane.SuspendLayout();
			_mainPane.Bounds = this.ClientRectangle;
			_mainPane.DockRect = this.ClientRectangle;
			// Captured after the handle exists. OnLayout uses it as the reference size for
			// designer rectangles.
			_firstSize = this.Size;
			_items.SetTopLeftItem(_mainPane);
			_mainPane.ResumeLayout(false);
			this.ResumeLayout();
			// Ends the block without a layout pass or invalidation, because nothing has been shown
			// yet.
			EndUpdate(false, false);
			_suspendBringToFront = false;
		}

		protected override Size DefaultSize
		{
			get
			{
				return new Size(200, 200);
			}
		}

		/// <summary>
		/// Registers the cross buttons and edge buttons in their lists, tags them with directions,
		/// hides them all, and enables them as drop targets. Cross buttons use the DragEnter and
		/// DragDrop handlers; edge buttons use the handlers that end in 2. All nine share the
		/// DragLeave handler that resets the color.
		/// </summary>
		private void InitializeButtons()
		{
			_btnItems.Add(btnHelpC);
			_btnItems.Add(btnHelpB);
			_btnItems.Add(btnHelpL);
			_btnItems.Add(btnHelpR);
			_btnItems.Add(btnHelpT);
			_btnItems2.Add(btnHelpL2);
			_btnItems2.Add(btnHelpR2);
			_btnItems2.Add(btnHelpT2);
			_btnItems2.Add(btnHelpB2);
			// A null tag marks the center button. The drop handlers test the sender against
			// btnHelpC before they cast Tag to a direction.
			btnHelpC.Tag = null;
			btnHelpB.Tag = AutoHideWindowDirection.Bottom;
			btnHelpL.Tag = AutoHideWindowDirection.Left;
			btnHelpT.Tag = AutoHideWindowDirection.Top;
			btnHelpR.Tag = AutoHideWindowDirection.Right;
			// The wrapper type is what DragDrop2, DockPaneToCorner and GetInitPaneRect test to
			// recognize edge buttons.
			btnHelpB2.Tag = new AutoHideWindowDireDumm(AutoHideWindowDirection.Bottom);
			btnHelpL2.Tag = new AutoHideWindowDireDumm(AutoHideWindowDirection.Left);
			btnHelpT2.Tag = new AutoHideWindowDireDumm(AutoHideWindowDirection.Top);
			btnHelpR2.Tag = new AutoHideWindowDireDumm(AutoHideWindowDirection.Right);
			btnHelpC.Visible = false;
			btnHelpL.Visible = false;
			btnHelpT.Visible = false;
			btnHelpR.Visible = false;
			btnHelpB.Visible = false;
			btnHelpB2.Visible = false;
			btnHelpT2.Visible = false;
			btnHelpR2.Visible = false;
			btnHelpL2.Visible = false;
			btnHelpT.AllowDrop = true;
			btnHelpR.AllowDrop = true;
			btnHelpB.AllowDrop = true;
			btnHelpL.AllowDrop = true;
			btnHelpC.AllowDrop = true;
			btnHelpT2.AllowDrop = true;
			btnHelpR2.AllowDrop = true;
			btnHelpB2.AllowDrop = true;
			btnHelpL2.AllowDrop = true;
			btnHelpC.DragEnter += new DragEventHandler(btnHelpC_DragEnter);
			btnHelpB.DragEnter += new DragEventHandler(btnHelpC_DragEnter);
			btnHelpL.DragEnter += new DragEventHandler(btnHelpC_DragEnter);
			btnHelpR.DragEnter += new DragEventHandler(btnHelpC_DragEnter);
			btnHelpT.DragEnter += new DragEventHandler(btnHelpC_DragEnter);
			btnHelpC.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpB.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpL.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpR.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpT.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpC.DragDrop += new DragEventHandler(btnHelpC_DragDrop);
			btnHelpB.DragDrop += new DragEventHandler(btnHelpC_DragDrop);
			btnHelpR.DragDrop += new DragEventHandler(btnHelpC_DragDrop);
			btnHelpT.DragDrop += new DragEventHandler(btnHelpC_DragDrop);
			btnHelpL.DragDrop += new DragEventHandler(btnHelpC_DragDrop);
			btnHelpB2.DragEnter += new DragEventHandler(btnHelpC_DragEnter2);
			btnHelpL2.DragEnter += new DragEventHandler(btnHelpC_DragEnter2);
			btnHelpR2.DragEnter += new DragEventHandler(btnHelpC_DragEnter2);
			btnHelpT2.DragEnter += new DragEventHandler(btnHelpC_DragEnter2);
			btnHelpB2.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpL2.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpR2.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpT2.DragLeave += new EventHandler(btnHelpC_DragLeave);
			btnHelpB2.DragDrop += new DragEventHandler(btnHelpC_DragDrop2);
			btnHelpR2.DragDrop += new DragEventHandler(btnHelpC_DragDrop2);
			btnHelpT2.DragDrop += new DragEventHandler(btnHelpC_DragDrop2);
			btnHelpL2.DragDrop += new DragEventHandler(btnHelpC_DragDrop2);
		}

		/// <summary>
		/// Only empties and drops the lists; the buttons remain child controls of the bay.
		/// </summary>
		private void DisposeButtons()
		{
			if (_btnItems != null)
			{
				_btnItems.Clear();
			}
			_btnItems = null;
			if (_btnItems2 != null)
			{
				_btnItems2.Clear();
			}
			_btnItems2 = null;
		}

		[Browsable(false)]
		public AutoHideWindowPaneCollection Panes
		{
			get
			{
				return _items;
			}
		}

		[Browsable(false)]
		public AutoHideWindowFormCollection Forms
		{
			get
			{
				return _items.Forms;
			}
		}

		/// <summary>
		/// Created in the constructor. OnLayout puts it back into the collection or into Controls
		/// if it has gone missing.
		/// </summary>
		[Description("Get internal main pane.  This pane cannot be hidden to the corners and become floating style.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AutoHideWindowPane MainPane
		{
			get
			{
				return _mainPane;
			}
		}

		/// <summary>
		/// Pane at the top-left of the body. A pane docked along the top or left edge, or unhidden
		/// from them, becomes the new top-left pane and the old one is linked below or to its
		/// right.
		/// </summary>
		public AutoHideWindowPane TopLeftPane
		{
			get
			{
				return _items.TopLeftPane;
			}
			internal set
			{
				_items.TopLeftPane = value;
			}
		}

		/// <summary>
		/// Each of these four returns the pane hidden on that edge, or null when the edge is empty.
		/// </summary>
		public AutoHideWindowPane HidingPaneTop
		{
			get
			{
				return _items.HidingPaneTop;
			}
		}

		public AutoHideWindowPane HidingPaneLeft
		{
			get
			{
				return _items.HidingPaneLeft;
			}
		}

		public AutoHideWindowPane HidingPaneRight
		{
			get
			{
				return _items.HidingPaneRight;
			}
		}

		public AutoHideWindowPane HidingPaneBottom
		{
			get
			{
				return _items.HidingPaneBottom;
			}
		}

		/// <summary>
		/// Client area minus the strips of the hidden panes. The collection caches it until it is
		/// reset.
		/// </summary>
		public Rectangle GetBodyBounds()
		{
			return _items.GetBodyBounds();
		}

		/// <summary>
		/// Recomputes the cached value whatever the flag holds.
		/// </summary>
		internal Rectangle GetBodyBounds(bool reset)
		{
			return _items.GetBodyBounds(reset);
		}

		/// <summary>
		/// The pane checks itself through DockCheckCanInsert; the bay adds no rule of its own.
		/// </summary>
		public bool CanAdd(AutoHideWindowPane item)
		{
			return item.DockCheckCanInsert(item);
		}

		/// <summary>
		/// Inserts item beside root on the given side. The collection lets root compute both
		/// DockRects and then applies them.
		/// </summary>
		public void Add(AutoHideWindowPane item, AutoHideWindowPane root, AutoHideWindowDirection align)
		{
			_items.Add(item, root, align);
		}

		public bool Remove(AutoHideWindowPane item)
		{
			return _items.Remove(item);
		}

		/// <summary>
		/// Moves a pane so it docks beside root. Root must be managed and not hidden. Walking up
		/// from root through its parents rejects the move when item is root or contains it, since
		/// the pane would end up inside itself. Returns true only when the move happened.
		/// </summary>
		public bool RemoveAndAdd(AutoHideWindowPane item, AutoHideWindowPane root, AutoHideWindowDirection dire)
		{
			if (item == null || root == null || !_items.Contains(root) || _items.ContainsHiding(root))
			{
				return false;
			}
			Control ctrl = root;
			bool isAncestor = false;
			do
			{
				if (ctrl.Equals(item))
				{
					isAncestor = true;
					break;
				}
				ctrl = ctrl.Parent;
			} while (ctrl != null);
			if (!isAncestor)
			{
				// Captured before RemoveThis changes the parent, so that a pane dragged out of a
				// floating form can close that form afterwards.
				AutoHideWindowForm form = item.Parent as AutoHideWindowForm;
				// Both panes stay in update mode across the removal and the insert; the matching
				// EndUpdate calls run in reverse order.
				item.BeginUpdate();
				root.BeginUpdate();
				item.RemoveThis();
				Add(item, root, dire);
				if (form != null)
				{
					// The form closes without disposing the pane it used to host.
					form.DoDisposeAutoHideWindowPane = false;
					// Setting TopMost on and off raises the host form in the z-order before the
					// floating form closes.
					if (this.TopLevelControl is Form)
					{
						(this.TopLevelControl as Form).TopMost = true;
						(this.TopLevelControl as Form).TopMost = false;
					}
					form.Close();
				}
				root.EndUpdate();
				item.EndUpdate();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Shifts a splitter by dx pixels. Outers are the panes on the far side of the shared edge
		/// and Inners the panes that own it, as GetNeighbor collects them. For Top and Left, a
		/// positive dx moves the edge up or left; for Bottom and Right, down or right. Every moved
		/// pane also gets DockRect and DockRectForDesign, so later scaling and the designer keep
		/// the new split.
		/// </summary>
		internal void MoveSplitter(AutoHideWindowNeighbors items, AutoHideWindowDirection dire, int dx)
		{
			switch (dire)
			{
				// Example: an outer pane from 0 to 100 above an inner pane from 100 to 300, with
				// dx = 20. The outer pane becomes 0 to 80 and the inner pane 80 to 300.
				case AutoHideWindowDirection.Top:
					BeginUpdate();
					foreach (AutoHideWindowPane pane in items.Outers)
					{
						pane.Height -= dx;
						pane.DockRect = pane.Bounds;
						pane.DockRectForDesign = pane.Bounds;
					}
					foreach (AutoHideWindowPane pane in items.Inners)
					{
						pane.Top -= dx;
						pane.Height += dx;
						pane.DockRect = pane.Bounds;
						pane.DockRectForDesign = pane.Bounds;
					}
					EndUpdate();
					break;
				case AutoHideWindowDirection.Left:
					BeginUpdate();
					foreach (AutoHideWindowPane pane in items.Outers)
					{
						pane.Width -= dx;
						pane.DockRect = pane.Bounds;
						pane.DockRectForDesign = pane.Bounds;
					}
					foreach (AutoHideWindowPane pane in items.Inners)
					{
						pane.Left -= dx;
						pane.Width += dx;
						pane.DockRect = pane.Bounds;
						pane.DockRectForDesign = pane.Bounds;
					}
					EndUpdate();
					break;
				// Example: an inner pane from 0 to 200 above an outer pane from 200 to 300, with
				// dx = 30. The inner pane becomes 0 to 230 and the outer pane 230 to 300.
				case AutoHideWindowDirection.Bottom:
					BeginUpdate();
					foreach (AutoHideWindowPane pane in items.Outers)
					{
						pane.Top += dx;
						pane.Height -= dx;
						pane.DockRect = pane.Bounds;
						pane.DockRectForDesign = pane.Bounds;
					}
					foreach (AutoHideWindowPane pane in items.Inners)
					{
						pane.Height += dx;
						pane.DockRect = pane.Bounds;
						pane.DockRectForDesign = pane.Bounds;
					}
					EndUpdate();
					break;
				case AutoHideWindowDirection.Right:
					BeginUpdate();
					foreach (AutoHideWindowPane pane in items.Outers)
					{
						pane.Left += dx;
						pane.Width -= dx;
						pane.DockRect = pane.Bounds;
						pane.DockRectForDesign = pane.Bounds;
					}
					foreach (AutoHideWindowPane pane in items.Inners)
					{
						pane.Width += dx;
						pane.DockRect = pane.Bounds;
						pane.DockRectForDesign = pane.Bounds;
					}
					EndUpdate();
					break;
			}
		}

		/// <summary>
		/// Only a managed, docked pane whose own CanHide flag is set can be hidden. A pane already
		/// hidden on an edge is refused.
		/// </summary>
		public bool CanHide(AutoHideWindowPane pane)
		{
			if (pane == null || pane.HideStatus != AutoHideWindowHideStatus.None || !pane.CanHide || !_items.Contains(pane) || _items.ContainsHiding(pane))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Picks the edge to hide a pane to. It takes the squared distance from the pane's center
		/// to the midpoint of each side of the bay. Left and right are considered only for panes
		/// taller than wide, top and bottom only for panes wider than tall. A square pane matches
		/// no case and gets the initial Left. Example: bay 400x300, pane (0,0,100,300), center
		/// (50,150). distLeft = 2500 and distRight = 122500, so the result is Left. A null pane
		/// gives Top.
		/// </summary>
		public AutoHideWindowDirection GetHidePostion(AutoHideWindowPane pane)
		{
			if (pane == null)
			{
				return AutoHideWindowDirection.Top;
			}
			// Measured against the whole control size, not the body bounds.
			int halfW = this.Width / 2;
			int halfH = this.Height / 2;
			Point mid = GetMid(pane.Bounds);
			int minDistance = int.MaxValue;
			AutoHideWindowDirection result = AutoHideWindowDirection.Left;
			int distLeft = mid.X * mid.X + (mid.Y - halfH) * (mid.Y - halfH);
			if (pane.Width < pane.Height && distLeft < minDistance)
			{
				result = AutoHideWindowDirection.Left;
				minDistance = distLeft;
			}
			int distBottom = (mid.X - halfW) * (mid.X - halfW) + (mid.Y - halfH * 2) * (mid.Y - halfH * 2);
			if (pane.Height < pane.Width && distBottom < minDistance)
			{
				result = AutoHideWindowDirection.Bottom;
				minDistance = distBottom;
			}
			int distRight = (mid.X - halfW * 2) * (mid.X - halfW * 2) + (mid.Y - halfH) * (mid.Y - halfH);
			if (pane.Width < pane.Height && distRight < minDistance)
			{
				result = AutoHideWindowDirection.Right;
				minDistance = distRight;
			}
			int distTop = (mid.X - halfW) * (mid.X - halfW) + mid.Y * mid.Y;
			if (pane.Height < pane.Width && distTop < minDistance)
			{
				result = AutoHideWindowDirection.Top;
				minDistance = distTop;
			}
			return result;
		}

		/// <summary>
		/// Integer center. Odd widths and heights round down.
		/// </summary>
		private static Point GetMid(Rectangle rct)
		{
			return new Point(rct.X + rct.Width / 2, rct.Y + rct.Height / 2);
		}

		/// <summary>
		/// Returns the first pane in collection order whose bounds contain the client point; hidden
		/// strips are included. Returns null when no pane contains it.
		/// </summary>
		public AutoHideWindowPane GetPaneFromPoint(Point clientPoint)
		{
			foreach (AutoHideWindowPane pane in _items)
			{
				if (pane.Bounds.Contains(clientPoint))
				{
					return pane;
				}
			}
			return null;
		}

		/// <summary>
		/// Drop on a cross button. The center passes true with Top to the target's DoDockDropData;
		/// a side button passes false with its tagged direction. The helpers are hidden whether or
		/// not a target pane was recorded.
		/// </summary>
		private void btnHelpC_DragDrop(object sender, DragEventArgs e)
		{
			if (_paneLastInBounds != null)
			{
				if (sender.Equals(btnHelpC))
				{
					_paneLastInBounds.DoDockDropData(this, e, true, AutoHideWindowDirection.Top);
				}
				else
				{
					AutoHideWindowDirection dire = (AutoHideWindowDirection)(sender as Control).Tag;
					_paneLastInBounds.DoDockDropData(this, e, false, dire);
				}
			}
			DockRequestHideHelper();
		}

		/// <summary>
		/// Restores the bay's back color when a drag leaves any helper button.
		/// </summary>
		private void btnHelpC_DragLeave(object sender, EventArgs e)
		{
			(sender as Control).BackColor = BackColor;
		}

		/// <summary>
		/// A cross button lights up and accepts a Move only when the target pane's
		/// CheckDockDropData accepts the data for that slot. Otherwise the effect is left
		/// untouched, so the drop is refused.
		/// </summary>
		private void btnHelpC_DragEnter(object sender, DragEventArgs e)
		{
			if (_paneLastInBounds != null)
			{
				bool canDrop = false;
				if (sender.Equals(btnHelpC))
				{
					canDrop = _paneLastInBounds.CheckDockDropData(e, true, AutoHideWindowDirection.Top);
				}
				else
				{
					AutoHideWindowDirection dire = (AutoHideWindowDirection)(sender as Control).Tag;
					canDrop = _paneLastInBounds.CheckDockDropData(e, false, dire);
				}
				if (canDrop)
				{
					(sender as Control).BackColor = _activeColorDum;
					e.Effect = DragDropEffects.Move;
				}
			}
		}

		/// <summary>
		/// Highlights a helper button from either list and ignores any other button. The color is
		/// assigned only when it differs.
		/// </summary>
		internal void DoChangeButtonColor(Button btn)
		{
			if (_btnItems2.Contains(btn))
			{
				if (!btn.BackColor.Equals(_activeColorDum))
				{
					btn.BackColor = _activeColorDum;
				}
			}
			else if (_btnItems.Contains(btn))
			{
				if (!btn.BackColor.Equals(_activeColorDum))
				{
					btn.BackColor = _activeColorDum;
				}
			}
		}

		/// <summary>
		/// Drop on an edge button. A dragged pane is docked along that edge; if it came from a
		/// floating form, that form is closed without disposing the pane. A dragged tab page is
		/// first split into a new pane the size of its parent through GetNewTabPane, and then
		/// docked. Tab pages whose parent is not a pane, and any other data, are ignored.
		/// </summary>
		private void btnHelpC_DragDrop2(object sender, DragEventArgs e)
		{
			// GetDragData returns null unless the payload has exactly one format.
			object data = GetDragData(e);
			Button btn = sender as Button;
			if (btn != null && btn.Tag is AutoHideWindowDireDumm)
			{
				if (data is AutoHideWindowPane)
				{
					AutoHideWindowPane pane = data as AutoHideWindowPane;
					AutoHideWindowForm form = pane.Parent as AutoHideWindowForm;
					DockPaneToCorner(pane, btn);
					if (form != null)
					{
						form.DoDisposeAutoHideWindowPane = false;
						if (this.TopLevelControl is Form)
						{
							(this.TopLevelControl as Form).TopMost = true;
							(this.TopLevelControl as Form).TopMost = false;
						}
						form.Close();
					}
				}
				else if (data is AutoHideWindowTabPage)
				{
					AutoHideWindowTabPage page = data as AutoHideWindowTabPage;
					if (page.Parent is AutoHideWindowPane)
					{
						AutoHideWindowPane parentPane = page.Parent as AutoHideWindowPane;
						AutoHideWindowPane newPane = parentPane.GetNewTabPane(page);
						newPane.Size = parentPane.Size;
						DockPaneToCorner(newPane, btn);
					}
				}
			}
			DockRequestHideHelper();
		}

		/// <summary>
		/// Any dragged pane or tab page is accepted on an edge button. The edge buttons and this
		/// bay are handed to the dragged pane, or to the tab page's button, through SetHelper.
		/// </summary>
		private void btnHelpC_DragEnter2(object sender, DragEventArgs e)
		{
			object data = GetDragData(e);
			if (data is AutoHideWindowPane)
			{
				(sender as Control).BackColor = _activeColorDum;
				e.Effect = DragDropEffects.Move;
				(data as AutoHideWindowPane).SetHelper(_btnItems2, this);
			}
			else if (data is AutoHideWindowTabPage)
			{
				(sender as Control).BackColor = _activeColorDum;
				e.Effect = DragDropEffects.Move;
				AutoHideWindowTabPage page = data as AutoHideWindowTabPage;
				page.Button.SetHelper(_btnItems2, this);
			}
		}

		/// <summary>
		/// Hides to the edge that GetHidePostion chooses.
		/// </summary>
		public bool HidePaneToCorner(AutoHideWindowPane pane)
		{
			AutoHideWindowDirection dire = GetHidePostion(pane);
			return HidePaneToCorner(pane, dire);
		}

		/// <summary>
		/// Returns false when CanHide rejects the pane. Otherwise it returns true, either after
		/// hiding the pane into an empty edge or after merging it into the pane already hidden
		/// there. For an empty edge the steps are: record the size to restore later, open update
		/// blocks, register the pane as hidden, which detaches it from the dock tree, rescale the
		/// remaining docked panes from the old body into the smaller rest rectangle, and store the
		/// new body bounds in the layout engine.
		/// </summary>
		public bool HidePaneToCorner(AutoHideWindowPane pane, AutoHideWindowDirection dire)
		{
			if (CanHide(pane))
			{
				Rectangle bodyBounds = GetBodyBounds();
				// The pane may need to shrink to the strip size. UnHidePaneFromCorner restores a
				// 50x50 minimum.
				pane.MinimumSize = new Size(0, 0);
				switch (dire)
				{
					case AutoHideWindowDirection.Top:
						if (!_items.ContainsHiding(AutoHideWindowDirection.Top))
						{
							int hideHeight = pane.HidingHeight;
							// Example: bay 400x300 with no strips and a HidingHeight of 24. rest =
							// (0,24,400,276), so docked panes are scaled by 276/300 vertically and
							// moved down 24 pixels.
							Rectangle rest = new Rectangle(bodyBounds.X, hideHeight, bodyBounds.Width, bodyBounds.Height - hideHeight);
							AutoHideWindowDirection[] others = new AutoHideWindowDirection[] { AutoHideWindowDirection.Left, AutoHideWindowDirection.Bottom, AutoHideWindowDirection.Right };
							pane.HideLastSize = pane.Size;
							BeginUpdate();
							// Panes hidden on the listed edges get no per-pane update pair. The
							// same list goes to EndUpdateAllItem, so the pairs match.
							_items.BeginUpdateAllItem(others);
							_items.AddHiding(pane, AutoHideWindowDirection.Top);
							pane.SetHideStatus(AutoHideWindowHideStatus.Hiding, AutoHideWindowDirection.Top);
							// Must run after AddHiding. The hidden pane is then out of the docked
							// set and gets snapped to its strip, not scaled.
							_le.DoLayoutDummyResize(rest, bodyBounds, true);
							// Forces the cached body bounds to include the new strip and hands
							// them to the engine as the new scaling base.
							_le.SetBounds(GetBodyBounds(true));
							_items.EndUpdateAllItem(others);
							// Repaint without another layout pass, since the bounds were already
							// set.
							EndUpdate(true, false);
						}
						else
						{
							// The edge is already taken, so the pane is merged into the pane
							// hidden there.
							BeginUpdate();
							_items.HidingPaneTop.MergePane(pane);
							EndUpdate(true, false);
						}
						return true;
					case AutoHideWindowDirection.Left:
						if (!_items.ContainsHiding(AutoHideWindowDirection.Left))
						{
							int hideWidth = pane.HidingWidth;
							Rectangle rest = new Rectangle(hideWidth, bodyBounds.Y, bodyBounds.Width - hideWidth, bodyBounds.Height);
							AutoHideWindowDirection[] others = new AutoHideWindowDirection[] { AutoHideWindowDirection.Right };
							pane.HideLastSize = pane.Size;
							BeginUpdate();
							_items.BeginUpdateAllItem(others);
							_items.AddHiding(pane, AutoHideWindowDirection.Left);
							pane.SetHideStatus(AutoHideWindowHideStatus.Hiding, AutoHideWindowDirection.Left);
							_le.DoLayoutDummyResize(rest, bodyBounds, true);
							_le.SetBounds(GetBodyBounds(true));
							_items.EndUpdateAllItem(others);
							EndUpdate(true, false);
						}
						else
						{
							BeginUpdate();
							_items.HidingPaneLeft.MergePane(pane);
							EndUpdate(true, false);
						}
						return true;
					case AutoHideWindowDirection.Bottom:
						if (!_items.ContainsHiding(AutoHideWindowDirection.Bottom))
						{
							int hideHeight = pane.HidingHeight;
							Rectangle rest = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, bodyBounds.Height - hideHeight);
							AutoHideWindowDirection[] others = new AutoHideWindowDirection[] { AutoHideWindowDirection.Top, AutoHideWindowDirection.Left, AutoHideWindowDirection.Right };
							pane.HideLastSize = pane.Size;
							BeginUpdate();
							_items.BeginUpdateAllItem(others);
							_items.AddHiding(pane, AutoHideWindowDirection.Bottom);
							pane.SetHideStatus(AutoHideWindowHideStatus.Hiding, AutoHideWindowDirection.Bottom);
							_le.DoLayoutDummyResize(rest, bodyBounds, true);
							_le.SetBounds(GetBodyBounds(true));
							_items.EndUpdateAllItem(others);
							EndUpdate(true, false);
						}
						else
						{
							BeginUpdate();
							_items.HidingPaneBottom.MergePane(pane);
							EndUpdate(true, false);
						}
						return true;
					case AutoHideWindowDirection.Right:
						if (!_items.ContainsHiding(AutoHideWindowDirection.Right))
						{
							int hideWidth = pane.HidingWidth;
							Rectangle rest = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width - hideWidth, bodyBounds.Height);
							AutoHideWindowDirection[] others = new AutoHideWindowDirection[] { AutoHideWindowDirection.Left };
							pane.HideLastSize = pane.Size;
							BeginUpdate();
							_items.BeginUpdateAllItem(others);
							_items.AddHiding(pane, AutoHideWindowDirection.Right);
							pane.SetHideStatus(AutoHideWindowHideStatus.Hiding, AutoHideWindowDirection.Right);
							_le.DoLayoutDummyResize(rest, bodyBounds, true);
							_le.SetBounds(GetBodyBounds(true));
							_items.EndUpdateAllItem(others);
							EndUpdate(true, false);
						}
						else
						{
							BeginUpdate();
							_items.HidingPaneRight.MergePane(pane);
							EndUpdate(true, false);
						}
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false when no pane is hidden on that edge.
		/// </summary>
		public bool UnHidePaneFromCorner(AutoHideWindowDirection dire)
		{
			AutoHideWindowPane pane = _items.GetHidineg(dire);
			return UnHidePaneFromCorner(pane);
		}

		/// <summary>
		/// Restores a hidden pane at the size recorded when it was hidden and relinks it into the
		/// dock tree. The docked panes are first rescaled from the current body into the space left
		/// after the restored pane. Top and Left make the pane the new top-left with the old
		/// top-left as its child. Bottom and Right attach it under the bottom-left pane or beside
		/// the top-right pane. Returns false for a null, non-hidden or unmanaged pane.
		/// </summary>
		public bool UnHidePaneFromCorner(AutoHideWindowPane pane)
		{
			if (pane != null && pane.HideStatus != AutoHideWindowHideStatus.None && _items.IsHiding(pane))
			{
				Rectangle bodyBounds = GetBodyBounds();
				AutoHideWindowDirection dire = _items.GetHidingDirection(pane);
				// A 50x50 minimum applies again once the pane is docked.
				pane.MinimumSize = new Size(50, 50);
				switch (dire)
				{
					case AutoHideWindowDirection.Top:
						{
							// Example: body (0,24,400,276), strip height 24, remembered height
							// 100. full = (0,0,400,300) and rest = (0,100,400,200); the pane is
							// placed at (0,0,400,100).
							int hideHeight = pane.HidingHeight;
							Rectangle full = new Rectangle(bodyBounds.X, 0, bodyBounds.Width, bodyBounds.Height + hideHeight);
							int lastHeight = pane.HideLastSize.Height;
							Rectangle rest = new Rectangle(bodyBounds.X, lastHeight, bodyBounds.Width, full.Height - lastHeight);
							AutoHideWindowDirection[] others = new AutoHideWindowDirection[] { AutoHideWindowDirection.Left, AutoHideWindowDirection.Bottom, AutoHideWindowDirection.Right };
							BeginUpdate();
							_items.BeginUpdateAllItem(others);
							// Captured before the links change; the old top-left becomes the
							// restored pane's bottom child.
							AutoHideWindowPane topLeft = TopLeftPane;
							_items.RemoveFromHiding(pane);
							_le.DoLayoutDummyResize(rest, bodyBounds, true);
							pane.SetHideStatus(AutoHideWindowHideStatus.None);
							pane.Bounds = new Rectangle(bodyBounds.X, 0, bodyBounds.Width, lastHeight);
							pane.DockRect = pane.Bounds;
							_items.TopLeftPane = pane;
							topLeft.DockRoot = pane;
							topLeft.DockRootDirection = AutoHideWindowDirection.Top;
							pane.DockPaneBottom = topLeft;
							pane.DockPaneLastDirection = AutoHideWindowDirection.Bottom;
							_le.SetBounds(GetBodyBounds(true));
							_items.EndUpdateAllItem(others);
							EndUpdate(true, false);
						}
						return true;
					case AutoHideWindowDirection.Left:
						{
							int hideWidth = pane.HidingWidth;
							Rectangle full = new Rectangle(0, bodyBounds.Y, bodyBounds.Width + hideWidth, bodyBounds.Height);
							int lastWidth = pane.HideLastSize.Width;
							Rectangle rest = new Rectangle(lastWidth, bodyBounds.Y, full.Width - lastWidth, bodyBounds.Height);
							AutoHideWindowDirection[] others = new AutoHideWindowDirection[] { AutoHideWindowDirection.Right };
							BeginUpdate();
							_items.BeginUpdateAllItem(others);
							AutoHideWindowPane topLeft = TopLeftPane;
							_items.RemoveFromHiding(pane);
							_le.DoLayoutDummyResize(rest, bodyBounds, false);
							// The top and bottom strips span the body width. They grow left by the
							// freed strip width and keep their right edge.
							if (_items.HidingPaneTop != null)
							{
								AutoHideWindowPane tp = _items.HidingPaneTop;
								tp.Left -= hideWidth;
								tp.Width += hideWidth;
							}
							if (_items.HidingPaneBottom != null)
							{
								AutoHideWindowPane tp = _items.HidingPaneBottom;
								tp.Left -= hideWidth;
								tp.Width += hideWidth;
							}
							pane.SetHideStatus(AutoHideWindowHideStatus.None);
							pane.Bounds = new Rectangle(0, bodyBounds.Y, lastWidth, bodyBounds.Height);
							pane.DockRect = pane.Bounds;
							_items.TopLeftPane = pane;
							topLeft.DockRoot = pane;
							topLeft.DockRootDirection = AutoHideWindowDirection.Left;
							pane.DockPaneRight = topLeft;
							pane.DockPaneLastDirection = AutoHideWindowDirection.Right;
							_le.SetBounds(GetBodyBounds(true));
							_items.EndUpdateAllItem(others);
							EndUpdate(true, false);
						}
						return true;
					case AutoHideWindowDirection.Bottom:
						{
							int hideHeight = pane.HidingHeight;
							Rectangle full = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, bodyBounds.Height + hideHeight);
							int lastHeight = pane.HideLastSize.Height;
							Rectangle rest = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, full.Height - lastHeight);
							AutoHideWindowDirection[] others = new AutoHideWindowDirection[] { AutoHideWindowDirection.Left, AutoHideWindowDirection.Top, AutoHideWindowDirection.Right };
							BeginUpdate();
							_items.BeginUpdateAllItem(others);
							// Looked up while the pane is still registered as hidden and the
							// cached body bounds still exclude its strip.
							AutoHideWindowPane bottomLeft = _items.GetBottomLeft();
							_items.RemoveFromHiding(pane);
							_le.DoLayoutDummyResize(rest, bodyBounds, true);
							pane.SetHideStatus(AutoHideWindowHideStatus.None);
							pane.Bounds = new Rectangle(bodyBounds.X, bodyBounds.Y + full.Height - lastHeight, bodyBounds.Width, lastHeight);
							pane.DockRect = pane.Bounds;
							pane.DockRoot = bottomLeft;
							pane.DockRootDirection = AutoHideWindowDirection.Top;
							bottomLeft.DockPaneBottom = pane;
							_le.SetBounds(GetBodyBounds(true));
							_items.EndUpdateAllItem(others);
							EndUpdate(true, false);
						}
						return true;
					case AutoHideWindowDirection.Right:
						{
							int hideWidth = pane.HidingWidth;
							Rectangle full = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width + hideWidth, bodyBounds.Height);
							int lastWidth = pane.HideLastSize.Width;
							Rectangle rest = new Rectangle(bodyBounds.X, bodyBounds.Y, full.Width - lastWidth, bodyBounds.Height);
							AutoHideWindowDirection[] others = new AutoHideWindowDirection[] { AutoHideWindowDirection.Left };
							BeginUpdate();
							_items.BeginUpdateAllItem(others);
							AutoHideWindowPane topRight = _items.GetTopRight();
							_items.RemoveFromHiding(pane);
							_le.DoLayoutDummyResize(rest, bodyBounds, false);
							// The top and bottom strips grow right by the freed width; their left
							// edge stays.
							if (_items.HidingPaneTop != null)
							{
								AutoHideWindowPane tp = _items.HidingPaneTop;
								tp.Width += hideWidth;
							}
							if (_items.HidingPaneBottom != null)
							{
								AutoHideWindowPane tp = _items.HidingPaneBottom;
								tp.Width += hideWidth;
							}
							pane.SetHideStatus(AutoHideWindowHideStatus.None);
							pane.Bounds = new Rectangle(bodyBounds.X + full.Width - lastWidth, bodyBounds.Y, lastWidth, bodyBounds.Height);
							pane.DockRect = pane.Bounds;
							pane.DockRoot = topRight;
							pane.DockRootDirection = AutoHideWindowDirection.Left;
							topRight.DockPaneRight = pane;
							_le.SetBounds(GetBodyBounds(true));
							_items.EndUpdateAllItem(others);
							EndUpdate(true, false);
						}
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only edge buttons carry the wrapper tag. Any other button gives false.
		/// </summary>
		internal bool DockPaneToCorner(AutoHideWindowPane pane, Button btn)
		{
			return btn.Tag is AutoHideWindowDireDumm && DockPaneToCorner(pane, ((AutoHideWindowDireDumm)btn.Tag).Dire);
		}

		/// <summary>
		/// Docks a pane along a whole edge of the body at the size GetInitPaneSize returns. The
		/// remaining docked panes are rescaled into the rest of the body, the pane is linked into
		/// the dock tree, DoLayoutAdjust reconciles overlapping edges, and AfterDockedPane is
		/// raised. Returns false for null, for this bay or one of its ancestors, and for an empty
		/// body.
		/// </summary>
		public bool DockPaneToCorner(AutoHideWindowPane pane, AutoHideWindowDirection dire)
		{
			if (pane == null)
			{
				return false;
			}
			// Walks up from the bay. A match means the pane contains the bay, and docking it
			// inside would nest it in itself.
			Control ctrl = this;
			bool isAncestor = false;
			do
			{
				if (ctrl.Equals(pane))
				{
					isAncestor = true;
					break;
				}
				ctrl = ctrl.Parent;
			} while (ctrl != null);
			if (isAncestor)
			{
				return false;
			}
			Rectangle bodyBounds = GetBodyBounds();
			if (bodyBounds.Width > 0 && bodyBounds.Height > 0)
			{
				// Example: with body (0,0,400,300) and an init height of 99, Top gives paneRect
				// (0,0,400,99) and rest (0,99,400,201).
				Size initSize = pane.GetInitPaneSize(pane, bodyBounds, DockInsertMaxRate);
				AutoHideWindowDirection[] allDirections = new AutoHideWindowDirection[] { AutoHideWindowDirection.Top, AutoHideWindowDirection.Left, AutoHideWindowDirection.Bottom, AutoHideWindowDirection.Right };
				switch (dire)
				{
					case AutoHideWindowDirection.Top:
						{
							// Each case builds the pane's strip and the rest rectangle on the
							// chosen side and follows the same order: update blocks, RemoveThis,
							// find the anchor, rescale the rest, add, link, adjust.
							Rectangle paneRect = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, initSize.Height);
							Rectangle rest = new Rectangle(bodyBounds.X, bodyBounds.Y + initSize.Height, bodyBounds.Width, bodyBounds.Height - initSize.Height);
							BeginUpdate();
							_items.BeginUpdateAllItem(allDirections, pane);
							pane.BeginUpdate();
							pane.RemoveThis();
							AutoHideWindowPane topLeft = TopLeftPane;
							// The false flag gives existing top and bottom strips the old body's X
							// and width.
							_le.DoLayoutDummyResize(rest, bodyBounds, false);
							pane.DockRect = paneRect;
							// Added without docking links; the links are set explicitly just
							// below.
							_items.Add(pane, true);
							pane.Bounds = paneRect;
							pane.DockPaneBottom = topLeft;
							topLeft.DockRoot = pane;
							topLeft.DockRootDirection = AutoHideWindowDirection.Top;
							pane.DockPaneLastDirection = AutoHideWindowDirection.Bottom;
							_items.TopLeftPane = pane;
							// Pairwise cleanup along the docking direction, over the full client
							// rectangle.
							_le.DoLayoutAdjust(this.ClientRectangle, false, dire);
							_items.EndUpdateAllItem(allDirections, pane);
							EndUpdate(true, false);
							pane.EndUpdate();
							e_afterDockedPane.Invoke(this, new ChangedPaneCompositionEventArgs(null, pane));
						}
						return true;
					case AutoHideWindowDirection.Left:
						{
							Rectangle paneRect = new Rectangle(bodyBounds.X, bodyBounds.Y, initSize.Width, bodyBounds.Height);
							Rectangle rest = new Rectangle(bodyBounds.X + initSize.Width, bodyBounds.Y, bodyBounds.Width - initSize.Width, bodyBounds.Height);
							BeginUpdate();
							_items.BeginUpdateAllItem(allDirections, pane);
							pane.BeginUpdate();
							pane.RemoveThis();
							AutoHideWindowPane topLeft = TopLeftPane;
							_le.DoLayoutDummyResize(rest, bodyBounds, false);
							pane.DockRect = paneRect;
							_items.Add(pane, true);
							pane.Bounds = paneRect;
							pane.DockPaneRight = topLeft;
							topLeft.DockRoot = pane;
							topLeft.DockRootDirection = AutoHideWindowDirection.Left;
							pane.DockPaneLastDirection = AutoHideWindowDirection.Right;
							_items.TopLeftPane = pane;
							_le.DoLayoutAdjust(this.ClientRectangle, false, dire);
							_items.EndUpdateAllItem(allDirections, pane);
							EndUpdate(true, false);
							pane.EndUpdate();
							e_afterDockedPane.Invoke(this, new ChangedPaneCompositionEventArgs(null, pane));
						}
						return true;
					case AutoHideWindowDirection.Bottom:
						{
							Rectangle paneRect = new Rectangle(bodyBounds.X, bodyBounds.Bottom - initSize.Height, bodyBounds.Width, initSize.Height);
							Rectangle rest = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, bodyBounds.Height - initSize.Height);
							BeginUpdate();
							_items.BeginUpdateAllItem(allDirections, pane);
							pane.BeginUpdate();
							pane.RemoveThis();
							AutoHideWindowPane bottomLeft = _items.GetBottomLeft();
							// An exception is thrown when no pane touches the body's bottom-left
							// within GetBottomLeft's tolerance, which leaves the update blocks
							// above open.
							if (bottomLeft == null)
							{
								throw new Exception("Cannot Found Last Bottom");
							}
							_le.DoLayoutDummyResize(rest, bodyBounds, false);
							pane.DockRect = paneRect;
							_items.Add(pane, true);
							pane.Bounds = paneRect;
							pane.DockRoot = bottomLeft;
							pane.DockRootDirection = AutoHideWindowDirection.Top;
							bottomLeft.DockPaneBottom = pane;
							_le.DoLayoutAdjust(this.ClientRectangle, false, dire);
							_items.EndUpdateAllItem(allDirections, pane);
							EndUpdate(true, false);
							pane.EndUpdate();
							e_afterDockedPane.Invoke(this, new ChangedPaneCompositionEventArgs(null, pane));
						}
						return true;
					case AutoHideWindowDirection.Right:
						{
							Rectangle paneRect = new Rectangle(bodyBounds.Right - initSize.Width, bodyBounds.Y, initSize.Width, bodyBounds.Height);
							Rectangle rest = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width - initSize.Width, bodyBounds.Height);
							BeginUpdate();
							_items.BeginUpdateAllItem(allDirections, pane);
							pane.BeginUpdate();
							pane.RemoveThis();
							AutoHideWindowPane topRight = _items.GetTopRight();
							if (topRight == null)
							{
								throw new Exception("Cannot Found Last Right");
							}
							_le.DoLayoutDummyResize(rest, bodyBounds, false);
							pane.DockRect = paneRect;
							_items.Add(pane, true);
							pane.Bounds = paneRect;
							pane.DockRoot = topRight;
							pane.DockRootDirection = AutoHideWindowDirection.Left;
							topRight.DockPaneRight = pane;
							_le.DoLayoutAdjust(this.ClientRectangle, false, dire);
							_items.EndUpdateAllItem(allDirections, pane);
							EndUpdate(true, false);
							pane.EndUpdate();
							e_afterDockedPane.Invoke(this, new ChangedPaneCompositionEventArgs(null, pane));
						}
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns, in screen coordinates, the rectangle a pane would take if dropped on an edge
		/// button. The geometry is the same as DockPaneToCorner's. Other buttons give
		/// Rectangle.Empty.
		/// </summary>
		internal Rectangle GetInitPaneRect(AutoHideWindowPane pane, Button btn)
		{
			if (btn.Tag is AutoHideWindowDireDumm)
			{
				AutoHideWindowDirection dire = ((AutoHideWindowDireDumm)btn.Tag).Dire;
				Rectangle bodyBounds = GetBodyBounds();
				Size initSize = pane.GetInitPaneSize(pane, bodyBounds, DockInsertMaxRate);
				switch (dire)
				{
					case AutoHideWindowDirection.Top:
						return this.RectangleToScreen(new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, initSize.Height));
					case AutoHideWindowDirection.Left:
						return this.RectangleToScreen(new Rectangle(bodyBounds.X, bodyBounds.Y, initSize.Width, bodyBounds.Height));
					case AutoHideWindowDirection.Bottom:
						return this.RectangleToScreen(new Rectangle(bodyBounds.X, bodyBounds.Bottom - initSize.Height, bodyBounds.Width, initSize.Height));
					case AutoHideWindowDirection.Right:
						return this.RectangleToScreen(new Rectangle(bodyBounds.Right - initSize.Width, bodyBounds.Y, initSize.Width, bodyBounds.Height));
				}
			}
			return Rectangle.Empty;
		}

		/// <summary>
		/// Returns the payload only when the drag carries exactly one format; zero or several
		/// formats give null, so such drags are ignored by every handler here.
		/// </summary>
		private object GetDragData(DragEventArgs drgevent)
		{
			string[] formats = drgevent.Data.GetFormats();
			if (formats != null && formats.Length == 1)
			{
				return drgevent.Data.GetData(formats[0]);
			}
			return null;
		}

		/// <summary>
		/// True when target is this bay or any control above it in the parent chain.
		/// </summary>
		private bool IsSelfOrAncestor(Control target)
		{
			Control ctrl = this;
			do
			{
				if (ctrl.Equals(target))
				{
					return true;
				}
				ctrl = ctrl.Parent;
			} while (ctrl != null);
			return false;
		}

		/// <summary>
		/// When the bay has no panes, the bay itself accepts a pane as a Move target unless that
		/// pane contains the bay. Once a top-left pane exists, the base handling applies.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			if (TopLeftPane == null)
			{
				object data = GetDragData(drgevent);
				if (data is AutoHideWindowPane)
				{
					if (!IsSelfOrAncestor(data as AutoHideWindowPane))
					{
						drgevent.Effect = DragDropEffects.Move;
					}
				}
			}
			else
			{
				base.OnDragEnter(drgevent);
			}
		}

		/// <summary>
		/// Same acceptance rule as OnDragEnter, repeated on every move so that the effect stays
		/// set.
		/// </summary>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			if (TopLeftPane == null)
			{
				object data = GetDragData(drgevent);
				if (data is AutoHideWindowPane)
				{
					if (!IsSelfOrAncestor(data as AutoHideWindowPane))
					{
						drgevent.Effect = DragDropEffects.Move;
					}
				}
			}
			else
			{
				base.OnDragOver(drgevent);
			}
		}

		/// <summary>
		/// When the bay is empty, a dropped pane becomes the only top-left pane and fills the body;
		/// a floating form it came from is closed without disposing it. While panes exist, this
		/// override does nothing.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (TopLeftPane == null)
			{
				object data = GetDragData(drgevent);
				if (data is AutoHideWindowPane && _items.TopLeftPane == null)
				{
					AutoHideWindowPane pane = data as AutoHideWindowPane;
					if (!IsSelfOrAncestor(pane))
					{
						AutoHideWindowForm form = pane.Parent as AutoHideWindowForm;
						pane.RemoveThis();
						// Adds the pane to the list and to Controls and makes it the top-left pane
						// before its bounds are set.
						_items.SetTopLeftItem(pane);
						pane.Bounds = GetBodyBounds();
						pane.DockRect = pane.Bounds;
						if (form != null)
						{
							form.DoDisposeAutoHideWindowPane = false;
							if (this.TopLevelControl is Form)
							{
								(this.TopLevelControl as Form).TopMost = true;
								(this.TopLevelControl as Form).TopMost = false;
							}
							form.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps the helper buttons above the panes in z-order. The edge buttons are raised last,
		/// so they end up above the cross buttons.
		/// </summary>
		internal void BringToFrontButtons()
		{
			if (!_suspendBringToFront)
			{
				btnHelpC.BringToFront();
				btnHelpL.BringToFront();
				btnHelpT.BringToFront();
				btnHelpR.BringToFront();
				btnHelpB.BringToFront();
				btnHelpB2.BringToFront();
				btnHelpT2.BringToFront();
				btnHelpL2.BringToFront();
				btnHelpR2.BringToFront();
			}
		}

		/// <summary>
		/// Panes that enter Controls without going through the collection are counted here until
		/// the next layout sets _noItemFlag; OnLayout then adopts them.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			BringToFrontButtons();
			if (e.Control is AutoHideWindowPane && !_items.Contains(e.Control as AutoHideWindowPane) && !_noItemFlag)
			{
				_noItemsCount++;
			}
		}

		/// <summary>
		/// Shows only the edge buttons, for a pane that is a child of the bay. The cross is placed
		/// around the bay's own bounds, only so that the edge buttons can avoid it.
		/// </summary>
		internal void DockRequestShowHelperCornerOnly(AutoHideWindowPane item)
		{
			if (this.Controls.Contains(item))
			{
				_paneLastInBounds = item;
				this.SuspendLayout();
				CalcHelperLocation(this.Bounds);
				// The visibility of btnHelpB stands for the visibility of the whole cross. When
				// the cross is off, the edge buttons are switched on.
				if (!btnHelpB.Visible)
				{
					btnHelpB2.Visible = true;
					btnHelpL2.Visible = true;
					btnHelpT2.Visible = true;
					btnHelpR2.Visible = true;
				}
				// When the cross is already on, only the cross buttons are hidden; the edge
				// buttons keep their current state.
				if (btnHelpB.Visible)
				{
					btnHelpL.Visible = false;
					btnHelpT.Visible = false;
					btnHelpR.Visible = false;
					btnHelpB.Visible = false;
					btnHelpC.Visible = false;
				}
				this.ResumeLayout(false);
			}
		}

		internal void DoChangeButtonColorDef(Button btn)
		{
			if (btn != null)
			{
				btn.BackColor = BackColor;
			}
		}

		/// <summary>
		/// Places the cross over a managed pane. The center shows when merging is allowed. When
		/// canDock is set, the four sides and the four edge buttons are switched together;
		/// otherwise they are switched off together. The visibility of btnHelpB is taken as the
		/// state of that group.
		/// </summary>
		internal void DockRequestShowHelper(AutoHideWindowPane item, bool canmerge, bool canDock)
		{
			if (_items.Contains(item))
			{
				this.SuspendLayout();
				_paneLastInBounds = item;
				CalcHelperLocation(item.Bounds);
				btnHelpC.Visible = canmerge;
				if (canDock)
				{
					if (!btnHelpB.Visible)
					{
						btnHelpL.Visible = true;
						btnHelpT.Visible = true;
						btnHelpR.Visible = true;
						btnHelpB.Visible = true;
						btnHelpB2.Visible = true;
						btnHelpL2.Visible = true;
						btnHelpT2.Visible = true;
						btnHelpR2.Visible = true;
					}
				}
				else if (btnHelpB.Visible)
				{
					btnHelpL.Visible = false;
					btnHelpT.Visible = false;
					btnHelpR.Visible = false;
					btnHelpB.Visible = false;
					btnHelpB2.Visible = false;
					btnHelpL2.Visible = false;
					btnHelpT2.Visible = false;
					btnHelpR2.Visible = false;
				}
				this.ResumeLayout(false);
			}
		}

		/// <summary>
		/// Hides every helper and clears any highlight. The null checks allow a call after
		/// DisposeButtons.
		/// </summary>
		internal void DockRequestHideHelper()
		{
			this.SuspendLayout();
			if (_btnItems != null)
			{
				foreach (Button btn in _btnItems)
				{
					btn.Visible = false;
					if (btn.BackColor.Equals(_activeColorDum))
					{
						btn.BackColor = BackColor;
					}
				}
			}
			if (_btnItems2 != null)
			{
				foreach (Button btn in _btnItems2)
				{
					btn.Visible = false;
					if (btn.BackColor.Equals(_activeColorDum))
					{
						btn.BackColor = BackColor;
					}
				}
			}
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Centers the cross on bounds, one button size per arm, and collects its extent in
		/// crossRect. Each edge button sits 5 pixels inside its side of the body, centered on the
		/// body midpoint. If it overlaps the cross, it is moved off the cross on the side that
		/// points toward the bay's center. Example: body 400x300 and a cross centered at (20,150).
		/// crossRect is (-16,114,72,72), and btnHelpL2 at (5,118) overlaps it. Because 150 is not
		/// below 150, its top moves to 114 - 64 = 50.
		/// </summary>
		private void CalcHelperLocation(Rectangle bounds)
		{
			int centerX = bounds.X + bounds.Width / 2;
			int centerY = bounds.Y + bounds.Height / 2;
			int btnW = btnHelpC.Width;
			int btnH = btnHelpC.Height;
			Rectangle crossRect = new Rectangle();
			btnHelpC.Location = new Point(centerX - btnW / 2, centerY - btnH / 2);
			btnHelpL.Location = new Point(btnHelpC.Left - btnW, btnHelpC.Top);
			crossRect.X = btnHelpL.Left;
			btnHelpR.Location = new Point(btnHelpC.Right, btnHelpC.Top);
			crossRect.Width = btnHelpR.Right - btnHelpL.Left;
			btnHelpT.Location = new Point(btnHelpC.Left, btnHelpC.Top - btnH);
			crossRect.Y = btnHelpT.Top;
			btnHelpB.Location = new Point(btnHelpC.Left, btnHelpC.Bottom);
			crossRect.Height = btnHelpB.Bottom - btnHelpT.Top;
			// The edge buttons use the body bounds, so they sit inside any hidden strips.
			Rectangle bodyBounds = GetBodyBounds();
			Point bodyMid = GetMid(bodyBounds);
			int sideTop = bodyMid.Y - btnHelpL2.Height / 2;
			int edgeLeft = bodyMid.X - btnHelpT2.Width / 2;
			btnHelpL2.Location = new Point(bodyBounds.Left + 5, sideTop);
			if (btnHelpL2.Bounds.IntersectsWith(crossRect))
			{
				if (centerY < this.Height / 2)
				{
					btnHelpL2.Top = crossRect.Bottom;
				}
				else
				{
					btnHelpL2.Top = crossRect.Top - btnHelpL2.Height;
				}
			}
			btnHelpR2.Location = new Point(bodyBounds.Right - btnHelpR2.Width - 5, sideTop);
			if (btnHelpR2.Bounds.IntersectsWith(crossRect))
			{
				if (centerY < this.Height / 2)
				{
					btnHelpR2.Top = crossRect.Bottom;
				}
				else
				{
					btnHelpR2.Top = crossRect.Top - btnHelpR2.Height;
				}
			}
			btnHelpT2.Location = new Point(edgeLeft, 5 + bodyBounds.Top);
			if (btnHelpT2.Bounds.IntersectsWith(crossRect))
			{
				if (centerX < this.Width / 2)
				{
					btnHelpT2.Left = crossRect.Right;
				}
				else
				{
					btnHelpT2.Left = crossRect.Left - btnHelpT2.Width;
				}
			}
			btnHelpB2.Location = new Point(edgeLeft, bodyBounds.Bottom - btnHelpB2.Height - 5);
			if (btnHelpB2.Bounds.IntersectsWith(crossRect))
			{
				if (centerX < this.Width / 2)
				{
					btnHelpB2.Left = crossRect.Right;
				}
				else
				{
					btnHelpB2.Left = crossRect.Left - btnHelpB2.Width;
				}
			}
		}

		/// <summary>
		/// True while panes added straight to Controls have not yet been adopted.
		/// </summary>
		internal bool HasUnDockingItem
		{
			get
			{
				return _noItemsCount > 0;
			}
		}

		/// <summary>
		/// Re-arms the counting in OnControlAdded until the next layout pass.
		/// </summary>
		internal void ResetUnDockingItems()
		{
			_noItemFlag = false;
		}

		/// <summary>
		/// Exposes the cross buttons only, not the edge buttons.
		/// </summary>
		internal List<Button> HelperButtons
		{
			get
			{
				return _btnItems;
			}
		}

		/// <summary>
		/// With a null root it sets the defaults: a 5-pixel splitter, a 0.33 insert rate, and owned
		/// floating forms. Otherwise it copies those settings from root. It also replaces the
		/// layout engine built earlier in the constructor.
		/// </summary>
		private void InitializeDockItems(AutoHideWindowBay root)
		{
			_le = new AutoHideWindowBayLayoutEngine(this);
			if (root == null)
			{
				_dockSplitWidth = 5;
				_dockInsertRate = 0.33;
				_useIWin32Window = true;
				return;
			}
			_dockSplitWidth = root.DockSplitWidth;
			_dockInsertRate = root.DockInsertMaxRate;
			_useIWin32Window = root.UseIWin32Window;
		}

		/// <summary>
		/// Drops the engine, the main pane reference and the collection. The collection's Dispose
		/// clears its lists and forms without disposing the panes.
		/// </summary>
		private void DisposeDockItems()
		{
			if (_le != null)
			{
				_le.Dispose();
			}
			_le = null;
			_mainPane = null;
			if (_items != null)
			{
				_items.Dispose();
			}
			_items = null;
			_paneLastInBounds = null;
		}

		/// <summary>
		/// Passed to GetInitPaneSize whenever a pane is docked along an edge or its preview
		/// rectangle is computed. The value is not checked.
		/// </summary>
		[Description("Get/Set the maximum rate for pane size when AutoHideWindowPane is docked.")]
		[Category("SDBehaviorOther")]
		[DefaultValue(0.33)]
		public double DockInsertMaxRate
		{
			get
			{
				return _dockInsertRate;
			}
			set
			{
				_dockInsertRate = value;
			}
		}

		/// <summary>
		/// Applies only when the value changes. With more than one pane, each docked pane goes
		/// through its own update pair with a layout inside one bay update, so the repaint happens
		/// once. Hidden panes are skipped.
		/// </summary>
		[Description("Get/Set the width of the splitters.")]
		[Category("SDFaceOther")]
		[DefaultValue(5)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int DockSplitWidth
		{
			get
			{
				return _dockSplitWidth;
			}
			set
			{
				if (_dockSplitWidth != value)
				{
					_dockSplitWidth = value;
					if (_items.Count > 1)
					{
						BeginUpdate();
						foreach (AutoHideWindowPane pane in _items)
						{
							if (pane.HideStatus != AutoHideWindowHideStatus.Hiding)
							{
								pane.BeginUpdate();
								pane.EndUpdate(true);
							}
						}
						EndUpdate();
					}
				}
			}
		}

		/// <summary>
		/// Only stored and returned by this class.
		/// </summary>
		[DefaultValue(false)]
		[Description("Get/Set floating function usage when only one pane is shown.")]
		[Category("SDBehaviorOther")]
		public bool AllowRemoveFiller
		{
			get
			{
				return _allowRemoveFiller;
			}
			set
			{
				_allowRemoveFiller = value;
			}
		}

		/// <summary>
		/// Only stored and returned by this class.
		/// </summary>
		[Category("SDBehaviorDock")]
		[DefaultValue(typeof(MergeCondition), "Always")]
		[Description("Get/Set docking operation for TrashPanes and AutoHideWindowTabPage on AutoHideWindowBay.\r\nNOTE: Dropping to AutoHideWindowPane on AutoHideWindowForm is ignored.")]
		public MergeCondition CanMergeWithoutHelper
		{
			get
			{
				return b_canMergeWithoutHelper;
			}
			set
			{
				b_canMergeWithoutHelper = value;
			}
		}

		/// <summary>
		/// Also copied to the form collection, which switches the Owner of every floating form.
		/// </summary>
		[DefaultValue(true)]
		[Description("Get/Set the docking layer for AutoHideWindowForm on AutoHideWindowBay.")]
		[Category("SDBehaviorDock")]
		public bool UseIWin32Window
		{
			get
			{
				return _useIWin32Window;
			}
			set
			{
				_useIWin32Window = value;
				if (_items != null)
				{
					_items.Forms.UseIWin32Window = value;
				}
			}
		}

		/// <summary>
		/// WinForms calls this engine for layout passes of this control; its Layout rescales the
		/// panes.
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get
			{
				return _le;
			}
		}

		/// <summary>
		/// Layout does three jobs. First, if panes were added straight to Controls, it makes sure
		/// the main pane is present, adopts each such pane next to the main pane on its DDWMPane
		/// side, and rescales designer rectangles. Second, when the size has really changed, it
		/// rescales the panes. Third, in design mode it copies DockRect back to DockRectForDesign.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			if (_noItemsCount > 0)
			{
				_noItemsCount = 0;
				Size firstSize = _firstSize;
				Size currentSize = this.Size;
				// rateX is the construction width divided by the current width. A zero on either
				// side gives NaN and skips the rescale below. Example: first width 200 and current
				// width 400 give 0.5, so a design left of 100 becomes 50.
				double rateX = firstSize.Width > 0 && currentSize.Width > 0 ? (double)firstSize.Width / (double)currentSize.Width : double.NaN;
				double rateY = firstSize.Height > 0 && currentSize.Height > 0 ? (double)firstSize.Height / (double)currentSize.Height : double.NaN;
				// The main pane is restored to the list and Controls if it has gone from Controls:
				// fully if it also left the list, otherwise just back into Controls.
				if (!this.Controls.Contains(_mainPane))
				{
					if (!_items.Contains(_mainPane))
					{
						_items.SetTopLeftItem(_mainPane);
					}
					else
					{
						this.Controls.Add(_mainPane);
					}
				}
				_mainPane.SuspendLayout();
				for (int i = 0; i < this.Controls.Count; i++)
				{
					AutoHideWindowPane pane = this.Controls[i] as AutoHideWindowPane;
					if (pane != null)
					{
						pane.SuspendLayout();
						if (!_items.Contains(pane))
						{
							// This overload links the pane beside the main pane without adding it
							// to Controls again, because it is already a child.
							_items.Add(pane, _mainPane, pane.DDWMPane, true);
						}
						pane.ResumeLayout(false);
					}
				}
				if (!double.IsNaN(rateX) && !double.IsNaN(rateY))
				{
					foreach (AutoHideWindowPane pane in _items)
					{
						Rectangle designRect = pane.DockRectForDesign;
						if (!designRect.IsEmpty && designRect.Width > 0 && designRect.Height > 0)
						{
							pane.SuspendLayout();
							// Adding 0.5 before the int cast rounds the positive coordinates to
							// the nearest pixel.
							int left = (int)(rateX * designRect.Left + 0.5);
							int top = (int)(rateY * designRect.Top + 0.5);
							int right = (int)(rateX * designRect.Right + 0.5);
							int bottom = (int)(rateY * designRect.Bottom + 0.5);
							pane.Bounds = Rectangle.FromLTRB(left, top, right, bottom);
							pane.DockRect = pane.Bounds;
							pane.ResumeLayout(false);
						}
					}
				}
				_mainPane.ResumeLayout(false);
			}
			// From here on, OnControlAdded stops counting unmanaged panes.
			_noItemFlag = true;
			Size size = this.Size;
			// The floating-form collection hooks the top-level form once it exists; this retries
			// on every layout until it succeeds.
			if (!_items.Forms.SetOwner)
			{
				_items.Forms.SetOwnerForm(this);
			}
			// Repeated layouts at the same size, or at zero size, skip the rescale. _lastSize is
			// stored only after a real rescale.
			if (size.Width != 0 && size.Height != 0 && !_lastSize.Equals(size))
			{
				_items.ResetBodyBounds();
				// With a top-level control, an empty update block runs the engine and repaints
				// with redraw off. Without one, the engine is called directly, since BeginUpdate
				// would create a handle.
				if (this.TopLevelControl != null)
				{
					DoUpdate();
				}
				else
				{
					_le.Layout(this, EmptyLayout);
				}
				_lastSize = this.Size;
			}
			if (this.DesignMode)
			{
				foreach (AutoHideWindowPane pane in _items)
				{
					if (!pane.DockRectForDesign.IsEmpty)
					{
						pane.DockRectForDesign = pane.DockRect;
					}
				}
			}
			base.OnLayout(e);
		}

		/// <summary>
		/// Pass-throughs that let the pane collection drive the engine while a hidden pane is
		/// removed.
		/// </summary>
		internal void DoLayoutDummyResize(Rectangle fullRect, Rectangle bbounds, bool ishide)
		{
			_le.DoLayoutDummyResize(fullRect, bbounds, ishide);
		}

		internal void DoLayoutSetBounds(Rectangle bounds)
		{
			_le.SetBounds(bounds);
		}

		/// <summary>
		/// The top-level form can change with the parent, so activation tracking is moved to the
		/// new form.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			_items.Forms.SetOwnerForm(this);
		}

		/// <summary>
		/// Creates the debug overlay, which covers the client area, and the pens and brush that
		/// DoPaintDbg hands to the panes.
		/// </summary>
		private void InitializeDbgItems()
		{
			dbgPanel = new PictureBox();
			txtBrush = new SolidBrush(ForeColor);
			bdPen = new Pen(ForeColor);
			bdPen.Alignment = PenAlignment.Inset;
			bdPen2 = new Pen(Color.DodgerBlue);
			bdPen2.Alignment = PenAlignment.Inset;
			rPen = new Pen(Color.Red);
			rPen.EndCap = LineCap.Triangle;
			rPen.Width = 2f;
			bPen = new Pen(Color.Blue);
			bPen.EndCap = LineCap.Triangle;
			bPen.Width = 2f;
			this.Controls.Add(dbgPanel);
		}

		/// <summary>
		/// With true, the overlay picture box stays in Controls and only the brush and pens are
		/// disposed; with false, the picture box is removed and disposed as well.
		/// </summary>
		private void DisposeDbgItems(bool dispose)
		{
			if (!dispose)
			{
				if (dbgPanel != null && this.Controls != null)
				{
					this.Controls.Remove(dbgPanel);
				}
				DisposeDisposable(dbgPanel);
				dbgPanel = null;
			}
			DisposeDisposable(txtBrush);
			txtBrush = null;
			DisposeDisposable(bdPen);
			bdPen = null;
			DisposeDisposable(bdPen2);
			bdPen2 = null;
			DisposeDisposable(rPen);
			rPen = null;
			DisposeDisposable(bPen);
			bPen = null;
		}

		private void DisposeDisposable(IDisposable item)
		{
			if (item != null)
			{
				item.Dispose();
			}
		}

		/// <summary>
		/// Draws a snapshot of the layout into a fresh bitmap the size of the control. The panes
		/// draw themselves starting from the top-left pane, and the body bounds get a purple
		/// outline. The overlay is then shown above everything. It does nothing while the bay has
		/// no panes.
		/// </summary>
		internal void DoPaintDbg()
		{
			if (TopLeftPane != null)
			{
				if (dbgPanel == null)
				{
					InitializeDbgItems();
				}
				dbgPanel.Bounds = this.ClientRectangle;
				// A fresh bitmap is allocated on every call.
				Bitmap bmp = new Bitmap(this.Width, this.Height);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(BackColor);
					TopLeftPane.DoPaintOn(0, g, txtBrush, bdPen, bdPen2, rPen, bPen);
					Rectangle bodyBounds = GetBodyBounds();
					using (Pen bodyPen = new Pen(Color.Purple))
					{
						g.DrawRectangle(bodyPen, bodyBounds);
					}
				}
				dbgPanel.Image = bmp;
				dbgPanel.BringToFront();
				dbgPanel.Visible = true;
			}
		}

		internal void DoShowDbg()
		{
			if (TopLeftPane != null && dbgPanel != null)
			{
				dbgPanel.BringToFront();
				dbgPanel.Visible = true;
			}
		}

		internal void HideDbgPanel()
		{
			if (dbgPanel != null)
			{
				dbgPanel.Visible = false;
			}
		}

		/// <summary>
		/// An empty update block. It triggers one engine layout and a full invalidation with redraw
		/// off in between.
		/// </summary>
		private void DoUpdate()
		{
			BeginUpdate();
			EndUpdate();
		}

		/// <summary>
		/// Same, with the repaint optional.
		/// </summary>
		internal void DoUpdate(bool raiseInvalidate)
		{
			BeginUpdate();
			EndUpdate(raiseInvalidate, true);
		}

		/// <summary>
		/// Only the outermost call turns painting off. Every call suspends layout once, and the
		/// matching EndUpdate resumes it once.
		/// </summary>
		public override void BeginUpdate()
		{
			if (_updateCount++ == 0)
			{
				SendMessageA(this.Handle, WM_SETREDRAW, 0u, 0u);
			}
			this.SuspendLayout();
		}

		/// <summary>
		/// Public end of a block: runs the layout and invalidates the children too.
		/// </summary>
		public override void EndUpdate()
		{
			EndUpdate(true, true);
		}

		/// <summary>
		/// Throws when called with no open block. While nested blocks remain, it only resumes
		/// layout. At depth zero it runs the engine if asked, resumes layout, re-enables painting,
		/// and invalidates the bay and its children if asked. Example: Begin, Begin, End leaves
		/// depth 1 with painting still off; the next End repaints.
		/// </summary>
		internal void EndUpdate(bool doInvalidate, bool doLayout)
		{
			if (_updateCount == 0)
			{
				throw new InvalidOperationException("BeginUpdate,EndUpdate‚Í“¯‚¶‰ñ\u0090”‚¾‚¯ŒÄ‚Ñ\u008Fo‚·•K—v‚ª‚\u00A0‚è‚Ü‚·\u0081B");
			}
			if (--_updateCount == 0)
			{
				if (doLayout)
				{
					_le.Layout(this, EmptyLayout);
				}
				this.ResumeLayout(false);
				SendMessageA(this.Handle, WM_SETREDRAW, 1u, 0u);
				if (doInvalidate)
				{
					this.Invalidate(true);
				}
			}
			else
			{
				this.ResumeLayout(false);
			}
		}

		/// <summary>
		/// Like the other overload, but it always invalidates, and only the given rectangle with
		/// its children.
		/// </summary>
		internal void EndUpdate(bool doLayout, Rectangle invalidateRect)
		{
			if (_updateCount == 0)
			{
				throw new InvalidOperationException("BeginUpdate,EndUpdate‚Í“¯‚¶‰ñ\u0090”‚¾‚¯ŒÄ‚Ñ\u008Fo‚·•K—v‚ª‚\u00A0‚è‚Ü‚·\u0081B");
			}
			if (--_updateCount == 0)
			{
				if (doLayout)
				{
					_le.Layout(this, EmptyLayout);
				}
				this.ResumeLayout(false);
				SendMessageA(this.Handle, WM_SETREDRAW, 1u, 0u);
				this.Invalidate(invalidateRect, true);
			}
			else
			{
				this.ResumeLayout(false);
			}
		}

		/// <summary>
		/// Lets callers check whether the bay is inside an update block.
		/// </summary>
		[Browsable(false)]
		public override int UpdateDepth
		{
			get
			{
				return _updateCount;
			}
		}

		/// <summary>
		/// The value is copied to the panes when it differs from the stored value or from the base
		/// ForeColor, so setting the same value again still applies when ForeColor differs.
		/// </summary>
		[Description("Get/Set the color of the bar and automatic shown characters.\nAt the time, ForeColor is used for the tab title characters.")]
		[Category("SDFaceOther")]
		public override Color ForeColor2
		{
			get
			{
				return b_ForeColor2;
			}
			set
			{
				if (!b_ForeColor2.Equals(value) || !base.ForeColor.Equals(value))
				{
					b_ForeColor2 = value;
					foreach (AutoHideWindowPane pane in _items)
					{
						pane.ForeColor2 = value;
					}
					foreach (AutoHideWindowForm form in _items.Forms)
					{
						form.Pane.ForeColor2 = value;
					}
				}
			}
		}

		/// <summary>
		/// This setter and the appearance setters below store the value and copy it to every
		/// managed pane and to the pane of every floating form. Panes added later do not get it
		/// from here.
		/// </summary>
		[Category("SDFaceOther")]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.Font = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.Font = value;
				}
			}
		}

		/// <summary>
		/// Drop support is also switched on every helper button, so the drag handlers stop firing
		/// when it is off.
		/// </summary>
		[DefaultValue(true)]
		[Category("SDBehaviorDock")]
		public override bool AllowDrop
		{
			get
			{
				return base.AllowDrop;
			}
			set
			{
				base.AllowDrop = value;
				foreach (Button btn in _btnItems)
				{
					btn.AllowDrop = value;
				}
				foreach (Button btn in _btnItems2)
				{
					btn.AllowDrop = value;
				}
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AllowDrop = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.AllowDrop = value;
				}
			}
		}

		/// <summary>
		/// The helper buttons also take the color, since DragLeave and DockRequestHideHelper
		/// restore BackColor as their idle color. BarColor follows as well.
		/// </summary>
		[Category("SDFaceOther")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				foreach (Button btn in _btnItems)
				{
					btn.BackColor = value;
				}
				foreach (Button btn in _btnItems2)
				{
					btn.BackColor = value;
				}
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.BackColor = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.BackColor = value;
				}
				BarColor = value;
			}
		}

		[Category("SDFaceOther")]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.ForeColor = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.ForeColor = value;
				}
			}
		}

		/// <summary>
		/// Button colors also reach the helper buttons through ILinearGradientButton, which every
		/// helper button is expected to implement.
		/// </summary>
		[DefaultValue(typeof(Color), "WhiteSmoke")]
		[Description("Get/Set the button color (1).")]
		[Category("SDFaceButton")]
		public override Color ButtonColor1
		{
			get
			{
				return b_ButtonColor1;
			}
			set
			{
				b_ButtonColor1 = value;
				foreach (Button btn in _btnItems)
				{
					(btn as ILinearGradientButton).ColorFace1 = value;
				}
				foreach (Button btn in _btnItems2)
				{
					(btn as ILinearGradientButton).ColorFace1 = value;
				}
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.ButtonColor1 = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.ButtonColor1 = value;
				}
			}
		}

		[Description("Get/Set the button color (2).")]
		[Category("SDFaceButton")]
		[DefaultValue(typeof(Color), "DarkSlateBlue")]
		public override Color ButtonColor2
		{
			get
			{
				return b_ButtonColor2;
			}
			set
			{
				b_ButtonColor2 = value;
				foreach (Button btn in _btnItems)
				{
					(btn as ILinearGradientButton).ColorFace2 = value;
				}
				foreach (Button btn in _btnItems2)
				{
					(btn as ILinearGradientButton).ColorFace2 = value;
				}
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.ButtonColor2 = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.ButtonColor2 = value;
				}
			}
		}

		/// <summary>
		/// Also used as the flat border color of the helper buttons.
		/// </summary>
		[Description("ƒ{Get/Set the button shadow color.")]
		[Category("SDFaceButton")]
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		public override Color ButtonColorShadow
		{
			get
			{
				return b_ButtonColorShadow;
			}
			set
			{
				b_ButtonColorShadow = value;
				foreach (Button btn in _btnItems)
				{
					(btn as ILinearGradientButton).ColorShadow = value;
					btn.FlatAppearance.BorderColor = value;
				}
				foreach (Button btn in _btnItems2)
				{
					(btn as ILinearGradientButton).ColorShadow = value;
					btn.FlatAppearance.BorderColor = value;
				}
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.ButtonColorShadow = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.ButtonColorShadow = value;
				}
			}
		}

		/// <summary>
		/// On the helper buttons, the shadow is a half-pixel offset when enabled and zero when
		/// disabled.
		/// </summary>
		[Category("SDFaceButton")]
		[Description("Get/Set the button shadowing usage.")]
		[DefaultValue(true)]
		public override bool ButtonShowShadow
		{
			get
			{
				return b_ButtonShowShadow;
			}
			set
			{
				b_ButtonShowShadow = value;
				SizeF depth = new SizeF(0f, 0f);
				if (value)
				{
					depth.Width = 0.5f;
					depth.Height = 0.5f;
				}
				foreach (Button btn in _btnItems)
				{
					(btn as ILinearGradientButton).ShadowDepth = depth;
				}
				foreach (Button btn in _btnItems2)
				{
					(btn as ILinearGradientButton).ShadowDepth = depth;
				}
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.ButtonShowShadow = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.ButtonShowShadow = value;
				}
			}
		}

		[DefaultValue(typeof(LinearGradientMode), "ForwardDiagonal")]
		[Category("SDFaceButton")]
		[Description("Get/Set the button gradient mode.")]
		public override LinearGradientMode ButtonGradientMode
		{
			get
			{
				return b_ButtonGradientMode;
			}
			set
			{
				b_ButtonGradientMode = value;
				foreach (Button btn in _btnItems)
				{
					(btn as ILinearGradientButton).GradientMode = value;
				}
				foreach (Button btn in _btnItems2)
				{
					(btn as ILinearGradientButton).GradientMode = value;
				}
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.ButtonGradientMode = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.ButtonGradientMode = value;
				}
			}
		}

		[DefaultValue(typeof(Padding), "5,2,5,2")]
		[Category("SDFaceTab")]
		[Description("Get/Set the tab padding.")]
		public override Padding TabPadding
		{
			get
			{
				return b_TabPadding;
			}
			set
			{
				b_TabPadding = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.TabPadding = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.TabPadding = value;
				}
			}
		}

		/// <summary>
		/// Values below 1 become 0, values from 1 to 9 become 10, and larger values pass through.
		/// Examples: -3 gives 0, 5 gives 10, 120 gives 120.
		/// </summary>
		[DefaultValue(0)]
		[Category("SDFaceTab")]
		[Description("Get/Set the maximum width (in pixel) for the tab title.")]
		public override int TabTitleMaxWidth
		{
			get
			{
				return b_TabTitleMaxWidth;
			}
			set
			{
				int width;
				if (value < 1)
				{
					width = 0;
				}
				else if (value < 10)
				{
					width = 10;
				}
				else
				{
					width = value;
				}
				b_TabTitleMaxWidth = width;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.TabTitleMaxWidth = width;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.TabTitleMaxWidth = width;
				}
			}
		}

		[DefaultValue(typeof(AutoHideWindowDirection), "Top")]
		[Description("Get/Set the direction of the tab title.")]
		[Category("SDFaceTab")]
		public override AutoHideWindowDirection TabAlignment
		{
			get
			{
				return b_TabAlignment;
			}
			set
			{
				b_TabAlignment = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.TabAlignment = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.TabAlignment = value;
				}
			}
		}

		[Category("SDFaceTab")]
		[Description("Get/Set the border color of tabs.")]
		[DefaultValue(typeof(Color), "ControlDark")]
		public override Color TabLineColor
		{
			get
			{
				return b_TabLineColor;
			}
			set
			{
				b_TabLineColor = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.TabLineColor = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.TabLineColor = value;
				}
			}
		}

		/// <summary>
		/// Also recomputes the helper highlight color as a half blend with the current BackColor.
		/// Changing BackColor later does not redo that blend.
		/// </summary>
		[Description("Get/Set the border color of activated tab.")]
		[DefaultValue(typeof(Color), "HotTrack")]
		[Category("SDFaceTab")]
		public override Color TabActiveColor
		{
			get
			{
				return b_TabActiveColor;
			}
			set
			{
				b_TabActiveColor = value;
				_activeColorDum = AutoHideWindowDummyForm.MargeColor(value, BackColor, 0.5);
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.TabActiveColor = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.TabActiveColor = value;
				}
			}
		}

		/// <summary>
		/// While the bay is hidden, the value is applied directly on every set. While it is
		/// visible, it is applied only on a change, inside one update block, so the panes relayout
		/// and repaint once.
		/// </summary>
		[Category("SDBehaviorTab")]
		[Description("Get/Set the single panel style (automatically changed to the normal panel or not).")]
		[DefaultValue(true)]
		public override bool UseSinglePanelStyle
		{
			get
			{
				return b_UseSinglePanelStyle;
			}
			set
			{
				if (!this.Visible)
				{
					b_UseSinglePanelStyle = value;
					foreach (AutoHideWindowPane pane in _items)
					{
						pane.UseSinglePanelStyle = value;
					}
					foreach (AutoHideWindowForm form in _items.Forms)
					{
						form.Pane.UseSinglePanelStyle = value;
					}
				}
				else if (b_UseSinglePanelStyle != value)
				{
					BeginUpdate();
					b_UseSinglePanelStyle = value;
					foreach (AutoHideWindowPane pane in _items)
					{
						pane.UseSinglePanelStyle = value;
					}
					foreach (AutoHideWindowForm form in _items.Forms)
					{
						form.Pane.UseSinglePanelStyle = value;
					}
					EndUpdate();
				}
			}
		}

		[Description("Get/Set the toolchip usage.")]
		[Category("SDBehaviorOther")]
		[DefaultValue(true)]
		public override bool UseToolTip
		{
			get
			{
				return b_UseToolTip;
			}
			set
			{
				b_UseToolTip = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.UseToolTip = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.UseToolTip = value;
				}
			}
		}

		[Description("Get/Set the toolbar usage.  The parent control must be DockingBay.")]
		[DefaultValue(true)]
		[Category("SDBehaviorBar")]
		public override bool UseBar
		{
			get
			{
				return b_UseBar;
			}
			set
			{
				b_UseBar = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.UseBar = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.UseBar = value;
				}
			}
		}

		/// <summary>
		/// Panes are updated only when the color changes.
		/// </summary>
		[Category("SDFaceBar")]
		[Description("Get/Set the background color for the toolbar.")]
		public override Color BarColor
		{
			get
			{
				return b_BarColor;
			}
			set
			{
				if (!b_BarColor.Equals(value))
				{
					b_BarColor = value;
					foreach (AutoHideWindowPane pane in _items)
					{
						pane.BarColor = value;
					}
					foreach (AutoHideWindowForm form in _items.Forms)
					{
						form.Pane.BarColor = value;
					}
				}
				else
				{
					b_BarColor = value;
				}
			}
		}

		[Description("Get/Set the gradient color usage for the toolbar shown to top of the control.\nNOTE: ButtonColor1 and ButtonColor2 are used for gradation.")]
		[Category("SDFaceBar")]
		public override bool UseGradientBar
		{
			get
			{
				return b_useGradientBar;
			}
			set
			{
				b_useGradientBar = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.UseGradientBar = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.UseGradientBar = value;
				}
			}
		}

		/// <summary>
		/// Applies a professional color table in one update block: gradient bar, both button
		/// colors, the shadow from the dark separator, the tab border from the tool strip border,
		/// and the active tab from the check background.
		/// </summary>
		public static void SetToolStripAppearance(AutoHideWindowBay bay, ProfessionalColorTable table)
		{
			bay.BeginUpdate();
			bay.UseGradientBar = true;
			bay.ButtonColor1 = table.ToolStripGradientBegin;
			bay.ButtonColor2 = table.ToolStripGradientEnd;
			bay.ButtonColorShadow = table.SeparatorDark;
			bay.TabLineColor = table.ToolStripBorder;
			bay.TabActiveColor = table.CheckBackground;
			bay.EndUpdate();
		}

		[Category("SDBehaviorAutoShow")]
		[DefaultValue(false)]
		[Description("Get/Set automatic show during mounse hovering even if this tab has been hidden to the corners.")]
		public override bool AlwaysHoverAutoShow
		{
			get
			{
				return b_UseAutoShowOnMouseHover;
			}
			set
			{
				b_UseAutoShowOnMouseHover = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AlwaysHoverAutoShow = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.AlwaysHoverAutoShow = value;
				}
			}
		}

		[Description("Get/Set the delay time to close the automatic show after mouse pointer goes out.")]
		[DefaultValue(500)]
		[Category("SDBehaviorAutoShow")]
		public override int AutoShowInterval
		{
			get
			{
				return b_AutoShowInterval;
			}
			set
			{
				b_AutoShowInterval = value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AutoShowInterval = value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.Pane.AutoShowInterval = value;
				}
			}
		}

		/// <summary>
		/// Each "All" event adds the handler to the bay's own event and to the matching event of
		/// every pane and floating form that exists at that moment; panes or forms added later do
		/// not get it from these accessors. Remove mirrors add.
		/// </summary>
		[Category("SDEvent")]
		[Description("Add/Remove BeforeCloseTabPage handlers on AutoHideWindowPane and this Bay.")]
		public event BeforeCloseTabPageEventHandler BeforeCloseTabPageAll
		{
			add
			{
				e_beforeCloseTabPage += value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.BeforeCloseTabPage += value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.BeforeCloseTabPage += value;
				}
			}
			remove
			{
				e_beforeCloseTabPage -= value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.BeforeCloseTabPage -= value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.BeforeCloseTabPage -= value;
				}
			}
		}

		[Category("SDEvent")]
		[Description("Add/Remove AfterCloseTabPage handlers on AutoHideWindowPane and this Bay.")]
		public event AfterCloseTabPageEventHandler AfterCloseTabPageAll
		{
			add
			{
				e_afterCloseTabPage += value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AfterCloseTabPage += value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.AfterCloseTabPage += value;
				}
			}
			remove
			{
				e_afterCloseTabPage -= value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AfterCloseTabPage -= value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.AfterCloseTabPage -= value;
				}
			}
		}

		[Description("Add/Remove BeforeClosePane handlers on AutoHideWindowPane and this Bay.")]
		[Category("SDEvent")]
		public event CancelAndDisposeEventHandler BeforeClosePaneAll
		{
			add
			{
				e_beforeClosePane += value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.BeforeClosePane += value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.BeforeClosePane += value;
				}
			}
			remove
			{
				e_beforeClosePane -= value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.BeforeClosePane -= value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.BeforeClosePane -= value;
				}
			}
		}

		[Description("Add/Remove ChangedSelectedIndex handlers on AutoHideWindowPane and this Bay.")]
		[Category("SDEvent")]
		public event EventHandler ChangedSelectedIndexAll
		{
			add
			{
				e_changedSelectedIndex += value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.ChangedSelectedIndex += value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.ChangedSelectedIndex += value;
				}
			}
			remove
			{
				e_changedSelectedIndex -= value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.ChangedSelectedIndex -= value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.ChangedSelectedIndex -= value;
				}
			}
		}

		[Category("SDEvent")]
		[Description("Add/Remove AfterCreatePane handlers on AutoHideWindowPane and this Bay.")]
		public event ChangedPaneCompositionEventHandler AfterCreatePaneAll
		{
			add
			{
				e_afterCreatePane += value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AfterCreatePane += value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.AfterCreatePane += value;
				}
			}
			remove
			{
				e_afterCreatePane -= value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AfterCreatePane -= value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.AfterCreatePane -= value;
				}
			}
		}

		[Description("Add/Remove AfterMergedPane handlers on AutoHideWindowPane and this Bay.")]
		[Category("SDEvent")]
		public event ChangedPaneCompositionEventHandler AfterMergedPaneAll
		{
			add
			{
				e_afterMergedPane += value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AfterMergedPane += value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.AfterMergedPane += value;
				}
			}
			remove
			{
				e_afterMergedPane -= value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AfterMergedPane -= value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.AfterMergedPane -= value;
				}
			}
		}

		[Category("SDEvent")]
		[Description("Add/Remove AfterDockedPane handlers on AutoHideWindowPane and this Bay.")]
		public event ChangedPaneCompositionEventHandler AfterDockedPaneAll
		{
			add
			{
				e_afterDockedPane += value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AfterDockedPane += value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.AfterDockedPane += value;
				}
			}
			remove
			{
				e_afterDockedPane -= value;
				foreach (AutoHideWindowPane pane in _items)
				{
					pane.AfterDockedPane -= value;
				}
				foreach (AutoHideWindowForm form in _items.Forms)
				{
					form.AfterDockedPane -= value;
				}
			}
		}

		/// <summary>
		/// Keyboard events forwarded from floating forms through the Do methods below, with this
		/// bay as the sender.
		/// </summary>
		[Category("SDEvent")]
		[Description("Handling PreviewKeyDown method asserted on AutoHideWindowForm managed by this Bay.")]
		public event AutoHideWindowFormPreviewKeyDownEventHandler AutoHideWindowFormPreviewKeyDown;

		[Category("SDEvent")]
		[Description("Handling KeyPress method asserted on AutoHideWindowForm managed by this Bay.")]
		public event AutoHideWindowFormKeyPressEventHandler AutoHideWindowFormKeyPress;

		[Description("Handling KeyDown method asserted on AutoHideWindowForm managed by this Bay.")]
		[Category("SDEvent")]
		public event AutoHideWindowFormKeyEventHandler AutoHideWindowFormKeyDown;

		[Description("Handling KeyUp method asserted on AutoHideWindowForm managed by this Bay.")]
		[Category("SDEvent")]
		public event AutoHideWindowFormKeyEventHandler AutoHideWindowFormKeyUp;

		[Description("Handling ProcessDialogKey method asserted on AutoHideWindowForm managed by this Bay.")]
		[Category("SDEvent")]
		public event AutoHideWindowFormKeyEventHandler AutoHideWindowProcessDialogKey;

		[Category("SDEvent")]
		[Description("Handling ProcessCmdKey method asserted on AutoHideWindowForm managed by this Bay.")]
		public event AutoHideWindowFormKeyEventHandler AutoHideWindowProcessCmdKey;

		/// <summary>
		/// These raise the forwarded key events; each one does nothing when no handler is attached.
		/// </summary>
		internal void DoAutoHideWindowFormPreviewKeyDown(AutoHideWindowFormPreviewKeyDownEventArgs e)
		{
			if (AutoHideWindowFormPreviewKeyDown != null)
			{
				AutoHideWindowFormPreviewKeyDown(this, e);
			}
		}

		internal void DoAutoHideWindowFormKeyPress(AutoHideWindowFormKeyPressEventArgs e)
		{
			if (AutoHideWindowFormKeyPress != null)
			{
				AutoHideWindowFormKeyPress(this, e);
			}
		}

		internal void DoAutoHideWindowFormKeyDown(AutoHideWindowFormKeyEventArgs e)
		{
			if (AutoHideWindowFormKeyDown != null)
			{
				AutoHideWindowFormKeyDown(this, e);
			}
		}

		internal void DoAutoHideWindowFormKeyUp(AutoHideWindowFormKeyEventArgs e)
		{
			if (AutoHideWindowFormKeyUp != null)
			{
				AutoHideWindowFormKeyUp(this, e);
			}
		}

		internal void DoProcessDialogKey(AutoHideWindowFormKeyEventArgs e)
		{
			if (AutoHideWindowProcessDialogKey != null)
			{
				AutoHideWindowProcessDialogKey(this, e);
			}
		}

		internal void DoProcessCmdKey(AutoHideWindowFormKeyEventArgs e)
		{
			if (AutoHideWindowProcessCmdKey != null)
			{
				AutoHideWindowProcessCmdKey(this, e);
			}
		}

		/// <summary>
		/// Returns the managed pane that holds focus. When the host form is active, or no form is,
		/// it walks up from the active control to the bay and returns the first managed pane on the
		/// way. When a managed floating form is active, it returns that form's pane if the form has
		/// an active control. Otherwise it returns null.
		/// </summary>
		public AutoHideWindowPane GetActivePane()
		{
			Form activeForm = Form.ActiveForm;
			if (activeForm == null || object.Equals(activeForm, this.TopLevelControl))
			{
				Control ctrl = ActiveControl;
				if (ctrl == null)
				{
					return null;
				}
				do
				{
					AutoHideWindowPane pane = ctrl as AutoHideWindowPane;
					if (pane != null && _items.Contains(pane))
					{
						return pane;
					}
					ctrl = ctrl.Parent;
				} while (ctrl != null && !ctrl.Equals(this));
			}
			else if (activeForm is AutoHideWindowForm && _items.Forms.Contains(activeForm as AutoHideWindowForm))
			{
				if (activeForm.ActiveControl == null)
				{
					return null;
				}
				return (activeForm as AutoHideWindowForm).Pane;
			}
			return null;
		}

		/// <summary>
		/// Returns the selected tab of the active pane, or null.
		/// </summary>
		public AutoHideWindowTabPage GetActiveTabPage()
		{
			AutoHideWindowPane pane = GetActivePane();
			if (pane == null)
			{
				return null;
			}
			return pane.SelectedTab;
		}

		/// <summary>
		/// Hit-tests a screen point against the floating forms and the host form, newest first in
		/// the activation order kept by the form collection. A floating form matches by its bounds.
		/// The host entry tests hidden strips before docked panes. Returns null when nothing
		/// matches or the host form was never registered.
		/// </summary>
		public AutoHideWindowPane GetPaneFromScreenPoint(Point scrPoint)
		{
			List<Form> forms = _items.Forms.ItemsAll;
			for (int i = forms.Count - 1; i >= 0; i--)
			{
				Form form = forms[i];
				if (form is AutoHideWindowForm)
				{
					if (form.Bounds.Contains(scrPoint))
					{
						return (form as AutoHideWindowForm).Pane;
					}
				}
				else
				{
					Point cliPoint = this.PointToClient(scrPoint);
					// Hidden strips are tested first because they sit along the edges, outside the
					// docked body.
					foreach (AutoHideWindowPane pane in _items.Hiding.Keys)
					{
						if (pane.Bounds.Contains(cliPoint))
						{
							return pane;
						}
					}
					foreach (AutoHideWindowPane pane in _items)
					{
						if (pane.HideStatus == AutoHideWindowHideStatus.None && pane.Bounds.Contains(cliPoint))
						{
							return pane;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Converts to screen coordinates so that floating forms are tested too.
		/// </summary>
		public AutoHideWindowPane GetPaneFromClientPoint(Point cliPoint)
		{
			return GetPaneFromScreenPoint(this.PointToScreen(cliPoint));
		}

		public AutoHideWindowTabPage GetTabPageFromScreenPoint(Point scrPoint)
		{
			AutoHideWindowPane pane = GetPaneFromScreenPoint(scrPoint);
			if (pane != null)
			{
				return pane.SelectedTab;
			}
			return null;
		}

		public AutoHideWindowTabPage GetTabPageFromClientPoint(Point cliPoint)
		{
			return GetTabPageFromScreenPoint(this.PointToScreen(cliPoint));
		}

		/// <summary>
		/// Opens the configuration visible.
		/// </summary>
		public bool LoadFrom(AutoHideWindowBayConfig conf)
		{
			return LoadFrom(conf, true);
		}

		/// <summary>
		/// Rebuilds the whole layout from a configuration. Floating panes are pulled back, the
		/// panes are reused or created so that there is one per config entry, each pane is loaded
		/// and placed in the bay, on an edge or in a new form, and then the panes are rescaled to
		/// the real size. Panes left empty and their tab pages are reported through the config's
		/// trash lists. Floating forms are finally clamped to their screen and shown. A config with
		/// errors returns false and changes nothing.
		/// </summary>
		public bool LoadFrom(AutoHideWindowBayConfig conf, bool visible)
		{
			if (conf.HasError)
			{
				return false;
			}
			BeginUpdate();
			base.InitalizeMainProperties(conf);
			DockSplitWidth = conf.DockSplitWidth;
			DockInsertMaxRate = conf.DockInsertMaxRate;
			AllowRemoveFiller = conf.AllowRemoveFiller;
			CanMergeWithoutHelper = conf.CanMergeWithoutHelper;
			UseIWin32Window = conf.UseIWin32Window;
			// One pane per config entry, plus one for the main pane.
			int paneCount = conf.Panes.Count + 1;
			int formCount = _items.Forms.Count;
			// The count is read first and the loop always takes index 0, because each Remove
			// shortens the list.
			for (int i = 0; i < formCount; i++)
			{
				AutoHideWindowForm form = _items.Forms[0];
				_items.Forms.Remove(form);
				AutoHideWindowPane formPane = form.Pane;
				form.DoDisposeAutoHideWindowPane = false;
				form.Controls.Remove(formPane);
				_items.Add(formPane, true);
				form.Close();
			}
			// The main pane is moved to index 0 so that it receives the MainPane config entry.
			AutoHideWindowPane mainPane = _mainPane;
			_items.Remove(mainPane, true);
			List<AutoHideWindowPane> panes = new List<AutoHideWindowPane>();
			List<AutoHideWindowPane> trash = new List<AutoHideWindowPane>();
			panes.Add(mainPane);
			panes.AddRange(_items);
			// Creates extra panes when the config needs more than exist.
			for (int i = panes.Count; i < paneCount; i++)
			{
				panes.Add(new AutoHideWindowPane(this));
			}
			// Clear takes every pane out of Controls; the first paneCount are then re-added in
			// order, so the config indices match positions in the collection.
			_items.Clear();
			for (int i = 0; i < paneCount; i++)
			{
				_items.Add(panes[i], true);
			}
			// Panes beyond the config's count are kept out and reported as trash.
			for (int i = paneCount; i < panes.Count; i++)
			{
				trash.Add(panes[i]);
			}
			// Hiding maps, forms and top-left are reset; the pane list stays.
			_items.ClearHidingAndForms();
			int topLeftIndex = conf.TopLeftIndex;
			Rectangle bodyRect = conf.ClientRectangle;
			for (int i = 0; i < paneCount; i++)
			{
				// Entry 0 is the main pane's config; entry i comes from Panes[i - 1].
				AutoHideWindowPaneConfig paneConf = i > 0 ? conf.Panes[i - 1] : conf.MainPane;
				AutoHideWindowPane pane = panes[i];
				pane.LoadFrom(paneConf, this);
				pane.DockRect = paneConf.DockRect;
				if (paneConf.PaneLocation == AutoHideWindowPaneLocation.InBay)
				{
					// Neighbor indices refer to collection positions, and -1 means no link. A link
					// can point to a pane whose own config has not been loaded yet.
					AutoHideWindowPane root = paneConf.RootIndex > -1 ? _items[paneConf.RootIndex] : null;
					AutoHideWindowPane right = paneConf.RightPaneIndex > -1 ? _items[paneConf.RightPaneIndex] : null;
					AutoHideWindowPane bottom = paneConf.BottomPaneIndex > -1 ? _items[paneConf.BottomPaneIndex] : null;
					if (i == topLeftIndex)
					{
						_items.SetTopLeftItem(pane, true);
						pane.DockRect = paneConf.DockRect;
					}
					pane.DockRoot = root;
					pane.DockPaneRight = right;
					pane.DockPaneBottom = bottom;
					pane.DockPaneLastDirection = paneConf.LastChildDirection;
					pane.DockRootDirection = paneConf.RootDirection;
					pane.Bounds = pane.DockRect;
				}
				else if (paneConf.PaneLocation == AutoHideWindowPaneLocation.Hiding)
				{
					// This overload does not detach from the dock tree, because the links are
					// built from config here.
					_items.AddHiding(pane, paneConf.HideDirection, true);
					pane.SetHideStatus(AutoHideWindowHideStatus.Hiding, paneConf.HideDirection);
					pane.HideLastSize = paneConf.LastHideSize;
					pane.Bounds = pane.DockRect;
					// Each hidden strip is cut from the config's client rectangle on its side.
					// Example: client (0,0,400,300) with a 24-pixel top strip gives
					// (0,24,400,276).
					switch (paneConf.HideDirection)
					{
						case AutoHideWindowDirection.Top:
							bodyRect.Y += paneConf.DockRect.Height;
							bodyRect.Height -= paneConf.DockRect.Height;
							break;
						case AutoHideWindowDirection.Left:
							bodyRect.X += paneConf.DockRect.Width;
							bodyRect.Width -= paneConf.DockRect.Width;
							break;
						case AutoHideWindowDirection.Bottom:
							bodyRect.Height -= paneConf.DockRect.Height;
							break;
						case AutoHideWindowDirection.Right:
							bodyRect.Width -= paneConf.DockRect.Width;
							break;
					}
				}
				else if (paneConf.PaneLocation == AutoHideWindowPaneLocation.InForm)
				{
					// A floating pane leaves the bay. A form is created only when the pane has tab
					// pages.
					_items.Remove(pane, true);
					pane.Bounds = paneConf.DockRect;
					if (pane.TabPages.Count > 0)
					{
						AutoHideWindowForm form = new AutoHideWindowForm(pane);
						form.StartPosition = FormStartPosition.Manual;
						form.Location = this.PointToScreen(paneConf.FormLocation);
						form.RootBay = this;
					}
				}
			}
			_items.Forms.SetOwnerForm(this);
			// The config's body rectangle becomes the scaling base, and DoLayoutOnResize maps the
			// panes onto the real body.
			_le.SetBounds(bodyRect);
			_items.ResetBodyBounds();
			_le.DoLayoutOnResize();
			int itemCount = _items.Count;
			// Index 0, the main pane, is never trashed. Any other pane without tab pages is
			// removed from the layout.
			for (int i = 1; i < itemCount; i++)
			{
				if (panes[i].TabPages.Count == 0 && !_mainPane.Equals(panes[i]))
				{
					trash.Add(panes[i]);
					panes[i].RemoveThis();
				}
			}
			conf.TrashPanes.AddRange(trash);
			for (int i = 0; i < conf.AllPanes.Count; i++)
			{
				AutoHideWindowPaneConfig paneConf = conf.AllPanes[i];
				conf.TrashAllTabPages.AddRange(paneConf.TrashPages);
			}
			for (int i = 0; i < trash.Count; i++)
			{
				conf.TrashAllTabPages.AddRange(trash[i].TabPages);
			}
			Form topForm = this.TopLevelControl as Form;
			for (int i = 0; i < _items.Forms.Count; i++)
			{
				// Each floating form is kept on the screen it mostly occupies, at its current
				// size.
				Rectangle screenRect = Screen.GetBounds(_items.Forms[i]);
				ResetRect(screenRect, _items.Forms[i]);
				AutoHideWindowForm form = _items.Forms[i];
				if (_useIWin32Window)
				{
					if (visible)
					{
						form.Show((IWin32Window)this, false);
					}
					else
					{
						// Showing at zero opacity and then hiding creates the form window without
						// it ever appearing on screen.
						form.Opacity = 0d;
						form.Show((IWin32Window)this, false);
						form.Visible = false;
						form.Opacity = 1d;
					}
				}
				else if (visible)
				{
					if (topForm != null)
					{
						form.Icon = topForm.Icon;
					}
					form.Show();
				}
				else
				{
					form.Opacity = 0d;
					if (topForm != null)
					{
						form.Icon = topForm.Icon;
					}
					form.Show();
					form.Visible = false;
					form.Opacity = 1d;
				}
			}
			EndUpdate();
			return true;
		}

		/// <summary>
		/// Ignores forms this bay does not manage. An owned form is shown with this bay as owner;
		/// otherwise it is shown unowned with the host's icon.
		/// </summary>
		public void ShowForm(AutoHideWindowForm fm)
		{
			if (!_items.Forms.Contains(fm))
			{
				return;
			}
			if (_useIWin32Window)
			{
				fm.Show((IWin32Window)this, false);
				return;
			}
			Form topForm = this.TopLevelControl as Form;
			if (topForm != null)
			{
				fm.Icon = topForm.Icon;
			}
			fm.Show();
		}

		/// <summary>
		/// Moves a form so that its top-left lies inside the screen and pulls it back from the
		/// right or bottom edge as far as its size allows. Example: screen 0 to 1920, form left
		/// 1800 and width 300 (right 2100). The new left is max(0, 1800 - 2100 + 1920) = 1620.
		/// </summary>
		private void ResetRect(Rectangle scrRect, Form fm)
		{
			Rectangle bounds = fm.Bounds;
			int top = bounds.Top;
			int left = bounds.Left;
			if (scrRect.Left > left)
			{
				left = scrRect.Left;
			}
			else if (scrRect.Right < bounds.Right)
			{
				left = Math.Max(scrRect.Left, left - bounds.Right + scrRect.Right);
			}
			if (scrRect.Top > top)
			{
				top = scrRect.Top;
			}
			else if (scrRect.Bottom < bounds.Bottom)
			{
				top = Math.Max(scrRect.Top, top - bounds.Bottom + scrRect.Bottom);
			}
			fm.Location = new Point(left, top);
		}

		/// <summary>
		/// The helper lists, dock items and drawing tools are released whatever the disposing flag,
		/// before the component container and the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			DisposeButtons();
			DisposeDockItems();
			DisposeDbgItems(true);
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the nine helper buttons: cross buttons 24x24, top and bottom edge buttons 64x24,
		/// left and right edge buttons 24x64. The sizes drive the placement in CalcHelperLocation.
		/// Adding them to Controls runs OnControlAdded while _suspendBringToFront is still true.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnHelpB = new ButtonPin();
			this.btnHelpL = new ButtonPin();
			this.btnHelpR = new ButtonPin();
			this.btnHelpC = new ButtonPin();
			this.btnHelpT = new ButtonPin();
			this.btnHelpB2 = new ButtonPin();
			this.btnHelpL2 = new ButtonPin();
			this.btnHelpR2 = new ButtonPin();
			this.btnHelpT2 = new ButtonPin();
			this.SuspendLayout();
			// 
			// btnHelpB
			// 
			this.btnHelpB.BodyType = ButtonPin.PinBodyType.Fill;
			this.btnHelpB.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpB.Direction = ButtonPin.PinDirection.Bottom;
			this.btnHelpB.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpB.Location = new System.Drawing.Point(0, 0);
			this.btnHelpB.Name = "btnHelpB";
			this.btnHelpB.ReverseTop = true;
			this.btnHelpB.Size = new System.Drawing.Size(24, 24);
			this.btnHelpB.TabStop = false;
			this.btnHelpB.TopType = ButtonPin.PinTopType.Triangle;
			this.btnHelpB.UseVisualStyleBackColor = false;
			// 
			// btnHelpL
			// 
			this.btnHelpL.BodyType = ButtonPin.PinBodyType.Fill;
			this.btnHelpL.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpL.Direction = ButtonPin.PinDirection.Left;
			this.btnHelpL.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpL.Location = new System.Drawing.Point(0, 0);
			this.btnHelpL.Name = "btnHelpL";
			this.btnHelpL.ReverseTop = true;
			this.btnHelpL.Size = new System.Drawing.Size(24, 24);
			this.btnHelpL.TabStop = false;
			this.btnHelpL.TopType = ButtonPin.PinTopType.Triangle;
			this.btnHelpL.UseVisualStyleBackColor = false;
			// 
			// btnHelpR
			// 
			this.btnHelpR.BodyType = ButtonPin.PinBodyType.Fill;
			this.btnHelpR.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpR.Direction = ButtonPin.PinDirection.Right;
			this.btnHelpR.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpR.Location = new System.Drawing.Point(0, 0);
			this.btnHelpR.Name = "btnHelpR";
			this.btnHelpR.ReverseTop = true;
			this.btnHelpR.Size = new System.Drawing.Size(24, 24);
			this.btnHelpR.TabStop = false;
			this.btnHelpR.TopType = ButtonPin.PinTopType.Triangle;
			this.btnHelpR.UseVisualStyleBackColor = false;
			// 
			// btnHelpC
			// 
			this.btnHelpC.BodyType = ButtonPin.PinBodyType.None;
			this.btnHelpC.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpC.Direction = ButtonPin.PinDirection.Bottom;
			this.btnHelpC.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpC.Location = new System.Drawing.Point(0, 0);
			this.btnHelpC.Name = "btnHelpC";
			this.btnHelpC.Size = new System.Drawing.Size(24, 24);
			this.btnHelpC.TabStop = false;
			this.btnHelpC.TopType = ButtonPin.PinTopType.Rectangle;
			this.btnHelpC.UseVisualStyleBackColor = false;
			// 
			// btnHelpT
			// 
			this.btnHelpT.BodyType = ButtonPin.PinBodyType.Fill;
			this.btnHelpT.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpT.Direction = ButtonPin.PinDirection.Top;
			this.btnHelpT.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpT.Location = new System.Drawing.Point(0, 0);
			this.btnHelpT.Name = "btnHelpT";
			this.btnHelpT.ReverseTop = true;
			this.btnHelpT.Size = new System.Drawing.Size(24, 24);
			this.btnHelpT.TabStop = false;
			this.btnHelpT.TopType = ButtonPin.PinTopType.Triangle;
			this.btnHelpT.UseVisualStyleBackColor = false;
			// 
			// btnHelpB2
			// 
			this.btnHelpB2.BodyType = ButtonPin.PinBodyType.Fill;
			this.btnHelpB2.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpB2.Direction = ButtonPin.PinDirection.Bottom;
			this.btnHelpB2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpB2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpB2.Location = new System.Drawing.Point(0, 0);
			this.btnHelpB2.Name = "btnHelpB2";
			this.btnHelpB2.ReverseTop = true;
			this.btnHelpB2.Size = new System.Drawing.Size(64, 24);
			this.btnHelpB2.TabStop = false;
			this.btnHelpB2.TopType = ButtonPin.PinTopType.Triangle;
			this.btnHelpB2.UseVisualStyleBackColor = false;
			// 
			// btnHelpL2
			// 
			this.btnHelpL2.BodyType = ButtonPin.PinBodyType.Fill;
			this.btnHelpL2.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpL2.Direction = ButtonPin.PinDirection.Left;
			this.btnHelpL2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpL2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpL2.Location = new System.Drawing.Point(0, 0);
			this.btnHelpL2.Name = "btnHelpL2";
			this.btnHelpL2.ReverseTop = true;
			this.btnHelpL2.Size = new System.Drawing.Size(24, 64);
			this.btnHelpL2.TabStop = false;
			this.btnHelpL2.TopType = ButtonPin.PinTopType.Triangle;
			this.btnHelpL2.UseVisualStyleBackColor = false;
			// 
			// btnHelpR2
			// 
			this.btnHelpR2.BodyType = ButtonPin.PinBodyType.Fill;
			this.btnHelpR2.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpR2.Direction = ButtonPin.PinDirection.Right;
			this.btnHelpR2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpR2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpR2.Location = new System.Drawing.Point(0, 0);
			this.btnHelpR2.Name = "btnHelpR2";
			this.btnHelpR2.ReverseTop = true;
			this.btnHelpR2.Size = new System.Drawing.Size(24, 64);
			this.btnHelpR2.TabStop = false;
			this.btnHelpR2.TopType = ButtonPin.PinTopType.Triangle;
			this.btnHelpR2.UseVisualStyleBackColor = false;
			// 
			// btnHelpT2
			// 
			this.btnHelpT2.BodyType = ButtonPin.PinBodyType.Fill;
			this.btnHelpT2.ColorFace2 = System.Drawing.Color.DarkSlateBlue;
			this.btnHelpT2.Direction = ButtonPin.PinDirection.Top;
			this.btnHelpT2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.btnHelpT2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelpT2.Location = new System.Drawing.Point(0, 0);
			this.btnHelpT2.Name = "btnHelpT2";
			this.btnHelpT2.ReverseTop = true;
			this.btnHelpT2.Size = new System.Drawing.Size(64, 24);
			this.btnHelpT2.TabStop = false;
			this.btnHelpT2.TopType = ButtonPin.PinTopType.Triangle;
			this.btnHelpT2.UseVisualStyleBackColor = false;
			// 
			// AutoHideWindowBay
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.btnHelpB);
			this.Controls.Add(this.btnHelpL);
			this.Controls.Add(this.btnHelpR);
			this.Controls.Add(this.btnHelpC);
			this.Controls.Add(this.btnHelpT);
			this.Controls.Add(this.btnHelpB2);
			this.Controls.Add(this.btnHelpL2);
			this.Controls.Add(this.btnHelpR2);
			this.Controls.Add(this.btnHelpT2);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Rescales the pane rectangles in proportion whenever the body rectangle changes. It
		/// remembers the body rectangle the current bounds correspond to, and it also serves hide,
		/// unhide and dock operations that map panes from one rectangle into another.
		/// </summary>
		internal class AutoHideWindowBayLayoutEngine : LayoutEngine
		{

			private AutoHideWindowBay _bay;
			/// <summary>
			/// Scaling base: the body rectangle that the current pane bounds were laid out for.
			/// </summary>
			private Rectangle _lastBounds;
			/// <summary>
			/// Guards against reentrant Layout calls while a pass is running.
			/// </summary>
			private bool _nowLayout;

			public AutoHideWindowBayLayoutEngine(AutoHideWindowBay bay)
			{
				this._bay = bay;
				this._lastBounds = _bay.ClientRectangle;
			}

			/// <summary>
			/// Only drops the bay reference; later calls on this instance would fail.
			/// </summary>
			public void Dispose()
			{
				this._bay = null;
			}

			/// <summary>
			/// Resets the scaling base after an operation that has already placed the panes itself.
			/// </summary>
			internal void SetBounds(Rectangle rect)
            {
				this._lastBounds = rect;
            }

			/// <summary>
			/// Until a valid base exists, the first pass with a sized bay only records the body
			/// bounds. Later passes rescale the panes. It always returns false, so the parent is
			/// never asked to lay out again.
			/// </summary>
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				if (_nowLayout)
                {
					return false;
                }
				this._nowLayout = true;
				if (_lastBounds.Width > 0 && _lastBounds.Height > 0)
				{
                    this._bay.SuspendLayout();
                    DoLayoutOnResize();
                    this._bay.ResumeLayout(false);
				}
				else if (_bay.Width > 0 && _bay.Height > 0)
				{
					this._lastBounds = this._bay.GetBodyBounds();
				}
				_nowLayout = false;
				return false;

            }

			/// <summary>
			/// Scales docked panes by the ratio of the new body size to the base, relative to the
			/// new body origin, and snaps hidden panes back to their edge strips. Example: base 400
			/// wide and new body 800 wide, coeX = 2; a pane from 100 to 200 moves to 200 to 400.
			/// Only a size change triggers it; an empty body or the same size returns at once.
			/// </summary>
			internal void DoLayoutOnResize()
            {
                Rectangle prop = _lastBounds;
				Rectangle pro2 = _bay.GetBodyBounds();

				if (pro2.Width == 0 || pro2.Height == 0)
                {
					return;
                }
				if (pro2.Width == prop.Width && pro2.Height == prop.Height)
				{
					return;
				}
				int ox = pro2.X;
				int oy = pro2.Y;
				double coeX = (double)pro2.Width / (double)prop.Width;
				double coeY = (double)pro2.Height / (double)prop.Height;
				// A single pane is placed at (0,0) with the body's size.
				if (_bay.Panes.Count == 1)
				{
					((AutoHideWindowPane)_bay.Panes[0]).Bounds = new Rectangle(new Point(0, 0), pro2.Size);
					((AutoHideWindowPane)_bay.Panes[0]).DockRect = ((AutoHideWindowPane)_bay.Panes[0]).Bounds;
				}
				else
                {
					for (int i = 0; i < _bay.Panes.Count; i++)
					{
						AutoHideWindowPane pane = _bay.Panes[i];
						if (pane.HideStatus == AutoHideWindowHideStatus.None)
						{
							// Adding 0.5 before the cast rounds each scaled edge; scaling edges
							// rather than sizes keeps neighboring panes sharing the same
							// coordinates.
							int la = (int)((double)(pane.Left - ox) * coeX + 0.5) + ox;
							int ut = (int)((double)(pane.Top - oy) * coeY + 0.5) + oy;
							int ri = (int)((double)(pane.Right - ox) * coeX + 0.5) + ox;
							int bt = (int)((double)(pane.Bottom - oy) * coeY + 0.5) + oy;
							pane.Bounds = Rectangle.FromLTRB(la, ut, ri, bt);
							pane.DockRect = pane.Bounds;
						}
						else
						{
							// Any status other than None is set back to Hiding, then the strip is
							// recomputed: top and bottom strips span the body width, left and
							// right strips the full client height.
							pane.SetHideStatus(AutoHideWindowHideStatus.Hiding);
							switch (pane.HideDirection)
							{
								case AutoHideWindowDirection.Top:
									{
										Rectangle r1 = new Rectangle(pro2.X, 0, pro2.Width, pane.HidingHeight);
										if (!r1.Equals(pane.Bounds))
										{
											pane.Bounds = r1;
										}
										pane.DockRect = r1;
									}
									break;
								case AutoHideWindowDirection.Left:
									{
										Rectangle r2 = new Rectangle(0, 0, pane.HidingWidth, this._bay.ClientRectangle.Height);
										if (!r2.Equals(pane.Bounds))
										{
											pane.Bounds = r2;
										}
										pane.DockRect = r2;
									}
									break;
								case AutoHideWindowDirection.Bottom:
									{
										int newH = pane.HidingHeight;
										Rectangle r3 = new Rectangle(pro2.X, this._bay.ClientRectangle.Height - newH, pro2.Width, newH);
										if (!r3.Equals(pane.Bounds))
										{
											pane.Bounds = r3;
										}
										pane.DockRect = r3;
									}
									break;
								case AutoHideWindowDirection.Right:
									{
										int newW = pane.HidingWidth;
										Rectangle r2 = new Rectangle(this._bay.ClientRectangle.Width - newW, 0, newW, this._bay.ClientRectangle.Height);
										if (!r2.Equals(pane.Bounds))
										{
											pane.Bounds = r2;
										}
										pane.DockRect = r2;
									}
									break;
							}
						}
					}
				}
				// The new body becomes the base for the next resize.
				this._lastBounds = pro2;
			}

			/// <summary>
			/// Maps docked panes from lastBounds into newBounds, both position and size, and places
			/// the hidden strips. With ishiding, top and bottom strips span the new bounds;
			/// otherwise they span the old ones. Example: last (0,0,400,300) and new
			/// (0,24,400,276), coeY = 0.92; a pane top of 150 becomes 138 + 24 = 162.
			/// </summary>
			internal bool DoLayoutDummyResize(Rectangle newBounds, Rectangle lastBounds, bool ishiding)
			{

				int ox = lastBounds.X;
				int oy = lastBounds.Y;
				int nx = newBounds.X;
				int ny = newBounds.Y;
				// Returns false without changes when the old width or the new height is zero.
				if (lastBounds.Width == 0 || newBounds.Height == 0)
				{
					return false;
				}
                this._bay.SuspendLayout();
				double coeX = (double)newBounds.Width / (double)lastBounds.Width;
				double coeY = (double)newBounds.Height / (double)lastBounds.Height;
				for (int i = 0; i < _bay.Panes.Count; i++)
				{
					AutoHideWindowPane pane = _bay.Panes[i];
					if (pane.HideStatus == AutoHideWindowHideStatus.None)
					{
						int la = (int)((double)(pane.Left - ox) * coeX + 0.5) + nx;
						int ut = (int)((double)(pane.Top - oy) * coeY + 0.5) + ny;
						int ri = (int)((double)(pane.Right - ox) * coeX + 0.5) + nx;
						int bt = (int)((double)(pane.Bottom - oy) * coeY + 0.5) + ny;
						pane.Bounds = Rectangle.FromLTRB(la, ut, ri, bt);
						pane.DockRect = pane.Bounds;
					}
					else
					{
						pane.SetHideStatus(AutoHideWindowHideStatus.Hiding);
						switch (pane.HideDirection)
						{
							case AutoHideWindowDirection.Top:
								{
									if (ishiding)
									{
										Rectangle r1 = new Rectangle(newBounds.X, 0, newBounds.Width, pane.HidingHeight);
										if (!r1.Equals(pane.Bounds))
										{
											pane.Bounds = r1;
										}
										pane.DockRect = r1;
									}
									else
									{
										Rectangle r2 = new Rectangle(lastBounds.X, 0, lastBounds.Width, pane.HidingHeight);
										if (!r2.Equals(pane.Bounds))
										{
											pane.Bounds = r2;
										}
										pane.DockRect = r2;
									}
								}
								break;
							case AutoHideWindowDirection.Left:
								{
									Rectangle r3 = new Rectangle(0, 0, pane.HidingWidth, this._bay.ClientRectangle.Height);
									if (!r3.Equals(pane.Bounds))
									{
										pane.Bounds = r3;
									}
									pane.DockRect = r3;
								}
								break;
							case AutoHideWindowDirection.Bottom:
								{
									if (ishiding)
									{
										int newH = pane.HidingHeight;
										Rectangle r4 = new Rectangle(newBounds.X, this._bay.ClientRectangle.Height - newH, newBounds.Width, newH);
										if (!r4.Equals(pane.Bounds))
										{
											pane.Bounds = r4;
										}
										pane.DockRect = r4;
									}
									else
									{
										int lstH = pane.HidingHeight;
										Rectangle r5 = new Rectangle(lastBounds.X, this._bay.ClientRectangle.Height - lstH, lastBounds.Width, lstH);
										if (!r5.Equals(pane.Bounds))
										{
											pane.Bounds = r5;
										}
										pane.DockRect = r5;
									}
								}
								break;
							case AutoHideWindowDirection.Right:
								{
									int newW = pane.HidingWidth;
									Rectangle r6 = new Rectangle(this._bay.ClientRectangle.Width - newW, 0, newW, this._bay.ClientRectangle.Height);
									if (!r6.Equals(pane.Bounds))
									{
										pane.Bounds = r6;
									}
									pane.DockRect = r6;
								}
								break;
						}
					}
				}
                _bay.ResumeLayout(false);
				return true;
			}
		   

			/// <summary>
			/// After a pane is docked along an edge, it walks every pair of docked panes, sorted
			/// along the docking axis, and moves the edge where one pane overlaps the next to the
			/// midpoint between them. Minimum sizes are kept as far as possible. For Top and Left,
			/// bottoms or rights are first clamped to bounds. Every visited pair is written back,
			/// whether or not it changed.
			/// </summary>
			internal bool DoLayoutAdjust(Rectangle bounds, bool ishiding, AutoHideWindowDirection dire)
			{
				List<AutoHideWindowPane> tolist = new List<AutoHideWindowPane>();
				int i = 0;
				int j = 0;
				int right = bounds.Right;
				int bottom = bounds.Bottom;
               
                for (i = 0; i < this._bay.Panes.Count; i++)
				{
					tolist.Add(this._bay.Panes[i] as AutoHideWindowPane);
				}
                _bay.SuspendLayout();
				
				switch (dire)
				{
					case AutoHideWindowDirection.Top:
						// Largest bottom first. Example: i from 180 to 300 and j from 0 to 200
						// overlap. The midpoint is (180 + 200) / 2 = 190, so i becomes 190 to 300
						// and j becomes 0 to 190.
						tolist.Sort((AutoHideWindowPane x, AutoHideWindowPane y) => y.Bottom - x.Bottom);
						for (i = 0; i < this._bay.Panes.Count; i++)
						{
							if (tolist[i].HideStatus == AutoHideWindowHideStatus.None)
							{
								for (j = i + 1; j < tolist.Count; j++)
								{
									if (tolist[j].HideStatus == AutoHideWindowHideStatus.None)
									{
										int my = 0;
										int topi = tolist[i].Top;
										int topj = tolist[j].Top;
										int lefti = tolist[i].Left;
										int leftj = tolist[j].Left;
										int bottomi = tolist[i].Bottom;
										int bottomj = tolist[j].Bottom;
										int righti = tolist[i].Right;
										int rightj = tolist[j].Right;
										// A bottom past bounds is clamped. If that leaves the pane
										// under its minimum height, the top moves up instead.
										if (bottom < bottomi)
										{
											bottomi = bottom;
											if (bottomi - topi < tolist[i].MinimumSize.Height)
											{
												topi = bottomi - tolist[i].MinimumSize.Height;
											}
										}
										if (bottom < bottomj)
										{
											bottomj = bottom;
											if (bottomj - topj < tolist[j].MinimumSize.Height)
											{
												topj = bottomj - tolist[j].MinimumSize.Height;
											}
										}

										if (topi < bottomj && bottomi > bottomj)
										{
											if (topi != topj || bottomi != bottomj)
											{
												my = (int)((double)(topi + bottomj) / 2);
												// The shared edge is kept at least tolist[j]'s
												// minimum height above i's bottom.
												if (bottomi - my < tolist[j].MinimumSize.Height)
												{
													my = bottomi - tolist[j].MinimumSize.Height;
												}
												topi = my;
												bottomj = my;
												if (bottomj - topj < tolist[i].MinimumSize.Height)
												{
													topj = bottomj - tolist[i].MinimumSize.Height;
												}
											}
										}
										tolist[i].Bounds = Rectangle.FromLTRB(lefti, topi, righti, bottomi);
										tolist[i].DockRect = tolist[i].Bounds;
										tolist[j].Bounds = Rectangle.FromLTRB(leftj, topj, rightj, bottomj);
										tolist[j].DockRect = tolist[j].Bounds;
									}
								}
							}
						}
						break;
					case AutoHideWindowDirection.Bottom:
						// Smallest top first. Example: i from 0 to 120 and j from 100 to 300
						// overlap. The midpoint is (120 + 100) / 2 = 110, so i becomes 0 to 110
						// and j becomes 110 to 300.
						tolist.Sort((AutoHideWindowPane x, AutoHideWindowPane y) => x.Top - y.Top);
						for (i = 0; i < tolist.Count; i++)
						{
							if (tolist[i].HideStatus == AutoHideWindowHideStatus.None)
							{
								for (j = i + 1; j < tolist.Count; j++)
								{
									if (tolist[j].HideStatus == AutoHideWindowHideStatus.None)
									{
										int my = 0;
										int topi = tolist[i].Top;
										int topj = tolist[j].Top;
										int lefti = tolist[i].Left;
										int leftj = tolist[j].Left;
										int bottomi = tolist[i].Bottom;
										int bottomj = tolist[j].Bottom;
										int righti = tolist[i].Right;
										int rightj = tolist[j].Right;
										if (bottomi > topj && topi < bottomj)
										{
											if (topi != topj || bottomi != bottomj)
											{
												// The shared edge stays at least i's minimum height
												// below its top, and j grows downward if needed for
												// its own minimum.
												my = (int)((double)(bottomi + topj) / 2);
												if (my - topi < tolist[i].MinimumSize.Height)
												{
													my = topi + tolist[i].MinimumSize.Height;
												}
												bottomi = my;
												topj = my;
												if (bottomj - topj < tolist[j].MinimumSize.Height)
												{
													bottomj = topj + tolist[j].MinimumSize.Height;
												}
											}
										}
										tolist[i].Bounds = Rectangle.FromLTRB(lefti, topi, righti, bottomi);
										tolist[i].DockRect = tolist[i].Bounds;
										tolist[j].Bounds = Rectangle.FromLTRB(leftj, topj, rightj, bottomj);
										tolist[j].DockRect = tolist[j].Bounds;
									}
								}
							}
						}
						break;
					// The horizontal mirror of Top: largest right first, with rights clamped to
					// bounds.
					case AutoHideWindowDirection.Left:
						tolist.Sort((AutoHideWindowPane x, AutoHideWindowPane y) => y.Right - x.Right);
						for (i = 0; i < tolist.Count; i++)
						{
							if (tolist[i].HideStatus == AutoHideWindowHideStatus.None)
							{
								for (j = i + 1; j < tolist.Count; j++)
								{
									if (tolist[j].HideStatus == AutoHideWindowHideStatus.None)
									{
										int mx = 0;
										int topi = tolist[i].Top;
										int topj = tolist[j].Top;
										int lefti = tolist[i].Left;
										int leftj = tolist[j].Left;
										int bottomi = tolist[i].Bottom;
										int bottomj = tolist[j].Bottom;
										int righti = tolist[i].Right;
										int rightj = tolist[j].Right;
										if (right < righti)
										{
											righti = right;
											if (righti - lefti < tolist[i].MinimumSize.Width)
											{
												lefti = righti - tolist[i].MinimumSize.Width;
											}
										}
										if (right < rightj)
										{
											rightj = right;
											if (rightj - leftj < tolist[j].MinimumSize.Width)
											{
												leftj = rightj - tolist[j].MinimumSize.Width;
											}
										}

										if (lefti < rightj && righti > rightj)
										{
											if (lefti != leftj || righti != rightj)
											{
												mx = (int)((double)(lefti + rightj) / 2);
												if (righti - mx < tolist[j].MinimumSize.Width)
												{
													mx = righti - tolist[j].MinimumSize.Width;
												}
												lefti = mx;
												rightj = mx;
												if (rightj - leftj < tolist[i].MinimumSize.Width)
												{
													leftj = rightj - tolist[i].MinimumSize.Width;
												}
											}
										}
										tolist[i].Bounds = Rectangle.FromLTRB(lefti, topi, righti, bottomi);
										tolist[i].DockRect = tolist[i].Bounds;
										tolist[j].Bounds = Rectangle.FromLTRB(leftj, topj, rightj, bottomj);
										tolist[j].DockRect = tolist[j].Bounds;
									}
								}
							}
						}
						break;
					// The horizontal mirror of Bottom: smallest left first.
					case AutoHideWindowDirection.Right:
						tolist.Sort((AutoHideWindowPane x, AutoHideWindowPane y) => x.Left - y.Left);
						for (i = 0; i < tolist.Count; i++)
						{
							if (tolist[i].HideStatus == AutoHideWindowHideStatus.None)
							{
								for (j = i + 1; j < tolist.Count; j++)
								{
									if (tolist[j].HideStatus == AutoHideWindowHideStatus.None)
									{
										int mx = 0;
										int topi = tolist[i].Top;
										int topj = tolist[j].Top;
										int lefti = tolist[i].Left;
										int leftj = tolist[j].Left;
										int bottomi = tolist[i].Bottom;
										int bottomj = tolist[j].Bottom;
										int righti = tolist[i].Right;
										int rightj = tolist[j].Right;
										mx = 0;
										if (righti > leftj && lefti < rightj)
										{
											if (lefti != leftj || righti != rightj)
											{
												mx = (int)((double)(righti + leftj) / 2);
												if (mx - lefti < tolist[i].MinimumSize.Width)
												{
													mx = lefti + tolist[i].MinimumSize.Width;
												}
												righti = mx;
												leftj = mx;
												if (rightj - leftj < tolist[j].MinimumSize.Width)
												{
													rightj = leftj + tolist[j].MinimumSize.Width;
												}
											}
										}
										tolist[i].Bounds = Rectangle.FromLTRB(lefti, topi, righti, bottomi);
										tolist[i].DockRect = tolist[i].Bounds;
										tolist[j].Bounds = Rectangle.FromLTRB(leftj, topj, rightj, bottomj);
										tolist[j].DockRect = tolist[j].Bounds;
									}
								}
							}
						}
						break;
				}
                _bay.ResumeLayout(false);
				return true;
			}
		}


		/// <summary>
		/// Tracks the managed panes in order, whether docked or hidden, together with the top-left
		/// pane, the floating forms and a cached body rectangle. The two hiding dictionaries mirror
		/// each other, and at most one pane is hidden per edge. The last pane left docked is kept
		/// from hiding by clearing CanHide on the top-left pane.
		/// </summary>
		[Serializable]
		public sealed class AutoHideWindowPaneCollection : ICollection<AutoHideWindowPane>, IEnumerable<AutoHideWindowPane>, System.Collections.IEnumerable, IDisposable
		{
			/// <summary>
			/// The owning bay. The collection reads its size for the body bounds and adds panes to
			/// its Controls.
			/// </summary>
			private AutoHideWindowBay _owner;
			private List<AutoHideWindowPane> _items;
			private AutoHideWindowPane _topleft;
			/// <summary>
			/// Edge to hidden pane; AddHiding throws when an edge is already taken.
			/// </summary>
			private Dictionary<AutoHideWindowDirection, AutoHideWindowPane> _hiding;
			/// <summary>
			/// Hidden pane to edge; updated together with _hiding.
			/// </summary>
			private Dictionary<AutoHideWindowPane, AutoHideWindowDirection> _hidingRev;
			private AutoHideWindowFormCollection _forms;
			/// <summary>
			/// GetBodyBounds recomputes the cache only when this flag is false.
			/// </summary>
			private bool _bodyBoundsInited;
			private Rectangle _bodyBounds;

			/// <summary>
			/// Clears every list and map without disposing the panes.
			/// </summary>
			public void Dispose()
			{
				this._forms.Dispose();
				_hiding.Clear();
				_hidingRev.Clear();
				_topleft = null;
				_items.Clear();

				_owner = null;
			}

			public AutoHideWindowPaneCollection(AutoHideWindowBay owner)
			{
				this._owner = owner;
				this._items = new List<AutoHideWindowPane>();
				this._topleft = null;
				this._hiding = new Dictionary<AutoHideWindowDirection, AutoHideWindowPane>();
				this._hidingRev = new Dictionary<AutoHideWindowPane, AutoHideWindowDirection>();
				this._forms = new AutoHideWindowFormCollection(owner);
			}

			public AutoHideWindowPane TopLeftPane
			{
				get
				{
					return this._topleft;
				}
				internal set
				{
					this._topleft = value;
				}
			}

			public AutoHideWindowPane HidingPaneTop
			{
				get
				{
					if (_hiding.ContainsKey(AutoHideWindowDirection.Top))
					{
						return _hiding[AutoHideWindowDirection.Top];
					}
					return null;
				}
			}

			public AutoHideWindowPane HidingPaneLeft
			{
				get
				{
					if (_hiding.ContainsKey(AutoHideWindowDirection.Left))
					{
						return _hiding[AutoHideWindowDirection.Left];
					}
					return null;
				}
			}

			public AutoHideWindowPane HidingPaneBottom
			{
				get
				{
					if (_hiding.ContainsKey(AutoHideWindowDirection.Bottom))
					{
						return _hiding[AutoHideWindowDirection.Bottom];
					}
					return null;
				}
			}

			public AutoHideWindowPane HidingPaneRight
			{
				get
				{
					if (_hiding.ContainsKey(AutoHideWindowDirection.Right))
					{
						return _hiding[AutoHideWindowDirection.Right];
					}
					return null;
				}
			}

			/// <summary>
			/// Reverse map, whose keys enumerate the hidden panes.
			/// </summary>
			internal Dictionary<AutoHideWindowPane, AutoHideWindowDirection> Hiding
			{
				get
				{
					return _hidingRev;
				}
			}

			/// <summary>
			/// Returns the pane hidden on the edge, or null.
			/// </summary>
			public AutoHideWindowPane GetHidineg(AutoHideWindowDirection dire)
			{
				if (_hiding.ContainsKey(dire))
				{
					return _hiding[dire];
				}
				return null;
			}

			public int CountOfHiding
			{
				get
				{
					return _hiding.Count;
				}
			}

			internal bool ContainsHiding(AutoHideWindowDirection dire)
			{
				return _hiding.ContainsKey(dire);
			}

			/// <summary>
			/// True only when the pane is both registered as hidden and still in the list.
			/// </summary>
			internal bool IsHiding(AutoHideWindowPane pane)
			{
				return _hidingRev.ContainsKey(pane) && _items.Contains(pane);
			}

			internal bool ContainsHiding(AutoHideWindowPane pane)
			{
				return _hidingRev.ContainsKey(pane);
			}

			/// <summary>
			/// The dictionary indexer throws KeyNotFoundException for a pane that is not hidden.
			/// </summary>
			internal AutoHideWindowDirection GetHidingDirection(AutoHideWindowPane pane)
			{
				return _hidingRev[pane];
			}

			/// <summary>
			/// True for the top-left pane when every other managed pane is hidden.
			/// </summary>
			public bool IsPrimaryPane(AutoHideWindowPane pane)
			{
				if (pane == null)
				{
					return false;
				}
				if (pane.Equals(_topleft) && _items.Count == _hiding.Count + 1)
				{
					return true;
				}
				return false;
			}

			/// <summary>
			/// Calls BeginUpdate on every managed pane except removeItems and the panes hidden on
			/// the removeHiding edges. The exclusions are recomputed on each call, so
			/// EndUpdateAllItem must see the same hidden panes on those edges for the pairs to
			/// match.
			/// </summary>
			internal void BeginUpdateAllItem(AutoHideWindowDirection[] removeHiding, params AutoHideWindowPane[] removeItems)
			{
				List<AutoHideWindowPane> lst = new List<AutoHideWindowPane>(removeItems);
				for (int i = 0; i < removeHiding.Length; i++)
				{
					if (_hiding.ContainsKey(removeHiding[i]) && !lst.Contains(_hiding[removeHiding[i]]))
					{
						lst.Add(_hiding[removeHiding[i]]);
					}
				}
				for (int i = 0; i < _items.Count; i++)
				{
					if (lst.Contains(_items[i]))
					{
						continue;
					}
					_items[i].BeginUpdate();
				}
			}

			/// <summary>
			/// Counterpart of BeginUpdateAllItem, with the same exclusion rules.
			/// </summary>
			internal void EndUpdateAllItem(AutoHideWindowDirection[] removeHiding, params AutoHideWindowPane[] removeItems)
			{
				List<AutoHideWindowPane> lst = new List<AutoHideWindowPane>(removeItems);
				for (int i = 0; i < removeHiding.Length; i++)
				{
					if (_hiding.ContainsKey(removeHiding[i]) && !lst.Contains(_hiding[removeHiding[i]]))
					{
						lst.Add(_hiding[removeHiding[i]]);
					}
				}
				for (int i = 0; i < _items.Count; i++)
				{
					if (lst.Contains(_items[i]))
					{
						continue;
					}
					_items[i].EndUpdate();
				}
			}

			/// <summary>
			/// Hides a pane on an edge. DockRemoveThis detaches it from the dock tree, and each
			/// pane in the returned list moves to its DockRect. Then the links are cleared and both
			/// maps are filled. Throws when the edge is already occupied.
			/// </summary>
			internal void AddHiding(AutoHideWindowPane item, AutoHideWindowDirection dire)
			{
				if (_hiding.ContainsKey(dire))
				{
					throw new Exception("aleady exist hiding" + Enum.GetName(typeof(AutoHideWindowDirection), dire));
				}
                List<AutoHideWindowPane> list = item.DockRemoveThis();
                if (list != null)
                {
                    foreach (AutoHideWindowPane pane in list)
                    {
                        pane.Bounds = pane.DockRect;
                    }
                }
				item.DockRoot = null;
				item.DockPaneBottom = null;
				item.DockPaneRight = null;
				_hiding.Add(dire, item);
				_hidingRev.Add(item, dire);
				// When only the top-left pane is still docked, it can no longer be hidden.
				if (_items.Count == _hiding.Count + 1 && _topleft != null)
				{
					_topleft.CanHide = false;
				}
			}

            /// <summary>
            /// Loader variant that skips detaching, because the links come from configuration.
            /// </summary>
            internal void AddHiding(AutoHideWindowPane item, AutoHideWindowDirection dire,bool dummy)
            {
                if (_hiding.ContainsKey(dire))
                {
                    throw new Exception("aleady exist hiding" + Enum.GetName(typeof(AutoHideWindowDirection), dire));
                }
                item.DockRoot = null;
                item.DockPaneBottom = null;
                item.DockPaneRight = null;
                _hiding.Add(dire, item);
                _hidingRev.Add(item, dire);
                if (_items.Count == _hiding.Count + 1 && _topleft != null)
                {
                    _topleft.CanHide = false;
                }
            }

			/// <summary>
			/// Throws KeyNotFoundException for a pane that is not hidden. Afterwards the top-left
			/// pane can be hidden again.
			/// </summary>
			internal void RemoveFromHiding(AutoHideWindowPane item)
			{
				AutoHideWindowDirection prop = _hidingRev[item];
				_hiding.Remove(prop);
				_hidingRev.Remove(item);
				if (_topleft != null && !_topleft.CanHide)
					_topleft.CanHide = true;
			}

			internal void ResetBodyBounds()
			{
				this._bodyBoundsInited = false;
			}

			/// <summary>
			/// Always recomputes; the flag's value is not read.
			/// </summary>
			internal Rectangle GetBodyBounds(bool doreset)
			{
                this._bodyBoundsInited = false;
                return GetBodyBounds();
			}

			/// <summary>
			/// Owner size minus each hidden strip: top and left strips also move the origin.
			/// Example: owner 400x300 with a 24-pixel top strip and a 30-pixel left strip gives
			/// (30,24,370,276).
			/// </summary>
			internal Rectangle GetBodyBounds()
			{
				if (!this._bodyBoundsInited)
				{
					int x = 0;
					int y = 0;
					int w = _owner.Width;
					int h = _owner.Height;
					if (_hiding.ContainsKey(AutoHideWindowDirection.Top))
					{
						int md = _hiding[AutoHideWindowDirection.Top].HidingHeight;
						y += md;
						h -= md;
					}
					if (_hiding.ContainsKey(AutoHideWindowDirection.Left))
					{
						int md = _hiding[AutoHideWindowDirection.Left].HidingWidth;
						x += md;
						w -= md;
					}
					if (_hiding.ContainsKey(AutoHideWindowDirection.Bottom))
					{
						h -= _hiding[AutoHideWindowDirection.Bottom].HidingHeight;
					}
					if (_hiding.ContainsKey(AutoHideWindowDirection.Right))
					{
						w -= _hiding[AutoHideWindowDirection.Right].HidingWidth;
					}
					this._bodyBounds = new Rectangle(x, y, w, h);
					this._bodyBoundsInited = true;
				}
				return this._bodyBounds;
			}

			/// <summary>
			/// Adds the pane to the list and Controls only if missing, and makes it top-left. It
			/// can be hidden only if another docked pane was already present; a first pane cannot.
			/// </summary>
			internal void SetTopLeftItem(AutoHideWindowPane item, bool dummy)
			{
				item.CanHide = _items.Count > _hiding.Count;

				if (!_items.Contains(item))
                    _items.Add(item);
				_topleft = item;
                if (!_owner.Controls.Contains(item))
					_owner.Controls.Add(item);
			}

			/// <summary>
			/// Adds without a duplicate check and records the current bounds as DockRect.
			/// </summary>
			internal void SetTopLeftItem(AutoHideWindowPane item)
			{
				item.CanHide = _items.Count > _hiding.Count;
				_items.Add(item);
				_topleft = item;
				_topleft.DockRect = item.Bounds;
				_owner.Controls.Add(item);
			}

			/// <summary>
			/// Appends a pane with no docking links; callers set them. The pane and the top-left
			/// pane can be hidden when at least one docked pane existed before. Example: one docked
			/// and none hidden gives 1 &gt; 0, so both can hide.
			/// </summary>
			internal void Add(AutoHideWindowPane item, bool dummy)
			{
				bool flag = _items.Count > _hiding.Count;
				if (_topleft != null)
				{
					_topleft.CanHide = flag;
				}
				item.CanHide = flag;
				_items.Add(item);
				_owner.Controls.Add(item);
			}

			internal void Add(AutoHideWindowForm form)
			{
				_forms.Add(form);
			}

			internal void Remove(AutoHideWindowForm form)
			{
				_forms.Remove(form);
			}

			internal bool ContainsForm(AutoHideWindowForm form)
			{
				return _forms.Contains(form);
			}

			internal AutoHideWindowFormCollection Forms
			{
				get
				{
					return _forms;
				}
			}

			/// <summary>
			/// Root computes DockRects for itself and the inserted pane; both are applied with
			/// layout suspended, and the new pane is added to the list and Controls.
			/// </summary>
			public void Add(AutoHideWindowPane item, AutoHideWindowPane root, AutoHideWindowDirection align)
			{
				_owner.SuspendLayout();
				bool flag = _items.Count > _hiding.Count;
				if (_topleft != null)
				{
					_topleft.CanHide = flag;
				}

				root.DockInsertPane(item, align);
				item.SuspendLayout();
				item.Bounds = item.DockRect;
                item.ResumeLayout(false);
				root.SuspendLayout();
				root.Bounds = root.DockRect;
                root.ResumeLayout(false);
				item.CanHide = flag;
				_items.Add(item);
				_owner.Controls.Add(item);
				_owner.ResumeLayout(false);
			}

            /// <summary>
            /// Same as the public overload, for panes that are already children of the bay, so
            /// Controls is left alone.
            /// </summary>
            internal void Add(AutoHideWindowPane item, AutoHideWindowPane root, AutoHideWindowDirection align,bool dummy)
			{

				_owner.SuspendLayout();
				bool flag = _items.Count > _hiding.Count;
				if (_topleft != null)
				{
					_topleft.CanHide = flag;
				}

				root.DockInsertPane(item, align);
                item.SuspendLayout();
				item.Bounds = item.DockRect;
                item.ResumeLayout(false);
				root.SuspendLayout();
				root.Bounds = root.DockRect;
                root.ResumeLayout(false);
				item.CanHide = flag;
				_items.Add(item);
				_owner.ResumeLayout(false);
			}

			public void Add(AutoHideWindowPane item, AutoHideWindowDirection align)
			{
				Add(item, this._owner.TopLeftPane, align);
			}

			/// <summary>
			/// Defaults to below the top-left pane.
			/// </summary>
			public void Add(AutoHideWindowPane item)
			{
				Add(item, this._owner.TopLeftPane, AutoHideWindowDirection.Bottom);
			}

			/// <summary>
			/// Removes a managed pane and returns true; returns false when it is not managed. A
			/// docked pane is detached, and the neighbors in the returned list take their
			/// DockRects. If nothing docked remains, top-left becomes null; if one remains, it can
			/// no longer be hidden. A hidden pane is unhidden and removed through
			/// DoUnHideAndRemove.
			/// </summary>
			public bool Remove(AutoHideWindowPane item)
			{
				if (_items.Contains(item))
				{
					if (!_hidingRev.ContainsKey(item))
					{
                        this._owner.SuspendLayout();

                        List<AutoHideWindowPane> list = item.DockRemoveThis();
                        if (list != null)
                        {
                            foreach (AutoHideWindowPane pane in list)
                            {
                                pane.Bounds = pane.DockRect;
                            }
                        }
						_items.Remove(item);
						_owner.Controls.Remove(item);
						if (_items.Count == _hiding.Count)
						{
							_topleft = null;
						}
						else if (_topleft != null && _items.Count == _hiding.Count + 1)
						{
							_topleft.CanHide = false;
						}

                        _owner.ResumeLayout(false);
						return true;
					}
					else
					{
                        _owner.SuspendLayout();
                        DoUnHideAndRemove(item);
                        _owner.ResumeLayout(false);
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Takes the pane out of the list and Controls without touching links or hiding maps;
			/// the result is always false.
			/// </summary>
			internal bool Remove(AutoHideWindowPane item, bool dummy)
			{
				if (_items.Contains(item))
				{
					_items.Remove(item);
					_owner.Controls.Remove(item);
				}
				return false;
			}

			/// <summary>
			/// Resets hiding, forms and top-left while keeping the pane list, ready for LoadFrom to
			/// rebuild them.
			/// </summary>
			internal void ClearHidingAndForms()
			{
				_forms.Clear();
				_hiding.Clear();
				_hidingRev.Clear();
				_topleft = null;
			}

			/// <summary>
			/// Removes a hidden pane and gives its strip back to the body. The maps and the list
			/// are updated first, so GetBodyBounds(true) sees the larger body. The docked panes are
			/// rescaled into it, and for left or right strips the top and bottom strips grow by the
			/// freed width. The pane is detached from Controls without being disposed.
			/// </summary>
			internal void DoUnHideAndRemove(AutoHideWindowPane pane)
			{
				Rectangle bodyBounds = GetBodyBounds();
				int w = pane.HidingWidth;
				int h = pane.HidingHeight;
				pane.DockRoot = null;
				pane.DockPaneBottom = null;
				pane.DockPaneRight = null;
				AutoHideWindowDirection dre = _hidingRev[pane];
				_hidingRev.Remove(pane);
				_hiding.Remove(dre);
				_items.Remove(pane);
				switch (dre)
				{
					case AutoHideWindowDirection.Top:
						{
							Rectangle r1 = new Rectangle(bodyBounds.X, 0, bodyBounds.Width, bodyBounds.Height + h);
							_owner.BeginUpdate();
							_owner.DoLayoutDummyResize(r1, bodyBounds, true);
							pane.SetHideStatus(AutoHideWindowHideStatus.None);
							_owner.DoLayoutSetBounds(GetBodyBounds(true));
							_owner.Controls.Remove(pane);
							_owner.EndUpdate(true, false);
						}
						break;
					case AutoHideWindowDirection.Left:
						{
							Rectangle r2 = new Rectangle(0, bodyBounds.Y, bodyBounds.Width + w, bodyBounds.Height);
							_owner.BeginUpdate();
							_owner.DoLayoutDummyResize(r2, bodyBounds, false);
							if (HidingPaneTop != null)
							{
								AutoHideWindowPane tp = this.HidingPaneTop;
								tp.Left -= w;
								tp.Width += w;
							}
							if (HidingPaneBottom != null)
							{
								AutoHideWindowPane tp = this.HidingPaneBottom;
								tp.Left -= w;
								tp.Width += w;
							}
							pane.SetHideStatus(AutoHideWindowHideStatus.None);
							_owner.DoLayoutSetBounds(GetBodyBounds(true));
							_owner.Controls.Remove(pane);
							_owner.EndUpdate(true, false);
						}
						break;
					case AutoHideWindowDirection.Bottom:
						{
							Rectangle r3 = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width, bodyBounds.Height + h);
							_owner.BeginUpdate();
							_owner.DoLayoutDummyResize(r3, bodyBounds, true);
							pane.SetHideStatus(AutoHideWindowHideStatus.None);
							_owner.DoLayoutSetBounds(GetBodyBounds(true));
							_owner.Controls.Remove(pane);
							_owner.EndUpdate(true, false);
						}
						break;
					case AutoHideWindowDirection.Right:
						{
							Rectangle r2 = new Rectangle(bodyBounds.X, bodyBounds.Y, bodyBounds.Width + w, bodyBounds.Height);
							_owner.BeginUpdate();
							_owner.DoLayoutDummyResize(r2, bodyBounds, false);
							if (HidingPaneTop != null)
							{
								AutoHideWindowPane tp = this.HidingPaneTop;
								tp.Width += w;
							}
							if (HidingPaneBottom != null)
							{
								AutoHideWindowPane tp = this.HidingPaneBottom;
								tp.Width += w;
							}
							pane.SetHideStatus(AutoHideWindowHideStatus.None);
							_owner.DoLayoutSetBounds(GetBodyBounds(true));
							_owner.Controls.Remove(pane);
							_owner.EndUpdate(true, false);
						}
						break;

				}
			}

			/// <summary>
			/// Returns the first pane, in list order, whose top equals the body top, whose right is
			/// at most 10 pixels short of the body's right, and which has no right neighbor.
			/// Example: body right 400 accepts rights of 390 and above. Returns null when none
			/// matches.
			/// </summary>
			internal AutoHideWindowPane GetTopRight()
			{
				Rectangle rect = _owner.GetBodyBounds();
				foreach (AutoHideWindowPane item in _items)
				{
					if (rect.Top == item.Top
						&& rect.Right - 10 <= item.Right
						&& item.DockPaneRight == null)
					{
						return item;
					}
				}
				return null;
			}

			/// <summary>
			/// Same search for the bottom-left: left equals the body left, bottom within 10 pixels
			/// of the body bottom, no bottom neighbor.
			/// </summary>
			internal AutoHideWindowPane GetBottomLeft()
			{
				Rectangle rect = _owner.GetBodyBounds();
				foreach (AutoHideWindowPane item in _items)
				{
					if (rect.Bottom - 10 <= item.Bottom
						&& rect.Left == item.Left
						&& item.DockPaneBottom == null)
					{
						return item;
					}
				}
				return null;
			}

			/// <summary>
			/// Collects the panes on both sides of one edge of item for a splitter move. Inners
			/// share that edge on the same side; outers touch it from the other side. Only docked
			/// panes count. Bounds widens the edge span to cover all of them. The range values are
			/// the minimum GetMaxRangeSize of each group, and int.MaxValue when the group is empty.
			/// </summary>
			internal AutoHideWindowNeighbors GetNeighbor(AutoHideWindowPane item, AutoHideWindowDirection align)
			{
				List<AutoHideWindowPane> l1 = new List<AutoHideWindowPane>();
				List<AutoHideWindowPane> l2 = new List<AutoHideWindowPane>();
				Rectangle rect = item.Bounds;
				int iRange = int.MaxValue;
				int oRange = int.MaxValue;
				switch (align)
				{
					case AutoHideWindowDirection.Top:
						{
							int left = rect.Left;
							int right = rect.Right;
							for (int i = 0; i < _items.Count; i++)
							{
								if (_items[i].HideStatus == AutoHideWindowHideStatus.None)
								{
									// For Top, inners share item's top and outers end exactly at
									// it, which matches MoveSplitter shrinking the outers and
									// growing the inners upward.
									if (_items[i].Top == rect.Top)
									{
										l1.Add(_items[i]);
										iRange = Math.Min(AutoHideWindowPane.GetMaxRangeSize(_items[i], Orientation.Vertical), iRange);
										if (_items[i].Left < left)
											left = _items[i].Left;
										if (_items[i].Right > right)
											right = _items[i].Right;
									}
									else if (_items[i].Bottom == rect.Top)
									{
										l2.Add(_items[i]);
										oRange = Math.Min(AutoHideWindowPane.GetMaxRangeSize(_items[i], Orientation.Vertical), oRange);
										if (_items[i].Left < left)
											left = _items[i].Left;
										if (_items[i].Right > right)
											right = _items[i].Right;
									}
								}
							}
							rect.X = left;
							rect.Width = right - left;
						}
						break;
					case AutoHideWindowDirection.Left:
						{
							int top = rect.Top;
							int bottom = rect.Bottom;
							for (int i = 0; i < _items.Count; i++)
							{
								if (_items[i].HideStatus == AutoHideWindowHideStatus.None)
								{
									if (_items[i].Left == rect.Left)
									{
										l1.Add(_items[i]);
										iRange = Math.Min(AutoHideWindowPane.GetMaxRangeSize(_items[i], Orientation.Horizontal), iRange);
										if (_items[i].Top < top)
											top = _items[i].Top;
										if (_items[i].Bottom > bottom)
											bottom = _items[i].Bottom;
									}
									else if (_items[i].Right == rect.Left)
									{
										l2.Add(_items[i]);
										oRange = Math.Min(AutoHideWindowPane.GetMaxRangeSize(_items[i], Orientation.Horizontal), oRange);
										if (_items[i].Top < top)
											top = _items[i].Top;
										if (_items[i].Bottom > bottom)
											bottom = _items[i].Bottom;
									}
								}
							}
							rect.Y = top;
							rect.Height = bottom - top;
						}
						break;
					case AutoHideWindowDirection.Bottom:
						{
							int left = rect.Left;
							int right = rect.Right;
							for (int i = 0; i < _items.Count; i++)
							{
								if (_items[i].HideStatus == AutoHideWindowHideStatus.None)
								{
									if (_items[i].Bottom == rect.Bottom)
									{
										l1.Add(_items[i]);
										iRange = Math.Min(AutoHideWindowPane.GetMaxRangeSize(_items[i], Orientation.Vertical), iRange);
										if (_items[i].Left < left)
											left = _items[i].Left;
										if (_items[i].Right > right)
											right = _items[i].Right;
									}
									else if (_items[i].Top == rect.Bottom)
									{
										l2.Add(_items[i]);
										oRange = Math.Min(AutoHideWindowPane.GetMaxRangeSize(_items[i], Orientation.Vertical), oRange);
										if (_items[i].Left < left)
											left = _items[i].Left;
										if (_items[i].Right > right)
											right = _items[i].Right;
									}
								}
							}
							rect.X = left;
							rect.Width = right - left;
						}
						break;
					case AutoHideWindowDirection.Right:
						{
							int top = rect.Top;
							int bottom = rect.Bottom;
							for (int i = 0; i < _items.Count; i++)
							{
								if (_items[i].HideStatus == AutoHideWindowHideStatus.None)
								{
									if (_items[i].Right == rect.Right)
									{
										l1.Add(_items[i]);
										iRange = Math.Min(AutoHideWindowPane.GetMaxRangeSize(_items[i], Orientation.Horizontal), iRange);
										if (_items[i].Top < top)
											top = _items[i].Top;
										if (_items[i].Bottom > bottom)
											bottom = _items[i].Bottom;
									}
									else if (_items[i].Left == rect.Right)
									{
										l2.Add(_items[i]);
										oRange = Math.Min(AutoHideWindowPane.GetMaxRangeSize(_items[i], Orientation.Horizontal), oRange);
										if (_items[i].Top < top)
											top = _items[i].Top;
										if (_items[i].Bottom > bottom)
											bottom = _items[i].Bottom;
									}
								}
							}
							rect.Y = top;
							rect.Height = bottom - top;
						}
						break;
				}
				return new AutoHideWindowNeighbors(l1.ToArray(), l2.ToArray(), align) { Bounds = rect, InnerMaxRage = iRange, OuterMaxRange = oRange };
			}

			/// <summary>
			/// Returns -1 for null or for a pane that is not managed.
			/// </summary>
			public int IndexOf(AutoHideWindowPane item)
			{
				if (item == null || !_items.Contains(item))
				{
					return -1;
				}
				return _items.IndexOf(item);
			}

			/// <summary>
			/// An out-of-range index is ignored.
			/// </summary>
			public void RemoveAt(int index)
			{
				if (index > -1 && index < _items.Count)
				{
					AutoHideWindowPane pane = _items[index];
					Remove(pane);
				}
			}

			/// <summary>
			/// Looks the key up by control name in the owner's Controls and removes the match only
			/// if it is a pane.
			/// </summary>
			public void RemoveByKey(string key)
			{
				if (_owner.Controls.ContainsKey(key))
				{
					AutoHideWindowPane pane = _owner.Controls[key] as AutoHideWindowPane;
					if (pane != null)
					{
						Remove(pane);
					}
				}
			}

			public AutoHideWindowPane this[int index]
			{

				get
				{
					return _items[index];
				}
				set
				{
                }
			}

			/// <summary>
			/// Null when no child has that name or the child is not a pane.
			/// </summary>
			public AutoHideWindowPane this[string key]
			{
				get
				{
					return _owner.Controls[key] as AutoHideWindowPane;
				}
			}

			public bool ContainsKey(string key)
			{
				if (_owner.Controls.ContainsKey(key))
				{
					if (_owner.Controls[key] is AutoHideWindowPane)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Gives -1 also for a child pane that the collection does not manage.
			/// </summary>
			public int IndexOfKey(string key)
			{
				if (ContainsKey(key))
				{
					AutoHideWindowPane pane = _owner.Controls[key] as AutoHideWindowPane;
					return _items.IndexOf(pane);
				}
				return -1;
			}

			/// <summary>
			/// Takes every pane out of the owner's Controls and resets all state. Panes are not
			/// disposed and forms are not closed.
			/// </summary>
			public void Clear()
			{
				foreach (AutoHideWindowPane item in _items)
				{
					_owner.Controls.Remove(item);
				}
				_items.Clear();
				_topleft = null;
				_hiding.Clear();
				_hidingRev.Clear();
                _forms.Clear();

			}

			public bool Contains(AutoHideWindowPane item)
			{
				return _items.Contains(item);
			}

			public void CopyTo(AutoHideWindowPane[] array, int arrayIndex)
			{
				_items.CopyTo(array, arrayIndex);
			}

			public int Count
			{
				get
				{
					return _items.Count;
				}
			}

			public bool IsReadOnly
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// The list enumerator throws if panes are added or removed during enumeration.
			/// </summary>
			public IEnumerator<AutoHideWindowPane> GetEnumerator()
			{
				return _items.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return _items.GetEnumerator();
			}

		}

		/// <summary>
		/// Tracks the floating forms. _itemsAll also holds the host form and keeps all of them in
		/// activation order for hit testing.
		/// </summary>
		public sealed class AutoHideWindowFormCollection : IEnumerable<AutoHideWindowForm>, System.Collections.IEnumerable, IDisposable
		{
			/// <summary>
			/// Managed floating forms only; Count, Contains and enumeration use this list.
			/// </summary>
			private List<AutoHideWindowForm> _items;
			/// <summary>
			/// Floating forms plus the host form, reordered as windows are activated.
			/// </summary>
			private List<Form> _itemsAll;
			private AutoHideWindowBay _bay;
			/// <summary>
			/// True once a host top-level form has been found and hooked.
			/// </summary>
			private bool _setOwner;
			private bool _useIWin32Window;

            public AutoHideWindowFormCollection(AutoHideWindowBay owner)
			{
				this._items = new List<AutoHideWindowForm>();
				this._itemsAll = new List<Form>();
				_useIWin32Window = true;
				_bay = owner;
			}

			/// <summary>
			/// Read by OnLayout to keep retrying SetOwnerForm until a host form is found.
			/// </summary>
			internal bool SetOwner
			{
				get
				{
					return _setOwner;
				}
			}

			/// <summary>
			/// Unhooks and drops the first host entry found, then hooks the bay's current top-level
			/// form if it is a Form and appends it to _itemsAll.
			/// </summary>
			internal void SetOwnerForm(AutoHideWindowBay bay)
			{
				for (int i = 0; i < _itemsAll.Count; i++)
				{
					if (!(_itemsAll[i] is AutoHideWindowForm))
					{
						_itemsAll[i].Activated -= new EventHandler(AutoHideWindowFormCollection_Activated);
						_itemsAll.RemoveAt(i);
						break;
					}
				}
				if (bay.TopLevelControl is Form)
				{
					_setOwner = true;
					(bay.TopLevelControl as Form).Activated += new EventHandler(AutoHideWindowFormCollection_Activated);
					_itemsAll.Add(bay.TopLevelControl as Form);

				}
				else
				{
					_setOwner = false;
				}
			}

			/// <summary>
			/// In owned mode the host moves to the front of _itemsAll, so a hit test from the end
			/// reaches it last, since owned forms stay above their owner. In unowned mode it moves
			/// to the end like any activated window. Example: [F1, Host, F2] becomes [Host, F1, F2]
			/// in owned mode and [F1, F2, Host] otherwise.
			/// </summary>
			private void AutoHideWindowFormCollection_Activated(object sender, EventArgs e)
			{
				Form f = sender as Form;
				if (_useIWin32Window)
				{
					if (_itemsAll.Count > 0 && _itemsAll.IndexOf(f) > 0)
					{
						_itemsAll.Remove(f);
						_itemsAll.Insert(0, f);
					}
				}
				else
				{
					_itemsAll.Remove(f);
					_itemsAll.Add(f);
				}
			}

			internal List<Form> ItemsAll
			{
				get
				{
					return _itemsAll;
				}
			}

			/// <summary>
			/// Indexes floating forms only.
			/// </summary>
			public AutoHideWindowForm this[int index]
			{
				get
				{
					return _items[index];
				}
			}

			/// <summary>
			/// Switching on makes the host top-level form the Owner of every floating form;
			/// switching off clears the owners. If the host is active at that moment, it moves to
			/// the end of the hit-test order.
			/// </summary>
			[DefaultValue(true)]
			[Description("Get/Set the docking layer for AutoHideWindowForm on AutoHideWindowBay.")]
			[Category("SDBehaviorDock")]
			public bool UseIWin32Window
			{
				get
				{
					return _useIWin32Window;
				}
				set
				{
					if (_useIWin32Window != value)
					{
						_useIWin32Window = value;
						if (value)
						{
							foreach (AutoHideWindowForm item in _items)
							{
								item.Owner = _bay.TopLevelControl as Form;
							}
						}
						else
						{
							foreach (AutoHideWindowForm item in _items)
							{
								item.Owner = null;
							}

							if (Form.ActiveForm != null && object.Equals(Form.ActiveForm, _bay.TopLevelControl))
							{
								Form fm = _bay.TopLevelControl as Form;
								if (_itemsAll.Contains(fm))
								{
									_itemsAll.Remove(fm);
									_itemsAll.Add(fm);
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// A new form goes to the end, as if it had just been activated.
			/// </summary>
			internal void Add(AutoHideWindowForm item)
			{
				_itemsAll.Add(item);
				_items.Add(item);
				item.Activated += new EventHandler(item_Activated);
			}

			/// <summary>
			/// An activated floating form moves to the end of both lists, which makes it the first
			/// one hit-tested.
			/// </summary>
			private void item_Activated(object sender, EventArgs e)
			{
				AutoHideWindowForm item = sender as AutoHideWindowForm;
				_items.Remove(item);
				_itemsAll.Remove(item);
				_items.Add(item);
				_itemsAll.Add(item);
			}

			/// <summary>
			/// Unhooks every handler, the host's included, and empties both lists without closing
			/// any form.
			/// </summary>
			public void Clear()
			{
				foreach (AutoHideWindowForm form in _items)
				{
					form.Activated -= new EventHandler(item_Activated);
				}
				_items.Clear();
				int i = 0;
				for (i = 0; i < _itemsAll.Count; i++)
				{
					if (!(_itemsAll[i] is AutoHideWindowForm))
					{
						_itemsAll[i].Activated -= new EventHandler(AutoHideWindowFormCollection_Activated);
						break;
					}
				}
				_itemsAll.Clear();
			}

			public bool Contains(AutoHideWindowForm item)
			{
				return _items.Contains(item);
			}

			public int Count
			{
				get
				{
					return _items.Count;
				}
			}

			public bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			/// <summary>
			/// Unhooks and removes the form; the result says whether it was a managed floating
			/// form.
			/// </summary>
			internal bool Remove(AutoHideWindowForm item)
			{
				if (_items.Contains(item))
				{
					item.Activated -= new EventHandler(item_Activated);
				}
				_itemsAll.Remove(item);
				return _items.Remove(item);
			}

			public IEnumerator<AutoHideWindowForm> GetEnumerator()
			{
				return _items.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return _items.GetEnumerator();
			}

			/// <summary>
			/// The finalizer only clears the lists, the same as Dispose.
			/// </summary>
			~AutoHideWindowFormCollection()
			{
				this.Dispose();
			}

			public void Dispose()
			{
				_items.Clear();
				_itemsAll.Clear();
			}
		}

		public enum MergeCondition
		{
			Always,
			OnlyTabPage,
			OnlyPane,
			None
		}
	}
}
