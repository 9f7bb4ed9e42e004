/*
 * Presents an editable listing of a program sequence in a ProgramEditorControl2 and turns user
 * actions into calls on the sequence. The sequence is flattened into a listing table with one
 * entry per displayed line; after each edit that table is rebuilt and the browser is updated to
 * match it. Line clicks, keys, drag data and operation brokers (insert, delete, copy, cut, paste,
 * comment, run, step, abort, break, inspect, output) each change the sequence and then refresh
 * selection, candidates, brokers and the component editor. Run and step results come back on a
 * callback thread and are marshalled to the UI thread with Control.Invoke. Each editor state
 * change goes through SetEditorState, which refreshes the display and raises EditorStateChanged.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Nls;

namespace Agilent.BELDEREX.Scripting.Operation {
    /// <summary>
    /// <para>Notifies another program editor state changed.</para>
    /// </summary>
    public partial class ProgramEditor2 : MultiAutoRefHolder, IProgramEditor, IItemizing, IMessaging {
        #region Constant definition
        /// <summary>
        /// Broker categories and captions passed to OperationBroker2 and OperationBrokerSet2. Edit
        /// names the broker set built in updateOperationBrokers, and Debug is the category that
        /// LockDebugging and UnlockDebugging pass to the control.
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
        private const string BrokerCaptionOutputTextFile = "Output Text File";
        private const string BrokerCaptionCommentOut = "Comment Out";
        private const string BrokerCaptionUncomment = "Uncomment";
        /// <summary>
        /// Bitmap names paired with the captions above; each create*Broker method passes one
        /// caption together with its matching bitmap.
        /// </summary>
        private const string BrokerFileNameOutputText = "OutputText.bmp";
        private const string BrokerFileNameEdit = "DEEdit.bmp";
        private const string BrokerFileNameDebug = "DEDebug.bmp";
        private const string BrokerFileNameRun = "Run.bmp";
        private const string BrokerFileNamePause = "Pause.bmp";
        private const string BrokerFileNameInsert = "Insert.bmp";
        private const string BrokerFileNameDelete = "Delete.bmp";
        private const string BrokerFileNameCopy = "Copy.bmp";
        private const string BrokerFileNameCut = "Cut.bmp";
        private const string BrokerFileNamePaste = "Paste.bmp";
        private const string BrokerFileNameAbort = "Abort.bmp";
        private const string BrokerFileNameStep = "Step.bmp";
        private const string BrokerFileNameBreak = "Break.bmp";
        private const string BrokerFileNameInspect = "Inspect.bmp";
        private const string BrokerFileNameLineSelection = "LineSelection.bmp";
        private const string BrokerFileNameBlockSelection = "BlockSelection.bmp";
        private const string BrokerFileNameCommentOut = "CommentOut.bmp";
        private const string BrokerFileNameUncomment = "Uncomment.bmp";

        /// <summary>
        /// Prefix put in front of the rendered text of any line whose LineInfo.CommentOut is true,
        /// in both listing column builders; a line rendered as "  x = 1" shows as "//  x = 1".
        /// </summary>
        private const string commentoutStatement = "//";
        #endregion

        /// <summary>
        /// Win32 WM_SETREDRAW: a wParam of Win32False stops the window repainting and Win32True
        /// lets it repaint again. updateListingBrowser and updateDisplay wrap their batch updates
        /// in this pair and then call Refresh.
        /// </summary>
        public const int WM_SETREDRAW = 0x000B;
        /// <summary>
        /// wParam values for WM_SETREDRAW, passed through the SendMessage wrapper below.
        /// </summary>
        public const int Win32False = 0 ;
        public const int Win32True = 1 ;
        //---------------------------------------------------------------
        //					win32 Class
        //---------------------------------------------------------------
        // SendMessage wrapper
        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        #region Private fields
        /// <summary>
        /// The sequence being edited. It owns the selection, clipboard, instruction register (IR),
        /// debug flag and selection mode that the handlers here read and change.
        /// </summary>
        private IProgramSequence programSequence;
        private ProgramEditorControl2 programEditorControl2;

        /// <summary>
        /// Backing delegates for the three public events, exposed through explicit add/remove
        /// accessors further down.
        /// </summary>
        private EventHandler editorStateChanged;
        private CancelEventHandler debugModeStarting;
        private EventHandler operationBrokerSetsChanged;
        /// <summary>
        /// Replaced by a new set on every call to updateOperationBrokers, so the old brokers and
        /// their handlers are dropped each time.
        /// </summary>
        private OperationBrokerSet2 operationBrokerSet;

        /// <summary>
        /// Holds ListingTableItem entries where entry i describes line i of the listing browser.
        /// Every index taken from the control (LineClicked, SelectedLines) is used directly against
        /// it, so it must be rebuilt before the browser lines are refreshed.
        /// </summary>
        private ArrayList listingTable;

        private ProgramComponentEditorProviderSet programComponentEditorProviderSet;
        private CandidateSelectorProviderSet candidateSelectorProviderSet;

        private ProgramComponentProviderGroupCoordinatorProviderSet pluginProviderGroupCoordinatorProviderSet;

        private VariableInspectorCollection variableInspectorCollection;

        /// <summary>
        /// Changed only through SetEditorState, which skips all work when the new value equals the
        /// current one.
        /// </summary>
        private ProgramEditorState programEditorState;
        private IMessenger messenger;
        private IItemizer itemizer;
        /// <summary>
        /// Set when the listing browser gains focus: the KeyDown handler attached to the host form
        /// and the form's previous KeyPreview value, so lost focus can undo exactly what gained
        /// focus did.
        /// </summary>
        private KeyEventHandler keyDownEventHandler;
        private bool keyPreviewSetting;
        /// <summary>
        /// Base of the default file name offered by the output text dialog (testName + ".txt").
        /// </summary>
        private string testName;
        #endregion

        #region Nested class
        /// <summary>
        /// Pairs a component with one of its LineInfo entries. A component that returns several
        /// lines yields several items that share the same component, so clicking any of those lines
        /// selects that component.
        /// </summary>
        private class ListingTableItem {
            private IProgramComponent component;
            public IProgramComponent Component {
                get {return component;}
            }
            private LineInfo lineInfo;
            public LineInfo LineInfo {
                get {return lineInfo;}
            }

            /// <summary>
            /// Stores both values as given; no copy or null check is made.
            /// </summary>
            public  ListingTableItem(IProgramComponent initComponent, LineInfo initLineInfo) {
                component = initComponent;
                lineInfo = initLineInfo;
            }
        }
        #endregion

        #region Load, unload / initialize
        [ SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public ProgramEditor2(IProgramSequence initProgramSequence, IObjectGuiMediatorProvider[] pluginEditorProviders, IObjectGuiMediatorProvider[] coordinatorProviders, string name) : base(new object[] {initProgramSequence}) {
            // The sequence is also handed to the MultiAutoRefHolder base as its initial reference
            // set; updateAutoRefs later renews that set.
            programSequence = initProgramSequence;

            operationBrokerSet = null;
            
            // Empty until onListingCreated rebuilds it below, so no handler that indexes it may
            // run before then.
            listingTable = new ArrayList();
            testName = name;

            programComponentEditorProviderSet = new ProgramComponentEditorProviderSet();
            addBuiltinProgramComponentEditorProviders();

            candidateSelectorProviderSet = new CandidateSelectorProviderSet();

            pluginProviderGroupCoordinatorProviderSet = new ProgramComponentProviderGroupCoordinatorProviderSet() ;
            
            programEditorControl2 = new ProgramEditorControl2();
            // Line clicks, candidate changes and statement changes each lead back into selection
            // or listing refresh code below.
            programEditorControl2.LineClicked += new LineClickedEventHandler2(programEditorControl2_LineClicked);
            programEditorControl2.SelectedCandidateChanged += new EventHandler(programEditorControl2_SelectedCandidateChanged);
            programEditorControl2.StatementChanged += new EventHandler(programEditorControl2_StatementChanged);
            // These two are single delegates rather than events, so assigning them replaces any
            // earlier handler the control held. The control calls them with a line index and an
            // IDataObject to test or perform an insertion.
            programEditorControl2.TestComponentInsertion = programEditorControl2_TestComponentInsertion;
            programEditorControl2.InsertComponent = programEditorControl2_InsertComponent;
            // Focus events of the listing browser attach and detach form-level key handling; the
            // focus delay timer finishes deferred selection sync after arrow keys.
            programEditorControl2.ListingBrowserGotFocus += new EventHandler(programEditorControl2_ListingBrowserGotFocus);
            programEditorControl2.ListingBrowserLostFocus += new EventHandler(programEditorControl2_ListingBrowserLostFocus);
            programEditorControl2.FocusDelayTimerExpired += new EventHandler(programEditorControl2_FocusDelayTimerExpired);

            // The editor provider set already holds the built-in providers; plugin providers added
            // later go into the same set object, so the control sees them too.
            programEditorControl2.EditorProviderSet = programComponentEditorProviderSet;
            programEditorControl2.SelectorProviderSet = candidateSelectorProviderSet;

            // Renews auto references, builds the listing table and fills the browser line by line
            // for the first time.
            onListingCreated();

            updateCandidateSelection();
            updateOperationBrokers();
            updateComponentEditor();
            // Clears the sequence's debug flag and moves to Editing through SetEditorState.
            ClearDebugMode(ProgramEditorState.Editing);

            // add provider
            AddPluginProviderGroupCoordinatorProvider(coordinatorProviders);
            if (pluginEditorProviders != null) {
                for (int i = 0; i < pluginEditorProviders.Length; i++) {
                    AddPluginEditorProvider(pluginEditorProviders[i]);
                }
            }

            // Selects the first component so the selection-driven refreshes in updateDisplay have
            // a target before the listing is rebuilt.
            selectProgramComponent(programSequence.Begin);

            updateDisplay();

            // Created only here, after the earlier refreshes, and used by SetItemizer,
            // SetMessenger and the inspector methods.
            variableInspectorCollection = new VariableInspectorCollection();

            rebuildListingTable();

            ListingTableItem tableItem = (ListingTableItem )listingTable[2];
            IProgramComponent component = tableItem.Component;
            selectProgramComponent(component);

            updateDisplay();

            // Hooked last; each visibility change re-attaches form_Activated to the control's
            // current form.
            programEditorControl2.VisibleChanged += new EventHandler(programEditorControl2_VisibleChanged);
        }

        /// <summary>
        /// Detaches form_Activated from the host form; a new delegate for the same target and
        /// method compares equal, so removal matches the one added in VisibleChanged. The control
        /// is disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                System.Windows.Forms.Form form = programEditorControl2.FindForm();
                if (form != null) {
                    form.Activated -= new EventHandler(form_Activated);
                }
                programEditorControl2.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Locks the Debug category of operations in the control; UnlockDebugging releases it.
        /// </summary>
        public void LockDebugging() {
            programEditorControl2.LockOperation(BrokerCategoryDebug);
        }
        public void UnlockDebugging() {
            programEditorControl2.UnlockOperation(BrokerCategoryDebug);
        }
        /// <summary>
        /// Wraps the plugin provider in a PluginSocketEditorProvider and adds it to the set the
        /// control already uses, next to the built-in editors.
        /// </summary>
        public void AddPluginEditorProvider(IObjectGuiMediatorProvider provider) {
            programComponentEditorProviderSet.Add(new PluginSocketEditorProvider(provider));
        }
        /// <summary>
        /// Adds to the set the control uses as its SelectorProviderSet.
        /// </summary>
        public void AddCandidateSelectorProvider(CandidateSelectorProvider provider) {
            candidateSelectorProviderSet.Add(provider);
        }
        /// <summary>
        /// <para>The method registers provider that generates a coordinator.</para>
        /// <para>This method have to be called before buildProgramCompnentProviderGroupUI method is called.</para>
        /// </summary>
        /// <param name="providerList">Array of <code>IObjectGuiMediatorProvider</code>.</param>
        public void AddPluginProviderGroupCoordinatorProvider(IObjectGuiMediatorProvider[] providerList) {
            // Only providers that also implement IProgramComponentProviderGroupCoordinatorProvider
            // are kept; the others are skipped without error. The group UI is rebuilt after every
            // call, using all coordinator providers gathered so far, not only those in this call.
            foreach (IObjectGuiMediatorProvider provider in providerList) {
                if (provider is IProgramComponentProviderGroupCoordinatorProvider) {
                    pluginProviderGroupCoordinatorProviderSet.Add((IProgramComponentProviderGroupCoordinatorProvider) provider);
                }
            }
            //
            // build coordinator for the ProviderGroup at the begining of the sequence
            //
            buildProgramCompnentProviderGroupUI(programSequence.ProgramComponentProviderGroupSet, pluginProviderGroupCoordinatorProviderSet);
        }

        //---------------------------------------------------------------
        //          IItemizing
        //---------------------------------------------------------------
        public void SetItemizer(IItemizer itemizer) {
            // Stored and passed on to the control and the inspector collection; the inspector
            // collection must already exist, which holds once the constructor has finished.
            this.itemizer = itemizer;

            this.programEditorControl2.SetItemizer(itemizer);
            this.variableInspectorCollection.SetItemizer(itemizer);
        }

        //---------------------------------------------------------------
        //          IMessaging
        //---------------------------------------------------------------
        public void SetMessenger(IMessenger messenger) {
            // Stored for reporting paste and run errors, and passed on to the control and
            // inspector collection. While it is null, notifyResultException reports nothing.
            this.messenger = messenger;

            this.programEditorControl2.SetMessenger(messenger);
            this.variableInspectorCollection.SetMessenger(messenger);
        }

        public void ResetWindowLayout() {
            programEditorControl2.ResetWindowLayout();
        }

        public IProgramSequence ProgramSequence{
            get {return programSequence;}
        }
        /// <summary>
        /// Reads the same value as the private editorState property, which is set only through
        /// SetEditorState.
        /// </summary>
        public ProgramEditorState EditorState {
            get {return editorState;}
        }
        public Control ProgramEditorControl {
            get {return programEditorControl2;}
        }
        /// <summary>
        /// EditorStateChanged fires at the end of SetEditorState after every refresh;
        /// DebugModeStarting and OperationBrokerSetsChanged are backed by the fields above.
        /// </summary>
        public event EventHandler EditorStateChanged {
            add {editorStateChanged += value;}
            remove {editorStateChanged -= value;}
        }
        public event CancelEventHandler DebugModeStarting {
            add {debugModeStarting += value;}
            remove {debugModeStarting -= value;}
        }
        public event EventHandler OperationBrokerSetsChanged {
            add {operationBrokerSetsChanged += value;}
            remove {operationBrokerSetsChanged -= value;}
        }

        /// <summary>
        /// Any statement edit in the control rebuilds the table and brings the browser up to date.
        /// </summary>
        private void programEditorControl2_StatementChanged(object sender, EventArgs e) {
            onListingUpdated();
        }

        /// <summary>
        /// e.Index is used directly as the listing table index. The component behind that line is
        /// selected (possibly replaced by its substitution), the display is refreshed and focus
        /// goes back to the listing.
        /// </summary>
        private void programEditorControl2_LineClicked(object sender, LineClickedEventArgs e) {
            ListingTableItem tableItem = (ListingTableItem )listingTable[e.Index];
            IProgramComponent component = tableItem.Component;
            selectProgramComponent(component);
            updateDisplay();
            programEditorControl2.FocusListingBrowser();
        }

        private void programEditorControl2_SelectedCandidateChanged(object sender, EventArgs e) {
            updateOperationBrokers();
        }

        /// <summary>
        /// Checks only the first format offered; it returns true only when that object implements
        /// IProgramComponent and false when the data offers no formats.
        /// </summary>
        private bool programEditorControl2_TestComponentInsertion(int line, IDataObject componentData) {
            string[] formats = componentData.GetFormats();
            if (formats.Length > 0) {
                object data = componentData.GetData(formats[0]);
                return (data is IProgramComponent);
            }
            return false;
        }

        /// <summary>
        /// Inserts only when the first format holds an IProgramComponent. The component is
        /// initialized by the sequence before it is inserted. SelectionUp runs first, so the
        /// insertion happens relative to the selection as it stands after that move, and layout is
        /// suspended around the whole step.
        /// </summary>
        private void programEditorControl2_InsertComponent(int line, IDataObject componentData) {
            string[] formats = componentData.GetFormats();
            if (formats.Length > 0) {
                object data = componentData.GetData(formats[0]);

                // processed only if data is IProgramComponent.
                if (data is IProgramComponent) {
                    IProgramComponent component = (IProgramComponent )data;

                    programSequence.InitializeComponent(component);

                    programEditorControl2.SuspendLayout();
                    programEditorControl2.SelectionUp();
                    insertProgramComponent(component);
                    programEditorControl2.ResumeLayout(false);
                }
            }
        }

        /// <summary>
        /// Saves the form's KeyPreview, forces it to true so the form sees key presses before the
        /// browser, and attaches form_KeyDown. With no form, the handler field is cleared so
        /// LostFocus will not touch any form.
        /// </summary>
        private void programEditorControl2_ListingBrowserGotFocus(object sender, EventArgs e) {
            System.Windows.Forms.Form form = programEditorControl2.FindForm();
            if (form != null) {
                keyPreviewSetting = form.KeyPreview;
                form.KeyPreview = true;
                keyDownEventHandler = new KeyEventHandler(form_KeyDown);
                form.KeyDown += keyDownEventHandler;
            }
            else {
                keyDownEventHandler = null;
            }
        }

        /// <summary>
        /// Restores KeyPreview and detaches the handler only if GotFocus attached one to a form.
        /// </summary>
        private void programEditorControl2_ListingBrowserLostFocus(object sender, EventArgs e) {
            System.Windows.Forms.Form form = programEditorControl2.FindForm();
            if (form != null && keyDownEventHandler != null) {
                form.KeyPreview = keyPreviewSetting;
                form.KeyDown -= keyDownEventHandler;
            }
        }

        /// <summary>
        /// In line mode with a selection, navigation keys move the selection. Up and Down only
        /// disable the candidate selector, component editor and operation panel and start the focus
        /// delay timer, so syncing the sequence to the new line waits for FocusDelayTimerExpired.
        /// PageUp, PageDown, Home, End and every other key sync at once. Without a line selection
        /// the same keys scroll the browser instead.
        /// </summary>
        private void form_KeyDown(object sender, KeyEventArgs e) {
            if ( programEditorControl2.SelectionType == SelectionType.Line
                && programEditorControl2.SelectedLineCount > 0 ) {
                ListingTableItem tableItem = (ListingTableItem )listingTable[programEditorControl2.SelectedLines[0]];
                bool selectionChanged = false;
                switch (e.KeyData) {
                    case System.Windows.Forms.Keys.Up:
                        programEditorControl2.MoveSelectionUp();
                        selectionChanged = true;
                        break;
                    case System.Windows.Forms.Keys.Down:
                        programEditorControl2.MoveSelectionDown();
                        selectionChanged = true;
                        break;
                    case System.Windows.Forms.Keys.PageUp:
                        programEditorControl2.MoveSelectionPageUp();
                        break;
                    case System.Windows.Forms.Keys.PageDown:
                        programEditorControl2.MoveSelectionPageDown();
                        break;
                    case System.Windows.Forms.Keys.Home:
                        programEditorControl2.MoveSelectionHome();
                        break;
                    case System.Windows.Forms.Keys.End:
                        programEditorControl2.MoveSelectionEnd();
                        break;
                }

                // selectionChanged is true only for Up and Down; the panels stay disabled until
                // the timer handler enables them again.
                if (selectionChanged) {
                    programEditorControl2.CandidateSelectorEnabled = false;
                    programEditorControl2.ComponentEditorEnabled = false;
                    programEditorControl2.OperationPanelEnabled = false;
                    programEditorControl2.StartFocusDelayTimer();
                }
                else {
                    syncLineSelection();
                }
            }
            else {
                switch (e.KeyData) {
                    case System.Windows.Forms.Keys.Up:
                        programEditorControl2.ScrollUp();
                        break;
                    case System.Windows.Forms.Keys.Down:
                        programEditorControl2.ScrollDown();
                        break;
                    case System.Windows.Forms.Keys.PageUp:
                        programEditorControl2.ScrollPageUp();
                        break;
                    case System.Windows.Forms.Keys.PageDown:
                        programEditorControl2.ScrollPageDown();
                        break;
                    case System.Windows.Forms.Keys.Home:
                        programEditorControl2.ScrollHome();
                        break;
                    case System.Windows.Forms.Keys.End:
                        programEditorControl2.ScrollEnd();
                        break;
                }
            }
            // Marks every key as handled, including keys that matched no case, while this handler
            // is attached.
            e.Handled = true;
        }

        /// <summary>
        /// Finishes a deferred arrow-key move: syncs the component to the browser line, then turns
        /// the panels back on. The candidate selector needs Editing, line mode and exactly one
        /// selected component; the component editor needs Editing, line mode and at least one. The
        /// operation panel is always enabled again.
        /// </summary>
        private void programEditorControl2_FocusDelayTimerExpired(object sender, EventArgs e) {
            if ( programEditorControl2.SelectionType == SelectionType.Line
                && programEditorControl2.SelectedLineCount > 0){
                syncLineSelection();
            }

            if ( editorState == ProgramEditorState.Editing
                && selectionType == SelectionType.Line
                && programSequence.SelectedComponentCount == 1 ) {
                programEditorControl2.CandidateSelectorEnabled = true;
            }
            else {
                programEditorControl2.CandidateSelectorEnabled = false;
            }

            if ( editorState == ProgramEditorState.Editing
                && selectionType == SelectionType.Line
                && programSequence.SelectedComponentCount > 0 ){
                programEditorControl2.ComponentEditorEnabled = true;
            }
            else {
                programEditorControl2.ComponentEditorEnabled = false;
            }

            programEditorControl2.OperationPanelEnabled = true;
        }

        /// <summary>
        /// Requires at least one selected browser line. The sequence's current selection is mapped
        /// to its substitution when it is invisible, so it can be compared with the component
        /// behind the browser line. Selection, refresh and refocus run only when the two differ.
        /// </summary>
        private void syncLineSelection() {
            ListingTableItem tableItem = (ListingTableItem )listingTable[programEditorControl2.SelectedLines[0]];
            IProgramComponent component = tableItem.Component;

            IProgramComponent selected = programSequence.SelectedComponent;
            if ( ! selected.IsVisible()) {
                selected = selected.GetSubstitutionComponent();
            }
            if (component != selected) {
                selectProgramComponent(component);
                updateDisplay();
                programEditorControl2.FocusListingBrowser();
            }
        }

        /// <summary>
        /// The selectionType setter switches the sequence's selection mode before updateDisplay
        /// redraws the selection for that mode.
        /// </summary>
        private void lineSelectionBroker_OnOperationSelected(object sender, EventArgs e) {
            selectionType = SelectionType.Line;
            updateDisplay();
            if (programSequence.SelectedComponent != null) {
                programEditorControl2.FocusListingBrowser();
            }
        }

        /// <summary>
        /// Same flow as the line broker but switches to block selection; the listing is refocused
        /// only when something is selected.
        /// </summary>
        private void blockSelectionBroker_OnOperationSelected(object sender, EventArgs e) {
            selectionType = SelectionType.Block;
            updateDisplay();
            if (programSequence.SelectedComponent != null) {
                programEditorControl2.FocusListingBrowser();
            }
        }

        /// <summary>
        /// The provider comes from the candidate selector; createInsertBroker enables this broker
        /// only when SelectedCandidate is non-null. The new component is initialized, then inserted
        /// relative to the selection after SelectionUp, with layout suspended.
        /// </summary>
        private void insertBroker_OnOperationSelected(object sender, EventArgs e) {
            IProgramComponentProvider provider = programEditorControl2.SelectedCandidate;
            IProgramComponent component = provider.CreateProgramComponent();
            programSequence.InitializeComponent(component);

            programEditorControl2.SuspendLayout();
            programEditorControl2.SelectionUp();
            insertProgramComponent(component);
            programEditorControl2.ResumeLayout(false);
            programEditorControl2.FocusListingBrowser();
        }

        private void deleteBroker_OnOperationSelected(object sender, EventArgs e) {
            int selectionLine = programEditorControl2.SelectedLines[0];
            IProgramComponent removed = programSequence.RemoveSelectedComponent();
            programSequence.DiscardComponentList(removed);
            
            // when delete element in if-statement, visibility of else-statement should be changed.
            this.onListingUpdated();

            // Assumes the rebuilt listing still has a line at that index.
            ListingTableItem seld = (ListingTableItem )listingTable[selectionLine > 0 ? selectionLine - 1 : 0];
            IProgramComponent component = seld.Component;
            if (programSequence.SelectedComponent != component) {
                selectProgramComponent(component);
            }

            selectionType = SelectionType.Line;
            updateDisplay();
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// Copies the selection into the sequence's clipboard, drops back to line selection and
        /// redraws; the listing itself is unchanged, so it is not rebuilt.
        /// </summary>
        private void copyBroker_OnOperationSelected(object sender, EventArgs e) {
            programSequence.CopySelectedComponent();

            selectionType = SelectionType.Line;
            updateDisplay();
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// Same position logic as delete, but CutSelectedComponent leaves the removed components
        /// with the sequence, so they stay available for pasting.
        /// </summary>
        private void cutBroker_OnOperationSelected(object sender, EventArgs e) {
            int selectionLine = programEditorControl2.SelectedLines[0];
            programSequence.CutSelectedComponent();

            // When cut-and-past element in if-statement, visibility of else-statement should be changed.
            this.onListingUpdated();

            ListingTableItem seld = (ListingTableItem )listingTable[selectionLine > 0 ? selectionLine - 1 : 0];
            IProgramComponent component = seld.Component;
            if (programSequence.SelectedComponent != component) {
                selectProgramComponent(component);
            }

            selectionType = SelectionType.Line;
            updateDisplay();
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// First tries a non-forced paste. On PasteFailedException the user is asked, and Yes
        /// repeats the paste with true while No passes the exception to the messenger. Either way
        /// the listing is rebuilt, which also redraws the browser selection, and then candidates
        /// and brokers are refreshed.
        /// </summary>
        private void pasteBroker_OnOperationSelected(object sender, EventArgs e) {
            try {
                programSequence.PasteComponent(false);
            }
            catch (PasteFailedException pasteException) {
                DialogResult result = MessageBox.Show(createMessage("ForceToPaste").Value, "Paste Error", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes) {
                    programSequence.PasteComponent(true);
                }
                else {
                    messenger.Notify(pasteException);
                }
            }            
            this.onListingUpdated();
            
            updateCandidateSelection();
            updateOperationBrokers();
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// Calls Abort(false) before showing the pause dialog and Abort(true) only when
        /// ShowPauseDialog returns true.
        /// </summary>
        private void pauseBroker_OnOperationSelected(object sender, EventArgs e) {
            programSequence.Abort(false);
            if ( programEditorControl2.ShowPauseDialog(createMessage("PauseDialogMessage").Value)) {
                programSequence.Abort(true);
                // now the program sequence is aborted. event handler, runResult will be called soon.
            }
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// Only switches back to Editing with debug mode cleared. SetEditorState then hides the
        /// inspector and clears the IR marker.
        /// </summary>
        private void abortBroker_OnOperationSelected(object sender, EventArgs e) {
            ClearDebugMode(ProgramEditorState.Editing);
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// Toggles the flag on the selected component; the listing is rebuilt so the operation
        /// column shows the change from LineInfo.BreakPoint.
        /// </summary>
        private void breakBroker_OnOperationSelected(object sender, EventArgs e) {
            IProgramComponent component = programSequence.SelectedComponent;
            component.BreakPointOn = ! component.BreakPointOn;
            this.onListingUpdated();
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// Returns without showing anything if the inspector fields fail validation with an
        /// NlsException. Otherwise it points the inspectors at the object pool for the current IR
        /// and shows the dialog.
        /// </summary>
        private void inspectorBroker_OnOperationSelected(object sender, EventArgs e) {
            try {
                variableInspectorCollection.ValidateFields();
            }
            catch (NlsException) {
                return;
            }
            variableInspectorCollection.Pool = programSequence.GetInstanciatedScriptObjectPool(programSequence.IR);
            showInspectorDialog();
        }

        /// <summary>
        /// Writes the browser lines exactly as shown, one per file line, so indentation and "//"
        /// prefixes are kept. The file is then opened in Notepad; if the process cannot start, the
        /// Win32Exception is caught and only the written file remains.
        /// </summary>
        private void outputTextBroker_OnOperationSelected(object sender, EventArgs e) {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.FileName = testName + ".txt";
            saveFileDialog.Filter = "Text file(*.txt)|*.txt|All files(*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.Title = "Output Text";
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog.FileName);
                for (int i = 0; i < programEditorControl2.Lines.Length; i++) {
                    sw.WriteLine(programEditorControl2.Lines[i]);
                }
                sw.Close();
                try {
                    System.Diagnostics.Process.Start("Notepad", saveFileDialog.FileName);
                }
                catch (System.ComponentModel.Win32Exception) {
                    // no Notepad here (Mono on Linux): the file is written
                }
            }
        }

        /// <summary>
        /// Comments out the selected component in the sequence, then rebuilds the listing so the
        /// "//" prefix shows and refreshes the panels.
        /// </summary>
        private void commentOutBroker_OnOperationSelected(object sender, EventArgs e) {
            programSequence.CommentOutSelectedComponent();
            this.onListingUpdated();
            updateDisplay();
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// Mirror of comment out: the prefix is removed from the rebuilt lines.
        /// </summary>
        private void uncommentBroker_OnOperationSelected(object sender, EventArgs e) {
            programSequence.UncommentSelectedComponent();
            this.onListingUpdated();
            updateDisplay();
            programEditorControl2.FocusListingBrowser();
        }

        // This method is temporary measure until a bug of .net framework, which does not notify the change of KeyPreview property, is fixed.
        private void form_Activated(object sender, EventArgs e) {
            // Rebuilds the broker set whenever the host form is activated.
            updateOperationBrokers();
        }

        // This method is temporary measure until a bug of .net framework, which does not notify the change of KeyPreview property, is fixed.
        private void programEditorControl2_VisibleChanged(object sender, EventArgs e) {
            // Removes before adding, so repeated visibility changes leave at most one
            // form_Activated subscription on that form; removing a handler that was never added
            // does nothing.
            Form f = programEditorControl2.FindForm();
            if (f != null) {
                f.Activated -= new EventHandler(form_Activated);
                f.Activated += new EventHandler(form_Activated);
            }
        }

        /// <summary>
        /// Order matters: the listing is rebuilt after insertion so the new component has table
        /// entries before it is selected, and updateDisplay then draws that selection.
        /// </summary>
        private void insertProgramComponent(IProgramComponent component) {
            programSequence.InsertComponent(component);

            this.onListingUpdated(); //New notification to control replacement of visibility See RDTS:469697

            selectProgramComponent(component);

            updateDisplay();
        }

        /// <summary>
        /// Selects the program component that generates the line the user has selected.
        /// </summary>
        /// <param name="component"></param>
        private void selectProgramComponent(IProgramComponent component) {
            // The substitution applies only in line mode. In block mode an invisible component is
            // selected as it is.
            if (programSequence.ComponentSelectionMode == ComponentSelectionMode.Line && ! component.IsVisible()) {
                // select the component that shows the information for this component.
                component = component.GetSubstitutionComponent();
            }
            // select program sequence
            programSequence.SelectComponent(component);
        }
        /// <summary>
        /// Returns null when nothing is selected. Unlike selectProgramComponent, it maps an
        /// invisible component to its substitution in either selection mode.
        /// </summary>
        private IProgramComponent getVisibleSelectedComponent() {
            if (programSequence.SelectedComponentCount > 0) {
                IProgramComponent component = programSequence.SelectedComponent;
                if ( ! component.IsVisible()) {
                    return component.GetSubstitutionComponent();
                }
                else {
                    return component;
                }
            }
            else {
                return null;
            }
        }

#region Debug
        /// <summary>
        /// Completion callback for an asynchronously run ExecAsyncDelegate, called off the UI
        /// thread. EndInvoke rethrows any exception raised by the run. Success marshals
        /// notifyRunCompletion to the UI thread. On any exception in the try, including one from
        /// that Invoke, the error path runs only if WaitForTargetChangeCompletion returns true.
        /// </summary>
        [OneWay()]
        private void runResult(IAsyncResult asyncResult) {
            try {
                AsyncResult result = (AsyncResult) asyncResult;
                ExecAsyncDelegate runAsyncDelegate = (ExecAsyncDelegate) result.AsyncDelegate;
                runAsyncDelegate.EndInvoke(asyncResult);
                programEditorControl2.Invoke(new NotiftCompletion(notifyRunCompletion));
            }
            catch (Exception ex) {
                if (programEditorControl2.WaitForTargetChangeCompletion()) {
                    programEditorControl2.Invoke(new NotifyException(notifyResultException), new object[] {ex});
                }
                else {
                    // If this routine came here, Configuration Manager has been closed by user.
                    // Do nothing.
                }
            }
        }
        /// <summary>
        /// Signature of the work run asynchronously for run and step: no arguments and no result,
        /// with errors surfaced through EndInvoke.
        /// </summary>
        private delegate void ExecAsyncDelegate();
        /// <summary>
        /// Runs on the UI thread. Errors other than ProgramAbortedException are sent to the
        /// messenger when one is set, as NlsException where possible. Then the IR is selected if
        /// the selection differs from it.
        /// </summary>
        private void notifyResultException(Exception e) {
            if (e != null && messenger != null && !(e is ProgramAbortedException)) {
                if (e is NlsException) {
                    messenger.Notify( e as NlsException);
                }
                else {
                    messenger.Notify(e);
                }
            }
            if (programSequence.SelectedComponent != programSequence.IR && programSequence.IR != null) {
                selectProgramComponent(programSequence.IR);
                updateDisplay();
            }
            // An abort leaves the sequence in debug mode and idle, scrolled to the current IR
            // line. Any other error returns to Editing and moves the selection to the failing
            // component, whose reference is cleared right after.
            if (e is ProgramAbortedException) {
                AssertDebugMode(ProgramEditorState.DebugIdle);
                programEditorControl2.ScopeLine(programEditorControl2.CurrentIR);
            }
            else {
                ClearDebugMode(ProgramEditorState.Editing);
                if (programSequence.ErrorComponent != null) {
                    selectProgramComponent(programSequence.ErrorComponent);
                    //clear data of variable because it is not correct 
                    //when script is aborted because of error.
                    programSequence.ErrorComponent = null;
                    updateDisplay();
                }
            }
            // Both outcomes close the pause dialog and point the inspectors at the pool for the
            // current IR.
            programEditorControl2.HidePauseDialog();
            variableInspectorCollection.Pool = programSequence.GetInstanciatedScriptObjectPool(programSequence.IR);

            programEditorControl2.FocusListingBrowser();
        }
        private delegate void NotiftCompletion();
        /// <summary>
        /// Normal end of a run: back to Editing with debug mode cleared, pause dialog hidden,
        /// listing refocused.
        /// </summary>
        private void notifyRunCompletion() {
            ClearDebugMode(ProgramEditorState.Editing);
            programEditorControl2.HidePauseDialog();
            programEditorControl2.FocusListingBrowser();
        }

        /// <summary>
        /// Like runResult, but here the WaitForTargetChangeCompletion gate applies to the success
        /// path. Every exception is marshalled to notifyResultException without that gate.
        /// </summary>
        [OneWay()]
        private void stepResult(IAsyncResult asyncResult) {
            try {
                AsyncResult result = (AsyncResult) asyncResult;
                ExecAsyncDelegate runAsyncDelegate = (ExecAsyncDelegate) result.AsyncDelegate;
                runAsyncDelegate.EndInvoke(asyncResult);

                if (programEditorControl2.WaitForTargetChangeCompletion()) {
                    programEditorControl2.Invoke(new NotiftCompletion(notifyStepCompletion));
                }
                else {
                    // If this routine came here, Configuration Manager has been closed by user.
                    // Do nothing.
                }
            }
            catch (Exception ex) {
                programEditorControl2.Invoke(new NotifyException(notifyResultException), new object[] {ex});
            }
        }

        /// <summary>
        /// A null IR means execution has finished, so the editor returns to Editing. If the next IR
        /// has no visible line, another step is started at once and the method returns, leaving the
        /// rest to that step's completion. Otherwise the editor goes to DebugIdle, selects and
        /// scrolls to the IR, and refreshes the inspector pool.
        /// </summary>
        private void notifyStepCompletion() {
            if (programSequence.IR != null) {
                if (programSequence.IR.IsVisible()) {
                    AssertDebugMode(ProgramEditorState.DebugIdle);
                }
                else {
                    // If the next IR is not visible, then step to next
                    stepBroker_OnOperationSelected( this, EventArgs.Empty);
                    return;
                }
                if (programSequence.SelectedComponent != programSequence.IR) {
                    selectProgramComponent(programSequence.IR);
                    updateDisplay();
                }
                programEditorControl2.ScopeLine( programEditorControl2.CurrentIR);
                variableInspectorCollection.Pool = programSequence.GetInstanciatedScriptObjectPool(programSequence.IR);
            }
            else {
                ClearDebugMode(ProgramEditorState.Editing);
            }
            programEditorControl2.HidePauseDialog();
            programEditorControl2.FocusListingBrowser();
        }
        private delegate void NotifyException(Exception e);
#endregion
        /// <summary>
        /// Read-only alias of programEditorState used by the enable rules below.
        /// </summary>
        private ProgramEditorState editorState {
            get {return programEditorState;}
        }
        /// <summary>
        /// Sets the sequence's debug flag before the state change, so the refreshes inside
        /// SetEditorState already see debug mode.
        /// </summary>
        private void AssertDebugMode(ProgramEditorState value) {
            programSequence.DebugMode = true;
            SetEditorState(value);
        }
        /// <summary>
        /// Clears the sequence's debug flag, then changes state; used for every return to Editing.
        /// </summary>
        private void ClearDebugMode(ProgramEditorState value) {
            programSequence.DebugMode = false;
            SetEditorState(value);
        }
        /// <summary>
        /// Does nothing, not even raising the event, when the state is unchanged. Candidates come
        /// before brokers because createInsertBroker reads the selector state. The operation column
        /// is redrawn because the IR marker appears only in DebugIdle. Entering Editing hides the
        /// inspector and clears the IR marker, and the event is raised last, after all refreshes.
        /// </summary>
        private void SetEditorState(ProgramEditorState value) {
            if (programEditorState == value) {
                return;
            }
            programEditorState = value;
            
            updateCandidateSelection();
            updateOperationBrokers();
            programEditorControl2.NotifyEditorStateChange(programEditorState);
            updateListingBrowserOperationColumn();
            updateComponentEditor();
            if ( programEditorState == ProgramEditorState.Editing) {
                this.hideInspectorDialog();
                programEditorControl2.CurrentIR = -1;
            }
            
            if (editorStateChanged != null) {
                editorStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stored in the control, not in a field. The setter does nothing for an unchanged value.
        /// Otherwise it switches the sequence's selection mode to match and, if that switch changed
        /// the sequence's selection, reselects the previous component under the new mode's rules.
        /// </summary>
        private SelectionType selectionType {
            get {
                return programEditorControl2.SelectionType;
            }
            set {
                if (programEditorControl2.SelectionType == value) {
                    return;
                }
                programEditorControl2.SelectionType = value;
                
                IProgramComponent selected = programSequence.SelectedComponent;
                if (programEditorControl2.SelectionType == SelectionType.Line) {
                    programSequence.ComponentSelectionMode = ComponentSelectionMode.Line;
                }
                else {
                    programSequence.ComponentSelectionMode = ComponentSelectionMode.Block;
                }
                if (selected != null) {
                    if (programSequence.SelectedComponent != selected) {
                        selectProgramComponent(selected);
                    }
                }
            }
        }

#region inspector dialog
        /// <summary>
        /// The dialog's owner is set once. It is placed over the component editor only while
        /// hidden, so a dialog already on screen keeps its position, and a minimized dialog is
        /// restored to Normal.
        /// </summary>
        private void showInspectorDialog() {
            if ( ! variableInspectorCollection.DialogInitialized) {
                variableInspectorCollection.Dialog.Owner = programEditorControl2.FindForm();
                variableInspectorCollection.DialogInitialized = true;
            }
            if ( ! variableInspectorCollection.Dialog.Visible) {
                variableInspectorCollection.Dialog.Location = programEditorControl2.ComponentEditorLocation;
                variableInspectorCollection.Dialog.Size = programEditorControl2.ComponentEditorSize;
            }
            variableInspectorCollection.Dialog.Show();
            variableInspectorCollection.Dialog.WindowState = FormWindowState.Normal;

        }
        /// <summary>
        /// Only hides the dialog; the next show reuses it.
        /// </summary>
        private void hideInspectorDialog() {
            variableInspectorCollection.Dialog.Hide();
        }
#endregion

        private void updateCandidateSelection() {
            if (programEditorControl2.SelectedLines.Length > 0 ) {
                if (programEditorControl2.SelectedLines[0] > 1) {
                    ListingTableItem tableItem;
                    if (programEditorControl2.SelectedLines[0] > 0) {
                        tableItem = (ListingTableItem )listingTable[programEditorControl2.SelectedLines[0] - 1];
                    } 
                    else {
                        tableItem = (ListingTableItem )listingTable[programEditorControl2.SelectedLines[0]];
                    }

                    IProgramComponent component = tableItem.Component;
                    updateCandidateSelection(programSequence.GetProviderCandidates(component));
                    return;
                }
            }
            else {
                // If there is no selected line.
            }
            updateCandidateSelection(programSequence.GetProviderCandidates(programSequence.SelectedComponent));
        }
        /// <summary>
        /// Replaces the selector's targets, then recomputes whether the selector is enabled.
        /// </summary>
        private void updateCandidateSelection(IProgramComponentProviderSetCollection candidateSetCollection) {
            programEditorControl2.SelectorTargets = transformToCandidateSelectorTargets(candidateSetCollection);
            updateCandidateSelectorEnable();
        }
        /// <summary>
        /// Returns null for a null or empty collection, which leaves the selector with no targets
        /// and keeps the insert broker disabled. The collection and each set are sorted in place,
        /// and each set becomes one target named by its Category that holds its providers in sorted
        /// order.
        /// </summary>
        private CandidateSelectorTarget[] transformToCandidateSelectorTargets(IProgramComponentProviderSetCollection candidateSetCollection) {
            if ((candidateSetCollection == null) || (candidateSetCollection.Count <= 0)  ) {
                return null;
            }
            
            new AutoRef(candidateSetCollection);
            candidateSetCollection.Sort();
            
            CandidateSelectorTarget[] candidateSetArray = new CandidateSelectorTarget[candidateSetCollection.Count];
            for (int i = 0; i < candidateSetCollection.Count; i++) {
                IProgramComponentProviderSet candidateSet = candidateSetCollection[i];
                new AutoRef(candidateSet);
                candidateSet.Sort();

                // create the selector target
                CandidateSelectorTarget target = new CandidateSelectorTarget( candidateSet.Category);
                for (int j = 0; j < candidateSet.Count; j++) {
                    target.Add( candidateSet[j]);
                }
                candidateSetArray[i] = target;
            }
            return candidateSetArray;
        }
        /// <summary>
        /// Enabled only in Editing, in line mode, with exactly one selected component, and with the
        /// first selected line above 1. It reads SelectedLines[0], so a selected browser line is
        /// expected whenever the first three conditions hold.
        /// </summary>
        private void updateCandidateSelectorEnable() {
            if (editorState == ProgramEditorState.Editing
                && selectionType == SelectionType.Line
                && programSequence.SelectedComponentCount == 1
                && programEditorControl2.SelectedLines[0] > 1) {
                programEditorControl2.CandidateSelectorEnabled = true;
            }
            else {
                programEditorControl2.CandidateSelectorEnabled = false;
            }
        }

        /// <summary>
        /// Passes the sequence's provider groups and the gathered coordinator providers to the
        /// control, which builds the group UI.
        /// </summary>
        private void buildProgramCompnentProviderGroupUI(IProgramComponentProviderGroupSet providerGroupSet, IProgramComponentProviderGroupCoordinatorProviderSet coordinatorProviderSet) {
            programEditorControl2.BuildProgramCompnentProviderGroupUI(providerGroupSet, coordinatorProviderSet);
        }

        #region methods of related to operation broker.
        /// <summary>
        /// Builds a fresh broker set on every call, adding brokers in the order listed, and gives
        /// it to the control. OperationBrokerSetsChanged then tells subscribers that a new set
        /// exists.
        /// </summary>
        private void updateOperationBrokers() {
            operationBrokerSet = new OperationBrokerSet2( BrokerCategoryEdit, BrokerFileNameEdit);
            operationBrokerSet.Add( createLineOrBlockSelectionBroker());
            operationBrokerSet.Add( createInsertBroker());
            operationBrokerSet.Add( createDeleteBroker());
            operationBrokerSet.Add( createCopyBroker());
            operationBrokerSet.Add( createCutBroker());
            operationBrokerSet.Add( createPasteBroker());
            operationBrokerSet.Add( createCommentOutBroker());
            operationBrokerSet.Add( createUncommentBroker());
            operationBrokerSet.Add( createRunOrPauseBroker());
            operationBrokerSet.Add( createAbortBroker());
            operationBrokerSet.Add( createStepBroker());
            operationBrokerSet.Add( createBreakBroker());
            operationBrokerSet.Add( createInspectBroker());
            operationBrokerSet.Add( createOutputTextBroker());
            programEditorControl2.BrokerSet = operationBrokerSet;
            
            if (operationBrokerSetsChanged != null) {
                operationBrokerSetsChanged( this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// In Editing the broker offers the mode that is not active: line mode shows Block
        /// Selection and block mode shows Line Selection. In any other state a disabled Line
        /// Selection broker with no handler is returned.
        /// </summary>
        private OperationBroker2 createLineOrBlockSelectionBroker() {
            if (editorState == ProgramEditorState.Editing) {
                if (selectionType == SelectionType.Line) {
                    OperationBroker2 broker = new OperationBroker2( BrokerCaptionBlockSelection, BrokerFileNameBlockSelection, true);
                    broker.OnOperationSelected += new EventHandler(blockSelectionBroker_OnOperationSelected);
                    return broker;
                }
                else {
                    OperationBroker2 broker = new OperationBroker2( BrokerCaptionLineSelection, BrokerFileNameLineSelection, true);
                    broker.OnOperationSelected += new EventHandler(lineSelectionBroker_OnOperationSelected);
                    return broker;
                }
            }
            else {
                OperationBroker2 broker = new OperationBroker2( BrokerCaptionLineSelection, BrokerFileNameLineSelection, false);
                return broker;
            }
        }
        /// <summary>
        /// Enabled from the control's selector state alone; since the selector is enabled only in
        /// Editing with a single selected component, insert follows those same conditions.
        /// </summary>
        private OperationBroker2 createInsertBroker() {
            OperationBroker2 broker;
            if ( programEditorControl2.CandidateSelectorEnabled
                && programEditorControl2.SelectorTargets != null
                && programEditorControl2.SelectedCandidate != null
                ) {
                broker = new OperationBroker2( BrokerCaptionInsert, BrokerFileNameInsert, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionInsert, BrokerFileNameInsert, false);
            }
            broker.OnOperationSelected += new EventHandler(insertBroker_OnOperationSelected);
            return broker;
        }
        /// <summary>
        /// Enabled only in Editing when the sequence reports the selection as removable; cut below
        /// uses the same test.
        /// </summary>
        private OperationBroker2 createDeleteBroker() {
            OperationBroker2 broker;
            if (editorState == ProgramEditorState.Editing && programSequence.IsSelectedComponentRemovable()) {
                broker = new OperationBroker2( BrokerCaptionDelete, BrokerFileNameDelete, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionDelete, BrokerFileNameDelete, false);
            }
            broker.OnOperationSelected += new EventHandler(deleteBroker_OnOperationSelected);
            return broker;
        }
        /// <summary>
        /// Enabled only in Editing when the sequence reports the selection as duplicatable.
        /// </summary>
        private OperationBroker2 createCopyBroker() {
            OperationBroker2 broker;
            if (editorState == ProgramEditorState.Editing && programSequence.IsSelectedComponentDuplicatable()) {
                broker = new OperationBroker2( BrokerCaptionCopy, BrokerFileNameCopy, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionCopy, BrokerFileNameCopy, false);
            }
            broker.OnOperationSelected += new EventHandler(copyBroker_OnOperationSelected);
            return broker;
        }
        private OperationBroker2 createCutBroker() {
            OperationBroker2 broker;
            if (editorState == ProgramEditorState.Editing && programSequence.IsSelectedComponentRemovable()) {
                broker = new OperationBroker2( BrokerCaptionCut, BrokerFileNameCut, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionCut, BrokerFileNameCut, false);
            }
            broker.OnOperationSelected += new EventHandler(cutBroker_OnOperationSelected);
            return broker;
        }
        /// <summary>
        /// Enabled only in Editing and line mode, with a selection, a non-empty clipboard and a
        /// non-null candidate collection for the selected component.
        /// </summary>
        private OperationBroker2 createPasteBroker() {
            OperationBroker2 broker;
            if (
                editorState == ProgramEditorState.Editing
                && selectionType == SelectionType.Line
                && programSequence.SelectedComponent != null
                && ! programSequence.IsClipBoardEmpty()
                && programSequence.GetProviderCandidates(programSequence.SelectedComponent) != null
                ) {
                broker = new OperationBroker2( BrokerCaptionPaste, BrokerFileNamePaste, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionPaste, BrokerFileNamePaste, false);
            }
            broker.OnOperationSelected += new EventHandler(pasteBroker_OnOperationSelected);
            return broker;
        }
        /// <summary>
        /// Run is offered and enabled in every state except DebugRunning, where Pause takes its
        /// place.
        /// </summary>
        private OperationBroker2 createRunOrPauseBroker() {
            if (editorState != ProgramEditorState.DebugRunning) {
                OperationBroker2 broker = new OperationBroker2( BrokerCaptionRun, BrokerFileNameRun, true);
                broker.OnOperationSelected += new EventHandler(runBroker_OnOperationSelected);
                return broker;
            }
            else {
                OperationBroker2 broker = new OperationBroker2( BrokerCaptionPause, BrokerFileNamePause, true);
                broker.OnOperationSelected += new EventHandler(pauseBroker_OnOperationSelected);
                return broker;
            }
        }
        /// <summary>
        /// Abort and step below are enabled only in DebugIdle.
        /// </summary>
        private OperationBroker2 createAbortBroker() {
            OperationBroker2 broker;
            if (editorState == ProgramEditorState.DebugIdle) {
                broker = new OperationBroker2( BrokerCaptionAbort, BrokerFileNameAbort, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionAbort, BrokerFileNameAbort, false);
            }
            broker.OnOperationSelected += new EventHandler(abortBroker_OnOperationSelected);
            return broker;
        }
        private OperationBroker2 createStepBroker() {
            OperationBroker2 broker;
            if (editorState == ProgramEditorState.DebugIdle) {
                broker = new OperationBroker2( BrokerCaptionStep, BrokerFileNameStep, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionStep, BrokerFileNameStep, false);
            }
            broker.OnOperationSelected += new EventHandler(stepBroker_OnOperationSelected);
            return broker;
        }
        /// <summary>
        /// Depends on the selection alone and not on the editor state: line mode with an executable
        /// selected component.
        /// </summary>
        private OperationBroker2 createBreakBroker() {
            OperationBroker2 broker;
            if (selectionType == SelectionType.Line && programSequence.SelectedComponent != null
                && programSequence.SelectedComponent.IsExecutable()) {
                broker = new OperationBroker2( BrokerCaptionBreak, BrokerFileNameBreak, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionBreak, BrokerFileNameBreak, false);
            }
            broker.OnOperationSelected += new EventHandler(breakBroker_OnOperationSelected);
            return broker;
        }
        /// <summary>
        /// Enabled only outside Editing, when debugging has set an IR whose pool can be inspected.
        /// </summary>
        private OperationBroker2 createInspectBroker() {
            OperationBroker2 broker;
            if (programEditorState != ProgramEditorState.Editing) {
                broker = new OperationBroker2( BrokerCaptionInspect, BrokerFileNameInspect, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionInspect, BrokerFileNameInspect, false);
            }
            broker.OnOperationSelected += new EventHandler(inspectorBroker_OnOperationSelected);
            return broker;
        }
        /// <summary>
        /// Enabled in every editor state.
        /// </summary>
        private OperationBroker2 createOutputTextBroker() {
            OperationBroker2 broker;
            if (programEditorState != ProgramEditorState.Editing) {
                broker = new OperationBroker2( BrokerCaptionOutputTextFile, BrokerFileNameOutputText, true);
            }
            else {
                broker = new OperationBroker2( BrokerCaptionOutputTextFile, BrokerFileNameOutputText, true);
            }
            broker.OnOperationSelected += new EventHandler(outputTextBroker_OnOperationSelected);
            return broker;
        }
        /// <summary>
        /// Comment out and uncomment are enabled only in Editing.
        /// </summary>
        private OperationBroker2 createCommentOutBroker() {
            OperationBroker2 broker;
            if (programEditorState != ProgramEditorState.Editing) {
                broker = new OperationBroker2(BrokerCaptionCommentOut, BrokerFileNameCommentOut, false);
            }
            else {
                broker = new OperationBroker2(BrokerCaptionCommentOut, BrokerFileNameCommentOut, true);
            }
            broker.OnOperationSelected += new EventHandler(commentOutBroker_OnOperationSelected);
            return broker;
        }
        private OperationBroker2 createUncommentBroker() {
            OperationBroker2 broker;
            if (programEditorState != ProgramEditorState.Editing) {
                broker = new OperationBroker2(BrokerCaptionUncomment, BrokerFileNameUncomment, false);
            }
            else {
                broker = new OperationBroker2(BrokerCaptionUncomment, BrokerFileNameUncomment, true);
            }
            broker.OnOperationSelected += new EventHandler(uncommentBroker_OnOperationSelected);
            return broker;
        }
        private OperationBroker2 createDummyBroker() {
            return new OperationBroker2( "", "Default.bmp", false);
        }
#endregion
              
        /// <summary>
        /// First fill of the browser: references and table are renewed, then every line is added.
        /// onListingUpdated below instead changes only the browser lines that differ.
        /// </summary>
        private void onListingCreated() {
            updateAutoRefs();
            rebuildListingTable();
            createListingBrowser();
        }
        private void onListingUpdated() {
            updateAutoRefs();
            rebuildListingTable();
            updateListingBrowser();
        }

#region methods of related to listing browser  

        private void createListingBrowser() {
            rebuildListingTable();
            updateListingBrowserOperationColumn();
            createListingBrowserListingColumn();
            updateListingBrowserListingSelection();
        }
        /// <summary>
        /// Keeps the scroll position by saving the top line index before the update and restoring
        /// it afterwards, with repainting switched off in between.
        /// </summary>
        private void updateListingBrowser() {
            

            // save previous top line index for the listing browser
            int topIndex = 0;
            topIndex = programEditorControl2.ListingBrowserTopLineIndex;

            // lock draw update from ListingBrowser
            SendMessage(programEditorControl2.Handle, WM_SETREDRAW, Win32False, 0);

            updateListingBrowserOperationColumn();
            updateListingBrowserListingColumn();
            updateListingBrowserListingSelection();
            
            // restore previous top line index for the listing browser
            programEditorControl2.ListingBrowserTopLineIndex = topIndex;

            // unlock draw update from ListingBrowser
            SendMessage(programEditorControl2.Handle, WM_SETREDRAW, Win32True, 0);
            programEditorControl2.Refresh();
        }
        /// <summary>
        /// Walks the components from Begin through GetNextComponentToScan until null, adding one
        /// entry per LineInfo. Components whose line info is null or empty add no lines, so the
        /// table can be shorter than the component chain.
        /// </summary>
        private void rebuildListingTable() {
            listingTable.Clear();
            if (programSequence != null) {
                for (IProgramComponent component = programSequence.Begin;
                     component != null;
                     component = component.GetNextComponentToScan( )) {
                    LineInfo[] lineInfoList = component.GetLineInfo( );
                    for (int j = 0; lineInfoList != null && j < lineInfoList.Length; j++) {
                        listingTable.Add(new ListingTableItem(component, lineInfoList[j]));
                    }
                }
            }
        }
        /// <summary>
        /// Clears every breakpoint mark and the IR marker, then sets them again from the table. The
        /// IR marker goes on the first line of the IR's component, or the last if it has several,
        /// and only in DebugIdle.
        /// </summary>
        private void updateListingBrowserOperationColumn() {
            programEditorControl2.ClearBreakPoints();
            programEditorControl2.CurrentIR = -1;
            for (int i = 0; i < listingTable.Count; i++) {
                ListingTableItem tableItem = (ListingTableItem )listingTable[i];
                LineInfo lineInfo = tableItem.LineInfo;
                IProgramComponent component = tableItem.Component;

                if (lineInfo.BreakPoint) {
                    programEditorControl2.SetBreakPoint(i);
                }

                if (programSequence.IR == component) {
                    if (editorState == ProgramEditorState.DebugIdle) {
                        programEditorControl2.CurrentIR = i;
                    }
                }
            }
        }
        /// <summary>
        /// Each line is its LineString indented by two spaces per Indent level, with "//" put in
        /// front when commented out. With Indent 3, "Next" becomes six spaces then "Next", or "//"
        /// plus that text.
        /// </summary>
        private void createListingBrowserListingColumn() {
            programEditorControl2.ListingBrowserBeginUpdate();

            int listingIndex = 0;
            int browserIndex = 0;
            while (listingIndex < listingTable.Count) {
                ListingTableItem tableItem = (ListingTableItem )listingTable[listingIndex];
                LineInfo lineInfo = tableItem.LineInfo;
                string lineInfoString = lineInfo.LineString;
                lineInfoString = lineInfoString.PadLeft(lineInfoString.Length + lineInfo.Indent * 2);
                
                if ( lineInfo.CommentOut == true ) {
                    lineInfoString = commentoutStatement + lineInfoString;
                }
                
                programEditorControl2.AddLine(lineInfoString);
                listingIndex++;
                browserIndex++;
            }

            programEditorControl2.ListingBrowserEndUpdate();
        }
        /// <summary>
        /// Brings the browser in line with the table one index at a time. On a mismatch a longer
        /// table inserts the new line, a shorter table removes the browser line and steps both
        /// indices back to compare the same position again, and equal counts replace the line.
        /// Browser A,B,C with table A,X,B,C inserts X at 1, after which B and C match; browser
        /// A,B,C with table A,C removes B and then matches C at index 1.
        /// </summary>
        private void updateListingBrowserListingColumn() {
            programEditorControl2.ListingBrowserBeginUpdate();

            int listingIndex = 0;
            int browserIndex = 0;
            while (listingIndex < listingTable.Count) {
                ListingTableItem tableItem = (ListingTableItem )listingTable[listingIndex];
                LineInfo lineInfo = tableItem.LineInfo;
                string lineInfoString = lineInfo.LineString;
                lineInfoString = lineInfoString.PadLeft(lineInfoString.Length + lineInfo.Indent * 2);
                if ( lineInfo.CommentOut == true ) {
                    lineInfoString = commentoutStatement + lineInfoString;
                }
                // Lines.Length is read again on each pass, so it reflects earlier inserts and
                // removals.
                if ( (browserIndex >= programEditorControl2.Lines.Length) || (lineInfoString != programEditorControl2.Lines[browserIndex]) ) {
                    if (listingTable.Count > programEditorControl2.Lines.Length) {
                        programEditorControl2.InsertLine(browserIndex, lineInfoString);
                    }
                    else if (listingTable.Count < programEditorControl2.Lines.Length) {
                        programEditorControl2.RemoveLine(browserIndex);
                        listingIndex--;
                        browserIndex--;
                    }
                    else {
                        programEditorControl2.RemoveLine(browserIndex);
                        programEditorControl2.InsertLine(browserIndex, lineInfoString);
                    }
                }
                listingIndex++;
                browserIndex++;
            }

            programEditorControl2.ListingBrowserEndUpdate();
        }

        /// <summary>
        /// Selects every browser line whose component reports itself selected, so all lines of a
        /// multi-line component are highlighted together. The view scrolls only when exactly one
        /// line is selected in line mode.
        /// </summary>
        private void updateListingBrowserListingSelection() {
            programEditorControl2.ClearLineSelections();
            ArrayList indexes = new ArrayList();
            for (int i = 0; i < listingTable.Count; i++) {
                ListingTableItem tableItem = (ListingTableItem )listingTable[i];
                if (tableItem.Component.IsSelected()) {
                    indexes.Add(i);
                }
            }
            programEditorControl2.AddSelectedLines((int[])indexes.ToArray(typeof(int)));
            if ( programEditorControl2.SelectionType == SelectionType.Line
                && programEditorControl2.SelectedLineCount == 1 ) {
                programEditorControl2.ScopeLine( programEditorControl2.SelectedLines[0]);
            }
        }
#endregion

#region Program Component Editors
        /// <summary>
        /// Registers the editors for the built-in statement kinds; plugin editors are added to the
        /// same set later.
        /// </summary>
        private void addBuiltinProgramComponentEditorProviders() {
            programComponentEditorProviderSet.Add( new LocalVariablesDefinitionSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new TrySubblockEditorProvider());
            programComponentEditorProviderSet.Add( new OnErrorSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new FinallySubblockEditorProvider());
            programComponentEditorProviderSet.Add( new EndTrySubblockEditorProvider());
            programComponentEditorProviderSet.Add( new IfSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new ElseIfSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new ElseSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new EndIfSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new LoopSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new EndLoopSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new ExitLoopLineEditorProvider());
            programComponentEditorProviderSet.Add( new ForSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new NextSubblockEditorProvider());
            programComponentEditorProviderSet.Add( new ExitForLineEditorProvider());
            programComponentEditorProviderSet.Add( new AssignLineEditorProvider());
            programComponentEditorProviderSet.Add( new CommentLineEditorProvider());
            programComponentEditorProviderSet.Add( new ErrorLineEditorProvider());
            programComponentEditorProviderSet.Add( new EndLineEditorProvider());
        }
#endregion

        /// <summary>
        /// The enable state is computed first. The target changes only when a visible selected
        /// component exists and differs, so with nothing selected the editor keeps its previous
        /// target but is disabled whenever no component is selected.
        /// </summary>
        private void updateComponentEditor() {
            IProgramComponent target = this.getVisibleSelectedComponent();
            this.updateComponentEditorEnable();
            if (target != null) {
                if (programEditorControl2.EditorTarget != target) {
                    programEditorControl2.EditorTarget = target;
                }
            }
        }

        /// <summary>
        /// Enabled only in Editing, in line mode, with at least one selected component.
        /// </summary>
        private void updateComponentEditorEnable() {
            if (editorState == ProgramEditorState.Editing
                && selectionType == SelectionType.Line
                && programSequence.SelectedComponentCount > 0) {
                programEditorControl2.ComponentEditorEnabled = true;
            }
            else {
                programEditorControl2.ComponentEditorEnabled = false;
            }
        }

        /// <summary>
        /// The browser selection is redrawn first because updateCandidateSelection reads
        /// SelectedLines. Candidates come before brokers because createInsertBroker reads the
        /// selector's enabled state and targets. All of it runs with repainting switched off.
        /// </summary>
        private void updateDisplay() {
            SendMessage(this.ProgramEditorControl.Handle, WM_SETREDRAW, Win32False, 0);

            updateListingBrowserListingSelection();
            updateCandidateSelection();
            updateOperationBrokers();
            updateComponentEditor();

            SendMessage(this.ProgramEditorControl.Handle, WM_SETREDRAW, Win32True, 0);
            programEditorControl2.Refresh();
        }

        /// <summary>
        /// Collects the sequence and every component reachable from Begin through
        /// GetNextComponentToScan, and passes them to the base class as its new reference set.
        /// </summary>
        private void updateAutoRefs() {
            ArrayList compList = new ArrayList();
            if (programSequence != null) {
                compList.Add(programSequence);
                for (IProgramComponent comp = programSequence.Begin; comp != null; comp = comp.GetNextComponentToScan( )) {
                    compList.Add(comp);
                }
            }
            object[] objs = new object[compList.Count];
            for (int i = 0; i < compList.Count; ++i) {
                objs[i] = compList[i];
            }
            base.RenewAutoRefs(objs);
        }

        //Nls message
        private static NlsMessage createMessage(string subkey) {
            // Wraps the key built by createMessageKey in an NlsMessage; its Value supplies the
            // text for the paste and pause dialogs.
            return new NlsMessage( createMessageKey( subkey));
        }
        //---------------------------------------------------------------
        //                   createMessageKey
        // 
        /// @brief Creates the key for the Nls message itemized in this class. The key is like this:
        ///             Agilent.BELDEREX.Scripting.Operation.ForceToPaste.NlsMessage
        /// 
        /// @param In: subkey The name that identifies the nls message.
        /// 
        /// @return: The Nls message key, or an empty string when subkey is null.
        //---------------------------------------------------------------
        private static string createMessageKey( string subkey) {
            string returnStr = String.Empty;
            if (subkey != null ) { 
                returnStr = typeof( ProgramEditor2).Namespace + Type.Delimiter + subkey 
                            + Type.Delimiter + typeof(NlsMessage).Name;
            }
            return returnStr;
        }
    }
}
