// Stand-in for the IDE's protocol solution: one end of the in-memory protocol that joins the
// backend to the front end, and the root model whose serializers the plugin's model registers.
using System;
using System.Collections.Generic;
using JetBrains.Collections.Viewable;
using JetBrains.Rd;
using JetBrains.Rd.Base;
using JetBrains.Rd.Impl;

namespace JetBrains.Rider.Model
{
    public class Solution
    {
        private readonly Dictionary<string, RdExtBase> _extensions = new Dictionary<string, RdExtBase>();
        private readonly Serializers _serializers = new Serializers();
        private readonly object _lock;
        private Solution _peer;

        private Solution(object sharedLock)
        {
            _lock = sharedLock;
        }

        /// <summary>
        /// The two ends of one protocol: the backend's and the front end's.
        /// </summary>
        public static (Solution backend, Solution frontend) CreateConnectedEnds()
        {
            var sharedLock = new object();
            var backend = new Solution(sharedLock);
            var frontend = new Solution(sharedLock);
            backend._peer = frontend;
            frontend._peer = backend;
            return (backend, frontend);
        }

        /// <summary>
        /// The factory runs only for the first request of a name; the new extension is joined with
        /// the other end's extension of that name, if there is one yet.
        /// </summary>
        public T GetOrCreateExtension<T>(string name, Func<T> create) where T : RdExtBase
        {
            lock (_lock)
            {
                if (_extensions.TryGetValue(name, out var existing))
                    return (T) existing;
                var extension = create();
                _extensions.Add(name, extension);
                _peer._extensions.TryGetValue(name, out var peerExtension);
                extension.Bind(_serializers, peerExtension);
                return extension;
            }
        }

        /// <summary>
        /// A signal of an extension on this end by its key, for the side that has no method or
        /// property of its own for it, as the IDE's model of the same definition has.
        /// </summary>
        public ISignal<T> GetSignal<T>(string extensionName, string key)
        {
            lock (_lock)
                return (ISignal<T>) _extensions[extensionName].BindableChildren.Find(c => c.Key == key).Value;
        }
    }

    public static class IdeRoot
    {
        /// <summary>
        /// The IDE's own model types are not part of this stand-in, so there is nothing to add.
        /// </summary>
        public static void RegisterDeclaredTypesSerializers(ISerializers serializers)
        {
        }
    }
}
