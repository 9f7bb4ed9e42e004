/*
 * Supplies the editor for local variables definition subblocks. Test accepts only targets that
 * implement ILocalVariablesDefinitionSubblock. Create builds a
 * LocalVariablesDefinitionSubblockEditor and relays its edit-menu requests through this provider's
 * own event.
 */
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for LocalVariablesDefinitionSubblockEditorProvider.
	/// </summary>
	public class LocalVariablesDefinitionSubblockEditorProvider : ProgramComponentEditorProvider
	{
		#region IObjectMediator Members

		private event EditMenuChangeRequestEventHandler editMenuChangeRequest;

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{
			add
			{
				this.editMenuChangeRequest += value;
			}
			remove
			{
				this.editMenuChangeRequest -= value;
			}
		}

		#endregion

		public LocalVariablesDefinitionSubblockEditorProvider()
		{
		}

		#region IEditorProvider Members

		public override bool Test(object target)
		{
			return target is ILocalVariablesDefinitionSubblock;
		}

		/// <summary>
		/// The target is cast only to IProgramComponent here. Each new editor stays chained to this
		/// provider, so a subscriber here receives the requests of every editor the provider has
		/// created.
		/// </summary>
		public override IObjectGuiMediator Create(object target)
		{
			LocalVariablesDefinitionSubblockEditor editor = new LocalVariablesDefinitionSubblockEditor((IProgramComponent)target);
			editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.editor_EditMenuChangeRequest);
			return editor;
		}

		#endregion

		/// <summary>
		/// Passes requests upward unchanged and drops them when nobody has subscribed.
		/// </summary>
		private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(list, menu);
			}
		}
	}
}
