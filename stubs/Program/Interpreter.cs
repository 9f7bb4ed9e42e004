// Stand-in for the maker's scripting service, Agilent.BELDEREX.Scripting.Program.ServiceInterface:
// a debug session that runs a program's statements, and the evaluation of their expressions
// (handed to System.Data.DataTable.Compute with the variables' current values put in).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Agilent.BELDEREX.DataModels;
using Agilent.BELDEREX.Nls;
using Agilent.BELDEREX.Scripting.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Program.ServiceInterface
{
	/// <summary>
	/// One debug session: the variables with their current values and IR, the statement about to run.
	/// IR only stops at statements that run: not at the header, the local variables, comments and
	/// commented-out statements, nor at an ElseIf, Else or On Error that is passed by (they stop when
	/// their part is entered); the closing parts (Next, End If, End Loop, End Try) and End do stop.
	/// </summary>
	internal sealed class Interpreter
	{
		private readonly ProgramSequence program;
		private readonly VariablePool variables;
		private volatile Statement ir;

		/// <summary>To and Step of each For that has started, keyed by the For.</summary>
		internal readonly Dictionary<ForSubblock, double[]> ForLimits = new Dictionary<ForSubblock, double[]>();

		internal Interpreter(ProgramSequence program)
		{
			this.program = program;
			variables = program.Locals.CreatePool(null);
			GoTo(0, false);
		}

		internal Statement IR
		{
			get { return ir; }
			set { ir = value; }
		}

		internal VariablePool Variables
		{
			get { return variables; }
		}

		internal ProgramStructure Structure
		{
			get { return program.Items.Structure; }
		}

		/// <summary>
		/// Runs the statement at IR. An error goes to the On Error part of the innermost Try around
		/// the statement; without one, ErrorComponent names the statement, IR stays on it and an
		/// NlsException says what went wrong.
		/// </summary>
		internal void ExecuteIR()
		{
			Statement statement = ir;
			ProgramStructure structure = Structure;
			int index = structure.IndexOf(statement);
			if (index < 0)
			{
				ir = null;
				return;
			}
			try
			{
				if (structure.Misplaced.Contains(statement))
				{
					throw new ScriptException("The statement does not fit at this place of the program.");
				}
				statement.Execute(this, index);
			}
			catch (Exception e)
			{
				int handler = structure.Handler(index);
				if (handler >= 0)
				{
					GoTo(handler, true);
					return;
				}
				program.ErrorComponent = statement;
				throw new NlsException(statement.Text + ": " + e.Message);
			}
		}

		/// <summary>Sets IR to the first statement to stop at from that index; jumped tells a branch to a part from running into it.</summary>
		internal void GoTo(int index, bool jumped)
		{
			ProgramStructure structure = Structure;
			while (index >= 0 && index < program.Items.Items.Count)
			{
				Statement s = structure.At(index);
				bool off = structure.IsCommentedOut(index);
				if (s.Role == PartRole.Middle && structure.BlockOf(index) != null)
				{
					Arrival arrival = off ? Arrival.ToNextPart : s.Arrive(jumped);
					if (arrival == Arrival.Stop)
					{
						ir = s;
						return;
					}
					jumped = arrival == Arrival.ToNextPart && (jumped || !off);
					index = arrival == Arrival.ToCloser ? structure.Closer(index) : structure.NextPart(index);
				}
				else if (off && s.Role == PartRole.Opener)
				{
					index = structure.AfterBlock(index);
					jumped = false;
				}
				else if (off || !s.Executes)
				{
					index++;
					jumped = false;
				}
				else
				{
					ir = s;
					return;
				}
			}
			ir = null;
		}

		internal void Finish()
		{
			ir = null;
		}

		internal object Evaluate(string expression)
		{
			return ScriptExpression.Evaluate(expression, variables);
		}

		internal double Number(string expression)
		{
			return ScriptValues.ToNumber(Evaluate(expression));
		}

		/// <summary>Enters the part at that index when the condition holds, else goes to the block's next part.</summary>
		internal void Branch(int index, string condition)
		{
			if (ScriptValues.ToCondition(Evaluate(condition)))
			{
				GoTo(index + 1, false);
			}
			else
			{
				GoTo(Structure.NextPart(index), true);
			}
		}

		internal NumericVariable Counter(ForSubblock loop)
		{
			NumericVariable counter = variables.QueryObject(loop.Variable) as NumericVariable;
			if (counter == null)
			{
				throw new ScriptException("\"" + loop.Variable + "\" is not a numeric variable.");
			}
			return counter;
		}

		/// <summary>Stores a value into a variable, or into an element of vector data: V[2].</summary>
		internal void Store(string target, object value)
		{
			Match m = Regex.Match(target ?? "", @"^\s*([A-Za-z_]\w*)\s*(?:[\[(](.*)[\])])?\s*$");
			Variable variable = m.Success ? variables.QueryObject(m.Groups[1].Value) as Variable : null;
			if (variable == null)
			{
				throw new ScriptException("There is no variable \"" + target + "\".");
			}
			if (!m.Groups[2].Success)
			{
				variable.Store(value);
			}
			else if (variable is VectorVariable)
			{
				((VectorVariable)variable).SetElement(Number(m.Groups[2].Value), value);
			}
			else
			{
				throw new ScriptException(variable.Label + " is not vector data.");
			}
		}
	}

	/// <summary>
	/// Expressions: what System.Data.DataTable.Compute reads (+ - * / %, = &lt;&gt; &lt; &gt; &lt;= &gt;=, AND OR NOT,
	/// 'strings', the functions below), with the variables' values put in, vector data elements as
	/// V[i] (from 1), numbers with unit prefixes (1m, 10u, 2k), "double quotes", == and !=.
	/// </summary>
	internal static class ScriptExpression
	{
		internal static readonly string[] Functions = { "CONVERT", "IIF", "ISNULL", "LEN", "SUBSTRING", "TRIM" };
		private static readonly string[] Words = { "AND", "OR", "NOT", "TRUE", "FALSE", "NULL", "IS", "IN", "LIKE" };
		private const string Prefixes = "afpnumkMGT";

		internal static object Evaluate(string expression, VariablePool variables)
		{
			if (string.IsNullOrEmpty(expression) || expression.Trim().Length == 0)
			{
				throw new ScriptException("The expression is empty.");
			}
			object value = new DataTable().Compute(substitute(expression, variables), "");
			if (value == null || value is DBNull)
			{
				throw new ScriptException("\"" + expression + "\" has no value.");
			}
			return value;
		}

		private static string substitute(string text, VariablePool variables)
		{
			StringBuilder result = new StringBuilder();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (c == '\'' || c == '"')
				{
					i = readString(text, i, result);
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
				{
					i = readNumber(text, i, result);
				}
				else if (char.IsLetter(c) || c == '_')
				{
					i = readName(text, i, result, variables);
				}
				else if ((c == '=' || c == '!') && i + 1 < text.Length && text[i + 1] == '=')
				{
					result.Append(c == '=' ? "=" : "<>");
					i += 2;
				}
				else
				{
					result.Append(c);
					i++;
				}
			}
			return result.ToString();
		}

		private static int readString(string text, int start, StringBuilder result)
		{
			char quote = text[start];
			StringBuilder value = new StringBuilder();
			int i = start + 1;
			for (; ; i++)
			{
				if (i >= text.Length)
				{
					throw new ScriptException("A string is not closed: " + text.Substring(start));
				}
				if (text[i] == quote && !(i + 1 < text.Length && text[i + 1] == quote))
				{
					break;
				}
				value.Append(text[i]);
				i += text[i] == quote ? 1 : 0;
			}
			result.Append(literal(value.ToString()));
			return i + 1;
		}

		private static int readNumber(string text, int start, StringBuilder result)
		{
			int i = skip(text, start, char.IsDigit, '.');
			if (i < text.Length && (text[i] == 'e' || text[i] == 'E'))
			{
				int exponent = i + 1 < text.Length && (text[i + 1] == '+' || text[i + 1] == '-') ? i + 2 : i + 1;
				if (exponent < text.Length && char.IsDigit(text[exponent]))
				{
					i = skip(text, exponent, char.IsDigit, '.');
				}
			}
			if (i < text.Length && Prefixes.IndexOf(text[i]) >= 0 && (i + 1 >= text.Length || !isNameChar(text[i + 1])))
			{
				i++;
			}
			string number = text.Substring(start, skip(text, i, isNameChar, '.') - start);
			try
			{
				result.Append(literal(UnitPrefixConverter.ConvertToDouble(number)));
			}
			catch (FormatException)
			{
				throw new ScriptException("\"" + number + "\" is not a number.");
			}
			return start + number.Length;
		}

		private static int readName(string text, int start, StringBuilder result, VariablePool variables)
		{
			int i = skip(text, start, isNameChar, '_');
			string name = text.Substring(start, i - start);
			Variable variable = variables.QueryObject(name) as Variable;
			int open = skip(text, i, char.IsWhiteSpace, ' ');
			if (variable is VectorVariable && open < text.Length && (text[open] == '[' || text[open] == '('))
			{
				int close = closing(text, open);
				double position = ScriptValues.ToNumber(Evaluate(text.Substring(open + 1, close - open - 1), variables));
				result.Append(literal(((VectorVariable)variable).GetElement(position)));
				return close + 1;
			}
			if (variable != null)
			{
				result.Append(literal(variable.Value));
			}
			else if (Array.IndexOf(Functions, name.ToUpperInvariant()) >= 0 || Array.IndexOf(Words, name.ToUpperInvariant()) >= 0)
			{
				result.Append(name);
			}
			else
			{
				throw new ScriptException("There is no variable or function \"" + name + "\".");
			}
			return i;
		}

		private static int skip(string text, int i, Predicate<char> take, char also)
		{
			while (i < text.Length && (take(text[i]) || text[i] == also))
			{
				i++;
			}
			return i;
		}

		private static bool isNameChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}

		private static int closing(string text, int open)
		{
			int depth = 0;
			for (int i = open; i < text.Length; i++)
			{
				depth += text[i] == '[' || text[i] == '(' ? 1 : text[i] == ']' || text[i] == ')' ? -1 : 0;
				if (depth == 0)
				{
					return i;
				}
			}
			throw new ScriptException("A bracket is not closed: " + text.Substring(open));
		}

		private static string literal(object value)
		{
			if (value is string)
			{
				return "'" + ((string)value).Replace("'", "''") + "'";
			}
			if (value is bool)
			{
				return (bool)value ? "True" : "False";
			}
			double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			string text = number.ToString("R", CultureInfo.InvariantCulture);
			return number < 0 ? "(" + text + ")" : text;
		}
	}
}
