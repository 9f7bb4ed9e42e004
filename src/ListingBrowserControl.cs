/*
 * Shows a scrollable, owner-drawn text listing with a left gutter for breakpoint and
 * current-instruction markers, line selection, and drag-and-drop insertion of test components.
 * Line text is kept in an ArrayList, while the inner ListBox holds only numbered placeholder rows.
 * Each row is painted from the listing at the vertical scroll value plus the row index, with the
 * horizontal scroll value's number of characters cut from the front. Edits to the listing run
 * OnResize, which resizes the ListBox, recomputes both scroll bars and refills the placeholders.
 * Selection, breakpoints and the current-instruction index live in fields and appear only through
 * repainting, which the mutators request.
 */
namespace Agilent.BELDEREX.Scripting.Operation {
    using Agilent.BELDEREX.GuiModels;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    // オペレーション画面のリストイングブラウザーコントロール
    public class ListingBrowserControl : UserControl, IItemizing, IMessaging {
        /// <summary>
        /// Asked on drag-enter, drag-over and drop with the single selected line and the dragged
        /// data; returning true lets the drag show a Copy effect.
        /// </summary>
        public delegate bool TestComponentInsertionCallback(int line, IDataObject componentData);

        // テストコンポーネントの挿入ハンドラ
        public delegate void InsertComponentCallback(int line, IDataObject componentData);

        /// <summary>
        /// Line index of the current-instruction marker in the gutter; the constructor sets -1,
        /// which matches no line, so no marker is drawn.
        /// </summary>
        private int currentIR;

        // カレントTestComponentのインデックス情報を設定
        public int CurrentIR {
            get {
                return currentIR;
            }
            set {
                currentIR = value;
                // The marker is painted by the gutter panel, so only that panel needs repainting.
                operatorColumnPanel.Invalidate();
            }
        }

        private IItemizer itemizer;

        public void SetItemizer(IItemizer itemizer) {
            this.itemizer = itemizer;
        }

        private IMessenger messenger;

        public void SetMessenger(IMessenger messenger) {
            this.messenger = messenger;
        }

        /// <summary>
        /// The three focus and wheel events pass subscriptions straight to the inner ListBox, so
        /// handlers receive the ListBox, not this control, as sender.
        /// </summary>
        public event EventHandler ListingBrowserGotFocus {
            add {
                this.listingListBox.GotFocus += value;
            }
            remove {
                this.listingListBox.GotFocus -= value;
            }
        }

        public event EventHandler ListingBrowserLostFocus {
            add {
                this.listingListBox.LostFocus += value;
            }
            remove {
                this.listingListBox.LostFocus -= value;
            }
        }

        public event MouseEventHandler ListingBrowserMouseWheel {
            add {
                this.listingListBox.MouseWheel += value;
            }
            remove {
                this.listingListBox.MouseWheel -= value;
            }
        }

        /// <summary>
        /// Raised from the ListBox selection handler with the absolute line index, which is the
        /// clicked row plus the vertical scroll offset.
        /// </summary>
        private LineClickedEventHandler lineClickedEvent;

        public event LineClickedEventHandler LineClicked {
            add {
                lineClickedEvent += value;
            }
            remove {
                lineClickedEvent -= value;
            }
        }

        private ListingBrowserControl.TestComponentInsertionCallback testComponentInsertionCallback;

        public ListingBrowserControl.TestComponentInsertionCallback TestComponentInsertion {
            get {
                return testComponentInsertionCallback;
            }
            set {
                testComponentInsertionCallback = value;
            }
        }

        private ListingBrowserControl.InsertComponentCallback insertComponentCallback;

        /// <summary>
        /// Called on a drop that GetDragDropEffect accepted, with the first selected line as the
        /// insertion point.
        /// </summary>
        public ListingBrowserControl.InsertComponentCallback InsertComponent {
            get {
                return insertComponentCallback;
            }
            set {
                insertComponentCallback = value;
            }
        }

        /// <summary>
        /// The collections are created before InitializeComponent because that method sets the
        /// control's Size, which runs OnResize and reads the listing.
        /// </summary>
        public ListingBrowserControl() {
            listBoxMaxItemWidth = new ListBoxMaxItemWidth();
            this.listing = new ArrayList();
            this.selectedLines = new ArrayList();
            this.breakPoints = new ArrayList();
            this.currentIR = -1;
            this.selectionType = SelectionType.Line;
            this.notFocusBackColor = ListViewSelectedItemHighlighter.NotFocusBackColor;

            // This call is required by the Designer.
            InitializeComponent();

            // Selected rows use different colors with and without focus, so focus changes repaint
            // the ListBox.
            listingListBox.GotFocus += new EventHandler(this.listingListBox_GotFocus);
            listingListBox.LostFocus += new EventHandler(this.listingListBox_LostFocus);

            // Pressing either scroll bar hands focus back to the ListBox.
            vScrollBar.MouseDown += new MouseEventHandler(vScrollBar_MouseDown);
            hScrollBar.MouseDown += new MouseEventHandler(hScrollBar_MouseDown);
        }

