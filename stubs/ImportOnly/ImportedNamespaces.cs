// Stand-in for outside libraries that project files import but use nothing from: empty namespaces, so the using directives resolve.
namespace Boomlagoon.JSON
{
}

namespace DarkTonic.MasterAudio
{
}

namespace Firebase.Analytics
{
}

namespace FlatKit
{
}

namespace MarchingBytes
{
}

namespace NaughtyAttributes
{
}

namespace SimpleJSON
{
}

namespace Soomla
{
}

namespace TinyMessenger
{
}
