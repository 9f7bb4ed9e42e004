using System.Windows.Forms;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Abstract class for ProgramComponentProvider object to manage the operation of IProgramComponent object.
    /// </summary>
    public abstract class CandidateSelectorProvider : IObjectGuiMediatorProvider
    {
        #region Define methods
        /// <summary>
        /// Method to check whether provider object supports the generation of IProgramComponent object.
        /// </summary>
        /// <param name="target">Provider object.</param>
        /// <returns>true, if it is supported.</returns>
        public abstract bool Test(object target);

        /// <summary>
        /// Method to generate UI that selects a provide object.
        /// </summary>
        /// <param name="target">Provider object.</param>
        /// <returns>UI that selects a provider object.</returns>
        public abstract IObjectGuiMediator Create(object target);
        #endregion
    }
}
