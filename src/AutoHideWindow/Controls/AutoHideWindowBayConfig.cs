/*
 * Holds a snapshot of an AutoHideWindowBay's layout for saving and restoring: five bay-level
 * settings, the client rectangle, a main pane record and the other pane records. The public
 * constructor copies the settings from a live bay through InitializeProperties, which also accepts
 * another bay config as the source. Panes and MainPane are filled in from outside, and AllPanes
 * combines them into one list on first read. The owner, the trash lists and the error flag are
 * marked NonSerialized, so after deserialization they start null or false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Agilent.BELDEREX.Scripting.AutoHideWindow.Config;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
  [Serializable()]
  public sealed class AutoHideWindowBayConfig : AutoHideWindowBaseConfig, IDisposable
  {
    internal const string AutoHideWindowInsertMaxRate = "dockinsertmaxrate";
    internal const string AutoHideWindowSplitWidth = "docksplitwidth";
    internal const string sAllowRemoveFiller = "allowremovefiller";
    internal const string sCanMergeWithoutHelper = "canmergewithouthelper";
    internal const string sUseIWin32Window = "useiwin32window";

    private const string sClientRect = "clientrect";
    private const string sMainPane = "mainpane";

    // AutoHideWindowBay information.
    [NonSerialized()]
    private AutoHideWindowBay _owner;
    private double b_DockInsertMaxRate;
    private int b_DockSplitWidth;
    private bool b_AllowRemoveFiller = false;
    private AutoHideWindowBay.MergeCondition b_canMergeWithoutHelper;
    private bool b_useIWin32Window;

    private Rectangle _clientRectangle;
    private AutoHideWindowPaneConfigList _panes;
    private AutoHideWindowPaneConfig _mainPane;

    private int b_TopLeftIndex; // AutoHideWindowマネージドクラスのTopLeftIndexプロパティ

    [NonSerialized()]
    private AutoHideWindowPaneConfigList _allpanes;
    [NonSerialized()]
    private List<AutoHideWindowPane> _trashPanes;

    [NonSerialized()]
    private List<AutoHideWindowTabPage> _trashAllTabPages; // 保存された「ベイ＞全ペイン」内の削除されたページ
    [NonSerialized()]
    private bool _hasError;

    /// <summary>
    /// Leaves the owner null and every setting at its field default; only the pane list is created,
    /// so Panes is not null before Dispose.
    /// </summary>
    private AutoHideWindowBayConfig()
    {
      _panes = new AutoHideWindowPaneConfigList();
    }

    public AutoHideWindowBayConfig(AutoHideWindowBay owner)
    {
      // A null owner is rejected before any field is set.
      if (owner == null)
      {
        throw new ArgumentNullException("owner is null");
      }
      _owner = owner;
      _panes = new AutoHideWindowPaneConfigList();
      InitializeProperties(_owner);
    }
    #region IAutoHideWindowConfigBase メンバ

    /// <summary>
    /// The base class runs first; then the five settings are copied from a live bay or from another
    /// bay config, and any other root type gets only the base initialization.
    /// </summary>
    protected override void InitializeProperties(IAutoHideWindowConfigBase root)
    {
      base.InitializeProperties(root);
      if (root is AutoHideWindowBay)
      {
        AutoHideWindowBay ahb = root as AutoHideWindowBay;
        DockInsertMaxRate = ahb.DockInsertMaxRate;
        DockSplitWidth = ahb.DockSplitWidth;
        AllowRemoveFiller = ahb.AllowRemoveFiller;
        CanMergeWithoutHelper = ahb.CanMergeWithoutHelper;
        UseIWin32Window = ahb.UseIWin32Window;
      }
      else if (root is AutoHideWindowBayConfig)
      {
        AutoHideWindowBayConfig ahbc = root as AutoHideWindowBayConfig;
        DockInsertMaxRate = ahbc.DockInsertMaxRate;
        DockSplitWidth = ahbc.DockSplitWidth;
        AllowRemoveFiller = ahbc.AllowRemoveFiller;
        CanMergeWithoutHelper = ahbc.CanMergeWithoutHelper;
        UseIWin32Window = ahbc.UseIWin32Window;
      }
    }
    #endregion
    #region AutoHideWindowBayプロパティ
    /// <summary>
    /// DefaultValue only tells the designer and property grid which value counts as the default;
    /// the backing field is not set to it here.
    /// </summary>
    [DefaultValue((double)0.33)]
    [Description("Get/Set the maximum rate for pane size when AutoHideWindowPane is docked.")]
    [Category("SDBehaviorOther")]
    public double DockInsertMaxRate
    {
      get { return b_DockInsertMaxRate; }
      set
      {

        b_DockInsertMaxRate = value;
      }
    }
    [Description("Get/Set the width of the splitters.")]
    [DefaultValue(3)]
    [Category("SDFaceOther")]
    public int DockSplitWidth
    {
      get { return b_DockSplitWidth; }
      set
      {

        b_DockSplitWidth = value;
      }
    }
    [Category("SDBehaviorOther")]
    [Description("Get/Set floating function usage when only one pane is shown.")]
    [DefaultValue(false)]
    public bool AllowRemoveFiller
    {
      get { return b_AllowRemoveFiller; }
      set
      {

        b_AllowRemoveFiller = value;
      }
    }
    [DefaultValue(typeof(AutoHideWindowBay.MergeCondition), "Always")]
    [Category("SDBehaviorDock")]
    [Description(
      "Get/Set docking operation for TrashPanes and AutoHideWindowTabPage on AutoHideWindowBay." +
      "\r\nNOTE: Dropping to AutoHideWindowPane on AutoHideWindowForm is ignored.")]
    public AutoHideWindowBay.MergeCondition CanMergeWithoutHelper
    {
      get { return b_canMergeWithoutHelper; }
      set
      {

        b_canMergeWithoutHelper = value;
      }
    }
    [Description("Get/Set the docking layer for AutoHideWindowForm on AutoHideWindowBay.")]
    [Category("SDBehaviorDock")]
    [DefaultValue(true)]
    public bool UseIWin32Window
    {
      get { return b_useIWin32Window; }
      set
      {
        b_useIWin32Window = value;
      }
    }

    public Rectangle ClientRectangle
    {
      get { return _clientRectangle; }
      set { _clientRectangle = value; }
    }
    public AutoHideWindowPaneConfigList Panes
    {
      get { return _panes; }
    }
    public AutoHideWindowPaneConfig MainPane
    {
      get { return _mainPane; }
      set { _mainPane = value; }
    }
    internal int TopLeftIndex
    {
      get { return b_TopLeftIndex; }
      set { b_TopLeftIndex = value; }
    }
    #endregion
    //-- IDisposable
    ~AutoHideWindowBayConfig()
    {
      // The finalizer routes to the same Dispose; its null checks let it run again after an
      // explicit Dispose without error.
      Dispose();
    }
    /// <summary>
    /// リソースの解放を行います。
    /// </summary>
    public void Dispose()
    {
      // Disposes the main pane record and empties the pane and trash lists, then drops the
      // references, so Panes and MainPane return null afterwards.
      if (_mainPane != null)
      {
        _mainPane.Dispose();
      }
      _mainPane = null;
      if (_panes != null)
      {
        _panes.Clear();
      }
      _panes = null;
      if (_trashPanes != null)
      {
        _trashPanes.Clear();
      }
      _trashPanes = null;
      _owner = null;
    }


    public AutoHideWindowPaneConfigList AllPanes
    {
      get
      {
        // Built once and cached, so later changes to MainPane or Panes are not reflected. MainPane
        // comes first, even when it is null, followed by Panes in order; for example, a main pane
        // plus two panes gives three entries.
        if (_allpanes == null)
        {
          _allpanes = new AutoHideWindowPaneConfigList();
          _allpanes.Add(_mainPane);
          _allpanes.AddRange(_panes);
        }
        return _allpanes;
      }
    }
    public List<AutoHideWindowPane> TrashPanes
    {
      get
      {
        // Created on first read so the getter does not return null, including after
        // deserialization or Dispose.
        if (_trashPanes == null)
        {
          _trashPanes = new List<AutoHideWindowPane>();
        }
        return _trashPanes;
      }
    }
    public List<AutoHideWindowTabPage> TrashAllTabPages
    {
      get
      {
        if (_trashAllTabPages == null)
        {
          _trashAllTabPages = new List<AutoHideWindowTabPage>();
        }
        return _trashAllTabPages;
      }
    }
    /// <summary>
    /// Not serialized, so a deserialized config reports false until this is set.
    /// </summary>
    public bool HasError
    {
      get { return _hasError; }
      set { _hasError = value; }
    }
  }
}
