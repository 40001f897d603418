/*
 * Turns the Form classes in a compiled .NET assembly into a Win32 resource script (.rc) and a
 * header of resource IDs. Convert works out the two output paths, then calls CollectForm, which
 * loads the assembly, creates each Form subclass and gathers its MenuStrip fields into m_Assembly,
 * m_Forms and m_Menus. Output reads those three fields, so CollectForm must have succeeded first.
 * Output writes a fixed preamble, then a dialog per form, a menu per collected strip, the
 * assembly's resources and its version block, and finally has the CSResID instance write the
 * header.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Reticulata
{
  public class FoToRe
  {
    /// <summary>
    /// Output replaces every "resource.h" in this text with the generated header's file name, so
    /// the include line points at the file that resIDs.DumpFile writes.
    /// </summary>
    string HEADER = "// " + System.Windows.Forms.Application.ProductName + " generated resource script.\r\n" +
                    ("//\r\n#include \"resource.h\"\r\n\r\n");
    const string CRLF = "\r\n";
    const string SEPARATE = "/////////////////////////////////////////////////////////////////////////////\r\n";
    /// <summary>
    /// Opens a block that is only read when APSTUDIO_INVOKED is defined; END_TEXTINCLUDE closes it,
    /// and Output writes the three TEXTINCLUDE entries between the two.
    /// </summary>
    const string BEGIN_TEXTINCLUDE = "#ifdef APSTUDIO_INVOKED\r\n" +
                                     "/////////////////////////////////////////////////////////////////////////////\r\n" +
                                     "//\r\n" +
                                     "// TEXTINCLUDE//\r\n";
    const string END_TEXTINCLUDE = "#endif    // APSTUDIO_INVOKED\r\n\r\n\r\n";
    const string TEXTINCLUDE1 = "1 TEXTINCLUDE \r\nBEGIN\r\n    \"resource.h\\0\"\r\nEND\r\n\r\n";
    const string TEXTINCLUDE2 = "2 TEXTINCLUDE \r\nBEGIN\r\n    \"#include \"\"afxres.h\"\"\\r\\n\"\r\n    \"\\0\"\r\nEND\r\n";
    const string TEXTINCLUDE3 = "3 TEXTINCLUDE \r\nBEGIN\r\n    \"\\r\\n\"\r\n    \"\\0\"\r\nEND\r\n\r\n";

    /// <summary>
    /// Used through ToString to spell the macro name in APSTUDIO_FIELD.
    /// </summary>
    enum MACORS
    {
      APSTUDIO_READONLY_SYMBOLS
    }

    /// <summary>
    /// Built anew on each read: defines APSTUDIO_READONLY_SYMBOLS, includes afxres.h between two
    /// separator lines, then undefines the macro, so only that include sits inside the definition.
    /// </summary>
    static string APSTUDIO_FIELD
    {
      get
      {
        string value = "#define ";
        value += MACORS.APSTUDIO_READONLY_SYMBOLS.ToString();
        value += CRLF;
        value += SEPARATE;

        value += "//\r\n" +
                 "// Generated from the TEXTINCLUDE 2 resource." + "\r\n" +
                 "//\r\n" +
                 "#include \"afxres.h\"" + "\r\n\r\n";

        value += SEPARATE;
        value += "#undef ";
        value += MACORS.APSTUDIO_READONLY_SYMBOLS.ToString();
        value += "\r\n\r\n";
        return value;
      }
    }

    /// <summary>
    /// Set by CollectForm and read by Output, which uses m_Assembly for the resource and version
    /// sections and disposes every form in m_Forms.
    /// </summary>
    crisp.CSAssembly m_Assembly = null;
    List<Form> m_Forms = null;
    Dictionary<string, MenuStrip> m_Menus = null;

    /// <summary>
    /// Returns false only when the assembly cannot be loaded or the .rc file cannot be created.
    /// With a null directory, output goes next to the assembly: for C:\bin\App.exe it is
    /// C:\bin\App_resource.h and C:\bin\App.rc.
    /// </summary>
    public bool Convert(string asm_path, CSResID resIDs, string directory)
    {
      if (!CollectForm(asm_path))
        return false;


      string name = Path.GetFileNameWithoutExtension(asm_path);
      if (directory == null)
        directory = Path.GetDirectoryName(Path.GetFullPath(asm_path));
      string head = Path.Combine(directory, name + "_resource.h");
      string rc = Path.Combine(directory, name + ".rc");

      return Output(resIDs, head, rc, directory);
    }

    /// <summary>
    /// Creates an instance of every class deriving from Form and records each MenuStrip field by
    /// field name. A form that cannot be created is reported and skipped, and the method still
    /// returns true.
    /// </summary>
    public bool CollectForm(string asm_path)
    {
      m_Assembly = new crisp.CSAssembly();
      if (!m_Assembly.LoadFrom(asm_path))
        return false;

      Type[] types = m_Assembly.GetTypes();
      m_Forms = new List<Form>();
      m_Menus = new Dictionary<string, MenuStrip>();

      try
      {
        foreach (Type type in types)
        {
          // Null entries from a partial type load are skipped here along with non-class types.
          if (type == null || !type.IsClass)
            continue;

          // Form itself is accepted as well as every class deriving from it.
          if (type != typeof(Form) &&
              !crisp.CSTypeHelper.IsBaseType(type, typeof(Form)))
            continue;

          // The type name is printed before creation is tried, so any failure message printed
          // below follows the type it belongs to.
          crisp.CSConsole.WriteLine(type.FullName);

          // The true argument allows non-public parameterless constructors; a type without one
          // throws, and is reported and skipped.
          Form form = null;
          try
          {
            form = System.Activator.CreateInstance(type, true) as Form;
          }
          catch (Exception e)
          {
            // A constructor that throws reaches here wrapped by CreateInstance, so the inner
            // exception's message is the one shown when there is one.
            crisp.CSConsole.WriteLine((e.InnerException ?? e).Message);
            continue;
          }
          if (form != null)
          {
            m_Forms.Add(form);

            // GetType gives the runtime type, so private fields declared on that class are found;
            // private fields declared on its base classes are not returned by this GetFields call.
            FieldInfo[] fields = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var field in fields)
            {
              string name = field.Name;
              object obj = field.GetValue(form);

              MenuStrip menu = obj as MenuStrip;
              if (menu != null)
              {
                // Keys are field names only, so of two forms each with a field of the same name
                // only the first form's menu is written.
                if (!m_Menus.ContainsKey(name))
                  m_Menus.Add(name, menu);
              }
            }
          }
        }
      }
      catch
      {
      }
      // An exception outside a single form's creation ends the scan but keeps the forms and menus
      // found so far, and the result is still true.
      return true;
    }

    /// <summary>
    /// Sections are written in a fixed order, with every body nested inside the language #if opened
    /// below and closed at the end. A section whose Serialize call returns false is left out and
    /// writing goes on.
    /// </summary>
    bool Output(CSResID resIDs, string head, string rc, string directory)
    {
      string headfile = Path.GetFileName(head);

      CSRCFileStream stream = new CSRCFileStream();
      // FileMode.Create overwrites an existing script at this path.
      if (!stream.Open(rc, System.IO.FileMode.Create))
        return false;


      //***************************************************************************
      stream.Write(HEADER.Replace("resource.h", headfile));


      //***************************************************************************
      stream.Write(APSTUDIO_FIELD);


      //***************************************************************************
      string value = "/////////////////////////////////////////////////////////////////////////////\r\n" +
                     "// 日本語 resources\r\n\r\n";

      // The language block sets Japanese with code page 932; every dialog, menu, resource and
      // version entry written after it stays inside this #if until the matching #endif near the
      // end.
      value += "#if !defined(AFX_RESOURCE_DLL) || defined(AFX_TARG_JPN)\r\n";
      value += "#ifdef _WIN32\r\n";
      value += "LANGUAGE LANG_JAPANESE, SUBLANG_DEFAULT\r\n";
      value += "#pragma code_page(932)\r\n";
      value += "#endif //_WIN32\r\n";
      value += CRLF;
      stream.Write(value);


      //***************************************************************************
      stream.Write(BEGIN_TEXTINCLUDE);

      stream.Write(TEXTINCLUDE1.Replace("resource.h", headfile));
      stream.Write(TEXTINCLUDE2);
      stream.Write(TEXTINCLUDE3);

      stream.Write(END_TEXTINCLUDE);


      //***************************************************************************
      if (m_Forms.Count > 0)
      {
        value = "/////////////////////////////////////////////////////////////////////////////\r\n" +
                "//\r\n" +
                "// NAME\r\n" +
                "//\r\n" +
                "" + "\r\n";

        value = value.Replace("NAME", "Dialog");
        stream.Write(value);

        foreach (Form form in m_Forms)
        {
          // Each form is shown while it is serialized and hidden again afterwards.
          form.Show();

          value = "";
          if (CSRCDialog.Serialize(form, resIDs, out value))
          {
            stream.Write(value);
          }

          form.Hide();
        }
      }

      //***************************************************************************
      value = "/////////////////////////////////////////////////////////////////////////////\r\n" +
              "//\r\n" +
              "// NAME\r\n" +
              "//\r\n" +
              "" + "\r\n";

      value = value.Replace("NAME", "Menu");
      stream.Write(value);

      // Menus are written in the dictionary's enumeration order, and the field name used as key is
      // passed to the serializer with each strip.
      foreach (var item in m_Menus)
      {
        value = "";
        if (CSRCMenuStrip.Serialize(item.Value, item.Key, resIDs, out value))
        {
          stream.Write(value);
        }
      }

      // The menus belong to the forms, so the forms are disposed once the menus are written.
      foreach (Form form in m_Forms)
        form.Dispose();

      //***************************************************************************
      value = "";
      if(CSRCResource.Serialize(m_Assembly.Assembly, resIDs, directory, out value))
      {
        stream.Write(value);
      }

      //***************************************************************************
      FileVersionInfo info = FileVersionInfo.GetVersionInfo(m_Assembly.GetAssemblyPath());
      value = "";
      // The FileVersionInfo here was read from the file at the assembly's path on disk, not from
      // the loaded assembly's attributes.
      if (CSRCVersionInfo.Serialize(info, out value))
      {
        stream.Write(value);
      }

      //***************************************************************************
      value = "#endif    // 日本語 resources\r\n";
      value += SEPARATE;
      stream.Write(value);
      stream.Close();


      // The script is closed first; then resIDs, which every Serialize call above received, writes
      // the header file, given both paths.
      resIDs.DumpFile(head, rc);
      return true;
    }
  }
}
