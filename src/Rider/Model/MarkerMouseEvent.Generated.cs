/*
 * Describes a mouse event on a margin marker as an immutable value: the document and line, a long
 * handle, two MousePoint positions and a button number. Read and Write lay it out as string, int,
 * long, two MousePoints and an int. Each point goes through MousePoint's own Read and Write, so
 * the nested layout is defined in one place. Equality compares every field, using MousePoint's
 * value equality for the points, and GetHashCode folds the same fields in the same order.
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
  /// A mouse event over an NCrunch marker in the editor's margin. The location is written with
  /// MousePoint.Write, so both ends must agree on that type too.
  /// </summary>
  public sealed class MarkerMouseEvent : IPrintable, IEquatable<MarkerMouseEvent>
  {
    public string DocumentFilePath {get; private set;}
    public int Line {get; private set;}
    public long Handle {get; private set;}
    public MousePoint LocationOnScreen {get; private set;}
    public MousePoint LocationOnMarker {get; private set;}
    public int Button {get; private set;}

    public MarkerMouseEvent(string documentFilePath, int line, long handle, MousePoint locationOnScreen, MousePoint locationOnMarker, int button)
    {
      // The three reference fields are checked so that GetHashCode and Print can call into them
      // unchecked. DocumentFilePath, LocationOnScreen and LocationOnMarker are never null
      // afterwards.
      if (documentFilePath == null)
      {
        throw new System.ArgumentNullException("documentFilePath");
      }
      if (locationOnScreen == null)
      {
        throw new System.ArgumentNullException("locationOnScreen");
      }
      if (locationOnMarker == null)
      {
        throw new System.ArgumentNullException("locationOnMarker");
      }
      DocumentFilePath = documentFilePath;
      Line = line;
      Handle = handle;
      LocationOnScreen = locationOnScreen;
      LocationOnMarker = locationOnMarker;
      Button = button;
    }

    public void Deconstruct(out string documentFilePath, out int line, out long handle, out MousePoint locationOnScreen, out MousePoint locationOnMarker, out int button)
    {
      documentFilePath = DocumentFilePath;
      line = Line;
      handle = Handle;
      locationOnScreen = LocationOnScreen;
      locationOnMarker = LocationOnMarker;
      button = Button;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((MarkerMouseEvent) obj);
    }

    public bool Equals(MarkerMouseEvent other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      
      // object.Equals on the points falls through to MousePoint.Equals, so two events holding
      // separate but equal points, say (10, 20) and (10, 20), still compare equal.
      return DocumentFilePath == other.DocumentFilePath && Line == other.Line && Handle == other.Handle && Equals(LocationOnScreen, other.LocationOnScreen) && Equals(LocationOnMarker, other.LocationOnMarker) && Button == other.Button;
    }

    public override int GetHashCode()
    {
      unchecked
      {
        var hash = 0;
        hash = hash * 31 + DocumentFilePath.GetHashCode();
        hash = hash * 31 + Line.GetHashCode();
        // Handle contributes Int64.GetHashCode, which mixes both halves of the 64-bit value, so a
        // handle above int.MaxValue still affects the result.
        hash = hash * 31 + Handle.GetHashCode();
        hash = hash * 31 + LocationOnScreen.GetHashCode();
        hash = hash * 31 + LocationOnMarker.GetHashCode();
        hash = hash * 31 + Button.GetHashCode();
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
      printer.Println("MarkerMouseEvent (");
      using (printer.IndentCookie())
      {
        printer.Print("documentFilePath = "); DocumentFilePath.PrintEx(printer); printer.Println();
        printer.Print("line = "); Line.PrintEx(printer); printer.Println();
        printer.Print("handle = "); Handle.PrintEx(printer); printer.Println();
        printer.Print("locationOnScreen = "); LocationOnScreen.PrintEx(printer); printer.Println();
        printer.Print("locationOnMarker = "); LocationOnMarker.PrintEx(printer); printer.Println();
        printer.Print("button = "); Button.PrintEx(printer); printer.Println();
      }
      printer.Print(")");
    }

    public static CtxReadDelegate<MarkerMouseEvent> Read = (ctx, reader) =>
    {
      var documentFilePath = reader.ReadString();
      var line = reader.ReadInt();
      // The handle is a long on the wire. Reading it as an int here would misalign both
      // MousePoints and the button that follow.
      var handle = reader.ReadLong();
      // Screen location comes before marker location, matching Write. Swapping the two calls would
      // not throw, but would silently exchange the points.
      var locationOnScreen = MousePoint.Read(ctx, reader);
      var locationOnMarker = MousePoint.Read(ctx, reader);
      var button = reader.ReadInt();
      var res = new MarkerMouseEvent(documentFilePath, line, handle, locationOnScreen, locationOnMarker, button);
      return res;
    };

    public static CtxWriteDelegate<MarkerMouseEvent> Write = (ctx, writer, value) =>
    {
      writer.Write(value.DocumentFilePath);
      writer.Write(value.Line);
      writer.Write(value.Handle);
      MousePoint.Write(ctx, writer, value.LocationOnScreen);
      MousePoint.Write(ctx, writer, value.LocationOnMarker);
      writer.Write(value.Button);
    };
  }
}
