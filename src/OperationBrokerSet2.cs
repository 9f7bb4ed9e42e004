/*
 * Groups OperationBroker2 items in insertion order under a category and an image file name, both
 * fixed at construction. Add accepts null and duplicates, and the indexer throws
 * ArgumentOutOfRangeException outside 0 to Count-1.
 */
using System.Collections;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class OperationBrokerSet2
	{
		string category;
		string imageFileName;
		ArrayList brokers;
		
		public OperationBrokerSet2(string initCategory, string initImageFIleName)
		{
			category = initCategory;
			imageFileName = initImageFIleName;
			brokers = new ArrayList();
		}
		public string Category
		{
			get { return category; }
		}

		public string ImageFileName
		{
			get { return imageFileName; }
		}

		public void Add(OperationBroker2 item)
		{
			brokers.Add(item);
		}

		public int Count
		{
			get { return brokers.Count; }
		}
		
		public OperationBroker2 this[int index]
		{
			get { return (OperationBroker2) brokers[index]; }
		}
	}
}
