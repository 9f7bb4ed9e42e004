/*
 * Connects an assign-line program component to its editing control: string proxies let the
 * variable combo box and the expression field read and write the target's Variable and Expression,
 * and the keypad draws on the target's function and variable queries. Each edit updates the target
 * before StatementChanged fires, and edit-menu requests from the control are re-raised unchanged
 * to this editor's subscribers. The itemizer and messenger are kept here and also passed through
 * to the control.
 */
using Agilent.BELDEREX.GuiModels;
using InterOperTypes = Agilent.BELDEREX.InterOpModels;

using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	using System;
	using System.Collections;

	/// <summary>
	/// Summary description for AssignLineEditor.
	/// </summary>
	public class AssignLineEditor
		: ProgramComponentEditor
		, IItemizing
		, IMessaging
		, IStatementChangeReporter
	{
		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest
		{ add { editMenuChangeRequest += value; } remove { editMenuChangeRequest -= value; } }
		event EditMenuChangeRequestEventHandler editMenuChangeRequest;
		AssignLineEditorControl editor;
		IItemizer itemizer = null;
		IMessenger messenger = null;

		public event System.EventHandler StatementChanged
		{ add { statementChanged += value; } remove { statementChanged -= value; } }
		event System.EventHandler statementChanged;

		public AssignLineEditor(IProgramComponent initTarget)
			: base(initTarget)
		{
			editor = new AssignLineEditorControl();
			editor.Caption = ProgramComponentEditorCaptions.AssignLineEditorCaption;
			// The variable proxy gets a get, set and enumerating method, so the combo box can
			// offer candidate names, while the expression proxy passes null for enumeration.
			editor.SetVariableFieldProxy(new StringProxy(new StringProxy.SetValueMethod(setVariable), new StringProxy.GetValueMethod(getVariable), null, null, new StringProxy.EnumeratingMethod(enumVariable)));
			editor.SetExpressionFieldProxy(new StringProxy(new StringProxy.SetValueMethod(setExpression), new StringProxy.GetValueMethod(getExpression), null, null, null));
			NumericKeyPad kp = new NumericKeyPad();
			{
				// The keypad is attached only when the target is an IAssignLine; for any other
				// target the expression field is left without a keypad.
				IAssignLine target = this.target as IAssignLine;
				if (target != null)
				{
					kp.SetFunctionsQuery(new NumericKeyPad.FunctionsQuery(target.QueryFunctions));
					kp.SetVariablesQuery(new NumericKeyPad.VariablesQuery(target.QueryVariables));
					editor.SetKeypad(kp);
				}
			}
			editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
		}

		public void SetItemizer(IItemizer itemizer)
		{
			this.itemizer = itemizer;
			editor.SetItemizer(itemizer);
		}
		public void SetMessenger(IMessenger messenger)
		{
			this.messenger = messenger;
			editor.SetMessenger(messenger);
		}

		public override System.Windows.Forms.Control Gui { get { return editor; } }

		private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (editMenuChangeRequest!=null) editMenuChangeRequest(list, menu);

		}
		private void setVariable(string variable)
		{
			IAssignLine a = (IAssignLine)target;
			a.Variable = variable;
			if (statementChanged != null) statementChanged(this, EventArgs.Empty);
		}
		private string getVariable()
		{
			IAssignLine a = (IAssignLine)target;
			return a.Variable;
		}
		/// <summary>
		/// Gathers labels from the candidate pool and then from each parent pool in turn, so names
		/// from the nearest pool come first, and a name present in several pools appears once per
		/// pool. Example: a pool holding a and b whose parent holds c gives {a, b, c}, and a null
		/// candidate pool gives an empty array.
		/// </summary>
		private string[] enumVariable()
		{
			IAssignLine a = (IAssignLine)target;
			IIdentifiableScriptObjectPool variableCandidatePool = a.VariableCandidatePool;

			ArrayList valueLabelList = new ArrayList();

			for (IIdentifiableScriptObjectPool pool = variableCandidatePool; pool != null; pool = pool.Parent)
			{
				new InterOperTypes.AutoRef(pool); // for preventing parent from being GC'ed.

				for (int i = 0; i < pool.Count; ++i)
				{
					IIdentifiableScriptObject elm = pool[i];
					valueLabelList.Add(elm.Label);
				}
			}

			return (string[])valueLabelList.ToArray(typeof(string));
		}

		private void setExpression(string expression)
		{
			IAssignLine a = (IAssignLine)target;
			a.Expression = expression;
			if (statementChanged != null) statementChanged(this, EventArgs.Empty);

		}
		private string getExpression()
		{
			IAssignLine a = (IAssignLine)target;
			return a.Expression;
		}
	}
}
