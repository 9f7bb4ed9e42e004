// Stand-in for the maker's GUI kit, Agilent.BELDEREX.GuiModels: the menu states that the editors
// hand to the host with their menu change requests.
namespace Agilent.BELDEREX.GuiModels
{
	/// <summary>
	/// The states of the host's menu items, 1 = enabled, 0 = disabled. The Edit menu for a focused
	/// field (EditMenuChangeRequestEventHandler) is indexed [0 Cut, 1 Copy, 2 Paste, 3 Delete,
	/// 4 Insert (IEditMenu.Select)]; the Edit menu of the program (EditMenuDefinitionChangeRequest)
	/// [Cut, Copy, Paste, Delete, Insert, Line, Block]; the Debug menu [Run, Pause, Abort, Step,
	/// Break, Inspect]. Each property gives a new array.
	/// </summary>
	public class MenuStateList
	{
		/// <summary>No field has the focus: all off.</summary>
		public int[] MenuEditInitState
		{
			get { return new int[] { 0, 0, 0, 0, 0 }; }
		}

		/// <summary>A text box has the focus: Cut, Copy, Paste, Delete.</summary>
		public int[] MenuEditTextBoxSelectState
		{
			get { return new int[] { 1, 1, 1, 1, 0 }; }
		}

		/// <summary>A combo box or numeric field has the focus: Cut, Copy, Paste.</summary>
		public int[] MenuEditVariousBoxSelectState
		{
			get { return new int[] { 1, 1, 1, 0, 0 }; }
		}

		/// <summary>A button has the focus: Insert only.</summary>
		public int[] MenuEditButtonSelectState
		{
			get { return new int[] { 0, 0, 0, 0, 1 }; }
		}

		public int[] EditMenuDefinitionInitState
		{
			get { return new int[] { 0, 0, 0, 0, 0, 0, 0 }; }
		}

		public int[] DebugMenuDefinitionInitState
		{
			get { return new int[] { 0, 0, 0, 0, 0, 0 }; }
		}
	}
}
