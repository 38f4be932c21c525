/*
 * Holds an immutable label with a non-null text, a Guid and a link flag, sent over the JetBrains
 * Rd protocol as string, Guid, bool. CornerPopup serializes arrays of it through its static Read
 * and Write, so any change to the field order here also changes the popup's wire format. Equality
 * and hashing cover all three fields.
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
  public sealed class CornerPopupLabelWrapper : IPrintable, IEquatable<CornerPopupLabelWrapper>
  {
    public string Text {get; private set;}
    public Guid GlobalIdentifier {get; private set;}
    public bool IsLink {get; private set;}

    /// <summary>
    /// Only text can be null, so it is the only field checked. Guid and bool are value types and
    /// always hold a value.
    /// </summary>
    public CornerPopupLabelWrapper(string text, Guid globalIdentifier, bool isLink)
    {
      if (text == null)
      {
        throw new System.ArgumentNullException("text");
      }
      Text = text;
      GlobalIdentifier = globalIdentifier;
      IsLink = isLink;
    }

    public void Deconstruct(out string text, out Guid globalIdentifier, out bool isLink)
    {
      text = Text;
      globalIdentifier = GlobalIdentifier;
      isLink = IsLink;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((CornerPopupLabelWrapper) obj);
    }

    public bool Equals(CornerPopupLabelWrapper other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Guid == compares all 128 bits. Two labels with the same text but different identifiers are
      // therefore unequal.
      return Text == other.Text && GlobalIdentifier == other.GlobalIdentifier && IsLink == other.IsLink;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + Text.GetHashCode();
        hash = hash * 31 + GlobalIdentifier.GetHashCode();
        // A bool's hash is 1 for true and 0 for false. The link flag therefore shifts the final
        // hash by exactly one.
        hash = hash * 31 + IsLink.GetHashCode();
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
      printer.Println("CornerPopupLabelWrapper (");
      using (printer.IndentCookie())
      {
        printer.Print("text = "); Text.PrintEx(printer); printer.Println();
        printer.Print("globalIdentifier = "); GlobalIdentifier.PrintEx(printer); printer.Println();
        printer.Print("isLink = "); IsLink.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    /// <summary>
    /// The bytes are consumed as string, Guid, bool. The array reader in CornerPopup calls this
    /// once per element.
    /// </summary>
    public static CtxReadDelegate<CornerPopupLabelWrapper> Read = (ctx, reader) =>
    {
      var text = reader.ReadString();
      var globalIdentifier = reader.ReadGuid();
      var isLink = reader.ReadBool();
      var res = new CornerPopupLabelWrapper(text, globalIdentifier, isLink);
      return res;
    };

    public static CtxWriteDelegate<CornerPopupLabelWrapper> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Text);
      writer.Write(value.GlobalIdentifier);
      writer.Write(value.IsLink);
    };
  }
}
