/*
 * Defines Windows Forms classes whose fields, texts, bounds and fonts fix what the converter must
 * write, so the expected script and header can be stated exactly. Field names give control
 * identifiers, such as okButton giving IDC_OKBUTTON, and Resources property names give the bitmap,
 * icon and string identifiers.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

// The converter's input is this test assembly: the forms and the resources class below.
namespace Reticulata.Tests
{
  public class MainForm : Form
  {
    MenuStrip mainMenu = new MenuStrip();
    Button okButton = new Button();
    CheckBox agreeCheck = new CheckBox();
    Label nameLabel = new Label();
    TextBox nameText = new TextBox();
    ComboBox kindCombo = new ComboBox();
    Panel framePanel = new Panel();
    Button innerButton = new Button();

    public MainForm()
    {
      ToolStripMenuItem file = new ToolStripMenuItem("File");
      ToolStripMenuItem recent = new ToolStripMenuItem("Recent");
      file.DropDownItems.Add(new ToolStripMenuItem("Open") { Name = "file_open" });
      file.DropDownItems.Add(new ToolStripSeparator());
      recent.DropDownItems.Add(new ToolStripMenuItem("First") { Name = "recentFirst" });
      file.DropDownItems.Add(recent);
      mainMenu.Items.Add(file);
      mainMenu.Items.Add(new ToolStripMenuItem("Help") { Name = "help" });
      // The dialog's MENU line refers to this strip as IDR_MAINMENU.
      MainMenuStrip = mainMenu;
      mainMenu.Name = "mainMenu";

      okButton.Text = "OK";
      agreeCheck.Text = "Agree";
      nameLabel.Text = "Name";
      // Both bounds are in pixels; the inner button's position is relative to the panel, and its
      // 20-point font differs from the form's.
      framePanel.Bounds = new Rectangle(40, 80, 200, 100);
      innerButton.Bounds = new Rectangle(10, 20, 60, 24);
      innerButton.Font = new Font(FontFamily.GenericSansSerif, 20f);
      framePanel.Controls.Add(innerButton);
      // mainMenu is among the form's controls, which is where it is reported as unsupported.
      Controls.AddRange(new Control[] { mainMenu, okButton, agreeCheck, nameLabel, nameText, kindCombo, framePanel });
    }
  }

  // A form that cannot be created, then one with a menu field of MainForm's name: the scan goes on
  // past both.
  public class ArgumentForm : Form
  {
    /// <summary>
    /// The only constructor needs a string, so the form cannot be created without one.
    /// </summary>
    public ArgumentForm(string title)
    {
      Text = title;
    }
  }

  public class ToolForm : Form
  {
    MenuStrip mainMenu = new MenuStrip();

    public ToolForm()
    {
      Controls.Add(mainMenu);
    }
  }

  public class SecondForm : Form
  {
    ListView itemList = new ListView();
    TreeView itemTree = new TreeView();
    PictureBox logoPicture = new PictureBox();
    LinkLabel homeLink = new LinkLabel();
    SpinBox countSpin = new SpinBox();

    public SecondForm()
    {
      // This is the same Bitmap object as Resources.Logo, which lets the picture control be
      // written as IDB_LOGO.
      logoPicture.Image = Resources.Logo;
      itemList.Size = new Size(120, 90);
      itemList.Font = new Font(FontFamily.GenericSansSerif, 20f);
      // Written as <a>home</a> in the SysLink control.
      homeLink.Text = "home";
      Controls.AddRange(new Control[] { itemList, itemTree, logoPicture, homeLink, countSpin });
    }
  }

  // .NET Framework's up-down controls hold their parts in fields of these types; Mono's do not.
  class UpDownEdit : TextBox
  {
  }

  class UpDownButtons : Control
  {
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        cp.Style |= 0x4; // UDS_ALIGNRIGHT
        return cp;
      }
    }
  }

  class SpinBox : NumericUpDown
  {
    /// <summary>
    /// The parts are held in fields and also added as child controls; the buttons part adds
    /// UDS_ALIGNRIGHT to its style.
    /// </summary>
    UpDownEdit m_Edit = new UpDownEdit();
    UpDownButtons m_Buttons = new UpDownButtons();

    public SpinBox()
    {
      Controls.Add(m_Edit);
      Controls.Add(m_Buttons);
    }
  }

  static class Resources
  {
    static ResourceManager resourceMan = new ResourceManager("Reticulata.Tests.Resources", typeof(Resources).Assembly);

    /// <summary>
    /// Each property name becomes an identifier: Logo gives IDB_LOGO and Logo.bmp, AppIcon gives
    /// IDI_APPICON, and the string properties fill the string table in this order.
    /// </summary>
    internal static Bitmap BackgroundPatternImage { get; } = new Bitmap(4, 4);
    internal static Bitmap Logo { get; } = new Bitmap(8, 8);
    internal static Icon AppIcon { get; } = new Icon(SystemIcons.Application, 16, 16);
    internal static string Greeting { get { return "Hello"; } }
    internal static string Farewell { get { return "Bye"; } }
    /// <summary>
    /// Holds quotes, a CRLF and a backslash so that every rc escape is exercised.
    /// </summary>
    internal static string Question { get { return "Say \"hi\"\r\nin C:\\temp"; } }
  }
}
