/*
 * Design-time support for AutoHideWindowBay: it accepts only AutoHideWindowPane children, exposes
 * the bay's MainPane as a separately designable control, and offers two designer verbs that select
 * the bay's panes. The selection and smart-tag services are looked up once in Initialize and then
 * used by the verb handlers. AutoHideWindowPaneDockPair simply pairs a pane with a direction.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using System.Windows.Forms.Design.Behavior;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
  internal sealed class AutoHideWindowBayDesigner : ParentControlDesigner
  {
    private DesignerVerbCollection varbs;
    private DesignerVerb varbSelectPanes;
    private DesignerVerb varbSelectAll;
    private ISelectionService selectionService;
    private DesignerActionUIService actionUiService;

    /// <summary>
    /// Any control other than an AutoHideWindowPane is refused as a child of the bay in the
    /// designer.
    /// </summary>
    public override bool CanParent(Control control)
    {
      return control is AutoHideWindowPane;
    }
    public override bool CanParent(ControlDesigner controlDesigner)
    {

      if (controlDesigner != null && controlDesigner.Control is AutoHideWindowPane)
      {
        return true;
      }

      return false;
    }
    public void Invalidate()
    {
      // Selection is synchronized before the behavior layer and each adorner are repainted, so
      // glyphs are drawn for the current selection.
      BehaviorService.SyncSelection();
      BehaviorService.Invalidate();

      BehaviorServiceAdornerCollection bsacAdorners = BehaviorService.Adorners;
      if (bsacAdorners != null)
      {
        foreach (Adorner a in bsacAdorners)
        {
          a.Invalidate();
        }
      }
    }

    public override void Initialize(System.ComponentModel.IComponent component)
    {
      // base.Initialize must run first because it sets Control; EnableDesignMode then lets
      // MainPane be selected and edited in the designer under the name MainPane.
      base.Initialize(component);
      if (Control is AutoHideWindowBay)
      {
        EnableDesignMode((Control)(Control as AutoHideWindowBay).MainPane, "MainPane");
        //名前メモ「AutoHideWindowBay.MainPane」
      }
      // デザイン動作制御のために必要なサービス
      selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
      // Either service may be null if the host does not provide it; the verb handlers check for
      // that before use.
      actionUiService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
    }
    protected override void Dispose(bool disposing)
    {
      if (varbs != null)
      {
        varbs.Clear();
      }
      base.Dispose(disposing);
    }

    public override DesignerVerbCollection Verbs
    {
      get
      {
        // The verbs are created on first request and the same collection is returned afterwards;
        // Dispose clears it.
        if (varbs == null)
        {
          varbs = new DesignerVerbCollection();
          varbSelectPanes = new DesignerVerb("内部の全AutoHideWindowPaneを選択", new EventHandler(Varbs_SelectAll));
          varbSelectAll = new DesignerVerb("このAutoHideWindowBayを含めて全AutoHideWindowPaneを選択", new EventHandler(Varbs_SelectAll2));
          varbs.Add(varbSelectPanes);
          varbs.Add(varbSelectAll);
        }
        return varbs;
      }
    }
    internal void Varbs_SelectAll(object sender, EventArgs e)
    {
      AutoHideWindowBay target = Control as AutoHideWindowBay;
      if (target != null && selectionService != null)
      {
        List<Control> selection = new List<Control>();
        // Only direct children in target.Controls are scanned, so panes nested deeper are not
        // selected.
        foreach (Control ctrl in target.Controls)
        {
          if (ctrl is AutoHideWindowPane)
          {
            selection.Add(ctrl as AutoHideWindowPane);
          }
        }
        selectionService.SetSelectedComponents(selection);
        if (actionUiService != null)
        {
          // Closes the bay's smart-tag panel once the selection has moved to the panes.
          actionUiService.HideUI(target);
        }
      }
    }
    internal void Varbs_SelectAll2(object sender, EventArgs e)
    {
      AutoHideWindowBay target = Control as AutoHideWindowBay;
      if (target != null && selectionService != null)
      {
        List<Control> selection = new List<Control>();
        // The bay itself is added first, ahead of its panes.
        selection.Add(target);
        foreach (Control ctrl in target.Controls)
        {
          if (ctrl is AutoHideWindowPane)
          {
            selection.Add(ctrl as AutoHideWindowPane);
          }
        }
        selectionService.SetSelectedComponents(selection);
        if (actionUiService != null)
        {
          actionUiService.HideUI(target);
        }
      }
    }
  }
  internal class AutoHideWindowPaneDockPair
  {
    private AutoHideWindowPane _child;
    private AutoHideWindowDirection _dire;

    public AutoHideWindowPaneDockPair(AutoHideWindowPane item, AutoHideWindowDirection dire)
    {
      Child = item;
      Dire = dire;
    }

    public AutoHideWindowPane Child
    {
      get { return _child; }
      set { _child = value; }
    }
    public AutoHideWindowDirection Dire
    {
      get { return _dire; }
      set { _dire = value; }
    }
  }
}
