/*
 * Plain argument holder, not derived from EventArgs, that pairs a root pane with the target pane
 * passed as newitem; both are read-only after construction.
 */
namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
	public class ChangedPaneCompositionEventArgs
	{
        AutoHideWindowPane _root;
        AutoHideWindowPane _newitem;


		public ChangedPaneCompositionEventArgs(
            AutoHideWindowPane root,AutoHideWindowPane newitem)
		{
			_root = root;
			_newitem = newitem;
		}
		public AutoHideWindowPane Root
		{
			get
			{
				return _root;
			}
		}
		public AutoHideWindowPane Target
		{
			get
			{
				return _newitem;
			}
		}
	}
}
