/*
 * Lets a docked pane be resized by dragging its edges, and lets tab pages and panes be dropped
 * onto it to re-dock them. GetSplitType hit-tests the pane's border to pick a split kind. Mouse
 * move uses it to set the cursor. Mouse down builds an AutoHideWindowNeighbors set and a custom
 * bar cursor that confines the pointer. Mouse up then either resizes an auto-showing pane itself
 * through CommitSplitar or asks the bay to move a shared splitter, and DisposeCursor ends the
 * drag. The fields _neighbors, _cursor, _csrBmp, _cSpoint and _needToOverRideMethods carry the
 * drag state between these handlers. The drag-and-drop half shows the bay's docking helper
 * buttons, re-points them at this pane and passes drops to DoDockDropData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// AutoHideWindowのコンテンツウィンドウクラス
    /// </summary>
    //ISupportBeginUpdate -- 表示更新制限インターフェイス
    //IEnumerable<AutoHideWindowTabPage> --強く型が設定されたコレクション型
    public sealed partial class AutoHideWindowPane : AutoHideWindowBase, ISupportBeginUpdate, IEnumerable<AutoHideWindowTabPage>
    {
        /// <summary>
        /// Sets up the close button, the left and right pin buttons and the tab bar, then registers
        /// each one in both _subItems and Controls, in the same order. Layout is suspended around
        /// the whole setup so the four controls are added in one pass.
        /// </summary>
        private void InitializeSubComponent()
        {
            // Paired with ResumeLayout(false) at the end, so no layout runs while sizes and
            // children are still being set.
            this.SuspendLayout();

            // 
            // _buttonClose
            // 
            this._buttonClose.BackColor = System.Drawing.Color.Transparent;
            this._buttonClose.FlatAppearance.BorderSize = 0;
            this._buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonClose.Font = new System.Drawing.Font("ＭＳ ゴシック", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._buttonClose.Name = "_buttonClose";
            this._buttonClose.Size = new System.Drawing.Size(16, 16);
            this._buttonClose.Text2 = "×";
            this._buttonClose.UseVisualStyleBackColor = true;
            // 
            // _buttonL
            // 
            this._buttonL.BackColor = System.Drawing.Color.Transparent;
            this._buttonL.BodyType = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinBodyType.None;
            this._buttonL.Direction = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinDirection.Left;
            this._buttonL.FlatAppearance.BorderSize = 0;
            this._buttonL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonL.Name = "_buttonL";
            this._buttonL.Size = new System.Drawing.Size(16, 16);
            this._buttonL.TopType = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinTopType.TriangleDouble;
            this._buttonL.UseVisualStyleBackColor = true;
            // 
            // _buttonR
            // 
            this._buttonR.BackColor = System.Drawing.Color.Transparent;
            this._buttonR.BodyType = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinBodyType.None;
            this._buttonR.Direction = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinDirection.Right;
            this._buttonR.FlatAppearance.BorderSize = 0;
            this._buttonR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonR.Name = "_buttonR";
            this._buttonR.Size = new System.Drawing.Size(16, 16);
            this._buttonR.TopType = Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.ButtonPin.PinTopType.TriangleDouble;
            this._buttonR.UseVisualStyleBackColor = true;
            // 
            // _tabbar
            // 
            this._tabbar.BackColor = System.Drawing.Color.Transparent;
            this._tabbar.Name = "_tabbar";
            // 
            // AutoHideWindowPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // Each sub-control goes into _subItems as well as into Controls, so both collections
            // list the same four controls in the same order.
            _subItems.Add(this._buttonClose);
            _subItems.Add(this._buttonR);
            _subItems.Add(this._buttonL);
            _subItems.Add(this._tabbar);
            this.Controls.Add(this._buttonClose);
            this.Controls.Add(this._buttonR);
            this.Controls.Add(this._buttonL);
            this.Controls.Add(this._tabbar);
            this.Name = "TrashPanes";
            this.Size = new System.Drawing.Size(200, 200);
            // Passing false resumes layout without forcing one immediately.
            this.ResumeLayout(false);

        }

        private void InitializeComponent()
        {
        }

        private void InitializeSpliter()
        {
           
        }

        /// <summary>
        /// Ends any splitter drag in progress by releasing the pointer clip and freeing the custom
        /// cursor and its bitmap.
        /// </summary>
        private void ClearSpliter()
        {
            DisposeCursor();
        }

        /// <summary>
        /// Updates the cursor while the mouse moves. With no drag in progress it shows a split
        /// cursor over a draggable edge. During a drag it keeps re-applying the custom bar cursor,
        /// because other code may reset Cursor.Current.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A null _cursor means no splitter drag is active, so this branch only gives hover
            // feedback.
            if (this._cursor == null)
            {
                // Hover feedback needs a bay to hit-test against. It also needs _neighbors to be
                // null, so a drag that is being set up shows no hover cursor.
                if (this.DockParentBay != null
                    && this._neighbors == null)
                {
                    AutoHideWindowDirection dire = AutoHideWindowDirection.Top;
                    int type = this.GetSplitType(e.Location, out dire);
                    // Type 2 is a top or bottom edge (a horizontal bar, so HSplit) and type 1 is a
                    // left or right edge (VSplit). Negative types are outer edges that can be
                    // dragged only when CheckSplitable allows it.
                    if (type>1)
                    {
                        Cursor.Current = Cursors.HSplit;
                    }
                    else if(type>0)
                    {
                        Cursor.Current = Cursors.VSplit;
                    }
                    else if (type < -1)
                    {
                        // Outer edges (type -2 or -1) show a cursor only for an auto-showing pane,
                        // and only on the edge opposite its hide side. Elsewhere the cursor is
                        // left unchanged.
                        if (this.CheckSplitable(2, dire))
                        {
                            Cursor.Current = Cursors.HSplit;
                        }
                    }
                    else if(type<0)
                    {
                        if(CheckSplitable(1,dire))
                        {
                            Cursor.Current = Cursors.VSplit;
                        }
                    }
                }
            }
            else
            {
                // Re-sets the cursor only when it differs from the custom one, so it is not
                // assigned on every move.
                if (!Cursor.Current.Equals(_cursor))
                {
                    Cursor.Current = this._cursor;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Classifies a client point near the pane border. It returns 1 or 2 for an inner
        /// left/right or top/bottom edge shared with other panes, -1 or -2 for the same edges on
        /// the bay's outer boundary or on an auto-showing pane, and 0 elsewhere. The out parameter
        /// names the edge that was hit.
        /// </summary>
        internal int GetSplitType(Point cp, out AutoHideWindowDirection dire)
        {

            // A hidden pane has no draggable edge. The Left direction here is only a placeholder
            // that goes with the 0 result.
            if (this.HideStatus == AutoHideWindowHideStatus.Hiding)
            {
                dire = AutoHideWindowDirection.Left;
                return 0;
            }

            // An auto-showing pane gets a grab band twice as wide. For example, a DockSplitWidth
            // of 4 gives 8 pixels, so a point at X = 5 hits the left edge.
            bool shown = (this.HideStatus == AutoHideWindowHideStatus.AutoShowing);
            int pixel = DockParentBay.DockSplitWidth;
            if(shown)
            {
                pixel *= 2;
            }

            // The bay's body bounds tell an edge that sits flush with the bay boundary apart from
            // one that borders another pane.
            Rectangle rect = this.DockParentBay.GetBodyBounds();

            // Edges are tested in the order left, right, top, bottom, so in a corner the left or
            // right edge wins over top or bottom.
            if (cp.X <= pixel)
            {
                if (!shown)
                {
                    // A left edge counts as inner (1) when it is not flush with the body's left
                    // side, or when the pane is attached to a root on the left. Otherwise, or when
                    // the pane is auto-showing, it counts as outer (-1).
                    if (this.Left != rect.Left || (DockRoot != null && this.DockRootDirection == AutoHideWindowDirection.Left))
                    {
                        dire = AutoHideWindowDirection.Left;
                        return 1;
                    }
                }
                dire = AutoHideWindowDirection.Left;
                return -1;
            }
            // The right edge is inner when it is not flush with the body's right side or when a
            // pane lies to the right.
            if (cp.X >= this.Width - pixel)
            {
                if (!shown)
                {
                    // DockPaneRight being non-null makes even a flush right edge a shared
                    // splitter.
                    if (this.Right != rect.Right || DockPaneRight != null)
                    {
                        dire = AutoHideWindowDirection.Right;
                        return 1;
                    }
                }
                dire = AutoHideWindowDirection.Right;
                return -1;
            }
            if (cp.Y <= pixel)
            {
                if (!shown)
                {
                    if (this.Top != rect.Top || (DockRoot != null && this.DockRootDirection == AutoHideWindowDirection.Top))
                    {
                        dire = AutoHideWindowDirection.Top;
                        return 2;
                    }
                }
                dire = AutoHideWindowDirection.Top;
                return -2;
            }
            if (cp.Y >= this.Height - pixel)
            {
                if (!shown)
                {
                    if (this.Bottom != rect.Bottom || DockPaneBottom != null)
                    {
                        dire = AutoHideWindowDirection.Bottom;
                        return 2;
                    }
                }
                dire = AutoHideWindowDirection.Bottom;
                return -2;
            }
            // A point away from every edge returns 0. The direction value is then meaningless.
            dire = AutoHideWindowDirection.Left;
            return 0;
        }

        /// <summary>
        /// Starts a splitter drag when the press lands on an edge. For inner edges the bay supplies
        /// the neighbouring panes. For outer edges of an auto-showing pane, CreateNeighbors builds
        /// a set containing only this pane. Either way the base handler is skipped, so a press that
        /// starts a drag is not passed on.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.DockParentBay != null)
            {
                AutoHideWindowDirection dire = AutoHideWindowDirection.Top;
                int type = GetSplitType(e.Location,out dire);
                // For an inner edge the bay finds the panes on both sides of the splitter in
                // direction dire. CreateCursor needs _neighbors already set, because it reads its
                // Bounds and ranges.
                if (type > 0)
                {
                    this._neighbors = DockParentBay.Panes.GetNeighbor(this, dire);
                    CreateCursor(type);
                    return;
                }
                else if(type<0)
                {
                    // The type is negated so CreateNeighbors and CreateCursor get the positive 1
                    // or 2. A null result means the edge is not resizable and the press falls
                    // through to the base handler.
                    this._neighbors = this.CreateNeighbors(-type, dire);
                    if (this._neighbors != null)
                    {
                        // This flag makes mouse up resize the pane itself through CommitSplitar
                        // instead of moving a shared splitter in the bay.
                        this._needToOverRideMethods = true;
                        this.CreateCursor(-type);
                        return;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Finishes a splitter drag, or handles clicks. A right click on the tab area opens the
        /// page-selector menu, and a left-area click selects a tab or scrolls with the arrow
        /// buttons. The base handler runs in every case.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this._neighbors != null)
            {
                // Auto-showing panes resize themselves from the current pointer position. Docked
                // splitters instead turn the release point into an offset for the bay.
                if (this._needToOverRideMethods)
                {
                    this.CommitSplitar(this._neighbors);
                }
                else
                {

                    // The release point is in this pane's client coordinates, so for a top or left
                    // splitter a point above or to the left of the pane is negative.
                    Point cp = e.Location;
                    int dx = 0;
                    switch (this._neighbors.Align)
                    {
                        case AutoHideWindowDirection.Top:
                            // For a top splitter, dx is the negated release Y. If the pane would
                            // drop below its minimum height, dx is limited to the most the pane
                            // can give up. For example, Height 200, Min 50 and cp.Y 180 give 20 <
                            // 50, so dx = -150. cp.Y 30 gives dx = -30.
                            if (this.Height - cp.Y < this.MinimumSize.Height)
                            {
                                dx = (this.Height - this.MinimumSize.Height) * -1;
                            }
                            else
                            {
                                dx = cp.Y * -1;
                            }
                            break;
                        case AutoHideWindowDirection.Left:
                            if (this.Width - cp.X < this.MinimumSize.Width)
                            {
                                dx = (this.Width - this.MinimumSize.Width) * -1;
                            }
                            else
                            {
                                dx = cp.X * -1;
                            }
                            break;
                        case AutoHideWindowDirection.Bottom:
                            // For a bottom splitter, dx is how far past the bottom edge the
                            // pointer was released. For example, Height 200 and cp.Y 250 give dx =
                            // 50. A release above Min (cp.Y 30 with Min 50) gives -(200 - 50) =
                            // -150.
                            if (cp.Y < this.MinimumSize.Height)
                            {
                                dx = (this.Height - this.MinimumSize.Height)*-1;
                            }
                            else
                            {
                                dx = cp.Y - this.Height;
                            }
                            break;
                        case AutoHideWindowDirection.Right:
                            if (cp.X < this.MinimumSize.Width)
                            {
                                dx = (this.Width - this.MinimumSize.Width) * -1;
                            }
                            else
                            {
                                dx = cp.X  - this.Width;
                            }
                            break;
                    }
                    
                    // Cancels the move (dx becomes 0) if any pane on the other side would fall
                    // below its minimum size.
                    dx= checkMoveSplitter(_neighbors, this._neighbors.Align, dx);

                    // The bay applies the offset to every pane in the neighbour set along the
                    // splitter's alignment.
                    this.DockParentBay.MoveSplitter(this._neighbors, this._neighbors.Align, dx);
                }
                // Runs after the move whichever path was taken. It restores the pointer, releases
                // the clip and clears _neighbors, so the next mouse move goes back to hover
                // feedback.
                this.DisposeCursor();
               
            }
            else if (e.Button == MouseButtons.Right && this._rectTabs.Contains(e.Location))
            {
                // The menu is rebuilt when it was last closed without a choice, before it is
                // refilled with the current pages.
                if (this._cmPageSelClosedNoClick)
                {
                    this.ReInitializePageSelector();
                }
                this.ShowTabPageSelectMenu();
                // The menu is shown at the click point only when it has at least one entry.
                if (this._cmPageSelector.Items.Count > 0)
                {
                    this._cmPageSelector.Show(this, e.Location);
                }
            }
            else if (!this.FindAndSelectTabFromPoint(e.Location))
            {
                // These checks run only when the click did not land on a tab. They then test the
                // left and right scroll arrows.
                if (this.HitTestForLButtonL(e.Location))
                {
                    this.SelectPrevTab(false);
                }
                else if (this.HitTestForLButtonR(e.Location))
                {
                    this.SelectNextTab(false);
                }
            }
            
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Returns dx unchanged unless some pane in Outers would end up below its minimum height or
        /// width after losing dx pixels, in which case it returns 0. Every direction applies the
        /// same rule, subtracting dx from the outer pane's size. For example, an outer Height of
        /// 100, Min 50 and dx 60 give 40 &lt; 50, so the result is 0.
        /// </summary>
        private int checkMoveSplitter(AutoHideWindowNeighbors items, AutoHideWindowDirection dire, int dx)
        {
            int retval = dx;
            int nonvalue = 0;

            switch (dire)
            {
                case AutoHideWindowDirection.Top:

                    foreach (AutoHideWindowPane item in items.Outers)
                    {
                        // A single pane that fails the check is enough to zero the result. Later
                        // panes cannot restore it.
                        if (item.Height - dx < item.MinimumSize.Height)
                        {
                            retval = nonvalue;
                        }
                    }

                    break;
                case AutoHideWindowDirection.Left:
                    foreach (AutoHideWindowPane item in items.Outers)
                    {
                        if (item.Width - dx < item.MinimumSize.Width)
                        {
                            retval = nonvalue;
                        }
                    }
                    break;
                case AutoHideWindowDirection.Bottom:
                    foreach (AutoHideWindowPane item in items.Outers)
                    {
                        if (item.Height - dx < item.MinimumSize.Height)
                        {
                            retval = nonvalue;
                        }
                    }
                    break;
                case AutoHideWindowDirection.Right:
                    foreach (AutoHideWindowPane item in items.Outers)
                    {
                        if (item.Width - dx < item.MinimumSize.Width)
                        {
                            retval = nonvalue;
                        }
                    }
                    break;
            }

            return retval;
        }

        /// <summary>
        /// Ends a splitter drag and frees the drag resources. It is safe to call when no drag is
        /// active: it then just releases the clip and resets the cursor.
        /// </summary>
        private void DisposeCursor()
        {
            this._needToOverRideMethods = false;
            // When a drag was active, the pointer is moved back to its starting coordinate on the
            // axis CreateCursor forced. The dragged coordinate is kept. This has to happen before
            // _neighbors is cleared, because it reads Align.
            if (this._cursor != null && this._neighbors != null)
            {
                Cursor.Clip = Rectangle.Empty;
                // Top and bottom splitters had the pointer's X moved to the bar's centre, so only
                // X is restored. Left and right splitters restore Y instead.
                if (this._neighbors.Align == AutoHideWindowDirection.Top || this._neighbors.Align == AutoHideWindowDirection.Bottom)
                {
                    Cursor.Position = new Point(this._cSpoint.X, Cursor.Position.Y);
                }
                else
                {
                    Cursor.Position = new Point(Cursor.Position.X, this._cSpoint.Y);
                }
            }
            else
            {
                Cursor.Clip = Rectangle.Empty;
            }

            // Clearing _neighbors lets OnMouseMove show hover cursors again, and makes OnMouseUp
            // stop treating clicks as drag ends.
            this._neighbors = null;
            Cursor.Current = Cursors.Default;
            // The bitmap and the cursor built from it are disposed and nulled, so IsMovingSpliter
            // turns false.
            if (this._csrBmp != null)
            {
                this._csrBmp.Dispose();
                this._csrBmp = null;
            }
            if (this._cursor != null)
            {
                this._cursor.Dispose();
                this._cursor = null;
            }
        }

        /// <summary>
        /// True for the whole span between the CreateCursor call in mouse down and DisposeCursor.
        /// </summary>
        internal bool IsMovingSpliter
        {
            get { return this._cursor != null; }
        }

        /// <summary>
        /// Builds a custom cursor showing a bar across the whole splitter, then confines the
        /// pointer to the splitter's travel range. dire is the split kind, where a value above 1
        /// means a horizontal bar. It needs _neighbors set, with Bounds, Align and the range values
        /// filled in.
        /// </summary>
        private void CreateCursor(int dire)
        {
            // Frees any cursor left from an earlier drag before making a new one.
            if (this._csrBmp != null)
            {
                this._csrBmp.Dispose();
                this._csrBmp = null;
            }
            if (this._cursor != null)
            {
                this._cursor.Dispose();
                this._cursor = null;
            }

            // The stock split cursor supplies the hotspot and size used to place its image on the
            // bar bitmap.
            Cursor csr = (dire > 1 ) ? Cursors.HSplit : Cursors.VSplit;

            Point mpoint = Cursor.Position;
            // The screen position at press time is stored in _cSpoint, so DisposeCursor can put
            // the pointer back on the forced axis.
            this._cSpoint = mpoint;
            Point point = csr.HotSpot;
            Size size = csr.Size;

            int bmpwidth = 0;
            int bmpheight = 0;
            // The bitmap is at least as large as the stock cursor and stretches along the bar to
            // the neighbours' span. For example, a 32x32 cursor and a 300-pixel-wide span give a
            // 300x32 bitmap for a horizontal bar.
            if (dire > 1)
            {
                bmpwidth = Math.Max(size.Width, this._neighbors.Bounds.Width);
                bmpheight = size.Height;
            }
            else
            {
                bmpheight = Math.Max(size.Height, this._neighbors.Bounds.Height);
                bmpwidth = size.Width;
            }
            Rectangle rectBmp = new Rectangle(0, 0, bmpwidth, bmpheight);

            // The neighbours' bounds are in bay coordinates. They are converted to screen
            // coordinates so the pointer position can be expressed relative to the bar.
            Rectangle r = this.DockParentBay.RectangleToScreen(this._neighbors.Bounds);
            this._csrBmp = new Bitmap(bmpwidth, bmpheight);
            using (Graphics g = Graphics.FromImage(this._csrBmp))
            {
                // The bitmap starts fully transparent, so only the bar line and the stock cursor
                // image show.
                g.Clear(Color.Transparent);
                // A 5-pixel line drawn with a mesh brush in the pane's fore and back colours marks
                // the bar across the middle of the bitmap.
                using (TextureBrush br = AutoHideWindowDummyForm.CreateMeshBrush(this.ForeColor, this.BackColor))
                {
                    using (Pen pen = new Pen(br, 5.0F))
                    {
                        if (dire > 1)
                        {
                            g.DrawLine(pen, 0, bmpheight / 2, bmpwidth, bmpheight / 2);
                            // The stock cursor is drawn where the pointer was along the bar,
                            // offset by its hotspot, so it keeps its place relative to the
                            // splitter.
                            csr.Draw(g, new Rectangle(mpoint.X - r.X - point.X, bmpheight / 2 - point.Y, size.Width, size.Height));
                        }
                        else
                        {
                            g.DrawLine(pen, bmpwidth / 2, 0, bmpwidth / 2, bmpheight);
                            csr.Draw(g, new Rectangle(bmpwidth / 2 - point.X, mpoint.Y - r.Y - point.Y, size.Width, size.Height));
                        }
                    }
                }
            }

            // The bitmap is turned into an icon handle, and the cursor is created from that
            // handle.
            using(Icon icon = Icon.FromHandle(this._csrBmp.GetHicon()))
            {
                this._cursor = new Cursor(icon.Handle);
                Cursor.Current = this._cursor;

                if (dire > 1)
                {
                    int bmpheight2 = this._neighbors.Bounds.Height;

                    Rectangle cliprect;
                    if (this._neighbors.Align == AutoHideWindowDirection.Top)
                    {
                        // The clip is a 1-pixel-wide column at the bar's horizontal centre, so the
                        // pointer can move only vertically. For a Top alignment it starts
                        // OuterMaxRange above the press point, otherwise InnerMaxRage above it,
                        // and it spans AllMaxRange pixels.
                        cliprect = new Rectangle(r.X + r.Width / 2, mpoint.Y - this._neighbors.OuterMaxRange, 1, this._neighbors.AllMaxRange);
                    }
                    else
                    {
                        cliprect = new Rectangle(r.X + r.Width / 2, mpoint.Y - this._neighbors.InnerMaxRage, 1, this._neighbors.AllMaxRange);
                    }
                    // The pointer is moved onto the clip column before the clip is applied, so it
                    // already lies inside the allowed strip.
                    Cursor.Position = new Point(r.X + r.Width / 2, mpoint.Y);
                    Cursor.Clip = cliprect;
                }
                else
                {
                    int bmpwidth2 = this._neighbors.Bounds.Width;

                    Rectangle cliprect;
                    if (this._neighbors.Align == AutoHideWindowDirection.Left)
                    {
                        // For vertical bars the clip is a 1-pixel-high row at the bar's vertical
                        // centre, limiting travel to the horizontal axis within AllMaxRange.
                        cliprect = new Rectangle(mpoint.X - this._neighbors.OuterMaxRange, r.Y + r.Height / 2, this._neighbors.AllMaxRange, 1);
                    }
                    else
                    {
                        cliprect = new Rectangle(mpoint.X - this._neighbors.InnerMaxRage, r.Y + r.Height / 2, this._neighbors.AllMaxRange, 1);
                    }
                    Cursor.Position = new Point(mpoint.X, r.Y + r.Height / 2);
                    Cursor.Clip = cliprect;
                }
            }
        }

        /// <summary>
        /// Builds a neighbour set for resizing an auto-showing pane by its free edge, which is the
        /// edge opposite the side it hides to. The set holds only this pane, with no outer panes.
        /// It records the bay area and how far the edge may move inward (InnerMaxRage) or outward
        /// (OuterMaxRange). It returns null for any other edge or state, and the direction
        /// parameter is not read.
        /// </summary>
        private AutoHideWindowNeighbors CreateNeighbors(int direction, AutoHideWindowDirection dire)
        {
            // Only an auto-showing pane inside a bay can be resized this way. Otherwise the result
            // is null and the press is handled normally.
            if (this.HideStatus == AutoHideWindowHideStatus.AutoShowing
                && DockParentBay != null)
            {
                switch (this.HideDirection)
                {
                    case AutoHideWindowDirection.Top:
                        // A pane hidden to the top can be dragged only by its bottom edge.
                        if (dire == AutoHideWindowDirection.Bottom)
                        {
                            NowDragingSpliter = true; 
                            // The Align of the set is the dragged edge, which DisposeCursor and
                            // CreateCursor use to choose the axis.
                            AutoHideWindowNeighbors temp = new AutoHideWindowNeighbors(new AutoHideWindowPane[] { this }, new AutoHideWindowPane[] { }, AutoHideWindowDirection.Bottom);
                            temp.Bounds = DockParentBay.GetBodyBounds();
                            // Inward travel stops short of the tab bar height plus a small margin,
                            // so the tab bar stays visible. For example, Bottom 300, body Top 20
                            // and tab bar 24 give 300 - 20 - 1 - 24 - 3 = 252. Results below zero
                            // are clamped to 0.
                            temp.InnerMaxRage = Math.Max(0, this.Bottom - temp.Bounds.Top - 1 - this._tabbar.Height-3);
                            // Outward travel reaches the bottom of the bay body, less one pixel.
                            // For example, a body Bottom of 600 with pane Bottom 300 gives 299.
                            temp.OuterMaxRange = Math.Max(0, temp.Bounds.Bottom - this.Bottom - 1);
                            return temp;
                        }
                        break;
                    case AutoHideWindowDirection.Left:
                        if (dire == AutoHideWindowDirection.Right)
                        {
                            NowDragingSpliter = true; 
                            AutoHideWindowNeighbors temp = new AutoHideWindowNeighbors(new AutoHideWindowPane[] { this }, new AutoHideWindowPane[] { }, AutoHideWindowDirection.Right);
                            Rectangle rect = this.DockParentBay.GetBodyBounds();
                            // For left and right hiding, the bounds span the bay's full client
                            // height from Y = 0 rather than only the body's height.
                            rect.Y = 0;
                            Rectangle crect = this.DockParentBay.ClientRectangle;
                            rect.Height = crect.Height;

                            temp.Bounds = rect;
                            temp.InnerMaxRage = Math.Max(0, this.Right - rect.Left - 1 - _tabbar.Height-3);
                            temp.OuterMaxRange = Math.Max(0, rect.Right - this.Right - 1);
                            return temp;
                        }
                        break;
                    case AutoHideWindowDirection.Bottom:
                        if (dire == AutoHideWindowDirection.Top)
                        {
                            NowDragingSpliter = true;
                            AutoHideWindowNeighbors temp = new AutoHideWindowNeighbors(new AutoHideWindowPane[] { this }, new AutoHideWindowPane[] { }, AutoHideWindowDirection.Top);
                            temp.Bounds = DockParentBay.GetBodyBounds();
                            // For a pane hidden to the bottom, the dragged edge is its top. The
                            // room between the body's top and the pane's top goes in
                            // OuterMaxRange, and the room down to the body's bottom goes in
                            // InnerMaxRage.
                            temp.OuterMaxRange = Math.Max(0, this.Top - temp.Bounds.Top - 1);
                            temp.InnerMaxRage = Math.Max(0,temp.Bounds.Bottom - 1 - this.Top);
                            this._nowDragingSpliter = true;


                            return temp;
                        }
                        break;
                    case AutoHideWindowDirection.Right:
                        if (dire == AutoHideWindowDirection.Left)
                        {
                            NowDragingSpliter = true;
                            AutoHideWindowNeighbors temp = new AutoHideWindowNeighbors(new AutoHideWindowPane[] { this }, new AutoHideWindowPane[] { }, AutoHideWindowDirection.Left);
                            Rectangle rect = this.DockParentBay.GetBodyBounds();
                            rect.Y = 0;
                            rect.Height = this.DockParentBay.ClientRectangle.Height;
                            temp.Bounds = rect;
                            temp.OuterMaxRange = Math.Max(0, this.Left - rect.Left - 1);
                            temp.InnerMaxRage = Math.Max(0, rect.Right - 1 - this.Left);
                            this._nowDragingSpliter = true;
                            return temp;
                        }
                        break;
                }
            }
            // Any combination other than the free edge of an auto-showing pane in a bay yields no
            // resize.
            return null;
        }

        /// <summary>
        /// Predicts whether CreateNeighbors would succeed for edge dire, without building anything.
        /// It returns true only for an auto-showing pane in a bay, on the edge facing away from its
        /// hide side. The direction parameter is not read.
        /// </summary>
        private bool CheckSplitable(int direction, AutoHideWindowDirection dire)
        {
            if (this.HideStatus == AutoHideWindowHideStatus.AutoShowing 
                && DockParentBay != null)
            {
                switch (this.HideDirection)
                {
                    case AutoHideWindowDirection.Top:
                        if (dire == AutoHideWindowDirection.Bottom)
                        {
                            return true;
                        }
                        break;
                    case AutoHideWindowDirection.Left:
                        if (dire == AutoHideWindowDirection.Right)
                        {
                            return true;
                        }
                        break;
                    case AutoHideWindowDirection.Bottom:
                        if (dire == AutoHideWindowDirection.Top)
                        {
                            return true;
                        }
                        break;
                    case AutoHideWindowDirection.Right:
                        if (dire == AutoHideWindowDirection.Left)
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the end of a self-resize drag to an auto-showing pane. It measures how far the
        /// pointer is from the dragged edge, clamps that into the range from -InnerMaxRage to
        /// OuterMaxRange, resizes or moves the pane, and stores the new size in _lastBeforHideSize.
        /// </summary>
        private void CommitSplitar(AutoHideWindowNeighbors neibors)
        {
            // The live pointer position is used instead of the mouse-up event point. It is
            // converted to client coordinates so that 0 and the pane's size mark its edges.
            Point mpoint = Cursor.Position;
            Point point = this.PointToClient(mpoint);

            switch (this.HideDirection)
            {
                case AutoHideWindowDirection.Top:
                    // For a top-hidden pane the bottom edge moves, so the change is the pointer's
                    // distance past the bottom. For example, Height 200 and pointer Y 150 give
                    // -50, which is within a 252 InnerMaxRage, so Height becomes 150.
                    int newheight1 = point.Y - this.Height;
                    // Only large negative values are clamped to -InnerMaxRage. The else branch
                    // caps positive values at OuterMaxRange.
                    if (newheight1 < 0
                        && -(newheight1) > neibors.InnerMaxRage)
                    {
                        newheight1 = -neibors.InnerMaxRage;
                    }
                    else if (newheight1 > neibors.OuterMaxRange)
                    {
                        newheight1 = neibors.OuterMaxRange;
                    }
                    // The bay and the pane are both put into update mode, so the size change
                    // causes one relayout when they end updating.
                    this.DockParentBay.BeginUpdate();
                    this.BeginUpdate();
                    this.Height += newheight1;
                    this.EndUpdate(false);
                    this.DockParentBay.EndUpdate(true, false);
                    // The size reached by the drag is saved in _lastBeforHideSize, so a later show
                    // can restore it.
                    this._lastBeforHideSize = this.Size;
                    break;
                case AutoHideWindowDirection.Left:
                    int newwidth1 = point.X - this.Width;
                    if (newwidth1 < 0
                           && -(newwidth1) > neibors.InnerMaxRage)
                    {
                        newwidth1 = -neibors.InnerMaxRage;
                    }
                    else if (newwidth1 > neibors.OuterMaxRange)
                    {
                        newwidth1 = neibors.OuterMaxRange;
                    }
                    this.DockParentBay.BeginUpdate();
                    this.BeginUpdate();
                    this.Width += newwidth1;
                    this.EndUpdate(false);
                    this.DockParentBay.EndUpdate(true, false);
                    this._lastBeforHideSize = this.Size;

                    break;
                case AutoHideWindowDirection.Bottom:
                    // For a bottom-hidden pane the top edge moves. The pointer's Y relative to the
                    // top becomes the change, and Top moves by it while Height shrinks by the same
                    // amount, so the bottom edge stays in place.
                    int newheight2 = point.Y;
                    if (newheight2 < 0
                           && -(newheight2) > neibors.InnerMaxRage)
                    {
                        newheight2 = -neibors.InnerMaxRage;
                    }
                    else if (newheight2 > neibors.OuterMaxRange)
                    {
                        newheight2 = neibors.OuterMaxRange;
                    }
                    this.DockParentBay.BeginUpdate();
                    this.BeginUpdate();
                    // Top and Height change by equal and opposite amounts. For example, a delta of
                    // -30 moves the top up by 30 and adds 30 to the height.
                    this.Top += newheight2;
                    this.Height -= newheight2;

                    this.EndUpdate(false);
                    this.DockParentBay.EndUpdate(true, false);
                    this._lastBeforHideSize = this.Size;

                    break;
                case AutoHideWindowDirection.Right:
                    int newwidth2 = point.X;
                    if (newwidth2 < 0
                           && -(newwidth2) > neibors.InnerMaxRage)
                    {
                        newwidth2 = -neibors.InnerMaxRage;
                    }
                    else if (newwidth2 > neibors.OuterMaxRange)
                    {
                        newwidth2 = neibors.OuterMaxRange;
                    }
                    this.DockParentBay.BeginUpdate();
                    this.BeginUpdate();
                    this.Left += newwidth2;
                    this.Width -= newwidth2;
                    
                    this.EndUpdate(false);
                    this.DockParentBay.EndUpdate(true,false);
                    this._lastBeforHideSize = this.Size;

                    break;

            }
            // If the auto-show timer is running, it is restarted with its configured interval, so
            // the countdown starts again from the end of the drag.
            if (this._timerAutoShow != null
                && this._timerAutoShow.Enabled)
            {
                this._timerAutoShow.Stop();
                this._timerAutoShow.Interval = this._timerAutoShowInterval;
                this._timerAutoShow.Start();
            }
            // Clears the flag set in CreateNeighbors, marking the end of the self-resize.
            this.NowDragingSpliter = false;
        }

        /// <summary>
        /// Returns the drag payload only when the data offers exactly one format. For any other
        /// count it returns null.
        /// </summary>
        private object GetDragData(DragEventArgs drgevent)
        {
            string[] format = drgevent.Data.GetFormats();
            if (format != null 
                && format.Length == 1)
            {
                return drgevent.Data.GetData(format[0]);
            }
            return null;
        }

        /// <summary>
        /// Hides the bay's docking helper when a drag leaves, but only if the pointer is really
        /// outside the client area. A leave reported while the pointer is still inside keeps the
        /// helper.
        /// </summary>
        protected override void OnDragLeave(EventArgs e)
        {
            if (DockParentBay != null)
            {
                Point pt = Cursor.Position;
                if (!this.ClientRectangle.Contains(this.PointToClient(pt)))
                {
                    DockParentBay.DockRequestHideHelper();
                }
            }
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Asks the bay to show its docking helper around this pane. It needs DockParentBay to be
        /// set.
        /// </summary>
        internal void OnShowHelper(bool canmerge, bool canDock)
        {
            DockParentBay.DockRequestShowHelper(this, canmerge, canDock);
        }
        internal void OnShowHelperOnlyConrner()
        {
            DockParentBay.DockRequestShowHelperCornerOnly(this);
        }
        private void OnHideHelper()
        {
            if (this.DockParentBay != null)
            {
                DockParentBay.DockRequestHideHelper();
            }
            
        }

        /// <summary>
        /// Points the helper buttons at bay. When this pane is hosted in an AutoHideWindowForm, the
        /// form takes the call; otherwise the pane's tab bar does.
        /// </summary>
        internal void SetHelper(List<Button> buttons, AutoHideWindowBay bay)
        {
            if (this.Parent is AutoHideWindowForm)
            {
                (this.Parent as AutoHideWindowForm).SetHelper(buttons, bay);
            }
            else
            {
                this._tabbar.SetHelper(buttons, bay);
            }
        }

        internal void SetHelper(List<Button> buttons, AutoHideWindowPane pane)
        {
            if (this.Parent is AutoHideWindowForm)
            {
                (this.Parent as AutoHideWindowForm).SetHelper(buttons, pane);
            }
            else
            {
                this._tabbar.SetHelper(buttons, pane);
            }
        }

        /// <summary>
        /// Lets other code in the program feed a drag-enter event into this pane's handling.
        /// </summary>
        internal void DoDragEnter(DragEventArgs drgevent)
        {
            OnDragEnter(drgevent);
        }

        /// <summary>
        /// Accepts tab pages and panes being dragged in, and shows the docking helper. Inside a
        /// bay, the dragged item's helper is re-pointed at this pane. Merging is always offered,
        /// but docking is offered only when _dockHiding is None.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (this.DockParentBay != null)
            {
                // A dragged tab page has its button's helper set to this pane, so the bay's helper
                // buttons act on it.
                if (drgevent.Data.GetDataPresent(typeof(AutoHideWindowTabPage)))
                {
                    AutoHideWindowTabPage page = drgevent.Data.GetData(typeof(AutoHideWindowTabPage)) as AutoHideWindowTabPage;

                    page.Button.SetHelper(DockParentBay.HelperButtons, this);
                    drgevent.Effect = DragDropEffects.Move;

                    // The second argument enables the dock positions only when the pane is not in
                    // a hide state.
                    this.OnShowHelper(true, this._dockHiding == AutoHideWindowHideStatus.None);
                }
                else if (drgevent.Data.GetDataPresent(typeof(AutoHideWindowPane)))
                {
                    AutoHideWindowPane pane = drgevent.Data.GetData(typeof(AutoHideWindowPane)) as AutoHideWindowPane;
                    // Dragging a pane onto itself shows only the corner part of the helper, and
                    // only when CanHide is true.
                    if (this.Equals(pane) && CanHide)
                    {
                        drgevent.Effect = DragDropEffects.Move;
                        this.OnShowHelperOnlyConrner();
                    }
                    else if (this.DockCheckIsNotMyParent(pane))
                    {
                        // Other panes are accepted only when DockCheckIsNotMyParent passes. If it
                        // fails, the effect is left as it was.
                        pane.SetHelper(DockParentBay.HelperButtons, this);
                        drgevent.Effect = DragDropEffects.Move;

                        this.OnShowHelper(true, this._dockHiding == AutoHideWindowHideStatus.None);
                    }
                }
            }
            else
            {
                // Outside a bay, both kinds of data are accepted with a Move effect, but no helper
                // is shown.
                if (drgevent.Data.GetDataPresent(typeof(AutoHideWindowTabPage)))
                {
                    drgevent.Effect = DragDropEffects.Move;
                }
                else if (drgevent.Data.GetDataPresent(typeof(AutoHideWindowPane)))
                {
                    drgevent.Effect = DragDropEffects.Move;
                }
                
            }
        }

        /// <summary>
        /// Passes a drop to DoDockDropData with merging enabled, choosing the direction argument
        /// from where it landed. Top is used with no bay, or for a drop on the tab area or the
        /// visible tab bar. Left is used for a hidden pane or any other point.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (DockParentBay == null)
            {
                this.DoDockDropData(this, drgevent, true, AutoHideWindowDirection.Top);
            }
            else
            {
                Point screnpt = new Point(drgevent.X, drgevent.Y);
                Point pt = this.PointToClient(screnpt);

                // A hidden pane passes Left whatever the drop point is.
                if (this._dockHiding == AutoHideWindowHideStatus.Hiding)
                {
                    this.DoDockDropData(this, drgevent, true, AutoHideWindowDirection.Left);
                }
                else
                {
                    // The drop coordinates are screen coordinates, converted to client coordinates
                    // before the tab area hit test.
                    if (this._rectTabs.Contains(pt)
                        || (this._tabbar.Visible && this._tabbar.Bounds.Contains(pt)))
                    {
                        this.DoDockDropData(this, drgevent, true, AutoHideWindowDirection.Top);
                    }
                    else
                    {
                        this.DoDockDropData(this, drgevent, true, AutoHideWindowDirection.Left);
                    }
                }
            }
        }

        internal void  DoHideHelper()
        {
   	        this.OnHideHelper();
        }

        /// <summary>
        /// Uses the default arguments: the new pane keeps its own size and ends its update.
        /// </summary>
        internal AutoHideWindowPane GetNewTabPane(AutoHideWindowTabPage page)
        {
            return GetNewTabPane(page, false, true);
        }

        internal AutoHideWindowPane GetNewTabPane(AutoHideWindowTabPage page, bool issamesize)
        {
            return GetNewTabPane(page, issamesize, true);
        }

        /// <summary>
        /// Moves page out of this pane into a newly created single-panel pane and returns that
        /// pane. It returns null if the page does not belong here. When doendupdate is false, the
        /// new pane is left in update mode, and the caller has to call EndUpdate on it.
        /// </summary>
        internal AutoHideWindowPane GetNewTabPane(AutoHideWindowTabPage page, bool issamesize, bool doendupdate)
        {
            // Only pages owned by this pane can be split off.
            if (this._tps.Contains(page))
            {
                // The size is read before the page is removed, so issamesize copies the size the
                // pane had while it held the page.
                Size size = this.Size;
                // Zero-page handling is held back while the page is removed, then run explicitly
                // at the end once the new pane exists and has been announced.
                this._tps.SuspendOnPage0 = true;
                this.BeginUpdate();
                this.Remove(page);
                this.EndUpdate();

                // The new pane is built from this pane and stays in update mode while it is sized
                // and filled.
                AutoHideWindowPane newone = new AutoHideWindowPane(this);
                newone.BeginUpdate();

                if (issamesize)
                {
                    newone.Size = size;
                }
                newone.UseSinglePanelStyle = true;
                newone.TabPages.Add(page);

                if (doendupdate)
                {
                    newone.EndUpdate();
                }
                // Subscribers get both the source pane and the new pane once the page has moved.
                if (EAfterCreatePane != null)
                {
                    EAfterCreatePane(this, new ChangedPaneCompositionEventArgs(this, newone));
                }
                this._tps.SuspendOnPage0 = false;

                // If the last page left, the zero-page handling held back earlier runs now.
                if (TabCount == 0)
                {
                    this.OnPageZero();
                }

                return newone;
            }
            return null;
        }

        /// <summary>
        /// Decides whether a tab page or pane drop is accepted, and re-points the dragged item's
        /// helper at this pane. A hidden pane always accepts. Otherwise the result is ismerge. Any
        /// other data type gives false.
        /// </summary>
        internal bool CheckDockDropData(DragEventArgs drgevent, bool ismerge,AutoHideWindowDirection dire)
        {
            if (drgevent.Data.GetDataPresent(typeof(AutoHideWindowTabPage))
                || drgevent.Data.GetDataPresent(typeof(AutoHideWindowPane)))
            {
                // Both branches reset the helper. They differ only in whether acceptance is
                // forced.
                if (this._dockHiding == AutoHideWindowHideStatus.Hiding)
                {
                    this.ResetHelper(drgevent);
                    return true;
                }
                else
                {
                    this.ResetHelper(drgevent);
                    return ismerge;
                }
            }
            return false;
        }

        /// <summary>
        /// Makes sure the dragged item's helper buttons target this pane. It reads the payload
        /// through GetDragData, so nothing happens unless exactly one data format is present.
        /// </summary>
        private void ResetHelper(DragEventArgs drgevent)
        {
            object obj=this.GetDragData(drgevent);
            if(obj is AutoHideWindowPane)
            {
                AutoHideWindowPane pane=obj as AutoHideWindowPane;
                if(pane.Parent is AutoHideWindowForm)
                {
                    AutoHideWindowForm form = pane.Parent as AutoHideWindowForm;
                    // When the form's helper already targets this pane, nothing changes; otherwise
                    // the form is pointed at this pane.
                    if(this.Equals(form.HelpPane))
                    {
                        
                    }
                    else
                    {
                        form.SetHelper(this.DockParentBay.HelperButtons, this);
                    }
                }
                else
                {
                    // A pane outside a form keeps its helper on its tab bar, which is updated the
                    // same way.
                    if(this.Equals(pane._tabbar.HelpPane))
                    {

                    }
                    else
                    {
                        pane._tabbar.SetHelper(this.DockParentBay.HelperButtons, this);
                    }
                }
            }
            else if (obj is AutoHideWindowTabPage)
            {
                AutoHideWindowTabPage page =obj as AutoHideWindowTabPage;
                // A dragged tab page keeps its helper on its button.
                if(this.Equals(page.Button.HelpPane))
                {

                }
                else
                {
                    page.Button.SetHelper(this.DockParentBay.HelperButtons, this);
                }

            }
        }

    }
}
