/*
 * Wraps JsonFx serialization and plain file reads and writes so game data can be saved as JSON
 * under the persistent folder chosen by NewFileUtils, read back from there or from a Unity
 * TextAsset, or written into the project's Resources folder. Caught failures are logged through
 * Unity's Debug and become default(T) or a skipped write instead of propagating.
 */
using System;
using System.IO;
using Gamelogic.Extensions;
using JetBrains.Annotations;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;

namespace Assets.MeldeFen.Common.Utils
{
    [PublicAPI]
    public class FileUtils_Blackies
    {
        public static string SerializeAndEscape<T>(T obj)
        {
            // Serializes to JSON first, then percent-escapes the result so it can be placed in a
            // URL query string.
            return WWW.EscapeURL(Serialize(obj));
        }

        public static string Serialize<T>(T obj)
        {
            return JsonWriter.Serialize(obj);
        }
        
        public static T Deserialize<T>(string text)
        {
            // Any exception from parsing, not only IO errors, is logged and turned into
            // default(T), so callers must treat null or a zero value as a failed read.
            try
            {
                return JsonReader.Deserialize<T>(text);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return default(T);
            }
        }
        
        public static void RmFile(string path)
        {
            File.Delete(path);
        }

        public static void SafeWriteToFile<T>(T obj, string path)
        {
            // The relative path is joined with a forward slash onto NewFileUtils' first writable
            // persistent folder.
            SafeWrite<T>(GetPersistentDataPath() + "/" + path, Serialize(obj));
        }
        
        public static void SafeWrite<T>(string path, string content)
        {
            try
            {
                // The false argument truncates an existing file instead of appending, so each
                // write replaces the whole content.
                using (var _Writer = new StreamWriter(path, false))
                    _Writer.Write( content );
            }
            catch (IOException _Exception)
            {
                Debug.LogError(_Exception.StackTrace);
            }
        }
        
        public static T LoadAndDeserialize<T>(string path)
        {
            var json = default(T);
	 
            try
            {
                var path_ = GetPersistentDataPath() + "/" + path;
                // A missing file is not an error here: json stays default(T) and is returned as
                // is.
                if (File.Exists(path_))
                    using (var reader_ = new StreamReader(path_))
                        json = Deserialize<T>(reader_.ReadToEnd());
	 
                return json;
            }
            catch (IOException exception)
            {
                Debug.LogError(exception.StackTrace);
            }

            return default(T);
        }

        public static string GetPersistentDataPath()
        {
            return NewFileUtils.persistentDataPath;
        }

        public static T LoadAndDeserializeFromAsset<T>(TextAsset textAsset)
        {
            try
            {
                return JsonReader.Deserialize<T>(textAsset.text);
            }
            catch (IOException exception)
            {
                Debug.LogError(exception.StackTrace);
            }
            return default(T);
        }

        public static TextAsset LoadTextAsset(string fileName)
        {
            return Resources.Load(fileName) as TextAsset;
        }

        public static void SaveToResources<T>(T obj, string path)
        {
            SafeWrite<T>(Application.dataPath + "/Resources/" + path, Serialize(obj));
        }
    }
}
