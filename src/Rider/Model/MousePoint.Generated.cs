/*
 * Holds an X and Y pixel position as an immutable value, shared by MarkerMouseEvent and
 * RdiMouseEvent, which embed it through its Read and Write. Its wire form is two ints, X then Y,
 * so any change here changes the layout of both events.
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
  /// A mouse position in pixels; it serves every X and Y location of the mouse events.
  /// </summary>
  public sealed class MousePoint : IPrintable, IEquatable<MousePoint>
  {
    public int X {get; private set;}
    public int Y {get; private set;}

    /// <summary>
    /// Any int is accepted, including negative coordinates.
    /// </summary>
    public MousePoint(int x, int y)
    {
      X = x;
      Y = y;
    }

    public void Deconstruct(out int x, out int y)
    {
      x = X;
      y = Y;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((MousePoint) obj);
    }

    public bool Equals(MousePoint other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      return X == other.X && Y == other.Y;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // Int32 hashes to itself, so MousePoint(2, 3) gives 0 * 31 + 2 = 2 and then 2 * 31 + 3 =
        // 65. The point (3, 2) gives 95, so swapped coordinates usually hash apart.
        hash = hash * 31 + X.GetHashCode();
        hash = hash * 31 + Y.GetHashCode();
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
      printer.Println("MousePoint (");
      using (printer.IndentCookie())
      {
        printer.Print("x = "); X.PrintEx(printer); printer.Println();
        printer.Print("y = "); Y.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<MousePoint> Read = (ctx, reader) =>
    {
      // X is read before Y, mirroring Write. Swapping them would transpose every point in every
      // event that embeds one.
      var x = reader.ReadInt();
      var y = reader.ReadInt();
      var res = new MousePoint(x, y);
      return res;
    };

    public static CtxWriteDelegate<MousePoint> Write = (ctx, writer, value) =>
    {
      writer.Write(value.X);
      writer.Write(value.Y);
    };
  }
}
