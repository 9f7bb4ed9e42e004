/*
 * Creates IfSubblockEditor instances for IIfSubblock targets and relays each editor's edit-menu
 * requests through its own event.
 */
using System.Windows.Forms;
using System.Drawing.Printing;

using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
    public class IfSubblockEditorProvider : ProgramComponentEditorProvider
    {
        public override bool Test(object target)
        {
            return (target is IIfSubblock);
        }

        public override IObjectGuiMediator Create(object target)
        {
            // The cast assumes Test has already accepted the target; any other object throws
            // InvalidCastException here.
            IfSubblockEditor editor = new IfSubblockEditor((IProgramComponent)target);
            editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
            return editor;
        }

        /// <summary>
        /// The new keyword hides the base event, so only handlers attached through this type
        /// receive the relayed requests.
        /// </summary>
        public new event EditMenuChangeRequestEventHandler EditMenuChangeRequest;

        private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
        {
            if (EditMenuChangeRequest != null) EditMenuChangeRequest(list, menu);
        }
    }
}
