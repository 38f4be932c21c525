/*
 * Names a menu command by a Guid command group and an int command id, as an immutable value. Read
 * and Write carry the Guid first and then the int, and both ends must keep that order. Equality
 * needs both parts to match, so the same id under a different group is a different item.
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
  /// A menu item, named by its command group Guid and its command id.
  /// </summary>
  public sealed class MenuItemId : IPrintable, IEquatable<MenuItemId>
  {
    public Guid Guid {get; private set;}
    public int Id {get; private set;}

    /// <summary>
    /// Both parameters are value types, so nothing here can be null and no argument is checked.
    /// </summary>
    public MenuItemId(Guid guid, int id)
    {
      Guid = guid;
      Id = id;
    }

    public void Deconstruct(out Guid guid, out int id)
    {
      guid = Guid;
      id = Id;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((MenuItemId) obj);
    }

    public bool Equals(MenuItemId other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Guid's == compares the 128-bit values rather than references, so a Guid read back from the
      // wire equals the one that was written.
      return Guid == other.Guid && Id == other.Id;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // The Guid's hash is multiplied by 31 before the id is added. With Guid hash g and id 3,
        // the result is g * 31 + 3, wrapping on overflow.
        hash = hash * 31 + Guid.GetHashCode();
        hash = hash * 31 + Id.GetHashCode();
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
      printer.Println("MenuItemId (");
      using (printer.IndentCookie())
      {
        printer.Print("guid = "); Guid.PrintEx(printer); printer.Println();
        printer.Print("id = "); Id.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<MenuItemId> Read = (ctx, reader) =>
    {
      var guid = reader.ReadGuid();
      var id = reader.ReadInt();
      var res = new MenuItemId(guid, id);
      return res;
    };

    public static CtxWriteDelegate<MenuItemId> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Guid);
      writer.Write(value.Id);
    };
  }
}
