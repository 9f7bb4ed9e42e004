// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// a program that the editor lists, edits and debugs.
using System;
using System.Collections.Generic;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	/// <summary>
	/// A program: a list of statements that starts with the header ("Program") and the local variables
	/// and ends with End. Statements go in right after the selected one; a block statement goes in
	/// with its closing parts. Run and Step may be called on another thread than Abort.
	/// </summary>
	public class ProgramSequence : IProgramSequence
	{
		private readonly ComponentList items;
		private readonly LocalVariablesBlock locals = new LocalVariablesBlock();
		private readonly EndLine end = new EndLine();
		private readonly List<Statement> selection = new List<Statement>();
		private readonly ProviderSetCollection groups = ComponentProvider.Groups();
		private readonly object sync = new object();
		private Statement anchor;
		private ComponentSelectionMode selectionMode = ComponentSelectionMode.Line;
		private ComponentList clipboard = new ComponentList(null);
		private volatile Interpreter session;
		private bool running;
		private volatile bool pauseRequested;
		private volatile bool stopRequested;

		/// <summary>A new program: "Program", "Local Variables" (none defined) and "End".</summary>
		public ProgramSequence()
		{
			items = new ComponentList(this);
			items.Insert(0, new Statement[] { new ProgramHeader(), locals, end });
		}

		internal ComponentList Items
		{
			get { return items; }
		}

		internal LocalVariablesBlock Locals
		{
			get { return locals; }
		}

		public IProgramComponent Begin
		{
			get { return items.Items[0]; }
		}

		/// <summary>The statement about to run; null outside debugging and at the end of the program.</summary>
		public IProgramComponent IR
		{
			get
			{
				Interpreter run = session;
				return run == null ? null : run.IR;
			}
		}

		public IProgramComponent SelectedComponent
		{
			get { return selection.Count > 0 ? selection[0] : null; }
		}

		public int SelectedComponentCount
		{
			get { return selection.Count; }
		}

		public IProgramComponent ErrorComponent { get; set; }

		public IProgramComponentProviderGroupSet ProgramComponentProviderGroupSet
		{
			get { return groups; }
		}

		/// <summary>Line: the clicked statement. Block: its whole block, from the opening to the closing part.</summary>
		public ComponentSelectionMode ComponentSelectionMode
		{
			get { return selectionMode; }
			set
			{
				selectionMode = value;
				SelectComponent(anchor);
			}
		}

		/// <summary>True starts a debug session (initial values, IR at the first statement to run); false ends it.</summary>
		public bool DebugMode
		{
			set
			{
				lock (sync)
				{
					if (value && session == null)
					{
						session = new Interpreter(this);
					}
					else if (!value && session != null)
					{
						stopRequested = running;
						session = null;
					}
				}
			}
		}

		public void SelectComponent(IProgramComponent component)
		{
			selection.Clear();
			int index = items.Structure.IndexOf(component as Statement);
			anchor = index < 0 ? null : items.Items[index];
			if (anchor != null)
			{
				int[] range = selectionMode == ComponentSelectionMode.Block ? items.Structure.BlockRange(index) : new int[] { index, index };
				selection.AddRange(items.Items.GetRange(range[0], range[1] - range[0] + 1));
			}
		}

		internal bool IsSelected(Statement statement)
		{
			return selection.Contains(statement);
		}

		public void InsertComponent(IProgramComponent component)
		{
			Statement statement = (Statement)component;
			if (statement.List != null)
			{
				throw new InvalidOperationException("The component is in a program already.");
			}
			items.Insert(insertionIndex(), statement.TakeBlock());
			SelectComponent(statement);
		}

		public void InitializeComponent(IProgramComponent component)
		{
			Statement statement = component as Statement;
			if (statement != null)
			{
				statement.Initialize(this);
			}
		}

		/// <summary>The statements that may be inserted right after that component, by category; null where none may.</summary>
		public IProgramComponentProviderSetCollection GetProviderCandidates(IProgramComponent component)
		{
			int index = items.Structure.IndexOf(component as Statement);
			if (index < 0)
			{
				return null;
			}
			ProviderSetCollection candidates = new ProviderSetCollection();
			foreach (ComponentProvider provider in ComponentProvider.All)
			{
				if (fits(index + 1, ((Statement)provider.CreateProgramComponent()).TakeBlock()))
				{
					candidates.Add(provider);
				}
			}
			return candidates.Count == 0 ? null : candidates;
		}

		public bool IsSelectedComponentRemovable()
		{
			return selection.Count > 0 && selection.TrueForAll(s => s.Role != PartRole.Fixed)
				&& (selectionMode == ComponentSelectionMode.Block || selection[0].Detachable);
		}

		public bool IsSelectedComponentDuplicatable()
		{
			return IsSelectedComponentRemovable();
		}

		/// <summary>Removes the selection with what belongs to it; returns the first removed statement, or null.</summary>
		public IProgramComponent RemoveSelectedComponent()
		{
			if (!IsSelectedComponentRemovable())
			{
				return null;
			}
			int[] range = editRange();
			List<Statement> removed = items.Remove(range[0], range[1] - range[0] + 1);
			new ComponentList(null).Insert(0, removed);
			SelectComponent(items.Items[range[0] - 1]);
			return removed[0];
		}

		public void DiscardComponentList(IProgramComponent component)
		{
			Statement statement = component as Statement;
			if (statement != null && statement.List != null && statement.List.Sequence == null && statement.List != clipboard)
			{
				statement.List.Remove(0, statement.List.Items.Count);
			}
		}

		public void CopySelectedComponent()
		{
			if (IsSelectedComponentDuplicatable())
			{
				int[] range = editRange();
				clipboard = new ComponentList(null);
				clipboard.Insert(0, items.Items.GetRange(range[0], range[1] - range[0] + 1).ConvertAll(s => s.Copy()));
			}
		}

		public void CutSelectedComponent()
		{
			CopySelectedComponent();
			DiscardComponentList(RemoveSelectedComponent());
		}

		/// <summary>Pastes copies of the clipboard right after the selected statement; PasteFailedException where they do not fit, unless forced.</summary>
		public void PasteComponent(bool force)
		{
			if (IsClipBoardEmpty())
			{
				return;
			}
			int at = insertionIndex();
			List<Statement> copies = clipboard.Items.ConvertAll(s => s.Copy());
			if (!force && !fits(at, copies))
			{
				throw new PasteFailedException("The statements do not fit at this place of the program.");
			}
			items.Insert(at, copies);
		}

		public bool IsClipBoardEmpty()
		{
			return clipboard.Items.Count == 0;
		}

		public void CommentOutSelectedComponent()
		{
			setCommentOut(true);
		}

		public void UncommentSelectedComponent()
		{
			setCommentOut(false);
		}

		public IIdentifiableScriptObjectPool GetInstanciatedScriptObjectPool(IProgramComponent component)
		{
			Interpreter run = session;
			return run != null ? run.Variables : locals.CreatePool(null);
		}

		public void Run()
		{
			execute(false);
		}

		public void Step()
		{
			execute(true);
		}

		/// <summary>False: a run stops before its next statement (ProgramAbortedException). True: the run ends (IR = null).</summary>
		public void Abort(bool force)
		{
			lock (sync)
			{
				if (running)
				{
					stopRequested |= force;
					pauseRequested |= !force;
				}
				else if (force && session != null)
				{
					session.IR = null;
				}
			}
		}

		// Runs from IR: one statement, or until a break point (not the first statement), a pause or the end.
		private void execute(bool single)
		{
			Interpreter run;
			lock (sync)
			{
				if (session == null)
				{
					session = new Interpreter(this);
				}
				run = session;
				running = true;
			}
			try
			{
				for (bool first = true; run.IR != null && (first || !single); first = false)
				{
					if (stopRequested)
					{
						run.IR = null;
					}
					else if (!single && !first && run.IR.BreakPointOn)
					{
						throw new ProgramAbortedException("Stopped at a break point.");
					}
					else if (!single && pauseRequested)
					{
						throw new ProgramAbortedException("Paused.");
					}
					else
					{
						run.ExecuteIR();
					}
				}
			}
			finally
			{
				lock (sync)
				{
					running = false;
					pauseRequested = false;
					if (stopRequested)
					{
						run.IR = null;
						stopRequested = false;
					}
				}
			}
		}

		// After the last selected statement, kept between the local variables and End.
		private int insertionIndex()
		{
			ProgramStructure structure = items.Structure;
			int at = selection.Count > 0 ? structure.IndexOf(selection[selection.Count - 1]) + 1 : structure.IndexOf(end);
			return Math.Max(structure.IndexOf(locals) + 1, Math.Min(structure.IndexOf(end), at));
		}

		// Whether inserting the statements there leaves no statement out of place that was not before.
		private bool fits(int at, IList<Statement> statements)
		{
			List<Statement> trial = new List<Statement>(items.Items);
			trial.InsertRange(at, statements);
			HashSet<Statement> before = items.Structure.Misplaced;
			foreach (Statement statement in new ProgramStructure(trial).Misplaced)
			{
				if (!before.Contains(statement))
				{
					return false;
				}
			}
			return true;
		}

		// What an edit of the selection takes: see ProgramStructure.EditRange.
		private int[] editRange()
		{
			ProgramStructure structure = items.Structure;
			int first = int.MaxValue;
			int last = -1;
			foreach (Statement statement in selection)
			{
				int[] range = structure.EditRange(structure.IndexOf(statement));
				first = Math.Min(first, range[0]);
				last = Math.Max(last, range[1]);
			}
			return new int[] { first, last };
		}

		// Marks the selection with what belongs to it; an uncommented statement also uncomments
		// the blocks and parts around it, so that it does not stay inside a commented-out one.
		private void setCommentOut(bool on)
		{
			if (selection.Count == 0)
			{
				return;
			}
			ProgramStructure structure = items.Structure;
			int[] range = editRange();
			for (int i = range[0]; i <= range[1]; i++)
			{
				structure.At(i).CommentedOut = on && structure.At(i).Role != PartRole.Fixed;
			}
			for (int head = on ? -1 : range[0]; head >= 0; )
			{
				Block block = structure.BlockOf(head);
				if (block == null)
				{
					head = structure.Parent(head);
					continue;
				}
				structure.At(head).CommentedOut = false;
				structure.At(block.Opener).CommentedOut = false;
				structure.At(block.Last).CommentedOut = false;
				head = structure.Parent(block.Opener);
			}
			items.Changed();
		}
	}
}
