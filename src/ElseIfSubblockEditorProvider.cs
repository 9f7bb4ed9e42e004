/*
 * Creates an ElseIfSubblockEditor for any IElseIfSubblock and subscribes to each editor's
 * edit-menu requests. It re-raises them from its own EditMenuChangeRequest, so one handler serves
 * every editor it creates.
 */
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
    public class ElseIfSubblockEditorProvider : ProgramComponentEditorProvider
    {
        public override bool Test(object target)
        {
            return (target is IElseIfSubblock);
        }

        public override IObjectGuiMediator Create(object target)
        {
            ElseIfSubblockEditor editor = new ElseIfSubblockEditor((IProgramComponent)target);
            // Through this subscription, each editor holds a reference to the provider; nothing
            // here removes it.
            editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
            return editor;
        }

        public event EditMenuChangeRequestEventHandler EditMenuChangeRequest;

        private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
        {
            if (EditMenuChangeRequest != null) EditMenuChangeRequest(list, menu);
        }
    }
}
