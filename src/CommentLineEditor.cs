/*
 * Lets the user edit a comment-line statement. The editor builds a CommentLineEditorControl whose
 * single field reads and writes the statement's Comment through a StringProxy made of getComment
 * and setComment. The itemizer and messenger are handed on to the control. The control's edit-menu
 * requests are raised again unchanged. After each write through the field has been stored, the
 * editor raises StatementChanged.
 */
using Agilent.BELDEREX.GuiModels;

using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation
{
	using System;

	/// <summary>
	/// Edits the text of a comment line.
	/// </summary>
	public class CommentLineEditor
		: ProgramComponentEditor
		, IItemizing
		, IMessaging
		, IStatementChangeReporter
	{
		public event EditMenuChangeRequestEventHandler EditMenuChangeRequest;
		public event System.EventHandler StatementChanged;
		CommentLineEditorControl editor;

		public CommentLineEditor(IProgramComponent initTarget)
			: base(initTarget)
		{
			editor = new CommentLineEditorControl();
			editor.Caption = ProgramComponentEditorCaptions.CommentLineEditorCaption;
			editor.SetCommentFieldProxy(new StringProxy(new StringProxy.SetValueMethod(setComment), new StringProxy.GetValueMethod(getComment), null, null, null));
			editor.EditMenuChangeRequest += new EditMenuChangeRequestEventHandler(editor_EditMenuChangeRequest);
		}

		public void SetItemizer(IItemizer itemizer)
		{
			editor.SetItemizer(itemizer);
		}
		public void SetMessenger(IMessenger messenger)
		{
			editor.SetMessenger(messenger);
		}

		public override System.Windows.Forms.Control Gui { get { return editor; } }

		private void editor_EditMenuChangeRequest(int[] list, IEditMenu menu)
		{
			if (EditMenuChangeRequest!=null) EditMenuChangeRequest(list, menu);
		}
		/// <summary>
		/// The target is cast to ICommentLine, so a target of another type throws
		/// InvalidCastException on the first read or write through the field.
		/// </summary>
		private void setComment(string comment)
		{
			ICommentLine c = (ICommentLine)target;
			c.Comment = comment;
			if (StatementChanged != null) StatementChanged(this, EventArgs.Empty);
		}
		private string getComment()
		{
			ICommentLine c = (ICommentLine)target;
			return c.Comment;
		}
	}
}
