// Stands in for the maker's measurement application, the host that creates the program editor
// through IProgramEditor, shows it in its main window and gives it the Edit and Debug menus.
using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Nls;
using Agilent.BELDEREX.Scripting.Operation;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;

namespace Agilent.BELDEREX.Scripting.Operation.Example
{
	/// <summary>
	/// The form hands itself to the editor as both itemizer and messenger. It then drives the
	/// enabled state of its Edit and Debug items from the events that the editor's control raises.
	/// </summary>
	public class HostForm : Form, IItemizer, IMessenger
	{
		private readonly IProgramEditor editor;
		/// <summary>
		/// Program-level edit callbacks, stored by each program-level edit event. Every path that
		/// enables Cut through Insert with no field owning the menu, or that enables Line or Block,
		/// stores this first, so an enabled item always has a callback.
		/// </summary>
		private IEditMenuDefinition editMenu;
		private IDebugMenuCallbacks debugMenu;
		/// <summary>
		/// Non-null while a focused field reports at least one enabled edit state; Cut, Copy, Paste
		/// and Delete then go to the field, and Insert becomes the field's Select.
		/// </summary>
		private IEditMenu fieldMenu;
		private readonly ToolStripMenuItem cut, copy, paste, delete, insert, line, block;
		private readonly ToolStripMenuItem run, pause, abort, step, brk, inspect;
		/// <summary>
		/// Last program-level states of Cut, Copy, Paste, Delete and Insert, at indexes 0 to 4.
		/// They are kept apart so they can be shown again once a field gives the menu back.
		/// </summary>
		private bool[] programStates = new bool[5];

