using System.IO;
using System.Text;

namespace crisp
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// Text and binary output to a file; the stream is unbuffered, so every write is in the file at
  /// once, and Close releases the file.
  /// </summary>
  //-------------------------------------------------------------------------------
  public class CSFileStream
  {
    FileStream m_Stream = null;
    Encoding m_Encoding = null;

    public CSFileStream(string path, FileMode mode)
      : this(path, mode, Encoding.Default)
    {
    }

    public CSFileStream(string path, FileMode mode, Encoding encoding)
    {
      m_Stream = new FileStream(path, mode, FileAccess.Write, FileShare.Read, 1);
      m_Encoding = encoding;
    }

    public void Write(string str)
    {
      byte[] bytes = m_Encoding.GetBytes(str);
      m_Stream.Write(bytes, 0, bytes.Length);
    }

    public void Close()
    {
      m_Stream.Close();
    }

    public Stream Stream
    {
      get { return m_Stream; }
    }
  }
}
