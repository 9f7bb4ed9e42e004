/*
 * Builds the editor as a host would and acts on it as a user: controls are found by type in the
 * control tree, clicks become protected handlers raised by reflection, and each action ends by
 * pumping window messages. The host passes itself to the editor as its itemizer and messenger, and
 * every exception the editor reports lands in Notified.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Nls;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Xunit;

namespace Agilent.BELDEREX.Scripting.Operation.Tests
{
	/// <summary>
	/// The host's part, as example/Program.cs plays it: a shown form holding ProgramEditor2 over a
	/// new program, with an itemizer and a messenger; the user's clicks go to the same controls.
	/// </summary>
	internal sealed class EditorHost : IDisposable, IItemizer, IMessenger
	{
		public readonly ProgramSequence Sequence = new ProgramSequence();
		public readonly ProgramEditor2 Editor;
		public readonly Form Form = new Form();
		public readonly List<Exception> Notified = new List<Exception>();

		public EditorHost(params IObjectGuiMediatorProvider[] coordinatorProviders)
		{
			Editor = new ProgramEditor2(Sequence, null, coordinatorProviders, "test");
			Editor.SetItemizer(this);
			Editor.SetMessenger(this);
			Form.Size = new Size(1000, 700);
			Control.Dock = DockStyle.Fill;
			Form.Controls.Add(Control);
			Form.Show();
			Pump();
		}

		public ProgramEditorControl2 Control
		{
			get { return (ProgramEditorControl2)Editor.ProgramEditorControl; }
		}

		public string[] Lines
		{
			// Lines are trimmed so indentation does not matter; Line gives -1 for text not listed,
			// and Click then fails on Items[-1].
			get { return Control.Lines.Select(l => l.Trim()).ToArray(); }
		}

		public int Line(string text)
		{
			return Array.IndexOf(Lines, text);
		}

		/// <summary>A click on a line of the listing.</summary>
		public void Click(int line)
		{
			ListView view = Find<ListView>(Find<ListingBrowserControl2>(Control));
			view.Items[line].Focused = true;
			// The line is focused and a left mouse-up at (5, 5) is raised, with no real mouse
			// input.
			Raise(view, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Pump();
		}

		public void Click(string line)
		{
			Click(Line(line));
		}

		/// <summary>A click on the tool bar's button of that caption.</summary>
		public void Press(string caption)
		{
			ToolStripItem button = Button(caption);
			Assert.True(button.Enabled, caption + " is disabled");
			button.PerformClick();
			Pump();
		}

		public ToolStripItem Button(string caption)
		{
			// First throws when no tool bar item has that caption.
			return Find<ToolStrip>(Find<OperationPanelControl2>(Control)).Items.Cast<ToolStripItem>().First(i => i.Text == caption);
		}

		/// <summary>Chooses a statement in the candidate selector and presses Insert.</summary>
		public void Insert(string statement)
		{
			ListViewItem item = All<ListView>(Find<CandidateSelectorVesselControl>(Control))
				.SelectMany(v => v.Items.Cast<ListViewItem>()).First(i => i.Text == statement);
			TabPage tab = (TabPage)item.ListView.Parent;
			((TabControl)tab.Parent).SelectedTab = tab;
			item.Selected = true;
			Pump();
			Press("Insert");
		}

		/// <summary>A click on a button of the statement editor.</summary>
		public void PressInEditor(string text)
		{
			Find<Button>(Editing, b => b.Text == text).PerformClick();
			Pump();
		}

		/// <summary>Types into the field and leaves it, as the user does.</summary>
		public static void Type(Control field, string text)
		{
			field.Focus();
			field.Text = text;
			Raise(field, "OnLeave", EventArgs.Empty);
			Pump();
		}

		public Control Editing
		{
			get { return Find<ProgramComponentEditorVesselControl>(Control); }
		}

		public ProgramEditorState WaitWhileRunning()
		{
			WaitFor(() => Editor.EditorState != ProgramEditorState.DebugRunning);
			return Editor.EditorState;
		}

		public static T Find<T>(Control parent, Func<T, bool> where = null) where T : Control
		{
			// First throws InvalidOperationException when nothing matches; matches come parents
			// first, then their children in order.
			return All<T>(parent).First(c => where == null || where(c));
		}

		public static IEnumerable<T> All<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T) yield return (T)c;
				foreach (T t in All<T>(c)) yield return t;
			}
		}

		public static void Raise(Control control, string method, EventArgs e)
		{
			// The method is looked up on Control, so only handlers declared there can be named,
			// and Invoke still reaches an override in the control's own class.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		public static void Pump()
		{
			// Twenty rounds also run messages posted while earlier ones were handled.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
			}
		}

		public static void WaitFor(Func<bool> condition)
		{
			// Waiting gives up with a failed assertion after 20 seconds, checking the condition
			// every 5 milliseconds.
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				Assert.True(DateTime.Now < end, "timed out");
				Application.DoEvents();
				Thread.Sleep(5);
			}
			Pump();
		}

		public void Notify(Exception e)
		{
			Notified.Add(e);
		}

		public void Notify(NlsException e)
		{
			Notified.Add(e);
		}

		public void Dispose()
		{
			Editor.Dispose();
			Form.Dispose();
		}
	}
}
