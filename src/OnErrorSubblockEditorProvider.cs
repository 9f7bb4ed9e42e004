/*
 * Accepts targets that implement IOnErrorSubblock and creates their editor; Create casts without
 * checking, so Test must pass first.
 */
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class OnErrorSubblockEditorProvider : ProgramComponentEditorProvider
	{
		public override bool Test(object target)
		{
			return target is IOnErrorSubblock;
		}

		public override IObjectGuiMediator Create(object target)
		{
			return new OnErrorSubblockEditor((IProgramComponent) target);
		}
	}
}
