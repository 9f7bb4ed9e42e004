/*
 * Event arguments raised before tab pages close, holding the pages and two parallel flag arrays
 * with one entry per page.
 */
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    public class BeforeCloseTabPageEventArgs : CancelAndDisposeEventArgs
    {
        AutoHideWindowTabPage[] tp;
        bool[] _cancelItems;
        bool[] _disposeItems;
        public BeforeCloseTabPageEventArgs(params AutoHideWindowTabPage[] pages) :
            base(false)
        {
            tp = pages;
            // Each page starts uncancelled and marked for disposal, matching the base defaults of
            // Cancel false and DoDispose true; the arrays are returned directly, so handlers can
            // set flags per page.
            _cancelItems = new bool[tp.Length];
            _disposeItems = new bool[tp.Length];
            for (int i = 0; i < tp.Length; i++)
            {
                _cancelItems[i] = false;
                _disposeItems[i] = true;
            }

        }
        public AutoHideWindowTabPage[] Tab
        {
            get { return tp; }
        }

        public bool[] CancelPages
        {
            get { return _cancelItems; }
        }
        public bool[] DisposePages
        {
            get { return _disposeItems; }
        }
    }
}
