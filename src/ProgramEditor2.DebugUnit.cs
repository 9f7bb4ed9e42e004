using System;
using System.ComponentModel;

namespace Agilent.BELDEREX.Scripting.Operation {
    /// <summary>
    /// <para>Run and step: the debugger's start, in the background.</para>
    /// </summary>
    public partial class ProgramEditor2 {
        public OperationBrokerSet2[] OperationBrokerSets {
            // Returns a new one-element array on each call, holding the set most recently built by
            // updateOperationBrokers.
            get {return new OperationBrokerSet2[] {operationBrokerSet};}
        }

        private void runBroker_OnOperationSelected(object sender, EventArgs e) {
            startDebugging(new ExecAsyncDelegate(programSequence.Run), new AsyncCallback(runResult));
        }

        private void stepBroker_OnOperationSelected(object sender, EventArgs e) {
            startDebugging(new ExecAsyncDelegate(programSequence.Step), new AsyncCallback(stepResult));
        }

        /// <summary>
        /// Raises DebugModeStarting when the debugging starts from editing, then enters DebugRunning
        /// and runs the program model in the background; a handler that cancels stops the start.
        /// </summary>
        private void startDebugging(ExecAsyncDelegate exec, AsyncCallback result) {
            // DebugModeStarting is raised only when starting from Editing; a step from DebugIdle,
            // or the automatic re-step, skips it.
            if (editorState == ProgramEditorState.Editing && debugModeStarting != null) {
                CancelEventArgs args = new CancelEventArgs();
                debugModeStarting(this, args);
                if (args.Cancel) {
                    return;
                }
            }
            AssertDebugMode(ProgramEditorState.DebugRunning);
            // The delegate runs on a thread-pool thread, and its callback runs there too, which is
            // why runResult and stepResult marshal to the UI thread with Invoke.
            exec.BeginInvoke(result, null);
        }
    }
}
