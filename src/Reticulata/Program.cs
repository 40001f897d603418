using System;

namespace Reticulata
{
  static class Program
  {
    /// <summary>
    /// Reticulata.exe &lt;assembly&gt; [output directory]; exits 0 when the script was written.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
      if (args.Length == 0)
      {
        crisp.CSConsole.WriteLine("usage: Reticulata <assembly> [output directory]");
        return 1;
      }
      string directory = args.Length > 1 ? args[1] : null;
      return new FoToRe().Convert(args[0], new CSResID(), directory) ? 0 : 1;
    }
  }
}
