/*
 * A Windows Forms control that shows operation brokers as grids of buttons on left-aligned tabs,
 * one tab per broker set. It keeps the menus in step with the buttons through the edit and debug
 * menu definition events. Assigning BrokerSets rebuilds the tabs and buttons, reusing existing
 * controls by position and disposing extras. Each rebuild first unhooks the previous
 * EventConnection objects, then wires every button to its broker again. The public edit and debug
 * commands find a button by tab text and caption and click it, so they reach the broker the same
 * way a mouse click does. Locked categories are kept in a list and reapplied on each rebuild, and
 * sizing runs OnResize, then the tab control, then the pages, then the button grid.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// OperationPanelControlに関するサマリの説明です。
	/// </summary>
	public class OperationPanelControl
		: UserControl
		, IItemizing
        , IMessaging
		, IEditMenuDefinition
        , IDebugMenuCallbacks
	{
		/// <summary>
		/// Tab texts compared with TabPage.Text. They choose which menu is reset to its initial
		/// state on a tab switch, and which tab selectButton searches.
		/// </summary>
		private const string BrokerCategoryEdit = "Edit";
		private const string BrokerCategoryDebug = "Debug";
		/// <summary>
		/// Button captions. menuEventChange and selectButton compare button.Text with these
		/// exactly, so a broker caption must equal one of them for its button to drive a menu event
		/// or be clicked by a command method.
		/// </summary>
		private const string BrokerCaptionRun = "Run";
		private const string BrokerCaptionPause = "Pause";
		private const string BrokerCaptionInsert = "Insert";
		private const string BrokerCaptionDelete = "Delete";
		private const string BrokerCaptionCopy = "Copy";
		private const string BrokerCaptionCut = "Cut";
		private const string BrokerCaptionPaste = "Paste";
		private const string BrokerCaptionAbort = "Abort";
		private const string BrokerCaptionStep = "Step";
		private const string BrokerCaptionBreak = "Break";
		private const string BrokerCaptionInspect = "Inspect";
		private const string BrokerCaptionLineSelection = "Line Selection";
		private const string BrokerCaptionBlockSelection = "Block Selection";
		/// <summary>
		/// Default column count. The column count is the divisor in ButtonRows and
		/// page_SizeChanged, so it must stay above zero.
		/// </summary>
		private const int defButtonColumns = 3;
		/// <summary>
		/// The tab control is not built here. It is created on the first BrokerSets assignment, so
		/// until then the members that read tabControl return zero, false or nothing.
		/// </summary>
		public OperationPanelControl()
        {
            this.tabControl = null;
            this.brokerSets = null;
            this.eventConnectionList = new ArrayList();
            this.buttonColumns = defButtonColumns;
            this.buttonRowsChangedEventHandler = null;
            this.messenger = null;
            this.itemizer = null;
            this.lockedCategories = new StringCollection();
        }

		/// <summary>
		/// Must not be null, because updateControls reads its Length. Each assignment rebuilds
		/// every tab and button, then resizes so that a newly created tab control fills the client
		/// area.
		/// </summary>
		public OperationBrokerSet[] BrokerSets
		{
			set
			{
				this.brokerSets = value;
				updateControls();
				OnResize(EventArgs.Empty);
			}
			get
			{
				return this.brokerSets;
			}
		}

		/// <summary>
		/// Rounds up the selected tab's button count divided by the column count; the local named
		/// cols holds that row count. Example: 7 buttons and 3 columns give 7/3 = 2 with remainder
		/// 1, so 3 rows. Gives 0 before any tab exists.
		/// </summary>
		public int ButtonRows
		{
			get
			{
				if (this.tabControl == null || this.tabControl.SelectedTab == null)
				{
					return 0;
				}
				int sum = this.tabControl.SelectedTab.Controls.Count;
				int cols = sum / buttonColumns;
				if (sum % buttonColumns != 0)
				{
					cols++;
				}

				return cols;
			}
		}

		/// <summary>
		/// The setter only calls OnResize. The buttons are laid out again in page_SizeChanged,
		/// which runs when the resize changes the page sizes.
		/// </summary>
		public int ButtonColumns
		{
			set
			{
				this.buttonColumns = value;
				OnResize(EventArgs.Empty);
			}
			get
			{
				return this.buttonColumns;
			}
		}
        
        //IItemizing
        public void SetItemizer(IItemizer itemizer)
        {
			this.itemizer = itemizer;
        }

        //IMessaging
        public void SetMessenger(IMessenger messenger)
        {
            this.messenger = messenger;
        }

		/// <summary>
		/// The category is recorded once, even on repeated calls, so updateControls can disable it
		/// again after a rebuild. Any existing tab whose text matches is disabled now, and the call
		/// also works before any tabs exist.
		/// </summary>
		public void Lock(string category)
		{
			if (!this.lockedCategories.Contains(category))
			{
				this.lockedCategories.Add(category);
			}
			if (this.tabControl == null)
			{
				return;
			}
            for (int tabIndex = 0; tabIndex < this.tabControl.TabPages.Count; tabIndex++)
            {
                TabPage tab = this.tabControl.TabPages[tabIndex];
                if (tab.Text == category)
                {
                    tab.Enabled = false;
                }
            }
		}

		/// <summary>
		/// Removes the category from the locked list, if present, and enables every existing tab
		/// with that text. Unlocking a category that was never locked still enables matching tabs.
		/// </summary>
		public void Unlock(string category)
		{
			if (this.lockedCategories.Contains(category))
			{
				this.lockedCategories.Remove(category);
			}
			if (this.tabControl == null)
			{
				return;
			}
            for (int tabIndex = 0; tabIndex < this.tabControl.TabPages.Count; tabIndex++)
            {
                TabPage tab = this.tabControl.TabPages[tabIndex];
                if (tab.Text == category)
                {
                    tab.Enabled = true;
                }
            }
		}
        

        /// <summary>
        /// Enables or disables the whole tab control. Before the first BrokerSets assignment the
        /// setter does nothing and the getter reports false.
        /// </summary>
        public bool OperationPanelEnabled
        {
            set
            {
                if (this.tabControl != null)
                {
                    this.tabControl.Enabled = value;
                }
            }
            get
            {
                if (this.tabControl != null)
                {
                    return this.tabControl.Enabled;
                }
                return false;
            }
        }


        /// <summary>ボタンの行数が増減したときに発火するイベントです。</summary>
		public event System.EventHandler ButtonRowsChanged
		{
			// Raised from tabControl_SelectedIndexChanged after the menus have been synced to the
			// newly selected tab.
			add { this.buttonRowsChangedEventHandler += value; }
			remove { this.buttonRowsChangedEventHandler -= value; }
		}

        #region event declaration for IEditMenuDefinition

        /// <summary>
        /// Backing delegates for the edit menu events. Each one is invoked only when it has
        /// subscribers.
        /// </summary>
        private Agilent.BELDEREX.GuiModels.EditMenuDefinitionChangeRequestEventHandler editMenuDefinitionChangeRequest;
        private Agilent.BELDEREX.GuiModels.EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler editMenuDefinitionLineorBlockSelectionChangeRequest;
        private Agilent.BELDEREX.GuiModels.EditMenuDefinitionInsertChangeRequestEventHandler editMenuDefinitionInsertChangeRequest;
        private Agilent.BELDEREX.GuiModels.EditMenuDefinitionDeleteChangeRequestEventHandler editMenuDefinitionDeleteChangeRequest;
        private Agilent.BELDEREX.GuiModels.EditMenuDefinitionCopyChangeRequestEventHandler editMenuDefinitionCopyChangeRequest;
        private Agilent.BELDEREX.GuiModels.EditMenuDefinitionCutChangeRequestEventHandler editMenuDefinitionCutChangeRequest;
        private Agilent.BELDEREX.GuiModels.EditMenuDefinitionPasteChangeRequestEventHandler editMenuDefinitionPasteChangeRequest;

        #endregion

        #region event declaration for IDebugMenuCallbacks

        /// <summary>
        /// Backing delegates for the debug menu events, invoked from menuEventChange, Pause,
        /// updateControls and tabControl_SelectedChanged.
        /// </summary>
        private Agilent.BELDEREX.GuiModels.DebugMenuDefinitionChangeRequestEventHandler debugMenuDefinitionChangeRequest;
        private Agilent.BELDEREX.GuiModels.DebugMenuDefinitionRunChangeRequestEventHandler debugMenuDefinitionRunChangeRequest;
        private Agilent.BELDEREX.GuiModels.DebugMenuDefinitionPauseChangeRequestEventHandler debugMenuDefinitionPauseChangeRequest;
        private Agilent.BELDEREX.GuiModels.DebugMenuDefinitionAbortChangeRequestEventHandler debugMenuDefinitionAbortChangeRequest;
        private Agilent.BELDEREX.GuiModels.DebugMenuDefinitionStepChangeRequestEventHandler debugMenuDefinitionStepChangeRequest;
        private Agilent.BELDEREX.GuiModels.DebugMenuDefinitionBreakChangeRequestEventHandler debugMenuDefinitionBreakChangeRequest;
        private Agilent.BELDEREX.GuiModels.DebugMenuDefinitionInspectChangeRequestEventHandler debugMenuDefinitionInspectChangeRequest;

        #endregion

		/// <summary>
		/// Provides the initial edit and debug menu states that are sent when the Edit or Debug tab
		/// becomes current.
		/// </summary>
		private MenuStateList stateList = new Agilent.BELDEREX.GuiModels.MenuStateList();

        /// <summary>EditMenuDefinitionChangeRequestイベント</summary>
		public event Agilent.BELDEREX.GuiModels.EditMenuDefinitionChangeRequestEventHandler EditMenuDefinitionChangeRequest
		{
			add { this.editMenuDefinitionChangeRequest += value; }
			remove { this.editMenuDefinitionChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler EditMenuDefinitionLBSelectionChangeRequest
		{
			add { this.editMenuDefinitionLineorBlockSelectionChangeRequest += value; }
			remove { this.editMenuDefinitionLineorBlockSelectionChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.EditMenuDefinitionInsertChangeRequestEventHandler EditMenuDefinitionInsertChangeRequest
		{
			add { this.editMenuDefinitionInsertChangeRequest += value; }
			remove { this.editMenuDefinitionInsertChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.EditMenuDefinitionDeleteChangeRequestEventHandler EditMenuDefinitionDeleteChangeRequest
		{
			add { this.editMenuDefinitionDeleteChangeRequest += value; }
			remove { this.editMenuDefinitionDeleteChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.EditMenuDefinitionCopyChangeRequestEventHandler EditMenuDefinitionCopyChangeRequest
		{
			add { this.editMenuDefinitionCopyChangeRequest += value; }
			remove { this.editMenuDefinitionCopyChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.EditMenuDefinitionCutChangeRequestEventHandler EditMenuDefinitionCutChangeRequest
		{
			add { this.editMenuDefinitionCutChangeRequest += value; }
			remove { this.editMenuDefinitionCutChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.EditMenuDefinitionPasteChangeRequestEventHandler EditMenuDefinitionPasteChangeRequest
		{
			add { this.editMenuDefinitionPasteChangeRequest += value; }
			remove { this.editMenuDefinitionPasteChangeRequest -= value; }
		}

		public event Agilent.BELDEREX.GuiModels.DebugMenuDefinitionChangeRequestEventHandler DebugMenuDefinitionChangeRequest
		{
			add { this.debugMenuDefinitionChangeRequest += value; }
			remove { this.debugMenuDefinitionChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.DebugMenuDefinitionRunChangeRequestEventHandler DebugMenuDefinitionRunChangeRequest
		{
			add { this.debugMenuDefinitionRunChangeRequest += value; }
			remove { this.debugMenuDefinitionRunChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.DebugMenuDefinitionPauseChangeRequestEventHandler DebugMenuDefinitionPauseChangeRequest
		{
			add { this.debugMenuDefinitionPauseChangeRequest += value; }
			remove { this.debugMenuDefinitionPauseChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.DebugMenuDefinitionAbortChangeRequestEventHandler DebugMenuDefinitionAbortChangeRequest
		{
			add { this.debugMenuDefinitionAbortChangeRequest += value; }
			remove { this.debugMenuDefinitionAbortChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.DebugMenuDefinitionStepChangeRequestEventHandler DebugMenuDefinitionStepChangeRequest
		{
			add { this.debugMenuDefinitionStepChangeRequest += value; }
			remove { this.debugMenuDefinitionStepChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.DebugMenuDefinitionBreakChangeRequestEventHandler DebugMenuDefinitionBreakChangeRequest
		{
			add { this.debugMenuDefinitionBreakChangeRequest += value; }
			remove { this.debugMenuDefinitionBreakChangeRequest -= value; }
		}
		public event Agilent.BELDEREX.GuiModels.DebugMenuDefinitionInspectChangeRequestEventHandler DebugMenuDefinitionInspectChangeRequest
		{
			add { this.debugMenuDefinitionInspectChangeRequest += value; }
			remove { this.debugMenuDefinitionInspectChangeRequest -= value; }
		}

        /// <summary>
        /// Rebuilds the control from brokerSets. Old connections are unhooked, and the tab control
        /// is created if needed. Each page and button is updated by position, surplus pages are
        /// disposed, and the previously selected category is restored with its lock state.
        /// </summary>
        private void updateControls()
        {
            string currentTabText = null;

            // Buttons are reused across rebuilds. Without this, a reused button would keep a Click
            // handler from every earlier rebuild and notify its brokers several times.
            foreach (EventConnection conn in this.eventConnectionList)
            {
                conn.Dispose();
            }
            this.eventConnectionList = new ArrayList();

            if (this.tabControl == null)
            {
                // Created only once. The size and selection handlers hooked here stay attached for
                // the life of the control.
                this.tabControl = new TabControl();
                this.tabControl.Alignment = TabAlignment.Left;
                this.tabControl.TabIndex = 0;
                this.tabControl.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                this.tabControl.SizeChanged += new System.EventHandler(this.tabControl_SizeChanged);
                this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
                this.tabControl.TabStop = false;
                this.Controls.Add(this.tabControl);
            }
            else
            {
                // The selected tab's text is remembered so the same category can be selected again
                // even if its position in the new broker sets has changed.
                if (this.tabControl.SelectedTab != null)
                {
                    currentTabText = this.tabControl.SelectedTab.Text;
                }
            }

            // updateTabPage appends at most one page per call. Because i counts up from 0, each
            // index is at most the current page count, so pages stay aligned with brokerSets by
            // index.
            for (int i = 0; i < this.brokerSets.Length; i++)
            {
                updateTabPage(this.tabControl, i, this.brokerSets[i]);
            }

            // Walks downward from the end, because disposing a page removes it from the Controls
            // collection. Example: with 5 pages and 3 broker sets, pages 4 then 3 are disposed.
            for (int i = this.tabControl.Controls.Count - 1; i >= this.brokerSets.Length; i--)
            {
                this.tabControl.Controls[i].Dispose();
            }

            // Reselecting Edit resets the debug menu, and reselecting Debug resets the edit menu.
            // If several tabs share the remembered text, the last one stays selected.
            for (int tabIndex = 0; tabIndex < this.tabControl.TabPages.Count; tabIndex++)
            {
                TabPage tab = this.tabControl.TabPages[tabIndex];
                if (tab.Text == currentTabText)
                {
                    if (currentTabText == BrokerCategoryEdit)
                    {
						if (this.debugMenuDefinitionChangeRequest != null)
						{
							this.debugMenuDefinitionChangeRequest(this.stateList.DebugMenuDefinitionInitState, this);
						}
                    }
                    if (currentTabText == BrokerCategoryDebug)
                    {
						if (this.editMenuDefinitionChangeRequest != null)
						{
							this.editMenuDefinitionChangeRequest(this.stateList.EditMenuDefinitionInitState, this);
						}
                    }
                    this.tabControl.SelectedIndex = tabIndex;
                }
				// Locks are stored by category text, so they carry over to rebuilt tabs.
				tab.Enabled = !this.lockedCategories.Contains(tab.Text);
            }
            // Falls back to the first tab when nothing was selected or the remembered category is
            // gone.
            if (this.tabControl.SelectedIndex < 0)
            {
                this.tabControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reuses the page at index or appends a new one, then sets its caption from the broker
        /// set's category. It updates the buttons by position and disposes surplus buttons from the
        /// end. Layout is called directly because a reused page may not change size and so would
        /// not raise SizeChanged.
        /// </summary>
        private void updateTabPage(TabControl tab, int index, Agilent.BELDEREX.Scripting.Operation.OperationBrokerSet brokerSet)
        {
            TabPage page;

            if (index >= tab.Controls.Count)
            {
                page = new TabPage();
                page.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                page.SizeChanged += new System.EventHandler(this.page_SizeChanged);

                TabPageTraits tabPageTraits = new TabPageTraits();
                tabPageTraits.ApplyTo(page);

                tab.Controls.Add(page);
            }

            page = (TabPage)tab.Controls[index];
            page.Text = brokerSet.Category;

            for (int i = 0; i < brokerSet.Count; i++)
            {
                updateButton(page, i, brokerSet[i]);
            }

            for (int i = page.Controls.Count - 1; i >= brokerSet.Count; i--)
            {
                page.Controls[i].Dispose();
            }
            page_SizeChanged(page, EventArgs.Empty);
        }

        /// <summary>
        /// Reuses the button at index or appends one, then copies the caption and active state from
        /// the broker. It pushes that state to the menus and records a new EventConnection, which
        /// updateControls disposes on the next rebuild.
        /// </summary>
        private void updateButton(TabPage page, int index, OperationBroker broker)
        {
            Button button;

            if (index >= page.Controls.Count)
            {
                button = new Button();
                button.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                button.TabStop = false;

                ButtonTraits buttonTraits = new ButtonTraits();
                buttonTraits.ApplyTo(button);

                page.Controls.Add(button);
            }

            button = (Button)page.Controls[index];
            button.Text = broker.Caption;
            button.Enabled = broker.Active;
            menuEventChange(button, broker);

            EventConnection conn = new EventConnection(button, broker);
            this.eventConnectionList.Add(conn);
        }

        #region overrides from UserControl

        /// <summary>
        /// Zero-sized client areas are skipped, so the tab control keeps its last size instead of
        /// collapsing. Setting the size raises tabControl_SizeChanged when it changes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (this.tabControl != null
                && this.ClientSize.Width > 0
                && this.ClientSize.Height > 0)
            {
                this.tabControl.Size = this.ClientSize;
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Gives every page the tab control's client size. Each page's SizeChanged handler then
        /// lays out its buttons.
        /// </summary>
        private void tabControl_SizeChanged(object sender, System.EventArgs e)
        {
            foreach (TabPage page in this.tabControl.Controls)
            {
                page.Size = this.tabControl.ClientSize;
            }
        }

        /// <summary>
        /// The menu sync and the ButtonRowsChanged event happen only when that event has
        /// subscribers. Without one, switching tabs does not re-send the button states to the
        /// menus.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			if (this.buttonRowsChangedEventHandler != null)
			{
				tabControl_SelectedChanged();
				this.buttonRowsChangedEventHandler(this, EventArgs.Empty);
			}
        }

        #endregion

        #region event registry

        /// <summary>
        /// Links one button to one broker in both directions. A click calls the broker's
        /// NotityOperationSelection, and the broker's OnActiveChanged updates the button's Enabled
        /// state. Dispose removes both handlers, so neither object keeps calling into this one.
        /// </summary>
        private class EventConnection : IDisposable
        {
            private Button button;
            private OperationBroker broker;

            private System.EventHandler buttonClickedEventHandler;
            private System.EventHandler activeChangedEventHandler;

            public EventConnection(Button initButton, OperationBroker initBroker)
            {
                this.button = initButton;
                this.broker = initBroker;

                this.buttonClickedEventHandler = new EventHandler(this.button_Click);
                this.button.Click += this.buttonClickedEventHandler;

                this.activeChangedEventHandler = new EventHandler(this.broker_OnActiveChanged);
                this.broker.OnActiveChanged += this.activeChangedEventHandler;
            }

            public void Dispose() // implement IDisposable.Dispose
            {
                this.button.Click -= this.buttonClickedEventHandler;
                this.broker.OnActiveChanged -= this.activeChangedEventHandler;
            }

            /// <summary>
            /// Only Enabled is updated here. The menu events are not re-sent until the next rebuild
            /// or tab switch.
            /// </summary>
            public void broker_OnActiveChanged(object sender, System.EventArgs e)
            {
                this.button.Enabled = this.broker.Active;
            }

            public void button_Click(object sender, System.EventArgs e)
            {
                this.broker.NotityOperationSelection();
            }
        }

        #endregion

        private TabControl tabControl;
        private OperationBrokerSet[] brokerSets;

        private ArrayList eventConnectionList;

        private int buttonColumns;

        private System.EventHandler buttonRowsChangedEventHandler;

		private IMessenger messenger;

        private IItemizer itemizer;

        private StringCollection lockedCategories;


        #region Component Designer generated code
        /// <summary>
        /// デザイナサポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.Name = "OperationPanelControl";
            this.Size = new System.Drawing.Size(266, 120);

        }
        #endregion

        /// <summary>
        /// Lays the page's buttons out in a grid of buttonColumns columns, row by row. The last
        /// column and the last row take the remainder so the grid fills the client area. Example: a
        /// 100x100 client area, 3 columns and 7 buttons give 3 rows. Widths are 33, 33 and 34,
        /// heights are 33, 33 and 34, and the y positions are 0, 33 and 66. With no buttons
        /// totalRows is 0, but the loop body never runs, so nothing is divided by it.
        /// </summary>
        private void page_SizeChanged(object sender, System.EventArgs e)
        {
            TabPage page = (TabPage)sender;
			int W, H, X;
			int pageW, pageH;
            pageW = Math.Max(page.ClientSize.Width, 0);
            pageH = Math.Max(page.ClientSize.Height, 0);

			//表示中の行数
			Button b;

			int totalRows = page.Controls.Count / buttonColumns;
			if(page.Controls.Count % buttonColumns != 0)
				totalRows++;

			for(int  i = 0; i < page.Controls.Count; i++)
			{
				//列方向
				W = pageW / buttonColumns;
				if(i % buttonColumns == buttonColumns - 1)
					W = pageW - W * (buttonColumns - 1);

				H = pageH / totalRows;
				if(i/buttonColumns == totalRows - 1)
					H = pageH - H * (totalRows-1);

				b = (Button)page.Controls[i];
				// The x position uses page.Width while the widths use the client width. The y
				// position uses the client height, with the same integer division as H.
				b.Location = new Point(page.Width/buttonColumns*(i%buttonColumns), pageH/totalRows*(i/buttonColumns));
				b.Size = new Size(W, H);
			}

        }

        /// <summary>
        /// Matches the button caption against the known captions and raises the matching menu event
        /// with the broker's active flag. A caption that matches none raises nothing. The Line
        /// Selection button sends "Block" and the Block Selection button sends "Line". Run also
        /// sends Pause as false, and Pause sends Run as false, so the two are never reported active
        /// together from one button.
        /// </summary>
        private void menuEventChange(Button button, OperationBroker broker)
        {
			//edit メニュー
			//選択範囲を行選択に変更
			if(button.Text == BrokerCaptionLineSelection)
			{
				if(this.editMenuDefinitionLineorBlockSelectionChangeRequest != null)
				{
					this.editMenuDefinitionLineorBlockSelectionChangeRequest("Block", broker.Active, this);
				}
			}
			//選択範囲を列選択に変更
			if(button.Text == BrokerCaptionBlockSelection)
			{
				if(this.editMenuDefinitionLineorBlockSelectionChangeRequest != null)
				{
					this.editMenuDefinitionLineorBlockSelectionChangeRequest("Line", broker.Active, this);
				}
			}
			//行挿入
			if(button.Text == BrokerCaptionInsert)
			{
				if(this.editMenuDefinitionInsertChangeRequest != null)
				{
					this.editMenuDefinitionInsertChangeRequest(broker.Active, this);
				}
			}
			//行削除
			if(button.Text == BrokerCaptionDelete)
			{
				if(this.editMenuDefinitionDeleteChangeRequest != null)
				{
					this.editMenuDefinitionDeleteChangeRequest(broker.Active, this);
				}
			}
			//コピー
			if(button.Text == BrokerCaptionCopy)
			{
				if(this.editMenuDefinitionCopyChangeRequest != null)
				{
					this.editMenuDefinitionCopyChangeRequest(broker.Active, this);
				}
			}
			//切り取り
			if(button.Text == BrokerCaptionCut)
			{
				if(this.editMenuDefinitionCutChangeRequest != null)
				{
					this.editMenuDefinitionCutChangeRequest(broker.Active, this);
				}
			}
			//貼り付け
			if(button.Text == BrokerCaptionPaste)
			{
				if(this.editMenuDefinitionPasteChangeRequest != null)
				{
					this.editMenuDefinitionPasteChangeRequest(broker.Active, this);
				}
			}
			//デバッグメニュー
			//連続実行するか否か
			if(button.Text == BrokerCaptionRun)
			{
				if(this.debugMenuDefinitionRunChangeRequest != null)
				{
					this.debugMenuDefinitionRunChangeRequest(broker.Active, this);
				}
				if(this.debugMenuDefinitionPauseChangeRequest != null)
				{
					this.debugMenuDefinitionPauseChangeRequest(false, this);
				}
			}
			//一時停止
			if(button.Text == BrokerCaptionPause)
			{
				if(this.debugMenuDefinitionRunChangeRequest != null)
				{
					this.debugMenuDefinitionRunChangeRequest(false, this);
				}

				if(this.debugMenuDefinitionPauseChangeRequest != null)
				{
					this.debugMenuDefinitionPauseChangeRequest(broker.Active, this);
				}
			}
			//アボート
			if(button.Text == BrokerCaptionAbort)
			{
				if(this.debugMenuDefinitionAbortChangeRequest != null)
				{
					this.debugMenuDefinitionAbortChangeRequest(broker.Active, this);
				}
			}
			//ステップ
			if(button.Text == BrokerCaptionStep)
			{
				if(this.debugMenuDefinitionStepChangeRequest != null)
				{
					this.debugMenuDefinitionStepChangeRequest(broker.Active, this);
				}
			}
			//ブレークポイントトグル
			if(button.Text == BrokerCaptionBreak)
			{
				if(this.debugMenuDefinitionBreakChangeRequest != null)
				{
					this.debugMenuDefinitionBreakChangeRequest(broker.Active, this);
				}
			}
			//インスペクト
			if(button.Text == BrokerCaptionInspect)
			{
				if(this.debugMenuDefinitionInspectChangeRequest != null)
				{
					this.debugMenuDefinitionInspectChangeRequest(broker.Active, this);
				}
			}

        }

        /// <summary>
        /// Finds a button by tab text and caption. Pages are read by the same index as brokerSets,
        /// which relies on updateControls keeping them aligned, and brokerSets must already be
        /// assigned. The break leaves only the inner loop, so a later tab with the same category
        /// replaces an earlier match. Gives null when nothing matches.
        /// </summary>
        private Button selectButton(string category, string buttonText)
        {
            Button selectedButton = null;
            for (int index = 0; index < this.brokerSets.Length; index++)
            {
                TabPage page = (TabPage)this.tabControl.Controls[index];
                if (page.Text == category)
                {

                    OperationBrokerSet brokerSet = this.brokerSets[index];
                    for (int i = 0; i < brokerSet.Count; i++)
                    {
                        Button button = (Button)page.Controls[i];
                        if (buttonText == button.Text)
                        {
                            selectedButton = button;
                            break;
                        }
                    }
                }
            }
            return selectedButton;
        }

        /// <summary>
        /// For the selected category, every button's current broker state is sent to the menus
        /// again. The other menu is then reset to its initial state: Edit resets the debug menu and
        /// Debug resets the edit menu. Does nothing when no tab is selected.
        /// </summary>
        private void tabControl_SelectedChanged()
        {
            string tabSelectedText = null;
            if (this.tabControl != null
                && this.tabControl.SelectedTab != null)
            {
                tabSelectedText = this.tabControl.SelectedTab.Text;
            }
            else
            {
                return;
            }
            for (int index = 0; index < this.brokerSets.Length; index++)
            {
                TabPage page = (TabPage)this.tabControl.Controls[index];
                if (page.Text == tabSelectedText)
                {
                    OperationBrokerSet brokerSet = this.brokerSets[index];
                    for (int i = 0; i < brokerSet.Count; i++)
                    {
                        OperationBroker broker = brokerSet[i];
                        Button button = (Button)page.Controls[i];
                        this.menuEventChange(button, broker);
                    }
                    if (tabSelectedText == BrokerCategoryEdit)
                    {
						if (this.debugMenuDefinitionChangeRequest != null)
						{
							this.debugMenuDefinitionChangeRequest(this.stateList.DebugMenuDefinitionInitState, this);
						}
                    }
                    if (tabSelectedText == BrokerCategoryDebug)
                    {
						if (this.editMenuDefinitionChangeRequest != null)
						{
							this.editMenuDefinitionChangeRequest(this.stateList.EditMenuDefinitionInitState, this);
						}
                    }
                }
            }
        }

		//IEditMenuDefinition
		//切り取り
		public void Cut()
		{
            // Each command clicks the matching Edit button, so the broker is notified through the
            // same EventConnection handler as a mouse click. The call does nothing when no such
            // button exists.
            Button button = this.selectButton(BrokerCategoryEdit, BrokerCaptionCut);
            if (button != null)
            {
                button.PerformClick();
            }
		}
		//コピー
		public void Copy()
		{
            // Clicks the Copy button on the Edit tab, if there is one.
            Button button = this.selectButton(BrokerCategoryEdit, BrokerCaptionCopy);
            if (button != null)
            {
                button.PerformClick();
            }
		}
		//貼り付け
		public void Paste()
		{
            // Clicks the Paste button on the Edit tab, if there is one.
            Button button = this.selectButton(BrokerCategoryEdit, BrokerCaptionPaste);
            if (button != null)
            {
                button.PerformClick();
            }
		}
		//削除
		public void Delete()
		{
            // Clicks the Delete button on the Edit tab, if there is one.
            Button button = this.selectButton(BrokerCategoryEdit, BrokerCaptionDelete);
            if (button != null)
            {
                button.PerformClick();
            }
		}
		//選択
		void IEditMenuDefinition.Select()
		{
		}
		//全選択
		void IEditMenuDefinition.SelectAll()
		{
		}
		//行挿入
		public void Insert()
		{
            // Clicks the Insert button on the Edit tab, if there is one.
            Button button = this.selectButton(BrokerCategoryEdit, BrokerCaptionInsert);
            if (button != null)
            {
                button.PerformClick();
            }
		}
		//行選択
		public void Line()
		{
            // Clicks the Line Selection button on the Edit tab, if there is one.
            Button button = this.selectButton(BrokerCategoryEdit, BrokerCaptionLineSelection);
            if (button != null)
            {
                button.PerformClick();
            }
		}
		//列選択
		public void Block()
		{
            // Clicks the Block Selection button on the Edit tab, if there is one.
            Button button = this.selectButton(BrokerCategoryEdit, BrokerCaptionBlockSelection);
            if (button != null)
            {
                button.PerformClick();
            }
		}
		//IDebugMenuCallbacks

		//Run
		public void Run()
		{
            // The debug commands search the Debug tab in the same way and click the button whose
            // caption matches.
            Button button = this.selectButton(BrokerCategoryDebug, BrokerCaptionRun);
            if (button != null)
            {
                button.PerformClick();
            }
		}

		//Pause
		public void Pause()
		{
            // Clicks Pause, if present, and then always reports the pause menu item as inactive,
            // even when no Pause button was found.
            Button button = this.selectButton(BrokerCategoryDebug, BrokerCaptionPause);
            if (button != null)
            {
                button.PerformClick();
            }
			if (this.debugMenuDefinitionPauseChangeRequest != null)
			{
				this.debugMenuDefinitionPauseChangeRequest(false, this);
			}
		}

		//Abort
		public void Abort()
		{
            // Clicks the Abort button on the Debug tab, if there is one.
            Button button = this.selectButton(BrokerCategoryDebug, BrokerCaptionAbort);
            if (button != null)
            {
                button.PerformClick();
            }
		}

		//Step
		public void Step()
		{
            // Clicks the Step button on the Debug tab, if there is one.
            Button button = this.selectButton(BrokerCategoryDebug, BrokerCaptionStep);
            if (button != null)
            {
                button.PerformClick();
            }
		}

		//Break
		public void Break()
		{
            // Clicks the Break button on the Debug tab, if there is one.
            Button button = this.selectButton(BrokerCategoryDebug, BrokerCaptionBreak);
            if (button != null)
            {
                button.PerformClick();
            }
		}

		//Inspect
		public void Inspect()
		{
            // Clicks the Inspect button on the Debug tab, if there is one.
            Button button = this.selectButton(BrokerCategoryDebug, BrokerCaptionInspect);
            if (button != null)
            {
                button.PerformClick();
            }
		}

    }
}
