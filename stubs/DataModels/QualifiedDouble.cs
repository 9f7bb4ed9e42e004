// Stand-in for the maker's data models, Agilent.BELDEREX.DataModels: numbers with a qualifier,
// and the unit prefix conversion of the script's numeric literals.
using System;
using System.Globalization;

namespace Agilent.BELDEREX.DataModels
{
	/// <summary>A real number, shown with its unit prefix (1m, 10u, 2k).</summary>
	public class FullScaleQualifiedDouble : IQualifiedDouble
	{
		private double value;

		public FullScaleQualifiedDouble(double value)
		{
			this.value = value;
		}

		public virtual double Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public IQualifiedDouble Add(IQualifiedDouble v) { return Create(Value + v.Value); }
		public IQualifiedDouble Sub(IQualifiedDouble v) { return Create(Value - v.Value); }
		public IQualifiedDouble Mul(IQualifiedDouble v) { return Create(Value * v.Value); }
		public IQualifiedDouble Div(IQualifiedDouble v) { return Create(Value / v.Value); }

		protected virtual IQualifiedDouble Create(double v)
		{
			return new FullScaleQualifiedDouble(v);
		}

		public override string ToString()
		{
			return UnitPrefixConverter.ConvertToString(Value);
		}
	}

	/// <summary>A whole number (a count).</summary>
	public class IntegralQualifiedDouble : FullScaleQualifiedDouble
	{
		public IntegralQualifiedDouble(double value) : base(Math.Round(value))
		{
		}

		public override double Value
		{
			get { return base.Value; }
			set { base.Value = Math.Round(value); }
		}

		public override string ToString()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}
	}

	public static class UnitPrefixConverter
	{
		private const string Prefixes = "afpnum kMGT";

		/// <summary>Reads "1.5", "1m", "10u", "2k", "1e-3"; throws FormatException on anything else.</summary>
		public static double ConvertToDouble(string text)
		{
			string s = (text ?? "").Trim();
			double scale = 1;
			if (s.Length > 1)
			{
				int p = Prefixes.IndexOf(s[s.Length - 1]);
				if (p >= 0 && s[s.Length - 1] != ' ')
				{
					scale = Math.Pow(1000, p - 6);
					s = s.Substring(0, s.Length - 1);
				}
			}
			return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture) * scale;
		}

		public static string ConvertToString(double value)
		{
			double a = Math.Abs(value);
			if (a == 0 || double.IsNaN(a) || double.IsInfinity(a) || (a >= 1 && a < 1000))
			{
				return value.ToString("G6", CultureInfo.InvariantCulture);
			}
			int p = Math.Max(0, Math.Min(Prefixes.Length - 1, (int)Math.Floor(Math.Log10(a) / 3) + 6));
			return (value / Math.Pow(1000, p - 6)).ToString("G6", CultureInfo.InvariantCulture) + Prefixes[p].ToString().Trim();
		}
	}
}
