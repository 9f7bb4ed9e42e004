/*
 * Binds the value field of a StringVariableInspectorControl to the current variable through a
 * StringProxy. getValueScript disables the field and shows "Not Defined" when there is no
 * variable; getValue enables it again and reads Variable.Obj. setValue writes only while the field
 * is enabled and then raises valueFieldChanged. RedrawValueField and OnVariableChanged both signal
 * a value change through the proxy.
 */
using System;
using System.Windows.Forms;
using Agilent.BELDEREX.Scripting.ServiceInterface;
using Agilent.BELDEREX.GuiModels;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class StringVariableInspector : VariableInspector
	{
		StringProxy valueProxy;

		public StringVariableInspector(IIdentifiableScriptObjectPool initTarget)
			: base(initTarget)
		{
			control = new StringVariableInspectorControl();
			SetProxies();
		}

		public override void RedrawValueField()
		{
			((IStringProxyManip)valueProxy).AssertValueChange();
		}
		protected override void SetProxies()
		{
			base.SetProxies();
			valueProxy = new StringProxy(setValue, getValue,null,getValueScript,null);
			StringVariableInspectorControl strControl = (StringVariableInspectorControl)control;
			strControl.SetValueFieldProxy(valueProxy);
		}
		protected override void OnVariableChanged()
		{
			((IStringProxyManip)valueProxy).AssertValueChange();
			
		}
		
		private void setValue(string str)
		{
			StringVariableInspectorControl strControl = (StringVariableInspectorControl)control;
			// Writes are dropped while the field is disabled, which getValueScript does when no
			// variable exists.
			if (strControl.ValueFieldControlEnabled)
			{
				Variable.Obj = str;
				if (valueFieldChanged != null)
				{
					valueFieldChanged(this, EventArgs.Empty);
				}
			}
		}
		private string getValue()
		{
			StringVariableInspectorControl strControl = (StringVariableInspectorControl)control;
			strControl.ValueFieldControlEnabled = true;
			// The cast throws InvalidCastException if Obj holds a non-string; a null passes
			// through.
			return (string)Variable.Obj;
		}
		/// <summary>
		/// Returns null when a variable exists and leaves the field's enabled state unchanged.
		/// </summary>
		private string getValueScript()
		{
			if (Variable == null)
			{
				StringVariableInspectorControl strControl = (StringVariableInspectorControl)control;
				strControl.ValueFieldControlEnabled = false;
				return "Not Defined";
			}
			else return null;
		}

	}
}
