using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Nls;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Xunit;
using Captions = Agilent.BELDEREX.Scripting.Operation.ProgramComponentEditorCaptions;

namespace Agilent.BELDEREX.Scripting.Operation.Tests
{
	public class StatementEditorTests
	{
		/// <summary>A program with a line of every kind.</summary>
		private static EditorHost EveryKind()
		{
			EditorHost host = new EditorHost();
			// Each statement goes in above End, so they stay in this order.
			foreach (string statement in new[] { "Try", "If", "Loop", "For", "Assign", "Comment", "Error" })
			{
				host.Click("End");
				host.Insert(statement);
			}
			// Pairs of a line to click and a statement to insert above it; the length must stay
			// even.
			string[] at = { "End Try", "Finally", "End If", "ElseIf", "End If", "Else", "End Loop", "Exit Loop", "Next i", "Exit For" };
			for (int i = 0; i < at.Length; i += 2)
			{
				host.Click(at[i]);
				host.Insert(at[i + 1]);
			}
			return host;
		}

		[Fact]
		public void EachKindOfLineShowsItsEditorWithItsCaption()
		{
			using (EditorHost host = EveryKind())
			{
				string[] captions = {
					"Local Variables", Captions.LocalVariablesDefinitoinEditorCaption,
					"Try", Captions.TrySubblockEditorCaption, "On Error", Captions.OnErrorSubblockEditorCaption,
					"Finally", Captions.FinallySubblockEditorCaption, "End Try", Captions.EndTrySubblockEditorCaption,
					"If True Then", Captions.IfSubblockEditorCaption, "ElseIf True Then", Captions.ElseIfSubblockEditorCaption,
					"Else", Captions.ElseSubblockEditorCaption, "End If", Captions.EndIfSubblockEditorCaption,
					"Loop", Captions.LoopSubblockEditorCaption, "Exit Loop", Captions.ExitLoopLineEditorCaption,
					"End Loop", Captions.EndLoopSubblockEditorCaption, "For i = 1 To 10 Step 1", Captions.ForSubblockEditorCaption,
					"Exit For", Captions.ExitForLineEditorCaption, "Next i", Captions.NextSubblockEditorCaption,
					"i = 0", Captions.AssignLineEditorCaption, "!", Captions.CommentLineEditorCaption,
					"Error", Captions.ErrorLineEditorCaption, "End", Captions.EndLineEditorCaption };
				// Captions also come in pairs: line text, then the caption its editor must show.
				for (int i = 0; i < captions.Length; i += 2)
				{
					host.Click(captions[i]);
					Assert.Equal(captions[i + 1], EditorHost.Find<ProgramComponentEditorControlBase>(host.Editing).Caption);
				}
			}
		}

		[Fact]
		public void AFieldShowsTheLinesValueAndWhatIsTypedChangesTheLine()
		{
			using (EditorHost host = EveryKind())
			{
				// Each call finds its line by the text the call before left, so the order matters.
				Assert.Equal("For j = 1 To 10 Step 1", Edit(host, "For i = 1 To 10 Step 1", "variableComboBoxStringField", "i", "j"));
				Assert.Equal("For j = 2 To 10 Step 1", Edit(host, "For j = 1 To 10 Step 1", "fromTextBoxNumericField", "1", "2"));
				// Numeric fields take suffixed values such as 1k, and a variable such as i for the
				// step.
				Assert.Equal("For j = 2 To 1k Step 1", Edit(host, "For j = 2 To 10 Step 1", "toTextBoxNumericField", "10", "1k"));
				Assert.Equal("For j = 2 To 1k Step i", Edit(host, "For j = 2 To 1k Step 1", "stepTextBoxNumericField", "1", "i"));
				Assert.Equal("If i > 3 Then", Edit(host, "If True Then", "expressionTextBoxStringField", "True", "i > 3"));
				Assert.Equal("ElseIf i < 0 Then", Edit(host, "ElseIf True Then", "expressionTextBoxStringField", "True", "i < 0"));
				Assert.Equal("j = 0", Edit(host, "i = 0", "variableComboBoxStringField", "i", "j"));
				Assert.Equal("j = j + 1", Edit(host, "j = 0", "expressionTextBoxStringField", "0", "j + 1"));
				// The comment field starts empty; the line reads just "!" until text is typed.
				Assert.Equal("! hello", Edit(host, "!", "commentTextBoxStringField", "", "hello"));
			}
		}

		[Fact]
		public void LocalVariablesOfTheFourKindsAreAddedGivenValuesMovedAndRemoved()
		{
			// The four kinds get the default names A, V, S and Ch.
			using (EditorHost host = Adding("Numeric", "Vector", "String", "Module"))
			{
				Set(host, "A", "valueTextBoxNumericField", "2");
				Set(host, "V", "countTextBoxNumericField", "3");
				Set(host, "V", "fromToToTextBoxNumericField", "1");
				Set(host, "S", "valueTextBoxStringField", "x");
				Set(host, "Ch", "descriptionTextBoxStringField", "description");
				// The two spaces after Ch stay, since Lines trims only the ends.
				string[] a = { "Numeric A = 2" }, v = { "Vector V[3] = 0 To 1" }, rest = { "String S = \"x\"", "Channel Ch  ! description" };
				Assert.Equal(a.Concat(v).Concat(rest), Locals(host));
				PressOnCaptionBar(host, "A", "Down");
				Assert.Equal(v.Concat(a).Concat(rest), Locals(host));
				PressOnCaptionBar(host, "A", "Up");
				Assert.Equal(a.Concat(v).Concat(rest), Locals(host));
				PressOnCaptionBar(host, "V", "Remove");
				Assert.Equal(a.Concat(rest), Locals(host));
			}
		}

