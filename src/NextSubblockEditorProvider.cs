/*
 * Matches targets that implement INextSubblock and creates a NextSubblockEditor for each one; this
 * provider subscribes to nothing on the editor.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for NextSubblockEditorProvider.
	/// </summary>
	public class NextSubblockEditorProvider : ProgramComponentEditorProvider
	{
		public NextSubblockEditorProvider()
		{
		}

		#region IEditorProvider Members

		public override bool Test(object target)
		{
			return target is INextSubblock;
		}

		/// <summary>
		/// The cast to IProgramComponent throws InvalidCastException for a target that fails it.
		/// </summary>
		public override IObjectGuiMediator Create(object target)
		{
			return new NextSubblockEditor((IProgramComponent)target);
		}

		#endregion
	}
}
