/*
 * Reports a new scale and pixel size for a named tool window, as an immutable value sent over the
 * Rd protocol. The constructor refuses a null window name, and received values pass through that
 * constructor too. Equality compares all four fields, and the hash chains them with a
 * multiply-by-31 step. Read and Write keep the same field order: name, scale, width, height.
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
  /// A tool window's scale or size changed.
  /// </summary>
  public sealed class ToolWindowScalingChanged : IPrintable, IEquatable<ToolWindowScalingChanged>
  {
    public string WindowName {get; private set;}
    public double Scale {get; private set;}
    public int Width {get; private set;}
    public int Height {get; private set;}

    public ToolWindowScalingChanged(string windowName, double scale, int width, int height)
    {
      // Width and Height are not checked, so zero or negative sizes pass through unchanged.
      if (windowName == null)
      {
        throw new System.ArgumentNullException("windowName");
      }
      WindowName = windowName;
      Scale = scale;
      Width = width;
      Height = height;
    }

    public void Deconstruct(out string windowName, out double scale, out int width, out int height)
    {
      windowName = WindowName;
      scale = Scale;
      width = Width;
      height = Height;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((ToolWindowScalingChanged) obj);
    }

    public bool Equals(ToolWindowScalingChanged other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Scale is compared with exact double equality, so 1.25 and a recomputed 1.2500000001 count
      // as different values.
      return WindowName == other.WindowName && Scale == other.Scale && Width == other.Width && Height == other.Height;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + WindowName.GetHashCode();
        // For example, with name hash n, scale hash s, width 800 and height 600, the result is ((n
        // * 31 + s) * 31 + 800) * 31 + 600, wrapping on overflow.
        hash = hash * 31 + Scale.GetHashCode();
        hash = hash * 31 + Width.GetHashCode();
        hash = hash * 31 + Height.GetHashCode();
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
      printer.Println("ToolWindowScalingChanged (");
      using (printer.IndentCookie())
      {
        printer.Print("windowName = "); WindowName.PrintEx(printer); printer.Println();
        printer.Print("scale = "); Scale.PrintEx(printer); printer.Println();
        printer.Print("width = "); Width.PrintEx(printer); printer.Println();
        printer.Print("height = "); Height.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<ToolWindowScalingChanged> Read = (ctx, reader) =>
    {
      var windowName = reader.ReadString();
      // The double is read between the string and the two ints, exactly where Write puts it. Any
      // change to one side has to be made to the other.
      var scale = reader.ReadDouble();
      var width = reader.ReadInt();
      var height = reader.ReadInt();
      var res = new ToolWindowScalingChanged(windowName, scale, width, height);
      return res;
    };

    public static CtxWriteDelegate<ToolWindowScalingChanged> Write = (ctx, writer, value) =>
    {
      writer.Write(value.WindowName);
      writer.Write(value.Scale);
      writer.Write(value.Width);
      writer.Write(value.Height);
    };
  }
}
