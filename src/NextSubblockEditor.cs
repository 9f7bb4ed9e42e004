/*
 * Pairs a next subblock with an EmptyProgramComponentEditorControl captioned for next subblocks,
 * created in the constructor and returned by Gui.
 */
using System.Windows.Forms;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for NextSubblockEditor.
	/// </summary>
	public class NextSubblockEditor : ProgramComponentEditor
	{
		/// <summary>
		/// Built once, so every Gui call returns the same control instance.
		/// </summary>
		EmptyProgramComponentEditorControl editor;

		public NextSubblockEditor(IProgramComponent initTarget)
			: base(initTarget)
		{
			this.editor = new EmptyProgramComponentEditorControl();
			this.editor.Caption = ProgramComponentEditorCaptions.NextSubblockEditorCaption;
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
