/*
 * Carries a single flag telling the front end that the engine was disabled and whether the user
 * forced it, as an immutable value. Its wire form is one bool, which Read consumes and Write
 * emits. Two instances are equal when their flags match.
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
  /// Tells the front end that the engine was disabled, and whether the user asked for it.
  /// </summary>
  public sealed class NCrunchSystemDisabledEvent : IPrintable, IEquatable<NCrunchSystemDisabledEvent>
  {
    public bool ForcedByUser {get; private set;}

    public NCrunchSystemDisabledEvent(bool forcedByUser)
    {
      ForcedByUser = forcedByUser;
    }

    public void Deconstruct(out bool forcedByUser)
    {
      forcedByUser = ForcedByUser;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((NCrunchSystemDisabledEvent) obj);
    }

    public bool Equals(NCrunchSystemDisabledEvent other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Only the flag decides equality, so all events with ForcedByUser true are interchangeable,
      // as are all with it false.
      return ForcedByUser == other.ForcedByUser;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // Boolean hashes to 1 or 0, so the hash is 1 when the user forced the change and 0
        // otherwise. These are the only two values that occur.
        hash = hash * 31 + ForcedByUser.GetHashCode();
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
      printer.Println("NCrunchSystemDisabledEvent (");
      using (printer.IndentCookie())
      {
        printer.Print("forcedByUser = "); ForcedByUser.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<NCrunchSystemDisabledEvent> Read = (ctx, reader) =>
    {
      // Nothing follows the bool, so the reader is left just past this single value.
      var forcedByUser = reader.ReadBool();
      var res = new NCrunchSystemDisabledEvent(forcedByUser);
      return res;
    };

    public static CtxWriteDelegate<NCrunchSystemDisabledEvent> Write = (ctx, writer, value) =>
    {
      writer.Write(value.ForcedByUser);
    };
  }
}
