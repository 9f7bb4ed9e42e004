/*
 * Checks the candidate selector of the program editor: which statements it offers at the selected
 * line, inserting one with Insert, dragging one onto the listing, and a tab added by a handed-in
 * coordinator provider. ForLoop builds the host and inserts a For loop before End, so each test
 * starts with a loop to select lines in. Choose and Drop act on the selector's list views and the
 * listing's ListView directly, pumping messages after each step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.BELDEREX.GuiModels;
using Agilent.BELDEREX.Scripting.Program.ServiceInterface;
using Xunit;

namespace Agilent.BELDEREX.Scripting.Operation.Tests
{
	public class CandidateSelectorTests
	{
		/// <summary>A For loop before End.</summary>
		private static EditorHost ForLoop(params IObjectGuiMediatorProvider[] coordinatorProviders)
		{
			// Insert puts the For loop before the selected End.
			EditorHost host = new EditorHost(coordinatorProviders);
			host.Click("End");
			host.Insert("For");
			return host;
		}

		[Fact]
		public void TheSelectorShowsTheStatementsTheModelAllowsAtTheSelectedLine()
		{
			using (EditorHost host = ForLoop())
			{
				host.Click("Next i");
				// Exit For is offered only while the selected line is inside the loop.
				Assert.Contains(Candidates(host), i => i.Text == "Exit For");
				host.Click("End");
				Assert.DoesNotContain(Candidates(host), i => i.Text == "Exit For");
				Assert.Contains(Candidates(host), i => i.Text == "Try");
			}
		}

		[Fact]
		public void InsertPutsTheChosenStatementBeforeTheSelectedLine()
		{
			using (EditorHost host = ForLoop())
			{
				host.Click("Next i");
				host.Insert("Exit For");
				Assert.Equal(new[] { "For i = 1 To 10 Step 1", "Exit For", "Next i", "End" }, host.Lines.Skip(3));
			}
		}

		[Fact]
		public void ADragFromTheSelectorGoesInWhereItIsDropped()
		{
			using (EditorHost host = ForLoop())
			{
				host.Click("Next i");
				Choose(Candidates(host), "Comment");
				// Drop returns the effect set during drag over, and the Comment statement appears
				// as "!" before Next i.
				Assert.Equal(DragDropEffects.Copy, Drop(host, "Next i"));
				Assert.Equal(new[] { "For i = 1 To 10 Step 1", "!", "Next i", "End" }, host.Lines.Skip(3));
			}
		}

		[Fact]
		public void AHandedInCoordinatorShowsItsGroupTabOnceAndInsertsFromIt()
		{
			using (EditorHost host = ForLoop(new GroupCoordinatorProvider()))
			{
				host.Click("Next i");
				host.Click("End");
				// Tabs whose first control is not a default selector come from the coordinator;
				// after two line changes there is still just one.
				TabPage[] tabs = EditorHost.All<TabPage>(EditorHost.Find<CandidateSelectorVesselControl>(host.Control))
					.Where(p => !(p.Controls[0] is ICandidateSelectorControl)).ToArray();
				Assert.Single(tabs);
				Choose(((ListView)tabs[0].Controls[0]).Items.Cast<ListViewItem>(), "Try");
				host.Press("Insert");
				Assert.Same(tabs[0], ((TabControl)tabs[0].Parent).SelectedTab);
				// Try goes in before End as three lines: Try, On Error and End Try.
				Assert.Equal(new[] { "Next i", "Try", "On Error", "End Try", "End" }, host.Lines.Skip(4));
			}
		}

		private sealed class GroupCoordinatorProvider : IProgramComponentProviderGroupCoordinatorProvider
		{
			public bool Test(object target)
			{
				// The target is cast without a check, so a target of another type throws
				// InvalidCastException.
				return ((IProgramComponentProviderGroup)target).Name == "Error Handling";
			}

			public IProgramComponentProviderGroupCoordinator Create(object target)
			{
				// The same target is used as a provider set here, so it must implement both
				// interfaces.
				return new GroupCoordinator((IProgramComponentProviderSet)target);
			}

			IObjectGuiMediator IObjectGuiMediatorProvider.Create(object target)
			{
				return Create(target);
			}
		}

		private sealed class GroupCoordinator : IProgramComponentProviderGroupCoordinator
		{
			private readonly IProgramComponentProviderSet group;
			private readonly ProgramComponentProviderListUI gui = new ProgramComponentProviderListUI();
			private readonly ProgramComponentProviderListCoordinator list;

			public GroupCoordinator(IProgramComponentProviderSet group)
			{
				this.group = group;
				// The group's providers are copied into an array for the list coordinator that
				// fills gui.
				list = new ProgramComponentProviderListCoordinator(Enumerable.Range(0, group.Count).Select(i => group[i]).ToArray(), gui);
			}

			public IProgramComponentProviderGroup Target { get { return (IProgramComponentProviderGroup)group; } }
			object IObjectGuiMediator.Target { get { return group; } }
			public IProgramComponentProviderGroupUI Gui { get { return gui; } }
			Control IObjectGuiMediator.Gui { get { return gui; } }
			public IProgramComponentProvider SelectedItem { get { return list.SelectedItem; } }

			/// <summary>
			/// Subscriptions go straight to the list coordinator, so the selector hears of each
			/// selection made in gui.
			/// </summary>
			public event EventHandler SelectedChanged
			{
				add { list.SelectedChanged += value; }
				remove { list.SelectedChanged -= value; }
			}
		}

		private static ListViewItem[] Candidates(EditorHost host)
		{
			return EditorHost.All<DefaultCandidateSelectorControl>(host.Control).SelectMany(v => v.Items.Cast<ListViewItem>()).ToArray();
		}

		/// <summary>Chooses a statement in its tab, without pressing Insert.</summary>
		private static void Choose(IEnumerable<ListViewItem> items, string statement)
		{
			ListViewItem item = items.First(i => i.Text == statement);
			((TabControl)item.ListView.Parent.Parent).SelectedTab = (TabPage)item.ListView.Parent;
			item.Selected = true;
			EditorHost.Pump();
		}

		/// <summary>The selector's drag (a statement of the chosen candidate) dragged over and dropped on the line.</summary>
		private static DragDropEffects Drop(EditorHost host, string line)
		{
			ListView view = EditorHost.Find<ListView>(EditorHost.Find<ListingBrowserControl2>(host.Control));
			// Five and three pixels inside the line's item, in screen coordinates, as WinForms
			// gives drag positions.
			Point at = view.PointToScreen(view.Items[host.Line(line)].Bounds.Location + new Size(5, 3));
			IDataObject data = new DataObject(host.Control.SelectedCandidate.CreateProgramComponent());
			// Copy is the only allowed effect and None the starting one, so the returned Effect
			// shows what the over handler chose.
			DragEventArgs over = new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.None);
			EditorHost.Raise(view, "OnDragOver", over);
			EditorHost.Raise(view, "OnDragDrop", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.None));
			EditorHost.Pump();
			return over.Effect;
		}
	}
}
