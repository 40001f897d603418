/*
 * String tests that check every character against one System.Char category, plus a filter that
 * keeps only ASCII letters and digits. Each Is method returns false at the first character outside
 * its category and true otherwise, so an empty string passes all of them.
 */
using System;

namespace crisp
{
  static class CSCharctors
  {
    public static bool IsControls(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if(!Char.IsControl(c))
          return false;
      }
      return true;
    }

    /// <summary>
    /// IsDigit accepts decimal digits only, while IsNumbers below uses IsNumber, which also accepts
    /// other numeric characters such as fractions and Roman numerals.
    /// </summary>
    public static bool IsDigits(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if(!Char.IsDigit(c))
          return false;
      }
      return true;
    }

    public static bool IsLetters(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if(!Char.IsLetter(c))
          return false;
      }
      return true;
    }

    public static bool IsLetterOrDigits(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if(!Char.IsLetterOrDigit(c))
          return false;
      }
      return true;
    }

    public static bool IsLowers(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if(!Char.IsLower(c))
          return false;
      }
      return true;
    }

    public static bool IsNumbers(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if(!Char.IsNumber(c))
          return false;
      }
      return true;
    }

    public static bool IsPunctuations(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if(!Char.IsPunctuation(c))
          return false;
      }
      return true;
    }

    /// <summary>
    /// IsSeparator covers space, line and paragraph separators, so tabs and newlines fail here
    /// although they pass IsWhiteSpaces.
    /// </summary>
    public static bool IsSeparators(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if(!Char.IsSeparator(c))
          return false;
      }
      return true;
    }

    public static bool IsSymbols(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if (!Char.IsSymbol(c))
          return false;
      }
      return true;
    }

    public static bool IsUppers(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if (!Char.IsUpper(c))
          return false;
      }
      return true;
    }

    public static bool IsWhiteSpaces(string str)
    {
      for (int i = 0; i < str.Length; ++i)
      {
        char c = str[i];
        if (!Char.IsWhiteSpace(c))
          return false;
      }
      return true;
    }

    /// <summary>
    /// Keeps only A–Z, a–z and 0–9 in their order, so "ID_Open-1" gives "IDOpen1"; letters outside
    /// ASCII are dropped as well, unlike in IsLetters.
    /// </summary>
    public static string StripAlphaNumber(string buf)
    {
      string result = "";
      foreach (char c in buf)
      {
        if ("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".IndexOf(c)>=0)
          result += c;
      }

      return result;
    }
  }
}
