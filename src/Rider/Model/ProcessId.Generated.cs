/*
 * Wraps one process id as an immutable value so it can travel over the protocol. Its wire form is
 * a single int, and equality and hashing follow that int alone.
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
  /// Id of a process that the debugger attaches to, detaches from, or has attached to.
  /// </summary>
  public sealed class ProcessId : IPrintable, IEquatable<ProcessId>
  {
    public int Id {get; private set;}

    /// <summary>
    /// Any int is accepted, since nothing here checks the id.
    /// </summary>
    public ProcessId(int id)
    {
      Id = id;
    }

    public void Deconstruct(out int id)
    {
      id = Id;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((ProcessId) obj);
    }

    public bool Equals(ProcessId other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Two wrappers of the same id are equal even when created separately, such as one built
      // locally and one produced by Read.
      return Id == other.Id;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        // Since Int32 hashes to itself and the seed is 0, the hash equals the id, so
        // ProcessId(1234) hashes to 1234.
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
      printer.Println("ProcessId (");
      using (printer.IndentCookie())
      {
        printer.Print("id = "); Id.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<ProcessId> Read = (ctx, reader) =>
    {
      // The single int read here is the whole wire form, matching the one Write call.
      var id = reader.ReadInt();
      var res = new ProcessId(id);
      return res;
    };

    public static CtxWriteDelegate<ProcessId> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Id);
    };
  }
}
