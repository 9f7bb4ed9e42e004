// Stand-in for the maker's GUI kit, Agilent.BELDEREX.GuiModels: the coordinators that tie a field
// control to its proxy (the object a field's Coordinator property returns).
using System;
using System.Windows.Forms;
using Agilent.BELDEREX.Nls;

namespace Agilent.BELDEREX.GuiModels
{
	/// <summary>
	/// Shows the proxy's value in the field and hands an edited text back to the proxy when the user
	/// leaves the field (or presses Enter) or when ValidateField is called. A refused text puts the
	/// value back; ValidateField throws the NlsException, leaving the field passes it to the Messenger.
	/// Escape puts the value back, Up and Down step a proxy that can step.
	/// </summary>
	public abstract class FieldCoordinator : ITextFieldCoordinator
	{
		protected readonly Control control;
		private readonly ComboBoxField combo;
		private IItemizer itemizer;
		private IMessenger messenger;
		private string shown;

		protected FieldCoordinator(Control control)
		{
			this.control = control;
			control.Leave += delegate { Commit(); };
			control.KeyDown += OnKeyDown;
			combo = control as ComboBoxField;
			if (combo != null)
			{
				combo.DropDown += delegate { ShowCandidates(); };
			}
		}

		protected abstract FieldProxy BoundProxy { get; }

		public bool FieldEnabled
		{
			get { return control.Enabled; }
			set { control.Enabled = value; }
		}

		/// <summary>The host's token; stored for the host, the field does not use it.</summary>
		public IItemizer Itemizer
		{
			set { itemizer = value; }
		}

		public IMessenger Messenger
		{
			set { messenger = value; }
		}

		public void FocusField()
		{
			control.Select();
		}

		public void ValidateField()
		{
			if (BoundProxy == null || control.Text == shown)
			{
				return;
			}
			try
			{
				BoundProxy.Write(control.Text);
			}
			catch (NlsException)
			{
				ShowValue();
				throw;
			}
			ShowValue();
		}

		internal void ShowValue()
		{
			if (BoundProxy != null)
			{
				ShowCandidates();
				Display(BoundProxy.Read());
			}
		}

		internal void ShowCandidates()
		{
			if (combo != null && BoundProxy != null)
			{
				combo.SetCandidates(BoundProxy.Candidates());
			}
		}

		private void Display(string text)
		{
			if (combo != null)
			{
				combo.ShowText(text);
			}
			else
			{
				control.Text = text;
			}
			shown = control.Text;
		}

		private void Commit()
		{
			try
			{
				ValidateField();
			}
			catch (NlsException e)
			{
				if (messenger != null)
				{
					messenger.Notify(e);
				}
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (BoundProxy == null || (combo != null && combo.DroppedDown))
			{
				return;
			}
			if (e.KeyCode == Keys.Enter)
			{
				Commit();
				e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				ShowValue();
				e.SuppressKeyPress = true;
			}
			else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && BoundProxy.CanStep)
			{
				Commit();
				Display(BoundProxy.Step(e.KeyCode == Keys.Up));
				e.Handled = true;
			}
		}
	}

	/// <summary>The coordinator of a field bound to a proxy of type TProxy.</summary>
	public class FieldCoordinator<TProxy> : FieldCoordinator where TProxy : FieldProxy
	{
		private TProxy proxy;

		public FieldCoordinator(Control control) : base(control)
		{
		}

		public TProxy Proxy
		{
			get { return proxy; }
			set
			{
				if (proxy != null)
				{
					proxy.Field = null;
				}
				proxy = value;
				if (proxy != null)
				{
					proxy.Field = this;
				}
				ShowValue();
			}
		}

		protected override FieldProxy BoundProxy
		{
			get { return proxy; }
		}
	}

	/// <summary>The coordinator of a text box field, which can also take a numeric keypad.</summary>
	public class TextFieldCoordinator<TProxy> : FieldCoordinator<TProxy>, IKeypadCoordinator where TProxy : FieldProxy
	{
		public TextFieldCoordinator(TextBoxField control) : base(control)
		{
		}

		public void SetKeypad(NumericKeyPad keypad)
		{
			((TextBoxField)control).Keypad = keypad;
		}
	}

	public class StringTextFieldCoordinator : TextFieldCoordinator<StringProxy>, IStringTextFieldCoordinator
	{
		public StringTextFieldCoordinator(TextBoxField control) : base(control)
		{
		}
	}
}
