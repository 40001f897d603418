/*
 * Generic base for an application core that owns one main form of type _Form, made with its
 * parameterless constructor. Initialize creates and shows the form, IsActive reports whether it
 * still exists as a window, and Release or Dispose disposes it and clears the field, so calling
 * them again does nothing.
 */
using System;

namespace crisp
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// 実行環境クラスのベース
  /// システムの実行環境を定義します。
  /// </summary>
  //-------------------------------------------------------------------------------
  public class CSCore<_Form> : ICSCore, IDisposable where _Form : System.Windows.Forms.Form, new()
  {
    protected _Form m_Form        = null;                                   //!< システムのメインフォーム

    //-------------------------------------------------------------------------------
    // INTERFACE
    //-------------------------------------------------------------------------------
    public virtual void Initialize()
    {
      m_Form = new _Form();
      m_Form.Show();
    }

    public virtual void Update()
    {
    }

    public virtual void Release()
    {
      Dispose();
    }

    public void Dispose()
    {
      if (null != m_Form)
      {
        m_Form.Dispose();
        m_Form = null;
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// システムの起動しているフォーム
    /// </summary>
    /// <returns></returns>
    //-------------------------------------------------------------------------------
    public virtual bool IsActive()
    {
      // False before Initialize and after Dispose; otherwise it follows Created, which turns false
      // once the form's window is gone.
      if (null == m_Form)
        return false;
      return m_Form.Created;
    }

    public _Form Form
    {
      get { return m_Form; }
    }
  }
}
