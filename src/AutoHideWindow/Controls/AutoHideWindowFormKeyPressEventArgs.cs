/*
 * Pairs a key-press character with the AutoHideWindowForm it concerns, so handlers can reach the
 * form.
 */
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    public class AutoHideWindowFormKeyPressEventArgs : KeyPressEventArgs
    {
        AutoHideWindowForm mForm;

        /// <summary>
        /// Only e.KeyChar is copied, and e must not be null; setting Handled here leaves e
        /// unchanged.
        /// </summary>
        public AutoHideWindowFormKeyPressEventArgs(AutoHideWindowForm fm, KeyPressEventArgs e):
            base(e.KeyChar)
        {
            mForm = fm;
        }

        public AutoHideWindowForm Form
        {
            get { return mForm; }
        }
    }
}
