// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// a listing line of a program component, and the exceptions the program model throws.
using System;
using System.Runtime.Serialization;
using Agilent.BELDEREX.Nls;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	/// <summary>One line of the listing: its text, its nesting depth and its marks.</summary>
	public class LineInfo
	{
		private readonly string lineString;
		private readonly int indent;
		private readonly bool commentOut;
		private readonly bool breakPoint;

		public LineInfo(string lineString, int indent, bool commentOut, bool breakPoint)
		{
			this.lineString = lineString;
			this.indent = indent;
			this.commentOut = commentOut;
			this.breakPoint = breakPoint;
		}

		public string LineString
		{
			get { return lineString; }
		}

		public int Indent
		{
			get { return indent; }
		}

		public bool CommentOut
		{
			get { return commentOut; }
		}

		public bool BreakPoint
		{
			get { return breakPoint; }
		}
	}

	/// <summary>A run stopped before a statement: at a break point or after Abort(false).</summary>
	[Serializable]
	public class ProgramAbortedException : Exception
	{
		public ProgramAbortedException()
		{
		}

		public ProgramAbortedException(string message) : base(message)
		{
		}

		protected ProgramAbortedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>The clipboard's statements do not fit where they were to be pasted.</summary>
	[Serializable]
	public class PasteFailedException : NlsException
	{
		public PasteFailedException()
		{
		}

		public PasteFailedException(string message) : base(message)
		{
		}

		protected PasteFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
