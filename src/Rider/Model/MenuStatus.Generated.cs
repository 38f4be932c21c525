/*
 * Reports the state of one menu command by its id: whether it is enabled, visible and checked.
 * Read and Write lay it out as an int followed by three bools in the order enabled, visible,
 * checked. Both ends must agree on that order, because the three bools cannot be told apart on the
 * wire. Equality requires all four fields to match.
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
  /// The state of the menu command with this id, sent in answer to a status request.
  /// </summary>
  public sealed class MenuStatus : IPrintable, IEquatable<MenuStatus>
  {
    public int Id {get; private set;}
    public bool Enabled {get; private set;}
    public bool Visible {get; private set;}
    public bool CheckedState {get; private set;}

    public MenuStatus(int id, bool enabled, bool visible, bool checkedState)
    {
      Id = id;
      Enabled = enabled;
      Visible = visible;
      CheckedState = checkedState;
    }

    public void Deconstruct(out int id, out bool enabled, out bool visible, out bool checkedState)
    {
      id = Id;
      enabled = Enabled;
      visible = Visible;
      checkedState = CheckedState;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((MenuStatus) obj);
    }

    public bool Equals(MenuStatus other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // All four fields take part, so two answers for the same id that differ only in the check
      // mark are unequal.
      return Id == other.Id && Enabled == other.Enabled && Visible == other.Visible && CheckedState == other.CheckedState;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // Booleans hash to 1 for true and 0 for false. So MenuStatus(5, true, false, true) gives
        // 5, then 5 * 31 + 1 = 156, then 156 * 31 + 0 = 4836, then 4836 * 31 + 1 = 149917.
        var hash = 0;
        hash = hash * 31 + Id.GetHashCode();
        hash = hash * 31 + Enabled.GetHashCode();
        hash = hash * 31 + Visible.GetHashCode();
        hash = hash * 31 + CheckedState.GetHashCode();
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
      printer.Println("MenuStatus (");
      using (printer.IndentCookie())
      {
        printer.Print("id = "); Id.PrintEx(printer); printer.Println();
        printer.Print("enabled = "); Enabled.PrintEx(printer); printer.Println();
        printer.Print("visible = "); Visible.PrintEx(printer); printer.Println();
        printer.Print("checkedState = "); CheckedState.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<MenuStatus> Read = (ctx, reader) =>
    {
      var id = reader.ReadInt();
      // The three bools are read in Write's order. Since they share a type, swapping two of them
      // would not throw, but it would, for example, turn an enabled hidden item into a disabled
      // visible one.
      var enabled = reader.ReadBool();
      var visible = reader.ReadBool();
      var checkedState = reader.ReadBool();
      var res = new MenuStatus(id, enabled, visible, checkedState);
      return res;
    };

    public static CtxWriteDelegate<MenuStatus> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Id);
      writer.Write(value.Enabled);
      writer.Write(value.Visible);
      writer.Write(value.CheckedState);
    };
  }
}
