/*
 * Declares the component-editor part of IProgramEditorControl. The host sets EditorTarget and
 * EditorProviderSet, reads the editor's placement as a System.Drawing Point and Size, and hears
 * about edits through StatementChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    public partial interface IProgramEditorControl
    {
        IProgramComponent EditorTarget { get; set; }

        ProgramComponentEditorProviderSet EditorProviderSet { get; set; }

        [Description("Occurs when the statement was changed (typically by the component editor).")]
        event EventHandler StatementChanged;

        bool ComponentEditorEnabled { get; set; }

        Point ComponentEditorLocation { get; }

        Size ComponentEditorSize { get; }

        bool WaitForTargetChangeCompletion();
    }
}
