/*
 * Builds a composite WinForms control for editing programs out of four child controls: a candidate
 * selector, an operation panel, a listing browser and a component editor. Each child sits in a
 * panel that the designer code creates. The constructor creates the children, subscribes to their
 * events, places them, creates a pause dialog and a focus delay timer, applies the Editing state
 * and forces a first layout pass. Menu availability requests raised by the operation panel and the
 * component editor are re-raised through private events, so outside code subscribes to this
 * control rather than to the children. Most public members forward straight to one child. The
 * itemizer and messenger are stored here and also pushed to all four children. The editor state
 * enables or disables the candidate selector and the component editor, while target changes in the
 * component editor briefly disable the operation panel and the listing browser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.Nls;

namespace Agilent.BELDEREX.Scripting.Operation 
{
	/// <summary>
	/// Implements IProgramEditorControl, IItemizing and IMessaging. Its own state is limited to the
	/// itemizer, the messenger, editorState, the forwarded event lists and the focus delay timer;
	/// everything else is read from or written to a child control.
	/// </summary>
	public class ProgramEditorControl : 
		System.Windows.Forms.UserControl, IProgramEditorControl, IItemizing, IMessaging
	{
		/// <summary>
		/// InitializeComponent has to run first, because the nested controls created below are
		/// added to candidatesPanel, listBrowsePanel and componentEditorPanel, which only exist
		/// once the designer code has run.
		/// </summary>
		public ProgramEditorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Create nested child controls.
			candidateSelectorVesselControl = new CandidateSelectorVesselControl();
			// TabStop is false on the wrapper controls so that the wrapper itself takes no place
			// in the tab order.
			candidateSelectorVesselControl.TabStop = false;
			candidateSelectorVesselControl.Dock = DockStyle.Fill;

			operationPanelControl = new OperationPanelControl();
			// When the operation panel changes its number of button rows, its height changes, so
			// the handler calls OnResize to lay the control out again.
			operationPanelControl.ButtonRowsChanged += 
				new System.EventHandler(this.operationPanelControl_ButtonRowsChanged);
			operationPanelControl.TabStop = false;
			operationPanelControl.Dock = DockStyle.Top;
			// Each subscription from here to the listing browser routes one operation panel
			// request to a private handler, which re-raises it unchanged on the matching public
			// event of this control.
			operationPanelControl.EditMenuDefinitionChangeRequest += 
				new EditMenuDefinitionChangeRequestEventHandler(this.operationPanelControl_EditMenuDefinitionChangeRequest);
			// The child event uses the short LB name while the handler type uses LineOrBlock; both
			// refer to the same selection request.
			operationPanelControl.EditMenuDefinitionLBSelectionChangeRequest +=
                new Agilent.BELDEREX.GuiModels.EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler
                (this.operationPanelControl_EditMenuDefinitionLBSelectionChangeRequest);
			operationPanelControl.EditMenuDefinitionInsertChangeRequest += 
				new EditMenuDefinitionInsertChangeRequestEventHandler(this.operationPanelControl_EditMenuDefinitionInsertChangeRequest);
			operationPanelControl.EditMenuDefinitionDeleteChangeRequest += 
				new EditMenuDefinitionDeleteChangeRequestEventHandler(this.operationPanelControl_EditMenuDefinitionDeleteChangeRequest);
			operationPanelControl.EditMenuDefinitionCopyChangeRequest += 
				new EditMenuDefinitionCopyChangeRequestEventHandler(this.operationPanelControl_EditMenuDefinitionCopyChangeRequest);
			operationPanelControl.EditMenuDefinitionCutChangeRequest += 
				new EditMenuDefinitionCutChangeRequestEventHandler(this.operationPanelControl_EditMenuDefinitionCutChangeRequest);
			operationPanelControl.EditMenuDefinitionPasteChangeRequest += 
				new EditMenuDefinitionPasteChangeRequestEventHandler(this.operationPanelControl_EditMenuDefinitionPasteChangeRequest);
			operationPanelControl.DebugMenuDefinitionChangeRequest +=
                new Agilent.BELDEREX.GuiModels.DebugMenuDefinitionChangeRequestEventHandler
                (this.operationPanelControl_DebugMenuDefinitionChangeRequest);
			operationPanelControl.DebugMenuDefinitionRunChangeRequest +=
                new Agilent.BELDEREX.GuiModels.DebugMenuDefinitionRunChangeRequestEventHandler
                (this.operationPanelControl_DebugMenuDefinitionRunChangeRequest);
			operationPanelControl.DebugMenuDefinitionPauseChangeRequest +=
                new Agilent.BELDEREX.GuiModels.DebugMenuDefinitionPauseChangeRequestEventHandler
                (this.operationPanelControl_DebugMenuDefinitionPauseChangeRequest);
			operationPanelControl.DebugMenuDefinitionAbortChangeRequest +=
                new Agilent.BELDEREX.GuiModels.DebugMenuDefinitionAbortChangeRequestEventHandler
                (this.operationPanelControl_DebugMenuDefinitionAbortChangeRequest);
			operationPanelControl.DebugMenuDefinitionStepChangeRequest +=
                new Agilent.BELDEREX.GuiModels.DebugMenuDefinitionStepChangeRequestEventHandler
                (this.operationPanelControl_DebugMenuDefinitionStepChangeRequest);
			operationPanelControl.DebugMenuDefinitionBreakChangeRequest +=
                new Agilent.BELDEREX.GuiModels.DebugMenuDefinitionBreakChangeRequestEventHandler
                (this.operationPanelControl_DebugMenuDefinitionBreakChangeRequest);
			operationPanelControl.DebugMenuDefinitionInspectChangeRequest +=
                new Agilent.BELDEREX.GuiModels.DebugMenuDefinitionInspectChangeRequestEventHandler
                (this.operationPanelControl_DebugMenuDefinitionInspectChangeRequest);

			// The listing browser fills whatever space in listBrowsePanel is not taken by the
			// operation panel docked at the top.
			listingBrowserControl = new ListingBrowserControl();
			listingBrowserControl.TabStop = false;
			listingBrowserControl.Dock = DockStyle.Fill;

			programComponentEditorVesselControl = new ProgramComponentEditorVesselControl();
			programComponentEditorVesselControl.Dock = DockStyle.Fill;
			// TargetChange disables the operation panel and the listing browser, and TargetChanged
			// enables them again, so the two can only be used once the component editor has
			// finished switching targets.
			programComponentEditorVesselControl.TargetChange += 
				new EventHandler(this.DisableTargetingOperation);
			programComponentEditorVesselControl.TargetChanged += 
				new EventHandler(this.EnableTargetingOperation);			
			programComponentEditorVesselControl.EditMenuChangeRequest +=
				new EditMenuChangeRequestEventHandler(this.programComponentEditorVesselControl_EditMenuChangeRequest);
			// On each editor resize, the scroll area of componentEditorPanel is recomputed from
			// the editor's new size.
			programComponentEditorVesselControl.Resize +=
				new EventHandler(this.programComponentEditorVesselControl_Resize);

			candidatesPanel.Controls.Add(candidateSelectorVesselControl);

			// Docking is laid out starting from the last control in a Controls collection. The
			// operation panel, added second, therefore claims its top strip first and the listing
			// browser fills the rest; swapping these two Add calls changes the layout.
			listBrowsePanel.Controls.Add(listingBrowserControl);
			listBrowsePanel.Controls.Add(operationPanelControl);

			componentEditorPanel.Controls.Add(programComponentEditorVesselControl);
			
			// Create PauseDialog.
			pauseDialog = new PauseDialog();

			// Create FocusDelayTimer.
			focusDelayTimer = new System.Windows.Forms.Timer();
			// 400 ms delay. The tick handler stops the timer, so each Start produces at most one
			// FocusDelayTimerExpired event.
			focusDelayTimer.Interval = 400;
			focusDelayTimer.Tick += 
				new System.EventHandler(this.focusDelayTimer_Tick);

			// Initialize other variables.
			editorState = ProgramEditorState.Editing;
			
			// Call OnResize to align child controls.
			applyEditorState();
			// editorState is Editing at this point, so applyEditorState enables the selector and
			// the editor. OnResize then forces an initial layout with the children now in place.
			OnResize(EventArgs.Empty);			
		}		

		/// <summary>
		/// Event issued to request changing the availability state of a menu item.
		/// That state is maintained by the receiving handler (the Operation Controller).
		/// </summary>
		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{
			// Subscribers are kept in the private editMenuChangeRequest event, which the component
			// editor's handler raises. Every public menu request event that follows is backed the
			// same way by its own private event.
			add { this.editMenuChangeRequest += value; }
			remove { this.editMenuChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request changing the title and/or availability state
		/// of the Select toggle buttons and the Insert button in the definition
		/// operation panel. This is issued when the number of selected listing lines
		/// changes. The receiving methods name follows an alternative nomenclature
		/// (LineOrBlock instead of LB), due to inconsistency in
		/// the method names arising from historic variation in nomenclature.
		/// </summary>
		public event EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler EditMenuDefinitionLBSelectionChangeRequest
		{
			// The backing field uses the LineorBlock spelling; this is the event raised by
			// operationPanelControl_EditMenuDefinitionLBSelectionChangeRequest.
			add { this.editMenuDefinitionLineorBlockSelectionChangeRequest += value; }
			remove { this.editMenuDefinitionLineorBlockSelectionChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability of the definition operation panel
		/// menu items.
		/// </summary>
		public event EditMenuDefinitionChangeRequestEventHandler EditMenuDefinitionChangeRequest
		{
			add { this.editMenuDefinitionChangeRequest += value; }
			remove { this.editMenuDefinitionChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability of the Insert button
		/// in the definition operation panel.
		/// </summary>
		public event EditMenuDefinitionInsertChangeRequestEventHandler EditMenuDefinitionInsertChangeRequest
		{
			add { this.editMenuDefinitionInsertChangeRequest += value; }
			remove { this.editMenuDefinitionInsertChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability of the Edit | Delete menu item
		/// and corresponding button in the definition operation panel.
		/// </summary>
		public event EditMenuDefinitionDeleteChangeRequestEventHandler EditMenuDefinitionDeleteChangeRequest
		{
			add { this.editMenuDefinitionDeleteChangeRequest += value; }
			remove { this.editMenuDefinitionDeleteChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability of the Edit | Copy menu item
		/// and corresponding button in the definition operation panel.
		/// </summary>
		public event EditMenuDefinitionCopyChangeRequestEventHandler EditMenuDefinitionCopyChangeRequest
		{
			add { this.editMenuDefinitionCopyChangeRequest += value; }
			remove { this.editMenuDefinitionCopyChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability of the Edit | Cut menu item
		/// and corresponding button in the definition operation panel.
		/// </summary>
		public event EditMenuDefinitionCutChangeRequestEventHandler EditMenuDefinitionCutChangeRequest
		{
			add { this.editMenuDefinitionCutChangeRequest += value; }
			remove { this.editMenuDefinitionCutChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability of the Edit | Paste menu item
		/// and corresponding button in the definition operation panel.
		/// </summary>
		public event EditMenuDefinitionPasteChangeRequestEventHandler EditMenuDefinitionPasteChangeRequest
		{
			add { this.editMenuDefinitionPasteChangeRequest += value; }
			remove { this.editMenuDefinitionPasteChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability state of the debug operation panel
		/// menu items.
		/// </summary>
		public event DebugMenuDefinitionChangeRequestEventHandler DebugMenuDefinitionChangeRequest
		{
			add { this.debugMenuDefinitionChangeRequest += value; }
			remove { this.debugMenuDefinitionChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability state of the Debug | Run menu item
		/// and the corresponding button in the definition operation panel.
		/// </summary>
		public event DebugMenuDefinitionRunChangeRequestEventHandler DebugMenuDefinitionRunChangeRequest
		{
			add { this.debugMenuDefinitionRunChangeRequest += value; }
			remove { this.debugMenuDefinitionRunChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability state of the Debug | Pause menu item
		/// and the corresponding button in the definition operation panel.
		/// </summary>
		public event DebugMenuDefinitionPauseChangeRequestEventHandler DebugMenuDefinitionPauseChangeRequest
		{
			add { this.debugMenuDefinitionPauseChangeRequest += value; }
			remove { this.debugMenuDefinitionPauseChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability state of the Debug | Abort menu item
		/// and the corresponding button in the definition operation panel.
		/// </summary>
		public event DebugMenuDefinitionAbortChangeRequestEventHandler DebugMenuDefinitionAbortChangeRequest
		{
			add { this.debugMenuDefinitionAbortChangeRequest += value; }
			remove { this.debugMenuDefinitionAbortChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability state of the Debug | Step menu item
		/// and the corresponding button in the definition operation panel.
		/// </summary>
		public event DebugMenuDefinitionStepChangeRequestEventHandler DebugMenuDefinitionStepChangeRequest
		{
			add { this.debugMenuDefinitionStepChangeRequest += value; }
			remove { this.debugMenuDefinitionStepChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability state of the Debug | Break Points menu item
		/// and the corresponding button in the definition operation panel.
		/// </summary>
		public event DebugMenuDefinitionBreakChangeRequestEventHandler DebugMenuDefinitionBreakChangeRequest
		{
			add { this.debugMenuDefinitionBreakChangeRequest += value; }
			remove { this.debugMenuDefinitionBreakChangeRequest -= value; }
		}
		/// <summary>
		/// Event issued to request availability state of the Debug | Inspect menu item
		/// and the corresponding button in the definition operation panel.
		/// </summary>
		public event DebugMenuDefinitionInspectChangeRequestEventHandler DebugMenuDefinitionInspectChangeRequest
		{
			add { this.debugMenuDefinitionInspectChangeRequest += value; }
			remove { this.debugMenuDefinitionInspectChangeRequest -= value; }
		}

		#region IMenuSentryControl Members

		/// <summary>
		/// Each handler in this region passes its arguments through unchanged. The null check skips
		/// raising when no one has subscribed, because invoking an event with no subscribers would
		/// throw a NullReferenceException; in that case the request is dropped.
		/// </summary>
		private void programComponentEditorVesselControl_EditMenuChangeRequest(
			int[] list, IEditMenu menu)
		{
			if (this.editMenuChangeRequest != null)
				this.editMenuChangeRequest(list, menu);
		}

		/// <summary>
		/// The single-item debug handlers carry a bool enable flag and the debug menu callbacks
		/// object.
		/// </summary>
		private void operationPanelControl_DebugMenuDefinitionInspectChangeRequest(
			bool enable, IDebugMenuCallbacks menu)
		{
			if (this.debugMenuDefinitionInspectChangeRequest != null)
				this.debugMenuDefinitionInspectChangeRequest(enable, menu);
		}

		private void operationPanelControl_DebugMenuDefinitionBreakChangeRequest(
			bool enable, IDebugMenuCallbacks menu)
		{
			if (this.debugMenuDefinitionBreakChangeRequest != null)
				this.debugMenuDefinitionBreakChangeRequest(enable, menu);
		}

		private void operationPanelControl_DebugMenuDefinitionStepChangeRequest(
			bool enable, IDebugMenuCallbacks menu)
		{
			if (this.debugMenuDefinitionStepChangeRequest != null)
				this.debugMenuDefinitionStepChangeRequest(enable, menu);
		}

		private void operationPanelControl_DebugMenuDefinitionAbortChangeRequest(
			bool enable, IDebugMenuCallbacks menu)
		{
			if (this.debugMenuDefinitionAbortChangeRequest != null)
				this.debugMenuDefinitionAbortChangeRequest(enable, menu);
		}

		private void operationPanelControl_DebugMenuDefinitionPauseChangeRequest(
			bool enable, IDebugMenuCallbacks menu)
		{
			if (this.debugMenuDefinitionPauseChangeRequest != null)
				this.debugMenuDefinitionPauseChangeRequest(enable, menu);
		}

		private void operationPanelControl_DebugMenuDefinitionRunChangeRequest(
			bool enable, IDebugMenuCallbacks menu)
		{
			if (this.debugMenuDefinitionRunChangeRequest != null)
				this.debugMenuDefinitionRunChangeRequest(enable, menu);
		}

		/// <summary>
		/// Unlike the single-item handlers, this one carries an int array for the whole debug menu,
		/// which is passed on unchanged.
		/// </summary>
		private void operationPanelControl_DebugMenuDefinitionChangeRequest(
			int[] list, IDebugMenuCallbacks menu)
		{
			if (this.debugMenuDefinitionChangeRequest != null)
				this.debugMenuDefinitionChangeRequest(list, menu);
		}

		private void operationPanelControl_EditMenuDefinitionPasteChangeRequest(
			bool enable, IEditMenuDefinition menu)
		{
			if (this.editMenuDefinitionPasteChangeRequest != null)
				this.editMenuDefinitionPasteChangeRequest(enable, menu);
		}		

		private void operationPanelControl_EditMenuDefinitionCutChangeRequest(
			bool enable, IEditMenuDefinition menu)
		{
			if (this.editMenuDefinitionCutChangeRequest != null)
				this.editMenuDefinitionCutChangeRequest(enable, menu);
		}		

		private void operationPanelControl_EditMenuDefinitionCopyChangeRequest(
			bool enable, IEditMenuDefinition menu)
		{
			if (this.editMenuDefinitionCopyChangeRequest != null)
				this.editMenuDefinitionCopyChangeRequest(enable, menu);
		}		

		private void operationPanelControl_EditMenuDefinitionDeleteChangeRequest(
			bool enable, IEditMenuDefinition menu)
		{
			if (this.editMenuDefinitionDeleteChangeRequest != null)
				this.editMenuDefinitionDeleteChangeRequest(enable, menu);
		}		

		private void operationPanelControl_EditMenuDefinitionInsertChangeRequest(
			bool enable, IEditMenuDefinition menu)
		{
			if (this.editMenuDefinitionInsertChangeRequest != null)
				this.editMenuDefinitionInsertChangeRequest(enable, menu);
		}		

		/// <summary>
		/// This is the only forwarded request with three arguments. The lineorBlock string travels
		/// with the enable flag, so subscribers can update a button's title as well as its
		/// availability.
		/// </summary>
		private void operationPanelControl_EditMenuDefinitionLBSelectionChangeRequest(
			string lineorBlock, bool enable, IEditMenuDefinition menu)
		{
			if (this.editMenuDefinitionLineorBlockSelectionChangeRequest != null)
				this.editMenuDefinitionLineorBlockSelectionChangeRequest(
					lineorBlock, enable, menu);
		}		

		private void operationPanelControl_EditMenuDefinitionChangeRequest(
			int[] list, IEditMenuDefinition menu)
		{
			if (this.editMenuDefinitionChangeRequest != null)
				this.editMenuDefinitionChangeRequest(list, menu);
		}		

		#endregion

		#region IMenuSentryControlClients Members

		/// <summary>
		/// Stores the itemizer and hands the same instance to each child. Calling it again replaces
		/// the itemizer everywhere at once; the children exist from the constructor onward, so this
		/// can be called at any time after construction.
		/// </summary>
		public void SetItemizer(IItemizer itemizer)
		{
			this.itemizer = itemizer;
			candidateSelectorVesselControl.SetItemizer(itemizer);
			operationPanelControl.SetItemizer(itemizer);
			listingBrowserControl.SetItemizer(itemizer);
			programComponentEditorVesselControl.SetItemizer(itemizer);
		}

		/// <summary>
		/// Works the same way as SetItemizer: the messenger is kept here and passed to all four
		/// children.
		/// </summary>
		public void SetMessenger(IMessenger messenger)
		{
			this.messenger = messenger;
			candidateSelectorVesselControl.SetMessenger(messenger);
			operationPanelControl.SetMessenger(messenger);
			listingBrowserControl.SetMessenger(messenger);
			programComponentEditorVesselControl.SetMessenger(messenger);
		}

		/// <summary>
		/// The category string goes to the operation panel unchanged; which operations a category
		/// covers is decided by the panel.
		/// </summary>
		public void LockOperation(string category)
		{
			this.operationPanelControl.Lock(category);
		}

		public void UnlockOperation(string category)
		{
			this.operationPanelControl.Unlock(category);
		}

		/// <summary>
		/// Stores the new state and reapplies it right away. For example, DebugRunning disables
		/// both the candidate selector and the component editor, and Editing enables them again.
		/// The operation panel and the listing browser are not affected here.
		/// </summary>
		public void NotifyEditorStateChange(ProgramEditorState newState)
		{
			this.editorState = newState;
			this.applyEditorState();
		}

		#endregion
		#region IChildControlAccess Members

		/// <summary>
		/// From here on, the members keep no state of their own: each property reads or writes a
		/// child's property, and each event subscription is attached directly to the child's event.
		/// </summary>
		public CandidateSelectorTarget[] SelectorTargets
		{
			get { return this.candidateSelectorVesselControl.SelectorTargets; }
			set { this.candidateSelectorVesselControl.SelectorTargets = value; }
		}
		public CandidateSelectorProviderSet SelectorProviderSet
		{
			get { return this.candidateSelectorVesselControl.SelectorProviderSet; }
			set { this.candidateSelectorVesselControl.SelectorProviderSet = value; }
		}
		/// <summary>
		/// Read-only; the value is whatever candidate the selector currently holds.
		/// </summary>
		public IProgramComponentProvider SelectedCandidate
		{
			get { return this.candidateSelectorVesselControl.SelectedCandidate; }
		}
		/// <summary>
		/// Handlers are added to the candidate selector's own event, so they stay attached to that
		/// child rather than to this control.
		/// </summary>
		public event System.EventHandler SelectedCandidateChanged
		{
			add { this.candidateSelectorVesselControl.SelectedCandidateChanged += value; }
			remove { this.candidateSelectorVesselControl.SelectedCandidateChanged -= value; }
		}	
		/// <summary>
		/// This is the child's own CandidateSelectorEnabled property, separate from the Enabled
		/// property that applyEditorState sets on the same control.
		/// </summary>
		public bool CandidateSelectorEnabled
		{
			get { return this.candidateSelectorVesselControl.CandidateSelectorEnabled; }
			set { this.candidateSelectorVesselControl.CandidateSelectorEnabled = value; }
		}
		/// <summary>
		/// Both sets are passed on unchanged to the candidate selector, which builds the provider
		/// group UI from them.
		/// </summary>
		public void BuildProgramCompnentProviderGroupUI(
			IProgramComponentProviderGroupSet        providerGroupSet,
			IProgramComponentProviderGroupCoordinatorProviderSet
			                                         coordinatorProviderSet)
		{
			candidateSelectorVesselControl.BuildProgramComponentProviderGroupUI(
				providerGroupSet, coordinatorProviderSet);
		}
		public OperationBrokerSet[] BrokerSets
		{
			get { return this.operationPanelControl.BrokerSets; }
			set { this.operationPanelControl.BrokerSets = value; }
		}
		/// <summary>
		/// Separate from the control's Enabled property, which DisableTargetingOperation and
		/// EnableTargetingOperation toggle during target changes.
		/// </summary>
		public bool OperationPanelEnabled
		{
			get { return this.operationPanelControl.OperationPanelEnabled; }
			set { this.operationPanelControl.OperationPanelEnabled = value; }
		}
		public void FocusListingBrowser()
		{
			this.listingBrowserControl.FocusListingBrowser();
		}
		public bool ListingBrowserFocused
		{
			get { return this.listingBrowserControl.ListingBrowserFocused; }
		}
		public void InsertLine(int index, string item)
		{
			this.listingBrowserControl.InsertLine(index, item);
		}
		public void RemoveLine(int index)
		{
			// Forwards the index to the listing browser's RemovetLine.
			this.listingBrowserControl.RemovetLine(index);
		}
		public void ClearLines()
		{
			this.listingBrowserControl.ClearLines();
		}
		public string[] Lines 
		{
			get { return this.listingBrowserControl.Lines; }
		}
		public SelectionType SelectionType
		{
			get { return this.listingBrowserControl.SelectionType; }
			set { this.listingBrowserControl.SelectionType = value; }
		}
		public void ClearLineSelections()
		{
			this.listingBrowserControl.ClearLineSelections();
		}
		public void AddSelectedLine(int index)
		{
			this.listingBrowserControl.AddSelectedLine(index);
		}
		public void AddSelectedLines(int[] indices)
		{
			this.listingBrowserControl.AddSelectedLines(indices);
		}
		public int SelectedLineCount 
		{
			get { return this.listingBrowserControl.SelectedLineCount; }
		}
		public int[] SelectedLines
		{
			get { return this.listingBrowserControl.SelectedLines; }
		}
		/// <summary>
		/// Breakpoints are kept by the listing browser; BreakPointCount and BreakPoints read them
		/// back from there.
		/// </summary>
		public void SetBreakPoint(int index)
		{
			this.listingBrowserControl.SetBreakPoint(index);
		}
		public void ClearBreakPoints()
		{
			this.listingBrowserControl.ClearBreakPoints();
		}
		public int BreakPointCount
		{
			get { return this.listingBrowserControl.BreakPointCount; }
		}
		public int[] BreakPoints
		{
			get { return this.listingBrowserControl.BreakPoints; }
		}
		public int CurrentIR
		{
			get { return this.listingBrowserControl.CurrentIR; }
			set { this.listingBrowserControl.CurrentIR = value; }
		}
		public event System.EventHandler ListingBrowserGotFocus
		{
			add { this.listingBrowserControl.ListingBrowserGotFocus += value; }
			remove { this.listingBrowserControl.ListingBrowserGotFocus -= value; }
		}
		public event System.EventHandler ListingBrowserLostFocus
		{
			add { this.listingBrowserControl.ListingBrowserLostFocus += value; }
			remove { this.listingBrowserControl.ListingBrowserLostFocus -= value; }
		}
		public event System.Windows.Forms.MouseEventHandler ListingBrowserMouseWheel
		{
			add { this.listingBrowserControl.ListingBrowserMouseWheel += value; }
			remove { this.listingBrowserControl.ListingBrowserMouseWheel -= value; }
		}
		public event LineClickedEventHandler LineClicked
		{
			add { this.listingBrowserControl.LineClicked += value; }
			remove { this.listingBrowserControl.LineClicked -= value; }
		}
		/// <summary>
		/// The insertion callbacks are stored on the listing browser, which calls them. This
		/// control only passes them through.
		/// </summary>
		public ListingBrowserControl.TestComponentInsertionCallback TestComponentInsertion
		{
			get { return this.listingBrowserControl.TestComponentInsertion; }
			set { this.listingBrowserControl.TestComponentInsertion = value; }
		}
		public ListingBrowserControl.InsertComponentCallback InsertComponent
		{
			get { return this.listingBrowserControl.InsertComponent; }
			set { this.listingBrowserControl.InsertComponent = value; }
		}
		/// <summary>
		/// The Scroll methods move the view of the listing. The MoveSelection methods below move
		/// the selection instead; both are carried out by the listing browser.
		/// </summary>
		public void ScrollUp()
		{
			this.listingBrowserControl.ScrollUp();
		}
		public void ScrollDown()
		{
			this.listingBrowserControl.ScrollDown();
		}
		public void ScrollPageUp()
		{
			this.listingBrowserControl.ScrollPageUp();
		}
		public void ScrollPageDown()
		{
			this.listingBrowserControl.ScrollPageDown();
		}
		public void ScrollHome()
		{
			this.listingBrowserControl.ScrollHome();
		}
		public void ScrollEnd()
		{
			this.listingBrowserControl.ScrollEnd();
		}
		public void MoveSelectionUp()
		{
			this.listingBrowserControl.MoveSelectionUp();
		}
		public void MoveSelectionDown()
		{
			this.listingBrowserControl.MoveSelectionDown();
		}
		public void MoveSelectionPageUp()
		{
			this.listingBrowserControl.MoveSelectionPageUp();
		}
		public void MoveSelectionPageDown()
		{
			this.listingBrowserControl.MoveSelectionPageDown();
		}
		public void MoveSelectionHome()
		{
			this.listingBrowserControl.MoveSelectionHome();
		}
		public void MoveSelectionEnd()
		{
			this.listingBrowserControl.MoveSelectionEnd();
		}
		public void ScopeLine(int index)
		{
			this.listingBrowserControl.ScopeLine(index);
		}
		public IProgramComponent EditorTarget
		{
			get { return this.programComponentEditorVesselControl.EditorTarget; }
			set { this.programComponentEditorVesselControl.EditorTarget = value; }
		}
		public ProgramComponentEditorProviderSet EditorProviderSet
		{
			get { return this.programComponentEditorVesselControl.EditorProviderSet; }
			set { this.programComponentEditorVesselControl.EditorProviderSet = value; }
		}
		public event EventHandler StatementChanged 
		{
			add { this.programComponentEditorVesselControl.StatementChanged += value; }
			remove { this.programComponentEditorVesselControl.StatementChanged -= value; }
		}		
		/// <summary>
		/// This is the child's ComponentEditorEnabled property, separate from the Enabled property
		/// that applyEditorState sets on the same control.
		/// </summary>
		public bool ComponentEditorEnabled
		{
			get { return programComponentEditorVesselControl.ComponentEditorEnabled; }
			set { programComponentEditorVesselControl.ComponentEditorEnabled = value; }
		}
		/// <summary>
		/// The editor's Location is relative to componentEditorPanel, so PointToScreen converts it
		/// to screen coordinates. For example, an editor at (0,0) yields the screen position of the
		/// panel's client origin.
		/// </summary>
		public Point ComponentEditorLocation
		{
			get { return componentEditorPanel.PointToScreen(programComponentEditorVesselControl.Location); }
		}
		/// <summary>
		/// Returns the panel's size, not the editor's. When the panel is smaller than the editor,
		/// part of the editor is reached by scrolling.
		/// </summary>
		public Size ComponentEditorSize
		{
			get { return componentEditorPanel.Size; }
		}
		public bool WaitForTargetChangeCompletion()
		{
			return programComponentEditorVesselControl.WaitForTargetChangeCompletion();
		}
		/// <summary>
		/// The same dialog instance is reused, and its message is replaced on each call. ShowDialog
		/// with this control as owner blocks until the dialog closes; the method returns true only
		/// for DialogResult.OK and false for any other result.
		/// </summary>
		public bool ShowPauseDialog(string message)
		{
			pauseDialog.Message = message;
			DialogResult result = this.pauseDialog.ShowDialog(this);
			return result == DialogResult.OK;
		}

		// Hide the open pause dialog due to executor's pause.
		public void HidePauseDialog()
		{
			// Lets the caller close a pause dialog that is open, through the dialog's Cancel
			// method.
			this.pauseDialog.Cancel();
		}

		/// <summary>
		/// Stop before Start restarts the countdown, so repeated calls push the expiry back. For
		/// example, calls at 0 ms and 300 ms lead to a single tick at about 700 ms.
		/// </summary>
		public void StartFocusDelayTimer()
		{
			focusDelayTimer.Stop();
			focusDelayTimer.Start();
		}
		/// <summary>
		/// Subscribers are kept in the private focusDelayTimerExpired event, which
		/// focusDelayTimer_Tick raises.
		/// </summary>
		public event System.EventHandler FocusDelayTimerExpired
		{
			add { this.focusDelayTimerExpired += value; }
			remove { focusDelayTimerExpired -= value; }
		}



		#endregion	
		#region Private region

		#region Private client event forwarding definitions


		/// <summary>
		/// These private events hold the subscribers of the matching public events above, and are
		/// raised only by the forwarding handlers in the IMenuSentryControl Members region.
		/// </summary>
		event EditMenuChangeRequestEventHandler editMenuChangeRequest;
		event EditMenuDefinitionChangeRequestEventHandler editMenuDefinitionChangeRequest;
		event EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler 
			editMenuDefinitionLineorBlockSelectionChangeRequest;
		event EditMenuDefinitionInsertChangeRequestEventHandler editMenuDefinitionInsertChangeRequest;
		event EditMenuDefinitionDeleteChangeRequestEventHandler editMenuDefinitionDeleteChangeRequest;
		event EditMenuDefinitionCopyChangeRequestEventHandler editMenuDefinitionCopyChangeRequest;
		event EditMenuDefinitionCutChangeRequestEventHandler editMenuDefinitionCutChangeRequest;
		event EditMenuDefinitionPasteChangeRequestEventHandler editMenuDefinitionPasteChangeRequest;
		
		event DebugMenuDefinitionChangeRequestEventHandler debugMenuDefinitionChangeRequest;
		event DebugMenuDefinitionRunChangeRequestEventHandler debugMenuDefinitionRunChangeRequest;
		event DebugMenuDefinitionPauseChangeRequestEventHandler debugMenuDefinitionPauseChangeRequest;
		event DebugMenuDefinitionAbortChangeRequestEventHandler debugMenuDefinitionAbortChangeRequest;
		event DebugMenuDefinitionStepChangeRequestEventHandler debugMenuDefinitionStepChangeRequest;
		event DebugMenuDefinitionBreakChangeRequestEventHandler debugMenuDefinitionBreakChangeRequest;
		event DebugMenuDefinitionInspectChangeRequestEventHandler debugMenuDefinitionInspectChangeRequest;

		#endregion
		#region Const definitions

		/// <summary>
		/// Caps the width at 677 pixels. A client width of 943 gives 677, and a client width of 500
		/// gives 500.
		/// </summary>
		private int programComponentEditorVesselWidth
		{
			get
			{
				return Math.Min(677,
					this.ClientSize.Width);
			}
		}
		/// <summary>
		/// Caps the height at 536 pixels in the same way: a client height of 623 gives 536, and 400
		/// gives 400.
		/// </summary>
		private int programComponentEditorVesselHeight
		{
			get
			{
				return Math.Min(536,
					this.ClientSize.Height);
			}
		}
		/// <summary>
		/// A fixed 60-pixel height.
		/// </summary>
		private int operationPanelButtonHeight
		{
			get
			{
				return 60;
			}
		}

		#endregion
		#region Components and internal variables

		/// <summary>
		/// Both references are set by SetItemizer and SetMessenger, and are null until those are
		/// called.
		/// </summary>
		private IItemizer itemizer;
		private IMessenger messenger;

		// ProgramEditorState.
		private ProgramEditorState editorState;
		
		
		/// <summary>
		/// Routes the change through OnResize so that the whole control is laid out again with the
		/// new panel height.
		/// </summary>
		private void operationPanelControl_ButtonRowsChanged(object sender, EventArgs e)
		{
			this.OnResize(EventArgs.Empty);
		}

		/// <summary>
		/// Only Editing enables the candidate selector and the component editor. DebugRunning and
		/// any other state disable both. The operation panel and the listing browser are not
		/// touched here.
		/// </summary>
		private void applyEditorState()
		{
			if (editorState == ProgramEditorState.Editing)
			{
				candidateSelectorVesselControl.Enabled = true;
				programComponentEditorVesselControl.Enabled = true;
			}
			else
				if (editorState == ProgramEditorState.DebugRunning)
			{
				candidateSelectorVesselControl.Enabled = false;
				programComponentEditorVesselControl.Enabled = false;
			}
			else
			{
				candidateSelectorVesselControl.Enabled = false;
				programComponentEditorVesselControl.Enabled = false;
			}
		}

		#endregion
		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.candidatesPanel = new System.Windows.Forms.Panel();
			this.candidatesSplitter = new System.Windows.Forms.Splitter();
			this.programEditorPanel = new System.Windows.Forms.Panel();
			this.componentEditorPanel = new System.Windows.Forms.Panel();
			this.listBrowseSplitter = new System.Windows.Forms.Splitter();
			this.listBrowsePanel = new System.Windows.Forms.Panel();
			this.programEditorPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// candidatesPanel
			// 
			this.candidatesPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.candidatesPanel.Location = new System.Drawing.Point(0, 0);
			this.candidatesPanel.Name = "candidatesPanel";
			this.candidatesPanel.Size = new System.Drawing.Size(943, 111);
			this.candidatesPanel.TabIndex = 0;
			// 
			// candidatesSplitter
			// 
			this.candidatesSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.candidatesSplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.candidatesSplitter.Location = new System.Drawing.Point(0, 111);
			this.candidatesSplitter.MinExtra = 300;
			this.candidatesSplitter.MinSize = 70;
			this.candidatesSplitter.Name = "candidatesSplitter";
			this.candidatesSplitter.Size = new System.Drawing.Size(943, 3);
			this.candidatesSplitter.TabIndex = 1;
			this.candidatesSplitter.TabStop = false;
			this.candidatesSplitter.Paint += new System.Windows.Forms.PaintEventHandler(this.candidatesSplitter_Paint);
			// 
			// programEditorPanel
			// 
			this.programEditorPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.componentEditorPanel,
																							 this.listBrowseSplitter,
																							 this.listBrowsePanel});
			this.programEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.programEditorPanel.Location = new System.Drawing.Point(0, 114);
			this.programEditorPanel.Name = "programEditorPanel";
			this.programEditorPanel.Size = new System.Drawing.Size(943, 509);
			this.programEditorPanel.TabIndex = 2;
			// 
			// componentEditorPanel
			// 
			this.componentEditorPanel.AutoScroll = true;
			this.componentEditorPanel.AutoScrollMinSize = new System.Drawing.Size(677, 533);
			this.componentEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.componentEditorPanel.Location = new System.Drawing.Point(266, 0);
			this.componentEditorPanel.Name = "conponentEditorPanel";
			this.componentEditorPanel.Size = new System.Drawing.Size(677, 509);
			this.componentEditorPanel.TabIndex = 2;
			// 
			// listBrowseSplitter
			// 
			this.listBrowseSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.listBrowseSplitter.Location = new System.Drawing.Point(263, 0);
			this.listBrowseSplitter.MinExtra = 220;
			this.listBrowseSplitter.MinSize = 220;
			this.listBrowseSplitter.Name = "listBrowseSplitter";
			this.listBrowseSplitter.Size = new System.Drawing.Size(3, 509);
			this.listBrowseSplitter.TabIndex = 1;
			this.listBrowseSplitter.TabStop = false;
			// 
			// listBrowsePanel
			// 
			this.listBrowsePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.listBrowsePanel.Location = new System.Drawing.Point(0, 0);
			this.listBrowsePanel.Name = "listBrowsePanel";
			this.listBrowsePanel.Size = new System.Drawing.Size(263, 509);
			this.listBrowsePanel.TabIndex = 0;
			// 
			// ProgramEditorControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.programEditorPanel,
																		  this.candidatesSplitter,
																		  this.candidatesPanel});
			this.Name = "ProgramEditorControl";
			this.Size = new System.Drawing.Size(943, 623);
			this.programEditorPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Internal variables

		/// <summary>
		/// These children are created in the constructor, not by the designer code, and are placed
		/// into the designer panels after InitializeComponent.
		/// </summary>
		private OperationPanelControl operationPanelControl;
		private ListingBrowserControl listingBrowserControl;
		private ProgramComponentEditorVesselControl programComponentEditorVesselControl;
		private PauseDialog pauseDialog;
		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread, so its handler and the event it
		/// raises can work with controls directly.
		/// </summary>
		private System.Windows.Forms.Timer focusDelayTimer;

		// designer variables
		private System.Windows.Forms.Panel candidatesPanel;
		private System.Windows.Forms.Splitter candidatesSplitter;
		/// <summary>
		/// Fills the area below candidatesSplitter. It holds listBrowsePanel docked left,
		/// listBrowseSplitter, and componentEditorPanel filling the rest.
		/// </summary>
		private System.Windows.Forms.Panel programEditorPanel;
		private System.Windows.Forms.Panel listBrowsePanel;
		private System.Windows.Forms.Splitter listBrowseSplitter;
		private System.Windows.Forms.Panel componentEditorPanel;

		/// <summary>
		/// The timer is stopped before the event is raised, so each StartFocusDelayTimer leads to
		/// one expiry and no repeats.
		/// </summary>
		private void focusDelayTimer_Tick(object sender, System.EventArgs e)
		{
			// This timer is being used to delay mouse movement over to listingBrowser.
			this.focusDelayTimer.Stop();
			if (this.focusDelayTimerExpired != null)
			{
				this.focusDelayTimerExpired(this, EventArgs.Empty);
			}
		}

		// client variables
		private CandidateSelectorVesselControl candidateSelectorVesselControl;
		/// <summary>
		/// The backing store for the public FocusDelayTimerExpired event.
		/// </summary>
		private event System.EventHandler focusDelayTimerExpired;

		/// <summary>
		/// Draws a 2-pixel strip in the system dark control colour across the full width of the
		/// splitter, on top of its default painting.
		/// </summary>
		private void candidatesSplitter_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.FillRectangle(new SolidBrush(SystemColors.ControlDark),
				0, 0, this.candidatesSplitter.Width, 2);
		}
		/// <summary>
		/// Focus moves to programEditorPanel first, so that it does not remain inside either of the
		/// two controls that are about to be disabled.
		/// </summary>
		private void DisableTargetingOperation(object sender,
			EventArgs args)
		{
			this.programEditorPanel.Focus();
			this.operationPanelControl.Enabled = false;
			this.listingBrowserControl.Enabled = false;
		}
		/// <summary>
		/// Re-enables both controls but does not move focus back into them.
		/// </summary>
		private void EnableTargetingOperation(object sender,
			EventArgs args)
		{
			this.operationPanelControl.Enabled = true;
			this.listingBrowserControl.Enabled = true;
		}

		#endregion

		#endregion

		public void ResetWindowLayout()
		{
		}

		/// <summary>
		/// The panel's client size follows the editor's size plus 5 pixels of height, and the
		/// scroll minimum equals the editor's size, so the panel scrolls whenever it is smaller
		/// than the editor. For example, an editor of 677x533 gives a client size of 677x538 and a
		/// scroll minimum of 677x533. Refresh then repaints the control.
		/// </summary>
		private void programComponentEditorVesselControl_Resize(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;
			this.componentEditorPanel.ClientSize =
				new Size(control.Width, control.Height + 5);
			this.componentEditorPanel.AutoScrollMinSize =
				new System.Drawing.Size(control.Width, control.Height);
			this.Refresh();
		}



	}
}
