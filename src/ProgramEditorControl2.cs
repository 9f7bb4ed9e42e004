/*
 * Hosts a program editor made of four child controls: an operation button panel docked at the top,
 * and, inside a dockable auto-hide window bay, a candidate selector, a program listing browser and
 * a component editor, each on its own tab page. Most public members pass straight through to one
 * of these children, and the edit and debug menu requests raised by the operation panel and
 * component editor are raised again as this control's own events. The pane layout is read from an
 * EditorPreference when the bay first changes visibility, written into a new EditorPreference
 * during Dispose, and can be cleared and rebuilt by ResetWindowLayout. Links between panes are
 * stored as indexes into the bay's Panes list, with -1 for no link, and directions as 1 to 4 for
 * Top, Bottom, Left and Right. An editor state value switches the candidate selector and component
 * editor on or off, and a restartable one-shot timer signals a delayed focus event.
 */
namespace Agilent.BELDEREX.Scripting.Operation
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.BELDEREX.GuiModels;
    using Agilent.BELDEREX.Scripting.AutoHideWindow.Controls;
    using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

    /// <summary>
    /// Implements the editor, itemizing and messaging interfaces by delegation: the itemizer and
    /// messenger go to all four child controls, while listing, selection, breakpoint and scrolling
    /// calls go to the listing browser alone.
    /// </summary>
    public class ProgramEditorControl2 : UserControl, IProgramEditorControl, IItemizing, IMessaging
    {
        /// <summary>
        /// Backing delegate for EditMenuChangeRequest; it is invoked only from
        /// programComponentEditorVesselControl_EditMenuChangeRequest, so edit menu changes coming
        /// from the component editor reach outside subscribers through this field.
        /// </summary>
        private event EditMenuChangeRequestEventHandler editMenuChangeRequest;

        /// <summary>
        /// The default bay width equals the right edge of the default layout: tab page 1 spans 0 to
        /// 160, tab page 3 spans 160 to 400, and tab page 4, like the main pane, spans 400 to 400 +
        /// 0x21b (539) = 939, which is 0x3ab. Changing one of the left or width constants without
        /// the others leaves a gap or an overlap in the default layout.
        /// </summary>
        private const int DEFAULT_BAY_WIDTH = 0x3ab;

        /// <summary>
        /// Used together with DEFAULT_BAY_WIDTH only when the saved base size has a zero or
        /// negative width or height; it matches DEFAULT_PANE_HEIGHT, so the default panes span the
        /// full bay height.
        /// </summary>
        private const int DEFAULT_BAY_HEIGHT = 581;
        /// <summary>
        /// Every default pane starts at the top edge, so the default layout is one row of
        /// side-by-side panes.
        /// </summary>
        private const int DEFAULT_PANE_TOP = 0;
        private const int DEFAULT_PANE_HEIGHT = 581;
        private const int DEFAULT_PANE_TABPAGE1_LEFT = 0;
        /// <summary>
        /// Default box for the tab page 1 pane: left 0 and width 160, ending exactly where the tab
        /// page 3 default begins.
        /// </summary>
        private const int DEFAULT_PANE_TABPAGE1_WIDTH = 160;
        private const int DEFAULT_PANE_TABPAGE3_LEFT = 160;
        private const int DEFAULT_PANE_TABPAGE3_WIDTH = 240;
        /// <summary>
        /// Tab page 4 and the main pane share the same default box (left 400, width 0x21b); when
        /// there is no preference object at all, loadEditorLayout gives the main pane the tab page
        /// 4 constants directly.
        /// </summary>
        private const int DEFAULT_PANE_TABPAGE4_LEFT = 400;
        private const int DEFAULT_PANE_TABPAGE4_WIDTH = 0x21b;
        private const int DEFAULT_MAIN_PANE_LEFT = 400;
        private const int DEFAULT_MAIN_PANE_WIDTH = 0x21b;
        /// <summary>
        /// EditMenu #1:CopyLine Change Request
        /// </summary>
        public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
        {
            // These explicit accessors keep handlers in the private event field with
            // Delegate.Combine and Delegate.Remove. Combining with a null field yields the handler
            // itself, and removing a handler that is not registered leaves the field unchanged.
            add
            {
                this.editMenuChangeRequest =
                    (EditMenuChangeRequestEventHandler)Delegate.Combine(this.editMenuChangeRequest, value);
            }
            // Delegate.Remove drops the last matching registration, so a handler added twice must
            // be removed twice before it stops being called.
            remove
            {
                this.editMenuChangeRequest =
                    (EditMenuChangeRequestEventHandler)Delegate.Remove(this.editMenuChangeRequest, value);
            }
        }

        /// <summary>
        /// Backing field for EditMenuDefinitionChangeRequest, filled through the accessors below
        /// and invoked only by operationPanelControl_EditMenuDefinitionChangeRequest with the int
        /// array and menu definition it received.
        /// </summary>
        private event EditMenuDefinitionChangeRequestEventHandler editMenuDefinitionChangeRequest;
        /// <summary>
        /// Menu Definition Operation #1: DU Change Request
        /// EditMenuDefinition 
        /// </summary>
        public event EditMenuDefinitionChangeRequestEventHandler EditMenuDefinitionChangeRequest
        {
            add
            {
                this.editMenuDefinitionChangeRequest =
                    (EditMenuDefinitionChangeRequestEventHandler)Delegate.Combine(
                    this.editMenuDefinitionChangeRequest,
                    value);
            }
            remove
            {
                this.editMenuDefinitionChangeRequest =
                    (EditMenuDefinitionChangeRequestEventHandler)Delegate.Remove(
                    this.editMenuDefinitionChangeRequest,
                    value);
            }
        }

        /// <summary>
        /// The private field keeps the long LineOrBlock name while the public event below is named
        /// EditMenuDefinitionLBSelectionChangeRequest; both refer to the same handler list, which
        /// is invoked with a line-or-block string, an enable flag and the menu definition.
        /// </summary>
        private event EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler
            editMenuDefinitionLineOrBlockSelectionChangeRequest;
        /// <summary>
        /// Menu Definition Operation #2: Line or Block Selection Change Request
        /// EditMenuDefinition 
        /// </summary>
        public event EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler
            EditMenuDefinitionLBSelectionChangeRequest
        {
            add
            {
                this.editMenuDefinitionLineOrBlockSelectionChangeRequest =
                    (EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler)
                        Delegate.Combine(this.editMenuDefinitionLineOrBlockSelectionChangeRequest, value);
            }
            remove
            {
                this.editMenuDefinitionLineOrBlockSelectionChangeRequest =
                    (EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler)
                        Delegate.Remove(this.editMenuDefinitionLineOrBlockSelectionChangeRequest, value);
            }
        }

        /// <summary>
        /// Same pattern as the other definition requests: the operation panel's insert request
        /// arrives in operationPanelControl_EditMenuDefinitionInsertChangeRequest and is raised
        /// again through this field with its enable flag unchanged.
        /// </summary>
        private event EditMenuDefinitionInsertChangeRequestEventHandler editMenuDefinitionInsertChangeRequest;
        /// <summary>
        /// Menu Definition Operation #3: Insert Change Request
        /// EditMenuDefinition 
        /// </summary>
        public event EditMenuDefinitionInsertChangeRequestEventHandler EditMenuDefinitionInsertChangeRequest
        {
            add
            {
                this.editMenuDefinitionInsertChangeRequest =
                    (EditMenuDefinitionInsertChangeRequestEventHandler)Delegate.Combine(
                    this.editMenuDefinitionInsertChangeRequest,
                    value);
            }
            remove
            {
                this.editMenuDefinitionInsertChangeRequest =
                    (EditMenuDefinitionInsertChangeRequestEventHandler)Delegate.Remove(
                    this.editMenuDefinitionInsertChangeRequest,
                    value);
            }
        }

        /// <summary>
        /// Delete, copy, cut and paste requests below follow the insert pattern exactly, each with
        /// a bool enable flag and the IEditMenuDefinition passed through from the operation panel.
        /// </summary>
        private event EditMenuDefinitionDeleteChangeRequestEventHandler editMenuDefinitionDeleteChangeRequest;
        /// <summary>
        /// Menu Definition Operation #4: Delete Change Request
        /// EditMenuDefinition 
        /// </summary>
        public event EditMenuDefinitionDeleteChangeRequestEventHandler EditMenuDefinitionDeleteChangeRequest
        {
            add
            {
                this.editMenuDefinitionDeleteChangeRequest =
                    (EditMenuDefinitionDeleteChangeRequestEventHandler)Delegate.Combine(
                    this.editMenuDefinitionDeleteChangeRequest,
                    value);
            }
            remove
            {
                this.editMenuDefinitionDeleteChangeRequest =
                    (EditMenuDefinitionDeleteChangeRequestEventHandler)Delegate.Remove(
                    this.editMenuDefinitionDeleteChangeRequest,
                    value);
            }
        }

        private event EditMenuDefinitionCopyChangeRequestEventHandler editMenuDefinitionCopyChangeRequest;
        /// <summary>
        /// Menu Definition Operation #5: Copy Change Request
        /// EditMenuDefinition 
        /// </summary>
        public event EditMenuDefinitionCopyChangeRequestEventHandler EditMenuDefinitionCopyChangeRequest
        {
            add
            {
                this.editMenuDefinitionCopyChangeRequest =
                    (EditMenuDefinitionCopyChangeRequestEventHandler)Delegate.Combine(
                    this.editMenuDefinitionCopyChangeRequest,
                    value);
            }
            remove
            {
                this.editMenuDefinitionCopyChangeRequest =
                    (EditMenuDefinitionCopyChangeRequestEventHandler)Delegate.Remove(
                    this.editMenuDefinitionCopyChangeRequest,
                    value);
            }
        }

        private event EditMenuDefinitionCutChangeRequestEventHandler editMenuDefinitionCutChangeRequest;
        /// <summary>
        /// Menu Definition Operation #7: Cut Change Request
        /// EditMenuDefinition 
        /// </summary>
        public event EditMenuDefinitionCutChangeRequestEventHandler EditMenuDefinitionCutChangeRequest
        {
            add
            {
                this.editMenuDefinitionCutChangeRequest =
                    (EditMenuDefinitionCutChangeRequestEventHandler)Delegate.Combine(
                    this.editMenuDefinitionCutChangeRequest,
                    value);
            }
            remove
            {
                this.editMenuDefinitionCutChangeRequest =
                    (EditMenuDefinitionCutChangeRequestEventHandler)Delegate.Remove(
                    this.editMenuDefinitionCutChangeRequest,
                    value);
            }
        }

        private event EditMenuDefinitionPasteChangeRequestEventHandler editMenuDefinitionPasteChangeRequest;
        /// <summary>
        /// Menu Definition Operation #8: Paste Change Request
        /// EditMenuDefinition 
        /// </summary>
        public event EditMenuDefinitionPasteChangeRequestEventHandler EditMenuDefinitionPasteChangeRequest
        {
            add
            {
                this.editMenuDefinitionPasteChangeRequest =
                    (EditMenuDefinitionPasteChangeRequestEventHandler)Delegate.Combine(
                    this.editMenuDefinitionPasteChangeRequest,
                    value);
            }
            remove
            {
                this.editMenuDefinitionPasteChangeRequest =
                    (EditMenuDefinitionPasteChangeRequestEventHandler)Delegate.Remove(
                    this.editMenuDefinitionPasteChangeRequest,
                    value);
            }
        }

        /// <summary>
        /// The debug menu definition request carries an int array with the IDebugMenuCallbacks,
        /// unlike the per-button debug events below, which carry a bool enable flag.
        /// </summary>
        private event DebugMenuDefinitionChangeRequestEventHandler debugMenuDefinitionChangeRequest;
        /// <summary>
        /// Debug menu definition Change Request
        /// DebugMenu 
        /// </summary>
        public event DebugMenuDefinitionChangeRequestEventHandler DebugMenuDefinitionChangeRequest
        {
            add
            {
                this.debugMenuDefinitionChangeRequest =
                    (DebugMenuDefinitionChangeRequestEventHandler)Delegate.Combine(
                    this.debugMenuDefinitionChangeRequest,
                    value);
            }
            remove
            {
                this.debugMenuDefinitionChangeRequest =
                    (DebugMenuDefinitionChangeRequestEventHandler)Delegate.Remove(
                    this.debugMenuDefinitionChangeRequest,
                    value);
            }
        }

        /// <summary>
        /// Each per-button debug event (Run, Pause, Abort, Step, Break, Inspect) carries a bool and
        /// the same IDebugMenuCallbacks type, and each is fed by its own handler on
        /// operationPanelControl that the constructor wires.
        /// </summary>
        private event DebugMenuDefinitionRunChangeRequestEventHandler debugMenuDefinitionRunChangeRequest;
        /// <summary>
        /// Run button on/off Change Request
        /// DebugMenuDefinition 
        /// </summary>
        public event DebugMenuDefinitionRunChangeRequestEventHandler DebugMenuDefinitionRunChangeRequest
        {
            add
            {
                this.debugMenuDefinitionRunChangeRequest =
                    (DebugMenuDefinitionRunChangeRequestEventHandler)Delegate.Combine(
                    this.debugMenuDefinitionRunChangeRequest,
                    value);
            }
            remove
            {
                this.debugMenuDefinitionRunChangeRequest =
                    (DebugMenuDefinitionRunChangeRequestEventHandler)Delegate.Remove(
                    this.debugMenuDefinitionRunChangeRequest,
                    value);
            }
        }

        private event DebugMenuDefinitionPauseChangeRequestEventHandler debugMenuDefinitionPauseChangeRequest;
        /// <summary>
        /// Pause button on/off Change Request
        /// DebugMenuDefinition 
        /// </summary>
        public event DebugMenuDefinitionPauseChangeRequestEventHandler DebugMenuDefinitionPauseChangeRequest
        {
            add
            {
                this.debugMenuDefinitionPauseChangeRequest =
                    (DebugMenuDefinitionPauseChangeRequestEventHandler)Delegate.Combine(
                    this.debugMenuDefinitionPauseChangeRequest,
                    value);
            }
            remove
            {
                this.debugMenuDefinitionPauseChangeRequest =
                    (DebugMenuDefinitionPauseChangeRequestEventHandler)Delegate.Remove(
                    this.debugMenuDefinitionPauseChangeRequest,
                    value);
            }
        }

        private event DebugMenuDefinitionAbortChangeRequestEventHandler debugMenuDefinitionAbortChangeRequest;
        /// <summary>
        /// Abort button on/off Change Request
        /// DebugMenuDefinition 
        /// </summary>
        public event DebugMenuDefinitionAbortChangeRequestEventHandler DebugMenuDefinitionAbortChangeRequest
        {
            add
            {
                this.debugMenuDefinitionAbortChangeRequest =
                    (DebugMenuDefinitionAbortChangeRequestEventHandler)Delegate.Combine(
                    this.debugMenuDefinitionAbortChangeRequest,
                    value);
            }
            remove
            {
                this.debugMenuDefinitionAbortChangeRequest =
                    (DebugMenuDefinitionAbortChangeRequestEventHandler)Delegate.Remove(
                    this.debugMenuDefinitionAbortChangeRequest,
                    value);
            }
        }

        private event DebugMenuDefinitionStepChangeRequestEventHandler debugMenuDefinitionStepChangeRequest;
        /// <summary>
        /// StepOver button on/off Change Request
        /// DebugMenuDefinition 
        /// </summary>
        public event DebugMenuDefinitionStepChangeRequestEventHandler DebugMenuDefinitionStepChangeRequest
        {
            add
            {
                this.debugMenuDefinitionStepChangeRequest =
                    (DebugMenuDefinitionStepChangeRequestEventHandler)Delegate.Combine(
                    this.debugMenuDefinitionStepChangeRequest,
                    value);
            }
            remove
            {
                this.debugMenuDefinitionStepChangeRequest =
                    (DebugMenuDefinitionStepChangeRequestEventHandler)Delegate.Remove(
                    this.debugMenuDefinitionStepChangeRequest,
                    value);
            }
        }

        private event DebugMenuDefinitionBreakChangeRequestEventHandler debugMenuDefinitionBreakChangeRequest;
        /// <summary>
        /// Break button on/off Change Request
        /// DebugMenuDefinition 
        /// </summary>
        public event DebugMenuDefinitionBreakChangeRequestEventHandler DebugMenuDefinitionBreakChangeRequest
        {
            add
            {
                this.debugMenuDefinitionBreakChangeRequest =
                    (DebugMenuDefinitionBreakChangeRequestEventHandler)Delegate.Combine(
                    this.debugMenuDefinitionBreakChangeRequest,
                    value);
            }
            remove
            {
                this.debugMenuDefinitionBreakChangeRequest =
                    (DebugMenuDefinitionBreakChangeRequestEventHandler)Delegate.Remove(
                    this.debugMenuDefinitionBreakChangeRequest,
                    value);
            }
        }

        private event DebugMenuDefinitionInspectChangeRequestEventHandler debugMenuDefinitionInspectChangeRequest;
        /// <summary>
        /// inspect button on/off Change Request
        /// DebugMenuDefinition 
        /// </summary>
        public event DebugMenuDefinitionInspectChangeRequestEventHandler DebugMenuDefinitionInspectChangeRequest
        {
            add
            {
                this.debugMenuDefinitionInspectChangeRequest =
                    (DebugMenuDefinitionInspectChangeRequestEventHandler)Delegate.Combine(
                    this.debugMenuDefinitionInspectChangeRequest,
                    value);
            }
            remove
            {
                this.debugMenuDefinitionInspectChangeRequest =
                    (DebugMenuDefinitionInspectChangeRequestEventHandler)Delegate.Remove(
                    this.debugMenuDefinitionInspectChangeRequest,
                    value);
            }
        }

        /// <summary>
        /// Shared layout store: the constructor creates it before InitializeComponent,
        /// setAutoHideWindowPane and loadEditorLayout read it, resetEditorLayout clears and records
        /// it, and Dispose replaces it with a new instance that it fills and records.
        /// </summary>
        private Agilent.BELDEREX.Profile.EditorPreference userPreference;

        /// <summary>
        /// Captures the current pane arrangement into a new EditorPreference and records it before
        /// base.Dispose releases the child controls, because the bay, its panes and the tab pages
        /// must still be readable while the values are collected.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A new instance is filled instead of the one read at startup; fields this method does
            // not assign, such as Tab2's geometry or a direction that matches none of the four
            // switch cases, keep whatever the new instance starts with.
            this.UserPreference = new Agilent.BELDEREX.Profile.EditorPreference();
            // The bay's own size and location and a copy of the main pane's box are stored under
            // EditorMainWindow; loadEditorLayout reads BaseSize for the bay, and falls back to
            // MainPaneSize and MainPaneLocation when the main pane ends up without tab pages.
            this.UserPreference.PreferenceData.General.EditorMainWindow.BaseSize.Width = this.autoHideWindowBay1.Width;
            this.UserPreference.PreferenceData.General.EditorMainWindow.BaseSize.Height = this.autoHideWindowBay1.Height;
            this.UserPreference.PreferenceData.General.EditorMainWindow.Location.X = this.autoHideWindowBay1.Left;
            this.UserPreference.PreferenceData.General.EditorMainWindow.Location.Y = this.autoHideWindowBay1.Top;
            this.UserPreference.PreferenceData.General.EditorMainWindow.MainPaneSize.Width = this.autoHideWindowBay1.MainPane.Width;
            this.UserPreference.PreferenceData.General.EditorMainWindow.MainPaneSize.Height = this.autoHideWindowBay1.MainPane.Height;
            this.UserPreference.PreferenceData.General.EditorMainWindow.MainPaneLocation.X = this.autoHideWindowBay1.MainPane.Left;
            this.UserPreference.PreferenceData.General.EditorMainWindow.MainPaneLocation.Y = this.autoHideWindowBay1.MainPane.Top;
            // Every pane link starts as -1, meaning no pane; the scans below overwrite it only
            // when a matching pane is found, so a tab page that is in no pane keeps -1 for
            // ParentIndex and both dock links.
            this.UserPreference.PreferenceData.General.Tab1.ParentIndex = -1;
            this.UserPreference.PreferenceData.General.Tab2.ParentIndex = -1;
            this.UserPreference.PreferenceData.General.Tab3.ParentIndex = -1;
            this.UserPreference.PreferenceData.General.Tab4.ParentIndex = -1;
            this.UserPreference.PreferenceData.General.MainPane.ParentIndex = -1;
            this.UserPreference.PreferenceData.General.Tab1.DockPaneBottom = -1;
            this.UserPreference.PreferenceData.General.Tab1.DockPaneRight = -1;
            this.UserPreference.PreferenceData.General.Tab2.DockPaneBottom = -1;
            this.UserPreference.PreferenceData.General.Tab2.DockPaneRight = -1;
            this.UserPreference.PreferenceData.General.Tab3.DockPaneBottom = -1;
            this.UserPreference.PreferenceData.General.Tab3.DockPaneRight = -1;
            this.UserPreference.PreferenceData.General.Tab4.DockPaneBottom = -1;
            this.UserPreference.PreferenceData.General.Tab4.DockPaneRight = -1;
            this.UserPreference.PreferenceData.General.MainPane.DockPaneBottom = -1;
            this.UserPreference.PreferenceData.General.MainPane.DockPaneRight = -1;

            // Each pane is visited once; its position i in Panes becomes the PanelIndex of each
            // fixed tab page found in it, and setAutoHideWindowPane later uses that index to put
            // the tab page back into the pane at the same position.
            for (int i = 0; i < this.autoHideWindowBay1.Panes.Count; i++)
            {
                AutoHideWindowPane pane = this.autoHideWindowBay1.Panes[i];
                // The main pane gets its own entry in addition to the tab page entries below,
                // because loadEditorLayout restores its geometry and links separately after the
                // other panes.
                if (this.autoHideWindowBay1.MainPane == pane)
                {
                    // Links to other panes are saved as positions in Panes rather than as objects.
                    // Example: with Panes holding [MainPane, A, B] and MainPane.DockPaneRight
                    // being B, the scan sets MainPane.DockPaneRight to 2; a link to a pane that is
                    // not in Panes stays -1.
                    for (int k = 0; k < this.autoHideWindowBay1.Panes.Count; k++)
                    {
                        if (this.autoHideWindowBay1.MainPane.DockRoot == this.autoHideWindowBay1.Panes[k])
                            this.UserPreference.PreferenceData.General.MainPane.ParentIndex = k;
                        if (this.autoHideWindowBay1.MainPane.DockPaneBottom == this.autoHideWindowBay1.Panes[k])
                            this.UserPreference.PreferenceData.General.MainPane.DockPaneBottom = k;
                        if (this.autoHideWindowBay1.MainPane.DockPaneRight == this.autoHideWindowBay1.Panes[k])
                            this.UserPreference.PreferenceData.General.MainPane.DockPaneRight = k;
                    }
                    this.UserPreference.PreferenceData.General.MainPane.PanelIndex = i;
                    this.UserPreference.PreferenceData.General.MainPane.IsMainPane = true;
                    // The main pane entry always saves Pin as false and IsMainPane as true; the
                    // tab page entries below derive Pin from the pane's hide status instead.
                    this.UserPreference.PreferenceData.General.MainPane.Pin = false;
                    // Directions are saved as numbers, Top 1, Bottom 2, Left 3 and Right 4:
                    // DockDire comes from the position the bay reports for hiding the pane,
                    // DockRootDirection from the pane's side relative to its dock root.
                    // setAutoHideWindowPane and loadEditorLayout map these numbers back in the
                    // same way.
                    switch (this.autoHideWindowBay1.GetHidePostion(pane))
                    {
                        case AutoHideWindowDirection.Top:
                            this.UserPreference.PreferenceData.General.MainPane.DockDire = 1;
                            break;
                        case AutoHideWindowDirection.Bottom:
                            this.UserPreference.PreferenceData.General.MainPane.DockDire = 2;
                            break;
                        case AutoHideWindowDirection.Left:
                            this.UserPreference.PreferenceData.General.MainPane.DockDire = 3;
                            break;
                        case AutoHideWindowDirection.Right:
                            this.UserPreference.PreferenceData.General.MainPane.DockDire = 4;
                            break;
                    }
                    switch (pane.DockRootDirection)
                    {
                        case AutoHideWindowDirection.Top:
                            this.UserPreference.PreferenceData.General.MainPane.DockRootDirection = 1;
                            break;
                        case AutoHideWindowDirection.Bottom:
                            this.UserPreference.PreferenceData.General.MainPane.DockRootDirection = 2;
                            break;
                        case AutoHideWindowDirection.Left:
                            this.UserPreference.PreferenceData.General.MainPane.DockRootDirection = 3;
                            break;
                        case AutoHideWindowDirection.Right:
                            this.UserPreference.PreferenceData.General.MainPane.DockRootDirection = 4;
                            break;
                    }
                    // This box is saved under MainPane, separate from the EditorMainWindow copy
                    // written above; loadEditorLayout applies this one when all four of its values
                    // are zero or more.
                    this.UserPreference.PreferenceData.General.MainPane.Location.X = pane.Left;
                    this.UserPreference.PreferenceData.General.MainPane.Location.Y = pane.Top;
                    this.UserPreference.PreferenceData.General.MainPane.Size.Height = pane.Height;
                    this.UserPreference.PreferenceData.General.MainPane.Size.Width = pane.Width;
                }

                // Tab pages are matched by Name against the three fixed pages; a pane holding
                // several of them writes an entry for each, all with the same pane index, geometry
                // and links. Because the main pane is also in Panes, tab pages inside it are
                // recorded here too, with IsMainPane true.
                for (int j = 0; j < pane.TabPages.Count; j++)
                {
                    if (pane.TabPages[j].Name == this.autoHideWindowTabPage4.Name)
                    {
                        // Same index scan as for the main pane, but starting from this pane's
                        // DockRoot, DockPaneBottom and DockPaneRight.
                        for (int k = 0; k < this.autoHideWindowBay1.Panes.Count; k++)
                        {
                            if (pane.DockRoot == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab4.ParentIndex = k;
                            if (pane.DockPaneBottom == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab4.DockPaneBottom = k;
                            if (pane.DockPaneRight == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab4.DockPaneRight = k;
                        }
                        this.UserPreference.PreferenceData.General.Tab4.PanelIndex = i;
                        // IsMainPane compares pane names, so it is true for a tab page sitting in
                        // the main pane; setAutoHideWindowPane then adds that page straight to the
                        // main pane instead of to Panes[PanelIndex].
                        this.UserPreference.PreferenceData.General.Tab4.IsMainPane =
                            (pane.Name == this.autoHideWindowBay1.MainPane.Name);
                        // Pin is true only while the pane is shown; any other hide status saves
                        // false, and loadEditorLayout then hides the pane holding this tab page to
                        // a corner.
                        this.UserPreference.PreferenceData.General.Tab4.Pin =
                            (pane.HideStatus == AutoHideWindowHideStatus.Show);
                        switch (this.autoHideWindowBay1.GetHidePostion(pane))
                        {
                            case AutoHideWindowDirection.Top:
                                this.UserPreference.PreferenceData.General.Tab4.DockDire = 1;
                                break;
                            case AutoHideWindowDirection.Bottom:
                                this.UserPreference.PreferenceData.General.Tab4.DockDire = 2;
                                break;
                            case AutoHideWindowDirection.Left:
                                this.UserPreference.PreferenceData.General.Tab4.DockDire = 3;
                                break;
                            case AutoHideWindowDirection.Right:
                                this.UserPreference.PreferenceData.General.Tab4.DockDire = 4;
                                break;
                        }
                        switch (pane.DockRootDirection)
                        {
                            case AutoHideWindowDirection.Top:
                                this.UserPreference.PreferenceData.General.Tab4.DockRootDirection = 1;
                                break;
                            case AutoHideWindowDirection.Bottom:
                                this.UserPreference.PreferenceData.General.Tab4.DockRootDirection = 2;
                                break;
                            case AutoHideWindowDirection.Left:
                                this.UserPreference.PreferenceData.General.Tab4.DockRootDirection = 3;
                                break;
                            case AutoHideWindowDirection.Right:
                                this.UserPreference.PreferenceData.General.Tab4.DockRootDirection = 4;
                                break;
                        }
                        this.UserPreference.PreferenceData.General.Tab4.Location.X = pane.Left;
                        this.UserPreference.PreferenceData.General.Tab4.Location.Y = pane.Top;
                        this.UserPreference.PreferenceData.General.Tab4.Size.Height = pane.Height;
                        this.UserPreference.PreferenceData.General.Tab4.Size.Width = pane.Width;
                    }
                    else if (pane.TabPages[j].Name == this.autoHideWindowTabPage1.Name)
                    {
                        // Tab page 1 entry, filled with the same index scan, Pin and direction
                        // rules as the tab page 4 entry above.
                        for (int k = 0; k < this.autoHideWindowBay1.Panes.Count; k++)
                        {
                            if (pane.DockRoot == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab1.ParentIndex = k;
                            if (pane.DockPaneBottom == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab1.DockPaneBottom = k;
                            if (pane.DockPaneRight == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab1.DockPaneRight = k;
                        }
                        this.UserPreference.PreferenceData.General.Tab1.PanelIndex = i;
                        this.UserPreference.PreferenceData.General.Tab1.IsMainPane =
                            (pane.Name == this.autoHideWindowBay1.MainPane.Name);
                        this.UserPreference.PreferenceData.General.Tab1.Pin =
                            (pane.HideStatus == AutoHideWindowHideStatus.Show);
                        switch (this.autoHideWindowBay1.GetHidePostion(pane))
                        {
                            case AutoHideWindowDirection.Top:
                                this.UserPreference.PreferenceData.General.Tab1.DockDire = 1;
                                break;
                            case AutoHideWindowDirection.Bottom:
                                this.UserPreference.PreferenceData.General.Tab1.DockDire = 2;
                                break;
                            case AutoHideWindowDirection.Left:
                                this.UserPreference.PreferenceData.General.Tab1.DockDire = 3;
                                break;
                            case AutoHideWindowDirection.Right:
                                this.UserPreference.PreferenceData.General.Tab1.DockDire = 4;
                                break;
                        }
                        switch (pane.DockRootDirection)
                        {
                            case AutoHideWindowDirection.Top:
                                this.UserPreference.PreferenceData.General.Tab1.DockRootDirection = 1;
                                break;
                            case AutoHideWindowDirection.Bottom:
                                this.UserPreference.PreferenceData.General.Tab1.DockRootDirection = 2;
                                break;
                            case AutoHideWindowDirection.Left:
                                this.UserPreference.PreferenceData.General.Tab1.DockRootDirection = 3;
                                break;
                            case AutoHideWindowDirection.Right:
                                this.UserPreference.PreferenceData.General.Tab1.DockRootDirection = 4;
                                break;
                        }
                        this.UserPreference.PreferenceData.General.Tab1.Location.X = pane.Left;
                        this.UserPreference.PreferenceData.General.Tab1.Location.Y = pane.Top;
                        this.UserPreference.PreferenceData.General.Tab1.Size.Height = pane.Height;
                        this.UserPreference.PreferenceData.General.Tab1.Size.Width = pane.Width;
                    }
                    else if (pane.TabPages[j].Name == this.autoHideWindowTabPage3.Name)
                    {
                        // Tab page 3 entry, filled the same way as the two entries above.
                        for (int k = 0; k < this.autoHideWindowBay1.Panes.Count; k++)
                        {
                            if (pane.DockRoot == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab3.ParentIndex = k;
                            if (pane.DockPaneBottom == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab3.DockPaneBottom = k;
                            if (pane.DockPaneRight == this.autoHideWindowBay1.Panes[k])
                                this.UserPreference.PreferenceData.General.Tab3.DockPaneRight = k;
                        }
                        this.UserPreference.PreferenceData.General.Tab3.PanelIndex = i;
                        this.UserPreference.PreferenceData.General.Tab3.IsMainPane =
                            (pane.Name == this.autoHideWindowBay1.MainPane.Name);
                        this.UserPreference.PreferenceData.General.Tab3.Pin =
                            (pane.HideStatus == AutoHideWindowHideStatus.Show);
                        switch (this.autoHideWindowBay1.GetHidePostion(pane))
                        {
                            case AutoHideWindowDirection.Top:
                                this.UserPreference.PreferenceData.General.Tab3.DockDire = 1;
                                break;
                            case AutoHideWindowDirection.Bottom:
                                this.UserPreference.PreferenceData.General.Tab3.DockDire = 2;
                                break;
                            case AutoHideWindowDirection.Left:
                                this.UserPreference.PreferenceData.General.Tab3.DockDire = 3;
                                break;
                            case AutoHideWindowDirection.Right:
                                this.UserPreference.PreferenceData.General.Tab3.DockDire = 4;
                                break;
                        }
                        switch (pane.DockRootDirection)
                        {
                            case AutoHideWindowDirection.Top:
                                this.UserPreference.PreferenceData.General.Tab3.DockRootDirection = 1;
                                break;
                            case AutoHideWindowDirection.Bottom:
                                this.UserPreference.PreferenceData.General.Tab3.DockRootDirection = 2;
                                break;
                            case AutoHideWindowDirection.Left:
                                this.UserPreference.PreferenceData.General.Tab3.DockRootDirection = 3;
                                break;
                            case AutoHideWindowDirection.Right:
                                this.UserPreference.PreferenceData.General.Tab3.DockRootDirection = 4;
                                break;
                        }
                        this.UserPreference.PreferenceData.General.Tab3.Location.X = pane.Left;
                        this.UserPreference.PreferenceData.General.Tab3.Location.Y = pane.Top;
                        this.UserPreference.PreferenceData.General.Tab3.Size.Height = pane.Height;
                        this.UserPreference.PreferenceData.General.Tab3.Size.Width = pane.Width;
                    }
                }
            }
            // Record stores the filled preference so a later ProgramEditorControl2 can restore
            // this layout; every value was read from live controls above, which is why all of this
            // runs before base.Dispose.
            this.UserPreference.Record();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Order matters here: UserPreference is created before InitializeComponent because
        /// InitializeComponent calls setAutoHideWindowPane, which places the tab pages from the
        /// preference and uses a fixed default arrangement only when it is null. Child events are
        /// hooked after InitializeComponent, once the children exist, and the saved pane geometry
        /// is applied later, on the bay's first VisibleChanged.
        /// </summary>
        public ProgramEditorControl2()
        {
            this.UserPreference = new Agilent.BELDEREX.Profile.EditorPreference();
            this.InitializeComponent();

            // Each edit and debug menu request of the operation panel is routed to a private
            // handler that raises it again through the matching event of this control, so outside
            // code subscribes here instead of on the operation panel.
            this.operationPanelControl.EditMenuDefinitionChangeRequest +=
                new EditMenuDefinitionChangeRequestEventHandler(this.operationPanelControl_EditMenuDefinitionChangeRequest);
            this.operationPanelControl.EditMenuDefinitionLBSelectionChangeRequest +=
                new EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler(
                this.operationPanelControl_EditMenuDefinitionLBSelectionChangeRequest);
            this.operationPanelControl.EditMenuDefinitionInsertChangeRequest +=
                new EditMenuDefinitionInsertChangeRequestEventHandler(
                this.operationPanelControl_EditMenuDefinitionInsertChangeRequest);
            this.operationPanelControl.EditMenuDefinitionDeleteChangeRequest +=
                new EditMenuDefinitionDeleteChangeRequestEventHandler(
                this.operationPanelControl_EditMenuDefinitionDeleteChangeRequest);
            this.operationPanelControl.EditMenuDefinitionCopyChangeRequest +=
                new EditMenuDefinitionCopyChangeRequestEventHandler(
                this.operationPanelControl_EditMenuDefinitionCopyChangeRequest);
            this.operationPanelControl.EditMenuDefinitionCutChangeRequest +=
                new EditMenuDefinitionCutChangeRequestEventHandler(this.operationPanelControl_EditMenuDefinitionCutChangeRequest);
            this.operationPanelControl.EditMenuDefinitionPasteChangeRequest +=
                new EditMenuDefinitionPasteChangeRequestEventHandler(
                this.operationPanelControl_EditMenuDefinitionPasteChangeRequest);
            this.operationPanelControl.DebugMenuDefinitionChangeRequest +=
                new DebugMenuDefinitionChangeRequestEventHandler(this.operationPanelControl_DebugMenuDefinitionChangeRequest);
            this.operationPanelControl.DebugMenuDefinitionRunChangeRequest +=
                new DebugMenuDefinitionRunChangeRequestEventHandler(this.operationPanelControl_DebugMenuDefinitionRunChangeRequest);
            this.operationPanelControl.DebugMenuDefinitionPauseChangeRequest +=
                new DebugMenuDefinitionPauseChangeRequestEventHandler(
                this.operationPanelControl_DebugMenuDefinitionPauseChangeRequest);
            this.operationPanelControl.DebugMenuDefinitionAbortChangeRequest +=
                new DebugMenuDefinitionAbortChangeRequestEventHandler(
                this.operationPanelControl_DebugMenuDefinitionAbortChangeRequest);
            this.operationPanelControl.DebugMenuDefinitionStepChangeRequest +=
                new DebugMenuDefinitionStepChangeRequestEventHandler(
                this.operationPanelControl_DebugMenuDefinitionStepChangeRequest);
            this.operationPanelControl.DebugMenuDefinitionBreakChangeRequest +=
                new DebugMenuDefinitionBreakChangeRequestEventHandler(
                this.operationPanelControl_DebugMenuDefinitionBreakChangeRequest);
            this.operationPanelControl.DebugMenuDefinitionInspectChangeRequest +=
                new DebugMenuDefinitionInspectChangeRequestEventHandler(
                this.operationPanelControl_DebugMenuDefinitionInspectChangeRequest);
            // The component editor's own edit menu request is forwarded the same way, through
            // EditMenuChangeRequest.
            this.programComponentEditorVesselControl.EditMenuChangeRequest +=
                new EditMenuChangeRequestEventHandler(this.programComponentEditorVesselControl_EditMenuChangeRequest);
            // Resize, EditorComponentChange and ClientSizeChanged of the component editor all go
            // to one handler, which sizes tab page 4's client area and scroll minimum to the
            // component editor's current size.
            this.programComponentEditorVesselControl.Resize +=
                new EventHandler(this.programComponentEditorVesselControl_Resize);
            this.programComponentEditorVesselControl.EditorComponentChange +=
                new EventHandler(this.programComponentEditorVesselControl_Resize);
            this.programComponentEditorVesselControl.ClientSizeChanged +=
                new EventHandler(this.programComponentEditorVesselControl_Resize);
            // Pane create, dock and merge events of the whole bay and of the main pane all call
            // panDockOrCreate, which applies the component editor's size to tab page 4 again after
            // the pane arrangement has changed.
            this.autoHideWindowBay1.AfterCreatePaneAll +=
                new ChangedPaneCompositionEventHandler(this.panDockOrCreate);
            this.autoHideWindowBay1.AfterDockedPaneAll +=
                new ChangedPaneCompositionEventHandler(this.panDockOrCreate);
            this.autoHideWindowBay1.AfterMergedPaneAll +=
                new ChangedPaneCompositionEventHandler(this.panDockOrCreate);
            this.autoHideWindowBay1.BeforeCloseTabPageAll +=
                new BeforeCloseTabPageEventHandler(this.autoHideWindowBay1_BeforeCloseTabPageAll);
            // TabIndexChanged of the main pane triggers the same tab page 4 resize through
            // mainPane_controlAdded.
            this.autoHideWindowBay1.MainPane.TabIndexChanged +=
                new EventHandler(this.mainPane_controlAdded);
            this.autoHideWindowBay1.MainPane.AfterCreatePane +=
                new ChangedPaneCompositionEventHandler(this.panDockOrCreate);
            this.autoHideWindowBay1.MainPane.AfterDockedPane +=
                new ChangedPaneCompositionEventHandler(this.panDockOrCreate);
            this.autoHideWindowBay1.MainPane.AfterMergedPane +=
                new ChangedPaneCompositionEventHandler(this.panDockOrCreate);

            // A single PauseDialog is built here and reused by every ShowPauseDialog call.
            this.pauseDialog = new PauseDialog();
            // The focus delay timer works as a one-shot: StartFocusDelayTimer restarts it and
            // focusDelayTimer_Tick stops it on its first tick, 400 ms after the last start.
            this.focusDelayTimer = new Timer();
            this.focusDelayTimer.Interval = 400;
            this.focusDelayTimer.Tick +=
                new EventHandler(this.focusDelayTimer_Tick);

            // The control starts in the Editing state, so the candidate selector and the component
            // editor begin enabled.
            this.editorState = ProgramEditorState.Editing;
            this.applyEditorState();

            // The flag makes the layout restore in autoHideWindowBay1_VisibleChanged run only
            // once, however many times the bay's visibility changes afterwards.
            this.firstVisibleFlg = false;
            this.autoHideWindowBay1.VisibleChanged += new EventHandler(autoHideWindowBay1_VisibleChanged);
        }

        // the three tab pages are fixed: a closed page is kept for ResetWindowLayout
        private void autoHideWindowBay1_BeforeCloseTabPageAll(object sender, BeforeCloseTabPageEventArgs e)
        {
            // Every entry of DisposePages is set to false, which keeps the page objects alive when
            // their pane closes, so clearPanes and setAutoHideWindowPane can place the same three
            // instances into panes again.
            for (int i = 0; i < e.DisposePages.Length; i++)
                e.DisposePages[i] = false;
        }

        private void autoHideWindowBay1_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.firstVisibleFlg)
            {
                this.listingBrowserControl.ScopeLine(2);
                loadEditorLayout();
                this.firstVisibleFlg = true;
            }
        }

        /// <summary>
        /// Applies saved geometry to the panes that setAutoHideWindowPane has already filled with
        /// tab pages, in this order: bay size, hiding of unpinned tab pages, each pane's box and
        /// dock links, then the main pane. With no preference object it falls back to fixed default
        /// boxes for every pane.
        /// </summary>
        private void loadEditorLayout()
        {
            if (this.UserPreference != null)
            {
                // The saved base size is used only when both width and height are positive;
                // otherwise the bay gets the default 939 by 581. Example: a saved size of 0 by 600
                // fails the test and yields the default.
                if ((this.UserPreference.PreferenceData.General.EditorMainWindow.BaseSize.Width > 0) && (this.UserPreference.PreferenceData.General.EditorMainWindow.BaseSize.Height > 0))
                {
                    this.autoHideWindowBay1.Width = this.UserPreference.PreferenceData.General.EditorMainWindow.BaseSize.Width;
                    this.autoHideWindowBay1.Height = this.UserPreference.PreferenceData.General.EditorMainWindow.BaseSize.Height;
                }
                else
                {
                    this.autoHideWindowBay1.Width = DEFAULT_BAY_WIDTH;
                    this.autoHideWindowBay1.Height = DEFAULT_BAY_HEIGHT;
                }
                // Every pane is made a child of the bay before its geometry is set, so the Left
                // and Top values assigned below are relative to the bay.
                for (int j = 0; j < this.autoHideWindowBay1.Panes.Count; j++)
                    this.autoHideWindowBay1.Panes[j].Parent = this.autoHideWindowBay1;
                // A tab page saved with Pin false has its pane hidden to a corner. The nested
                // loops stop at the first pane containing the page, so only that pane is hidden;
                // hideFlg carries the stop out of the outer loop, because the inner break only
                // ends the tab page scan.
                if (!this.UserPreference.PreferenceData.General.Tab1.Pin)
                {
                    bool hideFlg = false;
                    for (int i = 0; i < this.autoHideWindowBay1.Panes.Count; i++)
                    {
                        for (int j = 0; j < this.autoHideWindowBay1.Panes[i].TabPages.Count; j++)
                        {
                            if (this.autoHideWindowBay1.Panes[i].TabPages[j].Name == this.autoHideWindowTabPage1.Name)
                            {
                                this.autoHideWindowBay1.Panes[i].DockParentBay.
                                    HidePaneToCorner(this.autoHideWindowBay1.Panes[i]);
                                hideFlg = true;
                                break;
                            }
                        }
                        if (hideFlg)
                            break;
                    }
                }
                // Same corner hiding for tab page 3 when it was not pinned.
                if (!this.UserPreference.PreferenceData.General.Tab3.Pin)
                {
                    bool hideFlg = false;
                    for (int i = 0; i < this.autoHideWindowBay1.Panes.Count; i++)
                    {
                        for (int j = 0; j < this.autoHideWindowBay1.Panes[i].TabPages.Count; j++)
                        {
                            if (this.autoHideWindowBay1.Panes[i].TabPages[j].Name == this.autoHideWindowTabPage3.Name)
                            {
                                this.autoHideWindowBay1.Panes[i].DockParentBay.
                                    HidePaneToCorner(this.autoHideWindowBay1.Panes[i]);
                                hideFlg = true;
                                break;
                            }
                        }
                        if (hideFlg)
                            break;
                    }
                }
                // Same corner hiding for tab page 4; since Dispose saves Pin from the hide status,
                // a page whose pane was shown at dispose time stays visible here.
                if (!this.UserPreference.PreferenceData.General.Tab4.Pin)
                {
                    bool hideFlg = false;
                    for (int i = 0; i < this.autoHideWindowBay1.Panes.Count; i++)
                    {
                        for (int j = 0; j < this.autoHideWindowBay1.Panes[i].TabPages.Count; j++)
                        {
                            if (this.autoHideWindowBay1.Panes[i].TabPages[j].Name == this.autoHideWindowTabPage4.Name)
                            {
                                this.autoHideWindowBay1.Panes[i].DockParentBay.
                                    HidePaneToCorner(this.autoHideWindowBay1.Panes[i]);
                                hideFlg = true;
                                break;
                            }
                        }
                        if (hideFlg)
                            break;
                    }
                }
                // Each pane's changes are grouped between BeginUpdate and EndUpdate(false). A
                // pane's geometry comes from the entry of whichever fixed tab page it holds; if it
                // holds more than one, the entry matched last in TabPages order is the one left in
                // place, and a pane holding none of them is left unchanged.
                for (int i = 0; i < this.autoHideWindowBay1.Panes.Count; i++)
                {
                    this.autoHideWindowBay1.Panes[i].BeginUpdate();
                    for (int j = 0; j < this.autoHideWindowBay1.Panes[i].TabPages.Count; j++)
                    {
                        if (this.autoHideWindowBay1.Panes[i].TabPages[j].Name == this.autoHideWindowTabPage4.Name)
                        {
                            // The saved box is used only when X, Y, height and width are all zero
                            // or more; a negative value in any one of them sends the pane to its
                            // default box, and then its dock links are not touched.
                            if (this.UserPreference.PreferenceData.General.Tab4.Location.X >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab4.Location.Y >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab4.Size.Height >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab4.Size.Width >= 0
                                )
                            {
                                this.autoHideWindowBay1.Panes[i].Left =
                                    this.UserPreference.PreferenceData.General.Tab4.Location.X;
                                this.autoHideWindowBay1.Panes[i].Top =
                                    this.UserPreference.PreferenceData.General.Tab4.Location.Y;
                                this.autoHideWindowBay1.Panes[i].Height =
                                    this.UserPreference.PreferenceData.General.Tab4.Size.Height;
                                this.autoHideWindowBay1.Panes[i].Width =
                                    this.UserPreference.PreferenceData.General.Tab4.Size.Width;
                                // The saved root direction maps 1 to Top, 2 to Bottom, 3 to Left
                                // and 4 to Right, the numbering Dispose writes; any other number
                                // is read as Left.
                                AutoHideWindowDirection direction;
                                switch (this.UserPreference.PreferenceData.General.Tab4.DockRootDirection)
                                {
                                    case 1:
                                        direction = AutoHideWindowDirection.Top;
                                        break;
                                    case 2:
                                        direction = AutoHideWindowDirection.Bottom;
                                        break;
                                    case 3:
                                        direction = AutoHideWindowDirection.Left;
                                        break;
                                    case 4:
                                        direction = AutoHideWindowDirection.Right;
                                        break;
                                    default:
                                        direction = AutoHideWindowDirection.Left;
                                        break;
                                }
                                // A saved ParentIndex is used directly as an index into Panes, so
                                // it must be below the current Panes count. -1 means the pane had
                                // no dock root: the root is cleared and the pane becomes the bay's
                                // TopLeftPane, so when several panes have no root the last one
                                // handled keeps that role.
                                if (this.UserPreference.PreferenceData.General.Tab4.ParentIndex != -1)
                                {
                                    this.autoHideWindowBay1.Panes[i].DockRoot =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.Tab4.ParentIndex];
                                    this.autoHideWindowBay1.Panes[i].DockRootDirection = direction;
                                }
                                else
                                {
                                    this.autoHideWindowBay1.Panes[i].DockRoot = null;
                                    this.autoHideWindowBay1.TopLeftPane = this.autoHideWindowBay1.Panes[i];
                                }
                                // Bottom and right neighbours follow the same rule: a stored index
                                // selects Panes[index], and -1 clears the link.
                                if (this.UserPreference.PreferenceData.General.Tab4.DockPaneBottom != -1)
                                    this.autoHideWindowBay1.Panes[i].DockPaneBottom =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.Tab4.DockPaneBottom];
                                else
                                    this.autoHideWindowBay1.Panes[i].DockPaneBottom = null;
                                if (this.UserPreference.PreferenceData.General.Tab4.DockPaneRight != -1)
                                    this.autoHideWindowBay1.Panes[i].DockPaneRight =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.
                                            Tab4.DockPaneRight];
                                else
                                    this.autoHideWindowBay1.Panes[i].DockPaneRight = null;
                            }
                            else
                            {
                                // Default box for the tab page 4 pane: left 400, top 0, 581 high
                                // and 0x21b wide, reaching the right edge of the default bay.
                                this.autoHideWindowBay1.Panes[i].Left = DEFAULT_PANE_TABPAGE4_LEFT;
                                this.autoHideWindowBay1.Panes[i].Top = DEFAULT_PANE_TOP;
                                this.autoHideWindowBay1.Panes[i].Height = DEFAULT_PANE_HEIGHT;
                                this.autoHideWindowBay1.Panes[i].Width = DEFAULT_PANE_TABPAGE4_WIDTH;
                            }
                        }
                        else if (this.autoHideWindowBay1.Panes[i].TabPages[j].Name ==
                            this.autoHideWindowTabPage1.Name)
                        {
                            // Tab page 1 entry, applied with the same validity test, direction
                            // mapping and index rules as tab page 4 above.
                            if (this.UserPreference.PreferenceData.General.Tab1.Location.X >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab1.Location.Y >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab1.Size.Height >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab1.Size.Width >= 0
                                )
                            {
                                this.autoHideWindowBay1.Panes[i].Left =
                                    this.UserPreference.PreferenceData.General.Tab1.Location.X;
                                this.autoHideWindowBay1.Panes[i].Top =
                                    this.UserPreference.PreferenceData.General.Tab1.Location.Y;
                                this.autoHideWindowBay1.Panes[i].Height =
                                    this.UserPreference.PreferenceData.General.Tab1.Size.Height;
                                this.autoHideWindowBay1.Panes[i].Width =
                                    this.UserPreference.PreferenceData.General.Tab1.Size.Width;
                                AutoHideWindowDirection direction;
                                switch (this.UserPreference.PreferenceData.General.Tab1.DockRootDirection)
                                {
                                    case 1:
                                        direction = AutoHideWindowDirection.Top;
                                        break;
                                    case 2:
                                        direction = AutoHideWindowDirection.Bottom;
                                        break;
                                    case 3:
                                        direction = AutoHideWindowDirection.Left;
                                        break;
                                    case 4:
                                        direction = AutoHideWindowDirection.Right;
                                        break;
                                    default:
                                        direction = AutoHideWindowDirection.Left;
                                        break;
                                }
                                if (this.UserPreference.PreferenceData.General.Tab1.ParentIndex != -1)
                                {
                                    this.autoHideWindowBay1.Panes[i].DockRoot =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.Tab1.ParentIndex];
                                    this.autoHideWindowBay1.Panes[i].DockRootDirection = direction;
                                }
                                else
                                {
                                    this.autoHideWindowBay1.Panes[i].DockRoot = null;
                                    this.autoHideWindowBay1.TopLeftPane = this.autoHideWindowBay1.Panes[i];
                                }
                                if (this.UserPreference.PreferenceData.General.Tab1.DockPaneBottom != -1)
                                    this.autoHideWindowBay1.Panes[i].DockPaneBottom =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.Tab1.DockPaneBottom];
                                else
                                    this.autoHideWindowBay1.Panes[i].DockPaneBottom = null;
                                if (this.UserPreference.PreferenceData.General.Tab1.DockPaneRight != -1)
                                    this.autoHideWindowBay1.Panes[i].DockPaneRight =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.
                                            Tab1.DockPaneRight];
                                else
                                    this.autoHideWindowBay1.Panes[i].DockPaneRight = null;
                            }
                            else
                            {
                                // Default tab page 1 box: left 0, width 160, full default height.
                                this.autoHideWindowBay1.Panes[i].Left = DEFAULT_PANE_TABPAGE1_LEFT;
                                this.autoHideWindowBay1.Panes[i].Top = DEFAULT_PANE_TOP;
                                this.autoHideWindowBay1.Panes[i].Height = DEFAULT_PANE_HEIGHT;
                                this.autoHideWindowBay1.Panes[i].Width = DEFAULT_PANE_TABPAGE1_WIDTH;
                            }
                        }
                        else if (this.autoHideWindowBay1.Panes[i].TabPages[j].Name ==
                            this.autoHideWindowTabPage3.Name)
                        {
                            // Tab page 3 entry, applied with the same rules once more.
                            if (this.UserPreference.PreferenceData.General.Tab3.Location.X >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab3.Location.Y >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab3.Size.Height >= 0 &&
                                this.UserPreference.PreferenceData.General.Tab3.Size.Width >= 0
                                )
                            {
                                this.autoHideWindowBay1.Panes[i].Left =
                                    this.UserPreference.PreferenceData.General.Tab3.Location.X;
                                this.autoHideWindowBay1.Panes[i].Top =
                                    this.UserPreference.PreferenceData.General.Tab3.Location.Y;
                                this.autoHideWindowBay1.Panes[i].Height =
                                    this.UserPreference.PreferenceData.General.Tab3.Size.Height;
                                this.autoHideWindowBay1.Panes[i].Width =
                                    this.UserPreference.PreferenceData.General.Tab3.Size.Width;
                                AutoHideWindowDirection direction;
                                switch (this.UserPreference.PreferenceData.General.Tab3.DockRootDirection)
                                {
                                    case 1:
                                        direction = AutoHideWindowDirection.Top;
                                        break;
                                    case 2:
                                        direction = AutoHideWindowDirection.Bottom;
                                        break;
                                    case 3:
                                        direction = AutoHideWindowDirection.Left;
                                        break;
                                    case 4:
                                        direction = AutoHideWindowDirection.Right;
                                        break;
                                    default:
                                        direction = AutoHideWindowDirection.Left;
                                        break;
                                }
                                if (this.UserPreference.PreferenceData.General.Tab3.ParentIndex != -1)
                                {
                                    this.autoHideWindowBay1.Panes[i].DockRoot =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.Tab3.ParentIndex];
                                    this.autoHideWindowBay1.Panes[i].DockRootDirection = direction;
                                }
                                else
                                {
                                    this.autoHideWindowBay1.Panes[i].DockRoot = null;
                                    this.autoHideWindowBay1.TopLeftPane = this.autoHideWindowBay1.Panes[i];
                                }
                                if (this.UserPreference.PreferenceData.General.Tab3.DockPaneBottom != -1)
                                    this.autoHideWindowBay1.Panes[i].DockPaneBottom =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.Tab3.DockPaneBottom];
                                else
                                    this.autoHideWindowBay1.Panes[i].DockPaneBottom = null;
                                if (this.UserPreference.PreferenceData.General.Tab3.DockPaneRight != -1)
                                    this.autoHideWindowBay1.Panes[i].DockPaneRight =
                                        this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.
                                            Tab3.DockPaneRight];
                                else
                                    this.autoHideWindowBay1.Panes[i].DockPaneRight = null;
                            }
                            else
                            {
                                // Default tab page 3 box: left 160 and width 240, directly right
                                // of the tab page 1 default and ending at 400, where tab page 4
                                // begins.
                                this.autoHideWindowBay1.Panes[i].Left = DEFAULT_PANE_TABPAGE3_LEFT;
                                this.autoHideWindowBay1.Panes[i].Top = DEFAULT_PANE_TOP;
                                this.autoHideWindowBay1.Panes[i].Height = DEFAULT_PANE_HEIGHT;
                                this.autoHideWindowBay1.Panes[i].Width = DEFAULT_PANE_TABPAGE3_WIDTH;
                            }
                        }
                    }
                    this.autoHideWindowBay1.Panes[i].EndUpdate(false);
                }
                // The main pane gets its own saved box and links after the loop, so these values
                // replace whatever the loop set when the main pane held one of the fixed tab
                // pages.
                if (this.UserPreference.PreferenceData.General.MainPane.Location.X >= 0 &&
                    this.UserPreference.PreferenceData.General.MainPane.Location.Y >= 0 &&
                    this.UserPreference.PreferenceData.General.MainPane.Size.Height >= 0 &&
                    this.UserPreference.PreferenceData.General.MainPane.Size.Width >= 0
                    )
                {
                    this.autoHideWindowBay1.MainPane.Left = this.UserPreference.PreferenceData.General.MainPane.Location.X;
                    this.autoHideWindowBay1.MainPane.Top = this.UserPreference.PreferenceData.General.MainPane.Location.Y;
                    this.autoHideWindowBay1.MainPane.Height = this.UserPreference.PreferenceData.General.MainPane.Size.Height;
                    this.autoHideWindowBay1.MainPane.Width = this.UserPreference.PreferenceData.General.MainPane.Size.Width;
                    AutoHideWindowDirection direction;
                    switch (this.UserPreference.PreferenceData.General.MainPane.DockRootDirection)
                    {
                        case 1:
                            direction = AutoHideWindowDirection.Top;
                            break;
                        case 2:
                            direction = AutoHideWindowDirection.Bottom;
                            break;
                        case 3:
                            direction = AutoHideWindowDirection.Left;
                            break;
                        case 4:
                            direction = AutoHideWindowDirection.Right;
                            break;
                        default:
                            direction = AutoHideWindowDirection.Left;
                            break;
                    }
                    // A main pane without a saved root becomes the TopLeftPane, taking that role
                    // over from any pane given it in the loop.
                    if (this.UserPreference.PreferenceData.General.MainPane.ParentIndex != -1)
                    {
                        this.autoHideWindowBay1.MainPane.DockRoot =
                            this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.MainPane.ParentIndex];
                        this.autoHideWindowBay1.MainPane.DockRootDirection = direction;
                    }
                    else
                    {
                        this.autoHideWindowBay1.MainPane.DockRoot = null;
                        this.autoHideWindowBay1.TopLeftPane = this.autoHideWindowBay1.MainPane;
                    }
                    if (this.UserPreference.PreferenceData.General.MainPane.DockPaneBottom != -1)
                        this.autoHideWindowBay1.MainPane.DockPaneBottom =
                            this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.MainPane.DockPaneBottom];
                    else
                        this.autoHideWindowBay1.MainPane.DockPaneBottom = null;
                    if (this.UserPreference.PreferenceData.General.MainPane.DockPaneRight != -1)
                        this.autoHideWindowBay1.MainPane.DockPaneRight =
                            this.autoHideWindowBay1.Panes[this.UserPreference.PreferenceData.General.MainPane.DockPaneRight];
                    else
                        this.autoHideWindowBay1.MainPane.DockPaneRight = null;
                }
                else
                {
                    this.autoHideWindowBay1.MainPane.Left = DEFAULT_MAIN_PANE_LEFT;
                    this.autoHideWindowBay1.MainPane.Top = DEFAULT_PANE_TOP;
                    this.autoHideWindowBay1.MainPane.Height = DEFAULT_PANE_HEIGHT;
                    this.autoHideWindowBay1.MainPane.Width = DEFAULT_MAIN_PANE_WIDTH;
                }
                // When no tab page ended up in the main pane, its box is taken from the
                // EditorMainWindow copy saved by Dispose, replacing what was just applied; these
                // values are not checked for negatives.
                if (this.autoHideWindowBay1.MainPane.TabPages.Count == 0)
                {
                    this.autoHideWindowBay1.MainPane.Width = this.UserPreference.PreferenceData.General.EditorMainWindow.MainPaneSize.Width;
                    this.autoHideWindowBay1.MainPane.Height = this.UserPreference.PreferenceData.General.EditorMainWindow.MainPaneSize.Height;
                    this.autoHideWindowBay1.MainPane.Left = this.UserPreference.PreferenceData.General.EditorMainWindow.MainPaneLocation.X;
                    this.autoHideWindowBay1.MainPane.Top = this.UserPreference.PreferenceData.General.EditorMainWindow.MainPaneLocation.Y;
                }
            }
            else
            {
                // Without a preference object the bay grows by one pixel in each direction instead
                // of taking a saved size.
                this.autoHideWindowBay1.Width += 1;
                this.autoHideWindowBay1.Height += 1;

                for (int i = 0; i < this.autoHideWindowBay1.Panes.Count; i++)
                {
                    this.autoHideWindowBay1.Panes[i].Parent = this.autoHideWindowBay1;
                    this.autoHideWindowBay1.Panes[i].BeginUpdate();
                    // Here a pane is matched by its first child control only, so every pane must
                    // have at least one child; its default box depends on which fixed tab page
                    // that child is.
                    if (this.autoHideWindowBay1.Panes[i].Controls[0].Name == autoHideWindowTabPage4.Name)
                    {
                        this.autoHideWindowBay1.Panes[i].Left = DEFAULT_PANE_TABPAGE4_LEFT;
                        this.autoHideWindowBay1.Panes[i].Top = DEFAULT_PANE_TOP;
                        this.autoHideWindowBay1.Panes[i].Height = DEFAULT_PANE_HEIGHT;
                        this.autoHideWindowBay1.Panes[i].Width = DEFAULT_PANE_TABPAGE4_WIDTH;
                    }
                    else if (this.autoHideWindowBay1.Panes[i].Controls[0].Name == this.autoHideWindowTabPage1.Name)
                    {
                        this.autoHideWindowBay1.Panes[i].Left = DEFAULT_PANE_TABPAGE1_LEFT;
                        this.autoHideWindowBay1.Panes[i].Top = DEFAULT_PANE_TOP;
                        this.autoHideWindowBay1.Panes[i].Height = DEFAULT_PANE_HEIGHT;
                        this.autoHideWindowBay1.Panes[i].Width = DEFAULT_PANE_TABPAGE1_WIDTH;
                    }
                    else if (this.autoHideWindowBay1.Panes[i].Controls[0].Name == this.autoHideWindowTabPage3.Name)
                    {
                        this.autoHideWindowBay1.Panes[i].Left = DEFAULT_PANE_TABPAGE3_LEFT;
                        this.autoHideWindowBay1.Panes[i].Top = DEFAULT_PANE_TOP;
                        this.autoHideWindowBay1.Panes[i].Height = DEFAULT_PANE_HEIGHT;
                        this.autoHideWindowBay1.Panes[i].Width = DEFAULT_PANE_TABPAGE3_WIDTH;
                    }
                    // The main pane receives the tab page 4 default box, assigned on every pass of
                    // the loop with the same values.
                    this.autoHideWindowBay1.MainPane.Left = DEFAULT_PANE_TABPAGE4_LEFT;
                    this.autoHideWindowBay1.MainPane.Top = DEFAULT_PANE_TOP;
                    this.autoHideWindowBay1.MainPane.Height = DEFAULT_PANE_HEIGHT;
                    this.autoHideWindowBay1.MainPane.Width = DEFAULT_PANE_TABPAGE4_WIDTH;
                    this.autoHideWindowBay1.Panes[i].EndUpdate(false);
                }
            }
        }

        /// <summary>
        /// Public entry point for going back to the layout a cleared preference produces; the
        /// cleared preference is recorded before the panes are rebuilt.
        /// </summary>
        public void ResetWindowLayout()
        {
            this.resetEditorLayout();
        }

        /// <summary>
        /// Order matters: the preference is cleared and recorded first, so the rebuild reads
        /// cleared values; clearPanes then detaches the three tab pages and drops every pane except
        /// the main pane, setAutoHideWindowPane puts the pages back by their cleared PanelIndex and
        /// IsMainPane, loadEditorLayout applies the cleared geometry, and Refresh repaints.
        /// </summary>
        private void resetEditorLayout()
        {
            // Clear is called without a null check, so UserPreference must be set when a reset is
            // requested.
            this.UserPreference.Clear();
            // EditorMainWindowFixedLayout is set to false after Clear and before Record, so that
            // value is stored whatever Clear leaves in it.
            this.UserPreference.PreferenceData.General.EditorMainWindow.EditorMainWindowFixedLayout = false;
            this.UserPreference.Record();

            clearPanes();
            this.setAutoHideWindowPane();
            loadEditorLayout();
            this.Refresh();
        }

        /// <summary>
        /// For each fixed tab page, its containing pane gives it up and that pane is removed from
        /// the bay unless it is the main pane, which must stay. A page whose parent is not an
        /// AutoHideWindowPane is left where it is.
        /// </summary>
        private void clearPanes()
        {
            AutoHideWindowPane pane = this.autoHideWindowTabPage1.Parent as AutoHideWindowPane;
            if (pane != null)
                pane.Remove(this.autoHideWindowTabPage1);
            if (pane != null && pane != this.autoHideWindowBay1.MainPane)
                this.autoHideWindowBay1.Remove(pane);
            pane = this.autoHideWindowTabPage3.Parent as AutoHideWindowPane;
            if (pane != null)
                pane.Remove(this.autoHideWindowTabPage3);
            if (pane != null && pane != this.autoHideWindowBay1.MainPane)
                this.autoHideWindowBay1.Remove(pane);
            pane = this.autoHideWindowTabPage4.Parent as AutoHideWindowPane;
            if (pane != null)
                pane.Remove(this.autoHideWindowTabPage4);
            if (pane != null && pane != this.autoHideWindowBay1.MainPane)
                this.autoHideWindowBay1.Remove(pane);
            // The main pane's links are cleared and it becomes TopLeftPane, so it is the only root
            // before the tab pages are placed again.
            this.autoHideWindowBay1.MainPane.DockPaneBottom = null;
            this.autoHideWindowBay1.MainPane.DockPaneRight = null;
            this.autoHideWindowBay1.MainPane.DockRoot = null;
            this.autoHideWindowBay1.TopLeftPane = this.autoHideWindowBay1.MainPane;
            // Remaining non-main panes are removed from the highest index down, so a removal never
            // shifts a pane that has not been visited yet.
            for (int i = this.autoHideWindowBay1.Panes.Count - 1; i >= 0; i--)
                if (this.autoHideWindowBay1.Panes[i] != this.autoHideWindowBay1.MainPane)
                    this.autoHideWindowBay1.Remove(this.autoHideWindowBay1.Panes[i]);
        }

        /// <summary>
        /// Public so the host can read or replace the preference. setAutoHideWindowPane and
        /// loadEditorLayout check it for null and use fixed defaults then; Dispose assigns a new
        /// instance before using it.
        /// </summary>
        public Agilent.BELDEREX.Profile.EditorPreference UserPreference
        {
            get { return this.userPreference; }
            set { this.userPreference = value; }
        }

        /// <summary>
        /// Raises the component editor's edit menu request again with the same list and menu; with
        /// no subscriber the request is dropped.
        /// </summary>
        private void programComponentEditorVesselControl_EditMenuChangeRequest(int[] list, IEditMenu menu)
        {
            if (this.editMenuChangeRequest != null)
            {
                this.editMenuChangeRequest(list, menu);
            }
        }

        /// <summary>
        /// Callers pass the component editor's width and height, so tab page 4's client size and
        /// its minimum auto-scroll size both follow the editor, then this control is invalidated to
        /// repaint.
        /// </summary>
        private void adjustAutoHideWindowTabPage4Client(int width, int height)
        {
            this.autoHideWindowTabPage4.ClientSize = new Size(width, height);
            this.autoHideWindowTabPage4.AutoScrollMinSize = new Size(width, height);
            this.Invalidate();
        }

        /// <summary>
        /// The sender is the component editor for all three events wired to this handler, so its
        /// current width and height become tab page 4's client size.
        /// </summary>
        private void programComponentEditorVesselControl_Resize(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            this.adjustAutoHideWindowTabPage4Client(control.Width, control.Height);
        }

        /// <summary>
        /// After a pane is created, docked or merged, tab page 4 may sit in another pane; this
        /// applies the component editor's current size to it again, ignoring the event arguments.
        /// </summary>
        private void panDockOrCreate(object sender, ChangedPaneCompositionEventArgs e)
        {
            this.adjustAutoHideWindowTabPage4Client(
                this.programComponentEditorVesselControl.Width,
                this.programComponentEditorVesselControl.Height);
        }

        /// <summary>
        /// Hooked to the main pane's TabIndexChanged; like panDockOrCreate, it applies the
        /// component editor's size to tab page 4 again.
        /// </summary>
        private void mainPane_controlAdded(object sender, EventArgs e)
        {
            this.adjustAutoHideWindowTabPage4Client(
                this.programComponentEditorVesselControl.Width,
                this.programComponentEditorVesselControl.Height);
        }

        /// <summary>
        /// Forwarders from the operation panel: each checks its backing field for null and, when
        /// there are subscribers, invokes them with the arguments unchanged; with none the request
        /// is dropped. This one carries the Inspect button's enable flag.
        /// </summary>
        private void operationPanelControl_DebugMenuDefinitionInspectChangeRequest(bool enable,
            IDebugMenuCallbacks menu)
        {
            if (this.debugMenuDefinitionInspectChangeRequest != null)
            {
                this.debugMenuDefinitionInspectChangeRequest(enable, menu);
            }
        }

        /// <summary>
        /// Break button flag, forwarded the same way.
        /// </summary>
        private void operationPanelControl_DebugMenuDefinitionBreakChangeRequest(bool enable,
            IDebugMenuCallbacks menu)
        {
            if (this.debugMenuDefinitionBreakChangeRequest != null)
            {
                this.debugMenuDefinitionBreakChangeRequest(enable, menu);
            }
        }

        private void operationPanelControl_DebugMenuDefinitionStepChangeRequest(bool enable, IDebugMenuCallbacks menu)
        {
            if (this.debugMenuDefinitionStepChangeRequest != null)
            {
                this.debugMenuDefinitionStepChangeRequest(enable, menu);
            }
        }

        /// <summary>
        /// Abort button flag, forwarded the same way; the Step, Pause and Run forwarders around it
        /// differ only in their event field.
        /// </summary>
        private void operationPanelControl_DebugMenuDefinitionAbortChangeRequest(bool enable, IDebugMenuCallbacks menu)
        {
            if (this.debugMenuDefinitionAbortChangeRequest != null)
            {
                this.debugMenuDefinitionAbortChangeRequest(enable, menu);
            }
        }

        private void operationPanelControl_DebugMenuDefinitionPauseChangeRequest(bool enable,
            IDebugMenuCallbacks menu)
        {
            if (this.debugMenuDefinitionPauseChangeRequest != null)
            {
                this.debugMenuDefinitionPauseChangeRequest(enable, menu);
            }
        }

        private void operationPanelControl_DebugMenuDefinitionRunChangeRequest(bool enable, IDebugMenuCallbacks menu)
        {
            if (this.debugMenuDefinitionRunChangeRequest != null)
            {
                this.debugMenuDefinitionRunChangeRequest(enable, menu);
            }
        }

        /// <summary>
        /// Unlike the per-button forwarders, this one passes an int array with the debug callbacks.
        /// </summary>
        private void operationPanelControl_DebugMenuDefinitionChangeRequest(int[] list, IDebugMenuCallbacks menu)
        {
            if (this.debugMenuDefinitionChangeRequest != null)
            {
                this.debugMenuDefinitionChangeRequest(list, menu);
            }
        }

        /// <summary>
        /// Paste, cut, copy, delete and insert forwarders all pass a bool enable flag with the
        /// IEditMenuDefinition, each through its own event field.
        /// </summary>
        private void operationPanelControl_EditMenuDefinitionPasteChangeRequest(bool enable, IEditMenuDefinition menu)
        {
            if (this.editMenuDefinitionPasteChangeRequest != null)
            {
                this.editMenuDefinitionPasteChangeRequest(enable, menu);
            }
        }

        private void operationPanelControl_EditMenuDefinitionCutChangeRequest(bool enable, IEditMenuDefinition menu)
        {
            if (this.editMenuDefinitionCutChangeRequest != null)
            {
                this.editMenuDefinitionCutChangeRequest(enable, menu);
            }
        }

        private void operationPanelControl_EditMenuDefinitionCopyChangeRequest(bool enable, IEditMenuDefinition menu)
        {
            if (this.editMenuDefinitionCopyChangeRequest != null)
            {
                this.editMenuDefinitionCopyChangeRequest(enable, menu);
            }
        }

        private void operationPanelControl_EditMenuDefinitionDeleteChangeRequest(bool enable, IEditMenuDefinition menu)
        {
            if (this.editMenuDefinitionDeleteChangeRequest != null)
            {
                this.editMenuDefinitionDeleteChangeRequest(enable, menu);
            }
        }

        private void operationPanelControl_EditMenuDefinitionInsertChangeRequest(bool enable, IEditMenuDefinition menu)
        {
            if (this.editMenuDefinitionInsertChangeRequest != null)
            {
                this.editMenuDefinitionInsertChangeRequest(enable, menu);
            }
        }

        /// <summary>
        /// Passes the line-or-block string through unchanged together with the enable flag and menu
        /// definition.
        /// </summary>
        private void operationPanelControl_EditMenuDefinitionLBSelectionChangeRequest(string lineorBlock,
            bool enable, IEditMenuDefinition menu)
        {
            if (this.editMenuDefinitionLineOrBlockSelectionChangeRequest != null)
            {
                this.editMenuDefinitionLineOrBlockSelectionChangeRequest(lineorBlock, enable, menu);
            }
        }

        /// <summary>
        /// The general edit menu definition request carries an int array, like the general debug
        /// request above.
        /// </summary>
        private void operationPanelControl_EditMenuDefinitionChangeRequest(int[] list, IEditMenuDefinition menu)
        {
            if (this.editMenuDefinitionChangeRequest != null)
            {
                this.editMenuDefinitionChangeRequest(list, menu);
            }
        }

        /// <summary>
        /// The same itemizer is stored and handed to all four child controls, which exist by the
        /// time any caller can reach this, since the constructor runs InitializeComponent first.
        /// </summary>
        public void SetItemizer(IItemizer itemizer)
        {
            this.itemizer = itemizer;
            this.candidateSelectorVesselControl.SetItemizer(itemizer);
            this.operationPanelControl.SetItemizer(itemizer);
            this.listingBrowserControl.SetItemizer(itemizer);
            this.programComponentEditorVesselControl.SetItemizer(itemizer);
        }

        /// <summary>
        /// The messenger is stored and handed to the same four child controls in the same order as
        /// the itemizer.
        /// </summary>
        public void SetMessenger(IMessenger messenger)
        {
            this.messenger = messenger;
            this.candidateSelectorVesselControl.SetMessenger(messenger);
            this.operationPanelControl.SetMessenger(messenger);
            this.listingBrowserControl.SetMessenger(messenger);
            this.programComponentEditorVesselControl.SetMessenger(messenger);
        }

        /// <summary>
        /// Locking by category is handled entirely by the operation panel; this control keeps no
        /// lock state of its own.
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
        /// Stores the new state and applies it at once; only the candidate selector and the
        /// component editor are switched by it.
        /// </summary>
        public void NotifyEditorStateChange(ProgramEditorState newState)
        {
            this.editorState = newState;
            this.applyEditorState();
        }

        /// <summary>
        /// Selector targets, provider set, selected candidate, its change event and the enabled
        /// flag all pass straight through to the candidate selector control.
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

        public IProgramComponentProvider SelectedCandidate
        {
            get { return this.candidateSelectorVesselControl.SelectedCandidate; }
        }

        /// <summary>
        /// Registration is forwarded to the candidate selector, so the handlers are held by that
        /// control, not by this one.
        /// </summary>
        public event EventHandler SelectedCandidateChanged
        {
            add { this.candidateSelectorVesselControl.SelectedCandidateChanged += value; }
            remove { this.candidateSelectorVesselControl.SelectedCandidateChanged -= value; }
        }

        public bool CandidateSelectorEnabled
        {
            get { return this.candidateSelectorVesselControl.CandidateSelectorEnabled; }
            set { this.candidateSelectorVesselControl.CandidateSelectorEnabled = value; }
        }

        /// <summary>
        /// Builds the candidate selector's provider group UI from the given group set and
        /// coordinator provider set.
        /// </summary>
        public void BuildProgramCompnentProviderGroupUI(IProgramComponentProviderGroupSet providerGroupSet,
            IProgramComponentProviderGroupCoordinatorProviderSet coordinatorProviderSet)
        {
            this.candidateSelectorVesselControl.
                BuildProgramComponentProviderGroupUI(providerGroupSet, coordinatorProviderSet);
        }

        /// <summary>
        /// BrokerSet and the enabled flag belong to the operation panel; InitializeComponent starts
        /// that panel with OperationPanelEnabled false.
        /// </summary>
        public OperationBrokerSet2 BrokerSet
        {
            get { return this.operationPanelControl.BrokerSet; }
            set { this.operationPanelControl.BrokerSet = value; }
        }

        public bool OperationPanelEnabled
        {
            get { return this.operationPanelControl.OperationPanelEnabled; }
            set { this.operationPanelControl.OperationPanelEnabled = value; }
        }

        /// <summary>
        /// Listing browser members from here on forward to listingBrowserControl with no added
        /// logic; indexes and line arrays are interpreted by that control.
        /// </summary>
        public void FocusListingBrowser()
        {
            this.listingBrowserControl.FocusListingBrowser();
        }

        public bool ListingBrowserFocused
        {
            get { return this.listingBrowserControl.ListingBrowserFocused; }
        }

        public int ListingBrowserTopLineIndex
        {
            get { return this.listingBrowserControl.TopLineIndex; }
            set { this.listingBrowserControl.TopLineIndex = value; }
        }

        public void AddLine(string item)
        {
            this.listingBrowserControl.AddLine(item);
        }

        public void InsertLine(int index, string item)
        {
            this.listingBrowserControl.InsertLine(index, item);
        }

        /// <summary>
        /// Forwards to the listing browser's RemovetLine method.
        /// </summary>
        public void RemoveLine(int index)
        {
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
        /// Breakpoints are kept by the listing browser; this control only relays setting, clearing
        /// and reading them.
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

        /// <summary>
        /// Focus, mouse wheel and line click events register their handlers directly on the listing
        /// browser.
        /// </summary>
        public event EventHandler ListingBrowserGotFocus
        {
            add { this.listingBrowserControl.ListingBrowserGotFocus += value; }
            remove { this.listingBrowserControl.ListingBrowserGotFocus -= value; }
        }

        public event EventHandler ListingBrowserLostFocus
        {
            add { this.listingBrowserControl.ListingBrowserLostFocus += value; }
            remove { this.listingBrowserControl.ListingBrowserLostFocus -= value; }
        }

        public event MouseEventHandler ListingBrowserMouseWheel
        {
            add { this.listingBrowserControl.ListingBrowserMouseWheel += value; }
            remove { this.listingBrowserControl.ListingBrowserMouseWheel -= value; }
        }

        public event LineClickedEventHandler2 LineClicked
        {
            add { this.listingBrowserControl.LineClicked += value; }
            remove { this.listingBrowserControl.LineClicked -= value; }
        }

        /// <summary>
        /// Callers are expected to pair ListingBrowserBeginUpdate with ListingBrowserEndUpdate; no
        /// count or check is kept here.
        /// </summary>
        public void ListingBrowserBeginUpdate()
        {
            this.listingBrowserControl.BeginUpdate();
        }

        public void ListingBrowserEndUpdate()
        {
            this.listingBrowserControl.EndUpdate();
        }

        /// <summary>
        /// The insertion test and insertion callbacks are stored on the listing browser and typed
        /// by delegates declared in ListingBrowserControl2.
        /// </summary>
        public ListingBrowserControl2.TestComponentInsertionCallback TestComponentInsertion
        {
            get { return this.listingBrowserControl.TestComponentInsertion; }
            set { this.listingBrowserControl.TestComponentInsertion = value; }
        }

        public ListingBrowserControl2.InsertComponentCallback InsertComponent
        {
            get { return this.listingBrowserControl.InsertComponent; }
            set { this.listingBrowserControl.InsertComponent = value; }
        }

        /// <summary>
        /// The Scroll calls move the listing view, while the MoveSelection calls below move the
        /// selection; the listing browser handles both.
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

        public void SelectionUp()
        {
            this.listingBrowserControl.SelectionUp();
        }

        public void MoveSelectionEnd()
        {
            this.listingBrowserControl.MoveSelectionEnd();
        }

        /// <summary>
        /// The same call is made with index 2 when the layout is first restored.
        /// </summary>
        public void ScopeLine(int index)
        {
            this.listingBrowserControl.ScopeLine(index);
        }

        /// <summary>
        /// The edit target and the editor provider set belong to the component editor; that
        /// control's TargetChange and TargetChanged events disable and re-enable the operation
        /// panel and listing browser through handlers wired in InitializeComponent.
        /// </summary>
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

        public bool ComponentEditorEnabled
        {
            get { return this.programComponentEditorVesselControl.ComponentEditorEnabled; }
            set { this.programComponentEditorVesselControl.ComponentEditorEnabled = value; }
        }

        /// <summary>
        /// Converts the component editor's location, which is relative to componentEditorPanel,
        /// into screen coordinates.
        /// </summary>
        public Point ComponentEditorLocation
        {
            get { return this.componentEditorPanel.PointToScreen(this.programComponentEditorVesselControl.Location); }
        }

        /// <summary>
        /// Reports the panel's size rather than the component editor's own size; the panel scrolls,
        /// so the two can differ.
        /// </summary>
        public Size ComponentEditorSize
        {
            get { return this.componentEditorPanel.Size; }
        }

        /// <summary>
        /// Returns the component editor's result unchanged.
        /// </summary>
        public bool WaitForTargetChangeCompletion()
        {
            return this.programComponentEditorVesselControl.WaitForTargetChangeCompletion();
        }

        /// <summary>
        /// Shows the reused pause dialog modally with this control as owner and returns true only
        /// for DialogResult.OK; any other result gives false.
        /// </summary>
        public bool ShowPauseDialog(string message)
        {
            this.pauseDialog.Message = message;
            DialogResult res = this.pauseDialog.ShowDialog(this);
            return (res == DialogResult.OK);
        }

        /// <summary>
        /// Ends the pause dialog through its Cancel method, for use while ShowPauseDialog is
        /// waiting.
        /// </summary>
        public void HidePauseDialog()
        {
            this.pauseDialog.Cancel();
        }

        /// <summary>
        /// Stop before Start restarts the 400 ms countdown, so repeated calls postpone expiry.
        /// Example: calls at 0 ms and 300 ms lead to a single FocusDelayTimerExpired at about 700
        /// ms.
        /// </summary>
        public void StartFocusDelayTimer()
        {
            this.focusDelayTimer.Stop();
            this.focusDelayTimer.Start();
        }

        /// <summary>
        /// Handlers are kept in a plain delegate field and raised only from focusDelayTimer_Tick.
        /// </summary>
        public event EventHandler FocusDelayTimerExpired
        {
            add { this.focusDelayTimerExpired += value; }
            remove { this.focusDelayTimerExpired -= value; }
        }

        /// <summary>
        /// Caps the width at 677, the same width as componentEditorPanel's AutoScrollMinSize.
        /// Example: a client width of 952 gives 677, and 500 gives 500.
        /// </summary>
        private int programComponentEditorVesselWidth
        {
            get { return Math.Min(677, this.ClientSize.Width); }
        }

        /// <summary>
        /// Caps the height at 536 in the same way: a client height of 623 gives 536.
        /// </summary>
        private int programComponentEditorVesselHeight
        {
            get { return Math.Min(536, this.ClientSize.Height); }
        }

        /// <summary>
        /// A fixed value, independent of how many button rows the operation panel reports.
        /// </summary>
        private int operationPanelButtonHeight
        {
            get { return 60; }
        }

        /// <summary>
        /// When the operation panel's button rows change, the auto-sized strip above the bay can
        /// change height; calling OnResize runs this control's resize handling, including its
        /// Resize event, as if it had been resized.
        /// </summary>
        private void operationPanelControl_ButtonRowsChanged(object sender, EventArgs e)
        {
            this.OnResize(EventArgs.Empty);
        }

        /// <summary>
        /// Editing enables the candidate selector and component editor; DebugRunning and every
        /// other state disable both. The operation panel and listing browser are not changed here.
        /// </summary>
        private void applyEditorState()
        {
            switch (this.editorState)
            {
                case ProgramEditorState.Editing:
                    this.candidateSelectorVesselControl.Enabled = true;
                    this.programComponentEditorVesselControl.Enabled = true;
                    break;

                case ProgramEditorState.DebugRunning:
                    this.candidateSelectorVesselControl.Enabled = false;
                    this.programComponentEditorVesselControl.Enabled = false;
                    break;

                default:
                    this.candidateSelectorVesselControl.Enabled = false;
                    this.programComponentEditorVesselControl.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Builds the child controls and nests them: operation panel in panel1, candidate selector
        /// in candidatesPanel on tab page 1, listing browser in listBrowsePanel on tab page 3,
        /// component editor in componentEditorPanel on tab page 4. setAutoHideWindowPane runs
        /// before the panels are added to the tab pages, so pages are placed into panes first and
        /// filled afterwards. panel1 is added to Controls after the bay, so WinForms docks it at
        /// the top first and the bay fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.candidatesPanel = new System.Windows.Forms.Panel();
            this.componentEditorPanel = new System.Windows.Forms.Panel();
            this.listBrowsePanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.operationPanelControl = new Agilent.BELDEREX.Scripting.Operation.OperationPanelControl2();
            this.candidateSelectorVesselControl = new Agilent.BELDEREX.Scripting.Operation.CandidateSelectorVesselControl();
            this.listingBrowserControl = new Agilent.BELDEREX.Scripting.Operation.ListingBrowserControl2();
            this.programComponentEditorVesselControl =
                new Agilent.BELDEREX.Scripting.Operation.ProgramComponentEditorVesselControl();
            this.autoHideWindowBay1 = new Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.AutoHideWindowBay();
            this.autoHideWindowTabPage1 = new Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.AutoHideWindowTabPage();
            this.autoHideWindowTabPage3 = new Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.AutoHideWindowTabPage();
            this.autoHideWindowTabPage4 = new Agilent.BELDEREX.Scripting.AutoHideWindow.Controls.AutoHideWindowTabPage();
            this.candidateSelectorVesselControl = new Agilent.BELDEREX.Scripting.Operation.CandidateSelectorVesselControl();
            this.panel1.SuspendLayout();
            this.autoHideWindowBay1.MainPane.SuspendLayout();
            this.autoHideWindowBay1.SuspendLayout();

            this.autoHideWindowTabPage1.SuspendLayout();
            this.autoHideWindowTabPage3.SuspendLayout();
            this.autoHideWindowTabPage4.SuspendLayout();

            this.SuspendLayout();
            // 
            // candidatesPanel
            // 
            this.candidatesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.candidatesPanel.Location = new System.Drawing.Point(0, 0);
            this.candidatesPanel.Name = "candidatesPanel";
            this.candidatesPanel.Size = new System.Drawing.Size(148, 587);
            this.candidatesPanel.TabStop = false;
            // 
            // componentEditorPanel
            // 
            this.componentEditorPanel.AutoScroll = true;
            this.componentEditorPanel.AutoScrollMinSize = new System.Drawing.Size(677, 533);
            this.componentEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.componentEditorPanel.Location = new System.Drawing.Point(0, 0);
            this.componentEditorPanel.Name = "conponentEditorPanel";
            this.componentEditorPanel.Size = new System.Drawing.Size(150, 378);
            this.componentEditorPanel.TabStop = false;
            // 
            // listBrowsePanel
            // 
            this.listBrowsePanel.Dock = System.Windows.Forms.DockStyle.Fill;            
            this.listBrowsePanel.Location = new System.Drawing.Point(0, 0);
            this.listBrowsePanel.Name = "listBrowsePanel";
            this.listBrowsePanel.Size = new System.Drawing.Size(200, 386);
            this.listBrowsePanel.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;            
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.AutoSize = true;
            this.panel1.Size = new System.Drawing.Size(622, 75);
            this.panel1.TabStop = false;
            // 
            // operationPanelControl
            // 
            this.operationPanelControl.ButtonRowsChanged += new System.EventHandler(this.operationPanelControl_ButtonRowsChanged);
            this.operationPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.operationPanelControl.AutoSize = true;
            this.operationPanelControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.operationPanelControl.Location = new System.Drawing.Point(0, 0);
            this.operationPanelControl.Name = "operationPanelControl";
            this.operationPanelControl.OperationPanelEnabled = false;
            this.operationPanelControl.Size = new System.Drawing.Size(943, 75);
            this.operationPanelControl.TabIndex = 0;
            this.operationPanelControl.TabStop = true;            
            this.operationPanelControl.ButtonRowsChanged += new System.EventHandler(this.operationPanelControl_ButtonRowsChanged);

            this.candidateSelectorVesselControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.candidateSelectorVesselControl.TabIndex = 2;
            this.candidateSelectorVesselControl.TabStop = true;            

            this.listingBrowserControl.TabIndex = 3;
            this.listingBrowserControl.TabStop = true;
            this.listingBrowserControl.Dock = DockStyle.Fill;
            // 
            // programComponentEditorVesselControl
            // 
            this.programComponentEditorVesselControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.programComponentEditorVesselControl.TargetChange +=
                new EventHandler(this.DisableTargetingOperation);
            this.programComponentEditorVesselControl.TargetChanged +=
                new EventHandler(this.EnableTargetingOperation);
            this.programComponentEditorVesselControl.TabIndex = 4;
            this.programComponentEditorVesselControl.TabStop = true;         
            // 
            // autoHideWindowBay1
            // 
            this.autoHideWindowBay1.BackColor = System.Drawing.SystemColors.Control;
            this.autoHideWindowBay1.Location = new System.Drawing.Point(6, 75);
            this.autoHideWindowBay1.Dock = DockStyle.Fill;
            this.autoHideWindowBay1.MainPane.BackColor = System.Drawing.SystemColors.Control;
            this.autoHideWindowBay1.MainPane.Location = new System.Drawing.Point(401, 0);
            this.autoHideWindowBay1.MainPane.Name = "MainPane";
            this.autoHideWindowBay1.MainPane.Size = new System.Drawing.Size(autoHideWindowBay1.Size.Width, autoHideWindowBay1.Size.Height);
            this.autoHideWindowBay1.MainPane.TabFirstVisibleIndex = 0;
            this.autoHideWindowBay1.MainPane.TabIndex = 0;
            this.autoHideWindowBay1.Name = "autoHideWindowBay1";
            this.autoHideWindowBay1.Size = new System.Drawing.Size(937, 507);
            this.autoHideWindowBay1.TabIndex = 1;
            this.autoHideWindowBay1.Text = "";
            // 
            // autoHideWindowTabPage1
            // 
            this.autoHideWindowTabPage1.Location = new System.Drawing.Point(3, 20);
            this.autoHideWindowTabPage1.Name = "autoHideWindowTabPage1";
            this.autoHideWindowTabPage1.Size = new System.Drawing.Size(150, 587);
            this.autoHideWindowTabPage1.Text = "Candidates";
            this.autoHideWindowTabPage1.TabStop = true;
            // 
            // autoHideWindowTabPage3
            // 
            this.autoHideWindowTabPage3.Location = new System.Drawing.Point(3, 20);
            this.autoHideWindowTabPage3.Name = "autoHideWindowTabPage3";
            this.autoHideWindowTabPage3.Size = new System.Drawing.Size(400, 586);
            this.autoHideWindowTabPage3.Text = "Program List";
            this.autoHideWindowTabPage3.TabStop = true;
            // 
            // autoHideWindowTabPage4
            // 
            this.autoHideWindowTabPage4.Location = new System.Drawing.Point(3, 28);
            this.autoHideWindowTabPage4.Name = "autoHideWindowTabPage4";
            this.autoHideWindowTabPage4.Size = new System.Drawing.Size(215, 578);
            this.autoHideWindowTabPage4.Text = "Program Editor";
            this.autoHideWindowTabPage4.TabStop = true;

            this.setAutoHideWindowPane();
            this.panel1.Controls.Add(this.operationPanelControl);
            this.candidatesPanel.Controls.Add(this.candidateSelectorVesselControl);
            this.listBrowsePanel.Controls.Add(this.listingBrowserControl);
            this.componentEditorPanel.Controls.Add(this.programComponentEditorVesselControl);
            this.autoHideWindowTabPage1.Controls.Add(this.candidatesPanel);
            this.autoHideWindowTabPage3.Controls.Add(this.listBrowsePanel);
            this.autoHideWindowTabPage4.Controls.Add(this.componentEditorPanel);
            
            // 
            // ProgramEditorControl2
            // 
            this.Controls.Add(this.autoHideWindowBay1);
            this.Controls.Add(this.panel1);
            this.Name = "ProgramEditorControl2";
            this.Size = new System.Drawing.Size(952, 623);
            this.panel1.ResumeLayout(false);
            this.autoHideWindowBay1.MainPane.ResumeLayout(false);
            this.autoHideWindowBay1.ResumeLayout(false);
            this.autoHideWindowTabPage1.ResumeLayout(false);
            this.autoHideWindowTabPage3.ResumeLayout(false);
            this.autoHideWindowTabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }

        /// <summary>
        /// Places the three fixed tab pages into panes from the preference. For each pane index 0
        /// to 3 it checks tab pages 1, 3 and 4: a page saved as being in the main pane is added
        /// there; otherwise it goes into Panes[i] when that pane exists, or into a new pane docked
        /// against the main pane. A page whose PanelIndex lies outside 0 to 3 is not placed by this
        /// loop.
        /// </summary>
        private void setAutoHideWindowPane()
        {
            if (this.UserPreference != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i == this.UserPreference.PreferenceData.General.Tab1.PanelIndex)
                    {
                        if (this.UserPreference.PreferenceData.General.Tab1.IsMainPane)
                        {
                            // The main pane gets a 50 by 50 minimum size whenever a tab page is
                            // added to it, the same minimum every new pane below receives.
                            this.autoHideWindowBay1.MainPane.Controls.Add(this.autoHideWindowTabPage1);
                            this.autoHideWindowBay1.MainPane.MinimumSize = new Size(50, 50);
                        }
                        else
                        { 
                            AutoHideWindowDirection direction;
                            // DockDire matters only when a new pane must be created; 1 to 4 map to
                            // Top, Bottom, Left and Right, and any other number to Left.
                            switch (this.UserPreference.PreferenceData.General.Tab1.DockDire)
                            {
                                case 1:
                                    direction = AutoHideWindowDirection.Top;
                                    break;
                                case 2:
                                    direction = AutoHideWindowDirection.Bottom;
                                    break;
                                case 3:
                                    direction = AutoHideWindowDirection.Left;
                                    break;
                                case 4:
                                    direction = AutoHideWindowDirection.Right;
                                    break;
                                default:
                                    direction = AutoHideWindowDirection.Left;
                                    break;
                            }
                            AutoHideWindowPane pane;
                            // An existing pane at this index is reused and its docking left as it
                            // is; only a missing index creates a pane, which is docked against the
                            // main pane on the saved side.
                            if (i < this.autoHideWindowBay1.Panes.Count)
                            {
                                pane = this.autoHideWindowBay1.Panes[i];
                                pane.Add(this.autoHideWindowTabPage1);
                            }
                            else
                            {
                                pane = new AutoHideWindowPane(this.autoHideWindowBay1);
                                pane.Add(this.autoHideWindowTabPage1);
                                pane.MinimumSize = new Size(50, 50);
                                this.autoHideWindowBay1.Add(pane, this.autoHideWindowBay1.MainPane,
                                    direction);
                            }
                        }
                    }
                    // Tab pages 3 and 4 are checked against the same index after tab page 1, so
                    // pages sharing a PanelIndex are added in the order 1, 3, 4.
                    if (i == this.UserPreference.PreferenceData.General.Tab3.PanelIndex)
                    {
                        if (this.UserPreference.PreferenceData.General.Tab3.IsMainPane)
                        {
                            this.autoHideWindowBay1.MainPane.Controls.Add(this.autoHideWindowTabPage3);
                            this.autoHideWindowBay1.MainPane.MinimumSize = new Size(50, 50);
                        }
                        else
                        {
                            AutoHideWindowDirection direction;
                            switch (this.UserPreference.PreferenceData.General.Tab3.DockDire)
                            {
                                case 1:
                                    direction = AutoHideWindowDirection.Top;
                                    break;
                                case 2:
                                    direction = AutoHideWindowDirection.Bottom;
                                    break;
                                case 3:
                                    direction = AutoHideWindowDirection.Left;
                                    break;
                                case 4:
                                    direction = AutoHideWindowDirection.Right;
                                    break;
                                default:
                                    direction = AutoHideWindowDirection.Left;
                                    break;
                            }
                            AutoHideWindowPane pane;
                            if (i < this.autoHideWindowBay1.Panes.Count)
                            {
                                pane = this.autoHideWindowBay1.Panes[i];
                                pane.Add(this.autoHideWindowTabPage3);
                            }
                            else
                            {
                                pane = new AutoHideWindowPane(this.autoHideWindowBay1);
                                pane.Add(this.autoHideWindowTabPage3);
                                pane.MinimumSize = new Size(50, 50);
                                this.autoHideWindowBay1.Add(pane, this.autoHideWindowBay1.MainPane,
                                    direction);
                            }
                        }
                    }
                    if (i == this.UserPreference.PreferenceData.General.Tab4.PanelIndex)
                    {
                        if (this.UserPreference.PreferenceData.General.Tab4.IsMainPane)
                        {
                            this.autoHideWindowBay1.MainPane.Controls.Add(this.autoHideWindowTabPage4);
                            this.autoHideWindowBay1.MainPane.MinimumSize = new Size(50, 50);
                        }
                        else
                        {
                            AutoHideWindowDirection direction;
                            switch (this.UserPreference.PreferenceData.General.Tab4.DockDire)
                            {
                                case 1:
                                    direction = AutoHideWindowDirection.Top;
                                    break;
                                case 2:
                                    direction = AutoHideWindowDirection.Bottom;
                                    break;
                                case 3:
                                    direction = AutoHideWindowDirection.Left;
                                    break;
                                case 4:
                                    direction = AutoHideWindowDirection.Right;
                                    break;
                                default:
                                    direction = AutoHideWindowDirection.Left;
                                    break;
                            }
                            AutoHideWindowPane pane;
                            if (i < this.autoHideWindowBay1.Panes.Count)
                            {
                                pane = this.autoHideWindowBay1.Panes[i];
                                pane.Add(this.autoHideWindowTabPage4);
                            }
                            else
                            {
                                pane = new AutoHideWindowPane(this.autoHideWindowBay1);
                                pane.Add(this.autoHideWindowTabPage4);
                                pane.MinimumSize = new Size(50, 50);
                                this.autoHideWindowBay1.Add(pane, this.autoHideWindowBay1.MainPane,
                                    direction);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no preference, tab pages 1 and 3 each get a new pane docked on the left of
                // the main pane, and tab page 4 goes into the main pane itself; loadEditorLayout's
                // defaults then give these panes left edges 0, 160 and 400.
                AutoHideWindowPane pane = new AutoHideWindowPane(this.autoHideWindowBay1);
                pane.Add(this.autoHideWindowTabPage1);
                pane.MinimumSize = new Size(50, 50);
                this.autoHideWindowBay1.Add(pane, this.autoHideWindowBay1.MainPane,
                    AutoHideWindowDirection.Left);

                pane = new AutoHideWindowPane(this.autoHideWindowBay1);
                pane.Add(this.autoHideWindowTabPage3);
                pane.MinimumSize = new Size(50, 50);
                this.autoHideWindowBay1.Add(pane, this.autoHideWindowBay1.MainPane,
                    AutoHideWindowDirection.Left);

                this.autoHideWindowBay1.MainPane.Controls.Add(this.autoHideWindowTabPage4);
                this.autoHideWindowBay1.MainPane.MinimumSize = new Size(50, 50);
            }
        }

        /// <summary>
        /// Handler for the component editor's TargetChange: focus moves to componentEditorPanel
        /// first, so it is not left in a control about to be disabled, then the operation panel and
        /// listing browser stay disabled until TargetChanged calls EnableTargetingOperation.
        /// </summary>
        private void DisableTargetingOperation(object sender, EventArgs args)
        {
            this.componentEditorPanel.Focus();
            this.operationPanelControl.Enabled = false;
            this.listingBrowserControl.Enabled = false;
        }

        /// <summary>
        /// Re-enables both controls; applyEditorState never changes these two, so the editor state
        /// does not affect them.
        /// </summary>
        private void EnableTargetingOperation(object sender, EventArgs args)
        {
            this.operationPanelControl.Enabled = true;
            this.listingBrowserControl.Enabled = true;
        }

        // Member data

        private System.Windows.Forms.Panel candidatesPanel;
        private System.Windows.Forms.Panel listBrowsePanel;
        private System.Windows.Forms.Panel componentEditorPanel;
        /// <summary>
        /// Auto-sized top strip holding the operation panel.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The bay owns every pane, including MainPane; positions in its Panes list are what the
        /// preference stores as PanelIndex and as dock links.
        /// </summary>
        private AutoHideWindowBay autoHideWindowBay1;
        /// <summary>
        /// The three tab pages are created once and moved between panes; closing a pane does not
        /// dispose them.
        /// </summary>
        private AutoHideWindowTabPage autoHideWindowTabPage1;
        private AutoHideWindowTabPage autoHideWindowTabPage3;
        private AutoHideWindowTabPage autoHideWindowTabPage4;

        private CandidateSelectorVesselControl candidateSelectorVesselControl;
        private OperationPanelControl2 operationPanelControl;
        private ListingBrowserControl2 listingBrowserControl;
        private ProgramComponentEditorVesselControl programComponentEditorVesselControl;
        private PauseDialog pauseDialog;
        /// <summary>
        /// A WinForms timer, so its Tick handler runs on the UI thread.
        /// </summary>
        private Timer focusDelayTimer;
        private IMessenger messenger;
        private IItemizer itemizer;
        /// <summary>
        /// False until the bay's first VisibleChanged has restored the layout.
        /// </summary>
        private bool firstVisibleFlg;
        /// <summary>
        /// Set by the constructor and NotifyEditorStateChange, read only by applyEditorState.
        /// </summary>
        private ProgramEditorState editorState;
        /// <summary>
        /// Backing delegate of FocusDelayTimerExpired.
        /// </summary>
        private EventHandler focusDelayTimerExpired;

        /// <summary>
        /// Stops the timer on its first tick, so it fires once per start, then raises
        /// FocusDelayTimerExpired with this control as sender when there are subscribers.
        /// </summary>
        private void focusDelayTimer_Tick(object sender, EventArgs e)
        {
            this.focusDelayTimer.Stop();

            if (this.focusDelayTimerExpired != null)
            {
                this.focusDelayTimerExpired(this, EventArgs.Empty);
            }
        }
    }
}
