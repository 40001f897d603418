/*
 * Wraps a System.Threading.Mutex, with constructors that forward to the matching Mutex
 * constructors, and adds Lock, Unlock and a single-instance check.
 */
using System;
using System.Threading;
using System.Security.AccessControl;

namespace crisp
{
  public class CSMutex
  {
    Mutex m_Mutex = null;

    public CSMutex()
    {
      m_Mutex = new Mutex();
    }

    public CSMutex(bool initiallyOwned)
    {
      m_Mutex = new Mutex(initiallyOwned);
    }

    public CSMutex(bool initiallyOwned, string name)
    {
      m_Mutex = new Mutex(initiallyOwned, name);
    }

    public CSMutex(bool initiallyOwned, string name, out bool createdNew)
    {
      m_Mutex = new Mutex(initiallyOwned, name, out createdNew);
    }

    public CSMutex(bool initiallyOwned, string name, out bool createdNew, MutexSecurity mutexSecurity)
    {
      m_Mutex = new Mutex(initiallyOwned, name, out createdNew, mutexSecurity);
    }

    ~CSMutex()
    {
    }

    /// <summary>
    /// Has an event handler's signature. Tries to take the mutex without waiting and throws
    /// ApplicationException when another thread or process holds it; on success the calling thread
    /// owns it until Unlock.
    /// </summary>
    public void IsMultiBoot(object sender, EventArgs e)
    {
      if (!m_Mutex.WaitOne(0, false))
      {
        throw new ApplicationException("アプリケーションはすでに起動しています");
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// ロック
    /// </summary>
    //-------------------------------------------------------------------------------
    public void Lock()
    {
      m_Mutex.WaitOne();
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// アンロック
    /// </summary>
    //-------------------------------------------------------------------------------
    public void Unlock()
    {
      // ReleaseMutex throws when the calling thread does not own the mutex, so each Unlock must
      // follow a Lock on the same thread.
      m_Mutex.ReleaseMutex();
    }

    public Mutex Mutex
    {
      get { return m_Mutex; }
    }
  }
}
