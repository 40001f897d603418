/*
 * Checks that CSResID numbers identifiers by their prefix and writes a header that lists them in
 * numeric order, followed by the next free value of each range.
 */
using System.IO;
using Xunit;

namespace Reticulata.Tests
{
  public class ResIDTests
  {
    [Fact]
    public void NumbersByPrefixAndDumpsSortedWithNextValues()
    {
      CSResID ids = new CSResID();
      // The names cover each prefix once, plus an unknown XID_ prefix, a 32-character name, and
      // the empty and null cases.
      foreach (string name in new string[] { "IDC_EDIT", "IDC_NAME_OF_THIRTY_TWO_CHARACTER", "IDS_TEXT", "IDM_SAVE", "IDD_MAIN", "IDR_MENU", "IDI_APP", "IDB_LOGO", "XID_ODD", "", null })
      {
        ids.Add(name);
      }

      string path = Path.GetTempFileName();
      // Only the file name of the script path appears in the Used by line.
      Assert.True(ids.DumpFile(path, Path.Combine("out", "App.rc")));
      string header;
      using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
      {
        header = new StreamReader(fs).ReadToEnd();
      }

      // IDD, IDR, IDI and IDB names share the range from 100, controls start at 1000, strings at
      // 10000 and commands at 40000, and XID_ODD gets -1; names are padded to 32 columns, so the
      // 32-character name gets one space.
      Assert.Contains("// Used by App.rc\r\n//\r\n" +
                      "#define XID_ODD                         -1\r\n" +
                      "#define IDD_MAIN                        100\r\n" +
                      "#define IDR_MENU                        101\r\n" +
                      "#define IDI_APP                         102\r\n" +
                      "#define IDB_LOGO                        103\r\n" +
                      "#define IDC_EDIT                        1000\r\n" +
                      "#define IDC_NAME_OF_THIRTY_TWO_CHARACTER 1001\r\n" +
                      "#define IDS_TEXT                        10000\r\n" +
                      "#define IDM_SAVE                        40000\r\n", header);
      // Each next value is one past the highest in use: 103 gives 104, 40000 gives 40001 and 1001
      // gives 1002.
      Assert.Contains("#define _APS_NEXT_RESOURCE_VALUE        104\r\n" +
                      "#define _APS_NEXT_COMMAND_VALUE         40001\r\n" +
                      "#define _APS_NEXT_CONTROL_VALUE         1002\r\n" +
                      "#define _APS_NEXT_SYMED_VALUE           104\r\n", header);
    }
  }
}
