/*
 * Calls single control serializers and style helpers directly to check how style strings are
 * joined, which negated styles hidden or borderless controls get, and how buttons, picture boxes
 * and a null form are handled.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Reticulata.Tests
{
  public class RulesTests
  {
    [Fact]
    public void StyleStringJoinsStyleAndNegatedStyle()
    {
      // An empty result has no comma; otherwise the string starts with a comma, and the ', '
      // separators of an enum name list become '| '.
      Assert.Equal("", CSRCWindow.MakeStyleString(null, ""));
      Assert.Equal(",BS_LEFT| BS_TOP", CSRCWindow.MakeStyleString("BS_LEFT, BS_TOP", ""));
      Assert.Equal(",NOT WS_VISIBLE", CSRCWindow.MakeStyleString(null, "NOT WS_VISIBLE"));
      // The style and the negated style are joined with the same '| ' separator.
      Assert.Equal(",ES_LEFT| NOT WS_VISIBLE", CSRCWindow.MakeStyleString("ES_LEFT", "NOT WS_VISIBLE"));
    }

    [Fact]
    public void HiddenOrBorderlessControlsGetNegatedStyles()
    {
      Assert.Equal("", CSRCWindow.GetNotStyleString(new Label()));
      Assert.Equal("NOT WS_VISIBLE", CSRCWindow.GetNotStyleString(new Label() { Visible = false }));
      Assert.Equal("NOT WS_BORDER", CSRCTexBoxBase.GetNotStyleString(new TextBox() { BorderStyle = BorderStyle.None }));
      // The visibility part comes before the border part.
      Assert.Equal("NOT WS_VISIBLE| NOT WS_BORDER",
                   CSRCTexBoxBase.GetNotStyleString(new TextBox() { BorderStyle = BorderStyle.None, Visible = false }));
    }

    [Theory]
    [InlineData(ContentAlignment.BottomRight, "BS_RIGHT")]
    [InlineData(ContentAlignment.TopLeft, "BS_LEFT")]
    [InlineData(ContentAlignment.MiddleCenter, "BS_CENTER")]
    public void ButtonAlignmentFollowsTextAlign(ContentAlignment align, string style)
    {
      string buf;
      Button button = new Button() { TextAlign = align };
      Assert.True(CSRCButton.Serialize(new Form(), button, "b", new CSResID(), out buf));
      Assert.Contains("," + style, buf);
    }

    [Fact]
    public void OtherButtonBaseIsNotWritten()
    {
      string buf;
      CSResID ids = new CSResID();
      // A ButtonBase that is not a known button kind writes nothing and returns false, yet its
      // identifier IDC_B is still registered.
      Assert.False(CSRCButton.Serialize(new Form(), new PlainButton(), "b", ids, out buf));
      Assert.Equal("", buf);
      Assert.Equal("IDC_B", ids.IDs[0].Key);
    }

    class PlainButton : ButtonBase
    {
    }

    [Fact]
    public void PictureBoxFallsBackToBitmap1OrItsLocation()
    {
      string buf;
      Assert.True(CSRCPictureBox.Serialize(new MainForm(), new PictureBox(), "pic", new CSResID(), out buf));
      // With no image, the bitmap reference falls back to IDB_BITMAP1.
      Assert.StartsWith("CONTROL IDB_BITMAP1, IDC_PIC, \"Static\" ,SS_BITMAP", buf);

      Assert.True(CSRCPictureBox.Serialize(new MainForm(), new PictureBox() { ImageLocation = "a.bmp" }, "pic", new CSResID(), out buf));
      // An ImageLocation is written as a quoted file name in place of an identifier.
      Assert.StartsWith("CONTROL \"a.bmp\", IDC_PIC,", buf);
    }

    [Fact]
    public void DialogOfNullFormIsNotWritten()
    {
      string buf;
      // A null form returns false with an empty string rather than throwing.
      Assert.False(CSRCDialog.Serialize(null, new CSResID(), out buf));
      Assert.Equal("", buf);
    }
  }
}
