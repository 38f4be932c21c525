// Stand-in for the rd protocol library's serialization: the delegate types that the model's Read
// and Write use, the built-in Read/Write pairs that the model names, and the array helper.
using System;
using System.Collections.Generic;
using JetBrains.Core;
using JetBrains.Serialization;

namespace JetBrains.Rd
{
    /// <summary>
    /// Handed to every Read and Write delegate; the model's delegates take it only to pass it on.
    /// </summary>
    public readonly struct SerializationCtx
    {
    }

    public delegate T CtxReadDelegate<out T>(SerializationCtx ctx, UnsafeReader reader);

    public delegate void CtxWriteDelegate<in T>(SerializationCtx ctx, UnsafeWriter writer, T value);

    public interface ISerializers
    {
        void RegisterToplevelOnce(Type type, Action<ISerializers> register);
    }
}

namespace JetBrains.Rd.Impl
{
    /// <summary>
    /// One protocol end's serializer registry, and the Read/Write pairs of the built-in types.
    /// </summary>
    public class Serializers : ISerializers
    {
        private readonly HashSet<Type> _registered = new HashSet<Type>();

        public void RegisterToplevelOnce(Type type, Action<ISerializers> register)
        {
            lock (_registered)
            {
                if (!_registered.Add(type))
                    return;
            }
            register(this);
        }

        public static string ReadString(SerializationCtx ctx, UnsafeReader reader) => reader.ReadString();
        public static void WriteString(SerializationCtx ctx, UnsafeWriter writer, string value) => writer.Write(value);
        public static Unit ReadVoid(SerializationCtx ctx, UnsafeReader reader) => Unit.Instance;
        public static void WriteVoid(SerializationCtx ctx, UnsafeWriter writer, Unit value) { }
        public static Guid ReadGuid(SerializationCtx ctx, UnsafeReader reader) => reader.ReadGuid();
        public static void WriteGuid(SerializationCtx ctx, UnsafeWriter writer, Guid value) => writer.Write(value);
        public static int ReadInt(SerializationCtx ctx, UnsafeReader reader) => reader.ReadInt();
        public static void WriteInt(SerializationCtx ctx, UnsafeWriter writer, int value) => writer.Write(value);
        public static long ReadLong(SerializationCtx ctx, UnsafeReader reader) => reader.ReadLong();
        public static void WriteLong(SerializationCtx ctx, UnsafeWriter writer, long value) => writer.Write(value);
        public static double[] ReadDoubleArray(SerializationCtx ctx, UnsafeReader reader) => ReadDoubles(ctx, reader);
        public static void WriteDoubleArray(SerializationCtx ctx, UnsafeWriter writer, double[] value) => WriteDoubles(ctx, writer, value);

        private static readonly CtxReadDelegate<double[]> ReadDoubles = SerializersEx.Array<double>((_, r) => r.ReadDouble());
        private static readonly CtxWriteDelegate<double[]> WriteDoubles = SerializersEx.Array<double>((_, w, v) => w.Write(v));
    }

    public static class SerializersEx
    {
        /// <summary>
        /// An array goes as its length, -1 for null, then each element.
        /// </summary>
        public static CtxReadDelegate<T[]> Array<T>(CtxReadDelegate<T> readItem)
        {
            return (ctx, reader) =>
            {
                var length = reader.ReadInt();
                if (length < 0)
                    return null;
                var result = new T[length];
                for (var i = 0; i < length; i++)
                    result[i] = readItem(ctx, reader);
                return result;
            };
        }

        public static CtxWriteDelegate<T[]> Array<T>(CtxWriteDelegate<T> writeItem)
        {
            return (ctx, writer, value) =>
            {
                if (value == null)
                {
                    writer.Write(-1);
                    return;
                }
                writer.Write(value.Length);
                foreach (var item in value)
                    writeItem(ctx, writer, item);
            };
        }
    }
}
