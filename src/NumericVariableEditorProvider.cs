/*
 * Supplies numeric variable editors. Test accepts targets that implement
 * INumericVariableDefinition. Create builds a NumericVariableEditor and relays its edit-menu
 * requests through this provider's event, and GetCaption returns one numeric caption for any
 * target.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for NumericVariableEditorProvider.
	/// </summary>
	public class NumericVariableEditorProvider : LocalVariableEditorProvider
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

		public NumericVariableEditorProvider()
		{
		}

		#region IEditorProvider Members

		public override bool Test(object target)
		{
			return target is INumericVariableDefinition;
		}

		/// <summary>
		/// Each created editor stays subscribed to this provider, so one subscription here receives
		/// requests from every numeric editor it has made.
		/// </summary>
		public override IObjectGuiMediator Create(object target)
		{
			NumericVariableEditor editor = new NumericVariableEditor((ILocalVariableDefinition)target);
			editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.numericEditor_EditMenuChangeRequest);
		
			return editor;
		}

		/// <summary>
		/// The target is ignored, so every call returns numericVariableCaption unchanged.
		/// </summary>
		public override string GetCaption(object target)
		{
			return numericVariableCaption;
		}

		#endregion

		/// <summary>
		/// Passes the state list and menu upward unchanged and drops them when nobody has
		/// subscribed.
		/// </summary>
		private void numericEditor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(list, menu);
			}
		}
	}
}
