/*
 * Pairs a preview-key-down event's key data with the AutoHideWindowForm it concerns.
 */
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    public class AutoHideWindowFormPreviewKeyDownEventArgs : PreviewKeyDownEventArgs
    {
        AutoHideWindowForm mForm;

        /// <summary>
        /// Only e.KeyData is copied, and e must not be null; setting IsInputKey on this object does
        /// not change e.
        /// </summary>
        public AutoHideWindowFormPreviewKeyDownEventArgs(AutoHideWindowForm fm,PreviewKeyDownEventArgs e):
            base(e.KeyData)
        {
            mForm = fm;
        }

        public AutoHideWindowForm Form
        {
            get { return mForm; }
        }
    }
}
