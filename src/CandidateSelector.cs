using System;

using System.Windows.Forms;

using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Controller class for UI that selects the IProgramComponentProvider object.
    /// </summary>
    public abstract class CandidateSelector : IObjectGuiMediator
    {
        /// <summary>
        /// Provider object that manages the generation of the IProgramComponent object.
        /// </summary>
        private CandidateSelectorTarget target;

        /// <summary>
        /// UI that selects the IProgramComponentProvider object.
        /// </summary>
        private ICandidateSelectorControl control;

        /// <summary>
        /// Method of standard implementation to generate CandidateSelectorControl.
        /// </summary>
        /// <returns>Generated UI.</returns>
        protected abstract ICandidateSelectorControl createCandidateSelectorControl();

        /// <summary>
        /// Creates an instance of CandidateSelector.
        /// </summary>
        /// <param name="initTarget">Provider object that manages the generation of the IProgramComponent object.</param>
        public CandidateSelector(CandidateSelectorTarget initTarget)
        {
            target = initTarget;
            // The base constructor calls this override before the derived constructor body runs,
            // so the override must not use fields the derived class sets. The target is assigned
            // first, so it is available.
            control = createCandidateSelectorControl();
            // The control gets its target only after it is created. A null target reaches the
            // control's setter here.
            this.control.SelectorTarget = this.target;
        }

        #region IObjectGuiMediator Implementation
        /// <summary>
        /// Reference to CandidateSelectorTarget object.
        /// </summary>
        public object Target
        {
            get
            {
                return target;
            }
        }

        /// <summary>
        /// Reference to UI.
        /// </summary>
        public System.Windows.Forms.Control Gui
        {
            get
            {
                // This is null when the created control is not a Windows Forms Control.
                return (control as System.Windows.Forms.Control);
            }
        }
        #endregion
    }
}
