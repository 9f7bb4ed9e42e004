/*
 * Drives ProgramEditor2 through its tool bar and listing: a new program, running and stepping to
 * break points, pausing an endless loop, editing lines, block selection, locking, and the window
 * layout. ForLoop builds the shared program, a numeric A and a For loop adding i to A, which the
 * inspector tests reuse. Two hosts in a row show that a hidden pane comes back after a restart.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.AutoHideWindow.Controls;
using Xunit;

namespace Agilent.BELDEREX.Scripting.Operation.Tests
{
	public class ProgramEditorTests
	{
		/// <summary>A numeric A, and a For loop with A = A + i inside it, before End.</summary>
		internal static EditorHost ForLoop()
		{
			EditorHost host = new EditorHost();
			host.Click("Local Variables");
			host.PressInEditor("Add Numeric");
			host.Click("End");
			host.Insert("For");
			host.Click("Next i");
			host.Insert("Assign");
			host.Click("A = 0");
			// The new Assign is listed as A = 0; retyping its expression to A + i makes the loop
			// body A = A + i.
			EditorHost.Type(EditorHost.Find<TextBoxStringFieldWithKeypad>(host.Editing), "A + i");
			return host;
		}

		[Fact]
		public void ANewProgramIsListedWithItsEndSelected()
		{
			using (EditorHost host = new EditorHost())
			{
				Assert.Equal(new[] { "Program", "Local Variables", "End" }, host.Lines);
				Assert.Equal(new[] { 2 }, host.Control.SelectedLines);
				Assert.True(host.Button("Insert").Enabled == false);
				Assert.NotNull(host.Control.SelectorTargets);
			}
		}

		[Fact]
		public void RunStopsAtTheBreakPointStepsAndRunsToTheEnd()
		{
			using (EditorHost host = ForLoop())
			{
				host.Click("A = A + i");
				host.Press("Break");
				host.Press("Run");
				Assert.Equal(ProgramEditorState.DebugIdle, host.WaitWhileRunning());
				Assert.Equal(host.Line("A = A + i"), host.Control.CurrentIR);
				OperationBrokerSet2 brokers = host.Editor.OperationBrokerSets[0];
				Assert.True(Enumerable.Range(0, brokers.Count).Select(b => brokers[b]).Single(b => b.Caption == "Step").Active);
				host.Press("Step");
				Assert.Equal(ProgramEditorState.DebugIdle, host.WaitWhileRunning());
				Assert.Equal(host.Line("Next i"), host.Control.CurrentIR);
				host.Click("A = A + i");
				// Break on the same line again removes the break point, so the next Run goes
				// through all ten passes to the end: state Editing and CurrentIR -1.
				host.Press("Break");
				host.Press("Run");
				Assert.Equal(ProgramEditorState.Editing, host.WaitWhileRunning());
				Assert.Equal(-1, host.Control.CurrentIR);
			}
		}

		[Fact]
		public void ACancelledDebugModeStartingKeepsEditing()
		{
			using (EditorHost host = ForLoop())
			{
				host.Editor.DebugModeStarting += (s, e) => e.Cancel = true;
				host.Press("Run");
				Assert.Equal(ProgramEditorState.Editing, host.Editor.EditorState);
			}
		}
	
		[Fact]
		public void CopyPasteCutDeleteAndCommentOutEditTheListing()
		{
			using (EditorHost host = ForLoop())
			{
				host.Click("A = A + i");
				host.Press("Copy");
				host.Click("Next i");
				host.Press("Paste");
				Assert.Equal(new[] { "Next i", "A = A + i", "End" }, host.Lines.Skip(6));
				host.Click(7);
				host.Press("Cut");
				Assert.Equal(new[] { "Next i", "End" }, host.Lines.Skip(6));
				host.Click("A = A + i");
				host.Press("Comment Out");
				Assert.StartsWith("//", host.Lines[5]);
				host.Press("Uncomment");
				Assert.Equal("A = A + i", host.Lines[5]);
				host.Press("Delete");
				Assert.DoesNotContain("A = A + i", host.Lines);
			}
		}

		[Fact]
		public void BlockSelectionSelectsTheWholeForBlock()
		{
			using (EditorHost host = ForLoop())
			{
				host.Click("A = A + i");
				host.Press("Block Selection");
				host.Click("For i = 1 To 10 Step 1");
				Assert.Equal(new[] { 4, 5, 6 }, host.Control.SelectedLines);
				host.Press("Line Selection");
				Assert.Equal(new[] { 4 }, host.Control.SelectedLines);
			}
		}

		[Fact]
		public void PauseStopsAnEndlessLoopAndAbortLeavesDebugging()
		{
			using (EditorHost host = new EditorHost())
			{
				host.Insert("Loop");
				host.Press("Run");
				// The loop never ends by itself, so only Pause brings the state back to DebugIdle,
				// at some line other than -1.
				host.Press("Pause");
				Assert.Equal(ProgramEditorState.DebugIdle, host.WaitWhileRunning());
				Assert.NotEqual(-1, host.Control.CurrentIR);
				host.Press("Abort");
				Assert.Equal(ProgramEditorState.Editing, host.Editor.EditorState);
				Assert.Equal(-1, host.Control.CurrentIR);
			}
		}

		[Fact]
		public void LockDebuggingLocksTheToolBar()
		{
			using (EditorHost host = new EditorHost())
			{
				host.Editor.LockDebugging();
				Assert.False(host.Button("Run").Enabled);
				host.Editor.UnlockDebugging();
				Assert.True(host.Button("Run").Enabled);
			}
		}

		[Fact]
		public void TheLayoutComesBackAfterARestartAndResets()
		{
			using (EditorHost host = new EditorHost())
			{
				AutoHideWindowBay bay = EditorHost.Find<AutoHideWindowBay>(host.Control);
				// The hidden state set in the first host is expected again when the second host is
				// built.
				bay.HidePaneToCorner(Pane(bay, "Candidates"));
			}
			using (EditorHost host = new EditorHost())
			{
				AutoHideWindowBay bay = EditorHost.Find<AutoHideWindowBay>(host.Control);
				Assert.Equal(AutoHideWindowHideStatus.Hiding, Pane(bay, "Candidates").HideStatus);
				host.Editor.ResetWindowLayout();
				Assert.Equal(AutoHideWindowHideStatus.Show, Pane(bay, "Candidates").HideStatus);
			}
		}

		[Fact]
		public void AClosedTabComesBackOnReset()
		{
			using (EditorHost host = new EditorHost())
			{
				AutoHideWindowBay bay = EditorHost.Find<AutoHideWindowBay>(host.Control);
				host.Editor.ResetWindowLayout();
				string[] layout = Layout(bay);
				// Each of the three tabs is closed in turn, and each reset must give back the
				// exact layout taken after the first reset.
				foreach (string tab in new[] { "Candidates", "Program List", "Program Editor" })
				{
					AutoHideWindow.Tests.AutoHideWindowTests.Press(Pane(bay, tab), "_buttonClose", "OnClick", EventArgs.Empty);
					Assert.DoesNotContain(tab, Layout(bay));
					host.Editor.ResetWindowLayout();
					Assert.Equal(layout, Layout(bay));
				}
				host.Click("End");
				host.Insert("Loop");
				Assert.Equal(new[] { "Loop", "End Loop", "End" }, host.Lines.Skip(2));
			}
		}

		private static string[] Layout(AutoHideWindowBay bay)
		{
			// One string per pane, its tab captions joined by "|".
			return bay.Panes.Cast<AutoHideWindowPane>().Select(p => string.Join("|", p.TabPages.Cast<AutoHideWindowTabPage>().Select(t => t.Text))).ToArray();
		}

		private static AutoHideWindowPane Pane(AutoHideWindowBay bay, string tab)
		{
			// Single throws unless exactly one pane holds a tab of that caption.
			return bay.Panes.Cast<AutoHideWindowPane>().Single(p => p.TabPages.Cast<AutoHideWindowTabPage>().Any(t => t.Text == tab));
		}
	}
}
