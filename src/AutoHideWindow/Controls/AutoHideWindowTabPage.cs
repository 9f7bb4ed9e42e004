/*
 * A Panel that owns a tab button, created in its constructor, and forwards Image, ToolTipText,
 * selection and the write-only appearance settings to it, so the page itself stores only its Text.
 * Setting Text updates both the panel and the button. When the page sits in an AutoHideWindowPane
 * and is selected, setting Text also asks the pane's TabPages to refresh the shown text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// AutoHideWindowPaneに置くタブページです。タブは自分のAutoHideWindowTabButtonです。
    /// </summary>
    public class AutoHideWindowTabPage : Panel
    {
        /// <summary>
        /// Assigned only in the constructor and never replaced, so every forwarding property below
        /// always has a button to act on.
        /// </summary>
        private AutoHideWindowTabButton _button;

        public AutoHideWindowTabPage()
        {
            _button = new AutoHideWindowTabButton(this);
        }

        internal AutoHideWindowTabButton Button
        {
            get { return _button; }
        }

        [Browsable(false)]
        public bool IsSelected
        {
            get { return _button.IsSelected; }
            internal set { _button.IsSelected = value; }
        }

        public Image Image
        {
            get { return _button.Image; }
            set { _button.Image = value; }
        }

        public string ToolTipText
        {
            get { return _button.ToolTipText; }
            set { _button.ToolTipText = value; }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                _button.Text = value;
                AutoHideWindowPane pane = Parent as AutoHideWindowPane;
                // Only a selected page pushes its text to the pane; an unselected page, or one
                // whose parent is not an AutoHideWindowPane, updates only its button.
                if (pane != null && IsSelected)
                {
                    pane.TabPages.SetText(this);
                }
            }
        }

        /// <summary>
        /// These setters are write-only: the values live on the button, and the page never reads
        /// them back.
        /// </summary>
        internal Color ActiveColor
        {
            set { _button.ActiveColor = value; }
        }

        internal Color LineColor
        {
            set { _button.LineColor = value; }
        }

        internal AutoHideWindowDirection Alignment
        {
            set { _button.Alignment = value; }
        }

        internal Padding TabPadding
        {
            set { _button.Padding2 = value; }
        }
    }
}
