/*
 * Matches targets that implement ILoopSubblock and creates a LoopSubblockEditor for each one; this
 * provider subscribes to nothing on the editor.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for LoopSubblockEditorProvider.
	/// </summary>
	public class LoopSubblockEditorProvider : ProgramComponentEditorProvider
	{
		public LoopSubblockEditorProvider()
		{
		}

		#region IEditorProvider Members

		public override bool Test(object target)
		{
			return target is ILoopSubblock;
		}

		/// <summary>
		/// The cast to IProgramComponent throws InvalidCastException for a target that fails it.
		/// </summary>
		public override IObjectGuiMediator Create(object target)
		{
			return new LoopSubblockEditor((IProgramComponent)target);
		}

		#endregion
	}
}
