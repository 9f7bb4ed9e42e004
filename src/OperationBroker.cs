/*
 * Holds a caption and an active flag for one operation and passes two notifications to
 * subscribers: a selection, raised by NotityOperationSelection, and each change of Active. The
 * events are exposed through explicit add/remove accessors over private delegates.
 */
using System;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class OperationBroker
	{
		string caption;
		bool active;
		event EventHandler operationSelectedEventHandler;
		event EventHandler activeChangedEventHandler;
		
		public OperationBroker(string initCaption, bool initActive)
		{
			caption = initCaption;
			active = initActive;
		}
		
		public string Caption
		{
			get { return caption; }
		}

		public bool Active
		{
			get { return active; }
			set
			{
				// The event fires on every assignment, including one that leaves the value
				// unchanged.
				active = value;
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
