/*
 * Holds an immutable file path and line number that is sent over the JetBrains Rd protocol as a
 * string followed by an int. Read and Write mirror that order. The constructor rejects a null
 * path, so Read also fails on one. Equality compares both fields by value, and the hash mixes them
 * with the usual multiply-by-31 scheme.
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
  public sealed class BreakPoint : IPrintable, IEquatable<BreakPoint>
  {
    public string DocumentFilePath {get; private set;}
    public int Line {get; private set;}

    /// <summary>
    /// Line is not range-checked, so negative or zero values pass through unchanged.
    /// </summary>
    public BreakPoint(string documentFilePath, int line)
    {
      if (documentFilePath == null)
      {
        throw new System.ArgumentNullException("documentFilePath");
      }
      DocumentFilePath = documentFilePath;
      Line = line;
    }

    public void Deconstruct(out string documentFilePath, out int line)
    {
      documentFilePath = DocumentFilePath;
      line = Line;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((BreakPoint) obj);
    }

    public bool Equals(BreakPoint other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Path comparison uses string ==, which is ordinal and case-sensitive. Two paths that differ
      // only in letter case are therefore unequal.
      return DocumentFilePath == other.DocumentFilePath && Line == other.Line;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + DocumentFilePath.GetHashCode();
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
      printer.Println("BreakPoint (");
      using (printer.IndentCookie())
      {
        printer.Print("documentFilePath = "); DocumentFilePath.PrintEx(printer); printer.Println();
        printer.Print("line = "); Line.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<BreakPoint> Read = (ctx, reader) =>
    {
      // The string is read first and then the int. Swapping this order without changing Write
      // would misread every later byte in the message.
      var documentFilePath = reader.ReadString();
      var line = reader.ReadInt();
      var res = new BreakPoint(documentFilePath, line);
      return res;
    };

    public static CtxWriteDelegate<BreakPoint> Write = (ctx, writer, value) =>
    {
      writer.Write(value.DocumentFilePath);
      writer.Write(value.Line);
    };
  }
}