		public HostForm()
		{
			Text = "Program Editor";
			Width = 1000;
			Height = 720;
			editor = new ProgramEditor2(new ProgramSequence(), null, new IObjectGuiMediatorProvider[0], "Program1");
			editor.SetItemizer(this);
			editor.SetMessenger(this);
			editor.ProgramEditorControl.Dock = DockStyle.Fill;
			Controls.Add(editor.ProgramEditorControl);

			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem edit = new ToolStripMenuItem("&Edit");
			// Each of these Edit items goes to the focused field's menu when there is one, and
			// otherwise to the program-level definition.
			cut = Item(edit, "Cu&t", () => { if (fieldMenu != null) fieldMenu.Cut(); else editMenu.Cut(); });
			copy = Item(edit, "&Copy", () => { if (fieldMenu != null) fieldMenu.Copy(); else editMenu.Copy(); });
			paste = Item(edit, "&Paste", () => { if (fieldMenu != null) fieldMenu.Paste(); else editMenu.Paste(); });
			delete = Item(edit, "&Delete", () => { if (fieldMenu != null) fieldMenu.Delete(); else editMenu.Delete(); });
			insert = Item(edit, "&Insert", () => { if (fieldMenu != null) fieldMenu.Select(); else editMenu.Insert(); });
			// Line and Block always go to the program-level definition, whichever field has focus.
			line = Item(edit, "&Line", () => editMenu.Line());
			block = Item(edit, "&Block", () => editMenu.Block());
			ToolStripMenuItem debug = new ToolStripMenuItem("&Debug");
			run = Item(debug, "&Run", () => debugMenu.Run());
			pause = Item(debug, "&Pause", () => debugMenu.Pause());
			abort = Item(debug, "&Abort", () => debugMenu.Abort());
			step = Item(debug, "&Step", () => debugMenu.Step());
			brk = Item(debug, "&Break", () => debugMenu.Break());
			inspect = Item(debug, "&Inspect", () => debugMenu.Inspect());
			ToolStripMenuItem window = new ToolStripMenuItem("&Window");
			// This is the only item enabled from the start, because Item creates every item
			// disabled.
			Item(window, "&Reset Window Layout", () => editor.ResetWindowLayout()).Enabled = true;
			menu.Items.AddRange(new ToolStripItem[] { edit, debug, window });
			MainMenuStrip = menu;
			Controls.Add(menu);

			// The cast requires the editor's control to implement IProgramEditorControl; otherwise
			// construction throws InvalidCastException.
			IProgramEditorControl control = (IProgramEditorControl)editor.ProgramEditorControl;
			control.EditMenuDefinitionCutChangeRequest += (on, m) => ProgramState(0, on, m);
			control.EditMenuDefinitionCopyChangeRequest += (on, m) => ProgramState(1, on, m);
			control.EditMenuDefinitionPasteChangeRequest += (on, m) => ProgramState(2, on, m);
			control.EditMenuDefinitionDeleteChangeRequest += (on, m) => ProgramState(3, on, m);
			control.EditMenuDefinitionInsertChangeRequest += (on, m) => ProgramState(4, on, m);
			// The list is positional: entries 0 to 4 map to Cut through Insert, and nonzero means
			// enabled. Extra entries are ignored, and a shorter list leaves the rest as they were.
			// For example, {1,0,1} enables Cut and Paste, disables Copy, and leaves Delete and
			// Insert unchanged.
			control.EditMenuDefinitionChangeRequest += (list, m) => { editMenu = m; for (int i = 0; i < list.Length && i < 5; i++) ProgramState(i, list[i] != 0, m); };
			// The current mode is shown checked and disabled, so only the other mode can be
			// chosen. When on is false, both are disabled. For example, "Line" with on true gives
			// Line checked and disabled, and Block enabled.
			control.EditMenuDefinitionLBSelectionChangeRequest += (current, on, m) =>
			{
				editMenu = m;
				line.Checked = current == "Line";
				block.Checked = current == "Block";
				line.Enabled = on && current != "Line";
				block.Enabled = on && current != "Block";
			};
			control.EditMenuChangeRequest += (list, m) =>
			{
				// A field owns the menu only while some entry is nonzero; an all-zero list hands
				// it back. ShowEditStates runs first, and it restores the program states only when
				// no field owns the menu. Field items past the list's length keep their old state.
				fieldMenu = list.Any(s => s != 0) ? m : null;
				ShowEditStates();
				if (fieldMenu != null)
				{
					ToolStripMenuItem[] items = { cut, copy, paste, delete, insert };
					for (int i = 0; i < items.Length && i < list.Length; i++) items[i].Enabled = list[i] != 0;
				}
			};
			control.DebugMenuDefinitionRunChangeRequest += (on, m) => DebugState(run, on, m);
			control.DebugMenuDefinitionPauseChangeRequest += (on, m) => DebugState(pause, on, m);
			control.DebugMenuDefinitionAbortChangeRequest += (on, m) => DebugState(abort, on, m);
			control.DebugMenuDefinitionStepChangeRequest += (on, m) => DebugState(step, on, m);
			control.DebugMenuDefinitionBreakChangeRequest += (on, m) => DebugState(brk, on, m);
			control.DebugMenuDefinitionInspectChangeRequest += (on, m) => DebugState(inspect, on, m);
			// Same positional mapping as the edit list, over the six Debug items in order.
			control.DebugMenuDefinitionChangeRequest += (list, m) =>
			{
				ToolStripMenuItem[] items = { run, pause, abort, step, brk, inspect };
				for (int i = 0; i < items.Length && i < list.Length; i++) DebugState(items[i], list[i] != 0, m);
			};
			FormClosing += (s, e) => editor.Dispose();
		}

		private static ToolStripMenuItem Item(ToolStripMenuItem menu, string text, Action click)
		{
			// Items start disabled so nothing can be clicked before the editor has supplied a
			// callback for it.
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, (s, e) => click());
			item.Enabled = false;
			menu.DropDownItems.Add(item);
			return item;
		}

		private void ProgramState(int index, bool enable, IEditMenuDefinition menu)
		{
			// The callback is stored before the state is shown. While a field owns the menu, the
			// state is only remembered.
			editMenu = menu;
			programStates[index] = enable;
			ShowEditStates();
		}

		private void ShowEditStates()
		{
			if (fieldMenu == null)
			{
				ToolStripMenuItem[] items = { cut, copy, paste, delete, insert };
				for (int i = 0; i < items.Length; i++) items[i].Enabled = programStates[i];
			}
		}

		private void DebugState(ToolStripMenuItem item, bool enable, IDebugMenuCallbacks menu)
		{
			debugMenu = menu;
			item.Enabled = enable;
		}

		public void Notify(Exception e)
		{
			MessageBox.Show(this, e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// The cast selects the Exception overload; without it, this method would call itself.
		/// </summary>
		public void Notify(NlsException e)
		{
			Notify((Exception)e);
		}

		/// <summary>
		/// Windows Forms requires the UI thread to be single-threaded apartment.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new HostForm());
		}
	}
}
