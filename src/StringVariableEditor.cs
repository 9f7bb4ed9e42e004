/*
 * Binds a string local variable definition to a StringVariableEditorControl. The constructor
 * builds the control, subscribes to its menu-change event and then calls setProxies, which gives
 * the control's value field a StringProxy over the definition's Value. Menu-change requests are
 * passed upward unchanged through this editor's own event.
 */
using System.Windows.Forms;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class StringVariableEditor : LocalVariableEditor
	{
		public StringVariableEditor(ILocalVariableDefinition initTarget)
			: base(initTarget)
		{
			StringVariableEditorControl stringControl = new StringVariableEditorControl();
			stringControl.EditMenuChangeRequest += stringControl_EditMenuChangeRequest;
			control = stringControl;
			// control must already be set, because setProxies casts it to
			// StringVariableEditorControl.
			setProxies();
		}
		protected override void setProxies()
		{
			base.setProxies();
			StringVariableEditorControl stringControl = (StringVariableEditorControl)control;
			// Only the setter and getter are supplied; the other three proxy slots are null.
			StringProxy valueProxy = new StringProxy(setValue, getValue,null,null,null);
			stringControl.SetValueFieldProxy(valueProxy);
		}
		private void setValue(string val)
		{
			IStringVariableDefinition local = (IStringVariableDefinition)target;
			local.Value = val;
			// onStatementChanged follows every write, so a new value is always reported.
			onStatementChanged();
		}
		private string getValue()
		{
			IStringVariableDefinition local = (IStringVariableDefinition)target;
			return local.Value;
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
		/// <summary>
		/// Relays the control's request unchanged to this editor's subscribers; nothing happens
		/// when none are attached.
		/// </summary>
		private void stringControl_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (editMenuChangeRequest != null) editMenuChangeRequest(list, menu);
		}
		public override Control Gui
		{
			get
			{
				return control;
			}
		}
	}
}
