/*
 * Carries one Guid naming an RDI overlay the mouse left, as an immutable value that the Rd
 * protocol moves between processes. Read and Write put the Guid on the wire. Equality and the hash
 * go by the Guid alone, and ToString renders the value through Print.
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
  /// The mouse left the RDI overlay with this Guid.
  /// </summary>
  public sealed class RdiMouseLeaveEvent : IPrintable, IEquatable<RdiMouseLeaveEvent>
  {
    public Guid Guid {get; private set;}

    public RdiMouseLeaveEvent(Guid guid)
    {
      Guid = guid;
    }

    public void Deconstruct(out Guid guid)
    {
      guid = Guid;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((RdiMouseLeaveEvent) obj);
    }

    public bool Equals(RdiMouseLeaveEvent other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      return Guid == other.Guid;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // Because the hash starts from 0, the result is just the Guid's own hash: 0 * 31 + h gives
        // h.
        hash = hash * 31 + Guid.GetHashCode();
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
      printer.Println("RdiMouseLeaveEvent (");
      using (printer.IndentCookie())
      {
        printer.Print("guid = "); Guid.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    /// <summary>
    /// Reads exactly the bytes that Write emits, which is one Guid. The context argument is not
    /// used here.
    /// </summary>
    public static CtxReadDelegate<RdiMouseLeaveEvent> Read = (ctx, reader) =>
    {
      var guid = reader.ReadGuid();
      var res = new RdiMouseLeaveEvent(guid);
      return res;
    };

    public static CtxWriteDelegate<RdiMouseLeaveEvent> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Guid);
    };
  }
}
