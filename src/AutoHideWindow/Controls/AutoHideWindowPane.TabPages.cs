/*
 * Keeps a pane's place in a tree of docked panes and manages its tab pages. Each pane links to a
 * root pane, the direction it hangs from that root, and at most one pane docked below it and one
 * docked to its right. DockRemoveThis takes a pane out of that tree, relinks its children or its
 * root, and returns the neighbouring panes whose DockRect grows to cover the area it leaves.
 * DoPaintOn walks the same links to draw the tree. TabPageCollection holds the ordered pages and
 * the selected index, adds or removes each page together with its Button in the owner's Controls,
 * and wraps each change in the owner's update and handle-collection suspend and resume calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
	/// <summary>
	/// タブページの集合を管理するコントロールを表します。
	/// </summary>
	public sealed partial class AutoHideWindowPane : AutoHideWindowBase, ISupportBeginUpdate, IEnumerable<AutoHideWindowTabPage>
	{
        #region プロパティ

        /// <summary>
        /// Returns true only for a pane that is still detached from the dock tree and is neither
        /// this control nor any control in its Parent chain.
        /// </summary>
        internal bool DockCheckCanInsert(AutoHideWindowPane pane)
        {
            if (pane == null) return false;
            // A pane that already has a root, a bottom child or a right child is already placed in
            // a tree, so it cannot be inserted again.
            if (pane.DockRoot != null || pane.DockPaneBottom != null ||
                pane.DockPaneRight != null)
                return false;

            // Walks from this control up through Control.Parent; a match means the candidate is
            // this pane or contains it.
            Control c = this;
            bool ret = true;

            do
            {
                if (c.Equals(pane))
                {
                    ret = false;
                    break;
                }
                c = c.Parent;
            } while (c != null);

            return ret;
        }

        /// <summary>
        /// Does the same Parent-chain walk as DockCheckCanInsert but skips the tree-link checks. It
        /// returns false when the pane is this control or one of its ancestors.
        /// </summary>
        bool DockCheckIsNotMyParent(AutoHideWindowPane pane)
        {
            Control c = this;
            bool ret = true;

            do
            {
                if (c.Equals(pane))
                {
                    ret = false;
                    break;
                }
                c = c.Parent;
            } while (c != null);

            return ret;
        }


        /// <summary>
        /// Floating needs a parent bay. When that bay does not allow its filler to be removed, the
        /// pane must also be hideable.
        /// </summary>
        internal bool CanFloat
        {
            get
            {
                if (DockParentBay == null)
                    return false;
                if (!this.DockParentBay.AllowRemoveFiller && !CanHide)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Detaches this pane and returns the panes enlarged into its space, or null when nothing
        /// takes it over. A child branch is tried first, in the order given by
        /// DockPaneLastDirection: right then bottom after a Right, otherwise bottom then right.
        /// FindAndResetRight and FindAndResetBottom always return a list holding at least the child
        /// itself, so the first existing child decides the result. Only a childless pane reaches
        /// the root handling below.
        /// </summary>
        internal List<AutoHideWindowPane> DockRemoveThis()
        {
            List<AutoHideWindowPane> ret = null;
            if (DockPaneLastDirection == AutoHideWindowDirection.Right)
            {
                if (DockPaneRight != null)
                {
                    ret = FindAndResetRight();
                    if (ret != null) return ret;
                }
                if (DockPaneBottom != null)
                {
                    ret = FindAndResetBottom();
                    if (ret != null) return ret;
                }
            }
            else
            {
                if (DockPaneBottom != null)
                {
                    ret = FindAndResetBottom();
                    if (ret != null) return ret;
                }
                if (DockPaneRight != null)
                {
                    ret = FindAndResetRight();
                    if (ret != null) return ret;
                }
            }

            //親と左right, bottomが無い場合
            if (this.DockRoot == null)
            {
                // Any child would have been handled above, so a child still present here means the
                // links are inconsistent, and a generic Exception is thrown.
                if (DockPaneRight != null
                    || DockPaneBottom != null)
                {
                    throw new Exception("ƒAƒ‹ƒSƒŠƒYƒ€ƒ~ƒX");
                }

                // A lone pane with no root and no children leaves nothing to relink.
                return null;
            }

            // Top means this pane hangs below its root. The panes whose bottom edge lies on this
            // pane's Top line are stretched down over it.
            if (this.DockRootDirection == AutoHideWindowDirection.Top)
            {
                if (DockPaneRight != null)
                {
                    throw new Exception("ƒAƒ‹ƒSƒŠƒYƒ€ƒ~ƒX");
                }

                int spoint = this.Left;
                int epoint = this.Right;
                int splitpoint = this.Top;
                var items = new List<AutoHideWindowPane>();
                // GetInflatableListForRoot climbs from the root to the pane that owns this row,
                // then gathers every pane whose Bottom equals splitpoint.
                this.DockRoot.GetInflatableListForRoot(ref items, spoint, epoint, splitpoint, Orientation.Horizontal);

                if (items.Count == 0)
                {
                    // Finding no pane on the split line means the geometry and the links disagree.
                    throw new Exception("ƒAƒ‹ƒSƒŠƒYƒ€ƒ~ƒX");
                }

                for (int i = 0; i < items.Count; i++)
                {
                    var p = items[i];
                    // Example: a pane at Top 0 with Height 100, above this pane of Height 50, gets
                    // a DockRect of height 150 from the same top, covering the freed strip.
                    p.DockRect = new Rectangle(p.Left, p.Top, p.Width, this.Height + p.Height);
                }

                if (this.DockPaneBottom != null)
                {
                    this.DockRoot.DockPaneBottom = this.DockPaneBottom;
                    this.DockPaneBottom.DockRoot = this.DockRoot;
                    this.DockPaneBottom.DockRootDirection = AutoHideWindowDirection.Top;
                    this.DockPaneBottom = null;
                }
                else
                {
                    // The root loses its bottom child. Its last direction becomes Right, which is
                    // the order DockRemoveThis will use if the root itself is removed later.
                    this.DockRoot.DockPaneBottom = null;
                    DockRoot.DockPaneLastDirection = AutoHideWindowDirection.Right;
                }

                this.DockRoot = null;
                return items;
            }
            else if (DockRootDirection == AutoHideWindowDirection.Left)
            {
                if (DockPaneBottom != null)
                {
                    throw new Exception("ƒAƒ‹ƒSƒŠƒYƒ€ƒ~ƒX");
                }

                int spoint = this.Top;
                int epoint = this.Bottom;
                int splitpoint = this.Left;
                var items = new List<AutoHideWindowPane>();
                this.DockRoot.GetInflatableListForRoot(ref items, spoint, epoint, splitpoint, Orientation.Vertical);

                if (items.Count == 0)
                {
                    throw new Exception("ƒAƒ‹ƒSƒŠƒYƒ€ƒ~ƒX");
                }

                for (int i = 0; i < items.Count; i++)
                {
                    var p = items[i];
                    // Example: a pane at Left 0 with Width 120, beside this pane of Width 80, gets
                    // a DockRect of width 200.
                    p.DockRect = new Rectangle(p.Left, p.Top, p.Width + this.Width, p.Height);
                }
                if (this.DockPaneRight != null)
                {
                    this.DockRoot.DockPaneRight = this.DockPaneRight;
                    this.DockPaneRight.DockRoot = this.DockRoot;
                    this.DockPaneRight.DockRootDirection = AutoHideWindowDirection.Left;
                    this.DockPaneRight = null;
                }
                else
                {
                    this.DockRoot.DockPaneRight = null;
                    // The root loses its right child, and its last direction becomes Bottom.
                    DockRoot.DockPaneLastDirection = AutoHideWindowDirection.Bottom;
                }

                this.DockRoot = null;

                return items;
            }
            else //root以外から来る事は無いはず
            {
                // A pane with a root must hang from it by Top or Left. Any other direction is
                // treated as an error.
                throw new Exception("ƒAƒ‹ƒSƒŠƒYƒ€ƒ~ƒX");
            }
        }

        /// <summary>
        /// Promotes the right child and the chain of panes below it into this pane's place. Each
        /// pane in that column gets a DockRect starting at this.Left and widened by this.Width.
        /// Example: this pane at Left 0 with Width 100, and a right pane at Left 100 with Width
        /// 200, give DockRect X 0 and width 300.
        /// </summary>
        List<AutoHideWindowPane> FindAndResetRight()
        {
            var items = new List<AutoHideWindowPane>();
            this.DockPaneRight.GetInflatableList(ref items, this.Top, this.Bottom, Orientation.Vertical);
            if (items == null) return null;

            for (int i = 0; i < items.Count; i++)
            {
                AutoHideWindowPane p = items[i];
                Rectangle dockrect = new Rectangle(this.Left, p.Top, this.Width + p.Width, p.Height);
                p.DockRect = dockrect;
            }

            if (this.DockPaneBottom != null)
            {
                // This pane's bottom child is re-hung below the last pane of the promoted column,
                // so the subtree under the removed pane stays reachable.
                var lastpane = items[items.Count - 1];
                lastpane.DockPaneBottom = this.DockPaneBottom;
                this.DockPaneBottom.DockRoot = lastpane;
                this.DockPaneBottom.DockRootDirection = AutoHideWindowDirection.Top;
                this.DockPaneBottom = null;
            }

            // The right child itself heads the column and takes over this pane's link to the root.
            var firstpane = items[0];

            if (this.DockRoot != null)
            {
                if (this.DockRootDirection == AutoHideWindowDirection.Top)
                {
                    this.DockRoot.DockPaneBottom = firstpane;
                    firstpane.DockRoot = this.DockRoot;
                    firstpane.DockRootDirection = AutoHideWindowDirection.Top;
                }
                else
                {
                    this.DockRoot.DockPaneRight = firstpane;
                    firstpane.DockRoot = this.DockRoot;
                    firstpane.DockRootDirection = AutoHideWindowDirection.Left;
                }
            }
            else
            {
                // With no root, this pane was the bay's top-left pane, so the promoted pane
                // becomes the new top-left pane.
                this.DockParentBay.TopLeftPane = firstpane;
                firstpane.DockRoot = null;
            }

            // This pane's links are cleared last, after every child and root pointer has been
            // moved, so it leaves the tree fully.
            this.DockRoot = null;
            this.DockPaneRight = null;

            return items;
        }

        /// <summary>
        /// Mirror of FindAndResetRight. It promotes the bottom child and its chain of right panes,
        /// and stretches each one up to this.Top, adding this.Height to its height. This pane's
        /// right child is re-hung to the right of the last pane in that row.
        /// </summary>
        List<AutoHideWindowPane> FindAndResetBottom()
        {
            var items = new List<AutoHideWindowPane>();
            this.DockPaneBottom.GetInflatableList(ref items, this.Left, this.Right, Orientation.Horizontal);
            if (items == null) return null;

            for (int i = 0; i < items.Count; i++)
            {
                AutoHideWindowPane p = items[i];
                Rectangle dockrect = new Rectangle(p.Left, this.Top, p.Width, this.Height + p.Height);
                p.DockRect = dockrect;
            }

            if (this.DockPaneRight != null)
            {
                var lastpane = items[items.Count - 1];
                lastpane.DockPaneRight = this.DockPaneRight;
                this.DockPaneRight.DockRoot = lastpane;
                this.DockPaneRight.DockRootDirection = AutoHideWindowDirection.Left;
                this.DockPaneRight = null;
            }

            var firstpane = items[0];

            if (this.DockRoot != null)
            {
                if (this.DockRootDirection == AutoHideWindowDirection.Top)
                {
                    this.DockRoot.DockPaneBottom = firstpane;
                    firstpane.DockRoot = this.DockRoot;
                    firstpane.DockRootDirection = AutoHideWindowDirection.Top;
                }
                else
                {
                    this.DockRoot.DockPaneRight = firstpane;
                    firstpane.DockRoot = this.DockRoot;
                    firstpane.DockRootDirection = AutoHideWindowDirection.Left;
                }
            }
            else
            {
                this.DockParentBay.TopLeftPane = firstpane;
                firstpane.DockRoot = null;
            }

            this.DockRoot = null;
            this.DockPaneBottom = null;

            return items;
        }

        /// <summary>
        /// Horizontal collects this pane and its chain of right children. Vertical collects this
        /// pane and its chain of bottom children. The list is in order from nearest to farthest, so
        /// items[0] is the pane the call started on.
        /// </summary>
        void GetInflatableList(ref List<AutoHideWindowPane> items, int spoint, int epoint, Orientation ori)
        {
            switch (ori)
            {
                case Orientation.Horizontal:
                    items.Add(this);
                    if (DockPaneRight != null)
                    {
                        this.DockPaneRight.GetInflatableList(ref items, spoint, epoint, ori);
                    }
                    break;
				case Orientation.Vertical:
                    items.Add(this);
                    if (DockPaneBottom != null)
                    {
                        this.DockPaneBottom.GetInflatableList(ref items, spoint, epoint, ori);
                    }
                    break;
			}
		}

		/// <summary>
		/// Climbs DockRoot links from the starting pane. For Horizontal it stops at the first pane
		/// that hangs as a right child or has no root; for Vertical, at the first that hangs as a
		/// bottom child or has no root. From there, AddEndPaneForGetInflatableForRoot collects the
		/// end panes.
		/// </summary>
		void GetInflatableListForRoot(ref List<AutoHideWindowPane> items, int spoint, int epoint, int splitSPos, Orientation ori)
        {
            var comparedir = (ori == Orientation.Horizontal ? AutoHideWindowDirection.Left : AutoHideWindowDirection.Top);
            if (DockRoot == null || this.DockRootDirection == comparedir)
            {
                this.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
            }
            else
            {
                this.DockRoot.GetInflatableListForRoot(ref items, spoint, epoint, splitSPos, ori);
            }
        }

        /// <summary>
        /// Horizontal adds a pane whose Bottom equals the split line, or that has no bottom child.
        /// When its Bottom lies above the line it descends into the bottom child instead. Right
        /// children are always visited. Example: split 200, a pane with Bottom 100 and a bottom
        /// child descends, and that child with Bottom 200 is added. Vertical mirrors this with
        /// Right and the right child, descending whenever the edge does not match.
        /// </summary>
        void AddEndPaneForGetInflatableForRoot(ref List<AutoHideWindowPane> items, int spoint, int epoint, int splitSPos, Orientation ori)
        {
            switch (ori)
            {
                case Orientation.Horizontal:
                    if (this.DockPaneBottom == null || this.Bottom == splitSPos)
                    {
                        items.Add(this);
                    }
                    else if (this.Bottom <= splitSPos)
                    {
                        this.DockPaneBottom.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
                    }
                    if (DockPaneRight != null)
                    {
                        this.DockPaneRight.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
                    }
                    break;
                case Orientation.Vertical:
                    if (this.DockPaneRight == null || this.Right == splitSPos)
                    {
                        items.Add(this);
                    }
                    else
                    {
                        this.DockPaneRight.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
                    }
                    if (DockPaneBottom != null)
                    {
                        this.DockPaneBottom.AddEndPaneForGetInflatableForRoot(ref items, spoint, epoint, splitSPos, ori);
                    }
                    break;
            }
        }




        /// <summary>
        /// Draws this pane and recurses into its children with depth + 1. The label is the depth,
        /// plus b and r for existing children and then the last direction, for example "1br:Right"
        /// for a depth-1 pane with both children. Setting EndCap changes the caller's rp and bp
        /// pens, and that setting stays on them after the call.
        /// </summary>
        internal void DoPaintOn(int depth, Graphics g, Brush tb, Pen bdr,
                        Pen bdr2, Pen rp, Pen bp)
        {
            RectangleF p = RectangleF.FromLTRB(this.Left, this.Top, this.Right, this.Bottom);
            Rectangle r = new Rectangle(this.Location, this.Size);

            g.DrawRectangle(bdr, r);
            g.DrawRectangle(bdr2, r);

            string s = depth.ToString();
            bool isParent = false;
            if (DockPaneBottom != null)
            {
                s += "b";
                isParent = true;
            }
            if (DockPaneRight != null)
            {
                s += "r";
                isParent = true;
            }
            if (isParent)
            {
                s = s + ":" + DockPaneLastDirection.ToString();
            }
            g.DrawString(s, this.Font, tb, p);

            Point mid = GetMid();

            if (DockPaneRight != null)
            {
                Point midr = DockPaneRight.GetMid();
                // The arrow to the right child ends at the higher of the two midpoints, since
                // Math.Min picks the smaller Y.
                midr.Y = Math.Min(mid.Y, midr.Y);

                rp.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                g.DrawLine(rp, mid, midr);

                DockPaneRight.DoPaintOn(depth + 1, g, tb, bdr, bdr2, rp, bp);
            }
            if (DockPaneBottom != null)
            {
                Point midb = DockPaneBottom.GetMid();
                // Likewise, the arrow to the bottom child ends at the leftmost of the two midpoint
                // X values.
                midb.X = Math.Min(mid.X, midb.X);

                bp.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                g.DrawLine(bp, mid, midb);

                DockPaneBottom.DoPaintOn(depth + 1, g, tb, bdr, bdr2, rp, bp);
            }
        }

        /// <summary>
        /// Starts from the centre of DockRect. Example: Left 0 and Width 400 give x 200. If that x
        /// lies past the bottom child's DockRect right edge, say 150 for a child at 0, x moves to
        /// that child's centre, 75. y is pulled the same way: from the right child's Top plus half
        /// its DockRect height.
        /// </summary>
        Point GetMid()
        {
            int x = DockRect.Left + DockRect.Width / 2;
            if (DockPaneBottom != null)
            {
                if (x > DockPaneBottom.DockRect.Right)
                {
                    x = DockPaneBottom.DockRect.Left + DockPaneBottom.DockRect.Width / 2;
                }
            }

            int y = DockRect.Top + DockRect.Height / 2;
            if (DockPaneRight != null)
            {
                if (y > DockPaneRight.DockRect.Bottom)
                {
                    y = DockPaneRight.Top + DockPaneRight.DockRect.Height / 2;
                }
            }

            return new Point(x, y);
        }
        #endregion

        /// <summary>
        /// A single static LayoutEventArgs with no affected control, shared by every pane.
        /// </summary>
        private static LayoutEventArgs EmptyLayout = new LayoutEventArgs((Control)null, "");

        #region タブページ
        /// <summary>
        /// タブページのコレクションを取得します。
        /// </summary>
        [Browsable(false)]
        public TabPageCollection TabPages
        {
            // The pane-level Add, Insert, Remove and enumeration members forward to this
            // collection, so they get its selection and Controls handling.
            get { return _tps; }
        }

        [Browsable(false)]
        public int TabCount
        {
            get { return _tps.Count; }
        }

        public void Add(AutoHideWindowTabPage page)
        {
            _tps.Add(page);
        }

        internal void AddRange(AutoHideWindowTabPage[] pages)
        {
            _tps.AddRange(pages);
        }

        internal void Insert(int index, AutoHideWindowTabPage page)
        {
            _tps.Insert(index, page);
        }

        internal int IndexOf(AutoHideWindowTabPage page)
        {
            return _tps.IndexOf(page);
        }

        public bool Remove(AutoHideWindowTabPage page)
        {
            return _tps.Remove(page);
        }

        internal void ClearTabPages()
        {
            _tps.Clear();
        }

        public IEnumerator<AutoHideWindowTabPage> GetEnumerator()
        {
            return _tps.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _tps.GetEnumerator();
        }
        #endregion

		#region Members

		/// <summary>
		/// An ordered list of tab pages owned by one pane. Adding or removing a page also adds or
		/// removes the page and its Button in the owner's Controls, and keeps the single selected
		/// page's IsSelected flag in step with _selectedIndex.
		/// </summary>
		[Serializable]
		public sealed class TabPageCollection : IList<AutoHideWindowTabPage>, IDisposable
		{
			AutoHideWindowPane _owner;
			List<AutoHideWindowTabPage> _items;
			/// <summary>
			/// -1 means no page is selected. Otherwise it indexes _items.
			/// </summary>
			int _selectedIndex;
			/// <summary>
			/// When true, emptying the collection through Remove, RemoveRange or Clear does not
			/// call the owner's OnPageZero.
			/// </summary>
			bool _suspendOnPage0;

			public TabPageCollection(AutoHideWindowPane owner)
			{
				_selectedIndex = -1;
				_owner = owner;
				_items = new List<AutoHideWindowTabPage>();
			}

			/// <summary>
			/// 現在選択されているタブページのインデックスを取得または設定します。
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public int SelectedIndex
			{
				get
				{ return _selectedIndex; }
				internal set
				{
					// An out-of-range value only deselects. Example: with 3 pages, 3 or -1 both
					// leave _selectedIndex at -1. The previous page's flag is always cleared
					// before the new one is set, so at most one page is marked.
					if (value < 0 || value > _items.Count - 1)
					{
						if (_selectedIndex > -1)
						{
							_items[_selectedIndex].IsSelected = false;
						}
						_selectedIndex = -1;
					}
					else
					{
						if (_selectedIndex > -1)
						{
							_items[_selectedIndex].IsSelected = false;
						}
						_selectedIndex = value;
						_items[_selectedIndex].IsSelected = true;
					}
				}
			}

			/// <summary>
			/// 現在選択されているタブページを取得または設定します。
			/// </summary>
			public AutoHideWindowTabPage SelectedTab
			{
				get
				{
					// An empty collection or a -1 index both yield null.
					if (_items.Count == 0)
						return null;

                    if (_selectedIndex > -1)
                        return this[_selectedIndex];
                    else
                        return null;
                }
				internal set
				{
					if (value == null)
					{
						if (_selectedIndex > -1)
						{
							_items[_selectedIndex].IsSelected = false;
						}
						_selectedIndex = -1;
					}
					else
					{
						if (_selectedIndex > -1)
						{
							_items[_selectedIndex].IsSelected = false;
						}
						// The index is found with IndexOf, so it follows the page's current
						// position in the list.
						_selectedIndex = _items.IndexOf(value);
						value.IsSelected = true;
					}
				}
			}

			/// <summary>
			/// Must run after the page is already in _items, because its index is read with
			/// IndexOf. The added page always becomes the selected one.
			/// </summary>
			void UpdateSIndexByAdd(AutoHideWindowTabPage old, AutoHideWindowTabPage item)
			{
				if (old != null)
					old.IsSelected = false;

				_selectedIndex = _items.IndexOf(item);
				item.IsSelected = true;
			}
			/// <summary>
			/// Called after a removal, with the page that was selected beforehand. If that page
			/// survives, it is reselected at its shifted index. If one page remains, that page is
			/// selected. Otherwise a stale index is clamped to the last page. Example: 3 pages with
			/// index 2 selected, remove it, and 2 pages remain, so the index becomes 1.
			/// </summary>
			void UpdateSIndexByRemove(AutoHideWindowTabPage old)
			{
				if (_items.Count < 1)
				{
					if (old != null)
						old.IsSelected = false;
					_selectedIndex = -1;
				}
				else
				{
					if (old != null && _items.Contains(old))
					{
						_selectedIndex = _items.IndexOf(old);
						old.IsSelected = true;
					}
					else
					{
						if (_items.Count == 1)
						{
							_selectedIndex = 0;
							_items[0].IsSelected = true;
						}
						else
						{
							if (_selectedIndex > -1)
							{
								if (_selectedIndex > _items.Count - 1)
								{
									_selectedIndex = _items.Count - 1;
								}
								_items[_selectedIndex].IsSelected = true;
							}
						}
					}
				}
			}

			/// <summary>
			/// ページ名を更新する
			/// </summary>
			/// <param name="item"></param>
			internal void SetText(AutoHideWindowTabPage item)
			{
				// The owner's tab bar text is written only when it differs from the page text. The
				// form caption is updated when the owner sits directly in an AutoHideWindowForm.
				if (!item.Text.Equals(_owner._tabbar.Text))
				{
					_owner._tabbar.Text = item.Text;
				}

				if (_owner.Parent is AutoHideWindowForm)
				{
					((AutoHideWindowForm)_owner.Parent).Text = item.Text;
				}
			}

			/// <summary>
			/// 指定したタブページのインデックスを返します。
			/// </summary>
			/// <param name="item"></param>
			/// <returns></returns>
			public int IndexOf(AutoHideWindowTabPage item)
			{ return _items.IndexOf(item); }

			/// <summary>
			/// 指定したインデックスにタブページを挿入します。
			/// </summary>
			/// <param name="index"></param>
			/// <param name="item"></param>
			public void Insert(int index, AutoHideWindowTabPage item)
			{
				Insert(index, item, false);
			}
			/// <summary>
			/// 指定したインデックスにタブページを挿入します。
			/// </summary>
			/// <param name="index"></param>
			/// <param name="item"></param>
			/// <param name="doSelect">true:挿入先のページを選択する。false:挿入前に選択していたページを選択する</param>
			public void Insert(int index, AutoHideWindowTabPage item, bool doSelect)
			{
				if (_items.Contains(item))
				{
					_owner.SuspendLayout();
					// The selected page is captured before the move, because removing and
					// reinserting shifts indices.
					AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

					_items.Remove(item);
					_items.Insert(index, item);

					if (old != null)
					{
						if (doSelect)
						{
							old.IsSelected = false;
							_selectedIndex = _items.IndexOf(item);
							item.IsSelected = true;
						}
						else
						{
							// The old page keeps the selection, and only its index is refreshed.
							// Example: A, B, C with C selected at 2; moving A to index 2 gives B,
							// C, A and the index becomes 1.
							_selectedIndex = _items.IndexOf(old);
						}
					}
					else
					{
						if (doSelect)
						{
							_selectedIndex = _items.IndexOf(item);
							item.IsSelected = true;
						}
					}

					_owner.ResumeLayout(false);
					_owner.DoUpdate();
				}
				else
				{
					// Captured before inserting, so UpdateSIndexByAdd can clear the previous
					// page's flag.
					AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

					_owner.BeginUpdate();

					_owner.SuspendHandleCollection();
						
					_items.Insert(index, item);

					_owner.Controls.Add(item.Button);
					_owner.Controls.Add(item);

					UpdateSIndexByAdd(old, item);

					_owner.ResumeHandleCollection();

					_owner.ResumeLayout(false);

					_owner.EndUpdate(true, true);
				}
			}
			/// <summary>
			/// 指定したインデックスのタブページを除去します。
			/// </summary>
			/// <param name="index"></param>
			public void RemoveAt(int index)
			{
				// An index outside 0..Count-1 is ignored without error.
				if (0 <= index && index < _items.Count)
				{
					_owner.BeginUpdate();

					_owner.SuspendHandleCollection();

					AutoHideWindowTabPage page = _items[index];
					// The selected page is read before RemoveAt shifts the list. If it is the
					// removed page, UpdateSIndexByRemove falls back to a neighbour.
					AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

					_items.RemoveAt(index);

					_owner.Controls.Remove(page);

					_owner.Controls.Remove(page.Button);

					UpdateSIndexByRemove(old);
					_owner.ResumeHandleCollection();
					_owner.ResumeLayout(false);
					_owner.EndUpdate(true, true);
				}
			}

			/// <summary>
			/// 指定したキーのタブページを除去する。
			/// </summary>
			/// <param name="key"></param>
			public void RemoveByKey(string key)
			{
				// Keys are looked up among all of the owner's Controls. A key naming a control
				// that is not a tab page is ignored, and a match goes through Remove, so last-page
				// handling applies.
				if (_owner.Controls.ContainsKey(key))
				{
					AutoHideWindowTabPage p = _owner.Controls[key] as AutoHideWindowTabPage;
					if (p != null)
					{
						Remove(p);
					}
				}
			}
			/// <summary>
			/// 指定したインデックスのタブページを返します。
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			public AutoHideWindowTabPage this[int index]
			{
				get { return _items[index]; }
				set { }
			}
			/// <summary>
			/// 指定したキーのタブページを返します。
			/// </summary>
			/// <param name="key"></param>
			/// <returns></returns>
			public AutoHideWindowTabPage this[string key]
			{
				// Searches the owner's Controls, so the result is null when the key is missing or
				// names a control of another type.
				get
				{ return _owner.Controls[key] as AutoHideWindowTabPage; }
			}
			/// <summary>
			/// 指定したキーのタブページの存在確認をする。
			/// </summary>
			/// <param name="key"></param>
			/// <returns></returns>
			public bool ContainsKey(string key)
			{
				return _owner.Controls.ContainsKey(key)
					&& (_owner.Controls[key] is AutoHideWindowTabPage);
			}
			/// <summary>
			/// 指定したキーのタブページのインデックスを取得する。
			/// </summary>
			/// <param name="key"></param>
			/// <returns></returns>
			public int IndexOfKey(string key)
			{
				// Returns -1 when no tab page has that key.
				if (ContainsKey(key))
					return _items.IndexOf((AutoHideWindowTabPage)_owner.Controls[key]);
				else
					return -1;
			}
			/// <summary>
			/// コレクションの終わりにタブページを追加します。
			/// </summary>
			/// <param name="item"></param>
			public void Add(AutoHideWindowTabPage item)
			{
				// A page already present is skipped, so Add never duplicates a page.
				if (!_items.Contains(item))
				{
					_owner.BeginUpdate();
					_owner.SuspendHandleCollection();

					AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

					_items.Add(item);

					_owner.Controls.Add(item);
					_owner.Controls.Add(item.Button);


					UpdateSIndexByAdd(old, item);
					_owner.ResumeHandleCollection();


					// Reaching exactly two pages with single-panel style on is the change from one
					// page to several, so the main rectangle is recalculated.
					if (_items.Count == 2 && _owner.EnabledSinglePanelStyle)
					{
						_owner.CalcMainRect();
					}

					_owner.EndUpdate(true, true);
				}
			}
			/// <summary>
			/// コレクションの終わりにタブページを追加します。
			/// </summary>
			/// <param name="items"></param>
			public void AddRange(AutoHideWindowTabPage[] items)
			{
				// A null or empty array does nothing, and no update is begun.
				if (items == null || items.Length == 0)
					return;

				_owner.BeginUpdate();
				_owner.SuspendHandleCollection();

				bool isSingleCalc = false;

				// Decided before adding: the collection is empty, or has one page in single-panel
				// style. Example: adding 2 pages to 1 such page gives 3 and triggers CalcMainRect;
				// adding 1 page to an empty collection does not.
				if (_items.Count == 0 || (_items.Count == 1 && _owner.EnabledSinglePanelStyle))
				{
					isSingleCalc = true;
				}

				// Pages and buttons are interleaved as page, button, page, button, so a single
				// Controls.AddRange call adds them all.
				Control[] ctrls = new Control[items.Length * 2];
				for (int i=0;i<items.Length;i++)
				{
					ctrls[i * 2] = items[i];
					ctrls[(i * 2) + 1] = items[i].Button;
				}


				AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

				_items.AddRange(items);
				_owner.Controls.AddRange(ctrls);
				// The last page of the added range becomes the selected page.
				UpdateSIndexByAdd(old, _items[_items.Count - 1]);

				_owner.ResumeHandleCollection();


				if (isSingleCalc && _items.Count > 1)
				{
					_owner.CalcMainRect();
				}

				_owner.EndUpdate(true, true);
			}
			/// <summary>
			/// コレクションからすべてのタブページを削除します。
			/// </summary>
			public void Clear()
			{
				_owner.SuspendLayout();
				_owner.SuspendHandleCollection();
				foreach (var item in _items)
				{
					_owner.Controls.Remove(item);
					_owner.Controls.Remove(item.Button);
				}

				// Read before _items.Clear, so UpdateSIndexByRemove can clear the old page's
				// IsSelected flag.
				AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

				_items.Clear();
				_selectedIndex = -1;

				UpdateSIndexByRemove(old);

				_owner.ResumeHandleCollection();

				_owner.ResumeLayout(false);

				// OnPageZero runs after layout has resumed, unless SuspendOnPage0 is set.
				if (!_suspendOnPage0)
				{
					_owner.OnPageZero();
				}
			}

			/// <summary>
			/// 指定した項目がコレクション内にあるかどうかを確認します。
			/// </summary>
			/// <param name="item"></param>
			/// <returns></returns>
			public bool Contains(AutoHideWindowTabPage item)
			{
				return _items.Contains(item);
			}
			/// <summary>
			/// 指定した配列にコレクション全体を指定したインデックスから始めてコピーします。
			/// </summary>
			/// <param name="array"></param>
			/// <param name="arrayIndex"></param>
			public void CopyTo(AutoHideWindowTabPage[] array, int arrayIndex)
			{
				_items.CopyTo(array, arrayIndex);
			}
			/// <summary>
			/// コレクションの要素数を取得。
			/// </summary>
			public int Count
			{
				get { return _items.Count; }
			}
			/// <summary>
			/// コレクションに読み取り操作のみが可能かどうかを示す値を表します。
			/// </summary>
			public bool IsReadOnly
			{
				get { return false; }
			}


			internal bool SuspendOnPage0
			{
				get { return _suspendOnPage0; }
				set { _suspendOnPage0 = value; }
			}
			/// <summary>
			/// コレクションからタブページを除去します。
			/// </summary>
			/// <param name="item"></param>
			/// <returns></returns>
			public bool Remove(AutoHideWindowTabPage item)
			{
				if (_items.Contains(item))
				{
					// Removing the only page suspends layout rather than beginning an update, and
					// calls OnPageZero before layout resumes unless SuspendOnPage0 is set.
					if (_items.Count == 1)
					{
						_owner.SuspendLayout();

						_owner.SuspendHandleCollection();

						_owner.Controls.Remove(item.Button);
						_owner.Controls.Remove(item);


						AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

						_items.Remove(item);

						UpdateSIndexByRemove(old);

						_owner.ResumeHandleCollection();

						if (!_suspendOnPage0)
						{
							_owner.OnPageZero();
							
							if (_owner != null)
								_owner.ResumeLayout(false);
						}
						else if (_owner != null)
						{
							_owner.ResumeLayout(false);
						}
					}
					else
					{
						// With other pages left, the removal is wrapped in BeginUpdate and
						// EndUpdate, and the selection moves through UpdateSIndexByRemove.
						_owner.BeginUpdate();

						_owner.SuspendHandleCollection();

						_owner.Controls.Remove(item.Button);
						_owner.Controls.Remove(item);

						AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

						_items.Remove(item);

						UpdateSIndexByRemove(old);

						_owner.ResumeHandleCollection();

						_owner.EndUpdate(true, true);
					}
						
					return true;
				}
				return false;
			}
			/// <summary>
			/// 指定したタブページ群をコレクションから除去します。
			/// </summary>
			/// <param name="items"></param>
			public bool RemoveRange(AutoHideWindowTabPage[] items)
			{
				// A null or empty array returns false and changes nothing.
				if (items == null || items.Length == 0)
					return false;
				bool ret = true;

				_owner.BeginUpdate();

				_owner.SuspendHandleCollection();

				AutoHideWindowTabPage old = (_selectedIndex > -1) ? _items[_selectedIndex] : null;

				foreach (AutoHideWindowTabPage item in items)
				{
					if (_items.Contains(item))
					{
						_owner.Controls.Remove(item.Button);
						_owner.Controls.Remove(item);
						_items.Remove(item);
					}
					else
					{
						// A page that is not in the collection makes the result false, but the
						// remaining pages are still removed.
						ret = false;
					}
				}

				UpdateSIndexByRemove(old);
									
				_owner.ResumeHandleCollection();

				_owner.EndUpdate(true, true);

				// OnPageZero is called only after EndUpdate, and only when every page is gone.
				if (_items.Count == 0 && !_suspendOnPage0)
				{
					_owner.OnPageZero();
				}

				return ret;
			}

			/// <summary>
			/// タブページについて、enumerator を返す。
			/// </summary>
			/// <returns></returns>
			public IEnumerator<AutoHideWindowTabPage> GetEnumerator()
			{
				return _items.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return _items.GetEnumerator();
			}

			#region IDisposable メンバ

			public void Dispose()
			{
				// Drops the page list and the owner reference. The pages remain in the owner's
				// Controls.
				_items.Clear();
				_owner = null;
			}

			#endregion
		}
        #endregion

        #region LayoutEngine
        internal sealed partial class AutoHideWindowingPaneLayoutEngine : LayoutEngine
        {
            bool _currentCalc;
            AutoHideWindowPane _owner;
            bool _isSlideMode=false;
            bool _lastCanhide;

            /// <summary>
            /// The engine keeps a reference to the pane it lays out until Dispose clears it.
            /// </summary>
            public AutoHideWindowingPaneLayoutEngine(AutoHideWindowPane pane)
            {
                _owner = pane;
            }


            /// <summary>
            /// A plain flag with no logic in its accessors.
            /// </summary>
            public bool IsSlideMode
            {
                get { return _isSlideMode; }
                set { _isSlideMode = value; }
            }

            #region IDisposable メンバ

            public void Dispose()
            {
                _owner = null;
            }

            #endregion

        }
        #endregion
    }
}
