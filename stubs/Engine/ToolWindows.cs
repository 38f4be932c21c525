// Stand-in for the test engine's record of the IDE's tool windows and theme colours.
using System.Collections.Generic;
using nCrunch.VSAddIn.WpfUI;

namespace nCrunch.VSAddIn.WpfUI
{
    /// <summary>
    /// A colour as an ARGB number.
    /// </summary>
    public readonly record struct LightweightColor(int Argb);
}

namespace nCrunch.RiderIntegration
{
    public class RiderToolWindowTracker
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, bool> _windowVisibility = new Dictionary<string, bool>();

        public bool ThemeIsSet { get; private set; }
        public LightweightColor ForeGroundColor { get; private set; }
        public LightweightColor BackroundGroundColor { get; private set; }

        public void ThemeSet(LightweightColor foreground, LightweightColor background)
        {
            ForeGroundColor = foreground;
            BackroundGroundColor = background;
            ThemeIsSet = true;
        }

        public void OpenWindow(string name)
        {
            lock (_lock)
                _windowVisibility[name] = true;
        }

        public void VisibilityChanged(string name, bool visible)
        {
            lock (_lock)
                _windowVisibility[name] = visible;
        }

        public bool IsWindowOpen(string name)
        {
            lock (_lock)
                return _windowVisibility.ContainsKey(name);
        }
    }
}
