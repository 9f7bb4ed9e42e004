// Stand-in for the maker's GUI kit, Agilent.BELDEREX.GuiModels: the proxies that bind a field
// to a value of the program model through the editor's get/set methods.
using System;
using System.Collections.Generic;
using Agilent.BELDEREX.DataModels;
using Agilent.BELDEREX.Nls;

namespace Agilent.BELDEREX.GuiModels
{
	/// <summary>What a field's coordinator asks of the proxy bound to it.</summary>
	public abstract class FieldProxy
	{
		internal FieldCoordinator Field;

		/// <summary>The text the field shows.</summary>
		internal abstract string Read();

		/// <summary>Hands a text typed into the field to the model; throws NlsException when it is refused.</summary>
		internal abstract void Write(string text);

		internal virtual string[] Candidates()
		{
			return null;
		}

		internal virtual bool CanStep
		{
			get { return false; }
		}

		/// <summary>Steps the value up or down (where CanStep) and returns the text to show.</summary>
		internal virtual string Step(bool up)
		{
			return Read();
		}

		/// <summary>The Manip interfaces: the bound field reads the value again.</summary>
		public void AssertValueChange()
		{
			if (Field != null)
			{
				Field.ShowValue();
			}
		}

		/// <summary>The bound field reads its candidate list again.</summary>
		public void AssertCandidatesChange()
		{
			if (Field != null)
			{
				Field.ShowCandidates();
			}
		}
	}

	/// <summary>A value of type T, or a script text where the model holds an expression instead.</summary>
	public abstract class ValueProxy<T> : FieldProxy
	{
		public delegate void SetValueMethod(T value);
		public delegate T GetValueMethod();
		public delegate void SetScriptMethod(string script);
		public delegate string GetScriptMethod();
		public delegate T[] EnumeratingMethod();

		protected readonly SetValueMethod setValue;
		protected readonly GetValueMethod getValue;
		protected readonly SetScriptMethod setScript;
		protected readonly GetScriptMethod getScript;
		protected readonly EnumeratingMethod enumerate;

		protected ValueProxy(SetValueMethod setValue, GetValueMethod getValue, SetScriptMethod setScript, GetScriptMethod getScript, EnumeratingMethod enumerate)
		{
			this.setValue = setValue;
			this.getValue = getValue;
			this.setScript = setScript;
			this.getScript = getScript;
			this.enumerate = enumerate;
		}

		/// <summary>Reads a typed text as a value; false where it is no value (it may be a script).</summary>
		protected abstract bool Parse(string text, out T value);

		protected virtual string Format(T value)
		{
			return value.ToString();
		}

		protected virtual string Refusal(string text)
		{
			return string.Format("\"{0}\" is not a valid entry here.", text);
		}

		internal override string Read()
		{
			string script = getScript != null ? getScript() : null;
			if (script != null)
			{
				return script;
			}
			T value = getValue != null ? getValue() : default(T);
			return value != null ? Format(value) : "";
		}

		internal override void Write(string text)
		{
			T value;
			if (Parse(text, out value))
			{
				if (setValue == null)
				{
					throw new NlsException("This field cannot be changed.");
				}
				setValue(value);
			}
			else if (setScript != null)
			{
				setScript(text.Trim());
			}
			else
			{
				throw new NlsException(Refusal(text));
			}
		}

		internal override string[] Candidates()
		{
			if (enumerate == null)
			{
				return null;
			}
			List<string> names = new List<string>();
			foreach (T value in enumerate() ?? new T[0])
			{
				if (value != null)
				{
					names.Add(Format(value));
				}
			}
			return names.ToArray();
		}
	}

	/// <summary>A number with unit prefix ("1.5m"); a text that is no number goes to SetScriptMethod where there is one.</summary>
	public class NumericProxy : ValueProxy<IQualifiedDouble>, INumericProxyManip
	{
		/// <summary>A bound of the values the field takes (the 5th and 6th arguments: lower and upper).</summary>
		public delegate IQualifiedDouble LimitMethod();

