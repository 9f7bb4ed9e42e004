/*
 * Declares the listing-browser part of IProgramEditorControl. The host fills lines by index, marks
 * selected lines and breakpoints, and tracks CurrentIR. It moves the view with the Scroll commands
 * and the selection with the matching MoveSelection commands.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.Operation
{
    /// <summary>
    /// Same signature as LineClickedEventHandler, so one handler method fits either, though the two
    /// delegate types do not convert to each other.
    /// </summary>
    public delegate void LineClickedEventHandler2(object sender, LineClickedEventArgs e);

    public partial interface IProgramEditorControl
    {
        bool OperationPanelEnabled { get; set; }

        void FocusListingBrowser();

        bool ListingBrowserFocused { get; }

        void InsertLine(int index, string item);

        void RemoveLine(int index);

        void ClearLines();

        string[] Lines { get; }

        /// <summary>
        /// Takes the SelectionType enum, whose values are Line and Block.
        /// </summary>
        SelectionType SelectionType { get; set; }

        void ClearLineSelections();

        void AddSelectedLine(int index);

        void AddSelectedLines(int[] indices);

        int SelectedLineCount { get; }

        int[] SelectedLines { get; }

        void SetBreakPoint(int index);

        void ClearBreakPoints();

        int BreakPointCount { get; }

        int[] BreakPoints { get; }

        int CurrentIR { get; set; }

        /// <summary>
        /// The Description attributes from System.ComponentModel supply the text that designer
        /// tools show for these events.
        /// </summary>
        [Description("Occurs when the listing browser got focus.")]
        event EventHandler ListingBrowserGotFocus;

        [Description("Occurs when the listing browser lost focus.")]
        event EventHandler ListingBrowserLostFocus;

        [Description("Occurs when the listing browser got mouse wheel event.")]
        event MouseEventHandler ListingBrowserMouseWheel;

        void ScrollUp();

        void ScrollDown();

        void ScrollPageUp();

        void ScrollPageDown();

        void ScrollHome();

        void ScrollEnd();

        void MoveSelectionUp();

        void MoveSelectionDown();

        void MoveSelectionPageUp();

        void MoveSelectionPageDown();

        void MoveSelectionHome();

        void MoveSelectionEnd();

        void ScopeLine(int index);
    }
}
