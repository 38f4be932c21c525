/*
 * Holds an immutable pair, a long Pointer and a non-null WindowName, that is sent over the
 * JetBrains Rd protocol. Write puts the long on the wire and then the string. Read takes them back
 * in the same order and rebuilds the object through the constructor. Equality and hashing use both
 * fields.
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
  public sealed class BindToolWindow : IPrintable, IEquatable<BindToolWindow>
  {
    public long Pointer {get; private set;}
    public string WindowName {get; private set;}

    /// <summary>
    /// Only windowName is checked, because it is the only reference field. A null throws here, and
    /// this also applies to Read if the reader ever yields a null string.
    /// </summary>
    public BindToolWindow(long pointer, string windowName)
    {
      if (windowName == null)
      {
        throw new System.ArgumentNullException("windowName");
      }
      Pointer = pointer;
      WindowName = windowName;
    }

    public void Deconstruct(out long pointer, out string windowName)
    {
      pointer = Pointer;
      windowName = WindowName;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // The types must match exactly, not just be assignable. Because the class is sealed, in
      // practice this only rejects objects of other types.
      if (obj.GetType() != GetType()) return false;
      return Equals((BindToolWindow) obj);
    }

    public bool Equals(BindToolWindow other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      return Pointer == other.Pointer && WindowName == other.WindowName;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // Each field is folded in as hash*31 plus the field's hash, unchecked so that overflow
        // wraps. For Pointer 5 the first step gives 5, and the result is 155 plus WindowName's
        // hash.
        hash = hash * 31 + Pointer.GetHashCode();
        hash = hash * 31 + WindowName.GetHashCode();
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
      printer.Println("BindToolWindow (");
      using (printer.IndentCookie())
      {
        printer.Print("pointer = "); Pointer.PrintEx(printer); printer.Println();
        printer.Print("windowName = "); WindowName.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<BindToolWindow> Read = (ctx, reader) =>
    {
      // The stream carries no field names, so this order must stay identical to Write.
      var pointer = reader.ReadLong();
      var windowName = reader.ReadString();
      var res = new BindToolWindow(pointer, windowName);
      return res;
    };

    public static CtxWriteDelegate<BindToolWindow> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Pointer);
      writer.Write(value.WindowName);
    };
  }
}