        public void FocusListingBrowser() {
            this.listingListBox.Focus();
        }

        public bool ListingBrowserFocused {
            get {
                return this.listingListBox.Focused;
            }
        }

        /// <summary>
        /// Caches the widest measured line in pixels, so MeasureString runs over the listing only
        /// after an edit rather than on every row paint.
        /// </summary>
        private ListBoxMaxItemWidth listBoxMaxItemWidth;
        // LIstBoxの最大Width
        private class ListBoxMaxItemWidth {
            private int maxItemWidth;
            private bool invalidate;

            public ListBoxMaxItemWidth() {
                maxItemWidth = 0;
                invalidate = true;
            }

            public int MaxItemWidth {
                get {
                    return maxItemWidth;
                }
            }

            /// <summary>
            /// Any assignment, even false, marks the cache stale; only Validate clears the flag.
            /// </summary>
            public bool Invalidate {
                get {
                    return invalidate;
                }
                set {
                    invalidate = true;
                }
            }

            /// <summary>
            /// Measures every line with the given Graphics and font and keeps the largest width
            /// seen. The stored maximum is only compared against, never reset, so it does not
            /// shrink when lines are removed or cleared; a prior 400 with new widths 120 and 310
            /// stays 400.
            /// </summary>
            public void Validate(ArrayList list, Graphics graphics, Font font) {
                if (invalidate == true) {
                    for (int i = 0; i < list.Count; i++) {
                        SizeF stringSize = graphics.MeasureString((string)list[i], font);
                        Size size = stringSize.ToSize();
                        int itemWidth = size.Width;
                        this.maxItemWidth = this.maxItemWidth > itemWidth ? this.maxItemWidth : itemWidth;
                    }
                }
                this.invalidate = false;
            }
        }

        // 指定した位置にItemを挿入
        public void InsertLine(int index, string item) {
            this.listing.Insert(index, item);
            // Marks widths stale for the next paint and reruns OnResize so the ListBox height,
            // scroll ranges and placeholder rows match the new line count.
            this.listBoxMaxItemWidth.Invalidate = true;

            this.OnResize(EventArgs.Empty);
        }

        public void RemovetLine(int index) {
            this.listing.RemoveAt(index);
            // Same follow-up as InsertLine; the index must lie within the listing or
            // ArrayList.RemoveAt throws.
            this.listBoxMaxItemWidth.Invalidate = true;

            this.OnResize(EventArgs.Empty);
        }

        // 設定したItemを全てクリア
        public void ClearLines() {
            this.listing.Clear();
            this.listBoxMaxItemWidth.Invalidate = true;

            this.OnResize(EventArgs.Empty);
        }

