/*
 * Holds fixed English captions, one for each kind of program statement editor, and exposes each
 * through a static read-only property. The constants fall into families: the structured block with
 * its error and cleanup branches, the conditional, the loop, the counted loop, and single-line
 * statements. Nothing computes or changes these strings, and the empty instance constructor gives
 * an object with no state, so callers read captions through the static properties alone.
 */
namespace Agilent.BELDEREX.Scripting.Operation
{
	/// <summary>
	/// Summary description for ProgramComponentEditorCaptions.
	/// </summary>
	public class ProgramComponentEditorCaptions
	{
		/// <summary>
		/// Caption for the local variable declaration editor; unlike every other caption here it is
		/// not an upper-case statement keyword.
		/// </summary>
		private const string localVariablesDefinitoinEditorCaption = "Local Variables Definition statement";

		/// <summary>
		/// The block family marks the opening, the error branch, the cleanup branch and the closing
		/// line of one structured block; the Try-named constant maps to the word BLOCK.
		/// </summary>
		private const string trySubblockEditorCaption = "BLOCK statement";
		private const string onErrorSubblockEditorCaption = "ON ERROR statement";
		private const string finallySubblockEditorCaption = "FINALLY statement";
		private const string endTrySubblockEditorCaption = "END BLOCK statement";

		/// <summary>
		/// Conditional family: opening line, each further condition, fallback branch and closing
		/// line.
		/// </summary>
		private const string ifSubblockEditorCaption = "IF statement";
		private const string elseIfSubblockEditorCaption = "ELSE IF statement";
		private const string elseSubblockEditorCaption = "ELSE statement";
		private const string endIfSubblockEditorCaption = "END IF statement";

		/// <summary>
		/// The EXIT caption belongs to a line editor, while the opening and closing captions belong
		/// to subblock editors.
		/// </summary>
		private const string loopSubblockEditorCaption = "LOOP statement";
		private const string endLoopSubblockEditorCaption = "END LOOP statement";
		private const string exitLoopLineEditorCaption = "EXIT LOOP statement";

		private const string forSubblockEditorCaption = "FOR statement";
		private const string nextSubblockEditorCaption = "NEXT statement";
		private const string exitForLineEditorCaption = "EXIT FOR statement";

		/// <summary>
		/// Single-line statements without a matching closing caption follow.
		/// </summary>
		private const string assignLineEditorCaption = "ASSIGN statement";

		private const string commentLineEditorCaption = "COMMENT statement";

		private const string errorLineEditorCaption = "ERROR statement";

		private const string endLineEditorCaption = "END statement";

		/// <summary>
		/// Each property returns its constant unchanged, so changing a caption means editing only
		/// the constant above it.
		/// </summary>
		static public string
		LocalVariablesDefinitoinEditorCaption
		{
			get { return localVariablesDefinitoinEditorCaption; }
		}

		static public string
		TrySubblockEditorCaption
		{
			get { return trySubblockEditorCaption;}
		}

		static public string
		OnErrorSubblockEditorCaption
		{
			get { return onErrorSubblockEditorCaption; }
		}

		static public string
		FinallySubblockEditorCaption
		{
			get { return finallySubblockEditorCaption; }
		}

		static public string
		EndTrySubblockEditorCaption
		{
			get { return endTrySubblockEditorCaption; }
		}

		static public string
		IfSubblockEditorCaption
		{
			get { return ifSubblockEditorCaption; }
		}

		static public string
		ElseIfSubblockEditorCaption
		{
			get { return elseIfSubblockEditorCaption; }
		}

		static public string
		ElseSubblockEditorCaption
		{
			get { return elseSubblockEditorCaption; }
		}

		static public string
		EndIfSubblockEditorCaption
		{
			get { return endIfSubblockEditorCaption; }
		}

		static public string
		LoopSubblockEditorCaption
		{
			get { return loopSubblockEditorCaption; }
		}

		static public string
		EndLoopSubblockEditorCaption
		{
			get { return endLoopSubblockEditorCaption; }
		}

		static public string
		ExitLoopLineEditorCaption
		{
			get { return exitLoopLineEditorCaption; }
		}

		static public string
		ForSubblockEditorCaption
		{
			get { return forSubblockEditorCaption; }
		}

		static public string
		NextSubblockEditorCaption
		{
			get { return nextSubblockEditorCaption; }
		}

		static public string
		ExitForLineEditorCaption
		{
			get { return exitForLineEditorCaption; }
		}

		static public string
		AssignLineEditorCaption
		{
			get { return assignLineEditorCaption; }
		}

		static public string
		CommentLineEditorCaption
		{
			get { return commentLineEditorCaption; }
		}

		static public string
		ErrorLineEditorCaption
		{
			get { return errorLineEditorCaption; }
		}

		static public string
		EndLineEditorCaption
		{
			get { return endLineEditorCaption; }
		}

		/// <summary>
		/// Does nothing, because every member is static.
		/// </summary>
		public ProgramComponentEditorCaptions()
		{
		}
	}
}
