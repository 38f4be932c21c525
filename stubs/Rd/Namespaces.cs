// Stand-in for the rd protocol library: the model files import these namespaces of it, though
// nothing in them is called, so each holds only this marker.
namespace JetBrains.Rd.Tasks
{
    internal static class NamespaceMarker
    {
    }
}

namespace JetBrains.Rd.Reflection
{
    internal static class NamespaceMarker
    {
    }
}

namespace JetBrains.Rd.Text
{
    internal static class NamespaceMarker
    {
    }
}

namespace JetBrains.Util.Special
{
    internal static class NamespaceMarker
    {
    }
}

namespace JetBrains.Rider.Model.Notifications
{
    internal static class NamespaceMarker
    {
    }
}