        // 設定したItemのリストを取得
        public string[] Lines {
            get {
                // ToArray returns a new array, so changing it does not touch the listing.
                return (string[])this.listing.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Full text of every line, indexed by absolute line number.
        /// </summary>
        ArrayList listing;
        /// <summary>
        /// Absolute line indexes as boxed ints, sorted ascending after each add, so element 0 is
        /// the topmost selected line.
        /// </summary>
        ArrayList selectedLines;
        /// <summary>
        /// Absolute line indexes carrying a breakpoint; SetBreakPoint keeps them unique and in
        /// insertion order.
        /// </summary>
        ArrayList breakPoints;

        // 選択の種類を設定
        public SelectionType SelectionType {
            get {
                return this.selectionType;
            }
            set {
                this.selectionType = value;
                // Block mode changes only how selected rows are outlined in DrawItem.
                this.listingListBox.Invalidate();
            }
        }

        // 選択している行をすべてクリア
        public void ClearLineSelections() {
            this.selectedLines.Clear();
            this.listingListBox.Invalidate();
        }

        // 行を選択する(指定した行を選択行リストに追加する)
        public void AddSelectedLine(int index) {
            this.selectedLines.Add(index);
            // Sorting keeps the smallest index first, which DrawItem, the drag handlers and the
            // Move methods read as the selection's start.
            selectedLines.Sort();
            this.listingListBox.Invalidate();
        }

        // 複数行を選択する
        public void AddSelectedLines(int[] indices) {
            this.selectedLines.AddRange(indices);
            selectedLines.Sort();
            this.listingListBox.Invalidate();
            // Update paints the invalidated rows at once instead of waiting for the next paint
            // message.
            this.listingListBox.Update();
        }

        // 選択している行の数を取得
        public int SelectedLineCount {
            get {
                return this.selectedLines.Count;
            }
        }

        // 選択している行のIndexのリストを取得
        public int[] SelectedLines {
            get {
                return (int[])this.selectedLines.ToArray(typeof(int));
            }
        }

        // 指定した行にブレークポイントを設定
        public void SetBreakPoint(int index) {
            // Contains compares the boxed ints by value; setting a breakpoint on a line that
            // already has one throws InvalidOperationException.
            if (false == this.breakPoints.Contains(index)) {
                this.breakPoints.Add(index);
                this.operatorColumnPanel.Invalidate();
            } else {
                throw new InvalidOperationException("The Line is already set ON");
            }
        }

        // 全てのブレークポイントを解除
        public void ClearBreakPoints() {
            this.breakPoints.Clear();
            this.operatorColumnPanel.Invalidate();
        }

        // 設定されているブレークポイントの数を取得
        public int BreakPointCount {
            get {
                return this.breakPoints.Count;
            }
        }

        // 設定されているブレークポイントのインデックスのリストを取得
        public int[] BreakPoints {
            get {
                return (int[])this.breakPoints.ToArray(typeof(int));
            }
        }

        private void listingListBox_DrawItem(object sender, DrawItemEventArgs e) {
            if (e.Index >= 0) {
                string buf;
                if (e.Index + VTopIndex >= 0 && e.Index + VTopIndex < listing.Count) {
                    buf = (string)listing[e.Index + VTopIndex];                    
                } else {
                    buf = string.Empty;
                }

                int hTopIndex = HTopIndex;
                // Horizontal scrolling drops HTopIndex characters from the start, and a line
                // shorter than that draws empty; offset 5 turns "MOVE R1,R2" into "R1,R2".
                if (buf.Length >= hTopIndex) {
                    buf = buf.Remove(0, hTopIndex);
                } else {
                    buf = string.Empty;
                }

                if (selectedLines.Contains(VTopIndex + e.Index)) {
                    // With focus a selected row uses the system highlight colors; without it the
                    // row uses notFocusBackColor with normal text.
                    if (listingListBox.Focused) {
                        // セルの選択
                        e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), e.Bounds);
                        // 行の選択
                        e.Graphics.DrawString(buf, e.Font, new SolidBrush(SystemColors.HighlightText), e.Bounds, StringFormat.GenericDefault);
                    } else {
                        // セルの選択
                        e.Graphics.FillRectangle(new SolidBrush(notFocusBackColor), e.Bounds);
                        // 行の選択
                        e.Graphics.DrawString(buf, e.Font, new SolidBrush(SystemColors.ControlText), e.Bounds, StringFormat.GenericDefault);
                    }
                    // Block selection draws a dotted white outline around the selected run: side
                    // edges on every selected row, the top edge only on selectedLines[0] and the
                    // bottom edge only on its last element, which depends on the list being
                    // sorted.
                    if (selectionType == SelectionType.Block && listingListBox.Focused == true) {
                        Pen p = new Pen(Color.White, 3.0f);
                        p.DashStyle = DashStyle.Dot;
                        if (e.Index + VTopIndex == (int)selectedLines[0]) {
                            e.Graphics.DrawLine(p, e.Bounds.X, e.Bounds.Y, e.Bounds.Right, e.Bounds.Y);
                        }
                        e.Graphics.DrawLine(p, e.Bounds.X, e.Bounds.Y, e.Bounds.X, e.Bounds.Bottom);
                        e.Graphics.DrawLine(p, e.Bounds.Right - 1, e.Bounds.Y, e.Bounds.Right - 1, e.Bounds.Bottom);
                        if (e.Index + VTopIndex == (int)selectedLines[selectedLines.Count - 1]) {
                            e.Graphics.DrawLine(p, e.Bounds.X, e.Bounds.Bottom - 1, e.Bounds.Right, e.Bounds.Bottom - 1);
                        }
                    }
                } else {
                    e.Graphics.FillRectangle(new SolidBrush(SystemColors.Window), e.Bounds);
                    e.Graphics.DrawString(buf, e.Font, new SolidBrush(SystemColors.WindowText), e.Bounds, StringFormat.GenericDefault);
                }
            }
            // Widths are measured here because a Graphics is needed; the first paint after an edit
            // refreshes the cache and then the horizontal scroll range that depends on it.
            if (listBoxMaxItemWidth.Invalidate) {
                this.listBoxMaxItemWidth.Validate(this.listing, e.Graphics, e.Font);
                UpdateScrollBars();
            }
        }

