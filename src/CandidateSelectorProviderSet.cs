using System;
using System.Collections;

using Agilent.BELDEREX.GuiModels;


namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Set class that manages the operation of IProgramComponent object.
    /// </summary>
    public class CandidateSelectorProviderSet : IObjectGuiMediatorProviderSet
    {
        /// <summary>
        /// Registered CandidateSelectorProvider objects.
        /// </summary>
        private ArrayList providerList;

        /// <summary>
        /// Creates an instance of CandidateSelectorProviderSet.
        /// </summary>
        public CandidateSelectorProviderSet() :
            base()
        {
            this.providerList = new ArrayList();
        }

        #region IObjectGuiMediatorProviderSet Implemenation
        /// <summary>
        /// Number of CandidateSelectorProvider object registered.
        /// </summary>
        public int Count
        {
            get
            {
                return this.providerList.Count;
            }
        }

        /// <summary>
        /// Method to check whether the target object is supported as the CandidateSelectorProviderSet object.
        /// </summary>
        /// <param name="target">Target object to be tested.</param>
        /// <returns>true, if it is supported.</returns>
        public bool Test(object target)
        {
            // Only CandidateSelectorTarget instances are accepted; null or any other type gives
            // false.
            return (target is CandidateSelectorTarget);
        }

        
        /// <summary>
        /// Method to search an ObjectGuiMediatorProvider object corresponding to the target object.
        /// </summary>
        /// <param name="target">Target object to be searched.</param>
        /// <returns>Matched IObjectGuiMediatorProvider.</returns>
        public IObjectGuiMediatorProvider Find(object target)
        {
            // Providers are tested in the order they were added, and the first one whose Test
            // accepts the target is returned, so earlier registrations take precedence over later
            // ones.
            for (int i = 0; i < this.providerList.Count; ++i)
            {
                CandidateSelectorProvider provider = (CandidateSelectorProvider)(this.providerList[i]);

                if (provider.Test(target))
                {
                    return provider;
                }
            }

            // When no registered provider accepts the target, a new
            // DefaultCandidateSelectorProvider is returned, so Find never returns null and Create
            // always has a provider to call.
            return new DefaultCandidateSelectorProvider();
        }

        /// <summary>
        /// Method to create UI from the target object.
        /// </summary>
        /// <param name="target">Target object to be generate a UI.</param>
        /// <returns>Created UI.</returns>
        public IObjectGuiMediator Create(object target)
        {
            CandidateSelectorProvider provider = (CandidateSelectorProvider)(this.Find(target));
            return provider.Create(target);
        }
        #endregion

        #region Add provider
        /// <summary>
        /// Method to register a ProgramComponentProvider object that manages the operation of an IProgramComponent object.
        /// </summary>
        /// <param name="provider">Object to be managed.</param>
        public void Add(CandidateSelectorProvider provider)
        {
            // Duplicates are kept, and the order of Add calls is the order Find searches in.
            this.providerList.Add(provider);
        }
        #endregion
    }
}
