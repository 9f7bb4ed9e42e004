/*
 * Connects an IF subblock's condition expression to an IfSubblockEditorControl. The constructor
 * builds the control and binds its expression field to a StringProxy whose delegates read and
 * write the target's Expression. When the target is an IIfSubblock, it also gives the control a
 * numeric keypad that asks that subblock for functions and variables. Each write through the proxy
 * raises StatementChanged. The itemizer and messenger are stored and passed down to the control,
 * and the control's edit-menu requests are re-raised unchanged.
 */
using System;
using System.Windows.Forms;

using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	public class IfSubblockEditor : ProgramComponentEditor, IItemizing, IMessaging, IStatementChangeReporter 
	{	
		#region Fields
		
		private IfSubblockEditorControl editor;
		private IItemizer itemizer = null;
		private IMessenger messenger = null;
		
		#endregion
		
		#region Constructor/Destructor

		public IfSubblockEditor(IProgramComponent initTarget) : base(initTarget)
		{
			this.editor = new IfSubblockEditorControl();
			this.editor.Caption = ProgramComponentEditorCaptions.IfSubblockEditorCaption;
			// Only the setter and getter delegates are supplied; the remaining three proxy
			// arguments are null.
			this.editor.SetExpressionFieldProxy(new StringProxy(new StringProxy.SetValueMethod(setExpression), new StringProxy.GetValueMethod(getExpression), null, null, null));
			NumericKeyPad numericKeypad = new NumericKeyPad();
			IIfSubblock subblock = this.target as IIfSubblock;
			// A target that is not an IIfSubblock gets no keypad, because the queries need the
			// subblock's methods.
			if(subblock != null)
			{
				numericKeypad.SetFunctionsQuery(new NumericKeyPad.FunctionsQuery(subblock.QueryFunctions));
				numericKeypad.SetVariablesQuery(new NumericKeyPad.VariablesQuery(subblock.QueryVariables));
				this.editor.SetKeypad(numericKeypad);
			}
			this.editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
		}
		
		#endregion

		#region StatementChanged
		
		/// <summary>
		/// 式が変更された際に発生
		/// </summary>
		public event EventHandler StatementChanged
		{
			add{statementChanged += value;}
			remove{statementChanged -= value;}
		}
		
		private event EventHandler statementChanged;
		
		#endregion
		
		#region IItemizing メンバ
	
		public void SetItemizer(IItemizer itemizer)
		{
			this.itemizer = itemizer;
			this.editor.SetItemizer(itemizer);
		}
	
		#endregion
		
		#region IMessaging メンバ
	
		public void SetMessenger(IMessenger messenger)
		{
			this.messenger = messenger;
			this.editor.SetMessenger(messenger);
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

		public override System.Windows.Forms.Control Gui
		{
			get
			{
				return this.editor;
			}
		}

		private void setExpression(string expression)
		{
			// The direct cast throws InvalidCastException for a target that is not an IIfSubblock,
			// unlike the as-cast in the constructor.
			IIfSubblock target = (IIfSubblock) this.target;
			target.Expression = expression;
			// Raised after the assignment, so handlers read the new expression.
			if(statementChanged != null)
			{
				statementChanged(this, EventArgs.Empty);
			}
		}

		private string getExpression()
		{
			IIfSubblock target = (IIfSubblock) this.target;
			
			return target.Expression;
		}
		
		private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if(editMenuChangeRequest != null)
			{
				editMenuChangeRequest(list, menu);
			}
		}

		#endregion
	}
}
