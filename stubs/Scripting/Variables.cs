// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.ServiceInterface:
// the variables of a program (numeric, string, channel, vector data), the pool that holds them,
// and the conversions of a script's values.
using System;
using System.Collections.Generic;
using System.Globalization;
using Agilent.BELDEREX.DataModels;

namespace Agilent.BELDEREX.Scripting.ServiceInterface
{
	/// <summary>An error of a running script: a Try's OnError part catches it.</summary>
	[Serializable]
	internal class ScriptException : Exception
	{
		internal ScriptException(string message) : base(message)
		{
		}
	}

	internal static class ScriptValues
	{
		internal static double ToNumber(object value)
		{
			double number;
			if (value is string)
			{
				try
				{
					number = UnitPrefixConverter.ConvertToDouble((string)value);
				}
				catch (FormatException)
				{
					throw new ScriptException("\"" + value + "\" is not a number.");
				}
			}
			else if (value == null || value is DBNull || value is bool || !(value is IConvertible))
			{
				throw new ScriptException("A number is needed, not " + Describe(value) + ".");
			}
			else
			{
				number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			}
			if (double.IsNaN(number) || double.IsInfinity(number))
			{
				throw new ScriptException("The result is not a finite number.");
			}
			return number;
		}

		internal static string ToText(object value)
		{
			if (value == null || value is DBNull)
			{
				throw new ScriptException("The expression has no value.");
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		internal static bool ToCondition(object value)
		{
			if (value is bool)
			{
				return (bool)value;
			}
			if (value is string || value is DBNull || !(value is IConvertible))
			{
				throw new ScriptException("A condition is needed, not " + Describe(value) + ".");
			}
			return ToNumber(value) != 0;
		}

		private static string Describe(object value)
		{
			return value == null || value is DBNull ? "nothing" : "\"" + Convert.ToString(value, CultureInfo.InvariantCulture) + "\"";
		}
	}

	internal abstract class Variable : IVariable
	{
		private readonly string label;

		protected Variable(string label)
		{
			this.label = label;
		}

		public string Label
		{
			get { return label; }
		}

		public abstract object Obj { get; set; }

		public object TypedValue
		{
			get { return Obj; }
		}

		/// <summary>The marker type the inspectors filter by (INumericType, IStringType, ...).</summary>
		internal abstract Type EvaluationType { get; }

		/// <summary>The value an expression sees.</summary>
		internal abstract object Value { get; }

		/// <summary>Stores the result of an expression.</summary>
		internal abstract void Store(object value);
	}

	internal sealed class NumericVariable : Variable
	{
		internal double Number;

		internal NumericVariable(string label, double number) : base(label)
		{
			Number = number;
		}

		public override object Obj
		{
			get { return new FullScaleQualifiedDouble(Number); }
			set { Number = ((IQualifiedDouble)value).Value; }
		}

		internal override Type EvaluationType
		{
			get { return typeof(INumericType); }
		}

		internal override object Value
		{
			get { return Number; }
		}

		internal override void Store(object value)
		{
			Number = ScriptValues.ToNumber(value);
		}
	}

	internal sealed class StringVariable : Variable
	{
		private string text;

		internal StringVariable(string label, string text) : base(label)
		{
			this.text = text ?? "";
		}

		public override object Obj
		{
			get { return text; }
			set { text = (string)value ?? ""; }
		}

		internal override Type EvaluationType
		{
			get { return typeof(IStringType); }
		}

		internal override object Value
		{
			get { return text; }
		}

		internal override void Store(object value)
		{
			text = ScriptValues.ToText(value);
		}
	}

	/// <summary>A channel of the instrument, named by its descriptor (e.g. "SMU1"); "" when not set yet.</summary>
	internal sealed class Descriptor : IDescriptor
	{
		private readonly string name;

		internal Descriptor(string name)
		{
			this.name = name ?? "";
		}

		public string Name
		{
			get { return name; }
		}

		public override string ToString()
		{
			return name;
		}
	}

	internal sealed class ChannelVariable : Variable
	{
		private IDescriptor channel;

		internal ChannelVariable(string label, string channel) : base(label)
		{
			this.channel = new Descriptor(channel);
		}

		public override object Obj
		{
			get { return channel; }
			set { channel = value is IDescriptor ? new Descriptor(((IDescriptor)value).Name) : new Descriptor((string)value); }
		}

		internal override Type EvaluationType
		{
			get { return typeof(IDescriptorType); }
		}

		internal override object Value
		{
			get { return channel.Name; }
		}

		internal override void Store(object value)
		{
			channel = new Descriptor(ScriptValues.ToText(value));
		}
	}

	/// <summary>One row of numbers: dimension 0, index 0 .. Count-1.</summary>
	internal sealed class VectorData : IVectorDataType
	{
		private readonly double[] values;

		internal VectorData(double[] values)
		{
			this.values = values;
		}

		public int Count
		{
			get { return values.Length; }
		}

		public int Dimension
		{
			get { return 1; }
		}

		public IQualifiedDouble this[int dimension, int index]
		{
			get { return new FullScaleQualifiedDouble(values[Check(dimension, index)]); }
			set { values[Check(dimension, index)] = value.Value; }
		}

		private int Check(int dimension, int index)
		{
			if (dimension != 0 || index < 0 || index >= values.Length)
			{
				throw new IndexOutOfRangeException("There is no element (" + (dimension + 1) + ", " + (index + 1) + ").");
			}
			return index;
		}
	}

	internal sealed class VectorVariable : Variable
	{
		private VectorData data;

		internal VectorVariable(string label, double[] values) : base(label)
		{
			data = new VectorData(values);
		}

		public override object Obj
		{
			get { return data; }
			set
			{
				IVectorDataType other = (IVectorDataType)value;
				double[] values = new double[other.Count];
				for (int i = 0; i < values.Length; i++)
				{
					values[i] = other[0, i].Value;
				}
				data = new VectorData(values);
			}
		}

		internal override Type EvaluationType
		{
			get { return typeof(IVectorDataType); }
		}

		internal override object Value
		{
			get { throw new ScriptException(Label + " is vector data: name one element, e.g. " + Label + "[1]."); }
		}

		internal override void Store(object value)
		{
			throw new ScriptException(Label + " is vector data: assign one element, e.g. " + Label + "[1].");
		}

		/// <summary>The element at a 1-based position.</summary>
		internal double GetElement(double position)
		{
			return data[0, Index(position)].Value;
		}

		internal void SetElement(double position, object value)
		{
			data[0, Index(position)] = new FullScaleQualifiedDouble(ScriptValues.ToNumber(value));
		}

		private int Index(double position)
		{
			if (position != Math.Floor(position) || position < 1 || position > data.Count)
			{
				throw new ScriptException(Label + "[" + position.ToString(CultureInfo.InvariantCulture) + "] is out of range 1 to " + data.Count + ".");
			}
			return (int)position - 1;
		}
	}

	internal sealed class VariablePool : IIdentifiableScriptObjectPool
	{
		private readonly List<IIdentifiableScriptObject> objects;

		internal VariablePool(IEnumerable<IIdentifiableScriptObject> objects)
		{
			this.objects = new List<IIdentifiableScriptObject>(objects);
		}

		public int Count
		{
			get { return objects.Count; }
		}

		public IIdentifiableScriptObjectPool Parent
		{
			get { return null; }
		}

		public IIdentifiableScriptObject this[int index]
		{
			get { return objects[index]; }
		}

		/// <summary>The object of that name (names are not case-sensitive), or null.</summary>
		public IIdentifiableScriptObject QueryObject(string name)
		{
			return objects.Find(o => string.Equals(o.Label, name, StringComparison.OrdinalIgnoreCase));
		}

		public IIdentifiableScriptObjectPool QueryObjectsByIDAndTypedEvaluationType(Type idType, Type evaluationType)
		{
			return new VariablePool(objects.FindAll(o => idType.IsInstanceOfType(o)
				&& o is Variable && evaluationType.IsAssignableFrom(((Variable)o).EvaluationType)));
		}
	}
}
