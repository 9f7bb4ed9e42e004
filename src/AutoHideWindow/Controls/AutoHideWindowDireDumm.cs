/*
 * Mutable struct that wraps one AutoHideWindowDirection value in its public Dire field.
 */
namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
	internal struct AutoHideWindowDireDumm
	{
        public AutoHideWindowDirection Dire;
		public AutoHideWindowDireDumm(AutoHideWindowDirection dire)
		{
			Dire = dire;
		}
	}

}
