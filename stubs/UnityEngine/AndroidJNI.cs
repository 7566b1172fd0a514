// Stand-in for Unity's Android JNI bridge (UnityEngine): there is no Java VM off Android, so every call fails as it does off-device.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Empty here; Unity's jvalue has one field per Java primitive type plus one for an object
    /// reference.
    /// </summary>
    public struct jvalue
    {
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            throw new NotSupportedException("AndroidJNI is only supported on Android");
        }

        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodId, jvalue[] args)
        {
            throw new NotSupportedException("AndroidJNI is only supported on Android");
        }

        public static string CallStringMethod(IntPtr obj, IntPtr methodId, jvalue[] args)
        {
            throw new NotSupportedException("AndroidJNI is only supported on Android");
        }
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
        {
            throw new NotSupportedException("AndroidJNI is only supported on Android");
        }

        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            throw new NotSupportedException("AndroidJNI is only supported on Android");
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public IntPtr GetRawObject()
        {
            throw new NotSupportedException("AndroidJavaObject is only supported on Android");
        }

        /// <summary>
        /// Frees nothing here; Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new NotSupportedException("AndroidJavaClass is only supported on Android");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new NotSupportedException("AndroidJavaClass is only supported on Android");
        }
    }
}
