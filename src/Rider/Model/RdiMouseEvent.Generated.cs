/*
 * Describes a mouse event over an overlay identified by a Guid, with a position, a button number,
 * a button state and a move flag, as an immutable value. Read and Write lay it out as the Guid, a
 * nested MousePoint, an int button, the state and a bool, in that order on both ends. The
 * MousePoint goes through its own Read and Write, and equality compares it by value.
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
  /// A mouse event over an RDI overlay, named by the overlay's Guid. The button state goes on the
  /// wire as its number.
  /// </summary>
  public sealed class RdiMouseEvent : IPrintable, IEquatable<RdiMouseEvent>
  {
    public Guid Guid {get; private set;}
    public MousePoint MouseLocation {get; private set;}
    public int Button {get; private set;}
    public RdiMouseButtonState ButtonState {get; private set;}
    public bool IsMove {get; private set;}

    public RdiMouseEvent(Guid guid, MousePoint mouseLocation, int button, RdiMouseButtonState buttonState, bool isMove)
    {
      // Only the location is checked, since it is the one reference field; the Guid and the enum
      // are value types.
      if (mouseLocation == null)
      {
        throw new System.ArgumentNullException("mouseLocation");
      }
      Guid = guid;
      MouseLocation = mouseLocation;
      Button = button;
      ButtonState = buttonState;
      IsMove = isMove;
    }

    public void Deconstruct(out Guid guid, out MousePoint mouseLocation, out int button, out RdiMouseButtonState buttonState, out bool isMove)
    {
      guid = Guid;
      mouseLocation = MouseLocation;
      button = Button;
      buttonState = ButtonState;
      isMove = IsMove;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((RdiMouseEvent) obj);
    }

    public bool Equals(RdiMouseEvent other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // Guid == compares by value, and the static Equals call delegates to MousePoint.Equals, so
      // separately built events with the same content compare equal.
      return Guid == other.Guid && Equals(MouseLocation, other.MouseLocation) && Button == other.Button && ButtonState == other.ButtonState && IsMove == other.IsMove;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + Guid.GetHashCode();
        hash = hash * 31 + MouseLocation.GetHashCode();
        hash = hash * 31 + Button.GetHashCode();
        // The enum enters the hash as its number: None 0, Pressed 1 or Released 2. So for the same
        // prefix hash p, the hash becomes p * 31 + 1 for Pressed and p * 31 + 2 for Released.
        hash = hash * 31 + (int) ButtonState;
        hash = hash * 31 + IsMove.GetHashCode();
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
      printer.Println("RdiMouseEvent (");
      using (printer.IndentCookie())
      {
        printer.Print("guid = "); Guid.PrintEx(printer); printer.Println();
        printer.Print("mouseLocation = "); MouseLocation.PrintEx(printer); printer.Println();
        printer.Print("button = "); Button.PrintEx(printer); printer.Println();
        printer.Print("buttonState = "); ButtonState.PrintEx(printer); printer.Println();
        printer.Print("isMove = "); IsMove.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<RdiMouseEvent> Read = (ctx, reader) =>
    {
      var guid = reader.ReadGuid();
      var mouseLocation = MousePoint.Read(ctx, reader);
      var button = reader.ReadInt();
      // The cast does not check the number, so a value outside None, Pressed and Released arrives
      // as an unnamed enum value rather than throwing here.
      var buttonState = (RdiMouseButtonState) reader.ReadInt();
      var isMove = reader.ReadBool();
      var res = new RdiMouseEvent(guid, mouseLocation, button, buttonState, isMove);
      return res;
    };

    public static CtxWriteDelegate<RdiMouseEvent> Write = (ctx, writer, value) =>
    {
      writer.Write(value.Guid);
      MousePoint.Write(ctx, writer, value.MouseLocation);
      writer.Write(value.Button);
      // The state is written as an int to match the ReadInt and cast in Read. Writing it any other
      // way would misalign the bool after it.
      writer.Write((int) value.ButtonState);
      writer.Write(value.IsMove);
    };
  }
}
