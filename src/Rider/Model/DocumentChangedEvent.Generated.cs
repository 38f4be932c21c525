/*
 * Holds an immutable description of a text change in one document, with a path, two int offsets, a
 * whole-text flag and three strings. It is sent over the JetBrains Rd protocol in declaration
 * order. Read and Write mirror each other field by field, and the constructor rejects null for all
 * four string fields. Equality compares every field by value, and the hash folds all seven fields
 * in the same order.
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
  public sealed class DocumentChangedEvent : IPrintable, IEquatable<DocumentChangedEvent>
  {
    public string DocumentFilePath {get; private set;}
    public int MoveOffset {get; private set;}
    public int Offset {get; private set;}
    public bool IsWholeTextReplaced {get; private set;}
    public string NewFragment {get; private set;}
    public string OldFragment {get; private set;}
    public string NewText {get; private set;}

    /// <summary>
    /// The ints and the bool are not validated. Offsets may be negative or lie beyond the text, and
    /// it is up to the receiver to deal with that.
    /// </summary>
    public DocumentChangedEvent(string documentFilePath, int moveOffset, int offset, bool isWholeTextReplaced, string newFragment, string oldFragment, string newText)
    {
      if (documentFilePath == null)
      {
        throw new System.ArgumentNullException("documentFilePath");
      }
      // NewFragment and OldFragment must be non-null but may be empty strings. Since the
      // constructor is the only way in, Read also throws if the wire yields null for any of these.
      if (newFragment == null)
      {
        throw new System.ArgumentNullException("newFragment");
      }
      if (oldFragment == null)
      {
        throw new System.ArgumentNullException("oldFragment");
      }
      if (newText == null)
      {
        throw new System.ArgumentNullException("newText");
      }
      DocumentFilePath = documentFilePath;
      MoveOffset = moveOffset;
      Offset = offset;
      IsWholeTextReplaced = isWholeTextReplaced;
      NewFragment = newFragment;
      OldFragment = oldFragment;
      NewText = newText;
    }

    public void Deconstruct(out string documentFilePath, out int moveOffset, out int offset, out bool isWholeTextReplaced, out string newFragment, out string oldFragment, out string newText)
    {
      documentFilePath = DocumentFilePath;
      moveOffset = MoveOffset;
      offset = Offset;
      isWholeTextReplaced = IsWholeTextReplaced;
      newFragment = NewFragment;
      oldFragment = OldFragment;
      newText = NewText;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((DocumentChangedEvent) obj);
    }

    public bool Equals(DocumentChangedEvent other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Every field takes part. Two events that differ only in NewText, even if their fragments
      // and offsets match, are unequal.
      return DocumentFilePath == other.DocumentFilePath && MoveOffset == other.MoveOffset && Offset == other.Offset && IsWholeTextReplaced == other.IsWholeTextReplaced && NewFragment == other.NewFragment && OldFragment == other.OldFragment && NewText == other.NewText;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // With seven fields the first one is multiplied by 31 six times. Unchecked keeps the
        // inevitable overflow from throwing.
        hash = hash * 31 + DocumentFilePath.GetHashCode();
        hash = hash * 31 + MoveOffset.GetHashCode();
        hash = hash * 31 + Offset.GetHashCode();
        hash = hash * 31 + IsWholeTextReplaced.GetHashCode();
        hash = hash * 31 + NewFragment.GetHashCode();
        hash = hash * 31 + OldFragment.GetHashCode();
        hash = hash * 31 + NewText.GetHashCode();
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
      printer.Println("DocumentChangedEvent (");
      using (printer.IndentCookie())
      {
        printer.Print("documentFilePath = "); DocumentFilePath.PrintEx(printer); printer.Println();
        printer.Print("moveOffset = "); MoveOffset.PrintEx(printer); printer.Println();
        printer.Print("offset = "); Offset.PrintEx(printer); printer.Println();
        printer.Print("isWholeTextReplaced = "); IsWholeTextReplaced.PrintEx(printer); printer.Println();
        printer.Print("newFragment = "); NewFragment.PrintEx(printer); printer.Println();
        printer.Print("oldFragment = "); OldFragment.PrintEx(printer); printer.Println();
        printer.Print("newText = "); NewText.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    /// <summary>
    /// There are seven reads in exactly the order Write emits them: string, int, int, bool, string,
    /// string, string. Reordering one side alone shifts every later field and misreads the rest.
    /// </summary>
    public static CtxReadDelegate<DocumentChangedEvent> Read = (ctx, reader) =>
    {
      var documentFilePath = reader.ReadString();
      var moveOffset = reader.ReadInt();
      // MoveOffset is read before Offset. The two are both ints, so swapping them would not fail;
      // it would silently exchange their values.
      var offset = reader.ReadInt();
      var isWholeTextReplaced = reader.ReadBool();
      var newFragment = reader.ReadString();
      var oldFragment = reader.ReadString();
      var newText = reader.ReadString();
      var res = new DocumentChangedEvent(documentFilePath, moveOffset, offset, isWholeTextReplaced, newFragment, oldFragment, newText);
      return res;
    };

    public static CtxWriteDelegate<DocumentChangedEvent> Write = (ctx, writer, value) =>
    {
      writer.Write(value.DocumentFilePath);
      // The two ints go out in declaration order, matching the reads in Read.
      writer.Write(value.MoveOffset);
      writer.Write(value.Offset);
      writer.Write(value.IsWholeTextReplaced);
      writer.Write(value.NewFragment);
      writer.Write(value.OldFragment);
      writer.Write(value.NewText);
    };
  }
}