        /// <summary>
        /// A click becomes LineClicked with the absolute line, then ClearSelected drops the
        /// ListBox's own selection so highlighting comes only from selectedLines. The second
        /// SelectedIndexChanged this raises sees index -1 and fails the range check.
        /// </summary>
        private void listingListBox_SelectedIndexChanged(object sender, EventArgs e) {
            // ListBoxのSelectしたIndexを取得
            if (GetSelectedIndexOfAbsoluteValue() >= 0 && GetSelectedIndexOfAbsoluteValue() < listing.Count) {
                // LineClickedEventHandlerにSelectされたイベントラインを渡す
                if (lineClickedEvent != null) {
                    this.lineClickedEvent.Invoke(this, new LineClickedEventArgs(GetSelectedIndexOfAbsoluteValue()));
                }
                // ListBoxの選択条件をクリアする
                this.listingListBox.ClearSelected();
            }
        }

        private void listingListBox_DragEnter(object sender, DragEventArgs e) {
            e.Effect = GetDragDropEffect(e);
        }

        private void listingListBox_DragOver(object sender, DragEventArgs e) {
            e.Effect = GetDragDropEffect(e);
        }

        private void listingListBox_DragDrop(object sender, DragEventArgs e) {
            // The drop goes to the first selected line, not the row under the cursor;
            // GetDragDropEffect has already required exactly one selected line.
            if (GetDragDropEffect(e) == DragDropEffects.Copy && insertComponentCallback != null) {
                insertComponentCallback.Invoke((int)selectedLines[0], e.Data);
            }
        }

        private void listingListBox_DragLeave(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Copy is offered only when the source allows exactly Copy, one line is selected and the
        /// TestComponentInsertion callback accepts the data for that line; otherwise None.
        /// </summary>
        private DragDropEffects GetDragDropEffect(DragEventArgs e) {
            if ((e.AllowedEffect == DragDropEffects.Copy) && (this.selectedLines.Count == 1) && (this.testComponentInsertionCallback != null)
                && this.testComponentInsertionCallback.Invoke((int)this.selectedLines[0], e.Data)) {
                return DragDropEffects.Copy;
            }
            return DragDropEffects.None;
        }

        private void listingListBox_GotFocus(object sender, System.EventArgs e) {
            this.listingListBox.Invalidate();
        }

        private void listingListBox_LostFocus(object sender, System.EventArgs e) {
            this.listingListBox.Invalidate();
        }

        private void operatorColumnPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
            // ブレークポイントの表示、CurrentIRの表示を行う
            for (int i = 0; i < listing.Count; i++) {
                if (i >= VTopIndex) {
                    if (breakPoints.Contains(i)) {
                        // Indicator bitmaps are loaded from embedded resources scoped by this
                        // type's namespace; white is made transparent and each bitmap is disposed
                        // after drawing.
                        Bitmap bmp = new Bitmap(GetType(), "BreakPointIndicator.bmp");
                        bmp.MakeTransparent(Color.White);
                        e.Graphics.DrawImage(bmp, 0, (i - VTopIndex) * listingListBox.ItemHeight);
                        bmp.Dispose();
                    }
                    // When a line has both, the current-instruction marker is drawn over the
                    // breakpoint.
                    if (currentIR == i) {
                        Bitmap bmp = new Bitmap(GetType(), "CurrentIRIndicator.bmp");
                        bmp.MakeTransparent(Color.White);
                        e.Graphics.DrawImage(bmp, 0, (i - VTopIndex) * listingListBox.ItemHeight);
                        bmp.Dispose();
                    }
                }
            }

            // Draws a one-pixel black separator just left of mainPanel; mainPanel's X is measured
            // in the shared parent, which matches this panel's coordinates because the gutter is
            // docked at X 0.
            Point from, to;
            Point buf = mainPanel.Location;
            from = new Point(buf.X - 1, 0);
            to = new Point(this.mainPanel.Location.X - 1, mainPanel.Size.Height - 1);
            e.Graphics.DrawLine(new Pen(Color.Black, 1), from, to);
        }

        private void vScrollBar_ValueChanged(object sender, System.EventArgs e) {
            // Both the text and the gutter markers are positioned from VTopIndex, so both repaint.
            this.listingListBox.Invalidate();
            this.operatorColumnPanel.Invalidate();
        }

        private void hScrollBar_ValueChanged(object sender, System.EventArgs e) {
            // Only the text depends on HTopIndex.
            this.listingListBox.Invalidate();
        }

        /// <summary>
        /// Dragging either scroll bar returns focus to the ListBox.
        /// </summary>
        private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
            this.listingListBox.Focus();
        }

