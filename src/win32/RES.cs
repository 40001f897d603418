/*
 * Holds the general window-style flags as a uint Flags enum, kept apart from the per-control style
 * enums, so their names can be printed with ToString.
 */
using System;

namespace RES
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// ウィンドウスタイル
  /// The WS_* values of the Windows SDK; MASK keeps the window-style bits of the high word.
  /// </summary>
  //-------------------------------------------------------------------------------
  [Flags]
  public enum WS : uint
  {
    WS_OVERLAPPED       = 0x00000000,
    WS_POPUP            = 0x80000000,
    WS_CHILD            = 0x40000000,
    WS_MINIMIZE         = 0x20000000,
    WS_VISIBLE          = 0x10000000,
    WS_DISABLED         = 0x08000000,
    WS_CLIPSIBLINGS     = 0x04000000,
    WS_CLIPCHILDREN     = 0x02000000,
    WS_MAXIMIZE         = 0x01000000,
    /// <summary>
    /// WS_CAPTION is WS_BORDER and WS_DLGFRAME together, so a style with both bits prints as
    /// WS_CAPTION.
    /// </summary>
    WS_CAPTION          = 0x00C00000,
    WS_BORDER           = 0x00800000,
    WS_DLGFRAME         = 0x00400000,
    WS_VSCROLL          = 0x00200000,
    WS_HSCROLL          = 0x00100000,
    WS_SYSMENU          = 0x00080000,
    WS_THICKFRAME       = 0x00040000,
    WS_GROUP            = 0x00020000,
    WS_TABSTOP          = 0x00010000,
    WS_MINIMIZEBOX      = 0x00020000,
    WS_MAXIMIZEBOX      = 0x00010000,
    WS_OVERLAPPEDWINDOW = WS_OVERLAPPED | WS_CAPTION | WS_SYSMENU | WS_THICKFRAME | WS_MINIMIZEBOX | WS_MAXIMIZEBOX,
    WS_POPUPWINDOW      = WS_POPUP | WS_BORDER | WS_SYSMENU,
    /// <summary>
    /// ANDing a style with MASK clears the control-specific low word: 0x50000004 &amp; MASK is
    /// 0x50000000, which is WS_CHILD and WS_VISIBLE.
    /// </summary>
    MASK                = 0xFFFF0000,
  }
}
