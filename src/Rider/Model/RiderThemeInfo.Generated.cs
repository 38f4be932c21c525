/*
 * Holds two ARGB colours as plain ints and moves them over the Rd protocol as an immutable pair.
 * Write emits Foreground and then Background, and Read takes them back in that order. Two
 * instances are equal only when both numbers match, and the hash mixes both with a multiply-by-31
 * step.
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
  /// The IDE's theme colours as ARGB numbers.
  /// </summary>
  public sealed class RiderThemeInfo : IPrintable, IEquatable<RiderThemeInfo>
  {
    public int Foreground {get; private set;}
    public int Background {get; private set;}

    public RiderThemeInfo(int foreground, int background)
    {
      Foreground = foreground;
      Background = background;
    }

    public void Deconstruct(out int foreground, out int background)
    {
      foreground = Foreground;
      background = Background;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // The class is sealed, so this check only rejects objects of other types before the cast
      // below.
      if (obj.GetType() != GetType()) return false;
      return Equals((RiderThemeInfo) obj);
    }

    public bool Equals(RiderThemeInfo other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      return Foreground == other.Foreground && Background == other.Background;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // unchecked lets the multiply wrap on overflow instead of throwing. For example,
        // Foreground 1 and Background 2 give (0 * 31 + 1) * 31 + 2 = 33, since an int hashes to
        // itself.
        var hash = 0;
        hash = hash * 31 + Foreground.GetHashCode();
        hash = hash * 31 + Background.GetHashCode();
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
      printer.Println("RiderThemeInfo (");
      using (printer.IndentCookie())
      {
        printer.Print("foreground = "); Foreground.PrintEx(printer); printer.Println();
        printer.Print("background = "); Background.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<RiderThemeInfo> Read = (ctx, reader) =>
    {
      // The order must match Write. Swapping these two reads would give each colour the other's
      // value without any error.
      var foreground = reader.ReadInt();
      var background = reader.ReadInt();
      var res = new RiderThemeInfo(foreground, background);
      return res;
    };

    public static CtxWriteDelegate<RiderThemeInfo> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Foreground);
      writer.Write(value.Background);
    };
  }
}
