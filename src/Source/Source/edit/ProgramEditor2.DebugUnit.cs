using System;
using System.ComponentModel;

namespace Agilent.BELDEREX.Scripting.Operation {
    /// <summary>
    /// <para>Run and step: the debugger's start, in the background.</para>
    /// </summary>
    public partial class ProgramEditor2 {
        public OperationBrokerSet2[] OperationBrokerSets {
            get {return new OperationBrokerSet2[] {operationBrokerSet};}
        }

        private void runBroker_OnOperationSelected(object sender, EventArgs e) {
            if (startDebugging()) {
                ExecAsyncDelegate runAsyncDelegate = new ExecAsyncDelegate(programSequence.Run);
                runAsyncDelegate.BeginInvoke(new AsyncCallback(runResult), null);
            }
        }

        private void stepBroker_OnOperationSelected(object sender, EventArgs e) {
            if (startDebugging()) {
                ExecAsyncDelegate stepAsyncDelegate = new ExecAsyncDelegate(programSequence.Step);
                stepAsyncDelegate.BeginInvoke(new AsyncCallback(stepResult), null);
            }
        }

        /// <summary>
        /// Raises DebugModeStarting when the debugging starts from editing, then enters DebugRunning.
        /// </summary>
        /// <returns>false, if a handler has cancelled the start.</returns>
        private bool startDebugging() {
            if (editorState == ProgramEditorState.Editing && debugModeStarting != null) {
                CancelEventArgs args = new CancelEventArgs();
                debugModeStarting(this, args);
                if (args.Cancel) {
                    return false;
                }
            }
            AssertDebugMode(ProgramEditorState.DebugRunning);
            return true;
        }
    }
}
