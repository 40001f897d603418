/*
 * Provides the style bits of Windows controls: GetWindowLong reads a control's style or extended
 * style, and the enums turn those bits back into SDK names. The style comes from the control's
 * CreateParams through reflection, so no native window is asked for it. Each enum is a uint Flags
 * enum, so ToString breaks a value down by taking, from the largest value down, every named value
 * whose bits are all set. A zero-valued name is printed only when the whole value is zero, and if
 * any bit is left without a name, the whole value prints as a number.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace win32
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// Windowsの定数と関数
  /// Style constants carry the Windows SDK's names and values, since their ToString() is written
  /// into the resource script; of the SDK's aliases that share a value only one name is kept.
  /// </summary>
  //-------------------------------------------------------------------------------
  public static class API
  {
    public enum GWL
    {
      GWL_STYLE   = -16,
      GWL_EXSTYLE = -20,
    }

    /// <summary>
    /// The style the control's window is created with, read from its CreateParams, which is
    /// what Windows Forms hands to CreateWindowEx and so what GetWindowLong would return.
    /// </summary>
    public static uint GetWindowLong(Control ctrl, GWL index)
    {
      // CreateParams is a protected property of Control, so it is reached with a NonPublic
      // instance lookup; the getter runs on the given control, so an override in a derived control
      // class is the one that answers.
      PropertyInfo pi = typeof(Control).GetProperty("CreateParams", BindingFlags.Instance | BindingFlags.NonPublic);
      // ctrl must not be null, since GetValue on an instance property with a null target throws.
      CreateParams cp = (CreateParams)pi.GetValue(ctrl, null);
      // Any index other than GWL_EXSTYLE, including a number cast outside this enum, reads the
      // plain style.
      if (index == GWL.GWL_EXSTYLE)
        return (uint)cp.ExStyle;
      // Style is an int, so a high bit such as WS_POPUP makes it negative; in an unchecked context
      // the cast keeps the bit pattern, giving 0x80000000.
      return (uint)cp.Style;
    }

    /// <summary>
    /// The low four bits hold one button type (0x0 to 0xB), not separate flags, but the
    /// largest-first breakdown still finds one type name: 0x23 yields BS_LEFTTEXT and then, for the
    /// remaining 0x3, BS_AUTOCHECKBOX rather than BS_DEFPUSHBUTTON and BS_CHECKBOX.
    /// </summary>
    [Flags]
    public enum BS : uint
    {
      /// <summary>
      /// Being zero, BS_PUSHBUTTON prints only for a style of exactly zero; a push button with
      /// BS_CENTER prints just BS_CENTER.
      /// </summary>
      BS_PUSHBUTTON      = 0x00000000,
      BS_DEFPUSHBUTTON   = 0x00000001,
      BS_CHECKBOX        = 0x00000002,
      BS_AUTOCHECKBOX    = 0x00000003,
      BS_RADIOBUTTON     = 0x00000004,
      BS_3STATE          = 0x00000005,
      BS_AUTO3STATE      = 0x00000006,
      BS_GROUPBOX        = 0x00000007,
      BS_USERBUTTON      = 0x00000008,
      BS_AUTORADIOBUTTON = 0x00000009,
      BS_PUSHBOX         = 0x0000000A,
      BS_OWNERDRAW       = 0x0000000B,
      BS_LEFTTEXT        = 0x00000020,
      BS_ICON            = 0x00000040,
      BS_BITMAP          = 0x00000080,
      BS_LEFT            = 0x00000100,
      BS_RIGHT           = 0x00000200,
      /// <summary>
      /// BS_CENTER holds both the BS_LEFT and BS_RIGHT bits, so a value with both prints BS_CENTER;
      /// BS_VCENTER does the same for BS_TOP and BS_BOTTOM.
      /// </summary>
      BS_CENTER          = 0x00000300,
      BS_TOP             = 0x00000400,
      BS_BOTTOM          = 0x00000800,
      BS_VCENTER         = 0x00000C00,
      BS_PUSHLIKE        = 0x00001000,
      BS_MULTILINE       = 0x00002000,
      BS_NOTIFY          = 0x00004000,
      BS_FLAT            = 0x00008000,
    }

    /// <summary>
    /// The low two bits pick the combo kind; CBS_DROPDOWNLIST has the bits of CBS_SIMPLE and
    /// CBS_DROPDOWN together, so 0x3 prints as CBS_DROPDOWNLIST alone.
    /// </summary>
    [Flags]
    public enum CBS : uint
    {
      CBS_SIMPLE            = 0x0001,
      CBS_DROPDOWN          = 0x0002,
      CBS_DROPDOWNLIST      = 0x0003,
      CBS_OWNERDRAWFIXED    = 0x0010,
      CBS_OWNERDRAWVARIABLE = 0x0020,
      CBS_AUTOHSCROLL       = 0x0040,
      CBS_OEMCONVERT        = 0x0080,
      CBS_SORT              = 0x0100,
      CBS_HASSTRINGS        = 0x0200,
      CBS_NOINTEGRALHEIGHT  = 0x0400,
      CBS_DISABLENOSCROLL   = 0x0800,
      CBS_UPPERCASE         = 0x2000,
      CBS_LOWERCASE         = 0x4000,
    }

    /// <summary>
    /// WS_VSCROLL and WS_BORDER are named here too, because the list box serializer keeps them
    /// in its LBS value.
    /// </summary>
    [Flags]
    public enum LBS : uint
    {
      LBS_NOTIFY            = 0x0001,
      LBS_SORT              = 0x0002,
      LBS_NOREDRAW          = 0x0004,
      LBS_MULTIPLESEL       = 0x0008,
      LBS_OWNERDRAWFIXED    = 0x0010,
      LBS_OWNERDRAWVARIABLE = 0x0020,
      LBS_HASSTRINGS        = 0x0040,
      LBS_USETABSTOPS       = 0x0080,
      LBS_NOINTEGRALHEIGHT  = 0x0100,
      LBS_MULTICOLUMN       = 0x0200,
      LBS_WANTKEYBOARDINPUT = 0x0400,
      LBS_EXTENDEDSEL       = 0x0800,
      LBS_DISABLENOSCROLL   = 0x1000,
      LBS_NODATA            = 0x2000,
      LBS_NOSEL             = 0x4000,
      LBS_COMBOBOX          = 0x8000,
      WS_VSCROLL            = 0x00200000,
      WS_BORDER             = 0x00800000,
      /// <summary>
      /// LBS_STANDARD is 0x00A00003 and the largest value here, so a style holding all four of its
      /// bits prints as LBS_STANDARD; 0x00A00001, which lacks LBS_SORT, prints LBS_NOTIFY,
      /// WS_VSCROLL and WS_BORDER.
      /// </summary>
      LBS_STANDARD          = LBS_NOTIFY | LBS_SORT | WS_VSCROLL | WS_BORDER,
    }

    /// <summary>
    /// ES_LEFT is zero, so it prints only for a style of exactly zero: 0x0080 prints ES_AUTOHSCROLL
    /// with no ES_LEFT.
    /// </summary>
    [Flags]
    public enum ES : uint
    {
      ES_LEFT        = 0x0000,
      ES_CENTER      = 0x0001,
      ES_RIGHT       = 0x0002,
      ES_MULTILINE   = 0x0004,
      ES_UPPERCASE   = 0x0008,
      ES_LOWERCASE   = 0x0010,
      ES_PASSWORD    = 0x0020,
      ES_AUTOVSCROLL = 0x0040,
      ES_AUTOHSCROLL = 0x0080,
      ES_NOHIDESEL   = 0x0100,
      ES_OEMCONVERT  = 0x0400,
      ES_READONLY    = 0x0800,
      ES_WANTRETURN  = 0x1000,
      ES_NUMBER      = 0x2000,
      ES_SUNKEN      = 0x4000,
      ES_SAVESEL     = 0x8000,
    }

    [Flags]
    public enum SBS : uint
    {
      SBS_HORZ        = 0x0000,
      SBS_VERT        = 0x0001,
      SBS_TOPALIGN    = 0x0002,
      SBS_BOTTOMALIGN = 0x0004,
      SBS_SIZEBOX     = 0x0008,
      SBS_SIZEGRIP    = 0x0010,
    }

    [Flags]
    public enum PBS : uint
    {
      PBS_SMOOTH        = 0x01,
      PBS_VERTICAL      = 0x04,
      PBS_MARQUEE       = 0x08,
      PBS_SMOOTHREVERSE = 0x10,
    }

    /// <summary>
    /// The low two bits pick the view; LVS_LIST is 0x3, the bits of LVS_REPORT and LVS_SMALLICON
    /// together, so list mode prints LVS_LIST, and LVS_ICON, being zero, never appears beside other
    /// names.
    /// </summary>
    [Flags]
    public enum LVS : uint
    {
      LVS_ICON            = 0x0000,
      LVS_REPORT          = 0x0001,
      LVS_SMALLICON       = 0x0002,
      LVS_LIST            = 0x0003,
      LVS_SINGLESEL       = 0x0004,
      LVS_SHOWSELALWAYS   = 0x0008,
      LVS_SORTASCENDING   = 0x0010,
      LVS_SORTDESCENDING  = 0x0020,
      LVS_SHAREIMAGELISTS = 0x0040,
      LVS_NOLABELWRAP     = 0x0080,
      LVS_AUTOARRANGE     = 0x0100,
      LVS_EDITLABELS      = 0x0200,
      LVS_OWNERDRAWFIXED  = 0x0400,
      LVS_ALIGNLEFT       = 0x0800,
      LVS_OWNERDATA       = 0x1000,
      LVS_NOSCROLL        = 0x2000,
      LVS_NOCOLUMNHEADER  = 0x4000,
      LVS_NOSORTHEADER    = 0x8000,
    }

    [Flags]
    public enum DS : uint
    {
      DS_ABSALIGN      = 0x0001,
      DS_SYSMODAL      = 0x0002,
      DS_3DLOOK        = 0x0004,
      DS_FIXEDSYS      = 0x0008,
      DS_NOFAILCREATE  = 0x0010,
      DS_LOCALEDIT     = 0x0020,
      DS_SETFONT       = 0x0040,
      DS_MODALFRAME    = 0x0080,
      DS_NOIDLEMSG     = 0x0100,
      DS_SETFOREGROUND = 0x0200,
      DS_CONTROL       = 0x0400,
      DS_CENTER        = 0x0800,
      DS_CENTERMOUSE   = 0x1000,
      DS_CONTEXTHELP   = 0x2000,
      DS_USEPIXELS     = 0x8000,
    }

    [Flags]
    public enum UDS : uint
    {
      UDS_WRAP        = 0x0001,
      UDS_SETBUDDYINT = 0x0002,
      UDS_ALIGNRIGHT  = 0x0004,
      UDS_ALIGNLEFT   = 0x0008,
      UDS_AUTOBUDDY   = 0x0010,
      UDS_ARROWKEYS   = 0x0020,
      UDS_HORZ        = 0x0040,
      UDS_NOTHOUSANDS = 0x0080,
      UDS_HOTTRACK    = 0x0100,
    }

    /// <summary>
    /// Some formats contain other flags: DTS_TIMEFORMAT 0x9 contains DTS_UPDOWN 0x1, so 0x9 prints
    /// DTS_TIMEFORMAT alone, while 0x5 prints DTS_UPDOWN and DTS_LONGDATEFORMAT.
    /// </summary>
    [Flags]
    public enum DTS : uint
    {
      DTS_SHORTDATEFORMAT        = 0x0000,
      DTS_UPDOWN                 = 0x0001,
      DTS_SHOWNONE               = 0x0002,
      DTS_LONGDATEFORMAT         = 0x0004,
      DTS_TIMEFORMAT             = 0x0009,
      DTS_SHORTDATECENTURYFORMAT = 0x000C,
      DTS_APPCANPARSE            = 0x0010,
      DTS_RIGHTALIGN             = 0x0020,
    }

    /// <summary>
    /// The low five bits are a static type number, not flags, yet the largest-first breakdown still
    /// finds the one type beside higher flags: 0x107 prints SS_BLACKFRAME and SS_NOTIFY.
    /// </summary>
    [Flags]
    public enum SS : uint
    {
      SS_LEFT            = 0x0000,
      SS_CENTER          = 0x0001,
      SS_RIGHT           = 0x0002,
      SS_ICON            = 0x0003,
      SS_BLACKRECT       = 0x0004,
      SS_GRAYRECT        = 0x0005,
      SS_WHITERECT       = 0x0006,
      SS_BLACKFRAME      = 0x0007,
      SS_GRAYFRAME       = 0x0008,
      SS_WHITEFRAME      = 0x0009,
      SS_USERITEM        = 0x000A,
      SS_SIMPLE          = 0x000B,
      SS_LEFTNOWORDWRAP  = 0x000C,
      SS_OWNERDRAW       = 0x000D,
      SS_BITMAP          = 0x000E,
      SS_ENHMETAFILE     = 0x000F,
      SS_ETCHEDHORZ      = 0x0010,
      SS_ETCHEDVERT      = 0x0011,
      SS_ETCHEDFRAME     = 0x0012,
      SS_REALSIZECONTROL = 0x0040,
      SS_NOPREFIX        = 0x0080,
      SS_NOTIFY          = 0x0100,
      SS_CENTERIMAGE     = 0x0200,
      SS_RIGHTJUST       = 0x0400,
      SS_REALSIZEIMAGE   = 0x0800,
      SS_SUNKEN          = 0x1000,
      SS_EDITCONTROL     = 0x2000,
      SS_ENDELLIPSIS     = 0x4000,
      SS_PATHELLIPSIS    = 0x8000,
      /// <summary>
      /// SS_WORDELLIPSIS holds the bits of both SS_ENDELLIPSIS and SS_PATHELLIPSIS, so a value with
      /// both prints as SS_WORDELLIPSIS.
      /// </summary>
      SS_WORDELLIPSIS    = 0xC000,
    }

    [Flags]
    public enum MCS : uint
    {
      MCS_DAYSTATE         = 0x0001,
      MCS_MULTISELECT      = 0x0002,
      MCS_WEEKNUMBERS      = 0x0004,
      MCS_NOTODAYCIRCLE    = 0x0008,
      MCS_NOTODAY          = 0x0010,
      MCS_NOTRAILINGDATES  = 0x0040,
      MCS_SHORTDAYSOFWEEK  = 0x0080,
      MCS_NOSELCHANGEONNAV = 0x0100,
    }

    [Flags]
    public enum TCS : uint
    {
      TCS_TABS              = 0x0000,
      TCS_SCROLLOPPOSITE    = 0x0001,
      TCS_BOTTOM            = 0x0002,
      TCS_MULTISELECT       = 0x0004,
      TCS_FLATBUTTONS       = 0x0008,
      TCS_FORCEICONLEFT     = 0x0010,
      TCS_FORCELABELLEFT    = 0x0020,
      TCS_HOTTRACK          = 0x0040,
      TCS_VERTICAL          = 0x0080,
      TCS_BUTTONS           = 0x0100,
      TCS_MULTILINE         = 0x0200,
      TCS_FIXEDWIDTH        = 0x0400,
      TCS_RAGGEDRIGHT       = 0x0800,
      TCS_FOCUSONBUTTONDOWN = 0x1000,
      TCS_OWNERDRAWFIXED    = 0x2000,
      TCS_TOOLTIPS          = 0x4000,
      TCS_FOCUSNEVER        = 0x8000,
    }

    [Flags]
    public enum TBS : uint
    {
      TBS_HORZ              = 0x0000,
      TBS_AUTOTICKS         = 0x0001,
      TBS_VERT              = 0x0002,
      TBS_TOP               = 0x0004,
      TBS_BOTH              = 0x0008,
      TBS_NOTICKS           = 0x0010,
      TBS_ENABLESELRANGE    = 0x0020,
      TBS_FIXEDLENGTH       = 0x0040,
      TBS_NOTHUMB           = 0x0080,
      TBS_TOOLTIPS          = 0x0100,
      TBS_REVERSED          = 0x0200,
      TBS_DOWNISLEFT        = 0x0400,
      TBS_NOTIFYBEFOREMOVE  = 0x0800,
      TBS_TRANSPARENTBKGND  = 0x1000,
    }

    [Flags]
    public enum TVS : uint
    {
      TVS_HASBUTTONS       = 0x0001,
      TVS_HASLINES         = 0x0002,
      TVS_LINESATROOT      = 0x0004,
      TVS_EDITLABELS       = 0x0008,
      TVS_DISABLEDRAGDROP  = 0x0010,
      TVS_SHOWSELALWAYS    = 0x0020,
      TVS_RTLREADING       = 0x0040,
      TVS_NOTOOLTIPS       = 0x0080,
      TVS_CHECKBOXES       = 0x0100,
      TVS_TRACKSELECT      = 0x0200,
      TVS_SINGLEEXPAND     = 0x0400,
      TVS_INFOTIP          = 0x0800,
      TVS_FULLROWSELECT    = 0x1000,
      TVS_NOSCROLL         = 0x2000,
      TVS_NONEVENHEIGHT    = 0x4000,
      TVS_NOHSCROLL        = 0x8000,
    }
  }
}
