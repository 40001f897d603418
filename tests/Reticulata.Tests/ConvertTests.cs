/*
 * Runs the resource converter once over this test assembly through a class fixture and checks what
 * it wrote: the resource script decoded as code page 932, the ASCII header of identifiers, the
 * bitmap and icon files, and the console messages. The fixture redirects Console.Out and switches
 * the thread culture only around the conversion, and restores both in a finally block even if
 * Convert throws. Every fact reads the same fixture output; only the failing-path check calls
 * Convert again.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reticulata.Tests
{
  // One run of the converter on this test assembly, shared by the tests below, under regional
  // settings that write a comma for the decimal point.
  public class Converted
  {
    /// <summary>
    /// A fresh GUID, formatted with N as 32 hex digits without hyphens, gives each run its own
    /// output directory, so files left by an earlier run cannot satisfy the reads below.
    /// </summary>
    public readonly string Directory = Path.Combine(Path.GetTempPath(), "reticulata-" + Guid.NewGuid().ToString("N"));
    public readonly bool Result;
    public readonly string Console;
    public readonly string Script;
    public readonly string Header;
    public readonly byte[] Icon;

    public Converted()
    {
      System.IO.Directory.CreateDirectory(Directory);
      TextWriter saved = System.Console.Out;
      CultureInfo culture = Thread.CurrentThread.CurrentCulture;
      StringWriter output = new StringWriter();
      System.Console.SetOut(output);
      // Under de-DE a culture-sensitive number such as 8.25 would print as 8,25; the FONT check
      // expects an invariant-culture size, so any culture leak into the script makes it fail.
      Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
      try
      {
        // The test assembly's own file is the input and the new directory receives the output; the
        // boolean result is checked by the first fact.
        Result = new FoToRe().Convert(typeof(MainForm).Assembly.Location, new CSResID(), Directory);
      }
      finally
      {
        System.Console.SetOut(saved);
        Thread.CurrentThread.CurrentCulture = culture;
      }
      Console = output.ToString();
      Script = Encoding.GetEncoding(932).GetString(Read("Reticulata.Tests.rc"));
      Header = Encoding.ASCII.GetString(Read("Reticulata.Tests_resource.h"));
      Icon = Read("AppIcon.ico");
    }

    // Read with no sharing, which fails while the converter still holds the file open.
    public byte[] Read(string name)
    {
      using (FileStream fs = new FileStream(Path.Combine(Directory, name), FileMode.Open, FileAccess.Read, FileShare.None))
      using (MemoryStream ms = new MemoryStream())
      {
        fs.CopyTo(ms);
        return ms.ToArray();
      }
    }
  }

  /// <summary>
  /// IClassFixture makes xUnit build one Converted for all facts in this class and pass it to each
  /// instance's constructor.
  /// </summary>
  public class ConvertTests : IClassFixture<Converted>
  {
    readonly Converted m_Run;

    public ConvertTests(Converted run)
    {
      m_Run = run;
    }

    [Fact]
    public void ConvertWritesScriptAndHeaderOrFailsOnBadPath()
    {
      Assert.True(m_Run.Result);
      // The include names the header after the assembly, Reticulata.Tests, with a _resource.h
      // suffix.
      Assert.StartsWith("// Reticulata generated resource script.\r\n//\r\n#include \"Reticulata.Tests_resource.h\"", m_Run.Script);
      Assert.Contains("#pragma code_page(932)", m_Run.Script);
      Assert.Contains("// 日本語 resources", m_Run.Script);
      // The script ends with the #endif of the language block, followed by a rule of 77 slashes
      // and a CRLF.
      Assert.EndsWith("#endif    // 日本語 resources\r\n" + new string('/', 77) + "\r\n", m_Run.Script);
      Assert.StartsWith("//{{NO_DEPENDENCIES}}\r\n// Reticulata generated include file.\r\n// Used by Reticulata.Tests.rc\r\n", m_Run.Header);

      // A path to a file that does not exist makes Convert return false instead of throwing.
      Assert.False(new FoToRe().Convert(Path.Combine(m_Run.Directory, "missing.dll"), new CSResID(), m_Run.Directory));
    }

    [Fact]
    public void DialogsHoldAStatementPerControl()
    {
      string rc = m_Run.Script;
      Assert.Contains("IDD_MAINFORM DIALOGEX 0, 0, ", rc);
      Assert.Contains("IDD_SECONDFORM DIALOGEX 0, 0, ", rc);
      Assert.Contains("IDD_TOOLFORM DIALOGEX 0, 0, ", rc);
      // ArgumentForm has no parameterless constructor, so no dialog is written for it, and its
      // full type name is reported on the console instead.
      Assert.DoesNotContain("IDD_ARGUMENTFORM", rc);
      Assert.Contains("Reticulata.Tests.ArgumentForm", m_Run.Console);
      // [^\r]* keeps the match inside one line, so WS_VISIBLE must appear on the STYLE line
      // itself.
      Assert.Matches("\r\nSTYLE WS_[^\r]*WS_VISIBLE", rc);
      // The FONT line follows the MENU line of the form's MainMenuStrip; the size is formatted
      // with the invariant culture, followed by weight 400, italic 0 and a charset in hex.
      Assert.Contains("\r\nMENU IDR_MAINMENU\r\nFONT " + Control.DefaultFont.SizeInPoints.ToString(CultureInfo.InvariantCulture) + ", \"" + Control.DefaultFont.Name + "\", 400, 0, 0x", rc);
      Assert.Contains("\r\nPUSHBUTTON \"OK\",IDC_OKBUTTON,", rc);
      Assert.Contains("\r\nCHECKBOX \"Agree\",IDC_AGREECHECK,", rc);
      Assert.Contains("\r\nLTEXT \"Name\",IDC_NAMELABEL,", rc);
      Assert.Contains("\r\nEDITTEXT IDC_NAMETEXT,", rc);
      Assert.Contains("\r\nCOMBOBOX IDC_KINDCOMBO,", rc);
      Assert.Contains("\r\nCONTROL \"\", IDC_FRAMEPANEL, \"Static\" ,SS_BLACKFRAME|", rc);
      Assert.Contains("\r\nCONTROL \"\", IDC_ITEMLIST, \"SysListView32\" ,", rc);
      Assert.Contains("\r\nCONTROL \"\", IDC_ITEMTREE, \"SysTreeView32\" ,", rc);
      Assert.Contains("\r\nCONTROL IDB_LOGO, IDC_LOGOPICTURE, \"Static\" ,SS_BITMAP|", rc);
      Assert.Contains("\r\nCONTROL \"<a>home</a>\", IDC_HOMELINK, \"SysLink\" ,", rc);

      // The panel sits at 40,80 and its button at 10,20 inside it. Controls of another font are
      // measured in the form's font all the same.
      Font font = Control.DefaultFont;
      // The offsets add up, 40+10 = 50 and 80+20 = 100 pixels, and with the 60 by 24 size each is
      // passed through DLUX or DLUY using DefaultFont.
      Assert.Contains("\r\nPUSHBUTTON \"\",IDC_INNERBUTTON," + CSRCFileStream.DLUX(50, font) + "," + CSRCFileStream.DLUY(100, font) + "," +
                      CSRCFileStream.DLUX(60, font) + "," + CSRCFileStream.DLUY(24, font) + ",", rc);
      // The list view was never moved, so it sits at 0,0, and its 120 by 90 size is converted with
      // DefaultFont despite its 20-point font.
      Assert.Matches("IDC_ITEMLIST, \"SysListView32\" ,[^\r]*,0,0," + CSRCFileStream.DLUX(120, font) + "," + CSRCFileStream.DLUY(90, font) + "\r\n", rc);

      // The up-down control is written as an EDITTEXT with an _EDIT suffix directly before its
      // msctls_updown32 CONTROL; UDS_ALIGNRIGHT comes from the fixture's button part, and the
      // pipes are escaped for the regex.
      Assert.Matches("\r\nEDITTEXT IDC_COUNTSPIN_EDIT,[^\r]*\r\nCONTROL \"\", IDC_COUNTSPIN, \"msctls_updown32\" ,UDS_ALIGNRIGHT\\| UDS_AUTOBUDDY\\| WS_", rc);

      // A control field with no serializer is reported and left out.
      Assert.Contains("MenuStrip is not support.", m_Run.Console);
      Assert.DoesNotContain("IDC_MAINMENU", rc);
    }

    [Fact]
    public void MenuStripBecomesAMenuBlock()
    {
      // Item names become identifiers: file_open gives IDR_FILEOPEN and recentFirst gives
      // IDR_RECENTFIRST, the File and Recent popups carry only their text, and the separator
      // becomes MENUITEM SEPARATOR.
      Assert.Contains("IDR_MAINMENU MENU\r\n" +
                      "BEGIN\r\n" +
                      "    POPUP \"File\"\r\n" +
                      "    BEGIN\r\n" +
                      "        MENUITEM \"Open\",    IDR_FILEOPEN\r\n" +
                      "        MENUITEM SEPARATOR\r\n" +
                      "        POPUP \"Recent\"\r\n" +
                      "        BEGIN\r\n" +
                      "            MENUITEM \"First\",    IDR_RECENTFIRST\r\n" +
                      "        END\r\n" +
                      "    END\r\n" +
                      "    MENUITEM \"Help\",    IDR_HELP\r\n" +
                      "END\r\n", m_Run.Script);
    }

    [Fact]
    public void ResourcesClassGivesBitmapIconAndStringTable()
    {
      string rc = m_Run.Script;
      // Identifiers are padded to 25 columns and resource types to 24: IDB_LOGO is 8 characters
      // followed by 17 spaces.
      Assert.Contains("\r\nIDB_LOGO                 BITMAP                  \"Logo.bmp\"\r\n", rc);
      // IDB_BACKGROUNDPATTERNIMAGE is 26 characters, longer than its column, so only a single
      // space follows it.
      Assert.Contains("\r\nIDB_BACKGROUNDPATTERNIMAGE BITMAP                  \"BackgroundPatternImage.bmp\"\r\n", rc);
      Assert.Contains("\r\nIDI_APPICON              ICON                    \"AppIcon.ico\"\r\n", rc);
      Assert.Contains("STRINGTABLE\r\nBEGIN\r\n" +
                      "    IDS_GREETING             \"Hello\"\r\n" +
                      "    IDS_FAREWELL             \"Bye\"\r\n" +
                      "    IDS_QUESTION             \"Say \"\"hi\"\"\\r\\nin C:\\\\temp\"\r\n" +
                      "END\r\n", rc);

      // A bitmap file starts with the two ASCII bytes BM.
      Assert.Equal("BM", Encoding.ASCII.GetString(m_Run.Read("Logo.bmp"), 0, 2));
      // Loading the written bytes as an Icon checks that a readable icon file was produced.
      using (Icon icon = new Icon(new MemoryStream(m_Run.Icon)))
      {
        Assert.True(icon.Width > 0);
      }
    }

    [Fact]
    public void VersionInfoComesFromTheAssembly()
    {
      Assert.Contains("VS_VERSION_INFO VERSIONINFO\r\nFILEVERSION 1,2,3,4\r\nPRODUCTVERSION 1,2,0,0\r\n", m_Run.Script);
      Assert.Contains("            VALUE \"CompanyName\", \"Reticulata Test Co\"\r\n", m_Run.Script);
    }

    [Fact]
    public void HeaderDefinesEveryIdentifier()
    {
      foreach (string id in new string[] { "IDD_MAINFORM", "IDR_MAINMENU", "IDR_FILEOPEN", "IDB_LOGO", "IDI_APPICON",
                                           "IDC_OKBUTTON", "IDC_COUNTSPIN_EDIT", "IDS_FAREWELL" })
      {
        // The pattern ' +[0-9]+' accepts any run of padding spaces before the number.
        Assert.Matches("\r\n#define " + id + " +[0-9]+\r\n", m_Run.Header);
      }
    }
  }
}
