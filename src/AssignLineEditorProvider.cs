/*
 * Lets a GUI host choose and build editors for assign lines: Test accepts only IAssignLine
 * targets, and Create wraps the target in an AssignLineEditor and re-raises that editor's
 * edit-menu requests as this provider's own event.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	public class AssignLineEditorProvider : ProgramComponentEditorProvider
	{
		#region EditMenuChangeRequest

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{ add { editMenuChangeRequest += value; } remove { editMenuChangeRequest -= value; } }
		private event EditMenuChangeRequestEventHandler editMenuChangeRequest;

		#endregion // EditMenuChangeRequest

		public override bool Test(object target)
		{
			return target is IAssignLine;
		}
		public override IObjectGuiMediator Create(object target)
		{
			// Callers are expected to check Test first, because the cast throws
			// InvalidCastException for a target that is not an IProgramComponent.
			AssignLineEditor editor = new AssignLineEditor((IProgramComponent)target);
			editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
			return editor;
		}
		private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (editMenuChangeRequest!=null) editMenuChangeRequest(list, menu);

		}
	}
}
