// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// the nesting of a list of statements (blocks, their parts and sections, depth, comment-out),
// and the statements that do not fit where they stand.
using System.Collections.Generic;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	/// <summary>A block: the indexes of its opening, middle and closing parts.</summary>
	internal sealed class Block
	{
		internal readonly BlockKind Kind;
		internal readonly List<int> Parts = new List<int>();
		internal bool Closed;

		internal Block(BlockKind kind, int opener)
		{
			Kind = kind;
			Parts.Add(opener);
		}

		internal int Opener
		{
			get { return Parts[0]; }
		}

		internal int Last
		{
			get { return Parts[Parts.Count - 1]; }
		}
	}

	internal sealed class ProgramStructure
	{
		private readonly IList<Statement> items;
		private readonly Dictionary<Statement, int> indexes = new Dictionary<Statement, int>();
		private readonly int[] depth;
		private readonly int[] parent;
		private readonly Block[] blocks;
		private readonly bool[] commented;
		private readonly List<Block> all = new List<Block>();

		/// <summary>The statements that do not fit where they stand.</summary>
		internal readonly HashSet<Statement> Misplaced = new HashSet<Statement>();

		internal ProgramStructure(IList<Statement> items)
		{
			this.items = items;
			depth = new int[items.Count];
			parent = new int[items.Count];
			blocks = new Block[items.Count];
			commented = new bool[items.Count];
			List<Block> open = new List<Block>();
			int locals = firstIndex(s => s is ILocalVariablesDefinitionSubblock);
			int end = firstIndex(s => s is IEndLine);
			for (int i = 0; i < items.Count; i++)
			{
				Statement s = items[i];
				indexes[s] = i;
				Block top = open.Count > 0 ? open[open.Count - 1] : null;
				parent[i] = top == null ? -1 : top.Last;
				depth[i] = open.Count;
				if (s.Role == PartRole.Opener)
				{
					blocks[i] = new Block(s.Kind, i);
					all.Add(blocks[i]);
					open.Add(blocks[i]);
				}
				else if (s.Role == PartRole.Middle || s.Role == PartRole.Closer)
				{
					if (top != null && top.Kind == s.Kind)
					{
						top.Parts.Add(i);
						blocks[i] = top;
						depth[i]--;
						parent[i] = parent[top.Opener];
						if (s.Role == PartRole.Closer)
						{
							top.Closed = true;
							open.Remove(top);
						}
					}
					else
					{
						Misplaced.Add(s);
					}
				}
				commented[i] = s.CommentedOut
					|| (parent[i] >= 0 && commented[parent[i]])
					|| (blocks[i] != null && blocks[i].Opener != i && commented[blocks[i].Opener]);
				if ((i < locals && s.Role != PartRole.Fixed) || (end >= 0 && i > end))
				{
					Misplaced.Add(s);
				}
			}
			foreach (Block block in open)
			{
				Misplaced.Add(items[block.Opener]);
			}
			foreach (Block block in all)
			{
				checkOrder(block);
			}
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].ExitsFrom != BlockKind.None && Enclosing(i, items[i].ExitsFrom) < 0)
				{
					Misplaced.Add(items[i]);
				}
			}
		}

		private int firstIndex(System.Predicate<Statement> match)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (match(items[i]))
				{
					return i;
				}
			}
			return -1;
		}

		// If: ElseIf parts, then at most one Else. Try: one OnError, then at most one Finally.
		private void checkOrder(Block block)
		{
			bool onError = false;
			bool last = false;
			for (int k = 1; k < block.Parts.Count && items[block.Parts[k]].Role == PartRole.Middle; k++)
			{
				Statement part = items[block.Parts[k]];
				if (last || (block.Kind == BlockKind.Try && (part is IOnErrorSubblock) == onError))
				{
					Misplaced.Add(part);
				}
				onError |= part is IOnErrorSubblock;
				last |= part is IElseSubblock || part is IFinallySubblock;
			}
			if (block.Kind == BlockKind.Try && !onError)
			{
				Misplaced.Add(items[block.Opener]);
			}
		}

		internal int IndexOf(Statement statement)
		{
			int index;
			return statement != null && indexes.TryGetValue(statement, out index) ? index : -1;
		}

		internal Statement At(int index)
		{
			return items[index];
		}

		internal int Depth(int index)
		{
			return depth[index];
		}

		/// <summary>The part that heads the section holding that statement, or -1 at the top level.</summary>
		internal int Parent(int index)
		{
			return parent[index];
		}

		/// <summary>The block of a block part, or null (a line, or a part that matches no block).</summary>
		internal Block BlockOf(int index)
		{
			return blocks[index];
		}

		internal bool IsCommentedOut(int index)
		{
			return commented[index];
		}

		/// <summary>The part after this part of a block (or what follows an unclosed block).</summary>
		internal int NextPart(int index)
		{
			Block block = blocks[index];
			int k = block.Parts.IndexOf(index);
			return k + 1 < block.Parts.Count ? block.Parts[k + 1] : block.Last + 1;
		}

		/// <summary>The closing part of the block (what follows it when it is unclosed).</summary>
		internal int Closer(int index)
		{
			Block block = blocks[index];
			return block.Closed ? block.Last : block.Last + 1;
		}

		internal int AfterBlock(int index)
		{
			return blocks[index].Last + 1;
		}

		/// <summary>The opening part of the innermost block of that kind around the statement, or -1.</summary>
		internal int Enclosing(int index, BlockKind kind)
		{
			for (int head = parent[index]; head >= 0; head = parent[blocks[head].Opener])
			{
				if (blocks[head].Kind == kind)
				{
					return blocks[head].Opener;
				}
			}
			return -1;
		}

		/// <summary>The OnError part that catches an error of that statement, or -1.</summary>
		internal int Handler(int index)
		{
			for (int head = parent[index]; head >= 0; head = parent[blocks[head].Opener])
			{
				Block block = blocks[head];
				if (block.Kind == BlockKind.Try && head == block.Opener)
				{
					int handler = block.Parts.Find(p => items[p] is IOnErrorSubblock);
					if (handler > 0 && !commented[handler])
					{
						return handler;
					}
				}
			}
			return -1;
		}

		/// <summary>First and last index of what Block selection takes: a whole block, or the statement.</summary>
		internal int[] BlockRange(int index)
		{
			Block block = blocks[index];
			return block == null ? new int[] { index, index } : new int[] { block.Opener, block.Last };
		}

		/// <summary>
		/// First and last index of what an edit of that statement takes: a whole block for its opening
		/// part, a part with its section for ElseIf/Else/Finally, the statement for a line.
		/// </summary>
		internal int[] EditRange(int index)
		{
			Statement s = items[index];
			if (s.Role == PartRole.Middle && s.Detachable && blocks[index] != null)
			{
				return new int[] { index, NextPart(index) - 1 };
			}
			return BlockRange(index);
		}
	}
}
