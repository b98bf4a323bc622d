// Stand-in for the maker's libraries Cyotek.Drawing (image checks, font names) and Cyotek.Win32 (gdi32, which does not exist here).
using System;
using System.Drawing;

namespace Cyotek.Drawing
{
  public static class FreeImage
  {
    /// <summary>Whether the file is an image that can be loaded (System.Drawing does the work here).</summary>
    public static bool IsValidImage(string fileName)
    {
      try
      {
        using (Image.FromFile(fileName))
        {
          return true;
        }
      }
      catch (Exception)
      {
        return false;
      }
    }
  }

  public static class FontExtensions
  {
    public static string ToFriendlyName(this Font font) => font == null ? string.Empty : string.Format("{0}, {1}pt{2}", font.Name, font.SizeInPoints, font.Style == FontStyle.Regular ? string.Empty : ", " + font.Style);
  }
}

namespace Cyotek.Win32
{
  public static class NativeMethods
  {
    private const int LOGPIXELSX = 88;

    /// <summary>gdi32 does not exist here: answers LOGPIXELSX/LOGPIXELSY from the device context's own resolution.</summary>
    public static int GetDeviceCaps(IntPtr hdc, int index)
    {
      using (Graphics graphics = Graphics.FromHdc(hdc))
      {
        return (int)(index == LOGPIXELSX ? graphics.DpiX : graphics.DpiY);
      }
    }
  }
}
