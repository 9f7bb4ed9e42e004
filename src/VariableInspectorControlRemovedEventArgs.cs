/*
 * Carries the inspector control removed from the dialog's stack, set once at construction and
 * read-only afterward.
 */
namespace Agilent.BELDEREX.Scripting.Operation
{
	using System;

	public class VariableInspectorControlRemovedEventArgs : EventArgs
	{
		private VariableInspectorControl removedControl = null;
		public VariableInspectorControlRemovedEventArgs( VariableInspectorControl control )
		{
			removedControl = control;
		}

		public VariableInspectorControl RemovedControl
		{
			get
			{
				return removedControl;
			}
		}
	}
}
