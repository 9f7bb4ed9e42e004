/*
 * Records the panes on the inner and outer side of an alignment direction, together with a bounds
 * rectangle and a maximum range for each side. Bounds and both ranges start at zero and are filled
 * in later through the internal setters or SetRange.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
  internal sealed class AutoHideWindowNeighbors
  {
    private AutoHideWindowPane[] _inners;
    private AutoHideWindowPane[] _outers;
    private AutoHideWindowDirection _align;
    private Rectangle _bounds;

    private int _innerMaxRange;
    private int _outerMaxRange;

    public AutoHideWindowNeighbors(AutoHideWindowPane[] inners, AutoHideWindowPane[] outers, AutoHideWindowDirection align)
    {
      _inners = inners;
      _outers = outers;
      _align = align;
    }

    public AutoHideWindowPane[] Inners
    {
      get { return _inners; }
    }
    public AutoHideWindowPane[] Outers
    {
      get { return _outers; }
    }
    public AutoHideWindowDirection Align
    {
      get { return _align; }
    }
    public Rectangle Bounds
    {
      get { return _bounds; }
      internal set { _bounds = value; }
    }
    public int InnerMaxRage
    {
      get { return _innerMaxRange; }
      internal set { _innerMaxRange = value; }
    }
    public int OuterMaxRange
    {
      get { return _outerMaxRange; }
      internal set { _outerMaxRange = value; }
    }

    /// <summary>
    /// Sum of both sides; for example, an inner range of 120 and an outer range of 80 give 200.
    /// </summary>
    public int AllMaxRange
    {
      get { return _innerMaxRange + _outerMaxRange; }
    }

    public void SetRange(int innerMax, int outerMax)
    {
      _innerMaxRange = innerMax;
      _outerMaxRange = outerMax;
    }
  }
}
