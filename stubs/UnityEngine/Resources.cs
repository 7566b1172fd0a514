// Stand-in for Unity's Resources (UnityEngine): looks in the registry that Engine.RegisterResource fills.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The registered asset, or null when there is none (like Unity).</summary>
        public static Object Load(string path)
        {
            return Engine.FindResource(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Engine.FindResource(path) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Engine.FindResource(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }
    }
}
