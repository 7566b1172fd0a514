// Stand-in for the grid library's ExperimentalAttribute (Gamelogic): written from the project's callers.
using System;

namespace Gamelogic
{
    /// <summary>
    /// Marks a type or member whose interface may still change. It carries no behaviour.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class ExperimentalAttribute : Attribute
    {
    }
}
