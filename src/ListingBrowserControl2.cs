/*
 * Shows text lines as a numbered two-column ListView, with a narrow column on its left that paints
 * breakpoint and current-IR markers. Selection, breakpoints and the IR line are kept as line
 * indices separate from the ListView. Every change to the line list goes through OnResize, which
 * rebuilds all ListView items from the listing ArrayList. On each draw, a DrawItem handler copies
 * selectedLines onto the items' Selected flags, and a second handler repaints the marker column
 * when the top row changes. Navigation methods move the focused or selected line, then scroll with
 * DisplayOnTop or DisplayOnBottom; clicks and drops go to the LineClicked event and
 * caller-supplied callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// ListViewで構成された列挙ブラウザを作成します。
	/// </summary>
	public class ListingBrowserControl2 : System.Windows.Forms.UserControl, IItemizing, IMessaging
	{

		/// <summary>
		/// 列挙表示を行うための、ListView クラス。
		/// </summary>
		private System.Windows.Forms.ListView listingListView;
		
		/// <summary>
		/// 列挙用文字列。
		/// </summary>
		private ArrayList listing;

		/// <summary>
		/// 選択行（行番号で列記）。
		/// </summary>
		private ArrayList selectedLines;

		/// <summary>
		/// ブレイクポイント（行番号で列記）。
		/// </summary>
		private ArrayList breakPoints;

		/// <summary>
		/// IR行。
		/// </summary>
		private int currentIR;

		/// <summary>
		/// 行の最大幅を求めるためのクラス。
		/// </summary>
		private ListBoxMaxItemWidth listBoxMaxItemWidth;

		/// <summary>
		/// 行がクリックされたときのイベント。
		/// </summary>
		private LineClickedEventHandler2 lineClickedEvent;

		/// <summary>
		/// 内容比較型の D&D挿入検査リスナ デリゲート型。
		/// </summary>
		private TestComponentInsertionCallback testComponentInsertionCallback;

		/// <summary>
		/// 内容比較型の D&D挿入リスナ デリゲート型。
		/// </summary>
		private InsertComponentCallback insertComponentCallback;

		/// <summary>
		/// 選択モード。
		/// Line: 行選択モード。
		/// Block: ブロック選択モード。
		/// </summary>
		private SelectionType selectionType;

		/// <summary>
		/// ドロップダウントランザクションで発生するメッセージをスクリプトサービスのステータスバーへ転送するためのメッセンジャー。
		/// </summary>
		private IMessenger messenger;

		private IItemizer itemizer;

		/// <summary>
		/// The background color of selected items when the listing browser doesn't focused.
		/// </summary>
		private Color notFocusBackColor;

		/// <summary>
		/// 一つ前に取得した TopItem オブジェクトの値を保持しておくための変数
		/// </summary>
		private System.Windows.Forms.ListViewItem lastTopItem;

		/// <summary>
		/// Fills basePanel to the right of operatorColumnPanel and holds the ListView; its height
		/// decides how many rows make up a page in numberofLines.
		/// </summary>
		private System.Windows.Forms.Panel mainPanel;	
		/// <summary>
		/// Docked left and 16 pixels wide; its Paint handler draws the markers level with the
		/// visible rows of the ListView.
		/// </summary>
		private System.Windows.Forms.Panel operatorColumnPanel;
		private System.Windows.Forms.Panel basePanel;
		private System.Windows.Forms.ImageList imageListSmall;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The lists are created before InitializeComponent because setting the control's size
		/// there can raise OnResize, which rebuilds the ListView from listing.
		/// </summary>
		public ListingBrowserControl2()
		{
			listBoxMaxItemWidth = new ListBoxMaxItemWidth();
			listing = new ArrayList();
			selectedLines = new ArrayList();
			breakPoints = new ArrayList();
			// -1 matches no row index, so no current-IR marker is painted until CurrentIR is given
			// a row.
			currentIR = -1;
			selectionType = SelectionType.Line;
			notFocusBackColor = ListViewSelectedItemHighlighter.NotFocusBackColor;

			// Must run before the following lines, which use listingListView created inside it.
			InitializeComponent();

			//最初の行高さを固定してしまうため、改良されるまで常時20Pixelにしておく。
			ImageList imagelist1 = new ImageList();
			imagelist1.ImageSize = new Size(1,20);
			this.listingListView.SmallImageList = imagelist1;

			// Focus changes invalidate the list so that the selection highlight is redrawn for the
			// new focus state.
			listingListView.GotFocus += new System.EventHandler(this.listingListBox_GotFocus);
			listingListView.LostFocus += new System.EventHandler(this.listingListBox_LostFocus);

			this.lastTopItem = null;

			//このイベントを使い、TopItem プロパティの値が変動したかを確認しています。
			//（本当はもっとよい方法があるのでしょうが、やり方が分かりません）
			listingListView.DrawItem += new DrawListViewItemEventHandler(this.listingListView_watchTopItemChanged);
		}

		/// <summary>
		/// ListView の TopItem へ、アクセスの度に DrawListViewItemEventHandler が発生するので、
		/// そのイベントを利用し、変更があれば ListView と兄弟コントロール （行頭コマンドを表示するパネル）
		/// に通知し、更新を要求する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listingListView_watchTopItemChanged(Object sender, DrawListViewItemEventArgs e)
		{
			// Only ever attached to listingListView, so the cast cannot fail.
			ListView listView = (ListView)sender;

			// Reference comparison; TopItem is null when there are no rows, and null is treated as
			// a change like any other.
			if(this.lastTopItem != listView.TopItem)
			{
				//下へスクロール。今は上にスクロールしてもこのイベントが通る。
				this.lastTopItem = listView.TopItem;
				// Marker positions are computed from VTopIndex, so the marker column has to
				// repaint whenever the top row changes or the markers would drift from their rows.
				this.operatorColumnPanel.Invalidate();
			}
		}

		//
		// 公開メソッド
		//

		/// <summary>
		/// 列挙行表示コントロールフォーカスを与えます。
		/// </summary>
		public void FocusListingBrowser()
		{
			this.listingListView.Focus();
		}

		/// <summary>
		/// コントロール再描画を抑制することで、大量行の追加や削除を伴うときのちらつきを抑制します。
		/// </summary>
		public void BeginUpdate()
		{
			// Each AddLine, InsertLine, RemovetLine or ClearLines call rebuilds every ListView
			// item through OnResize, so bracketing a batch of them with BeginUpdate and EndUpdate
			// keeps the list from repainting between calls.
			this.listingListView.BeginUpdate();
		}

		/// <summary>
		/// コントロール再描画の抑制を解除し、行データの更新を反映します。
		/// </summary>
		public void EndUpdate()
		{
			this.listingListView.EndUpdate();
		}

		/// <summary>
		/// 列挙行表示のフォーカス状態を知らせます。
		/// </summary>
		public bool ListingBrowserFocused
		{
			get
			{
				return this.listingListView.Focused;
			}
		}
		
		/// <summary>
		/// 列挙内容リストへ文字列を追加します。
		/// </summary>
		/// <param name="item">追加する文字列。</param>
		public void AddLine(String item)
		{
			// Only strings may go in, because Lines converts the list with
			// ToArray(typeof(string)).
			this.listing.Add(item);
			this.listBoxMaxItemWidth.Invalidate = true;
			// OnResize rebuilds the ListView from the whole list. Adding 100 lines one at a time
			// therefore creates 1 + 2 + ... + 100 = 5050 ListView items in total.
			this.OnResize(EventArgs.Empty);
		}
		
		/// <summary>
		/// 列挙内容リストの指定ラインに文字列を挿入します。
		/// </summary>
		/// <param name="index">挿入位置。</param>
		/// <param name="item">挿入する文字列。</param>
		public void InsertLine(int index, String item)
		{
			// index may range from 0 to the line count; ArrayList.Insert throws
			// ArgumentOutOfRangeException outside that range.
			this.listing.Insert(index, item);
			this.listBoxMaxItemWidth.Invalidate = true;
			this.OnResize(EventArgs.Empty);
		}
		
		/// <summary>
		/// 列挙内容リストから指定したインデックスの文字列を削除します。
		/// </summary>
		/// <param name="index">削除位置。</param>
		public void RemovetLine(int index)
		{
			// index must name an existing line; ArrayList.RemoveAt throws
			// ArgumentOutOfRangeException otherwise.
			this.listing.RemoveAt(index);
			this.listBoxMaxItemWidth.Invalidate = true;
			this.OnResize(EventArgs.Empty);
		}
		
		/// <summary>
		/// 列挙内容リストをクリアしてからコントロールを再描画します。
		/// </summary>
		public void ClearLines()
		{
			this.listing.Clear();
			this.listBoxMaxItemWidth.Invalidate = true;
			this.OnResize(EventArgs.Empty);
		}

		/// <summary>
		/// 列挙内容リストを配列に変換し、返します。
		/// </summary>
		public String[] Lines
		{
			get
			{
				// Returns a new array, so changes to it do not reach listing.
				return (string[])this.listing.ToArray(typeof(string));
			}
		}

		/// <summary>
		/// 選択モードを取得または設定します。
		/// </summary>
		public SelectionType SelectionType
		{
			get
			{
				return this.selectionType;
			}
			set
			{
				this.selectionType = value;
				this.listingListView.Invalidate();
			}
		}
		
		/// <summary>
		/// すべての行選択情報をクリアします。
		/// </summary>
		public void ClearLineSelections()
		{
			// The items' Selected flags are left as they are here; listingListView_DrawItem clears
			// them on the redraw that Invalidate requests.
			this.selectedLines.Clear();
			this.listingListView.Invalidate();
		}
		
		/// <summary>
		/// 指定行へ選択を指定します。
		/// </summary>
		/// <param name="index">選択行。</param>
		public void AddSelectedLine(int index)
		{
			this.listingListView.Focus();
			// Duplicates are not filtered, so adding the same index twice counts it twice in
			// SelectedLineCount.
			this.selectedLines.Add(index);
			// Sorting keeps selectedLines[0] the lowest line, which navigation, drag and drop and
			// SelectionUp treat as the start of the selection.
			this.selectedLines.Sort();
			this.listingListView.BeginUpdate();
			// Here only the item at index is marked Selected and Focused. Any other entries in
			// selectedLines get their Selected flag back from listingListView_DrawItem on the next
			// draw.
			if(0 < this.listingListView.Items.Count)
			{
				for(int i = 0; i < this.listingListView.Items.Count; ++i)
				{
					if(index == i)
					{
						this.listingListView.Items[i].Focused = true;
						this.listingListView.Items[i].Selected = true;
					}
					else
					{
						this.listingListView.Items[i].Selected = false;
					}
				}
			}
			this.listingListView.EndUpdate();
			this.listingListView.Invalidate();
		}
		
		/// <summary>
		/// 指定行へ選択を指定します。
		/// </summary>
		/// <param name="indices">選択する行の行番号を記載した配列。</param>
		public void AddSelectedLines(int[] indices)
		{
			this.listingListView.Focus();
			// Appends to any earlier selection; call ClearLineSelections first to replace it.
			this.selectedLines.AddRange(indices);
			this.selectedLines.Sort();
			ArrayList tmp = (ArrayList)this.selectedLines.Clone();
			this.listingListView.BeginUpdate();
			// Rows are visited in ascending order, so focus goes to the lowest selected row that
			// exists in the ListView.
			bool firstSelected = false;
			if(0 < this.listingListView.Items.Count)
			{
				for(int i = 0;i < this.listingListView.Items.Count;++i)
				{
					bool existLine = false;
					for(int j = 0; j < this.selectedLines.Count; ++j)
					{
						// An entry that is outside the ListView's item range never equals a valid
						// i, so it selects nothing.
						if(((int)this.selectedLines[j]) == i && ((int)this.selectedLines[j]) < this.listingListView.Items.Count)
						{
							existLine = true;
							if(false == firstSelected)
							{
								this.listingListView.Items[i].Focused = true;
								firstSelected = true;
							}
							this.listingListView.Items[i].Selected = true;
						}
					}
					if(false == existLine)
					{
						this.listingListView.Items[i].Selected = false;
					}
				}
			}
			this.listingListView.EndUpdate();
			this.listingListView.Invalidate();
		}
		
		/// <summary>
		/// 行のハイライトの取得または設定を行います。
		/// ハイライトは、列挙ブラウザをクリックして得られるハイライトとは異なった、
		/// 文字色が設定される行を示す色が見えているハイライトです。
		/// コードの中で設定したり参照したりするのに使います。
		/// </summary>
		public int FocusedLineIndex
		{
			get
			{
				try
				{
					// With no focused item, FocusedItem is null and the caught exception makes the
					// result 0, the same value as the first row.
					return this.listingListView.FocusedItem.Index;
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				try
				{
					// An out-of-range value throws inside the indexer and is swallowed, leaving
					// the focus unchanged.
					this.listingListView.FocusedItem = this.listingListView.Items[value];
				}
				catch
				{
				}
			}
		}
		
		/// <summary>
		/// 選択された行の数を取得します。
		/// </summary>
		public int SelectedLineCount
		{
			get
			{
				// Counts entries, duplicates included.
				return this.selectedLines.Count;
			}
		}
		
		/// <summary>
		/// 列挙ブラウザに現在最上位に表示されている行の行番号を取得または設定します。
		/// 行番号は列挙リストのインデックス値です。
		/// </summary>
		public int TopLineIndex
		{
			get
			{
				return this.listingListView.TopItem.Index;
			}
			set
			{
				// value must be a valid item index, or the Items indexer throws.
				this.listingListView.TopItem = listingListView.Items[value];
			}
		}
		
		/// <summary>
		/// 選択されたアイテムにより、選択されたアイテムのインデックスを整数の配列で返します。
		/// </summary>
		public Int32[] SelectedLines
		{
			get
			{
				return (Int32[]) this.selectedLines.ToArray(typeof(Int32));
			}
		}
		
		//
		// ブレイクポイント表示関連ここから
		//

		/// <summary>
		/// ブレイクポイントを設定して、コントロールを再描画します。
		/// </summary>
		/// <param name="index">行番号。</param>
		public void SetBreakPoint(int index)
		{
			// ArrayList.Contains compares boxed ints by value, so the same line number is found
			// again.
			if(false == this.breakPoints.Contains(index))
			{
				this.breakPoints.Add(index);
				this.operatorColumnPanel.Invalidate();
			}
			else
			{
				// Setting a breakpoint twice throws; callers can check BreakPoints first.
				throw new InvalidOperationException("The Line is already set ON");
			}
		}
		
		/// <summary>
		/// すべてのブレイクポイントをクリアし、コントロールを再描画します。
		/// </summary>
		public void ClearBreakPoints()
		{
			this.breakPoints.Clear();
			this.operatorColumnPanel.Invalidate();
		}
		
		/// <summary>
		/// ブレイクラインの個数を取得します。
		/// </summary>
		public int BreakPointCount
		{
			get
			{
				return this.breakPoints.Count;
			}
		}

		/// <summary>
		/// ブレイクが設定されている行の行番号を配列で取得します。
		/// </summary>
		public int[] BreakPoints
		{
			get
			{
				return (int[])this.breakPoints.ToArray(typeof(int));
			}
		}

		//
		// ブレイクポイント表示関連ここまで
		//


		//
		// IR 関連ここから
		//

		/// <summary>
		/// この値を設定することで、行頭コントロールに IR 位置表示カレントをペイントさせます。
		/// </summary>
		public int CurrentIR
		{
			get
			{
				return currentIR;
			}
			set
			{
				currentIR = value;
				// Only the marker column repaints, since the IR marker is drawn there and not in
				// the ListView.
				this.operatorColumnPanel.Invalidate();
			}
		}

		//
		// IR 関連ここまで
		//


		/// <summary>
		/// アイテマイザハンドラをセットします。
		/// </summary>
		/// <param name="itemizer">アイテマイザハンドラ。</param>
		public void SetItemizer(IItemizer itemizer)
		{
			this.itemizer = itemizer;
		}

		/// <summary>
		/// メッセンジャーハンドラをセットします。
		/// </summary>
		/// <param name="messenger">メッセンジャーハンドラ。</param>
		public void SetMessenger(IMessenger messenger)
		{
			this.messenger = messenger;
		}

		//
		// 外部参照イベント・プロパティここから
		//

		/// <summary>
		/// 列挙ブラウザの GotFocus イベントハンドラです。
		/// ListView クラスが提供する同名のイベントハンドラが使われているため、ラップして再公開しています。
		/// </summary>
		public event System.EventHandler ListingBrowserGotFocus
		{
			add
			{
				// Handlers attach straight to the ListView's event, so the sender they receive is
				// the ListView and not this control; the same holds for the two events below.
				this.listingListView.GotFocus += value;
			}
			remove
			{
				this.listingListView.GotFocus -= value;
			}
		}

		/// <summary>
		/// 列挙ブラウザの LostFocus イベントハンドラです。
		/// ListView クラスが提供する同名のイベントハンドラが使われているため、ラップして再公開しています。
		/// </summary>
		public event System.EventHandler ListingBrowserLostFocus
		{
			add
			{
				this.listingListView.LostFocus += value;
			}
			remove
			{
				this.listingListView.LostFocus -= value;
			}
		}
	
		/// <summary>
		/// 列挙ブラウザの MouseWheel イベントハンドラです。
		/// ListView クラスが提供する同名のイベントハンドラが使われているため、ラップして再公開しています。
		/// </summary>
		public event System.Windows.Forms.MouseEventHandler ListingBrowserMouseWheel
		{
			add
			{
				this.listingListView.MouseWheel += value;
			}
			remove
			{
				this.listingListView.MouseWheel -= value;
			}
		}
		
		/// <summary>
		/// 列挙ブラウザ上で行が選択されたときに LineClicked イベントが発生します。
		/// </summary>
		public event LineClickedEventHandler2 LineClicked
		{
			add
			{
				// Backing delegate raised by listingListBox_MouseClick and SelectionUp.
				this.lineClickedEvent += value;
			}
			remove
			{
				this.lineClickedEvent -= value;
			}
		}
		
		/// <summary>
		/// 内容比較型の D&amp;D挿入検査リスナ デリゲートにアクセスするプロパティです。
		/// </summary>
		public TestComponentInsertionCallback TestComponentInsertion
		{
			get
			{
				return this.testComponentInsertionCallback;
			}
			set
			{
				// GetDragDropEffect consults this on every DragEnter and DragOver; while it is
				// null, every drop is refused.
				this.testComponentInsertionCallback = value;
			}
		}
		
		/// <summary>
		/// 内容比較型の D&amp;D挿入リスナ デリゲートにアクセスするプロパティです。
		/// </summary>
		public InsertComponentCallback InsertComponent
		{
			get
			{
				return this.insertComponentCallback;
			}
			set
			{
				// listingListBox_DragDrop calls this only after the test callback has accepted the
				// data; while it is null, nothing is inserted.
				this.insertComponentCallback = value;
			}
		}
		
		/// <summary>
		/// 表示しているスクリプト一覧を上にスクロールします。
		/// </summary>
		public void ScrollUp()
		{
			if(true == this.IsFocusedLineInScreen)
			{
				// Works on the focused row, not on selectedLines; GetMoveUpNext stops at 0, so on
				// the first row focus stays put.
				this.FocusedLineIndex = this.GetMoveUpNext(this.GetFocusedLine());
				if(false == this.IsFocusedLineInScreen)
				{
					//次に移動させるラインがスクリーンに表示されていない場合
					this.DisplayOnTop(this.GetFocusedLine());
				}
			}
			else
			{
				// When focus starts off screen, where it lands is decided from the first selected
				// line. If that line is at or above the top row, the focused row goes to the
				// bottom; otherwise, including when nothing is selected, it goes to the top.
				this.FocusedLineIndex = this.GetMoveUpNext(this.GetFocusedLine());
				if(true == this.IsSelectedLineOverVisibleArea())
				{
					//移動させたラインが上にある場合
					this.DisplayOnBottom(this.GetFocusedLine());
				}
				else
				{
					//移動させたラインが下にある場合
					this.DisplayOnTop(this.GetFocusedLine());
				}
			}
		}

		/// <summary>
		/// 表示しているスクリプト一覧を下にスクロールします。
		/// </summary>
		public void ScrollDown()
		{
			if(true == this.IsFocusedLineInScreen)
			{
				// GetMoveDownNext stops at the last line, so on the last row focus stays put.
				this.FocusedLineIndex = this.GetMoveDownNext(this.GetFocusedLine());
				if(false == this.IsFocusedLineInScreen)
				{
					//次に移動させるラインがスクリーンに表示されていない場合
					this.DisplayOnBottom(this.GetFocusedLine());
				}
			}
			else
			{
				this.FocusedLineIndex = this.GetMoveDownNext(this.GetFocusedLine());
				if(true == this.IsSelectedLineOverVisibleArea())
				{
					//移動させたラインが上にある場合
					this.DisplayOnTop(this.GetFocusedLine());
				}
				else
				{
					//移動させたラインが下にある場合
					this.DisplayOnBottom(this.GetFocusedLine());
				}
			}
		}
		
		/// <summary>
		/// 表示しているスクリプト一覧場面を一ページ分上にスクロールします。
		/// </summary>
		public void ScrollPageUp()
		{
			// Example: top row 30 and 20 rows per page gives a new top of 10; from top row 5 the
			// result -15 is clamped to 0.
			int topLineIndex = this.VTopIndex;
			topLineIndex -= this.numberofLines;
			if(0 > topLineIndex)
			{
				topLineIndex = 0;
			}
			this.DisplayOnTop(topLineIndex);

			int focusedLineIndex = this.GetFocusedLine();
			// Focus moves by the same number of rows as the view; focused row 25 becomes 5.
			focusedLineIndex -= this.numberofLines;
			if(0 > focusedLineIndex)
			{
				focusedLineIndex = 0;
			}
			this.FocusedLineIndex = focusedLineIndex;
		}
		
		/// <summary>
		/// 表示しているスクリプト一覧を一ページ分を下にスクロールします。
		/// </summary>
		public void ScrollPageDown()
		{
			int topLineIndex = this.VTopIndex;
			topLineIndex += this.numberofLines;
			if(topLineIndex >= this.listing.Count)
			{
				// Example: top row 10, 20 rows per page and 25 lines gives 30, clamped to 24. With
				// no lines this yields -1, which DisplayOnTop rejects.
				topLineIndex = this.listing.Count - 1;
			}
			this.DisplayOnTop(topLineIndex);

			int focusedLineIndex = this.GetFocusedLine();
			focusedLineIndex += this.numberofLines;
			if(focusedLineIndex >= this.listing.Count)
			{
				focusedLineIndex = this.listing.Count - 1;
			}
			// On an empty list this is -1, and the FocusedLineIndex setter swallows the failed
			// lookup.
			this.FocusedLineIndex = focusedLineIndex;
		}

		/// <summary>
		/// 表示しているスクリプトの最上部へスクロールします。
		/// </summary>
		public void ScrollHome()
		{
			// With no lines neither focus nor scroll position changes.
			if(0 >= this.listing.Count)
			{
				return;
			}
			this.FocusedLineIndex = 0;
			this.DisplayOnTop(0);
		}
		
		/// <summary>
		/// 表示しているスクリプトの最下部へスクロールします。
		/// </summary>
		public void ScrollEnd()
		{
			if(0 >= this.listing.Count)
			{
				return;
			}
			this.FocusedLineIndex = this.listing.Count - 1;
			// Scrolls so that the last line sits at the bottom of the page rather than at the top.
			this.DisplayOnBottom(this.listing.Count - 1);
		}

		/// <summary>
		/// 選択行を一行上へ移動させます。
		/// </summary>
		/// <remarks>
		/// スクリプト表示の最上部より上の行へ移動させる場合は下へ移動させます。
		/// 逆に最下部より下方へ移動させる場合は上へ移動させます。
		/// </remarks>
		public void MoveSelectionUp()
		{
			// Does nothing without a selection, whereas ScrollUp works from the focused row alone.
			if(false == this.IsLineSelected())
			{
				return;
			}
			if(true == this.IsSelectedLineInScreen)
			{
				// Replaces the selection with the single line above the first selected line, so a
				// block selection collapses to one line.
				this.UpdateSelectedLine(this.GetMoveUpNext(this.GetSelectedLine()));
				if(false == this.IsSelectedLineInScreen)
				{
					//次に移動させるラインがスクリーンに表示されていない場合
					this.DisplayOnTop(this.GetSelectedLine());
				}
			}
			else
			{
				// Same placement rule as in ScrollUp: a line at or above the top row is shown at
				// the bottom, otherwise at the top.
				this.UpdateSelectedLine(this.GetMoveUpNext(this.GetSelectedLine()));
				if(true == this.IsSelectedLineOverVisibleArea())
				{
					//移動させたラインが上にある場合
					this.DisplayOnBottom(this.GetSelectedLine());
				}
				else
				{
					//移動させたラインが下にある場合
					this.DisplayOnTop(this.GetSelectedLine());
				}
			}
		}

		public void SelectionUp()
		{
			int line;
			if(0 == this.SelectedLineCount)
			{
				line = this.VTopIndex;
			}
			else
			{
				line = this.SelectedLines[0];
			}
			if(0 < line)
			{
				line--;
			}
			if(null != lineClickedEvent)
			{
				lineClickedEvent(this, new LineClickedEventArgs(line));
			}
		}

		/// <summary>
		/// 選択行を一行下へ移動させます。
		/// </summary>
		/// <remarks>
		/// スクリプト表示の最上部より上の行へ移動させる場合は下へ移動させます。
		/// 逆に最下部より下方へ移動させる場合は上へ移動させます。
		/// </remarks>
		public void MoveSelectionDown()
		{
			if(false == this.IsLineSelected())
			{
				return;
			}
			if(true == this.IsSelectedLineInScreen)
			{
				// Replaces the selection with the single line below the first selected line,
				// stopping at the last line.
				this.UpdateSelectedLine(this.GetMoveDownNext(this.GetSelectedLine()));
				if(false == this.IsSelectedLineInScreen)
				{
					//次に移動させるラインがスクリーンに表示されていない場合
					this.DisplayOnBottom(this.GetSelectedLine());
				}
			}
			else
			{
				this.UpdateSelectedLine(this.GetMoveDownNext(this.GetSelectedLine()));
				if(true == this.IsSelectedLineOverVisibleArea())
				{
					//移動させたラインが上にある場合
					this.DisplayOnTop(this.GetSelectedLine());
				}
				else
				{
					//移動させたラインが下にある場合
					this.DisplayOnBottom(this.GetSelectedLine());
				}
			}
		}
		
		/// <summary>
		/// listingListView.GetItemRect(0)で行の高さを測定し、その値を戻す。
		/// </summary>
		private int listItemHeight
		{
			get
			{
				int retval;
				try
				{
					// GetItemRect throws when there is no row 0; the fallback of 20 matches the
					// 20-pixel row height set through the small image lists.
					retval = this.listingListView.GetItemRect(0).Height;
				}
				catch
				{
					retval = 20;
				}
				return retval;
			}
		}
		
		/// <summary>
		/// 1ページに表示できる行数を取得する。
		/// </summary>
		private int numberofLines
		{
			get
			{
				// Integer division drops a partly visible row. Example: a 404-pixel panel with
				// 20-pixel rows gives 20 rows.
				int retval = this.mainPanel.Size.Height / this.listItemHeight;
				return retval;
			}
		}

		/// <summary>
		/// スクリプト選択している場合に、
		/// 選択行を一頁上へ移動させます。
		/// </summary>
		/// <remarks>
		/// スクリプト表示の最上部より上の行へ移動させる場合は下へ移動させます。
		/// 逆に最下部より下方へ移動させる場合は上へ移動させます。
		/// </remarks>
		public void MoveSelectionPageUp()
		{
			if(false == this.IsLineSelected())
			{
				return;
			}
			// Only the view scrolls by a page; selectedLines and the focused row stay as they
			// were.
			int topLineIndex = this.VTopIndex;
			topLineIndex -= this.numberofLines;
			if(0 > topLineIndex)
			{
				topLineIndex = 0;
			}
			this.DisplayOnTop(topLineIndex);
		}

		/// <summary>
		/// スクリプト選択している場合に、
		/// 選択行を一頁下へ移動させます。
		/// </summary>
		/// <remarks>
		/// スクリプト表示の最上部より上の行へ移動させる場合は下へ移動させます。
		/// 逆に最下部より下方へ移動させる場合は上へ移動させます。
		/// </remarks>
		public void MoveSelectionPageDown()
		{
			if(false == this.IsLineSelected())
			{
				return;
			}
			// Like MoveSelectionPageUp, this scrolls the view by a page and clamps the top row to
			// the last line, leaving the selection in place.
			int topLineIndex = this.VTopIndex;
			topLineIndex += this.numberofLines;
			if(topLineIndex >= this.listing.Count)
			{
				topLineIndex = this.listing.Count - 1;
			}
			this.DisplayOnTop(topLineIndex);
		}

		/// <summary>
		/// スクリプト選択している場合に、
		/// 選択行を最上部へ移動させます。
		/// </summary>
		/// <remarks>
		/// スクリプト表示の最上部より上の行へ移動させる場合は下へ移動させます。
		/// 逆に最下部より下方へ移動させる場合は上へ移動させます。
		/// </remarks>
		public void MoveSelectionHome()
		{
			if(false == this.IsLineSelected())
			{
				return;
			}
			if(0 < this.listing.Count)
			{
				this.UpdateSelectedLine(0);
			}
			this.ScrollHome();
		}
		
		/// <summary>
		/// スクリプト選択している場合に、
		/// 選択行を最下部へ移動させます。
		/// </summary>
		/// <remarks>
		///  スクリプト表示の最上部より上の行へ移動させる場合は下へ移動させます。
		/// 逆に最下部より下方へ移動させる場合は上へ移動させます。
		/// </remarks>
		public void MoveSelectionEnd()
		{
			if(false == this.IsLineSelected())
			{
				return;
			}
			if(0 < this.listing.Count)
			{
				// Selects the last line, then ScrollEnd focuses it and scrolls it to the bottom.
				this.UpdateSelectedLine(this.listing.Count - 1);
			}
			this.ScrollEnd();
		}

		/// <summary>
		/// スクリプト行を表示している領域へ移動し、選択状態にします。
		/// </summary>
		/// <param name="index">スクリプト行の行番号</param>
		public void ScopeLine(int index)
		{
			// Replaces any selection with this one line.
			this.ClearLineSelections();
			this.AddSelectedLine(index);
			// A failure while focusing or scrolling, such as an index past the last row, is
			// swallowed; the selection set above stays.
			try
			{
				this.FocusedLineIndex = index;
				if(false == this.IsFocusedLineInScreen)
				{
					this.DisplayOnBottom(this.GetFocusedLine());
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// ユーザーコントロールのリサイズイベントです。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// Base first, so Resize subscribers are notified before the rebuild.
			base.OnResize(e);
			int newHeightOfListView;
			int mainpanelHeight = this.mainPanel.Size.Height;
			newHeightOfListView = mainpanelHeight;
			// The ListView is docked to the top of mainPanel, so only its height is set, to the
			// panel's height; the width is left as it is.
			this.listingListView.Size = new Size(this.listingListView.Size.Width, newHeightOfListView);

			// The line-changing methods call OnResize to get this rebuild, so a real resize and a
			// content change take the same path.
			RebuildListingListBox();
		}

		//
		// 列挙行ボックスの描画ここから
		//

		/// <summary>
		/// 列挙行ボックスの DrawItemイベントハンドラです。
		/// ListView の場合は（マウスで選択されたり後から書き換えられた）選択アイテムを
		/// 持っているので、ここで描画しなくて済みます。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listingListView_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			// Sorting keeps selectedLines in ascending order for the methods that read
			// selectedLines[0] as the first line.
			selectedLines.Sort();
			if(0 < this.listingListView.Items.Count)
			{
				for(int i = 0;i < this.listingListView.Items.Count;++i)
				{
					bool selected = false;
					//選択されている行かどうかを検索して、選択状態を設定する。
					for(int j = 0; j < this.selectedLines.Count; ++j)
					{
						if(((int)this.selectedLines[j]) == i && ((int)this.selectedLines[j]) < this.listingListView.Items.Count)
						{
							selected = true;
							// Runs on each item draw and rewrites the Selected flag of every item,
							// so after a draw the ListView's selection follows selectedLines.
							this.listingListView.Items[i].Selected = true;
							break;
						}
					}
					if(false == selected)
					{
						this.listingListView.Items[i].Selected = false;
					}
				}
			}
			// The row itself is then painted by the ListView's default drawing.
			e.DrawDefault = true;
		}

		/// <summary>
		/// 列挙行ボックスの DrawItemイベントハンドラです。
		/// 独自の DrawItem を使用し行の種類にあわせて背景色や文字色を作り替え、
		/// 描画を行います。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listingListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			if(0 <= e.Index)
			{
				string line;
				if(0 <= e.Index + this.VTopIndex
					&& e.Index + this.VTopIndex < this.listing.Count)
				{
					line = (string)this.listing[e.Index + this.VTopIndex];
				}
				else
				{
					line = string.Empty;
				}
				
				//行表示の右シフト
				int leftValue = this.HTopIndex;
				if(line.Length >= leftValue)
				{
					line = line.Remove(0, leftValue);
				}
				else
				{
					line = string.Empty;
				}

				if(true == this.selectedLines.Contains(this.VTopIndex + e.Index))
				{
					if(true == this.listingListView.Focused)
					{
						e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), e.Bounds);
						e.Graphics.DrawString(line, e.Font, new SolidBrush(SystemColors.HighlightText), e.Bounds, StringFormat.GenericDefault);
					}
					else
					{
						e.Graphics.FillRectangle(new SolidBrush(this.notFocusBackColor), e.Bounds);
						e.Graphics.DrawString(line, e.Font, new SolidBrush(SystemColors.ControlText), e.Bounds, StringFormat.GenericDefault);
					}

					if((SelectionType.Block == this.selectionType) && (true == this.listingListView.Focused))
					{
						Pen framePen = new Pen(Color.White, 3);
						framePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						//選択されたブロック内の一番上の行だったら、一番上に線を描く：start
						if(e.Index + this.VTopIndex == (int)this.selectedLines[0])
						{
							e.Graphics.DrawLine(framePen, e.Bounds.X, e.Bounds.Y, e.Bounds.Right, e.Bounds.Y);
						}
						//選択されたブロック内の一番左の行なので、左に線を描く：vertical line
						e.Graphics.DrawLine(framePen, e.Bounds.X, e.Bounds.Y, e.Bounds.X, e.Bounds.Bottom);
						//選択されたブロック内の一番右の行なので、右に線を描く：vertical line
						e.Graphics.DrawLine(framePen, e.Bounds.Right-1, e.Bounds.Y, e.Bounds.Right-1, e.Bounds.Bottom);
						//選択されたブロック内の一番下の行なので、下に線を描く：end
						if(e.Index + this.VTopIndex == (int)this.selectedLines[this.selectedLines.Count-1])
						{
							e.Graphics.DrawLine(framePen, e.Bounds.X, e.Bounds.Bottom-1, e.Bounds.Right, e.Bounds.Bottom-1);
						}
					}
				}
				else
				{
					e.Graphics.FillRectangle(new SolidBrush(SystemColors.Window), e.Bounds);
					e.Graphics.DrawString(line, e.Font, new SolidBrush(SystemColors.WindowText), e.Bounds, StringFormat.GenericDefault);
				}
			}
			//一番長い文字列を求める。これで横スクロールが区別する。
			if(this.listBoxMaxItemWidth.Invalidate)
			{
				this.listBoxMaxItemWidth.Validate(this.listing, e.Graphics, e.Font);
			}
		}
		
		//
		// 列挙行ボックスの描画ここまで
		//
		

		/// <summary>
		/// 列挙行がクリックされたときのイベントハンドラです。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listingListBox_MouseClick(object sender, MouseEventArgs e)
		{
			// Attached to MouseUp; FocusedItem is the row the ListView focused for the click, and
			// a click with no focused row raises nothing.
			int line = 0;
			if(null != this.listingListView.FocusedItem)
			{
				line = this.listingListView.FocusedItem.Index;
				// The row must also exist in listing before LineClicked is raised; selectedLines
				// is not changed here.
				if(0 <= line && line < this.listing.Count)
				{
					if(null != this.lineClickedEvent)
					{
						this.lineClickedEvent(this, new LineClickedEventArgs(line));
					}
				}
			}
		}

		private void ListViewClearSelected()
		{
			for(int i = 0; i < this.listingListView.Items.Count; ++i)
			{
				this.listingListView.Items[i].Selected = false;
			}
		}

		/// <summary>
		/// 列挙行へ　DropEnterイベントが発生したときに呼び出さらます。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listingListBox_DragEnter(object sender, DragEventArgs e)
		{
			// The effect is recomputed on every enter and move, so the cursor follows changes in
			// the selection or in the callback's answer.
			e.Effect = this.GetDragDropEffect(e);
		}

		/// <summary>
		/// 列挙行へ　DropOverイベントが発生したときに呼び出さらます。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listingListBox_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = this.GetDragDropEffect(e);
		}

		/// <summary>
		/// 列挙行へ　DropDropイベントが発生したときに呼び出さらます。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listingListBox_DragDrop(object sender, DragEventArgs e)
		{
			// Rechecked at drop time. Copy is only possible with exactly one selected line, so
			// selectedLines[0] is the insertion line.
			if(DragDropEffects.Copy == this.GetDragDropEffect(e)
				&& null != insertComponentCallback)
			{
				this.insertComponentCallback(
					(int)this.selectedLines[0], e.Data
				);
			}
		}

		/// <summary>
		/// 列挙行ドロップが他のボックス単位にいるときに呼び出さらます。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listingListBox_DragLeave(object sender, EventArgs e)
		{
		}
		
		// ドロップデータを受け入れるかどうかを検査する
		private DragDropEffects GetDragDropEffect(DragEventArgs e)
		{
			// ドラッグ＆ドロップの効果が Copy でかつ
			// ドロップされる行が 1 行で
			if(DragDropEffects.Copy == e.AllowedEffect
				&& 1 == this.selectedLines.Count
				&& null != testComponentInsertionCallback
				&& this.testComponentInsertionCallback(
				(int)this.selectedLines[0], e.Data))
			{
				// AllowedEffect must be exactly Copy; a source that allows Copy together with Move
				// gets None.
				return DragDropEffects.Copy;
			}
			return DragDropEffects.None;
		}

		private void listingListBox_GotFocus(object sender, EventArgs e)
		{
			//ListViewにフォーカスが当たった場合に使用例：タブによるキーフォーカスの変更。
			this.listingListView.Invalidate();
		}

		private void listingListBox_LostFocus(object sender, EventArgs e)
		{
			//ListViewにフォーカスが外れた場合に使用例：タブによるキーフォーカスの変更。
			this.listingListView.Invalidate();
		}
		
		/// <summary>
		/// 行頭に IR 位置（カレント）マーカーとブレイクポイント（赤丸）マーカー、
		/// 選択マーカーを描画します。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void operatorColumnPanel_Paint(object sender, PaintEventArgs e)
		{
			// Walks every line, skipping those above the top visible row, and places each marker
			// by its offset from VTopIndex.
			for(int i = 0; i < this.listing.Count; ++i)
			{
				if(i >= this.VTopIndex)
				{
					if(true == this.breakPoints.Contains(i))
					{
						// Loads the bitmap from a manifest resource found through this type, and
						// disposes it after each draw.
						using(Bitmap breakPointIndicator = new Bitmap(this.GetType(), "BreakPointIndicator.bmp"))
						{
							//画像へ透過色を指定する。
							//この色が表示される箇所に背景色が現れる。
							breakPointIndicator.MakeTransparent(Color.White);
							// Centres the bitmap vertically, plus 2 pixels. Example: a 20-pixel
							// row and a 12-pixel bitmap give (20 - 12) / 2 + 2 = 6, so a
							// breakpoint three rows below the top is drawn at y = 3 * 20 + 6 = 66.
							int upMargin = (int)(((double)this.listItemHeight - (double)breakPointIndicator.Height) / 2.0) + 2;
							e.Graphics.DrawImage(breakPointIndicator, 0, (i - this.VTopIndex) * this.listItemHeight + upMargin);
						}
					}
					// The default -1 never equals i, so no IR marker is drawn until CurrentIR
					// names a row.
					if(this.currentIR == i)
					{
						using(Bitmap currentIRIndicator = new Bitmap(this.GetType(), "CurrentIRIndicator.bmp"))
						{
							currentIRIndicator.MakeTransparent(Color.White);
							int upMargin = (int)(((double)this.listItemHeight - (double)currentIRIndicator.Height) / 2.0) + 2;
							e.Graphics.DrawImage(currentIRIndicator, 0, (i - this.VTopIndex) * this.listItemHeight + upMargin);	
						}
					}
				}
			}
			{
				Point start = this.mainPanel.Location;
				Point begin = new Point(start.X - 1, 0);
				// mainPanel starts at x = 16 inside basePanel, right after the 16-pixel marker
				// column, so the separator runs down x = 15, the column's rightmost pixel, for the
				// height of mainPanel.
				Point end = new Point(this.mainPanel.Location.X - 1, this.mainPanel.Size.Height - 1);
				e.Graphics.DrawLine(new Pen(Color.Black, 1), begin, end);	
			}
		}

		/// <summary>
		/// 行頭クリックしたときに呼ばれます。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void operatorColumnPanel_MouseDown(object sender, MouseEventArgs e)
		{
			// A click on the marker column only moves keyboard focus to the list; no breakpoint is
			// set or cleared here.
			this.listingListView.Focus();
		}

		/// <summary>
		/// 行が選択されているかどうか
		/// </summary>
		/// <returns></returns>
		private bool IsLineSelected()
		{
			return (0 != this.SelectedLineCount);
		}
		
		/// <summary>
		/// 選択された行が表示領域の上方にあるかどうか
		/// </summary>
		/// <returns></returns>
		private bool IsSelectedLineOverVisibleArea()
		{
			return ((true == this.IsLineSelected())
				&& !(this.SelectedLines[0] > this.VTopIndex));
		}
		
		/// <summary>
		/// フォーカスされている行の現在の行番号を取得する。
		/// </summary>
		/// <returns></returns>
		private int GetFocusedLine()
		{
			return this.FocusedLineIndex;
		}
		
		/// <summary>
		/// 選択されている行の現在の行番号を取得する。
		/// </summary>
		/// <returns></returns>
		private int GetSelectedLine()
		{
			if(0 != this.SelectedLineCount)
			{
				return this.SelectedLines[0];
			}
			else
			{
				// -1 means no selection; the MoveSelection methods check IsLineSelected before
				// using this.
				return -1;
			}
		}
		
		/// <summary>
		/// 表示している先頭行の番号を取得する
		/// </summary>
		/// <returns></returns>
		private int GetDisplayedLineAtTop()
		{
			return this.VTopIndex;
		}
		
		/// <summary>
		/// 表示している最下位の行番号を取得する
		/// </summary>
		/// <returns></returns>
		private int GetDisplayedLineAtBottom()
		{
			return this.VTopIndex + this.numberofLines - 1;
		}
		
		/// <summary>
		/// 一つ上の行番号を取得する
		/// </summary>
		/// <param name="line">現在の行</param>
		/// <returns>一つ上の行</returns>
		private int GetMoveUpNext(int line)
		{
			if(0 > --line)
			{
				line = 0;
			}
			return line;
		}
		
		/// <summary>
		/// 一つ下の行番号を取得する
		/// </summary>
		/// <param name="line">現在の行</param>
		/// <returns>一つ下の行</returns>
		private int GetMoveDownNext(int line)
		{
			if(this.listing.Count <= ++line)
			{
				line = this.listing.Count - 1;
			}
			if(0 > line)
			{
				line = 0;
			}
			return line;
		}
				
		/// <summary>
		/// 行選択を更新する
		/// </summary>
		/// <param name="line">選択する行</param>
		private void UpdateSelectedLine(int line)
		{
			// Leaves exactly one selected line.
			this.ClearLineSelections();
			this.AddSelectedLine(line);
		}
		
		/// <summary>
		/// 指定行を表示の最上部に表示する
		/// </summary>
		/// <param name="line">表示する行</param>
		private void DisplayOnTop(int line)
		{
			// Lines outside listing are ignored, which covers the -1 produced for an empty list.
			if(0 > line || listing.Count <= line)
			{
				return;
			}

			this.listingListView.TopItem = this.listingListView.Items[line];
			// EnsureVisible is called after setting TopItem so that the line is shown even if the
			// requested top position was not taken.
			this.listingListView.EnsureVisible(line);
		}
		
		/// <summary>
		/// 指定行を表示の最下部に表示する
		/// </summary>
		/// <param name="line">表示する行</param>
		private void DisplayOnBottom(int line)
		{
			int top = line - this.numberofLines;
			if(0 > top)
			{
				top = 0;
			}
			if(this.listing.Count <= top)
			{
				return;
			}

			this.listingListView.TopItem = this.listingListView.Items[top];
			this.listingListView.EnsureVisible(line);
		}
		
		/// <summary>
		/// ListViewへRebuildを行い、列挙行リストに最適化した列指定を行います。
		/// </summary>
		private void RebuildListingListBox()
		{
			this.listingListView.BeginUpdate();
			// Clearing the items also drops the ListView's own selection and top row;
			// listingListView_DrawItem and the scrolling methods set them again from this class's
			// state.
			this.listingListView.Items.Clear();
			for(int i = 1; i <= this.listing.Count; ++i)
			{
				// Column 0 holds a 1-based line number and column 1 the text of listing[i - 1].
				string[] lineItems = new string[]{i.ToString(), (string)this.listing[i - 1]};
				this.listingListView.Items.Add(new ListViewItem(lineItems));
			}
			// Columns 0 and 1 exist because InitializeComponent adds them; a width of -1 sizes the
			// text column to its longest entry.
			this.listingListView.Columns[0].Width = 40;
			this.listingListView.Columns[1].Width = -1;
			
			this.listingListView.EndUpdate();
			this.listingListView.Invalidate();
			// The rebuild can move the top row, so the marker column repaints as well.
			this.operatorColumnPanel.Invalidate();
		}
		
		/// <summary>
		/// フォーカスされた行が画面内にあるかどうか
		/// </summary>
		private bool IsFocusedLineInScreen
		{
			get
			{
				// The focused row counts as on screen when it lies in [top, top + rows); with top
				// 10 and 20 rows, rows 10 to 29 qualify.
				return (this.FocusedLineIndex >= this.VTopIndex)
					&& (this.FocusedLineIndex < (this.VTopIndex + this.numberofLines));
			}
		}
		
		/// <summary>
		/// 選択された行が画面内にあるかどうか
		/// </summary>
		private bool IsSelectedLineInScreen
		{
			get
			{
				// Checks the first selected line against the same on-screen range as
				// IsFocusedLineInScreen, and gives false when nothing is selected.
				return (0 < this.SelectedLineCount)
					&& (this.SelectedLines[0] >= this.VTopIndex)
					&& (this.SelectedLines[0] < (this.VTopIndex + this.numberofLines));
			}
		}
		/// <summary>
		/// 最長文字列を取得する
		/// </summary>
		private int MaxStringLength
		{
			get
			{
				int retval = 0;
				for(int i = 0; i < this.listing.Count; ++i)
				{
					string line = (string)this.listing[i];
					retval = Math.Max(line.Length, retval);
				}
				return retval;
			}
		}
		
		/// <summary>
		/// 表示している先頭の行の番号を取得する
		/// </summary>
		private int VTopIndex
		{
			get
			{
				ListViewItem topItem = this.listingListView.TopItem;
				// An empty list has no TopItem, which is reported as row 0.
				return (null == topItem) ? 0 : topItem.Index;
			}
		}
		
		/// <summary>
		/// 表示しているの横軸の番号を取得する
		/// dummy
		/// </summary>
		private int HTopIndex
		{
			get
			{
				return 1;
			}
		}
		
		#region 自動生成のコード

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds imageListSmall, which was created with this container.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.listingListView = new System.Windows.Forms.ListView();
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.operatorColumnPanel = new System.Windows.Forms.Panel();
			this.basePanel = new System.Windows.Forms.Panel();
			this.mainPanel.SuspendLayout();
			this.basePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainPanel
			// 
			this.mainPanel.BackColor = System.Drawing.SystemColors.Window;
			this.mainPanel.Controls.Add(this.listingListView);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(16, 0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(260, 404);
			this.mainPanel.TabIndex = 3;
			// 
			// listingListView
			//
			this.listingListView.AllowDrop = true;
			this.listingListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listingListView.Dock = System.Windows.Forms.DockStyle.Top;
			this.listingListView.OwnerDraw = true;
			this.listingListView.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listingListView.TabStop = false;
			this.listingListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listingListBox_MouseClick);
			this.listingListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.listingListBox_DragDrop);
			this.listingListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.listingListBox_DragEnter);
			this.listingListView.DragOver += new System.Windows.Forms.DragEventHandler(this.listingListBox_DragOver);
			this.listingListView.DragLeave += new System.EventHandler(this.listingListBox_DragLeave);
			this.listingListView.FullRowSelect = true;
			this.listingListView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listingListView_DrawItem);
			ImageList imgLocal = new ImageList();	// Didn't use this.imageListSmall
			imgLocal.ImageSize = new Size(1, 20);
			this.listingListView.SmallImageList = imgLocal;
			this.listingListView.SmallImageList.ImageSize = new Size(1, this.listItemHeight);
			this.listingListView.View = System.Windows.Forms.View.Details;
			this.listingListView.Columns.Add("No");
			this.listingListView.Columns.Add("Text");
			this.listingListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listingListView.Columns[0].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.listingListView.HideSelection = false;
			this.imageListSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageListSmall.ImageSize = new System.Drawing.Size(1, 20);
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// operatorColumnPanel
			// 
			this.operatorColumnPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.operatorColumnPanel.Location = new System.Drawing.Point(0, 0);
			this.operatorColumnPanel.Name = "operatorColumnPanel";
			this.operatorColumnPanel.Size = new System.Drawing.Size(16, 404);
			this.operatorColumnPanel.TabIndex = 1;
			this.operatorColumnPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.operatorColumnPanel_Paint);
			this.operatorColumnPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.operatorColumnPanel_MouseDown);
			// 
			// basePanel
			// 
			this.basePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.basePanel.Controls.Add(this.mainPanel);
			this.basePanel.Controls.Add(this.operatorColumnPanel);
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
			this.basePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		///  最大長の調査
		/// </summary>
		private class ListBoxMaxItemWidth
		{
			/// <summary>
			/// The largest pixel width measured so far by Validate.
			/// </summary>
			private int maxItemWidth;

			private bool invalidate;

			public ListBoxMaxItemWidth()
			{
				this.maxItemWidth = 0;
				// Starts in need of measuring, so the first Validate call measures all lines.
				this.invalidate = true;
			}

			/// <summary>
			/// 最大長を取得する
			/// </summary>
			public int MaxItemWidth
			{
				get
				{
					return this.maxItemWidth;

				}
			}
			
			/// <summary>
			/// 再計算の要求の有無。
			/// </summary>
			public bool Invalidate
			{
				get
				{
					return this.invalidate;
				}

				set
				{
					// Any assigned value sets the flag to true; only Validate clears it.
					this.invalidate = true;
				}
			}

			/// <summary>
			/// 行データの内容を行ごとにチェックし、一番長い行を見つけます。
			/// </summary>
			public void Validate(ArrayList list, System.Drawing.Graphics graphics, System.Drawing.Font font)
			{
				if(this.invalidate)
				{
					for(int i = 0; i < list.Count; ++i)
					{
						// Measures each line with the given font; ToSize truncates the fractional
						// width.
						SizeF length = graphics.MeasureString((string)list[i], font);
						int lineWidth = length.ToSize().Width;
						this.maxItemWidth = this.maxItemWidth > lineWidth ? this.maxItemWidth : lineWidth;
					}
				}
				// Cleared even when nothing was measured, so the flag stays false until set again.
				this.invalidate = false;
			}
		}

		/// <summary>
		/// Receives the line chosen for the drop, which is the single selected line, and the
		/// dragged data.
		/// </summary>
		public delegate void InsertComponentCallback(int line, IDataObject componentData);
		/// <summary>
		/// Returns true to accept the dragged data at the given line; a false result makes the drop
		/// effect None.
		/// </summary>
		public delegate bool TestComponentInsertionCallback(int line, IDataObject componentData);
		#endregion
	}


	/// <summary>
	/// リテラル値だけ限定例外
	/// </summary>
	[Serializable]
	public class LiteralValueOnlyException : Agilent.BELDEREX.Nls.NlsException
	{
		/// <summary>
		/// リテラル値だけ限定例外
		/// </summary>
		public LiteralValueOnlyException()
		{
		}

		/// <summary>
		/// リテラル値だけ限定例外
		/// </summary>
		/// <param name="e">NLSシステムで定義した例外の試行エラー</param>
		public LiteralValueOnlyException(Agilent.BELDEREX.Nls.NlsException e) : base(e)
		{
		}

		/// <summary>
		/// リテラル値だけ限定例外
		/// </summary>
		/// <param name="info">CLRのシリアライザが使用する</param>
		/// <param name="context">コンテキスト</param>
		public LiteralValueOnlyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}

    /// <summary>
    /// LineClickedEventHandlerに渡す選択Lineを格納するクラス
    /// </summary>
    public class LineClickedEventArgs {
        public LineClickedEventArgs(int initIndex) {
            // The index is fixed at construction and read through Index; here it is a row of the
            // listing.
            this.index = initIndex;
        }

        private int index;
        public int Index {
            get {
                return index;
            }
        }
    }
}
