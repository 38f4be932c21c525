// Stand-in for the rd protocol library's signals and extensions. Two protocol ends are joined in
// memory: an extension pairs with the one of the same name on the other end, and each signal with
// the other's signal of the same key, so values cross through the signals' Write and Read.
using System;
using System.Collections.Generic;
using JetBrains.Collections.Viewable;
using JetBrains.Lifetimes;
using JetBrains.Rd.Impl;
using JetBrains.Rd.Util;
using JetBrains.Serialization;

namespace JetBrains.Rd.Base
{
    public abstract class RdExtBase : IPrintable
    {
        protected internal readonly List<KeyValuePair<string, object>> BindableChildren = new List<KeyValuePair<string, object>>();

        protected abstract long SerializationHash { get; }

        protected abstract Action<ISerializers> Register { get; }

        public abstract void Print(PrettyPrinter printer);

        /// <summary>
        /// Registers the extension's serializers with its end, then joins each signal with the
        /// signal of the same key in the other end's extension. Both must come from one model.
        /// </summary>
        internal void Bind(Serializers serializers, RdExtBase peer)
        {
            Register(serializers);
            if (peer == null)
                return;
            if (peer.SerializationHash != SerializationHash)
                throw new InvalidOperationException($"{GetType().Name} and {peer.GetType().Name} come from different models");
            foreach (var child in BindableChildren)
            {
                var peerChild = peer.BindableChildren.Find(c => c.Key == child.Key).Value;
                if (child.Value is IRdWireSignal signal && peerChild is IRdWireSignal peerSignal)
                {
                    signal.Peer = peerSignal;
                    peerSignal.Peer = signal;
                }
            }
        }
    }
}

namespace JetBrains.Rd.Impl
{
    internal interface IRdWireSignal
    {
        IRdWireSignal Peer { get; set; }

        void Receive(byte[] data);
    }

    public class RdSignal<T> : ISignal<T>, IRdWireSignal
    {
        private readonly Signal<T> _handlers = new Signal<T>();
        private readonly CtxReadDelegate<T> _read;
        private readonly CtxWriteDelegate<T> _write;

        public RdSignal(CtxReadDelegate<T> read, CtxWriteDelegate<T> write)
        {
            _read = read;
            _write = write;
        }

        /// <summary>
        /// Allows firing from any thread. Handlers run on the firing thread either way.
        /// </summary>
        public bool Async { get; set; }

        public IScheduler Scheduler { get; set; } = SynchronousScheduler.Instance;

        IRdWireSignal IRdWireSignal.Peer { get; set; }

        public void Advise(Lifetime lifetime, Action<T> handler) => _handlers.Advise(lifetime, handler);

        /// <summary>
        /// Handlers on this end run first; then the value is written and the paired signal reads
        /// it back. Nothing is kept when no signal is paired yet.
        /// </summary>
        public void Fire(T value)
        {
            _handlers.Fire(value);
            var peer = ((IRdWireSignal) this).Peer;
            if (peer == null)
                return;
            byte[] data;
            using (var cookie = UnsafeWriter.NewThreadLocalWriter())
            {
                _write(default, cookie.Writer, value);
                data = cookie.CloneData();
            }
            peer.Receive(data);
        }

        void IRdWireSignal.Receive(byte[] data)
        {
            var value = default(T);
            UnsafeReader.With(data, reader => value = _read(default, reader));
            _handlers.Fire(value);
        }

        public override string ToString() => $"RdSignal<{typeof(T).Name}>";
    }
}
