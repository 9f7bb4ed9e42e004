/*
 * Drives a program-sequence editor: it wires a ProgramEditorControl's events to an
 * IProgramSequence and keeps a flat listing table of (component, line info) pairs rebuilt from the
 * sequence's component scan. That table is pushed to the control as text lines, breakpoints, a
 * current-instruction marker and a selection, and row i of the table always corresponds to line i
 * shown by the control. Edit and debug actions are OperationBroker objects in two sets, rebuilt
 * from the editor state, the selection type and the sequence selection whenever any of these
 * changes. A structural change normally runs onListingUpdated, then a selection change, then
 * updateDisplay, which refreshes selection, candidate selector, brokers and component editor in
 * that order. Results of asynchronous run and step calls arrive off the UI thread and are
 * marshalled through the control's Invoke before any editor state is touched.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Nls;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation {
	public partial class ProgramEditor : MultiAutoRefHolder, IProgramEditor, IItemizing, IMessaging {
		/// <summary>
		/// The setup order matters: updateCandidateSelection runs before updateOperationBrokers
		/// because createInsertBroker reads the control's CandidateSelectorEnabled and
		/// SelectorTargets, and the listing table is built before anything reads selected lines.
		/// </summary>
		public ProgramEditor(IProgramSequence initProgramSequence, IObjectGuiMediatorProvider[] pluginEditorProviders, IObjectGuiMediatorProvider[] coordinatorProviders) : base(initProgramSequence) {
			programSequence = initProgramSequence;
			// Holds exactly two sets. Slot 0 is the category for the current mode (Edit while
			// editing, Debug otherwise) and slot 1 is the other; updateOperationBrokers replaces
			// both slots on every refresh.
			operationBrokerSets = new OperationBrokerSet[2];
			listingTable = new ArrayList();
			programComponentEditorProviderSet = new ProgramComponentEditorProviderSet();
			// Built-in statement editors are registered before the plugin editor providers added
			// later in this constructor.
			addBuiltinProgramComponentEditorProviders();
			candidateSelectorProviderSet = new CandidateSelectorProviderSet();

			pluginProviderGroupCoordinatorProviderSet = new ProgramComponentProviderGroupCoordinatorProviderSet();

			programEditorControl = new ProgramEditorControl();

			programEditorControl.LineClicked += new LineClickedEventHandler(programEditorControl_LineClicked);
			programEditorControl.SelectedCandidateChanged += new EventHandler(programEditorControl_SelectedCandidateChanged);
			programEditorControl.StatementChanged += new EventHandler(programEditorControl_StatementChanged);
			programEditorControl.TestComponentInsertion = new ListingBrowserControl.TestComponentInsertionCallback(programEditorControl_TestComponentInsertion);
			programEditorControl.InsertComponent = new ListingBrowserControl.InsertComponentCallback(programEditorControl_InsertComponent);
			programEditorControl.ListingBrowserGotFocus += new EventHandler(programEditorControl_ListingBrowserGotFocus);
			programEditorControl.ListingBrowserLostFocus += new EventHandler(programEditorControl_ListingBrowserLostFocus);
			programEditorControl.ListingBrowserMouseWheel += new MouseEventHandler(programEditorControl_ListingBrowserMouseWheel);
			programEditorControl.FocusDelayTimerExpired += new EventHandler(programEditorControl_FocusDelayTimerExpired);

			// The control resolves component editors and candidate selectors through these shared
			// sets, so providers added later through AddPluginEditorProvider or
			// AddCandidateSelectorProvider reach it without being assigned again.
			programEditorControl.EditorProviderSet = programComponentEditorProviderSet;
			programEditorControl.SelectorProviderSet = candidateSelectorProviderSet;

			onListingUpdated();
			updateCandidateSelection();
			updateOperationBrokers();
			updateComponentEditor();
			// SetEditorState returns early when the state already equals Editing, so the explicit
			// refresh calls above are what populate the UI in that case.
			ClearDebugMode(ProgramEditorState.Editing);

			// coordinatorProviders is iterated with foreach, so it must be non-null here, unlike
			// pluginEditorProviders below. The call also builds the provider group UI once with
			// whatever coordinators it found.
			AddPluginProviderGroupCoordinatorProvider(coordinatorProviders);
			if (pluginEditorProviders != null) {
				for (int i = 0; i < pluginEditorProviders.Length; i++) {
					AddPluginEditorProvider(pluginEditorProviders[i]);
				}
			}
			// Starts every editor with Begin selected; Begin passes through
			// selectProgramComponent, so a hidden component is replaced by its substitution while
			// in Component selection mode.
			if (programSequence.SelectedComponent != programSequence.Begin) {
				selectProgramComponent(programSequence.Begin);
				updateDisplay();
			}

			variableInspectorCollection = new VariableInspectorCollection();
			
			buildProgramCompnentProviderGroupUI(
				initProgramSequence.ProgramComponentProviderGroupSet, 
				pluginProviderGroupCoordinatorProviderSet);

			// The Activated subscription needs the hosting form, which FindForm can only return
			// once the control is placed, so it is deferred to the Load event.
			programEditorControl.Load += new EventHandler(programEditorControl_Load);
		}

		/// <summary>
		/// Removing a freshly created delegate works because delegate equality compares target and
		/// method, so it detaches the instance added in programEditorControl_Load.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				Form f = programEditorControl.FindForm();
				if (f != null) {
					f.Activated -= new EventHandler(form_Activated);
				}
				programEditorControl.Dispose();
			}
			base.Dispose (disposing);
		}

		#region debug lock
		/// <summary>
		/// Locks every operation in the Debug broker category on the control; UnlockDebugging
		/// reverses it by category name.
		/// </summary>
		public void LockDebugging() {
			programEditorControl.LockOperation(BrokerCategoryDebug);
		}

		public void UnlockDebugging() {
			programEditorControl.UnlockOperation(BrokerCategoryDebug);
		}
		#endregion

		#region plugin
		/// <summary>
		/// Each plugin mediator provider is wrapped so it can sit in the same set as the built-in
		/// editors.
		/// </summary>
		public void AddPluginEditorProvider(IObjectGuiMediatorProvider provider) {
			programComponentEditorProviderSet.Add(new PluginSocketEditorProvider(provider));
		}
		
		public void AddCandidateSelectorProvider(CandidateSelectorProvider provider) {
			candidateSelectorProviderSet.Add(provider);
		}
		
		/// <summary>
		/// Entries that are not coordinator providers are skipped silently. The group UI is then
		/// rebuilt from the whole accumulated set, not only from the providers passed in this call.
		/// </summary>
		public void AddPluginProviderGroupCoordinatorProvider(IObjectGuiMediatorProvider[] providerList) {
			foreach (IObjectGuiMediatorProvider par in providerList) {
				if (par is IProgramComponentProviderGroupCoordinatorProvider)
					pluginProviderGroupCoordinatorProviderSet.Add((IProgramComponentProviderGroupCoordinatorProvider)par);
			}

			buildProgramCompnentProviderGroupUI(
				programSequence.ProgramComponentProviderGroupSet, 
				pluginProviderGroupCoordinatorProviderSet);
		}
		#endregion

		#region features
		/// <summary>
		/// The itemizer is stored and also forwarded, so the control and this editor share the same
		/// instance.
		/// </summary>
		public void SetItemizer(IItemizer itemizer) {
			this.itemizer=itemizer;
			programEditorControl.SetItemizer(itemizer);
		}

		/// <summary>
		/// Used to report paste failures and run or step errors; notifyResultException checks it
		/// for null before use.
		/// </summary>
		public void SetMessenger(IMessenger messenger) {
			this.messenger=messenger;
			programEditorControl.SetMessenger(messenger);
		}

		public void ResetWindowLayout() {
			programEditorControl.ResetWindowLayout();
		}
		#endregion

		#region public properties
		public IProgramSequence ProgramSequence {
			get {
				return programSequence;
			}
		}

		public ProgramEditorState EditorState {
			get {
				return editorState;
			}
		}

		/// <summary>
		/// The host embeds this control; it is created once in the constructor and disposed in
		/// Dispose.
		/// </summary>
		public Control ProgramEditorControl {
			get {
				return programEditorControl;
			}
		}

		/// <summary>
		/// Returns the live array; its two slots are replaced on each broker refresh, and
		/// OperationBrokerSetsChanged signals when that happens.
		/// </summary>
		public OperationBrokerSet[] OperationBrokerSets {
			get {
				return operationBrokerSets;
			}
		}
		#endregion

		#region event handlers
		/// <summary>
		/// Raised only from SetEditorState, and only when the state actually changes.
		/// </summary>
		public event EventHandler EditorStateChanged;
		public event CancelEventHandler DebugModeStarting;
		public event EventHandler OperationBrokerSetsChanged;

		/// <summary>
		/// Any statement edit in the control rebuilds the whole listing table and redraws the
		/// browser.
		/// </summary>
		private void programEditorControl_StatementChanged(object sender, EventArgs e) {
			onListingUpdated();
		}

		private void programEditorControl_LineClicked(object sender, LineClickedEventArgs e) {
			// e.Index is a line number in the control, which maps one-to-one to a row of
			// listingTable.
			ListingTableItem lti = (ListingTableItem) listingTable[e.Index];
			IProgramComponent component = lti.Component;
			selectProgramComponent(component);
			updateDisplay();
			programEditorControl.FocusListingBrowser();
		}

		private void programEditorControl_SelectedCandidateChanged(object sender, EventArgs e) {
			updateOperationBrokers();
		}
		
		/// <summary>
		/// Only the first format offered by the data object is examined; the drop is accepted when
		/// that payload is an IProgramComponent.
		/// </summary>
		private bool programEditorControl_TestComponentInsertion(int line, IDataObject componentData) {
			string[] formats = componentData.GetFormats();
			if (formats.Length>0) {
				object obj=componentData.GetData(formats[0]);
				if (obj is IProgramComponent)
					return true;
			}
			return false;
		}

		private void programEditorControl_InsertComponent(int line, IDataObject componentData) {
			string[] formats = componentData.GetFormats();
			if (formats.Length>0) {
				object obj=componentData.GetData(formats[0]);
				if (obj is IProgramComponent) {
					IProgramComponent component=(IProgramComponent)obj;
					// The sequence initializes the dropped component before insertion, the same
					// order used by the Insert broker.
					programSequence.InitializeComponent(component);
					insertProgramComponent(component);
				}
			}
		}

		/// <summary>
		/// Forcing KeyPreview lets form_KeyDown see arrow and paging keys before the focused child
		/// does. The form's previous setting is saved so the lost-focus handler can restore it.
		/// </summary>
		private void programEditorControl_ListingBrowserGotFocus(object sender, EventArgs e) {
			Form form = programEditorControl.FindForm();
			if (form != null) {
				keyPreviewSetting = form.KeyPreview;
				form.KeyPreview = true;
				keyDownEventHandler = new KeyEventHandler(form_KeyDown);
				form.KeyDown += keyDownEventHandler;
			} else {
				// A null handler tells the lost-focus handler that nothing was attached, so it
				// leaves the form alone.
				keyDownEventHandler = null;
			}
		}

		private void programEditorControl_ListingBrowserLostFocus(object sender, EventArgs e) {
			Form form = programEditorControl.FindForm();
			if ((form != null) && (keyDownEventHandler != null)) {
				form.KeyPreview = keyPreviewSetting;
				form.KeyDown -= keyDownEventHandler;
			}
		}

		/// <summary>
		/// A positive Delta means the wheel turned away from the user, which scrolls up; zero or
		/// negative scrolls down.
		/// </summary>
		private void programEditorControl_ListingBrowserMouseWheel(object sender, MouseEventArgs e) {
			if (e.Delta > 0)
				programEditorControl.ScrollUp();
			else
				programEditorControl.ScrollDown();
		}

		/// <summary>
		/// With a line selection the keys move the selection; otherwise they only scroll. Every
		/// key, including ones not listed, is marked handled while the listing browser has focus.
		/// </summary>
		private void form_KeyDown(object sender, KeyEventArgs e) {
			if (programEditorControl.SelectionType == SelectionType.Line && programEditorControl.SelectedLineCount > 0) {
				ListingTableItem ltiOld = (ListingTableItem)listingTable[programEditorControl.SelectedLines[0]];
				bool inspectorChange = false;
				switch (e.KeyData) {
					case Keys.Up:
						programEditorControl.MoveSelectionUp();
						inspectorChange = true;
						break;
					case Keys.Down:
						programEditorControl.MoveSelectionDown();
						inspectorChange = true;
						break;
					case Keys.PageUp:
						programEditorControl.MoveSelectionPageUp();
						break;
					case Keys.PageDown:
						programEditorControl.MoveSelectionPageDown();
						break;
					case Keys.Home:
						programEditorControl.MoveSelectionHome();
						break;
					case Keys.End:
						programEditorControl.MoveSelectionEnd();
						break;
					default:
						break;
				}
				// Up and Down disable the side panels and restart the focus delay timer, so a held
				// arrow key does not reselect and refresh on every step; the timer handler resyncs
				// once. The other moves sync at once.
				if (inspectorChange) {
					programEditorControl.CandidateSelectorEnabled = false;
					programEditorControl.ComponentEditorEnabled = false;
					programEditorControl.OperationPanelEnabled = false;
					programEditorControl.StartFocusDelayTimer();
				} else {
					syncLineSelection();
				}
			} else {
				switch (e.KeyData) {
					case Keys.Up:
						programEditorControl.ScrollUp();
						break;
					case Keys.Down:
						programEditorControl.ScrollDown();
						break;
					case Keys.PageUp:
						programEditorControl.ScrollPageUp();
						break;
					case Keys.PageDown:
						programEditorControl.ScrollPageDown();
						break;
					case Keys.Home:
						programEditorControl.ScrollHome();
						break;
					case Keys.End:
						programEditorControl.ScrollEnd();
						break;
					default:
						break;
				}
			}
			e.Handled = true;
		}

		/// <summary>
		/// Runs once arrow-key movement pauses. It resyncs the sequence selection and restores the
		/// panels using the same rules as updateCandidateSelectorEnable and
		/// updateComponentEditorEnable; the operation panel is always re-enabled.
		/// </summary>
		private void programEditorControl_FocusDelayTimerExpired(object sender, EventArgs e) {
			if (programEditorControl.SelectionType == SelectionType.Line && programEditorControl.SelectedLineCount > 0) {
				syncLineSelection();
			}
			if (editorState == ProgramEditorState.Editing && selectionType == SelectionType.Line && programSequence.SelectedComponentCount == 1) {
				programEditorControl.CandidateSelectorEnabled = true;
			} else {
				programEditorControl.CandidateSelectorEnabled = false;
			}
			if (editorState == ProgramEditorState.Editing && selectionType == SelectionType.Line && programSequence.SelectedComponentCount > 0) {
				programEditorControl.ComponentEditorEnabled = true;
			} else {
				programEditorControl.ComponentEditorEnabled = false;
			}
			programEditorControl.OperationPanelEnabled = true;
		}

		/// <summary>
		/// Requires at least one selected line. The current selection is first reduced to its
		/// visible substitution, so a hidden selected component whose substitute is on the chosen
		/// line is not selected again.
		/// </summary>
		private void syncLineSelection() {
			ListingTableItem lti = (ListingTableItem)listingTable[programEditorControl.SelectedLines[0]];
			IProgramComponent componentToSelect = lti.Component;
			IProgramComponent selectedComponent = programSequence.SelectedComponent;
			if (!selectedComponent.IsVisible()) {
				selectedComponent = selectedComponent.GetSubstitutionComponent();
			}
			if (componentToSelect != selectedComponent) {
				selectProgramComponent(componentToSelect);
				updateDisplay();
				programEditorControl.FocusListingBrowser();
			}
		}

		/// <summary>
		/// Assigning selectionType also switches the sequence's ComponentSelectionMode;
		/// updateDisplay then redraws the selection under the new mode.
		/// </summary>
		private void lineSelectionBroker_OnOperationSelected(object sender, EventArgs e) {
			selectionType = SelectionType.Line;
			updateDisplay();
			if (programSequence.SelectedComponent != null) {
				programEditorControl.FocusListingBrowser();
			}
		}

		private void blockSelectionBroker_OnOperationSelected(object sender, EventArgs e) {
			selectionType = SelectionType.Block;
			updateDisplay();
			if (programSequence.SelectedComponent != null) {
				programEditorControl.FocusListingBrowser();
			}
		}

		private void insertBroker_OnOperationSelected(object sender, EventArgs e) {
			// SelectedCandidate is the provider chosen in the candidate selector; the Insert
			// broker is only enabled while one is selected.
			IProgramComponentProvider provider = programEditorControl.SelectedCandidate;
			IProgramComponent component = provider.CreateProgramComponent();
			programSequence.InitializeComponent(component);
			insertProgramComponent(component);
			programEditorControl.FocusListingBrowser();
		}

		private void deleteBroker_OnOperationSelected(object sender, EventArgs e) {
			int line = programEditorControl.SelectedLines[0];
			IProgramComponent removedComponent = programSequence.RemoveSelectedComponent();
			// The removed component list is discarded, which is the difference from cut, where it
			// is kept by the sequence.
			programSequence.DiscardComponentList(removedComponent);
			onListingUpdated();
			ListingTableItem lti = (ListingTableItem)listingTable[line > 0 ? line - 1 : 0];
			IProgramComponent componentToSelect = lti.Component;
			if (programSequence.SelectedComponent != componentToSelect) {
				selectProgramComponent(componentToSelect);
			}
			// Delete, copy and cut all return to line selection mode after acting.
			selectionType = SelectionType.Line;
			updateDisplay();
			programEditorControl.FocusListingBrowser();
		}

		private void copyBroker_OnOperationSelected(object sender, EventArgs e) {
			programSequence.CopySelectedComponent();
			selectionType = SelectionType.Line;
			updateDisplay();
			programEditorControl.FocusListingBrowser();
		}

		/// <summary>
		/// Uses the same re-selection rule as delete: the line above the old selection, clamped to
		/// 0.
		/// </summary>
		private void cutBroker_OnOperationSelected(object sender, EventArgs e) {
			int line = programEditorControl.SelectedLines[0];
			programSequence.CutSelectedComponent();
			onListingUpdated();
			ListingTableItem lti = (ListingTableItem)listingTable[line > 0 ? line - 1 : 0];
			IProgramComponent componentToSelect = lti.Component;
			if (programSequence.SelectedComponent != componentToSelect) {
				selectProgramComponent(componentToSelect);
			}
			selectionType = SelectionType.Line;
			updateDisplay();
			programEditorControl.FocusListingBrowser();
		}

		private void pasteBroker_OnOperationSelected(object sender, EventArgs e) {
			// The first attempt is not forced. On PasteFailedException the user is asked; Yes
			// retries with force, No reports the failure. An exception from the forced retry is
			// not caught here.
			try {
				programSequence.PasteComponent(false);
			} catch (PasteFailedException pfe) {
				DialogResult result = MessageBox.Show(createMessage("ForceToPaste").Value, "Paste Error", MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes) {
					programSequence.PasteComponent(true);
				} else {
					messenger.Notify(pfe);
				}
			}
			// The selection is left as the sequence set it, so only the listing, candidates and
			// brokers are refreshed.
			onListingUpdated();
			updateCandidateSelection();
			updateOperationBrokers();
			programEditorControl.FocusListingBrowser();
		}

		private void pauseBroker_OnOperationSelected(object sender, EventArgs e) {
			// Abort(false) is issued before the dialog opens, and Abort(true) follows only if the
			// dialog returns true.
			programSequence.Abort(false);
			bool abortConfirmation=programEditorControl.ShowPauseDialog(createMessage("PauseDialogMessage").Value);
			if (abortConfirmation) {
				programSequence.Abort(true);
			} 
			programEditorControl.FocusListingBrowser();
		}

		/// <summary>
		/// Returning to Editing clears DebugMode, hides the inspector and removes the
		/// current-instruction marker through SetEditorState.
		/// </summary>
		private void abortBroker_OnOperationSelected(object sender, EventArgs e) {
			ClearDebugMode(ProgramEditorState.Editing);
			programEditorControl.FocusListingBrowser();
		}

		private void breakBroker_OnOperationSelected(object sender, EventArgs e) {
			IProgramComponent component = programSequence.SelectedComponent;
			// The flag is toggled on the selected component; onListingUpdated then redraws the
			// breakpoint column from each LineInfo.
			component.BreakPointOn = ! component.BreakPointOn;
			onListingUpdated();
			programEditorControl.FocusListingBrowser();
		}

		private void inspectorBroker_OnOperationSelected(object sender, EventArgs e) {
			// If field validation throws NlsException, the dialog is not shown and nothing is
			// reported.
			try {
				variableInspectorCollection.ValidateFields();
			} catch (NlsException) {
				return;
			}
			// Each time the inspector opens, the pool is taken from the instance at the current
			// instruction (IR).
			variableInspectorCollection.Pool = programSequence.GetInstanciatedScriptObjectPool(programSequence.IR);
			showInspectorDialog();
		}
		#endregion

		#region private methods
		/// <summary>
		/// The inserted component is selected after the rebuild, so its lines already exist when
		/// selection is drawn.
		/// </summary>
		private void insertProgramComponent(IProgramComponent component) {
			programSequence.InsertComponent(component);
			onListingUpdated();
			selectProgramComponent(component);
			updateDisplay();
		}

		/// <summary>
		/// In Component mode a hidden component is swapped for its substitution before selection;
		/// in Step mode it is selected as it is.
		/// </summary>
		private void selectProgramComponent(IProgramComponent component) {
			if (programSequence.ComponentSelectionMode == ComponentSelectionMode.Component && !component.IsVisible()) {
				component = component.GetSubstitutionComponent();
			}
			programSequence.SelectComponent(component);
		}

		/// <summary>
		/// Returns null when nothing is selected; otherwise it returns the selected component or,
		/// when hidden, its substitution.
		/// </summary>
		private IProgramComponent getVisibleSelectedComponent() {
			if (programSequence.SelectedComponentCount > 0) {
				IProgramComponent component = programSequence.SelectedComponent;
				if (!component.IsVisible()) {
					return component.GetSubstitutionComponent();
				} else {
					return component;
				}
			}
			return null;
		}

		private void form_Activated(object sender, EventArgs e) {
			updateOperationBrokers();
		}

		/// <summary>
		/// Removing before adding keeps a repeated Load from subscribing form_Activated twice.
		/// </summary>
		private void programEditorControl_Load(object sender, EventArgs e) {
			Form parent = programEditorControl.FindForm();
			if (parent != null) {
				parent.Activated -= new EventHandler(form_Activated);
				parent.Activated += new EventHandler(form_Activated);
			}
		}
		#endregion

		#region execution
		/// <summary>
		/// The delegate type is used to recover the original delegate from AsyncResult so that
		/// EndInvoke can be called on it.
		/// </summary>
		private delegate void ExecAsyncDelegate();
		private delegate void NotiftCompletion();
		private delegate void NotifyException(Exception e);

		[OneWay]
		private void runResult(IAsyncResult asyncResult) {
			try {
				ExecAsyncDelegate try2Run = (ExecAsyncDelegate)((AsyncResult)asyncResult).AsyncDelegate;
				try2Run.EndInvoke(asyncResult);
				programEditorControl.Invoke(new NotiftCompletion(notifyRunCompletion));
			} catch (Exception e) {
				if (programEditorControl.WaitForTargetChangeCompletion()) {
					programEditorControl.Invoke(new NotifyException(notifyResultException),new object[]{e});
				}
			}
		}

		/// <summary>
		/// ProgramAbortedException is never reported; it means execution stopped and the editor
		/// moves to DebugIdle at the current line. Any other exception ends debugging, and the
		/// editor selects ErrorComponent when there is one.
		/// </summary>
		private void notifyResultException(Exception e) {
			if (e != null && messenger != null && (!(e is ProgramAbortedException))) {
				if (e is NlsException)
					messenger.Notify(e as NlsException);
				else
					messenger.Notify(e);
			}
			// The selection follows IR before the mode change, so the display shows where
			// execution stopped.
			if ((programSequence.SelectedComponent != programSequence.IR) && (programSequence.IR != null)) {
				selectProgramComponent(programSequence.IR);
				updateDisplay();
			}
			if (e is ProgramAbortedException) {
				AssertDebugMode(ProgramEditorState.DebugIdle);
				programEditorControl.ScopeLine(programEditorControl.CurrentIR);
			} else {
				ClearDebugMode(ProgramEditorState.Editing);
				if (programSequence.ErrorComponent != null) {
					selectProgramComponent(programSequence.ErrorComponent);
					// ErrorComponent is cleared after it is selected, so a later result does not
					// select it again.
					programSequence.ErrorComponent = null;
					updateDisplay();
				}
			}
			programEditorControl.HidePauseDialog();
			// The inspector pool is refreshed from IR in both branches, after any state change.
			variableInspectorCollection.Pool = programSequence.GetInstanciatedScriptObjectPool(programSequence.IR);
			programEditorControl.FocusListingBrowser();
		}

		/// <summary>
		/// A normal end of a run always returns the editor to Editing.
		/// </summary>
		private void notifyRunCompletion() {
			ClearDebugMode(ProgramEditorState.Editing);
			programEditorControl.HidePauseDialog();
			programEditorControl.FocusListingBrowser();
		}

		[OneWay]
		private void stepResult(IAsyncResult asyncResult) {
			try {
				ExecAsyncDelegate try2Run = (ExecAsyncDelegate)((AsyncResult)asyncResult).AsyncDelegate;
				try2Run.EndInvoke(asyncResult);
				if (programEditorControl.WaitForTargetChangeCompletion()) {
					programEditorControl.Invoke(new NotiftCompletion(notifyStepCompletion));
				}
			} catch (Exception e) {
				programEditorControl.Invoke(new NotifyException(notifyResultException),new object[]{e});
			}
		}
		/// <summary>
		/// If IR lands on a hidden component, the method immediately steps again and returns, so a
		/// step ends on a visible line and only that final call hides the pause dialog. A null IR
		/// means execution ended, and the editor returns to Editing.
		/// </summary>
		private void notifyStepCompletion() {
			if (programSequence.IR != null) {
				if (programSequence.IR.IsVisible()) {
					AssertDebugMode(ProgramEditorState.DebugIdle);
				}
				else {
					stepBroker_OnOperationSelected(this, EventArgs.Empty);
					return;
				}
				if (programSequence.SelectedComponent != programSequence.IR) {
					selectProgramComponent(programSequence.IR);
					updateDisplay();
				}
				programEditorControl.ScopeLine(programEditorControl.CurrentIR);
				variableInspectorCollection.Pool = programSequence.GetInstanciatedScriptObjectPool(programSequence.IR);
			} else {
				ClearDebugMode(ProgramEditorState.Editing);
			}
			programEditorControl.HidePauseDialog();
			programEditorControl.FocusListingBrowser();
		}
		#endregion

		#region editor states
		/// <summary>
		/// Read-only alias; every state change goes through SetEditorState.
		/// </summary>
		private ProgramEditorState editorState {
			get {
				return programEditorState;
			}
		}

		/// <summary>
		/// DebugMode is set on the sequence before the state change, so the refreshes inside
		/// SetEditorState already see the new mode.
		/// </summary>
		private void AssertDebugMode(ProgramEditorState value) {
			programSequence.DebugMode = true;
			SetEditorState(value);
		}

		private void ClearDebugMode(ProgramEditorState value) {
			programSequence.DebugMode = false;
			SetEditorState(value);
		}

		/// <summary>
		/// Transitions only: an unchanged value produces no refresh and no EditorStateChanged. The
		/// field is assigned first because each update method reads it, and candidates are
		/// refreshed before brokers because the Insert broker depends on the selector's enabled
		/// flag.
		/// </summary>
		private void SetEditorState(ProgramEditorState value) {
			if (programEditorState == value) {
				return;
			}
			programEditorState = value;
			updateCandidateSelection();
			updateOperationBrokers();
			programEditorControl.NotifyEditorStateChange(programEditorState);
			updateListingBrowserOperationColumn();
			updateComponentEditor();

			// On entering Editing the IR marker is reset after the operation column was redrawn;
			// that redraw only sets it in DebugIdle anyway.
			if (programEditorState == ProgramEditorState.Editing) {
				hideInspectorDialog();
				programEditorControl.CurrentIR = -1;
			}
			if (EditorStateChanged != null) {
				EditorStateChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region SelectionType
		/// <summary>
		/// The control holds the value. Line maps to Component selection mode and Block maps to
		/// Step mode. The previous selection is captured first and reselected if the mode switch
		/// moved it, applying substitution in Component mode.
		/// </summary>
		private SelectionType selectionType {
			get {
				return programEditorControl.SelectionType;
			}
			set {
				if (programEditorControl.SelectionType == value) {
					return;
				}
				programEditorControl.SelectionType = value;
				IProgramComponent c=programSequence.SelectedComponent;
				if (programEditorControl.SelectionType == SelectionType.Line) {
					programSequence.ComponentSelectionMode = ComponentSelectionMode.Component;
				} else {
					programSequence.ComponentSelectionMode = ComponentSelectionMode.Step;
				}
				if (c!=null && programSequence.SelectedComponent != c) {
					selectProgramComponent(c);
				}
			}
		}
		#endregion

		#region inspector dialog
		private void showInspectorDialog() {
			// The owner form is assigned only once, on first show.
			if (!variableInspectorCollection.DialogInitialized) {
				variableInspectorCollection.Dialog.Owner = programEditorControl.FindForm();
				variableInspectorCollection.DialogInitialized = true;
			}
			// Position and size are copied from the component editor only while the dialog is
			// hidden, so a dialog the user has moved stays where it is; setting Normal restores it
			// if minimized.
			if (!variableInspectorCollection.Dialog.Visible) {
				variableInspectorCollection.Dialog.Location = programEditorControl.ComponentEditorLocation;
				variableInspectorCollection.Dialog.Size = programEditorControl.ComponentEditorSize;
			}
			variableInspectorCollection.Dialog.Show();
			variableInspectorCollection.Dialog.WindowState = FormWindowState.Normal;
		}

		private void hideInspectorDialog() {
			variableInspectorCollection.Dialog.Hide();
		}
		#endregion

		#region candidate selection
		private void updateCandidateSelection() {
			updateCandidateSelection(programSequence.GetProviderCandidates(programSequence.SelectedComponent));
		}

		/// <summary>
		/// Selector targets are replaced and the selector's enabled flag is recomputed on every
		/// call.
		/// </summary>
		private void updateCandidateSelection(IProgramComponentProviderSetCollection candidateSetCollection) {
			programEditorControl.SelectorTargets = transformToCandidateSelectorTargets(candidateSetCollection);
			updateCandidateSelectorEnable();
		}

		/// <summary>
		/// Null or empty input yields null targets, which disables Insert in createInsertBroker.
		/// Otherwise the collection and each set are sorted, and each set becomes one target named
		/// by its Category, holding its providers in sorted order.
		/// </summary>
		private CandidateSelectorTarget[] transformToCandidateSelectorTargets(IProgramComponentProviderSetCollection candidateSetCollection) {
			if ((candidateSetCollection==null) || (candidateSetCollection.Count<1))
				return null;
			new AutoRef(candidateSetCollection);
			candidateSetCollection.Sort();
			CandidateSelectorTarget[] ret=new CandidateSelectorTarget[candidateSetCollection.Count];
			for (int i=0;i<candidateSetCollection.Count;i++) {
				IProgramComponentProviderSet setCache=candidateSetCollection[i];
				new AutoRef(setCache);
				setCache.Sort();
				CandidateSelectorTarget t = new CandidateSelectorTarget(setCache.Category);
				for (int j=0;j<setCache.Count;j++) {
					t.Add(setCache[j]);
				}
				ret[i]=t;
			}
			return ret;
		}

		/// <summary>
		/// The selector is enabled only while editing, in line mode, with exactly one selected
		/// component; two selected components disable it.
		/// </summary>
		private void updateCandidateSelectorEnable() {
			if (editorState == ProgramEditorState.Editing && 
				selectionType == SelectionType.Line && 
				programSequence.SelectedComponentCount == 1){
				programEditorControl.CandidateSelectorEnabled = true;
			} else {
				programEditorControl.CandidateSelectorEnabled = false;
			}
		}
		#endregion

		#region build program component provider group ui
		private void buildProgramCompnentProviderGroupUI(
			IProgramComponentProviderGroupSet providerGroupSet,
			IProgramComponentProviderGroupCoordinatorProviderSet coordinatorProviderSet) {

			programEditorControl.BuildProgramCompnentProviderGroupUI(providerGroupSet, coordinatorProviderSet);
		}
		#endregion

		#region operation brokers
		/// <summary>
		/// Brokers are recreated each time with fresh handlers. In Editing the Edit set comes
		/// first, otherwise the Debug set does. Each set holds six brokers, and the Debug set
		/// reaches six through a disabled dummy entry.
		/// </summary>
		private void updateOperationBrokers() {
			if (programEditorState == ProgramEditorState.Editing) {
				operationBrokerSets[0] = new OperationBrokerSet(BrokerCategoryEdit);
				operationBrokerSets[0].Add(createLineOrBlockSelectionBroker());
				operationBrokerSets[0].Add(createInsertBroker());
				operationBrokerSets[0].Add(createDeleteBroker());
				operationBrokerSets[0].Add(createCopyBroker());
				operationBrokerSets[0].Add(createCutBroker());
				operationBrokerSets[0].Add(createPasteBroker());
				operationBrokerSets[1] = new OperationBrokerSet(BrokerCategoryDebug);
				operationBrokerSets[1].Add(createRunOrPauseBroker());
				operationBrokerSets[1].Add(createAbortBroker());
				operationBrokerSets[1].Add(createStepBroker());
				operationBrokerSets[1].Add(createBreakBroker());
				operationBrokerSets[1].Add(createInspectBroker());
				operationBrokerSets[1].Add(createDummyBroker());
			} else {
				operationBrokerSets[0] = new OperationBrokerSet(BrokerCategoryDebug);
				operationBrokerSets[0].Add(createRunOrPauseBroker());
				operationBrokerSets[0].Add(createAbortBroker());
				operationBrokerSets[0].Add(createStepBroker());
				operationBrokerSets[0].Add(createBreakBroker());
				operationBrokerSets[0].Add(createInspectBroker());
				operationBrokerSets[0].Add(createDummyBroker());
				operationBrokerSets[1] = new OperationBrokerSet(BrokerCategoryEdit);
				operationBrokerSets[1].Add(createLineOrBlockSelectionBroker());
				operationBrokerSets[1].Add(createInsertBroker());
				operationBrokerSets[1].Add(createDeleteBroker());
				operationBrokerSets[1].Add(createCopyBroker());
				operationBrokerSets[1].Add(createCutBroker());
				operationBrokerSets[1].Add(createPasteBroker());
			}
			programEditorControl.BrokerSets = operationBrokerSets;
			if (OperationBrokerSetsChanged != null)
				OperationBrokerSetsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The caption names the mode to switch to: in Line mode the broker offers Block Selection,
		/// and the reverse. Outside Editing it is disabled and has no handler.
		/// </summary>
		private OperationBroker createLineOrBlockSelectionBroker() {
			if (programEditorState == ProgramEditorState.Editing) {
				if (selectionType == SelectionType.Line) {
					OperationBroker broker = new OperationBroker(BrokerCaptionBlockSelection, true);
					broker.OnOperationSelected += new EventHandler(blockSelectionBroker_OnOperationSelected);
					return broker;
				} else {
					OperationBroker broker = new OperationBroker(BrokerCaptionLineSelection, true);
					broker.OnOperationSelected += new EventHandler(lineSelectionBroker_OnOperationSelected);
					return broker;
				}
			} else {
				OperationBroker broker = new OperationBroker(BrokerCaptionLineSelection, false);
				return broker;
			}
		}

		/// <summary>
		/// Not gated on the editor state directly; the candidate selector is enabled only while
		/// editing, so Insert follows it.
		/// </summary>
		private OperationBroker createInsertBroker() {
			OperationBroker broker;
			if (programEditorControl.CandidateSelectorEnabled && programEditorControl.SelectorTargets != null && (programEditorControl.SelectedCandidate != null)) {
				broker = new OperationBroker(BrokerCaptionInsert, true);
			} else {
				broker = new OperationBroker(BrokerCaptionInsert, false);
			}
			broker.OnOperationSelected += new EventHandler(insertBroker_OnOperationSelected);
			return broker;
		}

		/// <summary>
		/// Delete and Cut share the same condition: Editing and a removable selection. The handler
		/// is attached even when the broker is disabled.
		/// </summary>
		private OperationBroker createDeleteBroker() {
			OperationBroker broker;
			if ((programEditorState == ProgramEditorState.Editing) && (programSequence.IsSelectedComponentRemovable())) {
				broker = new OperationBroker(BrokerCaptionDelete, true);
			} else {
				broker = new OperationBroker(BrokerCaptionDelete, false);
			}
			broker.OnOperationSelected += new EventHandler(deleteBroker_OnOperationSelected);
			return broker;
		}

		private OperationBroker createCopyBroker() {
			OperationBroker broker;
			if ((programEditorState == ProgramEditorState.Editing) && (programSequence.IsSelectedComponentDuplicatable())) {
				broker = new OperationBroker(BrokerCaptionCopy, true);
			} else {
				broker = new OperationBroker(BrokerCaptionCopy, false);
			}
			broker.OnOperationSelected += new EventHandler(copyBroker_OnOperationSelected);
			return broker;
		}

		private OperationBroker createCutBroker() {
			OperationBroker broker;
			if ((programEditorState == ProgramEditorState.Editing) && (programSequence.IsSelectedComponentRemovable())) {
				broker = new OperationBroker(BrokerCaptionCut, true);
			} else {
				broker = new OperationBroker(BrokerCaptionCut, false);
			}
			broker.OnOperationSelected += new EventHandler(cutBroker_OnOperationSelected);
			return broker;
		}

		/// <summary>
		/// Paste needs Editing, line mode, a selection, a non-empty clipboard and non-null provider
		/// candidates for the selection.
		/// </summary>
		private OperationBroker createPasteBroker() {
			OperationBroker broker;
			if ((programEditorState == ProgramEditorState.Editing) && 
				(selectionType == SelectionType.Line) && 
				(programSequence.SelectedComponent != null) && 
				(!programSequence.IsClipBoardEmpty()) &&
				(programSequence.GetProviderCandidates(programSequence.SelectedComponent)!=null)) {
				broker = new OperationBroker(BrokerCaptionPaste, true);
			} else {
				broker = new OperationBroker(BrokerCaptionPaste, false);
			}
			broker.OnOperationSelected += new EventHandler(pasteBroker_OnOperationSelected);
			return broker;
		}

		/// <summary>
		/// Always enabled; it shows Pause only while the program is DebugRunning and Run in every
		/// other state.
		/// </summary>
		private OperationBroker createRunOrPauseBroker() {
			if (editorState == ProgramEditorState.DebugRunning) {
				OperationBroker broker = new OperationBroker(BrokerCaptionPause, true);
				broker.OnOperationSelected += new EventHandler(pauseBroker_OnOperationSelected);
				return broker;
			} else {
				OperationBroker broker = new OperationBroker(BrokerCaptionRun, true);
				broker.OnOperationSelected += new EventHandler(runBroker_OnOperationSelected);
				return broker;
			}
		}

		/// <summary>
		/// Abort and Step are enabled only in DebugIdle, when execution is halted.
		/// </summary>
		private OperationBroker createAbortBroker() {
			OperationBroker broker;
			if (editorState == ProgramEditorState.DebugIdle) {
				broker = new OperationBroker(BrokerCaptionAbort, true);
			} else {
				broker = new OperationBroker(BrokerCaptionAbort, false);
			}
			broker.OnOperationSelected += new EventHandler(abortBroker_OnOperationSelected);
			return broker;
		}

		private OperationBroker createStepBroker() {
			OperationBroker broker;
			if (editorState == ProgramEditorState.DebugIdle) {
				broker = new OperationBroker(BrokerCaptionStep, true);
			} else {
				broker = new OperationBroker(BrokerCaptionStep, false);
			}
			broker.OnOperationSelected += new EventHandler(stepBroker_OnOperationSelected);
			return broker;
		}

		/// <summary>
		/// Not gated on the editor state, so breakpoints can be toggled both while editing and
		/// while debugging when an executable component is selected in line mode.
		/// </summary>
		private OperationBroker createBreakBroker() {
			OperationBroker broker;
			if ((selectionType == SelectionType.Line) && 
				(programSequence.SelectedComponent != null) && 
				(programSequence.SelectedComponent.IsExecutable())) {
				broker = new OperationBroker(BrokerCaptionBreak, true);
			} else {
				broker = new OperationBroker(BrokerCaptionBreak, false);
			}
			broker.OnOperationSelected += new EventHandler(breakBroker_OnOperationSelected);
			return broker;
		}

		/// <summary>
		/// Inspect is disabled in Editing and enabled in every debug state.
		/// </summary>
		private OperationBroker createInspectBroker() {
			OperationBroker broker;
			if (programEditorState == ProgramEditorState.Editing) {
				broker = new OperationBroker(BrokerCaptionInspect, false);
			} else {
				broker = new OperationBroker(BrokerCaptionInspect, true);
			}
			broker.OnOperationSelected += new EventHandler(inspectorBroker_OnOperationSelected);
			return broker;
		}

		private OperationBroker createDummyBroker() {
			return new OperationBroker("", false);
		}
		#endregion

		#region update listing browser
		/// <summary>
		/// Auto refs are renewed from the scan before the table is rebuilt, and the browser is
		/// drawn from the new table.
		/// </summary>
		private void onListingUpdated() {
			updateAutoRefs();
			rebuildListingTable();
			updateListingBrowser();
		}

		private void updateListingBrowser() {
			updateListingBrowserOperationColumn();
			updateListingBrowserListingColumn();
			updateListingBrowserListingSelection();
		}

		/// <summary>
		/// Walks the sequence from Begin through GetNextComponentToScan and adds one row per
		/// LineInfo. A component with null or empty line info adds no rows, and a multi-line
		/// component adds several rows that point to it.
		/// </summary>
		private void rebuildListingTable() {
			listingTable.Clear();
			if (programSequence != null) {
				for (IProgramComponent component = programSequence.Begin; component != null; component = component.GetNextComponentToScan()) {
					LineInfo[] lineInfoList = component.GetLineInfo();
					for (int i = 0; lineInfoList != null && i < lineInfoList.Length; ++ i) {
						listingTable.Add(new ListingTableItem(component, lineInfoList[i]));
					}
				}
			}
		}

		private void updateListingBrowserOperationColumn() {
			programEditorControl.ClearBreakPoints();
			programEditorControl.CurrentIR = -1;
			for (int i = 0; i < listingTable.Count; i++) {
				ListingTableItem lti = (ListingTableItem)listingTable[i];
				LineInfo lineInfo = lti.LineInfo;
				IProgramComponent component = lti.Component;
				if (lineInfo.BreakPoint) {
					programEditorControl.SetBreakPoint(i);
				}
				if (programSequence.IR == component && (editorState == ProgramEditorState.DebugIdle)) {
					programEditorControl.CurrentIR = i;
				}
			}
		}
		
		private const string commentoutStatement = "//";
		/// <summary>
		/// Each level of Indent adds two leading spaces, and the comment prefix goes before them:
		/// "x = 1" at Indent 2 becomes "    x = 1", or "//    x = 1" when commented out. Index i
		/// walks the table and j walks the control lines. On a mismatch a line is inserted when the
		/// table is longer, removed and the same index compared again when it is shorter, or
		/// replaced when the counts are equal.
		/// </summary>
		private void updateListingBrowserListingColumn() {
			for (int i = 0, j = 0; i < listingTable.Count; i++, j++) {
				ListingTableItem lti = (ListingTableItem)listingTable[i];
				LineInfo lineInfo = lti.LineInfo;
				string lineString = lineInfo.LineString;
				lineString=lineString.PadLeft(lineString.Length+lineInfo.Indent*2);
				if (lineInfo.CommentOut)
					lineString = commentoutStatement+lineString;
				if ((j>=programEditorControl.Lines.Length) || (lineString!=programEditorControl.Lines[j])) {
					if (listingTable.Count>programEditorControl.Lines.Length) {
						programEditorControl.InsertLine(j, lineString);
					} else if (listingTable.Count<programEditorControl.Lines.Length) {
						programEditorControl.RemoveLine(j);
						// Both indexes step back so the loop compares the same table row against
						// the next control line after the removal: 3 rows against 4 lines removes
						// line j and compares again, now with equal counts.
						--i;--j;
					} else {
						programEditorControl.RemoveLine(j);
						programEditorControl.InsertLine(j, lineString);
					}
				}
			}
		}

		/// <summary>
		/// Lines are selected from IsSelected on each row's component, so a selected multi-line
		/// component marks all its lines; the view scrolls only when exactly one line is selected
		/// in line mode.
		/// </summary>
		private void updateListingBrowserListingSelection() {
			programEditorControl.ClearLineSelections();
			ArrayList selectedLineIndexStore = new ArrayList();
			for (int i = 0; i < listingTable.Count; i++) {
				ListingTableItem lti = (ListingTableItem)listingTable[i];
				if (lti.Component.IsSelected()) {
					selectedLineIndexStore.Add(i);
				}
			}
			programEditorControl.AddSelectedLines((int[])selectedLineIndexStore.ToArray(typeof(int)));
			if (programEditorControl.SelectionType == SelectionType.Line && programEditorControl.SelectedLineCount == 1) {
				programEditorControl.ScopeLine(programEditorControl.SelectedLines[0]);
			}
		}
		#endregion

		#region component editor
		/// <summary>
		/// Registers one editor provider per built-in statement kind.
		/// </summary>
		private void addBuiltinProgramComponentEditorProviders() {
			programComponentEditorProviderSet.Add(new LocalVariablesDefinitionSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new TrySubblockEditorProvider());
			programComponentEditorProviderSet.Add(new OnErrorSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new FinallySubblockEditorProvider());
			programComponentEditorProviderSet.Add(new EndTrySubblockEditorProvider());
			programComponentEditorProviderSet.Add(new IfSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new ElseIfSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new ElseSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new EndIfSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new LoopSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new EndLoopSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new ExitLoopLineEditorProvider());
			programComponentEditorProviderSet.Add(new ForSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new NextSubblockEditorProvider());
			programComponentEditorProviderSet.Add(new ExitForLineEditorProvider());
			programComponentEditorProviderSet.Add(new AssignLineEditorProvider());
			programComponentEditorProviderSet.Add(new CommentLineEditorProvider());
			programComponentEditorProviderSet.Add(new ErrorLineEditorProvider());
			programComponentEditorProviderSet.Add(new EndLineEditorProvider());
		}
		#endregion

		#region comonent editor
		/// <summary>
		/// The editor target changes only when a visible selection exists and differs from it, so
		/// with nothing selected the previous target stays while the editor is disabled.
		/// </summary>
		private void updateComponentEditor() {
			IProgramComponent selectedComponent = getVisibleSelectedComponent();

			updateComponentEditorEnable();
			if (selectedComponent != null && programEditorControl.EditorTarget != selectedComponent) {
				programEditorControl.EditorTarget = selectedComponent;
			}
		}
		
		private void updateComponentEditorEnable() {
			if (editorState == ProgramEditorState.Editing && selectionType == SelectionType.Line && programSequence.SelectedComponentCount > 0) {
				programEditorControl.ComponentEditorEnabled = true;
			} else {
				programEditorControl.ComponentEditorEnabled = false;
			}
		}
		#endregion

		#region updateDisplay
		/// <summary>
		/// These category names label the broker sets, and Debug is also the key passed to
		/// LockOperation and UnlockOperation.
		/// </summary>
		private const string BrokerCategoryEdit = "Edit";
		private const string BrokerCategoryDebug = "Debug";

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
		/// Selection is drawn first, then candidates, then brokers, then the editor, since brokers
		/// read the selector state set by updateCandidateSelection.
		/// </summary>
		private void updateDisplay() {
			updateListingBrowserListingSelection();
			updateCandidateSelection();
			updateOperationBrokers();
			updateComponentEditor();
		}
		#endregion

		#region updateAutoRefs
		/// <summary>
		/// The sequence and every scanned component, in scan order, are handed to the base class's
		/// RenewAutoRefs.
		/// </summary>
		private void updateAutoRefs() {
			ArrayList autoRefList=new ArrayList();
			if (programSequence != null) {
				autoRefList.Add(programSequence);
				for (IProgramComponent c=programSequence.Begin;c!=null;c=c.GetNextComponentToScan()) {
					autoRefList.Add(c);
				}
			}
			object[] refList=new object[autoRefList.Count];
			for (int i=0;i<autoRefList.Count;i++) {
				refList[i]=autoRefList[i];
			}
			base.RenewAutoRefs(refList);
		}
		#endregion

		#region create message by sub key
		/// <summary>
		/// Keys have the form &lt;namespace&gt;.&lt;subkey&gt;.NlsMessage, for example
		/// "&lt;namespace&gt;.ForceToPaste.NlsMessage", because Type.Delimiter is '.'; a null
		/// subkey gives an empty key.
		/// </summary>
		private static NlsMessage createMessage(string subkey) {
			return new NlsMessage(createMessageKey(subkey));
		}

		private static string createMessageKey(string subkey) {
			string key=string.Empty;
			if (subkey!=null) {
				key=typeof(ProgramEditor).Namespace+Type.Delimiter
					+subkey+Type.Delimiter
					+typeof(NlsMessage).Name;
			}
			return key;
		}
		#endregion

		#region ListingTableItem
		/// <summary>
		/// An immutable pair linking one displayed line to the component that produced it and that
		/// line's LineInfo.
		/// </summary>
		private class ListingTableItem {
			public ListingTableItem(IProgramComponent initComponent, LineInfo initLineInfo) {
				component = initComponent;
				lineInfo = initLineInfo;
			}

			public IProgramComponent Component {
				get {
					return component;
				}
			}

			public LineInfo LineInfo {
				get {
					return lineInfo;
				}
			}

			private IProgramComponent component;
			private LineInfo lineInfo;
		}
		#endregion

		#region fields
		private IProgramSequence programSequence;
		private ProgramEditorControl programEditorControl;
		private OperationBrokerSet[] operationBrokerSets;
		/// <summary>
		/// Holds ListingTableItem rows in display order; it is rebuilt only by rebuildListingTable.
		/// </summary>
		private ArrayList listingTable;
		private ProgramComponentEditorProviderSet programComponentEditorProviderSet;
		private CandidateSelectorProviderSet candidateSelectorProviderSet;
		private ProgramComponentProviderGroupCoordinatorProviderSet pluginProviderGroupCoordinatorProviderSet;
		private VariableInspectorCollection variableInspectorCollection;
		/// <summary>
		/// Changed only through SetEditorState so that its refreshes and event stay in step with
		/// it.
		/// </summary>
		private ProgramEditorState programEditorState;
		private IMessenger messenger;
		private IItemizer itemizer;
		/// <summary>
		/// Holds the KeyDown handler attached while the listing browser has focus; null when no
		/// form was found.
		/// </summary>
		private KeyEventHandler keyDownEventHandler;
		/// <summary>
		/// The form's KeyPreview value saved on focus and restored when focus is lost.
		/// </summary>
		private bool keyPreviewSetting;
		#endregion
	}
}
