// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// the local variables block of a program and its four kinds of variable definitions.
using System;
using System.Collections.Generic;
using Agilent.BELDEREX.DataModels;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	internal abstract class VariableDefinition : ILocalVariableDefinition
	{
		protected VariableDefinition(string name)
		{
			Name = name;
			Description = "";
		}

		public string Name { get; set; }

		public string Description { get; set; }

		/// <summary>The kind and the initial value as the listing shows them, e.g. "Numeric A = 0".</summary>
		protected abstract string Definition { get; }

		internal string Text
		{
			get { return string.IsNullOrEmpty(Description) ? Definition : Definition + "  ! " + Description; }
		}

		/// <summary>A variable holding the initial value.</summary>
		internal abstract Variable CreateVariable();
	}

	internal sealed class NumericVariableDefinition : VariableDefinition, INumericVariableDefinition
	{
		private double value;

		internal NumericVariableDefinition(string name) : base(name)
		{
		}

		public IQualifiedDouble Value
		{
			get { return new FullScaleQualifiedDouble(value); }
			set { this.value = value.Value; }
		}

		protected override string Definition
		{
			get { return "Numeric " + Name + " = " + UnitPrefixConverter.ConvertToString(value); }
		}

		internal override Variable CreateVariable()
		{
			return new NumericVariable(Name, value);
		}
	}

	internal sealed class StringVariableDefinition : VariableDefinition, IStringVariableDefinition
	{
		private string value = "";

		internal StringVariableDefinition(string name) : base(name)
		{
		}

		public string Value
		{
			get { return value; }
			set { this.value = value ?? ""; }
		}

		protected override string Definition
		{
			get { return "String " + Name + " = \"" + value + "\""; }
		}

		internal override Variable CreateVariable()
		{
			return new StringVariable(Name, value);
		}
	}

	/// <summary>A channel variable starts unset (its descriptor names no channel) until a statement assigns one.</summary>
	internal sealed class ChannelVariableDefinition : VariableDefinition, IChannelVariableDefinition
	{
		internal ChannelVariableDefinition(string name) : base(name)
		{
		}

		protected override string Definition
		{
			get { return "Channel " + Name; }
		}

		internal override Variable CreateVariable()
		{
			return new ChannelVariable(Name, "");
		}
	}

	/// <summary>Count numbers, either evenly from From to To, or from From by Step.</summary>
	internal sealed class VectorDataVariableDefinition : VariableDefinition, IVectorDataVariableDefinition
	{
		private int count = 10;
		private double fromToFrom;
		private double fromToTo = 9;
		private double fromStepFrom;
		private double fromStepStep = 1;

		internal VectorDataVariableDefinition(string name) : base(name)
		{
			Type = InitialValueType.FromTo;
		}

		public InitialValueType Type { get; set; }

		public IQualifiedDouble Count
		{
			get { return new IntegralQualifiedDouble(count); }
			set { count = Math.Max(1, (int)Math.Round(value.Value)); }
		}

		public IQualifiedDouble FromToFromValue
		{
			get { return new FullScaleQualifiedDouble(fromToFrom); }
			set { fromToFrom = value.Value; }
		}

		public IQualifiedDouble FromToToValue
		{
			get { return new FullScaleQualifiedDouble(fromToTo); }
			set { fromToTo = value.Value; }
		}

		public IQualifiedDouble FromStepFromValue
		{
			get { return new FullScaleQualifiedDouble(fromStepFrom); }
			set { fromStepFrom = value.Value; }
		}

		public IQualifiedDouble FromStepStepValue
		{
			get { return new FullScaleQualifiedDouble(fromStepStep); }
			set { fromStepStep = value.Value; }
		}

		protected override string Definition
		{
			get
			{
				string values = Type == InitialValueType.FromTo
					? UnitPrefixConverter.ConvertToString(fromToFrom) + " To " + UnitPrefixConverter.ConvertToString(fromToTo)
					: UnitPrefixConverter.ConvertToString(fromStepFrom) + " Step " + UnitPrefixConverter.ConvertToString(fromStepStep);
				return "Vector " + Name + "[" + count + "] = " + values;
			}
		}

		internal override Variable CreateVariable()
		{
			double[] values = new double[count];
			for (int i = 0; i < count; i++)
			{
				values[i] = Type == InitialValueType.FromStep ? fromStepFrom + fromStepStep * i
					: count == 1 ? fromToFrom : fromToFrom + (fromToTo - fromToFrom) * i / (count - 1);
			}
			return new VectorVariable(Name, values);
		}
	}

	internal sealed class LocalVariablesBlock : Statement, ILocalVariablesDefinitionSubblock
	{
		private readonly List<VariableDefinition> definitions = new List<VariableDefinition>();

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
			get { return "Local Variables"; }
		}

		internal override string[] SubLines
		{
			get { return definitions.ConvertAll(d => d.Text).ToArray(); }
		}

		public ILocalVariableDefinition[] LocalVariableDefinitions
		{
			get { return definitions.ToArray(); }
		}

		public ILocalVariableDefinition CreateNumericVariableDefinition()
		{
			return new NumericVariableDefinition(FreshName("A", "B", "C", "D"));
		}

		public ILocalVariableDefinition CreateVectorDataVariableDefinition()
		{
			return new VectorDataVariableDefinition(FreshName("V"));
		}

		public ILocalVariableDefinition CreateStringVariableDefinition()
		{
			return new StringVariableDefinition(FreshName("S"));
		}

		public ILocalVariableDefinition CreateChannelVariableDefinition()
		{
			return new ChannelVariableDefinition(FreshName("Ch"));
		}

		public void Add(ILocalVariableDefinition definition)
		{
			VariableDefinition d = (VariableDefinition)definition;
			if (!definitions.Contains(d))
			{
				definitions.Add(d);
			}
		}

		public void Remove(ILocalVariableDefinition definition)
		{
			definitions.Remove((VariableDefinition)definition);
		}

		public void MoveBefore(ILocalVariableDefinition definition, ILocalVariableDefinition reference)
		{
			move(definition, reference, 0);
		}

		public void MoveAdter(ILocalVariableDefinition definition, ILocalVariableDefinition reference)
		{
			move(definition, reference, 1);
		}

		private void move(ILocalVariableDefinition definition, ILocalVariableDefinition reference, int offset)
		{
			VariableDefinition d = (VariableDefinition)definition;
			VariableDefinition r = (VariableDefinition)reference;
			if (d == r || !definitions.Contains(r) || !definitions.Remove(d))
			{
				return;
			}
			definitions.Insert(definitions.IndexOf(r) + offset, d);
		}

		internal VariableDefinition Find(string name)
		{
			return definitions.Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The first of stem, stem1, stem2 ... (over the stems in turn) that no definition has.</summary>
		internal string FreshName(params string[] stems)
		{
			return FreshName(name => Find(name) == null, stems);
		}

		internal static string FreshName(Predicate<string> free, params string[] stems)
		{
			for (int n = 0; ; n++)
			{
				foreach (string stem in stems)
				{
					string name = n == 0 ? stem : stem + n;
					if (free(name))
					{
						return name;
					}
				}
			}
		}

		internal string[] Names()
		{
			return definitions.ConvertAll(d => d.Name).ToArray();
		}

		/// <summary>New variables with the initial values, those the filter takes (all when it is null).</summary>
		internal VariablePool CreatePool(Predicate<Variable> filter)
		{
			List<IIdentifiableScriptObject> variables = new List<IIdentifiableScriptObject>();
			foreach (VariableDefinition definition in definitions)
			{
				Variable variable = definition.CreateVariable();
				if (filter == null || filter(variable))
				{
					variables.Add(variable);
				}
			}
			return new VariablePool(variables);
		}
	}
}
