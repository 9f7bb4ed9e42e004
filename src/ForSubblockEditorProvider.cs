/*
 * Decides whether a target gets a FOR-subblock editor and builds it. Test accepts any target
 * implementing IForSubblock. Create wraps the target in a ForSubblockEditor and re-raises that
 * editor's edit-menu requests through this provider's own event.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class ForSubblockEditorProvider : ProgramComponentEditorProvider
	{
		#region Constructor/Destructor

		public ForSubblockEditorProvider()
		{
		}

		#endregion
		
		#region EditMenu
		
		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{
			add{editMenuChangeRequest += value;}
			remove{editMenuChangeRequest -= value;}
		}
		
		private event EditMenuChangeRequestEventHandler editMenuChangeRequest;
		
		#endregion
	
		#region Method

		public override bool Test(object target)
		{
			return target is IForSubblock;
		}

		public override IObjectGuiMediator Create(object target)
		{
			// The cast throws InvalidCastException if the target is not an IProgramComponent.
			ForSubblockEditor editor = new ForSubblockEditor((IProgramComponent) target);
			editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
			
			return editor;
		}
	
		#endregion
		
		/// <summary>
		/// One handler serves every editor this provider creates, and it forwards each request
		/// unchanged; with no subscribers, the request is dropped.
		/// </summary>
		private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if(editMenuChangeRequest != null)
			{
				editMenuChangeRequest(list, menu);
			}
		}
	}
}
