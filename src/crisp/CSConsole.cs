/*
 * Console output helpers that start each line at a shared indent column held in m_Indent and set
 * through Indent. Write and WriteLine, plain or formatted, split text on '\n' and move the cursor
 * to the indent column whenever it is at column 0, a step skipped when output is redirected.
 * Console errors while writing are ignored.
 */
using System;

namespace crisp
{
  //------------------------------------------------------------------------------
  /// <summary>
  /// コンソール定数
  /// </summary>
  //------------------------------------------------------------------------------
  public class CSConsole
  {
    /// <summary>
    /// Shared by every caller since all members are static; the column at which each new line
    /// starts.
    /// </summary>
    static int m_Indent;

    public static string ReadLine()
    {
      // The cursor is moved before reading so typed input appears at the indent column.
      if (!Console.IsOutputRedirected)
        Console.CursorLeft = m_Indent;
      return Console.ReadLine();
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// メッセージ表示です。
    /// </summary>
    /// <param name="msg"></param>
    //-------------------------------------------------------------------------------
    public static void Write(string msg)
    {
      _Write(msg);
    }

    public static void Write(string format, params object[] arg)
    {
      string str = String.Format(format, arg);
      _Write(str);
    }

    /// <summary>
    /// Splits on '\n' and ends every piece but the last with a line break, so text without a final
    /// newline leaves the cursor on the same line. Redirected output has no cursor to indent, and
    /// other console errors are ignored.
    /// </summary>
    static void _Write(string str)
    {
      // Null or empty text writes nothing here, unlike _WriteLine, which still ends the line.
      if (str == null || str.Length == 0)
        return;

      string[] strs = str.Split('\n');
      bool flag = false;

      try
      {
        foreach(string s in strs)
        {
          if (flag)
            Console.WriteLine();
          else
            flag = true;

          if(!Console.IsOutputRedirected && Console.CursorLeft==0)
            Console.CursorLeft = m_Indent;

          Console.Write(s);
        }
      }
      catch
      {
      }
    }

    public static void WriteLine()
    {
      Console.WriteLine();
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// メッセージ表示です。
    /// </summary>
    //-------------------------------------------------------------------------------
    public static void WriteLine(string msg)
    {
      _WriteLine(msg);
    }

    public static void WriteLine(string format, params object[] arg)
    {
      string str = String.Format(format, arg);
      _WriteLine(str);
    }

    static void _WriteLine(string str)
    {
      // Null or empty text still writes a bare line break, without indenting.
      if (str == null || str.Length == 0)
      {
        Console.WriteLine();
        return;
      }

      // Every piece ends with a line break, so "a\nb" gives two indented lines and a trailing '\n'
      // adds one empty line.
      string[] strs = str.Split('\n');
      try
      {
        foreach(string s in strs)
        {
          if (!Console.IsOutputRedirected && Console.CursorLeft == 0)
            Console.CursorLeft = m_Indent;

          Console.WriteLine(s);
        }
      }
      catch
      {
      }
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// 任意のキーを押してください
    /// </summary>
    //-------------------------------------------------------------------------------
    public static void WaitPressAnyKey()
    {
      // Blocks until a key is read; Console.ReadKey throws when input is redirected.
      Console.WriteLine("prease press any key.");
      Console.ReadKey();
      Console.WriteLine("");
    }

    public static int Indent
    {
      get { return m_Indent; }
      set { m_Indent = value; }
    }

    public static int CursorLeft
    {
      get { return Console.CursorLeft; }
      set { Console.CursorLeft = value; }
    }

    public static int CursorTop
    {
      get { return Console.CursorTop; }
      set { Console.CursorTop = value; }
    }
  }
}
