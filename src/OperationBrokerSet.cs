/*
 * Groups OperationBroker items under a category name in insertion order and exposes their count
 * and indexed access. Add accepts null and duplicates, and an index outside 0 to Count-1 throws
 * ArgumentOutOfRangeException.
 */
using System.Collections;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class OperationBrokerSet
	{
		string category;
		ArrayList brokers;
		
		public OperationBrokerSet(string initCategory)
		{
			category = initCategory;
			brokers = new ArrayList();
		}

		public string Category
		{
			get { return category; }
		}
		
		public void Add(OperationBroker item)
		{
			brokers.Add(item);
		}

		public int Count
		{
			get { return brokers.Count; }
		}
		
		public OperationBroker this[int index]
		{
			get { return (OperationBroker) brokers[index]; }
		}
	}
}
