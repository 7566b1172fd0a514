// Stand-in for the grid library's VersionAttribute (Gamelogic): written from the project's callers.
using System;

namespace Gamelogic
{
    /// <summary>
    /// Records the library version in which a type or member appeared. It carries no behaviour.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class VersionAttribute : Attribute
    {
        public int MainVersion { get; private set; }
        public int SubVersion { get; private set; }
        public int SubSubVersion { get; private set; }

        public VersionAttribute(int mainVersion, int subVersion)
            : this(mainVersion, subVersion, 0)
        {
        }

        public VersionAttribute(int mainVersion, int subVersion, int subSubVersion)
        {
            MainVersion = mainVersion;
            SubVersion = subVersion;
            SubSubVersion = subSubVersion;
        }

        public override string ToString()
        {
            return MainVersion + "." + SubVersion + "." + SubSubVersion;
        }
    }
}