        private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
            this.listingListBox.Focus();
        }

        private void vScrollBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            this.listingListBox.Focus();
        }

        private void hScrollBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            this.listingListBox.Focus();
        }

        private void operatorColumnPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            this.listingListBox.Focus();
        }

        // ListingBrowserの上へスクロール
        public void ScrollUp() {
            // Scrolling happens only when the content is longer than one page, that is when
            // LargeChange (visible rows) does not exceed Maximum - Minimum; it moves up one line
            // unless that would pass Minimum.
            if (this.vScrollBar.LargeChange <= this.vScrollBar.Maximum - this.vScrollBar.Minimum) {
                if (this.vScrollBar.Value - this.vScrollBar.SmallChange >= this.vScrollBar.Minimum) {
                    this.vScrollBar.Value -= this.vScrollBar.SmallChange;
                }
            }
        }

        // ListingBrowserの下へスクロール
        public void ScrollDown() {
            if (this.vScrollBar.LargeChange <= this.vScrollBar.Maximum - this.vScrollBar.Minimum) {
                // The last full page starts at Maximum - LargeChange + 1; with 100 lines and 21
                // rows, Maximum is 99 and the value stops at 79 because 79 + 21 > 99.
                if (this.vScrollBar.Value + this.vScrollBar.LargeChange <= this.vScrollBar.Maximum) {
                    this.vScrollBar.Value += this.vScrollBar.SmallChange;
                }
            }
        }

        // ListingBrowserの上へページスクロール
        public void ScrollPageUp() {
            // Moves up one page, clamped to Minimum.
            if (this.vScrollBar.LargeChange <= this.vScrollBar.Maximum - this.vScrollBar.Minimum) {
                if (this.vScrollBar.Value - this.vScrollBar.LargeChange >= this.vScrollBar.Minimum) {
                    this.vScrollBar.Value -= this.vScrollBar.LargeChange;
                } else {
                    this.vScrollBar.Value = this.vScrollBar.Minimum;
                }
            }
        }

        // ListingBrowserの下へページスクロール
        public void ScrollPageDown() {
            if (this.vScrollBar.LargeChange <= this.vScrollBar.Maximum - this.vScrollBar.Minimum) {
                // Moves down one page but never past the last full page start; value 70 with 21
                // rows and Maximum 99 lands on 79 rather than 91.
                if (this.vScrollBar.Value + this.vScrollBar.LargeChange <= this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1) {
                    this.vScrollBar.Value += this.vScrollBar.LargeChange;
                } else {
                    this.vScrollBar.Value = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
                }
            }
        }

        // ListingBrowserを先頭までスクロール
        public void ScrollHome() {
            this.vScrollBar.Value = this.vScrollBar.Minimum;
        }

        // ListingBrowserを最後までスクロール
        public void ScrollEnd() {
            // With fewer lines than rows this gives 0, because UpdateScrollBars keeps Maximum + 1
            // at least LargeChange.
            this.vScrollBar.Value = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
        }

        // 選択ラインを上に移動
        public void MoveSelectionUp() {
            // Starts from the top selected line, or the top visible line without a selection,
            // steps up unless already at 0, makes that the only selection, and scrolls it to the
            // top row if it is off screen.
            int index;
            if (this.SelectedLineCount == 0) {
                index = this.VTopIndex;
            } else {
                index = this.SelectedLines[0];
            }

            if (index > 0) {
                index--;
            }

            this.ClearLineSelections();

            this.AddSelectedLine(index);
            if (IsSelectedLineInScreen() == false) {
                this.vScrollBar.Value = index;
            }
        }

        // 選択ラインを下に移動
        public void MoveSelectionDown() {
            // Without a selection the start is GetDisplayedLineAtBottom, the first line below the
            // view, then one more; top 10 with 21 rows gives 31, then 32, shown as the bottom row
            // with the scroll value at 12.
            if (false == IsLineSelected()) {
                UpdateSelectedLine(GetMoveDownNext(GetDisplayedLineAtBottom()));
                DisplayOnBottom(GetSelectedLine());
                return;
            }

            // A visible selection moves one line and scrolls only if it left the view, keeping it
            // as the bottom row.
            if (IsSelectedLineInScreen()) {
                UpdateSelectedLine(GetMoveDownNext(GetSelectedLine()));
                if (false == IsSelectedLineInScreen()) {
                    DisplayOnBottom(GetSelectedLine());
                }
                return;
            }

            // An off-screen selection moves one line and is brought back at the top when it is at
            // or above VTopIndex, otherwise at the bottom.
            UpdateSelectedLine(GetMoveDownNext(GetSelectedLine()));
            if (IsSelectedLineOverVisibleArea()) {
                DisplayOnTop(GetSelectedLine());
            } else {
                DisplayOnBottom(GetSelectedLine());
            }
        }

        // 選択ラインを1ページ上に移動
        public void MoveSelectionPageUp() {
            int index;
            if (this.SelectedLineCount == 0) {
                index = this.VTopIndex;
            } else {
                index = this.SelectedLines[0];
            }

            if (index == this.VTopIndex) {
                if (this.VTopIndex - this.mainPanel.Size.Height / this.listingListBox.ItemHeight > 0) {
                    index = this.VTopIndex - this.mainPanel.Size.Height / this.listingListBox.ItemHeight;
                } else {
                    index = 0;
                }
            } else {
                index = this.VTopIndex;
            }

            this.ClearLineSelections();

            this.AddSelectedLine(index);
            if (this.IsSelectedLineInScreen() == false) {
                this.vScrollBar.Value = index;
            }
        }

        // 選択ラインを1ページ下に移動
        public void MoveSelectionPageDown() {
            int index;
            if (this.SelectedLineCount == 0) {
                index = this.VTopIndex + this.mainPanel.Size.Height / this.listingListBox.ItemHeight - 1;
            } else {
                index = this.SelectedLines[0];
            }

            if (index == this.VTopIndex + this.mainPanel.Size.Height / this.listingListBox.ItemHeight - 1) {
                if (index + this.mainPanel.Size.Height / this.listingListBox.ItemHeight - 1 < this.listing.Count - 1) {
                    index += this.mainPanel.Size.Height / this.listingListBox.ItemHeight - 1;
                } else {
                    index = this.listing.Count - 1;
                }
            } else {
                if (this.VTopIndex + this.mainPanel.Size.Height / this.listingListBox.ItemHeight < this.listing.Count - 1) {
                    index = this.VTopIndex + this.mainPanel.Size.Height / this.listingListBox.ItemHeight - 1;
                } else {
                    index = this.listing.Count - 1;
                }
            }

            this.ClearLineSelections();

            this.AddSelectedLine(index);
            if (this.IsSelectedLineInScreen() == false) {
                this.vScrollBar.Value = index - this.mainPanel.Size.Height / this.listingListBox.ItemHeight + 1;
            }
        }

        // 選択ラインを先頭まで移動
        public void MoveSelectionHome() {
            ScrollHome();

            ClearLineSelections();

            AddSelectedLine(0);
        }

        // 選択ラインを最後まで移動
        public void MoveSelectionEnd() {
            ScrollEnd();

            ClearLineSelections();

            // With an empty listing this adds -1 as the selected line.
            AddSelectedLine(listing.Count - 1);
        }

        // 指定した行が表示画面内にくるようにスクロール
        public void ScopeLine(int index) {
            if (index < VTopIndex) {
                this.vScrollBar.Value = index;
            } else {
                if (index > VTopIndex + this.mainPanel.Size.Height / this.listingListBox.ItemHeight - 1) {
                    this.vScrollBar.Value = Math.Min(index, this.listing.Count - mainPanel.Size.Height / listingListBox.ItemHeight);
                }
            }
        }

        private SelectionType selectionType;

        /// <summary>
        /// The ListBox is made as tall as all lines, or at least the panel, so its height /
        /// ItemHeight sets the scroll range and placeholder count; 100 lines of 18 px give 1800 px.
        /// The scroll bars are updated before the rows are rebuilt.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            int listingListBoxSize = listing.Count * listingListBox.ItemHeight;
            listingListBoxSize = Math.Max(listingListBoxSize, mainPanel.Size.Height);
            this.listingListBox.Size = new Size(this.listingListBox.Size.Width, listingListBoxSize);

            UpdateScrollBars();
            RebuildListingListBox();
        }

        /// <summary>
        /// Converts the ListBox's row selection to a line index by adding the scroll offset; -1
        /// when no row is selected.
        /// </summary>
        private int GetSelectedIndexOfAbsoluteValue() {
            if (this.listingListBox.SelectedIndex != -1) {
                return this.listingListBox.SelectedIndex + VTopIndex;
            } else {
                return -1;
            }
        }

        private bool IsLineSelected() {
            return (SelectedLineCount == 0) ? false : true;
        }

        /// <summary>
        /// True when the first selected line is at or above the top visible row; false without a
        /// selection.
        /// </summary>
        private bool IsSelectedLineOverVisibleArea() {
            if (IsLineSelected()) {
                return (SelectedLines[0] > VTopIndex) ? false : true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected.
        /// </summary>
        private int GetSelectedLine() {
            if (SelectedLineCount != 0) {
                return SelectedLines[0];
            } else {
                return -1;
            }
        }

        /// <summary>
        /// Returns the line just below the last visible row, not the last visible row itself.
        /// </summary>
        private int GetDisplayedLineAtBottom() {
            return VTopIndex + mainPanel.Size.Height / listingListBox.ItemHeight;
        }

        /// <summary>
        /// Clamps at the last line; a line already beyond it comes back unchanged.
        /// </summary>
        private int GetMoveDownNext(int line) {
            if (line < listing.Count - 1) {
                ++line;
            }
            return line;
        }

        private void UpdateSelectedLine(int line) {
            ClearLineSelections();
            AddSelectedLine(line);
        }

        private void DisplayOnTop(int line) {
            vScrollBar.Value = line;
        }

        private void DisplayOnBottom(int line) {
            vScrollBar.Value = line - mainPanel.Size.Height / listingListBox.ItemHeight + 1;
        }

        /// <summary>
        /// Each placeholder item carries only its row number as text, which DrawItem does not use;
        /// their count follows the ListBox height, so it is the line count or the visible row
        /// count, whichever is larger.
        /// </summary>
        private void RebuildListingListBox() {
            this.listingListBox.BeginUpdate();

            this.listingListBox.Items.Clear();
            for (int i = 0; i < this.listingListBox.Size.Height / this.listingListBox.ItemHeight; ++i) {
                this.listingListBox.Items.Add(i.ToString());
            }
            this.listingListBox.Invalidate();

            this.listingListBox.EndUpdate();

            operatorColumnPanel.Invalidate();
        }

        private void UpdateScrollBars() {
            // Guards the divisions. Maximum is the placeholder count minus one and LargeChange the
            // visible rows; the ListBox is at least as tall as the panel, so Maximum + 1 is at
            // least LargeChange and the clamp below never goes negative.
            if (this.listingListBox.ItemHeight > 0) {
                this.vScrollBar.Maximum = Math.Max(this.listingListBox.Size.Height / this.listingListBox.ItemHeight - 1, 0);
                this.vScrollBar.SmallChange = 1;
                this.vScrollBar.LargeChange = Math.Max(this.mainPanel.Size.Height / this.listingListBox.ItemHeight, 0);
                // A value past the new last-page start is pulled back; shrinking to 50 lines
                // (Maximum 49) with 21 rows leaves it at 29.
                if (this.vScrollBar.Value + this.vScrollBar.LargeChange > this.vScrollBar.Maximum + 1) {
                    this.vScrollBar.Value = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
                }
            }

            int maxStringLength = MaxStringLength;
            // Estimates one character's pixel width as the widest measured line over the longest
            // character count, plus one, so the bar counts characters and Maximum becomes that
            // length minus one; 400 px over 40 characters gives 11, Maximum 39 and LargeChange 244
            // / 11 - 1 = 21.
            int charWidth = maxStringLength > 0 ? listBoxMaxItemWidth.MaxItemWidth / maxStringLength + 1 : 0;
            int itemMaxWidth = charWidth * maxStringLength;
            // An empty listing gives a width of 0 and leaves the horizontal bar as it was.
            if (charWidth != 0) {
                this.hScrollBar.Maximum = Math.Max(itemMaxWidth / charWidth - 1, 0);
                this.hScrollBar.SmallChange = 1;
                this.hScrollBar.LargeChange = Math.Max(this.listingListBox.Size.Width / charWidth - 1, 0);
                if (this.hScrollBar.Value + this.hScrollBar.LargeChange > this.hScrollBar.Maximum + 1) {
                    this.hScrollBar.Value = this.hScrollBar.Maximum - this.hScrollBar.LargeChange + 1;
                }
            }
        }

        /// <summary>
        /// True when the first selected line lies from VTopIndex up to, but not including,
        /// VTopIndex plus the visible row count.
        /// </summary>
        private bool IsSelectedLineInScreen() {
            if (this.SelectedLineCount > 0) {
                if (this.SelectedLines[0] >= this.VTopIndex) {
                    if (this.SelectedLines[0] < this.VTopIndex + this.mainPanel.Size.Height / this.listingListBox.ItemHeight) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Longest line in characters; 0 for an empty listing.
        /// </summary>
        private int MaxStringLength {
            get {
                int maxStringLength = 0;
                for (int i = 0; i < listing.Count; i++) {
                    string tmpStr = (string)this.listing[i];
                    maxStringLength = Math.Max(tmpStr.Length, maxStringLength);
                }
                return maxStringLength;
            }
        }

        /// <summary>
        /// The vertical scroll value is the absolute index of the top visible line.
        /// </summary>
        private int VTopIndex {
            get {
                return this.vScrollBar.Value;
            }
        }

        /// <summary>
        /// The horizontal scroll value is the number of leading characters hidden on every line.
        /// </summary>
        private int HTopIndex {
            get {
                return this.hScrollBar.Value;
            }
        }

        /// <summary>
        /// Background for selected rows while the ListBox lacks focus.
        /// </summary>
        private System.Drawing.Color notFocusBackColor;

        private System.ComponentModel.Container components;
        /// <summary>
        /// Its height divided by ItemHeight is the visible row count used by the paging, scoping
        /// and scroll-range code.
        /// </summary>
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.Panel hScrollBarPanel;
        private System.Windows.Forms.Panel padPanel;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.Panel operatorColumnPanel;
        private System.Windows.Forms.Panel basePanel;
        private System.Windows.Forms.ListBox listingListBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.listingListBox = new System.Windows.Forms.ListBox();
            this.hScrollBarPanel = new System.Windows.Forms.Panel();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.padPanel = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.operatorColumnPanel = new System.Windows.Forms.Panel();
            this.basePanel = new System.Windows.Forms.Panel();
            this.mainPanel.SuspendLayout();
            this.hScrollBarPanel.SuspendLayout();
            this.basePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.SystemColors.Window;
            this.mainPanel.Controls.Add(this.listingListBox);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(16, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(244, 388);
            this.mainPanel.TabIndex = 3;
            // 
            // listingListBox
            // 
            this.listingListBox.AllowDrop = true;
            this.listingListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listingListBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.listingListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listingListBox.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listingListBox.ItemHeight = 18;
            this.listingListBox.Location = new System.Drawing.Point(0, 0);
            this.listingListBox.Name = "listingListBox";
            this.listingListBox.Size = new System.Drawing.Size(244, 18);
            this.listingListBox.TabIndex = 1;
            this.listingListBox.TabStop = false;
            this.listingListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listingListBox_DrawItem);
            this.listingListBox.SelectedIndexChanged += new System.EventHandler(this.listingListBox_SelectedIndexChanged);
            this.listingListBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.listingListBox_DragDrop);
            this.listingListBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.listingListBox_DragEnter);
            this.listingListBox.DragOver += new System.Windows.Forms.DragEventHandler(this.listingListBox_DragOver);
            this.listingListBox.DragLeave += new System.EventHandler(this.listingListBox_DragLeave);
            // 
            // hScrollBarPanel
            // 
            this.hScrollBarPanel.Controls.Add(this.hScrollBar);
            this.hScrollBarPanel.Controls.Add(this.padPanel);
            this.hScrollBarPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBarPanel.Location = new System.Drawing.Point(0, 388);
            this.hScrollBarPanel.Name = "hScrollBarPanel";
            this.hScrollBarPanel.Size = new System.Drawing.Size(276, 16);
            this.hScrollBarPanel.TabIndex = 0;
            // 
            // hScrollBar
            // 
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(260, 16);
            this.hScrollBar.TabIndex = 1;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
            // 
            // padPanel
            // 
            this.padPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.padPanel.Location = new System.Drawing.Point(260, 0);
            this.padPanel.Name = "padPanel";
            this.padPanel.Size = new System.Drawing.Size(16, 16);
            this.padPanel.TabIndex = 0;
            // 
            // vScrollBar
            // 
            this.vScrollBar.AllowDrop = true;
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(260, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(16, 388);
            this.vScrollBar.TabIndex = 2;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            // 
            // operatorColumnPanel
            // 
            this.operatorColumnPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.operatorColumnPanel.Location = new System.Drawing.Point(0, 0);
            this.operatorColumnPanel.Name = "operatorColumnPanel";
            this.operatorColumnPanel.Size = new System.Drawing.Size(16, 388);
            this.operatorColumnPanel.TabIndex = 1;
            this.operatorColumnPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.operatorColumnPanel_Paint);
            this.operatorColumnPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.operatorColumnPanel_MouseDown);
            // 
            // basePanel
            // 
            this.basePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.basePanel.Controls.Add(this.mainPanel);
            this.basePanel.Controls.Add(this.vScrollBar);
            this.basePanel.Controls.Add(this.operatorColumnPanel);
            this.basePanel.Controls.Add(this.hScrollBarPanel);
            this.basePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basePanel.Location = new System.Drawing.Point(0, 0);
            this.basePanel.Name = "basePanel";
            this.basePanel.Size = new System.Drawing.Size(280, 408);
            this.basePanel.TabIndex = 4;
            // 
            // ListingBrowserControl
            // 
            this.Controls.Add(this.basePanel);
            this.Name = "ListingBrowserControl";
            this.Size = new System.Drawing.Size(280, 408);
            this.mainPanel.ResumeLayout(false);
            this.hScrollBarPanel.ResumeLayout(false);
            this.basePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
