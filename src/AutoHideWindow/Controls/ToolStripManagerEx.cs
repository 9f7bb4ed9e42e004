/*
 * Captures the ToolStrip layout of a form into a serializable tree and later rebuilds a form's
 * panels from it, matching panels, strips and items only by name. Save walks the control tree and
 * records each ToolStripPanel with its rows, the strips in each row (visibility, bounds, stretch)
 * and the names of their items, then sorts the panels by depth and container side. LoadFrom checks
 * the tree with CanLoad, collects the target form's panels, strips and items, and returns false
 * before changing anything if a name is missing or repeated. It then empties every panel, re-joins
 * strips at their saved locations and refills their items in saved order. Strips and items with no
 * saved place go to the first matched panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// ToolStripの設定を保存復元できるマネージャ
    /// </summary>
    public class ToolStripManagerEx : IEnumerable<ToolStripPanelSettings>
    {
        /// <summary>
        /// Built by Save from the form's full type name, with "." and the form's Name appended when
        /// Name is not empty, e.g. type App.MainForm named main gives App.MainForm.main.
        /// </summary>
        private string mName;
        /// <summary>
        /// Saved panels in the order set by ToolStripPanelSettings.CompareTo; LoadFrom uses the
        /// first entry that matches a panel in the target form as the home for strips and items
        /// without a saved place.
        /// </summary>
        private ToolStripPanelSettingsCollection mPanels;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ToolStripManagerEx()
        {
            // Starts empty so enumeration and CanLoad work before any Save; an empty list passes
            // CanLoad but makes LoadFrom throw "DisableToLoad" once the form's panels have passed
            // its checks.
            mPanels = new ToolStripPanelSettingsCollection();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fm">復元対象フォーム</param>
        public ToolStripManagerEx(Form fm)
        {
            // Save creates mPanels itself, so this constructor needs no separate initialisation.
            Save(fm);
        }

        /// <summary>
        /// 指定したフォームのコンテナ構造を記憶する
        /// </summary>
        /// <param name="fm"></param>
        public void Save(Form fm)
        {
            //保存対象フォームの名前を記憶する
            if (fm.Name.Length > 0)
            {
                mName = fm.GetType().FullName + "." + fm.Name;
            }
            else
            {
                mName = fm.GetType().FullName;
            }

            //フォーム内のコントロール数分階層をたどってToolStripを記憶する
            mPanels = new ToolStripPanelSettingsCollection();
            // Starts from the form's top-level controls so that panels nested at any depth inside
            // other containers are found.
            AddList(fm.Controls);
            // Orders shallower panels first and, within one ToolStripContainer, top before bottom
            // before left before right, so LoadFrom's root is the earliest match in that order.
            mPanels.Sort();
        }

        /// <summary>
        /// ToolStripまで階層をたどりながらToolStripの親子関係を記憶する
        /// </summary>
        /// <param name="col"></param>
        private void AddList(Control.ControlCollection col)
        {
            // A ToolStripPanel is recorded and not searched further; any other control with
            // children is searched recursively, in ControlCollection order.
            foreach (Control c in col)
            {
                if (c is ToolStripPanel)
                {
                    ToolStripPanel tsp = c as ToolStripPanel;
                    // An unnamed panel outside a named container is recorded with an empty Name,
                    // and that entry later makes CanLoad return false.
                    ToolStripPanelSettings settings = new ToolStripPanelSettings(tsp);
                    mPanels.Add(settings);
                }
                else if (c.Controls.Count > 0)
                {
                    AddList(c.Controls);
                }
            }
        }

        /// <summary>
        /// 復元できるか？
        /// </summary>
        /// <returns></returns>
        public bool CanLoad()
        {
            // Save never adds null entries, but the lists are public and serializable, so each
            // level is checked; any null entry or empty panel, strip or item name stops the load
            // because LoadFrom can only match by name.
            if (mPanels == null)
            {
                return false;
            }
            foreach (ToolStripPanelSettings pset in mPanels)
            {
                if (pset == null)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(pset.Name))
                {
                    return false;
                }
                foreach (ToolStripPanelRowSettings prow in pset)
                {
                    if (prow == null)
                    {
                        return false;
                    }
                    foreach (ToolStripSettings tset in prow)
                    {
                        if (tset == null)
                        {
                            return false;
                        }
                        if (string.IsNullOrEmpty(tset.Name))
                        {
                            return false;
                        }
                        foreach (string key in tset)
                        {
                            if (string.IsNullOrEmpty(key))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            // Reached for an empty mPanels as well, so true does not mean any panel will be
            // placed.
            return true;
        }

        /// <summary>
        /// 指定したフォームに保存された情報を復元する
        /// </summary>
        /// <param name="fm">情報を復元したいフォーム機能インスタンス</param>
        /// <returns>結果OKならtrueが返される</returns>
        public bool LoadFrom(Form fm)
        {
            //復帰可能チェック
            if (!CanLoad())
            {
                // Every false return up to the clearing of the panels below leaves the form
                // exactly as it was.
                return false;
            }

            //指定されたフォームのToolStripPanelの一覧を名前をキーにして収集する
            Dictionary<string, ToolStripPanel> ownerPanels = new Dictionary<string, ToolStripPanel>();

            //重複したパネル名が出てきたら、復帰失敗する。
            if (!AddDictionary(ref ownerPanels, fm.Controls))
            {
                // Two panels that derive the same name, including two that both derive an empty
                // name, abort the load here.
                return false;
            }

            //パネルが一つも登録できていないときは復帰失敗とする。
            if (ownerPanels.Count == 0)
            {
                // A form without any ToolStripPanel is left untouched.
                return false;
            }

            //指定されたフォームに収納されているToolStripの一覧を取る
            //さらにToolStrip内に収納されているToolStripItemの一覧を取る。
            //ついでにToolStripをトップパネルから切り離してしまう。
            //ToolStripPanelのControlsは実は厳密にはToolStripPanelRowのリストである。
            //しかしそのままControlsを取得できてしまうので注意が必要である。
            Dictionary<string, ToolStrip> ownerTools = new Dictionary<string, ToolStrip>();
            Dictionary<string, ToolStripItem> ownerItems = new Dictionary<string, ToolStripItem>();
            foreach (string key in ownerPanels.Keys)
            {
                ToolStripPanel tspan = ownerPanels[key];
                foreach (Control c in tspan.Controls)
                {
                    //各ToolStripPanelから登録されているToolStripの一覧を作る
                    if (c is ToolStrip)
                    {
                        ToolStrip ts = c as ToolStrip;
                        // Strips are keyed by Name across all panels, so two strips with the same
                        // name anywhere in the form, or two unnamed ones, fail the load.
                        if (ownerTools.ContainsKey(ts.Name))
                        {
                            return false;
                        }
                        ownerTools.Add(ts.Name, ts);
                        //登録されているToolStripに収納されているToolStripItemの一覧を作る
                        foreach (ToolStripItem tsi in ts.Items)
                        {
                            // Item names must be unique across all strips together, not just
                            // within one strip; two unnamed items also collide on the empty key.
                            if (ownerItems.ContainsKey(tsi.Name))
                            {
                                return false;
                            }
                            ownerItems.Add(tsi.Name, tsi);
                        }
                    }
                }
            }
            foreach (string key in ownerPanels.Keys)
            {
                ToolStripPanel tspan = ownerPanels[key];
                // From here on the form is changed: all panels are emptied and then rebuilt from
                // the saved tree.
                tspan.Controls.Clear();
            }

            //親コントロールをはずす
            //収納されているToolStripItemをはずす
            //サイズ再調整
            foreach (string key in ownerTools.Keys)
            {
                ToolStrip ts = ownerTools[key];
                // Detached and emptied strips stay reachable through ownerTools and ownerItems; a
                // null Parent or Owner after the rebuild marks those the saved tree did not place.
                ts.Parent = null;
                ts.Items.Clear();
                // Math.Max keeps the width at least 1 when MinimumSize.Width is 0; e.g.
                // MinimumSize (0,0) and a 25-pixel overflow button give a 1×25 strip.
                ts.Size = new Size(Math.Max(1, ts.MinimumSize.Width), ts.OverflowButton.Height);
                ts.PerformLayout();
            }

            //ToolStripContainerまたはフォーム
            Dictionary<string, ToolStripSettings> settingsCache = new Dictionary<string, ToolStripSettings>();
            // Index in mPanels of the first saved panel found in the form; counter starts at -1
            // and is raised at the end of each pass, so counter + 1 is the current index: if the
            // first two saved panels are missing and the third matches, counter is 1 there and
            // fixedRootIndex becomes 2.
            int fixedRootIndex = -1;
            int counter = -1;

            //ToolStripPanelを再登録する
            foreach (ToolStripPanelSettings psets in mPanels)
            {
                //指定フォーム内のToolStripPanelならば登録を行う
                if (ownerPanels.ContainsKey(psets.Name))
                {
                    //指定フォームのToolStrippanelであれば最初であるか？
                    if (fixedRootIndex < 0)
                    {
                        //基点を同じ位置にする
                        fixedRootIndex = counter + 1;
                    }

                    //指定フォーム内のToolStripPanelを取得する
                    ToolStripPanel owner = ownerPanels[psets.Name];
                    //ToolStripPanelの区画数分だけ繰り返す
                    foreach (ToolStripPanelRowSettings rows in psets)
                    {
                        //ToolStripPanelのスロット数ぶんだけ繰り返す
                        foreach (ToolStripSettings ts in rows)
                        {
                            //スロットに設定されたToolStrip名でToolStripを取得する
                            if (ownerTools.ContainsKey(ts.Name))
                            {
                                // Only strips both saved and present in the form are cached; Add
                                // throws ArgumentException if the same strip name occurs twice in
                                // the saved tree.
                                settingsCache.Add(ts.Name, ts);
                                //元々はストレッチになっているため、退避する
                                ToolStrip tstmp = ownerTools[ts.Name];
                                ts.StretchTemp = tstmp.Stretch;
                                // Stretch is held off while the strip is joined and sized; the
                                // saved Stretch is applied again after its items are back.
                                tstmp.Stretch = false;
                                //取得したToolStripをToolStripPanelに登録する
                                owner.Join(tstmp, ts.Bounds.Location);
                                //サイズ再調整
                                tstmp.Size = new Size(Math.Max(1, tstmp.MinimumSize.Width), tstmp.OverflowButton.Height);
                                // Strips are joined in the row's stored order (top, then left),
                                // each laid out together with its panel before the next one is
                                // joined.
                                tstmp.PerformLayout();
                                owner.PerformLayout();
                            }
                        }
                    }
                }
                // Counts every saved panel, matched or not, so after the loop counter is
                // mPanels.Count - 1.
                counter++;
            }

            if (counter < 0)
            {
                // Reached only when mPanels is empty, and by then the form's panels have already
                // been cleared.
                throw new Exception("DisableToLoad");
            }

            //親コントロールを移動して各ToolStripPanelを元に復帰させる
            foreach (string key in settingsCache.Keys)
            {
                // Items are re-added by name in saved order; saved names with no matching item in
                // the form are skipped.
                ToolStrip ts = ownerTools[key];
                ToolStripSettings setting = settingsCache[key];
                //タブアイテムを格納する
                foreach (string ik in setting)
                {
                    if (ownerItems.ContainsKey(ik))
                    {
                        ts.Items.Add(ownerItems[ik]);
                    }
                }
                // Visible and Stretch come from the saved settings, not from the strip's state
                // before the load.
                ts.Visible = setting.Visible;
                //明示しないとうまくいかない
                ts.Stretch = setting.Stretch;
                ts.PerformLayout();
            }

            //parentがないのは存在しなかったパネルや新規導入ツールバーなどがある
            List<ToolStrip> newbies = new List<ToolStrip>();
            List<ToolStripItem> newTabs = new List<ToolStripItem>();
            ToolStrip last = null;
            foreach (ToolStrip ts in ownerTools.Values)
            {
                // A strip still without a parent was in the form but in no matched saved row; last
                // takes the first placed strip in ownerTools order.
                if (ts.Parent == null)
                {
                    newbies.Add(ts);
                }
                else if (last == null)
                {
                    last = ts;
                }
            }
            foreach (ToolStripItem tsi in ownerItems.Values)
            {
                // An item is left without an owner when its name was not saved under a placed
                // strip, including every item of a strip the saved tree did not place.
                if (tsi.Owner == null)
                {
                    newTabs.Add(tsi);
                }
            }

            //新規導入ツールバーは基点のToolStripPanelに登録する
            ToolStripPanel root = ownerPanels[mPanels[fixedRootIndex].Name];
            if (newbies.Count > 0)
            {
                foreach (ToolStrip ts in newbies)
                {
                    // Unsaved strips are joined with no location, after the strips already on
                    // root.
                    root.Join(ts);
                }
                //メニューやステータスバー以外のToolStripを優先して新規アイテムの格納先にする
                ToolStrip fallback = null;
                // The first strip that is neither a MenuStrip nor a StatusStrip wins; otherwise a
                // MenuStrip is kept over a StatusStrip, e.g. MenuStrip, StatusStrip, Edit gives
                // Edit, while MenuStrip, StatusStrip alone gives MenuStrip.
                foreach (ToolStrip ts in root.Controls)
                {
                    if (ts is MenuStrip)
                    {
                        fallback = ts;
                    }
                    else if (fallback == null && ts is StatusStrip)
                    {
                        fallback = ts;
                    }
                    else
                    {
                        last = ts;
                        break;
                    }
                }
                // The fallback is used only if no strip was placed from the saved tree, since last
                // otherwise keeps that strip.
                if (last == null)
                {
                    last = fallback;
                }
                if (last == null)
                {
                    last = newbies[0];
                }
            }

            //所属先のないToolStripItemを格納する
            if (newTabs.Count > 0)
            {
                foreach (ToolStripItem tsi in newTabs)
                {
                    // Orphan items are appended to one strip in ownerItems order.
                    last.Items.Add(tsi);
                }
            }

            foreach (ToolStripPanel tspan in ownerPanels.Values)
            {
                // A final layout pass after all strips and items are in place.
                tspan.PerformLayout();
            }
            // True even when some saved strips or items had no counterpart in the form.
            return true;
        }

        /// <summary>
        /// フォーム内のToolStripPanelを名前をキーにして収集する
        /// </summary>
        /// <param name="ownerPanels"></param>
        /// <param name="col"></param>
        /// <returns>重複した名前があればfalse</returns>
        private bool AddDictionary(ref Dictionary<string,ToolStripPanel> ownerPanels,Control.ControlCollection col)
        {
            // Mirrors AddList but keys panels by GetName; the first duplicate returns false up
            // through every level of recursion, leaving the entries added so far in the
            // dictionary.
            foreach(Control c in col)
            {
                if(c is ToolStripPanel)
                {
                    ToolStripPanel tsp = c as ToolStripPanel;
                    string key = ToolStripPanelSettings.GetName(tsp);
                    if(ownerPanels.ContainsKey(key))
                    {
                        return false;
                    }
                    ownerPanels.Add(key,tsp);
                }
                else if(c.Controls.Count > 0)
                {
                    if(!AddDictionary(ref ownerPanels, c.Controls))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 指定したインデックスのToolStripPanelを取得する
        /// </summary>
        /// <param name="i">インデックス</param>
        /// <returns>指定したインデックスのToolStripPanelSettings</returns>
        public ToolStripPanelSettings this[int i]
        {
            // Index follows the sorted order; values outside 0 to Count - 1 throw
            // ArgumentOutOfRangeException.
            get{return mPanels[i];}
        }

        /// <summary>
        /// Both enumerators yield the panels in sorted order.
        /// </summary>
        public System.Collections.Generic.IEnumerator<ToolStripPanelSettings> GetEnumerator()
        {
            return mPanels.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return mPanels.GetEnumerator();
        }
    }

    /// <summary>
    /// ToolStripPanelの情報
    /// </summary>
    [Serializable]
    public class ToolStripPanelSettingsCollection : List<ToolStripPanelSettings>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ToolStripPanelSettingsCollection()
        {
        }
    }

    /// <summary>
    /// ToolStripPanelの情報
    /// </summary>
    [Serializable]
    public class ToolStripPanelSettings : List<ToolStripPanelRowSettings>, IComparable<ToolStripPanelSettings>
    {
        /// <summary>
        /// The name derived by GetName at save time; LoadFrom uses it as the key to find the target
        /// panel.
        /// </summary>
        private string mName;
        /// <summary>
        /// Not serialized, so in a deserialized tree this is null, GetDepth and GetPriority return
        /// -1 and CompareTo treats such panels as equal.
        /// </summary>
        [NonSerialized]
        private ToolStripPanel mTsp;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ToolStripPanelSettings()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tsp"></param>
        public ToolStripPanelSettings(ToolStripPanel tsp)
        {
            Save(tsp);
        }

        /// <summary>
        /// ToolStripPanelの名前
        /// </summary>
        public string Name
        {
            get { return mName; }
        }

        /// <summary>
        /// tspの情報を保存する。
        /// </summary>
        /// <param name="tsp">保存対象元</param>
        internal void Save(ToolStripPanel tsp)
        {
            // Clear before refilling lets Save replace earlier rows instead of appending; each row
            // gets its position in tsp.Rows.
            mTsp = tsp;
            mName = ToolStripPanelSettings.GetName(tsp);
            Clear();
            for (int i = 0; i < tsp.Rows.Length; i++)
            {
                ToolStripPanelRowSettings row = new ToolStripPanelRowSettings(tsp.Rows[i], i);
                Add(row);
            }
        }

        /// <summary>
        /// コンテナの名前と登録先情報からToolStripPanelの名前を生成する
        /// </summary>
        /// <param name="p">取得対象ToolStripPanel</param>
        /// <returns>ToolStripPanelの名前(他のToolStripPanelと区別ができないときは空白が返される)</returns>
        internal static string GetName(ToolStripPanel p)
        {
            // A panel of a named ToolStripContainer "main" is named "main.TopPanel",
            // "main.BottomPanel", "main.RightPanel" or "main.LeftPanel"; any other panel uses its
            // own Name.
            ToolStripContainer ts = p.Parent as ToolStripContainer;
            if (ts != null && !string.IsNullOrEmpty(ts.Name))
            {
                if (ts.TopToolStripPanel == p)
                {
                    return ts.Name + ".TopPanel";
                }
                else if (ts.BottomToolStripPanel == p)
                {
                    return ts.Name + ".BottomPanel";
                }
                else if (ts.RightToolStripPanel == p)
                {
                    return ts.Name + ".RightPanel";
                }
                else if (ts.LeftToolStripPanel == p)
                {
                    return ts.Name + ".LeftPanel";
                }
            }
            else if (!string.IsNullOrEmpty(p.Name))
            {
                return p.Name;
            }
            // Empty when a named container owns the panel on none of its four sides, or when
            // neither a named container nor a panel name is available.
            return "";
        }

        /// <summary>
        /// settingsの元になっている情報
        /// </summary>
        internal ToolStripPanel ToolStrip
        {
            get { return mTsp; }
            set { mTsp = value; }
        }

        /// <summary>
        /// 比較して並び順を決める
        /// </summary>
        /// <param name="other">比較の基準</param>
        /// <returns>大きいかどうかを並べ替える</returns>
        public int CompareTo(ToolStripPanelSettings other)
        {
            //同じ深さなら優先度で、違えば階層で並べる。
            if (other == null)
            {
                // Null sorts before any settings.
                return 1;
            }
            int d1 = GetDepth();
            int d2 = other.GetDepth();

            if (d1 == d2)
            {
                int p1 = GetPriority();
                int p2 = other.GetPriority();
                // At equal depth, e.g. top (1) against bottom (2) gives -1, so the top panel comes
                // first.
                return p1 - p2;
            }
            return d1 - d2;
        }

        /// <summary>
        /// このオブジェクトの構造上の深さを返す。
        /// </summary>
        /// <returns>構造上の深さ</returns>
        private int GetDepth()
        {
            if (mTsp == null)
            {
                return -1;
            }
            // Counts the ancestors of the panel: a panel placed directly on a top-level form gives
            // 1, a panel of a ToolStripContainer on that form gives 2.
            Control c = mTsp.Parent;
            int i = 0;
            while (c != null)
            {
                c = c.Parent;
                i++;
            }
            return i;
        }

        /// <summary>
        /// このオブジェクトが復帰される優先度を返す。
        /// </summary>
        /// <returns>このオブジェクトが復帰される優先度</returns>
        private int GetPriority()
        {
            if (mTsp == null)
            {
                return -1;
            }
            // A panel outside a container gets 0 and sorts before container panels of equal depth;
            // the right panel and anything unmatched get 4.
            if (mTsp.Parent is ToolStripContainer)
            {
                ToolStripContainer tsc = mTsp.Parent as ToolStripContainer;
                if (tsc.TopToolStripPanel == mTsp)
                {
                    return 1;
                }
                else if (tsc.BottomToolStripPanel == mTsp)
                {
                    return 2;
                }
                else if (tsc.LeftToolStripPanel == mTsp)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// ToolStripPanelRowの情報
    /// </summary>
    [Serializable]
    public class ToolStripPanelRowSettings : List<ToolStripSettings>, IComparable<ToolStripPanelRowSettings>
    {
        /// <summary>
        /// Position of the row in ToolStripPanel.Rows at save time; -1 when built with the
        /// parameterless constructor.
        /// </summary>
        private int mRowIndex;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ToolStripPanelRowSettings()
        {
            mRowIndex = -1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tspr"></param>
        /// <param name="index"></param>
        public ToolStripPanelRowSettings(ToolStripPanelRow tspr, int index)
            : this()
        {
            Save(tspr, index);
        }

        /// <summary>
        /// ToolStripPanelRowのインデックス
        /// </summary>
        public int RowIndex
        {
            get { return mRowIndex; }
        }

        /// <summary>
        /// 指定したToolStripPanelRowの情報を保存する。
        /// </summary>
        /// <param name="pr">保存対象ToolStripPanelRow</param>
        /// <param name="index">インデックス</param>
        public void Save(ToolStripPanelRow pr, int index)
        {
            mRowIndex = index;
            Clear();
            foreach (Control c in pr.Controls)
            {
                if (c is ToolStrip)
                {
                    ToolStrip ts = c as ToolStrip;
                    ToolStripSettings settings = new ToolStripSettings(ts);
                    Add(settings);
                }
            }
            // Sorting by ToolStripSettings.CompareTo stores the strips top first, then left first,
            // whatever the Controls order; LoadFrom joins them in this order.
            Sort();
        }

        /// <summary>
        /// 比較して並び順を決める
        /// </summary>
        /// <param name="other">比較の基準</param>
        /// <returns>小さいほうを若い番号にする</returns>
        public int CompareTo(ToolStripPanelRowSettings other)
        {
            if (other == null)
            {
                return 1;
            }
            // Row 0 against row 2 gives -2, so lower indexes come first.
            return mRowIndex - other.mRowIndex;
        }
    }

    /// <summary>
    /// ToolStripのより詳細な情報
    /// </summary>
    [Serializable]
    public class ToolStripSettings : List<string>, IComparable<ToolStripSettings>
    {
        /// <summary>
        /// Name is the only key LoadFrom uses to find the strip again; Bounds supplies the join
        /// location and the sort order.
        /// </summary>
        private string mName;
        private bool mVisible;
        private Rectangle mBounds;
        private bool mStretch;
        /// <summary>
        /// Not serialized; LoadFrom writes the strip's pre-load Stretch here.
        /// </summary>
        [NonSerialized]
        private bool mStretchTemp;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ToolStripSettings()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ts">保存元情報</param>
        public ToolStripSettings(ToolStrip ts)
            : this()
        {
            Save(ts);
        }

        /// <summary>
        /// ToolStripの名前
        /// </summary>
        public string Name
        {
            get { return mName; }
        }

        /// <summary>
        /// 可視状態
        /// </summary>
        public bool Visible
        {
            get { return mVisible; }
        }

        /// <summary>
        /// 矩形
        /// </summary>
        public Rectangle Bounds
        {
            get { return mBounds; }
        }

        /// <summary>
        /// 最大表示領域
        /// </summary>
        public bool Stretch
        {
            get { return mStretch; }
        }

        /// <summary>
        /// 一時的な最大表示領域を使用する。
        /// </summary>
        internal bool StretchTemp
        {
            get { return mStretchTemp; }
            set { mStretchTemp = value; }
        }

        /// <summary>
        /// ToolStripの情報を保存する。
        /// </summary>
        /// <param name="ts">保存したいToolStrip</param>
        public void Save(ToolStrip ts)
        {
            mName = ts.Name;
            mVisible = ts.Visible;
            mBounds = ts.Bounds;
            mStretch = ts.Stretch;
            // Item names are kept in Items order, and LoadFrom re-adds the items in this order.
            for (int i = 0; i < ts.Items.Count; i++)
            {
                ToolStripItem item = ts.Items[i];
                Add(item.Name);
            }
        }

        /// <summary>
        /// 比較して並び順を決める
        /// </summary>
        /// <param name="other">比較の基準</param>
        /// <returns>上と左の順</returns>
        public int CompareTo(ToolStripSettings other)
        {
            if (other == null)
            {
                return 1;
            }

            // Tops are compared first, e.g. tops 25 and 0 give 25, so this strip sorts after; with
            // equal tops, lefts 10 and 120 give -110.
            int x = mBounds.Top;
            int y = other.mBounds.Top;
            if (x != y)
            {
                return x - y;
            }
            int px = mBounds.Left;
            int py = other.mBounds.Left;
            return px - py;
        }
    }
}
