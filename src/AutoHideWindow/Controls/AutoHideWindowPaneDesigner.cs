/*
 * At design time, only an AutoHideWindowTabPage may be dropped inside the designed control as a
 * child.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
  internal sealed class AutoHideWindowPaneDesigner : ParentControlDesigner
  {
    public override bool CanParent(Control control)
    {
      return control is AutoHideWindowTabPage;
    }
  }
}
