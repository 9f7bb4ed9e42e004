/*
 * Supplies a CommentLineEditor for any target that is an ICommentLine. The edit-menu requests of
 * every editor it creates are raised again through the provider's own EditMenuChangeRequest, so
 * one subscription on the provider covers all of its editors.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;


namespace Agilent.BELDEREX.Scripting.Operation
{
	public class CommentLineEditorProvider : ProgramComponentEditorProvider
	{
		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest;

		public override bool Test(object target)
		{
			return target is ICommentLine;
		}
		public override IObjectGuiMediator Create(object target)
		{
			CommentLineEditor editor = new CommentLineEditor((IProgramComponent)target);
			editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
			return editor;
		}
		private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (EditMenuChangeRequest!=null) EditMenuChangeRequest(list, menu);
		}
	}
}
