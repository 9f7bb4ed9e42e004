/*
 * Cancel event arguments with an extra DoDispose flag, which starts as the opposite of the initial
 * cancel value and afterwards changes only when set, independent of Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    public class CancelAndDisposeEventArgs : System.ComponentModel.CancelEventArgs
    {
        private bool _dodispose;
        public CancelAndDisposeEventArgs()
            : this(false)
        {
        }
        public CancelAndDisposeEventArgs(bool cancel) :
            base(cancel)
        {
            _dodispose = !cancel;
        }

        public bool DoDispose
        {
            get { return _dodispose; }
            set { _dodispose = value; }
        }
    }
}
