/*
 * Marks that the engine is enabled again, as a value whose meaning lies only in being sent. Read
 * builds a new instance without consuming anything from the reader. Print shows only the type name
 * with empty parentheses.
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
  /// Tells the front end that the engine is enabled again. It carries no field, so every
  /// instance equals every other and nothing goes on the wire.
  /// </summary>
  public sealed class NCrunchSystemEnabledEvent : IPrintable, IEquatable<NCrunchSystemEnabledEvent>
  {
    public NCrunchSystemEnabledEvent()
    {
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((NCrunchSystemEnabledEvent) obj);
    }

    public bool Equals(NCrunchSystemEnabledEvent other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Past the null and reference checks, any other instance counts as equal, which is
      // consistent with the constant hash below.
      return true;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // A constant hash is required here, because equal objects must hash alike and every
        // instance is equal.
        var hash = 0;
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
      printer.Println("NCrunchSystemEnabledEvent (");
      using (printer.IndentCookie())
      {
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<NCrunchSystemEnabledEvent> Read = (ctx, reader) =>
    {
      // No bytes are read, so the reader's position stays exactly where it was for whatever
      // follows.
      var res = new NCrunchSystemEnabledEvent();
      return res;
    };

    public static CtxWriteDelegate<NCrunchSystemEnabledEvent> Write = (ctx, writer, value) =>
    {
    };
  }
}
