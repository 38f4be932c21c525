/*
 * Carries a request to open a document at a line and column between the plugin and the front end,
 * as an immutable value. Read and Write define its wire layout as a string followed by two ints,
 * and both ends of the protocol must use the same field order. Equality and hashing compare all
 * three fields, and ToString renders through Print.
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
  /// Asks the front end to open a document at a 0-based line and column.
  /// </summary>
  public sealed class JumpToDocumentLineEvent : IPrintable, IEquatable<JumpToDocumentLineEvent>
  {
    public string DocumentFilePath {get; private set;}
    public int Line {get; private set;}
    public int Column {get; private set;}

    public JumpToDocumentLineEvent(string documentFilePath, int line, int column)
    {
      // Rejecting null here keeps DocumentFilePath non-null for GetHashCode and Print, which call
      // members on it without checking. A null coming out of Read also ends here with
      // ArgumentNullException.
      if (documentFilePath == null)
      {
        throw new System.ArgumentNullException("documentFilePath");
      }
      DocumentFilePath = documentFilePath;
      Line = line;
      Column = column;
    }

    public void Deconstruct(out string documentFilePath, out int line, out int column)
    {
      documentFilePath = DocumentFilePath;
      line = Line;
      column = Column;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((JumpToDocumentLineEvent) obj);
    }

    public bool Equals(JumpToDocumentLineEvent other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // The string comparison is ordinal and case-sensitive, so paths that differ only in letter
      // case make unequal events.
      return DocumentFilePath == other.DocumentFilePath && Line == other.Line && Column == other.Column;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + DocumentFilePath.GetHashCode();
        hash = hash * 31 + Line.GetHashCode();
        hash = hash * 31 + Column.GetHashCode();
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
      printer.Println("JumpToDocumentLineEvent (");
      using (printer.IndentCookie())
      {
        printer.Print("documentFilePath = "); DocumentFilePath.PrintEx(printer); printer.Println();
        printer.Print("line = "); Line.PrintEx(printer); printer.Println();
        printer.Print("column = "); Column.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<JumpToDocumentLineEvent> Read = (ctx, reader) =>
    {
      // Fields are read in the order Write emits them: path, line, column. Reordering either side
      // shifts every later value.
      var documentFilePath = reader.ReadString();
      var line = reader.ReadInt();
      var column = reader.ReadInt();
      var res = new JumpToDocumentLineEvent(documentFilePath, line, column);
      return res;
    };

    public static CtxWriteDelegate<JumpToDocumentLineEvent> Write = (ctx, writer, value) =>
    {
      writer.Write(value.DocumentFilePath);
      writer.Write(value.Line);
      writer.Write(value.Column);
    };
  }
}
