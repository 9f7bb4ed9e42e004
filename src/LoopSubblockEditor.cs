/*
 * Pairs a loop subblock with an EmptyProgramComponentEditorControl captioned for loop subblocks,
 * created in the constructor and returned by Gui.
 */
using System.Windows.Forms;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for LoopSubblockEditor.
	/// </summary>
	public class LoopSubblockEditor : ProgramComponentEditor
	{
		/// <summary>
		/// Built once, so every Gui call returns the same control instance.
		/// </summary>
		EmptyProgramComponentEditorControl editor;

		public LoopSubblockEditor(IProgramComponent initTarget)
			: base(initTarget)
		{
			this.editor = new EmptyProgramComponentEditorControl();
			this.editor.Caption = ProgramComponentEditorCaptions.LoopSubblockEditorCaption;
		}

		#region ProgramComponentEditor Members

		public override Control Gui
		{
			get
			{
				return this.editor;
			}
		}

		#endregion
	}
}
