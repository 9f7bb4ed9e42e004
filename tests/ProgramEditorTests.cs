using System.ComponentModel;
using System.Linq;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Agilent.BELDEREX.GuiModels;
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
		public void InsertPutsTheChosenStatementBeforeTheSelectedLine()
		{
			using (EditorHost host = ForLoop())
			{
				Assert.Equal(new[] { "Program", "Local Variables", "Numeric A = 0", "Numeric i = 0",
					"For i = 1 To 10 Step 1", "A = A + i", "Next i", "End" }, host.Lines);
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
				host.Press("Step");
				Assert.Equal(ProgramEditorState.DebugIdle, host.WaitWhileRunning());
				Assert.Equal(host.Line("Next i"), host.Control.CurrentIR);
				host.Click("A = A + i");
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
	}
}
