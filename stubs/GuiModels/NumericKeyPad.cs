// Stand-in for the maker's GUI kit, Agilent.BELDEREX.GuiModels: the numeric keypad that a text
// field opens from its keypad button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BELDEREX.GuiModels
{
	/// <summary>
	/// A small tool window of keys (digits, '.', unit prefixes, operators, backspace) and two lists,
	/// the functions and the variables that the queries give. A key or a list item types into the
	/// field that opened the pad, at its caret.
	/// </summary>
	public class NumericKeyPad : Form
	{
		public delegate string[] FunctionsQuery();
		public delegate string[] VariablesQuery();

		private const string Backspace = "BS";
		private static readonly string[] rows =
		{
			"7 8 9 / ( )",
			"4 5 6 * p n",
			"1 2 3 - u m",
			"0 . BS + k M",
		};

		private readonly ListBox functionList = new ListBox();
		private readonly ListBox variableList = new ListBox();
		private FunctionsQuery functions;
		private VariablesQuery variables;
		private TextBox target;

		public NumericKeyPad()
		{
			const int key = 32;
			Text = "Keypad";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Font = new Font("Tahoma", 9F);
			for (int r = 0; r < rows.Length; r++)
			{
				string[] keys = rows[r].Split(' ');
				for (int c = 0; c < keys.Length; c++)
				{
					Button button = new Button();
					button.Text = keys[c];
					button.TabStop = false;
					button.SetBounds(4 + c * key, 4 + r * key, key - 2, key - 2);
					button.Click += delegate(object sender, EventArgs e) { Press(((Button)sender).Text); };
					Controls.Add(button);
				}
			}
			int x = 8 + 6 * key;
			AddList("Functions", functionList, x);
			AddList("Variables", variableList, x + 124);
			ClientSize = new Size(x + 124 * 2, 8 + rows.Length * key);
		}

		public void SetFunctionsQuery(FunctionsQuery query)
		{
			functions = query;
		}

		public void SetVariablesQuery(VariablesQuery query)
		{
			variables = query;
		}

		/// <summary>Shows the pad below the field, with fresh lists; its keys type into that field.</summary>
		internal void Open(TextBox field)
		{
			if (IsDisposed)
			{
				return;
			}
			if (target != null)
			{
				target.Disposed -= TargetDisposed;
			}
			target = field;
			target.Disposed += TargetDisposed;
			Fill(functionList, functions != null ? functions() : null);
			Fill(variableList, variables != null ? variables() : null);
			Location = field.PointToScreen(new Point(0, field.Height));
			if (!Visible)
			{
				Owner = field.FindForm();
				Show();
			}
		}

		/// <summary>Types a key into the field: its text, or for backspace the character before the caret.</summary>
		internal void Press(string key)
		{
			if (target == null || target.ReadOnly)
			{
				return;
			}
			if (key == Backspace)
			{
				if (target.SelectionLength == 0 && target.SelectionStart > 0)
				{
					target.Select(target.SelectionStart - 1, 1);
				}
				key = "";
			}
			target.SelectedText = key;
		}

		private void TargetDisposed(object sender, EventArgs e)
		{
			target = null;
			Hide();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		private void AddList(string title, ListBox list, int x)
		{
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			label.Text = title;
			label.SetBounds(x, 4, 120, 16);
			list.SetBounds(x, 20, 120, rows.Length * 32 - 18);
			list.MouseClick += delegate(object sender, MouseEventArgs e)
			{
				int i = list.IndexFromPoint(e.Location);
				if (i >= 0)
				{
					Press(list.Items[i].ToString());
				}
			};
			Controls.Add(label);
			Controls.Add(list);
		}

		private static void Fill(ListBox list, string[] names)
		{
			list.Items.Clear();
			if (names != null)
			{
				list.Items.AddRange(names);
			}
		}
	}
}
