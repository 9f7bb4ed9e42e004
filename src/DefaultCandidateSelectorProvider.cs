using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// CandidateSelectorProvider used when no registered provider supports the target:
    /// lists the providers of the CandidateSelectorTarget.
    /// </summary>
    public class DefaultCandidateSelectorProvider : CandidateSelectorProvider
    {
        /// <summary>
        /// Method to check whether the target is a CandidateSelectorTarget object.
        /// </summary>
        /// <param name="target">Provider object.</param>
        /// <returns>true, if it is supported.</returns>
        public override bool Test(object target)
        {
            // This accepts every CandidateSelectorTarget, including derived types.
            return (target is CandidateSelectorTarget);
        }

        /// <summary>
        /// Method to generate a DefaultCandidateSelector for the target.
        /// </summary>
        /// <param name="target">CandidateSelectorTarget object.</param>
        /// <returns>UI that selects a provider object.</returns>
        public override IObjectGuiMediator Create(object target)
        {
            // Anything Test rejects throws InvalidCastException here. A null target passes the
            // cast, but it then throws in DefaultCandidateSelectorControl's SelectorTarget setter,
            // which reads Count.
            return new DefaultCandidateSelector((CandidateSelectorTarget)target);
        }
    }

    /// <summary>
    /// CandidateSelector that shows the providers in a DefaultCandidateSelectorControl.
    /// </summary>
    public class DefaultCandidateSelector : CandidateSelector
    {
        /// <summary>
        /// Creates an instance of DefaultCandidateSelector.
        /// </summary>
        /// <param name="initTarget">CandidateSelectorTarget object.</param>
        public DefaultCandidateSelector(CandidateSelectorTarget initTarget)
            : base(initTarget)
        {
        }

        /// <summary>
        /// Method to generate the UI (called from the base constructor: uses no field of this class).
        /// </summary>
        /// <returns>Generated UI.</returns>
        protected override ICandidateSelectorControl createCandidateSelectorControl()
        {
            // This uses no field, so it is safe to call from the base constructor. Each selector
            // gets its own new control.
            return new DefaultCandidateSelectorControl();
        }
    }
}
