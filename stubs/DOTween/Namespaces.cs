// Stand-in for the tween library's namespaces that the project only imports.
namespace DG.Tweening.Plugins.Core.PathCore
{
}
