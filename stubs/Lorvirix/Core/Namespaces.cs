// Stand-in for the maker's framework (Lorvirix): namespaces the product imports.
namespace Lorvirix.Collections
{
    internal static class NamespaceMarker
    {
    }
}

namespace Lorvirix.Collections.Specialized
{
    internal static class NamespaceMarker
    {
    }
}

namespace Lorvirix.IO
{
    internal static class NamespaceMarker
    {
    }
}

namespace Lorvirix.ServiceProcess
{
    internal static class NamespaceMarker
    {
    }
}
