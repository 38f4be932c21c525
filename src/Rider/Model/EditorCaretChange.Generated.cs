/*
 * Holds an immutable caret position for one editor identified by a Guid: line and column plus x
 * and y as ints. It is sent over the JetBrains Rd protocol in declaration order. Every field is a
 * value type, so the constructor has no null checks. Equality and hashing cover all five fields,
 * and Read and Write must keep the same order, Guid followed by four ints.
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
  public sealed class EditorCaretChange : IPrintable, IEquatable<EditorCaretChange>
  {
    public Guid EditorGuid {get; private set;}
    public int Line {get; private set;}
    public int Column {get; private set;}
    public int X {get; private set;}
    public int Y {get; private set;}

    /// <summary>
    /// No range checks are made. Line, column and coordinates are stored exactly as passed,
    /// including negatives.
    /// </summary>
    public EditorCaretChange(Guid editorGuid, int line, int column, int x, int y)
    {
      EditorGuid = editorGuid;
      Line = line;
      Column = column;
      X = x;
      Y = y;
    }

    public void Deconstruct(out Guid editorGuid, out int line, out int column, out int x, out int y)
    {
      editorGuid = EditorGuid;
      line = Line;
      column = Column;
      x = X;
      y = Y;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((EditorCaretChange) obj);
    }

    public bool Equals(EditorCaretChange other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Two changes for the same editor and line and column are unequal if x or y differ.
      return EditorGuid == other.EditorGuid && Line == other.Line && Column == other.Column && X == other.X && Y == other.Y;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // For example, if the Guid hash is g and Line, Column, X and Y are 1, 2, 3 and 4, the
        // result is g*31^4 + 1*31^3 + 2*31^2 + 3*31 + 4, wrapping on overflow.
        hash = hash * 31 + EditorGuid.GetHashCode();
        hash = hash * 31 + Line.GetHashCode();
        hash = hash * 31 + Column.GetHashCode();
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
      printer.Println("EditorCaretChange (");
      using (printer.IndentCookie())
      {
        printer.Print("editorGuid = "); EditorGuid.PrintEx(printer); printer.Println();
        printer.Print("line = "); Line.PrintEx(printer); printer.Println();
        printer.Print("column = "); Column.PrintEx(printer); printer.Println();
        printer.Print("x = "); X.PrintEx(printer); printer.Println();
        printer.Print("y = "); Y.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<EditorCaretChange> Read = (ctx, reader) =>
    {
      // The four ints share a type, so swapping any two reads here or in Write would not throw; it
      // would silently exchange their values.
      var editorGuid = reader.ReadGuid();
      var line = reader.ReadInt();
      var column = reader.ReadInt();
      var x = reader.ReadInt();
      var y = reader.ReadInt();
      var res = new EditorCaretChange(editorGuid, line, column, x, y);
      return res;
    };

    public static CtxWriteDelegate<EditorCaretChange> Write = (ctx, writer, value) =>
    {
      writer.Write(value.EditorGuid);
      writer.Write(value.Line);
      writer.Write(value.Column);
      writer.Write(value.X);
      writer.Write(value.Y);
    };
  }
}
