/*
 * Carries a tool window's name and whether the window is now visible, as an immutable value sent
 * over the Rd protocol. The constructor refuses a null name, and equality needs both the name and
 * the flag to match. Read and Write handle the name first and the flag second.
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
  /// A tool window of the front end was shown or hidden.
  /// </summary>
  public sealed class ToolWindowVisibilityChange : IPrintable, IEquatable<ToolWindowVisibilityChange>
  {
    public string WindowName {get; private set;}
    public bool IsVisible {get; private set;}

    public ToolWindowVisibilityChange(string windowName, bool isVisible)
    {
      // Because of this check, GetHashCode and Print can use WindowName without a null test. Read
      // also builds its result through this constructor.
      if (windowName == null)
      {
        throw new System.ArgumentNullException("windowName");
      }
      WindowName = windowName;
      IsVisible = isVisible;
    }

    public void Deconstruct(out string windowName, out bool isVisible)
    {
      windowName = WindowName;
      isVisible = IsVisible;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((ToolWindowVisibilityChange) obj);
    }

    public bool Equals(ToolWindowVisibilityChange other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      return WindowName == other.WindowName && IsVisible == other.IsVisible;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + WindowName.GetHashCode();
        // For a name with hash n, the result is n * 31 + 1 when visible and n * 31 when hidden,
        // since true hashes to 1 and false to 0.
        hash = hash * 31 + IsVisible.GetHashCode();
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
      printer.Println("ToolWindowVisibilityChange (");
      using (printer.IndentCookie())
      {
        printer.Print("windowName = "); WindowName.PrintEx(printer); printer.Println();
        printer.Print("isVisible = "); IsVisible.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<ToolWindowVisibilityChange> Read = (ctx, reader) =>
    {
      // Reads the string first and the bool second, matching Write. A mismatch in order would
      // misread the stream.
      var windowName = reader.ReadString();
      var isVisible = reader.ReadBool();
      var res = new ToolWindowVisibilityChange(windowName, isVisible);
      return res;
    };

    public static CtxWriteDelegate<ToolWindowVisibilityChange> Write = (ctx, writer, value) =>
    {
      writer.Write(value.WindowName);
      writer.Write(value.IsVisible);
    };
  }
}
