// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// the providers that create the statements one can insert, and their sets by category (one
// class serves as a provider set and a provider group, another as their collection and group set).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Agilent.BELDEREX.InterOpModels;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	internal sealed class ComponentProvider : IProgramComponentProvider
	{
		internal const string Statements = "Statement";
		internal const string Control = "Control";
		internal const string ErrorHandling = "Error Handling";

		/// <summary>Every statement that can be inserted; closing parts come with their block.</summary>
		internal static readonly ComponentProvider[] All =
		{
			new ComponentProvider("Assign", Statements, () => new AssignLine(), Color.SteelBlue),
			new ComponentProvider("Comment", Statements, () => new CommentLine(), Color.Gray),
			new ComponentProvider("If", Control, () => new IfSubblock(), Color.SeaGreen),
			new ComponentProvider("ElseIf", Control, () => new ElseIfSubblock(), Color.SeaGreen),
			new ComponentProvider("Else", Control, () => new ElseSubblock(), Color.SeaGreen),
			new ComponentProvider("For", Control, () => new ForSubblock(), Color.DarkOrange),
			new ComponentProvider("Exit For", Control, () => new ExitForLine(), Color.DarkOrange),
			new ComponentProvider("Loop", Control, () => new LoopSubblock(), Color.Goldenrod),
			new ComponentProvider("Exit Loop", Control, () => new ExitLoopLine(), Color.Goldenrod),
			new ComponentProvider("Try", ErrorHandling, () => new TrySubblock(), Color.IndianRed),
			new ComponentProvider("Finally", ErrorHandling, () => new FinallySubblock(), Color.IndianRed),
			new ComponentProvider("Error", ErrorHandling, () => new ErrorLine(), Color.Firebrick),
		};

		private readonly string name;
		private readonly Func<Statement> create;
		private readonly Color color;
		private RasterImageBearer icon;

		internal readonly string Category;

		private ComponentProvider(string name, string category, Func<Statement> create, Color color)
		{
			this.name = name;
			Category = category;
			this.create = create;
			this.color = color;
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>A 16 x 16 square in the statement's colour.</summary>
		public RasterImageBearer Icon
		{
			get
			{
				if (icon == null)
				{
					Bitmap image = new Bitmap(16, 16);
					using (Graphics g = Graphics.FromImage(image))
					using (Brush brush = new SolidBrush(color))
					{
						g.Clear(Color.Transparent);
						g.FillRectangle(brush, 2, 2, 12, 12);
						g.DrawRectangle(Pens.Black, 2, 2, 11, 11);
					}
					icon = new RasterImageBearer(image);
				}
				return icon;
			}
		}

		public IProgramComponent CreateProgramComponent()
		{
			return create();
		}

		/// <summary>All providers, a set a category.</summary>
		internal static ProviderSetCollection Groups()
		{
			ProviderSetCollection groups = new ProviderSetCollection();
			foreach (ComponentProvider provider in All)
			{
				groups.Add(provider);
			}
			return groups;
		}
	}

	/// <summary>The providers of one category: a candidate set, and a provider group of the same name.</summary>
	internal sealed class ProviderSet : IProgramComponentProviderSet, IProgramComponentProviderGroup
	{
		private readonly string category;
		internal readonly List<ComponentProvider> Providers = new List<ComponentProvider>();

		internal ProviderSet(string category)
		{
			this.category = category;
		}

		public string Category
		{
			get { return category; }
		}

		public string Name
		{
			get { return category; }
		}

		public int Count
		{
			get { return Providers.Count; }
		}

		public IProgramComponentProvider this[int index]
		{
			get { return Providers[index]; }
		}

		public void Sort()
		{
			Providers.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
		}
	}

	/// <summary>Provider sets by category: the candidates of a place, and the program's provider group set.</summary>
	internal sealed class ProviderSetCollection : IProgramComponentProviderSetCollection, IProgramComponentProviderGroupSet
	{
		private readonly List<ProviderSet> sets = new List<ProviderSet>();

		public int Count
		{
			get { return sets.Count; }
		}

		public IProgramComponentProviderSet this[int index]
		{
			get { return sets[index]; }
		}

		public void Sort()
		{
			sets.Sort((a, b) => string.CompareOrdinal(a.Category, b.Category));
		}

		public IEnumerator GetEnumerator()
		{
			return sets.GetEnumerator();
		}

		internal void Add(ComponentProvider provider)
		{
			ProviderSet set = sets.Find(s => s.Category == provider.Category);
			if (set == null)
			{
				set = new ProviderSet(provider.Category);
				sets.Add(set);
			}
			set.Providers.Add(provider);
		}
	}
}
