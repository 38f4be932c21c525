/*
 * Defines seven immutable message types that travel over the Rd serialization layer: a file
 * rename, an error with message and details, an editor-opened event, a line-height change, an
 * inlay coordinate triple, an element box with cursor data, and a large editor layout snapshot.
 * Every type follows one pattern: a constructor that rejects null reference fields, value equality
 * plus a matching 31-multiplier hash, static Read and Write delegates that encode fields in a
 * fixed order, and Print/ToString for diagnostics. A writer emits the fields in declaration order,
 * and the reader on the other side must consume them in exactly that order and rebuild the value
 * through the constructor. EditorInformationProvided reuses InlayCoordinate's delegates for its
 * array, so a change to that encoding changes both types on the wire.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Collections;
using JetBrains.Diagnostics;
using JetBrains.Lifetimes;
using JetBrains.Rd;
using JetBrains.Rd.Base;
using JetBrains.Rd.Impl;
using JetBrains.Rd.Util;
using JetBrains.Serialization;
using JetBrains.Util;
// ReSharper disable RedundantUsingDirective
using JetBrains.ProjectModel;
using JetBrains.ReSharper.Feature.Services.Protocol;
using ReSharperPlugin.NCrunchForRider.Rider.Model;
// ReSharper disable RedundantNameQualifier

// ReSharper disable InconsistentNaming
#pragma warning disable CS0109 // member does not hide an inherited member; new keyword is not required

namespace ReSharperPlugin.NCrunchForRider.Rider.Model {
	/// <summary>
	/// Carries an old and a new path for one rename. Both strings are required, and the instance
	/// cannot change after construction because the setters are private.
	/// </summary>
	public sealed class FileRenamedEvent : IPrintable, IEquatable<FileRenamedEvent>
	{
		public string OldPath {get; private set;}
		public string NewPath {get; private set;}
		
		/// <summary>
		/// Throws ArgumentNullException, naming the offending parameter, when either path is null.
		/// Empty strings pass, because only null is checked.
		/// </summary>
		public FileRenamedEvent(string oldPath, string newPath)
		{
			if (oldPath == null) throw new ArgumentNullException("oldPath");
			if (newPath == null) throw new ArgumentNullException("newPath");
			OldPath = oldPath;
			NewPath = newPath;
		}
		
		
		/// <summary>
		/// Lets callers unpack the event with tuple syntax, for example var (from, to) = evt, in
		/// the same order the constructor takes.
		/// </summary>
		public void Deconstruct(out string oldPath, out string newPath)
		{
			oldPath = OldPath;
			newPath = NewPath;
		}
		
		
		
		
		/// <summary>
		/// The GetType comparison rejects objects of any other class before the cast. Because the
		/// class is sealed, only another FileRenamedEvent reaches the typed overload.
		/// </summary>
		public override bool Equals(object obj)
		{
		    if (obj == null) return false;
		    if (ReferenceEquals(this, obj)) return true;
		    if (obj.GetType() != GetType()) return false;
		    return Equals((FileRenamedEvent) obj);
		}
		
		public bool Equals(FileRenamedEvent other) {
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// String == is ordinal, so two renames whose paths differ only in letter case or in
			// separator style count as different events.
			return OldPath == other.OldPath && NewPath == other.NewPath;
		}
		
		public override int GetHashCode()
		{
			// The unchecked block lets hash * 31 wrap around on overflow instead of throwing when
			// the project is built with overflow checking.
			unchecked
			{
				var hash = 0;
				hash = hash * 31 + OldPath.GetHashCode();
				hash = hash * 31 + NewPath.GetHashCode();
				return hash;
			}
		}
		
		/// <summary>
		/// Reads oldPath and then newPath, mirroring Write. If the order on one side is swapped,
		/// the two paths exchange roles silently, because both are strings. The value is built
		/// through the constructor, so its null checks also apply to decoded data.
		/// </summary>
		public static CtxReadDelegate<FileRenamedEvent> Read = (ctx, reader) => {
			var oldPath = reader.ReadString();
			var newPath = reader.ReadString();
			FileRenamedEvent res = new FileRenamedEvent(oldPath, newPath);
			return res;
		};
		
		/// <summary>
		/// Writes oldPath first and then newPath. Read depends on this exact order, so any new
		/// field must be added at the same position in both delegates.
		/// </summary>
		public static CtxWriteDelegate<FileRenamedEvent> Write = (ctx, writer, value) => {
			writer.Write(value.OldPath);
			writer.Write(value.NewPath);
		};
		
		
		
		/// <summary>
		/// Prints a header line, then one indented name = value line per field, then a closing
		/// parenthesis. The using block disposes the indent cookie, which restores the previous
		/// indentation even if printing a field throws.
		/// </summary>
		public void Print(PrettyPrinter printer)
		{
			printer.Println("FileRenamedEvent (");
			using (printer.IndentCookie()) {
				printer.Print("oldPath = "); OldPath.PrintEx(printer); printer.Println();
				printer.Print("newPath = "); NewPath.PrintEx(printer); printer.Println();
			}
			printer.Print(")");
		}
		
		/// <summary>
		/// Runs the same Print logic through a single-line printer, so log text and multi-line
		/// dumps always show the same fields.
		/// </summary>
		public override string ToString()
		{
			SingleLinePrettyPrinter printer = new SingleLinePrettyPrinter();
			Print(printer);
			return printer.ToString();
		}
	}
	
	
	/// <summary>
	/// Pairs a short message with a longer details string. Both are mandatory and cannot change
	/// once set.
	/// </summary>
	public sealed class IntelliJGlobalError : IPrintable, IEquatable<IntelliJGlobalError>
	{
		public string Message {get; private set;}
		public string Details {get; private set;}
		
		/// <summary>
		/// Only null is rejected, with the parameter name in the exception. An empty message or
		/// empty details are accepted as they are.
		/// </summary>
		public IntelliJGlobalError(string message, string details)
		{
			if (message == null) throw new ArgumentNullException("message");
			if (details == null) throw new ArgumentNullException("details");
			Message = message;
			Details = details;
		}
		
		
		public void Deconstruct(out string message, out string details)
		{
			message = Message;
			details = Details;
		}
		
		
		
		
		public override bool Equals(object obj)
		{
		    if (obj == null) return false;
		    if (ReferenceEquals(this, obj)) return true;
		    if (obj.GetType() != GetType()) return false;
		    return Equals((IntelliJGlobalError) obj);
		}
		
		public bool Equals(IntelliJGlobalError other) {
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Uses ordinal comparison of both strings. Two errors are equal only when their
			// message and their details both match exactly.
			return Message == other.Message && Details == other.Details;
		}
		
		public override int GetHashCode()
		{
			unchecked
			{
				var hash = 0;
				hash = hash * 31 + Message.GetHashCode();
				hash = hash * 31 + Details.GetHashCode();
				return hash;
			}
		}
		
		/// <summary>
		/// Reads message and then details, matching the order in Write. The constructor rethrows on
		/// null just as it does for directly built values.
		/// </summary>
		public static CtxReadDelegate<IntelliJGlobalError> Read = (ctx, reader) => {
			var message = reader.ReadString();
			var details = reader.ReadString();
			IntelliJGlobalError res = new IntelliJGlobalError(message, details);
			return res;
		};
		
		public static CtxWriteDelegate<IntelliJGlobalError> Write = (ctx, writer, value) => {
			writer.Write(value.Message);
			writer.Write(value.Details);
		};
		
		
		
		/// <summary>
		/// Prints the same header, indented fields and closing layout as the other types, so dumps
		/// of different types line up.
		/// </summary>
		public void Print(PrettyPrinter printer)
		{
			printer.Println("IntelliJGlobalError (");
			using (printer.IndentCookie()) {
				printer.Print("message = "); Message.PrintEx(printer); printer.Println();
				printer.Print("details = "); Details.PrintEx(printer); printer.Println();
			}
			printer.Print(")");
		}
		
		public override string ToString()
		{
			SingleLinePrettyPrinter printer = new SingleLinePrettyPrinter();
			Print(printer);
			return printer.ToString();
		}
	}
	
	
	/// <summary>
	/// Announces an editor together with its file path, its full text content, its line height and
	/// an identifying Guid.
	/// </summary>
	public sealed class EditorOpenedEvent : IPrintable, IEquatable<EditorOpenedEvent>
	{
		public string DocumentFilePath {get; private set;}
		public string Content {get; private set;}
		public double LineHeight {get; private set;}
		public Guid Guid {get; private set;}
		
		/// <summary>
		/// Only the two strings are null-checked, because double and Guid are value types.
		/// Guid.Empty and any line height, including zero or negative values, are accepted
		/// unchanged.
		/// </summary>
		public EditorOpenedEvent(string documentFilePath, string content, double lineHeight, Guid guid)
		{
			if (documentFilePath == null) throw new ArgumentNullException("documentFilePath");
			if (content == null) throw new ArgumentNullException("content");
			DocumentFilePath = documentFilePath;
			Content = content;
			LineHeight = lineHeight;
			Guid = guid;
		}
		
		
		public void Deconstruct(out string documentFilePath, out string content, out double lineHeight, out Guid guid)
		{
			documentFilePath = DocumentFilePath;
			content = Content;
			lineHeight = LineHeight;
			guid = Guid;
		}
		
		
		
		
		public override bool Equals(object obj)
		{
		    if (obj == null) return false;
		    if (ReferenceEquals(this, obj)) return true;
		    if (obj.GetType() != GetType()) return false;
		    return Equals((EditorOpenedEvent) obj);
		}
		
		public bool Equals(EditorOpenedEvent other) {
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Content takes part in equality, so two events for the same file and Guid still
			// differ when their text differs. Line height is compared with plain ==.
			return DocumentFilePath == other.DocumentFilePath && Content == other.Content && LineHeight == other.LineHeight && Guid == other.Guid;
		}
		
		/// <summary>
		/// The hash includes Content, so hashing an event costs time proportional to the document's
		/// length. Each field is folded in as hash * 31 + fieldHash, in declaration order.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hash = 0;
				hash = hash * 31 + DocumentFilePath.GetHashCode();
				hash = hash * 31 + Content.GetHashCode();
				hash = hash * 31 + LineHeight.GetHashCode();
				hash = hash * 31 + Guid.GetHashCode();
				return hash;
			}
		}
		
		/// <summary>
		/// Decodes string, string, double, then Guid. This must stay in step with Write, because
		/// the reader has no field tags to resync with.
		/// </summary>
		public static CtxReadDelegate<EditorOpenedEvent> Read = (ctx, reader) => {
			var documentFilePath = reader.ReadString();
			var content = reader.ReadString();
			var lineHeight = reader.ReadDouble();
			var guid = reader.ReadGuid();
			EditorOpenedEvent res = new EditorOpenedEvent(documentFilePath, content, lineHeight, guid);
			return res;
		};
		
		public static CtxWriteDelegate<EditorOpenedEvent> Write = (ctx, writer, value) => {
			writer.Write(value.DocumentFilePath);
			writer.Write(value.Content);
			writer.Write(value.LineHeight);
			writer.Write(value.Guid);
		};
		
		
		
		/// <summary>
		/// Prints the full Content, so the printed form of a large document is as long as the
		/// document itself.
		/// </summary>
		public void Print(PrettyPrinter printer)
		{
			printer.Println("EditorOpenedEvent (");
			using (printer.IndentCookie()) {
				printer.Print("documentFilePath = "); DocumentFilePath.PrintEx(printer); printer.Println();
				printer.Print("content = "); Content.PrintEx(printer); printer.Println();
				printer.Print("lineHeight = "); LineHeight.PrintEx(printer); printer.Println();
				printer.Print("guid = "); Guid.PrintEx(printer); printer.Println();
			}
			printer.Print(")");
		}
		
		public override string ToString()
		{
			SingleLinePrettyPrinter printer = new SingleLinePrettyPrinter();
			Print(printer);
			return printer.ToString();
		}
	}
	
	
	/// <summary>
	/// Reports a new line height for a document, identified by its path alone. It carries no editor
	/// Guid.
	/// </summary>
	public sealed class EditorLineHeightChangedEvent : IPrintable, IEquatable<EditorLineHeightChangedEvent>
	{
		public string DocumentFilePath {get; private set;}
		public double LineHeight {get; private set;}
		
		/// <summary>
		/// Only the path is checked for null. Any double value is stored as given.
		/// </summary>
		public EditorLineHeightChangedEvent(string documentFilePath, double lineHeight)
		{
			if (documentFilePath == null) throw new ArgumentNullException("documentFilePath");
			DocumentFilePath = documentFilePath;
			LineHeight = lineHeight;
		}
		
		
		public void Deconstruct(out string documentFilePath, out double lineHeight)
		{
			documentFilePath = DocumentFilePath;
			lineHeight = LineHeight;
		}
		
		
		
		
		public override bool Equals(object obj)
		{
		    if (obj == null) return false;
		    if (ReferenceEquals(this, obj)) return true;
		    if (obj.GetType() != GetType()) return false;
		    return Equals((EditorLineHeightChangedEvent) obj);
		}
		
		public bool Equals(EditorLineHeightChangedEvent other) {
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Equal when the path matches ordinally and the two line heights compare equal with
			// ==.
			return DocumentFilePath == other.DocumentFilePath && LineHeight == other.LineHeight;
		}
		
		public override int GetHashCode()
		{
			unchecked
			{
				var hash = 0;
				hash = hash * 31 + DocumentFilePath.GetHashCode();
				hash = hash * 31 + LineHeight.GetHashCode();
				return hash;
			}
		}
		
		/// <summary>
		/// Reads the path string and then the double, in the same order that Write emits them.
		/// </summary>
		public static CtxReadDelegate<EditorLineHeightChangedEvent> Read = (ctx, reader) => {
			var documentFilePath = reader.ReadString();
			var lineHeight = reader.ReadDouble();
			EditorLineHeightChangedEvent res = new EditorLineHeightChangedEvent(documentFilePath, lineHeight);
			return res;
		};
		
		public static CtxWriteDelegate<EditorLineHeightChangedEvent> Write = (ctx, writer, value) => {
			writer.Write(value.DocumentFilePath);
			writer.Write(value.LineHeight);
		};
		
		
		
		public void Print(PrettyPrinter printer)
		{
			printer.Println("EditorLineHeightChangedEvent (");
			using (printer.IndentCookie()) {
				printer.Print("documentFilePath = "); DocumentFilePath.PrintEx(printer); printer.Println();
				printer.Print("lineHeight = "); LineHeight.PrintEx(printer); printer.Println();
			}
			printer.Print(")");
		}
		
		public override string ToString()
		{
			SingleLinePrettyPrinter printer = new SingleLinePrettyPrinter();
			Print(printer);
			return printer.ToString();
		}
	}
	
	
	/// <summary>
	/// Holds three integers for one inlay. The constructor does not validate them, so zero and
	/// negative values are kept.
	/// </summary>
	public sealed class InlayCoordinate : IPrintable, IEquatable<InlayCoordinate>
	{
		public int Line {get; private set;}
		public int Column {get; private set;}
		public int Width {get; private set;}
		
		public InlayCoordinate(int line, int column, int width)
		{
			Line = line;
			Column = column;
			Width = width;
		}
		
		
		public void Deconstruct(out int line, out int column, out int width)
		{
			line = Line;
			column = Column;
			width = Width;
		}
		
		
		
		
		public override bool Equals(object obj)
		{
		    if (obj == null) return false;
		    if (ReferenceEquals(this, obj)) return true;
		    if (obj.GetType() != GetType()) return false;
		    return Equals((InlayCoordinate) obj);
		}
		
		public bool Equals(InlayCoordinate other) {
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			return Line == other.Line && Column == other.Column && Width == other.Width;
		}
		
		public override int GetHashCode()
		{
			unchecked
			{
				var hash = 0;
				hash = hash * 31 + Line;
				hash = hash * 31 + Column;
				hash = hash * 31 + Width;
				return hash;
			}
		}
		
		/// <summary>
		/// Reads three ints in the order line, column, width. EditorInformationProvided uses this
		/// delegate to decode each element of its inlay array.
		/// </summary>
		public static CtxReadDelegate<InlayCoordinate> Read = (ctx, reader) => {
			var line = reader.ReadInt();
			var column = reader.ReadInt();
			var width = reader.ReadInt();
			InlayCoordinate res = new InlayCoordinate(line, column, width);
			return res;
		};
		
		public static CtxWriteDelegate<InlayCoordinate> Write = (ctx, writer, value) => {
			writer.Write(value.Line);
			writer.Write(value.Column);
			writer.Write(value.Width);
		};
		
		
		
		public void Print(PrettyPrinter printer)
		{
			printer.Println("InlayCoordinate (");
			using (printer.IndentCookie()) {
				printer.Print("line = "); Line.PrintEx(printer); printer.Println();
				printer.Print("column = "); Column.PrintEx(printer); printer.Println();
				printer.Print("width = "); Width.PrintEx(printer); printer.Println();
			}
			printer.Print(")");
		}
		
		public override string ToString()
		{
			SingleLinePrettyPrinter printer = new SingleLinePrettyPrinter();
			Print(printer);
			return printer.ToString();
		}
	}
	
	
	/// <summary>
	/// Describes a rectangle given by position and size in doubles, a flag for mouse capture, and
	/// the cursor shape to use.
	/// </summary>
	public sealed class ElementInfo : IPrintable, IEquatable<ElementInfo>
	{
		public double X {get; private set;}
		public double Y {get; private set;}
		public double Width {get; private set;}
		public double Height {get; private set;}
		public bool ShouldCaptureMouse {get; private set;}
		public MouseCursorType Cursor {get; private set;}
		
		/// <summary>
		/// No argument is checked, because every parameter is a value type. Sizes may be zero or
		/// negative.
		/// </summary>
		public ElementInfo(double x, double y, double width, double height, bool shouldCaptureMouse, MouseCursorType cursor)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
			ShouldCaptureMouse = shouldCaptureMouse;
			Cursor = cursor;
		}
		
		
		public void Deconstruct(out double x, out double y, out double width, out double height, out bool shouldCaptureMouse, out MouseCursorType cursor)
		{
			x = X;
			y = Y;
			width = Width;
			height = Height;
			shouldCaptureMouse = ShouldCaptureMouse;
			cursor = Cursor;
		}
		
		
		
		
		public override bool Equals(object obj)
		{
		    if (obj == null) return false;
		    if (ReferenceEquals(this, obj)) return true;
		    if (obj.GetType() != GetType()) return false;
		    return Equals((ElementInfo) obj);
		}
		
		public bool Equals(ElementInfo other) {
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			return X == other.X && Y == other.Y && Width == other.Width && Height == other.Height && ShouldCaptureMouse == other.ShouldCaptureMouse && Cursor == other.Cursor;
		}
		
		public override int GetHashCode()
		{
			unchecked
			{
				var hash = 0;
				hash = hash * 31 + X.GetHashCode();
				hash = hash * 31 + Y.GetHashCode();
				hash = hash * 31 + Width.GetHashCode();
				hash = hash * 31 + Height.GetHashCode();
				hash = hash * 31 + ShouldCaptureMouse.GetHashCode();
				// The enum is added to the hash as its underlying int value, so each cursor kind
				// contributes its numeric value.
				hash = hash * 31 + (int) Cursor;
				return hash;
			}
		}
		
		public static CtxReadDelegate<ElementInfo> Read = (ctx, reader) => {
			var x = reader.ReadDouble();
			var y = reader.ReadDouble();
			var width = reader.ReadDouble();
			var height = reader.ReadDouble();
			var shouldCaptureMouse = reader.ReadBool();
			// The int is cast to MouseCursorType without any range check. C# allows an enum to
			// hold values that no member defines, so an unknown number from the peer passes
			// through unchanged.
			var cursor = (MouseCursorType) reader.ReadInt();
			ElementInfo res = new ElementInfo(x, y, width, height, shouldCaptureMouse, cursor);
			return res;
		};
		
		public static CtxWriteDelegate<ElementInfo> Write = (ctx, writer, value) => {
			writer.Write(value.X);
			writer.Write(value.Y);
			writer.Write(value.Width);
			writer.Write(value.Height);
			writer.Write(value.ShouldCaptureMouse);
			// The cursor is sent as its numeric value. Renumbering MouseCursorType members would
			// change what both sides read, even when the member names stay the same.
			writer.Write((int)value.Cursor);
		};
		
		
		
		public void Print(PrettyPrinter printer)
		{
			printer.Println("ElementInfo (");
			using (printer.IndentCookie()) {
				printer.Print("x = "); X.PrintEx(printer); printer.Println();
				printer.Print("y = "); Y.PrintEx(printer); printer.Println();
				printer.Print("width = "); Width.PrintEx(printer); printer.Println();
				printer.Print("height = "); Height.PrintEx(printer); printer.Println();
				printer.Print("shouldCaptureMouse = "); ShouldCaptureMouse.PrintEx(printer); printer.Println();
				printer.Print("cursor = "); Cursor.PrintEx(printer); printer.Println();
			}
			printer.Print(")");
		}
		
		public override string ToString()
		{
			SingleLinePrettyPrinter printer = new SingleLinePrettyPrinter();
			Print(printer);
			return printer.ToString();
		}
	}
	
	
	/// <summary>
	/// Snapshot of an editor's layout: font metrics, viewport size, background color, text and
	/// inlay positions, offsets, tab size, window handle, scale and scroll position, keyed by
	/// EditorGuid.
	/// </summary>
	public sealed class EditorInformationProvided : IPrintable, IEquatable<EditorInformationProvided>
	{
		public Guid EditorGuid {get; private set;}
		public string Font {get; private set;}
		public double FontSize {get; private set;}
		public double CharWidth {get; private set;}
		public double LineHeight {get; private set;}
		public double ViewPortWidth {get; private set;}
		public double ViewPortHeight {get; private set;}
		public int BackgroundColor {get; private set;}
		/// <summary>
		/// Holds the same array instance the caller passed in. Changing that array afterwards
		/// changes this snapshot, its equality and its hash.
		/// </summary>
		public double[] TextCoordinates {get; private set;}
		public int XOffset {get; private set;}
		public int YOffset {get; private set;}
		public int TabSize {get; private set;}
		public long EditorWindowHandle {get; private set;}
		public double ScalingFactor {get; private set;}
		public int ScrollPosition {get; private set;}
		/// <summary>
		/// Held by reference like TextCoordinates. An empty array is valid, but a null array is
		/// rejected by the constructor.
		/// </summary>
		public InlayCoordinate[] InlayCoordinates {get; private set;}
		
		/// <summary>
		/// Only font and the two arrays are null-checked. Every other parameter is a value type and
		/// is stored exactly as given.
		/// </summary>
		public EditorInformationProvided(Guid editorGuid, string font, double fontSize, double charWidth, double lineHeight, double viewPortWidth, double viewPortHeight, int backgroundColor, double[] textCoordinates, int xOffset, int yOffset, int tabSize, long editorWindowHandle, double scalingFactor, int scrollPosition, InlayCoordinate[] inlayCoordinates)
		{
			if (font == null) throw new ArgumentNullException("font");
			if (textCoordinates == null) throw new ArgumentNullException("textCoordinates");
			if (inlayCoordinates == null) throw new ArgumentNullException("inlayCoordinates");
			EditorGuid = editorGuid;
			Font = font;
			FontSize = fontSize;
			CharWidth = charWidth;
			LineHeight = lineHeight;
			ViewPortWidth = viewPortWidth;
			ViewPortHeight = viewPortHeight;
			BackgroundColor = backgroundColor;
			TextCoordinates = textCoordinates;
			XOffset = xOffset;
			YOffset = yOffset;
			TabSize = tabSize;
			EditorWindowHandle = editorWindowHandle;
			ScalingFactor = scalingFactor;
			ScrollPosition = scrollPosition;
			InlayCoordinates = inlayCoordinates;
		}
		
		
		public void Deconstruct(out Guid editorGuid, out string font, out double fontSize, out double charWidth, out double lineHeight, out double viewPortWidth, out double viewPortHeight, out int backgroundColor, out double[] textCoordinates, out int xOffset, out int yOffset, out int tabSize, out long editorWindowHandle, out double scalingFactor, out int scrollPosition, out InlayCoordinate[] inlayCoordinates)
		{
			editorGuid = EditorGuid;
			font = Font;
			fontSize = FontSize;
			charWidth = CharWidth;
			lineHeight = LineHeight;
			viewPortWidth = ViewPortWidth;
			viewPortHeight = ViewPortHeight;
			backgroundColor = BackgroundColor;
			textCoordinates = TextCoordinates;
			xOffset = XOffset;
			yOffset = YOffset;
			tabSize = TabSize;
			editorWindowHandle = EditorWindowHandle;
			scalingFactor = ScalingFactor;
			scrollPosition = ScrollPosition;
			inlayCoordinates = InlayCoordinates;
		}
		
		
		
		
		public override bool Equals(object obj)
		{
		    if (obj == null) return false;
		    if (ReferenceEquals(this, obj)) return true;
		    if (obj.GetType() != GetType()) return false;
		    return Equals((EditorInformationProvided) obj);
		}
		
		public bool Equals(EditorInformationProvided other) {
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Both arrays are compared element by element through spans, so two snapshots with
			// distinct but equal-content arrays are equal. InlayCoordinate elements are compared
			// with their own IEquatable Equals.
			return EditorGuid == other.EditorGuid && Font == other.Font && FontSize == other.FontSize && CharWidth == other.CharWidth && LineHeight == other.LineHeight && ViewPortWidth == other.ViewPortWidth && ViewPortHeight == other.ViewPortHeight && BackgroundColor == other.BackgroundColor && TextCoordinates.AsSpan().SequenceEqual(other.TextCoordinates) && XOffset == other.XOffset && YOffset == other.YOffset && TabSize == other.TabSize && EditorWindowHandle == other.EditorWindowHandle && ScalingFactor == other.ScalingFactor && ScrollPosition == other.ScrollPosition && InlayCoordinates.AsSpan().SequenceEqual(other.InlayCoordinates);
		}
		
		public override int GetHashCode()
		{
			unchecked
			{
				var hash = 0;
				hash = hash * 31 + EditorGuid.GetHashCode();
				hash = hash * 31 + Font.GetHashCode();
				hash = hash * 31 + FontSize.GetHashCode();
				hash = hash * 31 + CharWidth.GetHashCode();
				hash = hash * 31 + LineHeight.GetHashCode();
				hash = hash * 31 + ViewPortWidth.GetHashCode();
				hash = hash * 31 + ViewPortHeight.GetHashCode();
				hash = hash * 31 + BackgroundColor;
				// Hashes the array's contents rather than its reference, so the hash stays
				// consistent with the element-wise comparison in Equals.
				hash = hash * 31 + TextCoordinates.ContentHashCode();
				hash = hash * 31 + XOffset;
				hash = hash * 31 + YOffset;
				hash = hash * 31 + TabSize;
				hash = hash * 31 + EditorWindowHandle.GetHashCode();
				hash = hash * 31 + ScalingFactor.GetHashCode();
				hash = hash * 31 + ScrollPosition;
				hash = hash * 31 + InlayCoordinates.ContentHashCode();
				return hash;
			}
		}
		/// <summary>
		/// SerializersEx.Array wraps the element delegates that exist at type initialization.
		/// Assigning a new InlayCoordinate.Read later does not change these array codecs, because
		/// the delegate object was captured when this field was set.
		/// </summary>
		public static CtxReadDelegate<InlayCoordinate[]> ReadInlayCoordinateArray = SerializersEx.Array(InlayCoordinate.Read);
		public static CtxWriteDelegate<InlayCoordinate[]> WriteInlayCoordinateArray = SerializersEx.Array(InlayCoordinate.Write);
		
		/// <summary>
		/// Decodes sixteen fields in the exact sequence that Write emits them. Both arrays are read
		/// through helpers that handle their own length, so no count field appears here.
		/// </summary>
		public static CtxReadDelegate<EditorInformationProvided> Read = (ctx, reader) => {
			var editorGuid = reader.ReadGuid();
			var font = reader.ReadString();
			var fontSize = reader.ReadDouble();
			var charWidth = reader.ReadDouble();
			var lineHeight = reader.ReadDouble();
			var viewPortWidth = reader.ReadDouble();
			var viewPortHeight = reader.ReadDouble();
			var backgroundColor = reader.ReadInt();
			// The double array is decoded by the shared Serializers helper, which is paired with
			// WriteDoubleArray in Write.
			var textCoordinates = Serializers.ReadDoubleArray(ctx, reader);
			var xOffset = reader.ReadInt();
			var yOffset = reader.ReadInt();
			var tabSize = reader.ReadInt();
			var editorWindowHandle = reader.ReadLong();
			var scalingFactor = reader.ReadDouble();
			var scrollPosition = reader.ReadInt();
			// Decodes the inlay array through the delegate built from InlayCoordinate.Read, with
			// each element taking three ints.
			var inlayCoordinates = ReadInlayCoordinateArray(ctx, reader);
			EditorInformationProvided res = new EditorInformationProvided(editorGuid, font, fontSize, charWidth, lineHeight, viewPortWidth, viewPortHeight, backgroundColor, textCoordinates, xOffset, yOffset, tabSize, editorWindowHandle, scalingFactor, scrollPosition, inlayCoordinates);
			return res;
		};
		
		/// <summary>
		/// Mirrors Read field by field. A field inserted here without the same change in Read
		/// shifts every later value that the peer decodes.
		/// </summary>
		public static CtxWriteDelegate<EditorInformationProvided> Write = (ctx, writer, value) => {
			writer.Write(value.EditorGuid);
			writer.Write(value.Font);
			writer.Write(value.FontSize);
			writer.Write(value.CharWidth);
			writer.Write(value.LineHeight);
			writer.Write(value.ViewPortWidth);
			writer.Write(value.ViewPortHeight);
			writer.Write(value.BackgroundColor);
			Serializers.WriteDoubleArray(ctx, writer, value.TextCoordinates);
			writer.Write(value.XOffset);
			writer.Write(value.YOffset);
			writer.Write(value.TabSize);
			writer.Write(value.EditorWindowHandle);
			writer.Write(value.ScalingFactor);
			writer.Write(value.ScrollPosition);
			WriteInlayCoordinateArray(ctx, writer, value.InlayCoordinates);
		};
		
		
		
		/// <summary>
		/// Arrays are printed through PrintEx like scalar fields, so their elements show up in the
		/// dump, including every text coordinate.
		/// </summary>
		public void Print(PrettyPrinter printer)
		{
			printer.Println("EditorInformationProvided (");
			using (printer.IndentCookie()) {
				printer.Print("editorGuid = "); EditorGuid.PrintEx(printer); printer.Println();
				printer.Print("font = "); Font.PrintEx(printer); printer.Println();
				printer.Print("fontSize = "); FontSize.PrintEx(printer); printer.Println();
				printer.Print("charWidth = "); CharWidth.PrintEx(printer); printer.Println();
				printer.Print("lineHeight = "); LineHeight.PrintEx(printer); printer.Println();
				printer.Print("viewPortWidth = "); ViewPortWidth.PrintEx(printer); printer.Println();
				printer.Print("viewPortHeight = "); ViewPortHeight.PrintEx(printer); printer.Println();
				printer.Print("backgroundColor = "); BackgroundColor.PrintEx(printer); printer.Println();
				printer.Print("textCoordinates = "); TextCoordinates.PrintEx(printer); printer.Println();
				printer.Print("xOffset = "); XOffset.PrintEx(printer); printer.Println();
				printer.Print("yOffset = "); YOffset.PrintEx(printer); printer.Println();
				printer.Print("tabSize = "); TabSize.PrintEx(printer); printer.Println();
				printer.Print("editorWindowHandle = "); EditorWindowHandle.PrintEx(printer); printer.Println();
				printer.Print("scalingFactor = "); ScalingFactor.PrintEx(printer); printer.Println();
				printer.Print("scrollPosition = "); ScrollPosition.PrintEx(printer); printer.Println();
				printer.Print("inlayCoordinates = "); InlayCoordinates.PrintEx(printer); printer.Println();
			}
			printer.Print(")");
		}
		
		/// <summary>
		/// Produces the one-line form through the same Print logic, so a snapshot with large arrays
		/// gives a long string.
		/// </summary>
		public override string ToString()
		{
			SingleLinePrettyPrinter printer = new SingleLinePrettyPrinter();
			Print(printer);
			return printer.ToString();
		}
	}
}
