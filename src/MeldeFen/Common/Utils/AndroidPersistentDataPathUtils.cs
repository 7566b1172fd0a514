/*
 * Finds the app's internal and external files directories on Android by calling Java methods
 * through raw JNI on the current Unity activity. Both methods return an empty string in the editor
 * or after a caught exception. They return a fixed fallback path when the Java call gives back a
 * null string.
 */
using UnityEngine;
using System;

namespace MeldeFen.Common.Utils
{
	public class AndroidPersistentDataPathUtils
	{
		public static string GetInternalDataPath() {
			if(Application.isEditor)
				return string.Empty;
			string path = string.Empty;
			try  {
				var context_wrapper = AndroidJNI.FindClass("android/content/ContextWrapper");
				// getFilesDir is resolved on ContextWrapper, which the activity extends, so this
				// method ID can be called on the activity object.
				var getFilesDir = AndroidJNIHelper.GetMethodID(context_wrapper,"getFilesDir", "()Ljava/io/File;");
				using(var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					using(var unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity")){
						var filePathObject = AndroidJNI.CallObjectMethod(unityActivity.GetRawObject(), getFilesDir, new jvalue[0]);
						var file_obj = AndroidJNI.FindClass("java/io/File");
						var getPath =  AndroidJNIHelper.GetMethodID(file_obj, "getAbsolutePath", "()Ljava/lang/String;");
						
						// getAbsolutePath is called on the returned File object, and its Java
						// string comes back as a C# string.
						path = AndroidJNI.CallStringMethod(filePathObject, getPath, new jvalue[0]);
						if (path != null) 
							return path;						
						Debug.Log("Using fallback path");
						path = "/data/data/*** YOUR PACKAGE NAME ***/files";
					}
				}
			}
			catch(Exception ex) {
				// Every assignment to path comes after the JNI calls that can throw, so path is
				// still empty here.
				Debug.Log(ex.ToString());
			}
			return path;
		}

		public static string GetExternalDataPath() {
			if(Application.isEditor)
				return string.Empty;
			string path = string.Empty;
			try  {
				var context_wrapper = AndroidJNI.FindClass("android/content/ContextWrapper");
				var getExternalFilesDir = AndroidJNIHelper.GetMethodID(context_wrapper, "getExternalFilesDir", "(Ljava/lang/String;)Ljava/io/File;");
				using(var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					using(var unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity")){
						// A null type argument asks for the root of the app's external files
						// directory rather than a typed subfolder.
						jvalue[] p = AndroidJNIHelper.CreateJNIArgArray(new System.Object[] {null});
						var file_obj = AndroidJNI.CallObjectMethod(unityActivity.GetRawObject(), getExternalFilesDir, p );
						var file_cls = AndroidJNI.FindClass("java/io/File");
						var getPath =  AndroidJNIHelper.GetMethodID(file_cls, "getAbsolutePath", "()Ljava/lang/String;");

						path = AndroidJNI.CallStringMethod( file_obj, getPath, new jvalue[0]);
						if(path != null) return path;
						Debug.Log("Using fallback path");
						// This is the same fallback that GetInternalDataPath uses, so a null
						// external result gives an internal-style path.
						path = "/data/data/*** YOUR PACKAGE NAME ***/files";
					}
				}
			}
			catch(Exception ex) {
				Debug.Log(ex.ToString());
			}
			return path;

		}
	}
}
