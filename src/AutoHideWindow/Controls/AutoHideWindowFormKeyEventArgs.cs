/*
 * Pairs a key event's key data with the AutoHideWindowForm it concerns.
 */
using System.Windows.Forms;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
	public class AutoHideWindowFormKeyEventArgs : KeyEventArgs
	{
		AutoHideWindowForm mForm;

		/// <summary>
		/// Only e.KeyData is copied, and e must not be null; setting Handled on this new object
		/// leaves e unchanged.
		/// </summary>
		public AutoHideWindowFormKeyEventArgs(AutoHideWindowForm fm,KeyEventArgs e):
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
