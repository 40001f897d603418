/*
 * Exercises the crisp support types one by one, with each fact setting up only what it checks:
 * reading assembly attributes, console output, a form-backed core, a mutex held by another thread,
 * a singleton, attribute-marked static initializers and reflection helpers. The console fact swaps
 * the process-wide Console.Out and restores it in a finally block.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using crisp;
using Xunit;

namespace Reticulata.Tests
{
  public class CrispTests
  {
    [Fact]
    public void AssemblyReadsAttributesOrFailsToLoad()
    {
      string path = typeof(MainForm).Assembly.Location;
      CSAssembly asm = new CSAssembly();
      Assert.True(asm.LoadFrom(path));
      Assert.Equal("1.2.3.4", asm.GetFileVersion());
      Assert.Equal("1.2.0.0", asm.GetAssemblyVersion());
      Assert.Equal("Reticulata Test Co", asm.GetCompanyName());
      Assert.Equal("Reticulata Fixture", asm.GetProductName());
      Assert.Equal(Path.GetDirectoryName(path), asm.GetDirectoryName());

      // A missing file makes LoadFrom return false rather than throw.
      Assert.False(new CSAssembly().LoadFrom(Path.Combine(Path.GetDirectoryName(path), "missing.dll")));
    }

    [Fact]
    public void ConsoleSplitsLinesAndWritesNothingForEmptyWrite()
    {
      TextWriter saved = Console.Out;
      StringWriter output = new StringWriter();
      Console.SetOut(output);
      try
      {
        CSConsole.WriteLine("a\nb");
        CSConsole.WriteLine("");
        CSConsole.Write("");
      }
      finally
      {
        Console.SetOut(saved);
      }
      string nl = Environment.NewLine;
      // The embedded \n is split into two lines ended with Environment.NewLine, an empty WriteLine
      // still adds one newline, and an empty Write adds nothing.
      Assert.Equal("a" + nl + "b" + nl + nl, output.ToString());
    }

    [Fact]
    public void CoreShowsFormUntilReleased()
    {
      CSCore<Form> core = new CSCore<Form>();
      core.Initialize();
      Assert.True(core.IsActive());
      Assert.True(core.Form.Visible);
      core.Release();
      Assert.False(core.IsActive());
    }

    [Fact]
    public void MutexLocksAndDetectsAnotherHolder()
    {
      CSMutex mutex = new CSMutex();
      mutex.Lock();
      mutex.Unlock();

      ManualResetEvent held = new ManualResetEvent(false);
      ManualResetEvent done = new ManualResetEvent(false);
      // The other thread takes the lock and keeps it until done is set, so the check below runs
      // while the mutex has another holder.
      Thread other = new Thread(() => { mutex.Lock(); held.Set(); done.WaitOne(); mutex.Unlock(); });
      other.Start();
      // Waiting on held makes sure the lock is taken before IsMultiBoot runs.
      held.WaitOne();
      // IsMultiBoot takes event-handler arguments and reports the other holder by throwing
      // ApplicationException.
      Assert.Throws<ApplicationException>(() => mutex.IsMultiBoot(null, EventArgs.Empty));
      // Setting done lets the other thread unlock, and Join waits for it, so the mutex is free
      // when the fact ends.
      done.Set();
      other.Join();
    }

    class Single : ICSSingleton
    {
      /// <summary>
      /// The only constructor is private, so CSSingleton cannot rely on a new() constraint to build
      /// Single.
      /// </summary>
      Single()
      {
      }
    }

    [Fact]
    public void SingletonCreatesAndDeletes()
    {
      Single first = CSSingleton<Single>.Instance;
      Assert.NotNull(first);
      CSSingleton<Single>.Delete();
      // After Delete, Instance returns null rather than building a new object; only Create makes a
      // fresh one.
      Assert.Null(CSSingleton<Single>.Instance);
      CSSingleton<Single>.Create();
      Assert.NotNull(CSSingleton<Single>.Instance);
      Assert.NotSame(first, CSSingleton<Single>.Instance);
    }

    static class Initialized
    {
      public static int Count;

      [CSStaticInitializer]
      public static void Initialize()
      {
        ++Count;
      }
    }

    [Fact]
    public void StaticInitializerCallsMarkedMethods()
    {
      // Comparing with the count taken before the call keeps the fact correct even if the
      // initializer has already run.
      int before = Initialized.Count;
      CSStaticInitializer.__static_initialize();
      Assert.Equal(before + 1, Initialized.Count);
    }

    class Marker
    {
    }

    static class Holder
    {
      /// <summary>
      /// The Marker held statically here is the instance that FindInstance and GetInstance must
      /// find when searching the assembly.
      /// </summary>
      static Marker s_Marker = new Marker();

      public static Marker Marker
      {
        get { return s_Marker; }
      }
    }

    class Owner
    {
      public Button m_Button = null;
      public TextBox m_Text = null;
      public string m_Name = null;
    }

    class ExplicitDisposable : IDisposable
    {
      void IDisposable.Dispose()
      {
      }
    }

    class DerivedFromExplicit : ExplicitDisposable
    {
    }

    [Fact]
    public void TypeHelperWalksTypesAndFindsInstances()
    {
      // IsBaseType excludes the type itself, while IsDerived includes it.
      Assert.False(CSTypeHelper.IsBaseType(typeof(Button), typeof(Button)));
      Assert.True(CSTypeHelper.IsBaseType(typeof(Button), typeof(Control)));
      Assert.True(CSTypeHelper.IsDerived(typeof(Button), typeof(Button)));
      Assert.False(CSTypeHelper.IsDerived(typeof(Control), typeof(Button)));

      Assert.True(CSTypeHelper.IsDisposable(typeof(Form)));
      Assert.True(CSTypeHelper.IsDisposable(typeof(MemoryStream)));
      Assert.False(CSTypeHelper.IsDisposable(typeof(string)));
      // An explicit IDisposable implementation on a base class still counts.
      Assert.True(CSTypeHelper.IsDisposable(typeof(DerivedFromExplicit)));

      Assert.Same(Holder.Marker, CSTypeHelper.FindInstance(typeof(Holder).Assembly, typeof(Marker)));
      Assert.Same(Holder.Marker, CSTypeHelper.GetInstance(typeof(Holder).Assembly, typeof(Marker)));
      // Owner holds no Marker, so the search returns null.
      Assert.Null(CSTypeHelper.FindInstance(typeof(Owner), typeof(Marker)));

      // EnumMember returns the member types assignable to Control in declaration order, leaving
      // out the string field.
      Assert.Equal(new Type[] { typeof(Button), typeof(TextBox) }, CSTypeHelper.EnumMember(typeof(Owner), typeof(Control)));
    }
  }
}
