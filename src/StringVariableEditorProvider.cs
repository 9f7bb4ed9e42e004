/*
 * Registers the string variable editor: Test accepts only IStringVariableDefinition targets, and
 * Create builds a StringVariableEditor. Create also subscribes to the editor's
 * EditMenuChangeRequest, so requests travel from control to editor to this provider's subscribers.
 */
using Agilent.BELDEREX.Scripting.ServiceInterface;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.DataModels;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class StringVariableEditorProvider : LocalVariableEditorProvider
	{
		public override bool Test(object target)
		{
			return target is IStringVariableDefinition;
		}

		public override IObjectGuiMediator Create(object target)
		{
			// The cast throws InvalidCastException unless target implements
			// ILocalVariableDefinition.
			StringVariableEditor v = new StringVariableEditor((ILocalVariableDefinition)target);
                        v.EditMenuChangeRequest += editor_EditMenuChangeRequest;
			return v;
		}

		public override string GetCaption(object target)
		{
			// The same caption is returned for every target.
			return stringVariableCaption;
		}

                private event EditMenuChangeRequestEventHandler editMenuChangeRequest;
                public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
                {
                    add
                    {
                        editMenuChangeRequest += value;
                    }
                    remove
                    {
                        editMenuChangeRequest -= value;
                    }
                }

                private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
                {
                    if (editMenuChangeRequest != null) editMenuChangeRequest(list, menu);
                }
	}
}
