/*
 * Event arguments listing tab keywords after pages close; the params array is kept as passed, not
 * copied, and returned by TabKeywords.
 */
using System;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    public class AfterCloseTabPageEventArgs : EventArgs
    {
        string[] _keywords;
        public AfterCloseTabPageEventArgs(params string[] pages)
        {
            _keywords = pages;
        }
        public string[] TabKeywords
        {
            get { return _keywords; }
        }
    }
}
