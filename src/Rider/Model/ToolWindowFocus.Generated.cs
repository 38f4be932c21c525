/*
 * Describes a front-end tool window gaining or losing focus: its name, whether it is focused, the
 * parent handle as a long, and whether it floats. The constructor rejects a null name, which lets
 * GetHashCode and Print use WindowName without a check. Read and Write handle the four fields in
 * one fixed order. Read builds its result through the constructor, so received values pass the
 * same null check.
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
  /// A tool window of the front end gained or lost focus. ParentPointer is the native handle of
  /// the window that holds it, carried as a long.
  /// </summary>
  public sealed class ToolWindowFocus : IPrintable, IEquatable<ToolWindowFocus>
  {
    public string WindowName {get; private set;}
    public bool Focused {get; private set;}
    public long ParentPointer {get; private set;}
    public bool Floating {get; private set;}

    public ToolWindowFocus(string windowName, bool focused, long parentPointer, bool floating)
    {
      // Only the name is checked. The other fields are value types and take any value, including a
      // ParentPointer of 0.
      if (windowName == null)
      {
        throw new System.ArgumentNullException("windowName");
      }
      WindowName = windowName;
      Focused = focused;
      ParentPointer = parentPointer;
      Floating = floating;
    }

    public void Deconstruct(out string windowName, out bool focused, out long parentPointer, out bool floating)
    {
      windowName = WindowName;
      focused = Focused;
      parentPointer = ParentPointer;
      floating = Floating;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((ToolWindowFocus) obj);
    }

    public bool Equals(ToolWindowFocus other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Names compare with string ==, which is ordinal and case-sensitive, so "Tests" and "tests"
      // make different values.
      return WindowName == other.WindowName && Focused == other.Focused && ParentPointer == other.ParentPointer && Floating == other.Floating;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // Each step multiplies the running hash by 31 before adding the next field, so the same
        // values in other fields give another hash. unchecked lets this wrap on overflow.
        hash = hash * 31 + WindowName.GetHashCode();
        hash = hash * 31 + Focused.GetHashCode();
        hash = hash * 31 + ParentPointer.GetHashCode();
        hash = hash * 31 + Floating.GetHashCode();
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
      printer.Println("ToolWindowFocus (");
      using (printer.IndentCookie())
      {
        printer.Print("windowName = "); WindowName.PrintEx(printer); printer.Println();
        printer.Print("focused = "); Focused.PrintEx(printer); printer.Println();
        printer.Print("parentPointer = "); ParentPointer.PrintEx(printer); printer.Println();
        printer.Print("floating = "); Floating.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<ToolWindowFocus> Read = (ctx, reader) =>
    {
      // The field order here is the wire format: string, bool, long, bool. It has to stay in step
      // with Write below.
      var windowName = reader.ReadString();
      var focused = reader.ReadBool();
      var parentPointer = reader.ReadLong();
      var floating = reader.ReadBool();
      var res = new ToolWindowFocus(windowName, focused, parentPointer, floating);
      return res;
    };

    public static CtxWriteDelegate<ToolWindowFocus> Write = (ctx, writer, value) =>
    {
      writer.Write(value.WindowName);
      writer.Write(value.Focused);
      writer.Write(value.ParentPointer);
      writer.Write(value.Floating);
    };
  }
}