		private readonly LimitMethod getMinimum;
		private readonly LimitMethod getMaximum;

		public NumericProxy(SetValueMethod setValue, GetValueMethod getValue, SetScriptMethod setScript, GetScriptMethod getScript, LimitMethod getMinimum, LimitMethod getMaximum)
			: base(setValue, getValue, setScript, getScript, null)
		{
			this.getMinimum = getMinimum;
			this.getMaximum = getMaximum;
		}

		protected override bool Parse(string text, out IQualifiedDouble value)
		{
			value = null;
			double v;
			try
			{
				v = UnitPrefixConverter.ConvertToDouble(text);
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
			if (double.IsNaN(v) || double.IsInfinity(v))
			{
				return false;
			}
			value = new FullScaleQualifiedDouble(v);
			IQualifiedDouble min = getMinimum != null ? getMinimum() : null;
			IQualifiedDouble max = getMaximum != null ? getMaximum() : null;
			if (min != null && v < min.Value)
			{
				throw new NlsException(string.Format("{0} is below the lowest value, {1}.", value, min));
			}
			if (max != null && v > max.Value)
			{
				throw new NlsException(string.Format("{0} is above the highest value, {1}.", value, max));
			}
			return true;
		}

		protected override string Refusal(string text)
		{
			return string.Format("\"{0}\" is not a number.", text);
		}
	}

	/// <summary>A number that the field can also step up and down (Up and Down keys).</summary>
	public class ExtendedNumericProxy : NumericProxy
	{
		public delegate IQualifiedDouble IncrementMethod(uint step);
		public delegate IQualifiedDouble DecrementMethod(uint step);

		private readonly IncrementMethod increment;
		private readonly DecrementMethod decrement;

		public ExtendedNumericProxy(SetValueMethod setValue, GetValueMethod getValue, IncrementMethod increment, DecrementMethod decrement)
			: base(setValue, getValue, null, null, null, null)
		{
			this.increment = increment;
			this.decrement = decrement;
		}

		internal override bool CanStep
		{
			get { return increment != null && decrement != null; }
		}

		internal override string Step(bool up)
		{
			IQualifiedDouble v = up ? increment(1) : decrement(1);
			return v != null ? Format(v) : Read();
		}
	}

	/// <summary>A text; while the model shows a script (GetScriptMethod), a typed text goes to SetScriptMethod.</summary>
	public class StringProxy : ValueProxy<string>, IStringProxyManip
	{
		public StringProxy(SetValueMethod setValue, GetValueMethod getValue, SetScriptMethod setScript, GetScriptMethod getScript, EnumeratingMethod enumerate)
			: base(setValue, getValue, setScript, getScript, enumerate)
		{
		}

		protected override bool Parse(string text, out string value)
		{
			value = text;
			return setScript == null || getScript == null || getScript() == null;
		}
	}

	/// <summary>One of the descriptors that EnumeratingMethod offers, shown and chosen by its name.</summary>
	public class DescriptorProxy : ValueProxy<IDescriptor>, IDescriptorProxyManip
	{
		public DescriptorProxy(SetValueMethod setValue, GetValueMethod getValue, SetScriptMethod setScript, GetScriptMethod getScript, EnumeratingMethod enumerate)
			: base(setValue, getValue, setScript, getScript, enumerate)
		{
		}

		protected override bool Parse(string text, out IDescriptor value)
		{
			value = null;
			foreach (IDescriptor d in (enumerate != null ? enumerate() : null) ?? new IDescriptor[0])
			{
				if (d != null && d.Name == text.Trim())
				{
					value = d;
					return true;
				}
			}
			return false;
		}

		protected override string Format(IDescriptor value)
		{
			return value.Name;
		}

		protected override string Refusal(string text)
		{
			return string.Format("\"{0}\" is not one of the choices.", text);
		}
	}
}
