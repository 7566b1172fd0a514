// Stand-in for Unity namespaces that the project's files only import (UnityEngine.EventSystems, UnityEngine.Networking).
namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.Networking
{
}
