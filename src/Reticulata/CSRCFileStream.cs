using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace Reticulata
{
  /// <summary>
  /// The resource script file, written in code page 932 as its #pragma code_page declares, and
  /// the conversion of pixels into dialog units.
  /// </summary>
  public class CSRCFileStream
  {
    const string ALPHABET = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

    crisp.CSFileStream m_Stream = null;

    /// <summary>
    /// Returns false, after printing why, when the file cannot be made.
    /// </summary>
    public bool Open(string path, FileMode mode)
    {
      try
      {
        m_Stream = new crisp.CSFileStream(path, mode, Encoding.GetEncoding(932));
      }
      catch (Exception e)
      {
        crisp.CSConsole.WriteLine(e.Message);
        return false;
      }
      return true;
    }

    public void Write(string str)
    {
      m_Stream.Write(str);
    }

    public void Close()
    {
      m_Stream.Close();
    }

    /// <summary>
    /// Text for a quoted string of the script, where a backslash starts an escape and a quote is
    /// doubled: C:\a becomes C:\\a, say "hi" becomes say ""hi"", and a line break becomes \r\n.
    /// Null gives an empty string, as it does when concatenated.
    /// </summary>
    public static string Escape(string text)
    {
      return (text ?? "").Replace("\\", "\\\\").Replace("\"", "\"\"").Replace("\r", "\\r").Replace("\n", "\\n");
    }

    /// <summary>
    /// Dialog units are a quarter of the average character width across and an eighth of the
    /// character height down. The average width is that of the alphabet, rounded.
    /// </summary>
    public static int DLUX(int x, Font font)
    {
      int width = TextRenderer.MeasureText(ALPHABET, font, Size.Empty, TextFormatFlags.NoPadding).Width;
      return x * 4 / ((width / 26 + 1) / 2);
    }

    public static int DLUY(int y, Font font)
    {
      return y * 8 / font.Height;
    }

    public static int DLUX(int x, Form form)
    {
      return DLUX(x, form.Font);
    }

    public static int DLUY(int y, Form form)
    {
      return DLUY(y, form.Font);
    }
  }
}
