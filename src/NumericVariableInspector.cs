/*
 * Connects a numeric value field on the inspector control to the inspected variable through a
 * proxy built from four delegates. Setting a value writes it into the variable's object and raises
 * valueFieldChanged, and getting a value reads it back. The two script delegates allow only
 * literal values. Redraws and variable changes both ask the proxy to assert its value again.
 */
using System;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class NumericVariableInspector : VariableInspector
	{
		private NumericProxy valueProxy;
		
		public NumericVariableInspector(IIdentifiableScriptObjectPool initTarget) : base(initTarget)
		{
			// The control must exist before SetProxies runs, because SetProxies casts it and hands
			// it the new proxy.
			control = new NumericVariableInspectorControl();
			SetProxies();
		}

		public override void RedrawValueField()
		{
			INumericProxyManip manip = valueProxy;
			manip.AssertValueChange();
		}
	
		protected override void SetProxies()
		{
			base.SetProxies();
			valueProxy = new NumericProxy(new NumericProxy.SetValueMethod(setValue), new NumericProxy.GetValueMethod(getValue),new NumericProxy.SetScriptMethod(setValueScript), new NumericProxy.GetScriptMethod(getValueScript),null,null);
			NumericVariableInspectorControl valueInspectorControl = (NumericVariableInspectorControl) control;
			valueInspectorControl.SetValueFieldProxy(valueProxy);
		}

		protected override void OnVariableChanged()
		{
			INumericProxyManip manip = valueProxy;
			manip.AssertValueChange();
		}

		private void setValue(DataModels.IQualifiedDouble qd)
		{
			Variable.Obj = qd;
			if(valueFieldChanged != null) valueFieldChanged(this, EventArgs.Empty);
		}
	
		private DataModels.IQualifiedDouble getValue()
		{
			NumericVariableInspectorControl valueInspectorControl = (NumericVariableInspectorControl) control;
			// Reading a value enables the field again, which undoes the disable that
			// getValueScript applies when no variable is defined.
			valueInspectorControl.ValueFieldControlEnabled = true;
			// The cast requires Variable.Obj to hold an IQualifiedDouble; any other type throws
			// InvalidCastException.
			return (DataModels.IQualifiedDouble) Variable.Obj;
		}
	
		private void setValueScript(string script)
		{
			NumericVariableInspectorControl valueInspectorControl = (NumericVariableInspectorControl) control;
			// Script text is rejected with LiteralValueOnlyException while the field is enabled;
			// while it is disabled the call does nothing.
			if(valueInspectorControl.ValueFieldControlEnabled)
				throw new LiteralValueOnlyException();
		}
	
		private string getValueScript()
		{
			// With no variable, the field is disabled and "Not Defined" is returned as the script
			// text; with a variable, null is returned.
			if(Variable == null)
			{
				NumericVariableInspectorControl valueInspectorControl = (NumericVariableInspectorControl) control;
				valueInspectorControl.ValueFieldControlEnabled = false;
				return "Not Defined";
			}
			else
				return null;	
		}
	}
}
