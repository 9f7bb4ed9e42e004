/*
 * Checks the variable inspector dialog while debugging the ForLoop program: InspectA runs to the
 * break point on A = A + i, where A is 0 and i is 1, opens the dialog and adds a numeric
 * inspector. Each test then reads or types into its fields and steps, pauses or aborts the run.
 */
using System.Linq;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;
using Xunit;

namespace Agilent.BELDEREX.Scripting.Operation.Tests
{
	/// <summary>Inspecting variables while debugging, through ProgramEditor2 as the program joins it.</summary>
	public class InspectorTests
	{
		[Fact]
		public void InspectShowsEachVariableWithTheValueTheRunGaveIt()
		{
			using (EditorHost host = ProgramEditorTests.ForLoop())
			{
				NumericVariableInspectorControl inspector = InspectA(host);
				ComboBox name = EditorHost.Find<ComboBoxStringField>(inspector);
				// The names offered are the program's variables, A and i.
				Assert.Equal(new object[] { "A", "i" }, name.Items.Cast<object>());
				Assert.Equal("0", EditorHost.Find<TextBoxNumericField>(inspector).Text);
				EditorHost.Type(name, "i");
				Assert.Equal("1", EditorHost.Find<TextBoxNumericField>(inspector).Text);
			}
		}

		[Fact]
		public void ANumericValueChangedInTheInspectorIsTheOneTheNextStepUses()
		{
			using (EditorHost host = ProgramEditorTests.ForLoop())
			{
				TextBox value = EditorHost.Find<TextBoxNumericField>(InspectA(host));
				EditorHost.Type(value, "100");
				host.Press("Step");
				host.WaitWhileRunning();
				// The step runs A = A + i with A set to 100 and i 1, giving 101.
				Assert.Equal("101", value.Text);
			}
		}

		[Fact]
		public void AnExpressionIsRefusedWithItsMessage()
		{
			using (EditorHost host = ProgramEditorTests.ForLoop())
			{
				TextBox value = EditorHost.Find<TextBoxNumericField>(InspectA(host));
				EditorHost.Type(value, "A + 1");
				Assert.Equal("0", value.Text);
				Assert.IsType<LiteralValueOnlyException>(host.Notified.Single());
				// The typed expression is refused: the field goes back to 0 and exactly one
				// LiteralValueOnlyException is reported.
				Assert.Equal("Only a value can be entered here, not an expression.", host.Notified.Single().Message);
			}
		}

		[Fact]
		public void ARemovedInspectorStaysRemovedAfterAStep()
		{
			using (EditorHost host = ProgramEditorTests.ForLoop())
			{
				NumericVariableInspectorControl removed = InspectA(host);
				Form dialog = removed.FindForm();
				EditorHost.Find<Button>(dialog, b => b.Text == "Add Numeric").PerformClick();
				// A second inspector is added first, then the Remove button beside the first one
				// removes it.
				EditorHost.Find<Button>(removed.Parent, b => b.Text == "Remove").PerformClick();
				host.Press("Step");
				host.WaitWhileRunning();
				host.Press("Inspect");
				NumericVariableInspectorControl kept = EditorHost.All<NumericVariableInspectorControl>(dialog).Single();
				Assert.NotSame(removed, kept);
				// The remaining inspector shows A after one step: 0 + 1 = 1.
				Assert.Equal("1", EditorHost.Find<TextBoxNumericField>(kept).Text);
			}
		}

		[Fact]
		public void TheDialogFollowsAStepAndClosesOnAbort()
		{
			using (EditorHost host = ProgramEditorTests.ForLoop())
			{
				NumericVariableInspectorControl inspector = InspectA(host);
				host.Press("Step");
				host.WaitWhileRunning();
				Assert.Equal("1", EditorHost.Find<TextBoxNumericField>(inspector).Text);
				host.Press("Abort");
				Assert.False(inspector.FindForm().Visible);
			}
		}

		/// <summary>Stops ForLoop at its break point on A = A + i (A = 0, i = 1), presses Inspect and adds a numeric inspector.</summary>
		private static NumericVariableInspectorControl InspectA(EditorHost host)
		{
			host.Click("A = A + i");
			host.Press("Break");
			host.Press("Run");
			host.WaitWhileRunning();
			host.Press("Inspect");
			// The dialog is the one open form of its type owned by the host's form.
			Form dialog = Application.OpenForms.OfType<VariableInspectorCollectionDialog>().Single(f => f.Owner == host.Form);
			EditorHost.Find<Button>(dialog, b => b.Text == "Add Numeric").PerformClick();
			EditorHost.Pump();
			return EditorHost.All<NumericVariableInspectorControl>(dialog).Last();
		}
	}
}