		[Fact]
		public void ABadValueIsRefusedWithTheCodesMessageAndTheValueStays()
		{
			using (EditorHost host = Adding("Numeric"))
			{
				Set(host, "A", "valueTextBoxNumericField", "abc");
				Assert.IsType<NlsException>(host.Notified.Single());
				Assert.Equal("\"abc\" is not a number.", host.Notified[0].Message);
				Assert.Equal("0", Named(host.Editing, "valueTextBoxNumericField").Text);
				Assert.Equal(new[] { "Numeric A = 0" }, Locals(host));
			}
		}

		[Fact]
		public void AVectorSwitchedBetweenFromToAndFromStepKeepsItsValues()
		{
			using (EditorHost host = Adding("Vector"))
			{
				Set(host, "V", "countTextBoxNumericField", "3");
				Set(host, "V", "fromToToTextBoxNumericField", "500m");
				((RadioButton)Named(host.Editing, "fromStepRadioButton")).Checked = true;
				EditorHost.Pump();
				// From/Step keeps the range: (500m - 0) / (3 - 1) = 250m; switching back gives 0 +
				// 2 * 250m = 500m.
				Assert.Equal(new[] { "Vector V[3] = 0 Step 250m" }, Locals(host));
				((RadioButton)Named(host.Editing, "fromToRadioButton")).Checked = true;
				EditorHost.Pump();
				Assert.Equal(new[] { "Vector V[3] = 0 To 500m" }, Locals(host));
			}
		}

		[Fact]
		public void APluginEditorShowsItsControlForItsStatementAndItsChangesReachTheListing()
		{
			using (EditorHost host = new EditorHost())
			{
				// Statement is matched by reference, so the plugin serves Begin only.
				Plugin plugin = new Plugin { Statement = host.Sequence.Begin };
				host.Editor.AddPluginEditorProvider(plugin);
				host.Click("End");
				host.Insert("Comment");
				host.Click("!");
				ICommentLine comment = (ICommentLine)host.Sequence.SelectedComponent;
				host.Control.EditorTarget = host.Sequence.Begin;
				// The vessel holds the plugin's control alone, in place of a built-in editor.
				Assert.Same(plugin.Gui, host.Editing.Controls.Cast<Control>().Single());
				comment.Comment = "plugged";
				// The model is changed outside the editor, and the listing is read after the
				// plugin reports it.
				plugin.Change();
				Assert.Contains("! plugged", host.Lines);
			}
		}

		/// <summary>A plugin editor of one statement: a button, and a change it reports.</summary>
		private class Plugin : IObjectGuiMediatorProvider, IObjectGuiMediator, IStatementChangeReporter
		{
			public object Statement;
			public event EventHandler StatementChanged;

			public object Target { get { return Statement; } }
			public Control Gui { get; private set; }
			public bool Test(object target) { return target == Statement; }
			public IObjectGuiMediator Create(object target) { Gui = new Button(); return this; }
			/// <summary>
			/// Raised with no null check, so a handler must be attached first.
			/// </summary>
			public void Change() { StatementChanged(this, EventArgs.Empty); }
		}

		/// <summary>Clicks the line, checks what the field shows, types into it and returns the line after.</summary>
		private static string Edit(EditorHost host, string line, string field, string shows, string text)
		{
			// The index is taken before typing, because the line's text changes.
			int index = host.Line(line);
			host.Click(index);
			Control control = Named(host.Editing, field);
			Assert.Equal(shows, control.Text);
			EditorHost.Type(control, text);
			return host.Lines[index];
		}

		private static Control Named(Control parent, string name)
		{
			return EditorHost.Find<Control>(parent, c => c.Name == name);
		}

		/// <summary>A new program with a variable of each kind added in the local variables editor.</summary>
		private static EditorHost Adding(params string[] kinds)
		{
			EditorHost host = new EditorHost();
			host.Click("Local Variables");
			foreach (string kind in kinds)
			{
				host.PressInEditor("Add " + kind);
			}
			return host;
		}

		private static Control Variable(EditorHost host, string name)
		{
			// Variables are found by the text of their name field; the first match wins.
			return EditorHost.Find<LocalVariableEditorControl>(host.Editing, c => Named(c, "nameTextBoxStringField").Text == name);
		}

		private static void Set(EditorHost host, string variable, string field, string text)
		{
			EditorHost.Type(Named(Variable(host, variable), field), text);
		}

		private static void PressOnCaptionBar(EditorHost host, string variable, string button)
		{
			EditorHost.Find<Button>(Variable(host, variable).Parent, b => b.Text == button).PerformClick();
			EditorHost.Pump();
		}

		/// <summary>The listing's lines between Local Variables and End.</summary>
		private static string[] Locals(EditorHost host)
		{
			// Skip(2) passes Program and Local Variables; the take stops at the first End.
			return host.Lines.Skip(2).TakeWhile(l => l != "End").ToArray();
		}
	}
}
