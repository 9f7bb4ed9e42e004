/*
 * Edits the condition expression of an ELSE IF subblock with the same control the IF editor uses.
 * The constructor gives that control a keypad that asks the subblock for its functions and
 * variables. It also binds the control's expression field to a StringProxy whose getter and setter
 * read and write the subblock's Expression. A write through the proxy raises StatementChanged.
 * Edit-menu requests from the control are relayed unchanged, and the itemizer and messenger go
 * straight to the control.
 */
using System;
using System.Windows.Forms;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// ELSE IF文のエディタ（IF文と同じく条件式を編集するのでIfSubblockEditorControlを使う）
	/// </summary>
	public class ElseIfSubblockEditor : ProgramComponentEditor, IItemizing, IMessaging, IStatementChangeReporter 
	{	
		private IfSubblockEditorControl editor;

		public ElseIfSubblockEditor(IProgramComponent initTarget) : base(initTarget)
		{
			// The target must be an IElseIfSubblock; a component of any other type fails this cast
			// with InvalidCastException.
			IElseIfSubblock subblock = (IElseIfSubblock) this.target;
			NumericKeyPad numericKeypad = new NumericKeyPad();
			numericKeypad.SetFunctionsQuery(new NumericKeyPad.FunctionsQuery(subblock.QueryFunctions));
			numericKeypad.SetVariablesQuery(new NumericKeyPad.VariablesQuery(subblock.QueryVariables));

			this.editor = new IfSubblockEditorControl();
			this.editor.Caption = ProgramComponentEditorCaptions.ElseIfSubblockEditorCaption;
			this.editor.SetExpressionFieldProxy(new StringProxy(new StringProxy.SetValueMethod(setExpression), new StringProxy.GetValueMethod(getExpression), null, null, null));
			this.editor.SetKeypad(numericKeypad);
			this.editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
		}

		/// <summary>
		/// 式が変更された際に発生
		/// </summary>
		public event EventHandler StatementChanged;

		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest;

		public void SetItemizer(IItemizer itemizer)
		{
			this.editor.SetItemizer(itemizer);
		}

		public void SetMessenger(IMessenger messenger)
		{
			this.editor.SetMessenger(messenger);
		}

		public override System.Windows.Forms.Control Gui
		{
			get
			{
				return this.editor;
			}
		}

		private void setExpression(string expression)
		{
			((IElseIfSubblock) this.target).Expression = expression;
			// Raised only after the subblock already holds the new expression, so handlers read
			// the updated value.
			if(StatementChanged != null)
			{
				StatementChanged(this, EventArgs.Empty);
			}
		}

		private string getExpression()
		{
			return ((IElseIfSubblock) this.target).Expression;
		}

		private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if(EditMenuChangeRequest != null)
			{
				EditMenuChangeRequest(list, menu);
			}
		}
	}
}
