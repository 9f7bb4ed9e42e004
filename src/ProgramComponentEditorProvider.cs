/*
 * Contract for editor providers: Test says whether a target is supported, and Create builds its
 * GUI mediator.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	public abstract class ProgramComponentEditorProvider : IObjectGuiMediatorProvider
	{
		public abstract bool Test(object target);
		public abstract IObjectGuiMediator Create(object target);
	}
}
