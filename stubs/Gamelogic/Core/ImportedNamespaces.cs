// Stand-in for namespaces of the grid and extensions libraries that the project imports but uses nothing from.
namespace Gamelogic.Extensions.Singleton
{
}

namespace Gamelogic.Extensions.Animation
{
}

namespace Gamelogic.Extensions.Example
{
}

namespace Gamelogic.Essentials
{
}

namespace Gamelogic.Essentials.Core
{
}
