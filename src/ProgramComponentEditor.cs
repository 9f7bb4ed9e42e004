/*
 * Base class for program component editors: it keeps the target, passes it to SingleAutoRefHolder
 * and exposes it as Target, and leaves each subclass to supply its Gui control.
 */
using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.GuiModels;

using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public abstract class ProgramComponentEditor
		: SingleAutoRefHolder, IObjectGuiMediator
	{
		protected IProgramComponent target;

		public abstract System.Windows.Forms.Control Gui { get; }

		public ProgramComponentEditor(IProgramComponent initTarget)
			: base(initTarget)
		{
			target = initTarget;
		}
		public object Target { get { return target; } }
	}
}
