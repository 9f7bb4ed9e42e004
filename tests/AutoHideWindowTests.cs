/*
 * Tests for the auto-hide window library that each run on a fresh 800x600 form, shown with a bay
 * filling it. Helpers build tab pages, dock panes beside the bay's main pane and simulate button
 * clicks by naming a child control and a handler for EditorHost.Raise, then pumping messages. The
 * tests cover tab selection, pinning and auto-showing, tab overflow, splitter limits, floating,
 * closing tabs, loading layouts from configs, restoring tool strip layouts and shared menu
 * commands.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Agilent.BELDEREX.Scripting.AutoHideWindow.Controls;
using Agilent.BELDEREX.Scripting.Operation.Tests;
using Xunit;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own form and bay, and
    /// Dispose tears them down afterwards.
    /// </summary>
    public class AutoHideWindowTests : IDisposable
    {
        private readonly Form form = new Form { Size = new Size(800, 600) };
        private readonly AutoHideWindowBay bay = new AutoHideWindowBay { Dock = DockStyle.Fill };

        public AutoHideWindowTests()
        {
            form.Controls.Add(bay);
            // The form is shown so its controls get handles, and DoEvents lets pending layout
            // messages run before any test measures a size or position.
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private static AutoHideWindowTabPage Page(string name)
        {
            // Name and Text are both set to the given name, so the assertions and the close log
            // can identify a page by name.
            return new AutoHideWindowTabPage { Name = name, Text = name };
        }

        private AutoHideWindowPane Pane(AutoHideWindowDirection side, params string[] pages)
        {
            AutoHideWindowPane pane = new AutoHideWindowPane(bay);
            foreach (string name in pages)
                pane.Add(Page(name));
            // Each pane is docked against the bay's main pane on the given side, and messages are
            // pumped so its width is final when the test reads it.
            bay.Add(pane, bay.MainPane, side);
            Application.DoEvents();
            return pane;
        }

        // What a mouse click on one of the library's buttons raises.
        internal static void Press(Control root, string button, string handler, EventArgs e)
        {
            // The search covers all descendants and takes the first match, so a missing button
            // name throws instead of silently doing nothing.
            EditorHost.Raise(root.Controls.Find(button, true)[0], handler, e);
            Application.DoEvents();
        }

        private static void PressPin(AutoHideWindowPane pane)
        {
            // A single left click at (1, 1) with no wheel delta.
            Press(pane, "btnPin", "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }

        private static AutoHideWindowPaneConfig PaneConfig(int selected, params AutoHideWindowTabPage[] pages)
        {
            // The selected value is stored as given, so callers pass an index into the pages they
            // list.
            AutoHideWindowPaneConfig conf = new AutoHideWindowPaneConfig { PageList = new AutoHideWindowTabPageInfoList(), SelectedIndex = selected };
            foreach (AutoHideWindowTabPage page in pages)
            {
                AutoHideWindowTabPageInfo info = new AutoHideWindowTabPageInfo();
                // SetInstance links the entry to the live page, so loading the config moves that
                // page object rather than a copy of it.
                info.SetInstance(page);
                conf.PageList.Add(info);
            }
            return conf;
        }

        [Fact]
        public void PaneShowsTheSelectedTabAndRaisesChangedSelectedIndex()
        {
            AutoHideWindowPane pane = Pane(AutoHideWindowDirection.Left, "a", "b");
            int changed = 0;
            pane.ChangedSelectedIndex += (s, e) => changed++;

            // Selecting the first tab counts as a change here, and afterwards only the selected
            // page is visible.
            pane.SelectTab(pane.TabPages[0]);

            Assert.Equal(1, changed);
            Assert.True(pane.TabPages[0].Visible);
            Assert.False(pane.TabPages[1].Visible);
        }

        [Fact]
        public void PaneHidesToItsSideShowsOnHoverAndIsPinnedBack()
        {
            AutoHideWindowPane pane = Pane(AutoHideWindowDirection.Left, "a");
            // The docked width is captured first so the hidden and auto-shown states can be
            // compared against it.
            int width = pane.Width;

            // Unpinning a left pane collapses it to the bay's top-left corner at a narrower width.
            PressPin(pane);
            Assert.Equal(AutoHideWindowHideStatus.Hiding, pane.HideStatus);
            Assert.Equal(new Point(0, 0), pane.Location);
            Assert.True(pane.Width < width);

            // Selecting a tab while the pane is hidden shows it again at full width without
            // pinning it.
            pane.SelectTab(pane.TabPages[0]);
            Assert.Equal(AutoHideWindowHideStatus.AutoShowing, pane.HideStatus);
            Assert.Equal(width, pane.Width);

            PressPin(pane);
            Assert.Equal(AutoHideWindowHideStatus.None, pane.HideStatus);
            Assert.Equal(width, pane.Width);
            // Messages are pumped for one full second before the test ends, so the form is not
            // disposed while the timer is still running.
            for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; )
                Application.DoEvents(); // lets the auto show timer retire
        }

        [Fact]
        public void TabsThatDoNotFitGoToTheScrollButton()
        {
            // Six long captions cannot all fit across the pane, so only some tab buttons stay
            // visible and the rest are reached through the scroll button.
            AutoHideWindowPane pane = Pane(AutoHideWindowDirection.Left, "first tab", "second tab", "third tab", "fourth tab", "fifth tab", "sixth tab");
            pane.SelectTab(pane.TabPages[0]);
            Application.DoEvents();

            Control scroll = pane.Controls.Find("_buttonR", false)[0];
            Assert.True(scroll.Visible);
            // The button type is matched by its name string, so the test does not need a reference
            // to that type.
            Control[] tabs = pane.Controls.Cast<Control>().Where(c => c.GetType().Name == "AutoHideWindowTabButton" && c.Visible).ToArray();
            Assert.InRange(tabs.Length, 1, 5);
            Assert.All(tabs, tab => Assert.True(tab.Right <= scroll.Left));
        }

        [Fact]
        public void SplitterDraggedPastTheMinimumLeavesThePaneAtItsMinimum()
        {
            // On a right-hand pane, the left edge is the draggable splitter.
            AutoHideWindowPane pane = Pane(AutoHideWindowDirection.Right, "a");
            pane.MinimumSize = new Size(60, 60);
            int width = pane.Width;

            // the pane's left edge, dragged past its right edge
            EditorHost.Raise(pane, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 50, 0));
            // Releasing the mouse 50 pixels past the right edge would leave a negative width, so
            // the pane must clamp to its 60-pixel minimum.
            EditorHost.Raise(pane, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, width + 50, 50, 0));
            Application.DoEvents();

            Assert.Equal(pane.MinimumSize.Width, pane.Width);
        }

        [Fact]
        public void PaneFloatsAndDocksBack()
        {
            AutoHideWindowPane pane = Pane(AutoHideWindowDirection.Right, "a");

            Assert.True(pane.FloatThis());
            // Floating moves the pane into a separate AutoHideWindowForm.
            AutoHideWindowForm floating = Assert.IsType<AutoHideWindowForm>(pane.Parent);

            // Docking the pane again returns it to the bay and disposes the floating form that
            // held it.
            Assert.True(bay.RemoveAndAdd(pane, bay.MainPane, AutoHideWindowDirection.Right));
            Assert.Same(bay, pane.Parent);
            Assert.True(floating.IsDisposed);
        }

        [Fact]
        public void CloseButtonClosesTheTabPageWithItsEventsUnlessCancelled()
        {
            AutoHideWindowPane main = bay.MainPane;
            main.Add(Page("a"));
            main.Add(Page("b"));
            string log = "";
            // The handler cancels only page "a", so page "b" closes normally while "a" survives
            // and never raises the after event.
            main.BeforeCloseTabPage += (s, e) => { log += "before " + e.Tab[0].Name + ";"; e.Cancel = e.Tab[0].Name == "a"; };
            main.AfterCloseTabPage += (s, e) => log += "after " + e.TabKeywords[0] + ";";

            // Going by the expected log, the first press acts on "b" and the second press on "a".
            Press(main, "_buttonClose", "OnClick", EventArgs.Empty);
            Press(main, "_buttonClose", "OnClick", EventArgs.Empty);

            Assert.Equal("before b;after b;before a;", log);
            Assert.Equal(new[] { "a" }, main.TabPages.Select(p => p.Name));
        }

        [Fact]
        public void LoadFromPutsThePagesBackIntoTheirPanes()
        {
            AutoHideWindowPane pane = Pane(AutoHideWindowDirection.Right, "a", "b");
            bay.MainPane.Add(Page("c"));
            AutoHideWindowTabPage a = pane.TabPages[0], b = pane.TabPages[1], c = bay.MainPane.TabPages[0];
            // The layout moves page "a" from the side pane into the main pane beside "c", with "a"
            // selected, and leaves "b" alone in the side pane.
            AutoHideWindowBayConfig conf = new AutoHideWindowBayConfig(bay) { ClientRectangle = bay.ClientRectangle, MainPane = PaneConfig(0, a, c) };
            conf.Panes.Add(PaneConfig(-1, b));

            Assert.True(bay.LoadFrom(conf));

            Assert.Equal(new[] { a, c }, bay.MainPane.TabPages);
            Assert.Same(a, bay.MainPane.SelectedTab);
            Assert.Equal(new[] { b }, pane.TabPages);
            Assert.Same(bay, pane.Parent);
        }

        [Fact]
        public void AConfigWithoutARootTakesTheTextColorForInactiveText()
        {
            // A config built with a null root falls back to the system text colour for inactive
            // text.
            Assert.Equal(SystemColors.ControlText, new AutoHideWindowBaseConfig(null).ForeColor2);
        }

        [Fact]
        public void ToolStripManagerExRestoresTheSavedToolStripLayout()
        {
            ToolStripPanel panel = new ToolStripPanel { Name = "top", Dock = DockStyle.Top };
            ToolStrip strip = new ToolStrip { Name = "strip" };
            strip.Items.Add(new ToolStripButton("x") { Name = "x" });
            strip.Items.Add(new ToolStripButton("y") { Name = "y" });
            panel.Join(strip);
            form.Controls.Add(panel);
            ToolStripPanel inner = new ToolStripPanel { Name = "inner", Dock = DockStyle.Top };
            ToolStrip other = new ToolStrip { Name = "other" };
            other.Items.Add(new ToolStripButton("z") { Name = "z" });
            inner.Join(other);
            Panel holder = new Panel { Dock = DockStyle.Bottom };
            holder.Controls.Add(inner);
            form.Controls.Add(holder);
            // The layout is saved after both panels are in place, so it records the x, y order and
            // the inner panel.
            ToolStripManagerEx saved = new ToolStripManagerEx(form);

            // Moving "y" to the front disturbs the saved order, which LoadFrom must then undo.
            strip.Items.Insert(0, strip.Items[1]);
            Assert.True(saved.LoadFrom(form));

            Assert.Equal(new[] { "x", "y" }, strip.Items.Cast<ToolStripItem>().Select(i => i.Name));
            Assert.Same(panel, strip.Parent);

            // a form without the first saved panel gets the others back
            form.Controls.Remove(panel);
            // Loading still succeeds after the first panel is removed from the form, and it
            // restores the strip in the nested panel.
            Assert.True(saved.LoadFrom(form));
            Assert.Same(inner, other.Parent);
            Assert.Equal("z", other.Items[0].Name);
        }

        [Fact]
        public void CmdMenuManagerDrivesOneCommandFromAllItsItems()
        {
            int runs = 0;
            ToolStripMenuItem menu = new ToolStripMenuItem();
            ToolStripButton tool = new ToolStripButton();
            Button button = new Button();
            form.Controls.Add(button);
            // The menu item and the tool button are bound when the command is built, the button is
            // added afterwards, and all three then share one handler, text and enabled state.
            CmdMenuManager cmd = new CmdMenuManager("Run", "starts", (s, e) => runs++, menu, tool);
            cmd.AddControl(button);

            menu.PerformClick();
            button.PerformClick();
            cmd.Click();
            cmd.Enabled = false;
            // Once the command is disabled, Click does not run the handler, so the count stays at
            // the three earlier runs.
            cmd.Click();

            Assert.Equal(3, runs);
            Assert.Equal("Run", tool.Text);
            // The tooltip joins the command text and its description with a line break.
            Assert.Equal("Run" + Environment.NewLine + "starts", tool.ToolTipText);
            Assert.False(menu.Enabled || tool.Enabled || button.Enabled);
        }
    }
}
