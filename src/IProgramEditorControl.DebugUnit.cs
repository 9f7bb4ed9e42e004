/*
 * Declares the pause-dialog and focus-delay-timer members of IProgramEditorControl, plus
 * IStatementChangeReporter, whose StatementChanged event a single implementing event can share
 * with the editor's own.
 */
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    public partial interface IProgramEditorControl
    {
        bool ShowPauseDialog(string message);

        void HidePauseDialog();

        void StartFocusDelayTimer();

        event System.EventHandler FocusDelayTimerExpired;
    }

    public interface IStatementChangeReporter
    {
        event System.EventHandler StatementChanged;
    }
}
