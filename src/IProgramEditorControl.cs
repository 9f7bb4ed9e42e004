/*
 * Declares the core of IProgramEditorControl and the LineClickedEventHandler delegate. The control
 * raises one request event per Edit or Debug menu definition for its host to act on. In the other
 * direction, the host passes in an itemizer and a messenger, resets the window layout, locks and
 * unlocks operations by category, and reports editor-state changes.
 */
using System.ComponentModel;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Its signature matches LineClickedEventHandler2 in the listing-browser declarations.
    /// </summary>
    public delegate void LineClickedEventHandler(object sender, LineClickedEventArgs e);

    public partial interface IProgramEditorControl
    {
        #region "  Event  "

        /// <summary>
        /// Each menu request is a separate event with its own handler type, so a host subscribes
        /// only to the menus it manages. The Description texts are what designer tools display.
        /// </summary>
        [Description("Request to change edit menus.")]
        event EditMenuChangeRequestEventHandler EditMenuChangeRequest;

        [Description("Request to change edit menus.")]
        event EditMenuDefinitionLineOrBlockSelectionChangeRequestEventHandler EditMenuDefinitionLBSelectionChangeRequest;

        [Description("Request to change Edit menu definitions.")]
        event EditMenuDefinitionChangeRequestEventHandler EditMenuDefinitionChangeRequest;

        [Description("Request to change Edit/Insert menu definitions.")]
        event EditMenuDefinitionInsertChangeRequestEventHandler EditMenuDefinitionInsertChangeRequest;

        [Description("Request to change Edit/Delete menu definitions.")]
        event EditMenuDefinitionDeleteChangeRequestEventHandler EditMenuDefinitionDeleteChangeRequest;

        [Description("Request to change Edit/Copy menu definitions.")]
        event EditMenuDefinitionCopyChangeRequestEventHandler EditMenuDefinitionCopyChangeRequest;

        [Description("Request to change Edit/Cut menu definitions.")]
        event EditMenuDefinitionCutChangeRequestEventHandler EditMenuDefinitionCutChangeRequest;

        [Description("Request to change Edit/Paste menu definitions.")]
        event EditMenuDefinitionPasteChangeRequestEventHandler EditMenuDefinitionPasteChangeRequest;

        /// <summary>
        /// The Debug group mirrors the Edit group: one general DebugMenuDefinitionChangeRequest,
        /// followed by one event each for the Run, Pause, Abort, Step, Break and Inspect items.
        /// </summary>
        [Description("Request to change Debug menu definitions.")]
        event DebugMenuDefinitionChangeRequestEventHandler DebugMenuDefinitionChangeRequest;

        [Description("Request to change Debug/Run menu definitions.")]
        event DebugMenuDefinitionRunChangeRequestEventHandler DebugMenuDefinitionRunChangeRequest;

        [Description("Request to change Debug/Pause menu definitions.")]
        event DebugMenuDefinitionPauseChangeRequestEventHandler DebugMenuDefinitionPauseChangeRequest;

        [Description("Request to change Debug/Abort menu definitions.")]
        event DebugMenuDefinitionAbortChangeRequestEventHandler DebugMenuDefinitionAbortChangeRequest;

        [Description("Request to change Debug/Step menu definitions.")]
        event DebugMenuDefinitionStepChangeRequestEventHandler DebugMenuDefinitionStepChangeRequest;

        [Description("Request to change Debug/Break menu definitions.")]
        event DebugMenuDefinitionBreakChangeRequestEventHandler DebugMenuDefinitionBreakChangeRequest;

        [Description("Request to change Debug/Inspect menu definitions.")]
        event DebugMenuDefinitionInspectChangeRequestEventHandler DebugMenuDefinitionInspectChangeRequest;

        #endregion

        void ResetWindowLayout();

        /// <summary>
        /// IItemizer and IMessenger come from Agilent.BELDEREX.GuiModels, and each one is supplied
        /// through its own setter method.
        /// </summary>
        void SetItemizer(IItemizer itemizer);

        void SetMessenger(IMessenger messenger);

        /// <summary>
        /// LockOperation and UnlockOperation take the same kind of string category parameter.
        /// </summary>
        void LockOperation(string category);

        void UnlockOperation(string category);

        /// <summary>
        /// The new state is one of ProgramEditorState's three values: Editing, DebugIdle or
        /// DebugRunning.
        /// </summary>
        void NotifyEditorStateChange(ProgramEditorState newState);

    }
}
