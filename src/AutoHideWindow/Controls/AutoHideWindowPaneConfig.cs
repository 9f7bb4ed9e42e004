/*
 * Keeps the saved state of one AutoHideWindowPane and its tab pages. AutoHideWindowPaneConfig
 * stores the pane's ID, index links to root, right and bottom panes, docking and hiding
 * directions, sizes, positions, the selected tab index and a PageList of AutoHideWindowTabPageInfo
 * records. Each record names a page either by keyword or by a type full name and object name
 * parsed from a "(type)name" header, and carries an Index that Compare orders by. Live pages are
 * attached with SetInstance and read back through GetPage, which also takes a reused page out of
 * TrashPages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Agilent.BELDEREX.Scripting.AutoHideWindow.Config;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
  public sealed class AutoHideWindowPaneConfig : AutoHideWindowBaseConfig, IDisposable
  {
    private const string sIndex = "index";
    private const string sIsFixedPane = "isfixedpane";
    private const string sHideDirection = "hiding";
    private const string AutoHideWindowRect = "dockrect";
    private const string sLastHideSize = "lsize";
    private const string sFormLocation = "formloc";
    private const string sRootIndex = "root";
    private const string sRootDirection = "rootdire";
    private const string sBottomIndex = "bind";
    private const string sRightIndex = "rind";
    private const string sLastChildDirection = "ldire";
    private const string sPageList = "pages";

    private const string sPageKey = "pagek";
    private const string sPage = "page";

    #region AutoHideWindowPaneのIConfigプロパティ

    /// <summary>
    /// The live pane and bay are not serialized; after deserialization both are null, and the bay
    /// can be set again through Owner.
    /// </summary>
    [NonSerialized()]
    private AutoHideWindowPane _pane;
    [NonSerialized()]
    private AutoHideWindowBay _owner;
    private int p_Id;
    private bool p_IsFixedPane;
    private int p_RootIndex;
    private int p_RightPaneIndex;
    private int p_BottomPaneIndex;
    private AutoHideWindowDirection p_RootDirection;
    private Rectangle p_DockRect;
    private AutoHideWindowDirection p_LastChildDirection;
    private AutoHideWindowDirection p_HideDirection;
    private AutoHideWindowPaneLocation p_PaneLocation;
    private Size p_LastHideSize;
    private Point p_FormLoccation;
    [NonSerialized()]
    private bool p_HasError = false;

    #endregion
    #region AutoHideWindowPaneがもつTabPage情報配列

    private AutoHideWindowTabPageInfoList p_PageList; // ページ辞書
    [NonSerialized()]
    private List<AutoHideWindowTabPage> _trashPages;

    #endregion
    #region コンストラクタ

    /// <summary>
    /// デフォルト・コンストラクタ
    /// </summary>
    public AutoHideWindowPaneConfig()
    {
      // The three link indexes and SelectedIndex start at -1 rather than 0, so an unset link
      // differs from index 0; ID, directions and geometry keep their field defaults.
      RootIndex = -1;
      RightPaneIndex = -1;
      BottomPaneIndex = -1;
      SelectedIndex = -1;
    }
    /// <summary>
    /// AutoHideWindowBayConfigから作成されるべきコンストラクタ
    /// </summary>
    /// <param name="pane"></param>
    /// <param name="owner"></param>
    /// <param name="id"></param>
    internal AutoHideWindowPaneConfig(AutoHideWindowPane pane, AutoHideWindowBay owner, int id)
    {
      // Needs a non-null pane, since its SelectedIndex is read; the ID comes from the caller.
      _pane = pane;
      _owner = owner;
      p_Id = id;
      RootIndex = -1;
      RightPaneIndex = -1;
      BottomPaneIndex = -1;
      // SelectedIndex is copied from the pane once, here.
      SelectedIndex = pane.SelectedIndex;
    }
    /// <param name="pane"></param>
    public AutoHideWindowPaneConfig(AutoHideWindowPane pane)
    {
      // Unlike the internal constructor, this one leaves the owner unset and the ID at 0.
      _pane = pane;
      RootIndex = -1;
      RightPaneIndex = -1;
      BottomPaneIndex = -1;
      SelectedIndex = pane.SelectedIndex;
    }

    #endregion
    //-- IDisposable
    ~AutoHideWindowPaneConfig()
    {
      // The finalizer reuses Dispose, which only clears references and the trash list, so a
      // repeated call does nothing more.
      Dispose();
    }
    /// <summary>
    /// リソースの解放を行います。
    /// </summary>
    public void Dispose()
    {
      // PageList is not cleared here, so the page records stay readable after Dispose.
      _pane = null;
      _owner = null;
      if (_trashPages != null)
      {
        _trashPages.Clear();
      }
      _trashPages = null;
    }
    #region AutoHideWindowPaneのIConfigプロパティ

    internal AutoHideWindowBay Owner // 親コンフィグへのリンク
    {
      get { return _owner; }
      set { _owner = value; }
    }
    /// <summary>
    /// IDの設定を行います。AutoHideWindowBayConfigから作成される場合はIDは指定された値になります。
    /// </summary>
    public int ID
    {
      get { return p_Id; }
      set { p_Id = value; }
    }

    /// <summary>
    /// Paneが固定であるかどうか？
    /// </summary>
    internal bool IsFixedPane
    {
      get { return p_IsFixedPane; }
      set { p_IsFixedPane = value; }
    }

    /// <summary>
    /// 親IDの設定
    /// </summary>
    internal int RootIndex
    {
      get { return p_RootIndex; }
      set { p_RootIndex = value; }
    }
    /// <summary>
    /// 右子ID
    /// </summary>
    internal int RightPaneIndex
    {
      get { return p_RightPaneIndex; }
      set { p_RightPaneIndex = value; }
    }
    /// <summary>
    /// 下子ID
    /// </summary>
    internal int BottomPaneIndex
    {
      get { return p_BottomPaneIndex; }
      set { p_BottomPaneIndex = value; }
    }
    /// <summary>
    /// 親方向（親に対して自分がどの方向にドッキングしているか？） 
    /// </summary>
    internal AutoHideWindowDirection RootDirection
    {
      get { return p_RootDirection; }
      set { p_RootDirection = value; }
    }
    /// <summary>
    /// ドッキング情報レクト
    /// </summary>
    internal Rectangle DockRect
    {
      get { return p_DockRect; }
      set { p_DockRect = value; }
    }
    /// <summary>
    /// 子に対する自分の方向（自分に対して最後の子がどの方向にドッキングしているか？）
    /// </summary>
    internal AutoHideWindowDirection LastChildDirection
    {
      get { return p_LastChildDirection; }
      set { p_LastChildDirection = value; }
    }
    /// <summary>
    /// 隠し方向 ※AutoHideされていない場合はDirection.None
    /// </summary>
    internal AutoHideWindowDirection HideDirection
    {
      get { return p_HideDirection; }
      set { p_HideDirection = value; }
    }
    /// <summary>
    /// AutoHide状態の子ペインの格納場所
    /// </summary>
    internal AutoHideWindowPaneLocation PaneLocation
    {
      get { return p_PaneLocation; }
      set { p_PaneLocation = value; }
    }
    /// <summary>
    /// 直前にオリジナルに保存されたサイズ
    /// </summary>
    internal Size LastHideSize
    {
      get { return p_LastHideSize; }
      set { p_LastHideSize = value; }
    }
    /// <summary>
    /// デスクトップ上でもベイの左上隅からの座標で指定する。
    /// </summary>
    internal Point FormLocation
    {
      get { return p_FormLoccation; }
      set { p_FormLoccation = value; }
    }
    /// <summary>
    /// マネージドモードでこのペイン情報が怪しいかどうか？
    /// </summary>
    internal bool HasError
    {
      get { return p_HasError; }
      set { p_HasError = value; }
    }
    #endregion
    #region AutoHideWindowPaneがもつTabPage情報配列

    /// <summary>
    /// ページ情報の辞書を取得/設定する
    /// </summary>
    public AutoHideWindowTabPageInfoList PageList
    {
      set { p_PageList = value; }
      get { return p_PageList; }
    }
    public List<AutoHideWindowTabPage> TrashPages
    {
      get
      {
        // Created lazily, so TrashPages is not null, even after Dispose or deserialization.
        if (_trashPages == null)
        {
          _trashPages = new List<AutoHideWindowTabPage>();
        }
        return _trashPages;
      }
    }
    #endregion

    private int mSelectedIndex;
    /// <summary>
    /// Mirrors the pane's SelectedIndex when built from a pane, and is -1 from the default
    /// constructor.
    /// </summary>
    public int SelectedIndex
    {
      get { return mSelectedIndex; }
      set { mSelectedIndex = value; }
    }
    internal AutoHideWindowTabPage GetPage(AutoHideWindowTabPageInfo tpi)
    {
      // Returns the page bound by SetInstance, or null if none was bound; a freshly deserialized
      // record has none, because _page is not serialized.
      AutoHideWindowTabPage p = tpi.Page;
      if (p != null)
      {
        // A page handed back here is taken off TrashPages, so it is no longer listed there once it
        // has been reused.
        if (TrashPages.Contains(p))
        {
          TrashPages.Remove(p);
        }
        return p;
      }
      return null;
    }
  }
  /// <summary>
  /// Named subclass of List marked Serializable, adding no members of its own.
  /// </summary>
  [Serializable()]
  public sealed class AutoHideWindowPaneConfigList : List<AutoHideWindowPaneConfig>
  {
    /// <summary>
    /// AutoHideWindowPaneConfig要素を格納できるAutoHideWindowPaneConfig配列を生成します。
    /// </summary>
    public AutoHideWindowPaneConfigList() { }
  }
  [Serializable()]
  public sealed class AutoHideWindowTabPageInfoList : List<AutoHideWindowTabPageInfo> { public AutoHideWindowTabPageInfoList() { } }

  /// <summary>
  /// 保存に使用するページの情報で、全情報を取得する。
  /// <para>ヘッダーは (タイプフルネーム)コンポーネント名 というように書かれる。</para>
  /// <para>キーワードページ(韻文)は ほとんどの場合 AutoHideWindowDummyPage なので、ヘッダーが null となる。</para>
  /// <para>なので、キーワードページについては、目印となる名前の文字列をヘッダーの変わりとする。</para>
  /// </summary>
  [Serializable()]
  public sealed class AutoHideWindowTabPageInfo : IComparer<AutoHideWindowTabPageInfo>
  {
    private string m_Keyword;
    private string m_ObjectName;
    private string m_TypeFullName;
    private bool m_IsKeyword = false;
    private bool m_IsUnknown = false;
    private int m_Index;

    [NonSerialized()]
    // COPYされない情報であり、AutoHideWindowConfigManagerによる復元時に参照を求める対象オブジェクトである。
    private AutoHideWindowTabPage _page;

    /// <summary>
    /// Leaves all strings null and both flags false.
    /// </summary>
    public AutoHideWindowTabPageInfo() { }

    /// <summary>AutoHideWindowTabPageInfoのインスタンスを作成します。</summary>
    /// <param name="key">
    /// AutoHideWindowTabPageのキーワードを指定します。通常ページ(参照型)ではnullまたは空文字、
    /// キーワードページならキーワードのみ指定します(ヘッダーは付けないで下さい)。
    /// </param>
    /// <param name="objName">AutoHideWindowTabPageのコンテンツコンポーネント名を指定します。</param>
    /// <param name="typeFullName">AutoHideWindowTabPageのコンテンツコンポーネントのタイプフルネームを指定します。</param>
    /// <param name="index">保存するページの選択順序を指定します。</param>
    public AutoHideWindowTabPageInfo(string key, string objName, string typeFullName, int index)
    {

      // An empty or null key describes an ordinary page by object name and type; any other key
      // makes a keyword record whose names are blank. IsUnknown stays false in both cases.
      if (key == null || key.Length == 0)
      {
        m_Keyword = "";
        m_ObjectName = objName;
        m_TypeFullName = typeFullName;
        m_Index = index;
        m_IsKeyword = false;
      }
      else
      {
        m_Keyword = key;
        m_ObjectName = "";
        m_TypeFullName = "";
        m_Index = index;
        m_IsKeyword = true;
      }
    }

    /// <summary>AutoHideWindowTabPageInfoのインスタンスを作成します。</summary>
    /// <param name="key">
    /// <para>保存されたページ情報のヘッダーを指定します。</para>
    /// <para>キーワードページならキーワードのみ指定します(ヘッダーは付けないで下さい)。</para>
    /// </param>
    /// <param name="isKeyword">
    /// <c>keyの値がキーワードであるかどうかを示す値を指定します。</c>
    /// </param>
    /// <param name="index">保存するページの選択順序を指定します。</param>
    public AutoHideWindowTabPageInfo(string key, bool isKeyword, int index)
    {
      m_Index = index;
      // A null or empty key only sets IsUnknown; Keyword, ObjectName and TypeFullName then stay
      // null rather than empty.
      if (key == null || key.Length == 0)
      {
        m_IsUnknown = true;
      }
      else
      {
        // With isKeyword set, the key is taken whole as the keyword, whatever its length.
        if (isKeyword)
        {
          m_Keyword = key;
          m_ObjectName = "";
          m_TypeFullName = "";
          m_IsKeyword = true;
          m_IsUnknown = false;
        }
        else
        {
          if (key.Length < 3) // 括弧と、タイプと変数名が必要なため、3文字以上必要です。
          {
            m_IsKeyword = false;
            m_IsUnknown = true;
            m_Keyword = "";
            m_ObjectName = "";
            m_TypeFullName = "";
          }
          else
          {
            // Worked example: "(A.B)c" has ')' at position 4, so TypeFullName is Substring(1, 3) =
            // "A.B" and ObjectName is Substring(5, 1) = "c". The first character is skipped
            // without being checked, and a ')' at position 0 or no ')' at all makes the record
            // unknown.
            int end = key.IndexOf(')');
            if (end > 0)
            {
              m_IsKeyword = false;
              m_TypeFullName = key.Substring(1, end - 1);
              m_ObjectName = key.Substring(end + 1, key.Length - end - 1);
              m_Keyword = "";
              m_IsUnknown = false;
            }
            else
            {
              m_TypeFullName = "";
              m_ObjectName = "";
              m_Keyword = "";
              m_IsUnknown = true;
              m_IsKeyword = false;
            }
          }
        }
      }
    }

    public int Index
    {
      get { return m_Index; }
    }
    public string Keyword
    {
      get { return m_Keyword; }
    }
    public string ObjectName
    {
      get { return m_ObjectName; }
    }
    public string TypeFullName
    {
      get { return m_TypeFullName; }
    }
    /// <summary>
    /// True only for records built from a keyword; an unknown record is never a keyword.
    /// </summary>
    public bool IsKeyWord
    {
      get { return m_IsKeyword; }
    }
    public bool IsUnknown
    {
      get { return m_IsUnknown; }
    }
    /// <summary>
    /// 復元のため、AutoHideWindowTabPageインスタンスの参照をセットする
    /// </summary>
    /// <param name="page"></param>
    public void SetInstance(AutoHideWindowTabPage page)
    {
      // Binds the live page that Page and GetPage later return; it is not serialized with the
      // record.
      _page = page;
    }
    /// <summary>
    /// AutoHideWindowConfigManagerを介さずに得られる参照
    /// </summary>
    internal AutoHideWindowTabPage Page
    {
      get { return _page; }
    }

    /// <summary>
    /// 引数xと引数yを比較し、距離関係を返す値
    /// </summary>
    /// <param name="x">比較値</param>
    /// <param name="y">比較値</param>
    /// <returns>
    /// <para>&lt;0の値:xはyより前にある</para>
    /// <para>==0の値:xとyは等しい</para>
    /// <para>&gt;0の値:xはyの後に来る</para>
    /// </returns>
    public int Compare(AutoHideWindowTabPageInfo x, AutoHideWindowTabPageInfo y)
    {
      // Sorts records ascending by Index and does not use the instance it is called on; for
      // example, indexes 2 and 5 give -3, so the record with index 2 comes first.
      return x.m_Index - y.m_Index;
    }
  }
}
