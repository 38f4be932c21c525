/*
 * Pairs a menu command id with the text to show for it, as an immutable value. Read and Write
 * carry the int id first and the string after it, and equality and hashing use both. The
 * constructor refuses a null text, and Read goes through that constructor.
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
  /// The text of the menu command with this id.
  /// </summary>
  public sealed class MenuText : IPrintable, IEquatable<MenuText>
  {
    public int Id {get; private set;}
    public string Text {get; private set;}

    public MenuText(int id, string text)
    {
      // Keeping Text non-null lets GetHashCode call Text.GetHashCode without a check, and lets
      // Print render it.
      if (text == null)
      {
        throw new System.ArgumentNullException("text");
      }
      Id = id;
      Text = text;
    }

    public void Deconstruct(out int id, out string text)
    {
      id = Id;
      text = Text;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((MenuText) obj);
    }

    public bool Equals(MenuText other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Text is compared ordinally, so captions that differ only in letter case or in
      // culture-specific forms are unequal.
      return Id == other.Id && Text == other.Text;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + Id.GetHashCode();
        hash = hash * 31 + Text.GetHashCode();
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
      printer.Println("MenuText (");
      using (printer.IndentCookie())
      {
        printer.Print("id = "); Id.PrintEx(printer); printer.Println();
        printer.Print("text = "); Text.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<MenuText> Read = (ctx, reader) =>
    {
      // Unlike the event types above, the id comes before the string here. Read and Write must
      // both keep this int-then-string order.
      var id = reader.ReadInt();
      var text = reader.ReadString();
      var res = new MenuText(id, text);
      return res;
    };

    public static CtxWriteDelegate<MenuText> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Id);
      writer.Write(value.Text);
    };
  }
}
