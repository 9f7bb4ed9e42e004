/*
 * Binds a numeric local variable definition to a NumericVariableEditorControl. The constructor
 * creates the control and forwards its edit-menu requests through this editor's event. It then
 * installs a NumericProxy whose getter reads the definition's Value and whose setter writes a new
 * value and reports a statement change.
 */
using System.Windows.Forms;
using Agilent.BELDEREX.DataModels;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for NumericVariableEditor.
	/// </summary>
	public class NumericVariableEditor : LocalVariableEditor
	{
		public NumericVariableEditor(ILocalVariableDefinition initTarget)
			: base(initTarget)
		{
			NumericVariableEditorControl editor = new NumericVariableEditorControl();
			editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(this.numericControl_EditMenuChangeRequest);

			// The control must be assigned before setProxies runs, because the override casts
			// this.control to NumericVariableEditorControl.
			this.control = editor;

			this.setProxies();
		}

		#region LocalVariableEditorBase Members

		public override Control Gui
		{
			get
			{
				return this.control;
			}
		}

		#endregion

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

		protected override void setProxies()
		{
			base.setProxies ();

			NumericVariableEditorControl control = (NumericVariableEditorControl)this.control;

			// Only the set and get delegates are supplied; the other four proxy arguments are
			// null.
			NumericProxy notBoundNumericField = new NumericProxy(new NumericProxy.SetValueMethod(this.setValue), new NumericProxy.GetValueMethod(this.getValue),
				null, null, null, null);

			control.SetValueFieldProxy(notBoundNumericField);
		}

		private void setValue(IQualifiedDouble qd)
		{
			INumericVariableDefinition target = (INumericVariableDefinition)this.target;
			// Only the numeric Value of the entered quantity is kept and rewrapped as a
			// FullScaleQualifiedDouble before it is stored; listeners are then told the statement
			// changed.
			target.Value = new FullScaleQualifiedDouble(qd.Value);
			this.onStatementChanged();
		}

		private IQualifiedDouble getValue()
		{
			INumericVariableDefinition target = (INumericVariableDefinition)this.target;
			return target.Value;
		}

		private void numericControl_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (this.editMenuChangeRequest != null)
			{
				this.editMenuChangeRequest(list, menu);
			}
		}
	}
}
