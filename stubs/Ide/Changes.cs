// Stand-in for the IDE host's change manager: the host reports a change of a provider, and every
// listener of Changed gets it in a change map.
using System.Collections.Generic;
using JetBrains.Collections.Viewable;

namespace JetBrains.Application.changes
{
    public interface IChangeProvider
    {
    }

    public class ChangeMap
    {
        private readonly Dictionary<IChangeProvider, object> _changes = new Dictionary<IChangeProvider, object>();

        public ChangeMap(IChangeProvider provider, object change)
        {
            _changes.Add(provider, change);
        }

        /// <summary>The provider's change, or null when it has none of that type.</summary>
        public T GetChange<T>(IChangeProvider provider) where T : class
        {
            return _changes.TryGetValue(provider, out var change) ? change as T : null;
        }
    }

    public class ChangeEventArgs
    {
        public ChangeEventArgs(ChangeMap changeMap)
        {
            ChangeMap = changeMap;
        }

        public ChangeMap ChangeMap { get; }
    }

    public class ChangeManager
    {
        private readonly Signal<ChangeEventArgs> _changed = new Signal<ChangeEventArgs>();

        public ISource<ChangeEventArgs> Changed => _changed;

        public void ReportChange(IChangeProvider provider, object change)
        {
            _changed.Fire(new ChangeEventArgs(new ChangeMap(provider, change)));
        }
    }
}
