/*
 * Holds a CultureInfo, either the one given or the current thread's culture at construction. Both
 * constructors are private, so instances can only be made inside the class or through reflection.
 */
using System.Threading;
using System.Globalization;

namespace crisp
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// 国設定
  /// </summary>
  //-------------------------------------------------------------------------------
  class CSCultre
  {
    CultureInfo m_Info = null;

    /* constructor destructor */
    CSCultre()
    {
      m_Info = Thread.CurrentThread.CurrentCulture;
    }

    CSCultre(CultureInfo cultre)
    {
      m_Info = cultre;
    }

    public CultureInfo Info
    {
      get { return m_Info; }
    }
  }

}
