using System;

using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// UI of DefaultCandidateSelector: a ProgramComponentProviderListUI run by a ProgramComponentProviderListCoordinator.
    /// </summary>
    public class DefaultCandidateSelectorControl : ProgramComponentProviderListUI, ICandidateSelectorControl
    {
        /// <summary>
        /// Object that keeps the list, its selection and starts the drag.
        /// </summary>
        private ProgramComponentProviderListCoordinator coordinator;

        /// <summary>
        /// Providers shown.
        /// </summary>
        private CandidateSelectorTarget selectorTarget;

        /// <summary>
        /// Creates an instance of DefaultCandidateSelectorControl.
        /// </summary>
        public DefaultCandidateSelectorControl()
        {
            // The list starts empty and this control is the view the coordinator drives, so there
            // is nothing to show until SelectorTarget is set.
            this.coordinator = new ProgramComponentProviderListCoordinator(new IProgramComponentProvider[0], this);
        }

        #region ICandidateSelectorControl Implementation
        /// <summary>
        /// Providers shown; the selected one stays selected where it is still shown.
        /// </summary>
        public CandidateSelectorTarget SelectorTarget
        {
            get
            {
                return this.selectorTarget;
            }
            set
            {
                this.selectorTarget = value;
                // A null target throws here. The providers are copied into a new array, so the
                // list shows the target's contents at the time of assignment only.
                IProgramComponentProvider[] providers = new IProgramComponentProvider[value.Count];
                for (int i = 0; i < value.Count; ++i)
                {
                    providers[i] = value[i];
                }
                this.coordinator.UpdateProgramComponentProviders(providers);
            }
        }

        /// <summary>
        /// Selected ProgramComponentProvider object.
        /// </summary>
        public IProgramComponentProvider SelectedCandidate
        {
            get
            {
                return this.coordinator.SelectedItem;
            }
        }

        /// <summary>
        /// Occurs when another IProgramComponentProvider object is selected.
        /// </summary>
        public event EventHandler SelectedCandidateChanged
        {
            // Handlers are attached to the coordinator, so the sender they receive is whatever the
            // coordinator passes.
            add { this.coordinator.SelectedChanged += value; }
            remove { this.coordinator.SelectedChanged -= value; }
        }

        /// <summary>
        /// Not raised: the coordinator starts the drag itself (DragBegun).
        /// </summary>
        public event EventHandler DragBegin;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The coordinator is disposed only when disposing explicitly, not from a
                // finalizer.
                this.coordinator.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
