/*
 * Keeps a group of tool strip items, legacy MenuItems and plain controls in step as one command,
 * sharing one text, tooltip, click handler and enabled or visible state. A constructor takes at
 * least one ToolStripItem and gives each the text, tooltip and handler; the second one also
 * applies a shortcut key to menu items. AddControl and AddMenuItem register more targets later.
 * Property setters fan out to the registered targets, while getters read only the first tool strip
 * item or the first control. Both Click overloads call the handler directly, and only while the
 * first item is enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
    /// <summary>
    /// メニュー、ボタン、コントロールのEnable等をまとめて変更するなどを実現するためのクラス
    /// </summary>
    public class CmdMenuManager : IDisposable
    {
        /// <summary>
        /// The tool strip items given to the constructor; never empty, because both constructors
        /// throw on a null or zero-length array.
        /// </summary>
        ToolStripItem[] _items;
        /// <summary>
        /// First entry of _items, whose Enabled and Visible answer the getters and gate both Click
        /// overloads.
        /// </summary>
        ToolStripItem _item0;
        /// <summary>
        /// Plain controls added through AddControl; they follow Enabled and VisibleControl but not
        /// Visible.
        /// </summary>
        List<Control> _citems;
        /// <summary>
        /// Legacy MenuItem entries added through AddMenuItem; they follow Enabled and Visible.
        /// </summary>
        List<MenuItem> _menuitem;
        Object _tag;
        string _text;
        /// <summary>
        /// Tooltip text; when any item is a ToolStripMenuItem it becomes the text, a newline and
        /// the description, plus the shortcut string in the second constructor.
        /// </summary>
        string _desc;
        Image _image;
        Keys _shortcut;
        EventHandler _method;
        /// <summary>
        /// Last value assigned through Checked; the getter returns this flag and does not read the
        /// items back.
        /// </summary>
        bool _checked;

        /// <summary>
        /// 依存性定義
        /// </summary>
        /// <param name="text">テキスト</param>
        /// <param name="desc">説明</param>
        /// <param name="method">メソッド</param>
        /// <param name="items">アイテム</param>
        public CmdMenuManager(string text, string desc, EventHandler method, params ToolStripItem[] items)
        {
            if (items == null || items.Length == 0)
            {
                throw new Exception("itemsをnullもしくは0個にすることはできません");
            }

            _items = items;
            _item0 = items[0];
            _text = text;
            _desc = desc;
            bool menuitemis = false;
            _method = method;

            // Every item gets the same text, tooltip and click handler; one ToolStripMenuItem
            // anywhere in the array switches on the combined tooltip below.
            foreach (ToolStripItem ti in _items)
            {
                ti.Text = text;
                ti.ToolTipText = desc;
                ti.Click += method;

                if (ti is ToolStripMenuItem)
                {
                    menuitemis = true;
                }
            }
            // Only items that are not menu items, such as toolbar buttons, get the combined
            // tooltip; for example, text "Save" with desc "Save file" gives "Save" and "Save file"
            // on two lines.
            if (menuitemis)
            {
                _desc = _text + Environment.NewLine + desc;
                foreach (ToolStripItem ti in _items)
                {
                    if (!(ti is ToolStripMenuItem))
                        ti.ToolTipText = _desc;
                }
            }
            _citems = new List<Control>();
            _menuitem = new List<MenuItem>();
        }
        /// <summary>
        /// 依存性定義
        /// </summary>
        /// <param name="text">テキスト</param>
        /// <param name="desc">説明</param>
        /// <param name="shortcut">ショートカット</param>
        /// <param name="method">メソッド</param>
        /// <param name="items">アイテム</param>
        public CmdMenuManager(string text, string desc, Keys shortcut, EventHandler method, params ToolStripItem[] items)
        {
            if (items == null || items.Length == 0)
            {
                throw new Exception("itemsをnullもしくは0個にすることはできません");
            }

            _items = items;
            _item0 = items[0];
            _text = text;
            _desc = desc;
            bool menuitemis = false;
            string shortcutstr = "";
            _shortcut = shortcut;
            _method = method;

            foreach (ToolStripItem ti in _items)
            {
                ti.Text = text;
                ti.ToolTipText = desc;
                ti.Click += method;

                // shortcutstr is recomputed for each menu item, but always from the same shortcut,
                // so every pass stores the same string.
                if (ti is ToolStripMenuItem)
                {
                    ToolStripMenuItem mti = ti as ToolStripMenuItem;
                    mti.ShowShortcutKeys = true;
                    mti.ShortcutKeys = shortcut;
                    menuitemis = true;
                    shortcutstr = GetShortCutString(shortcut);
                }
            }
            if (menuitemis)
            {
                // Example: text "Save", desc "Save file" and shortcut Control|S give non-menu
                // items a three-line tooltip "Save", "Save file", "Ctrl+S".
                _desc = _text + Environment.NewLine + desc + Environment.NewLine + shortcutstr;
                foreach (ToolStripItem ti in _items)
                {
                    if (!(ti is ToolStripMenuItem))
                        ti.ToolTipText = _desc;
                }
            }
            _citems = new List<Control>();
            _menuitem = new List<MenuItem>();
        }

        /// <summary>
        /// Peels the modifier flags off in the fixed order Ctrl, Alt, Shift and appends the name of
        /// what remains, so Control|Shift|F5 gives "Ctrl+Shift+F5"; a remainder with no enum name
        /// adds nothing, because Enum.GetName returns null.
        /// </summary>
        private string GetShortCutString(Keys key)
        {
            string str = "";
            Keys k = key;
            if ((key & Keys.Control) == Keys.Control)
            {
                str = "Ctrl+";
                k = k & ~Keys.Control;
            }
            if ((key & Keys.Alt) == Keys.Alt)
            {
                str += "Alt+";
                k = k & ~Keys.Alt;
            }
            if ((key & Keys.Shift) == Keys.Shift)
            {
                str += "Shift+";
                k = k & ~Keys.Shift;
            }
            str += Enum.GetName(typeof(Keys), k);
            return str;
        }

        /// <summary>
        /// コントロールの登録
        /// </summary>
        /// <param name="ctl"></param>
        public void AddControl(Control ctl)
        {
            // The control's Click runs the command handler, and keeping the control in _citems
            // lets Enabled and VisibleControl reach it later.
            ctl.Click += new System.EventHandler(_method.Invoke);
            _citems.Add(ctl);
        }
        /// <summary>
        /// メニューの登録
        /// </summary>
        /// <param name="m"></param>
        /// <param name="shortcut">ショートカットのテキスト</param>
        public void AddMenuItem(MenuItem m, string shortcut)
        {
            _menuitem.Add(m);
            // Example: text "Open" with shortcut "O" gives "Open(&O)", where & marks O as the
            // access key; Enabled is copied from the first tool strip item so the new entry starts
            // in the current state.
            m.Text = _text + "(&" + shortcut + ")";
            m.Click += new System.EventHandler(_method.Invoke);
            m.Enabled = _item0.Enabled;
        }
        /// <summary>
        /// 画像の設定
        /// </summary>
        /// <param name="img"></param>
        public void SetImg(Image img)
        {
            _image = img;
            // Buttons show the image alone, and every other item shows image and text.
            foreach (ToolStripItem ti in _items)
            {
                ti.Image = img;
                if (ti is ToolStripButton)
                {
                    ti.DisplayStyle = ToolStripItemDisplayStyle.Image;
                }
                else
                {
                    ti.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
            }
        }
        /// <summary>
        /// ショートカットキー
        /// </summary>
        public Keys ShortCut
        {
            get
            {
                return _shortcut;
            }
        }
        /// <summary>
        /// 依存性定義アイテムの有効状態
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Reads only the first tool strip item; the setter writes every target, so they
                // agree unless one is changed directly.
                return _item0.Enabled;
            }
            set
            {
                // Fans out to tool strip items, then menu items, then registered controls.
                foreach (ToolStripItem ti in _items)
                {
                    ti.Enabled = value;
                }
                _item0 = _items[0];
                foreach (MenuItem mi in _menuitem)
                {
                    mi.Enabled = value;
                }
                foreach (Control ctl in _citems)
                {
                    ctl.Enabled = value;
                }
            }
        }
        /// <summary>
        /// 依存性定義アイテムの表示状態
        /// </summary>
        public bool Visible
        {
            get
            {
                return _item0.Visible;
            }
            set
            {
                // Registered controls are not touched here; VisibleControl sets them separately.
                foreach (ToolStripItem ti in _items)
                {
                    ti.Visible = value;
                }
                _item0 = _items[0];
                foreach (MenuItem mi in _menuitem)
                {
                    mi.Visible = value;
                }
            }
        }
        /// <summary>
        /// 登録したコントロールのVisibleの設定と取得
        /// </summary>
        public bool VisibleControl
        {
            get
            {
                // With no controls registered the getter answers false.
                if (_citems.Count > 0)
                {
                    return _citems[0].Visible;
                }
                return false;
            }
            set
            {
                foreach (Control last in _citems)
                {
                    last.Visible = value;
                }
            }
        }


        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                // The flag is stored first; only ToolStripMenuItem and ToolStripButton carry a
                // check mark, and other item kinds are left unchanged.
                _checked = value;
                foreach (ToolStripItem ti in _items)
                {
                    if (ti is ToolStripMenuItem)
                    {
                        (ti as ToolStripMenuItem).Checked = value;
                    }
                    else if (ti is ToolStripButton)
                    {
                        (ti as ToolStripButton).Checked = value;
                    }
                }
            }
        }

        /// <summary>
        /// Value held for callers; this class never reads it.
        /// </summary>
        public Object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        /// <summary>
        /// Enableの状態をチェックし、Clickイベントを発生させます。
        /// </summary>
        public void Click()
        {
            // Calls the handler with the first item as sender and skips it while that item is
            // disabled; no item's own Click event is raised.
            if (_item0.Enabled)
            {
                _method(_item0, new EventArgs());
            }
        }
        /// <summary>
        /// Enableの状態をチェックし、Clickイベントを発生させます。
        /// </summary>
        public void Click(object sender)
        {
            if (_item0.Enabled)
            {
                // Uses the same enabled gate as Click(), but passes the caller's sender through.
                _method(sender, new EventArgs());
            }
        }

        #region IDisposable メンバ

        /// <summary>
        /// The finalizer runs the same reference clearing as Dispose.
        /// </summary>
        ~CmdMenuManager()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Only drops references; after this, Enabled, Visible and Click throw because _item0
            // and _items are null.
            if (_citems != null)
                _citems.Clear();
            _citems = null;
            _image = null;
            _item0 = null;
            _items = null;
            if (_menuitem != null)
                _menuitem.Clear();
            _menuitem = null;
        }

        #endregion
    }
}
