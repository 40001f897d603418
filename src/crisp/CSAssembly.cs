using System;
using System.Reflection;
using System.Windows.Forms;

namespace crisp
{
  public class CSAssembly
  {
    System.Reflection.Assembly m_Assembly = null;

    public System.Reflection.Assembly Assembly
    {
      get{ return m_Assembly; }
      set{ m_Assembly = value;}
    }

    public string RuntimeVersion
    {
      get { return m_Assembly.ImageRuntimeVersion; }
    }

    public CSAssembly()
    {
    }

    public CSAssembly(System.Reflection.Assembly asm)
    {
      m_Assembly = asm;
    }

    public Type[] GetTypes()
    {
      return GetTypes(m_Assembly);
    }

    public string GetAssemblyPath()
    {
      return GetAssemblyPath(m_Assembly);
    }

    public string GetDirectoryName()
    {
      return GetDirectoryName(m_Assembly);
    }

    public string GetFileVersion()
    {
      return GetFileVersion(m_Assembly);
    }

    public string GetAssemblyVersion()
    {
      return GetAssemblyVersion(m_Assembly);
    }

    public string GetCompanyName()
    {
      return GetCompanyName(m_Assembly);
    }

    public string GetProductName()
    {
      return GetProductName(m_Assembly);
    }

    public string GetCopyright()
    {
      return GetCopyright(m_Assembly);
    }

    public string GetDescription()
    {
      return GetDescription(m_Assembly);
    }

    public IntPtr GetInstanceHandle()
    {
      return GetInstanceHandle(m_Assembly);
    }

    public static CSAssembly EntryAssembly
    {
      get
      {
        System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
        return new CSAssembly(asm);
      }
    }

    public static CSAssembly ExecutingAssembly
    {
      get
      {
        System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
        return new CSAssembly(asm);
      }
    }

    /// <summary>
    /// On failure the exception is printed and false returned, and any assembly held before stays
    /// in place.
    /// </summary>
    public bool LoadFrom(string path)
    {
      try
      {
        m_Assembly = System.Reflection.Assembly.LoadFrom(path);
      }
      catch(Exception e)
      {
        System.Console.WriteLine(e.ToString());
        return false;
      }
      return true;
    }

    public void LoadExecuting()
    {
      m_Assembly = System.Reflection.Assembly.GetExecutingAssembly();
    }

    /// <summary>
    /// When some types cannot be loaded, the partial array from the exception is returned, holding
    /// null where a type failed, so callers must skip nulls; any other failure, a null assembly
    /// included, gives null.
    /// </summary>
    public static Type[] GetTypes(System.Reflection.Assembly asm)
    {
      try
      {
        return asm.GetTypes();
      }
      catch(ReflectionTypeLoadException e)
      {
        return e.Types;
      }
      catch
      {
        return null;
      }
    }
    
    public static string GetAssemblyPath(System.Reflection.Assembly asm)
    {
      string path = asm.CodeBase;
      Uri uri = new Uri(path);
      if (!uri.IsFile)
        return asm.Location;

      if (uri.IsUnc)
        return path.Substring(Uri.UriSchemeFile.Length + 1);

      int pos = Uri.UriSchemeFile.Length +Uri.SchemeDelimiter.Length;
      if (path[pos] == '/' && path[pos + 2] == ':')
        ++pos;

      return path.Substring(pos);
    }

    public static string GetDirectoryName(System.Reflection.Assembly asm)
    {
      return System.IO.Path.GetDirectoryName(GetAssemblyPath(asm));
    }

    /// <summary>
    /// Each attribute getter returns null when the attribute is absent and otherwise reads the
    /// first one found.
    /// </summary>
    public static string GetFileVersion(System.Reflection.Assembly asm)
    {
      object[] objs = asm.GetCustomAttributes(typeof(AssemblyFileVersionAttribute),false);
      if (objs == null || objs.Length == 0)
        return null;

      return ((AssemblyFileVersionAttribute)objs[0]).Version;
    }

    public static string GetAssemblyVersion(System.Reflection.Assembly asm)
    {
      object[] objs = asm.GetCustomAttributes(typeof(AssemblyVersionAttribute),false);
      // The compiler keeps AssemblyVersion in the assembly's name rather than among its attributes.
      if (objs == null || objs.Length == 0)
        return asm.GetName().Version.ToString();

      return ((AssemblyVersionAttribute)objs[0]).Version;
    }

    public static string GetCompanyName(System.Reflection.Assembly asm)
    {
      object[] objs = asm.GetCustomAttributes(typeof(AssemblyCompanyAttribute),false);
      if (objs == null || objs.Length == 0)
        return null;

      return ((AssemblyCompanyAttribute)objs[0]).Company;
    }

    public static string GetProductName(System.Reflection.Assembly asm)
    {
      object[] objs = asm.GetCustomAttributes(typeof(AssemblyProductAttribute),false);
      if (objs == null || objs.Length == 0)
        return null;

      return ((AssemblyProductAttribute)objs[0]).Product;
    }

    public static string GetCopyright(System.Reflection.Assembly asm)
    {
      object[] objs = asm.GetCustomAttributes(typeof(AssemblyCopyrightAttribute),false);
      if (objs == null || objs.Length == 0)
        return null;

      return ((AssemblyCopyrightAttribute)objs[0]).Copyright;
    }

    public string GetDescription(System.Reflection.Assembly asm)
    {
      object[] objs = asm.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
      if (objs == null || objs.Length == 0)
        return null;

      return ((AssemblyDescriptionAttribute)objs[0]).Description;
    }

    /// <summary>
    /// Reads the handle of the first module GetModules returns; a null assembly gives IntPtr.Zero.
    /// </summary>
    public static IntPtr GetInstanceHandle(System.Reflection.Assembly asm)
    {
      if (asm == null)
        return IntPtr.Zero;

      Module[] modules = asm.GetModules();
      return System.Runtime.InteropServices.Marshal.GetHINSTANCE(modules[0]);
    }
  }
}
