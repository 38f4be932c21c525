/*
 * Gives a point in screen coordinates where a window should open, as an immutable pair of ints
 * moved over the Rd protocol. Equality needs both coordinates to match, and the hash mixes them
 * with a multiply-by-31 step. Read and Write handle X before Y.
 */
using System;
using JetBrains.Rd;
using JetBrains.Rd.Base;
using JetBrains.Rd.Impl;
using JetBrains.Rd.Tasks;
using JetBrains.Rd.Util;
using JetBrains.Diagnostics;
using JetBrains.Lifetimes;
using JetBrains.Serialization;
using JetBrains.Collections;
using JetBrains.Rd.Reflection;
using JetBrains.Rd.Text;

namespace ReSharperPlugin.NCrunchForRider.Rider.Model
{
  /// <summary>
  /// A point on the screen where a window is to open.
  /// </summary>
  public sealed class WindowLocation : IPrintable, IEquatable<WindowLocation>
  {
    public int XOnScreen {get; private set;}
    public int YOnScreen {get; private set;}

    /// <summary>
    /// There is no range check, so negative or zero coordinates are kept as given.
    /// </summary>
    public WindowLocation(int xOnScreen, int yOnScreen)
    {
      XOnScreen = xOnScreen;
      YOnScreen = yOnScreen;
    }

    public void Deconstruct(out int xOnScreen, out int yOnScreen)
    {
      xOnScreen = XOnScreen;
      yOnScreen = YOnScreen;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((WindowLocation) obj);
    }

    public bool Equals(WindowLocation other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      return XOnScreen == other.XOnScreen && YOnScreen == other.YOnScreen;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // For example, X 10 and Y 20 give (0 * 31 + 10) * 31 + 20 = 330. The point (0, 330) also
        // gives 330, so equal hashes don't mean equal points.
        hash = hash * 31 + XOnScreen.GetHashCode();
        hash = hash * 31 + YOnScreen.GetHashCode();
        return hash;
      }
    }

    public override string ToString()
    {
      var printer = new SingleLinePrettyPrinter();
      Print(printer);
      return printer.ToString();
    }

    public void Print(PrettyPrinter printer)
    {
      printer.Println("WindowLocation (");
      using (printer.IndentCookie())
      {
        printer.Print("xOnScreen = "); XOnScreen.PrintEx(printer); printer.Println();
        printer.Print("yOnScreen = "); YOnScreen.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<WindowLocation> Read = (ctx, reader) =>
    {
      // X is read before Y, as Write writes them. Swapping either side would exchange the two
      // coordinates, mirroring the point across the diagonal.
      var xOnScreen = reader.ReadInt();
      var yOnScreen = reader.ReadInt();
      var res = new WindowLocation(xOnScreen, yOnScreen);
      return res;
    };

    public static CtxWriteDelegate<WindowLocation> Write = (ctx, writer, value) =>
    {
      writer.Write(value.XOnScreen);
      writer.Write(value.YOnScreen);
    };
  }
}
