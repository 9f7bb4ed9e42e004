// Stand-in for the maker's GUI kit, Agilent.BELDEREX.GuiModels: the field controls of the editors.
// Each field's Coordinator binds it to a proxy (see FieldCoordinator.cs).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BELDEREX.GuiModels
{
	/// <summary>A text box field: the host's Edit menu acts on its text; a keypad button shows once a keypad is attached.</summary>
	public abstract class TextBoxField : TextBox, IEditMenu
	{
		private readonly Button keypadButton = new Button();
		private NumericKeyPad keypad;
		private bool keypadButtonWanted = true;

		protected TextBoxField()
		{
			keypadButton.Text = "...";
			keypadButton.TabStop = false;
			keypadButton.Dock = DockStyle.Right;
			keypadButton.Width = 22;
			keypadButton.Cursor = Cursors.Default;
			keypadButton.FlatStyle = FlatStyle.Flat;
			keypadButton.FlatAppearance.BorderSize = 0;
			keypadButton.BackColor = SystemColors.Control;
			keypadButton.Font = new Font("Tahoma", 6F);
			keypadButton.Visible = false;
			keypadButton.Click += delegate
			{
				Focus();
				keypad.Open(this);
			};
			Controls.Add(keypadButton);
		}

		internal NumericKeyPad Keypad
		{
			set
			{
				keypad = value;
				ShowKeypadButton();
			}
		}

		protected bool KeypadButtonWanted
		{
			set
			{
				keypadButtonWanted = value;
				ShowKeypadButton();
			}
		}

		private void ShowKeypadButton()
		{
			keypadButton.Visible = keypad != null && keypadButtonWanted;
		}

		void IEditMenu.Select()
		{
			Focus();
			SelectAll();
		}

		/// <summary>Deletes the selected text, or the character after the caret.</summary>
		public void Delete()
		{
			if (ReadOnly)
			{
				return;
			}
			if (SelectionLength == 0 && SelectionStart < TextLength)
			{
				SelectionLength = 1;
			}
			SelectedText = "";
		}
	}

	public class TextBoxNumericField : TextBoxField
	{
		public TextBoxNumericField()
		{
			Coordinator = new TextFieldCoordinator<NumericProxy>(this);
		}

		public TextFieldCoordinator<NumericProxy> Coordinator { get; }

		/// <summary>Whether the button that opens the attached keypad shows in the field.</summary>
		public bool ToggledNumericKeyPadButton
		{
			set { KeypadButtonWanted = value; }
		}
	}

	public class TextBoxStringField : TextBoxField
	{
		public TextBoxStringField()
		{
			Coordinator = new StringTextFieldCoordinator(this);
		}

		public StringTextFieldCoordinator Coordinator { get; }
	}

	/// <summary>A text field for an expression, with the keypad's button once a keypad is attached.</summary>
	public class TextBoxStringFieldWithKeypad : TextBoxStringField
	{
	}

	/// <summary>
	/// A combo box field: lists the proxy's candidates and the Items given to it;
	/// SelectionOnly keeps the user to those. The host's Edit menu acts on its text.
	/// </summary>
	public abstract class ComboBoxField : ComboBox, IEditMenu
	{
		private object[] givenItems = new object[0];
		private string[] candidates = new string[0];

		/// <summary>Items listed after the proxy's candidates.</summary>
		public new object[] Items
		{
			set
			{
				givenItems = value ?? new object[0];
				FillList();
			}
		}

		public bool SelectionOnly
		{
			set { DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		internal void SetCandidates(string[] list)
		{
			candidates = list ?? new string[0];
			FillList();
		}

		/// <summary>Shows a text; a list that keeps to its items gets the text as an item first.</summary>
		internal void ShowText(string text)
		{
			if (DropDownStyle == ComboBoxStyle.DropDownList && text != "")
			{
				AddItem(text);
			}
			Text = text;
		}

		private void FillList()
		{
			string text = Text;
			BeginUpdate();
			base.Items.Clear();
			foreach (object item in candidates)
			{
				AddItem(item);
			}
			foreach (object item in givenItems)
			{
				AddItem(item);
			}
			EndUpdate();
			ShowText(text);
		}

		private void AddItem(object item)
		{
			if (item != null && !base.Items.Contains(item))
			{
				base.Items.Add(item);
			}
		}

		void IEditMenu.Select()
		{
			Focus();
			SelectAll();
		}

		public void Cut()
		{
			Copy();
			Delete();
		}

		public void Copy()
		{
			if (SelectionLength > 0)
			{
				Clipboard.SetText(SelectedText);
			}
		}

		public void Paste()
		{
			if (DropDownStyle != ComboBoxStyle.DropDownList && Clipboard.ContainsText())
			{
				SelectedText = Clipboard.GetText();
			}
		}

		/// <summary>Deletes the selected text, or the character after the caret.</summary>
		public void Delete()
		{
			if (DropDownStyle == ComboBoxStyle.DropDownList)
			{
				return;
			}
			if (SelectionLength == 0 && SelectionStart < Text.Length)
			{
				SelectionLength = 1;
			}
			SelectedText = "";
		}
	}

	public class ComboBoxStringField : ComboBoxField
	{
		public ComboBoxStringField()
		{
			Coordinator = new FieldCoordinator<StringProxy>(this);
		}

		public FieldCoordinator<StringProxy> Coordinator { get; }
	}

	public class ComboBoxDescriptorField : ComboBoxField
	{
		public ComboBoxDescriptorField()
		{
			Coordinator = new FieldCoordinator<DescriptorProxy>(this);
		}

		public FieldCoordinator<DescriptorProxy> Coordinator { get; }
	}
}
