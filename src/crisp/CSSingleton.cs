/*
 * Holds one shared instance of _TN per closed generic type, created by the static constructor on
 * first use of CSSingleton<_TN>. Create builds a fresh instance, through a non-public
 * parameterless constructor if need be, and replaces the held one; Delete clears it, so Instance
 * returns null until Create is called again.
 */
using System;

namespace crisp
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// singletonベースの構成を簡略化
  /// _TNを継承して生成する前提
  /// </summary>
  //-------------------------------------------------------------------------------
  public sealed class CSSingleton<_TN> where _TN : class, ICSSingleton
  {
    static private _TN m_instance;

    // コンストラクタ
    static CSSingleton()
    {
      m_instance = null;
      Create();
    }

    // 参照
    static public _TN Instance
    {
      get
      {
        return m_instance;
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// 生成
    /// </summary>
    //-------------------------------------------------------------------------------
    static public void Create()
    {
      Type type = typeof(_TN);
      object obj = Activator.CreateInstance(type, true);
      m_instance = obj as _TN;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// 削除
    /// </summary>
    //-------------------------------------------------------------------------------
    static public void Delete()
    {
      m_instance = null;
    }
  }
}
