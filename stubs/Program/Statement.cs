// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// the common base of the program's statements, and the list that holds them (a program, the
// clipboard, or what was removed from a program).
using System.Collections.Generic;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	/// <summary>What a statement is in the nesting: a line, a part of a block, or a fixed part of the program.</summary>
	internal enum PartRole
	{
		Line,
		Opener,
		Middle,
		Closer,
		Fixed
	}

	internal enum BlockKind
	{
		None,
		For,
		If,
		Loop,
		Try
	}

	/// <summary>What a middle part of a block does when execution reaches it.</summary>
	internal enum Arrival
	{
		Stop,
		ToCloser,
		ToNextPart
	}

	internal abstract class Statement : IProgramComponent
	{
		internal ComponentList List;
		internal bool CommentedOut;

		public bool BreakPointOn { get; set; }

		internal virtual PartRole Role
		{
			get { return PartRole.Line; }
		}

		internal virtual BlockKind Kind
		{
			get { return BlockKind.None; }
		}

		/// <summary>The kind of block an Exit statement leaves.</summary>
		internal virtual BlockKind ExitsFrom
		{
			get { return BlockKind.None; }
		}

		/// <summary>Whether it may be removed, copied or moved on its own (in Line selection).</summary>
		internal virtual bool Detachable
		{
			get { return Role != PartRole.Fixed; }
		}

		/// <summary>Whether running stops at it (false for the header, the local variables and comments).</summary>
		internal virtual bool Executes
		{
			get { return true; }
		}

		internal abstract string Text { get; }

		/// <summary>More lines under the first (the local variables list their definitions).</summary>
		internal virtual string[] SubLines
		{
			get { return new string[0]; }
		}

		public LineInfo[] GetLineInfo()
		{
			int index = List == null ? -1 : List.Structure.IndexOf(this);
			int indent = index < 0 ? 0 : List.Structure.Depth(index);
			bool commentOut = IsCommentedOut();
			string[] subLines = SubLines;
			LineInfo[] lines = new LineInfo[1 + subLines.Length];
			lines[0] = new LineInfo(Text, indent, commentOut, BreakPointOn);
			for (int i = 0; i < subLines.Length; i++)
			{
				lines[i + 1] = new LineInfo(subLines[i], indent + 1, commentOut, false);
			}
			return lines;
		}

		public IProgramComponent GetNextComponentToScan()
		{
			return List == null ? null : List.Next(this);
		}

		public IProgramComponent GetSubstitutionComponent()
		{
			return this;
		}

		public bool IsSelected()
		{
			return List != null && List.Sequence != null && List.Sequence.IsSelected(this);
		}

		public bool IsVisible()
		{
			return true;
		}

		public bool IsExecutable()
		{
			return Executes && !IsCommentedOut();
		}

		/// <summary>Commented out itself or inside a commented-out block or part.</summary>
		internal bool IsCommentedOut()
		{
			int index = List == null ? -1 : List.Structure.IndexOf(this);
			return index < 0 ? CommentedOut : List.Structure.IsCommentedOut(index);
		}

		internal virtual Arrival Arrive(bool jumped)
		{
			return Arrival.Stop;
		}

		/// <summary>Runs the statement at that index and sets the run's next statement.</summary>
		internal virtual void Execute(Interpreter run, int index)
		{
			run.GoTo(index + 1, false);
		}

		/// <summary>Gives a component that is new to the program its defaults.</summary>
		internal virtual void Initialize(ProgramSequence program)
		{
		}

		/// <summary>The statements to insert for it: itself, and a new block's other parts.</summary>
		internal virtual Statement[] TakeBlock()
		{
			return new Statement[] { this };
		}

		internal virtual Statement Copy()
		{
			Statement copy = (Statement)MemberwiseClone();
			copy.List = null;
			return copy;
		}

		// The members of the statements that take expressions (For, If, ElseIf, Assign).

		public string[] QueryFunctions()
		{
			return (string[])ScriptExpression.Functions.Clone();
		}

		public string[] QueryVariables()
		{
			LocalVariablesBlock locals = Locals;
			return locals == null ? new string[0] : locals.Names();
		}

		public IIdentifiableScriptObjectPool VariableCandidatePool
		{
			get
			{
				LocalVariablesBlock locals = Locals;
				return locals == null ? new VariablePool(new IIdentifiableScriptObject[0]) : locals.CreatePool(IsCandidate);
			}
		}

		/// <summary>Whether the statement may store into that variable.</summary>
		internal virtual bool IsCandidate(Variable variable)
		{
			return false;
		}

		internal LocalVariablesBlock Locals
		{
			get { return List == null || List.Sequence == null ? null : List.Sequence.Locals; }
		}
	}

	internal sealed class ComponentList
	{
		internal readonly List<Statement> Items = new List<Statement>();
		internal readonly ProgramSequence Sequence;
		private ProgramStructure structure;

		internal ComponentList(ProgramSequence sequence)
		{
			Sequence = sequence;
		}

		internal ProgramStructure Structure
		{
			get
			{
				ProgramStructure current = structure;
				if (current == null)
				{
					structure = current = new ProgramStructure(Items);
				}
				return current;
			}
		}

		internal Statement Next(Statement statement)
		{
			int index = Structure.IndexOf(statement);
			return index >= 0 && index + 1 < Items.Count ? Items[index + 1] : null;
		}

		internal void Insert(int index, IList<Statement> statements)
		{
			foreach (Statement statement in statements)
			{
				statement.List = this;
			}
			Items.InsertRange(index, statements);
			Changed();
		}

		internal List<Statement> Remove(int index, int count)
		{
			List<Statement> removed = Items.GetRange(index, count);
			Items.RemoveRange(index, count);
			foreach (Statement statement in removed)
			{
				statement.List = null;
			}
			Changed();
			return removed;
		}

		internal void Changed()
		{
			structure = null;
		}
	}
}
