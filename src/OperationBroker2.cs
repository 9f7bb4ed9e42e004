/*
 * Works like OperationBroker and adds an image file name. The caption and the image name are fixed
 * at construction; only Active can change later, and every assignment to it raises
 * OnActiveChanged. The selection notice is raised only by NotityOperationSelection and carries
 * empty event arguments.
 */
using System;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class OperationBroker2
	{
		string caption;
		string imageFileName;
		bool active;
		event EventHandler operationSelectedEventHandler;
		event EventHandler activeChangedEventHandler;
		
		public OperationBroker2(string initCaption, string initImageFIleName, bool initActive)
		{
			caption = initCaption;
			active = initActive;
			imageFileName = initImageFIleName;
		}

		public string Caption
		{
			get { return caption; }
		}

		public string ImageFileName
		{
			get { return imageFileName; }
		}

		public bool Active
		{
			get { return active; }
			set
			{
				active = value;
				// This also fires when the new value equals the old one, so handlers see repeats.
				if(activeChangedEventHandler != null)
					activeChangedEventHandler(this, EventArgs.Empty);
			}
		}

		public event EventHandler OnOperationSelected
		{
			add { operationSelectedEventHandler += value; }
			remove { operationSelectedEventHandler -= value; }
		}

		public event EventHandler OnActiveChanged
		{
			add { activeChangedEventHandler += value; }
			remove { activeChangedEventHandler -= value; }
		}

		public void NotityOperationSelection()
		{
			if(operationSelectedEventHandler != null)
				operationSelectedEventHandler(this, EventArgs.Empty);			
		}
	}
}
