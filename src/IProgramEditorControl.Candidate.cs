/*
 * Declares the candidate-selector part of IProgramEditorControl. Targets and a provider set go in,
 * and the chosen IProgramComponentProvider comes back through the read-only SelectedCandidate,
 * which SelectedCandidateChanged announces.
 */
using System;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    public partial interface IProgramEditorControl
    {
        CandidateSelectorTarget[] SelectorTargets { get; set; }

        CandidateSelectorProviderSet SelectorProviderSet { get; set; }
        IProgramComponentProvider SelectedCandidate { get; }
        event EventHandler SelectedCandidateChanged;

        bool CandidateSelectorEnabled { get; set; }

        void BuildProgramCompnentProviderGroupUI(IProgramComponentProviderGroupSet providerGroupSet, IProgramComponentProviderGroupCoordinatorProviderSet coordinatorProviderSet);
    }
}
