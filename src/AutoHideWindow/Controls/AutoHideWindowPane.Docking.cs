/*
 * Handles docking and merging for a tabbed pane. A drop either docks the dragged page or pane
 * beside this one or merges it into this pane's tabs, depending on the ismerge flag and the bay's
 * CanMergeWithoutHelper condition. The CanMerge methods decide whether a point in client
 * coordinates counts as a merge target. The float methods move a pane or page out into an
 * AutoHideWindowForm. DockRoot, DockPaneRight and DockPaneBottom link panes into a layout tree,
 * which DockInsertPane rewires and GetInitPaneRect sizes. Moves are wrapped in
 * BeginUpdate/EndUpdate, and a floating form left with no pages is closed.
 */
namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;

  /// <summary>タブページを表示するパネルを表すコントロールです。</summary>
  public sealed partial class AutoHideWindowPane : AutoHideWindowBase, ISupportBeginUpdate, IEnumerable<AutoHideWindowTabPage> {

    /// <summary>ページをドッキングします。</summary>
    /// <param name="reserver">ドッキング予約中のページ。</param>
    /// <param name="drgevent">ドロップイベント引数。</param>
    internal void DoDockDropData(object reserver, DragEventArgs drgevent, bool ismerge, AutoHideWindowDirection dire) {

      // The drag data is checked first for a single tab page and then for a whole pane; any other
      // data does nothing. ismerge chooses between docking the dragged item as a separate pane on
      // side dire and merging it into this pane's tab list.
      if (drgevent.Data.GetDataPresent(typeof(AutoHideWindowTabPage))) {
        if (!ismerge) {
          AutoHideWindowTabPage newpage = drgevent.Data.GetData(typeof(AutoHideWindowTabPage)) as AutoHideWindowTabPage;

          // This bay's drop helper is hidden first. If the page came from a different bay, that
          // bay's helper is hidden too, so no overlay stays on screen after the drop.
          if (DockParentBay != null) {
            DockParentBay.DockRequestHideHelper();
          }
          AutoHideWindowPane pane = newpage.Parent as AutoHideWindowPane;
          if (pane.DockParentBay != null && !pane.DockParentBay.Equals(this.DockParentBay)) {
            pane.DockParentBay.DockRequestHideHelper();
          }


          if (newpage == null || !(newpage.Parent is AutoHideWindowPane))
            return;
          // Clears the drag state of the page's button so it does not stay in dragging mode once
          // the drop is handled.
          newpage.Button.ClearDragState();

          // The source form is read before the page is moved, because the move can leave the
          // source pane empty, and that form is then closed.
          AutoHideWindowForm form = pane.Parent as AutoHideWindowForm;

          this.BeginUpdate();
          // GetNewTabPane takes the dragged page out of its source pane into a new pane, and the
          // bay places that pane next to this one on side dire. The new pane gets an EndUpdate
          // here without a BeginUpdate in this method, the same pattern FloatPage follows after
          // GetNewTabPane.
          AutoHideWindowPane droppane = pane.GetNewTabPane(newpage, true, false);
          this.DockParentBay.Add(droppane, this, dire);
          droppane.EndUpdate();
          this.EndUpdate();

          // A floating form whose pane has no pages left after the move is closed.
          if (form != null && pane.TabCount == 0) {
            form.Close();
          }
        }
        else {
          // Merge branch for a single page: the dragged page is moved into this pane's tab list,
          // before the page that was under the pointer when there is one.
          AutoHideWindowTabPage dragTabPage = drgevent.Data.GetData(typeof(AutoHideWindowTabPage)) as AutoHideWindowTabPage;

          if (DockParentBay != null) {
            DockParentBay.DockRequestHideHelper();
          }
          if (dragTabPage != null) {
            dragTabPage.Button.ClearDragState();
          }
          else {
            return;
          }

          AutoHideWindowPane dragpane = dragTabPage.Parent as AutoHideWindowPane;
          if (dragpane != null) {
            if (dragpane.DockParentBay != null && !dragpane.DockParentBay.Equals(this.DockParentBay)) {
              dragpane.DockParentBay.DockRequestHideHelper();
            }
          }

          // For an edge drop (dire is not Middle) inside a bay, a page merge is refused when the
          // condition is None or OnlyPane. A Middle drop, or a pane with no bay, always goes
          // ahead.
          if (dire != AutoHideWindowDirection.Middle && this.DockParentBay != null) {
            AutoHideWindowBay.MergeCondition condition = this.DockParentBay.CanMergeWithoutHelper;
            if (condition == AutoHideWindowBay.MergeCondition.None || condition == AutoHideWindowBay.MergeCondition.OnlyPane) {
              return;
            }
          }

          // reserver is the page under the pointer. When it is a tab page, its drag state is
          // cleared and it becomes the insertion point for the dragged page.
          AutoHideWindowTabPage target = reserver as AutoHideWindowTabPage;
          if (target != null) {
            target.Button.ClearDragState();
          }

          // While this pane is in the Hiding state, the current tick count is stored in
          // AutoShowStopTick.
          if (this.HideStatus == AutoHideWindowHideStatus.Hiding) {
            AutoShowStopTick = Environment.TickCount;
          }

          // Moving between different panes. SuspendOnPage0 is held true on the source collection
          // while the page is removed and inserted here. Once it is reset, an empty source is
          // handled explicitly: its floating form is closed, or OnPageZero runs when it is docked.
          if (!this.Equals(dragpane)) {

            AutoHideWindowForm topform = dragpane.Parent as AutoHideWindowForm;
            dragpane.BeginUpdate();
            dragpane._tps.SuspendOnPage0 = true;
            dragpane._tps.Remove(dragTabPage);
            dragpane.EndUpdate();
            if (target != null) {
              // IndexOf returns -1 when the target page is not in this pane; the dragged page is
              // then appended instead of inserted.
              int index = this.IndexOf(target);
              if (index > -1) {
                this.BeginUpdate();
                this.Insert(index, dragTabPage);
                this.EndUpdate();
              }
              else {
                this.BeginUpdate();
                this._tps.Add(dragTabPage);
                this.EndUpdate();
              }
            }
            else {
              this.BeginUpdate();
              this._tps.Add(dragTabPage);
              this.EndUpdate();
            }
            dragpane._tps.SuspendOnPage0 = false;
            if (topform != null && dragpane.TabCount == 0) {
              topform.Close();
            }
            else if (dragpane.TabCount == 0) {
              dragpane.OnPageZero();
            }
          }
          else {
            // Reordering within the same pane. With a target, the page goes to the target's index.
            // Without one, it is inserted at Count - 1: with four pages that is position 3, just
            // before the last page.
            if (target != null) {
              int index = this.TabPages.IndexOf(target);
              this.BeginUpdate();
              this.TabPages.Insert(index, dragTabPage, true);
              this.EndUpdate();
            }
            else {
              this.BeginUpdate();
              this._tps.Insert(_tps.Count - 1, dragTabPage);
              this.EndUpdate();
            }
          }
        }
      }
      else if (drgevent.Data.GetDataPresent(typeof(AutoHideWindowPane))) {
        // Docking a whole pane as a separate pane beside this one.
        if (!ismerge) {

          AutoHideWindowPane _droppane = drgevent.Data.GetData(typeof(AutoHideWindowPane)) as AutoHideWindowPane;

          if (DockParentBay != null) {
            DockParentBay.DockRequestHideHelper();
          }

          if (_droppane == null)
            return;
          _droppane._tabbar.ClearDragState();

          if (_droppane.DockParentBay != null) {
            if (!_droppane.DockParentBay.Equals(this.DockParentBay)) {
              //hide form
              _droppane.DockParentBay.DockRequestHideHelper();
            }
          }

          /// 親子関係のチェック
          /// 子ペインに親と兄弟を入れようとしていないか？

          Control x = this;
          // Walks from this pane up the Parent chain. If the dragged pane is this pane or any
          // ancestor, isIn is set and nothing is moved, because a control cannot be placed inside
          // its own descendant. Dropping a pane onto itself stops on the first check.
          // EAfterDockedPane is still raised after this block in either case.
          bool isIn = false;
          do {
            if (x.Equals(_droppane)) {
              //drop fail;
              isIn = true;
              break;
            }
            x = x.Parent;
          }
          while (x != null);

          if (!isIn) {
            AutoHideWindowForm form = _droppane.Parent as AutoHideWindowForm;
            _droppane.BeginUpdate();
            this.BeginUpdate();
            // The pane is first detached from its current parent (a bay or a floating form) and
            // then added to this bay on side dire.
            _droppane.RemoveThis();
            this.DockParentBay.Add(_droppane, this, dire);

            if (form != null) {
              // The floating form's DoDisposeAutoHideWindowPane flag is cleared before Close,
              // since the pane it held is now docked. FloatThis sets the same flag when it wraps a
              // live pane in a form.
              form.DoDisposeAutoHideWindowPane = false;
              // Setting TopMost true and then false on the top-level form brings it to the front
              // of the z-order without leaving it topmost, so it comes forward as the floating
              // form closes.
              if (this.TopLevelControl is Form) {
                (this.TopLevelControl as Form).TopMost = true;
                (this.TopLevelControl as Form).TopMost = false;
              }
              form.Close();
            }

            // Updates end in the reverse order of the BeginUpdate calls above.
            this.EndUpdate();
            _droppane.EndUpdate();
          }

          if (this.EAfterDockedPane != null) {
            this.EAfterDockedPane(this, new ChangedPaneCompositionEventArgs(this, _droppane));
          }
        }
        else {
          // Merge branch for a whole pane: all of its pages are moved into this pane through
          // MergePane.
          if (DockParentBay != null) {
            DockParentBay.DockRequestHideHelper();
          }

          AutoHideWindowPane pane = drgevent.Data.GetData(typeof(AutoHideWindowPane)) as AutoHideWindowPane;
          if (pane.DockParentBay != null) {
            if (!pane.DockParentBay.Equals(this.DockParentBay)) {
              pane.DockParentBay.DockRequestHideHelper();
            }
          }

          // For an edge drop inside a bay, a pane merge is refused when the condition is None or
          // OnlyTabPage. On refusal, the drag state is cleared on the floating form if there is
          // one, otherwise on the pane's tab bar.
          if (dire != AutoHideWindowDirection.Middle && this.DockParentBay != null) {
            AutoHideWindowBay.MergeCondition condition = this.DockParentBay.CanMergeWithoutHelper;
            if (condition == AutoHideWindowBay.MergeCondition.None || condition == AutoHideWindowBay.MergeCondition.OnlyTabPage) {
              if (pane.Parent is AutoHideWindowForm) {
                (pane.Parent as AutoHideWindowForm).ClearDragState();
              }
              else {
                pane._tabbar.ClearDragState();
              }
              return;
            }
          }

          this.MergePane(pane);
        }
      }
    }

    /// <summary>
    /// Returns true when this pane has no bay, or when its bay's condition is Always or OnlyPane,
    /// the two conditions under which a whole pane may be merged. It returns false for None and
    /// OnlyTabPage.
    /// </summary>
    internal bool CanMergeForAutoHideWindowForm() {
      if (this.DockParentBay == null)
        return true;

      AutoHideWindowBay.MergeCondition condition = this.DockParentBay.CanMergeWithoutHelper;
      if (condition == AutoHideWindowBay.MergeCondition.Always || condition == AutoHideWindowBay.MergeCondition.OnlyPane) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Hit test for dropping a floating form onto this pane; cliPoint is in this pane's client
    /// coordinates. GetParentBay is used so that a pane that is itself floating is judged by its
    /// form's RootBay. With no bay at all, the whole client area accepts the drop.
    /// </summary>
    internal bool CanMergeFormToForm(Point cliPoint) {

      AutoHideWindowBay bay = this.GetParentBay();

      if (bay == null) {
        return this.ClientRectangle.Contains(cliPoint);
      }
      else {
        AutoHideWindowBay.MergeCondition condition = bay.CanMergeWithoutHelper;

        switch (condition) {
        case AutoHideWindowBay.MergeCondition.Always:
          // For a floating pane, Parent.Bounds is the form's screen rectangle. RectangleToClient
          // converts it into this pane's coordinates, so the form's frame counts as part of the
          // target. For example, with the form at screen (100,100) and the pane at (108,130), the
          // rectangle starts at (-8,-30).
          Rectangle rect = this.Parent is AutoHideWindowForm ? this.RectangleToClient(this.Parent.Bounds) : this.ClientRectangle;
          return rect.Contains(cliPoint);
        // For OnlyTabPage and for any other condition, only the tab strip area _rectTabs, or the
        // tab bar when it is visible, accepts a form.
        case AutoHideWindowBay.MergeCondition.OnlyTabPage:
          if (this._rectTabs.Contains(cliPoint)) {
            return true;
          }
          else {
            if (this._tabbar.Visible) {
              return this._tabbar.Bounds.Contains(cliPoint);
            }
            else {
              return false;
            }
          }
        case AutoHideWindowBay.MergeCondition.OnlyPane:
          Rectangle rect2 = this.Parent is AutoHideWindowForm ? this.RectangleToClient(this.Parent.Bounds) : this.ClientRectangle;
          return rect2.Contains(cliPoint);
        default:
          if (this._rectTabs.Contains(cliPoint)) {
            return true;
          }
          else {
            if (this._tabbar.Visible) {
              return this._tabbar.Bounds.Contains(cliPoint);
            }
            else {
              return false;
            }
          }
        }
      }
    }

    /// <summary>
    /// Hit test for a docked drop; isPane tells whether the dragged item is a whole pane rather
    /// than one page. A pane inside a floating form accepts the whole form area whatever the
    /// condition. A pane without a bay accepts its whole client area.
    /// </summary>
    internal bool CanMerge(Point cliPoint, bool isPane) {

      if (this.Parent is AutoHideWindowForm) {
        return this.RectangleToClient(this.Parent.Bounds).Contains(cliPoint);
      }

      if (this.DockParentBay == null) {
        return this.ClientRectangle.Contains(cliPoint);
      }

      AutoHideWindowBay.MergeCondition condition = this.DockParentBay.CanMergeWithoutHelper;

      // Always accepts anywhere in the client area. OnlyTabPage accepts pages anywhere but panes
      // only over the tabs. OnlyPane does the reverse. None, or any other value, accepts only over
      // _rectTabs or the visible tab bar.
      switch (condition) {
      case AutoHideWindowBay.MergeCondition.Always:
        return this.ClientRectangle.Contains(cliPoint);
      case AutoHideWindowBay.MergeCondition.OnlyTabPage:
        if (!isPane) {
          return this.ClientRectangle.Contains(cliPoint);
        }
        else {
          if (this._rectTabs.Contains(cliPoint)) {
            return true;
          }
          else {
            if (this._tabbar.Visible) {
              return this._tabbar.Bounds.Contains(cliPoint);
            }
            else {
              return false;
            }
          }
        }
      case AutoHideWindowBay.MergeCondition.OnlyPane:
        if (isPane) {
          return this.ClientRectangle.Contains(cliPoint);
        }
        else {
          if (this._rectTabs.Contains(cliPoint)) {
            return true;
          }
          else {
            return this._tabbar.Bounds.Contains(cliPoint);
          }
        }
      default:
        if (this._rectTabs.Contains(cliPoint)) {
          return true;
        }
        else {
          if (this._tabbar.Visible) {
            return this._tabbar.Bounds.Contains(cliPoint);
          }
          else {
            return false;
          }
        }
      }
    }

    /// <summary>
    /// Returns true only when close handling is not suspended, the pane is docked in a bay or
    /// floating in a form, it is not the main pane, and it is not in design mode. OnPageZero checks
    /// the same conditions.
    /// </summary>
    internal bool EnabledOnPage() {
      if (!this._suspendAll) {
        if (this.DockParentBay != null || this.Parent is AutoHideWindowForm) {
          if (this.IsMainPane == false && this.DesignMode == false) {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Runs when the pane has no pages left. A docked pane that is not the bay's primary pane is
    /// removed from its bay; otherwise a floating pane's form is closed. An EBeforeClosePane
    /// handler can cancel either action. Its DoDispose request is honoured only on the docked path.
    /// A primary docked pane is always kept.
    /// </summary>
    internal void OnPageZero() {
      if (!this._suspendAll) {
        if (this.DockParentBay != null || this.Parent is AutoHideWindowForm) {
          if (this.IsMainPane == false && this.DesignMode == false) {
            if (this.DockParentBay != null && !this.DockParentBay.Panes.IsPrimaryPane(this)) {
              if (this.EBeforeClosePane == null) {
                this.RemoveThis();
              }
              else {
                CancelAndDisposeEventArgs arg = new CancelAndDisposeEventArgs();
                this.EBeforeClosePane(this, arg);
                if (!arg.Cancel) {
                  this.RemoveThis();
                  if (arg.DoDispose) {
                    this.Dispose();
                  }
                }
              }
            }
            else if (this.Parent is AutoHideWindowForm) {
              AutoHideWindowForm foatingform = this.Parent as AutoHideWindowForm;
              if (this.EBeforeClosePane == null) {
                foatingform.Close();
              }
              else {
                CancelAndDisposeEventArgs arg = new CancelAndDisposeEventArgs();
                this.EBeforeClosePane(this, arg);
                if (!arg.Cancel) {
                  foatingform.Close();
                }
              }
            }
          }
        }
      }
    }

    /// <summary>指定したペインにこのペインを合併します。</summary>
    /// <returns>操作に成功したらtrue。</returns>
    /// <param name="pane">配置するペイン。</param>
    public bool MergePane(AutoHideWindowPane pane) {
      // Moves every page of pane into this pane and returns true. It returns false for null, or
      // when pane is this pane or one of its ancestors, using the same Parent-chain walk as the
      // drop code.
      if (pane == null) {
        return false;
      }

      //ドロップ失敗…自分の親なら…
      Control x = this;
      bool isIN = false;
      do {
        if (x.Equals(pane)) {
          //drop fail;
          isIN = true;
          break;
        }
        x = x.Parent;
      }
      while (x != null);

      if (!isIN) {

        AutoHideWindowForm form = pane.Parent as AutoHideWindowForm;
        // The source pane is detached first. Its pages are copied to an array before ClearTabPages
        // empties the collection, and they are then appended here in their original order.
        pane.RemoveThis();

        int tick = Environment.TickCount;
        AutoHideWindowTabPage[] tabPages = new AutoHideWindowTabPage[pane.TabCount];
        pane.BeginUpdate();
        pane.TabPages.CopyTo(tabPages, 0);
        pane.ClearTabPages();
        this.BeginUpdate();
        if (this.HideStatus == AutoHideWindowHideStatus.Hiding) {
          AutoShowStopTick = Environment.TickCount;
        }
        this.AddRange(tabPages);
        pane.EndUpdate(false);
        this.EndUpdate();

        // The source's floating form, if any, is closed only after the pages have moved, and then
        // EAfterMergedPane is raised with this pane and the emptied source.
        if (form != null) {
          form.Close();
        }

        if (this.EAfterMergedPane != null) {
          this.EAfterMergedPane(this, new ChangedPaneCompositionEventArgs(this, pane));
        }

        return true;
      }
      else {
        return false;
      }
    }

    /// <summary>このペインを浮動ペインにします。</summary>
    /// <returns>切り離しに成功すればtrue。</returns>
    public bool FloatThis(Point screenPoint) {
      // Floating works only for a pane that is docked in a bay, has a top-level control and has
      // EnabledBar set; otherwise it returns false without changing anything.
      if (this.DockParentBay == null || this.TopLevelControl == null) {
        return false;
      }

      if (!this.EnabledBar) {
        return false;
      }

      this.BeginUpdate();

      AutoHideWindowBay baPane = this.GetParentBay();
      // The bay and the owner are read before RemoveThis. After removal the pane has no parent, so
      // OnParentChanged clears the bay reference and TopLevelControl would be null.
      Control owner = baPane != null ? baPane as Control : this.TopLevelControl;

      this.RemoveThis();

      AutoHideWindowForm form = new AutoHideWindowForm(this);
      if (baPane != null) {
        form.RootBay = baPane;
      }
      form.DoDisposeAutoHideWindowPane = false;
      // The form's title is the selected tab's text, or empty when no tab is selected.
      form.Text = this.SelectedTab != null ? this.SelectedTab.Text : "";

      PointToScreen(this.Location);

      // ShowNoOwner is used when the bay does not use IWin32Window. Otherwise, and whenever there
      // is no bay, the form is shown with the top-level control or bay as its owner.
      if (baPane != null && !baPane.UseIWin32Window) {
        form.ShowNoOwner(owner, screenPoint);
      }
      else {
        form.Show(owner, screenPoint);
      }

      this.EndUpdate();

      return true;

    }

    /// <summary>
    /// This overload floats the pane at its own top-left corner in screen coordinates, and returns
    /// false when the pane has no top-level control.
    /// </summary>
    public bool FloatThis() {
      if (this.TopLevelControl != null) {
        Point screenPoint = this.PointToScreen(new Point(0, 0));
        return this.FloatThis(screenPoint);
      }
      else {
        return false;
      }
    }

    /// <summary>指定したページを浮動ペインにします。</summary>
    /// <returns>切り離しに成功すればtrue。</returns>
    /// <param name="page">切り離すページ。</param>
    public bool FloatPage(AutoHideWindowTabPage page, Point screenPoint) {
      // Floats one page, which must already belong to this pane. GetNewTabPane splits the page
      // into its own pane, and the new form wraps that pane and takes the page's text as its
      // title.
      if (this.TopLevelControl == null || page == null || !this._tps.Contains(page)) {
        return false;
      }

      AutoHideWindowBay baPane = this.GetParentBay();
      Control owner = baPane != null ? baPane as Control : this.TopLevelControl;

      this.BeginUpdate();
      AutoHideWindowPane newpnl = this.GetNewTabPane(page, true, false);
      AutoHideWindowForm form = new AutoHideWindowForm(newpnl);
      this.EndUpdate();
      newpnl.EndUpdate();
      form.Text = page.Text;

      if (baPane != null) {
        form.RootBay = baPane;
      }
      if (baPane != null && !baPane.UseIWin32Window) {
        form.ShowNoOwner(owner, screenPoint);
      }
      else {
        form.Show(owner, screenPoint);
      }

      return true;
    }

    /// <summary>
    /// This overload places the floating page at this pane's top-left corner in screen coordinates.
    /// </summary>
    public bool FloatPage(AutoHideWindowTabPage page) {
      if (this.TopLevelControl != null) {
        Point screenPoint = this.PointToScreen(new Point(0, 0));
        return this.FloatPage(page, screenPoint);
      }
      else {
        return false;
      }
    }



    void InitializeDockBay(AutoHideWindowBay bay) {
    }
    #region property
    [Browsable(false)]
    public AutoHideWindowBay DockParentBay {
      // Set only in OnParentChanged, so this is the bay that is the pane's direct parent, or null.
      get { return this._dockParentBay; }
    }

    /// <summary>
    /// Falls back to the floating form's RootBay, which the float methods set, so a floating pane
    /// still reaches the bay it came from.
    /// </summary>
    public AutoHideWindowBay GetParentBay() {
      if (this._dockParentBay != null) {
        return this._dockParentBay;
      }
      else {
        if (this.Parent is AutoHideWindowForm) {
          return (this.Parent as AutoHideWindowForm).RootBay;
        }
        else {
          return null;
        }
      }
    }

    /// <summary>
    /// Follows whether the direct parent is a bay. CalcMainRect runs again only when the docked
    /// state changes, from no bay to a bay or from a bay to none. Moving from one bay to another
    /// just swaps the reference. For example, moving a pane from a bay into a form makes newBay
    /// null, which clears the bay reference and recalculates.
    /// </summary>
    protected override void OnParentChanged(EventArgs e) {
      AutoHideWindowBay newBay = this.Parent as AutoHideWindowBay;
      if (this._dockParentBay == null && newBay != null) {
        this._dockParentBay = newBay;
        this.CalcMainRect();
      }
      else if (this._dockParentBay != null && newBay == null) {
        this._dockParentBay = null;
        this.CalcMainRect();
      }
      else {
        this._dockParentBay = newBay;
      }

      base.OnParentChanged(e);
    }

    /// <summary>
    /// Clears the dock-tree links and the design rectangle. Unlike DisposeDockItems, it leaves the
    /// bay reference as it is.
    /// </summary>
    void InitializeDockItems(AutoHideWindowPane root) {
      this._dockRoot = null;
      this._dockRectInitialized = false;
      this._dockNodeBottom = null;
      this._dockNodeRight = null;

      /// 自分がルートペイン
      this._dockNodeBottom = null;
      this._dockRectForDesign = Rectangle.Empty;
    }

    /// <summary>
    /// Drops the bay reference and the tree links. The direction fields and DockRect keep their
    /// values, but DockRect is marked uninitialized.
    /// </summary>
    void DisposeDockItems() {
      this._dockParentBay = null;
      this._dockRoot = null;
      this._dockRectInitialized = false;

      this._dockNodeBottom = null;
      this._dockNodeRight = null;
    }
    #endregion
    #region Dock

    [Browsable(false)]
    public AutoHideWindowPane DockRoot {
      // DockRoot is the pane this one hangs from in the layout tree. DockRootDirection tells
      // whether this pane is that pane's bottom child (Top) or its right child (Left). Clearing
      // DockRoot also marks DockRect uninitialized.
      get { return this._dockRoot; }
      internal set {
        this._dockRoot = value;
        if (value == null) {
          this._dockRectInitialized = false;
        }
      }
    }

    [Browsable(false)]
    public AutoHideWindowDirection DockRootDirection {
      get { return this._dockRootDirection; }
      internal set { this._dockRootDirection = value; }
    }

    [Browsable(false)]
    public AutoHideWindowPane DockPaneRight {
      get { return this._dockNodeRight; }
      internal set { this._dockNodeRight = value; }
    }

    [Browsable(false)]
    public AutoHideWindowPane DockPaneBottom {
      get { return this._dockNodeBottom; }
      internal set { this._dockNodeBottom = value; }
    }

    [Browsable(false)]
    public AutoHideWindowDirection DockPaneLastDirection {
      get { return this._dockPaneLastDirection; }
      internal set { this._dockPaneLastDirection = value; }
    }

    /// <summary>
    /// Any assignment marks the rectangle initialized. Only clearing DockRoot, or setting
    /// DockRectInitialized directly, resets that flag.
    /// </summary>
    internal Rectangle DockRect {
      get { return this._dockRect; }
      set {
        this._dockRect = value;
        this._dockRectInitialized = true;
      }
    }

    public Rectangle DockRectForDesign {
      get { return this._dockRectForDesign; }
      set { this._dockRectForDesign = value; }
    }

    /// <summary>
    /// Designer serialization hook: the rectangle is written only when it is non-empty with
    /// positive width and height.
    /// </summary>
    public bool ShouldSerializeDockRectForDesign() {
      return (!this._dockRectForDesign.IsEmpty
      && this._dockRectForDesign.Width > 0
      && this._dockRectForDesign.Height > 0);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Browsable(false)]
    [RefreshProperties(RefreshProperties.All)]
    public AutoHideWindowDirection DockDireWithMainPane {
      get { return this._dockDireWithMainPane; }
      set { this._dockDireWithMainPane = value; }
    }

    /// <summary>
    /// Written by the designer only for a pane that is docked in a bay and is not the main pane.
    /// </summary>
    public bool ShouldSerializeDockDireWithMainPane() {
      return (!this._isMainPane && this.DockParentBay != null);
    }

    /// <summary>
    /// Internal alias for the same field as DockDireWithMainPane.
    /// </summary>
    internal AutoHideWindowDirection DDWMPane {
      get { return this._dockDireWithMainPane; }
      set { this._dockDireWithMainPane = value; }
    }

    internal bool DockRectInitialized {
      get { return this._dockRectInitialized; }
      set { this._dockRectInitialized = value; }
    }
    #endregion


    #region utility
    /// <summary>
    /// A bay parent removes the pane through its own Remove. Any other parent uses Controls.Remove.
    /// A pane with no parent is left alone.
    /// </summary>
    public void RemoveThis() {
      if (this.Parent is AutoHideWindowBay) {
        (this.Parent as AutoHideWindowBay).Remove(this);
      }
      else if (this.Parent != null) {
        //壊れているので
        this.Parent.Controls.Remove(this);
      }
    }
    #endregion

    #region events
    /// <summary>
    /// The accessors expose the backing delegates so this code can test them for null and invoke
    /// them directly.
    /// </summary>
    internal ChangedPaneCompositionEventHandler EAfterCreatePane {
      get { return this.e_afterCreatePane; }
    }

    internal ChangedPaneCompositionEventHandler EAfterDockedPane {
      get { return this.e_afterDockedPane; }
    }

    internal ChangedPaneCompositionEventHandler EAfterMergedPane {
      get { return this.e_afterMergedPane; }
    }

    internal CancelAndDisposeEventHandler EBeforeClosePane {
      get { return this.e_beforeClosePane; }
    }

    /// <summary>trueの間、タブページが0になってもペインを閉じません。</summary>
    internal bool SuspendBeforeClosePane {
      // Write-only. While true, EnabledOnPage returns false and OnPageZero does nothing.
      set { this._suspendAll = value; }
    }
    #endregion

    /// <summary>AutoHideWindowBay.LoadFromから、設定のタブページをこのペインに戻します。</summary>
    internal void LoadFrom(AutoHideWindowPaneConfig conf, AutoHideWindowBay bay) {
      // Builds the page list from the configuration and skips entries for which GetPage returns
      // null.
      List<AutoHideWindowTabPage> pages = new List<AutoHideWindowTabPage>();
      if (conf.PageList != null) {
        foreach (AutoHideWindowTabPageInfo tpi in conf.PageList) {
          AutoHideWindowTabPage page = conf.GetPage(tpi);
          if (page != null) {
            pages.Add(page);
          }
        }
      }
      // Every current page and every configured page is taken out of its owning pane, with that
      // owner's SuspendOnPage0 held true during the removal. Current pages missing from the
      // configuration go to TrashPages. The configured pages are then added in configuration
      // order. For example, a pane holding A and B with a configuration of B and C ends up with B
      // and C, and A is trashed.
      this.BeginUpdate();
      this.IsFixedPane = conf.IsFixedPane;
      List<AutoHideWindowTabPage> olds = new List<AutoHideWindowTabPage>(this._tps);
      olds.AddRange(pages);
      foreach (AutoHideWindowTabPage page in olds) {
        AutoHideWindowPane owner = page.Parent as AutoHideWindowPane;
        if (owner != null) {
          owner._tps.SuspendOnPage0 = true;
          owner.Remove(page);
          owner._tps.SuspendOnPage0 = false;
        }
        if (!pages.Contains(page)) {
          conf.TrashPages.Add(page);
        }
      }
      this.AddRange(pages.ToArray());
      // The saved selection is applied only when it is zero or greater.
      if (conf.SelectedIndex > -1) {
        this._tps.SelectedIndex = conf.SelectedIndex;
      }
      this.EndUpdate(false);
    }

    #region Dock Methods
    /// <summary>
    /// Uses this pane's DockRect as the bounds and the parent bay's rate, so it needs DockParentBay
    /// to be set.
    /// </summary>
    internal Size GetInitPaneSize(AutoHideWindowPane pane) {
      return this.GetInitPaneSize(pane, this.DockRect);
    }

    /// <summary>
    /// Caps the pane's current size at the rate times the bounds; a zero dimension takes the full
    /// cap. For example, with bounds 800x600, a rate of 0.5 and a pane of 300x0, the result is 300
    /// by 300.
    /// </summary>
    internal Size GetInitPaneSize(AutoHideWindowPane pane, Rectangle bounds, double DockInsertMaxRate) {
      int w, h;

      w = pane.Width;
      h = pane.Height;
      if (w == 0) {

        w = (int)((double)bounds.Width * DockInsertMaxRate);
      }
      else {
        w = Math.Min(w, (int)((double)bounds.Width * DockInsertMaxRate));
      }
      if (h == 0) {
        h = (int)((double)bounds.Height * DockInsertMaxRate);
      }
      else {
        h = Math.Min(h, (int)((double)bounds.Height * DockInsertMaxRate));
      }

      return new Size(w, h);
    }
    /// <summary>
    /// Same calculation as the overload above, using DockParentBay.DockInsertMaxRate, so the pane
    /// must be docked.
    /// </summary>
    internal Size GetInitPaneSize(AutoHideWindowPane pane, Rectangle bounds) {
      int w, h;

      w = pane.Width;
      h = pane.Height;
      if (w == 0) {

        w = (int)((double)bounds.Width * this.DockParentBay.DockInsertMaxRate);
      }
      else {
        w = Math.Min(w, (int)((double)bounds.Width * this.DockParentBay.DockInsertMaxRate));
      }
      if (h == 0) {
        h = (int)((double)bounds.Height * this.DockParentBay.DockInsertMaxRate);
      }
      else {
        h = Math.Min(h, (int)((double)bounds.Height * this.DockParentBay.DockInsertMaxRate));
      }

      return new Size(w, h);
    }

    /// <summary>
    /// Cuts a rectangle for pane from the align side of this pane's DockRect. The size is clamped
    /// so this pane keeps its MinimumSize plus one splitter width. For example, with height 500,
    /// minimum 50, splitter 4 and a wanted 300: min(446, 300) = 300, then max(50, 300) = 300. Any
    /// other align returns Rectangle.Empty.
    /// </summary>
    internal Rectangle GetInitPaneRect(AutoHideWindowPane pane, AutoHideWindowDirection align) {

      Size size = this.GetInitPaneSize(pane, this.DockRect);
      switch (align) {
      case AutoHideWindowDirection.Top: {
          int h = Math.Max(this.MinimumSize.Height, Math.Min(this.DockRect.Height - this.MinimumSize.Height - this.DockParentBay.DockSplitWidth, size.Height));
          int w = this.DockRect.Width;
          return new Rectangle(this.DockRect.X, this.DockRect.Y,
            w, h);
        }
      case AutoHideWindowDirection.Left: {
          int h = this.DockRect.Height;
          int w = Math.Max(this.MinimumSize.Width, Math.Min(this.DockRect.Width - this.MinimumSize.Width - this.DockParentBay.DockSplitWidth, size.Width));
          return new Rectangle(this.DockRect.X, this.DockRect.Y,
            w, h);
        }
      case AutoHideWindowDirection.Bottom: {
          int h = Math.Max(this.MinimumSize.Height, Math.Min(this.DockRect.Height - this.MinimumSize.Height - this.DockParentBay.DockSplitWidth, size.Height));
          int w = this.DockRect.Width;
          // A bottom slice starts at the bottom edge minus its height, but never above the top
          // edge plus the minimum height.
          int y = Math.Max(this.DockRect.Top + this.MinimumSize.Height, this.DockRect.Bottom - h);
          return new Rectangle(
            this.DockRect.X,
            y,
            w, h);
        }
      case AutoHideWindowDirection.Right: {
          int h = this.DockRect.Height;
          int w = Math.Max(this.MinimumSize.Width, Math.Min(this.DockRect.Width - this.MinimumSize.Width - this.DockParentBay.DockSplitWidth, size.Width));
          int x = Math.Max(this.DockRect.Left + this.MinimumSize.Width,
            this.DockRect.Right - w);
          return new Rectangle(x, this.DockRect.Y, w, h);
        }
      }
      return Rectangle.Empty;
    }
    /// <summary>今よりもalignで指定した方向に新しいのを置く。</summary>
    internal Rectangle GetInitPaneRect(AutoHideWindowPane pane, AutoHideWindowPane parent, AutoHideWindowBay bay, AutoHideWindowDirection align, double DockInsertMaxRate) {

      switch (align) {
      case AutoHideWindowDirection.Top: {
          int h = Math.Max(parent.MinimumSize.Height, parent.DockRect.Height - parent.MinimumSize.Height - bay.DockSplitWidth);
          int w = this.DockRect.Width;
          return new Rectangle(parent.DockRect.X, parent.DockRect.Y,
            w, h);
        }
      case AutoHideWindowDirection.Left: {
          int h = parent.DockRect.Height;
          int w = Math.Max(parent.MinimumSize.Width, parent.DockRect.Width - parent.MinimumSize.Width - bay.DockSplitWidth);
          return new Rectangle(parent.DockRect.X, parent.DockRect.Y,
            w, h);
        }
      case AutoHideWindowDirection.Bottom: {
          int h = Math.Max(pane.MinimumSize.Height, pane.DockRect.Bottom - parent.DockRect.Bottom - bay.DockSplitWidth);
          int w = parent.DockRect.Width;
          int y = parent.DockRect.Bottom;
          return new Rectangle(
            parent.DockRect.X,
            y,
            w, h);
        }
      case AutoHideWindowDirection.Right: {
          int h = this.DockRect.Height;
          int w = Math.Max(pane.MinimumSize.Width, pane.DockRect.Right - parent.DockRect.Right - bay.DockSplitWidth);
          int x = parent.DockRect.Right;
          return new Rectangle(x, this.DockRect.Y, w, h);
        }

      }
      return Rectangle.Empty;
    }

    /// <summary>
    /// The largest extent along ori that still leaves the minimum size, one splitter and one pixel,
    /// but never less than the minimum. For example, a width of 400 with a minimum of 50 and a
    /// splitter of 4 gives 345.
    /// </summary>
    internal static int GetMaxRangeSize(AutoHideWindowPane pane, Orientation ori) {
      return ori == Orientation.Horizontal ? Math.Max(pane.DockRect.Width - pane.MinimumSize.Width - pane.DockParentBay.DockSplitWidth - 1, pane.MinimumSize.Width) :
  Math.Max(pane.DockRect.Height - pane.MinimumSize.Height - pane.DockParentBay.DockSplitWidth - 1, pane.MinimumSize.Height);
    }

    /// <summary>今よりもalignで指定した方向に新しいのを置く。</summary>
    internal void DockInsertPane(AutoHideWindowPane pane, AutoHideWindowDirection align) {
      // Each pane has at most one right child and one bottom child. Top and Left put pane in this
      // pane's place, under this pane's old root or as the bay's TopLeftPane, with this pane as
      // its child. Bottom and Right put pane between this pane and its existing child on that
      // side.
      switch (align) {
      case AutoHideWindowDirection.Top: {
          AutoHideWindowDirection tdire = this.DockRootDirection;
          /// align上方
          pane.DockRoot = this.DockRoot;
          pane.DockRootDirection = tdire;
          pane.DockPaneBottom = this;
          if (this.DockRoot == null) {
            this.DockParentBay.TopLeftPane = pane;
          }
          else if (tdire == AutoHideWindowDirection.Top) {
            this.DockRoot.DockPaneBottom = pane;
          }
          else {
            this.DockRoot.DockPaneRight = pane;
          }
          this.DockRoot = pane;
          this.DockRootDirection = AutoHideWindowDirection.Top;

          // This pane's right child moves to the new upper pane and keeps its Left direction, so
          // the side-by-side split stays at the outer level.
          if (this.DockPaneRight != null) {
            pane.DockPaneRight = this.DockPaneRight;
            this.DockPaneRight.DockRoot = pane;
            this.DockPaneRight.DockRootDirection = AutoHideWindowDirection.Left;
            this.DockPaneRight = null;
          }

          pane.DockPaneLastDirection = AutoHideWindowDirection.Bottom;
          Rectangle rect = this.GetInitPaneRect(pane, AutoHideWindowDirection.Top);
          pane.DockRect = rect;
          // This pane gives up the top slice. For example, a DockRect of (0,0,400,500) with a
          // slice height of 200 becomes (0,200,400,300).
          this.DockRect = new Rectangle(this.DockRect.X,
            this.DockRect.Y + rect.Height,
            this.DockRect.Width,
            this.DockRect.Height - rect.Height);

          break;
        }
      case AutoHideWindowDirection.Left: {
          AutoHideWindowDirection tdire = this.DockRootDirection;
          /// align左方
          pane.DockRoot = this.DockRoot;
          pane.DockRootDirection = tdire;
          pane.DockPaneRight = this;
          if (this.DockRoot == null) {
            this.DockParentBay.TopLeftPane = pane;
          }
          else if (tdire == AutoHideWindowDirection.Top) {
            this.DockRoot.DockPaneBottom = pane;
          }
          else {
            this.DockRoot.DockPaneRight = pane;
          }
          this.DockRoot = pane;
          this.DockRootDirection = AutoHideWindowDirection.Left;


          // This pane's bottom child moves to the new left pane, so the stacked split stays at the
          // outer level.
          if (this.DockPaneBottom != null) {
            pane.DockPaneBottom = this.DockPaneBottom;
            this.DockPaneBottom.DockRoot = pane;
            this.DockPaneBottom.DockRootDirection = AutoHideWindowDirection.Top;
            this.DockPaneBottom = null;
          }

          pane.DockPaneLastDirection = AutoHideWindowDirection.Right;
          Rectangle rect = this.GetInitPaneRect(pane, AutoHideWindowDirection.Left);
          pane.DockRect = rect;
          this.DockRect = new Rectangle(this.DockRect.X + rect.Width,
            this.DockRect.Y,
            this.DockRect.Width - rect.Width,
            this.DockRect.Height);
          break;
        }
      case AutoHideWindowDirection.Bottom: {
          // Pane takes over the existing bottom child and this pane's LastDirection, then becomes
          // this pane's bottom child.
          if (this.DockPaneBottom != null) {
            pane.DockPaneBottom = this.DockPaneBottom;
            pane.DockPaneLastDirection = this.DockPaneLastDirection;
            this.DockPaneBottom.DockRoot = pane;
            this.DockPaneBottom.DockRootDirection = AutoHideWindowDirection.Top;
          }
          this.DockPaneBottom = pane;
          this.DockPaneLastDirection = AutoHideWindowDirection.Bottom;
          pane.DockRoot = this;
          pane.DockRootDirection = AutoHideWindowDirection.Top;
          Rectangle rect = this.GetInitPaneRect(pane, AutoHideWindowDirection.Bottom);
          this.DockRect = new Rectangle(this.DockRect.X, this.DockRect.Y, this.DockRect.Width, this.DockRect.Height - rect.Height);
          pane.DockRect = rect;
          // The pushed-down child is laid out again below pane, and its Top is moved to match its
          // new DockRect.
          if (pane.DockPaneBottom != null) {
            Rectangle rect1 = pane.GetInitPaneRect(pane.DockPaneBottom, pane, this.DockParentBay, AutoHideWindowDirection.Bottom, this.DockParentBay.DockInsertMaxRate);
            pane.DockPaneBottom.DockRect = rect1;
            pane.DockPaneBottom.Top = rect1.Top;
          }

          break;
        }
      case AutoHideWindowDirection.Right: {
          // Same as Bottom, but along the right side: pane takes over the existing right child,
          // and that child's Left is moved to its new DockRect.
          if (this.DockPaneRight != null) {
            pane.DockPaneRight = this.DockPaneRight;
            pane.DockPaneLastDirection = this.DockPaneLastDirection;
            this.DockPaneRight.DockRoot = pane;
            this.DockPaneRight.DockRootDirection = AutoHideWindowDirection.Left;
          }
          this.DockPaneRight = pane;
          this.DockPaneLastDirection = AutoHideWindowDirection.Right;
          pane.DockRoot = this;
          pane.DockRootDirection = AutoHideWindowDirection.Left;
          Rectangle rect = this.GetInitPaneRect(pane, AutoHideWindowDirection.Right);
          this.DockRect = new Rectangle(this.DockRect.X, this.DockRect.Y, this.DockRect.Width - rect.Width, this.DockRect.Height);
          pane.DockRect = rect;
          if (pane.DockPaneRight != null) {
            Rectangle rect1 = pane.GetInitPaneRect(pane.DockPaneRight, pane, this.DockParentBay, AutoHideWindowDirection.Right, this.DockParentBay.DockInsertMaxRate);
            pane.DockPaneRight.DockRect = rect1;
            pane.DockPaneRight.Left = rect1.Left;
          }
          break;
        }
      default:
        break;
      }
    }
    #endregion
  }
}
