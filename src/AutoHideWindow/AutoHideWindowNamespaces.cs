namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Config
{
}

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Win32
{
}

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Colors
{
}
