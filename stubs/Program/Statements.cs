// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// the statements of a program, one class a kind, with what each shows and does when it runs.
using System.Collections.Generic;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	/// <summary>The program's first line.</summary>
	internal sealed class ProgramHeader : Statement
	{
		internal override PartRole Role
		{
			get { return PartRole.Fixed; }
		}

		internal override bool Executes
		{
			get { return false; }
		}

		internal override string Text
		{
			get { return "Program"; }
		}
	}

	internal sealed class EndLine : Statement, IEndLine
	{
		internal override PartRole Role
		{
			get { return PartRole.Fixed; }
		}

		internal override string Text
		{
			get { return "End"; }
		}

		internal override void Execute(Interpreter run, int index)
		{
			run.Finish();
		}
	}

	internal sealed class CommentLine : Statement, ICommentLine
	{
		private string comment = "";

		public string Comment
		{
			get { return comment; }
			set { comment = value ?? ""; }
		}

		internal override bool Executes
		{
			get { return false; }
		}

		internal override string Text
		{
			get { return "! " + comment; }
		}
	}

	internal sealed class AssignLine : Statement, IAssignLine
	{
		public AssignLine()
		{
			Variable = "";
			Expression = "0";
		}

		/// <summary>A variable's name, or a vector data element such as V[2].</summary>
		public string Variable { get; set; }

		public string Expression { get; set; }

		internal override string Text
		{
			get { return Variable + " = " + Expression; }
		}

		internal override bool IsCandidate(Variable variable)
		{
			return !(variable is VectorVariable);
		}

		/// <summary>Stores into the first numeric or string variable, defining a numeric one when there is none.</summary>
		internal override void Initialize(ProgramSequence program)
		{
			LocalVariablesBlock locals = program.Locals;
			VariableDefinition target = System.Array.Find(locals.LocalVariableDefinitions,
				d => d is INumericVariableDefinition || d is IStringVariableDefinition) as VariableDefinition;
			if (target == null)
			{
				target = (VariableDefinition)locals.CreateNumericVariableDefinition();
				locals.Add(target);
			}
			Variable = target.Name;
		}

		internal override void Execute(Interpreter run, int index)
		{
			run.Store(Variable, run.Evaluate(Expression));
			run.GoTo(index + 1, false);
		}
	}

	internal sealed class ErrorLine : Statement, IErrorLine
	{
		internal override string Text
		{
			get { return "Error"; }
		}

		internal override void Execute(Interpreter run, int index)
		{
			throw new ScriptException("The Error statement raised an error.");
		}
	}

	/// <summary>Exit For / Exit Loop: goes on after the innermost block of its kind.</summary>
	internal abstract class ExitLine : Statement
	{
		private readonly BlockKind kind;

		protected ExitLine(BlockKind kind)
		{
			this.kind = kind;
		}

		internal override BlockKind ExitsFrom
		{
			get { return kind; }
		}

		internal override string Text
		{
			get { return "Exit " + kind; }
		}

		internal override void Execute(Interpreter run, int index)
		{
			run.GoTo(run.Structure.AfterBlock(run.Structure.Enclosing(index, kind)), false);
		}
	}

	internal sealed class ExitForLine : ExitLine, IExitForLine
	{
		public ExitForLine() : base(BlockKind.For)
		{
		}
	}

	internal sealed class ExitLoopLine : ExitLine, IExitLoopLine
	{
		public ExitLoopLine() : base(BlockKind.Loop)
		{
		}
	}

	/// <summary>A part of a block: its opening part (created with the closing parts), a middle or a closing part.</summary>
	internal abstract class BlockPart : Statement
	{
		private readonly BlockKind kind;
		private readonly PartRole role;
		private readonly string text;
		private Statement[] companions;

		protected BlockPart(BlockKind kind, PartRole role, string text, params Statement[] companions)
		{
			this.kind = kind;
			this.role = role;
			this.text = text;
			this.companions = companions;
		}

		internal override BlockKind Kind
		{
			get { return kind; }
		}

		internal override PartRole Role
		{
			get { return role; }
		}

		internal override bool Detachable
		{
			get { return role != PartRole.Closer; }
		}

		internal override string Text
		{
			get { return text; }
		}

		/// <summary>The opening part with the parts created with it (given once: a copy has none).</summary>
		internal override Statement[] TakeBlock()
		{
			List<Statement> all = new List<Statement>();
			all.Add(this);
			all.AddRange(companions);
			companions = new Statement[0];
			return all.ToArray();
		}

		internal override Statement Copy()
		{
			BlockPart copy = (BlockPart)base.Copy();
			copy.companions = new Statement[0];
			return copy;
		}
	}

	internal sealed class ForSubblock : BlockPart, IForSubblock
	{
		public ForSubblock() : base(BlockKind.For, PartRole.Opener, "For", new NextSubblock())
		{
			Variable = "";
			From = "1";
			To = "10";
			Step = "1";
		}

		public string Variable { get; set; }

		public string From { get; set; }

		public string To { get; set; }

		public string Step { get; set; }

		internal override string Text
		{
			get { return "For " + Variable + " = " + From + " To " + To + " Step " + Step; }
		}

		internal override bool IsCandidate(Variable variable)
		{
			return variable is NumericVariable;
		}

		/// <summary>Counts 1 To 10 Step 1 with a numeric variable that no other For counts with (i, j, k, n, i1 ...), defining it when needed.</summary>
		internal override void Initialize(ProgramSequence program)
		{
			List<string> taken = new List<string>();
			foreach (Statement s in program.Items.Items)
			{
				if (s is ForSubblock && s != this)
				{
					taken.Add(((ForSubblock)s).Variable.ToLowerInvariant());
				}
			}
			LocalVariablesBlock locals = program.Locals;
			Variable = LocalVariablesBlock.FreshName(name => !taken.Contains(name.ToLowerInvariant())
				&& (locals.Find(name) == null || locals.Find(name) is INumericVariableDefinition), "i", "j", "k", "n");
			if (locals.Find(Variable) == null)
			{
				locals.Add(new NumericVariableDefinition(Variable));
			}
			From = "1";
			To = "10";
			Step = "1";
		}

		internal override void Execute(Interpreter run, int index)
		{
			double from = run.Number(From);
			double to = run.Number(To);
			double step = run.Number(Step);
			if (step == 0)
			{
				throw new ScriptException("The Step of a For must not be 0.");
			}
			run.Counter(this).Number = from;
			run.ForLimits[this] = new double[] { to, step };
			run.GoTo(Counts(from, to, step) ? index + 1 : run.Structure.AfterBlock(index), false);
		}

		internal static bool Counts(double value, double to, double step)
		{
			double slack = System.Math.Abs(step) * 1e-9;
			return step > 0 ? value <= to + slack : value >= to - slack;
		}
	}

	internal sealed class NextSubblock : BlockPart, INextSubblock
	{
		public NextSubblock() : base(BlockKind.For, PartRole.Closer, "Next")
		{
		}

		internal override string Text
		{
			get
			{
				int index = List == null ? -1 : List.Structure.IndexOf(this);
				Block block = index < 0 ? null : List.Structure.BlockOf(index);
				return block == null ? "Next" : "Next " + ((ForSubblock)List.Items[block.Opener]).Variable;
			}
		}

		/// <summary>Adds the Step and goes back into the For while the count has not passed To.</summary>
		internal override void Execute(Interpreter run, int index)
		{
			int opener = run.Structure.BlockOf(index).Opener;
			ForSubblock loop = (ForSubblock)run.Structure.At(opener);
			double[] limits;
			if (!run.ForLimits.TryGetValue(loop, out limits))
			{
				throw new ScriptException("Next was reached before its For ran.");
			}
			NumericVariable counter = run.Counter(loop);
			counter.Number += limits[1];
			run.GoTo(ForSubblock.Counts(counter.Number, limits[0], limits[1]) ? opener + 1 : index + 1, false);
		}
	}

	internal sealed class IfSubblock : BlockPart, IIfSubblock
	{
		public IfSubblock() : base(BlockKind.If, PartRole.Opener, "If", new EndIfSubblock())
		{
			Expression = "True";
		}

		public string Expression { get; set; }

		internal override string Text
		{
			get { return "If " + Expression + " Then"; }
		}

		internal override void Execute(Interpreter run, int index)
		{
			run.Branch(index, Expression);
		}
	}

	internal sealed class ElseIfSubblock : BlockPart, IElseIfSubblock
	{
		public ElseIfSubblock() : base(BlockKind.If, PartRole.Middle, "ElseIf")
		{
			Expression = "True";
		}

		public string Expression { get; set; }

		internal override string Text
		{
			get { return "ElseIf " + Expression + " Then"; }
		}

		internal override Arrival Arrive(bool jumped)
		{
			return jumped ? Arrival.Stop : Arrival.ToCloser;
		}

		internal override void Execute(Interpreter run, int index)
		{
			run.Branch(index, Expression);
		}
	}

	internal sealed class ElseSubblock : BlockPart, IElseSubblock
	{
		public ElseSubblock() : base(BlockKind.If, PartRole.Middle, "Else")
		{
		}

		internal override Arrival Arrive(bool jumped)
		{
			return jumped ? Arrival.Stop : Arrival.ToCloser;
		}
	}

	internal sealed class EndIfSubblock : BlockPart, IEndIfSubblock
	{
		public EndIfSubblock() : base(BlockKind.If, PartRole.Closer, "End If")
		{
		}
	}

	internal sealed class LoopSubblock : BlockPart, ILoopSubblock
	{
		public LoopSubblock() : base(BlockKind.Loop, PartRole.Opener, "Loop", new EndLoopSubblock())
		{
		}
	}

	internal sealed class EndLoopSubblock : BlockPart, IEndLoopSubblock
	{
		public EndLoopSubblock() : base(BlockKind.Loop, PartRole.Closer, "End Loop")
		{
		}

		internal override void Execute(Interpreter run, int index)
		{
			run.GoTo(run.Structure.BlockOf(index).Opener + 1, false);
		}
	}

	internal sealed class TrySubblock : BlockPart, ITrySubblock
	{
		public TrySubblock() : base(BlockKind.Try, PartRole.Opener, "Try", new OnErrorSubblock(), new EndTrySubblock())
		{
		}
	}

	/// <summary>An error in the Try part goes here; the end of the Try part goes on to Finally or End Try.</summary>
	internal sealed class OnErrorSubblock : BlockPart, IOnErrorSubblock
	{
		public OnErrorSubblock() : base(BlockKind.Try, PartRole.Middle, "On Error")
		{
		}

		internal override bool Detachable
		{
			get { return false; }
		}

		internal override Arrival Arrive(bool jumped)
		{
			return jumped ? Arrival.Stop : Arrival.ToNextPart;
		}
	}

	/// <summary>Runs after the Try part and after the On Error part alike.</summary>
	internal sealed class FinallySubblock : BlockPart, IFinallySubblock
	{
		public FinallySubblock() : base(BlockKind.Try, PartRole.Middle, "Finally")
		{
		}
	}

	internal sealed class EndTrySubblock : BlockPart, IEndTrySubblock
	{
		public EndTrySubblock() : base(BlockKind.Try, PartRole.Closer, "End Try")
		{
		}
	}
}
