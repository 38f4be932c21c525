/*
 * Describes an immutable popup as an array of label wrappers, a content string and two integer
 * sizes, and sends it over the JetBrains Rd protocol. Read and Write handle the array through
 * delegates built from CornerPopupLabelWrapper's own Read and Write, then handle the string and
 * the two ints in a fixed order. Equality treats the labels as a sequence, so two popups with
 * distinct arrays holding equal labels are equal.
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
  public sealed class CornerPopup : IPrintable, IEquatable<CornerPopup>
  {
    public CornerPopupLabelWrapper[] Labels {get; private set;}
    public string Content {get; private set;}
    public int Width {get; private set;}
    public int Height {get; private set;}

    /// <summary>
    /// The labels array is stored as given, not copied. Changing its elements later changes this
    /// object's equality and hash.
    /// </summary>
    public CornerPopup(CornerPopupLabelWrapper[] labels, string content, int width, int height)
    {
      if (labels == null)
      {
        throw new System.ArgumentNullException("labels");
      }
      if (content == null)
      {
        throw new System.ArgumentNullException("content");
      }
      Labels = labels;
      Content = content;
      Width = width;
      Height = height;
    }

    public void Deconstruct(out CornerPopupLabelWrapper[] labels, out string content, out int width, out int height)
    {
      labels = Labels;
      content = Content;
      width = Width;
      height = Height;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((CornerPopup) obj);
    }

    public bool Equals(CornerPopup other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // SequenceEqual compares the labels element by element using the wrapper's Equals, rather
      // than comparing array references.
      return Labels.SequenceEqual(other.Labels) && Content == other.Content && Width == other.Width && Height == other.Height;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // ContentHashCode hashes the array by its elements, which keeps the hash consistent with
        // the element-wise Equals above.
        hash = hash * 31 + Labels.ContentHashCode();
        hash = hash * 31 + Content.GetHashCode();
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
      printer.Println("CornerPopup (");
      using (printer.IndentCookie())
      {
        printer.Print("labels = "); Labels.PrintEx(printer); printer.Println();
        printer.Print("content = "); Content.PrintEx(printer); printer.Println();
        printer.Print("width = "); Width.PrintEx(printer); printer.Println();
        printer.Print("height = "); Height.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<CornerPopup> Read = (ctx, reader) =>
    {
      // ReadCornerPopupLabelWrapperArray is declared below this delegate. That is fine because the
      // lambda only reads the field when it is invoked, by which time static initialization has
      // finished.
      var labels = ReadCornerPopupLabelWrapperArray(ctx, reader);
      var content = reader.ReadString();
      var width = reader.ReadInt();
      var height = reader.ReadInt();
      var res = new CornerPopup(labels, content, width, height);
      return res;
    };

    /// <summary>
    /// Wraps the single-element reader into an array reader, so the element format is defined in
    /// one place.
    /// </summary>
    public static CtxReadDelegate<CornerPopupLabelWrapper[]> ReadCornerPopupLabelWrapperArray = SerializersEx.Array<CornerPopupLabelWrapper>(CornerPopupLabelWrapper.Read);

    public static CtxWriteDelegate<CornerPopup> Write = (ctx, writer, value) =>
    {
      // The array goes first, then Content, Width and Height. Read expects exactly this sequence.
      WriteCornerPopupLabelWrapperArray(ctx, writer, value.Labels);
      writer.Write(value.Content);
      writer.Write(value.Width);
      writer.Write(value.Height);
    };

    public static CtxWriteDelegate<CornerPopupLabelWrapper[]> WriteCornerPopupLabelWrapperArray = SerializersEx.Array<CornerPopupLabelWrapper>(CornerPopupLabelWrapper.Write);
  }
}
