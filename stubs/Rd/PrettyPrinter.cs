// Stand-in for the rd protocol library's printing: what the model's Print and ToString call.
using System;
using System.Collections;
using System.Text;

namespace JetBrains.Rd.Util
{
    public interface IPrintable
    {
        void Print(PrettyPrinter printer);
    }

    /// <summary>
    /// Collects text, starting each new line at the current indent.
    /// </summary>
    public class PrettyPrinter
    {
        private readonly StringBuilder _text = new StringBuilder();
        private int _indent;
        private bool _atLineStart = true;

        public void Print(string text)
        {
            if (_atLineStart)
            {
                _text.Append(' ', _indent * 2);
                _atLineStart = false;
            }
            _text.Append(text);
        }

        public void Println(string text = "")
        {
            Print(text);
            _text.Append(LineBreak);
            _atLineStart = true;
        }

        protected virtual string LineBreak => Environment.NewLine;

        protected virtual int IndentStep => 1;

        public IDisposable IndentCookie()
        {
            _indent += IndentStep;
            return new Cookie(() => _indent -= IndentStep);
        }

        public override string ToString() => _text.ToString();

        private sealed class Cookie : IDisposable
        {
            private Action _onDispose;

            public Cookie(Action onDispose)
            {
                _onDispose = onDispose;
            }

            public void Dispose()
            {
                _onDispose?.Invoke();
                _onDispose = null;
            }
        }
    }

    /// <summary>
    /// Prints everything on one line: line breaks become spaces and nothing is indented.
    /// </summary>
    public class SingleLinePrettyPrinter : PrettyPrinter
    {
        protected override string LineBreak => " ";

        protected override int IndentStep => 0;
    }

    public static class PrintableEx
    {
        public static void PrintEx<T>(this T value, PrettyPrinter printer)
        {
            switch (value)
            {
                case null:
                    printer.Print("<null>");
                    break;
                case IPrintable printable:
                    printable.Print(printer);
                    break;
                case string text:
                    printer.Print("\"" + text + "\"");
                    break;
                case IEnumerable items:
                    printer.Print("[");
                    var first = true;
                    foreach (var item in items)
                    {
                        if (!first)
                            printer.Print(", ");
                        item.PrintEx(printer);
                        first = false;
                    }
                    printer.Print("]");
                    break;
                default:
                    printer.Print(value.ToString());
                    break;
            }
        }
    }
}
