/*
 * Tells the other side that the mouse left the marker on a given line of a document, as an
 * immutable path and line pair. Read and Write carry it as a string followed by an int, in that
 * order on both ends, and equality and hashing use both fields.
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
  /// The mouse left the marker on the given line of a document.
  /// </summary>
  public sealed class MarkerMouseLeaveEvent : IPrintable, IEquatable<MarkerMouseLeaveEvent>
  {
    public string Path {get; private set;}
    public int Line {get; private set;}

    public MarkerMouseLeaveEvent(string path, int line)
    {
      // A null path is refused so that GetHashCode can call Path.GetHashCode directly. Read passes
      // wire data through this constructor, so a null path arriving there throws too.
      if (path == null)
      {
        throw new System.ArgumentNullException("path");
      }
      Path = path;
      Line = line;
    }

    public void Deconstruct(out string path, out int line)
    {
      path = Path;
      line = Line;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((MarkerMouseLeaveEvent) obj);
    }

    public bool Equals(MarkerMouseLeaveEvent other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Path comparison is ordinal and case-sensitive, so a leave event for the same line under a
      // path spelled in another case does not equal this one.
      return Path == other.Path && Line == other.Line;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + Path.GetHashCode();
        hash = hash * 31 + Line.GetHashCode();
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
      printer.Println("MarkerMouseLeaveEvent (");
      using (printer.IndentCookie())
      {
        printer.Print("path = "); Path.PrintEx(printer); printer.Println();
        printer.Print("line = "); Line.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<MarkerMouseLeaveEvent> Read = (ctx, reader) =>
    {
      var path = reader.ReadString();
      var line = reader.ReadInt();
      var res = new MarkerMouseLeaveEvent(path, line);
      return res;
    };

    public static CtxWriteDelegate<MarkerMouseLeaveEvent> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Path);
      writer.Write(value.Line);
    };
  }
}
