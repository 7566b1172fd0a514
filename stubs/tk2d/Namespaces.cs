// Stand-in for the 2D toolkit's namespaces that the project only imports.
namespace tk2dUI
{
}

namespace tk2dRuntime.TileMap
{
}
