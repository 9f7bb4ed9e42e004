/*
 * Edits an on-error subblock by showing only an empty editor control with the on-error caption;
 * the control is built once and Gui returns that same instance each time.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class OnErrorSubblockEditor : ProgramComponentEditor
	{
		EmptyProgramComponentEditorControl editor;

		public OnErrorSubblockEditor(IProgramComponent initTarget) : base(initTarget)
		{
			editor = new EmptyProgramComponentEditorControl();
			editor.Caption = ProgramComponentEditorCaptions.OnErrorSubblockEditorCaption;
		}

		public override System.Windows.Forms.Control Gui
		{
			get { return editor; }
		}
	}
}
