// Working replacement for Farseer Physics 2.x: the game names these namespaces in `using` lines
// but uses no type from them; each holds one placeholder so the namespace exists.
namespace FarseerGames.FarseerPhysics.Mathematics
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace FarseerGames.FarseerPhysics.Interfaces
{
    internal static class NamespacePlaceholder
    {
    }
}
