/*
 * Groups Win32 window-message and system-command numbers as public integer constants; the class
 * holds no state and its constructor does nothing.
 */
namespace Agilent.BELDEREX.Scripting.AutoHideWindow
{
	/// <summary>
	/// Summary description for Messages.
	/// </summary>
	public class Messages
	{
		public const int WM_PAINT = 0x000f;
		public const int WM_ERASEBKGND = 20;
		public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_CLOSE = 0xF060;
        public const int WM_SCROLL = 0x0114;
        public const int WM_SETREDRAW = 0x000b;

		public Messages()
		{
			
		}

	}
}
