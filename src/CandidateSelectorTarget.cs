using System;
using System.Collections;

using Agilent.BELDEREX.InterOpModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Class that manages the IProgramComponentProvider object shown on the same tab.
    /// </summary>
    public class CandidateSelectorTarget : MultiAutoRefHolder, IComparable
    {
        /// <summary>
        /// Category (Tab name).
        /// </summary>
        private string category;

        /// <summary>
        /// Registered ProgramComponentProvider objects.
        /// </summary>
        private ArrayList providerList;

        /// <summary>
        /// Creates an insntance of the CandidateSelectorTarget with the specified name.
        /// </summary>
        /// <param name="initCategory">Tab name.</param>
        public CandidateSelectorTarget(string initCategory) :
            base()
        {
            this.category = initCategory;
            this.providerList = new ArrayList();
        }

        /// <summary>
        /// Retrieves the category (Tab name) for this CandidateSelectorTarget object.
        /// </summary>
        public string Category
        {
            get{ return (this.category); }
        }

        /// <summary>
        /// Adds a ProgramComponentProvider object.
        /// </summary>
        /// <param name="provider">ProgramComponentProvider to be registered.</param>
        public void Add(IProgramComponentProvider provider)
        {
            // Each provider goes to the base holder's AddAutoRef and is also stored in the list
            // that Count and the indexer read.
            base.AddAutoRef( provider );
            this.providerList.Add(provider);
        }

        /// <summary>
        /// Gets the number of ProgramComponentProvider objects registered.
        /// </summary>
        public int Count
        {
            get{ return (this.providerList.Count); }
        }

        /// <summary>
        /// Gets the stored ProgramComponentProvider object of the specified index.
        /// </summary>
        public IProgramComponentProvider this[int index]
        {
            // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the
            // ArrayList.
            get{ return ((IProgramComponentProvider)(this.providerList[index])); }
        }

        #region IComparable Implementation
        /// <summary>
        /// Ordering uses the category string alone; an argument that is not a
        /// CandidateSelectorTarget throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            CandidateSelectorTarget target = (CandidateSelectorTarget)obj;
            return (this.category.CompareTo(target.Category));
        }

        /// <summary>
        /// Equality and GetHashCode both depend only on category, so two targets with the same tab
        /// name are equal whatever providers they hold.
        /// </summary>
        public override bool Equals(object obj)
        {
            CandidateSelectorTarget target = (CandidateSelectorTarget)obj;
            return (this.category.Equals(target.Category));
        }

        public override int GetHashCode()
        {
            return (this.category.GetHashCode());
        }
        #endregion
    }
}
